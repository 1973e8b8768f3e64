namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the line-style decoder: the type part of the line.</summary>
    internal struct PenDecodeState
    {
      public string stype ;
    }
  }
}
