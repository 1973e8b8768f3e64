/*
 * Static helpers of the DirectX 9 renderer turn parts held in a shared Xw state into fill
 * triangles and edge lines. Polygon rings go into the DRAROVEL_Tessellation in state.dw.oPolyRoof,
 * with axes reordered for the plane dLS picks, and KL5 triangulates them and restores the original
 * axes. Strips, fans and loose triangles are read straight from state.pardata. Triangles go to
 * addToMPatchBufT with a texture subset when state.isgdbtex is set, or through sLb otherwise, and
 * yAz queues edge segments. pLX first sets each part's colours, alpha and texture, caching
 * textures in state.mtrlinfo and allocating subsets via pLO. iRingNum and wasReversed carry across
 * parts, so several rings can share one tessellation.
 */
using System;
using SharpDX.Direct3D9;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        /// <summary>
        /// Adds pardata[0..last] to the tessellation as ring number ring. It walks backwards when
        /// reversed is true and forwards otherwise, which flips the ring's winding; with last = 4
        /// and reversed true, the order is 4, 3, 2, 1, 0. Normals and texture coordinates pass
        /// through unchanged, and only the position is reordered by triMode. A triMode outside 0 to
        /// 2 adds no points.
        /// </summary>
        internal static void uAK(
           ref Xw state,
           int ring,
           int last,
           bool reversed
       )
        {
            int i;
            // ring
            if( reversed )
            {
                // clockwise
                for( i = last; i >= 0; i-- )
                {
                    // The first two coordinates handed over are the chosen plane's axes, with the
                    // first one negated, and the third is the remaining axis. For a point (2, 5,
                    // 7), xy gives (-2, 5, 7), xz gives (-2, 7, 5) and yz gives (-5, 7, 2). KL5
                    // undoes exactly this mapping, so the two switches have to change together.
                    switch( state.triMode )
                    {
                        case 0: // xy
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.X,
                                state.pardata[i].P.Y,
                                state.pardata[i].P.Z,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                        case 1: // xz
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.X,
                                state.pardata[i].P.Z,
                                state.pardata[i].P.Y,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                        case 2: // yz
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.Y,
                                state.pardata[i].P.Z,
                                state.pardata[i].P.X,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                    }
                }
            }
            else
            {
                // counterclockwise
                for( i = 0; i <= last; i++ )
                {
                    // Identical mapping to the reversed branch; only the visiting order differs,
                    // so a change to one case must be mirrored in both loops.
                    switch( state.triMode )
                    {
                        case 0: // xy
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.X,
                                state.pardata[i].P.Y,
                                state.pardata[i].P.Z,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                        case 1: // xz
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.X,
                                state.pardata[i].P.Z,
                                state.pardata[i].P.Y,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                        case 2: // yz
                            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).AddVertexTuv(
                                ring,
                                -state.pardata[i].P.Y,
                                state.pardata[i].P.Z,
                                state.pardata[i].P.X,
                                0,
                                state.pardata[i].N.X,
                                state.pardata[i].N.Y,
                                state.pardata[i].N.Z,
                                state.pardata[i].Tu,
                                state.pardata[i].Tv);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Queues one edge segment through addToWPLBuf. It builds fresh vertices from position,
        /// normal and colour only, so the inputs' texture coordinates are not carried over.
        /// </summary>
        internal static void yAz(
            ref Xw state,
            DRAROVEL_Renderer3DVertex v1,
            DRAROVEL_Renderer3DVertex v2
        )
        {
            DRAROVEL_Renderer3DVertex u = new DRAROVEL_Renderer3DVertex();
            u.P = v1.P;
            u.N = v1.N;
            u.Color = v1.Color;

            DRAROVEL_Renderer3DVertex v = new DRAROVEL_Renderer3DVertex();
            v.P = v2.P;
            v.N = v2.N;
            v.Color = v2.Color;

            state.dw.addToWPLBuf(
                u,
                v
            );
        }

        /// <summary>
        /// Sends one untextured triangle to addToMPatchBufC, rebuilding each corner from position,
        /// normal and colour only. Tu and Tv are not carried over, which is why textured triangles
        /// go to addToMPatchBufT directly instead of through here.
        /// </summary>
        internal static void sLb(
            ref Xw state,
            DRAROVEL_Renderer3DVertex v1,
            DRAROVEL_Renderer3DVertex v2,
            DRAROVEL_Renderer3DVertex v3
        )
        {
            DRAROVEL_Renderer3DVertex p = new DRAROVEL_Renderer3DVertex();
            p.P = v1.P;
            p.N = v1.N;
            p.Color = v1.Color;

            DRAROVEL_Renderer3DVertex q = new DRAROVEL_Renderer3DVertex();
            q.P = v2.P;
            q.N = v2.N;
            q.Color = v2.Color;

            DRAROVEL_Renderer3DVertex r = new DRAROVEL_Renderer3DVertex();
            r.P = v3.P;
            r.N = v3.N;
            r.Color = v3.Color;

            state.dw.addToMPatchBufC(
                p,
                q,
                r
            );
        }

        /// <summary>
        /// Triangulates the rings added to the tessellation since its last Reset and emits each
        /// resulting triangle with the fill colour state.ar_color. Normals and texture coordinates
        /// come back from GetTriangleTuv. reverse is the winding flag given to pAe when a triangle
        /// arrives without a normal; callers derive it from the sign of area or from wasReversed.
        /// </summary>
        internal static void KL5(
           ref Xw state,
           bool reverse
       )
        {
            DRAROVEL_Renderer3DVertex v1, v2, v3;

            v1 = new DRAROVEL_Renderer3DVertex();
            v2 = new DRAROVEL_Renderer3DVertex();
            v3 = new DRAROVEL_Renderer3DVertex();

            int i, iSize;
            DRAROVEL_SingleVector tmpv1, tmpv2, tmpv3;
            DRAROVEL_Tessellation polyroof;

            tmpv1 = new DRAROVEL_SingleVector();
            tmpv2 = new DRAROVEL_SingleVector();
            tmpv3 = new DRAROVEL_SingleVector();

            polyroof = state.dw.oPolyRoof as DRAROVEL_Tessellation;
            // Execute has to follow the last ring addition. When it produces no triangles, nothing
            // is emitted.
            polyroof.Execute();
            iSize = polyroof.TrianglesCount;
            if( iSize == 0 )
                return;

            for( i = 0; i <= iSize - 1; i++ )
            {
                // GetTriangle returns coordinates in the tessellation's axis order, so each case
                // writes them back into the axes uAK took them from. In xz the second value lands
                // in Z and the third in Y; in yz the first lands in Y and the third in X.
                switch( state.triMode )
                {
                    case 0: // xy
                        ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).GetTriangle(
                            i,
                            ref v1.P.X,
                            ref v1.P.Y,
                            ref v1.P.Z,
                            ref v2.P.X,
                            ref v2.P.Y,
                            ref v2.P.Z,
                            ref v3.P.X,
                            ref v3.P.Y,
                            ref v3.P.Z
                        );
                        break;
                    case 1: // xz
                        ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).GetTriangle(
                            i,
                            ref v1.P.X,
                            ref v1.P.Z,
                            ref v1.P.Y,
                            ref v2.P.X,
                            ref v2.P.Z,
                            ref v2.P.Y,
                            ref v3.P.X,
                            ref v3.P.Z,
                            ref v3.P.Y
                        );
                        break;
                    case 2: // yz
                        ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).GetTriangle(
                            i,
                            ref v1.P.Y,
                            ref v1.P.Z,
                            ref v1.P.X,
                            ref v2.P.Y,
                            ref v2.P.Z,
                            ref v2.P.X,
                            ref v3.P.Y,
                            ref v3.P.Z,
                            ref v3.P.X
                        );
                        break;
                }
                // Restores the sign uAK flipped on the first plane axis, which is X for xy and xz
                // and Y for yz. A point stored as (-5, 7, 2) under yz comes back as P = (2, 5, 7).
                if( state.triMode < 2 )
                {
                    v1.P.X = -v1.P.X;
                    v2.P.X = -v2.P.X;
                    v3.P.X = -v3.P.X;
                }
                else
                {
                    v1.P.Y = -v1.P.Y;
                    v2.P.Y = -v2.P.Y;
                    v3.P.Y = -v3.P.Y;
                }

                v1.Color = (uint)state.ar_color;
                v2.Color = (uint)state.ar_color;
                v3.Color = (uint)state.ar_color;
                ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).GetTriangleTuv(
                    i,
                    ref tmpv1,
                    ref tmpv2,
                    ref tmpv3,
                    ref v1.Tu,
                    ref v1.Tv,
                    ref v2.Tu,
                    ref v2.Tv,
                    ref v3.Tu,
                    ref v3.Tv
                );

                // Normals are taken per corner from the tessellation via tmpv1 to tmpv3, not
                // derived from the remapped positions.
                v1.N.X = tmpv1.X;
                v1.N.Y = tmpv1.Y;
                v1.N.Z = tmpv1.Z;
                v2.N.X = tmpv2.X;
                v2.N.Y = tmpv2.Y;
                v2.N.Z = tmpv2.Z;
                v3.N.X = tmpv3.X;
                v3.N.Y = tmpv3.Y;
                v3.N.Z = tmpv3.Z;

                // A zero X and Y on the first corner's normal counts as no normal, and pAe builds
                // one. bLightVector selects whether pAe receives reverse itself or its negation.
                if( ( v1.N.X == 0 ) && ( v1.N.Y == 0 ) )
                {
                    // calculate normal vector
                    if( state.dw.bLightVector )
                        pAe(
                            ref state,
                            ref v1,
                            ref v2,
                            ref v3,
                            reverse
                        );
                    else
                        pAe(
                            ref state,
                            ref v1,
                            ref v2,
                            ref v3,
                            ( !reverse )
                        );
                } // create normal

                // Textured parts need the per-vertex Tu and Tv and the subset that pLX obtained
                // from pLO, so they bypass sLb, which would drop the texture coordinates.
                if( state.isgdbtex )
                    state.dw.addToMPatchBufT(
                        v1,
                        v2,
                        v3,
                        state.dw.subsetTexMP
                    );
                else
                    sLb(
                        ref state,
                        v1,
                        v2,
                        v3
                    );
            } // t loop
        }

        /// <summary>
        /// Emits a triangle strip from pardata. count is the number of triangles, the strip holds
        /// count + 2 vertices, and triangle i uses vertices i, i + 1 and i + 2; with count = 3 that
        /// gives (0,1,2), (1,2,3) and (2,3,4). When vectorEdges is on, segments join consecutive
        /// vertex pairs.
        /// </summary>
        internal static void ELp(
            ref Xw state,
            int count
        )
        {
            int i;
            int iSize;
            int iEdges;
            DRAROVEL_Renderer3DVertex v1, v2, v3;

            if( count < 1 )
                return;

            // When state.isnormal is false, uAB is handed all count + 2 strip vertices before any
            // triangle is read.
            if( !state.isnormal )
                uAB(
                    ref state,
                    count + 2,
                    ref state.pardata
                );

            iSize = count - 1;
            for( i = 0; i <= iSize; i++ )
            {
                v1 = state.pardata[i];
                v2 = state.pardata[i + 1];
                v3 = state.pardata[i + 2];
                if( state.isgdbtex )
                    state.dw.addToMPatchBufT(
                        v1,
                        v2,
                        v3,
                        state.dw.subsetTexMP
                    );
                else
                    sLb(
                        ref state,
                        v1,
                        v2,
                        v3
                    );
            } // t loop

            // Gives one segment per vertex pair (0,1), (2,3) and so on. For count = 3 the five
            // vertices give TruncS(2.5) - 1 = 1, so segments (0,1) and (2,3) are drawn and vertex
            // 4 stays unpaired. count = 4 gives 2, which adds (4,5).
            iEdges = (int)( LorlaRel.RTL.__Global.TruncS( ( count + 2 ) / 2.0 ) - 1 );
            if( state.dw.vectorEdges )
            {
                for( i = 0; i <= iEdges; i++ )
                {
                    var j = i * 2;
                    v1 = state.pardata[j];
                    v2 = state.pardata[j + 1];
                    v1.Color = (uint)state.ou_color;
                    v2.Color = (uint)state.ou_color;
                    yAz(
                        ref state,
                        v1,
                        v2
                    );
                }
            }
        }

        /// <summary>
        /// Emits a triangle fan. pardata[0] is the hub and triangle i is (0, i + 1, i + 2), so
        /// count triangles use count + 2 vertices; count = 2 gives (0,1,2) and (0,2,3). Missing
        /// normals are built with triangleNormal rather than pAe, and each triangle can get its
        /// three sides in the outline colour.
        /// </summary>
        internal static void MLV(
            ref Xw state,
            int count
        )
        {
            if( count < 1 )
                return;

            int i;
            int j = 1;
            // v1 is loaded once and reused as the hub for every triangle, so anything written to
            // it in one pass carries into the next.
            DRAROVEL_Renderer3DVertex v1 = state.pardata[0];

            DRAROVEL_Renderer3DVertex v2, v3;
            int iSize = count - 1;
            for( i = 0; i <= iSize; i++ )
            {
                v2 = state.pardata[j];
                v3 = state.pardata[j + 1];
                // Each corner's normal comes from the same triangle, with the vertex order rotated
                // so that corner comes first.
                if( ( v1.N.X == 0 ) && ( v1.N.Y == 0 ) )
                {
                    // calculate normal vector
                    v1.N = state.dw.triangleNormal(
                        v1.P,
                        v2.P,
                        v3.P
                    );
                    v2.N = state.dw.triangleNormal(
                        v2.P,
                        v3.P,
                        v1.P
                    );
                    v3.N = state.dw.triangleNormal(
                        v3.P,
                        v1.P,
                        v2.P
                    );
                    // with reversed sign for lighting
                    if( !state.dw.bLightVector )
                    {
                        v1.N = hA0(
                            ref state,
                            ref v1.N
                        );
                        v2.N = hA0(
                            ref state,
                            ref v2.N
                        );
                        v3.N = hA0(
                            ref state,
                            ref v3.N
                        );
                    }
                } // create normal
                if( state.isgdbtex )
                    state.dw.addToMPatchBufT(
                        v1,
                        v2,
                        v3,
                        state.dw.subsetTexMP
                    );
                else
                    sLb(
                        ref state,
                        v1,
                        v2,
                        v3
                    );
                // j is the fan's moving index. After triangle (0, j, j + 1) it advances by one, so
                // the next triangle shares the edge from the hub to v3.
                j = j + 1;
                // With vectorEdges on, all three sides of each fan triangle are queued, so a spoke
                // shared by neighbouring triangles appears once for each of them.
                if( state.dw.vectorEdges )
                {
                    v1.Color = (uint)state.ou_color;
                    v2.Color = (uint)state.ou_color;
                    v3.Color = (uint)state.ou_color;
                    yAz(
                        ref state,
                        v1,
                        v2
                    );
                    yAz(
                        ref state,
                        v2,
                        v3
                    );
                    yAz(
                        ref state,
                        v3,
                        v1
                    );
                    // v2 and v3 are reloaded from pardata on the next pass, but v1 persists. Its
                    // colour is therefore put back to the hub's stored colour before the next fill
                    // triangle uses it.
                    v1.Color = state.pardata[0].Color;
                }
            } // t loop
        }

        /// <summary>
        /// Handles a ring that may be followed by inner rings. It starts a fresh tessellation with
        /// ring number 0, hands the ring to aAQ and calls rA8. If the next part is an InnerRing, it
        /// only records the winding in wasReversed and returns, leaving LLN to add the holes and
        /// triangulate. Otherwise it triangulates at once, with reverse set when area is negative.
        /// </summary>
        internal static void tLq(
            ref Xw state,
            int count
        )
        {
            state.iRingNum = 0;
            if( count < 3 )
                return;

            int j;
            // When WA3 returns true, the last of the count points is left out of the ring, so j is
            // the index of the last point used: count = 5 gives j = 3, otherwise 4.
            if( WA3(
                ref state,
                count
            ) )
                j = count - 2;
            else
                j = count - 1;
            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).Reset();
            // aAQ receives the first and last point index and the signed area chosen by dLS.
            aAQ(
                ref state,
                0,
                j,
                state.area
            );

            // rA8 gets the full count, including any point that WA3 excluded from the ring.
            rA8( ref state, count );
            // A following part must exist before its type is asked for, so GetPartType is not
            // called for an index at or beyond num_parts.
            if( ( state.part_no + 1 < state.num_parts ) && ( state._shp.GetPartType( state.part_no + 1 ) == DRAROVEL_PartType.InnerRing ) ) // first ring with hole
            {
                // wasReversed is the opposite of the flag KL5 would get below (area < 0). LLN and
                // JLc pass !wasReversed to KL5 and so reproduce the flag this ring would have had
                // on its own.
                if( state.area < 0 )
                    state.wasReversed = false;
                else
                    state.wasReversed = true;
                return;
            }
            KL5(
                ref state,
                ( state.area < 0 )
            );
        }

        /// <summary>
        /// Adds an inner ring under the next ring number to the tessellation begun by tLq, walking
        /// it in the direction stored in wasReversed. While more inner rings follow, it returns
        /// without triangulating; the last one runs KL5 over the whole set. rA8 is called for the
        /// ring on both paths.
        /// </summary>
        internal static void LLN(
            ref Xw state,
            int count
        )
        {
            int j;
            if( count < 3 )
                return;

            // Incremented only after the count check, so a ring with fewer than three points does
            // not use up a number; the first hole after tLq's ring is ring 1.
            state.iRingNum = state.iRingNum + 1;
            if( WA3(
                ref state,
                count
            ) )
                j = count - 2;
            else
                j = count - 1;

            if( ( state.part_no + 1 < state.num_parts ) && ( state._shp.GetPartType( state.part_no + 1 ) == DRAROVEL_PartType.InnerRing ) ) // other ring with hole
            {
                uAK(
                    ref state,
                    state.iRingNum,
                    j,
                    state.wasReversed
                );
                rA8( ref state, count );
                return;
            }
            uAK(
                ref state,
                state.iRingNum,
                j,
                state.wasReversed
            );
            // Triangulates the outer ring and every hole added since the Reset in tLq, all in one
            // pass.
            KL5(
                ref state,
                ( !state.wasReversed )
            );
            rA8( ref state, count );
        }

        /// <summary>
        /// Same sequence as tLq, except that it waits when the next part is a Ring rather than an
        /// InnerRing and leaves iRingNum untouched. In that case JLc adds the following ring as
        /// ring 1 and triangulates both together.
        /// </summary>
        internal static void OLT(
            ref Xw state,
            int count
        )
        {
            if( count < 3 )
                return;

            int j;
            if( WA3(
                ref state,
                count
            ) )
                j = count - 2;
            else
                j = count - 1;
            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).Reset();
            aAQ(
                ref state,
                0,
                j,
                state.area
            );

            rA8( ref state, count );
            if( ( state.part_no + 1 < state.num_parts ) && ( state._shp.GetPartType( state.part_no + 1 ) == DRAROVEL_PartType.Ring ) ) // first ring
            {
                if( state.area < 0 )
                    state.wasReversed = false;
                else
                    state.wasReversed = true;
                return;
            }
            KL5(
                ref state,
                ( state.area < 0 )
            );
        }

        /// <summary>
        /// Handles a ring that may continue the one before it. When the previous part is a
        /// FirstRing, this ring is added as ring 1 with the stored winding and both are
        /// triangulated together. Otherwise it is tessellated alone after a fresh Reset, like a
        /// single outer ring.
        /// </summary>
        internal static void JLc(
           ref Xw state,
           int count
       )
        {
            if( count < 3 )
                return;

            int j;
            if( WA3(
                ref state,
                count
            ) )
                j = count - 2;
            else
                j = count - 1;

            // The ring number is fixed at 1 here, unlike in LLN, which counts rings in iRingNum.
            if( ( state.part_no > 0 ) && ( state._shp.GetPartType( state.part_no - 1 ) == DRAROVEL_PartType.FirstRing ) ) // other than first ring
            {
                uAK(
                    ref state,
                    1,
                    j,
                    state.wasReversed
                );
                KL5(
                    ref state,
                    ( !state.wasReversed )
                );
                rA8( ref state, count );
                return;
            }
            ( state.dw.oPolyRoof as DRAROVEL_Tessellation ).Reset();
            // After the Reset above, this ring is tessellated on its own, with reverse chosen from
            // the sign of area as in tLq.
            aAQ(
                ref state,
                0,
                j,
                state.area
            );
            KL5(
                ref state,
                ( state.area < 0 )
            );
            rA8( ref state, count );
        }

        /// <summary>
        /// Emits independent triangles from consecutive triples of pardata. When vectorEdges is on,
        /// each triangle also gets three outline segments. Missing normals go through pAe with
        /// false when bLightVector is set and true otherwise.
        /// </summary>
        internal static void sL1(
           ref Xw state,
           int count
       )
        {
            int i, j, iSize;
            DRAROVEL_Renderer3DVertex v1, v2, v3;

            if( count < 3 )
                return;

            // Points beyond the last full triple are ignored: count = 7 gives TruncS(2.33) - 1 =
            // 1, so triangles (0,1,2) and (3,4,5) are drawn and point 6 is skipped.
            iSize = (int)( LorlaRel.RTL.__Global.TruncS( count / 3.0 ) - 1 );
            for( i = 0; i <= iSize; i++ )
            {
                j = i * 3;

                v1 = state.pardata[j];
                v2 = state.pardata[j + 1];
                v3 = state.pardata[j + 2];

                // Only the first corner's normal is tested. pAe receives all three corners by
                // reference.
                if( ( v1.N.X == 0 ) && ( v1.N.Y == 0 ) ) // new normal vector
                {
                    // calculate normal vector
                    if( state.dw.bLightVector )
                        pAe(
                            ref state,
                            ref v1,
                            ref v2,
                            ref v3,
                            false
                        );
                    else
                        pAe(
                            ref state,
                            ref v1,
                            ref v2,
                            ref v3,
                            true
                        );
                } // create normal

                if( state.isgdbtex ) // texture
                    state.dw.addToMPatchBufT(
                        v1,
                        v2,
                        v3,
                        state.dw.subsetTexMP
                    );
                else // no texture
                    sLb(
                        ref state,
                        v1,
                        v2,
                        v3
                    );

                // The outline colour is set only after the fill triangle has been queued.
                if( state.dw.vectorEdges ) // lines
                {
                    v1.Color = (uint)state.ou_color;
                    v2.Color = (uint)state.ou_color;
                    v3.Color = (uint)state.ou_color;
                    yAz(
                        ref state,
                        v1,
                        v2
                    );
                    yAz(
                        ref state,
                        v2,
                        v3
                    );
                    yAz(
                        ref state,
                        v3,
                        v1
                    );
                }
            }
        }

        /// <summary>
        /// Chooses the plane for tessellating polygon rings by comparing the projected areas arXY,
        /// arXZ and arYZ. The choice goes into triMode, and the signed area that the ring handlers
        /// use for winding goes into area. Strip, fan and triangle parts return at once and leave
        /// both fields as they were.
        /// </summary>
        internal static void dLS(
            ref Xw state
        )
        {
            if( ( state.ptype == DRAROVEL_PartType.TriangleStrip ) ||
                ( state.ptype == DRAROVEL_PartType.TriangleFan ) ||
                ( state.ptype == DRAROVEL_PartType.Triangle )
            )
                return;

            state.area = state.arXY;
            state.triMode = 0;
            // A plane wins only when its area is more than twice that of the current choice. With
            // arXY = 2, arXZ = -10 and arYZ = 3, 2 < 5 switches to xz with area = 10, and 10 < 1.5
            // fails, so triMode stays 1. With arXY = 2, arXZ = 3 and arYZ = 5, xz is skipped and 2
            // < 2.5 picks yz.
            if( LorlaRel.RTL.__Global.Abs( state.area ) < 0.5 * LorlaRel.RTL.__Global.Abs( state.arXZ ) )
            {
                // Only the xz area has its sign flipped when it is adopted, which changes the
                // reverse flag later derived from area < 0.
                state.area = -state.arXZ;
                state.triMode = 1;
            }
            if( LorlaRel.RTL.__Global.Abs( state.area ) < 0.5 * LorlaRel.RTL.__Global.Abs( state.arYZ ) )
            {
                state.area = state.arYZ;
                state.triMode = 2;
            }
        }

        /// <summary>
        /// Returns the subset index for the current texture state.dw.C6I within tile
        /// meshMPatchTilesCounterT of q69. When no entry matches, it creates one that records the
        /// current alpha state.a. mpatchSubsetCounter is the highest index in use for the tile,
        /// with -1 meaning the tile has no subsets yet.
        /// </summary>
        internal static int pLO(
            ref Xw state
        )
        {
            int j, k;

            // new mpatch subset
            if( state.dw.mpatchSubsetCounter == -1 )
            {
                // For the first subset of a tile, the outer array grows to reach this tile and its
                // inner array is created with one entry, so the returned index is 0.
                state.dw.mpatchSubsetCounter = state.dw.mpatchSubsetCounter + 1;
                k = state.dw.meshMPatchTilesCounterT + 1;
                Array.Resize(
                    ref state.dw.q69,
                    k
                );
                k = state.dw.mpatchSubsetCounter + 1;
                Array.Resize(
                    ref state.dw.q69[state.dw.meshMPatchTilesCounterT],
                    k
                );
                state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].Subset = state.dw.mpatchSubsetCounter;
                state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].TexDX = state.dw.C6I;
                state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].Transp = state.a;
                return state.dw.mpatchSubsetCounter;
            }

            // search for texture and allocate subset
            k = state.dw.mpatchSubsetCounter;
            for( j = 0; j <= k; j++ )
            {
                // The comparison goes through object, so it is by reference and only the same
                // texture instance matches.
                if( (object)state.dw.q69[state.dw.meshMPatchTilesCounterT][j].TexDX == (object)state.dw.C6I )
                    return j;
            }

            // new mpatch subset
            state.dw.mpatchSubsetCounter = state.dw.mpatchSubsetCounter + 1;
            // A new entry is appended at the incremented counter, and the inner array grows by
            // one, keeping earlier entries in place.
            k = state.dw.mpatchSubsetCounter + 1;
            Array.Resize(
                ref state.dw.q69[state.dw.meshMPatchTilesCounterT],
                k
            );
            state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].Subset = state.dw.mpatchSubsetCounter;
            state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].TexDX = state.dw.C6I;
            state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].Transp = state.a;
            return state.dw.mpatchSubsetCounter;
        }

        /// <summary>
        /// Sets up drawing state for multipatch part number part. It clears the texture and edge
        /// flags and resets alpha to 255. It then derives alpha, the fill colour ar_color, the edge
        /// colour ou_color and, for textured parts, a Direct3D texture in state.dw.C6I with its
        /// subset in state.dw.subsetTexMP. Textures are cached per material index in state.mtrlinfo
        /// and shared between materials whose KLR sums match.
        /// </summary>
        internal static void pLX(
            ref Xw state,
            int part
        )
        {
            jz e1;
            int mn;
            DRAROVEL_Bitmap mc;
            int i, j, k;
            jz tmpmtrl;
            object obj;

            tmpmtrl = new jz();
            e1 = tmpmtrl;

            // When a tile after the first has no subsets yet, the texture and alpha remembered
            // from the previous part are registered again, so that texture becomes subset 0 of the
            // new tile.
            if( ( state.dw.mpatchSubsetCounter == -1 )
                && state.dw.meshMPatchTilesCounterT > 0
            ) // first one
            {
                state.dw.C6I = state.lastTexDX;
                state.a = state.lasta;
                pLO( ref state );
            }

            state.istexture = false;
            state.ismaterial = false;
            state.isedge = false;
            state.isgdbtex = false;

            // The texture reference left from the previous part is passed to ReleaseInterface, and
            // C6I is cleared before this part's material is examined.
            if( state.dw.C6I != null )
            {
                obj = state.dw.C6I;
                LorlaRel.RTL.__Global.ReleaseInterface(
                    ref obj
                );
                state.dw.C6I = (global::SharpDX.Direct3D9.Texture)obj;
            }
            state.dw.C6I = null;
            state.a = 255;

            state.prtdsc = ( state._shp as DRAROVEL_ShapeMultiPatch ).PartDescriptors[part];
            mn = state.prtdsc.Material;
            // An out-of-range material index, or a layer that ignores shape parameters, ends here
            // with no texture and alpha 255. ar_color and ou_color stay as an earlier call set
            // them.
            if( ( mn < 0 ) || ( mn >= ( state._shp as DRAROVEL_ShapeMultiPatch ).Materials.NumMaterials ) )
                return;

            if( state._shp.Layer.IgnoreShapeParams == true )
                return;

            e1.material = ( state._shp as DRAROVEL_ShapeMultiPatch ).Materials[mn];

            // first texture
            if( ( state._shp as DRAROVEL_ShapeMultiPatch ).HasTextures
                && e1.material.HasTextureMap
                && ( ( state._shp as DRAROVEL_ShapeMultiPatch ).Textures.GetPartSize( part ) > 0 ) ) // texture
            {
                // An empty or null cache gets its first entry, holding the material index in qux
                // and the KLR sum in Iul. Its texture in puk is filled only after the texture is
                // created further down.
                if( ( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1 == -1 )
                {
                    Array.Resize(
                        ref state.mtrlinfo,
                        1
                    );
                    state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].qux = mn;
                    state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].Iul = KLR(
                        ref state,
                        ref e1
                    );
                }
                else
                {
                    // Looks up the cache by material index; on a hit, the cached texture becomes
                    // C6I and i stays below the length.
                    k = ( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1;
                    for( i = 0; i <= k; i++ )
                    {
                        if( state.mtrlinfo[i].qux == mn )
                        {
                            state.dw.C6I = state.mtrlinfo[i].puk;
                            break;
                        }
                    }

                    // i equal to the length means the loop found no match, so this material is new
                    // to the cache.
                    if( i > ( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1 )
                    // new texture
                    {
                        j = KLR(
                            ref state,
                            ref e1
                        );
                        // Length - 1 + 2 is the old length plus one, so exactly one entry is
                        // appended for this material.
                        k = ( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1 + 2;
                        Array.Resize(
                            ref state.mtrlinfo,
                            k
                        );
                        state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].qux = mn;
                        state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].Iul = j;

                        k = ( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1 - 1;
                        // An earlier entry with the same KLR sum lends its texture to the new
                        // entry, so materials whose leading bytes add up to the same value reuse
                        // one texture.
                        for( i = 0; i <= k; i++ )
                        {
                            if( state.mtrlinfo[i].Iul == j )
                            {
                                state.dw.C6I = state.mtrlinfo[i].puk;
                                state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].puk = state.dw.C6I;
                                break;
                            }
                        }
                    }
                }

                // The part is marked textured here; the mark is withdrawn at the end if no texture
                // could be obtained.
                state.td = ( state._shp as DRAROVEL_ShapeMultiPatch ).Textures.TextureDimension;
                state.isgdbtex = true;
            }

            // Transparency is a percentage mapped to 0..255 with truncation: 50 gives
            // TruncS(127.5) = 127.
            if( e1.material.HasTransparency )
                state.a = (uint)LorlaRel.RTL.__Global.TruncS( (uint)e1.material.Transparency / 100.0 * 255 );

            if( e1.material.Bpp == 4 )
                state.a = 256;

            // A layer transparency other than 100 overrides the material's value; for example, 40
            // gives TruncS(102.0) = 102.
            if( state.dw.currentVL.Transparency != 100 )
                state.a = (uint)LorlaRel.RTL.__Global.TruncS( state.dw.currentVL.Transparency / 100.0 * 255 );

            // The fill colour combines the final alpha with the material colour, or with white
            // when the material has none.
            if( e1.material.HasColor )
            {
                state.cl = e1.material.Color;
                state.r = state.cl.R;
                state.g = state.cl.G;
                state.b = state.cl.B;
                state.ar_color = (int)state.dw.color2ARGB(
                    state.a,
                    state.r,
                    state.g,
                    state.b
                );
            }
            else
                state.ar_color = (int)state.dw.color2ARGB(
                    state.a,
                    255,
                    255,
                    255
                );

            // ou_color changes only when the material has an edge colour; otherwise the value from
            // an earlier part remains.
            if( e1.material.HasEdgeColor )
            {
                state.isedge = true;
                state.cl = e1.material.EdgeColor;
                state.r = state.cl.R;
                state.g = state.cl.G;
                state.b = state.cl.B;
                state.ou_color = (int)state.dw.color2ARGB(
                    state.a,
                    state.r,
                    state.g,
                    state.b
                );
            }

            // Selection replaces both the fill and the edge colour with the selection colour and
            // alpha. The state.a set here is what pLO stores as the subset's Transp below, unless
            // NLP runs in between and overwrites it.
            if( state._shp.IsSelected )
            {
                state.a = (byte)LorlaRel.RTL.__Global.TruncS( state.dw.oGIS.SelectionTransparency / 100.0 * 255 );
                state.r = state.dw.oGIS.SelectionGisColor.R;
                state.g = state.dw.oGIS.SelectionGisColor.G;
                state.b = state.dw.oGIS.SelectionGisColor.B;
                state.ar_color = (int)state.dw.color2ARGB(
                    state.a,
                    state.r,
                    state.g,
                    state.b
                );
                state.ou_color = state.ar_color;
            }

            if( state.isgdbtex ) // texture
            {
                // C6I is still null when the cache held no texture for this material, so one is
                // built from the material data according to its compression type. JPEG and
                // JPEGPlus both use zqj, and ARGB uses sqM.
                if( state.dw.C6I == null )
                {
                    switch( e1.material.CompressionType )
                    {
                        case DRAROVEL_CompressionType.JPEG:
                            state.dw.C6I = __Global.zqj(
                                state.dw.e6J,
                                e1.material
                            );
                            break;
                        case DRAROVEL_CompressionType.JPEGPlus:
                            state.dw.C6I = __Global.zqj(
                                state.dw.e6J,
                                e1.material
                            );
                            break;
                        // Uncompressed data is converted pixel by pixel. The bitmap's pixels are
                        // locked into e1.pix in ABGR layout, NLP fills them from the material
                        // buffer, and Dq9 builds the texture from the unlocked bitmap, which is
                        // then freed.
                        case DRAROVEL_CompressionType.None: // WITH ALPHA
                            mc = new DRAROVEL_Bitmap(
                                e1.material.Width,
                                e1.material.Height
                            );
                            mc.LockPixels(
                                ref e1.pix,
                                true,
                                DRAROVEL_BitmapFormat.ABGR,
                                DRAROVEL_BitmapLinesOrder.Down
                            );
                            NLP(
                                ref state,
                                ref e1
                            );
                            mc.UnlockPixels();
                            state.dw.C6I = __Global.Dq9(
                                state.dw.e6J,
                                mc
                            );
                            obj = mc;
                            LorlaRel.RTL.__Global.FreeObject( ref obj );
                            mc = (DRAROVEL_Bitmap)obj;
                            break;
                        case DRAROVEL_CompressionType.ARGB:
                            state.dw.C6I = __Global.sqM(
                                state.dw.e6J,
                                e1.material
                            );
                            break;
                        // Any other compression yields no texture, which makes the part untextured
                        // below.
                        default:
                            state.dw.C6I = null;
                            break;
                    }
                    // The new texture is stored in the cache entry most recently appended.
                    if( state.dw.C6I != null )
                        state.mtrlinfo[( state.mtrlinfo == null ? 0 : state.mtrlinfo.Length ) - 1].puk = state.dw.C6I;
                } // texture

                // With a texture, pLO gives the subset the triangles are filed under. The texture
                // and alpha at the counter's index are remembered in lastTexDX and lasta for the
                // start of the next tile.
                if( state.dw.C6I != null )
                {
                    state.dw.subsetTexMP = pLO(
                        ref state
                    );
                    state.lastTexDX = state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].TexDX;
                    state.lasta = state.dw.q69[state.dw.meshMPatchTilesCounterT][state.dw.mpatchSubsetCounter].Transp;
                }
                else
                    state.isgdbtex = false;
            } // texture
        }

        /// <summary>
        /// Computes a content sum of a material's texture buffer by adding the first min(Size,
        /// 2000) entries; entries 1, 2, 3, 4 and 5 give 15. pLX compares these sums to let
        /// materials with matching data share one texture.
        /// </summary>
        internal static int KLR(
            ref Xw state,
            ref jz mtrl
        )
        {
            int i;
            int cs, cr;

            if( mtrl.material.Size > 2000 )
                cs = 2000;
            else
                cs = mtrl.material.Size;

            cr = 0;
            for( i = 0; i <= cs - 1; i++ )
                cr = cr + mtrl.material.Buffer[i];

            return cr;
        }

        /// <summary>
        /// Converts the material's raw pixel buffer into ARGB integers in mtrl.pix, row by row,
        /// with Bpp choosing the layout. Layouts of 1 and 2 bytes hold three 5-bit fields, 3 bytes
        /// are read as red, green and blue in order, and 4 bytes as alpha, red, green and blue. It
        /// uses state.a, r, g, b and cl as scratch, so afterwards they hold the last pixel's
        /// values.
        /// </summary>
        internal static void NLP(
            ref Xw state,
            ref jz mtrl
        )
        {
            int i, j;

            for( i = 0; i <= mtrl.material.Height - 1; i++ )
                for( j = 0; j <= mtrl.material.Width - 1; j++ )
                {
                    // Alpha defaults to opaque for each pixel; only the four-byte layout replaces
                    // it.
                    state.a = 255;
                    switch( mtrl.material.Bpp )
                    {
                        case 1: // index
                            // One byte per pixel, addressed by row * Width + column.
                            mtrl.j = i * mtrl.material.Width + j;
                            state.r = mtrl.material.Buffer[mtrl.j];
                            mtrl.cl8 = state.r;

                            // Each 5-bit field (0..31) is scaled to 0..255: 31 gives
                            // RoundS(254.99...) = 255 and 16 gives 132. The clamps keep the result
                            // inside byte range.
                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl8 >> 10 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.r = 0;
                            else if( mtrl.cl32 > 255 )
                                state.r = 255;
                            else
                                state.r = (byte)mtrl.cl32;

                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl8 >> 5 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.g = 0;
                            else if( mtrl.cl32 > 255 )
                                state.g = 255;
                            else
                                state.g = (byte)mtrl.cl32;

                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl8 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.b = 0;
                            else if( mtrl.cl32 > 255 )
                                state.b = 255;
                            else
                                state.b = (byte)mtrl.cl32;
                            break;
                        case 2: // BGR 565
                            // Two bytes per pixel, with the first as the high byte. Bytes 0x7C and
                            // 0x00 form 0x7C00, whose bits 10 to 14 are 31, giving red 255 with
                            // green and blue 0.
                            mtrl.j = 2 * ( i * mtrl.material.Width + j );
                            state.r = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.g = mtrl.material.Buffer[mtrl.j];
                            mtrl.cl16 = (ushort)( 256 * state.r + state.g );

                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl16 >> 10 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.r = 0;
                            else if( mtrl.cl32 > 255 )
                                state.r = 255;
                            else
                                state.r = (byte)mtrl.cl32;

                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl16 >> 5 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.g = 0;
                            else if( mtrl.cl32 > 255 )
                                state.g = 255;
                            else
                                state.g = (byte)mtrl.cl32;

                            mtrl.cl32 = (int)LorlaRel.RTL.__Global.RoundS( ( mtrl.cl16 & 31 ) * 8.225806 );
                            if( mtrl.cl32 < 0 )
                                state.b = 0;
                            else if( mtrl.cl32 > 255 )
                                state.b = 255;
                            else
                                state.b = (byte)mtrl.cl32;
                            break;
                        // Three bytes per pixel at offset 3 * (row * Width + column), read
                        // straight into red, green and blue.
                        case 3: // bgr
                            mtrl.j = 3 * ( i * mtrl.material.Width + j );
                            state.r = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.g = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.b = mtrl.material.Buffer[mtrl.j];
                            break;
                        // Four bytes per pixel; the first gives alpha and the rest red, green and
                        // blue.
                        case 4: // abgr
                            mtrl.j = 4 * ( i * mtrl.material.Width + j );
                            state.a = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.r = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.g = mtrl.material.Buffer[mtrl.j];
                            mtrl.j = mtrl.j + 1;
                            state.b = mtrl.material.Buffer[mtrl.j];
                            break;
                    }
                    // The pixel is packed with FromARGB and stored at the row-major index, so
                    // mtrl.pix needs at least Width * Height entries.
                    state.cl = DRAROVEL_Color.FromARGB(
                        (byte)state.a,
                        state.r,
                        state.g,
                        state.b
                    );
                    mtrl.pix[i * mtrl.material.Width + j] = (int)state.cl.ARGB;
                }
        }
    }
}
