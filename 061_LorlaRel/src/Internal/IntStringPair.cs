/*
 * Pairs an integer code with a text, in the reverse order of StringIntPair.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntStringPair
  {
    internal int  Code;
    internal string  Text;
  }
}
