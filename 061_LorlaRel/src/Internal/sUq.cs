/*
 * Declares FloatTransform, a delegate that maps one float to another float.
 */
namespace Internal
{
    internal delegate float FloatTransform(float _val);
}
