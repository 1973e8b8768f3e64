/*
 * Loads a DWG drawing into a vector layer. setUp opens the file with a gxReader, and _build turns
 * the model's layers into sorted sublayers, then walks the model-space records and sends each
 * in-range record by type to an importer that turns it into a shape. All importers share one
 * CBuildStruct passed by ref, which holds the owning layer, the model, a shared coordinate
 * transform, the shape being filled and the set of blocks being expanded. Each importer sets the
 * transform's extrusion, and inserts also set its matrix, before points are converted. Curves are
 * flattened into point lists, block inserts recurse through the same dispatcher, and text
 * formatting codes are rewritten into label markup. After a shape is built, _importRecordParams
 * picks sublayer or per-shape styling and raises ExtendedDataEvent, and _importRecord stamps the
 * handle and layer name fields.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using LorlaRel.RTL;

    using Internal;

    /// <summary>
    /// Layer class for DWG file.
    /// </summary>
    public class DRAROVEL_LayerDWG : DRAROVEL_LayerVector
    {
        #region private

            /// <summary>
            /// Reader for the file at Path. setUp creates and opens it, _build reads the model
            /// through GetModel, and setUp frees it and sets it back to null before returning, so
            /// it is non-null only while a load is running.
            /// </summary>
            internal gxReader dwgReader;

            /// <summary>
            /// Working state threaded through every import helper during one _build. Because it is
            /// a struct it has to be passed by ref, so that changes made deep in the call chain,
            /// such as a newly created shape, reach the caller.
            /// </summary>
            internal struct CBuildStruct
            {
                /// <summary>
                /// Layer being loaded. It gives the static helpers access to Viewer, Params,
                /// SubLayers, CreateShape and ExtendedDataEvent.
                /// </summary>
                public DRAROVEL_LayerDWG mw;
                public gxModel dwgModel;
                public DxfTransform dwgTransform;
                /// <summary>
                /// Shape currently being filled. When it is null, the line, circle, arc, ellipse,
                /// LwPolyline, MLine, spline and dimension importers create a new shape. When it is
                /// non-null they append a part to it, which is how hatch edges end up in one
                /// polygon.
                /// </summary>
                public DRAROVEL_Shape shp;
                /// <summary>
                /// Blocks whose insert is being expanded right now. A block already in the set is
                /// not entered again, so an insert that leads back to its own block does not
                /// recurse without end.
                /// </summary>
                public HashSet<gxModelBlock> blockStack;
            }

            /// <summary>
            /// Cursor and buffers for _convertDWGFont, which rewrites DWG text formatting codes
            /// into label markup. It is passed by ref so every helper advances the same position.
            /// </summary>
            internal struct _convertStruct
            {
                /// <summary>
                /// Index of c within lineName, with len the text length. Any position at or past
                /// len reads as the '\0' end marker.
                /// </summary>
                public int iPos;
                public int len;
                public char c;
                public string lineName;
                public StringBuilder codevalue;
                /// <summary>
                /// Parser state: 0 start, 1 dispatch on the current character, 3 handle the letter
                /// after a backslash, 4 copy one plain character.
                /// </summary>
                public int state;
                public StringBuilder text;
                public DRAROVEL_Tokenizer tkn;
                /// <summary>
                /// Closing tags such as &lt;/FNT&gt; and &lt;/CLR&gt; waiting to be emitted. They
                /// are appended in the order they were queued and cleared at '}' or at the next
                /// font code.
                /// </summary>
                public TStringList revert;
                public string special;
                public char code;
                public int cval;
                public DRAROVEL_Color color;
                public int hex;
            }

            /// <summary>
            /// Knots and control points for the cubic B-spline sampler _addBSpline, kept together
            /// so _bsplineBasis and _bsplinePoint can read them by ref.
            /// </summary>
            internal struct NURBSS_CONTROL_POINTS
            {
                public TList<double> _knot; // knots
                public int _knotCount; // n + m + 1

                public TList<DRAROVEL_Point3D> _cp;
            }

        #endregion

        #region Extereneded events

        /// <summary>
        /// Raised from _newRecord each time _importRecordParams runs for a shape, so a shape inside
        /// an inserted block can raise it more than once. With no handler attached, no event args
        /// or data lists are built.
        /// </summary>
        public event DRAROVEL_LayerDWGExtendedDataEvent  ExtendedDataEvent;

        #endregion

        #region build

            /// <summary>
            /// Fills the layer from the model of the already opened reader, which setUp guarantees.
            /// Sublayers are built and sorted before any record is imported, because
            /// _importRecordParams routes each shape through the gxLayer Tag set there. The
            /// transform is created after them and freed in the finally block even if an import
            /// throws.
            /// </summary>
            internal void _build()
            {
                CBuildStruct _struct = new CBuildStruct();
                gxModelBlock _block;
                int _cnt;

                _struct.mw = this;
                _struct.dwgModel = dwgReader.GetModel();
                _struct.blockStack = new HashSet<gxModelBlock>();
                _buildSubLayers( ref _struct );
                _sortSubLayers( ref _struct );
                _struct.dwgTransform = new DxfTransform();
                try
                {
                    // Only model space is walked here; block contents are reached only through
                    // Insert records.
                    _block = _struct.dwgModel.GetModelSpace();
                    if ( _block != null )
                    {
                        _struct.shp = null;
                        _cnt = 0;
                        if ( _block.Records != null )
                        {
                            foreach ( gxRecord _record in _block.Records )
                            {
                                // Only records whose handle lies within the model's
                                // MinHandle..MaxHandle range are imported; the rest are counted
                                // but skipped. Records reached through inserts are not filtered
                                // this way.
                                if ( _record.Handle >= _struct.dwgModel.MinHandle &&
                                     _record.Handle <= _struct.dwgModel.MaxHandle
                                   )
                                {
                                    _importRecord( ref _struct, _record );
                                }
                                // Cleared after every record so the next line-like record starts
                                // its own shape instead of appending a part to the previous one.
                                _struct.shp = null;
                                _cnt++;
                                // The viewer's hourglass is polled every 1000 records, and a true
                                // result from HourglassShake ends the loop early, leaving the
                                // records imported so far in the layer. Without a viewer the block
                                // is read to the end.
                                if ( _cnt % 1000 == 0 && Viewer != null && Viewer.Ref.HourglassShake() )
                                    break;
                            }
                        }
                    }
                }
                finally
                {
                    // FreeObject takes a ref object, so the transform is copied into an object
                    // local and back, carrying whatever FreeObject leaves in the variable back
                    // into the struct.
                    object _obj = _struct.dwgTransform;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _struct.dwgTransform = (DxfTransform)_obj;
                }
            }

        #endregion

        #region abstract

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            base.setUp();

            // Shows a busy notice with the layer name. The matching RaiseBusyRelease sits in the
            // finally block, so the notice is cleared even when opening or building fails.
            RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new object[] { Name } ) );

            // The three DWG fields must exist before any record is imported, because _importRecord
            // and _importText write DWG_HANDLE, DWG_LAYER and DWG_LABEL on shapes. Each field is
            // added only when FindField returns a negative index, so loading into a layer that
            // already has them does not duplicate them.
            if ( FindField( "DWG_HANDLE" ) < 0 )
            {
                AddFieldInternal( "DWG_HANDLE",
                                  DRAROVEL_FieldType.Number,
                                  10,
                                  0
                                );
            }

            if ( FindField( "DWG_LAYER" ) < 0 )
            {
                AddFieldInternal( "DWG_LAYER",
                                  DRAROVEL_FieldType.String,
                                  1,
                                  0
                                );
            }

            if ( FindField( "DWG_LABEL" ) < 0 )
            {
                AddFieldInternal( "DWG_LABEL",
                                  DRAROVEL_FieldType.String,
                                  1,
                                  0
                                );
            }

            // The reader lives only for this call; the finally block below frees it and nulls it
            // once the model has been turned into shapes.
            dwgReader = new gxReader( );

            // Lock and Unlock bracket the whole import, with Unlock in the finally block so the
            // layer is unlocked even when Open or _build throws.
            Lock();
            try
            {
                // If Open returns false, nothing is built and the extent is left as it was, while
                // the finally block still runs.
                if ( dwgReader.Open( Path ) )
                {
                    _build();

                    gxModel _model = dwgReader.GetModel();
                    // The model extent is merged into the layer's 3D extent only when
                    // GisIsNoWorld3D rejects it as empty, so an empty drawing does not widen the
                    // layer extent.
                    if ( !__Global.GisIsNoWorld3D( _model.Extent ) )
                    {
                        Extent3D = __Global.GisCommonExtent3D( Extent3D, _model.Extent );
                    }
                }
            }
            finally
            {
                Unlock();

                // Shapes added by loading are not edits, so the modified flag is cleared after the
                // import.
                FIsModified = false;
                LorlaRel.RTL.__Global.FreeObjectNotNil( dwgReader );
                dwgReader = null;

                RaiseBusyRelease( this );
            }

            // The coordinate system is set through SetCSByEPSG with code 0 after loading, and the
            // file age is read only when the path exists.
            SetCSByEPSG( 0 );

            if ( __Global.SafeFileExists( Path ) )
                FAge = __Global.GisFileAge( Path );

            FFileInfo = "AutoCAD DWG";
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }
        #endregion

        #region constructors

        public DRAROVEL_LayerDWG()
            : base()
        {
            FSubType   |= 5;
            dwgReader   = null;

            SupportsAutoStyle = false;
        }

        #endregion

        #region DRAROVEL_LayerAbstract abstract

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass(
                                  )
        {
            // Returns the shared MetaClass singleton rather than a new descriptor.
            return DRAROVEL_LayerDWG.MetaClass.Instance;
        }
        #endregion

        #region records

            /// <summary>
            /// Raises ExtendedDataEvent for one shape, and only when a handler is attached. The
            /// record's extended data is copied into a new TStringList, so the handler gets its own
            /// list, and the list is empty when the record has none. The event args and the list
            /// are both released through FreeObject in nested finally blocks after the handler
            /// returns, even if it throws, so a handler that needs them later has to copy them. The
            /// name argument passed is the empty string.
            /// </summary>
            internal static void _newRecord( ref CBuildStruct _struct,
                                            DRAROVEL_Shape _shp,
                                            gxRecord _rec
                                           )
            {
                if ( _struct.mw.ExtendedDataEvent != null )
                {
                    string _name = "";
                    TStringList _extendedData = new TStringList();
                    object _obj;
                    try
                    {
                        if ( _rec.ExtendedData != null )
                            _extendedData.AddStrings( _rec.ExtendedData );
                        DRAROVEL_LayerDWGExtendedDataEventArgs _e = new DRAROVEL_LayerDWGExtendedDataEventArgs( _name, _shp, _extendedData );
                        try
                        {
                            _struct.mw.ExtendedDataEvent( _struct.mw, _e );
                        }
                        finally
                        {
                            _obj = _e;
                            LorlaRel.RTL.__Global.FreeObject( ref _obj );
                            _e = (DRAROVEL_LayerDWGExtendedDataEventArgs)_obj;
                        }
                    }
                    finally
                    {
                        _obj = _extendedData;
                        LorlaRel.RTL.__Global.FreeObject( ref _obj );
                        _extendedData = (TStringList)_obj;
                    }
                }

            }

            /// <summary>
            /// Decides how one shape is styled and which sublayer it belongs to, then raises
            /// ExtendedDataEvent through _newRecord. A null shape returns at once; this happens
            /// when an insert restyles a child record that produced no shape.
            /// </summary>
            internal static void _importRecordParams( ref CBuildStruct _struct,
                                                      DRAROVEL_Shape _shp,
                                                      gxRecord _record
                                                    )
            {
                gxDrawStyle _style;
                gxLayer _styleGuess;
                DRAROVEL_Color _color;
                DRAROVEL_Color _bkg;
                byte _r, _g, _b, _br, _bg, _bb;

                if ( _shp == null )
                    return;

                // Effective style of the record as the model resolves it; it is compared below
                // with the style of the layer found for the record.
                _style = _record.GetDrawStyle( _struct.dwgModel );

                // The layer used for comparison and routing is the record's own layer, else the
                // layer of its block, else none.
                if ( _record.Layer != null )
                {
                    _styleGuess = _record.Layer;
                }
                else
                    if ( _record.Block != null )
                    {
                        _styleGuess = _record.Block.Layer;
                    }
                    else
                    {
                        _styleGuess = null;
                    }

                // The channels are read from the raw style colour before the contrast fix, so the
                // adjustment works on the colour as stored in the drawing.
                _color = _style.Color;
                _r = _color.R;
                _g = _color.G;
                _b = _color.B;

                // Starts true and is cleared when colour, pen style or truncated line width
                // differs from the layer style, and it is false when there is no layer. While it
                // stays true the shape gets no parameters of its own and draws with its sublayer's
                // params.
                bool _same_style = true;
                if ( _styleGuess != null )
                {
                    if ( _color != _styleGuess.Style.Color.Value )
                    {
                        _same_style = false;
                    }
                    if ( _style.PenStyle != _styleGuess.Style.LineType.PenStyle )
                    {
                        _same_style = false;
                    }
                    // The layer weight is truncated before comparing, matching how _buildSubLayers
                    // stores the sublayer width; a layer weight of 2.7 is compared as 2.
                    if ( _style.Width != LorlaRel.RTL.__Global.TruncS( _styleGuess.Style.LineWeight.Width ) )
                    {
                        _same_style = false;
                    }
                }
                else
                {
                    _same_style = false;
                }

                // handle black / white & invert all over background
                if ( _struct.mw.Viewer != null )
                    _bkg = _struct.mw.Viewer.Ref.Color;
                else
                    _bkg = DRAROVEL_Color.Black;

                // Contrast fix shared with _buildSubLayers. If every channel of the colour is
                // within 15 of the background, the colour is XORed with the background. On a white
                // background (255,255,255), a colour of (250,250,250) becomes (5,5,5). With no
                // viewer the background is taken as black.
                _br = _bkg.R;
                _bg = _bkg.G;
                _bb = _bkg.B;

                if ( LorlaRel.RTL.__Global.Abs( _br - _r ) < 16 &&
                     LorlaRel.RTL.__Global.Abs( _bg - _g ) < 16 &&
                     LorlaRel.RTL.__Global.Abs( _bb - _b ) < 16
                   )
                {
                    _color = DRAROVEL_Color.FromRGB( (byte)( _r ^ _br ),
                                                 (byte)( _g ^ _bg ),
                                                 (byte)( _b ^ _bb )
                                               );
                }

                // Per-shape parameters are written only when the style differs from the layer.
                // Points and multipoints get a marker of size 1, lines get colour, pen style and
                // width, and polygons and multipatches get a fill colour plus outline. The outline
                // colour is the style colour before the contrast fix. Every shape reaching this
                // branch gets AboveZero ground, whatever its type.
                if ( !_same_style )
                {
                    switch ( _shp.ShapeType )
                    {
                        case DRAROVEL_ShapeType.Point:
                        case DRAROVEL_ShapeType.MultiPoint:
                            _shp.Params.Marker.Color = _color;
                            _shp.Params.Marker.Size = 1;
                            break;
                        case DRAROVEL_ShapeType.Arc:
                            _shp.Params.Line.Color = _color;
                            _shp.Params.Line.Style = _style.PenStyle;
                            _shp.Params.Line.Width = _style.Width;
                            break;
                        case DRAROVEL_ShapeType.Polygon:
                        case DRAROVEL_ShapeType.MultiPatch:
                            _shp.Params.Area.Color = _color;
                            _shp.Params.Area.OutlineColor = _style.Color;
                            _shp.Params.Area.OutlineStyle = _style.PenStyle;
                            break;
                    }
                    _shp.Params.Ground = DRAROVEL_3DGroundType.AboveZero;
                }

                // Moves the shape into the sublayer that _buildSubLayers stored in the gxLayer
                // Tag. Without a guessed layer the shape's Layer is not reassigned here.
                if ( _styleGuess != null )
                    _shp.Layer = (DRAROVEL_LayerVector)_styleGuess.Tag;

                // Runs after styling and routing, so an ExtendedDataEvent handler sees the shape's
                // final parameters and layer.
                _newRecord( ref _struct, _shp, _record );
            }

        #endregion

        #region point transformations

        /// <summary>
        /// Set the extrusion direction used by the transformation.
        /// </summary>
        /// <param name="_struct">
        /// Internal structure
        /// </param>
        /// <param name="_pnt">
        /// Extrusion direction
        /// </param>
        internal static void _setExtrusion( ref CBuildStruct _struct,
                                            DRAROVEL_Point3D _pnt
                                          )
        {
            // The extrusion stays in the shared transform until the next call, so each entity
            // importer sets it from its own record before converting points. Otherwise the
            // previous entity's extrusion would still apply.
            _struct.dwgTransform.SetExtrusion( _pnt );
        }

        /// <summary>
        /// Create DRAROVEL_Point3D structure from DXF point.
        /// </summary>
        /// <param name="_struct">
        /// Internal structure
        /// </param>
        /// <param name="_pnt">
        /// DXF point
        /// </param>
        /// <returns>
        /// Converted point
        /// </returns>
        internal static DRAROVEL_Point3D _convertDRAROVEL_POINT3D( ref CBuildStruct _struct,
                                                           DRAROVEL_Point _pnt
                                                         )
        {
            DRAROVEL_Point3D _p = _struct.dwgTransform.ToPoint3D( _pnt );
            return _p;
        }

        /// <summary>
        /// Transform DXF point with the current transformation.
        /// </summary>
        /// <param name="_struct">
        /// Internal structure
        /// </param>
        /// <param name="_pnt">
        /// DXF point
        /// </param>
        /// <returns>
        ///  Transformed point
        /// </returns>
        internal static DRAROVEL_Point3D _uprojFromDXF( ref CBuildStruct _struct,
                                                    DRAROVEL_Point3D _pnt
                                                  )
        {
            // Entity coordinates are routed through here, and the result depends on the current
            // extrusion and on any insert matrix that _importInsert has stacked on the shared
            // transform.
            DRAROVEL_Point3D _p1 = _struct.dwgTransform.Transform( _pnt );
            return _p1;
        }

        /// <summary>
        /// Project point with the current transformation.
        /// </summary>
        /// <param name="_struct">
        /// Internal structure
        /// </param>
        /// <param name="_pnt">
        /// Point
        /// </param>
        /// <returns>
        ///  Projected point
        /// </returns>
        internal static DRAROVEL_Point3D _projectToDXF( ref CBuildStruct _struct,
                                                    DRAROVEL_Point3D _pnt
                                                  )
        {
            DRAROVEL_Point3D _p = _struct.dwgTransform.Project( _pnt );
            return _p;
        }

        #endregion

        #region import entities

            /// <summary>
            /// Creates a fresh single-point shape whatever _struct.shp holds, converts the position
            /// with the record's extrusion, and then styles and routes the shape.
            /// </summary>
            internal static void _importPoint( ref CBuildStruct _struct,
                                               gxRecord _record
                                             )
            {
                gxPoint _point = (gxPoint)_record;

                _setExtrusion( ref _struct, _point.Extrusion );
                _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _point.Position ) );
                _struct.shp.Unlock();
                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Ray and XLine records also come here, so only their start and end points are used.
            /// Each call adds a two-point part to the open shape, or to a new line shape when none
            /// is open.
            /// </summary>
            internal static void _importLine( ref CBuildStruct _struct,
                                              gxRecord _record
                                            )
            {
                gxLine _line = (gxLine)_record;

                _setExtrusion( ref _struct, _line.Extrusion );

                // The open shape is reused, which during _importHatch is the hatch polygon;
                // otherwise a line shape is created. Either way, this call adds its own part.
                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _line.StartPoint ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _line.EndPoint ) );
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Adds one segment from p3 to the foot of the perpendicular dropped from p3 onto the
            /// line through p2 that runs parallel to p1→p3. The points are appended to _struct.shp
            /// at p3's height. The inputs have already passed through _uprojFromDXF, so the foot is
            /// not transformed again.
            /// </summary>
            internal static void _addDimensionLine( ref CBuildStruct _struct,
                                                    DRAROVEL_Point3D _p1,
                                                    DRAROVEL_Point3D _p2,
                                                    DRAROVEL_Point3D _p3,
                                                    DRAROVEL_Point3D _p4,
                                                    DRAROVEL_Shape _shp
                                                  )
            {
                DRAROVEL_Point _dir = new DRAROVEL_Point();
                DRAROVEL_Point _perp = new DRAROVEL_Point();
                DRAROVEL_Point _foot = new DRAROVEL_Point();

                _dir.X = _p3.X - _p1.X;
                _dir.Y = _p3.Y - _p1.Y;
                _perp.X = _dir.Y;
                _perp.Y = -_dir.X;

                // Axis-parallel directions are handled separately, avoiding slopes that would
                // divide by zero. A vertical direction gives the foot (p2.X, p3.Y), and a
                // horizontal one gives (p3.X, p2.Y); for example p1 (0,0), p3 (4,0), p2 (1,3) give
                // the foot (4,3).
                if ( _dir.X == 0 )
                {
                    _foot.X = _p2.X;
                    _foot.Y = _p3.Y;
                }
                else
                    if ( _dir.Y == 0 )
                    {
                        _foot.X = _p3.X;
                        _foot.Y = _p2.Y;
                    }
                    else
                    {
                        // The general case intersects the parallel through p2 with the
                        // perpendicular through p3. For example p1 (0,0), p3 (2,2), p2 (0,2) give
                        // slope1 1, offset1 2, slope2 -1 and offset2 4, so foot.X = (4-2)/(1+1) =
                        // 1 and foot.Y = 3, the point (1,3) on y = x + 2.
                        double _slope1 = _dir.Y / _dir.X;
                        double _offset1 = _p2.Y - _slope1 * _p2.X;
                        double _slope2 = _perp.Y / _perp.X;
                        double _offset2 = _p3.Y - _slope2 * _p3.X;
                        _foot.X = ( _offset2 - _offset1 ) / ( _slope1 - _slope2 );
                        _foot.Y = _slope2 * _foot.X + _offset2;
                    }

                _struct.shp.AddPoint3D( __Global.GisPoint3D( _p3.X, _p3.Y, _p3.Z ) );
                _struct.shp.AddPoint3D( __Global.GisPoint3D( _foot.X, _foot.Y, _p3.Z ) );
            }

            /// <summary>
            /// Flattens a full circle into one part of 90 points: i runs from 0 to 89 in steps of
            /// 2π/89 starting at π/2. The last point therefore lands back on the starting angle and
            /// closes the ring. Points are computed in the circle's plane from Center and Radius,
            /// then transformed.
            /// </summary>
            internal static void _importCircle( ref CBuildStruct _struct,
                                                gxRecord _record
                                              )
            {
                gxCircle _circle;
                DRAROVEL_Point3D _p;
                double _alpha, _delta;
                int _iter;
                double _variableS = 0.0, _variableC = 0.0;

                _circle = (gxCircle)_record;
                _setExtrusion( ref _struct, _circle.Extrusion );

                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _iter = 89;
                _delta = 2 * Math.PI / _iter; _alpha = Math.PI / 2;
                for ( int i = 0; i <= _iter; i++ )
                {
                    LorlaRel.RTL.__Global.SinCos( _alpha, ref _variableS, ref _variableC );
                    _p = __Global.GisPoint3D( _circle.Center.X + _circle.Radius * _variableC,
                                              _circle.Center.Y + _circle.Radius * _variableS,
                                              _circle.Center.Z );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _p ) );
                    _alpha = _alpha + _delta;
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Flattens an arc into one part sampled at whole degrees between exact start and end
            /// points. Each angle is first brought toward 0..2π by a single addition or subtraction
            /// of 2π.
            /// </summary>
            internal static void _importArc( ref CBuildStruct _struct,
                                             gxRecord _record
                                           )
            {
                gxArc _arc;
                DRAROVEL_Point3D _closeP;
                double _alphaStart, _alphaEnd, _alphaUsed;
                int _iter, _jter;
                double _variableS = 0.0, _variableC = 0.0;

                _arc = (gxArc)_record;
                _setExtrusion( ref _struct, _arc.Extrusion );

                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }

                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();

                // For example, a start of -π/2 becomes 3π/2 and a start of 5π/2 becomes π/2.
                if ( _arc.StartAngle < 0.0 )
                {
                    _alphaStart = _arc.StartAngle + 2 * Math.PI;
                }
                else
                    if ( _arc.StartAngle > 2 * Math.PI )
                    {
                        _alphaStart = _arc.StartAngle - 2 * Math.PI;
                    }
                    else
                    {
                        _alphaStart = _arc.StartAngle;
                    }
                if ( _arc.EndAngle < 0.0 )
                {
                    _alphaEnd = _arc.EndAngle + 2 * Math.PI;
                }
                else
                    if ( _arc.EndAngle > 2 * Math.PI )
                    {
                        _alphaEnd = _arc.EndAngle - 2 * Math.PI;
                    }
                    else
                    {
                        _alphaEnd = _arc.EndAngle;
                    }

                // The start and end rounded to whole degrees drive the loops, while the first and
                // last points use the unrounded angles.
                _iter = (int)LorlaRel.RTL.__Global.RoundS( _alphaStart * 180.0 / Math.PI );
                _jter = (int)LorlaRel.RTL.__Global.RoundS( _alphaEnd * 180.0 / Math.PI );

                // Non-wrapping case. For example, a start of 30° and an end of 90° give the exact
                // 30° point, then 31°..90° from the loop, then the exact 90° point.
                if ( _alphaStart <= _alphaEnd )
                {
                    _alphaUsed = _alphaStart;
                    _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * LorlaRel.RTL.__Global.Cos( _alphaUsed ),
                                                   _arc.Center.Y + _arc.Radius * LorlaRel.RTL.__Global.Sin( _alphaUsed ),
                                                   _arc.Center.Z
                                                 );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );

                    for ( int i = 1; i <= _jter - _iter; i++ )
                    {
                        _alphaUsed = ( _iter + i ) * Math.PI / 180.0;
                        LorlaRel.RTL.__Global.SinCos( _alphaUsed, ref _variableS, ref _variableC );
                        _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * _variableC,
                                                       _arc.Center.Y + _arc.Radius * _variableS,
                                                       _arc.Center.Z
                                                     );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    _alphaUsed = _alphaEnd;
                    _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * LorlaRel.RTL.__Global.Cos( _alphaUsed ),
                                                   _arc.Center.Y + _arc.Radius * LorlaRel.RTL.__Global.Sin( _alphaUsed ),
                                                   _arc.Center.Z
                                                 );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                }
                else
                {
                    // Wrapping case, with the start past the end. For example, start 350° and end
                    // 10° give the exact 350° point, then 351°..359° from the first loop. The
                    // second loop runs i from 11 to 20 and maps to 1°..10°, and the exact 10°
                    // point follows.
                    _alphaUsed = _alphaStart;
                    _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * LorlaRel.RTL.__Global.Cos( _alphaUsed ),
                                                   _arc.Center.Y + _arc.Radius * LorlaRel.RTL.__Global.Sin( _alphaUsed ),
                                                   _arc.Center.Z
                                                 );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    for ( int i = 1; i <= 360 - _iter - 1; i++ )
                    {
                        _alphaUsed = ( _iter + i ) * Math.PI / 180.0;
                        LorlaRel.RTL.__Global.SinCos( _alphaUsed, ref _variableS, ref _variableC );
                        _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * _variableC,
                                                       _arc.Center.Y + _arc.Radius * _variableS,
                                                       _arc.Center.Z
                                                     );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    for ( int i = 360 - _iter + 1; i <= 360 - _iter + _jter; i++ )
                    {
                        _alphaUsed = ( i - ( 360 - _iter ) ) * Math.PI / 180.0;
                        _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * LorlaRel.RTL.__Global.Cos( _alphaUsed ),
                                                       _arc.Center.Y + _arc.Radius * LorlaRel.RTL.__Global.Sin( _alphaUsed ),
                                                       _arc.Center.Z
                                                     );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    _alphaUsed = _alphaEnd;
                    _closeP = __Global.GisPoint3D( _arc.Center.X + _arc.Radius * LorlaRel.RTL.__Global.Cos( _alphaUsed ),
                                                   _arc.Center.Y + _arc.Radius * LorlaRel.RTL.__Global.Sin( _alphaUsed ),
                                                   _arc.Center.Z
                                                 );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record );
            }

            /// <summary>
            /// Flattens an ellipse or elliptical arc in parameter space at whole-degree steps,
            /// using the same loop layout as _importArc. The semi-major length is the length of
            /// MajorAxis and the semi-minor is that times AxisRatio. Each parameter point (a·cos t,
            /// b·sin t) is rotated to the major axis direction and moved to Center by _rotatePoint.
            /// </summary>
            internal static void _importEllipse( ref CBuildStruct _struct,
                                                gxRecord _record
                                                )
            {
                gxEllipse _ellipse = (gxEllipse)_record;

                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }

                // Center and MajorAxis are run through the transform only when the extrusion
                // differs from (0,0,1). Every sampled point is transformed again when it is added.
                _setExtrusion( ref _struct, _ellipse.Extrusion );
                DRAROVEL_Point3D _center = _ellipse.Center;
                DRAROVEL_Point3D _majorAxis = _ellipse.MajorAxis;
                if ( !__Global.GisIsSamePoint3D( _ellipse.Extrusion, __Global.GisPoint3D( 0.0, 0.0, 1.0 ) ) )
                {
                    _center = _uprojFromDXF( ref _struct, _center );
                    _majorAxis = _uprojFromDXF( ref _struct, _majorAxis );
                }

                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();

                // When the start parameter is past the end, 2π is added to EndParam on the record
                // itself so the sweep runs forward through zero. The else branch below is taken
                // only if the end is still below the start after that.
                if ( _ellipse.StartParam > _ellipse.EndParam )
                {
                    _ellipse.EndParam = _ellipse.EndParam + 2 * Math.PI;
                }

                double _alphaUsed;
                double _alphaStart = _ellipse.StartParam;
                double _alphaEnd = _ellipse.EndParam;
                double _newA, _newB, _degA;
                DRAROVEL_Point3D _closeP;
                int _iter = (int)LorlaRel.RTL.__Global.RoundS( _alphaStart * 180.0 / Math.PI );
                int _jter = (int)LorlaRel.RTL.__Global.RoundS( _alphaEnd * 180.0 / Math.PI );

                // For example, MajorAxis (3,0,0) and AxisRatio 0.5 give a = 3, b = 1.5 and
                // rotation 0. Parameter π/2 yields (0,1.5) before rotation, so the point is Center
                // + (0,1.5).
                _newA = LorlaRel.RTL.__Global.Sqrt( _majorAxis.X * _majorAxis.X +
                                                    _majorAxis.Y * _majorAxis.Y +
                                                    _majorAxis.Z * _majorAxis.Z );
                _newB = _newA * _ellipse.AxisRatio;
                _degA = LorlaRel.RTL.__Global.ArcTan2( _majorAxis.Y, _majorAxis.X );

                if ( _alphaStart <= _alphaEnd )
                {
                    _alphaUsed = _alphaStart;
                    _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                    _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    for ( int i = 1; i <= _jter - _iter; i++ )
                    {
                        _alphaUsed = ( _iter + i ) * Math.PI / 180.0;
                        _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                        _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    _alphaUsed = _alphaEnd;
                    _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                    _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                }
                else
                {
                    _alphaUsed = _alphaStart;
                    _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                    _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );

                    for ( int i = 1; i <= 360 - _iter - 1; i++ )
                    {
                        _alphaUsed = ( _iter + i ) * Math.PI / 180.0;
                        _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                        _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    for ( int i = 360 - _iter + 1; i <= 360 - _iter + _jter; i++ )
                    {
                        _alphaUsed = ( i - ( 360 - _iter ) ) * Math.PI / 180.0;
                        _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                        _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                    }
                    _alphaUsed = _alphaEnd;
                    _closeP = __Global.GisPoint3D( _newA * LorlaRel.RTL.__Global.Cos( _alphaUsed ), _newB * LorlaRel.RTL.__Global.Sin( _alphaUsed ), 0.0 );
                    _rotatePoint( ref _struct, ref _closeP, _center, _degA );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _closeP ) );
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Rotate a point by an angle and move it to the origin.
            /// </summary>
            internal static void _rotatePoint( ref CBuildStruct _struct,
                                               ref DRAROVEL_Point3D _pnt,
                                               DRAROVEL_Point3D _origin,
                                               double _angle
                                             )
            {
                double _x, _y;
                double _sin = 0.0;
                double _cos = 0.0;

                // Standard 2D rotation by _angle around (0,0), followed by translation to _origin,
                // with Z replaced by _origin.Z. For example, (1,0) rotated by π/2 with origin
                // (5,5,2) gives (5,6,2).
                LorlaRel.RTL.__Global.SinCos( _angle, ref _sin, ref _cos );
                _x = _pnt.X * _cos - _pnt.Y * _sin;
                _y = _pnt.X * _sin + _pnt.Y * _cos;
                _pnt.X = _origin.X + _x;
                _pnt.Y = _origin.Y + _y;
                _pnt.Z = _origin.Z;
            }

            /// <summary>
            /// Convert a bulge between two vertices into arc parameters.
            /// </summary>
            internal static bool _bulgeToArc( ref CBuildStruct _struct,
                                              DRAROVEL_Point3D _p1,
                                              DRAROVEL_Point3D _p2,
                                              ref DRAROVEL_Point3D _center,
                                              ref double _radiusX,
                                              ref double _radiusY,
                                              ref double _startAngle,
                                              ref double _endAngle,
                                              ref double _rotation
                                            )
            {
                // Uses the bulge stored in the M value of the first vertex. It returns false for a
                // zero-length chord or a zero bulge, and the caller then draws a straight segment.
                // On success the ref outputs describe a circular arc (both radii equal) in the
                // form _addEllipseArc consumes, with angles in radians.
                double _chord, _sagitta, _radius, _bulge, _height, _offset;
                bool _negative;
                DRAROVEL_Point _vec = new DRAROVEL_Point();
                DRAROVEL_Point _mid = new DRAROVEL_Point();
                DRAROVEL_Point _norm = new DRAROVEL_Point();
                double _len, _dirY, _angle;
                DRAROVEL_Point3D _c = new DRAROVEL_Point3D();
                double _absRadius, _start, _end, _rot;

                _chord = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _p2.X - _p1.X ) +
                                                     LorlaRel.RTL.__Global.Sqr( _p2.Y - _p1.Y ) );
                if ( _chord == 0 || _p1.M == 0 )
                    return false;

                _bulge = _p1.M;
                // Sagitta s = bulge·chord/2 and radius r = s/2 + chord²/(8s). For example p1
                // (0,0), p2 (2,0) and bulge 1 give chord 2, s = 1 and r = 0.5 + 4/8 = 1.
                _sagitta = _bulge * _chord / 2.0;
                _radius = _sagitta / 2.0 + _chord * _chord / ( 8.0 * _sagitta );
                _absRadius = LorlaRel.RTL.__Global.Abs( _radius );
                _negative = _bulge < 0.0;
                if ( _negative )
                    _bulge *= -1.0;
                // Offset from the chord midpoint to the centre along the unit normal. In the
                // example the height is 1 and the offset is -(1 - 1) = 0, so the centre is the
                // midpoint.
                _height = LorlaRel.RTL.__Global.Abs( _bulge * ( _chord / 2.0 ) );
                if ( _negative )
                    _offset = -( _absRadius - _height );
                else
                    _offset = -( _height - _absRadius );

                // The normal is vec turned a quarter turn and normalised. In the example vec =
                // (-2,0), the midpoint is (1,0) and the normal is (0,1), so the centre is (1,0).
                _vec.X = _p1.X - _p2.X;
                _vec.Y = _p1.Y - _p2.Y;
                _mid.X = _p2.X + 0.5 * _vec.X;
                _mid.Y = _p2.Y + 0.5 * _vec.Y;
                _norm.X = _vec.Y;
                _norm.Y = -_vec.X;
                _len = LorlaRel.RTL.__Global.Sqrt( _norm.X * _norm.X + _norm.Y * _norm.Y );
                _norm.X = _norm.X / _len;
                _norm.Y = _norm.Y / _len;
                _c.X = _mid.X + _norm.X * _offset;
                _c.Y = _mid.Y + _norm.Y * _offset;
                _c.Z = _p1.Z;

                // The angles of the centre seen from p1 and from p2 become start and end in
                // degrees, adjusted by the bulge sign and by whether p2 lies above p1. In the
                // example dirY is -1, atan2 gives 0 and 180, so the start is -180 and the end 0.
                if ( _p2.Y > _p1.Y )
                    _dirY = 1.0;
                else
                    _dirY = -1.0;

                _angle = LorlaRel.RTL.__Global.ArcTan2( _c.Y - _p1.Y, _c.X - _p1.X ) * 180.0 / Math.PI;
                if ( _negative && _dirY == 1.0 )
                    _angle += _dirY * 180.0;
                if ( _angle > 0.0 )
                    _start = -( _angle - 180.0 );
                else
                    _start = -( _angle + 180.0 );

                _angle = LorlaRel.RTL.__Global.ArcTan2( _c.Y - _p2.Y, _c.X - _p2.X ) * 180.0 / Math.PI;
                if ( _negative && _dirY == 1.0 )
                    _angle += _dirY * 180.0;
                if ( _angle > 0.0 )
                    _end = -( _angle - 180.0 );
                else
                    _end = -( _angle + 180.0 );

                // For a positive bulge whose start is below the end, the end is recomputed from
                // the last angle. In the example it becomes -180 + (-1)·180 = -360, a sweep of
                // -180° that _addEllipseArc draws from p1 through (1,-1) to p2.
                if ( !_negative && _start < _end )
                    _end = -180.0 + _dirY * _angle;

                _rot = 0.0;
                // A 180° rotation is reported only for a negative bulge with p2 above p1, and it
                // is passed on to _addEllipseArc.
                if ( _negative && _dirY == 1.0 )
                    _rot = _dirY * 180.0;

                _center = _c;
                _radiusX = _absRadius;
                _radiusY = _absRadius;
                _startAngle = LorlaRel.RTL.__Global.DegToRad( _start );
                _endAngle = LorlaRel.RTL.__Global.DegToRad( _end );
                _rotation = LorlaRel.RTL.__Global.DegToRad( _rot );
                return true;
            }

            /// <summary>
            /// Add points of an elliptical arc to a shape.
            /// </summary>
            internal static void _addEllipseArc( ref CBuildStruct _struct,
                                                 DRAROVEL_Point3D _center,
                                                 double _radiusX,
                                                 double _radiusY,
                                                 double _startAngle,
                                                 double _endAngle,
                                                 double _rotation,
                                                 int _segments,
                                                 DRAROVEL_Shape _shp
                                               )
            {
                // Samples an elliptical arc from _startAngle over a signed sweep, rotated by
                // -_rotation, and appends count+1 points through the transform. The count is the
                // sweep's share of a full turn times _segments, rounded, and never less than 4.
                double _angle, _sweep, _step;
                int _count;
                double _sin = 0.0;
                double _cos = 0.0;

                LorlaRel.RTL.__Global.SinCos( -_rotation, ref _sin, ref _cos );
                // The sweep keeps the sign of end minus start: adding or subtracting 4π before
                // _fmod keeps the dividend's sign, so the result stays within a full turn either
                // way. For example, in the bulge trace -π - 4π = -5π, and _fmod returns -π.
                if ( _endAngle - _startAngle > 0.0 )
                    _sweep = _fmod( ref _struct, _endAngle - _startAngle + 4 * Math.PI, 2 * Math.PI );
                else
                    _sweep = _fmod( ref _struct, _endAngle - _startAngle - 4 * Math.PI, 2 * Math.PI );

                // Equal start and end give a zero sweep, so four zero-length steps put five points
                // at one place. Distinct angles whose difference is a whole number of turns become
                // a full circle.
                if ( _sweep == 0.0 && _endAngle != _startAngle )
                    _sweep = 2 * Math.PI;

                // For example, a sweep of -π with 90 segments gives round(0.5·90) = 45 steps of
                // -4°, so 46 points. With rotation 0 a point is (cx + r·cos a, cy - r·sin a), so
                // in the bulge example a = -270° gives (1,-1).
                _count = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( _sweep ) / ( 2 * Math.PI ) * _segments );
                _count = LorlaRel.RTL.__Global.Max( 4, _count );
                _step = _sweep / _count;
                _angle = _startAngle;
                DRAROVEL_Point3D _pt = new DRAROVEL_Point3D();
                for ( int i = 0; i <= _count; i++ )
                {
                    _pt.Y = -_radiusY * LorlaRel.RTL.__Global.Sin( _angle ) * _cos + _radiusX * LorlaRel.RTL.__Global.Cos( _angle ) * _sin + _center.Y;
                    _pt.X = _radiusX * LorlaRel.RTL.__Global.Cos( _angle ) * _cos + _radiusY * LorlaRel.RTL.__Global.Sin( _angle ) * _sin + _center.X;
                    _pt.Z = _center.Z;
                    _shp.AddPoint3D( _uprojFromDXF( ref _struct, _pt ) );
                    _angle += _step;
                }
            }

            /// <summary>
            /// Floating point remainder truncated towards zero.
            /// </summary>
            internal static double _fmod( ref CBuildStruct _struct,
                                          double _a,
                                          double _b
                                        )
            {
                // For example, _fmod(-5π, 2π) truncates -2.5 to -2 and returns -5π + 4π = -π, so
                // the sign follows _a. Callers pass 2π for _b, which must not be zero.
                int _n = (int)LorlaRel.RTL.__Global.TruncS( _a / _b );
                double _res = _a - _b * _n;
                return _res;
            }

            /// <summary>
            /// Converts an LwPolyline into one part, first replacing a zero extrusion vector with
            /// (0,0,1) on the record. Without bulges the vertices are copied, and bit 1 of Flags
            /// appends the first vertex again to close the ring. With bulges each segment becomes
            /// either a sampled arc or its two end vertices, so shared vertices repeat in the point
            /// list.
            /// </summary>
            internal static void _importLwPolyline( ref CBuildStruct _struct,
                                                    gxRecord _record
                                                  )
            {
                gxLwPolyline _poly;
                int i, _cnt;
                DRAROVEL_Point3D _center = new DRAROVEL_Point3D();
                double _rx = 0.0, _ry = 0.0, _start = 0.0, _end = 0.0, _rotation = 0.0;

                _poly = (gxLwPolyline)_record;
                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                if ( _poly.Extrusion.X == 0.0 && _poly.Extrusion.Y == 0.0 && _poly.Extrusion.Z == 0.0 )
                {
                    _poly.Extrusion.Z = 1.0;
                }
                _setExtrusion( ref _struct, _poly.Extrusion );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();

                if ( _poly.BulgeCount == 0 )
                {
                    if ( _poly.VertexCount > 0 )
                    {
                        for ( i = 0; i <= _poly.VertexCount - 1; i++ )
                        {
                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i] ) );
                        }
                        if ( ( _poly.Flags & 1 ) == 1 )
                        {
                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[0] ) );
                        }
                    }
                }
                else
                    if ( _poly.VertexCount > 0 )
                    {
                        i = 0;
                        _cnt = _poly.VertexCount;
                        // The first vertex is added once up front. After the loop, i equals _cnt -
                        // 1, the last vertex, which the closing step below starts from.
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i] ) );
                        for ( ; i < _cnt - 1; i++ )
                        {
                            // Arcs are sampled at 90 segments per full turn. Each arc's point list
                            // includes its own start point, so the join with the previous point is
                            // repeated.
                            if ( _bulgeToArc( ref _struct, _poly.Vertices[i], _poly.Vertices[i + 1],
                                              ref _center, ref _rx, ref _ry, ref _start, ref _end, ref _rotation ) )
                            {
                                _addEllipseArc( ref _struct, _center, _rx, _ry, _start, _end, _rotation, 90, _struct.shp );
                            }
                            else
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i] ) );
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i + 1] ) );
                            }
                        }
                        // Closing segment from the last vertex back to the first, curved when the
                        // last vertex carries a bulge. The first vertex is then added once more
                        // below.
                        if ( ( _poly.Flags & 1 ) == 1 )
                        {
                            if ( _bulgeToArc( ref _struct, _poly.Vertices[i], _poly.Vertices[0],
                                              ref _center, ref _rx, ref _ry, ref _start, ref _end, ref _rotation ) )
                            {
                                _addEllipseArc( ref _struct, _center, _rx, _ry, _start, _end, _rotation, 90, _struct.shp );
                            }
                            else
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_cnt - 1] ) );
                            }
                        }
                        if ( ( _poly.Flags & 1 ) == 1 )
                        {
                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[0] ) );
                        }
                    }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Copies the MLine's vertex list into one part in order, after replacing a zero
            /// extrusion with (0,0,1) on the record, as the polylines do.
            /// </summary>
            internal static void _importMLine( ref CBuildStruct _struct,
                                               gxRecord _record
                                             )
            {
                gxMLine _mline = (gxMLine)_record;

                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                if ( _mline.Extrusion.X == 0.0 && _mline.Extrusion.Y == 0.0 && _mline.Extrusion.Z == 0.0 )
                {
                    _mline.Extrusion.Z = 1.0;
                }
                _setExtrusion( ref _struct, _mline.Extrusion );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                for ( int i = 0; i <= _mline.VertexCount - 1; i++ )
                {
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _mline.Vertices[i] ) );
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

        #endregion

        #region font converter

            /// <summary>
            /// Entry point for text conversion. It sets up a fresh _convertStruct for the raw
            /// string and returns the markup from _convertDWGFont; a null or empty string yields an
            /// empty result.
            /// </summary>
            internal static string _importText( ref CBuildStruct _struct,
                                                string _txt
                                              )
            {
                _convertStruct _s;
                string _formattedText;

                _s = new _convertStruct();
                _s.lineName = _txt;
                _formattedText = _convertDWGFont( ref _struct, ref _s );

                return _formattedText;
            }

            /// <summary>
            /// Advances one character. Past the end c becomes '\0', which stops _convertReadValue,
            /// and every later call keeps returning '\0'.
            /// </summary>
            internal static void _convertNextChar( ref CBuildStruct _struct,
                                                   ref _convertStruct _s
                                                 )
            {
                _s.iPos++;
                if ( _s.iPos < 0 + _s.len )
                    _s.c = _s.lineName[_s.iPos];
                else
                    _s.c = '\0';
            }

            /// <summary>
            /// Collects the argument of a formatting code into codevalue. Starting on the code
            /// letter, it advances and appends until ';' or the end, leaving c on the ';' for the
            /// caller's shared advance to skip. For example, at 'f' in \fArial|b1; it collects
            /// Arial|b1.
            /// </summary>
            internal static void _convertReadValue( ref CBuildStruct _struct,
                                                    ref _convertStruct _s
                                                  )
            {
                _s.codevalue.Clear();
                while ( _s.c != ';' && _s.c != '\0' )
                {
                    _convertNextChar( ref _struct, ref _s );
                    if ( _s.c != ';' )
                        _s.codevalue.Append( _s.c );
                }
            }

            /// <summary>
            /// Single-pass state machine over lineName that copies plain characters and rewrites
            /// codes into tags such as &lt;FNT&gt;, &lt;B&gt;, &lt;I&gt;, &lt;U&gt;, &lt;CLR&gt;
            /// and &lt;BR&gt;. Closing tags for font and colour are queued in revert and flushed at
            /// '}' or at the next font code. For example, {\fArial|b1;Hi} becomes &lt;FNT
            /// NAME="Arial"&gt;&lt;B&gt;Hi&lt;/FNT&gt;.
            /// </summary>
            internal static string _convertDWGFont( ref CBuildStruct _struct,
                                                    ref _convertStruct _s
                                                  )
            {
                int i;
                string Result;
                object _obj;

                Result = string.Empty;
                _s.iPos = 0;
                // Null or empty input returns before any buffer is created, so the finally block
                // below only ever runs with buffers in place.
                _s.len = _s.lineName?.Length ?? 0;
                if ( _s.len == 0 )
                    return Result;

                // Parsing starts on the first character; every later character is read through
                // _convertNextChar.
                _s.c = _s.lineName[_s.iPos];
                _s.state = 0;
                _s.text = new StringBuilder();
                _s.codevalue = new StringBuilder();
                _s.tkn = new DRAROVEL_Tokenizer();
                _s.revert = new TStringList();

                try
                {
                    while ( _s.iPos < 0 + _s.len )
                    {
                        switch ( _s.state )
                        {
                            // State 0 only switches to state 1, and the loop continues on the same
                            // character.
                            case 0:
                                _s.state = 1;
                                continue;
                            case 1:
                                // Opening braces are dropped. A closing brace emits all queued
                                // closing tags in the order they were queued and empties the
                                // queue.
                                if ( _s.c == '{' )
                                {
                                    _convertNextChar( ref _struct, ref _s );
                                }
                                else
                                    if ( _s.c == '}' )
                                {
                                    for ( i = 0; i <= _s.revert.Count - 1; i += 1 )
                                    {
                                        _s.text.Append( _s.revert[i] );
                                    }
                                    _s.revert.Clear();

                                    _convertNextChar( ref _struct, ref _s );
                                }
                                else
                                    if ( _s.c == '\\' )
                                {
                                    _s.state = 3;
                                    _convertNextChar( ref _struct, ref _s );
                                }
                                else
                                    if ( _s.c == '%' )
                                {
                                    // The three characters from Copy at the current position are
                                    // upper-cased, so lower-case codes match too, and compared
                                    // with %%C, %%D, %%P, %%U and %%O. A match appends a diameter
                                    // sign, degree sign or plus-minus sign for the first three,
                                    // </U> for %%U and nothing for %%O, then skips three
                                    // characters. Anything else skips only the '%'.
                                    _s.special = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Copy( _s.lineName, _s.iPos, 3 ) );
                                    if ( _s.special == "%%C" )
                                    {
                                        _s.text.Append( '⌀' );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                        if ( _s.special == "%%D" )
                                    {
                                        _s.text.Append( '°' );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                        if ( _s.special == "%%P" )
                                    {
                                        _s.text.Append( '±' );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                            if ( _s.special == "%%U" )
                                    {
                                        _s.text.Append( "</U>" );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                                if ( _s.special == "%%O" )
                                    {
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                    {
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    _s.state = 1;
                                }
                                else
                                {
                                    // Any other character is copied as is by state 4.
                                    _s.state = 4;
                                }
                                continue;
                            case 3:
                                // State 3 starts on the letter after the backslash. Every branch
                                // ends at the shared advance below, which steps past that letter
                                // or past the ';' where a value reader stopped.
                                _s.code = _s.c;
                                if ( _s.code == 'f' || _s.code == 'F' )
                                {
                                    // Font code. Pending closing tags are flushed first, then the
                                    // value is split into tokens, the first being the font name;
                                    // its closing </FNT> is queued.
                                    _convertReadValue( ref _struct, ref _s );
                                    for ( i = 0; i <= _s.revert.Count - 1; i += 1 )
                                    {
                                        _s.text.Append( _s.revert[i] );
                                    }
                                    _s.revert.Clear();
                                    // Tokens are split on '|' only, so Arial|b1|i0 gives the name
                                    // Arial, then bold on and italic off. Tokens other than b1,
                                    // b0, i1 and i0 after the name are ignored.
                                    _s.tkn.Execute( _s.codevalue.ToString(), new char[] { '|' } );
                                    for ( i = 0; i <= _s.tkn.Result.Count - 1; i += 1 )
                                    {
                                        if ( i == 0 )
                                        {
                                            _s.text.Append(
                                                LorlaRel.RTL.__Global.Format( "<FNT NAME=\"%s\">", new object[] { _s.tkn.Result[0] } )
                                                );
                                            _s.revert.Add( "</FNT>" );
                                        }
                                        else
                                                    if ( _s.tkn.Result[i] == "b1" )
                                        {
                                            _s.text.Append( "<B>" );
                                        }
                                        else
                                                        if ( _s.tkn.Result[i] == "b0" )
                                        {
                                            _s.text.Append( "</B>" );
                                        }
                                        else
                                                            if ( _s.tkn.Result[i] == "i1" )
                                        {
                                            _s.text.Append( "<I>" );
                                        }
                                        else
                                                                if ( _s.tkn.Result[i] == "i0" )
                                        {
                                            _s.text.Append( "</I>" );
                                        }
                                    }
                                }
                                else
                                    if ( _s.code == 's' || _s.code == 'S' )
                                {
                                    // S values are copied into the text unchanged, while the A, p,
                                    // Q, H, W and T values are read and dropped.
                                    _convertReadValue( ref _struct, ref _s );
                                    _s.text.Append( _s.codevalue.ToString() );
                                }
                                else
                                    if ( _s.code == 'a' || _s.code == 'A' )
                                {
                                    _convertReadValue( ref _struct, ref _s );
                                }
                                else
                                    if ( _s.code == 'c' || _s.code == 'C' )
                                {
                                    // Colour code. An integer from 0 to 255 opens a <CLR> tag and
                                    // queues </CLR>, and a value that does not parse or is out of
                                    // range is consumed and ignored.
                                    _convertReadValue( ref _struct, ref _s );
                                    if ( LorlaRel.RTL.__Global.TryStrToInt( _s.codevalue.ToString(), out _s.cval ) )
                                    {
                                        if ( _s.cval >= 0 && _s.cval < 256 )
                                        {
                                            // GetAcadColor maps the index through the model, and
                                            // the tag carries the resulting red, green and blue
                                            // bytes.
                                            _s.color = _struct.dwgModel.GetAcadColor( _s.cval );
                                            _s.text.Append(
                                                LorlaRel.RTL.__Global.Format( "<CLR red=\"%d\" green=\"%d\" blue=\"%d\">",
                                                        new object[] { _s.color.R,
                                                                       _s.color.G,
                                                                       _s.color.B
                                                                     }
                                                             )
                                                );
                                            _s.revert.Add( "</CLR>" );
                                        }
                                    }
                                }
                                else
                                        if ( _s.code == 'L' )
                                {
                                    // L and l map to underline on and off. O, o, K, k and X are
                                    // dropped, P becomes <BR>, ~ a space, and a doubled backslash
                                    // a single backslash.
                                    _s.text.Append( "<U>" );
                                }
                                else
                                            if ( _s.code == 'l' )
                                {
                                    _s.text.Append( "</U>" );
                                }
                                else
                                            if ( _s.code == 'O' || _s.code == 'o' || _s.code == 'K' || _s.code == 'k' )
                                {
                                }
                                else
                                                if ( _s.code == 'P' )  // so called new line
                                {
                                    _s.text.Append( "<BR>" );
                                }
                                else
                                                    if ( _s.code == 'p' )
                                {
                                    _convertReadValue( ref _struct, ref _s );
                                }
                                else
                                                        if ( _s.code == 'X' )
                                {
                                }
                                else
                                                        if ( _s.code == 'Q' || _s.code == 'H' || _s.code == 'W' || _s.code == 'T' )
                                {
                                    _convertReadValue( ref _struct, ref _s );
                                }
                                else
                                                            if ( _s.code == '~' )
                                {
                                    _s.text.Append( ' ' );
                                }
                                else
                                                                if ( _s.code == '\\' )
                                {
                                    _s.text.Append( '\\' );
                                }
                                else
                                                                    if ( _s.code == 'U' )
                                {
                                    // Unicode escape. After U+, the four characters from Copy are
                                    // parsed by StrToIntDef with a $ prefix, falling back to 0,
                                    // and appended as one char. Three more advances plus the
                                    // shared one skip past the digits. Without '+', the backslash,
                                    // the U and the next character are kept as text.
                                    _convertNextChar( ref _struct, ref _s );
                                    if ( _s.c == '+' )
                                    {
                                        _convertNextChar( ref _struct, ref _s );
                                        _s.hex = LorlaRel.RTL.__Global.StrToIntDef( string.Concat( "$", LorlaRel.RTL.__Global.Copy( _s.lineName, _s.iPos, 4 ) ), 0 );
                                        _s.text.Append( (char)(short)( _s.hex ) );

                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                        _convertNextChar( ref _struct, ref _s );
                                    }
                                    else
                                    {
                                        _s.text.Append( '\\' );
                                        _s.text.Append( 'U' );
                                        _s.text.Append( _s.c );
                                    }
                                }
                                else
                                {
                                    // Unknown codes are kept literally as a backslash followed by
                                    // the letter.
                                    _s.text.Append( '\\' );
                                    _s.text.Append( _s.c );
                                }

                                _convertNextChar( ref _struct, ref _s );
                                _s.state = 1;
                                continue;
                            case 4:
                                // Plain character; the state returns to 1 for the next one.
                                _s.text.Append( _s.c );
                                _convertNextChar( ref _struct, ref _s );
                                _s.state = 1;
                                continue;
                        }
                    }
                }
                finally
                {
                    // The result is read from text before text is released. Each helper goes
                    // through an object local because FreeObject takes a ref object.
                    Result
                    = _s.text.ToString();
                    _obj = _s.codevalue;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _s.codevalue = (StringBuilder)_obj;
                    _obj = _s.text;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _s.text = (StringBuilder)_obj;
                    _obj = _s.tkn;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _s.tkn = (DRAROVEL_Tokenizer)_obj;
                    _obj = _s.revert;
                    LorlaRel.RTL.__Global.FreeObject( ref _obj );
                    _s.revert = (TStringList)_obj;
                }

                return Result;
            }

        #endregion

        #region import text and areas

            /// <summary>
            /// Text, MText, Attrib and AttDef records all arrive here and become a point shape
            /// carrying a label. Styling and routing run first, then the label size, rotation, the
            /// DWG_LABEL field and the label position are set.
            /// </summary>
            internal static void _importText( ref CBuildStruct _struct,
                                              gxRecord _record
                                            )
            {
                gxText _txt = (gxText)_record;

                _setExtrusion( ref _struct, _txt.Extrusion );

                // A new point shape is created even when another shape is open.
                _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _txt.InsertionPoint ) );
                _struct.shp.Unlock();

                _importRecordParams( ref _struct, _struct.shp, _record );

                // The font size is 0.7 times the text height, written with a dot decimal separator
                // and the mu suffix, so a height of 10 gives a size value of 7.
                _struct.shp.Params.Labels.FontSizeAsText = "SIZE:" + LorlaRel.RTL.__Global.DotFloatToStr( _txt.Height * 7.0 / 10.0 ) + "mu";
                _struct.shp.Params.Labels.Width = -999999;
                // The DWG rotation is negated for the label, and a zero rotation leaves Rotate
                // untouched.
                if ( _txt.Rotation != 0 )
                {
                    _struct.shp.Params.Labels.Rotate = -_txt.Rotation;
                }
                // Only non-empty text is converted and stored in DWG_LABEL, the field every
                // sublayer labels by.
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( _txt.Text ) )
                {
                    _struct.shp.SetField( "DWG_LABEL", _importText( ref _struct, _txt.Text ) );
                }
                DRAROVEL_LabelPosition _lb;
                DRAROVEL_LabelPosition _v = DRAROVEL_LabelPosition.MiddleCenter;
                DRAROVEL_LabelPosition _xAlign = _v;
                _lb = _xAlign;
                // Horizontal values 0, 3 and 5 place the label right of the point, 1 and 4 centre
                // it, and 2 places it left. Vertical 1 moves it up, 3 down, and 0 or 2 keep it in
                // the middle. Unlisted values keep MiddleCenter.
                switch ( (int)_txt.HorizontalAlign )
                {
                    case 0:
                    case 3:
                    case 5:
                        switch ( (int)_txt.VerticalAlign )
                        {
                            case 0:
                            case 2:
                                _v = DRAROVEL_LabelPosition.MiddleRight;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 1:
                                _v = DRAROVEL_LabelPosition.UpRight;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 3:
                                _v = DRAROVEL_LabelPosition.DownRight;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                        }
                        break;
                    case 1:
                    case 4:
                        switch ( (int)_txt.VerticalAlign )
                        {
                            case 0:
                            case 2:
                                _v = DRAROVEL_LabelPosition.MiddleCenter;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 1:
                                _v = DRAROVEL_LabelPosition.UpCenter;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 3:
                                _v = DRAROVEL_LabelPosition.DownCenter;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                        }
                        break;
                    case 2:

                        switch ( (int)_txt.VerticalAlign )
                        {
                            case 0:
                            case 2:
                                _v = DRAROVEL_LabelPosition.MiddleLeft;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 1:
                                _v = DRAROVEL_LabelPosition.UpLeft;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                            case 3:
                                _v = DRAROVEL_LabelPosition.DownLeft;
                                _xAlign = _v;
                                _lb = _xAlign;
                                break;
                        }
                        break;
                }
                // The position is written to the params of the shape's layer, not of the shape. It
                // is therefore shared by all shapes of that sublayer, and the last text imported
                // into the sublayer decides it.
                if ( _struct.shp.Layer.Params.Labels.Position != _lb )
                {
                    _struct.shp.Layer.Params.Labels.Position = _lb;
                }
            }

            /// <summary>
            /// Solid and Trace records become a new polygon shape with the four corners added in
            /// Corner1 to Corner4 order; no closing point is added here.
            /// </summary>
            internal static void _importSolid( ref CBuildStruct _struct,
                                               gxRecord _record
                                             )
            {
                gxSolid _solid = (gxSolid)_record;

                _setExtrusion( ref _struct, _solid.Extrusion );

                _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _solid.Corner1 ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _solid.Corner2 ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _solid.Corner3 ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _solid.Corner4 ) );
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// A fourth corner equal to the third is skipped, so a triangular face yields a
            /// three-point polygon.
            /// </summary>
            internal static void _importFace3D( ref CBuildStruct _struct,
                                                gxRecord _record
                                              )
            {
                gxFace3D _face = (gxFace3D)_record;

                _setExtrusion( ref _struct, _face.Extrusion );

                _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _face.Corner1 ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _face.Corner2 ) );
                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _face.Corner3 ) );
                if ( !__Global.GisIsSamePoint3D( _face.Corner3, _face.Corner4 ) )
                {
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _face.Corner4 ) );
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

        #endregion

        #region splines

            /// <summary>
            /// Add points of a cubic B-spline to a shape.
            /// </summary>
            internal static void _addBSpline( ref CBuildStruct _struct,
                                              DRAROVEL_Shape _shp,
                                              TList<DRAROVEL_Point3D> _controlPoints,
                                              int _count,
                                              TList<double> _knots,
                                              int _knotCount
                                            )
            {
                // Draws a cubic B-spline by adding the first and last control points exactly and
                // sampling each knot span from index 3 to _count - 1 in 25 equal steps. Spans of
                // zero length are skipped. For example, knots 0,0,0,0,1,1,1,1 with four control
                // points give one span at i = 3 with step 0.04, sampled at t = 0, 0.04, … below 1.
                NURBSS_CONTROL_POINTS _nurbs = new NURBSS_CONTROL_POINTS();
                double _step, _t;

                _nurbs._knot = _knots;
                _nurbs._knotCount = _knotCount;
                _nurbs._cp = _controlPoints;

                _shp.AddPoint3D( _uprojFromDXF( ref _struct, _nurbs._cp[0] ) );
                for ( int i = 3; i <= _count - 1; i++ )
                {
                    // The guard keeps knot[i + 1] within the knot count. When it fails the step is
                    // 0 and the while loop does not run.
                    if ( i + 1 < _nurbs._knotCount )
                        _step = ( _nurbs._knot[i + 1] - _nurbs._knot[i] ) / 25.0;
                    else
                        _step = 0.0;

                    _t = _nurbs._knot[i];
                    // Sampling is half-open per span: t starts at knot[i] and stops before knot[i
                    // + 1], which the next span or the final control point covers.
                    while ( _step > 0.0 && _t < _nurbs._knot[i + 1] )
                    {
                        _shp.AddPoint3D( _uprojFromDXF( ref _struct, _bsplinePoint( ref _struct, ref _nurbs, i, _t ) ) );
                        _t += _step;
                    }
                }
                _shp.AddPoint3D( _uprojFromDXF( ref _struct, _nurbs._cp[_count - 1] ) );
            }

            /// <summary>
            /// B-spline basis function.
            /// </summary>
            internal static double _bsplineBasis( ref CBuildStruct _struct,
                                                  ref NURBSS_CONTROL_POINTS _nurbs,
                                                  int _degree,
                                                  int _index,
                                                  double _t
                                                )
            {
                // Cox–de Boor recursion for the basis function of the given degree at t. Degree 0
                // is 1 on the half-open interval [knot[index], knot[index + 1]) and 0 elsewhere.
                // Terms whose knot index would reach _knotCount, and terms with a zero denominator
                // from repeated knots, count as 0.
                double _left = 0.0;
                double _leftDen;
                double _right = 0.0;
                double _rightDen;

                if ( _degree == 0 )
                {
                    if ( _nurbs._knot[_index] <= _t && _t < _nurbs._knot[_index + 1] )
                        return 1.0;
                    else
                        return 0.0;
                }

                // Bounds check: knot[index + degree] is read only when that index is below
                // _knotCount; the right-hand term checks index + degree + 1 the same way.
                if ( _index + _degree < _nurbs._knotCount )
                {
                    _leftDen = _nurbs._knot[_index + _degree] - _nurbs._knot[_index];
                    _left = ( _t - _nurbs._knot[_index] ) *
                            _bsplineBasis( ref _struct, ref _nurbs, _degree - 1, _index, _t );
                }
                else
                    _leftDen = 0.0;

                if ( _leftDen == 0.0 )
                    _left = 0.0;
                else
                    _left /= _leftDen;

                if ( _index + _degree + 1 < _nurbs._knotCount )
                {
                    _rightDen = _nurbs._knot[_index + _degree + 1] - _nurbs._knot[_index + 1];
                    _right = ( _nurbs._knot[_index + _degree + 1] - _t ) *
                             _bsplineBasis( ref _struct, ref _nurbs, _degree - 1, _index + 1, _t );
                }
                else
                    _rightDen = 0.0;

                if ( _rightDen == 0.0 )
                    _right = 0.0;
                else
                    _right /= _rightDen;

                return _left + _right;
            }

            /// <summary>
            /// Calculate a point of a cubic B-spline.
            /// </summary>
            internal static DRAROVEL_Point3D _bsplinePoint( ref CBuildStruct _struct,
                                                        ref NURBSS_CONTROL_POINTS _nurbs,
                                                        int _span,
                                                        double _t
                                                      )
            {
                double _basis;
                DRAROVEL_Point3D _res = new DRAROVEL_Point3D();

                // Sums the four control points span-3..span, each weighted by its cubic basis
                // value at t; span must be at least 3 so the indexes stay non-negative. With the
                // example knots at t = 0 the weights are 1, 0, 0, 0, giving the first control
                // point.
                _res.X = 0.0;
                _res.Y = 0.0;
                _res.Z = 0.0;
                for ( int i = _span - 3; i <= _span; i++ )
                {
                    _basis = _bsplineBasis( ref _struct, ref _nurbs, 3, i, _t );
                    _res.X = _res.X + _nurbs._cp[i].X * _basis;
                    _res.Y = _res.Y + _nurbs._cp[i].Y * _basis;
                    _res.Z = _res.Z + _nurbs._cp[i].Z * _basis;
                }
                return _res;
            }

            /// <summary>
            /// A spline without control points is drawn through its fit points and smoothed by
            /// Smooth(25, false). Otherwise a gxNurbsCurve is prepared from the degree, control
            /// points, knots and weights. If Prepare succeeds, the curve is sampled at t = 0, 0.04,
            /// … while t &lt; 1 between the exact first and last control points; if it fails, the
            /// control polygon is drawn.
            /// </summary>
            internal static void _importSpline( ref CBuildStruct _struct,
                                                gxRecord _record
                                              )
            {
                gxSpline _spline = (gxSpline)_record;
                gxNurbsCurve _nurbs;
                double _t;
                int i;

                _setExtrusion( ref _struct, _spline.Extrusion );
                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();

                if ( _spline.ControlPointCount == 0 )
                {
                    for ( i = 0; i <= _spline.FitPointCount - 1; i++ )
                    {
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _spline.FitPoints[i] ) );
                    }
                    _struct.shp.Smooth( 25, false );
                }
                else
                {
                    _nurbs = new gxNurbsCurve();
                    try
                    {
                        if ( _nurbs.Prepare( _spline.Degree, _spline.ControlPoints, _spline.Knots, _spline.Weights ) )
                        {
                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _spline.ControlPoints[0] ) );
                            for ( _t = 0.0; _t < 1.0; _t += 0.04 )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _nurbs.PointAt( _t ) ) );
                            }
                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _spline.ControlPoints[_spline.ControlPointCount - 1] ) );
                        }
                        else
                        {
                            for ( i = 0; i <= _spline.ControlPointCount - 1; i++ )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _spline.ControlPoints[i] ) );
                            }
                        }
                    }
                    finally
                    {
                        // The curve helper is released in finally even when Prepare or PointAt
                        // throws.
                        object _obj = _nurbs;
                        LorlaRel.RTL.__Global.FreeObject( ref _obj );
                        _nurbs = (gxNurbsCurve)_obj;
                    }
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

        #endregion

        #region polylines and dimensions

            /// <summary>
            /// Creates a new shape in every case: a MultiPatch for polyface meshes and a line shape
            /// otherwise. 2D and 3D polylines copy their vertices and close on bit 1 of Flags.
            /// Polyface meshes add one part per face. Polygon meshes either trace their grid edges
            /// or, without bit 16, copy the vertices in order.
            /// </summary>
            internal static void _importPolyline( ref CBuildStruct _struct,
                                                  gxRecord _record
                                                )
            {
                gxPolyline _poly = (gxPolyline)_record;
                int i, _m, _n, _mCount, _nCount;

                if ( _poly.Kind == gxPolylineKind.PolyfaceMesh )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ );
                }
                else
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                // A zero extrusion vector is treated as (0,0,1) and written back to the record
                // before the transform gets it.
                if ( _poly.Extrusion.X == 0.0 && _poly.Extrusion.Y == 0.0 && _poly.Extrusion.Z == 0.0 )
                {
                    _poly.Extrusion.Z = 1.0;
                }
                _setExtrusion( ref _struct, _poly.Extrusion );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();

                if ( _poly.Kind == gxPolylineKind.Polyline2D ||
                     _poly.Kind == gxPolylineKind.Polyline3D
                   )
                {
                    for ( i = 0; i <= _poly.VertexCount - 1; i++ )
                    {
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i].Point ) );
                    }
                    if ( _poly.VertexCount > 0 && ( _poly.Flags & 1 ) == 1 )
                    {
                        _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[0].Point ) );
                    }
                }
                else
                    if ( _poly.Kind == gxPolylineKind.PolyfaceMesh )
                    {
                        // Face indices are 1-based into Vertices and Abs drops their sign, so
                        // index 3 or -3 maps to Vertices[2]. A face whose first or second index is
                        // 0 is skipped. A zero third or fourth index just gives a shorter ring, so
                        // a triangle has three points.
                        for ( i = 0; i <= _poly.FaceCount - 1; i++ )
                        {
                            if ( _poly.Faces[i].Indices[0] == 0 || _poly.Faces[i].Indices[1] == 0 )
                                continue;

                            _struct.shp.AddPart();
                            if ( _poly.Faces[i].Indices[0] != 0 )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[LorlaRel.RTL.__Global.Abs( (int)_poly.Faces[i].Indices[0] ) - 1].Point ) );
                            }
                            if ( _poly.Faces[i].Indices[1] != 0 )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[LorlaRel.RTL.__Global.Abs( (int)_poly.Faces[i].Indices[1] ) - 1].Point ) );
                            }
                            if ( _poly.Faces[i].Indices[2] != 0 )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[LorlaRel.RTL.__Global.Abs( (int)_poly.Faces[i].Indices[2] ) - 1].Point ) );
                            }
                            if ( _poly.Faces[i].Indices[3] != 0 )
                            {
                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[LorlaRel.RTL.__Global.Abs( (int)_poly.Faces[i].Indices[3] ) - 1].Point ) );
                            }
                        }
                    }
                    else
                        if ( _poly.Kind == gxPolylineKind.PolygonMesh )
                        {
                            // Grid walk over vertices stored row by row at index m·nCount + n,
                            // where non-zero smooth counts replace MCount and NCount. Each vertex
                            // emits its segment to the next row and to the next column as point
                            // pairs in one part. Bit 1 of Flags links the last row to the first,
                            // and bit 32 the last column to the first. For example, in a 2×2 grid
                            // vertex 0 emits 0–2 and 0–1.
                            if ( ( _poly.Flags & 16 ) == 16 )
                            {
                                if ( _poly.SmoothMCount != 0 )
                                    _mCount = _poly.SmoothMCount;
                                else
                                    _mCount = _poly.MCount;
                                if ( _poly.SmoothNCount != 0 )
                                    _nCount = _poly.SmoothNCount;
                                else
                                    _nCount = _poly.NCount;

                                for ( _m = 0; _m <= _mCount - 1; _m++ )
                                {
                                    for ( _n = 0; _n <= _nCount - 1; _n++ )
                                    {
                                        if ( _m < _mCount - 1 )
                                        {
                                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount + _n].Point ) );
                                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[( _m + 1 ) * _nCount + _n].Point ) );
                                        }
                                        else
                                            if ( ( _poly.Flags & 1 ) == 1 )
                                            {
                                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount + _n].Point ) );
                                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_n].Point ) );
                                            }
                                        if ( _n < _nCount - 1 )
                                        {
                                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount + _n].Point ) );
                                            _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount + _n + 1].Point ) );
                                        }
                                        else
                                            if ( ( _poly.Flags & 32 ) == 32 )
                                            {
                                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount + _n].Point ) );
                                                _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[_m * _nCount].Point ) );
                                            }
                                    }
                                }
                            }
                            else
                            {
                                for ( i = 0; i <= _poly.VertexCount - 1; i++ )
                                {
                                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _poly.Vertices[i].Point ) );
                                }
                            }
                        }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Ordinate and radial dimensions become a straight segment from DefPoint1 to
            /// DefPoint2, while aligned and linear ones go through _addDimensionLine with all four
            /// definition points transformed first.
            /// </summary>
            internal static void _importDimension( ref CBuildStruct _struct,
                                                   gxRecord _record
                                                 )
            {
                gxDimension _dim = (gxDimension)_record;

                _setExtrusion( ref _struct, _dim.Extrusion );
                if ( _struct.shp == null )
                {
                    _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                }
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                _struct.shp.AddPart();
                if ( _dim.RecordType == gxRecordType.DimensionOrdinate ||
                     _dim.RecordType == gxRecordType.DimensionRadial
                   )
                {
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _dim.DefPoint1 ) );
                    _struct.shp.AddPoint3D( _uprojFromDXF( ref _struct, _dim.DefPoint2 ) );
                }
                else
                {
                    _addDimensionLine( ref _struct,
                                       _uprojFromDXF( ref _struct, _dim.DefPoint1 ),
                                       _uprojFromDXF( ref _struct, _dim.DefPoint2 ),
                                       _uprojFromDXF( ref _struct, _dim.DefPoint3 ),
                                       _uprojFromDXF( ref _struct, _dim.DefPoint4 ),
                                       _struct.shp
                                     );
                }
                _struct.shp.Unlock();

                // Styling runs before the symbol and label settings, so the label colours copied
                // from Line.Color below are the final line colour.
                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );

                if ( _dim.RecordType == gxRecordType.DimensionRadial )
                {
                    // Radial dimensions get a line symbol and their converted Text as DWG_LABEL.
                    _struct.shp.Params.Line.Symbol = __Global.SymbolList().Prepare( "&L(-120S)L(40S)I(0 40S 80S -40S -80S -40S 0 80S)" );
                    _struct.shp.SetField( "DWG_LABEL", _importText( ref _struct, _dim.Text ) );
                }
                else
                    if ( _dim.RecordType != gxRecordType.DimensionOrdinate )
                    {
                        // Aligned and linear dimensions get a line symbol and a label taken from
                        // the shape's GIS_LENGTH field, following the line and coloured like it.
                        _struct.shp.Params.Line.Symbol = __Global.SymbolList().Prepare( "&D(0 100S)D(0 -200S)D(0 100S)I(0 0 80S 20S 0 -40S -80S 20S)M(80S 0)L(40S)L(-120S)L(40S)I(0 20S 80S -20S -80S -20S 0 40S)G(100%)D(0 80S)D(0 -160S)D(0 80S)" );
                        _struct.shp.Params.Labels.Field = "GIS_LENGTH";
                        _struct.shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                        _struct.shp.Params.Labels.Color = _struct.shp.Params.Line.Color;
                        _struct.shp.Params.Labels.FontColor = _struct.shp.Params.Line.Color;
                    }
            }

        #endregion

        #region dispatch

            /// <summary>
            /// Dispatches one record to the importer for its type, and unlisted types add nothing.
            /// Afterwards the shape in _struct.shp gets DWG_HANDLE and DWG_LAYER. For hatch edges
            /// that shape is the hatch polygon, so the fields are written once per edge, and the
            /// outer hatch record's values are written last.
            /// </summary>
            internal static void _importRecord( ref CBuildStruct _struct,
                                                gxRecord _record
                                              )
            {
                switch ( _record.RecordType )
                {
                    case gxRecordType.Point:
                        _importPoint( ref _struct, _record );
                        break;
                    case gxRecordType.Line:
                    case gxRecordType.Ray:
                    case gxRecordType.XLine:
                        _importLine( ref _struct, _record );
                        break;
                    case gxRecordType.Insert:
                        _importInsert( ref _struct, _record );
                        break;
                    case gxRecordType.Circle:
                        _importCircle( ref _struct, _record );
                        break;
                    case gxRecordType.Arc:
                        _importArc( ref _struct, _record );
                        break;
                    case gxRecordType.Ellipse:
                        _importEllipse( ref _struct, _record );
                        break;
                    case gxRecordType.LwPolyline:
                        _importLwPolyline( ref _struct, _record );
                        break;
                    case gxRecordType.AttDef:
                    case gxRecordType.Attrib:
                    case gxRecordType.MText:
                    case gxRecordType.Text:
                        _importText( ref _struct, _record );
                        break;
                    case gxRecordType.Solid:
                    case gxRecordType.Trace:
                        _importSolid( ref _struct, _record );
                        break;
                    case gxRecordType.Face3D:
                        _importFace3D( ref _struct, _record );
                        break;
                    case gxRecordType.Spline:
                        _importSpline( ref _struct, _record );
                        break;
                    case gxRecordType.Polyline:
                        _importPolyline( ref _struct, _record );
                        break;
                    case gxRecordType.Hatch:
                        _importHatch( ref _struct, _record );
                        break;
                    case gxRecordType.MLine:
                        _importMLine( ref _struct, _record );
                        break;
                    case gxRecordType.DimensionAligned:
                    case gxRecordType.DimensionLinear:
                    case gxRecordType.DimensionOrdinate:
                    case gxRecordType.DimensionRadial:
                        _importDimension( ref _struct, _record );
                        break;
                }

                if ( _struct.shp != null )
                {
                    _struct.shp.SetField( "DWG_HANDLE", _record.Handle );
                    // The layer name is read after _importRecordParams has routed the shape, so it
                    // is the sublayer name when a layer was found for the record.
                    _struct.shp.SetField( "DWG_LAYER", _struct.shp.Layer.Name );
                }
            }

            /// <summary>
            /// Imports every edge of every path through _importRecord. Because shp is already
            /// non-null, edges handled by the line-like importers each add a part to this polygon.
            /// Null path lists and null edge lists are skipped, and the polygon is styled from the
            /// hatch record last.
            /// </summary>
            internal static void _importHatch( ref CBuildStruct _struct,
                                               gxRecord _record
                                             )
            {
                gxHatch _hatch = (gxHatch)_record;

                _setExtrusion( ref _struct, _hatch.Extrusion );
                // A new polygon replaces any open shape. No part is opened here, because the edge
                // importers open their own.
                _struct.shp = _struct.mw.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ );
                _struct.shp.Lock( DRAROVEL_Lock.Projection );
                if ( _hatch.Paths != null )
                {
                    foreach ( gxHatchPath _path in _hatch.Paths )
                    {
                        if ( _path.Edges == null )
                            continue;

                        foreach ( gxRecord _edge in _path.Edges )
                        {
                            _importRecord( ref _struct, _edge );
                        }
                    }
                }
                _struct.shp.Unlock();

                _importRecordParams( ref _struct,
                                     _struct.shp,
                                     _record
                                   );
            }

            /// <summary>
            /// Expands a block reference. The current matrix is saved, the insertion point, X and Y
            /// scale and rotation are applied, the block's base point is applied against the saved
            /// matrix, and the block's records are imported through _importRecord. The finally
            /// block removes the block from blockStack and restores the saved matrix, so nested
            /// inserts compose and unwind even on exceptions.
            /// </summary>
            internal static void _importInsert( ref CBuildStruct _struct,
                                                gxRecord _record
                                              )
            {
                gxInsert _insert;
                gxModelBlock _block = null;
                bool _entered = false;
                double[,] _t = new double[4, 4];
                // Matrix in effect before this insert. It is restored in finally and passed as the
                // base when the block base point is applied.
                _t = _struct.dwgTransform.StoreMatrix();

                if ( _struct.blockStack == null )
                    _struct.blockStack = new HashSet<gxModelBlock>();

                try
                {
                    _insert = (gxInsert)_record;
                    _struct.dwgTransform.SetInsertion( _insert.InsertionPoint,
                                                       _insert.ScaleX,
                                                       _insert.ScaleY,
                                                       _insert.Rotation
                                                     );
                    _block = _struct.dwgModel.GetBlock( _insert.BlockName );
                    // HashSet.Add returns false when the block is already being expanded, so a
                    // self-referencing insert is skipped and leaves no shape. _entered ensures
                    // that only a block added here is removed afterwards.
                    if ( _block != null && _struct.blockStack.Add( _block ) )
                    {
                        _entered = true;
                        // The block has own coordinate system so we must
                        // transform this too.
                        _struct
                            .dwgTransform
                            .ApplyBlockBase( _block.BasePoint, _t );

                        if ( _block.Records != null )
                        {
                            foreach ( gxRecord _irecord in _block.Records )
                            {
                                _importRecord( ref _struct, _irecord );

                                // Child records coloured by layer on layer "0", or coloured by
                                // block, are restyled from the insert record and so take the
                                // insert's style. _importRecordParams skips a null shape and
                                // raises ExtendedDataEvent again for a restyled one.
                                if ( _irecord.Style.Color.Method == gxColorMethod.ByLayer )
                                {
                                    if ( _irecord.Layer != null && _irecord.Layer.Name == "0" )
                                    {
                                        _importRecordParams( ref _struct,
                                                             _struct.shp,
                                                             _insert
                                                           );
                                    }
                                }
                                else
                                    if ( _irecord.Style.Color.Method == gxColorMethod.ByBlock )
                                    {
                                        _importRecordParams( ref _struct,
                                                             _struct.shp,
                                                             _insert
                                                           );
                                    }

                                // Reset so that the next block record starts its own shape and the
                                // caller does not receive a block child as the current shape.
                                _struct.shp = null;
                            }
                        }
                    }
                    else
                    {
                        // A block name that is not found, or a block already being expanded,
                        // leaves no shape from this insert.
                        _struct.shp = null;
                    }
                }
                finally
                {
                    if ( _entered )
                        _struct.blockStack.Remove( _block );
                    _struct.dwgTransform.RestoreMatrix( _t );
                }
            }

        #endregion

        #region sublayers

            /// <summary>
            /// Creates one sublayer per model layer, named after it and linked to this layer as
            /// parent. Each sublayer is seeded from the parent's params, then restyled from the
            /// layer's colour, line type and truncated line weight. The gxLayer Tag is pointed at
            /// the sublayer, which is how _importRecordParams later routes shapes.
            /// </summary>
            internal static void _buildSubLayers( ref CBuildStruct _struct )
            {
                DRAROVEL_LayerSublayerVector _sub;
                DRAROVEL_Color _bkg, _color;
                byte _r, _g, _b, _br, _bg, _bb;

                // An existing SubLayers list is kept and appended to. When the model has no
                // layers, the method returns with only the list in place.
                if ( _struct.mw.SubLayers == null )
                {
                    _struct.mw.SubLayers = new TObjectList<DRAROVEL_LayerAbstract>( false );
                }

                if ( _struct.dwgModel.Layers == null )
                    return;

                foreach ( KeyValuePair<string, gxLayer> _pair in _struct.dwgModel.Layers )
                {
                    _sub = new DRAROVEL_LayerSublayerVector();
                    _sub.Name = _pair.Value.Name;
                    _sub.Caption = _pair.Value.Name;
                    // Invisible DWG layers give inactive sublayers.
                    _sub.Active = _pair.Value.Visible;
                    _sub.Viewer = _struct.mw.Viewer;
                    _sub.SupportedShapes = DRAROVEL_ShapeType.Point |
                                           DRAROVEL_ShapeType.MultiPoint |
                                           DRAROVEL_ShapeType.Arc |
                                           DRAROVEL_ShapeType.Polygon;
                    // Params are copied from the parent first, so any setting not overridden below
                    // matches the main layer.
                    _sub.Params.Assign( _struct.mw.Params );
                    _sub.IgnoreShapeParams = _struct.mw.IgnoreShapeParams;
                    _sub.UseParentParams = false;
                    _sub.ParentLayer = _struct.mw;
                    _struct.mw.SubLayers.Add( _sub );

                    if ( _struct.mw.Viewer != null )
                        _bkg = _struct.mw.Viewer.Ref.Color;
                    else
                        _bkg = DRAROVEL_Color.Black;

                    // Same background contrast fix as in _importRecordParams, so a sublayer and a
                    // shape with the same raw colour end up with the same adjusted colour.
                    _color = _pair.Value.Style.Color.Value;
                    _r = _color.R;
                    _g = _color.G;
                    _b = _color.B;
                    _br = _bkg.R;
                    _bg = _bkg.G;
                    _bb = _bkg.B;
                    if ( LorlaRel.RTL.__Global.Abs( _br - _r ) < 16 &&
                         LorlaRel.RTL.__Global.Abs( _bg - _g ) < 16 &&
                         LorlaRel.RTL.__Global.Abs( _bb - _b ) < 16
                       )
                    {
                        _color = DRAROVEL_Color.FromRGB( (byte)( _r ^ _br ),
                                                     (byte)( _g ^ _bg ),
                                                     (byte)( _b ^ _bb )
                                                   );
                    }

                    // Labels on every sublayer read DWG_LABEL, placed up-right and left-justified,
                    // with duplicates allowed, the allocator off and the marker colour.
                    // _importText may later overwrite the position per sublayer.
                    _sub.Params.Marker.SmartSize = 0;
                    _sub.Params.Marker.Color = _color;
                    _sub.Params.Marker.Size = 1;
                    _sub.Params.Line.Color = _color;
                    _sub.Params.Line.Style = _pair.Value.Style.LineType.PenStyle;
                    _sub.Params.Line.Width = (int)LorlaRel.RTL.__Global.TruncS( _pair.Value.Style.LineWeight.Width );
                    _sub.Params.Area.Color = _color;
                    _sub.Params.Area.OutlineColor = _color;
                    _sub.Params.Area.OutlineStyle = _pair.Value.Style.LineType.PenStyle;
                    _sub.Params.Ground = DRAROVEL_3DGroundType.AboveZero;
                    _sub.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
                    _sub.Params.Labels.Allocator = false;
                    _sub.Params.Labels.Duplicates = true;
                    _sub.Params.Labels.Color = _sub.Params.Marker.Color;
                    _sub.Params.Labels.FontColor = _sub.Params.Marker.Color;
                    _sub.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
                    _sub.Params.Labels.SmartSize = 0;
                    _sub.Params.Labels.Field = "DWG_LABEL";
                    // Tag links the model layer to its sublayer, and the routing cast in
                    // _importRecordParams relies on it.
                    _pair.Value.Tag = _sub;
                }
            }

            internal static void _sortSubLayers( ref CBuildStruct _struct )
            {
                // Sorts by CompareLayerNames once all sublayers exist. The Tag links are object
                // references, so they stay valid after sorting.
                _struct.mw.SubLayers.Sort( new Comparison<DRAROVEL_LayerAbstract>( __Global.CompareLayerNames ) );
            }

        #endregion

        #region MetaClass

        public class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            public static readonly DRAROVEL_LayerDWG.MetaClass Instance;

            /// <summary>
            /// Default constructor. Should never be called by user.
            /// </summary>
            protected internal MetaClass() { }

            static MetaClass()
            {
                Instance = new DRAROVEL_LayerDWG.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_LayerDWG );
            }

            /// <inheritdoc/>
            public override object @new()
            {
                // Returns an unloaded layer; reading happens later in setUp.
                return new DRAROVEL_LayerDWG();
            }
        }
        #endregion

    }
}
