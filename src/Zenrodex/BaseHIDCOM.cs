using System;
using System.IO;

namespace Zenrodex
{
    /// <summary>
    /// A Mod5 module reached over USB HID. Every frame sent or read is logged to Zenrodex.log in
    /// the program's folder.
    /// </summary>
    internal abstract class BaseHIDCOM
    {
        protected ushort product;

        /// <summary>
        /// Appends one line: the time, "Send" or "Read", then the bytes in hex.
        /// </summary>
        protected void WriteToFile(string sens, byte[] data)
        {
            string ligne = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + sens + " " + BitConverter.ToString(data) + Environment.NewLine;
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zenrodex.log"), ligne);
        }

        public abstract bool IsConnected();

        public abstract void Close();

        public abstract bool Send(byte[] data);

        public abstract bool EcritLitComm(byte[] cmd, out byte[] data);

        public abstract bool SearchRecept(out byte[] data, byte cmd);

        public abstract bool Recept(out byte[] data);
    }
}
