namespace LorlaRel.RENNORIX
{
    #region Using directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Text;

    using LorlaRel.RTL;

    #endregion

    /// <summary>
    /// Dynamic Assimp dll importer.
    /// </summary>
    public class DRAROVEL_FileAssimp : DRAROVEL_ObjectDisposable
    {
        #region Private

        /// <summary>
        /// True if assimp library was successfully loaded.
        /// </summary>
        internal bool isLoaded       = false;

        /// <summary>
        /// True to use materials.
        /// </summary>
        internal bool useMaterials   = true;

        /// <summary>
        /// Assimp scene.
        /// </summary>
        internal object scene        ;

        /// <summary>
        /// Axis order. Leave 0 to have systems default.
        /// </summary>
        internal int axisOrder       ;

        /// <summary>
        /// If defined translation will be applied.
        /// </summary>
        internal DRAROVEL_SingleVector translate ;

        /// <summary>
        /// If defined scale will be applied.
        /// </summary>
        internal DRAROVEL_SingleVector scale     ;

        /// <summary>
        /// If defined rotation will be applied.
        /// </summary>
        internal DRAROVEL_SingleVector rotate  ; 

        /// <summary>
        /// Load the assimp library.
        /// </summary>
        /// <returns>
        /// True if the library is loaded
        /// </returns>
        internal bool doLoad()
        {
            string path ;
            bool result = false ;

            // The library is loaded at most once per instance; later calls return true at once.
            if( isLoaded ) {
              result = true ;
              return result ;
            }

            path = "assimp.dll" ;
            // LoadDLL throws when the library cannot be loaded, so this false branch is
            // reached only if it returns false without throwing.
            if( !T_AssimpLib.LoadDLL( path ) )
              return result ;

            result   = true ;
            isLoaded = true ;
            return result ;
        }

        /// <summary>
        /// Call on destroy.
        /// </summary>
        protected internal override void doDestroy()
        {
            LorlaRel.RTL.__Global.FreeObject( ref scene ) ;

            // iO2 counts live importer instances; the shared ROD object is freed only when the
            // last one is destroyed.
            __Global.iO2-- ;
            if( __Global.iO2 <= 0 ) {
              object list = __Global.ROD ;
              LorlaRel.RTL.__Global.FreeObject( ref list ) ;
              __Global.ROD = list ;
            }

            base.doDestroy() ;
        }

        #endregion // Private

        #region Public
            /// <summary>
            /// Default constructor.
            /// </summary>
            public DRAROVEL_FileAssimp
            (
            )
            {
                // Must be matched by the decrement in doDestroy, or ROD is freed too early or
                // never freed.
                __Global.iO2++;

                useMaterials = true ;
                axisOrder    = 0    ;
                
                isLoaded    = false ;

                // Scale defaults to 1 on every axis and translation to zero, so both leave the
                // model unchanged unless set. Rotate keeps its default value.
                scale       = __Global.GisSingleVector( 1, 1, 1 ) ;
                translate   = __Global.GisSingleVector( 0, 0, 0 ) ;
            }

            /// <summary>
            /// Open given file.
            /// </summary>
            /// <param name="_path">
            /// file name of the model to be opened
            /// </param>
            /// <param name="_flags">
            /// conversion mode from 0 to 3; other values import without post processing
            /// </param>
            /// <returns>
            /// True if success
            /// </returns>
            public bool Open( string _path, int _flags )
            {
                T_AssimpContext assimp ;
                int flags ;
                // Open loads the native library first and returns false if it cannot be loaded.
                bool result = doLoad() ;

                if( !result )
                  return result;

                assimp = new T_AssimpContext() ;
                try {

                    // Any _flags value outside 0 to 3 keeps flags at 0, so the import runs with no
                    // post processing.
                    flags = 0 ;

                    switch( _flags ) {
                    case 0:
                      flags = 1074692107 ;
                      break;
                    case 1:
                      flags = 17072171 ;
                      break;
                    case 2:
                      flags = 17275595 ;
                      break;
                    case 3:
                      flags = 20422347 ;
                      break;
                    }

                    // Pos returns 0 when ".IFC" is not found in the upper-cased extension, so the
                    // XOR runs for every file that is not IFC.
                    if( LorlaRel.RTL.__Global.Pos( ".IFC",
                           LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( _path ) )
                        ) == 0
                      ) {
                      // XOR toggles bit 8 rather than setting it, so the result depends on whether
                      // the chosen preset already has that bit. For example, 17072171 has bit 8
                      // set, so it is cleared here.
                      flags ^= 8 ;
                    }

                    // scene stays null when the import fails, and Open then returns false.
                    scene = assimp.ImportFile( _path, flags );
                    result = ( scene != null ) ;
                }
                finally {
                    // The importer object is freed even if the import throws, while scene keeps
                    // the result.
                    object obj = assimp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }

                return result ;
            }

            /// <summary>
            /// Build mesh(es) with a given layer as a source and model as a struct.
            /// </summary>
            /// <param name="_layer">
            /// layer with the model attached
            /// </param>
            public void BuildMeshes(
                DRAROVEL_LayerVector _layer
            )
            {
                T_AssimpRenderer mesh = new T_AssimpRenderer() ;
                try {
                    // Without an opened scene this does nothing and the layer is left unchanged.
                    if( scene != null ) {
                        // All options are handed to the mesh builder before the build call in the
                        // next steps.
                        mesh.UseMaterials = UseMaterials ;
                        mesh.AxisOrder = AxisOrder ;
                        mesh.Translate = Translate ;
                        mesh.Scale = Scale ;
                        mesh.Rotate = Rotate ;
                        mesh.Render( scene as T_Scene, _layer );
                    }
                }
                finally {
                    object obj = mesh ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }
            }

            /// <summary>
            /// Get a list of all importer extensions from Assimp.
            /// </summary>
            /// <returns>
            /// List of supported extensions e.g. *.3ds;*.obj;
            /// </returns>
            public string GetExtensionsList()
            {
                string result = null ;
                if( !doLoad() )
                  return result;

                T_aiString strExtensions = default( T_aiString ) ;

                T_AssimpLib.aiGetExtensionList( ref strExtensions );

                // Only the first length bytes are valid, so the copy stops at the native length.
                var data = new byte[strExtensions.Length] ;

                Buffer.BlockCopy( strExtensions.Data, 0, data, 0, (int)strExtensions.Length );
                result = Encoding.UTF8.GetString( data, 0, (int)strExtensions.Length );

                return result ;
            }
        #endregion // Public

        #region Properties

            /// <summary>
            /// If true materials will be used. Otherwise builtin only objects
            /// color.
            /// </summary>
            public bool UseMaterials
            {
                get
                {
                    return useMaterials ;
                }
                set
                {
                    useMaterials = value ;
                }
            }

            /// <summary>
            /// Axis order. Leave 0 to have systems default.
            /// </summary>
            public int AxisOrder
            {
                get
                {
                    return axisOrder ;
                }
                set
                {
                    axisOrder = value ;
                }
            }

            /// <summary>
            /// If defined translation will be applied.
            /// </summary>
            public DRAROVEL_SingleVector Translate
            {
                get
                {
                    return translate ;
                }
                set
                {
                    translate = value ;
                }
            }

            /// <summary>
            /// If defined scale will be applied.
            /// </summary>
            public DRAROVEL_SingleVector Scale
            {
                get
                {
                    return scale ;
                }
                set
                {
                    scale = value ;
                }
            }

            /// <summary>
            /// If defined rotation will be applied.
            /// </summary>
            public DRAROVEL_SingleVector Rotate
            {
                get
                {
                    return rotate ;
                }
                set
                {
                    rotate = value ;
                }
            }

        #endregion // Properties
    }
}
