/*
 * Builds the 60-byte frame that writes the calculator's main parameter set back to the device. The
 * constructor copies the values out of a parsed RepCommand2002 reply. BuildCmd writes a 0x14 0x02
 * 0x01 header, then lays the eleven values out as consecutive floats in the requested byte order.
 */
using System;

namespace Alrilix.Mod5.CO2
{
	/// <summary>
	/// Ecriture des paramétres du calculette CO2
	/// </summary>
	public class Command2002Write_1 : BaseCmdEndian
	{
		public float PonderationBat;
		public float CoffLinB;
		public float CoffLinC;
		public float CoffTmpA;
		public float CoffTmpB;
		public float OffsetTmp;
		public float PonderationTmp;
		public float LargeurPulse;
		public float DebutAcquisition;
		public float NombrePalier;
		public float NombrePrelevements;

		/// <summary>
		/// Every value comes from a parsed RepCommand2002, so a frame built straight after
		/// construction writes back what was read. LarPul, DebAcq, NmbAcq and NmbSer are Int16 in
		/// the reply and widen implicitly to float here, so BuildCmd sends them in float encoding.
		/// </summary>
		public Command2002Write_1(RepCommand2002 def)
		{
			this.PonderationBat = def.Ponderation_Bat;
			this.CoffLinB = def.CoffLin_B;
			this.CoffLinC = def.CoffLin_C;
			this.CoffTmpA = def.CoffTmp_A;
			this.CoffTmpB = def.CoffTmp_B;
			this.OffsetTmp = def.OffTmpDetecteur;
			this.PonderationTmp = def.PondTmp;
			this.LargeurPulse = def.LarPul;
			this.DebutAcquisition = def.DebAcq;
			this.NombrePalier = def.NmbAcq;
			this.NombrePrelevements = def.NmbSer;
		}

		/// <summary>
		/// Envoi de la commande
		/// </summary>
		/// <returns></returns>
		public override byte[] BuildCmd(Endianness EndianType)
		{
			// Bytes past the last written float stay zero, because a new array is zero-filled.
			byte[] req = new byte[60];
			// The payload starts right after the three header bytes; each FromFloat call advances
			// pos by the count it returns.
			int pos = 3;

			Array.Clear(req, 0, req.Length);

			// The third byte is the sub-code: 0x01 here, 0x02 and 0x03 for the sibling write
			// commands, and 0x00 for the plain read.
			req[0] = 0x14;
			req[1] = 0x02;
			req[2] = 0x01;

			//PonderationBat
			pos += ConvertToBin.FromFloat(PonderationBat, req, pos, EndianType);
			//CoffLinB
			pos += ConvertToBin.FromFloat(CoffLinB, req, pos, EndianType);
			//CoffLinC
			pos += ConvertToBin.FromFloat(CoffLinC, req, pos, EndianType);
			//CoffTmpA
			pos += ConvertToBin.FromFloat(CoffTmpA, req, pos, EndianType);
			//CoffTmpB
			pos += ConvertToBin.FromFloat(CoffTmpB, req, pos, EndianType);
			//OffsetTmp
			pos += ConvertToBin.FromFloat(OffsetTmp, req, pos, EndianType);
			//PonderationTmp
			pos += ConvertToBin.FromFloat(PonderationTmp, req, pos, EndianType);
			//LargeurPulse
			pos += ConvertToBin.FromFloat(LargeurPulse, req, pos, EndianType);
			//DebutAcquisition
			pos += ConvertToBin.FromFloat(DebutAcquisition, req, pos, EndianType);
			//NombrePalier
			pos += ConvertToBin.FromFloat(NombrePalier, req, pos, EndianType);
			//NombrePrelevements
			pos += ConvertToBin.FromFloat(NombrePrelevements, req, pos, EndianType);

			return req;
		}
	}
}
