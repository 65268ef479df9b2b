/*
 * Builds the 51-byte 0x14 0x02 0x05 sensor-life frame. ExpoSeuil goes first as a float, followed
 * by three pairs, each a flag byte plus a UInt32.
 */
using System;

namespace Alrilix.Mod5.Cairsens
{
	public class CairSensCmd2002_Life : BaseCmdEndian
	{
		public float ExpoSeuil { get; set; }

		public Boolean WriteExpoCurrent { get; set; }
		public UInt32 ExpoCurrent { get; set; }

		public Boolean WriteExpoMax { get; set; }
		public UInt32 ExpoMax { get; set; }

		public Boolean WriteMaxFct { get; set; }
		public UInt32 MaxFct { get; set; }

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[51];
			req[0] = 0x14;
			req[1] = 0x02;
			req[2] = 0x05;

			int pos = 3;

			pos += ConvertToBin.FromFloat(ExpoSeuil, req, pos, EndianType);

			// Each flag byte is 1 when its Write property is true and 0 otherwise. The UInt32
			// after it is written in both cases, so the frame layout never changes.
			req[pos] = 0;
			if(WriteExpoCurrent) req[pos] = 1;
			pos ++;
			pos += ConvertToBin.FromUInt32(ExpoCurrent, req, pos, EndianType);

			req[pos] = 0;
			if(WriteExpoMax) req[pos] = 1;
			pos ++;
			pos += ConvertToBin.FromUInt32(ExpoMax, req, pos, EndianType);

			req[pos] = 0;
			if(WriteMaxFct) req[pos] = 1;
			pos ++;
			pos += ConvertToBin.FromUInt32(MaxFct, req, pos, EndianType);
			return req;
		}
	}
}
