// Stand-in: the obfuscator's runtime hooks that the protected LorlaRel build calls at the entry of
// constructors and methods. Their bodies are not in the tree and cannot be had; here they do nothing.
// They decode nothing and hold no licence logic (the kernel's licence check is its own code and stays).

namespace avEuQsNX65nYF5N6Zc
{
    /// <summary>
    /// Stand-in for the obfuscator's hook class: every hook returns at once.
    /// </summary>
    public static class gYLhPW0fJ2M3j1Vv8G
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void FACGm7FmnHB0Yv6ymi() { }
        /// <summary>Hook; does nothing here.</summary>
        public static void nM8McnhpMhHgW91JD3() { }
        /// <summary>Hook; does nothing here.</summary>
        public static void J9HqykjO3O3kTS04fa() { }
        /// <summary>Hook; does nothing here.</summary>
        public static void VT0LXwSZPKJ6joXXZh() { }
        /// <summary>Hook; does nothing here.</summary>
        public static void XApMPMxtGe1daYIVUd() { }
    }
}
