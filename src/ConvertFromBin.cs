/*
 * Reads typed values out of received byte frames at a given offset. The 16- and 32-bit integers
 * and 32-bit floats are copied into a scratch buffer, byte-swapped when needed and handed to
 * BitConverter. The two date readers combine a 16-bit year with single bytes. ConvertToBin writes
 * the same layouts in the other direction.
 */
namespace Alrilix.Mod5
{
  using System;
  using System.Data;
  using System.Text;
  using System.Windows.Forms;

  /// <summary>
  /// Description résumée de ConvertFromBin.
  /// </summary>
  public static class ConvertFromBin
  {
    /// <summary>
    /// Bytes are swapped only on a little-endian host, and only when the requested order is
    /// anything other than LittleEndian. On a big-endian host the bytes are used as they are.
    /// Example: bytes 12 34 56 78 read in big-endian order are reversed to 78 56 34 12, and
    /// BitConverter returns 0x12345678.
    /// </summary>
    public static UInt32 ToUInt32(byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = new byte[4];
      Array.Copy(data, startindex, buffer, 0, 4);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return BitConverter.ToUInt32(buffer, 0);
    }

    public static UInt16 ToUInt16(byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = new byte[2];
      Array.Copy(data, startindex, buffer, 0, 2);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return BitConverter.ToUInt16(buffer, 0);
    }

    public static Int16 ToInt16(byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = new byte[2];
      Array.Copy(data, startindex, buffer, 0, 2);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return BitConverter.ToInt16(buffer, 0);
    }

    /// <summary>
    /// The layout is six bytes: the year in two bytes, then month, day, hour and minute, with
    /// seconds forced to 0. An impossible value such as month 13 or year 0 makes the DateTime
    /// constructor throw, and the result is then DateTime.MinValue.
    /// </summary>
    public static DateTime ToDateMem(byte[] data, int startindex, Endianness EndianType)
    {
      int an = ToUInt16(data, startindex, EndianType);
      int mo = data[startindex + 2];
      int j = data[startindex + 3];
      int h = data[startindex + 4];
      int mn = data[startindex + 5];

      DateTime dt = DateTime.MinValue;
      try
      {
        dt = new DateTime(an, mo, j, h, mn, 0);
      }
      catch (Exception)
      { }
      return dt;
    }

    /// <summary>
    /// Same as ToDateMem with an extra seconds byte at offset 6, so it reads seven bytes.
    /// </summary>
    public static DateTime ToDateTime(byte[] data, int startindex, Endianness EndianType)
    {
      int an = ToUInt16(data, startindex, EndianType);
      int mo = data[startindex + 2];
      int j = data[startindex + 3];
      int h = data[startindex + 4];
      int mn = data[startindex + 5];
      int s = data[startindex + 6];

      DateTime dt = DateTime.MinValue;
      try
      {
        dt = new DateTime(an, mo, j, h, mn, s);
      }
      catch (Exception)
      { }
      return dt;
    }

    public static float ToFloat(byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = new byte[4];
      Array.Copy(data, startindex, buffer, 0, 4);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return BitConverter.ToSingle(buffer, 0);
    }

    /// <summary>
    /// Advances the caller's index by the four bytes consumed, so successive calls walk through a
    /// frame.
    /// </summary>
    public static float ToFloat(byte[] data, ref int startindex, Endianness EndianType)
    {
      float val = ToFloat(data, startindex, EndianType);
      startindex += 4;
      return val;
    }

    /// <summary>
    /// Takes at most nb bytes and stops at the first zero byte: with nb 4 and bytes 41 42 00 43 the
    /// result is "AB". Bytes above 0x7F decode as '?'.
    /// </summary>
    public static string ToASCII(byte[] data, int startindex, int nb)
    {
      int pos = nb;
      byte[] buffer = new byte[nb];
      Array.Copy(data, startindex, buffer, 0, nb);
      for (int i = 0; i < nb; i++)
      {
        if (buffer[i] == 0)
        {
          pos = i;
          break;
        }
      }
      return Encoding.ASCII.GetString(buffer, 0, pos);
    }
  }
}
