using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Security.AccessControl;

using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Text element item
    /// </summary>
    internal class TTextItem : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Renderer.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_RendererAbstract Renderer ;

        /// <summary>
        /// Canvas font.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Font Font ;

        /// <summary>
        /// Text to display.
        /// </summary>
        public string Text ;

        /// <summary>
        /// Text extent.
        /// </summary>
        public System.Drawing.Point Extent ;

        /// <summary>
        /// Size of M.
        /// </summary>
        public int EmSize ;

        /// <summary>
        /// Marker Type.
        /// </summary>
        public char Marker ;

        /// <summary>
        /// Text height.
        /// </summary>
        public int Height ;

        /// <summary>
        /// Text leading.
        /// </summary>
        public int Leading ;

        /// <summary>
        /// True if item is a horizontal line.
        /// </summary>
        public bool IsHorizontalLine ;

        /// <summary>
        /// True if item is a line end.
        /// </summary>
        public bool IsLineEnd ;

        /// <summary>
        /// True if item is a zero space (white space).
        /// </summary>
        public bool IsSpace ; // zero space

        /// <summary>
        /// Character class of the first char.
        /// </summary>
        public int CharClass ;

        protected internal override void doDestroy()
        {
           // The font is owned by this item; it is released through a reference, and the field
           // takes back whatever FreeObject leaves in it.
           object obj = Font ;
               LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
           Font = (LorlaRel.RENNORIX.DRAROVEL_Font)obj ;
           base.doDestroy() ;
        }
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_renderer">renderer</param>
        /// <param name="_txt">text to display</param>
        public TTextItem(
            LorlaRel.RENNORIX.DRAROVEL_RendererAbstract   _renderer,
            string                   _txt
        )
        {
            CharClass = 0 ;
            Renderer = _renderer ;
            // Copy the renderer's current font so later changes to the canvas font do not alter
            // this item's appearance.
            Font = new LorlaRel.RENNORIX.DRAROVEL_Font() ;
            Font.Assign           ( Renderer.CanvasFont ) ;
            Marker = ' ' ; // no marker

            Leading = 0 ;

            // strange symbols
            if ( _txt == "\r" ) // line end
            {
                // A "\r" line end has no text and zero width, but takes the height of "A" so an
                // empty line still advances the layout.
                Text = "" ;
                 Extent.X = 0 ;
                 Height = System.Convert.ToInt32( Renderer.CanvasTextExtent( "A" ).Y ) ;
                 Extent.Y = Height ;
                IsLineEnd = true ;
                return ;
            }
            else
            if ( _txt == "\u0001" ) // horizontal line
            {
                    Text = "" ;
                    Extent.X = 0 ;
                    Extent.Y = 3 ;
                    Leading = 0 ;
                    Height = 3 ;
                IsHorizontalLine = true ;
                return ;
            }
            else
            if ( _txt == "\u0002" ) // space
            {
                Text = " " ;
            }
            else
            {
                Text = _txt ;
            }

            IsHorizontalLine = false ;
            IsLineEnd = false ;
            IsSpace = false ;
            Extent = Renderer.CanvasTextExtent( Text ) ;
            Height = System.Convert.ToInt32( Extent.Y ) ;
            // Only a literal " " input marks the item as a space.
            if ( _txt == " " )
              IsSpace = true ;
            else
              IsSpace = false ;

            EmSize = Renderer.CanvasTextEm( 1 ) ;

            // An empty text leaves CharClass at 0.
            if ( Text != null && Text.Length > 0 )
                CharClass = LorlaRel.RENNORIX.__Global.GetTextDirection( Text[ 0 ] ) ;

        }
    } // TTextItem
} // namespace Internal
