namespace Alrilix
{
  using System;
  using System.Collections.Generic;
  using System.IO.Ports;
  using System.Text;

  /// <summary>
  /// Serial line to a sensor at 9600 baud, 8 data bits, no parity, one stop bit. Frames go out as
  /// hex text ("FF02030A…") and one reply comes back as a Jour.
  /// </summary>
  public class PortCom : IDisposable
  {
    private readonly SerialPort port;

    public PortCom(string nomPort)
    {
      port = new SerialPort(nomPort, 9600, Parity.None, 8, StopBits.One);
      port.Open();
    }

    public void EnvoiT(string trame)
    {
      byte[] octets = new byte[trame.Length / 2];
      for (int i = 0; i < octets.Length; i++)
        octets[i] = Convert.ToByte(trame.Substring(2 * i, 2), 16);
      port.Write(octets, 0, octets.Length);
    }

    /// <summary>
    /// Waits up to 1 s for a first byte, then reads until 50 ms pass with nothing more. After
    /// silence the reply holds no bytes.
    /// </summary>
    public Jour ReceptionT()
    {
      List<byte> recu = new List<byte>();
      byte[] buffer = new byte[256];
      port.ReadTimeout = 1000;
      try
      {
        while (true)
        {
          int nb = port.Read(buffer, 0, buffer.Length);
          for (int i = 0; i < nb; i++)
            recu.Add(buffer[i]);
          port.ReadTimeout = 50;
        }
      }
      catch (TimeoutException)
      { }
      return new Jour(recu.ToArray());
    }

    public void Dispose()
    {
      port.Close();
    }
  }

  /// <summary>
  /// The bytes of one reply.
  /// </summary>
  public class Jour
  {
    public readonly byte[] Donnee;

    public Jour(byte[] donnee)
    {
      Donnee = donnee;
    }

    /// <summary>
    /// The bytes from index debut as lowercase hex text, two digits a byte: 1F 00 gives "1f00".
    /// </summary>
    public string DonneeStr(int debut)
    {
      StringBuilder str = new StringBuilder();
      for (int i = debut; i < Donnee.Length; i++)
        str.Append(Donnee[i].ToString("x2"));
      return str.ToString();
    }
  }
}
