namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the second colour decoder: the type part of the line.</summary>
    internal struct ColorDecodeState
    {
      public string stype ;
    }
  }
}
