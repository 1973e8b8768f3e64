namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the marker-style decoder: the type part of the line.</summary>
    internal struct RY
    {
      public string stype ;
    }
  }
}
