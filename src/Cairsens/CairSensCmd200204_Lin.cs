/*
 * Builds the 51-byte 0x14 0x02 0x04 frame that writes the linearisation and temperature
 * parameters. It sends ten floats from offset 3 in this order: Lin1 A, B and PtInf, Lin2 A, B and
 * PtInf, Lin3 A and B, CoeffTemp, CalibrationTemp. CairSensRep200203_Lin reads the same ten values
 * in the same order.
 */
namespace Alrilix.Mod5.Cairsens
{
	/// <summary>
	/// Ecriture des paramétres de linéarisation et de température
	/// </summary>
	public class CairSensCmd200204_Lin : BaseCmdEndian
	{
		public float Lin1_CoeffA { get; set; }
		public float Lin1_CoeffB { get; set; }

		public float Lin1_PtInf { get; set; }

		public float Lin2_CoeffA { get; set; }
		public float Lin2_CoeffB { get; set; }

		public float Lin2_PtInf { get; set; }

		public float Lin3_CoeffA { get; set; }
		public float Lin3_CoeffB { get; set; }

		public float CoeffTemp { get; set; }
		public float CalibrationTemp { get; set; }

		/// <summary>
		/// Initialisaiton par défaut
		/// </summary>
		public CairSensCmd200204_Lin()
		{
			// By default every A coefficient is 1 and every B, breakpoint and temperature term is
			// 0; an unmodified instance sends exactly these values.
			Lin1_CoeffA = 1;
			Lin1_CoeffB = 0;
			Lin1_PtInf = 0;

			Lin2_CoeffA = 1;
			Lin2_CoeffB = 0;
			Lin2_PtInf = 0;

			Lin3_CoeffA = 1;
			Lin3_CoeffB = 0;

			CoeffTemp = 0;
			CalibrationTemp = 0;
		}


		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] cmd = new byte[51];
			int pos = 0;

			cmd[0] = 0x14;
			cmd[1] = 0x02;
			cmd[2] = 0x04;

			// pos is declared as 0 but is set past the three header bytes before the first write.
			pos = 3;

			pos += ConvertToBin.FromFloat(Lin1_CoeffA, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(Lin1_CoeffB, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(Lin1_PtInf, cmd, pos, EndianType);

			pos += ConvertToBin.FromFloat(Lin2_CoeffA, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(Lin2_CoeffB, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(Lin2_PtInf, cmd, pos, EndianType);

			pos += ConvertToBin.FromFloat(Lin3_CoeffA, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(Lin3_CoeffB, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(CoeffTemp, cmd, pos, EndianType);
			pos += ConvertToBin.FromFloat(CalibrationTemp, cmd, pos, EndianType);

			return cmd;
		}
	}
}
