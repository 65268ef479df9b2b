/*
 * Decodes the analog-parameter reply starting at offset 2. It reads four Int16 values at 2, 4, 6
 * and 8, four floats at 10, 14, 18 and 22, DCDC as Int16 at 26, the Fan byte at 27 and the Hygro
 * flag at 28.
 */
using System;

namespace Alrilix.Mod5.Cairsens
{

	/// <summary>
	/// Réponse à la commande 2001
	/// </summary>
	public class CairSensRep2001
	{
		public readonly int Val_TIA;
		public readonly int Val_REF;
		public readonly int Val_MODE;
		public readonly int DAC;
		public readonly float Coeff_nA;
		public readonly float GammeMax;
		public readonly float Gain;
		public readonly float Vrefdiv;
		public readonly int DCDC;
		public readonly uint Fan;
		public readonly Boolean Hygro;


		public CairSensRep2001(byte[] data, Endianness EndianType)
		{
			int pos = 2;

			// The 16-bit values are widened into int fields; CairSensCmd2001_Write sends these
			// same parameters as floats.
			Val_TIA = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			Val_REF = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			Val_MODE = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			DAC = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			Coeff_nA = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			GammeMax =  ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Gain =  ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Vrefdiv =  ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			DCDC = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			Fan = data [pos]; pos ++;
			// Hygro is true only when the byte equals exactly 1, the value CairSensCmd2001_Hygro
			// writes for true; any other value gives false.
			Hygro = data [pos] == 1; pos ++;
		}
	}
}
