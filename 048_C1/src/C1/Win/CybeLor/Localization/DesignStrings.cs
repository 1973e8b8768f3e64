/*
 * Each property getter hands StringsManager the getter's own method info plus a fallback text, and
 * gets back the display string used by the designer. The two attribute classes forward to shared
 * localization attribute types with typeof(DesignStrings) as the resource source, so descriptions
 * and categories resolve through the same class. The static resource manager and culture are
 * shared state for all of these lookups.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using C1.Win.Localization;

namespace C1.Win.CybeLor.Localization
{
	/// <summary>
	/// Passes typeof(DesignStrings) along with the key and default description, so the base
	/// attribute looks the text up against this class rather than its caller.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		public C1DescriptionAttribute(string key, string description)
			: base(typeof(DesignStrings), key, description)
		{
		}
	}

	/// <summary>
	/// Both constructors name DesignStrings as the resource source; the one-argument form gives
	/// only the category name, the other adds an explicit key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
	{
		public C1CategoryAttribute(string categoryName)
			: base(typeof(DesignStrings), categoryName)
		{
		}

		public C1CategoryAttribute(string key, string categoryName)
			: base(typeof(DesignStrings), key, categoryName)
		{
		}
	}

	/// <summary>
	/// Static string table for design-time labels; hidden from IntelliSense by the EditorBrowsable
	/// attribute.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		/// <summary>
		/// Stays null until an outside caller assigns it through the ResourceManager setter;
		/// nothing in this class creates one.
		/// </summary>
		private static ResourceManager resourceManager;
		private static CultureInfo uiCulture;

		public static ResourceManager ResourceManager
		{
			get { return resourceManager; }
			set { resourceManager = value; }
		}

		/// <summary>
		/// Read-only and filled on first read from CultureInfo.CurrentUICulture, then cached, so a
		/// later change to the thread's UI culture is not seen here.
		/// </summary>
		public static CultureInfo UICulture
		{
			get
			{
				if (uiCulture == null)
				{
					uiCulture = CultureInfo.CurrentUICulture;
				}
				return uiCulture;
			}
		}

		/// <summary>
		/// The default uses the file-dialog filter format of description and pattern pairs split by
		/// '|', here an XML entry and an all-files entry, so a translated value must keep that
		/// shape.
		/// </summary>
		public static string LayoutFiles
		{
			// MethodBase.GetCurrentMethod() here returns the property's get accessor, so renaming
			// the property changes what StringsManager receives.
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Layout files (*.xml)|*.xml|All files(*.*)|*.*"); }
		}

		public static string CustomStyle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Custom Style"); }
		}

		public static string ChooseDataSource
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose Data Source"); }
		}

		public static string Caption
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Caption"); }
		}

		public static string Appearance
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Appearance"); }
		}

		public static string VisualStyle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "VisualStyle"); }
		}

		public static string EnableAlternatingRows
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Alternating Rows"); }
		}

		public static string ColumnTasks
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Tasks"); }
		}

		public static string Designer
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Designer..."); }
		}

		public static string AboutCybeLor
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About CybeLor"); }
		}

		public static string SelectColumn
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Select Column"); }
		}

		public static string ColumnCaption
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Caption"); }
		}

		public static string DataField
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Field"); }
		}

		public static string Visible
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Visible"); }
		}

		public static string CaptionStyle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Caption Style"); }
		}

		public static string ColumnStyle
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Style"); }
		}

		public static string CybeLorTasks
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "CybeLor Tasks"); }
		}

		public static string AboutC1Combo
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About C1Combo"); }
		}

		public static string RetrieveFields
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Retrieve Fields"); }
		}

		public static string ClearFields
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Clear Fields"); }
		}

		public static string Design
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Design..."); }
		}

		public static string SaveLayout
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save layout..."); }
		}

		public static string LoadLayout
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load layout..."); }
		}

		public static string SplitCollectionEditor
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Split Collection Editor"); }
		}

		public static string AlphaChannel
		{
			get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Alpha channel"); }
		}
	}
}
