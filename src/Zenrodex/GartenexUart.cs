using Alrilix;
using Alrilix.Mod5;
using System;

namespace Zenrodex
{
    /// <summary>
    /// Mode reads of a Gartenex sensor, over its UART protocol or over MODBUS RTU. Mode 0 is the
    /// device reference, mode 6 one measure record, every other mode a count byte and its records.
    /// A record is a name of 8 ASCII bytes, NUL-padded, then a little-endian float.
    /// </summary>
    internal static class GartenexUart
    {
        public enum edtModeCmd { Cmd0, Cmd1, Cmd2, Cmd3, Cmd4, Cmd5, Cmd6 }

        public static byte[] SetReference = new byte[3];
        public static byte[] DIFFER = new byte[1];
        public static int measure = 0;

        /// <summary>
        /// Modes 0 to 5 send FF 02 02 20 0m 03. Mode 6 sends FF 02 04 DIFFER[0] SetReference 03, the
        /// read of measure SetReference[0], and moves measure to the next one. The reply's data
        /// starts at byte 4, after FF 02 LL CC.
        /// </summary>
        public static void ReadModeUART(int mode)
        {
            string message;
            if (mode == (int)edtModeCmd.Cmd6)
                message = "FF0204" + DIFFER[0].ToString("X2") + BitConverter.ToString(SetReference).Replace("-", "") + "03";
            else
                message = "FF020220" + mode.ToString("X2") + "03";

            Jour reception = Echange(message);
            Decode(mode, reception.Donnee, 4, reception.Donnee[2] - 1);
            if (mode == (int)edtModeCmd.Cmd6)
                measure = SetReference[0] + 1;
        }

        /// <summary>
        /// Slave 1, function 3: reads 32 holding registers from mode × 0x100. The reply is
        /// 01 03 BC data… CRC, the data starting at byte 3.
        /// </summary>
        public static void ReadModeMODBUS(int mode)
        {
            byte[] requete = { 0x01, 0x03, (byte)mode, 0x00, 0x00, 0x20, 0, 0 };
            ushort crc = CRC16(requete, 6);
            requete[6] = (byte)(crc & 0xFF);
            requete[7] = (byte)(crc >> 8);

            Jour reception = Echange(BitConverter.ToString(requete).Replace("-", ""));
            Decode(mode, reception.Donnee, 3, reception.Donnee[2]);
        }

        /// <summary>
        /// CRC-16/MODBUS: initial value 0xFFFF, reflected polynomial 0xA001.
        /// </summary>
        private static ushort CRC16(byte[] data, int nb)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < nb; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }

        private static Jour Echange(string message)
        {
            using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
            {
                port.EnvoiT(message);
                return port.ReceptionT();
            }
        }

        private static void Decode(int mode, byte[] data, int debut, int nb)
        {
            if (mode == (int)edtModeCmd.Cmd0)
            {
                InfosCapteur.RefDevice[Program.SensorIndex] = ConvertFromBin.ToASCII(data, debut, nb);
                return;
            }
            int records = 1;
            if (mode != (int)edtModeCmd.Cmd6)
                records = data[debut++];
            for (int i = 0; i < records; i++)
            {
                InfosCapteur.ListNomUART.Add(ConvertFromBin.ToASCII(data, debut, 8));
                InfosCapteur.Mesures.Add(ConvertFromBin.ToFloat(data, debut + 8, Endianness.LittleEndian));
                debut += 12;
            }
        }
    }
}
