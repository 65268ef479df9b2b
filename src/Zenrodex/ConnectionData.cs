/*
 * Reads data from a sensor and writes settings to it, over either a UART or a MODBUS path.
 * Recuperation picks the path from the current sensor's UART flag and orders the GartenexUart
 * reads. The path and some commands also depend on the first letter of the device reference. Each
 * Ecrit method builds a frame as a hexadecimal text string, opens a PortCom on the current
 * sensor's port, sends the frame and reads one reply. IsMem1Heure does the same, then reads a
 * four-character field out of the reply.
 */
using Zenrodex.Properties;
using Alrilix;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Zenrodex
{
    internal class ConnectionData : BaseConnectionProtocol
    {
        /// <summary>
        /// Static, so the value is shared by every instance; Recuperation resets pos, but its loop
        /// counts with GartenexUart.measure, not with this class's measure.
        /// </summary>
        public static int pos = 0;
        public static int measure = 0;
        public override void Recuperation(BackgroundWorker worker)
        {
            // The sensor is chosen by Program.SensorIndex, which indexes
            // InfosCapteur.UART_Gartenex, RefDevice and NomPort alike, so it must be set before
            // this runs.
            if (InfosCapteur.UART_Gartenex[Program.SensorIndex] == true)
            {
                GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd0);
                GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd3);
                GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd4);
                GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd2);

                // The measurement list and the UART name list are emptied after the Cmd0, Cmd3,
                // Cmd4 and Cmd2 reads, so only what the device-specific reads below add is kept.
                InfosCapteur.Mesures.Clear();
                InfosCapteur.ListNomUART.Clear();

                // Only the first character of the reference is tested; an empty reference makes
                // Substring throw ArgumentOutOfRangeException, and letters other than D and C
                // issue no further UART read.
                switch (InfosCapteur.RefDevice[Program.SensorIndex].Substring(0, 1))
                {
                    case "D": //Datalinel
                        pos = 0;
                        GartenexUart.measure = 0;

                        // init les bytes de reference
                        GartenexUart.SetReference[0] = (byte)GartenexUart.measure;
                        GartenexUart.SetReference[1] = 0;
                        GartenexUart.SetReference[2] = 0;

                        // The loop ends only when GartenexUart.measure equals 5, so the Cmd6 reads
                        // must bring it there.
                        do
                        {
                            // stock la position 
                            GartenexUart.DIFFER[0] = 0x13;
                            // Each pass copies the current GartenexUart.measure into
                            // SetReference[0] before the Cmd6 read, so the reference byte follows
                            // the counter from one read to the next.
                            GartenexUart.SetReference[0] = (byte)GartenexUart.measure;
                            GartenexUart.SetReference[1] = GartenexUart.SetReference[1]; // pour que si pos egal zero on ecrase pas le mode
                            GartenexUart.SetReference[2] = GartenexUart.SetReference[2];

                            // lecture des mesures avec differents modes
                            GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd6);
                        } while (GartenexUart.measure != 5);
                        break;
                    case "C": //Capteur
                        GartenexUart.ReadModeUART((int)GartenexUart.edtModeCmd.Cmd5);
                        break;
                }
            }
            else
            {
                GartenexUart.ReadModeMODBUS((int)GartenexUart.edtModeCmd.Cmd0);
                GartenexUart.ReadModeMODBUS((int)GartenexUart.edtModeCmd.Cmd4);
                GartenexUart.ReadModeMODBUS((int)GartenexUart.edtModeCmd.Cmd1);
                // On the MODBUS path, references starting with D get Cmd3 and every other letter
                // gets Cmd2, after the common Cmd0, Cmd4 and Cmd1 reads.
                switch (InfosCapteur.RefDevice[Program.SensorIndex].Substring(0, 1))
                {
                    case "D": //Datalinel
                        GartenexUart.ReadModeMODBUS((int)GartenexUart.edtModeCmd.Cmd3);
                        break;
                    default:
                        GartenexUart.ReadModeMODBUS((int)GartenexUart.edtModeCmd.Cmd2);
                        break;
                }
            }
        }

        /// <summary>
        /// Treats the high and low nibbles as two decimal digits, for example 0x42 gives 4 * 10 + 2
        /// = 42.
        /// </summary>
        public static int bcd_decimal(byte hex)
        {
            return ((hex & 0xF0) >> 4) * 10 + (hex & 0x0F);
        }

        public override void EcritAffichage(eAfficheParam1 param1, eAfficheParam2 param2)
        {
            string Message;
            Jour reception;

            // The frame is hex text: the fixed header, then each enum value as two hex digits,
            // then a trailing 03.
            Message = "FF02030A";
            Message += ((byte)param1).ToString("X2");
            Message += ((byte)param2).ToString("X2");
            Message += "03";
            using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
            {
                port.EnvoiT(Message);
                reception = port.ReceptionT();
            }
        }

        public override void EcritDateTime(DateTime value, edtZone Zone, edtDrapeau Drapeau, edtFlag2412 Aff)
        {
            Jour reception;

            string champ1;
            string day;
            string month;
            string year;
            string weekDay;
            string Seg3 = "00";
            string zone;
            string drapeau;
            string aff2412;

            // recupère l'année sur 4 chiffres puis on remet a l'envers pour mettre en little endian
            day = value.Day.ToString("D2");
            // The month is sent zero-based, so March becomes "02".
            month = string.Format("{0:00}", value.Month - 1);
            year = value.ToString("yyyy");
            // For 2024 this gives "20" + "24" rearranged to "2420".
            year = year.Substring(2, 2) + year.Substring(0, 2);

            // This numbering from Sunday = 00 to Saturday = 06 matches the integer values of
            // DayOfWeek.
            switch (value.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    weekDay = "00";
                    break;
                case DayOfWeek.Monday:
                    weekDay = "01";
                    break;
                case DayOfWeek.Tuesday:
                    weekDay = "02";
                    break;
                case DayOfWeek.Wednesday:
                    weekDay = "03";
                    break;
                case DayOfWeek.Thursday:
                    weekDay = "04";
                    break;
                case DayOfWeek.Friday:
                    weekDay = "05";
                    break;
                case DayOfWeek.Saturday:
                    weekDay = "06";
                    break;
                default:
                    weekDay = "00";
                    break;
            }

            if (Zone == edtZone.US)
            {
                zone = "00";
            }
            else
            {
                zone = "01";
            }

            // The AM or PM flag comes from the caller's argument, not from the hour in value.
            if (Drapeau == edtDrapeau.AM)
            {
                drapeau = "00";
            }
            else
            {
                drapeau = "01";
            }

            if (Aff == edtFlag2412.Aff12)
            {
                aff2412 = "00";
            }
            else
            {
                aff2412 = "01";
            }

            // "hhmm" is a 12-hour clock, so 14:30 gives "0230"; with a non-US zone, PM and 24-hour
            // display, Seg3 becomes "01" + "0230" + "00" + "01" + "01".
            Seg3 = zone + value.ToString("hhmm") + Seg3;
            Seg3 = Seg3 + drapeau + aff2412;
            // For Tuesday 5 March 2024 this gives "2420" + "02" + "05" + "02" = "2420020502".
            champ1 = year + month + day + weekDay;

            // concatene le message
            string message = "FF020C02" + champ1 + Seg3 + "03";
            using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
            {
                port.EnvoiT(message);
                reception = port.ReceptionT();
            }
        }

        public override bool EcritNom(string value)
        {
            string Chaine;
            string message;
            string Fin = null;

            // Names of 2 to 15 characters are sent; any other length returns false and sends
            // nothing, and a null value throws when Length is read.
            if (value.Length > 1 && value.Length <= 15)
            {
                int NbDec;
                Jour reception;
                string[] hex = new string[value.Length];

                byte[] bytes = Encoding.ASCII.GetBytes(value);

                for (int i = 0; i < bytes.Length; i++)
                {
                    hex[i] = bytes[i].ToString("X2");
                }
                Chaine = string.Concat(hex); // en ascii
                // Each ASCII byte becomes two hex digits, so the field is padded with '0' to 30
                // characters; "AB" gives "4142" followed by 26 zeros.
                NbDec = 30 - Chaine.Length;

                for (int i = 0; i < NbDec; i++)
                {
                    Fin += "0";
                }
                Chaine += Fin;
                message = "FF02" + "100E" + Chaine + "03";
                using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
                {
                    port.EnvoiT(message);
                    reception = port.ReceptionT();
                }
                return true;
            }
            return false;
        }

        public override void EcritPeriodeMem(eMem Periode)
        {
            // Enum values not listed in the switch keep this default of "01".
            string Pen = 0x01.ToString("X2");
            string message;
            Jour reception;

            switch (Periode)
            {
                case eMem.Mem1Minute:
                    Pen = 0x01.ToString("X2");
                    break;

                case eMem.Mem15Minutes:
                    // 15 written as two hex digits is "0F".
                    Pen = 15.ToString("X2");
                    break;

                case eMem.Mem60Minutes:
                    Pen = 0x0E.ToString("X2");
                    break;
            }

            message = "FF02" + "0216" + Pen + "03";
            using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
            {
                port.EnvoiT(message);
                reception = port.ReceptionT();
            }
        }

        public override bool IsMem1Heure()
        {
            string msg;
            Jour reception;
            using (var port = new PortCom(InfosCapteur.NomPort[Program.SensorIndex]))
            {
                port.EnvoiT("FF021330010203040506FFFFFFFFFFFFFFFF1EC34203");
                reception = port.ReceptionT();
            }
            // The reply text is searched for the lowercase "1f" from index 1, and the four
            // characters after it are compared.
            msg = reception.DonneeStr(0);
            // This local pos hides the static field. When "1f" is absent, IndexOf returns -1, so
            // the Substring starts at index 1.
            int pos = msg.IndexOf("1f", 1);
            msg = msg.Substring(pos + 2, 4);
            // Only the four listed codes give false; any other four characters give true.
            if (msg == "000a" || msg == "000b" || msg == "000c" || msg == "000d") return false;
            else return true;
        }
    }
}
