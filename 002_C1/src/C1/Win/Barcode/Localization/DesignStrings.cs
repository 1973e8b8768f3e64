using System;
using System.Globalization;
using System.ComponentModel;
using System.Resources;
using C1.Win.Localization;
using System.Reflection;

namespace C1.Win.BarCode.Localization
{
	#region Generated C1 Localization attributes

	/// <summary>
	/// Overrides the DescriptionAttribute attribute and gets the description from <see cref="StringsManager"/>.
	/// This class cannot be inherited.
	/// </summary>
	[AttributeUsage(AttributeTargets.All), EditorBrowsable(EditorBrowsableState.Never)]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="C1DescriptionAttribute"/> class.
		/// </summary>
		/// <param name="key">The key of what is going to be localized.</param>
		/// <param name="description">The description.</param>
		public C1DescriptionAttribute(string key, string description)
			: base(typeof(DesignStrings), key, description)
		{
		}
	}

	/// <summary>
	/// Overrides the CategoryAttribute and uses <see cref="StringsManager"/> to localize the value.
	/// This class cannot be inherited.
	/// </summary>
	[AttributeUsage(AttributeTargets.All), EditorBrowsable(EditorBrowsableState.Never)]
	internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
	{
		/// <summary>
		/// Overrides the CategoryAttribute and uses <see cref="StringsManager"/> to localize the value.
		/// This class cannot be inherited.
		/// </summary>
		/// <param name="categoryName">The name of the category.</param>
		public C1CategoryAttribute(string categoryName)
			: base(typeof(DesignStrings), categoryName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1CategoryAttribute"/> class.
		/// </summary>
		/// <param name="key">The key of what is going to be localized.</param>
		/// <param name="categoryName">The string to look for in the resources.</param>
		public C1CategoryAttribute(string key, string categoryName)
			: base(typeof(DesignStrings), key, categoryName)
		{
		}
	}

	#endregion

	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		/// <summary>
		/// Null until a host assigns it; the getter never creates one.
		/// </summary>
		private static ResourceManager resourceManager;
		/// <summary>
		/// Captured lazily on first read of UICulture, then kept even if the thread's culture
		/// changes later.
		/// </summary>
		private static CultureInfo resourceCulture;

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get { return resourceManager; }
			set { resourceManager = value; }
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		public static CultureInfo UICulture
		{
			// The first caller's culture wins: later changes to CurrentUICulture are not seen once
			// this field is set.
			get { if (resourceCulture == null) resourceCulture = CultureInfo.CurrentUICulture; return resourceCulture; }
		}

		/// <summary>
		///   Looks up a localized string similar to Code Type.
		/// </summary>
		public static string CodeType
		{
			// The current property's method is passed as the lookup key; the literal is the
			// fallback text when no localized value exists.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Code Type"); }
		}

		/// <summary>
		///   Looks up a localized string similar to The type of encoding to use when generating the barcode image..
		/// </summary>
		public static string CodeTypeDescription
		{
			// Same pattern as CodeType: the getter method identifies the resource, the literal is
			// the default.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The type of encoding to use when generating the barcode image."); }
		}

		/// <summary>
		///   Looks up a localized string similar to Text.
		/// </summary>
		public static string Text
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text"); }
		}

		/// <summary>
		///   Looks up a localized string similar to The value that is encoded as a barcode image..
		/// </summary>
		public static string TextDescription
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value that is encoded as a barcode image."); }
		}

		/// <summary>
		///   Looks up a localized string similar to About C1BarCode.
		/// </summary>
		public static string AboutBarCode
		{
			// Used as the caption of both the designer verb and the smart-tag About item.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About C1BarCode"); }
		}
	}
}
