/*
 * Holds a name and a code with two doubles; CompoundDefinition uses it as its secondary part.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct NamedValuePair
  {
    internal string  Name;
    internal int  Code;
    internal double  Value1;
    internal double  Value2;
  }
}
