/*
 * Holds the strategy module's persisted settings: three dock layout strings, two lists of hidden
 * treatment ids, analysis parameters (years, base year, inflation), design and planner form
 * selections and states, planner colors stored as ARGB integers, and display flags. Each setter
 * stores a value only when it differs from the current one. Several getters treat zero or null as
 * unset and write a default back into the field, so reading a property can change the stored
 * state. Within this class, only the PlannerDisplayBudget setter raises DisplayChanged.
 */
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Every field except the event's delegate is part of the serialized state, including private
    /// fields and the lazily filled defaults once they have been read.
    /// </summary>
    [Serializable]
    public class StrategyModuleSettings : VELVATEC.Roadsoft.Core.ModuleSettingsBase
    {
        /// <summary>
        /// Can be null on a new or deserialized instance; the HiddenTreatments getter replaces null
        /// with an empty list on first read.
        /// </summary>
        private List<int> _HiddenTreatments;

        /// <summary>
        /// The field target puts NonSerialized on the compiler-generated delegate field, so
        /// handlers are not serialized and a deserialized instance starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DisplayChanged;

        /// <summary>
        /// Hidden from property grids; the setter stores the string as opaque text with no parsing
        /// or validation and raises no event.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public string DockPanelStateXML
        {
            [DebuggerStepThrough]
            get
            {
                return this._DockPanelStateXML;
            }
            set
            {
                if (_DockPanelStateXML != value)
                {
                    _DockPanelStateXML = value;
                }
            }
        }
        private string _DockPanelStateXML;

        /// <summary>
        /// A second layout string, kept separately from DockPanelStateXML, so setting one leaves
        /// the others unchanged.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public string DockPanelStateXMLOptimize
        {
            [DebuggerStepThrough]
            get
            {
                return _DockPanelStateXMLOptimize;
            }
            set
            {
                if (_DockPanelStateXMLOptimize != value)
                {
                    _DockPanelStateXMLOptimize = value;
                }
            }
        }
        private string _DockPanelStateXMLOptimize;
        
        /// <summary>
        /// A third independent layout string with the same store-only setter.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public string DockPanelStateXMLPlanner
        {
            [DebuggerStepThrough]
            get
            {
                return _DockPanelStateXMLPlanner;
            }
            set
            {
                if (_DockPanelStateXMLPlanner != value)
                {
                    _DockPanelStateXMLPlanner = value;
                }
            }
        }
        private string _DockPanelStateXMLPlanner;
        
        /// <summary>
        /// The getter never returns null, so callers can add ids directly to the result. Assigning
        /// null is accepted, and the next read replaces it with a new empty list. The setter
        /// compares references, so an equal-content list in a different instance is still stored.
        /// </summary>
        public List<int> HiddenTreatments
        {
            get
            {
                if (_HiddenTreatments == null)
                {
                    _HiddenTreatments = new List<int>();
                }
                return this._HiddenTreatments;
            }
            set
            {
                if (this._HiddenTreatments != value)
                {
                    this._HiddenTreatments = value;
                }
            }
        }
        private List<int> _HiddenTreatments_Copy;
        /// <summary>
        /// Uses the same lazy empty-list rule with its own field; the setter keeps the reference it
        /// is given, so assigning HiddenTreatments here makes both properties share one list
        /// instance.
        /// </summary>
        public List<int> HiddenTreatments_Copy
        {
            get
            {
                if (_HiddenTreatments_Copy == null)
                {
                    _HiddenTreatments_Copy = new List<int>();
                }
                return this._HiddenTreatments_Copy;
            }
            set
            {
                if (this._HiddenTreatments_Copy != value)
                {
                    this._HiddenTreatments_Copy = value;
                }
            }
        }
        private int _Years;

        /// <summary>
        /// Zero means unset: the first read stores 5, so setting 0 and then reading returns 5.
        /// Negative values are not checked and are returned unchanged.
        /// </summary>
        public int Years
        {
            [DebuggerStepThrough]
            get
            {
                if (_Years == 0)
                {
                    _Years = 5;
                }
                return this._Years;
            }
            set
            {
                if (this._Years != value)
                {
                    this._Years = value;
                }
            }
        }
        private int _BaseYear;

        /// <summary>
        /// An unset value of 0 becomes the year at the moment of the first read and is then fixed
        /// in the field. An instance read in one year and serialized keeps that year when loaded
        /// later, instead of taking the new current year.
        /// </summary>
        public int BaseYear
        {
            [DebuggerStepThrough]
            get
            {
                if (_BaseYear == 0)
                {
                    _BaseYear = DateTime.Now.Year;
                }
                return this._BaseYear;
            }
            set
            {
                if (this._BaseYear != value)
                {
                    this._BaseYear = value;
                }
            }
        }
        private double _Inflation;

        /// <summary>
        /// No default is applied, so an unset inflation reads as 0.0. The setter uses exact double
        /// inequality.
        /// </summary>
        public double Inflation
        {
            [DebuggerStepThrough]
            get
            {
                return _Inflation;
            }
            set
            {
                if (_Inflation != value)
                {
                    _Inflation = value;
                }
            }
        }

        /// <summary>
        /// The backing field is public, so code can change it directly as well as through the
        /// property; both reach the same storage.
        /// </summary>
        public bool _InflationBudgetConstant;

        public bool InflationBudgetConstant
        {
            [DebuggerStepThrough]
            get
            {
                return _InflationBudgetConstant;
            }
            set
            {
                if (_InflationBudgetConstant != value)
                {
                    _InflationBudgetConstant = value;
                }
            }
        }
        
        /// <summary>
        /// These three selection fields back the DesignForm properties below; the strings stay null
        /// until they are assigned.
        /// </summary>
        private string _DesignFormGroupSelection;
        private int _DesignFormReportSelection;
        private string _DesignFormRptSelection;

        /// <summary>
        /// An unassigned value reads as 0, which is not replaced by a default, unlike Years.
        /// </summary>
        public int DesignFormReportSelection
        {
            [DebuggerStepThrough]
            get
            {
                return this._DesignFormReportSelection;
            }
            set
            {
                if (this._DesignFormReportSelection != value)
                {
                    this._DesignFormReportSelection = value;
                }
            }
        }

        public string DesignFormRptSelection
        {
            [DebuggerStepThrough]
            get
            {
                return this._DesignFormRptSelection;
            }
            set
            {
                if (this._DesignFormRptSelection != value)
                {
                    this._DesignFormRptSelection = value;
                }
            }
        }

        public string DesignFormGroupSelection
        {
            [DebuggerStepThrough]
            get
            {
                return _DesignFormGroupSelection;
            }
            set
            {
                if (_DesignFormGroupSelection != value)
                {
                    _DesignFormGroupSelection = value;
                }
            }
        }
        private FormState _DesignFormState;

        /// <summary>
        /// The setter compares with the != operator defined for FormState, and stores the new value
        /// when they differ.
        /// </summary>
        public FormState DesignFormState
        {
            [DebuggerStepThrough]
            get
            {
                return this._DesignFormState;
            }
            set
            {
                if (this._DesignFormState != value)
                {
                    this._DesignFormState = value;
                }
            }
        }

        private bool _ManuallyApplyChanges;

        /// <summary>
        /// A plain flag whose setter raises no event.
        /// </summary>
        public bool ManuallyApplyChanges
        {
            [DebuggerStepThrough]
            get
            {
                return _ManuallyApplyChanges;
            }
            set
            {
                if (_ManuallyApplyChanges != value)
                {
                    _ManuallyApplyChanges = value;
                }
            }
        }

        private FormState _PlannerFormState;

        /// <summary>
        /// Kept separately from DesignFormState, so the planner and design forms each persist their
        /// own state.
        /// </summary>
        public FormState PlannerFormState
        {
            [DebuggerStepThrough]
            get
            {
                return this._PlannerFormState;
            }
            set
            {
                if (this._PlannerFormState != value)
                {
                    this._PlannerFormState = value;
                }
            }
        }
        private int _PlannerReportSelection;

        public int PlannerReportSelection
        {
            [DebuggerStepThrough]
            get
            {
                return this._PlannerReportSelection;
            }
            set
            {
                if (this._PlannerReportSelection != value)
                {
                    this._PlannerReportSelection = value;
                }
            }
        }

        private string _PlannerRptSelection;

        public string PlannerRptSelection
        {
            [DebuggerStepThrough]
            get
            {
                return this._PlannerRptSelection;
            }
            set
            {
                if (this._PlannerRptSelection != value)
                {
                    this._PlannerRptSelection = value;
                }
            }
        }
        private string _PlannerGroupSelection;

        public string PlannerGroupSelection
        {
            [DebuggerStepThrough]
            get
            {
                return _PlannerGroupSelection;
            }
            set
            {
                if (_PlannerGroupSelection != value)
                {
                    _PlannerGroupSelection = value;
                }
            }
        }

        private int _PlannerSamePavementColor;

        /// <summary>
        /// Zero means unset and reads back as the ARGB value of Color.Blue (-16776961). A color
        /// whose ARGB is exactly 0, transparent black, therefore can't be kept and reads back as
        /// blue.
        /// </summary>
        public int PlannerSamePavementColor
        {
            [DebuggerStepThrough]
            get
            {
                if (_PlannerSamePavementColor == 0)
                {
                    _PlannerSamePavementColor = Color.Blue.ToArgb();
                }
                return _PlannerSamePavementColor;
            }
            set
            {
                if (_PlannerSamePavementColor != value)
                {
                    _PlannerSamePavementColor = value;
                }
            }
        }

        private int _PlannerCandidateColor;

        /// <summary>
        /// Uses the same zero-means-unset rule; the default is Color.Red's ARGB value, and a stored
        /// 0 reads back as red.
        /// </summary>
        public int PlannerCandidateColor
        {
            [DebuggerStepThrough]
            get
            {
                if (_PlannerCandidateColor == 0)
                {
                    _PlannerCandidateColor = Color.Red.ToArgb();
                }
                return _PlannerCandidateColor;
            }
            set
            {
                if (_PlannerCandidateColor != value)
                {
                    _PlannerCandidateColor = value;
                }
            }
        }

        private int _PlannerViewerBackColor;

        /// <summary>
        /// Uses the same zero-means-unset rule; the default is Color.Beige's ARGB value, so an
        /// assigned 0 is replaced on the next read.
        /// </summary>
        public int PlannerViewerBackColor
        {
            [DebuggerStepThrough]
            get
            {
                if (_PlannerViewerBackColor == 0)
                {
                    _PlannerViewerBackColor = Color.Beige.ToArgb();
                }
                return _PlannerViewerBackColor;
            }
            set
            {
                if (_PlannerViewerBackColor != value)
                {
                    _PlannerViewerBackColor = value;
                }
            }
        }

        private bool _PlannerOnlyDisplayCandidates;

        /// <summary>
        /// A plain flag whose setter raises no event, unlike PlannerDisplayBudget.
        /// </summary>
        public bool PlannerOnlyDisplayCandidates
        {
            [DebuggerStepThrough]
            get
            {
                return _PlannerOnlyDisplayCandidates;
            }
            set
            {
                if (_PlannerOnlyDisplayCandidates != value)
                {
                    _PlannerOnlyDisplayCandidates = value;
                }
            }
        }

        private bool _PlannerDisplayBudget;

        /// <summary>
        /// This is the only setter in the class that notifies listeners of a change.
        /// </summary>
        public bool PlannerDisplayBudget
        {
            [DebuggerStepThrough]
            get
            {
                return _PlannerDisplayBudget;
            }
            set
            {
                if (_PlannerDisplayBudget != value)
                {
                    _PlannerDisplayBudget = value;
                    // Raised only on an actual change and after the field is updated, so handlers
                    // read the new value. The null-conditional call skips the invocation when
                    // there are no subscribers, as on a freshly deserialized instance.
                    DisplayChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        
        private bool _UseWidthSetting;

        /// <summary>
        /// A plain flag whose setter stores the value and raises no event.
        /// </summary>
        public bool UseWidthSetting
        {
            [DebuggerStepThrough]
            get
            {
                return _UseWidthSetting;
            }
            set
            {
                if (_UseWidthSetting != value)
                {
                    _UseWidthSetting = value;
                }
            }
        }
    }
}
