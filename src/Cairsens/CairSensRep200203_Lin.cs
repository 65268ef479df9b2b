/*
 * Decodes the linearisation and temperature reply: ten floats in the same order that
 * CairSensCmd200204_Lin writes them.
 */
namespace Alrilix.Mod5.Cairsens
{
	public class CairSensRep200203_Lin 
	{
		public readonly float Lin1_CoeffA;
		public readonly float Lin1_CoeffB;
		public readonly float Lin1_PtInf;

		public readonly float Lin2_CoeffA;
		public readonly float Lin2_CoeffB;
		public readonly float Lin2_PtInf;

		public readonly float Lin3_CoeffA;
		public readonly float Lin3_CoeffB;

		public readonly float CoeffTemp;
		public readonly float CalibrationTemp;



		public CairSensRep200203_Lin(byte[] data, Endianness EndianType)
		{
			// Unlike the other replies, this one starts reading at offset 3, so the ten floats sit
			// at 3, 7, 11, 15, 19, 23, 27, 31, 35 and 39.
			int pos = 3;

			Lin1_CoeffA = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;
			Lin1_CoeffB = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;

			Lin1_PtInf = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;

			Lin2_CoeffA = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;
			Lin2_CoeffB = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;

			Lin2_PtInf = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;

			Lin3_CoeffA = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;
			Lin3_CoeffB = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;

			// CoeffTemp is read at offset 35 and CalibrationTemp at 39, the last value in the
			// frame.
			CoeffTemp = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;
			CalibrationTemp = ConvertFromBin.ToFloat(data, pos, EndianType);
			pos += 4;
		}
	}
}
