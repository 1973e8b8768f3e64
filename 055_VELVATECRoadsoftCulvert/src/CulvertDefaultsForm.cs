/*
 * Edits a set of culvert default values in a property grid and can copy them onto the culvert
 * currently held by the data manager passed to the constructor. Loading the form creates a
 * CulvertDefault, binds the Use Defaults checkbox to it, listens for its property changes and
 * builds grid rows bound to its properties, so grid edits write straight into that object. Save
 * persists the defaults, and any property change re-enables Save. Apply saves the defaults first,
 * then copies every value that counts as set onto the current culvert and saves that culvert.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
  /// <summary>
  /// Dockable form holding one CulvertDefault that the grid edits and one CulvertDataManager whose
  /// current culvert receives the defaults on Apply.
  /// </summary>
  public class CulvertDefaultsForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
  {
    /// <summary>
    /// Created in the Load handler, so it is null until the form has loaded; the checkbox binding,
    /// the grid rows and both button handlers all use this one instance.
    /// </summary>
    private CulvertDefault _CulvertDefault;
    /// <summary>
    /// Kept from the constructor; Apply reads CurrentCulvertData on every statement, so it writes
    /// to whichever culvert is current at the time of the click.
    /// </summary>
    private CulvertDataManager _CulvertDataManager;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button _SaveButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    private System.Windows.Forms.CheckBox _UseDefaultsCheckbox;
    /// <summary>
    /// Apply button: its text is "Apply" and its Click is wired to ApplyButton_Click in
    /// InitializeComponent.
    /// </summary>
    private System.Windows.Forms.Button button1;

    #region Construction & Destruction

    /// <summary>
    /// InitializeComponent must run first, because the images, grid style and tab stops set below
    /// need the controls it creates.
    /// </summary>
    public CulvertDefaultsForm(CulvertDataManager _CDM)
    {
      this.InitializeComponent();

      // Set images
      this._SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
      this.button1.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.menu_defaults;

      // Beautify the grid on this form
      _SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
      _SmartPropertyGrid.SetTabStopOnUnits();

      _CulvertDataManager = _CDM;
    }

    /// <summary>
    /// Standard designer dispose pattern: the component container is released only on an explicit
    /// dispose, then the base form cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region Event Handling

    /// <summary>
    /// Copies the saved defaults onto the current culvert after the user confirms; any exception
    /// along the way is shown by DisplayException and stops the remaining steps, including the
    /// culvert save.
    /// </summary>
    private void ApplyButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Answering No leaves both the defaults and the culvert untouched.
        if (MessageBox.Show("Apply Default Values to the current culvert?", "Set Culvert to Default:", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;

        // Saving here means the stored defaults are exactly the values being applied, even if the
        // user never pressed Save.
        _CulvertDefault.Save();

        /* Note: We have to individually set each default value on the Culvert for:
         * 1. Nullable Values, 2. Non-Nullable Values, 3. Lookup Values
         */
        if (_CulvertDefault.Waterway != WaterwayLookupValue.Undefined)
          _CulvertDataManager.CurrentCulvertData.Waterway = _CulvertDefault.Waterway;
        // Each guard treats an empty string, zero, Unknown, Undefined or lookup ID 0 as "no
        // default", so the culvert keeps its own value for that field.
        if (_CulvertDefault.Description.Length > 0)
          _CulvertDataManager.CurrentCulvertData.Description = _CulvertDefault.Description;
        if (_CulvertDefault.Material != MaterialType.Unknown)
          _CulvertDataManager.CurrentCulvertData.MaterialType = _CulvertDefault.Material;
        // Lookup objects are judged by their ID alone; an entry with ID 0 is never applied.
        if (_CulvertDefault.MaterialSubtype.ID > 0)
          _CulvertDataManager.CurrentCulvertData.MaterialSubtype = _CulvertDefault.MaterialSubtype;
        if (_CulvertDefault.NumberOfCulverts > 0)
          _CulvertDataManager.CurrentCulvertData.NumberOfCulverts = _CulvertDefault.NumberOfCulverts;
        if (_CulvertDefault.Shape != ShapeType.Unknown)
          _CulvertDataManager.CurrentCulvertData.ShapeType = _CulvertDefault.Shape;
        if (_CulvertDefault.EntranceStructure.ID > 0)
          _CulvertDataManager.CurrentCulvertData.EntranceStructure = _CulvertDefault.EntranceStructure;
        if (_CulvertDefault.ExitStructure.ID > 0)
          _CulvertDataManager.CurrentCulvertData.ExitStructure = _CulvertDefault.ExitStructure;
        // Unlike the sizes, negative skew angles pass this test, matching the -90 to 90 grid
        // range; a default of exactly 0 is never applied.
        if (_CulvertDefault.SkewAngle != 0)
          _CulvertDataManager.CurrentCulvertData.SkewAngle = _CulvertDefault.SkewAngle;
        // Values and their units are tested separately, so with Span 0 and a known SpanUnit the
        // culvert keeps its span but takes the default unit.
        if (_CulvertDefault.Span > 0)
          _CulvertDataManager.CurrentCulvertData.Span = _CulvertDefault.Span;
        if (_CulvertDefault.SpanUnit != Unit.Unknown)
          _CulvertDataManager.CurrentCulvertData.SpanUnit = _CulvertDefault.SpanUnit;
        if (_CulvertDefault.Rise > 0)
          _CulvertDataManager.CurrentCulvertData.Rise = _CulvertDefault.Rise;
        if (_CulvertDefault.RiseUnit != Unit.Unknown)
          _CulvertDataManager.CurrentCulvertData.RiseUnit = _CulvertDefault.RiseUnit;
        if (_CulvertDefault.DepthOfCover > 0)
          _CulvertDataManager.CurrentCulvertData.DepthOfCover = _CulvertDefault.DepthOfCover;
        if (_CulvertDefault.DepthOfCoverUnit != Unit.Unknown)
          _CulvertDataManager.CurrentCulvertData.DepthOfCoverUnit = _CulvertDefault.DepthOfCoverUnit;
        if (_CulvertDefault.Width > 0)
          _CulvertDataManager.CurrentCulvertData.Width = _CulvertDefault.Width;
        if (_CulvertDefault.WidthUnit != Unit.Unknown)
          _CulvertDataManager.CurrentCulvertData.WidthUnit = _CulvertDefault.WidthUnit;
        // Length is the only pair applied together: LengthUnit is copied only when Length is above
        // zero, even if the unit is Unknown.
        if (_CulvertDefault.Length > 0)
        {
          _CulvertDataManager.CurrentCulvertData.Length = _CulvertDefault.Length;
          _CulvertDataManager.CurrentCulvertData.LengthUnit = _CulvertDefault.LengthUnit;
        }

        // Commit Changes to the DB
        _CulvertDataManager.CurrentCulvertData.IsWetlandProtectionAct = _CulvertDefault.IsWetlandProtectionAct;
        // The two act flags have no guard, so every Apply overwrites the culvert's flags with the
        // defaults.
        _CulvertDataManager.CurrentCulvertData.IsInlandLakesAct = _CulvertDefault.IsInlandLakesAct;
        // Persists the culvert only after every field above has been copied.
        _CulvertDataManager.CurrentCulvertData.Save();
      }
      catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
    }

    /// <summary>
    /// Fired by any CulvertDefault property change, including edits made through the grid and the
    /// bound checkbox, and enables Save.
    /// </summary>
    private void _CulvertDefault_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      try { _SaveButton.Enabled = true; }
      catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
    }
    /// <summary>
    /// Builds the edited object and the UI around it; every later handler depends on the instance
    /// created here.
    /// </summary>
    private void CulvertDefaultsForm_Load(object sender, EventArgs e)
    {
      try
      {
        // A new instance on every load, so the grid and checkbox always bind to this object and
        // never to an earlier one.
        _CulvertDefault = new CulvertDefault();

        // Clearing first avoids the ArgumentException WinForms raises when a second binding
        // targets the same Checked property.
        _UseDefaultsCheckbox.DataBindings.Clear();
        // OnPropertyChanged writes the checkbox state into UseDefaults as soon as it is clicked
        // instead of waiting for validation; formatting is disabled for this plain boolean.
        _UseDefaultsCheckbox.DataBindings.Add("Checked", _CulvertDefault, "UseDefaults", false, DataSourceUpdateMode.OnPropertyChanged);

        // Attached after the binding is added and before the grid is built, so later edits from
        // either source enable Save.
        _CulvertDefault.PropertyChanged += new PropertyChangedEventHandler(_CulvertDefault_PropertyChanged);

        // The grid has to be built after the object exists, because each row binds to
        // _CulvertDefault by property name.
        PopulateCulvertGrid();
      }
      catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
    }
    /// <summary>
    /// Persists the current default values without touching any culvert.
    /// </summary>
    private void _SaveButton_Click(object sender, EventArgs e)
    {
      try
      {
        _CulvertDefault.Save();
      }
      catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
    }

    #endregion
    #region Grid Population

    /// <summary>
    /// Rebuilds every row from scratch; Clear keeps repeated calls from duplicating rows. Labels
    /// and comments come from the display and description attributes, looked up by the same
    /// property-name string the row binds to, so renaming a property breaks its row at run time.
    /// </summary>
    private void PopulateCulvertGrid()
    {
      int curDepth = 1;
      String curProperty;

      _SmartPropertyGrid.Clear();

      // Identification:
      PropertyEnumerator root = _SmartPropertyGrid.AppendRootCategory(0, "Culvert Identification");

      curProperty = "Waterway";
      // Waterway is shown as a choice from the Waterway lookup list rather than as free text.
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty),
         new PropertyValueDisplayedAsAttribute(false, Lookups.WaterwayLookup.ToArray()));

      // Describe the Culvert
      root = _SmartPropertyGrid.AppendRootCategory(0, "Culvert Information");
      curProperty = "Description";
      // The validator limits the description to 50 characters.
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty)).
        Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(50);
      curProperty = "Material";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curProperty = "MaterialSubtype";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty)
         , new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.Culvert.OM.PCL.Lookups.MaterialSubtypeLookup.ToArray()));
      // The count is edited through its string form and limited to 0 to 30, given as shorts.
      curProperty = "NumberOfCulvertsString";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty)).
        Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)0, (short)30);
      curProperty = "Shape";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));

      // Entrance and exit structures share the same end structure lookup list.
      curProperty = "EntranceStructure";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty),
         new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
      curProperty = "ExitStructure";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty),
         new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
      // Skew is edited as a string and limited to -90 to 90 degrees.
      curProperty = "SkewAngleString";
      _SmartPropertyGrid.AppendProperty(root, curDepth, DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
       , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty)).
         Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)-90, (short)90);

      // Dimensions

      curProperty = "LengthString";
      // Each dimension row carries a second value named "unit" bound to the matching unit
      // property; the unit look draws it and the registered "editunit" feel edits it beside the
      // number.
      PropertyEnumerator curIteratorProperty = _SmartPropertyGrid.AppendProperty(root, curDepth
        , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
        , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curIteratorProperty.Property.AddValue("unit", _CulvertDefault, "LengthUnit", null);
      // Length allows up to 9999.9; rise allows 999, and width, span and depth of cover allow
      // 999.9.
      curIteratorProperty.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((decimal)0, (decimal)9999.9);
      curIteratorProperty.Property.Look = new PropertyUnitLook();
      curIteratorProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

      // Same four-step setup as length: add the row, attach the unit value, set the validator,
      // then set the look and feel.
      curProperty = "RiseString";
      curIteratorProperty = _SmartPropertyGrid.AppendProperty(root, curDepth
        , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
        , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curIteratorProperty.Property.AddValue("unit", _CulvertDefault, "RiseUnit", null);
      curIteratorProperty.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((decimal)0, (decimal)999);
      curIteratorProperty.Property.Look = new PropertyUnitLook();
      curIteratorProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

      curProperty = "WidthString";
      curIteratorProperty = _SmartPropertyGrid.AppendProperty(root, curDepth,
        DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty), _CulvertDefault,
        curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curIteratorProperty.Property.AddValue("unit", _CulvertDefault, "WidthUnit", null);
      curIteratorProperty.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((decimal)0, (decimal)999.9);
      curIteratorProperty.Property.Look = new PropertyUnitLook();
      curIteratorProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

      curProperty = "SpanString";
      curIteratorProperty = _SmartPropertyGrid.AppendProperty(root, curDepth
        , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
        , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curIteratorProperty.Property.AddValue("unit", _CulvertDefault, "SpanUnit", null);
      curIteratorProperty.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((decimal)0, (decimal)999.9);
      curIteratorProperty.Property.Look = new PropertyUnitLook();
      curIteratorProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

      curProperty = "DepthOfCoverString";
      curIteratorProperty = _SmartPropertyGrid.AppendProperty(root, curDepth
        , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
        , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      curIteratorProperty.Property.AddValue("unit", _CulvertDefault, "DepthOfCoverUnit", null);
      curIteratorProperty.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((decimal)0, (decimal)999.9);
      curIteratorProperty.Property.Look = new PropertyUnitLook();
      curIteratorProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

      // Miscellaneous
      var wpa_iteratorProperty = _SmartPropertyGrid.AppendSubCategory(root, 0, "Miscellaneous");
      curProperty = "IsWetlandProtectionAct";
      var wpa_property = _SmartPropertyGrid.AppendProperty(wpa_iteratorProperty, curDepth
        , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
        , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      // Replaces the two displayed values of this row with "Yes" and "No".
      wpa_property.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
      curProperty = "IsInlandLakesAct";
      var ila_property = _SmartPropertyGrid.AppendProperty(wpa_iteratorProperty, curDepth
         , DALRINOR.WinForms.Controls.Utilities.GetDisplayAttribute(_CulvertDefault, curProperty)
         , _CulvertDefault, curProperty, DALRINOR.WinForms.Controls.Utilities.GetDescriptionAttribute(_CulvertDefault, curProperty));
      ila_property.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
      // Sizes the label column once every row exists, then redraws the grid.
      _SmartPropertyGrid.AdjustLabelColumn();
      this._SmartPropertyGrid.Refresh();
    }

    #endregion
    #region Windows Form Designer generated code

    /// <summary>
    /// Designer layout: one column with three rows, the checkbox on top, the grid filling the
    /// middle and a two-column bar with Apply on the left and Save on the right; the Load handler
    /// that builds the data is wired at the end.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this._SaveButton = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this._UseDefaultsCheckbox = new System.Windows.Forms.CheckBox();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this._UseDefaultsCheckbox, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(316, 528);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // _SmartPropertyGrid
      // 
      this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._SmartPropertyGrid.CommentsVisibility = true;
      this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
      this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
      this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
      this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
      this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
      this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
      this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
      this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
      this._SmartPropertyGrid.Size = new System.Drawing.Size(310, 470);
      this._SmartPropertyGrid.TabIndex = 34;
      this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildControls;
      this._SmartPropertyGrid.Text = "Support Defaults";
      this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this._SaveButton, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.button1, 0, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 499);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(316, 29);
      this.tableLayoutPanel2.TabIndex = 1;
      // 
      // _SaveButton
      // 
      this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._SaveButton.AutoSize = true;
      this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._SaveButton.Location = new System.Drawing.Point(252, 0);
      this._SaveButton.Margin = new System.Windows.Forms.Padding(0);
      this._SaveButton.Name = "_SaveButton";
      this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
      this._SaveButton.Size = new System.Drawing.Size(64, 29);
      this._SaveButton.TabIndex = 0;
      this._SaveButton.Text = "Save";
      this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._SaveButton.UseVisualStyleBackColor = true;
      this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
      // 
      // button1
      // 
      this.button1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.button1.AutoSize = true;
      this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button1.Location = new System.Drawing.Point(0, 0);
      this.button1.Margin = new System.Windows.Forms.Padding(0);
      this.button1.Name = "button1";
      this.button1.Padding = new System.Windows.Forms.Padding(3);
      this.button1.Size = new System.Drawing.Size(65, 29);
      this.button1.TabIndex = 2;
      this.button1.Text = "Apply";
      this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.ApplyButton_Click);
      // 
      // _UseDefaultsCheckbox
      // 
      this._UseDefaultsCheckbox.AutoSize = true;
      this._UseDefaultsCheckbox.Location = new System.Drawing.Point(3, 3);
      this._UseDefaultsCheckbox.Name = "_UseDefaultsCheckbox";
      this._UseDefaultsCheckbox.Size = new System.Drawing.Size(87, 17);
      this._UseDefaultsCheckbox.TabIndex = 2;
      this._UseDefaultsCheckbox.Text = "Use Defaults";
      this._UseDefaultsCheckbox.UseVisualStyleBackColor = true;
      // 
      // CulvertDefaultsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(316, 528);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.ControlBox = false;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Icon = Properties.Resources.defaults_icon;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CulvertDefaultsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Culvert Defaults";
      this.Load += new System.EventHandler(this.CulvertDefaultsForm_Load);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
