/*
 * Holds two integers followed by a single text string.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct TwoIntsText
  {
    internal int  Value1;
    internal int  Value2;
    internal string  Text;
  }
}
