/*
 * Decodes the reply to command 2002, the parameter set that Command2002Write_1, _2 and _3 take
 * values from. Reading starts at offset 2 and runs through seven floats, four Int16 values, two
 * hygrometer offset floats and then the VentPWM byte. With these steps the floats sit at 2 through
 * 26, the Int16 values at 30, 32, 34 and 36, the hygrometer floats at 38 and 42, and VentPWM at
 * 46.
 */
using System;

namespace Alrilix.Mod5.CO2
{
	public class RepCommand2002
	{
		public readonly float Ponderation_Bat;
		public readonly float CoffLin_B;
		public readonly float CoffLin_C;
		public readonly float CoffTmp_A;
		public readonly float CoffTmp_B;
		public readonly float OffTmpDetecteur;
		public readonly float PondTmp;
		/// <summary>
		/// These four are 2-byte integers in this reply, while Command2002Write_1 writes them back
		/// as floats.
		/// </summary>
		public readonly Int16 LarPul;
		public readonly Int16 DebAcq;
		public readonly Int16 NmbAcq;
		public readonly Int16 NmbSer;
		/// <summary>
		/// OffTmpHygro and OffHHygro feed Command2002Write_2, and VentPWM feeds Command2002Write_3.
		/// </summary>
		public readonly float OffTmpHygro;
		public readonly float OffHHygro;
		public readonly byte VentPWM;

		public RepCommand2002(System.Byte[] data, Endianness EndianType)
		{
			int pos = 2;

			//PonderationBat
			Ponderation_Bat = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//CoffLinB
			CoffLin_B = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//CoffLinC
			CoffLin_C = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//CoffTmpA
			CoffTmp_A = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//CoffTmpB
			CoffTmp_B = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//OffsetTmp (Detecteur)
			OffTmpDetecteur = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//PonderationTmp
			PondTmp = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//LargeurPulse
			LarPul = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//DebutAcquisition
			DebAcq = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//NombrePalier
			NmbAcq = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//NombrePrelevements
			NmbSer = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//OffsetTmp (Hygrometre)
			OffTmpHygro = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			//OffsetHum (Hygrometre)
			OffHHygro = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			// This is the last byte read; pos is not advanced afterwards.
			VentPWM = data[pos];
		}
	}
}
