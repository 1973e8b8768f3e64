/*
 * Lets the user pick a pen line style from a drop-down list whose entries are drawn as preview
 * bitmaps or as text. As in the pattern box, a DRAROVEL_ComboBoxHelper holds the items and the
 * selection, and calls back into doItemValue, doItemRender and doCustom, which the constructor
 * attaches. Values are parameter text split into type, value and other parts. STOCK values become
 * 's' items, FIELD values become 'f' items drawn as the field name, and other text becomes 'S'
 * items drawn from a bitmap. Fill populates the list, GetBitmapEvent supplies previews cached in
 * __Global.oItemCache, and CustomEvent supplies values for the Bottom entries.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Combobox for choosing PenStyle.
    /// </summary>
    [System.ComponentModel.ToolboxItem( false )]
    public class DRAROVEL_PenStyleComboBox : System.Windows.Forms.ComboBox {
        #region Private Members
            /// <summary>
            /// Holds the item list and the current selection; Fill and Value reach the items only
            /// through this helper.
            /// </summary>
            internal DRAROVEL_ComboBoxHelper comboBoxHelper ;
            /// <summary>
            /// Backing delegate for CustomEvent. doCustom returns null while it has no subscriber.
            /// </summary>
            internal DRAROVEL_ComboBoxHelperCustomEvent eventCustomEvent ;
            /// <summary>
            /// Backing delegate for GetBitmapEvent. Without a subscriber, symbol and stock entries
            /// get only their background painted.
            /// </summary>
            internal DRAROVEL_ComboBoxHelperGetBitmapEvent eventGetBitmapEvent ;

        #endregion

        #region Private Events

            /// <summary>
            /// Helper callback mapping a stored value to an item description. A STOCK type gives a
            /// Top 's' item, FIELD gives an Lru 'f' item, any other non-empty text gives an Lru 'S'
            /// item, and empty text gives an empty string. Caption and value are both the full
            /// text. Any exception, including one from splitting, yields an empty string.
            /// </summary>
            internal string                                         doItemValue(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperValueEventArgs e
                                                                   ) {
                string stype = null, svalue = null, sother = null ;

                try {
                    LorlaRel.RENNORIX.__Global.SplitParamAsText( e.Value, ref stype, ref svalue, ref sother ) ;

                    if( stype == "STOCK" ) {
                        return DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           e.Value, e.Value
                                                         );
                    }    else
                    if( stype == "FIELD" ) {
                        // Field-based styles are kept in the Lru section. doItemRender later draws
                        // them as the field name instead of a bitmap.
                        return DRAROVEL_ComboBoxHelper.PrepareItem( false, 'f',
                                                           DRAROVEL_ComboBoxHelperPosition.Lru,
                                                           e.Value, e.Value
                                                         ) ;
                    } else {
                        // Text of an unrecognised type is still accepted and handled like a
                        // symbol.
                        if( !String.IsNullOrEmpty( e.Value ) )
                            return DRAROVEL_ComboBoxHelper.PrepareItem( false, 'S',
                                                               DRAROVEL_ComboBoxHelperPosition.Lru,
                                                               e.Value, e.Value
                                                             )  ;
                        else
                            return "" ;
                    }
                }
                catch( System.Exception ) {
                    // A failed split or item preparation gives an empty result rather than an
                    // exception.
                    return "" ;
                }
            }

            /// <summary>
            /// Forwards to CustomEvent and classifies the returned text by its type part. SYMBOL or
            /// CODE becomes an 'S' bitmap item, FIELD becomes an 'f' text item, and anything else
            /// becomes an empty string. The result is null when no handler is attached.
            /// </summary>
            internal string                                         doCustom(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperCustomEventArgs e
                                                                   ) {
                string _value, stype = null, svalue = null, sother = null  ;
                string result = default( string ) ;

                if( eventCustomEvent != null ) { //custom value
                    _value = eventCustomEvent( this, e ) ;

                    // This call has no try/catch, so an exception from the subscriber or from
                    // splitting propagates to the helper.
                    LorlaRel.RENNORIX.__Global.SplitParamAsText( _value, ref stype, ref svalue, ref sother ) ;
                    // The type must match exactly. For example, returned text of type STOCK falls
                    // through to the empty-string branch.
                    if( stype == "SYMBOL" ||
                        stype == "CODE"
                      ) {
                        result = DRAROVEL_ComboBoxHelper.PrepareItem( false, 'S',
                                                             DRAROVEL_ComboBoxHelperPosition.Lru,
                                                             _value, _value
                                                           ) ;
                    } else
                    if( stype == "FIELD" ) {
                        result = DRAROVEL_ComboBoxHelper.PrepareItem( false, 'f',
                                                             DRAROVEL_ComboBoxHelperPosition.Lru,
                                                             _value, _value
                                                           ) ;
                    } else {
                        result = "" ;
                    }
                }

                return result ;
            }

            /// <summary>
            /// Paints one entry. Unselected colours come from the control's own BackColor and
            /// ForeColor, not from the event arguments. The drawing area is inset by one pixel on
            /// every side, so 100 by 24 bounds give a 98 by 22 area.
            /// </summary>
            internal void                                           doItemRender(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperRenderEventArgs e
                                                                   ) {
                System.Drawing.Color oColor, oBackColor;
                System.Drawing.Graphics oGraphics = e.Graphics ;
                   System.Drawing.Rectangle rect;
                   string key;
                   DRAROVEL_Bitmap bmp;
                   System.Drawing.Rectangle bmpRect;
                   string stype = null, svalue = null, sother = null ;

                if( ( e.State & DrawItemState.Selected ) != 0 ) {
                    oBackColor = System.Drawing.SystemColors.Highlight;
                    oColor     = System.Drawing.SystemColors.HighlightText ;
                } else {
                    oBackColor = this.BackColor ;
                    oColor     = this.ForeColor;
                }

                //back
                oGraphics.FillRectangle( new System.Drawing.SolidBrush( oBackColor ), e.Bounds );
                // The outline in the background colour also covers the right and bottom edge
                // pixels that FillRectangle leaves out.
                oGraphics.DrawRectangle( new System.Drawing.Pen( oBackColor ), e.Bounds );

                //main rectangle
                rect = new System.Drawing.Rectangle( e.Bounds.Left + 1, e.Bounds.Top + 1,
                                                     e.Bounds.Width  - 2, e.Bounds.Height - 2
                                                   ) ;

                // The split value part is used only by the 'f' case, which shows it as text.
                LorlaRel.RENNORIX.__Global.SplitParamAsText( e.Value, ref stype, ref svalue, ref sother ) ;

                // Letters other than f, C, S and s leave only the background.
                switch (e.ClassEx) {
                    // Shows the value part of the FIELD text, not the whole string, at a
                    // four-pixel offset.
                    case 'f': //field rendering
                        oGraphics.DrawString( svalue, e.Font, new System.Drawing.SolidBrush( oColor ),
                                              rect.Left  + 4, rect.Top    + 4
                                            );
                        break;
                    // Fill's Bottom entries show their caption text.
                    case 'C': //custom rendering
                        oGraphics.DrawString( e.Caption, e.Font, new System.Drawing.SolidBrush( oColor ),
                                              rect.Left  + 4, rect.Top    + 4
                                            );
                        break;
                    // Stock styles and symbol or code values share the cached bitmap path.
                    case 'S':
                    case 's': //stock symbol
                        if( eventGetBitmapEvent != null ) {
                            // The shared cache key starts with the type name, which keeps these
                            // entries apart from the pattern box's entries for the same value. It
                            // includes size and foreground colour. Example: value V, a 98 by 22
                            // area and ARGB A give DRAROVEL_PenStyleComboBox_V_98_22_A.
                            key = GetType().Name + "_" +
                                  e.Value + "_" +
                                  rect.Width.ToString() + "_" +
                                  rect.Height.ToString() + "_" +
                                  e.ForeColor.ToArgb().ToString() ;

                            // The bitmap is requested only on a cache miss and is then stored for
                            // later paints with the same key.
                            if( !__Global.oItemCache.TryGetValue( key, out bmp ) ) {
                                // A 98 by 22 area asks for a 99 by 23 bitmap, one pixel more than
                                // the keyed size in each direction.
                                bmp = eventGetBitmapEvent( sender,
                                                         new DRAROVEL_ComboBoxHelperGetBitmapEventArgs(
                                                                 e.Value,
                                                                 e.ForeColor,
                                                                 e.Font,
                                                                 rect.Right  - rect.Left + 1,
                                                                 rect.Bottom - rect.Top  + 1
                                                         )
                                                       ) ;
                                __Global.oItemCache.Add( key, bmp ) ;
                            }

                            if( !DRAROVEL_Bitmap.IsNilOrEmpty( bmp ) ) {
                                // The destination uses the bitmap's own width and height, anchored
                                // at the area's top-left, so the image is drawn unscaled.
                                bmpRect = new System.Drawing.Rectangle(
                                                rect.Left, rect.Top,
                                                bmp.Width, bmp.Height
                                             ) ;
                                oGraphics.DrawImage( ( System.Drawing.Image ) bmp.NativeBitmap, bmpRect ) ;
                            }
                        }
                        break;
                    default :
                        break ;
                }
            }
        #endregion

        #region Public Events
        /// <summary>
        /// Event raised when c# custom event is needed.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent {
            // Subscribers are combined into eventCustomEvent, which doCustom calls directly.
            add    { eventCustomEvent += value ; }
            remove { eventCustomEvent -= value ; }
        }

        /// <summary>
        /// Event raised when the symbol bitmap is required.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperGetBitmapEvent GetBitmapEvent {
            // Subscribers are combined into eventGetBitmapEvent, which doItemRender calls on cache
            // misses.
            add    { eventGetBitmapEvent += value ; }
            remove { eventGetBitmapEvent -= value ; }
        }


        #endregion

        #region Properties Internal
        /// <summary>
        /// Reads the selection from the helper, which is the only holder of it.
        /// </summary>
        internal string getValue() {
            string result ;
            result = comboBoxHelper.Value;
            return result;
        }

        /// <summary>
        /// Writes the selection straight to the helper, with no checking here.
        /// </summary>
        internal void setValue( string _value ){
            comboBoxHelper.Value = _value ;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public DRAROVEL_PenStyleComboBox()
            : base()
        {
            // If this check throws, construction stops before the helper exists.
            LorlaRel.RENNORIX.__Global.EnforceVersionCheck() ;

            comboBoxHelper = new DRAROVEL_ComboBoxHelper(
                                 this, Name + "_PenStyle",
                                 DRAROVEL_ComboBoxHelperClass.Style, null
                             ) ;
            // Each handler is bound to this instance, so the callbacks use this control's events,
            // colours and type name.
            comboBoxHelper.ValueEvent  += new DRAROVEL_ComboBoxHelperValueEvent( doItemValue  ) ;
            comboBoxHelper.RenderEvent += new DRAROVEL_ComboBoxHelperRenderEvent( doItemRender ) ;
            comboBoxHelper.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( doCustom ) ;

            // Items become half again as tall, using integer division: 15 becomes 22.
            this.ItemHeight      = this.ItemHeight * 3 / 2 ;
            // Leaves room for seven items plus three pixels; with 22-pixel items this is 157.
            this.DropDownHeight  = 7 * this.ItemHeight + 3 ;
            // DropDownList stops the user from typing free text into the box.
            this.DropDownStyle   = System.Windows.Forms.ComboBoxStyle.DropDownList ;
        }

        #endregion

        #region Supporting Methods

        /// <summary>
        /// Fill combobox;
        /// </summary>
        /// <param name="_hasSymbol">
        /// if true, allow to choose PenSymbol.
        /// </param>
        public void Fill( bool _hasSymbol ) {
            // BeginFill and EndFill bracket the additions. The finally block makes EndFill run
            // even if a SetItem call throws.
            comboBoxHelper.BeginFill( );
            try {
                // Each stock style shows its name as the caption. Its value is STOCK-typed
                // parameter text, which doItemValue places in the Top section.
                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "SOLID", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "SOLID", "" )

                                                         )
                             ) ;

                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "DASH", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DASH", "" )
                                                         )
                             ) ;

                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "DOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DOT", "" )
                                                         )
                             ) ;

                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "DASHDOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DASHDOT", "" )
                                                         )
                             ) ;

                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "DASHDOTDOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DASHDOTDOT", "" )
                                                         )
                             ) ;
                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           "CLEAR", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "CLEAR", "" )
                                                        )
                            ) ;
                // With _hasSymbol set, the editor entry, valued CODE, comes before the symbol
                // entry. Both are Bottom 'C' items, and CODE and SYMBOL are also the type names
                // doCustom accepts from CustomEvent.
                if( _hasSymbol ) {
                            comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( true, 'C',
                                                           DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                           "Editor...", "CODE"
                                                        )
                            ) ;
                }
                if( _hasSymbol ) {
                    comboBoxHelper.SetItem(
                                   DRAROVEL_ComboBoxHelper.PrepareItem( true, 'C',
                                                               DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                               LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL ) + "...", "SYMBOL"
                                                             )
                                 ) ;
                }
                // The by-field entry is added whatever _hasSymbol is, so it is the last item Fill
                // adds. Its caption is the constant followed by an ellipsis, and its value FIELD
                // matches the type doCustom turns into an 'f' item.
                comboBoxHelper.SetItem(
                               DRAROVEL_ComboBoxHelper.PrepareItem( true, 'C',
                                                           DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                           LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"
                                                         )
                             ) ;
            }
            finally {
                // Closes the fill even when an addition fails.
                comboBoxHelper.EndFill( );
            }
        }
        #endregion

        #region Properties
            /// <summary>
            /// Get or set value description.
            /// </summary>
            public string Value {
                // Forwards to getValue and setValue, so the selection lives only in the helper.
                get { return getValue ( ) ; }
                set { setValue( value ) ; }
            }

        #endregion

    }
}
