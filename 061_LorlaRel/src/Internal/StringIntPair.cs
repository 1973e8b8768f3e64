/*
 * Pairs a text with an integer code, the reverse order of IntStringPair.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct StringIntPair
  {
    internal string  Text;
    internal int  Code;
  }
}
