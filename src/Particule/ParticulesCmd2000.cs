/*
 * Builds command frames for a particle sensor and parses its reply frames. Command classes
 * override BuildCmd from BaseCmdEndian and return fixed or partly encoded byte arrays, each
 * beginning with 0x14. Each reply class decodes one frame in its constructor, walking a running
 * offset ptr from 3 through ConvertFromBin; the text replies read from offset 2 instead. The order
 * of reads in each constructor is therefore the wire layout, and every field is fixed once built.
 * A frame shorter than its layout makes Array.Copy or the indexing throw.
 */
using System;
using System.Text;

namespace Alrilix.Mod5.Particule
{
  public class ParticulesCmd2000 : BaseCmdEndian
  {
    public ParticulesCmd2000()
    { }

    /// <summary>
    /// Five-byte frame whose first byte is 0x14 and whose other bytes are zero. EndianType is not
    /// used because no multi-byte value is written.
    /// </summary>
    public override byte[] BuildCmd(Endianness EndianType)
    {
      byte[] cmd = new byte[5];
      cmd[0] = 0x14;
      cmd[1] = 0x00;
      cmd[2] = 0x00;
      cmd[3] = 0x00;
      return cmd;
    }
  }

  public class ParticulesRep2000_00
  {
    public readonly UInt16 HeuresdeFonctionnement;
    public readonly UInt16 SecondesdeFonctionnement;

    public readonly UInt16 HeuresdeFonctionnement_Capteur;
    public readonly UInt16 SecondesdeFonctionnement_Capteur;

    /// <summary>
    /// All flags default to false and are set only by the constructor, from the flag byte.
    /// </summary>
    public readonly bool Detected = false;
    public readonly bool HistoValid = false;
    public readonly bool CmdOn = false;
    public readonly bool CmdOff = false;
    public readonly bool Cycle = false;
    public readonly bool ST1 = false;
    public readonly bool OPCN2 = false;
    public readonly bool OPCN3 = false;
    public readonly bool SHINYEI = false;

    public readonly int CyclePeriode;
    public readonly int CyclePercent;
    public readonly int CycleCompteur;

    public readonly double PM1;
    public readonly double PM25;
    public readonly double PM10;

    public ParticulesRep2000_00(byte[] data, Endianness EndianType)
    {
      // Layout: four UInt16 counters at 3..10, the flag byte at 11, three Int16 cycle values at
      // 12..17 and three floats at 18..29, so data needs at least 30 bytes.
      int ptr = 3;
      HeuresdeFonctionnement = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;
      SecondesdeFonctionnement = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;
      HeuresdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;

      SecondesdeFonctionnement_Capteur = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;

      // Bits 0 to 5 of the flag byte each set one flag, in the order the fields are declared.
      if ((data[ptr] & 1) > 0)
        Detected = true;
      if ((data[ptr] & 2) > 0)
        HistoValid = true;
      if ((data[ptr] & 4) > 0)
        CmdOn = true;
      if ((data[ptr] & 8) > 0)
        CmdOff = true;
      if ((data[ptr] & 0x10) > 0)
        Cycle = true;
      if ((data[ptr] & 0x20) > 0)
        ST1 = true;

      // Exactly one sensor type is chosen: bit 6 wins over bit 7, and with neither bit set OPCN2
      // is assumed. Example: 0xC0 gives SHINYEI only, 0x80 gives OPCN3, and 0x00 gives OPCN2.
      if ((data[ptr] & 0x40) > 0)
        SHINYEI = true;
      else
     if ((data[ptr] & 0x80) > 0)
          OPCN3 = true;
      else
        OPCN2 = true;


      ptr++;

      // Int16 values keep their sign when widened to int: bytes FF FF give -1, not 65535.
      CyclePeriode = ConvertFromBin.ToInt16(data, ptr, EndianType);
      ptr += 2;
      CyclePercent = ConvertFromBin.ToInt16(data, ptr, EndianType);
      ptr += 2;
      CycleCompteur = ConvertFromBin.ToInt16(data, ptr, EndianType);
      ptr += 2;
      // The PM values are 32-bit floats on the wire, widened to double in the fields.
      PM1 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      PM25 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      PM10 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
    }
  }

  public class ParticulesRep2000_01
  {
    public readonly byte bin1_MToF;
    public readonly byte bin3_MToF;
    public readonly byte bin5_MToF;
    public readonly byte bin7_MToF;
    public readonly ushort[] bin = new ushort[16];
    public readonly float SampleFlowRate;
    public readonly float temp;
    public readonly float pressure;
    public readonly float periode;
    public readonly DateTime Last;
    public ParticulesRep2000_01(byte[] data, Endianness EndianType)
    {
      // Layout: sixteen UInt16 bins at 3..34, four single bytes at 35..38, four floats at 39..54
      // and a UInt32 at 55..58, so data needs 59 bytes.
      int ptr = 3;
      for (int i = 0; i <= 15; i++)
      {
        bin[i] = ConvertFromBin.ToUInt16(data, ptr, EndianType);
        ptr += 2;
      }
      bin1_MToF = data[ptr];
      ptr++;
      bin3_MToF = data[ptr];
      ptr++;
      bin5_MToF = data[ptr];
      ptr++;
      bin7_MToF = data[ptr];
      ptr++;
      SampleFlowRate = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      temp = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      pressure = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      periode = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Last = DateTime.MinValue;
      // gestion de date 
      UInt32 val = ConvertFromBin.ToUInt32(data, ptr, EndianType);
      // The UInt32 counts seconds from 1900-01-01 UTC: 86400 gives 1900-01-02 00:00 UTC, and the
      // largest value reaches about 136 years past that reference. The MinValue assigned before
      // this is always replaced.
      DateTime dtref = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      Last = dtref.AddSeconds(val);
    }
  }

  public class ParticulesRep2000_02
  {
    public readonly string InfoCapteur;
    public ParticulesRep2000_02(byte[] data, Endianness EndianType)
    {
      // Takes 58 bytes from offset 2 as they are, so data needs 60 bytes. Unlike
      // ConvertFromBin.ToASCII it does not stop at a zero byte, so padding NULs stay in the
      // string. The other text replies below follow the same pattern.
      InfoCapteur = System.Text.Encoding.ASCII.GetString(data, 2, 58);
    }
  }

  public class ParticulesRep2000_05
  {
    public readonly string SerialCapteur;
    public ParticulesRep2000_05(byte[] data, Endianness EndianType)
    {
      SerialCapteur = System.Text.Encoding.ASCII.GetString(data, 2, 58);
    }
  }

  public class ParticulesRep2000_03
  {
    public readonly float[] Ana;
    public readonly int Nb = 0;
    public ParticulesRep2000_03(byte[] data, Endianness EndianType)
    {
      // The count byte at 3 sizes Ana, and the floats follow from offset 4: Nb 2 reads 4..7 and
      // 8..11. Array.Resize on the null field allocates the array, and Nb 0 gives an empty one.
      int ptr = 3;
      Nb = data[ptr]; ptr++;
      Array.Resize(ref Ana, Nb);
      for (int i = 0; i <= (Nb - 1); i++)
      {
        Ana[i] = ConvertFromBin.ToFloat(data, ptr, EndianType);
        ptr += 4;
      }
    }
  }

  public class ParticulesRep2000_04_Shinyei
  {
    public readonly float Input;
    public readonly float Conv1;
    public readonly float Final;

    public readonly float Conv1_a;
    public readonly float Conv1_b;
    public readonly float Conv1_c;
    public readonly float Conv1_d;
    public readonly float Conv1_e;
    public readonly float Conv1_f;
    public readonly float Conv1_g;

    public readonly float Conv2_a;
    public readonly float Conv2_b;
    public readonly float Conv2_c;

    public ParticulesRep2000_04_Shinyei(byte[] data, Endianness EndianType)
    {
      // Thirteen consecutive floats from offset 3 to 54, read in declaration order, so data needs
      // 55 bytes.
      int ptr = 3;
      Input = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Final = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;

      Conv1_a = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_b = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_c = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_d = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_e = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_f = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv1_g = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;

      Conv2_a = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv2_b = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Conv2_c = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
    }
  }

  public class ParticulesRep2000_07_OPCN3
  {
    public readonly string InfoCapteur;
    public ParticulesRep2000_07_OPCN3(byte[] data, Endianness EndianType)
    {
      InfoCapteur = System.Text.Encoding.ASCII.GetString(data, 2, 58);
    }
  }

  public class ParticulesRep2000_06_OPCN3
  {
    public readonly string SerialCapteur;
    public ParticulesRep2000_06_OPCN3(byte[] data, Endianness EndianType)
    {
      SerialCapteur = System.Text.Encoding.ASCII.GetString(data, 2, 58);
    }
  }

  public class ParticulesRep2000_08_OPCN3
  {
    public readonly byte bin1_MToF;
    public readonly byte bin3_MToF;
    public readonly byte bin5_MToF;
    public readonly byte bin7_MToF;
    public readonly ushort[] bin = new ushort[16];
    public readonly float SampleFlowRate;
    public readonly float temp;
    public readonly float hum;
    public readonly float periode;
    public readonly DateTime Last;
    public ParticulesRep2000_08_OPCN3(byte[] data, Endianness EndianType)
    {
      // Same layout as ParticulesRep2000_01, with humidity in the slot where that reply carries
      // pressure.
      int ptr = 3;
      for (int i = 0; i <= 15; i++)
      {
        bin[i] = ConvertFromBin.ToUInt16(data, ptr, EndianType);
        ptr += 2;
      }
      bin1_MToF = data[ptr];
      ptr++;
      bin3_MToF = data[ptr];
      ptr++;
      bin5_MToF = data[ptr];
      ptr++;
      bin7_MToF = data[ptr];
      ptr++;
      SampleFlowRate = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      temp = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      hum = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      periode = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Last = DateTime.MinValue;
      // gestion de date 
      UInt32 val = ConvertFromBin.ToUInt32(data, ptr, EndianType);
      DateTime dtref = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      Last = dtref.AddSeconds(val);
    }
  }

  public class ParticulesRep2000_09_OPCN3
  {
    public readonly ushort Glitch;
    public readonly ushort LongTOF;
    public readonly ushort Ratio;
    public readonly ushort OutOfRange;
    public readonly float PM1;
    public readonly float PM2_5;
    public readonly float PM10;
    public readonly DateTime Last;
    public readonly ushort[] bin = new ushort[8];

    public ParticulesRep2000_09_OPCN3(byte[] data, Endianness EndianType)
    {
      // Layout: eight UInt16 bins at 3..18, four UInt16 counters at 19..26, three floats at
      // 27..38, then a UInt32 of seconds since 1900-01-01 UTC at 39..42.
      int ptr = 3;
      for (int i = 0; i <= 7; i++)
      {
        bin[i] = ConvertFromBin.ToUInt16(data, ptr, EndianType);
        ptr += 2;
      }

      Glitch = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;
      LongTOF = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;
      Ratio = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;
      OutOfRange = ConvertFromBin.ToUInt16(data, ptr, EndianType);
      ptr += 2;

      PM1 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      PM2_5 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      PM10 = ConvertFromBin.ToFloat(data, ptr, EndianType);
      ptr += 4;
      Last = DateTime.MinValue;
      // gestion de date 
      UInt32 val = ConvertFromBin.ToUInt32(data, ptr, EndianType);
      DateTime dtref = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      Last = dtref.AddSeconds(val);
    }
  }

  public class ParticulesRep2000_10
  {
    public readonly int Nb;
    public readonly int Num;
    public readonly int Max;
    public readonly float[] bin = new float[14];

    public ParticulesRep2000_10(byte[] data, Endianness EndianType)
    {
      // Three header bytes sit at 3, 4 and 5, then Nb floats follow from offset 6. Num and Max are
      // only stored, and the entries of bin past Nb stay 0.
      int ptr = 3;

      Nb = data[ptr++];
      Num = data[ptr++];
      Max = data[ptr++];

      for (int i = 0; i < Nb; i++)
      {
        bin[i] = ConvertFromBin.ToFloat(data, ptr, EndianType);
        ptr += 4;
      }
    }
  }

  public class ParticulesCmd2002_ON : BaseCmdEndian
  {
    public ParticulesCmd2002_ON()
    { }
    /// <summary>
    /// A fixed four-byte frame. ON, OFF and InitCapteur differ only in the last byte (1, 0 and 2),
    /// and EndianType is not used.
    /// </summary>
    public override byte[] BuildCmd(Endianness EndianType)
    {
      return new byte[] { 0x14, 0x02, 0x01, 0x01 };
    }
  }
  public class ParticulesCmd2002_OFF : BaseCmdEndian
  {
    public ParticulesCmd2002_OFF()
    { }
    public override byte[] BuildCmd(Endianness EndianType)
    {
      return new byte[] { 0x14, 0x02, 0x01, 0x00 };
    }
  }

  public class ParticulesCmd2002_InitCapteur : BaseCmdEndian
  {
    public ParticulesCmd2002_InitCapteur()
    { }

    public override byte[] BuildCmd(Endianness EndianType)
    {
      return new byte[] { 0x14, 0x02, 0x01, 0x02 };
    }
  }

  public class ParticulesCmd2002_Cycle : BaseCmdEndian
  {
    /// <summary>
    /// With the defaults the command carries a period of 1 and a percentage of 100 when the caller
    /// sets nothing.
    /// </summary>
    public short Periode = 1;
    public short Percent = 100;
    public ParticulesCmd2002_Cycle()
    { }

    /// <summary>
    /// A 21-byte frame: header 14 02 02, Periode at 3..4 and Percent at 5..6 in the requested byte
    /// order, and the remaining bytes zero. Example with the defaults in big-endian order: 00 01
    /// then 00 64.
    /// </summary>
    public override byte[] BuildCmd(Endianness EndianType)
    {
      byte[] buffer = null;
      byte[] cmd = new byte[21];
      int ptr = 3;
      cmd[0] = 0x14;
      cmd[1] = 0x02;
      cmd[2] = 0x02;
      buffer = ConvertToBin.FromInt16(Periode, EndianType);
      Array.Copy(buffer, 0, cmd, ptr, 2);
      ptr += 2;
      buffer = ConvertToBin.FromInt16(Percent, EndianType);
      Array.Copy(buffer, 0, cmd, ptr, 2);
      ptr += 2;

      return cmd;
    }
  }
}
