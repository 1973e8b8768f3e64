/*
 * A modal dialog that lets the user name and annotate a Planner and then save it. The constructor
 * snapshots the planner's current name and memo. Load builds a two-row property grid tied to the
 * planner's PlanName and Memo, and Shown then focuses the name row. Save trims and validates the
 * name, rejects one already stored under a positive id, then writes the memo and date and calls
 * Planner.Save. If the form closes without a successful save, FormClosing writes the snapshot back
 * into the planner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Road
{
  /// <summary>
  /// Form to save alt plans to tables.  
  /// </summary> 
  public class PlannerSaveForm : RSLDCBaseForm
  {
    #region Fields

    /// <summary>
    /// These negative values differ from the id 0 given to the root category, and SavePlan uses
    /// them to find each row again.
    /// </summary>
    enum PlanSaveFields
    {
      NameOfPlan = -1,
      MemoForPlan = -2
    }

    private const string NAME_HELP = "Enter a name for the project plan group.";
    private const string MEMO_HELP = "Add any notes pertaining to the project plan group.";

    private VELVATEC.Roadsoft.Road.OM.Strategy.Planner _Planner;
    /// <summary>
    /// Name as it was when the form opened, and after a successful save the saved name; it is the
    /// value restored on rollback and compared against for renames.
    /// </summary>
    private string _NameOfPlan;
    private string _Memo;
    private PropertyEnumerator _NameOfPlanProperty;
    /// <summary>
    /// When false, a new or renamed plan that passes the duplicate check has its PlanID reset to 0
    /// and is flagged NewAndUnsaved before saving.
    /// </summary>
    private bool _UpdateName;
    /// <summary>
    /// Set only after SavePlan succeeds; FormClosing reads it to decide whether to roll back.
    /// </summary>
    private bool _Saved;

    private IContainer components;
    private TableLayoutPanel _TableLayoutPanel;
    private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    private Button _Cancel;
    private Button _Save;

    #endregion

    /// <summary>
    /// Constructor for Altplan SaveForm
    /// </summary>
    public PlannerSaveForm(Planner planner, bool updateName)
    {
      InitializeComponent();

      this._Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
      this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
      this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

      _Planner = planner;
      _UpdateName = updateName;
      _NameOfPlan = _Planner.PlanName;
      _Memo = _Planner.Memo;

      this.Text = "Save Project Plan Group";
    }

    #region Events

    private void PlannerSaveForm_Load(object sender, EventArgs e)
    {
      try
      {
        this.ActiveControl = _SmartPropertyGrid;
        PopulateGrid();
      }
      catch (Exception err)
      {
        CommonUtils.DisplayException(err, this);
      }
    }

    private void PlannerSaveForm_Shown(object sender, EventArgs e)
    {
      // Shown fires after Load, so PopulateGrid has already assigned _NameOfPlanProperty.
      _SmartPropertyGrid.SelectAndFocusProperty(_NameOfPlanProperty, true);
    }

    private void _Save_Click(object sender, EventArgs e)
    {
      try
      {
        // A false result keeps the dialog open so the user can correct the name.
        if (SavePlan())
        {
          _Saved = true;
          Close();
        }

      }
      catch (Exception err)
      {
        CommonUtils.DisplayException(err, this);
      }
    }

    private void PlannerSaveForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel, the close box and an unsaved close all leave this false, so any values the grid
      // wrote into the planner are put back.
      if (!_Saved)
      {
        _Planner.PlanName = _NameOfPlan;
        _Planner.Memo = _Memo;
      }
    }

    private void _Cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    #endregion

    #region Methods

    private void PopulateGrid()
    {
      PropertyEnumerator alt = _SmartPropertyGrid.AppendRootCategory(0, "Save Project Plan Group");

      //Plan Name
      _NameOfPlanProperty = _SmartPropertyGrid.AppendProperty(alt, (int)PlanSaveFields.NameOfPlan, "Project Plan Group Name", _Planner, "PlanName", NAME_HELP);

      PropertyEnumerator memoProp = _SmartPropertyGrid.AppendProperty(alt, (int)PlanSaveFields.MemoForPlan, "Project Plan Group Memo", _Planner, "Memo", MEMO_HELP);
      // The memo row gets a multiline editor three rows tall.
      memoProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("multilineedit");
      memoProp.Property.Look = new PropertyMultilineEditLook();
      memoProp.Property.HeightMultiplier = 3;

      _SmartPropertyGrid.ExpandAllProperties(true);
      _SmartPropertyGrid.AdjustLabelColumn();
    }

    /// <summary>
    /// Saves the plan group with the entered name and memo.
    /// </summary>
    private bool SavePlan()
    {
      bool success = false;
      try
      {
        //get inputted data
        PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)PlanSaveFields.NameOfPlan);
        // Whitespace-only names trim to an empty string and are rejected below.
        String name = pe.Property.Value.GetValue().ToString();
        name = name.Trim();

        //make sure there is a name
        if (name.ToString().Length == 0)
        {
          //there is no name so return to dialog
          MessageBox.Show(this, "A project plan group name is required.", "No Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          // Puts back the original name so the rejected text does not stay in the planner.
          _Planner.PlanName = _NameOfPlan;
          return success;
        }

        //for a new plan name check for duplicate
        if (_Planner.PlanID <= 0 || _NameOfPlan != name)
        {
          int updateID = 0;
          //new plan
          Planner checkPlanner = Planner.Load(name);
          // A loaded planner with a positive id means the name is already taken in the database.
          if (checkPlanner != null && checkPlanner.PlanID > 0)
          {
            MessageBox.Show(this, "Project plan group name (" + name + ") already exists in the database. Enter a different name.", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            _Planner.PlanName = _NameOfPlan;
            return success;
          }
          else
          {
            _Planner.PlanName = name;

            //set new id to 0
            if (!_UpdateName)
            {
              _Planner.PlanID = updateID;	//set an artificial id

              _Planner.NewAndUnsaved = true;
            }
          }
        }

        pe = _SmartPropertyGrid.FindProperty((int)PlanSaveFields.MemoForPlan);
        _Planner.Memo = pe.Property.Value.GetValue().ToString();
        // Only the calendar date is kept; the time of day is set to midnight.
        _Planner.LastModified = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        _Planner.Save();
        // The saved name becomes the new baseline for later rename checks and rollbacks.
        _NameOfPlan = _Planner.PlanName;
        // Cleared only after Save returns; if Save throws, the catch below reports it and the
        // method returns false.
        _Planner.NewAndUnsaved = false;
        success = true;
      }
      catch (Exception err)
      {
        CommonUtils.DisplayException(err, this);
      }
      return success;
    }
    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(PlannerSaveForm));
      this._TableLayoutPanel = new TableLayoutPanel();
      this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
      this._Cancel = new Button();
      this._Save = new Button();
      this._TableLayoutPanel.SuspendLayout();
      ((ISupportInitialize)this._SmartPropertyGrid).BeginInit();
      this.SuspendLayout();
      // 
      // _TableLayoutPanel
      // 
      this._TableLayoutPanel.ColumnCount = 2;
      this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
      this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
      this._TableLayoutPanel.Controls.Add(this._Cancel, 1, 1);
      this._TableLayoutPanel.Controls.Add(this._Save, 0, 1);
      this._TableLayoutPanel.Dock = DockStyle.Fill;
      this._TableLayoutPanel.Location = new Point(0, 0);
      this._TableLayoutPanel.Name = "_TableLayoutPanel";
      this._TableLayoutPanel.RowCount = 2;
      this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this._TableLayoutPanel.RowStyles.Add(new RowStyle());
      this._TableLayoutPanel.Size = new Size(384, 242);
      this._TableLayoutPanel.TabIndex = 11;
      // 
      // _SmartPropertyGrid
      // 
      this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
      this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
      this._SmartPropertyGrid.CommentsHeight = 70;
      this._SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
      this._SmartPropertyGrid.Dock = DockStyle.Fill;
      this._SmartPropertyGrid.GridColor = Color.LightSteelBlue;
      this._SmartPropertyGrid.Location = new Point(3, 3);
      this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
      this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
      this._SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
      this._SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
      this._SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
      this._SmartPropertyGrid.Size = new Size(378, 203);
      this._SmartPropertyGrid.TabIndex = 0;
      this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
      this._SmartPropertyGrid.Text = "propertyGrid1";
      this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
      // 
      // _Cancel
      // 
      this._Cancel.Anchor = AnchorStyles.Right;
      this._Cancel.DialogResult = DialogResult.Cancel;
      this._Cancel.Location = new Point(306, 212);
      this._Cancel.Name = "_Cancel";
      this._Cancel.Size = new Size(75, 27);
      this._Cancel.TabIndex = 2;
      this._Cancel.Text = "Cancel";
      this._Cancel.TextAlign = ContentAlignment.MiddleRight;
      this._Cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
      this._Cancel.UseVisualStyleBackColor = true;
      this._Cancel.Click += new EventHandler(this._Cancel_Click);
      // 
      // _Save
      // 
      this._Save.Anchor = AnchorStyles.Right;
      this._Save.Location = new Point(225, 212);
      this._Save.Name = "_Save";
      this._Save.Size = new Size(75, 27);
      this._Save.TabIndex = 1;
      this._Save.Text = "Save";
      this._Save.TextAlign = ContentAlignment.MiddleRight;
      this._Save.TextImageRelation = TextImageRelation.ImageBeforeText;
      this._Save.UseVisualStyleBackColor = true;
      this._Save.Click += new EventHandler(this._Save_Click);
      // 
      // PlannerSaveForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(384, 242);
      this.Controls.Add(this._TableLayoutPanel);
      this.Icon = (Icon)resources.GetObject("$this.Icon");
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PlannerSaveForm";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Save Plan";
      this.FormClosing += new FormClosingEventHandler(this.PlannerSaveForm_FormClosing);
      this.Load += new EventHandler(this.PlannerSaveForm_Load);
      this.Shown += new EventHandler(this.PlannerSaveForm_Shown);
      this._TableLayoutPanel.ResumeLayout(false);
      ((ISupportInitialize)this._SmartPropertyGrid).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
