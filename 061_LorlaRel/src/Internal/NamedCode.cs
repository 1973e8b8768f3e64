/*
 * Pairs a name with an integer code; ProjectionDefinition uses it for its projection field.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct NamedCode
  {
    internal string  Name;
    internal int  Code;
  }
}
