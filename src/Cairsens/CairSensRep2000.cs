/*
 * Decodes the CairSens state reply by reading sequentially from offset 2 with a running position.
 * The fixed part holds the state byte, two counters, battery charge, four floats, four 16-bit run
 * times, and VMes and VBrut. A variable part follows, and its layout depends on a sensor-life flag
 * byte at offset 40. Every later field is read from the running position, so the flagged block
 * shifts where the I2C, SI7015 and fan fields are found.
 */
using System;


namespace Alrilix.Mod5.Cairsens
{
	public class CairSensRep2000
	{
		public readonly byte Etat = 0;
		public readonly short CptRef = 0;
		public readonly short CptAut = 0;
		public readonly byte ChgBat = 0;

		public readonly UInt16 HeuresdeFonctionnement;
		public readonly UInt16 SecondesdeFonctionnement;
		public readonly UInt16 HeuresdeFonctionnement_Capteur;
		public readonly UInt16 SecondesdeFonctionnement_Capteur;

		public readonly float VBat;
		public readonly float Vout;
		public readonly float VPid;
		public readonly float nA;
		public readonly float VMes;
		public readonly float VBrut;

		public readonly Boolean Sensorlife;
		public readonly UInt32 MaxCapteurFct;
		public readonly float ExpoSeuilMini;
		public readonly UInt32 ExpoMax;
		public readonly UInt32 ExpoCurrent;

		public readonly Boolean I2C_State;
		public readonly UInt32 I2C_NbErrors;

		public readonly Boolean SI7015;

		public readonly Boolean IsFanSpeed;
		public readonly Int32 FanRPM;


		public CairSensRep2000(byte[] data, Endianness EndianType)
		{
			int pos = 2;

			//Etat
			Etat = data[pos];
			pos++;
			CptRef = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			CptAut = ConvertFromBin.ToInt16(data, pos, EndianType); pos += 2;
			//ChgBat
			ChgBat = data[pos];
			pos++;
			VBat = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			Vout = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			VPid = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			nA = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			HeuresdeFonctionnement = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			SecondesdeFonctionnement = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			HeuresdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			SecondesdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, pos, EndianType); pos += 2;
			//New Struct
			VMes = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;
			// With the steps above, VBrut is read at offset 36 and the sensor-life flag sits at
			// 40.
			VBrut = ConvertFromBin.ToFloat(data, pos, EndianType); pos += 4;

			Sensorlife = false;
			// When the flag is 1 the block is consumed and pos ends at 55. Otherwise pos stays at
			// 40, and the same byte is then decoded as the status bit field, with MaxCapteurFct,
			// ExpoSeuilMini, ExpoCurrent and ExpoMax left at zero.
			if(data[pos] == 1)
			{
				Sensorlife = true;
				pos ++;
				// This value is read as a 16-bit unsigned value and widened into the UInt32 field;
				// ExpoCurrent comes before ExpoMax on the wire.
				MaxCapteurFct = ConvertFromBin.ToUInt16 (data, pos, EndianType); pos += 2;
				ExpoSeuilMini = ConvertFromBin.ToFloat (data, pos, EndianType); pos += 4;
				ExpoCurrent = ConvertFromBin.ToUInt32 (data, pos, EndianType); pos += 4;
				ExpoMax = ConvertFromBin.ToUInt32 (data, pos, EndianType); pos += 4;
			}
			// Bit 0 of the status byte gives I2C_State and bit 1 gives SI7015; a byte of 3 sets
			// both.
			int val = data [pos]&1;
			I2C_State = val == 1 ;

			val = data [pos]&2;
			SI7015 = val == 2;

			pos ++;
			I2C_NbErrors = ConvertFromBin.ToUInt32 (data, pos, EndianType);
			pos += 4;
			// IsFanSpeed is true only when this byte equals exactly 1.
			IsFanSpeed = data[pos] == 1;
			pos ++;
			// FanRPM is read as Int16 and widened to Int32, so it keeps its sign.
			FanRPM = ConvertFromBin.ToInt16 (data, pos, EndianType);
			pos += 2;
		}
	}
}
