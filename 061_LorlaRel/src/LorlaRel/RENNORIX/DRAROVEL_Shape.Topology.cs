using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Reflection;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Device.Location;
using System.Runtime.InteropServices;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Base class for each shape.
	/// </summary>
	public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract {
	
		/// <summary>
		///   Distance to specified (to or other) shape in projected coordinates.
		///   Optimized version that could return result for caluclations based on point.
		///   Function do not manage exceptions, so underground data type operation could raise an exception.
		///   Should be overriden in the descendant classes.
		///   Should be called in a Locked mode.
		/// </summary>
		/// <param name="_shp">other shape</param>
		/// <param name="_line">nearest segment between shapes</param>
		/// <returns>distance to other shape or -1.0</returns>
		public virtual Double Distance2Shape( DRAROVEL_Shape _shp, ref DRAROVEL_Line _line ) {
			DRAROVEL_Shape me = this;
			Int32 i, j, k, l, siz1, siz2;
			DRAROVEL_Point p1, p11, p2, p22;
			DRAROVEL_Shape shp1, shp2;
			bool lastpt1, lastpt2;
			Double dist, dd;
			p11 = new DRAROVEL_Point() ;
			p22 = new DRAROVEL_Point() ;

			// Starts at Double.MaxValue so the first measured distance always wins; the
			// nearest-segment line starts at (MaxValue, MaxValue) and keeps that only when no
			// distance is ever measured.
			Double Result = Double.MaxValue;
			_line.A  = __Global.GisPoint(Double.MaxValue, Double.MaxValue);
			_line.B  = __Global.GisPoint(Double.MaxValue, Double.MaxValue);

			// An empty or null shape on either side returns -1 with _line left at the MaxValue
			// points.
			if(me.IsEmpty || (_shp == null) || (_shp.IsEmpty)) {
				Result = -1;
				return Result;
			}

			// Any interior or boundary contact between the two shapes fails the "FF*FF" pattern,
			// so touching or overlapping shapes return 0 without walking vertices.
			if(!(me.Relate(_shp, "FF*FF"))) {
				Result = 0;
				return Result;
			}

			shp1 = this;
			shp2 = _shp;

			for(i=0;i<=shp1.GetNumParts()-1;i++) {
				siz1 = shp1.GetPartSize(i);
				for(j=0;j<=siz1-1;j++) {
					// In a part with more than one point each j pairs with j+1, so the last index
					// starts no segment of its own; a one-point part skips this and is measured as
					// a bare point.
					if((siz1 > 1) && (j == (siz1-1))) {
						break;   //last point equals first one
					}

					p1 = shp1.GetPoint(i, j);
					if( siz1 > 1)
					{
						p11 = shp1.GetPoint(i, j + 1);
						lastpt1 = false;
					}
					else
						lastpt1 = true;

					for(k=0;k<=shp2.GetNumParts()-1;k++) {
						siz2 = shp2.GetPartSize(k);
						for(l=0;l<=siz2-1;l++) {
							if((siz2 > 1) && (l == (siz2-1))) {
								break;   //last point equals first one
							}


							p2 = shp2.GetPoint(k, l);
							if( siz2 > 1)
							{
								p22 = shp2.GetPoint(k, l + 1);
								lastpt2 = false;
							}
							else
								lastpt2 = true;

							// With one point on both sides this is a point-to-point distance; with
							// one point on one side it is point-to-segment; with two segments it
							// is the smallest of the four endpoint-to-segment distances.
							if( lastpt1 && lastpt2 )
							{
								dist = __Global.GisPoint2Point(p1, p2);
								if (dist < Result) {
									Result = dist;
									_line.A = p1;
									_line.B = p2;
								}
							}
							else if( lastpt1 )
							{
								dist = __Global.GisLine2Point(p2, p22, p1);
								if (dist < Result) {
									Result = dist;
									// _line.A is the foot of the perpendicular on the segment and
									// _line.B is a vertex, so _line runs from the closest spot on
									// a segment to a vertex of the other side.
									_line.A = __Global.GisPointOnLine(p2, p22, p1);
									_line.B = p1;
								}
							}
							else if( lastpt2 )
							{
								dist = __Global.GisLine2Point(p1, p11, p2);
								if (dist < Result) {
									Result = dist;
									_line.A = __Global.GisPointOnLine(p1, p11, p2);
									_line.B = p2;
								}
							}
							else 
							{
								dist = __Global.GisLine2Point(p1, p11, p2);
								if (dist < Result) {
									Result = dist;
									_line.A = __Global.GisPointOnLine(p1, p11, p2);
									_line.B = p2;
								}
								dist = __Global.GisLine2Point(p1, p11, p22);
								if (dist < Result) {
									Result = dist;
									_line.A = __Global.GisPointOnLine(p1, p11, p22);
									_line.B = p22;
								}
								dist = __Global.GisLine2Point(p2, p22, p1);
								if (dist < Result) {
									Result = dist;
									_line.A = __Global.GisPointOnLine(p2, p22, p1);
									_line.B = p1;
								}
								dd = __Global.GisLine2Point(p2, p22, p11);
								if (dd < Result) {
									Result = dd;
									_line.A = __Global.GisPointOnLine(p2, p22, p11);
									_line.B = p11;
								}
							}

							// A zero distance cannot be beaten, so the search stops early;
							// negative values are clamped to 0.
							if (Result <= 0) {
								Result = 0;
								break;
							}
						}
						// This only leaves the inner two loops, so the outer loops still run
						// through the rest of this shape's parts and points.
						if (Result <= 0) {
							break;
						}
					}
				}
			}
			
			return Result ;
		}

		/// <summary>
		///   Distance to specified (to or other) shape in projected coordinates.
		///   Optimized version that could return result for caluclations based on point.
		///   Function do not manage exceptions, so underground data type operation could raise an exception.
		///   Should be overriden in the descendant classes.
		///   Should be called in a Locked mode.
		/// </summary>
		/// <param name="_shp">other shape</param>
		/// <returns>distance to other shape or -1.0</returns>
		public virtual Double Distance2ShapeCS( DRAROVEL_Shape _shp ) {
			DRAROVEL_Shape me = this;
			Double dist, dd, res;
			DRAROVEL_Point p, p1, p2;
			Int32  i, j, k, l;
			Int32  i1, j1, i2, j2;
			Int32  siz1, siz2;

			p1 = new DRAROVEL_Point();
			p2 = new DRAROVEL_Point();

			dist = Double.MaxValue;

			if( me.IsEmpty || (_shp == null) || (_shp.IsEmpty))
			{
				res = -1;
				return res;
			}

			// As in Distance2Shape, shapes that touch or share interior return 0, and empty or
			// null input returns -1.
			if(!(me.Relate(_shp, "FF*FF")))
			{
				res = 0;
				return res;
			}

			i1 = 0;
			j1 = 0;
			i2 = 0;
			j2 = 0;
			// First pass: a brute-force vertex-to-vertex search over every pair after
			// projPoint2MeterDistortion, which records the part and vertex indices of the closest
			// pair. This costs parts × points on each side.
			for( i = 0; i <= GetNumParts() - 1; i ++ )
			{
				siz1 = GetPartSize( i ) - 1;
				for( j = 0; j <= siz1; j ++ )
				{
					p = me.projPoint2MeterDistortion( GetPoint( i, j ) ) ;
					for( k = 0; k <= _shp.GetNumParts() - 1; k ++ )
					{
						siz2 = _shp.GetPartSize( k ) - 1;
						for( l = 0; l <= siz2; l ++ )
						{
							dd = me.Distance2Point3DCS(p, me.projPoint2MeterDistortion(_shp.GetPoint( k, l ) )  ) ;
							if( dd < dist ) 
							{
								i1 = i;
								j1 = j;
								i2 = k;
								j2 = l;
								dist = dd;
							}
						}
					}
				}
			}
			
			// indexDist2PartCS is set only around each Distance2PartCS call and put back to -1
			// straight after, so the closest vertex found above is passed as a hint and does not
			// leak into later calls.
			indexDist2PartCS = j1;
			var res1 = Distance2PartCS( _shp.GetPoint( i2, j2 ), 0, i1, ref p1 ) ;
			
			indexDist2PartCS = -1;
			// The same refinement runs in the other direction, from the other shape's part to this
			// shape's closest vertex; the smaller of the two results is returned.
			_shp.indexDist2PartCS = j2;
			res = _shp.Distance2PartCS( GetPoint( i1, j1 ), 0, i2, ref p2 );
			_shp.indexDist2PartCS = -1;

			if( res1 < res )
			dist = res1 ;
			else
			dist = res ;

			res = dist;
			return res;
		}

		/// <summary>
		///   Returns the centroid of the shape  in projected coordinates.
		///   Should be called in a Locked mode.
		/// </summary>
		/// <returns>centroid of the shape</returns>
		public virtual DRAROVEL_Point Centroid() {
			// The base class returns the origin (0,0); descendant types are expected to supply a
			// real centroid.
			DRAROVEL_Point Result;
			Result.X = 0;
			Result.Y = 0;
			return Result;
		}

		/// <summary>
		///   Returns a point on shape  in projected coordinates. Should be called in a Locked mode.
		/// </summary>
		/// <returns>point on the shape</returns>
		public virtual DRAROVEL_Point PointOnShape() {
			DRAROVEL_Point Result;
			Result = Centroid();
			return Result;
		}

		/// <summary>
		///   Area of the shape. In projected coordinates. Am overriden in the descendant classes. Should be called in a Locked mode.
		/// </summary>
		/// <returns>area of the shape</returns>
		public virtual double Area() {
			Double Result = 0;
			return Result;
		}

		/// <summary>
		///   Returns the area of the shape in current shape CS units.
		/// </summary>
		/// <returns>area of the shape in current shape CS units</returns>
		public virtual Double AreaCS() {
			DRAROVEL_Shape me = this;
			DRAROVEL_CSCoordinateSystem cs;

			// Returns -1 when the shape has no layer, 0 for a projected or geographic CS, and
			// stays -1 for any other CS type.
			Double Result = -1;

			if (me.Layer == null) {
				return Result ;
			}

			cs = me.Layer.CS;
			if (cs is DRAROVEL_CSProjectedCoordinateSystem) {
				Result = 0 ;
			}
			else if (cs is DRAROVEL_CSGeographicCoordinateSystem) {
				Result = 0 ;
			}
			return Result ;
		}

		/// <summary>
		///   Length of the shape. In projected coordinates.
		///   Am overriden in the descendant classes. Should be called in a Locked mode.
		/// </summary>
		/// <returns>length of the shape</returns>
		public virtual double Length() {
			Double Result = 0;
			return Result;
		}

		/// <summary>
		///   Returns the length of the shape in current shape CS units.
		/// </summary>
		/// <returns>length of the shape in current shape CS units</returns>
		public virtual Double LengthCS() {
			DRAROVEL_Shape me = this;
			DRAROVEL_CSCoordinateSystem cs;

			// Same result scheme as AreaCS: -1 with no layer or an unknown CS type, otherwise 0 in
			// this base class.
			Double Result = -1;

			if (me.Layer == null) {
				return Result ;
			}

			cs = me.Layer.CS;
			if (cs is DRAROVEL_CSProjectedCoordinateSystem) {
				Result = 0 ;
			}
			else if (cs is DRAROVEL_CSGeographicCoordinateSystem) {
				Result = 0 ;
			}
			return Result ;
		}

		/// <summary>
		///   Length of the shape part. In projected coordinates.
		///   Am overriden in the descendant classes. Should be called in a Locked mode.
		/// </summary>
		/// <returns>length of the shape part</returns>
		public virtual double PartLength(
			Int32 _part
		) {
			Double Result = 0;
			return Result;
		}

		/// <summary>
		///   Length of the shape in current shape CS units.
		/// </summary>
		/// <returns>length of the part of the shape in current shape CS units</returns>
		public virtual Double PartLengthCS(
			Int32 _part
		) {
			DRAROVEL_Shape me = this;
			DRAROVEL_CSCoordinateSystem cs;

			// Same result scheme as AreaCS. _part is not read here.
			Double Result = -1;

			if (me.Layer == null) {
				return Result ;
			}

			cs = me.Layer.CS;
			if (cs is DRAROVEL_CSProjectedCoordinateSystem) {
				Result = 0 ;
			}
			else if (cs is DRAROVEL_CSGeographicCoordinateSystem) {
				Result = 0 ;
			}
			return Result ;
		}

		/// <summary>
		///   Check if the shape lies inside a circle in projected coordinates.
		///   Can be overriden in the descendant classes.
		/// </summary>
		/// <param name="_center">center of the circle</param>
		/// <param name="_range">radius of an circle</param>
		/// <param name="_itype">check type - strictest or most relaxed</param>
		public virtual Boolean IsInsideCircle(
			DRAROVEL_Point _center,
			Double _range,
			DRAROVEL_InsideType _itype
		) {
			Boolean Result = false;
			return Result;
		}

		/// <summary>
		///   Check if the shape lies inside a rectangle in projected coordinates.
		///   Can be overriden in the descendant classes.
		/// </summary>
		/// <param name="_extent">size of rectangle to check</param>
		/// <param name="_itype">check type - strictest or most relaxed</param>
		public virtual Boolean IsInsideExtent(
			DRAROVEL_Extent _extent,
			DRAROVEL_InsideType _itype
		) {
			DRAROVEL_Shape me = this;
			ShapeExtentContext inst ;
			DRAROVEL_Point pt;
			DRAROVEL_Extent Extent;
			Int32  i, j;

			// The context carries the extent and the owner so isExtentRelated can use both.
			inst = new ShapeExtentContext() ;
			inst._extent = _extent ;
			inst.shape = this ;

			if (me.IsEmpty) {
				return false ;
			}

			// Below the Projection lock level the projected extent is compared; at or above it,
			// the plain Extent is used. This keeps the comparison in the same space as the points
			// read below.
			if (__Global.GisLockLessThan(me.LockLevel, DRAROVEL_Lock.Projection)) {
				Extent = me.ProjectedExtent;
			}
			else {
				Extent = me.Extent;
			}

			// shape's bounding box does not intersect with clipping extent
			bool Result = false;
			// A quick reject on bounding boxes: boxes that only touch at an edge still count as
			// overlapping here, because the tests are strict.
			if ((Extent.XMin > inst._extent.XMax) ||
				(Extent.YMin > inst._extent.YMax) ||
				(Extent.XMax < inst._extent.XMin) ||
				(Extent.YMax < inst._extent.YMin)) {
				return Result ;
			}

			switch (_itype) {
				case DRAROVEL_InsideType.Full : // each point is inside
					if ((Extent.XMin >= inst._extent.XMin) &&
						(Extent.YMin >= inst._extent.YMin) &&
						(Extent.XMax <= inst._extent.XMax) &&
						(Extent.YMax <= inst._extent.YMax)) {
							Result = true ;
						}
						else {
							Result = false ;
						}
					break;
				case DRAROVEL_InsideType.Centroid : // centroid is inside
					pt = Centroid();
					if ((pt.X < inst._extent.XMin) ||
						(pt.X > inst._extent.XMax) ||
						(pt.Y < inst._extent.YMin) ||
						(pt.Y > inst._extent.YMax)) {
						Result = false ;
					}
					else {
						Result = true ;
					}
					break;
				case DRAROVEL_InsideType.Partial : // any point is inside
					// Relaxed needs strict overlap, so boxes that meet only along an edge return
					// false before any vertex is tested.
					if ((Extent.XMin < inst._extent.XMax) &&
						(Extent.YMin < inst._extent.YMax) &&
						(Extent.XMax > inst._extent.XMin) &&
						(Extent.YMax > inst._extent.YMin))
					{
						for (i = 0; i <= GetNumParts() - 1; i++) {
							for (j = 0; j <= GetPartSize(i) - 1; j++) {
								pt = GetPoint(i, j);
								if ((pt.X < inst._extent.XMin) ||
									(pt.X > inst._extent.XMax) ||
									(pt.Y < inst._extent.YMin) ||
									(pt.Y > inst._extent.YMax)) {
									// do nothing
								}
								else {
									Result = true ;
									break;
								}
							}
							if (Result) {
								break;
							}
						}
						if (!Result) {
							// No vertex lies inside, but an arc or polygon edge can still pass
							// through the extent. Only those shape types check their edges.
							if ((me.ShapeType == DRAROVEL_ShapeType.Arc) || (me.ShapeType == DRAROVEL_ShapeType.Polygon)) {
								Result = isExtentRelated( ref inst ) ;
							}
						}
					}
					else {
						Result = false ;
					}
					break;
				default:
					Result = false ;
					break;
			}
			return Result ;
		}

		/// <summary>
		///   Check if the shape lies inside a polygon in projected coordinates.
		///   Can be overriden in the descendant classes.
		/// </summary>
		/// <param name="_shape">polygon to check</param>
		/// <param name="_itype">check type - strictest or most relaxed</param>
		public virtual Boolean IsInsidePolygon(
			DRAROVEL_ShapePolygon _shape,
			DRAROVEL_InsideType _itype
		) {
			Boolean Result = false;
			return Result;
		}

		/// <summary>
		///   Check if the shape has common point with providded other shape in projected coordinates.
		///   Can be overriden in the descendant classes.
		/// </summary>
		/// <param name="_shape">shape to check the relation</param>
		public virtual Boolean IsCommonPoint(
			DRAROVEL_Shape _shape
		) {
			Boolean Result = false;
			return Result;
		}

		/// <summary>
		///   Returns all pointest between this shape and other shape.
		///   If shapes do not cross an returned point list is empty.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		/// <exception cref="LorlaRel.RENNORIX.EGIS_Exception">some exception from underground IGIS_Shape</exception>
		public DRAROVEL_PointList GetCrossings(
			DRAROVEL_Shape _shape
		) {
			DRAROVEL_PointList Result;

            // A null shape gives null, not an empty list.
            if (_shape == null) {
				return null;
			}

			DRAROVEL_Topology topo = new DRAROVEL_Topology();
			try {
				Result = topo.GetCrossings(this, _shape);
			}
			finally {
				// FreeObject releases the temporary topology helper even when GetCrossings throws.
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
		  }
			return Result;
		}

		/// <summary>
		///   Returns all points between this shape and other shape.
		///   If shapes do not cross an returned point list is empty.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		/// <exception cref="LorlaRel.RENNORIX.EGIS_Exception">some exception from underground IGIS_Shape</exception>
		public DRAROVEL_Point3DList GetCrossings3D(
			DRAROVEL_Shape _shape
		) {
			DRAROVEL_Point3DList Result;

			if (_shape == null) {
				return null;
			}

			DRAROVEL_Topology topo = new DRAROVEL_Topology();
			try {
				Result = topo.GetCrossings3D(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
		  }
			return Result;
		}

		/// <summary>
		///   Returns intersection between given extent and shape.
		/// 
		///   draft false return full geometry using current Extent.
		///          true return geometry using ProjectedExtent
		/// </summary>
		/// <param name="_extent">extent of curent layer to intersect with</param>
		/// <param name="_draft">true for draft mode (clipped to extent)</param>
		public virtual DRAROVEL_Shape GetIntersection(
			DRAROVEL_Extent _extent,
			Boolean _draft
		) {
			DRAROVEL_Shape Result;

			if (_draft) {
				// Draft mode clips in projected coordinates under a Projection lock and picks the
				// 3D path when the shape is 3D.
				Lock(DRAROVEL_Lock.Projection);
				try {
					if (FShape3D)
						Result = getIntersectInternal3D (_extent, false);
					else
					Result = getIntersectInternal(_extent, false);
				}
				finally {
					Unlock();
				}
			}
			else {
				Result = GetIntersection(_extent);
			}
			return Result;
		}

		/// <summary>
		///   Returns intersection between given extent and shape.
		/// </summary>
		/// <param name="_extent">extent of curent layer to intersect with</param>
		/// <exception cref="LorlaRel.RENNORIX.EGIS_Exception">some exception from underground IGIS_Shape</exception>
		public virtual DRAROVEL_Shape GetIntersection(
			DRAROVEL_Extent _extent
		) {
			DRAROVEL_Shape me = this;

			Lock(DRAROVEL_Lock.Projection);
			try {
			// The extent becomes a four-corner rectangle polygon, and the result comes from
			// Intersection with that polygon. The temporary polygon is freed after the result is
			// built.
			DRAROVEL_Shape shp = new DRAROVEL_ShapePolygon();
			try {
					shp.AddPart();
					shp.AddPoint(__Global.GisPoint(_extent.XMin, _extent.YMin));
					shp.AddPoint(__Global.GisPoint(_extent.XMin, _extent.YMax));
					shp.AddPoint(__Global.GisPoint(_extent.XMax, _extent.YMax));
					shp.AddPoint(__Global.GisPoint(_extent.XMax, _extent.YMin));

					return me.Intersection(shp, true);
			}
			finally {
				object obj = shp;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
		  }
			}
			finally {
				Unlock();
			}
		}

		/// <summary>
		///   Computes angle for arc type.
		/// </summary>
		/// <param name="_reverse">reverse angle</param>
		/// <returns> angle in radians</returns>
		public double GetAngle(
			Boolean _reverse
		) {
			DRAROVEL_Point p1, p2;
			Int32 i, siz;
			Double Result = 0 ;

			if (_reverse) {
				// In reverse mode the angle is taken at the end of the last part, pointing from
				// the last vertex toward the one before it.
				i = GetNumParts() - 1;
				siz = GetPartSize(i);
				if (siz < 2) {
					return Result ;
				}

				p1 = GetPoint(i, siz - 1);
				p2 = GetPoint(i, siz - 2);
			}
			else {
				i = 0;
				siz = GetPartSize(0);
				if (siz < 2) {
					return Result ;
				}

				p1 = GetPoint(i, 0);
				p2 = GetPoint(i, 1);
			}

			// ArcTan2 is given (dx, dy), so 0 points along +Y and angles grow toward +X, like a
			// compass bearing. Negative results are moved into [0, 2π). For example, dx=-1, dy=0
			// gives -π/2, which becomes 3π/2.
			Result = LorlaRel.RTL.__Global.ArcTan2(p2.X - p1.X, p2.Y - p1.Y);
			if (Result < 0) {
				Result = 2 * Math.PI + Result;
			}
			return Result ;
		}

		/// <summary>
		///   Split shape into shape parts.
		/// </summary>
		/// <returns> list of singlepart shapes.</returns>
		public DRAROVEL_ShapeList Split(
		) {
			DRAROVEL_Shape me = this ;
			Int32 i, siz, partCount ;
			DRAROVEL_Shape shp = null;

			partCount = GetNumParts();

			// The list is created with true, and each per-part shape is added to it; parts with no
			// points are skipped, so the list can hold fewer items than GetNumParts.
			DRAROVEL_ShapeList Result = new DRAROVEL_ShapeList( true ) ;

			// This Lock/Unlock pair has no try/finally, so an exception from copyPart leaves
			// the shape locked.
			Lock(DRAROVEL_Lock.Projection);
			for (i = 0; i <= partCount - 1; i++) {
				siz = GetPartSize(i);
				if (siz > 0) {
					me.copyPart(i, false, ref shp);
					Result.Add(shp);
				}
			}
			Unlock();
			return Result;
		}

		/// <summary>
		///   Join this shape with other.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">other shape to join with or nil on error</param>
		public DRAROVEL_Shape Join(
			DRAROVEL_Shape _shape
		) {
			return Join(_shape, true) ;
		}

		/// <summary>
		///   Join this shape with other.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">other shape to join with or nil on error</param>
		/// <param name="_returnnewobj">true  returns a new object</param>
		public DRAROVEL_Shape Join(
			DRAROVEL_Shape _shape,
			Boolean _returnnewobj
		) {
			DRAROVEL_Shape me = this;

			Int32 i, j, siz, partCount;
			DRAROVEL_Point3D p, pc;
			bool fi;
			DRAROVEL_Shape res;

			p = new DRAROVEL_Point3D();

			// The result takes its type and layer from _shape but its dimension from this shape.
			// Joining into a point or any other type returns null. A null _shape throws here.
			switch (_shape.ShapeType) {
			   case DRAROVEL_ShapeType.Polygon :
					res = new DRAROVEL_ShapePolygon( null, null, false, 0, _shape.Layer, me.Dimension );
				break ;
			   case DRAROVEL_ShapeType.Arc :
					res = new DRAROVEL_ShapeArc( null, null, false, 0, _shape.Layer, me.Dimension );
				break ;
			   case DRAROVEL_ShapeType.MultiPoint :
					res = new DRAROVEL_ShapeMultiPoint( null, null, false, 0, _shape.Layer, me.Dimension );
				break ;
			   case DRAROVEL_ShapeType.Point :
					res = null;
					return res;
			   default :
					res = null;
					return res;
			}

			partCount = GetNumParts();
			res.Lock(DRAROVEL_Lock.Internal) ;

			Lock(DRAROVEL_Lock.Internal) ;
			try {
			// fi becomes true once this shape has added at least one part. That lets the first
			// part of _shape continue this shape's last part, so two arcs are stitched into one
			// part.
			fi = false;
			for (i = 0; i <= partCount - 1; i++) {
				siz = GetPartSize(i);
				for (j = 0; j <= siz - 1; j++) {
					if (j == 0) {
						fi = true;
						res.AddPart();
					}

					p = GetPoint3D(i, j);
					res.AddPoint3D(p);
				}
			}

			// Polygon rings are never merged; each part of _shape becomes its own ring.
			if (_shape.ShapeType == DRAROVEL_ShapeType.Polygon) {
				fi = false;
			}

			partCount = _shape.GetNumParts();
			for (i = 0; i <= partCount - 1; i++) {
				siz = _shape.GetPartSize(i);
				for (j = 0; j <= siz - 1; j++) {
					pc = _shape.GetPoint3D(i, j);
					// Stitching needs the first point of _shape to equal the last point of this
					// shape (p, 3D distance 0). Otherwise a new part is started.
					if (fi && __Global.GisPoint2Point3D(pc, p) > 0) {
						fi = false;
					}

					if (j == 0) {
						if (fi) {
							fi = false;
						}
						else {
							res.AddPart();
						}
					}

					res.AddPoint3D(pc);
				}
			}

			}
			finally{
			Unlock() ;
			res.Unlock() ;

			// In-place mode copies the joined geometry into this shape, frees the temporary
			// result, and returns this.
			if (!_returnnewobj) {
				if(res != null) {
					CopyGeometry(res);
					object obj = res;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
				}
				res = this;
			}
			}

			return res;
		}

		/// <summary>
		///   Reverse shape from start to end.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		public DRAROVEL_Shape Reverse() {
			return Reverse(true) ;
		}

		/// <summary>
		///   Reverse shape from start to end.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_returnnewobj">true  returns a new object</param>
		public DRAROVEL_Shape Reverse(
			Boolean _returnnewobj
		) {
			DRAROVEL_Shape me = this;
			Int32 i, j, siz, partCount;
			DRAROVEL_Point p;
			DRAROVEL_Shape res = null;

			if (me.ShapeType == DRAROVEL_ShapeType.Point) {
				return res;
			}

			partCount = GetNumParts();
			// The copy keeps the type and attributes but is emptied by Reset; the parts are then
			// refilled in reverse order, last part first and each part's points last to first.
			// Empty parts are dropped.
			res = CreateCopy();
			res.Reset();
			res.Lock(DRAROVEL_Lock.Internal);

			Lock(DRAROVEL_Lock.Internal) ;

			try {
			for (i = partCount-1; i >= 0; i--) {
				siz = GetPartSize(i);
				if (siz > 0) {
					res.AddPart();
					for (j = siz-1; j >= 0; j--) {
						p = GetPoint(i, j);
						res.AddPoint(p);
					} 
				}
			}

			}
			finally{
			Unlock() ;
			res.Unlock();

			if (!_returnnewobj) {
				if(res != null) {
					CopyGeometry(res);
					object obj = res;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
				}
				res = this;
			}
			}

			return res;
		}

		/// <summary>
		///   Simplify geometry according to defined tolerance.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_tolerance">
		///   if &gt; 0 distance between two points
		///   if &lt; 0 representative of horizontal precision
		/// </param>
		public DRAROVEL_Shape Simplify(Double _tolerance) {
			return Simplify(_tolerance, true) ;
		}

		/// <summary>
		///   Simplify existing geometry according to defined tolerance.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_tolerance">
		///   if &gt; 0 distance between two points
		///   if &lt; 0 representative of horizontal precision
		/// </param>
		/// <param name="_returnnewobj">true if method should create and return new object
		///                            false if method should modify existing object</param>
		public DRAROVEL_Shape Simplify(Double _tolerance, Boolean _returnnewobj ) {
			DRAROVEL_Shape me = this;

			SimplifyContext inst ;
			Int32 i;
			DRAROVEL_Shape shp = null;

			inst = new SimplifyContext() ;
			inst.shape = this ;
			inst._tolerance = _tolerance ;

			switch (me.ShapeType) {
				case DRAROVEL_ShapeType.Polygon :
					inst.res = new DRAROVEL_ShapePolygon( null, null, false, 0, me.Layer, me.Dimension );
					break ;
				case DRAROVEL_ShapeType.Arc :
					inst.res = new DRAROVEL_ShapeArc( null, null, false, 0, me.Layer, me.Dimension );
					break ;
				case DRAROVEL_ShapeType.Point :
				case DRAROVEL_ShapeType.MultiPoint :
					// Only polygons and arcs are simplified. Other types give null when a new
					// object is asked for, or return this unchanged.
					return _returnnewobj == true ? null : this;
				default :
					return _returnnewobj == true ? null : this;
			}

			// The squared tolerance is kept so the simplifyPart methods can compare squared
			// distances. Because it is squared, a negative tolerance gives the same tol2 as its
			// absolute value.
			inst.tol2 = inst._tolerance * inst._tolerance ;

			inst.res.Lock(DRAROVEL_Lock.Extent) ;
			try {
			for (i = 0; i <= GetNumParts() - 1; i++) {

				// A part is added to the result for every source part before simplifying, so part
				// indices in the result match the source.
				inst.res.AddPart() ;

				if (this.FShape3D)
	        simplifyPart3D( ref inst, i );
			    else
				simplifyPart( ref inst, i ) ;

			}
			}
			finally {
				shp = inst.res;
				shp.Unlock();
				// In-place mode copies the geometry back into this shape and frees the temporary
				// result, even after an exception in the loop, since this runs in finally.
				if (!_returnnewobj) {
					CopyGeometry(shp);
					if(shp != null) {
						object obj = shp;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
					}
					shp = this;
				}
			}
			return shp;
		}

		/// <summary>
		///   Smooth geometry to create round line instead of sharp ones.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_factor">number of additional vertecies. Large number gives better
		///                     results by generating a curve and also slows down smoothing process.</param>
		public DRAROVEL_Shape Smooth(
			Int32 _factor
		) {
			return Smooth(_factor, true) ;
		}

		/// <summary>
		///   Smooth geometry to create round line instead of sharp ones.
		/// </summary>
		/// <param name="_factor">number of additional vertecies. Large number gives better
		/// results by generating a curve and also slows down smoothing process.</param>
		/// <param name="_returnnewobj">true if method should create and return new object
		/// false if method should modify existing object</param>
		public DRAROVEL_Shape Smooth(
			Int32 _factor,
			Boolean _returnnewobj
		) {
			DRAROVEL_Shape me = this;

			ReprojectContext inst ;
			Int32 i ;
			DRAROVEL_Shape o ;

			o = null ;
			inst = new ReprojectContext() ;
			inst.shape = this ;
			inst.f = _factor ;
			// A negative factor is clamped to 0. f1 is the factor plus one, for example 3 gives 4.
			if (inst.f < 0) {
				inst.f = 0;
			}
			inst.f1 = inst.f +1 ;

			switch (me.ShapeType) {
				case DRAROVEL_ShapeType.Polygon :
					inst.res = new DRAROVEL_ShapePolygon( null, null, false, 0, me.Layer, me.Dimension );
					break ;
				case DRAROVEL_ShapeType.Arc :
					inst.res = new DRAROVEL_ShapeArc( null, null, false, 0, me.Layer, me.Dimension );
					break ;
				case DRAROVEL_ShapeType.Point :
				case DRAROVEL_ShapeType.MultiPoint :
					return _returnnewobj == true ? null : this;
				default :
					return _returnnewobj == true ? null : this;
			}

			inst.res.Lock(DRAROVEL_Lock.Projection) ;
			try {
			inst.crs = new Internal.SmoothCurve() ;
			try {

				switch(me.ShapeType) {
				   case DRAROVEL_ShapeType.Polygon :
							for (i = 0; i <= GetNumParts() - 1; i++) {
								inst.siz = GetPartSize(i);
								// Trailing duplicate points are cut off so the smoothing does not
								// see zero-length end segments. At least 2 points are always kept.
								while (inst.siz > 2) {
									if (!__Global.GisIsSamePoint3D(GetPoint3D(i, inst.siz-1), GetPoint3D(i, inst.siz-2))) {
										break ;
									}
									inst.siz = inst.siz - 1;
								}

								// A polygon ring with 3 or fewer points left after trimming is
								// copied unchanged, since it is too short to smooth as a closed
								// ring.
								if (inst.siz <= 3) {
									copyPart(ref inst, i);
								}
								else {
									smoothClosedPart(ref inst, i);
								}
							}
						break ;
				   case DRAROVEL_ShapeType.Arc :
							for (i = 0; i <= GetNumParts() - 1; i++) {
								inst.siz = GetPartSize(i);
								while (inst.siz > 2) {
									if (!__Global.GisIsSamePoint3D(GetPoint3D(i, inst.siz-1), GetPoint3D(i, inst.siz-2))) {
										break;
									}
									inst.siz = inst.siz - 1;
								}

								if (inst.siz <= 2) {
									copyPart(ref inst, i);
								}
								else {
									inst.p0 = GetPoint3D(i, 0);
									inst.p1 = GetPoint3D(i, inst.siz-1);
									// An arc whose first and last points match is smoothed as a
									// closed curve; any other arc is smoothed as an open one.
									if (__Global.GisIsSamePoint3D(inst.p0, inst.p1)) {
										smoothClosedPart(ref inst, i);
									}
									else {
										smoothOpenPart(ref inst, i);
									}
								}
							}
						break ;
				}

			}
			finally {
				object crs = inst.crs;
				LorlaRel.RTL.__Global.FreeObject(ref crs);
				inst.crs = null;
			}
			}
			finally {
				inst.res.Unlock();
				o = inst.res;
				if (!_returnnewobj) {
					CopyGeometry(o);
					if(o != null) {
						object obj = o;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
					}
					o = this;
				}
			}
			return o;
		}

		/// <summary>
		///   Compare this shape and the other according to DE-9IM topology rules.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to be compared</param>
		/// <param name="_isectionMatrix">interseciton matrix
		///          Allow characters: T,F,0,1,2,*
		///          T,F can be used to issue a "True :-/False" comparison
		///          The matrix can vary and it is used for detailed comparison as follows:
		///          A matrix 010*11*01 means an analysis as follows:
		///          I -> I  - issue 0 -dimension intersection
		///          I -> B  - issue 1 -dimension intersection
		///          I -> E  - no intersections
		///          B -> I  - issue 1 -dimension intersection
		///          B -> B  - no restrictions
		///          B -> E  - issue &gt;0 -dimension intersection
		///          E -> I  - no restrictions
		///          E -> B  - no restrictions
		///          E -> E  - no restrictions</param>


		public Boolean Relate(DRAROVEL_Shape _shape, String _isectionMatrix) {
			DRAROVEL_Topology topo = new DRAROVEL_Topology();

			try {
				return topo.Relate(this, _shape, _isectionMatrix);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
		  }
		}

		/// <summary>
		///   This shape equals the specified geometry, treating polygon holes as topologically equal.
		///   Examples: POINT(0 0).Equal(POINT(0 0)) == true
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Equality(DRAROVEL_Shape _shape) {
			if (_shape == null)
				return false;

			DRAROVEL_Topology topo = new DRAROVEL_Topology();

			try {
				return topo.Equality(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   This shape and the other are disjoint (opposite of intersect).
		///   Examples: LINESTRING(0 0, 1 1).Disjoint(LINESTRING(0 0, 1 1)) == false
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Disjoint(DRAROVEL_Shape _shape) {
			if (_shape == null)
				return true;

			DRAROVEL_Topology topo = new DRAROVEL_Topology();

			try {
				return topo.Disjoint(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   Checks if this shape is intersected by the other.
		///   Examples: LINESTRING(20 0, 0 20).Intersect(POLYGON((10 10, 30 10, 30 30, 10 30))) == false
		///             LINESTRING(15 25, 15 0).Intersect(POLYGON((10 10, 30 10, 30 30, 10 30))) == true
		///             LINESTRING(15 0, 15 10, 20 20, 15 30).Intersect(POLYGON((10 10, 30 10, 30 30, 10 30))) == true
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Intersect(DRAROVEL_Shape _shape) {

			if (_shape == null)
				return false;

			DRAROVEL_Topology topo = new DRAROVEL_Topology();

			try {
				return topo.Intersect(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   This shape togeter with the other only touch at boundary.
		///   Examples: POLYGON((10 10, 30 10, 30 30, 10 30)).Touch(POLYGON((20 20, 20 25, 25 25, 20 20))) == false
		/// POLYGON((10 10, 30 10, 30 30, 10 30)).Touch(LINESTRING((10 20, 20 30))) == true
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Touch(DRAROVEL_Shape _shape) {
			DRAROVEL_Shape me = this;
			DRAROVEL_Topology topo;

			if (_shape == null) {
				return false;
			}

			topo = new DRAROVEL_Topology();

			try {
				// The topology call gets the arguments ordered by ShapeType value, lower first, so
				// Touch gives the same result whichever shape it is called on.
				if (me.ShapeType <= _shape.ShapeType) {
					return topo.Touch(this, _shape);
				}
				else {
					return topo.Touch(_shape, this);
				}
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   Checks if this shape actually crosses the other.
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Cross(DRAROVEL_Shape _shape) {
			DRAROVEL_Topology topo;

			if (_shape == null) {
				return false;
			}

			topo = new DRAROVEL_Topology();

			try {
				return topo.Cross(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   This shape is contained in another.
		///   Examples: POLYGON((10 10, 14 10, 14 14, 10 10)).Within(POLYGON((10 10, 30 10, 30 30, 10 30))) == true
		/// POLYGON((10 10, 15 10, 15 15, 10 10)).Within(POLYGON((10 10, 30 10, 30 30, 10 30))) == false
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Within(DRAROVEL_Shape _shape) {
			DRAROVEL_Topology topo;

			if (_shape == null) {
				return false;
			}

			topo = new DRAROVEL_Topology();

			try {
				return topo.Within(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   This shape contains the other.
		///   Examples: POLYGON((10 10, 14 10, 14 14, 10 10)).Contains(POLYGON((10 10, 30 10, 30 30, 10 30))) == false
		///             POLYGON((10 10, 30 10, 30 30, 10 30)).Contains(POLYGON((10 10, 15 10, 15 15, 10 10))) == false
		///             POLYGON((10 10, 30 10, 30 30, 10 30)).Touch(POLYGON((10 10, 15 10, 15 15, 10 10))) == true
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>

		public Boolean Contains(DRAROVEL_Shape _shape) {
			DRAROVEL_Topology topo;

			if (_shape == null) {
				return false;
			}

			topo = new DRAROVEL_Topology();

			try {
				return topo.Contains(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		/// This shape and the other have some but not all points in common.
		///  Examples: LINESTRING(0 0, 30 30).Overlap(LINESTRING(0 30, 30 0)) == true
		///            POLYGON((10 10, 30 10, 30 30, 10 30)).Overlap(POLYGON((10 10, 30 10, 30 30, 10 30))) = false
		/// POLYGON((10 10, 30 10, 30 30, 10 30)).Overlap(LINESTRING(10 10, 30 10, 30 30, 10 30)) == false
		/// (LINESTRING(10 10, 30 10, 30 30, 10 30)).Overlap(POLYGON((10 10, 30 10, 30 30, 10 30))) == false
		/// 
		/// Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">shape to check</param>
		public Boolean Overlap(DRAROVEL_Shape _shape) {
			DRAROVEL_Topology topo;

			if (_shape == null) {
				return false;
			}

			topo = new DRAROVEL_Topology();

			try {
				return topo.Overlap(this, _shape);
			}
			finally {
				object obj = topo;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		///   Copy geometry from other shape. Remaining parameters will be reset.
		/// </summary>
		/// <param name="_shape">other shape</param>

		public virtual void CopyGeometry(
			DRAROVEL_Shape _shape
		){
			if (_shape == null) {
				return;
			}

			// Reset clears this shape before the copy. CopyGeometry(this) therefore reads a shape
			// that has just been emptied.
			this.Reset() ;

			Lock(DRAROVEL_Lock.Extent) ;
			try {
			for (int i = 0; i <= _shape.GetNumParts() - 1; i++) {
				this.AddPart() ;
				// Part types are copied with the geometry; AddPart has just made part i, so its
				// index matches the source.
				this.SetPartType( i, _shape.GetPartType(i) ) ;
				for (int j = 0; j <= _shape.GetPartSize(i) - 1; j++) {
					this.AddPoint3D(_shape.GetPoint3D(i, j)) ;
				}
			}

			}
			finally {
			Unlock() ;
			}
		}

		/// <summary>
		///   Append geometry from other shape to current one.
		/// </summary>
		/// <param name="_shape">other shape</param>

		public void AppendGeometry(
			DRAROVEL_Shape _shape
		){
			if (_shape == null) {
				return;
			}
			
			// The Extent lock is taken only when no lock is held yet, so AppendGeometry works
			// inside a caller's lock without unlocking it early.
			Boolean noneLock =  ( FLock == DRAROVEL_Lock.None ) ;
			if (noneLock) {
				Lock(DRAROVEL_Lock.Extent) ;
			}
			try {
			for (int i = 0; i <= _shape.GetNumParts() - 1; i++) {
				this.AddPart() ;
				// The new part is always the last one, so its index is based on the current part
				// count, not on i.
				this.SetPartType( this.GetNumParts() - 1, _shape.GetPartType(i) ) ;
				for (int j = 0; j <= _shape.GetPartSize(i) - 1; j++) {
					this.AddPoint3D(_shape.GetPoint3D(i, j)) ;
				}
			}

			}
			finally {
			if (noneLock) {
				Unlock() ;
			}
			}
		}

		/// <summary>
		///   Copy values from one shape to another. Fields with the same names will be copied,
		///   other fields will remain unchanged.
		/// </summary>
		/// <param name="_shape">other shape</param>
		public void CopyFields(
			DRAROVEL_Shape _shape
		) {
			DRAROVEL_Shape me = this;
			DRAROVEL_LayerVector lv;
			DRAROVEL_FieldInfo fi, fi2;
			Int32 i, j;
			Boolean ro;

			if (_shape == null) {
				return;
			}
			lv = _shape.Layer;
			if (lv == null) {
				return;
			}

			if (me.Layer == null) {
				return;
			}

			for (i = 0; i <= lv.Fields.Count - 1; i++) {
				fi = _shape.Layer.FieldInfo(i);
				// Fields marked FileFormat are skipped on both layers. Fields are matched by
				// NewName.
				if (fi.FileFormat) {
					continue;
				}

				j = me.Layer.FindField(fi.NewName);
				if (j < 0) {
					continue;
				}

				fi2 = me.Layer.FieldInfo(j);
				if (fi2.FileFormat) {
					continue;
				}

				// ReadOnly is turned off only for this write and put back in finally, even if
				// SetField throws.
				ro = fi2.ReadOnly;
				fi2.ReadOnly = false;
				try {
					me.SetField(fi2.NewName, _shape.GetFieldEx(fi.NewName));
				}
				finally {
					fi2.ReadOnly = ro;
				}
			}
		}

		/// <summary>
		///   Combine current and provided shape using specyfic operation [union, intersection, symetric ifference etc.]
		/// 
		///   Function requires a shape/layer-enabled undergrond for proper functionality.
		/// </summary>
		/// <param name="_shape">other shape to combine with</param>
		/// <param name="_operation">combine operation</param>
		public DRAROVEL_Shape Combine(
			DRAROVEL_Shape _shape,
			DRAROVEL_TopologyCombineType _operation
		) {
			return Combine( _shape, _operation, true )  ;
		}
	}
}
