/*
 * Shows road and environment details of the crash currently selected in a shared CrashDataManager,
 * such as weather, lighting, speed limit and work zone fields, in a dockable property grid with
 * comments. The form subscribes to the manager's CrashSelectionChanged event and rebuilds the grid
 * on every change. An in-place "Edit" button raises ShowEditFormRequested carrying the current
 * crash. The grid is disabled at load for users without read-write Crash permission, and Dispose
 * unhooks the manager's event.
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
	/// Shares the lifecycle of the involvements panel: build the grid, bind rows by property name
	/// to the current crash, and refill it when the selection changes.
	/// </summary>
	internal class RoadDetailsForm : RSLDCBaseDockableForm
	{
		#region Attributes
		
		private CrashDataManager _CrashDataManager;
		private ViewManager _ViewManager;
		/// <summary>
		/// Set from the user's Crash module permission in the constructor and applied once, in the
		/// Load handler.
		/// </summary>
		private bool _ReadOnly;
		#endregion

		#region Events

		/// <summary>
		/// Subscribers receive CurrentCrashData as it stands when the button is clicked, which may
		/// differ from the crash shown at form creation.
		/// </summary>
		internal event ShowEditFormRequestedEventHandler ShowEditFormRequested;
		
		#endregion

		#region Event Handlers

		private void OnShowEditFormRequested()
		{
			ShowEditFormRequestedEventHandler handler = ShowEditFormRequested;
			if (handler != null) handler(this, new ShowEditFormRequestedEventArgs(_CrashDataManager.CurrentCrashData));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Order matters: InitializeComponent creates the grid, then styling and the selection
		/// subscription are added, and the first fill comes last.
		/// </summary>
		public RoadDetailsForm(CrashDataManager crashDataManager, ViewManager viewManager)
		{
			InitializeComponent();

			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);
			_SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;

			_CrashDataManager = crashDataManager;
			_CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
			_ViewManager = viewManager;

			_ReadOnly = false;
			// Anything other than ReadWrite counts as read-only here.
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != ModulePermissions.ReadWrite)
			{
				_ReadOnly = true;
			}

			PopulateRoadDtlsGrid();
		}

		/// <summary>
		/// Disables the entire grid, Edit buttons included, for read-only users.
		/// </summary>
		private void RoadDtls_Load(object sender, EventArgs e)
		{
			if (_ReadOnly)
			{
				_SmartPropertyGrid.Enabled = false;
			}
		}

		/// <summary>
		/// Displays any repopulation error instead of letting it reach the event source.
		/// </summary>
		private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
		{

			try
			{
				PopulateRoadDtlsGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Every in-place button is relabelled "Edit", so all rows share one caption.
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
		/// Ignores which row was clicked; any button requests editing of the whole current crash.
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
		/// Safe to call repeatedly: the grid is cleared before rows are added again.
		/// </summary>
		public void PopulateRoadDtlsGrid()
		{
			int indentLevel = 0;
			_SmartPropertyGrid.Clear();

			// Without a selected crash, a placeholder category is all that is shown and no row is
			// bound.
			if (_CrashDataManager.CurrentCrashData == null)
			{
				_SmartPropertyGrid.AppendRootCategory(indentLevel, "No Crash Selected");
				return;
			}

			#region Populate the Weather parameters
			// Every row goes under this single root at indent 0, shown in the order appended.
			PropertyEnumerator mainCategory = _SmartPropertyGrid.AppendRootCategory(indentLevel, "Road Details");
			PropertyEnumerator propertyEnumerator;

			// Binds by property name to the current crash; each row here except Work Zone Workers
			// Present is then marked read-only.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Weather", _CrashDataManager.CurrentCrashData, "Weather",
				"The weather when the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();


			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Lighting", _CrashDataManager.CurrentCrashData, "Lighting",
				"The lighting when the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();


			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Surface Condition", _CrashDataManager.CurrentCrashData, "SurfCond",
				"The condition of the road (wet, dry, ice, etc) when the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Traffic Control Device", _CrashDataManager.CurrentCrashData, "TrfCtrlDev",
				"The traffic control device (if any) where the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Speed Limit Posted", _CrashDataManager.CurrentCrashData, "SpdLmtPosted",
				"Indicates whether the speed limit was posted on the road where the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Speed Limit", _CrashDataManager.CurrentCrashData, "SpeedLimit",
				"The posted speed limit for the road where the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Work Zone Type", _CrashDataManager.CurrentCrashData, "WorkZoneType",
				"Work zone type (if any) where the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			// No read-only flag follows, so this row keeps the editability the grid style gives
			// it.
			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Work Zone Workers Present", _CrashDataManager.CurrentCrashData, "WorkZoneWrkrsPrsnt",
				"Indicates whether there were work zone workers present at the time of the crash");

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Work Zone Activity", _CrashDataManager.CurrentCrashData, "WorkZoneAct",
				"The type of work zone activity (if any) at the location where the crash occurred");
			propertyEnumerator.SetPropertyReadOnly();

			propertyEnumerator = _SmartPropertyGrid.AppendProperty(mainCategory, indentLevel,
				"Work Zone Location", _CrashDataManager.CurrentCrashData, "WorkZoneLoc",
				"If work zone warning signs were present, the location of the crash in relation to those signs");
			propertyEnumerator.SetPropertyReadOnly();
			#endregion

			// Resizes the label column to the new labels, then repaints.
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
					if (_CrashDataManager != null)
					{
						// Removing this handler stops the manager from keeping a reference to the
						// disposed form.
						_CrashDataManager.CrashSelectionChanged -= new EventHandler(_CrashDataManager_CrashSelectionChanged);
					}
				}
				catch (Exception ex)
				{
					// The error is only traced, so disposal continues to base.Dispose.
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking CrashDataManager.CrashSelectionChanged: " + ex.ToString(), typeof(RoadDetailsForm).Name);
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
			// RoadDetailsForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(318, 655);
			CloseButton = false;
			CloseButtonVisible = false;
			Controls.Add(tableLayoutPanel1);
			Icon = Properties.Resources.Crash_32x32_icon;
			Name = "RoadDetailsForm";
			Text = "Road Details";
			Load += RoadDtls_Load;
			((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
			tableLayoutPanel1.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
