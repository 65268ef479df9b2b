/*
 * Builds a 51-byte 0x14 0x01 0x02 frame whose only payload is the Fan byte at offset 3; all other
 * bytes stay zero.
 */
namespace Alrilix.Mod5.Cairsens
{

	/// <summary>
	/// Ecriture du ventilateur
	/// </summary>
	public class CairSensCmd2001_Fan : BaseCmdEndian
	{
		public byte Fan;

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[51];
			int pos = 3;

			req[0] = 0x14;
			req[1] = 0x01;
			req[2] = 0x02;

			req[pos] = Fan;
			pos++;

			return req;
		}
	}
}
