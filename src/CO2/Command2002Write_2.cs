using System;

namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Commande d'écrticture nouvelle trame hygro et ventilateur
	/// </summary>
	public class Command2002Write_2 : BaseCmdEndian
	{
		public float OffsetTmp;
		public float OffsetHum;

		/// <summary>
		/// Takes only the two hygrometer offsets from a read reply.
		/// </summary>
		public Command2002Write_2(RepCommand2002 def)
		{
			this.OffsetTmp = def.OffTmpHygro;
			this.OffsetHum = def.OffHHygro;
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
			req[2] = 0x02;

			// Temperature offset goes at offset 3 and humidity offset at 7, both in the requested
			// byte order.
			pos += ConvertToBin.FromFloat(OffsetTmp, req, pos, EndianType);
			pos += ConvertToBin.FromFloat(OffsetHum, req, pos, EndianType);

			return req;
		}
	}
}
