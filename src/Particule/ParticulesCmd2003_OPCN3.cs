/*
 * Decodes the OPCN3 configuration replies and builds the matching write commands, together with a
 * payload-free request frame. The reply classes come in two layouts: fourteen floats (P1 to P14)
 * or ten floats (P15 to P24), each read from offset 4. Each layout is used by two reply classes
 * that match byte for byte. The write commands mirror those layouts after a three-byte header
 * whose third byte is 0x08, 0x09, 0x0A or 0x0B. The constructors never inspect the header or the
 * address byte, so the class chosen by the caller is the only thing that tells one block from
 * another.
 */
namespace Alrilix.Mod5.Particule
{
    /// <summary>
    /// Trame de réception potentiellement fragmentée 4/18
    /// </summary>
    public class ParticulesRep2003_0004_OPCN3
    {
        /// <summary>
        /// P1 to P14 are read in the same order in which ParticulesCmd2003_08_OPCN3 writes them.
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
        public ParticulesRep2003_0004_OPCN3(byte[] data, Endianness EndianType)
        {
            // Reading fourteen floats from offset 4 needs at least 4 + 14 × 4 = 60 bytes of data.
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
    /// Trame de réception potentiellement fragmentée 5/18
    /// </summary>
    public class ParticulesRep2003_0005_OPCN3
    {
        /// <summary>
        /// Ten floats, P15 to P24, with the same order and count that ParticulesCmd2003_09_OPCN3
        /// sends.
        /// </summary>
        public readonly float P15;
        public readonly float P16;
        public readonly float P17;
        public readonly float P18;
        public readonly float P19;
        public readonly float P20;
        public readonly float P21;
        public readonly float P22;
        public readonly float P23;
        public readonly float P24;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2003_0005_OPCN3(byte[] data, Endianness EndianType)
        {
            // Ends at 4 + 10 × 4 = 44, so a 44-byte frame is the shortest one this reader can
            // decode.
            int pos = 4;//Les 3 premiers octet sont l'entête, le 4ème est l'adresse du capteur
            P15 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P16 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P17 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P18 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P19 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P20 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P21 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P22 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P23 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P24 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

        }
    }

    /// <summary>
    /// Trame de réception potentiellement fragmentée 6/18
    /// </summary>
    public class ParticulesRep2003_0006_OPCN3
    {
        /// <summary>
        /// This layout matches ParticulesRep2003_0004_OPCN3 byte for byte. Only the class the
        /// caller picks tells the two apart, and its fields line up with
        /// ParticulesCmd2003_10_OPCN3_P10.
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
        public ParticulesRep2003_0006_OPCN3(byte[] data, Endianness EndianType)
        {
            // Needs 60 bytes, the same as the fourteen-float reader above. No field here depends
            // on the header.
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
    /// Trame de réception potentiellement fragmentée 7/18
    /// </summary>
    public class ParticulesRep2003_0007_OPCN3
    {
        /// <summary>
        /// This layout matches ParticulesRep2003_0005_OPCN3 byte for byte, and its fields line up
        /// with ParticulesCmd2003_11_OPCN3_P10.
        /// </summary>
        public readonly float P15;
        public readonly float P16;
        public readonly float P17;
        public readonly float P18;
        public readonly float P19;
        public readonly float P20;
        public readonly float P21;
        public readonly float P22;
        public readonly float P23;
        public readonly float P24;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2003_0007_OPCN3(byte[] data, Endianness EndianType)
        {
            // Reads offsets 4 to 43. Changing the order here without changing the write command
            // would swap the values when a block is read and written back.
            int pos = 4;//Les 3 premiers octet sont l'entête, le 4ème est l'adresse du capteur
            P15 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P16 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P17 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P18 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P19 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P20 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P21 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P22 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P23 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
            P24 = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

        }
    }



    /// <summary>
    /// Write command for sub-code 0x08, carrying P1 to P14 after the header.
    /// </summary>
    public class ParticulesCmd2003_08_OPCN3 : BaseCmdEndian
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

        public ParticulesCmd2003_08_OPCN3()
        {
            // The fourteen floats default to 1f until the caller overwrites them.
            P1 = P2 = P3 = P4 = P5 = P6 = P7 = P8 = P9 = P10 = P11 = P12 = P13 = P14 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            // The buffer is zero-filled and 64 bytes long. The values take bytes 3 to 58 (3 + 14 ×
            // 4 = 59).
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            // The third header byte is the only difference between this frame and the 0x0A frame,
            // whose payload layout is identical.
            buf[2] = 0x08;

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
    /// Write command for sub-code 0x09, carrying P15 to P24.
    /// </summary>
    public class ParticulesCmd2003_09_OPCN3 : BaseCmdEndian
    {
        public float P15;
        public float P16;
        public float P17;
        public float P18;
        public float P19;
        public float P20;
        public float P21;
        public float P22;
        public float P23;
        public float P24;

        public ParticulesCmd2003_09_OPCN3()
        {
            P15 = P16 = P17 = P18 = P19 = P20 = P21 = P22 = P23 = P24 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            // Ten floats end at 3 + 10 × 4 = 43, leaving bytes 43 to 63 at zero.
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            buf[2] = 0x09;

                    // Each call moves pos by the byte count that FromFloat returns, so P24 lands
                    // at offset 39.
                    pos += ConvertToBin.FromFloat(P15, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P16, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P17, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P18, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P19, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P20, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P21, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P22, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P23, buf, pos, EndianType);
                    pos += ConvertToBin.FromFloat(P24, buf, pos, EndianType);


            return buf;
        }
    }

    /// <summary>
    /// Write command for sub-code 0x0A, with the same fields and defaults as the 0x08 command.
    /// </summary>
    public class ParticulesCmd2003_10_OPCN3_P10 : BaseCmdEndian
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

        public ParticulesCmd2003_10_OPCN3_P10()
        {
            P1 = P2 = P3 = P4 = P5 = P6 = P7 = P8 = P9 = P10 = P11 = P12 = P13 = P14 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            // 0x0A is the only byte that separates this frame from the 0x08 one.
            buf[2] = 0x0A;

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
    /// Write command for sub-code 0x0B, with the same fields and defaults as the 0x09 command.
    /// </summary>
    public class ParticulesCmd2003_11_OPCN3_P10 : BaseCmdEndian
    {
        public float P15;
        public float P16;
        public float P17;
        public float P18;
        public float P19;
        public float P20;
        public float P21;
        public float P22;
        public float P23;
        public float P24;

        public ParticulesCmd2003_11_OPCN3_P10()
        {
            P15 = P16 = P17 = P18 = P19 = P20 = P21 = P22 = P23 = P24 = 1f;
        }

        public override byte[] BuildCmd(Endianness EndianType)
        {
            byte[] buf = new byte[64];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x03;
            // 0x0B sets this frame apart from the 0x09 one, whose payload bytes are otherwise laid
            // out the same.
            buf[2] = 0x0B;

            pos += ConvertToBin.FromFloat(P15, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P16, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P17, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P18, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P19, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P20, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P21, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P22, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P23, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(P24, buf, pos, EndianType);


            return buf;
        }
    }

    /// <summary>
    /// The only OPCN command here with no fields and no padding. Its sub-code is 0x00.
    /// </summary>
    public class ParticulesCmd2003_00_OPCNX : BaseCmdEndian
    {
        public override byte[] BuildCmd(Endianness EndianType)
        {
            // Returns exactly three header bytes, not a 64-byte buffer, and ignores EndianType
            // because there are no multi-byte values.
            return new byte[] { 0x14, 0x03, 0x00 };
        }
    }
}
