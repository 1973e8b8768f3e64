/*
 * Decides once per process whether the code runs under a designer or test host or at normal
 * runtime, and caches the answer in a static three-state field. The first read of
 * IsRuntimeLicensed or IsDesignTimeLicensed runs the probes in order: the license manager's usage
 * mode, the entry assembly or module name, the process name, and then the app-domain manager type.
 * The first match selects design time. Exceptions inside the process-name and domain-manager
 * probes are caught and count as no match.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Reflection;

internal static class LicenseChecker
{
    /// <summary>
    /// 0 means not yet decided, 1 means runtime, -1 means design time.
    /// </summary>
    private static int sDesignMode = 0;
    private static void EnsureDesignMode()
    {
        if (sDesignMode == 0)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                sDesignMode = -1;
                return;
            }
            // Runtime is recorded before the probes run; the first detected host flips the value
            // to -1.
            sDesignMode = 1;
            bool isXdesMode = false;
            // Check if entry assembly is a known designer or test host
            isXdesMode = IsDesignerProcess();

            // Check if process name contains devenv (visual studio)
            if (!isXdesMode)
                try
                {
                    isXdesMode = CheckIfIsDevEnv();
                }
                catch { }

            // Check for visual studio appdomain manager
            if (!isXdesMode)
                try
                {
                    isXdesMode = CheckIfVsAppDomainManagerIsLoaded();
                }
                catch { }

            // A detected host also switches the license manager to a design-time context. A
            // failure to set it is ignored, and the mode stays design time.
            if (isXdesMode)
            {
                sDesignMode = -1;
                try
                {
                    LicenseManager.CurrentContext = new DesigntimeLicenseContext();
                }
                catch { }
            }
        }
    }

    internal static bool IsDesignerProcess()
    {
        bool isXdesModeLocal = false;

        // Full assembly names end in a public key token, which AssemblyNameMatches checks. A
        // module name from the fallback, such as "XDesProc.exe", cannot end in a token, so in that
        // case only the exact "testhost.exe" test can match.
        string exeName = Assembly.GetEntryAssembly()?.FullName;

        if(exeName == null)
        {
            exeName = Process.GetCurrentProcess()?.MainModule?.ModuleName;
        }

        string asmFullName = exeName;

        if (!string.IsNullOrEmpty(asmFullName))
        {
            // Check for ms wpf designtime exes
            isXdesModeLocal = LicenseChecker.AssemblyNameMatches(asmFullName, "XDesProc", "b03f5f7f11d50a3a") ||
                LicenseChecker.AssemblyNameMatches(asmFullName, "WpfSurface", "b03f5f7f11d50a3a") ||
            // Check for designer tools server process
                LicenseChecker.AssemblyNameMatches(asmFullName, "DesignToolsServer", "31bf3856ad364e35") ||
            // Check for test host
                       LicenseChecker.AssemblyNameMatches(asmFullName, "testhost", "b03f5f7f11d50a3a") ||
                       // Check for visual studio user controls testing panel
                       LicenseChecker.AssemblyNameMatches(asmFullName, "UserControlTestContainer", "b03f5f7f11d50a3a") ||
                       // Check for test host exe
                        "testhost.exe".Equals(asmFullName);
        }
        return isXdesModeLocal;
    }

    static bool CheckIfVsAppDomainManagerIsLoaded()
    {
        bool rv = false;
        try
        {
            rv = String.CompareOrdinal(AppDomain.CurrentDomain.DomainManager?.GetType().Name, "VsAppDomainManager") == 0;
        }
        catch { }
        return rv;
    }

    static bool CheckIfIsDevEnv()
    {
        bool rv = false;
        try
        {
            rv = Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) > -1;
        }
        catch { }
        return rv;
    }

    internal static bool IsRuntimeLicensed { get { EnsureDesignMode(); return sDesignMode == 1; } }
    internal static bool IsDesignTimeLicensed { get { EnsureDesignMode(); return sDesignMode == -1; } }

    /// <summary>
    /// Case-insensitive prefix test on the simple name plus a suffix test on the token. Any
    /// exception, such as one from a null name, gives false.
    /// </summary>
    internal static bool AssemblyNameMatches(string asmFullName, string name, string pktoken)
    {
        bool rv = false;
        try
        {
            rv = asmFullName.StartsWith(name, StringComparison.OrdinalIgnoreCase) && asmFullName.EndsWith(pktoken, StringComparison.OrdinalIgnoreCase);
        }
        catch { }
        return rv;
    }
}
