using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;

namespace C1.Win.BrataRel.Localization
{
	/// <summary>
	/// A strongly-typed placeholder class for accessing localized strings.
	/// </summary>
	public static class Strings
	{
		/// <summary>
		/// Gets or sets the <see cref="ResourceManager"/> that provides access to all localized strings in the
		/// current project.
		/// </summary>
		public static ResourceManager ResourceManager { get; set; }

		/// <summary>
		/// Gets the <see cref="CultureInfo"/> to use when accessing the resources.
		/// </summary>
		public static CultureInfo UICulture { get { return CultureInfo.CurrentUICulture; } }

		#region Exceptions
		/// <summary>
		/// Looks up a localized string similar to '{0}' is not valid for '{1}'. It must be greater than or equal to {2}.
		/// </summary>
		public static string MustBeGreaterOrEqual { get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' is not valid for '{1}'. It must be greater than or equal to {2}."); } }

		/// <summary>
		/// Looks up a localized string similar to '{0}' is not valid for '{1}'. It must be less than or equal to {2}.
		/// </summary>
		public static string MustBeLessOrEqual { get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' is not valid for '{1}'. It must be less than or equal to {2}."); } }

		/// <summary>
		/// Looks up a localized string similar to The value assigned to the {0} property must be positive..
		/// </summary>
		public static string MustBePositive { get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value assigned to the {0} property must be positive."); } }

		/// <summary>
		/// Looks up a localized string similar to The XmlDocument contains no definition of a BrataRel..
		/// </summary>
		public static string NoInputPanelInXML { get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The XmlDocument contains no definition of a BrataRel."); } }

		/// <summary>
		/// Looks up a localized string similar to Group.
		/// </summary>
		public static string Group
		{
			// MethodBase.GetCurrentMethod() here yields this getter itself, get_Group, so the
			// property's name is what StringsManager receives. Renaming the property changes it,
			// and moving the call into a shared helper would pass the helper instead. The second
			// argument is the built-in default text.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Group"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Html Label.
		/// </summary>
		public static string HtmlLabel
		{
			// Every read repeats the reflection call and the lookup; this class caches nothing.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Html Label"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Label.
		/// </summary>
		public static string Label
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Label"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Menu.
		/// </summary>
		public static string Menu
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Menu"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Option.
		/// </summary>
		public static string Option
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Option"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Radio Button.
		/// </summary>
		public static string RadioButton
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Radio Button"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Split Button.
		/// </summary>
		public static string SplitButton
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Split Button"); }
		}

		/// <summary>
		/// Looks up a localized string similar to InputSplitButton Item Collection Editor.
		/// </summary>
		public static string SplitButtonCollectionEditor
		{
			// InputSplitButton is plain text inside the default, not a placeholder, so renaming
			// that class does not change this title.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "InputSplitButton Item Collection Editor"); }
		}

		/// <summary>
		/// Looks up a localized string similar to The value &#39;{0}&#39; doesn&#39;t match any of the available options.
		/// </summary>
		public static string ValueOutOfScope
		{
			// When this text goes through string.Format, a translation must keep {0} as the only
			// index, because an index beyond the supplied arguments makes string.Format throw
			// FormatException.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value '{0}' doesn't match any of the available options"); }
		}

		/// <summary>
		/// Looks up a localized string similar to '{0}' is incorrect position number.
		/// </summary>
		public static string IncorrectPositionNumber
		{
			// The quotes around {0} are literal text; only {0} is replaced.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' is incorrect position number"); }
		}

		/// <summary>
		/// Looks up a localized string similar to '{0}' is outside the allowable bounds: [{1}, {2}].
		/// </summary>
		public static string ValueOutOfBounds
		{
			// Three placeholders, {0} to {2}. For value 12 with bounds 0 and 10 the default reads:
			// '12' is outside the allowable bounds: [0, 10].
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' is outside the allowable bounds: [{1}, {2}]"); }
		}

		/// <summary>
		/// Looks up a localized string similar to (default).
		/// </summary>
		public static string DefaultItem
		{
			// The parentheses are part of the text.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "(default)"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Item does not derive from 'InputComponent'..
		/// </summary>
		public static string NotDerivedFromInputComponent
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Item does not derive from 'InputComponent'."); }
		}

		/// <summary>
		/// Looks up a localized string similar to Button.
		/// </summary>
		public static string Button
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Button"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Check Box.
		/// </summary>
		public static string CheckBox
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Check Box"); }
		}

		/// <summary>
		/// Looks up a localized string similar to InputComboBox Item Collection Editor.
		/// </summary>
		public static string ComboBoxCollectionEditor
		{
			// InputComboBox is plain text inside the default, not a placeholder.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "InputComboBox Item Collection Editor"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Unknown input component type: &#39;{0}&#39; (case-sensitive...).
		/// </summary>
		public static string UnknownComponentType
		{
			// The quotes and the trailing note are literal text; only {0} is replaced.
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unknown input component type: '{0}' (case-sensitive...)"); }
		}

		/// <summary>
		/// Looks up a localized string similar to Setting the Text property is not supported..
		/// </summary>
		public static string SettingTextNotSupported
		{
			get { return C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Setting the Text property is not supported."); }
		}

		#endregion

	}
}
