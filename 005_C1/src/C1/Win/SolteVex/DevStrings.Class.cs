namespace C1.Win.SolteVex
{
	using System;
	using System.ComponentModel;
	using System.Resources;
	using System.Globalization;

	/// <summary>
	/// Localizable description attribute that uses the <see cref="DesignStrings"/> resources.
	/// </summary>
	[AttributeUsage((AttributeTargets.All))]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		/// <summary>
		/// Initialize of the C1Description.
		/// </summary>
		/// <param name="key">Name of specific keyword.</param>
		/// <param name="description">The C1Description.</param>
		public C1DescriptionAttribute(string key, string description)
            : base(typeof(DesignStrings), key, description)
		{
		}
	}

	/// <summary>
	/// Description of DesignStringsStrings
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal static class DesignStrings
	{
		/// <summary>
		/// Stays null until assigned from outside the class.
		/// </summary>
		private static ResourceManager _rm;
		private static CultureInfo _ci;

		/// <summary>
		/// ResourceManager of the specified CustomStringsClass.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				return _rm;
			}
			set
			{
				_rm = value;
			}
		}

		/// <summary>
		/// CultureInfo of the specified CustomStringsClass.
		/// </summary>
		public static CultureInfo UICulture
		{
			get
			{
				// The culture is fixed on first read, so later changes to the thread's UI culture
				// are not picked up here.
				if (_ci == null)
				{
					_ci = CultureInfo.CurrentUICulture;
				}
				return _ci;
			}
		}
	}
}
