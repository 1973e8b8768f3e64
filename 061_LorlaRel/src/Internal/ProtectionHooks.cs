// Stand-in: entry hooks that the protected build inserted beside the obfuscator's runtime calls
// (cc6.VTki, v4J.C3EQ, kQ2.HaEH: no arguments, no result). Their bodies are not in the tree; here they do nothing.
// They are not the licence check: DRAROVEL_LicenseManager stays in force.

namespace Internal
{
    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class cc6
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void VTki() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class v4J
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void C3EQ() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class kQ2
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void HaEH() { }
    }
}
