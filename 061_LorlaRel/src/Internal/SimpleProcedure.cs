/*
 * Parameterless callback that returns nothing.
 */
namespace Internal {
    internal delegate void SimpleProcedure() ;
} // namespace
