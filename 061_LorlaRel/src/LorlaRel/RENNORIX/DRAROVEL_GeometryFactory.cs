/*
 * Converts shapes between a raw byte block and shape objects. GisCreateShapeFromShapeEx reads a
 * 32-bit type word at offset 0 and matches its exact value or low byte to pick a point,
 * multipoint, arc, polygon or multipatch shape. Its high flag bits add Z, M, curve, normal,
 * texture or material sections, and the method then walks fixed offsets to read counts,
 * coordinates and those sections. Counts are bounded with checkBlockSize before reading, and each
 * shape is filled between Lock and Unlock. GisExportGeometryToShapeEx builds the same kind of type
 * word from a shape and puts it in front of the bytes returned by ExportToVAR. The two hex
 * exporters turn ExportToVAR or ExportToWKB output into hex text.
 */
using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Helper class of different conversions.
    /// </summary>
    public partial class DRAROVEL_GeometryFactory
    {
        /// <summary>
        /// Import a shape from Internval ShapeVAR format
        /// </summary>
        /// <param name="_ptr">
        /// memory block of the shape
        /// </param>
        /// <returns>
        /// shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromShapeEx(DRAROVEL_Bytes _ptr)
        {
            // Reused for every multipatch material and reset field by field before each one is
            // parsed, so no value from the previous material carries over into the next.
            DRAROVEL_Material LMaterial = default(DRAROVEL_Material);

            // lvar carries the type word and the hasZ and hasM flags, and is passed by ref to
            // HasShapeTypeFlag and GetDimensionType so they see the flags as the branches set
            // them.
            ShapeTypeInfo      lvar;
            double   lx;
            double   ly;
            double   lz;
            double   lm;
            bool     z;
            bool     m;
            bool     r;
            bool     w;
            bool     clockw;
            bool     zcurve;
            bool     circ;
            bool     del;
            int      parts;
            int      points;
            int      partidx;
            int      pointidx;
            int      zarray;
            int      marray;
            int      curvesidx;
            int      matidx;
            int      matend;
            int      normals;
            int      nrmidx;
            int      extras;
            int      extidx;
            int      txsets;
            int      txidx;
            int      txsetsidx;
            int      txoffsets;
            int      materials;
            int      matoffs;
            int      matdata;
            int      matlast;
            int      cid;
            int      cidx;
            int      mattype;
            int      i;
            int      j;
            DRAROVEL_Point lastp;
            int      numelem;
            byte     elemtype;
            Internal.ShapeCurveSegment[] curvetab;
            bool     curvepending;
            double   radx;
            double   ax;
            double   warc;
            DRAROVEL_Point p;
            double   t;
            DRAROVEL_Point[] cps;
            double   aquad;
            #region sizer
            // Gives the locals definite values before any branch. lastp and radx keep their values
            // between iterations of the curve loop further down.
            lvar = new ShapeTypeInfo();
            lx = 0;
            ly = 0;
            lz = 0;
            lm = 0;
            lastp = new DRAROVEL_Point();
            curvetab = null;

            lx = 0;
            ly = 0;
            radx = 0;
            ax = 0;
            warc = 0;
            p = new DRAROVEL_Point();
            cps = null;

            #endregion sizer

            DRAROVEL_Shape res = null;
            // A null block gives a null result without reading anything.
            if (_ptr == null) return res;

            // The type word sits at offset 0, and every later offset in this method is measured
            // from the start of the block.
            lvar.shapetype = _ptr.ReadUInt32( 0 );

            // A zero type word yields null. So does any code matched by none of the branches
            // below, since res stays null.
            if ( lvar.shapetype == 0 )
                return res;

            // Bits 0x80000000 and 0x40000000 switch on Z and M whatever the base code is. Each
            // branch can then also switch them on from the exact code.
            lvar.hasZ = HasShapeTypeFlag( ref lvar, 0x80000000 );
            lvar.hasM = HasShapeTypeFlag( ref lvar, 0x40000000 );

            // Point branch. Codes 1, 21, 11 and 9 must match exactly, while 52 is tested on the
            // low byte only, so 52 still matches when flag bits are set above it.
            if ( ( lvar.shapetype == 1 ) || ( lvar.shapetype == 21 ) || ( lvar.shapetype == 11 ) ||
                 ( lvar.shapetype == 9 ) || ( (lvar.shapetype & 0xFF) == 52 ))
            {
                // Code 11 gives Z and M, 9 gives Z only, and 21 gives M only. This matches the
                // codes GisExportGeometryToShapeEx writes for points.
                lvar.hasZ = lvar.hasZ || ( lvar.shapetype == 11  ) || ( lvar.shapetype == 9 );
                lvar.hasM = lvar.hasM || ( lvar.shapetype == 21  ) || ( lvar.shapetype == 11 );
                res = new DRAROVEL_ShapePoint( GetDimensionType( ref lvar ) );

                // Lock comes before AddPart and AddPoint and is paired with the Unlock at the end
                // of the branch. The same pattern is used in every branch.
                res.Lock( DRAROVEL_Lock.Internal );
                res.AddPart();

                // Fixed layout: X at offset 4 and Y at 12. Z is at 20 when present. M is at 28
                // after a Z value, or at 20 when there is no Z.
                lx = _ptr.ReadDouble( 4 );
                ly = _ptr.ReadDouble( 12 );
                if ( lvar.hasZ )
                    lz = _ptr.ReadDouble( 20 );
                else
                    lz = 0;

                if ( lvar.hasM )
                    if ( lvar.hasZ )
                        lm = _ptr.ReadDouble( 28 );
                    else
                        lm = _ptr.ReadDouble( 20 );
                else
                    lm = 0;
                // A NaN measure is stored as 0. Every branch does the same with each vertex's M.
                if ( LorlaRel.RTL.__Global.IsNan( lm ) )
                    lm = 0;


                // A 3D point is added when either Z or M is present, with 0 filling whichever one
                // is missing. Otherwise a plain 2D point is added.
                if ( lvar.hasZ || lvar.hasM )
                    res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                else
                    res.AddPoint( __Global.GisPoint( lx, ly ) );
                res.Unlock();
            }
            else if ( ( lvar.shapetype == 8 ) || ( lvar.shapetype == 28 ) ||
                      ( lvar.shapetype == 18 ) || ( lvar.shapetype == 20 ) ||
                      ( (lvar.shapetype & 0xFF) == 53 ))
            {
                // Multipoint codes: 18 gives Z and M, 20 gives Z, 28 gives M, and 8 is plain.
                // These are the same codes the exporter writes.
                lvar.hasZ = lvar.hasZ || ( lvar.shapetype == 18 ) || ( lvar.shapetype == 20 );
                lvar.hasM = lvar.hasM || ( lvar.shapetype == 28 ) || ( lvar.shapetype == 18 );
                res =
                   new DRAROVEL_ShapeMultiPoint( GetDimensionType( ref lvar ) );

                res.Lock( DRAROVEL_Lock.Internal );
                res.AddPart();

                // The point count is read at offset 36, and XY pairs of 16 bytes each start at 40.
                // Bytes 4 to 35 are not read in this branch.
                points = _ptr.ReadInt32( 36 );
                // Throws InvalidDataException when the count is negative or the XY array would run
                // past the block. This happens before any coordinate is read.
                checkBlockSize( _ptr, 40, points, 16 );
                // Each optional array starts 16 bytes after the previous one ends. Example with 3
                // points: XY takes 40 to 87, so Z starts at 104. M starts at 104+24+16=144 when Z
                // is present, or at 104 when it is not.
                zarray = 40 + ( points * 16 ) + 16;
                if( lvar.hasZ )
                    marray = zarray + ( points * 8 ) + 16;
                else
                    marray = 40 + ( points * 16 ) + 16;

                // Point i takes X and Y from 40+16i, and Z and M from the same index in their
                // arrays.
                for (i = 0; i <= points - 1; i++ )
                {
                    lx = _ptr.ReadDouble( 40 + ( i * 16 ) );
                    ly = _ptr.ReadDouble( 40 + ( i * 16 ) + 8 );
                    if ( lvar.hasZ )
                        lz = _ptr.ReadDouble( zarray + ( i * 8 ) );
                    else
                        lz = 0;

                    if ( lvar.hasM )
                        lm = _ptr.ReadDouble( marray + ( i * 8 ) );
                    else
                        lm = 0;
                    if ( LorlaRel.RTL.__Global.IsNan( lm ) )
                        lm = 0;

                    if ( lvar.hasZ || lvar.hasM )
                        res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                    else
                        res.AddPoint( __Global.GisPoint( lx, ly ) );
                }
                res.Unlock();
            }
            else if ( ( lvar.shapetype == 3  ) || ( lvar.shapetype == 23 ) ||
                      ( lvar.shapetype == 13 ) || ( lvar.shapetype == 10 ) ||
                      ( (lvar.shapetype & 0xFF) == 50 ) || ( lvar.shapetype == 5 ) ||
                      ( lvar.shapetype == 25 ) || ( lvar.shapetype == 15 ) ||
                      ( lvar.shapetype == 19 ) ||  ( (lvar.shapetype & 0xFF) == 51 ))
            {
                // Arc and polygon codes: 13 and 15 give Z and M, 10 and 19 give Z only, and 23 and
                // 25 give M only.
                lvar.hasZ = lvar.hasZ ||
                            ( lvar.shapetype == 13 ) || ( lvar.shapetype == 10 ) ||
                            ( lvar.shapetype == 15 ) || ( lvar.shapetype == 19 );
                lvar.hasM = lvar.hasM ||
                            ( lvar.shapetype == 23 ) || ( lvar.shapetype == 13 ) ||
                            ( lvar.shapetype == 25 ) || ( lvar.shapetype == 15 );
                // Flag 0x20000000 says a curve table follows the last coordinate array.
                r = HasShapeTypeFlag( ref lvar, 0x20000000 );

                // Codes 3, 23, 13, 10 and low byte 50 become an arc. Codes 5, 25, 15, 19 and low
                // byte 51 become a polygon.
                if ( ( lvar.shapetype == 3 ) || ( lvar.shapetype == 23 ) ||
                     ( lvar.shapetype == 13 ) || ( lvar.shapetype == 10 ) ||
                      ((lvar.shapetype & 0xFF) == 50 ))
                    res = new DRAROVEL_ShapeArc(
                               GetDimensionType( ref lvar )
                              );

                else
                    res = new DRAROVEL_ShapePolygon(
                               GetDimensionType( ref lvar )
                              );

                res.Lock( DRAROVEL_Lock.Internal );

                // Parts count at 36, points count at 40, then one 4-byte start index per part from
                // 44, then the XY array at matidx. Example with 2 parts and 5 points: start
                // indices at 44 and 48, matidx = 52, and XY ends at 132.
                parts = _ptr.ReadInt32( 36 );
                checkBlockSize( _ptr, 44, parts, 4 );
                points = _ptr.ReadInt32( 40 );
                matidx = 44 + ( parts * 4 );
                checkBlockSize( _ptr, matidx, points, 16 );
                matend = matidx + ( points * 16 );
                // matend always marks the end of the last section read. Each optional array skips
                // 16 bytes first. Continuing the example with Z: zarray = 148 and matend = 188.
                if ( lvar.hasZ )
                {
                    zarray = matend + 16 ;
                    matend = matend + 16 + ( points * 8 );
                }
                else
                    zarray =  0 ;

                if ( lvar.hasM )
                {
                    marray = matend + 16;
                    matend = matend + 16 + ( points * 8 );
                }
                else
                    marray =  0 ;

                // The curve count is read at matend, and curve records begin 4 bytes later.
                if ( r )
                {
                    curvesidx = _ptr.ReadInt32( matend );
                    matend = matend + 4;
                    nrmidx = matend;
                    // Checks room for the 8-byte header of each curve record before the table is
                    // parsed.
                    checkBlockSize( _ptr, nrmidx, curvesidx, 8 );
                }
                else
                {
                    nrmidx = 0;
                    curvesidx = 0;
                }

                if ( r )
                {
                    // Array.Resize on a null reference allocates a new array of curvesidx
                    // elements.
                    System.Array.Resize<Internal.ShapeCurveSegment>(ref curvetab, curvesidx);

                    // Each record holds d5Wg and z5WU as ints, then a payload chosen by z5WU. Kind
                    // 1 has two doubles and an int (20 bytes), kind 4 has four doubles (32 bytes),
                    // and kind 5 has five doubles and an int (44 bytes). Any other kind has no
                    // payload, so only the header is skipped.
                    for ( i = 0; i <= curvesidx - 1; i++ )
                    {
                        curvetab[i].d5Wg = _ptr.ReadInt32( nrmidx );
                        nrmidx = nrmidx + 4;
                        curvetab[i].z5WU = _ptr.ReadInt32( nrmidx );
                        nrmidx = nrmidx + 4;

                        switch ( curvetab[i].z5WU )
                        {
                            case 1:     //CircularArc
                                curvetab[i].i5W0 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].c5W3 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].x5Wi = _ptr.ReadInt32( nrmidx );
                                nrmidx = nrmidx + 4;
                                break;
                            case 4:     //BezierCurve
                                curvetab[i].i5W0 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].c5W3 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].s5Wm = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].K5W8 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                break;
                            case 5: //EllipticArc
                                curvetab[i].i5W0 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].c5W3 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].s5Wm = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].K5W8 = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].X5WB = _ptr.ReadDouble( nrmidx );
                                nrmidx = nrmidx + 8;
                                curvetab[i].x5Wi = _ptr.ReadInt32( nrmidx );
                                nrmidx = nrmidx + 4;
                                break;
                        }
                    }
                }

                // cidx counts vertices across all parts, and cid points at the next unused curve
                // record. Records are only consumed in order, so they must be sorted by d5Wg.
                cidx = 0;
                cid = 0;
                curvepending = false;

                // A part's vertex count is the next part's start minus its own start. The last
                // part uses the total point count instead. Example: starts 0 and 3 with 5 points
                // give counts of 3 and 2.
                for ( i = 0; i <= parts - 1; i++ )
                {
                    res.AddPart();
                    if ( i == parts - 1 )
                        numelem = points - _ptr.ReadInt32( 44 + ( i * 4 ) );
                    else
                        numelem = _ptr.ReadInt32( 44 + ( ( i + 1 ) * 4 ) )
                                 - _ptr.ReadInt32( 44 + ( i * 4 ))
                                 ;
                    // Vertex j of this part is global vertex pointidx+j. Its XY is at
                    // matidx+(pointidx+j)*16, and its Z and M are at 8-byte steps in their arrays.
                    pointidx = _ptr.ReadInt32( 44 + ( i * 4 ));
                    for ( j = 0; j <= numelem - 1; j++ )
                    {
                        lx = _ptr.ReadDouble( matidx + ( pointidx * 16 ) + ( j * 16 ) );
                        ly = _ptr.ReadDouble( matidx + ( pointidx * 16 ) + ( j * 16 ) + 8 );
                        if ( lvar.hasZ )
                            lz = _ptr.ReadDouble( zarray + ( pointidx * 8 ) + ( j * 8 ) );
                        else
                            lz = 0;
                        if ( lvar.hasM )
                            lm = _ptr.ReadDouble( marray + ( pointidx * 8 ) + ( j * 8 ) );
                        else
                            lm = 0;
                        if ( LorlaRel.RTL.__Global.IsNan( lm ) )
                            lm = 0;


                        // A record applies to the vertex whose running index is d5Wg+1, so the
                        // curve runs from lastp to the current vertex. Example: d5Wg = 2 fires at
                        // cidx 3, with vertex 2 held in lastp.
                        if ( r && ( cid < curvesidx ) && ( cidx == curvetab[cid].d5Wg + 1 ) )
                            curvepending = true;

                        if ( curvepending )
                        {
                            // When a record applies, the vertex is emitted through this switch
                            // instead of as a plain point.
                            switch( curvetab[cid].z5WU)
                            {
                                case 1 : //CircularArc
                                  // Bits 1, 8, 32, 64 and 128 of x5Wi are tested separately. They
                                  // are checked in the order of the if-chain below, so the first
                                  // one that matches wins.
                                  clockw   = ( curvetab[cid].x5Wi &   1) ==   1;
                                  zcurve   = ( curvetab[cid].x5Wi &   8) ==   8;
                                  circ     = ( curvetab[cid].x5Wi &  32) ==  32;
                                  del      = ( curvetab[cid].x5Wi &  64 ) == 64;
                                  m        = ( curvetab[cid].x5Wi & 128)==  128;

                                  // With bit 1 set, only the end vertex is added as a straight
                                  // point.
                                  if ( clockw )
                                  {
                                    if ( lvar.hasZ || lvar.hasM )
                                      res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                                    else
                                      res.AddPoint( __Global.GisPoint( lx, ly ) );
                                  }
                                  else
                                  if ( circ && !del )
                                  {
                                    if ( lvar.hasZ || lvar.hasM )
                                      res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                                    else
                                      res.AddPoint( __Global.GisPoint( lx, ly ) );
                                  }
                                  else
                                  if ( del )
                                  {
                                    // Bit 64 strokes an arc at the current vertex with step
                                    // argument 45. It passes radx twice, and passes i5W0 and c5W3
                                    // as they are read.
                                    res.StrokeArc( __Global.GisPoint3D( lx, ly, lz, lm ),
                                                   radx, radx,
                                                   curvetab[cid].i5W0, curvetab[cid].c5W3,
                                                   0,
                                                   45
                                                  );
                                  }
                                  else
                                  if ( m )
                                  {
                                    // With bit 128, (i5W0, c5W3) is the middle point given to
                                    // GisArcFrom3Points together with lastp and the vertex. That
                                    // call fills p, radx, ax and warc, which are passed on to
                                    // StrokeArc.
                                    if (
                                        GisArcFrom3Points( lastp,
                                                 __Global.GisPoint( curvetab[cid].i5W0, curvetab[cid].c5W3 ),
                                                 __Global.GisPoint( lx, ly ), ref p,
                                                 ref radx, ref ax, ref warc
                                                 )
                                    )
                                    {
                                      res.StrokeArc( __Global.GisPoint3DFrom2D ( p ),
                                                   radx, radx,
                                                   ax, warc,
                                                   0,
                                                   45
                                                  );

                                    }
                                    else { // it's a single line
                                      // When GisArcFrom3Points returns false, the end vertex is
                                      // added on its own, which gives a straight segment.
                                      if ( lvar.hasZ || lvar.hasM )
                                        res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                                      else
                                        res.AddPoint( __Global.GisPoint( lx, ly ) );

                                    }
                                  }
                                  else
                                  {
                                    // Otherwise (i5W0, c5W3) is used as a point, and the radius is
                                    // the distance from lastp to it. StrokeArcSegment gets the
                                    // start, the end, that point, the bit-8 flag and the radius.
                                    p = __Global.GisPoint( curvetab[cid].i5W0, curvetab[cid].c5W3 );
                                    radx = __Global.GisPoint2Point( lastp, p );
                                    StrokeArcSegment( ref lvar,
                                          res, lastp,
                                          __Global.GisPoint( lx, ly ),
                                          __Global.GisPoint( curvetab[cid].i5W0, curvetab[cid].c5W3 ),
                                          zcurve,
                                          radx
                                         );
                                  }

                                break;

                                case 4: //BezierCurve

                                  // cheap but fast
                                  System.Array.Resize(ref cps, 4);
                                  // Cubic control points: lastp, (i5W0, c5W3), (s5Wm, K5W8) and
                                  // the vertex. The start is not added again because lastp was
                                  // already emitted.
                                  cps[0] = lastp;
                                  cps[1] = __Global.GisPoint(curvetab[cid].i5W0, curvetab[cid].c5W3);
                                  cps[2] = __Global.GisPoint(curvetab[cid].s5Wm, curvetab[cid].K5W8);
                                  cps[3] = __Global.GisPoint(lx, ly);

                                  // t grows by 0.1 in floating point, so ten samples are added.
                                  // The last one is at t just under 1, because ten additions of
                                  // 0.1 sum to 0.9999999999999999. The samples go through
                                  // AddPoint, so they carry no Z or M.
                                  for (t=0.1; t <= 1.0; t+= 0.1)
                                      res.AddPoint(BezierPoint( ref lvar, t, cps ));
                                break;

                                case 5: //EllipticArc
                                  // Uses (i5W0, c5W3) as the centre and takes the negated ArcTan2
                                  // of lastp about it as the first angle. The second angle is 2π
                                  // more than the first. The two radii are K5W8 and K5W8*X5WB, the
                                  // rotation is -s5Wm, and the step argument is 90.
                                  aquad = -1 * LorlaRel.RTL.__Global.ArcTan2(lastp.Y - curvetab[cid].c5W3, lastp.X - curvetab[cid].i5W0);
                                  t = aquad;
                                  aquad = aquad + 2 * System.Math.PI;
                                  res.StrokeArc( __Global.GisPoint3DFrom2D(
                                                   __Global.GisPoint(curvetab[cid].i5W0, curvetab[cid].c5W3)
                                                 ),
                                                 curvetab[cid].K5W8,
                                                 curvetab[cid].K5W8 * curvetab[cid].X5WB,
                                                 t, aquad,
                                                 -curvetab[cid].s5Wm,
                                                 90
                                               );
                                break;

                            } /*case*/

                            // After a record is used, the next record becomes current. Any other
                            // z5WU value also ends up here without adding a vertex.
                            curvepending = false;
                            cid++;
                        } else{
                          if ( lvar.hasZ || lvar.hasM )
                            res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                          else
                            res.AddPoint( __Global.GisPoint( lx, ly ) );
                        }
                        // lastp always takes the raw vertex, even after a curve was stroked, so
                        // the next segment starts there. Only X and Y are kept.
                        lastp.X = lx;
                        lastp.Y = ly;
                        cidx++;
                    }
                }

                res.Unlock();
            }
            else if ( ( lvar.shapetype == 32 ) || ( lvar.shapetype == 31 )
                      || ( ( lvar.shapetype & 0xFF ) == 54 ) )
            {
                // Multipatch codes 32 and 31 give Z, and 31 also gives M. The flags 0x8000000,
                // 0x4000000 and 0x1000000 match the ones the exporter sets for normals, textures
                // and materials. Flag 0x10000000 gates the extras section.
                lvar.hasZ = lvar.hasZ || ( lvar.shapetype == 32 ) || ( lvar.shapetype == 31 );
                lvar.hasM = lvar.hasM || ( lvar.shapetype == 31 );
                m = HasShapeTypeFlag( ref lvar, 0x10000000 );
                w = HasShapeTypeFlag( ref lvar, 0x8000000);
                z = HasShapeTypeFlag( ref lvar, 0x4000000);
                r = HasShapeTypeFlag( ref lvar, 0x1000000);

                res = new DRAROVEL_ShapeMultiPatch(
                           GetDimensionType( ref lvar )
                          );
                res.Lock( DRAROVEL_Lock.Internal );

                // Layout: part start indices from 44, then one type word per part at partidx, then
                // the XY array. The check with 8 bytes per part covers both of these tables.
                parts = _ptr.ReadInt32( 36 );
                checkBlockSize( _ptr, 44, parts, 8 );
                points = _ptr.ReadInt32( 40 );
                partidx = 44 + ( parts * 4 );
                matidx = partidx + ( parts * 4 );
                checkBlockSize( _ptr, matidx, points, 16 );
                matend = matidx + ( points * 16 );
                // The Z array follows the XY array after a 16-byte gap, the same as in the arc
                // branch.
                if (lvar.hasZ)
                {
                    zarray = matend + 16;
                    matend = matend + 16 + ( points * 8 );
                }
                else
                    zarray = 0;

                materials = _ptr.ReadInt32( matend );
                // When 20 or fewer bytes remain from matend to the end of the block, M is switched
                // off even if the type asked for it. Otherwise the M array starts 20 bytes past
                // matend.
                if (lvar.hasM)
                  if ((matend + 20) >= _ptr.Size)
                  {
                    marray = 0;
                    matend = matend + 4;
                    lvar.hasM = false;
                  }
                  else
                  {
                    marray = matend + 20;
                    matend = matend + 20 + ( points * 8 );
                  }
                else
                {
                    marray = 0;
                    matend = matend + 4;
                }

                // Each later section starts with a 4-byte count. The data after it is read only
                // when the section's flag is set; otherwise only the count word is skipped. Extras
                // take 4 bytes each.
                extras = _ptr.ReadInt32( matend );
                if (m)
                {
                    extidx = matend + 4;
                    matend = matend + 4 + ( extras * 4 );
                }
                else
                {
                    extidx = 0;
                    matend = matend + 4;
                }

                // Each normal is three singles, so 12 bytes.
                normals = _ptr.ReadInt32(matend);
                if (w)
                {
                    nrmidx = matend + 4;
                    checkBlockSize( _ptr, nrmidx, normals, 12 );
                    matend = matend + 4 + (normals * 12);
                }
                else
                {
                    nrmidx = 0;
                    matend = matend + 4;
                }

                // The texture section holds a set count, an offset count, one 4-byte offset per
                // part, and then txsets*txoffsets singles. Example with 2 parts, 1 set and 6
                // offsets: 8 bytes of part offsets followed by 24 bytes of coordinates.
                txsets = _ptr.ReadInt32( matend );
                if (z)
                {
                    matend = matend + 4;
                    txoffsets = _ptr.ReadInt32(matend);
                    matend = matend + 4;

                    txsetsidx = matend;
                    txidx = matend + (parts * 4);
                    checkBlockSize( _ptr, txidx, txsets, 0 );
                    checkBlockSize( _ptr, txidx, txoffsets, 4 );
                    // The product is formed as a long, so a large pair of counts cannot wrap round
                    // before the bound test.
                    checkBlockSize( _ptr, txidx, (long)txoffsets * txsets, 4 );
                    matend = txidx + (txoffsets * txsets * 4);
                }
                else
                {
                    txsetsidx = 0;
                    txidx = 0;
                    txoffsets = 0;
                    matend = matend + 4;
                }

                // The material count is followed, when flag r is set, by a type word and
                // materials+1 offsets. Material i spans from offset i to offset i+1, measured from
                // matdata.
                materials = _ptr.ReadInt32( matend );
                if (r)
                {
                    matend = matend + 4;
                    mattype = _ptr.ReadInt32(matend);
                    matend = matend + 4;

                    matoffs = matend;
                    checkBlockSize( _ptr, matoffs, (long)materials + 1, 4 );
                    matend += ((materials + 1) * 4);
                    matdata = matend;
                } else
                {
                    // Without the material flag, the count is forced to 0, which later leaves the
                    // material list empty.
                    matoffs = 0;
                    matdata = 0;
                    mattype = 0;
                    materials = 0;
                }

                ((DRAROVEL_ShapeMultiPatch)res).HasPartDescriptors       = true;
                ((DRAROVEL_ShapeMultiPatch)res).PartDescriptors.Resize( parts );

                // Part vertex counts are computed as in the arc branch.
                for ( i = 0; i <= parts - 1; i++ )
                {
                    res.AddPart();
                    if ( i == parts - 1 )
                        numelem = points - _ptr.ReadInt32( 44 + ( i * 4 ) );
                    else
                        numelem = _ptr.ReadInt32( 44 + ( ( i + 1 ) * 4 ) ) -
                                  _ptr.ReadInt32( 44 + ( i * 4 ) );
                     pointidx = _ptr.ReadInt32(44 + (i * 4));

                     // The part type word is split into bit fields: bits 0-3 are the part type,
                     // then bits 4-9, 10-15 and 16-31. Example: 0x00020415 gives 5, 1, 1 and 2.
                     res.SetPartType( i, (DRAROVEL_PartType)(_ptr.ReadInt32( partidx + ( i * 4 ) ) & 0xF) );
                     ((DRAROVEL_ShapeMultiPatch)res).PartDescriptors[i] =
                            __Global.GisPartDescriptor( (int)( _ptr.ReadInt32( partidx + ( i * 4 ) ) & 0xF),
                                                        (int)( (_ptr.ReadInt32( partidx + ( i * 4 ) ) >> 4) & 0x3F),
                                                        (int)( (_ptr.ReadInt32( partidx + ( i * 4 ) ) >> 10) & 0x3F),
                                                        (int)( (_ptr.ReadInt32( partidx + ( i * 4 ) ) >> 16) & 0xFFFF)
                                                      );


                    // Vertices are read the same way as in the arc branch, with no curve handling.
                    for ( j = 0; j <= numelem - 1; j++ )
                     {
                        lx = _ptr.ReadDouble( matidx + ( pointidx * 16 ) + ( j * 16 ) );
                        ly = _ptr.ReadDouble( matidx + ( pointidx * 16 ) + ( j * 16 ) + 8 );
                        if ( lvar.hasZ )
                            lz = _ptr.ReadDouble( zarray + ( pointidx * 8 ) + ( j * 8 ) );
                        else
                            lz = 0;
                        if ( lvar.hasM )
                            lm = _ptr.ReadDouble( marray + ( pointidx * 8 ) + ( j * 8 ) );
                        else
                            lm = 0;
                        if ( LorlaRel.RTL.__Global.IsNan( lm ) )
                            lm = 0;

                        if ( lvar.hasZ || lvar.hasM )
                          res.AddPoint3D( __Global.GisPoint3D( lx, ly, lz, lm ) );
                        else
                          res.AddPoint( __Global.GisPoint( lx, ly ) );
                    }
                }

                // Normal i is read as three singles from nrmidx+12i.
                if (w)
                {
                    ((DRAROVEL_ShapeMultiPatch)res).HasNormals = true;
                    ((DRAROVEL_ShapeMultiPatch)res).Normals.Resize( normals );
                    for ( i = 0; i <= normals - 1; i++ )
                    {
                        ((DRAROVEL_ShapeMultiPatch)res).Normals[i] =
                         __Global.GisSingleVector(
                                    _ptr.ReadSingle( nrmidx + ( i * 12 ) + 0 ),
                                    _ptr.ReadSingle( nrmidx + ( i * 12 ) + 4  ),
                                    _ptr.ReadSingle( nrmidx + ( i * 12 ) + 8 )
                                   );
                    }

                } else
                    ((DRAROVEL_ShapeMultiPatch)res).HasNormals = false;

                // Part offsets are taken from txsetsidx, and the flat list of texture coordinates
                // from txidx.
                if (z)
                {
                    ((DRAROVEL_ShapeMultiPatch)res).HasTextures  = true;
                    ((DRAROVEL_ShapeMultiPatch)res).Textures.Resize(parts, txsets, txoffsets );
                    for ( i = 0; i <= parts - 1; i++ )
                      ((DRAROVEL_ShapeMultiPatch)res).Textures.SetPartOffset(i, _ptr.ReadInt32(txsetsidx + i*4));

                    for ( i = 0; i <= txsets * txoffsets - 1; i++ )
                      ((DRAROVEL_ShapeMultiPatch)res).Textures.SetTextureCoord(i, _ptr.ReadSingle(txidx + i*4));

                } else
                    ((DRAROVEL_ShapeMultiPatch)res).HasTextures  = false;

                if (r)
                {
                    ((DRAROVEL_ShapeMultiPatch)res).HasMaterials   = true;
                    ((DRAROVEL_ShapeMultiPatch)res).Materials.Resize(materials);
                    // The block-level type word maps 3 to JPEG and 4 to JPEGPlus. Any other value
                    // means None.
                    switch (mattype)
                    {
                        case 3:
                          ((DRAROVEL_ShapeMultiPatch)res).Materials.CompressionType = DRAROVEL_CompressionType.JPEG;
                          break;
                        case 4:
                          ((DRAROVEL_ShapeMultiPatch)res).Materials.CompressionType = DRAROVEL_CompressionType.JPEGPlus;
                          break;
                        default :
                          ((DRAROVEL_ShapeMultiPatch)res).Materials.CompressionType = DRAROVEL_CompressionType.None;
                          break;
                    }


                    // Material i is parsed from offset i up to offset i+1, which is why the
                    // offsets table holds materials+1 entries.
                    for ( i = 0; i <= materials - 1; i++ )
                    {
                        matidx = _ptr.ReadInt32( matoffs + ( i * 4 ) );
                        matlast = _ptr.ReadInt32( matoffs + ( (i + 1) * 4 ) );

                        LMaterial.CompressionType = DRAROVEL_CompressionType.None;
                        LMaterial.HasColor = false;
                        LMaterial.Color = DRAROVEL_Color.Black;
                        LMaterial.HasEdgeColor = false;
                        LMaterial.EdgeColor = DRAROVEL_Color.Black;
                        LMaterial.HasEdgeWidth = false;
                        LMaterial.EdgeWidth = 0;
                        LMaterial.HasTransparency = false;
                        LMaterial.Transparency = 0;
                        LMaterial.HasShininess = false;
                        LMaterial.Shininess = 0;
                        LMaterial.HasTextureMap = false;
                        LMaterial.Bpp = 0;
                        LMaterial.Width = 0;
                        LMaterial.Height = 0;
                        LMaterial.Size = 0;
                        LMaterial.Buffer = null;
                        LMaterial.HasCullBackFaces = false;
                        LMaterial.SharedTextureIndex = 0;
                        LMaterial.HasSharedTexture = false;

                        // Each element is one tag byte followed by its payload. Tags 1 and 9 take
                        // 3 RGB bytes, 3, 4 and 10 take one byte, 5 takes an int, 6 takes nothing,
                        // and 2 takes a texture header plus image bytes. An unknown tag advances
                        // by one byte only. Example: 1,R,G,B,3,T sets the colour and the
                        // transparency and moves matidx by 6.
                        while ( matidx < matlast )
                        {
                           elemtype = _ptr.ReadByte( matdata + matidx );
                           matidx++;
                           switch (elemtype)
                           {
                             case  1: //dsColor
                                  LMaterial.Color = DRAROVEL_Color.FromRGB ( _ptr.ReadByte( matdata + matidx ),
                                                                         _ptr.ReadByte( matdata + matidx + 1 ),
                                                                         _ptr.ReadByte( matdata + matidx + 2 )
                                                                        );
                                  LMaterial.HasColor = true;
                                  matidx = matidx + 3;
                                  break;
                             case  9: //dsEdgeColor
                                  LMaterial.EdgeColor = DRAROVEL_Color.FromRGB ( _ptr.ReadByte( matdata + matidx ),
                                                                             _ptr.ReadByte( matdata + matidx + 1 ),
                                                                             _ptr.ReadByte( matdata + matidx + 2 )
                                                                            );
                                  LMaterial.HasEdgeColor = true;
                                  matidx = matidx + 3;
                                  break;
                             case  2: //dsTextureMap
                                  // Texture header: a bpp byte, width and height as 2-byte words,
                                  // a 4-byte size and a 4-byte compression code. The compression
                                  // code is mapped like the block-level one.
                                  LMaterial.Bpp = _ptr.ReadByte( matdata + matidx );
                                  matidx++;
                                  LMaterial.Width = _ptr.ReadWord( matdata + matidx );
                                  matidx = matidx + 2;
                                  LMaterial.Height = _ptr.ReadWord( matdata + matidx );
                                  matidx = matidx + 2;
                                  LMaterial.Size = _ptr.ReadInt32( matdata + matidx );
                                  matidx = matidx + 4;
                                  mattype = _ptr.ReadInt32( matdata + matidx );
                                  switch (mattype)
                                  {
                                    case 3: //mmJPEG
                                      LMaterial.CompressionType = DRAROVEL_CompressionType.JPEG;
                                      break;
                                    case 4: // mmJPEGPlus
                                      LMaterial.CompressionType = DRAROVEL_CompressionType.JPEGPlus;
                                      break;
                                    default:
                                      LMaterial.CompressionType = DRAROVEL_CompressionType.None;
                                      break;
                                  }
                                  matidx = matidx + 4;
                                  // The image must fit inside the block before the buffer is sized
                                  // and the bytes are copied. The sum is formed as a long.
                                  checkBlockSize( _ptr, (long)matdata + matidx, LMaterial.Size, 1 );
                                  System.Array.Resize(ref LMaterial.Buffer,LMaterial.Size);
                                  _ptr.CopyTo(LMaterial.Buffer, 0, matdata + matidx, LMaterial.Size );
                                  LMaterial.HasTextureMap = true;
                                  matidx =  matidx + LMaterial.Size;
                                  break;
                             case  3: //dsTransparency
                                  LMaterial.Transparency = _ptr.ReadByte( matdata + matidx );
                                  LMaterial.HasTransparency = true;
                                  matidx = matidx + 1 ;
                                  break;
                             case  4: //dsShininess
                                  LMaterial.Shininess = _ptr.ReadByte( matdata + matidx );
                                  LMaterial.HasShininess = true;
                                  matidx = matidx + 1 ;
                                  break;
                             case 10: //dsEdgeWidth
                                  LMaterial.EdgeWidth = _ptr.ReadByte( matdata + matidx );
                                  LMaterial.HasEdgeWidth = true;
                                  matidx = matidx + 1 ;
                                  break;
                             case  5: //dsSharedTexture
                                  LMaterial.SharedTextureIndex = _ptr.ReadInt32( matdata + matidx );
                                  LMaterial.HasSharedTexture = true;
                                  matidx = matidx + 4 ;
                                  break;
                             case  6: //dsCullBackFaces
                                  LMaterial.HasCullBackFaces = true;
                                  break;
                           }
                        } /*while*/

                        ((DRAROVEL_ShapeMultiPatch)res).Materials[i] = LMaterial;
                    }
                } else
                    ((DRAROVEL_ShapeMultiPatch)res).HasMaterials   = false;

                // Unlock ends the edit session opened by the Lock above.
                res.Unlock();
            }

            // Returns null for a null block, a zero type or an unrecognised code.
            return res;
        }

        /// <summary>
        /// Throws InvalidDataException for a negative count, a negative offset, or a range ending
        /// past Size. Example: offset 40, 3 elements of 16 bytes need Size ≥ 88. A zero count or
        /// zero element size tests only the offset and the sign of the count.
        /// </summary>
        private static void checkBlockSize( DRAROVEL_Bytes _ptr, long _offset, long _count, int _elemSize )
        {
            if ( ( _count < 0 ) || ( _offset < 0 ) ||
                 ( _offset + ( _count * _elemSize ) > _ptr.Size ) )
                throw new System.IO.InvalidDataException();
        }

        /// <summary>
        /// Exports a shape to internal ShapeVAR format
        /// </summary>
        /// <param name="_shp">
        /// shape
        /// </param>
        /// <param name="_gdb">
        /// geometry database memory object
        /// </param>
        public static void GisExportGeometryToShapeEx(DRAROVEL_Shape _shp , ref object _gdb)
        {
            int shptype;
            object tmpvar = null;

            DRAROVEL_Bytes dest;
            byte[]  destbuf;
            int     destsize;

            // Z and M come only from the shape's Dimension: XYZ or XYZM gives Z, and XYM or XYZM
            // gives M.
            DRAROVEL_DimensionType DIMENSION = _shp.Dimension;
            bool hasZ = ( DIMENSION == DRAROVEL_DimensionType.XYZ    ) ||
                        ( DIMENSION == DRAROVEL_DimensionType.XYZM    );
            bool hasM = ( DIMENSION == DRAROVEL_DimensionType.XYM    ) ||
                        ( DIMENSION == DRAROVEL_DimensionType.XYZM    );

            #region sizer

               dest = null;
               destbuf = null;
               destsize = 0;
            #endregion sizer

            // The codes mirror the ones the import branches recognise. A multipatch is always
            // written as 32 whatever its dimension, and any other shape type gets 0.
            switch ( _shp.ShapeType )
            {
                case DRAROVEL_ShapeType.Point :
                        if ( hasZ && hasM )
                          shptype = 11;
                        else
                        if ( hasZ )
                          shptype = 9;
                        else
                        if ( hasM )
                           shptype = 21;
                        else
                          shptype = 1;
                        break;
                case DRAROVEL_ShapeType.Arc :
                        if ( hasZ && hasM )
                          shptype = 13;
                        else
                        if ( hasZ )
                          shptype = 10;
                        else
                        if ( hasM )
                           shptype = 23;
                        else
                          shptype = 3;
                        break;
                 case DRAROVEL_ShapeType.Polygon :
                        if (  hasZ && hasM )
                          shptype = 15;
                        else
                        if (  hasZ )
                          shptype = 19;
                        else
                        if (  hasM )
                           shptype = 25;
                        else
                          shptype = 5;
                        break;
                  case DRAROVEL_ShapeType.MultiPoint :
                        if (  hasZ && hasM )
                          shptype = 18;
                        else
                        if (  hasZ )
                          shptype = 20;
                        else
                        if (  hasM )
                           shptype = 28;
                        else
                          shptype = 8;
                         break;
                  case DRAROVEL_ShapeType.MultiPatch :
                          shptype = 32;
                          break;
              default :
                      shptype = 0;
                      break;

            }

            // ORs in the same flag bits that GisCreateShapeFromShapeEx tests for normals, textures
            // and materials.
            if ( _shp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
            {
              if ( ((DRAROVEL_ShapeMultiPatch)_shp).HasNormals )
                shptype = shptype | 0x8000000;
              if ( ((DRAROVEL_ShapeMultiPatch)_shp).HasTextures )
                shptype = shptype | 0x4000000;
              if ( ((DRAROVEL_ShapeMultiPatch)_shp).HasNormals )
                shptype = shptype | 0x8000000;
              if ( ((DRAROVEL_ShapeMultiPatch)_shp).HasMaterials )
                shptype = shptype | 0x1000000;
            }


            // The shape serialises itself into tmpvar. Only a byte[] result is used; anything else
            // counts as empty.
            _shp.ExportToVAR( ref tmpvar );

            destbuf = tmpvar as byte[];
            destsize = ( destbuf != null ? destbuf.Length : 0 ) ;
            // The buffer is 4 bytes larger than the payload for a point and 36 bytes larger for
            // other shapes. The type word goes at offset 0 and the payload is copied from offset
            // 4.
            if ( _shp.ShapeType == DRAROVEL_ShapeType.Point )
              destsize = destsize + 4;
            else
              destsize = destsize + 4 + 32;

            dest = new DRAROVEL_Bytes( destsize );
            try
            {
                dest.WriteInt32( 0, shptype );
                dest.CopyFrom( destbuf, 0,  4, destbuf != null ? destbuf.Length : 0 );

               // _gdb receives dest.Memory before dest is released in the finally block.
               _gdb = dest.Memory;
             }
             finally
             {
                // FreeObject takes a ref object, so dest goes through tmpvar, and whatever
                // FreeObject leaves there is cast back into dest.
                tmpvar = dest; LorlaRel.RTL.__Global.FreeObject( ref tmpvar ); dest = (DRAROVEL_Bytes)tmpvar ;
             }
        }


        #region "Hex exporters"
          /// <summary>
          /// Exports a shapeof current layer to hex string
          /// </summary>
          /// <param name="_shp">
          /// shape to be exported
          /// </param>
          /// <returns>
          /// exported hex value string object
          /// </returns>
        public static string GisExportGeometry2Hex ( DRAROVEL_Shape _shp )
        {
            string res = "";
            object tmpvar = null;
            object v;
            int i;
            string tmps;

            // A null shape gives an empty string.
            if ( _shp == null ) return res;

            try
            {
              _shp.ExportToVAR( ref tmpvar );
              v = tmpvar;

              // Each element becomes exactly two hex digits, so byte values 1 and 18 give 01 and
              // 12, and the text is twice as long as the byte array.
              for ( i = 0; i <= LorlaRel.RTL.__Global.VarArrayHighBound( v, 1 ); i++)
              {
                tmps = LorlaRel.RTL.__Global.IntToHex( LorlaRel.RTL.__Global.VarToInt32 ( LorlaRel.RTL.__Global.VarArrayGetItem( v, i ) ), 2 );
                res = res + tmps ;
              }

              // Resets v to an unassigned value once the loop is done.
              v = LorlaRel.RTL.__Global.Unassigned();
            }
            catch ( System.Exception )
            {
               // Any exception also returns an empty string, so callers cannot tell a failure from
               // a null shape.
               res = "";
               v = LorlaRel.RTL.__Global.Unassigned();

            }
            return res;
        }


        /// <summary>
        /// Exports a shape of current layer to WKB hex string
        /// </summary>
        /// <param name="_shp">
        /// shape to be exported
        /// </param>
        /// <returns>
        /// exported WKB value string object
        /// </returns>
        public static string GisExportWKB2Hex ( DRAROVEL_Shape _shp )
        {
            // Works like GisExportGeometry2Hex, but uses the bytes produced by ExportToWKB.
            string res = "";
            object tmpvar = null;
            object v;
            int i;
            string tmps;

            if ( _shp == null ) return res;

            try
            {
              _shp.ExportToWKB( ref tmpvar );
              v = tmpvar;

              // Appends two hex digits per WKB byte, in array order.
              for ( i = 0; i <= LorlaRel.RTL.__Global.VarArrayHighBound( v, 1 ); i++)
              {
                tmps = LorlaRel.RTL.__Global.IntToHex( LorlaRel.RTL.__Global.VarToInt32 ( LorlaRel.RTL.__Global.VarArrayGetItem( v, i ) ), 2 );
                res = res + tmps ;
              }

              v = LorlaRel.RTL.__Global.Unassigned();
            }
            catch ( System.Exception )
            {
              // A failure while exporting or converting gives an empty string, the same result as
              // for a null shape.
              res = "";
              v = LorlaRel.RTL.__Global.Unassigned();

            }
            return res;
        }
        #endregion
    }

}
