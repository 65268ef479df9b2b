/*
 * Decodes the reply to command 2003 at fixed offsets: PerMem as Int16 at offset 2, then seven
 * floats every 4 bytes from offset 4 to 28.
 */
using System;
namespace Alrilix.Mod5.CO2
{
	public class RepCommand2003
	{
		public readonly Int16 PerMem;
		public readonly float RatRef;
		public readonly float TmpRef;
		public readonly float AbsAut;
		public readonly float TmpAut;
		public readonly float LimitLed1;
		public readonly float LimitLed2;
		public readonly float SeuilBatLed;

		public RepCommand2003(System.Byte[] data, Endianness EndianType)
		{
			// Because PerMem takes two bytes, the floats start at offset 4 rather than 3.
			PerMem = ConvertFromBin.ToInt16(data, 2, EndianType);
			RatRef = ConvertFromBin.ToFloat(data, 4, EndianType);
			TmpRef = ConvertFromBin.ToFloat(data, 8, EndianType);
			AbsAut = ConvertFromBin.ToFloat(data, 12, EndianType);
			TmpAut = ConvertFromBin.ToFloat(data, 16, EndianType);
			LimitLed1 = ConvertFromBin.ToFloat(data, 20, EndianType);
			LimitLed2 = ConvertFromBin.ToFloat(data, 24, EndianType);
			SeuilBatLed = ConvertFromBin.ToFloat(data, 28, EndianType);
		}
	}
}
