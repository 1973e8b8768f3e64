/*
 * Decides once per process whether code runs at design time or at runtime, and caches the answer
 * in _isDesigntime. The license manager's own usage mode is checked first. Otherwise, the entry
 * assembly or process name and the app domain manager are checked against known designer and test
 * hosts. When one of these checks matches, the license manager's current context becomes a
 * design-time context for later license requests.
 */
using System;
using System.Reflection;

internal static class LicenseMode
{
    static int _isDesigntime;
    /// <summary>
    /// Initialize the _isDesigntime
    /// 0 -> not checked
    /// 1 -> runtime
    /// -1 -> design time
    /// </summary>
    static void InitDesigntime()
    {
        if (_isDesigntime != 0)
        {
            return;
        }
        else if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
        {
            _isDesigntime = -1;
            return;
        }
        else
        {
            // Set to runtime before the host checks run, so a query made meanwhile sees runtime; a
            // match below changes it to design time.
            _isDesigntime = 1;
        }

        bool isDesign = false;
        isDesign = IsDesignTimeHost();

        if (!isDesign)
        {
            // Each host check swallows its own exceptions and counts them as no match.
            try
            {
                isDesign = IsXDesProcess();
            }
            catch { }
        }

        if (!isDesign)
        {
            try
            {
                isDesign = IsVS2010();
            }
            catch
            {
            }
        }

        if (isDesign)
        {
            _isDesigntime = -1;
            try
            {
                System.ComponentModel.LicenseManager.CurrentContext = new System.ComponentModel.Design.DesigntimeLicenseContext();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// True when the name starts with the host name and ends with the token, both ignoring case; a
    /// null name raises, which is caught and gives false.
    /// </summary>
    internal static bool MatchesHost(string asmFullName, string name, string pktoken)
    {
        bool result = false;
        try
        {
            result = asmFullName.StartsWith(name, StringComparison.OrdinalIgnoreCase)
                     && asmFullName.EndsWith(pktoken, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
        }
        return result;
    }

    internal static bool IsDesignTimeHost()
    {
        bool result = false;
        // Uses the entry assembly's full name, or the main module name when there is no entry
        // assembly; an empty result means no match.
        string mainModule = System.Reflection.Assembly.GetEntryAssembly()?.FullName ?? System.Diagnostics.Process.GetCurrentProcess()?.MainModule?.ModuleName;
        if (!string.IsNullOrEmpty(mainModule))
        {
            // The plain "testhost.exe" comparison catches a bare module name that carries no
            // assembly details.
            result = MatchesHost(mainModule, "XDesProc", "b03f5f7f11d50a3a")
                     || MatchesHost(mainModule, "WpfSurface", "b03f5f7f11d50a3a")
                     || MatchesHost(mainModule, "DesignToolsServer", "31bf3856ad364e35")
                     || MatchesHost(mainModule, "testhost", "b03f5f7f11d50a3a")
                     || MatchesHost(mainModule, "UserControlTestContainer", "b03f5f7f11d50a3a")
                     || "testhost.exe".Equals(mainModule);

        }
        return result;
    }

    private static bool IsVS2010()
    {
        bool result = false;
        try
        {
            // Matches when the app domain manager's type is named VsAppDomainManager.
            result = string.CompareOrdinal(AppDomain.CurrentDomain.DomainManager?.GetType().Name, "VsAppDomainManager") == 0;
        }
        catch
        {
        }
        return result;
    }

    private static bool IsXDesProcess()
    {
        bool result = false;
        try
        {
            // Matches any process whose name contains "devenv", ignoring case.
            result = System.Diagnostics.Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) > -1;
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Both properties run the one-time check first, and that check always leaves a nonzero value,
    /// so they never see the unchecked state.
    /// </summary>
    internal static bool IsRuntime
    {
        get
        {
            InitDesigntime();
            return _isDesigntime == 1;
        }
    }

    internal static bool IsDesignTime
    {
        get
        {
            InitDesigntime();
            return _isDesigntime == -1;
        }
    }
}
