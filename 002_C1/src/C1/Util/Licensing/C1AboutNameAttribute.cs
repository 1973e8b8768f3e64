using System;

namespace C1.Util.Licensing
	{
	/// <summary>
	/// Associates an about name with a component.
	///</summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple=false)]
	sealed class C1AboutNameAttribute : Attribute
	{
		string _aboutName;
		/// <summary>
		/// Holds the name as given; a null name is kept as null.
		/// </summary>
		public C1AboutNameAttribute(string aboutName)
		{
			_aboutName = aboutName;
		}

		public string AboutName
		{
			get
			{
				return _aboutName;
			}
		}
	}
}
