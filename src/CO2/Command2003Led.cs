/*
 * Builds a 20-byte 0x14 0x03 0x04 frame with Limit_1 and Limit_2 as floats at offsets 3 and 7.
 * Both default to float.MaxValue.
 */
namespace Alrilix.Mod5.CO2
{
	public class Command2003Led : BaseCmdEndian
	{
		public float Limit_1;
		public float Limit_2;
		public Command2003Led()
		{
			Limit_1 = float.MaxValue;
			Limit_2 = float.MaxValue;
		}

		public override byte[] BuildCmd(Endianness EndianType)
		{

			byte[] req = new byte[20];
			req[0] = 0x14;
			req[1] = 0x03;
			req[2] = 0x04;

			ConvertToBin.FromFloat(Limit_1, req, 3, EndianType);
			ConvertToBin.FromFloat(Limit_2, req, 7, EndianType);

			return req;
		}
	}
}
