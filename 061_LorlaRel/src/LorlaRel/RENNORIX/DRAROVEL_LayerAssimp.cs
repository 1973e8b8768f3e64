/*
 * Loads 3D model files through the Open Asset Import Library into a vector layer, with optional
 * per-model settings read from a sidecar ".box" file. When the layer is set up, setUp opens the
 * file with DRAROVEL_FileAssimp. It then calls doMeta, which can override axis order, materials
 * and offset, scale and rotation. These values are copied onto the reader before BuildMeshes fills
 * this layer. The public properties and the constructor defaults feed the same fields, and DrawEx
 * shows the loaded layer only as an unfilled rectangle around its extent.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO;
    using LorlaRel.RTL;
    /// <summary>
    ///   <para>
    ///     Layer for Assimp file support
    ///   </para>
    /// </summary>
    public class DRAROVEL_LayerAssimp : DRAROVEL_LayerVector
    {

        /// <summary>
        /// Offset handed to the reader; doMeta resets it to (0,0,0) on every call, so it only
        /// differs from zero when a ".box" file sets it.
        /// </summary>
        internal DRAROVEL_SingleVector fld_translate ;

        /// <summary>
        /// Scale factors handed to the reader; doMeta resets them to (1,1,1) before reading any
        /// ".box" file.
        /// </summary>
        internal DRAROVEL_SingleVector fld_scale ;

        /// <summary>
        /// Rotation handed to the reader; doMeta resets it to (0,0,0) before reading any ".box"
        /// file.
        /// </summary>
        internal DRAROVEL_SingleVector fld_rotate ;

        /// <summary>
        /// Axis order passed to the reader as AxisOrder; set by the constructor to 0, by the
        /// property, forced to 1 for IFC files, and last by a ".box" "axis" line.
        /// </summary>
        internal int  fld_axis            ;

        /// <summary>
        /// Whether the reader uses materials; the constructor sets it to true, and a ".box"
        /// "materials" line makes it true only for the value 1.
        /// </summary>
        internal bool fld_materials       ;

        /// <summary>
        /// Open mode passed to DRAROVEL_FileAssimp.Open; defaults to 1.
        /// </summary>
        internal int  fld_mode            ;


        /// <summary>
        /// Reads "&lt;dir&gt;/&lt;name&gt;.box" next to the model file, one space-separated command
        /// per line, and returns early with only the reset defaults if that file is missing.
        /// </summary>
        internal void doMeta(
             )
        {
            DRAROVEL_LayerAssimp lay ;

            System.String   metaFile ;
            LorlaRel.RTL.TStringList metaSL ;
            DRAROVEL_Tokenizer              meta     ;

            // These three are reset on each call, but axis, materials and mode are not, so those
            // keep earlier values when the ".box" file omits them.
            fld_translate = __Global.GisSingleVector(0, 0, 0) ;
            fld_scale     = __Global.GisSingleVector(1, 1, 1) ;
            fld_rotate    = __Global.GisSingleVector(0, 0, 0) ;
            lay = this ;

            metaFile = __Global.GetPathDirSep(__Global.GetFileDir(lay.Path)) + __Global.GetFileNameNoExt(lay.Path) + ".box" ;
            if ( !__Global.SafeFileExists( metaFile ) )
            {
                return ;
            }

            metaSL = new LorlaRel.RTL.TStringList() ;
            try
            {
                metaSL.LoadFromFile( metaFile ) ;
                meta = new DRAROVEL_Tokenizer() ;
                try
                {
                    // A later line for the same keyword overwrites an earlier one, and an unknown
                    // keyword is ignored.
                    for ( int i = 0 ; i <= (metaSL.Count - 1) ;i++ )
                    {
                        meta.Execute( metaSL[ i ], new char[] { ' ' } ) ;
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "translate" ) == 0 )
                        {
                            // Needs the keyword plus three numbers; e.g. "scale 2 2 0.5" gives
                            // four tokens and sets scale to (2, 2, 0.5), while a line with fewer
                            // values is skipped.
                            if ( meta.Result.Count > 3 )
                            {
                                fld_translate.X = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 1 ] ) ;
                                fld_translate.Y = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 2 ] ) ;
                                fld_translate.Z = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 3 ] ) ;
                            }
                        }
                        else
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "scale" ) == 0 )
                        {
                            if ( meta.Result.Count > 3 )
                            {
                                fld_scale.X = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 1 ] ) ;
                                fld_scale.Y = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 2 ] ) ;
                                fld_scale.Z = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 3 ] ) ;
                            }
                        }
                        else
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "rotate" ) == 0 )
                        {
                            if ( meta.Result.Count > 3 )
                            {
                                fld_rotate.X = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 1 ] ) ;
                                fld_rotate.Y = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 2 ] ) ;
                                fld_rotate.Z = (float) LorlaRel.RTL.__Global.DotStrToFloat( meta.Result [ 3 ] ) ;
                            }
                        }
                        else
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "axis" ) == 0 )
                        {
                            if ( meta.Result.Count > 1 )
                                fld_axis = LorlaRel.RTL.__Global.StrToInt( meta.Result[ 1 ] ) ;
                        }
                        else
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "materials" ) == 0 )
                        {
                            // Any value other than 1, such as "materials 0" or "materials 2",
                            // turns materials off.
                            if ( meta.Result.Count > 1 )
                                fld_materials = LorlaRel.RTL.__Global.StrToInt( meta.Result[ 1 ] ) == 1 ;
                        }
                        else
                        if ( LorlaRel.RTL.__Global.CompareText( meta.Result[ 0 ], "openmode" ) == 0 )
                        {
                            if ( meta.Result.Count > 1 )
                                fld_mode = LorlaRel.RTL.__Global.StrToInt( meta.Result[ 1 ] ) ;
                        }
                    }
                }
                finally
                {
                    // The tokenizer is released before the string list, matching the nesting of
                    // the two try blocks.
                    object metaObj = meta ;
                    LorlaRel.RTL.__Global.FreeObject( ref metaObj ) ;
                }
            }
            finally
            {
                metaSL.Dispose() ;
            }


        }

        /// <summary>
        /// Empty override, so assigning UseRTree has no effect on this layer.
        /// </summary>
        protected internal override void fset_UseRTree(
               bool _value
         )
        {
        }

        /// <summary>
        /// Marks the layer read-only for selection and editing, then, when the path names an
        /// existing file, reads the whole model into the layer under Lock with busy notifications.
        /// </summary>
        protected internal override void setUp(
             )
        {
            DRAROVEL_LayerAssimp lay ;
            DRAROVEL_FileAssimp assimp ;
            System.String file ;

            base.setUp() ;

            lay = this ;

            // assign proper shape types and dimensions
            FSupportedShapes = (DRAROVEL_ShapeType) ((int) (DRAROVEL_ShapeType.MultiPatch) | (int) (DRAROVEL_ShapeType.Point) | (int) (DRAROVEL_ShapeType.MultiPoint)) ;
            FSupportedDimensions = (DRAROVEL_DimensionType) ((int) (DRAROVEL_DimensionType.XYZM) | (int) (DRAROVEL_DimensionType.XYZ)) ;

            // unsupported operations
            FUnSupportedOperations = FUnSupportedOperations | DRAROVEL_OperationType.Select ;
            FUnSupportedOperations = FUnSupportedOperations | DRAROVEL_OperationType.Edit   ;

            // An empty or missing path leaves an empty layer with only the capability flags set.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( lay.Path ) && __Global.SafeFileExists( lay.Path ) ) 
            {
                lay.RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new object[] { lay.Name } ) );
                Lock() ;
                try
                {
                    assimp = new DRAROVEL_FileAssimp() ;
                    try
                    {
                        if ( assimp.Open( lay.Path, fld_mode ) )
                        {
                            // force correct axis for IFC
                            file = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( lay.Path ) );
                            // A zero result means the upper-cased extension starts with ".IFC", so
                            // ".IFCZIP" matches too.
                            if ( LorlaRel.RTL.__Global.Pos( ".IFC", file ) == 0 )
                                fld_axis = 1;

                            // Runs after the IFC check, so an "axis" line in the ".box" file
                            // overrides the forced value.
                            lay.doMeta() ;
                            assimp.AxisOrder = fld_axis ;
                            assimp.UseMaterials = fld_materials ;
                            assimp.Translate = fld_translate ;
                            assimp.Scale = fld_scale ;
                            assimp.Rotate = fld_rotate ;
                            assimp.BuildMeshes( this ) ;
                        }

                        // Runs even if Open returns false, so the extent is recalculated over
                        // whatever shapes the layer holds.
                        RecalcProjectedExtent() ;

                        FFileInfo = "Open Asset Import Library" ;
                    }
                    finally
                    {
                        // The reader is disposed once BuildMeshes has run, so the layer must not
                        // rely on it afterwards.
                        assimp.Dispose() ;
                    }
                }
                finally
                {
                    // Unlock and RaiseBusyRelease run even if reading throws, balancing the Lock
                    // and RaiseBusyPrepare above.
                    Unlock() ;
                    lay.RaiseBusyRelease( this ) ;
                }
            }

            // The file age is recorded whenever the file exists, independent of the loading
            // branch.
            if ( __Global.SafeFileExists( lay.Path ) )
                FAge = __Global.GisFileAge( lay.Path ) ;
        }

        protected internal override void doDestroy(
             )
        {
            base.doDestroy() ;
        }

        /// <summary>
        ///   Create a new empty layer.
        /// </summary>
        public DRAROVEL_LayerAssimp(
            )
            : base( )
        {
            // Flags the layer as persistent and importable on top of what the base constructor
            // sets.
            FSubType |=  (int)(DRAROVEL_LayerSubType.Persistent) | (int)(DRAROVEL_LayerSubType.Importable) ;
            fld_axis      = 0 ;
            fld_materials = true ;
            // Translate, scale and rotate stay unset here; doMeta assigns them during setUp.
            fld_mode      = 1 ;
        }

        /// <inheritdoc/>
        public override bool DrawEx(
           DRAROVEL_Extent _extent
        )
        {
            // Draws only the outline of the layer extent, not the meshes, and returns whether the
            // layer is visible in _extent.
            DRAROVEL_LayerAssimp lay    ;
            bool              vis    ;
            DRAROVEL_Shape        shp    ;

            lay = this ;

            vis  = lay.IsVisible(_extent) ;

            if ( !vis )
                return vis ;

            // A temporary XY polygon owned by this method; -1 and the null arguments are passed
            // through as given.
            shp = new DRAROVEL_ShapePolygon( null, null, false, -1, this,
                                         DRAROVEL_DimensionType.XY
                                        ) ;
            try
            {
                // Points are added only while the shape is locked, and Unlock comes before styling
                // and drawing.
                shp.Lock( DRAROVEL_Lock.Internal ) ;
                shp.AddPart() ;
                shp.AddPoint( __Global.GisPoint( lay.Extent.XMin, lay.Extent.YMin ) ) ;
                shp.AddPoint( __Global.GisPoint( lay.Extent.XMax, lay.Extent.YMin ) ) ;
                shp.AddPoint( __Global.GisPoint( lay.Extent.XMax, lay.Extent.YMax ) ) ;
                shp.AddPoint( __Global.GisPoint( lay.Extent.XMin, lay.Extent.YMax ) ) ;
                shp.Unlock() ;
                // A clear pattern leaves the rectangle unfilled, so only its border is drawn.
                shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
                shp.Draw() ;
            }
            finally
            {
                shp.Dispose() ;
            }

            return vis ;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
            string _path,
            ref string _new_path
        )
        {
            String ext;
            // The base result is computed but then replaced, so recognition depends only on the
            // extension list below.
            bool res = base.PreRecognize( _path, ref _new_path ) ;

            ext = LorlaRel.RTL.__Global.LowerCase(__Global.GetFileExt(_path));
            // Matches when the lower-cased extension occurs in this list; e.g. "Model.FBX" gives
            // ".fbx", which is found, so the result is true.
            res = LorlaRel.RTL.__Global.Pos(ext, @".3d;.3ds;.3mf;.ac;.ac3d;.acc;.amf;.ase;.ask;.assbin;.b3d;.blend;.bvh;.cob;.csm;.dae;.enff;.fbx;.glb;.gltf;.hmp;.ifc;.ifczip;.irr;.irrmesh;.lwo;.lws;.lxo;.m3d;.md2;.md3;.md5anim;.md5camera;.md5mesh;.mdc;.mdl;.mesh;.mot;.ms3d;.ndo;.nff;.obj;.off;.ogex;.pk3;.pmx;.prj;.q3o;.q3s;.raw;.scn;.sib;.smd;.stp;.ter;.uc;.vta;.x;.x3d;.x3db;.xgl;.zae;.zgl") >= 0;
            return res ;
        }

        /// <summary>
        ///   Use materials information if available.
        /// </summary>
        public  bool UseMaterials
        {
            get {
                    return fld_materials ;
                }
            set {
                    fld_materials = value ;
                }
        }

        /// <summary>
        ///   Axis translation mode of 3D model.
        /// </summary>
        public  int AxisOrder
        {
            get {
                    return fld_axis ;
                }
            set {
                    fld_axis = value ;
                }
        }

        /// <summary>
        ///   Open mode. 
        /// </summary>
        public  int OpenMode
        {
            get {
                    return fld_mode ;
                }
            set {
                    fld_mode = value ;
                }
        }
        #region MetaClass

        /// <inheritdoc/>
        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <inheritdoc/>
            public static readonly MetaClass Instance = new MetaClass() ;

            /// <summary>
            ///   MetaClass constructor.
            /// </summary>
            protected internal MetaClass(
                )
                : base(  )
            {
            }

            /// <inheritdoc/>
            public override System.Type ActualType(
                )
            {
                return typeof(DRAROVEL_LayerAssimp);
            }

            /// <inheritdoc/>
            public override object @new(
                )
            {
                return new DRAROVEL_LayerAssimp();
            }
        }
        #endregion

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass(
            )
        {
            return DRAROVEL_LayerAssimp.MetaClass.Instance ;
        }
    }

}
