namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of the label-position decoder: the type part of the line.</summary>
    internal struct PositionDecodeState
    {
      public string stype ;
    }
  }
}
