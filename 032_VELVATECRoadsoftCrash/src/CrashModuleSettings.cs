/*
 * Holds the crash module's saved user preferences: date range, result limits, default sort keys
 * for several lists and rankings, crash diagram, trend chart and import/export options. Most
 * properties pair a private field with a getter and a setter. Many getters fill in a default when
 * the field is still zero, null, empty or DateTime.MinValue, and store it. Most setters call
 * OnPropertyChanged only when the value actually changes. OnDeserialized repairs one flag after
 * the object is rebuilt from stored data, and Initialize turns on the UD10 service once a fixed
 * cutoff date has passed. The two recent-path lists are kept most-recent-first by the Add methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Marked [Serializable], so its private fields, not its properties, are what get written and
    /// restored. The lazy defaults in the getters therefore also cover fields that come back zero
    /// or null from stored data.
    /// </summary>
    [Serializable]
    public class CrashModuleSettings : ModuleSettingsBase
    {
        # region private members

        /// <summary>
        /// Default first, second and third sort keys for the crash list. SortBy1Crash through
        /// SortBy3Crash return them whenever their field is null or empty.
        /// </summary>
        private const string _SORTBY1CRASHDEFAULT = "CSNumber";
        private const string _SORTBY2CRASHDEFAULT = "CSMP";
        private const string _SORTBY3CRASHDEFAULT = "GreatestInjSev";
        /// <summary>
        /// Default sort keys for the intersection ranking, used by SortBy1Ranking through
        /// SortBy3Ranking in the same way.
        /// </summary>
        private const string _SORTBY1RANKINGDEFAULT = "TotalCrashes";
        private const string _SORTBY2RANKINGDEFAULT = "TypeKACrashes";
        private const string _SORTBY3RANKINGDEFAULT = "Township";
        /// <summary>
        /// Segment ranking defaults, also used by the JALLETECCurve sort keys.
        /// </summary>
        private const string _SORTBY1SEGDEFAULT = "CrashesPerMile";
        private const string _SORTBY2SEGDEFAULT = "ControlSection";
        private const string _SORTBY3SEGDEFAULT = "City";
        /// <summary>
        /// Default sort keys for the IntChg list. The first two match the ranking defaults, and the
        /// third differs.
        /// </summary>
        private const string _SORTBY1INTCHGDEFAULT = "TotalCrashes";
        private const string _SORTBY2INTCHGDEFAULT = "TypeKACrashes";
        private const string _SORTBY3INTCHGDEFAULT = "PDOCrashes";
        /// <summary>
        /// LimitNumber returns this whenever its field is 0. A stored 0 therefore always reads back
        /// as 100.
        /// </summary>
        private const int _LIMITNUMBERDEFAULT = 100;
        /// <summary>
        /// Defaults for the three two-car analysis values. Each TC property getter returns its
        /// default while the field is 0.
        /// </summary>
        private const int _TCFADEFAULT = 2600000;
        private const int _TCIADEFAULT = 180000;
        private const int _TCPDODEFAULT = 2000;
        /// <summary>
        /// RadiusInFeet returns this whenever its field is 0. Because the field is static readonly
        /// rather than const, it is set once when the type is first used.
        /// </summary>
        private static readonly decimal _RADIUSDEFAULT = 150;  //150 ft
        /// <summary>
        /// Created lazily by the RecentExportPaths and RecentImportPaths getters. Code that touches
        /// these fields directly must first go through a getter, or the field may still be null.
        /// </summary>
        private BindingList<string> _RecentExportPaths;
        private BindingList<string> _RecentImportPaths;
        /// <summary>
        /// Read through RecentCRISExportFileName, which replaces null or empty with the text
        /// "CRISFile".
        /// </summary>
        private string _RecentCRISExportFileName;
        private string _SortBy1Crash;
        private string _SortBy2Crash;
        private string _SortBy3Crash;
        /// <summary>
        /// Whether the second and third crash sort keys are in use. Both start false, so only the
        /// first key is active on a new instance.
        /// </summary>
        private bool _SortBy2EnabledCrash;
        private bool _SortBy3EnabledCrash;
        /// <summary>
        /// Ascending flags for the three crash keys. All start false, unlike the third ranking and
        /// segment keys, which start true.
        /// </summary>
        private bool _SortBy1AscCrash;
        private bool _SortBy2AscCrash;
        private bool _SortBy3AscCrash;
        /// <summary>
        /// DateTime.MinValue, the default for a new or unset field, marks "not chosen yet". The
        /// StartDate and EndDate getters replace it with a range computed from the current year.
        /// </summary>
        private DateTime _StartDate;
        private DateTime _EndDate;
        private int _LimitNumber;

        private string _InterchangeType;
        /// <summary>
        /// Neither of these has a default in its getter, so both read as whatever was last set or
        /// restored, including 0.
        /// </summary>
        private decimal _RadiusInFeet;
        private decimal _MinimumLength;

        // Two Car Analysis Private Vars
        /// <summary>
        /// Two Car Fatal Analysis
        /// </summary>
        private int _TCFA;
        /// <summary>
        /// Two Car Injury Analysis
        /// </summary>
        private int _TCIA;
        /// <summary>
        /// Two Car Property Damage Analysis
        /// </summary>
        private int _TCPDO; 

        // Crash Diagram Private Vars
        private int _CDIntersectionBuffer;
        /// <summary>
        /// The four diagram block values, the intersection buffer and the summary flag are plain
        /// stored values. Their setters never call OnPropertyChanged.
        /// </summary>
        private int _CDBlock1;
        private int _CDBlock2;
        private int _CDBlock3;
        private int _CDBlock4;
        private bool _CDSummaryDiagram;  

        //Crash List Private Vars
        private int _FrozenColumnsCrash;
        /// <summary>
        /// Frozen column counts for the crash list and the intersection and segment ranking grids.
        /// They default to 0 and have no lower or upper bound here.
        /// </summary>
        private int _FrozenColumnsIntRank;
        private int _FrozenColumnsSegRank;

        //Intersection Ranking Private Vars
        private string _SortBy1Ranking;
        private string _SortBy2Ranking;
        private string _SortBy3Ranking;
        private bool _SortBy2EnabledRanking;
        private bool _SortBy3EnabledRanking;
        private bool _SortBy1AscRanking;
        private bool _SortBy2AscRanking;
        /// <summary>
        /// Initialised to true on a newly constructed instance, so the ranking's third key starts
        /// ascending while the first two start descending (false).
        /// </summary>
        private bool _SortBy3AscRanking = true;

        //Segment Ranking Private Cars
        private string _SortBy1Seg;
        /// <summary>
        /// JALLETECCurve keys are stored separately from the segment keys but fall back to the same
        /// segment default constants in their getters.
        /// </summary>
        private string _SortBy1JALLETECCurve;
        private string _SortBy2Seg;
        private string _SortBy2JALLETECCurve;
        private string _SortBy3Seg;
        private string _SortBy3JALLETECCurve;

        //Intersection List Private Vars
        private string _SortBy1IntChg;
        private string _SortBy2IntChg;
        private string _SortBy3IntChg;

        //Tabbed List Private Vars
        private bool _SortBy2EnabledSeg;
        private bool _SortBy3EnabledSeg;
        private bool _SortBy1AscSeg;
        private bool _SortBy2AscSeg;
        /// <summary>
        /// Starts true, so the third segment key sorts ascending on a new instance. The first two
        /// segment keys start false.
        /// </summary>
        private bool _SortBy3AscSeg = true;
        private bool _SortBy1AscJALLETECCurve;
        private bool _SortBy2AscJALLETECCurve;
        /// <summary>
        /// The third JALLETECCurve key starts ascending, like the segment list.
        /// </summary>
        private bool _SortBy3AscJALLETECCurve = true;


        // Trend Chart Private Vars
        private byte _TrendChart;
        /// <summary>
        /// Trend chart choices are stored as bytes. This class does not limit their range, and
        /// their meaning is decided by whatever reads them.
        /// </summary>
        private byte _TrendSeries;
        private byte _TrendXaxis;
        private bool _TrendShowPts;
        private bool _TrendShowLegend;
        private bool _TrendFill;

        //Important for how the segment and intersection queries will function (no UI)
        private bool _UseWeightSet;
        /// <summary>
        /// Starts true on a new instance. OnDeserialized also forces it to true once for restored
        /// data whose initialisation flag below is false.
        /// </summary>
        private bool _IncludeInfluenceArea = true;
        /// <summary>
        /// Set true by OnDeserialized after its one-time reset of IncludeInfluenceArea. Once true
        /// and saved, later loads keep the user's stored IncludeInfluenceArea value.
        /// </summary>
        private bool _IncludeInfluenceAreaInitialized;

        //Import and Export
        //Quick load crashes: fast loading, but most osm import data will not show up.
        private bool _QuickLoad;
        /// <summary>
        /// Stored and exposed through QuickLoadInitialized, but nothing in this class reads it to
        /// change QuickLoad.
        /// </summary>
        private bool _QuickLoadInitialized;
        /// <summary>
        /// Turned on by Initialize at the cutoff date, together with UD10ServiceDatePassed. After
        /// that, users can switch it off and it stays off.
        /// </summary>
        private bool _UseMSPUD10Service;
        /// <summary>
        /// Records that Initialize has already applied the cutoff-date switch. It keeps the switch
        /// from running again and overriding a later user choice.
        /// </summary>
        private bool _UD10ServiceDatePassed;

        #endregion

        /// <summary>
        /// Runs after a serializer that honours [OnDeserialized] rebuilds this object. Such
        /// serializers restore fields without running field initialisers, so the "= true" on
        /// _IncludeInfluenceArea cannot be relied on there.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext contextIsUseless)
        {
            // A false flag means the one-time reset has not been done for this stored data. The
            // value restored for IncludeInfluenceArea is overwritten with true.
            if (_IncludeInfluenceAreaInitialized != true)
            {
                // Setting the flag first and writing the field directly, not the property, means
                // no change notification is raised during deserialization.
                _IncludeInfluenceAreaInitialized = true;
                _IncludeInfluenceArea = true;
            }
        }
        #region public members
        /// <summary>
        /// Gets/sets whether simple selection is used for add/remove road methods
        /// </summary>
        private bool _SimpleSelection = true;
        /// <summary>
        /// Starts true on a new instance. Its setter notifies like the other filters, but this
        /// class does not use it to interpret LimitNumber.
        /// </summary>
        private bool _LimitByPercent = true;

        #region crash filters

        /// <summary>
        /// Starts as the empty string on a new instance. The CrashType getter also turns a null
        /// restored value back into "".
        /// </summary>
        private string _CrashType = "";
        /// <summary>
        /// A plain stored value. The equality check in the setter only skips a redundant write,
        /// because no notification follows.
        /// </summary>
        public int CDBlock1
        {
            [DebuggerStepThrough]
            get { return _CDBlock1; }
            set
            {
                if (_CDBlock1 != value)
                {
                    _CDBlock1 = value;
                }
            }
        }

        public int CDBlock2
        {
            [DebuggerStepThrough]
            get { return _CDBlock2; }
            set 
            { 
                if (_CDBlock2 != value)
                {
                    _CDBlock2 = value;
                }
            }
        }

        public int CDBlock3
        {
            [DebuggerStepThrough]
            get { return _CDBlock3; }
            set 
            {
                if (_CDBlock3 != value)
                {
                    _CDBlock3 = value;
                }
            }
        }

        public int CDBlock4
        {
            [DebuggerStepThrough]
            get { return _CDBlock4; }
            set 
            {
                if (_CDBlock4 != value)
                {
                    _CDBlock4 = value;
                }
            }
        }

        /// <summary>
        /// Like the CDBlock properties, changes here are stored silently, with no OnPropertyChanged
        /// call.
        /// </summary>
        public int CDIntersectionBuffer
        {
            [DebuggerStepThrough]
            get { return _CDIntersectionBuffer; }
            set
            {
                if (_CDIntersectionBuffer != value)
                {
                    _CDIntersectionBuffer = value;
                }
            }
        }

        /// <summary>
        /// Stored without notification, like the other crash diagram settings.
        /// </summary>
        public bool CDSummaryDiagram
        {
            [DebuggerStepThrough]
            get { return _CDSummaryDiagram; }
            set 
            {
                if (_CDSummaryDiagram != value)
                {
                    _CDSummaryDiagram = value;
                }
            }
        }

        /// <summary>
        /// The getter never returns null: a null field is replaced with "" and kept. Setting null
        /// stores null and raises CrashType, and the next read gives "" again.
        /// </summary>
        public string CrashType
        {
            [DebuggerStepThrough]
            get
            {
                if (_CrashType == null)
                {
                    _CrashType = "";
                }
                return _CrashType;
            }
            set
            {
                if (_CrashType != value)
                {
                    _CrashType = value;
                    OnPropertyChanged("CrashType");
                }
            }
        }

        /// <summary>
        /// Lazily defaults to December 31 of the current year the first time it is read while
        /// unset. The value is then stored, so later reads do not move when the year changes.
        /// </summary>
        public DateTime EndDate
        {
            [DebuggerStepThrough]
            get
            {
                // Writing the field from inside the getter raises no PropertyChanged, so bound
                // views only see the default when they read it.
                if (_EndDate == DateTime.MinValue)
                { _EndDate = new DateTime(DateTime.Now.Year, 12, 31); }
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Setter raises FrozenColumnsCrash only on a real change. Setting the same count again
        /// does nothing.
        /// </summary>
        public int FrozenColumnsCrash
        {
            [DebuggerStepThrough]
            get { return _FrozenColumnsCrash; }
            set
            {
                if (_FrozenColumnsCrash != value)
                {
                    _FrozenColumnsCrash = value;
                    OnPropertyChanged("FrozenColumnsCrash");
                }
            }
        }

        public int FrozenColumnsIntRank
        {
            [DebuggerStepThrough]
            get { return _FrozenColumnsIntRank; }
            set
            {
                if (_FrozenColumnsIntRank != value)
                {
                    _FrozenColumnsIntRank = value;
                    OnPropertyChanged("FrozenColumnsIntRank");
                }
            }
        }

        public int FrozenColumnsSegRank
        {
            [DebuggerStepThrough]
            get { return _FrozenColumnsSegRank; }
            set
            {
                if (_FrozenColumnsSegRank != value)
                {
                    _FrozenColumnsSegRank = value;
                    OnPropertyChanged("FrozenColumnsSegRank");
                }
            }
        }

        /// <summary>
        /// Has no default in its getter, so it returns null until set or restored.
        /// </summary>
        public string InterchangeType
        {
            [DebuggerStepThrough]
            get { return _InterchangeType; }
            set
            {
                if (_InterchangeType != value)
                {
                    _InterchangeType = value;
                    OnPropertyChanged("InterchangeType");
                }
            }
        }

        /// <summary>
        /// Backed by the field that OnDeserialized may reset to true. Changes made here after
        /// loading are kept, because the initialisation flag is then already true.
        /// </summary>
        public bool IncludeInfluenceArea
        {
            [DebuggerStepThrough]
            get { return _IncludeInfluenceArea; }
            set
            {
                if (_IncludeInfluenceArea != value)
                {
                    _IncludeInfluenceArea = value;
                    OnPropertyChanged("IncludeInfluenceArea");
                }
            }
        }

        public bool LimitByPercent
        {
            [DebuggerStepThrough]
            get { return _LimitByPercent; }
            set
            {
                if (_LimitByPercent != value)
                {
                    _LimitByPercent = value;
                    OnPropertyChanged("LimitByPercent");
                }
            }
        }

        /// <summary>
        /// Returns 100 whenever the field is 0. So a caller can set 0 (and PropertyChanged fires),
        /// but every later read yields 100. Negative values are stored and returned as given.
        /// </summary>
        public int LimitNumber
        {
            [DebuggerStepThrough]
            get
            {
                // The default is written back into the field, so it is also what gets serialized
                // next time.
                if (_LimitNumber == 0)
                {
                    _LimitNumber = _LIMITNUMBERDEFAULT;
                }
                return _LimitNumber;
            }
            set
            {
                if (_LimitNumber != value)
                {
                    _LimitNumber = value;
                    OnPropertyChanged("LimitNumber");
                }
            }
        }

        /// <summary>
        /// No default and no range check, so 0 or a negative length is returned as stored.
        /// </summary>
        public decimal MinimumLength
        {
            [DebuggerStepThrough]
            get { return _MinimumLength; }
            set
            {
                if (_MinimumLength != value)
                {
                    _MinimumLength = value;
                    OnPropertyChanged("MinimumLength");
                }
            }
        }

        /// <summary>
        /// Unlike most properties here, the setter raises no change notification, so bound controls
        /// are not told when it changes.
        /// </summary>
        public  bool QuickLoad
        {
            [DebuggerStepThrough]
            get { return _QuickLoad; }
            set
            {
                if (_QuickLoad != value)
                {
                    _QuickLoad = value;
                }
            }
        }

        /// <summary>
        /// Stored silently like QuickLoad.
        /// </summary>
        public bool QuickLoadInitialized
        {
            [DebuggerStepThrough]
            get { return _QuickLoadInitialized; }
            set
            {
                if (_QuickLoadInitialized != value)
                {
                    _QuickLoadInitialized = value;
                }
            }
        }

        /// <summary>
        /// Returns 150 whenever the field is 0, and writes that back. Setting 0 fires RadiusInFeet,
        /// but the next read returns 150.
        /// </summary>
        public decimal RadiusInFeet
        {
            [DebuggerStepThrough]
            get
            {
                if (_RadiusInFeet == 0)
                {
                    _RadiusInFeet = _RADIUSDEFAULT;
                }
                return _RadiusInFeet;
            }
            set
            {
                if (_RadiusInFeet != value)
                {
                    _RadiusInFeet = value;
                    OnPropertyChanged("RadiusInFeet");
                }
            }
        }

        /// <summary>
        /// Null and the empty string both read back as "CRISFile". Clearing the name therefore
        /// restores the default rather than leaving it blank.
        /// </summary>
        public string RecentCRISExportFileName
        {
            [DebuggerStepThrough]
            get
            {
                // String.IsNullOrEmpty covers both null and "". The sort-key getters test the same
                // two cases with two comparisons.
                if (String.IsNullOrEmpty(_RecentCRISExportFileName))
                {
                    _RecentCRISExportFileName = "CRISFile";
                }
                return _RecentCRISExportFileName;
            }
            set
            {
                if (_RecentCRISExportFileName != value)
                {
                    _RecentCRISExportFileName = value;
                    OnPropertyChanged("RecentCRISExportFileName");
                }
            }
        }

        /// <summary>
        /// Read-only property: the list is created on first access and the same instance is
        /// returned each time. Callers may change it directly, but AddRecentImportPath is what
        /// keeps the order and size.
        /// </summary>
        public BindingList<string> RecentImportPaths
        {
            get
            {
                if (_RecentImportPaths == null)
                { _RecentImportPaths = new BindingList<string>(); }
                return _RecentImportPaths;
            }
        }

        /// <summary>
        /// Same lazy creation as RecentImportPaths. The Add method reads this getter before
        /// touching the field directly.
        /// </summary>
        public BindingList<string> RecentExportPaths
        {
            get
            {
                if (_RecentExportPaths == null)
                { _RecentExportPaths = new BindingList<string>(); }
                return _RecentExportPaths;
            }
        }

        /// <summary>
        /// Starts true on a new instance and notifies only on a real change.
        /// </summary>
        public bool SimpleSelection
        {
            [DebuggerStepThrough]
            get { return _SimpleSelection; }
            set
            {
                if (_SimpleSelection != value)
                {
                    _SimpleSelection = value;
                    OnPropertyChanged("SimpleSelection");
                }
            }
        }

        /// <summary>
        /// Ascending flags for the ranking keys. Only the third starts true.
        /// </summary>
        public bool SortBy1AscRanking
        {
            [DebuggerStepThrough]
            get { return _SortBy1AscRanking; }
            set
            {
                if (_SortBy1AscRanking != value)
                {
                    _SortBy1AscRanking = value;
                    OnPropertyChanged("SortBy1AscRanking");
                }
            }
        }

        public bool SortBy2AscRanking
        {
            [DebuggerStepThrough]
            get { return _SortBy2AscRanking; }
            set
            {
                if (_SortBy2AscRanking != value)
                {
                    _SortBy2AscRanking = value;
                    OnPropertyChanged("SortBy2AscRanking");
                }
            }
        }

        public bool SortBy3AscRanking
        {
            [DebuggerStepThrough]
            get { return _SortBy3AscRanking; }
            set
            {
                if (_SortBy3AscRanking != value)
                {
                    _SortBy3AscRanking = value;
                    OnPropertyChanged("SortBy3AscRanking");
                }
            }
        }

        /// <summary>
        /// Whether the second and third ranking keys are used. Both start false.
        /// </summary>
        public bool SortBy2EnabledRanking
        {
            [DebuggerStepThrough]
            get { return _SortBy2EnabledRanking; }
            set
            {
                if (_SortBy2EnabledRanking != value)
                {
                    _SortBy2EnabledRanking = value;
                    OnPropertyChanged("SortBy2EnabledRanking");
                }
            }
        }

        public bool SortBy3EnabledRanking
        {
            [DebuggerStepThrough]
            get { return _SortBy3EnabledRanking; }
            set
            {
                if (_SortBy3EnabledRanking != value)
                {
                    _SortBy3EnabledRanking = value;
                    OnPropertyChanged("SortBy3EnabledRanking");
                }
            }
        }

        /// <summary>
        /// Falls back to the ranking default "TotalCrashes" when the field is null or empty.
        /// Clearing the key restores the default on the next read.
        /// </summary>
        public string SortBy1Ranking
        {
            [DebuggerStepThrough]
            get
            {
                // The comparison with string.Empty matches only a zero-length string. A key made
                // of spaces is kept as it is.
                if (_SortBy1Ranking == null || _SortBy1Ranking == string.Empty)
                {
                    _SortBy1Ranking = _SORTBY1RANKINGDEFAULT;
                }
                return _SortBy1Ranking;
            }
            set
            {
                if (_SortBy1Ranking != value)
                {
                    _SortBy1Ranking = value;
                    OnPropertyChanged("SortBy1Ranking");
                }
            }
        }

        public string SortBy2Ranking
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy2Ranking == null || _SortBy2Ranking == string.Empty)
                {
                    _SortBy2Ranking = _SORTBY2RANKINGDEFAULT;
                }
                return _SortBy2Ranking;
            }
            set
            {
                if (_SortBy2Ranking != value)
                {
                    _SortBy2Ranking = value;
                    OnPropertyChanged("SortBy2Ranking");
                }
            }
        }

        public string SortBy3Ranking
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy3Ranking == null || _SortBy3Ranking == string.Empty)
                {
                    _SortBy3Ranking = _SORTBY3RANKINGDEFAULT;
                }
                return _SortBy3Ranking;
            }
            set
            {
                if (_SortBy3Ranking != value)
                {
                    _SortBy3Ranking = value;
                    OnPropertyChanged("SortBy3Ranking");
                }
            }
        }

        /// <summary>
        /// Same default-on-empty pattern as the ranking keys, with the crash list defaults. The
        /// setter uses ordinal string inequality, so only a change in case or text raises
        /// SortBy1Crash.
        /// </summary>
        public string SortBy1Crash
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy1Crash == null || _SortBy1Crash == string.Empty)
                {
                    _SortBy1Crash = _SORTBY1CRASHDEFAULT;
                }
                return _SortBy1Crash;
            }
            set
            {
                if (_SortBy1Crash != value)
                {
                    _SortBy1Crash = value;
                    OnPropertyChanged("SortBy1Crash");
                }
            }
        }

        public string SortBy2Crash
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy2Crash == null || _SortBy2Crash == string.Empty)
                {
                    _SortBy2Crash = _SORTBY2CRASHDEFAULT;
                }
                return _SortBy2Crash;
            }
            set
            {
                if (_SortBy2Crash != value)
                {
                    _SortBy2Crash = value;
                    OnPropertyChanged("SortBy2Crash");
                }
            }
        }

        public string SortBy3Crash
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy3Crash == null || _SortBy3Crash == string.Empty)
                {
                    _SortBy3Crash = _SORTBY3CRASHDEFAULT;
                }
                return _SortBy3Crash;
            }
            set
            {
                if (_SortBy3Crash != value)
                {
                    _SortBy3Crash = value;
                    OnPropertyChanged("SortBy3Crash");
                }
            }
        }

        /// <summary>
        /// Uses the segment third-key default "City" when empty, like SortBy3Seg, but keeps its own
        /// stored value.
        /// </summary>
        public string SortBy3JALLETECCurve
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy3JALLETECCurve == null || _SortBy3JALLETECCurve == string.Empty)
                {
                    _SortBy3JALLETECCurve = _SORTBY3SEGDEFAULT;
                }
                return _SortBy3JALLETECCurve;
            }
            set
            {
                if (_SortBy3JALLETECCurve != value)
                {
                    _SortBy3JALLETECCurve = value;
                    OnPropertyChanged("SortBy3JALLETECCurve");
                }
            }
        }

        public string SortBy2JALLETECCurve
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy2JALLETECCurve == null || _SortBy2JALLETECCurve == string.Empty)
                {
                    _SortBy2JALLETECCurve = _SORTBY2SEGDEFAULT;
                }
                return _SortBy2JALLETECCurve;
            }
            set
            {
                if (_SortBy2JALLETECCurve != value)
                {
                    _SortBy2JALLETECCurve = value;
                    OnPropertyChanged("SortBy2JALLETECCurve");
                }
            }
        }

        /// <summary>
        /// The JALLETECCurve sort keys share the segment defaults: CrashesPerMile, then
        /// ControlSection, then City.
        /// </summary>
        public string SortBy1JALLETECCurve
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy1JALLETECCurve == null || _SortBy1JALLETECCurve == string.Empty)
                {
                    _SortBy1JALLETECCurve = _SORTBY1SEGDEFAULT;
                }
                return _SortBy1JALLETECCurve;
            }
            set
            {
                if (_SortBy1JALLETECCurve != value)
                {
                    _SortBy1JALLETECCurve = value;
                    OnPropertyChanged("SortBy1JALLETECCurve");
                }
            }
        }

        /// <summary>
        /// Enabled flags for the crash list's later keys. Both start false, so a new instance sorts
        /// by SortBy1Crash alone.
        /// </summary>
        public bool SortBy2EnabledCrash
        {
            [DebuggerStepThrough]
            get { return _SortBy2EnabledCrash; }
            set
            {
                if (_SortBy2EnabledCrash != value)
                {
                    _SortBy2EnabledCrash = value;
                    OnPropertyChanged("SortBy2EnabledCrash");
                }
            }
        }

        public bool SortBy3EnabledCrash
        {
            [DebuggerStepThrough]
            get { return _SortBy3EnabledCrash; }
            set
            {
                if (_SortBy3EnabledCrash != value)
                {
                    _SortBy3EnabledCrash = value;
                    OnPropertyChanged("SortBy3EnabledCrash");
                }
            }
        }

        /// <summary>
        /// All three crash ascending flags start false.
        /// </summary>
        public bool SortBy3AscCrash
        {
            [DebuggerStepThrough]
            get { return _SortBy3AscCrash; }
            set
            {
                if (_SortBy3AscCrash != value)
                {
                    _SortBy3AscCrash = value;
                    OnPropertyChanged("SortBy3AscCrash");
                }
            }
        }

        public bool SortBy2AscCrash
        {
            [DebuggerStepThrough]
            get { return _SortBy2AscCrash; }
            set
            {
                if (_SortBy2AscCrash != value)
                {
                    _SortBy2AscCrash = value;
                    OnPropertyChanged("SortBy2AscCrash");
                }
            }
        }

        public bool SortBy1AscCrash
        {
            [DebuggerStepThrough]
            get { return _SortBy1AscCrash; }
            set
            {
                if (_SortBy1AscCrash != value)
                {
                    _SortBy1AscCrash = value;
                    OnPropertyChanged("SortBy1AscCrash");
                }
            }
        }

        /// <summary>
        /// Starts true, matching the third segment key.
        /// </summary>
        public bool SortBy3AscJALLETECCurve
        {
            [DebuggerStepThrough]
            get { return _SortBy3AscJALLETECCurve; }
            set
            {
                if (_SortBy3AscJALLETECCurve != value)
                {
                    _SortBy3AscJALLETECCurve = value;
                    OnPropertyChanged("SortBy3AscJALLETECCurve");
                }
            }
        }

        public bool SortBy2AscJALLETECCurve
        {
            [DebuggerStepThrough]
            get { return _SortBy2AscJALLETECCurve; }
            set
            {
                if (_SortBy2AscJALLETECCurve != value)
                {
                    _SortBy2AscJALLETECCurve = value;
                    OnPropertyChanged("SortBy2AscJALLETECCurve");
                }
            }
        }

        public bool SortBy1AscJALLETECCurve
        {
            [DebuggerStepThrough]
            get { return _SortBy1AscJALLETECCurve; }
            set
            {
                if (_SortBy1AscJALLETECCurve != value)
                {
                    _SortBy1AscJALLETECCurve = value;
                    OnPropertyChanged("SortBy1AscJALLETECCurve");
                }
            }
        }

        /// <summary>
        /// Starts true on a new instance. The first two segment keys start false.
        /// </summary>
        public bool SortBy3AscSeg
        {
            [DebuggerStepThrough]
            get { return _SortBy3AscSeg; }
            set
            {
                if (_SortBy3AscSeg != value)
                {
                    _SortBy3AscSeg = value;
                    OnPropertyChanged("SortBy3AscSeg");
                }
            }
        }

        public bool SortBy2AscSeg
        {
            [DebuggerStepThrough]
            get { return _SortBy2AscSeg; }
            set
            {
                if (_SortBy2AscSeg != value)
                {
                    _SortBy2AscSeg = value;
                    OnPropertyChanged("SortBy2AscSeg");
                }
            }
        }

        public bool SortBy1AscSeg
        {
            [DebuggerStepThrough]
            get { return _SortBy1AscSeg; }
            set
            {
                if (_SortBy1AscSeg != value)
                {
                    _SortBy1AscSeg = value;
                    OnPropertyChanged("SortBy1AscSeg");
                }
            }
        }

        /// <summary>
        /// Both segment enabled flags start false, so the second and third segment keys are off
        /// until set.
        /// </summary>
        public bool SortBy3EnabledSeg
        {
            [DebuggerStepThrough]
            get { return _SortBy3EnabledSeg; }
            set
            {
                if (_SortBy3EnabledSeg != value)
                {
                    _SortBy3EnabledSeg = value;
                    OnPropertyChanged("SortBy3EnabledSeg");
                }
            }
        }

        public bool SortBy2EnabledSeg
        {
            [DebuggerStepThrough]
            get { return _SortBy2EnabledSeg; }
            set
            {
                if (_SortBy2EnabledSeg != value)
                {
                    _SortBy2EnabledSeg = value;
                    OnPropertyChanged("SortBy2EnabledSeg");
                }
            }
        }

        /// <summary>
        /// Defaults to "TotalCrashes", the same text as the first ranking default, but is stored
        /// separately from SortBy1Ranking.
        /// </summary>
        public string SortBy1IntChg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy1IntChg == null || _SortBy1IntChg == string.Empty)
                {
                    _SortBy1IntChg = _SORTBY1INTCHGDEFAULT;
                }
                return _SortBy1IntChg;
            }
            set
            {
                if (_SortBy1IntChg != value)
                {
                    _SortBy1IntChg = value;
                    OnPropertyChanged("SortBy1IntChg");
                }
            }
        }

        public string SortBy2IntChg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy2IntChg == null || _SortBy2IntChg == string.Empty)
                {
                    _SortBy2IntChg = _SORTBY2INTCHGDEFAULT;
                }
                return _SortBy2IntChg;
            }
            set
            {
                if (_SortBy2IntChg != value)
                {
                    _SortBy2IntChg = value;
                    OnPropertyChanged("SortBy2IntChg");
                }
            }
        }

        public string SortBy3IntChg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy3IntChg == null || _SortBy3IntChg == string.Empty)
                {
                    _SortBy3IntChg = _SORTBY3INTCHGDEFAULT;
                }
                return _SortBy3IntChg;
            }
            set
            {
                if (_SortBy3IntChg != value)
                {
                    _SortBy3IntChg = value;
                    OnPropertyChanged("SortBy3IntChg");
                }
            }
        }

        /// <summary>
        /// Shares its default constant with SortBy3JALLETECCurve. Changing _SORTBY3SEGDEFAULT
        /// affects both lists.
        /// </summary>
        public string SortBy3Seg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy3Seg == null || _SortBy3Seg == string.Empty)
                {
                    _SortBy3Seg = _SORTBY3SEGDEFAULT;
                }
                return _SortBy3Seg;
            }
            set
            {
                if (_SortBy3Seg != value)
                {
                    _SortBy3Seg = value;
                    OnPropertyChanged("SortBy3Seg");
                }
            }
        }

        public string SortBy2Seg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy2Seg == null || _SortBy2Seg == string.Empty)
                {
                    _SortBy2Seg = _SORTBY2SEGDEFAULT;
                }
                return _SortBy2Seg;
            }
            set
            {
                if (_SortBy2Seg != value)
                {
                    _SortBy2Seg = value;
                    OnPropertyChanged("SortBy2Seg");
                }
            }
        }

        public string SortBy1Seg
        {
            [DebuggerStepThrough]
            get
            {
                if (_SortBy1Seg == null || _SortBy1Seg == string.Empty)
                {
                    _SortBy1Seg = _SORTBY1SEGDEFAULT;
                }
                return _SortBy1Seg;
            }
            set
            {
                if (_SortBy1Seg != value)
                {
                    _SortBy1Seg = value;
                    OnPropertyChanged("SortBy1Seg");
                }
            }
        }

        /// <summary>
        /// Lazily defaults to January 1 five years before the current year. If the current year is
        /// Y, the default range with EndDate is January 1 of Y-5 through December 31 of Y, six
        /// calendar years.
        /// </summary>
        public DateTime StartDate
        {
            [DebuggerStepThrough]
            get
            {
                // The value is fixed from the clock when first read while unset, then kept in the
                // field and serialized.
                if (_StartDate == DateTime.MinValue)
                { _StartDate = new DateTime(DateTime.Now.Year - 5, 1, 1); }
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    _StartDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }

        /// <summary>
        /// Returns its default while the field is 0, so zero cannot be held as a real setting. The
        /// same applies to TCIA and TCFA.
        /// </summary>
        public int TCPDO
        {
            [DebuggerStepThrough]
            get
            {
                // Writes the default back without calling OnPropertyChanged.
                if (_TCPDO == 0)
                {
                    _TCPDO = _TCPDODEFAULT;
                }
                return _TCPDO;
            }
            set
            {
                if (_TCPDO != value)
                {
                    _TCPDO = value;
                    OnPropertyChanged("TCPDO");
                }
            }
        }

        public int TCIA
        {
            [DebuggerStepThrough]
            get
            {
                if (_TCIA == 0)
                {
                    _TCIA = _TCIADEFAULT;
                }
                return _TCIA;
            }
            set
            {
                if (_TCIA != value)
                {
                    _TCIA = value;
                    OnPropertyChanged("TCIA");
                }
            }
        }

        public int TCFA
        {
            [DebuggerStepThrough]
            get
            {
                if (_TCFA == 0)
                {
                    _TCFA = _TCFADEFAULT;
                }
                return _TCFA;
            }
            set
            {
                if (_TCFA != value)
                {
                    _TCFA = value;
                    OnPropertyChanged("TCFA");
                }
            }
        }

        /// <summary>
        /// Stored as a byte, so only 0 to 255 can be set. 0 is the default and is returned as it
        /// is.
        /// </summary>
        public byte TrendChart
        {
            [DebuggerStepThrough]
            get { return _TrendChart; }
            set
            {
                if (_TrendChart != value)
                {
                    _TrendChart = value;
                    OnPropertyChanged("TrendChart");
                }
            }
        }

        public byte TrendSeries
        {
            [DebuggerStepThrough]
            get { return _TrendSeries; }
            set
            {
                if (_TrendSeries != value)
                {
                    _TrendSeries = value;
                    OnPropertyChanged("TrendSeries");
                }
            }
        }

        public byte TrendXaxis
        {
            [DebuggerStepThrough]
            get { return _TrendXaxis; }
            set
            {
                if (_TrendXaxis != value)
                {
                    _TrendXaxis = value;
                    OnPropertyChanged("TrendXaxis");
                }
            }
        }

        /// <summary>
        /// The three trend display flags start false and notify on change.
        /// </summary>
        public bool TrendShowPts
        {
            [DebuggerStepThrough]
            get { return _TrendShowPts; }
            set
            {
                if (_TrendShowPts != value)
                {
                    _TrendShowPts = value;
                    OnPropertyChanged("TrendShowPts");
                }
            }
        }

        public bool TrendShowLegend
        {
            [DebuggerStepThrough]
            get { return _TrendShowLegend; }
            set
            {
                if (_TrendShowLegend != value)
                {
                    _TrendShowLegend = value;
                    OnPropertyChanged("TrendShowLegend");
                }
            }
        }

        public bool TrendFill
        {
            [DebuggerStepThrough]
            get { return _TrendFill; }
            set
            {
                if (_TrendFill != value)
                {
                    _TrendFill = value;
                    OnPropertyChanged("TrendFill");
                }
            }
        }

        /// <summary>
        /// Set by Initialize once the cutoff date has passed. Because it is a serialized field, a
        /// saved true keeps Initialize from switching the service on again.
        /// </summary>
        public bool UD10ServiceDatePassed
        {
            get { return _UD10ServiceDatePassed; }
            set
            {
                if (_UD10ServiceDatePassed != value)
                {
                    _UD10ServiceDatePassed = value;
                    OnPropertyChanged("UD10ServiceDatePassed");
                }
            }
        }

        /// <summary>
        /// Initialize sets this true once, at the same time as UD10ServiceDatePassed. Any later
        /// change by the user is left as it is.
        /// </summary>
        public bool UseMSPUD10Service
        {
            get { return _UseMSPUD10Service; }
            set
            {
                if (_UseMSPUD10Service != value)
                {
                    _UseMSPUD10Service = value;
                    OnPropertyChanged("UseMSPUD10Service");
                }
            }
        }

        /// <summary>
        /// Starts false. Its setter notifies like the other query options.
        /// </summary>
        public bool UseWeightSet
        {
            [DebuggerStepThrough]
            get { return _UseWeightSet; }
            set
            {
                if (_UseWeightSet != value)
                {
                    _UseWeightSet = value;
                    OnPropertyChanged("UseWeightSet");
                }
            }
        }

        #endregion

        #endregion public methods

        /// <summary>
        /// Moves or adds a path to the front of the recent export list. An existing match, compared
        /// ignoring case, is removed first so the path appears once. The list then holds at most
        /// six entries.
        /// </summary>
        public void AddRecentExportPath(string path)
        {
            string temp = string.Empty;

            // Going through the property rather than the field makes sure the list exists, so the
            // direct _RecentExportPaths calls below cannot hit a null field.
            foreach (string p in RecentExportPaths)
            {
                // Comparison ignores case, so "C:\Out" and "c:\out" count as the same path, and
                // the new spelling replaces the old.
                if (p.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    temp = p;
                    break;
                }
            }

            // temp stays empty when no match was found, and nothing is removed then.
            if (!string.IsNullOrEmpty(temp))
            {
                _RecentExportPaths.Remove(temp);
            }
            // Trims before inserting. With six entries: remove the last (5), insert (6). With
            // five: no trim, insert (6). So the size settles at six.
            if (RecentExportPaths.Count() > 5)
            {
                _RecentExportPaths.Remove(RecentExportPaths.Last());
            }
            // Inserting at index 0 keeps the list ordered most recent first, so Last() above is
            // always the oldest entry.
            _RecentExportPaths.Insert(0, path);
            // Raised even when the path was already first, because the method removes and
            // re-inserts it.
            OnPropertyChanged("RecentExportPaths");
        }

        /// <summary>
        /// Same steps as AddRecentExportPath for the import list: drop a case-insensitive
        /// duplicate, trim the oldest entry, insert at the front, notify.
        /// </summary>
        public void AddRecentImportPath(string path)
        {
            string temp = string.Empty;
            // The property getter creates the list if needed before the field is used directly.
            foreach (string p in RecentImportPaths)
            {
                if (p.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    temp = p;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(temp))
            {
                _RecentImportPaths.Remove(temp);
            }
            // Same trim rule, so this list also settles at six entries.
            if (RecentImportPaths.Count() > 5)
            {
                _RecentImportPaths.Remove(RecentImportPaths.Last());
            }
            _RecentImportPaths.Insert(0, path);
            OnPropertyChanged("RecentImportPaths");
        }

        /// <summary>
        /// Runs the base initialisation first, then applies a one-time date-based switch to the
        /// UD10 service settings.
        /// </summary>
        public override void Initialize(IModuleManager moduleManager, RoadsoftModuleType module)
        {
            // Base setup happens before the date check, so anything the base class prepares is in
            // place before these properties raise their notifications.
            base.Initialize(moduleManager, module);
            // DateTime.Now.Date drops the time of day, so the switch applies from the very start
            // of the cutoff date.
            if (DateTime.Now.Date >= new DateTime(2025, 5, 20))
            {
                // Guards the switch so it happens once per saved settings object. Once the flag is
                // true, later calls leave UseMSPUD10Service as the user set it.
                if (_UD10ServiceDatePassed == false)
                {
                    // Using the properties, not the fields, makes both changes call
                    // OnPropertyChanged. The flag is set before the service option.
                    UD10ServiceDatePassed = true;
                    UseMSPUD10Service = true;
                }
            }
        }
    }
}
