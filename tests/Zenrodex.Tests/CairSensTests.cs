/*
 * Checks CairSens command frames and reply decoders against Pack layouts. Read commands are short
 * fixed frames, and write commands are zero-padded to 20, 51 or 63 bytes. The state reply comes in
 * a 48-byte form and a 63-byte form. The last test builds a frame with a write command and decodes
 * it with the matching reply type.
 */
using Alrilix.Mod5.Cairsens;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    public class CairSensTests
    {
        [Fact]
        public void ReadCommandsFrames()
        {
            Assert.Equal(new byte[] { 0x14, 0, 0, 0 }, new CairSensCmd2000().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 1, 0, 0, 0 }, new CairSensCmd2001().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 2, 3, 0 }, new CairSensCmd200203_Lin().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 3, 0 }, new CairSensCmd200300().BuildCmd(LE));
        }

        [Fact]
        public void WriteCommandsFrames()
        {
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)1, (byte)2, (byte)3), 51), new CairSensCmd2001_Fan { Fan = 3 }.BuildCmd(LE));
            // Hygro defaults to true and is sent as 1, while false is sent as 0. These frames stay
            // five bytes long, with no padding.
            Assert.Equal(new byte[] { 0x14, 1, 3, 1, 0 }, new CairSensCmd2001_Hygro().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 1, 3, 0, 0 }, new CairSensCmd2001_Hygro { Hygro = false }.BuildCmd(LE));
            // Fields left unset go out as -1f. Of the nine floats, only Val_TIA (the first) and
            // DCDC (the ninth) are set.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)1, (byte)1, 2f, -1f, -1f, -1f, -1f, -1f, -1f, -1f, 5f), 51),
                new CairSensCmd2001_Write { Val_TIA = 2, DCDC = 5 }.BuildCmd(BE));
            // Only the first two characters of Mes are written, so SO2 goes out as SO, followed by
            // the unit as a ushort.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)2, (byte)1, "SO", (ushort)10), 51), new CairSensCmd200201_Mes { Mes = "SO2", Uni = 10 }.BuildCmd(BE));
        }

        [Fact]
        public void CounterSendsMinusOneUnlessSet()
        {
            // An int -1 is FF FF FF FF in both orders, so the little-endian layout matches the
            // big-endian build. The value 7 in the next line shows that the byte order does apply.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)2, (byte)6, -1, -1), 20), new CairSensCmd2002_Counter().BuildCmd(BE));
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)2, (byte)6, 7, -1), 20), new CairSensCmd2002_Counter { Analyser = 7 }.BuildCmd(BE));
        }

        [Fact]
        public void LifeFlagsMarkTheValuesToWrite()
        {
            CairSensCmd2002_Life life = new CairSensCmd2002_Life { ExpoSeuil = 0.5f, ExpoCurrent = 1, WriteExpoMax = true, ExpoMax = 2, MaxFct = 3 };
            // Each uint follows a flag byte. ExpoCurrent is set to 1 but its flag stays 0, while
            // WriteExpoMax raises the flag before ExpoMax; MaxFct's flag also reads 0.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)2, (byte)5, 0.5f, (byte)0, 1u, (byte)1, 2u, (byte)0, 3u), 51), life.BuildCmd(LE));
        }

        [Fact]
        public void CorrectionPresetsReplaceEveryCoefficient()
        {
            CairSensCmd200301_Corr corr = new CairSensCmd200301_Corr { T_Corr1_A3 = 9 };
            // The 9 lands as the second float, after the leading 18f, with zeros up to 63 bytes.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)3, (byte)1, 18f, 9f), 63), corr.BuildCmd(LE));

            corr.Set_Corr_NH3();
            // A preset overwrites every coefficient, including the 9 set above. It leaves the
            // leading 18f and four zeros ahead of its seven values.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)3, (byte)1, 18f, 0f, 0f, 0f, 0f, -0.025f, 0.715f, -0.86f, -62f, 2182f, -2144f, 529.11f), 63), corr.BuildCmd(LE));
            corr.Set_Corr_SO2();
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)3, (byte)1, 18f, 0f, 0f, 0f, 0f, -0.0125f, 0.86f, -21.74f, 185.28f, -9.92f, 36.64f, 33.64f), 63), corr.BuildCmd(BE));
        }

        [Fact]
        public void StateReplyWithoutTheSensorLifeBlock()
        {
            byte[] frame = Pack(LE, (byte)0x14, (byte)0, (byte)1, (short)2, (short)3, (byte)4, 3.6f, 1.2f, 0.8f, 15.5f,
                (ushort)1, (ushort)2, (ushort)3, (ushort)4, 1.1f, 1.3f, (byte)3, 9u, (byte)1, (short)-1);
            CairSensRep2000 state = new CairSensRep2000(frame, LE);
            // The field widths add to 48: 3 + 2 + 2 + 1 + 16 + 8 + 8 + 1 + 4 + 1 + 2.
            Assert.Equal(48, frame.Length);
            Assert.False(state.Sensorlife);
            Assert.Equal(15.5f, state.nA);
            Assert.Equal(1.3f, state.VBrut);
            // The byte 3 sets both I2C_State and SI7015, whereas the 63-byte frame's byte 2 sets
            // SI7015 alone.
            Assert.True(state.I2C_State);
            Assert.True(state.SI7015);
            Assert.Equal(9u, state.I2C_NbErrors);
            Assert.True(state.IsFanSpeed);
            Assert.Equal(-1, state.FanRPM);
            // With no life block in the frame, its fields keep zero.
            Assert.Equal(0u, state.ExpoMax);
        }

        [Fact]
        public void StateReplyWithTheSensorLifeBlock()
        {
            byte[] frame = Pack(BE, (byte)0x14, (byte)0, (byte)1, (short)2, (short)3, (byte)4, 3.6f, 1.2f, 0.8f, 15.5f,
                (ushort)1, (ushort)2, (ushort)3, (ushort)4, 1.1f, 1.3f, (byte)1, (ushort)9000, 0.25f, 70u, 80u, (byte)2, 5u, (byte)0, (short)1500);
            CairSensRep2000 state = new CairSensRep2000(frame, BE);
            // The life block adds 15 bytes (a byte, a ushort, a float and two uints), so 48 + 15 =
            // 63.
            Assert.Equal(63, frame.Length);
            Assert.True(state.Sensorlife);
            Assert.Equal(9000u, state.MaxCapteurFct);
            Assert.Equal(0.25f, state.ExpoSeuilMini);
            Assert.Equal(70u, state.ExpoCurrent);
            Assert.Equal(80u, state.ExpoMax);
            Assert.False(state.I2C_State);
            Assert.True(state.SI7015);
            Assert.Equal(5u, state.I2C_NbErrors);
            Assert.False(state.IsFanSpeed);
            Assert.Equal(1500, state.FanRPM);
        }

        [Fact]
        public void AnalogReply()
        {
            CairSensRep2001 analog = new CairSensRep2001(Pack(BE, (byte)0x14, (byte)1, (short)-1, (short)2, (short)3, (short)4,
                0.5f, 200f, 2f, 1.25f, (short)6, (byte)3, (byte)2), BE);
            Assert.Equal(-1, analog.Val_TIA);
            Assert.Equal(4, analog.DAC);
            Assert.Equal(200f, analog.GammeMax);
            Assert.Equal(1.25f, analog.Vrefdiv);
            Assert.Equal(6, analog.DCDC);
            Assert.Equal(3u, analog.Fan);
            // A flag byte of 2, though nonzero, decodes as false.
            Assert.False(analog.Hygro);
        }

        [Fact]
        public void LinearisationWrittenIsReadBack()
        {
            CairSensCmd200204_Lin write = new CairSensCmd200204_Lin { Lin1_CoeffB = 2, Lin2_PtInf = 3, Lin3_CoeffB = 4, CalibrationTemp = 20 };
            byte[] frame = write.BuildCmd(BE);
            Assert.Equal(new byte[] { 0x14, 2, 4 }, new[] { frame[0], frame[1], frame[2] });
            CairSensRep200203_Lin read = new CairSensRep200203_Lin(frame, BE);
            // The command exposes properties and the reply exposes fields with the same names.
            // Each value must come back unchanged.
            foreach (var property in typeof(CairSensCmd200204_Lin).GetProperties())
                Assert.Equal(property.GetValue(write), typeof(CairSensRep200203_Lin).GetField(property.Name).GetValue(read));
            Assert.Equal(20f, read.CalibrationTemp);
        }
    }
}
