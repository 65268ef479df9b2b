/*
 * Decodes the reply to command 2001 at fixed offsets. CmdLed comes from byte 2. Nine floats follow
 * every 4 bytes from offset 3 to 35. Four 16-bit counts are read at 39, 41, 43 and 45 and widened
 * to int.
 */
using System;

namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Réponse à la commande 2001
	/// </summary>
	public class RepCommand2001
	{
		public readonly byte CmdLed;
		public readonly float SigZero_Ref;
		public readonly float SigZero_Mes;
		public readonly float SigAct_Ref;
		public readonly float SigAct_Mes;
		public readonly float Amplitude_Mesure;
		public readonly float Amplitude_Reference;
		public readonly float Ratio;
		public readonly float Absortionx100;

		public readonly float Absortion;
		public readonly float Mesure;
		public readonly int Zero_NbMes;
		public readonly int Zero_NbRef;
		public readonly int Act_NbMes;
		public readonly int Act_NbRef;

		public RepCommand2001(System.Byte[] data, Endianness EndianType)
		{
			CmdLed = data[2];
			SigZero_Ref = ConvertFromBin.ToFloat(data, 3, EndianType);
			SigZero_Mes = ConvertFromBin.ToFloat(data, 7, EndianType);
			SigAct_Ref = ConvertFromBin.ToFloat(data, 11, EndianType);
			SigAct_Mes = ConvertFromBin.ToFloat(data, 15, EndianType);
			// The reference amplitude (offset 19) comes before the measurement amplitude (offset
			// 23), the opposite of the declaration order.
			Amplitude_Reference = ConvertFromBin.ToFloat(data, 19, EndianType);
			Amplitude_Mesure = ConvertFromBin.ToFloat(data, 23, EndianType);
			Ratio = ConvertFromBin.ToFloat(data, 27, EndianType);
			Absortionx100 = ConvertFromBin.ToFloat(data, 31, EndianType);
			// Absortion is derived rather than read: the wire carries the value times 100, so a
			// received 250.0 gives 2.5.
			Absortion = Absortionx100 / 100.0F;
			Mesure = ConvertFromBin.ToFloat(data, 35, EndianType);
			Zero_NbMes = ConvertFromBin.ToInt16(data, 39, EndianType);
			Zero_NbRef = ConvertFromBin.ToInt16(data, 41, EndianType);
			Act_NbMes = ConvertFromBin.ToInt16(data, 43, EndianType);
			Act_NbRef = ConvertFromBin.ToInt16(data, 45, EndianType);
		}
	}
}
