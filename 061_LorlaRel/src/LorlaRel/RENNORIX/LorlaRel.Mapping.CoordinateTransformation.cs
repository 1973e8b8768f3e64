/*
 * Converts points and extents between a projected coordinate system and geographic/WGS
 * coordinates, and renders the system as WKT text. The constructor resolves the geographic CS,
 * projection method and units by EPSG code, throwing on any unknown code, and shifts the longitude
 * parameters by the geocs prime meridian. The projector is created lazily by proj_prepare on the
 * first transformation or Projection access, and it is owned until doDestroy or Assign. Point
 * transforms chain unit scaling, the projector and the geocs datum, report failure through the
 * 3.4E+38 marker and FError, and keep the input Z when FIgnoreVertCS is set. Extent conversion
 * takes one of two paths: for pure cylindrical projections it clips and transforms the corners.
 * Otherwise it traces the usable outline with getBoundings, intersects it with a dense polygon
 * from getExtentPolygon and takes the bounding box of the transformed vertices.
 */
using System;

namespace LorlaRel.RENNORIX {
        #region DRAROVEL_CSProjectedCoordinateSystem
        /// <summary>
        ///   Projection coordinate system.
        /// </summary>
        public class DRAROVEL_CSProjectedCoordinateSystem : DRAROVEL_CSCoordinateSystem {

            /// <summary>
            /// Looked up by EPSG in the constructor. Its datum and unit factor bracket every point
            /// transformation, and its prime meridian longitude shifts the longitude-type
            /// projection parameters.
            /// </summary>
            internal DRAROVEL_CSGeographicCoordinateSystem FGeographicCoordinateSystem;
            /// <summary>
            /// Linear units. The Factor multiplies projected coordinates before they reach the
            /// projector and divides the projector's output. For example, with a factor of 0.3048
            /// an input X of 1000 is passed on as 304.8.
            /// </summary>
            internal DRAROVEL_CSUnits FUnits;
            /// <summary>
            /// Created lazily by proj_prepare as a copy of the registered projection and owned by
            /// this instance. It is freed in doDestroy and at the start of Assign, and it stays
            /// null until first needed.
            /// </summary>
            internal DRAROVEL_CSProjAbstract __projectorNative;
            /// <summary>
            /// Parameters as given to the constructor, with the four longitude-type values shifted
            /// by the prime meridian. proj_prepare hands .All to the projector.
            /// </summary>
            internal DRAROVEL_CSProjParametersInternal FProjectionParams;
            /// <summary>
            /// The ParametersSet of the projection method found at construction.
            /// </summary>
            internal int FProjectionParamsSet;
            /// <summary>
            /// EPSG code of the projection method, which proj_prepare uses as the key into
            /// CSProjList. It is held at 0 until the constructor has confirmed that the method
            /// exists.
            /// </summary>
            internal int projectionEPSG;

            public virtual MetaClass GetMetaClass() {
                // Every call returns the same shared MetaClass.Instance.
                return MetaClass.Instance;
            }

            internal static string stringToAUTHORITY(
                    DRAROVEL_CSAbstract _this
                ) {
                // The AUTHORITY clause is emitted only for EPSG codes up to 32768. For example,
                // 32633 yields ,AUTHORITY["EPSG","32633"], while any code above 32768 yields an
                // empty string and the WKT simply omits the clause.
                if ( _this.EPSG <= 32768 ) {
                    return LorlaRel.RTL.__Global.Format(",AUTHORITY[\"EPSG\",\"%d\"]", new object[] { _this.EPSG })  ;
                }
                else {
                    return "";
                }
            }

            /*
               Set robust number as PARAMETER.
               Parameter:
                 a              - temporary object instance
                 _name          - name of parameter
                 _value         - value of parameter
               Returns:
                 None.
            */
            internal static void procAsPARAMETR(
                    ref argBlock1 a,
                    string _name,
                    string _value
                ) {
                // Appends rather than replaces, so each call grows a.sparam, and setParameters
                // clears it first. _value is inserted unquoted, so callers pass numbers that are
                // already formatted.
                a.sparam += LorlaRel.RTL.__Global.Format(",PARAMETER[\"%s\",%s]", new object[] { _name, _value })  ;
            }

            /*
               Set linear parameter as PARAMETER.
               Parameter:
                 a              - temporary object instance
                 _name          - name of parameter
                 _value         - value of parameter
               Returns:
                 None.
            */
            internal static void procLinearAsPARAMETR(
                    ref argBlock1 a,
                    string _name,
                    double _value
                ) {
                // Writes the value as given, with no unit conversion, through the dot-decimal
                // formatter.
                procAsPARAMETR(ref a, _name, LorlaRel.RTL.__Global.DotFloatToStr(_value))  ;
            }

            /*
               Set linear parameter as PARAMETER.
               Parameter:
                 a              - temporary object instance
                 _name          - name of parameter
                 _value         - value of parameter
               Returns:
                 None.
            */
            internal static void procLinearAsPARAMETR2(
                    ref argBlock1 a,
                    string _name,
                    double _value
                ) {
                // Converts to this CS's own units by dividing by a.linear_units, then rounds with
                // RoundTo(…, -4) before formatting. For example, a false easting of 500000 with a
                // factor of 0.3048 is about 1640419.95 before rounding.
                procAsPARAMETR(ref a, _name, LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RoundTo(_value / a.linear_units, -4))) ;
            }

            /*
               Set angular parameter as PARAMETER.
               Parameter:
                 a              - temporary object instance
                 _name          - name of parameter
                 _value         - value of parameter
               Returns:
                 None.
            */
            internal static void procAngularAsPARAMETR(
                    ref argBlock1 a,
                    string _name,
                    double _value
                ) {
                // Divides by a.angular_units, the geocs unit factor, so the text states the value
                // in the geographic CS's angular units. No rounding is applied here.
                procAsPARAMETR(ref a, _name, LorlaRel.RTL.__Global.DotFloatToStr(_value / a.angular_units)) ;
            }

            /*
               Set integer parameter as PARAMETER.
               Parameter:
                 a              - temporary object instance
                 _name          - name of parameter
                 _value         - value of parameter
               Returns:
                 None.
            */
            internal static void procIntAsPARAMETR(
                    ref argBlock1 a,
                    string _name,
                    int _value
                ) {
                // Integer variant, used for Zone.
                procAsPARAMETR(ref a, _name, LorlaRel.RTL.__Global.IntToStr(_value))  ;
            }

            /*
               Encode all prejection parameters.
               Parameter:
                 a              - temporary object instance
               Returns:
                 string.
            */
            internal static string setParameters(
                    ref argBlock1 a
                )
            {
                    // Reset first because procAsPARAMETR appends to the buffer. A parameter is
                    // emitted only when the projection method's ParametersSet includes it, and the
                    // emitted parameters follow this fixed order.
                    a.sparam = "";
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.CentralMeridian, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Central_Meridian", a.go.Projection.CentralMeridian - a.go.Geocs.PrimeMeridian.Longitude);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfOrigin, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Latitude_Of_Origin", a.go.Projection.LatitudeOfOrigin);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseEasting, a.go.Projection.ParametersSet))
                        procLinearAsPARAMETR2(ref a, "False_Easting", a.go.Projection.FalseEasting);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseNorthing, a.go.Projection.ParametersSet))
                        procLinearAsPARAMETR2(ref a, "False_Northing", a.go.Projection.FalseNorthing);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_1, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Standard_Parallel_1", a.go.Projection.StandardParallel_1);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_2, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Standard_Parallel_2", a.go.Projection.StandardParallel_2);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.PseudoStandardParallel_1, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Pseudo_Standard_Parallel_1", a.go.Projection.PseudoStandardParallel_1);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Zone, a.go.Projection.ParametersSet))
                        procIntAsPARAMETR(ref a, "Zone", a.go.Projection.Zone);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.ScaleFactor, a.go.Projection.ParametersSet))
                        procAsPARAMETR(ref a, "Scale_Factor", LorlaRel.RTL.__Global.DotFloatToStr(a.go.Projection.ScaleFactor));
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfCenter, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Longitude_Of_Center", a.go.Projection.LongitudeOfCenter - a.go.Geocs.PrimeMeridian.Longitude);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfCenter, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Latitude_Of_Center", a.go.Projection.LatitudeOfCenter);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Azimuth, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Azimuth", a.go.Projection.Azimuth);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_1, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Longitude_Of_Point_1", a.go.Projection.LongitudeOfPoint_1 - a.go.Geocs.PrimeMeridian.Longitude);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_1, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Latitude_Of_Point_1", a.go.Projection.LatitudeOfPoint_1);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_2, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Longitude_Of_Point_2", a.go.Projection.LongitudeOfPoint_2 - a.go.Geocs.PrimeMeridian.Longitude);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_2, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "Latitude_Of_Point_2", a.go.Projection.LatitudeOfPoint_2);
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XScale, a.go.Projection.ParametersSet))
                        procAsPARAMETR(ref a, "X_Scale", LorlaRel.RTL.__Global.DotFloatToStr(a.go.Projection.XScale));
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.YScale, a.go.Projection.ParametersSet))
                        procAsPARAMETR(ref a, "Y_Scale", LorlaRel.RTL.__Global.DotFloatToStr(a.go.Projection.YScale));
                    if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XYPlaneRotation, a.go.Projection.ParametersSet))
                        procAngularAsPARAMETR(ref a, "XY_Plane_Rotation", a.go.Projection.XYPlaneRotation);
                    // When no parameter bit is set this is empty, and the WKT then has
                    // PROJECTION[...] followed directly by ,UNIT.
                    return a.sparam;
            }

            /*
               Calculate part of validity extent.
               Parameter:
                 a              - temporary object instance
                 fromX          - minimum X
                 toX            - maximum X
                 fromY          - minimum Y
                 toY            - maximum Y
               Returns:
                 None.
            */
            internal static void calculateValidityExtentWGS(
                    ref argBlock3 a,
                    double fromX               ,
                    double toX                 ,
                    double fromY               ,
                    double toY
                ) {
                    // Traces one edge of the validity rectangle from (fromX, fromY) to (toX, toY),
                    // sampling it in eighths. For each sample, a search steps outward from
                    // a.origin along the direction dirangle. It keeps the farthest probe that
                    // stays inside valext and survives both FromWGS and the ToWGS round trip. That
                    // probe is appended to a.shp in WGS or projected form, depending on a._wgs.
                    DRAROVEL_CSProjectedCoordinateSystem.argBlockFind FindBlock;
                    bool pofound              ;
                    double sina               ;
                    double cosa               ;
                    DRAROVEL_Point t              ;
                    DRAROVEL_Point u              ;
                    DRAROVEL_Point v              ;
                    DRAROVEL_Point w              ;
                    DRAROVEL_Point x              ;
                    double y               ;
                    double z               ;

                    // pofound, t and w are set once per edge, not per sample. Once any probe has
                    // succeeded, a later sample whose search finds nothing appends the previously
                    // found point again.
                    pofound = false;
                    t = new DRAROVEL_Point();
                    u = new DRAROVEL_Point();
                    v = new DRAROVEL_Point();
                    w = new DRAROVEL_Point();
                    y = 0.0;
                    z = 0.0;
                    // Eighths of the edge. The side counters end the loop, so an edge with both
                    // sides at 0 adds no points. A full edge gives about eight samples, starting
                    // at the from corner and stopping short of the to corner, where the next edge
                    // begins.
                    double stepX = (toX - fromX) / 8;
                    double stepY = (toY - fromY) / 8;
                    double workX = fromX;
                    double workY = fromY;
                    double sideX = Math.Abs(toX - fromX);
                    double sideY = Math.Abs(toY - fromY);

                    // Equivalent to sideX > 0 || sideY > 0.
                    while ((!(sideX > 0.0)) ? (sideY > 0.0) : true) {
                        // Direction for this sample. Probe u below is placed at distance offset
                        // along it using the SinCos pair, with the cosine term negated.
                        double dirangle = LorlaRel.RTL.__Global.ArcTan2(workX - a.origin.X, a.origin.Y - workY)          ;

                        // The initial step is one tenth of the GisPoint2Point result. Offset
                        // starts at one step, so the first probe lies at that distance.
                        FindBlock.step = __Global.GisPoint2Point(a.origin, __Global.GisPoint(workX - a.origin.X, workY - a.origin.Y)) / 10;
                        FindBlock.offset = FindBlock.step;
                        // The search ends once step has been halved to 1e-7 of its start or less,
                        // with 2e-11 as a floor. For example, a start step of 1 stops after 24
                        // halvings, since 2^-24 is about 6e-8. A start step of 0 skips the search,
                        // because 0 is not above 2e-11.
                        double maxstep = Math.Max((FindBlock.step * 1e-07), 2E-11);
                        // A success advances offset by a full step without shrinking it, and only
                        // failures, through cutOffset, bring the loop toward its end. Together
                        // these act as a bisection on the farthest distance that still transforms.
                        while (FindBlock.step > maxstep) {
                            LorlaRel.RTL.__Global.SinCos(dirangle, ref y, ref z);
                            sina = y * FindBlock.offset;
                            cosa = -(z * FindBlock.offset);
                            u.X = a.origin.X + sina;
                            u.Y = a.origin.Y + cosa;
                            // Leaving the WGS validity extent counts as a failure, whether or not
                            // the transform could have handled the point.
                            if (!__Global.GisIsPointInsideExtent(u, a.valext)) {
                                cutOffset(ref a, ref FindBlock);
                                continue;
                            }

                            v = a.gp.FromWGS(u);
                            // Values above 3.4E+38 are the failure marker the transforms return.
                            // FromWGS is tried first, and ToWGS only when FromWGS succeeds.
                            if (v.X > 3.4E+38) {
                                cutOffset(ref a, ref FindBlock);
                                continue;
                            }
                            else {
                                // The round trip back to WGS must also succeed. An exception there
                                // is treated like an out-of-range result, so it shortens the
                                // search instead of ending the trace.
                                try {
                                    x = a.gp.ToWGS(v);
                                    if (x.X > 3.4E+38) {
                                        cutOffset(ref a, ref FindBlock);
                                        continue;
                                    }
                                }
                                catch (System.Exception) {
                                    cutOffset(ref a, ref FindBlock);
                                    continue;
                                }
                            }

                            // Both forms are kept so that the _wgs choice can pick either one
                            // without transforming again.
                            pofound = true;
                            t = u;
                            w = v;
                            FindBlock.offset += FindBlock.step;
                        }

                        if (pofound) {
                            if (a._wgs) {
                                a.shp.AddPoint(t);
                            }
                            else {
                                a.shp.AddPoint(w);
                            }
                        }

                        // Using Math.Abs for the counters keeps them decreasing whether the edge
                        // runs forward or backward.
                        workX += stepX;
                        workY += stepY;
                        sideX -= Math.Abs(stepX);
                        sideY -= Math.Abs(stepY);
                    }
            }

            /*
               Decrease step as we are ouside expected extent.
               Parameter:
                 a              - temporary object instance
                 FindBlock      - current search position
               Returns:
                 None.
            */
            internal static void cutOffset(
                    ref argBlock3 a ,
                    ref DRAROVEL_CSProjectedCoordinateSystem.argBlockFind FindBlock
                ) {
                    // Undoes the last advance, halves the step and retries halfway. For example,
                    // offset 3 with step 1, where 2 was the last good offset, becomes offset 2.5
                    // with step 0.5.
                    FindBlock.offset -= FindBlock.step;
                    FindBlock.step /= 2;
                    FindBlock.offset += FindBlock.step;
            }

            /*
               Creates a .. b .. c  .. d.
               Parameter:
                 a              - temporary object instance
                 _shape         - shape to startup
               Returns:
                 None.
            */
            internal static void decodeExtentPolygonHorizontal(
                    ref argBlock4 a     ,
                    object _shape
                ) {
                    // Adds 17 points, each one dpt.X further along. pt advances in place through
                    // the ref block, so the caller sees where the run ended. _shape must be a
                    // DRAROVEL_ShapePolygon; otherwise the cast gives null and AddPoint throws.
                    int i = 1;
                    while (i != 18) {
                        a.pt.X += a.dpt.X;
                        (_shape as DRAROVEL_ShapePolygon).AddPoint(a.pt);
                        i++;
                    }
            }

            /*
               Creates a .. b .. c  .. d.
               Parameter:
                 a              - temporary object instance
                 _shape         - shape to startup
               Returns:
                 None.
            */
            internal static void decodeExtentPolygonVertical(
                    ref argBlock4 a     ,
                    object _shape
                ) {
                    // Counterpart of the horizontal run: it adds 17 points, each a.dpt.Y further,
                    // and leaves X as the caller set it.
                    int i = 1;
                    while (i != 18) {
                        a.pt.Y += a.dpt.Y;
                        (_shape as DRAROVEL_ShapePolygon).AddPoint(a.pt);
                        i++;
                    }
            }

            /*
               Validity extent for cylindrical case.
               Parameter:
                 a              - temporary object instance
               Returns:
                 DRAROVEL_Extent.
            */
            internal static DRAROVEL_Extent extentFromWGSCylindrical(
                    ref argBlock5 a
                )
            {
                    // Pure cylindrical shortcut: the WGS input is clipped to the projection's WGS
                    // validity extent and the corners of the result are projected. This takes the
                    // place of the polygon trace used in extentFromWGS.
                    DRAROVEL_Extent result                        ;
                    DRAROVEL_Point v                              ;
                    DRAROVEL_Point w                              ;
                    DRAROVEL_Point ext                            ;

                    result = __Global.GisCommonExtent(a.gq.Projection.ValidityExtentWGS, a.extent);
                    v = a.gq.FromWGS(__Global.GisPoint(result.XMin, result.YMin));
                    ext = a.gq.FromWGS(__Global.GisPoint(result.XMin, result.YMax));
                    w = a.gq.FromWGS(__Global.GisPoint(result.XMax, result.YMin));
                    ext = a.gq.FromWGS(__Global.GisPoint(result.XMax, result.YMax));
                    // Only v and the last ext feed the result, so the extent spans the projected
                    // (XMin, YMin) and (XMax, YMax) corners. FError is then reset to 0.
                    result = __Global.GisExtent(v.X, v.Y, ext.X, ext.Y);
                    a.gq.FError = 0;
                    return result;
            }

            /*
               Validity extent for others projections.
               Parameter:
                 a              - temporary object instance
               Returns:
                 DRAROVEL_Extent.
            */
            internal static DRAROVEL_Extent extentFromWGS(
                    ref argBlock5 a
                )
            {
                // Builds a dense WGS polygon around the request and intersects it with the traced
                // validity outline. Each vertex of the intersection is then projected, and the
                // bounding box is built from the vertices that succeed. The result covers only the
                // part of the request that the projection can handle.
                double stepX;
                double stepY;
                double extXmin;
                double extYmin;
                double extXmax;
                double extYmax;
                DRAROVEL_Shape bounds = null;
                DRAROVEL_Shape area = null;
                DRAROVEL_Shape overlay = null;
                DRAROVEL_Point pt;
                int i;
                bool overlayDone;
                DRAROVEL_Extent overlayResult;
                object obj;

                try {
                    try {
                        // getBoundings(true) returns points in WGS. This method owns that shape
                        // and frees it in the inner finally.
                        bounds = a.gq.getBoundings(true) as DRAROVEL_Shape;

                        if (bounds != null) {
                            extXmin = a.extent.XMin;
                            extYmin = a.extent.YMin;
                            extXmax = a.extent.XMax;
                            extYmax = a.extent.YMax;

                            // The padding threshold is 1e-7 of the outline's size. For example, an
                            // outline 360 wide gives a stepX of 3.6e-5, so a zero-width request
                            // grows to 7.2e-5 wide before its polygon is built.
                            stepX = (bounds.Extent.XMax - bounds.Extent.XMin) * 1e-07;
                            stepY = (bounds.Extent.YMax - bounds.Extent.YMin) * 1e-07;

                            if (a.extent.XMax - a.extent.XMin <= stepX) {
                                extXmin = extXmin - stepX;
                                extXmax = extXmax + stepX;
                            }

                            if (a.extent.YMax - a.extent.YMin <= stepY) {
                                extYmin = extYmin - stepY;
                                extYmax = extYmax + stepY;
                            }

                            // getExtentPolygon yields 72 vertices, one corner plus 17 intermediate
                            // points per side. The projected bounding box therefore reflects
                            // points along the sides as well as the corners.
                            area = a.gq.getExtentPolygon(__Global.GisExtent(extXmin, extYmin, extXmax, extYmax)) as DRAROVEL_Shape;
                            overlay = bounds.Intersection(area, true);
                        }
                    }
                    finally {
                        // area and bounds are freed in this inner finally. overlay is freed in the
                        // outer one, after its points have been read.
                        obj = area;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        area = (DRAROVEL_Shape)obj;
                        obj = bounds;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        bounds = (DRAROVEL_Shape)obj;
                    }

                    // Starts inverted, with the minima at +1.7E+308 and the maxima at -1.7E+308,
                    // so the first projected point sets all four bounds. If no point succeeds,
                    // this inverted extent is returned.
                    overlayResult = __Global.GisExtent(1.7E+308, 1.7E+308, -(1.7E+308), -(1.7E+308));
                    overlayDone = false;
                    if (overlay != null) {
                        // Only the first part of the intersection is read.
                        int count = overlay.GetPartSize(0);
                        for (i = 0; i < count; i++) {
                            pt = a.gq.FromWGS(overlay.GetPoint(0, i));
                            // Points whose projection failed carry the 3.4E+38 marker and are
                            // skipped.
                            if (pt.X < 3.4E+38) {
                                overlayDone = true;
                                overlayResult.XMin = LorlaRel.RTL.__Global.Min(overlayResult.XMin, pt.X);
                                overlayResult.YMin = LorlaRel.RTL.__Global.Min(overlayResult.YMin, pt.Y);
                                overlayResult.XMax = LorlaRel.RTL.__Global.Max(overlayResult.XMax, pt.X);
                                overlayResult.YMax = LorlaRel.RTL.__Global.Max(overlayResult.YMax, pt.Y);
                            }
                        }
                    }
                }
                finally {
                    obj = overlay;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    overlay = (DRAROVEL_Shape)obj;
                }

                // 103 signals that no overlay point could be projected, which includes the case of
                // an empty or missing intersection.
                if (!overlayDone) {
                    a.gq.FError = 103;
                }
                else {
                    a.gq.FError = 0;
                }

                return overlayResult;
            }

            /*
               Validity extent for cylindrical case.
               Parameter:
                 a              - temporary object instance
               Returns:
                 DRAROVEL_Extent.
            */
            internal static DRAROVEL_Extent extentToWGSCylindrical(
                    ref argBlock2 a
                )
            {
                    // Pure cylindrical case in the opposite direction: the WGS validity extent is
                    // projected, clipped to the input extent, and the clipped corners are
                    // converted back to WGS. Each extent is built from bottomLeft and topRight.
                    DRAROVEL_Extent result                        ;
                    DRAROVEL_Point bottomLeft                     ;
                    DRAROVEL_Point topLeft                        ;
                    DRAROVEL_Point bottomRight                    ;
                    DRAROVEL_Point topRight                       ;

                    result = a.gs.Projection.ValidityExtentWGS;
                    bottomLeft = a.gs.FromWGS(__Global.GisPoint(result.XMin, result.YMin));
                    topLeft = a.gs.FromWGS(__Global.GisPoint(result.XMin, result.YMax));
                    bottomRight = a.gs.FromWGS(__Global.GisPoint(result.XMax, result.YMin));
                    topRight = a.gs.FromWGS(__Global.GisPoint(result.XMax, result.YMax));
                    result = __Global.GisExtent(bottomLeft.X, bottomLeft.Y, topRight.X, topRight.Y);

                    // Clipping happens in projected units, so a.extent is taken in this system's
                    // own coordinates.
                    result = __Global.GisCommonExtent(result, a.extent);
                    bottomLeft = a.gs.ToWGS(__Global.GisPoint(result.XMin, result.YMin));
                    topLeft = a.gs.ToWGS(__Global.GisPoint(result.XMin, result.YMax));
                    bottomRight = a.gs.ToWGS(__Global.GisPoint(result.XMax, result.YMin));
                    topRight = a.gs.ToWGS(__Global.GisPoint(result.XMax, result.YMax));
                    result = __Global.GisExtent(bottomLeft.X, bottomLeft.Y, topRight.X, topRight.Y);
                    a.gs.FError = 0;
                    return result;
            }

            /*
               Validity extent for others projections.
               Parameter:
                 a              - temporary object instance
               Returns:
                 DRAROVEL_Extent.
            */
            internal static DRAROVEL_Extent extentToWGS(
                    ref argBlock2 a
                )
            {
                    // Mirror of extentFromWGS. The outline is traced in projected coordinates with
                    // getBoundings(false) and intersected with a dense polygon of the projected
                    // input extent. The intersection vertices are then converted to WGS to form
                    // the bounding box.
                    double stepX                              ;
                    double stepY                              ;
                    double extXmin                            ;
                    double extYmin                            ;
                    double extXmax                            ;
                    double extYmax                            ;
                    DRAROVEL_Shape bounds                         ;
                    DRAROVEL_Shape area                           ;
                    DRAROVEL_Shape overlay                        ;
                    DRAROVEL_Point pt                             ;
                    int i                                     ;
                    bool overlayDone                          ;
                    DRAROVEL_Extent overlayResult                 ;
                    object obj                                ;

                    bounds = null;
                    area = null;
                    overlay = null;

                    try {
                        try {
                            bounds = a.gs.getBoundings(false) as DRAROVEL_Shape;

                            if (bounds != null) {
                                extXmin = a.extent.XMin;
                                extYmin = a.extent.YMin;
                                extXmax = a.extent.XMax;
                                extYmax = a.extent.YMax;

                                stepX = (bounds.Extent.XMax - bounds.Extent.XMin) * 1e-07;
                                stepY = (bounds.Extent.YMax - bounds.Extent.YMin) * 1e-07;

                                if (a.extent.XMax - a.extent.XMin <= stepX) {
                                    extXmin = extXmin - stepX;
                                    extXmax = extXmax + stepX;
                                }

                                if (a.extent.YMax - a.extent.YMin <= stepY) {
                                    extYmin = extYmin - stepY;
                                    extYmax = extYmax + stepY;
                                }

                                area = a.gs.getExtentPolygon(__Global.GisExtent(extXmin, extYmin, extXmax, extYmax)) as DRAROVEL_Shape;
                                overlay = bounds.Intersection(area, true);
                            }
                        }
                        finally {
                            obj = area;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            area = (DRAROVEL_Shape)obj;
                            obj = bounds;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            bounds = (DRAROVEL_Shape)obj;
                        }

                        overlayResult = __Global.GisExtent(1.7E+308, 1.7E+308, -(1.7E+308), -(1.7E+308));
                        overlayDone = false;
                        if (overlay != null) {
                            int count = overlay.GetPartSize(0);
                            for (i = 0; i < count; i++) {
                                pt = a.gs.ToWGS(overlay.GetPoint(0, i));
                                if (pt.X < 3.4E+38) {
                                    overlayDone = true;
                                    overlayResult.XMin = LorlaRel.RTL.__Global.Min(overlayResult.XMin, pt.X);
                                    overlayResult.YMin = LorlaRel.RTL.__Global.Min(overlayResult.YMin, pt.Y);
                                    overlayResult.XMax = LorlaRel.RTL.__Global.Max(overlayResult.XMax, pt.X);
                                    overlayResult.YMax = LorlaRel.RTL.__Global.Max(overlayResult.YMax, pt.Y);
                                }
                                // FError is cleared for every vertex, and its final value is
                                // decided after the loop from overlayDone.
                                a.gs.FError = 0;
                            }
                        }
                    }
                    finally {
                        obj = overlay;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        overlay = (DRAROVEL_Shape)obj;
                    }

                    if (!overlayDone) {
                        a.gs.FError = 103;
                    }
                    else {
                        a.gs.FError = 0;
                    }

                    return overlayResult;
            }

            /*
               Prepare the projector on first use.
               Returns:
                 DRAROVEL_CSProjAbstract.
            */
            internal DRAROVEL_CSProjAbstract proj_prepare() {
                // The projector is a CreateCopy of the registered entry, and the parameters and
                // datum are set on that copy.
                if (__projectorNative == null) {
                    DRAROVEL_CSProjAbstract proj = __Global.CSProjList().ByEPSG(projectionEPSG);
                    if (proj == null) {
                        // Throws EGIS_Exception when projectionEPSG does not resolve, which is the
                        // same lookup the constructor made.
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_PROJECTION_NOEXIST), "", projectionEPSG) ;
                    }
                    __projectorNative = proj.CreateCopy();
                    // The parameters come from FProjectionParams, including the prime meridian
                    // shift that the constructor applied.
                    __projectorNative.Parameters = FProjectionParams.All;
                    __projectorNative.Datum = FGeographicCoordinateSystem.Datum;
                }
                return __projectorNative;
            }

            /*
               Destroy the object.
            */
            protected internal override void doDestroy() {
                // The projector is freed before base teardown. After Assign, source and target
                // each own a separate projector object.
                object obj = __projectorNative;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                __projectorNative = (DRAROVEL_CSProjAbstract)obj;
                base.doDestroy();
            }

            /// <summary>
            ///   Constructor.
            /// </summary>
            /// <param name="_epsg">
            ///   EPSG coordinate system
            /// </param>
            /// <param name="_wkt">
            ///   WKT descritpion of coordinate system
            /// </param>
            /// <param name="_geogcs">
            ///   geographic coordinate system
            /// </param>
            /// <param name="_units">
            ///   units of the coordinate system
            /// </param>
            /// <param name="_projection">
            ///   projection method
            /// </param>
            /// <param name="_parameters">
            ///   projection parameters
            /// </param>
            public DRAROVEL_CSProjectedCoordinateSystem(int _epsg, string _wkt, int _geogcs, int _units, int _projection, DRAROVEL_CSProjParameters _parameters)
                : this(_epsg, _wkt, _geogcs, _units, _projection, _parameters, false, 0) {
            }

            /// <summary>
            ///   Constructor.
            /// </summary>
            /// <param name="_epsg">
            ///   EPSG coordinate system
            /// </param>
            /// <param name="_wkt">
            ///   WKT descritpion of coordinate system
            /// </param>
            /// <param name="_geogcs">
            ///   geographic coordinate system
            /// </param>
            /// <param name="_units">
            ///   units of the coordinate system
            /// </param>
            /// <param name="_projection">
            ///   projection method
            /// </param>
            /// <param name="_parameters">
            ///   projection parameters
            /// </param>
            /// <param name="_reversed">
            ///   if True then x- and y-axis are reversed
            /// </param>
            /// <param name="_area">
            ///   relevant area from nowhere to everywhere
            /// </param>
            public DRAROVEL_CSProjectedCoordinateSystem(int _epsg, string _wkt, int _geogcs, int _units, int _projection, DRAROVEL_CSProjParameters _parameters, bool _reversed, int _area)
                : base(_epsg, _wkt) {
                // These base fields are set before any lookup runs, so they are in place even if a
                // lookup below throws.
                FReversedCoordinates = _reversed;
                FAreaEPSG = _area;
                FIgnoreVertCS = __Global.IGNORE_VERTCS;

                // Each lookup (geocs, projection, units) throws EGIS_Exception carrying the
                // failing code when that code is unknown. A successfully constructed instance
                // therefore has all three.
                FGeographicCoordinateSystem = __Global.CSGeographicCoordinateSystemList().ByEPSG(_geogcs);
                if (FGeographicCoordinateSystem == null) {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_GEOCS_NOEXIST), "", _geogcs) ;
                }

                projectionEPSG = 0;
                // Here the projection entry is only checked and read for its ParametersSet. The
                // projector itself is built later by proj_prepare.
                DRAROVEL_CSProjAbstract copy = __Global.CSProjList().ByEPSG(_projection);
                if (copy == null) {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_PROJECTION_NOEXIST), "", _projection) ;
                }
                projectionEPSG = _projection;

                FUnits = __Global.CSUnitsList().ByEPSG(_units);
                if (FUnits == null) {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_UNITS_NOEXIST), "", _units) ;
                }

                // The whole parameter record is copied first, and then single longitudes are
                // overwritten below.
                FProjectionParams.All = _parameters;
                FProjectionParamsSet = copy.ParametersSet;

                /*
                    projection and geocs might have different center
                    so all parametes are regulated per geocs prim,

                    projector doesn't understands non greenwich centers
                */
                double prim = FGeographicCoordinateSystem.PrimeMeridian.Longitude;

                // NaN marks a parameter that was not supplied, and it is left unshifted.
                // Latitudes, azimuth and linear values are not shifted at all.
                if (!LorlaRel.RTL.__Global.IsNan(_parameters.CentralMeridian)) {
                    FProjectionParams.CentralMeridian = _parameters.CentralMeridian + prim;
                }
                if (!LorlaRel.RTL.__Global.IsNan(_parameters.LongitudeOfCenter)) {
                    FProjectionParams.LongitudeOfCenter = _parameters.LongitudeOfCenter + prim;
                }
                if (!LorlaRel.RTL.__Global.IsNan(_parameters.LongitudeOfPoint_1)) {
                    FProjectionParams.LongitudeOfPoint_1 = _parameters.LongitudeOfPoint_1 + prim;
                }
                if (!LorlaRel.RTL.__Global.IsNan(_parameters.LongitudeOfPoint_2)) {
                    FProjectionParams.LongitudeOfPoint_2 = _parameters.LongitudeOfPoint_2 + prim;
                }

                // Left null so that the first transformation or Projection read creates the
                // projector.
                __projectorNative = null;
            }

            /// <summary>
            /// Beyond what base.Assign copies, only geocs, projector and units are taken, and the
            /// projector is taken as a separate copy. _source must be a
            /// DRAROVEL_CSProjectedCoordinateSystem, or the field reads throw after base.Assign has
            /// already run.
            /// </summary>
            public override void Assign(object _source) {
                base.Assign(_source);
                FGeographicCoordinateSystem = (_source as DRAROVEL_CSProjectedCoordinateSystem).FGeographicCoordinateSystem;
                // The current projector is freed first. If the source has no projector yet, this
                // one stays null, and proj_prepare later rebuilds it from this instance's own
                // projectionEPSG and parameters.
                object obj = __projectorNative;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                __projectorNative = (DRAROVEL_CSProjAbstract)obj;
                DRAROVEL_CSProjAbstract srcProj = (_source as DRAROVEL_CSProjectedCoordinateSystem).__projectorNative;
                if (srcProj != null) {
                    __projectorNative = srcProj.CreateCopy();
                    __projectorNative.Parameters = (_source as DRAROVEL_CSProjectedCoordinateSystem).FProjectionParams.All;
                    // The datum comes from the geocs copied just above, so it matches the source.
                    __projectorNative.Datum = FGeographicCoordinateSystem.Datum;
                }
                FUnits = (_source as DRAROVEL_CSProjectedCoordinateSystem).FUnits;
            }

            protected internal override string fget_FullWKT() {
                // Angular parameters are divided by the geocs unit factor and linear ones by this
                // CS's unit factor, so the WKT states each value in its own CS's units.
                argBlock1 b = new argBlock1();
                b.go = this;
                b.angular_units = Geocs.Units.Factor;
                b.linear_units = Units.Factor;
                // The output runs in this order: name, full GEOGCS text, PROJECTION with the
                // method's AUTHORITY, the parameters, UNIT with its factor and AUTHORITY, and
                // finally this CS's own AUTHORITY before the closing bracket.
                return LorlaRel.RTL.__Global.Format(@"PROJCS[""%s"",%s,PROJECTION[""%s""%s]%s,UNIT[""%s"",%s%s]%s]",
                                   new object[] {
                                   WKT, Geocs.FullWKT, Projection.WKT, stringToAUTHORITY(Projection), setParameters(ref b),
                                   Units.WKT, LorlaRel.RTL.__Global.DotFloatToStr(b.linear_units), stringToAUTHORITY(Units),
                                   stringToAUTHORITY(this) });
            }

            protected internal override DRAROVEL_Extent fget_ValidityExtentWGS() {
                DRAROVEL_Extent result;
                // Same as the projection method's extent, with no narrowing for this CS's
                // parameters.
                result = Projection.ValidityExtentWGS;
                return result;
            }

            protected internal override object getBoundings(bool _wgs) {
                argBlock3 b = new argBlock3();

                // calculateValidityExtentWGS starts every probe from this origin, so no point is
                // found unless points near it transform.
                b.origin = Projection.ValidityOriginWGS;
                b.valext = Projection.ValidityExtentWGS;
                b.gp = this;

                b._wgs = _wgs;

                b.shp = new DRAROVEL_ShapePolygon();
                // The extent is locked while points are added and unlocked in finally, even if a
                // transform throws. The caller receives the shape and owns it.
                b.shp.Lock(DRAROVEL_Lock.Extent);
                try {
                    b.shp.AddPart() ;

                    // Edges run top (XMin to XMax at YMax), then right (YMax to YMin), then bottom
                    // (XMax to XMin), then left (YMin to YMax). All points go into one part, so
                    // they circle the rectangle in sequence.
                    calculateValidityExtentWGS(ref b, b.valext.XMin, b.valext.XMax, b.valext.YMax, b.valext.YMax);
                    calculateValidityExtentWGS(ref b, b.valext.XMax, b.valext.XMax, b.valext.YMax, b.valext.YMin);
                    calculateValidityExtentWGS(ref b, b.valext.XMax, b.valext.XMin, b.valext.YMin, b.valext.YMin);
                    calculateValidityExtentWGS(ref b, b.valext.XMin, b.valext.XMin, b.valext.YMin, b.valext.YMax);

                }
                finally {
                    b.shp.Unlock();
                }

                return b.shp;
            }

            /*
               Returns a range polygon.
               Parameter:
                 _extent        - extent to clip
               Returns:
                 DRAROVEL_Shape
            */
            protected internal object getExtentPolygon(
                    DRAROVEL_Extent _extent
                )
            {
                // Walks the rectangle up the left side, right along the top, down the right side
                // and left along the bottom. For each side it adds the corner and then 17
                // intermediate points spaced at one 18th of the side, giving 72 points in all. The
                // starting (XMin, YMin) is not repeated at the end.
                argBlock4 b= new argBlock4(); ;

                object _shape = new DRAROVEL_ShapePolygon();
                (_shape as DRAROVEL_ShapePolygon).Lock(DRAROVEL_Lock.Extent);
                (_shape as DRAROVEL_ShapePolygon).AddPart() ;
                b.pt = __Global.GisPoint(_extent.XMin, _extent.YMin);
                (_shape as DRAROVEL_ShapePolygon).AddPoint(b.pt);
                // dpt.X is still 0 here, which does not matter because the vertical run reads only
                // dpt.Y.
                b.dpt.Y = (_extent.YMax - _extent.YMin) / 18;
                decodeExtentPolygonVertical(ref b, _shape);

                b.pt = __Global.GisPoint(_extent.XMin, _extent.YMax);
                (_shape as DRAROVEL_ShapePolygon).AddPoint(b.pt);
                b.dpt.X = (_extent.XMax - _extent.XMin) / 18;
                decodeExtentPolygonHorizontal(ref b, _shape);

                b.pt = __Global.GisPoint(_extent.XMax, _extent.YMax);
                (_shape as DRAROVEL_ShapePolygon).AddPoint(b.pt);
                // Reuses the magnitude from the first side, negated to walk downward. dpt.X is
                // likewise negated below to walk back toward XMin.
                b.dpt.Y = -(b.dpt.Y);
                decodeExtentPolygonVertical(ref b, _shape);

                b.pt = __Global.GisPoint(_extent.XMax, _extent.YMin);
                (_shape as DRAROVEL_ShapePolygon).AddPoint(b.pt);
                b.dpt.X = -(b.dpt.X);
                decodeExtentPolygonHorizontal(ref b, _shape);

                (_shape as DRAROVEL_ShapePolygon).Unlock();

                return _shape;
            }


            public override DRAROVEL_Point ToGeocs(DRAROVEL_Point _coords) {
                FError = 0;

                DRAROVEL_Point3D src;
                // Steps: scale by FUnits.Factor, unproject, apply the datum's ToWGS3D_Ref, then
                // divide by the geocs unit factor. For this 2D entry, Z and M start at 0.
                src.X = _coords.X * FUnits.Factor;
                src.Y = _coords.Y * FUnits.Factor;
                src.Z = 0.0;
                src.M = 0.0;

                // Builds the projector on first use, which can throw if the projection code does
                // not resolve.
                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Unproject3D_Ref(ref src);

                DRAROVEL_Point result = new DRAROVEL_Point();
                // On failure, the projector's error code goes into FError and the new point is
                // returned without the datum step.
                if (src.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return result;
                }
                FGeographicCoordinateSystem.Datum.ToWGS3D_Ref(ref src);
                result.X = src.X / FGeographicCoordinateSystem.Units.Factor;
                result.Y = src.Y / FGeographicCoordinateSystem.Units.Factor;

                return result;
            }

            public override DRAROVEL_Point3D ToGeocs3D(DRAROVEL_Point3D _coords) {
                /*
                 * We accept only horizontal coordinate system
                 * so vertical coordinates are not change during transformation
                 */

                double vert = 0.0;
                // The input Z is restored at the end only when FIgnoreVertCS is set. Otherwise the
                // Z produced by the projector and datum is returned.
                if (FIgnoreVertCS) {
                    vert = _coords.Z;
                }

                FError = 0;

                DRAROVEL_Point3D src = new DRAROVEL_Point3D();
                src.X = _coords.X * FUnits.Factor;
                src.Y = _coords.Y * FUnits.Factor;
                src.Z = _coords.Z;
                src.M = _coords.M;

                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Unproject3D_Ref(ref src);

                // On failure, src is returned as the projector left it, with FError copied from
                // the projector.
                if (src.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return src;
                }
                FGeographicCoordinateSystem.Datum.ToWGS3D_Ref(ref src);
                src.X = src.X / FGeographicCoordinateSystem.Units.Factor;
                src.Y = src.Y / FGeographicCoordinateSystem.Units.Factor;
                
                if (FIgnoreVertCS) {
                    src.Z = vert;
                }

                return src;
            }

            public override DRAROVEL_Point FromGeocs(DRAROVEL_Point _coords) {
                FError = 0;

                DRAROVEL_Point3D src;
                // Inverse order of ToGeocs: scale by the geocs unit factor, apply the datum's
                // FromWGS3D_Ref, project, then divide by FUnits.Factor.
                src.X = _coords.X * FGeographicCoordinateSystem.Units.Factor;
                src.Y = _coords.Y * FGeographicCoordinateSystem.Units.Factor;
                src.Z = 0.0;
                src.M = 0.0;

                FGeographicCoordinateSystem.Datum.FromWGS3D_Ref(ref src);

                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Project3D_Ref(ref src);

                DRAROVEL_Point result = new DRAROVEL_Point();
                // The same 3.4E+38 failure marker applies. FError takes the projector's code and
                // the new point is returned without the unit division.
                if (src.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return result;
                }

                result.X = src.X / FUnits.Factor;
                result.Y = src.Y / FUnits.Factor;

                return result;
            }

            public override DRAROVEL_Point3D FromGeocs3D(DRAROVEL_Point3D _coords) {
                /*
                 * We accept only horizontal coordinate system
                 * so vertical coordinates are not change during transformation
                 */

                double vert = 0.0;
                if (FIgnoreVertCS) {
                    vert = _coords.Z;
                }

                FError = 0;

                DRAROVEL_Point3D src = new DRAROVEL_Point3D();
                // Same steps as FromGeocs, but the input Z and M pass through the datum and
                // projector.
                src.X = _coords.X * FGeographicCoordinateSystem.Units.Factor;
                src.Y = _coords.Y * FGeographicCoordinateSystem.Units.Factor;
                src.Z = _coords.Z;
                src.M = _coords.M;
                FGeographicCoordinateSystem.Datum.FromWGS3D_Ref(ref src);

                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Project3D_Ref(ref src);

                if (src.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return src;
                }

                src.X = src.X / FUnits.Factor;
                src.Y = src.Y / FUnits.Factor;

                // Puts back the Z saved at entry, so only the horizontal coordinates change.
                if (FIgnoreVertCS) {
                    src.Z = vert;
                }

                return src;
            }

            public override void ToWGS3D_Ref(ref DRAROVEL_Point3D _coords) {
                /*
                 * We accept only horizontal coordinate system
                 * so vertical coordinates are not change during transformation
                 */

                double vert = 0.0;
                if (FIgnoreVertCS) {
                    vert = _coords.Z;
                }

                FError = 0;

                // Works in place, so _coords is overwritten at each stage. Unlike ToGeocs3D, the
                // result is not divided by the geocs unit factor after the datum step.
                _coords.X = _coords.X * FUnits.Factor;
                _coords.Y = _coords.Y * FUnits.Factor;

                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Unproject3D_Ref(ref _coords);

                // On failure, _coords keeps the values the projector left, and FError takes its
                // code.
                if (_coords.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return;
                }

                FGeographicCoordinateSystem.Datum.ToWGS3D_Ref(ref _coords);

                if (FIgnoreVertCS) {
                    _coords.Z = vert;
                }
            }

            public override void FromWGS3D_Ref(ref DRAROVEL_Point3D _coords) {
                /*
                 * We accept only horizontal coordinate system
                 * so vertical coordinates are not change during transformation
                 */

                double vert = 0.0;
                if (FIgnoreVertCS) {
                    vert = _coords.Z;
                }

                FError = 0;

                // The input goes to the datum without being multiplied by the geocs unit factor,
                // mirroring ToWGS3D_Ref. Only the linear factor is divided out at the end.
                FGeographicCoordinateSystem.Datum.FromWGS3D_Ref(ref _coords);

                if (__projectorNative == null) {
                    proj_prepare();
                }
                __projectorNative.Project3D_Ref(ref _coords);

                if (_coords.X > 3.4E+38) {
                    FError = this.__projectorNative.Error;
                    return;
                }

                _coords.X = _coords.X / this.FUnits.Factor;
                _coords.Y = _coords.Y / this.FUnits.Factor;

                if (FIgnoreVertCS) {
                    _coords.Z = vert;
                }
            }

            public override DRAROVEL_Extent ExtentFromWGS(DRAROVEL_Extent _extent) {
                argBlock5 b = new argBlock5();
                b.gq = this;
                b.extent = _extent;
                DRAROVEL_Extent result;
                // Pure cylindrical projections take the corner shortcut. All others use the
                // outline trace, which costs four edges of searches plus one transform per overlay
                // vertex.
                if (Projection.IsPureCylindrical) {
                    result = extentFromWGSCylindrical(ref b);
                }
                else {
                    result = extentFromWGS(ref b);
                }
                return result;
            }

            public override DRAROVEL_Extent ExtentToWGS(DRAROVEL_Extent _extent) {
                argBlock2 b = new argBlock2();
                b.gs = this;
                b.extent = _extent;

                // Cleared here, and both helpers set FError again before returning.
                FError = 0;

                DRAROVEL_Extent result;
                if (Projection.IsPureCylindrical) {
                    result = extentToWGSCylindrical(ref b);
                }
                else {
                    result = extentToWGS(ref b);
                }

                return result;

            }

        #region properties

            /// <summary>
            ///   Geographic coordinate system used as reference to projected
            ///   coordinate system.
            /// </summary>
            public DRAROVEL_CSGeographicCoordinateSystem Geocs {
                get {
                    return FGeographicCoordinateSystem;
                }
            }

            /// <summary>
            ///   Projection method used for this projected coordinate system.
            /// </summary>
            public DRAROVEL_CSProjAbstract Projection {
                get {
                    // Building the projector on first access means that reading this property can
                    // throw EGIS_Exception.
                    proj_prepare();
                    return __projectorNative;
                }
            }

            ///<summary>
            ///   Units of the projected coordinate system.
            ///</summary>
            public DRAROVEL_CSUnits Units {
                get {
                    return FUnits;
                }
            }

            /// <summary>
            ///   Projection method parameters.
            /// </summary>
            public DRAROVEL_CSProjParametersInternal ProjectionParams {
                get {
                    // The longitudes here include the prime meridian shift applied in the
                    // constructor.
                    return FProjectionParams;
                }
            }

            /// <summary>
            ///   Input projection parameters set.
            /// </summary>
            public int ProjectionParamsSet {
                get {
                    // Taken from the projection method at construction. setParameters reads the
                    // live projector's ParametersSet instead.
                    return FProjectionParamsSet;
                }
            }

            /// <summary>
            ///   EPSG coordinate system identfier of the projection.
            /// </summary>
            public int ProjectionEPSG {
                get {
                    return projectionEPSG;
                }
            }
        #endregion properties

        #region MetaClass
            public class MetaClass {
                public static readonly DRAROVEL_CSProjectedCoordinateSystem.MetaClass Instance;

                protected internal MetaClass() {
                }

                static MetaClass() {
                    Instance = new DRAROVEL_CSProjectedCoordinateSystem.MetaClass();
                }

                public virtual System.Type ActualType() {
                    return typeof(DRAROVEL_CSProjectedCoordinateSystem);
                }

                public static implicit operator System.Type(DRAROVEL_CSProjectedCoordinateSystem.MetaClass aInst) {
                    // ActualType is virtual, so the conversion returns whatever type an overriding
                    // meta class reports.
                    return aInst.ActualType();
                }

                /// <summary>
                ///   Constructor.
                /// </summary>
                /// <param name="_epsg">
                ///   EPSG coordinate system
                /// </param>
                /// <param name="_wkt">
                ///   WKT descritpion of coordinate system
                /// </param>
                /// <param name="_geogcs">
                ///   geographic coordinate system
                /// </param>
                /// <param name="_units">
                ///   units of the coordinate system
                /// </param>
                /// <param name="_projection">
                ///   projection method
                /// </param>
                /// <param name="_parameters">
                ///   projection parameters
                /// </param>
                public virtual object @new(int _epsg, string _wkt, int _geogcs, int _units, int _projection, DRAROVEL_CSProjParameters _parameters) {
                    return new DRAROVEL_CSProjectedCoordinateSystem(_epsg, _wkt, _geogcs, _units, _projection, _parameters);
                }

                /// <summary>
                ///   Constructor.
                /// </summary>
                /// <param name="_epsg">
                ///   EPSG coordinate system
                /// </param>
                /// <param name="_wkt">
                ///   WKT descritpion of coordinate system
                /// </param>
                /// <param name="_geogcs">
                ///   geographic coordinate system
                /// </param>
                /// <param name="_units">
                ///   units of the coordinate system
                /// </param>
                /// <param name="_projection">
                ///   projection method
                /// </param>
                /// <param name="_parameters">
                ///   projection parameters
                /// </param>
                /// <param name="_reversed">
                ///   if True then x- and y-axis are reversed
                /// </param>
                /// <param name="_area">
                ///   relevant area from nowhere to everywhere
                /// </param>
                public virtual object @new(int _epsg, string _wkt, int _geogcs, int _units, int _projection, DRAROVEL_CSProjParameters _parameters, bool _reversed, int _area) {
                    return new DRAROVEL_CSProjectedCoordinateSystem(_epsg, _wkt, _geogcs, _units, _projection, _parameters, _reversed, _area);
                }
            }
        #endregion MetaClass

        #region internals

            /// <summary>
            /// Search state for calculateValidityExtentWGS: offset is the current probe's distance
            /// from origin, and step is the increment that cutOffset halves.
            /// </summary>
            internal struct argBlockFind {
                public double offset ;
                public double step ;
            }

            /// <summary>
            /// Inputs for the ExtentFromWGS helpers: the instance to use and the WGS extent to
            /// convert.
            /// </summary>
            internal struct argBlock5 {
                public DRAROVEL_CSProjectedCoordinateSystem gq;
                public DRAROVEL_Extent extent;
            }

            /// <summary>
            /// State for building WKT parameters: sparam accumulates the text, and the two unit
            /// factors divide the linear and angular values.
            /// </summary>
            internal struct argBlock1 {
                public string sparam ;
                public double linear_units ;
                public double angular_units ;
                public DRAROVEL_CSProjectedCoordinateSystem go ;
            }

            /// <summary>
            /// Cursor and per-step delta for the getExtentPolygon runs. pt is advanced in place, so
            /// each run ends where its last point was added.
            /// </summary>
            internal struct argBlock4 {
                public DRAROVEL_Point pt ;
                public DRAROVEL_Point dpt ;
            }

            /// <summary>
            /// Inputs for the ExtentToWGS helpers, with the extent in this CS's projected units.
            /// </summary>
            internal struct argBlock2 {
                public DRAROVEL_CSProjectedCoordinateSystem gs;
                public DRAROVEL_Extent extent;
            }

            /// <summary>
            /// Trace state shared by the four edge calls: origin and valext come from the
            /// projection, shp accumulates the points, and _wgs selects which form is stored.
            /// </summary>
            internal struct argBlock3 {
                public DRAROVEL_Point origin ;
                public DRAROVEL_Extent valext ;
                public DRAROVEL_CSProjectedCoordinateSystem gp ;
                public bool _wgs ;
                public DRAROVEL_ShapePolygon shp ;
            }
        #endregion internals
        }
        #endregion DRAROVEL_CSProjectedCoordinateSystem

}
