namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the colour decoder: the type part of the line.</summary>
    internal struct ColorFieldDecodeState
    {
      public string stype ;
    }
  }
}
