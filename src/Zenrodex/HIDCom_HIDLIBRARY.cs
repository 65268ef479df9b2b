/*
 * Exchanges byte commands with a HID device through a queue of received reports. The device's
 * dataReceived event feeds AsyncReceive, which queues only reports that start with the expected
 * prefix byte. Send puts that prefix in front of a command and replaces the queue, which drops any
 * earlier replies. SearchRecept and Recept then take reports from the queue. EcritLitComm ties
 * these together with retries and a timeout, and the constructor sends a stop-measure command as
 * soon as the device is opened.
 */
using System;
using System.Runtime.CompilerServices;

namespace Zenrodex
{
    internal class HIDCom_HIDLIBRARY : BaseHIDCOM
    {
        /// <summary>
        /// Prefix byte that starts every outgoing report and must start every incoming one; the
        /// constructor sets it to 0x00 when the vendor ID is 1240.
        /// </summary>
        private byte First_Byte = 0x3f;
        private System.Collections.Concurrent.ConcurrentQueue<byte[]> Datas = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();

        private void AsyncReceive(byte[] data)
        {
            if (data.Length != 0)
            {
                if (data[0] == First_Byte)
                {
                    Datas.Enqueue(data);
                }
            }
        }

        private HIDInterface.HIDDevice _device = null;

        public HIDCom_HIDLIBRARY(string DeviceStr)
        {
            _device = new HIDInterface.HIDDevice(DeviceStr, true, true);
            // The product ID is taken from the opened device, before the event handler is attached
            // and the stop command is sent.
            product = _device.productInfo.PID;
            if (_device.productInfo.VID == 1240)
            {
                First_Byte = 0x00;
            }
            _device.dataReceived += AsyncReceive;

            // Envoi d'un Stop Mesure
            Alrilix.Mod5.Command4 msg = new Alrilix.Mod5.Command4();
            msg.Mode = Alrilix.Mod5.Cmd4Mode.Stop;
            Send(msg.BuildCmd());
        }

        public override bool IsConnected()
        {
            if (_device == null) return false;
            else if (_device.deviceConnected) return true;
            else return false;
        }

        public override void Close()
        {
            if (_device != null) _device.Close();
            // Clearing the reference makes IsConnected return false from then on.
            _device = null;

            System.Threading.Thread.Sleep(100);
        }

        public override bool Send(byte[] data)
        {
            byte[] sendData = new byte[63];

            sendData[0] = First_Byte;
            // The command starts at index 1 of the 63-byte buffer, so commands longer than 62
            // bytes make Array.Copy throw.
            Array.Copy(data, 0, sendData, 1, data.Length);
            WriteToFile("Send", data);
            // Clean Queue before write
            Datas = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();
            if (_device.deviceConnected)
            {
                _device.Write(sendData);
                System.Threading.Thread.Sleep(100); //bus pas trop chargé
                return true;
            }
            return false;
        }

        /// <summary>
        /// Makes up to five attempts. Each successful send is followed by polling for a reply whose
        /// first byte equals cmd[0]. If the device is no longer connected after a failed attempt,
        /// the method throws.
        /// </summary>
        public override bool EcritLitComm(byte[] cmd, out byte[] data)
        {
            int x = 5;
            data = null;
            while (x > 0)
            {
                DateTime Temps = DateTime.Now;
                if(Send(cmd))
                {
                    TimeSpan interval;
                    do
                    {
                        if (SearchRecept(out data, cmd[0]))
                        {
                            return true;
                        }
                        interval = DateTime.Now.Subtract(Temps);
                    } while (interval.Seconds <= 5);
                }
                x--;
                if (!this.IsConnected()) throw new System.InvalidOperationException("Device disconnected");
            }

            return false;
        }

        public override bool SearchRecept(out byte[] data, byte cmd)
        {
            data = null;
            // Essaye de récupérer le prochaine élément de la liste
            if (Datas.Count == 0) {
                System.Threading.Thread.Sleep(500);
                if (Datas.Count == 0) return false;
            }
            // Reports whose byte 1 does not match are dequeued and discarded, so they are no
            // longer available to a later Recept.
            while (Datas.Count > 0)
            {
                byte[] Data;
                if (Datas.TryDequeue(out Data))
                {
                    WriteToFile("Read", Data);
                    if (Data[1] == cmd)
                    {
                        // The prefix byte is removed, so the caller's data starts with the command
                        // byte.
                        data = new byte[Data.Length - 1];
                        Array.Copy(Data, 1, data, 0, Data.Length - 1);
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool Recept(out byte[] data)
        {
            data = null;
            // Essaye de récupérer le prochaine élément de la liste
            byte[] Data;
            // Unlike SearchRecept, this takes the next report whatever its command byte, after at
            // most one 500 ms wait.
            if (!Datas.TryDequeue(out Data)) {
                // Attend 500ms
                System.Threading.Thread.Sleep(500);
                // Réessaye
                if (!Datas.TryDequeue(out Data)) return false;
            }
            WriteToFile("Read", Data);
            data = new byte[Data.Length - 1];
            Array.Copy(Data, 1, data, 0, Data.Length - 1);
            return true;
        }
    }
}
