/*
 * Holds stroke settings for PDF drawing and pushes color and width to a layer's canvas. Each
 * setter stores a value only when it differs, and then sets the changed flag, which Prepare
 * clears. Prepare also decides whether a shape is stroked at all. For zero width or the Clear
 * style it writes nothing and returns false; otherwise it writes color and width and returns true.
 */
using System;
using System.Security.Permissions;
using System.Windows;

using LorlaRel.RENNORIX;
using D = System.Drawing;
using M = System.Windows.Media;
using RTL = LorlaRel.RTL;
using Geometry = System.Collections.Generic;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    /// <summary>
    ///   Helper class.
    /// </summary>
    internal class PdfPen : DRAROVEL_ObjectDisposable
    {
        private DRAROVEL_Color color;
        private float width;
        private DRAROVEL_PenStyle style;
        private DRAROVEL_LineCap cap;
        private DRAROVEL_LineJoin join;
        private float[] dash;
        private DRAROVEL_BrushStyle brushStyle;
        private DRAROVEL_Bitmap bitmap;
        /// <summary>
        /// Assigned directly by the Origin property, so changing it never sets changed.
        /// </summary>
        private D.PointF origin;
        private bool changed;

        protected internal void setColor(DRAROVEL_Color value)
        {
            if (color != value)
            {
                color = value;
                changed = true;
            }
        }

        protected internal void setWidth(float value)
        {
            if (width != value)
            {
                width = value;
                changed = true;
            }
        }

        protected internal void setStyle(DRAROVEL_PenStyle value)
        {
            if (style != value)
            {
                style = value;
                changed = true;
            }
        }

        protected internal void setCap(DRAROVEL_LineCap value)
        {
            if (cap != value)
            {
                cap = value;
                changed = true;
            }
        }

        protected internal void setJoin(DRAROVEL_LineJoin value)
        {
            if (join != value)
            {
                join = value;
                changed = true;
            }
        }

        /// <summary>
        /// Compares array references only, so editing the elements of the current array in place
        /// does not set changed.
        /// </summary>
        protected internal void setDash(float[] value)
        {
            if (dash != value)
            {
                dash = value;
                changed = true;
            }
        }

        protected internal void setBrushStyle(DRAROVEL_BrushStyle value)
        {
            if (brushStyle != value)
            {
                brushStyle = value;
                changed = true;
            }
        }

        /// <summary>
        /// Records a change when a different reference is assigned, or when the stored bitmap does
        /// not report itself equal to the new value.
        /// </summary>
        protected internal void setBitmap(DRAROVEL_Bitmap value)
        {
            if (!object.ReferenceEquals(bitmap, value) || (bitmap != null && !bitmap.Equals(value)))
            {
                bitmap = value;
                changed = true;
            }
        }

        /// <summary>
        /// changed starts false, unlike the PdfFont flags, which start true.
        /// </summary>
        public PdfPen()
        {
            color = DRAROVEL_Color.Black;
            width = 1.0f;
            style = DRAROVEL_PenStyle.Solid;
            cap = DRAROVEL_LineCap.Round;
            join = DRAROVEL_LineJoin.Round;
            brushStyle = DRAROVEL_BrushStyle.Solid;
            dash = new float[0];
            bitmap = null;
            origin = RTL.__Global.PointF(0.0f, 0.0f);
            changed = false;
        }

        /// <summary>
        /// Only color and width reach the canvas here; cap, join, dash, brush style, bitmap and
        /// origin are not written, and renderer and shape are not read.
        /// </summary>
        public bool Prepare(DRAROVEL_RendererPdf renderer, PdfLayer layer, DRAROVEL_Shape shape)
        {
            bool result;

            if (width == 0.0f || style == DRAROVEL_PenStyle.Clear)
            {
                result = false;
            }
            else
            {
                result = true;
                layer.canvas.StrokeColor(color);
                layer.canvas.StrokeWidth(width);
            }
            // Cleared on both paths, including when nothing was written to the canvas.
            changed = false;
            return result;
        }

        /// <summary>
        ///   Current color.
        /// </summary>
        public DRAROVEL_Color Color { get { return color; } set { this.setColor(value); } }

        /// <summary>
        ///   Current width.
        /// </summary>
        public float Width { get { return width; } set { this.setWidth(value); } }

        /// <summary>
        ///   Curren style.
        /// </summary>
        public DRAROVEL_PenStyle Style { get { return style; } set { this.setStyle(value); } }

        /// <summary>
        ///   Current cap style.
        /// </summary>
        public DRAROVEL_LineCap Cap { get { return cap; } set { this.setCap(value); } }

        /// <summary>
        ///   Current join style.
        /// </summary>
        public DRAROVEL_LineJoin Join { get { return join; } set { this.setJoin(value); } }

        /// <summary>
        ///   Current dash pattern.
        /// </summary>
        public float[] Dash { get { return dash; } set { this.setDash(value); } }

        /// <summary>
        ///   Style.
        /// </summary>
        public DRAROVEL_BrushStyle BrushStyle { get { return brushStyle; } set { this.setBrushStyle(value); } }

        /// <summary>
        ///  Current fill bitmap.
        /// </summary>
        public DRAROVEL_Bitmap Bitmap { get { return bitmap; } set { this.setBitmap(value); } }

        /// <summary>
        ///   Bitmap origin.
        /// </summary>
        public D.PointF Origin { get { return origin; } set { origin = value; } }

    }
}
