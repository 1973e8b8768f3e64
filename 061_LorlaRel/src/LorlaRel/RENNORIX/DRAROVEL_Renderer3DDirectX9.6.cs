/*
 * Turns shape geometry into renderer vertices and normals, and prints the 3D view by rendering it
 * tile by tile. prepareShapePoints normalizes each point's Z and M and projects it through the
 * current view layer. The static helpers share their state through the _ctx argument passed by
 * ref: computeBasement fills its shape minimum, extent spans, ground and basement modes and base
 * height, and projectVertex then reads those to place a vertex on the DEM frame. Printing runs in
 * order PrintBegin, PrintTile, PrintEnd, while PrintBmp does a whole capture in one call. Both
 * capture paths scale and shift the W6F projection for each tile, repaint, and copy the back
 * buffer out.
 */
using System;

using nvar = System.Object;
using nint = System.Int32;
using nlongint = System.Int64;
using nnativeint = System.IntPtr;
using nbyte = System.Byte;
using nword = System.UInt16;
using nlongword = System.UInt32;
using nSingle = System.Single;
using nDouble = System.Double;
using nString = System.String;
using nBoolean = System.Boolean;

using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D9;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   3D Renderer for Directx9.
	/// </summary>
	public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
	{
		#pragma warning disable 1591

		// Methods.

		internal void prepareShapePoints( DRAROVEL_Shape _shp, ref DRAROVEL_Renderer3DShape _shp3D )
		{
			DRAROVEL_Point3D @ptg;
			nint @i;
			nint @j;
			nint @nump;
			nint @partsize;
			Double @minz;
			Double @zltreshold;
			Double @mintr;
			DRAROVEL_Extent3D @ext3D;
	
			// Threshold is one tenth of the whole-world XMax; a minimum Z or M below it is not
			// used as is. The variable is reused inside the loop to hold each point's normalized
			// Z.
			@zltreshold = __Global.GisWholeWorld3D(  ).XMax / 10;
			@ext3D = currentVL.Extent3D;
			@minz = (Double)(@ext3D.ZMin);
			// With a world XMax of 180 the threshold is 18, so a layer ZMin of 5 is replaced by
			// the range extent's ZMin.
			if ( @minz < @zltreshold )
			{
				@minz = (Double)(rangeExtent.ZMin);
			}
	
			@ext3D = currentVL.Extent3D;
			@mintr = (Double)(@ext3D.MMin);
			if ( @mintr < @zltreshold )
			{
				@mintr = 0;
			}
	
			// Range normalization overrides both minimums with the layer's stored range minimums.
			if ( currentVL.Params.NormalizedZ == DRAROVEL_3DNormalizationType.Range )
			{
				@minz = currentVLzmi;
			}
	
			if ( currentVL.Params.NormalizedM == DRAROVEL_3DNormalizationType.Range )
			{
				@mintr = currentVLmmi;
			}
	
			// Points are read under a Projection lock, which is released after the last part.
			_shp.Lock( DRAROVEL_Lock.Projection );
			@nump = _shp.GetNumParts(  ) - 1;
			for ( @i = 0 ; @i <= @nump ; ++@i )
			{
				_shp3D.AddPart(  );
				@partsize = _shp.GetPartSize( @i ) - 1;
				for ( @j = 0 ; @j <= @partsize ; ++@j )
				{
					ptg = _shp.GetPoint3D( @i, @j ) ;
					// Z or M with a magnitude beyond 1e30 is set to 0 before any scaling.
					if ( (  ptg.M < -1e+30 ) || (  ptg.M > 1e+30 ) )
					{
						ptg.M = 0 ;
					}
					if ( (  ptg.Z < -1e+30 ) || (  ptg.Z > 1e+30 ) )
					{
						ptg.Z = 0 ;
					}
	
					// Range mode shifts values so minz maps to 0; otherwise minz stays fixed and
					// only the offset is scaled. For z=120, FalseZ=0, minz=100, nz=2: Range gives
					// 40, otherwise 140.
					if ( currentVL.Params.NormalizedZ == DRAROVEL_3DNormalizationType.Range )
					{
						ptg.Z = ( ptg.Z + _shp3D.FalseZ - @minz ) * currentVLnz;
					}
					else
					{
						ptg.Z = @minz + ( ptg.Z + _shp3D.FalseZ - @minz ) * currentVLnz;
					}
	
					// Holds the normalized Z, because Project3D_Ref gets the point by ref and may
					// rewrite Z; the value is restored below when ellipsoid height is ignored.
					@zltreshold = ptg.Z;
	
					currentVL.Project3D_Ref( ref ptg );
	
					// M is normalized after projection with the same two formulas as Z, using
					// mintr and the layer's M factor.
					if ( currentVL.Params.NormalizedM == DRAROVEL_3DNormalizationType.Range )
					{
						ptg.M = ( ptg.M + _shp3D.FalseM - @mintr ) * currentVLnm;
					}
					else
					{
						ptg.M = @mintr + ( ptg.M + _shp3D.FalseM - @mintr ) * currentVLnm;
					}
	
					if ( bIgnoreEllipsoidHeight )
					{
						ptg.Z = @zltreshold;
					}
	
					_shp3D.AddPoint3D( @ptg );
				}
			}
			_shp.Unlock(  );
		}

		/// <summary>
		/// False as soon as any part has fewer than 3 points; a shape with no parts gives true.
		/// </summary>
		internal bool allPartsValid( DRAROVEL_Shape _shp )
		{
			nint @i;
			nint @last;
	
			@last = _shp.GetNumParts(  ) - 1;
			for ( @i = 0 ; @i <= @last ; ++@i )
			{
				if ( _shp.GetPartSize( @i ) < 3 )
				{
					return false ;
				}
			}
	
			return true ;
		}

		/// <summary>
		/// Both bounds are inclusive on each axis, so points on the extent edge count as inside.
		/// </summary>
		internal bool pointInExtent( DRAROVEL_Point _ptg, DRAROVEL_Extent _ext )
		{
			bool @Result;
	
			if (
				( _ptg.X >= _ext.XMin ) &&
				( _ptg.X <= _ext.XMax ) &&
				( _ptg.Y >= _ext.YMin ) &&
				( _ptg.Y <= _ext.YMax )
			   )
			{
				@Result = true ;
			}
			else
			{
				@Result = false ;
			}
			return @Result;
		}

		/// <summary>
		/// Fills the _ctx fields that projectVertex reads later. min_valz starts at defaultZ and
		/// changes only for the Lowest basement.
		/// </summary>
		internal static void computeBasement( ref Xw _ctx )
		{
			nint @i;
			nint @j;
			nint @lastpart;
			nint @lastpoint;

			_ctx.shp_minz = _ctx._shp.Extent3D.ZMin;
			_ctx.vedx = _ctx.dw.vectExtent.XMax - _ctx.dw.vectExtent.XMin;
			_ctx.vedy = _ctx.dw.vectExtent.YMax - _ctx.dw.vectExtent.YMin;
			_ctx.redx = _ctx.dw.roughExtent.XMax - _ctx.dw.roughExtent.XMin;
			_ctx.redy = _ctx.dw.roughExtent.YMax - _ctx.dw.roughExtent.YMin;
			_ctx.groundType = _ctx._shp.Params.Ground ;
			_ctx.basementType = _ctx._shp.Params.Basement ;
			_ctx.min_valz = _ctx.dw.defaultZ;
			if ( _ctx.basementType == DRAROVEL_3DBasementType.Lowest )
			{
				// Stops at the first point whose Z equals the shape's extent ZMin and takes the
				// DEM value under it. If no point matches, min_valz stays defaultZ.
				_ctx.num_parts = _ctx._shp.GetNumParts(  );
				_ctx.num_points = _ctx._shp.GetNumPoints(  );
				@lastpart = _ctx.num_parts - 1;
				for ( @i = 0 ; @i <= @lastpart ; ++@i )
				{
					@lastpoint = _ctx._shp.GetPartSize( @i ) - 1;
					for ( @j = 0 ; @j <= @lastpoint ; ++@j )
					{
						_ctx.ptg = _ctx._shp.GetPoint3D( @i, @j );
						if ( _ctx.ptg.Z == _ctx.shp_minz )
						{
							// x and y are fractions measured from the max edge, so x=0 at XMax and
							// 1 at XMin. With frame size 256, x=0.25 gives col 256-64=192 and
							// y=0.5 gives row 128.
							double @x = ( _ctx.dw.vectExtent.XMax - _ctx.ptg.X ) / _ctx.vedx;
							double @y = ( _ctx.dw.vectExtent.YMax - _ctx.ptg.Y ) / _ctx.vedy;
							int @col = (int)(_ctx.dw.demFrameSize - LorlaRel.RTL.__Global.TruncS( @x * _ctx.dw.demFrameSize ));
							int @row = (int)LorlaRel.RTL.__Global.TruncS( @y * _ctx.dw.demFrameSize );
							// The last index, size-1, is excluded, so the frame's final row and
							// column fall back to defaultZ.
							if ( ( ( @row >= 0 ) && ( @row < _ctx.dw.demFrameSize - 1 ) ) && ( @col >= 0 ) && ( @col < _ctx.dw.demFrameSize - 1 ) )
							{
								_ctx.min_valz = _ctx.dw.zValue( @col, @row );
							}
							else
							{
								_ctx.min_valz = _ctx.dw.defaultZ;
							}
							return ;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps one shape point into frame space. h is the point's height above the shape's lowest
		/// Z, scaled by zFactor and the layer's ScaleZ.
		/// </summary>
		internal static DRAROVEL_Renderer3DVertex projectVertex( ref Xw _ctx, DRAROVEL_Point3D _ptg )
		{
			DRAROVEL_Renderer3DVertex Result = default( DRAROVEL_Renderer3DVertex );
			double @x;
			double @y;
			double @zval;
			double @h;
			DRAROVEL_Point3D @pts;
			int i;
			int j;
	
			@pts = _ptg;
			@zval = @pts.Z;
			@h = _ctx.dw.zFactor * ( @zval - _ctx.shp_minz ) * _ctx.lparams.ScaleZ;
			_ctx.dw.currentVL.Project3D_Ref(ref @pts);
	
			if ( _ctx.dw.bIgnoreEllipsoidHeight )
			{
				@pts.Z = @zval;
			}
			// pts.Z is replaced by the shape base (minimum plus false Z) scaled by zFactor; only
			// the ground modes below read it.
			@pts.Z = _ctx.shp_minz + _ctx.lp_falseZ;
			@pts.Z = @pts.Z * _ctx.dw.zFactor;
			@pts.M = @pts.M + _ctx.lp_falseM;
			// X is taken as a fraction from XMax and placed from the rough XMax, so the X
			// direction is kept. Y is measured from YMax but placed from the rough YMin, so Y is
			// flipped: a point at YMax lands on roughExtent.YMin.
			@x = ( _ctx.dw.vectExtent.XMax - @pts.X ) / _ctx.vedx;
			@y = ( _ctx.dw.vectExtent.YMax - @pts.Y ) / _ctx.vedy;
			Result.P.X = (float)(_ctx.dw.roughExtent.XMax - @x * _ctx.redx);
			Result.P.Y = (float)(_ctx.dw.roughExtent.YMin + @y * _ctx.redy);
			// Same grid formula as computeBasement, so both read the same DEM cell for the same
			// point.
			i = (int)(_ctx.dw.demFrameSize - LorlaRel.RTL.__Global.TruncS( @x * _ctx.dw.demFrameSize ));
			j = (int)LorlaRel.RTL.__Global.TruncS( @y * _ctx.dw.demFrameSize );
	
			// Outside the frame, height is added to defaultZ. Inside, it is added to the DEM cell,
			// or to min_valz for the Lowest basement so that every vertex of the shape shares one
			// base.
			if ( ( ( j < 0 ) || ( j >= _ctx.dw.demFrameSize - 1 ) ) || ( i < 0 ) || ( i >= _ctx.dw.demFrameSize - 1 ) )
			{
				Result.P.Z = (float)(_ctx.dw.defaultZ + ( @h + _ctx.lp_falseZ ) / _ctx.dw.zUnit);
			}
			else
			{
				@zval = _ctx.dw.zValue( i, j );
				if ( _ctx.basementType == DRAROVEL_3DBasementType.Lowest )
				{
					@zval = _ctx.min_valz;
				}
				Result.P.Z = (float)(@zval + ( @h + _ctx.lp_falseZ ) / _ctx.dw.zUnit);
			}
	
			// AboveDem raises the result by the scaled shape base. AboveZero discards the DEM
			// value and uses base plus h minus zLevel.
			if ( _ctx.groundType == DRAROVEL_3DGroundType.AboveDem )
			{
				Result.P.Z = (float)(Result.P.Z + _ctx.dw.projFactor * @pts.Z / _ctx.dw.zUnit);
			}
			else if ( _ctx.groundType == DRAROVEL_3DGroundType.AboveZero )
			{
				Result.P.Z = (float)(_ctx.dw.projFactor * ( @pts.Z + @h - _ctx.dw.zLevel ) / _ctx.dw.zUnit);
			}
	
			// A nonzero M lifts the vertex further by M scaled by projFactor and mFactor.
			if ( @pts.M != 0 )
			{
				Result.P.Z = (float)(Result.P.Z + @pts.M * _ctx.dw.projFactor * _ctx.dw.mFactor / _ctx.dw.zUnit);
			}
	
			// Every vertex gets the normal built from (0,0,1) and the ar_color colour; wall and
			// roof code may recompute the normal later.
			Result.N = __Global.cqn(0.0F,0.0F,1.0F);
			Result.Color = (uint)(_ctx.ar_color);
			return Result;
		}

		/// <summary>
		/// Returns a copy with all three components negated; the input vector is not changed.
		/// </summary>
		internal static Vector3 negateVector( ref Xw _ctx, ref Vector3 _vec )
		{
			Vector3 @Result;
	
			Result.X = -_vec.X ;
			Result.Y = -_vec.Y ;
			Result.Z = -_vec.Z ;

			return Result;
		}

		/// <summary>
		/// Exact float equality of the first and last positions among the first _count entries of
		/// pardata; a num_points of 0 always gives false.
		/// </summary>
		internal static bool isPartClosed( ref Xw _ctx, nint _count )
		{
			if ( ( _ctx.num_points > 0 ) && ( _count <= _ctx.num_points ) )
			{
				if (
					( _ctx.pardata[ 0 ].P.X == _ctx.pardata[ _count - 1 ].P.X ) && ( _ctx.pardata[ 0 ].P.Y ==
					   _ctx.pardata[ _count - 1 ].P.Y ) && ( _ctx.pardata[ 0 ].P.Z == _ctx.pardata[ _count - 1 ].P
					   .Z )
				   )
				{
					return true ;
				}
			}
	
			return false ;
		}

		/// <summary>
		/// Also requires the second point to equal the second-to-last, so the ring repeats two
		/// points at its ends.
		/// </summary>
		internal static bool isPartDoubleClosed( ref Xw _ctx, nint _count )
		{
			if ( ( _ctx.num_points > 0 ) && ( _count <= _ctx.num_points ) )
			{
				if (
					( _ctx.pardata[ 0 ].P.X == _ctx.pardata[ _count - 1 ].P.X ) && ( _ctx.pardata[ 0 ].P.Y ==
					   _ctx.pardata[ _count - 1 ].P.Y ) && ( _ctx.pardata[ 0 ].P.Z == _ctx.pardata[ _count - 1 ].P
					   .Z ) && ( _ctx.pardata[ 1 ].P.X == _ctx.pardata[ _count - 2 ].P.X ) && ( _ctx.pardata[
					   1 ].P.Y == _ctx.pardata[ _count - 2 ].P.Y ) && ( _ctx.pardata[ 1 ].P.Z == _ctx.pardata
					   [ _count - 2 ].P.Z )
				   )
				{
					return true ;
				}
			}
	
			return false ;
		}

		/// <summary>
		/// Does nothing unless vectorEdges is set. Otherwise it emits one outline segment per
		/// consecutive pair plus a closing segment from last to first, all in ou_color. A count of
		/// 4 gives 0-1, 1-2, 2-3 and 3-0.
		/// </summary>
		internal static void addPartEdges( ref Xw _ctx, nint _count )
		{
			DRAROVEL_Renderer3DVertex @lpt1 = default( DRAROVEL_Renderer3DVertex );
			DRAROVEL_Renderer3DVertex @lpt2 = default( DRAROVEL_Renderer3DVertex );
			nint @i;
	
			if ( !_ctx.dw.vectorEdges )
			{
				return ;
			}
	
			for ( @i = 0 ; @i <= _count - 2 ; ++@i )
			{
				lpt1.P = _ctx.pardata[ @i ].P;
				lpt1.N = _ctx.pardata[ @i ].N;
				lpt1.Color = (uint)(_ctx.ou_color);
				lpt2.P = _ctx.pardata[ @i + 1 ].P;
				lpt2.N = _ctx.pardata[ @i + 1 ].N;
				lpt2.Color = (uint)(_ctx.ou_color);
	
				_ctx.dw.addToWPLBuf(lpt1, lpt2);
			}
			lpt1.P = _ctx.pardata[ _count - 1 ].P;
			lpt1.N = _ctx.pardata[ _count - 1 ].N;
			lpt1.Color = (uint)(_ctx.ou_color);
			lpt2.P = _ctx.pardata[ 0 ].P;
			lpt2.N = _ctx.pardata[ 0 ].N;
			lpt2.Color = (uint)(_ctx.ou_color);
	
			_ctx.dw.addToWPLBuf(lpt1, lpt2);
		}

		/// <summary>
		/// Walls are stored as vertex pairs, so i steps by 2. The neighbours are the pair before
		/// (i-2, or count-4 when i is 0) and the pair after.
		/// </summary>
		internal static void computeWallNormals( ref Xw _ctx, nint _count, ref DRAROVEL_Renderer3DVertex[] _vertices )
		{
			Vector3 @vec1;
			Vector3 @vec2;
			Vector3 @sum, @p0, @pprev, @p1, @p2;
			nint @i;
			nint @j;
			nint @last;
	
			@sum = new Vector3();
	
			@i = 0 ;
			@last = _count - 3 ;
			// With count 8, last is 5, so pairs start at i=0, 2 and 4, with j=4 for i=0. The loop
			// ends at i=6, and that final pair copies the normals of pair 0.
			while ( @i < @last )
			{
				@p0 = vertexPosition( ref _ctx, @i, _vertices );
				if ( @i == 0 )
				{
					@j = _count - 4 ;
				}
				else
				{
					@j = @i - 2 ;
				}
	
				@pprev = vertexPosition( ref _ctx, @j, _vertices );
				@p1 = vertexPosition( ref _ctx, @i + 1, _vertices );
				@p2 = vertexPosition( ref _ctx, @i + 2, _vertices );
				// The winding order is swapped for polygon sources so both triangle normals face
				// the same side for that shape type.
				if ( _ctx.dw.srcShpType == DRAROVEL_ShapeType.Polygon )
				{
					@vec1 = _ctx.dw.triangleNormal(@p0, @p1, @pprev);
					@vec2 = _ctx.dw.triangleNormal(@p0, @p2, @p1);
				}
				else
				{
					@vec1 = _ctx.dw.triangleNormal(@p0, @pprev, @p1);
					@vec2 = _ctx.dw.triangleNormal(@p0, @p1, @p2);
				}
				// The two triangle normals are summed and halved, then negated when bLightVector
				// is off; both vertices of the pair share the result.
				_ctx.dw.vectorAdd( ref @sum, @vec1, @vec2 );
				@sum.X = (float)(@sum.X / 2);
				@sum.Y = (float)(@sum.Y / 2);
				@sum.Z = (float)(@sum.Z / 2);
	
				if ( !_ctx.dw.bLightVector )
				{
					@sum = negateVector( ref _ctx, ref @sum );
				}
	
				_vertices[ @i ].N = @sum;
				_vertices[ @i + 1 ].N = @sum;
				@i = @i + 2 ;
			}
	
			// The closing pair copies the first pair's normals, so the seam where the wall closes
			// is shaded the same on both sides.
			_vertices[ @i ].N = _vertices[ 0 ].N;
			_vertices[ @i + 1 ].N = _vertices[ 1 ].N;
		}

		internal static Vector3 vertexPosition( ref Xw _ctx, nint _index, DRAROVEL_Renderer3DVertex[] _vertices )
		{
			Vector3 Result;
	
			Result.X = _vertices[ _index ].P.X;
			Result.Y = _vertices[ _index ].P.Y;
			Result.Z = _vertices[ _index ].P.Z;
			return Result;
		}

		/// <summary>
		/// Each vertex's normal comes from triangleNormal with the corners rotated so that vertex
		/// comes first. When _front is false all three normals are negated.
		/// </summary>
		internal static void computeTriangleNormals( ref Xw _ctx, ref DRAROVEL_Renderer3DVertex _v1, ref DRAROVEL_Renderer3DVertex _v2, ref DRAROVEL_Renderer3DVertex _v3, bool _front )
		{
			Vector3 @lp0;
			Vector3 @lp1;
			Vector3 @lp2;
	
			@lp0.X = _v1.P.X ;
			@lp0.Y = _v1.P.Y ;
			@lp0.Z = _v1.P.Z ;
			@lp1.X = _v2.P.X ;
			@lp1.Y = _v2.P.Y ;
			@lp1.Z = _v2.P.Z ;
			@lp2.X = _v3.P.X ;
			@lp2.Y = _v3.P.Y ;
			@lp2.Z = _v3.P.Z ;
			_v1.N = _ctx.dw.triangleNormal(@lp0, @lp1, @lp2);
			_v2.N = _ctx.dw.triangleNormal(@lp1, @lp2, @lp0);
			_v3.N = _ctx.dw.triangleNormal(@lp2, @lp0, @lp1);
	
			if ( !_front )
			{
				_v1.N.X = -_v1.N.X ;
				_v1.N.Y = -_v1.N.Y ;
				_v1.N.Z = -_v1.N.Z ;
				_v2.N.X = -_v2.N.X ;
				_v2.N.Y = -_v2.N.Y ;
				_v2.N.Z = -_v2.N.Z ;
				_v3.N.X = -_v3.N.X ;
				_v3.N.Y = -_v3.N.Y ;
				_v3.N.Z = -_v3.N.Z ;
			}
		}

		/// <summary>
		/// Feeds pardata[0.._last] into the roof tessellation as one contour. A negative
		/// orientation adds points forward, any other value adds them in reverse.
		/// </summary>
		internal static void addRoofVertices( ref Xw _ctx, nint _contour, nint _last, double _orientation )
		{
			nint j,i;
			if ( _orientation < 0 )
			{
				for ( i = 0 ;i <= _last; ++i )
				{
					// triMode picks the axis order passed to the tessellator: 0 is X,Y,Z, 1 is
					// X,Z,Y and 2 is Y,Z,X. The first coordinate is always negated, and any other
					// triMode adds nothing.
					switch ( _ctx.triMode )
					{
						case 0 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ i ].P.X, _ctx.pardata[ i ].P.Y, _ctx.pardata[ i ].P.Z, 0, _ctx.pardata[ i ].N.X, _ctx.pardata[ i ].N.Y, _ctx.pardata[ i ].N.Z, _ctx.pardata[ i ].Tu, _ctx.pardata[ i ].Tv );
							break;
						case 1 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ i ].P.X, _ctx.pardata[ i ].P.Z, _ctx.pardata[ i ].P.Y, 0, _ctx.pardata[ i ].N.X, _ctx.pardata[ i ].N.Y, _ctx.pardata[ i ].N.Z, _ctx.pardata[ i ].Tu, _ctx.pardata[ i ].Tv );
							break;
						case 2 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ i ].P.Y, _ctx.pardata[ i ].P.Z, _ctx.pardata[ i ].P.X, 0, _ctx.pardata[ i ].N.X, _ctx.pardata[ i ].N.Y, _ctx.pardata[ i ].N.Z, _ctx.pardata[ i ].Tu, _ctx.pardata[ i ].Tv );
							break;
					}
				}
			}
			else
			{
				for ( j = _last; j >= 0; --j )
				{
					switch ( _ctx.triMode )
					{
						case 0 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ j ].P.X, _ctx.pardata[ j ].P.Y, _ctx.pardata[ j ].P.Z, 0, _ctx.pardata[ j ].N.X, _ctx.pardata[ j ].N.Y, _ctx.pardata[ j ].N.Z, _ctx.pardata[ j ].Tu, _ctx.pardata[ j ].Tv );
							break;
						case 1 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ j ].P.X, _ctx.pardata[ j ].P.Z, _ctx.pardata[ j ].P.Y, 0, _ctx.pardata[ j ].N.X, _ctx.pardata[ j ].N.Y, _ctx.pardata[ j ].N.Z, _ctx.pardata[ j ].Tu, _ctx.pardata[ j ].Tv );
							break;
						case 2 :
							(_ctx.dw.oPolyRoof as DRAROVEL_Tessellation).AddVertexTuv( _contour, -_ctx.pardata[ j ].P.Y, _ctx.pardata[ j ].P.Z, _ctx.pardata[ j ].P.X, 0, _ctx.pardata[ j ].N.X, _ctx.pardata[ j ].N.Y, _ctx.pardata[ j ].N.Z, _ctx.pardata[ j ].Tu, _ctx.pardata[ j ].Tv );
							break;
					}
				}
			}
		}

		/// <summary>
		/// Renders the view into _bmp so that _rect fits and is centred. A null bitmap or one under
		/// 3 pixels in either direction returns at once, and a negative Left or Top throws.
		/// </summary>
		public override void PrintBmp( System.Drawing.Rectangle _rect, DRAROVEL_Bitmap _bmp )
		{
			lNp args;
			global::SharpDX.Direct3D9.Surface @surface;
			object @obj;
			global::SharpDX.Matrix d3dmatrix;
			nint @tileleft;
			nint @tileright;
			nint @tiletop;
			nint @tilebottom;
			nint @imageheight;
			nint @col;
			nint @row;
			nint @offx;
			nint @offy;
			nint @pxleft;
			nint @pxright;
			nint @pxtop;
			nint @pxbottom;
			nint @dstrow;
			nint @dstcol;
			nint @dstbase;
			nint @srcbase;
			double @scale;
			double @x;
			double @y;
			int[] @outpix;
	
			args = new lNp();
	
			args.eh = this;
			@outpix = null;
			if ( _bmp == null )
			{
				return ;
			}
			if (
				( _bmp.Width < 3 ) ||
				( _bmp.Height < 3 )
			   )
			{
				return ;
			}
	
			if (
				( _rect.Left < 0 ) ||
				( _rect.Top < 0 )
			   )
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BAD_CALL), "PrintBmp", 0);
			}
	
			// Scale is the smaller ratio of bitmap size to rect size. An 800x600 bitmap with a
			// 400x400 rect gives 2 and 1.5, so 1.5.
			@x = 1.0 * _bmp.Width / ( _rect.Right - _rect.Left );
			@y = 1.0 * _bmp.Height / ( _rect.Bottom - _rect.Top );
			@scale = LorlaRel.RTL.__Global.Min(@x, @y);
	
			// Only the back buffer's description is needed here; the surface is handed to
			// ReleaseInterface straight away.
			e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out @surface );
			@surface.GetDesc( out args.d3dsdbackbuffer );
			@obj = @surface;
			LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
			@surface = @obj as global::SharpDX.Direct3D9.Surface;
			// Tile indices are the scaled rect edges divided by the back-buffer size. The stitched
			// image spans every tile from left to right and from top to bottom.
			@tileleft = (int)LorlaRel.RTL.__Global.TruncS( @scale * _rect.Left / args.d3dsdbackbuffer.Width );
			@tileright = (int)LorlaRel.RTL.__Global.TruncS( @scale * _rect.Right / args.d3dsdbackbuffer.Width );
			@tiletop = (int)LorlaRel.RTL.__Global.TruncS( @scale * _rect.Top / args.d3dsdbackbuffer.Height );
			@tilebottom = (int)LorlaRel.RTL.__Global.TruncS( @scale * _rect.Bottom / args.d3dsdbackbuffer.Height );
			args.imagewidth = args.d3dsdbackbuffer.Width * ( @tileright - @tileleft + 1 );
			@imageheight = args.d3dsdbackbuffer.Height * ( @tilebottom - @tiletop + 1 );
			// The projection is saved here and restored after the tiles. M11 and M22 zoom it by
			// the scale factor.
			d3dmatrix = W6F;
			W6F.M11 = (float)(W6F.M11 * @scale);
			W6F.M22 = (float)(W6F.M22 * @scale);
			captureScreen = true;
			args.bmp = new DRAROVEL_Bitmap(args.imagewidth, @imageheight);
			for ( @col = @tileleft ; @col <= @tileright ; ++@col )
			{
				// The M31 and M32 offsets pick the tile. At scale 2, column 0 gives 1 and column 1
				// gives -1.
				W6F.M31 = (float)(@scale - 1 - @col * 2);
				for ( @row = @tiletop ; @row <= @tilebottom ; ++@row )
				{
					W6F.M32 = (float)(-( @scale - 1 - @row * 2 ));
					e6J.SetTransform( TransformState.Projection, W6F );
					Repaint(  );
					args.hr = e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out @surface );
	
					if ( args.hr == 0 )
					{
						// The tile's pixel offset in the stitched image, row times height and
						// column times width, goes to i6r with args.
						i6r(ref args,args.d3dsdbackbuffer.Height * @row,args.d3dsdbackbuffer.Width * @col);
						@obj = @surface;
						LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
						@surface = @obj as global::SharpDX.Direct3D9.Surface;
					}
					else
					{
						// A failed back-buffer fetch ends the capture.
						return ;
					}
				}
			}
			W6F = d3dmatrix;
			captureScreen = false;
			// These offsets turn full-image pixel coordinates into coordinates in the stitched
			// image, which starts at the first tile.
			@offy = @tiletop * args.d3dsdbackbuffer.Height;
			@offx = @tileleft * args.d3dsdbackbuffer.Width;
			@pxtop = (int)(LorlaRel.RTL.__Global.TruncS( _rect.Top * @scale ) - @offy);
			@pxbottom = (int)(LorlaRel.RTL.__Global.TruncS( _rect.Bottom * @scale ) - @offy);
			@pxleft = (int)(LorlaRel.RTL.__Global.TruncS( _rect.Left * @scale ) - @offx);
			@pxright = (int)(LorlaRel.RTL.__Global.TruncS( _rect.Right * @scale ) - @offx);
			// The destination row and column start at half the leftover space, which centres the
			// copied rect in _bmp.
			@dstrow = (int)LorlaRel.RTL.__Global.TruncS( ( _bmp.Height - ( @pxbottom - @pxtop ) ) / 2.0 );
			args.bmp.LockPixels(ref args.pix, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
			_bmp.LockPixels(ref @outpix, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
			for ( @row = @pxtop ; @row <= @pxbottom - 1 ; ++@row )
			{
				@dstcol = (int)LorlaRel.RTL.__Global.TruncS( ( _bmp.Width - ( @pxright - @pxleft ) ) / 2.0 );
				@dstbase = @dstrow * _bmp.Width;
				@srcbase = @row * args.bmp.Width;
	
				for ( @col = @pxleft ; @col <= @pxright - 1 ; ++@col )
				{
					@outpix[ @dstbase + @dstcol ] = args.pix[ @srcbase + @col ] ;
					++@dstcol;
					// The inner copy stops at the stitched image width and the outer copy at its
					// height.
					if ( @col == args.imagewidth )
					{
						break ;
					}
				}
	
				++@dstrow;
				if ( @row == @imageheight )
				{
					break ;
				}
			}
	
			_bmp.UnlockPixels();
			args.bmp.UnlockPixels();
			@obj = args.bmp;
			// The temporary stitched bitmap is freed once its pixels have been copied.
			LorlaRel.RTL.__Global.FreeObject( ref @obj );
			args.bmp = @obj as DRAROVEL_Bitmap;
		}

		/// <summary>
		/// Records the output size and PPI for PrintTile and sets printBmpImgSize to 4096 before
		/// the vertex buffers are rebuilt. It returns the back-buffer size, which PrintTile
		/// requires its offsets to be multiples of.
		/// </summary>
		public override System.Drawing.Point PrintBegin( int _width, int _height )
		{
			printBmpOutSize.X = _width ;
			printBmpOutSize.Y = _height ;
			printBmpPPI = oGIS.PPI;
			global::SharpDX.Direct3D9.Surface os;
			object @obj;
			
			e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out os );
			global::SharpDX.Direct3D9.SurfaceDescription d3dsdbackbuffer = os.Description ;
			@obj = os;
			LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
			os = @obj as global::SharpDX.Direct3D9.Surface;
			System.Drawing.Point Result = LorlaRel.RTL.__Global.Point( d3dsdbackbuffer.Width, d3dsdbackbuffer.Height ) ;
			printBmpImgSize = 4096;
			prepareVertexBuffersToDraw();
		
			return Result;
		}

		/// <summary>
		/// Throws unless PrintBegin has set an output size. A bitmap of the full output size
		/// renders every tile in one call; any other size renders only the tile at the offset.
		/// </summary>
		public override void PrintTile( DRAROVEL_Bitmap _bmp, nint _offsetx, nint _offsety )
		{
			YNd args;
			global::SharpDX.Direct3D9.Surface @surface;
			object @obj;
			global::SharpDX.Matrix d3dmatrix;
			nint @tilex;
			nint @tiley;
			nint @firstx;
			nint @lastx;
			nint @firsty;
			nint @lasty;
			nint @offx;
			nint @offy;
			nint @top;
			nint @left;
			double @scale;
			double @scalex;
			double @scaley;
	
			args = new YNd();
	
			args._bmp = _bmp;
			args.ei = this;
			if ( printBmpOutSize == LorlaRel.RTL.__Global.Point( 0, 0 ) )
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BAD_CALL), "PrintTile: Size of output bitmap not defined", 0);
			}
	
			if (
				( args._bmp.Width == printBmpOutSize.X ) &&
				( args._bmp.Height == printBmpOutSize.Y )
			   )
			{
				Su5 = true ;
			}
			else
			{
				Su5 = false ;
			}
	
			if (
				( args._bmp.Width < 3 ) ||
				( args._bmp.Height < 3 )
			   )
			{
				return ;
			}
			e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out @surface );
			@surface.GetDesc( out args.d3dsdbackbuffer );
			@obj = @surface;
			LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
			@surface = @obj as global::SharpDX.Direct3D9.Surface;
			// Offsets must be exact multiples of the back-buffer size. With 1024 wide, 2048 gives
			// tile 2, while 1000 rounds to tile 1 and 1024-1000 is not 0, so it throws.
			@tilex = (int)LorlaRel.RTL.__Global.RoundS( (double)_offsetx / (double)args.d3dsdbackbuffer.Width );
			@tiley = (int)LorlaRel.RTL.__Global.RoundS( (double)_offsety / (double)args.d3dsdbackbuffer.Height );
	
			if ( ( ( @tilex * args.d3dsdbackbuffer.Width - _offsetx != 0 ) || ( @tiley * args.d3dsdbackbuffer.Height - _offsety != 0 ) ) )
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BAD_CALL), "PrintTile: offset not equal to multiple tile size not allowed", 0);
			}
	
			// lastx reduces to the rounded scale. Output 3000x2500 over a 1000x800 buffer gives
			// ratios 3 and 3.125, so scale 3 and tiles 0..3 on each axis.
			@scalex = 1.0 * printBmpOutSize.X / args.d3dsdbackbuffer.Width;
			@scaley = 1.0 * printBmpOutSize.Y / args.d3dsdbackbuffer.Height;
			@scale = LorlaRel.RTL.__Global.Min(@scalex, @scaley);
			@firstx = 0;
			@lastx = (int)LorlaRel.RTL.__Global.RoundS( @scale * args.d3dsdbackbuffer.Width / args.d3dsdbackbuffer.Width );
			@firsty = 0;
			@lasty = (int)LorlaRel.RTL.__Global.RoundS( @scale * args.d3dsdbackbuffer.Height / args.d3dsdbackbuffer.Height );
			@offy = @firsty * args.d3dsdbackbuffer.Height;
			@offx = @firstx * args.d3dsdbackbuffer.Width;
			@top = (int)(LorlaRel.RTL.__Global.RoundS( 0 * @scale ) - @offy);
			// ni2 and nj2 are the rendered height and width; nk and nl are half the leftover
			// space. In the example, nj2=3000 and ni2=2400, so nl=0 and nk=50.
			args.ni2 = (int)(LorlaRel.RTL.__Global.RoundS( args.d3dsdbackbuffer.Height * @scale ) - @offy);
			@left = (int)(LorlaRel.RTL.__Global.RoundS( 0 * @scale ) - @offx);
			args.nj2 = (int)(LorlaRel.RTL.__Global.RoundS( args.d3dsdbackbuffer.Width * @scale ) - @offx);
			args.nk = (int)LorlaRel.RTL.__Global.RoundS( ( printBmpOutSize.Y - ( args.ni2 - @top ) ) / 2.0 );
			args.nl = (int)LorlaRel.RTL.__Global.RoundS( ( printBmpOutSize.X - ( args.nj2 - @left ) ) / 2.0 );
			d3dmatrix = W6F;
			captureScreen = true;
	
			// The finally block restores the saved projection and clears captureScreen on every
			// exit, including the early returns.
			try
			{
				W6F.M11 = (float)(W6F.M11 * @scale);
				W6F.M22 = (float)(W6F.M22 * @scale);
	
				if ( Su5 )
				{
					for ( @tilex = @firstx ; @tilex <= @lastx ; ++@tilex )
					{
						W6F.M31 = (float)(@scale - 1 - @tilex * 2);
						for ( @tiley = @firsty ; @tiley <= @lasty ; ++@tiley )
						{
							W6F.M32 = (float)(-( @scale - 1 - @tiley * 2 ));
							e6J.SetTransform( TransformState.Projection, W6F );
							Repaint(  );
							args.hr = e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out @surface );
	
							if ( args.hr == 0 )
							{
								s6A(ref args,args.d3dsdbackbuffer.Height * @tiley,args.d3dsdbackbuffer.Width * @tilex);
								@obj = @surface;
								LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
								@surface = @obj as global::SharpDX.Direct3D9.Surface;
							}
							else
							{
								return ;
							}
						}
					}
				}
				else
				{
					// A tile beyond the last index returns without rendering anything.
					@tilex = (int)LorlaRel.RTL.__Global.RoundS( (double)_offsetx / (double)args.d3dsdbackbuffer.Width );
					if ( @tilex > @lastx )
					{
						return ;
					}
					@tiley = (int)LorlaRel.RTL.__Global.RoundS( (double)_offsety / (double)args.d3dsdbackbuffer.Height );
					if ( @tiley > @lasty )
					{
						return ;
					}
	
					W6F.M31 = (float)(@scale - 1 - @tilex * 2);
					W6F.M32 = (float)(-( @scale - 1 - @tiley * 2 ));
					e6J.SetTransform( TransformState.Projection, W6F );
					Repaint(  );
					args.hr = e6J.GetBackBuffer( 0, 0, BackBufferType.Mono, out @surface );
	
					if ( args.hr == 0 )
					{
						s6A(ref args,args.d3dsdbackbuffer.Height * @tiley,args.d3dsdbackbuffer.Width * @tilex);
						@obj = @surface;
						LorlaRel.RTL.__Global.ReleaseInterface( ref @obj );
						@surface = @obj as global::SharpDX.Direct3D9.Surface;
					}
					else
					{
						return ;
					}
				}
			}
			finally
			{
				W6F = d3dmatrix;
	
				captureScreen = false;
			}
		}

		/// <summary>
		/// Clears the print size so PrintTile throws until the next PrintBegin. The frame size
		/// returns to the larger window dimension and the vertex buffers are rebuilt for screen
		/// drawing.
		/// </summary>
		public override void PrintEnd()
		{
			printBmpOutSize = LorlaRel.RTL.__Global.Point( 0, 0 );
			printBmpImgSize = 0;
			imgFrameSize = LorlaRel.RTL.__Global.Max( windowWidth, windowHeight );
			prepareVertexBuffersToDraw();
		}

		/// <summary>
		/// Returns the shared MetaClass instance.
		/// </summary>
		public override DRAROVEL_Renderer3DAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#pragma warning restore 1591

	}

}

#pragma warning restore 1591
// End of file.
