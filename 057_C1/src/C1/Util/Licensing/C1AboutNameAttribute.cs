/*
 * An attribute that stores one name string, given at construction and exposed read-only, on any
 * target.
 */
using System;

namespace C1.Util.Licensing
{
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	internal sealed class C1AboutNameAttribute : Attribute
	{
		private string _aboutName;

		public C1AboutNameAttribute(String aboutName)
		{
			_aboutName = aboutName;
		}
		public string AboutName 
		{
			get { return _aboutName; }
		}
	}
}
