/*
 * Holds the user's choices for a crash report: the date range, a control section or PR, a milepost
 * range, an intersection and its radius, traffic cost figures, and the sort and top-N settings of
 * several ranking reports. Each setter stores a value only when it differs from the current one,
 * then raises a property-changed notification so bound controls refresh. The radius,
 * influence-area and cost setters also copy the value into the crash module settings through
 * _CrashModuleManager, so that field must be assigned before any of those setters run. Picking a
 * new control section or PR clears the milepost range and the intersection choice.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Security.Permissions;

using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;

using Microsoft.ExceptionMessageBox;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Core;
using SortOrder = System.Windows.Forms.SortOrder;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash {
    public partial class CrashReportEngine : ReportEngine {
        private const string FIND_CTLSEC = "FindCtlSec";
        private const string FIND_CTLSEC_MP_RANGE = "FindCtlSec/MP Range";
        private const string FIND_PR = "FindPRNo";
        private const string FIND_PR_INT = "FindPRInt";
        private const string FIND_CS_INT = "FindCSInt";
        private const string FIND_PR_MP_RANGE = "FindPR/MP Range";
        private const string CLEAR_PR_MP_RANGE = "ClearPR/MP Range";

        /// <summary>
        /// Upper end of the user's date range; it stays at DateTime's default value until something
        /// assigns it.
        /// </summary>
        DateTime _MaxUserCrashDate;
        public DateTime MaxUserCrashDate {
            [DebuggerStepThrough]
            get { return _MaxUserCrashDate; }
            set {
                if (_MaxUserCrashDate != value) {
                    _MaxUserCrashDate = value;
                    OnPropertyChanged("MaxUserCrashDate");
                }
            }
        }
        /// <summary>
        /// Text form for binding. The getter formats with the current culture's short date. The
        /// setter accepts only text that DateTime.TryParse understands and otherwise keeps the old
        /// date. The notification raised is "MaxUserCrashDate", never this property's own name.
        /// </summary>
        public string MaxUserCrashDateString {
            [DebuggerStepThrough]
            get { return MaxUserCrashDate.ToShortDateString(); }
            set { DateTime result; if (DateTime.TryParse(value, out result)) MaxUserCrashDate = result; }
        }

        DateTime _MinUserCrashDate;
        public DateTime MinUserCrashDate {
            [DebuggerStepThrough]
            get { return _MinUserCrashDate; }
            set {
                if (_MinUserCrashDate != value) {
                    _MinUserCrashDate = value;
                    OnPropertyChanged("MinUserCrashDate");
                }
            }
        }
        /// <summary>
        /// Same parsing rule as MaxUserCrashDateString: text that does not parse is dropped without
        /// error and the stored date is kept.
        /// </summary>
        public string MinUserCrashDateString {
            [DebuggerStepThrough]
            get { return MinUserCrashDate.ToShortDateString(); }
            set { DateTime result; if (DateTime.TryParse(value, out result)) MinUserCrashDate = result; }
        }

        /// <summary>
        /// Replaced as a whole by ClearLookupCache rather than emptied in place.
        /// </summary>
        List<LookupCacheItem> _LookupCache;
        /// <summary>
        /// Kept apart from MinUserCrashDate and MaxUserCrashDate, which hold the user's own range.
        /// </summary>
        DateTime _MinCrashDate, _MaxCrashDate;
        List<decimal> _IntersectionRadiusList;
        int _UserCtlSec;
        ControlSection _UserControlSection;
        PR _UserPR;
        bool _UserIncludeInterchangeInfluenceAreas;
        string _UserIntPtID;
        decimal _UserIntMp;
        string _UserIntName;
        decimal _UserIntRadius;
        decimal _UserBmp, _UserEmp;
        int _UserTCPDO, _UserTCIA, _UserTCFA;
        decimal _UserMinSegLength;
        /// <summary>
        /// The auto-property raises no change notification.
        /// </summary>
        private bool UnlocatedCrashesIncluded { get; set; }
        /// <summary>
        /// Builds a new list from the keys of _ReferenceType on every read, so changing the
        /// returned list leaves the dictionary untouched.
        /// </summary>
        List<string> ReferenceItems { get { return _ReferenceType.Keys.ToList(); } }
        string _QuickFilter;
        /// <summary>
        /// Report files take this fixed base name, whatever filters are chosen.
        /// </summary>
        public override string ReportFilenameWithoutExtension { get { return "Crash"; } }
        public override bool AllowsEmptyReport { get { return true; } }
        /// <summary>
        /// Raises "UserMPRange" instead of its own name because the displayed range text is built
        /// from both ends. UserEmp does the same.
        /// </summary>
        public decimal UserBmp {
            [DebuggerStepThrough]
            get { return _UserBmp; }
            set {
                if (_UserBmp != value) {
                    _UserBmp = value;
                    OnPropertyChanged("UserMPRange");
                }
            }
        }

        public decimal UserEmp {
            [DebuggerStepThrough]
            get { return _UserEmp; }
            set {
                if (_UserEmp != value) {
                    _UserEmp = value;
                    OnPropertyChanged("UserMPRange");
                }
            }
        }

        /// <summary>
        /// Setting a different section resets UserBmp, UserEmp, UserIntMp and UserIntName through
        /// their setters, so each raises its own notification. _UserIntPtID is cleared directly and
        /// raises none. Once both mileposts are 0, UserMPRange shows an empty string.
        /// </summary>
        public ControlSection UserControlSection {
            [DebuggerStepThrough]
            get { return _UserControlSection; }
            set {
                if (_UserControlSection != value) {
                    _UserControlSection = value;
                    OnPropertyChanged("UserControlSection");
                    UserBmp = 0;
                    UserEmp = 0;
                    UserIntMp = 0;
                    UserIntName = string.Empty;
                    _UserIntPtID = string.Empty;
                }
            }
        }

        public int UserCtlSec {
            [DebuggerStepThrough]
            get { return _UserCtlSec; }
            set {
                if (_UserCtlSec != value) {
                    _UserCtlSec = value;
                    OnPropertyChanged("UserCtlSec");
                }
            }
        }

        /// <summary>
        /// Read-only text made from the intersection milepost and name, for example milepost 1.5
        /// and name "Main" give "1.500: Main". It is empty when the name is empty.
        /// </summary>
        public string UserIntersectionInfo {
            [DebuggerStepThrough]
            get {
                if (_UserIntName.IsNullOrEmpty()) return string.Empty;
                else return string.Format("{0}: {1}", _UserIntMp.ToString("0.000"), _UserIntName);
            }
        }

        /// <summary>
        /// Private, so only code in this class sets it. It shares the "UserIntersectionInfo"
        /// notification with UserIntName.
        /// </summary>
        decimal UserIntMp {
            get { return _UserIntMp; }
            set {
                if (_UserIntMp != value) {
                    _UserIntMp = value;
                    OnPropertyChanged("UserIntersectionInfo");
                }
            }
        }

        public string UserIntName {
            get { return _UserIntName; }
            set {
                if (_UserIntName != value) {
                    _UserIntName = value;
                    OnPropertyChanged("UserIntersectionInfo");
                }
            }
        }

        /// <summary>
        /// Besides notifying, a changed radius is written to RadiusInFeet in the module settings,
        /// so the value carries over to later use of those settings.
        /// </summary>
        public decimal UserIntRadius {
            [DebuggerStepThrough]
            get { return _UserIntRadius; }
            set {
                if (_UserIntRadius != value) {
                    _UserIntRadius = value;
                    OnPropertyChanged("UserIntRadius");
                    ((CrashModuleSettings)_CrashModuleManager.Settings).RadiusInFeet = _UserIntRadius;
                }
            }
        }

        /// <summary>
        /// Unlike the other user properties it raises no change notification, so bound controls are
        /// not told when it changes.
        /// </summary>
        public decimal UserMinSegLength {
            [DebuggerStepThrough]
            get { return _UserMinSegLength; }
            set {
                if (_UserMinSegLength != value) {
                    _UserMinSegLength = value;
                }
            }
        }

        public string UserMinSegLengthString {
            [DebuggerStepThrough]
            get { return UserMinSegLength.ToString(); }
            // Uses decimal.TryParse with the current culture. Text that does not parse leaves the
            // length unchanged.
            set { decimal result = 0; if (decimal.TryParse(value, out result)) UserMinSegLength = result; }
        }

        /// <summary>
        /// Empty unless the end milepost is greater than the start. For example, Bmp 2 and Emp 3.25
        /// give "From 2.000 to 3.250", while Bmp 3 and Emp 3 give an empty string.
        /// </summary>
        public string UserMPRange {
            [DebuggerStepThrough]
            get {
                if (_UserEmp <= _UserBmp) return string.Empty;
                else return string.Format("From {0} to {1}", _UserBmp.ToString("0.000"), _UserEmp.ToString("0.000"));
            }
        }

        /// <summary>
        /// Same reset sequence as UserControlSection, so a new PR never keeps a milepost range or
        /// intersection from the previous route.
        /// </summary>
        public PR UserPR {
            [DebuggerStepThrough]
            get { return _UserPR; }
            set {
                if (_UserPR != value) {
                    _UserPR = value;
                    OnPropertyChanged("UserPR");
                    UserBmp = 0;
                    UserEmp = 0;
                    UserIntMp = 0;
                    UserIntName = string.Empty;
                    _UserIntPtID = string.Empty;
                }
            }
        }

        /// <summary>
        /// A changed value is also copied to IncludeInfluenceArea in the module settings.
        /// </summary>
        public bool UserIncludeInterchangeInfluenceAreas {
            [DebuggerStepThrough]
            get { return _UserIncludeInterchangeInfluenceAreas; }
            set {
                if (_UserIncludeInterchangeInfluenceAreas != value) {
                    _UserIncludeInterchangeInfluenceAreas = value;
                    OnPropertyChanged("UserIncludeInterchangeInfluenceAreas");
                    ((CrashModuleSettings)_CrashModuleManager.Settings).IncludeInfluenceArea = _UserIncludeInterchangeInfluenceAreas;
                }
            }
        }

        /// <summary>
        /// A changed value is also written to TCFA in the module settings. UserTCIA and UserTCPDO
        /// follow the same pattern.
        /// </summary>
        public int UserTCFA {
            [DebuggerStepThrough]
            get { return _UserTCFA; }
            set {
                if (_UserTCFA != value) {
                    _UserTCFA = value;
                    OnPropertyChanged("UserTCFA");
                    ((CrashModuleSettings)_CrashModuleManager.Settings).TCFA = _UserTCFA;
                }
            }
        }
        /// <summary>
        /// The getter uses the "C0" currency format, which has no decimals. The setter removes "$"
        /// and "," before int.TryParse, so "$12,500" becomes 12500. Text that still fails to parse
        /// is ignored.
        /// </summary>
        public string UserTCFAString {
            [DebuggerStepThrough]
            get { return UserTCFA.ToString("C0"); }
            set { int result = 0; if (int.TryParse(value.Replace("$", string.Empty).Replace(",", string.Empty), out result)) UserTCFA = result; }
        }

        public int UserTCIA {
            [DebuggerStepThrough]
            get { return _UserTCIA; }
            set {
                if (_UserTCIA != value) {
                    _UserTCIA = value;
                    OnPropertyChanged("UserTCIA");
                    ((CrashModuleSettings)_CrashModuleManager.Settings).TCIA = _UserTCIA;
                }
            }
        }
        public string UserTCIAString {
            [DebuggerStepThrough]
            get { return UserTCIA.ToString("C0"); }
            set { int result = 0; if (int.TryParse(value.Replace("$", string.Empty).Replace(",", string.Empty), out result)) UserTCIA = result; }
        }

        public int UserTCPDO {
            [DebuggerStepThrough]
            get { return _UserTCPDO; }
            set {
                if (_UserTCPDO != value) {
                    _UserTCPDO = value;
                    OnPropertyChanged("UserTCPDO");
                    ((CrashModuleSettings)_CrashModuleManager.Settings).TCPDO = _UserTCPDO;
                }
            }
        }
        public string UserTCPDOString {
            [DebuggerStepThrough]
            get { return UserTCPDO.ToString("C0"); }
            set { int result = 0; if (int.TryParse(value.Replace("$", string.Empty).Replace(",", string.Empty), out result)) UserTCPDO = result; }
        }
        /// <summary>
        /// No change notification is raised, so bound controls are not refreshed when this value is
        /// set.
        /// </summary>
        public string QuickFilter {
            [DebuggerStepThrough]
            get { return _QuickFilter; }
            set {
                if (_QuickFilter != value) {
                    _QuickFilter = value;
                }
            }
        }
        /// <summary>
        /// Assigns a new empty list. Any code still holding the old list keeps its entries.
        /// </summary>
        public override void ClearLookupCache() {
            _LookupCache = new List<LookupCacheItem>();
        }

        // Dictionary<Settings ReportID, Settings SortColumns Dictionary<Crash DataColumnName, Crash SortedHeaderTitle>>
        Dictionary<string, Dictionary<string, string>> _SortColumnsByReportID;
        /// <summary>
        /// Its keys are the only source for ReferenceItems.
        /// </summary>
        Dictionary<string, string> _ReferenceType;

        /// <summary>
        /// Its Settings object is cast to CrashModuleSettings in several setters. The cast throws
        /// if the settings are of another type.
        /// </summary>
        CrashModuleManager _CrashModuleManager;

        private string _RefType;

        /// <summary>
        /// Each ranking report has its own set of six fields: two sort columns, each with a
        /// direction, a top-N count stored as Int16, and a report-specific enum for the unit of
        /// that count. The curve, intersection, interchange, segment and per-mile segment groups
        /// below all follow this layout.
        /// </summary>
        private string _CurveRankSortCol1;
        private SortOrder _CurveRankSortDir1;
        private string _CurveRankSortCol2;
        private SortOrder _CurveRankSortDir2;
        private Int16 _CurveRankTopN;
        private CurveRankTopWhatUnit _CurveRankTopWhat;

        private string _IntRankSortCol1;
        private SortOrder _IntRankSortDir1;
        private string _IntRankSortCol2;
        private SortOrder _IntRankSortDir2;
        private Int16 _IntRankTopN;
        private IntRankTopWhatUnit _IntRankTopWhat;

        private string _IntchgRankSortCol1;
        private SortOrder _IntchgRankSortDir1;
        private string _IntchgRankSortCol2;
        private SortOrder _IntchgRankSortDir2;
        private Int16 _IntchgRankTopN;
        private IntchgRankTopWhatUnit _IntchgRankTopWhat;

        private string _SegRankSortCol1;
        private SortOrder _SegRankSortDir1;
        private string _SegRankSortCol2;
        private SortOrder _SegRankSortDir2;
        private Int16 _SegRankTopN;
        private SegRankTopWhatUnit _SegRankTopWhat;

        private string _SegRank_PerMileSortCol1;
        private SortOrder _SegRank_PerMileSortDir1;
        private string _SegRank_PerMileSortCol2;
        private SortOrder _SegRank_PerMileSortDir2;
        private Int16 _SegRank_PerMileTopN;
        private SegRank_PerMileTopWhatUnit _SegRank_PerMileTopWhat;
    }
}
