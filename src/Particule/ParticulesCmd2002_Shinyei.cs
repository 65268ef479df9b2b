/*
 * Builds the write frame for the ten Shinyei conversion coefficients held in the public fields. A
 * caller sets the fields and then calls BuildCmd with the byte order the device expects. BuildCmd
 * lays down a three-byte header and then packs the ten floats back to back in declaration order.
 */
namespace Alrilix.Mod5.Particule
{
    public class ParticulesCmd2002_Shinyei : BaseCmdEndian
    {

        /// <summary>
        /// Conv1_a to Conv1_g are written in this order right after the header; reordering the
        /// fields in BuildCmd changes the frame.
        /// </summary>
        public float Conv1_a;
        public float Conv1_b;
        public float Conv1_c;
        public float Conv1_d;
        public float Conv1_e;
        public float Conv1_f;
        public float Conv1_g;

        public float Conv2_a;
        public float Conv2_b;
        public float Conv2_c;

        public ParticulesCmd2002_Shinyei()
        {
            Conv1_a = 0;
            Conv1_b = 0;
            Conv1_c = 0;
            Conv1_d = 0;
            Conv1_e = 0;
            // Conv1_f and Conv2_b default to 1 and every other coefficient to 0, so a frame built
            // without changes carries these values.
            Conv1_f = 1;
            Conv1_g = 0;

            Conv2_a = 0;
            Conv2_b = 1;
            Conv2_c = 0;
        }



        /// <summary>
        /// Création de la commande
        /// </summary>
        public override byte[] BuildCmd(Endianness EndianType)
        {
            // At 4 bytes per float the payload ends at 3 + 10 × 4 = 43, and bytes 43 to 49 stay
            // zero from array initialisation.
            byte[] buf = new byte[50];
            int pos = 3;

            buf[0] = 0x14;
            buf[1] = 0x02;
            buf[2] = 0x03;

            pos += ConvertToBin.FromFloat(Conv1_a, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_b, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_c, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_d, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_e, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_f, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv1_g, buf, pos, EndianType);

            pos += ConvertToBin.FromFloat(Conv2_a, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv2_b, buf, pos, EndianType);
            pos += ConvertToBin.FromFloat(Conv2_c, buf, pos, EndianType);

            return buf;
        }
    }
}
