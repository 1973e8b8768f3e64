namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ParseParamFloatSize: the field binding, its owner, the parts "TYPE:value1:value2" and the parsed distance.</summary>
    internal struct ParamFloatSizeParseState
    {
      public DRAROVEL_ParamsField _field ;
      public DRAROVEL_ParamsAbstract _parent ;
      public string stype ;
      public string sval1 ;
      public string sval2 ;
      public double dval ;
    }
  }
}
