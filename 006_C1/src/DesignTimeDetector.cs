#pragma warning disable 618,1591

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// Class for internal use only. Used to avoid license prompts in design-time scenarios in various hosts.
/// </summary>
internal static class DesignTimeDetector
{
  static int _dt;
  private static void InitDesigntime()
  {
    if (_dt == 0)
    {
      // If VS is in design-time, then initialize and skip license validation
      if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
      {
        _dt = -1;
        return;
      }

      _dt = 1;

      var dt = false;
      dt = IsDesignHost();

      // expensive heuristic checks last
      if (!dt)
      {
        try
        {
          dt = HasParentProcessModule();
        }
        catch
        {
        }
      }

      if (!dt)
      {
        try
        {
          dt = IsVsAppDomainManagerPresent();
        }
        catch
        {
          // don't bother checking appdomain manager. just give up.
        }
      }

      if (dt)
      {
        _dt = -1;
        // and fix the license context
        try
        {
          LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }
        catch
        {
        }
      }
    }
  }

  /// <summary>
  /// Determines if entry assembly is a certain host.
  /// </summary>
  /// <returns>Boolean value used to skip license initialization.</returns>
  internal static bool IsDesignHost()
  {
    bool rv = false;

    string entryAssemblyName = Assembly.GetEntryAssembly()?.FullName;
    if (entryAssemblyName == null)
    {
      entryAssemblyName = Process.GetCurrentProcess()?.MainModule?.ModuleName;
    }
    var exeName = entryAssemblyName;
    if (!string.IsNullOrEmpty(exeName))
    {
      rv = AssemblyNameMatches(exeName, "XDesProc", "b03f5f7f11d50a3a") ||
           AssemblyNameMatches(exeName, "WpfSurface", "b03f5f7f11d50a3a") ||
           AssemblyNameMatches(exeName, "DesignToolsServer", "31bf3856ad364e35") || // VS2015+ XAML designer
           AssemblyNameMatches(exeName, "testhost", "b03f5f7f11d50a3a") ||
           AssemblyNameMatches(exeName, "UserControlTestContainer", "b03f5f7f11d50a3a") ||
           "testhost.exe".Equals(exeName);
    }
    return rv;
  }

  /// <summary>
  /// Determines if VS appdomain manager is present.
  /// </summary>
  /// <returns>True if VsAppDomainManager is current appdomain manager.</returns>
  private static bool IsVsAppDomainManagerPresent()
  {
    bool rv = false;
    try
    {
      rv = string.CompareOrdinal(AppDomain.CurrentDomain.DomainManager?.GetType().Name, "VsAppDomainManager") == 0;
    }
    catch
    {
    }

    return rv;
  }

  /// <summary>
  /// Determines if the current process is Visual Studio.
  /// </summary>
  /// <returns>True if the current process name contains devenv.</returns>
  private static bool HasParentProcessModule()
  {
    bool devEnvPresent = false;
    try
    {
      devEnvPresent = Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) > -1;
    }
    catch
    {
    }
    return devEnvPresent;
  }

  /// <summary>
  /// Determines whether an assembly full name starts with a name and ends with a public key token.
  /// </summary>
  /// <param name="asmFullName">Name of the assembly to test against.</param>
  /// <param name="name">Name of the assembly to find in full name.</param>
  /// <param name="pktoken">Pk token of the assembly to find in full name.</param>
  /// <returns>True if match found.</returns>
  internal static bool AssemblyNameMatches(string asmFullName, string name, string pktoken)
  {
    bool result;
    try
    {
      result = asmFullName.StartsWith(name, StringComparison.OrdinalIgnoreCase) && asmFullName.EndsWith(pktoken, StringComparison.OrdinalIgnoreCase);
    }
    catch
    {
      return false;
    }
    return result;
  }

  /// <summary>
  /// Indicates that the application is running outside of a designer host.
  /// </summary>
  internal static bool IsRuntime
  {
    get
    {
      InitDesigntime();
      return _dt == 1;
    }
  }

  /// <summary>
  /// Indicates that license validation semantics should be skipped current app domain.
  /// </summary>
  internal static bool IsDesignerHost
  {
    get
    {
      InitDesigntime();
      return _dt == -1;
    }
  }
}
#pragma warning restore 1591
