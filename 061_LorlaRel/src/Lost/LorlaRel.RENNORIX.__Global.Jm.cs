namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the symbol decoder: the type part of the line.</summary>
    internal struct Jm
    {
      public string stype ;
    }
  }
}
