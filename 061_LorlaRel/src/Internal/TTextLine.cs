using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Text line.
    /// </summary>
    internal class TTextLine : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Width of a line.
        /// </summary>
        public int Width
        {
            get
            {
                return LineWidth ;
            }
        }

        /// <summary>
        /// Returns true if there are no text items.
        /// </summary>
        /// <returns>
        /// empty or not
        /// </returns>
        internal bool IsEmpty(                    
        )
        {
            return Items.Count == 0 ;
        }

        /// <summary>
        /// Width of a line.
        /// </summary>
        public int LineWidth ;

        /// <summary>
        /// Width of a line without trailing spaces.
        /// </summary>
        public int TextWidth ;

        /// <summary>
        /// Leading to display.
        /// </summary>
        public int Leading ;

        /// <summary>
        /// Leading to display on next line.
        /// </summary>
        public int NextLeading ;

        /// <summary>
        /// Max items height.
        /// </summary>
        public int MaxHeight ;

        /// <summary>
        /// Max items ascent.
        /// </summary>
        public int MaxAscent ;


        /// <summary>
        /// Vertical shift offset.
        /// </summary>
        public int ShiftY ;

        /// <summary>
        /// List of text items.
        /// </summary>
        public LorlaRel.RTL.TObjectList<object> Items  ;

        /// <summary>
        /// True if it is a paragraph end.
        /// </summary>
        public bool ParagraphEnd ;

        /// <summary>
        /// Insert position for right-to-left items.
        /// </summary>
        public int InsertPos ;

        protected internal override void doDestroy()
        {
           object obj = Items ;
               LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
           Items = (LorlaRel.RTL.TObjectList<object>)obj ;
           base.doDestroy() ;
        }
      
        /// <summary>
        /// Constructor.
        /// </summary>
        public TTextLine(                    
        )
        {
            Items = new LorlaRel.RTL.TObjectList<object>( false ) ;
            ShiftY = 0 ;
            ParagraphEnd = false ;
            InsertPos = 0 ;
        }

        /// <summary>
        /// Add text item to text line.
        /// </summary>
        /// <param name="_item"></param>
        public void Add( TTextItem _item )
        {
            // TextWidth moves only on non-space items, so trailing spaces are excluded. For items
            // of width 10 then a space of width 5, LineWidth is 15 and TextWidth is 10.
            if ( _item.Text != " " )
                TextWidth = LineWidth + System.Convert.ToInt32( _item.Extent.X ) ;
            LineWidth = LineWidth + System.Convert.ToInt32( _item.Extent.X ) ;
            // ParagraphEnd reflects only the most recently added item.
            ParagraphEnd = _item.IsSpace ;

            // Class 1 items are always appended, and InsertPos then points at that item.
            if (_item.CharClass == 1) // 0x0700 - 0x08ff normal text
            {
                Items.Add(_item);
                InsertPos = Items.Count - 1;
            }
            else if (_item.CharClass == 0) // 0x0600 - 0x06ff arab like
            {
                // A class 0 item after a class 0 or class 1 item is appended, with InsertPos set
                // one past the end. After any other class it is inserted at InsertPos.
                if (Items.Count == 0)
                {
                    Items.Add(_item);
                    InsertPos = Items.Count - 1;
                }
                else
                {
                    if ((Items.Last() as TTextItem).CharClass == 1)
                    {
                        Items.Add(_item);
                        InsertPos = Items.Count;
                    }
                    else if ((Items.Last() as TTextItem).CharClass == 0)
                    {
                        Items.Add(_item);
                        InsertPos = Items.Count;
                    }
                    else
                    {
                        Items.Insert(InsertPos, _item);
                    }
                }
            }
            else if (_item.CharClass == 2) // 0x0590 - 0x05ef hebrew like
            {
                // Class 2 items never change InsertPos. Runs of them after a class 2 item are
                // inserted at the same position, so each new one lands before the previous one.
                if (Items.Count == 0)
                    Items.Add(_item);
                else
                {
                    if ((Items.Last() as TTextItem).CharClass == 1)
                    {
                        Items.Add(_item);
                    }
                    else if ((Items.Last() as TTextItem).CharClass == 0)
                    {
                        Items.Add(_item);
                    }
                    else
                    {
                        Items.Insert(InsertPos, _item);
                    }
                }
            }

            // Items with a CharClass other than 0, 1 or 2 are not stored, but they still count
            // toward the widths above and the maxima here.
            MaxAscent =  LorlaRel.RTL.__Global.Max( MaxAscent, _item.Leading );
            MaxHeight =  LorlaRel.RTL.__Global.Max( MaxHeight, _item.Height );

            // Leading is set while the line has no stored item, and by the first stored item.
            if( Items.Count == 0 || ( Items.Count == 1 && Items[0] == _item ) )
                Leading = _item.EmSize;

            NextLeading = _item.EmSize;
        }

        /// <summary>
        /// Paint a line.
        /// </summary>
        /// <param name="_x">X position</param>
        /// <param name="_y">Y position</param>
        /// <param name="_offsetx">X additional offset</param>
        /// <param name="_offsety">Y additional offset</param>
        public void Paint(
            int _x,
            int _y,
            int _offsetx,
            int _offsety
        )
        {
            int i ;

            // additional offset (Justification)
            int currentOffsetX = _offsetx ;

            // cache pen
            LorlaRel.RENNORIX.DRAROVEL_Pen oldpen ;

            // Every call recomputes positions from the current MaxAscent, MaxHeight and LineWidth,
            // so all items must be added before painting.
            for ( i = 0 ; i < Items.Count ; i++ ) {
                TTextItem item = Items[i] as TTextItem ;
                if ( item.IsHorizontalLine == true ) 
                {
                    // save old settings
                    oldpen = new LorlaRel.RENNORIX.DRAROVEL_Pen() ;
                    // The pen is copied before it is changed and restored in the finally block, so
                    // an exception while drawing still leaves the canvas pen as it was.
                    oldpen.Assign( item.Renderer.CanvasPen ) ;

                    try {
                        item.Renderer.CanvasPen.Color = item.Font.Color ;
                        // THIS ELEMENT IS SCALLED!
                        item.Renderer.CanvasPen.Width = LorlaRel.RTL.__Global.Max( (item.Renderer.PPI/96), 1) ;
                        item.Renderer.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ;
                        item.Renderer.CanvasDrawLine(
                            _x,
                            _y + ShiftY + 1,
                            _x + _offsety,
                            _y + ShiftY + 1
                        ) ;
                    }
                    finally
                    {
                        item.Renderer.CanvasPen.Assign( oldpen ) ;
                        object obj = oldpen ;
                           LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        oldpen = (LorlaRel.RENNORIX.DRAROVEL_Pen)obj ;
                    }
                }
                else
                {
                    // The canvas font is replaced by the item's font and is not restored
                    // afterwards.
                    item.Renderer.CanvasFont.Assign( item.Font ) ;

                    // Shifting each item down by MaxAscent minus its own Leading lines up items of
                    // different sizes on a common baseline.
                    item.Renderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect(
                        _x + currentOffsetX,
                        _y + ShiftY + MaxAscent - item.Leading,
                        _x + currentOffsetX + LineWidth , _y + ShiftY + MaxHeight
                    ), item.Text ) ;

                    // Only text items move the pen position; horizontal lines leave it unchanged.
                    currentOffsetX += System.Convert.ToInt32( item.Extent.X ) ;
                }

            }
        }

        /// <summary>
        /// Paint a line.
        /// </summary>
        /// <param name="_x">X position</param>
        /// <param name="_y">Y position</param>
        /// <param name="_offsetx">X additional offset</param>
        /// <param name="_offsety">Y additional offset</param>
        /// <param name="_color">paint a text with this color</param>
        public void PaintColored(
            int _x,
            int _y,
            int _offsetx,
            int _offsety,
            LorlaRel.RENNORIX.DRAROVEL_Color _color
        )
        {
            int i ;

            // additional offset (Justification)
            int currentOffsetX = _offsetx ;

            // cache pen
            LorlaRel.RENNORIX.DRAROVEL_Pen oldpen ;
            
            for ( i = 0 ; i < Items.Count ; i++ ) {
                TTextItem item = Items[i] as TTextItem ;
                if ( item.IsHorizontalLine == true ) 
                {
                    oldpen = new LorlaRel.RENNORIX.DRAROVEL_Pen() ;
                    oldpen.Assign( item.Renderer.CanvasPen ) ;

                    try {
                        item.Renderer.CanvasPen.Color = _color ;
                        // THIS ELEMENT IS SCALLED!
                        item.Renderer.CanvasPen.Width = LorlaRel.RTL.__Global.Max( (item.Renderer.PPI/96), 1) ;
                        item.Renderer.CanvasPen.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ;

                        item.Renderer.CanvasDrawLine(
                            _x,
                            _y + ShiftY + 1,
                            _x + _offsety,
                            _y + ShiftY + 1
                        ) ;
                    }
                    finally
                    {
                        item.Renderer.CanvasPen.Assign( oldpen ) ;
                        object obj = oldpen ;
                           LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        oldpen = (LorlaRel.RENNORIX.DRAROVEL_Pen)obj ;
                    }
                }
                else
                {
                    item.Renderer.CanvasFont.Assign( item.Font ) ;
                    // The color must be set after Assign, otherwise the item's own font color
                    // would overwrite it.
                    item.Renderer.CanvasFont.Color = _color;

                    item.Renderer.CanvasDrawText(LorlaRel.RTL.__Global.Rect(
                        _x + currentOffsetX,
                        _y + ShiftY + MaxAscent - item.Leading,
                        _x + currentOffsetX + LineWidth,
                        _y + ShiftY + MaxHeight
                    ),
                    item.Text) ;
                }

                // Here every item advances X. Horizontal lines have an X extent of 0, so they add
                // nothing.
                currentOffsetX += System.Convert.ToInt32( item.Extent.X ) ;
            }
        }

        /// <summary>
        /// True if there are no text items.
        /// </summary>
        public bool Empty
        {
            get
            {
                return IsEmpty() ;
            }
        }

        /// <summary>
        /// True if it is a paragraph end.
        /// </summary>
        public bool IsParagraphEnd
        {
            get
            {
                return ParagraphEnd ;
            }
        }
        
    } // TTextLine
} // namespace Internal
