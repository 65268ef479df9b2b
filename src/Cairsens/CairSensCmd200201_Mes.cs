/*
 * Builds a 51-byte 0x14 0x02 0x01 frame: the first two ASCII bytes of Mes at offsets 3 and 4, then
 * Uni as two bytes at 5 and 6.
 */
using System;
using System.Text;

namespace Alrilix.Mod5.Cairsens
{
	public class CairSensCmd200201_Mes : BaseCmdEndian
	{
		public string Mes { get; set; }
		public UInt16 Uni { get; set; }

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[51];
			byte[] b = null;

			req[0] = 0x14;
			req[1] = 0x02;
			req[2] = 0x01;

			// Mes must encode to at least two bytes; any characters after the second are not sent.
			b = Encoding.ASCII.GetBytes(Mes);
			req[3] = b[0];
			req[4] = b[1];

			b = ConvertToBin.FromUInt16(Uni, EndianType);
			req[5] = b[0];
			req[6] = b[1];
	
			return req;
		}
	}
}
