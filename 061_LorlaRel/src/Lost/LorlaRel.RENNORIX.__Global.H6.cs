namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ConstructParamAngle: the angle in radians.</summary>
    internal struct H6
    {
      public double _value ;
    }
  }
}
