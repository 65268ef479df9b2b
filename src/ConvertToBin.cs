/*
 * Produces byte frames from typed values, the inverse of ConvertFromBin. BitConverter gives bytes
 * in host order, and they are reversed on a little-endian host whenever the requested order is not
 * LittleEndian. The array-returning overloads are reused by the overloads that copy into a
 * caller's frame at an offset.
 */
namespace Alrilix.Mod5
{
  using System;
  using System.Data;
  using System.Text;

  /// <summary>
  /// Description résumée de ConvertToBin.
  /// </summary>
  public static class ConvertToBin
  {
    /// <summary>
    /// Example: 0x0102 requested in a non-little-endian order on a little-endian host gives 02 01
    /// from BitConverter, which is reversed to 01 02.
    /// </summary>
    public static byte[] FromUInt16(UInt16 value, Endianness EndianType)
    {
      byte[] buffer = BitConverter.GetBytes(value);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return buffer;
    }

    public static byte[] FromInt16(Int16 value, Endianness EndianType)
    {
      byte[] buffer = BitConverter.GetBytes(value);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return buffer;
    }

    public static byte[] FromFloat(float value, Endianness EndianType)
    {
      byte[] buffer = BitConverter.GetBytes(value);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return buffer;
    }

    public static byte[] FromUInt32(UInt32 value, Endianness EndianType)
    {
      byte[] buffer = BitConverter.GetBytes(value);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return buffer;
    }

    public static byte[] FromInt32(Int32 value, Endianness EndianType)
    {
      byte[] buffer = BitConverter.GetBytes(value);
      if (BitConverter.IsLittleEndian == true)
      {
        if (EndianType != Endianness.LittleEndian)
          Array.Reverse(buffer);
      }
      return buffer;
    }

    /// <summary>
    /// Writes six bytes in the layout that ConvertFromBin.ToDateMem reads, and drops the seconds.
    /// startindex is a copy, so the caller's offset is not advanced and nothing reports how far the
    /// write went. data needs six free bytes from startindex.
    /// </summary>
    public static void FromDate(DateTime Dt, byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = FromUInt16((UInt16)Dt.Year, EndianType);
      data[startindex++] = buffer[0];
      data[startindex++] = buffer[1];
      data[startindex++] = (byte)Dt.Month;
      data[startindex++] = (byte)Dt.Day;
      data[startindex++] = (byte)Dt.Hour;
      data[startindex++] = (byte)Dt.Minute;
    }

    /// <summary>
    /// Returns the number of bytes written, 4, so a caller can add it to its running offset. The
    /// target needs four free bytes from startindex.
    /// </summary>
    public static int FromFloat(float val, byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = FromFloat(val, EndianType);
      Array.Copy(buffer, 0, data, startindex, 4);
      return 4;
    }

    public static int FromUInt32(UInt32 val, byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = FromUInt32(val, EndianType);
      Array.Copy(buffer, 0, data, startindex, 4);
      return 4;
    }

    public static int FromInt32(Int32 val, byte[] data, int startindex, Endianness EndianType)
    {
      byte[] buffer = FromInt32(val, EndianType);
      Array.Copy(buffer, 0, data, startindex, 4);
      return 4;
    }
  }
}
