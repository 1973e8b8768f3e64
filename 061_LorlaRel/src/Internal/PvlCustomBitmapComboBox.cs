#if !PASCAL && !BUILDER

#pragma warning disable 1591

using System ;

using LorlaRel.RENNORIX ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.Drawing.Imaging ;
using System.IO ;
using System.IO.Compression ;
using System.Windows.Forms ;
using System.Windows.Forms.Design ;

using RTL = LorlaRel.RTL ;

using LorlaRel.RENNORIX.WinForms ;

namespace Internal
{
    using LorlaRel.RENNORIX.PVL ;

    #region Internal
    /// <summary>
    /// PVL CustomBitmap ComboBox.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    internal class PvlCustomBitmapComboBox : DRAROVEL_PvlCustomComboBoxWinForms,
                                             IGIS_PvlCustomBitmapComboBox
    {

        #region consts

        #endregion consts

        #region protected

        /// <summary>
        /// List of available Field names.
        /// </summary>
        protected RTL.TStringList      fieldslist ;

        /// <summary>
        /// Type of ComboBox.
        /// </summary>
        protected DRAROVEL_PvlCustomBitmapType oType ;

        /// <summary>
        /// Handles the GetBitmapEvent event.
        /// </summary>
        protected DRAROVEL_PvlComboBoxHelperGetBitmapEvent oGetBitmapEvent ;

        #endregion protected

        #region protected Internal

        /// <inheritdoc/>
        protected internal override void doCreate(
            DRAROVEL_PvlContext _context
        )
        {
            oControl = new ComboBox() ;
            ( oControl as ComboBox ).IntegralHeight = false ;
            ( oControl as ComboBox ).DropDownStyle  = ComboBoxStyle.DropDownList ;
            ( oControl as ComboBox ).DrawMode = DrawMode.OwnerDrawFixed ;
            ( oControl as ComboBox ).MaxDropDownItems = 5 ;
            ( oControl as ComboBox ).DrawItem += new
                DrawItemEventHandler( doDrawItem ) ;
            ( oControl as ComboBox ).DropDownClosed += new
                EventHandler( comboBoxClosed ) ;
            ( oControl as ComboBox ).SelectedValueChanged += new
                EventHandler( comboBoxValueChanged ) ;
            ( oControl as Control ).Parent = _context.NativeParent as Control ;
        }

        internal void comboBoxClosed(
            object sender, EventArgs e
        )
        {
            string res ;
            string[] arr ;
            DRAROVEL_ControlSymbology frms ;
            var frmb = default( DRAROVEL_ControlBitmap ); ;
            var frm = default( DRAROVEL_ControlFieldFactor ); ;
            string ln ;
            LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor frmSymbol ;

            string bln  = null ;
            string pvl  = null ;
            string path = null ;

            res = "" ;

            if ( ( oControl as ComboBox ).SelectedIndex == -1 )
                return ;

            arr = ( oControl as ComboBox ).Items[( oControl as ComboBox ).SelectedIndex].ToString().Split( new Char[] { '|' } ) ;
            if( arr.Length < 1 )
                return ;

            // symbol
            if ( arr[2] == "SYMBOL" )
            {
                frms = new DRAROVEL_ControlSymbology( oContext.NativeParent ) ;

                Action<DRAROVEL_PvlModalResult> mySymbologyClosed = ( _modal_result ) =>
                {
                    if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                        return ;

                    if( frms.Symbol != null )
                        res = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SYMBOL",
                                                                          frms.Symbol.Name,
                                                                          ""
                                                                        ) ;
                };

                if ( oType == DRAROVEL_PvlCustomBitmapType.Shield )
                {
                    frms.OnlySVG = true ;
                    frms.OnlyCategory = "Shields" ;
                }
                frms.Execute( "", mySymbologyClosed ) ;
            }

            // texture
            else if ( arr[2] == "TEXTURE" )
            {
                frmb = new DRAROVEL_ControlBitmap( oContext.NativeParent ) ;

                Action<DRAROVEL_PvlModalResult> myBitmapClosed = ( _modal_result ) =>
                {
                    if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                        return ;

                    res = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "TEXTURE",
                                                                      frmb.Bitmap.Path,
                                                                      ""
                                                                    ) ;
                } ;

                frmb.Execute( "", myBitmapClosed ) ;
            }

            // code
            else if ( arr[2] == "CODE" )
            {
                frmSymbol = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor( true ) ;
                try
                {
                    LorlaRel.RENNORIX.__Global.SplitParamAsText( ( sender as DRAROVEL_PvlCustomBitmapComboBox ).Value,
                                                            ref bln, ref path, ref pvl
                                                          ) ;
                    if( bln == "CODE" )
                        ln = path ;
                    else
                        ln = "" ;

                    if ( frmSymbol.Execute( ln ) == DialogResult.OK )
                        res = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                                                                          "CODE",
                                                                          "" + frmSymbol.Symbol,
                                                                          ""
                                                                        ) ;
                }
                finally
                {
                    object obj = frmSymbol ;
                    RTL.__Global.FreeObject( ref obj ) ;
                }
            }

            // Field Factor
            else if ( arr[2] == "FIELD" )
            {
                frm = new DRAROVEL_ControlFieldFactor( oContext.NativeParent ) ;

                if( ( fieldslist == null ) || ( fieldslist.Count == 0 ) )
                    throw new LorlaRel.RENNORIX.EGIS_Exception(
                                  LorlaRel.RENNORIX.__Global._rsrcna(
                                    LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS
                                  ), "", 0 );

                frm.FillFields( fieldslist ) ;
                frm.FillUnits( DRAROVEL_FieldFactorUnitsType.NoScale ) ;

                Action<DRAROVEL_PvlModalResult> myFieldFactorClosed = ( _modal_result ) =>
                {
                    if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                        return ;

                    res= LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD",
                                                                     frm.cmbFields.Text,
                                                                     ""
                                                                   ) ;
                };

                frm.Execute( myFieldFactorClosed ) ;
            }
            if ( !String.IsNullOrEmpty( res ) )
            {
                res = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                          false,
                          'B',
                          DRAROVEL_PvlComboBoxHelperPosition.Lru,
                          res, res
                      ) ;

                ( oControl as ComboBox ).Items.Insert( ( oControl as ComboBox ).Items.Count - FItemIndex,
                                                       res
                                                     ) ;

                ( oControl as ComboBox ).SelectedIndex =
                    ( oControl as ComboBox ).Items.IndexOf( res ) ;
            }
        }

        internal void doDrawItem( object sender,
                                  DrawItemEventArgs e
                               )
        {
            PvlCustomBitmapComboBox self = this ;

            string     stxt ;
            string[]   arr ;
            string     ln1, ln0 ;
            string     text ;
            string     text1, text2, text3, text4 ;
            Color      clrbk, clrtxt ;
            Rectangle  rect ;
            DRAROVEL_Bitmap bmp ;
            DRAROVEL_Font   tfnt ;
            string     key ;


            if ( e.Index == -1 )
                return ;

            stxt = ( oControl as ComboBox ).Items[e.Index].ToString() ;
            text = stxt.Split( new Char[] { '|' } )[0] ;
            text3 = stxt.Split( new Char[] { '|' } )[1] ;
            text4 = stxt.Split( new Char[] { '|' } )[2] ;

            arr  = text.Split( new Char[] { '|' } ) ;
            ln0  = text.Substring( 1 ) ;
            ln1  = text3 ;
            text1 = ln0 ;
            text2 = ln1 ;

            // Get item text and draw it
            var gg = e.Graphics ;

            if ( ( DrawItemState.Selected & ( DrawItemState )e.State ) > 0 )
            {
                clrbk  = System.Drawing.SystemColors.Highlight ;
                clrtxt = System.Drawing.SystemColors.HighlightText ;
            }
            else
            {
                clrbk  = e.BackColor ;
                clrtxt = e.ForeColor ;
            }

            rect = e.Bounds ;

            gg.FillRectangle(
                new System.Drawing.SolidBrush( clrbk ),
                rect
            ) ;
            gg.DrawRectangle(
                new System.Drawing.Pen( clrbk, 1 ),
                rect
            ) ;

            rect.X      += 1 ;
            rect.Y      += 1 ;
            rect.Width  -= 2 ;
            rect.Height -= 3 ;

            switch ( ln0[0] )
            {
                case 'C' :
                case 'c' :
                    gg.DrawString(  text2 ,
                                    e.Font,
                                    new System.Drawing.SolidBrush( clrtxt ) ,
                                    rect.Left + 4 ,
                                    rect.Top + 4
                               );
                    break ;
                case 's' :
                case 'B' :
                    tfnt = new DRAROVEL_Font() ;
                    tfnt.LoadFromFont( e.Font )  ;
                    if ( oGetBitmapEvent != null )
                    {
                        key = self.GetType().Name + "_"
                              + self.fget_Type() + "_"
                              + text4 + "_"
                              + ( rect.Width ).ToString() + "_"
                              + ( rect.Height ).ToString() + "_"
                              + ( e.ForeColor.ToArgb() ).ToString()
                              ;

                        if( !LorlaRel.RENNORIX.PVL.__Global.bitmapCache.TryGetValue( key,  out bmp ) )
                        {
                            bmp = oGetBitmapEvent( sender,
                                                   new DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs(
                                                       text4,
                                                       LorlaRel.RTL.__Global.GISColor( e.ForeColor ),
                                                       tfnt,
                                                       rect.Right - rect.Left + 1,
                                                       rect.Bottom - rect.Top + 1
                                                   ) ) ;

                            LorlaRel.RENNORIX.PVL.__Global.bitmapCache.Add( key, bmp ) ;
                        }

                        if( !DRAROVEL_Bitmap.IsNilOrEmpty( bmp ) )
                        {
                            // disabled
                            if( ( ( DrawItemState.Disabled & ( DrawItemState )e.State ) > 0 ) )
                            {
                                // we need to break this connection
                                bmp.NativeBitmap = new Bitmap(
                                                       ToolStripRenderer.CreateDisabledImage(
                                                           bmp.NativeBitmap as Bitmap
                                                       )
                                                   ) ;
                            }
                        }
                        gg.DrawImage( bmp.NativeBitmap as Bitmap, rect.Left, rect.Top ) ;
                    }
                    break;
            }
        }

        internal void comboBoxValueChanged( object sender,
                                            EventArgs e
                                          )
        {
            doValueChange( oParent ) ;
        }

        #endregion protected Internal

        #region PvlControl properties
        /// <inheritdoc/>
        protected internal override void fset_Value(
            string _par
        )
        {
            string res ;
            string key = null, par = null, tmp = null ;

            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText(
                    _par,
                    ref key, ref par, ref tmp
                ) ;

                if ( key == "STOCK" )
                    res = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                              false,
                              's',
                              DRAROVEL_PvlComboBoxHelperPosition.Top,
                              par,
                              _par
                          ) ;
                else if ( !RTL.__Global.IsStringEmpty( _par ) )
                    res = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                              false,
                              'B',
                              DRAROVEL_PvlComboBoxHelperPosition.Lru,
                              par,
                              _par
                          ) ;
                else
                    res = "" ;
            }
            catch ( Exception )
            {
                res = "" ;
            }

            if ( !RTL.__Global.IsStringEmpty( res ) )
            {
                ( oControl as ComboBox ).Items.Insert( ( oControl as ComboBox ).Items.Count - FItemIndex, res ) ;
                ( oControl as ComboBox ).SelectedIndex = ( oControl as ComboBox ).Items.Count - 1 - FItemIndex ;
            }

        }
       #endregion PvlControl properties

        #region IGIS_PvlCustomBitmapComboBox properties

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlCustomBitmapType fget_Type ()
        {
            return oType ;
        }
        DRAROVEL_PvlCustomBitmapType  IGIS_PvlCustomBitmapComboBox.fget_Type ()
        { return this.fget_Type() ; }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlComboBoxHelperGetBitmapEvent fget_GetBitmapEvent()
        {
            return oGetBitmapEvent ;
        }
        DRAROVEL_PvlComboBoxHelperGetBitmapEvent  IGIS_PvlCustomBitmapComboBox.fget_GetBitmapEvent ()
        { return this.fget_GetBitmapEvent() ; }

        /// <inheritdoc/>
        protected internal void fset_GetBitmapEvent(
            DRAROVEL_PvlComboBoxHelperGetBitmapEvent _value
        )
        {
            oGetBitmapEvent = _value ;
        }
        void IGIS_PvlCustomBitmapComboBox.fset_GetBitmapEvent(
                              DRAROVEL_PvlComboBoxHelperGetBitmapEvent _value
                         )
        { this.fset_GetBitmapEvent( _value ) ; }
        #endregion IGIS_PvlCustomBitmapComboBox properties

        #region IGIS_PvlCustomBitmapComboBox methods

        /// <inheritdoc/>
        public void FillPattern( bool showmore )
        {
            ( oControl as ComboBox ).Items.Clear() ;
            FItemIndex = 0 ;
            oType = DRAROVEL_PvlCustomBitmapType.Fill ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "SOLID",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "SOLID", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "TRANSPARENT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "TRANSPARENT", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "HORIZONTAL",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "HORIZONTAL", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "VERTICAL",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "VERTICAL", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "FDIAGONAL",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "FDIAGONAL", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "BDIAGONAL",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "BDIAGONAL", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "CROSS",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "CROSS", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DIAGCROSS",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DIAGCROSS", ""
                    )
                )
            ) ;

            FItemIndex++ ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    true,
                    'C',
                    DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                    LorlaRel.RENNORIX.__Global._rsrcna(
                        LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BITMAP
                    ) + "...", "TEXTURE"
                )
            ) ;
            if ( showmore )
            {
                FItemIndex++ ;
                (oControl as ComboBox).Items.Add(
                    LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                        true,
                        'C',
                        DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL
                        ) + "...","SYMBOL"
                    )
                ) ;
            }
           (oControl as ComboBox).SelectedIndex = 0 ;
        }

        /// <inheritdoc/>
        public void FillStyle( bool showmore )
        {
            ( oControl as ComboBox ).Items.Clear() ;
            FItemIndex = 0 ;
            oType = DRAROVEL_PvlCustomBitmapType.Outline ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "SOLID",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "SOLID", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DASH",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DASH", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DOT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DOT", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DASHDOT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DASHDOT", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DASHDOTDOT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DASHDOTDOT", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "CLEAR",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "CLEAR", ""
                    )
                )
            ) ;
            if( showmore )
            {
                FItemIndex++ ;
                (oControl as ComboBox).Items.Add(
                    LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                        true,
                        'C',
                        DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                        "Editor...","CODE"
                    )
                ) ;
            }
            if ( showmore )
            {
                FItemIndex++ ;
                (oControl as ComboBox).Items.Add(
                    LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                        true,
                        'C',
                        DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL
                        ) + "...", "SYMBOL"
                    )
                ) ;
            }
            FItemIndex++ ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    true,
                    'C',
                    DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                    LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...","FIELD"
                )
            ) ;
            (oControl as ComboBox).SelectedIndex = 0 ;
        }

        /// <inheritdoc/>
        public void FillMarker( bool showmore )
        {
            ( oControl as ComboBox ).Items.Clear() ;
            FItemIndex = 0 ;
            oType = DRAROVEL_PvlCustomBitmapType.Marker ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "BOX",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "BOX", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "CIRCLE",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "CIRCLE", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "CROSS",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "CROSS", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "DIAGCROSS",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "DIAGCROSS", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "TRIANGLEUP",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "TRIANGLEUP", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "TRIANGLEDOWN",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "TRIANGLEDOWN", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "TRIANGLELEFT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "TRIANGLELEFT", ""
                    )
                )
            ) ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    false,
                    's',
                    DRAROVEL_PvlComboBoxHelperPosition.Top,
                    "TRIANGLERIGHT",
                    LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                        "STOCK", "TRIANGLERIGHT", ""
                    )
                )
            ) ;
            if ( showmore )
            {
                FItemIndex++ ;
                (oControl as ComboBox).Items.Add(
                    LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                        true,
                        'C',
                        DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL
                        )+ "...", "SYMBOL"
                    )
                ) ;
            }
            (oControl as ComboBox).SelectedIndex = 0 ;
        }

        /// <inheritdoc/>
        public void FillShield()
        {
            ( oControl as ComboBox ).Items.Clear() ;
            FItemIndex = 0 ;
            oType = DRAROVEL_PvlCustomBitmapType.Shield ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    true,
                    'B',
                    DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                    LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR, "nil"
                )
            ) ;
            FItemIndex++ ;
            (oControl as ComboBox).Items.Add(
                LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(
                    true,
                    'C',
                    DRAROVEL_PvlComboBoxHelperPosition.Bottom,
                    LorlaRel.RENNORIX.__Global._rsrcna(
                            LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL
                        )
                    + "...", "SYMBOL"
                )
            ) ;
            (oControl as ComboBox).SelectedIndex = 0 ;
        }

        /// <inheritdoc/>
        public override void SetFocus()
        {
            (oControl as ComboBox).Focus();
        }

        #endregion IGIS_PvlCustomBitmapComboBox methods

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance ;
        }

        /// <summary>
        /// Metaclass.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class MetaClass : DRAROVEL_PvlCustomComboBoxWinForms.MetaClass
        {
            /// <summary>
            /// Class instance.
            /// </summary>
            public static readonly MetaClass Instance ;

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass()
               : base()
            {}

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( PvlCustomBitmapComboBox ) ;
            }

            /// <inheritdoc/>
            public override object @new(
                DRAROVEL_PvlContext     _context,
                IGIS_PvlBase _parent
            )
            {
                return new PvlCustomBitmapComboBox(
                            _context,
                            _parent
                          );
            }
        }
        #endregion MetaClass

        #region PvlCustomBitmapComboBox

        /// <summary>
        /// PVL CustomBitmapComboBox constructor.
        /// </summary>
        /// <param name="_context">context</param>
        /// <param name="_parent">parent</param>
        public PvlCustomBitmapComboBox(
            DRAROVEL_PvlContext _context ,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
        )
            : base(
                _context ,
                _parent
              )
        {
        }

        #endregion Constructors

    }
    #endregion Internal
}
#pragma warning restore 1591
#endif
