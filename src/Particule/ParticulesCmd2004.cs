/*
 * Covers the block of five float settings that sits under sub-command 0x04. ParticulesCmd2004_Read
 * requests the block, ParticulesRep2004 decodes the reply, and ParticulesCmd2004 writes new
 * values. The reply carries one more leading float, PT1000, before the same five values in the
 * same order the write command sends them.
 */
namespace Alrilix.Mod5.Particule
{
    /// <summary>
    /// Trame de réception potentiellement fragmentée
    /// </summary>
    public class ParticulesRep2004
    {
        public readonly float PT1000;
        public readonly float kp;
        public readonly float ki;
        public readonly float kd;
        public readonly float Min_pwm;
        public readonly float Consigne;

        /// <summary>
        /// Constructeur
        /// </summary>
        public ParticulesRep2004(byte[] data, Endianness EndianType)
        {
            // Unlike the 0x03 replies there is no address byte here, so reading starts right after
            // the three header bytes. The ref overload moves pos forward by itself.
            int pos = 3;
            // PT1000 is read back but has no field in ParticulesCmd2004, so it cannot be written
            // with that command.
            PT1000 = ConvertFromBin.ToFloat(data, ref pos, EndianType);
            kp = ConvertFromBin.ToFloat(data, ref pos, EndianType);
            ki = ConvertFromBin.ToFloat(data, ref pos, EndianType);
            kd = ConvertFromBin.ToFloat(data, ref pos, EndianType);
            Min_pwm = ConvertFromBin.ToFloat(data, ref pos, EndianType);
            // Six floats end at 3 + 6 × 4 = 27, so data must hold at least 27 bytes.
            Consigne = ConvertFromBin.ToFloat(data, ref pos, EndianType);
        }
    }


    public class ParticulesCmd2004_Read : BaseCmd
    {
        /// <summary>
        /// Création de la commande de lecture
        /// </summary>
        public override byte[] BuildCmd()
        {
            // Only the three header bytes carry information. The remaining 61 bytes stay zero, and
            // third byte 0x00 marks a read where the write uses 0x01.
            byte[] buf = new byte[64];
            buf[0] = 0x14;
            buf[1] = 0x04;
            buf[2] = 0x00;
            return buf;
        }
    }

    public class ParticulesCmd2004 : BaseCmdEndian
    {
        public float kp;
        public float ki;
        public float kd;
        public float Min_pwm;
        public float Consigne;

        public ParticulesCmd2004()
        {
            // kp defaults to 1, and the other four settings default to 0.
            kp = 1f;
            ki = 0f;
            kd = 0f;
            Min_pwm = 0f;
            Consigne = 0f;
        }


        /// <summary>
        /// Création de la commande
        /// </summary>
        public override byte[] BuildCmd(Endianness EndianType)
        {
            byte[] buf = new byte[64];
            // Five floats fill bytes 3 to 22, and the rest of the 64-byte frame stays zero.
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x04;
            buf[2] = 0x01;

            pos += ConvertToBin.FromFloat(this.kp, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(this.ki, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(this.kd, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(this.Min_pwm, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(this.Consigne, buf, pos, EndianType);

            return buf;
        }
    }

}
