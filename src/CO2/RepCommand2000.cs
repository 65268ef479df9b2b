/*
 * Decodes the reply to command 2000 into read-only fields. It reads the byte array sequentially
 * with a running position, in the given byte order. The read order is the frame layout: a state
 * byte, two 16-bit counters, a battery-charge byte, five floats, four unsigned 16-bit run times,
 * then Mes_Power and Mes_VRef. The declaration order differs from this wire order, so the reads
 * must follow the device frame, not the field list.
 */
using System;

namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Réponse à la commande 2000
	/// </summary>
	public class RepCommand2000
	{
		public readonly byte Etat;
		public readonly short CptRef;
		public readonly short CptAut;
		public readonly byte ChgBat;
		public readonly float Mes_Bat;
		public readonly float Mes_Temp_Det;
		public readonly float Mes_Temp_Int;
		public readonly float Mes_Capt_Tmp;
		public readonly float Mes_Capt_Hyg;
		public readonly float Mes_Power;
		public readonly float Mes_VRef;
		public readonly UInt16 HeuresdeFonctionnement;
		public readonly UInt16 SecondesdeFonctionnement;
		public readonly UInt16 HeuresdeFonctionnement_Capteur;
		public readonly UInt16 SecondesdeFonctionnement_Capteur;

		public RepCommand2000(System.Byte[] data, Endianness EndianType)
		{
			// Bytes 0 and 1 are not decoded; Etat sits at offset 2.
			int pos = 2;

			//Etat
			Etat = data[pos];
			pos++;
			CptRef = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			CptAut = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//ChgBat
			ChgBat = data[pos];
			pos++;
			// With the steps above, the five floats are read at offsets 8, 12, 16, 20 and 24, and
			// the run times at 28, 30, 32 and 34.
			Mes_Bat = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Mes_Temp_Det = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Mes_Temp_Int = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Mes_Capt_Tmp = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Mes_Capt_Hyg = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			HeuresdeFonctionnement = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			SecondesdeFonctionnement = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			HeuresdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			SecondesdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			//New Struct
			Mes_Power = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			// Mes_Power and Mes_VRef come after the run-time counters on the wire, at offsets 36
			// and 40, even though they are declared before them.
			Mes_VRef = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
		}
	}
}
