/*
 * Modal dialog for adding, modifying or deleting one attribute field of a DRAROVEL_LayerVector.
 * Each Show method records the mode (0 add, 1 modify, 2 delete) and the layer, and enables the
 * name and type editors for that mode. It then fills the shared fieldInfo object and calls
 * updateControls before ShowDialog. While the dialog is open, every text edit or type change runs
 * doControlChange, which reapplies the per-type width and decimal limits through updateLimits and
 * enables OK only for a non-empty name with valid numbers. On OK, btnOKClick writes the trimmed
 * name, made unique within the layer where needed, plus the type, width and decimal back into
 * fieldInfo, which callers read through XField.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
	public class DRAROVEL_ControlAttributesForm : DRAROVEL_ModalForm
	{

    internal System.Windows.Forms.Label lblName;
    internal System.Windows.Forms.TextBox edtName;
    internal System.Windows.Forms.Label lblType;
    internal System.Windows.Forms.ComboBox cmbType;
    internal System.Windows.Forms.Label lblWidth;
    internal System.Windows.Forms.TextBox edtWidth;
    /// <summary>
    /// Validator bound to edtWidth; updateLimits rewrites its MinVal, MaxVal and often its Value
    /// whenever the selected type is applied.
    /// </summary>
    internal IGIS_ValueValidator vvlWidth;
    internal System.Windows.Forms.Label lblDecimal;
    internal System.Windows.Forms.TextBox edtDecimal;
    /// <summary>
    /// Validator bound to edtDecimal; for Number its maximum depends on the current width, so it is
    /// recomputed after every change.
    /// </summary>
    internal IGIS_ValueValidator vvlDecimal ;
		/// <summary>
		/// The one field record the dialog reads and writes: ShowAdd fills it with defaults,
		/// copyFieldInfo copies the layer's field into it, and btnOKClick stores the result. It is
		/// created in initControls, so that must have run before any Show method.
		/// </summary>
		internal DRAROVEL_FieldInfo fieldInfo ;
		/// <summary>
		/// 0 for add, 1 for modify, 2 for delete, set by the Show methods; btnOKClick treats 0
		/// specially when deciding whether to search for a free name.
		/// </summary>
		internal int mode ;
    /// <summary>
    /// Layer searched by btnOKClick for name clashes.
    /// </summary>
    internal DRAROVEL_LayerVector layer;


    public DRAROVEL_ControlAttributesForm()
    {
    }

    public DRAROVEL_ControlAttributesForm(
      bool _sizeable
      ) : base(_sizeable)
    {
    }


    internal void doControlChange(
      object _sender,
      System.EventArgs _e
      )
        {
      // Limits are refreshed first so the validity checks below use the ranges of the currently
      // selected type.
      updateLimits();
      // A name of only spaces trims to empty and keeps OK disabled whatever the width and decimal
      // hold.
      btnOK.Enabled = (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(edtName.Text))) && (vvlWidth.Valid()) && (vvlDecimal.Valid());
    }


    /// <summary>
    /// Copies the named field's properties one by one into fieldInfo, since XField returns that
    /// same object. If the layer has no such field the method returns quietly and fieldInfo keeps
    /// whatever it held before, such as values from an earlier call.
    /// </summary>
    internal void copyFieldInfo(
      DRAROVEL_LayerVector _layer,
      string _name
      )
    {
				DRAROVEL_ControlAttributesForm frm = this ;
      int idx = _layer.FindField(_name);
      if (idx < 0)
      {
        return;
      }
				DRAROVEL_FieldInfo fld = _layer.FieldInfo(idx);
				// A field with FileFormat set is rejected with a read-only error before anything
				// is copied, so ShowModify and ShowDelete raise the exception instead of opening
				// the dialog.
				if( fld.FileFormat ) throw new EGIS_Exception(
					LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDREADONLY, _name, 0);
					frm.XField.Deleted = fld.Deleted ;
					frm.XField.Saved = fld.Saved ;
					frm.XField.FieldType = fld.FieldType ;
					frm.XField.Name = fld.Name ;
					frm.XField.Width = fld.Width ;
				frm.XField.Decimal = fld.Decimal ;
				frm.XField.NewName = fld.NewName ;
				frm.XField.NewWidth = fld.NewWidth ;
				frm.XField.NewDecimal = fld.NewDecimal ;
					frm.XField.Binary = fld.Binary ;
					frm.XField.ExportName = fld.ExportName ;
					frm.XField.Hidden = fld.Hidden ;
					frm.XField.ReadOnly = fld.ReadOnly ;
					frm.XField.FileFormat = fld.FileFormat ;
					}


				/// <summary>
				/// The type is selected before width and decimal are loaded, and updateLimits runs
				/// again afterwards so the loaded values are clamped to that type's ranges. For
				/// example, a Number field with NewWidth 25 and NewDecimal 20 is traced to width 19
				/// and decimal 17.
				/// </summary>
				internal void updateControls()
				{
   			 edtName.Text = fieldInfo.NewName;
    		 // The combo index is the numeric value of DRAROVEL_FieldType, so the item order in
    		 // initControls must match the enum order.
    		 cmbType.SelectedIndex = (int)fieldInfo.FieldType;
   			 // Called directly as well, since selecting the same index again does not raise
   			 // SelectedIndexChanged; this also sets OK's state for the loaded name.
   			 doControlChange(this, new System.EventArgs());
    		 vvlWidth.Value = fieldInfo.NewWidth;
    		 vvlDecimal.Value = fieldInfo.NewDecimal;
    		 updateLimits();
					}


    /// <summary>
    /// Editors that stay editable follow edtName.Enabled, so in delete mode, where the name box is
    /// disabled, every width and decimal editor ends up disabled. Types with a fixed size (Float,
    /// Boolean, Date) also force the width and decimal values.
    /// </summary>
    internal void updateLimits()
			{
					// An index that matches none of the cases falls to default and leaves all
					// limits and enabled states unchanged.
					switch ((DRAROVEL_FieldType)cmbType.SelectedIndex)
      {
        case DRAROVEL_FieldType.String:
          {
            lblWidth.Enabled = edtName.Enabled;
            edtWidth.Enabled = edtName.Enabled;
            lblDecimal.Enabled = false;
            edtDecimal.Enabled = false;
            // Text fields take 1 to 254 characters and never have decimals, so the decimal is
            // forced to 0.
            vvlWidth.MinVal = 1;
            vvlWidth.MaxVal = 254;
            vvlDecimal.MinVal = 0.0;
            vvlDecimal.MaxVal = 0.0;
            vvlDecimal.Value = 0.0;
            return;
          }
        case DRAROVEL_FieldType.Number:
          {
            lblWidth.Enabled = edtName.Enabled;
            edtWidth.Enabled = edtName.Enabled;
            lblDecimal.Enabled = edtName.Enabled;
            edtDecimal.Enabled = edtName.Enabled;
            // A width above 19 is pulled down to 19, but a width below 1 is left for the validator
            // to report as invalid.
            vvlWidth.MinVal = 1.0;
            vvlWidth.MaxVal = 19.0;
            if (vvlWidth.Value > vvlWidth.MaxVal)
            {
              vvlWidth.Value = 19.0;
            }
            vvlDecimal.MinVal = 0.0;
            // Decimal places allow two fewer than the rounded width, never below zero: width 10
            // gives at most 8, and width 2 or 1 gives 0 (1 - 2 = -1, raised to 0).
            vvlDecimal.MaxVal = LorlaRel.RTL.__Global.Max((long)0, LorlaRel.RTL.__Global.Min((long)19, LorlaRel.RTL.__Global.RoundS(vvlWidth.Value)) - (long)2);
            // An existing decimal above the new limit is lowered to it; for example, decimal 6
            // becomes 3 when the width drops to 5.
            if (vvlDecimal.Value > vvlDecimal.MaxVal)
            {
              vvlDecimal.Value = vvlDecimal.MaxVal;
            }
            return;
          }
        case DRAROVEL_FieldType.Float:
          {
            lblWidth.Enabled = false;
            edtWidth.Enabled = false;
            lblDecimal.Enabled = false;
            edtDecimal.Enabled = false;
            // Float has a fixed width of 8 with no decimals, so both editors are disabled and the
            // values are forced.
            vvlWidth.MinVal = 8.0;
            vvlWidth.MaxVal = 8.0;
            vvlDecimal.MinVal = 0.0;
            vvlDecimal.MaxVal = 0.0;
            vvlWidth.Value = 8.0;
            vvlDecimal.Value = 0.0;
            return;
          }
        case DRAROVEL_FieldType.Boolean:
          {
            lblWidth.Enabled = false;
            edtWidth.Enabled = false;
            lblDecimal.Enabled = false;
            edtDecimal.Enabled = false;
            // Boolean is fixed at width 1 with no decimals.
            vvlWidth.MinVal = 1.0;
            vvlWidth.MaxVal = 1.0;
            vvlDecimal.MinVal = 0.0;
            vvlDecimal.MaxVal = 0.0;
            vvlWidth.Value = 1.0;
            vvlDecimal.Value = 0.0;
            return;
          }
        case DRAROVEL_FieldType.Date:
          {
            lblWidth.Enabled = false;
            edtWidth.Enabled = false;
            lblDecimal.Enabled = false;
            edtDecimal.Enabled = false;
            // Date is fixed at width 8 with no decimals.
            vvlWidth.MinVal = 8.0;
            vvlWidth.MaxVal = 8.0;
            vvlDecimal.MinVal = 0.0;
            vvlDecimal.MaxVal = 0.0;
            vvlWidth.Value = 8.0;
            vvlDecimal.Value = 0.0;
            return;
          }
        default:
          {
            return;
          }
      }
    }


    protected internal override void initForm()
  		{
  			DRAROVEL_ControlAttributesForm _cntrl = this ;
  			// The client area is 307 by 88 before ppiFix scaling, and OK takes focus when the form
  			// is shown.
  			ClientSize = new System.Drawing.Size(_cntrl.ppiFix(307),_cntrl.ppiFix(88));
  			ActiveControl = btnOK;
  			Name = "DRAROVEL_ControlAttributesForm";
			}


  /// <summary>
  /// Builds a label row (top 8) over an editor row (top 24) in four columns at left offsets 8, 128,
  /// 200 and 248. Each control is placed through PlaceControl with the form's RightToLeft setting.
  /// It then wires the change handlers and creates the validators and fieldInfo.
  /// </summary>
  protected internal override void initControls()
  {
    DRAROVEL_ControlAttributesForm _cntrl = this;
    this.lblName = new System.Windows.Forms.Label();
    this.lblType = new System.Windows.Forms.Label();
    this.lblWidth = new System.Windows.Forms.Label();
    this.lblDecimal = new System.Windows.Forms.Label();
    this.edtName = new System.Windows.Forms.TextBox();
    this.cmbType = new System.Windows.Forms.ComboBox();
    this.edtWidth = new System.Windows.Forms.TextBox();
    this.edtDecimal = new System.Windows.Forms.TextBox();
    this.Controls.Add(this.lblName);
    this.Controls.Add(this.lblType);
    this.Controls.Add(this.lblWidth);
    this.Controls.Add(this.lblDecimal);
    this.Controls.Add(this.edtName);
    this.Controls.Add(this.cmbType);
    this.Controls.Add(this.edtWidth);
    this.Controls.Add(this.edtDecimal);

    this.lblName.Top = _cntrl.ppiFix(8);
    this.lblName.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_LBLNAME); // Name
    this.lblName.Size = this.lblName.PreferredSize;
    __Global.PlaceControl(RightToLeft, null, this.lblName, _cntrl.ppiFix(8), _cntrl.ppiFix(38));

    this.lblType.Top = _cntrl.ppiFix(8);
    this.lblType.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_LBLTYPE); // Type
    this.lblType.Size = this.lblType.PreferredSize;
    __Global.PlaceControl(RightToLeft, null, this.lblType, _cntrl.ppiFix(128), _cntrl.ppiFix(34));

    this.lblWidth.Top = _cntrl.ppiFix(8);
    this.lblWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_LBLWIDTH); // Width
    this.lblWidth.Size = this.lblWidth.PreferredSize;
    __Global.PlaceControl(RightToLeft, null, this.lblWidth, _cntrl.ppiFix(200), _cntrl.ppiFix(38));

    this.lblDecimal.Top = _cntrl.ppiFix(8);
    this.lblDecimal.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_LBLDECIMAL); // Decimal
    this.lblDecimal.Size = this.lblDecimal.PreferredSize;
    __Global.PlaceControl(RightToLeft, null, this.lblDecimal, _cntrl.ppiFix(248), _cntrl.ppiFix(48));

    this.edtName.Top = _cntrl.ppiFix(24);
    __Global.PlaceControl(RightToLeft, null, this.edtName, _cntrl.ppiFix(8), _cntrl.ppiFix(121));
    this.edtName.TabIndex = 0;
    this.edtName.TextChanged += new System.EventHandler(doControlChange);

    this.cmbType.Top = _cntrl.ppiFix(24);
    __Global.PlaceControl(RightToLeft, null, this.cmbType, _cntrl.ppiFix(128), _cntrl.ppiFix(73));
    // DropDownList limits the user to the listed types, so SelectedIndex is always a listed index
    // or -1 when nothing is selected.
    this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.cmbType.DropDownHeight = _cntrl.ppiFix(105);
    this.cmbType.TabIndex = 1;
    // Items must stay in DRAROVEL_FieldType order, because the selected index is cast straight to the
    // enum.
    this.cmbType.Items.Add(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_CMBTYPE_STRING);
    this.cmbType.Items.Add(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_CMBTYPE_NUMBER);
    this.cmbType.Items.Add(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_CMBTYPE_FLOAT);
    this.cmbType.Items.Add(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_CMBTYPE_BOOLEAN);
    this.cmbType.Items.Add(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_CMBTYPE_DATE);
    this.cmbType.SelectedIndexChanged += new System.EventHandler(doControlChange);

    this.edtWidth.Top = _cntrl.ppiFix(24);
    __Global.PlaceControl(RightToLeft, null, this.edtWidth, _cntrl.ppiFix(200), _cntrl.ppiFix(49));
    this.edtWidth.TabIndex = 2;
    this.edtWidth.TextChanged += new System.EventHandler(doControlChange);

    // The starting range here is replaced by updateLimits as soon as a type is applied.
    this.vvlWidth = new DRAROVEL_ValueValidatorEditHelper(this.edtWidth);
    this.vvlWidth.MinVal = 1.0;
    this.vvlWidth.MaxVal = 19.0;
    this.vvlWidth.Precision = 0;

    this.edtDecimal.Top = _cntrl.ppiFix(24);
    __Global.PlaceControl(RightToLeft, null, this.edtDecimal, _cntrl.ppiFix(248), _cntrl.ppiFix(49));
    this.edtDecimal.TabIndex = 3;
    this.edtDecimal.TextChanged += new System.EventHandler(doControlChange);

    // The starting range here is replaced by updateLimits for the selected type; for example, the
    // decimal minimum becomes 0.
    this.vvlDecimal = new DRAROVEL_ValueValidatorEditHelper(this.edtDecimal);
    this.vvlDecimal.MinVal = 1.0;
    this.vvlDecimal.MaxVal = 18.0;
    this.vvlDecimal.Precision = 0;

    // The text boxes drop auto-size and take the combo box's height so all four editors line up in
    // one row.
    this.edtName.AutoSize = false;
    this.edtName.Height = this.cmbType.Height;
    this.edtWidth.AutoSize = false;
    this.edtWidth.Height = this.cmbType.Height;
    this.edtDecimal.AutoSize = false;
    this.edtDecimal.Height = this.cmbType.Height;
    this.fieldInfo = new DRAROVEL_FieldInfo();
  }

  /// <summary>
  /// When the name changed, or always in add mode, the method searches the layer for a free name:
  /// the plain name first, then name_0, name_1 and so on. If AREA and AREA_0 already exist, the
  /// result is AREA_1. An unchanged name in modify or delete mode skips the search, since it would
  /// find the field being edited.
  /// </summary>
  protected internal override void btnOKClick(
      object _sender,
      System.EventArgs _e
      )
    {
      string name = LorlaRel.RTL.__Global.Trim(edtName.Text);
      int idx = 0;
      // sameName compares against the name loaded into the dialog, so it must be computed before
      // the next line overwrites NewName.
      bool sameName = (LorlaRel.RTL.__Global.CompareText(name, fieldInfo.NewName) == 0);
      fieldInfo.NewName = name;
      if (!sameName || mode == 0)
        {
        while (layer.FindField(fieldInfo.NewName) >= 0)
          {
          fieldInfo.NewName = LorlaRel.RTL.__Global.Format("%s_%d", new object[] { name, idx });
          idx++;
        }
      }

      fieldInfo.FieldType = (DRAROVEL_FieldType)cmbType.SelectedIndex;
      // Validator values are rounded to whole numbers before they are stored.
      fieldInfo.NewWidth = (int)LorlaRel.RTL.__Global.RoundS(vvlWidth.Value);
      fieldInfo.NewDecimal = (int)LorlaRel.RTL.__Global.RoundS(vvlDecimal.Value);
      base.btnOKClick(_sender, _e);
    }

    /// <summary>
    /// 	Shows dialog as Add new attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    /// <param name="_help">
    /// Additional event handle for help functionality
    /// </param>
    public DialogResult ShowAdd(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_HelpEvent _help
      )
    {
      helpEvent = _help;
      // The Help button is shown only when a help handler is passed.
      btnHelp.Visible = (helpEvent != null);
      mode = 0;
      DialogResult _result = default(DialogResult);
      // A null layer returns default(DialogResult), which is DialogResult.None, without showing
      // the dialog.
      if (_layer == null)
        {
        return _result;
        }
      layer = _layer;
      lblName.Enabled = true;
      edtName.Enabled = true;
      lblType.Enabled = true;
      cmbType.Enabled = true;
      // Add mode starts as a String field of width 64; NewDecimal is not set here, but
      // updateLimits forces the decimal to 0 for String.
      fieldInfo.NewName = LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_NEWFIELD;
      fieldInfo.FieldType = DRAROVEL_FieldType.String;
      fieldInfo.NewWidth = 64;
      updateControls();
      Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_ADD);
      _result = ShowDialog();
      return _result;
    }

    /// <summary>
    /// 	Shows dialog as Add new attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    public DialogResult ShowAdd(
      DRAROVEL_LayerVector _layer
      )
    {
			DialogResult _result = ShowAdd(_layer,(DRAROVEL_HelpEvent)null)      ;
      return _result;
    }

    /// <summary>
    /// 	Shows dialog as Change attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    /// <param name="_name">
    /// Attribute name.
    /// </param>
    /// <param name="_help">
    /// Additional event handle for help functionality
    /// </param>
    public DialogResult ShowModify(
      DRAROVEL_LayerVector _layer,
			string _name,
			DRAROVEL_HelpEvent _help
      )
    {
      helpEvent = _help;
      btnHelp.Visible = (helpEvent != null);
      mode = 1;
      DialogResult _result = default(DialogResult);
      if (_layer == null)
        {
        return _result;
        }
      layer = _layer;
      lblName.Enabled = true;
      edtName.Enabled = true;
      // The type is locked in modify mode, so only the name and, for String and Number, the width
      // and decimal can change.
      lblType.Enabled = false;
      cmbType.Enabled = false;
      // copyFieldInfo may throw for a file-format field, which happens before the dialog appears.
      copyFieldInfo(_layer, _name);
      updateControls();
      Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_MODIFY, new object[] { _name });
      _result = ShowDialog();
      return _result;
    }

    /// <summary>
    /// 	Shows dialog as Change attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    /// <param name="_name">
    /// Attribute name.
    /// </param>
    public DialogResult ShowModify(
      DRAROVEL_LayerVector _layer,
      string _name
      )
    {
			DialogResult _result = ShowModify(_layer,_name,(DRAROVEL_HelpEvent)null)      ;
      return _result;
    }

    /// <summary>
    /// 	Shows dialog as Remove attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    /// <param name="_name">
    /// Attribute name.
    /// </param>
    public DialogResult ShowDelete(
      DRAROVEL_LayerVector _layer,
			string _name,
			DRAROVEL_HelpEvent _help
      )
    {
      helpEvent = _help;
      btnHelp.Visible = (helpEvent != null);
      mode = 2;
			DialogResult _result = default (DialogResult);
      if (_layer == null)
      {
				return _result ;
			}
      layer = _layer;
      lblName.Enabled = false;
      // With the name disabled, updateLimits disables width and decimal too, so the dialog only
      // confirms removal of the loaded field.
      edtName.Enabled = false;
      lblType.Enabled = false;
      cmbType.Enabled = false;
      copyFieldInfo(_layer, _name);
      updateControls();
      Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_DELETE, new object[] { _name });
      _result = ShowDialog();
      return _result;
    }

    /// <summary>
    /// 	Shows dialog as Remove attribute (field) window.
    /// </summary>
    /// <param name="_layer">
    /// Layer.
    /// </param>
    /// <param name="_name">
    /// Attribute name.
    /// </param>
    public DialogResult ShowDelete(
      DRAROVEL_LayerVector _layer,
      string _name
      )
		{
			DialogResult _result = ShowDelete(_layer,_name,(DRAROVEL_HelpEvent)null)      ;
			return _result ;
		}

		// <summary>
		//	Get Meta Class object.
		// </summary>
		public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
		{
			// Returns the shared singleton built by the MetaClass static constructor.
			return MetaClass.Instance ;
		}

    /// <inheritdoc/>
    public  class MetaClass : DRAROVEL_ModalForm.MetaClass {

			protected internal MetaClass(
			  ) : base()
			{
			}

      public static readonly MetaClass Instance ;

      static MetaClass()
      {
        Instance = new DRAROVEL_ControlAttributesForm.MetaClass();
      }

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ControlAttributesForm);
			}

			public override object @new()
			{
				return new DRAROVEL_ControlAttributesForm() ;
			}

			public override object @new(
                bool _sizeable
                )
			{
				return new DRAROVEL_ControlAttributesForm(_sizeable) ;
			}

		}

    // <summary>
    //	Field information edited by the dialog.
    // </summary>
    public DRAROVEL_FieldInfo XField
      {
      // Returns the fieldInfo object itself, so callers see the values btnOKClick stored;
      // copyFieldInfo also writes through it.
      get { return fieldInfo; }
		}

	}
}
