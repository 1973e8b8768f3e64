/*
 * Builds and runs the 3D page of a layer legend form: a group box with radio buttons that choose
 * how the layer is treated (2D, DEM or 3D shapes), plus Z settings and, for vector layers only, M
 * settings. doCreate builds the controls, and Place lays them out and then calls initData.
 * initData loads the current values from the view3D object held by oMVC, and saveData writes the
 * controls back into that same object. view3D reports changes through doCallback, which saves,
 * refreshes the preview and shows or hides controls according to the callback code. The M controls
 * and the DEM radio button exist only when the layer kind allows them, so each access to them sits
 * behind an oMVC.IsVector or canBeDem check.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;


namespace Internal {

  /// <summary>
  /// Legend Page.
  /// </summary>
  internal class
    Legend3DTab
    : DRAROVEL_PvlPanelLegendFormCT
  {
    #region Fields

    /// <summary>
    /// Settings object edited by this page; it is assigned in initData from oMVC.View3D, so members
    /// that read it need initData to have run first.
    /// </summary>
    private
      LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_3D view3D ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox grpBox ;
    /// <summary>
    /// Group name shared by the radio buttons, so checking one of them unchecks the others.
    /// </summary>
    private
      string radioGroup ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbAs2D ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbAsDem ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rbAs3D ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblNormalizedZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblNormalizedM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbNormalizedZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbNormalizedM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblScaleZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblScaleM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtScaleZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtScaleM ;
    /// <summary>
    /// Validators made for the scale edits by DRAROVEL_PvlEditHelper.zz; values are read and
    /// written through them as percentages, not through the edits directly.
    /// </summary>
    private
      LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlScaleZ ;
    private
      LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlScaleM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblFalseZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblFalseM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbFalseZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbFalseM ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblAdjustZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblAdjustBasement ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbAdjustZ ;
    private
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbAdjustBasement ;
    /// <summary>
    /// True for vector or grid layers; when false, rbAsDem is never created and stays null.
    /// </summary>
    private
      bool canBeDem ;
    #endregion // fields


    #region Private routines

    /// <inheritdoc/>
    protected internal  override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
                                )
          {
      // The base class runs first so that oMVC and Context are available to the code below.
      base.doCreate(_context);
      // Taken once here and reused by Place, saveData and initData, so the set of controls built
      // below matches the set those methods touch.
      canBeDem = oMVC.IsVector || oMVC.IsGrid;

      // Every other control is created in the group box's context rather than the page's, which
      // makes it a child of the group box.
      grpBox = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox(this.Context);
      radioGroup = "3D";
      rbAs2D = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(grpBox.Context);
      // rbAsDem joins the radio group through its Group, set in initData like the other two
      // buttons.
      if (canBeDem) rbAsDem = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(grpBox.Context);
      rbAs3D = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(grpBox.Context);
      lblNormalizedZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
      cmbNormalizedZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(grpBox.Context);
      // The M column (normalization, scale, false value and basement adjustment) is built only for
      // vector layers; for other layers these fields stay null.
      if (oMVC.IsVector) {
        lblNormalizedM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
        cmbNormalizedM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(grpBox.Context);
        lblScaleM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
        edtScaleM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(grpBox.Context);
        // The validator is bound to its edit, so it must be created after the edit exists.
        vvlScaleM = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtScaleM);

        lblFalseM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
        cmbFalseM = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(grpBox.Context);

        lblAdjustBasement = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
        cmbAdjustBasement = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(grpBox.Context);
      }
      lblScaleZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
      edtScaleZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(grpBox.Context);
      vvlScaleZ = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEditHelper.zz(edtScaleZ);

      lblFalseZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
      cmbFalseZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(grpBox.Context);

      lblAdjustZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(grpBox.Context);
      cmbAdjustZ = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(grpBox.Context);
    }

    /// <inheritdoc/>
    public override void Place(int _width,
                     int _height,
                     LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _parent,
                     int _extraWidth,
                     LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _sibling,
                     int _extraHeight
                    )
          {
      // The page is placed first, because the group box below is sized from the page context's
      // margins.
      base.Place(_width,
                 _height,
                 _parent,
                 _extraWidth,
                 _sibling,
                 _extraHeight
                );
      // The 200 is only a starting height; the real height is set once the last row has been
      // placed.
      grpBox.Place(_width - Context.HMargin, 200, null, 0, null, Context.VMargin);

      // From here on, positions use the group box's own margins and spacing.
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext cfg = grpBox.Context ;
      rbAs2D.Place(
        grpBox.Width - 2 * cfg.VMargin,
        0,
        null,
        cfg.HMargin,
        null,
        cfg.VMargin
      );
      // rbAs3D is stacked under rbAsDem when that button exists, and otherwise directly under
      // rbAs2D, so no gap is left for a missing DEM button.
      if (canBeDem) {
        rbAsDem.Place(
          rbAs2D.Width,
          0,
          null,
          cfg.HMargin,
          rbAs2D,
          cfg.VSpace
        );
        rbAs3D.Place(
          rbAs2D.Width,
          0,
          null,
          cfg.HMargin,
          rbAsDem,
          cfg.VSpace
        );
      }
      else {
        rbAs3D.Place(
          rbAs2D.Width,
          0,
          null,
          cfg.HMargin,
          rbAs2D,
          cfg.VSpace
        );
      }

      // The horizontal offset that M-column controls use relative to the Z control in the same
      // row.
      int secondColumnOffset = iWidthThird2 - 2 * cfg.HMargin ;
      // The Z column starts below the radio buttons, with each label placed over its control and
      // each label below the previous row's control.
      lblNormalizedZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        rbAs3D,
        cfg.VMargin
      );
      cmbNormalizedZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        lblNormalizedZ,
        cfg.VSpace
      );
      if (oMVC.IsVector) {
        // Each M control passes the Z control of its row as the parent argument, with
        // secondColumnOffset as the extra width, and passes the M control above it as the sibling,
        // so the two columns stay in step row by row.
        lblNormalizedM.Place(
          iWidthThird3,
          0,
          lblNormalizedZ,
          secondColumnOffset,
          rbAs3D,
          cfg.VMargin
        );
        cmbNormalizedM.Place(
          iWidthThird3,
          0,
          lblNormalizedZ,
          secondColumnOffset,
          lblNormalizedM,
          cfg.VSpace
        );
      }

      // The scale row goes below the normalization combo; a new row added in between must be
      // chained as the sibling of the next row down.
      lblScaleZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        cmbNormalizedZ,
        cfg.VSpace
      );
      edtScaleZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        lblScaleZ,
        cfg.VSpace
      );
      // The M scale label is chained under cmbNormalizedM, not under lblNormalizedM, so it sits
      // below the whole previous M row.
      if (oMVC.IsVector) {
        lblScaleM.Place(
          iWidthThird3,
          0,
          lblScaleZ,
          secondColumnOffset,
          cmbNormalizedM,
          cfg.VSpace
        );
        edtScaleM.Place(
          iWidthThird3,
          0,
          edtScaleZ,
          secondColumnOffset,
          lblScaleM,
          cfg.VSpace
        );
      }

      // The false-value row follows the scale edit in each column.
      lblFalseZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        edtScaleZ,
        cfg.VSpace
      );
      cmbFalseZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        lblFalseZ,
        cfg.VSpace
      );
      if (oMVC.IsVector) {
        lblFalseM.Place(
          iWidthThird3,
          0,
          lblFalseZ,
          secondColumnOffset,
          edtScaleM,
          cfg.VSpace
        );
        cmbFalseM.Place(
          iWidthThird3,
          0,
          cmbFalseZ,
          secondColumnOffset,
          lblFalseM,
          cfg.VSpace
        );
      }

      // The adjust row is the last Z row, and the group box height below is measured from it.
      lblAdjustZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        cmbFalseZ,
        cfg.VSpace
      );
      cmbAdjustZ.Place(
        iWidthThird1,
        0,
        null,
        2 * cfg.HMargin,
        lblAdjustZ,
        cfg.VSpace
      );
      // The basement adjustment is the only M-column setting that has no Z twin; it shares its row
      // with the Z adjustment.
      if (oMVC.IsVector) {
        lblAdjustBasement.Place(
          iWidthThird3,
          0,
          lblAdjustZ,
          secondColumnOffset,
          cmbFalseM,
          cfg.VSpace
        );
        cmbAdjustBasement.Place(
          iWidthThird3,
          0,
          cmbAdjustZ,
          secondColumnOffset,
          lblAdjustBasement,
          cfg.VSpace
        );
      }

      // The height comes from the bottom of cmbAdjustZ, so moving another row below it requires
      // changing this line. For example, a combo with Top 180, Height 22 and VMargin 8 gives a
      // height of 210.
      grpBox.Height = cmbAdjustZ.Top + cmbAdjustZ.Height + cfg.VMargin ;

      // The page grows to enclose the group box plus one bottom margin of the page context.
      this.Height = grpBox.Top +
                    grpBox.Height +
                    this.Context.VMargin ;

      // Values are loaded only after layout, so every call to Place also refreshes the controls
      // from view3D.
      initData();
    }

    /// <inheritdoc/>
    protected internal  override void saveData()
          {
      // The base class saves its own data first; when the MVC has no sections, nothing on this
      // page is written back.
      base.saveData();
      if (oMVC.SectionCount == 0) return;

      // When no radio button is checked, TreatLayerAs keeps its previous value.
      if (rbAs2D.Checked) {
        view3D.TreatLayerAs = LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Off;
      }
      else if (canBeDem && rbAsDem.Checked) {
        view3D.TreatLayerAs = LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Dem;
      }
      else if (rbAs3D.Checked) {
        view3D.TreatLayerAs = LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Shapes;
      }

      // The cast relies on the combo's item order (Off, Max, Range from initData) matching the
      // numeric values of the normalization enum.
      view3D.NormalizedZ = (LorlaRel.RENNORIX.DRAROVEL_3DNormalizationType)(cmbNormalizedZ.ItemIndex);
      // The edit holds a percentage, so 150 becomes a scale of 1.5; the validator range of -999 to
      // 999 limits the scale to -9.99 to 9.99.
      view3D.ScaleZ = vvlScaleZ.Value / 100.0;
      view3D.FalseZ = cmbFalseZ.Value;

      // For non-vector layers, saving stops here, so the M settings and both adjustment combos are
      // not written.
      if (!oMVC.IsVector) return;

      view3D.NormalizedM = (LorlaRel.RENNORIX.DRAROVEL_3DNormalizationType)(cmbNormalizedM.ItemIndex);
      view3D.ScaleM = vvlScaleM.Value / 100.0;
      view3D.FalseM = cmbFalseM.Value;

      // Index 0, 1 or 2 maps to AboveZero, AboveDem or OnDem, in the order the items are added in
      // initData; any other index, such as -1, leaves AdjustZ unchanged.
      switch (cmbAdjustZ.ItemIndex) {
        case 0 : view3D.AdjustZ = LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveZero ; break;
        case 1 : view3D.AdjustZ = LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveDem  ; break;
        case 2 : view3D.AdjustZ = LorlaRel.RENNORIX.DRAROVEL_3DGroundType.OnDem     ; break;
        default:  break ;
      } ;

      // Index 0 maps to Off and index 1 to Lowest; any other index leaves AdjustBasement as it
      // was.
      switch (cmbAdjustBasement.ItemIndex) {
        case 0 : view3D.AdjustBasement = LorlaRel.RENNORIX.DRAROVEL_3DBasementType.Off   ; break;
        case 1 : view3D.AdjustBasement = LorlaRel.RENNORIX.DRAROVEL_3DBasementType.Lowest; break;
        default:  break ;
      } ;
    }

    /// <inheritdoc/>
    protected internal  override void initData()
          {
      base.initData();
      // Updates stay locked until the finally block, which runs on the early return for non-vector
      // layers as well. doCallback saves and refreshes the preview only while blockedUpdates() is
      // false.
      lockUpdates();

      try {
        // The section and the 3D settings object are fetched again on each load, so the page
        // follows whatever oMVC currently exposes.
        oSection = oMVC.Section;
        view3D = oMVC.View3D ;

        grpBox.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_3D);
        // From here on, changes in view3D are reported to this page through doCallback.
        view3D.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(doCallback);

        rbAs2D.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_2D);
        rbAs2D.Group   = radioGroup;
        rbAs2D.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAs2DClick);

        if (canBeDem) {
          rbAsDem.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_DEM);
          rbAsDem.Group   = radioGroup;
          rbAsDem.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAsDemClick);
        }

        rbAs3D.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_3DSHAPES);
        rbAs3D.Group   = radioGroup;
        rbAs3D.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAs3DClick);

        lblNormalizedZ.Caption = LorlaRel.RENNORIX.__Global._rsrc(
          LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_LBL
        );
        // The items and the default index set here are overwritten further down by the values read
        // from view3D.
        cmbNormalizedZ.BeginUpdate();
        cmbNormalizedZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_OFF
          )
        );
        cmbNormalizedZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_MAX
          )
        );
        cmbNormalizedZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_RANGE
          )
        );
        cmbNormalizedZ.ItemIndex = 0;
        cmbNormalizedZ.EndUpdate();

        lblScaleZ.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_Z);
        // The range is in percent and matches the division by 100 in saveData.
        vvlScaleZ.MinValue = -999 ;
        vvlScaleZ.MaxValue = 999;

        lblFalseZ.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_FALSE_Z);
        // The false-value combo gets the layer's field names only when the MVC provides them; the
        // real-world units are filled in either way.
        if (oMVC.FieldNames != null) {
          cmbFalseZ.Fields.Assign(oMVC.FieldNames);
        }
        cmbFalseZ.FillRealWorldUnits(oMVC.IsVector);

        lblAdjustZ.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ADJUST_Z);
        cmbAdjustZ.BeginUpdate();
        cmbAdjustZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_RELATIVE_0
          )
        );
        cmbAdjustZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_RELATIVE_DEM
          )
        );
        cmbAdjustZ.ItemsAdd(
          LorlaRel.RENNORIX.__Global._rsrcna(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_EQUAL_DEM
          )
        );
        // Index 2 is the default, equal to DEM; vector layers then replace it with the stored
        // AdjustZ.
        cmbAdjustZ.ItemIndex = 2;
        cmbAdjustZ.EndUpdate();

        // The M column is filled only for vector layers, the only case in which doCreate built
        // those controls.
        if (oMVC.IsVector) {
          lblNormalizedM.Caption = LorlaRel.RENNORIX.__Global._rsrc(
            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_LBL
          );
          cmbNormalizedM.BeginUpdate();
          cmbNormalizedM.ItemsAdd(
            LorlaRel.RENNORIX.__Global._rsrcna(
              LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_OFF
            )
          );
          cmbNormalizedM.ItemsAdd(
            LorlaRel.RENNORIX.__Global._rsrcna(
              LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_MAX
            )
          );
          cmbNormalizedM.ItemsAdd(
            LorlaRel.RENNORIX.__Global._rsrcna(
              LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_RANGE
            )
          );
          cmbNormalizedM.ItemIndex = 0;
          cmbNormalizedM.EndUpdate();

          lblScaleM.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_M);
          vvlScaleM.MinValue = -999;
          vvlScaleM.MaxValue = 999;

          lblFalseM.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_FALSE_M);
          if (oMVC.FieldNames != null) {
            cmbFalseM.Fields.Assign(oMVC.FieldNames);
          }
          cmbFalseM.FillRealWorldUnits(oMVC.IsVector);

          lblAdjustBasement.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ADJUST_BASEMENT);
          cmbAdjustBasement.BeginUpdate();
          cmbAdjustBasement.ItemsAdd(
            LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF)
          );
          cmbAdjustBasement.ItemsAdd(
            LorlaRel.RENNORIX.__Global._rsrcna(
              LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LOWEST
            )
          );
          cmbAdjustBasement.ItemIndex = 0;
          cmbAdjustBasement.EndUpdate();
        }

        // Each case checks the matching button and also calls the matching view3D method, so the
        // view applies the mode as if the user had clicked. A stored Dem value on a layer that
        // cannot be DEM checks no button and calls nothing.
        switch (view3D.TreatLayerAs) {
          case LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Off :
            rbAs2D.Checked = true;
            view3D.DoAs2DClick();
            break;
          case LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Dem :
            if (canBeDem) {
              rbAsDem.Checked = true;
              view3D.DoAsDEMClick();
            }
            break;
          case LorlaRel.RENNORIX.DRAROVEL_3DLayerType.Shapes :
            rbAs3D.Checked = true;
            view3D.DoAs3DClick();
            break ;
          default:  break ;
        } ;

        cmbNormalizedZ.BeginUpdate();
        // This reverses the cast in saveData, using the same item order.
        cmbNormalizedZ.ItemIndex = (int)view3D.NormalizedZ ;
        cmbNormalizedZ.EndUpdate();
        // The reverse of the division in saveData: a stored scale of 1.5 shows as 150.
        vvlScaleZ.Value = 100.0f * view3D.ScaleZ ;
        cmbFalseZ.Value = view3D.FalseZ ;

        // Non-vector layers have no M controls, so loading ends here, and the stored AdjustZ is
        // not shown in cmbAdjustZ.
        if (!oMVC.IsVector) return;

        cmbNormalizedM.BeginUpdate();
        cmbNormalizedM.ItemIndex = (int)view3D.NormalizedM ;
        cmbNormalizedM.EndUpdate();
        vvlScaleM.Value = 100.0f * view3D.ScaleM ;
        cmbFalseM.Value = view3D.FalseM ;

        cmbAdjustZ.BeginUpdate();
        // Maps the stored ground type onto the item order from above; any other value keeps the
        // previous index.
        switch (view3D.AdjustZ) {
          case LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveZero:
            cmbAdjustZ.ItemIndex = 0;
            break;
          case LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveDem:
            cmbAdjustZ.ItemIndex = 1;
            break;
          case LorlaRel.RENNORIX.DRAROVEL_3DGroundType.OnDem:
            cmbAdjustZ.ItemIndex = 2;
            break;
          default:
            break;
        };
        cmbAdjustZ.EndUpdate();

        cmbAdjustBasement.BeginUpdate();
        // Off maps to 0 and Lowest to 1; any other value keeps the default index 0.
        switch (view3D.AdjustBasement) {
          case LorlaRel.RENNORIX.DRAROVEL_3DBasementType.Off   :
            cmbAdjustBasement.ItemIndex = 0;
            break;
          case LorlaRel.RENNORIX.DRAROVEL_3DBasementType.Lowest:
            cmbAdjustBasement.ItemIndex = 1;
            break;
          default:
            break;
        } ;
        cmbAdjustBasement.EndUpdate();

      }
      finally {
        // Releases the lock taken above, even when loading throws or returns early.
        unlockUpdates() ;
      }
    }

    #endregion // private routines


    #region Properties

    /// <inheritdoc/>
    protected internal  override bool fget_HasPreview() {
      // Delegates to view3D, which is assigned only in initData.
      bool result = view3D.HasPreview;
      return result;
    }



    #endregion // properties


    #region Events


    /// <summary>
    /// Raised by view3D. Unless updates are blocked, the current controls are saved into view3D and
    /// the preview is refreshed before any visibility change. Code 1 shows DEM mode, 2 model mode
    /// and 3 full mode; any other code only saves.
    /// </summary>
    internal void doCallback( Object _sender, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs _args )
    {
      if (!blockedUpdates()) {
        saveData();
        UpdatePreview();
      }
      switch (_args.Code) {
        case 1: showDemMode(); break;
        case 2: showModelMode(); break;
        case 3: showFullMode(); break;
        default:
          break ;
      };
    }

    /// <summary>
    /// The radio handlers only forward the click to view3D; the settings are written back later
    /// through saveData.
    /// </summary>
    internal void doAs2DClick(
      Object _sender
    ) {view3D.DoAs2DClick();}

    internal void doAsDemClick(
      Object _sender
    ) {view3D.DoAsDEMClick();}

    internal void doAs3DClick(
      Object _sender
    ) {view3D.DoAs3DClick();}

    #endregion // Events

    #region Meta class

    /// <summary>
    /// Only passes its arguments to the base class; the controls are built later in doCreate.
    /// </summary>
    public Legend3DTab(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form) : base(_context, _mvc, _form) {}

    /// <inheritdoc/>
    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.MetaClass GetMetaClass()
    {
      // Returns the shared singleton rather than a new meta object on each call.
      return Legend3DTab.MetaClass.Instance;
    } //GetMetaClass

    public class
      MetaClass
      : DRAROVEL_PvlPanelLegendFormCT.MetaClass
    {
      /// <summary>
      /// The single instance; new hides the base MetaClass's Instance, so code going through
      /// Legend3DTab.MetaClass gets this type.
      /// </summary>
      public static readonly new Legend3DTab.MetaClass Instance = new Legend3DTab.MetaClass();

      protected internal MetaClass() {}

      /// <inheritdoc/>
      public override System.Type ActualType() { return typeof(Legend3DTab); }

      /// <summary>
      /// Factory that makes a Legend3DTab with the same three arguments as the public constructor.
      /// </summary>
      public object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form) { return new Legend3DTab(_context, _mvc, _form); }
    };


    #endregion // Meta class

    #region Visibility

    /// <summary>
    /// Hides every Z and M setting and leaves only the radio buttons. The IsVector check stops
    /// before the M controls, which are null for other layers.
    /// </summary>
    internal void showDemMode()
    {
      lblNormalizedZ.Visible = false;
      cmbNormalizedZ.Visible = false;
      lblScaleZ.Visible = false;
      edtScaleZ.Visible = false;
      lblFalseZ.Visible = false;
      cmbFalseZ.Visible = false ;
      lblAdjustZ.Visible = false;
      cmbAdjustZ.Visible = false ;
      if (!oMVC.IsVector) return ;
      lblNormalizedM.Visible = false;
      cmbNormalizedM.Visible = false;
      lblScaleM.Visible = false ;
      edtScaleM.Visible = false ;
      lblFalseM.Visible = false ;
      cmbFalseM.Visible = false;
      lblAdjustBasement.Visible = false ;
      cmbAdjustBasement.Visible = false ;
    }

    /// <summary>
    /// Shows the Z normalization, scale and false-value rows. For vector layers it hides the M
    /// column and both adjustment rows; for other layers it returns first, so the adjust-Z row
    /// keeps its current visibility.
    /// </summary>
    internal void showModelMode()
    {
      lblNormalizedZ.Visible = true;
      cmbNormalizedZ.Visible = true;
      lblScaleZ.Visible = true;
      edtScaleZ.Visible = true;
      lblFalseZ.Visible = true;
      cmbFalseZ.Visible = true ;
      if (!oMVC.IsVector) return ;
      lblNormalizedM.Visible = false;
      cmbNormalizedM.Visible = false;
      lblScaleM.Visible = false ;
      edtScaleM.Visible = false ;
      lblFalseM.Visible = false ;
      cmbFalseM.Visible = false;
      lblAdjustZ.Visible = false ;
      lblAdjustBasement.Visible = false ;
      cmbAdjustZ.Visible = false ;
      cmbAdjustBasement.Visible = false ;
    }

    /// <summary>
    /// Shows every setting; the M column and the basement row are shown only when the layer is
    /// vector, since otherwise they were never created.
    /// </summary>
    internal void showFullMode()
    {
      lblNormalizedZ.Visible = true;
      cmbNormalizedZ.Visible = true;
      lblScaleZ.Visible = true;
      edtScaleZ.Visible = true;
      lblFalseZ.Visible = true;
      cmbFalseZ.Visible = true ;
      lblAdjustZ.Visible = true ;
      cmbAdjustZ.Visible = true ;
      if (!oMVC.IsVector) return ;
      lblNormalizedM.Visible = true;
      cmbNormalizedM.Visible = true;
      lblScaleM.Visible = true ;
      edtScaleM.Visible = true ;
      lblFalseM.Visible = true ;
      cmbFalseM.Visible = true;
      lblAdjustBasement.Visible = true ;
      cmbAdjustBasement.Visible = true ;
    }

    #endregion // Visibility
  } //end class Legend3DTab

} // end namespace
