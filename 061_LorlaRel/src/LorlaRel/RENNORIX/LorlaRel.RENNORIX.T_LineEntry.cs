/*
 * Value type that groups an sbyte tp with four float fields, secant and angle among them.
 */
namespace LorlaRel.RENNORIX
{
    public struct T_LineEntry
    {
      public sbyte tp    ;
      public float w     ;
      public float w2    ;
      public float secant;
      public float angle ;
    }
}
