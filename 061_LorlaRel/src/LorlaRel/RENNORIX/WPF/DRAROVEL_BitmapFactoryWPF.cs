/*
 * Supplies WPF-backed bitmap containers to the DRAROVEL_Bitmap layer and describes the pixel
 * layout they use. DoCreate builds a DRAROVEL_BitmapWPF of the requested size and links it to its
 * owning DRAROVEL_Bitmap. NativeFormat, NativeLineOrder and BitmapType report the layout and kind
 * of those containers. The nested MetaClass singleton gives access to the factory type and creates
 * factory instances without the caller naming the class.
 */
using LorlaRel.RTL;
using System;
using System.Data.Odbc;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using System.Device.Location;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Media;
using Point = System.Windows.Point;
using PointD = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Threading;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    ///   LorlaRel Bitmap factory
    /// </summary>
    public class DRAROVEL_BitmapFactoryWPF : DRAROVEL_BitmapFactory
    {

        /// <inheritdoc/>
        public override DRAROVEL_BitmapAbstract DoCreate(DRAROVEL_Bitmap _parent, Int32 _width, Int32 _height)
        {
            // The size goes straight to the container constructor, which leaves its image null
            // when either side is zero. A 0 x 10 request therefore still returns a container, just
            // an empty one.
            DRAROVEL_BitmapAbstract result = new DRAROVEL_BitmapWPF(_width, _height);
            // Links the new container to the DRAROVEL_Bitmap that owns it.
            result.Master = _parent;
            return result;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromBitmap(DRAROVEL_Bitmap _parent, object _bmp)
        {
            return null;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromFile(DRAROVEL_Bitmap _parent, string _path)
        {
            return null;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromStream(DRAROVEL_Bitmap _parent, object _stream)
        {
            return null;
        }

        public override DRAROVEL_BitmapAbstract DoCreateFromResource(DRAROVEL_Bitmap _parent, IntPtr _ref, string _name)
        {
            return null;
        }


        /// <summary>
        /// ARGB matches how DRAROVEL_BitmapWPF reads pixels. Its Bgra32 bytes B, G, R, A, read as
        /// one little-endian Int32, give 0xAARRGGBB.
        /// </summary>
        public override DRAROVEL_BitmapFormat NativeFormat()
        {
            return DRAROVEL_BitmapFormat.ARGB;
        }

        /// <summary>
        /// The container keeps rows in the order WPF CopyPixels returns them, top row first. This
        /// factory reports that order as Down.
        /// </summary>
        public override DRAROVEL_BitmapLinesOrder NativeLineOrder()
        {
            return DRAROVEL_BitmapLinesOrder.Down;
        }

        public override DRAROVEL_BitmapType BitmapType()
        {
            return DRAROVEL_BitmapType.WPF ;
        }

        /// <summary>
        ///   Create an instance of bitmap factory for WPF.
        /// </summary>
        public DRAROVEL_BitmapFactoryWPF()
        {

        }

        public override DRAROVEL_BitmapFactory.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        new public  class MetaClass : LorlaRel.RENNORIX.DRAROVEL_BitmapFactory.MetaClass
        {
            public override System.Type ActualType() { return typeof(DRAROVEL_BitmapFactoryWPF); }

            /// <summary>
            ///   Create an instance of bitmap factory for WPF.
            /// </summary>
            public object @new()
            {
                // Gives a fresh factory on each call, unlike Instance, which is shared.
                return new DRAROVEL_BitmapFactoryWPF() ;
            }

            static MetaClass()
            {
            }

            /// <summary>
            ///   Create an instance of the WPF bitmap factory meta class.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// Built once by the static initializer. GetMetaClass hands out this same object, so
            /// every call gets one shared MetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;
        } // endclass MetaClass
        

    } // endclass DRAROVEL_BitmapFactoryWPF

} // namespace LorlaRel.RENNORIX.WPF

//==================================END=====================================
