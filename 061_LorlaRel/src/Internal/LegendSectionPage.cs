/*
 * Shows and edits one legend section's visibility and its minimum and maximum display range, which
 * can be entered either as scale ratios or as level numbers. doCreate builds the controls inside
 * one group box, Place lays them out and then calls initData, which copies oSection's values into
 * the controls and wires every handler. User actions are forwarded to oSection's Do* methods, and
 * oSection reports back through doCallback, which rewrites the combo text and enables or disables
 * the clear buttons. oSection.UseLevels is the shared switch that decides which combo pair is
 * visible and which pair saveData writes back.
 */
using System;

namespace Internal
{
	#region Internal
	internal class LegendSectionPage : DRAROVEL_PvlPanelLegendFormCT
	{
	    /// <summary>
	    /// Every control below is a child of grpSection. Each row has a scale combo and a level
	    /// combo in the same slot, and only one of the pair is visible at a time.
	    /// </summary>
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox grpSection;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkVisible;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnChangeMode;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMinScale;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMaxScale;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnMinCurrent;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnMinRound;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton btnMinClear;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbMinScale;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbMinLevel;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnMaxCurrent;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnMaxRound;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton btnMaxClear;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbMaxScale;
	    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbMaxLevel;
	
	    protected internal override void doCreate(
	            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
	        ) {
	      LegendSectionPage self = this;
	
	      // The base page must be created first, because self.Context comes from it.
	      base.doCreate( _context );
	      // The group box has to exist before the other controls, since they are all created on
	      // grpSection.Context and so live inside the group.
	      grpSection = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox( self.Context );
	      chkVisible = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox( grpSection.Context );
	      btnChangeMode = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton( grpSection.Context );
	      lblMinScale = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel( grpSection.Context );
	      cmbMinScale = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit( grpSection.Context );
	      cmbMinLevel = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit( grpSection.Context );
	      btnMinCurrent = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton( grpSection.Context );
	      btnMinRound = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton( grpSection.Context );
	      btnMinClear = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton( grpSection.Context );
	      lblMaxScale = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel( grpSection.Context );
	      cmbMaxScale = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit( grpSection.Context );
	      cmbMaxLevel = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit( grpSection.Context );
	      btnMaxCurrent = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton( grpSection.Context );
	      btnMaxRound = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton( grpSection.Context );
	      btnMaxClear = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton( grpSection.Context );
	    }
	
	    // Initialize dialog and map to form
	    public  override void Place(
	      int _width, int _height, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _xSibling, int _xDistance, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _ySibling, int _yDistance
	    ) {
			// self is only an alias for this, used to reach the page's own Context.
			LegendSectionPage self = this;

	      base.Place(_width,_height,_xSibling,_xDistance,_ySibling,_yDistance);
	
	      // The group is first placed 200 units tall. Its real height is set at the end of this
	      // method, once the last row has been placed.
	      grpSection.Place(
	        _width-self.Context.HMargin,
	        200,
	        null, 0,
	        null, self.Context.VMargin);
	      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext ctx = grpSection.Context;
	
	      // The checkbox takes a third of the group width. For example, a width of 300 gives 100,
	      // and the labels and combos below reuse that width.
	      chkVisible.Place(
	        (int)(LorlaRel.RTL.__Global.RoundS( grpSection.Width/ 3d )),
	        0,
	        null, ctx.HMargin, null, ctx.VMargin);
	      // The mode button sits under the checkbox at the left margin. Every later row is chained
	      // under the control before it, so these calls must keep their order.
	      btnChangeMode.Place(chkVisible.Width, 0, null, ctx.HMargin, chkVisible, ctx.VSpace);
	      // The row height is read from the scale combo's current height. The buttons use it, and
	      // the clear buttons use it for both sides, which makes them square.
	      int rowHeight = cmbMinScale.Height;

	      lblMinScale.Place(chkVisible.Width, 0, null, ctx.HMargin, btnChangeMode, ctx.VSpace);

	      // The scale and level combos get the same position and size, so switching mode only
	      // swaps which one is visible.
	      cmbMinScale.Place(lblMinScale.Width, rowHeight, null, ctx.HMargin, lblMinScale, ctx.VSpace);
	      cmbMinLevel.Place(lblMinScale.Width, rowHeight, null, ctx.HMargin, lblMinScale, ctx.VSpace);

	      // The "current" button is the combo width divided by 1.5. For example, a combo 100 wide
	      // gives a button of about 67, and the "round" button copies that width.
	      btnMinCurrent.Place(
	        (int)(LorlaRel.RTL.__Global.RoundS( cmbMinScale.Width/ 1.5d )),
	        rowHeight, cmbMinScale, ctx.HSpace, lblMinScale, ctx.VSpace);
	      btnMinRound.Place(btnMinCurrent.Width, rowHeight, btnMinCurrent, ctx.HSpace, lblMinScale, ctx.VSpace);
	      btnMinClear.Place(rowHeight, rowHeight, btnMinRound, ctx.HSpace, lblMinScale, ctx.VSpace);

	      // The maximum row is placed under cmbMinScale, not under the buttons. The buttons share
	      // the combo's vertical anchor lblMinScale, so they sit on the same row.
	      lblMaxScale.Place(lblMinScale.Width, 0, null, ctx.HMargin, cmbMinScale, ctx.VSpace);
	      cmbMaxScale.Place(lblMaxScale.Width, rowHeight, null, ctx.HMargin, lblMaxScale, ctx.VSpace);
	      cmbMaxLevel.Place(lblMaxScale.Width, rowHeight, null, ctx.HMargin, lblMaxScale, ctx.VSpace);

	      // The maximum buttons reuse btnMinCurrent's width, so both rows line up column by
	      // column.
	      btnMaxCurrent.Place(btnMinCurrent.Width, rowHeight, cmbMaxScale, ctx.HSpace, lblMaxScale, ctx.VSpace);
	      btnMaxRound.Place(btnMaxCurrent.Width, rowHeight, btnMaxCurrent, ctx.HSpace, lblMaxScale, ctx.VSpace);
	      btnMaxClear.Place(rowHeight, rowHeight, btnMaxRound, ctx.HSpace, lblMaxScale, ctx.VSpace);

	      // The combos are snapped to the Top and Height of the buttons they share a row with, so
	      // every control in a row is aligned. This must run after the buttons are placed.
	      cmbMinScale.Height = btnMinCurrent.Height;
	      cmbMaxScale.Height = btnMaxCurrent.Height;
	      cmbMinScale.Top = btnMinCurrent.Top;
	      cmbMaxScale.Top = btnMaxCurrent.Top;
	      cmbMinLevel.Height = btnMinCurrent.Height;
	      cmbMaxLevel.Height = btnMaxCurrent.Height;
	      cmbMinLevel.Top = btnMinCurrent.Top;
	      cmbMaxLevel.Top = btnMaxCurrent.Top;

	      // initData runs here, after layout, so it fills controls that already have their
	      // position and size.
	      initData();

	      // The group now grows or shrinks to end one VMargin below the last maximum button. The
	      // form's current panel is then sized to hold the group plus a margin.
	      grpSection.Height = btnMaxClear.Top +btnMaxClear.Height +ctx.VMargin;
	      oForm.currentPanel.Height = grpSection.Top +grpSection.Height +self.Context.VMargin;
	    }

	    // Save all control parameters to the class parameters
	    protected internal override void saveData() {
	      // This returns before touching oSection when the MVC holds no sections, so no section
	      // values are written.
	      base.saveData();

	      if( oMVC.SectionCount==0 ) return;

	      // section visibility
	      oSection.Visible = chkVisible.Checked;

	      // section scale range
	      if( oSection.UseLevels ) {
	        // Only the pair for the active mode is parsed; the hidden pair's text is ignored. If
	        // the level text does not parse, the minimum falls back to 1 and the maximum to 30.
	        try {
	          oSection.MinLevel = LorlaRel.RTL.__Global.DotStrToFloat( cmbMinLevel.Text );
	        }
	        catch( Exception ) {
	          oSection.MinLevel = 1;
	        }
	        try {
	          oSection.MaxLevel = LorlaRel.RTL.__Global.DotStrToFloat( cmbMaxLevel.Text );
	        }
	        catch( Exception ) {
	          oSection.MaxLevel = 30;
	        }
	      }
	      else {
	        // Scale text is parsed by prepareScale. On any exception the minimum becomes 0 and the
	        // maximum 1.7e+308, a value near the largest double.
	        try {
	          oSection.MinScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMinScale.Text, 0 );
	        }
	        catch( Exception ) {
	          oSection.MinScale = 0;
	        }
	        try {
	          // The same upper bound is also passed as prepareScale's second argument, so both the
	          // parse call and the fallback use it.
	          oSection.MaxScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMaxScale.Text, 1.7e+308 );
	        }
	        catch( Exception ) {
	          oSection.MaxScale = 1.7e+308;
	        }
	      }
	    }

	    // Initialize all control parameters to the class parameters
	    protected internal override void initData() {
	      LegendSectionPage self = this;

	      base.initData();

	      // Updates stay locked while many controls are changed at once. The try/finally makes
	      // sure unlockUpdates runs even if a step throws.
	      self.lockUpdates();
	      try {
	        // fill GUI data
	        oSection.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent( doCallback );

	        // set caption of all controls
	        grpSection.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION);
	        chkVisible.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VISIBLE);
	        // This caption is only a default. The mode branch below sets the final caption from
	        // UseLevels.
	        btnChangeMode.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHANGE_LEVEL);
	        lblMinScale.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINSCALE);
	        btnMinCurrent.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_CURRENT);
	        btnMinRound.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_ROUND);
	        lblMaxScale.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXSCALE);
	        btnMaxCurrent.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_CURRENT);
	        btnMaxRound.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_ROUND);

	        // set OnClick event for all controls
	        btnChangeMode.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doChangeModeClick );
	        btnMinCurrent.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMinCurrentClick );
	        btnMinRound.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMinRoundClick );
	        btnMaxCurrent.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMaxCurrentClick );
	        btnMaxRound.OnClick =  new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMaxRoundClick );

			// set do click event for all controls
	        chkVisible.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doVisibleClick );

	        // set scales values for comboboxex
	        cmbMinScale.BeginUpdate();
			cmbMinScale.ItemsAdd( "1:500");
			cmbMinScale.ItemsAdd( "1:1000");
			cmbMinScale.ItemsAdd( "1:2500");
			cmbMinScale.ItemsAdd( "1:5000");
			cmbMinScale.ItemsAdd( "1:10 000");
			cmbMinScale.ItemsAdd( "1:12 000");
			cmbMinScale.ItemsAdd( "1:25 000");
			cmbMinScale.ItemsAdd( "1:50 000");
			cmbMinScale.ItemsAdd( "1:100 000");
			cmbMinScale.ItemsAdd( "1:250 000");
			cmbMinScale.ItemsAdd( "1:500 000");
			cmbMinScale.ItemsAdd( "1:1 000 000");
			cmbMinScale.ItemsAdd( "1:2 000 000");
			cmbMinScale.ItemsAdd( "1:5 000 000");
			cmbMinScale.ItemsAdd( "1:10 000 000");
			cmbMinScale.ItemsAdd( "1:25 000 000");
			cmbMinScale.ItemsAdd( "1:50 000 000");
			cmbMinScale.ItemsAdd( "1:100 000 000");
			cmbMinScale.EndUpdate();

	        // The scale combo and the level combo of a row share one change handler, so editing
	        // either one calls DoMinScaleChange.
	        cmbMinScale.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMinChange );

	        cmbMinLevel.BeginUpdate();
			// The level lists hold the whole numbers 0 through 22, which is 23 entries.
			for( int i = 0; i <= 22 ; i++) {
				cmbMinLevel.ItemsAdd( LorlaRel.RTL.__Global.IntToStr( i ) );
			}
			cmbMinLevel.EndUpdate();
			cmbMinScale.EndUpdate();
			cmbMinLevel.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMinChange );

			cmbMaxScale.BeginUpdate();
			cmbMaxScale.ItemsAdd( "1:500");
			cmbMaxScale.ItemsAdd( "1:1000");
			cmbMaxScale.ItemsAdd( "1:2500");
			cmbMaxScale.ItemsAdd( "1:5000");
			cmbMaxScale.ItemsAdd( "1:10 000");
			cmbMaxScale.ItemsAdd( "1:12 000");
			cmbMaxScale.ItemsAdd( "1:25 000");
			cmbMaxScale.ItemsAdd( "1:50 000");
			cmbMaxScale.ItemsAdd( "1:100 000");
			cmbMaxScale.ItemsAdd( "1:250 000");
			cmbMaxScale.ItemsAdd( "1:500 000");
			cmbMaxScale.ItemsAdd( "1:1 000 000");
			cmbMaxScale.ItemsAdd( "1:2 000 000");
			cmbMaxScale.ItemsAdd( "1:5 000 000");
			cmbMaxScale.ItemsAdd( "1:10 000 000");
			cmbMaxScale.ItemsAdd( "1:25 000 000");
			cmbMaxScale.ItemsAdd( "1:50 000 000");
			cmbMaxScale.ItemsAdd( "1:100 000 000");
			cmbMaxScale.EndUpdate();

	        cmbMaxScale.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMaxChange );

	        cmbMaxLevel.BeginUpdate();
    		for( int i = 0; i <= 22 ; i++) {
	        	cmbMaxLevel.ItemsAdd( LorlaRel.RTL.__Global.IntToStr( i ) );
    		}
	        cmbMaxLevel.EndUpdate();
	        cmbMaxLevel.EndUpdate();
	        cmbMaxLevel.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMaxChange );

	        // Both clear buttons take their icon from the form's shared icon list at the same
	        // index.
	        btnMinClear.IconsList = oForm.iiIcons;
			btnMinClear.IconIndex = 2;
	        btnMinClear.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMinClearClick );

	        btnMaxClear.IconsList = oForm.iiIcons;
			btnMaxClear.IconIndex = 2;
	        btnMaxClear.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doMaxClearClick );

	        // set default values to all controls
	        chkVisible.Checked = oSection.Visible;

	        // The visible combo pair, the label captions and the mode button caption are all
	        // chosen from UseLevels. The mode button's caption names the other mode, the one a
	        // click will switch to.
	        if( oSection.UseLevels ) {
	          btnChangeMode.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHANGE_SCALE );

	          // Levels are written with DotFloatToStr, the counterpart of the DotStrToFloat used
	          // in saveData.
	          cmbMinLevel.Text = LorlaRel.RTL.__Global.DotFloatToStr( oSection.MinLevel );
	          cmbMaxLevel.Text = LorlaRel.RTL.__Global.DotFloatToStr( oSection.MaxLevel );

	          cmbMinScale.Visible = false;
	          cmbMaxScale.Visible = false;
	          cmbMinLevel.Visible = true;
	          cmbMaxLevel.Visible = true;

	          lblMaxScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXLEVEL );
	          lblMinScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINLEVEL );
	        }
	        else {
	          btnChangeMode.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHANGE_LEVEL );

	          // prepareScale is called here with only a number, formatting a stored scale into
	          // text. saveData calls it with text and a default value to parse it back.
	          cmbMinScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale( oSection.MinScale );
	          cmbMaxScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale( oSection.MaxScale );

	          cmbMinScale.Visible = true;
	          cmbMaxScale.Visible = true;
	          cmbMinLevel.Visible = false;
	          cmbMaxLevel.Visible = false;

	          lblMaxScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXSCALE );
	          lblMinScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINSCALE );
	        }
	        // The freshly filled values are passed to the section through the same entry points
	        // used by the OnChange handlers doMinChange and doMaxChange.
	        oSection.DoMinScaleChange();
	        oSection.DoMaxScaleChange();
	      }
	      finally {
	        self.unlockUpdates();
	      }
	    }
	
	    // Switch between scale and level mode
	    protected internal void doChangeModeClick( object _sender ) {
	      // This toggles the mode and updates the view to match. The text of each pair is kept as
	      // it was and not converted, and saveData later stores only the pair that is visible.
	      if( !oSection.UseLevels ) {
	        btnChangeMode.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHANGE_SCALE );

	        cmbMinScale.Visible = false;
	        cmbMaxScale.Visible = false;
	        cmbMinLevel.Visible = true;
	        cmbMaxLevel.Visible = true;

	        lblMaxScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXLEVEL );
	        lblMinScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINLEVEL );

	        // The clear buttons follow the newly shown combos: each is enabled only if its combo
	        // holds text.
	        btnMinClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinLevel.Text );
	        btnMaxClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxLevel.Text );

	        // UseLevels is flipped last, after the controls have been switched.
	        oSection.UseLevels = true;
	      }
	      else {
	        btnChangeMode.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHANGE_LEVEL );

	        cmbMinScale.Visible = true;
	        cmbMaxScale.Visible = true;
	        cmbMinLevel.Visible = false;
	        cmbMaxLevel.Visible = false;

	        lblMaxScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXSCALE );
	        lblMinScale.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINSCALE );

	        btnMinClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinScale.Text );
	        btnMaxClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxScale.Text );

	        oSection.UseLevels = false;
	      }
	    }

	    // Process legend callback event.
	
	    protected internal virtual void doCallback(
	      object _sender, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs _e
	    )
	    {
	      // Each known code goes to its own method. Any other code falls through the switch and
	      // nothing happens.
	      switch( _e.Code ) {
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.UPDATING_FORM:
	          updateForm();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.UPDATING_MINSCALE:
	          updateMinScale();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.CLEARED_MINSCALE:
	          clearMinScale();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.ENABLE_MINSCALE:
	          enableMinScale();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.UPDATING_MAXSCALE:
	          updateMaxScale();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.CLEARED_MAXSCALE:
	          clearMaxScale();
	          break;
	        case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.ENABLE_MAXSCALE:
	          enableMaxScale();
	          break;
	      }
	    }

	    // Section visibility checked event
	    protected internal void doVisibleClick( object _sender ) {
	      // The checkbox state is not read here; oSection handles the click itself.
	      oSection.DoVisibleClick();
	    }

	    // Minimum scale change "set minimum scale to current" button event
	    protected internal void doMinCurrentClick( object _sender ) {
	      oSection.DoMinScaleClick();
	    }

	    // Minimum scale change "set minimum scale to current (rounded)" button event
	    protected internal void doMinRoundClick( object _sender ) {
	      // With empty text an error dialog is shown and the combo is left unchanged. Otherwise
	      // the text is parsed by prepareScale with default 0, passed to RA20 with 0, and
	      // formatted back into the same combo.
	      if( oSection.UseLevels ) {
	        if( !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinLevel.Text ) ) {
	          // Level mode uses the same parse, RA20 and format path as scale mode, so the level
	          // combo is given prepareScale's formatted text.
	          cmbMinLevel.Text =
	            LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
	              LorlaRel.RENNORIX.PVL.__Global.RA20( LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMinLevel.Text, 0 ), 0 )
	            );
	        }
	        else {
	          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMessages.ShowError(
	            LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_DLG_ERROR_CAPTION ),
	            LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NO_LEVEL),
	            oForm.Context
	          );
	        }
	      }
	      else {
		    // The scale branch differs from the level branch only in which combo it uses and which
		    // error message it shows.
		    if( !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinScale.Text ) ) {
              cmbMinScale.Text =
                LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
                  LorlaRel.RENNORIX.PVL.__Global.RA20( LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMinScale.Text, 0 ), 0 )
                );
            }
            else {
              LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMessages.ShowError(
                LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_DLG_ERROR_CAPTION ),
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NO_SCALE),
                oForm.Context
              );
            }
	      }
	    }

	    // Minimum scale removal button change event
	    protected internal void doMinClearClick( object _sender ) {
	      oSection.DoMinScaleClear();
	    }

	    // Minimum scale text change event
	    protected internal void doMinChange( object _sender ) {
	      // This handler is shared by cmbMinScale and cmbMinLevel.
	      oSection.DoMinScaleChange();
	    }

	    // Maximum scale change "set maximum scale to current" button event
	    protected internal void doMaxCurrentClick( object _sender ) {
	      oSection.DoMaxScaleClick();
	    }

	    // Maximum scale change "set maximum scale to current (rounded)" button event
	    protected internal void doMaxRoundClick( object _sender ) {
	      // This mirrors doMinRoundClick for the maximum row: empty text shows the matching error,
	      // and otherwise the text goes through prepareScale, RA20 with 0, and prepareScale again.
	      if( oSection.UseLevels ) {
	        if( !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxLevel.Text ) ) {
	          cmbMaxLevel.Text =
	            LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
	              LorlaRel.RENNORIX.PVL.__Global.RA20( LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMaxLevel.Text, 0 ), 0 )
	            );
	        }
	        else {
	          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMessages.ShowError(
	            LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_DLG_ERROR_CAPTION ),
	            LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NO_LEVEL),
	            oForm.Context
	          );
	        }
	      }
	      else {
	        if( !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxScale.Text ) ) {
	          cmbMaxScale.Text =
	            LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
	              LorlaRel.RENNORIX.PVL.__Global.RA20( LorlaRel.RENNORIX.WinForms.__Global.prepareScale( cmbMaxScale.Text, 0 ), 0 )
	            );
	        }
	        else {
	          LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMessages.ShowError(
	            LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_DLG_ERROR_CAPTION ),
	            LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NO_SCALE),
	            oForm.Context
	          );
	        }
	      }
	    }

	    // Maximum scale removal button change event
	    protected internal void doMaxClearClick( object _sender ) {
	      oSection.DoMaxScaleClear();
	    }

	    // Maximum scale text change event
	    protected internal void doMaxChange( object _sender ) {
	      // This handler is shared by cmbMaxScale and cmbMaxLevel.
	      oSection.DoMaxScaleChange();
	    }

	    #region internal block (global for this file)

	    /// <summary>
	    /// All three arguments are passed straight to the base page. The child controls are created
	    /// in doCreate, not here.
	    /// </summary>
	    public LegendSectionPage( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form)
	      : base(_context, _mvc, _form ) {
	    }

	    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.MetaClass GetMetaClass()
	    {
	      // Every instance returns the same static MetaClass singleton.
	      return LegendSectionPage.MetaClass.Instance;
	    }

	    // updating form
	    internal void updateForm() {
	    }

	    // updating min scale
	    internal void updateMinScale() {
	      // The minimum level is the viewer level times 1.01, rounded down with FloorS. For
	      // example, level 9.995 gives 10.09 and then 10, and level 5 gives 5.05 and then 5.
	      if( oSection.UseLevels ) {
	        cmbMinLevel.Text = LorlaRel.RTL.__Global.DotFloatToStr(
	          LorlaRel.RTL.__Global.FloorS( oForm.viewerWnd.Level * 1.01 )
	        );
	      }
	      else {
	        // In scale mode the viewer's scale goes through RA20 with 1 before being formatted.
	        // updateMaxScale passes -1 for the maximum instead.
	        cmbMinScale.Text =
	          LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
	            LorlaRel.RENNORIX.PVL.__Global.RA20( oForm.viewerWnd.ScaleAsFloat, 1 )
	          );
	      }
	      // A value has just been written, so clearing is offered.
	      btnMinClear.Enabled = true;
	    }

	    // min scale cleared
	    internal void clearMinScale() {
	      if( oSection.UseLevels ) {
	        // Only the visible combo is cleared; the hidden pair keeps its text.
	        cmbMinLevel.Text = "";
	      }
	      else {
	        cmbMinScale.Text = "";
	      }
	      btnMinClear.Enabled = false;
	    }

	    // min scale enabled
	    internal void enableMinScale() {
	      // cmbMaxScale.Visible stands in for the mode here. initData and doChangeModeClick always
	      // show or hide the scale combos as a pair, so it matches !UseLevels.
	      if( cmbMaxScale.Visible ) {
	        btnMinClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinScale.Text );
	      }
	      else {
	        btnMinClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinLevel.Text );
	      }
	    }

	    // updating max scale
	    internal void updateMaxScale() {
	      // The maximum level is the viewer level times 0.99, rounded with RoundS. For example,
	      // level 10.4 gives 10.296 and then 10.
	      if( oSection.UseLevels ) {
            cmbMaxLevel.Text =
	          LorlaRel.RTL.__Global.DotFloatToStr(
	            LorlaRel.RTL.__Global.RoundS( oForm.viewerWnd.Level * 0.99 )
	          );
	      }
	      else {
	        cmbMaxScale.Text =
	          LorlaRel.RENNORIX.WinForms.__Global.prepareScale(
	            LorlaRel.RENNORIX.PVL.__Global.RA20( oForm.viewerWnd.ScaleAsFloat, -1 )
	          );
	      }
	      // A value has just been written, so clearing is offered.
	      btnMaxClear.Enabled = true;
	    }

	    // maximum scale cleared
	    internal void clearMaxScale() {
	      // Only the visible combo is cleared, and its clear button is disabled.
	      if( oSection.UseLevels ) {
	        cmbMaxLevel.Text = "";
	      }
	      else {
	        cmbMaxScale.Text = "";
	      }
	      btnMaxClear.Enabled = false;
	    }

	    // maximum scale enabled
	    internal void enableMaxScale() {
	      // As in enableMinScale, the scale combo's visibility is used to decide which maximum
	      // combo's text controls the button.
	      if( cmbMaxScale.Visible ) {
	        btnMaxClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxScale.Text );
	      }
	      else {
	        btnMaxClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxLevel.Text );
	      }
	    }
	    #endregion internal block (global for this file)
	
		#region MetaClass
		#pragma warning disable 1591
		/// <summary>
		/// This is the type descriptor that GetMetaClass returns, with one shared instance and a
		/// factory method.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
	    {
	      #pragma warning disable 0067 // Disable never used warning
	      #pragma warning disable 0649 // Disable never set warning
	      public static readonly LegendSectionPage.MetaClass Instance;
	      #pragma warning restore 0067
	      #pragma warning restore 0649
	
	      protected internal MetaClass()
	      {
	      }
	
	      static MetaClass()
	      {
	        // The single Instance is built once, by the static constructor, before its first use.
	        Instance = new LegendSectionPage.MetaClass();
	      }
	
	      public override Type ActualType()
	      {
	        return typeof(LegendSectionPage);
	      }
	
	      /// <summary>
	      /// The factory takes the same three arguments as the public constructor and passes them
	      /// on unchanged.
	      /// </summary>
	      public object @new(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form
	      )
	      {
	        return new LegendSectionPage( _context, _mvc, _form );
	      }
	    }
	
		#pragma warning restore 1591
		#endregion MetaClass
	}

	#endregion
}
