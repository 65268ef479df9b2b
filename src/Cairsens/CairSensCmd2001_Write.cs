/*
 * Builds the 51-byte 0x14 0x01 0x01 frame that writes the analog parameters: nine floats from
 * offset 3, each advancing the position by what ConvertToBin.FromFloat returns. Every field starts
 * at -1, so any field the caller leaves unset goes out as -1.
 */
namespace Alrilix.Mod5.Cairsens
{
	/// <summary>
	/// Ecriture des paramétres analogiques 
	/// </summary>
	public class CairSensCmd2001_Write : BaseCmdEndian
	{
		/// <summary>
		/// CairSensRep2001 reads Val_TIA, Val_REF, Val_MODE, DAC and DCDC back as 16-bit integers,
		/// while this frame sends them as floats.
		/// </summary>
		public float Val_TIA		= -1;
		public float Val_REF		= -1;
		public float Val_MODE		= -1;
		public float DAC		= -1;
		public float Coeff_nA  		= -1;
		public float GammeMax  		= -1;
		public float Gain  		= -1;
		public float Vrefdiv  		= -1;
		public float DCDC  		= -1;


		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[51];

			int pos = 3;

			req[0] = 0x14;
			req[1] = 0x01;
			req[2] = 0x01;

			pos +=	ConvertToBin.FromFloat(Val_TIA, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(Val_REF, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(Val_MODE, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(DAC, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(Coeff_nA, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(GammeMax, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(Gain, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(Vrefdiv, req, pos, EndianType);
			pos +=	ConvertToBin.FromFloat(DCDC, req, pos, EndianType);

			return req;
		}
	}
}
