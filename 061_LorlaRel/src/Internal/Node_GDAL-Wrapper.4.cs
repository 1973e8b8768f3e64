/*
 * Wraps GDAL raster handles as managed objects: a dataset, its driver, its raster bands and a
 * coordinate-system record that carries extra projection data. Each wrapper holds a native Handle
 * and, in readFromNative, copies the native properties into private fields, which the read-only
 * properties then return, so the properties mean nothing until that read has run. A dataset is
 * either opened from a file name (CreateDataSet) or wraps a handle returned by GdalDriver.Create
 * and is then set up by CreateFromExisting. Both paths read the native state first and then fill
 * fBands with one GdalRasterBand per band number. Debug builds a text report from the cached
 * fields of the dataset, its driver and each band.
 */
namespace Internal
{
    using System;

    //-------------------------------------------------------------------------
    // GdalDataset
    //-------------------------------------------------------------------------

    internal class GdalDataset : GdalObject
    {
        private int    fWidth  ;
        private int    fHeight ;
        /// <summary>
        /// Filled only by CreateDataSet or CreateFromExisting, with bands numbered from 1; Debug
        /// indexes it by position and _Band searches it by Id.
        /// </summary>
        private LorlaRel.RTL.TObjectList<object> fBands ;
        private int    fBandCount ;
        private string fProjection ;
        private string fProjectionGCP ;
        /// <summary>
        /// fOrigin and fPixelSize hold geotransform coefficients 0/3 and 1/5 as points;
        /// fPixelSizeX/Y repeat coefficients 1 and 5 as plain doubles.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point fOrigin ;
        private LorlaRel.RENNORIX.DRAROVEL_Point fPixelSize ;
        private double fPixelSizeX ;
        private double fPixelSizeY ;
        private double fRotationX ;
        private double fRotationY ;
        /// <summary>
        /// Six-coefficient affine geotransform read from GDAL; its Length also sizes the unmanaged
        /// buffer in readFromNative.
        /// </summary>
        private double[] fTransform ;
        /// <summary>
        /// Geotransform fitted from the dataset's GCPs; it only holds a result when
        /// fUsedInvTransform is true after readFromNative.
        /// </summary>
        private double[] fInvTransform;
        private bool fUsedInvTransform;
        /// <summary>
        /// GDALOpen access mode used by CreateDataSet; only the filename-and-access constructor
        /// sets it, so the other constructors leave it at 0.
        /// </summary>
        private int fAccess;
        private string fFileName ;
        private GdalDriver fDriver ;

        /// <summary>
        /// Copies size, projection strings, band count, geotransform and GCP data from the native
        /// dataset into fields, and does nothing unless both Active() and AssignedPtr() hold. It is
        /// called by CreateDataSet and CreateFromExisting before bands are built, because their
        /// band loops depend on fBandCount.
        /// </summary>
        protected internal override void readFromNative(
        )
        {
            int gcpCount       ;
            IntPtr arr         ;

            if ( Active() && AssignedPtr() )
            {
                fWidth      = Node_GDAL_Wrapper.GDALGetRasterXSize( Handle ) ;
                fHeight     = Node_GDAL_Wrapper.GDALGetRasterYSize( Handle ) ;
                fProjection = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetProjectionRef( Handle) ) ;
                fProjectionGCP =
                    LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetGCPProjection( Handle ) ) ;
                fBandCount  = Node_GDAL_Wrapper.GDALGetRasterCount( Handle ) ;

                // The driver is looked up from this dataset's handle only when no driver was
                // handed to a constructor.
                if ( fDriver is null )
                    fDriver = new GdalDriver ( this, Factory ) ;


                // Unmanaged buffer of 6 × 8 = 48 bytes receives the native doubles, which are
                // copied into fTransform before the buffer is freed.
                arr = System.Runtime.InteropServices.Marshal.AllocHGlobal(fTransform.Length * 8);
                Node_GDAL_Wrapper.GDALGetGeoTransform(Handle, arr);
                System.Runtime.InteropServices.Marshal.Copy(arr, fTransform, 0, fTransform.Length);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(arr);

                // In GDAL order: 0 is the X of the top-left corner, 1 the pixel width, 2 and 4 the
                // rotation terms, 3 the Y of the top-left corner, 5 the pixel height. For a
                // north-up image, 5 is negative (e.g. -0.5).
                fOrigin    .X = fTransform[ 0 ] ;
                fOrigin    .Y = fTransform[ 3 ] ;
                fPixelSize .X = fTransform[ 1 ] ;
                fPixelSize .Y = fTransform[ 5 ] ;

                fPixelSizeX = fTransform[ 1 ] ;
                fPixelSizeY = fTransform[ 5 ] ;
                fRotationX  = fTransform[ 2 ] ;
                fRotationY  = fTransform[ 4 ] ;

                gcpCount = Node_GDAL_Wrapper.GDALGetGCPCount( Handle ) ;
                fUsedInvTransform = false;
                // Without GCPs, fInvTransform keeps its previous contents and fUsedInvTransform
                // stays false. With GCPs, the flag is set only when the fit call returns 1, and
                // the last argument 1 allows an approximate fit.
                if ( gcpCount > 0 )
                {
                    arr = System.Runtime.InteropServices.Marshal.AllocHGlobal(fInvTransform.Length * 8);
                    fUsedInvTransform = Node_GDAL_Wrapper.GDALGCPsToGeoTransform(
                        gcpCount, Node_GDAL_Wrapper.GDALGetGCPs( Handle ), arr, 1
                    ) == 1 ;
                    System.Runtime.InteropServices.Marshal.Copy(arr, fInvTransform, 0, fInvTransform.Length);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(arr);
                }

                // The base read runs only on the active path, after every field of this class is
                // set.
                base.readFromNative();
            }
        }

        /// <summary>
        /// Frees the band list and the driver first, then closes the native dataset, then runs the
        /// base teardown.
        /// </summary>
        protected internal override void doDestroy(
        )
        {
            // FreeObject takes a ref object, so the field goes through an object local and is
            // written back with whatever FreeObject leaves in it.
            object tmp = fBands  ;

            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;

            fBands = (LorlaRel.RTL.TObjectList<object>)tmp  ;

            // The dataset frees the driver it holds even when that driver was passed to a
            // constructor, so a driver handed in, such as by GdalDriver.Create, is released along
            // with the dataset.
            if ( fDriver is not null )
            {
                tmp = fDriver ;
                LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
                fDriver = (GdalDriver)tmp ;
            }

            if ( Active() && AssignedPtr() )
            {
                Node_GDAL_Wrapper.GDALClose( Handle ) ;
            }
            base.doDestroy();
        }

        //Constructors
        public GdalDataset(
            string  filename,
            int    access,
            Node_GDAL_Wrapper factory
        ) : base(factory)
        {
            // Both arrays must exist before readFromNative, which uses their Length to size the
            // unmanaged buffers.
            fTransform = new double[ 6 ] ;
            fInvTransform = new double[ 6 ] ;

            fAccess = access ;
            fFileName = filename ;

            fDriver = null ;
            fBands = new LorlaRel.RTL.TObjectList<object>( true );
        }

        public GdalDataset(
            string filename,
            GdalDriver driver,
            Node_GDAL_Wrapper factory
        ) : base(factory)
        {
            fTransform    = new double[ 6 ] ;
            fInvTransform = new double[ 6 ] ;
            fFileName     = filename ;
            fDriver       = driver ;
            fBands        = new LorlaRel.RTL.TObjectList<object>( true );
        }

        public GdalDataset(
            IntPtr hDataSet,
            GdalDriver driver,
            Node_GDAL_Wrapper factory
        ) : base(factory)
        {
            fTransform    = new double[ 6 ] ;
            fInvTransform = new double[ 6 ] ;

            // Wraps an existing native dataset without reading it; CreateFromExisting performs the
            // read.
            Handle = hDataSet ;
            fDriver = driver ;
            fBands = new LorlaRel.RTL.TObjectList<object>( true );
        }

        /// <summary>
        /// Linear search for the first band whose Id equals index; returns null when none matches.
        /// index is the 1-based band number given at creation, not the list position.
        /// </summary>
        public GdalRasterBand _Band(
            int index
        )
        {
            int i          ;
            GdalRasterBand retResult  ;

            retResult = null ;
            for ( i = 0 ; i <= ( fBands.Count - 1 ) ; i++ )
            {
                if ( ( fBands[i] as GdalRasterBand).Id == index )
                {
                    retResult = fBands[i] as GdalRasterBand ;
                    break ;
                }
            }
            return retResult ;
        }

        /// <summary>
        /// Opens fFileName with fAccess, reads the native state, then creates one band wrapper per
        /// native band. Returns Active(), so on failure it returns false and leaves fBands
        /// untouched.
        /// </summary>
        public bool CreateDataSet(
        )
        {
            int i ;

            if ( AssignedPtr() )
            {
                Handle = Node_GDAL_Wrapper.GDALOpen(
                    LorlaRel.RENNORIX.__Global.FileNameToPtr( fFileName ), fAccess
                ) ;
            }

            bool retResult = Active() ;
            if ( !retResult )
                return retResult ;

            readFromNative() ;

            // Bands are numbered 1..fBandCount as in GDAL. fBands is not cleared first, so a
            // second call appends wrappers with the same Ids, and _Band keeps returning the first
            // of them.
            for ( i = 1 ; i <= fBandCount ; i++ )
                fBands.Add( new GdalRasterBand( this, i ) ) ;

            return retResult ;
        }

        /// <summary>
        /// Sets projection and geotransform on the already-created native dataset, re-reads it,
        /// then builds band wrappers and gives each one a no-data value. Returns false at once,
        /// changing nothing, when the dataset is not active.
        /// </summary>
        public bool CreateFromExisting(
            int                         width      ,
            int                         height     ,
            LorlaRel.RENNORIX.DRAROVEL_Extent    extent     ,
            LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem srs
        )
        {
            int      i;
            double[] transform = new double[ 6 ];
            double   noData;

            bool retResult = Active();
            if ( !retResult ) 
                return retResult ;

            // The projection is written only when srs is given, using its WKT text.
            if ( srs != null ) {
                Node_GDAL_Wrapper.GDALSetProjection(
                    Handle, LorlaRel.RENNORIX.__Global.StringToPtr( srs.WKT )
                ); 
            }

            // North-up transform from the extent: e.g. XMin 0, XMax 100, YMin 0, YMax 50, width
            // 200, height 100 gives origin (0, 50), pixel width 0.5 and pixel height -0.5. A width
            // or height of 0 makes the double division yield an infinite or NaN size.
            transform[ 0 ] = extent.XMin  ;
            transform[ 1 ] = (extent.XMax - extent.XMin) / width ;
            transform[ 2 ] = 0   ;
            transform[ 3 ] = extent.YMax  ;
            transform[ 4 ] = 0   ;
            transform[ 5 ] = -(extent.YMax - extent.YMin) / height ;

            // 6 doubles × 8 bytes = 48-byte buffer, copied out to native code and freed right
            // after the set call.
            int transform_size = transform.Length * 8;
            IntPtr fTransform_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(transform_size);
            System.Runtime.InteropServices.Marshal.Copy(transform, 0, fTransform_ptr, transform.Length);
            Node_GDAL_Wrapper.GDALSetGeoTransform(Handle, fTransform_ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(fTransform_ptr);

            // The re-read makes the cached origin, pixel size and band count match the transform
            // just written.
            readFromNative();

            noData = -99999  ;

            for ( i = 1 ; i <= fBandCount ; i++ )
            {
                // The band must be added before _Band(i) can find it and return its handle for the
                // no-data call.
                fBands.Add( new GdalRasterBand( this, i ) ) ;
                Node_GDAL_Wrapper.GDALSetRasterNoDataValue(
                    _Band( i ).Handle, noData
                ) ;
            }
            return retResult ;
        }

        /// <summary>
        /// Requires a non-null fDriver and at least fBandCount entries in fBands, which means one
        /// of the two create methods must have run first. Writes the driver, size, origin, pixel
        /// size, non-empty projections and metadata, then each band's report followed by a blank
        /// line.
        /// </summary>
        public override string Debug(
        )
        {
            int i;

            LorlaRel.RTL.TStringList sl = new LorlaRel.RTL.TStringList();
            try {
                sl.Add( LorlaRel.RTL.__Global.Format("Driver: %s"    , new object [] { fDriver.Debug() } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format("Size: %dx%d"   , new object [] { fWidth, fHeight } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format("Bands: %d"     , new object [] { fBandCount } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format("Origin: %.8f, %.8f", new object [] { fOrigin.X, fOrigin.Y } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format("Pixel Size: %.8f %.8f", new object [] { fPixelSize.X, fPixelSize.Y } ) ) ;             
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( fProjection ) ) {
                    sl.Add( "Projection:" ) ;
                    sl.Add( fProjection)  ;
                }

                if ( !LorlaRel.RTL.__Global.IsStringEmpty( fProjectionGCP ) ) {
                    sl.Add( "Projection GCP:" ) ;
                    sl.Add( fProjectionGCP) ;
                }

                if ( !LorlaRel.RTL.__Global.IsStringEmpty( Metadata ) ) {
                    sl.Add( "Metadata:" ) ;
                    sl.Add( Metadata ) ;
                    sl.Add( "" ) ;
                }

                for ( i = 0 ; i <= fBandCount - 1 ; i++ )
                {
                    sl.Add( ( fBands[i] as GdalRasterBand).Debug() ) ;
                    sl.Add( "" ) ;
                }
                // The return value is computed before the finally block frees the string list.
                return sl.Text;
            }
            finally {
                object tmp = sl ;
                LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
                sl = (LorlaRel.RTL.TStringList)tmp  ;
            }
        }

        public int Width
        {
            get { return fWidth ; }
        }

        public int Height
        {
            get { return fHeight ; }
        }

        public int BandCount
        {
            get { return fBandCount ; }
        }
        public string Projection
        {
            get { return fProjection ; }
        }
        public string ProjectionGCP
        {
            get { return fProjectionGCP ; }
        }
        public GdalDriver Driver
        {
            get { return fDriver ; }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point Origin
        {
            get { return fOrigin ; }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Point PixelSize
        {
            get { return fPixelSize ; }
        }
        public double PixelSizeX
        {
            get { return fPixelSizeX ; }
        }
        public double PixelSizeY
        {
            get { return fPixelSizeY ; }
        }
        public double RotationX
        {
            get { return fRotationX ; }
        }
        public double RotationY
        {
            get { return fRotationY ; }
        }
    }

    //-------------------------------------------------------------------------
    // GdalDriver
    //-------------------------------------------------------------------------

    internal class GdalDriver : GdalObject
    {
        private string fShortName;
        private string fLongName ;

        /// <summary>
        /// All three flags come from driver metadata in readFromNative.
        /// </summary>
        private bool fReadOnly;
        private bool fCanCreate ;
        private bool fIsStatic;

        /// <summary>
        /// Raw DMD_EXTENSION metadata text; it is empty when the driver declares none.
        /// </summary>
        private string fExtensions;

        /// <summary>
        /// Reads names, extension and capability metadata when Active() and AssignedPtr() hold.
        /// Otherwise it only blanks the two names and leaves the flags and extensions as they were.
        /// </summary>
        protected internal override void readFromNative(
        )
        {
            if ( Active() && AssignedPtr() )
            {
                fShortName = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetDriverShortName( Handle ) ) ;
                fLongName  = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetDriverLongName( Handle ) ) ;
                fExtensions = LorlaRel.RENNORIX.__Global.StringUtf8(
                    Node_GDAL_Wrapper.GDALGetMetadataItem(
                        Handle,
                        LorlaRel.RENNORIX.__Global.StringToPtr("DMD_EXTENSION"),
                        IntPtr.Zero
                    )
                ) ;

                string doCreateField = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetMetadataItem(
                        Handle, LorlaRel.RENNORIX.__Global.StringToPtr("DCAP_CREATE"), IntPtr.Zero
                    )
                ) ;
                string doCreateCopyField = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetMetadataItem(
                        Handle, LorlaRel.RENNORIX.__Global.StringToPtr("DCAP_CREATECOPY"), IntPtr.Zero
                    )
                ) ;
                // A capability counts as present when its metadata item is non-empty. For example,
                // DCAP_CREATE absent and DCAP_CREATECOPY present gives fCanCreate false, fIsStatic
                // true and fReadOnly false; fReadOnly is true only when both are absent.
                fCanCreate = !LorlaRel.RTL.__Global.IsStringEmpty(doCreateField);
                fIsStatic = !LorlaRel.RTL.__Global.IsStringEmpty(doCreateCopyField);

                if (( !fCanCreate ) && ( !fIsStatic )) {
                    fReadOnly = true;
                } else {
                    fReadOnly = false;
                }
                // The base read runs only after the driver fields are set.
                base.readFromNative();
            }
            else {
                fShortName = "";
                fLongName  = "";
            }
        }

        public GdalDriver(
            GdalDataset sDataSet,
            Node_GDAL_Wrapper factory
            ) : base ( factory )
        {
            // Takes the driver of an opened dataset; when that is unavailable the handle is
            // zeroed, so readFromNative does nothing but blank the names.
            if ( ( AssignedPtr() ) && ( sDataSet is not null ) )
                Handle = Node_GDAL_Wrapper.GDALGetDatasetDriver( sDataSet.Handle ) ;
            else Handle = IntPtr.Zero;

            readFromNative() ;
        }

        public GdalDriver(
            IntPtr hDriver,
            Node_GDAL_Wrapper factory
        ) : base( factory )
        {
            // Wraps a given driver handle, as byIdx does, and reads it right away.
            Handle = hDriver ;
            readFromNative() ;
        }

        //Constructor
        public GdalDriver(
            string shortName,
            Node_GDAL_Wrapper factory
        ) : base( factory )
        {
            // Looks the driver up by short name; the result then goes through the same
            // readFromNative path as the other constructors.
            if (AssignedPtr() ) {
                Handle = Node_GDAL_Wrapper.GDALGetDriverByName(
                    LorlaRel.RENNORIX.__Global.StringToPtr(shortName)) ;
            } else Handle = IntPtr.Zero;

            readFromNative() ;
        }

        /// <summary>
        /// Creates a new native dataset through this driver and wraps its handle, or returns null
        /// when no handle comes back. The result is not read yet; CreateFromExisting must be called
        /// on it to set geometry and build bands.
        /// </summary>
        public GdalDataset Create(
            string                    filename,
            int                       width   ,
            int                       height  ,
            int                       bands   ,
            int                       datatype,
            LorlaRel.RTL.TStrings opts
        )
        {
            int i;
            IntPtr Option;
            IntPtr retHandle;

            GdalDataset retResult = null ;

            Option = IntPtr.Zero ;

            // Each opts entry is passed in turn, and the list pointer returned by one call goes
            // into the next. Option stays IntPtr.Zero when opts is empty; a null opts throws at
            // opts.Count.
            if ( opts.Count > 0 )
            {
                for ( i = 0 ; i <= ( opts.Count - 1 ) ; i++ ) {
                        Option = Node_GDAL_Wrapper.CSLSetNameValue(
                             Option,
                             LorlaRel.RENNORIX.__Global.StringToPtr(
                                         opts[ i ]
                                     )
                         ) ;
                     }
             }

              if ( AssignedPtr() ) {
                 retHandle = Node_GDAL_Wrapper.GDALCreate(
                     Handle                                                 ,
                     LorlaRel.RENNORIX.__Global.StringToPtr(filename)            ,
                     width                                                  ,
                     height                                                 ,
                     bands                                                  ,
                     datatype                                               ,
                     Option
                 ) ;

              }
              else retHandle = IntPtr.Zero ;

              // The new dataset receives this driver and frees it when it is destroyed (see
              // GdalDataset.doDestroy).
              if ( LorlaRel.RENNORIX.__Global.AssignedPtr( retHandle ) )
                retResult = new GdalDataset( retHandle , this, Factory ) ;

              return retResult ;
        }

        /// <summary>
        /// Formats as "short (long)", using the names cached by readFromNative.
        /// </summary>
        public override string Debug(
        )
        {
            string retResult ;

            retResult = LorlaRel.RTL.__Global.Format(
                 "%s (%s)",
                 new object [] {
                    fShortName,
                    fLongName
                 }
             ) ;
             return retResult ;

        }

        /// <summary>
        /// Indexes the global driver registry, not this driver. The result is a fresh wrapper the
        /// caller must free, or null when AssignedPtr() fails.
        /// </summary>
        public GdalDriver byIdx(
            int index
        )
        {
            GdalDriver retResult;

            if ( AssignedPtr() )
            {
                retResult = new GdalDriver(
                    Node_GDAL_Wrapper.GDALGetDriver( index ), Factory
                ) ;
            }
            else retResult = null ;

            return retResult ;
        }

        /// <summary>
        /// Size of the global driver registry, or 0 when AssignedPtr() fails; valid indexes for
        /// byIdx are therefore 0..Count()-1.
        /// </summary>
        public int Count(
        )
        {
            int retResult;

            if ( AssignedPtr() )
            {
                retResult = Node_GDAL_Wrapper.GDALGetDriverCount(
                ) ;
            }
            else retResult = 0 ;

            return retResult ;
        }

        public string ShortName
        {
            get { return fShortName; }
        }

        public string LongName
        {
            get { return fLongName ; }
        }

        public bool IsReadOnly
        {
            get { return fReadOnly ; }
        }
        public bool CanCreate
        {
            get { return fCanCreate ; }
        }
        public bool IsStatic
        {
            get { return fIsStatic ; }
        }

        public string Extensions
        {
            get { return fExtensions ; }
        }

    }

    //-------------------------------------------------------------------------
    // GdalRasterBand - Bands
    //-------------------------------------------------------------------------

    internal partial class GdalRasterBand : GdalObject
    {
        /// <summary>
        /// Band number that GdalDataset._Band compares against.
        /// </summary>
        private int    fId          ;
        private int    fWidth       ;
        private int    fHeight      ;
        private int    fBlockWidth  ;
        private int    fBlockHeight ;
        private int    fType        ;
        private string fTypeName    ;
        /// <summary>
        /// Sample size in bytes, derived from GDAL's size in bits.
        /// </summary>
        private int    fTypeSize    ;
        private int    fColorInterpType ;
        private string fColorInterp ;

        private double fMinValue    ;
        private double fMaxValue    ;
        /// <summary>
        /// Native colour table pointer, zero when the band has none; Pixel reads through it too.
        /// </summary>
        private IntPtr fColorTable  ;
        private int    fColorTableSize;
        /// <summary>
        /// Stored as float, so the native double no-data value is narrowed.
        /// </summary>
        private float  fNoDataValue ;


        /// <summary>
        /// Caches type, size, block size, colour table, colour interpretation, min/max and no-data
        /// from the native band, only when Active() and AssignedPtr() hold.
        /// </summary>
        protected internal override void readFromNative(
        )
        {
            IntPtr getSize;
            IntPtr getSizeB;
            IntPtr minMaxSucc;

            if ( Active() && AssignedPtr() )
            {
                fType = Node_GDAL_Wrapper.GDALGetRasterDataType( Handle ) ;
                fWidth = Node_GDAL_Wrapper.GDALGetRasterBandXSize( Handle ) ;
                fHeight = Node_GDAL_Wrapper.GDALGetRasterBandYSize( Handle ) ;
                fTypeName = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetDataTypeName( fType ) ) ;
                // GDALGetDataTypeSize returns bits, so e.g. a 32-bit float type gives 32 / 8 = 4
                // bytes.
                fTypeSize = Node_GDAL_Wrapper.GDALGetDataTypeSize( fType ) / 8 ;

                // Two 4-byte buffers receive the block width and height as Int32 and are freed
                // right after being read.
                getSize = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
                getSizeB = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);

                Node_GDAL_Wrapper.GDALGetBlockSize(Handle, getSize, getSizeB);

                fBlockWidth = System.Runtime.InteropServices.Marshal.ReadInt32(getSize, 0);
                fBlockHeight = System.Runtime.InteropServices.Marshal.ReadInt32(getSizeB, 0);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(getSize);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(getSizeB);

                fColorTable = Node_GDAL_Wrapper.GDALGetRasterColorTable(Handle);
                // With no colour table the entry count is 0 instead of a native call on a null
                // pointer.
                if ( LorlaRel.RENNORIX.__Global.AssignedPtr(fColorTable) ) {
                    fColorTableSize = Node_GDAL_Wrapper.GDALGetColorEntryCount(fColorTable);
                } else fColorTableSize = 0 ;

                fColorInterpType = Node_GDAL_Wrapper.GDALGetRasterColorInterpretation(Handle) ;
                fColorInterp = LorlaRel.RENNORIX.__Global.StringUtf8( Node_GDAL_Wrapper.GDALGetColorInterpretationName(
                    fColorInterpType ) ) ;

                // pasing the minimum and maximum values
                int passed = 0;
                int success = 0;

                fMinValue = Node_GDAL_Wrapper.GDALGetRasterMinimum(Handle, passed);
                fMaxValue = Node_GDAL_Wrapper.GDALGetRasterMaximum(Handle, success);

                if ( !( (passed == 1) && (success == 1) ) ) {
                    // 16 bytes hold two doubles: the minimum at offset 0 and the maximum at offset
                    // 8, read back as raw 64-bit patterns.
                    minMaxSucc = System.Runtime.InteropServices.Marshal.AllocHGlobal(16);
                    Node_GDAL_Wrapper.GDALComputeRasterMinMax(Handle, 1 , minMaxSucc);

                    fMinValue = System.BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(minMaxSucc, 0));
                    fMaxValue = System.BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(minMaxSucc, 8));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(minMaxSucc);
                }

                // Narrowing to float keeps integer no-data values up to 2^24 exact; -99999, for
                // instance, survives unchanged.
                fNoDataValue = (float)Node_GDAL_Wrapper.GDALGetRasterNoDataValue(Handle, passed);

                base.readFromNative();
            }
        }
        /// <summary>
        /// Returns one 16-bit component of the entry that PixelLine gives for position, cut to a
        /// byte. Returns 0 when AssignedPtr() fails or sampleSize is outside 1..4.
        /// </summary>
        public byte Pixel(
            Int32 position,
            Int32 sampleSize
        )
        {
            IntPtr vPixel;
            byte retResult;

            if ( AssignedPtr() )
            {
                vPixel = Node_GDAL_Wrapper.PixelLine(fColorTable, position);

                // sampleSize 1..4 picks the 16-bit value at byte offset 0, 2, 4 or 6; e.g. 3 reads
                // bytes 4–5. In the default unchecked context the byte cast keeps the low 8 bits,
                // so 300 becomes 44.
                switch (sampleSize)
                {
                    case 1:
                        retResult = (byte)System.Runtime.InteropServices.Marshal.ReadInt16(vPixel, 0);
                        break;
                    case 2:
                        retResult = (byte)System.Runtime.InteropServices.Marshal.ReadInt16(vPixel, 2);
                        break;
                    case 3:
                        retResult = (byte)System.Runtime.InteropServices.Marshal.ReadInt16(vPixel, 4);
                        break;
                    case 4:
                        retResult = (byte)System.Runtime.InteropServices.Marshal.ReadInt16(vPixel, 6);
                        break;
                    default:
                        retResult = 0;
                        break;
                }
            }
            else retResult = (byte)0;

            return retResult;
        }

        /// <summary>
        /// Thin wrapper over GDALRasterIO for a window of this band: rwFlag picks the direction,
        /// and the window xOff/yOff/xSize/ySize is resampled into a bufXSize × bufYSize buffer of
        /// bufType. Returns silently when the band is not active.
        /// </summary>
        public void ReadBlock(
            int    rwFlag,
            int    xOff,
            int    yOff,
            int    xSize,
            int    ySize,
            IntPtr buffer,
            int    bufXSize,
            int    bufYSize,
            int    bufType
        )
        {
            if ( !(Active()) || (!AssignedPtr()) )
                return ;

            int retResult;

            // Pixel and line spacing 0 let GDAL derive the packed layout from bufType and
            // bufXSize.
            retResult = Node_GDAL_Wrapper.GDALRasterIO(
                Handle  ,
                rwFlag  ,
                xOff    ,
                yOff    ,
                xSize   ,
                ySize   ,
                buffer  ,
                bufXSize,
                bufYSize,
                bufType ,
                0       ,
                0
            ) ;

            // Any nonzero result (GDAL's CE_None is 0) throws, combining the file-read message
            // with LastError.
            if ( retResult != 0 )
            {
                throw new LorlaRel.RENNORIX.EGIS_Exception(
                    LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ) + "\r\n" +
                    LorlaRel.RTL.__Global.Format( "%s", new object [] { LastError } ),
                    "",
                    0
                ) ;
            }
        }

        /// <summary>
        /// Multi-line report of the cached band fields, with metadata added only when non-empty;
        /// the list is freed in finally after its text is taken.
        /// </summary>
        public override string Debug(
        )
        {
            LorlaRel.RTL.TStringList sl = new LorlaRel.RTL.TStringList();
            try {
                sl.Add( LorlaRel.RTL.__Global.Format( "Bands Id: %d"      , new object [] { fId } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Data Type: %s"     , new object [] { fTypeName } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Size: %dx%d"       , new object [] { fWidth, fHeight } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Block Size: %dx%d" , new object [] { BlockWidth, BlockHeight } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Color Table Size: %d" , new object [] { fColorTableSize } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Color Interp: %s"  , new object [] { fColorInterp } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Min: %.8f"         , new object [] { MinValue } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "Max: %.8f"         , new object [] { MaxValue } ) ) ;
                sl.Add( LorlaRel.RTL.__Global.Format( "NoData: %.8f"      , new object [] { NoDataValue } ) ) ;
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( Metadata ) )
                {
                    sl.Add( "Metadata:" ) ;
                    sl.Add( Metadata ) ;
                }
                return sl.Text;
            }
            finally {
                object tmp = sl ;
                LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
                sl = (LorlaRel.RTL.TStringList)tmp  ;
            }
        }

        public int Id
        {
            get { return fId ; }
        }

        public int Width
        {
            get { return fWidth ; }
        }

        public int Height
        {
            get { return fHeight ; }
        }

        public int BlockWidth
        {
            get { return fBlockWidth ; }
        }

        public int BlockHeight
        {
            get { return fBlockHeight ; }
        }

        public int ColorInterpType
        {
            get { return fColorInterpType ; }
        }

        public string ColorInterp
        {
            get { return fColorInterp ; }
        }

        public int DataType
        {
            get { return fType ; }
        }

        public string TypeName
        {
            get { return fTypeName ; }
        }

        public int TypeSize
        {
            get { return fTypeSize ; }
        }

        public double MinValue
        {
            get { return fMinValue ; }
        }

        public double MaxValue
        {
            get { return fMaxValue ; }
        }

        public int ColorTableSize
        {
            get { return fColorTableSize ; }
        }

        public float NoDataValue
        {
            get { return fNoDataValue ; }
        }

    }

    //-------------------------------------------------------------------------
    // GdalCoordinateSystem
    //-------------------------------------------------------------------------

    internal class GdalCoordinateSystem : LorlaRel.RENNORIX.DRAROVEL_CSAbstract
    {
        /// <summary>
        /// Extra projection text and ellipsoid values carried with the base EPSG code and name;
        /// Assign copies all three.
        /// </summary>
        internal string fProjPRJExtended;
        internal double fEarthRadius;
        internal double fInverseFlattening;

        public GdalCoordinateSystem(
            int            epsgCode            ,
            string         name                ,
            string         aProjPRJExtended    ,
            double         aEarthRadius        ,
            double         anInverseFlattening
        ) : base( epsgCode, name )
        {
            fProjPRJExtended    = aProjPRJExtended   ;
            fEarthRadius        = aEarthRadius       ;
            fInverseFlattening  = anInverseFlattening;
        }

        /// <inheritdoc/>
        public override void Assign(
            object _source
        )
        {
            // The base part is copied first. A source that is not a GdalCoordinateSystem makes the
            // as cast yield null and throws on the next line, after the base part has already been
            // assigned.
            base.Assign(_source);

            fProjPRJExtended   = (_source as GdalCoordinateSystem).fProjPRJExtended;
            fEarthRadius       = (_source as GdalCoordinateSystem).fEarthRadius;
            fInverseFlattening = (_source as GdalCoordinateSystem).fInverseFlattening;
        }
    }
}
