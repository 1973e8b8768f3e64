/*
 * Wraps a Direct3D 10 texture as a Direct2D render target and keeps drawing state beside it: pen,
 * brush and font objects, their DirectX-side counterparts, a transparency value and pen/brush
 * flags. The constructor builds the surface and target from the texture, and doDestroy releases
 * everything before the base teardown.
 */
using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{

    internal class T_CanvasEncapsulation : DRAROVEL_ObjectDisposable
    {
        internal global::SharpDX.Direct3D10.Texture2D Texture;
        internal global::SharpDX.Direct2D1.RenderTarget Target;
        internal global::SharpDX.DXGI.Surface Surface;
        internal DRAROVEL_Pen Pen;
        internal DRAROVEL_Brush Brush;
        internal DRAROVEL_Font Font;
        internal object DxPen;
        internal object DxBrush;
        internal object DxFont;
        internal int transparency;
        internal bool usePen;
        internal bool useBrush;

        /// <summary>
        /// Frees the DirectX-side objects before their wrapper objects, and disposes the target
        /// before the surface and texture beneath it. FreeObject takes a ref object, so each typed
        /// field is copied into obj, freed, and cast back.
        /// </summary>
        protected internal override void doDestroy()
        {
            RTL.__Global.FreeObject(ref DxFont);
            RTL.__Global.FreeObject(ref DxBrush);
            RTL.__Global.FreeObject(ref DxPen);
            object obj = Font;
            RTL.__Global.FreeObject(ref obj);
            Font = obj as DRAROVEL_Font;
            obj = Brush;
            RTL.__Global.FreeObject(ref obj);
            Brush = obj as DRAROVEL_Brush;
            obj = Pen;
            RTL.__Global.FreeObject(ref obj);
            Pen = obj as DRAROVEL_Pen;
            if (Target is IDisposable)
                (Target as IDisposable).Dispose();
            Target = null;
            if (Surface is IDisposable)
                (Surface as IDisposable).Dispose();
            Surface = null;
            if (Texture is IDisposable)
                (Texture as IDisposable).Dispose();
            Texture = null;
            base.doDestroy();
        }

        public T_CanvasEncapsulation(global::SharpDX.Direct2D1.Factory _factory, global::SharpDX.Direct3D10.Texture2D _texture, global::SharpDX.Direct2D1.RenderTargetProperties _properties)
        {
            Texture = _texture;
            // The texture must be non-null; its surface is what the render target draws into.
            Surface = Texture.AsSurface();
            Target = new global::SharpDX.Direct2D1.RenderTarget(_factory, Surface, _properties);
            Pen = new DRAROVEL_Pen();
            Brush = new DRAROVEL_Brush();
            Font = new DRAROVEL_Font();
            DxPen = new T_Pen();
            DxBrush = new T_Brush();
            // Unlike the pen and brush, no DirectX font object is created up front.
            DxFont = null;
            // Starts at 100, with pen and brush use both enabled.
            transparency = 100;
            usePen = true;
            useBrush = true;
        }
    }

}
