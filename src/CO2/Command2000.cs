/*
 * Command builders for the two CO2 requests: each BuildCmd returns a fresh two-byte frame of fixed
 * bytes, with no payload and no fields.
 */
namespace Alrilix.Mod5.CO2
{
    public class Command2000 : BaseCmd
    {
        public Command2000()
        {        }

        /// <summary>
        /// Création de la commande
        /// </summary>
        public override byte[] BuildCmd()
        {
            // Both frames share the leading byte 0x14 and differ only in the second byte (0x00
            // here, 0x01 in Command2001), so no endianness is needed.
            byte[] buf = new byte[2];

            buf[0] = 0x14;
            buf[1] = 0x00;
            return buf;
        }
    }


    public class Command2001 : BaseCmd
    {
        public Command2001()
        {        }

        /// <summary>
        /// Création de la commande
        /// </summary>
        public override byte[] BuildCmd()
        {
            byte[] buf = new byte[2];

            buf[0] = 0x14;
            buf[1] = 0x01;
            return buf;
        }
    }
}
