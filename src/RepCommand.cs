/*
 * Parses device reply frames into read-only fields, one class per command. RepCommand0 is the only
 * parser that reads the byte order from the frame itself, at offset 29; the others take an
 * Endianness argument. Classes deriving from RepCommandError run its constructor first, which
 * reads bytes 1 to 3, before reading their own fields. RepCommand2 starts from one frame and is
 * completed by further AddFrame calls until it reports that all ranges have arrived.
 */
namespace Alrilix.Mod5
{
  using System;
  using System.Data;
  using System.Text;
  using System.Windows.Forms;

  /// <summary>
  /// Description résumée de RepCommand.
  /// </summary>

  #region Commande Version Card
  public class RepCommand0
  {
    public readonly string Type;
    public readonly string Serial;
    public readonly byte[] BSerial;
    public readonly string SerialDecode;
    public readonly string Soft;
    public readonly Endianness EndianType;
    public readonly UInt16 PeriodeArchive;
    public readonly UInt16 OperationDays;
    public readonly DateTime Dt;
    public readonly string SerialProducer;
    public readonly byte[] BSerialProducer;
    public RepCommand0(byte[] data)
    {
      // Layout: type text 1..10, serial 11..18, software 19..28, byte-order byte 29, two UInt16 at
      // 30..33, a seven-byte date at 34..40 and the producer serial at 44..58, so data needs 59
      // bytes. The text fields stop at the first zero byte.
      Type = ConvertFromBin.ToASCII(data, 1, 10);
      Serial = ConvertFromBin.ToASCII(data, 11, 8);
      Array.Resize(ref BSerial, 8);
      Array.Copy(data, 11, BSerial, 0, 8);
      Soft = ConvertFromBin.ToASCII(data, 19, 10);

      // The byte is cast straight to Endianness; any value other than LittleEndian makes the
      // following reads swap bytes on a little-endian host.
      EndianType = (Endianness)data[29];
      PeriodeArchive = ConvertFromBin.ToUInt16(data, 30, EndianType);
      OperationDays = ConvertFromBin.ToUInt16(data, 32, EndianType);
      Dt = ConvertFromBin.ToDateTime(data, 34, EndianType);

      SerialDecode = "";
      // The first three bytes appear as characters when they are letters or digits, and as two hex
      // digits otherwise; the last five bytes are always hex. Example: 41 42 43 00 00 01 02 03
      // gives ABC0000010203.
      for (int i = 0; i < 8; i++)
      {
        if (i < 3)
          if (Char.IsLetterOrDigit(Convert.ToChar(BSerial[i])))
            SerialDecode += Convert.ToChar(BSerial[i]).ToString();
          else
            SerialDecode += (BSerial[i].ToString("X02"));
        else
          SerialDecode += (BSerial[i].ToString("X02"));
      }

      Array.Resize(ref BSerialProducer, 15);
      Array.Copy(data, 44, BSerialProducer, 0, 15);
      SerialProducer = "";
      // Letters, digits, spaces and hyphens are kept as characters, and any other byte becomes two
      // hex digits, so the result is between 15 and 30 characters long.
      for (int i = 0; i < 15; i++)
      {
        if (Char.IsLetterOrDigit(Convert.ToChar(BSerialProducer[i])))
          SerialProducer += Convert.ToChar(BSerialProducer[i]).ToString();
        else if (BSerialProducer[i] == 0x20)
          SerialProducer += " ";
        else if (BSerialProducer[i] == 0x2D)
          SerialProducer += "-";
        else
          SerialProducer += (BSerialProducer[i].ToString("X02"));
      }
    }
  }
  #endregion
  #region Commande Capteur : Gest Card

  #region Application Command 0x01
  public class RepCommand1 : RepCommandError
  {
    public RepCommand1(byte[] data, Endianness EndianType)
      : base(data, EndianType)
    {

    }
  }
  #endregion

  #region Reset Command 0x06
  public class RepCommand5 : RepCommandError
  {
    public RepCommand5(byte[] data, Endianness EndianType)
      : base(data, EndianType)
    {

    }
  }
  #endregion

  #region Reset Command 0x07
  public class RepCommand6 : RepCommandError
  {
    public RepCommand6(byte[] data, Endianness EndianType)
      : base(data, EndianType)
    {

    }
  }
  #endregion

  #region Choix cycle d'archive 0x0B
  public class RepCommand10 : RepCommandError
  {
    public readonly UInt16 nbRecords;
    public readonly UInt16 MaxRecords;
    public readonly DateTime Start;
    public readonly DateTime End;
    public readonly UInt16 Periode;
    public RepCommand10(byte[] data, Endianness EndianType)
      : base(data, EndianType)
    {
      // Offsets: record count 1..2, maximum 3..4, start and end dates as six-byte values at 5..10
      // and 11..16, and period 17..18. An invalid date comes back as DateTime.MinValue.
      nbRecords = ConvertFromBin.ToUInt16(data, 1, EndianType);
      MaxRecords = ConvertFromBin.ToUInt16(data, 3, EndianType);
      Start = ConvertFromBin.ToDateMem(data, 5, EndianType);
      End = ConvertFromBin.ToDateMem(data, 11, EndianType);
      Periode = ConvertFromBin.ToUInt16(data, 17, EndianType);
    }
  }

  public class RepCommand11
  {
    public readonly byte Start;
    public readonly byte End;
    public RepCommand11(byte[] data)
    {
      Start = data[1];
      End = data[2];
    }
  }
  #endregion

  #region Identification capteur 0x0E
  public class RepCommand12
  {
    public readonly string Identify;
    public RepCommand12(byte[] data)
    {
      // All NUL characters are removed, not only trailing ones: "AB\0\0C" becomes "ABC".
      Identify = Encoding.ASCII.GetString(data, 1, 15);

      Identify = Identify.Replace("\0", string.Empty);
    }
  }
  #endregion

  #region Etalonnage Capteur 0x18

  public class RepCommand2 : RepCommandError
  {
    public readonly byte CurrentCmp;
    public readonly byte LastCmp;
    public string ISO;
    public string Nom;
    public string Unit;
    public UInt16 UnitCode;

    public readonly UInt16 DaysBeforeMaintenance;
    public readonly UInt16 NumberOfWorkingDays;

    public readonly byte NbRange;
    public readonly float[] Range = new float[4];
    public readonly float[] KEtal = new float[4];
    /// <summary>
    /// Starts at -1 so that ranges for which no frame arrives can be told apart, while Range, KEtal
    /// and Offset stay at 0.
    /// </summary>
    public readonly float[] ValEta = new float[] { -1, -1, -1, -1 };
    public readonly float[] Offset = new float[4];
    private uint framenum = 0;
    public RepCommand2(byte[] data, Endianness EndianType)
      : base(data, EndianType)
    {
      CurrentCmp = data[1];
      LastCmp = data[2];
      // The code is read from the four bytes at offset 3 up to any zero byte. It is then named by
      // ISOCode.Decode, and the unit by UnitADEM.GetUnit; unknown values give empty strings.
      ISO = ConvertFromBin.ToASCII(data, 3, 4);
      Nom = ISOCode.Decode(ISO);
      UnitCode = data[7];
      Unit = UnitADEM.GetUnit(UnitCode);

      DaysBeforeMaintenance = ConvertFromBin.ToUInt16(data, 8, EndianType);
      NumberOfWorkingDays = ConvertFromBin.ToUInt16(data, 10, EndianType);

      NbRange = data[12];
    }

    public bool AddFrame(byte[] data, Endianness EndianType)
    {
      // Byte 0 is the range number 1..4, stored at index 0..3, with four floats at offsets 1..16.
      // A number outside 1..4 stores nothing but still counts as a frame.
      UInt32 num = data[0];
      if ((num >= 1) && (num <= 4))
      {
        num--;
        Range[num] = ConvertFromBin.ToFloat(data, 1, EndianType);
        KEtal[num] = ConvertFromBin.ToFloat(data, 5, EndianType);
        ValEta[num] = ConvertFromBin.ToFloat(data, 9, EndianType);
        Offset[num] = ConvertFromBin.ToFloat(data, 13, EndianType);
      }
      // The count covers calls, not distinct ranges. With NbRange 2 the second call returns true
      // even if both frames carried range 1, and with NbRange 0 the first call already returns
      // true.
      framenum++;
      if (framenum >= NbRange)
        return true;
      else
        return false;
    }
  }
  #endregion

  #region Lecture des archives moyennes 0x19

  public class RepCommand3
  {
    public readonly byte CurrentCmp;
    public readonly byte LastCmp;
    public readonly DateTime Dt;
    public readonly byte Nb;
    public readonly UInt16 PeriodeArchive;

    public readonly double[] Values;
    public readonly UInt16[] status;

    public RepCommand3(byte[] data, Endianness Type)
    {
      CurrentCmp = data[1];
      LastCmp = data[2];
      Dt = ConvertFromBin.ToDateMem(data, 3, Type);
      PeriodeArchive = ConvertFromBin.ToUInt16(data, 9, Type);
      Nb = data[11];
      Values = new double[Nb];
      status = new UInt16[Nb];
      int pos;
      for (int i = 0; i < Nb; i++)
      {
        // Each record is six bytes, starting at offset 12: a float followed by a UInt16 status.
        // Example: record 2 starts at 24, with its value at 24..27 and its status at 28..29.
        pos = 12 + (6 * i);
        Values[i] = ConvertFromBin.ToFloat(data, pos, Type);
        status[i] = ConvertFromBin.ToUInt16(data, pos + 4, Type);
      }
    }
  }
  #endregion

  #region Mesure instataneé 0x1A

  public class RepCommand4
  {
    public readonly byte CurrentCmp;
    public readonly byte LastCmp;
    public readonly double Measure = 0;
    public readonly UInt16 Status = 0x400;
    public RepCommand4(byte[] data, Endianness Type)
    {
      // Measure is read from 3..6 and Status from 7..8, so the initial values are always
      // overwritten.
      CurrentCmp = data[1];
      LastCmp = data[2];
      Measure = ConvertFromBin.ToFloat(data, 3, Type);
      Status = ConvertFromBin.ToUInt16(data, 7, Type);
    }
  }

  #endregion
  #endregion

  #region Base pour Command Error
  public class RepCommandError
  {
    public readonly byte Ack;
    public readonly int ErrorCode;
    /// <summary>
    /// Protected, so only derived replies build it. Ack is byte 1 and ErrorCode is the UInt16 at
    /// 2..3, giving a value from 0 to 65535.
    /// </summary>
    protected RepCommandError(byte[] data, Endianness EndianType)
    {
      Ack = data[1];
      ErrorCode = ConvertFromBin.ToUInt16(data, 2, EndianType);
    }
  }
  #endregion

  public static class UnitADEM
  {
    public const UInt32 Unit_ugm3 = 9;
    public const UInt32 Unit_ppm = 10;
    public const UInt32 Unit_ppb = 11;


    /// <summary>
    /// Unknown codes give an empty string. Codes 7 and 22 both give "%", and 0x62 (98) gives mV.
    /// </summary>
    public static string GetUnit(UInt32 code)
    {
      switch (code)
      {
        case 1: return "s";
        case 2: return "min";
        case 3: return "h";
        case 4: return "d";
        case 5: return "mm";
        case 6: return "mm/d";
        case 7: return "%";
        case 8: return "mg/m3";
        case Unit_ugm3: return "µg/m3";
        case Unit_ppm: return "ppm";
        case Unit_ppb: return "ppb";
        case 12: return "µeq/l";
        case 13: return "mgS/l";
        case 14: return "µgS/m3";
        case 15: return "mgN/l";
        case 16: return "mg/m2";
        case 17: return "mgS/m2";
        case 18: return "mgN/m2";
        case 19: return "°C";
        case 20: return "Pa";
        case 21: return "hPa";
        case 22: return "%";
        case 23: return "m/s";
        case 24: return "°";
        case 25: return "W/m2";
        case 26: return "bq/m3";
        case 27: return "Gy/h";
        case 28: return "Sv/h";
        case 29: return "µS/cm";
        case 30: return "1";
        case 31: return "1/h";
        case 32: return "dB";
        case 33: return "ng/m3";
        case 34: return "Nb/l";
        case 0x62: return "mV";
      }
      return "";
    }

  }
}
