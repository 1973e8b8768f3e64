/*
 * Function that takes an object array and a count and returns an object.
 */
namespace Internal {
    internal delegate object ObjectFunction ( object[] _arg, int _count ) ;
} // namespace
