/*
 * Bundles an integer code with six strings and three integers; the sixth string comes after the
 * integers.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct CodeTextRecord
  {
    internal int  Code;
    internal string  Text1;
    internal string  Text2;
    internal string  Text3;
    internal string  Text4;
    internal string  Text5;
    internal int  Value1;
    internal int  Value2;
    internal int  Value3;
    internal string  Text6;
  }
}
