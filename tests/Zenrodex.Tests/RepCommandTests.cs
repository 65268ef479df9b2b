/*
 * Tests decode reply frames of the Alrilix.Mod5 classes, built with Pack in a chosen byte order,
 * and encode one command. They cover the version card with its endianness byte and serial strings,
 * and acknowledgement codes read in both byte orders. They also cover archive-cycle dates where an
 * impossible date becomes DateTime.MinValue, calibration headers followed by per-range frames,
 * archived value and status pairs, instant measures, and the Command4 stop frame.
 */
using System;
using Alrilix.Mod5;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    public class RepCommandTests
    {
        [Fact]
        public void VersionCardDecodesInTheOrderItCarries()
        {
            // The fields are: a lead byte; a 10-byte type; 8 serial bytes; a 10-byte version; the
            // endianness byte 1; period, operating days and year; month, day, hour, minute and
            // second; three zeros; and a producer prefix with three bytes. That is 52 bytes,
            // padded to 59.
            byte[] frame = Pack(BE, (byte)0, "MOD5-CO2\0\0",
                new byte[] { 0x41, 0x42, 0x01, 0x10, 0x20, 0x30, 0x40, 0x5A }, "V1.2\0\0\0\0\0\0",
                (byte)1, (ushort)15, (ushort)365, (ushort)2024, (byte)3, (byte)14, (byte)15, (byte)9, (byte)26,
                (byte)0, (byte)0, (byte)0, "AB-1 ", new byte[] { 0xE9, 0x01, 0x2E });
            RepCommand0 card = new RepCommand0(Pad(frame, 59));

            Assert.Equal("MOD5-CO2", card.Type);
            Assert.Equal("V1.2", card.Soft);
            // The endianness byte 1 gives BigEndian.
            Assert.Equal(Endianness.BigEndian, card.EndianType);
            Assert.Equal(15, card.PeriodeArchive);
            Assert.Equal(365, card.OperationDays);
            Assert.Equal(new DateTime(2024, 3, 14, 15, 9, 26), card.Dt);
            // The first two serial bytes come out as letters and the other six as hex pairs.
            Assert.Equal("AB01102030405A", card.SerialDecode);
            // After the "AB-1 " prefix, E9 appears as é. Then 01, 2E and the 7 padding bytes (59 -
            // 52) appear as hex pairs, which is why 14 zeros end the string.
            Assert.Equal("AB-1 é012E00000000000000", card.SerialProducer);
        }

        [Fact]
        public void AcknowledgementsReadAckAndErrorCode()
        {
            byte[] frame = Pack(BE, (byte)0x01, (byte)0x06, (ushort)0x0102);
            RepCommand1 ack = new RepCommand1(frame, BE);
            Assert.Equal(6, ack.Ack);
            Assert.Equal(0x0102, ack.ErrorCode);
            // The same 01 02 bytes read as LE give 0x0201.
            Assert.Equal(0x0201, new RepCommand6(frame, LE).ErrorCode);
        }

        [Fact]
        public void ArchiveCycleAndIdentificationReplies()
        {
            // The end date has month 13, which cannot form a DateTime.
            byte[] frame = Pack(LE, (byte)0x0B, (ushort)10, (ushort)500, (ushort)2024, (byte)1, (byte)2, (byte)3, (byte)4,
                (ushort)2024, (byte)13, (byte)2, (byte)3, (byte)4, (ushort)60);
            RepCommand10 cycle = new RepCommand10(frame, LE);
            Assert.Equal(10, cycle.nbRecords);
            Assert.Equal(500, cycle.MaxRecords);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 0), cycle.Start);
            // An impossible end date decodes to DateTime.MinValue instead of throwing.
            Assert.Equal(DateTime.MinValue, cycle.End);
            Assert.Equal(60, cycle.Periode);

            // Start and End here are single bytes, read from offsets 1 and 2.
            RepCommand11 bounds = new RepCommand11(new byte[] { 0x0B, 2, 9 });
            Assert.Equal(2, bounds.Start);
            Assert.Equal(9, bounds.End);

            // The leading 0x0E byte, the NUL between the letter pairs and the padding are all
            // dropped from Identify.
            Assert.Equal("ABCD", new RepCommand12(Pad(Pack(LE, "\u000eAB\0CD"), 16)).Identify);
        }

        [Fact]
        public void CalibrationCollectsItsRangeFrames()
        {
            // The header bytes are 18, CurrentCmp 3, LastCmp 2, a 4-byte ISO field, byte 7 = 10,
            // two 2-byte day counts, and a last byte 2 at index 12.
            byte[] header = Pack(LE, (byte)0x18, (byte)3, (byte)2, "17\0\0", (byte)10, (ushort)30, (ushort)400, (byte)2);
            RepCommand2 calibration = new RepCommand2(header, LE);
            Assert.Equal(3, calibration.CurrentCmp);
            Assert.Equal(2, calibration.LastCmp);
            Assert.Equal("17", calibration.ISO);
            // Nom and Unit come out as CO2 and ppm, though neither string is in the frame.
            Assert.Equal("CO2", calibration.Nom);
            Assert.Equal("ppm", calibration.Unit);
            Assert.Equal(30, calibration.DaysBeforeMaintenance);
            Assert.Equal(400, calibration.NumberOfWorkingDays);

            // A range number outside 1 to 4 stores nothing but still counts towards NbRange.
            Assert.False(calibration.AddFrame(Pack(LE, (byte)5, 1f, 2f, 3f, 4f), LE));
            // A range frame holds the range number, then Range, KEtal, ValEta and Offset as
            // floats. With byte 12 at 2, the second frame added returns true.
            Assert.True(calibration.AddFrame(Pack(LE, (byte)2, 2000f, 1.5f, 400f, -3f), LE));
            // Range number 2 fills index 1. Unfilled Range entries stay 0, and unfilled ValEta
            // entries stay -1.
            Assert.Equal(new[] { 0f, 2000f, 0f, 0f }, calibration.Range);
            Assert.Equal(1.5f, calibration.KEtal[1]);
            Assert.Equal(new[] { -1f, 400f, -1f, -1f }, calibration.ValEta);
            Assert.Equal(-3f, calibration.Offset[1]);

            // With byte 12 at 0, the first frame added already returns true.
            header[12] = 0;
            Assert.True(new RepCommand2(header, LE).AddFrame(Pack(LE, (byte)1, 1f, 2f, 3f, 4f), LE));
        }

        [Fact]
        public void ArchivedAndInstantMeasures()
        {
            // After the date, the frame holds the period, a count of 2, and then two pairs of a
            // float value and a 2-byte status.
            RepCommand3 archive = new RepCommand3(Pack(BE, (byte)0x19, (byte)1, (byte)4, (ushort)2024, (byte)5, (byte)6, (byte)7, (byte)8,
                (ushort)15, (byte)2, 1.25f, (ushort)0, 415f, (ushort)0x400), BE);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 0), archive.Dt);
            Assert.Equal(15, archive.PeriodeArchive);
            // The float values come back as doubles.
            Assert.Equal(new[] { 1.25, 415.0 }, archive.Values);
            Assert.Equal(new ushort[] { 0, 0x400 }, archive.status);
            // A 12-byte all-zero frame yields no values.
            Assert.Empty(new RepCommand3(new byte[12], BE).Values);

            RepCommand4 instant = new RepCommand4(Pack(LE, (byte)0x1A, (byte)1, (byte)2, 21.5f, (ushort)3), LE);
            Assert.Equal(21.5, instant.Measure);
            Assert.Equal(3, instant.Status);
            // LastCmp is byte 2, and Measure is the float read as a double.
            Assert.Equal(2, instant.LastCmp);
        }

        [Fact]
        public void StopMeasureFrame()
        {
            // These are the same two bytes the HID test expects first after opening.
            Assert.Equal(new byte[] { 0x1A, 0x00 }, new Command4 { Mode = Cmd4Mode.Stop }.BuildCmd());
        }
    }
}
