/*
 * Combines point and multipoint shapes with polygons, arcs, points and other multipoints, and
 * tests polygon-polygon and arc-polygon pairs against a DE-9IM pattern string. Every nearness test
 * uses the inclusive distance FTolerance. The polygon and arc methods first build TopologyShape
 * helpers in the instance fields FGraphA and FGraphB, then read them to classify points or pattern
 * cells, then release them. Because the helpers live in those fields, a second call on the same
 * instance overwrites the first call's helpers. Combine results are filled while locked with
 * DRAROVEL_Lock.Extent; a non-empty result is unlocked, and an empty one is released and replaced
 * by whatever FreeObject leaves in the reference.
 */
using System.Runtime.CompilerServices;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX {
	public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Keeps or drops each point of A by its relation to polygon B. Intersection keeps points
		/// inside the polygon or within FTolerance of its boundary. Difference keeps only points
		/// that are outside and not within that distance of the boundary.
		/// </summary>
		internal DRAROVEL_Shape CombinePointPolygon ( DRAROVEL_Shape _shpA , DRAROVEL_ShapePolygon _shpB , DRAROVEL_TopologyCombineType _operator ) {
			DRAROVEL_Topology.PointPolygonCombineState state = default( DRAROVEL_Topology.PointPolygonCombineState );
			DRAROVEL_Shape result = null;
			// Union and SymmetricalDifference are not handled here and return null.
			if(_operator != DRAROVEL_TopologyCombineType.Intersection && _operator != DRAROVEL_TopologyCombineType.Difference) return result;
			// The result has the same point or multipoint kind as A and takes A's layer and
			// dimension, so 3D coordinates can be carried into it.
			if(_shpA.ShapeType == DRAROVEL_ShapeType.MultiPoint) state.res = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer , _shpA.Dimension );
			else state.res = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer , _shpA.Dimension );
			// The extent stays locked while vertices are added and is unlocked only at the end,
			// for a non-empty result.
			state.res.Lock( DRAROVEL_Lock.Extent );
			// The polygon helper is kept in the shared field FGraphA, which IsInside and
			// SnapToSegment below read. The arc version passes true as the first argument instead
			// of false.
			FGraphA = new global::Internal.TopologyShape( false , _shpB , this );
			// A single vertex object is reused for every source point. AddPointPolygonVertex reads
			// it, and the output shape, from the state passed by reference.
			state.vertex = new global::Internal.TopologyVertex();
			// With no parts, lastPart is -1 and the loop does not run, so the empty result is
			// released below.
			int lastPart = _shpA.GetNumParts() - 1;
			for(int part = 0; part <= lastPart; part++) {
				int partSize = _shpA.GetPartSize( part );
				// add_part is set again for each source part, so AddPointPolygonVertex can start a new output part
				// for it.
				state.add_part = true;
				int lastPoint = partSize - 1;
				for(int point = 0; point <= lastPoint; point++) {
					state.vertex.sourcePoint3D = _shpA.GetPoint3D( part , point );
					// Position starts as a copy of the source point. SnapToSegment receives the
					// whole vertex.
					state.vertex.position3D = state.vertex.sourcePoint3D;
					state.vertex.sourcePoint = __Global.GisPoint2DFrom3D( state.vertex.sourcePoint3D );
					state.vertex.position = state.vertex.sourcePoint;
					// IsInside is tried first. A hit counts as inside for Intersection and drops the
					// vertex for Difference without calling SnapToSegment. A miss falls back to SnapToSegment within
					// tolerance FTolerance.
					bool hit = ( FGraphA as global::Internal.TopologyShape ).IsInside( state.vertex.sourcePoint );
					if(hit) {
						if(_operator == DRAROVEL_TopologyCombineType.Intersection) AddPointPolygonVertex( ref state );
					}
					else if(_operator == DRAROVEL_TopologyCombineType.Intersection) {
						// For Intersection, a point outside the polygon is still kept when it lies
						// within FTolerance of a polygon segment.
						if(( FGraphA as global::Internal.TopologyShape ).SnapToSegment( state.vertex , FTolerance )) AddPointPolygonVertex( ref state );
					}
					else if(!( FGraphA as global::Internal.TopologyShape ).SnapToSegment( state.vertex , FTolerance )) AddPointPolygonVertex( ref state );
				}
			}
			// FreeObject takes a ref object, so each reference goes through an object local and
			// the value FreeObject leaves is written back to the typed field.
			object obj = state.vertex;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			state.vertex = (global::Internal.TopologyVertex) obj;
			obj = FGraphA;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			FGraphA = obj;
			result = state.res;
			// An empty result is released rather than returned as an empty shape.
			if(result.IsEmpty) {
				obj = result;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				result = (DRAROVEL_Shape) obj;
			}
			else {
				result.Unlock();
			}
			return result;
		}
		/// <summary>
		/// Works like CombinePointPolygon but makes no inside test, since an arc has no interior.
		/// For Intersection a point is kept only when it lies within FTolerance of the arc; for
		/// Difference only when it does not.
		/// </summary>
		internal DRAROVEL_Shape CombinePointArc ( DRAROVEL_ShapePoint _shpA , DRAROVEL_ShapeArc _shpB , DRAROVEL_TopologyCombineType _operator ) {
			DRAROVEL_Topology.PointArcCombineState state = default( DRAROVEL_Topology.PointArcCombineState );
			DRAROVEL_Shape result = null;
			// Any operator other than Intersection or Difference returns null.
			if(_operator != DRAROVEL_TopologyCombineType.Intersection && _operator != DRAROVEL_TopologyCombineType.Difference) return result;
			if(_shpA.ShapeType == DRAROVEL_ShapeType.MultiPoint) state.res = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer , _shpA.Dimension );
			else state.res = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer , _shpA.Dimension );
			state.res.Lock( DRAROVEL_Lock.Extent );
			// The arc helper is built with true as its first argument and stored in the same
			// FGraphA field the polygon variant uses.
			FGraphA = new global::Internal.TopologyShape( true , _shpB , this );
			state.vertex = new global::Internal.TopologyVertex();
			int lastPart = _shpA.GetNumParts() - 1;
			for(int part = 0; part <= lastPart; part++) {
				int partSize = _shpA.GetPartSize( part );
				// Each part of A starts a new output part through add_part in AddPointArcVertex.
				state.add_part = true;
				int lastPoint = partSize - 1;
				for(int point = 0; point <= lastPoint; point++) {
					state.vertex.sourcePoint3D = _shpA.GetPoint3D( part , point );
					state.vertex.position3D = state.vertex.sourcePoint3D;
					// The 2D point is read directly from the shape, not derived from the 3D one as
					// in CombinePointPolygon.
					state.vertex.sourcePoint = _shpA.GetPoint( part , point );
					state.vertex.position = state.vertex.sourcePoint;
					if(_operator == DRAROVEL_TopologyCombineType.Intersection) {
						if(( FGraphA as global::Internal.TopologyShape ).SnapToSegment( state.vertex , FTolerance )) AddPointArcVertex( ref state );
					}
					else if(!( FGraphA as global::Internal.TopologyShape ).SnapToSegment( state.vertex , FTolerance )) AddPointArcVertex( ref state );
				}
			}
			// Both the reused vertex and the arc helper are released before the result is checked.
			object obj = state.vertex;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			state.vertex = (global::Internal.TopologyVertex) obj;
			obj = FGraphA;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			FGraphA = obj;
			result = state.res;
			if(result.IsEmpty) {
				obj = result;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				result = (DRAROVEL_Shape) obj;
			}
			else {
				result.Unlock();
			}
			return result;
		}
		/// <summary>
		/// Compares every point of one multipoint with every point of the other. Union and
		/// SymmetricalDifference make a second pass with the roles swapped. Example with FTolerance
		/// 0.2, A = {(0,0),(5,0)} and B = {(0,0.1)}: Union gives (0,0),(5,0); Intersection gives
		/// (0,0.1); Difference gives (5,0); SymmetricalDifference gives (5,0).
		/// </summary>
		internal DRAROVEL_Shape CombineMultiPoints ( DRAROVEL_ShapeMultiPoint _shpA , DRAROVEL_ShapeMultiPoint _shpB , DRAROVEL_TopologyCombineType _operator ) {
			DRAROVEL_Topology.MultiPointCombineState state = default( DRAROVEL_Topology.MultiPointCombineState );
			DRAROVEL_Point nearest = default( DRAROVEL_Point );
			// Unlike the point-polygon result, no dimension is passed here.
			state.res = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer );
			state.res.Lock( DRAROVEL_Lock.Extent );
			int passes;
			// Intersection, Difference and any other operator use one pass over A only.
			if(_operator == DRAROVEL_TopologyCombineType.SymmetricalDifference || _operator == DRAROVEL_TopologyCombineType.Union) passes = 2;
			else passes = 1;
			DRAROVEL_Shape source = _shpA;
			DRAROVEL_Shape other = _shpB;
			for(int pass = 1; pass <= passes; pass++) {
				int lastPart = source.GetNumParts() - 1;
				for(int part = 0; part <= lastPart; part++) {
					// Each source part sets add_part again, so AddMultiPointVertex can open a new
					// output part for it.
					state.add_part = true;
					int lastPoint = source.GetPartSize( part ) - 1;
					for(int point = 0; point <= lastPoint; point++) {
						state.ptg = source.GetPoint( part , point );
						// A value of -1 means no point of the other shape lies within FTolerance.
						// Otherwise it holds the nearest distance found so far.
						double minDistance = -1;
						int lastOtherPart = other.GetNumParts() - 1;
						for(int otherPart = 0; otherPart <= lastOtherPart; otherPart++) {
							bool exact = false;
							int lastOtherPoint = other.GetPartSize( otherPart ) - 1;
							for(int otherPoint = 0; otherPoint <= lastOtherPoint; otherPoint++) {
								DRAROVEL_Point candidate = other.GetPoint( otherPart , otherPoint );
								double distance = __Global.GisPoint2Point( state.ptg , candidate );
								// The strict less-than keeps the earliest candidate when two
								// points are equally near.
								if(distance <= FTolerance && ( minDistance < 0 || distance < minDistance )) {
									minDistance = distance;
									nearest = candidate;
									// A zero distance cannot be beaten, so the search stops in
									// both the point loop and the part loop.
									if(distance == 0) {
										exact = true;
										break;
									}
								}
							}
							if(exact) break;
						}
						switch(_operator) {
							case DRAROVEL_TopologyCombineType.Union:
								// In pass 1 every point of A is added. In pass 2 only points of B
								// with no point of A within tolerance are added, so near pairs
								// appear once, taking A's coordinates.
								if(minDistance < 0 || pass == 1) AddMultiPointVertex( ref state );
								break;
							case DRAROVEL_TopologyCombineType.Intersection:
								if(minDistance >= 0) {
									// The output takes the matched point of B, not the point of A.
									// For example, A's (0,0) matched to B's (0,0.1) is written as
									// (0,0.1).
									state.ptg = nearest;
									AddMultiPointVertex( ref state );
								}
								break;
							case DRAROVEL_TopologyCombineType.Difference:
								if(minDistance < 0) AddMultiPointVertex( ref state );
								break;
							case DRAROVEL_TopologyCombineType.SymmetricalDifference:
								// Uses the same test as Difference, but over both passes, so
								// unmatched points of either shape are kept.
								if(minDistance < 0) AddMultiPointVertex( ref state );
								break;
						}
					}
				}
				source = _shpB;
				other = _shpA;
			}
			// An empty result is released. A non-empty one stays a multipoint even when it holds a
			// single point.
			DRAROVEL_Shape result = state.res;
			if(result.IsEmpty) {
				object obj = result;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				result = (DRAROVEL_Shape) obj;
			}
			else {
				result.Unlock();
			}
			return result;
		}
		/// <summary>
		/// Combines the single point of A with each point of multipoint B. Any operator other than
		/// Union, Intersection or Difference takes the default branch. A result with exactly one
		/// point is returned as a point shape instead of a multipoint.
		/// </summary>
		internal DRAROVEL_Shape CombinePointMultiPoint ( DRAROVEL_ShapePoint _shpA , DRAROVEL_ShapeMultiPoint _shpB , DRAROVEL_TopologyCombineType _operator ) {
			DRAROVEL_Point candidate;
			double distance;
			bool addBase;
			bool found;
			DRAROVEL_Shape result = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer );
			result.Lock( DRAROVEL_Lock.Extent );
			// Only the first point of the first part of A is used as the base point.
			DRAROVEL_Point basePoint = _shpA.GetPoint( 0 , 0 );
			switch(_operator) {
				case DRAROVEL_TopologyCombineType.Union:
					addBase = true;
					// All points go into one output part, whatever the part layout of B.
					result.AddPart();
					for(int part = 0; part <= _shpB.GetNumParts() - 1; part++) {
						int lastPoint = _shpB.GetPartSize( part ) - 1;
						for(int point = 0; point <= lastPoint; point++) {
							candidate = _shpB.GetPoint( part , point );
							result.AddPoint( candidate );
							distance = __Global.GisPoint2Point( basePoint , candidate );
							// The base point is left out of the union when any point of B lies
							// within FTolerance; the points of B are always kept.
							if(distance <= FTolerance) addBase = false;
						}
					}
					if(addBase) result.AddPoint( basePoint );
					break;
				case DRAROVEL_TopologyCombineType.Intersection:
					// At most one point is added: the first point of B, in scan order, within
					// FTolerance. It is not necessarily the nearest.
					found = false;
					result.AddPart();
					for(int part = 0; part <= _shpB.GetNumParts() - 1; part++) {
						int lastPoint = _shpB.GetPartSize( part ) - 1;
						for(int point = 0; point <= lastPoint; point++) {
							candidate = _shpB.GetPoint( part , point );
							distance = __Global.GisPoint2Point( basePoint , candidate );
							if(distance <= FTolerance) {
								result.AddPoint( candidate );
								found = true;
								break;
							}
						}
						if(found) break;
					}
					break;
				case DRAROVEL_TopologyCombineType.Difference:
					// The part is opened only when the base survives, so a base near B gives an
					// empty result, which is released.
					found = false;
					for(int part = 0; part <= _shpB.GetNumParts() - 1; part++) {
						int lastPoint = _shpB.GetPartSize( part ) - 1;
						for(int point = 0; point <= lastPoint; point++) {
							candidate = _shpB.GetPoint( part , point );
							distance = __Global.GisPoint2Point( basePoint , candidate );
							if(distance <= FTolerance) {
								found = true;
								break;
							}
						}
						if(found) break;
					}
					if(!found) {
						result.AddPart();
						result.AddPoint( basePoint );
					}
					break;
				// Keeps points of B farther than FTolerance from the base, and keeps the base only
				// when no point of B is within FTolerance. With FTolerance 1, base (0,0) and B =
				// {(0,0.5),(3,0)}, the result is the single point (3,0).
				default:
					addBase = true;
					result.AddPart();
					for(int part = 0; part <= _shpB.GetNumParts() - 1; part++) {
						int lastPoint = _shpB.GetPartSize( part ) - 1;
						for(int point = 0; point <= lastPoint; point++) {
							candidate = _shpB.GetPoint( part , point );
							distance = __Global.GisPoint2Point( basePoint , candidate );
							if(distance > FTolerance) result.AddPoint( candidate );
							else addBase = false;
						}
					}
					if(addBase) result.AddPoint( basePoint );
					break;
			}
			object obj;
			if(result.IsEmpty) {
				obj = result;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				result = (DRAROVEL_Shape) obj;
			}
			else {
				// A one-point multipoint is converted to a point shape. For example, a Difference
				// that keeps only the base comes back as a point.
				if(result.ShapeType == DRAROVEL_ShapeType.MultiPoint && result.GetNumPoints() == 1) {
					basePoint = result.GetPoint( 0 , 0 );
					obj = result;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					result = (DRAROVEL_Shape) obj;
					// The replacement point is built on A's layer, locked, filled with the saved
					// coordinate, and unlocked below.
					result = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer );
					result.Lock( DRAROVEL_Lock.Extent );
					result.AddPart();
					result.AddPoint( basePoint );
				}
				result.Unlock();
			}
			return result;
		}
		/// <summary>
		/// Removes from multipoint A every point within FTolerance of B's first point and keeps A's
		/// remaining part structure. If nothing is left, the result is released; if one point is
		/// left, it is returned as a point shape.
		/// </summary>
		internal DRAROVEL_Shape SubtractPoint ( DRAROVEL_ShapeMultiPoint _shpA , DRAROVEL_ShapePoint _shpB ) {
			DRAROVEL_Shape result = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer );
			result.Lock( DRAROVEL_Lock.Extent );
			// Only the first point of the first part of B is used.
			DRAROVEL_Point removed = _shpB.GetPoint( 0 , 0 );
			int lastPart = _shpA.GetNumParts() - 1;
			for(int part = 0; part <= lastPart; part++) {
				bool newPart = true;
				int lastPoint = _shpA.GetPartSize( part ) - 1;
				for(int point = 0; point <= lastPoint; point++) {
					DRAROVEL_Point candidate = _shpA.GetPoint( part , point );
					// Points of A within FTolerance of the removed point are skipped. A part is opened
					// only when its first surviving point is found, so parts that end up empty are
					// not created.
					if(__Global.GisPoint2Point( removed , candidate ) <= FTolerance) continue;
					if(newPart) {
						result.AddPart();
						newPart = false;
					}
					result.AddPoint( candidate );
				}
			}
			object obj;
			if(result.IsEmpty) {
				obj = result;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				result = (DRAROVEL_Shape) obj;
			}
			else {
				// As in CombinePointMultiPoint, a single surviving point is moved into a new point
				// shape on A's layer.
				if(result.ShapeType == DRAROVEL_ShapeType.MultiPoint && result.GetNumPoints() == 1) {
					removed = result.GetPoint( 0 , 0 );
					obj = result;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					result = (DRAROVEL_Shape) obj;
					result = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer );
					result.Lock( DRAROVEL_Lock.Extent );
					result.AddPart();
					result.AddPoint( removed );
				}
				result.Unlock();
			}
			return result;
		}
		/// <summary>
		/// Combines two single points. Empty outcomes return null directly. These results are not
		/// locked with DRAROVEL_Lock.Extent. Example: with FTolerance 0.5, (0,0) and (0.3,0.4) are
		/// 0.5 apart and count as close.
		/// </summary>
		internal DRAROVEL_Shape CombinePoints ( DRAROVEL_ShapePoint _shpA , DRAROVEL_ShapePoint _shpB , DRAROVEL_TopologyCombineType _operator ) {
			DRAROVEL_Point pointA = _shpA.GetPoint( 0 , 0 );
			DRAROVEL_Point pointB = _shpB.GetPoint( 0 , 0 );
			bool close;
			// The tolerance is inclusive; a distance equal to FTolerance counts as close.
			if(__Global.GisPoint2Point( pointA , pointB ) <= FTolerance) close = true;
			else close = false;
			DRAROVEL_Shape result = null;
			switch(_operator) {
				case DRAROVEL_TopologyCombineType.Union:
					// Close points merge into one point that takes A's coordinate.
					if(close) {
						result = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer );
						result.AddPart();
						result.AddPoint( pointA );
					}
					else {
						result = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer );
						result.AddPart();
						result.AddPoint( pointA );
						result.AddPoint( pointB );
					}
					break;
				case DRAROVEL_TopologyCombineType.Intersection:
					// Intersection of points that are not close is empty, so null is returned.
					if(!close) return result;
					result = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer );
					result.AddPart();
					result.AddPoint( pointA );
					break;
				case DRAROVEL_TopologyCombineType.Difference:
					// Difference removes A entirely when B is close.
					if(close) return result;
					result = new DRAROVEL_ShapePoint( null , null , false , 0L , _shpA.Layer );
					result.AddPart();
					result.AddPoint( pointA );
					break;
				// Any other operator returns null for close points and both points, as a
				// multipoint, otherwise.
				default:
					if(close) return result;
					result = new DRAROVEL_ShapeMultiPoint( null , null , false , 0L , _shpA.Layer );
					result.AddPart();
					result.AddPoint( pointA );
					result.AddPoint( pointB );
					break;
			}
			return result;
		}
		/// <summary>
		/// Tests two polygons against a DE-9IM pattern. The helpers built by BuildRelateContexts
		/// answer each cell through HasInside, HasOutside, HasShared, the shared-same and
		/// shared-opposite flags, and FNewRingCount. The result is true only when every checked
		/// cell agrees.
		/// </summary>
		internal bool RelatePolygonPolygon ( DRAROVEL_ShapePolygon _shpA , DRAROVEL_ShapePolygon _shpB , string _de9im ) {
			DRAROVEL_Topology.PolygonPolygonRelationState state = default( DRAROVEL_Topology.PolygonPolygonRelationState );
			state._shpA = _shpA;
			state.topology = this;
			state._shpB = _shpB;
			state.de9im = _de9im;
			// The cell checks run only when BuildRelateContexts succeeds; if it fails, the pattern is rejected
			// outright.
			bool result = BuildRelateContexts( ref state );
			if(result) {
				// The helpers read here are the ones BuildRelateContexts left in FGraphA and
				// FGraphB.
				global::Internal.TopologyShape chopA = FGraphA as global::Internal.TopologyShape;
				global::Internal.TopologyShape chopB = FGraphB as global::Internal.TopologyShape;
				// The loop stops at the first cell that fails. Characters other than F, T, 0, 1
				// and 2, such as '*', leave the result unchanged, so they match anything.
				int last = LorlaRel.RTL.__Global.StringLast( state.de9im );
				for(int idx = 0; idx <= last && result; idx++) {
					char code = state.de9im[idx];
					// Cells are numbered 1 to 9 in pattern order. Characters past the ninth fall
					// outside every case and have no effect.
					int cell = idx + 1;
					if(code == 'F' || code == 'f') {
						switch(cell) {
							case 1:
								if(chopA.HasInside() || chopB.HasInside() || chopB.hasSharedSame) result = false;
								break;
							case 2:
								if(chopB.HasInside()) result = false;
								break;
							case 4:
								if(chopA.HasInside()) result = false;
								break;
							case 3:
								if(chopA.HasOutside() || chopB.HasInside() || chopA.hasSharedOpposite) result = false;
								break;
							case 6:
								if(chopA.HasOutside()) result = false;
								break;
							case 5:
								// For a false interior-interior cell, a positive FNewRingCount or a true
								// HasShared on the first polygon rejects the pattern.
								if(FNewRingCount > 0 || chopA.HasShared()) result = false;
								break;
							case 7:
								if(chopB.HasOutside() || chopA.HasInside() || chopB.hasSharedOpposite) result = false;
								break;
							case 8:
								if(chopB.HasOutside()) result = false;
								break;
							case 9:
								// An 'F' in cell 9 always rejects the pattern.
								result = false;
								break;
						}
					}
					else if(code == 'T' || code == 't' || code == '2') {
						switch(cell) {
							case 1:
								result = chopA.HasInside() || chopB.HasInside() || chopB.hasSharedSame;
								break;
							case 2:
								// Because state.de9im was set from _de9im, both names index the
								// same string.
								result = chopB.HasInside() && _de9im[idx] != '2';
								break;
							case 4:
								result = chopA.HasInside() && _de9im[idx] != '2';
								break;
							case 3:
								result = chopA.HasOutside() || chopB.HasInside() || chopA.hasSharedOpposite;
								break;
							case 6:
								result = chopA.HasOutside() && _de9im[idx] != '2';
								break;
							case 5:
								result = _de9im[idx] != '2' && ( FNewRingCount > 0 || chopA.HasShared() );
								break;
							case 7:
								result = chopB.HasOutside() || chopA.HasInside() || chopB.hasSharedOpposite;
								break;
							case 8:
								result = _de9im[idx] != '2' && chopB.HasOutside();
								break;
						}
					}
					else if(code == '0' || code == '1') {
						switch(cell) {
							case 1:
							case 2:
							case 3:
							case 4:
							case 6:
							case 7:
							case 8:
							case 9:
								result = false;
								break;
							case 5:
								// Cell 5 with '0' or '1' needs FNewRingCount above zero; then '0' rejects
								// when HasShared is true and '1' rejects when it is false. With FNewRingCount at
								// zero, either digit fails.
								if(FNewRingCount > 0) {
									if(_de9im[idx] == '0' && chopA.HasShared()) result = false;
									else if(_de9im[idx] == '1' && !chopA.HasShared()) result = false;
								}
								else result = false;
								break;
						}
					}
				}
			}
			object obj;
			// Helpers for which IsCached returns true are kept. All others are freed here, on success
			// and failure alike.
			if(FGraphA != null && !( FGraphA as global::Internal.TopologyShape ).IsCached()) {
				obj = FGraphA;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				FGraphA = obj;
			}
			if(FGraphB != null && !( FGraphB as global::Internal.TopologyShape ).IsCached()) {
				obj = FGraphB;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				FGraphB = obj;
			}
			return result;
		}
		/// <summary>
		/// Tests an arc against a polygon with a DE-9IM pattern. The setup call receives the state
		/// by reference, and the pattern loop then reads state.bcrossingsNo along with the two
		/// helpers. Unlike the polygon case, cells are addressed by zero-based index.
		/// </summary>
		internal bool RelateArcPolygon ( DRAROVEL_ShapeArc _shpA , DRAROVEL_ShapePolygon _shpB , string _de9im ) {
			DRAROVEL_Topology.ArcPolygonRelationState state = default( DRAROVEL_Topology.ArcPolygonRelationState );
			state.topology = this;
			state._shpA = _shpA;
			state._shpB = _shpB;
			state.de9im = _de9im;
			// If setup fails, no cell is checked and false is returned after the helpers are
			// released.
			bool result = CATGIS_RENNORIX11_CrossingOverlay_2_Execute( ref state );
			if(result) {
				global::Internal.TopologyShape chopA = FGraphA as global::Internal.TopologyShape;
				global::Internal.TopologyShape chopB = FGraphB as global::Internal.TopologyShape;
				int last = LorlaRel.RTL.__Global.StringLast( state.de9im );
				for(int idx = 0; idx <= last && result; idx++) {
					char code = state.de9im[idx];
					// A '2' fails in every cell except the exterior-interior and exterior-exterior
					// cells (zero-based indices 6 and 8), which are always two-dimensional.
					if(code == '2') {
						// A '2' never reaches the branches below, so the digit checks handle only
						// '0' and '1'.
						if(idx != 6 && idx != 8) result = false;
					}
					else if(code == 'F' || code == 'f') {
						// Here idx is zero-based (0 to 8), unlike the 1-based cells in RelatePolygonPolygon.
						switch(idx) {
							case 0:
								if(chopA.HasInside()) result = false;
								break;
							case 1:
								// The arc touches the polygon boundary when HasShared is true or when
								// FNewRingCount exceeds bcrossingsNo. For example, with FNewRingCount 3 and
								// bcrossingsNo 2, at least one contact is not counted among the
								// crossings.
								if(chopA.HasShared() || FNewRingCount > state.bcrossingsNo) result = false;
								break;
							case 2:
								if(chopA.HasOutside()) result = false;
								break;
							// Edges for which LpPT returns true are skipped. For every other edge,
							// only the first and last track vertices are read, and only if isShared is
							// false, comparing nextSegmentClass at the start and prevSegmentClass at the end against the
							// inside or outside state.
							case 3: {
								int lastEdge = chopA.GetPartCount() - 1;
								for(int edge = 0; edge <= lastEdge; edge++) {
									if(Get_Lookup_Table1_Value( ref state , edge )) continue;
									global::Internal.TopologyPart track = chopA.partList[edge];
									global::Internal.TopologyVertex vertex = track.vertices[0];
									if(!vertex.isShared && vertex.nextSegmentClass == global::Internal.TopologySegmentClass.Inside) {
										result = false;
										break;
									}
									vertex = track.vertices[track.vertices.Count - 1];
									if(!vertex.isShared && vertex.prevSegmentClass == global::Internal.TopologySegmentClass.Inside) {
										result = false;
										break;
									}
								}
								break;
							}
							case 4:
								// An 'F' at index 4 fails whenever setup counted any crossing in
								// state.bcrossingsNo.
								if(state.bcrossingsNo > 0) result = false;
								break;
							// Same edge scan as index 3, but it looks for ends whose segment class
							// is Outside instead of Inside.
							case 5: {
								int lastEdge = chopA.GetPartCount() - 1;
								for(int edge = 0; edge <= lastEdge; edge++) {
									if(Get_Lookup_Table1_Value( ref state , edge )) continue;
									global::Internal.TopologyPart track = chopA.partList[edge];
									global::Internal.TopologyVertex vertex = track.vertices[0];
									if(!vertex.isShared && vertex.nextSegmentClass == global::Internal.TopologySegmentClass.Outside) {
										result = false;
										break;
									}
									vertex = track.vertices[track.vertices.Count - 1];
									if(!vertex.isShared && vertex.prevSegmentClass == global::Internal.TopologySegmentClass.Outside) {
										result = false;
										break;
									}
								}
								break;
							}
							// An 'F' at index 6 always fails.
							case 6:
								result = false;
								break;
							case 7:
								// GetSharedCount below GetSegmentCount on the second helper marks this cell as
								// non-empty.
								if(chopB.GetSharedCount() < chopB.GetSegmentCount()) result = false;
								break;
							// An 'F' at index 8 always fails.
							case 8:
								result = false;
								break;
						}
					}
					else if(code == 'T' || code == 't' || code == '1') {
						switch(idx) {
							case 0:
								result = chopA.HasInside();
								break;
							case 1:
								result = chopA.HasShared() || FNewRingCount > state.bcrossingsNo;
								break;
							case 2:
								result = chopA.HasOutside();
								break;
							case 3: {
								// The edge scans start from false and turn true at the first
								// qualifying edge end, the reverse of the 'F' scans above.
								result = false;
								int lastEdge = chopA.GetPartCount() - 1;
								for(int edge = 0; edge <= lastEdge; edge++) {
									if(Get_Lookup_Table1_Value( ref state , edge )) continue;
									global::Internal.TopologyPart track = chopA.partList[edge];
									global::Internal.TopologyVertex vertex = track.vertices[0];
									if(!vertex.isShared && vertex.nextSegmentClass == global::Internal.TopologySegmentClass.Inside) {
										result = true;
										break;
									}
									vertex = track.vertices[track.vertices.Count - 1];
									if(!vertex.isShared && vertex.prevSegmentClass == global::Internal.TopologySegmentClass.Inside) {
										result = true;
										break;
									}
								}
								break;
							}
							case 4:
								// Index 4 holds when setup counted at least one crossing. For
								// example, a bcrossingsNo of 2 gives true.
								result = state.bcrossingsNo > 0;
								break;
							case 5: {
								result = false;
								int lastEdge = chopA.GetPartCount() - 1;
								for(int edge = 0; edge <= lastEdge; edge++) {
									if(Get_Lookup_Table1_Value( ref state , edge )) continue;
									global::Internal.TopologyPart track = chopA.partList[edge];
									global::Internal.TopologyVertex vertex = track.vertices[0];
									if(!vertex.isShared && vertex.nextSegmentClass == global::Internal.TopologySegmentClass.Outside) {
										result = true;
										break;
									}
									vertex = track.vertices[track.vertices.Count - 1];
									if(!vertex.isShared && vertex.prevSegmentClass == global::Internal.TopologySegmentClass.Outside) {
										result = true;
										break;
									}
								}
								break;
							}
							case 7:
								// True when chopB has fewer shared segments than segments in all.
								result = chopB.GetSharedCount() < chopB.GetSegmentCount();
								break;
						}
					}
					else if(code == '0') {
						switch(idx) {
							case 0:
							case 1:
							case 2:
							case 3:
							case 5:
							case 6:
							case 7:
							case 8:
								result = false;
								break;
							case 4:
								result = state.bcrossingsNo > 0;
								break;
						}
					}
				}
			}
			object obj;
			// Released in the same way as in RelatePolygonPolygon, on both the success path and
			// the failure path.
			if(FGraphA != null && !( FGraphA as global::Internal.TopologyShape ).IsCached()) {
				obj = FGraphA;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				FGraphA = obj;
			}
			if(FGraphB != null && !( FGraphB as global::Internal.TopologyShape ).IsCached()) {
				obj = FGraphB;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				FGraphB = obj;
			}
			return result;
		}
	}
}
