namespace Alrilix.Mod5.Cairsens
{
	/// <summary>
	/// Lecture des paramétres analogiques 
	/// </summary>
	public class CairSensCmd2001 : BaseCmdEndian
	{
		/// <summary>
		/// Sub-command 0x00 reads; 0x01 writes the values, 0x02 the fan and 0x03 the hygrometer
		/// option.
		/// </summary>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			return new byte[] { 0x14, 0x01, 0x00, 0x00, 0x00 };
		}
	}
}
