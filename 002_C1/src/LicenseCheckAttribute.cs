/*
 * Decides whether this assembly is running under another assembly named by a token. Assembly-level
 * attributes register their tokens with the value false, and the built-in list registers with
 * true. The first successful IsCurrentAssemblyAuthorized call stores the shared registry as
 * activeTokens, and once set it is not rebuilt. The check then walks the current call stack and
 * reports true if any frame's assembly matches a token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

/// <summary>
/// Assembly custom attribute that contains a collection of tokens for conflicting components and controls.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
sealed class LicenseCheckAttribute : Attribute
{
	/// <summary>
	/// Each entry has the form name;PublicKeyToken=value and is registered as true, so MatchesToken
	/// does not skip frames of this assembly for it.
	/// </summary>
	static readonly List<string> knownTokens = new List<string>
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
	/// Stays null until LoadActiveTokens finds attributes and a non-empty registry; it then refers
	/// to the same dictionary as registeredTokens.
	/// </summary>
	static IDictionary<string, bool> activeTokens;

	static readonly IDictionary<string, bool> registeredTokens = new Dictionary<string, bool>();

	/// <summary>
	/// Runs when GetCustomAttributes instantiates the attribute, registering each token as false; a
	/// duplicate token overwrites the earlier value.
	/// </summary>
	public LicenseCheckAttribute(params string[] tokens)
	{
		foreach (string token in tokens)
		{
			Tokens[token] = false;
		}
	}

	static IDictionary<string, bool> Tokens
	{
		get { return registeredTokens; }
	}

	internal static bool IsCurrentAssemblyAuthorized()
	{
		// Known tokens are added before the attributes are instantiated, so a token listed in both
		// places ends up false.
		AddKnownTokens();

		LoadActiveTokens();

		if (activeTokens == null || activeTokens.Count == 0)
		{
			return false;
		}

		string thisAssemblyQualifiedName = Assembly.GetExecutingAssembly().FullName;
		if (string.IsNullOrEmpty(thisAssemblyQualifiedName))
		{
			return false;
		}

		string thisAssemblyToken = GetPublicKeyToken(thisAssemblyQualifiedName);
		if (string.IsNullOrEmpty(thisAssemblyToken))
		{
			return false;
		}

		StackFrame[] stackFrames = new StackTrace().GetFrames();
		if (stackFrames == null || stackFrames.Length == 0)
		{
			return false;
		}

		// Returns true as soon as any single frame matches.
		return stackFrames.Any(stackFrame => IsConflictingFrame(stackFrame, thisAssemblyQualifiedName, thisAssemblyToken));
	}

	static void AddKnownTokens()
	{
		if (activeTokens != null)
		{
			return;
		}

		foreach (string token in knownTokens)
		{
			Tokens[token] = true;
		}
	}

	static void LoadActiveTokens()
	{
		if (activeTokens != null)
		{
			return;
		}

		LicenseCheckAttribute[] ourAttributes = null;

		try
		{
			// An exception while reading the attributes is swallowed and treated as having none.
			ourAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(LicenseCheckAttribute), false) as LicenseCheckAttribute[];
		}
		catch
		{ }

		if (ourAttributes == null || ourAttributes.Length == 0)
		{
			return;
		}

		if (Tokens.Count == 0)
		{
			return;
		}

		activeTokens = Tokens;
	}

	static bool IsConflictingFrame(StackFrame frame, string thisAssemblyQualifiedName, string thisAssemblyToken)
	{
		string stackFrameAssemblyQualifiedName = GetAssemblyName(frame);
		if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
		{
			return false;
		}

		string stackFrameAssemblyToken = GetPublicKeyToken(stackFrameAssemblyQualifiedName);
		if (string.IsNullOrEmpty(stackFrameAssemblyToken))
		{
			return false;
		}

		bool isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName)
							  && string.Equals(stackFrameAssemblyToken, thisAssemblyToken);

		return activeTokens.Any(
			token => MatchesToken(
				token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
	}

	static string GetAssemblyName(StackFrame frame)
	{
		try
		{
			MethodBase methodBase = frame.GetMethod();
			if (methodBase == null)
			{
				return null;
			}

			Type type = methodBase.ReflectedType;
			if (type == null)
			{
				return null;
			}

			Assembly assembly = type.Assembly;
			if (assembly == null)
			{
				return null;
			}

			return assembly.FullName;
		}
		catch
		{ }

		return null;
	}

	static string GetPublicKeyToken(string assemblyName)
	{
		int startIndex = assemblyName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);
		if (startIndex == -1)
		{
			return null;
		}

		return assemblyName.Substring(startIndex);
	}

	static bool MatchesToken(string combination, string assemblyQualifiedName, bool isThisAssembly, bool isPure)
	{
		// Tokens registered as false never match frames belonging to this same assembly.
		if (isThisAssembly && !isPure)
		{
			return false;
		}

		string[] parts = combination?.Split(';');
		if (parts == null || parts.Length == 0)
		{
			return false;
		}

		int index = 0;
		foreach (string part in parts)
		{
			index = assemblyQualifiedName.IndexOf(part, index, StringComparison.OrdinalIgnoreCase);
			if (index == -1)
			{
				break;
			}

			index += part.Length;
		}

		// The index is -1 only when some part was not found.
		return index >= 0;
	}
}
