/*
 * Returns the three-byte 0x14 0x03 0x00 frame, which has no payload.
 */
using System;
namespace Alrilix.Mod5.Cairsens
{
	public class CairSensCmd200300 : BaseCmdEndian
	{
		public override byte[] BuildCmd(Endianness EndianType)
		{
			return new byte[]
				{
					0x14, 0x03, 0x00
				};
		}
	}
}
