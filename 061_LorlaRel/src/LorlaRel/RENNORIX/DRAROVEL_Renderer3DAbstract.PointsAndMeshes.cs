/*
 * Turns the points of a 3D point shape into renderer geometry. drawPointFromCache reads each
 * vertex and maps it from the vector extent into the rough scene extent. It takes a base Z from
 * the DEM grid or a default, then adds a top vertex raised by the point's M value. The point then
 * becomes one of three things: a flat dot or vertical line, a volumetric symbol built by
 * drawVolumetricPoint, or an extruded marker with walls and a roof sent through the roof
 * tessellator. The remaining helpers turn strip or list vertex arrays into triangle and line
 * buffers, level bottom vertices to a common base, and compute XY extents, texture coordinates and
 * Z ranges.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    #region class DRAROVEL_Renderer3DAbstract

    /// <summary>
    ///   3D Renderer.
    /// </summary>
    public abstract partial class DRAROVEL_Renderer3DAbstract
        : DRAROVEL_ObjectDisposable
    {
        #region private

        /// <summary>
        /// Builds geometry for one cached point shape and returns false only when drawPolygonRoof
        /// fails; a null shape returns true with nothing drawn. It first writes per-shape instance
        /// fields (ground and basement type, roof, wall and texture flags, running Z minima), so
        /// they must be set before the helpers below run for this shape. mesh1 is one reused
        /// scratch array where each point's base vertex sits at index 0 and its top vertex at index
        /// 1.
        /// </summary>
        protected internal bool drawPointFromCache(
            object _shp
        )
        {
            DRAROVEL_Renderer3DVertex[] mesh1 = null;
            DRAROVEL_Renderer3DVertex[] mesh2 = null;
            int i, j, v, pnum;
            DRAROVEL_ShapeType shptype;
            DRAROVEL_Point3D p0;
            double tempz1, tempz2;
            uint rgba, clr;
            double pixw, HWsav, h, hy, q;
            DRAROVEL_Color c, c1, c2, c3, c4, c6, c7;
            byte rr, gg, bb;
            DRAROVEL_Renderer3DShape shp;
            uint Alpha;

            bool CV;
            int CC;
            DRAROVEL_Color ClrSel;

            // Null input counts as success, so the caller keeps going with the next shape.
            if( _shp == null ) return true;

            tempz1 = 0;
            tempz2 = 0;

            shp = _shp as DRAROVEL_Renderer3DShape;

            shpGround = shp.Ground;
            shpBasement = shp.Basement;
            // Converts a 0..100 percentage to an alpha byte, e.g. Transparency 40 gives 40 / 100 *
            // 255 = 102.
            Alpha = (uint)Math.Truncate( currentVL.Transparency / 100.0 * 255.0 );

            // Running minima start at a huge sentinel and drop with each point's base and top Z.
            // They are later passed to adjustBasement.
            minTerrainZ = 3.4E38;
            minShpZ = 3.4E38;

            shptype = shp.ShapeType;
            this.srcShpType = shptype;
            q = 1;
            c = shp.OutlineColor;
            rr = c.R; gg = c.G; bb = c.B;

            // When renderer3D is 2, red and blue are passed in swapped order, so both colours end
            // up in the channel order that renderer uses.
            if( this.renderer3D == 2 )
                clr = color2ARGB( Alpha, bb, gg, rr );
            else
                clr = color2ARGB( Alpha, rr, gg, bb );

            c = shp.Color;
            rr = c.R; gg = c.G; bb = c.B;
            if( this.renderer3D == 2 )
                rgba = color2ARGB( Alpha, bb, gg, rr );
            else
                rgba = color2ARGB( Alpha, rr, gg, bb );

            // Per-vertex colours are used only when the shape carries a non-empty VertexColors
            // array.
            CC = shp.VertexColors == null ? 0 : shp.VertexColors.Length;
            CV = CC > 0;

            // Marker sizes are in pixels; pixw is the scene size of one pixel and is enlarged when
            // the screen ratio is above 1.
            pixw = getPrinterPixelSize( this.dRadius );
            if( this.scrRatio > 1 ) pixw *= this.scrRatio;

            if( !shp.ShowCeiling )
                noRoof = true;
            else
                noRoof = false;

            if( !shp.ShowWalls )
                noWall = true;
            else
                noWall = false;

            if( String.IsNullOrEmpty( shp.Texture ) )
                arBmp = false;
            else
                arBmp = true;

            if( String.IsNullOrEmpty( shp.OutlineTexture ) )
                ouBmp = false;
            else
                ouBmp = true;

            // Selection replaces both the fill and the outline colour with the selection colour,
            // using the selection transparency instead of the layer transparency.
            if( shp.IsSelected )
            {
#region isSelected
                ClrSel = oGIS.SelectionGisColor;
                rr = ClrSel.R; gg = ClrSel.G; bb = ClrSel.B;

                if( renderer3D == 2 )
                    rgba = color2ARGB( (byte)Math.Truncate( oGIS.SelectionTransparency / 100.0 * 255.0 ), bb, gg, rr );
                else
                    rgba = color2ARGB( (byte)Math.Truncate( oGIS.SelectionTransparency / 100.0 * 255.0 ), rr, gg, bb );

                clr = rgba;
#endregion
            }

            v = 0;

            // color transfer to BufferInfo
            c1 = extractColorFromShape( 1 );
            c2 = extractColorFromShape( 2 );
            c3 = extractColorFromShape( 3 );
            c4 = extractColorFromShape( 4 );

            c6 = extractColorFromShape( 9 );

            c7 = extractColorFromShape( 11 );

            // Resizing the null array allocates 26 fresh vertices. That is scratch space for
            // make3dMarker output, which is reused for every point.
            Array.Resize( ref mesh1, 26 );

            // fill with 3-tuples for shape
            for( i = 0; i <= shp.GetNumParts() - 1; ++i )
                for( j = 0; j <= shp.GetPartSize( i ) - 1; ++j )
                {
                    pnum = 0;
                    p0 = shp.GetPoint3D( i, j );

                    // Magnitudes beyond 1E30 are treated as missing values and become 0 before
                    // scaling.
                    if( ( p0.M < -1E30 ) || ( p0.M > 1E30 ) ) p0.M = 0;
                    if( ( p0.Z < -1E30 ) || ( p0.Z > 1E30 ) ) p0.Z = 0;

                    p0.Z *= shp.ScaleZ;
                    p0.M *= shp.ScaleM;

                    // h and hy are fractions measured from the max edge of the vector extent. For
                    // example, with X from 0 to 100 and p0.X = 25, h = 0.75, which maps to rough X
                    // = XMax - 0.75 * (XMax - XMin), i.e. -0.5 for a rough extent of -1..1.
                    h = ( vectExtent.XMax - p0.X )
                      / ( vectExtent.XMax - vectExtent.XMin );

                    hy = ( vectExtent.YMax - p0.Y )
                       / ( vectExtent.YMax - vectExtent.YMin );

                    mesh1[pnum].P.X = (float)( this.roughExtent.XMax - h * ( this.roughExtent.XMax - this.roughExtent.XMin ) );
                    mesh1[pnum].P.Y = (float)( this.roughExtent.YMin + hy * ( this.roughExtent.YMax - this.roughExtent.YMin ) );

                    // invert z up/down
                    if( renderer3D != 1 )
                        mesh1[pnum].P.Y = -mesh1[pnum].P.Y;

                    // Grid indices come from the same fractions. With demFrameSize 100 and h 0.75,
                    // i1 = 100 - 75 = 25. The bounds test excludes the last row and column, so
                    // those cells fall back to defaultZ.
                    int i1 = (int)( demFrameSize - Math.Truncate( h * demFrameSize ) );
                    int j1 = (int)( Math.Truncate( hy * demFrameSize ) );

                    if( !( j1 >= 0 && j1 < demFrameSize - 1 && i1 >= 0 && i1 < demFrameSize - 1 ) )
                        mesh1[pnum].P.Z = (float)defaultZ;
                    else
                        mesh1[pnum].P.Z = (float)zValue( i1, j1 );

                    // AboveDem lifts the scaled shape Z on top of the terrain height. AboveZero
                    // ignores the terrain and measures Z from zLevel. Any other ground type keeps
                    // the DEM or default height.
                    if( shpGround == LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveDem ) // above DEM or Z=0
                        mesh1[pnum].P.Z = (float)( mesh1[pnum].P.Z + this.projFactor * p0.Z * this.zFactor / this.zUnit );
                    else if( shpGround == LorlaRel.RENNORIX.DRAROVEL_3DGroundType.AboveZero ) // above DEM or Z=0
                        mesh1[pnum].P.Z = (float)( this.projFactor * ( p0.Z - this.zLevel ) * this.zFactor / this.zUnit );

                    if( mesh1[pnum].P.Z < minTerrainZ )
                        minTerrainZ = mesh1[pnum].P.Z;

                    mesh1[pnum].Color = clr;
                    ++pnum;
                    ++v;

                    // The top vertex copies the base and is raised by the scaled M value, so M is
                    // the point's vertical extent above its base.
                    mesh1[pnum].P = mesh1[pnum - 1].P;
                    mesh1[pnum].P.Z = (float)( mesh1[pnum - 1].P.Z + this.projFactor * ( p0.M * this.mFactor ) / this.zUnit );
                    if( mesh1[pnum].P.Z < minShpZ )
                        minShpZ = mesh1[pnum].P.Z;
                    mesh1[pnum].Color = clr;

                    tempz1 = mesh1[pnum].P.Z;
                    tempz2 = mesh1[pnum - 1].P.Z;

                    // HWsav is the top-over-base height, 0 when both are equal. It is passed to
                    // the roof tessellator as the wall height of each roof vertex.
                    if( mesh1[pnum].P.Z == mesh1[pnum - 1].P.Z )
                        HWsav = 0;
                    else
                        HWsav = mesh1[pnum].P.Z - mesh1[pnum - 1].P.Z;

                    // Size below 2 gives flat output. A point with M = 0 becomes a single dot;
                    // otherwise it becomes a line from base to top.
                    if( shp.Size < 2 ) // render dots as flat shapes
                    {
#region 3D point no-symbol
                        // v was already incremented for this point, so v - 1 indexes its own
                        // colour and v the next one. For example, with CC = 3, points 1 and 2 use
                        // per-vertex colours and point 3 falls back to rgba.
                        if( CV && ( v < CC ) )
                        {
                            c = DRAROVEL_Color.FromRGB( (uint)shp.VertexColors[v - 1] );
                            if( this.renderer3D == 2 )
                                mesh1[pnum - 1].Color = color2ARGB( c.A, c.B, c.G, c.R );
                            else
                                mesh1[pnum - 1].Color = c.ARGB;

                            c = DRAROVEL_Color.FromRGB( (uint)shp.VertexColors[v] );
                            if( this.renderer3D == 2 )
                                mesh1[pnum].Color = color2ARGB( c.A, c.B, c.G, c.R );
                            else
                                mesh1[pnum].Color = c.ARGB;
                        }
                        else
                        {
                            mesh1[pnum - 1].Color = rgba;
                            mesh1[pnum].Color = rgba;
                        }

                        if( p0.M == 0 )
                            addToWPBuf( mesh1[pnum - 1] );
                        else
                        {
                            fillBufferInfoEntry( 11, shp.Uid, i, c7 );

                            addToWPLBuf( mesh1[pnum - 1], mesh1[pnum] );
                        }

                        // Label heights are stored per point here and again after the loop, so the
                        // last point processed decides them.
                        shp.LabelZ = tempz1;
                        shp.LabelB = tempz2;
#endregion
                    }
                    else
                    {
                        ( this.oPolyRoof as DRAROVEL_Tessellation ).Reset();

                        // A sized point with no height and walls hidden is drawn as a 3D symbol.
                        // Cross styles first also get a flat marker, with the base and top pushed
                        // apart by half the symbol size each.
                        if( ( shp.Size >= 2 ) && ( p0.M == 0 ) && ( noWall ) )
                        {//Marker
                            if(
                                ( shp.MarkerStyle == DRAROVEL_MarkerStyle.Cross ) ||
                                ( shp.MarkerStyle == DRAROVEL_MarkerStyle.DiagCross )
                              )
                            {
                                mesh1[0].P.Z = (float)( mesh1[0].P.Z - pixw * shp.Size / 2 );
                                mesh1[1].P.Z = (float)( mesh1[1].P.Z + pixw * shp.Size / 2 );

                                pnum = make3dMarker( shp.Size, shp.MarkerStyle,
                                                     ref mesh1, pixw, rgba );
                                setShpN( pnum, ref mesh1 );
                            }

                            fillBufferInfoEntry( 9, shp.Uid, i, c6 );

                            // made 3D symbol and add points
                            tempz1 = drawVolumetricPoint( shp.Size, shp.MarkerStyle,
                                                          ref mesh1, pixw, rgba );

                        }
                        else
                        {
                            // Otherwise the marker outline is built as base/top pairs and treated
                            // as a polygon, so a roof can be drawn over it.
                            pnum = make3dMarker( shp.Size, shp.MarkerStyle,
                                                 ref mesh1, pixw, clr );

                            shptype = DRAROVEL_ShapeType.Polygon;

                            // Feeds the odd (top) vertices to the tessellator. With pnum 10 it
                            // adds indices 1, 3, 5 and 7, then stops because 7 >= 7. The body runs
                            // at least once whatever pnum is.
                            for( int ii = 1; ; ii += 2 )
                            {
                                ( this.oPolyRoof as DRAROVEL_Tessellation ).AddVertex(
                                           0,  // part accepted from pseudo shape id
                                           mesh1[ii].P.X,
                                           mesh1[ii].P.Y, mesh1[ii].P.Z, HWsav );
                                if( ii >= ( pnum - 3 ) ) break;
                            }

                            setShpN( pnum, ref mesh1 );

                            // Levelling only applies when the basement is Lowest and the shape is
                            // draped on the DEM. mesh2 is null here, which mode 0 never reads.
                            if(
                                ( shpBasement == DRAROVEL_3DBasementType.Lowest ) &&
                                // fix basement only when one drape on Z=0/DEM
                                ( ( shpGround == DRAROVEL_3DGroundType.OnDem ) || ( shpGround == DRAROVEL_3DGroundType.AboveDem ) )
                              )
                                adjustBasement( 0, ref mesh1, ref mesh2, 0, pnum,
                                                minTerrainZ, minShpZ );

                            // Marker
                            if( pnum > 1 )
                            {

                                // Walls are emitted only when they are shown and the point has
                                // height. Slot 1 uses colour strips and slot 3 uses the outline
                                // texture.
                                if( !noWall && ( p0.M != 0 ) )
                                {
                                    if( !ouBmp )
                                    {
                                        fillBufferInfoEntry( 1, shp.Uid, i, c1 );

                                        // pnum vertices in strip order form pnum - 2 triangles.
                                        triStripToListC( false, mesh1, pnum - 2 );
                                    }
                                    else
                                    {
                                        fillBufferInfoEntry( 3, shp.Uid, i, c3 );

                                        drawVectorTexture( shp, false, mesh1, 1, pnum, 0 );
                                    }
                                }
                            }

                            if( vectorEdges )
                                drawVectorEdges( pnum, ref mesh1 );

                            // shptype was forced to Polygon in this branch, so the roof depends
                            // only on ShowCeiling. A false result from drawPolygonRoof aborts the
                            // whole shape.
                            if( ( shptype == DRAROVEL_ShapeType.Polygon ) && !noRoof )
                            {

                                if( !arBmp )
                                {
                                    fillBufferInfoEntry( 2, shp.Uid, i, c2 );
                                }
                                else
                                {
                                    fillBufferInfoEntry( 4, shp.Uid, i, c4 );
                                }

                                //draw Polygon on the Roof of Marker
                                if( !drawPolygonRoof( rgba, q, shp, true ) )
                                    return false;

                            }

                        }
                    }
                }

            // After the loop the label heights hold the values from the last point.
            shp.LabelZ = tempz1;
            shp.LabelB = tempz2;

            return true;
        }

        /// <summary>
        /// Draws a polyline as volumetric segments over the even-indexed vertices of _pardata. Each
        /// segment joins i to i + 2 and is drawn as two halves around its midpoint. _num must leave
        /// i + 2 in range, so the loop runs while i &lt;= _num - 3.
        /// </summary>
        protected internal void drawVolumetricLine(
                  int _part,
                  int _num,
                  DRAROVEL_Renderer3DVertex[] _pardata,
                  uint _color,
                  int _size
                )
        {
            TLineParams r;
            int i;
            DRAROVEL_Renderer3DVertex p1, p2;
            double len, dx, dz, ang, rot, tx;
            DRAROVEL_Point3D mid;

            r = default( TLineParams );
            r._color = _color;
            r.owner = this;

            // fit size in screenspace
            tx = _size * wndXSize / windowWidth;

            // The screen-space thickness is scaled by the output width: the window width on
            // screen, or the print bitmap width when printing.
            if( printBmpImgSize == 0 )
            {
                tx = _size * wndXSize / windowWidth; // !!! width of new wnd!!!
            }
            else
            {
                tx = _size * wndXSize / printBmpOutSize.X;
            }

            int i1 = 30;

            for( i = 0; i <= _num - 3; i += 2 )
            {
                p1 = _pardata[i];
                p2 = _pardata[i + 2];
                // len is half the 3D segment length, because each of the two halves spans from the
                // midpoint out to one end.
                len = Math.Sqrt( Math.Pow( p1.P.X - p2.P.X, 2 ) + Math.Pow( p1.P.Y - p2.P.Y, 2 ) + Math.Pow( p1.P.Z - p2.P.Z, 2 ) ) / 2;

                mid = __Global.GisPoint3D( ( p1.P.X + p2.P.X ) / 2f,
                                           ( p1.P.Y + p2.P.Y ) / 2f,
                                           ( p1.P.Z + p2.P.Z ) / 2f );

                dx = p2.P.X - p1.P.X;
                dz = p2.P.Z - p1.P.Z;

                // The angle is taken in the X/Z plane. Atan keeps it within -pi/2..pi/2, and a
                // vertical segment (dx = 0) gets -pi/2 directly to avoid dividing by zero.
                if( dx == 0 )
                    ang = -Math.PI / 2;
                else
                    ang = Math.Atan( dz / dx );

                rot = prepareVolumetricLine( ref r, p1, mid, ang );

                // The two calls mirror each other around the midpoint, with offsets -len and +len
                // along the rotated axis.
                drawVolumetricLineHalf( ref r, __Global.GisPoint3D( -len, 0, 0 ),
                    tx, i1, i1, true, mid, ang, rot );

                drawVolumetricLineHalf( ref r, __Global.GisPoint3D(  len, 0, 0 ),
                    tx, i1, i1, false, mid, ang, rot );
            }
        }

        /// <summary>
        /// Emits a closed 3D symbol centred on _pardata[0] into the patch buffer and returns the Z
        /// used as the label top. The symbol half-size comes from the pixel size, scaled by the
        /// output width like in drawVolumetricLine.
        /// </summary>
        protected internal float drawVolumetricPoint(
          int _siz,
          DRAROVEL_MarkerStyle _sym,
          ref DRAROVEL_Renderer3DVertex[] _pardata,
          double _px,
          uint _color
        )
        {
            TPointParams e;
            DRAROVEL_Renderer3DVertex v0 = default( DRAROVEL_Renderer3DVertex ),
                                  v1 = default( DRAROVEL_Renderer3DVertex ),
                                  v2 = default( DRAROVEL_Renderer3DVertex ),
                                  v3 = default( DRAROVEL_Renderer3DVertex );

            e = default( TPointParams );
            e._color = _color;
            e.owner = this;
            e._pardata = _pardata;

            if( printBmpImgSize == 0 )
            {
                e.r = _siz * wndXSize / windowWidth; // !!! width of new wnd!!!
            }
            else
            {
                e.r = _siz * wndXSize / printBmpOutSize.X;
            }

            e.x = e._pardata[0].P.X;
            e.y = e._pardata[0].P.Y;
            e.z = e._pardata[0].P.Z;

            float rz;

            switch( _sym )
            {
                // Box: a cube of half-side r, built from 12 triangles (top, bottom and four
                // sides). The return value is its top face Z, z + r.
                case DRAROVEL_MarkerStyle.Box:
                    e.p0.P = __Global.xvBuilder( (float)( e.x - e.r ), (float)( e.y + e.r ), (float)( e.z + e.r ) ); e.p0.Color = e._color;
                    e.p1.P = __Global.xvBuilder( (float)( e.x + e.r ), (float)( e.y + e.r ), (float)( e.z + e.r ) ); e.p1.Color = e._color;
                    e.p2.P = __Global.xvBuilder( (float)( e.x + e.r ), (float)( e.y - e.r ), (float)( e.z + e.r ) ); e.p2.Color = e._color;
                    e.p3.P = __Global.xvBuilder( (float)( e.x - e.r ), (float)( e.y - e.r ), (float)( e.z + e.r ) ); e.p3.Color = e._color;
                    v0.P = __Global.xvBuilder( (float)( e.x - e.r ), (float)( e.y + e.r ), (float)( e.z - e.r ) ); v0.Color = e._color;
                    v1.P = __Global.xvBuilder( (float)( e.x + e.r ), (float)( e.y + e.r ), (float)( e.z - e.r ) ); v1.Color = e._color;
                    v2.P = __Global.xvBuilder( (float)( e.x + e.r ), (float)( e.y - e.r ), (float)( e.z - e.r ) ); v2.Color = e._color;
                    v3.P = __Global.xvBuilder( (float)( e.x - e.r ), (float)( e.y - e.r ), (float)( e.z - e.r ) ); v3.Color = e._color;

                    // 0.577 is about 1/sqrt(3), so each corner normal is a unit diagonal. The
                    // signs differ between renderer 1 and the others because their Z directions
                    // are opposite.
                    if( renderer3D == 1 )
                    {
                        e.p0.N = __Global.xvBuilder( -0.577f, 0.577f, 0.577f );
                        e.p1.N = __Global.xvBuilder( 0.577f, 0.577f, 0.577f );
                        e.p2.N = __Global.xvBuilder( 0.577f, -0.577f, 0.577f );
                        e.p3.N = __Global.xvBuilder( -0.577f, -0.577f, 0.577f );
                        v0.N = __Global.xvBuilder( -0.577f, 0.577f, -0.577f );
                        v1.N = __Global.xvBuilder( 0.577f, 0.577f, -0.577f );
                        v2.N = __Global.xvBuilder( 0.577f, -0.577f, -0.577f );
                        v3.N = __Global.xvBuilder( -0.577f, -0.577f, -0.577f );
                    }
                    else
                    {
                        e.p0.N = __Global.xvBuilder( 0.577f, 0.577f, -0.577f );
                        e.p1.N = __Global.xvBuilder( -0.577f, 0.577f, -0.577f );
                        e.p2.N = __Global.xvBuilder( -0.577f, -0.577f, -0.577f );
                        e.p3.N = __Global.xvBuilder( 0.577f, -0.577f, -0.577f );
                        v0.N = __Global.xvBuilder( 0.577f, 0.577f, 0.577f );
                        v1.N = __Global.xvBuilder( -0.577f, 0.577f, 0.577f );
                        v2.N = __Global.xvBuilder( -0.577f, -0.577f, 0.577f );
                        v3.N = __Global.xvBuilder( 0.577f, -0.577f, 0.577f );
                    }


                    addToMPatchBufC( e.p0, e.p3, e.p1 );
                    addToMPatchBufC( e.p1, e.p3, e.p2 );
                    addToMPatchBufC( v1, v2, v0 );
                    addToMPatchBufC( v0, v2, v3 );

                    addToMPatchBufC( v0, e.p0, v1 );
                    addToMPatchBufC( v1, e.p0, e.p1 );
                    addToMPatchBufC( v1, e.p1, v2 );
                    addToMPatchBufC( v2, e.p1, e.p2 );
                    addToMPatchBufC( v2, e.p2, v3 );
                    addToMPatchBufC( v3, e.p2, e.p3 );
                    addToMPatchBufC( v3, e.p3, v0 );
                    addToMPatchBufC( v0, e.p3, e.p0 );

                    rz = e.p1.P.Z;

                    break;

                case DRAROVEL_MarkerStyle.Circle:
                    rz = defPoint1( ref e );

                    break;

                case DRAROVEL_MarkerStyle.Cross:
                    rz = defPointType_C_T( ref e, true );

                    break;

                case DRAROVEL_MarkerStyle.DiagCross:
                    rz = defPointType_C_T( ref e, false );

                    break;

                // TriangleUp doubles r and builds a tetrahedron with its base at z - 0.2041r and
                // its apex at z + 0.6124r. The vertices average to about z, since (3 * -0.2041 +
                // 0.6124) / 4 is roughly 0. The apex Z is returned.
                case DRAROVEL_MarkerStyle.TriangleUp:
                    e.r = 2 * e.r;
                    e.p0.P = __Global.xvBuilder( (float)( e.x ), (float)( e.y - 0.40825 * e.r ), (float)( e.z - 0.2041 * e.r ) ); e.p0.Color = e._color;
                    e.p1.P = __Global.xvBuilder( (float)( e.x + 0.40825 * e.r ), (float)( e.y + 0.40825 * e.r ), (float)( e.z - 0.2041 * e.r ) ); e.p1.Color = e._color;
                    e.p2.P = __Global.xvBuilder( (float)( e.x - 0.40825 * e.r ), (float)( e.y + 0.40825 * e.r ), (float)( e.z - 0.2041 * e.r ) ); e.p2.Color = e._color;
                    e.p3.P = __Global.xvBuilder( (float)( e.x ), (float)( e.y ), (float)( e.z + 0.6124 * e.r ) ); e.p3.Color = e._color;
                    e.p0.N = triangleNormal( e.p1.P, e.p2.P, e.p3.P );
                    e.p1.N = triangleNormal( e.p2.P, e.p0.P, e.p3.P );
                    e.p2.N = triangleNormal( e.p2.P, e.p3.P, e.p0.P );
                    e.p3.N = triangleNormal( e.p0.P, e.p1.P, e.p2.P );
                    addToMPatchBufC( e.p0, e.p2, e.p1 );
                    addToMPatchBufC( e.p1, e.p3, e.p0 );
                    addToMPatchBufC( e.p2, e.p3, e.p1 );
                    addToMPatchBufC( e.p0, e.p3, e.p2 );

                    rz = e.p3.P.Z;

                    break;

                // Every other style is the same tetrahedron flipped, apex down. The return value
                // is the Z of the upper base plane.
                default:
                    e.r = 2 * e.r;
                    e.p0.P = __Global.xvBuilder( (float)( e.x ), (float)( e.y - 0.40825 * e.r ), (float)( e.z + 0.2041 * e.r ) ); e.p0.Color = e._color;
                    e.p1.P = __Global.xvBuilder( (float)( e.x + 0.40825 * e.r ), (float)( e.y + 0.40825 * e.r ), (float)( e.z + 0.2041 * e.r ) ); e.p1.Color = e._color;
                    e.p2.P = __Global.xvBuilder( (float)( e.x - 0.40825 * e.r ), (float)( e.y + 0.40825 * e.r ), (float)( e.z + 0.2041 * e.r ) ); e.p2.Color = e._color;
                    e.p3.P = __Global.xvBuilder( (float)( e.x ), (float)( e.y ), (float)( e.z - 0.6124 * e.r ) ); e.p3.Color = e._color;
                    e.p0.N = triangleNormal( e.p1.P, e.p2.P, e.p3.P );
                    e.p1.N = triangleNormal( e.p2.P, e.p0.P, e.p3.P );
                    e.p2.N = triangleNormal( e.p2.P, e.p3.P, e.p0.P );
                    e.p3.N = triangleNormal( e.p0.P, e.p1.P, e.p2.P );
                    addToMPatchBufC( e.p1, e.p2, e.p0 );
                    addToMPatchBufC( e.p0, e.p3, e.p1 );
                    addToMPatchBufC( e.p1, e.p3, e.p2 );
                    addToMPatchBufC( e.p2, e.p3, e.p0 );

                    rz = e.p0.P.Z;

                    break;
            }

            return rz;
        }

        /// <summary>
        /// Moves every even-indexed (base) vertex to _val and lowers the following odd (top) vertex
        /// by the same amount, so each pair keeps its height. For example, with base 5, top 8 and
        /// _val 2, h = 3, giving base 2 and top 5. Mode 0 edits _pardata and any other mode edits
        /// _cbuffer; only _val is read.
        /// </summary>
        protected internal void adjustBasement(
          int _mode,
          ref DRAROVEL_Renderer3DVertex[] _pardata,
          ref DRAROVEL_Renderer3DVertex[] _cbuffer,
          int _j,
          int _k,
          double _val,
          double _val1
        )
        {
            int i, j;
            double h = 0;

            // Covers indices 0.._k - 1. An odd vertex reuses h from the even vertex before it, so
            // the array must start with a base vertex.
            j = _k - 1;
            if( _mode == 0 )
            {
                for( i = 0; i <= j; ++i )
                {
                    if( i % 2 == 0 )
                    {
                        h = _pardata[i].P.Z - _val;
                        _pardata[i].P.Z = (float)_val;
                    }
                    else
                        _pardata[i].P.Z = (float)( _pardata[i].P.Z - h );
                }

            } else
            for( i = 0; i <= j; ++i )
                if( i % 2 == 0 )
                {
                    h = _cbuffer[i].P.Z - _val;
                    _cbuffer[i].P.Z = (float)_val;
                }
                else
                    _cbuffer[i].P.Z = (float)( _cbuffer[i].P.Z - h );
        }

        /// <summary>
        /// Sends the odd (top) vertices of a pair array to the roof tessellator with X negated.
        /// Each vertex's d2 is its height above the preceding base vertex. _dir chooses forward or
        /// reverse order, which changes the ring's winding.
        /// </summary>
        protected internal void loadMesh( int _part, DRAROVEL_Renderer3DVertex[] _pardata, int _k, bool _dir )
        {
            int i, j;
            float pd;
            double d2;

            // The highest index examined is _k - 2, so at most the odd indices up to _k - 2 are
            // used.
            j = _k - 2;
            if( _dir )
            {
                for( i = 1; i <= j; ++i )
                    if( i % 2 != 0 )
                    {
                        pd = _pardata[i - 1].P.Z;
                        if( pd == _pardata[i].P.Z )
                            d2 = 0;
                        else
                            d2 = _pardata[i].P.Z - pd;

                        ( this.oPolyRoof as DRAROVEL_Tessellation ).AddVertex(
                                   _part,
                                   -_pardata[i].P.X, _pardata[i].P.Y,
                                   _pardata[i].P.Z, d2
                               );
                    }
            }
            else
            {
                for( i = j; i >= 1; --i )
                    if( i % 2 != 0 )
                    {
                        pd = _pardata[i - 1].P.Z;
                        if( pd == _pardata[i].P.Z )
                            d2 = 0;
                        else
                            d2 = _pardata[i].P.Z - pd;

                        ( this.oPolyRoof as DRAROVEL_Tessellation ).AddVertex(
                                   _part,
                                   -_pardata[i].P.X, _pardata[i].P.Y,
                                   _pardata[i].P.Z, d2
                               );
                    }
            }
        }

        /// <summary>
        /// Expands a triangle strip into separate triangles: _tri triangles need _tri + 2 vertices.
        /// For example, _tri = 3 gives (0, 1, 2), (1, 2, 3) and (2, 3, 4). _part picks the roof
        /// (CR) or wall (CW) colour buffer, which is allocated on first use.
        /// </summary>
        protected internal void triStripToListC( bool _part,
                                     DRAROVEL_Renderer3DVertex[] _pardata,
                                     int _tri )
        {
            if( _part )
            {
                if( vTLBufCR.TriLst == null || vTLBufCR.TriLst.Length == 0 )
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufCR.TriLst,
                                                   this.videoVertexBufferSize );
            }
            else
            {
                if( vTLBufCW.TriLst == null || vTLBufCW.TriLst.Length == 0 )
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufCW.TriLst,
                                                   this.videoVertexBufferSize );
            }

            int i;
            DRAROVEL_Renderer3DVertex p1, p2, p3;

            for( i = 0; i <= _tri - 1; ++i )
            {
                p1 = _pardata[i];
                p2 = _pardata[i + 1];
                p3 = _pardata[i + 2];

                if( _part )
                    addToVTLBufC( _part, ref vTLBufCR, p1, p2, p3 );
                else
                    addToVTLBufC( _part, ref vTLBufCW, p1, p2, p3 );
            }
        }

        /// <summary>
        /// Copies an existing triangle list, three vertices per triangle, so _pardata needs 3 *
        /// _tri entries. For example, _tri = 2 gives (0, 1, 2) and (3, 4, 5).
        /// </summary>
        protected internal void triListToListC( bool _part,
                                    DRAROVEL_Renderer3DVertex[] _pardata, int _tri )
        {
            if( _part )
            {
                if( vTLBufCR.TriLst == null || vTLBufCR.TriLst.Length == 0 )
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufCR.TriLst,
                                                   this.videoVertexBufferSize );
            }
            else
            {
                if( vTLBufCW.TriLst == null || vTLBufCW.TriLst.Length == 0 )
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufCW.TriLst,
                                                   this.videoVertexBufferSize );
            }

            int i, j = 0;
            DRAROVEL_Renderer3DVertex p1, p2, p3;

            for( i = 0; i <= _tri - 1; ++i )
            {
                p1 = _pardata[j];
                p2 = _pardata[j + 1];
                p3 = _pardata[j + 2];

                if( _part )
                    addToVTLBufC( _part, ref vTLBufCR, p1, p2, p3 );
                else
                    addToVTLBufC( _part, ref vTLBufCW, p1, p2, p3 );

                j += 3;
            }

        }

        /// <summary>
        /// Textured version of the strip expansion for the TR/TW buffers. The Subset array is sized
        /// one third of the vertex capacity plus one, e.g. 3000 vertices gives 1001.
        /// </summary>
        protected internal void triStripToListT( bool _part, DRAROVEL_Renderer3DVertex[] _pardata, int _tri )
        {
            int i;
            DRAROVEL_Renderer3DVertex p1, p2, p3;
            int sublen;

            // allocate for trianglestrip texturing (one extra for the last actual set)
            if( _part )
            {
                if( this.vTLBufTR.TriLst == null || this.vTLBufTR.TriLst.Length == 0 )
                {
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufTR.TriLst, videoVertexBufferSize );
                    sublen = (int)( Math.Truncate( videoVertexBufferSize / 3.0 ) + 1 );
                    Array.Resize<int>( ref vTLBufTR.Subset, sublen );
                }
            }
            else
            {
                if( this.vTLBufTW.TriLst == null || this.vTLBufTW.TriLst.Length == 0 )
                {
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufTW.TriLst, videoVertexBufferSize );
                    sublen = (int)( Math.Truncate( videoVertexBufferSize / 3.0 ) + 1 );
                    Array.Resize<int>( ref vTLBufTW.Subset, sublen );
                }
            }

            for( i = 0; i <= _tri - 1; ++i )
            {
                p1 = _pardata[i];
                p2 = _pardata[i + 1];
                p3 = _pardata[i + 2];

                if( _part )
                    addToVTLBufT( _part, ref vTLBufTR, p1, p2, p3 );
                else
                    addToVTLBufT( _part, ref vTLBufTW, p1, p2, p3 );
            }
        }

        /// <summary>
        /// Textured version of the list copy. It steps k by 3 per triangle, as triListToListC does.
        /// </summary>
        protected internal void triListToListT( bool _part, DRAROVEL_Renderer3DVertex[] _pardata, int _tri )
        {
            int i, k;
            DRAROVEL_Renderer3DVertex p1, p2, p3;
            int sublen;

            // allocate for trianglestrip texturing
            if( _part )
            {
                if( this.vTLBufTR.TriLst == null || this.vTLBufTR.TriLst.Length == 0 )
                {
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufTR.TriLst, videoVertexBufferSize );
                    sublen = (int)( Math.Truncate( videoVertexBufferSize / 3.0 ) + 1 );
                    Array.Resize<int>( ref vTLBufTR.Subset, sublen );
                }
            }
            else
            {
                if( this.vTLBufTW.TriLst == null || this.vTLBufTW.TriLst.Length == 0 )
                {
                    Array.Resize<DRAROVEL_Renderer3DVertex>( ref vTLBufTW.TriLst, videoVertexBufferSize );
                    sublen = (int)( Math.Truncate( videoVertexBufferSize / 3.0 ) + 1 );
                    Array.Resize<int>( ref vTLBufTW.Subset, sublen );
                }
            }

            k = 0;
            for( i = 0; i <= _tri - 1; ++i )
            {
                p1 = _pardata[k];
                p2 = _pardata[k + 1];
                p3 = _pardata[k + 2];

                if( _part )
                    addToVTLBufT( _part, ref vTLBufTR, p1, p2, p3 );
                else
                    addToVTLBufT( _part, ref vTLBufTW, p1, p2, p3 );

                k += 3;
            }
        }

        /// <summary>
        /// Turns a polyline of _lin segments into line pairs (i, i + 1), reading _lin + 1 vertices.
        /// </summary>
        protected internal void linStripToList( DRAROVEL_Renderer3DVertex[] _pardata, int _lin )
        {
            int i;
            DRAROVEL_Renderer3DVertex p, q;

            for( i = 0; i <= _lin - 1; ++i )
            {
                p = _pardata[i];
                q = _pardata[i + 1];

                addToWPLBuf( p, q );
            }
        }
        /// <summary>
        /// Joins every other vertex, (0, 2), (2, 4) and so on, so that along a base/top pair array
        /// only one side is linked. For example, _lin = 5 gives (0, 2) and (2, 4).
        /// </summary>
        protected internal void linStripToList1( DRAROVEL_Renderer3DVertex[] _pardata, int _lin )
        {
            int i = 0;
            DRAROVEL_Renderer3DVertex p, q;

            for(; i + 2 <= _lin - 1;)
            {
                p = _pardata[i]; q = _pardata[i + 2];

                // With renderer 4, colours are carried as texture coordinates; the copies p and q
                // are changed, not the array.
                if( renderer3D == 4 )
                {
                    colorToTexture( p.Color, ref p.Tu, ref p.Tv );

                    colorToTexture( q.Color, ref q.Tu, ref q.Tv );
                }

                addToWPLBuf( p, q );

                i += 2 ;
            }
        }

        /// <summary>
        /// Treats _pardata as independent segments (0, 1), (2, 3) and so on, reading 2 * _lin
        /// vertices.
        /// </summary>
        protected internal void linListToList( DRAROVEL_Renderer3DVertex[] _pardata, int _lin )
        {
            int i, j;
            DRAROVEL_Renderer3DVertex p, q;


            for( i = 0; i <= _lin - 1; ++i )
            {
                j = i * 2;

                p = _pardata[j];
                q = _pardata[j + 1];

                addToWPLBuf( p, q );
            }
        }

        // extent from bufferArray
        protected internal DRAROVEL_Extent shpExt3D(
          DRAROVEL_Renderer3DVertex[] _data,
          int _num
        )
        {
            // With _num = 0 the loop never runs, so the extent comes back inverted (min 3.4E38,
            // max -3.4E38).
            double MinX, MinY, MaxX, MaxY;
            int i;

            MinX = 3.4E38;
            MinY = MinX;

            MaxY = -3.4E38;
            MaxX = MaxY;

            for( i = 0; i <= _num - 1; ++i )
            {
                if( MinX > _data[i].P.X ) MinX = _data[i].P.X;
                if( MinY > _data[i].P.Y ) MinY = _data[i].P.Y;

                if( MaxX < _data[i].P.X ) MaxX = _data[i].P.X;
                if( MaxY < _data[i].P.Y ) MaxY = _data[i].P.Y;
            }

            return __Global.GisExtent( MinX, MinY, MaxX, MaxY );

        }
        /// <summary>
        /// Maps a point to 0..1 texture space across the extent. For example, X range 10..20 and X
        /// = 15 gives 0.5. A zero width or height is replaced by 1 so there is no divide by zero.
        /// </summary>
        protected internal DRAROVEL_Point vectTexVal( DRAROVEL_Extent _ext, DRAROVEL_Point _pnt )
        {
            DRAROVEL_Point result;
            double u, v;

            u = _ext.XMax - _ext.XMin;
            if( u == 0 ) u = 1;

            v = _ext.YMax - _ext.YMin;
            if( v == 0 ) v = 1;

            result.X = ( _pnt.X - _ext.XMin ) / u;
            result.Y = ( _pnt.Y - _ext.YMin ) / v;

            return result;
        }

        // range of Z from bufferArray
        protected internal DRAROVEL_Point zRange(
          DRAROVEL_Renderer3DVertex[] _data,
          int _num
        )
        {
            // Returns the minimum Z in X and the maximum in Y. Empty input leaves the sentinels
            // inverted, as in shpExt3D.
            double MinZ, MaxZ;
            int i;
            DRAROVEL_Point result;

            MinZ = 3.4E38;
            MaxZ = -3.4E38;

            for( i = 0; i <= _num - 1; ++i )
            {
                if( MinZ > _data[i].P.Z ) MinZ = _data[i].P.Z;

                if( MaxZ < _data[i].P.Z ) MaxZ = _data[i].P.Z;
            }

            result.X = MinZ;
            result.Y = MaxZ;

            return result;
        }

        #endregion //private

    } //end DRAROVEL_Renderer3DAbstract abstract class

    #endregion //DRAROVEL_Renderer3DAbstract
} //end namespace
