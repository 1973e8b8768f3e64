/*
 * Holds report styling and page layout as serializable settings objects, plus a lazily built
 * default set. Nested settings objects are created once, by field initializers or the constructor,
 * and exposed through get-only properties. Code therefore changes their members in place rather
 * than replacing them; the object initializer in DefaultSettings does the same.
 * AggregateReportSettings carries four string names for an aggregate report alongside.
 */
using System;
using System.Drawing;
using C1.Report;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class FontHolder
    {
        /// <summary>
        /// A single static 6-point Segoe UI font, created once and shared by every user of
        /// FontHolder.
        /// </summary>
        public static readonly Font DefaultFont = new Font(new FontFamily("Segoe UI"), 6);
    }

    /// <summary>
    /// Marked Serializable together with every nested settings class, so the whole settings tree
    /// can go through .NET serialization.
    /// </summary>
    [Serializable]
    public class ReportSettings
    {
        #region Properties

        #region Global Properties

        public string FontName { get; set; }
        public float FontSize { get; set; }

        #endregion

        #region Layout

        [Serializable]
        public class LayoutSettings
        {
            public OrientationEnum Orientation { get; set; }
            public double Width { get; set; }
            public double MarginLeft { get; set; }
            public double MarginRight { get; set; }
            public double MarginTop { get; set; }
            public double MarginBottom { get; set; }

            /// <summary>
            /// Write-only shortcut: assigning Margin = 360 sets all four margins to 360. With no
            /// getter, margins can only be read through the individual properties.
            /// </summary>
            public double Margin
            {
                set
                {
                    MarginBottom = value;
                    MarginLeft = value;
                    MarginRight = value;
                    MarginTop = value;
                }
            }
        }

        /// <summary>
        /// Get-only, so the instance made in the constructor is the only one. DefaultSettings
        /// writes into it with the nested "Layout = { ... }" syntax instead of assigning a new
        /// object.
        /// </summary>
        public LayoutSettings Layout { get; }

        #endregion

        #region Sections

        [Serializable]
        public class SectionSettings
        {
            
        }

        [Serializable]
        public class SectionHeadersSettings {
            /// <summary>
            /// The four levels are fixed instances. DefaultSettings gives them descending sizes of
            /// 11, 9, 7 and 6.
            /// </summary>
            public SectionHeaderSettings Section1 { get; } = new SectionHeaderSettings();

            public SectionHeaderSettings Section2 { get; } = new SectionHeaderSettings();

            public SectionHeaderSettings Section3 { get; } = new SectionHeaderSettings();

            public SectionHeaderSettings Section4 { get; } = new SectionHeaderSettings();
        }

        [Serializable]
        public class SectionHeaderSettings {
            public Color Color { get; set; }
            public float Size { get; set; }
            public string FontName { get; set; }
            public bool Bold { get; set; }
            /// <summary>
            /// Only two styles can come out: Bold true gives FontStyle.Bold and false gives
            /// Regular.
            /// </summary>
            public FontStyle FontStyle => this.Bold ? FontStyle.Bold : FontStyle.Regular;

            public Color BorderColor { get; set; }
        }

        [Serializable]
        public class FieldSetting {
            public bool Bold { get; set; }
            public byte GdiCharSet { get; set; }
            public bool Italic { get; set; }
            public float Size { get; set; }
            public bool Strikethrough { get; set; }
            public bool Underline { get; set; }
            public string FontName { get; set; }
            public BorderStyleEnum BorderStyle { get; set; }
            public double LineWidth { get; set; }
        }
        
        [Serializable]
        public class PageSettings
        {
            
        }

        /// <summary>
        /// Each FieldSetting starts with default members (false, 0, a null name and the enum's zero
        /// border style). Only the members named in DefaultSettings change, so DetailLine and
        /// HeaderLine there keep a null FontName.
        /// </summary>
        public FieldSetting DetailFieldHeader { get; } = new FieldSetting();

        public FieldSetting DetailFieldValue { get; } = new FieldSetting();

        public FieldSetting HeaderLine { get; } = new FieldSetting();

        public SectionHeadersSettings SectionHeaders { get; } = new SectionHeadersSettings();

        public FieldSetting PageHeaderField { get; } = new FieldSetting();

        public FieldSetting PageSubHeaderField { get; } = new FieldSetting();

        public FieldSetting DetailLine { get; } = new FieldSetting();

        public PageSettings HeaderPage { get; } = new PageSettings();
        public ReportSettings()
        {
            // Layout has no field initializer, so it is created here. Without this, the nested
            // initializer in DefaultSettings would write into a null Layout.
            this.Layout = new LayoutSettings();
        }
        #endregion

        #endregion

        /// <summary>
        /// Backing cache for DefaultSettings, null until the getter first runs.
        /// </summary>
        private static ReportSettings _DefaultSettings = null;
        public static ReportSettings DefaultSettings {
            get {
                // Built only on the first read. Later reads return the same object, so a change
                // any caller makes to it is seen by every later reader of DefaultSettings.
                if (_DefaultSettings == null) {
                    #region Defaults

                    // Members not listed here keep their initial values. For example, Italic,
                    // Underline, Strikethrough and GdiCharSet stay false or 0 on every
                    // FieldSetting, and LineWidth is set only on HeaderLine.
                    _DefaultSettings = new ReportSettings {
                        #region Global

                        FontName = "Segoe UI",
                        FontSize = 9,

                        #endregion

                        #region Layout

                        Layout = {
                            Orientation = OrientationEnum.Landscape,
                            Width = 15120,
                            MarginLeft = 360,
                            MarginRight = 360,
                            MarginTop = 1440,
                            MarginBottom = 720
                        },

                        #endregion

                        #region Fields

                        PageHeaderField = {
                            Bold = true,
                            FontName = "Segoe UI",
                            Size = 14.25f
                        },

                        PageSubHeaderField = {
                            Bold = false,
                            FontName = "Segoe UI",
                            Size = 12f
                        },

                        DetailLine = {
                            BorderStyle = BorderStyleEnum.Solid,
                            Size = 9
                        },

                        DetailFieldHeader = {
                            Bold = true,
                            Size = 8.25f,
                            FontName = "Segoe UI Light"
                        },

                        DetailFieldValue = {
                            Bold = false,
                            Size = 8.25f,
                            FontName = "Segoe UI Light"
                        },

                        HeaderLine = {
                            Size = 9,
                            BorderStyle = BorderStyleEnum.Solid,
                            LineWidth = 40
                        },

                        #endregion

                        SectionHeaders = {
                            Section1 = {
                                Color = Color.FromArgb(255, 219, 219, 219),
                                BorderColor = Color.FromArgb(255, 0, 0, 150),
                                FontName = "Segoe UI",
                                Bold = true,
                                Size = 11f,
                            },
                            Section2 = {
                                Color = Color.White,
                                BorderColor = Color.FromArgb(255, 0, 0, 150),
                                FontName = "Segoe UI",
                                Bold = true,
                                Size = 9f,
                            },
                            Section3 = {
                                Color = Color.CadetBlue,
                                BorderColor = Color.FromArgb(255, 0, 0, 150),
                                FontName = "Segoe UI",
                                Bold = true,
                                Size = 7f,
                            },
                            Section4 = {
                                Color = Color.CornflowerBlue,
                                BorderColor = Color.FromArgb(255, 0, 0, 150),
                                FontName = "Segoe UI",
                                Bold = true,
                                Size = 6f,
                            }
                        }
                    };

                    #endregion
                }

                return _DefaultSettings;
            }
        }

    }

    /// <summary>
    /// Four independent string properties with no defaults, each null until assigned.
    /// </summary>
    [Serializable]
    public class AggregateReportSettings
    {
        public string AggregateEntityKey { get; set;}
        public string SummaryField { get; set; }
        public string GroupingFieldSource { get; set; }
        public string GroupByField { get; set; }
    }
}
