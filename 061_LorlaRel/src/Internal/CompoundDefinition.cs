/*
 * Combines a name and code with a dur reference, a NamedValue, a NamedValuePair and an
 * AuthorityDef.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct CompoundDefinition
  {
    internal string  Name;
    internal int  Code;
    internal dur  Reference;
    internal NamedValue  Primary;
    internal NamedValuePair  Secondary;
    internal AuthorityDef  Authority;
  }
}
