namespace Alrilix.Mod5
{
  /// <summary>
  /// Byte order of a module's multi-byte values, as RepCommand0 reads it from one byte.
  /// </summary>
  public enum Endianness
  {
    LittleEndian = 0,
    BigEndian = 1
  }

  /// <summary>
  /// A command whose frame does not depend on the module's byte order.
  /// </summary>
  public abstract class BaseCmd
  {
    public abstract byte[] BuildCmd();
  }

  /// <summary>
  /// A command whose frame is written in the module's byte order.
  /// </summary>
  public abstract class BaseCmdEndian
  {
    public abstract byte[] BuildCmd(Endianness EndianType);
  }
}
