/*
 * Attribute that pairs a name with a Default flag. AllowMultiple is true, so one element can carry
 * several instances, each with its own name and flag.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
	public sealed class LegacyNameAttribute : Attribute
	{
		private readonly string _LegacyName;
		private readonly bool _DefaultValue;

		/// <summary>
		/// Passes the name to the two-argument constructor with the flag set to false.
		/// </summary>
		public LegacyNameAttribute(string legacyName)
			: this(legacyName, false)
		{ }

		public LegacyNameAttribute(string legacyName, bool isDefaultValue)
		{
			_LegacyName = legacyName;
			_DefaultValue = isDefaultValue;
		}

		public bool Default
		{ get { return _DefaultValue; } }

		public string Name { get { return _LegacyName; } }
	}
}
