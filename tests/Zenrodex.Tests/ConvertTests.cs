/*
 * Checks conversions between values and device-order bytes, the date layout, ASCII reads, and the
 * ISOCode and UnitADEM lookup tables. The buffer overloads of ConvertToBin return the count of
 * bytes written, so positions chain. The ref overload of ConvertFromBin moves the position
 * forward.
 */
using System;
using Alrilix.Mod5;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    public class ConvertTests
    {
        [Fact]
        public void EachWidthIsWrittenAndReadInTheDeviceOrder()
        {
            // 300 is 0x012C, -2 is FF FE and 1.5f is 3F C0 00 00.
            Assert.Equal(new byte[] { 0x01, 0x2C }, ConvertToBin.FromUInt16(300, BE));
            Assert.Equal(new byte[] { 0x2C, 0x01 }, ConvertToBin.FromUInt16(300, LE));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, ConvertToBin.FromInt16(-2, BE));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x2C }, ConvertToBin.FromUInt32(300, BE));
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF }, ConvertToBin.FromInt32(-2, LE));
            Assert.Equal(new byte[] { 0x3F, 0xC0, 0x00, 0x00 }, ConvertToBin.FromFloat(1.5f, BE));

            foreach (Endianness order in new[] { LE, BE })
            {
                // Starting at offset 1 leaves byte 0 untouched. The float, uint and int each
                // return 4, so pos goes 1, 5, 9, 13. The array form of FromInt16 is copied at 13
                // without moving pos.
                byte[] frame = new byte[16];
                int pos = 1;
                pos += ConvertToBin.FromFloat(-2.25f, frame, pos, order);
                pos += ConvertToBin.FromUInt32(0xDEADBEEF, frame, pos, order);
                pos += ConvertToBin.FromInt32(-7, frame, pos, order);
                Array.Copy(ConvertToBin.FromInt16(-300, order), 0, frame, pos, 2);
                Assert.Equal(13, pos);

                pos = 1;
                Assert.Equal(-2.25f, ConvertFromBin.ToFloat(frame, ref pos, order));
                Assert.Equal(5, pos);
                Assert.Equal(0xDEADBEEF, ConvertFromBin.ToUInt32(frame, 5, order));
                // -7 written as an Int32 reads back as the uint 0xFFFFFFF9, and -300 reads back as
                // the ushort 65536 - 300 = 65236.
                Assert.Equal(0xFFFFFFF9, ConvertFromBin.ToUInt32(frame, 9, order));
                Assert.Equal(-300, ConvertFromBin.ToInt16(frame, 13, order));
                Assert.Equal((ushort)65236, ConvertFromBin.ToUInt16(frame, 13, order));
            }
        }

        [Fact]
        public void ReadingNeverReversesTheCallersFrame()
        {
            // ToUInt32 on big-endian data must leave the caller's bytes in their original order.
            byte[] frame = { 0x00, 0x00, 0x01, 0x2C };
            Assert.Equal(300u, ConvertFromBin.ToUInt32(frame, 0, BE));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x2C }, frame);
        }

        [Fact]
        public void DatesKeepTheirLayoutAndImpossibleOnesGiveMinValue()
        {
            byte[] frame = new byte[8];
            // The year 2024 is written as 07 E8, followed by month, day, hour and minute. The
            // seconds byte at index 7 stays 0, so ToDateMem gives 15:09:00.
            ConvertToBin.FromDate(new DateTime(2024, 3, 14, 15, 9, 26), frame, 1, BE);
            Assert.Equal(new byte[] { 0, 0x07, 0xE8, 3, 14, 15, 9, 0 }, frame);
            Assert.Equal(new DateTime(2024, 3, 14, 15, 9, 0), ConvertFromBin.ToDateMem(frame, 1, BE));

            // ToDateTime also reads the seconds byte and gives 15:09:26. Setting the month to 0
            // then makes both readers return MinValue.
            frame[7] = 26;
            Assert.Equal(new DateTime(2024, 3, 14, 15, 9, 26), ConvertFromBin.ToDateTime(frame, 1, BE));
            frame[3] = 0;
            Assert.Equal(DateTime.MinValue, ConvertFromBin.ToDateTime(frame, 1, BE));
            Assert.Equal(DateTime.MinValue, ConvertFromBin.ToDateMem(frame, 1, BE));
        }

        [Fact]
        public void AsciiStopsAtTheFirstNul()
        {
            // The bytes are x A B 00 C. Reading four from index 1 stops at the NUL, and reading
            // zero bytes gives an empty string.
            byte[] frame = Pack(LE, "xAB", (byte)0, "C");
            Assert.Equal("AB", ConvertFromBin.ToASCII(frame, 1, 4));
            Assert.Equal("", ConvertFromBin.ToASCII(frame, 1, 0));
        }

        [Fact]
        public void IsoCodesMapBetweenTheirThreeForms()
        {
            string[] table = ISOCode.GetTable();
            Assert.Equal(15, table.Length);
            Assert.Equal("NH3", table[0]);
            Assert.Equal("SO2", table[14]);
            Assert.Equal("17", ISOCode.GetCodeFromPos(4));
            Assert.Equal("", ISOCode.GetCodeFromPos(-1));
            Assert.Equal("", ISOCode.GetCodeFromPos(15));
            // ISO_CO2 sits at position 4, which holds the code 17. ISO_PM10 is not in the table,
            // and GetPosFromISO does not trim, so " 17" is not found.
            Assert.Equal(4, ISOCode.GetPosFromISO(ISOCode.ISO_CO2));
            Assert.Equal(-1, ISOCode.GetPosFromISO(ISOCode.ISO_PM10));
            Assert.Equal(-1, ISOCode.GetPosFromISO(" 17"));
            Assert.Equal(-1, ISOCode.GetPosFromISO(null));

            // S4 has no Gartenex letter and maps to X, while X maps back to an empty string.
            Assert.Equal('E', ISOCode.DecodeIsoToGartenex("17"));
            Assert.Equal('X', ISOCode.DecodeIsoToGartenex("S4"));
            Assert.Equal("01", ISOCode.DecodeGartenexToISO('S'));
            Assert.Equal("", ISOCode.DecodeGartenexToISO('X'));
        }

        [Fact]
        public void DecodeSearchesPollutantsThenTheSecondTable()
        {
            // Decode trims its input, unlike GetPosFromISO, and falls back to the second table for
            // S3, 58 and S0.
            Assert.Equal("NO2", ISOCode.Decode(" 03 "));
            Assert.Equal("O3/NO2", ISOCode.Decode(ISOCode.ISO_O3));
            Assert.Equal("PM2.5", ISOCode.Decode("S3"));
            Assert.Equal("Humidity", ISOCode.Decode("58"));
            Assert.Equal("Status", ISOCode.Decode("S0"));
            Assert.Equal("", ISOCode.Decode("ZZ"));
        }

        [Fact]
        public void UnitCodesGiveTheirSymbol()
        {
            Assert.Equal("µg/m3", UnitADEM.GetUnit(UnitADEM.Unit_ugm3));
            // Plain numbers work as well: 11, 22 and 0x62 each give a symbol, while 35 gives none.
            Assert.Equal("ppb", UnitADEM.GetUnit(11));
            Assert.Equal("%", UnitADEM.GetUnit(22));
            Assert.Equal("mV", UnitADEM.GetUnit(0x62));
            Assert.Equal("", UnitADEM.GetUnit(35));
        }
    }
}
