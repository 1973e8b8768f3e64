/*
 * Combines a color ramp combo box with four checkboxes (discrete, reverse, show all, show names)
 * on one panel, and keeps each checkbox in step with the matching combo setting. Both the public
 * property setters and the checkbox click handlers follow the same pattern: change a combo
 * setting, call Fill to rebuild the list, then restore or reset the selected index. Place lays the
 * children out in one or two columns, derives the widget height from the checkboxes that are
 * visible, and only then attaches the click handlers through register. doCreate must have built
 * the child controls before Place or any setter runs, since every member dereferences them. oldCS
 * carries the schema set saved while "show all" is on, so it can be restored when "show all" is
 * switched off.
 */
namespace LorlaRel.RENNORIX.PVL
{
	using System;
	
	using LorlaRel.RENNORIX;

	using PVL;

	/// <summary>
	/// Color map selector widget.
	/// </summary>
	public class DRAROVEL_PvlColorRampWidget : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl, IGIS_PvlControl
	{
		    #region types

		    /// <summary>
		    /// Meta class extension allowing to create new descendancies.
		    /// </summary>
		    public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.MetaClass
		    {
		    /// <summary>
		    /// Instance of the meta class, allowing creation of new widget.
		    /// </summary>
		    new public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget.MetaClass Instance;

		        /// <summary>
		        /// Runs once for the type and builds the single shared meta class instance that
		        /// GetMetaClass returns.
		        /// </summary>
		        static MetaClass()
		        {
		            Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget.MetaClass();
		        }

		    /// <summary>
		    /// Constructor.
		    /// </summary>
		    protected internal MetaClass() : base() { }

		    /// <summary>
		    /// Actual type of the widget represented by meta class instance.
		    /// </summary>
		    /// <returns>
		    /// Type.
		    /// </returns>
		    override public System.Type ActualType()
		    {
		                return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget);
		    }

		    /// <summary>
		          /// Create a new widget.
		          /// </summary>
		          /// <param name="_context">
		          /// widget context
		          /// </param>
		          /// <returns>
		          /// Widget.
		          /// </returns>
		          public object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context){ return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget(_context);}
		    }
		    #endregion

		    #region internal
		    /// <summary>
		    /// Schema set saved when show-all is switched on; a value of zero is treated as
		    /// "nothing saved", and switching show-all off then falls back to all four schemas.
		    /// </summary>
		    internal LorlaRel.RENNORIX.DRAROVEL_ColorSchema oldCS;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkDiscrete;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkReverse;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkShowAll;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkShowNames;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox cbRamp;
		    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel pnlCfg;
		    /// <summary>
		    /// Backing flag for TwoColumns; only Place reads it, so a change takes effect on the
		    /// next Place call.
		    /// </summary>
		    internal Boolean horizontal;

		    #region //doCreate / doDestroy ----------------------------------------//
		    /// <inheritdoc/>
		    protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
		    {
		        // The panel is created first because its Context is handed to every child control,
		        // so all of them share one context; oPlatform is taken from the panel.
		        pnlCfg      = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel( _context );
		        oPlatform = pnlCfg.Platform;

		        // The combo must exist before the checkboxes, because each checkbox's initial
		        // Checked value is read from the combo's current settings.
		        cbRamp      = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox( pnlCfg.Context );

		        chkDiscrete = new DRAROVEL_PvlCheckBox(pnlCfg.Context);
		        chkDiscrete.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_DISCRETE );
		        chkDiscrete.Visible = true;
		        chkDiscrete.Checked = cbRamp.Mode == DRAROVEL_ColorMapMode.Discrete;

		        chkReverse = new DRAROVEL_PvlCheckBox(pnlCfg.Context);
		        chkReverse.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_REVERSE );
		        chkReverse.Visible = true;
		        chkReverse.Checked = cbRamp.Reverse;

		        chkShowAll = new DRAROVEL_PvlCheckBox(pnlCfg.Context);
		        chkShowAll.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_SHOWALL );
		        chkShowAll.Visible = true;
		        // Show all starts checked only when the combo's schema value is zero, the same
		        // test fset_ColorSchemas uses.
		        chkShowAll.Checked = cbRamp.ColorSchemas == (DRAROVEL_ColorSchema)0;

		        chkShowNames = new DRAROVEL_PvlCheckBox(pnlCfg.Context);
		        chkShowNames.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_SHOWNAMES );
		        chkShowNames.Visible = true;
		        chkShowNames.Checked = cbRamp.ShowNames;
		    }

		    /// <inheritdoc/>
		    protected internal override void doDestroy()
		    {
		        // Drops the platform reference taken in doCreate before the base class tears the
		        // control down.
		        oPlatform   = null;

		        base.doDestroy();
		    }
		    #endregion ------- doCreate /doDestroy --------------------------------//


		    /// <summary>
		    /// Click handler for the discrete checkbox, attached by register. The index is saved
		    /// before Fill rebuilds the list and written back afterwards, so the selection keeps
		    /// its position, e.g. index 3 before the switch is index 3 after it.
		    /// </summary>
		    internal  void onChangeDiscrete(Object a)
		    {
		            int i = cbRamp.Index;
		            if( chkDiscrete.Checked == true )
		                cbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
		            else
		                cbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Continuous;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		    }

		    internal  void onChangeReverse(Object a)
		    {
		            int i = cbRamp.Index;
		            cbRamp.Reverse = chkReverse.Checked;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		    }

		    /// <summary>
		    /// Click handler for show all. Unlike the other handlers it does not restore the old
		    /// index: the set of listed schemas changes, so the selection is reset to the first
		    /// item.
		    /// </summary>
		    internal  void onChangeShowAll( Object a )
		    {
		        if( chkShowAll.Checked )
		        {
		            // Saves the current set before widening it to all four schemas, so that
		            // unchecking can put it back.
		            oldCS = cbRamp.ColorSchemas;
		            cbRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Diverging
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Miscellaneous
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Qualitative
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
		        }
		        else
		        {
		            // A zero saved set, for instance when show-all was checked from the start and
		            // never toggled on, would leave an empty list; all four schemas are used
		            // instead.
		            if( oldCS == (LorlaRel.RENNORIX.DRAROVEL_ColorSchema)0 )
		                cbRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Diverging
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Miscellaneous
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Qualitative
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
		            else
		                cbRamp.ColorSchemas = oldCS;
		        }
		            cbRamp.Fill();
		            cbRamp.Index = 0;
		    }

		    internal  void onChangeShowNames( Object a )
		    {
		        int i = cbRamp.Index;
		            cbRamp.ShowNames = chkShowNames.Checked;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		    }

		    internal  void fset_ComboHeight( int _value )
		    {
		            cbRamp.Height = _value;
		    }

		    /// <summary>
		    /// Sets the mode and syncs the discrete checkbox. Unlike fset_Discrete it does not save
		    /// and restore the selected index around Fill.
		    /// </summary>
		    internal  void fset_Mode( DRAROVEL_ColorMapMode _value )
		    {
		            cbRamp.Mode = _value;
		            chkDiscrete.Checked = _value == DRAROVEL_ColorMapMode.Discrete;
		            cbRamp.Fill();
		    }

		    internal  DRAROVEL_ColorMapMode fget_Mode()
		    {
		        DRAROVEL_ColorMapMode result = cbRamp.Mode;

		        return result;
		    }

		    internal  void fset_ReverseVisible( bool _value )
		    {
		            chkReverse.Visible = _value;
		    }

		    internal  bool fget_ReverseVisible()
		    {
		        bool result = chkReverse.Visible;

		        return result;
		    }

		    internal  void fset_DiscreteVisible( bool _value )
		    {
		            chkDiscrete.Visible = _value;
		    }

		    internal  bool fget_DiscreteVisible()
		    {
		        bool result = chkDiscrete.Visible;

		        return result;
		    }

		    /// <summary>
		    /// Same steps as onChangeDiscrete, followed by syncing the checkbox so its state
		    /// matches a mode set from code.
		    /// </summary>
		    internal  void fset_Discrete( bool _value )
		    {
		            int i = cbRamp.Index;
		            if( _value == true )
		                cbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;
		            else
		                cbRamp.Mode = LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Continuous;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		            chkDiscrete.Checked = _value;
		    }

		    internal  bool fget_Discrete()
		    {
		        bool result = cbRamp.Mode == LorlaRel.RENNORIX.DRAROVEL_ColorMapMode.Discrete;

		        return result;
		    }

		    internal  void fset_ItemIndex( int _value )
		    {
		            cbRamp.Index = _value;
		    }

		    internal  int fget_ItemIndex()
		    {
		        int result = cbRamp.Index;

		        return result;
		    }

		    /// <summary>
		    /// Returns the ramp name at _idx as reported by the combo; range checking is left to
		    /// the combo's indexer.
		    /// </summary>
		    internal  string fget_Item( int _idx )
		    {
		        string result = cbRamp[_idx];

		        return result;
		    }

		    internal  int fget_ItemCount()
		    {
		        int result = cbRamp.ItemCount;

		        return result;
		    }

		    internal  void fset_ShowAllVisible( bool _value )
		    {
		            chkShowAll.Visible = _value;
		    }

		    internal  bool fget_ShowAllVisible()
		    {
		        bool result = chkShowAll.Visible;

		        return result;
		    }

		    /// <summary>
		    /// Mirrors onChangeShowAll, including the saving to and restoring from oldCS and the
		    /// reset to index 0, then syncs the checkbox.
		    /// </summary>
		    internal  void fset_ShowAll( bool _value )
		    {
		            if( _value == true )
		            {
		                oldCS = cbRamp.ColorSchemas;
		                cbRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Diverging
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Miscellaneous
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Qualitative
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
		            }
		            else
		            {
		                if( oldCS == (LorlaRel.RENNORIX.DRAROVEL_ColorSchema)0 )
		                    cbRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Diverging
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Miscellaneous
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Qualitative
		                                       | LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
		                else
		                    cbRamp.ColorSchemas = oldCS;
		            }
		            cbRamp.Fill();
		            cbRamp.Index = 0;

		            chkShowAll.Checked = _value;
		    }

		    internal  bool fget_ShowAll()
		    {
		        bool result = chkShowAll.Checked;

		        return result;
		    }

		    internal  void fset_ShowNamesVisible( bool _value )
		    {
		            chkShowNames.Visible = _value;
		    }

		    internal  bool fget_ShowNamesVisible()
		    {
		        bool result = chkShowNames.Visible;

		        return result;
		    }

		    /// <summary>
		    /// A zero value is taken to mean "all schemas", so the show-all checkbox is checked.
		    /// oldCS is not touched and the index is not reset here.
		    /// </summary>
		    internal  void fset_ColorSchemas( DRAROVEL_ColorSchema _value )
		    {
		            cbRamp.ColorSchemas = _value;
		            chkShowAll.Checked  = _value == (LorlaRel.RENNORIX.DRAROVEL_ColorSchema)0;
		            cbRamp.Fill();
		    }

		    internal  DRAROVEL_ColorSchema fget_ColorSchemas()
		    {
		        DRAROVEL_ColorSchema result = cbRamp.ColorSchemas;

		        return result;
		    }

		    /// <summary>
		    /// Saves the index, applies the flag to the combo and the checkbox, refills, then
		    /// restores the index.
		    /// </summary>
		    internal  void fset_ShowNames( bool _value )
		    {
		            int i = cbRamp.Index;
		            cbRamp.ShowNames = _value;
		            chkShowNames.Checked = _value;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		    }

		    internal  bool fget_ShowNames()
		    {
		        bool result = cbRamp.ShowNames;

		        return result;
		    }

		    /// <summary>
		    /// Same save, apply, refill and restore pattern as fset_ShowNames, applied to the
		    /// reverse flag.
		    /// </summary>
		    internal  void fset_Reverse( bool _value )
		    {
		            int i = cbRamp.Index;
		            cbRamp.Reverse = _value;
		            chkReverse.Checked = _value;
		            cbRamp.Fill();
		            cbRamp.Index = i;
		    }

		    internal  bool fget_Reverse()
		    {
		        bool result = cbRamp.Reverse;

		        return result;
		    }

		    /// <summary>
		    /// The change event is stored on the combo itself, so it fires on the combo's selection
		    /// changes, not on checkbox clicks.
		    /// </summary>
		    internal  void fset_OnChange( DRAROVEL_PvlEvent _value )
		    {
		            cbRamp.OnChange = _value;
		    }

		    internal  DRAROVEL_PvlEvent fget_OnChange()
		    {
		        DRAROVEL_PvlEvent result = cbRamp.OnChange;

		        return result;
		    }

		    /// <summary>
		    /// Called at the end of Place, so checkbox clicks reach these handlers only after the
		    /// first layout. Assignment replaces any previous handler, so calling Place repeatedly
		    /// does not stack handlers.
		    /// </summary>
		    internal  void register()
		    {
		        chkDiscrete.OnClick = this.onChangeDiscrete;
		        chkReverse.OnClick = this.onChangeReverse;
		        chkShowAll.OnClick = this.onChangeShowAll;
		        chkShowNames.OnClick = this.onChangeShowNames;
		    }
		    #endregion

		    #region //Properties -------------------------------------------------//
		    /// <summary>
		    /// Height for combobox. Width is set globally basing on the size of its parent.
		    /// </summary>
		    public int ComboHeight{ set{ fset_ComboHeight( value ); } }

		    /// <summary>
		    /// Controls whether controls are placed in two columns instead of default vertically.
		    /// </summary>
		    public bool TwoColumns{ get{ return horizontal; } set{ horizontal = value;} }

		    /// <summary>
		    /// Discrete/continuous mode of ramp (see also Discrete for description).
		    /// </summary>
		    public DRAROVEL_ColorMapMode Mode{ get{ return fget_Mode(); } set{ fset_Mode( value ); } }

		    /// <summary>
		    /// One or more color schema to be included in ramps list.
		    /// </summary>
		    public DRAROVEL_ColorSchema ColorSchemas{ get{ return fget_ColorSchemas(); } set{ fset_ColorSchemas( value ); } }

		    /// <summary>
		    /// Specifies whether a modified reverse ramp should be displayed.
		    /// </summary>
		    public bool Reverse{ get{ return fget_Reverse(); } set{ fset_Reverse( value ); } }

		    /// <summary>
		    /// If true ramps names are shown, otherwise are hidden. Names takes position of top-left to bottom right.
		    /// </summary>
		    public bool ShowNames{ get{ return fget_ShowNames(); } set{ fset_ShowNames( value ); } }

		    /// <summary>
		    /// Specified whether all ColorSchemes are filled to the combobox.
		    /// </summary>
		    public bool ShowAll{ get{ return fget_ShowAll(); } set{ fset_ShowAll( value ); } }

		    /// <summary>
		    /// Specified whether combobox shows loaded colors in discrete mode (see also Mode for description).
		    /// </summary>
		    public bool Discrete{ get{ return fget_Discrete(); } set{ fset_Discrete( value ); } }

		    /// <summary>
		    /// Number of items in the combobox.
		    /// </summary>
		    public int ItemCount{ get{ return fget_ItemCount(); }}

		    /// <summary>
		    /// Currently selected item index on the combobox.
		    /// </summary>
		    public int ItemIndex{ get{ return fget_ItemIndex(); } set{ fset_ItemIndex(value);} }

		    /// <summary>
		    /// Gets the color ramp name according to indexing.
		    /// </summary>
		    [System.Runtime.CompilerServices.IndexerName("Items")]
		    public string this[int _idx]{ get{ return fget_Item(_idx); } }


		    /// <summary>
		    /// Specified whether the reverse checkbox is visible.
		    /// </summary>
		    public bool ReverseVisible{ get{ return fget_ReverseVisible(); } set{ fset_ReverseVisible( value ); } }

		    /// <summary>
		    /// Specified whether the discrete checkbox is visible.
		    /// </summary>
		    public bool DiscreteVisible{ get{ return fget_DiscreteVisible(); } set{ fset_DiscreteVisible( value ); } }

		    /// <summary>
		    /// Specified whether the ShowAll checkbox is visible.
		    /// </summary>
		    public bool ShowAllVisible{ get{ return fget_ShowAllVisible(); } set{ fset_ShowAllVisible( value ); } }

		    /// <summary>
		    /// Specified whether the the ShowNames checkbox is visible.
		    /// </summary>
		    public bool ShowNamesVisible{ get{ return fget_ShowNamesVisible(); } set{ fset_ShowNamesVisible( value ); } }

		    /// <summary>
		    /// Event fired whenever item changes.
		    /// </summary>
		    public DRAROVEL_PvlEvent OnChange{ get{ return fget_OnChange(); } set{ fset_OnChange( value ); } }
		    #endregion ------------ Properties ---------------------------------//

		    #region Constructors
		    /// <summary>
		    /// Creates new instance of the color ramp widget. Use Value to get color ramps.
		    /// </summary>
		    public DRAROVEL_PvlColorRampWidget( DRAROVEL_PvlContext _context ) : base( _context )
		    {
		            /* intentionally empty */
		    }


		    /// <summary>
		    /// Constructs the widget medatata overriding the specific methods.
		    /// </summary>
		    /// <returns>
		    /// Widget meta information.
		    /// </returns>
		    override public DRAROVEL_PvlControl.MetaClass GetMetaClass()
		    {
		                // Every instance returns the one static meta class instance built by the
		                // static constructor.
		                return DRAROVEL_PvlColorRampWidget.MetaClass.Instance;
		    }

		    #endregion

		#region IGIS_PvlControl implementation


		    /// <inheritdoc/>
		    override protected internal void fset_Enabled( bool _value )
		    {
		            // The base state is set first, then the value is passed to each child so the
		            // whole widget is enabled or disabled together.
		            base.fset_Enabled( _value );

		            chkDiscrete.Enabled = _value;
		            chkReverse.Enabled = _value;
		            chkShowAll.Enabled = _value;
		            chkShowNames.Enabled = _value;
		            cbRamp.Enabled = _value;
		    }


		    /// <inheritdoc/>
		    new public void Fill()
		    {
		        cbRamp.Fill();
		    }

		    /// <inheritdoc/>
		    new public void Lock()
		    {
		        cbRamp.Lock();
		    }

		    /// <inheritdoc/>
		    new public void Unlock()
		    {
		        cbRamp.Unlock();
		    }

		    /// <inheritdoc/>
		    new  public DRAROVEL_ColorMap[] Value( int _subClass = -1 )
		    {
		        // Passes _subClass through unchanged; the default of -1 is forwarded as is.
		        var result = cbRamp.Value( _subClass );

		        return result;
		    }


		    /// <inheritdoc/>
		    public override void Place(  int _width , int _height , LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _xsibling = null , int _xdistance = 0 , LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _ysibling = null , int _ydistance = 0 )
		    {
		                DRAROVEL_PvlColorRampWidget self = this;

		        int w, h;


		        // Height is cleared before base.Place. If it is still 0 when the layout finishes,
		        // the computed content height is applied; otherwise the height set by base.Place
		        // is kept.
		        self.Height = 0;
		        base.Place( _width, _height, _xsibling, _xdistance, _ysibling, _ydistance );

		        // The combo spans the full widget width; its height of 0 here leaves it to the
		        // combo's own or previously set height (see ComboHeight).
		        cbRamp.Place( self.Width, 0, null, 0, null, 0 );

		        if( !horizontal )
		        {
		            // One column: every checkbox gets the full width and is stacked under the
		            // previous one. Only the first has an HSpace gap below the combo.
		            w = (int)(LorlaRel.RTL.__Global.RoundS(self.Width));
		            // h starts at top margin plus combo height. Each visible checkbox adds its
		            // height plus HSpace. Hidden ones are still placed as anchors but add nothing.
		            // Example: HMargin 4, combo 22, HSpace 3, four visible boxes of 17 gives 26 +
		            // 4×20 = 106, and 110 after the bottom margin.
		            h = self.Context.HMargin + cbRamp.Height;

		            chkDiscrete.Place     (  w, 0, null  , 0, cbRamp,self.Context.HSpace );
		            if(chkDiscrete.Visible) h = h + chkDiscrete.Height + self.Context.HSpace;
		            chkReverse.Place      (  w, 0, null  , 0, chkDiscrete, 0 );
		            if(chkReverse.Visible) h = h + chkReverse.Height + self.Context.HSpace;
		            chkShowAll.Place      (  w, 0, null  , 0, chkReverse, 0 );
		            if(chkShowAll.Visible) h = h + chkShowAll.Height + self.Context.HSpace;
		            chkShowNames.Place    (  w, 0, null  , 0, chkShowAll, 0 );
		            if(chkShowNames.Visible) h = h + chkShowNames.Height + self.Context.HSpace;
		        }
		        else
		        {
		            // Two columns: each checkbox gets half the width, rounded, minus one margin.
		            // For example, width 300 and HMargin 4 give 150 − 4 = 146.
		            w = (int)(LorlaRel.RTL.__Global.RoundS(self.Width / 2.0) - self.Context.HMargin );
		            h = self.Context.HMargin + cbRamp.Height;

		            chkDiscrete.Place     (  w, 0, null  , 0, cbRamp,self.Context.HSpace );
		            if(chkDiscrete.Visible) h = h + chkDiscrete.Height + self.Context.HSpace;
		            chkReverse.Place      (  w, 0, null  , 0, chkDiscrete, 0 );
		            if(chkReverse.Visible) h = h + chkReverse.Height + self.Context.HSpace;

		            // h is reset so the right column measures from the same top; the total then
		            // comes from the taller of the two columns.
		            int hLeft = h;
		            h = self.Context.HMargin + cbRamp.Height;
		            // The right column starts under the combo at the same top as the left. ShowAll
		            // sits right of chkDiscrete with an HMargin gap, and ShowNames sits right of
		            // chkReverse under ShowAll.
		            chkShowAll.Place      (  w, 0, chkDiscrete  , self.Context.HMargin, cbRamp,self.Context.HSpace );
		            if(chkShowAll.Visible) h = h + chkShowAll.Height + self.Context.HSpace;
		            chkShowNames.Place    (  w, 0, chkReverse  , self.Context.HMargin, chkShowAll, 0 );
		            if(chkShowNames.Visible) h = h + chkShowNames.Height + self.Context.HSpace;
		            // Example with HMargin 4, combo 22, HSpace 3, boxes of 17 and ShowNames
		            // hidden: the left column is 26 + 20 + 20 = 66 and the right is 26 + 20 = 46,
		            // so h becomes 66.
		            h = Math.Max( h, hLeft );
		        }

		        // Handlers are attached only after all children exist and are placed.
		        register();

		        // Adds the bottom margin matching the top margin counted at the start of h.
		        h += self.Context.HMargin;

		        if( self.Height == 0 )
		                self.Height = h;
		    }
		    #endregion
	}
}
