using System;
using System.Diagnostics.CodeAnalysis;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Implements a LorlaRel PixelStore layer providing uncompressed, lossy (JPG), or lossless (RLE) storage of large pixel rasters. The most common use is to compress rasters that were already georeferenced (e.g. in TIF/TIFF, PNG, BMP, or JPG formats) and stored in the files that must be accompanied by world files, and to store them all in a single ttkps or ttklayer file.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreLibpq : DRAROVEL_LayerPixelStoreAbstract
    {
        /// <summary>
        /// Create object of LorlaRel.RENNORIX.DRAROVEL_LayerPixelStoreLibpq class.
        /// </summary>
        public DRAROVEL_LayerPixelStoreLibpq()
            : base()
        {
            // Each layer owns a fresh store that points back to this layer before setup.
            FStore = new DRAROVEL_FilePixelStoreLibpq();

            FStore.GIS_Layer = this;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(string _path, ref string _new_path)
        {
            // Recognition is left entirely to the store; _new_path is never changed here.
            return this.Store.Prerecognize(_path);
        }

        /// <summary>
        /// Enables enterprise features before the base setup opens the store.
        /// </summary>
        protected internal override void setUp()
        {
            __Global.EnableEnterprise(this);
            base.setUp();
        }

        /// <summary>
        /// MetaClass is a class that provides metadata and instance creation for a Layer.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerPixelStoreAbstract.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass
                Instance;

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_LayerPixelStoreLibpq.MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerPixelStoreLibpq);
            }

            /// <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_LayerPixelStoreLibpq();
            }
        }

        #region utils methods
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #endregion //utils methods
    }
}
