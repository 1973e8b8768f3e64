/*
 * Turns cached vector shapes into vertex data for 3D drawing. doSimplify2 thins the vertices of
 * arcs and polygons and drops shapes that are too small on screen. checkGeometrySize rejects
 * shapes whose vertex counts exceed limits derived from videoVertexBufferSize. drawShapeFromCache
 * dispatches each shape by type and polls the hourglass. The polygon and arc drawers map every
 * point into roughExtent space, sample DEM heights, and build a bottom/top vertex pair per point.
 * They set renderer fields such as noRoof, noWall, minTerrainZ and srcShpType before handing the
 * vertices to wall, edge, roof and basement helpers, and finally store LabelZ and LabelB on the
 * shape.
 */
using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
	public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Shapes other than Arc and Polygon come back unchanged. For each part, the first and last
		/// points are always added, and an intermediate point is added only when sHI of the last
		/// kept point and that point returns true. The result is null when the source's projected
		/// extent is too small; otherwise it is a copy of the source carrying the thinned geometry.
		/// </summary>
		protected internal DRAROVEL_Shape doSimplify2(DRAROVEL_Shape _shp)
		{
			DRAROVEL_Extent ext2 ;
			double exDis  ;
			int i, j ;
			DRAROVEL_Point3D ptt, ptt2, ptt3 ;
			bool bSplit ;

			ptt = default(DRAROVEL_Point3D);
			ptt3 = ptt;
			bSplit = true;

			DRAROVEL_Shape shpS = null;

			if ((_shp.ShapeType != DRAROVEL_ShapeType.Arc) && (_shp.ShapeType != DRAROVEL_ShapeType.Polygon))
				return _shp;

			switch(_shp.ShapeType)
			{
				case  DRAROVEL_ShapeType.Polygon : shpS = new DRAROVEL_ShapePolygon(null, null, false, 0, currentVL, DRAROVEL_DimensionType.XYZM);
					break;
				case  DRAROVEL_ShapeType.Arc : shpS = new DRAROVEL_ShapeArc(null, null, false, 0, currentVL, DRAROVEL_DimensionType.XYZM);
					break;
			}

			// The extent lock is released in the finally block, so the new shape is unlocked even
			// if reading points throws.
			shpS.Lock( DRAROVEL_Lock.Extent ) ;

			try
			{
			for (i = 0; i <= ((_shp.GetNumParts()) - (1)); ++i)
			{
				shpS.AddPart() ;
				for (j = 0; j <= ((_shp.GetPartSize(i)) - (1)); ++j)
	            {
	                ptt = _shp.GetPoint3D( i, j );
					if(j == 0)
					{
							shpS.AddPoint3D(ptt);
							ptt2 = ptt;
							ptt3 = ptt2;
							bSplit = true;
					}
					else if (j == (_shp.GetPartSize(i)) - (1))
					{
						shpS.AddPoint3D(ptt);
					}
					else
					{
						bSplit = sHI (ptt3, ptt);
					}
				  if (j < (_shp.GetPartSize(i)) - (1))
				  {
					  if(bSplit)
					  {
							ptt3 = ptt;
						  	shpS.AddPoint3D(ptt);
					  }
				  }
				}
			}
			}
			finally
				{
				shpS.Unlock() ;

				// The size test measures the source shape's projected extent diagonal, not the
				// thinned shape's. Example: a 3 by 4 extent gives a diagonal of 5, which is under
				// a threshold of 6 (pixSize 2 times iVectorSmartSize 3), so null is returned.
				ext2 = _shp.ProjectedExtent ;
				exDis = LorlaRel.RTL.__Global.Sqrt((ext2.XMax - ext2.XMin) * (ext2.XMax - ext2.XMin) + (ext2.YMax - ext2.YMin) * (ext2.YMax - ext2.YMin));
				if (exDis < (pixSize * iVectorSmartSize))
				{
					// The thinned shape is released through FreeObject, and the method returns
					// null, so callers must handle a null result.
					object __o = shpS;
					shpS = (DRAROVEL_Shape)__o;
					LorlaRel.RTL.__Global.FreeObject(ref __o);

					shpS = null;
				}
				else
				{
					// Copying the source keeps its non-geometry attributes, while Reset and
					// CopyGeometry give the copy the thinned points.
					Object shpTemp = _shp.CreateCopy();
					((DRAROVEL_Shape)shpTemp).Reset();
					((DRAROVEL_Shape)shpTemp).CopyGeometry(shpS);
					object __o = shpS;
					shpS = (DRAROVEL_Shape)__o;
					LorlaRel.RTL.__Global.FreeObject(ref __o);

					shpS = ((DRAROVEL_Shape)shpTemp);
				}
				}

			return shpS;
		}

		/// <summary>
		/// The limits depend on shape type. For an arc wider than 1 pixel, each part must stay
		/// below videoVertexBufferSize/4 - 2. For a thinner arc, each part must stay below
		/// videoVertexBufferSize/2. For any other type, the total point count over all parts must
		/// stay below videoVertexBufferSize/2. Example: with a buffer size of 4000, a wide arc part
		/// fails at 998 points. On failure, errorMsg names the layer and the shape Uid, and the
		/// method returns false.
		/// </summary>
		protected internal bool checkGeometrySize( DRAROVEL_Shape _shp )
		{
			int j, k;

			if (_shp.ShapeType == DRAROVEL_ShapeType.Arc)
			{
				if (oGIS.TwipsToPixels(_shp.Params.Line.Width) > 1)
				{
					for (k = 0; k <= ((_shp.GetNumParts()) - (1)); ++k)
					{
					    if (_shp.GetPartSize(k) >= ((videoVertexBufferSize / 4.0) - 2.0))
					    {
					        errorMsg = LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_3D_GEOMETRYSIZE), new object[]{currentVL.Name, _shp.Uid});
					        return false;
					    }
					}
				}
				else
				{
					for (k = 0; k <= ((_shp.GetNumParts()) - (1)); ++k)
					{
					    if (_shp.GetPartSize(k) >= (videoVertexBufferSize / 2.0))
					    {
					        errorMsg = LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_3D_GEOMETRYSIZE), new object[]{currentVL.Name, _shp.Uid});
					        return false;
					    }
					}
				}
			}
			else
			{
				j = 0;
				for (k = 0; k <= ((_shp.GetNumParts()) - (1)); ++k)
					j += _shp.GetPartSize(k);

				if (j >= (videoVertexBufferSize / 2.0))
				{
					errorMsg = LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_3D_GEOMETRYSIZE), new object[]{currentVL.Name, _shp.Uid});
					return false;
				}

			}

			return true;
		}

		/// <summary>
		/// The argument must be a DRAROVEL_Renderer3DShape, because the as-cast result is used
		/// without a null check. Types not listed in the switch draw nothing. _abort becomes true
		/// when a draw helper returns false.
		/// </summary>
		protected internal void drawShapeFromCache( System.Object _shp, ref bool _abort)
		{
			DRAROVEL_Renderer3DShape rs = _shp as DRAROVEL_Renderer3DShape;
			_abort = false;
			switch(rs.ShapeType)
			{
			   case  DRAROVEL_ShapeType.Polygon :
					if (!drawPolyFromCache( rs )) _abort = true ;
					break;
			   case  DRAROVEL_ShapeType.Arc :
					if (!drawArcFromCache( rs )) _abort = true ;
					break;
			   case  DRAROVEL_ShapeType.Point :
					if (!drawPointFromCache( rs )) _abort = true ;
					break;
			   case DRAROVEL_ShapeType.MultiPoint:
					if (!drawPointFromCache( rs )) _abort = true ;
					break;
			}

		  // The hourglass is polled only every 1000th shape, which keeps the check cheap; when it
		  // asks to stop, _abort is set and the method returns early.
		  if (((shpNo) % (1000)) == 0)
		  {
			  // When renderer3D is 4, the hourglass is not polled at all.
			  if (renderer3D != 4)
				if (oGIS.HourglassShake()) { _abort = true; return; }
		  }

		}

		/// <summary>
		/// Builds wall, edge and roof geometry for an extruded polygon. Each point becomes two
		/// vertices: a bottom one on the terrain or at a Z-based height, and a top one raised by
		/// the point's M value. Returns false only when drawPolygonRoof fails; a null shape returns
		/// true, so drawing continues.
		/// </summary>
		protected internal bool drawPolyFromCache( System.Object _shp )
		{
			Dq frame = default(Dq);
			DRAROVEL_Renderer3DVertex[] bparts = null;
		    int i, j, n, m;
		    int demX, demY;
			DRAROVEL_ShapeType lingua;
			DRAROVEL_Point3D ptt, ptt3 = default(DRAROVEL_Point3D);
			double xx, yy;
		  uint color, edge;
		  DRAROVEL_Color lp;
		  byte r, g, b;
		  DRAROVEL_Renderer3DShape s;
			uint tt;
		  double ii;
		  double nWH, minWH;
		  DRAROVEL_Color arColor;
		  bool isSimple;
		  double zAdj;
		  int radZ;
		  bool bClk;
		  DRAROVEL_Color shpC;

		  if (_shp == null) return true;

		  ii = 0 ;
		  minWH = 0 ;
		  nWH = 0;
		  isSimple = true;

		  s = ( _shp as DRAROVEL_Renderer3DShape ) ;
		  shpGround = s.Ground;
		  shpBasement = s.Basement;

			// Layer transparency in percent becomes an alpha value. Example: 50 gives 127.5, and
			// TruncS reduces that to 127.
			tt = (uint)((System.Double)LorlaRel.RTL.__Global.TruncS((currentVL.Transparency / 100.0 * 255.0)));
			// minTerrainZ and minShpZ start near the float maximum so the first vertex always sets the lowest
			// bottom and top height.
			minTerrainZ = 3.4e+38;
			minShpZ = 3.4e+38;

			lingua = s.ShapeType ;

			srcShpType = lingua;

			radZ = -1;

			lp = s.OutlineColor;
			r = lp.R;
			g = lp.G;
			b = lp.B;
			// When renderer3D is 2, red and blue are passed to color2ARGB in reversed order.
			if (renderer3D == 2)
			{
        		edge = color2ARGB(tt, b, g, r);
			}
			else
			{
        		edge = color2ARGB(tt, r, g, b);
			}

			// edColor is stored before the selection override below, so it keeps the outline color
			// even when edge is later replaced.
			edColor = edge;

			lp = s.Color;
			r = lp.R;
			g = lp.G;
			b = lp.B;
			if (renderer3D == 2)
			{
        		color = color2ARGB(tt, b, g, r);
			}
			else
			{
        		color = color2ARGB(tt, r, g, b);
			}

			if (!s.ShowCeiling)
				noRoof = true;
			else
				noRoof = false;

			if (!s.ShowWalls)
				noWall = true;
			else
				noWall = false;

			if(LorlaRel.RTL.__Global.IsStringEmpty(s.Texture))
				arBmp = false;
			else
				arBmp = true;

			if(LorlaRel.RTL.__Global.IsStringEmpty(s.OutlineTexture))
				ouBmp = false;
			else
				ouBmp = true;

			// A selected shape uses the selection color and selection transparency for both fill
			// and edge.
			if (s.IsSelected)
			{
				lp = oGIS.SelectionGisColor;
				r = lp.R;
				lp = oGIS.SelectionGisColor;
				g = lp.G;
				lp = oGIS.SelectionGisColor;
				b = lp.B;
				if (renderer3D == 2)
				{
				    color = color2ARGB((byte)LorlaRel.RTL.__Global.TruncS((oGIS.SelectionTransparency / 100.0 * 255.0)), b, g, r);
				}
				else
				{
				    color = color2ARGB((byte)LorlaRel.RTL.__Global.TruncS((oGIS.SelectionTransparency / 100.0 * 255.0)), r, g, b);
				}

				edge = color;
			}

		    (oPolyRoof as DRAROVEL_Tessellation).Reset();

			zAdj = 0;
			bClk = true;

		    shpC = extractColorFromShape( 1 );
		    arColor = extractColorFromShape( 3 );

			// Each part's buffer holds two vertices per point: bottom vertices at even indexes and
			// top vertices at odd indexes.
			for (i = 0; i <= ((s.GetNumParts()) - (1)); ++i)
			{
				n = 2 * s.GetPartSize(i);
				Array.Resize<DRAROVEL_Renderer3DVertex>(ref frame.pardata, n);

				j = 0;
				m = 0;

				while (m < s.GetPartSize(i))
				{
					ptt = s.GetPoint3D(i, m);
				    // Z or M values beyond ±1e30 are treated as missing and set to 0.
				    if ((ptt.M < -1.0E+30) || (ptt.M > 1.0E+30)) ptt.M = 0.0;
				    if ((ptt.Z < -1.0E+30) || (ptt.Z > 1.0E+30)) ptt.Z = 0.0;

					// Only part 0 feeds the cross-product sum that decides orientation. The
					// closing edge counts only if the ring repeats its first point. Example: for
					// (0,0),(1,0),(1,1),(0,1) the terms are 0, 1 and 1, giving a sum of 2, so bClk
					// becomes false.
					if (i == 0)
					{
						if (m > 0)
							zAdj += ptt3.X * ptt.Y - ptt.X * ptt3.Y;
						ptt3 = ptt;
					}

					ptt.Z = ptt.Z * s.ScaleZ;
					ptt.M = ptt.M * s.ScaleM;
					if (ptt.M != 0) isSimple = false;

			  // xx and yy are fractions measured from the max edges of vectExtent. Example: X from
			  // 0 to 100 with ptt.X 25 gives xx = 0.75; with roughExtent X from -1 to 1, P.X = 1 -
			  // 0.75*2 = -0.5.
			  xx = ((vectExtent.XMax - ptt.X) / (vectExtent.XMax - vectExtent.XMin));
			  yy = ((vectExtent.YMax - ptt.Y) / (vectExtent.YMax - vectExtent.YMin));
			  frame.pardata[j].P.X = ((float)(roughExtent.XMax - xx * (roughExtent.XMax - roughExtent.XMin)));
			  frame.pardata[j].P.Y = ((float)(roughExtent.YMin + yy * (roughExtent.YMax - roughExtent.YMin)));
			  if (renderer3D != 1) frame.pardata[j].P.Y = -frame.pardata[j].P.Y;

			  // Converts the fractions to DEM grid cells. Example: demFrameSize 512 and xx 0.75
			  // give demX = 512 - 384 = 128. Cells outside the grid, including its last row and
			  // column, use defaultZ.
			  demX = ((int)(demFrameSize - LorlaRel.RTL.__Global.TruncS(xx * demFrameSize)));
			  demY = ((int)LorlaRel.RTL.__Global.TruncS(yy * demFrameSize));
			  if ((demY < 0) || (demY >= demFrameSize - 1) || (demX < 0) || (demX >= demFrameSize - 1))
			  {
				frame.pardata[j].P.Z = defaultZ;
			  }
			  else
			  {
				frame.pardata[j].P.Z = zValue(demX, demY);
			  }

			  //wysokosc
			  if (shpGround == DRAROVEL_3DGroundType.AboveDem)
				  	frame.pardata[j].P.Z = (float)(frame.pardata[j].P.Z + projFactor * ptt.Z * zFactor / zUnit);
			  else if (shpGround == DRAROVEL_3DGroundType.AboveZero)
					frame.pardata[j].P.Z = (float)(projFactor*(ptt.Z - zLevel)* zFactor / zUnit);

			  // minTerrainZ tracks the lowest bottom vertex and minShpZ the lowest top vertex;
			  // both go to adjustBasement.
			  if (frame.pardata[j].P.Z < minTerrainZ) minTerrainZ = frame.pardata[j].P.Z;

			  frame.pardata[j].Color = edge;
			  if ( j >= 1 )
			  {
				// Adds the distance from the previous bottom vertex, two slots back. nWH is not
				// reset between parts, so it sums the footprint length of the whole shape for
				// texture mapping.
				nWH += LorlaRel.RTL.__Global.Sqrt((LorlaRel.RTL.__Global.Sqr(frame.pardata[j].P.X - frame.pardata[j-2].P.X) + LorlaRel.RTL.__Global.Sqr(frame.pardata[j].P.Y - frame.pardata[j-2].P.Y)));
			  }

			  j += 1;

			  // The top vertex rises above the bottom by projFactor*M*mFactor/zUnit. Example: with
			  // each factor 1, an M of 10 puts the top 10 above the bottom.
			  frame.pardata[j].P.Z = (float)(frame.pardata[j-1].P.Z + projFactor * (ptt.M * mFactor) / zUnit);

			  if (frame.pardata[j].P.Z < minShpZ) minShpZ = frame.pardata[j].P.Z;

			  frame.pardata[j].Color = edge;
			  frame.pardata[j].P.X = frame.pardata[j-1].P.X;
			  frame.pardata[j].P.Y = frame.pardata[j-1].P.Y;

			  j += 1;
			  m += 1;
			}
			  // The orientation found from part 0 decides whether kHC is applied to every part.
			  if (i == 0)
			  {
				if (zAdj < 0) bClk = true;
				else
				  bClk = false;
			  }

			  //kolejnosc wierzcholkow
			  if (renderer3D == 1)
			  {
				// renderer3D 1 calls kHC when bClk is false; other renderers call it when bClk is
				// true.
				if (!bClk)
				  kHC(ref frame, j);
			  }
			  else
			  {
				if (bClk)
				  kHC(ref frame, j);
			  }

			  setShpN(j, ref frame.pardata);

			  //kontrola poziomu bazowego basementu
			  if (shpBasement == DRAROVEL_3DBasementType.Lowest)
			  {
				if ((shpGround == DRAROVEL_3DGroundType.OnDem) || (shpGround == DRAROVEL_3DGroundType.AboveDem))
					adjustBasement( 0, ref frame.pardata, ref bparts, 0, j, minTerrainZ, minShpZ );
			  }

				// The label heights come from the first vertex pair and are overwritten for each
				// part, so the last part's values are the ones stored.
				ii = frame.pardata[1].P.Z;
				minWH = frame.pardata[0].P.Z;

				if(srcShpType == DRAROVEL_ShapeType.Polygon)
				{
					if (!noRoof)
						loadMesh(i, frame.pardata, j, true);
				}

			  	// isSimple stays false once any point has a nonzero M, so walls are drawn only for
			  	// shapes with some height.
			  	if (!isSimple && (j > 1) && (!noWall) )
			  	{
					if(!ouBmp)
					{
				  		fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLCOLOR, s.Uid, i, shpC);
			  			triStripToListC(false, frame.pardata, j - 2 );
					}
					else
					{
						fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLTEXTURE, s.Uid, i, arColor);
						drawVectorTexture ( s, false, frame.pardata, 1, j , nWH );
					}
			  	}

				//krawedzie
				if (vectorEdges)
				{
				  drawVectorEdges( j, ref frame.pardata );
				}
			}

			// The roof is drawn once, after every part has been loaded. A failure there returns
			// false, which makes drawShapeFromCache abort.
			if(!noRoof)
			{
				if(!arBmp)
			  		fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_ROOFCOLOR, s.Uid, 0, extractColorFromShape( 2 ) );
				else
			  		fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_ROOFTEXTURE, s.Uid, 0, extractColorFromShape( 4 ) );

				if (!drawPolygonRoof ( color, radZ, s, true )) return false ;
			}

		  s.LabelZ = ii;
		  s.LabelB = minWH;

		  return true ;
		}

		/// <summary>
		/// Builds geometry for a line shape, using the same bottom/top vertex pairs as polygons.
		/// When Size exceeds 1, the line is widened into a strip with a roof, or drawn as a
		/// volumetric line. Otherwise it becomes walls when some M is nonzero, or a flat baseline
		/// when none is.
		/// </summary>
		protected internal bool drawArcFromCache( System.Object _shp )
		{
		  int i, j, k, m;
		  int demX, demY;
			DRAROVEL_Renderer3DVertex[] pardata = null;
			DRAROVEL_Renderer3DVertex[] bparts = null;

			int num, n;
			DRAROVEL_ShapeType lingua;
			DRAROVEL_Point3D ptt;
			double xx, yy;
		  uint color, edge;
		  bool ppp, pppd;
		  byte r, g, b;
		  DRAROVEL_Renderer3DShape s;
			uint tt ;
		  double nWH;
		  double pixS;
		  int radZ;
		  double dLabB, dBase;
		  bool bSimp ;
		  DRAROVEL_Color lp, fc, wc, tc, vl, hl;

		  if (_shp == null) return true;

		  dLabB = 0 ;
		  dBase = 0 ;
		  radZ = 0 ;
		  nWH = 0;

		  s = ( _shp as DRAROVEL_Renderer3DShape ) ;
		  shpGround = s.Ground;
		  shpBasement = s.Basement;

			tt = (uint)((System.Double)LorlaRel.RTL.__Global.TruncS((currentVL.Transparency / 100.0 * 255.0)));
			minTerrainZ = 3.4e+38;
			minShpZ = 3.4e+38;

			lingua = s.ShapeType ;

			srcShpType = lingua;

			ppp = false;
			bSimp = true;

			lp = s.OutlineColor;
			r = lp.R;
			g = lp.G;
			b = lp.B;
			if (renderer3D == 2)
			{
        		edge = color2ARGB(tt, b, g, r);
			}
			else
			{
        		edge = color2ARGB(tt, r, g, b);
			}

			lp = s.Color;
			r = lp.R;
			g = lp.G;
			b = lp.B;
			if (renderer3D == 2)
			{
        		color = color2ARGB(tt, b, g, r);
			}
			else
			{
        		color = color2ARGB(tt, r, g, b);
			}

		  // pixS scales the line width and grows by scrRatio when that ratio exceeds 1.
		  pixS = getPrinterPixelSize ( dRadius ) ;
		  if (scrRatio > 1) pixS *= scrRatio ;

			if (!s.ShowCeiling)
				noRoof = true;
			else
				noRoof = false;

			if (!s.ShowWalls)
				noWall = true;
			else
				noWall = false;

			if(LorlaRel.RTL.__Global.IsStringEmpty(s.Texture))
				arBmp = false;
			else
				arBmp = true;

			if(LorlaRel.RTL.__Global.IsStringEmpty(s.OutlineTexture))
				ouBmp = false;
			else
				ouBmp = true;

			if (s.IsSelected)
			{
				lp = oGIS.SelectionGisColor;
				r = lp.R;
				lp = oGIS.SelectionGisColor;
				g = lp.G;
				lp = oGIS.SelectionGisColor;
				b = lp.B;
				if (renderer3D == 2)
				{
				    color = color2ARGB((byte)LorlaRel.RTL.__Global.TruncS((oGIS.SelectionTransparency / 100.0 * 255.0)), b, g, r);
				}
				else
				{
				    color = color2ARGB((byte)LorlaRel.RTL.__Global.TruncS((oGIS.SelectionTransparency / 100.0 * 255.0)), r, g, b);
				}

				edge = color;
			}

		  // For widened lines, pardata gets 4 slots per point plus 2, which exactly fits the 2k+2
		  // vertices that make3dLine produces. Example: 3 points give k = 6 and 14 slots.
		  num = s.Size;

		  fc = extractColorFromShape( 1 );
		  wc = extractColorFromShape( 2 );
		  tc = extractColorFromShape( 3 );
			vl = extractColorFromShape( 4 );

		  hl = extractColorFromShape( 9 );
		  lp = extractColorFromShape( 11 );

			for (i = 0; i <= ((s.GetNumParts()) - (1)); ++i)
			{

			  if (num > 1)
			  {
				n = 4 * s.GetPartSize(i) + 2;
				Array.Resize<DRAROVEL_Renderer3DVertex>(ref pardata, n);
			  }
			  else
			  {
				n = 2 * s.GetPartSize(i);
				Array.Resize<DRAROVEL_Renderer3DVertex>(ref pardata, n);
			  }

			  k = 0;
			  j = 0;
			  pppd = false;
			  // m is the middle point index (5 points give 2); the top height at that point
			  // becomes the label height.
			  m = (int)LorlaRel.RTL.__Global.TruncS((s.GetPartSize(i) / (2.0)));

				while (j < s.GetPartSize(i))
				{
					ptt = s.GetPoint3D(i, j);
				  if ((ptt.M < -1.0E+30) || (ptt.M > 1.0E+30)) ptt.M = 0.0;
				  if ((ptt.Z < -1.0E+30) || (ptt.Z > 1.0E+30)) ptt.Z = 0.0;

					ptt.Z = ptt.Z * s.ScaleZ;
					ptt.M = ptt.M * s.ScaleM;
					if (ptt.M != 0) bSimp = false;

				  xx = ((vectExtent.XMax - ptt.X) / (vectExtent.XMax - vectExtent.XMin));
				  yy = ((vectExtent.YMax - ptt.Y) / (vectExtent.YMax - vectExtent.YMin));
				  pardata[k].P.X = ((float)(roughExtent.XMax - xx * (roughExtent.XMax - roughExtent.XMin)));
				  pardata[k].P.Y = ((float)(roughExtent.YMin + yy * (roughExtent.YMax - roughExtent.YMin)));
				  if (renderer3D != 1) pardata[k].P.Y = -pardata[k].P.Y;

				  demX = ((int)(demFrameSize - LorlaRel.RTL.__Global.TruncS(xx * demFrameSize)));
				  demY = ((int)LorlaRel.RTL.__Global.TruncS(yy * demFrameSize));
				  if ((demY < 0) || (demY >= demFrameSize - 1) || (demX < 0) || (demX >= demFrameSize - 1))
				  {
					pardata[k].P.Z = defaultZ;
				  }
				  else
				  {
					pardata[k].P.Z = zValue(demX, demY);
				  }

				  //wysokosc
				  if (shpGround == DRAROVEL_3DGroundType.AboveDem)
					  	pardata[k].P.Z = (float)(pardata[k].P.Z + projFactor * ptt.Z * zFactor / zUnit);
				  else if (shpGround == DRAROVEL_3DGroundType.AboveZero)
						pardata[k].P.Z = (float)(projFactor*(ptt.Z - zLevel)* zFactor / zUnit);

				  if (pardata[k].P.Z < minTerrainZ) minTerrainZ = pardata[k].P.Z;

				  pardata[k].Color = edge;
				  if ( j >= 1 )
				  {
					nWH += LorlaRel.RTL.__Global.Sqrt((LorlaRel.RTL.__Global.Sqr(pardata[k].P.X - pardata[k-2].P.X) + LorlaRel.RTL.__Global.Sqr(pardata[k].P.Y - pardata[k-2].P.Y)));
				  }

				  k += 1;

				  pardata[k].P.Z = (float)(pardata[k-1].P.Z + projFactor * (ptt.M * mFactor)/ zUnit);

				  if (pardata[k].P.Z < minShpZ) minShpZ = pardata[k].P.Z;

				  pardata[k].Color = edge;
				  pardata[k].P.X = pardata[k-1].P.X;
				  pardata[k].P.Y = pardata[k-1].P.Y;

				  // ppp marks nonzero extrusion on any point, and it is not reset between parts.
				  if (pardata[k-1].P.Z != pardata[k].P.Z) ppp = true;
				  if (j == m) dLabB = pardata[k].P.Z;
				  dBase = pardata[k-1].P.Z;

				  k += 1;
				  j += 1;
				}

			  // A wide line with no M values and hidden walls is drawn volumetrically, and its
			  // label is raised by the drawn width.
			  if (num > 1 && bSimp && noWall)
			  {
					fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_VOLUMETRIC, s.Uid, i, hl);
					drawVolumetricLine ( i, k, pardata, color, s.Size );
					dLabB = dLabB + pixS * s.Size;
			  }
			  else
			  {
				if (num > 1)
				{
					  //przygotowanie geometrii
					  bparts = new DRAROVEL_Renderer3DVertex[2 * k + 2];
					  make3dLine ( s.Size, k, ref bparts, ref pardata, pixS);

					  n = 2 * k + 1 ;
					  for (j = 0; j <= n; ++j)
					  {
						pardata[j].P.X = bparts[j].P.X;
						pardata[j].P.Y = bparts[j].P.Y;
						pardata[j].P.Z = bparts[j].P.Z;
						pardata[j].Color = edge;
					  }

					  // After widening, k counts the strip vertices, and radZ keeps that count for
					  // drawPolyLineRoof.
					  k = k * 2 + 2;
					  radZ = k;

					  pppd = true;

				}

				// Thin lines with height get walls and edges. Thin flat lines get a baseline drawn
				// with lighting switched off around it.
				if (num<=1)
				{
					if (ppp)
					{
						//kontrola poziomu bazowego basementu

						setShpN(k, ref pardata);

						if (shpBasement == DRAROVEL_3DBasementType.Lowest)
						{
							if ((shpGround == DRAROVEL_3DGroundType.OnDem) || (shpGround == DRAROVEL_3DGroundType.AboveDem))
								adjustBasement( 0, ref pardata, ref bparts, 0, k, minTerrainZ, minShpZ );
						}

						//sciany
						if (k > 1 && !noWall)
						{
							if(!ouBmp)
							{
								fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLCOLOR, s.Uid, i, fc);
						  		triStripToListC(false, pardata, k - 2 );
							}
							else
							{
								fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLTEXTURE, s.Uid, i, tc);
								drawVectorTexture ( s, false, pardata, 1, k , nWH );
							}

						}

						//krawedzie
						if (vectorEdges)
						{
							drawVectorEdges( k, ref pardata );
						}
					}
					else
					{
						if (lightSwitch) lightOff();

						//kontrola poziomu bazowego basementu
						if (shpBasement == DRAROVEL_3DBasementType.Lowest)
						{
							if ((shpGround == DRAROVEL_3DGroundType.OnDem) || (shpGround == DRAROVEL_3DGroundType.AboveDem))
								adjustBasement( 0, ref pardata, ref bparts, 0, k, minTerrainZ, minShpZ );
						}

						//podloze
						if (k > 1 && !noRoof)
						{
							// Baseline vertices take the fill color rather than the edge color.
							n = k - 1 ;
						  for (j = 0; j <= n; ++j)
							  pardata[j].Color = color;

							fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_BASELINE, s.Uid, i, lp);
						  linStripToList1( pardata, k - 1 );
						}
						if(lightSwitch) lightOn();
					}
				}
				else
				{
						setShpN(k, ref pardata);

						//kontrola poziomu bazowego basementu
						if (shpBasement == DRAROVEL_3DBasementType.Lowest)
						{
							if ((shpGround == DRAROVEL_3DGroundType.OnDem) || (shpGround == DRAROVEL_3DGroundType.AboveDem))
								adjustBasement( 0, ref pardata, ref bparts, 0, k, minTerrainZ, minShpZ );
						}

						//sciany
						if (k > 1 && !bSimp && !noWall)
						{
							if(!ouBmp)
							{
								fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLCOLOR, s.Uid, i, fc);
						  		triStripToListC(false, pardata, k - 2 );
							}
							else
							{
								fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_WALLTEXTURE, s.Uid, i, tc);
								drawVectorTexture ( s, false, pardata, 1, k , nWH );
							}
						}

						//krawedzie
						if (vectorEdges)
						{
							drawVectorEdges( k, ref pardata );
						}
				}

			  	//podloze
			  	if ((pppd) && (!noRoof))
			  	{
					if(!arBmp)
					{
				  		fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_ROOFCOLOR, s.Uid, i, wc );
					}
					else
					{
				  		fillBufferInfoEntry(E_BUFFER_INFO_ARRAY.BUFFER_INFO_ROOFTEXTURE, s.Uid, i, vl);
					}
				  	drawPolyLineRoof ( radZ, ref pardata, ref bparts, color, ref pppd, ref lingua, s);
			  	}
			  }
			}

		  // LabelZ is the middle point's top height, plus any volumetric raise; LabelB is the last
		  // point's bottom height.
		  s.LabelZ = dLabB;
		  s.LabelB = dBase;

		  return true ;

		}
	}
}
