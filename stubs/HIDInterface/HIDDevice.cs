// Stand-in for the outside HID library (HIDInterface), which no package registry serves. Written
// from Zenrodex's calls only: it opens a device path as a byte stream (on Linux a /dev/hidrawN node,
// or the pseudo-terminal of stubs/mod5_module.py) and exchanges 63-byte reports over it.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace HIDInterface
{
    public class HIDDevice
    {
        public struct ProductInfo
        {
            public ushort VID;
            public ushort PID;
        }

        public delegate void dataReceivedEvent(byte[] message);

        public event dataReceivedEvent dataReceived;

        public ProductInfo productInfo;

        public bool deviceConnected { get; private set; }

        private const int ReportLength = 63;
        private readonly FileStream stream;
        private readonly Thread reader;

        /// <summary>
        /// VID and PID come from the vid_XXXX&amp;pid_XXXX part of the path, as Windows device paths
        /// carry it, else 0.
        /// </summary>
        public HIDDevice(string devicePath, bool useAsyncReads, bool autoReconnect)
        {
            Match ids = Regex.Match(devicePath, "vid_([0-9a-f]{4})&pid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            if (ids.Success)
            {
                productInfo.VID = ushort.Parse(ids.Groups[1].Value, NumberStyles.HexNumber);
                productInfo.PID = ushort.Parse(ids.Groups[2].Value, NumberStyles.HexNumber);
            }
            stream = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            deviceConnected = true;
            reader = new Thread(ReadReports) { IsBackground = true };
            reader.Start();
        }

        /// <summary>
        /// Raises dataReceived for each whole report, until the stream ends or is closed.
        /// </summary>
        private void ReadReports()
        {
            try
            {
                while (deviceConnected)
                {
                    byte[] report = new byte[ReportLength];
                    int lu = 0;
                    while (lu < ReportLength)
                    {
                        int nb = stream.Read(report, lu, ReportLength - lu);
                        if (nb <= 0) throw new EndOfStreamException();
                        lu += nb;
                    }
                    dataReceivedEvent handler = dataReceived;
                    if (handler != null) handler(report);
                }
            }
            catch (Exception)
            {
                deviceConnected = false;
            }
        }

        public void Write(byte[] data)
        {
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        public void Close()
        {
            deviceConnected = false;
            stream.Close();
        }
    }
}
