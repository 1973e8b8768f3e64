/*
 * Registers a layer type for GSHHS shoreline files and loads such a file into a vector layer of
 * arcs and polygons. setUp calls readFile, which walks a sequence of polygon headers, each
 * followed by its point pairs. Polygons whose level is within Level become shapes through
 * readPolygon, and the others are stepped over by skipPolygon. All reading state (the stream, the
 * byte-swap flag, the decoded header values and the eastern longitude limit) lives in one T_gshhs
 * struct passed by ref through these static helpers, so a change made in one call is seen by the
 * next. The MetaClass singleton is what the registration hands to the layer factory to create
 * instances.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RTL;

    /// <internal>
    /// Deprecated
    /// </internal>
    public class Unit_GisLayerGSHHS
    { /// <summary>
      /// Self register itself in class factory.
      /// </summary>
        public static void SelfRegisterLayer()
        {
            // Registers the layer id and description with the MetaClass singleton as its factory,
            // for files ending in .rim or .b, as a local vector format.
            __Global.RegisterLayer(
                                   "DK-GSHHS",
                                   "Global Self-consistant Hierarchical High-resolution Shorelines (GSHHS)",
                                   DRAROVEL_LayerGSHHS.MetaClass.Instance,
                                   ".rim;.b",
                                   DRAROVEL_RegisteredLayerType.Vector,
                                   DRAROVEL_RegisteredFormatType.Local,
                                   1,
                                   false
                                  );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Unit_GisLayerGSHHS() { }
    }

    public partial class DRAROVEL_LayerGSHHS
    : DRAROVEL_LayerVector
    {
        /// <internal>
        /// Maximum GSHHS level to be loaded
        /// </internal>
        internal int gshhsLevel;

        #region protected

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            var layer = this;
            // The reading state is a struct that holds a reference back to this layer; readFile
            // takes Path and Level from it, and readPolygon uses it to create shapes.
            var gshhs = new T_gshhs();
            gshhs.layer = this;
            base.setUp();

            // When the path is empty, nothing is read, so the layer gets no GSHHS_LEVEL field and
            // no shapes.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(layer.Path))
            {
                // lock loading
                layer.RaiseBusyPrepare(
                                        this,
                                        LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_READ),
                                                        layer.Name
                                                       )
                                       );
                Lock();
                try
                {
                    // The field must exist before readFile runs, because readPolygon writes each
                    // shape's level into GSHHS_LEVEL through SetField.
                    AddFieldInternal( "GSHHS_LEVEL", DRAROVEL_FieldType.Number, 1, 0 );
                    // Passed by ref because T_gshhs is a struct; readFile and its helpers then
                    // update this one copy rather than private copies.
                    readFile( ref gshhs );
                }
                finally
                {
                    // unlock loading
                    Unlock();
                    // Because this runs in the finally block, a read error or the format exception
                    // from readFile still unlocks the layer and ends the busy state.
                    layer.RaiseBusyRelease( this );
                }
            }

            // The file age is set whenever the file exists, whether or not loading ran above.
            if ( __Global.SafeFileExists( layer.Path ) )
                FAge = __Global.GisFileAge( layer.Path );

            FFileInfo = "Global Self-consistant Hierarchical High-resolution Shorelines (GSHHS)";
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
                                                  )
        {
            base.doDestroy();
        }

        #endregion protected

        #region public

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_LayerGSHHS() {
            // The OR keeps any subtype bits already set; the supported shapes match the two kinds
            // readPolygon creates.
            FSubType |= (int)DRAROVEL_LayerSubType.Paint;
            FSupportedShapes = DRAROVEL_ShapeType.Arc
                              | DRAROVEL_ShapeType.Polygon;
            // With the default of 5, every polygon whose level byte is 5 or less is loaded.
            gshhsLevel = 5;
        }

        /// <summary>
        /// GSHHS level.<br/>
        /// Default value is 5;
        /// </summary>
        public int Level { get { return gshhsLevel; } set { gshhsLevel = value; } }


        #region ImplementationSection
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
          return DRAROVEL_LayerGSHHS.MetaClass.Instance;
        }
        #endregion ImplementationSection

        #endregion public

        #region static private

        /// <summary>
        /// Byte swap of one 32-bit value (callers swap only when _gshhs.flip is set).
        /// </summary>
        internal static int swapBytes( ref T_gshhs _gshhs, int _value )
        {
            // The cast to uint makes the right shifts fill with zeros instead of the sign bit, so
            // 0x01020304 becomes 0x04030201.
            uint v = (uint)_value ;

            return (int)( ( v >> 24 ) | ( ( v >> 8 ) & 0xFF00 ) |
                          ( ( v << 8 ) & 0xFF0000 ) | ( v << 24 ) ) ;
        }

        /// <summary>
        /// Byte swap GSHHS_DATA_HEADER for x86.
        /// </summary>
        /// <param name="_gshhs">
        /// this object
        /// </param>
        /// <param name="w">
        /// swapped data
        /// </param>
        internal static void swapHeader( ref T_gshhs _gshhs, ref GSHHS_DATA_HEADER w )
        {
            // Swaps the fields in place, so the caller's header variable holds the swapped values
            // afterwards.
            w.id      = swapBytes( ref _gshhs, w.id      );    /** Unique polygon id number, starting at 0  */
            w.n       = swapBytes( ref _gshhs, w.n       );    /** Number of points in this polygon         */
            w.west    = swapBytes( ref _gshhs, w.west    );    /** min/max extent in micro-degrees */
            w.east    = swapBytes( ref _gshhs, w.east    );    /** min/max extent in micro-degrees */
            w.north   = swapBytes( ref _gshhs, w.north   );    /** min/max extent in micro-degrees */
            w.south   = swapBytes( ref _gshhs, w.south   );    /** min/max extent in micro-degrees */
            w.area    = swapBytes( ref _gshhs, w.area    );    /** Area of polygon in 1/10 km^2 */
            w.flag    = swapBytes( ref _gshhs, w.flag    );    /** = level + version<<8 + greenwich<<16 + source<<24 + river<<25 (see GSHHS.H)*/
        }

        /// <summary>
        /// Get GSHHS_POINT for further handling.
        /// </summary>
        /// <param name="_gshhs">
        /// this object
        /// </param>
        /// <param name="w">
        /// swapped data
        /// </param>
        internal static void swapPoint( ref T_gshhs _gshhs, ref GSHHS_POINT w )
        {
            w.x = swapBytes( ref _gshhs, w.x );
            w.y = swapBytes( ref _gshhs, w.y );
        }

        /// <summary>
        /// Read a polygon.
        /// </summary>
        /// <param name="_gshhs">
        /// this object
        /// </param>
        /// <param name="header">
        /// GSHHS_DATA_HEADER
        /// </param>
        internal static void readPolygon( ref T_gshhs _gshhs, GSHHS_DATA_HEADER header )
        {
            int   e, n ;

            DRAROVEL_Shape shp ;
            DRAROVEL_Point pt  = new DRAROVEL_Point();
            GSHHS_POINT    p ;
            int x = 0 ;
            int y = 0 ;

            try
            {
                // The area is taken from the current header by readFile before this call; a
                // non-zero area gives a closed polygon, and zero gives an open arc.
                if ( _gshhs.area != 0 )
                    shp = _gshhs.layer.CreateShape( DRAROVEL_ShapeType.Polygon );
                else
                    shp = _gshhs.layer.CreateShape( DRAROVEL_ShapeType.Arc );

                // A single part receives every point of the polygon, and the internal lock is
                // released in finally even if a read fails.
                shp.AddPart();
                shp.Lock( DRAROVEL_Lock.Internal );
                try
                {
                    // Reads header.n points of two 4-byte integers each, 8 bytes per point, which
                    // is the same step size skipPolygon uses.
                    n = header.n - 1 ;
                    for ( e = 0 ; e <= n ; e++ )
                    {
                        _gshhs.GSHHSRimFile.ReadInteger( ref x, 4 );
                        _gshhs.GSHHSRimFile.ReadInteger( ref y, 4 );
                        p.x = x;
                        p.y = y;

                        if ( _gshhs.flip )
                            swapPoint( ref _gshhs, ref p );

                        // Micro-degrees become degrees. With the Greenwich bit set and max_east at
                        // 270000000, x = 300000000 gives 300 - 360 = -60. A header west above 180
                        // degrees shifts every point of the polygon by -360.
                        if ( _gshhs.greenwich != 0 && p.x > _gshhs.max_east )
                            pt.X = p.x * 1e-6 - 360;
                        else
                        if ( header.west > 180000000 )
                            pt.X = p.x * 1e-6 - 360;
                        else
                            pt.X = p.x * 1e-6 ;

                        pt.Y = p.y * 1e-6 ;

                        shp.AddPoint( pt );
                    }

                    // dlevel is the low byte of the header flag, as decoded by readFile.
                    shp.SetField( "GSHHS_LEVEL", _gshhs.dlevel );

                }
                finally
                {
                    shp.Unlock();
                }
            }
            catch ( System.Exception )
            {
                // Any failure while creating or filling the shape is reported as a file-structure
                // error for the layer path, and the original exception is dropped.
                throw new EGIS_Exception(
                                         __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ),
                                         _gshhs.layer.Path,
                                         0
                                        );
            }
            // After the first polygon is read, the wrap limit falls from 270 to 180 degrees, so a
            // later Greenwich polygon maps x = 200000000 to -160.
            _gshhs.max_east = 180000000 ;
        }

        /// <summary>
        /// Goto next polygon.
        /// </summary>
        /// <param name="_gshhs">
        /// this object
        /// </param>
        /// <param name="header">
        /// GSHHS_DATA_HEADER
        /// </param>
        internal static void skipPolygon( ref T_gshhs _gshhs, GSHHS_DATA_HEADER header )
        {
            // The cast to long keeps the product in 64 bits; with n = 1000 the position moves 8000
            // bytes, past every point of the polygon.
            _gshhs.GSHHSRimFile.Position = _gshhs.GSHHSRimFile.Position
                                  + (long)header.n * 8 ;
        }

        /// <summary>
        /// Read file.
        /// </summary>
        /// <param name="_gshhs">
        /// this object
        /// </param>
        internal static void readFile( ref T_gshhs _gshhs )
        {
            bool locabort ;
            GSHHS_DATA_HEADER   header, w ;

            w      = new GSHHS_DATA_HEADER();
            header = w;
            // The stream is opened before the try block, so the finally block that frees it runs
            // only once the stream exists.
            _gshhs.GSHHSRimFile = new DRAROVEL_BufferedFileStream(_gshhs.layer.Path, DRAROVEL_StreamMode.Read);

            try
            {
                // The first polygon read is checked against a 270-degree limit; readPolygon then
                // lowers the limit.
                _gshhs.max_east = 270000000 ;
                _gshhs.flip = LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(_gshhs.layer.Path))==".B";

                // Each pass reads one header of eleven 4-byte integers (44 bytes) and then reads
                // or skips that polygon's points.
                while ( !_gshhs.GSHHSRimFile.Eof() )
                {
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.id      , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.n       , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.flag    , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.west    , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.east    , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.south   , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.north   , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.area    , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.area_full   , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.container   , 4 );
                    _gshhs.GSHHSRimFile.ReadInteger( ref header.ancestor    , 4 );

                    _gshhs.version = ( header.flag >> 8 ) & 255 ;
                    // Byte order is chosen per header from the raw flag: if its second byte
                    // already reads 7, the data is used as read, and otherwise the header and its
                    // points are swapped.
                    _gshhs.flip = _gshhs.version != 7;
                    // The progress handler returns true to abort; breaking here ends loading and
                    // keeps the shapes already added.
                    locabort = _gshhs.layer.RaiseBusyShake(
                                                           _gshhs.layer,
                                                           _gshhs.GSHHSRimFile.Position / 2
                                                           + _gshhs.GSHHSRimFile.Size / 2,
                                                           _gshhs.GSHHSRimFile.Size
                                                          );
                    if ( locabort ) break;
                    if ( _gshhs.flip ) swapHeader( ref _gshhs, ref header );

                    _gshhs.dlevel    = ( header.flag     ) & 255 ;
                    _gshhs.version  = ( header.flag >> 8 ) & 255 ;
                    // The version is checked again after any swap, and a value other than 7 raises
                    // a bad-format exception, which passes through the finally block that closes
                    // the stream.
                    if ( _gshhs.version != 7 )
                        throw new EGIS_Exception(
                                                __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ),
                                                _gshhs.layer.Path,
                                                0
                                               );

                    // Bit 16 of the flag is the Greenwich flag used by readPolygon, bit 24 is the
                    // source and bit 25 is the river flag.
                    _gshhs.greenwich = ( header.flag >> 16) & 1 ;
                    _gshhs.src       = ( header.flag >> 24) & 1 ;
                    _gshhs.river     = ( header.flag >> 25) & 1 ;

                    // Extents go from micro-degrees to degrees, and the area is scaled by 0.1.
                    _gshhs.w       = header.west  * 1e-6 ;
                    _gshhs.e       = header.east  * 1e-6 ;
                    _gshhs.s       = header.south * 1e-6 ;
                    _gshhs.n       = header.north * 1e-6 ;
                    _gshhs.area    = 1e-1 * header.area;

                    // With Level = 1, a polygon of level 2 is skipped, and a polygon of level 1 is
                    // read.
                    if ( _gshhs.dlevel <= _gshhs.layer.gshhsLevel )
                        readPolygon( ref _gshhs, header );
                    else
                        skipPolygon( ref _gshhs, header ) ;
                }
            }
            finally
            {
                // Runs even after an abort or an error, so a freshly loaded layer is not reported
                // as modified.
                _gshhs.layer.FIsModified = false;
                // FreeObject takes an object by ref, so the stream goes through a local, and the
                // result is written back to the field.
                object e = _gshhs.GSHHSRimFile; LorlaRel.RTL.__Global.FreeObject(ref e); _gshhs.GSHHSRimFile = (DRAROVEL_BufferedFileStream)e;
            }
        }

        #endregion static private

        /// <internal>
        ///Dk: Metaclass internal class
        ///</internal>
        public class MetaClass
        : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>
            /// Metaclass instance
            /// </summary>
            public static readonly DRAROVEL_LayerGSHHS.MetaClass
            Instance;

            /// <internal>
            /// For internal use only
            /// </internal>
            protected internal MetaClass() {
            }

            /// <internal>
            /// For internal use only
            /// </internal>
            static MetaClass() {
                // The static constructor builds the single instance once, before Instance is first
                // read.
                Instance = new DRAROVEL_LayerGSHHS.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_LayerGSHHS );
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                // Each instance the factory creates starts with the defaults set by the layer
                // constructor, including level 5.
                return new DRAROVEL_LayerGSHHS();
            }
        }

        /// <internal>
        /// Reading state of a GSHHS file
        /// </internal>
        internal struct T_gshhs
        {
            /// <summary>
            /// The current polygon's area, scaled by readFile; readPolygon builds a polygon when it
            /// is non-zero and an arc when it is zero.
            /// </summary>
            public double area;
            public DRAROVEL_LayerGSHHS layer;
            public DRAROVEL_BufferedFileStream GSHHSRimFile;
            /// <summary>
            /// Set for each header by readFile; when true, both the header and its points are
            /// byte-swapped.
            /// </summary>
            public bool flip;
            public int greenwich;
            /// <summary>
            /// Eastern limit in micro-degrees; a point of a Greenwich polygon beyond it is shifted
            /// by -360 degrees.
            /// </summary>
            public int max_east;
            public int dlevel;
            public int version;
            public int src;
            public int river;
            public double w;
            public double e;
            public double s;
            public double n;
        }

        /// <internal>
        /// GSHHS polygon header
        /// </internal>
        internal struct GSHHS_DATA_HEADER
        {
            /// <summary>
            /// Filled by readFile in this same field order, which is the order of the integers on
            /// disk.
            /// </summary>
            public int id;
            public int n;
            public int flag;
            public int west;
            public int east;
            public int south;
            public int north;
            public int area;
            public int area_full;
            public int container;
            public int ancestor;
        }

        /// <internal>
        /// GSHHS point in micro-degrees
        /// </internal>
        internal struct GSHHS_POINT
        {
            /// <summary>
            /// x becomes the shape's X (longitude) and y its Y (latitude), each multiplied by 1e-6.
            /// </summary>
            public int x;
            public int y;
        }
    }
}
