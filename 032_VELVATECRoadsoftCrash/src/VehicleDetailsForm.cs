/*
 * Shows up to three vehicles of the selected crash as rows in a property grid, each row bound by
 * name to a V{n}-prefixed property of the crash data object. The constructor subscribes to the
 * crash manager's selection change and builds the grid once. Every later selection change rebuilds
 * it from scratch through PopulateVehicleDtlsGrid. Clicking a row's in-place button, relabelled
 * "Edit", raises ShowEditFormRequested with the current crash data, and Dispose unhooks the
 * selection handler. Users without read-write crash permission get the whole grid disabled when
 * the form loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared;

using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Crash
{
	internal class VehicleDetailsForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Event that gets raised whenever the database CurrentCrashData is request to be edited.	
		/// </summary>
		internal event ShowEditFormRequestedEventHandler ShowEditFormRequested;

		/// <summary>
		/// Raises ShowEditFormRequested with whatever crash is current at the moment the button is
		/// clicked.
		/// </summary>
		private void OnShowEditFormRequested()
		{
			ShowEditFormRequestedEventHandler ev = ShowEditFormRequested; // copy to prevent ShowEditFormRequested 'is null' race condition
			if (ev != null)
				ev(this, new ShowEditFormRequestedEventArgs(_CrashDataManager.CurrentCrashData));
		}

		private CrashDataManager _CrashDataManager;
		private ViewManager _ViewManager;
		/// <summary>
		/// Set once in the constructor from the user's crash-module permission and read only in the
		/// Load handler.
		/// </summary>
		private bool _ReadOnly;

		private System.ComponentModel.IContainer components = null;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		public VehicleDetailsForm( CrashDataManager crashDataManager, ViewManager viewManager )
		{
			InitializeComponent();
			_SmartPropertyGrid.SetStyle( SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments );

			// Lets the in-place buttons be relabelled each time the grid shows one.
			_SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;

			_CrashDataManager = crashDataManager;
			_CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
			
			_ViewManager = viewManager;
		
			//setup read only
			_ReadOnly = false;
			// Any permission other than ReadWrite makes the form read-only; the grid itself is
			// disabled later, in the Load handler.
			if( CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Crash] != ModulePermissions.ReadWrite )
				_ReadOnly = true;
			// Builds the grid right away so it reflects a crash that was already selected when the
			// form was created.
			PopulateVehicleDtlsGrid();
		}

		private void VehicleDtlsForm_Load(object sender, EventArgs e)
		{
			if ( _ReadOnly )
				_SmartPropertyGrid.Enabled = false;
		}

		/// <summary>
		/// Rebuilds the grid on every crash change; exceptions are shown to the user instead of
		/// propagating back into the crash manager's event raise.
		/// </summary>
		private void _CrashDataManager_CrashSelectionChanged( object sender, EventArgs e )
		{
			try
			{
				PopulateVehicleDtlsGrid();
			}
			catch( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
		{
			// Relabels the grid's in-place buttons "Edit"; clicking one reaches
			// PropertyButtonClicked, which asks for the edit form.
			if( e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton )
				( e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton ).ButtonText = "Edit";
		}

		private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
		{
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		private void _SmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
		{
			try
			{
				OnShowEditFormRequested();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		public void PopulateVehicleDtlsGrid()
		{
			short CatID = 0;
			// Clears all earlier categories first, so each call is a full rebuild rather than an
			// append to the previous crash's rows.
			_SmartPropertyGrid.Clear();

			// With no crash selected, the grid shows only a placeholder category and skips the
			// label-column adjustment and refresh at the end.
			if ( _CrashDataManager.CurrentCrashData == null )
			{
				_SmartPropertyGrid.AppendRootCategory( CatID, "No Crash Selected" );
				return;
			}

			// Vehicle 1 always appears, and later vehicles stop once the combined motor plus
			// non-motor vehicle count is too small. For example, NoOfVeh 1 and NoOfNMVeh 1 gives
			// 2, so vehicles 1 and 2 are shown and the loop breaks at i = 3. A total of 0 still
			// shows vehicle 1.
			for ( int i = 1 ; i < 4 ; i++ )
			{
				if ( ( i == 2 && _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh 
					< 2 ) || ( i == 3 
					&& _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh < 3 ) )
					break;

				// All categories and properties share category ID 0. Labels are fixed while the
				// bound property name is built from i, so vehicle 2's type reads property V2Type
				// of the crash data.
				PropertyEnumerator prop = _SmartPropertyGrid.AppendRootCategory( CatID,
					string.Format( "Vehicle {0} Details", i ) );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Vehicle Type", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Type", i ), "The type of vehicle involved in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Special Category", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}SpecCat", i ), "The special vehicle category (if any) involved in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Use", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Use", i ), "The use of the vehicle involved in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Trailer Type", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Trailer", i ), "The type of trailer (if any) involved in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Defect", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Defect", i ), "A defect (if any) that contributed to the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Worst Impact Point", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}WstImpPt", i ), "The location of the greatest damage to the vehicle" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Extent of Damage", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Damage", i ), "The extent of the damage to the vehicle" );
				PropertyEnumerator dirProp = _SmartPropertyGrid.AppendProperty( prop, CatID, "Direction", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}Directn", i ), "The vehicle's direction of travel (before crash)" );
				// Direction alone is marked read-only at the property level, on top of the
				// grid-wide read-only style.
				dirProp.SetPropertyReadOnly();
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Sequence of Event #1", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}HarmEvt1", i ), "The first sequence of event to occur in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Sequence of Event #2", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}HarmEvt2", i ), "The second sequence of event to occur in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Sequence of Event #3", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}HarmEvt3", i ), "The third sequence of event to occur in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Sequence of Event #4", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}HarmEvt4", i ), "The fourth sequence of event to occur in the crash" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Most Harmful Event", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}MostHarm", i ), "Which sequence of events was the most harmful" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Truck/Bus GVWR/GCWR", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}TrGVWR", i ), "Weight range if a Truck or Bus was involved." );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Truck/Bus Vehicle Configuration", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}TrConfig", i ), "Vehicle Configuration if a Truck or Bus was involved." );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Truck/Bus Vehicle Cargo Body Type", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}TrBody", i ), "Cargo Body Type if a Truck or Bus was involved." );
				// Both hazardous material flags have their displayed values reset so that true
				// shows as Yes and false as No.
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Truck/Bus Hazardous Material", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}TrHazMat", i ), "Whether a Truck or Bus carrying hazardous material was involved." ).Property.Value.ResetDisplayedValues( true, 
					true, "Yes", false, "No" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Truck/Bus Hazardous Material Spill", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}TrSpill", i ), "Whether a Truck or Bus carrying hazardous material spill was involved." ).Property.Value.ResetDisplayedValues( true, 
					true, "Yes", false, "No" );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Automation System in Vehicle", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}AutoSystem", i ), "Whether the vehicle had an automation system." );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Automation System Level in Vehicle", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}AutoSystemLevel", i ), "The level of automation system in the vehicle." );
				_SmartPropertyGrid.AppendProperty( prop, CatID, "Automation System Level Engaged in Vehicle", _CrashDataManager.CurrentCrashData,
					string.Format( "V{0}AutoSystemEngaged", i ), "The level of automation system engaged in the vehicle at the time of crash." );
			}

			// Fits the label column to the new labels before redrawing.
			_SmartPropertyGrid.AdjustLabelColumn();
			_SmartPropertyGrid.Refresh();
		}

		/// <summary>
		/// Unhooks the selection handler because the crash manager holds a reference to this form
		/// through that subscription. Otherwise the manager would keep the disposed form alive and
		/// go on calling PopulateVehicleDtlsGrid on it. A failure while unhooking is only traced,
		/// so disposal still reaches base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}

				try
				{
					if ( _CrashDataManager != null )
						_CrashDataManager.CrashSelectionChanged -= _CrashDataManager_CrashSelectionChanged;
				}
				catch ( Exception e )
				{
					Trace.WriteLine( "Swallowed exception (" + e.GetType().Name + ") unhooking CrashDataManager.CrashSelectionChanged: "
						+ e.ToString(), typeof( DriverDetailsForm ).Name );
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: a single-cell table filling the form holds the grid, which shows a
		/// 70-pixel comments pane and routes its property buttons to PropertyButtonClicked. The
		/// Load handler is wired here too.
		/// </summary>
		private void InitializeComponent()
		{
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			( (System.ComponentModel.ISupportInitialize)( this._SmartPropertyGrid ) ).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2;
			this._SmartPropertyGrid.Location = new System.Drawing.Point( 3, 3 );
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size( 320, 682 );
			this._SmartPropertyGrid.TabIndex = 1;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
			this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler( this._SmartPropertyGrid_PropertyButtonClicked );
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this.tableLayoutPanel1.Controls.Add( this._SmartPropertyGrid, 0, 0 );
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this.tableLayoutPanel1.Size = new System.Drawing.Size( 326, 688 );
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// VehicleDetailsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 326, 688 );
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add( this.tableLayoutPanel1 );
			this.Icon = Properties.Resources.Crash_32x32_icon;
			this.Name = "VehicleDetailsForm";
			this.Text = "Vehicle Details";
			this.Load += new System.EventHandler( this.VehicleDtlsForm_Load );
			( (System.ComponentModel.ISupportInitialize)( this._SmartPropertyGrid ) ).EndInit();
			this.tableLayoutPanel1.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
