using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX
{
    /// <summary>
    /// Bitmap factory of the SharpDX (Direct2D/WIC) renderer: makes DRAROVEL_BitmapSharpDX bitmaps for
    /// a DRAROVEL_Bitmap, as DRAROVEL_BitmapFactorySkia does for SkiaSharp. Its pixels are
    /// premultiplied BGRA in memory, read as 0xAARRGGBB ints, top row first.
    /// </summary>
    public class DRAROVEL_BitmapFactorySharpDX : DRAROVEL_BitmapFactory
    {
        public override DRAROVEL_BitmapAbstract DoCreate(DRAROVEL_Bitmap _parent, int _width, int _height)
        {
            DRAROVEL_BitmapAbstract result = new DRAROVEL_BitmapSharpDX(_width, _height);
            result.Master = _parent;
            return result;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromBitmap(DRAROVEL_Bitmap _parent, object _bmp)
        {
            DRAROVEL_BitmapAbstract result = DRAROVEL_BitmapSharpDX.MetaClass.Instance.FromBitmap(_bmp);
            result.Master = _parent;
            return result;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromFile(DRAROVEL_Bitmap _parent, String _path)
        {
            DRAROVEL_BitmapAbstract result = DRAROVEL_BitmapSharpDX.MetaClass.Instance.FromFile(_path);
            result.Master = _parent;
            return result;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromStream(DRAROVEL_Bitmap _parent, Object _stream)
        {
            DRAROVEL_BitmapAbstract result = DRAROVEL_BitmapSharpDX.MetaClass.Instance.FromStream(_stream);
            result.Master = _parent;
            return result;
        }

        /// <summary>
        /// The resource is found as DRAROVEL_BitmapFactorySkia finds it: the text after the last dot
        /// names it in the resource class before the dot (LorlaRel.RENNORIX.Properties.Resources when
        /// there is no dot), in this assembly for a zero handle.
        /// </summary>
        public override DRAROVEL_BitmapAbstract DoCreateFromResource(DRAROVEL_Bitmap _parent, IntPtr _ref, String _name)
        {
            int p = _name.LastIndexOf('.');
            string mask = p < 0 ? _name : _name.Substring(p + 1);
            string namespc = p < 0 ? "LorlaRel.RENNORIX.Properties.Resources" : _name.Substring(0, p);
            System.Reflection.Assembly assembly = _ref == IntPtr.Zero ? GetType().Assembly : (_ref).GetType().Assembly;
            object resobj = new System.Resources.ResourceManager(namespc, assembly).GetObject(mask);
            if (resobj == null)
                throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING), _name, 0);
            return DoCreateFromBitmap(_parent, resobj);
        }

        public override DRAROVEL_BitmapFormat NativeFormat()
        {
            return DRAROVEL_BitmapFormat.ARGB;
        }

        public override DRAROVEL_BitmapLinesOrder NativeLineOrder()
        {
            return DRAROVEL_BitmapLinesOrder.Down;
        }

        public override DRAROVEL_BitmapType BitmapType()
        {
            return DRAROVEL_BitmapType.D2D;
        }

        public DRAROVEL_BitmapFactorySharpDX()
        {
        }

        public override DRAROVEL_BitmapFactory.MetaClass GetMetaClass()
        {
            return DRAROVEL_BitmapFactorySharpDX.MetaClass.Instance;
        }

        public new class MetaClass : DRAROVEL_BitmapFactory.MetaClass
        {
            public static readonly DRAROVEL_BitmapFactorySharpDX.MetaClass Instance = new DRAROVEL_BitmapFactorySharpDX.MetaClass();

            protected internal MetaClass()
                : base()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_BitmapFactorySharpDX);
            }

            new public object @new()
            {
                return new DRAROVEL_BitmapFactorySharpDX();
            }
        }
    }
}
