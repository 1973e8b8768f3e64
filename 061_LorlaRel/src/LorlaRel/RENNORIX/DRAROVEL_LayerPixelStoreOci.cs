using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Implements a LorlaRel PixelStore layer providing uncompressed, lossy (JPG), or lossless (RLE) storage of large pixel rasters. The most common use is to compress rasters that were already georeferenced (e.g. in TIF/TIFF, PNG, BMP, or JPG formats) and stored in the files that must be accompanied by world files, and to store them all in a single ttkps or ttklayer file.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreOci : DRAROVEL_LayerPixelStoreAbstract
    {
        /// <summary>
        /// Create object of LorlaRel.RENNORIX.DRAROVEL_LayerPixelStoreOci class.
        /// </summary>
        public DRAROVEL_LayerPixelStoreOci()
            : base()
        {
            // Binds an Oci store to this layer; unlike the Libpq variant, setUp is not overridden
            // here.
            FStore = new DRAROVEL_FilePixelStoreOci();

            FStore.GIS_Layer = this;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(string _path, ref string _new_path)
        {
            // Delegates recognition to the store and leaves _new_path unchanged.
            return this.Store.Prerecognize(_path);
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
                Instance = new DRAROVEL_LayerPixelStoreOci.MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerPixelStoreOci);
            }

            /// <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_LayerPixelStoreOci();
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
