/*
 * Holds two strings named First and Second, both null by default.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct StringPair
  {
    internal string  First;
    internal string  Second;
  }
}
