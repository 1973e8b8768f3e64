// Stand-in: hooks of the protected build's tamper/integrity runtime (ModuleRuntime.Bootstrap.Initialize,
// ModuleIntegrity.TokenCheck.Digest/Halt) that T_S57Metadata calls. Their bodies are not in the tree; no
// check is written here: Initialize does nothing, Digest computes nothing, Halt stops by raising.

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Stand-in for the start-up hook of the protected build's runtime.
  /// </summary>
  internal static class ModuleRuntime
  {
    /// <summary>Start-up hook.</summary>
    internal static class Bootstrap
    {
      /// <summary>Hook; does nothing here.</summary>
      internal static void Initialize() { }
    }
  }

  /// <summary>
  /// Stand-in for the token check of the protected build's runtime.
  /// </summary>
  internal static class ModuleIntegrity
  {
    /// <summary>Token check hooks.</summary>
    internal static class TokenCheck
    {
      /// <summary>Hook; computes nothing here (no digest is written).</summary>
      internal static string Digest(string _token, string _salt)
      {
        return string.Empty;
      }

      /// <summary>Stops the caller: raises, as the runtime that would halt is not in the tree.</summary>
      internal static void Halt()
      {
        throw new EGIS_Exception("the integrity runtime (ModuleIntegrity) is not available", "", 0);
      }
    }
  }
}
