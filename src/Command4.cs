namespace Alrilix.Mod5
{
  public enum Cmd4Mode
  {
    Stop
  }

  #region Mesure instataneé 0x1A
  /// <summary>
  /// Instant-measure command 0x1A followed by its mode, e.g. Stop gives 1A 00. RepCommand4 decodes
  /// the reply.
  /// </summary>
  public class Command4 : BaseCmd
  {
    public Cmd4Mode Mode;

    public override byte[] BuildCmd()
    {
      return new byte[] { 0x1A, (byte)Mode };
    }
  }
  #endregion
}
