/*
 * Shape classes that fill their fields from a Cly stream in zKLn, reading values in a fixed order
 * that changes with whether cTz or lcb holds for the reader _rr and a given Vl0 level. Each zKLn
 * that reads follows the same frame: TpDL first, then the type's own fields, then apD6, usually a
 * link read with zpMG or upMW, and finally BpM4 gives the result. A false from TpDL or apD6 makes
 * it return false. Where strings are read, a copy s of _stream is made up front; when cTz(_rr,
 * Vl0.Version6) holds, strings come from that copy while every other value comes from _stream, and
 * the copy is released in a finally block. The annotation subclasses repeat the AnnotationShape
 * body instead of calling it, so a layout change must be made in every copy.
 */
namespace Internal
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    /// Base annotation record. Its constructor values are what a field keeps when a set bit in the
    /// flags byte makes zKLn skip it: Angle 0, Scale 1, Elevation 0, StyleFlags 0, TabStyle
    /// ClB.Default_ and LabelMode tlM.True_.
    /// </summary>
    internal class AnnotationShape :
        oDK
    {
        #region Public

        public double Height;

        public string Text;

        public double Angle;

        public double Scale;

        public double Elevation;

        public string StyleName;

        public int StyleFlags;

        public ClB TabStyle;

        public tlM LabelMode;

        public Ulj NextLink;

        #endregion Public

        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public AnnotationShape()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            // Subclass constructors run after this one and replace JpDn with their own CDD value.
            JpDn = CDD.Annotation;

            Angle = 0;
            Scale = 1;
            Elevation = 0;
            StyleName = "STANDARD";
            StyleFlags = 0;
            TabStyle = ClB.Default_;
            LabelMode = tlM.True_;
        } // AnnotationShape

        #endregion .ctor
        
        #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                // When cTz(_rr, Vl0.Version6) holds, string reads below come from the copy s
                // instead of _stream; TpDL receives both streams.
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if ( !readResult )
                    return false;

                // flags stays 0 unless cTz(_rr, Vl0.Version4) holds, so on the other path every
                // bit test below finds a clear bit and all optional fields are read, including the
                // three trailing IpM1 values.
                byte flags = 0;
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    // Each set bit marks a field as absent from the stream: 1 zpDB.SpjZ, 2 a
                    // separate PpDQ, 4 Elevation, 8 Angle, 16 Scale, 32 StyleFlags, 64 TabStyle,
                    // 128 LabelMode. For example, 24 (8 + 16) leaves Angle at 0 and Scale at 1
                    // from the constructor.
                    flags = _stream.cpMt();
                    if ( (flags & 1 ) == 0 )
                       zpDB.SpjZ =  _stream.gpMr() ;
                }else
                {
                    zpDB.SpjZ =  _stream.XpMR() ;
                }

                zpDB.spjl =  _stream.gpMr();
                zpDB.Jpjk =  _stream.gpMr();
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    if ( ( flags & 2 ) == 0 )
                    {
                        // bpMk receives the matching zpDB member, so zpDB.spjl and zpDB.Jpjk must
                        // already have been read above.
                        PpDQ.spjl = _stream.bpMk( zpDB.spjl ) ;
                        PpDQ.Jpjk = _stream.bpMk( zpDB.Jpjk ) ;
                    }
                    else
                    PpDQ =  zpDB ;
                }
                else
                {
                    PpDQ.spjl = _stream.gpMr();
                    PpDQ.Jpjk = _stream.gpMr();
                }
                
                // PpDQ takes zpDB.SpjZ on every path, since no third member of PpDQ is read from
                // the stream.
                PpDQ.SpjZ = zpDB.SpjZ;
                
                // The same cTz(_rr, Vl0.Version4) result is passed to xpMl and dpMZ, so these two
                // reads follow the same path as the flags byte.
                ypDe = _stream.xpMl(LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4));
                xpDi = _stream.dpMZ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) );

                if ( LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4) )
                {
                    if ( (flags & 4 ) == 0 )
                       Elevation =  _stream.gpMr() ;
                    if ( (flags & 8 ) == 0 )
                       Angle =  _stream.gpMr() ;
                    // Height has no flag bit and is read whenever this branch runs.
                    Height =  _stream.gpMr() ;
                    if ( (flags & 16 ) == 0 )
                       Scale =  _stream.gpMr() ;
                }
                else
                {
                   // Without the flags byte all four values are read with XpMR instead of gpMr, in
                   // the same order: Elevation, Angle, Height, Scale.
                   Elevation = _stream.XpMR();
                   Angle = _stream.XpMR();
                   Height = _stream.XpMR();
                   Scale = _stream.XpMR();
                }

                // Text is the only field read from sourceStream, so it comes from the copy s when
                // cTz(_rr, Vl0.Version6) holds.
                Text = sourceStream.JpME(_rr, false);

                if ( (flags & 32) == 0 )
                   StyleFlags = _stream.IpM1 () ;
                if ( (flags & 64) == 0 )
                   TabStyle = ( ClB ) _stream.IpM1() ;
                if ( (flags & 128) == 0 )
                   LabelMode = ( tlM ) _stream.IpM1() ;

                // apD6 runs after all type-specific fields; a false result ends the read before
                // NextLink.
                readResult = apD6( _rr, _stream );
                if (!readResult)
                    return false;

                NextLink = _stream.zpMG();
                
                return _stream.BpM4();
            }
            finally
            {
                // The copy s is released here on every exit, including the early false returns and
                // any exception.
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides
    }

    /// <summary>
    /// Adds Caption, CaptionStyle and CaptionFlags after the AnnotationShape fields. zKLn repeats
    /// the base body instead of calling base.zKLn, so both copies must change together.
    /// </summary>
    internal class LineAnnotation :
        AnnotationShape
    {
        #region Public

        public string Caption;

        public ushort CaptionStyle;

        public byte CaptionFlags;

        #endregion Public

        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public LineAnnotation(

        ) :
            base(
         )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Line;
        } // LineAnnotation

        #endregion .ctor
        
        #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                // The sequence matches AnnotationShape.zKLn up to LabelMode; only the fields after
                // that differ.
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if (!readResult)
                    return false;

                byte flags = 0;
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    flags = _stream.cpMt();
                    if ( (flags & 1 ) == 0 )
                       zpDB.SpjZ =  _stream.gpMr() ;
                }else
                {
                    zpDB.SpjZ =  _stream.XpMR() ;
                }

                zpDB.spjl =  _stream.gpMr();
                zpDB.Jpjk =  _stream.gpMr();
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    if ( ( flags & 2 ) == 0 )
                    {
                        PpDQ.spjl = _stream.bpMk( zpDB.spjl ) ;
                        PpDQ.Jpjk = _stream.bpMk( zpDB.Jpjk ) ;
                    }
                    else
                    PpDQ =  zpDB ;
                }
                else
                {
                    PpDQ.spjl = _stream.gpMr();
                    PpDQ.Jpjk = _stream.gpMr();
                }
                
                PpDQ.SpjZ = zpDB.SpjZ;

                ypDe = _stream.xpMl(LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4));
                xpDi = _stream.dpMZ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) );

                if ( LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4) )
                {
                    if ( (flags & 4 ) == 0 )
                       Elevation =  _stream.gpMr() ;
                    if ( (flags & 8 ) == 0 )
                       Angle =  _stream.gpMr() ;
                    Height =  _stream.gpMr() ;
                    if ( (flags & 16 ) == 0 )
                       Scale =  _stream.gpMr() ;
                }
                else
                {
                   Elevation = _stream.XpMR();
                   Angle = _stream.XpMR();
                   Height = _stream.XpMR();
                   Scale = _stream.XpMR();
                }

                Text = sourceStream.JpME(_rr, false);

                if ( (flags & 32) == 0 )
                   StyleFlags = _stream.IpM1 () ;
                if ( (flags & 64) == 0 )
                   TabStyle = ( ClB ) _stream.IpM1() ;
                if ( (flags & 128) == 0 )
                   LabelMode = ( tlM ) _stream.IpM1() ;
                
                // Additional fields

                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version7))
                  _stream.cpMt() ;

                // When cTz(_rr, Vl0.Version7) holds, the byte read just above sits between
                // LabelMode and Caption; Caption comes from sourceStream like Text.
                Caption = sourceStream.JpME( _rr, false ) ;
                CaptionStyle = _stream.IpM1() ;
                CaptionFlags = _stream.cpMt() ;
                // Here the Version6 byte follows CaptionFlags, while the Version7 byte came before
                // Caption; TextAnnotation places both after its font fields.
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6))
                    _stream.dpMq() ;

                readResult = apD6( _rr, _stream );
                if (!readResult)
                    return false;

                NextLink = _stream.zpMG();
                
                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides
    }
    
    /// <summary>
    /// Adds font data and a second string after the AnnotationShape fields, using its own copy of
    /// the base reading body.
    /// </summary>
    internal class TextAnnotation :
        AnnotationShape
    {
        #region Public

        public string FontName;

        public ushort FontStyle;

        public byte FontFlags;

        public string ExtraText;

        public string OriginalText;

        #endregion Public

        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public TextAnnotation(

        ) :
            base(
         )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Text;
        } // TextAnnotation

        #endregion .ctor
        
        #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if ( !readResult )
                    return false;

                byte flags = 0;
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    flags = _stream.cpMt();
                    if ( (flags & 1 ) == 0 )
                       zpDB.SpjZ =  _stream.gpMr() ;
                }else
                {
                    zpDB.SpjZ =  _stream.XpMR() ;
                }
                
                zpDB.spjl =  _stream.gpMr();
                zpDB.Jpjk =  _stream.gpMr();
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    if ( ( flags & 2 ) == 0 )
                    {
                        PpDQ.spjl = _stream.bpMk( zpDB.spjl ) ;
                        PpDQ.Jpjk = _stream.bpMk( zpDB.Jpjk ) ;
                    }
                    else
                    PpDQ =  zpDB ;
                }
                else
                {
                    PpDQ.spjl = _stream.gpMr();
                    PpDQ.Jpjk = _stream.gpMr();
                }
                
                PpDQ.SpjZ = zpDB.SpjZ;
                
                ypDe = _stream.xpMl(LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4));
                xpDi = _stream.dpMZ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) );

                if ( LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4) )
                {
                    if ( (flags & 4 ) == 0 )
                       Elevation =  _stream.gpMr() ;
                    if ( (flags & 8 ) == 0 )
                       Angle =  _stream.gpMr() ;
                    Height =  _stream.gpMr() ;
                    if ( (flags & 16 ) == 0 )
                       Scale =  _stream.gpMr() ;
                }
                else
                {
                   Elevation = _stream.XpMR();
                   Angle = _stream.XpMR();
                   Height = _stream.XpMR();
                   Scale = _stream.XpMR();
                }


                Text = sourceStream.JpME(_rr, false);
                // OriginalText holds the string as read, so a later assignment to Text leaves it
                // unchanged.
                OriginalText = Text;

                if ( (flags & 32) == 0 )
                   StyleFlags = _stream.IpM1 () ;
                if ( (flags & 64) == 0 )
                   TabStyle = ( ClB ) _stream.IpM1() ;
                if ( (flags & 128) == 0 )
                   LabelMode = ( tlM ) _stream.IpM1() ;
                
                // Additional fields
                FontName = sourceStream.JpME( _rr, false ) ;
                // FontName, read just above, comes from sourceStream; FontStyle and FontFlags come
                // from _stream.
                FontStyle = _stream.IpM1() ;
                FontFlags = _stream.cpMt() ;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6))
                    _stream.dpMq() ;

                // In this type both optional bytes sit between FontFlags and ExtraText, with the
                // Version6 byte first.
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version7))
                  _stream.cpMt() ;

                // ExtraText is the second string this override reads from sourceStream.
                ExtraText = sourceStream.JpME( _rr, false ) ;
                
                readResult = apD6( _rr, _stream );
                if (!readResult)
                    return false;

                NextLink = _stream.zpMG();
                
                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides
    }

    /// <summary>
    /// Uses a layout unrelated to the flags byte: three UpMP values, a derived Angle, then doubles,
    /// integers and Text, with optional trailing blocks.
    /// </summary>
    internal class VectorAnnotation :
        AnnotationShape
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public VectorAnnotation(

        ) :
            base(
         )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Vector;
            // StyleFlags starts at 1, but zKLn overwrites it whenever TpDL succeeds.
            StyleFlags = 1;
        } // VectorAnnotation

        #endregion .ctor

        #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if (!readResult)
                    return false;


                // zpDB, ypDe and PpDQ are read in this fixed order; PpDQ then drives Angle.
                zpDB = _stream.UpMP();
                ypDe = _stream.UpMP();
                PpDQ = _stream.UpMP();
                // If PpDQ.spjl is exactly 0, the block is skipped and Angle keeps its current
                // value, 0 from the constructor. When |spjl| < 1e-6, Angle is π/2 if Jpjk > 0 and
                // 3π/2 otherwise. Otherwise Math.Atan(Jpjk / spjl) returns a value in (-π/2, π/2):
                // spjl = -1, Jpjk = 1 gives -π/4, the same as spjl = 1, Jpjk = -1.
                if ( PpDQ.spjl != 0 )
                {
                   if ( Math.Abs( PpDQ.spjl ) < 1e-6 )
                   {
                      if ( PpDQ.Jpjk > 0 )
                         Angle = Math.PI / 2 ;
                      else
                         Angle = 2 * Math.PI - ( Math.PI / 2 ) ;
                   }
                   else
                      Angle = Math.Atan( ( PpDQ.Jpjk ) / ( PpDQ.spjl ) ) ;
                }

                Scale = _stream.XpMR();

                // When cTz(_rr, Vl0.Version6) holds, one extra double sits between Scale and
                // Height.
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6))
                   _stream.XpMR() ;

                Height = _stream.XpMR() ;
                
                StyleFlags = _stream.IpM1() ;

                short _style = (short)_stream.IpM1() ;

                double dp1, dp2;
                dp1 = _stream.XpMR();
                dp2 = _stream.XpMR();

                // Text comes from sourceStream, after the two doubles, like the strings of the
                // other annotation types.
                Text = sourceStream.JpME(_rr, false);

                // Under cTz(_rr, Vl0.Version4) the position moves past three values that are not
                // assigned to fields.
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) )
                {
                    _stream.IpM1();
                    _stream.XpMR();
                    _stream.dpMq();
                }

                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version5 ) )
                {
                    // xnlen decides the optional block: only a value of exactly 1 triggers three
                    // more reads (qpMO, ppMh with _rr, qpMO); 0, 2 or a negative value reads
                    // nothing more.
                    int xnlen = _stream.qpMO();
                    if (xnlen == 1)
                    {
                       _stream.qpMO();
                       _stream.ppMh(_rr);
                       _stream.qpMO();
                    }
                }

                readResult = apD6( _rr, _stream );
                if (!readResult)
                    return false;

                NextLink = _stream.zpMG();

                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides
    }    
    
    /// <summary>
    /// Its zKLn reads nothing and returns true. The stream is read only through ReadAttributes,
    /// whose layout depends on GpDk.
    /// </summary>
    internal class ElementAttributes :
        zDr
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public ElementAttributes()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Attribute;
            Angle = 0;
            Oblique = 0;
            Tracking = 0;
            MajorKind = 0;
            MinorKind = 0;
            MajorCount = 0;
            MinorCount = 0;
            Justification = 0;
            Reserved = 0;
        } // ElementAttributes

        /// <summary>
        ///   Constructor with a point and tracking.
        /// </summary>
        public
    ElementAttributes(
      double _x, double _y, double _z, double _tracking
    )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Attribute;
            Angle = 0;
            Oblique = 0;
            Tracking = 0;
            MajorKind = 0;
            MinorKind = 0;
            MajorCount = 0;
            MinorCount = 0;
            Justification = 0;
            Reserved = 0;
            // The point and tracking are applied after the defaults, so _tracking replaces the 0
            // set just above.
            zpDB.spjl = _x;
            zpDB.Jpjk = _y;
            zpDB.SpjZ = _z;
            Tracking = _tracking;
        } // ElementAttributes

        #endregion .ctor

        #region Public

        public double Angle;

        public double Oblique;

        public double Tracking;

        public int Justification;

        /// <summary>
        /// Neither constructor sets LineSpacing, so it stays 0 until ReadAttributes reads it for
        /// GpDk 10.
        /// </summary>
        public double LineSpacing;

        public int MajorKind;

        public int MinorKind;

        public int MajorCount;

        public int MinorCount;

        public int Reserved;

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
               // Returns true without touching _stream; the fields are filled only by
               // ReadAttributes.
               return true ;
        } // zKLn

        /// <summary>
        /// Reads the TpDL header with null in place of a string stream, then fields chosen by GpDk:
        /// 10 reads justification, point, angles, tracking and LineSpacing; 11 to 13 read
        /// justification and point; 14 reads four counts; any other value reads nothing extra. apD6
        /// and BpM4 follow in every case.
        /// </summary>
        internal bool ReadAttributes(
          Vl0 _rr,
          Cly _stream,
          uint _box = 0,
          double _height = 0
        )
        {
            bool readResult = TpDL(
            _rr, _stream, null, _box
            );
            if (!readResult) return readResult;

            if (GpDk == 10)
            {
                Justification = _stream.cpMt();

                zpDB = _stream.UpMP();
                // The z read by UpMP is replaced by _height, so these two lines must stay in this
                // order; with the default _height of 0 the z becomes 0.
                zpDB.SpjZ = _height;

                Angle = _stream.XpMR();

                // A negative Angle means no separate Oblique value follows: both take the absolute
                // value and one fewer double is read. For example, -0.2 gives Angle 0.2 and
                // Oblique 0.2, while 0.3 keeps Angle at 0.3 and reads Oblique next.
                if (Angle < 0)
                {
                    Oblique = Math.Abs(Angle);
                    Angle = Math.Abs(Angle);
                }
                else
                    Oblique = _stream.XpMR() ;

                Tracking = _stream.XpMR() ;

                // When cTz(_rr, Vl0.Version7) holds, one extra qpMO value comes before
                // LineSpacing.
                if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version7 ) )
                    _stream.qpMO() ;
                
                 LineSpacing = _stream.XpMR() ;
                     
            }
            else if ((GpDk == 11) || (GpDk == 12) ||
                (GpDk == 13))
            {
                // For GpDk 11, 12 and 13 zpDB keeps the z from the stream, since _height is
                // applied only in the GpDk 10 branch.
                Justification = _stream.cpMt();
                zpDB = _stream.UpMP();
            }
            else if (GpDk == 14)
            {
               // For GpDk 14 the four integers are read in the order MajorKind, MinorKind,
               // MajorCount, MinorCount.
               MajorKind = _stream.IpM1() ;
               MinorKind = _stream.IpM1() ;
               MajorCount = _stream.IpM1() ;
               MinorCount = _stream.IpM1() ;
            }

            readResult = apD6( _rr, _stream );
            if (!readResult)
                return false;

            return _stream.BpM4();
        } // ReadAttributes
    
        #endregion Public

    } // ElementAttributes

    /// <summary>
    /// Reads one of four layouts selected by GpDk (15, 16, 29, 30), then an optional count, apD6,
    /// then either two references or a list of control points, and last NextLink through upMW with
    /// spD4.
    /// </summary>
    internal class SymbolShape :
        zDr
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public SymbolShape () 
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Symbol;
            Width = 0;
            Height = 0;
            zpDB.spjl = 0;
            zpDB.Jpjk = 0;

            SymbolFlags = 0;
            StartIndex = 0;
            EndIndex = 0;
            Reserved = 0;
            Color = 0;
            MarkerKind = 0;

            ControlPoints = new LorlaRel.RTL.TList<ulong>() ;
            Attributes = new LorlaRel.RTL.TList<ElementAttributes>() ;
        } // SymbolShape

        #endregion .ctor

        #region Public

        public int SymbolFlags;

        public double Width;

        public double Height;

        public int StartIndex;

        public int EndIndex;

        public int Reserved;

        public int Color;

        public int MarkerKind;

        /// <summary>
        /// FillPattern, FillColor, LineStyle and LineColor are not set in the constructor and stay
        /// 0 unless GpDk is 30.
        /// </summary>
        public int FillPattern;

        public int FillColor;

        public int LineStyle;

        public int LineColor;

        public LorlaRel.RTL.TList<ElementAttributes> Attributes;

        /// <summary>
        /// The constructor creates ControlPoints and Attributes empty; zKLn only appends to
        /// ControlPoints and never adds to Attributes.
        /// </summary>
        internal LorlaRel.RTL.TList<ulong>  ControlPoints;

        /// <summary>
        /// StartReference and EndReference are set only when lcb(_rr, Vl0.Version6) holds;
        /// ControlPoints is filled only on the other path.
        /// </summary>
        internal ulong StartReference;

        internal ulong EndReference;

        internal Ulj NextLink;

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            Ulj  value;
            byte flags;
            int nc;

            bool readResult = TpDL(
            _rr, _stream, null, _box
            );
            if (!readResult) return readResult;

            nc = 0 ;
            if ( GpDk == 15 ) {
                SymbolFlags = _stream.IpM1 () ;
                MarkerKind = _stream.IpM1() ;
                Width = _stream.XpMR();
                Height = _stream.XpMR();
                xpDi = _stream.dpMZ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) );

                // Only the third Hl1 argument comes from the stream; the first two are 0, so the x
                // and y set in the constructor are replaced by zeros.
                zpDB = new Hl1( 0, 0, _stream.XpMR());
                ypDe = _stream.xpMl( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version4 ) );
            }
            else if ( GpDk == 16 ) {
                // In the first flags byte, bit 1 gives MarkerKind 5; otherwise bit 2 gives 6;
                // otherwise MarkerKind keeps its earlier value.
                flags = _stream.cpMt () ;
                if ( ( flags & 1 ) != 0 )
                    MarkerKind = 5 ;
                else if ( ( flags & 2 ) != 0 )
                    MarkerKind = 6 ;
                // Only when both bits are set does MarkerKind become 8; a single bit keeps the 5
                // or 6 chosen just above.
                if ( ( flags & 3 ) == 3 ) {
                    MarkerKind = 8 ;
                    SymbolFlags |= 4 ;
                }

                // The second byte contributes only bit 1 to SymbolFlags, and bit 8 is always
                // added. Starting from 0, bytes 3 and 1 give MarkerKind 8 and SymbolFlags 4 | 1 |
                // 8 = 13; bytes 2 and 0 give MarkerKind 6 and SymbolFlags 8.
                flags = _stream.cpMt () ;
                if ( ( flags & 1 ) != 0 )
                    SymbolFlags |= 1 ;

                SymbolFlags |= 8 ;

            }
            else if ( GpDk == 29 ) {
                // GpDk 29 sets SymbolFlags to 64 outright instead of combining bits, then reads
                // the two indices.
                SymbolFlags = 64;

                StartIndex = _stream.IpM1 () ;
                EndIndex = _stream.IpM1 () ;
            }
            else if ( GpDk == 30 ) {
                SymbolFlags = _stream.IpM1 () ;
                MarkerKind = _stream.IpM1 () ;
                FillPattern = _stream.IpM1 () ;
                FillColor = _stream.IpM1 () ;
                LineStyle = _stream.IpM1 () ;
                LineColor = _stream.IpM1 () ;
            }
            // nc stays 0 unless cTz(_rr, Vl0.Version5) holds, in which case the control point loop
            // below reads nothing.
            if ( LorlaRel.RENNORIX.__Global.cTz( _rr, Vl0.Version5 ) )
                nc = _stream.qpMO() ;

            readResult = apD6( _rr, _stream );
            if (!readResult)
                return false;

            // When lcb(_rr, Vl0.Version6) holds, exactly two upMW reads fill the references and nc
            // is ignored. Otherwise nc upMW reads follow, each appended to ControlPoints without
            // clearing it first; an nc of 0 or less reads none.
            if (LorlaRel.RENNORIX.__Global.lcb(_rr, Vl0.Version6)) {
                value = _stream.upMW (spD4) ;
                StartReference = value.Cpja ;

                value = _stream.upMW (spD4) ;
                EndReference = value.Cpja ;
            }
            else {
                if ( nc > 0 ) {
                    for ( int i = 0; i <= nc - 1; i++ ) {
                        value = _stream.upMW (spD4) ;
                        ControlPoints.Add(value.Cpja) ;
                    }
                }
            }

            // NextLink is always the last upMW read, after the references or control points.
            NextLink = _stream.upMW (spD4) ;

            return _stream.BpM4();
        } // zKLn

        #endregion Public
    } // SymbolShape

    /// <summary>
    /// Holds arc geometry with defaults only and reads nothing itself. The three tolerances start
    /// at 1e-07 and the four lists start empty; SegmentCount is left at the language default of 0.
    /// </summary>
    internal class ArcShape :
        tDb
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public ArcShape()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Arc;
            SectionCount = 0 ;
            SecantCount = 0;
            Direction = 0;
            Mode = 0;
            StartTolerance = 1e-07;
            EndTolerance = 1e-07;
            Tolerance = 1e-07;
            Angles = new LorlaRel.RTL.TList<double>();
            Vertices = new LorlaRel.RTL.TList<Hl1>() ;
            Secants = new LorlaRel.RTL.TList<Hl1>() ;
            Distances = new LorlaRel.RTL.TList<double>() ;
        } // ArcShape

        #endregion .ctor

        #region Public

        public Hl1 Center;

        public Hl1 StartPoint;

        public Hl1 EndPoint;

        public int SectionCount;

        public int SegmentCount;

        public int SecantCount;

        public int Direction;

        public int Mode;

        public double StartTolerance;

        public double EndTolerance;

        public double Tolerance;

        public LorlaRel.RTL.TList<double>  Angles;

        public LorlaRel.RTL.TList<double>  Distances;

        public LorlaRel.RTL.TList<Hl1>  Vertices;

        public LorlaRel.RTL.TList<Hl1>  Secants;

        internal Hl1 FirstVertex;

        internal Hl1 LastVertex;

        #endregion Public

    } // ArcShape
    
    internal class ElementLayer
    {
       public ElementLayer(int _i) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            Id = _i ;
            ElementCount = 0;
            Elements = new LorlaRel.RTL.TList<tDb>() ;
        } // ElementLayer

        /// <summary>
        /// ElementCount does not track Elements automatically; it changes only when this copies
        /// Elements.Count, so call it after adding or removing elements.
        /// </summary>
        public void UpdateCount ()
        {
            ElementCount = Elements.Count;
        } // UpdateCount

        public int Id;

        public int ElementCount;

        public LorlaRel.RTL.TList<tDb> Elements;
    } // ElementLayer

    /// <summary>
    /// RowCount and ColumnCount start at 1, the other numbers at 0, Layers empty and Name null; no
    /// reading code is defined here.
    /// </summary>
    internal class GroupShape :
        zDr
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public GroupShape () 
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Group;
            Angle = 0;
            Spacing = 0;
            zpDB.spjl = 0;
            zpDB.Jpjk = 0;
            zpDB.SpjZ = 0;

            Mode = 0;
            Kind = 0;
            Options = 0;
            RowCount = 1;
            ColumnCount = 1;
            ActiveLayer = 0;
            MaxLayerCount = 0;
            Layers = new LorlaRel.RTL.TList<ElementLayer>() ;

        } // GroupShape

        #endregion .ctor

        #region Public

        public string Name ;

        public int RowCount;

        public int Options;

        public int Kind;

        public int ColumnCount;

        public int MaxLayerCount;

        public int Mode;

        public double Angle;

        public double Spacing;

        public int ActiveLayer ;

        public LorlaRel.RTL.TList<ElementLayer> Layers;

        private bool isLoaded;

        /// <summary>
        /// Appends _layer to Layers without a duplicate check and without changing MaxLayerCount or
        /// ActiveLayer.
        /// </summary>
        public void AddLayer (
          ElementLayer _layer    // layer to add
        ) 
        {
            Layers.Add(_layer);
        } // AddLayer

        #endregion Public

    } // GroupShape
    
    /// <summary>
    /// Reads one string and an optional Version6 byte between TpDL and apD6.
    /// </summary>
    internal class ReferenceShape :
        zDr
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public ReferenceShape() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Reference;

            IpDM = new string('0', 1) ;
            ReferenceIndex = 0;

            // Reference keeps the default "*0" when KeepReference is set, because the string read
            // below is then dropped.
            Reference = "*0";
            KeepReference = false ;
        } // ReferenceShape

        #endregion .ctor

        #region Public

         #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
           // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if (!readResult)
                {
                   return false;
                }

                // With KeepReference set, the string is still read but dropped, so the stream
                // stays aligned either way.
                if (!KeepReference)
                {
                   Reference = sourceStream.JpME( _rr, false ) ;
                }
                else
                   sourceStream.JpME( _rr, false ) ;

                // When cTz(_rr, Vl0.Version6) holds, one byte follows the string, read from
                // _stream rather than sourceStream.
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6))
                    _stream.dpMq() ;

                readResult = apD6( _rr, _stream );
                if (!readResult)
                {
                    return false;
                }
                
                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn
        
        #endregion Overrides
        
        public int ReferenceIndex;

        public string Reference;

        internal bool KeepReference;

        #endregion Public

    } // ReferenceShape

    /// <summary>
    /// A text layout record; ReadTextAttributes fills the shared text fields, and subclasses call
    /// it from their zKLn between TpDL and their own fields.
    /// </summary>
    internal class LayerTextShape :
        tDb
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public LayerTextShape() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.LayerText;

            TextFlags = 0;

            // VerticalJustify 1, LineSpacing 1 and HorizontalJustify 5 remain unless
            // ReadTextAttributes reads them under cTz(_rr, Vl0.Version4).
            VerticalJustify = 1;
            LineSpacing = 1;

            MarkerSize = 0;
            Rotation = 0;
            Angle = 0;
            HorizontalJustify  = 5;
            Angle = 0;
            StyleName = "STANDARD";

            // Scale's members start at 0, 0 and 1 and Offset's at zero; ReadTextAttributes
            // replaces Scale entirely but only the first two members of Offset.
            Scale.SpjZ = 1;
            Anchor.SpjZ = 0;
            Scale.spjl = 0;
            Scale.Jpjk = 0;
            Size.SpjZ = 0;
            Offset.spjl = 0;
            Offset.Jpjk = 0;
            Offset.SpjZ = 0;
        } // LayerTextShape

        #endregion .ctor

        #region Public

        internal string FontName;

        internal Hl1 Anchor;

        internal Hl1 Size;

        internal string Text;

        internal string StyleName;

        internal int HorizontalJustify;

        internal int VerticalJustify;

        internal double LineSpacing;

        internal double Angle;

        internal Hl1 Scale;

        internal double Oblique;

        internal Hl1 Offset;

        internal Hl1 BoxMin;

        internal Hl1 BoxMax;

        internal double MarkerSize;

        internal double Rotation;

        internal Hl1 Start;

        internal Hl1 End;

        internal double Spacing;

        internal Ulj NextLink;

        internal Ulj ExtraLink;

        public int TextFlags;

        #endregion Public
         
        #region Internal

        /// <summary>
        ///   Load the layer text attributes from a stream.
        /// </summary>
        internal virtual bool ReadTextAttributes(
         Vl0 _rr, Cly _stream, Cly s)
        {
            // Only Text comes from s, which callers pass as their sourceStream; all else comes
            // from _stream. A leading byte is skipped when cTz(_rr, Vl0.Version7) holds.
            if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version7))
               _stream.cpMt () ;

            Scale = _stream.xpMl(LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4));
                
            // additional properties
            if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4))
            {
                // Under cTz(_rr, Vl0.Version4), five bytes are passed over before Size.
                _stream.dpMq();
                _stream.dpMq();
                _stream.dpMq();
                _stream.dpMq();
                _stream.dpMq();
            }

            Size.spjl = _stream.gpMr();
            Size.Jpjk = _stream.gpMr();
            Size.SpjZ = _stream.XpMR();
            
            // TextFlags is rebuilt from the raw byte. If bit 1 is set, 128 is cleared, otherwise
            // 128 is set. If bit 2 is set, 32 is set, otherwise 32 is cleared. Examples: 3 gives
            // 32, 0 gives 128, 72 gives 200.
            TextFlags = _stream.cpMt () ;
            if ((TextFlags & 1) != 0)
                TextFlags &= 127;
            else
                TextFlags |= 128;

            if ((TextFlags & 2) != 0)
                TextFlags |= 32;
            else
                TextFlags &= 223;

            // The mask 248 clears bits 1, 2 and 4, so no input bit below 8 survives; ExtendedText
            // may set bit 1 again afterwards.
            TextFlags &= 248;

            Text = s.JpME(_rr, false);
            Angle = _stream.XpMR();
            Oblique = _stream.XpMR();

            Hl1 PPvQ = _stream.UpMP();
            double rotm = _stream.XpMR();

            // Both justifications, LineSpacing and a further double are read only under cTz(_rr,
            // Vl0.Version4), plus three bytes under Version6; otherwise the constructor defaults
            // stay.
            if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4))
            {

                HorizontalJustify = _stream.IpM1();
                VerticalJustify = _stream.IpM1();

                LineSpacing = _stream.XpMR();
                double spacing = _stream.XpMR();

                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6))
                {
                   byte col = _stream.dpMq();
                   byte bkcol = _stream.dpMq();
                   byte bkt = _stream.dpMq();
                }
            }

            // Offset's third member is not read here and stays at the constructor's 0; BpM4 then
            // gives the result to the caller.
            Offset.spjl = _stream.gpMr();
            Offset.Jpjk = _stream.gpMr();
            return _stream.BpM4();
        } // ReadTextAttributes

       #endregion Internal
    } // LayerTextShape

    /// <summary>
    /// Reads TpDL, the shared text attributes, then the box corners, Anchor and Rotation, an
    /// optional MarkerSize, and two links.
    /// </summary>
    internal class ExtendedText :
        LayerTextShape
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public ExtendedText () 
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.Extended;
        } // ExtendedText

        #endregion .ctor

        #region Overrides
        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if (!readResult)
                    return false;

                // Passed sourceStream, so Text follows the same copy rule as the other strings.
                readResult = base.ReadTextAttributes( _rr, _stream, sourceStream );
                if (!readResult)
                   return readResult ;
               
                BoxMin = _stream.UpMP();
                BoxMax = _stream.UpMP();
                
                Anchor = _stream.UpMP();
                Rotation = _stream.XpMR();

                // GpDk 21 carries MarkerSize. Any other GpDk value reads no double and instead
                // sets bit 1 of TextFlags, which ReadTextAttributes had cleared.
                if (GpDk == 21)
                    MarkerSize = _stream.XpMR () ;
                else
                    TextFlags |= 1 ;
                
                // NextLink and ExtraLink are read before the apD6 result is checked, so both are
                // consumed even when false is returned.
                readResult = apD6( _rr, _stream );
                NextLink = _stream.zpMG();
                ExtraLink = _stream.zpMG();

                if (!readResult)
                    return false;
                
                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides

    } // ExtendedText

    /// <summary>
    /// Differs from ExtendedText only in its JpDn value; reading is inherited unchanged.
    /// </summary>
    internal class CadExtendedText :
        ExtendedText
    {
        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public CadExtendedText () {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            JpDn = CDD.CadTextExt;
        } // CadExtendedText

        #endregion .ctor

    } // CadExtendedText
}
