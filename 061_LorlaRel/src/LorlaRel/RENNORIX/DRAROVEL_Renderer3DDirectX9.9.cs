/*
 * Static pick helpers test a pick ray against triangle meshes, line tiles, point tiles and a large
 * ground quad. Every helper works on one shared state struct passed by ref (pN9 here, PNn for C61
 * and b6S), lowering the best distance d0 and recording the buffer index i0, the vertex offset j0
 * and the hit point _ptg. A65 stamps the buffer type bt, and sLB resolves i0 and j0 to a layer
 * shape. sLz with R6b, and QLK with ALQ, save and restore a candidate hit, so the best hit can
 * survive one search or a whole sequence of them. Other helpers convert scene coordinates to map
 * coordinates and back (j6p, J6c, c6N), normalize and rotate vectors, and S6q re-aims the viewer's
 * camera at the picked point.
 */
using System;
using System.Management;
using System.Windows.Forms;

using SharpDX.Direct3D9;
using SharpDX;
using SharpDX.Mathematics.Interop;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// 3D Renderer with DirectX9 support.
    /// </summary>
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        #region Internal

            /// <summary>
            /// Tests triangle-list meshes: the first count entries of objects are read as
            /// independent triangles, three vertices per triangle, and each is passed to lL2 with
            /// its object index j and start offset jj. Returns true if lL2 accepted at least one
            /// triangle; the buffer argument is not read here.
            /// </summary>
            internal static bool fLU(
                ref pN9 pick ,
                int count ,
                DRAROVEL_Object[] objects  ,
                DRAROVEL_Renderer3DDemTriangleListBuffer buffer
                )
            {
                int j = 0 , jj = 0 ;    // for loop
                Internal.Direct3DMesh tri      ; // for type cast
                bool res = false      ;

                // A zero or negative count returns false before any object is touched.
                if( count <= 0    ) return res ;

                // Each entry of objects is cast to Direct3DMesh, so every entry in the first count slots
                // must be of that type or the cast throws.
                for( j = 0 ; j <= count - 1 ; ++j )
                {
                    // PuP gives the vertex count that bounds the inner loop, and it is stored in
                    // the shared state before the loop reads it.
                    pick.numvert = ( int )( ( Internal.Direct3DMesh )objects[ j ] ).PuP() ;
                    tri = ( Internal.Direct3DMesh )objects[ j ]                ;
                    jj = 0 ;
                    // The bound is checked only after a triangle is tested, so each mesh has its
                    // first triangle read even when numvert is below 3.
                    for( ; ; )
                    {
                        if(
                            lL2(
                                ref pick                      ,
                                ( RawVector3 )tri.Suy[ jj ].P ,
                                ( RawVector3 )tri.Suy[ jj + 1 ].P ,
                                ( RawVector3 )tri.Suy[ jj + 2 ].P ,
                                j ,
                                jj
                            )
                        )
                            res = true ;
                        // Advancing by 3 walks disjoint triangles; with numvert = 6, jj takes 0
                        // and 3, then reaches 6 and stops, so two triangles are tested.
                        jj += 3 ;
                        if( jj >= pick.numvert ) break ;
                    }
                }
                return res ;
            }

            /// <summary>
            /// Picks line tiles whose selection entry has BufferType 11 and the tile's index. Each
            /// tile buffer is read as vertex pairs (idx, idx+1), one segment per pair. Each
            /// endpoint and one sampled point from IL3 are tested against the ray. A candidate is
            /// kept only if its ray distance is at most d0 and it is also strictly closer to the
            /// eye than any point kept so far in this call.
            /// </summary>
            internal static bool iL0(
                ref pN9 pick                ,
                int count                   ,
                DRAROVEL_Renderer3DVectorTileInfo[] tiles
                )
            {
                int tileIdx = 0, cnt = 0, sel = 0 ;
                RawVector3 p1, p2, pm, zero;
                bool res = false ;
                zero = new RawVector3() ;
                pm = zero;

                // testlen is the eye-distance bound that iLm lowers; starting it at testval lets
                // the first candidate in this call pass. The reset happens even when count is
                // zero.
                pick.testlen = pick.testval ;
                if ( count > 0 )
                {
                    for ( tileIdx = 0 ; tileIdx <= count - 1 ; tileIdx++ )
                    {
                        // Every selection entry is scanned for each tile, so a tile matched by two
                        // entries is walked twice.
                        for ( sel = 0 ; sel <= pick.ee.bufSelInfoCounter - 1 ; sel++ )
                            if ( ( pick.ee.arBufSelInfo[ sel ].BufferType == 11 ) &&
                                 ( pick.ee.arBufSelInfo[ sel ].BufferIndex == tileIdx ) )
                            {
                                cnt = tiles[ tileIdx ].Count ;
                                int idx = 0 ;
                                for ( ; ; )
                                {
                                    // The pair index idx stays even; j0 records the first vertex
                                    // of the segment, whichever of the three points won.
                                    p1 = ( RawVector3 )tiles[ tileIdx ].Buffer[ idx ].P ;
                                    p2 = ( RawVector3 )tiles[ tileIdx ].Buffer[ idx + 1 ].P ;

                                    // qLD receives the ray from z6e to vPickRayEnd and this
                                    // endpoint, and writes its distance into pick.d.
                                    if ( qLD( ref pick, pick.ee.z6e, pick.vPickRayEnd, p1, ref pick.d ) )
                                    {
                                        // Because && short-circuits, iLm, and so the lowering of
                                        // testlen, runs only once the ray distance has already
                                        // passed the d0 test.
                                        if ( ( pick.d <= pick.d0 ) && ( iLm( ref pick, p1 ) ) )
                                        {
                                            pick.d0 = pick.d ;
                                            pick.j0 = idx ;
                                            pick.i0 = tileIdx ;
                                            pick._ptg.X = p1.X ;
                                            pick._ptg.Y = p1.Y ;
                                            pick._ptg.Z = p1.Z ;
                                            // M of the stored point carries the winning ray
                                            // distance.
                                            pick._ptg.M = pick.d0 ;
                                            res = true ;
                                        }
                                    }
                                    if ( qLD( ref pick, pick.ee.z6e, pick.vPickRayEnd, p2, ref pick.d ) )
                                    {
                                        if ( ( pick.d <= pick.d0 ) && ( iLm( ref pick, p2 ) ) )
                                        {
                                            pick.d0 = pick.d ;
                                            pick.j0 = idx ;
                                            pick.i0 = tileIdx ;
                                            pick._ptg.X = p2.X ;
                                            pick._ptg.Y = p2.Y ;
                                            pick._ptg.Z = p2.Z ;
                                            pick._ptg.M = pick.d0 ;
                                            res = true ;
                                        }
                                    }
                                    // IL3 writes its sample into pm, and pick.d is set by the qLD
                                    // call inside it.
                                    if ( IL3( ref pick, p1, p2, ref pm, ref pick.d ) )
                                    {
                                        if ( ( pick.d <= pick.d0 ) && ( iLm( ref pick, pm ) ) )
                                        {
                                            pick.d0 = pick.d ;
                                            pick.j0 = idx ;
                                            pick.i0 = tileIdx ;
                                            pick._ptg.X = pm.X ;
                                            pick._ptg.Y = pm.Y ;
                                            pick._ptg.Z = pm.Z ;
                                            pick._ptg.M = pick.d0 ;
                                            res = true ;
                                        }
                                    }
                                    // Steps by pairs; with cnt = 4, segments 0-1 and 2-3 are
                                    // tested, then idx reaches 4 and the loop stops.
                                    idx += 2 ;
                                    if ( idx >= cnt ) break ;
                                }
                            }
                    }
                }
                return res ;
            }

            /// <summary>
            /// Samples the segment pb to pa at equal steps of about pick.delta and returns true at
            /// the first sample qLD accepts, leaving that sample in pt. Sampling starts one step
            /// from pb and ends exactly at pa.
            /// </summary>
            internal static bool IL3(
                ref pN9 pick                ,
                RawVector3 pa               ,
                RawVector3 pb               ,
                ref RawVector3 pt           ,
                ref float dist
                )
            {
                double len, dx, dy, dz;
                int steps, step;
                bool res = false ;

                dx = pa.X - pb.X ;
                dy = pa.Y - pb.Y ;
                dz = pa.Z - pb.Z ;
                len = Math.Sqrt(
                        LorlaRel.RTL.__Global.Sqr( dx ) +
                        LorlaRel.RTL.__Global.Sqr( dy ) +
                        LorlaRel.RTL.__Global.Sqr( dz )
                      ) ;

                // A segment shorter than two deltas gets no samples and returns false.
                if ( len < 2 * pick.delta ) return res ;

                // With len = 10 and delta = 3, steps = 3, so the samples fall at one third, two
                // thirds and all of the way from pb to pa.
                steps = ( int )LorlaRel.RTL.__Global.TruncS( len / pick.delta ) ;

                for ( step = 1 ; step <= steps ; step++ )
                {
                    // Each coordinate is built in double from pb plus step/steps of the
                    // pa-minus-pb difference, then narrowed to float.
                    pt.X = ( float )( pb.X + ( double )step * dx / steps ) ;
                    pt.Y = ( float )( pb.Y + ( double )step * dy / steps ) ;
                    pt.Z = ( float )( pb.Z + ( double )step * dz / steps ) ;
                    if ( qLD( ref pick, pick.ee.z6e, pick.vPickRayEnd, pt, ref pick.d ) )
                    {
                        res = true ;
                        return res ;
                    }
                }
                return res ;
            }

            /// <summary>
            /// Returns true only if pt is strictly closer to the eye point z6e than testlen, and
            /// lowers testlen to that distance. As a result, points later accepted in one iL0 pass
            /// must keep getting closer.
            /// </summary>
            internal static bool iLm(
                ref pN9 pick                ,
                RawVector3 pt
                )
            {
                double len ;
                bool res = false ;

                len = Math.Sqrt(
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.X - pt.X ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Y - pt.Y ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Z - pt.Z )
                    ) ;
                // A tie with testlen is rejected, so of two equally distant points the earlier one
                // stays.
                if ( len < pick.testlen )
                {
                    pick.testlen = ( float )len ;
                    res = true ;
                }
                return res ;
            }

            /// <summary>
            /// Picks point tiles whose selection entry has BufferType 12 and the tile's index. Each
            /// buffered vertex is tested on its own, and there is no eye-distance check, so only
            /// the ray distance d0 decides.
            /// </summary>
            internal static bool KL8(
                ref pN9 pick                ,
                int count                   ,
                DRAROVEL_Renderer3DVectorTileInfo[] tiles
                )
            {
                int tileIdx = 0, idx = 0, cnt = 0, sel = 0;
                RawVector3 pt;
                bool res = false;

                if( count <= 0    ) return res ;

                for ( tileIdx = 0 ; tileIdx <= count - 1 ; tileIdx++ )
                {
                    for ( sel = 0 ; sel <= pick.ee.bufSelInfoCounter - 1 ; sel++ )
                        if ( ( pick.ee.arBufSelInfo[ sel ].BufferType == 12 ) &&
                             ( pick.ee.arBufSelInfo[ sel ].BufferIndex == tileIdx ) )
                        {
                            cnt = tiles[ tileIdx ].Count ;
                            idx = 0 ;
                            // The step is one vertex; with cnt = 3, idx takes 0, 1 and 2. A tile
                            // with Count 0 still has vertex 0 read, because the bound is checked
                            // after the test.
                            for ( ; ; )
                            {
                                pt = ( RawVector3 )tiles[ tileIdx ].Buffer[ idx ].P ;
                                if (
                                    qLD( ref pick, pick.ee.z6e, pick.vPickRayEnd, pt, ref pick.d ) &&
                                    ( pick.d <= pick.d0 )
                                   )
                                {
                                    pick.d0 = pick.d ;
                                    pick.j0 = idx ;
                                    pick.i0 = tileIdx ;
                                    pick._ptg.X = pt.X ;
                                    pick._ptg.Y = pt.Y ;
                                    pick._ptg.Z = pt.Z ;
                                    pick._ptg.M = pick.d0 ;
                                    res = true ;
                                }
                                idx++ ;
                                if ( idx >= cnt ) break ;
                            }
                        }
                }
                return res ;
            }

            /// <summary>
            /// Maps the current hit (buffer type bt, buffer index i0, vertex offset j0) to the
            /// layer and shape that own it, via the selection entry's ShpInfo offsets. Returns true
            /// when a matching entry is found, even if its layer is not a DRAROVEL_LayerVector, in
            /// which case only layer is set.
            /// </summary>
            internal static bool sLB( ref pN9 pick )
            {
                int sel = 0, idx = 0, last = 0, prev = 0;
                bool res = false ;
                // bt of 0 marks that no hit has been typed yet, so nothing is resolved.
                if ( pick.bt == 0 ) return res ;
                // An i0 above the entry count is reset to 0 before matching.
                if ( pick.i0 > pick.ee.bufSelInfoCounter ) pick.i0 = 0 ;
                // shpid is cleared first, so it stays 0 when no vector shape is found; _shp is not
                // cleared here.
                pick.shpid = 0 ;
                for ( sel = 0; sel <= pick.ee.bufSelInfoCounter - 1; sel++ )
                {
                    if ( ( pick.ee.arBufSelInfo[ sel ].BufferType == pick.bt ) &&
                         ( pick.ee.arBufSelInfo[ sel ].BufferIndex == pick.i0 ) )
                    {
                        last = pick.ee.arBufSelInfo[ sel ].ShpInfo.Count - 1 ;
                        // With a single ShpInfo entry, that shape is taken no matter where j0
                        // falls.
                        if ( last == 0 )
                        {
                            pick.layer = pick.ee.arBufSelInfo[ sel ].Layer ;
                            if ( pick.layer is DRAROVEL_LayerVector )
                            {
                                pick.shpid = ( int )pick.ee.arBufSelInfo[ sel ].ShpInfo[ last ].Uid ;
                                pick._shp = ( ( DRAROVEL_LayerVector )pick.layer ).GetShape(
                                            ( long )pick.shpid
                                          ) ;
                            }
                            res = true ;
                            if ( pick._shp != null )
                                pick._part = pick.ee.arBufSelInfo[ sel ].ShpInfo[ last ].Part ;
                            return res ;
                        }
                        // Finds the first shape whose Offset is at least j0. With ascending
                        // offsets [0, 10, 25] and j0 = 12, idx 2 matches with 25 > 12, so the
                        // previous shape, at offset 10, is taken; j0 = 10 matches idx 1 exactly
                        // and takes it.
                        for ( idx = 0; idx <= last; idx++ )
                        {
                            if ( pick.ee.arBufSelInfo[ sel ].ShpInfo[ idx ].Offset >= pick.j0 )
                            {
                                pick.layer = pick.ee.arBufSelInfo[ sel ].Layer ;
                                if ( pick.layer is DRAROVEL_LayerVector )
                                {
                                    if ( pick.ee.arBufSelInfo[ sel ].ShpInfo[ idx ].Offset > pick.j0 )
                                    {
                                        // If even the first offset lies beyond j0, shape 0 is
                                        // taken, since no earlier shape exists.
                                        if ( idx == 0 ) prev = 0 ;
                                        else
                                            prev = idx - 1 ;
                                        pick.shpid = ( int )pick.ee.arBufSelInfo[ sel ].ShpInfo[ prev ].Uid ;
                                        pick._shp = ( ( DRAROVEL_LayerVector )pick.layer ).GetShape( ( long )pick.shpid ) ;
                                        if ( pick._shp != null )
                                            pick._part = pick.ee.arBufSelInfo[ sel ].ShpInfo[ prev ].Part ;
                                    }
                                    else
                                    {
                                        pick.shpid = ( int )pick.ee.arBufSelInfo[ sel ].ShpInfo[ idx ].Uid ;
                                        pick._shp = ( ( DRAROVEL_LayerVector )pick.layer ).GetShape( ( long )pick.shpid ) ;
                                        if ( pick._shp != null )
                                            pick._part = pick.ee.arBufSelInfo[ sel ].ShpInfo[ idx ].Part ;
                                    }
                                }
                                res = true ;
                                return res ;
                            }
                        }
                        // This point is reached only when every Offset is below j0, including the
                        // last, so the test holds and the last shape is taken; with offsets [0,
                        // 10, 25], j0 = 30 lands here.
                        if ( pick.j0 >= pick.ee.arBufSelInfo[ sel ].ShpInfo[ last ].Offset )
                        {
                            pick.layer = pick.ee.arBufSelInfo[ sel ].Layer ;
                            if ( pick.layer is DRAROVEL_LayerVector )
                            {
                                pick.shpid = ( int )pick.ee.arBufSelInfo[ sel ].ShpInfo[ last ].Uid ;
                                pick._shp = ( ( DRAROVEL_LayerVector )pick.layer ).GetShape( ( long )pick.shpid ) ;
                                if ( pick._shp != null )
                                    pick._part = pick.ee.arBufSelInfo[ sel ].ShpInfo[ last ].Part ;
                            }
                            res = true ;
                            return res ;
                        }
                    }
                }
                return res ;
            }

            /// <summary>
            /// Falls back to a ground hit. When no layer filter is set and no buffer hit has been
            /// typed, it tests two triangles that together cover a square around the origin at the
            /// base-plane height. oLF receives -1 for both indices, so no buffer or vertex index is
            /// passed.
            /// </summary>
            internal static bool oLi( ref pN9 pick )
            {
                RawVector3 v1, v2, v3;
                float level ;
                double size ;
                float margin ;
                bool res = false;

                margin = 1000f ;
                if ( pick._layer != null )
                    return res ;
                if ( pick.bt > 0 )
                    return res ;

                // The half-width is ten times the normalized X extent, and margin adds 1000 more;
                // an extent width of 2 puts the corners at ±1020.
                size = ( pick.ee.normExt.XMax - pick.ee.normExt.XMin ) * 10 ;
                // The base-plane level is shifted by zLevelMin, scaled by zScaleFactor and divided
                // by zUnit, the same Z scaling used elsewhere in this class.
                level = ( float )( pick.ee.zScaleFactor * ( pick.ee.basePlane.Level - pick.ee.zLevelMin ) / pick.ee.zUnit ) ;
                v1 = __Global.wq4( ( float )( -size - margin ), ( float )( -size - margin ), level ) ;
                v2 = __Global.wq4( ( float )( size + margin ), ( float )( -size - margin ), level ) ;
                v3 = __Global.wq4( ( float )( -size - margin ), ( float )( size + margin ), level ) ;
                // The first triangle covers the corner at minus X, minus Y; if it is hit, the
                // second triangle is skipped.
                if ( oLF( ref pick, v1, v2, v3, -1, -1 ) )
                {
                    res = true ;
                    return res ;
                }
                // The second triangle shares the diagonal from (+,−) to (−,+) with the first and
                // adds the (+,+) corner.
                v1 = __Global.wq4( ( float )( size + margin ), ( float )( -size - margin ), level ) ;
                v2 = __Global.wq4( ( float )( -size - margin ), ( float )( size + margin ), level ) ;
                v3 = __Global.wq4( ( float )( size + margin ), ( float )( size + margin ), level ) ;
                if ( oLF( ref pick, v1, v2, v3, -1, -1 ) )
                    res = true ;
                return res ;
            }

            /// <summary>
            /// Like oLi, but with no early return on _layer or bt, a half-width equal to the
            /// normalized X extent, and a height taken from rangeExtent.ZMin without zScaleFactor.
            /// </summary>
            internal static bool qLe( ref pN9 pick )
            {
                RawVector3 v1, v2, v3;
                float level ;
                double size ;
                float margin ;
                bool res = false;

                margin = 1000f ;
                size = ( pick.ee.normExt.XMax - pick.ee.normExt.XMin ) ;
                level = ( float )( ( pick.ee.rangeExtent.ZMin - pick.ee.zLevelMin ) / pick.ee.zUnit ) ;
                v1 = __Global.wq4(
                        ( float )( -size - margin ),
                        ( float )( -size - margin ), level
                    );
                v2 = __Global.wq4(
                        ( float )( size + margin ),
                        ( float )( -size - margin ), level
                    );
                v3 = __Global.wq4(
                        ( float )( -size - margin ),
                        ( float )( size + margin ), level
                    );
                if ( oLF( ref pick, v1, v2, v3, -1, -1 ) )
                {
                    res = true ;
                    return res ;
                }
                v1 = __Global.wq4(
                        ( float )( size + margin ),
                        ( float )( -size - margin ), level
                    );
                v2 = __Global.wq4(
                        ( float )( -size - margin ),
                        ( float )( size + margin ), level
                    );
                v3 = __Global.wq4(
                        ( float )( size + margin ),
                        ( float )( size + margin ), level
                    );
                if ( oLF( ref pick, v1, v2, v3, -1, -1 ) )
                    res = true ;
                return res ;
            }

            /// <summary>
            /// Keeps whichever hit is closer to the eye z6e: the saved last* hit or the current
            /// one. If the saved point is strictly closer, it replaces the current fields; a tie
            /// keeps the current hit.
            /// </summary>
            internal static void ALQ( ref pN9 pick )
            {
                // A saved point at exactly the origin counts as no saved hit, so the current hit
                // is kept.
                if ( ( pick.lastptg.X == 0 && pick.lastptg.Y == 0 && pick.lastptg.Z == 0 ) )
                    return ;
                double lastDist = Math.Sqrt(
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.X - pick.lastptg.X ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Y - pick.lastptg.Y ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Z - pick.lastptg.Z )
                    );
                double curDist = Math.Sqrt(
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.X - pick._ptg.X ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Y - pick._ptg.Y ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Z - pick._ptg.Z )
                    );
                if ( lastDist < curDist )
                {
                    pick.i0 = pick.lasti0 ;
                    pick.j0 = pick.lastj0 ;
                    pick.d0 = pick.lastd0 ;
                    pick.bt = pick.lastbt ;
                    pick._ptg = pick.lastptg ;
                }
            }

            /// <summary>
            /// Saves the current hit into the last* fields, which ALQ later compares against; an
            /// untyped hit (bt of 0) leaves the earlier saved hit in place.
            /// </summary>
            internal static void QLK( ref pN9 pick )
            {
                if ( pick.bt == 0 )
                    return ;
                pick.lasti0 = pick.i0 ;
                pick.lastj0 = pick.j0 ;
                pick.lastd0 = pick.d0 ;
                pick.lastbt = pick.bt ;
                pick.lastptg = pick._ptg ;
            }

            /// <summary>
            /// Snapshots the best hit so far into the p* fields, so A65 or R6b can roll back to it
            /// after a search that finds only a filtered-out layer.
            /// </summary>
            internal static void sLz( ref pN9 pick )
            {
                pick.pi0 = pick.i0 ;
                pick.pj0 = pick.j0 ;
                pick.pd0 = pick.d0 ;
                pick.pbt = pick.bt ;
            }

            /// <summary>
            /// Restores the snapshot taken by sLz.
            /// </summary>
            internal static void R6b( ref pN9 pick )
            {
                pick.i0 = pick.pi0 ;
                pick.j0 = pick.pj0 ;
                pick.d0 = pick.pd0 ;
                pick.bt = pick.pbt ;
            }

            /// <summary>
            /// Stamps bufferType on the current hit. When a layer filter _layer is set, the hit is
            /// resolved with sLB; a hit on another layer is rolled back to the sLz snapshot, so sLz
            /// must run before the search that produced this hit. pd records the accepted distance.
            /// </summary>
            internal static void A65(
                ref pN9 pick ,
                int bufferType
                )
            {
                if ( pick._layer == null )
                {
                    pick.bt = bufferType ;
                    pick.pd = pick.d0 ;
                    return ;
                }

                pick.bt = bufferType ;
                // If sLB finds no matching entry, neither branch runs: pd is left alone and bt
                // keeps bufferType.
                if ( sLB( ref pick ) )
                {
                    if ( pick.layer == pick._layer )
                    {
                        pick.pd = pick.d0 ;
                        return ;
                    }
                    else
                    {
                        pick.i0 = pick.pi0 ;
                        pick.j0 = pick.pj0 ;
                        pick.d0 = pick.pd0 ;
                        pick.bt = pick.pbt ;
                    }
                }
            }

            /// <summary>
            /// Converts a scene point to map coordinates. Scene X in the range -baseSize to
            /// baseSize maps linearly onto gridsExt X; with baseSize 100 and a grid X range of 0 to
            /// 1000, scale is 5, and x = -100, 0 and 100 give 0, 500 and 1000.
            /// </summary>
            internal static DRAROVEL_Point3D j6p(
                ref pN9 pick ,
                DRAROVEL_Point3D pt
                )
            {
                DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
                double halfY ;

                double scale = ( pick.ee.gridsExt.XMax - pick.ee.gridsExt.XMin ) / ( 2 * pick.ee.baseSize ) ;

                res.X = pick.ee.baseSize + pt.X ;
                res.X = pick.ee.gridsExt.XMin + res.X * scale ;
                // When roughExtent has height, Y maps linearly and inverted, so rough YMin becomes
                // vect YMax. Otherwise Y is spread over gridsExt using half-height baseSize ×
                // grdRatio.
                if ( pick.ee.roughExtent.YMax - pick.ee.roughExtent.YMin != 0 )
                {
                    res.Y = pick.ee.vectExtent.YMax - ( pick.ee.vectExtent.YMax - pick.ee.vectExtent.YMin ) * ( pt.Y - pick.ee.roughExtent.YMin )
                                / ( pick.ee.roughExtent.YMax - pick.ee.roughExtent.YMin ) ;
                }
                else
                {
                    halfY = pick.ee.baseSize * pick.ee.grdRatio ;
                    res.Y = halfY + pt.Y ;
                    res.Y = pick.ee.gridsExt.YMin + res.Y * ( pick.ee.gridsExt.YMax - pick.ee.gridsExt.YMin ) / ( 2 * halfY ) ;
                }
                // Z undoes the Z scaling and restores zLevel. When a DEM is loaded, the first
                // DEM's Nz also divides the result.
                if ( pick.ee.curDemSize > 0 )
                    res.Z = pt.Z * pick.ee.zUnit / ( pick.ee.zScaleFactor * pick.ee.curDem[ 0 ].Nz ) + pick.ee.zLevel ;
                else
                    res.Z = pt.Z * pick.ee.zUnit / pick.ee.zScaleFactor + pick.ee.zLevel ;

                // The measure M is scaled like X, and it is further multiplied by gisCSzUnit when
                // checkCSWGS() holds.
                res.M = pt.M * scale ;
                if ( pick.ee.checkCSWGS() ) res.M = res.M * pick.ee.gisCSzUnit ;

                return res ;
            }

            /// <summary>
            /// Returns the X and Y at which the line through the viewport centre, unprojected at
            /// depth 0 and at depth 1, meets the plane that nql builds from the origin and the unit
            /// Z vector.
            /// </summary>
            internal static DRAROVEL_Point M6V( ref pN9 pick )
            {
                RawVector3 scrNear = new RawVector3(), scrFar, dir, rayStart, rayEnd, hit, planePt, planeNrm;
                global::SharpDX.Viewport vp ;

                LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport( pick.ee.e6J , out vp ) ;
                scrNear.X = ( float )( vp.Width / 2.0 )   ;
                scrFar.X = scrNear.X ;
                scrNear.Y = ( float )( vp.Height / 2.0 )  ;
                scrFar.Y = scrNear.Y ;
                scrNear.Z = 0                          ;
                scrFar.Z = 1                           ;
                __Global.xqx(
                    out rayStart            ,
                    scrNear                 ,
                    vp                      ,
                    pick.ee.W6F             ,
                    pick.ee.h62             ,
                    pick.ee.x6D
                ) ;
                __Global.xqx(
                    out dir                 ,
                    scrFar                  ,
                    vp                      ,
                    pick.ee.W6F             ,
                    pick.ee.h62             ,
                    pick.ee.x6D
                ) ;
                // After these subtractions dir is the far point minus the near point, so rayEnd
                // comes back to the far point itself.
                dir.X -= rayStart.X ;
                dir.Y -= rayStart.Y ;
                dir.Z -= rayStart.Z ;
                rayEnd.X = rayStart.X + dir.X ;
                rayEnd.Y = rayStart.Y + dir.Y ;
                rayEnd.Z = rayStart.Z + dir.Z ;
                planePt.X = 0 ;
                planePt.Y = 0 ;
                planePt.Z = 0 ;
                planeNrm.X = 0 ;
                planeNrm.Y = 0 ;
                planeNrm.Z = 1 ;
                global::SharpDX.Plane plane ;
                __Global.nql(
                    out plane ,
                    planePt ,
                    planeNrm
                ) ;
                __Global.bqk( out hit , plane , rayStart , rayEnd ) ;
                DRAROVEL_Point res = new DRAROVEL_Point() ;
                res.X = hit.X ;
                res.Y = hit.Y ;
                return res ;
            }

            /// <summary>
            /// Recentres the viewer on the picked point _ptg. It rotates the eye position by the
            /// current spin angles, writes the eye vectors, the radius and a zero-mode reference
            /// point, then repaints.
            /// </summary>
            internal static void S6q( ref pN9 pick )
            {
                // Pending spin cspinX is folded into spinX before any test of spinX == 90, so
                // those tests see the combined angle.
                pick.ee.spinX = pick.ee.spinX + pick.ee.cspinX ;
                pick.ee.cspinX = 0 ;
                double rx, ry, rz, dx, dy, zOff, dist;
                DRAROVEL_Point3D newPos, pos = new DRAROVEL_Point3D(), center, rel;
                DRAROVEL_Point midPt, nextPt ;
                int oddW;

                // For an odd width, such as 801, 400.5 differs from its truncation 400, so oddW
                // becomes 1; the same holds for height.
                if ( pick.ee.windowWidth / 2.0 != LorlaRel.RTL.__Global.TruncS( pick.ee.windowWidth / 2.0 ) )
                    oddW = 1 ;
                else
                    oddW = 0 ;
                int oddH;
                if ( pick.ee.windowHeight / 2.0 != LorlaRel.RTL.__Global.TruncS( pick.ee.windowHeight / 2.0 ) )
                    oddH = 1 ;
                else
                    oddH = 0 ;

                // Two adjacent centre pixels are projected, and half their difference is added, so
                // midPt sits at the true window centre even for odd sizes.
                nextPt = pick.ee.screenTo3D(
                            LorlaRel.RTL.__Global.Point(
                                ( int )( LorlaRel.RTL.__Global.TruncS( pick.ee.windowWidth / 2.0 ) + oddW ) ,
                                ( int )( LorlaRel.RTL.__Global.TruncS( pick.ee.windowHeight / 2.0 ) + oddH )
                            )
                         ) ;
                midPt = pick.ee.screenTo3D(
                            LorlaRel.RTL.__Global.Point(
                                ( int )LorlaRel.RTL.__Global.TruncS( pick.ee.windowWidth / 2.0 ) ,
                                ( int )LorlaRel.RTL.__Global.TruncS( pick.ee.windowHeight / 2.0 )
                            )
                        ) ;
                dx = ( nextPt.X - midPt.X ) / 2 ;
                dy = ( nextPt.Y - midPt.Y ) / 2 ;
                zOff = pick.ee.zScaleFactor * pick.ee.zLevel / pick.ee.zUnit ;
                midPt.X = midPt.X + dx ;
                midPt.Y = midPt.Y + dy ;
                // Away from a spin of exactly 90, the projected centre is replaced by the ray hit
                // from M6V.
                if ( pick.ee.spinX != 90 ) midPt = M6V( ref pick ) ;
                rel = pick._ptg ;
                rel.X = ( pick._ptg.X - midPt.X ) ;
                rel.Y = ( pick._ptg.Y - midPt.Y ) ;
                rel.Z = ( pick._ptg.Z ) ;
                pick.ee.eyeX = ( float )( pick._ptg.X ) ;
                pick.ee.eyeY = ( float )( -pick._ptg.Y ) ;
                pos.X = -rel.X ;
                pos.Y = -rel.Y ;
                // At a spin of exactly 90, zEyeTo is added to the eye height.
                if ( pick.ee.spinX != 90 )
                    pos.Z = -rel.Z ;
                else
                    pos.Z = -rel.Z + pick.ee.zEyeTo ;
                center = rel ;
                center.Z = 0 ;
                rx = LorlaRel.RTL.__Global.DegToRad( pick.ee.spinX ) ;
                ry = LorlaRel.RTL.__Global.DegToRad( pick.ee.spinY ) ;
                rz = LorlaRel.RTL.__Global.DegToRad( pick.ee.spinZ ) ;
                // pos, the negated offset of _ptg from the centre, is rotated by the spin angles
                // converted to radians about center, the same offset flattened to Z = 0.
                newPos = pick.ee.getNewPntPosition( pos , rx , ry , rz , center ) ;
                newPos.X = newPos.X + midPt.X ;
                newPos.Y = newPos.Y + midPt.Y ;
                pick.ee.basicEyeAt.X = ( float )( newPos.X ) ;
                // The 0.01 added to Y keeps eyeAt and eyeTo from sharing both X and Y.
                pick.ee.basicEyeAt.Y = ( float )( newPos.Y + 0.01 ) ;
                dist = Math.Sqrt(
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.X - midPt.X ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Y - midPt.Y ) +
                        LorlaRel.RTL.__Global.Sqr( pick.ee.z6e.Z - 0 )
                    ) ;
                pick.ee.basicEyeAt.Z = ( float )( Math.Abs( dist + newPos.Z ) ) ;
                // At a spin of exactly 90, or when the eye is on the side of Z = 0 that matches
                // the spin, the height takes the smaller of |dist + newPos.Z| and |dist −
                // newPos.Z|.
                if ( ( pick.ee.spinX == 90 ) ||
                     ( ( pick.ee.spinX <= 90 ) && ( pick.ee.z6e.Z <= 0 ) ) ||
                     ( ( pick.ee.spinX > 90 ) && ( pick.ee.z6e.Z >= 0 ) ) )
                        pick.ee.basicEyeAt.Z = ( float )( Math.Min( Math.Abs( dist + newPos.Z ) , Math.Abs( dist - newPos.Z ) ) ) ;
                pick.ee.basicEyeTo.X = ( float )( newPos.X ) ;
                pick.ee.basicEyeTo.Y = ( float )( newPos.Y ) ;
                pick.ee.basicEyeTo.Z = ( float )( -pick._ptg.Z ) ;
                // dRadius is the straight-line distance between the new eye and target points.
                pick.ee.dRadius = Math.Sqrt(
                                LorlaRel.RTL.__Global.Sqr( pick.ee.basicEyeAt.X - pick.ee.basicEyeTo.X ) +
                                LorlaRel.RTL.__Global.Sqr( pick.ee.basicEyeAt.Y - pick.ee.basicEyeTo.Y ) +
                                LorlaRel.RTL.__Global.Sqr( pick.ee.basicEyeAt.Z - pick.ee.basicEyeTo.Z )
                              ) ;
                pick.ee.referencePointMode = DRAROVEL_Viewer3DReferenceMode.Zero ;
                // The offset converts the picked height plus the zLevel shift back to map Z units.
                pick.ee.SetReferencePointOffset( ( pick._ptg.Z + zOff ) * pick.ee.zUnit / pick.ee.zScaleFactor ) ;
                pick.ee.setReferencePoint(
                    pick.ee.referencePointMode ,
                    pick.ee.referencePointOffset
                ) ;
                pick.ee.Repaint( ) ;
            }

            /// <summary>
            /// The map-to-scene conversion that j6p and J6c reverse. X keeps its direction; Y is
            /// flipped, so vect YMax maps to rough YMin. With vect 0 to 100 and rough −50 to 50 on
            /// both axes, the point (25, 25) becomes (−25, 25).
            /// </summary>
            internal static RawVector3 c6N( ref PNn pick, DRAROVEL_Point3D pt )
            {
                DRAROVEL_Point3D src = pt;
                double fx, fy;
                RawVector3 res;
                fx = ( pick.ef.vectExtent.XMax - src.X ) / ( pick.ef.vectExtent.XMax - pick.ef.vectExtent.XMin );
                fy = ( pick.ef.vectExtent.YMax - src.Y ) / ( pick.ef.vectExtent.YMax - pick.ef.vectExtent.YMin );
                res.X = ( float )( pick.ef.roughExtent.XMax - fx * ( pick.ef.roughExtent.XMax - pick.ef.roughExtent.XMin ) );
                res.Y = ( float )( pick.ef.roughExtent.YMin + fy * ( pick.ef.roughExtent.YMax - pick.ef.roughExtent.YMin ) );
                // Z is shifted by zLevel, scaled by projFactor and zFactor, and divided by zUnit.
                res.Z = ( float )( pick.ef.projFactor * ( src.Z - pick.ef.zLevel ) * pick.ef.zFactor / pick.ef.zUnit );
                return res;
            }

            /// <summary>
            /// Returns the unit vector of pt with Y negated. A zero vector gives 0/0, which yields
            /// NaN components.
            /// </summary>
            internal static RawVector3 i6T( ref PNn pick, DRAROVEL_Point3D pt )
            {
                DRAROVEL_Point3D src = pt;
                double len;
                RawVector3 res;
                len = Math.Sqrt( src.X * src.X + src.Y * src.Y + src.Z * src.Z );
                res.X = ( float )( src.X / len );
                res.Y = ( float )( -src.Y / len );
                res.Z = ( float )( src.Z / len );
                return res;
            }

            /// <summary>
            /// Performs the same scene-to-map conversion as j6p, reading its extents and Z settings
            /// from pick.ef instead of pick.ee.
            /// </summary>
            internal static DRAROVEL_Point3D J6c(
                ref PNn   pick ,
                DRAROVEL_Point3D pt
                )
            {
                DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
                double halfY ;

                double scale = ( pick.ef.gridsExt.XMax - pick.ef.gridsExt.XMin ) / ( 2 * pick.ef.baseSize ) ;

                res.X = pick.ef.baseSize + pt.X ;
                res.X = pick.ef.gridsExt.XMin + res.X * scale ;
                if ( pick.ef.roughExtent.YMax - pick.ef.roughExtent.YMin != 0 )
                {
                    res.Y = pick.ef.vectExtent.YMax - ( pick.ef.vectExtent.YMax - pick.ef.vectExtent.YMin ) * ( pt.Y - pick.ef.roughExtent.YMin )
                                / ( pick.ef.roughExtent.YMax - pick.ef.roughExtent.YMin ) ;
                }
                else
                {
                    halfY = pick.ef.baseSize * pick.ef.grdRatio ;
                    res.Y = halfY + pt.Y ;
                    res.Y = pick.ef.gridsExt.YMin + res.Y * ( pick.ef.gridsExt.YMax - pick.ef.gridsExt.YMin ) / ( 2 * halfY ) ;
                }
                if ( pick.ef.curDemSize > 0 )
                    res.Z = pt.Z * pick.ef.zUnit / ( pick.ef.zScaleFactor * pick.ef.curDem[ 0 ].Nz ) + pick.ef.zLevel ;
                else
                    res.Z = pt.Z * pick.ef.zUnit / pick.ef.zScaleFactor + pick.ef.zLevel ;

                res.M = pt.M * scale ;
                if ( pick.ef.checkCSWGS() ) res.M = res.M * pick.ef.gisCSzUnit ;

                return res ;
            }

            /// <summary>
            /// Tests one triangle against the ray rayOrig/rayDir. If rqh reports a hit at distance
            /// d no greater than d0, the hit becomes the best: buffer index, vertex index, and the
            /// point rebuilt from barycentric weights.
            /// </summary>
            internal static bool C61(
                ref PNn pick    ,
                RawVector3 v1   ,
                RawVector3 v2   ,
                RawVector3 v3   ,
                int bufIdx      ,
                int vertIdx
                )
            {
                bool res = false ;

                // Because these are out arguments, pu, pv and d are overwritten even when rqh
                // reports no hit.
                if (
                    __Global.rqh(
                        v1             ,
                        v2             ,
                        v3             ,
                        pick.rayOrig   ,
                        pick.rayDir    ,
                        out pick.pu    ,
                        out pick.pv    ,
                        out pick.d
                    )
                   )
                {
                    if ( pick.d <= pick.d0 )
                    {
                        pick.d0 = pick.d ;
                        pick.j0 = vertIdx ;
                        pick.i0 = bufIdx ;
                        // The third weight completes the barycentric sum; pu = 0.25 and pv = 0.25
                        // give pw = 0.5, so v1 gets half the weight.
                        pick.pw = 1 - ( pick.pu + pick.pv ) ;
                        pick._ptg.X = pick.pw * v1.X + pick.pu * v2.X + pick.pv * v3.X;
                        pick._ptg.Y = pick.pw * v1.Y + pick.pu * v2.Y + pick.pv * v3.Y;
                        pick._ptg.Z = pick.pw * v1.Z + pick.pu * v2.Z + pick.pv * v3.Z;
                        pick._ptg.M = pick.d0 ;
                        res = true ;
                        return res ;
                    }
                }
                return res ;
            }

            /// <summary>
            /// Tests meshes as strips, taking every run of three consecutive vertices as a
            /// triangle. With numvert = 5, jj takes 0, 1 and 2 for triangles (0,1,2), (1,2,3) and
            /// (2,3,4), then stops at 3. Returns true if any triangle improved the hit.
            /// </summary>
            internal static bool b6S(
                ref PNn  pick ,
                int count     ,
                DRAROVEL_Object[] objects
                )
            {
                int j= 0 , jj = 0 ;
                RawVector3 u, v, w;
                Internal.Direct3DMesh tri;
                bool res = false;
                for ( j = 0; j <= count - 1; ++j )
                {
                    pick.numvert = ( int )( ( Internal.Direct3DMesh )objects[ j ] ).PuP() ;
                    tri = ( Internal.Direct3DMesh )objects[ j ] ;
                    jj = 0 ;
                    for ( ; ; )
                    {
                        u = ( RawVector3 )tri.Suy[ jj ].P ;
                        v = ( RawVector3 )tri.Suy[ jj + 1 ].P ;
                        w = ( RawVector3 )tri.Suy[ jj + 2 ].P ;
                        if ( C61( ref pick, u, v, w, j, jj ) )
                            res = true ;
                        jj++ ;
                        if ( jj >= pick.numvert - 2 ) break ;
                    }
                }
                return res;
            }

            /// <summary>
            /// Rotates pt by precomputing the sines and cosines of all three angles into one ANA
            /// value, then applying I6P, I6R and finally K6X. Each step reads the previous step's
            /// result from rot.X, Y and Z, so the order of the three steps fixes the result.
            /// </summary>
            internal RawVector3 z6O(
                RawVector3 pt ,
                double ax     ,
                double ay     ,
                double az
                )
            {
                ANA rot = new ANA() ;
                rot.eg = this ;

                LorlaRel.RTL.__Global.SinCos( ax , ref rot.s1 , ref rot.c1 ) ;
                LorlaRel.RTL.__Global.SinCos( ay , ref rot.s2 , ref rot.c2 ) ;
                LorlaRel.RTL.__Global.SinCos( az , ref rot.s3 , ref rot.c3 ) ;

                rot.X = pt.X ;
                rot.Y = pt.Y ;
                rot.Z = pt.Z ;
                RawVector3 res = I6P( ref rot ) ;

                rot.X = res.X ; rot.Y = res.Y ; rot.Z = res.Z ;
                res = I6R( ref rot ) ;

                rot.X = res.X ; rot.Y = res.Y ; rot.Z = res.Z ;
                res = K6X( ref rot ) ;

                return res ;
            }

            /// <summary>
            /// Rotates about the X axis by the angle whose sine and cosine are s1 and c1, leaving X
            /// unchanged. At 90 degrees (s1 = 1, c1 = 0), (0, 1, 0) becomes (0, 0, 1).
            /// </summary>
            internal static RawVector3 K6X(
                ref ANA rot
                )
            {
                RawVector3 res ;

                res.X = ( float )( rot.X + 0        + 0) ;
                res.Y = ( float )( 0  + rot.c1 * rot.Y - rot.s1 * rot.Z );
                res.Z = ( float )( 0  + rot.s1 * rot.Y + rot.c1 * rot.Z );

                return res;
            }

        #endregion // Internal
    }
}
