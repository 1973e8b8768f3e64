/*
 * Vector layer base for MapInfo export that turns a DRAROVEL_Shape into an Internal.hEY-based map
 * object carrying the shape and its styling. ShapeToMapObject first picks the concrete class from
 * the shape type and the ExportLabelAsPoint metadata flag. It then attaches the shape and applies
 * marker, line or area parameters, using the static helpers to turn brush styles, pen styles and
 * pixel widths into numeric codes. The open, close, extent and index methods are virtual hooks
 * whose base bodies do nothing or return -1. The nested MetaClass singleton reports the type and
 * builds new instances.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


#pragma warning disable 1591

namespace Internal
{
    /// <summary>
    /// Vector encapsulation for Mapinfo Tab/Dat format.
    /// </summary>
    internal partial class MapInfoLayer : LorlaRel.RENNORIX.DRAROVEL_LayerVector
    {
        protected Internal.hEY mapObject ;

        #region Virtual
        /// <summary>
        /// The base version opens nothing and reports -1; derived layers override it.
        /// </summary>
        public virtual int OpenEx( string _fname )
        {
            return -1 ;
        }
        #endregion // Virtual

        #region Protected
        protected internal override void doDestroy(                      // destructor
            )
        {
            base.doDestroy();
        } // doDestroy

        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MapInfoLayer.MetaClass.Instance ;
        }
        #endregion // Protected

        #region Virtual
        /// <summary>
        /// Close, ComputeExtent and UpdateIndex are empty here, so calling them on this class has
        /// no effect and leaves the extent argument unchanged.
        /// </summary>
        public virtual void Close(                                       // finalize access to existing layer
            ) { }

        public virtual void ComputeExtent(                               // get shape extent
                ref LorlaRel.RENNORIX.DRAROVEL_Extent extent                      // extent (ref)
            ) { }

        public virtual void UpdateIndex(                                 // rebuild export index
                Internal.hEY _object                                     // object to be covered
            ) { }
        #endregion // Virtual

        #region Protected
        public Internal.hEY ShapeToMapObject(                            // convert shape to map object
                        LorlaRel.RENNORIX.DRAROVEL_Shape _shape                     // shape to convert
                      )
        {
            // Read once per conversion from GIS metadata, with false passed as the second
            // argument. When the flag is true, labelled points are built as plain point objects
            // and get no label settings.
            bool exportLabelsAsPoint = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean( "DRAROVEL_LayerTAB.ExportLabelAsPoint", false ) ;
            Internal.hEY s ;

            switch ( _shape.ShapeType )
            {
                // Point shapes pick between two classes. With the flag set, or with an empty or
                // null label, they become qEw; only a labelled point with the flag off becomes
                // bEv.
                case DRAROVEL_ShapeType.Point       : if ( exportLabelsAsPoint )
                                                      s = new Internal.qEw   ( ) ;
                                                  else if ( !String.IsNullOrEmpty( _shape.GetLabel() ) )
                                                      s = new Internal.bEv   ( ) ;
                                                  else
                                                      s = new Internal.qEw   ( ) ;
                                                  break ;
                case DRAROVEL_ShapeType.MultiPoint  : s = new Internal.fE0   ( ) ;
                                                  break ;
                case DRAROVEL_ShapeType.Arc         : s = new Internal.LEz   ( ) ;
                                                  break ;
                // MultiPatch falls through to Polygon, so both produce KrV and later share the
                // area styling.
                case DRAROVEL_ShapeType.MultiPatch  :
                case DRAROVEL_ShapeType.Polygon     : s = new Internal.KrV   ( ) ;
                                                  break ;
                // Complex, Null, Unknown and any unlisted shape type get a plain hEY. The styling
                // switch below has no case for them, so they carry only the attached shape.
                case DRAROVEL_ShapeType.Complex     :
                case DRAROVEL_ShapeType.Null        :
                                                  s = new Internal.hEY   ( ) ;
                                                  break ;
                default                         :
                case DRAROVEL_ShapeType.Unknown     : s = new Internal.hEY   ( ) ;
                                                  break ;

            }

            // The shape is attached before styling, so every returned object references its source
            // shape whatever its type.
            s.XW7z = _shape ;

            switch ( _shape.ShapeType )
            {
                // for point and multipoint parametrize as a point
                case DRAROVEL_ShapeType.Point       :
                case DRAROVEL_ShapeType.MultiPoint  : // as a point
                                                  // Point and multipoint share marker styling: the
                                                  // constant 32, the marker size passed through
                                                  // ConvertPenWidth and narrowed to ushort, and the
                                                  // marker color.
                                                  s.sW7m       ( 32                                   ) ;
                                                  s.YW7Z       ( (ushort)ConvertPenWidth ( _shape.Params.Marker.Size ) ) ;
                                                  s.RW7j       ( _shape.Params.Marker.Color           ) ;
                                                  // This test repeats the one that selected bEv above,
                                                  // which is what keeps the "as Internal.bEv" cast
                                                  // non-null. If the two conditions drift apart, the
                                                  // cast yields null and the call throws
                                                  // NullReferenceException.
                                                  if ( _shape.ShapeType == DRAROVEL_ShapeType.Point && !exportLabelsAsPoint && !String.IsNullOrEmpty( _shape.GetLabel() ) )
                                                  {
                                                      // symbol color for other than default font color
                                                      s.KW71       ( _shape.Params.Marker.Color           ) ;
                                                      ( s as Internal.bEv ).hWxQ( /* Angle      */ LorlaRel.RTL.__Global.RadToDeg( _shape.Layer.Params.Labels.Rotate )
                                                                       ,    /* OffsetX    */ 0
                                                                       ,    /* OffsetY    */ 0
                                                                       ,    /* Font color */ _shape.Layer.Params.Labels.FontColor
                                                                       ,    /* Border     */ _shape.Layer.Params.Labels.Color
                                                                       ,    /* Background */ -1
                                                                       ,    /* Shield     */ -1
                                                                       ,    /* Distance   */ -1
                                                                       ,    /* Shape      */ _shape
                                                                       );
                                                  }
                                                  break ;
                case DRAROVEL_ShapeType.Arc         : // as a line
                                                  // Arcs take the line color, the line style mapped by
                                                  // PenStyleToPattern and narrowed to byte, and the
                                                  // line width run through ConvertPenWidth.
                                                  s.KW71    ( _shape.Params.Line.Color                       ) ;
                                                  s.UW7B    ( (byte)( PenStyleToPattern( _shape.Params.Line.Style ) ) ) ;
                                                  s.NW7J    ( ConvertPenWidth( _shape.Params.Line.Width    ) ) ;
                                                  break ;

                case DRAROVEL_ShapeType.MultiPatch  :
                case DRAROVEL_ShapeType.Polygon     : // as a polygon
                                                  // The area color is passed to both EW7f and jW7c,
                                                  // the brush pattern code goes to JW7I and OW7Y gets
                                                  // 0. The outline then uses the same three line
                                                  // setters as arcs, fed from the outline parameters.
                                                  s.EW7f (       _shape.Params.Area.Color                    );
                                                  s.jW7c (       _shape.Params.Area.Color                    );
                                                  s.JW7I ( (byte)( BrushStyleToPattern( _shape.Params.Area.Pattern ) ) );
                                                  s.OW7Y ( 0                                                );
                                                  s.KW71 (       _shape.Params.Area.OutlineColor             );
                                                  s.UW7B ( (byte)( PenStyleToPattern( _shape.Params.Area.OutlineStyle ) ) );
                                                  s.NW7J ( ConvertPenWidth( _shape.Params.Area.OutlineWidth ) );
                                                  break ;
            }

            return s ;
        }


        /// <summary>
        /// Maps each listed brush style to a code from 1 to 8; for example, Solid maps to 8. Any
        /// style not listed maps to 0.
        /// </summary>
        internal static int BrushStyleToPattern(            // convert a brush rendering
                                DRAROVEL_BrushStyle _style  // style constant
                              )
        {
            switch ( _style )
            {
                case DRAROVEL_BrushStyle.Backward   : return 1 ;
                case DRAROVEL_BrushStyle.Clear      : return 2 ;
                case DRAROVEL_BrushStyle.Cross      : return 3 ;
                case DRAROVEL_BrushStyle.DiagCross  : return 4 ;
                case DRAROVEL_BrushStyle.Forward    : return 5 ;
                case DRAROVEL_BrushStyle.Horizontal : return 6 ;
                case DRAROVEL_BrushStyle.Vertical   : return 7 ;
                case DRAROVEL_BrushStyle.Solid      : return 8 ;
                default                         : return 0 ;
            }
        } // eof BrushStyleToPattern


        /// <summary>
        /// Maps pen styles to codes, such as Dash to 2 and DashDotDot to 14. Clear maps to 1, while
        /// Solid and any other unlisted style fall to 0.
        /// </summary>
        internal static int PenStyleToPattern(               // convert a pen rendering
                                DRAROVEL_PenStyle _style     // style constant
                              )
        {
            switch ( _style )
            {
                case DRAROVEL_PenStyle.Dash          : return 2 ;
                case DRAROVEL_PenStyle.Dot           : return 3 ;
                case DRAROVEL_PenStyle.DashDot       : return 5 ;
                case DRAROVEL_PenStyle.DashDotDot    : return 14 ;
                case DRAROVEL_PenStyle.DashDotStipple: return 20 ;
                case DRAROVEL_PenStyle.Clear         : return 1 ;
                default                          : return 0 ;
            }
        } // eof PenStyleToPattern


        /// <summary>
        /// Negative widths are taken as point sizes and return their magnitude, and zero stays 0.
        /// Positive pixel widths become width times 96 divided by 1440, which is width / 15,
        /// rounded with a floor of 1. Width 45 gives 4320 / 1440 = 3 and width 30 gives 2. Any
        /// width from 1 to 15 gives 1, because 15 * 96 is exactly 1440 and fails the greater-than
        /// test.
        /// </summary>
        internal static int ConvertPenWidth(                              // convert a pen width
                                int _width                              // width in pixels
                              )
        {
            double dval ;

            if ( _width < 0 )
            {
                // use pen points as provided
                return -_width ;
            }
            else if ( _width > 0 )
            {
                // @pixels eq ~dpi (96dpi used as default - resolution was lost anyway)
                // 72 points=one inch

                dval = (double)_width * 96.0 ;

                if ( dval > 1440.0 )
                    return (int)LorlaRel.RTL.__Global.RoundS( dval / 1440.0 ) ;
                else
                    return 1 ;
            }
            else
            {
                return 0 ;
            }
        } // eof ConvertPenWidth
        #endregion // Protected
    } // eof Class MapInfoLayer

    partial class MapInfoLayer
    {
        /// <summary>
        /// Metaobject is a dynamic class representation as an object. It allows access to creatector
        /// methods etc.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            // MetaClass instance
            public static readonly MapInfoLayer.MetaClass Instance;

            protected internal MetaClass() { }
            /// <summary>
            /// The static constructor builds the single Instance before the MetaClass is first
            /// used. The protected internal constructor limits other creation to this assembly and
            /// derived classes.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <summary>
            /// Return real type of the object.
            /// </summary>
            /// <returns>
            /// Real type of the shape.
            /// </returns>
            public override Type ActualType()
            {
                return typeof( MapInfoLayer );
            }
            /// <summary>
            /// Creates new instance of a class without calling the constructor.
            /// </summary>
            /// <returns>
            /// Dynamically created instance of a class.
            /// </returns>
            public override System.Object @new(
            )
            {
                // Builds the layer with its ordinary parameterless constructor.
                return new MapInfoLayer();
            }

        } // eof Class MetaClass
    }
}
