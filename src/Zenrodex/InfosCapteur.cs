using System.Collections.Generic;

namespace Zenrodex
{
    /// <summary>
    /// What is known of each sensor, one entry per sensor, and the measures of the last read with
    /// their names at the same positions.
    /// </summary>
    internal static class InfosCapteur
    {
        public static bool[] UART_Gartenex = new bool[1];
        public static string[] RefDevice = new string[1];
        public static string[] NomPort = new string[1];
        public static List<float> Mesures = new List<float>();
        public static List<string> ListNomUART = new List<string>();
    }
}
