using System;
using System.Linq;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel
{
    namespace RENNORIX
    {
        internal struct T_rowExchange
        {
            public int Row1;
            public int Row2;
        }

        /// <summary>
        /// Point source for grid interpolation: holds every distinct vertex of a vector layer with
        /// its value, and an optional copy filtered by distance and ordered nearest first. Point,
        /// Value, Count and Uid all read from the sorted copy once Sort has run, otherwise from the
        /// full list.
        /// </summary>
        public class T_pointList : DRAROVEL_ShapeListStub
        {
            internal TList<T_pointValue> lBase, lSorted;
            internal DRAROVEL_VectorToGridCoordinate eCoord;
            internal Boolean bCoord;
            internal String sField;
            internal int FThreshold;
            internal Boolean FSorted;

            //Returns the point coordinates at position _idx
            protected internal override DRAROVEL_Point fget_Point(int _idx)
            {
                return Sorted ? lSorted[_idx].Point : lBase[_idx].Point;
            }

            protected internal override int fget_Count()
            {
                return Sorted ? lSorted.Count : lBase.Count;
            }

            protected internal override Double fget_Value(int _idx)
            {
                // With no field given and no coordinate (None) chosen, every point counts as 1.0 whatever
                // Prepare stored, so the grid reflects only where points are.
                if(bCoord && (eCoord == DRAROVEL_VectorToGridCoordinate.None)) return 1.0;
                TList<T_pointValue> l = Sorted ? lSorted : lBase;
                // An index equal to Count gives 0.0 instead of failing; any index past that still
                // goes to the list and fails there.
                return _idx == l.Count ? 0.0 : l[_idx].Value;
            }

            protected internal Int64 fget_Uid(int _idx)
            {
                return Sorted ? lSorted[_idx].Uid : lBase[_idx].Uid;
            }
            [System.Runtime.CompilerServices.IndexerName("Uid")]
            public Int64 this[int _idx]
            {
                get { return fget_Uid(_idx); }
            }
            protected internal override void doDestroy()
            {
                object o = lBase;
                LorlaRel.RTL.__Global.FreeObject(ref o);
                lBase = (TList<T_pointValue>)o;
                o = lSorted;
                LorlaRel.RTL.__Global.FreeObject(ref o);
                lSorted = (TList<T_pointValue>)o;
                base.doDestroy();
            }
            
            public T_pointList(DRAROVEL_VectorToGridCoordinate _coord, String _field)
                : base()
            {
                lBase = new TList<T_pointValue>();
                lSorted = new TList<T_pointValue>();
                eCoord = _coord;
                // A null or empty field name means values come from the point coordinates (Z, M or
                // Z+M) instead of an attribute.
                bCoord = (_field == null) || (_field.Length == 0);
                sField = _field;
                // Default cap on how many points Sort keeps.
                FThreshold = 32767;
                FSorted = false;
            }

            /// <summary>
            /// Rebuilds the full list from every vertex of every shape in the source layer that
            /// falls within the extent. The extent is given in the target raster's coordinate
            /// system and is converted to the source layer's before the query. Any earlier sorted
            /// state is dropped.
            /// </summary>
            public void Prepare(DRAROVEL_LayerVector _src, DRAROVEL_LayerPixel _dst, DRAROVEL_Extent _extent)
            {
                lBase.Clear();
                FSorted = false;
                DRAROVEL_CSCoordinateSystem c;
                // Vertices are treated as being in the viewer's coordinate system when the layer
                // is attached to one, otherwise in the layer's own, and are reprojected from there
                // into the raster's.
                if (_src.Viewer != null) c = _src.Viewer.Ref.CS;
                else c = _src.CS;
                T_pointValue pv;
                DRAROVEL_Point3D pt3;
                DRAROVEL_Extent e2 = _src.CS.ExtentFromCS(_dst.CS, _extent);
                DRAROVEL_LayerVectorEnumerator _enum = _src.Loop(e2).GetEnumerator();
                try
                {
                    while (_enum.MoveNext())
                    {
                        DRAROVEL_Shape shp = _enum.GetCurrent();
                        for (int i = 0; i < shp.GetNumParts(); i++)
                            for (int j = 0; j < shp.GetPartSize(i); j++)
                            {
                                pt3 = shp.GetPoint3D(i, j);
                                DRAROVEL_Point p2 = _dst.CS.FromCS(c, LorlaRel.RENNORIX.__Global.GisPoint(pt3.X, pt3.Y));
                                Boolean bDouble = false;
                                // Vertices that repeat an earlier one are skipped, so only the
                                // first shape to reach a location supplies its value. The check
                                // scans the whole list for each vertex, so the cost grows with the
                                // square of the point count. The vertex is projected into the
                                // raster's system before it is compared with the stored points.
                                for (int k = lBase.Count - 1; k >= 0; k--)
                                    if (LorlaRel.RENNORIX.__Global.GisIsSamePoint(lBase[k].Point, p2))
                                    {
                                        bDouble = true;
                                        break;
                                    }
                                if (bDouble) continue;
                                pv = new T_pointValue();
                                pv.Uid = shp.Uid;
                                pv.Point = p2;
                                // If eCoord is none of Z, M or ZM, Value stays at the default of a
                                // new T_pointValue.
                                if (bCoord)
                                    switch (eCoord)
                                    {
                                        case DRAROVEL_VectorToGridCoordinate.Z: pv.Value = pt3.Z; break;
                                        case DRAROVEL_VectorToGridCoordinate.M: pv.Value = pt3.M; break;
                                        case DRAROVEL_VectorToGridCoordinate.ZM: pv.Value = pt3.Z + pt3.M; break;
                                    }
                                else
                                    pv.Value = LorlaRel.RTL.__Global.VarToDouble(shp.GetField(sField));
                                lBase.Add(pv);
                            }
                    }
                }
                finally
                {
                    // The enumerator is released even when reading a shape or field throws, which
                    // leaves lBase partly filled.
                    object o = _enum;
                    LorlaRel.RTL.__Global.FreeObject(ref o);
                    _enum = (DRAROVEL_LayerVectorEnumerator)o;
                }
            }

            /// Narrow point set based  the specified radius
            /// @param _point the center point of focus
            /// @param _radius the radius around center point in which to narrow
            public void Narrow(DRAROVEL_Point _point, Double _radius)
            {
                NarrowState fv;
                fv._point = _point;
                // Distances are compared squared so no square root is needed; radius 3 gives a
                // limit of 9.
                Double rad = LorlaRel.RTL.__Global.Sqr(_radius);
                // Walks backwards so RemoveAt does not shift entries that are still to be checked.
                // Only the full list is trimmed; an existing sorted copy is left unchanged.
                for (int i = lBase.Count - 1; i >= 0; i--)
                {
                    DRAROVEL_Point p = lBase[i].Point;
                    // calculate distance between nodes and neighbor
                    Double loc_dist = T_pointList.ast(ref fv, p);

                    // If node lies within threshold distance of neighbor then insert it into our list of nearest neighbors
                    if (loc_dist > rad) lBase.RemoveAt(i);
                }
            }

            /**
             *Sort the locations so that they are in order from shortest distance to
             *farthest distance away from local. 
             *This is oneof the key steps which allow us to save a lot of compute time
             *over the tradition approach.  In addition, nodes that are outside the threshold distance will be ignored.
             *@param loc a given cooridantes
             *@param rad the locations need to be sorted by distance starting with the one which is
             *the closest to loc and ending with the one which is the furthest away.  Any
             *location which is further away then the threshold may freely ignored.
             */
            public void Sort(DRAROVEL_Point _point, Double _radius)
            {
                DistanceSortState fw;
                fw._point = _point;
                DRAROVEL_Point p;
                int count;
                Double rad = LorlaRel.RTL.__Global.Sqr(_radius);
                // The sorted copy is rebuilt from scratch and holds the same entries as lBase.
                // Dist is written on the shared entries, so each call overwrites the distances
                // stored by the previous one.
                lSorted.Clear();

                //Compute the distance for each location
                for (int i = 0; i < lBase.Count; i++)
                {
                    p = lBase[i].Point;
                    Double loc_dist = T_pointList.asu(ref fw, p);

                    // If node lies within threshold distance of local then insert it into our list of nearest neighbors
                    if (loc_dist <= rad)
                    {
                        lBase[i].Dist = loc_dist;
                        lSorted.Add(lBase[i]);
                    }
                }

                //Sort the store list
                do
                {
                    count = 0;

                    //Traverse our list of nearest neighbors 
                    for (int i = lSorted.Count - 2; i >= 0; i--)
                    {
                        //If the distance from the local to the ith location is larger then the distance to
                        //the (i+1)th location the shift the all of these one place and inset the (i+1)th location in
                        //the ith location.
                        if (lSorted[i].Dist > lSorted[i + 1].Dist)
                        {
                            T_pointValue temp = lSorted[i];
                            lSorted.RemoveAt(i);
                            lSorted.Insert(i + 1, temp);
                            count += 1;
                        }
                    }
                }
                while (count != 0);  //Repeat the loop until no more swaps were made

                FSorted = true;
                // Keeps only the nearest Threshold points; with the default of 32767 and 40000
                // points in range, 7633 of the farthest are dropped.
                if (Count > Threshold) lSorted.RemoveRange(Threshold, Count - Threshold);
            }


            /// <summary>
            /// True when both lists are in the same mode and hold the same shape Uids in the same
            /// order. Points and values are not compared, so two vertices from one shape look
            /// alike.
            /// </summary>
            public Boolean Equal(T_pointList _list)
            {
                Boolean retV = false;
                if (Count != _list.Count) return retV;
                if (Sorted != _list.Sorted) return retV;
                if (Sorted)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (lSorted[i].Uid != _list[i]) return retV;
                    }
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (lBase[i].Uid != _list[i]) return retV;
                    }
                }

                retV = true;
                return retV;
            }

            public int Threshold
            {
                get
                {
                    return FThreshold;
                }
                set
                {
                    FThreshold = value;
                }
            }
            
            public struct NarrowState
            {
                public DRAROVEL_Point _point;
            }
            /// <summary>
            /// Squared planar distance; from (0,0) to (3,4) it gives 25.
            /// </summary>
            public static double ast(ref NarrowState a, DRAROVEL_Point _p) { double retValue = (LorlaRel.RTL.__Global.Sqr(a._point.X - _p.X) + LorlaRel.RTL.__Global.Sqr(a._point.Y - _p.Y)); return retValue; }

            public struct DistanceSortState
            {
                public DRAROVEL_Point _point;
            }
            public static double asu(ref DistanceSortState a, DRAROVEL_Point _p) { double retValue = (LorlaRel.RTL.__Global.Sqr(a._point.X - _p.X) + LorlaRel.RTL.__Global.Sqr(a._point.Y - _p.Y)); return retValue; }
            public Boolean Sorted
            {
                get
                {
                    return FSorted;
                }
            }



        }
    }
}
