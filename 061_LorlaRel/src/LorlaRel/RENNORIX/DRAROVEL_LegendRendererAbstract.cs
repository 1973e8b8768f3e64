using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Abstract class for the legend renderer classes.
    /// </summary>
    public abstract class DRAROVEL_LegendRendererAbstract : DRAROVEL_BaseObjectDisposable
    {

        /// <summary>
        ///   Get the color of the brush.
        /// </summary>
        /// <returns>
        ///   brush color
        /// </returns>
        public virtual DRAROVEL_Color GetBrushColor(
        )
        {
            // The default implementations draw nothing and return default values; backends
            // override only the operations they support.
            DRAROVEL_Color res = default(DRAROVEL_Color) ;
            return res ;
        }
        
        /// <summary>
        ///   Set brush color.
        /// </summary>
        /// <param name="_selected">
        ///   if true then selected color will be used
        /// </param>
        public virtual void SetBrushColor(
            bool _selected
        )
        {
        }
        
        /// <summary>
        ///   Draw checkbox.
        /// </summary>
        /// <param name="_checked">
        ///   if checkbox should be checked
        /// </param>
        /// <param name="_rect">
        ///   extents of checkbox
        /// </param>
        public virtual void DrawCheckBox(
            bool           _checked,
            System.Drawing.Rectangle _rect
        )
        {
        }
        
        /// <summary>
        ///   Draw expanded or collapsed marker.
        /// </summary>
        /// <param name="_expanded">
        ///   if true then expanded marker will be drawed
        /// </param>
        /// <param name="_rect">
        ///   extents of marker
        /// </param>
        public virtual void DrawExpandCollapseMarker(
            bool           _expanded,
            System.Drawing.Rectangle _rect
        )
        {
        }
        
        /// <summary>
        ///   Draw rectangle.
        /// </summary>
        /// <param name="_rect">
        ///   extents of rectangle
        /// </param>
        public virtual void DrawRectangle(
            System.Drawing.Rectangle _rect
        )
        {
        }
        
        /// <summary>
        ///   Draw rectangle.
        /// </summary>
        /// <param name="_left">
        ///   left side
        /// </param>
        /// <param name="_top">
        ///   top side
        /// </param>
        /// <param name="_width">
        ///   width extent rectangle
        /// </param>
        /// <param name="_height">
        ///   height extent of rectangle
        /// </param>
        /// <param name="_brush">
        ///   brush color
        /// </param>
        /// <param name="_pen">
        ///   pen color
        /// </param>
        public virtual void DrawRectangle(
            int     _left,
            int     _top,
            int     _width,
            int     _height,
            DRAROVEL_Color _brush,
            DRAROVEL_Color _pen
        )
        {
        }
        
        /// <summary>
        ///   Get the graphical representation of the text.
        /// </summary>
        /// <param name="_selected">
        ///   if true then selected state
        /// </param>
        /// <param name="_text">
        ///   text to output
        /// </param>
        /// <returns>
        ///   width and height of the text
        /// </returns>
        public virtual Point GetTextExtent(
            bool     _selected,
            String _text
        )
        {
            // The default returns (0,0), so layout code that relies on the base class treats any
            // text as having no size.
            Point res = default(Point) ;
            return res ;
        }
        
        /// <summary>
        ///   Draw text.
        /// </summary>
        /// <param name="_selected">
        ///   if true then selected state
        /// </param>
        /// <param name="_text">
        ///   text to output
        /// </param>
        /// <param name="_rect">
        ///   text extent
        /// </param>
        public virtual void DrawText(
            bool           _selected,
            String       _text,
            System.Drawing.Rectangle _rect
        )
        {
        }
        
        /// <summary>
        ///   Draw image.
        /// </summary>
        /// <param name="_bitmap">
        ///   image to draw
        /// </param>
        /// <param name="_left">
        ///   left position
        /// </param>
        /// <param name="_top">
        ///   top position
        /// </param>
        /// <param name="_transparent">
        ///   if true then image support transparency
        /// </param>
        public virtual void DrawImage(
            DRAROVEL_Bitmap _bitmap,
            int      _left,
            int      _top,
            bool     _transparent
        )
        {
        }
        
        /// <summary>
        ///   Create temporray context.
        /// </summary>
        /// <param name="_width">
        ///   width of context
        /// </param>
        /// <param name="_height">
        ///   height of context
        /// </param>
        /// <param name="_ppi">
        ///   ppi of context
        /// </param>
        public virtual void CreateTemporaryContext(
            int _width,
            int _height,
            int _ppi
        )
        {
        }
        
        /// <summary>
        ///   Render temporary context.
        /// </summary>
        /// <param name="_left">
        ///   left position where will be drawed
        /// </param>
        /// <param name="_top">
        ///   top position where will be drawed
        /// </param>
        public virtual void RenderTemporaryContext(
            int _left,
            int _top
        )
        {
        }
        
        /// <summary>
        /// The constructor is protected internal, so only derived backends create instances.
        /// </summary>
        protected internal DRAROVEL_LegendRendererAbstract( 
        )
        {
        }
    }
}
