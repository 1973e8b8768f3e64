/*
 * Multi-edit page for the left and right curb and gutter fields of a set of selected segments.
 * LoadBindingSource fills the shared binding source from a select procedure.
 * PreloadMultiEditValues then builds one OM.CurbGutter per side, seeding each field with the value
 * shared by every selected row or zero when rows differ, and rebuilds the property grid bound to
 * those two objects. Grid edits raise PropertyChanged on a side object, and its handler sets one
 * flag per field and side. Save sends only the flagged fields to the update procedure and clears
 * all flags once the call returns. The grid's hyperlink handler copies one side to the other or
 * opens a lookup editor.
 */
namespace VELVATEC.Roadsoft.Road.MultiEdit
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Linq;
  using System.Windows.Forms;
  using DALRINOR.Roadsoft.Shared.PCL;
  using VisualHint.SmartPropertyGrid;
  using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

  /// <summary>
  /// Keeps one editable object per side plus one changed flag per field and side, so a single
  /// update can write only the edited values to all selected segments.
  /// </summary>
  internal class CurbGutter : MultiEditBase
  {
    /// <summary>
    /// Ids given to property grid rows. The hyperlink handler casts a clicked row's Id back to this
    /// enum to pick its action. Rows with no action reuse Root, which matches no case in that
    /// handler.
    /// </summary>
    private enum Properties
    {
      Root = 0,
      CurbLeftType,
      CurbRightType,
      CurbLeftToRight,
      CurbRightToLeft,
      EditLookupCurbType,
      EditLookupCurbReveal,
      EditLookupCurbConfiguration
    }

    /// <summary>
    /// The flags are set only by the side objects' PropertyChanged handlers and cleared only after
    /// Save sends parameters. While any flag on a side is set, PreloadMultiEditValues keeps that
    /// side's object instead of rebuilding it, so pending edits survive a reload.
    /// </summary>
    private bool _ConfigurationLChanged = false;
    private bool _ConfigurationRChanged = false;
    private bool _RatingLChanged = false;
    private bool _RatingRChanged = false;
    private bool _RatingYearLChanged = false;
    private bool _RatingYearRChanged = false;
    private bool _RevealLChanged = false;
    private bool _RevealRChanged = false;
    private bool _TypeLChanged = false;
    private bool _TypeRChanged = false;
    private bool _YearBuiltLChanged = false;
    private bool _YearBuiltRChanged = false;
    /// <summary>
    /// Reused across loads. PreloadMultiEditValues and Save cast its DataSource to a DataView, so
    /// LoadBindingSource must have run before either of them.
    /// </summary>
    private BindingSource _BindingSource = new BindingSource();
    /// <summary>
    /// All-zero placeholders until PreloadMultiEditValues replaces them. No PropertyChanged handler
    /// is attached to these first objects, so changes made to them set no flags.
    /// </summary>
    private OM.CurbGutter _Left = new OM.CurbGutter(0, 0, 0, 0, 0, 0);
    private OM.CurbGutter _Right = new OM.CurbGutter(0, 0, 0, 0, 0, 0);

    public CurbGutter() : base()
    {
    }

    public OM.CurbGutter Left
    {
      get { return _Left; }
    }

    /// <summary>
    /// True when a rating year was edited on either side without its rating. Save sends a rating
    /// year only with its rating, so this case loses the year, and IsValid warns about it.
    /// </summary>
    public bool RatingYearButNotRatingChanged
    {
      get
      {
        var rVal = false;
        // Checked only while the base reports unsaved changes; otherwise this is false whatever
        // the flags hold.
        if (DataChanged)
        {
          rVal = (_RatingYearLChanged && !_RatingLChanged) || (_RatingYearRChanged && !_RatingRChanged);
        }
        return rVal;
      }
    }

    public OM.CurbGutter Right
    {
      get { return _Right; }
    }

    protected override void BindPropertyGridEvents()
    {
      base.BindPropertyGridEvents();

      // UnBindPropertyGridEvents removes this same handler, so the two must stay paired or clicks
      // would be handled twice.
      PropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
    }

    protected override void BindPropertyGridForEditing()
    {
      // Builds two mirrored categories whose rows bind by property name to Left and Right, so grid
      // edits write into those objects and reach their PropertyChanged handlers. The other fields
      // are added as children of the Type row.
      var cat = PropertyGrid.AppendRootCategory((int)Properties.Root, "Left Curb and Gutter");
      var prop = PropertyGrid.AppendProperty(cat, (int)Properties.CurbLeftType, "Type", Left, "Type", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterTypeLookup.ToArray()));
      // Each lookup field gets a collapsed child link that opens the editor for that lookup.
      var enumProp = PropertyGrid.AppendHyperLinkProperty(prop, (int)Properties.EditLookupCurbType, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Curb Reveal", Left, "Reveal", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterRevealLookup.ToArray()));
      enumProp = PropertyGrid.AppendHyperLinkProperty(enumProp, (int)Properties.EditLookupCurbReveal, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Configuration", Left, "Configuration", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterConfigurationLookup.ToArray()));
      enumProp = PropertyGrid.AppendHyperLinkProperty(enumProp, (int)Properties.EditLookupCurbConfiguration, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Year Built", Left, "YearBuiltString", "");
      // Accepts 1900 up to the current year. The upper bound is taken when the grid is built, not
      // when a value is entered.
      enumProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)1900, (short)DateTime.Now.Year);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Rating", Left, "Rating", "");
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Rating Year", Left, "RatingYearString", "");
      enumProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)1900, (short)DateTime.Now.Year);
      enumProp = PropertyGrid.AppendHyperLinkProperty(prop, (int)Properties.CurbLeftToRight, "Copy Left Values to Right...");
      // Expanded so the child rows under Type are visible.
      PropertyGrid.ExpandProperty(prop, true);

      // Same layout bound to Right. Both sides share the lookup link ids, so a link on either side
      // opens the same lookup.
      cat = PropertyGrid.AppendRootCategory((int)Properties.Root, "Right Curb and Gutter");
      prop = PropertyGrid.AppendProperty(cat, (int)Properties.CurbRightType, "Type", Right, "Type", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterTypeLookup.ToArray()));
      enumProp = PropertyGrid.AppendHyperLinkProperty(prop, (int)Properties.EditLookupCurbType, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Curb Reveal", Right, "Reveal", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterRevealLookup.ToArray()));
      enumProp = PropertyGrid.AppendHyperLinkProperty(enumProp, (int)Properties.EditLookupCurbReveal, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Configuration", Right, "Configuration", "", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.CurbGutterConfigurationLookup.ToArray()));
      enumProp = PropertyGrid.AppendHyperLinkProperty(enumProp, (int)Properties.EditLookupCurbConfiguration, "Edit Lookup Values...");
      PropertyGrid.ExpandProperty(enumProp, false);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Year Built", Right, "YearBuiltString", "");
      enumProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)1900, (short)DateTime.Now.Year);
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Rating", Right, "Rating", "");
      enumProp = PropertyGrid.AppendProperty(prop, (int)Properties.Root, "Rating Year", Right, "RatingYearString", "");
      enumProp.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx((short)1900, (short)DateTime.Now.Year);
      enumProp = PropertyGrid.AppendHyperLinkProperty(prop, (int)Properties.CurbRightToLeft, "Copy Right Values to Left...");
      PropertyGrid.ExpandProperty(prop, true);
    }

    public override bool IsValid(out string message)
    {
      // Base validation runs first, and its message is passed back unchanged when it fails.
      if (!base.IsValid(out message))
      {
        return false;
      }

      var rVal = true;
      if (RatingYearButNotRatingChanged)
      {
        var s = "If you change the Rating Year, but don't enter a Rating, the Rating Year will not be saved." + Environment.NewLine;
        s += "Save anyway?";
        // Any answer other than Yes makes IsValid return false. The flags are left as they are, so
        // the edits stay pending.
        if (MessageBox.Show(null, s, "Curb/Gutter Multi-edit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
          rVal = false;
        }
      }
      return rVal;
    }

    protected override BindingSource LoadBindingSource()
    {
      // Runs the curb and gutter select procedure and stores its result in the shared binding
      // source.
      _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_CurbGutter");
      return _BindingSource;
    }

    public override void PopulateSegmentsView(DataGridView dataGridView)
    {
      // Hides the code columns and gives short headers with an L or R prefix. Every name here must
      // match a column the select procedure returns. For a missing name the indexer returns null,
      // and the next member access throws.
      base.PopulateSegmentsView(dataGridView);
      dataGridView.Columns["LCode"].Visible = false;
      dataGridView.Columns["RtgLCode"].Visible = false;
      dataGridView.Columns["ConfigLCode"].Visible = false;
      dataGridView.Columns["RevealLCode"].Visible = false;
      dataGridView.Columns["TypeL"].HeaderText = "L Type";
      dataGridView.Columns["RatingL"].HeaderText = "L Rtg";
      dataGridView.Columns["RatingYearL"].HeaderText = "L Rtg Yr";
      dataGridView.Columns["ConfigurationL"].HeaderText = "L Config";
      dataGridView.Columns["YearBuiltL"].HeaderText = "L Yr Built";
      dataGridView.Columns["RevealL"].HeaderText = "L Reveal";

      dataGridView.Columns["RCode"].Visible = false;
      dataGridView.Columns["RtgRCode"].Visible = false;
      dataGridView.Columns["ConfigRCode"].Visible = false;
      dataGridView.Columns["RevealRCode"].Visible = false;
      dataGridView.Columns["TypeR"].HeaderText = "R Type";
      dataGridView.Columns["RatingR"].HeaderText = "R Rtg";
      dataGridView.Columns["RatingYearR"].HeaderText = "R Rtg Yr";
      dataGridView.Columns["ConfigurationR"].HeaderText = "R Config";
      dataGridView.Columns["YearBuiltR"].HeaderText = "R Yr Built";
      dataGridView.Columns["RevealR"].HeaderText = "R Reveal";
    }

    /// <summary>
    /// For each field this collects the distinct values across all rows. Exactly one distinct value
    /// seeds the field; any other count, including an empty view, leaves 0. For example,
    /// ConfigLCode 3, 3 gives 3, while 3, 5 gives 0. Each value goes through ToString and Parse, so
    /// a DBNull cell or a value outside the target type's range throws.
    /// </summary>
    public override void PreloadMultiEditValues()
    {
      byte ilLCode = 0;
      byte irtgLCode = 0;
      short iyearL = 0;
      short iconfL = 0;
      short iongL = 0;
      short irevL = 0;

      var dv = (DataView)_BindingSource.DataSource;

      // The view is copied to a new table for each field. The parse type matches the parameter
      // type of the OM.CurbGutter constructor.
      var l = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["LCode"].ToString())).Distinct().ToList();
      if (l.Count == 1)
      {
        ilLCode = l[0];
      }
      l = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["RtgLCode"].ToString())).Distinct().ToList();
      if (l.Count == 1)
      {
        irtgLCode = l[0];
      }
      var s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["RatingYearL"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iyearL = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["ConfigLCode"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iconfL = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["YearBuiltL"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iongL = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["RevealLCode"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        irevL = s[0];
      }

      // The left object is rebuilt only when none of its fields have pending edits. Otherwise the
      // edited object is kept whole, including fields whose common value may now differ.
      if (!(_ConfigurationLChanged || _RatingLChanged || _RatingYearLChanged || _RevealLChanged || _TypeLChanged || _YearBuiltLChanged))
      {
        if (_Left != null)
        {
          // Detaching the old object first stops it from setting flags after it is replaced.
          _Left.PropertyChanged -= _Left_PropertyChanged;
        }

        _Left = new OM.CurbGutter(ilLCode, irtgLCode, iyearL, iconfL, iongL, irevL);
        _Left.PropertyChanged += _Left_PropertyChanged;
      }

      // The right side repeats the same steps using the R columns.
      byte iLCode = 0;
      byte irtgLCode1 = 0;
      short iyearL1 = 0;
      short iconfL1 = 0;
      short iongL1 = 0;
      short irevL1 = 0;

      l = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["RCode"].ToString())).Distinct().ToList();
      if (l.Count == 1)
      {
        iLCode = l[0];
      }
      l = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["RtgRCode"].ToString())).Distinct().ToList();
      if (l.Count == 1)
      {
        irtgLCode1 = l[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["RatingYearR"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iyearL1 = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["ConfigRCode"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iconfL1 = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["YearBuiltR"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        iongL1 = s[0];
      }
      s = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["RevealRCode"].ToString())).Distinct().ToList();
      if (s.Count == 1)
      {
        irevL1 = s[0];
      }

      // Same rule as the left: a side with any pending edit keeps its object.
      if (!(_ConfigurationRChanged || _RatingRChanged || _RatingYearRChanged || _RevealRChanged || _TypeRChanged || _YearBuiltRChanged))
      {
        if (_Right != null)
        {
          _Right.PropertyChanged -= _Right_PropertyChanged;
        }

        _Right = new OM.CurbGutter(iLCode, irtgLCode1, iyearL1, iconfL1, iongL1, irevL1);
        _Right.PropertyChanged += _Right_PropertyChanged;
      }

      // The grid binds to object references, so it is rebuilt to point at any new objects. This is
      // skipped when no grid is attached.
      if (PropertyGrid != null)
      {
        PropertyGrid.Clear();
        BindPropertyGridForEditing();
      }
    }

    public override bool Save()
    {
      var pars = new System.Collections.Generic.List<object>();

      // The first pair is always the segment ids, built as XML from every row's ID. Because of
      // that, pars.Count greater than 2 later means at least one field was flagged.
      var s = Shared.SharedUtils.CreateXmlIDString(((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");
      pars.Add("@IDs");
      pars.Add(s);

      // A rating is sent when it was edited on that side, with its rating year only if that was
      // edited too. A rating year edited without its rating is not sent.
      if (_RatingLChanged)
      {
        pars.Add("@RatingL");
        pars.Add((byte)_Left.Rating);
        if (_RatingYearLChanged)
        {
          pars.Add("@RatingYearL");
          pars.Add(_Left.RatingYear);
        }
      }

      if (_RatingRChanged)
      {
        pars.Add("@RatingR");
        pars.Add((byte)_Right.Rating);
        if (_RatingYearRChanged)
        {
          pars.Add("@RatingYearR");
          pars.Add(_Right.RatingYear);
        }
      }

      if (_TypeLChanged)
      {
        pars.Add("@TypeL");
        // Lookup fields send the ID of the selected item, so a flagged Type, Configuration or
        // Reveal must not be null.
        pars.Add(_Left.Type.ID);
      }

      if (_ConfigurationLChanged)
      {
        pars.Add("@ConfigurationL");
        pars.Add(_Left.Configuration.ID);
      }

      if (_YearBuiltLChanged)
      {
        pars.Add("@YearBuiltL");
        pars.Add(_Left.YearBuilt);
      }

      if (_RevealLChanged)
      {
        pars.Add("@RevealL");
        pars.Add(_Left.Reveal.ID);
      }

      if (_TypeRChanged)
      {
        pars.Add("@TypeR");
        pars.Add(_Right.Type.ID);
      }

      if (_ConfigurationRChanged)
      {
        pars.Add("@ConfigurationR");
        pars.Add(_Right.Configuration.ID);
      }

      if (_YearBuiltRChanged)
      {
        pars.Add("@YearBuiltR");
        pars.Add(_Right.YearBuilt);
      }

      if (_RevealRChanged)
      {
        pars.Add("@RevealR");
        pars.Add(_Right.Reveal.ID);
      }

      // With no flagged field, only the id pair exists and nothing is sent, yet Save still returns
      // true.
      if (pars.Count > 2)
      {
        Save("dbo.ROAD_MultiEditUpdate_CurbGutter", pars.ToArray());
        // The flags are cleared only after the update call returns. If that call throws, they stay
        // set.
        _ConfigurationLChanged = _RatingLChanged = _RatingYearLChanged = _RevealLChanged = _TypeLChanged = _YearBuiltLChanged = _ConfigurationRChanged = _RatingRChanged =
          _RatingYearRChanged = _RevealRChanged = _TypeRChanged = _YearBuiltRChanged = false;
      }
      return true;
    }

    public override void UnBindPropertyGridEvents()
    {
      base.UnBindPropertyGridEvents();

      PropertyGrid.HyperLinkPropertyClicked -= _PropertyGrid_HyperLinkPropertyClicked;
    }

    private void _Left_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Raises a page-level change with an L suffix, so Rating becomes RatingL, then sets the
      // matching flag. Names outside the switch only raise the event.
      OnPropertyChanged(e.PropertyName + "L");
      switch (e.PropertyName)
      {
        case "Configuration":
          _ConfigurationLChanged = true;
          break;

        case "Rating":
          _RatingLChanged = true;
          break;

        case "RatingYear":
          _RatingYearLChanged = true;
          break;

        case "Reveal":
          _RevealLChanged = true;
          break;

        case "Type":
          _TypeLChanged = true;
          break;

        case "YearBuilt":
          _YearBuiltLChanged = true;
          break;
      }
    }

    private void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
    {
      var prop = (Properties)e.PropertyEnum.Property.Id;
      // User info for the Road module, passed to the lookup editor.
      var mp = Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      switch (prop)
      {
        case Properties.CurbLeftToRight:
          // Only an explicit No cancels the copy.
          if (MessageBox.Show("Copy Left Values to Right Curb and Gutter?", "Copy Left Values", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
          {
            return;
          }

          // The copy runs from source to target: here Left is copied into Right.
          OM.CurbGutter.CopyValues(Left, Right);
          break;

        case Properties.CurbRightToLeft:
          if (MessageBox.Show("Copy Right Values to Left Curb and Gutter?", "Copy Right Values", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
          {
            return;
          }

          OM.CurbGutter.CopyValues(Right, Left);
          break;

        case Properties.EditLookupCurbType:
          Shared.Forms.EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance.ModuleType, OM.Lookups.CurbGutterTypeLookup, mp);
          // Runs after the edit form returns and marks the lookup items as updated for list box
          // editors such as the curb type editor.
          Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
          break;

        case Properties.EditLookupCurbReveal:
          Shared.Forms.EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance.ModuleType, OM.Lookups.CurbGutterRevealLookup, mp);
          Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
          break;

        case Properties.EditLookupCurbConfiguration:
          Shared.Forms.EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance.ModuleType, OM.Lookups.CurbGutterConfigurationLookup, mp);
          Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
          break;
      }
    }

    private void _Right_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Mirror of the left handler, using an R suffix and the right-side flags.
      OnPropertyChanged(e.PropertyName + "R");
      switch (e.PropertyName)
      {
        case "Configuration":
          _ConfigurationRChanged = true;
          break;

        case "Rating":
          _RatingRChanged = true;
          break;

        case "RatingYear":
          _RatingYearRChanged = true;
          break;

        case "Reveal":
          _RevealRChanged = true;
          break;

        case "Type":
          _TypeRChanged = true;
          break;

        case "YearBuilt":
          _YearBuiltRChanged = true;
          break;
      }
    }
  }
}
