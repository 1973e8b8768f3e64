// Stand-in: entry hooks that the protected build inserted beside the obfuscator's runtime calls
// (cc6.VTki, v4J.C3EQ, kQ2.HaEH, mbd.rbKt, UXQ.Whz0, wdr.Amo9, Lnx.NKhY, zt_c.HVdx: no arguments, no result). Their bodies are not in the tree; here they do nothing.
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

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class mbd
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void rbKt() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class UXQ
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void Whz0() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class wdr
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void Amo9() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class Lnx
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void NKhY() { }
    }

    /// <summary>
    /// Stand-in for a protection entry hook.
    /// </summary>
    public static class zt_c
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void HVdx() { }
    }
}
