/*
 * Lists culverts whose latest rating has no inspection on the same calendar date, lets the user
 * tick rows, and turns each ticked rating into an inspection record. LoadDataGrid runs the query
 * and fills the shared _DataView, which the grid binds to. The button handlers all read that view.
 * Apply runs ApplyChanges, which upserts every ticked row in one SQL transaction, then reloads the
 * grid. Zoom and Select read the hidden UID cells of the highlighted rows and pass them to the map
 * layer.
 */
using DALRINOR.Common.Utils;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Action = System.Action;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.Properties;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Culvert
{
	public class RatingConvertForm : RSLDCBaseForm
	{
		/// <summary>
		/// Holds null until a load succeeds, and is reset to null at the start of every load, so
		/// handlers must check it before use.
		/// </summary>
		DataView	_DataView;
		/// <summary>
		/// Map layer given to the constructor; the zoom and select handlers address its shapes by
		/// the UID column.
		/// </summary>
		RSMapLayer	_CulvertMapLayer;

		#region Construction / Destruction

		public RatingConvertForm( RSMapLayer culvertMapLayer )
		{
			InitializeComponent();

			_CheckAllButton.Image		= Resources.check;
			_UncheckAllButton.Image		= Resources.uncheck;
			_ZoomToButton.Image			= VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit;
			_SelectButton.Image			= Resources.tool_select_circle;
			_ApplyButton.Image			= VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			
			_Grid.SetDataGridViewDefaults();

			_CulvertMapLayer = culvertMapLayer;
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RatingConvertForm ) );
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._Grid = new System.Windows.Forms.DataGridView();
			this._TableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._CheckAllButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
			this._UncheckAllButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
			this._ZoomToButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
			this._SelectButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
			this._TableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._ApplyButton = new System.Windows.Forms.Button();
			this._NumberOfCulvertsLabel = new System.Windows.Forms.Label();
			this._InfoTextBox = new System.Windows.Forms.TextBox();
			this._TableLayoutPanel.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this._Grid ) ).BeginInit();
			this._TableLayoutPanel3.SuspendLayout();
			this._TableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._TableLayoutPanel.Controls.Add( this._Grid, 0, 1 );
			this._TableLayoutPanel.Controls.Add( this._TableLayoutPanel3, 1, 1 );
			this._TableLayoutPanel.Controls.Add( this._TableLayoutPanel2, 0, 2 );
			this._TableLayoutPanel.Controls.Add( this._InfoTextBox, 0, 0 );
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point( 0, 0 );
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 3;
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel.Size = new System.Drawing.Size( 1007, 608 );
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _Grid
			// 
			this._Grid.AllowUserToAddRows = false;
			this._Grid.AllowUserToDeleteRows = false;
			this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Grid.Location = new System.Drawing.Point( 3, 67 );
			this._Grid.Name = "_Grid";
			this._Grid.Size = new System.Drawing.Size( 869, 499 );
			this._Grid.TabIndex = 2;
			// 
			// _TableLayoutPanel3
			// 
			this._TableLayoutPanel3.AutoSize = true;
			this._TableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel3.ColumnCount = 1;
			this._TableLayoutPanel3.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel3.Controls.Add( this._CheckAllButton, 0, 0 );
			this._TableLayoutPanel3.Controls.Add( this._UncheckAllButton, 0, 1 );
			this._TableLayoutPanel3.Controls.Add( this._ZoomToButton, 0, 3 );
			this._TableLayoutPanel3.Controls.Add( this._SelectButton, 0, 4 );
			this._TableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel3.Location = new System.Drawing.Point( 878, 67 );
			this._TableLayoutPanel3.Name = "_TableLayoutPanel3";
			this._TableLayoutPanel3.RowCount = 6;
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._TableLayoutPanel3.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 20F ) );
			this._TableLayoutPanel3.Size = new System.Drawing.Size( 126, 499 );
			this._TableLayoutPanel3.TabIndex = 3;
			// 
			// _CheckAllButton
			// 
			this._CheckAllButton.AutoSize = true;
			this._CheckAllButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CheckAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._CheckAllButton.Location = new System.Drawing.Point( 3, 3 );
			this._CheckAllButton.Name = "_CheckAllButton";
			this._CheckAllButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._CheckAllButton.Size = new System.Drawing.Size( 120, 27 );
			this._CheckAllButton.TabIndex = 0;
			this._CheckAllButton.Text = "Check All";
			this._CheckAllButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CheckAllButton.UseVisualStyleBackColor = true;
			this._CheckAllButton.Click += new System.EventHandler( this.CheckUncheck_Click );
			// 
			// _UncheckAllButton
			// 
			this._UncheckAllButton.AutoSize = true;
			this._UncheckAllButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._UncheckAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._UncheckAllButton.Location = new System.Drawing.Point( 3, 36 );
			this._UncheckAllButton.Name = "_UncheckAllButton";
			this._UncheckAllButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._UncheckAllButton.Size = new System.Drawing.Size( 120, 27 );
			this._UncheckAllButton.TabIndex = 1;
			this._UncheckAllButton.Text = "Uncheck All";
			this._UncheckAllButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._UncheckAllButton.UseVisualStyleBackColor = true;
			this._UncheckAllButton.Click += new System.EventHandler( this.CheckUncheck_Click );
			// 
			// _ZoomToButton
			// 
			this._ZoomToButton.AutoSize = true;
			this._ZoomToButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ZoomToButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ZoomToButton.Location = new System.Drawing.Point( 3, 89 );
			this._ZoomToButton.Name = "_ZoomToButton";
			this._ZoomToButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._ZoomToButton.Size = new System.Drawing.Size( 120, 27 );
			this._ZoomToButton.TabIndex = 2;
			this._ZoomToButton.Text = "Zoom To Highlighted";
			this._ZoomToButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ZoomToButton.UseVisualStyleBackColor = true;
			this._ZoomToButton.Click += new System.EventHandler( this._ZoomToButton_Click );
			// 
			// _SelectButton
			// 
			this._SelectButton.AutoSize = true;
			this._SelectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SelectButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectButton.Location = new System.Drawing.Point( 3, 122 );
			this._SelectButton.Name = "_SelectButton";
			this._SelectButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._SelectButton.Size = new System.Drawing.Size( 120, 27 );
			this._SelectButton.TabIndex = 3;
			this._SelectButton.Text = "Select Highlighted";
			this._SelectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SelectButton.UseVisualStyleBackColor = true;
			this._SelectButton.Click += new System.EventHandler( this._SelectButton_Click );
			// 
			// _TableLayoutPanel2
			// 
			this._TableLayoutPanel2.AutoSize = true;
			this._TableLayoutPanel2.ColumnCount = 2;
			this._TableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 25F ) );
			this._TableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._TableLayoutPanel2.Controls.Add( this._ApplyButton, 1, 0 );
			this._TableLayoutPanel2.Controls.Add( this._NumberOfCulvertsLabel, 0, 0 );
			this._TableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel2.Location = new System.Drawing.Point( 3, 572 );
			this._TableLayoutPanel2.Name = "_TableLayoutPanel2";
			this._TableLayoutPanel2.RowCount = 1;
			this._TableLayoutPanel2.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._TableLayoutPanel2.Size = new System.Drawing.Size( 869, 33 );
			this._TableLayoutPanel2.TabIndex = 4;
			// 
			// _ApplyButton
			// 
			this._ApplyButton.AutoSize = true;
			this._ApplyButton.Location = new System.Drawing.Point( 695, 3 );
			this._ApplyButton.Name = "_ApplyButton";
			this._ApplyButton.Padding = new System.Windows.Forms.Padding( 2 );
			this._ApplyButton.Size = new System.Drawing.Size( 171, 27 );
			this._ApplyButton.TabIndex = 2;
			this._ApplyButton.Text = "Create Inspections from Ratings";
			this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ApplyButton.UseVisualStyleBackColor = true;
			this._ApplyButton.Click += new System.EventHandler( this._ApplyButton_Click );
			// 
			// _NumberOfCulvertsLabel
			// 
			this._NumberOfCulvertsLabel.AutoSize = true;
			this._NumberOfCulvertsLabel.Location = new System.Drawing.Point( 3, 0 );
			this._NumberOfCulvertsLabel.Name = "_NumberOfCulvertsLabel";
			this._NumberOfCulvertsLabel.Size = new System.Drawing.Size( 55, 13 );
			this._NumberOfCulvertsLabel.TabIndex = 3;
			this._NumberOfCulvertsLabel.Text = "# Culverts";
			// 
			// _InfoTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan( this._InfoTextBox, 2 );
			this._InfoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._InfoTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this._InfoTextBox.Location = new System.Drawing.Point( 3, 3 );
			this._InfoTextBox.Multiline = true;
			this._InfoTextBox.Name = "_InfoTextBox";
			this._InfoTextBox.ReadOnly = true;
			this._InfoTextBox.Size = new System.Drawing.Size( 1001, 58 );
			this._InfoTextBox.TabIndex = 5;
			this._InfoTextBox.TabStop = false;
			this._InfoTextBox.Text = resources.GetString( "_InfoTextBox.Text" );
			// 
			// RatingConvertForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 1007, 608 );
			this.Controls.Add( this._TableLayoutPanel );
			this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.action_refresh_icon;
			this.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			this.MinimizeBox = false;
			this.Name = "RatingConvertForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Convert Latest Ratings to Inspections";
			this.Shown += new System.EventHandler( this.Form_Shown );
			this._TableLayoutPanel.ResumeLayout( false );
			this._TableLayoutPanel.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this._Grid ) ).EndInit();
			this._TableLayoutPanel3.ResumeLayout( false );
			this._TableLayoutPanel3.PerformLayout();
			this._TableLayoutPanel2.ResumeLayout( false );
			this._TableLayoutPanel2.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		#region Events

		private async void _ApplyButton_Click( object sender, System.EventArgs e )
		{
			if ( _DataView == null || _DataView.Count == 0 )
				return;

			// ToTable copies the view's rows; "Checked" always comes back as a bit from the query,
			// so the bool cast does not meet DBNull.
			var checkedRows = _DataView
				.ToTable()
				.AsEnumerable()
				.Where( r => ( bool )r[ "Checked" ] );

			// This check only decides whether to prompt; ApplyChanges builds its own row list and
			// also drops rows without a converted code.
			if ( !checkedRows.Any() )
				return;

			if ( MessageBox.Show( this, "Convert ratings to inspections for the selected culverts?", "Perform Conversion", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.Cancel )
				return;

			using ( var helper = new ProgressHelper( "Converting Ratings to Inspections...", this ) )
			{
				try
				{
					if ( await ApplyChanges( helper ) )
					{
						// After a commit the converted culverts have an inspection on their rating
						// date, so the reload's LEFT JOIN filter drops them from the list.
						this.DoOnUIThread( new MethodInvoker( () =>
						{
							MessageBox.Show( this, "Inspections converted from ratings", "Conversion Successful", MessageBoxButtons.OK, MessageBoxIcon.Information );
							LoadDataGrid();
						} ), false );
					}
				}
				catch ( System.Exception ex )
				{
					ex.DisplayException( this );
				}
			}
		}

		private void CheckUncheck_Click( object sender, System.EventArgs e )
		{
			try
			{
				if ( _DataView == null )
					return;

				bool check = false;
				// Any sender other than the Check All button clears the boxes.
				if ( sender.Equals( _CheckAllButton ) )
					check = true;

				// Walks the underlying table rather than the view, so rows hidden by a view filter
				// change too.
				foreach ( DataRow row in _DataView.Table.Rows )
				{
					row[ "Checked" ] = check;
				}
			}
			catch ( System.Exception ex )
			{
				ex.DisplayException( this );
			}
		}

		private void Form_Shown( object sender, System.EventArgs e )
		{
			try
			{
				// adjust height of message to text
				var size = TextRenderer.MeasureText( _InfoTextBox.Text, _InfoTextBox.Font );
				// Sizes the read-only box to its text height so the grid takes the remaining
				// space.
				_InfoTextBox.Height = size.Height; 

				// make it look like a label
				_InfoTextBox.BackColor = _InfoTextBox.BackColor;
				_InfoTextBox.ForeColor = System.Drawing.Color.Blue;

				LoadDataGrid();
			}
			catch ( System.Exception ex )
			{
				ex.DisplayException( this );
			}
		}

		private void _SelectButton_Click( object sender, System.EventArgs e )
		{
			try
			{
				if ( _DataView.Count == 0 )
					return;

				var ids = new List<int>();
				var selectedRows = _Grid.SelectedRows;
				// Highlighted rows take precedence; only when none are highlighted does the
				// current row stand in.
				if ( selectedRows.Count > 0 )
				{
					foreach( var row in selectedRows.OfType<DataGridViewRow>() )
						ids.Add( int.Parse( row.Cells[ "UID" ].Value.ToString() ) );
				}
				else
				{
					if ( _Grid.CurrentRow == null )
						return;
					ids.Add( int.Parse( _Grid.CurrentRow.Cells[ "UID" ].Value.ToString() ) );
				}

				if ( ids.Count == 0 )
					return;

				// Zooms first and then selects the same shapes, unlike the Zoom button, which only
				// zooms.
				_CulvertMapLayer.ZoomTo( ids, 20 );
				_CulvertMapLayer.SelectShapes( ids, true );
			}
			catch ( System.Exception ex )
			{
				ex.DisplayException( this );
			}
		}

		private void _ZoomToButton_Click( object sender, System.EventArgs e )
		{
			try
			{
				if ( _DataView.Count == 0 )
					return;

				var ids = new List<int>();
				var selectedRows = _Grid.SelectedRows;
				if ( selectedRows.Count > 0 )
				{
					foreach( var row in selectedRows.OfType<DataGridViewRow>() )
						ids.Add( int.Parse( row.Cells[ "UID" ].Value.ToString() ) );
				}
				else
				{
					if ( _Grid.CurrentRow == null )
						return;
					ids.Add( int.Parse( _Grid.CurrentRow.Cells[ "UID" ].Value.ToString() ) );
				}

				if ( ids.Count == 0 )
					return;

				// Same id gathering as _SelectButton_Click, but the map selection is left
				// unchanged.
				_CulvertMapLayer.ZoomTo( ids, 20 );
			}
			catch ( System.Exception ex )
			{
				ex.DisplayException( this );
			}
		}

		#endregion

		#region Utilities

		private async System.Threading.Tasks.Task< bool > ApplyChanges( ProgressHelper helper )
		{
			// The cast throws if the global connection info is not a SqlServerConnectionInfo.
			using ( var conn = new SqlConnection( ( (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo ).ADONETConnectionString ) )
			{
				conn.Open();

				using ( var tran = conn.BeginTransaction() )
				{
					// Rows whose rating falls outside 1–10 get a NULL code from the query's CASE
					// expressions and are skipped here.
					var checkedRows = _DataView
						.ToTable()
						.AsEnumerable()
						.Where( r => ( bool )r[ "Checked" ] && !r.IsNull( "ConvertedRatingCode" ) )
						.ToList();

					int i = 0;
					int checkedRowCount = checkedRows.Count;
					int lastPercentage = 0;
					
					foreach ( var checkedRow in checkedRows )
					{
						int culvertID = int.Parse( checkedRow[ "ID" ].ToString() );
						var inspectionDate = System.DateTime.Parse( checkedRow[ "Rating Date" ].ToString() );
						var newCode = byte.Parse( checkedRow[ "ConvertedRatingCode" ].ToString() );
						var inspector = checkedRow[ "Inspector" ].ToString();

						// The same converted code is written to both condition fields of the
						// inspection.
						DALUtils.Procs.ExecuteNonQuery( tran, "dbo.CulvertInspection_Upsert",
							"@CulvertID", culvertID,
							"@InspectionDate", inspectionDate,
							"@VicinityAndAppurtenantStructures", newCode,
							"CulvertBarrel", newCode,
							"@Inspector", inspector,
							"@Memo", "Converted from Rating" );

						// update progress bar
						i++;
						// Integer division: with 1000 rows the percentage stays 0 until i = 10, so
						// the status is updated at most 100 times. The loop never runs on an empty
						// list, so the division never sees zero.
						int percentage = i * 100 / checkedRowCount; 
						if ( percentage != lastPercentage )
						{
							lastPercentage = percentage;
							helper.SetMainStatus( lastPercentage );
						}
					}

					// Commits only after every row succeeds; if any upsert throws, the transaction
					// is disposed uncommitted and the whole batch rolls back.
					tran.Commit();
				}

				conn.Close();
			}

			return true;
		}

		private void LoadDataGrid()
		{
			// Unbinding first keeps a failed load from leaving the grid on a stale view.
			_Grid.DataSource = null;
			_DataView = null;

			// The query runs inside the modal runner; its exceptions are shown there and leave
			// _DataView null.
			using ( var ndlg = new LongProcessRunnerForm( delegate()
			{
				try
				{
					// Ratings map to four bands, for example rating 5 gives "Poor" with code 3,
					// and rating 9 gives "Good" with code 1. The LEFT JOIN with i.CulvertID IS
					// NULL keeps only culverts with no inspection on the rating's date. Every row
					// starts checked.
					var sql =
@"SELECT CAST(1 AS bit) AS Checked, c.ID, c.UserCvrtNo AS [User ID], c.PRNo, alias.FullName AS [Road Name],
	ISNULL(fwSeg.FromDesc,'{unknown}') + ' and ' + ISNULL(fwSeg.ToDesc,'{unknown}') AS [Between Roads], c.MP,
	r.RateDate AS [Rating Date], r.Rating, ISNULL(r.Inspector,'Rtg Conversion') AS Inspector, 
	CASE WHEN r.Rating BETWEEN 1 AND 3 THEN 'Severe'
		 WHEN r.Rating BETWEEN 4 AND 5 THEN 'Poor'
		 WHEN r.Rating Between 6 AND 7 THEN 'Fair'
		 WHEN r.Rating BETWEEN 8 AND 10 THEN 'Good' END AS [Converted Rating],
	CASE WHEN r.Rating BETWEEN 1 AND 3 THEN 4
		 WHEN r.Rating BETWEEN 4 AND 5 THEN 3
		 WHEN r.Rating Between 6 AND 7 THEN 2
		 WHEN r.Rating BETWEEN 8 AND 10 THEN 1 END AS [ConvertedRatingCode],
	shp.UID
FROM dbo.CulvertRatingHistoryLatest_VIEW r LEFT JOIN dbo.CULV_Inspection i ON r.ID=i.CulvertID
		AND CAST(r.RateDate AS date)=CAST(i.InspectionDate AS date) 
	INNER JOIN dbo.CULVERT c ON r.ID=c.ID 
	INNER JOIN dbo.FW_FWSegMst fwSeg ON c.FWSegID=fwSeg.ID
	INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo=alias.PRNo
	INNER JOIN dbo.zlkCULV_Shape zShape ON c.Shape=zShape.Code
	INNER JOIN RSUser.TTK_Culvert_FEA shp ON c.ID=shp.ID
WHERE r.Rating>0 AND c.MaterialType>0 AND i.CulvertID IS NULL
ORDER BY alias.Name, c.PRNo, c.MP";

					var dataTable = DALUtils.Inline.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, sql, null );
					// The computed Checked column arrives read-only; clearing that flag makes the
					// check boxes editable.
					dataTable.Columns[ "Checked" ].ReadOnly = false;

					_DataView = new DataView( dataTable );
				}
				catch ( System.Exception ex )
				{
					ex.DisplayException( this );
				}
			}, "Loading Data..." ) )
			{
				this.Cursor = Cursors.WaitCursor;
				ndlg.ShowDialog( this );

				if ( _DataView != null )
					_Grid.DataSource = _DataView;
				this.Cursor = Cursors.Default;
			}

			if ( _DataView != null )
			{
				_Grid.Columns[ "Checked" ].HeaderText = string.Empty;
				_NumberOfCulvertsLabel.Text = $"{_DataView.Table.Rows.Count} culverts";
				foreach ( DataGridViewColumn col in _Grid.Columns )
				{
					// Only the check box is editable; the code, ID, UID and Inspector columns are
					// hidden but their values remain available to the handlers.
					col.ReadOnly = col.Name != "Checked";
					if ( col.Name.EndsWith( "Code" ) || col.Name == "UID" || col.Name == "ID" || col.Name == "Inspector" )
						col.Visible = false;
				}
			}
		}

		#endregion

		#region Overridden methods

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Private data


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.DataGridView _Grid;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel3;
		private DALRINOR.WinForms.Controls.ResponsiveControl.Button _CheckAllButton;
		private DALRINOR.WinForms.Controls.ResponsiveControl.Button _UncheckAllButton;
		private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ZoomToButton;
		private DALRINOR.WinForms.Controls.ResponsiveControl.Button _SelectButton;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel2;
		private System.Windows.Forms.Button _ApplyButton;
		private System.Windows.Forms.Label _NumberOfCulvertsLabel;
		private System.Windows.Forms.TextBox _InfoTextBox;

		#endregion
	}
}
