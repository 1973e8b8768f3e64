/*
 * Decides once per process whether code runs in a designer or at run time, and caches the answer
 * in usageMode. Both public flags call IsDesigntimeN first. That method asks LicenseManager, then
 * checks the entry assembly name, the process name and the AppDomain manager, and on a design
 * match installs a design-time license context.
 */
using System;
using System.Security.Cryptography;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Reflection;

internal static class LicenseChecker
{
	static int usageMode; // 0 - unknown, 1 - rt, -1 - dt
	static void IsDesigntimeN()
	{
		if (usageMode == 0)
		{
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				// When LicenseManager already reports design time, the host checks are skipped and
				// the license context is left as it is.
				usageMode = -1;
				return;
			}
			else
			{
				// Run time is recorded before the host checks, so if they all fail or throw, 1
				// stays cached and they never run again.
				usageMode = 1;
			}
			bool DT = false;
			DT = IsDesignHostProcess();
			if (!DT)
			{
				try
				{
					DT = IsVSProcess();
				}
				catch
				{
				}
			}
			if (!DT)
			{
				try
				{
					DT = IsVSAppDomain();
				}
				catch
				{
				}
			}
			if (DT)
			{
				usageMode = -1;
				try
				{
					// Reached only for a detected design host, and a failure to swap the context
					// is ignored while the mode stays -1.
					LicenseManager.CurrentContext = new DesigntimeLicenseContext();
				}
				catch
				{
				}
			}
		}
	}
	internal static bool IsDesignHostProcess()
	{
		bool flag = false;
		// Prefers the entry assembly's full name and falls back to the main module's file name.
		// For example, a full name starting "XDesProc," and ending
		// "PublicKeyToken=b03f5f7f11d50a3a" matches the first test.
		string text = Assembly.GetEntryAssembly()?.FullName;
		if (text == null)
		{
			text = Process.GetCurrentProcess()?.MainModule?.ModuleName;
		}
		string text2 = text;
		if (!string.IsNullOrEmpty(text2))
		{
			flag = IsMatchingAssembly(text2, "XDesProc", "b03f5f7f11d50a3a") ||
				IsMatchingAssembly(text2, "WpfSurface", "b03f5f7f11d50a3a") ||
				IsMatchingAssembly(text2, "DesignToolsServer", "31bf3856ad364e35") ||
				IsMatchingAssembly(text2, "testhost", "b03f5f7f11d50a3a") ||
				IsMatchingAssembly(text2, "UserControlTestContainer", "b03f5f7f11d50a3a") ||
				"testhost.exe".Equals(text2);
		}
		return flag;
	}
	private static bool IsVSAppDomain()
	{
		bool result = false;
		try
		{
			// A null domain manager gives a null type name, which compares unequal, so the result
			// stays false.
			result = string.CompareOrdinal(AppDomain.CurrentDomain.DomainManager?.GetType().Name, "VsAppDomainManager") == 0;
		}
		catch
		{
		}
		return result;
	}
	private static bool IsVSProcess()
	{
		bool result = false;
		try
		{
			// Matches any process whose name contains "devenv" in any letter case.
			result = Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) > -1;
		}
		catch
		{
		}
		return result;
	}
	internal static bool IsRuntimeLicensed
	{
		get
		{
			IsDesigntimeN();
			return usageMode == 1;
		}
	}
	internal static bool IsDesigntimeLicensed
	{
		get
		{
			IsDesigntimeN();
			return usageMode == -1;
		}
	}
	internal static bool IsMatchingAssembly(string asmFullName, string name, string pktoken)
	{
		bool result = false;
		try
		{
			result = asmFullName.StartsWith(name, StringComparison.OrdinalIgnoreCase) && asmFullName.EndsWith(pktoken, StringComparison.OrdinalIgnoreCase);
		}
		catch
		{
		}
		return result;
	}
}
