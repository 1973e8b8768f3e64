/*
 * A vector layer that stores its data in a GeoPackage through a Sqlite database object held in
 * oGisDb. The constructor creates that object, Build and PreRecognize hand their work to it, and
 * doDestroy releases it. The nested MetaClass singleton reports this type and creates new
 * instances of it.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    /// <summary>
    ///   Vector layer based on GeoPackage Sqlite database.
    /// </summary>
    public class DRAROVEL_LayerSqlGpkgSqlite : DRAROVEL_LayerSqlGpkgAbstract
    {
        #region Destructor

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            object tmpObj;
            // FreeObject takes its argument by ref as object, so the field is copied to a local,
            // freed, and whatever FreeObject leaves is cast back into the field.
            tmpObj = oGisDb;LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
                        oGisDb = (LorlaRel.RENNORIX.DRAROVEL_DbAbstract)tmpObj;
            // The database object is released before the base teardown runs.
            base.doDestroy();
        }

        #endregion // Destructor

        #region Constructor

        /// <summary>
        ///   Default creator.
        /// </summary>
        public DRAROVEL_LayerSqlGpkgSqlite()
        {
                    // Each layer gets its own database object, which doDestroy later frees.
                    oGisDb = new DRAROVEL_DbSqlite()  ;
        }

        #endregion //  Constructor

        #region Public

        /// <inheritdoc/>
        public override void Build(
            string                     _path    ,
            LorlaRel.RENNORIX.DRAROVEL_Extent   _extent  ,
            LorlaRel.RENNORIX.DRAROVEL_ShapeType _type    ,
            LorlaRel.RENNORIX.DRAROVEL_DimensionType _dim
        )
        {
            // Because of the finally block, base.Build runs even if sqlBuild throws, and the
            // exception still propagates afterwards; _dim reaches only base.Build.
            try
            {
                oGisDb.sqlBuild( _path, _extent , _type  , "Gpkg", Name);
            }
            finally
            {
                base.Build( _path, _extent, _type, _dim );
            }
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
            string _path,
            ref string _new_path
        )
        {
            // _new_path is left untouched, and the result comes entirely from the database object.
            return oGisDb.PreRecognize(_path, "Gpkg", 3);
        }

        #endregion //  Public

        #region MetaClass

        /// <summary>
        ///   MetaClass.
        /// </summary>
        public class MetaClass : DRAROVEL_LayerSqlGpkgAbstract.MetaClass
        {
            /// <summary>
            ///   Singleton instance.
            /// </summary>
            public static readonly DRAROVEL_LayerSqlGpkgSqlite.MetaClass Instance;

            /// <summary>
            ///   Creator.
            /// </summary>
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                // The static constructor creates the single shared Instance before the first use
                // of MetaClass.
                Instance = new DRAROVEL_LayerSqlGpkgSqlite.MetaClass();
            }
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlGpkgSqlite);
            }
            public override object @new()
            {
                return new DRAROVEL_LayerSqlGpkgSqlite();
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared singleton rather than creating a new MetaClass.
            return DRAROVEL_LayerSqlGpkgSqlite.MetaClass.Instance;
        }

        #endregion //  MetaClass
    }
}
//==================================== END =====================================
