namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Set-up of the WinForms platform for kernel objects (written from the SDTS readers' use).
    /// </summary>
    public static class GisWindowsFormsUtils
    {
        /// <summary>
        /// Registers the platform's font factory unless one is registered already.
        /// </summary>
        public static void Initialize()
        {
            if (__Global.FontHelper == null)
                new global::Internal.FontFactoryRegistration();
        }
    }

    /// <summary>
    /// Global set-up of the kernel (written from the SDTS readers' use).
    /// </summary>
    public static class RENNORIXUtils
    {
        /// <summary>
        /// The kernel's shared objects (proxy settings, code page, lists) are made on first use,
        /// so there is nothing more to set up here.
        /// </summary>
        public static void GlobalInitialize()
        {
        }
    }
}
