namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Lecture des paramétres du calculette
	/// </summary>
	public class Command2002 : BaseCmd
	{
	/// <summary>
	/// Sub-command 0x00 reads; 0x01 to 0x03 are the three writes.
	/// </summary>
	public override byte[] BuildCmd()
		{
			return new byte[] { 0x14, 0x02, 0x00, 0x00 };
		}
	}
}
