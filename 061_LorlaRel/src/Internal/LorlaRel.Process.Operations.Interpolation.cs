/*
 * Defines two pipeline operations that turn the points of a vector layer into values on a pixel
 * grid, plus a points-only shape list with radius search. The point-cloud operation declares its
 * parameters in Initialize, turns their strings into enumeration values in Execute, and passes
 * them to a DRAROVEL_PointCloudToGrid engine. The kriging operation feeds a
 * DRAROVEL_InterpolationKriging engine with a Gaussian semivariance. Both give Generate the full
 * extents of the source layer and the destination grid and forward busy events to the pipeline.
 * ShapeListPoints must be filled with MoveData before SearchPoints or SearchOrderedDistPoints
 * narrows it around a point.
 */
#pragma warning disable 1591
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;

#region ./Process/Interpolation/LorlaRel.Process.Operations.IDW.pas

namespace Internal
{
    /// <summary>
    ///   <para>
    ///     Pipeline operation converting a point cloud to a grid.
    ///   </para>
    /// </summary>
    internal class PipelineOperationPointCloudToGrid : DRAROVEL_PipelineOperationExtendedAbstract
    {
        /// <summary>
        /// Parameter names shared by Initialize, which declares them, and Execute, which reads them
        /// back, so the two always use the same spelling.
        /// </summary>
        public const string PARAM_ASSIGNMENT = "Assignment";
        public const string PARAM_COORDINATE = "Coordinate";
        public const string PARAM_DEFAULT_VALUE = "DefaultValue";
        public const string PARAM_DEFAULT_VALUE_FORMULA = "DefaultValueFormula";
        public const string PARAM_EXPONENT = "Exponent";
        public const string PARAM_USE_DEFAULT_VALUE = "UseDefaultValue";
        public const string PARAM_WINDOW_SIZE = "WindowSize";

        #region Initialize

        /// <inheritdoc/>
        public override void Initialize()
        {
            var self = this; // limit "static"

            // Runs before the defineParam calls, so the base class's own parameters are declared
            // first.
            base.Initialize();

            // An empty Field is the default, so the operation can run without naming an attribute
            // field.
            self.defineParam(
                "Field", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", ""
            );
            // Defaults to Mean. Execute also falls back to Mean for any text it does not
            // recognise.
            self.defineParam(
                PARAM_ASSIGNMENT, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false,
                "Mean",
                "!Count|First|Last|Min|Max|Mean|Range|IDW|NearestNeighbor"
            );
            // Defaults to Z. Execute also falls back to Z for unrecognised text.
            self.defineParam(
                PARAM_COORDINATE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false,
                new string('Z', 1),
                "!None|Z|M|ZM"
            );
            self.defineParam(
                PARAM_DEFAULT_VALUE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, FloatToStr(0), ""
            );
            self.defineParam(
                PARAM_DEFAULT_VALUE_FORMULA, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false,
                "DefaultValue",
                "!DefaultValue|Mean|IDW|NearestNeighbor|Triangulation"
            );
            // Default exponent 2. Execute uses the same 2 as the fallback when it reads the value
            // back.
            self.defineParam(
                PARAM_EXPONENT, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, FloatToStr(2), ""
            );
            self.defineParam(
                PARAM_USE_DEFAULT_VALUE, DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, BoolToStr(false, false), ""
            );
            // Window size defaults to 3, with 3, 5, 7 and 9 offered as choices.
            self.defineParam(
                PARAM_WINDOW_SIZE, DRAROVEL_PipelineParameterType.Int, double.NaN, double.NaN, false, IntToStr(3), "3|5|7|9"
            );
        }
        #endregion //Initialize

        #region Execute
        /// <inheritdoc/>
        public override void Execute()
        {
            var self = this; // limit "static"

            string S;
            DRAROVEL_LayerVector slVectorSource;
            DRAROVEL_LayerPixel slPixelDestination;
            string sField;
            DRAROVEL_PointCloudAssignment assignment;
            DRAROVEL_VectorToGridCoordinate coordinate;
            DRAROVEL_PointCloudFormula formula;


            // Source and Destination are read by name, although Initialize here does not define
            // them.
            slVectorSource = self.ParamAsLayerVector("Source");
            slPixelDestination = self.ParamAsLayerPixel("Destination");

            // Passes "" as the fallback field name, so a missing Field parameter gives an empty
            // field name.
            sField = self.ParamAsField(slVectorSource, "Field", "");

            // Each string parameter goes through an if-else chain of CompareText tests, and the
            // final else supplies the fallback.
            S = self.ParamAsString(PARAM_ASSIGNMENT);
            if (CompareText(S, "Count") == 0)         assignment = DRAROVEL_PointCloudAssignment.Count;
            else if (CompareText(S, "Count") == 0)    assignment = DRAROVEL_PointCloudAssignment.Count;
            else if (CompareText(S, "First") == 0)    assignment = DRAROVEL_PointCloudAssignment.First;
            else if (CompareText(S, "Last") == 0)     assignment = DRAROVEL_PointCloudAssignment.Last;
            else if (CompareText(S, "Min") == 0)      assignment = DRAROVEL_PointCloudAssignment.Min;
            else if (CompareText(S, "Max") == 0)      assignment = DRAROVEL_PointCloudAssignment.Max;
            else if (CompareText(S, "Mean") == 0)     assignment = DRAROVEL_PointCloudAssignment.Mean;
            else if (CompareText(S, "Range") == 0)    assignment = DRAROVEL_PointCloudAssignment.Range;
            else if (CompareText(S, "IDW") == 0)      assignment = DRAROVEL_PointCloudAssignment.IDW;
            else if (CompareText(S, "NearestNeighbor") == 0)      assignment = DRAROVEL_PointCloudAssignment.NearestNeighbor;
            else assignment = DRAROVEL_PointCloudAssignment.Mean;

            S = self.ParamAsString(PARAM_COORDINATE);
            if (CompareText(S, "None") == 0)          coordinate = DRAROVEL_VectorToGridCoordinate.None;
            else if (CompareText(S, new string('Z', 1)) == 0)       coordinate = DRAROVEL_VectorToGridCoordinate.Z;
            else if (CompareText(S, new string('M', 1)) == 0)       coordinate = DRAROVEL_VectorToGridCoordinate.M;
            else if (CompareText(S, "ZM") == 0)       coordinate = DRAROVEL_VectorToGridCoordinate.ZM;
            else coordinate = DRAROVEL_VectorToGridCoordinate.Z;

            // Unrecognised formula text falls back to DefaultValue, the same value Initialize sets
            // as the default.
            S = self.ParamAsString(PARAM_DEFAULT_VALUE_FORMULA);
            if (CompareText(S, "DefaultValue") == 0)    formula = DRAROVEL_PointCloudFormula.DefaultValue;
            else if (CompareText(S, "Mean") == 0)       formula = DRAROVEL_PointCloudFormula.Mean;
            else if (CompareText(S, "IDW") == 0)        formula = DRAROVEL_PointCloudFormula.IDW;
            else if (CompareText(S, "NearestNeighbor") == 0)        formula = DRAROVEL_PointCloudFormula.NearestNeighbor;
            else if (CompareText(S, "Triangulation") == 0)        formula = DRAROVEL_PointCloudFormula.Triangulation;
            else formula = DRAROVEL_PointCloudFormula.DefaultValue;


            // The using block disposes the engine once Generate returns or throws.
            using (DRAROVEL_PointCloudToGrid pmConvertor = new DRAROVEL_PointCloudToGrid())
            {
                #region custom initialization

                pmConvertor.Assignment = assignment;
                pmConvertor.Coordinate = coordinate;
                // The parameter is read as a double and narrowed to float for the engine's
                // DefaultValue.
                pmConvertor.DefaultValue = (float)self.ParamAsFloat(PARAM_DEFAULT_VALUE, 0);
                pmConvertor.DefaultValueFormula = formula;
                pmConvertor.Exponent = self.ParamAsFloat(PARAM_EXPONENT, 2);
                pmConvertor.UseDefaultValue = self.ParamAsBool(PARAM_USE_DEFAULT_VALUE, false);
                pmConvertor.WindowSize = self.ParamAsInt(PARAM_WINDOW_SIZE, 3);
                // Progress thresholding is turned off before Generate starts, and the busy handler
                // is attached before it too, so progress during generation reaches DoBusyEvent.
                pmConvertor.busyEventManager.UseProgressThreshold = false;
                pmConvertor.BusyEvent += new DRAROVEL_BusyEvent(self.DoBusyEvent);
                // Each layer is passed with its own full Extent, so the whole source is converted
                // into the whole destination grid.
                pmConvertor.Generate(
                    slVectorSource, slVectorSource.Extent,
                    sField,
                    slPixelDestination, slPixelDestination.Extent
                );

                #endregion //custom initializaion
            }

            // The base Execute runs only after conversion has finished and the engine has been
            // disposed.
            base.Execute();
        }
        #endregion //execute

        #region .ctor
        /// <summary>
        /// Stores nothing of its own. The pipeline, name and line go straight to the base
        /// constructor.
        /// </summary>
        public PipelineOperationPointCloudToGrid(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }
        #endregion //constructor

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Returns the single shared MetaClass.Instance, not a new object per call.
            return MetaClass.Instance;
        }

        #region MetaClass instance
        /// <summary>
        /// Meta class instance for this type.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            ///   Instance of a meta class.
            /// </summary>
            public static readonly MetaClass Instance =
                   new MetaClass();

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            {
            }

            /// <summary>
            /// Reports the operation type this meta class describes.
            /// </summary>
            public override Type ActualType()
            {
                return typeof(PipelineOperationPointCloudToGrid);
            }

            /// <summary>
            /// Factory that builds a new operation with the same three arguments as the public
            /// constructor.
            /// </summary>
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineOperationPointCloudToGrid(_pipeline, _name, _line);
            }
        }
        #endregion MetaClass instance
        #endregion MetaClass
    }

#endregion ./Process/Interpolation/LorlaRel.Process.Operations.IDW.pas

#region ./Process/Interpolation/LorlaRel.Process.Operations.Kriging.pas

    /// <summary>
    /// Kriging operation with one Field parameter of its own. The interpolation model is fixed to a
    /// Gaussian semivariance and is not a parameter.
    /// </summary>
    internal class PipelineOperationKriging : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region Initialize
        /// <inheritdoc/>
        public override void Initialize()
        {
            var self = this; // limit "static"

            base.Initialize();

            self.defineParam(
                "Field", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", ""
            );
        }
        #endregion //Initialize

        #region Execute
        /// <inheritdoc/>
        public override void Execute()
        {
            var self = this; // limit "static"

            string sField;
            DRAROVEL_LayerVector slVectorSource;
            DRAROVEL_LayerPixel slPixelDestination;


            slVectorSource = self.ParamAsLayerVector("Source");
            slPixelDestination = self.ParamAsLayerPixel("Destination");

            // Unlike the point-cloud operation, no fallback field name is passed here.
            sField = self.ParamAsField(slVectorSource, "Field");


            using (var pmConvertor = new DRAROVEL_InterpolationKriging())
            {
                #region custom initialization

                // The semivariance model is set before Generate, so every run of this operation
                // uses the Gaussian model.
                pmConvertor.Semivariance = new DRAROVEL_SemivarianceGaussian();

                pmConvertor.busyEventManager.UseProgressThreshold = false;
                pmConvertor.BusyEvent += new DRAROVEL_BusyEvent(self.DoBusyEvent);
                pmConvertor.Generate(
                    slVectorSource, slVectorSource.Extent,
                    sField,
                    slPixelDestination, slPixelDestination.Extent
                );

                #endregion //custom initializaion
            }

            // Called after the kriging engine is disposed, as in the point-cloud operation.
            base.Execute();
        }
        #endregion //execute

        #region .ctor
        /// <summary>
        /// Passes its arguments to the base constructor unchanged.
        /// </summary>
        public PipelineOperationKriging(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }
        #endregion //constructor

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared singleton meta class of the kriging operation.
            return MetaClass.Instance;
        }

        #region MetaClass instance
        /// <summary>
        /// Meta class instance for this type.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            ///   Instance of a meta class.
            /// </summary>
            public static readonly MetaClass Instance =
                   new MetaClass();

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            {
            }

            /// <summary>
            /// Reports PipelineOperationKriging as the type this meta class describes.
            /// </summary>
            public override Type ActualType()
            {
                return typeof(PipelineOperationKriging);
            }

            /// <summary>
            /// Builds a new kriging operation from pipeline, name and line.
            /// </summary>
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineOperationKriging(_pipeline, _name, _line);
            }
        }
        #endregion MetaClass instance
        #endregion MetaClass
    }


#endregion ./Process/Interpolation/LorlaRel.Process.Operations.Kriging.pas

#region ./Process/Interpolation/LorlaRel.Process.Engine.ShapeListPoints.pas

    /**
     * Single point stored in the points shapelist.
     */
    internal class ShapeListPointItem
    {

    /**
     * Unique identifier.
     */
    public long Uid;
        /// <summary>
        /// Location already transformed into the grid's coordinate system by MoveData.
        /// </summary>
        public DRAROVEL_Point Point;
        /// <summary>
        /// Either the attribute field value or a value taken from the Z and M coordinates, chosen
        /// in MoveData.
        /// </summary>
        public double Value;
        /// <summary>
        /// Squared distance to the last search centre, written only by SearchOrderedDistPoints.
        /// </summary>
        public double Distance;
    /**
     * Constructor.
     */
    public ShapeListPointItem()
        {
        }
    }


    /**
     * Shapelist which store points only.
     */
    internal class ShapeListPoints : DRAROVEL_ShapeListStub
    {
    /// <summary>
    /// lstPoints holds every point MoveData kept. lstSorted holds references to the same item
    /// objects, so a Distance written through one list shows in the other.
    /// </summary>
    private TList<ShapeListPointItem> lstPoints;
    private TList<ShapeListPointItem> lstSorted;

    /**
     * If no data field specified, use this value for assignment.
     */
    private DRAROVEL_VectorToGridCoordinate fType;

    /**
     * If True ignore fieldname for values.
     */
    private bool fIgnoreField;

    /**
     * Fields name for value, if Ignore field is True, this field will be
     * ommited.
     */
    private string fFieldName;

    /**
     * Maximum number of items returned by the search.
     */
    private int fThreshold;

    /**
     * Items are sorted.
     */
    private bool fSorted;

    /// <summary>
    /// Count, Point, Value and Uid all read from lstSorted once a sorted search has run, and from
    /// lstPoints before that.
    /// </summary>
    protected internal override int fget_Count()
        {
        ShapeListPoints self = this;

        if ( self.IsSortedList() )
            return lstSorted.Count;
        else
            return lstPoints.Count;
        }

    protected internal override DRAROVEL_Point fget_Point( int index )
        {
        ShapeListPoints self = this;

        if ( self.IsSortedList() )
            return lstSorted[index].Point;
        else
            return lstPoints[index].Point;
        }

    /// <summary>
    /// With no field and coordinate type None, every point reports the value 1, whatever its stored
    /// Value, which MoveData leaves at 0 in that case.
    /// </summary>
    protected internal override double fget_Value( int index )
        {
        ShapeListPoints self = this;

        if ( fIgnoreField && ( fType == DRAROVEL_VectorToGridCoordinate.None ) )
            return 1;

        TList<ShapeListPointItem> lst ;

        if ( self.IsSortedList() )
            lst = lstSorted;
        else
            lst = lstPoints;

        if ( index == lst.Count )
            return (double)0 ;
        else
            return lst[index].Value;
        }

    protected internal long fget_Uid( int index )
        {
        ShapeListPoints self = this;

        if ( self.IsSortedList() )
            return lstSorted[index].Uid;
        else
            return lstPoints[index].Uid;
        }

    /// <summary>
    /// Frees both item lists before handing on to the base destroy.
    /// </summary>
    protected internal override void doDestroy()
        {
        object obj = this.lstPoints;
        FreeObject( ref obj );
        this.lstPoints = (TList<ShapeListPointItem>)obj;
        obj = this.lstSorted;
        FreeObject( ref obj );
        this.lstSorted = (TList<ShapeListPointItem>)obj;
        base.doDestroy();
        }

    /**
     * Constructor.
     * <param name="_type">
     * destination type
     * </param>
     * <param name="_field">
     * field forr Z value bound
     * </param>
     */
    public ShapeListPoints( DRAROVEL_VectorToGridCoordinate _type,
                 string _field )
        : base()
    {
        this.lstPoints = new TList<ShapeListPointItem>() ;
        this.lstSorted = new TList<ShapeListPointItem>() ;
        this.fType = _type ;

        // A null or empty field name switches to coordinate values. Any other name is read as an
        // attribute field for each point.
        string s = _field;
        if ( ( s == null ? 0 : s.Length ) == 0 )

            this.fIgnoreField = true ;
        else
            this.fIgnoreField = false ;

        this.fFieldName = _field ;
        // Starts at 32767, so only lists longer than that are cut by SearchOrderedDistPoints
        // unless Threshold is lowered.
        this.fThreshold = 32767 ;
        this.fSorted = false ;
    }

    /**
     * Fill shapelist using layer.
     * <param name="_layer">
     * layer to bus</param>
     * <param name="_bitmap">
     * layer with given extent</param>
     * <param name="_extent">
     * extent to search in</param>
     */
    public void MoveData( DRAROVEL_LayerVector _layer,
                    DRAROVEL_LayerPixel _bitmap ,
                    DRAROVEL_Extent _extent
                    )
        {
        // Clearing and unsetting fSorted makes each MoveData call start a fresh, unsorted list.
        // lstSorted itself is not cleared here.
        this.lstPoints.Clear();
        this.fSorted = false;

        DRAROVEL_CSCoordinateSystem csSource;
        // Points are read in the viewer's coordinate system when the layer has a viewer, and in
        // the layer's own system otherwise.
        if( _layer.Viewer != null)
            csSource = _layer.Viewer.Ref.CS;
        else
            csSource = _layer.CS;

        ShapeListPointItem pnt;
        DRAROVEL_Point3D p;
        // The extent is passed through the layer's ExtentFromCS together with the grid's CS, and
        // the result bounds the shape loop below.
        DRAROVEL_Extent ext = _layer.CS.ExtentFromCS(_bitmap.CS, _extent);

        DRAROVEL_LayerVectorEnumerator en = _layer.Loop( ext ).GetEnumerator();
        try
            {
            while ( en.MoveNext() )
                {
                DRAROVEL_Shape shp = en.GetCurrent();
                // Visits every vertex of every part. A shape with zero parts or zero-size parts
                // adds nothing.
                for ( int curpart = 0; curpart <= ( shp.GetNumParts() - 1 ) ;curpart ++ )

                    {
                    for ( int curpt = 0; curpt <= ( shp.GetPartSize( curpart ) - 1 ) ;curpt ++ )
                        {
                        p = shp.GetPoint3D(curpart, curpt) ;
                        DRAROVEL_Point ptg = LorlaRel.RENNORIX.__Global.GisPoint(
                                          p.X, p.Y
                                          );
                        // The duplicate test uses the point transformed to the grid's coordinate
                        // system, the system the stored points are kept in, so two points are
                        // judged equal only when their grid X and Y match.
                        DRAROVEL_Point ptgGrid = _bitmap.CS.FromCS(csSource,ptg);
                        // Linear scan over the points kept so far, so filling costs grow with the
                        // square of the point count. The first vertex at a given grid position
                        // wins and later ones at the same position are skipped.
                        bool covered = false;
                        int kj;
                        for(kj=0;kj<=(lstPoints.Count -1);kj++)
                            {
                            covered=LorlaRel.RENNORIX.__Global.GisIsSamePoint(lstPoints[kj].Point,ptgGrid);
                            if(covered) break;
                            }

                        if(covered )
                            continue;

                        pnt = new ShapeListPointItem();
                        // Each vertex takes its shape's Uid, so all points from one multi-vertex
                        // shape share one Uid.
                        pnt.Uid = shp.Uid;

                        // set transformed point
                        pnt.Point = _bitmap.CS.FromCS(csSource,ptg);

                        if( fIgnoreField  )
                            {
                            // For ZM the value is the sum, for example Z 5 and M 2 store 7. For
                            // None no case matches and Value keeps its default of 0.
                            switch (fType)
                                {
                                case DRAROVEL_VectorToGridCoordinate.Z:
                                    pnt.Value = p.Z ;
                                    break;
                                case DRAROVEL_VectorToGridCoordinate.M:
                                    pnt.Value = p.M ;
                                    break;
                                case DRAROVEL_VectorToGridCoordinate.ZM:
                                    pnt.Value =  p.Z + p.M ;
                                    break;
                                default:
                                    break;
                                }
                            }
                        else
                            pnt.Value =
                                LorlaRel.RTL.__Global.VarToDouble(shp.GetField(fFieldName));

                        lstPoints.Add( pnt );
                        }//end for number of point in curPart
                    }//end file number of parts
                } //end for all shape in results
            }
        finally
            {
            // The finally block frees the enumerator even when reading a shape throws.
            object obj = en;
            FreeObject( ref obj );
            en = (DRAROVEL_LayerVectorEnumerator)obj;
            }

        }
    //End of moveData procedure

    /**
     * Search inside shapelist for all the points in the given distance
     * from given point, removing all others.
     * <param name="_src_pnt">
     * source point</param>
     * <param name="_dist">
     * maximum radius distance</param>
     */
    public void SearchPoints( DRAROVEL_Point _src_pnt , double _dist)
    {

        // The frame carries the search centre into the shared distance helper.
        var extraPt = new SearchPointsFrame() ;
        extraPt._point = _src_pnt;

        DRAROVEL_Point pt ;
        double dist2 ;
        double res ;
        int kk;

        // Comparing squared distances avoids a square root. With _dist 10 the limit is 100, so a
        // point offset by (3, 4) gives 25 and is kept, while one at (8, 8) gives 128 and is
        // removed.
        dist2 = Sqr( _dist ) ;

        // Walks backwards so RemoveAt does not shift items that are still to be checked. The
        // removal is permanent and narrows lstPoints for any later searches.
        for (kk = lstPoints.Count - 1; kk >= 0; kk--)
            {

            pt = lstPoints[kk].Point;
            res = searchPointsDistance( ref extraPt, pt ) ;
            if( res > dist2 )
                lstPoints.RemoveAt(kk) ;
            }

    }
    //End of SearchPointd procedure

    /**
     * Search inside shapelist for any points in the give distance getting
     * feeding and ordering Shapes list.
     * <param name="_src_pnt">
     * source point</param>
     * <param name="_dist">
     * maximum radius distance</param>
     **/
    public void SearchOrderedDistPoints( DRAROVEL_Point _src_pnt , double _dist)
    {
        ShapeListPoints self = this;

        var extraPt = new SearchOrderedFrame() ;
        extraPt._point = _src_pnt;


        DRAROVEL_Point pt;
        int swaps ;
        double dist2;
        double res;
        int kk ;
        int k ;
        ShapeListPointItem shp ;

        // Rebuilt on every call from the current lstPoints, which this method leaves unchanged.
        lstSorted.Clear();

        dist2 = Sqr( _dist ) ;

        for ( kk=0; kk <= ( lstPoints.Count -1);kk++)
        {
            pt = lstPoints[kk].Point;
            res = searchOrderedDistance( ref extraPt, pt );

            if( res <= dist2 )
                {
                    // Stores the squared distance on the shared item, and the sort below uses it
                    // as its key.
                    lstPoints[kk].Distance = res;
                    lstSorted.Add( lstPoints[kk] );
                }

        } //end for kk

        // bubble sort
        for(;;)
        {
            swaps = 0;
            for( k=0; k <= (lstSorted.Count -2);k++)
                {
                if ( lstSorted[k].Distance >  lstSorted[k+1].Distance )
                    {
                        shp = lstSorted[k];
                        lstSorted.RemoveAt(k) ;
                        lstSorted.Insert(k+1,shp);
                        ++swaps ;
                    }
                }
            if(swaps == 0)
                break;
        }//end bubble

        // Set before trimming, so the Count below already reads lstSorted.
        fSorted = true ;

        // Limit search to requested number of best best neighbours
        if( self.Count > self.Threshold )
            lstSorted.RemoveRange( self.Threshold, self.Count - self.Threshold);
    }
    //end of SearchOrderedDistPoints procedure

    /**
     * Compare if src Shapelist is the same as provided as parameter.
     * <param name="_src">
     * compared Shapelist</param>
     * <returns>
     * True if the same</returns>
     */
    public bool IsSame( ShapeListPoints _src)
    {
        ShapeListPoints self = this;
        int i;

        bool result  = false ;

        // Lists of different length or different sorted state are never equal.
        if (self.Count != _src.Count )
            return result;

        if( self.IsSortedList() !=  _src.IsSortedList() )
            return result;

        // Compares only the Uid at each position. Lists whose points differ but come from the same
        // shapes in the same order count as equal.
        if( self.IsSortedList() )
        {
            for( i=0; i <= self.Count -1;i++)
            {
                if ( lstSorted[i].Uid !=  _src.Uid(i))
                    return result;
            }

        }//end IsSortedList
        else //!IsSortedList
        {
            for( i=0; i <= self.Count -1;i++)
            {
                if ( (lstPoints[i] ).Uid !=  _src.Uid(i))
                    return result;
            }
        }//end !IsSortedList
        result = true;
        return result ;
    }

    /**
     * Maximum number of items returned by the search.
     */

    public int Threshold
        {
        // Read by SearchOrderedDistPoints as the cut-off for the sorted list.
        get
        {
            return fThreshold;
        }
        set
        {
            fThreshold = value;
        }
        }


    [System.Runtime.CompilerServices.SpecialName]

    /**
     * @returns(boolean) True if items are sorted
     */
    public  bool IsSortedList()
    {
        // Stays true after a sorted search until the next MoveData resets it.
        ShapeListPoints self = this;

            return fSorted ;
    }


    [System.Runtime.CompilerServices.SpecialName]
    /**
     * @returns unique identifier of the item
     */
    public  long Uid( int index)
    {
        ShapeListPoints self = this;

            // Goes through fget_Uid, so it follows the same sorted-or-unsorted choice as the other
            // accessors.
            return self.fget_Uid( index );
    }


    /// <summary>
    /// Holds the search centre passed by reference into searchPointsDistance.
    /// </summary>
    internal struct SearchPointsFrame
    {
        public DRAROVEL_Point _point;
    }

    /// <summary>
    /// Returns the squared Euclidean distance in X and Y. For example, centre (0, 0) and point (3,
    /// 4) give 25, not 5.
    /// </summary>
    internal static double searchPointsDistance(ref SearchPointsFrame a, DRAROVEL_Point _pnt )
    {
        double result = Sqr( a._point.X - _pnt.X ) +
                        Sqr( a._point.Y - _pnt.Y ) ;
        return result;
    }

    /// <summary>
    /// Same shape as SearchPointsFrame, used by the sorted search.
    /// </summary>
    internal struct SearchOrderedFrame
    {
        public DRAROVEL_Point _point;
    }

    /// <summary>
    /// Same squared X-Y distance as searchPointsDistance. Its result is compared against the
    /// squared radius and stored in Distance.
    /// </summary>
    internal static double searchOrderedDistance(ref SearchOrderedFrame a, DRAROVEL_Point _pnt )
    {
        double result = Sqr ( a._point.X - _pnt.X ) +
                        Sqr ( a._point.Y - _pnt.Y ) ;
        return result;
    }
}
}
#endregion ./Process/Interpolation/LorlaRel.Process.Engine.ShapeListPoints.pas
#pragma warning restore 1591
