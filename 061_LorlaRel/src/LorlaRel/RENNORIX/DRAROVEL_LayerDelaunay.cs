/*
 * Builds a Delaunay triangulation from a vector layer and answers altitude queries by planar
 * interpolation inside the triangle that contains a query point. PrepareAltitudeData keeps the
 * triangles as a sorted list in the shared delaunay object and sets the layer extent from their
 * vertices. PointAltitude binary-searches that list and then scans forward, testing each candidate
 * with triangleAltitude. ImportLayerEx instead turns every triangle into a polygon shape of this
 * layer and then discards the list, so later altitude queries go through the layer's own shapes.
 * doDestroy releases the triangles, the list and the triangulation before the base layer.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Linq;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Class for Delaunay Triangulation layer.
    /// </summary>
    /// <example>
    /// <code>
    /// // specify layer
    /// DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)DRAROVEL_Utils.GisLayer(@"d:\data\lakes.shp");
    /// // build delaunay, no filter
    /// DRAROVEL_LayerDelaunay ldel = new DRAROVEL_LayerDelaunay();
    /// ldel.PrepareAltitudeData(layer, layer.Extent, DRAROVEL_ShapeType.Unknown, "", false);
    ///
    /// // find altitude for random point
    /// float z = ldel.PointAltitude(new DRAROVEL_Point(2545302, 6864398));
    /// </code>
    /// </example>
    public class DRAROVEL_LayerDelaunay : DRAROVEL_LayerVector
    {
        #region private

        /// <summary>
        /// Holds the triangulation engine and the state that the import, altitude-preparation,
        /// query and destroy steps share; every use casts it back to T_Triangulation.
        /// </summary>
        internal object delaunay;

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            int i;
            object obj;

            // triplesLst is non-null only after PrepareAltitudeData has succeeded. Its elements are freed
            // individually because the list is created with ownership set to false.
            if ((delaunay as T_Triangulation).triplesLst != null)
            {
                // Walks from the last triple to index 0, freeing each triple before the list
                // itself is freed below.
                for (i = (int)((delaunay as T_Triangulation).triplesLst.Count) - 1; i >= 0; i--)
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil((delaunay as T_Triangulation).triplesLst[i] as T_Triple);
                }

                obj = (delaunay as T_Triangulation).triplesLst;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                (delaunay as T_Triangulation).triplesLst = null;
            }

            // FreeObject works on a ref local, so the result is copied back into delaunay
            // afterwards.
            obj = delaunay;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            delaunay = obj;

            // The base layer is destroyed only after the triangulation it owns has been released.
            base.doDestroy();
        }

        #endregion // private
        #region public

        /// <summary>
        ///   Create instance.
        /// </summary>
        public DRAROVEL_LayerDelaunay()
        {
            // PointAltitude returns -99999 while the dimension stays Unknown, so queries made
            // before any data is prepared yield no altitude.
            delaunay = new T_Triangulation();

            (delaunay as T_Triangulation).dimension = DRAROVEL_DimensionType.Unknown;
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(
                                            DRAROVEL_LayerVector _layer,
                                            DRAROVEL_Extent _extent,
                                            DRAROVEL_ShapeType _type,
                                            string _scope,
                                            DRAROVEL_Shape _shape,
                                            string _de9im,
                                            bool _truncated
                                            )
        {
            DRAROVEL_ShapePolygon shp;
            int i;
            object obj;

            (delaunay as T_Triangulation).triangulate = true;
            (delaunay as T_Triangulation).triplesLst = new TObjectList<object>(false);

            (delaunay as T_Triangulation).prepareDataForImport(
                            _layer,
                            _extent,
                            _type,
                            _scope,
                            _shape,
                            _de9im,
                            _truncated
                          );

            // When nothing was triangulated, the empty list is released and the method returns
            // before any fields or shapes are added.
            if ((delaunay as T_Triangulation).triplesLst.Count == 0)
            {
                obj = (delaunay as T_Triangulation).triplesLst;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                (delaunay as T_Triangulation).triplesLst = null;
                return;
            }

            (delaunay as T_Triangulation).freeData();

            // Each output triangle records the source IDs of its three vertices in these numeric
            // fields, 10 digits wide with 0 decimals.
            AddField("GIS_SRCID_A", DRAROVEL_FieldType.Number, 10, 0);
            AddField("GIS_SRCID_B", DRAROVEL_FieldType.Number, 10, 0);
            AddField("GIS_SRCID_C", DRAROVEL_FieldType.Number, 10, 0);
            // A single scratch polygon is reused for every triangle. It is given the
            // triangulation's dimension so the vertices keep their Z values.
            shp = new DRAROVEL_ShapePolygon(
                                         null,
                                         null,
                                         false,
                                         0,
                                         this,
                                         (delaunay as T_Triangulation).dimension
                                       );
            // Iterates from the last triple to the first, so shapes are added to the layer in
            // reverse list order.
            for (i = (int)((delaunay as T_Triangulation).triplesLst.Count) - 1; i >= 0; i--)
            {
                // Clears the previous triangle's points, because the same shape object is refilled
                // on each pass.
                shp.Reset();
                shp.Lock(DRAROVEL_Lock.Extent);
                shp.AddPart();
                {
                    // The vertices are added in t, r, b order. PointAltitude's fallback later
                    // reads them back as points 0, 1 and 2 of part 0.
                    shp.AddPoint3D(((delaunay as T_Triangulation).triplesLst[i] as T_Triple).t);
                    shp.AddPoint3D(((delaunay as T_Triangulation).triplesLst[i] as T_Triple).r);
                    shp.AddPoint3D(((delaunay as T_Triangulation).triplesLst[i] as T_Triple).b);
                }

                shp.SetField("GIS_SRCID_A", ((delaunay as T_Triangulation).triplesLst[i] as T_Triple).t_src_id);
                shp.SetField("GIS_SRCID_B", ((delaunay as T_Triangulation).triplesLst[i] as T_Triple).r_src_id);
                shp.SetField("GIS_SRCID_C", ((delaunay as T_Triangulation).triplesLst[i] as T_Triple).b_src_id);

                // Each triple is freed as soon as its coordinates and IDs have been copied into
                // the shape. The list only references them.
                LorlaRel.RTL.__Global.FreeObjectNotNil((delaunay as T_Triangulation).triplesLst[i] as T_Triple);

                shp.Unlock();
                shp.AddToLayer();
            }

            // After the scratch shape and the list are freed, triplesLst is null, so PointAltitude
            // skips the list search and uses the Items fallback.
            obj = shp;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            obj = (delaunay as T_Triangulation).triplesLst;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            (delaunay as T_Triangulation).triplesLst = null;

            // The extent is recalculated from the shapes added in the loop.
            RecalcExtent();
        }

        /// <summary>
        ///   Read input data and prepare Delaunay structures.
        /// </summary>
        /// <param name="_layer">
        ///   source to be used to fill a layer;
        /// </param>
        /// <param name="_extent">
        ///   extent to be filled only by _layer;
        /// </param>
        /// <param name="_type">
        ///   shape type; shape of a different type will be omited;
        /// </param>
        /// <param name="_scope">
        ///   SQL expression used to filter datasource;
        /// </param>
        /// <param name="_truncated">
        ///   if True, then all shapes that starts on the left or bottom
        ///   outside an extent will be truncated to this extent. Valid only for
        ///   Polygons. Otherwise it will get an error due to to complexity of
        ///   searching crossing points (can freeze a system);
        /// </param>
        public void PrepareAltitudeData(
                                        DRAROVEL_LayerVector _layer,
                                        DRAROVEL_Extent _extent,
                                        DRAROVEL_ShapeType _type,
                                        String _scope,
                                        bool _truncated
                                        )
        {
            // Delegates to the full overload with no spatial filter shape and an empty DE-9IM
            // string.
            PrepareAltitudeData(
                                 _layer,
                                 _extent,
                                 _type,
                                 _scope,
                                 null,
                                 "",
                                 _truncated
                               );
        }

        /// <summary>
        ///   Read input data and prepare Delaunay structures.
        /// </summary>
        /// <param name="_layer">
        ///   source to be used to fill a layer;
        /// </param>
        /// <param name="_extent">
        ///   extent to be filled only by _layer;
        /// </param>
        /// <param name="_type">
        ///   shape type; shape of a different type will be omited;
        /// </param>
        /// <param name="_scope">
        ///   SQL expression used to filter datasource;
        /// </param>
        /// <param name="_shape">
        ///   shape used for spatial filtering;
        /// </param>
        /// <param name="_de9im">
        ///   de9im filter;
        /// </param>
        /// <param name="_truncated">
        ///   if True, then all shapes that starts on the left or bottom
        ///   outside an extent will be truncated to this extent (valid only for
        ///   Polygons). When False an exception for outer shapes will be raised.
        /// </param>
        public void PrepareAltitudeData(
                                        DRAROVEL_LayerVector _layer,
                                        DRAROVEL_Extent _extent,
                                        DRAROVEL_ShapeType _type,
                                        String _scope,
                                        DRAROVEL_Shape _shape,
                                        String _de9im,
                                        bool _truncated
                                        )
        {
            // The type test also rejects a null layer, leaving any previous state untouched.
            if (!(_layer is DRAROVEL_LayerVector))
            {
                return;
            }

            (delaunay as T_Triangulation).triangulate = true;
            (delaunay as T_Triangulation).triplesLst = new TObjectList<object>(false);

            (delaunay as T_Triangulation).prepareDataForImport(
                             _layer,
                             _extent,
                             _type,
                             _scope,
                             _shape,
                             _de9im,
                             _truncated
                            );

            // The lookup structures are kept alive here and not freed, because PointAltitude
            // searches triplesLst directly.
            if ((delaunay as T_Triangulation).triplesLst is null)
            {
                return;
            }

            (delaunay as T_Triangulation).freeData();
            (delaunay as T_Triangulation).triplesLst.Sort(new TListSortCompare(__Global.YqX));

            // The bounds start inverted, near the float range, so real vertex coordinates compare
            // past them.
            FExtent.XMin = 3.4e+38;
            FExtent.XMax = -3.4e+38;
            FExtent.YMin = 3.4e+38;
            FExtent.YMax = -3.4e+38;

            T_Triple cr;
            for (int i = 0; i <= (int)((delaunay as T_Triangulation).triplesLst.Count) - 1; i++)
            {
                cr = (delaunay as T_Triangulation).triplesLst[i] as T_Triple;

                // Only t is tested for YMax and only b and r for YMin, so the triangle
                // vertices are taken to be ordered with t highest.
                if (cr.t.Y > FExtent.YMax)
                {
                    FExtent.YMax = cr.t.Y;
                }

                {
                    if (cr.t.X > FExtent.XMax)
                    {
                        FExtent.XMax = cr.t.X;
                    }
                    else
                    {
                        if (cr.t.X < FExtent.XMin)
                        {
                            FExtent.XMin = cr.t.X;
                        }
                    }
                }

                if (cr.b.Y < FExtent.YMin)
                {
                    FExtent.YMin = cr.b.Y;
                }

                {
                    if (cr.b.X > FExtent.XMax)
                    {
                        FExtent.XMax = cr.b.X;
                    }
                    else
                    {
                        if (cr.b.X < FExtent.XMin)
                        {
                            FExtent.XMin = cr.b.X;
                        }
                    }
                }

                if (cr.r.Y < FExtent.YMin)
                {
                    FExtent.YMin = cr.r.Y;
                }

                {
                    if (cr.r.X > FExtent.XMax)
                    {
                        FExtent.XMax = cr.r.X;
                    }
                    else
                    {
                        if (cr.r.X < FExtent.XMin)
                        {
                            FExtent.XMin = cr.r.X;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Find altitude for any point.
        /// </summary>
        /// <param name="_pt">
        ///   point in layer CS for which we want get altitude
        /// </param>
        /// <returns>
        ///   altitude or -99999 if no data was found
        /// </returns>
        public float PointAltitude(
                                   DRAROVEL_Point _pt
                                  )
        {
            // Four points are allocated so the fourth can repeat the first, closing the ring that
            // triangleAltitude walks edge by edge.
            TriangleParams prm = new TriangleParams { _pt = _pt, pt = new DRAROVEL_Point3D[4] };
            DRAROVEL_Shape shp;
            int low, high, mid, idx;
            T_Triple rc;
            double xmin;
            double xmax;
            DRAROVEL_Extent ex;
            double sx;
            double sy;

            // Sentinel returned on every path that finds no containing triangle.
            float res = -99999;

            // Without Z values there is no plane to interpolate, so only XYZ and XYZM data are
            // answered.
            if (((delaunay as T_Triangulation).dimension != DRAROVEL_DimensionType.XYZ) &&
                ((delaunay as T_Triangulation).dimension != DRAROVEL_DimensionType.XYZM))
            {
                return res;
            }

            if ((delaunay as T_Triangulation).triplesLst != null)
            {
                // Points outside the extent computed in PrepareAltitudeData cannot lie in any
                // triangle, so they return the sentinel early.
                if ((_pt.X < Extent.XMin) ||
                    (_pt.X > Extent.XMax) ||
                    (_pt.Y < Extent.YMin) ||
                    (_pt.Y > Extent.YMax)
                   )
                {
                    return res;
                }

                // Binary search over triangles sorted by the Y of t, looking for a start index
                // near _pt.Y. The loop stops once mid no longer moves past idx, so the result is a
                // starting point for the scan, not an exact match.
                high = (delaunay as T_Triangulation).triplesLst.Count;
                mid = (int)(high / 2);
                low = 0;
                idx = 0;

                // Trace with 8 triangles and _pt.Y never above the probed t.Y: mid goes 4, 2, 1,
                // 0, then idx (still 0) is no longer below mid and the loop breaks, so the scan
                // starts at 0.
                for (; ; )
                {
                    rc = (delaunay as T_Triangulation).triplesLst[mid] as T_Triple;
                    if (_pt.Y > rc.t.Y)
                    {
                        low = mid;
                        if (idx >= mid)
                        {
                            break;
                        }

                        idx = mid;
                        mid = low + ((int)((high - low) / 2));
                        continue;
                    }

                    high = mid;
                    mid = low + ((int)((high - low) / 2));

                    if (idx >= mid)
                    {
                        break;
                    }
                }

                // Scans from the search position to the end of the list and returns at the first
                // triangle that contains the point.
                for (int i = mid; i <= (int)((delaunay as T_Triangulation).triplesLst.Count) - 1; i++)
                {
                    rc = (delaunay as T_Triangulation).triplesLst[i] as T_Triple;

                    if (_pt.Y > rc.t.Y)
                    {
                        continue;
                    }

                    // A triangle whose lower vertices b and r both lie above the point cannot
                    // contain it.
                    if ((_pt.Y < rc.b.Y) &&
                        (_pt.Y < rc.r.Y))
                    {
                        continue;
                    }

                    // Builds the X span of the three vertices as a cheap rejection before the
                    // exact inside test.
                    if (rc.b.X < rc.t.X)
                    {
                        xmin = rc.b.X;
                        xmax = rc.t.X;
                    }
                    else
                    {
                        xmin = rc.t.X;
                        xmax = rc.b.X;
                    }

                    {
                        if (xmin > rc.r.X)
                        {
                            xmin = rc.r.X;
                        }
                        else
                        {
                            if (xmax < rc.r.X)
                            {
                                xmax = rc.r.X;
                            }
                        }
                    }

                    if ((_pt.X < xmin) ||
                        (_pt.X > xmax)
                       )
                    {
                        continue;
                    }

                    // pt[3] equal to pt[0] lets triangleAltitude form the closing edge from pt[2]
                    // back to pt[0].
                    prm.pt[0] = rc.t;
                    prm.pt[1] = rc.r;
                    prm.pt[2] = rc.b;
                    prm.pt[3] = prm.pt[0];

                    // A false result leaves res unchanged and the scan moves on to the next
                    // candidate.
                    if (triangleAltitude(ref prm, ref res))
                    {
                        return res;
                    }
                }
            }

            // Reached when no list is held, or when the list search found nothing. The layer's own
            // triangle shapes are then searched.
            if (this.Items is null)
            {
                return res;
            }

            if (this.Items.Count == 0)
            {
                return res;
            }

            if ((_pt.X < Extent.XMin) ||
                (_pt.X > Extent.XMax) ||
                (_pt.Y < Extent.YMin) ||
                (_pt.Y > Extent.YMax)
               )
            {
                return res;
            }

            // The search window scales with average spacing. An extent 1000 units wide holding 100
            // shapes gives sx = 10, so a window 20 units wide centred on the point.
            sx = (Extent.XMax - Extent.XMin) / this.Items.Count;
            sy = (Extent.YMax - Extent.YMin) / this.Items.Count;
            ex.XMin = _pt.X - sx;
            ex.XMax = _pt.X + sx;
            ex.YMin = _pt.Y - sy;
            ex.YMax = _pt.Y + sy;

            // FindFirst and FindNext enumerate the shapes that meet the window. Each one's own
            // extent is then checked before the exact test.
            for (shp = FindFirst(ex); shp != null; shp = FindNext())
            {
                if ((_pt.X <= shp.Extent.XMax) &&
                    (_pt.X >= shp.Extent.XMin) &&
                    (_pt.Y <= shp.Extent.YMax) &&
                    (_pt.Y >= shp.Extent.YMin)
                   )
                {
                    // Only the first three points of part 0 are read, matching the triangles
                    // written by ImportLayerEx.
                    prm.pt[0] = shp.GetPoint3D(0, 0);
                    prm.pt[1] = shp.GetPoint3D(0, 1);
                    prm.pt[2] = shp.GetPoint3D(0, 2);
                    prm.pt[3] = prm.pt[0];

                    if (triangleAltitude(ref prm, ref res))
                    {
                        return res;
                    }
                }
            }

            return res;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerDelaunay.MetaClass.Instance;
        }

        #endregion //public

        #region MetaClass

        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            static public readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            override public System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerDelaunay);
            }

            override public object @new()
            {
                return new DRAROVEL_LayerDelaunay();
            }
        }

        #endregion

        #region mtds

        /// <summary>
        /// Scratch values for triangleAltitude: a2 holds the edge cross product; ma, mb, a, b and c
        /// hold the terms of the plane z = a·x + b·y + c.
        /// </summary>
        internal struct TriangleParams
        {
            public double a2;
            public DRAROVEL_Point3D[] pt;
            public DRAROVEL_Point _pt;
            public double ma;
            public double mb;
            public double b;
            public double a;
            public double c;
        }

        /// <summary>
        /// Returns true and writes the interpolated Z into _res when the point passes the edge
        /// test. Otherwise it returns false and leaves _res untouched.
        /// </summary>
        internal static bool triangleAltitude(ref TriangleParams _prm, ref float _res)
        {
            int z;
            bool insd = true;

            // For each edge pt[z]→pt[z+1], computes the cross product with pt[z]→point. A point
            // passes only when no product is positive, i.e. it lies on the interior side of
            // clockwise vertices in a Y-up plane. Example: t=(0,1), r=(1,0), b=(0,0) and point
            // (0.25,0.25) give −0.5, −0.25 and −0.25, so the point is inside.
            for (z = 0; z <= 2; z++)
            {
                _prm.a2 = ((_prm.pt[z + 1].X - _prm.pt[z].X)) *
                       ((_prm._pt.Y - _prm.pt[z].Y)) -
                       ((_prm._pt.X - _prm.pt[z].X)) *
                       ((_prm.pt[z + 1].Y - _prm.pt[z].Y))
                       ;

                // A zero product means the point lies on that edge's line. Checking ends there and
                // the point counts as inside.
                if ((_prm.a2 == 0))
                {
                    break;
                }
                else
                {
                    if ((_prm.a2 > 0))
                    {
                        insd = false;
                        break;
                    }
                }
            }

            // Solves the plane through the three vertices from two edge vectors: with d1 = p1−p0
            // and d2 = p2−p1, b = (dz2·dx1 − dz1·dx2)/mb, where mb = dy2·dx1 − dy1·dx2.
            if ((insd))
            {
                // ma is the X step of the first edge. a is divided by it below, so a vertical
                // first edge selects the other pair of edges.
                _prm.ma = (_prm.pt[1].X - _prm.pt[0].X);
                if ((_prm.ma != 0))
                {
                    _prm.mb = (((_prm.pt[2].Y - _prm.pt[1].Y)) *
                           ((_prm.pt[1].X - _prm.pt[0].X)) -
                           ((_prm.pt[1].Y - _prm.pt[0].Y)) *
                           ((_prm.pt[2].X - _prm.pt[1].X)))
                           ;

                    // Example with (0,1,10), (1,0,20), (0,0,0): mb = −1, so b = (−20·1 −
                    // 10·(−1))/(−1) = 10.
                    _prm.b = (((_prm.pt[2].Z - _prm.pt[1].Z)) *
                           ((_prm.pt[1].X - _prm.pt[0].X)) -
                           ((_prm.pt[1].Z - _prm.pt[0].Z)) *
                           ((_prm.pt[2].X - _prm.pt[1].X)))
                           / _prm.mb
                           ;

                    // From dz1 = a·dx1 + b·dy1. In the example a = (10 − 10·(−1))/1 = 20.
                    _prm.a = (((_prm.pt[1].Z - _prm.pt[0].Z) - _prm.b * (_prm.pt[1].Y - _prm.pt[0].Y)) / _prm.ma);

                    // Fixes the offset at p0. In the example c = 10 − 0 − 10·1 = 0, which
                    // reproduces 20 at p1 and 0 at p2.
                    _prm.c = _prm.pt[0].Z - _prm.a * _prm.pt[0].X - _prm.b * _prm.pt[0].Y;
                }
                else
                {
                    // Same solution using edges p1→p2 and p2→p3, where p3 is p0 again, dividing by
                    // the X step of p1→p2.
                    _prm.ma = (_prm.pt[2].X - _prm.pt[1].X);

                    _prm.mb = (((_prm.pt[3].Y - _prm.pt[2].Y)) *
                           ((_prm.pt[2].X - _prm.pt[1].X)) -
                           ((_prm.pt[2].Y - _prm.pt[1].Y)) *
                           ((_prm.pt[3].X - _prm.pt[2].X)))
                           ;

                    _prm.b = (((_prm.pt[3].Z - _prm.pt[2].Z)) *
                           ((_prm.pt[2].X - _prm.pt[1].X)) -
                           ((_prm.pt[2].Z - _prm.pt[1].Z)) *
                           ((_prm.pt[3].X - _prm.pt[2].X)))
                           / _prm.mb
                           ;

                    _prm.a = (((_prm.pt[2].Z - _prm.pt[1].Z) - _prm.b * (_prm.pt[2].Y - _prm.pt[1].Y)) / _prm.ma);
                    _prm.c = _prm.pt[1].Z - _prm.a * _prm.pt[1].X - _prm.b * _prm.pt[1].Y;
                }

                // Evaluates the plane at the query point. In the example, (0.25,0.25) gives
                // 20·0.25 + 10·0.25 + 0 = 7.5.
                _res = ((float)(_prm.a * _prm._pt.X + _prm.b * _prm._pt.Y + _prm.c));
            }

            return insd;
        }
        #endregion
    }
}
