namespace Alrilix.Mod5.CO2
{
	public class Command2003 : BaseCmdEndian
	{
		/// <summary>
		/// Sub-command 0x00 reads; 0x02 to 0x05 are the zero, auto and indicator writes.
		/// </summary>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			return new byte[] { 0x14, 0x03, 0x00, 0x00, 0x00 }; //Index pour demander la structure donnée
		}
	}
}
