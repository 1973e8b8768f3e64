// Stand-in: entry hooks that the protected build inserted at the start of the pixel-filter
// constructors and of the pixel enumerator's LINQ factory (__Global.IncGC,
// Internal.TypesConverter.Init, Internal.Startup.Ensure: no arguments, no result), like the
// hooks in src/Internal/ProtectionHooks.cs. Their bodies are not in the tree; here they do nothing.
// They are not the licence check: DRAROVEL_LicenseManager stays in force.

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Stand-in for a protection entry hook.
  /// </summary>
  internal static class TypesConverter
  {
    /// <summary>Hook; does nothing here.</summary>
    internal static void Init() { }
  }

  /// <summary>
  ///   Stand-in for a protection entry hook.
  /// </summary>
  internal static class Startup
  {
    /// <summary>Hook; does nothing here.</summary>
    internal static void Ensure() { }
  }
}

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>Stand-in for a protection entry hook; does nothing here.</summary>
    internal static void IncGC() { }
  }
}
