/*
 * Decides whether the current call stack passes through an assembly allowed to skip a license
 * stack-trace check. A built-in list of name and key-token pairs is merged into one static
 * dictionary with the names given to instances of this attribute on the executing assembly.
 * IsCalledFromSkipAssembly fills and publishes that dictionary, then tests each stack frame's
 * assembly against every entry.
 */
#pragma warning disable 1591
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Diagnostics.Contracts;

#endregion

[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
internal sealed class LicenseStackTraceCheckSkipAssemblyAttribute : Attribute {
	private const string c_pubKeyTokenParam = "PublicKeyToken=";
	private const string c_pubKeyToken = c_pubKeyTokenParam + "327c3516b1b18457";
	private const string c_ugPubKeyToken = c_pubKeyTokenParam + "a5fa960294d899e7";

	/// <summary>
	/// Each entry is an assembly name and a public key token part joined by ';'.
	/// </summary>
	private static readonly List<string> _skipAssembliesTokens = new List<string>(){
		@"FarPoint.Win.Spread" + ";" + c_pubKeyToken,
		@"FarPoint.Win.Spread" + ";" + c_ugPubKeyToken,
		@"GrapeCity.Spreadsheet.WinForms" + ";" + c_pubKeyToken,
		@"GrapeCity.Spreadsheet.WinForms" + ";" + c_ugPubKeyToken,
		@"GrapeCity.Win.Spread" + ";" + c_pubKeyToken,
		@"GrapeCity.Win.Spread" + ";" + c_ugPubKeyToken,
		@"FarPoint.SpreadDesigner" + ";" + c_pubKeyToken,
		@"FarPoint.SpreadDesigner" + ";" + c_ugPubKeyToken
	};

	/// <summary>
	/// Stays null until CheckPermissions finds at least one attribute instance and a non-empty
	/// dictionary. While it is null, IsCalledFromSkipAssembly returns false and Init refills the
	/// built-ins on every call.
	/// </summary>
	private static IDictionary<string, bool> _directSkipParentAssemblies = null;

	private static readonly IDictionary<string, bool> _skipParentAssemblies = new Dictionary<string, bool>();
	private static IDictionary<string, bool> SkipParentAssemblies {
		get { return _skipParentAssemblies; }
	}

	/// <summary>
	/// Runs when CheckPermissions reads the attributes, after Init. Names given here are stored as
	/// false, overwrite a built-in entry with the same key, and are not matched against frames of
	/// the executing assembly.
	/// </summary>
	public LicenseStackTraceCheckSkipAssemblyAttribute(params string[] skipParentAssemblies) {
		foreach (var assemblyQName in skipParentAssemblies) {
			SkipParentAssemblies[assemblyQName] = false;
		}
	}

	/// <summary>
	/// Init must run before CheckPermissions so the built-ins are in the dictionary that gets
	/// published. Returns false when nothing is published, the executing assembly's name has no key
	/// token, or there are no frames.
	/// </summary>
	internal static bool IsCalledFromSkipAssembly() {
		Init();
		CheckPermissions();
		if (_directSkipParentAssemblies == null || _directSkipParentAssemblies.Count == 0)
			return false;

		string thisAssemblyQualifiedName = Assembly.GetExecutingAssembly().FullName;
		if (string.IsNullOrEmpty(thisAssemblyQualifiedName))
			return false;

		string thisAssemblyToken = GetAssemblyToken(thisAssemblyQualifiedName);
		if (string.IsNullOrEmpty(thisAssemblyToken))
			return false;

		System.Diagnostics.StackFrame[] stackFrames = new StackTrace().GetFrames();
		if (stackFrames == null || stackFrames.Length == 0)
			return false;

		return stackFrames.Any(stackFrame => IsParentAssemblieToken(stackFrame, thisAssemblyQualifiedName, thisAssemblyToken));
	}

	static void Init() {
        if (_directSkipParentAssemblies != null)
            return; //already inited

        foreach (var token in _skipAssembliesTokens)
			SkipParentAssemblies[token] = true;
	}
	static void CheckPermissions() {
        if (_directSkipParentAssemblies != null)
			return;	//assume everything is ok

		LicenseStackTraceCheckSkipAssemblyAttribute[] skipAttrs = null;
		try {
			var asm = Assembly.GetExecutingAssembly();
			// Reading the attributes constructs them, which adds their arguments to the shared
			// dictionary; a failure leaves the list unpublished.
			skipAttrs = asm.GetCustomAttributes(typeof(LicenseStackTraceCheckSkipAssemblyAttribute), false) as LicenseStackTraceCheckSkipAssemblyAttribute[];
		}
		catch {
			return;	//no attribute found
		}
		if (skipAttrs == null || skipAttrs.Length == 0)
			return;	//no attribute found

		if (SkipParentAssemblies.Count == 0)
			return;

		_directSkipParentAssemblies = SkipParentAssemblies;
	}

	static bool IsParentAssemblieToken(System.Diagnostics.StackFrame stackFrame, string thisAssemblyQualifiedName, string thisAssemblyToken) {
		string stackFrameAssemblyQualifiedName = GetStackFrameAssemblyQName(stackFrame);
		if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
			return false;

		string stackFrameAssemblyToken = GetAssemblyToken(stackFrameAssemblyQualifiedName);
		if (string.IsNullOrEmpty(stackFrameAssemblyToken))
			return false;

		bool isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName) && string.Equals(stackFrameAssemblyToken, thisAssemblyToken);
		return _directSkipParentAssemblies.Any(token => IsParentAssemblieToken(token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
	}

	static string GetStackFrameAssemblyQName(System.Diagnostics.StackFrame stackFrame) {
		try {
			MethodBase methodBase = stackFrame.GetMethod();
			if (methodBase == null)
				return null;

			// ReflectedType is null for module-level methods, which then count as having no
			// assembly.
			Type type = methodBase.ReflectedType;
			if (type == null)
				return null;

			Assembly assembly = type.Assembly;
			if (assembly == null)
				return null;

			return assembly.FullName;
		}
		catch { }

		return null;
	}
	static string GetAssemblyToken(string assemblyFullName) {
		int idx = assemblyFullName.LastIndexOf(c_pubKeyTokenParam, StringComparison.OrdinalIgnoreCase);
		if (idx == -1)
			return null;

		return assemblyFullName.Substring(idx);
	}
	static bool IsParentAssemblieToken(string parentToken, string stackFrameAssemblyQualifiedName, bool isThisAssembly, bool thisAssemblyCheckResult) {
		if (isThisAssembly && !thisAssemblyCheckResult)
			return false;

		string[] tokens = parentToken?.Split(';');
		if (tokens == null || tokens.Length == 0)
			return false;

		// Each ';'-separated part must occur after the end of the previous one, ignoring case. For
		// "Lib;PublicKeyToken=abc" against that name, "Lib" is found at 0, so the search resumes
		// at 3 and finds the token; pos stays non-negative and the entry matches.
		int pos = 0;
		foreach (string token in tokens) {
			pos = stackFrameAssemblyQualifiedName.IndexOf(token, pos, StringComparison.OrdinalIgnoreCase);
			if (pos == -1)
				break;
			pos += token.Length;
		}
		return pos >= 0;
	}
}
#pragma warning restore 1591
