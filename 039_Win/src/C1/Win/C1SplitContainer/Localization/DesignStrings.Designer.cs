namespace C1.Win.C1SplitContainer.Localization
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class DesignStrings
    {
        private static ResourceManager _rm;
        private static CultureInfo _ci;

        /// <summary>
        /// Gets or sets the resource manager.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return _rm;
            }
            set
            {
                _rm = value;
            }
        }

        /// <summary>
        /// Gets the UI culture.
        /// </summary>
        public static CultureInfo UICulture
        {
            get
            {
                if (null == _ci)
                {
                    _ci = CultureInfo.CurrentUICulture;
                }
                return _ci;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Categorized.
        /// </summary>
        public static string Categorized
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Categorized");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Alphabetic.
        /// </summary>
        public static string Alphabetic
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Alphabetic");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Reset.
        /// </summary>
        public static string Reset
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Reset");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Description.
        /// </summary>
        public static string Description
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "&Description");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}.{1} Collection Editor.
        /// </summary>
        public static string CollectionEditorTitle
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "{0}.{1} Collection Editor");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Panel {0}.
        /// </summary>
        public static string PanelName
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Panel {0}");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Add a new C1SplitterPanel.
        /// </summary>
        public static string AddNewPanel
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add a new C1SplitterPanel");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit Image Collection.
        /// </summary>
        public static string EditImageCollection
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit Image Collection");
            }
        }

        public static class Actions
        {
            /// <summary>
            /// Looks up a localized string similar to Add Panel.
            /// </summary>
            public static string AddPanel
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Add Panel");
                }
            }
            /// <summary>
            /// Looks up a localized string similar to Edit Panels.
            /// </summary>
            public static string EditPanels
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Edit Panels");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Visual Style.
            /// </summary>
            public static string VisualStyle
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Visual Style");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Splitter Width.
            /// </summary>
            public static string SplitterWidth
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Splitter Width");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Splitter Color.
            /// </summary>
            public static string SplitterColor
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Splitter Color");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Fixed Line Color.
            /// </summary>
            public static string FixedLineColor
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Fixed Line Color");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Header Height.
            /// </summary>
            public static string HeaderHeight
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Header Height");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Line Below Header.
            /// </summary>
            public static string LineBelowHeader
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Line Below Header");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to About C1SplitContainer.
            /// </summary>
            public static string About
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "About C1SplitContainer");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Dock in Parent Container.
            /// </summary>
            public static string DockInParentContainer
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Dock in Parent Container");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Undock in Parent Container.
            /// </summary>
            public static string UndockInParentContainer
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Undock in Parent Container");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Text.
            /// </summary>
            public static string Text
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Text Align.
            /// </summary>
            public static string TextAlign
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text Align");
                }
            }
            /// <summary>
            /// Looks up a localized string similar to Border Width.
            /// </summary>
            public static string BorderWidth
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Border Width");
                }
            }
            /// <summary>
            /// Looks up a localized string similar to Dock.
            /// </summary>
            public static string Dock
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Dock");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Keep Relative Size.
            /// </summary>
            public static string KeepRelativeSize
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Keep Relative Size");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Resizable.
            /// </summary>
            public static string Resizable
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Resizable");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Resize While Dragging Splitter.
            /// </summary>
            public static string ResizeWhileDraggingSplitter
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Resize While Dragging Splitter");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Collapsible.
            /// </summary>
            public static string Collapsible
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Collapsible");
                }
            }

            /// <summary>
            /// Looks up a localized string similar to Show Close Button.
            /// </summary>
            public static string ShowCloseButton
            {
                get
                {
                    return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Show Close Button");
                }
            }
        }

    }
}
