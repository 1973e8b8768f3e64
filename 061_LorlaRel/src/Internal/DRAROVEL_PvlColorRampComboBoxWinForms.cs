/*
 * A drop-down list that lets the user pick a color ramp from the global ramp list. Each ramp is
 * pre-rendered into a one-pixel-high gradient bitmap and drawn by the owner-draw handler, with the
 * ramp name optionally shown beside it. Fill filters the ramps by the schema flags, builds the
 * bitmaps in CefXList and records in CefFMap which ramp each list item stands for. Drawing and
 * Value both depend on that mapping. Lock suppresses Fill until Unlock refills, and a selection
 * change raises the OnChange handler.
 */
using System ;
using System.Windows.Forms;
using System.Drawing ;

namespace Internal {
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX ;

    internal class DRAROVEL_PvlColorRampComboBoxWinForms
        : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms,
          LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox
    {
        /// <summary>
        /// Pixel width of the widest ramp name among the items, measured lazily on the first draw;
        /// zero means not yet measured. It sizes the text column on the right of each item.
        /// </summary>
        private int rmMaxLegendWidth ;
        /// <summary>
        /// Pixel width of one space in the item font, measured lazily and used as padding on each
        /// side of the name column.
        /// </summary>
        private int rmSpaceWidth     ;
        //
        #region fields

        protected bool CefLock ;
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent CefChange ;
        /// <summary>
        /// One bitmap per list item, in the same order as Items; freed and rebuilt by Fill and
        /// freed in doDestroy.
        /// </summary>
        protected TObjectList<object> CefXList ;
        /// <summary>
        /// Flags selecting which ramp types Fill lists; a ramp is kept when its MapType shares any
        /// flag with this value.
        /// </summary>
        protected DRAROVEL_ColorSchema CefColorSchemas ;
        /// <summary>
        /// Mode used both for rendering the bitmaps in Fill and for realizing the selected map in
        /// Value.
        /// </summary>
        protected DRAROVEL_ColorMapMode CefMode ;
        protected bool CefReverseLegend ;
        protected bool CefShowNames ;
        /// <summary>
        /// Maps a list item index to its index in the global ramp list; for example, if only ramps
        /// 0 and 2 pass the schema filter, this holds [0, 2].
        /// </summary>
        protected int[]  CefFMap ;
        #endregion

        /// <summary>
        ///   Create the control.
        /// </summary>
        public DRAROVEL_PvlColorRampComboBoxWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
                                                  LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
                                                ) : base( _context, _parent )
        {
        }
        
        #region overrides
        
        /// <summary>
        /// DropDownList limits input to the listed ramps, and OwnerDrawFixed routes every item
        /// through CefFillLegend. The list stays empty until Fill is called.
        /// </summary>
        protected internal override void doCreate    ( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )
        {
            oControl = new System.Windows.Forms.ComboBox() ;
            
            ( oControl as System.Windows.Forms.ComboBox ).IntegralHeight = false ;
            ( oControl as System.Windows.Forms.ComboBox ).DropDownStyle = ComboBoxStyle.DropDownList ;
            ( oControl as System.Windows.Forms.ComboBox ).MaxDropDownItems = 5  ;
            
            ( oControl as System.Windows.Forms.ComboBox ).DrawMode = DrawMode.OwnerDrawFixed ;
            ( oControl as System.Windows.Forms.ComboBox ).DrawItem += new DrawItemEventHandler(CefFillLegend) ;

            ( oControl as System.Windows.Forms.ComboBox ).SelectedValueChanged += new EventHandler(CefHChange) ;
            
            ( oControl as System.Windows.Forms.Control ).Parent = _context.NativeParent as System.Windows.Forms.Control ;

            // No bitmaps or mapping exist yet, so CefFillLegend must not run on items before Fill.
            CefXList = null ;
            CefFMap  = null ;
            CefMode  = DRAROVEL_ColorMapMode.Continuous ;
            CefColorSchemas = DRAROVEL_ColorSchema.Diverging |
                              DRAROVEL_ColorSchema.Miscellaneous |
                              DRAROVEL_ColorSchema.Qualitative |
                              DRAROVEL_ColorSchema.Sequential ;
            CefShowNames = true ;

            // Zero marks both widths as unmeasured, so the next item draw measures them.
            rmMaxLegendWidth = 0 ;
            rmSpaceWidth     = 0 ;
        }

        protected internal override void doDestroy  ()
        {
            {
                // The bitmap list is released before the base class destroys the native control.
                object __disposableObject = CefXList ;
                LorlaRel.RTL.__Global.FreeObject( ref __disposableObject ) ;
                CefXList = (TObjectList<object>)__disposableObject ;
            }
            base.doDestroy();
        }
        

        /// <summary>
        ///  Draw gradient.
        /// </summary>
        /// <param name="graphics">
        ///   graphics interface
        /// </param>
        /// <param name="bounds">
        ///   drawing border
        /// </param>
        /// <param name="minColor">
        ///   minColor a gradient color left
        /// </param>
        /// <param name="maxColor">
        ///   maxColor a gradient color right
        /// </param>
        /// <param name="mode">
        ///   mode a gradient color left-right; otherwise filled with minColor
        /// </param>
        internal void CefDrawLegend(
	                                System.Drawing.Graphics graphics,
                                    System.Drawing.Rectangle bounds,
                                    DRAROVEL_Color minColor,
                                    DRAROVEL_Color maxColor,
                                    DRAROVEL_ColorMapMode mode
                                   ) 
        {
            	double stepR, stepG, stepB ;

            	byte r1 = minColor.R ;
            	byte g1 = minColor.G ; byte b1 = minColor.B ;
            	byte r2 = maxColor.R ;
            	byte g2 = maxColor.G ;
            	byte b2 = maxColor.B ;

            	int dr, dg, db ;
            	byte r, g, b ;

            	int width ;

            	// Width is zero when two neighbouring stops map to the same pixel column; forcing
            	// 1 avoids a division by zero, and the column loop then runs no times.
            	width = bounds.Right - bounds.Left;
            	if ( width == 0 )
            		width = 1;
            	// Per-pixel change of each channel; for example, red from 0 to 100 over 10 columns
            	// gives stepR 10, so column 3 gets 0 plus CeilS of 30.
            	stepR = (double)(r2-r1)/width;
            	stepG = (double)(g2-g1)/width;
            	stepB = (double)(b2-b1)/width;

            	// Continuous mode draws one vertical line per pixel column from Left to Right
            	// minus 1. The clamps keep each channel inside 0 to 255 whatever CeilS returns.
            	if ( mode == DRAROVEL_ColorMapMode.Continuous ) {
            		for ( int ip = 0 ; ip <= bounds.Right - bounds.Left - 1 ; ip++ ) {
            			dr = r1 + LorlaRel.RTL.__Global.CeilS(stepR*(ip));
            			if ( dr > 255 )
            				r = 255;
            			else if ( dr < 0 )
            				r = 0;
            			else r = (byte)dr;

            			dg = g1 + LorlaRel.RTL.__Global.CeilS(stepG*(ip));
            			if ( dg > 255 )
            				g = 255;
            			else if ( dg < 0 )
            				g = 0;
            			else g = (byte)dg;

            			db = b1 + LorlaRel.RTL.__Global.CeilS(stepB*(ip));
            			if ( db > 255 )
            				b = 255;
            			else if ( db < 0 )
            				b = 0;
            			else b = (byte)db;

            			graphics.DrawLine(
                                          new System.Drawing.Pen(System.Drawing.Color.FromArgb(r,g,b),1),
                                          bounds.Left + ip,
                                          bounds.Top,
                                          bounds.Left + ip,
                                          bounds.Bottom
                                         );
            		}
            	}
            	else
                    // In every case Discrete mode will paint just one color
            		graphics.FillRectangle(new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(minColor)),bounds);
        }

        /// <summary>
        ///   Draw color ramp combo box.
        /// </summary>
        internal void CefFillLegend(
                                    object _sender,
                                    System.Windows.Forms.DrawItemEventArgs _event
                                   )
        {
            	// Index is -1 when the combo box paints with no item, for example an empty
            	// selection; there is nothing to draw then.
            	if ( _event.Index == -1 )
            		return;
            	// Item index is translated through CefFMap because filtered-out ramps leave gaps
            	// in the global list.
            	int i = CefFMap[_event.Index];
            	DRAROVEL_ColorMap[] cm = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].Map;
            	int cml = cm != null ? cm.Length : 0;
            	// A ramp without map entries gets nothing painted, not even the background.
            	if ( cml == 0 ) return;
            	if ( rmSpaceWidth == 0 ) {
            		rmSpaceWidth = (int)LorlaRel.RTL.__Global.RoundS(_event.Graphics.MeasureString(new string(' ',1),_event.Font).Width);
            	}
            	// The name column width is taken over all items once and reused, so every item
            	// reserves the same space and the bitmaps line up.
            	if ( rmMaxLegendWidth == 0 ) {
            		System.Windows.Forms.ComboBox parent = oControl as System.Windows.Forms.ComboBox ;

            		for ( int ip = 0 ; ip <= parent.Items.Count-1 ; ip++ ) {
            			rmMaxLegendWidth = (int)LorlaRel.RTL.__Global.Max(rmMaxLegendWidth,LorlaRel.RTL.__Global.RoundS(_event.Graphics.MeasureString(LorlaRel.RENNORIX.__Global.GisColorRampList()[CefFMap[ip]].Name,_event.Font).Width));
            		}
            	}
            	// With names hidden, both widths are zeroed so the bitmap spans the whole item.
            	// They are measured again on the next draw and then zeroed again.
            	if ( !CefShowNames ) {
            		rmSpaceWidth = 0;
            		rmMaxLegendWidth = 0;
            	}
            	// Clears the item area first, because the bitmap is inset by one pixel and text is
            	// drawn with transparency.
            	_event.Graphics.FillRectangle(new System.Drawing.SolidBrush(_event.BackColor),_event.Bounds);
            	_event.Graphics.DrawRectangle(new System.Drawing.Pen(_event.BackColor,1),_event.Bounds);
            	System.Drawing.Bitmap b = CefXList[_event.Index] as System.Drawing.Bitmap;
            	// Nearest-neighbour sampling with half pixel offset stretches the one-pixel-high
            	// bitmap to item height without blurring its edges. SourceCopy writes its pixels
            	// unblended.
            	_event.Graphics.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            	_event.Graphics.PixelOffsetMode=System.Drawing.Drawing2D.PixelOffsetMode.Half;
            	_event.Graphics.CompositingMode=System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            	// Disabled items show a greyed copy made by the standard tool strip renderer.
            	if ( ( _event.State & System.Windows.Forms.DrawItemState.Disabled ) != 0 )
            		b = new System.Drawing.Bitmap(System.Windows.Forms.ToolStripRenderer.CreateDisabledImage(b));
            	// The image width leaves room for the name column and two spaces; for example, a
            	// 200-pixel item with a 60-pixel name column and 4-pixel space gets 200-1-60-8 =
            	// 131 pixels of ramp.
            	_event.Graphics.DrawImage(
                                             b,
                                             _event.Bounds.Left+1,
                                             _event.Bounds.Top+1,
                                             _event.Bounds.Width-1-rmMaxLegendWidth-2*rmSpaceWidth,
                                             _event.Bounds.Height-1
                                            );
            	// Blending is restored so the name text is drawn over the background rather than
            	// copied.
            	_event.Graphics.CompositingMode=System.Drawing.Drawing2D.CompositingMode.SourceOver;
            	if ( CefShowNames ) {
            		System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            		// Right-to-left layout aligns the name to the far edge of its column.
            		if ( (oControl as System.Windows.Forms.ComboBox).RightToLeft == System.Windows.Forms.RightToLeft.Yes )
            			sf.Alignment=System.Drawing.StringAlignment.Far;
            		else sf.Alignment=System.Drawing.StringAlignment.Near;
            		string s = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].Name ;
            		// The name column starts one space inside the right edge. Vertical centring
            		// uses the height of "Ay" as a line height; for example, bound height 20 and
            		// text height 14 put the text 3 pixels below the top.
            		System.Drawing.RectangleF cr =
            		new System.Drawing.RectangleF(
            						     _event.Bounds.Right-rmMaxLegendWidth-rmSpaceWidth,
                                         _event.Bounds.Top+LorlaRel.RTL.__Global.RoundS((_event.Bounds.Height - _event.Graphics.MeasureString("Ay",_event.Font).Height)/2 ),
                                         rmMaxLegendWidth,
                                         _event.Bounds.Height
            		                    );
            		_event.Graphics.DrawString(s, _event.Font,
                                                  new System.Drawing.SolidBrush(_event.ForeColor),cr,sf);
            	}
            	_event.DrawFocusRectangle();
        }

        /// <summary>
        ///   Raise the change event.
        /// </summary>
        internal void CefDoChange(object _sender)
        {
            // The handler always receives this control; the _sender argument is not passed on.
            if ( CefChange != null )
                CefChange( this ) ;
        }

        /// <summary>
        ///   Notify the owner about change event.
        /// </summary>
        internal void CefHChange(object _sender, System.EventArgs _ev)
        {
            // Wired to SelectedValueChanged in doCreate; the sender passed along is oParent.
            CefDoChange(oParent) ;
        }
        #endregion

        #region property fields

        protected internal LorlaRel.RENNORIX.DRAROVEL_ColorMapMode fget_Mode()
        {
        	LorlaRel.RENNORIX.DRAROVEL_ColorMapMode mode = CefMode ;
        	return mode ;
        }
        LorlaRel.RENNORIX.DRAROVEL_ColorMapMode LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_Mode()
        {
            return this.fget_Mode();
        }

        protected internal void fset_Mode( LorlaRel.RENNORIX.DRAROVEL_ColorMapMode _value )
        {
        	// Only stores the mode; Value uses it at once, but the item bitmaps keep the old mode
        	// until Fill runs again.
        	if ( _value != CefMode ) {
            	CefMode = _value;
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_Mode( LorlaRel.RENNORIX.DRAROVEL_ColorMapMode _value )
        {
            this.fset_Mode(_value);
        }

        protected internal int fget_Index()
        {
            	// Returns -1 when no item is selected, for example right after Fill clears a list
            	// that ends up empty.
            	int result = ( oControl as System.Windows.Forms.ComboBox ).SelectedIndex ;
            	return result ;
        }
        int LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_Index()
        {
            return this.fget_Index();
        }

        /// <summary>
        /// Passed straight to the combo box, which raises an out-of-range error for values below -1
        /// or not below Items.Count.
        /// </summary>
        protected internal void fset_Index(int _value)
        {
        	( oControl as System.Windows.Forms.ComboBox ).SelectedIndex = _value ;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_Index(int _value)
        {
            this.fset_Index(_value);
        }

        protected internal string fget_Item(int _value)
        {
            // Items hold the ramp names added by Fill, so this returns the name of the ramp at
            // that list position.
            return ( oControl as System.Windows.Forms.ComboBox ).Items[_value].ToString() ;
        }
        string LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_Item(int _value)
        {
            return this.fget_Item(_value);
        }

        protected internal int fget_ItemCount()
        {
            return ( oControl as System.Windows.Forms.ComboBox ).Items.Count ;
        }
        int LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_ItemCount()
        {
            return this.fget_ItemCount();
        }

        protected internal LorlaRel.RENNORIX.DRAROVEL_ColorSchema fget_ColorSchemas()
        {
        	LorlaRel.RENNORIX.DRAROVEL_ColorSchema ret = CefColorSchemas ;

        	return ret ;
        }
        LorlaRel.RENNORIX.DRAROVEL_ColorSchema LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_ColorSchemas()
        {
            return this.fget_ColorSchemas();
        }

        protected internal void fset_ColorSchemas(LorlaRel.RENNORIX.DRAROVEL_ColorSchema _value)
        {
        	// Only stores the flags; the listed ramps change on the next Fill.
        	if ( _value != CefColorSchemas )
        		CefColorSchemas = _value;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_ColorSchemas(LorlaRel.RENNORIX.DRAROVEL_ColorSchema _value)
        {
            this.fset_ColorSchemas(_value);
        }

        protected internal bool fget_Reverse()
        {
        	bool ret = CefReverseLegend ;
        	return ret ;
        }
        bool LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_Reverse()
        {
            return this.fget_Reverse();
        }

        protected internal virtual void fset_Reverse(bool _value)
        {
        	// Reversal changes every bitmap, so the list is rebuilt at once; while locked, Fill
        	// returns early and the rebuild waits for Unlock.
        	if ( _value != CefReverseLegend ) {
            	CefReverseLegend = _value;
            	Fill();
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_Reverse(bool _value)
        {
            this.fset_Reverse(_value);
        }

        protected internal bool fget_ShowNames()
        {
        	bool ret = CefShowNames ;
        	return ret ;
        }
        bool LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_ShowNames()
        {
            return this.fget_ShowNames();
        }

        protected internal void fset_ShowNames(bool _value)
        {
        	// Only stores the flag; CefFillLegend reads it on every item draw, so items show the
        	// change when they are next painted.
        	if ( _value != CefShowNames ) {
            	CefShowNames = _value;
            }
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_ShowNames(bool _value)
        {
            this.fset_ShowNames(_value);
        }

        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
        {
            	LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = CefChange ;
            	return result ;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fget_OnChange()
        {
            return this.fget_OnChange();
        }

        protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
        	// Replaces the single stored handler; only one receiver is kept.
        	this.CefChange = _value ;
        }
        void LorlaRel.RENNORIX.PVL.IGIS_PvlColorRampComboBox.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value)
        {
            this.fset_OnChange(_value);
        }

        protected internal override void fset_Height  ( int _value )
        {
	        base.fset_Height( _value ) ;
            // Item height is scaled by the context's PPIFix factor; for example, 20 with a factor
            // of 1.5 gives 30. Non-positive values leave ItemHeight unchanged.
            if ( _value > 0 )
	            ( oControl as System.Windows.Forms.ComboBox ).ItemHeight = (int)LorlaRel.RTL.__Global.RoundS(_value * oContext.PPIFix) ;
        }
        #endregion

        #region properties
        
        /// <summary>
        ///   Fetches the colormap of the current selection.
        /// </summary>
        /// <param name="_index">
        ///   color index passed when realizing the colormap; -1 by default
        /// </param>
        public LorlaRel.RENNORIX.DRAROVEL_ColorMap[] Value( int _index = -1 )
        {
            LorlaRel.RENNORIX.DRAROVEL_ColorMap[] result ;
            // The upper bound checked is the global ramp count, not the item count; the item index
            // is then mapped through CefFMap before realizing.
            if ( ( oControl as System.Windows.Forms.ComboBox ).SelectedIndex >= 0 &&
        		 ( oControl as System.Windows.Forms.ComboBox ).SelectedIndex < LorlaRel.RENNORIX.__Global.GisColorRampList().Count
               )
            {
        		int i = CefFMap[( oControl as System.Windows.Forms.ComboBox ).SelectedIndex] ;
        		// _index and the reverse flag are passed to RealizeColorMap together with the
        		// current mode, so the result follows settings changed since the last Fill.
        		result = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].RealizeColorMap(CefMode,_index,CefReverseLegend) ;
            }
            else
               	result = null ;
            return result ;
        }
        
        #endregion
        
        #region public routines

        /// <summary>
        ///   Fill combobox with ramps.
        /// </summary>
        public void Fill()
        {
        	// While Lock is in effect nothing is rebuilt; Unlock calls Fill once to catch up.
        	if ( CefLock == true ) return ;
            	System.Drawing.Bitmap b ;
            	int count ;
            	int ii, i ;
            	DRAROVEL_ColorMap[] xc ;
            	DRAROVEL_ColorMap clm, clp ;

                // clean bitmaps bckgrnd
            	{ object __disposableObject = CefXList ;
                 LorlaRel.RTL.__Global.FreeObject( ref __disposableObject ) ;
                 CefXList = (TObjectList<object>)__disposableObject; }
            	( oControl as System.Windows.Forms.ComboBox).SelectedIndex=-1;
            	( oControl as System.Windows.Forms.ComboBox ).Items.Clear() ;
                // build ramps
            	count = LorlaRel.RENNORIX.__Global.GisColorRampList().Count ;
            	// An empty ramp list is initialized once here, so Fill works before anything else
            	// has loaded ramps.
            	if ( count == 0 ) {
            		LorlaRel.RENNORIX.__Global.GisColorRampList().Init() ;
            		count = LorlaRel.RENNORIX.__Global.GisColorRampList().Count ;
            	}

            	CefXList = new TObjectList<object>( true ) ;
            	// First pass builds bitmaps; the second pass below adds items using the same
            	// filter and order, which keeps bitmap k, item k and CefFMap[k] for the same ramp.
            	for ( i = 0 ; i <= count-1 ; i++ ) {
                // only those required
                    if ( ( LorlaRel.RENNORIX.__Global.GisColorRampList()[i].MapType & CefColorSchemas ) == 0 )
                        continue ;
            		// The bitmap is as wide as the control and one pixel high; CefFillLegend
            		// stretches it to the item size.
            		b = new System.Drawing.Bitmap(fget_Width(),1);
            		System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b) ;
            		xc = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].RealizeColorMap(CefMode,0,CefReverseLegend) ;
            		// ii is the index of the last stop pair; with fewer than two stops the loop
            		// does not run and the bitmap stays unpainted.
            		ii = ( xc != null ? xc.Length : 0 ) - 1 - 1;
            		for ( int ip = 0 ; ip <= ii ; ip++ ) {
                        // build ramp madeout of colors
            			clm = xc[ip] ;
            			clp = xc[ip+1] ;
            			// Stop Index values are treated as percentages of the width; for example,
            			// at width 200 stops at 25 and 75 give x1 50 and x2 150, a 100-pixel
            			// segment.
            			int x1 = (int)LorlaRel.RTL.__Global.RoundS(fget_Width()*clm.Index/100.0);
            			int x2 = (int)LorlaRel.RTL.__Global.RoundS(fget_Width()*clp.Index/100.0);
            			CefDrawLegend(g,new System.Drawing.Rectangle(x1,0,x2-x1,1),
                                          clm.RGB,clp.RGB,CefMode);
            		}
            		g.Dispose() ;
            		CefXList.Add(b);

            		// Pumps pending window messages while building; i counts the whole ramp list,
            		// so this runs only when a multiple of 20 passes the filter.
            		if ( i % 20 == 0 ) {
            			System.Windows.Forms.Application.DoEvents();
            		}
            	}
            	ii = CefXList.Count ;
                // CefFMap gets exactly one slot per bitmap, matching the number of items the
                // second pass adds.
                System.Array.Resize<Int32>(ref CefFMap, ii);
            	( oControl as System.Windows.Forms.ComboBox ).BeginUpdate() ;

            	// BeginUpdate defers repainting while items are added, and the finally block
            	// restores painting even if adding fails.
            	try
            	{
            		( oControl as System.Windows.Forms.ComboBox ).Items.Clear() ;
            		for ( i = 0 ; i <= count-1 ; i++ ) {
                        // only those required
                        if ( ( LorlaRel.RENNORIX.__Global.GisColorRampList()[i].MapType & CefColorSchemas ) == 0 )
                            continue ;
            			ii = ( oControl as System.Windows.Forms.ComboBox ).Items.Add(LorlaRel.RENNORIX.__Global.GisColorRampList()[i].Name) ;
            			// Items.Add returns the new item's position, which becomes the key of the
            			// mapping.
            			CefFMap[ii] = i ;
            		}
            	}
            	finally
            	{
            		(oControl as System.Windows.Forms.ComboBox).EndUpdate();
            		// The first ramp is selected whenever any ramp was listed.
            		if ( ( oControl as System.Windows.Forms.ComboBox ).Items.Count > 0 )
            			( oControl as System.Windows.Forms.ComboBox ).SelectedIndex=0;
            	}

        }
        
        /// <summary>
        ///   Lock changes.
        /// </summary>
        public void Lock()
        {
        	// Setters that call Fill, such as the reverse setter, do no rebuilding until Unlock.
        	CefLock = true ;
        }

        /// <summary>
        ///   Unlock changes.
        /// </summary>
        public void Unlock()
        {
        	// Clears the lock and always rebuilds once, applying every change made while locked.
        	CefLock = false ;
        	Fill() ;
        }

        /// <inheritdoc />
        public override void SetFocus()
        {
            ( oControl as System.Windows.Forms.ComboBox ).Focus() ;
        }
     #endregion
        
     #region metaclass
        /// <inheritdoc />
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Returns the shared metaclass so the framework can create and identify this control
            // type.
            return DRAROVEL_PvlColorRampComboBoxWinForms.MetaClass.Instance ;
        }

        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass() ;
	        
	        // do not document it!
            protected internal MetaClass()
            {
            }
	
	        // do not document it!
	        public override Type ActualType() {
		        return typeof( DRAROVEL_PvlColorRampComboBoxWinForms ) ;
	        }
	
	        // do not document it!
	        public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
	                                   LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
	                                 ) {
		        return new DRAROVEL_PvlColorRampComboBoxWinForms( _context, _parent  ) ;
	        }
        }
        #endregion

    }
}
