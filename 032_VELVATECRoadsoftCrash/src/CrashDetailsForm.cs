/*
 * Shows the currently selected crash in a dockable document window, as two read-only property
 * grids side by side: location and time details on the left, and crash, injury and SHSP
 * information on the right. The constructor styles both grids, subscribes to the crash data
 * manager's selection-changed event and fills the grids once. Every later selection change
 * rebuilds both grids from scratch through PopulateGrids, and Dispose removes that subscription
 * again. A click on an in-place grid button raises ShowEditFormRequested with the current crash,
 * and such buttons are relabelled "Edit" each time they become visible.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Crash.Properties;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Crash
{
	/// <summary>
	/// Read-only view of one crash at a time; it holds no crash state of its own and rereads
	/// CurrentCrashData from the manager on every rebuild.
	/// </summary>
	public class CrashDetailsForm : RSLDCBaseDockableForm
	{
		#region Variables

		/// <summary>
		/// Supplies CurrentCrashData; set once in the constructor and nulled in Dispose after
		/// unsubscribing. PopulateGrids dereferences it without a null check, so it must not run
		/// after Dispose.
		/// </summary>
		private CrashDataManager _CrashDataManager;
		/// <summary>
		/// Only read for CurrentFrameworkIsRenteno, which decides whether the regional rows and the
		/// "(UD-10)" suffix are shown.
		/// </summary>
		private ViewManager _ViewManager;

		#endregion Variables

		#region Events

		// Declare the event.
		internal event ShowEditFormRequestedEventHandler ShowEditFormRequested;

		/// <summary>
		/// The event args carry whatever crash is current at click time, which may be null when no
		/// crash is selected; with no subscribers nothing happens.
		/// </summary>
		private void OnShowEditFormRequested()
		{
			// Raise the event by using the () operator.
			if ( ShowEditFormRequested != null )
				ShowEditFormRequested(this, new ShowEditFormRequestedEventArgs(_CrashDataManager.CurrentCrashData));
		}

		#endregion Events

		#region Construction / Destruction

		/// <summary>
		/// Both arguments are dereferenced immediately (crashDataManager here, viewManager in
		/// PopulateGrids), so neither may be null.
		/// </summary>
		public CrashDetailsForm(CrashDataManager crashDataManager, ViewManager viewManager)
		{
			// Must run first: it creates the grids that the style calls and event hookups below
			// use.
			InitializeComponent();

			// Set property grid mode
			_InfoGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);
			_LocationGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);

			// Keep track of the crash manager passed in
			_CrashDataManager = crashDataManager;
			// Subscribed before the first fill so that no later selection change is missed;
			// Dispose undoes this.
			_CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
			_ViewManager = viewManager;

			// Both grids share one handler that relabels their in-place buttons.
			_LocationGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
			_InfoGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;

			// Unlike the selection-changed path, an exception from this first fill is not caught
			// and propagates out of the constructor.
			PopulateGrids();
		}

		/// <summary>
		/// Runs on every selection change and rebuilds both grids; errors are shown to the user
		/// instead of propagating back into the manager's event raising.
		/// </summary>
		private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				PopulateGrids();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// The dispose method of our docked form. We dispose our components and then
		/// detach from the crash data manager which was passed in from the parent.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup happens only on an explicit Dispose, not from a finalizer.
			if ( disposing )
			{
				// If we have components, clean those up
				if ( components != null )
					components.Dispose();

				// If we have a crash event manager, remove the selection handler since we no longer need it
				try
				{
					if ( _CrashDataManager != null )
					{
				// Detaching stops the manager from holding a reference to this form and from
				// triggering PopulateGrids on disposed grids.
				_CrashDataManager.CrashSelectionChanged -= _CrashDataManager_CrashSelectionChanged;
				_CrashDataManager = null;
			}
				}
				catch (Exception ex)
				{
					// Failures are only written to the trace under this class's name, so
					// base.Dispose below still runs.
					Trace.WriteLine(string.Format("Swallowed exception ({0}) disposing of CrashDataManager: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(CrashDetailsForm).Name);
				}
			}
			// Always called, whether or not the managed cleanup above threw and was swallowed.
			base.Dispose(disposing);
		}

		#region Update Controls

		/// <summary>
		/// Clears both grids, then appends either a single placeholder category or the full set of
		/// rows; rows appear in the order they are appended, and every row uses the current crash
		/// ID as its identifier.
		/// </summary>
		public void PopulateGrids()
		{
			int crashTableID = 0;
			_LocationGrid.Clear();
			_InfoGrid.Clear();

			// No information?  Clear grids
			if (_CrashDataManager.CurrentCrashData == null)
			{
				// With no crash selected each grid shows only this category and no rows.
				_LocationGrid.AppendRootCategory(0, "No Crash Selected");                
				_InfoGrid.AppendRootCategory(0, "No Crash Selected");

				return;
			}

			crashTableID = _CrashDataManager.CurrentCrashData.ID;

			// Bound rows name the crash property by string, so renaming a property on the crash
			// data type requires updating these strings too.
			PropertyEnumerator info = _LocationGrid.AppendRootCategory(0, "Location/Time Details");
			_LocationGrid.AppendProperty(info, crashTableID, "Date", _CrashDataManager.CurrentCrashData, "CrashDate","The date the crash occurred");
			_LocationGrid.AppendProperty(info, crashTableID, "Weekday", _CrashDataManager.CurrentCrashData, "WeekDay", "The day of the week the crash occurred");
            _LocationGrid.AppendProperty(info, crashTableID, "Hour", _CrashDataManager.CurrentCrashData, "CrashHour", "The hour the crash occurred");
            _LocationGrid.AppendProperty(info, crashTableID, "PRNo", _CrashDataManager.CurrentCrashData, "PRNo", "A unique seven-digit code that identifies the road on which the crash occurred");
            _LocationGrid.AppendProperty(info, crashTableID, "Milepoint", _CrashDataManager.CurrentCrashData, "MP", "Mileage along the physical road number where the crash occurred.");
            _LocationGrid.AppendProperty(info, crashTableID, "Primary Road", _CrashDataManager.CurrentCrashData, "PRName", "English Name of the road or street that crash occurred on, as recorded by the investigating officer");
            _LocationGrid.AppendProperty(info, crashTableID, "Crossroad", _CrashDataManager.CurrentCrashData, "IntName", "English Name of the reference point, as recorded by the investigating officer");
            // The -1 is always overwritten: TryParse sets the out value to 0 when parsing fails.
            short distanceValue = -1;
            short.TryParse(_CrashDataManager.CurrentCrashData.Distance, out distanceValue);
            // A 0 here means either a failed parse or some zero spelling other than "00000". For
            // example, "00150" gives 150 and "00000" gives 0, and both go to the managed row;
            // "abc", null, "0" or a value above 32767 gives 0 with a different string, so the raw
            // text is bound and shown instead.
            if (distanceValue == 0 && _CrashDataManager.CurrentCrashData.Distance != "00000")
            {
                _LocationGrid.AppendProperty(
                    info,
                    crashTableID,
                    "Crossroad Distance",
                    _CrashDataManager.CurrentCrashData,
                    "Distance",
                    "Reported distance from crash location to reference point in feet, as recorded by the investigating officer");
            }
            else
            {
                // A managed row holds its own copy of the parsed short instead of being bound to
                // the crash object, so the leading zeros of the stored text are not shown.
                var prop = _LocationGrid.AppendManagedProperty(
                    info,
                    crashTableID,
                    "Crossroad Distance",
                    typeof(short),
                    distanceValue,
                    "Reported distance from crash location to reference point in feet, as recorded by the investigating officer");
                // Marked read-only explicitly because this value is not bound to the crash object.
                prop.SetPropertyReadOnly();
            }
            _LocationGrid.AppendProperty(info, crashTableID, "Crossroad Direction", _CrashDataManager.CurrentCrashData, "Direction", "Reported direction from reference point to crash location, as recorded by the investigating officer");
            _LocationGrid.AppendProperty(info, crashTableID, "County", _CrashDataManager.CurrentCrashData, "CountyNo", "The county where the crash occurred");
            _LocationGrid.AppendProperty(info, crashTableID, "City/Township", _CrashDataManager.CurrentCrashData, "CityTwp", "The city or township where the crash occurred");
            // The regional and control-section rows exist only for the Renteno framework; in
            // other frameworks the grid simply has fewer rows, and the rows after this block still
            // follow in the same order.
            if (_ViewManager.CurrentFrameworkIsRenteno)
			{
			    _LocationGrid.AppendProperty(info, crashTableID, "JALLETEC Region", _CrashDataManager.CurrentCrashData, "Region", "2016 JALLETEC Region the crash is located in");
			    _LocationGrid.AppendProperty(info, crashTableID, "JALLETEC Region (1997)", _CrashDataManager.CurrentCrashData, "OldRegion", "Old JALLETEC Region the crash is located in");
			    _LocationGrid.AppendProperty(info, crashTableID, "Control Section", _CrashDataManager.CurrentCrashData, "CtrlSec", "A five-digit code that identifies the portion of the trunkline system (Digits 1-2: JALLETEC County No, 3-5: Trunkline Segment #");
			    _LocationGrid.AppendProperty(info, crashTableID, "Control Section MP", _CrashDataManager.CurrentCrashData, "CtrlMP", "Mileage along the control section where the crash occurred");
			}

            // This row and the five below it, plus Crash Type later, call SetPropertyReadOnly on
            // the returned row; the other bound rows do not.
            _LocationGrid.AppendProperty(info, crashTableID, "Area Code", _CrashDataManager.CurrentCrashData, "AreaCode", "Area where the crash occurred (freeway, intersection, other, etc.)").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Area Type", _CrashDataManager.CurrentCrashData, "AreaType", "Type of area (interchange, intersection, etc.) where the crash occurred").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Relationship to Road", _CrashDataManager.CurrentCrashData, "WhereOnRoad", "Location relative to the road where the crash occurred").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Route Class", _CrashDataManager.CurrentCrashData, "RouteClass", "The route classification of the road where the crash occurred").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Route Number", _CrashDataManager.CurrentCrashData, "RouteNo", "Actual JALLETEC trunkline number, preceded by leading zeros").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Trunkline", _CrashDataManager.CurrentCrashData, "Trunkline", "Flag indicating whether the crash occurred on (or relative to) a trunkline road").SetPropertyReadOnly();
            _LocationGrid.AppendProperty(info, crashTableID, "Function Class", _CrashDataManager.CurrentCrashData, "NFC", "National Functional Class for the road where the crash occurred.");
            _LocationGrid.AppendProperty(info, crashTableID, "Rural/Urban", _CrashDataManager.CurrentCrashData, "RuralUrbanDesignation", "The Rural/Urban designation for the road where the crash occurred");
			_LocationGrid.AppendProperty(info, crashTableID, "Latitude", _CrashDataManager.CurrentCrashData, "Lat", "Latitude Coordinate for the Location of the Crash");
			_LocationGrid.AppendProperty(info, crashTableID, "Longitude", _CrashDataManager.CurrentCrashData, "Lon", "Longitude Coordinate for the Location of the Crash");

            // From here on, info refers to the right-hand grid's category, so the rows that follow
            // go into _InfoGrid.
            info = _InfoGrid.AppendRootCategory(0, "Crash Information");

			// Outside the Renteno framework the "(UD-10)" suffix is dropped from both the label
			// and the description, so both strings must be built from ud10Text rather than written
			// out.
			var ud10Text = " (UD-10)";
			if (!_ViewManager.CurrentFrameworkIsRenteno)
			{
				ud10Text = string.Empty;
			}
			// For example, in the Renteno framework the label is "Crash ID (UD-10)"; in any other
			// framework it is just "Crash ID".
			var ud10Label = "Crash ID" + ud10Text;
			var ud10Description = "Unique Identifier" + ud10Text + " for both paper and electronic filed forms.";
			_InfoGrid.AppendProperty(info, crashTableID, ud10Label, _CrashDataManager.CurrentCrashData, "UD10", ud10Description);
			_InfoGrid.AppendProperty(info, crashTableID, "Serial Number", _CrashDataManager.CurrentCrashData, "SerNum", "UD-10 Report Number for paper filed forms. (Replaced Reel and Frame Number January 2012)");
			_InfoGrid.AppendProperty(info, crashTableID, "Image Number", _CrashDataManager.CurrentCrashData, "ImageNumber", "PDF File Image Identifier for both paper and electronic UD-10 forms. (Added January 2012)");
			_InfoGrid.AppendProperty(info, crashTableID, "ORI Number", _CrashDataManager.CurrentCrashData, "ORI", "First two characters denote the Policing Agency State, (MI). Characters three and four denote the Policing Agency State Police County Number. Characters five through nine denote the Policing Agency Number");
			_InfoGrid.AppendProperty(info, crashTableID, "Crash Type", _CrashDataManager.CurrentCrashData, "CrashType", "The type of crash").SetPropertyReadOnly();
            _InfoGrid.AppendProperty(info, crashTableID, "Number of Vehicles", _CrashDataManager.CurrentCrashData, "NoOfVeh", "The number of vehicles involved in the crash");
			_InfoGrid.AppendProperty(info, crashTableID, "No. of Non-Motor Vehicles", _CrashDataManager.CurrentCrashData, "NoOfNMVeh", "The number of non-motor vehicles involved in the crash");
			_InfoGrid.AppendProperty(info, crashTableID, "Greatest Injury Severity", _CrashDataManager.CurrentCrashData, "GretInjSev", "The greatest injury severity (if any) that occurred in the crash");
			_InfoGrid.AppendProperty(info, crashTableID, "Crash Severity", _CrashDataManager.CurrentCrashData, "CrashSever", "The severity of the crash (Fatality, Injury or Property Damage Only)");

			// Each count below follows the same pattern: the number is turned into text so that a
			// stored 99 can be replaced by CrashDataManager.UNCODEDANDERR. For example, 2 shows as
			// "2", while 99 shows the UNCODEDANDERR text. The variable is reused for every count,
			// not only fatalities.
			var fatalityCount = _CrashDataManager.CurrentCrashData.Fatalities.ToString();
			if (_CrashDataManager.CurrentCrashData.Fatalities == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			// Declared as a string row because the displayed value may be non-numeric text.
			var crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "Fatalities", typeof(string), fatalityCount, "The number of persons killed in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfFatalsRstrnt.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfFatalsRstrnt == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "Fatalities using Restraint", typeof(string), fatalityCount, "The number of persons killed in the crash who used a safety restraint");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfAInjur.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfAInjur == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}
			
			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "A-Type Injuries", typeof(string), fatalityCount, "Number of A [Incapacitating] injuries in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfAInjurRstrnt.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfAInjurRstrnt == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "A-Type Injuries using Restraint", typeof(string), fatalityCount, "Number of A [Incapacitating] injuries in the crash who used a safety restraint");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfBInjur.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfBInjur == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "B-Type Injuries", typeof(string), fatalityCount, "Number of B [Non-Incapacitating] injuries in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfBInjurRstrnt.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfBInjurRstrnt == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "B-Type Injuries using Restraint", typeof(string), fatalityCount, "Number of B [Non-Incapacitating] injuries in the crash who used a safety restraint");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfCInjur.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfCInjur == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "C-Type Injuries", typeof(string), fatalityCount, "Number of C [Possible] injuries in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfCInjurRstrnt.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfCInjurRstrnt == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "C-Type Injuries using Restraint", typeof(string), fatalityCount, "Number of C [Possible] injuries in the crash who used a safety restraint");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoInjured.ToString();
			if (_CrashDataManager.CurrentCrashData.NoInjured == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "Number Injured", typeof(string), fatalityCount, "Number of persons injured in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfUninj.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfUninj == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "Number Uninjured", typeof(string), fatalityCount, "Number of persons un-injured in the crash");
			crashInfoProp.SetPropertyReadOnly();

			fatalityCount = _CrashDataManager.CurrentCrashData.NoOfOccup.ToString();
			if (_CrashDataManager.CurrentCrashData.NoOfOccup == 99)
			{
				fatalityCount = CrashDataManager.UNCODEDANDERR;
			}

			crashInfoProp = _InfoGrid.AppendManagedProperty(info, crashTableID, "Number of Occupants", typeof(string), fatalityCount, "Number of occupants in the crash");
			crashInfoProp.SetPropertyReadOnly();

            // The two circumstance rows are bound directly and show whatever the crash object
            // holds.
            _InfoGrid.AppendProperty(info, crashTableID, "Contributing Circumstance", _CrashDataManager.CurrentCrashData, "CntrbCircumstance1", "The first circumstance that contributed to the crash");
			_InfoGrid.AppendProperty(info, crashTableID, "Second Contributing Circumstance", _CrashDataManager.CurrentCrashData, "CntrbCircumstance2", "The second circumstance that contributed to the crash");
			
            // A second root category in the same right-hand grid, placed after the crash
            // information rows.
            info = _InfoGrid.AppendRootCategory(0, "Strategic Highway Safety Plan - SHSP");
			// An empty description leaves the comment pane blank for this row.
			_InfoGrid.AppendProperty(info, crashTableID, "Lane Departure", _CrashDataManager.CurrentCrashData, "LaneDepart", "");
			// The trailing arguments pair true with "Yes" and false with "No" for the displayed
			// value.
			_InfoGrid.AppendProperty(info, crashTableID, "Intersection Related", _CrashDataManager.CurrentCrashData, "IntRelated", "A crash is intersection related if the Area Code is 'Within Intersection', 'Driveway related within 150 ft of intersection', 'Intersection Related other', or 'Roundabout'").Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
            _InfoGrid.AppendProperty(info, crashTableID, "Young Driver", _CrashDataManager.CurrentCrashData, "YoungDriver", @"Crash has at least one driver within the young driver age range (25 and younger) Crashes with multiple young drivers will be coded using the age of the youngest");
			_InfoGrid.AppendProperty(info, crashTableID, "Older Driver", _CrashDataManager.CurrentCrashData, "AgingDriver", @"Crash has at least one driver within the older driver age range (60 and older). Crashes with multiple older drivers will be coded using the age of the oldest");

            // Run after all rows have been appended so that the label width reflects the final
            // labels; the mouse-enter handlers repeat it.
            _LocationGrid.AdjustLabelColumn();
            _InfoGrid.AdjustLabelColumn();
		}

		#endregion Update Controls

		#endregion Construction / Destruction

		#region Form Control Events

		/// <summary>
		/// Re-fits the label column whenever the pointer enters the grid.
		/// </summary>
		private void _InfoGrid_MouseEnter(object sender, EventArgs e)
		{
			_InfoGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// No editing happens here: every hyperlink click only shows an error message box saying
		/// that location editing is unavailable.
		/// </summary>
		private void _LocationGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				MessageBox.Show(this, "Edit Crash location is currently unavailable.", "Edit Crash Location", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}

		}

		private void _LocationGrid_MouseEnter(object sender, EventArgs e)
		{
            _LocationGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// Both grids route their property buttons here, so a button in either grid requests the
		/// edit form for the current crash.
		/// </summary>
		private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
		{
			try
			{
				OnShowEditFormRequested();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Only in-place buttons are relabelled; other in-place controls are left unchanged.
		/// </summary>
		private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
		{
			if (e.InPlaceCtrl is PropInPlaceButton)
			{
				(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
			}
		}
	#endregion Form Control Events

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private IContainer components;
		private TableLayoutPanel _TableLayoutPanel;
		private PropertyGrid _InfoGrid;
		private PropertyGrid _LocationGrid;

		/// <summary>
		/// Lays out the location grid in column 0 and the info grid in column 1 at 50% width each,
		/// wires both grids' button clicks to the shared handler, and makes the form dock only as a
		/// document with no close button.
		/// </summary>
		private void InitializeComponent()
		{
			this._TableLayoutPanel = new TableLayoutPanel();
			this._InfoGrid = new PropertyGrid();
			this._LocationGrid = new PropertyGrid();
			this._TableLayoutPanel.SuspendLayout();
			((ISupportInitialize)(this._InfoGrid)).BeginInit();
			((ISupportInitialize)(this._LocationGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this._TableLayoutPanel.Controls.Add(this._InfoGrid, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._LocationGrid, 0, 0);
			this._TableLayoutPanel.Dock = DockStyle.Fill;
			this._TableLayoutPanel.Location = new Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 1;
			this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this._TableLayoutPanel.Size = new Size(817, 543);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _InfoGrid
			// 
			this._InfoGrid.BorderStyle = BorderStyle.None;
			this._InfoGrid.CommentsHeight = 70;
			this._InfoGrid.CommentsVisibility = true;
			this._InfoGrid.DisabledForeColor = Color.RoyalBlue;
			this._InfoGrid.Dock = DockStyle.Fill;
			this._InfoGrid.GridColor = Color.LightSteelBlue;
			this._InfoGrid.LabelColumnWidthRatio = 0.2D;
			this._InfoGrid.Location = new Point(411, 3);
			this._InfoGrid.Name = "_InfoGrid";
			this._InfoGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._InfoGrid.PropertyLabelBackColor = Color.WhiteSmoke;
			this._InfoGrid.PropertyValueBackColor = SystemColors.Window;
			this._InfoGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
			this._InfoGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
			this._InfoGrid.Size = new Size(403, 537);
			this._InfoGrid.TabIndex = 2;
			this._InfoGrid.Text = "propertyGrid1";
			this._InfoGrid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
			this._InfoGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
			this._InfoGrid.MouseEnter += new EventHandler(this._InfoGrid_MouseEnter);
			// 
			// _LocationGrid
			// 
			this._LocationGrid.BorderStyle = BorderStyle.None;
			this._LocationGrid.CommentsHeight = 70;
			this._LocationGrid.CommentsVisibility = true;
			this._LocationGrid.DisabledForeColor = Color.RoyalBlue;
			this._LocationGrid.Dock = DockStyle.Fill;
			this._LocationGrid.GridColor = Color.LightSteelBlue;
			this._LocationGrid.LabelColumnWidthRatio = 0.2D;
			this._LocationGrid.Location = new Point(3, 3);
			this._LocationGrid.Name = "_LocationGrid";
			this._LocationGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._LocationGrid.PropertyLabelBackColor = Color.WhiteSmoke;
			this._LocationGrid.PropertyValueBackColor = SystemColors.Window;
			this._LocationGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
			this._LocationGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
			this._LocationGrid.Size = new Size(402, 537);
			this._LocationGrid.TabIndex = 1;
			this._LocationGrid.Text = "propertyGrid1";
			this._LocationGrid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
			this._LocationGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
			this._LocationGrid.HyperLinkPropertyClicked += new PropertyGrid.HyperLinkPropertyClickedEventHandler(this._LocationGrid_HyperLinkPropertyClicked);
			this._LocationGrid.MouseEnter += new EventHandler(this._LocationGrid_MouseEnter);
			// 
			// CrashDetailsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(817, 543);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._TableLayoutPanel);
			this.DockAreas = DockAreas.Document;
			this.Icon = Resources.Crash_32x32_icon;
			this.Name = "CrashDetailsForm";
			this.Text = "Crash Details";
			this._TableLayoutPanel.ResumeLayout(false);
			((ISupportInitialize)(this._InfoGrid)).EndInit();
			((ISupportInitialize)(this._LocationGrid)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code
    }
}
