/*
 * Builds the five-byte 0x14 0x01 0x03 frame. Byte 3 is 1 when Hygro is true, which is the default,
 * and 0 otherwise.
 */
using System;

namespace Alrilix.Mod5.Cairsens
{

	/// <summary>
	/// Ecriture de l'option hygrométre
	/// </summary>
	public class CairSensCmd2001_Hygro : BaseCmdEndian
	{
		public Boolean Hygro = true;

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] cmd = new byte[] { 0x14, 0x01, 0x03, 0x00, 0x00 };
			if(Hygro) cmd[3] = 0x01;
			return cmd;
		}
	}
}
