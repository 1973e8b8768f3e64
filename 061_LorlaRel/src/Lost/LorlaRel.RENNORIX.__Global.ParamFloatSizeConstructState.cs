namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ConstructParamFloatSize: the field binding and the size in metres.</summary>
    internal struct ParamFloatSizeConstructState
    {
      public DRAROVEL_ParamsField _field ;
      public double _size ;
    }
  }
}
