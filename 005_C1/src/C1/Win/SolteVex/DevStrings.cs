/*
 * Supplies the message templates used when RPL stream data is found to be bad, each exposed as a
 * property that returns a localized text. Every getter passes
 * Localization.StringsManager.GetString the MethodInfo of the accessor that is running, plus an
 * English fallback template, so the lookup identity comes from the property itself. The templates
 * contain composite-format placeholders that callers fill in with string.Format, for example
 * through the ReaderException constructor that takes a message and arguments.
 */
namespace C1.Win.SolteVex
{
    using System.Reflection;

    internal static class DevStrings
    {
        public static string RplReaderUnsupportedRPLVersion
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unsupported RPL version {0}.");
            }
        }

        public static string RplReaderInvalidRplRecord
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid {0} record.");
            }
        }

        public static string RplReaderInvalidRplSize
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid RplSize: [{0}].");
            }
        }

        public static string RplReaderInvalidChildRecord
        {
            get
            {
                // {0:X2} prints the record code as two uppercase hex digits, so a code of 10 reads
                // "[0x0A]".
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unsupported child record [0x{0:X2}].");
            }
        }

        public static string RplReaderUnexpectedRecord
        {
            get
            {
                // Two arguments are required: {0} is the record code in two-digit hex and {1} is
                // the list of expected records, inserted as its plain string text.
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unexpected record [0x{0:X2}], one of following records expected: [{1}].");
            }
        }

        public static string RplReaderInvalidStreamPrefix
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "RPL stream should start with \"{0}\" prefix.");
            }
        }

        public static string RplReaderReportRecNotFound
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Report record not found.");
            }
        }

        public static string RplReaderReportPropertiesRecNotFound
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "ReportProperties record not found.");
            }
        }

        public static string RplReaderValueNotExists
        {
            get
            {
                return Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "RPL record [{0}] has no value with code [0x{1:X2}].");
            }
        }
    }
}
