/*
 * Dockable window that lists the Base/Drain/Ride ratings of the road data manager's current
 * segment in a read-only grid. The grid is bound directly to that segment's OtherRatingList. It is
 * rebound when the form is first shown and whenever the current segment changes. Add and edit open
 * OtherRatingsEditForm as a modal dialog, and delete asks for confirmation first. Each of these
 * changes the bound list in place and then refreshes the grid. The constructor subscribes to
 * CurrentSegmentChanged and Dispose unsubscribes.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Win.C1Command;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Linq;

namespace VELVATEC.Roadsoft.Road
{
	public class OtherRatingsForm : RSLDCBaseDockableForm
	{
    #region Private Fields
    private RoadDataManager _RoadDataManager = null;
    private ViewManager _ViewManager = null;
    #endregion
    #region Constructors
    /// <summary>
    /// Constructor for the <see cref="OtherRatingsForm" />.
    /// </summary>
    /// <param name="roadDataManager"><see cref="RoadDataManager" /> that this window is tied to.</param>
    /// <param name="viewManager">The <see cref="ViewManager" /> used by the main application.</param>
    public OtherRatingsForm(RoadDataManager roadDataManager,ViewManager viewManager)
    {
			InitializeComponent();

			// Images are assigned after InitializeComponent because the buttons and menu items
			// only exist once it has run.
			_AddButton.Image = Shared.Properties.Resources.add;
			_EditButton.Image = Resources.table_edit;
			_MenuAddRatings.Image = Shared.Properties.Resources.add;
			_MenuEditRatings.Image = Resources.table_edit;
			_MenuDeleteRatings.Image = Resources.table_delete;
			// Before the context menu opens, the row under the cursor is selected, so Edit and
			// Delete act on the clicked row.
			_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(CellRightClickSelect);

			// Without this the grid would add a column for every public property of OtherRating
			// instead of only the four designer columns.
			_RatingsGrid.AutoGenerateColumns = false;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_RatingsGrid);

      _RoadDataManager = roadDataManager;      
			_RoadDataManager.CurrentSegmentChanged += new RoadDataManager.CurrentSegmentChangedEventHandler(_RoadDataManager_SegmentSelectionChanged);
      _ViewManager = viewManager;   
      // Passing false suppresses the message box. Without ReadWrite permission the buttons, the
      // grid and the context menu are disabled, and the context menu is the only route to Delete.
      if (!this.GetWritePermissions(false))
      {
        this._AddButton.Enabled = false;
        this._EditButton.Enabled = false;
        this._ContextMenu.Enabled = false;
        this._RatingsGrid.Enabled = false;
      }
    }
    #endregion

		#region Private Event Handlers

		private void _AddButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				AddOtherRatings();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Allow the user to select a cell, highlight the associated row
		/// when the mouse has a right click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CellRightClickSelect(Object sender, EventArgs e)
		{
			// Cursor.Position is in screen coordinates. Each row rectangle is grid-relative, so it
			// is offset by the grid's Location and converted with RectangleToScreen before the
			// test. The comparisons are strict, so a cursor exactly on a row edge matches no row.
			// A row that already has selected cells keeps the current selection.
			Point p = Cursor.Position;
			foreach (DataGridViewRow row in _RatingsGrid.Rows)
			{
				Rectangle glf = _RatingsGrid.GetRowDisplayRectangle(row.Index, true);
				glf.X += _RatingsGrid.Location.X;
				glf.Y += _RatingsGrid.Location.Y;
				glf = this.RectangleToScreen(glf);
				if (p.X > glf.X && p.X < (glf.X + glf.Width) && p.Y > glf.Y 
					&& p.Y < (glf.Y + glf.Height) && !row.HasSelectedCells()) 
				{
					this._RatingsGrid.ClearSelection();
					row.Selected = true;
					_RatingsGrid.CurrentCell = row.Cells[0];
					break;
				}
			}
		}

		private void _EditButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				EditOtherRatings();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

    /// <summary>
    /// The first population happens here rather than in the constructor.
    /// </summary>
    private void Form_Shown(object sender, EventArgs e)
    {
      try
      {
        this.PopulateData();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _MenuDeleteRatings_Click(object sender, EventArgs e)
    {
      try
      {
        DeleteOtherRatings();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }

    }

		/// <summary>
		/// previousSegment is not used; the grid is simply rebound to the new current segment.
		/// </summary>
		private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
		{
			try
			{
				PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}

		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Add a new Other rating
		/// </summary>
		private void AddOtherRatings()
		{
			try
			{
				// The new rating carries the current segment's ID. A null current segment throws
				// here, and the catch reports the exception.
				OtherRating rating = new OtherRating(_RoadDataManager.CurrentSegment.ID);
				using (OtherRatingsEditForm frm = new OtherRatingsEditForm(rating, _RoadDataManager))
				{
					// The list is only touched on OK; a cancelled dialog leaves the new rating
					// unattached.
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						//Insert the rating into sorted list
						List<OtherRating> sortedOR = _RoadDataManager.CurrentSegment.OtherRatingList.ToList<OtherRating>();
						sortedOR.Add(rating);
						sortedOR.Sort();
						//Assign back to segment list
						_RoadDataManager.CurrentSegment.OtherRatingList.Clear();
						foreach (OtherRating or in sortedOR)
						{
							// Inserting each item at index 0 reverses the sorted order. For
							// example, a sort result of A, B, C leaves the segment list as C, B,
							// A.
							_RoadDataManager.CurrentSegment.OtherRatingList.Insert(0,or);
						}

						//Refresh grid
						_RatingsGrid.Refresh();
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Deletes the selected rating in the grid
		/// </summary>
		private void DeleteOtherRatings()
		{
			try
			{
				if (_RatingsGrid.Rows.Count == 0)
					return;

				// CurrentRow is used rather than the selection, so only one rating is deleted even
				// if several rows are selected.
				OtherRating rating = _RatingsGrid.CurrentRow.DataBoundItem as OtherRating;
				if (rating == null)
					return;

				if (MessageBox.Show(this, "Delete the selected Ratings?" + Environment.NewLine + rating.ToString(), "Delete Other Ratings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				// The rating's own Delete runs before it is removed from the bound list.
				rating.Delete();
				_RoadDataManager.CurrentSegment.OtherRatingList.Remove(rating);

				_RatingsGrid.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Edit the selected other rating
		/// </summary>
		private void EditOtherRatings()
		{
			try
			{
				if (_RatingsGrid.Rows.Count == 0)
					return;

				OtherRating rating = _RatingsGrid.CurrentRow.DataBoundItem as OtherRating;
				if (rating == null)
					return;

				//Clone the rating
				OtherRating editedRating = rating.Clone();

				using (OtherRatingsEditForm frm = new OtherRatingsEditForm(editedRating, _RoadDataManager))
				{
					//Selected edit
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						//Selected delete
						if (editedRating.ID == OtherRating.DELETED_RATING)
						{
							_RoadDataManager.CurrentSegment.OtherRatingList.Remove(rating);
							_RatingsGrid.Refresh();
							return;
						}

						// Only Date and the three ratings are copied back onto the original; any
						// other changes on the clone are discarded.
						rating.Date = editedRating.Date;
						rating.BaseRating = editedRating.BaseRating;
						rating.DrainRating = editedRating.DrainRating;
						rating.RideRating = editedRating.RideRating;
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Populates the data in the grid from the given segment
		/// </summary>
		void PopulateData()
		{
			// The grid is unbound first, so it stays empty when there is no current segment.
			_RatingsGrid.DataSource = null;

			if (_RoadDataManager.CurrentSegment == null)
				return;

			_RatingsGrid.DataSource = _RoadDataManager.CurrentSegment.OtherRatingList;
		}
		private bool GetWritePermissions(bool showMessage)
		{
      // Any permission other than ReadWrite for the Road module counts as no write access.
      if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.ReadWrite)
      {
        if (showMessage)
        {
          MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        return false;
      }
      return true;
		}
    #endregion
    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();

        }
        // Unhooking stops the data manager from calling into a disposed form. Removal works with a
        // new delegate because delegates compare equal by target and method. Any failure is traced
        // and swallowed so that base.Dispose still runs.
        if (this._RoadDataManager != null)
        {
          try
          {
            _RoadDataManager.CurrentSegmentChanged -= new RoadDataManager.CurrentSegmentChangedEventHandler(_RoadDataManager_SegmentSelectionChanged);
          }
          catch (Exception ex)
          {
            Trace.WriteLine(String.Format("Swallowed exception ({0}) unhooking _RoadDataManager.SelectionChanged: {1}", ex.GetType().Name, ex.ToString()), this.GetType().Name);
          }
        }
      }
      base.Dispose(disposing);
    }
    #endregion
    #region Designer
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
    /// <summary>
    /// The grid is read-only with full-row selection, and a double-click runs the same handler as
    /// the Edit button.
    /// </summary>
    private System.Windows.Forms.DataGridView _RatingsGrid;
    private System.Windows.Forms.Button _AddButton;
    private System.Windows.Forms.Button _EditButton;
    /// <summary>
    /// The four columns bind through DataPropertyName to the OtherRating properties Date,
    /// BaseRating, DrainRating and RideRating.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn Date;
    private System.Windows.Forms.DataGridViewTextBoxColumn Base;
    private System.Windows.Forms.DataGridViewTextBoxColumn Drain;
    private System.Windows.Forms.DataGridViewTextBoxColumn Ride;
    private System.Windows.Forms.ToolTip _ToolTip;
    private System.Windows.Forms.ContextMenuStrip _ContextMenu;
    private System.Windows.Forms.ToolStripMenuItem _MenuAddRatings;
    private System.Windows.Forms.ToolStripMenuItem _MenuEditRatings;
    private System.Windows.Forms.ToolStripMenuItem _MenuDeleteRatings;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
      this.components = new System.ComponentModel.Container();
      this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this._RatingsGrid = new System.Windows.Forms.DataGridView();
      this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Base = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Drain = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Ride = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._AddButton = new System.Windows.Forms.Button();
      this._EditButton = new System.Windows.Forms.Button();
      this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._MenuAddRatings = new System.Windows.Forms.ToolStripMenuItem();
      this._MenuEditRatings = new System.Windows.Forms.ToolStripMenuItem();
      this._MenuDeleteRatings = new System.Windows.Forms.ToolStripMenuItem();
      this._TableLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._RatingsGrid)).BeginInit();
      this._ContextMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // _TableLayoutPanel
      // 
      this._TableLayoutPanel.ColumnCount = 2;
      this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanel.Controls.Add(this._RatingsGrid, 0, 0);
      this._TableLayoutPanel.Controls.Add(this._AddButton, 1, 0);
      this._TableLayoutPanel.Controls.Add(this._EditButton, 1, 1);
      this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this._TableLayoutPanel.Name = "_TableLayoutPanel";
      this._TableLayoutPanel.RowCount = 3;
      this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
      this._TableLayoutPanel.Size = new System.Drawing.Size(493, 262);
      this._TableLayoutPanel.TabIndex = 0;
      // 
      // _RatingsGrid
      // 
      this._RatingsGrid.AllowUserToAddRows = false;
      this._RatingsGrid.AllowUserToDeleteRows = false;
      this._RatingsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
      this._RatingsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._RatingsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.Base,
            this.Drain,
            this.Ride});
      this._RatingsGrid.ContextMenuStrip = this._ContextMenu;
      this._RatingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._RatingsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this._RatingsGrid.Location = new System.Drawing.Point(3, 3);
      this._RatingsGrid.Name = "_RatingsGrid";
      this._RatingsGrid.ReadOnly = true;
      this._RatingsGrid.RowHeadersVisible = false;
      this._TableLayoutPanel.SetRowSpan(this._RatingsGrid, 3);
      this._RatingsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this._RatingsGrid.Size = new System.Drawing.Size(449, 256);
      this._RatingsGrid.TabIndex = 0;
      this._RatingsGrid.DoubleClick += new System.EventHandler(this._EditButton_Click);
      // 
      // Date
      // 
      this.Date.DataPropertyName = "Date";
      this.Date.HeaderText = "Date";
      this.Date.Name = "Date";
      this.Date.ReadOnly = true;
      this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Date.Width = 36;
      // 
      // Base
      // 
      this.Base.DataPropertyName = "BaseRating";
      this.Base.HeaderText = "Base";
      this.Base.Name = "Base";
      this.Base.ReadOnly = true;
      this.Base.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Base.Width = 37;
      // 
      // Drain
      // 
      this.Drain.DataPropertyName = "DrainRating";
      this.Drain.HeaderText = "Drain";
      this.Drain.Name = "Drain";
      this.Drain.ReadOnly = true;
      this.Drain.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Drain.Width = 38;
      // 
      // Ride
      // 
      this.Ride.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Ride.DataPropertyName = "RideRating";
      this.Ride.HeaderText = "Ride";
      this.Ride.Name = "Ride";
      this.Ride.ReadOnly = true;
      this.Ride.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // _AddButton
      // 
      this._AddButton.AutoSize = true;
      this._AddButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._AddButton.Location = new System.Drawing.Point(456, 1);
      this._AddButton.Margin = new System.Windows.Forms.Padding(1);
      this._AddButton.Name = "_AddButton";
      this._AddButton.Size = new System.Drawing.Size(36, 39);
      this._AddButton.TabIndex = 1;
      this._AddButton.Text = "Add";
      this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._ToolTip.SetToolTip(this._AddButton, "Add a Base/Drain/Ride rating.");
      this._AddButton.UseVisualStyleBackColor = true;
      this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
      // 
      // _EditButton
      // 
      this._EditButton.AutoSize = true;
      this._EditButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._EditButton.Dock = System.Windows.Forms.DockStyle.Fill;
      this._EditButton.Location = new System.Drawing.Point(456, 42);
      this._EditButton.Margin = new System.Windows.Forms.Padding(1);
      this._EditButton.Name = "_EditButton";
      this._EditButton.Size = new System.Drawing.Size(36, 39);
      this._EditButton.TabIndex = 2;
      this._EditButton.Text = "Edit";
      this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._ToolTip.SetToolTip(this._EditButton, "Edit the selected Base/Drain/Ride rating.");
      this._EditButton.UseVisualStyleBackColor = true;
      this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
      // 
      // _ContextMenu
      // 
      this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MenuAddRatings,
            this._MenuEditRatings,
            this._MenuDeleteRatings});
      this._ContextMenu.Name = "_ContextMenu";
      this._ContextMenu.Size = new System.Drawing.Size(201, 70);
      // 
      // _MenuAddRatings
      // 
      this._MenuAddRatings.Name = "_MenuAddRatings";
      this._MenuAddRatings.Size = new System.Drawing.Size(200, 22);
      this._MenuAddRatings.Text = "Add New Rating...";
      this._MenuAddRatings.Click += new System.EventHandler(this._AddButton_Click);
      // 
      // _MenuEditRatings
      // 
      this._MenuEditRatings.Name = "_MenuEditRatings";
      this._MenuEditRatings.Size = new System.Drawing.Size(200, 22);
      this._MenuEditRatings.Text = "Edit Selected Rating...";
      this._MenuEditRatings.Click += new System.EventHandler(this._EditButton_Click);
      // 
      // _MenuDeleteRatings
      // 
      this._MenuDeleteRatings.Name = "_MenuDeleteRatings";
      this._MenuDeleteRatings.Size = new System.Drawing.Size(200, 22);
      this._MenuDeleteRatings.Text = "Delete Selected Rating...";
      this._MenuDeleteRatings.Click += new System.EventHandler(this._MenuDeleteRatings_Click);
      // 
      // OtherRatingsForm
      // 
      this.AutoHidePortion = 0.5D;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(493, 262);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.Controls.Add(this._TableLayoutPanel);
      this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.other_ratings_icon;
      this.Name = "OtherRatingsForm";
      this.Text = "Other Ratings";
      this.Shown += new System.EventHandler(this.Form_Shown);
      this._TableLayoutPanel.ResumeLayout(false);
      this._TableLayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._RatingsGrid)).EndInit();
      this._ContextMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
