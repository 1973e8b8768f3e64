/*
 * Lets the user pick a brush fill pattern from a drop-down list whose entries are drawn as preview
 * bitmaps or as text. A DRAROVEL_ComboBoxHelper owned by the control stores the items and the
 * selection. The constructor hooks doItemValue, doItemRender and doCustom onto that helper, so the
 * helper calls back here to turn a value into an item string, to paint each entry and to obtain a
 * value through a custom entry. Fill must be called to populate the list, and Value reads or
 * writes the selection through the helper. Preview bitmaps come from GetBitmapEvent subscribers
 * and are kept in the shared __Global.oItemCache.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Combobox for choosing brush pattern.
    /// </summary>
    [System.ComponentModel.ToolboxItem( false )]
    public class DRAROVEL_PatternComboBox : System.Windows.Forms.ComboBox {
        #region Private Members
            /// <summary>
            /// Holds the item list and the current selection; Fill and Value reach the items only
            /// through this helper.
            /// </summary>
            internal DRAROVEL_ComboBoxHelper comboBoxHelper ;
            /// <summary>
            /// Backing delegate for CustomEvent. doCustom invokes it directly and returns null
            /// while it has no subscriber.
            /// </summary>
            internal DRAROVEL_ComboBoxHelperCustomEvent eventCustomEvent ;
            /// <summary>
            /// Backing delegate for GetBitmapEvent. Without a subscriber, pattern entries get only
            /// their background painted and nothing is cached.
            /// </summary>
            internal DRAROVEL_ComboBoxHelperGetBitmapEvent eventGetBitmapEvent ;

        #endregion

        #region Private Events

            /// <summary>
            /// Helper callback that maps a stored value string to an item description. The value is
            /// split into type, value and other parts. A STOCK type yields a Top 's' item, any
            /// other non-empty text yields an Lru 'B' item, and empty text yields an empty string.
            /// In both item cases the caption and the value are the full text.
            /// </summary>
            internal string                                         doItemValue(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperValueEventArgs e
                                                                   ) {
                string stype = null, svalue = null, sother = null ;
                
                try {
                    // Any exception from splitting or from preparing the item is caught below and
                    // turned into an empty string instead of reaching the helper.
                    LorlaRel.RENNORIX.__Global.SplitParamAsText( e.Value, ref stype, ref svalue, ref sother ) ;

                    // Values built by Fill carry the STOCK type, so they take this branch.
                    if( stype == "STOCK" )
                        return DRAROVEL_ComboBoxHelper.PrepareItem( false, 's', 
                                                           DRAROVEL_ComboBoxHelperPosition.Top,
                                                           e.Value, e.Value
                                                         );                                   
                    else {
                        // Non-stock text, such as a value returned through a custom entry, is kept
                        // as a 'B' item so that doItemRender draws it as a bitmap preview.
                        if( !String.IsNullOrEmpty( e.Value ) )
                            return DRAROVEL_ComboBoxHelper.PrepareItem( false, 'B',
                                                               DRAROVEL_ComboBoxHelperPosition.Lru,
                                                               e.Value, e.Value
                                                             );
                        else
                            return "" ;                                                   
                    }
                }
                catch( System.Exception ) {
                    // Swallowing the exception here means a malformed value gives an empty result
                    // rather than an error.
                    return "" ;
                }
            }

            /// <summary>
            /// Helper callback that forwards to this control's CustomEvent. A non-empty answer is
            /// wrapped as an Lru 'B' item, which doItemRender draws like a pattern. With several
            /// subscribers, the C# multicast rule means only the last subscriber's return value is
            /// used.
            /// </summary>
            internal string                                         doCustom(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperCustomEventArgs e
                                                                   ) {
                string _value ;
                // Stays null when nobody has subscribed to CustomEvent. This differs from the
                // empty string returned for an empty answer.
                string result = default( string ) ;

                if( eventCustomEvent != null ) { //custom value
                    _value = eventCustomEvent( this, e ) ;
                    // Both null and empty answers take the else branch.
                    if( !String.IsNullOrEmpty( _value ) ) {
                        result = DRAROVEL_ComboBoxHelper.PrepareItem( false, 'B',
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
            /// Paints one entry. Selected entries use the system highlight colours, and other
            /// entries use the colours from the event arguments. The full bounds are painted first.
            /// The drawing area is then inset by one pixel at the left and top, and shrunk by two
            /// in width and three in height. For example, 100 by 24 bounds give a 98 by 21 area.
            /// </summary>
            internal void                                          doItemRender(
                                                                        object     sender,
                                                                        DRAROVEL_ComboBoxHelperRenderEventArgs e
                                                                   ) {

                System.Drawing.Color oColor, oBackColor ;
                System.Drawing.Graphics oGraphics = e.Graphics;
                   System.Drawing.Rectangle rect;
                   string key ;
                   DRAROVEL_Bitmap bmp ;

                if( ( e.State & DrawItemState.Selected ) != 0 ) {
                    oBackColor = System.Drawing.SystemColors.Highlight;
                    oColor     = System.Drawing.SystemColors.HighlightText ;
                } else {
                    oBackColor = e.BackColor ;
                    oColor     = e.ForeColor;
                }

                rect = e.Bounds;

                //back
                oGraphics.FillRectangle( new System.Drawing.SolidBrush( oBackColor ), rect );
                // A one-pixel outline in the same colour also covers the right and bottom edge
                // pixels, which FillRectangle leaves unpainted.
                oGraphics.DrawRectangle( new System.Drawing.Pen( oBackColor ), rect );

                //rectangle
                rect.X      = rect.X + 1;
                rect.Y      = rect.Y + 1;
                rect.Width  = rect.Width  - 2;
                rect.Height = rect.Height - 3 ;

                // ClassEx carries the letter given when the item was prepared: 'C' for text
                // entries, and 's' or 'B' for bitmap previews. Any other letter leaves only the
                // background.
                switch ((char)e.ClassEx) {
                    // Text entries show their caption at a four-pixel offset inside the drawing
                    // area.
                    case 'C': //custom rendering
                        oGraphics.DrawString( e.Caption, e.Font, new System.Drawing.SolidBrush( oColor ),
                                              rect.Left  + 4, rect.Top    + 4
                                            );

                        break;
                    case 'B' :
                    case 's': //stock brush
                        // Without a GetBitmapEvent subscriber, no preview is drawn.
                        if( eventGetBitmapEvent != null ) {
                            // The cache is shared through __Global. The key therefore starts with
                            // the control's type name, which keeps other combo types apart, and
                            // includes size and foreground colour because the bitmap depends on
                            // them. Example: value V, a 98 by 21 area and ARGB value A give
                            // DRAROVEL_PatternComboBox_V_98_21_A.
                            key = GetType( ).Name + "_" +
                                  e.Value + "_" +
                                  rect.Width.ToString( ) + "_" +
                                  rect.Height.ToString( ) + "_" +
                                  e.ForeColor.ToArgb( ).ToString( ) ;

                            // On a miss, the bitmap is requested once and stored. Later paints
                            // with the same key reuse it without raising the event again.
                            if( !__Global.oItemCache.TryGetValue( key, out bmp ) ) {
                                // Right minus Left plus one is one pixel more than the keyed
                                // width. A 98 by 21 area therefore requests a 99 by 22 bitmap.
                                bmp = eventGetBitmapEvent( sender,
                                                         new DRAROVEL_ComboBoxHelperGetBitmapEventArgs(
                                                                 e.Value,
                                                                 e.ForeColor,
                                                                 e.Font,
                                                                 rect.Right  - rect.Left + 1,
                                                                 rect.Bottom - rect.Top  + 1
                                                         )
                                                       ) ;
                                // Whatever the subscriber returned is stored under the key.
                                __Global.oItemCache.Add( key, bmp ) ;
                            }

                            // The bitmap is drawn at its natural size from the area's top-left
                            // corner. Nothing is drawn when it is nil or empty.
                            if( !DRAROVEL_Bitmap.IsNilOrEmpty( bmp ) ) {
                                oGraphics.DrawImage( bmp.NativeBitmap as System.Drawing.Bitmap, rect.Left, rect.Top ) ;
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
        /// Event raised when the bitmap is required.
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
        /// Writes the selection straight to the helper, with no checking in this class.
        /// </summary>
        internal void setValue( string _value ){
            comboBoxHelper.Value = _value ;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public DRAROVEL_PatternComboBox()
            : base()
        {
            // If this check throws, construction stops before the helper exists.
            LorlaRel.RENNORIX.__Global.EnforceVersionCheck() ;

            comboBoxHelper = new DRAROVEL_ComboBoxHelper(
                                 this, Name + "_BrushStyle",
                                 DRAROVEL_ComboBoxHelperClass.Style, null
                             ) ;
            // Each handler is bound to this instance, so the callbacks use this control's events
            // and the cache key of this type.
            comboBoxHelper.ValueEvent  += new DRAROVEL_ComboBoxHelperValueEvent( doItemValue  ) ;
            comboBoxHelper.RenderEvent += new DRAROVEL_ComboBoxHelperRenderEvent( doItemRender ) ;
            comboBoxHelper.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( doCustom ) ;

            // Items become half again as tall, using integer division: 15 becomes 22.
            this.ItemHeight      = this.ItemHeight * 3 / 2 ;
            // Leaves room for seven items plus three pixels; with a 22-pixel item height this is
            // 157.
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
        /// if true, allow to choose symbol.
        /// </param>
        public void Fill( bool _hasSymbol ) {
            // BeginFill and EndFill bracket the additions. The finally block makes EndFill run
            // even when a SetItem call throws.
            comboBoxHelper.BeginFill( ) ;
            try {
                // Each stock entry shows the pattern name as its caption. Its value is STOCK-typed
                // parameter text, which doItemValue recognises by that type.
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "SOLID", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "SOLID", "" )
                                                              )
                                  );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "TRANSPARENT", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "TRANSPARENT", "" )
                                                              )
                                 );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "HORIZONTAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "HORIZONTAL", "" )
                                                              )
                                 );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "VERTICAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "VERTICAL", "" )
                                                              )
                                 );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "FDIAGONAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "FDIAGONAL", "" )
                                                              )
                                 );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "BDIAGONAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "BDIAGONAL", "" )
                                                              )
                                );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "CROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "CROSS", "" )
                                                              )
                                );
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( false, 's',
                                                                DRAROVEL_ComboBoxHelperPosition.Top,
                                                                "DIAGCROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText( "STOCK", "DIAGCROSS", "" )
                                                              )
                                 );
                // The trailing entries are Bottom 'C' text items with a localised caption followed
                // by an ellipsis. Their values, TEXTURE and SYMBOL, are plain words rather than
                // parameter text.
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( true, 'C',
                                                                DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                                LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BITMAP ) + "...", "TEXTURE"
                                                              )
                                 );
                // The symbol entry is added only on request, and then after the texture entry.
                if( _hasSymbol ) {
                comboBoxHelper.SetItem(
                                    DRAROVEL_ComboBoxHelper.PrepareItem( true, 'C',
                                                                DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                                LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL ) + "...", "SYMBOL"
                                                              )
                                );
                }
            }
            finally {
                // Closes the fill started by BeginFill, whether or not the additions succeeded.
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
            get { return getValue( ) ; }
            set { setValue( value ) ; }
        }
        #endregion
    }
}
