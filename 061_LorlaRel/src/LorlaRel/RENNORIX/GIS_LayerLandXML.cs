/*
 * Implements a vector layer that reads and writes LandXML files. Opening goes through setUp, which
 * loads the file with a T_LandXML instance while the layer is locked and busy events are raised
 * around the load. Writing is done in ImportLayerEx, also through a T_LandXML instance, and Build
 * and SaveData start it by calling ImportLayer with the layer as its own source. PreRecognize
 * accepts a path when the first text buffer read from the file contains the LandXML marker and the
 * base check also agrees. A MetaClass singleton lets callers create the layer and learn its type
 * without naming the class.
 */
namespace LorlaRel.RENNORIX {
    using System ;
    using LorlaRel.RTL ;

    /// <summary>
    /// Layer type for FORMAT_LANDXML.
    /// </summary>
    public class DRAROVEL_LayerLandXML : DRAROVEL_LayerVector
    {
        /// <summary>
        /// Export type handed to T_LandXML.ExportType just before each save; the constructor sets
        /// it to an empty string.
        /// </summary>
        internal String FExportType ;

        /// <inheritdoc/>
        protected internal override void fset_UseRTree(
                                                      bool _value
                                                      )
        {
            // The value is ignored, so setting UseRTree has no effect on this layer.
            return;
        }
        /// <inheritdoc/>
        protected internal override void setUp(
                                              )
        {
            base.setUp();

            // The busy message is formatted with the layer name and raised before the lock is
            // taken, and RaiseBusyRelease in the outer finally pairs with it.
            RaiseBusyPrepare(
                             this,
                             String.Format(
                                           __Global._rsrc(__Global.GIS_RS_BUSY_READ),
                                           Name
                                           )
                            );
            // Lock is taken before the try, so the finally only unlocks a lock that was actually
            // acquired.
            Lock();
            try {
                T_LandXML object5 = new T_LandXML();
                try {
                    object5.LoadLandXMLFile(Path, this);
                } finally {
                    // FreeObject takes a ref object parameter, so the typed reference is copied
                    // into an object local first.
                    object obj = object5;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }

                // FAge is updated only when the file exists; otherwise the earlier value is kept.
                if (LorlaRel.RTL.__Global.SafeFileExists(Path))
                    FAge = __Global.GisFileAge(Path);
                FFileInfo = "LandXML";
            } finally {
                Unlock();
                RaiseBusyRelease(this);
                // The modified flag is cleared in the finally, so it ends up false whether the
                // load finished or threw.
                FIsModified = false;
            }

        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
                                                  )
        {
            base.doDestroy();
        }
        #region DRAROVEL_LayerLandXML
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerLandXML(
                      ) : base(
                              )
        {
            global::Internal.cc6.VTki() ;

            // The flags are OR-ed into whatever the base constructor set, marking the layer as
            // persistent and importable without clearing other bits.
            FSubType    |= (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Importable ;
            FExportType = "";
        }

        /// <inheritdoc/>
        public override bool DrawEx(
                                    DRAROVEL_Extent _extent
                                   )
        {
            bool result = true ;

            // A layer with no items returns true at once, without touching sublayers or calling
            // the base drawing.
            if (Items.Count == 0)
                return result ;
            foreach ( object o in SubLayers ) {
                // Assumes every sublayer is a DRAROVEL_LayerSublayerVector; any other type yields null
                // here and the Active test throws.
                DRAROVEL_LayerSublayerVector vsl = o as DRAROVEL_LayerSublayerVector;
                if (vsl.Active == false)
                    continue;
                // Each active sublayer gets the parent layer's renderer before base.DrawEx draws;
                // inactive ones keep their own.
                vsl.Renderer = this.Renderer;
            }

            result = base.DrawEx(_extent);

            return result ;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
                                           String _path,
                                           ref String _new_path 
                                         )
        {
            bool result ;
            // A path with no file yields true here, so only base.PreRecognize decides, which lets
            // a new file be created.
            if( !LorlaRel.RTL.__Global.SafeFileExists( _path ) ){
                result = true ;
            } else {
                result = false ;
                using( DRAROVEL_BufferedFileStream file = new DRAROVEL_BufferedFileStream( _path, DRAROVEL_StreamMode.Read )) {
                    using( DRAROVEL_TextStreamReader reader = new DRAROVEL_TextStreamReader( file ) ){
                        String vals = reader.ReadBuffer() ;
                        int pos = 0 ;
                        int endpos = vals == null ? 0 : vals.Length ;
                        // An existing file whose first buffer is shorter than 200 characters
                        // returns false at once, and base.PreRecognize is never called.
                        if(  endpos < 200 ) {
                            return result ;
                        }
                        // The condition keeps pos + 6 inside the string; with 250 characters the
                        // last start tried is 243, which reads indexes 243 to 249.
                        while( pos + 6 < endpos ){
                            if(
                                ( vals[ pos + 0 ] == 'L' ) &&
                                ( vals[ pos + 1 ] == 'a' ) && 
                                ( vals[ pos + 2 ] == 'n' ) &&
                                ( vals[ pos + 3 ] == 'd' ) &&
                                ( vals[ pos + 4 ] == 'X' ) &&
                                ( vals[ pos + 5 ] == 'M' ) &&
                                ( vals[ pos + 6 ] == 'L' )
                            ) {
                                result = true ;
                                break ;
                            }
                            pos++ ;
                        }
                    }
                }
            }
            // The result is true only when the base check passes and the marker test, or the
            // missing-file case, also gave true.
            result = base.PreRecognize( _path, ref _new_path) && result ;
            return result ;
        }
        #endregion

        #region DRAROVEL_LayerVector
        /// <inheritdoc/>
        public override void Build(
                                   String _path,
                                   DRAROVEL_Extent _extent,
                                   DRAROVEL_ShapeType _type,
                                   DRAROVEL_DimensionType _dim
                                  )
        {
            // The base build runs first, and the call then fails if the file already exists, so an
            // existing LandXML file is never overwritten by Build.
            base.Build(
                       _path,
                       _extent,
                       _type,
                       _dim
                      );
            
            // check if doesn't exists
            if( LorlaRel.RTL.__Global.SafeFileExists(_path) )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ), 
                                          _path,
                                          0
                                        ) ;

            // Writes the new file by exporting the layer into itself over the whole-world extent,
            // with an unknown shape type and an empty scope.
            ImportLayer(
                        this,
                        DRAROVEL_Utils.GisWholeWorld(),
                        DRAROVEL_ShapeType.Unknown,
                        "",
                        false
                        );
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(
                                           DRAROVEL_LayerVector _layer,
                                           DRAROVEL_Extent _extent,
                                           DRAROVEL_ShapeType _type,
                                           String _scope,
                                           DRAROVEL_Shape _shape,
                                           String _de9im,
                                           bool _truncated
                                          )
        {
            if( _layer == null )
                return;

            // Write access to Path is checked before any export object is created, and a failure
            // is reported as a layer save error.
            if( !__Global.CheckFileWriteAccessEx( Path, true, true, true ) )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR ), 
                                          Path,
                                          0
                                        ) ;
            try
            {
                T_LandXML xV = new T_LandXML() ;
                try
                {
                    xV.ExportType = FExportType ;
                    xV.SaveLandXMLFile( Path, this, _layer, _extent, _type, _scope, _shape, _de9im, _truncated ) ;
                }
                finally
                {
                    object obj = xV ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }
            }
            finally
            {
                // If the layer was not open, its items and fields are cleared and Open reloads
                // them from the file just written; this happens even when the save threw.
                if ( !IsOpened ) {
                    Items.Clear();
                    Fields.Clear();
                    Open();
                }
            }
        }

        /// <inheritdoc/>
        public override void SaveData(
                                     )
        {
           SaveFieldRules();
           // Field rules are always saved, but the file is rewritten only when MustSave reports
           // pending changes, and the base SaveData runs in both cases.
           if ( MustSave() ) {
                ImportLayer(
                            this,
                            DRAROVEL_Utils.GisWholeWorld(),
                            DRAROVEL_ShapeType.Unknown,
                            "",
                            false
                            );
            }
            base.SaveData();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Type of exported objects.
        /// </summary>
        public String ExportType
        {
            get { return FExportType; }
            set { FExportType = value; }
        }

        #endregion // Properties

        #region Meta
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared singleton and not a new instance, so every layer of this class
            // reports the same meta object.
            return DRAROVEL_LayerLandXML.MetaClass.Instance ;
        }

        /// <summary>
        /// Public meta class and constructor
        /// <para>
        /// This allow to create instance of the class without a get knowledge
        /// about the class itself.
        /// </para>
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>Well-known singleton instance of this class</summary>
            public static readonly new MetaClass Instance ;
            protected internal MetaClass() {
                global::Internal.cc6.VTki() ;
            }
            static MetaClass()
            {
                global::Internal.cc6.VTki() ;

                // The singleton is built once in the static constructor, so Instance is set before
                // any member of MetaClass is used.
                Instance = new DRAROVEL_LayerLandXML.MetaClass();
            }

            /// <inheritdoc/>
            override public Type ActualType(
                                           )
            {
                return typeof( DRAROVEL_LayerLandXML );
            }

            /// <inheritdoc/>
            override public Object @new(
                                      )
            {
                // Each call builds a new layer through the default constructor, which sets the
                // subtype flags and the empty export type.
                return new DRAROVEL_LayerLandXML();
            }
        }
        #endregion
    }
}

namespace Internal {
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Holds one 3D point in the Point field, which the constructor leaves unset.
    /// </summary>
    class LandXMLPoint
    {
        internal DRAROVEL_Point3D Point ;

        public LandXMLPoint(
                      ) : base(
                              )
        {
            cc6.VTki() ;
        }
    }
}
