/*
 * Builds a 20-byte 0x14 0x03 0x05 frame holding Seuil as a single float at offset 3; it defaults
 * to float.MaxValue.
 */
namespace Alrilix.Mod5.CO2
{
	public class Command2003SeuilLed : BaseCmdEndian
	{
		public float Seuil;
		public Command2003SeuilLed()
		{
			Seuil = float.MaxValue;
		}

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[20];

			req[0] = 0x14;
			req[1] = 0x03;
			req[2] = 0x05;

			ConvertToBin.FromFloat(Seuil, req, 3, EndianType);

			return req;
		}
	}
}
