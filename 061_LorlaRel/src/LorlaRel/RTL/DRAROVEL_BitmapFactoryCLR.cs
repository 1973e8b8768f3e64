/*
 * Creates CLR-backed bitmap implementations on behalf of a DRAROVEL_Bitmap wrapper. DoCreate
 * builds a DRAROVEL_BitmapCLR from a width and height. The object, file and stream variants go
 * through the DRAROVEL_BitmapCLR MetaClass singleton. Each path sets the result's Master to the
 * given parent before returning it. Resource loading finds an assembly and a resource base name
 * from its arguments, fetches the object with a ResourceManager, and then hands it to
 * DoCreateFromBitmap. The factory also reports fixed values (ARGB, Down, CLR), and a nested
 * MetaClass singleton exposes the factory type and creates new instances.
 */
namespace LorlaRel.RTL {
    using System;
    using System.Reflection;
    using System.Resources;

    using LorlaRel.RENNORIX;

    /// <summary>
    /// DRAROVEL_BitmapFactoryCLR.
    /// </summary>
    public class DRAROVEL_BitmapFactoryCLR : LorlaRel.RENNORIX.DRAROVEL_BitmapFactory
    {
        /// <inheritdoc/>
        public
        override LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract DoCreate
        (
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _parent,
            int _width,
            int _height
        )
        {
            LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract res = new LorlaRel.RTL.DRAROVEL_BitmapCLR(_width, _height);
            // Master links the new implementation back to the wrapper that asked for it, and every
            // creation method here sets it before returning.
            res.Master = _parent;
            return res;
        }


        /// <inheritdoc/>
        public
        override LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract DoCreateFromBitmap
        (
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _parent,
            object _bmp
        )
        {
            LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract res = LorlaRel.RTL.DRAROVEL_BitmapCLR.MetaClass.Instance.FromBitmap(_bmp);
            res.Master = _parent;
            return res;
        }

        /// <inheritdoc/>
        public
        override LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract DoCreateFromFile
        (
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _parent,
            string _path
        )
        {
            LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract res = LorlaRel.RTL.DRAROVEL_BitmapCLR.MetaClass.Instance.FromFile(_path);
            res.Master = _parent;
            return res;
        }

        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract DoCreateFromStream
        (
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _parent,
            object _stream
        )
        {
            LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract res = LorlaRel.RTL.DRAROVEL_BitmapCLR.MetaClass.Instance.FromStream(_stream);
            res.Master = _parent;
            return res;
        }

        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract DoCreateFromResource
        (
            LorlaRel.RENNORIX.DRAROVEL_Bitmap _parent,
            System.IntPtr _ref,
            string _name
        )
        {
            Object bmp;
            String ns;
            String len;

            // The name is split at its last dot, so "A.B.Icon" gives base name "A.B" and resource
            // "Icon". A name with no dot, including an empty one (LastIndexOf returns -1), is
            // looked up whole under the default base name.
            int des = _name.LastIndexOf('.');

            if (des >= 0)
            {
                len = _name.Substring(des + 1);
                ns = _name.Substring(0, des);
            }
            else
            {
                len = _name;
                ns = "LorlaRel.RENNORIX.Properties.Resources";
            }

            Assembly instance;
            // IntPtr.Zero selects this factory's own assembly. Any other value is turned back into
            // a GCHandle, and the assembly of its target object's type is searched instead, so
            // that target must not be null.
            if (_ref == IntPtr.Zero)
                instance = this.GetType().Assembly;
            else
                instance = System.Runtime.InteropServices.GCHandle.FromIntPtr(_ref).Target.GetType().Assembly;

            ResourceManager rm = new ResourceManager(ns, instance);
            try
            {
                // ResourceManager.GetObject returns null for a name missing from an existing
                // resource set. It throws MissingManifestResourceException when no resources exist
                // for the base name at all.
                bmp = rm.GetObject(len);
            }
            finally
            {
                if (rm is IDisposable)
                    (rm as IDisposable).Dispose();
            }

            // A missing resource is reported with the full name as passed in, not just the part
            // after the last dot.
            if (bmp == null)
                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING), _name, 0);

            // Sending the loaded object through DoCreateFromBitmap reuses its conversion and its
            // Master assignment, so this method sets Master nowhere else.
            LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract res = DoCreateFromBitmap(_parent, bmp);

            return res;
        }

        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_BitmapFormat NativeFormat()  {
            // Fixed capabilities of this factory: pixels are ARGB, line order is Down, and the
            // type is CLR, whatever bitmap was created.
            DRAROVEL_BitmapFormat result = DRAROVEL_BitmapFormat.ARGB;
            return result;
        }

        /// <inheritdoc/>
        public override DRAROVEL_BitmapLinesOrder NativeLineOrder()  {
            DRAROVEL_BitmapLinesOrder result = DRAROVEL_BitmapLinesOrder.Down;
            return result;
        }

        /// <inheritdoc/>
        public override LorlaRel.RENNORIX.DRAROVEL_BitmapType BitmapType()  {
            DRAROVEL_BitmapType result = DRAROVEL_BitmapType.CLR;
            return result;
        }


        ///<summary>
        ///Class <c>DRAROVEL_BitmapFactoryCLR</c> constructor.
        ///</summary>
        public DRAROVEL_BitmapFactoryCLR(
          ) : base()
        {
            unchecked
            {
            }
        }

        #region MetaClass

        #region MetaClass

        /// <inheritdoc />
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_BitmapFactory.MetaClass
        {
            /// <summary>
            /// Class <c>MetaClass</c> constructor.
            /// </summary>
            internal protected MetaClass(
            ) : base()
            {
                unchecked
                {
                }
            }

            /// <summary>
            ///   Standard Singleton implementation.
            /// </summary>
            public static new readonly LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR.MetaClass Instance;

            /// <summary>
            ///   Class constructor.
            /// </summary>
            static MetaClass()
            {
                unchecked
                {
                    // The static constructor creates the one shared MetaClass before first use.
                    // The `new` modifier hides the base Instance, so code holding this type's
                    // MetaClass gets this object rather than the base one.
                    Instance = new LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR.MetaClass();
                }
            }

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                // Reports the factory class itself, not the MetaClass, as the type it describes.
                return typeof(LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR);
            }

            /// <summary>
            ///   Create a new instance.
            /// </summary>
            /// <returns>
            ///   New instance.
            /// </returns>
            public object @new(
            )
            {
                // Unlike the shared Instance, each call returns a separate factory object.
                return new LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR();
            }
        }

        #endregion MetaClass

        #region Fake methods

        /// <inheritdoc />
        public override DRAROVEL_BitmapFactory.MetaClass GetMetaClass()
        {
            // Returns the shared singleton, so every factory of this class yields the same
            // MetaClass object.
            return LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR.MetaClass.Instance;
        }

        #endregion Fake methods

        #endregion MetaClass

    }

}
