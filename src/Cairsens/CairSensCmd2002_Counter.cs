/*
 * Builds a 20-byte 0x14 0x02 0x06 frame with Analyser and Sensor as Int32 values written from
 * offset 3.
 */
using System;
namespace Alrilix.Mod5.Cairsens
{
	public class CairSensCmd2002_Counter : BaseCmdEndian
	{
		public Int32 Analyser { get; set; }
		public Int32 Sensor { get; set; }

		public CairSensCmd2002_Counter()
		{
			// Both counters default to -1, so an unset counter is sent as -1.
			Analyser = -1;
			Sensor = -1;
		}

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[20];
			req[0] = 0x14;
			req[1] = 0x02;
			req[2] = 0x06;

			int pos = 3;

			pos += ConvertToBin.FromInt32(Analyser, req, pos, EndianType);
			pos += ConvertToBin.FromInt32(Sensor, req, pos, EndianType);
			return req;
		}
	}
}
