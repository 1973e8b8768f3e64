/*
 * Decides whether any assembly on the current call stack is exempt. An entry is a set of
 * semicolon-separated fragments matched in order against assembly full names. Built-in entries are
 * stored as known (true), and entries declared through this attribute are stored as not known
 * (false), all in one shared static dictionary. IsExempt fills and activates that table once, and
 * activation needs at least one ExemptAssemblyAttribute on this assembly. It then tests each stack
 * frame's assembly, and frames from this assembly itself can match only known entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
internal sealed class ExemptAssemblyAttribute : System.Attribute
{
	/// <summary>
	/// Each built-in entry pairs an assembly name fragment with a public key token fragment.
	/// </summary>
	private static readonly List<string> KnownExemptTokens = new List<string>
	{
		"FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457",
		"FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7",
		"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457",
		"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7",
		"GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457",
		"GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7",

		"FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457",
		"FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7",
	};

	/// <summary>
	/// Stays null until activation succeeds, and then refers to the same dictionary as
	/// registeredTokens.
	/// </summary>
	private static IDictionary<string, bool> activeTokens = null;
	private static readonly IDictionary<string, bool> registeredTokens = new Dictionary<string, bool>();

	/// <summary>
	/// Runs when GetCustomAttributes in ActivateTokens creates the attributes, which is after
	/// RegisterKnownTokens, so a declared token equal to a built-in one is overwritten to false.
	/// </summary>
	public ExemptAssemblyAttribute(params string[] tokens)
	{
		foreach (var token in tokens)
		{
			Tokens[token] = false;
		}
	}

	private static IDictionary<string, bool> Tokens
	{
		get { return registeredTokens; }
	}

	internal static bool IsExempt()
	{
		RegisterKnownTokens();
		ActivateTokens();
		if ((activeTokens == null) || (activeTokens.Count == 0)) return false;

		var thisAssemblyQualifiedName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
		if (string.IsNullOrEmpty(thisAssemblyQualifiedName)) return false;

		var thisAssemblyToken = GetPublicKeyToken(thisAssemblyQualifiedName);
		if (string.IsNullOrEmpty(thisAssemblyToken)) return false;

		var stackTrace = new StackTrace();
		var stackFrames = stackTrace.GetFrames();
		if ((stackFrames == null) || (stackFrames.Length == 0)) return false;

		return stackFrames.Any(stackFrame => IsFrameExempt(stackFrame, thisAssemblyQualifiedName, thisAssemblyToken));
	}

	private static void RegisterKnownTokens()
	{
		// Before activation this re-runs on every call, which is harmless since it only re-assigns
		// true.
		if (activeTokens != null) return;

		foreach (var token in KnownExemptTokens)
		{
			Tokens[token] = true;
		}
	}

	private static void ActivateTokens()
	{
		if (activeTokens != null) return;

		ExemptAssemblyAttribute[] attributes = null;

		try
		{
			attributes = System.Reflection.Assembly.GetExecutingAssembly()
				.GetCustomAttributes(typeof(ExemptAssemblyAttribute), false) as ExemptAssemblyAttribute[];
		}
		catch { }

		// Without any attribute activeTokens stays null, so IsExempt returns false and the lookup
		// is retried on the next call.
		if ((attributes == null) || (attributes.Length == 0)) return;

		var tokens = Tokens;
		if (tokens.Count == 0) return;

		activeTokens = tokens;
	}

	private static bool IsFrameExempt(System.Diagnostics.StackFrame frame, string thisAssemblyName, string thisAssemblyToken)
	{
		var stackFrameAssemblyQualifiedName = GetAssemblyName(frame);
		if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName)) return false;

		var stackFrameToken = GetPublicKeyToken(stackFrameAssemblyQualifiedName);
		if (string.IsNullOrEmpty(stackFrameToken)) return false;

		// A frame counts as this assembly only when its full name matches exactly.
		var isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyName) &&
			string.Equals(stackFrameToken, thisAssemblyToken);

		return activeTokens.Any(token => 
			MatchesToken(token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
	}

	private static string GetAssemblyName(System.Diagnostics.StackFrame stackFrame)
	{
		try
		{
			var method = stackFrame.GetMethod();
			if (method == null) return null;

			var declaringType = method.ReflectedType;
			if (declaringType == null) return null;

			var assembly = declaringType.Assembly;
			if (assembly == null) return null;

			return assembly.FullName;
		}
		catch { }
		return null;
	}

	/// <summary>
	/// Returns the tail from the last "PublicKeyToken=" onward, marker included; for "Lib,
	/// Culture=neutral, PublicKeyToken=x" that is "PublicKeyToken=x". Returns null when the marker
	/// is absent.
	/// </summary>
	private static string GetPublicKeyToken(string assemblyQualifiedName)
	{
		var publicKeyTokenIndex = assemblyQualifiedName.LastIndexOf(
			"PublicKeyToken=", StringComparison.OrdinalIgnoreCase);

		if (publicKeyTokenIndex == -1) return null;

		return assemblyQualifiedName.Substring(publicKeyTokenIndex);
	}

	/// <summary>
	/// Each fragment must occur, case-insensitively, after the end of the previous match. Example:
	/// "Lib;PublicKeyToken=x" against "Lib, Culture=neutral, PublicKeyToken=x" finds "Lib" at 0,
	/// continues from 3, and finds the token later, so it matches; the fragments in reverse order
	/// would fail.
	/// </summary>
	private static bool MatchesToken(string exemptToken, string assemblyQualifiedName, bool isThisAssembly, bool isKnownToken)
	{
		// Declared (not known) entries never exempt frames from this assembly itself.
		if (isThisAssembly && !isKnownToken) return false;

		var tokens = exemptToken?.Split(';');
		if ((tokens == null) || (tokens.Length == 0)) return false;

		int i = 0;
		foreach (var token in tokens)
		{
			i = assemblyQualifiedName.IndexOf(token, i, StringComparison.OrdinalIgnoreCase);
			if (i == -1) break;

			i += token.Length;
		}
		return (i >= 0);
	}
}
