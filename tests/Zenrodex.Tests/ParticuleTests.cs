/*
 * Tests build particle-sensor command frames and compare them to explicit byte layouts, and decode
 * hand-built reply frames. Every frame starts with 0x14, then a command byte and a sub-command
 * byte. Several tests write a command with Filled, copy its payload into a reply frame and check
 * the result with SameFields. That pins each command class's field order to the order its reply
 * class reads. Other tests cover status bits and sensor-type choice, timestamps counted in seconds
 * from 1900, and replies holding counted arrays.
 */
using System;
using System.Linq;
using Alrilix.Mod5.Particule;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    public class ParticuleTests
    {
        [Fact]
        public void CommandFrames()
        {
            Assert.Equal(new byte[] { 0x14, 0, 0, 0, 0 }, new ParticulesCmd2000().BuildCmd(LE));
            // ON, OFF and InitCapteur share 14 02 01 and differ only in their last byte: 1, 0 and
            // 2.
            Assert.Equal(new byte[] { 0x14, 2, 1, 1 }, new ParticulesCmd2002_ON().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 2, 1, 0 }, new ParticulesCmd2002_OFF().BuildCmd(LE));
            Assert.Equal(new byte[] { 0x14, 2, 1, 2 }, new ParticulesCmd2002_InitCapteur().BuildCmd(LE));
            // Cycle carries two 2-byte values, 1 and 100, after 14 02 02, and its length is 21
            // bytes.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)2, (byte)2, (short)1, (short)100), 21), new ParticulesCmd2002_Cycle().BuildCmd(BE));
            Assert.Equal(new byte[] { 0x14, 3, 0 }, new ParticulesCmd2003_00_OPCNX().BuildCmd(LE));
            // BuildCmd without an argument is expected to give the same bytes as the LE layout, 64
            // bytes long.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)4, (byte)0), 64), new ParticulesCmd2004_Read().BuildCmd());
        }

        [Fact]
        public void ShinyeiCoefficientsFollowEachOther()
        {
            ParticulesCmd2002_Shinyei shinyei = Filled(new ParticulesCmd2002_Shinyei());
            byte[] frame = shinyei.BuildCmd(BE);
            // Ten 4-byte floats follow 14 02 03, which makes 3 + 40 = 43 bytes; the frame is then
            // padded to 50.
            Assert.Equal(Pad(Pack(BE, (byte)0x14, (byte)2, (byte)3, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f, 6.5f, 7.5f, 8.5f, 9.5f, 10.5f), 50), frame);

            // The device reports them back after its input, first and final values.
            byte[] reply = Pack(BE, (byte)0x14, (byte)0, (byte)4, 100f, 2f, 3f, frame.Skip(3).Take(40).ToArray());
            // The reply holds three floats after its 3-byte head, so the ten coefficients start at
            // byte 3 + 12 = 15.
            SameFields(shinyei, new ParticulesRep2000_04_Shinyei(reply, BE));
        }

        [Fact]
        public void StatusFlagsAndSensorTypePrecedence()
        {
            // The four 2-byte values fill bytes 3 to 10, so the status byte sits at index 11. It
            // is followed by three shorts and three floats.
            byte[] frame = Pack(LE, (byte)0x14, (byte)0, (byte)0, (ushort)1, (ushort)2, (ushort)3, (ushort)4, (byte)0xFF,
                (short)60, (short)-1, (short)7, 1.5f, 2.5f, 10f);
            ParticulesRep2000_00 all = new ParticulesRep2000_00(frame, LE);
            Assert.True(all.Detected && all.HistoValid && all.CmdOn && all.CmdOff && all.Cycle && all.ST1);
            // With every status bit set, the sensor type resolves to SHINYEI rather than OPCN3 or
            // OPCN2.
            Assert.True(all.SHINYEI);
            Assert.False(all.OPCN3 || all.OPCN2);
            // SecondesdeFonctionnement_Capteur is the fourth 2-byte value, CyclePercent the second
            // short, and PM10 the third float.
            Assert.Equal(4, all.SecondesdeFonctionnement_Capteur);
            Assert.Equal(-1, all.CyclePercent);
            Assert.Equal(10.0, all.PM10);

            // 0x81 sets only bits 0 and 7. The reply then reports Detected and OPCN3, and
            // HistoValid is cleared.
            frame[11] = 0x81;
            ParticulesRep2000_00 opcn3 = new ParticulesRep2000_00(frame, LE);
            Assert.True(opcn3.Detected && opcn3.OPCN3);
            Assert.False(opcn3.HistoValid || opcn3.SHINYEI || opcn3.OPCN2);
            frame[11] = 0;
            // With no status bit set, the type falls back to OPCN2.
            Assert.True(new ParticulesRep2000_00(frame, LE).OPCN2);
        }

        [Fact]
        public void HistogramTimestampCountsSecondsFrom1900()
        {
            // After the 3-byte head, 30 zero bytes and the value 16 make sixteen 2-byte bins, so
            // bin[15] is 16. Four single bytes and four floats follow, and the frame ends with a
            // 4-byte seconds count.
            byte[] frame = Pack(BE, (byte)0x14, (byte)0, (byte)1, new byte[30], (ushort)16, (byte)1, (byte)3, (byte)5, (byte)7,
                1.5f, 21f, 1013f, 2.5f, 86400u);
            ParticulesRep2000_01 histogram = new ParticulesRep2000_01(frame, BE);
            Assert.Equal(16, histogram.bin[15]);
            Assert.Equal(7, histogram.bin7_MToF);
            Assert.Equal(1013f, histogram.pressure);
            // 86400 seconds is one day, so Last is midnight on 2 January 1900 UTC.
            Assert.Equal(new DateTime(1900, 1, 2, 0, 0, 0, DateTimeKind.Utc), histogram.Last);

            // The OPCN3 class reads the same bytes, but names the third float hum where the other
            // class names it pressure.
            ParticulesRep2000_08_OPCN3 opcn3 = new ParticulesRep2000_08_OPCN3(frame, BE);
            Assert.Equal(1013f, opcn3.hum);
            Assert.Equal(histogram.Last, opcn3.Last);
        }

        [Fact]
        public void TextPartsKeepTheir58Bytes()
        {
            byte[] frame = Pad(Pack(LE, (byte)0x14, (byte)0, "OPC-N3 v1"), 60);
            // A 60-byte frame minus its 2-byte head leaves 58 characters: 9 of text plus 49 NULs.
            // The trailing NULs are kept, not trimmed.
            string text = "OPC-N3 v1" + new string('\0', 49);
            Assert.Equal(text, new ParticulesRep2000_02(frame, LE).InfoCapteur);
            Assert.Equal(text, new ParticulesRep2000_05(frame, LE).SerialCapteur);
            Assert.Equal(text, new ParticulesRep2000_06_OPCN3(frame, LE).SerialCapteur);
            Assert.Equal(text, new ParticulesRep2000_07_OPCN3(frame, LE).InfoCapteur);
        }

        [Fact]
        public void CountedReplies()
        {
            // The byte after the 3-byte head counts the floats that follow. A 4-byte frame with no
            // values gives an empty array.
            Assert.Equal(new[] { 1.5f, -2f }, new ParticulesRep2000_03(Pack(LE, (byte)0x14, (byte)0, (byte)3, (byte)2, 1.5f, -2f), LE).Ana);
            Assert.Empty(new ParticulesRep2000_03(new byte[4], LE).Ana);

            ParticulesRep2000_10 bins = new ParticulesRep2000_10(Pack(LE, (byte)0x14, (byte)0, (byte)10, (byte)2, (byte)1, (byte)3, 4.5f, 5.5f), LE);
            // Num and Max are read from bytes 4 and 5.
            Assert.Equal(1, bins.Num);
            Assert.Equal(3, bins.Max);
            // bin is longer than the two floats supplied, and its unfilled entries stay 0.
            Assert.Equal(new[] { 4.5f, 5.5f, 0f }, bins.bin.Take(3));
        }

        [Fact]
        public void Opcn3CountsAndMassesReply()
        {
            byte[] frame = Pack(LE, (byte)0x14, (byte)0, (byte)9, (ushort)1, (ushort)2, (ushort)3, (ushort)4, (ushort)5, (ushort)6, (ushort)7, (ushort)8,
                (ushort)9, (ushort)10, (ushort)11, (ushort)12, 1.5f, 2.5f, 10f, 3600u);
            ParticulesRep2000_09_OPCN3 reply = new ParticulesRep2000_09_OPCN3(frame, LE);
            // The twelve 2-byte values are the first eight bins, then Glitch as the ninth value,
            // and OutOfRange as the twelfth.
            Assert.Equal(8, reply.bin[7]);
            Assert.Equal(9, reply.Glitch);
            Assert.Equal(12, reply.OutOfRange);
            Assert.Equal(2.5f, reply.PM2_5);
            // 3600 seconds puts Last at 01:00 on 1 January 1900 UTC.
            Assert.Equal(new DateTime(1900, 1, 1, 1, 0, 0, DateTimeKind.Utc), reply.Last);
        }

        /// <summary>
        /// The reply part of a coefficient frame carries the sensor address at byte 3, before the
        /// values in the same order.
        /// </summary>
        private static void ReadBack<TReply>(object command, byte subCommand, Func<byte[], TReply> decode)
        {
            // The command is expected to start 14 03 and its sub-command byte. The reply is that
            // 3-byte head, the address byte 1, and then the command's payload, so the payload
            // starts at offset 4 in the reply.
            byte[] frame = ((Alrilix.Mod5.BaseCmdEndian)command).BuildCmd(BE);
            Assert.Equal(new byte[] { 0x14, 3, subCommand }, frame.Take(3));
            SameFields(command, decode(Pack(BE, frame.Take(3).ToArray(), (byte)1, frame.Skip(3).ToArray())));
        }

        [Fact]
        public void CoefficientFramesAreReadBackByTheirReplyParts()
        {
            ReadBack(Filled(new ParticulesCmd2003_01_OPCN2()), 0x01, d => new ParticulesRep2003_0001(d, BE));
            ReadBack(Filled(new ParticulesCmd2003_02_OPCN2 { ConvertOption = 5 }), 0x02, d => new ParticulesRep2003_0002(d, BE));
            ReadBack(Filled(new ParticulesCmd2003_03_OPCN2()), 0x03, d => new ParticulesRep2003_0003(d, BE));
            ReadBack(Filled(new ParticulesCmd2003_08_OPCN3()), 0x08, d => new ParticulesRep2003_0004_OPCN3(d, BE));
            ReadBack(Filled(new ParticulesCmd2003_09_OPCN3()), 0x09, d => new ParticulesRep2003_0005_OPCN3(d, BE));
            // Sub-commands 0x0A and 0x0B are 10 and 11, the numbers in these command class names.
            ReadBack(Filled(new ParticulesCmd2003_10_OPCN3_P10()), 0x0A, d => new ParticulesRep2003_0006_OPCN3(d, BE));
            ReadBack(Filled(new ParticulesCmd2003_11_OPCN3_P10()), 0x0B, d => new ParticulesRep2003_0007_OPCN3(d, BE));
        }

        [Fact]
        public void TemperatureControlWrittenIsReadBackAfterPt1000()
        {
            ParticulesCmd2004 write = Filled(new ParticulesCmd2004());
            byte[] frame = write.BuildCmd(LE);
            // The five floats follow 14 04 01, and the frame is padded to 64 bytes.
            Assert.Equal(Pad(Pack(LE, (byte)0x14, (byte)4, (byte)1, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f), 64), frame);
            // The reply keeps the 14 04 head, but its third byte is 0. PT1000 is placed before the
            // written payload, so the reply is 3 + 4 + 61 = 68 bytes long.
            ParticulesRep2004 read = new ParticulesRep2004(Pack(LE, (byte)0x14, (byte)4, (byte)0, 25.5f, frame.Skip(3).ToArray()), LE);
            Assert.Equal(25.5f, read.PT1000);
            SameFields(write, read);
        }
    }
}
