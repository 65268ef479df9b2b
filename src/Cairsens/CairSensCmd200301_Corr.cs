/*
 * Holds temperature and humidity correction coefficients and builds the 63-byte 0x14 0x03 0x01
 * frame that writes them. The constructor sets T_Corr to 18 and every coefficient to 0.
 * Set_Corr_NH3 and Set_Corr_SO2 overwrite all twelve values with fixed presets, so call one of
 * them before BuildCmd to send a preset.
 */
namespace Alrilix.Mod5.Cairsens
{
	public class CairSensCmd200301_Corr : BaseCmdEndian
	{
		public float T_Corr;

		public float T_Corr1_A3;
		public float T_Corr1_A2;
		public float T_Corr1_A1;
		public float T_Corr1_A0;

		public float T_Corr2_A3;
		public float T_Corr2_A2;
		public float T_Corr2_A1;
		public float T_Corr2_A0;

		public float H_Corr_A2;
		public float H_Corr_A1;
		public float H_Corr_A0;
		public CairSensCmd200301_Corr()
		{
			T_Corr = 18.0F;

			T_Corr1_A3 = 0.0F;
			T_Corr1_A2 = 0.0F;
			T_Corr1_A1 = 0.0F;
			T_Corr1_A0 = 0.0F;

			T_Corr2_A3 = 0.0F;
			T_Corr2_A2 = 0.0F;
			T_Corr2_A1 = 0.0F;
			T_Corr2_A0 = 0.0F;

			H_Corr_A2  = 0.0F;
			H_Corr_A1  = 0.0F;
			H_Corr_A0  = 0.0F;
		}

		/// <summary>
		/// The H coefficients are assigned A0 first, but BuildCmd still sends them in the order A2,
		/// A1, A0.
		/// </summary>
		public void Set_Corr_NH3()
		{
			T_Corr = 18.0F;

			T_Corr1_A3 = 0.000F;
			T_Corr1_A2 = 0.000F;
			T_Corr1_A1 = 0.000F;
			T_Corr1_A0 = 0.000F;

			// In this preset T_Corr1 stays all zero; only T_Corr2 and the humidity terms are
			// nonzero.
			T_Corr2_A3 = -0.0250F;
			T_Corr2_A2 =  0.7150F;
			T_Corr2_A1 = -0.86000F;
			T_Corr2_A0 = -62.00000F;

			H_Corr_A0 = 529.11F;
			H_Corr_A1 = -2144.0F;
			H_Corr_A2 = 2182.000F;
		}

		public void Set_Corr_SO2()
		{
			T_Corr = 18.0F;

			T_Corr1_A3 = 0.000F;
			T_Corr1_A2 = 0.000F;
			T_Corr1_A1 = 0.000F;
			T_Corr1_A0 = 0.000F;

			// As in the NH3 preset, only T_Corr2 and the humidity terms differ from zero here.
			T_Corr2_A3 = -0.0125f;
			T_Corr2_A2 = 0.86f;
			T_Corr2_A1 = -21.74f;
			T_Corr2_A0 = 185.28f;

			H_Corr_A0 = 33.64F;
			H_Corr_A1 = 36.64F;
			H_Corr_A2 = -9.920F;
		}

		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[63];
			req[0] = 0x14;
			req[1] = 0x03;
			req[2] = 0x01;

			int pos = 3;

			// The wire order is T_Corr, then T_Corr1 A3 to A0, then T_Corr2 A3 to A0, then H A2 to
			// A0: twelve floats starting at offset 3.
			pos += ConvertToBin.FromFloat(T_Corr,		req, pos, EndianType);

			pos += ConvertToBin.FromFloat(T_Corr1_A3,	req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr1_A2,	req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr1_A1,	req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr1_A0,	req, pos, EndianType);

			pos += ConvertToBin.FromFloat(T_Corr2_A3, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr2_A2, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr2_A1, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(T_Corr2_A0, req, pos, EndianType);

			pos += ConvertToBin.FromFloat(H_Corr_A2, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(H_Corr_A1, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(H_Corr_A0, req, pos, EndianType);

			return req;
		}
	}
}
