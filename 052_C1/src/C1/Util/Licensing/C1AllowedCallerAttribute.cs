using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace C1.Util.Licensing
{
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
	internal sealed class C1AllowedCallerAttribute : Attribute
	{
		/// <summary>
		/// Attribute constructors run when GetCustomAttributes instantiates them, so each declared
		/// name lands in the shared static dictionary. False means the entry never matches a frame
		/// from this assembly itself.
		/// </summary>
		public C1AllowedCallerAttribute(params string[] asmNames)
		{
			foreach (string strAssembly in asmNames)
				AllowedAssemblies[strAssembly] = false;
		}

		private static IDictionary<string, bool> AllowedAssemblies
		{
			get { return _registeredAssemblies; }
		}

		internal static bool IsMatched()
		{
			// Order matters: the fixed entries go in first, so the count check in
			// InitAllowedAssemblies passes once any attribute is declared.
			InitPublickToken();
			InitAllowedAssemblies();

			// Assembly-Level Validation
			if (_allowedAssemblies == null || _allowedAssemblies.Count == 0)
				return false;

			// get current assembly FullName
			var currentAssemblyFullName = Assembly.GetExecutingAssembly().FullName;
			if (string.IsNullOrEmpty(currentAssemblyFullName))
				return false;

			// get the PublicKeyToken segment in the FullName of the current assembly
			var currentPublicKeyToken = GetPublicKeyTokenPiece(currentAssemblyFullName);
			if (string.IsNullOrEmpty(currentPublicKeyToken))
				return false;

			// The frames include this method, so this assembly always appears; the isCurrent flag
			// below keeps registered entries from matching it.
			var stackFrames = new StackTrace().GetFrames();
			if (stackFrames == null || stackFrames.Length == 0)
				return false;

			return Array.Exists(stackFrames, frame => IsMatched(frame, currentAssemblyFullName, currentPublicKeyToken));
		}

		private static void InitPublickToken()
		{
			// While no attribute is found, _allowedAssemblies stays null and both initialisers
			// rerun on every call. Re-adding the same keys is harmless.
			if (_allowedAssemblies != null)
				return;

			// add the fixed PublicKeyToken value to the allowed dict
			foreach (var name in _fixedPublicKeyToken)
				AllowedAssemblies[name] = true;
		}

		private static void InitAllowedAssemblies()
		{
			if (_allowedAssemblies != null)
				return;

			C1AllowedCallerAttribute[] attrs = null;
			try
			{
				// get the assembly attributes of the current assembly
				attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(C1AllowedCallerAttribute), false) as C1AllowedCallerAttribute[];
			}
			catch
			{
				// ignored
			}

			// Assembly-Level Validation
			if (attrs == null || attrs.Length == 0)
				return;

			// Assembly-Level Validation
			if (AllowedAssemblies.Count == 0)
				return;

			// Published only after validation, so a null value means "not yet usable" and
			// IsMatched returns false.
			_allowedAssemblies = AllowedAssemblies;
		}

		private static bool IsMatched(StackFrame frame, string currentAssemblyFullName, string currentPublicKeyToken)
		{
			var stFrameAsmFullName = GetAssemblyFullName(frame);
			if (string.IsNullOrEmpty(stFrameAsmFullName))
				return false;

			var stPublicKeyToken = GetPublicKeyTokenPiece(stFrameAsmFullName);
			if (string.IsNullOrEmpty(stPublicKeyToken))
				return false;

			// Both full name and token must be equal; a differently signed build with the same
			// name is not treated as current.
			var isCurrent = string.Equals(stFrameAsmFullName, currentAssemblyFullName)
			                && string.Equals(stPublicKeyToken, currentPublicKeyToken);

			// if match the key value in the dictionary, return true
			return _allowedAssemblies.Any(kvp => IsMatched(kvp.Key, stFrameAsmFullName, isCurrent, kvp.Value));
		}

		private static string GetAssemblyFullName(StackFrame frame)
		{
			try
			{
				var method = frame.GetMethod();
				if (method == null)
					return null;

				var type = method.ReflectedType;
				if (type == null)
					return null;

				var asm = type.Assembly;
				if (asm == null)
					return null;

				return asm.FullName;
			}
			catch
			{
				// ignored
			}

			return null;
		}

		/// <summary>
		/// Returns everything from the token onward, e.g. "PublicKeyToken=null" for an unsigned
		/// assembly, which is still non-empty and passes the checks.
		/// </summary>
		private static string GetPublicKeyTokenPiece(string asmFullName)
		{
			var tokenIdx = asmFullName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);
			return tokenIdx == -1 ? null : asmFullName.Substring(tokenIdx);
		}

		/// <summary>
		/// Only entries whose value is true can match a frame from this assembly; the fixed
		/// spreadsheet entries are true.
		/// </summary>
		private static bool IsMatched(string key, string stFrameAsmFullName, bool isCurrent, bool enableCurrent)
		{
			// if can not check current assemly, return false
			if (isCurrent && !enableCurrent)
				return false;

			var keys = key.Split(';');
			if (keys == null || keys.Length == 0)
				return false;

			var index = 0;
			// Each ';'-separated piece must occur in order and without overlap,
			// case-insensitively. For example,
			// "FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457" matches "FarPoint.Win.Spread,
			// Version=…, Culture=neutral, PublicKeyToken=327c3516b1b18457". An empty piece always
			// matches at the current position.
			foreach (var k in keys)
			{
				index = stFrameAsmFullName.IndexOf(k, index, StringComparison.OrdinalIgnoreCase);
				if (index == -1)
					break;

				index += k.Length;
			}

			return index >= 0;
		}


		#region Internal Data Fields
		/// <summary>
		/// The PublicKeyToken value that we have already known.
		/// There assemblies are commonly used and has a fixed PublicKeyToken value.
		/// </summary>
		private static readonly List<string> _fixedPublicKeyToken = new List<string>
		{
			"FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457",
			"FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7",
			"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457",
			"GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7",
			"GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457",
			"GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7",
			"FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457",
			"FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7"
		};

		/// <summary>
		/// The allowed caller assemblies.
		/// </summary>
		/// <example>
		/// Attribute can not declared the generic type.
		/// So the dictionary was declared here.
		/// </example>
		private static IDictionary<string, bool> _allowedAssemblies = null;

		private static readonly IDictionary<string, bool> _registeredAssemblies = new Dictionary<string, bool>();
		#endregion
	}
}
