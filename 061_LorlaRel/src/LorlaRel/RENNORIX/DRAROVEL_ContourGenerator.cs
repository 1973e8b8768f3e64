namespace LorlaRel.RENNORIX
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using LorlaRel.RTL;
    using RTL = LorlaRel.RTL;

    /// <summary>
    ///   <para>A DRAROVEL_ContourGenerator component generates vector contours from a source grid layer. It can generate the following:</para>
    ///   <list type="bullet">
    ///     <item>
    ///       <description>Vector lines: each shape is a polyline with metadata being the contour</description>
    ///     </item>
    ///     <item>
    ///       <description>Vector closed lines: each shape is a closed polyline with metadata being the contour</description>
    ///     </item>
    ///     <item>
    ///       <description>Vector polygons: each shape is a polygon with metadata being the contour</description>
    ///     </item>
    ///     <item>
    ///       <description>Vector 3D polygons: each shape is a polygon with the contour value stored as its height.</description>
    ///     </item>
    ///   </list>
    ///   <para>The height interval may be controlled via ContourInterval property.</para>
    /// </summary>
    public class DRAROVEL_ContourGenerator : DRAROVEL_BaseObjectDisposable
    {
        internal const string DEFAULT_VALUE_FIELD    = "cntVALUE";
        internal const string DEFAULT_INTERVAL_FIELD = "cntINTERV";
        internal const int    FIELD_WIDTH            = 10;
        internal const int    FIELD_DECIMALS         = 6;

        internal DRAROVEL_ContourGeneratorMode FMode;
        internal double FContourInterval;
        internal double FContourBase;
        internal double[] FFixedLevels;
        internal bool FCustomNoData;
        internal double FNoDataValue;
        internal bool FSmoothen;
        internal int FSmoothFactor;
        internal double FMinSize;
        internal int levelCount;
        internal double maxContourValue;

        internal DRAROVEL_BusyEventManager busyEventManager;

        internal int getFixedLevelCount()
        {
            return FFixedLevels != null ? FFixedLevels.Length : 0 ;
        }

        internal void addBusyEvent(DRAROVEL_BusyEvent _event)
        {
            busyEventManager.BusyEvent += _event ;
        }

        internal void removeBusyEvent(DRAROVEL_BusyEvent _event)
        {
            busyEventManager.BusyEvent -= _event ;
        }

        private static void freeObject<T>( ref T _obj )
        {
            object obj = _obj ;
            RTL.__Global.FreeObject( ref obj ) ;
            _obj = ( T )obj ;
        }

        #region private

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            freeObject( ref busyEventManager ) ;

            base.doDestroy();
        }
        #endregion

        /// <summary>
        ///   <para>Constructor.</para>
        /// </summary>
        public DRAROVEL_ContourGenerator()
            :base()
        {
            FMode               = DRAROVEL_ContourGeneratorMode.Polylines ;
            FContourInterval    = 100 ;
            FContourBase        = 0 ;
            FMinSize            = 0 ;
            FCustomNoData       = false ;
            FSmoothen           = false ;
            FSmoothFactor       = global::Internal.ContourGeneratorDefaults.DEFAULT_SMOOTH_FACTOR ;
            maxContourValue     = 0 ;

            busyEventManager    = new DRAROVEL_BusyEventManager( this ) ;
        }

        /// <summary>
        ///   <para>Calculates ContourInterval and ContourBase values based on a source grid and a desired number of contours.</para>
        /// </summary>
        /// <param name="_src">
        ///   source grid
        /// </param>
        public void CalculateInterval( DRAROVEL_LayerPixel _src )
        {
            CalculateInterval( _src, 20 ) ;
        }

        /// <summary>
        ///   <para>Calculates ContourInterval and ContourBase values based on a source grid and a desired number of contours.</para>
        /// </summary>
        /// <param name="_src">
        ///   source grid
        /// </param>
        /// <param name="_cnt">
        ///   desired number of contours
        /// </param>
        public void CalculateInterval( DRAROVEL_LayerPixel _src, int _cnt )
        {
            // The interval spreads the grid's height range over the requested count; Math.Max
            // guards a zero or negative count. For a 200..1200 grid and 20 contours the interval
            // is 50 and the base 200.
            ContourInterval = ( _src.MaxHeight - _src.MinHeight ) / Math.Max( 1, _cnt ) ;
            // A flat grid gives a zero interval, which would make later level arithmetic divide by
            // zero, so the default of 100 is used instead.
            if ( ContourInterval == 0 )
            {
                ContourInterval = 100 ;
                ContourBase     = _src.MinHeight ;
            }
            else
                ContourBase     = _src.MinHeight ;
        }

        /// <summary>
        ///   <para>Generates countors into a destination vector layer.</para>
        /// </summary>
        /// <param name="_src">
        ///   source grid
        /// </param>
        /// <param name="_dst">
        ///   destination vector layer
        /// </param>
        /// <param name="_dstfld">
        ///   attribute name, where value of a contour will be set (only for vector polygons and polylines)
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        public bool Generate(
                              DRAROVEL_LayerPixel _src,
                              DRAROVEL_LayerVector _dst,
                              string _dstfld
                            )
        {
            return Generate( _src,
                             _dst,
                             _dstfld,
                             ""
                           ) ;
        }

        /// <summary>
        ///   <para>Generates countors into a destination vector layer.</para>
        /// </summary>
        /// <param name="_src">
        ///   source grid
        /// </param>
        /// <param name="_dst">
        ///   destination vector layer
        /// </param>
        /// <param name="_dstfld">
        ///   attribute name, where value of a contour will be set
        /// </param>
        /// <param name="_dstfld_interval">
        ///   attribute name, where value of a contour interval will be set (only for vector polygons and polylines)
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        public bool Generate(
                              DRAROVEL_LayerPixel _src,
                              DRAROVEL_LayerVector _dst,
                              string _dstfld,
                              string _dstfld_interval
                            )
        {
            // The destination is opened before any mode runs, because every mode writes shapes or
            // fields into it.
            _dst.Open() ;
            // The outer busy event wraps the whole run; each mode then starts its own nested event
            // and ends it before this one ends.
            busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_CONTOUR_GENERATE ), getModeIndex(), null ) ;
            try
            {
                switch ( FMode )
                {
                    case DRAROVEL_ContourGeneratorMode.Polylines        : return generatePolylines( _src, _dst, _dstfld ) ;
                    case DRAROVEL_ContourGeneratorMode.ClosedPolylines  : return generateClosedPolylines( _src, _dst, _dstfld ) ;
                    case DRAROVEL_ContourGeneratorMode.OverlappingPolygons : return generatePolygons( _src, _dst, _dstfld, _dstfld_interval ) ;
                    case DRAROVEL_ContourGeneratorMode.Polygons         : return generatePolygons3D( _src, _dst, _dstfld, _dstfld_interval ) ;
                    default                                         : return false ;
                }
            }
            finally
            {
                busyEventManager.EndEvent() ;
            }
        }

        /// <summary>
        ///   <para>Set/Get <see cref="DRAROVEL_ContourGeneratorMode">contour generator mode</see>.</para>
        /// </summary>
        public DRAROVEL_ContourGeneratorMode Mode
        {
            get { return FMode ; }
            set { FMode = value ; }
        }

        /// <summary>
        ///   <para>Set/Get contour interval that will chnage height between the lines.</para>
        /// </summary>
        public double ContourInterval
        {
            get { return FContourInterval ; }
            set { FContourInterval = value ; }
        }

        /// <summary>
        ///   <para>Set/Get base height from which contours will be generated.</para>
        /// </summary>
        public double ContourBase
        {
            get { return FContourBase ; }
            set { FContourBase = value ; }
        }

        /// <summary>
        ///   <para>Get number of contour levels in <see cref="FixedLevels">fixed levels</see> array.</para>
        /// </summary>
        public int FixedLevelCount
        {
            get { return getFixedLevelCount() ; }
        }

        /// <summary>
        ///   <para>Set/Get fixed contours levels. If there is more than 0 contours, then contours will not be generated by 
        ///   ContourInterval and ContourBase but by each value.</para>
        /// </summary>
        public double[] FixedLevels
        {
            get { return FFixedLevels ; }
            set { FFixedLevels = value ; }
        }

        /// <summary>
        ///   <para>Set/Get if <see cref="NoDataValue">NoDataValue</see> should be use instead of a value spcified in the source grid.</para>
        /// </summary>
        public bool CustomNoData
        {
            get { return FCustomNoData ; }
            set { FCustomNoData = value ; }
        }

        /// <summary>
        ///   <para>Set/Get NoData value if <see cref="CustomNoData">CustomNoData</see> was switched on.</para>
        /// </summary>
        public double NoDataValue
        {
            get { return FNoDataValue ; }
            set { FNoDataValue = value ; }
        }

        /// <summary>
        ///   <para>Set/Get if vector output for polygons and polylines should be smoothen.</para>
        /// </summary>
        public bool Smoothen
        {
            get { return FSmoothen ; }
            set { FSmoothen = value ; }
        }

        /// <summary>
        ///   <para>Set/Get smoothen factor (0‒10) if vector output was switched on.</para>
        /// </summary>
        public int SmoothFactor
        {
            get { return FSmoothFactor ; }
            set { FSmoothFactor = value ; }
        }

        /// <summary>
        ///   <para>Set/Get minimal size of a single contour in vector output.</para>
        /// </summary>
        public double MinSize
        {
            get { return FMinSize ; }
            set { FMinSize = value ; }
        }

        #region DRAROVEL_BusyEvent

        /// <summary>
        ///   <para>Component busy status change.</para>
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent
        {
            add    { addBusyEvent( value ) ; }
            remove { removeBusyEvent( value ) ; }
        }

        #endregion

        /// <summary>
        ///   <para>Generates contour polylines into <see paramref="_dst">_dst</see> from grid <see paramref="_src">_src</see>.</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source pixel layer
        /// </param>
        /// <param name="_dst">
        ///   destination DRAROVEL_LayerVector layer
        /// </param>
        /// <param name="_fld">
        ///   field name in destination layer to store contour values
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool generatePolylines( DRAROVEL_LayerPixel _src, DRAROVEL_LayerVector _dst, string _fld )
        {
            Internal.vNf            prm       = default( Internal.vNf ) ;
            global::Internal.INT            gen       ;
            int                     width     , height    ;
            int                     row ;
            bool                    stop ;
            float[]                 line      = null ;
            bool                    abort ;

            DRAROVEL_LayerPixel lp = _src;
            busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_CONTOUR_POLYLINES ), lp.BitHeight, null ) ;
            try
            {
                prm.LE1                 = _dst ;
                prm.cEO                 = _fld ;
                prm.aEX                 = Smoothen ;
                prm.UER                 = SmoothFactor ;
                // Minimum size is applied here only for line output; polygon modes pass zero and
                // filter by area later in arcsToPolygons.
                prm.GEP = ( this.FMode == DRAROVEL_ContourGeneratorMode.Polylines || this.FMode == DRAROVEL_ContourGeneratorMode.ClosedPolylines )
                        ? this.MinSize : 0;
                // The six values form an affine geotransform: origin X, cell width, row skew,
                // origin Y, column skew and negative cell height. For an extent 0..1000 by 0..500
                // at 100 x 50 pixels, the values are 0, 10, 0, 500, 0, -10.
                Array.Resize<double>( ref prm.iES, 6 ) ;
                prm.iES[ 0 ]            = lp.Extent.XMin ;
                prm.iES[ 1 ]            = ( lp.Extent.XMax - lp.Extent.XMin ) / lp.BitWidth ;
                prm.iES[ 2 ]            = 0 ;
                prm.iES[ 3 ]            = lp.Extent.YMax ;
                prm.iES[ 4 ]            = 0 ;
                // The cell height is negative because rows run from the top edge downward.
                prm.iES[ 5 ]            = -( lp.Extent.YMax - lp.Extent.YMin ) / lp.BitHeight ;
                width = lp.BitWidth ;
                height = lp.BitHeight ;
                gen                     = new global::Internal.INT( width, height, new Internal.oNx( __Global.nNV ), prm ) ;
                try
                {
                    // Fixed levels take priority over interval and base whenever at least one is
                    // set.
                    if ( FixedLevelCount > 0 )
                        gen.SetGridValuesA( FixedLevelCount, FixedLevels ) ;
                    else
                        gen.SetGridSizes( ContourInterval, ContourBase ) ;

                    // The no-data value must be set before any row is fed to the generator, so
                    // that those cells are left out of the contours.
                    if ( CustomNoData )
                        gen.SetGridNoData( NoDataValue ) ;
                    else
                        gen.SetGridNoData( lp.NoDataValue ) ;

                    stop           = false ;
                    abort          = false ;

                    Array.Resize<float>( ref line, width ) ;
                    row              = 0 ;
                    // Reading is done at full resolution, so each grid line holds exactly BitWidth
                    // cells.
                    lp.SetCurrentFileScale( 1, 1 ) ;
                    // When the bitmap size differs from the cell size, rows are read in chunks
                    // through pixel locks of at most CellHeight rows; otherwise rows are read one
                    // at a time.
                    if ( ( width != lp.CellWidth ) || ( height != lp.CellHeight ) )
                    {
                        int rowsLeft = height ;
                        int rowsChunk = ( rowsLeft > lp.CellHeight ) ? lp.CellHeight : rowsLeft;
                        DRAROVEL_Extent ext = lp.Extent;
                        // The first chunk covers rowsChunk rows below the top edge; adding a
                        // negative cell height moves YMin down.
                        ext.YMin = ext.YMax + rowsChunk * prm.iES[ 5 ] ;
                        while ( rowsLeft > 0 )
                        {
                            DRAROVEL_LayerPixelLock lck = lp.LockPixels( ext, null, false);
                            try {
                                for ( int bottom = lck.Bounds.Bottom, y = lck.Bounds.Top ; y <= bottom ; ++y )
                                {
                                    // Every row of the locked chunk is fed in top-to-bottom order;
                                    // the generator expects rows in sequence.
                                    stop = gen.ScanGrid( lck.Grid[ y ] ) ;
                                }
                            }
                            finally {
                                lp.UnlockPixels( ref lck ) ;
                            }

                            row += rowsChunk ;
                            // Progress is reported once per chunk. A true result means the user
                            // cancelled, and the loop stops.
                            abort = busyEventManager.PushEvent() ;
                            if ( stop || abort )
                                break;

                            // The next chunk starts where the previous one ended, so no row is
                            // read twice or skipped.
                            ext.YMax = ext.YMin ;
                            ext.YMin = ext.YMax + rowsChunk * prm.iES[ 5 ] ;
                            rowsLeft -= rowsChunk ;
                            if ( rowsLeft > lp.CellHeight )
                                rowsChunk = lp.CellHeight;
                            else
                                rowsChunk = rowsLeft;
                        }
                    }
                    else
                    {
                        while ( ( row < height ) && ( !stop ) )
                        {
                            lp.ReadGridLine( ref line, row, 0, width ) ;
                            stop = gen.ScanGrid( line ) ;

                            row = row + 1 ;
                            abort = busyEventManager.PushEvent();
                            if ( stop || abort )
                                break;
                        }
                    }
                    // The highest contour value reached is kept because getLevelCount needs it
                    // when no fixed levels are set.
                    maxContourValue = gen.getMaxY() ;
                }
                finally
                {
                    // The generator is freed even when reading throws, because it holds the
                    // destination and field settings.
                    freeObject( ref gen ) ;
                }
            }
            finally
            {
                busyEventManager.EndEvent() ;
            }

            line    = null ;

            // Success depends on the generator's stop flag and on a cancel through the busy
            // event.
            return !stop && !abort ;
        }

        /// <summary>
        ///   <para>Generates closed contour polylines into <see paramref="_dst">_dst</see> from grid <see paramref="_src">_src</see>.</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source pixel layer
        /// </param>
        /// <param name="_dst">
        ///   destination DRAROVEL_LayerVector layer
        /// </param>
        /// <param name="_fld">
        ///   field name in destination layer to store contour values
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool generateClosedPolylines( DRAROVEL_LayerPixel _src, DRAROVEL_LayerVector _dst, string _fld )
        {
            // The result stays false if expandGrid or generatePolylines throws.
            bool                    res = false ;
            bool                    check ;
            float                   fill ;

            DRAROVEL_LayerPixel         grid  = default( DRAROVEL_LayerPixel ) ;
            check                      =  true ;
            // Border cells are filled one unit below the grid minimum, so every contour crosses
            // the border and closes around the grid.
            fill                       = _src.MinHeight - 1 ;
            try
            {
                // A one-cell border is added, and no-data cells are also replaced by the fill
                // value because check is true.
                grid                    = expandGrid( _src, 1, check, fill ) ;
                res                     = generatePolylines( grid, _dst, _fld ) ;
            }
            finally
            {
                // The temporary grid belongs to this method and is freed whether or not generation
                // succeeds.
                freeObject( ref grid ) ;
            }
            return res ;
        }

        /// <summary>
        ///   <para>Generates polygons into <see paramref="_dst">_dst</see> from grid <see paramref="_src">_src</see>.</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source pixel layer
        /// </param>
        /// <param name="_dst">
        ///   destination DRAROVEL_LayerVector layer
        /// </param>
        /// <param name="_fld">
        ///   field name in destination layer to store contour values
        /// </param>
        /// <param name="_fldInterval">
        ///   field name in destination layer to store contour intervals
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool generatePolygons( DRAROVEL_LayerPixel _src, DRAROVEL_LayerVector _dst, string _fld, string _fldInterval )
        {
            // For plain polygons the inner part of each contour is kept, so higher contours
            // overlap lower ones.
            bool                    keepInner  = true ;
            return generatePolygonsImpl( _src, _dst, _fld, _fldInterval, keepInner ) ;
        }

        /// <summary>
        ///   <para>Generates 3D polygons into <see paramref="_dst">_dst</see> from grid <see paramref="_src">_src</see>.</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source pixel layer
        /// </param>
        /// <param name="_dst">
        ///   destination DRAROVEL_LayerVector layer
        /// </param>
        /// <param name="_fld">
        ///   field name in destination layer to store contour values
        /// </param>
        /// <param name="_fldInterval">
        ///   field name in destination layer to store contour intervals
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool generatePolygons3D( DRAROVEL_LayerPixel _src, DRAROVEL_LayerVector _dst, string _fld, string _fldInterval )
        {
            // For 3D polygons the inner parts are erased, leaving one ring per level with no
            // overlaps.
            bool                    keepInner  = false ;
            return generatePolygonsImpl( _src, _dst, _fld, _fldInterval, keepInner ) ;
        }

        /// <summary>
        ///   <para>Implementation of generatePolygons and generatePolygons3D</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source pixel layer
        /// </param>
        /// <param name="_dst">
        ///   destination DRAROVEL_LayerVector layer
        /// </param>
        /// <param name="_fld">
        ///   field name in destination layer to store contour values
        /// </param>
        /// <param name="_fldInterval">
        ///   field name in destination layer to store contour intervals
        /// </param>
        /// <param name="_keepInner">
        ///   if <c>false</c>, inner parts of each contour polygon are erased
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool generatePolygonsImpl( DRAROVEL_LayerPixel _src,
                                            DRAROVEL_LayerVector _dst,
                                            string _fld,
                                            string _fldInterval,
                                            bool _keepInner
                                          )
        {
            bool                    res = false ;
            string                  fldValue   ;
            string                  fldInterval ;
            bool                    keepLast   ;
            TList<long>             uids       ;

            DRAROVEL_LayerVector arcs = default( DRAROVEL_LayerVector );

            // Without a value field name, a temporary default field is used and deleted again at
            // the end.
            if ( RTL.__Global.IsStringEmpty( _fld ) )
                fldValue = DEFAULT_VALUE_FIELD;
            else
                fldValue = _fld;

            // The interval field is added to the destination only when the default name is used; a
            // caller-supplied name must already exist.
            if ( RTL.__Global.IsStringEmpty( _fldInterval ) )
            {
                fldInterval = DEFAULT_INTERVAL_FIELD;
                _dst.AddField( fldInterval, DRAROVEL_FieldType.Float, 10, 6 ) ;
            }
            else
                fldInterval = _fldInterval;

            uids    = new TList<long>();

            try
            {
                // Closed contour arcs are built first in a temporary layer and turned into
                // polygons afterwards.
                arcs            = new DRAROVEL_LayerVector();

                arcs.Name      = "contour_arc";
                arcs.CS        = _src.CS;

                arcs.Open();

                // XYZM is set before fields are added and arcs are written, so stored arcs can
                // carry height and measure.
                arcs.DefaultDimension = DRAROVEL_DimensionType.XYZM;

                arcs.AddField( fldValue, DRAROVEL_FieldType.Float, 10, 6 ) ;

                // Any failure in a step returns false at once; the finally block still frees the
                // temporary layer and list.
                if ( !generateClosedPolylines( _src, arcs, fldValue ) )
                    return res ;

                // The level count must be computed after the arcs are generated, because it
                // depends on maxContourValue, which the generator sets.
                levelCount = getLevelCount() ;

                // uids collects polygons that will be deleted later; both arcsToPolygons and
                // erasePolygons add to it.
                if ( !arcsToPolygons( arcs, _dst, fldValue, fldInterval, uids ) )
                    return res ;

                if ( !_keepInner )
                {
                    // The top fixed level keeps its full polygon only when the grid rises above
                    // it; otherwise it is erased like the others.
                    keepLast = FixedLevelCount > 0 && _src.MaxHeight > FFixedLevels[ FixedLevelCount - 1 ];
                    if ( !erasePolygons( _dst, fldValue, keepLast, uids ) )
                        return res ;
                }

                // Shapes listed in uids are deleted after erasing, because erasePolygons still
                // reads them as neighbours through its copy.
                deleteShapes( _dst, uids ) ;

                // Heights are written after all geometry changes, since each change replaces
                // vertex coordinates.
                if ( !setHeights( _dst, fldValue, fldInterval ) )
                    return res ;

                // Temporary default fields are removed only after setHeights has read them.
                if ( RTL.__Global.IsStringEmpty( _fld ) )
                    _dst.DeleteField( fldValue ) ;

                if ( RTL.__Global.IsStringEmpty( _fldInterval ) )
                    _dst.DeleteField( fldInterval ) ;

                _dst.SaveData();

                res = true ;
            }
            finally
            {
                freeObject( ref uids ) ;
                freeObject( ref arcs ) ;
            }

            return res ;
        }

        /// <summary>
        ///   <para>Transform contour arcs stored in layer _arcs to polygons stored in layer _dst. Arcs should have a field 
        ///   containing contour values.</para>
        /// </summary>
        /// <param name="_arcs">
        ///   DRAROVEL_LayerVector layer with input contour arcs
        /// </param>
        /// <param name="_dst">
        ///   DRAROVEL_LayerVector destination layer with polygons
        /// </param>
        /// <param name="_fld">
        ///   field name with contour values
        /// </param>
        /// <param name="_fldInterval">
        ///   field name with contour interval values
        /// </param>
        /// <param name="_uids">
        ///   list with Uids of polygon shapes
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool arcsToPolygons( DRAROVEL_LayerVector _arcs, DRAROVEL_LayerVector _dst, string _fld, string _fldInterval, TList<long> _uids )
        {
            DRAROVEL_Topology           topology ;
            DRAROVEL_LayerVector        tmp ;
            double                  level , nextLevel , prevLevel , interval , prevInterval , area ;
            int                     idx ;
            string                  query ;

            DRAROVEL_Shape              shp     = default( DRAROVEL_Shape);
            DRAROVEL_Shape              newShp  = default( DRAROVEL_Shape);
            DRAROVEL_Shape              poly       = default( DRAROVEL_Shape );
            DRAROVEL_Shape              tmpShp     = default( DRAROVEL_Shape );
            bool                    valid      ;
            int[]                   parts      = null ;
            int[]                   status     = null ;
            bool                    res            = false ;

            // The destination takes the arc layer's field structure, so CopyFields can copy the
            // value field straight across.
            _dst.ImportStructure( _arcs ) ;

            busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_CONTOUR_ARCTOPOLYG), levelCount, null ) ;

            topology = new DRAROVEL_Topology();
            tmp             = new DRAROVEL_LayerVector();
            try
            {
                tmp.CS         = _dst.CS;

                // For each level, the previous and next values are worked out so that interval
                // attributes can be set on both valid and repaired polygons.
                for ( idx = 0 ; idx < levelCount ; idx ++ )
                {
                    level           = getContourValue( idx ) ;
                    nextLevel       = getContourValue( idx + 1 ) ;
                    prevLevel       = getContourValue( idx - 1 ) ;
                    // For the top level, the next value from getContourValue may equal the level
                    // itself, which gives an interval of zero.
                    interval        = nextLevel - level ;
                    prevInterval    = level - prevLevel ;

                    query = buildQuery( _fld, level ) ;
                    DRAROVEL_LayerVectorEnumeratorFactory loop = _arcs.Loop( _arcs.Extent, query ) ;
                    if ( loop != null )
                    {
                        foreach ( object item in loop )
                        {
                            shp             = item as DRAROVEL_Shape ;
                            poly     = shp.AsPolygon() ;

                            valid = true ;
                            DRAROVEL_GeometryFactory.GisPolygonPartsStatus( poly,
                                                                        ref parts,
                                                                        ref status );

                            // A negative status on the first part marks a ring with the wrong
                            // orientation. Such a shape is repaired and given the previous level's
                            // value, because it bounds the area below this contour.
                            if ( status[ 0 ] < 0 )
                            {
                                topology.FixShape( poly ) ;
                                valid = false ;
                            }

                            // The area is measured in the layer's coordinate system, which needs a
                            // shape in a layer; the temporary copy is deleted right after.
                            tmpShp   = tmp.AddShape( poly ) ;
                            area            = tmpShp.AreaCS() ;

                            // A negative area still passes, so only positive areas smaller than
                            // MinSize are dropped.
                            if ( ( area < 0 ) || ( area >= FMinSize ) )
                            {
                                newShp       = _dst.AddShape( poly ) ;

                                if ( valid )
                                {
                                    newShp.CopyFields( shp ) ;
                                    newShp.SetField( _fldInterval, interval ) ;
                                }
                                else
                                {
                                    newShp.SetField( _fld, prevLevel ) ;
                                    newShp.SetField( _fldInterval, prevInterval ) ;

                                    // Repaired shapes at the lowest level would take a value below
                                    // the base, so their Uids are queued for later deletion.
                                    if ( idx == 0 )
                                        _uids.Add( newShp.Uid ) ;
                                }
                            }

                            freeObject( ref poly );
                            tmpShp.Delete();
                        }
                    }

                    // A true result from PushEvent means cancel; the method returns false after
                    // the finally block cleans up.
                    if ( busyEventManager.PushEvent() )
                        return res ;
                }
            }
            finally
            {
                freeObject( ref tmp ) ;
                freeObject( ref topology ) ;
                busyEventManager.EndEvent() ;
            }

            res     = true ;
            return res ;
        }

        /// <summary>
        ///   <para>Expands the source grid with a given offset, where expanded values are filled with a given value.</para>
        /// </summary>
        /// <param name="_src">
        ///   DRAROVEL_LayerPixel source layer with DEM
        /// </param>
        /// <param name="_offset">
        ///   expand offset
        /// </param>
        /// <param name="_check">
        ///   <c>True</c> if the values should be check
        /// </param>
        /// <param name="_fill">
        ///   valid minimal value for filling expanded fields
        /// </param>
        /// <returns>
        ///   Expanded grid
        /// </returns>
        internal DRAROVEL_LayerPixel expandGrid( DRAROVEL_LayerPixel _src, int _offset, bool _check, float _fill )
        {
            DRAROVEL_LayerPixelLock             dstLock    = default( DRAROVEL_LayerPixelLock );
            DRAROVEL_LayerPixelLock             srcLock    = default( DRAROVEL_LayerPixelLock );
            DRAROVEL_LayerPixel                 grid       ;
            int                             width      , height   ;
            DRAROVEL_Extent                     ext        ;
            double                          cellX      , cellY    ;

            DRAROVEL_LayerPixel res = default(DRAROVEL_LayerPixel);
            float                           nodata     = _src.NoDataValue ;

            if ( !_check )
                _fill = nodata;

            int right, bottom, col, row, srcCol, srcRow;
            bool cancelled = false;

            // Cell size is needed to grow the extent by whole cells, so the new cells line up with
            // the source grid.
            cellX = ( _src.Extent.XMax - _src.Extent.XMin ) / _src.BitWidth ;
            cellY = ( _src.Extent.YMax - _src.Extent.YMin ) / _src.BitHeight ;
            ext = _src.Extent;
            ext = __Global.GisExtent(
                                          ext.XMin - _offset * cellX,
                                          ext.YMin - _offset * cellY,
                                          ext.XMax + _offset * cellX,
                                          ext.YMax + _offset * cellY
                                         );

            // Both sides are padded, so each dimension grows by twice the offset. A 100 x 50 grid
            // with offset 1 becomes 102 x 52.
            width = _src.BitWidth + _offset + _offset ;
            height = _src.BitHeight + _offset + _offset ;

            busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_CONTOUR_EXPANDGRID ), height * width, null ) ;

            grid = new DRAROVEL_LayerPixel();
            try
            {
                grid.Build( true, _src.CS, ext, width, height );
                grid.Name       = "extended" ;

                srcLock    = _src.LockPixels( _src.Extent, _src.CS, false ) ;
                dstLock    = grid.LockPixels( grid.Extent, grid.CS, true ) ;

                for ( right = dstLock.Bounds.Right, col = dstLock.Bounds.Left ; col <= right ; ++col )
                {
                    srcCol = col - _offset ;
                    for ( bottom = dstLock.Bounds.Bottom, row = dstLock.Bounds.Top ; row <= bottom ; ++row )
                    {
                        srcRow = row - _offset ;
                        // Cells outside the source area shifted by the offset form the border and
                        // get the fill value.
                        if ( ( col < _offset ) || ( col >= srcLock.Bounds.Right + _offset + 1 ) || ( row < _offset ) || ( row >= srcLock.Bounds.Bottom + _offset + 1 ) )
                            dstLock.Grid[ row ][ col ] = _fill ;
                        else
                        {
                            // The no-data check uses a small tolerance because stored floats may
                            // not match the no-data value exactly.
                            if ( _check && ( __Global.GisIsSameValue( srcLock.Grid[ srcRow ][ srcCol ], nodata, 0.0000001f ) ) )
                                dstLock.Grid[ row ][ col ] = _fill ;
                            else
                            {
                                dstLock.Grid[ row ][ col ] = srcLock.Grid[ srcRow ][ srcCol ] ;
                            }
                        }

                        // Progress is reported once per cell, which matches the width times height
                        // total given to StartEvent.
                        if ( busyEventManager.PushEvent() )
                        {
                            cancelled = true ;
                            break ;
                        }
                    }

                    if ( cancelled )
                        break ;
                }

                if ( !cancelled )
                {
                    // MinHeight is set to MaxHeight on purpose here and then lowered to the fill
                    // value below. This gives the closed-polyline path a minimum that equals its
                    // fill.
                    grid.MinHeight = _src.MaxHeight;
                    grid.MaxHeight = _src.MaxHeight;

                    if ( _check )
                    {
                        if ( _fill < _src.MinHeight )
                            grid.MinHeight = _fill ;
                        else
                            if ( _fill > _src.MaxHeight )
                                grid.MaxHeight = _fill ;
                    }
                }
            }
            finally
            {
                // Both locks are released even after a cancel or an exception; the grid is still
                // returned and the caller frees it.
                grid.UnlockPixels( ref dstLock ) ;
                _src.UnlockPixels( ref srcLock ) ;
                busyEventManager.EndEvent() ;

                res = grid;
            }

            return res ;
        }

        /// <summary>
        ///   <para>Cleans up polygons stored in <see paramref="_layer">_layer</see> from polygons representing inner part of 
        ///   each contour, so the output has only a ring of each contour.</para>
        /// </summary>
        /// <param name="_layer">
        ///   DRAROVEL_LayerVector destination layer
        /// </param>
        /// <param name="_fld">
        ///   field name with contour values
        /// </param>
        /// <param name="_keepLast">
        ///   <c>True</c> if the last polygon should not be cleaned up
        /// </param>
        /// <param name="_uids">
        ///   list with Uids of shapes not to be cleaned up
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool erasePolygons( DRAROVEL_LayerVector _layer,
                                     string _fld,
                                     bool _keepLast,
                                     TList<long> _uids
                                   )
        {
            DRAROVEL_LayerVector        copy ;
            DRAROVEL_Topology           topology ;
            int                     idx ;
            double                  level , nextLevel , prevLevel ;
            string                  query , nextQuery , prevQuery , neighbourQuery ;
            StringBuilder           sb ;
            DRAROVEL_ShapeList          list ;

            DRAROVEL_Shape              shp      = default( DRAROVEL_Shape );
            DRAROVEL_Shape              other    = default( DRAROVEL_Shape );
            DRAROVEL_Shape              union    = default( DRAROVEL_Shape );
            DRAROVEL_Shape              diff     = default( DRAROVEL_Shape );
            bool                    res        = false ;

            copy = new DRAROVEL_LayerVector();
            // Neighbour polygons are read from an unchanging copy, because shapes in the layer are
            // cut in place while the loop runs.
            copy.ImportLayer( _layer,
                              __Global.GisWholeWorld(),
                              DRAROVEL_ShapeType.Polygon,
                              "",
                              false
                            );

            busyEventManager.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_CONTOUR_ERASEPOLYG), levelCount, null ) ;

            list        = new DRAROVEL_ShapeList( false ) ;
            topology    = new DRAROVEL_Topology() ;
            sb          = new StringBuilder();
            try
            {
                for ( idx = 0 ; idx < levelCount ; idx ++ )
                {
                    level           = getContourValue( idx ) ;

                    query = buildQuery( _fld, level ) ;
                    prevLevel       = getContourValue( idx - 1 ) ;
                    prevQuery = buildQuery( _fld, prevLevel ) ;
                    // Neighbours are the previous level and, except at the top level, the next
                    // level.
                    sb.Append( prevQuery ) ;
                    if ( idx < levelCount - 1 )
                    {
                        nextLevel   = getContourValue( idx + 1 ) ;
                        nextQuery   = buildQuery( _fld, nextLevel ) ;
                        sb.Append( " OR " ) ;
                        sb.Append( nextQuery ) ;
                    }

                    neighbourQuery = sb.ToString() ;
                    DRAROVEL_LayerVectorEnumeratorFactory loop = _layer.Loop( _layer.Extent, query ) ;

                    if ( loop != null )
                    {
                        foreach ( object item in loop )
                        {
                            shp             = item as DRAROVEL_Shape ;

                            if ( ( idx == levelCount - 1 ) && ( _keepLast ) )
                                _uids.Add( shp.Uid ) ;
                            else
                            {
                                // The DE-9IM pattern selects neighbours that lie inside the shape,
                                // so each contour polygon keeps only its ring.
                                DRAROVEL_LayerVectorEnumeratorFactory inner = copy.Loop( shp.Extent, neighbourQuery, shp, "T**FF*FF" ) ;

                                if ( inner != null )
                                {
                                    foreach ( object innerItem in inner )
                                    {
                                        other   = innerItem as DRAROVEL_Shape ;
                                        // The shape list is created without ownership, so clearing
                                        // it does not free shapes that belong to the copy.
                                        list.Add( other ) ;
                                    }
                                }

                                if ( list.Count > 0 )
                                {
                                    union   = topology.UnionOnList( list, false ) ;
                                    try
                                    {
                                        // The shape keeps what is left after removing the union of
                                        // inner neighbours.
                                        diff = shp.Difference( union ) ;
                                        try
                                        {
                                            shp.CopyGeometry( diff ) ;
                                        }
                                        finally
                                        {
                                            freeObject( ref diff ) ;
                                        }
                                    }
                                    finally
                                    {
                                        freeObject( ref union ) ;
                                    }
                                }

                                list.Clear() ;
                            }
                        }
                    }

                    // The builder is reused, so it must be emptied before the next level's
                    // neighbour query is built.
                    sb.Clear() ;

                    if ( busyEventManager.PushEvent() )
                        return res ;
                }
            }
            finally
            {
                freeObject( ref topology ) ;
                freeObject( ref list ) ;
                freeObject( ref sb ) ;
                freeObject( ref copy ) ;
                busyEventManager.EndEvent() ;
            }

            res = true ;
            return res ;
        }

        /// <summary>
        ///   <para>Deletes shapes of given Uids from a layer.</para>
        /// </summary>
        /// <param name="_layer">
        ///   DRAROVEL_LayerVector destination layer
        /// </param>
        /// <param name="_uids">
        ///   list with Uids of shapes to be deleted
        /// </param>
        internal void deleteShapes( DRAROVEL_LayerVector _layer, TList<long> _uids )
        {
            if ( _uids != null )
            {
                DRAROVEL_Shape shp ;
                foreach ( long uid in _uids )
                {
                    shp = _layer.GetShape( uid ) ;
                    if ( shp != null )
                        shp.Delete();
                }
            }
        }

        /// <summary>
        ///   <para>Sets contour value as a height and contour interval as a measure of each polygon vertex.</para>
        /// </summary>
        /// <param name="_layer">
        ///   DRAROVEL_LayerVector destination layer
        /// </param>
        /// <param name="_fldValue">
        ///   field name with contour values
        /// </param>
        /// <param name="_fldInterval">
        ///   field name with contour interval values
        /// </param>
        /// <returns>
        ///   <c>True</c> if the operation was successfull, <c>false</c> otherwise
        /// </returns>
        internal bool setHeights( DRAROVEL_LayerVector _layer, string _fldValue, string _fldInterval )
        {
            float                   z , m        ;
            int                     part , pt    ;
            DRAROVEL_Point3D            ptg        ;

            DRAROVEL_Shape              shp      = default( DRAROVEL_Shape) ;
            DRAROVEL_Shape              buf      = default( DRAROVEL_Shape) ;
            bool                    res      = false ;

            buf      = new DRAROVEL_ShapePolygon( DRAROVEL_DimensionType.XYZM ) ;
            try
            {
                DRAROVEL_LayerVectorEnumeratorFactory loop = _layer.Loop() ;
                if ( loop != null )
                {
                    foreach ( object item in loop )
                    {
                        shp                       = item as DRAROVEL_Shape ;
                        z                         = RTL.__Global.VarToSingle( shp.GetField( _fldValue ) ) ;
                        m                         = RTL.__Global.VarToSingle( shp.GetField( _fldInterval ) ) ;
                        // One buffer is reused for every shape; Reset after each copy keeps parts
                        // from piling up across shapes.
                        buf.Lock( DRAROVEL_Lock.Extent ) ;
                        for ( part = 0 ; part <= shp.GetNumParts() - 1 ; part ++ )
                        {
                            buf.AddPart() ;
                            buf.SetPartType( part, shp.GetPartType( part ) ) ;
                            for ( pt = 0 ; pt <= shp.GetPartSize( part ) - 1 ; pt ++ )
                            {
                                ptg             = shp.GetPoint3D( part, pt ) ;
                                // Z holds the contour value and M holds the interval, both taken
                                // from the attributes as single-precision floats.
                                buf.AddPoint3D( __Global.GisPoint3D( ptg.X, ptg.Y, z, m ) ) ;
                            }
                        }
                        buf.Unlock() ;
                        shp.CopyGeometry( buf ) ;
                        buf.Reset() ;
                    }
                }
            }
            finally
            {
                freeObject( ref buf ) ;
            }

            res     = true ;
            return res ;
        }

        /// <summary>
        ///   <para>Build a query selecting a given value of a field.</para>
        /// </summary>
        /// <param name="_fld">
        ///   field name
        /// </param>
        /// <param name="_value">
        ///   field value
        /// </param>
        /// <returns>
        ///   query string
        /// </returns>
        internal string buildQuery( string _fld, double _value )
        {
            double                 low ;
            double                 high ;
            string                  res        ;

            // A plus or minus 1e-6 band matches stored float values that differ slightly from the
            // computed level. Six decimals match the precision of the value field.
            low      = _value - 0.000001 ;
            high     = _value + 0.000001 ;
            res = RTL.__Global.Format( "((%s >= %s) AND (%s <= %s))",
                                      new object[]
                                      {
                                          _fld,
                                          RTL.__Global.DotFloatToStrPrec( low, 6 ),
                                          _fld,
                                          RTL.__Global.DotFloatToStrPrec( high, 6 )
                                      } ) ;
            return res ;
        }

        /// <summary>
        ///   <para>Calculate a contour based on the index.</para>
        /// </summary>
        /// <param name="_index">
        ///   contour index
        /// </param>
        /// <returns>
        ///   contout value
        /// </returns>
        internal double getContourValue( int _index )
        {
            double                  res ;

            // With an interval, any index maps linearly; for example, base 0, interval 100 and
            // index -1 give -100.
            if ( FixedLevelCount == 0 )
                    res = FContourBase + _index * FContourInterval ;
                else
                    if ( _index < 0 )
                        res = FixedLevelCount > 1 ? 2 * FFixedLevels[ 0 ] - FFixedLevels[ 1 ] : FFixedLevels[ 0 ] - FContourInterval ;
                    else
                        if ( _index > levelCount - 1 )
                            res = FFixedLevels[ levelCount - 1 ];
                        else
                            res = FFixedLevels[ _index ] ;

            return res ;
        }

        /// <summary>
        ///   <para>Returns number of contour levels.</para>
        /// </summary>
        /// <returns>
        ///   number of contour levels
        /// </returns>
        internal int getLevelCount()
        {
            int                     res       ;

            // The count covers every level from the base up to the highest one reached. For base
            // 0, interval 100 and a maximum of 950, the result is 10.
            if ( FixedLevelCount == 0 )
                res = RTL.__Global.FloorS( ( maxContourValue - FContourBase ) / FContourInterval ) + 1 ;
            else
                res = FixedLevelCount ;

            return res ;
        }

        /// <summary>
        ///   <para>Returns a mode index in progress events.</para>
        /// </summary>
        /// <returns>
        ///   Mode index
        /// </returns>
        internal int getModeIndex()
        {
            switch ( FMode )
            {
                // These indices give the mode position used by the outer busy event; 0 means an
                // unknown mode.
                case DRAROVEL_ContourGeneratorMode.Polylines       : return 1 ;
                case DRAROVEL_ContourGeneratorMode.ClosedPolylines : return 2 ;
                case DRAROVEL_ContourGeneratorMode.OverlappingPolygons : return 3 ;
                case DRAROVEL_ContourGeneratorMode.Polygons        : return 4 ;
                default                                        : return 0 ;
            }
        }
    }
}
