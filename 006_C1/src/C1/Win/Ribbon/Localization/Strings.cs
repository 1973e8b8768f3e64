using System.Reflection;
using C1.Win.Localization;

namespace C1.Win.Ribbon.Localization
{
    /// <summary>
    /// Strings of the ribbon controls at run time, in nested classes by kind.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Messages of the ribbon controls at run time.
        /// </summary>
        public static class MiscStrings
        {
            /// <summary>
            /// Gets a localized string similar to The value of {1} must be greater than or equal to {0} and less than or equal to {2}.
            /// </summary>
            public static string MustBeGreaterOrEqual
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value of {1} must be greater than or equal to {0} and less than or equal to {2}."); }
            }

            /// <summary>
            /// Gets a localized string similar to The value {0} of {1} must be less than or equal to {2}.
            /// </summary>
            public static string MustBeLessOrEqual
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value {0} of {1} must be less than or equal to {2}."); }
            }

            /// <summary>
            /// Gets a localized string similar to The value of {0} must be positive.
            /// </summary>
            public static string ValueMustBePositive
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value of {0} must be positive."); }
            }
        }

        /// <summary>
        /// Commands of the ribbon's context menu.
        /// </summary>
        public static class ContextMenu
        {
            /// <summary>
            /// Gets a localized string similar to Add to Quick Access Toolbar.
            /// </summary>
            public static string AddToQat
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add to Quick Access Toolbar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Remove from Quick Access Toolbar.
            /// </summary>
            public static string RemoveFromQat
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Remove from Quick Access Toolbar"); }
            }

            /// <summary>
            /// Gets a localized string similar to Show Quick Access Toolbar Below the Ribbon.
            /// </summary>
            public static string ShowQatBelow
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Show Quick Access Toolbar Below the Ribbon"); }
            }

            /// <summary>
            /// Gets a localized string similar to Show Quick Access Toolbar Above the Ribbon.
            /// </summary>
            public static string ShowQatAbove
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Show Quick Access Toolbar Above the Ribbon"); }
            }

            /// <summary>
            /// Gets a localized string similar to Minimize the Ribbon.
            /// </summary>
            public static string Minimize
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Minimize the Ribbon"); }
            }
        }

        /// <summary>
        /// ToolTips of the caption buttons of a ribbon form.
        /// </summary>
        public static class WindowButtons
        {
            /// <summary>
            /// Gets a localized string similar to Close.
            /// </summary>
            public static string Close
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Close"); }
            }

            /// <summary>
            /// Gets a localized string similar to Help.
            /// </summary>
            public static string Help
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Help"); }
            }

            /// <summary>
            /// Gets a localized string similar to Maximize.
            /// </summary>
            public static string Maximize
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Maximize"); }
            }

            /// <summary>
            /// Gets a localized string similar to Minimize.
            /// </summary>
            public static string Minimize
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Minimize"); }
            }

            /// <summary>
            /// Gets a localized string similar to Restore Down.
            /// </summary>
            public static string RestoreDown
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Restore Down"); }
            }

            /// <summary>
            /// Gets a localized string similar to Restore Up.
            /// </summary>
            public static string RestoreUp
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Restore Up"); }
            }
        }

        /// <summary>
        /// ToolTips of the date picker calendar.
        /// </summary>
        public static class Calendar
        {
            /// <summary>
            /// Gets a localized string similar to Next month.
            /// </summary>
            public static string NextMonth
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Next month"); }
            }

            /// <summary>
            /// Gets a localized string similar to Next year.
            /// </summary>
            public static string NextYear
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Next year"); }
            }

            /// <summary>
            /// Gets a localized string similar to Previous month.
            /// </summary>
            public static string PreviousMonth
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Previous month"); }
            }

            /// <summary>
            /// Gets a localized string similar to Previous year.
            /// </summary>
            public static string PreviousYear
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Previous year"); }
            }

            /// <summary>
            /// Gets a localized string similar to Today.
            /// </summary>
            public static string Today
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Today"); }
            }
        }

        /// <summary>
        /// ToolTips of the colour picker swatches.
        /// </summary>
        public static class ColorPickerStrings
        {
            /// <summary>
            /// Gets a localized string similar to {0} ({1}).
            /// </summary>
            public static string ColorWithDescription
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} ({1})"); }
            }

            /// <summary>
            /// Gets a localized string similar to {0}, Darker {1}%.
            /// </summary>
            public static string DarkerColor
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0}, Darker {1}%"); }
            }

            /// <summary>
            /// Gets a localized string similar to {0} ({1}), Darker {2}%.
            /// </summary>
            public static string DarkerColorWithDescription
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} ({1}), Darker {2}%"); }
            }

            /// <summary>
            /// Gets a localized string similar to {0}, Lighter {1}%.
            /// </summary>
            public static string LighterColor
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0}, Lighter {1}%"); }
            }

            /// <summary>
            /// Gets a localized string similar to {0} ({1}), Lighter {2}%.
            /// </summary>
            public static string LighterColorWithDescription
            {
                get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0} ({1}), Lighter {2}%"); }
            }
        }
    }
}
