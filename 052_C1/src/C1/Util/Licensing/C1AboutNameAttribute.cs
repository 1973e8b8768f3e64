namespace C1.Util.Licensing
{
	using System;

	/// <summary>
	/// Specifies the name of the product assembly, which is used in validating
	/// the runtime license.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All, Inherited=false)]
	internal sealed class C1AboutNameAttribute : System.Attribute
	{
		private string _aboutName;

		/// <summary>
		/// The name is stored as given; null is accepted.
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
