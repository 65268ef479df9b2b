/*
 * Runs one sensor operation chosen from the command line, then returns 0, or prints the usage text
 * and returns 1. Except for the hid verb, the first argument goes into InfosCapteur as the port
 * name and a ConnectionData is made. The verb and the argument count then pick the call, and read
 * prints what that call left in InfosCapteur. The hid verb skips all of this and trades one hex
 * frame with a module.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenrodex
{
    /// <summary>
    /// Command line: one operation on one sensor, named by its serial port, or one frame exchanged
    /// with a Mod5 module over HID.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Index into InfosCapteur's per-sensor arrays, which hold one entry each, so only 0 fits.
        /// GartenexUart also finds the port name through it.
        /// </summary>
        public static int SensorIndex = 0;

        private const string Usage =
@"Zenrodex.exe <port> read uart|modbus
Zenrodex.exe <port> display <byte> <byte>
Zenrodex.exe <port> date <yyyy-MM-ddTHH:mm> <US|EU> <AM|PM> <Aff12|Aff24>
Zenrodex.exe <port> name <text>
Zenrodex.exe <port> period <Mem1Minute|Mem15Minutes|Mem60Minutes>
Zenrodex.exe <port> mem1h
Zenrodex.exe hid <device path> <hex frame>";

        public static int Main(string[] args)
        {
            // The length check comes first so Run can read args[0] and args[1]. Any false from Run
            // also ends in the usage text.
            if (args.Length < 2 || !Run(args))
            {
                Console.WriteLine(Usage);
                return 1;
            }
            return 0;
        }

        private static bool Run(string[] args)
        {
            if (args[0] == "hid")
                return args.Length == 3 && Hid(args[1], args[2]);

            InfosCapteur.NomPort[SensorIndex] = args[0];
            ConnectionData connection = new ConnectionData();
            // Verb and total count form one key: COM3 date 2024-03-14T15:09 EU PM Aff24 gives
            // date/6. A missing or extra argument therefore matches no case.
            switch (args[1] + "/" + args.Length)
            {
                case "read/3":
                    if (args[2] != "uart" && args[2] != "modbus") return false;
                    InfosCapteur.UART_Gartenex[SensorIndex] = args[2] == "uart";
                    connection.Recuperation(new BackgroundWorker());
                    Console.WriteLine(InfosCapteur.RefDevice[SensorIndex]);
                    // Names and measures sit at the same positions. The invariant culture prints
                    // the decimal point as a dot whatever the locale.
                    for (int i = 0; i < InfosCapteur.Mesures.Count; i++)
                        Console.WriteLine(InfosCapteur.ListNomUART[i] + " " + InfosCapteur.Mesures[i].ToString(CultureInfo.InvariantCulture));
                    return true;
                case "display/4":
                    byte param1, param2;
                    // Only decimal values from 0 to 255 are accepted. The enums have no named
                    // values, so every byte goes through.
                    if (!byte.TryParse(args[2], out param1) || !byte.TryParse(args[3], out param2)) return false;
                    connection.EcritAffichage((eAfficheParam1)param1, (eAfficheParam2)param2);
                    return true;
                case "date/6":
                    DateTime value;
                    edtZone zone;
                    edtDrapeau drapeau;
                    edtFlag2412 aff;
                    // Enum.TryParse is case-sensitive here and also accepts a plain number such as
                    // 1.
                    if (!DateTime.TryParseExact(args[2], "yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                        || !Enum.TryParse(args[3], out zone) || !Enum.TryParse(args[4], out drapeau) || !Enum.TryParse(args[5], out aff)) return false;
                    connection.EcritDateTime(value, zone, drapeau, aff);
                    return true;
                case "name/3":
                    Console.WriteLine(connection.EcritNom(args[2]));
                    return true;
                case "period/3":
                    eMem periode;
                    if (!Enum.TryParse(args[2], out periode)) return false;
                    connection.EcritPeriodeMem(periode);
                    return true;
                case "mem1h/2":
                    Console.WriteLine(connection.IsMem1Heure());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Opening the module sends the stop-measure report; then one frame and its reply.
        /// </summary>
        private static bool Hid(string path, string frame)
        {
            // Each byte takes two hex digits, and an odd last digit is dropped. So 1A0 gives the
            // single byte 1A, and one lone digit gives no bytes, which the check below rejects.
            byte[] cmd = new byte[frame.Length / 2];
            for (int i = 0; i < cmd.Length; i++)
                if (!byte.TryParse(frame.Substring(2 * i, 2), NumberStyles.HexNumber, null, out cmd[i])) return false;
            if (cmd.Length == 0) return false;

            HIDCom_HIDLIBRARY module = new HIDCom_HIDLIBRARY(path);
            byte[] data;
            if (module.EcritLitComm(cmd, out data))
                Console.WriteLine(BitConverter.ToString(data).Replace("-", " "));
            else
                Console.WriteLine("no reply");
            // The module is closed after either outcome. A missing reply still returns true, so
            // the exit code stays 0.
            module.Close();
            return true;
        }
    }
}
