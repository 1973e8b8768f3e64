// Stand-in: a second hook class of the obfuscator's runtime, called at the entry of constructors
// of the protected build like avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G (stubs/ObfuscatorRuntime).
// Its bodies are not in the tree; here the hooks do nothing. They decode nothing and hold no
// licence logic.

namespace NwqNBxiFuQJDlWTAga
{
    /// <summary>
    /// Stand-in for the obfuscator's hook class: every hook returns at once.
    /// </summary>
    public static class BIBNCcqC5BkmXE4AJi
    {
        /// <summary>Hook; does nothing here.</summary>
        public static void BcbMdH60m6fr52dc9I() { }
        /// <summary>Hook; does nothing here.</summary>
        public static void d2ZykOUE5VSCGYjDFD() { }
    }
}
