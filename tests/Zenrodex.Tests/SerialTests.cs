/*
 * Tests run ConnectionData against the gartenex_sensor.py script. The script's printed device path
 * is written into InfosCapteur.NomPort at Program.SensorIndex before each test. The static
 * InfosCapteur lists are cleared at that point, because they outlive each ConnectionData instance
 * and Modbus reads append to them. Read picks the protocol through UART_Gartenex: UART frames
 * start ff 02 and end 03, and Modbus frames start 01 03. Write tests compare exact frames, and the
 * last test checks Main's exit code on bad arguments.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Zenrodex.Tests
{
    /// <summary>
    /// ConnectionData as the start joins it, against stubs/gartenex_sensor.py.
    /// </summary>
    public class SerialTests
    {
        /// <summary>
        /// The five measure names and values the script reports, in order.
        /// </summary>
        private static readonly string[] Names = { "TEMP", "HUM", "CO2", "PRESS", "BAT" };
        private static readonly float[] Values = { 21.5f, 48f, 415f, 1013.25f, 3.5f };
        /// <summary>
        /// The four requests every UART read sends first; they differ only in their fifth byte.
        /// </summary>
        private static readonly string[] FirstUartModes = { "ff 02 02 20 00 03", "ff 02 02 20 03 03", "ff 02 02 20 04 03", "ff 02 02 20 02 03" };

        private static StandIn Sensor(string reference)
        {
            StandIn sensor = new StandIn("gartenex_sensor.py", reference);
            // NomPort is static, so each test points it at its own script before any
            // ConnectionData runs.
            InfosCapteur.NomPort[Program.SensorIndex] = sensor.Path;
            InfosCapteur.Mesures.Clear();
            InfosCapteur.ListNomUART.Clear();
            return sensor;
        }

        private static void Read(bool uart)
        {
            InfosCapteur.UART_Gartenex[Program.SensorIndex] = uart;
            // A fresh BackgroundWorker is passed because Recuperation takes one.
            new ConnectionData().Recuperation(new BackgroundWorker());
        }

        [Fact]
        public void UartReadOfADataloggerReadsItsMeasuresOneByOneEachTime()
        {
            using (StandIn sensor = Sensor("D-LINE01"))
            {
                Read(true);
                Assert.Equal("D-LINE01", InfosCapteur.RefDevice[0]);
                Assert.Equal(Names, InfosCapteur.ListNomUART);
                Assert.Equal(Values, InfosCapteur.Mesures);
                // A D- reference gets one request per measure after the four opening requests,
                // with indices 00 to 04: 4 + 5 = 9 frames.
                Assert.Equal(FirstUartModes.Concat(Enumerable.Range(0, 5).Select(i => "ff 02 04 13 0" + i + " 00 00 03")), sensor.Received);

                Read(true);
                Assert.Equal(Values, InfosCapteur.Mesures);
                // A second read sends the same 9 frames, which makes 18. Mesures is still the five
                // values rather than ten, so a UART read does not append to it.
                Assert.Equal(18, sensor.Received.Length);
            }
        }

        [Fact]
        public void UartReadOfASensorReadsMode5()
        {
            using (StandIn sensor = Sensor("C-SENS01"))
            {
                Read(true);
                Assert.Equal("C-SENS01", InfosCapteur.RefDevice[0]);
                Assert.Equal(Names, InfosCapteur.ListNomUART);
                Assert.Equal(Values, InfosCapteur.Mesures);
                // A C- reference sends a single request ending in 05 instead of five per-measure
                // requests.
                Assert.Equal(FirstUartModes.Concat(new[] { "ff 02 02 20 05 03" }), sensor.Received);
            }
        }

        [Theory]
        [InlineData("D-LINE01", "01 03 03 00 00 20 44 56")]
        [InlineData("C-SENS01", "01 03 02 00 00 20 45 aa")]
        public void ModbusReadEndsWithTheModeOfItsReference(string reference, string lastRequest)
        {
            using (StandIn sensor = Sensor(reference))
            {
                Read(false);
                Assert.Equal(reference, InfosCapteur.RefDevice[0]);
                // A Modbus read adds the names three times, so Mesures holds 15 entries and the
                // values are its last five.
                Assert.Equal(Names.Concat(Names).Concat(Names), InfosCapteur.ListNomUART);
                Assert.Equal(Values, InfosCapteur.Mesures.Skip(10));
                // The first three requests differ in their third byte: 00, 04 and 01. The fourth
                // uses 03 for D- references and 02 for C- references.
                Assert.Equal(new[] { "01 03 00 00 00 20 44 12", "01 03 04 00 00 20 45 22", "01 03 01 00 00 20 45 ee", lastRequest }, sensor.Received);
            }
        }

        [Fact]
        public void DisplayFrame()
        {
            using (StandIn sensor = Sensor("D-LINE01"))
            {
                new ConnectionData().EcritAffichage((eAfficheParam1)1, (eAfficheParam2)2);
                // The third byte of every UART frame counts the bytes between it and the closing
                // 03. Here that is 0a plus the two parameter values 01 and 02, so 3.
                Assert.Equal(new[] { "ff 02 03 0a 01 02 03" }, sensor.Received);
            }
        }

        [Fact]
        public void DateFrameHasZeroBasedMonthSwappedYearTwelveHourTimeAndFlags()
        {
            using (StandIn sensor = Sensor("D-LINE01"))
            {
                new ConnectionData().EcritDateTime(new DateTime(2024, 3, 14, 14, 5, 0), edtZone.EU, edtDrapeau.PM, edtFlag2412.Aff24);
                new ConnectionData().EcritDateTime(new DateTime(2023, 12, 31, 0, 45, 0), edtZone.US, edtDrapeau.AM, edtFlag2412.Aff12);
                // 2024 is sent as 24 20 and March as 02. The byte after the day matches DayOfWeek:
                // 04 for Thursday 14 March, 00 for Sunday 31 December. 14:05 is sent as 02 05 and
                // 00:45 as 12 45.
                Assert.Equal(new[] { "ff 02 0c 02 24 20 02 14 04 01 02 05 00 01 01 03", "ff 02 0c 02 23 20 11 31 00 00 12 45 00 00 00 03" }, sensor.Received);
            }
        }

        [Fact]
        public void NameIsSentOnlyFrom2To15Characters()
        {
            using (StandIn sensor = Sensor("D-LINE01"))
            {
                Assert.False(new ConnectionData().EcritNom("A"));
                Assert.False(new ConnectionData().EcritNom("Serre-Nord-Ouest"));
                // A 1-character name and a 16-character name are both rejected before anything is
                // sent.
                Assert.Empty(sensor.Received);

                Assert.True(new ConnectionData().EcritNom("Serre-Nord"));
                // The ten characters are followed by five zeros to fill 15 bytes. With the 0e byte
                // the payload is 16 bytes, hence the 10 length byte.
                Assert.Equal(new[] { "ff 02 10 0e 53 65 72 72 65 2d 4e 6f 72 64 00 00 00 00 00 03" }, sensor.Received);
            }
        }

        [Fact]
        public void PeriodFrame()
        {
            using (StandIn sensor = Sensor("D-LINE01"))
            {
                new ConnectionData().EcritPeriodeMem(eMem.Mem15Minutes);
                // Mem15Minutes is sent as 0x0F, which is 15.
                Assert.Equal(new[] { "ff 02 02 16 0f 03" }, sensor.Received);
            }
        }

        [Fact]
        public void MemoryIsHourlyOnlyAfterTheSixtyMinutesPeriod()
        {
            using (Sensor("D-LINE01"))
            {
                Assert.False(new ConnectionData().IsMem1Heure());
                new ConnectionData().EcritPeriodeMem(eMem.Mem60Minutes);
                // Each call uses a new ConnectionData, so the hourly result is not held by any one
                // instance.
                Assert.True(new ConnectionData().IsMem1Heure());
            }
        }

        [Fact]
        public void WrongArgumentsExitWithOne()
        {
            // Both argument lists return 1 without a script running.
            Assert.Equal(1, Program.Main(new[] { "/dev/null", "read", "serial" }));
            Assert.Equal(1, Program.Main(new[] { "hid", "/dev/null", "1" }));
        }
    }
}
