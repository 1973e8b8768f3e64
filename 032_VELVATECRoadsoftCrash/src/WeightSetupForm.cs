/*
 * Provides a modal editor in which a user builds, loads, saves, deletes or clears a set of
 * crash-ranking weights held in one Weight object. The constructor loads the Weight for the given
 * ID, works out read-only and no-access flags from the user's Crash module permission, and calls
 * PopulateSmartPropGrid. That method rebuilds the property grid bound directly to the Weight and
 * opens an edit with BeginEdit. Each toolbar path that replaces _Weight (choosing from the list
 * dialog, clearing, deleting) rebuilds the grid right after, so the grid always edits the current
 * object. The PropertyChanged handler keeps each Each/At Least pair exclusive and keeps At Least
 * labels in step with their counts, while SaveWeightSet checks the name against stored sets before
 * calling EndEdit and rebuilding.
 */
using DALRINOR.SmartPropertyGrid;
using System;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Crash.Properties;
using DALRINOR.Common.PCL;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

#nullable disable
namespace VELVATEC.Roadsoft.Crash;

/// <summary>The main interface for setting weights for crash ranking</summary>
internal class WeightSetupForm : RSLDCBaseForm
{
  /// <summary>
  /// The weight set being edited. The grid rows are bound to this instance by property name, so
  /// whenever it is replaced the grid must be rebuilt with PopulateSmartPropGrid or the rows would
  /// keep writing into the old object.
  /// </summary>
  private Weight _Weight;
  /// <summary>
  /// Set in the constructor when the user's Crash permission is anything other than ReadWrite. It
  /// disables Save, Delete and the grid when the form is shown, and it keeps Delete disabled on
  /// every grid rebuild.
  /// </summary>
  private bool _ReadOnly;
  /// <summary>
  /// Set only when the Crash permission is None, which also implies _ReadOnly. On top of the
  /// read-only restrictions it disables Open, so such a user cannot browse stored sets either.
  /// </summary>
  private bool _NoAccess;
  /// <summary>
  /// Designer container released in Dispose. It may stay null, because InitializeComponent never
  /// assigns it.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private ToolStrip toolStrip1;
  private ToolStripButton _ToolStripOpenBtn;
  private ToolStripButton _ToolStripSaveBtn;
  private ToolStripButton _ToolStripDeleteBtn;
  /// <summary>
  /// The VisualHint property grid showing every weight row. Rows that must be found again later are
  /// given the IDs 1 to 15 when appended. Every other row gets ID 0.
  /// </summary>
  private PropertyGrid _SmartPropertyGrid;
  private ToolStripButton _ToolStripClearBtn;
  private ToolStripButton _ToolStripCloseBtn;

  /// <summary>
  /// Exposes whichever Weight object is current when the caller reads it. Open, Clear and Delete
  /// each swap in a new instance, so a caller should read this after the dialog closes rather than
  /// keep an earlier reference.
  /// </summary>
  public Weight Weight => this._Weight;

  /// <summary>
  /// Starts the form with a weight ID of -1, which the second constructor passes straight to the
  /// Weight constructor.
  /// </summary>
  public WeightSetupForm(CrashModuleManager crashModuleManager)
    : this(crashModuleManager, -1)
  {
  }

  /// <summary>
  /// Builds the form for the weight with the given ID. The order matters: the controls must exist
  /// before their images and grid style are set, and _Weight and the permission flags must be set
  /// before PopulateSmartPropGrid reads them.
  /// </summary>
  public WeightSetupForm(CrashModuleManager crashModuleManager, int weightID)
  {
    // Creates the toolbar buttons and the grid. Every later line in this constructor dereferences
    // those fields.
    this.InitializeComponent();
    this._ToolStripOpenBtn.Image = (System.Drawing.Image) Resources.Open;
    this._ToolStripSaveBtn.Image = (System.Drawing.Image) Resources.database_add;
    this._ToolStripDeleteBtn.Image = (System.Drawing.Image) VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
    this._ToolStripClearBtn.Image = (System.Drawing.Image) Resources.eraser;
    this._ToolStripCloseBtn.Image = (System.Drawing.Image) Resources.close;
    // Applies the editable-with-comments grid style through an extension method. The comments pane
    // shows the help text passed to each AppendProperty call.
    this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
    // With no crash data the user is only warned. Construction still continues, so the form opens
    // and weights can be edited anyway.
    if (!crashModuleManager.HasData)
      System.Windows.Forms.MessageBox.Show(crashModuleManager.NoDataMessage, "No Data for Reporting", MessageBoxButtons.OK, MessageBoxIcon.Hand);
    // Loads the weight set for weightID. The default constructor passes -1 here.
    this._Weight = new VELVATEC.Roadsoft.Crash.OM.Weight(weightID);
    this._ReadOnly = false;
    // Anything below ReadWrite makes the form read-only. Only None additionally sets _NoAccess, so
    // a read-only user can still use Open to view other sets.
    if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != ModulePermissions.ReadWrite)
    {
      this._ReadOnly = true;
      if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] == ModulePermissions.None)
        this._NoAccess = true;
    }
    // Builds the grid for the loaded weight. This also sets Delete's enabled state from _ReadOnly
    // and the owner rules.
    this.PopulateSmartPropGrid();
  }

  /// <summary>
  /// Applies the permission flags once the form is visible. This runs after the constructor has
  /// already built the grid, so the disabled state overrides what PopulateSmartPropGrid set for
  /// Delete. Later rebuilds keep Delete disabled through _ReadOnly, and they leave the grid's own
  /// Enabled flag alone.
  /// </summary>
  private void WeightSetupForm_Shown(object sender, EventArgs e)
  {
    // Disabling the whole grid blocks edits to every row at once, whatever each row's own enabled
    // state is.
    if (this._ReadOnly)
    {
      this._ToolStripSaveBtn.Enabled = false;
      this._ToolStripDeleteBtn.Enabled = false;
      this._SmartPropertyGrid.Enabled = false;
    }
    // Open stays usable for read-only users. It is disabled only when there is no access at all.
    if (!this._NoAccess)
      return;
    this._ToolStripOpenBtn.Enabled = false;
  }

  /// <summary>
  /// Lets the user pick another stored set. If the current set has unsaved changes, the user is
  /// offered a save first. Answering No means those edits are dropped once a different set is
  /// loaded.
  /// </summary>
  private void _ToolStripOpenBtn_Click(object sender, EventArgs e)
  {
    try
    {
      // DataChanged is checked first so the question is only asked when something was edited.
      // SaveWeightSet can still return without saving, for example when the name is empty or an
      // overlay is declined, and the list then opens anyway.
      if (this._Weight.DataChanged && System.Windows.Forms.MessageBox.Show((IWin32Window) this, "Save weight Set?", "Save Crash Weight Set", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        this.SaveWeightSet();
      // The current WtID is passed to the list form. On a Cancel or any other result besides OK,
      // the method returns and the current _Weight and grid are kept unchanged.
      WeightListForm weightListForm = new WeightListForm(this.Weight.WtID);
      weightListForm.ShowDialog((IWin32Window) this);
      if (weightListForm.DialogResult != DialogResult.OK)
        return;
      // Replaces the edited object with the chosen set, then rebuilds the grid so its rows bind to
      // the new instance.
      this._Weight = new VELVATEC.Roadsoft.Crash.OM.Weight(weightListForm.SelectedWeightID);
      this.PopulateSmartPropGrid();
    }
    catch (System.Exception ex)
    {
      // Any failure in the save, the dialog or the load is shown to the user instead of escaping
      // the click handler.
      CommonUtils.DisplayException(ex, (Form) this);
    }
  }

  /// <summary>
  /// Saves through SaveWeightSet. Every exception is caught and displayed, so a database error
  /// leaves the form open with its current values.
  /// </summary>
  private void _ToolStripSaveBtn_Click(object sender, EventArgs e)
  {
    try
    {
      this.SaveWeightSet();
    }
    catch (System.Exception ex)
    {
      CommonUtils.DisplayException(ex, (Form) this);
    }
  }

  /// <summary>
  /// Deletes the current set from the database after a confirmation, then starts a blank set in its
  /// place.
  /// </summary>
  private void _ToolStripDeleteBtn_Click(object sender, EventArgs e)
  {
    try
    {
      // Removes every space from the name, not just those at the ends. For example, " My Set "
      // becomes "MySet". The shortened name stays on _Weight even if the delete is then declined.
      this._Weight.WtName = this._Weight.WtName.Replace(" ", "");
      // A name made only of spaces becomes empty here. It is refused with a message, and nothing
      // is deleted.
      if (this._Weight.WtName.Length == 0)
      {
        System.Windows.Forms.MessageBox.Show("Name must be filled to delete weight set.", "Missing Name", MessageBoxButtons.OK);
      }
      else
      {
        // Answering No returns before the stored procedure runs, so the set and the grid are left
        // as they were.
        if (System.Windows.Forms.MessageBox.Show((IWin32Window) this, "Delete weight: " + this._Weight.WtName + "?", "Delete Crash Weight", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;
        // Deletes by WtID through the CRASH_Weight_Delete procedure using the global connection.
        // The name was only used for the checks and the prompt.
        Procs.ExecuteNonQuery(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "CRASH_Weight_Delete", (object) "@WtID", (object) this._Weight.WtID);
        // A parameterless Weight is used as the blank replacement. The grid is rebuilt so it no
        // longer edits the deleted object.
        this._Weight = new VELVATEC.Roadsoft.Crash.OM.Weight();
        this.PopulateSmartPropGrid();
      }
    }
    catch (System.Exception ex)
    {
      CommonUtils.DisplayException(ex, (Form) this);
    }
  }

  /// <summary>
  /// Replaces the current set with a new blank Weight and rebuilds the grid, ready for a new set.
  /// Unsaved edits are dropped without a prompt.
  /// </summary>
  private void _ToolStripClearBtn_Click(object sender, EventArgs e)
  {
    try
    {
      this._Weight = new VELVATEC.Roadsoft.Crash.OM.Weight();
      this.PopulateSmartPropGrid();
    }
    catch (System.Exception ex)
    {
      CommonUtils.DisplayException(ex, (Form) this);
    }
  }

  /// <summary>
  /// Closes with DialogResult OK on every path, including when nothing was saved. The caller
  /// therefore cannot use the result alone to tell whether a save happened.
  /// </summary>
  private void _ToolStripCloseBtn_Click(object sender, EventArgs e)
  {
    try
    {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    catch (System.Exception ex)
    {
      CommonUtils.DisplayException(ex, (Form) this);
    }
  }

  /// <summary>
  /// Runs after the grid writes an edited value into _Weight, so the Weight properties it reads
  /// already hold the new value. Each weight case enables or disables the other row of its pair by
  /// that row's fixed ID. Each count case rewrites the label of its At Least row.
  /// </summary>
  private void _SmartPropertyGrid_PropertyChanged(
    object sender,
    VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
  {
    // Used only by the count cases to choose the singular or plural noun.
    string suffix = "";
    // The case labels are the Weight property names given to AppendProperty. Rows whose name is
    // not listed, such as the lighting or weather weights, fall through with no effect.
    switch (e.PropertyEnum.Property.Name)
    {
      // A nonzero Each Vehicle weight disables At Least Vehicles, which has ID 2. For example,
      // entering 15 greys that row out, and setting Each back to 0 makes it editable again. Only
      // the enabled state changes: a value already stored in the other row is left in the Weight.
      case "NoVeh_EaWt":
        if (this._Weight.NoVeh_EaWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(2);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.NoVeh_EaWt != (short) 0)
          break;
        PropertyEnumerator noVehAtLeastProperty = this._SmartPropertyGrid.FindProperty(2);
        this._SmartPropertyGrid.EnableProperty(noVehAtLeastProperty, true);
        break;
      // Mirror of the case above. A nonzero At Least Vehicles weight disables Each Vehicle (ID 1),
      // and zero re-enables it.
      case "NoVeh_AtLeastWt":
        if (this._Weight.NoVeh_AtLeastWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(1);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.NoVeh_AtLeastWt != (short) 0)
          break;
        PropertyEnumerator noVehEachProperty = this._SmartPropertyGrid.FindProperty(1);
        this._SmartPropertyGrid.EnableProperty(noVehEachProperty, true);
        break;
      // The same pairing for fatalities. Each Fatality has ID 4 and At Least Fatalities has ID 5,
      // so a nonzero Each value disables row 5.
      case "K_EaWt":
        if (this._Weight.K_EaWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(5);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.K_EaWt != (short) 0)
          break;
        PropertyEnumerator kAtLeastProperty = this._SmartPropertyGrid.FindProperty(5);
        this._SmartPropertyGrid.EnableProperty(kAtLeastProperty, true);
        break;
      // A nonzero At Least Fatalities weight disables Each Fatality (ID 4), and zero re-enables
      // it.
      case "K_AtLeastWt":
        if (this._Weight.K_AtLeastWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(4);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.K_AtLeastWt != (short) 0)
          break;
        PropertyEnumerator kEachProperty = this._SmartPropertyGrid.FindProperty(4);
        this._SmartPropertyGrid.EnableProperty(kEachProperty, true);
        break;
      // A-injury pair: Each has ID 7 and At Least has ID 8. These IDs must match the mParentID
      // offsets used in PopulateSmartPropGrid.
      case "A_EaWt":
        if (this._Weight.A_EaWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(8);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.A_EaWt != (short) 0)
          break;
        PropertyEnumerator aAtLeastProperty = this._SmartPropertyGrid.FindProperty(8);
        this._SmartPropertyGrid.EnableProperty(aAtLeastProperty, true);
        break;
      // A nonzero At Least A-injury weight disables Each A Injury (ID 7), and zero re-enables it.
      case "A_AtLeastWt":
        if (this._Weight.A_AtLeastWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(7);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.A_AtLeastWt != (short) 0)
          break;
        PropertyEnumerator aEachProperty = this._SmartPropertyGrid.FindProperty(7);
        this._SmartPropertyGrid.EnableProperty(aEachProperty, true);
        break;
      // B-injury pair: Each has ID 10 and At Least has ID 11.
      case "B_EaWt":
        if (this._Weight.B_EaWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(11);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.B_EaWt != (short) 0)
          break;
        PropertyEnumerator bAtLeastProperty = this._SmartPropertyGrid.FindProperty(11);
        this._SmartPropertyGrid.EnableProperty(bAtLeastProperty, true);
        break;
      // A nonzero At Least B-injury weight disables Each B Injury (ID 10), and zero re-enables it.
      case "B_AtLeastWt":
        if (this._Weight.B_AtLeastWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(10);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.B_AtLeastWt != (short) 0)
          break;
        PropertyEnumerator bEachProperty = this._SmartPropertyGrid.FindProperty(10);
        this._SmartPropertyGrid.EnableProperty(bEachProperty, true);
        break;
      // C-injury pair: Each has ID 13 and At Least has ID 14.
      case "C_EaWt":
        if (this._Weight.C_EaWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(14);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.C_EaWt != (short) 0)
          break;
        PropertyEnumerator cAtLeastProperty = this._SmartPropertyGrid.FindProperty(14);
        this._SmartPropertyGrid.EnableProperty(cAtLeastProperty, true);
        break;
      // A nonzero At Least C-injury weight disables Each C Injury (ID 13), and zero re-enables it.
      case "C_AtLeastWt":
        if (this._Weight.C_AtLeastWt != (short) 0)
        {
          PropertyEnumerator enumerator = this._SmartPropertyGrid.FindProperty(13);
          this._SmartPropertyGrid.EnableProperty(enumerator, false);
          break;
        }
        if (this._Weight.C_AtLeastWt != (short) 0)
          break;
        PropertyEnumerator cEachProperty = this._SmartPropertyGrid.FindProperty(13);
        this._SmartPropertyGrid.EnableProperty(cEachProperty, true);
        break;
      // A new vehicle count renames its parent At Least row (ID 2). The label is built the same
      // way PopulateSmartPropGrid builds it. A count of 1 gives "At Least 1 Vehicle". Any other
      // value in the 0 to 100 range, such as 0 or 4, gives the plural form, for example "At Least
      // 4 Vehicles".
      case "NoVeh_AtLeastCount":
        PropertyEnumerator vehicleLabelProperty = this._SmartPropertyGrid.FindProperty(2);
        if (this._Weight.NoVeh_AtLeastCount == (short) 1)
          suffix = " Vehicle";
        else
          suffix = " Vehicles";
        vehicleLabelProperty.Property.DisplayName = "At Least " + this._Weight.NoVeh_AtLeastCount.ToString() + suffix;
        break;
      // Same relabelling for the fatality count on row 5. For example, 2 gives "At Least 2
      // Fatalities".
      case "K_AtLeastCount":
        PropertyEnumerator fatalityLabelProperty = this._SmartPropertyGrid.FindProperty(5);
        if (this._Weight.K_AtLeastCount == (short) 1)
          suffix = " Fatality";
        else
          suffix = " Fatalities";
        fatalityLabelProperty.Property.DisplayName = "At Least " + this._Weight.K_AtLeastCount.ToString() + suffix;
        break;
      // Same relabelling for the A-injury count on row 8. For example, 1 gives "At Least 1 A
      // Injury".
      case "A_AtLeastCount":
        PropertyEnumerator aInjuryLabelProperty = this._SmartPropertyGrid.FindProperty(8);
        if (this._Weight.A_AtLeastCount == (short) 1)
          suffix = " A Injury";
        else
          suffix = " A Injuries";
        aInjuryLabelProperty.Property.DisplayName = "At Least " + this._Weight.A_AtLeastCount.ToString() + suffix;
        break;
      // Same relabelling for the B-injury count on row 11.
      case "B_AtLeastCount":
        PropertyEnumerator bInjuryLabelProperty = this._SmartPropertyGrid.FindProperty(11);
        if (this._Weight.B_AtLeastCount == (short) 1)
          suffix = " B Injury";
        else
          suffix = " B Injuries";
        bInjuryLabelProperty.Property.DisplayName = "At Least " + this._Weight.B_AtLeastCount.ToString() + suffix;
        break;
      // Same relabelling for the C-injury count on row 14. For example, 3 gives "At Least 3 C
      // Injuries".
      case "C_AtLeastCount":
        PropertyEnumerator cInjuryLabelProperty = this._SmartPropertyGrid.FindProperty(14);
        if (this._Weight.C_AtLeastCount == (short) 1)
          suffix = " C Injury";
        else
          suffix = " C Injuries";
        cInjuryLabelProperty.Property.DisplayName = "At Least " + this._Weight.C_AtLeastCount.ToString() + suffix;
        break;
    }
  }

  /// <summary>
  /// Asks the grid to adjust its comments pane each time a row is selected. The help text varies
  /// from empty (lighting, weather, surface and traffic rows) to several lines (the At Least
  /// examples).
  /// </summary>
  private void _SmartPropertyGrid_PropertySelected(
    object sender,
    PropertySelectedEventArgs e)
  {
    this._SmartPropertyGrid.AdjustComments(true);
  }

  /// <summary>
  /// Clears and rebuilds every grid row from _Weight. It also sets each row's initial enabled
  /// state, validator and label, and applies the owner rules to the name, Shared and Delete. The
  /// constructor, Open, Delete, Clear and SaveWeightSet all call it after _Weight changes, and it
  /// opens a new edit on the Weight each time.
  /// </summary>
  public void PopulateSmartPropGrid()
  {
    // Base row ID. Adding 1 to 15 gives the IDs that the PropertyChanged handler looks up with
    // FindProperty. Rows appended with the bare value share ID 0 and are never looked up.
    int mParentID = 0;
    // Delete is re-enabled on every rebuild unless the form is read-only, and may be turned off
    // again near the end of this method.
    this._ToolStripDeleteBtn.Enabled = !this._ReadOnly;
    // Clearing first prevents rows from a previous Weight from staying bound next to the new ones.
    this._SmartPropertyGrid.Clear();
    // Starts an edit on the Weight before any row can change it. SaveWeightSet ends it with
    // EndEdit and then comes back here, which starts the next one.
    this._Weight.BeginEdit();
    // Top category holding the name and sharing rows. Each group below gets its own root category,
    // titled from a group-name property of the Weight.
    PropertyEnumerator attributeCategory = this._SmartPropertyGrid.AppendRootCategory(0, "Crash Attribute Weighting");
    // Name row. SaveWeightSet and Delete later strip its spaces and refuse an empty result.
    PropertyEnumerator nameProperty = this._SmartPropertyGrid.AppendProperty(attributeCategory, mParentID, "Weight Name", (object) this._Weight, "WtName", "Once saved, this weight set is used when ranking.  Other previously saved weight sets can be found under Open." + Environment.NewLine + Environment.NewLine + "Weights can be -100 to 100.  Positive weights emphasize a crash factor, moving those up in the ranking.  Negative does the opposite.");
    // A set with a nonzero Owner that is not the current user keeps its name and sharing fixed. An
    // Owner of 0, as a blank set may have, leaves both editable.
    if (this._Weight.Owner != 0 && this._Weight.Owner != VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ID)
      this._SmartPropertyGrid.EnableProperty(nameProperty, false);
    PropertyEnumerator sharedProperty = this._SmartPropertyGrid.AppendProperty(attributeCategory, mParentID, "Share with other Users", (object) this._Weight, "Shared", "Sharing allows others to use this weight set, otherwise it is just for the owner's use.  Click Open to access sets available to you.");
    // Shows the boolean Shared value as Yes or No instead of True or False.
    sharedProperty.Property.Value.ResetDisplayedValues(true, (object) true, (object) "Yes", (object) false, (object) "No");
    if (this._Weight.Owner != 0 && this._Weight.Owner != VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ID)
      this._SmartPropertyGrid.EnableProperty(sharedProperty, false);
    // Vehicle group. Rows 1, 2 and 3 below are Each, At Least and the At Least count.
    PropertyEnumerator vehicleCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.NoVeh_GroupName);
    // Row ID 1 is Each Vehicle. The help text describes the pair rule that the PropertyChanged
    // handler enforces.
    PropertyEnumerator vehicleEachProperty = this._SmartPropertyGrid.AppendProperty(vehicleCategory, mParentID + 1, "Each Vehicle", (object) this._Weight, "NoVeh_EaWt", "Each and At Least are pairs.  Entering a weight in one will disable the other.  Zeroing a weight in one will allow entry in the other.  Each will add the weight for each instance.");
    // Sets the starting side of the pair from stored values. If At Least already has a nonzero
    // weight, Each opens disabled, matching what the change handler would do.
    if (this._Weight.NoVeh_AtLeastWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(vehicleEachProperty, false);
    // Every weight row gets a range validator of -100 to 100 in the short type used by the Weight
    // fields.
    vehicleEachProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Same singular or plural rule as the count case in the PropertyChanged handler. The two must
    // agree, or the label would change form after the first edit.
    string vehicleSuffix;
    if (this._Weight.NoVeh_AtLeastCount == (short) 1)
      vehicleSuffix = " Vehicle";
    else
      vehicleSuffix = " Vehicles";
    // Row ID 2 is At Least Vehicles, labelled with the current count. In the help example, the
    // Each total of 720 is 20 × 36 vehicles (3 + 5 × 1 + 14 × 2).
    PropertyEnumerator vehicleAtLeastProperty = this._SmartPropertyGrid.AppendProperty(vehicleCategory, mParentID + 2, "At Least " + this._Weight.NoVeh_AtLeastCount.ToString() + vehicleSuffix, (object) this._Weight, "NoVeh_AtLeastWt", "At Least will add the weight once if the total for the intersection is greater than or equal to what is entered." + Environment.NewLine + Environment.NewLine + "Example:  Intersection has 20 crashes, 1 with 3 vehicles, 5 with 1, the rest with 2.  Weight is 20." + Environment.NewLine + "At Least 2 adds 20 to the total" + Environment.NewLine + "At Least 3 adds 20 to the total" + Environment.NewLine + "At Least 4 adds 0 to the total" + Environment.NewLine + "Each adds 720 to the total");
    // At Least opens disabled when Each already holds a nonzero weight.
    if (this._Weight.NoVeh_EaWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(vehicleAtLeastProperty, false);
    vehicleAtLeastProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // The count row is appended under the At Least row, not the category, so it shows as that
    // row's child with ID 3.
    PropertyEnumerator vehicleCountProperty = this._SmartPropertyGrid.AppendProperty(vehicleAtLeastProperty, mParentID + 3, "'At Least' Count", (object) this._Weight, "NoVeh_AtLeastCount", "Click on checkbox to enable, and change count.");
    // Counts are limited to 0 to 100, while weights may be as low as -100.
    vehicleCountProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) 0, (IComparable) (short) 100);
    // Marks the count row as manually disabled and starts it disabled. Its help text tells the
    // user to click its checkbox to enable it and change the count.
    this._SmartPropertyGrid.SetManuallyDisabled(vehicleCountProperty, true);
    this._SmartPropertyGrid.EnableProperty(vehicleCountProperty, false);
    // Keeps the count row collapsed when the grid is built.
    this._SmartPropertyGrid.ExpandProperty(vehicleCountProperty, false);
    // Fatality group with row IDs 4 (Each), 5 (At Least) and 6 (count), following the same pattern
    // as the vehicle rows.
    PropertyEnumerator fatalityCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.K_GroupName);
    PropertyEnumerator fatalityEachProperty = this._SmartPropertyGrid.AppendProperty(fatalityCategory, mParentID + 4, "Each Fatality", (object) this._Weight, "K_EaWt", "Each and At Least are pairs.  Entering a weight in one will disable the other.  Zeroing a weight in one will allow entry in the other.  Each will add the weight for each instance.");
    // Each Fatality opens disabled when a nonzero At Least weight is stored.
    if (this._Weight.K_AtLeastWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(fatalityEachProperty, false);
    fatalityEachProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    string fatalitySuffix;
    if (this._Weight.K_AtLeastCount == (short) 1)
      fatalitySuffix = " Fatality";
    else
      fatalitySuffix = " Fatalities";
    // Row 5 is At Least Fatalities. In the help example, 3 crashes with one fatality each at
    // weight 20 give 60 for Each.
    PropertyEnumerator fatalityAtLeastProperty = this._SmartPropertyGrid.AppendProperty(fatalityCategory, mParentID + 5, "At Least " + this._Weight.K_AtLeastCount.ToString() + fatalitySuffix, (object) this._Weight, "K_AtLeastWt", "At Least will add the weight once if the total for the intersection is greater than or equal to what is entered." + Environment.NewLine + Environment.NewLine + "Example:  There are 3 crashes, each with 1 fatality.  Weight is 20." + Environment.NewLine + "At Least 2 adds 20 to the total" + Environment.NewLine + "At Least 3 adds 20 to the total" + Environment.NewLine + "At Least 4 adds 0 to the total" + Environment.NewLine + "Each adds 60 to the total");
    if (this._Weight.K_EaWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(fatalityAtLeastProperty, false);
    fatalityAtLeastProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // The fatality count is a child of row 5. It starts disabled behind the checkbox, with the 0
    // to 100 range below.
    PropertyEnumerator fatalityCountProperty = this._SmartPropertyGrid.AppendProperty(fatalityAtLeastProperty, mParentID + 6, "'At Least' Count", (object) this._Weight, "K_AtLeastCount", "Click on checkbox to enable, and change count.");
    fatalityCountProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) 0, (IComparable) (short) 100);
    this._SmartPropertyGrid.SetManuallyDisabled(fatalityCountProperty, true);
    this._SmartPropertyGrid.EnableProperty(fatalityCountProperty, false);
    this._SmartPropertyGrid.ExpandProperty(fatalityCountProperty, false);
    // One injury category holds three pairs: A injury (IDs 7 to 9), B injury (IDs 10 to 12) and C
    // injury (IDs 13 to 15). Each pair follows the vehicle pattern.
    PropertyEnumerator injuryCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.A_GroupName);
    PropertyEnumerator aInjuryEachProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 7, "Each A Injury", (object) this._Weight, "A_EaWt", "Each and At Least are pairs.  Entering a weight in one will disable the other.  Zeroing a weight in one will allow entry in the other.  Each will add the weight for each instance.");
    if (this._Weight.A_AtLeastWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(aInjuryEachProperty, false);
    aInjuryEachProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    string aInjurySuffix;
    if (this._Weight.A_AtLeastCount == (short) 1)
      aInjurySuffix = " A Injury";
    else
      aInjurySuffix = " A Injuries";
    // Row 8 is At Least A Injuries, labelled from A_AtLeastCount.
    PropertyEnumerator aInjuryAtLeastProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 8, "At Least " + this._Weight.A_AtLeastCount.ToString() + aInjurySuffix, (object) this._Weight, "A_AtLeastWt", "At Least will add the weight once if the total for the intersection is greater than or equal to what is entered." + Environment.NewLine + Environment.NewLine + "Example:  There are 3 A injuries.  Weight is 20." + Environment.NewLine + "At Least 2 adds 20 to the total" + Environment.NewLine + "At Least 3 adds 20 to the total" + Environment.NewLine + "At Least 4 adds 0 to the total" + Environment.NewLine + "Each adds 60 to the total");
    if (this._Weight.A_EaWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(aInjuryAtLeastProperty, false);
    aInjuryAtLeastProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // The A-injury count is a child of row 8, with ID 9.
    PropertyEnumerator aInjuryCountProperty = this._SmartPropertyGrid.AppendProperty(aInjuryAtLeastProperty, mParentID + 9, "'At Least' Count", (object) this._Weight, "A_AtLeastCount", "Click on checkbox to enable, and change count.");
    aInjuryCountProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) 0, (IComparable) (short) 100);
    this._SmartPropertyGrid.SetManuallyDisabled(aInjuryCountProperty, true);
    this._SmartPropertyGrid.EnableProperty(aInjuryCountProperty, false);
    this._SmartPropertyGrid.ExpandProperty(aInjuryCountProperty, false);
    // Row 10 is Each B Injury. It is disabled when B_AtLeastWt is nonzero.
    PropertyEnumerator bInjuryEachProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 10, "Each B Injury", (object) this._Weight, "B_EaWt", "Each and At Least are pairs.  Entering a weight in one will disable the other.  Zeroing a weight in one will allow entry in the other.  Each will add the weight for each instance.");
    if (this._Weight.B_AtLeastWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(bInjuryEachProperty, false);
    bInjuryEachProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    string bInjurySuffix;
    if (this._Weight.B_AtLeastCount == (short) 1)
      bInjurySuffix = " B Injury";
    else
      bInjurySuffix = " B Injuries";
    // Row 11 is At Least B Injuries. In its help example, 2 injuries at weight 10 give 20 for
    // Each.
    PropertyEnumerator bInjuryAtLeastProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 11, "At Least " + this._Weight.B_AtLeastCount.ToString() + bInjurySuffix, (object) this._Weight, "B_AtLeastWt", "At Least will add the weight once if the total for the intersection is greater than or equal to what is entered." + Environment.NewLine + Environment.NewLine + "Example:  There are 2 B injuries.  Weight is 10." + Environment.NewLine + "At Least 2 adds 10 to the total" + Environment.NewLine + "At Least 3 adds 0 to the total" + Environment.NewLine + "Each adds 20 to the total");
    if (this._Weight.B_EaWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(bInjuryAtLeastProperty, false);
    bInjuryAtLeastProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // The B-injury count is a child of row 11, with ID 12.
    PropertyEnumerator bInjuryCountProperty = this._SmartPropertyGrid.AppendProperty(bInjuryAtLeastProperty, mParentID + 12, "'At Least' Count", (object) this._Weight, "B_AtLeastCount", "Click on checkbox to enable, and change count.");
    bInjuryCountProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) 0, (IComparable) (short) 100);
    this._SmartPropertyGrid.SetManuallyDisabled(bInjuryCountProperty, true);
    this._SmartPropertyGrid.EnableProperty(bInjuryCountProperty, false);
    this._SmartPropertyGrid.ExpandProperty(bInjuryCountProperty, false);
    // Row 13 is Each C Injury. It is disabled when C_AtLeastWt is nonzero.
    PropertyEnumerator cInjuryEachProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 13, "Each C Injury", (object) this._Weight, "C_EaWt", "Each and At Least are pairs.  Entering a weight in one will disable the other.  Zeroing a weight in one will allow entry in the other.  Each will add the weight for each instance.");
    if (this._Weight.C_AtLeastWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(cInjuryEachProperty, false);
    cInjuryEachProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    string cInjurySuffix;
    if (this._Weight.C_AtLeastCount == (short) 1)
      cInjurySuffix = " C Injury";
    else
      cInjurySuffix = " C Injuries";
    // Row 14 is At Least C Injuries. Its help example uses a negative weight: 3 injuries at -20
    // give -60 for Each, pulling the set down in the ranking.
    PropertyEnumerator cInjuryAtLeastProperty = this._SmartPropertyGrid.AppendProperty(injuryCategory, mParentID + 14, "At Least " + this._Weight.C_AtLeastCount.ToString() + cInjurySuffix, (object) this._Weight, "C_AtLeastWt", "At Least will add the weight once if the total for the intersection is greater than or equal to what is entered." + Environment.NewLine + Environment.NewLine + "Example:  There are 3 C injuries.  Weight is -20." + Environment.NewLine + "At Least 2 subtracts 20 from the total" + Environment.NewLine + "At Least 3 subtracts 20 from the total" + Environment.NewLine + "At Least 4 subtracts 0 from the total" + Environment.NewLine + "Each subtracts 60 from the total");
    if (this._Weight.C_EaWt != (short) 0)
      this._SmartPropertyGrid.EnableProperty(cInjuryAtLeastProperty, false);
    cInjuryAtLeastProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // The C-injury count is a child of row 14, with ID 15. It is the last of the IDs the change
    // handler relies on.
    PropertyEnumerator cInjuryCountProperty = this._SmartPropertyGrid.AppendProperty(cInjuryAtLeastProperty, mParentID + 15, "'At Least' Count", (object) this._Weight, "C_AtLeastCount", "Click on checkbox to enable, and change count.");
    cInjuryCountProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) 0, (IComparable) (short) 100);
    this._SmartPropertyGrid.SetManuallyDisabled(cInjuryCountProperty, true);
    this._SmartPropertyGrid.EnableProperty(cInjuryCountProperty, false);
    this._SmartPropertyGrid.ExpandProperty(cInjuryCountProperty, false);
    // Lighting rows are plain weights with no pairing. They all use ID 0 and empty help text, so
    // the change handler never acts on them.
    PropertyEnumerator lightingCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.Lt_GroupName);
    PropertyEnumerator daylightProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Daylight", (object) this._Weight, "Lt_Day", "");
    daylightProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator dawnProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Dawn", (object) this._Weight, "Lt_Dawn", "");
    dawnProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator duskProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Dusk", (object) this._Weight, "Lt_Dusk", "");
    duskProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator darkLightedProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Dark, Lighted", (object) this._Weight, "Lt_DarkLt", "");
    darkLightedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator darkUnlightedProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Dark, Unlighted", (object) this._Weight, "Lt_DarkNotLt", "");
    darkUnlightedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator lightingOtherProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Other", (object) this._Weight, "Lt_Other", "");
    lightingOtherProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator lightingUnknownProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Unknown", (object) this._Weight, "Lt_Unknown", "");
    lightingUnknownProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator lightingUncodedProperty = this._SmartPropertyGrid.AppendProperty(lightingCategory, mParentID, "Uncoded & Errors", (object) this._Weight, "Lt_Uncoded", "");
    lightingUncodedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Weather weights, built like the lighting rows: ID 0, the -100 to 100 validator and no help
    // text.
    PropertyEnumerator weatherCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.Wthr_GroupName);
    PropertyEnumerator clearProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Clear", (object) this._Weight, "Wthr_Clear", "");
    clearProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator cloudyProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Cloudy", (object) this._Weight, "Wthr_Cloud", "");
    cloudyProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator fogProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Fog", (object) this._Weight, "Wthr_Fog", "");
    fogProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator rainProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Rain", (object) this._Weight, "Wthr_Rain", "");
    rainProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator snowProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Snow", (object) this._Weight, "Wthr_Snow", "");
    snowProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator crosswindProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Severe Crosswind", (object) this._Weight, "Wthr_Wind", "");
    crosswindProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator hailProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Sleet or Hail", (object) this._Weight, "Wthr_Hail", "");
    hailProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator blowingSnowProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Blowing Snow", (object) this._Weight, "Wthr_BlwSnow", "");
    blowingSnowProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator blowingDirtProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Blowing Sand, Soil, Dirt", (object) this._Weight, "Wthr_Dirt", "");
    blowingDirtProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator smokeProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Smoke", (object) this._Weight, "Wthr_Smoke", "");
    smokeProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator weatherUnknownProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Unknown", (object) this._Weight, "Wthr_Unknown", "");
    weatherUnknownProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator weatherUncodedProperty = this._SmartPropertyGrid.AppendProperty(weatherCategory, mParentID, "Uncoded & Errors", (object) this._Weight, "Wthr_Uncoded", "");
    weatherUncodedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Surface-condition weights, built the same way as the weather rows.
    PropertyEnumerator surfaceCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.Srf_GroupName);
    PropertyEnumerator dryProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Dry", (object) this._Weight, "Srf_Dry", "");
    dryProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator wetProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Wet", (object) this._Weight, "Srf_Wet", "");
    wetProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator icyProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Icy", (object) this._Weight, "Srf_Icy", "");
    icyProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator snowySurfaceProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Snowy", (object) this._Weight, "Srf_Snow", "");
    snowySurfaceProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator mudProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Mud, Dirt, Gravel", (object) this._Weight, "Srf_Mud", "");
    mudProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator slushProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Slush", (object) this._Weight, "Srf_Slush", "");
    slushProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator debrisProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Debris", (object) this._Weight, "Srf_Debris", "");
    debrisProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator waterProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Water", (object) this._Weight, "Srf_Water", "");
    waterProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator sandProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Sand", (object) this._Weight, "Srf_Sand", "");
    sandProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator oilyProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Oily", (object) this._Weight, "Srf_Oil", "");
    oilyProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator surfaceOtherProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Other", (object) this._Weight, "Srf_Other", "");
    surfaceOtherProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator surfaceUnknownProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Unknown", (object) this._Weight, "Srf_Unknown", "");
    surfaceUnknownProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator surfaceUncodedProperty = this._SmartPropertyGrid.AppendProperty(surfaceCategory, mParentID, "Uncoded & Errors", (object) this._Weight, "Srf_Uncoded", "");
    surfaceUncodedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Traffic-control weights, built the same way.
    PropertyEnumerator trafficCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.Trf_GroupName);
    PropertyEnumerator signalProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "Signal", (object) this._Weight, "Trf_Signal", "");
    signalProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator stopSignProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "Stop Sign", (object) this._Weight, "Trf_Stop", "");
    stopSignProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator beaconProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "Stop Sign with Flashing Beacon", (object) this._Weight, "Trf_Beacon", "");
    beaconProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator yieldSignProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "Yield Sign", (object) this._Weight, "Trf_Yield", "");
    yieldSignProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator noControlProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "None", (object) this._Weight, "Trf_None", "");
    noControlProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    PropertyEnumerator trafficUncodedProperty = this._SmartPropertyGrid.AppendProperty(trafficCategory, mParentID, "Uncoded & Errors", (object) this._Weight, "Trf_Uncoded", "");
    trafficUncodedProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Contributing-circumstances group, with a single weight. Its help text lists the weather,
    // lighting and surface values that count as no contributing circumstances.
    PropertyEnumerator circumstanceCategory = this._SmartPropertyGrid.AppendRootCategory(0, this._Weight.CC_GroupName);
    PropertyEnumerator noContribCirProperty = this._SmartPropertyGrid.AppendProperty(circumstanceCategory, mParentID, "No Contributing Circumstances", (object) this._Weight, "NoContribCir", "No Contributing Circumstances is when:" + Environment.NewLine + "   Weather is clear or cloudy" + Environment.NewLine + "   Lighting is daylight or dawn" + Environment.NewLine + "   Surface Condition is dry");
    noContribCirProperty.Property.Value.Validator = (PropertyValidatorBase) new PropertyValidatorMinMax((IComparable) (short) -100, (IComparable) (short) 100);
    // Delete is switched off for another user's set unless the login name is "admin", compared
    // without regard to case. Sets with Owner 0 or the current user's ID keep the setting made at
    // the top of this method.
    if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.UserName.ToLower() != "admin" && this._Weight.Owner != 0 && this._Weight.Owner != VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ID)
      this._ToolStripDeleteBtn.Enabled = false;
    // Fits the label column to the labels just added, which include the variable "At Least n ..."
    // texts.
    this._SmartPropertyGrid.AdjustLabelColumn();
    this._SmartPropertyGrid.Refresh();
  }

  /// <summary>
  /// Saves the current set after checking its name. The name has its spaces removed and must not
  /// end up empty. If a stored set with the same name is visible to this weight's UserID, the user
  /// must confirm overwriting it. Otherwise the set is made new and owned by the current user. The
  /// method then calls EndEdit and rebuilds the grid.
  /// </summary>
  public void SaveWeightSet()
  {
    // Strips every space from the name in place. For example, "Night Rural" is saved as
    // "NightRural". The grid shows the shortened name after the rebuild at the end.
    this._Weight.WtName = this._Weight.WtName.Replace(" ", "");
    // An empty name stops the save with a message. The edit stays open and the grid is not
    // rebuilt.
    if (this._Weight.WtName.Length == 0)
    {
      System.Windows.Forms.MessageBox.Show("Name must be filled.", "Missing Name", MessageBoxButtons.OK);
    }
    else
    {
      System.Data.DataRow dataRow;
      // Looks for a stored set with the same name that is either shared or owned by this weight's
      // UserID. The join with UserInfo supplies the owner's UserName for the prompt.
      if ((dataRow = Inline.GetDataRow(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * \r\n                           FROM CRASH_Weight \r\n                           INNER JOIN UserInfo\r\n                              ON UserID = UserInfo.ID\r\n                           WHERE Name = @WeightName AND (Shared = 1 OR UserID = @UserID)", (object) "@WeightName", (object) this._Weight.WtName, (object) "@UserID", (object) this._Weight.UserID)) != null)
      {
        // Declining returns before EndEdit, so nothing is ended or rebuilt and the form keeps the
        // unsaved values. Accepting falls through to EndEdit with WtID, UserID and Owner left as
        // they are.
        if (System.Windows.Forms.MessageBox.Show("Overlay Existing Weight Set?" + Environment.NewLine + Environment.NewLine + "Owner:  " + dataRow["UserName"]?.ToString(), "Overlay?", MessageBoxButtons.YesNo) == DialogResult.No)
          return;
      }
      else if ((dataRow = Inline.GetDataRow(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * \r\n                        FROM CRASH_Weight \r\n                        INNER JOIN UserInfo u \r\n                           ON u.ID=UserID \r\n                        WHERE Name=@WeightName AND UserID=@UserID", (object) "@WeightName", (object) this._Weight.WtName, (object) "@UserID", (object) this._Weight.UserID)) != null)
      {
        if (System.Windows.Forms.MessageBox.Show("Overlay your weight set?" + Environment.NewLine + Environment.NewLine + "Owner:  " + dataRow["UserName"]?.ToString(), "Save?", MessageBoxButtons.YesNo) == DialogResult.No)
          return;
      }
      else
      {
        // No stored set matched the name, so the set becomes a new one owned by the current user.
        // A WtID of -1 is the same value the default constructor passes for a set not yet loaded.
        this._Weight.UserID = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ID;
        this._Weight.Owner = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ID;
        this._Weight.WtID = -1;
      }
      // Ends the edit started by PopulateSmartPropGrid. The rebuild that follows opens a new edit
      // and reapplies the owner-based enabling to the possibly changed Owner.
      this._Weight.EndEdit();
      this.PopulateSmartPropGrid();
    }
  }

  /// <summary>Clean up any resources being used.</summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Designer-style setup. It creates five toolbar buttons in the order Open, Save, Delete, Clear
  /// and Close, and docks the grid to fill the space below the 25-pixel toolbar. It sets disabled
  /// rows to show in royal blue, so a locked half of an Each/At Least pair stays readable. It also
  /// wires the click, PropertySelected, PropertyChanged and Shown handlers, which the rest of the
  /// form depends on.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (WeightSetupForm));
    this.toolStrip1 = new ToolStrip();
    this._ToolStripOpenBtn = new ToolStripButton();
    this._ToolStripSaveBtn = new ToolStripButton();
    this._ToolStripDeleteBtn = new ToolStripButton();
    this._ToolStripClearBtn = new ToolStripButton();
    this._ToolStripCloseBtn = new ToolStripButton();
    this._SmartPropertyGrid = new PropertyGrid();
    this.toolStrip1.SuspendLayout();
    this._SmartPropertyGrid.BeginInit();
    this.SuspendLayout();
    this.toolStrip1.Items.AddRange(new ToolStripItem[5]
    {
      (ToolStripItem) this._ToolStripOpenBtn,
      (ToolStripItem) this._ToolStripSaveBtn,
      (ToolStripItem) this._ToolStripDeleteBtn,
      (ToolStripItem) this._ToolStripClearBtn,
      (ToolStripItem) this._ToolStripCloseBtn
    });
    this.toolStrip1.Location = new System.Drawing.Point(0, 0);
    this.toolStrip1.Name = "toolStrip1";
    this.toolStrip1.Size = new System.Drawing.Size(396, 25);
    this.toolStrip1.TabIndex = 1;
    this.toolStrip1.Text = "toolStrip1";
    this._ToolStripOpenBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this._ToolStripOpenBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._ToolStripOpenBtn.Name = "_ToolStripOpenBtn";
    this._ToolStripOpenBtn.Size = new System.Drawing.Size(56, 22);
    this._ToolStripOpenBtn.Text = "Open";
    this._ToolStripOpenBtn.ToolTipText = "Open a List of Saved Weight Sets";
    this._ToolStripOpenBtn.Click += new EventHandler(this._ToolStripOpenBtn_Click);
    this._ToolStripSaveBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this._ToolStripSaveBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._ToolStripSaveBtn.Name = "_ToolStripSaveBtn";
    this._ToolStripSaveBtn.Size = new System.Drawing.Size(51, 22);
    this._ToolStripSaveBtn.Text = "Save";
    this._ToolStripSaveBtn.ToolTipText = "Save this Set";
    this._ToolStripSaveBtn.Click += new EventHandler(this._ToolStripSaveBtn_Click);
    this._ToolStripDeleteBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
    this._ToolStripDeleteBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._ToolStripDeleteBtn.Name = "_ToolStripDeleteBtn";
    this._ToolStripDeleteBtn.Size = new System.Drawing.Size(60, 22);
    this._ToolStripDeleteBtn.Text = "Delete";
    this._ToolStripDeleteBtn.ToolTipText = "Delete this Set";
    this._ToolStripDeleteBtn.Click += new EventHandler(this._ToolStripDeleteBtn_Click);
    this._ToolStripClearBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._ToolStripClearBtn.Name = "_ToolStripClearBtn";
    this._ToolStripClearBtn.Size = new System.Drawing.Size(54, 22);
    this._ToolStripClearBtn.Text = "Clear";
    this._ToolStripClearBtn.ToolTipText = "Clear values to add a new set";
    this._ToolStripClearBtn.Click += new EventHandler(this._ToolStripClearBtn_Click);
    this._ToolStripCloseBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
    this._ToolStripCloseBtn.Name = "_ToolStripCloseBtn";
    this._ToolStripCloseBtn.Size = new System.Drawing.Size(56, 22);
    this._ToolStripCloseBtn.Text = "Close";
    this._ToolStripCloseBtn.ToolTipText = "Close Form";
    this._ToolStripCloseBtn.Click += new EventHandler(this._ToolStripCloseBtn_Click);
    this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
    this._SmartPropertyGrid.CommentsHeight = 80;
    this._SmartPropertyGrid.CommentsVisibility = true;
    this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
    this._SmartPropertyGrid.Dock = DockStyle.Fill;
    this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
    this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2;
    this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 25);
    this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
    this._SmartPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.TabKey;
    this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
    this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
    this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
    this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
    this._SmartPropertyGrid.Size = new System.Drawing.Size(396, 755);
    this._SmartPropertyGrid.TabIndex = 4;
    this._SmartPropertyGrid.Text = "propertyGrid1";
    this._SmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnLabels | PropertyGrid.ToolTipModes.ToolTipsOnValues;
    this._SmartPropertyGrid.PropertySelected += new PropertyGrid.PropertySelectedEventHandler(this._SmartPropertyGrid_PropertySelected);
    this._SmartPropertyGrid.PropertyChanged += new PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
    this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(396, 780);
    this.Controls.Add((System.Windows.Forms.Control) this._SmartPropertyGrid);
    this.Controls.Add((System.Windows.Forms.Control) this.toolStrip1);
    this.Icon = (System.Drawing.Icon) componentResourceManager.GetObject("$this.Icon");
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = nameof (WeightSetupForm);
    this.StartPosition = FormStartPosition.CenterParent;
    this.Text = "Setup Weights for Crash Ranking";
    this.Shown += new EventHandler(this.WeightSetupForm_Shown);
    this.toolStrip1.ResumeLayout(false);
    this.toolStrip1.PerformLayout();
    this._SmartPropertyGrid.EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
