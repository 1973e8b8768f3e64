/*
 * Dialog that lists saved weight sets so the user can pick one, leaving out the set whose ID the
 * caller passes in. The list comes from the CRASH_GetWeightNameList stored procedure, which
 * receives a text filter fragment; a search appends a name match to the exclusion clause and
 * reloads. Choosing OK or double-clicking a row records the pick through
 * CRASH_WeightUser_LastUsedUpdate. It then closes with DialogResult.OK so the caller can read
 * SelectedWeightID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
	public class WeightListForm : RSLDCBaseForm
	{
		private int _SelectedWeightID;
		private String _ExcludeFilter;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
		private System.Windows.Forms.DataGridView _GridView;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.DataGridViewTextBoxColumn _colFilterName;
		private System.Windows.Forms.DataGridViewCheckBoxColumn _colShared;
		private System.Windows.Forms.DataGridViewTextBoxColumn _colOwner;
		
		public WeightListForm( int excludedWeightID )
		{
			InitializeComponent();
			_OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

			// Stays -1 until OK reads a row's ID, so a cancelled dialog reports -1.
			_SelectedWeightID = -1;

			// Kept so every later search filter starts with it; for ID 7 it reads AND NOT W.ID =
			// 7.
			_ExcludeFilter = "AND NOT W.ID = " + excludedWeightID.ToString();
			PopulateData( _ExcludeFilter );
		}
		
		public int SelectedWeightID { get { return _SelectedWeightID; } }

		private void _CancelButton_Click( object sender, EventArgs e )
		{
			try
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _OKButton_Click( object sender, EventArgs e )
		{
			try
			{
				// The hidden WeightID cell is unboxed as Int16 before widening to int. An ID of 0
				// leaves the dialog open without touching the database.
				_SelectedWeightID = (Int16) _GridView.Rows[_GridView.CurrentRow.Index].Cells["WeightID"].Value;
				if ( _SelectedWeightID == 0 )
					return;
				
				//bit o code to update last used table

				Procs.ExecuteNonQuery( CoreUtils.GlobalUserInfo.ConnectionInfo, "CRASH_WeightUser_LastUsedUpdate", "@userID", CoreUtils.GlobalUserInfo.ID, "@WeightID", _SelectedWeightID );
				DialogResult = DialogResult.OK;
				Close();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _SearchTextBox_Search( object sender, EventArgs e )
		{
			try
			{
				WeightListFilter();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void WeightListFilter()
		{
			String SearchText = _SearchTextBox.Text;
			String subFilter = String.Empty;

			// Quotes in the search text are doubled inside the LIKE pattern, so O'Neil becomes AND
			// W.Name LIKE '%O''Neil%'. Empty text reloads with only the exclusion clause.
			if ( !SearchText.IsNullOrEmpty() )
				subFilter = string.Format( "AND W.Name LIKE '%{0}%'", SearchText.Replace( "'", "''" ) );

			PopulateData( _ExcludeFilter + " " + subFilter );
		}

		private void PopulateData( String rowFilter )
		{
			// Re-enabled on every load because an earlier empty result may have disabled them.
			_OKButton.Enabled = true;
			_GridView.Enabled = true;

			_GridView.DataSource = null;
			DataTable dt = null;

			dt = Procs.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, "CRASH_GetWeightNameList",
					 "@userID", CoreUtils.GlobalUserInfo.ID,
					 "@rowFilter", rowFilter );

			_GridView.DataSource = dt;

			// WeightID stays in the bound data for OK to read but is hidden from view.
			_GridView.Columns[ "WeightID" ].Visible = false;

			// With no rows, OK and the grid are disabled, so no selection can be confirmed.
			if ( _GridView.Rows.Count <= 0 )
			{
				_OKButton.Enabled = false;
				_GridView.Enabled = false;
			}
			else
				_GridView.Refresh();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( WeightListForm ) );
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this._GridView = new System.Windows.Forms.DataGridView();
			this._colFilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colShared = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._TableLayoutPanel.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this._GridView ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._OKButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._OKButton.Location = new System.Drawing.Point( 446, 352 );
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._OKButton.Size = new System.Drawing.Size( 70, 27 );
			this._OKButton.TabIndex = 3;
			this._OKButton.Text = "OK";
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler( this._OKButton_Click );
			// 
			// _CancelButton
			// 
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point( 522, 352 );
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._CancelButton.Size = new System.Drawing.Size( 70, 27 );
			this._CancelButton.TabIndex = 4;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler( this._CancelButton_Click );
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._TableLayoutPanel.Controls.Add( this._SearchTextBox, 0, 0 );
			this._TableLayoutPanel.Controls.Add( this._GridView, 0, 1 );
			this._TableLayoutPanel.Controls.Add( this._DividerPanel, 0, 2 );
			this._TableLayoutPanel.Controls.Add( this._OKButton, 0, 3 );
			this._TableLayoutPanel.Controls.Add( this._CancelButton, 1, 3 );
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 4;
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
			this._TableLayoutPanel.Size = new System.Drawing.Size( 595, 382 );
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this._TableLayoutPanel.SetColumnSpan( this._SearchTextBox, 2 );
			this._SearchTextBox.Location = new System.Drawing.Point( 3, 3 );
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Search for Filter Name...";
			this._SearchTextBox.Size = new System.Drawing.Size( 589, 20 );
			this._SearchTextBox.TabIndex = 0;
			this._SearchTextBox.Search += new System.EventHandler( this._SearchTextBox_Search );
			// 
			// _GridView
			// 
			this._GridView.AllowUserToAddRows = false;
			this._GridView.AllowUserToDeleteRows = false;
			this._GridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this._GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._GridView.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
			this._colFilterName,
			this._colShared,
			this._colOwner} );
			this._TableLayoutPanel.SetColumnSpan( this._GridView, 2 );
			this._GridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._GridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._GridView.Location = new System.Drawing.Point( 3, 29 );
			this._GridView.Name = "_GridView";
			this._GridView.ReadOnly = true;
			this._GridView.RowHeadersVisible = false;
			this._GridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._GridView.Size = new System.Drawing.Size( 589, 307 );
			this._GridView.TabIndex = 1;
			this._GridView.DoubleClick += new System.EventHandler( this._OKButton_Click );
			// 
			// _colFilterName
			// 
			this._colFilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colFilterName.DataPropertyName = "WtName";
			this._colFilterName.HeaderText = "Name of Weight Set";
			this._colFilterName.Name = "_colFilterName";
			this._colFilterName.ReadOnly = true;
			// 
			// _colShared
			// 
			this._colShared.DataPropertyName = "Shared";
			this._colShared.HeaderText = "Shared";
			this._colShared.Name = "_colShared";
			this._colShared.ReadOnly = true;
			this._colShared.Width = 47;
			// 
			// _colOwner
			// 
			this._colOwner.DataPropertyName = "Owner";
			this._colOwner.HeaderText = "Owner";
			this._colOwner.Name = "_colOwner";
			this._colOwner.ReadOnly = true;
			this._colOwner.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._colOwner.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this._colOwner.Width = 44;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan( this._DividerPanel, 2 );
			this._DividerPanel.Location = new System.Drawing.Point( 3, 342 );
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size( 589, 4 );
			this._DividerPanel.TabIndex = 2;
			// 
			// WeightListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 595, 382 );
			this.Controls.Add( this._TableLayoutPanel );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WeightListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load Saved Weight Set";
			this._TableLayoutPanel.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this._GridView ) ).EndInit();
			this.ResumeLayout( false );
		}
	}

}
