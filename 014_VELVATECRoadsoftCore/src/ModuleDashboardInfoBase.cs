/*
 * Provides the shared state and chart drawing for module dashboards that show a summary chart, a
 * grid and an options property grid. Filter selections (year range, mileage type, road class,
 * ownership, bridge design and material, culvert shape, chart type) are properties that raise
 * PropertyChanged only on a real change, and most fall back lazily to a default the first time
 * they are read empty. Subclasses supply the summary list, form icon and text, grid-selection and
 * print handlers, and fill SummaryDataView. The host first hands over its controls through the
 * Setup methods, then calls UpdateChart to copy the year range out of the property grid, and
 * BuildBarChart to draw a bar or pie chart from the supplied arrays and SummaryDataView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core.Reports;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Handles the business logic for Layer Dashboard functionality, for ResourceListForm. Logic that is shared within individualy modules 
    /// regarding Layer Dashboards is shared here.
    /// </summary>
    public abstract class ModuleDashboardInfoBase : INotifyPropertyChanged
    {
        #region Boilerplate code
        /// <summary>
        /// Identifiers passed to OptionsPropertyGrid.FindProperty; numbering starts at 1, so
        /// StartYear is 1, StartYearFrom 2 and so on up to ChartSettings at 7, and the grid's
        /// property ids must match these values.
        /// </summary>
        public enum Fields
        {
            StartYear = 1, 
            StartYearFrom,
            StartYearTo,
            ChartType,
            OpenLibrary,
            ColorChart,
            ChartSettings
        }

        /// <summary>
        /// Display labels shared with subclasses; the road list properties below are built from
        /// them, so changing a value here also changes the default selections.
        /// </summary>
        public const string MILEAGETYPE = "Mileage Type";
        public const string ROADCLASS = "Road Class";
        public const string ROADTYPE = "Road Type";
        public const string ROADOWNERSHIP = "Road Ownership";
        public const string BRIDGEOWNERSHIP = "Bridge Ownership";
        public const string ALLROADS = "All Roads";
        public const string LOCALROADS = "Local Roads";
        public const string FEDAIDROADS = "Federal Aid Roads";
        public const string PAVEDROADS = "Paved Roads";
        public const string UNPAVEDROADS = "Unpaved Roads";
        public const string CITYROADS = "City Roads";
        public const string COUNTYROADS = "County Roads";
        public const string STATEROADS = "State Roads";

        #region private memebers
        // for searching by start years (begin and end)
        public bool _Search_StartYearFrom_OnOff;
        /// <summary>
        /// Backing state for the start-year filter, written by UpdateYearTo_From through the public
        /// properties so that listeners are notified.
        /// </summary>
        public bool _Search_StartYearTo_OnOff;
        public int _Search_StartYearTo;
        public int _Search_StartYearFrom;
        /// <summary>
        /// Four-entry palette used when the summary has four rows or fewer; its first entry is also
        /// the fixed colour for categories named "Satisfactory" or "Good".
        /// </summary>
        public static string[] GoodFairPoorColorValues = new string[] { "#189F74", "#EEE640", "#8E2E29", "#979797" };

        #region palettes - NEW
        /// <summary>
        /// Larger palette chosen once SummaryDataView holds more than four rows; entries are picked
        /// by category position, so category i always gets entry i.
        /// </summary>
        public static string[] ColorValues2 = new string[]{   "#979797",  "#D16100", "#EEE640", "#8E2E29", "#33CCFF", "#66CCFF", "#78ADF5", 
                                                                         "#6375E6",  "#2F5D9B", "#0066CC", "#3038C7", "#282E5B", "#b8cdab", 
                                                                        "#fbf2c4",  "#faaa93", "#82a1bf", "#FF2F80", "#D782A0", 
                                                                        "#3E706D",  "#EEC194", "#809693", "#1B4400", "#4A3B53", "#61615A", 
                                                                        "#FFAA92", "#FF90C9", "#B903AA", "#D16100", "#7B4F4B", "#A1C299", 
                                                                        "#372101", "#FFB500", "#C0B9B2", "#C2FF99", "#001E09", "#6F0062", 
                                                                        "#EEC3FF", "#456D75", "#B77B68", "#7A87A1", "#788D66",
                                                                        
                                                                        "#FF0000",  // red
                                                                        "#00FF00",  // lime
                                                                        "#0000FF",  // blue
                                                                        "#FFFF00",  // yellow
                                                                        "#FF00FF",  // magenta
                                                                        "#00FFFF",  // aqua
                                                                        "#800000",  // maroon
                                                                        "#008000",  // green
                                                                        "#000080",  // navy
                                                                        "#808000",  // olive
                                                                        "#800080",  // purple
                                                                        "#008080",  // teal
                                                                        "#C00000", 
                                                                        "#00C000", "#0000C0", "#C0C000", "#C000C0", "#00C0C0", "#FFA500", "#A52A2A", "#5F9EA0", "#7FFF00", "#D2691E", "#6495ED", "#DC143C", "#00CED1", "#9400D3", "#FF1493", "#1E90FF", "#B22222", "#228B22", "#FFD700", "#DAA520", "#ADFF2F", "#4B0082", "#F08080", "#20B2AA", "#87CEFA", "#778899", "#32CD32", "#FF6347", "#BA55D3", "#9370DB", "#3CB371", "#7B68EE", "#48D1CC", "#C71585", "#191970", "#F5FFFA", "#FFE4B5", "#FFDEAD", "#000000", "#808080", "#A9A9A9", "#D3D3D3", "#FFFFFF", "#FA8072", "#F4A460", "#2E8B57", "#A0522D", "#87CEEB", "#6A5ACD", "#708090", "#00FF7F", "#4682B4", "#D2B48C", "#008B8B", "#CD5C5C", "#F0E68C", "#E6E6FA", "#7CFC00", "#FFFACD", "#ADD8E6", "#90EE90", "#FFB6C1", "#FFA07A", "#B0C4DE", "#FFFFE0", "#00FA9A", "#FFE4E1", "#FFEFD5", "#AFEEEE", "#DB7093", "#CD853F", "#DDA0DD", "#B0E0E6", "#BC8F8F", "#4169E1", "#8B4513", "#FFF5EE", "#C0C0C0", "#FFFAFA", "#00FFCC", "#CC00FF", "#FF6600", "#66FF00", "#3366FF", "#9933CC", "#FF33CC"
                                                             };
        #endregion palettes - NEW

        /// <summary>
        /// Each list starts with one catch-all entry, which the matching getter uses as the default
        /// when no selection has been made.
        /// </summary>
        public List<string> _CulvertShapes = new List<string>() { "All Shapes" };
        public List<string> _CulvertCounties = new List<string>() { "All City/Twp" };

        public string _CulvertShape;
        public string _CulvertCounty;
        /// <summary>
        /// Starts on, so bar charts draw one coloured series per category unless the option is
        /// turned off.
        /// </summary>
        public bool _ColorChart_OnOff = true;
        public string _BridgeDesign;
        public string _BridgeMaterial;
        /// <summary>
        /// When set, the bar branch of BuildBarChart swaps the chart axes after first resetting
        /// them to upright.
        /// </summary>
        public bool InvertBridgeGraph;
        /// <summary>
        /// Starts as "Bar"; ChartTypeSelection falls back to the first of _ChartTypes only if this
        /// is later set to null or empty.
        /// </summary>
        public string _UserChartType = "Bar";
        /// <summary>
        /// Source for the MUTCDValue default; it must hold at least one entry before MUTCDValue is
        /// read with no selection, because the getter calls First.
        /// </summary>
        public BindingList<VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD> values;
        public VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD _MUTCDValue;
        #endregion private memebers

        #region public members
        public int WORKTYPE { get; set; }
        #endregion public members


        private ReportEngine _ReportEngine;
        private ViewManager _ViewManager;
        /// <summary>
        /// Read through the view manager on each access, so the constructor's viewManager must be
        /// non-null before RoadOwnership is first read.
        /// </summary>
        public FWJurisdictionType JurisdictionType { get { return _ViewManager.CurrentFrameworkVersionInfo.JurisdictionType; } }

        /// <summary>
        /// The setter raises PropertyChanged only when the value differs; the getter fills an empty
        /// selection with the first list entry, "All Shapes", without raising the event.
        /// </summary>
        public string CulvertMaterialShape
        {
            set
            {
                if (_CulvertShape != value)
                {
                    _CulvertShape = value;
                    this.OnPropertyChanged("CulvertMaterialShape");
                }
            }
            get
            {
                // Null and empty are both treated as "no selection"; the default is stored so
                // later reads return the same value.
                if (_CulvertShape.IsNullOrEmpty())
                {
                    _CulvertShape = _CulvertShapes.First();
                }
                return _CulvertShape;
            }
        }
        public string CulvertCounty
        {
            set
            {
                if (_CulvertCounty != value)
                {
                    _CulvertCounty = value;
                    this.OnPropertyChanged("CulvertCounty");
                }
            }
            get
            {
                // Same lazy default as the shape: an empty county becomes "All City/Twp" on first
                // read.
                if (_CulvertCounty.IsNullOrEmpty())
                {
                    _CulvertCounty = _CulvertCounties.First();
                }
                return _CulvertCounty;
            }
        }

        /// <summary>
        /// key: readable name, value: database value
        /// </summary>
        public abstract Dictionary<ReportInfo, string> SummaryList
        {
            get;
        }

        public abstract Icon FormIcon
        {
            get;
        }

        public abstract string FormText
        {
            get;
        }
        #endregion Boilerplate code
        

        #region Logic In ROADSOFT
        #region created to mimic ROADSOFT logic    /     boilerplate code
        #region Dashboard properties
        /// <summary>
        /// Tells the query whether the lower year bound is in use; set from the grid property's
        /// Enabled flag.
        /// </summary>
        public bool Search_StartYearFrom_OnOff
        {
            set
            {
                if (value != _Search_StartYearFrom_OnOff)
                {
                    _Search_StartYearFrom_OnOff = value;
                    this.OnPropertyChanged("Search_StartYearFrom_OnOff");
                }
            }
            get
            {
                return _Search_StartYearFrom_OnOff;
            }
        }
        public bool Search_StartYearTo_OnOff
        {
            set
            {
                if (value != _Search_StartYearTo_OnOff)
                {
                    _Search_StartYearTo_OnOff = value;
                    this.OnPropertyChanged("Search_StartYearTo_OnOff");
                }
            }
            get
            {
                return _Search_StartYearTo_OnOff;
            }
        }

        /// <summary>
        /// Upper year bound, parsed from the grid's display text in UpdateYearTo_From.
        /// </summary>
        public int Search_StartYearTo
        {
            set
            {
                if (value != _Search_StartYearTo)
                {
                    _Search_StartYearTo = value;
                    this.OnPropertyChanged("Search_StartYearTo");
                }
            }
            get
            {
                return _Search_StartYearTo;
            }
        }

        public int Search_StartYearFrom
        {
            set
            {
                if (value != _Search_StartYearFrom)
                {
                    _Search_StartYearFrom = value;
                    this.OnPropertyChanged("Search_StartYearFrom");
                }
            }
            get
            {
                return _Search_StartYearFrom;
            }
        }
        /// <summary>
        /// The first entry, "Centerline", is the default returned by MileType when nothing is
        /// selected.
        /// </summary>
        public List<string> MileageTypes { get; } = new List<string>() { "Centerline", "Lane" };

        private string _MileType;
        public string MileType
        {
            set
            {
                if (_MileType != value)
                {
                    _MileType = value;
                    this.OnPropertyChanged("MileType");
                }
            }
            get
            {
                // Lazy default: a null or empty selection becomes the first mileage type and is
                // kept.
                if (_MileType.IsNullOrEmpty())
                {
                    _MileType = MileageTypes.First();
                }
                return _MileType;
            }
        }

        private WorkTypeLookupValue _WorkType;
        /// <summary>
        /// Unlike the string selections this has no default, so it stays null until a caller sets
        /// it.
        /// </summary>
        public WorkTypeLookupValue WorkType
        {
            set
            {
                if (_WorkType != value)
                {
                    _WorkType = value;
                    this.OnPropertyChanged("WorkType");
                }
            }
            get
            {
                return _WorkType;
            }
        }
        /// <summary>
        /// Each road list begins with All Roads, which the getters below use as the default
        /// selection.
        /// </summary>
        public List<string> RoadClasses { get; } = new List<string>() { ModuleDashboardInfoBase.ALLROADS, ModuleDashboardInfoBase.FEDAIDROADS, ModuleDashboardInfoBase.LOCALROADS };

        public List<string> RoadOwnerships { get; } = new List<string>() { ModuleDashboardInfoBase.ALLROADS, ModuleDashboardInfoBase.CITYROADS, ModuleDashboardInfoBase.COUNTYROADS, ModuleDashboardInfoBase.STATEROADS };

        public List<string> RoadTypes { get; } = new List<string>() { ModuleDashboardInfoBase.ALLROADS, ModuleDashboardInfoBase.PAVEDROADS, ModuleDashboardInfoBase.UNPAVEDROADS };

        /// <summary>
        /// Order matters: the first entry is the fallback chart type.
        /// </summary>
        public List<string> _ChartTypes = new List<string>() { "Bar", "Pie" };

        public VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD MUTCDValue
        {
            set
            {
                if (_MUTCDValue != value)
                {
                    _MUTCDValue = value;
                    this.OnPropertyChanged("MUTCDValue");
                }
            }
            get
            {
                // Only null triggers the default here; the first entry of values is stored and
                // returned.
                if (_MUTCDValue == null)
                {
                    _MUTCDValue = values.First();
                }
                return _MUTCDValue;
            }
        }

        private string _RoadClass;
        public string RoadClass
        {
            set
            {
                if (_RoadClass != value)
                {
                    _RoadClass = value;
                    this.OnPropertyChanged("RoadClass");
                }
            }
            get
            {
                // A null or empty road class becomes All Roads on first read.
                if (_RoadClass.IsNullOrEmpty())
                {
                    _RoadClass = RoadClasses.First();
                }
                return _RoadClass;
            }
        }

        private string _RoadOwnership;
        public string RoadOwnership
        {
            set
            {
                if (_RoadOwnership != value)
                {
                    _RoadOwnership = value;
                    this.OnPropertyChanged("RoadOwnership");
                }
            }
            get
            {
                if (_RoadOwnership.IsNullOrEmpty())
                {
                    // The default ownership follows the current jurisdiction: state-level types
                    // get State Roads, county types County Roads, city types City Roads, and
                    // anything else All Roads.
                    switch (this.JurisdictionType)
                    {
                        case FWJurisdictionType.Default:
                        case FWJurisdictionType.JALLETEC:
                        case FWJurisdictionType.NDOT:
                        case FWJurisdictionType.SD:
                            _RoadOwnership = ModuleDashboardInfoBase.STATEROADS;
                            break;

                        case FWJurisdictionType.County:
                        case FWJurisdictionType.County_MWTBC:
                        case FWJurisdictionType.County_NDOT:
                            _RoadOwnership = ModuleDashboardInfoBase.COUNTYROADS;
                            break;

                        case FWJurisdictionType.City_MWTBC:
                        case FWJurisdictionType.City:// city
                            _RoadOwnership = ModuleDashboardInfoBase.CITYROADS;
                            break;

                        // Covers any jurisdiction value not listed above, so a new enum member
                        // defaults to All Roads.
                        default:
                            _RoadOwnership = ModuleDashboardInfoBase.ALLROADS;
                            break;
                    }
                }
                return _RoadOwnership;
            }
        }

        private string _BridgeOwnership;
        public string BridgeOwnership
        {
            set
            {
                if (_BridgeOwnership != value)
                {
                    _BridgeOwnership = value;
                    this.OnPropertyChanged("BridgeOwnership");
                }
            }
            get
            {
                if (_BridgeOwnership.IsNullOrEmpty())
                {
                    // Picks the default from the jurisdiction held by CoreDBUtils rather than the
                    // view manager; the results are plain words ("State", "County", "City", "ALL")
                    // rather than the road constants.
                    switch (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType)
                    {
                        case FWJurisdictionType.Default:
                        case FWJurisdictionType.JALLETEC:
                        case FWJurisdictionType.NDOT:
                        case FWJurisdictionType.SD:
                            _BridgeOwnership = "State";
                            break;
                        case FWJurisdictionType.County:
                        case FWJurisdictionType.County_MWTBC:
                        case FWJurisdictionType.County_NDOT:
                            _BridgeOwnership = "County";
                            break;
                        case FWJurisdictionType.City:// city
                            _BridgeOwnership = "City";
                            break;
                        // Any jurisdiction not named above, City_MWTBC included, defaults to
                        // "ALL".
                        default:
                            _BridgeOwnership = "ALL";
                            break;
                    }
                }
                return _BridgeOwnership;
            }
        }

        private List<string> _BridgeOwnerships;
        public List<string> BridgeOwnerships
        {
            get
            {
                if (_BridgeOwnerships == null)
                {
                    // Queried once and cached: only custodians that own at least one Bridge_Data
                    // row are listed, ordered by code, with "ALL" added in front; only the
                    // Description column is kept, and because DISTINCT covers description and code
                    // together, one description under two codes appears twice.
                    _BridgeOwnerships = new string[] { "ALL" }.Concat(DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT DISTINCT z.Description, z.Code FROM dbo.zlkBRIDGE_Custodian z INNER JOIN dbo.Bridge_Data b ON z.Code=b.Owner ORDER BY z.Code")
                        .AsEnumerable()
                        .Select(r => r[0].ToString())).ToList();
                }
                return _BridgeOwnerships;
            }
        }

        private string _RoadType;
        public string RoadType
        {
            set
            {
                if (_RoadType != value)
                {
                    _RoadType = value;
                    this.OnPropertyChanged("RoadType");
                }
            }
            get
            {
                if (_RoadType.IsNullOrEmpty())
                {
                    _RoadType = RoadTypes.First();
                }
                return _RoadType;
            }
        }


        /// <summary>
        /// Currently only refreshes the year range from the property grid; the chart itself is
        /// drawn by BuildBarChart.
        /// </summary>
        public void UpdateChart()
        {
            UpdateYearTo_From();
        }

        public void UpdateYearTo_From()
        {
            // Runs only if the grid holds a StartYear property, so SetupOptionsPropertyGrid must
            // have supplied the grid; the From and To properties are then assumed to exist as
            // well.
            if (OptionsPropertyGrid.FindProperty((int)Fields.StartYear).Property != null)
            {
                this.Search_StartYearTo_OnOff = OptionsPropertyGrid.FindProperty((int)Fields.StartYearTo).Property.Enabled;
                // int.Parse throws if the display text is not a whole number, so the grid must
                // always show numeric years here.
                this.Search_StartYearTo = int.Parse(OptionsPropertyGrid.FindProperty((int)Fields.StartYearTo).Property.Value.DisplayString);
                this.Search_StartYearFrom_OnOff = OptionsPropertyGrid.FindProperty((int)Fields.StartYearFrom).Property.Enabled;
                this.Search_StartYearFrom = int.Parse(OptionsPropertyGrid.FindProperty((int)Fields.StartYearFrom).Property.Value.DisplayString);
            }
        }

        /// <summary>
        /// The valid bridge design list
        /// </summary>
        /// <returns></returns>
        private List<string> _BridgeDesigns;
        public List<string> BridgeDesigns
        {
            get
            {
                if (_BridgeDesigns == null)
                {
                    // Loaded once from the design lookup table and cached; "ALL" comes first and
                    // is therefore the default design, and with no ORDER BY the rest follow
                    // database order.
                    _BridgeDesigns = new string[] { "ALL" }.Concat(DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT DISTINCT z.Description, z.Code FROM dbo.zlkBRIDGE_Design z")
                        .AsEnumerable()
                        .Select(r => r[0].ToString())).ToList();
                }
                return _BridgeDesigns;
            }
        }

        public string BridgeDesign
        {
            set
            {
                if (_BridgeDesign != value)
                {
                    _BridgeDesign = value;
                    this.OnPropertyChanged("BridgeDesign");
                }
            }
            get
            {
                if (_BridgeDesign.IsNullOrEmpty())
                {
                    // The default is "ALL", the first entry, which also triggers the database load
                    // on first use.
                    _BridgeDesign = BridgeDesigns.First();
                }
                return _BridgeDesign;
            }
        }

        /// <summary>
        /// The valid bridge material list
        /// </summary>
        /// <returns></returns>
        private List<string> _BridgeMaterials;
        public List<string> BridgeMaterials
        {
            get
            {
                if (_BridgeMaterials == null)
                {
                    // Same caching as BridgeDesigns, taken from the material lookup table.
                    _BridgeMaterials = new string[] { "ALL" }.Concat(DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT DISTINCT z.Description, z.Code FROM dbo.zlkBRIDGE_Material z")
                        .AsEnumerable()
                        .Select(r => r[0].ToString())).ToList();
                }
                return _BridgeMaterials;
            }
        }

        public string BridgeMaterial
        {
            set
            {
                if (_BridgeMaterial != value)
                {
                    _BridgeMaterial = value;
                    this.OnPropertyChanged("BridgeMaterial");
                }
            }
            get
            {
                if (_BridgeMaterial.IsNullOrEmpty())
                {
                    // An empty material falls back to "ALL", loading the list first if needed.
                    _BridgeMaterial = BridgeMaterials.First();
                }
                return _BridgeMaterial;
            }
        }

        /// <summary>
        /// Returns the live list, so callers that change it also change the fallback used by
        /// ChartTypeSelection.
        /// </summary>
        public List<string> ChartTypes
        {
            get 
            {
                return _ChartTypes;
            }
        }

        /// <summary>
        /// BuildBarChart compares this value exactly with "Bar" and "Pie", case included; any other
        /// text leaves the chart unchanged.
        /// </summary>
        public string ChartTypeSelection
        {
            set
            {
                if (value != _UserChartType)
                {
                    _UserChartType = value;
                    this.OnPropertyChanged("ChartTypeSelection");
                }
            }
            get
            {
                if (_UserChartType.IsNullOrEmpty())
                {
                    _UserChartType = _ChartTypes.First();
                }
                return _UserChartType;
            }
        }
        
        /// <summary>
        /// Read by BuildBarChart only in the bar branch; the pie branch always colours its slices.
        /// </summary>
        public bool ColorChart_OnOff
        {
            set
            {
                if (value != _ColorChart_OnOff)
                {
                    _ColorChart_OnOff = value;
                    this.OnPropertyChanged("ColorChart_OnOff");
                }
            }
            get
            {
                return _ColorChart_OnOff;
            }
        }
        #endregion Dashboard properties

        /// <summary>
        /// Only stores the collaborators; controls arrive later through the Setup methods, so
        /// Chart, grids and SummaryDataView are null until then.
        /// </summary>
        protected ModuleDashboardInfoBase(ViewManager viewManager, ReportEngine reportEngine)
        {
            _ViewManager = viewManager;
            _ReportEngine = reportEngine;
        }

        /// <summary>
        /// Draws into Chart, which SetupChart must have set. The bar branch uses the arrays passed
        /// in; the pie branch takes labels and values from SummaryDataView and uses YChartData only
        /// for the total. XChartData and YChartData are matched by index, one category per
        /// position.
        /// </summary>
        public void BuildBarChart(string userChartType, string header, string legend, string YChartLabel, decimal[] YChartData, string XChartLabel, string[] XChartData)
        {
            // Group 0 holds every series in both branches; group 1 is only cleared.
            ChartGroup group = this.Chart.ChartGroups.Group0;
            if (userChartType.Equals("Bar"))
            {
                this.Chart.ChartArea.Inverted = false;
                // Series, labels and axis value labels left by an earlier draw are cleared first,
                // so switching between bar and pie or redrawing does not stack old data.
                this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
                this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
                this.Chart.ChartGroups.Group0.Use3D = false;
                this.Chart.ChartLabels.LabelsCollection.Clear();
                this.Chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
                this.Chart.ChartArea.AxisX.ValueLabels.Clear();
                this.Chart.ChartArea.AxisY.ValueLabels.Clear();
                // Inversion is reset to false just above, so the flag is applied fresh on each
                // draw.
                if (InvertBridgeGraph)
                {
                    this.Chart.ChartArea.Inverted = true;
                }

                // Bars sit at integer x positions 0 to n-1; the half-unit margins centre them, for
                // example 3 categories give an axis from -0.5 to 2.5.
                this.Chart.ChartArea.AxisX.Min = -0.5;
                this.Chart.ChartArea.AxisX.Max = XChartData.Length - .5;

                group.ChartType = Chart2DTypeEnum.Bar;
                ChartDataSeriesCollection dataSeriesCollection = group.ChartData.SeriesList;
                C1.Win.C1Chart.Bar bar = group.Bar;
                bar.ClusterOverlap = 100;
                // Bars narrow as categories grow but never below 50: 10 categories give 90, 60 or
                // more give 50.
                bar.ClusterWidth = Math.Max(50, 100 - XChartData.Length);

                // Coloured mode adds one series per category so each bar can carry its own colour,
                // with full overlap so they share one slot per x position.
                if (ColorChart_OnOff)
                {
                    string[] colorValues = GoodFairPoorColorValues.ToArray();
                    C1.Win.C1Chart.Axis axis = this.Chart.ChartArea.AxisX;
                    axis.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;

                    // The palette is chosen by the number of summary rows rather than by the
                    // length of XChartData, so the two are expected to match.
                    if (this.SummaryDataView.Count > 4)
                    {
                        colorValues = ColorValues2.ToArray();
                    }
                    for (int i = 0; i < XChartData.Length; i++)
                    {
                        // Each series holds a single point at x = i with height YChartData[i]; for
                        // example category 2 with value 14.5 becomes point (2, 14.5).
                        ChartDataSeries chartDataSeries = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();

                        chartDataSeries.Label = YChartLabel;
                        chartDataSeries.PointData.Length = 1;
                        chartDataSeries.Y[0] = YChartData[i];
                        chartDataSeries.X[0] = i;
                        String newcolor = colorValues[i].ToString();
                        // A category named exactly "Satisfactory" or "Good" always gets the first
                        // GoodFairPoor colour whatever its position; any other name keeps the
                        // positional colour.
                        if (XChartData[i].ToSafeString().Equals("Satisfactory") || XChartData[i].ToSafeString().Equals("Good")){
                            newcolor = "#189F74";
                        }else{ 
                            newcolor = colorValues[i].ToString();
                        }
                        Color color = System.Drawing.ColorTranslator.FromHtml(newcolor);
                        chartDataSeries.LineStyle.Color = color;
                        chartDataSeries.LineStyle.Thickness = 3;
                        chartDataSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                        // Value labels replace the numeric x ticks with category names at each
                        // integer position, which works because AnnoMethod was set to ValueLabels
                        // above.
                        C1.Win.C1Chart.ValueLabel valueLabel = axis.ValueLabels.AddNewLabel();
                        valueLabel.NumericValue = (double)i;
                        valueLabel.Text = XChartData[i];

                    }
                }
                else
                {
                    // Without colouring, all categories go into one series, so every bar has one
                    // colour.
                    ChartDataSeries chartDataSeries = dataSeriesCollection.AddNewSeries();
                    chartDataSeries.Label = YChartLabel;
                    chartDataSeries.X.CopyDataIn(XChartData);
                    chartDataSeries.Y.CopyDataIn(YChartData);
                }
                C1.Win.C1Chart.Area area = this.Chart.ChartArea;
                area.AxisX.Text = XChartLabel;
                area.AxisY.Text = YChartLabel;
                this.Chart.ChartArea.AxisX.Visible = true;
                this.Chart.ChartArea.AxisY.Visible = true;
                // The Y axis always starts at zero so bar heights compare from a common base.
                area.AxisY.Min = 0;
                this.Chart.Header.Visible = true;
                this.Chart.Header.Text = header;
                // Bars are named by the axis labels, so the legend is hidden, though its text is
                // still stored.
                this.Chart.Legend.Visible = false;
                this.Chart.Legend.Text = legend;
                this.Chart.ChartGroups.Group0.Use3D = false;
                this.Chart.ChartArea.PlotArea.View3D.Depth = 0;
                this.Chart.ChartArea.PlotArea.View3D.Elevation = 0;
                this.Chart.ToolTip.Enabled = false;
                this.Chart.Invalidate();
            }
            else if (userChartType.Equals("Pie"))
            {
                // Each value is turned into text and back into a decimal before summing; this
                // total is the divisor for every slice percentage.
                decimal sumAll = YChartData.AsEnumerable().Sum(r => decimal.Parse(r.ToSafeString()));

                // Pie mode sets inversion on and does not consult InvertBridgeGraph.
                this.Chart.ChartArea.Inverted = true;
                this.Chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
                this.Chart.ChartGroups[0].ChartData.SeriesList.Clear();
                this.Chart.ChartGroups[1].ChartData.SeriesList.Clear();
                this.Chart.ChartLabels.LabelsCollection.Clear();

                this.Chart.ChartArea.Style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
                Style style = this.Chart.ChartLabels.DefaultLabelStyle;
                style.BackColor = SystemColors.Info;
                style.Opaque = true;
                style.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.Solid;

                string[] colorValues = GoodFairPoorColorValues.ToArray();
                // Same palette rule as the bar branch: more than four rows switch to the large
                // palette.
                if (this.SummaryDataView.Count > 4)
                {
                    colorValues = ColorValues2.ToArray();
                }

                int index = 0;
                // Slices come from SummaryDataView in view order: column 0 is the slice name and
                // column 1 its value, so the view's sort and filter decide slice order.
                foreach (DataRowView item in SummaryDataView)
                {
                    DataRow dataRow = item.Row;

                    ChartDataSeries chartDataSeries = this.Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();

                    chartDataSeries.PointData.Length = 1;
                    decimal yValue = 0;
                    // A value that does not parse leaves yValue at 0, giving an empty slice
                    // instead of an exception.
                    decimal.TryParse(dataRow[1].ToSafeString(), out yValue);
                    // Share of the total formatted as a percentage using the current culture; a
                    // value of 25 out of 200 gives 0.125, shown as 12.50 % under en-US.
                    string percent = string.Format("{0:P}", (double)((double)yValue / (double)sumAll));
                    chartDataSeries.Y[0] = yValue;
                    chartDataSeries.Label = dataRow[0].ToString() + " (" + percent + ")";
                    String newcolor = colorValues[index].ToString();
                    // Same naming rule as the bars: "Satisfactory" or "Good" slices get the first
                    // GoodFairPoor colour.
                    if (dataRow[0].ToSafeString().Equals("Satisfactory") || dataRow[0].ToSafeString().Equals("Good"))
                    {
                        newcolor = "#189F74";
                    }
                    else
                    {
                        newcolor = colorValues[index].ToString();
                    }
                    int result; int.TryParse(dataRow[0].ToSafeString(), out result);
                    Color color = System.Drawing.ColorTranslator.FromHtml(newcolor);

                    chartDataSeries.LineStyle.Color = color;
                   String TooltipText = dataRow[1].ToString();
                    chartDataSeries.TooltipText = TooltipText;


                    // One label per slice, attached by data index to the series with the same
                    // index, so label i always sits beside slice i.
                    C1.Win.C1Chart.Label label = this.Chart.ChartLabels.LabelsCollection.AddNewLabel();
                    label.AttachMethod = AttachMethodEnum.DataIndex;

                    C1.Win.C1Chart.AttachMethodData amd = label.AttachMethodData;
                    amd.GroupIndex = 0;
                    amd.PointIndex = 0;
                    // index runs in step with series creation, which is what ties this label and
                    // the palette entry to the current slice.
                    amd.SeriesIndex = index;

                    label.Text = percent;
                    label.Compass = LabelCompassEnum.West;
                    label.Connected = true;
                    // Labels sit 25 units west of their point with a connector line, and show the
                    // percentage while the tooltip shows the raw value.
                    label.Offset = 25;
                    label.Visible = true;
                    label.TooltipText = TooltipText;

                    index++;



                }
                this.Chart.Header.Text = header;
                this.Chart.ChartArea.AxisX.Visible = false;
                this.Chart.ChartArea.AxisY.Visible = false;
                this.Chart.Legend.Visible = true;
                this.Chart.Legend.Text = legend;
                // The pie is drawn in 3D at depth 10 and elevation 45, while the bar branch resets
                // both to 0.
                this.Chart.ChartGroups.Group0.Use3D = true;
                this.Chart.ChartArea.PlotArea.View3D.Depth = 10;
                this.Chart.ChartArea.PlotArea.View3D.Elevation = 45;
                this.Chart.ToolTip.Enabled = true;
                this.Chart.ToolTip.PlotElement = PlotElementEnum.Points;
                this.Chart.Visible = true;
                this.Chart.Invalidate();
            }





        }
        /// <summary>
        /// Control references stored by the Setup methods; all stay null until the host calls them.
        /// </summary>
        public C1Chart Chart { get; set; }
        public C1FlexGrid FlexGrid { get; set; }
        public Button PrintButton { get; set; }
        public VisualHint.SmartPropertyGrid.PropertyGrid OptionsPropertyGrid { get; set; }
        public ReportInfo SelectedSummaryItemKey { get; set; }
        /// <summary>
        /// Filled by the subclass's PopulateSummaryDataView; BuildBarChart reads its row count in
        /// both branches and its rows in the pie branch, so it must be set before drawing.
        /// </summary>
        public DataView SummaryDataView { get; set; }

        #region DashboardInfoBase setup
        /// <summary>
        /// Stores the grid used later by UpdateYearTo_From together with the report currently
        /// chosen from SummaryList.
        /// </summary>
        public virtual void SetupOptionsPropertyGrid(ReportInfo selectedSummaryItemKey, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid)
        {
            this.OptionsPropertyGrid = propertyGrid;
            this.SelectedSummaryItemKey = selectedSummaryItemKey;
        }
        public virtual void SetupChart(C1Chart chart)
        {
            this.Chart = chart;
        }
        public virtual void SetupFlexGrid(C1FlexGrid flexGrid)
        {
            this.FlexGrid = flexGrid;
            // Each call adds another subscription, so calling this twice with the same grid runs
            // the handler twice per selection change.
            this.FlexGrid.SelChange += new EventHandler(FlexGrid_SelChange);
        }
        public virtual void SetupButtons(Button printButton)
        {
            this.PrintButton = printButton;
            // Same as the grid setup: repeated calls subscribe PrintButton_Click again.
            this.PrintButton.Click += new System.EventHandler(PrintButton_Click);
        }

        // these will be required overrides
        public abstract void FlexGrid_SelChange(object sender, EventArgs e);
        /// <summary>
        /// Subclasses decide what printing produces; the base only routes the button click here.
        /// </summary>
        public abstract void PrintButton_Click(object sender, EventArgs e);
        /// <summary>
        /// populates the SummaryDataView data members
        /// </summary>
        public abstract void PopulateSummaryDataView();

        #endregion DashboardInfoBase setup

        /// <summary>
        /// The attribute targets the event's backing delegate field, so subscribers are left out
        /// when the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so a listener removed between the null check
            // and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion created to mimic ROADSOFT logic    /     boilerplate code
        #endregion Logic In ROADSOFT
    }
}
