using System.ComponentModel;
using System.Reflection;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Provides access to localized (translated) strings.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public static class DesignStrings
	{	
		/// <summary>
		/// Provides access to localized (translated) strings in <see cref="C1.Win.FlexReport.C1FlexReport"/>.
		/// </summary>
		public static class C1FlexReport
		{
			/// <summary>Gets the value "About {0}".</summary>
			public static string AboutFmt
			{
				// MethodInfo.GetCurrentMethod() here returns this property's getter, so the lookup
				// key comes from the getter's name; renaming the property or moving the call into
				// a shared helper changes the key that translations are found by.
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "About {0}"); }
			}
			/// <summary>Gets the value "{0} executable|{1}|Exe Files(*.exe)|*.exe|All Files(*.*)|*.*".</summary>
			public static string SelectDesignerExeDialogFilter
			{
				// The text splits on '|' into pairs of description and pattern, so a translation
				// must keep the same count of bars; {1} fills the first pattern, which leaves six
				// parts in all, three filters.
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "{0} executable|{1}|Exe Files(*.exe)|*.exe|All Files(*.*)|*.*"); }
			}
			/// <summary>Gets the value "Specify location of {0}".</summary>
			public static string SelectDesignerExeDialogTitle
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Specify location of {0}"); }
			}
			/// <summary>Gets the value "Unnamed Report".</summary>
			public static string UnnamedReport
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unnamed Report"); }
			}
			/// <summary>Gets the value "Current Report:".</summary>
			public static string Header
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Current Report:"); }
			}
			/// <summary>Gets the value "Temporary file [{0}] not found.".</summary>
			public static string TemporaryReportFileNotFound
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Temporary file [{0}] not found."); }
			}
			/// <summary>Gets the value "Temporary file [{0}] has no reports.".</summary>
			public static string TemporaryReportFileHasNoReports
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Temporary file [{0}] has no reports."); }
			}
			/// <summary>Gets the value "Error editing report template:\r\n{0}".</summary>
			public static string ErrorEditingReport
			{
				// The default puts "\r\n" before {0}, so the error text goes on its own line in
				// the message.
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Error editing report template:\r\n{0}"); }
			}
			/// <summary>Gets the value "Load Report...".</summary>
			public static string LoadReport
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Load Report..."); }
			}
			/// <summary>Gets the value "Loads an existing report definition from a file".</summary>
			public static string LoadReportToolTip
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Loads an existing report definition from a file"); }
			}
			/// <summary>Gets the value "Edit Report...".</summary>
			public static string EditReport
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Edit Report..."); }
			}
			/// <summary>Gets the value "Edits the report definition in the external report designer".</summary>
			public static string EditReportToolTip
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Edits the report definition in the external report designer"); }
			}
			/// <summary>Gets the value "Are you sure to clear report [{0}]?".</summary>
			public static string ClearReportConfirmation
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Are you sure to clear report [{0}]?"); }
			}
			/// <summary>Gets the value "Clear Report...".</summary>
			public static string ClearReport
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Clear Report..."); }
			}
			/// <summary>Gets the value "Clears the report definition".</summary>
			public static string ClearReportToolTip
			{
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Clears the report definition"); }
			}
			/// <summary>Gets the value "Failed to load report [{0}].\r\n\r\nError:\r\n{1}".</summary>
			public static string FailedToLoadReport
			{
				// The default takes two arguments, {0} for the report name and {1} for the error
				// text. A translation may reorder them but must not drop either or add {2}.
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Failed to load report [{0}].\r\n\r\nError:\r\n{1}"); }
			}
			/// <summary>Gets the value "FlexReport Definition Files (*.flxr)|*.flxr|Legacy C1Report Definition Files (*.xml)|*.xml|All files (*.*)|*.*".</summary>
			public static string OpenReportFilter
			{
				// The translation has to keep three description and pattern pairs in this order. A
				// dialog that picks a filter by its position would otherwise land on the wrong
				// file type.
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "FlexReport Definition Files (*.flxr)|*.flxr|Legacy C1Report Definition Files (*.xml)|*.xml|All files (*.*)|*.*"); }
			}
			/// <summary>Gets the value "{0} Groups, {1} Sections, {2} Fields.".</summary>
			public static string GroupsSectionsFields
			{
				// The argument order is groups, then sections, then fields. For example, the
				// values 2, 5 and 14 format as "2 Groups, 5 Sections, 14 Fields.".
				get { return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "{0} Groups, {1} Sections, {2} Fields."); }
			}
		}
	}
}
