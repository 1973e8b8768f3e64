using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.Localization;

namespace C1.Win.GaldaTia.Localization
{
	/// <summary>
	/// Hidden from IntelliSense; these texts belong to the designer surface, not to user code.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		/// <summary>
		/// Settable so another resource source can be plugged in; starts out null.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				return resourceMan;
			}
			set
			{
				resourceMan = value;
			}
		}

		/// <summary>
		/// Captures CurrentUICulture on first read and keeps it for later reads, even if the thread
		/// culture changes afterwards.
		/// </summary>
		public static System.Globalization.CultureInfo UICulture
		{
			get
			{
				if (_culture == null)
				{
					_culture = System.Globalization.CultureInfo.CurrentUICulture;
				}
				return _culture;
			}
		}

		/// <summary>
		/// Fills a ComboBox or ListBox from a '|'-delimited string, replacing existing items. Null
		/// content changes nothing, and other control types are ignored. "A|B|" yields three items,
		/// the last one empty.
		/// </summary>
		internal static void FillListItems(Control ctl, string content)
		{
			if (content == null) return;
			ComboBox cmb = ctl as ComboBox;
			if (cmb != null)
			{
				cmb.Items.Clear();
				// Split keeps empty entries, so adjacent or trailing delimiters produce blank
				// items.
				string[] items = content.Split('|');
				foreach (string s in items)
					cmb.Items.Add(s);
				return;
			}
			ListBox lst = ctl as ListBox;
			if (lst != null)
			{
				lst.Items.Clear();
				string[] items = content.Split('|');
				foreach (string s in items)
					lst.Items.Add(s);
				return;
			}
		}
#region "Resources"
		#region Functions
		private static System.Resources.ResourceManager resourceMan;
		#endregion
		#region Variables
		private static System.Globalization.CultureInfo _culture;
		#endregion
		#region Properties
		/// <summary>
		/// Each property passes its own accessor through MethodBase.GetCurrentMethod to
		/// StringsManager, with the English text as the fallback; renaming a property changes what
		/// is looked up.
		/// </summary>
		public static string ReplaceExistingColumnLayout
		{
			// Returns the string 'Replace existing column layout?', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Replace existing column layout?");
			}
		}
		public static string InvalidColumnOffset
		{
			// Returns the string 'Invalid Column Offset', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid Column Offset");
			}
		}
		public static string ChooseDataSource
		{
			// Returns the string 'Choose Data Source', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose Data Source");
			}
		}
		public static string DataLayout
		{
			// Returns the string 'Data Layout', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Layout");
			}
		}
		public static string LinesPerRow
		{
			// Returns the string 'Lines Per Row', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Lines Per Row");
			}
		}
		public static string VisualStyle
		{
			// Returns the string 'VisualStyle', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "VisualStyle");
			}
		}
		public static string Caption
		{
			// Returns the string 'Caption', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Caption");
			}
		}
		public static string Appearance
		{
			// Returns the string 'Appearance', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Appearance");
			}
		}
		public static string EnableAdding
		{
			// Returns the string 'Enable Adding', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Adding");
			}
		}
		public static string EnableEditing
		{
			// Returns the string 'Enable Editing', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Editing");
			}
		}
		public static string EnableDeleting
		{
			// Returns the string 'Enable Deleting', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Deleting");
			}
		}
		public static string EnableFilterBar
		{
			// Returns the string 'Enable FilterBar', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable FilterBar");
			}
		}
		public static string EnableAlternatingRows
		{
			// Returns the string 'Enable Alternating Rows', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Alternating Rows");
			}
		}
		public static string ColumnTasks
		{
			// Returns the string 'Column Tasks', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Tasks");
			}
		}
		public static string GroupByTasks
		{
			// Returns the string 'GroupBy Tasks', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "GroupBy Tasks");
			}
		}
		public static string Designer
		{
			// Returns the string 'Designer...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Designer...");
			}
		}
		public static string AboutTrueDBGrid
		{
			// Returns the string 'About GaldaTia', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About GaldaTia");
			}
		}
		public static string GroupByStyle
		{
			// Returns the string 'GroupBy Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "GroupBy Style");
			}
		}
		public static string GroupCaption
		{
			// Returns the string 'Group Caption', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Group Caption");
			}
		}
		public static string GroupAreaVisible
		{
			// Returns the string 'Group Area Visible', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Group Area Visible");
			}
		}
		public static string GroupStyle
		{
			// Returns the string 'Group Style...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Group Style...");
			}
		}
		public static string TrueDBGridTasks
		{
			// Returns the string 'GaldaTia Tasks', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "GaldaTia Tasks");
			}
		}
		public static string CaptionStyle
		{
			// Returns the string 'Caption Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Caption Style");
			}
		}
		public static string ColumnStyle
		{
			// Returns the string 'Column Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Style");
			}
		}
		public static string ValueItems
		{
			// Returns the string 'Value Items', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Value Items");
			}
		}
		public static string SelectColumn
		{
			// Returns the string 'Select Column', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Select Column");
			}
		}
		public static string ColumnCaption
		{
			// Returns the string 'Column Caption', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column Caption");
			}
		}
		public static string DataField
		{
			// Returns the string 'Data Field', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data Field");
			}
		}
		public static string InputMask
		{
			// Returns the string 'Input Mask', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Input Mask");
			}
		}
		public static string Aggregate
		{
			// Returns the string 'Aggregate', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Aggregate");
			}
		}
		public static string Visible
		{
			// Returns the string 'Visible', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Visible");
			}
		}
		public static string VisibleWhenGrouped
		{
			// Returns the string 'Visible when Grouped', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Visible when Grouped");
			}
		}
		public static string EditUsingDateTimePicker
		{
			// Returns the string 'Edit using DateTimePicker', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit using DateTimePicker");
			}
		}
		public static string Custom
		{
			// Returns the string 'Custom', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Custom");
			}
		}
		public static string ValueMustBetweenZeroAnd255
		{
			// Returns the string 'Value must be between 0 and 255', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Value must be between 0 and 255");
			}
		}
		/// <summary>
		/// The fallback wording is a literal displayed text; changing it changes what users see.
		/// </summary>
		public static string CanNotRenamedBuiltInStyle
		{
			// Returns the string 'Can not renamed Built in Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can not renamed Built in Style");
			}
		}
		public static string InvalidOrDuplicateName
		{
			// Returns the string 'Invalid or Duplicate name', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid or Duplicate name");
			}
		}
		public static string DestinationType
		{
			// Returns the string 'destinationtype', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "destinationtype");
			}
		}
		public static string DisplayMember
		{
			// Returns the string 'Display Member', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Display Member");
			}
		}
		public static string ValueMember
		{
			// Returns the string 'Value Member', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Value Member");
			}
		}
		public static string Width
		{
			// Returns the string 'Width', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Width");
			}
		}
		public static string AboutTrueDBDropdown
		{
			// Returns the string 'About C1TrueDBDropdown', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About C1TrueDBDropdown");
			}
		}
		public static string RetrieveFields
		{
			// Returns the string 'Retrieve Fields', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Retrieve Fields");
			}
		}
		public static string ClearFields
		{
			// Returns the string 'Clear Fields', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Clear Fields");
			}
		}
		public static string AddAbsentFields
		{
			// Returns the string 'Add Absent Fields', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Absent Fields");
			}
		}
		public static string Design
		{
			// Returns the string 'Design...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Design...");
			}
		}
		public static string SaveLayout
		{
			// Returns the string 'Save layout...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Save layout...");
			}
		}
		public static string LoadLayout
		{
			// Returns the string 'Load layout...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Load layout...");
			}
		}
		/// <summary>
		/// This value is a file dialog filter: description and pattern pairs separated by '|'. Any
		/// translation must keep the even number of parts.
		/// </summary>
		public static string LayoutFiles
		{
			// Returns the string 'layout files (*.xml)|*.xml|All files (*.*)|*.*', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "layout files (*.xml)|*.xml|All files (*.*)|*.*");
			}
		}
		public static string DisplayColumnCollectionEditor
		{
			// Returns the string 'C1DisplayColumnCollection Editor', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "C1DisplayColumnCollection Editor");
			}
		}
		public static string DataColumnCollectionEditor
		{
			// Returns the string 'C1DataColumnCollection Editor', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "C1DataColumnCollection Editor");
			}
		}
		public static string SplitCollectionEditor
		{
			// Returns the string 'SplitCollection Editor', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "SplitCollection Editor");
			}
		}
		public static string AlphaChannel
		{
			// Returns the string 'Alpha channel', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Alpha channel");
			}
		}
		public static string ValueItemCollection
		{
			// Returns the string 'ValueItem Collection', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "ValueItem Collection");
			}
		}
		public static string Value
		{
			// Returns the string 'Value', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Value");
			}
		}
		public static string DisplayValue
		{
			// Returns the string 'Display Value', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Display Value");
			}
		}
		public static string IllegalImageFileFormat
		{
			// Returns the string 'Illegal image file format', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Illegal image file format");
			}
		}
		public static string FileError
		{
			// Returns the string 'File error', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "File error");
			}
		}
		public static string ColumnNew
		{
			// Returns the string 'Column New', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column New");
			}
		}
		public static string CustomStyle
		{
			// Returns the string 'Custom Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Custom Style");
			}
		}
		/// <summary>
		/// Distinct from Strings.None, which uses the fallback "None" without parentheses.
		/// </summary>
		public static string None
		{
			// Returns the string '(none)', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(none)");
			}
		}
		#endregion
#endregion
	}
}
