/*
 * Decodes the OPCN2 configuration replies and builds the matching write commands. Each reply class
 * maps one frame layout: it skips a four-byte prefix and reads floats in field order, plus one raw
 * byte in the second layout. Each command class holds the same fields as one reply class and
 * writes them after a three-byte header whose third byte selects the block. Reading a block,
 * editing the values and sending them back only works if the field order in the reply class and
 * the command class stays the same. None of the constructors check the header bytes, so the caller
 * must pass each frame to the class that matches it.
 */
namespace Alrilix.Mod5.Particule
{
    /// <summary>
    /// Trame de réception potentiellement fragmentée 1/18
    /// </summary>
    public class ParticulesRep2003_0001
    {
        /// <summary>
        /// P1 to P14 are read in declaration order and mirror the payload that
        /// ParticulesCmd2003_01_OPCN2 sends.
        /// </summary>
        public readonly float P1;
        public readonly float P2;
        public readonly float P3;
        public readonly float P4;
        public readonly float P5;
        public readonly float P6;
        public readonly float P7;
        public readonly float P8;
        public readonly float P9;
        public readonly float P10;
        public readonly float P11;
        public readonly float P12;
        public readonly float P13;
        public readonly float P14;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2003_0001(byte[] data, Endianness EndianType)
        {
            // Fourteen 4-byte floats end at 4 + 14 × 4 = 60, so data must hold at least 60 bytes.
            // The length is not checked here.
            int pos = 4;//Les 3 premiers octet sont l'entête, le 4ème est l'adresse du capteur
            P1 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P2 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P3 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P4 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P5 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P6 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P7 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P8 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P9 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P11 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P12 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P13 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P14 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

        }
    }

    /// <summary>
    /// Trame de réception potentiellement fragmentée 2/18
    /// </summary>
    public class ParticulesRep2003_0002
    {
        /// <summary>
        /// Same layout as ParticulesCmd2003_02_OPCN2: two floats, one option byte, then two more
        /// floats.
        /// </summary>
        public readonly float P15;
        public readonly float P16;
        /// <summary>
        /// A single raw byte, with no endianness applied, so the floats after it begin at odd
        /// offsets.
        /// </summary>
        public readonly byte ConvertOption;
        public readonly float P10_15;
        public readonly float P10_16;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2003_0002(byte[] data, Endianness EndianType)
        {
            // Offsets: P15 at 4, P16 at 8, ConvertOption at 12, P10_15 at 13, P10_16 at 17. That
            // makes 21 bytes in all.
            int pos = 4;//Les 3 premiers octet sont l'entête, le 4ème est l'adresse du capteur
            P15 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P16 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            // The position moves by only 1 here; moving it by 4 would shift both later floats by
            // three bytes.
            ConvertOption = data[pos]; pos += 1;
            P10_15 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_16 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

        }
    }

    /// <summary>
    /// Trame de réception potentiellement fragmentée 3/18
    /// </summary>
    public class ParticulesRep2003_0003
    {
        /// <summary>
        /// P10_1 to P10_14 match the fields sent by ParticulesCmd2003_03_OPCN2, in the same order.
        /// </summary>
        public readonly float P10_1;
        public readonly float P10_2;
        public readonly float P10_3;
        public readonly float P10_4;
        public readonly float P10_5;
        public readonly float P10_6;
        public readonly float P10_7;
        public readonly float P10_8;
        public readonly float P10_9;
        public readonly float P10_10;
        public readonly float P10_11;
        public readonly float P10_12;
        public readonly float P10_13;
        public readonly float P10_14;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2003_0003(byte[] data, Endianness EndianType)
        {
            // This reader needs 60 bytes, the same as the first block's reader, because both read
            // fourteen floats from offset 4.
            int pos = 4;//Les 3 premiers octet sont l'entête, le 4ème est l'adresse du capteur
            P10_1 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_2 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_3 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_4 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_5 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_6 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_7 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_8 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_9 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_10 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_11 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_12 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_13 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P10_14 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

        }
    }


    /// <summary>
    /// Write command for block 0x01, the counterpart of ParticulesRep2003_0001. Third header byte
    /// 0x01, then P1 to P14.
    /// </summary>
    public class ParticulesCmd2003_01_OPCN2 : BaseCmdEndian
    {
        public float P1;
        public float P2;
        public float P3;
        public float P4;
        public float P5;
        public float P6;
        public float P7;
        public float P8;
        public float P9;
        public float P10;
        public float P11;
        public float P12;
        public float P13;
        public float P14;

        public ParticulesCmd2003_01_OPCN2()
        {
            // Every value starts at 1f, so an unmodified command sends fourteen 1.0 values.
            P1 = P2 = P3 = P4 = P5 = P6 = P7 = P8 = P9 = P10 = P11 = P12 = P13 = P14 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            // The 64-byte buffer is zero-filled. The fourteen floats use bytes 3 to 58 (3 + 56 =
            // 59), and the rest of the frame is padding.
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            buf[2] = 0x01;

            // FromFloat returns the number of bytes it wrote, and adding that to pos places each
            // value directly after the previous one.
            pos += ConvertToBin.FromFloat(P1, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P2, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P3, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P4, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P5, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P6, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P7, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P8, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P9, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P11, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P12, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P13, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P14, buf, pos, EndianType);


            return buf;
        }
    }

    /// <summary>
    /// Write command for block 0x02, mirroring ParticulesRep2003_0002, with the option byte between
    /// the two float pairs.
    /// </summary>
    public class ParticulesCmd2003_02_OPCN2 : BaseCmdEndian
    {
        public float P15;
        public float P16;
        public byte ConvertOption;
        public float P10_15;
        public float P10_16;

        public ParticulesCmd2003_02_OPCN2()
        {
            // ConvertOption defaults to 0 while every float defaults to 1f.
            P15 = P16 = 1f; P10_15 = P10_16 = 1f; ConvertOption = 0;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            // The payload ends at 3 + 4 + 4 + 1 + 4 + 4 = 20, so bytes 20 to 63 stay zero.
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            buf[2] = 0x02;

            pos += ConvertToBin.FromFloat(P15, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P16, buf, pos, EndianType);
            // Written as one raw byte to stay aligned with the reply layout, where ConvertOption
            // also takes exactly one byte.
            buf[pos] = ConvertOption; pos++;
            pos += ConvertToBin.FromFloat(P10_15, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_16, buf, pos, EndianType);


            return buf;
        }
    }

    /// <summary>
    /// Write command for block 0x03, carrying P10_1 to P10_14 in the order that
    /// ParticulesRep2003_0003 reads them.
    /// </summary>
    public class ParticulesCmd2003_03_OPCN2 : BaseCmdEndian
    {
        public float P10_1;
        public float P10_2;
        public float P10_3;
        public float P10_4;
        public float P10_5;
        public float P10_6;
        public float P10_7;
        public float P10_8;
        public float P10_9;
        public float P10_10;
        public float P10_11;
        public float P10_12;
        public float P10_13;
        public float P10_14;

        public ParticulesCmd2003_03_OPCN2()
        {
            // Defaults to fourteen 1.0 values, like the block 0x01 command.
            P10_1 = P10_2 = P10_3 = P10_4 = P10_5 = P10_6 = P10_7 = P10_8 = P10_9 = P10_10 = P10_11 = P10_12 = P10_13 = P10_14 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            // Same footprint as the block 0x01 command: bytes 3 to 58 are used out of 64.
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            buf[2] = 0x03;

            pos += ConvertToBin.FromFloat(P10_1, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_2, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_3, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_4, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_5, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_6, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_7, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_8, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_9, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_10, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_11, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_12, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_13, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P10_14, buf, pos, EndianType);


            return buf;
        }
    }
}
