namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the area-pattern decoder: the type part of the line.</summary>
    internal struct PatternDecodeState
    {
      public string stype ;
    }
  }
}
