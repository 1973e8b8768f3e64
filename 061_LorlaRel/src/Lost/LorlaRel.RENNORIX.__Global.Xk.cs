namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ParseParamAngle: the field binding, its owner and the parts "TYPE:value1:value2".</summary>
    internal struct Xk
    {
      public DRAROVEL_ParamsField _field ;
      public DRAROVEL_ParamsAbstract _parent ;
      public string stype ;
      public string sval1 ;
      public string sval2 ;
    }
  }
}
