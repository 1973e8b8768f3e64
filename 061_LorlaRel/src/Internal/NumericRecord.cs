/*
 * Groups sixteen numeric fields in declared order: three ints, four doubles, five floats, then
 * four more ints. Every field is zero in a default instance.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct NumericRecord
  {
    internal int     Int1;
    internal int     Int2;
    internal int     Int3;
    internal double  Double1;
    internal double  Double2;
    internal double  Double3;
    internal double  Double4;
    internal float   Float1;
    internal float   Float2;
    internal float   Float3;
    internal float   Float4;
    internal float   Float5;
    internal int     Int4;
    internal int     Int5;
    internal int     Int6;
    internal int     Int7;
  }
}
