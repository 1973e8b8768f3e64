/*
 * Shows the involvement flags of the crash currently selected in a shared CrashDataManager as a
 * dockable, read-only property grid with a comments pane. The constructor builds the grid,
 * subscribes to the manager's CrashSelectionChanged event and fills the grid once; each later
 * selection change clears and refills it. Clicking a row's "Edit" button raises
 * ShowEditFormRequested with the current crash, so another part of the program decides how editing
 * happens. Users without read-write permission on the Crash module get a disabled grid. Dispose
 * detaches from the manager so the longer-lived manager does not keep holding this form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Crash.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Crash
{
	/// <summary>
	/// Dockable panel whose only content is a property grid bound by property name to the crash
	/// object that CrashDataManager reports as current.
	/// </summary>
	internal class CrashInvolvementsForm : RSLDCBaseDockableForm
	{
		#region Attributes
		
		/// <summary>
		/// Shared source of the current crash; its selection event drives every repopulation, and
		/// its CurrentCrashData is the object all rows bind to.
		/// </summary>
		private CrashDataManager _CrashDataManager;
		private ViewManager _ViewManager;
		/// <summary>
		/// True when the user's Crash module permission is anything other than ReadWrite; it is
		/// applied only once, when the form loads.
		/// </summary>
		private bool _ReadOnly;
		#endregion

		#region Events

		/// <summary>
		/// Raised after any property button is clicked; subscribers receive the crash that was
		/// current at the moment of the click.
		/// </summary>
		internal event ShowEditFormRequestedEventHandler ShowEditFormRequested;
		
		#endregion

		#region Event Handlers

		/// <summary>
		/// Copies the delegate to a local first, so an unsubscribe between the null check and the
		/// call cannot leave a null to invoke.
		/// </summary>
		private void OnShowEditFormRequested()
		{
			ShowEditFormRequestedEventHandler handler = ShowEditFormRequested;
			if (handler != null) handler(this, new ShowEditFormRequestedEventArgs(_CrashDataManager.CurrentCrashData));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// InitializeComponent must run first because it creates _SmartPropertyGrid, which the
		/// styling and event hookups below use.
		/// </summary>
		public CrashInvolvementsForm(CrashDataManager crashDataManager, ViewManager viewManager)
		{
			InitializeComponent();

			// Shared extension styling for a read-only grid that shows each row's comment text in
			// the comments pane.
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);
			_SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;

			_CrashDataManager = crashDataManager;
			// This subscription is what Dispose later removes; without that, the manager would
			// keep a reference to a closed form.
			_CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
			_ViewManager = viewManager;

			_ReadOnly = false;
			// Any permission short of ReadWrite, not only an explicit read-only one, puts the form
			// into read-only mode.
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != ModulePermissions.ReadWrite)
			{
				_ReadOnly = true;
			}

			// Filled now so the panel shows the already-selected crash, or the "No Crash Selected"
			// placeholder, without waiting for a selection change.
			PopulateGrid();
		}

		/// <summary>
		/// Disabling the whole grid also blocks its Edit buttons, so read-only users cannot raise
		/// ShowEditFormRequested; DisabledForeColor keeps the disabled text readable.
		/// </summary>
		private void RoadDtls_Load(object sender, EventArgs e)
		{
			if (_ReadOnly)
			{
				_SmartPropertyGrid.Enabled = false;
			}
		}

		/// <summary>
		/// Exceptions from repopulating are shown to the user here rather than passed back into the
		/// manager that raised the event.
		/// </summary>
		private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
		{

			try
			{
				PopulateGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Relabels every in-place button the grid shows, whichever row it belongs to, to "Edit".
		/// </summary>
		private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
		{
			if (e.InPlaceCtrl is PropInPlaceButton)
			{
				(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
			}
		}

		private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
		{
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// The clicked property is not examined: a button on any row raises the same request for
		/// the whole crash.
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
		/// Rebuilds the grid from scratch; callers may call it any number of times because it
		/// clears the grid first.
		/// </summary>
		public void PopulateGrid()
		{
			int indentLevel = 0;
			// Clearing first keeps repeated selection changes from stacking duplicate rows.
			_SmartPropertyGrid.Clear();

			// With no crash selected, only a placeholder category is shown and no row is bound, so
			// nothing below can touch a null crash.
			if (_CrashDataManager.CurrentCrashData == null)
			{
				_SmartPropertyGrid.AppendRootCategory(indentLevel, "No Crash Selected");
				return;
			}

			#region Populate the Involvement parameters
			// All rows sit under this single root category at indent level 0, in the order
			// appended here, which is the order users see.
			PropertyEnumerator mainCategory = _SmartPropertyGrid.AppendRootCategory(indentLevel, "Crash Involvements");
			PropertyEnumerator propertyEnumerator;
			// Each call binds a label to the property of the current crash with the given name and
			// sets its comment text. This row and the Drugs row get no Yes/No display mapping and
			// no read-only flag, so they show the property's own values.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Alcohol a Factor", _CrashDataManager.CurrentCrashData, "Drinking",
				"Indicates whether alcohol was a suspected factor in the crash");
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Drugs a Factor", _CrashDataManager.CurrentCrashData, "Drugs",
				"Indicates whether drugs was a suspected factor in the crash");

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Truck or Bus", _CrashDataManager.CurrentCrashData, "TruckBus",
				"Indicates whether a truck or bus was involved in the crash");
			// Passes the pairs true/"Yes" and false/"No" for display, then marks the row
			// read-only; most rows below repeat this pattern.
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Snowmobile", _CrashDataManager.CurrentCrashData, "Snwmobile",
				"Indicates whether a snowmobile was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Emergency Vehicle", _CrashDataManager.CurrentCrashData, "EmergVeh",
				"Indicates whether an emergency vehicle was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Off Road Vehicle", _CrashDataManager.CurrentCrashData, "OffRdVeh",
				"Indicates whether an off-road vehicle was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Pedestian", _CrashDataManager.CurrentCrashData, "Pedstrian",
				"Indicates whether a pedestian was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Bicyclist", _CrashDataManager.CurrentCrashData, "Bicycle",
				"Indicates whether a bicyclist was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Farm Equipment", _CrashDataManager.CurrentCrashData, "FarmEquip",
				"Indicates whether any farm equipment was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();

			// Gets no Yes/No mapping, so the property's own value is shown.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Animal", _CrashDataManager.CurrentCrashData, "Animal",
				"Indicates what type of animal (if any) was involved in the crash");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"School Bus", _CrashDataManager.CurrentCrashData, "SchoolBus",
				"Indicates whether a school bus was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();
			
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Motorcycle", _CrashDataManager.CurrentCrashData, "MotorCycl",
				"Indicates whether a motorcycle was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Train", _CrashDataManager.CurrentCrashData, "Train",
				"Indicates whether a train was involved in the crash");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			propertyEnumerator.SetPropertyReadOnly();

			// Gets the Yes/No mapping but no read-only flag, as does the Fleeing Situation row
			// below.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Hit and Run", _CrashDataManager.CurrentCrashData, "HitAndRun",
				"Indicates whether the crash involved a hit and run");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Fleeing Situation", _CrashDataManager.CurrentCrashData, "FleeSit",
				"Indicates whether the crash involved a fleeing situation");
			propertyEnumerator.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");

			// Last row: it gets neither a Yes/No mapping nor a read-only flag.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Public Property", _CrashDataManager.CurrentCrashData, "PublicProp",
				"Indicates the type of public property damage was involved (if any)");
			#endregion

			// Sizes the label column to the new labels before the repaint.
			_SmartPropertyGrid.AdjustLabelColumn();
			_SmartPropertyGrid.Refresh();
		}
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Unsubscribe from events born from objects that won't be
                //disposed to avoid HANGING REFERENCES
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    // The handler is removed inside try/catch so a failure here is only traced and
                    // base.Dispose below still runs.
                    if (_CrashDataManager != null)
                    {
                        _CrashDataManager.CrashSelectionChanged -= new EventHandler(_CrashDataManager_CrashSelectionChanged);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking CrashDataManager.CrashSelectionChanged: " + ex.ToString(), typeof(CrashInvolvementsForm).Name);
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private TableLayoutPanel tableLayoutPanel1;
       

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			_SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			tableLayoutPanel1 = new TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).BeginInit();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// _SmartPropertyGrid
			// 
			_SmartPropertyGrid.BorderStyle = BorderStyle.None;
			_SmartPropertyGrid.CommentsHeight = 70;
			_SmartPropertyGrid.CommentsVisibility = true;
			_SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
			_SmartPropertyGrid.Dock = DockStyle.Fill;
			_SmartPropertyGrid.GridColor = Color.LightSteelBlue;
			_SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
			_SmartPropertyGrid.Location = new Point(3, 3);
			_SmartPropertyGrid.Name = "_SmartPropertyGrid";
			_SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Circular;
			_SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
			_SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
			_SmartPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
			_SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
			_SmartPropertyGrid.Size = new Size(312, 649);
			_SmartPropertyGrid.TabIndex = 1;
			_SmartPropertyGrid.Text = "propertyGrid1";
			_SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Multiline;
			_SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.Controls.Add(_SmartPropertyGrid, 0, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tableLayoutPanel1.Size = new Size(318, 655);
			tableLayoutPanel1.TabIndex = 2;
			// 
			// CrashInvolvementsForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(318, 655);
			CloseButton = false;
			CloseButtonVisible = false;
			Controls.Add(tableLayoutPanel1);
			Icon = Properties.Resources.Crash_32x32_icon;
			Name = "CrashInvolvementsForm";
			Text = "Involvements";
			Load += RoadDtls_Load;
			((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
			tableLayoutPanel1.ResumeLayout(false);
			ResumeLayout(false);
        }
        #endregion
    }
}
