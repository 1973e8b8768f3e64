using System.Reflection;
using C1.Win.Localization;

namespace C1.Win.FlexViewer.Localization
{
    /// <summary>
    /// The viewer's user-facing texts: each property gives the text stored under "Group.Name" in
    /// <see cref="ResourceManager"/> for the <see cref="UICulture"/>, else its English text.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// This is settable, so the source of translated texts can be replaced at run time. Each
        /// property reads its text again on every access, so texts read after a replacement come
        /// from the new source.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// This is read from the current thread on every access. A culture change applies to the
        /// next text read, and two threads can get different languages.
        /// </summary>
        public static System.Globalization.CultureInfo UICulture
        {
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture; }
        }

        /// <summary>
        /// The nested class name is the group part of each key and the property name is the other
        /// part, since each getter passes its own method. Renaming either one moves the text to a
        /// different key, and existing translations no longer match it.
        /// </summary>
        public static class Misc
        {
            public static string Export
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export"); }
            }

            /// <summary>
            /// The English text has the placeholders {0} and {1}. A translation needs both indexes
            /// to take the same two arguments, as in "Exporting Report to PDF...".
            /// </summary>
            public static string ExportingFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Exporting {0} to {1}..."); }
            }

            public static string ExportedFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} saved to {1}."); }
            }

            public static string ErrorFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Error: {0}"); }
            }

            public static string ErrorMessageTitle
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Error"); }
            }

            public static string NoMatchesFound
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "No matches found."); }
            }

            public static string PageLoadingFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Loading page {0}..."); }
            }

            public static string PaneIsBusy
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The viewer is busy."); }
            }

            /// <summary>
            /// The English text is only the placeholder, so the job name is the argument itself. A
            /// translation can add words around {0}.
            /// </summary>
            public static string PrintJobNameFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0}"); }
            }

            public static string PrintingRequiresDirect2D11
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Printing requires Direct2D 1.1, which is not available on this machine."); }
            }

            public static string ReadyStatus
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Ready"); }
            }

            public static string RequiresWindows7PlatformUpdate
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Direct2D 1.1 is not available. On Windows 7 it requires the Platform Update."); }
            }

            public static string XpsExportRequiresDirect2D11
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Export to XPS requires Direct2D 1.1, which is not available on this machine."); }
            }

            public static string Searching
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Searching..."); }
            }
        }

        /// <summary>
        /// Key group "Parameter". Its texts label parameter values and prompts.
        /// </summary>
        public static class Parameter
        {
            public static string AllLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(All)"); }
            }

            public static string ApplyParameters
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Apply Parameters"); }
            }

            public static string FalseLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "No"); }
            }

            /// <summary>
            /// A translation needs both {0} and {1}. Dropping one leaves that argument out of the
            /// message.
            /// </summary>
            public static string InvalidValueFmt
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' is not a valid value of type {1}."); }
            }

            public static string NullLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Null"); }
            }

            public static string NoneLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "(None)"); }
            }

            public static string ParametersHeader
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Parameters"); }
            }

            public static string SelectAllLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Select All"); }
            }

            public static string SelectValue
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "<Select a value>"); }
            }

            public static string TrueLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Yes"); }
            }

            public static string ValueNotSpecified
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "A value must be specified."); }
            }
        }

        /// <summary>
        /// Key group "ZoomDialog". Renaming this class changes the key of every zoom dialog text
        /// below.
        /// </summary>
        public static class ZoomDialog
        {
            public static string DialogCaption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Zoom"); }
            }

            public static string AutoZoomGroupBox
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Auto Zoom"); }
            }

            public static string ActualSizeOption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "100%"); }
            }

            public static string PageWidthOption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Page Width"); }
            }

            public static string WholePageOption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Whole Page"); }
            }

            public static string CustomZoomOption
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Custom"); }
            }

            public static string ZoomLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Zoom %"); }
            }

            public static string WideLayoutCheck
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Wide Layout"); }
            }

            public static string FacingPagesCheck
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Facing Pages"); }
            }

            public static string ContinuousCheck
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Continuous"); }
            }

            public static string PageColumnsLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Page Columns"); }
            }

            public static string PageRowsLabel
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Page Rows"); }
            }

            public static string NoRotationItem
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "No Rotation"); }
            }

            public static string Rotate90ClockwiseItem
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate 90° Clockwise"); }
            }

            public static string Rotate90CounterClockwiseItem
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate 90° Counter-Clockwise"); }
            }

            public static string Rotate180Item
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rotate 180°"); }
            }

            public static string CloseButton
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Close"); }
            }
        }
    }
}
