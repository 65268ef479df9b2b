namespace Alrilix.Mod5.Cairsens
{
	/// <summary>
	/// Lecture de l'état actuel de l'appareil et des différentes valeurs mesurées
	/// </summary>
	public class CairSensCmd2000 : BaseCmdEndian
	{
		/// <summary>
		/// Group 0x00, sub-command 0x00 and one trailing zero byte, four bytes in all.
		/// </summary>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			return new byte[] { 0x14, 0, 0, 0 };
		}
	}
}
