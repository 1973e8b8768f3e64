using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices ;
using System.Xml.Serialization ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   <para>
    ///     Pixel bands definition.
    ///   </para>
    /// </summary>

    public class DRAROVEL_PixelBandsDefinition : DRAROVEL_Object
    {
        internal string fileinfo ;
        internal DRAROVEL_PixelBandSet bandset ;
        internal UInt32 band1 ;
        internal UInt32 band2 ;
        internal UInt32 band3 ;
        internal UInt32 band4 ;
        internal TList<DRAROVEL_PixelBand> bands ;

        /// <inheritdoc />
        protected internal override void doDestroy()
        {
            // Owned band objects are freed before the list itself is freed.
            ClearBands();

            {
                object o = bands ;
                LorlaRel.RTL.__Global.FreeObject( ref o );
                bands = (TList<DRAROVEL_PixelBand>)o ;
            }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_PixelBandsDefinition()
            : base()
        {
            bands = new TList<DRAROVEL_PixelBand>();
        }

        /// <summary>
        /// Setup header part of the pixel band description.
        /// </summary>
        /// <param name="_fileinfo">
        /// stands as full path file name plus additional information
        /// describing the origin of a set of bands
        /// </param>
        /// <param name="_bandset">
        /// bands set which bands set designing will be using set in order to avoid ambiguity
        /// </param>
        /// <param name="_band1">
        /// information of bands count or dependent on band set might be also
        /// a bit mask set of channel type
        /// </param>
        /// <param name="_band2">
        /// additional information dependent on band set
        /// </param>
        /// <param name="_band3">
        /// additional information dependent on band set
        /// </param>
        /// <param name="_band4">
        /// additional information dependent on band set
        /// </param>
        public void SetBandSet( String    _fileinfo,
                                DRAROVEL_PixelBandSet _bandset,
                                UInt32    _band1,
                                UInt32    _band2,
                                UInt32    _band3,
                                UInt32    _band4
                                )
        {
            // ':' separates sections in the text form, and ' ' and '=' are replaced as well. Each
            // becomes '_', so the file info cannot break the format. This replacement is one-way.
            fileinfo = LorlaRel.RTL.__Global.StringReplaceAll( _fileinfo, @":", @"_"  );
            fileinfo = LorlaRel.RTL.__Global.StringReplaceAll( fileinfo, @" ", @"_"  );
            fileinfo = LorlaRel.RTL.__Global.StringReplaceAll( fileinfo, @"=", @"_"  );

            bandset = _bandset;
            band1  =  _band1 ;
            band2  =  _band2 ;
            band3  =  _band3 ;
            band4  =  _band4 ;
        }

        /// <summary>
        /// Clear bands.
        /// </summary>
        public void ClearBands()
        {
            // The null check covers only the freeing loop. Clear runs unconditionally and would
            // throw if bands were null.
            if( bands != null ) {
                foreach ( DRAROVEL_PixelBand band in bands ) {
                    LorlaRel.RTL.__Global.FreeObjectNotNil( band );
                }
            }
            bands.Clear();
        }

        /// <summary>
        /// Setup band description.
        /// All values MUST be supplied.
        /// </summary>
        /// <param name="_content">
        /// content of the band
        /// </param>
        /// <param name="_coding">
        /// how values are encoded
        /// </param>
        /// <param name="_skip_before">
        /// skip bits before actual value.
        /// </param>
        /// <param name="_valid_bits">
        /// describes number of real valid bits of the data
        /// </param>
        /// <param name="_skip_after">
        /// skip bits after actual value.
        /// </param>
        public void AddBand( DRAROVEL_PixelBandContent _content,
                             DRAROVEL_PixelBandCoding _coding,
                             UInt32 _skip_before,
                             UInt32 _valid_bits,
                             UInt32 _skip_after
                            )
        {
            var band = new DRAROVEL_PixelBand() ;
            band.content = _content          ;
            band.coding = _coding            ;
            band.sbc = _skip_before   ;
            band.vpx = _valid_bits     ;
            band.sac = _skip_after     ;
            bands.Add( band ) ;
        }

        /// <summary>
        /// Convert definition to string.
        /// </summary>
        /// <returns>
        /// String representation.
        /// </returns>
        public String ToString()
        {
            String result ;

            result = fileinfo + @":" ;

            switch( bandset ) {
                case DRAROVEL_PixelBandSet.Rgb       : result += @"RGB."  ; break ;
                case DRAROVEL_PixelBandSet.Argb      : result += @"ARGB." ; break ;
                case DRAROVEL_PixelBandSet.Greyscale : result += @"G."    ; break ;
                case DRAROVEL_PixelBandSet.Negative  : result += @"N."    ; break ;
                case DRAROVEL_PixelBandSet.Dem       : result += @"D."    ; break ;
                default                          : result += @"U."    ; break ;
            }

            // Zero values are left out, so a band field that is zero cannot be told apart from one
            // that is absent. band1 is written without a leading dot and follows the band-set
            // token directly, for example "RGB.3".
            if( band1 > 0 ) result += LorlaRel.RTL.__Global.IntToStr( (Int64)(band1) );
            if( band2 > 0 ) result += @"." + LorlaRel.RTL.__Global.IntToStr( (Int64)(band2) );
            if( band3 > 0 ) result += @"." + LorlaRel.RTL.__Global.IntToStr( (Int64)(band3) );
            if( band4 > 0 ) result += @"." + LorlaRel.RTL.__Global.IntToStr( (Int64)(band4) );


            if( bands != null ) {
                foreach ( DRAROVEL_PixelBand band in bands ) {
                    // result always holds at least the file info and ':', so it is never empty.
                    // Each band is therefore preceded by ':'.
                    if( !LorlaRel.RTL.__Global.IsStringEmpty( result ) )
                        result += @":" ;

                    switch( band.Content ) {
                        case DRAROVEL_PixelBandContent.Alpha : result += @"A." ; break ;
                        case DRAROVEL_PixelBandContent.Red   : result += @"R." ; break ;
                        case DRAROVEL_PixelBandContent.Green : result += @"G." ; break ;
                        case DRAROVEL_PixelBandContent.Blue  : result += @"B." ; break ;
                        case DRAROVEL_PixelBandContent.Photo : result += @"P." ; break ;
                        case DRAROVEL_PixelBandContent.Dem   : result += @"D." ; break ;
                        default                          : result += @"U." ; break ;
                    }

                    // Each band is written as CONTENT.skipBefore.validBits.skipAfter.CODING.
                    // Example: "R.0.8.0.C" is red, 8 valid bits, no padding, Cardinal.
                    result += LorlaRel.RTL.__Global.IntToStr( (Int64)band.SkipBefore ) + "." ;
                    result += LorlaRel.RTL.__Global.IntToStr( (Int64)band.ValidBits  ) + "." ;
                    result += LorlaRel.RTL.__Global.IntToStr( (Int64)band.SkipAfter  ) + "." ;

                    switch( band.Coding ) {
                        case DRAROVEL_PixelBandCoding.Palette  : result += @"P" ; break ;
                        case DRAROVEL_PixelBandCoding.Integer  : result += @"I" ; break ;
                        case DRAROVEL_PixelBandCoding.Cardinal : result += @"C" ; break ;
                        case DRAROVEL_PixelBandCoding.Float    : result += @"F" ; break ;
                        default                            : result += @"U" ; break ;
                    }
                }
            }

            return result ;

        }

        /// <summary>
        /// Read definition from string.
        /// </summary>
        /// <param name="_value">
        /// string representation
        /// </param>
        public void FromString( String _value )
        {
            Str_inter_Locals locals = new Str_inter_Locals() ;
            locals.Self = this ;
            locals._value = _value ;
            from_str_inter( ref locals ) ;
        }

        /// <summary>
        /// Stands as full path file name plus additional information
        /// describing the origin of a set of bands.
        /// </summary>
        public String FileInfo { get { return fileinfo ; } }

        /// <summary>
        /// Bands set which bands set designing will be using set in order
        /// to avoid ambiguity.
        /// </summary>
        public DRAROVEL_PixelBandSet BandSet { get { return bandset ; } }


        /// <summary>
        /// Information of bands count or dependent on band set might be also
        /// a bit mask set of channel type.
        /// </summary>
        public UInt32 Band1 { get { return band1 ; } }

        /// <summary>
        /// Additional information dependent on band set.
        /// </summary>
        public UInt32 Band2 { get { return band2 ; } }

        /// <summary>
        /// Additional information dependent on band set.
        /// </summary>
        public UInt32 Band3 { get { return band3 ; } }

        /// <summary>
        /// Additional information dependent on band set.
        /// </summary>
        public UInt32 Band4 { get { return band4 ; } }

        /// <summary>
        /// Get band informations. In order
        /// </summary>
        public TList<DRAROVEL_PixelBand> Bands { get { return bands ; } }

        /// <summary>
        /// Carries this instance and the input into the static parsing helpers.
        /// </summary>
        internal struct Str_inter_Locals
        {
            public DRAROVEL_PixelBandsDefinition Self ;
            public String _value;
        }

        /// <summary>
        /// Parses a "SET.n1.n2.n3.n4" token. Fields missing at the end stay zero, and parts beyond
        /// the fifth are ignored. This mirrors ToString, which omits zero band values.
        /// </summary>
        internal static void bands_from_str_inter( ref Str_inter_Locals CPL, String _value )
        {
            // Reset everything first so a partial or null token leaves defined defaults rather
            // than the previous values.
            CPL.Self.bandset = DRAROVEL_PixelBandSet.Unknown;
            CPL.Self.band1 = 0;
            CPL.Self.band2 = 0;
            CPL.Self.band3 = 0;
            CPL.Self.band4 = 0;
            int i = 0;
        
            i = 0;
        
                string[] parts = _value != null ? _value.Split('.') : null;
                if (parts != null)
                    for (int idx = 0; idx < parts.Length; idx++)
                    {
                        {
                            String part = parts[idx];
                            switch (i)
                            {
                                case 0:
                                    {
                                        if (part == "U")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Unknown;
                                        else if (part == "RGB")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Rgb;
                                        else if (part == "ARGB")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Argb;
                                        else if (part == "G")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Greyscale;
                                        else if (part == "N")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Negative;
                                        else if (part == "D")
                                                CPL.Self.bandset = DRAROVEL_PixelBandSet.Dem;
                                        i = 1;
                                        break;
                                    }
                                case 1:
                                    {
                                        // StrToInt returns a signed value, and the cast
                                        // reinterprets negative numbers as large unsigned ones.
                                        CPL.Self.band1 = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                        i = 2;
                                        break;
                                    }
                                case 2:
                                    {
                                        CPL.Self.band2 = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                        i = 3;
                                        break;
                                    }
                                case 3:
                                    {
                                        CPL.Self.band3 = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                        i = 4;
                                        break;
                                    }
                                case 4:
                                    {
                                        CPL.Self.band4 = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                        i = 5;
                                        break;
                                    }
                            }
                        }
                    }
        }

        /// <summary>
        /// Parses one band token "CONTENT.skipBefore.validBits.skipAfter.CODING" in the order
        /// ToString writes it. Fields that are absent keep Unknown or zero, and the band is still
        /// added.
        /// </summary>
        internal static void add_band_from_str_inter( ref Str_inter_Locals CPL, String _value )
        {
            int i = 0;
            i = 0;
            
                DRAROVEL_PixelBandContent f_content = DRAROVEL_PixelBandContent.Unknown;
                DRAROVEL_PixelBandCoding f_coding = DRAROVEL_PixelBandCoding.Unknown;
                UInt32 f_skbefore = 0;
                UInt32 f_skafter = 0;
                UInt32 f_vbits = 0;
        
                // Unlike the header parser, there is no null check here. Callers pass only split
                // results, and String.Split never yields null elements.
                string[] parts = _value.Split('.');
                if (parts != null)
                    for (int idx = 0; idx < parts.Length; idx++)
                    {
                        String part = parts[idx];
                        switch (i)
                        {
                            case 0:
                                {
                                    if (part == "U")
                                            f_content = DRAROVEL_PixelBandContent.Unknown;
                                    else if (part == "R")
                                            f_content = DRAROVEL_PixelBandContent.Red;
                                    else if (part == "G")
                                            f_content = DRAROVEL_PixelBandContent.Green;
                                    else if (part == "B")
                                            f_content = DRAROVEL_PixelBandContent.Blue;
                                    else if (part == "A")
                                            f_content = DRAROVEL_PixelBandContent.Alpha;
                                    else if (part == "P")
                                            f_content = DRAROVEL_PixelBandContent.Photo;
                                    else if (part == "D")
                                            f_content = DRAROVEL_PixelBandContent.Dem;
                                    i = 1;
                                    break;
                                }
                            case 1:
                                {
                                    f_skbefore = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                    i = 2;
                                    break;
                                }
                            case 2:
                                {
                                    f_vbits = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                    i = 3;
                                    break;
                                }
                            case 3:
                                {
                                    f_skafter = (UInt32)(LorlaRel.RTL.__Global.StrToInt(part));
                                    i = 4;
                                    break;
                                }
                            case 4:
                                {
                                    if (part == "U")
                                            f_coding = DRAROVEL_PixelBandCoding.Unknown;
                                    else if (part == "P")
                                            f_coding = DRAROVEL_PixelBandCoding.Palette;
                                    else if (part == "I")
                                            f_coding = DRAROVEL_PixelBandCoding.Integer;
                                    else if (part == "C")
                                            f_coding = DRAROVEL_PixelBandCoding.Cardinal;
                                    else if (part == "F")
                                            f_coding = DRAROVEL_PixelBandCoding.Float;
                                    i = 5;
                                    break;
                                }
                        }
                    }
                CPL.Self.AddBand(f_content, f_coding, f_skbefore, f_vbits, f_skafter);
        }

        internal static void from_str_inter( ref Str_inter_Locals CPL )
        {
            int i = 0;
            String bandsinfo = null;

            i = 0;

            // The whole string is upper-cased before splitting, so the file info, the band set and
            // every band token are matched in upper case. Parsing does not reject anything:
            // unrecognised tokens leave the enum at Unknown.
            string[] parts = CPL._value.ToUpper().Split(':');
            if (parts != null)
                for (int idx = 0; idx < parts.Length; idx++)
                {
                    {
                        String part = parts[idx];
                        // The state goes 0 to 2 to 3. The first colon section is the file info and
                        // is skipped, so fileinfo is not restored by parsing. The second section
                        // holds the band set, and every later section is one band. State 3 loops
                        // on itself, so any number of bands is accepted.
                        switch (i)
                        {
                            case 0:
                                {
                                    i = 2;
                                    break;
                                }
                            case 2:
                                {
                                    bandsinfo = part;
                                    i = 3;
                                    break;
                                }
                            case 3:
                                {
                                    // Bands are appended to the existing list without clearing it
                                    // first. Parsing into a definition that already has bands
                                    // therefore accumulates them.
                                    add_band_from_str_inter(ref CPL, part);
                                    i = 3;
                                    break;
                                }
                        }
                    }
                }
            
            // The band set is parsed after the loop. If the string has no second colon section,
            // bandsinfo stays null and the band set and band1 to band4 are reset to Unknown and
            // zero.
            bands_from_str_inter( ref CPL, bandsinfo ) ;
        }

    }

    /// <summary>
    /// Implementation of GetEnumerator for DRAROVEL_LayerPixel.
    /// </summary>
    /// <remarks>
    /// If not extent, shape or topology related de9im set, consider to
    /// use a nested for loop rather than an enumerator
    /// </remarks>
    public class DRAROVEL_LayerPixelEnumerator : System.Collections.Generic.IEnumerator<Object>
    {
        internal DRAROVEL_LayerPixelEnumeratorFactory factory ;
        internal DRAROVEL_LayerPixel layer ;
        internal DRAROVEL_Extent extent       ;
        internal double pixelsize         ;
        internal bool fatpixel            ;
        internal DRAROVEL_Shape shape         ;
        internal String de9im          ;
        internal int band                 ;
        internal bool writable            ;
        internal bool firsttime           ;
        internal DRAROVEL_LayerPixelLock[] dataAll  ;

        internal int col;
        internal int row;
        internal DRAROVEL_PixelItem pixelitem ;
        internal DRAROVEL_ShapePoint spoint   ;
        internal DRAROVEL_ShapePolygon spolygon ;
        internal DRAROVEL_Topology topology    ;
        internal double distance ;
        internal double length      ;

        internal int loop_points    ;
        internal DRAROVEL_Shape ms      ;

        internal DRAROVEL_ShapeType msTypeOrg ;
        internal bool sprepared           ;

        /// <summary>
        /// IEnumerator.Current
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public Object Current
        {
            get
            {
                return GetCurrent_Object();
            }
        }
        #region Object implementation

        internal Object GetCurrent_Object()
        {
            Object result = pixelitem;
            return result;
        }
        #endregion // Object implementation

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_LayerPixelEnumerator( DRAROVEL_LayerPixelEnumeratorFactory _factory,
                                          DRAROVEL_LayerPixel _lp,
                                          DRAROVEL_Extent _extent,
                                          double _pixelsize,
                                          bool _fatpixel,
                                          DRAROVEL_Shape _shape,
                                          String _de9im,
                                          bool _writable )
            : this ( _factory, _lp, _extent,
                     _pixelsize, _fatpixel, _shape, _de9im, 0, _writable )
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_factory">
        /// instance to factory for future creation
        /// </param>
        /// <param name="_lp">
        /// layer pixel instance
        /// </param>
        /// <param name="_extent">
        /// extent
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size; if 0 then a resolution of first extent is taken
        /// </param>
        /// <param name="_fatpixel">
        /// if true then every pixel with bounding square extent; if false
        /// then every the center of pixel as point
        /// </param>
        /// <param name="_shape">
        /// if not null then pixel will be testeded a specifed DE9IM against
        /// a shape object
        /// </param>
        /// <param name="_de9im">
        /// if not null then will be tested using topology object with specified DE9IM
        /// </param>
        /// <param name="_band">
        /// 0 - all bands, -1..non-existing band; if above available band count, then
        /// get all existing bands, positive index order starts with 1
        /// </param>
        /// <param name="_writable">
        /// if true then enumerator will allow write methods (with performance penalty)
        /// </param>
        public DRAROVEL_LayerPixelEnumerator( DRAROVEL_LayerPixelEnumeratorFactory _factory,
                                          DRAROVEL_LayerPixel _lp,
                                          DRAROVEL_Extent _extent,
                                          double _pixelsize,
                                          bool _fatpixel,
                                          DRAROVEL_Shape _shape,
                                          String _de9im,
                                          int _band,
                                          bool _writable )
            : base()
        {
            factory     = _factory;
            layer       = _lp;
            extent      = _extent;
            pixelsize   = _pixelsize;
            fatpixel    = _fatpixel;
            shape       = _shape;
            de9im       = _de9im;
            band        = _band;
            writable    = _writable;

            pixelitem = new DRAROVEL_PixelItem();

            // band 0 means a single combined lock with no per-band values. A positive band means
            // one lock and one band slot. A negative band locks every band, one lock per band.
            if( _band == 0 ) {
                Array.Resize( ref pixelitem.Bands, 0 );
                Array.Resize( ref dataAll, 1 );
            }
            else
            if( _band > 0 ) {
                // With a positive band, Reset still locks band index 1 (i+1 with i = 0), not the
                // requested number.
                Array.Resize( ref pixelitem.Bands, 1 );
                Array.Resize( ref dataAll, 1 );
            }
            else {
                Array.Resize( ref pixelitem.Bands, _lp.BandsCount );
                Array.Resize( ref dataAll, _lp.BandsCount );
            }
  
            Reset();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_LayerPixelEnumerator( DRAROVEL_LayerPixel _lp,
                                          DRAROVEL_Extent _extent,
                                          double _pixelsize,
                                          bool _fatpixel,
                                          DRAROVEL_Shape _shape,
                                          String _de9im,
                                          bool _writable )
            : this( null, _lp, _extent,
                    _pixelsize, _fatpixel, _shape, _de9im, _writable )
        {

        }

        ///<summary>
        ///  Unlocks the pixels locked by the enumerator.
        ///</summary>
        public void Dispose()
        {
            int i ;
            int stop;
            // Unlocks every lock that Reset created. An empty or null dataAll skips the loop.
            stop = ( dataAll != null ? dataAll.Length : 0 ) - 1 ;
            i = 0 ;
            if( i <= stop )
            do {
    
                layer.UnlockPixels( ref dataAll[i] ) ;
    
                ++i ;
            } while ( i != stop + 1 );
    
        }

        /// <summary>
        /// Reset enumerator; triggered by GetEnumerator.
        /// </summary>
        public void Reset()
        {
            // Locks are taken again on every Reset and are not released first. Each Reset
            // therefore needs a matching Dispose.
            if( band == 0 ) {
                dataAll[0] = layer.LockPixels( extent, layer.CS, pixelsize, writable ) ;
            }
            else {
                int i ;
                int stop;
                stop = ( dataAll != null ? dataAll.Length : 0 ) - 1 ;
                i = 0 ;
                if( i <= stop )
                do {
                    dataAll[i] = layer.LockPixels( extent, layer.CS, pixelsize, i+1, writable ) ;
                    ++i ;
                } while ( i != stop + 1 );
    
            }
            firsttime = true;
    
            // "#" is a marker meaning "walk the shape itself". It turns on direct point or arc
            // walking and falls back to the "T" relation for other shape types.
            if (de9im == "#") {
                sprepared = true;
                de9im = "T";
            } else {
                sprepared = false;
            }
    
            if ( shape == null ) {
                msTypeOrg = DRAROVEL_ShapeType.Null;
            }
            else {
                msTypeOrg = shape.ShapeType;
                // The shape is copied into the layer's coordinate system so that map-to-raster
                // conversions match.
                ms = shape.CreateCopyCS( layer.CS );
            }
            // Direct walking applies only to points, multipoints and arcs. Any other shape type
            // needs topology relate testing.
            if((( msTypeOrg != DRAROVEL_ShapeType.Null ) && ( msTypeOrg != DRAROVEL_ShapeType.Point ) && ( msTypeOrg != DRAROVEL_ShapeType.MultiPoint ) && ( msTypeOrg != DRAROVEL_ShapeType.Arc )) ) sprepared = false ;
    
            // Topology is prepared once per Reset and reused for every pixel test.
            if(( ms != null ) && ( !sprepared ) ) {
                topology = new DRAROVEL_Topology();
                topology.RelatePrepare( ms );
            }
    
            spoint = new DRAROVEL_ShapePoint();
            spoint.AddPart();
            spolygon = new DRAROVEL_ShapePolygon();
    
            // -1 marks "no current pixel". The first MoveNext sets the real start.
            col = -1;
            row = -1;
        }

        /// <summary>
        /// Moves enumerator to next item in collection and verify conditions
        /// defined in constructor.
        /// </summary>
        /// <returns>
        /// True if next element is available, False if no more elements.
        /// </returns>
        public bool MoveNext()
        {
            bool fit;
            bool found;

            DRAROVEL_Point pt;
            System.Drawing.Point pn;
            DRAROVEL_Extent ex;
            double mdim;
            bool firstreturn;

            pt = new DRAROVEL_Point();
            pn = new System.Drawing.Point();
            ex = new DRAROVEL_Extent();
            // The arc step is the smaller pixel dimension, so that consecutive samples do not skip
            // pixels. Example: 10 by 20 pixels gives a step of 10.
            mdim = Math.Min( dataAll[0].PixelSize.X, dataAll[0].PixelSize.Y );

            fit = false ;
            firstreturn = true;

            while ( true ) {
                // Writes back the previous pixel's edited colour and value before moving on. This
                // is skipped on the first call and after a rejected candidate (fit), so the pixel
                // currently held is written only once.
                if( ( !firsttime ) && writable && ( !fit ) ) {
                    if( dataAll[0].Bitmap != null )
                        dataAll[0].Bitmap[ dataAll[0].BitmapPos( col, row ) ] = (int)( pixelitem.Color.ARGB ) ;

                    if( dataAll[0].Grid != null )
                        dataAll[0].Grid[ row ][ col ] = pixelitem.Value;
                }

                // -1 means no distance along a line. Only arc walking sets FMValue.
                pixelitem.distance = -1 ;
                if( sprepared ) {
                    if(( msTypeOrg == DRAROVEL_ShapeType.Point ) || ( msTypeOrg == DRAROVEL_ShapeType.MultiPoint ) ) {
                        if( firsttime ) {
                            firsttime = false ;
                            loop_points = 0 ;
                        }
                        else
                            ++loop_points ;
    
                        // The loop is bounded by the part size of the original shape, while points
                        // are read from the reprojected copy, which has the same point count.
                        if( loop_points < shape.GetPartSize( 0 ) ) {
                            pt = ms.GetPoint( loop_points, 0 ) ;
                            if( !__Global.GisIsPointInsideExtent( pt, dataAll[0].Extent ) ) {
                                fit = true ;
                                continue;
                            }
                            if( ! firstreturn ) {
                                // pn still holds the previous point's raster position here; the
                                // current one is computed below.
                                if( ( pn.X<dataAll[0].Bounds.Left ) || ( pn.X>dataAll[0].Bounds.Right ) || ( pn.Y<dataAll[0].Bounds.Top ) || ( pn.Y>dataAll[0].Bounds.Bottom ) ) {
                                    fit = true ;
                                    continue;
                                }
                            }
                        
                            pn = dataAll[0].MapToRaster( pt, layer.CS ) ;
                            // Snaps the point to its pixel centre. Example: pixel 10, XMin 0, pn.X
                            // 3 gives X = 35. Y counts downward from YMax.
                            pt.X = dataAll[0].PixelSize.X * pn.X + dataAll[0].PixelSize.X / 2 +
                                    dataAll[0].extent.XMin ;
                            pt.Y = dataAll[0].extent.YMax -
                                   (dataAll[0].PixelSize.Y * pn.Y + dataAll[0].PixelSize.Y / 2) ;
                    
                            col = pn.X;
                            row = pn.Y;
                    
                            found = true ;
                        }
                        else
                            found = false ;
                        break ;
                    }
                    else
                    if( msTypeOrg == DRAROVEL_ShapeType.Arc ) {
                        if( firsttime ) {
                            firsttime = false ;
                            distance = 0 ;
                            length   = ms.Length() ;
                        }
                        else
                            distance += mdim ;
                        
                        // Allows one extra step past the length so that the segment ending at the
                        // end point is also sampled.
                        if( distance < ( length + mdim ) ) {
                            pt = ((DRAROVEL_ShapeArc)ms).GetPointOnLine( distance, 0, -1, false);
                            if( !__Global.GisIsPointInsideExtent( pt, dataAll[0].Extent ) ) {
                                fit = true ; continue;
                            }
                
                            pn = dataAll[0].MapToRaster( pt, null );
                            // A point exactly on the right or bottom edge maps one past the
                            // bounds, so it is pulled back into the last pixel.
                            if( pn.X == ( dataAll[0].Bounds.Right + 1 ) )
                                pn.X = dataAll[0].Bounds.Right;
                            if( pn.Y == ( dataAll[0].Bounds.Bottom + 1 ) )
                                pn.Y = dataAll[0].Bounds.Bottom;
                            // Consecutive samples that fall in the same pixel are skipped, so each
                            // pixel is yielded once per run.
                            if( ( pn.X == col ) && ( pn.Y == row ) ) {
                                fit = true ; continue;
                            }
                            if( ( pn.X<dataAll[0].Bounds.Left ) || ( pn.X>dataAll[0].Bounds.Right ) || ( pn.Y<dataAll[0].Bounds.Top ) || ( pn.Y>dataAll[0].Bounds.Bottom ) ) {
                                fit = true ; continue;
                            }
                
                            pt.X = dataAll[0].PixelSize.X * pn.X + dataAll[0].PixelSize.X / 2 +
                                dataAll[0].extent.XMin ;
                            pt.Y = dataAll[0].extent.YMax -
                                (dataAll[0].PixelSize.Y * pn.Y + dataAll[0].PixelSize.Y / 2) ;
                
                            col = pn.X ;
                            row = pn.Y ;
                            pixelitem.distance = distance;
                
                            found = true ;
                        }
                        else
                            found = false ;
                        break;
                    }
                    else {
                        // Other shape types drop out of sprepared handling and continue into the
                        // grid walk.
                        firstreturn = false ;
                        continue ;
                    }
                }
    
                if( firsttime ) {
                    firsttime = false ;
                    // Starts one column before the left edge, so the increment below lands on the
                    // first pixel.
                    col = dataAll[0].Bounds.Left - 1 ;
                    row = dataAll[0].Bounds.Top ;
                }
               
                col += 1 ;
                if( col > dataAll[0].Bounds.Right ) {
                    col = dataAll[0].Bounds.Left ;
                    row += 1 ;
                }
    
                // Row-major scan: the column wraps to Left and the row advances until it passes
                // Bottom.
                if( row <= Math.Abs(dataAll[0].Bounds.Bottom ) ) {
                    pixelitem.center = dataAll[0].RasterToMap( LorlaRel.RTL.__Global.Point( col, row ), null ) ;
                    pt = dataAll[0].RasterToMap( LorlaRel.RTL.__Global.Point( col, row ), null ) ;
    
                    if( topology != null ) {
                        if( fatpixel ) {
                            ex = __Global.GisExtent(
                                pt.X - ( dataAll[0].PixelSize.X / 2 ), pt.Y - ( dataAll[0].PixelSize.Y / 2 ),
                                pt.X + dataAll[0].PixelSize.X / 2, pt.Y + dataAll[0].PixelSize.Y / 2
                            );
    
                            // Builds the pixel's closed square footprint for the relate test.
                            spolygon.Reset();
                            spolygon.AddPart();
                            spolygon.AddPoint( __Global.GisPoint( ex.XMin, ex.YMin ) );
                            spolygon.AddPoint( __Global.GisPoint( ex.XMin, ex.YMax ) );
                            spolygon.AddPoint( __Global.GisPoint( ex.XMax, ex.YMax ) );
                            spolygon.AddPoint( __Global.GisPoint( ex.XMax, ex.YMin ) );
                            spolygon.AddPoint( __Global.GisPoint( ex.XMin, ex.YMin ) );
    
                            // Pixels that fail the DE9IM relation are skipped. Setting fit
                            // suppresses writing back to them.
                            if( !topology.Relate( ms, spolygon, de9im ) ) {
                                fit = true ;
                                continue;
                            }
                        }
                        else {
                            // The point is added to the same reusable shape on each test rather
                            // than replacing the previous one.
                            spoint.AddPoint( pixelitem.center ) ;
    
                            if( !topology.Relate( ms, spoint, de9im ) ) {
                                fit = true ; continue;
                            }
                        }
                    } 
                    found = true ;
                    break;
                }
                else {
                    found = false ;
                    break;
                }
            }
                
            if( found ) {
                pixelitem.center = pt ;
                // ex holds the footprint only when topology ran. Otherwise it is the empty extent
                // created at the start of the call.
                if( fatpixel ) {
                    pixelitem.extent = ex ;
                }
                else
                    pixelitem.extent = __Global.GisExtent(
                        pt.X - dataAll[0].PixelSize.X / 2,   pt.Y -dataAll[0].PixelSize.Y / 2,
                        pt.X + dataAll[0].PixelSize.X / 2, pt.Y + dataAll[0].PixelSize.Y / 2
                    );

                // Without a bitmap the colour reads as 0, and without a grid the value reads as
                // the layer's NoDataValue.
                if( dataAll[0].Bitmap != null )
                    pixelitem.Color.ARGB = (uint)dataAll[0].Bitmap[ dataAll[0].BitmapPos( col, row ) ];
                else
                    pixelitem.Color.ARGB = 0 ;

                if( dataAll[0].Grid != null )
                    pixelitem.Value = dataAll[0].Grid[ row ][ col ] ;
                else
                    pixelitem.Value = layer.NoDataValue ;

                int i;
                int stop;
                stop = ( pixelitem.Bands != null ? pixelitem.Bands.Length : 0 ) - 1 ;
                i = 0 ;
                if( i <= stop )
                do {
                   // Band slot i reads from lock i, so Bands and dataAll must have matching
                   // lengths.
                   pixelitem.Bands[i] = dataAll[i].Band[ row ][ col ];
                     ++i ;
                } while ( i != stop + 1 );
            }
    
            return found ;
        }


        /// <summary>
        /// Current element in the collection.
        /// </summary>
        /// <returns>
        /// Current element in the collection
        /// </returns>
        public DRAROVEL_PixelItem GetCurrent()
        {
            DRAROVEL_PixelItem result = pixelitem;
            return result;
        }
    }

    /// <summary>
    /// Implementation of GetEnumerator for DRAROVEL_LayerPixel.
    /// This class supports GetEnumerator with arguments.
    /// </summary>
    public class DRAROVEL_LayerPixelEnumeratorFactory
    {
        internal DRAROVEL_LayerPixel layer;
        internal DRAROVEL_Extent extent       ;
        internal double pixelsize         ;
        internal DRAROVEL_Shape shape         ;
        internal String de9im          ;
        internal int band                 ;
        internal bool writable            ;
        internal bool fatpixel            ;

        /// <summary>
        /// Setups this factory.
        /// </summary>
        /// <param name="_lp">
        /// layer pixel instance
        /// </param>
        /// <param name="_extent">
        /// extent
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size; if 0 then a resolution of first extent is taken
        /// </param>
        /// <param name="_fatpixel">
        /// if true then every pixel with bounding square extent; if false
        /// then every the center of pixel as point
        /// </param>
        /// <param name="_shape">
        /// if not null then pixel will be testeded a specifed DE9IM against
        /// a shape object
        /// </param>
        /// <param name="_de9im">
        /// if not null then will be tested using topology object with
        /// specified DE9IM
        /// </param>
        /// <param name="_writable">
        /// if true then enumerator will allow write methods (with performance penalty)
        /// </param>
        public void SetUp( DRAROVEL_LayerPixel _lp,
                           DRAROVEL_Extent _extent    ,
                           double _pixelsize      ,
                           bool   _fatpixel       ,
                           DRAROVEL_Shape _shape      ,
                           String _de9im          ,
                           bool _writable
                          )
        {
            SetUp( _lp, _extent    , _pixelsize,
                      _fatpixel, _shape, _de9im, 0, _writable ) ;
        }

        /// <summary>
        /// Setups this factory.
        /// </summary>
        /// <param name="_lp">
        /// layer pixel instance
        /// </param>
        /// <param name="_extent">
        /// extent
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size; if 0 then a resolution of first extent is taken
        /// </param>
        /// <param name="_fatpixel">
        /// if true then every pixel with bounding square extent; if false
        /// then every the center of pixel as point
        /// </param>
        /// <param name="_shape">
        /// if not null then pixel will be testeded a specifed DE9IM against
        /// a shape object
        /// </param>
        /// <param name="_de9im">
        /// if not null then will be tested using topology object with
        /// specified DE9IM
        /// </param>
        /// <param name="_band">
        /// 0 - all bands, -1..non-existing band; if above available band count, then
        /// get all existing bands, positive index order starts with 1
        /// </param>
        /// <param name="_writable">
        /// if true then enumerator will allow write methods (with performance penalty)
        /// </param>
        public void SetUp( DRAROVEL_LayerPixel _lp,
                           DRAROVEL_Extent _extent    ,
                           double _pixelsize      ,
                           bool   _fatpixel       ,
                           DRAROVEL_Shape _shape      ,
                           String _de9im          ,
                           int _band,
                           bool _writable
                          )
        {
            DRAROVEL_Extent ext = _lp.FExtent;
            DRAROVEL_Extent extents;
            DRAROVEL_Point pixelPixel;
            // A pixel size equal to zero, compared with tolerance, means the layer's own pixel
            // size is used. Any other value gives square pixels of that size.
            if (__Global.GisIsSameValue( _pixelsize, 0 )) {
                pixelPixel = _lp.FPixelSize;
            } else
                pixelPixel = __Global.GisPoint( _pixelsize, _pixelsize );
            // Snaps the requested extent outward onto the layer's pixel grid, anchored at the
            // layer origin. Minimum edges go through Eqz and maximum edges through BNb, each in
            // whole pixel steps. Example: origin XMin 100, pixel 10, requested XMin 123 and XMax
            // 157. If Eqz rounds down and BNb rounds up, the result is XMin 120 and XMax 160.
            extents = __Global.GisExtent(
                        __Global.Eqz(_extent.XMin - ext.XMin, pixelPixel.X) * pixelPixel.X + ext.XMin,
                        __Global.Eqz(_extent.YMin - ext.YMin, pixelPixel.Y) * pixelPixel.Y + ext.YMin,
                        __Global.BNb(_extent.XMax - ext.XMin, pixelPixel.X) * pixelPixel.X + ext.XMin,
                        __Global.BNb(_extent.YMax - ext.YMin, pixelPixel.Y) * pixelPixel.Y + ext.YMin
                    );

            layer       = _lp;
            this.extent = extents;
            pixelsize   = _pixelsize;
            fatpixel    = _fatpixel;
            shape       = _shape;
            de9im       = _de9im;
            band        = _band;
            writable    = _writable;
        }


      /// <summary>
      /// Returns IEnumeratorLinq object from DRAROVEL_LayerPixelEnumeratorFactory.
      /// </summary>
      /// <returns>
      /// IEnumeratorLinq object.
      /// </returns>
      public DRAROVEL_LayerPixelEnumeratorFactoryLinq ToLinq()
      {
        return new DRAROVEL_LayerPixelEnumeratorFactoryLinq( new DRAROVEL_LayerPixelEnumerator( this, layer,
                                                     extent, pixelsize, fatpixel, shape, de9im, band, writable ) );
      }

      /// <summary>
      /// Get enumerator.
      /// </summary>
      /// <returns>
      /// Enumerator.
      /// </returns>
      public DRAROVEL_LayerPixelEnumerator GetEnumerator()
        {
            // Each call builds a new enumerator, which locks pixels in its constructor through
            // Reset. It must be disposed to unlock them.
            DRAROVEL_LayerPixelEnumerator drarovelLayerPixelEnumerator = new DRAROVEL_LayerPixelEnumerator( this, layer,
                                                     extent, pixelsize, fatpixel, shape, de9im, band, writable );
            
            return drarovelLayerPixelEnumerator;
        }
    }
}
