/*
 * Delegate that maps one float value to another float value.
 */
#pragma warning disable 1591

namespace Internal
{
  internal delegate float FloatTransform(
    float _val
  );
}
