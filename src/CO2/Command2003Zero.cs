/*
 * Builds a 20-byte 0x14 0x03 0x02 frame carrying Ratio and Temp as floats at offsets 3 and 7; they
 * default to 1 and 20.
 */
namespace Alrilix.Mod5.CO2
{
	public class Command2003Zero : BaseCmdEndian
	{
		public float Ratio;
		public float Temp;

		public Command2003Zero()
		{
			Ratio = 1;
			Temp = 20;
		}

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[20];

			req[0] = 0x14;
			req[1] = 0x03;
			req[2] = 0x02;

			ConvertToBin.FromFloat(Ratio, req, 3, EndianType);
			ConvertToBin.FromFloat(Temp, req, 7, EndianType);

			return req;
		}
	}
}
