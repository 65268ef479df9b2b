/*
 * Maps pollutant codes between three forms kept in the rows of GazTable: a single letter, a
 * two-character code and a display name. Every lookup is a linear scan that returns the first row
 * comparing equal under String.CompareTo. Row position is the index shared by GetTable,
 * GetCodeFromPos and GetPosFromISO. Decode also names extra non-pollutant codes held in a second,
 * local table.
 */
namespace Alrilix.Mod5
{
  using System;
  using System.Collections.Generic;

  public static class ISOCode
  {
    // Polluants : Gartenex
    private static readonly string[,] GazTable = {
           {"A","21","NH3"},
           {"B","V4","C6H6(Benzene)"},
           {"C","08","O3/NO2"},
           {"D","39","Dust"},
           {"E","17","CO2"},
           {"F","VB","CH2O"},
           {"G","16","CH4"},
           {"H","05","H2S"},
           {"I","..","COVNM"},
           {"L","R6","CL2"},
           {"N","03","NO2"},
           {"O","04","CO"},
           {"P","H4","C2CL4"},
           {"T","VQ","C7H8(Toluene)"},
           {"S","01","SO2"}
                                };

    public const string ISO_NH3 = "21";
    public const string ISO_CH2O = "VB";
    public const string ISO_COVNM = "..";
    public const string ISO_O3 = "08";
    public const string ISO_CO = "04";
    public const string ISO_CO2 = "17";
    public const string ISO_H2S = "05";
    public const string ISO_NO2 = "03";
    public const string ISO_SO2 = "01";
    public const string ISO_C6H6 = "V4";
    public const string ISO_CH4 = "16";
    public const string ISO_C7H8 = "VQ";
    public const string ISO_DUST = "39";
    /// <summary>
    /// S4, S3 and S2 have no row in GazTable, so GetPosFromISO returns -1 for them, while Decode
    /// still names them from its second table.
    /// </summary>
    public const string ISO_PM1 = "S4";
    public const string ISO_PM2_5 = "S3";
    public const string ISO_PM10 = "S2";
    public const string ISO_CL2 = "R6";
    public const string ISO_C2CL4 = "H4";

    /// <summary>
    /// Retourne la liste des ISO
    /// </summary>
    /// <returns></returns>
    public static string[] GetTable()
    {
      // Names come out in row order, so index i of the result matches GetCodeFromPos(i).
      List<string> ls = new List<string>();
      for (int i = 0; i < GazTable.GetLength(0); i++)
      {
        ls.Add(GazTable[i, 2]);
      }
      return ls.ToArray();
    }

    /// <summary>
    /// Code par position
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public static string GetCodeFromPos(int i)
    {
      if ((i >= 0) && (i < GazTable.GetLength(0)))
      {
        return GazTable[i, 1];
      }
      else
        return "";
    }

    public static int GetPosFromISO(string value)
    {
      for (int i = 0; i < GazTable.GetLength(0); i++)
      {
        if (GazTable[i, 1].CompareTo(value) == 0)
          return i;
      }

      return -1;
    }
    /// <summary>
    /// Retourne le code oplus associé à un code d'un gaz
    /// </summary>
    /// <param name="code">code du gaz</param>
    /// <returns></returns>
    public static char DecodeIsoToGartenex(string code)
    {
      for (int i = 0; i < GazTable.GetLength(0); i++)
      {
        if (GazTable[i, 1].CompareTo(code) == 0)
          return GazTable[i, 0][0];
      }
      // 'X' signals that no row matched; no row uses that letter, so it cannot be mistaken for a
      // real result.
      return 'X';
    }

    /// <summary>
    /// Retourne le code Alrilix associé à un code d'un gaz
    /// </summary>
    /// <param name="code">code du gaz</param>
    /// <returns></returns>
    public static string DecodeGartenexToISO(char code)
    {
      for (int i = 0; i < GazTable.GetLength(0); i++)
      {
        if (GazTable[i, 0][0] == code)
          return GazTable[i, 1];
      }
      return "";
    }

    /// <summary>
    /// Décode les codes
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static string Decode(string code)
    {
      // Trimming lets padded codes match, and a null code throws here. Pollutant rows are searched
      // first, so a code present in both tables would get its GazTable name.
      code = code.Trim();
      int i = 0;
      // Polluants
      for (; i < GazTable.GetLength(0); i++)
      {
        if (GazTable[i, 1].CompareTo(code) == 0)
          return GazTable[i, 2];
      }
      //  Temp et autres
      string[,] TempTable = {{"54","Temp. Detector"},
                                   {"55","Humidity"},
                                   {"58","Humidity"},
                                   {"TA","Temp."},
                                   {"TB","Bat.(mV)"},
                                   {"TC","V PID(mV)"},
                                   {"TD","V Out(mV)"},
                                   {"TE","Pressure"},
                                   {"TP","Power(mV)"},
                                   {"TV","VRef(mV)"},
                                   {"S4","PM1"},
                                   {"S3","PM2.5"},
                                   {"S2","PM10"},
                                   {"--","BAT"},
                                   {"+1","SOL_3W"},
                                   {"+2","SOL_13W"},
                                   {"I1","AUX1"},
                                   {"I2","AUX2"},
                                   {"I3","AUX3"},
                                   {"Vv","Wind speed"},
                                   {"Dv","Wind dir."},
                                   {"S0","Status"}
      };
      // Several codes share a name (55 and 58 both give Humidity), so a name does not map back to
      // a single code. Unknown codes give an empty string.
      i = 0;
      for (; i < TempTable.GetLength(0); i++)
      {
        if (TempTable[i, 0].CompareTo(code) == 0)
          return TempTable[i, 1];
      }
      return "";
    }
  }
}
