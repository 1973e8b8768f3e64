namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Start-up hook that the interpolators' constructors call (VALUE_LIST.Startup); lost from
    ///   the tree. Like the kernel's other start-up hooks (Internal.Initializer) it does nothing here.
    /// </summary>
    internal static class VALUE_LIST
    {
        /// <summary>
        ///   Start-up hook; lost, does nothing here.
        /// </summary>
        internal static void Startup()
        {
        }
    }
}
