/*
 * Implements a WinForms combo box whose drop-down items are colour ramps, each painted as a
 * gradient strip with an optional name to its right. Fill lists every ramp from the shared
 * GisColorRampList() whose MapType shares a bit with FColorSchemas, then starts a 250 ms one-shot
 * timer. The timer's PopulateColorsCallback renders each listed ramp into a one-pixel-high bitmap
 * and stores it in the shared GradientMapCache under a key built from the ramp name, colour map
 * mode and reverse flag. The owner-draw handler only stretches those cached bitmaps, so an item
 * stays blank until the callback has run. Changing mode, schema filter, reverse or name display
 * calls Fill again, and a selection change reaches the FOnChange handler through Changed and
 * Notify.
 */
using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
using static LorlaRel.RENNORIX.PVL.__Global;

namespace LorlaRel.RENNORIX.PVL // PVL
{
    namespace Internal
    {
        /// <summary>
        /// Native WinForms side of the colour ramp combo box; the IGIS_PvlColorRampComboBox members
        /// are explicit implementations that forward to the protected internal fget_/fset_ methods,
        /// so overriding those methods also changes the interface behaviour.
        /// </summary>
        internal class DRAROVEL_PvlColorRampComboBoxWinForm : DRAROVEL_PvlControlWinForms,
                                               IGIS_PvlColorRampComboBox
        { // class DRAROVEL_PvlColorRampComboBoxWinForm

            #region Variables
                /// <summary>
                /// Pixel width of the widest ramp name, used to reserve room for names on the right
                /// of each item; 0 means not yet measured.
                /// </summary>
                private     int                         iMaxLen ;                
                /// <summary>
                /// Pixel width of a single space, used as padding around the name column; 0 means
                /// not yet measured.
                /// </summary>
                private     int                         iCharLen ;                
                /// <summary>
                /// One-shot timer that defers bitmap rendering until after Fill returns; it is
                /// enabled by Fill and disabled again at the start of PopulateColorsCallback.
                /// </summary>
                private     DRAROVEL_Timer                  oTimer;
                /// <summary>
                /// When true, PopulateColorsCallback returns without rendering bitmaps; Fill still
                /// clears and re-adds the items.
                /// </summary>
                protected   bool                        bLocked;
                protected   DRAROVEL_PvlEvent               FOnChange;
                /// <summary>
                /// Bit flags tested with a bitwise AND against each ramp's MapType; a ramp is
                /// listed when at least one bit matches.
                /// </summary>
                protected   DRAROVEL_ColorSchema            FColorSchemas ;
                protected   DRAROVEL_ColorMapMode           FColorMapMode;
                protected   bool                        FReverseMode;
                protected   bool                        FShowNames;

            #endregion Variables

            #region Private

                // Draw a gradient between two colors.
                internal void DrawColor( System.Drawing.Graphics _canvas ,
                                         Rectangle               _rect   ,
                                         DRAROVEL_Color              _from   ,
                                         DRAROVEL_Color              _to     ,
                                         DRAROVEL_ColorMapMode       _mode
                                       )
                { // DrawColor
                    int     w ;
                    int     x ;
                    double  dr, dg, db ;
                    byte    r, g, b ;

                    // Width of the target rectangle in pixels; forced to 1 when zero so that the
                    // per-column step below never divides by zero.
                    w = _rect.Right - _rect.Left ;
                    if ( w == 0 )
                        w = 1 ;

                    // Per-column change of each channel; for example, R going from 0 to 200 over w
                    // = 100 gives dr = 2 per column.
                    dr = ( _to.R - _from.R ) / (double)w ;
                    dg = ( _to.G - _from.G ) / (double)w ;
                    db = ( _to.B - _from.B ) / (double)w ;

                    // Continuous mode draws one vertical line per column with interpolated colour;
                    // any other mode fills the whole rectangle with the start colour, giving flat
                    // colour bands.
                    if ( _mode == DRAROVEL_ColorMapMode.Continuous )
                    {
                        x = 0 ;
                        for ( int i = _rect.Left ; i < _rect.Right ; i++ )
                        { // for i
                            // Column x gets from + dr*x, clamped to 0..255 before the byte cast;
                            // with dr = 2, column 10 gets R = 20. The last column is x = w - 1, so
                            // the band stops one step short of _to, which becomes the start colour
                            // of the next band.
                            r = (byte)Math.Max( 0, Math.Min( 255, _from.R + CeilS( dr * x ) ) ) ;
                            g = (byte)Math.Max( 0, Math.Min( 255, _from.G + CeilS( dg * x ) ) ) ;
                            b = (byte)Math.Max( 0, Math.Min( 255, _from.B + CeilS( db * x ) ) ) ;
                            _canvas.DrawLine( new Pen( System.Drawing.Color.FromArgb( r, g, b ), 1 ),
                                              i, _rect.Top, i, _rect.Bottom
                                            ) ;
                            x++ ;
                        } // for i
                    }
                    else
                        _canvas.FillRectangle( new SolidBrush( WinFormsColor( _from ) ), _rect ) ;
                } // DrawColor

                // Handling native event.
                internal void Draw( object sender ,  DrawItemEventArgs e )
                { // Draw
                    int     n ;  
                    Bitmap  bmp = null ;
                    RectangleF R;
                    StringFormat SF;
                    string s;
            
                    DRAROVEL_GradientMap g;

                    // An index of -1 means no list item index was supplied, so the ramp name is
                    // taken from the current selection instead.
                    if ( e.Index == -1 )
                        g = GisColorRampList().ByName((this.oControl as ComboBox).SelectedItem.ToString());
                    else
                        g = GisColorRampList().ByName((this.oControl as ComboBox).Items[e.Index].ToString());

                    // A ramp with no colour map entries is skipped entirely, leaving even the item
                    // background unpainted.
                    n = ( g.Map == null ) ? 0 : g.Map.Length ;
                    if ( n == 0 )
                        return ;

                    // The space width is measured once with the item font and reused on later
                    // draws.
                    if ( iCharLen == 0 )
                        iCharLen = RoundS(e.Graphics.MeasureString(new String(' ', 1), e.Font).Width);

                    // Measures each ramp name and keeps the largest width; the loop runs once per
                    // combo item but reads names from the ramp list at the same indices.
                    if ( iMaxLen == 0 )
                        for ( int i = 0 ; i < (this.oControl as ComboBox).Items.Count ; i++ )
                            iMaxLen = Max(iMaxLen , RoundS(e.Graphics.MeasureString(GisColorRampList()[i].Name ,
                                                                                    e.Font
                                                                                   ).Width
                                                          )
                                        
                                         ) ;

                    // With names hidden, both widths are zeroed so the strip fills the item;
                    // because they are zero again, they are remeasured on every draw while names
                    // stay hidden.
                    if ( !FShowNames )
                    {
                        iCharLen = 0 ;
                        iMaxLen  = 0 ;
                    }
            
                    // Clears the item area, border included, to the back colour, so the selection
                    // highlight shows around the strip.
                    e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
                    e.Graphics.DrawRectangle(new Pen(e.BackColor, 1), e.Bounds);

                    // If the timer has not yet rendered this ramp for the current mode and reverse
                    // setting, the item is left as plain background; the Refresh at the end of
                    // PopulateColorsCallback repaints it later.
                    if ( !LoadColorMapFromDir(g.Name,
                                                  ref bmp
                                                 )
                       )
                        return ;

                    // The cached bitmap is one pixel high and is stretched to the item size;
                    // nearest-neighbour sampling with half-pixel offset keeps band edges sharp
                    // instead of blurring them, and SourceCopy writes the pixels without blending.
                    e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    e.Graphics.CompositingMode = CompositingMode.SourceCopy;
                    // For a disabled item, a greyed copy of the cached bitmap is drawn, so the
                    // cached bitmap itself is not altered.
                    if ( ( e.State & DrawItemState.Disabled ) != 0 )
                        bmp = new Bitmap(ToolStripRenderer.CreateDisabledImage((Image)bmp));

                    // The strip width leaves room for the name plus two spaces; for example, with
                    // a bounds width of 200, iMaxLen 60 and iCharLen 4, it is 200 - 1 - 60 - 8 =
                    // 131 pixels.
                    e.Graphics.DrawImage(bmp, 
                                         e.Bounds.Left + 1, 
                                         e.Bounds.Top + 1, 
                                         e.Bounds.Width  - 1 - iMaxLen - iCharLen * 2, 
                                         e.Bounds.Height - 1);

                    // Restores normal alpha blending so that the text drawn next is anti-aliased
                    // over the background.
                    e.Graphics.CompositingMode = CompositingMode.SourceOver;

                    if ( FShowNames )
                    {
                        SF = new StringFormat();
                        // Right-to-left combo boxes align the name to the far edge of its column.
                        if ( (this.oControl as ComboBox).RightToLeft == RightToLeft.Yes )
                            SF.Alignment = StringAlignment.Far;
                        else
                            SF.Alignment = StringAlignment.Near;

                        s = g.Name;

                        // The name column starts one space left of iMaxLen from the right edge;
                        // its top is centred using the height of "Ay". For example, an item 20 px
                        // high with a text height of 14 gives a top offset of 3.
                        R = new RectangleF(e.Bounds.Right - iMaxLen - iCharLen, 
                                             e.Bounds.Top + RoundS( ( e.Bounds.Height -
                                                                      e.Graphics.MeasureString( "Ay", e.Font ).Height
                                                                    ) / 2f
                                                                  ),
                                             iMaxLen,                                
                                             e.Bounds.Height);
                        e.Graphics.DrawString(s, e.Font, 
                                                new SolidBrush(e.ForeColor), 
                                                R,
                                                SF
                                             );
                    }
                    // Draws the focus rectangle only when the item state calls for it, which the
                    // event args decide.
                    e.DrawFocusRectangle();
                }

                internal void Notify(object sender )
                {
                    // Invokes the change handler with this control as the argument; nothing
                    // happens if no handler was set.
                    if ( FOnChange != null )
                        FOnChange( this );
                }

                internal void Changed( Object sender, EventArgs e )
                {
                    // Handler for the combo box SelectedValueChanged event wired in doCreate,
                    // forwarding every selection change to Notify.
                    Notify(oParent);
                }

                internal bool LoadColorMapFromDir(String name, ref Bitmap bm)
                {
                    // The cache key combines the name, the mode name and the reverse flag, for
                    // example "<name>|Continuous|False", so each ramp can have one bitmap per mode
                    // and direction.
                    return GradientMapCache.TryGetValue( name + "|" +
                                                         FColorMapMode.ToString()+ "|" +
                                                         FReverseMode.ToString() ,
                                                         out bm )    ;
                }
                internal void SaveColorMapToDir(String name, Bitmap bm)
                {
                    // Adds under the same key format as LoadColorMapFromDir; in this class it is
                    // called only after a lookup for that key has missed.
                    GradientMapCache.Add( name + "|" +
                                          FColorMapMode.ToString()+ "|" +
                                          FReverseMode.ToString(),
                                          bm
                                        );
                }

                internal void PopulateColorsCallback( Object sender )
                {
                    int                   i, j ;
                    Bitmap                bmpFromFile = null;
                    DRAROVEL_GradientMap      cmir;
                    
                    // Switched off first so that the callback runs once per Fill rather than
                    // repeating every 250 ms.
                    oTimer.Enabled = false ;
                    
                    // Returning here while locked also leaves the timer off, so no rendering
                    // happens until Fill or Unlock enables it again.
                    if ( bLocked )
                        return;

                    j = GisColorRampList().Count  ;

                    // If the shared ramp list is empty it is initialised, and the count is read
                    // again afterwards.
                    if ( j == 0 )
                        GisColorRampList().Init();
                    j = GisColorRampList().Count ;
                    for ( i = 0 ; i < j ; i++ )
                    { // for i
                        // Uses the same schema filter as Fill, so only ramps that can appear in
                        // the list get bitmaps.
                        if ( ( GisColorRampList()[i].MapType & FColorSchemas ) == 0 ) continue ;

                        cmir = GisColorRampList()[i] ;

                        // Only ramps with no bitmap for the current mode and reverse key are
                        // rendered; bitmaps already cached are reused.
                        if ( !LoadColorMapFromDir( cmir.Name , ref bmpFromFile ) )
                        {
                            // Width follows the control width and height is one pixel; Draw
                            // stretches the bitmap vertically to the item height.
                            bmpFromFile = new Bitmap(
                                                     fget_Width(),
                                                     1
                                                    );

                            using (System.Drawing.Graphics bmpG = System.Drawing.Graphics.FromImage(bmpFromFile))
                            { // using bmpG

                                // Expands the ramp into colour stops for the current mode and
                                // reverse flag; each stop's Index is treated as a percentage of
                                // the width.
                                DRAROVEL_ColorMap[] cm = cmir.RealizeColorMap( fget_Mode()  , 0 , fget_Reverse() );
                                int c = cm == null ? 0 : cm.Length ;
                                // Draws one band between each pair of adjacent stops, so c stops
                                // give c - 1 bands and fewer than two stops leave the bitmap
                                // undrawn.
                                for ( int cmi = 0; cmi < c - 1; cmi++)
                                { // for cmi
                                    DRAROVEL_ColorMap cmfrom = cm[cmi];
                                    DRAROVEL_ColorMap cmto   = cm[cmi + 1];
                                    // Band edges come from the stop percentages; for example, at
                                    // width 200, stops at 25 and 50 give a band from x = 50 that
                                    // is 50 pixels wide.
                                    DrawColor(bmpG,
                                              new Rectangle((int)RoundS(fget_Width()  * cmfrom.Index / 100.0),
                                                            0,
                    (int)(RoundS(fget_Width()  * cmto.Index   / 100.0) - RoundS(fget_Width()  * cmfrom.Index / 100.0)),
                                                            1),
                                              cmfrom.RGB,
                                              cmto.RGB,
                                              FColorMapMode
                                             );
                                } // for cmi
                            }  // using bmpG

                            SaveColorMapToDir( cmir.Name , bmpFromFile );

                            // Every twentieth ramp index that needed rendering yields to the
                            // message loop so that the UI keeps responding during a long first
                            // fill.
                            if ( i % 20 == 0 )
                                System.Windows.Forms.Application.DoEvents() ;
                        } // if LoadColorMapFromDir
                    } // for i

                    (this.oControl as ComboBox).Refresh() ;
                }

            #endregion

            #region IGIS_PvlColorRampComboBox

                /// <summary>
                ///   Color map mode.
                /// </summary>
                protected internal DRAROVEL_ColorMapMode fget_Mode()
                { // get Mode
                    return FColorMapMode ;
                } // get Mode

                DRAROVEL_ColorMapMode IGIS_PvlColorRampComboBox.fget_Mode()
                { // get Mode
                    return fget_Mode();
                } // get Mode
                
                /// <summary>
                ///   Set Color ramp combo box mode.
                /// </summary>
                /// <param name="_value">
                ///   mode  
                /// </param>
                protected internal virtual void fset_Mode(DRAROVEL_ColorMapMode _value)
                { // set Mode
                    // Changing the mode changes the cache key used by Draw, so Fill is run to
                    // restart the timer and render bitmaps for the new mode.
                    if ( _value != FColorMapMode )
                    { // mode selected
                        FColorMapMode = _value;
                        Fill();
                    } // mode selected
                } // set Mode

                void IGIS_PvlColorRampComboBox.fset_Mode( DRAROVEL_ColorMapMode _value )
                { // set Mode
                   fset_Mode(_value);
                } // set Mode


                /// <summary>
                ///   Selected item's index from the list.
                /// </summary>
                protected internal int fget_Index()
                { // get Index
                    // Returns -1 when nothing is selected.
                    return (this.oControl as ComboBox).SelectedIndex  ;
                } // get Index
                
                int IGIS_PvlColorRampComboBox.fget_Index()
                { // get Index
                    return fget_Index();
                } // get Index


                /// <summary>
                ///   Set selected index from the combo box.
                /// </summary>
                /// <param name="_value">
                ///   index value
                /// </param>
                protected internal void fset_Index(int _value)
                { // set Index
                    (this.oControl as ComboBox).SelectedIndex = _value  ;
                } // set Index

                void IGIS_PvlColorRampComboBox.fset_Index(int _value)
                { // set Index
                   fset_Index(_value);
                } // set Index

                /// <summary>
                ///   Color ramp name.
                /// </summary>
                protected internal string fget_ColorRampName()
                { // get ColorRampName
                    return (this.oControl as ComboBox).SelectedItem.ToString()  ;
                } // get ColorRampName

                string IGIS_PvlColorRampComboBox.fget_ColorRampName()
                { // get ColorRampName
                    return fget_ColorRampName(); 
                } // get ColorRampName


                /// <summary>
                ///   Set color ramp name.
                /// </summary>
                /// <param name="_value">
                ///   name value
                /// </param>
                protected internal void fset_ColorRampName(String _value)
                { // set ColorRampName
                    // A name not in the list is ignored and the selection stays as it was.
                    if ( (this.oControl as ComboBox).Items.Contains(_value) )
                        (this.oControl as ComboBox).SelectedIndex = (this.oControl as ComboBox).Items.IndexOf(_value)  ;
                } // set ColorRampName

                void IGIS_PvlColorRampComboBox.fset_ColorRampName( String _value )
                { // set ColorRampName
                   fset_ColorRampName( _value ) ;
                } // set ColorRampName

                /// <summary>
                ///   Read an element from the combo box.
                /// </summary>
                /// <param name="_index">
                ///   index
                /// </param>
                /// <returns>
                ///   item value
                /// </returns>
                protected internal string fget_Item(int _index)
                { // get Item
                    return (this.oControl as ComboBox).Items[_index].ToString() ;
                } // get Item

                string IGIS_PvlColorRampComboBox.fget_Item(int _index)
                { // get Item
                    return fget_Item(_index);
                } // get Item


                /// <summary>
                ///   Returns number of items in the list.
                /// </summary>
                protected internal int fget_ItemCount()
                { // get ItemCount
                    return (this.oControl as ComboBox).Items.Count ;
                } // get ItemCount

                int IGIS_PvlColorRampComboBox.fget_ItemCount()
                { // get ItemCount
                    return fget_ItemCount();
                } // get ItemCount


                /// <summary>
                ///   Color ramp's schema filter used when filling the list.
                ///   For details see DRAROVEL_ColorSchema.
                /// </summary>
                protected internal DRAROVEL_ColorSchema fget_ColorSchemas()
                { // get ColorSchemas
                    return FColorSchemas ;
                } // get ColorSchemas

                DRAROVEL_ColorSchema IGIS_PvlColorRampComboBox.fget_ColorSchemas()
                { // get ColorSchemas
                    return fget_ColorSchemas();
                } // get ColorSchemas


                /// <summary>
                ///   Set ColorSchemas property value.
                /// </summary>
                /// <param name="_value">
                ///   value
                /// </param>
                protected internal virtual void fset_ColorSchemas(DRAROVEL_ColorSchema _value)
                { // set ColorSchemas
                    // Changing the filter rebuilds the item list; the selection is restored by
                    // position, not by name.
                    if ( _value != FColorSchemas )
                    { // value selected
                        FColorSchemas = _value;
                        Fill();
                    } // value selected
                } // set ColorSchemas

                void IGIS_PvlColorRampComboBox.fset_ColorSchemas( DRAROVEL_ColorSchema _value )
                { // set ColorSchemas
                   fset_ColorSchemas(_value);
                } // set ColorSchemas

                /// <summary>
                ///   Reverse color mode.
                /// </summary>
                protected internal bool fget_Reverse()
                { // get Reverse
                    return FReverseMode ;
                } // get Reverse

                bool IGIS_PvlColorRampComboBox.fget_Reverse()
                { // get Reverse
                    return fget_Reverse();
                } // get Reverse


                /// <summary>
                ///   Set reverse color mode.
                /// </summary>
                /// <param name="_value">
                ///   value
                /// </param>
                protected internal virtual void fset_Reverse(bool _value)
                { // set Reverse
                    if ( _value != FReverseMode )
                    { // reverse selected
                        FReverseMode = _value;
                        Fill();
                    } // reverse selected
                } // set Reverse

                void IGIS_PvlColorRampComboBox.fset_Reverse( bool _value )
                { // set Reverse
                    fset_Reverse( _value );
                } // set Reverse


                /// <summary>
                ///   Showing names.
                /// </summary>
                protected internal bool fget_ShowNames()
                { // get ShowNames
                    return FShowNames ;
                } // get ShowNames

                bool IGIS_PvlColorRampComboBox.fget_ShowNames()
                { // get ShowNames
                    return fget_ShowNames();
                } // get ShowNames


                /// <summary>
                ///   Set showing names.
                /// </summary>
                /// <param name="_value">
                ///   true to show names
                /// </param>
                protected internal virtual void fset_ShowNames(bool _value)
                { // set ShowNames
                    if ( _value != FShowNames )
                    { // value selected
                        FShowNames = _value;
                        Fill();
                    } // value selected
                } // set ShowNames

                void IGIS_PvlColorRampComboBox.fset_ShowNames( bool _value )
                { // set ShowNames
                    fset_ShowNames( _value );
                } // set ShowNames


                /// <summary>
                ///   On change event.
                /// </summary>
                protected internal DRAROVEL_PvlEvent fget_OnChange()
                { // get OnChange
                    return FOnChange ;
                } // get OnChange

                DRAROVEL_PvlEvent IGIS_PvlColorRampComboBox.fget_OnChange()
                { // get OnChange
                    return fget_OnChange() ;
                } // get OnChange

                /// <summary>
                ///   Set OnChange event.
                /// </summary>
                /// <param name="_value">
                ///   value
                /// </param>
                protected internal void fset_OnChange(DRAROVEL_PvlEvent _value)
                { // set OnChange
                    FOnChange = _value;
                } // set OnChange

                void IGIS_PvlColorRampComboBox.fset_OnChange(DRAROVEL_PvlEvent _value)
                { // set OnChange
                    fset_OnChange( _value ) ;
                } // set OnChange


                /// <summary>
                ///   Property value.
                /// </summary>
                protected internal DRAROVEL_GradientMap fget_Value()
                { // get Value

                    DRAROVEL_GradientMap ccs_value;
                    // The selected index is checked against the size of the full ramp list, then
                    // the ramp is looked up by the selected item's text.
                    if ( (oControl as ComboBox).SelectedIndex >= 0 &&
                         (oControl as ComboBox).SelectedIndex  < GisColorRampList().Count
                        )
                    {
                        // Stamps the current reverse flag and mode onto the object ByName
                        // returned, and sets DefaultSubClass to 0.
                        ccs_value = GisColorRampList().ByName( (oControl as ComboBox).SelectedItem.ToString() ) ;
                        ccs_value.DefaultReverse      = FReverseMode;
                        ccs_value.DefaultColorMapMode = FColorMapMode;
                        ccs_value.DefaultSubClass     = 0;
                    }
                    else
                        ccs_value = null;

                    return ccs_value;
                } // get Value

                DRAROVEL_GradientMap IGIS_PvlColorRampComboBox.fget_Value()
                { // get Value
                    return fget_Value();
                } // get Value

                /// <summary>
                ///   Set value property.
                /// </summary>
                /// <param name="_value">
                ///   value
                /// </param>
                protected internal virtual void fset_Value(DRAROVEL_GradientMap _value)
                { // set Value
                    int     i ;
                    string  s ;
                    bool    bexists = false ;
                    for ( i = 0; i < (oControl as ComboBox).Items.Count; i++)
                    { // for i
                        s = (oControl as ComboBox).Items[i].ToString();
                        // Matching is by substring, so the first item whose text contains the ramp
                        // name is taken.
                        if ( s.Contains(_value.Name) )
                        { // s contains _value.Name
                            // Reverse and mode are applied before the index because each may call
                            // Fill, which rebuilds the items; selecting afterwards keeps index i.
                            fset_Reverse(_value.DefaultReverse);
                            fset_Mode(_value.DefaultColorMapMode);
                            fset_Index(i);
                            bexists = true;
                            break;
                        } // s contains _value.Name
                    } // for i
                    // An unknown ramp is appended both to the combo items and to the shared ramp
                    // list, but it is not selected.
                    if ( !bexists )
                    { // !bexists
                        (oControl as ComboBox).Items.Add(_value.Name) ;
                        GisColorRampList().Add( _value );
                    } // !bexists
                } // set Value

                void IGIS_PvlColorRampComboBox.fset_Value(DRAROVEL_GradientMap _value)
                { // set Value
                   fset_Value(_value);
                } // set Value

            #endregion
            #region PVLInternals

                /// <summary>
                ///   Height property.
                /// </summary>
                protected internal override void fset_Height( int _value )
                { // overrides DRAROVEL_PvlControl
                  base.fset_Height(_value);
                  // Item height is scaled by the context's PPIFix; for example, 20 at a factor of
                  // 1.5 gives 30. Non-positive values leave ItemHeight unchanged.
                  if ( _value > 0 )
                      ( oControl as ComboBox ).ItemHeight = RoundS(_value * oContext.PPIFix )  ;
                } // overrides DRAROVEL_PvlControl

                /// <summary>
                ///   Fill a combo box with items.
                /// </summary>
                public void Fill()
                { // Fill
                    int i, j;
                    int f = 0;
                    // Remembers the selected position, or 0 when nothing is selected, so that it
                    // can be restored after the list is rebuilt.
                    if ( (this.oControl as ComboBox).SelectedIndex > -1 )
                        f = (this.oControl as ComboBox).SelectedIndex;

                    j = GisColorRampList().Count ;

                    // Initialises the shared ramp list on first use, as PopulateColorsCallback
                    // also does.
                    if ( j == 0 )
                        GisColorRampList().Init();

                    (this.oControl as ComboBox).BeginUpdate();
                    // The finally block restores the selection and ends the update even if adding
                    // items throws, so the control is not left in BeginUpdate state.
                    try
                    {
                        (this.oControl as ComboBox).Items.Clear();
                        j = GisColorRampList().Count ;

                        for ( i = 0 ; i < j ; i++ )
                        { // for i
                            // Skips ramps whose MapType shares no bit with the schema filter.
                            if ( ( GisColorRampList()[i].MapType & FColorSchemas ) == 0 )
                                continue ;
                            (this.oControl as ComboBox).Items.Add(GisColorRampList()[i].Name);
                        } // for i
                    }
                    finally
                    {
                        (this.oControl as ComboBox).SelectedIndex = Math.Min( f, (this.oControl as ComboBox).Items.Count - 1 );
                        (this.oControl as ComboBox).EndUpdate();
                    }
                    // Bitmaps are rendered 250 ms later by PopulateColorsCallback; until then,
                    // items with no cached bitmap draw as background only.
                    oTimer.Enabled = true ;
                } // Fill

                /// <summary>
                ///   Lock combo box's values so they won't be refilled when method
                ///   Fill<b>()</b> is called. <br/>  In order to unlock them
                ///   call Unlock<b>()</b>.
                /// </summary>
                public void Lock()
                { // Lock
                    // Only blocks bitmap rendering in PopulateColorsCallback; the setters still
                    // call Fill and rebuild the item list.
                    bLocked = true;
                } // Lock



                /// <summary>
                ///   Unlock combo box's values locked before with Lock<b>()</b>.
                /// </summary>
                public void Unlock()
                { // Unlock
                    bLocked = false;
                    // Fill re-enables the timer, so bitmaps skipped while locked are rendered on
                    // the next tick.
                    Fill();
                } // Unlock


                /// <summary>
                ///   Sets focus on the control.
                /// </summary>
                public override void SetFocus()
                { // overrides DRAROVEL_PvlBase
                    (this.oControl as ComboBox).Focus() ;
                } // overrides DRAROVEL_PvlBase

                // For internal use only
                public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
                { // GetMetaClass
                    // Returns the shared MetaClass singleton that describes and constructs this
                    // class.
                    return MetaClass.Instance ;
                } // GetMetaClass

                // For internal use only
                new public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
                { // MetaClass
                    #region Variables

                        /// <summary>
                        /// Single shared instance returned by GetMetaClass.
                        /// </summary>
                        public static readonly MetaClass Instance = 
                                    new MetaClass();

                    #endregion

                    #region Constructors

                        protected internal MetaClass() : base()
                        {
                        }

                    #endregion

                    #region Functions

                        static MetaClass()
                        {
                        }
                        /// <summary>
                        /// Reports this WinForms class as the concrete type the metaclass stands
                        /// for.
                        /// </summary>
                        public override System.Type ActualType()
                        { // ActualType
                            return typeof( DRAROVEL_PvlColorRampComboBoxWinForm ) ;
                        } // ActualType
                        /// <summary>
                        /// Factory overloads that construct this class through its two public
                        /// constructors, with or without a proxy object.
                        /// </summary>
                        public override Object @new(
                            DRAROVEL_PvlContext _context,
                            IGIS_PvlBase    _parent
                        )
                        { // new
                            return new DRAROVEL_PvlColorRampComboBoxWinForm (
                                _context,
                                _parent
                            ) ;
                        } // new
                        public override Object @new(
                            DRAROVEL_PvlContext _context,
                            IGIS_PvlBase    _parent,
                            Object          _proxy
                        )
                        { // new
                            return new DRAROVEL_PvlColorRampComboBoxWinForm (
                                _context,
                                _parent,
                                _proxy
                            ) ;
                        } // new

                    #endregion Functions

                } // MetaClass

                internal override protected void doCreate( DRAROVEL_PvlContext _context )
                { // doCreate
                    // The drop-down-list style stops text entry, and fixed owner-draw routes every
                    // item through Draw, so only list names can be selected.
                    oControl = new ComboBox() ;
                    (this.oControl as ComboBox).IntegralHeight = false;
                    (this.oControl as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
                    (this.oControl as ComboBox).MaxDropDownItems = 5;
                    (this.oControl as ComboBox).DrawMode = DrawMode.OwnerDrawFixed;
                    (this.oControl as ComboBox).DrawItem += this.Draw;

                    (this.oControl as ComboBox).SelectedValueChanged += Changed;

                    (this.oControl as ComboBox).Parent = _context.NativeParent as Control ;

                    // Defaults: continuous gradients, all four listed schema groups, and names
                    // shown.
                    FColorMapMode          = DRAROVEL_ColorMapMode.Continuous;
                    FColorSchemas          = DRAROVEL_ColorSchema.Diverging |
                                             DRAROVEL_ColorSchema.Miscellaneous |
                                             DRAROVEL_ColorSchema.Qualitative |
                                             DRAROVEL_ColorSchema.Sequential ;
                    FShowNames             = true;
                    iMaxLen                = 0;
                    iCharLen               = 0;

                    // The timer is created disabled and first starts when Fill runs.
                    oTimer = new DRAROVEL_Timer();
                    oTimer.Interval = 250;
                    oTimer.OnTimer  += PopulateColorsCallback;
                    oTimer.Enabled  = false;
                } // doCreate

                internal override protected void doDestroy()
                { // doDestroy
                    // FreeObject takes an object by reference, so the timer goes through a local
                    // of type object and the result is cast back into the field before the base
                    // class is destroyed.
                    object timer = oTimer ;
                    FreeObject( ref timer );
                    oTimer = timer as DRAROVEL_Timer ;
                    base.doDestroy()   ;
                } // doDestroy

            #endregion PVLInternals

            #region ForEnumerators

                // For Enumerators
                public DRAROVEL_PvlColorRampComboBoxWinForm(
                    DRAROVEL_PvlContext _context,
                    IGIS_PvlBase    _parent
                ) : base( _context, _parent )
                {
                }

                // For Enumerators
                public DRAROVEL_PvlColorRampComboBoxWinForm(
                    DRAROVEL_PvlContext _context,
                    IGIS_PvlBase    _parent,
                    Object          _proxy
                ) : base( _context, _parent, _proxy )
                {
                }

            #endregion

        } // class DRAROVEL_PvlColorRampComboBoxWinForm
    } //namespace Internal
} //namespace LorlaRel.RENNORIX.PVL
