/*
 * Lists the colour ramps from the global ramp list whose schema flags match FColorSchemas in a
 * drop-down list and draws each entry as a ramp preview, optionally followed by its name.
 * Selection changes are reported through FOnChange. Fill must run before items are drawn or read.
 * It renders one Width-by-1 pixel bitmap per matching ramp into bmpMap and records in AIdx which
 * ramp-list position each combo item stands for, so both arrays are indexed by combo position.
 * comboBox_DrawItem_ stretches the cached strip across the item, and Value maps the selected item
 * back through AIdx to a realized colour map.
 */
using System ;
using System.Collections .Generic ;

using LorlaRel .RENNORIX ;

namespace Internal
{
    /// <summary>
    /// Represent a control with a color ramp list to display and select color
    /// ramp.
    /// </summary>
    internal class T_PvlColorRampComboBox : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox
    {
        /// <summary>
        /// Pixel width of the widest ramp name in the item font, measured on the first owner-draw
        /// call and then cached; zero means not yet measured.
        /// </summary>
        int namesWidth ;
        /// <summary>
        /// Pixel width of one space in the item font, used as the gap on each side of the name
        /// column; zero means not yet measured.
        /// </summary>
        int spaceWidth ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// Parent control
        /// </param>
        public T_PvlColorRampComboBox ( PvlContextWinForms _parent
                   ) : base ( _parent )
        {
            v4J.C3EQ();

            // The wrapper is registered with the host, then the WinForms combo is created and
            // configured, and base.initControl runs only after oControl and the F-fields are set.
            _parent.controlHost.AddControl( this );
            // DropDownList rejects typed text. IntegralHeight off keeps the list height from
            // snapping to whole items. OwnerDrawFixed makes WinForms call comboBox_DrawItem_ for
            // every item at ItemHeight.
            oControl = new System.Windows.Forms.ComboBox();
            ((System.Windows.Forms.ComboBox)oControl).IntegralHeight = false ;
            ((System.Windows.Forms.ComboBox)oControl).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
            ((System.Windows.Forms.ComboBox)oControl).MaxDropDownItems = 5;
            ((System.Windows.Forms.ComboBox)oControl).DrawMode       = System.Windows.Forms.DrawMode.OwnerDrawFixed ;
            ((System.Windows.Forms.ComboBox)oControl).DrawItem      += this.comboBox_DrawItem_ ;
            ((System.Windows.Forms.ComboBox)oControl).SelectedValueChanged += this.comboBox_SelectedValueChanged_ ;
            
            ((System.Windows.Forms.Control)oControl).Parent = _parent.oParent as System.Windows.Forms.Control ;
            // bmpMap and AIdx stay null until Fill builds them, and both the draw handler and
            // Value index into them.
            bmpMap = null ;
            AIdx   = null ;
            // Defaults are smooth gradients, all four schema groups listed, and names shown.
            FMode = DRAROVEL_ColorMapMode .Continuous ;
            FColorSchemas = DRAROVEL_ColorSchema.Diverging |
                            DRAROVEL_ColorSchema.Miscellaneous |
                            DRAROVEL_ColorSchema.Qualitative |
                            DRAROVEL_ColorSchema.Sequential ;
            FShowNames   = true ;

            // Zero makes the first draw call measure both widths.
            namesWidth = 0 ;
            spaceWidth  = 0 ;

            base .initControl();
        }

        /// <summary>
        /// Paints one segment of a ramp between two colour stops into _rect. In continuous mode
        /// each pixel column gets its own one-pixel vertical line, whose channels step linearly
        /// from c1 towards c2. In any other mode the whole rectangle is filled with c1, giving a
        /// stepped ramp where each segment shows the colour of its left stop.
        /// </summary>
        internal void comboBox_DrawColorRamp_ ( System.Drawing.Graphics _graphics ,
                             System.Drawing.Rectangle _rect ,
                             LorlaRel.RENNORIX. DRAROVEL_Color c1 ,
                             LorlaRel.RENNORIX. DRAROVEL_Color c2 ,
                             LorlaRel.RENNORIX. DRAROVEL_ColorMapMode _mode
                            )
        {
        int px ;
        double cr ;
        double cg ;
        double cb ;

        byte rr1 = c1.R;
        byte gg1 = c1.G;
        byte bb1 = c1.B;
        byte rr2 = c2 .R;
        byte gg2 = c2 .G;
        byte bb2 = c2 .B;

        byte rr ;
        byte gg ;
        byte bb ;
        int ir ;
        int ig ;
        int ib ;
        int i   ;

        // A zero width would make the step divisions below divide by zero. Forcing 1 keeps them
        // finite, and the column loop still draws nothing because the range Left to Right-1 is
        // empty.
        int wd  = _rect.Right - _rect.Left ;
        if ( wd == 0 ) wd = 1;

        // base step
        cr = ( (double)rr2 - (double)rr1 ) / wd ;
        cg = ( (double)gg2 - (double)gg1 ) / wd ;
        cb = ( (double)bb2 - (double)bb1 ) / wd ;

        // Example: a 4-pixel rectangle from red 0 to red 100 gives cr = 25, so columns i = 0..3
        // get red 0, 25, 50 and 75. The last column stops one step short of c2, which the next
        // segment starts with.
        if ( _mode == DRAROVEL_ColorMapMode .Continuous ) 
        {
            i = 0 ;
            for ( px = _rect.Left ; px <= _rect.Right-1 ; px+=1 ) 
            {
                // Each channel is the start value plus the step times the column offset passed
                // through CeilS, then clamped to 0..255 so the byte cast cannot wrap.
                ir = rr1 + ( int )LorlaRel.RTL.__Global.CeilS( cr * i );
                if      ( ir > 255 ) rr = 255;
                else if ( ir < 0   ) rr = 0;
                else                 rr = ( byte )ir;

                ig = gg1 + ( int )LorlaRel.RTL.__Global.CeilS( cg * i );
                if      ( ig > 255 ) gg = 255;
                else if ( ig < 0   ) gg = 0;
                else                 gg = ( byte )ig;

                ib = bb1 + ( int )LorlaRel.RTL.__Global.CeilS( cb * i );
                if      ( ib > 255 ) bb = 255;
                else if ( ib < 0   ) bb = 0;
                else                 bb = ( byte )ib;

                _graphics.DrawLine(
                    new System.Drawing.Pen( System.Drawing.Color.FromArgb( rr, gg, bb ), 1 ),
                    px, _rect.Top, px, _rect.Bottom
                );
                i += 1 ;
            }
        }
        else {
            // Non-continuous modes use a solid fill with the left stop colour.
            _graphics.FillRectangle( new System.Drawing.SolidBrush(
                                         LorlaRel.RTL.__Global .WinFormsColor( c1 )
                                         ),
                                     _rect
                                   );
        }
    }

      /// <summary>
      /// Paints one entry. The cached ramp bitmap for that combo index is stretched across the left
      /// part of the item. When names are shown, the ramp's name follows in a right-hand column,
      /// laid out as ramp, space, name, space.
      /// </summary>
      internal  void comboBox_DrawItem_( object _sender ,
                                     System.Windows.Forms.DrawItemEventArgs _e
                                    )
        {
        LorlaRel .RENNORIX .DRAROVEL_ColorMap[] colors ;
        int itemsCount ;
        int i      ;
        int index  ;
        System.Drawing.Bitmap bmp    ;
        System.Drawing.StringFormat strF ;

        // Index -1 is raised for the edit area when nothing is selected, and nothing is painted
        // then.
        if ( _e.Index == -1 ) return ;

        // The combo index is translated through AIdx to the ramp-list position. An empty or null
        // ramp map skips the item entirely, background included.
        index      = AIdx[_e.Index] ;
        colors     = LorlaRel.RENNORIX.__Global.GisColorRampList()[index].Map ;
        itemsCount = colors == null ? 0 : ((System.Array)(colors)).Length ;
        if ( itemsCount == 0 ) return;

        if ( spaceWidth == 0 ) 
        {
            spaceWidth = ( int )LorlaRel.RTL.__Global .RoundS(
                          _e.Graphics.MeasureString( new string(' ', 1), _e.Font ).Width
                          ) ;
        }

        // The name column is sized to the widest name, measured once and cached so later draws
        // skip this loop.
        if ( namesWidth == 0 ) 
        {
            for ( i=0; i<=((System.Windows.Forms.ComboBox)oControl).Items.Count-1 ; i+=1 )
            {
                namesWidth = (int)LorlaRel .RTL .__Global .Max( namesWidth,
                    LorlaRel .RTL .__Global .RoundS( _e.Graphics.MeasureString(
                            LorlaRel.RENNORIX.__Global.GisColorRampList()[i].Name, _e.Font ).Width ) )
                ;
            }
        }

        // With names hidden both widths are zeroed so the ramp spans the full item width. Because
        // zero means unmeasured, they are measured again on the next draw and zeroed again here.
        if ( !FShowNames ) 
        {
          spaceWidth = 0 ;
          namesWidth  = 0 ;
        }
        // The background is filled and outlined in the item back colour so the one-pixel inset
        // around the bitmap takes that colour.
        _e.Graphics.FillRectangle(
              new System.Drawing.SolidBrush( _e.BackColor ),
              _e.Bounds
              );
        _e.Graphics.DrawRectangle( new System.Drawing.Pen( _e.BackColor, 1),
              _e.Bounds );

        // bmpMap is indexed by combo position like AIdx, because Fill applies the same schema
        // filter when building both.
        bmp = (System.Drawing.Bitmap)bmpMap[_e.Index] ;

        // Nearest-neighbour sampling with a half-pixel offset stretches the 1-pixel-high strip
        // into solid columns without blending neighbours or fading at the edges. SourceCopy writes
        // pixels directly and is switched back to SourceOver below so the name text blends.
        _e.Graphics.InterpolationMode =  System.Drawing.Drawing2D .InterpolationMode .NearestNeighbor ;
        _e.Graphics.PixelOffsetMode   =  System.Drawing.Drawing2D .PixelOffsetMode   .Half            ;
        _e.Graphics.CompositingMode   =  System.Drawing.Drawing2D .CompositingMode   .SourceCopy     ;

        // A disabled item gets a greyed copy of the strip from
        // ToolStripRenderer.CreateDisabledImage, and the cached bitmap is left as it is.
        if ( ( ( int )( (System.Windows.Forms .DrawItemState)_e.State  &  System.Windows.Forms .DrawItemState .Disabled ) ) != 0 )
        {
          bmp = new System.Drawing.Bitmap(System.Windows.Forms.ToolStripRenderer .CreateDisabledImage( bmp ));
        }
        // Width example: a 300-pixel item with namesWidth 120 and spaceWidth 4 leaves 300 - 1 -
        // 120 - 8 = 171 pixels for the ramp, drawn one pixel inside the top-left corner.
        _e.Graphics.DrawImage( bmp ,
                               _e.Bounds.Left + 1 ,
                               _e.Bounds.Top + 1 ,
                               _e.Bounds.Width - 1 - namesWidth - 2* spaceWidth,
                               _e.Bounds.Height - 1
                             );
        _e.Graphics.CompositingMode = System.Drawing.Drawing2D .CompositingMode .SourceOver ;

       if ( FShowNames )
          {
          strF = new System.Drawing.StringFormat();
          // Right-to-left combos align the name to the far edge of its column.
          if ( ((System.Windows.Forms.ComboBox)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes )
                  strF.Alignment = System.Drawing.StringAlignment.Far ;
          else
                  strF.Alignment = System.Drawing.StringAlignment.Near ;

          string   _s    = LorlaRel.RENNORIX.__Global.GisColorRampList()[index].Name ;
          // The name column starts namesWidth + spaceWidth from the right edge. The text is
          // centred vertically by halving the item height minus the height of a line with both an
          // ascender and a descender.
          System.Drawing.RectangleF _r = new System.Drawing.RectangleF(
              _e.Bounds.Right - namesWidth - spaceWidth,
              _e.Bounds.Top  + LorlaRel .RTL .__Global .RoundS(
                  (_e.Bounds.Height - _e.Graphics .MeasureString( "Ay", _e.Font ).Height) / 2),
              namesWidth, _e.Bounds.Height
              ) ;
          _e.Graphics.DrawString( _s, _e.Font,
                                  new System.Drawing.SolidBrush( _e.ForeColor ),
                                  _r, strF
                                );
          }

        _e.DrawFocusRectangle();
    }

        /// <summary>
        /// Calls the FOnChange handler, if one is set, with this wrapper rather than the WinForms
        /// combo as the argument.
        /// </summary>
        internal void doChange ( object _sender
                               )
        {
        if ( FOnChange != null )
        {
        FOnChange .Invoke ( this ) ;
        }
        }

        /// <summary>
        /// Fires on any SelectedIndex change, including the ones made by Fill and fset_Index.
        /// </summary>
        internal void comboBox_SelectedValueChanged_ ( object sender ,
                                                       System.EventArgs e
                                                      )
        {
        doChange ( sender ) ;
        }

        #region Protected properties
            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Mode ( DRAROVEL_ColorMapMode value ) {
            // These setters only store the value. Ramps already listed are not refiltered or
            // redrawn until Fill runs again.
            if ( value != FMode )
               FMode = value ;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_ColorSchemas ( DRAROVEL_ColorSchema value ) {
            // Fill tests these flags with a bitwise AND against each ramp's MapType, so any
            // combination of groups can be listed.
            if ( value != FColorSchemas )
               FColorSchemas = value ;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Reverse ( bool value ) {
            if ( value != FReverse )
               FReverse = value ;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_ShowNames ( bool value ) {
            if ( value != FShowNames )
               FShowNames = value ;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Index ( int value ) {
             ((System.Windows.Forms.ComboBox)oControl).SelectedIndex = ( int )value;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
         protected internal override int fget_Index (  ) {
             int _value ;
             // This is the combo position, not the ramp-list position; -1 means no selection.
             _value = ((System.Windows.Forms.ComboBox)oControl).SelectedIndex;
             return _value;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        protected internal override void fset_Height ( int value ) {
                base .fset_Height ( value ) ;
                // Non-positive heights leave ItemHeight unchanged. Otherwise the height is scaled
                // by Context.PPIFix and rounded, so 20 at a factor of 1.5 becomes 30.
                if ( value > 0 )
               ((System.Windows.Forms.ComboBox)oControl).ItemHeight = ( int )(LorlaRel .RTL .__Global .RoundS( value * Context.PPIFix ));
            }
            #endregion Protected properties

            #region Public methods

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
             protected internal override string fget_Item ( int i ) {
             string _value ;
             // Item text is the ramp name added by Fill, which is a combo position and not a
             // ramp-list position.
             _value = ((System.Windows.Forms.ComboBox)oControl).Items[( System.Int32 )( (System.Int32)( i ) )].ToString();
             return _value;
         }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
             protected internal override int fget_ItemCount (  ) {
             int _value ;
             _value = ((System.Windows.Forms.ComboBox)oControl).Items.Count ;
             return _value;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override LorlaRel .RENNORIX .DRAROVEL_ColorMap[] Value (
            int _index = -1
        )
        {
        DRAROVEL_ColorMap[] result ;
        int dIdx ;

        // Returns null when nothing is selected. Otherwise the selected combo index is mapped
        // through AIdx, and that ramp is realized with the current Mode, the requested _index and
        // FReverse.
        if ( ( ( ( System.Windows.Forms.ComboBox )oControl ).SelectedIndex >= 0 ) &&
             ( ( ( System.Windows.Forms.ComboBox )oControl ).SelectedIndex < LorlaRel.RENNORIX.__Global.GisColorRampList().Count ) )
        {
            dIdx = AIdx[((System.Windows.Forms.ComboBox)oControl).SelectedIndex] ;
            result = LorlaRel.RENNORIX.__Global.GisColorRampList()[dIdx].RealizeColorMap(  Mode,
                                                                       _index,
                                                                       FReverse
                                                                     ) ;
        }
        else {
            result = null ;
        }
        
        return result ;
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void Fill (
        )
        {
        // While bLock is set, Fill does nothing and the current list and bitmaps stay in place.
        if ( bLock ) return;

        int i ;
        System.Drawing.Bitmap bmp;
        int cnt  ;

        System.Drawing.Graphics _graphics;
        LorlaRel .RENNORIX .DRAROVEL_ColorMap[] cMaps;
        LorlaRel .RENNORIX .DRAROVEL_ColorMap c1;
        LorlaRel .RENNORIX .DRAROVEL_ColorMap  c2;
        long col1;
        long col2;
        int i1 ;
        int i2 ;

        {
            // The old bitmap list is released through an object variable because FreeObject takes
            // a ref object, and the result is cast back into bmpMap.
            object _obj = bmpMap ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj ) ;
            bmpMap = ( LorlaRel.RTL.TObjectList <System.Object > )_obj ;
        }

        ((System.Windows.Forms.ComboBox)oControl).SelectedIndex = -1;

        // The count is read again after Init, so a list initialised here is listed in this pass.
        cnt  = (LorlaRel.RENNORIX.__Global.GisColorRampList().Count);
        if ( cnt == 0 ) {
            LorlaRel.RENNORIX.__Global.GisColorRampList().Init();
            cnt  = (LorlaRel.RENNORIX.__Global.GisColorRampList().Count);
        }

        bmpMap = new LorlaRel.RTL.TObjectList <System.Object >  ( true );

        for ( i=0; i<=cnt-1 ; i+=1 ) {
            // Ramps whose MapType shares no flag with FColorSchemas are skipped here and in the
            // item loop below, so bitmap n and combo item n describe the same ramp.
            if ( ( LorlaRel.RENNORIX.__Global.GisColorRampList()[i].MapType & FColorSchemas ) == 0 ) {
                continue;
            }

            // Each preview is a strip as wide as the control and one pixel high, later stretched
            // to the item height. Pixels that no segment covers stay blank.
            bmp = new System.Drawing.Bitmap( Width, 1);

            _graphics = System.Drawing.Graphics.FromImage(bmp);

            cMaps = LorlaRel.RENNORIX.__Global.GisColorRampList()[i].RealizeColorMap( Mode, 0, FReverse );

            // Consecutive stop pairs form segments, so a null map or one with fewer than two stops
            // yields no segments.
            for ( i1=0; i1<=( cMaps == null ? 0 : ((System.Array)( cMaps )).Length ) - 1-1 ; i1+=1 )
            {
                c1 = cMaps[i1];
                c2 = cMaps[i1+1];

                // A stop's Index is a percentage of the width. With Width 200, stops at 0, 50 and
                // 100 give segments covering columns 0 to 100 and 100 to 200.
                col1 = LorlaRel .RTL .__Global .RoundS( Width * c1.Index / 100 );
                col2 = LorlaRel .RTL .__Global .RoundS( Width * c2.Index / 100 );

                comboBox_DrawColorRamp_( _graphics,
                    new System.Drawing.Rectangle(( int )((long)(col1)), 0,
                                          ( int )((long)((long)(col2)-(long)(col1))), 1),
                    c1.RGB, c2.RGB, FMode
                );
            }

            _graphics.Dispose();

            bmpMap.Add( bmp );

            // Every twentieth ramp-list position pumps the message queue so a long fill keeps the
            // UI responsive; skipped ramps at those positions do not trigger it.
            if ( (i % 20) == 0 ) {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        // Array.Resize creates the array when AIdx is still null and sizes it to one slot per
        // rendered bitmap.
        System.Array .Resize ( ref AIdx, bmpMap.Count );

        ((System.Windows.Forms.ComboBox)oControl).BeginUpdate();
        try {
            ((System.Windows.Forms.ComboBox)oControl).Items.Clear();
            // Items.Add returns the new item's position, which AIdx maps back to ramp-list
            // position i2.
            for ( i2=0; i2<=cnt-1 ; i2+=1 ) {
                if ( ( LorlaRel.RENNORIX.__Global.GisColorRampList()[i2].MapType & FColorSchemas ) == 0 ) {
                    continue;
                }

                i1 = ((System.Windows.Forms.ComboBox)oControl).Items.Add( LorlaRel.RENNORIX.__Global.GisColorRampList()[i2].Name );
                AIdx[i1] = i2 ;
            }
        }
        finally {
            ((System.Windows.Forms.ComboBox)oControl).EndUpdate();
            // Selecting the first item after EndUpdate raises SelectedValueChanged and so
            // FOnChange; an empty list stays at -1.
            if ( ((System.Windows.Forms.ComboBox)oControl).Items.Count > 0 )
                ((System.Windows.Forms.ComboBox)oControl).SelectedIndex = 0;
        }
        }

            /// <summary>
            /// {@inheritDoc }
            /// </summary>
        public override void SetFocus (
        )
        {
        ((System.Windows.Forms.ComboBox)oControl).Focus();
        }
        #endregion Public methods
    }
}
