/*
 * Checks the CO2 module's command frames and reply decoders against frames laid out with Pack, in
 * little- or big-endian order. Every frame opens with 0x14 and a sub-command byte. Setting and
 * write frames are zero-padded to 20 or 60 bytes.
 */
using Alrilix.Mod5.CO2;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    public class CO2Tests
    {
        [Fact]
        public void ReadCommandsFrames()
        {
            Assert.Equal(new byte[] { 0x14, 0x00 }, new Command2000().BuildCmd());
            Assert.Equal(new byte[] { 0x14, 0x01 }, new Command2001().BuildCmd());
            // Command2002 adds two zero bytes and Command2003 adds three, and only Command2003
            // takes a byte order.
            Assert.Equal(new byte[] { 0x14, 0x02, 0x00, 0x00 }, new Command2002().BuildCmd());
            Assert.Equal(new byte[] { 0x14, 0x03, 0x00, 0x00, 0x00 }, new Command2003().BuildCmd(BE));
        }

        [Fact]
        public void SettingCommandsSendTheirDefaultsOrValues()
        {
            // With nothing set, Zero sends 1 and 20, while Led's second limit and SeuilLed's value
            // go out as float.MaxValue. Frames of 11 bytes or fewer are followed by zeros up to
            // 20.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)3, (byte)2, 1f, 20f), 20), new Command2003Zero().BuildCmd(BE));
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)3, (byte)3, 0.5f, 25f), 20), new Command2003Auto { Abs = 0.5f, Temp = 25 }.BuildCmd(LE));
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)3, (byte)4, 800f, float.MaxValue), 20), new Command2003Led { Limit_1 = 800 }.BuildCmd(LE));
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)3, (byte)5, float.MaxValue), 20), new Command2003SeuilLed().BuildCmd(LE));
        }

        [Fact]
        public void StateReplyDecodesEveryField()
        {
            // After 14 00 come a state byte, two shorts, a byte, five floats, four ushorts and two
            // floats.
            byte[] frame = Pack(BE, (byte)0x14, (byte)0, (byte)1, (short)-120, (short)3, (byte)2, 3.7f, 24.5f, 23f, 22.5f, 45f,
                (ushort)1, (ushort)65535, (ushort)3, (ushort)4, 5000f, 2500f);
            RepCommand2000 state = new RepCommand2000(frame, BE);
            Assert.Equal(1, state.Etat);
            Assert.Equal(-120, state.CptRef);
            Assert.Equal(3, state.CptAut);
            Assert.Equal(2, state.ChgBat);
            Assert.Equal(new[] { 3.7f, 24.5f, 23f, 22.5f, 45f }, new[] { state.Mes_Bat, state.Mes_Temp_Det, state.Mes_Temp_Int, state.Mes_Capt_Tmp, state.Mes_Capt_Hyg });
            // 65535 is the second ushort; reading it as signed would give -1.
            Assert.Equal(65535, state.SecondesdeFonctionnement);
            // This is the fourth ushort; the first and third are not checked.
            Assert.Equal(4, state.SecondesdeFonctionnement_Capteur);
            Assert.Equal(5000f, state.Mes_Power);
            Assert.Equal(2500f, state.Mes_VRef);
        }

        [Fact]
        public void SignalReplyPutsReferenceAmplitudeFirstAndScalesAbsorption()
        {
            // The layout is six floats, then 0.9, 250 and 415, then four shorts. The fifth and
            // sixth floats are the two amplitudes.
            byte[] frame = Pack(LE, (byte)0x14, (byte)1, (byte)7, 1f, 2f, 3f, 4f, 5f, 6f, 0.9f, 250f, 415f, (short)-1, (short)2, (short)3, (short)4);
            RepCommand2001 signal = new RepCommand2001(frame, LE);
            Assert.Equal(7, signal.CmdLed);
            Assert.Equal(5f, signal.Amplitude_Reference);
            Assert.Equal(6f, signal.Amplitude_Mesure);
            Assert.Equal(250f, signal.Absortionx100);
            // Absortion is Absortionx100 divided by 100, so 250 gives 2.5.
            Assert.Equal(2.5f, signal.Absortion);
            Assert.Equal(415f, signal.Mesure);
            Assert.Equal(-1, signal.Zero_NbMes);
            Assert.Equal(4, signal.Act_NbRef);
        }

        [Fact]
        public void ParametersReadAreWrittenBackUnchanged()
        {
            // The parameters reply has no byte after 14 02: it holds seven floats, four shorts,
            // two floats and one byte.
            byte[] frame = Pack(LE, (byte)0x14, (byte)2, 1f, 2f, 3f, 4f, 5f, 6f, 7f, (short)8, (short)9, (short)10, (short)-11, 12f, 13f, (byte)200);
            RepCommand2002 read = new RepCommand2002(frame, LE);

            byte[] write1 = new Command2002Write_1(read).BuildCmd(LE);
            Assert.Equal(60, write1.Length);
            Assert.Equal(new byte[] { 0x14, 0x02, 0x01 }, new[] { write1[0], write1[1], write1[2] });
            // Write_1 places the seven floats, then the four shorts turned into floats, at offsets
            // 3, 7, … 43. At i = 10 the value is the -11 short.
            for (int i = 0; i < 11; i++)
                Assert.Equal(i == 10 ? -11f : i + 1, F(write1, 3 + 4 * i));

            byte[] write2 = new Command2002Write_2(read).BuildCmd(BE);
            // Write_2 and Write_3 carry the remaining two floats and the byte under sub-codes 2
            // and 3. The order the reply was read in does not matter.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)2, (byte)2, 12f, 13f), 60), write2);
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)2, (byte)3, (byte)200), 60), new Command2002Write_3(read).BuildCmd(LE));
        }

        [Fact]
        public void SettingsReply()
        {
            // The reply holds a short period, then seven floats. RatRef is the first float, TmpAut
            // the fourth, LimitLed2 the sixth and SeuilBatLed the last.
            RepCommand2003 settings = new RepCommand2003(Pack(BE, (byte)0x14, (byte)3, (short)15, 1f, 20f, 0.5f, 25f, 800f, 1200f, 3.3f), BE);
            Assert.Equal(15, settings.PerMem);
            Assert.Equal(1f, settings.RatRef);
            Assert.Equal(25f, settings.TmpAut);
            Assert.Equal(1200f, settings.LimitLed2);
            Assert.Equal(3.3f, settings.SeuilBatLed);
        }
    }
}
