/*
 * Collects the user-visible messages and captions as static read-only properties. Each message
 * getter passes its own MethodInfo, from MethodInfo.GetCurrentMethod(), together with the English
 * text to StringsManager.GetString and returns that result. Callers read the property each time
 * rather than keeping the text. Several texts carry string.Format placeholders, so the caller must
 * supply matching arguments in the same order.
 */
namespace C1.Win.CybeLor.Localization
{
	using System.Reflection;
	using C1.Win.Localization;
	using System.Resources;
	using System.Globalization;

	/// <exclude/>
	public static class Strings
	{
		#region Resource Manager
		/// <summary>
		/// Starts as null and is only stored and returned here; no getter in this class reads it
		/// when building a string.
		/// </summary>
		private static ResourceManager _manager = null;

		/// <exclude/>
		public static ResourceManager ResourceManager
		{
			get { return _manager; }
			set { _manager = value; }
		}
		#endregion
		#region Current Culture
		/// <exclude/>
		public static CultureInfo UICulture
		{
			// Reads CultureInfo.CurrentUICulture on every access, so a change to the thread's UI
			// culture shows up on the next read because nothing is cached.
			get { return CultureInfo.CurrentUICulture; }
		}
		#endregion

		/// <exclude/>
		public static string ValueShouldBeGreater
		{
			get
			{
				// Inside a getter, MethodInfo.GetCurrentMethod() yields the accessor itself, here
				// get_ValueShouldBeGreater. Renaming the property therefore changes the method
				// object that StringsManager receives even when the English text stays the same.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Value should be greater than -1.");
			}
		}

		/// <exclude/>
		public static string Export
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Export");
			}
		}

		/// <exclude/>
		public static string ExportTo
		{
			get
			{
				// The {0} placeholder takes the export target, so string.Format(ExportTo, "PDF")
				// gives "Export to PDF".
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Export to {0}");
			}
		}

		/// <exclude/>
		public static string ExportToEtc
		{
			get
			{
				// The trailing dots are part of the text rather than a placeholder, so no
				// arguments are needed.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Export To...");
			}
		}

		/// <exclude/>
		public static string None
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "None");
			}
		}

		/// <exclude/>
		public static string PrintPreview
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Print Preview");
			}
		}

		/// <exclude/>
		public static string Print
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Print");
			}
		}

		/// <exclude/>
		public static string PrintPreviewWindow
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "PrintPreview Window");
			}
		}

		/// <exclude/>
		public static string CouldNotInitializeC1Preview
		{
			get
			{
				// The embedded \n splits the message into two lines when it is shown. It takes no
				// arguments.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not initialize C1.PrintDocument/C1.Win.PrintPreview dlls.\nPlease make sure that C1PrintDocument pair of dlls are available in the application directory or in the GAC.");
			}
		}

		/// <exclude/>
		public static string DuplicateNameDetected
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Duplicate name detected");
			}
		}

		/// <exclude/>
		public static string ValueGreaterZeroIsValid
		{
			get
			{
				// For whole numbers this states the same bound as ValueShouldBeGreater, zero or
				// more, in other words. Each is a separate property and passes its own getter.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Value greater than or equal to zero is valid.");
			}
		}

		/// <exclude/>
		public static string NotANumber
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Not a number");
			}
		}

		/// <exclude/>
		public static string IllegalImageFileFormat
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Illegal image file format");
			}
		}

		/// <exclude/>
		public static string FileError
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "File error");
			}
		}

		/// <exclude/>
		public static string FilePathCanNotBeFound
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "File path can not be found.");
			}
		}

		/// <exclude/>
		public static string CantRemoveLastVerticalSplit
		{
			get
			{
				// This and CantRemoveLastHorizontalSplit differ only in the split direction named
				// in the fixed text, because the direction is not passed as an argument.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can't remove the last Vertical Split.");
			}
		}

		/// <exclude/>
		public static string CantRemoveLastHorizontalSplit
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can't remove the last Horizontal Split.");
			}
		}

		/// <exclude/>
		public static string InvalidFileName
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid file name");
			}
		}

		/// <exclude/>
		public static string StretchToFit
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Stretch to fit");
			}
		}

		/// <exclude/>
		public static string Fixed
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Fixed");
			}
		}

		/// <exclude/>
		public static string StretchUpToValue
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Stretch up to value");
			}
		}

		/// <exclude/>
		public static string FitColumnsOnOnePage
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Fit columns on one page");
			}
		}

		/// <exclude/>
		public static string ClipColumnsInPage
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Clip columns in page");
			}
		}

		/// <exclude/>
		public static string BreakOnSplits
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Break on splits");
			}
		}

		/// <exclude/>
		public static string BreakOnAnyColumn
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Break on any column");
			}
		}

		/// <exclude/>
		public static string WrapAllText
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Wrap all text");
			}
		}

		/// <exclude/>
		public static string DoNotWrapText
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Do not wrap text");
			}
		}

		/// <exclude/>
		public static string WrapLikeColumns
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Wrap like columns");
			}
		}

		/// <exclude/>
		public static string PleaseProvideFileName
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Please provide a file name");
			}
		}

		/// <exclude/>
		public static string Pass
		{
			get
			{
				// Takes two numbers in order, so string.Format(Pass, 2, 3) gives "(Pass 2/3)".
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "(Pass {0}/{1})");
			}
		}

		/// <exclude/>
		public static string ProcessingRow
		{
			get
			{
				// The row number comes first and the total second, so string.Format(ProcessingRow,
				// 5, 120) gives "Processing row 5 of 120".
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Processing row {0} of {1}");
			}
		}

		/// <exclude/>
		public static string CouldNotFindType
		{
			get
			{
				// The single quotes are literal text around the type name passed as {0}.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not find type '{0}'. Make sure type name includes namespace.");
			}
		}

		/// <exclude/>
		public static string PrintOptionsFormType
		{
			get
			{
				// {0} takes the name of the base type that the form type must inherit from.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Print options form type must inherit from '{0}'.");
			}
		}

		/// <exclude/>
		public static string CouldNotCreatePrintOptionsForm
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not create print options form of type '{0}'.");
			}
		}

		/// <exclude/>
		public static string CouldNotCreateExportProvider
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not create an export provider");
			}
		}

		/// <exclude/>
		public static string RenderingDocument
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Rendering document...");
			}
		}

		/// <exclude/>
		public static string RenderingDocumentComplete
		{
			get
			{
				// {0:P} formats a fraction as a percentage, so the argument is a value such as
				// 0.25, not 25. The percent sign and the spacing follow the culture of the
				// caller's string.Format.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Rendering document, {0:P} complete");
			}
		}

		/// <exclude/>
		public static string PreparingDocument
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Preparing document...");
			}
		}

		/// <exclude/>
		public static string PreparingDocumentComplete
		{
			get
			{
				// Takes the same kind of fraction argument as RenderingDocumentComplete, formatted
				// by {0:P}.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Preparing document, {0:P} complete");
			}
		}

		/// <exclude/>
		public static string FilePathNotInitialized
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "File path is not initialized.");
			}
		}

		/// <exclude/>
		public static string StreamReaderNotInitialized
		{
			get
			{
				// The reader or writer kind is written into each of these texts rather than passed
				// in, so every kind has its own property and none takes arguments.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "StreamReader is not initialized.");
			}
		}

		/// <exclude/>
		public static string BinaryReaderNotInitialized
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "BinaryReader is not initialized.");
			}
		}

		/// <exclude/>
		public static string BinaryWriterNotInitialized
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "BinaryWriter is not initialized.");
			}
		}

		/// <exclude/>
		public static string StreamWriterNotInitialized
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "StreamWriter is not initialized.");
			}
		}

		/// <exclude/>
		public static string ReplaceExistingColumnLayout
		{
			get
			{
				// Worded as a question, ending in '?', with no placeholders.
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Replace existing column layout?");
			}
		}

		/// <exclude/>
		public static string InvalidColumnOffset
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid Column Offset.");
			}
		}

		/// <exclude/>
		public static string InvalidSplitName
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid Split Name");
			}
		}

		/// <exclude/>
		public static string StretchAllColumns
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Stretch all columns");
			}
		}

		/// <exclude/>
		public static string DoNotStretch
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Do not stretch");
			}
		}

		/// <exclude/>
		public static string StretchLastColumn
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Stretch last column");
			}
		}

		/// <exclude/>
		public static string ColumnNew
		{
			get
			{
				return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Column New");
			}
		}

		/// <exclude/>
		public static string DataFieldOrCaptionNotFound
		{
			// Written on one line, but it works the same way as the other getters, passing its own
			// accessor and the English text.
			get { return StringsManager.GetString(MethodInfo.GetCurrentMethod(), "DataField or Caption not found"); }
		}

	}
}
