/*
 * Computes the vertical range and reference level of a 3D scene from a height grid and vector
 * layers, maps the view onto grid coordinates, and builds one vertex strip per grid row.
 * setInitialLevel resets the level sentinels, positions the reference point and camera, then
 * places the base plane one zUnit below rangeExtent.ZMin. calcInitialLevel clips each current
 * vector layer to the visible extent and passes every shape to checkInitialLevel, which projects
 * the shape's lowest and highest points and hands the heights to initZLevel. getVectorExtent and
 * setNormExtent write the shared scrExtent; retGisExtent clamps it and rescales it into gridsExt.
 * fillVertexBuffer fills a strip through getGrdP, fixes texture coordinates in updateDemTexture,
 * then passes the strip to setDemTexture.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Base dynamic 3D renderer class.
	/// </summary>
	public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Returns at once when isLoaded is already set. The flag is set near the end, so one call
		/// does the setup and later calls do nothing.
		/// </summary>
		protected internal virtual void setInitialLevel()
		{
			if ( isLoaded )
				return;

			if ( !noDem )
			{
				if ( !isLoaded )
				{
					// With a height grid and at least one current vector layer, the reference goes
					// on the grid. Otherwise Highest is used.
					if ( curVLSize > 0 )
						referencePointMode = DRAROVEL_Viewer3DReferenceMode.OnDem ;
					else
						referencePointMode = DRAROVEL_Viewer3DReferenceMode.Highest ;
				}
			}
			else
			{
				if ( !isLoaded )
					referencePointMode = DRAROVEL_Viewer3DReferenceMode.Highest ;
			}

			// Sentinels of about float.MaxValue in opposite directions, so the first real value
			// found replaces both bounds.
			zLevel    =  3.4e38 ;
			zLevelMax = -3.4e38 ;

			layersRangeSetting( true ) ;

			// If layersRangeSetting leaves zLevel below -1e37, both levels fall back to the base
			// plane level and the mode is forced to Highest.
			if ( zLevel < -1e37 )
			{
				zLevel    = basePlane.Level ;
				zLevelMax = basePlane.Level ;
				referencePointMode  = DRAROVEL_Viewer3DReferenceMode.Highest ;
			}

			setReferencePoint( referencePointMode, referencePointOffset ) ;
			updateCameraParams() ;
			transformSetting() ;

			// isLoaded is set before the base plane is moved and the basement and sky box textures
			// are built.
			isLoaded = true ;

			// For example, with ZMin 100 and zUnit 5 the base plane sits at 95.
			basePlane.Level  = rangeExtent.ZMin - zUnit ;

			makeBasementTex() ;
			makeSkyBoxTex() ;
		}

		/// <summary>
		/// currentVL is a field, so checkInitialLevel knows which layer the shape it receives came
		/// from. A false result from ForEach stops the loop, and the remaining layers are skipped.
		/// </summary>
		protected internal void calcInitialLevel()
		{
			levelOffset = 0;

			for ( int I = 0 ; I <= curVLSize - 1 ; I++ )
			{
				var lv = curVL[I].Lv ;
				currentVL = lv ;
				// Intersects the visible extent with the layer's projected extent, converts the
				// result back to layer coordinates, then clips it to the layer's own extent before
				// enumerating shapes.
				DRAROVEL_Extent cutExtent = __Global.GisCommonExtent( oGIS.VisibleExtent, currentVL.ProjectedExtent ) ;
				cutExtent = currentVL.UnprojectExtent( cutExtent ) ;

				cutVectExtentL = __Global.GisCommonExtent( cutExtent, currentVL.Extent ) ;

				if ( !( lv.ForEach( cutVectExtentL, "", null, "", true,oGIS.ScaleAsFloat,
					 new DRAROVEL_ForEachShapeEvent( checkInitialLevel ) ) ) )
					return ;
			}
		}

		/// <summary>
		/// Complex shapes are handled by recursing into their parts, so only simple shapes get
		/// locked and measured. _abort is never set here.
		/// </summary>
		protected internal void checkInitialLevel( DRAROVEL_Shape _shp, ref  bool _abort )
		{
			if ( !_shp.Layer.Active )
				return;

			if ( _shp.ShapeType == DRAROVEL_ShapeType.Complex )
			{
				var shpc = ( DRAROVEL_ShapeComplex ) _shp ;
				int sshp = shpc.ShapesCount ;
				for ( int j = 0 ; j <= sshp - 1 ; j++ )
					checkInitialLevel( shpc.GetShape( j ), ref  _abort ) ;
				return ;
			}

			// The projection lock is held while points are read and released at the end of the
			// method.
			_shp.Lock( DRAROVEL_Lock.Projection ) ;

			// The first point supplies X and Y. Z and M are replaced by the shape's minimum when
			// that minimum lies within ±1e30, and values outside that range become 0.
			var p = _shp.GetPoint3D( 0, 0 ) ;

			if ( ( _shp.PointsZMin > -1e30 ) && ( _shp.PointsZMin < 1e30 ) )
				p.Z = _shp.PointsZMin ;

			if ( ( _shp.PointsMMin > -1e30 ) && ( _shp.PointsMMin < 1e30 ) )
				p.M = _shp.PointsMMin ;

			if ( ( p.M < -1e30 ) || ( p.M > 1e30 ) )
				p.M = 0;

			if ( ( p.Z < -1e30 ) || ( p.Z > 1e30 ) )
				p.Z = 0;

			double Z  = p.Z ;
			currentVL.Project3D_Ref( ref p ) ;
			// With bIgnoreEllipsoidHeight set, only X and Y come from the 3D projection and the
			// unprojected height is kept.
			if ( bIgnoreEllipsoidHeight )
				p.Z = Z;

			DRAROVEL_ParamsSectionVector prms = _shp.Params ;
			p.Z = p.Z * prms.ScaleZ + prms.FalseZ ;
			// For example, Z 10, ScaleZ 2 and FalseZ 5 give 25. M 3, ScaleM 1, FalseM 0 and
			// mFactor 2 then give Z = 25 + 2*3 = 31.
			Z = p.Z + mFactor * ( p.M * prms.ScaleM + prms.FalseM );

			// vectorGroundType keeps the ground type of the last shape processed. setRangeExtent
			// reads it after calcInitialLevel.
			vectorGroundType = currentVL.Params.Ground ;
			if ( vectorGroundType != DRAROVEL_3DGroundType.OnDem )
				initZLevel( p.Z, Z ) ;
			else
				initZLevel( 0, Math.Abs( p.Z - Z ) ) ;


			// The second pass reuses p from the first pass, already projected and scaled, and
			// replaces Z and M with the shape maxima where they are finite.
			if ( ( _shp.PointsZMax > -1e30 ) && ( _shp.PointsZMax < 1e30 ) )
				p.Z = _shp.PointsZMax ;

			if ( ( _shp.PointsMMax > -1e30 ) && ( _shp.PointsMMax < 1e30 ) )
				p.M = _shp.PointsMMax ;

			if ( ( p.M < -1e30 ) || ( p.M > 1e30 ) )
				p.M = 0;

			if ( ( p.Z < -1e30 ) || ( p.Z > 1e30 ) )
				p.Z = 0;

			Z  = p.Z;
			currentVL.Project3D_Ref( ref p ) ;
			if ( bIgnoreEllipsoidHeight )
				p.Z = Z;

			p.Z = p.Z * prms.ScaleZ + prms.FalseZ ;
			Z = p.Z + mFactor * ( p.M * prms.ScaleM + prms.FalseM );

			if ( vectorGroundType != DRAROVEL_3DGroundType.OnDem )
				initZLevel( p.Z, Z ) ;
			else
				initZLevel( 0, Math.Abs( p.Z - Z ) ) ;

			_shp.Unlock();
		}

		/// <summary>
		/// Scans only the last current layer over its full extent, passing each shape to
		/// getShapeZMRange. The result of ForEach changes nothing after the call.
		/// </summary>
		protected internal void getLayerZMRange()
		{
			var lv = curVL[ curVLSize - 1 ].Lv ;
				if ( !lv.ForEach( lv.Extent, "", null, "", true,
			 				oGIS.ScaleAsFloat,new DRAROVEL_ForEachShapeEvent( getShapeZMRange ) ) )
					return;

		}

		/// <summary>
		/// Tracks the largest and smallest FalseZ and FalseM found on the shapes' params, not point
		/// heights. Nz and Zmx always rise together, and so do Nm and Mmx.
		/// </summary>
		protected internal void getShapeZMRange( DRAROVEL_Shape _shp, ref  bool _abort )
		{
			if ( curVL[ curVLSize - 1 ].Nz < _shp.Params.FalseZ )
			{
				curVL[ curVLSize - 1 ].Nz = _shp.Params.FalseZ ;
				curVL[ curVLSize - 1 ].Zmx = _shp.Params.FalseZ ;
			}
			if ( curVL[ curVLSize - 1 ].Zmi > _shp.Params.FalseZ  )
				curVL[ curVLSize - 1 ].Zmi = _shp.Params.FalseZ ;

			if ( curVL[ curVLSize - 1 ].Nm < _shp.Params.FalseM )
			{
				curVL[ curVLSize - 1 ].Nm = _shp.Params.FalseM ;
				curVL[ curVLSize - 1 ].Mmx = _shp.Params.FalseM ;
			}
			if ( curVL[ curVLSize - 1 ].Mmi > _shp.Params.FalseM  )
				curVL[ curVLSize - 1 ].Mmi = _shp.Params.FalseM ;
		}

		protected internal DRAROVEL_Extent getVectorExtent()
		{
			double tmp ;
			System.Drawing.Point Pa = new System.Drawing.Point();
			DRAROVEL_Point cen;

			// The half-size starts at wndXSize and is scaled by (dRadius + zEyeTo + zOffset) /
			// dRadius. For example, 100 with dRadius 50, zEyeTo 40 and zOffset 10 becomes 200.
			tmp = wndXSize ;
			tmp = tmp * ( dRadius + zEyeTo + zOffset ) / dRadius ;
			if ( scrRatio > 1 )
				tmp = tmp * scrRatio ;

			tmp = vectorCoeff * detailCoeff * tmp;

			if ( referenceMode == DRAROVEL_Viewer3DReferenceLevelMode.Default )
			{
				// The screen anchor is the horizontal center, at a height of (0.5 + 0.25 * cos(90
				// - spinX degrees)) of the window. spinX 90 gives 0.75 of windowHeight.
				Pa.X = (int)LorlaRel.RTL.__Global.TruncS( 0.5 * windowWidth);
				Pa.Y = (int)LorlaRel.RTL.__Global.TruncS( (0.5 + 0.25 * LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.DegToRad( 90 - spinX ) ) ) * windowHeight  );

				cen = screenTo3D( Pa );
				// Y is negated when the 3D point becomes the extent center.
				scrExtent = __Global.GisExtent( cen.X - tmp, - cen.Y - tmp,
													  cen.X + tmp, - cen.Y + tmp);
			}
			else
			{
				scrExtent = __Global.GisExtent( -dTurn - tmp, -dFly - tmp,
													 -dTurn + tmp, -dFly + tmp );
			}


			// The swaps keep XMin <= XMax and YMin <= YMax before retGisExtent clamps the extent.
			if ( scrExtent.XMin > scrExtent.XMax )
			{
				tmp = scrExtent.XMin;
				scrExtent.XMin = scrExtent.XMax;
				scrExtent.XMax = tmp;
			}
			if ( scrExtent.YMin > scrExtent.YMax )
			{
				tmp = scrExtent.YMin;
				scrExtent.YMin = scrExtent.YMax;
				scrExtent.YMax = tmp;
			}

			DRAROVEL_Extent result = retGisExtent() ;
			return result;
		}

		/// <summary>
		/// Scene bounds are ±baseSize in X and ±baseSize*grdRatio in Y. scrExtent is written back
		/// as it is clamped.
		/// </summary>
		protected internal DRAROVEL_Extent retGisExtent()
		{
			xMin = -baseSize ;
			xMax =  baseSize ;
			yMin = -baseSize * grdRatio;
			yMax =  baseSize * grdRatio;

			double xratio;
			double yratio;
			double Xn;
			double Yx;
			double tmp;

			// Each clamp slides the extent so that it keeps its width. An XMax 3 beyond limitXMax
			// moves both X edges left by 3.
			if( scrExtent.XMax > limitXMax )
			{
                tmp = scrExtent.XMax - limitXMax;
				scrExtent.XMax = limitXMax;
				scrExtent.XMin = scrExtent.XMin - tmp;
			}
			if( scrExtent.XMin < limitXMin )
			{
				 tmp = scrExtent.XMin - limitXMin;
					 scrExtent.XMin = limitXMin;
					 scrExtent.XMax = scrExtent.XMax - tmp;
			}

			if( scrExtent.YMax > limitYMax )
			{
				tmp = scrExtent.YMax - limitYMax;
			 	scrExtent.YMax = limitYMax;
				scrExtent.YMin = scrExtent.YMin - tmp;
			}
			if( scrExtent.YMin < limitYMin )
			{
				tmp = scrExtent.YMin - limitYMin;
				scrExtent.YMin = limitYMin;
				scrExtent.YMax = scrExtent.YMax - tmp;
			}

			// Only the X width is tested. An extent wider than the limits is replaced by the
			// square of ±extentLimit.
			if( scrExtent.XMax - scrExtent.XMin > limitXMax -  limitXMin )
				scrExtent = __Global.GisExtent( -extentLimit, -extentLimit, extentLimit, extentLimit );

			// Maps scene coordinates linearly into gridsExt, with Y measured down from
			// gridsExt.YMax. For example, with baseSize 10, grid X 0..1000 and scrExtent X -5..5,
			// the result spans X 250..750.
			xratio = gridsExt.XMax - gridsExt.XMin;
			yratio = gridsExt.YMax - gridsExt.YMin;
			Xn = ( xMax - xMin ) ;
			Yx = ( yMax - yMin ) ;
			DRAROVEL_Extent result =
			__Global.GisExtent(
				gridsExt.XMin - xratio * ( xMin - scrExtent.XMin ) / Xn,
				gridsExt.YMax - yratio * ( scrExtent.YMax - yMin ) / Yx,
				gridsExt.XMin + xratio * ( scrExtent.XMax - xMin ) / Xn,
				gridsExt.YMax + yratio * ( yMin - scrExtent.YMin ) / Yx
			) ;
		   return result;
		}

		/// <summary>
		/// Writes scrExtent only. Unlike getVectorExtent, it does not convert the extent to grid
		/// coordinates.
		/// </summary>
		protected internal void setNormExtent( bool _detail )
		{
			double tmp = wndXSize ;
			double mult ;
			// Height of the origin point above zLevel, in zUnits. The perspective enlargement
			// applies only when the origin is above zLevel.
			double microTmp = ( GetOriginPoint().Z - zLevel ) / zUnit ;

			if ( microTmp > 0 )
				tmp = tmp * ( dRadius + zEyeTo + zOffset ) / dRadius ;
			if ( scrRatio > 1 )
				tmp = tmp * scrRatio ;

			tmp = detailCoeff * tmp;

			if ( _detail )
			{
				mult = 0.5 * ( -dTurn - cameraPositionEx.X );
				double mult2 = 0.5 * ( dFly - cameraPositionEx.Y );
				global::SharpDX.Vector3 _output ;
				double _t;
				DRAROVEL_Point tmpPnt ;

				// When the origin is below zLevel or cameraPosition.X is at most
				// cameraHalfViewAngle, the camera ray aims at a point shifted by half the
				// camera-to-target offset. Otherwise it aims at (-dTurn, dFly, 0).
				if( ( microTmp < 0 ) || ( cameraPosition.X <= cameraHalfViewAngle ) )
				{
					// The three plane points all have Z 0, so this intersects the camera ray with
					// the ground plane z = 0. If the ray is parallel to it, the midpoint of camera
					// and target is used instead.
					if (intersectLinePlane(
						__Global.xvBuilder(( float ) cameraPositionEx.X, ( float ) cameraPositionEx.Y, ( float ) cameraPositionEx.Z),
						__Global.xvBuilder(
							(float)(-dTurn - mult),
							(float)(dFly - mult2),
							 0
						),
						__Global.xvBuilder( 20, 0, 0 ),
						__Global.xvBuilder( 0, 20, 0 ),
						__Global.xvBuilder( -20, -20, 0 ),
						out _output, out _t
					 ))
						   tmpPnt = __Global.GisPoint( -_output.X, _output.Y ) ;
					else
						tmpPnt = __Global.GisPoint( -0.5 * ( -dTurn + cameraPositionEx.X ), 0.5 * ( dFly + cameraPositionEx.Y) );
				}
				else
				{
					if (intersectLinePlane(
						__Global.xvBuilder(( float ) cameraPositionEx.X, ( float ) cameraPositionEx.Y, ( float ) cameraPositionEx.Z),
						__Global.xvBuilder(
							(float)(-dTurn),
							(float)(dFly),
							 0
						),
						__Global.xvBuilder( 20, 0, 0 ),
						__Global.xvBuilder( 0, 20, 0 ),
						__Global.xvBuilder( -20, -20, 0 ),
						out _output, out _t
					 ))
						   tmpPnt = __Global.GisPoint( -_output.X, _output.Y ) ;
					else
						tmpPnt = __Global.GisPoint( -0.5 * ( -dTurn + cameraPositionEx.X ), 0.5 * ( dFly + cameraPositionEx.Y) );
				}

				// The detail square has half-size tmp and is centered on the ground hit, with both
				// coordinates of tmpPnt negated.
				scrExtent = __Global.GisExtent( -tmpPnt.X - tmp, -tmpPnt.Y - tmp, -tmpPnt.X + tmp, -tmpPnt.Y + tmp ) ;
			}
			else
			{
				// The rough extent is tmp enlarged by roughCoeff and centered at (-dTurn, -dFly).
				tmp = roughCoeff * tmp;
				scrExtent = __Global.GisExtent( -dTurn - tmp, -dFly - tmp,
													 -dTurn + tmp, -dFly + tmp );
			}

			if ( scrExtent.XMin > scrExtent.XMax )
			{
				tmp = scrExtent.XMin;
				scrExtent.XMin = scrExtent.XMax;
				scrExtent.XMax = tmp;
			}
			if ( scrExtent.YMin > scrExtent.YMax )
			{
				tmp = scrExtent.YMin;
				scrExtent.YMin = scrExtent.YMax;
				scrExtent.YMax = tmp;
			}
		}

		protected internal void setRangeExtent()
		{
			double max = 3.4e38 ;

			// With no grid and no vector layers the range collapses to 0..0 and nothing is
			// scanned.
			if ( ( noDem ) && ( curVLSize == 0 ) )
			{
				rangeExtent.ZMin = 0 ;
				rangeExtent.ZMax = 0 ;
				levelOffset = 0;
				return;
			}

			vectorZMin =  max;
			vectorZMax = -max;
			rangeExtent.ZMin =  max;
			rangeExtent.ZMax = -max;

			if ( !noDem )
			{
				for( int x = 0 ; x <= demFrameSize - 1 ; x++ )
				{
					for( int y = 0 ; y <= demFrameSize - 1 ; y++ )
					{
						// Cells equal to noDataValue are skipped, so a grid made only of no-data
						// cells leaves the sentinels in place.
						if ( arGrid_r[x][y] != noDataValue )
						{
							if ( arGrid_r[x][y] < rangeExtent.ZMin )
								rangeExtent.ZMin = arGrid_r[x][y];
							if ( arGrid_r[x][y] > rangeExtent.ZMax )
								rangeExtent.ZMax = arGrid_r[x][y] ;
						}
					}
				}
			}

			vectorZMin =  max;
			vectorZMax = -max;

			// vectorZMin and vectorZMax are reset to the sentinels just before calcInitialLevel.
			// The branch below follows the ground type of the last shape visited.
			if ( curVLSize > 0 )
			{
				calcInitialLevel() ;
				// AboveDem stacks a positive vector maximum on top of the grid maximum and can
				// lower the minimum. AboveZero takes the union of both ranges. OnDem only stacks
				// the maximum. Without a grid, each type takes the vector range.
				if ( vectorGroundType == DRAROVEL_3DGroundType.AboveDem )
				{
					if ( !noDem )
					{
						if ( vectorZMax > 0 )
							rangeExtent.ZMax = rangeExtent.ZMax + vectorZMax ;
						if ( vectorZMin < rangeExtent.ZMin )
							rangeExtent.ZMin = vectorZMin ;
					}
					else
					{
						rangeExtent.ZMin = vectorZMin ;
						rangeExtent.ZMax = vectorZMax ;
					}

				}
				else if ( vectorGroundType == DRAROVEL_3DGroundType.AboveZero )
				{
					if ( !noDem )
					{
						if ( vectorZMax > rangeExtent.ZMax )
							rangeExtent.ZMax = vectorZMax ;
						if ( vectorZMin < rangeExtent.ZMin )
							rangeExtent.ZMin = vectorZMin ;
					}
					else
					{
						rangeExtent.ZMin = vectorZMin ;
						rangeExtent.ZMax = vectorZMax ;
					}
				}
				else if ( vectorGroundType == DRAROVEL_3DGroundType.OnDem )
				{
					if ( !noDem )
					{
						if ( vectorZMax > 0 )
							rangeExtent.ZMax = rangeExtent.ZMax + vectorZMax ;
					}
					else
					{
						rangeExtent.ZMin = vectorZMin ;
						rangeExtent.ZMax = vectorZMax ;
					}
				}
			}

			var tmp = 3.4e38 ;

			// An edge still equal to its untouched sentinel falls back to zLevelMin or zLevelMax.
			if ( ( rangeExtent.ZMin == vectorZMin ) && ( vectorZMin == tmp ) )
				rangeExtent.ZMin = zLevelMin ;
			if ( ( rangeExtent.ZMax == vectorZMax ) && ( vectorZMax == -tmp ) )
				rangeExtent.ZMax = zLevelMax ;
		}

		/// <summary>
		/// Writes the difference into _out and also returns a copy of it.
		/// </summary>
		protected internal global::SharpDX.Vector3 vectorSubtract( ref global::SharpDX.Vector3 _out, global::SharpDX.Vector3 _in1, global::SharpDX.Vector3 _in2 )
		{
			_out.X = _in1.X - _in2.X ;
			_out.Y = _in1.Y - _in2.Y ;
			_out.Z = _in1.Z - _in2.Z ;

			global::SharpDX.Vector3 result = _out;
			return result;
		}

		protected internal float vectorDot( global::SharpDX.Vector3 _in1, global::SharpDX.Vector3 _in2 )
		{
			float result = _in1.X * _in2.X + _in1.Y * _in2.Y + _in1.Z * _in2.Z ;
			return result ;
		}

		protected internal global::SharpDX.Vector3 vectorCross( ref global::SharpDX.Vector3 _out, global::SharpDX.Vector3 _in1, global::SharpDX.Vector3 _in2 )
		{
			_out.X = _in1.Y * _in2.Z - _in1.Z * _in2.Y;
			_out.Y = _in1.Z * _in2.X - _in1.X * _in2.Z;
			_out.Z = _in1.X * _in2.Y - _in1.Y * _in2.X;

			global::SharpDX.Vector3 result = _out;
			return result ;
		}

		/// <summary>
		/// Ray and triangle test in the Möller–Trumbore form. A determinant within ±1e-5 means the
		/// ray runs parallel to the triangle's plane. The sign of det is not tested, so both faces
		/// count.
		/// </summary>
		protected internal bool intersectTriRay( global::SharpDX.Vector3 _v0, global::SharpDX.Vector3 _v1, global::SharpDX.Vector3 _v2, global::SharpDX.Vector3 _orig, global::SharpDX.Vector3 _dir, out float _u, out float _v, out float _d )
		{
			global::SharpDX.Vector3 edge1;
			global::SharpDX.Vector3 edge2;
			global::SharpDX.Vector3 pvec;
			float det;
			global::SharpDX.Vector3 tvec;
			global::SharpDX.Vector3 qvec;
			float inv_det;
			edge1 = new global::SharpDX.Vector3();
			edge2 = new global::SharpDX.Vector3();
			pvec = new global::SharpDX.Vector3();
			tvec = new global::SharpDX.Vector3();
			qvec = new global::SharpDX.Vector3();
			_u = 0 ;
			_v = 0 ;
			_d = 0 ;


			vectorSubtract( ref edge1, _v1, _v0 ) ;
			vectorSubtract( ref edge2, _v2, _v0 ) ;

			vectorCross( ref pvec, _dir, edge2 ) ;

			det = vectorDot( edge1, pvec ) ;

			if ( ( det > -0.00001f ) && ( det <  0.00001f ) )
				return false;

			vectorSubtract( ref tvec, _orig, _v0 ) ;

			inv_det = ( float ) ( 1f / det ) ;

			// _u and _v are barycentric weights. A hit needs _u and _v to be at least 0 and _u +
			// _v to be at most 1. _u may already hold a value when false is returned.
			_u = vectorDot( tvec, pvec ) * inv_det ;
			if( ( _u < 0.0f ) || ( _u > 1.0f ) )
				return false;

			vectorCross( ref qvec, tvec, edge1) ;

			_v = vectorDot( _dir, qvec ) * inv_det ;
			if(( _v < 0.0f) || ( _u + _v > 1.0f))
				return false ;

			// _d is the distance along _dir measured in multiples of _dir's length, and it can be
			// negative.
			_d = vectorDot( edge2, qvec ) ;

			inv_det = ( float ) ( 1f / det ) ;
			_d *= inv_det ;

			return true;
		}

		/// <summary>
		/// Intersects the infinite line through _p1 and _p2 with the plane through the three
		/// points. The hit may lie outside the segment, either behind _p1 or beyond _p2.
		/// </summary>
		protected internal bool intersectLinePlane( global::SharpDX.Vector3 _p1, global::SharpDX.Vector3 _p2, global::SharpDX.Vector3 _pa, global::SharpDX.Vector3 _pb, global::SharpDX.Vector3 _pc,
			out global::SharpDX.Vector3 _p, out double _t )
		{
			global::SharpDX.Vector3 result = new global::SharpDX.Vector3();
			global::SharpDX.Vector3 pn = new global::SharpDX.Vector3();

			//calculate the plane's normal
			pn.X =   ( _pb.Y - _pa.Y ) * ( _pc.Z - _pa.Z ) - ( _pb.Z - _pa.Z ) * ( _pc.Y - _pa.Y ) ;
			pn.Y =   ( _pb.Z - _pa.Z ) * ( _pc.X - _pa.X ) - ( _pb.X - _pa.X ) * ( _pc.Z - _pa.Z ) ;
			pn.Z =   ( _pb.X - _pa.X ) * ( _pc.Y - _pa.Y ) - ( _pb.Y - _pa.Y ) * ( _pc.X - _pa.X ) ;

			// Passing pn twice makes normalizeVector divide the vector by its own length.
			normalizeVector( ref pn, ref pn ) ;

			double _pd = -pn.X * _pa.X - pn.Y * _pa.Y - pn.Z * _pa.Z ;
			// A dot product of the normal with the line direction below 1e-4 counts as parallel.
			// In that case a zero point and _t = 0 are returned.
			double _rt = pn.X * ( _p2.X - _p1.X ) + pn.Y * ( _p2.Y - _p1.Y ) + pn.Z * ( _p2.Z - _p1.Z ) ;

			if ( Math.Abs( _rt ) < 0.0001 )
			{
				_p = result;
				_t = 0 ;
				return false ;
			}

			// For example, _p1 (0,0,10), _p2 (0,0,5) and the plane z = 0 give _time 2, the point
			// (0,0,0) and _t 10.
			double _time =  - ( _pd + pn.X * _p1.X + pn.Y * _p1.Y + pn.Z * _p1.Z ) / _rt ;

			result.X = ( float ) ( _p1.X + _time * ( _p2.X - _p1.X ) ) ;
			result.Y = ( float ) ( _p1.Y + _time * ( _p2.Y - _p1.Y ) ) ;
			result.Z = ( float ) ( _p1.Z + _time * ( _p2.Z - _p1.Z ) ) ;

			_p = result;
			// _t is the Euclidean distance from _p1 to the hit, not the line parameter.
			_t = Math.Sqrt( Math.Pow( result.X - _p1.X, 2 ) + Math.Pow( result.Y - _p1.Y, 2 ) + Math.Pow( result.Z - _p1.Z, 2 ) ) ;

			return true ;
		}

		/// <summary>
		/// The length is taken from _in, but the division applies to _out's current components, so
		/// the result is a unit vector only when both refer to the same variable. A zero length
		/// only sets _out.Y to 1.
		/// </summary>
		protected internal void normalizeVector( ref global::SharpDX.Vector3 _in, ref global::SharpDX.Vector3 _out )
		{

			double tmp = Math.Sqrt( ( Math.Pow( _in.X, 2 ) ) + (Math.Pow(_in.Y, 2 ) ) + ( Math.Pow( _in.Z, 2 ))) ;

			if( tmp == 0 )
									_out.Y = 1;
			else
			{
									_out.X = ( float ) ( _out.X / tmp);
									_out.Y = ( float ) ( _out.Y / tmp);
									_out.Z = ( float ) ( _out.Z / tmp);
			}
		}

		/// <summary>
		/// Returns false only when detailExtent is exactly the ±extentLimit square, which is the
		/// same square retGisExtent uses when it gives up on an extent.
		/// </summary>
		protected internal bool checkExtent()
		{
			bool result = true;
			if( ( detailExtent.XMin == -extentLimit ) && ( detailExtent.XMax == extentLimit ) && ( detailExtent.YMin == -extentLimit )
				 && ( detailExtent.YMax == extentLimit ) )
				result = false;

			return result;
		}

		protected internal void setEmptyWindow()
		{
			int I;
			double X, limit, roughXn, roughYn;

			// Rough grid cell size. For example, X 0..100 with demFrameSize 11 gives 10.
			roughXn = ( roughExtent.XMax - roughExtent.XMin ) / ( demFrameSize - 1 );
			roughYn = ( roughExtent.YMax - roughExtent.YMin ) / ( demFrameSize - 1 );

			// A detail edge inside normExt is used as it is. Otherwise the edge snaps to the first
			// rough grid line, at a multiple of lodStep, that lies strictly inside normExt. With
			// limit 25, cell 10 and lodStep 2, the loop checks 20 and then 40, so xMin1 is 40.
			if( detailExtent.XMin > normExt.XMin )
				xMin1 = detailExtent.XMin;
			else
			{
				limit = normExt.XMin;
				I = 0;
				do
					{
						I = I + lodStep;
						X = roughExtent.XMin + I * roughXn;
					}
				 while( !( X > limit ) );
				xMin1 = roughExtent.XMin + I * roughXn;
			}

			if( detailExtent.XMax < normExt.XMax )
				xMax1 = detailExtent.XMax;
			else
			{
				// The upper edges step down from index demFrameSize until a grid line falls
				// strictly below the limit. lodStep must be positive for these loops to move.
				limit = normExt.XMax;
				I = demFrameSize;
				do
					{
						I = I - lodStep;
						X = roughExtent.XMin + I * roughXn;
					}
				 while( !( X < limit ) );
				xMax1 = roughExtent.XMin + I * roughXn;
			}

			if( detailExtent.YMin > normExt.YMin )
				yMin1 = detailExtent.YMin;
			else
			{
				limit = normExt.YMin;
				I = 0;
				do
					{
						I = I + lodStep;
						X = roughExtent.YMin + I * roughYn;
					}
				 while( !( X > limit ) );
				yMin1 = roughExtent.YMin + I * roughYn;
			}

			if( detailExtent.YMax < normExt.YMax )
				yMax1 = detailExtent.YMax;
			else
			{
				limit = normExt.YMax;
				I = demFrameSize;
				do
					{
						I = I - lodStep;
						X = roughExtent.YMin + I * roughYn;
					}
				 while( !( X < limit ) );
				yMax1 = roughExtent.YMin + I * roughYn;
			}
		}

		/// <summary>
		/// Vertices come in pairs (I-1, I), one from each row of the strip. A vertex whose Z equals
		/// defaultZ takes its texture coordinates from its valid partner, so textures do not
		/// stretch into empty cells.
		/// </summary>
		protected internal void updateDemTexture( ref DRAROVEL_Renderer3DVertex[] _pardata, int _len )
		{
			int I;
			float tmpF;

			// One grid step in texture space. demFrameSize 5 gives 0.5.
			tmpF = (float)( 2.0 / ( demFrameSize - 1 ) );

			I = 1;

			while( true )
			{
				if( ( _pardata[I - 1].P.Z == defaultZ ) && ( _pardata[I].P.Z != defaultZ ) )
				{
					_pardata[I - 1].Tv = _pardata[I].Tv;
					_pardata[I - 1].Tu = _pardata[I].Tu;
				}
				else if( ( _pardata[I].P.Z == defaultZ ) && ( _pardata[I - 1].P.Z != defaultZ ) )
				{
					// When the second vertex of the pair is empty, the first one's Tv is advanced
					// one step and then shared with its partner.
					_pardata[I - 1].Tv += tmpF;
					_pardata[I].Tv = _pardata[I - 1].Tv;
				}

				// The neighbouring pairs are patched only when I - 3 and I + 2 are valid indices.
				if( ( I > 1 ) && ( I < _len - 2 ) )
				{
					if( ( _pardata[I].P.Z != defaultZ ) && ( _pardata[I - 2].P.Z == defaultZ ) )
					{
						_pardata[I - 2].Tu = _pardata[I].Tu;
						_pardata[I - 2].Tv = _pardata[I].Tv;
					}
					if( ( _pardata[I - 1].P.Z != defaultZ ) && ( _pardata[I - 3].P.Z == defaultZ ) )
					{
						_pardata[I - 3].Tu = _pardata[I - 1].Tu;
						_pardata[I - 3].Tv = _pardata[I - 1].Tv;
					}
					if( ( _pardata[I - 1].P.Z != defaultZ ) && ( _pardata[I + 1].P.Z == defaultZ ) )
					{
						_pardata[I + 1].Tu = _pardata[I - 1].Tu;
						_pardata[I + 1].Tv = _pardata[I - 1].Tv;
					}
					if( ( _pardata[I].P.Z != defaultZ ) && ( _pardata[I + 2].P.Z == defaultZ ) )
					{
						_pardata[I + 2].Tu = _pardata[I].Tu;
						_pardata[I + 2].Tv = _pardata[I].Tv;
					}
				}

				I = I + 2;
				if( I >= _len )
					break;
			}
		}

		/// <summary>
		/// Counter is 1, so exactly one strip is built for _row, and the result is 0 on every path.
		/// </summary>
		protected internal int fillVertexBuffer(int _row, bool _mode)
		{
		  int result;
		  int XStrips, col, Row2;
		  uint I, Counter, Cw;
		  DRAROVEL_Renderer3DVertex[] _pardata = null;

		  int dc, count, Col1, Row1, tmp, Col2, cw, uvedge;
		  var Row = _row;

		  Counter = 1;
		  Cw = (uint)Row;
		  // lodStep is 2^lod. lod 2 gives 4, the grid cells skipped between vertices.
		  lodStep = (int)LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Power(2, lod * 1));
		  uvedge = 0;

		  for (I = 0; I <= Counter - 1; I++)
		  {
			Row = (int)(Cw + I);
			var firstStrip = true;

			// Capacity is two vertices per sampled column plus 4 for the lead and closing
			// vertices.
			XStrips = (int)(LorlaRel.RTL.__Global.TruncS(2.0 * demFrameSize / lodStep) + 4);
			_pardata = new DRAROVEL_Renderer3DVertex[XStrips];

			count = 0;
			col = (int)LorlaRel.RTL.__Global.TruncS(1.0 * frameMargin / lodStep);
			cw = demFrameSize - frameMargin;

			if(_mode)
			{
			  col = (int)LorlaRel.RTL.__Global.TruncS(1.0 * detWnd.Left / lodStep);
			  cw = detWnd.Right + lodStep;
			}

			// Strip vertices are addressed as linear indices into the square grid. Col1 is the
			// index mod demFrameSize, and Row1 is the index divided by demFrameSize, with tmp as
			// the row offset.
			tmp = Row * lodStep * demFrameSize;

			// Adding demFrameSize to the column moves Row1 down by lodStep rows. With demFrameSize
			// 65, lodStep 2, Row 3 and col 1, the lower vertex is cell (2,6) and this one is
			// (2,8).
			Col2 = col + demFrameSize;
			Row2 = Col2 * lodStep;
			Col1 = Row2 % demFrameSize;
			Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);

			_pardata[count].P = getGrdP(Col1, Row1);
			_pardata[count].N = setGrdN(Col1, Row1);
			textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			if(_mode)
			  detailTexture(ref _pardata, count, Col1, Row1);

			count++;

			while(true)
			{
			  Col2 = col;
			  Row2 = Col2 * lodStep;
			  Col1 = Row2 % demFrameSize;
			  Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);


			  _pardata[count].P = getGrdP(Col1, Row1);
			  _pardata[count].N = setGrdN(Col1, Row1);
			  textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			  if (_mode)
				detailTexture(ref _pardata, count, Col1, Row1);

			  count++;

			  // Once the first two vertices exist, a strip that falls vertically outside normExt
			  // is abandoned without being handed to setDemTexture.
			  if( count == 2 )
			  {
				if( ( _pardata[1].P.Y >= normExt.YMax ) ||
					_pardata[0].P.Y < normExt.YMin )
				  return 0;
			  }

			  // The upper-row vertex of the next column, so the strip zigzags between the two
			  // rows.
			  Col2 = col + demFrameSize + 1;
			  Row2 = Col2 * lodStep;
			  Col1 = Row2 % demFrameSize;
			  Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);


			  if( count == 1)
				count = 0;

			  _pardata[count].P = getGrdP(Col1, Row1);
			  _pardata[count].N = setGrdN(Col1, Row1);
			  textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			  if (_mode)
				detailTexture(ref _pardata, count, Col1, Row1);



			  // In rough mode, an upper vertex inside the xMin1..yMax1 window grows detWnd to
			  // include its column and the strip index, which a later detail pass reads back.
			  if(
					 !( _mode ) &&
						( _pardata[count].P.X >= xMin1 ) &&
						( _pardata[count].P.Y >= yMin1 ) &&
						( _pardata[count].P.X <= xMax1 ) )
			  {
				if( _pardata[count].P.Y <= yMax1 )
				{
				  if( firstStrip )
				  {
					if( (count > 2) && ( firstRowFound ) )
					{

					  uvedge++;
					  if( uvedge == 2 )
					  {
						// Once firstRowFound is set, the second in-window vertex of a run flushes
						// the strip built so far through setDemTexture.
						setDemTexture(ref _pardata, count, true);

						firstStrip = false;
					  }

					}

					if( ( firstRowFound ) && ( uvedge >= 2 ) )
					   count = -1;

					if( detWnd.Left > Col1 )
					  detWnd = LorlaRel.RTL.__Global.Rect( Col1, detWnd.Top, detWnd.Right, detWnd.Bottom );
					if( detWnd.Right < Col1 )
					  detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, detWnd.Top, Col1, detWnd.Bottom );
					if( detWnd.Top > Row )
					  detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, Row, detWnd.Right, detWnd.Bottom );
					if( detWnd.Bottom < Row )
					  detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, detWnd.Top, detWnd.Right, Row );
				  }
				  else
				  {
					if( ( firstRowFound ) && ( xValue(Col1 + lodStep) < xMax1 ) )
					  count = -1;
				  }
				  if( detWnd.Left > Col1 )
					detWnd = LorlaRel.RTL.__Global.Rect( Col1, detWnd.Top, detWnd.Right, detWnd.Bottom );
				  if( detWnd.Right < Col1 )
					detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, detWnd.Top, Col1, detWnd.Bottom );
				  if( detWnd.Top > Row )
					detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, Row, detWnd.Right, detWnd.Bottom );
				  if( detWnd.Bottom < Row )
					detWnd = LorlaRel.RTL.__Global.Rect( detWnd.Left, detWnd.Top, detWnd.Right, Row );

				}
				else
					firstStrip = true;
			  }



			  count++;

			  Col2 = ( col + 1 ) * lodStep ;
			  col++;

			  // The loop stops when the next sampled column would pass cw - 1.
			  if( (Col2 + lodStep > cw - 1 )  )
				break;
			} //while-do

			// Steps back one column and closes the strip with that column's lower-row vertex.
			col--;

			Col2 = col + 1;
			Row2 = Col2 * lodStep;
			Col1 = Row2 % demFrameSize;
			Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);

			_pardata[count].P = getGrdP(Col1, Row1);
			_pardata[count].N = setGrdN(Col1, Row1);
			textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			if (_mode)
			  detailTexture(ref _pardata, count, Col1, Row1);

			dc = Row2;
			count++;

			// When the sampling stopped short of the last grid column and cw reaches the grid
			// edge, two vertices are added at column demFrameSize - 1 so the strip meets the
			// border.
			if( ( dc < demFrameSize - 1 ) && ( cw == demFrameSize ) )
			{
			  Row2 = lodStep * demFrameSize + demFrameSize - 1;
			  Col1 = Row2 % demFrameSize;
			  Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);

			  _pardata[count].P = getGrdP(Col1, Row1);
			  _pardata[count].N = setGrdN(Col1, Row1);
			  textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			  if (_mode)
				detailTexture(ref _pardata, count, Col1, Row1);

			  count++;

			  Row2 = demFrameSize - 1;
			  Col1 = Row2 % demFrameSize;
			  Row1 = (int)LorlaRel.RTL.__Global.TruncS((1.0 * (Row2 + tmp)) / demFrameSize);

			  _pardata[count].P = getGrdP(Col1, Row1);
			  _pardata[count].N = setGrdN(Col1, Row1);
			  textureValue(ref _pardata, count, Col1, Row1, _pardata[count].P.Z);
			  if (_mode)
				detailTexture(ref _pardata, count, Col1, Row1);

			  count++;
			}

			updateDemTexture(ref _pardata, count);

			setDemTexture(ref _pardata, count, true);
		  }

		  // firstRowFound latches once detWnd.Top has moved off vertexBufferSize.
		  if( detWnd.Top != vertexBufferSize )
			firstRowFound = true;
		  result = 0;

		  return result;
		}

		/// <summary>
		/// Combines grid column and row into a scene vertex. X and Y come from xValue and yValue
		/// narrowed to float, and Z comes from zValue.
		/// </summary>
		protected internal global::SharpDX.Vector3 getGrdP( int _col, int _row )
		{
			global::SharpDX.Vector3 result;

			global::SharpDX.Vector3 tmp = new global::SharpDX.Vector3();
			tmp.X = (float)xValue(_col);
			tmp.Y = (float)yValue(_row);
			tmp.Z = zValue(_col, _row);
			result = tmp ;

			return result ;
		}


	}

}
//--------------------------- the end --------------------------------------
