using System.Reflection;
using System.Resources;
using System.Globalization;
using C1.Win.Localization;

namespace C1.Win.GaldaTia.Localization
{
	/// <summary>
	/// Runtime message texts for the grid, looked up the same way as DesignStrings.
	/// </summary>
	public static class Strings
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
		/// Unlike DesignStrings, this is read afresh on every access, so it follows changes to the
		/// thread's UI culture.
		/// </summary>
		public static System.Globalization.CultureInfo UICulture
		{
			get { return System.Globalization.CultureInfo.CurrentUICulture;}
		}
#region "Resources"
		#region Variables
		private static System.Resources.ResourceManager resourceMan;
		#endregion
		#region Properties
		/// <summary>
		/// Every getter passes its own accessor via MethodBase.GetCurrentMethod to StringsManager,
		/// with the English text as the fallback. The property name is what is looked up, so it
		/// must not be renamed carelessly.
		/// </summary>
		public static string RowHeightMustBeNonNegative
		{
			// Returns the string 'Row height must be non-negative.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Row height must be non-negative.");
			}
		}
		public static string NotSupportedWhenGridIsBound
		{
			// Returns the string 'Not supported when the grid is bound.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Not supported when the grid is bound.");
			}
		}
		public static string HeightOrWidthMustGreaterZero
		{
			// Returns the string 'Height or Width must be greater 0.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Height or Width must be greater 0.");
			}
		}
		public static string ThisPropertyNotAvailableAtRuntime
		{
			// Returns the string 'This property is not available at runtime.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "This property is not available at runtime.");
			}
		}
		public static string DragColumnHeaderHere
		{
			// Returns the string 'Drag a column header here to group by that column', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Drag a column header here to group by that column");
			}
		}
		public static string InvalidLength
		{
			// Returns the string 'Invalid length', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid length");
			}
		}
		public static string NotAllowedAddRowsWhenColumnsGrouped
		{
			// Returns the string 'Not allowed to add rows when columns are grouped.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Not allowed to add rows when columns are grouped.");
			}
		}
		public static string InvalidFileName
		{
			// Returns the string 'Invalid file name', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid file name");
			}
		}
		public static string FilePathCanNotBeFound
		{
			// Returns the string 'File path can not be found.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "File path can not be found.");
			}
		}
		public static string StyleAlreadyExists
		{
			// Returns the string 'Style already exists', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Style already exists");
			}
		}
		public static string CanNotRemoveBuiltInStyle
		{
			// Returns the string 'Can not remove built in Style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can not remove built in Style");
			}
		}
		public static string DataColumnNotFound
		{
			// Returns the string 'DataColumn not found', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "DataColumn not found");
			}
		}
		public static string DataFieldOrCaptionNotFound
		{
			// Returns the string 'DataField or Caption not found', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "DataField or Caption not found");
			}
		}
		public static string ColumnAlreadyExistsInCollection
		{
			// Returns the string 'Column already exists in collection', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column already exists in collection");
			}
		}
		public static string LastColumnCanNotBeGrouped
		{
			// Returns the string 'Last column can not be grouped.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Last column can not be grouped.");
			}
		}
		public static string InvalidSplitName
		{
			// Returns the string 'Invalid Split Name', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid Split Name");
			}
		}
		public static string RowNotVisible
		{
			// Returns the string 'Row not visible', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Row not visible");
			}
		}
		public static string ColumnNotVisible
		{
			// Returns the string 'Column not visible', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Column not visible");
			}
		}
		public static string ExportTo
		{
			// Returns the string 'Export To...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export To...");
			}
		}
		/// <summary>
		/// The "{0}" placeholder is filled by string.Format at the call site; a translation must
		/// keep it.
		/// </summary>
		public static string CouldNotFindType
		{
			// Returns the string 'Could not find type '{0}'. Make sure type name includes namespace.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Could not find type '{0}'. Make sure type name includes namespace.");
			}
		}
		public static string PrintOptionsFormType
		{
			// Returns the string 'Print options form type must inherit from '{0}'.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Print options form type must inherit from '{0}'.");
			}
		}
		public static string CouldNotCreatePrintOptions
		{
			// Returns the string 'Could not create print options form of type '{0}'.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Could not create print options form of type '{0}'.");
			}
		}
		public static string CouldNotCreateExportProvider
		{
			// Returns the string 'Could not create an export provider', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Could not create an export provider");
			}
		}
		/// <summary>
		/// The fallback holds an embedded newline, so the message is shown on two lines.
		/// </summary>
		public static string CouldNotInitializeReportDlls
		{
			// Returns the string 'Could not initialize C1.PrintDocument/C1.Win.PrintPreview dlls.
// Please make sure that C1PrintDocument pair of dlls are available in the application directory or in the GAC.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Could not initialize C1.PrintDocument/C1.Win.PrintPreview dlls.\nPlease make sure that C1PrintDocument pair of dlls are available in the application directory or in the GAC.");
			}
		}
		public static string FilePathNotInitialized
		{
			// Returns the string 'File path is not initialized.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "File path is not initialized.");
			}
		}
		public static string StreamReaderNotInitialized
		{
			// Returns the string 'StreamReader is not initialized.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "StreamReader is not initialized.");
			}
		}
		public static string BinaryReaderNotInitialized
		{
			// Returns the string 'BinaryReader is not initialized.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BinaryReader is not initialized.");
			}
		}
		public static string BinaryWriterNotInitialized
		{
			// Returns the string 'BinaryWriter is not initialized.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BinaryWriter is not initialized.");
			}
		}
		public static string StreamWriterNotInitialized
		{
			// Returns the string 'StreamWriter is not initialized.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "StreamWriter is not initialized.");
			}
		}
		public static string BorderMultiNeedsArrayWithAtLeastThreeValues
		{
			// Returns the string 'BorderMulti needs an array with at least three values.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BorderMulti needs an array with at least three values.");
			}
		}
		public static string BorderMultiNeedsAtLeastTwoLevels
		{
			// Returns the string 'BorderMulti needs at least two levels', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "BorderMulti needs at least two levels");
			}
		}
		public static string StyleNotDefined
		{
			// Returns the string 'Style '{0}' not defined', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Style '{0}' not defined");
			}
		}
		public static string InvalidContext
		{
			// Returns the string 'Invalid context', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid context");
			}
		}
		public static string InvalidName
		{
			// Returns the string 'Invalid name', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid name");
			}
		}
		public static string InvalidParentStyle
		{
			// Returns the string 'Invalid parent style', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Invalid parent style");
			}
		}
		public static string IncompatibleAttributeValue
		{
			// Returns the string 'Incompatible attribute value for '{0}'', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Incompatible attribute value for '{0}'");
			}
		}
		public static string CanNotChangeTypeOfBoundColumn
		{
			// Returns the string 'Can not change the type of a bound column', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can not change the type of a bound column");
			}
		}
		public static string InvalidArgument
		{
			// Returns the string 'InvalidArgument', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "InvalidArgument");
			}
		}
		public static string CantRemoveLastHorizontalSplit
		{
			// Returns the string 'Can't remove last Horizontal Split', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can't remove last Horizontal Split");
			}
		}
		public static string NameOfExpressionColumnCannotBeEmpty
		{
			// Returns the string 'The name of the expression column cannot be empty.', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The name of the expression column cannot be empty.");
			}
		}
		public static string PrintPreviewWindow
		{
			// Returns the string 'PrintPreview Window', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "PrintPreview Window");
			}
		}
		public static string NotANumber
		{
			// Returns the string 'Not a number', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Not a number");
			}
		}
		public static string NullString
		{
			// Returns the string '(null)', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(null)");
			}
		}
		public static string EmptyString
		{
			// Returns the string '(empty)', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(empty)");
			}
		}
		/// <summary>
		/// '|'-delimited operator list meant for FillListItems. Its order fixes the item indices,
		/// so a translation must keep the same count and order. The eleven parts give indices 0 to
		/// 10, with "(Not Set)" at 0.
		/// </summary>
		public static string CmbOpItems
		{
			// Returns the string '(Not Set)|Equals|does Not Equal|is Greater than|is Less than|is Greater than or Equal to|is Less than or Equal to|Contains|does Not Contain|Begins with|Ends with', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(Not Set)|Equals|does Not Equal|is Greater than|is Less than|is Greater than or Equal to|is Less than or Equal to|Contains|does Not Contain|Begins with|Ends with");
			}
		}
		public static string SelectAllItems
		{
			// Returns the string '(Select All)', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(Select All)");
			}
		}
		public static string ExportTo2
		{
			// Returns the string 'Export to {0}', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export to {0}");
			}
		}
		public static string None
		{
			// Returns the string 'None', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "None");
			}
		}
		public static string PrintPreview
		{
			// Returns the string 'Print Preview', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Print Preview");
			}
		}
		public static string Print
		{
			// Returns the string 'Print', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Print");
			}
		}
		public static string StretchToFit
		{
			// Returns the string 'Stretch to fit', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stretch to fit");
			}
		}
		public static string Fixed
		{
			// Returns the string 'Fixed', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Fixed");
			}
		}
		public static string StretchUpToValue
		{
			// Returns the string 'Stretch up to value', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stretch up to value");
			}
		}
		public static string FitColumnsOnOnePage
		{
			// Returns the string 'Fit columns on one page', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Fit columns on one page");
			}
		}
		public static string ClipColumnsInPage
		{
			// Returns the string 'Clip columns in page', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Clip columns in page");
			}
		}
		public static string BreakOnSplits
		{
			// Returns the string 'Break on splits', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Break on splits");
			}
		}
		public static string BreakOnAnyColumn
		{
			// Returns the string 'Break on any column', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Break on any column");
			}
		}
		public static string StretchAllColumns
		{
			// Returns the string 'Stretch all columns', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stretch all columns");
			}
		}
		public static string DoNotStretch
		{
			// Returns the string 'Do not stretch', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Do not stretch");
			}
		}
		public static string StretchLastColumn
		{
			// Returns the string 'Stretch last column', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Stretch last column");
			}
		}
		public static string WrapAllText
		{
			// Returns the string 'Wrap all text', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Wrap all text");
			}
		}
		public static string DoNotWrapText
		{
			// Returns the string 'Do not wrap text', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Do not wrap text");
			}
		}
		public static string WrapLikeColumns
		{
			// Returns the string 'Wrap like columns', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Wrap like columns");
			}
		}
		public static string ExportToHTML
		{
			// Returns the string 'Export to HTML', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export to HTML");
			}
		}
		public static string ExportToPDF
		{
			// Returns the string 'Export to PDF', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export to PDF");
			}
		}
		public static string PleaseProvideaFileName
		{
			// Returns the string 'Please provide a file name', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Please provide a file name");
			}
		}
		public static string Export
		{
			// Returns the string 'Export', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export");
			}
		}
		/// <summary>
		/// Two placeholders, e.g. pass 1 of 2 gives "(Pass 1/2)"; translations must keep both.
		/// </summary>
		public static string Pass
		{
			// Returns the string '(Pass {0}/{1})', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(Pass {0}/{1})");
			}
		}
		public static string ProcessingRowOf
		{
			// Returns the string 'Processing row {0} of {1}', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Processing row {0} of {1}");
			}
		}
		public static string RenderingDocument
		{
			// Returns the string 'Rendering document...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rendering document...");
			}
		}
		/// <summary>
		/// "{0:P}" formats a fraction as a percentage, so 0.25 shows as about 25%; the caller
		/// passes a value from 0 to 1, not 0 to 100.
		/// </summary>
		public static string RenderingDocumentComplete
		{
			// Returns the string 'Rendering document, {0:P} complete', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rendering document, {0:P} complete");
			}
		}
		public static string PreparingDocument
		{
			// Returns the string 'Preparing document...', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Preparing document...");
			}
		}
		/// <summary>
		/// Same percentage format as RenderingDocumentComplete: 0.5 shows as about 50%.
		/// </summary>
		public static string PreparingDocumentComplete
		{
			// Returns the string 'Preparing document, {0:P} complete', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Preparing document, {0:P} complete");
			}
		}
		public static string All
		{
			// Returns the string '(All)', localized.
			get
			{
				return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(All)");
			}
		}
		#endregion
#endregion
	}
}
