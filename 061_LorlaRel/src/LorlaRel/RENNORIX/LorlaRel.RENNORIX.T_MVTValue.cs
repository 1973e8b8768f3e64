/*
 * Tagged value: VType gives the kind, and VValue holds the value as object, so value types stored
 * there are boxed.
 */
namespace LorlaRel.RENNORIX
{
    public struct T_MVTValue
    {
      public T_MVTValueType VType   ;
      public object VValue  ;
    }


}
