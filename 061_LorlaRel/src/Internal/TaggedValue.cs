/*
 * Pairs an xSQ kind with an untyped object; any value type stored there is boxed.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct TaggedValue
  {
    internal xSQ  Kind;
    internal object  Data;
  }
}
