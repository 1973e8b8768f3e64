namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>State of ConstructParamSize: the field binding and the encoded size.</summary>
    internal struct Pc
    {
      public DRAROVEL_ParamsField _field ;
      public int _size ;
    }
  }
}
