/*
 * Holds the same RPL message templates as DevStrings, with identical property names and fallback
 * texts, along with a settable resource manager and a culture. Each getter passes the MethodInfo
 * of its own accessor and the English template to Localization.StringsManager.GetString. Editing a
 * text here does not change the copy in DevStrings.
 */
namespace C1.Win.SolteVex
{
    using System;
    using System.Resources;
    using System.Globalization;

	/// <summary>
	/// Strings resource naming. 
	/// </summary>
	internal static class Strings
	{
		/// <summary>
		/// Static and shared by all callers. It stays null until something assigns a value through
		/// the setter, because nothing here creates one.
		/// </summary>
		private static ResourceManager s_ResourceManager;

		/// <summary>
		/// The string resource manager.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				return s_ResourceManager;
			}
			set
			{
				s_ResourceManager = value;
			}
		}

		/// <summary>
		/// String resource manager culture.
		/// </summary>
		public static CultureInfo UICulture
		{
			// Read fresh on every call, so a change to the thread's CurrentUICulture takes effect
			// at once. DesignStrings instead caches the first value it reads.
			get
			{
				return CultureInfo.CurrentUICulture;
			}
		}

		public static string RplReaderUnsupportedRPLVersion
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Unsupported RPL version {0}.");
			}
		}

		public static string RplReaderInvalidRplRecord
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Invalid {0} record.");
			}
		}

		public static string RplReaderInvalidRplSize
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Invalid RplSize: [{0}].");
			}
		}

		public static string RplReaderInvalidChildRecord
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Unsupported child record [0x{0:X2}].");
			}
		}

		public static string RplReaderUnexpectedRecord
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Unexpected record [0x{0:X2}], one of following records expected: [{1}].");
			}
		}

		public static string RplReaderInvalidStreamPrefix
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "RPL stream should start with \"{0}\" prefix.");
			}
		}

		public static string RplReaderReportRecNotFound
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "Report record not found.");
			}
		}

		public static string RplReaderReportPropertiesRecNotFound
		{
			get
			{
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "ReportProperties record not found.");
			}
		}

		public static string RplReaderValueNotExists
		{
			get
			{
				// {1:X2} writes the missing value code as two uppercase hex digits, so 255 gives
				// "[0xFF]". {0} receives the record.
				return Localization.StringsManager.GetString(System.Reflection.MethodInfo.GetCurrentMethod(), "RPL record [{0}] has no value with code [0x{1:X2}].");
			}
		}
	}
}
