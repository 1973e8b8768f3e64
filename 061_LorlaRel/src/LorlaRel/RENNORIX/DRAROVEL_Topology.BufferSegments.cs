/*
 * Builds a polygon around each segment of a polyline at distance dist. Each method takes a state
 * struct by ref, finds the direction from ptg to ptg_next and derives the perpendicular offsets.
 * It writes the vertices into the scratch array shp_buf and appends them to ctx.polygon. The
 * variants differ at the join with the following segment, which is read from ctx.ioshp at point_no
 * + 2. A join may be absent, a straight cut, a pointed corner, a trimmed corner, or an arc from
 * the full_circle table, which PrepareCircle must fill first.
 */
using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Appends a rectangle of half-width dist around the segment from ptg to ptg_next to
        /// ctx.polygon. It returns false without touching the polygon when the two points coincide.
        /// Example: ptg (0,0), ptg_next (10,0) and dist 1 give step_angle 0, and the points added
        /// are (0,-1), (0,1), (10,1), (10,-1).
        /// </summary>
        internal static bool MakeSegmentBuffer(
                                  ref DRAROVEL_Topology.MakeBufferState ctx
                                 )
        {
            int i;

            // forward bearing to next point 
            double fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            double fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;
            // Vertical segments are handled apart. Their values, pi/2 for north and 3pi/2 for
            // south, show that step_angle is the segment's direction measured counterclockwise
            // from the +X axis.
            if ( fb_dx == 0 ) {
                if ( fb_dy > 0 )        // north
                    ctx.step_angle = Math.PI / 2;
                else if ( fb_dy < 0 )    // south
                    ctx.step_angle = 3 * Math.PI / 2;
                else                  // two same points 
                    return false;
            }
            else
                ctx.step_angle = Math.PI / 2 - RTL.__Global.ArcTan2( fb_dx, fb_dy );

            // The subtraction goes negative for segments heading down and to the right. For
            // example, dx 1 and dy -1 give pi/2 - 3pi/4 = -pi/4, which is wrapped to 7pi/4, so
            // step_angle stays in [0, 2pi).
            if ( ctx.step_angle < 0 )
                ctx.step_angle = ctx.step_angle + 2 * Math.PI;

            RTL.__Global.SinCos( ctx.step_angle,
                                 ref       ctx.sin_angle,
                                 ref       ctx.cos_angle
                               );

            // shp_buf[0] and shp_buf[1] first hold the raw right and left offsets, (dist*sin,
            // -dist*cos) and its negation: the direction (cos, sin) turned a quarter turn each way
            // and scaled by dist.
            ctx.shp_buf[0].X = ctx.dist * ctx.sin_angle;
            ctx.shp_buf[0].Y = -ctx.dist * ctx.cos_angle;

            ctx.shp_buf[1].X = -ctx.dist * ctx.sin_angle;
            ctx.shp_buf[1].Y =  ctx.dist * ctx.cos_angle;

            // shp_buf[2] and shp_buf[3] must be built from the raw offsets before shp_buf[0] and
            // shp_buf[1] are shifted onto ptg_next below. Reversing the order would add both
            // points into these two vertices.
            ctx.shp_buf[2].X = ctx.shp_buf[1].X + ctx.ptg.X;
            ctx.shp_buf[2].Y = ctx.shp_buf[1].Y + ctx.ptg.Y;

            ctx.shp_buf[3].X = ctx.shp_buf[0].X + ctx.ptg.X;
            ctx.shp_buf[3].Y = ctx.shp_buf[0].Y + ctx.ptg.Y;

            ctx.shp_buf[0].X = ctx.shp_buf[0].X + ctx.ptg_next.X;
            ctx.shp_buf[0].Y = ctx.shp_buf[0].Y + ctx.ptg_next.Y;

            ctx.shp_buf[1].X = ctx.shp_buf[1].X + ctx.ptg_next.X;
            ctx.shp_buf[1].Y = ctx.shp_buf[1].Y + ctx.ptg_next.Y;

            // The loop adds the vertices in reverse index order: right of ptg, left of ptg, left
            // of ptg_next, right of ptg_next. This walks the ring once.
            for ( i = 3; i >= 0; i-- )
                ctx.polygon.AddPoint( ctx.shp_buf[i] );

            ctx.polygon.IsFixed = true;

            return true;
        }

        /// <summary>
        /// Applies the same bearing rule to any vector (fb_dx, fb_dy) and stores step_angle,
        /// sin_angle and cos_angle in the state. For a zero vector it returns false and leaves them
        /// unchanged. A second call for the following segment overwrites the first segment's sin
        /// and cos, so callers copy what they still need before calling again.
        /// </summary>
        internal static bool ComputeBearing(
                                  ref     DRAROVEL_Topology.OffsetLineState ctx,
                                          double             fb_dx,
                                          double             fb_dy
                                 )
        {
            // forward bearing to next point 
            if ( fb_dx == 0 ) {
                if ( fb_dy > 0 )        // north
                    ctx.step_angle = Math.PI / 2;
                else if ( fb_dy < 0 )    // south
                    ctx.step_angle = 3 * Math.PI / 2;
                else                  // two same points 
                    return false;
            }
            else
                ctx.step_angle = Math.PI / 2 - RTL.__Global.ArcTan2( fb_dx, fb_dy );

            if ( ctx.step_angle < 0 )
                ctx.step_angle = ctx.step_angle + 2 * Math.PI;

            RTL.__Global.SinCos( ctx.step_angle,
                                 ref       ctx.sin_angle,
                                 ref       ctx.cos_angle
                               );

            return true;
        }

        /// <summary>
        /// Takes the sign of the 2D cross product of (ptg_next - ptg) and (line_pt - ptg); zero, a
        /// collinear point, counts as left. Example: ptg (0,0), ptg_next (1,0) and line_pt (2,1)
        /// give 1*1 - 0*2 = 1, so the result is true; line_pt (2,-1) gives -1, so it is false.
        /// </summary>
        internal static bool IsOnLeftSide(
                                  ref DRAROVEL_Topology.OffsetLineState ctx,
                                      LorlaRel.RENNORIX.DRAROVEL_Point      line_pt
                                 )
        {
            if ( ( ctx.ptg_next.X - ctx.ptg.X ) * ( line_pt.Y - ctx.ptg.Y ) -
                 ( ctx.ptg_next.Y - ctx.ptg.Y ) * ( line_pt.X - ctx.ptg.X ) <
                 0
               )
                return false;
            else
                return true;
        }

        /// <summary>
        /// Fills full_circle with 2*pipoints points of radius dist around the origin, starting at
        /// the bottom and turning counterclockwise. Index k sits at (dist*sin(k*pi/pipoints),
        /// -dist*cos(k*pi/pipoints)). Only the first quarter is computed with SinCos, and the rest
        /// is mirrored from it. The mirrored halves meet only when pipoints equals 2*pi2_points.
        /// full_circle must hold 2*pipoints entries. step_angle, sin_angle and cos_angle are
        /// overwritten as scratch.
        /// </summary>
        internal static void PrepareCircle(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            DRAROVEL_Point    p1;
            int          i;

            // (0, -dist) is the right offset of an eastward segment. So index k of the table is
            // the right offset of a segment at angle k*pi/pipoints, which MakeRoundSegment relies
            // on.
            p1.X = 0;
            p1.Y = -ctx.dist;

            ctx.full_circle[0] = p1;

            ctx.angle_pi2 = Math.PI / 2;

            // First rotate to get the first quad: from 0 to pi/2
            for ( i = 1; i <= ctx.pi2_points; i++ ) {
                // angle_pi2 is a double, so the division is done in floating point. At i =
                // pi2_points the angle is exactly pi/2, which gives (dist, 0).
                ctx.step_angle = ctx.angle_pi2 * i / ctx.pi2_points;
                RTL.__Global.SinCos(
                                     ctx.step_angle,
                                     ref ctx.sin_angle, ref ctx.cos_angle
                                   );

                // This is a counterclockwise rotation of p1. With p1.X zero it reduces to
                // (dist*sin, -dist*cos).
                ctx.full_circle[i].X = p1.X * ctx.cos_angle - p1.Y *
                                       ctx.sin_angle;
                ctx.full_circle[i].Y = p1.X * ctx.sin_angle + p1.Y *
                                       ctx.cos_angle;
            }

            // Second quad: from pi/2 to pi
            for ( i = 1; i <= ctx.pi2_points; i++ ) {
                // Mirrors across the X axis around index pi2_points: index pi2_points + i copies
                // index pi2_points - i with Y negated. For i = pi2_points this yields (0, dist) at
                // index 2*pi2_points.
                ctx.full_circle[ctx.pi2_points + i].X = ctx.full_circle[ctx.pi2_points - i].X;
                ctx.full_circle[ctx.pi2_points + i].Y = -ctx.full_circle[ctx.pi2_points - i].Y;
            }

            // Second half: from pi to 2pi
            for ( i = 1; i <= ctx.pipoints - 1; i++ ) {
                // Mirrors across the Y axis around index pipoints, up to index 2*pipoints - 1.
                // Example with pi2_points 2, pipoints 4, dist 1: indices 0..7 are (0,-1),
                // (.71,-.71), (1,0), (.71,.71), (0,1), (-.71,.71), (-1,0), (-.71,-.71).
                ctx.full_circle[ctx.pipoints + i].X = -ctx.full_circle[ctx.pipoints - i].X;
                ctx.full_circle[ctx.pipoints + i].Y = ctx.full_circle[ctx.pipoints - i].Y;
            }
        }


        /// <summary>
        /// Appends the whole full_circle table, shifted to ctx.ptg, to the polygon passed in rather
        /// than to ctx.polygon. It walks indices from 2*pipoints - 1 down to 0, so the ring is
        /// added clockwise. PrepareCircle must have run with the same dist and pipoints.
        /// </summary>
        internal static void AddCircle(
                                  ref DRAROVEL_Topology.OffsetLineState          ctx,
                                      DRAROVEL_ShapePolygon to
                                 )
        {
            DRAROVEL_Point d;
            int       i;

            for ( i = 2 * ctx.pipoints - 1; i >= 0; i-- ) {
                d.X = ctx.full_circle[i].X + ctx.ptg.X;
                d.Y = ctx.full_circle[i].Y + ctx.ptg.Y;
                to.AddPoint( d );
            }

            to.IsFixed = true;
        }

        /// <summary>
        /// Appends a rectangle around the segment: left offset of ptg, left of ptg_next, right of
        /// ptg_next, right of ptg. Coincident points return false before anything is written.
        /// Unlike the join variants, it never resizes last_offpoint, so that array must already
        /// have an entry for part_no when the final point is reached.
        /// </summary>
        internal static bool MakeFlatSegment(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            int       i;
            double    fb_dx, fb_dy;

            // forward bearing to next point 
            fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;

            // A zero-length segment returns false here, before any vertex is written.
            bool bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
            if (!bResult)
                return bResult;

            if ( fb_dx == 0 ) {
                if ( fb_dy > 0 )        // north
                    ctx.step_angle = Math.PI / 2;
                else if ( fb_dy < 0 )    // south
                    ctx.step_angle = 3 * Math.PI / 2;
                else                  // two same points 
                    return false;
            }
            else
                ctx.step_angle = Math.PI / 2 - RTL.__Global.ArcTan2( fb_dx , fb_dy );

            if ( ctx.step_angle < 0 )
                ctx.step_angle = ctx.step_angle + 2 * Math.PI;

            RTL.__Global.SinCos( ctx.step_angle, ref ctx.sin_angle,
                                          ref ctx.cos_angle
                                        );

            // Example: dist 1 heading east gives distsin 0 and distcos 1. The four vertices are
            // then ptg and ptg_next moved up by 1, followed by ptg_next and ptg moved down by 1.
            ctx.distsin = ctx.dist * ctx.sin_angle;
            ctx.distcos = ctx.dist * ctx.cos_angle;

            ctx.shp_buf[0].X = ctx.ptg.X - ctx.distsin;
            ctx.shp_buf[0].Y = ctx.ptg.Y + ctx.distcos;
            ctx.shp_buf[1].X = ctx.ptg_next.X - ctx.distsin;
            ctx.shp_buf[1].Y = ctx.ptg_next.Y + ctx.distcos;
            ctx.shp_buf[2].X = ctx.ptg_next.X + ctx.distsin;
            ctx.shp_buf[2].Y = ctx.ptg_next.Y - ctx.distcos;
            ctx.shp_buf[3].X = ctx.ptg.X + ctx.distsin;
            ctx.shp_buf[3].Y = ctx.ptg.Y - ctx.distcos;

            for ( i = 0; i <= 3; i++ ) {
                ctx.polygon.AddPoint( ctx.shp_buf[i] );
            }

            // On the part's final segment, this records the end offset point on the side chosen by
            // line_on_left. shp_buf[1] is the left offset of ptg_next and shp_buf[2] the right
            // one.
            if ( ctx.point_no == ctx.max_points_idx ) {
                if ( ctx.line_on_left )
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[1];
                else
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[2];
            }

            ctx.polygon.IsFixed = true;
            return true;
        }

        /// <summary>
        /// Builds the segment's rectangle. When a following segment of nonzero length exists, it
        /// also inserts one vertex at ptg_next: the following segment's offset on the outer side of
        /// the turn. That vertex closes the wedge between the two rectangles with a straight cut.
        /// The result is 4 or 5 vertices in shp_buf[0..bsize].
        /// </summary>
        internal static bool MakeBevelSegment(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            int       i, bsize;
            double    fb_dx, fb_dy;
            DRAROVEL_Point     ab;
            double    lab_sin, lab_cos;


            // forward bearing to next point 
            fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;

            bool bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
            if (!bResult)
                return bResult;

            // These are cached before the second ComputeBearing call replaces sin_angle and
            // cos_angle with the following segment's values. The right-side vertices built
            // afterwards still need the current segment's offsets.
            ctx.distsin = ctx.dist * ctx.sin_angle;
            ctx.distcos = ctx.dist * ctx.cos_angle;

            ctx.shp_buf[0].X = ctx.ptg.X - ctx.distsin;
            ctx.shp_buf[0].Y = ctx.ptg.Y + ctx.distcos;
            ctx.shp_buf[1].X = ctx.ptg_next.X - ctx.distsin;
            ctx.shp_buf[1].Y = ctx.ptg_next.Y + ctx.distcos;

            bsize = 2;

            // has next segment
            if ( ctx.point_no < ctx.ioshp.GetPartSize( ctx.part_no ) - 2 ) {
                // Reached only when a point exists at point_no + 2. The extra vertex goes on the
                // right when ab lies to the left (a left turn or straight on), and on the left
                // otherwise. Example: ptg (0,0), ptg_next (10,0), ab (10,10), dist 1 is a left
                // turn with extra vertex (11,0), giving (0,1), (10,1), (11,0), (10,-1), (0,-1).
                ab = ctx.ioshp.GetPoint( ctx.part_no, ctx.point_no + 2 );

                // forward bearing to point after next
                fb_dx = ab.X - ctx.ptg_next.X;
                fb_dy = ab.Y - ctx.ptg_next.Y;

                bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
                // A zero-length following segment adds no vertex, so the ring stays a rectangle.
                if (bResult) {
                    lab_sin = ctx.dist * ctx.sin_angle;
                    lab_cos = ctx.dist * ctx.cos_angle;
                    if ( IsOnLeftSide( ref ctx, ab ) ) {
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos;
                    }
                    else {
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X - lab_sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y + lab_cos;
                    }
                    bsize++;
                }
            }

            // bsize is 2 or 3 here, so the right offsets of ptg_next and ptg take the last two
            // slots.
            ctx.shp_buf[bsize].X = ctx.ptg_next.X + ctx.distsin;
            ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - ctx.distcos;
            bsize++;

            ctx.shp_buf[bsize].X = ctx.ptg.X + ctx.distsin;
            ctx.shp_buf[bsize].Y = ctx.ptg.Y - ctx.distcos;

            // On a part's first segment, this records the start offset point; shp_buf[bsize] is
            // the right offset of ptg. The arrays are resized to num_parts only when part 0
            // starts. Array.Resize keeps any existing entries.
            if ( ctx.point_no == 0 ) {
                if ( ctx.part_no == 0 ) {
                    Array.Resize<DRAROVEL_Point>( ref ctx.first_offpoint, ctx.num_parts );
                    Array.Resize<DRAROVEL_Point>( ref ctx.last_offpoint, ctx.num_parts );
                }
                if ( ctx.line_on_left )
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[0];
                else
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[bsize];
            }

            // shp_buf[2] is the right offset of ptg_next only when no join vertex was inserted;
            // otherwise it holds that join vertex.
            if ( ctx.point_no == ctx.max_points_idx ) {
                if ( ctx.line_on_left )
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[1];
                else
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[2];
            }

            for ( i = 0; i <= bsize; i++ ) {
                ctx.polygon.AddPoint( ctx.shp_buf[i] );
            }

            ctx.polygon.IsFixed = true;
            return true;
        }

        /// <summary>
        /// Works like the bevel variant, but at a turn it extends both outer offset edges by 2*dist
        /// beyond ptg_next. If GisGetLinesCrossing reports a crossing of the extended edges, that
        /// point becomes a pointed corner; otherwise the extended ends stay in the ring. Example:
        /// ptg (0,0), ptg_next (10,0), ab (10,10), dist 1: the arms ending at (11,-2) and (12,-1)
        /// cross at (11,-1), giving (0,1), (10,1), (11,0), (11,-1), (0,-1).
        /// </summary>
        internal static bool MakeProlongedSegment(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            int       i, bsize;
            double    fb_dx, fb_dy;
            DRAROVEL_Point     ab;         // next point to ptg
            double    lab_sin,
                      lab_cos;
            double    dist2sin, dist2cos;
            double    next2sin, next2cos;
            DRAROVEL_Line      line1 = default( DRAROVEL_Line ), line2 = default( DRAROVEL_Line );
            DRAROVEL_Point     lip = default( DRAROVEL_Point );

            fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;

            bool bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
            if (!bResult)
                return bResult;

            ctx.distsin = ctx.dist * ctx.sin_angle;
            ctx.distcos = ctx.dist * ctx.cos_angle;
            // These are twice dist along the current direction, used to push the right offset of
            // ptg_next forward by 2*dist.
            dist2cos = 2 * ctx.dist * ctx.cos_angle;
            dist2sin = 2 * ctx.dist * ctx.sin_angle;

            ctx.shp_buf[0].X = ctx.ptg.X - ctx.distsin;
            ctx.shp_buf[0].Y = ctx.ptg.Y + ctx.distcos;
            ctx.shp_buf[1].X = ctx.ptg_next.X - ctx.distsin;
            ctx.shp_buf[1].Y = ctx.ptg_next.Y + ctx.distcos;
            // vertexes per one side
            bsize = 2;
            bool to_insert = false;

            // the next segment exist
            if ( ctx.point_no < ctx.ioshp.GetPartSize( ctx.part_no ) - 2 ) {
                ab = ctx.ioshp.GetPoint( ctx.part_no, ctx.point_no + 2 );

                // forward dearing on point, next to the next
                fb_dx = ab.X - ctx.ptg_next.X;
                fb_dy = ab.Y - ctx.ptg_next.Y;

                bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
                if (bResult) {
                    lab_sin = ctx.dist * ctx.sin_angle;
                    lab_cos = ctx.dist * ctx.cos_angle;
                    // These are twice dist along the following segment's direction, used to pull
                    // its offset back by 2*dist before ptg_next.
                    next2cos = 2 * ctx.dist * ctx.cos_angle;
                    next2sin = 2 * ctx.dist * ctx.sin_angle;

                    if ( IsOnLeftSide( ref ctx, ab ) ) {
                        // we should add one vertex more to make a prolongation symbol
                        to_insert = true;
                        // Left turn, so the outer side is on the right. shp_buf[2] is the
                        // following segment's right offset at ptg_next, and shp_buf[3] is that
                        // point pulled back by 2*dist. shp_buf[4] is the current right offset at
                        // ptg_next pushed forward by 2*dist.
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos;
                        bsize++;

                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin - next2cos;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos - next2sin;
                        bsize++;

                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + ctx.distsin + dist2cos;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - ctx.distcos + dist2sin;

                        // line1 runs along the following segment's right offset line, from ab's
                        // offset to shp_buf[3]. line2 runs along the current right offset line,
                        // from ptg's offset to shp_buf[4].
                        line1.A.X = ab.X + lab_sin;
                        line1.A.Y = ab.Y - lab_cos;
                        line1.B = ctx.shp_buf[3];

                        line2.A.X = ctx.ptg.X + ctx.distsin;
                        line2.A.Y = ctx.ptg.Y - ctx.distcos;
                        line2.B.X = ctx.ptg_next.X + ctx.distsin + dist2cos;
                        line2.B.Y = ctx.ptg_next.Y - ctx.distcos + dist2sin;

                        // With a crossing, that point replaces shp_buf[3] and bsize drops to 3.
                        // The later increment then lets the right offset of ptg overwrite
                        // shp_buf[4], so the two arms collapse into one corner.
                        if ( __Global.GisGetLinesCrossing( line1, line2, ref lip ) ) {
                            ctx.shp_buf[3] = lip;
                            bsize--;
                        }
                    }
                    else {
                        // we should add one vertex more to make a prolongation symbol
                        to_insert = true;
                        // Right turn, so the outer side is on the left. The current left offset of
                        // ptg_next in shp_buf[1] is pushed forward by 2*dist. It is followed by
                        // the following segment's left offset pulled back by 2*dist, that offset
                        // at ptg_next, and the current right offset at ptg_next.
                        ctx.shp_buf[1].X = ctx.shp_buf[1].X + dist2cos;
                        ctx.shp_buf[1].Y = ctx.shp_buf[1].Y + dist2sin;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X - lab_sin - next2cos;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y + lab_cos - next2sin;
                        bsize++;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X - lab_sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y + lab_cos;
                        bsize++;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + ctx.distsin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - ctx.distcos;

                        line1.A = ctx.shp_buf[0];
                        line1.B = ctx.shp_buf[1];

                        line2.A.X = ab.X - lab_sin;
                        line2.A.Y = ab.Y + lab_cos;
                        line2.B.X = ctx.ptg_next.X - lab_sin - next2cos;
                        line2.B.Y = ctx.ptg_next.Y + lab_cos - next2sin;
                        // A crossing replaces shp_buf[1], and the next two entries move down one
                        // slot; bsize is not reduced here. Example: ptg (0,0), ptg_next (10,0), ab
                        // (10,-10), dist 1 cross at (11,1), after which shp_buf[1..3] are (11,1),
                        // (11,0), (10,-1).
                        if ( __Global.GisGetLinesCrossing( line1, line2, ref lip ) ) {
                            ctx.shp_buf[1] = lip;
                            ctx.shp_buf[2] = ctx.shp_buf[3];
                            ctx.shp_buf[3] = ctx.shp_buf[4];
                        }
                    }
                    // Counts the slot just written in either branch, so the right offset of ptg is
                    // placed after it.
                    bsize++;
                }
            }
            else {
                // The part's last segment has no join: only the right offset of ptg_next is added,
                // so the ring is a rectangle.
                ctx.shp_buf[bsize].X = ctx.ptg_next.X + ctx.distsin;
                ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - ctx.distcos;
                bsize++;
            }

            ctx.shp_buf[bsize].X = ctx.ptg.X + ctx.distsin;
            ctx.shp_buf[bsize].Y = ctx.ptg.Y - ctx.distcos;

            // Start and end bookkeeping is the same as in the bevel variant; shp_buf[bsize] is the
            // right offset of ptg.
            if ( ctx.point_no == 0 ) {
                if ( ctx.part_no == 0 ) {
                    Array.Resize<DRAROVEL_Point>( ref ctx.first_offpoint, ctx.num_parts );
                    Array.Resize<DRAROVEL_Point>( ref ctx.last_offpoint, ctx.num_parts );
                }

                if ( ctx.line_on_left )
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[0];
                else
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[bsize];
            }

            if ( ctx.point_no == ctx.max_points_idx ) {
                if ( ctx.line_on_left )
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[1];
                else
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[2];
            }

            for ( i = 0; i <= bsize; i++ ) {
                ctx.polygon.AddPoint( ctx.shp_buf[i] );
            }

            ctx.polygon.IsFixed = true;
            return true;
        }

        /// <summary>
        /// Works like the prolonged variant, but the outer edges are extended by dist instead of
        /// 2*dist. When GisGetLinesCrossing finds no crossing, the corner is cut across. The
        /// extension length is rescaled from two GisLine2Point measurements against ptg_next, and
        /// the cut vertices are rebuilt with it. csin and ccos keep the current segment's bearing
        /// once sin_angle and cos_angle move on to the following segment.
        /// </summary>
        internal static bool MakeTrimmedSegment(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            int       i, bsize;
            double    fb_dx, fb_dy;
            DRAROVEL_Point     ab;         // next point to ptg
            double    csin, ccos, lab_sin, lab_cos;
            double    dsin, dcos, dist2sin, dist2cos;
            DRAROVEL_Line      line1 = default( DRAROVEL_Line ), line2 = default( DRAROVEL_Line );
            DRAROVEL_Point     lip = default( DRAROVEL_Point );
            double    d1, d2, l1, l2, k;
            double    dist;
            DRAROVEL_Point     d1p, d2p, d5p;

            fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;

            bool bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
            if (!bResult)
                return bResult;

            csin = ctx.sin_angle;
            ccos = ctx.cos_angle;
            lab_sin = ctx.dist * csin;
            lab_cos = ctx.dist * ccos;

            dist = ctx.dist;
            // dsin and dcos are dist times cos and sin, in that order. Together they are the X and
            // Y of a vector of length dist along the current segment.
            dsin = dist * ccos;
            dcos = dist * csin;

            ctx.shp_buf[0].X = ctx.ptg.X - lab_sin;
            ctx.shp_buf[0].Y = ctx.ptg.Y + lab_cos;
            ctx.shp_buf[1].X = ctx.ptg_next.X - lab_sin;
            ctx.shp_buf[1].Y = ctx.ptg_next.Y + lab_cos;
            // vertexes per one side
            bsize = 2;
            bool to_insert = false;

            // has next segment ?
            if ( ctx.point_no < ctx.ioshp.GetPartSize( ctx.part_no ) - 2 ) {
                ab = ctx.ioshp.GetPoint( ctx.part_no, ctx.point_no + 2 );

                // forward bearing on point, next to the next
                fb_dx = ab.X - ctx.ptg_next.X;
                fb_dy = ab.Y - ctx.ptg_next.Y;

                bResult = ComputeBearing( ref ctx, fb_dx, fb_dy );
                if (bResult) {
                    dist2sin = ctx.dist * ctx.sin_angle;
                    dist2cos = ctx.dist * ctx.cos_angle;
                    // d1 and d2 are the same kind of vector along the following segment. dist2sin
                    // and dist2cos are that segment's perpendicular offset parts.
                    d1 = dist * ctx.cos_angle;
                    d2 = dist * ctx.sin_angle;
                    if ( IsOnLeftSide( ref ctx, ab ) ) {
                        // abatement of obtuse angle
                        to_insert = true;

                        // Left turn. Three vertices are built: the following segment's right
                        // offset at ptg_next, that point pulled back by dist, and the current
                        // right offset of ptg_next pushed forward by dist. d1p, d2p and d5p keep
                        // copies of them.
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + dist2sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - dist2cos;
                        d1p = ctx.shp_buf[bsize];
                        bsize++;

                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + dist2sin - d1;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - dist2cos - d2;
                        d2p = ctx.shp_buf[bsize];
                        bsize++;

                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin + dsin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos + dcos;
                        d5p = ctx.shp_buf[bsize];

                        line1.A.X = ab.X + dist2sin;
                        line1.A.Y = ab.Y - dist2cos;
                        line1.B = ctx.shp_buf[3];

                        line2.A.X = ctx.ptg.X + lab_sin;
                        line2.A.Y = ctx.ptg.Y - lab_cos;
                        line2.B.X = ctx.ptg_next.X + lab_sin + dsin;
                        line2.B.Y = ctx.ptg_next.Y - lab_cos + dcos;

                        // A crossing becomes the single corner vertex, as in the prolonged
                        // variant, and bsize drops by one.
                        if ( __Global.GisGetLinesCrossing( line1, line2, ref lip ) ) {
                            ctx.shp_buf[3] = lip;
                            bsize--;
                        }
                        else {
                            // No crossing. d1p becomes the current right offset of ptg_next. l1 is
                            // then measured for the straight chord from shp_buf[2] to d1p, and l2
                            // for the chord shp_buf[3]..shp_buf[4] at extension dist.
                            d1p.X = ctx.ptg_next.X + lab_sin;
                            d1p.Y = ctx.ptg_next.Y - lab_cos;

                            l1 = __Global.GisLine2Point( ctx.shp_buf[2], d1p, ctx.ptg_next );
                            l2 = __Global.GisLine2Point( ctx.shp_buf[3], ctx.shp_buf[4], ctx.ptg_next );
                            k = l2 - l1;
                            // Interpolates linearly between the two chords for the extension whose
                            // measurement equals ctx.dist. Example: ctx.dist 1, l1 0.7 and l2 1.4
                            // give dist = (1 - 0.7) / 0.7 * 1 ≈ 0.43.
                            dist = ( (ctx.dist - l1) / (l2 - l1) ) * ctx.dist;
                            dsin = dist * ccos;
                            dcos = dist * csin;
                            d1 = dist * ctx.cos_angle;
                            d2 = dist * ctx.sin_angle;

                            // shp_buf[3] and shp_buf[4] are rebuilt with the rescaled dist and the
                            // segment direction vectors.
                            ctx.shp_buf[3].X = ctx.ptg_next.X + dist2sin - d1;
                            ctx.shp_buf[3].Y = ctx.ptg_next.Y - dist2cos - d2;
                            ctx.shp_buf[4].X = ctx.ptg_next.X + lab_sin + dsin;
                            ctx.shp_buf[4].Y = ctx.ptg_next.Y - lab_cos + dcos;
                            ctx.shp_buf[5].X = ctx.ptg.X + lab_sin;
                            ctx.shp_buf[5].Y = ctx.ptg.Y - lab_cos;
                            l2 = __Global.GisLine2Point( ctx.shp_buf[3], ctx.shp_buf[4], ctx.ptg_next );
                            l1 = __Global.GisLine2Point( ctx.shp_buf[5], ctx.shp_buf[4], ctx.ptg_next );
                        }
                    }
                    else {
                        // abatement of obtuse angle
                        to_insert = true;

                        // Right turn. The current left offset of ptg_next is pushed forward by
                        // dist. It is followed by the following segment's left offset pulled back
                        // by dist, that offset at ptg_next, and the current right offset at
                        // ptg_next.
                        ctx.shp_buf[1].X = ctx.shp_buf[1].X + dsin;
                        ctx.shp_buf[1].Y = ctx.shp_buf[1].Y + dcos;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X - dist2sin - d1;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y + dist2cos - d2;
                        bsize++;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X - dist2sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y + dist2cos;
                        bsize++;
                        ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin;
                        ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos;

                        line1.A = ctx.shp_buf[0];
                        line1.B = ctx.shp_buf[1];

                        line2.A.X = ab.X - dist2sin;
                        line2.A.Y = ab.Y + dist2cos;
                        line2.B.X = ctx.ptg_next.X - dist2sin - d1;
                        line2.B.Y = ctx.ptg_next.Y + dist2cos - d2;
                        // A crossing replaces shp_buf[1] and shifts the next two entries down one
                        // slot, as in the prolonged variant.
                        if ( __Global.GisGetLinesCrossing( line1, line2, ref lip ) ) {
                            ctx.shp_buf[1] = lip;
                            ctx.shp_buf[2] = ctx.shp_buf[3];
                            ctx.shp_buf[3] = ctx.shp_buf[4];
                        }
                        else {
                            // No crossing. l1 is measured for the straight chord from shp_buf[3]
                            // to the current left offset of ptg_next, and l2 for the extended
                            // chord shp_buf[1]..shp_buf[2]. dist is interpolated as in the
                            // left-turn branch, and shp_buf[1] and shp_buf[2] are rebuilt with it.
                            d1p.X = ctx.ptg_next.X - lab_sin;
                            d1p.Y = ctx.ptg_next.Y + lab_cos;

                            l1 = __Global.GisLine2Point( ctx.shp_buf[3], d1p, ctx.ptg_next );
                            l2 = __Global.GisLine2Point( ctx.shp_buf[1], ctx.shp_buf[2], ctx.ptg_next );
                            k = l2 - l1;
                            dist = ( (ctx.dist - l1) / (l2 - l1) ) * ctx.dist;
                            dsin = dist * ccos;
                            dcos = dist * csin;
                            d1 = dist * ctx.cos_angle;
                            d2 = dist * ctx.sin_angle;

                            ctx.shp_buf[1].X = ctx.ptg_next.X - lab_sin + dsin;
                            ctx.shp_buf[1].Y = ctx.ptg_next.Y + lab_cos + dcos;
                            ctx.shp_buf[2].X = ctx.ptg_next.X - dist2sin - d1;
                            ctx.shp_buf[2].Y = ctx.ptg_next.Y + dist2cos - d2;

                            ctx.shp_buf[4].X = ctx.ptg_next.X + lab_sin;
                            ctx.shp_buf[4].Y = ctx.ptg_next.Y - lab_cos;
                            l2 = __Global.GisLine2Point( ctx.shp_buf[1], ctx.shp_buf[2], ctx.ptg_next );

                        }
                    }
                    bsize++;
                }
            }
            else {
                // The part's last segment has no join and ends the rectangle plainly.
                ctx.shp_buf[bsize].X = ctx.ptg_next.X + lab_sin;
                ctx.shp_buf[bsize].Y = ctx.ptg_next.Y - lab_cos;
                bsize++;
            }

            ctx.shp_buf[bsize].X = ctx.ptg.X + lab_sin;
            ctx.shp_buf[bsize].Y = ctx.ptg.Y - lab_cos;

            if ( ctx.point_no == 0 ) {
                if ( ctx.part_no == 0 ) {
                    Array.Resize<DRAROVEL_Point>( ref ctx.first_offpoint, ctx.num_parts );
                    Array.Resize<DRAROVEL_Point>( ref ctx.last_offpoint, ctx.num_parts );
                }
                if ( ctx.line_on_left )
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[0];
                else
                    ctx.first_offpoint[ctx.part_no] = ctx.shp_buf[bsize];
            }

            if ( ctx.point_no == ctx.max_points_idx ) {
                if ( ctx.line_on_left )
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[1];
                else
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[2];
            }

            for ( i = 0; i <= bsize; i++ ) {
                ctx.polygon.AddPoint( ctx.shp_buf[i] );
            }

            ctx.polygon.IsFixed = true;
            return true;
        }

        // Take first point
        // Take second point
        // Take all points between first and second around
        // Compute distances etc.
        internal static bool MakeRoundSegment(
                                  ref DRAROVEL_Topology.OffsetLineState ctx
                                 )
        {
            // Builds a ring from the segment's rectangle plus a half circle of full_circle points
            // around ptg_next, so consecutive segments meet with a rounded corner. PrepareCircle
            // must have filled full_circle for this pipoints, and shp_buf must hold pipoints + 6
            // entries. Coincident points return false before anything is written.
            int       i;
            double    fb_dx, fb_dy;
            int       step_no, intf;
            double    frac;
            int       start_circle_no;
            int       end_circle_no;
            // parth is the number of table steps in a half turn; each step spans pi / parth.
            int       parth = ctx.pipoints;
            DRAROVEL_Point     ptg_circle, ptg1_circle;

            // forward bearing to next point 
            fb_dx = ctx.ptg_next.X - ctx.ptg.X;
            fb_dy = ctx.ptg_next.Y - ctx.ptg.Y;

            if ( fb_dx == 0 ) {
                if ( fb_dy > 0 )        // north
                    ctx.step_angle = Math.PI / 2;
                else if ( fb_dy < 0 )    // south
                    ctx.step_angle = 3 * Math.PI / 2;
                else                  // two same points 
                    return false;
            }
            else
                ctx.step_angle = Math.PI / 2 - RTL.__Global.ArcTan2( fb_dx, fb_dy );

            if ( ctx.step_angle < 0 )
                ctx.step_angle = ctx.step_angle + 2 * Math.PI;

            RTL.__Global.SinCos( ctx.step_angle, ref ctx.sin_angle,
                                          ref ctx.cos_angle
                                        );

            // frac is step_angle counted in table steps. Since full_circle[k] is the right offset
            // for angle k*pi/parth, index intf is the table point at, or just clockwise of, this
            // segment's right offset. Example: parth 4 and step_angle pi/6 give frac ≈ 0.67 and
            // intf 0.
            frac = ( ctx.step_angle * (parth / Math.PI) );
            intf = (int)( RTL.__Global.TruncS(frac) );
            // A whole frac puts the right offset exactly on a table point, so a half turn takes
            // parth steps. Otherwise one extra step is needed to reach or pass the left offset; in
            // the pi/6 example step_no is 5.
            if ( frac != intf )
                step_no = parth + 1;
            else
                step_no = parth;

            start_circle_no = intf;

            // Reduces both indices into 0..2*parth-1. Example: parth 4 and step_angle 7pi/4 give
            // frac 7 and step_no 4, so start is 7 and end is 11, reduced to 3.
            while ( start_circle_no >= 2 * parth )
                start_circle_no = start_circle_no - 2 * parth;
            end_circle_no = intf + step_no;
            while ( end_circle_no >= 2 * parth )
                end_circle_no = end_circle_no - 2 * parth;

            // These are the table points at the start and end indices, placed around ptg rather
            // than ptg_next.
            ptg_circle.X = ctx.full_circle[start_circle_no].X + ctx.ptg.X;
            ptg_circle.Y = ctx.full_circle[start_circle_no].Y + ctx.ptg.Y;
            ptg1_circle.X = ctx.full_circle[end_circle_no].X + ctx.ptg.X;
            ptg1_circle.Y = ctx.full_circle[end_circle_no].Y + ctx.ptg.Y;

            // shp_buf[1..step_no-1] receive the table points after intf, placed around ptg_next,
            // wrapping from 2*parth back to 0. For step_angle 0 and parth 4 these are
            // full_circle[1..3]: the arc from the right through the front to the left.
            intf = intf + 1;
            for ( i = 1; i <= step_no - 1; i++ ) {
                if ( intf >= 2 * parth )
                    intf = 0;
                ctx.shp_buf[i].X = ctx.full_circle[intf].X + ctx.ptg_next.X;
                ctx.shp_buf[i].Y = ctx.full_circle[intf].Y + ctx.ptg_next.Y;
                intf = intf + 1;
            }

            // Raw right and left offsets, as in MakeSegmentBuffer. shp_buf[step_no + 1] and
            // shp_buf[step_no + 4] read them before they are shifted to absolute positions below.
            ctx.shp_buf[0].X = ctx.dist * ctx.sin_angle;
            ctx.shp_buf[0].Y = -ctx.dist * ctx.cos_angle;

            ctx.shp_buf[step_no].X = -ctx.dist * ctx.sin_angle;
            ctx.shp_buf[step_no].Y = ctx.dist * ctx.cos_angle;

            ctx.shp_buf[step_no + 1].X = ctx.shp_buf[step_no].X + ctx.ptg.X;
            ctx.shp_buf[step_no + 1].Y = ctx.shp_buf[step_no].Y + ctx.ptg.Y;

            ctx.shp_buf[step_no+2] = ptg1_circle;
            ctx.shp_buf[step_no+3] = ptg_circle;

            ctx.shp_buf[step_no+2+2].X = ctx.shp_buf[0].X + ctx.ptg.X;
            ctx.shp_buf[step_no+2+2].Y = ctx.shp_buf[0].Y + ctx.ptg.Y;

            // shp_buf[0] is shifted by ptg and shp_buf[step_no] by ptg_next.
            ctx.shp_buf[0].X = ctx.shp_buf[0].X + ctx.ptg.X;
            ctx.shp_buf[0].Y = ctx.shp_buf[0].Y + ctx.ptg.Y;
            ctx.shp_buf[step_no].X = ctx.shp_buf[step_no].X + ctx.ptg_next.X;
            ctx.shp_buf[step_no].Y = ctx.shp_buf[step_no].Y + ctx.ptg_next.Y;

            // On a part's first segment, this records the offset of ptg on the side chosen by
            // line_on_left, computed directly from the current sin and cos.
            if ( ctx.point_no == 0 ) {
                if ( ctx.part_no == 0 ) {
                    Array.Resize<DRAROVEL_Point>( ref ctx.first_offpoint, ctx.num_parts );
                    Array.Resize<DRAROVEL_Point>( ref ctx.last_offpoint, ctx.num_parts );
                }
                ctx.first_offpoint[ctx.part_no] = ctx.ptg;

                if ( ctx.line_on_left ) {
                    // start point at the end
                    ctx.first_offpoint[ctx.part_no].X = ctx.first_offpoint[ctx.part_no].X - ctx.dist * ctx.sin_angle;
                    ctx.first_offpoint[ctx.part_no].Y = ctx.first_offpoint[ctx.part_no].Y + ctx.dist * ctx.cos_angle;
                }
                else {
                    // start point at the last
                    ctx.first_offpoint[ctx.part_no].X = ctx.first_offpoint[ctx.part_no].X + ctx.dist * ctx.sin_angle;
                    ctx.first_offpoint[ctx.part_no].Y = ctx.first_offpoint[ctx.part_no].Y - ctx.dist * ctx.cos_angle;
                }
            }

            // At this stage shp_buf[1] and shp_buf[2] hold the first two arc points around
            // ptg_next.
            if ( ctx.point_no == ctx.max_points_idx ) {
                if ( ctx.line_on_left )
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[1];
                else
                    ctx.last_offpoint[ctx.part_no] = ctx.shp_buf[2];
            }

            // Added in reverse order: right offset of ptg, the two table points around ptg, left
            // offset of ptg, left offset of ptg_next, the arc back around ptg_next, then
            // shp_buf[0].
            for ( i = step_no + 2 + 2; i >= 0; i-- )
                ctx.polygon.AddPoint( ctx.shp_buf[i] );

            ctx.polygon.IsFixed = true;
            return true;

        }

    }
}
