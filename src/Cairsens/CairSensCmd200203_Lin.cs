namespace Alrilix.Mod5.Cairsens
{
	/// <summary>
	/// Lecture des paramétres de linéarisation et de température
	/// </summary>
	public class CairSensCmd200203_Lin : BaseCmdEndian
	{

		/// <summary>
		/// Four bytes: group 0x02, sub-command 0x03 and one trailing zero.
		/// </summary>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			return new byte[] { 0x14, 0x02, 0x03, 0x00 };
		}
	}
}
