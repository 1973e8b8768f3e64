/*
 * Implements the line (arc) shape: parts made of ordered vertices, with planar and
 * coordinate-system-aware length, distance and location queries, clipping to a rectangular extent,
 * sub-line extraction, point editing and format export. Clipping runs part by part.
 * getIntersectInternal feeds consecutive vertices to clipSegment, which writes boundary crossings
 * and kept vertices into a shared IntersectState buffer, and addClippedPoints then turns that
 * buffer into result parts. Linear referencing uses distanceToSegment through GetDistanceOnLine,
 * and GetPointOnLine and GetSegment, which walk segments while summing their lengths. Point
 * editing unprojects incoming points through the layer while the lock is below Projection, and
 * always ends with completeChange, even when an exception escapes.
 */
using System;

using LorlaRel.RTL;
using System.Runtime.CompilerServices;

namespace LorlaRel
{
#pragma warning disable 649, 1591

    namespace RENNORIX
    {
        //
        //  DRAROVEL_ShapeArc
        //

        /// <summary>
        ///   Shape for arc elements (lines).
        /// </summary>
        public partial class DRAROVEL_ShapeArc : DRAROVEL_Shape
        {
            #region private

            /// <summary>
            /// Returns Params.Line.SmartSize, the value from the line parameter set, rather than a
            /// figure kept on the shape.
            /// </summary>
            protected internal override int fget_SmartSize()
            {
                return Params.Line.SmartSize;
            }

            /// <summary>
            /// Returns this line clipped to _extent as a new arc locked at Internal2 or Internal.
            /// The new arc keeps the uid and layer and takes over the mapped fields and parameters. A line that
            /// lies fully inside is copied vertex by vertex without clipping.
            /// </summary>
            internal override DRAROVEL_Shape getIntersectInternal(
                DRAROVEL_Extent _extent,
                bool        _lockInternal2
            )
            {
                #region helper vars

                int i, j, k;
                IntersectState state;
                DRAROVEL_Shape res;

                #endregion helper vars

                // All clipping state lives in one struct passed by ref to the helpers. The output
                // buffer, its fill index and the result shape therefore carry over from segment to
                // segment and from part to part.
                state = new IntersectState();
                state._extent = _extent;

                // Fast path: when the whole line lies inside the extent, nothing needs clipping
                // and each part is copied vertex for vertex. A part with no vertices still gets an
                // AddPart call here.
                if ( IsInsideExtent( state._extent, DRAROVEL_InsideType.Full ) ) {
                    res = new DRAROVEL_ShapeArc( null, null, false, Uid, Layer );
                    copyMappedFields( this, res );
                    copyParams( this, res );
                    if ( _lockInternal2 )
                        res.Lock( DRAROVEL_Lock.Internal2 );
                    else
                        res.Lock( DRAROVEL_Lock.Internal );
                    // Points are added under the Internal or Internal2 lock chosen above, and
                    // Unlock is called only after every part has been copied.
                    for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                        res.AddPart();
                        j = GetPartSize( i );
                        for ( k = 0; k <= j - 1; k ++ ) {
                            res.AddPoint( GetPoint( i, k ) );
                        }
                    }
                    res.Unlock();
                    return res;
                }

                // Clipping path: the result is prepared as in the fast path, with the same uid,
                // layer, mapped fields, parameters and lock. Parts are created only by
                // addClippedPoints, when a clipped piece survives.
                state.res = new DRAROVEL_ShapeArc( null, null, false, Uid, Layer );
                copyMappedFields( this, state.res );
                copyParams( this, state.res );
                if ( _lockInternal2 )
                    state.res.Lock( DRAROVEL_Lock.Internal2 );
                else
                    state.res.Lock( DRAROVEL_Lock.Internal );
                for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                    j = GetPartSize( i );
                    if ( j > 0 ) {
                        // The buffer for one part's clipped output is sized at 2·j+2 points, so a
                        // 6-vertex part gets 14 slots. Array.Resize creates it on first use and
                        // resizes it for each later part.
                        k = ( 2 * j ) + 2;
                        Array.Resize<DRAROVEL_Point>(
                            ref state.out_pts,
                            k
                        );
                        // idx counts the points written for the current part. It is reset here so
                        // addClippedPoints handles each part's output on its own.
                        state.idx = 0;
                        state.p1 = GetPoint( i, 0 );
                        // Vertices with X or Y above 1e+30 are not clipped. If the first vertex is
                        // such a point, the whole part is skipped.
                        if ( state.p1.X > 1e+30 || state.p1.Y > 1e+30 ) {
                            continue;
                        }
                        // p2 is set to the same first vertex, so the first clipSegment call works
                        // on a zero-length segment. Traced with extent (0,0)-(10,10) and first
                        // vertex (5,5): dx and dy become -1e-30, both entry parameters are hugely
                        // negative and both exit parameters hugely positive. The call therefore
                        // appends p2 itself, so an inside first vertex opens the output.
                        state.p2 = GetPoint( i, 0 );
                        if ( state.p2.X > 1e+30 || state.p2.Y > 1e+30 ) {
                            continue;
                        }
                        clipSegment( ref state );
                        // The remaining segments run from the last accepted vertex p1 to the next
                        // vertex p2. After each call, p2 becomes the new start point.
                        for ( k = 1; k <= j - 1; k ++ ) {
                            state.p2 = GetPoint( i, k );
                            // A vertex with X or Y above 1e+30 is skipped without moving p1, so
                            // the next segment starts from the last accepted vertex.
                            if ( state.p2.X > 1e+30 || state.p2.Y > 1e+30 ) {
                                continue;
                            }
                            clipSegment( ref state );
                            state.p1 = state.p2;
                        }
                        // The buffer is turned into result parts only when at least one point was
                        // written for this part.
                        if ( state.idx > 0 ) {
                            addClippedPoints( ref state );
                        }
                    }
                }

                res = state.res;
                // An empty result is passed to FreeObject, and whatever FreeObject leaves in obj
                // is returned. A non-empty result is unlocked before it is returned.
                if ( res.IsEmpty ) {
                    object obj = res;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    res = ( DRAROVEL_Shape )obj;
                }
                else
                    res.Unlock();

                return res;
            }


            /// <summary>
            /// 3D form of getIntersectInternal with the same flow. The result is created with this
            /// shape's Dimension, and points carry Z and M through GetPoint3D and AddPoint3D. Only
            /// X and Y are tested against the extent.
            /// </summary>
            internal override DRAROVEL_Shape getIntersectInternal3D(
                DRAROVEL_Extent _extent,
                bool        _lockInternal2
            )
            {
                #region helper vars

                int i, j, k;
                IntersectState3D state;
                DRAROVEL_Shape res;

                #endregion helper vars

                state = new IntersectState3D();
                state._extent = _extent;

                if ( IsInsideExtent( state._extent, DRAROVEL_InsideType.Full ) ) {
                    res = new DRAROVEL_ShapeArc( null, null, false, Uid, Layer, Dimension );
                    copyMappedFields( this, res );
                    copyParams( this, res );
                    if ( _lockInternal2 )
                        res.Lock( DRAROVEL_Lock.Internal2 );
                    else
                        res.Lock( DRAROVEL_Lock.Internal );
                    for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                        res.AddPart();
                        j = GetPartSize( i );
                        for ( k = 0; k <= j - 1; k ++ ) {
                            res.AddPoint3D( GetPoint3D( i, k ) );
                        }
                    }
                    res.Unlock();
                    return res;
                }

                state.res = new DRAROVEL_ShapeArc( null, null, false, Uid, Layer, Dimension );
                copyMappedFields( this, state.res );
                copyParams( this, state.res );
                if ( _lockInternal2 )
                    state.res.Lock( DRAROVEL_Lock.Internal2 );
                else
                    state.res.Lock( DRAROVEL_Lock.Internal );
                for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                    j = GetPartSize( i );
                    if ( j > 0 ) {
                        // Same 2·j+2 sizing as the 2D path, for example 10 slots for a 4-vertex
                        // part.
                        k = ( 2 * j ) + 2;
                        Array.Resize<DRAROVEL_Point3D>(
                            ref state.out_pts,
                            k
                        );
                        state.idx = 0;
                        state.p1 = GetPoint3D( i, 0 );
                        if ( state.p1.X > 1e+30 || state.p1.Y > 1e+30 ) {
                            continue;
                        }
                        // As in the 2D path, the first call clips a zero-length segment at the
                        // first vertex, so an inside first vertex is written out.
                        state.p2 = GetPoint3D( i, 0 );
                        if ( state.p2.X > 1e+30 || state.p2.Y > 1e+30 ) {
                            continue;
                        }
                        clipSegment3D( ref state );
                        for ( k = 1; k <= j - 1; k ++ ) {
                            state.p2 = GetPoint3D( i, k );
                            // A vertex beyond 1e+30 in X or Y is skipped, and p1 stays at the last
                            // accepted vertex.
                            if ( state.p2.X > 1e+30 || state.p2.Y > 1e+30 ) {
                                continue;
                            }
                            clipSegment3D( ref state );
                            state.p1 = state.p2;
                        }
                        if ( state.idx > 0 ) {
                            addClippedPoints3D( ref state );
                        }
                    }
                }

                res = state.res;
                if ( res.IsEmpty ) {
                    object obj = res;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    res = ( DRAROVEL_Shape )obj;
                }
                else
                    res.Unlock();

                return res;
            }

            #region helper functions

            /// <summary>
            /// Turns the clipped point buffer into result parts. Each consecutive pair of points is
            /// a candidate piece, and its midpoint decides whether the piece lies on the extent
            /// border. lcount counts the points already written to the open result part; 0 means
            /// the next kept piece must open a new part.
            /// </summary>
            internal static void addClippedPoints(
                ref IntersectState _s
            )
            {
                DRAROVEL_Point mid;

                _s.lcount = 0;

                // Pairs run from 0 to idx-2, so with idx = 1 no piece is produced, and a single
                // point never becomes a part.
                for ( int i = 0; i <= _s.idx - 2; i ++ ) {
                    mid.X = ( _s.out_pts[i].X + _s.out_pts[i + 1].X ) / 2.0 ;
                    mid.Y = ( _s.out_pts[i].Y + _s.out_pts[i + 1].Y ) / 2.0 ;

                    // A piece whose midpoint lies within 1e-30 of any extent edge runs along the
                    // border, for example from an entry corner to an edge crossing, and is
                    // dropped. Resetting lcount splits the output there. Example: the buffer
                    // (0,5),(5,5) in extent (0,0)-(10,10) has midpoint (2.5,5), touches no edge,
                    // and becomes a new part holding both points.
                    if ( LorlaRel.RTL.__Global.Abs( _s._extent.XMin - mid.X ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.XMax - mid.X ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.YMin - mid.Y ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.YMax - mid.Y ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else {
                        // The first kept piece of a run adds a part and its start point. Later
                        // pieces in the same run add only their end point, because their start
                        // equals the previous end.
                        if ( _s.lcount == 0 ) {
                            _s.res.AddPart();
                            _s.res.AddPoint( _s.out_pts[i] );
                            _s.lcount ++;
                        }
                        _s.res.AddPoint( _s.out_pts[i+1] );
                        _s.lcount ++;
                    }
                }
            }

            /// <summary>
            /// Clips segment p1→p2 against the extent by parameter t, where t = 0 at p1 and t = 1
            /// at p2. It appends entry points, exit points, kept end vertices or extent corners to
            /// out_pts at idx. ax/ay are the X and Y lines the segment meets first in its
            /// direction, and az/aw the lines it meets last.
            /// </summary>
            internal static void clipSegment(
                ref IntersectState _s
            )
            {
                double dx, dy;
                dx = _s.p2.X - _s.p1.X;
                // A zero delta is replaced by ±1e-30 so that later divisions stay finite. The sign
                // depends on whether p1 lies beyond XMin (or YMin), and it decides the boundary
                // order below.
                if ( dx == 0 ) {
                    if ( _s.p1.X > _s._extent.XMin )
                        dx = -1e-30;
                    else
                        dx = 1e-30;
                }
                dy = _s.p2.Y - _s.p1.Y;
                if ( dy == 0 ) {
                    if ( _s.p1.Y > _s._extent.YMin )
                        dy = -1e-30;
                    else
                        dy = 1e-30;
                }

                double ax, az, ay, aw;
                // Moving toward +X, the segment meets XMin before XMax; otherwise it meets XMax
                // first. The same rule sets the Y pair.
                if ( dx  >  0 ) {
                    ax = _s._extent.XMin;
                    az = _s._extent.XMax;
                }
                else {
                    ax = _s._extent.XMax;
                    az = _s._extent.XMin;
                }
                if ( dy  >  0 ) {
                    ay = _s._extent.YMin;
                    aw = _s._extent.YMax;
                }
                else {
                    ay = _s._extent.YMax;
                    aw = _s._extent.YMin;
                }

                // A delta smaller than 1e-30 in magnitude is raised to ±1e-30 with its sign kept,
                // so tx, ty, tz and tw stay finite.
                if ( LorlaRel.RTL.__Global.Abs( dx ) < 1e-30 ) {
                    if ( LorlaRel.RTL.__Global.Sign( dx ) == -1 )
                        dx = -1e-30;
                    else
                        dx = 1e-30;
                }
                if ( LorlaRel.RTL.__Global.Abs( dy ) < 1e-30 ) {
                    if ( LorlaRel.RTL.__Global.Sign( dy ) == -1 )
                        dy = -1e-30;
                    else
                        dy = 1e-30;
                }

                double tx, ty, tin, tout;
                // tx and ty are the t values where the segment meets its first X and first Y
                // boundary. The smaller is tin and the larger tout; the segment can be inside the
                // extent only after tout.
                tx = ( ax - _s.p1.X ) / dx;
                ty = ( ay - _s.p1.Y ) / dy;
                if ( tx  < ty ) {
                    tin = tx;
                    tout = ty;
                }
                else {
                    tin = ty;
                    tout = tx;
                }

                // If even the earlier entry lies past p2, the segment ends before reaching either
                // entry line and adds nothing.
                if ( 1 < tin ) {
                    return; // outer space
                }

                // When tin falls after p1, the entry corner (ax, ay) is appended as a turning
                // point. Pieces around it that lie on the border are later dropped by
                // addClippedPoints.
                if ( 0 < tin ) {
                    _s.out_pts[_s.idx] = __Global.GisPoint( ax, ay ); _s.idx ++;
                }
                // If the later entry lies beyond p2, the segment never gets inside, and only a
                // corner written just above can remain.
                if ( 1 < tout ) {
                    return; // exit condition check
                }

                double  tz, tw;

                // tz and tw are the t values at the far X and Y boundaries. The smaller one, tmin,
                // is where the segment leaves the extent.
                tz = ( az - _s.p1.X ) / dx;
                tw = ( aw - _s.p1.Y ) / dy;
                double tmin;
                if ( tz  < tw ) {
                    tmin = tz;
                }
                else {
                    tmin = tw;
                }

                // Nothing more is added when both tout and tmin are at or before p1. When tout <=
                // tmin, the segment is inside between tout and tmin; otherwise it passes outside a
                // corner, and only that corner is recorded.
                if ( ( 0 < tout ) || ( 0 < tmin ) ) {
                    if ( tout <= tmin ) {
                        #region calc new intersections
                        // An entry point is written only if the entry lies after p1, on the
                        // boundary with the larger t. Example: extent (0,0)-(10,10), p1=(-5,5),
                        // p2=(5,5). Here dx=10, dy becomes -1e-30, tx=0.5 and ty≈-5e30, so
                        // tout=0.5 and the entry (0,5) is written.
                        if ( 0 < tout ) {
                            if ( tx > ty ) {
                                _s.out_pts[_s.idx] = __Global.GisPoint( ax, _s.p1.Y + ( tx * ( dy ) ) ); _s.idx ++;
                            } else {
                                _s.out_pts[_s.idx] = __Global.GisPoint( _s.p1.X + ( ty * ( dx ) ), ay ); _s.idx ++;
                            }
                        }

                        // If the exit lies before p2, the exit crossing is written; otherwise p2
                        // itself is. Continuing the example, tz=1.5 and tw≈5e30 give tmin=1.5, so
                        // (5,5) is written and idx ends two higher.
                        if ( 1 > tmin ) {
                            if ( tz  < tw ) {
                                _s.out_pts[_s.idx] = __Global.GisPoint( az, _s.p1.Y + ( tz * ( dy ) ) ); _s.idx ++;
                            } else {
                                _s.out_pts[_s.idx] = __Global.GisPoint( _s.p1.X + ( tw * ( dx ) ), aw ); _s.idx ++;
                            }
                        } else {
                            _s.out_pts[_s.idx] = _s.p2; _s.idx ++;
                        }
                        #endregion
                    } else { // corner
                        // Corner case: the segment passes outside a corner of the extent. The
                        // corner between a first-met and a last-met boundary is recorded as a
                        // turning point.
                        if ( tx > ty ) {
                            _s.out_pts[_s.idx] = __Global.GisPoint( ax, aw ); _s.idx ++;
                        } else {
                            _s.out_pts[_s.idx] = __Global.GisPoint( az, ay ); _s.idx ++;
                        }
                    }
                }
            }

            /// <summary>
            /// Same part-building rule as addClippedPoints. The midpoint's Z and M are computed,
            /// but only X and Y are compared with the extent edges.
            /// </summary>
            internal static void addClippedPoints3D(
                ref IntersectState3D _s
            )
            {
                DRAROVEL_Point3D pt;

                _s.lcount = 0;

                for ( int i = 0; i <= _s.idx - 2; i ++ ) {
                    pt.X = ( _s.out_pts[i].X + _s.out_pts[i + 1].X ) / 2.0 ;
                    pt.Y = ( _s.out_pts[i].Y + _s.out_pts[i + 1].Y ) / 2.0 ;
                    pt.Z = ( _s.out_pts[i].Z + _s.out_pts[i + 1].Z ) / 2.0 ;
                    pt.M = ( _s.out_pts[i].M + _s.out_pts[i + 1].M ) / 2.0 ;
                    if ( LorlaRel.RTL.__Global.Abs( _s._extent.XMin - pt.X ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.XMax - pt.X ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.YMin - pt.Y ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else if ( LorlaRel.RTL.__Global.Abs( _s._extent.YMax - pt.Y ) <= 1e-30 ) {
                        _s.lcount = 0;
                    } else {
                        if ( _s.lcount == 0 ) {
                            _s.res.AddPart();
                            _s.res.AddPoint3D( _s.out_pts[i] );
                            _s.lcount ++;
                        }
                        _s.res.AddPoint3D( _s.out_pts[i+1] );
                        _s.lcount ++;
                    }
                }
            }

            /// <summary>
            /// Same clipping on X and Y as clipSegment. Each new boundary or corner point takes Z
            /// and M from p1 rather than interpolated values; only a kept end vertex p2 brings its
            /// own Z and M.
            /// </summary>
            internal static void clipSegment3D(
                ref IntersectState3D _s
            )
            {
                double dx, dy;
                dx = _s.p2.X - _s.p1.X;
                if ( dx == 0 ) {
                    if ( _s.p1.X > _s._extent.XMin )
                        dx = -1e-30;
                    else
                        dx = 1e-30;
                }
                dy = _s.p2.Y - _s.p1.Y;
                if ( dy == 0 ) {
                    if ( _s.p1.Y > _s._extent.YMin )
                        dy = -1e-30;
                    else
                        dy = 1e-30;
                }

                double ax, az, ay, aw;
                if ( dx  >  0 ) {
                    ax = _s._extent.XMin;
                    az = _s._extent.XMax;
                }
                else {
                    ax = _s._extent.XMax;
                    az = _s._extent.XMin;
                }
                if ( dy  >  0 ) {
                    ay = _s._extent.YMin;
                    aw = _s._extent.YMax;
                }
                else {
                    ay = _s._extent.YMax;
                    aw = _s._extent.YMin;
                }

                if ( LorlaRel.RTL.__Global.Abs( dx ) < 1e-30 ) {
                    if ( LorlaRel.RTL.__Global.Sign( dx ) == -1 )
                        dx = -1e-30;
                    else
                        dx = 1e-30;
                }
                if ( LorlaRel.RTL.__Global.Abs( dy ) < 1e-30 ) {
                    if ( LorlaRel.RTL.__Global.Sign( dy ) == -1 )
                        dy = -1e-30;
                    else
                        dy = 1e-30;
                }

                double tx, ty, tin, tout;
                tx = ( ax - _s.p1.X ) / dx;
                ty = ( ay - _s.p1.Y ) / dy;
                if ( tx  < ty ) {
                    tin = tx;
                    tout = ty;
                }
                else {
                    tin = ty;
                    tout = tx;
                }

                if ( 1 < tin ) {
                    return; // outer space
                }

                if ( 0 < tin ) {
                    _s.out_pts[_s.idx] = __Global.GisPoint3D( ax, ay, _s.p1.Z, _s.p1.M ); _s.idx ++;
                }
                if ( 1 < tout ) {
                    return; // exit condition check
                }

                double  tz, tw;

                tz = ( az - _s.p1.X ) / dx;
                tw = ( aw - _s.p1.Y ) / dy;
                double tmin;
                if ( tz  < tw ) {
                    tmin = tz;
                }
                else {
                    tmin = tw;
                }

                if ( ( 0 < tout ) || ( 0 < tmin ) ) {
                    if ( tout <= tmin ) {
                        #region calc new intersections
                        if ( 0 < tout ) {
                            if ( tx > ty ) {
                                _s.out_pts[_s.idx] = __Global.GisPoint3D( ax, _s.p1.Y + ( tx * ( dy ) ), _s.p1.Z, _s.p1.M ); _s.idx ++;
                            } else {
                                _s.out_pts[_s.idx] = __Global.GisPoint3D( _s.p1.X + ( ty * ( dx ) ), ay, _s.p1.Z, _s.p1.M ); _s.idx ++;
                            }
                        }

                        if ( 1 > tmin ) {
                            if ( tz  < tw ) {
                                _s.out_pts[_s.idx] = __Global.GisPoint3D( az, _s.p1.Y + ( tz * ( dy ) ), _s.p1.Z, _s.p1.M ); _s.idx ++;
                            } else {
                                _s.out_pts[_s.idx] = __Global.GisPoint3D( _s.p1.X + ( tw * ( dx ) ), aw, _s.p1.Z, _s.p1.M ); _s.idx ++;
                            }
                        } else {
                            _s.out_pts[_s.idx] = _s.p2; _s.idx ++;
                        }
                        #endregion
                    } else { // corner
                        if ( tx > ty ) {
                            _s.out_pts[_s.idx] = __Global.GisPoint3D( ax, aw, _s.p1.Z, _s.p1.M ); _s.idx ++;
                        } else {
                            _s.out_pts[_s.idx] = __Global.GisPoint3D( az, ay, _s.p1.Z, _s.p1.M ); _s.idx ++;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the planar distance from _p to segment _a→_b and reports where the foot of
            /// the perpendicular falls. _location is -1 before _a, 1 past _b and 0 in between.
            /// _distance is the length along the segment to that foot. _side is CompareValue of the
            /// line equation's value against 0.
            /// </summary>
            internal static double distanceToSegment(
                DRAROVEL_Point _a,
                DRAROVEL_Point _b,
                DRAROVEL_Point _p,
                ref int    _side,
                ref int    _location,
                ref double _distance
            )
            {
                double dlen, ati, ang, len2;

                // Degenerate segment: the result is the distance to _a, and _distance is 0.
                // _location and _side are 0 when _p coincides with _a, and 2 otherwise.
                if ( ( _a.X == _b.X ) && ( _a.Y == _b.Y ) ) {
                    dlen = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _a.X - _p.X ) + LorlaRel.RTL.__Global.Sqr( _a.Y - _p.Y ) ) ;
                    if ( dlen == 0.0 ) {
                        _location = 0 ;
                        _side     = 0 ;
                    }
                    else {
                        _location = 2 ;
                        _side     = 2 ;
                    }
                    _distance = 0.0 ;
                }
                else {
                    len2 = LorlaRel.RTL.__Global.Sqr( _b.X - _a.X ) + LorlaRel.RTL.__Global.Sqr( _b.Y - _a.Y ) ;
                    // ati is the projection of _p onto the line as a fraction of AB, that is
                    // dot(_p−_a, _b−_a)/|AB|². Example: _a=(0,0), _b=(10,0), _p=(4,3) give
                    // len2=100 and ati=0.4.
                    ati = ( ( _a.Y - _p.Y ) * ( _a.Y - _b.Y ) - ( _a.X - _p.X ) * ( _b.X - _a.X ) ) / len2 ;
                    if ( ati < 0.0 ) {
                        dlen = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _a.X - _p.X ) + LorlaRel.RTL.__Global.Sqr( _a.Y - _p.Y ) ) ;
                        _location = -1 ;
                        // Before _a, the distance is measured to _a and the position along the
                        // segment is 0. Past _b, it is measured to _b and the position is the full
                        // segment length.
                        _distance = 0.0 ;
                    }
                    else if ( ati > 1.0 ) {
                        dlen = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _b.X - _p.X ) + LorlaRel.RTL.__Global.Sqr( _b.Y - _p.Y ) ) ;
                        _location = 1 ;
                        _distance = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _a.X - _b.X ) + LorlaRel.RTL.__Global.Sqr( _a.Y - _b.Y ) ) ;
                    }
                    else {
                        // ang is the cross product of AB and A→P divided by len2, so ang times
                        // |AB| is the perpendicular distance. In the example ang=-0.3, the result
                        // is 3 and _distance is 0.4·10 = 4.
                        ang = ( ( _a.Y - _p.Y ) * ( _b.X - _a.X ) - ( _a.X - _p.X ) * ( _b.Y - _a.Y ) ) / len2 ;
                        dlen = LorlaRel.RTL.__Global.Abs( ang * LorlaRel.RTL.__Global.Sqrt( len2 ) ) ;
                        _location = 0 ;
                        _distance = ati * LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _b.X - _a.X ) + LorlaRel.RTL.__Global.Sqr( _b.Y - _a.Y ) ) ;
                    }
                    // The side comes from the line equation of AB evaluated at _p, for all three
                    // location cases. For the example the value is -30, which CompareValue weighs
                    // against 0.
                    _side = LorlaRel.RTL.__Global.CompareValue( ( _b.Y - _a.Y ) * _p.X + ( _a.X - _b.X ) * _p.Y + ( _b.X * _a.Y - _a.X * _b.Y ), 0.0 ) ;
                }
                return dlen ;
            }

            /// <summary>
            /// Shifts _pt by _offset across the direction of segment _ptgs→_ptge. The sizes of the
            /// shift come from the segment's angle, and their signs from the segment's direction in
            /// X and Y.
            /// </summary>
            internal static DRAROVEL_Point getPointOffset(
                DRAROVEL_Point _pt,
                double     _offset,
                DRAROVEL_Point _ptgs,
                DRAROVEL_Point _ptge
            )
            {
                double ax, ay;
                DRAROVEL_Point p;

                ax = 0.0;
                ay = 0.0;

                var pt = _pt ;
                // A horizontal segment shifts the point only in Y. Example: _ptgs=(0,0),
                // _ptge=(10,0), _pt=(5,0), _offset=2 give p=(0,2). Since _ptge.X is not less than
                // _ptgs.X, Y decreases and the result is (5,-2).
                if ( _ptgs.Y == _ptge.Y ) {
                    p.X = 0.0;
                    p.Y = _offset;
                } else {
                    double kat;
                    // kat is π/2 minus the angle whose tangent is |ΔX|/|ΔY|, so absolute values
                    // keep it between 0 and π/2. SinCos fills ax and ay from kat, and both are
                    // scaled by _offset; direction is handled only by the sign rules below.
                    kat = Math.PI/2-Math.Atan(Math.Abs(_ptgs.X-_ptge.X)/Math.Abs(_ptgs.Y-_ptge.Y));
                    LorlaRel.RTL.__Global.SinCos(kat, ref ax, ref ay);
                    p.X = ax * _offset;
                    p.Y = ay * _offset;
                }

                #region recalculate
                // For a positive offset, a leftward segment raises Y and any other lowers it. A
                // downward segment moves X left and any other moves it right.
                if ( _ptge.X < _ptgs.X ) {
                    pt.Y += p.Y;
                } else {
                    pt.Y -= p.Y;
                }
                if ( _ptge.Y < _ptgs.Y ) {
                    pt.X -= p.X;
                } else {
                    pt.X += p.X;
                }
                #endregion

                return pt;
            }

            /// <summary>
            /// Interpolates along _s.line_a→_s.line_b. _s.length_curr is the line length walked
            /// before line_a, and _s.length_tmp is the segment's length. Example: line_a=(0,0),
            /// line_b=(10,0), length_tmp=10, length_curr=20 and _distance=23 give (3,0). A
            /// zero-length segment returns line_a.
            /// </summary>
            internal static DRAROVEL_Point getPointOnSegment(
                ref SegmentState _s,
                double           _distance
            )
            {
                var   pointr = new DRAROVEL_Point();

                if ( _s.length_tmp == 0 ) {
                    pointr.X = _s.line_a.X;
                    pointr.Y = _s.line_a.Y;
                }
                else {
                    pointr.X = _s.line_a.X + ( _s.line_b.X - _s.line_a.X ) / _s.length_tmp * ( _distance - _s.length_curr );
                    pointr.Y = _s.line_a.Y + ( _s.line_b.Y - _s.line_a.Y ) / _s.length_tmp * ( _distance - _s.length_curr );
                }

                return pointr;
            }

            #endregion helper functions

            #endregion private

            #region constructors

            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_ShapeArc(
                )
                : this(
                      null,
                      null,
                      false,
                      -1,
                      null
                      )
            {
            }

            /// <summary>
            ///   Default constructor.
            /// </summary>
            /// <param name="_source">
            ///   if not null, extend from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape in internal format
            /// </param>
            /// <param name="_mapped">
            ///   if true, shape is mapped from internal format
            /// </param>
            /// <param name="_uid">
            ///   uid of shape. If -1 uid will be generated automatically.
            /// </param>
            /// <param name="_layer">
            ///   parent layer
            /// </param>
            public DRAROVEL_ShapeArc(
                DRAROVEL_Shape _source,
                DRAROVEL_Bytes      _ptr,
                bool        _mapped,
                long        _uid,
                DRAROVEL_LayerVector  _layer
                )
                : this(
                      _source,
                      _ptr,
                      _mapped,
                      _uid,
                      _layer,
                      DRAROVEL_DimensionType.Unknown
                  )
            {
            }

            /// <summary>
            ///   Default constructor.
            /// </summary>
            /// <param name="_source">
            ///   if not null, extend from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape in internal format
            /// </param>
            /// <param name="_mapped">
            ///   if true, shape is mapped from internal format
            /// </param>
            /// <param name="_uid">
            ///   uid of shape. If -1 uid will be generated automatically.
            /// </param>
            /// <param name="_layer">
            ///   parent layer
            /// </param>
            /// <param name="_dim">
            ///   2D/3D/4D; Unknown means that value from settings will be used;
            /// </param>
            public DRAROVEL_ShapeArc(
                DRAROVEL_Shape      _source,
                DRAROVEL_Bytes      _ptr,
                bool            _mapped,
                long            _uid,
                DRAROVEL_LayerVector _layer,
                DRAROVEL_DimensionType _dim
                )
                : base(
                  _source,
                  _ptr,
                  _mapped,
                  _uid,
                  _layer,
                  _dim
                )
            {
                // Every constructor chains to this one, so each arc is tagged
                // DRAROVEL_ShapeType.Arc after the base constructor has run.
                FShapeType = DRAROVEL_ShapeType.Arc;
            }

            /// <summary>
            ///   Default constructor.
            /// </summary>
            /// <param name="_dim">
            ///   2D/3D/4D; Unknown means that value from settings will be used;
            /// </param>
            public DRAROVEL_ShapeArc(
                DRAROVEL_DimensionType _dim
                )
                : this(
                      null,
                      null,
                      false,
                      -1,
                      null,
                      _dim
                      )
            {
            }

            #endregion constructors

            #region public

            /// <inheritdoc/>
            public override void AddPoint(
                 DRAROVEL_Point  _ptg
            )
            {
                // A 3D shape stores the point through AddPoint3D, which takes its 3D branch, so
                // the two methods do not call each other in a loop.
                if (FShape3D)
                {
                    AddPoint3D(__Global.GisPoint3DFrom2D(_ptg));
                    return;
                }
                // Modify and the FIsFixed reset run before the try block. completeChange(true) in
                // finally runs even when unprojection or storage throws.
                Modify();
                FIsFixed = false;
                try {
                DRAROVEL_Point prj = _ptg ;
                // Below the Projection lock, the point is converted back to layer coordinates
                // through Layer. With no layer, it is stored as given.
                if (
                __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null )
                )
                    Layer.Unproject_Ref( ref prj ) ;
                // Points go to the last part, so a part must exist first; the calls in this file
                // add a part before adding points. For an empty part, the point is stored twice at
                // position -1.
                int j = GetNumParts() - 1;
                if ( GetPartSize( j ) == 0 ) {
                    setPoint( j, -1, prj );
                    setPoint( j, -1, prj );
                }
                else {
                    // When the part holds exactly two coinciding vertices, as after the doubled
                    // first point, FParts.Dec(36) runs before the new point is appended. FLock is
                    // set to Projection only for this comparison and restored right after.
                    if ( GetPartSize( j ) == 2 ) {
                        DRAROVEL_Lock _old_lock;
                        _old_lock = FLock;
                        FLock = DRAROVEL_Lock.Projection;
                        if ( __Global.GisIsSamePoint( GetPoint( j, 0 ), GetPoint( j, 1 ) ) ) {
                            FParts.Dec(36) ;
                        }
                        FLock = _old_lock;
                    }
                    setPoint( j, -1, prj );
                }
                }
                finally {
                    completeChange(
                        true
                    );
                }
            }

        /// <inheritdoc/>
        public override void AddPoint3D(
             DRAROVEL_Point3D  _ptg
        )
        {
            // Mirror of AddPoint for 3D shapes: unprojection uses Unproject3D_Ref, and the
            // same-point test compares 3D points. A 2D shape converts the point with
            // GisPoint2DFrom3D and uses AddPoint.
            if (FShape3D)
            {
            Modify();
            FIsFixed = false;
            try {
            DRAROVEL_Point3D prj = _ptg ;
            if (
            __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null )
            )
                Layer.Unproject3D_Ref( ref prj ) ;
            int j = GetNumParts() - 1;
            if ( GetPartSize( j ) == 0 ) {
                setPoint3D( j, -1, prj );
                setPoint3D( j, -1, prj );
            }
            else {
                if ( GetPartSize( j ) == 2 ) {
                    DRAROVEL_Lock _old_lock;
                    _old_lock = FLock;
                    FLock = DRAROVEL_Lock.Projection;
                    if ( __Global.GisIsSamePoint3D( GetPoint3D( j, 0 ), GetPoint3D( j, 1 ) ) ) {
                        FParts.Dec(36) ;
                    }
                    FLock = _old_lock;
                }
                setPoint3D( j, -1, prj );
            }
            }
            finally {
                completeChange(
                    true
                );
            }
            }
            else
            {
                AddPoint(__Global.GisPoint2DFrom3D(_ptg));
                return;
            }
        }

            /// <inheritdoc/>
            public override double Distance2Part( 
                DRAROVEL_Point _ptg, 
                double     _prec, 
                int        _part, 
                ref DRAROVEL_Point   _proj
            )
            {
                int i, j, k;
                double d, dist;

                DRAROVEL_Point p1, p2;
                // d starts at 1.7e+308 and _proj at _ptg, so a part with no vertices returns
                // 1.7e+308 and leaves _proj at the query point.
                d = 1.7e+308;
                _proj = _ptg;

                k = GetPartSize( _part );
                if (k == 1) {
                    // A single-vertex part is measured to that vertex. Otherwise each segment is
                    // measured, and the nearest supplies both the distance and the projected
                    // point; on ties the earlier segment is kept, because only a strictly smaller
                    // distance replaces d.
                    d = __Global.GisPoint2Point( GetPoint( _part, 0 ), _ptg );
                    _proj = GetPoint( _part, 0 );
                }
                else {
                    for ( i = 0; i <= k - 2; i ++ ) {
                        j = i + 1;
                        p1 = GetPoint( _part, i );
                        p2 = GetPoint( _part, j );
                        dist = __Global.GisLine2Point(
                            p1,
                            p2,
                            _ptg
                        );
                        if ( dist < d ) {
                            d = dist;
                            _proj = __Global.GisPointOnLine(p1, p2, _ptg);
                        }
                    }
                }
                return d;
            }

            /// <inheritdoc/>
            public override double Distance2PartCS(
                DRAROVEL_Point _ptg,
                double     _prec,
                int        _part,
                ref DRAROVEL_Point   _proj
            )
            {
                #region helper vars

                DRAROVEL_Point ptg_cs;
                double d, d1, d2, dist;
                int i;
                DRAROVEL_Point p1, p2, pp1, pp2, pd2, dpt;
                bool first_pass;

                p1 = new DRAROVEL_Point();
                p2 = new DRAROVEL_Point();
                dpt = new DRAROVEL_Point();

                #endregion helper vars

                // Measures in the CS given by convertToWGS. The nearest vertex is found first, or taken
                // from indexDist2PartCS when that is 0 or more. Only the segments touching that
                // vertex are measured, and _proj is converted back with convertFromWGS.
                ptg_cs = convertToWGS(_ptg);

                i = 0;
                dist = 1.7e+308;

                // With a negative indexDist2PartCS, the nearest vertex is found by
                // geodesicDistance in the WGS-converted coordinates; otherwise the stored index is
                // taken as the nearest vertex.
                if (indexDist2PartCS < 0)
                {
                    for (int _idx2 = 0; _idx2 <= GetPartSize(_part) - 1; _idx2++)
                    {
                        d = this.geodesicDistance(ptg_cs, convertToWGS(GetPoint(_part, _idx2)));
                        if (d < dist)
                        {
                            dist = d;
                            i = _idx2;
                        }
                    }
                }
                else
                {
                    i = indexDist2PartCS;
                }
                pd2 = convertToWGS(GetPoint(_part, i));

                if (GetPartSize(_part) == 1)
                {
                    _proj = GetPoint(_part, i);
                    return this.geodesicDistance(ptg_cs, pd2);
                }

                // With two vertices, the single segment is measured. Coinciding vertices fall back
                // to the vertex distance, so distanceToGreatCircleSegment never gets a zero-length
                // segment here.
                if (GetPartSize(_part) == 2)
                {
                    if (i == 0) { p1 = pd2; p2 = convertToWGS(GetPoint(_part, 1)); }
                    else { p1 = convertToWGS(GetPoint(_part, 0)); p2 = pd2; }

                    if (p1.X == p2.X && p1.Y == p2.Y)
                    {
                        _proj = GetPoint(_part, i);
                        return this.geodesicDistance(ptg_cs, pd2);
                    }

                    d = this.distanceToGreatCircleSegment(ptg_cs, p1, p2, false, out dpt);
                    _proj = this.convertFromWGS(dpt);
                    return d;
                }

                first_pass = false;

                // An end vertex has one adjacent segment, and an inner vertex has two. For an
                // inner vertex the nearer result wins, and ties go to the segment before the
                // vertex.
                if (i == 0)
                {
                    // left ending point
                    p1 = pd2;
                    p2 = convertToWGS(GetPoint(_part, 1));
                }
                else if (i == GetPartSize(_part) - 1)
                {
                    // right ending point
                    p1 = convertToWGS(GetPoint(_part, GetPartSize(_part) - 2));
                    p2 = pd2;
                }
                else
                {
                    // normal point - two lines
                    first_pass = true;
                }

                if (first_pass)
                {
                    p1 = convertToWGS(GetPoint(_part, i - 1));
                    p2 = convertToWGS(GetPoint(_part, i + 1));
                    d1 = this.distanceToGreatCircleSegment(ptg_cs, pd2, p2, false, out pp2);
                    d2 = this.distanceToGreatCircleSegment(ptg_cs, p1, pd2, false, out pp1);
                    if (d1 < d2) { dist = d1; dpt = pp2; }
                    else { dist = d2; dpt = pp1; }
                }

                if (!first_pass)
                    dist = this.distanceToGreatCircleSegment(ptg_cs, p1, p2, false, out dpt);

                // The point found in WGS is converted back with convertFromWGS, so _proj is in the
                // shape's own coordinates while the distance is the great-circle value.
                _proj = this.convertFromWGS(dpt);
                return dist;
            }

            /// <inheritdoc/>
            public override DRAROVEL_Point Centroid(
                )
            {
                DRAROVEL_Point res;
                DRAROVEL_Lock _old_lock;

                // The lock is raised to Internal while GetPointOnLine finds the point at half of
                // Length(), and is restored in finally. Example: the line (0,0)-(10,0) gives
                // (5,0). The point goes through Layer.Project_Ref only when the caller's lock was
                // below Projection.
                _old_lock = FLock;
                try {
                    FLock = DRAROVEL_Lock.Internal;
                    res = GetPointOnLine(
                        Length() / 2,
                        0
                    );
                    if (
                    ( Layer != null ) && __Global.GisLockLessThan( _old_lock, DRAROVEL_Lock.Projection )
                    )
                        Layer.Project_Ref( ref res ) ;
                }
                finally {
                    FLock = _old_lock;
                }
                return res;
            }

            /// <inheritdoc/>
            public override double Area(
                )
            {
                double res;

                // A line encloses no area, so the planar area is 0.
                res = 0.0;
                return res;
            }

            /// <inheritdoc/>
            public override double AreaCS(
                )
            {
                double res;

                // -1 signals no layer, or a coordinate system that is neither projected nor
                // geographic; for those two kinds the area is 0.
                res = -1.0;
                if (Layer == null)
                    return res;

                var csys = Layer.CS;

                if (csys is DRAROVEL_CSProjectedCoordinateSystem) {
                    res = 0.0;
                }
                else if (csys is DRAROVEL_CSGeographicCoordinateSystem) {
                    res = 0.0;
                }

                return res;
            }

            /// <inheritdoc/>
            public override double Length(
                )
            {
                #region helper vars

                int j, k;
                DRAROVEL_Point sPt, ePt;


                #endregion helper vars

                // Sums planar segment lengths over all parts, which are not joined to one another.
                // Example: vertices (0,0),(3,4),(3,10) give 5 + 6 = 11.
                double res = 0.0;

                for ( int i = 0; i <= GetNumParts() - 1; i ++ ) {
                    k = GetPartSize( i );
                    sPt = GetPoint( i, 0 );
                    for ( j = 1; j <= k - 1; j ++ ) {
                        ePt = sPt;
                        sPt = GetPoint( i, j );
                        res = res + __Global.GisPoint2Point( ePt, sPt );
                    }
                }
                return res;
            }

            /// <inheritdoc/>
            public override double LengthCS(
                )
            {
                #region helper vars

                bool transform;
                int j, k, part_count;
                DRAROVEL_Point s_pt, e_pt;
                DRAROVEL_Lock _old_lock;
                DRAROVEL_CSEllipsoid ellipsoid;
                DRAROVEL_CSCoordinateSystem cs;
                DRAROVEL_CSGeographicCoordinateSystem geocs;

                #endregion helper vars

                // -1 is returned for no layer, or for a CS that is neither projected nor
                // geographic; otherwise the sum starts at 0.
                double res = -1.0;

                if (Layer == null)
                    return res;

                // With an active layer transform and a viewer, the viewer's CS is used; otherwise
                // the layer's CS is used.
                transform = Layer.Transform != null && Layer.Transform.Active;

                if ( transform && ( Viewer != null) ) 
                    cs = Viewer.Ref.CS;
                else
                    cs = Layer.CS;

                if (cs is DRAROVEL_CSProjectedCoordinateSystem) {
                    // A projected CS is measured on its underlying geographic CS, and a geographic
                    // CS is used directly; either way, the ellipsoid comes from that geographic
                    // CS's datum.
                    geocs = (cs as DRAROVEL_CSProjectedCoordinateSystem).Geocs;
                } else if (cs is DRAROVEL_CSGeographicCoordinateSystem) {
                    geocs = cs as DRAROVEL_CSGeographicCoordinateSystem;
                }
                else
                    return res;
               
                res = 0.0;

                ellipsoid = geocs.Datum.Ellipsoid;

                _old_lock = FLock;
                // The lock is raised to Projection only when no transform is active. It is
                // restored in finally, even if a conversion throws.
                if (!transform) FLock = DRAROVEL_Lock.Projection;
                try {
                    part_count = GetNumParts() - 1;
                    for ( int i = 0; i <= part_count; i ++ ) {
                        k = GetPartSize( i );
                        // Each vertex is converted into the geographic CS and from degrees to
                        // radians before ellipsoid.Distance measures the segment.
                        s_pt = cs.ToCS(geocs, GetPoint( i, 0 ));
                        s_pt.X = LorlaRel.RTL.__Global.DegToRad(s_pt.X);
                        s_pt.Y = LorlaRel.RTL.__Global.DegToRad(s_pt.Y);
                        for ( j = 1; j <= k - 1; j ++ ) {
                            e_pt = s_pt;
                            s_pt = cs.ToCS(geocs, GetPoint(i, j));
                            s_pt.X = LorlaRel.RTL.__Global.DegToRad(s_pt.X);
                            s_pt.Y = LorlaRel.RTL.__Global.DegToRad(s_pt.Y);
                            // Segments with an endpoint whose X or Y exceeds 1e+30 after
                            // conversion are left out. Because e_pt takes the skipped point on the
                            // next step, both segments touching such a vertex are dropped.
                            if ( s_pt.X > 1e+30 || s_pt.Y > 1e+30 ) {
                                continue;
                            }
                            if (e_pt.X > 1e+30 || e_pt.Y > 1e+30) {
                                continue;
                            }
                            res = res + ellipsoid.Distance(e_pt, s_pt);
                        }
                    }
                } finally {
                    FLock = _old_lock;
                }

                return res;
            }

            /// <inheritdoc/>
            public override double PartLength(
                 int    _part
             )
             {
                 #region helper vars
 
                 int j, k;
                 DRAROVEL_Point s_pt, e_pt;
 
                 #endregion helper vars
 
                 double res = 0.0;
 
                 // A part number out of range gives 0 instead of an error. Otherwise the part's
                 // planar segment lengths are summed as in Length.
                 if ( _part >= GetNumParts() || _part < 0 )
                     return res;
 
                 s_pt = GetPoint( _part, 0 );
                 k = GetPartSize( _part ) - 1;
                 for ( j = 1; j <= k; j ++ ) {
                     e_pt = s_pt;
                     s_pt = GetPoint( _part, j );
                     res = res + __Global.GisPoint2Point( e_pt, s_pt );
                 }
                 return res;
             }
 
             /// <inheritdoc/>
             public override double PartLengthCS(
                 int    _part
             )
             {
                 #region helper vars
 
                 bool transform;
                 int j, k;
                 DRAROVEL_Point s_pt, e_pt;
                 DRAROVEL_Lock _old_lock;
                 DRAROVEL_CSEllipsoid ellipsoid;
                 DRAROVEL_CSCoordinateSystem cs;
 
                 #endregion helper vars

                // Uses the same CS choice as LengthCS, but takes only the ellipsoid from it. An
                // out-of-range part returns -1 here.
                double res = -1.0;

                if (Layer == null)
                    return res;

                transform = Layer.Transform != null && Layer.Transform.Active;

                if ( transform && ( Viewer != null) ) 
                    cs = Viewer.Ref.CS;
                else
                    cs = Layer.CS;

                if (cs is DRAROVEL_CSProjectedCoordinateSystem) {
                    ellipsoid = (cs as DRAROVEL_CSProjectedCoordinateSystem)
                        .Geocs.Datum.Ellipsoid;
                } else if (cs is DRAROVEL_CSGeographicCoordinateSystem) {
                    ellipsoid =
                      (cs as DRAROVEL_CSGeographicCoordinateSystem).Datum.Ellipsoid;
                }
                else
                    return res;

                if ( _part >= GetNumParts() || _part < 0 )
                    return res;

                res = 0.0;
                
                _old_lock = FLock;
                if ( !transform ) FLock = DRAROVEL_Lock.Projection;
                try {
                    // Points go through cs.ToWGS and are passed to ellipsoid.Distance as returned.
                    // Segments with a coordinate above 1e+30 are skipped as in LengthCS, both
                    // around such a vertex.
                    s_pt = cs.ToWGS( GetPoint( _part, 0 ));
                    k = GetPartSize( _part ) - 1;
                    for ( j = 1; j <= k; j ++ ) {
                        e_pt = s_pt;
                        s_pt = cs.ToWGS(GetPoint(_part, j));
                        if (s_pt.X > 1e+30 || s_pt.Y > 1e+30)
                        {
                            continue;
                        }
                        if (e_pt.X > 1e+30 || e_pt.Y > 1e+30)
                        {
                            continue;
                        }
                        res = res + ellipsoid.Distance(e_pt, s_pt);
                    }
                } finally {
                    FLock = _old_lock;
                }

                return res;
            }

            /// <inheritdoc/>
            public override bool IsInsideCircle(
                DRAROVEL_Point      _center,
                double          _range,
                DRAROVEL_InsideType _itype
            )
            {
                #region helper vars

                int i, j, k;
                DRAROVEL_Point ptg, pts, pte;

                #endregion helper vars
                
                // An empty shape is never inside. The extent checks reject early when the shape's
                // bounding box misses the circle's bounding square.
                if ( IsEmpty ) {
                    return false;
                }

                if ( Extent.XMin > _center.X + _range
                  ) return false;
                if ( Extent.XMax < _center.X - _range
                  ) return false;
                if ( Extent.YMin > _center.Y + _range
                  ) return false;
                if ( Extent.YMax < _center.Y - _range
                  ) return false;

                bool res = true;

                switch (_itype) {
                    // Full: every vertex must be within _range of _center. The first vertex
                    // outside stops both loops.
                    case DRAROVEL_InsideType.Full:
                        for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                            k = GetPartSize( i );
                            for ( j = 0; j <= k - 1; j ++ ) {
                                ptg = GetPoint( i, j );
                                if ( __Global.GisPoint2Point( _center, ptg ) > _range ) {
                                    res = false;
                                    break;
                                }
                            }
                            if ( !res ) {
                                break;
                            }
                        }
                        break;

                    // Centroid: the point halfway along the line must be within _range.
                    case DRAROVEL_InsideType.Centroid:
                        if ( __Global.GisPoint2Point( _center, Centroid() ) > _range ) {
                            res = false;
                        }
                        break;

                    // Partial: one vertex within range is enough. Failing that, a segment whose
                    // nearest distance to _center is within range counts, which catches segments
                    // that cross the circle between distant vertices.
                    case DRAROVEL_InsideType.Partial:
                        res = false;
                        for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                            k = GetPartSize( i );
                            for ( j = 0; j <= k - 1; j ++ ) {
                                ptg = GetPoint( i, j );
                                if ( __Global.GisPoint2Point( _center, ptg ) <= _range ) {
                                    res = true;
                                    break;
                                }
                            }
                            if ( res ) {
                                break;
                            }
                        }
                        if ( !res ) {
                            for ( i = 0; i <= GetNumParts() - 1; i ++ ) {
                                k = GetPartSize( i );
                                pts = GetPoint( i, 0 );
                                for ( j = 1; j <= k - 1; j ++ ) {
                                    pte = GetPoint( i, j );
                                    if ( __Global.GisLine2Point( pts, pte, _center ) <= _range ) {
                                        res = true;
                                        break;
                                    }
                                    pts = pte;
                                }
                                if ( res ) {
                                    break;
                                }
                            }
                        }
                        break;

                    // Other inside types give false.
                    default:
                        res = false;
                        break;
                }

                return res;
            }

            /// <inheritdoc/>
            public override bool IsInsidePolygon(
                DRAROVEL_ShapePolygon   _shape,
                DRAROVEL_InsideType _itype
            )
            {
                // A null or empty polygon, or an empty line, is never inside.
                if ( ( _shape == null ) || IsEmpty ) {
                    return false;
                }

                if ( _shape.IsEmpty ) {
                    return false;
                }

                DRAROVEL_Topology top;
                top = new DRAROVEL_Topology();
                try {
                    switch (_itype) {
                        case DRAROVEL_InsideType.Full:
                            // Relate takes DE-9IM patterns. "**F" requires that the line's
                            // interior not meet the polygon's exterior, and "T" that the two
                            // interiors meet.
                            return top.Relate( this, _shape, "**F" );

                        case DRAROVEL_InsideType.Partial:
                            return top.Relate( this, _shape, new String( 'T', 1 ) ) ;

                        case DRAROVEL_InsideType.Centroid:
                            DRAROVEL_ShapePoint p;
                            // Centroid mode builds a temporary point shape on the polygon's layer
                            // holding this line's centroid, tests it with the Full pattern and
                            // frees it in finally. The topology object is freed by the outer
                            // finally.
                            p = new DRAROVEL_ShapePoint( null, null, false, -1, _shape.Layer );
                            try {
                                p.AddPart();
                                p.AddPoint( Centroid() );
                                return top.Relate( p, _shape, "**F" );
                            }
                            finally {
                                object pobj = p;
                                LorlaRel.RTL.__Global.FreeObject( ref pobj );
                            }

                        default:
                            return false;
                    }
                }
                finally {
                    object tobj = top;
                    LorlaRel.RTL.__Global.FreeObject( ref tobj );
                }
            }

            /// <inheritdoc/>
            public override bool IsCommonPoint(
                DRAROVEL_Shape _shape
            )
            {
                #region helper vars

                int k, l;
                DRAROVEL_Point p1, p2, pq2;
                int	nc_a, np_a, np_q;
                double sc, su, sw;
                DRAROVEL_Line  la, lq;

                #endregion helper vars

                if ( ( _shape == null ) || IsEmpty ) {
                    return false;
                }

                if ( _shape.IsEmpty ) {
                    return false;
                }

                bool res = false;

                switch (_shape.ShapeType) {
                    case DRAROVEL_ShapeType.Polygon :
                        // A polygon counts as sharing a point when the line is partly inside it.
                        if ( IsInsidePolygon( _shape as DRAROVEL_ShapePolygon, DRAROVEL_InsideType.Partial ) ) {
                            res = true;
                        }
                        break;

                    case DRAROVEL_ShapeType.Arc :
                        // Only part 0 of the other arc is read, while every part of this arc is
                        // scanned. Each pair of segments goes to GisIsLinesCommonPoint, and the
                        // first hit returns true.
                        l = _shape.GetPartSize( 0 );
                        for ( nc_a = 0; nc_a <= GetNumParts() - 1; nc_a ++ ) {
                            k = GetPartSize( nc_a );
                            for ( np_a = 0; np_a <= k - 2; np_a ++ ) {
                                la.A = GetPoint( nc_a, np_a );
                                la.B = GetPoint( nc_a, np_a + 1 );
                                for ( np_q = 0; np_q <= l - 2; np_q ++ ) {
                                    lq.A = _shape.GetPoint( 0, np_q );
                                    lq.B = _shape.GetPoint( 0, np_q + 1 );
                                    if ( __Global.GisIsLinesCommonPoint( la, lq ) ) {
                                        res = true;
                                        return res;
                                    }
                                }
                            }
                        }
                        break;

                    case DRAROVEL_ShapeType.Point :
                    case DRAROVEL_ShapeType.MultiPoint :
                        // Points come only from part 0 of the other shape and are tested against
                        // every segment here. sc is the projection fraction along the segment, and
                        // su the cross product over the squared length; a point is on the segment
                        // when 0 ≤ sc ≤ 1 and su is exactly 0. Example: segment (0,0)-(4,4) and
                        // point (2,2) give sc = 0.5 and su = 0.
                        l = _shape.GetPartSize( 0 );
                        for ( nc_a = 0; nc_a <= GetNumParts() - 1; nc_a ++ ) {
                            k = GetPartSize( nc_a );
                            for ( np_a = 0; np_a <= k - 2; np_a ++ ) {
                                p1 = GetPoint( nc_a, np_a );
                                p2 = GetPoint( nc_a, np_a + 1 );
                                for ( np_q = 0; np_q <= l - 1; np_q ++ ) {
                                    pq2 = _shape.GetPoint( 0, np_q );
                                    sc = ( p1.Y - pq2.Y ) * ( p1.Y - p2.Y ) - ( p1.X - pq2.X ) * ( p2.X - p1.X );
                                    su = ( p1.Y - pq2.Y ) * ( p2.X - p1.X ) - ( p1.X - pq2.X ) * ( p2.Y - p1.Y );
                                    sw = LorlaRel.RTL.__Global.Sqr( p2.X - p1.X ) + LorlaRel.RTL.__Global.Sqr( p2.Y - p1.Y ) ;
                                    sc /= sw ;
                                    su /= sw ;
                                    if ( ( sc >= 0d && sc <= 1d ) && su == 0d ) {
                                        res = true;
                                        return res;
                                    }
                                }
                            }
                        }
                        break;

                    // Other shape types report no common point.
                    default : res = false;
                        break;
                }

                return res;
            }

            /// <inheritdoc/>
            public double GetDistanceOnLine(
                         DRAROVEL_Point  _ptg ,
                     ref int         _side ,
                     ref int         _location ,
                     ref double      _distance
            )
            {
                // Part -1 searches all parts.
                return GetDistanceOnLine(_ptg, ref _side, ref _location, ref _distance, -1);
            }

            /// <inheritdoc/>
            public double GetDistanceOnLine(
                         DRAROVEL_Point  _ptg ,
                     ref int         _side ,
                     ref int         _location ,
                     ref double      _distance ,
                     int             _part )
            {
            #region helper vars

            int _lpart, _hpart ;
            int i, j, l;
            DRAROVEL_Point A, B;
            double sL;  // sum length
            double cL;  // cur length
            double dmin;
            double dpos;
            double dseg;
            int side_i = 0;
            int location_i = 0;
            int side_mix = 2;
            int location_mix = 2;
            int pos_i = 2;

            #endregion helper vars

            // A non-negative _part limits the search to that part. Otherwise parts from 0 to the
            // last are scanned, and Max with -1 leaves an empty range for a shape with no parts.
            if ( _part >= 0 ) {
            _lpart = _part ;
            _hpart = _part ;
            }
            else {
            _lpart = 0 ;
            _hpart = LorlaRel.RTL.__Global.Max ( GetNumParts() - 1, -1 ) ;
            }

            sL = 0.0;
            dmin = 1.7e+308;
            dpos = 0.0;
            dseg = 0.0;
            // sL is the length along the line before the current segment, summed across parts, so
            // the returned position counts earlier parts too.
            for ( i = _lpart; i <= _hpart; i ++ ) {
                l = GetPartSize( i );
                for ( j = 0; j <= l - 2; j ++ ) {
                    A = GetPoint( i, j );
                    B = GetPoint( i, j + 1 );
                    cL = distanceToSegment(
                        A,
                        B,
                        _ptg,
                        ref side_i,
                        ref location_i,
                        ref dseg
                    );
                    // Only a strictly nearer segment replaces the best one; its side, location and
                    // along-line position are kept. pos_i marks it as the first (-1), last (1) or
                    // a middle (0) segment of its part, and a one-segment part counts as first.
                    if ( cL < dmin ) {
                        dmin = cL;
                        location_mix = location_i;
                        side_mix = side_i;
                        dpos = sL + dseg;
                        if ( j == 0 ) {
                            pos_i = -1;
                        }
                        else if ( j == l - 2 ) {
                            pos_i = 1;
                        }
                        else {
                            pos_i = 0;
                        }
                    }
                    sL = sL + __Global.GisPoint2Point( A, B );
                }
            }
            _side = side_mix;
            _distance = dmin;
            // Positions beyond the line's ends are reported only for the first or last segment. A
            // middle segment's foot counts as on the line (0), and no segment at all gives 2.
            // Example: line (0,0)-(10,0)-(10,10) and point (12,5): the second segment is nearest
            // at 2, with its foot 5 along it, so _distance is 2, _location 0 and the result 15.
            switch (pos_i) {
                case -1: _location = location_mix;  break;
                case  0: _location = 0;              break;
                case  1: _location = location_mix;  break;
                default: _location = 2;              break;
            }
            return dpos;
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_Point GetPointOnLine(
                double _distance,
                double _offset
            )
            {
                // Part -1 walks all parts.
                return GetPointOnLine(_distance, _offset, -1);
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_Point GetPointOnLine(
                double _distance,
                double _offset,
                int  _part
            )
            {
                // Extrapolation beyond the ends is allowed by default.
                return GetPointOnLine(_distance, _offset, _part, true);
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_Point GetPointOnLine(
                double _distance, 
                double _offset,
                int    _part,
                bool   _canExceed
            )
            {
                #region helper vars

                double d, csl, curlen;
                int part1, end1, h, j, k;
                DRAROVEL_Point A, B, res;

                res = new DRAROVEL_Point(); 

                A = new DRAROVEL_Point();
                B = new DRAROVEL_Point();
                #endregion helper vars

                // With _canExceed false, the distance is clamped between 0 and the part or total
                // length, so the point stays on the line.
                if ( _canExceed ) {
                    d = _distance;
                } else {
                    if ( _part >= 0 ) {
                        d = LorlaRel.RTL.__Global.Max ( 0.0, LorlaRel.RTL.__Global.Min ( _distance, PartLength ( _part ) ) );
                    } else {
                        d = LorlaRel.RTL.__Global.Max ( 0.0, LorlaRel.RTL.__Global.Min ( _distance, Length() ) );
                    }
                }

                curlen = 0.0;
                csl = 0.0;

                if ( _part >= 0 ) {
                    part1 = _part;
                    end1 = _part;
                } else {
                    part1 = 0;
                    end1 = LorlaRel.RTL.__Global.Max ( GetNumParts() - 1, -1 );
                }

                bool jump = false;

                // Segments are walked until the running length reaches d. A and B end on the
                // segment holding d, or on the last segment when d lies beyond the end.
                k = end1;
                for ( int i = part1; i <= k; i ++ ) {
                    h = GetPartSize( i );
                    for ( j = 0; j <= h - 2; j ++ ) {
                        A = GetPoint( i, j );
                        B = GetPoint( i, j + 1 );
                        csl = __Global.GisPoint2Point( B, A );
                        if ( csl + curlen >= d ) {
                            jump = true;
                            break;
                        }
                        curlen = curlen + csl;
                    }
                    // A part without segments also ends the walk once curlen is already past d, as
                    // happens with a negative d.
                    if ( curlen > d ) {
                        jump = true;
                    }
                    if ( jump ) {
                        break;
                    }
                }

                // A zero-length final segment, or no segment at all, returns A without dividing by
                // csl.
                if (csl == 0.0) {
                    res.X = A.X ;
                    res.Y = A.Y;
                } else if ( ( d > 0.0 ) && ( !jump ) )
                {
                    // Past the end, the point is extrapolated from B along the last segment by the
                    // excess d - curlen. Example: line (0,0)-(10,0) with d=13 gives (13,0).
                    res.X = B.X + ( B.X - A.X ) / csl * ( d - curlen ) ;
                    res.Y = B.Y + ( B.Y - A.Y ) / csl * ( d - curlen ) ;
                }
                else if ( d < 0.0 ) {
                    // A negative d leaves curlen at 0 and extrapolates backward from A of the
                    // first segment, so d=-2 on the same line gives (-2,0).
                    res.X = A.X + ( B.X - A.X ) / csl * ( d - curlen );
                    res.Y = A.Y + ( B.Y - A.Y ) / csl * ( d - curlen );
                }
                else {
                    // Inside the line, the point is interpolated from A; d=4 on the same line
                    // gives (4,0).
                    res.X = A.X + (B.X - A.X) / csl * (d - curlen);
                    res.Y = A.Y + (B.Y - A.Y) / csl * (d - curlen);
                }

                // A non-zero offset shifts the result across segment A→B through getPointOffset.
                if ( !__Global.GisIsSameValue( _offset, 0.0 ) ) {
                    res  = getPointOffset(res, _offset, A, B);
                }

                return res;
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_ShapeArc GetSegment(
            )
            {
                // Whole line: from 0 up to 1.7e+308 across all parts.
                return GetSegment(0, 1.7e+308, -1);
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_ShapeArc GetSegment(
                double _from,
                double _to
            )
            {
                return GetSegment(_from, _to, -1);
            }

            /// <inheritdoc/>
            public virtual DRAROVEL_ShapeArc GetSegment(
                double _from,
                double _to,
                int    _part
            )
            {
                int f, j, k;
                DRAROVEL_Point ptgs;
                bool b, jump;
                int found;
                DRAROVEL_ShapeArc res;

                //helper vars
                SegmentState l ;
                l = new SegmentState() ;

                // A reversed range yields null. A part number past the last part yields a new,
                // empty arc rather than null.
                if (_to < _from) {
                    return null;
                }

                res = new DRAROVEL_ShapeArc();

                l.length_curr = 0.0;
                l.length_tmp = 0.0;

                if ( _part >= GetNumParts() ) {
                    return res;
                }

                if ( _part >= 0 ) {
                    f = _part;
                    k = _part;
                } else {
                    f = 0;
                    k = LorlaRel.RTL.__Global.Max ( GetNumParts() - 1, -1 ) ;
                }

                // found tracks progress: 1 while looking for _from, 2 while copying vertices, and
                // 3 once _to has been placed.
                found = 1;

                // The result stays locked at Extent while it is built and is unlocked in finally.
                // An empty result is then freed and null is returned.
                res.Lock(DRAROVEL_Lock.Extent);
                try {
                    for ( int l_i = f; l_i <= k; l_i ++ ) {
                        // Parts without vertices are skipped.
                        if ( GetPartSize( l_i ) < 1 ) {
                            continue;
                        }

                        b = true;

                        jump = false;

                        l.line_a = GetPoint( l_i, 0 );

                        // When copying is already under way, each new source part opens a new
                        // result part starting at its first vertex. Setting b = false keeps the
                        // start branch from adding another part.
                        if ( found == 2 ) {
                            res.AddPart();
                            res.AddPoint( l.line_a );
                            b = false;
                        }

                        j = 1;
                        while ( j <= GetPartSize( l_i ) - 1 ) {
                            l.line_b = GetPoint( l_i, j );
                            l.length_tmp = __Global.GisPoint2Point(l.line_a, l.line_b);
                            // The segment that reaches _from supplies the start point by
                            // interpolation. It opens a part unless one was already opened for
                            // this source part.
                            if ( ( found == 1 ) && ( l.length_curr + l.length_tmp >= _from ) ) {
                                found = 2;
                                ptgs = getPointOnSegment(
                                    ref l,
                                    _from
                                )
                                ;

                                if ( b ) {
                                    res.AddPart();
                                }
                                res.AddPoint( ptgs );
                            }
                            // The same segment can also reach _to, so the end check runs right
                            // after the start check. Example: line (0,0)-(10,0)-(10,10) from 5 to
                            // 15 gives (5,0), (10,0) and (10,5).
                            if ( ( found == 2 ) && ( l.length_curr + l.length_tmp >= _to ) ) {
                                found = 3;
                                ptgs = getPointOnSegment(
                                    ref l,
                                    _to
                                );
                                l.length_tmp = __Global.GisPoint2Point(
                                    l.line_a,
                                    ptgs
                                );
                                res.AddPoint( ptgs );
                                jump = true;
                                break;
                            }

                            // While copying, the end vertex of each fully passed segment is added.
                            if ( found == 2 ) {
                                res.AddPoint( l.line_b );
                            }

                            l.line_a = l.line_b;

                            // length_curr moves to the start of the next segment.
                            l.length_curr = l.length_curr + l.length_tmp;

                            j ++;
                        }

                        // Once _to is placed, the outer loop stops as well. Reaching the end
                        // without _to keeps everything from _from to the last vertex.
                        if ( jump ) {
                            break;
                        }
                    }

                } finally {
                    res.Unlock();

                    if ( res.IsEmpty ) {
                        object obj = res;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        res = ( DRAROVEL_ShapeArc )obj;
                        res = null;
                    }
                }

                return res;
            }

            /// <inheritdoc/>
            public override string ExportToGML(
            )
            {
                // GML text is built by DRAROVEL_GeometryFactory from this arc; each export below
                // hands the arc to the matching factory method in the same way.
                var resr = DRAROVEL_GeometryFactory.GisExportArcToGML(this);
                return resr;
            }

            /// <inheritdoc/>
            public override string ExportToEWKT(
            )
            {
                var resr = DRAROVEL_GeometryFactory.GisExportArcToEWKT(this);
                return resr;
            }

            /// <inheritdoc/>
            public override void ExportToEWKB(
                ref object  _ewkb
            )
            {
                // EWKB output is written into _ewkb by the factory.
                DRAROVEL_GeometryFactory.GisExportArcToEWKB(
                this,
                ref _ewkb
            );
            }

            /// <inheritdoc/>
            public override string ExportToWKT(
            )
            {
                var resr = DRAROVEL_GeometryFactory.GisExportArcToWKT(this);
                return resr;
            }

            /// <inheritdoc/>
            public override void ExportToWKB(
                ref object  _wkb
            )
            {
                // WKB output is written into _wkb by the factory.
                DRAROVEL_GeometryFactory.GisExportArcToWKB(
                this,
                ref _wkb
            );
            }

            /// <inheritdoc/>
            public override void ExportToGDO(
                ref object  _gdo
            )
            {
                // GDO output is written into _gdo by the factory.
                DRAROVEL_GeometryFactory.GisExportArcToGDO(
                this,
                ref _gdo
            );
            }

            /// <inheritdoc/>
            public override void ExportToVAR(
                ref object  _var
            )
            {
                // VAR output is written into _var by the factory.
                DRAROVEL_GeometryFactory.GisExportArcToVAR(
                this,
                ref _var
            );
            }

            /// <inheritdoc/>
            public override string ExportToJSON(
            )
            {
                var resr = DRAROVEL_GeometryFactory.GisExportArcToJSON(this);
                return resr;
            }

            /// <inheritdoc/>
            public override void UpdatePoint(
                int     _part,
                int     _pos,
                DRAROVEL_Point  _ptg
            )
            {
                // A 3D shape routes through UpdatePoint3D, with the point converted by
                // GisPoint3DFrom2D.
                if (FShape3D)
                {
                    UpdatePoint3D(_part, _pos, __Global.GisPoint3DFrom2D(_ptg));
                    return;
                }
                // FIsFixed is cleared before the change, and completeChange(true) runs in finally
                // even if unprojection or setPoint throws.
                FIsFixed = false;
                try {
                DRAROVEL_Point prj = _ptg ;
                if (
                __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null )
                )
                    Layer.Unproject_Ref( ref prj ) ;
                // The point replaces the vertex at _pos in _part, after the same unprojection rule
                // as AddPoint.
                setPoint( _part, _pos, prj );
                }
                finally {
                    completeChange(
                        true
                    );
                }
            }

        /// <inheritdoc/>
        public override void UpdatePoint3D(
             int        _part,
             int        _pos,
             DRAROVEL_Point3D  _ptg
        )
        {
            // Mirror of UpdatePoint for 3D shapes. A 2D shape converts the point with
            // GisPoint2DFrom3D and calls UpdatePoint.
            if (FShape3D)
            {
            FIsFixed = false;
            try {
            DRAROVEL_Point3D prj = _ptg ;
            if (
            __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null )
            )
                Layer.Unproject3D_Ref( ref prj ) ;
            setPoint3D( _part, _pos, prj );
            }
            finally {
                completeChange(
                    true
                );
            }
            }
            else
            {
                UpdatePoint(_part, _pos, __Global.GisPoint2DFrom3D(_ptg));
                return;
            }
        }

            /// <inheritdoc/>
            public override DRAROVEL_Shape.MetaClass GetMetaClass()
            {
                // Returns the single shared MetaClass instance for arcs.
                return MetaClass.Instance;
            }
            #endregion public

            #region MetaClass

            /// <summary>
            ///   MetaClass reference.
            /// </summary>
            public new class MetaClass : DRAROVEL_Shape.MetaClass
            {
                /// <summary>
                ///   MetaClass reference.
                /// </summary>
                public static readonly MetaClass Instance = new MetaClass();
                /// <summary>
                ///   Protected constructor.
                /// </summary>
                protected internal MetaClass():base() {
                }
                /// <inheritdoc/>
                public override System.Type ActualType()
                {
                    // ActualType reports DRAROVEL_ShapeArc, and each @new overload builds an arc
                    // through the matching constructor.
                    return typeof(DRAROVEL_ShapeArc);
                }
                /// <inheritdoc/>
                public object @new(
                    )
                {
                    // The parameterless form passes the same defaults as the default constructor:
                    // no source, no data, not mapped, uid -1 and no layer.
                    return @new(
                              null,
                              null,
                              false,
                              -1,
                              null
                            );
                }
                /// <inheritdoc/>
                public object @new(
                    DRAROVEL_Shape      _source,
                    DRAROVEL_Bytes      _ptr,
                    bool            _mapped,
                    long            _uid,
                    DRAROVEL_LayerVector  _layer
                )
                {
                   return new DRAROVEL_ShapeArc(
                       _source,
                       _ptr,
                       _mapped,
                       _uid,
                       _layer
                       );
                }
                /// <inheritdoc/>
                public override object @new(
                    DRAROVEL_Shape      _source,
                    DRAROVEL_Bytes      _ptr,
                    bool            _mapped,
                    long            _uid,
                    DRAROVEL_LayerVector  _layer,
                    DRAROVEL_DimensionType _dim
                )
                {
                   return new DRAROVEL_ShapeArc(
                       _source,
                       _ptr,
                       _mapped,
                       _uid,
                       _layer,
                       _dim
                       );
                }
                /// <inheritdoc/>
                public override object @new(
                    DRAROVEL_DimensionType _dim
                )
                {
                    // Same defaults as above, with the given dimension.
                    return @new(
                              null,
                              null,
                              false,
                              -1,
                              null,
                              _dim
                            );
                }              
            }
            #endregion MetaClass

            #region Internal structures

            /// <summary>
            /// Clipping state shared by getIntersectInternal, clipSegment and addClippedPoints.
            /// p1→p2 is the segment being clipped, and out_pts[0..idx) holds the points produced
            /// for the current part. lcount counts the points in the result part being built, res
            /// is the shape receiving parts, and _extent is the clip rectangle.
            /// </summary>
            internal struct IntersectState
            {
                public int lcount;
                public int idx;
                public DRAROVEL_Point[] out_pts;
                public DRAROVEL_Extent _extent;
                public DRAROVEL_Shape res;
                public DRAROVEL_Point p2;
                public DRAROVEL_Point p1;
            }


            /// <summary>
            /// 3D form of IntersectState, whose points carry Z and M.
            /// </summary>
            internal struct IntersectState3D
            {
                public int lcount;
                public int idx;
                public DRAROVEL_Point3D[] out_pts;
                public DRAROVEL_Extent _extent;
                public DRAROVEL_Shape res;
                public DRAROVEL_Point3D p2;
                public DRAROVEL_Point3D p1;
            }


            /// <summary>
            /// Walking state for GetSegment: line_a→line_b is the current segment, length_tmp its
            /// length, and length_curr the length walked before line_a.
            /// </summary>
            internal struct SegmentState
            {
                public double length_tmp;
                public DRAROVEL_Point line_a;
                public DRAROVEL_Point line_b;
                public double length_curr;
            }

            #endregion Internal structures
        }
    }
}
