namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ParseParamSize: the field binding, its owner, the parts "TYPE:value1:value2" and the parsed size.</summary>
    internal struct ParamSizeParseState
    {
      public DRAROVEL_ParamsField _field ;
      public DRAROVEL_ParamsAbstract _parent ;
      public string stype ;
      public string sval1 ;
      public string sval2 ;
      public double dval ;
      public bool bscalable ;
    }
  }
}
