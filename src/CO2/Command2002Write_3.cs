using System;

namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Commande d'ecriture nouvelle trame ventilateur
	/// </summary>
	public class Command2002Write_3 : BaseCmdEndian
	{
		public byte VentPWM;

		public Command2002Write_3(RepCommand2002 def)
		{
			this.VentPWM = def.VentPWM;
		}

		/// <summary>
		/// Envoi de la commande
		/// </summary>
		/// <returns></returns>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			byte[] req = new byte[60];
			int pos = 3;

			Array.Clear(req, 0, req.Length);

			req[0] = 0x14;
			req[1] = 0x02;
			req[2] = 0x03;

			// Single byte at offset 3; the remaining 56 bytes of the frame stay zero.
			req[pos] = VentPWM;
			pos++;
			return req;
		}
	}
}
