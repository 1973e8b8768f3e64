/*
 * Holds a name, an integer code and a double; CompoundDefinition uses it as its primary part.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct NamedValue
  {
    internal string  Name;
    internal int  Code;
    internal double  Value;
  }
}
