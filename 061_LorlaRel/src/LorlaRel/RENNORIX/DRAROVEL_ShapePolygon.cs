/*
 * Implements the polygon shape: clipping to a rectangle, planar and coordinate-system-aware
 * measures, finding a point on the shape, containment tests, splitting into bordered pieces, and
 * point insertion that closes parts automatically on unlocked shapes. Clipping runs part by part.
 * getIntersectInternal feeds each edge to clipSegment, which appends output vertices to a
 * ClipState buffer passed by reference. addClippedPart then turns that buffer into a part of a
 * locked result polygon, and the 3D pair does the same while carrying Z and M. PointOnShape builds
 * on that clipping, and many methods briefly switch FLock to Projection and restore it in a
 * finally block.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using System.Linq;
	using LorlaRel.RTL;
	/// <summary>
	/// Polygon shape.
	/// </summary>
	public class DRAROVEL_ShapePolygon : DRAROVEL_Shape {
		/// <summary>
		/// True while the last part is open: it holds fewer than two points, or its last point is
		/// not the copy of its first (a part built under a lock, closed only on Unlock).
		/// </summary>
		private bool in_edit {
			// No parts, or a last part with zero or one point, counts as open without reading any
			// coordinates.
			get {
				int part = GetNumParts() - 1;
				if (part < 0 || GetPartSize(part) < 2) return true;
				DRAROVEL_Lock orgLock = FLock;
				// Under the Projection lock GetPoint reads the points in the same stored form that
				// AddPoint writes, so the first and last points compare like for like; the finally
				// restores the caller's lock even if a read throws.
				FLock = DRAROVEL_Lock.Projection;
				try {
					return !__Global.GisIsSamePoint(GetPoint(part, 0), GetPoint(part, GetPartSize(part) - 1));
				}
				finally {
					FLock = orgLock;
				}
			}
		}
		/// <summary>
		/// Defers entirely to the SmartSize of the Area entry in this shape's Params.
		/// </summary>
		protected internal override int fget_SmartSize() {
			DRAROVEL_ShapePolygon _shp = this;
			int result = _shp.Params.Area.SmartSize;
			return result;
		}
		/// <summary>
		/// Returns a new polygon holding what lies inside _extent, or null when nothing with area
		/// remains. A shape already fully inside is copied part by part; otherwise every ring is
		/// clipped edge by edge. While points are added, the result is locked with Internal2 or
		/// Internal as _lockInternal2 asks, and it is unlocked before it is returned.
		/// </summary>
		internal override DRAROVEL_Shape getIntersectInternal(DRAROVEL_Extent _extent, bool _lockInternal2) {
			DRAROVEL_ShapePolygon _shp = this;
			DRAROVEL_ShapePolygon.ClipState _w = new DRAROVEL_ShapePolygon.ClipState ();
			_w._extent = _extent;
			DRAROVEL_Shape result = null;
			int part;
			int idx;
			if (IsInsideExtent(_w._extent, DRAROVEL_InsideType.Full)) {
				result = new DRAROVEL_ShapePolygon(null, null, false, _shp.Uid, _shp.Layer);
				_shp.copyParams(this, result);
				_shp.copyMappedFields(this, result);
				if (_lockInternal2) result.Lock(DRAROVEL_Lock.Internal2);
				else result.Lock(DRAROVEL_Lock.Internal);
				for (part = 0; part <= GetNumParts() - 1; part++) {
					result.AddPart();
					// The copy stops at index size minus two, leaving out each part's closing copy
					// of its first point; the result is locked, so AddPoint appends each point
					// once without adding a closing copy.
					for (idx = 0; idx <= GetPartSize(part) - 2; idx++) result.AddPoint(GetPoint(part, idx));
				}
				result.Unlock();
				return result;
			}
			_w.res = new DRAROVEL_ShapePolygon(null, null, false, _shp.Uid, _shp.Layer);
			_shp.copyParams(this, _w.res);
			_shp.copyMappedFields(this, _w.res);
			if (_lockInternal2) _w.res.Lock(DRAROVEL_Lock.Internal2);
			else _w.res.Lock(DRAROVEL_Lock.Internal);
			// addClippedPart adds each emitted part's twice-signed area onto tot_s2area, so the
			// total starts from zero here.
			_w.tot_s2area = 0;
			for (part = 0; part <= GetNumParts() - 1; part++) {
				if (GetPartSize(part) <= 0) continue;
				// Each input edge can add at most three points (a corner, an entry point and an
				// exit or end point), so three times the part size plus three always holds the
				// clipped ring.
				Array.Resize<DRAROVEL_Point>(ref _w.out_pts, 3 * GetPartSize(part) + 3);
				_w.idx = 0;
				_w.p1 = GetPoint(part, 0);
				// A first point with Y above 1e30 drops the whole part; a later such point is
				// skipped without moving p1, so the next edge joins the last accepted point to the
				// following one.
				if (_w.p1.Y > 1e30) continue;
				_w.p2 = _w.p1;
				DRAROVEL_Point first_pt = _w.p1;
				// Clipping the zero-length edge from the first point to itself emits that point
				// only when it lies inside. Traced for an inside point: both deltas become -1e-30,
				// the entry ratios come out negative and the exit ratios huge, so only the branch
				// that appends p2 fires.
				clipSegment( ref _w );
				for (idx = 1; idx <= GetPartSize(part) - 1; idx++) {
					_w.p2 = GetPoint(part, idx);
					if (_w.p2.Y > 1e30) continue;
					clipSegment( ref _w );
					_w.p1 = _w.p2;
				}
				// A ring whose last point already equals the first needs no closing edge;
				// otherwise the edge back to first_pt is clipped so the output ring is complete.
				if (!__Global.GisIsSamePoint(_w.p1, first_pt)) {
					_w.p2 = first_pt;
					clipSegment( ref _w );
				}
				// A ring that emitted no vertices adds no part.
				if (_w.idx > 0) addClippedPart( ref _w );
			}
			result = _w.res;
			if (!result.IsEmpty) {
				result.Unlock();
				// A result whose extent lies on or past any side of _extent has no width or no
				// height inside it, such as a ring collapsed onto the boundary, so it is freed and
				// the caller gets null.
				if ((result.Extent.XMax <= _w._extent.XMin) ||
					(result.Extent.XMin >= _w._extent.XMax) ||
					(result.Extent.YMax <= _w._extent.YMin) ||
					(result.Extent.YMin >= _w._extent.YMax)) {
					object _temp1 = result; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); result = (DRAROVEL_Shape)_temp1;
				}
			}
			else {
				object _temp1 = result; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); result = (DRAROVEL_Shape)_temp1;
			}
			return result;
		}
		/// <summary>
		/// Same flow as getIntersectInternal for 3D points, with the shape's Dimension passed to
		/// the new polygons. Edge closing compares X and Y only, and a clipped result with zero
		/// Area is freed as well.
		/// </summary>
		internal override DRAROVEL_Shape getIntersectInternal3D(DRAROVEL_Extent _extent, bool _lockInternal2) {
			DRAROVEL_ShapePolygon _shp = this;
			DRAROVEL_ShapePolygon.ClipState3D _w = new DRAROVEL_ShapePolygon.ClipState3D ();
			_w._extent = _extent;
			DRAROVEL_Shape result = null;
			int part;
			int idx;
			if (IsInsideExtent(_w._extent, DRAROVEL_InsideType.Full)) {
				result = new DRAROVEL_ShapePolygon(null, null, false, _shp.Uid, _shp.Layer, _shp.Dimension);
				_shp.copyParams(this, result);
				_shp.copyMappedFields(this, result);
				if (_lockInternal2) result.Lock(DRAROVEL_Lock.Internal2);
				else result.Lock(DRAROVEL_Lock.Internal);
				for (part = 0; part <= GetNumParts() - 1; part++) {
					result.AddPart();
					for (idx = 0; idx <= GetPartSize(part) - 2; idx++) result.AddPoint3D(GetPoint3D(part, idx));
				}
				result.Unlock();
				return result;
			}
			_w.res = new DRAROVEL_ShapePolygon(null, null, false, _shp.Uid, _shp.Layer, _shp.Dimension);
			_shp.copyParams(this, _w.res);
			_shp.copyMappedFields(this, _w.res);
			if (_lockInternal2) _w.res.Lock(DRAROVEL_Lock.Internal2);
			else _w.res.Lock(DRAROVEL_Lock.Internal);
			_w.tot_s2area = 0;
			for (part = 0; part <= GetNumParts() - 1; part++) {
				if (GetPartSize(part) <= 0) continue;
				Array.Resize<DRAROVEL_Point3D>(ref _w.out_pts, 3 * GetPartSize(part) + 3);
				_w.idx = 0;
				_w.p1 = GetPoint3D(part, 0);
				if (_w.p1.Y > 1e30) continue;
				_w.p2 = _w.p1;
				DRAROVEL_Point3D first_pt = _w.p1;
				clipSegment3D( ref _w );
				for (idx = 1; idx <= GetPartSize(part) - 1; idx++) {
					_w.p2 = GetPoint3D(part, idx);
					if (_w.p2.Y > 1e30) continue;
					clipSegment3D( ref _w );
					_w.p1 = _w.p2;
				}
				if (!__Global.GisIsSamePoint(__Global.GisPoint( _w.p1.X, _w.p1.Y), __Global.GisPoint( first_pt.X, first_pt.Y))) {
					_w.p2 = first_pt;
					clipSegment3D( ref _w );
				}
				if (_w.idx > 0) addClippedPart3D( ref _w );
			}
			result = _w.res;
			if (!result.IsEmpty) {
				result.Unlock();
				if ((result.Extent.XMax <= _w._extent.XMin) ||
					(result.Extent.XMin >= _w._extent.XMax) ||
					(result.Extent.YMax <= _w._extent.YMin) ||
					(result.Extent.YMin >= _w._extent.YMax) || (result.Area() == 0)) {
					object _temp1 = result; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); result = (DRAROVEL_Shape)_temp1;
				}
			}
			else {
				object _temp1 = result; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); result = (DRAROVEL_Shape)_temp1;
			}
			return result;
		}
		/// <summary>
		/// Appends out_pts[0..idx-1] as a new part of res and adds the part's twice-signed area to
		/// tot_s2area. Vertices are shifted so the first one is the origin, which keeps the cross
		/// products small and makes the closing edge contribute zero, so the loop covers every
		/// term. Example: (1,1),(3,1),(3,3),(1,1) become (0,0),(2,0),(2,2),(0,0) and sum 0 + 4 + 0
		/// = 4, twice the area 2.
		/// </summary>
		internal static void addClippedPart( ref DRAROVEL_ShapePolygon.ClipState _w ) {
			_w.part_s2area = 0;
			_w.res.AddPart();
			_w.p1 = _w.out_pts[0];
			DRAROVEL_Point ptf = new DRAROVEL_Point( );
			ptf = _w.p1;
			( _w.res as DRAROVEL_ShapePolygon ).AddPoint( _w.p1 );
			_w.p1.X = _w.p1.X - ptf.X;
			_w.p1.Y = _w.p1.Y - ptf.Y;
			for (int i=1; i <= _w.idx-1; i++) {
				_w.p2 = _w.out_pts[i];
				( _w.res as DRAROVEL_ShapePolygon ).AddPoint( _w.p2 );
				_w.p2.X = _w.p2.X - ptf.X;
				_w.p2.Y = _w.p2.Y - ptf.Y;
				_w.part_s2area += (_w.p2.Y * _w.p1.X - _w.p1.Y * _w.p2.X);
				_w.p1 = _w.p2;
			}
			// The first vertex is appended again unless the buffer already ends on it; a
			// one-vertex buffer always gets the copy, giving a two-point part.
			if (!__Global.GisIsSamePoint(_w.out_pts[_w.idx-1], ptf) || (_w.idx == 1))
				( _w.res as DRAROVEL_ShapePolygon ).AddPoint( ptf );
			_w.tot_s2area += _w.part_s2area;
		}
		/// <summary>
		/// Clips the edge p1 to p2 against _extent and appends zero to three vertices to out_pts.
		/// Ratios are positions along the edge, 0 at p1 and 1 at p2. The extent sides are ordered
		/// by the edge's direction, so _Xmin and _Ymin are the sides it enters through and _Xmax
		/// and _Ymax the sides it leaves through. Besides entry and exit points it emits extent
		/// corners the edge passes outside, so rings running around the extent still give a closed
		/// outline along its boundary.
		/// </summary>
		internal static void clipSegment( ref DRAROVEL_ShapePolygon.ClipState _w ) {
			double _ABx, _ABy;
			double _Xmin, _Xmax, _Ymin, _Ymax;
			double _rx1, _rx2, _rxma, _rxmi;
			double _ry1, _ry2, _rym1;
			_ABx = _w.p2.X - _w.p1.X;
			// A zero delta becomes 1e-30 in size so the divisions stay finite: negative when p1 is
			// right of XMin, positive otherwise.
			if (_ABx == 0) {
				if ((_w.p1.X ) > ( _w._extent.XMin ))
					_ABx = -1e-30;
				else
					_ABx = 1e-30;
			}
			_ABy = _w.p2.Y - _w.p1.Y;
			// Same rule for Y, judged against YMin.
			if (_ABy == 0) {
				if ((_w.p1.Y ) > ( _w._extent.YMin ))
					_ABy = -1e-30;
				else
					_ABy = 1e-30;
			}
			if (_ABx > 0) { _Xmin = _w._extent.XMin; _Xmax = _w._extent.XMax; }
			else { _Xmin = _w._extent.XMax; _Xmax = _w._extent.XMin; }
			if (_ABy > 0) { _Ymin = _w._extent.YMin; _Ymax = _w._extent.YMax; }
			else { _Ymin = _w._extent.YMax; _Ymax = _w._extent.YMin; }
			// Nonzero deltas smaller than 1e-30 in size are raised to 1e-30 with their sign kept,
			// so no divisor below is smaller than that.
			if (Math.Abs(_ABx) < 1e-30) {
				if (Math.Sign(_ABx) == -1) _ABx = -1e-30;
				else _ABx = 1e-30;
			}
			if (Math.Abs(_ABy) < 1e-30) {
				if (Math.Sign(_ABy) == -1) _ABy = -1e-30;
				else _ABy = 1e-30;
			}
			_rx1 = (_Xmin - _w.p1.X) / _ABx;
			_ry1 = (_Ymin - _w.p1.Y) / _ABy;
			// rxmi is the earlier of the two entry ratios and rym1 the later one; the edge can be
			// inside only between rym1 and the earlier exit ratio rxma.
			if (_rx1 < _ry1) { _rxmi = _rx1; _rym1 = _ry1; }
			else { _rxmi = _ry1; _rym1 = _rx1; }
			// When the first entry side is crossed within the edge, after p1, the corner where the
			// two entry sides meet is emitted.
			if (_rxmi <= 1.0) {
				if (_rxmi > 0.0) {
					_w.out_pts[_w.idx] = __Global.GisPoint(_Xmin, _Ymin);
					_w.idx ++;
				}
				if (_rym1 <= 1.0) {
					_rx2 = (_Xmax - _w.p1.X) / _ABx;
					_ry2 = (_Ymax - _w.p1.Y) / _ABy;
					if (_rx2 < _ry2) {
						_rxma = _rx2;
					}
					else {
						_rxma = _ry2;
					}
					// Nothing more is emitted when both rym1 and rxma are at most 0, as the edge's
					// visible span would end before p1.
					if ((_rym1 > 0.0) || (_rxma > 0.0)) {
						// When rym1 <= rxma the edge really crosses the extent, giving an entry
						// point if it falls after p1, then the exit point, or p2 itself when the
						// exit ratio is 1 or more. Otherwise the edge misses the extent and only a
						// corner on the side with the later entry ratio is emitted.
						if (_rym1 <= _rxma) {
							if (_rym1 > 0.0) {
								// The entry point lies on whichever side gave the later entry
								// ratio; its other coordinate is interpolated at that ratio.
								if (_rx1 > _ry1) {
									_w.out_pts[_w.idx] = __Global.GisPoint(_Xmin, _w.p1.Y + _rx1 * _ABy);
									_w.idx ++;
								}
								else {
									_w.out_pts[_w.idx] = __Global.GisPoint(_w.p1.X + _ry1 * _ABx, _Ymin);
									_w.idx ++;
								}
							}
							if (_rxma < 1.0) {
								if (_rx2 < _ry2) {
									_w.out_pts[_w.idx] = __Global.GisPoint(_Xmax, _w.p1.Y + _rx2 * _ABy);
									_w.idx ++;
								}
								else {
									_w.out_pts[_w.idx] = __Global.GisPoint(_w.p1.X + _ry2 * _ABx, _Ymax);
									_w.idx ++;
								}
							}
							else {
								_w.out_pts[_w.idx] = _w.p2;
								_w.idx ++;
							}
						}
						else {
							if (_rx1 > _ry1) {
								_w.out_pts[_w.idx] = __Global.GisPoint(_Xmin, _Ymax);
								_w.idx ++;
							}
							else {
								_w.out_pts[_w.idx] = __Global.GisPoint(_Xmax, _Ymin);
								_w.idx ++;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// 3D twin of addClippedPart: Z and M are shifted along with X and Y, but only X and Y
		/// enter the area sum and the closing test.
		/// </summary>
		internal static void addClippedPart3D( ref DRAROVEL_ShapePolygon.ClipState3D _w ) {
			_w.part_s2area = 0;
			_w.res.AddPart();
			_w.p1 = _w.out_pts[0];
			DRAROVEL_Point3D ptf = _w.p1;
			( _w.res as DRAROVEL_ShapePolygon ).AddPoint3D( _w.p1 );
			_w.p1.X = _w.p1.X - ptf.X;
			_w.p1.Y = _w.p1.Y - ptf.Y;
			_w.p1.Z = _w.p1.Z - ptf.Z;
			_w.p1.M = _w.p1.M - ptf.M;
			for (int i=1; i <= _w.idx-1; i++) {
				_w.p2 = _w.out_pts[i];
				( _w.res as DRAROVEL_ShapePolygon ).AddPoint3D( _w.p2 );
				_w.p2.X = _w.p2.X - ptf.X;
				_w.p2.Y = _w.p2.Y - ptf.Y;
				_w.p2.Z = _w.p2.Z - ptf.Z;
				_w.p2.M = _w.p2.M - ptf.M;
				_w.part_s2area += (_w.p2.Y * _w.p1.X - _w.p1.Y * _w.p2.X);
				_w.p1 = _w.p2;
			}
			if (!__Global.GisIsSamePoint(__Global.GisPoint(_w.out_pts[_w.idx-1].X, _w.out_pts[_w.idx-1].Y), __Global.GisPoint(ptf.X, ptf.Y)) || (_w.idx == 1))
				( _w.res as DRAROVEL_ShapePolygon ).AddPoint3D( ptf );
			_w.tot_s2area += _w.part_s2area;
		}
		/// <summary>
		/// Same clipping as clipSegment; each new boundary vertex takes Z and M from p1, the start
		/// of the edge, while an inside endpoint keeps its own values.
		/// </summary>
		internal static void clipSegment3D( ref DRAROVEL_ShapePolygon.ClipState3D _w ) {
			double _ABx, _ABy;
			double _Xmin, _Xmax, _Ymin, _Ymax;
			double _rx1, _rx2, _rxma, _rxmi;
			double _ry1, _ry2, _rym1;
			_ABx = _w.p2.X - _w.p1.X;
			if (_ABx == 0) {
				if ((_w.p1.X ) > ( _w._extent.XMin ))
					_ABx = -1e-30;
				else
					_ABx = 1e-30;
			}
			_ABy = _w.p2.Y - _w.p1.Y;
			if (_ABy == 0) {
				if ((_w.p1.Y ) > ( _w._extent.YMin ))
					_ABy = -1e-30;
				else
					_ABy = 1e-30;
			}
			if (_ABx > 0) { _Xmin = _w._extent.XMin; _Xmax = _w._extent.XMax; }
			else { _Xmin = _w._extent.XMax; _Xmax = _w._extent.XMin; }
			if (_ABy > 0) { _Ymin = _w._extent.YMin; _Ymax = _w._extent.YMax; }
			else { _Ymin = _w._extent.YMax; _Ymax = _w._extent.YMin; }
			if (Math.Abs(_ABx) < 1e-30) {
				if (Math.Sign(_ABx) == -1) _ABx = -1e-30;
				else _ABx = 1e-30;
			}
			if (Math.Abs(_ABy) < 1e-30) {
				if (Math.Sign(_ABy) == -1) _ABy = -1e-30;
				else _ABy = 1e-30;
			}
			_rx1 = (_Xmin - _w.p1.X) / _ABx;
			_ry1 = (_Ymin - _w.p1.Y) / _ABy;
			if (_rx1 < _ry1) { _rxmi = _rx1; _rym1 = _ry1; }
			else { _rxmi = _ry1; _rym1 = _rx1; }
			if (_rxmi <= 1.0) {
				if (_rxmi > 0.0) {
					_w.out_pts[_w.idx] = __Global.GisPoint3D(_Xmin, _Ymin, _w.p1.Z, _w.p1.M);
					_w.idx ++;
				}
				if (_rym1 <= 1.0) {
					_rx2 = (_Xmax - _w.p1.X) / _ABx;
					_ry2 = (_Ymax - _w.p1.Y) / _ABy;
					if (_rx2 < _ry2) {
						_rxma = _rx2;
					}
					else {
						_rxma = _ry2;
					}
					if ((_rym1 > 0.0) || (_rxma > 0.0)) {
						if (_rym1 <= _rxma) {
							if (_rym1 > 0.0) {
								if (_rx1 > _ry1) {
									_w.out_pts[_w.idx] = __Global.GisPoint3D(_Xmin, _w.p1.Y + _rx1 * _ABy, _w.p1.Z, _w.p1.M);
									_w.idx ++;
								}
								else {
									_w.out_pts[_w.idx] = __Global.GisPoint3D(_w.p1.X + _ry1 * _ABx, _Ymin, _w.p1.Z, _w.p1.M);
									_w.idx ++;
								}
							}
							if (_rxma < 1.0) {
								if (_rx2 < _ry2) {
									_w.out_pts[_w.idx] = __Global.GisPoint3D(_Xmax, _w.p1.Y + _rx2 * _ABy, _w.p1.Z, _w.p1.M);
									_w.idx ++;
								}
								else {
									_w.out_pts[_w.idx] = __Global.GisPoint3D(_w.p1.X + _ry2 * _ABx, _Ymax, _w.p1.Z, _w.p1.M);
									_w.idx ++;
								}
							}
							else {
								_w.out_pts[_w.idx] = _w.p2;
								_w.idx ++;
							}
						}
						else {
							if (_rx1 > _ry1) {
								_w.out_pts[_w.idx] = __Global.GisPoint3D(_Xmin, _Ymax, _w.p1.Z, _w.p1.M);
								_w.idx ++;
							}
							else {
								_w.out_pts[_w.idx] = __Global.GisPoint3D(_Xmax, _Ymin, _w.p1.Z, _w.p1.M);
								_w.idx ++;
							}
						}
					}
				}
			}
		}
		/// <inheritdoc />
		public override double Distance2Part( DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj ) {
			int i, j, cnt;
			double azi, _dist;
			DRAROVEL_Point p, p1;
			DRAROVEL_Point proj;
			// Starts near the largest double so any edge distance replaces it. When _prec is not
			// negative and _ptg lies inside the part, the start value is |_prec| instead and the
			// final result is scaled by 0.95, so an inside point always scores below _prec.
			// Example: _prec 10 with nearest edge 4 gives 3.8; with nearest edge 20 the start
			// value stays and gives 9.5.
			double result = 1.7e+308;
			_proj = _ptg;
			bool isInner = false;
			if (_prec >= 0 && __Global.GisIsPointInsidePolygon(_ptg, this, _part))
			{
				result = System.Math.Abs(_prec);
				isInner = true;
			}
			cnt = GetPartSize(_part);
			// A single-point part measures to that point, overriding the _prec start value, and
			// _proj becomes that point.
			if (cnt == 1)
			{
				result = __Global.GisPoint2Point(GetPoint(_part, 0), _ptg);
				_proj = GetPoint(_part, 0);
			}
			else
			{
				for (i = 0; i <= cnt - 2; i++)
				{
					j = i + 1;
					p = GetPoint(_part, i);
					// An edge touching a coordinate above 1e30 is skipped; _proj moves to the foot
					// on an edge only when that edge beats the current result.
					if ((p.X > 1e30) || (p.Y > 1e30))
						continue;
					p1 = GetPoint(_part, j);
					if ((p1.X > 1e30) || (p1.Y > 1e30))
						continue;

					_dist = __Global.GisLine2Point(p, p1, _ptg);
					if (_dist < result)
					{
						result = _dist;
						_proj = __Global.GisPointOnLine(p, p1, _ptg);
					
					}
				}
			}
			if (isInner)
			{
				result *= 0.95;
			}
			return result;
		}
		/// <inheritdoc />
		public override double Distance2PartCS( DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj ) {
			DRAROVEL_ShapePolygon shp = this;
			DRAROVEL_Point pt = shp.convertToWGS(_ptg);
			DRAROVEL_Point p, p1, p2, dpoint, p11, p22;
			double dist, _dist=0, _dist2=0;
			int i, index;
			index = 0;
			dist = 1.7e+308;
			// The nearest vertex by spherical distance in WGS decides which edges are measured,
			// unless indexDist2PartCS already holds a non-negative index, which is used as is.
			if (indexDist2PartCS < 0) {
				for (i = 0; i <= shp.GetPartSize(_part) - 1; i++) {
					_dist = shp.sphericalDistance(pt , shp.convertToWGS(shp.GetPoint(_part, i)));
					if (_dist < dist) {
						dist = _dist;
						index = i;
					}
				}
			}
			else {
				index = indexDist2PartCS;
			}
			p = shp.convertToWGS(shp.GetPoint(_part, index));

			if (shp.GetPartSize(_part) == 1) {
				_proj = shp.GetPoint(_part, index);
				return shp.geodesicDistance(pt, p);
			}

			// A two-point part is a single great-circle segment, whichever of its points was
			// nearest.
			if (shp.GetPartSize(_part) == 2) {
				if (index == 0) {
					p11 = p;
					p22 = shp.convertToWGS(shp.GetPoint(_part, 1));
				}
				else {
					p11 = shp.convertToWGS(shp.GetPoint(_part, 0));
					p22 = p;
				}
				// Two coincident points are treated as one point; this avoids a zero-length
				// segment in distanceToGreatCircleSegment.
				if (p11.X == p22.X && p11.Y == p22.Y) {
					_proj = shp.GetPoint(_part, index);
					return shp.geodesicDistance(pt, p);
				}
				dist = shp.distanceToGreatCircleSegment(pt, p11, p22, false, out dpoint);
				_proj = shp.convertFromWGS(dpoint);
				return dist;
			}

			// For vertex 0 the previous vertex is taken at size minus two, skipping the closing
			// copy of the first point. Only the two edges meeting at the chosen vertex are
			// measured, and the smaller distance wins.
			if (index == 0) {
				p1 = shp.convertToWGS(shp.GetPoint(_part, shp.GetPartSize(_part) - 2));
			}
			else {
				p1 = shp.convertToWGS(shp.GetPoint(_part, index - 1));
			} 
			p2 = shp.convertToWGS(shp.GetPoint(_part, index + 1));		
			_dist = shp.distanceToGreatCircleSegment(pt, p, p2, false, out dpoint);
			// _proj receives the foot on the previous edge and is replaced by dpoint when the
			// following edge is nearer; either way it is converted back from WGS at the end.
			_dist2 = shp.distanceToGreatCircleSegment(pt, p1, p, false, out _proj);
			if (_dist < _dist2) {
				dist = _dist;
				_proj = dpoint;
			}
			else {
				dist = _dist2;
			}
			_proj = shp.convertFromWGS(_proj);
			{
				double result = dist;
				return result;
			}
		}
		/// <inheritdoc />
		public override DRAROVEL_Point Centroid() {
			DRAROVEL_Point result = new DRAROVEL_Point();
			DRAROVEL_ShapePolygon shp = this;
			double tarea;
			DRAROVEL_Point ptempc, ptempc_1, ptempc_2, ptempc_3;
			int i, j, k, pcount;
			// An empty shape yields (0, 0).
			if (IsEmpty) {
				return __Global.GisPoint(0, 0);
			}
			tarea = 0.0;
			ptempc.X = 0;
			ptempc.Y = 0;
			ptempc_1.X = 0;
			ptempc_1.Y = 0;
			// Every vertex is measured relative to the shape's first point to keep the cross
			// products small; the offset is added back at the end.
			ptempc_2 = GetFirstPoint();
			for (i = 0; i <= GetNumParts() - 1; i++) {
				pcount = GetPartSize(i);
				k = pcount - 1;
				j = 0;
				// The pairs run (last, 0), (0, 1) and on up to (size minus two, last), so each
				// part contributes every edge, wrap-around included. Each cross product adds half
				// of itself to the signed area and a sixth, weighted by the edge's summed
				// coordinates, to the moment sums. Example: square (0,0),(2,0),(2,2),(0,2),(0,0)
				// gives area 4 and moments 4 and 4, so the centroid is (1, 1).
				for (int _i = 0; _i <= pcount - 1; _i++) {
					ptempc_1 = GetPoint(i, k);
					ptempc_1.X = ptempc_1.X - ptempc_2.X;
					ptempc_1.Y = ptempc_1.Y - ptempc_2.Y;
					ptempc_3 = GetPoint(i, j);
					ptempc_3.X = ptempc_3.X - ptempc_2.X;
					ptempc_3.Y = ptempc_3.Y - ptempc_2.Y;
					k = _i;
					j = _i + 1;
					tarea += ((ptempc_3.Y * ptempc_1.X) - (ptempc_1.Y * ptempc_3.X)) / 2;
					ptempc.X += ((ptempc_1.X + ptempc_3.X) * ((ptempc_3.Y * ptempc_1.X) - (ptempc_1.Y * ptempc_3.X))) / 6;
					ptempc.Y += ((ptempc_1.Y + ptempc_3.Y) * ((ptempc_3.Y * ptempc_1.X) - (ptempc_1.Y * ptempc_3.X))) / 6;
				}
			}
			// A zero total area, from a degenerate ring or from parts cancelling out, falls back
			// to the extent center, which goes through Layer.Project_Ref when a layer exists and
			// the lock is below Projection.
			if (tarea != 0) {
				result = __Global.GisPoint(ptempc.X / tarea + ptempc_2.X, ptempc.Y / tarea + ptempc_2.Y);
			}
			else {
				result = __Global.GisPoint((shp.Extent.XMin + shp.Extent.XMax)/2, (shp.Extent.YMin + shp.Extent.YMax)/2);
				if (shp.Layer != null && __Global.GisLockLessThan(FLock, DRAROVEL_Lock.Projection))
					shp.Layer.Project_Ref(ref result);
			}
			return result;
		}
		/// <inheritdoc />
		public override DRAROVEL_Point PointOnShape() {
			DRAROVEL_Point result = default(DRAROVEL_Point);
			DRAROVEL_ShapePolygon shp = this;
			DRAROVEL_Point pmid;
			DRAROVEL_ShapePolygon arc;
			DRAROVEL_ShapePolygon rr = null;
			double dratio, dratio_ns;
			double drsv, drsv_ns;
			double dw, de, dh, dn;
			bool lew, lns, dwegdn, dhesdn;
			DRAROVEL_Extent exout = new DRAROVEL_Extent();
			// An unlocked shape is locked Internal for the search and unlocked in the finally,
			// where the result is then passed through Layer.Project.
			bool _unlock = (FLock==DRAROVEL_Lock.None);
			if (_unlock) Lock(DRAROVEL_Lock.Internal);
			try {
				pmid = Centroid();
				result = pmid;
				// A centroid outside the polygon starts a search: each round cuts the current
				// extent at pmid, keeps one side, clips the current shape to it and tries that
				// piece's centroid.
				if (!__Global.GisIsPointInsidePolygon(pmid, this)) {
					rr = this;
					dratio_ns = 0;
					dratio = 0;
					bool isFirst = true;
					while (true) {
						exout = rr.Extent;
						dw = Math.Abs (pmid.X - exout.XMin);
						de = Math.Abs (exout.XMax - pmid.X);
						dh = Math.Abs (pmid.Y - exout.YMin);
						dn = Math.Abs (exout.YMax - pmid.Y);
						// dw and de are pmid's distances to the west and east sides; drsv is the
						// larger over the smaller, and lew is true when the west side is the
						// narrower one, which is kept if X is cut. A zero distance gives ratio 0
						// or near the largest double. Example: XMin 0, XMax 10, pmid.X 2 gives
						// drsv 4 and lew true, keeping X from 0 to 2.
						if (dw == 0) {
							drsv = 0;
							lew = true;
						}
						else {
						    if (de == 0) {
								drsv = 1.7e+308;
								lew = false;
							}
							else {
								if (dw > de) {
									drsv = dw / de;
									lew = false;
								}
								else {
									drsv = de / dw;
									lew = true;
								}
							}
						}
						// dwegdn and dhesdn record whether a ratio equals the previous round's
						// value; dratio and dratio_ns keep the latest values.
						if (dratio == drsv) dwegdn = true;
						else {
							dwegdn = false;
							dratio = drsv;
						}
						if (dh == 0) {
							drsv_ns = 0;
							lns = true;
						}
						else {
						    if (dn == 0) {
								drsv_ns = 1.7e+308;
								lns = false;
							}
							else {
								if (dh > dn) {
									drsv_ns = dh / dn;
									lns = false;
								}
								else {
									drsv_ns = dn / dh;
									lns = true;
								}
							}
						}
						if (dratio_ns == drsv_ns) dhesdn = true;
						else {
							dhesdn = false;
							dratio_ns = drsv_ns;
						}
						// X is cut when its ratio is the larger, unless the X ratio repeated while
						// the north-south one did not; otherwise Y is cut, so an axis whose ratio
						// stops changing hands over to the other.
						if ((drsv > drsv_ns) && (!dwegdn || dhesdn)) {
							exout.YMin = exout.YMin;
							exout.YMax = exout.YMax;
							if (lew) {
								exout.XMin = exout.XMin;
								exout.XMax = pmid.X;
							}
							else {
								exout.XMin = pmid.X;
								exout.XMax = exout.XMax;
							}
						}
						else {
							exout.XMin = exout.XMin;
							exout.XMax = exout.XMax;
							if (lns) {
								exout.YMin = exout.YMin;
								exout.YMax = pmid.Y;
							}
							else {
								exout.YMin = pmid.Y;
								exout.YMax = exout.YMax;
							}
						}
						// The piece is clipped under the Internal2 lock. A null piece, with
						// nothing of area in the chosen half, ends the search with the current
						// pmid if it lies inside this polygon, else with the first point.
						arc = rr.getIntersectInternal(exout, true) as DRAROVEL_ShapePolygon;
						if (arc == null) {
							if (__Global.GisIsPointInsidePolygon(pmid, this)) result = pmid;
							else result = GetFirstPoint();
							break;
						}
						// Each intermediate piece is freed once a newer one replaces it, but this
						// polygon, held in rr on the first round, never is.
						if (isFirst == false) { object _temp1 = rr; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); rr = (DRAROVEL_ShapePolygon)_temp1; }
						else isFirst = false;
						rr = arc;
						pmid = arc.Centroid();
						if (__Global.GisIsPointInsidePolygon(pmid, arc)) {
							result = pmid;
							break;
						}
					}
				}
			}
			finally
			{
				// Frees the last piece still held; rr equals this when no piece was made.
				if (rr!=this) { object _temp1 = rr; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); rr = (DRAROVEL_ShapePolygon)_temp1; }
				if (_unlock){
					Unlock();
					if (shp.Layer!=null)
					result = shp.Layer.Project(result);
				}
			}
			return result;
		}
		/// <inheritdoc />
		public override double Area() {
			int i, j, cnt, part;
			double result = 0;
			DRAROVEL_Point p, p1, p0;
			// p0, the first accepted point of the whole shape, is subtracted from every vertex to
			// keep products small. Each part adds its signed area by winding and only the total is
			// made positive, so a part wound against another lowers it. Example:
			// (0,0),(2,0),(2,2),(0,2),(0,0) sums 0 + 2 + 2 + 0 = 4.
			bool first = true;
			p0 = new DRAROVEL_Point();
			for (part = 0; part <= GetNumParts() - 1; part++) {
				cnt = GetPartSize(part);
				for (int _i = 0; _i <= cnt - 2; _i++) {
					j = _i + 1;
					p = GetPoint( part, _i );
					// Any edge touching a coordinate above 1e30 is left out, and the closing edge
					// counts only through each part's stored closing point.
					if ((p.X > 1e30) || (p.Y > 1e30))
						continue;
					if ( first ) {
						p0 = p;
						first = false;
					}
					p.X -= p0.X;
					p.Y -= p0.Y;
					p1 = GetPoint( part, j );
					if ((p1.X > 1e30) || (p1.Y > 1e30))
						continue;
					p1.X -= p0.X;
					p1.Y -= p0.Y;
					result += ((p1.Y * p.X) - (p.Y * p1.X)) / 2;
				}
			}
			result = Math.Abs(result);
			return result;
		}
		/// <inheritdoc />
		public override double AreaCS() {
			DRAROVEL_ShapePolygon shp = this;
			DRAROVEL_Lock origLock;
			int i, j, cnt, part;
			double dist;
			DRAROVEL_Point p, p1, p0;
			DRAROVEL_CSGeographicCoordinateSystem gcs;
			DRAROVEL_CSCoordinateSystem pcs, ecs;
			dist = -1.0;
			// Returns -1 when there is no layer or when its CS is neither projected nor
			// geographic.
			if (shp.Layer == null) return dist;
			pcs = shp.Layer.CS;
			if (pcs is DRAROVEL_CSProjectedCoordinateSystem) gcs = (pcs as DRAROVEL_CSProjectedCoordinateSystem).Geocs;
			else if (pcs is DRAROVEL_CSGeographicCoordinateSystem) gcs = pcs as DRAROVEL_CSGeographicCoordinateSystem;
			else return dist;
			p = new DRAROVEL_Point();
			p1 = new DRAROVEL_Point();
			p0 = new DRAROVEL_Point();
			// The equal-area system is prepared from the geographic CS found above; the same
			// shoelace sum as Area then runs on points converted into it from the layer CS.
			ecs = __Global.CSProjectedCoordinateSystemList().Prepare(-1, "Cylindrical_Equal_Area_on_" + gcs.WKT, gcs.EPSG, 9001, 810012, __Global.CSProjectedCoordinateSystemList().DefaultParams(810012));
			dist = 0.0;
			origLock = FLock;
			// The Projection lock makes GetPoint return points in the layer's own CS, which is
			// what FromCS is told they are in; the finally restores the lock.
			FLock = DRAROVEL_Lock.Projection;
			bool first = true;
			try {
				for (part = 0; part <= GetNumParts() - 1; part++) {
					cnt = GetPartSize(part);
					for (int _i = 0; _i <= cnt - 2; _i++) {
						j = _i + 1;
						p = ecs.FromCS(pcs, GetPoint(part, _i));
						if ((p.X > 1e30) || (p.Y > 1e30))
							continue;
						if (first) {
							p0 = p;
							first = false;
						}
						p.X = p.X - p0.X;
						p.Y = p.Y - p0.Y;
						p1 = ecs.FromCS(pcs, GetPoint(part, j));
						if ((p1.X > 1e30) || (p1.Y > 1e30))
							continue;
						p1.X = p1.X - p0.X;
						p1.Y = p1.Y - p0.Y;
						dist += ((p1.Y * p.X) - (p.Y * p1.X)) / 2;
					}
				}
				dist = Math.Abs(dist);
			}
			finally
			{
				FLock = origLock;
			}
			return dist;
		}
		/// <inheritdoc />
		public override double Length() {
			int i, j, cnt;
			double result = 0;
			DRAROVEL_Point p, p1;
			// Sums straight distances between consecutive stored points. An edge is skipped when
			// either end has a coordinate above 1e30, and p still advances, so both edges beside
			// such a point drop out.
			for (int part = 0; part <= GetNumParts() - 1; part++) {
				cnt = GetPartSize(part);
				p = GetPoint(part, 0);
				for (int _i = 1; _i <= cnt - 1; _i++) {
					i = _i;
					p1 = p;
					p = GetPoint(part, i);
					if ((p.X > 1e30) || (p.Y > 1e30))
						continue;
					if ((p1.X > 1e30) || (p1.Y > 1e30))
						continue;
					result += __Global.GisPoint2Point(p1, p);
				}
			}
			return result;
		}
		/// <inheritdoc />
		public override double LengthCS() {
			DRAROVEL_ShapePolygon shp = this;
			bool isTransform;
			DRAROVEL_Lock orig_lock;
			int i, j, cnt;
			double result;
			DRAROVEL_Point p, p1;
			DRAROVEL_CSEllipsoid ell;
			DRAROVEL_CSCoordinateSystem cs;
			// Returns -1 for a missing layer or an unsupported CS.
			result = -1;
			if (shp.Layer == null) return result;
			// With an active layer transform and a viewer, the viewer's CS is used and the lock is
			// left alone; otherwise the layer CS is used under a temporary Projection lock,
			// restored in the finally.
			isTransform = (shp.Layer.Transform != null && shp.Layer.Transform.Active);
			if (isTransform && shp.Viewer != null) cs = shp.Viewer.Ref.CS;
			else cs = shp.Layer.CS;
			if (cs is DRAROVEL_CSProjectedCoordinateSystem) ell = (cs as DRAROVEL_CSProjectedCoordinateSystem).Geocs.Datum.Ellipsoid;
			else if (cs is DRAROVEL_CSGeographicCoordinateSystem) ell = (cs as DRAROVEL_CSGeographicCoordinateSystem).Datum.Ellipsoid;
			else return result;
			result = 0;
			orig_lock = FLock;
			if (!isTransform) FLock = DRAROVEL_Lock.Projection;
			try {
				for (int part = 0; part <= GetNumParts() - 1; part++) {
					cnt = GetPartSize(part);
					p = cs.ToWGS(GetPoint(part, 0));
					for (int _i = 1; _i <= cnt - 1; _i++) {
						j = _i;
						p1 = p;
						p = cs.ToWGS(GetPoint(part, j));
						if ((p.X > 1e30) || (p.Y > 1e30))
							continue;
						if ((p1.X > 1e30) || (p1.Y > 1e30))
							continue;
						// Each edge is measured on the ellipsoid of the chosen CS's datum, between
						// points converted to WGS.
						result += ell.Distance(p1, p);
					}
				}
			} finally {
				FLock = orig_lock;
			}
			return result;
		}
		/// <inheritdoc />
		public override double PartLength(int _part) {
			int i, cnt;
			double result = 0;
			DRAROVEL_Point p, p1;
			// An out-of-range part gives 0; unlike Length, no point is filtered by the 1e30 test.
			if ((_part >= GetNumParts()) || (_part < 0)) return result;
			p = GetPoint(_part, 0);
			cnt = GetPartSize(_part) - 1;
			for (int _i = 1; _i <= cnt; _i++) {
				i = _i;
				p1 = p;
				p = GetPoint(_part, i);
				result += __Global.GisPoint2Point(p1, p);
			}
			return result;
		}
		/// <inheritdoc />
		public override double PartLengthCS(int _part) {
			DRAROVEL_ShapePolygon shp = this;
			bool isTransform;
			DRAROVEL_Lock orig_lock;
			int i, cnt;
			double result;
			DRAROVEL_Point p, p1;
			DRAROVEL_CSEllipsoid ell;
			DRAROVEL_CSCoordinateSystem cs;
			// Same CS choice and lock handling as LengthCS for one part, but a missing layer,
			// unsupported CS or bad part index gives 0 rather than -1.
			result = 0;
			if (shp.Layer == null) return result;
			isTransform = (shp.Layer.Transform != null && shp.Layer.Transform.Active);
			if (isTransform && shp.Viewer != null) cs = shp.Viewer.Ref.CS;
			else cs = shp.Layer.CS;
			if (cs is DRAROVEL_CSProjectedCoordinateSystem) ell = (cs as DRAROVEL_CSProjectedCoordinateSystem).Geocs.Datum.Ellipsoid;
			else if (cs is DRAROVEL_CSGeographicCoordinateSystem) ell = (cs as DRAROVEL_CSGeographicCoordinateSystem).Datum.Ellipsoid;
			else return result;
			if ((_part >= GetNumParts()) || (_part < 0)) return result;
			result = 0;
			orig_lock = FLock;
			if (!isTransform) FLock = DRAROVEL_Lock.Projection;
			try {
				p = cs.ToWGS(GetPoint(_part, 0));
				cnt = GetPartSize(_part) - 1;
				for (int _i = 1; _i <= cnt; _i++) {
					i = _i;
					p1 = p;
					p = cs.ToWGS(GetPoint(_part, i));
					if ((p.X > 1e30) || (p.Y > 1e30))
						continue;
					if ((p1.X > 1e30) || (p1.Y > 1e30))
						continue;
					result += ell.Distance(p1, p);
				}
			} finally {
				FLock = orig_lock;
			}
			return result;
		}
		/// <inheritdoc />
		public override bool IsInsideCircle(DRAROVEL_Point _center, double _range, DRAROVEL_InsideType _itype) {
			DRAROVEL_ShapePolygon shp = this;
			int i, j, cnt;
			DRAROVEL_Point p, p1, p2;
			bool result;
			// An empty shape, or one whose extent misses the square around the circle, is never
			// inside.
			if (shp.IsEmpty) {
				result = false;
			}
			else if (shp.Extent.XMin > (_center.X + _range)) result = false;
			else if (shp.Extent.XMax < (_center.X - _range)) result = false;
			else if (shp.Extent.YMin > (_center.Y + _range)) result = false;
			else if (shp.Extent.YMax < (_center.Y - _range)) result = false;
			else {
				result = true;
				switch (_itype) {
					// Full: every vertex lies within _range of _center.
					case DRAROVEL_InsideType.Full:
						for (i = 0; i <= GetNumParts() - 1; i++) {
							cnt = GetPartSize(i);
							for (int p_i = 0; p_i <= cnt - 1; p_i++) {
								j = p_i;
								p = GetPoint(i, j);
								if (__Global.GisPoint2Point(_center, p) > _range) {
									result = false;
									break;
								}
							}
							if (!(result)) break;
						}
						break;
					// Partial: only the centroid is tested.
					case DRAROVEL_InsideType.Partial:
						if (__Global.GisPoint2Point(_center, Centroid()) > _range) result = false;
						break;
					// Transitional: true if any vertex is within range, else if _center is inside
					// the polygon, else if any edge passes within _range of _center.
					case DRAROVEL_InsideType.Transitional:
						result = false;
						for (i = 0; i <= GetNumParts() - 1; i++) {
							cnt = GetPartSize(i);
							for (int p_i = 0; p_i <= cnt - 1; p_i++) {
								j = p_i;
								p = GetPoint(i, j);
								if (__Global.GisPoint2Point(_center, p) <= _range) {
									result = true;
									break;
								}
							}
							if (result) break;
						}
						if (!(result)) result = __Global.GisIsPointInsidePolygon(_center, this);
						if (!(result)) {
							for (i = 0; i <= GetNumParts() - 1; i++) {
								cnt = GetPartSize(i);
								p1 = GetPoint(i, 0);
								for (int p_i = 1; p_i <= cnt - 1; p_i++) {
									j = p_i;
									p2 = GetPoint(i, j);
									if (__Global.GisLine2Point(p1, p2, _center) <= _range) {
										result = true;
										break;
									}
									p1 = p2;
								}
								if (result) break;
							}
						}
						break;
					default: result = false;
						break;
				}
			}
			return result;
		}
		/// <inheritdoc />
		public override bool IsInsidePolygon(DRAROVEL_ShapePolygon _shape, DRAROVEL_InsideType _itype) {
			DRAROVEL_ShapePolygon shp = this;
			DRAROVEL_Topology top;
			DRAROVEL_ShapePoint shp_pt;
			bool result;
			// Null or empty input on either side gives false before any Topology object is made.
			if (_shape is null || shp.IsEmpty || _shape.IsEmpty) {
				result = false;
				return result;
			}
			top = new DRAROVEL_Topology();
			try {
				switch (_itype) {
					case DRAROVEL_InsideType.Full:
						result = top.Relate(this, _shape, "**F");
						break;
					case DRAROVEL_InsideType.Transitional:
						result = top.Relate(this, _shape, new string('T', 1));
						break;
					case DRAROVEL_InsideType.Partial:
						// Partial tests a temporary point shape at this polygon's centroid, in
						// _shape's layer, with the same mask as Full, so only where the centroid
						// falls matters; the point shape is freed right after.
						shp_pt = new DRAROVEL_ShapePoint(null, null, false, -1, _shape.Layer);
						shp_pt.AddPart();
						shp_pt.AddPoint(Centroid());
						result = top.Relate(shp_pt, _shape, "**F");
						{
						object _temp1 = shp_pt; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); shp_pt = (DRAROVEL_ShapePoint)_temp1;
						}
						break;
					default: result = false;
						break;
				}
			}
			finally
			{
				{
				// The Topology object is freed in every case, even when Relate throws.
				object _temp1 = top; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); top = (DRAROVEL_Topology)_temp1;
				}
			}
			return result;
		}
		/// <inheritdoc />
		public override bool IsCommonPoint(DRAROVEL_Shape _shape) {
			DRAROVEL_ShapePolygon shp = this;
			int i, j, cnt, pcnt, intrscts;
			DRAROVEL_Point p1, p2, p;
			bool result;

			if (shp.IsEmpty || _shape.IsEmpty) {
				result = false;
				return result;
			}
			result = false;
			switch (_shape.ShapeType) {
				case DRAROVEL_ShapeType.Polygon:
				case DRAROVEL_ShapeType.Arc:
					// Polygons and arcs delegate to _shape's Partial check against this polygon,
					// which looks at _shape's centroid.
					if (_shape.IsInsidePolygon(this, DRAROVEL_InsideType.Partial)) result = true;
					break;
				case DRAROVEL_ShapeType.Point:
				case DRAROVEL_ShapeType.MultiPoint:
					intrscts = 0;
					// Only part 0 of _shape is read.
					cnt = _shape.GetPartSize(0);
					for (int _i = 0; _i <= cnt - 1; _i++) {
						i = _i;
						p = _shape.GetPoint(0, i);
						pcnt = GetPartSize(0);
						for (int _j = 0; _j <= pcnt - 2; _j++) {
							j = _j;
							p1 = GetPoint(0, j);
							p2 = GetPoint(0, j + 1);
							// Ray casting against the first part of this polygon: an edge counts
							// when p.Y lies in its half-open Y range and its crossing X is right
							// of p. The half-open range excludes horizontal edges, so the division
							// never sees p2.Y equal to p1.Y, and a vertex on the ray is counted
							// once.
							if ((((p1.Y <= p.Y) && (p.Y < p2.Y)) ||
								((p2.Y <= p.Y) && (p.Y < p1.Y))) &&
								(p.X < (p2.X - p1.X) * (p.Y - p1.Y) / (p2.Y - p1.Y) + p1.X))
								intrscts += 1;
						}
						// An odd crossing count returns true at once.
						if ((intrscts) % (2) == (1)) {
							result = true;
							return result;
						}
						
					}
					break;
				default: result = false;
					break;
			}
			return result;
		}
		/// <inheritdoc />
		public override string ExportToGML() {
			// Each export method only hands this polygon to the matching GeometryFactory routine.
			string result = DRAROVEL_GeometryFactory.GisExportPolygonToGML(this);
			return result;
		}
		/// <inheritdoc />
		public override string ExportToEWKT() {
			string result = DRAROVEL_GeometryFactory.GisExportPolygonToEWKT(this);
			return result;
		}
		/// <inheritdoc />
		public override void ExportToEWKB(ref object _ewkb) {
			DRAROVEL_GeometryFactory.GisExportPolygonToEWKB((DRAROVEL_Shape)(this ), ref _ewkb );
		}
		/// <inheritdoc />
		public override string ExportToWKT() {
			string result = DRAROVEL_GeometryFactory.GisExportPolygonToWKT(this);
			return result;
		}
		/// <inheritdoc />
		public override void ExportToWKB(ref object _wkb) {
			DRAROVEL_GeometryFactory.GisExportPolygonToWKB(this, ref _wkb );
		}
		/// <inheritdoc />
		public override void ExportToGDO(ref object _gdo) {
			DRAROVEL_GeometryFactory.GisExportPolygonToGDO(this, ref _gdo );
		}
		/// <inheritdoc />
		public override void ExportToVAR(ref object _var) {
			DRAROVEL_GeometryFactory.GisExportPolygonToVAR(this, ref _var );
		}
		public override string ExportToJSON() {
			string result = DRAROVEL_GeometryFactory.GisExportPolygonToJSON(this);
			return result;
		}
		/// <summary>
		/// Split the shape into outer borders or outer borders with holes.
		/// </summary>
		/// <param name="_keep_holes">
		/// <c>true</c> to return outer borders with holes , <c>false</c> to return outer borders without holes
		/// </param>
		/// <returns>
		/// DRAROVEL_ShapeList with outer outer borders.
		/// </returns>
		public DRAROVEL_ShapeList Split( bool _keep_holes ) {
			DRAROVEL_ShapePolygon shp = this;
			int i, j, cnt, status;
			DRAROVEL_Shape border;
			DRAROVEL_Topology top;
			int hw = 0;
			int hc = 0;
			int hidx;
			DRAROVEL_ShapeList result;
			// Without _keep_holes the base Split runs instead.
			if (!_keep_holes) {
				result = shp.Split();
				return result;
			}
			border = null;
			hidx = 0;
			cnt = GetNumParts();
			top = new DRAROVEL_Topology();
			try {
				result = new DRAROVEL_ShapeList(true);
				this.Lock(DRAROVEL_Lock.Projection);
				for (i = 0; i <= cnt - 1; i++) {
					if (GetPartSize(i) <= 0) continue;
					// PartStatus classifies part i: status 0 or 1 starts a new border, and every
					// other part with status -1 whose reported index hc equals i is appended to it
					// with copyPart's second argument true. The previous border is added to result
					// before copyPart replaces it.
					status = top.PartStatus(this, i, ref hw);
					if ((status == 0) || (status == 1)) {
						hidx = i;
						if (border != null) {
							result.Add(border);
						}
						shp.copyPart(i, false, ref border);
						for (j = 0; j <= cnt - 1; j++) {
							if (j == i) continue;
							status = top.PartStatus(this, j, ref hc);
							if ((status == -1) && (hc == hidx)) {
								shp.copyPart(j, true, ref border);
							}
						}
					}
					// The last border is added once the last part index is reached.
					if (i == cnt - 1) {
						result.Add(border);
					}
				}
				this.Unlock();
			}
			finally
			{
				object _temp1 = top; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); top = (DRAROVEL_Topology)_temp1;
			}
			return result;
		}
		/// <summary>
		/// Convert an TObjectList of polyline edges into polygon.
		/// </summary>
		/// <remarks>
		/// Polylines should not intersect each other otherwise incorrect results
		/// are possible. If TObjectList contains any object than DRAROVEL_ShapePolyline
		/// those objects will be ignored.
		/// </remarks>
		/// <param name="_edges">
		/// TObjectList with polylines
		/// </param>
		/// <param name="_tolerance">
		/// distance tolerance between polylines
		/// </param>
		public void BuildFromEdges( LorlaRel.RTL.TObjectList<object> _edges , double _tolerance ) {
			DRAROVEL_ShapePolygon shp = this;
			// Builds a polygon from the edges within _tolerance into res, in this shape's layer;
			// its parts are then copied into this shape.
			DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(_edges, DRAROVEL_ShapeType.Polygon, _tolerance, null, null, false, -1, shp.Layer, true);
			// Projection lock keeps res coordinates unprojected, and the same lock on this shape
			// makes AddPoint below add them without unprojecting again.
			res.Lock(DRAROVEL_Lock.Projection);
			this.Lock(DRAROVEL_Lock.Projection);
			try {
				// Reset clears this shape first, so a result of another type leaves it empty; 3D
				// shapes copy 3D points.
				Reset();
				if (__Global.IsSameType(res, this)) {
					for (int i = 0; i <= res.GetNumParts() - 1; i++) {
						this.AddPart();
						for (int j = 0; j <= res.GetPartSize(i) - 1; j++) {
							if (this.FShape3D) this.AddPoint3D(res.GetPoint3D(i, j));
							else this.AddPoint(res.GetPoint(i, j));
						}
					}
				}
			}
			finally
			{
				this.Unlock();
				res.Unlock();
				{
					// res is freed after both locks are released, even if copying throws.
					object _temp1 = res; LorlaRel.RTL.__Global.FreeObject( ref _temp1 ); res = (DRAROVEL_Shape)_temp1;
				}
			}
		}
		public override void UpdatePoint(int _part, int _pos, DRAROVEL_Point _ptg) {
			DRAROVEL_ShapePolygon shp = this;
			// 3D shapes forward to UpdatePoint3D and 3D calls on 2D shapes come back here, so each
			// call ends in the branch matching FShape3D.
			if (FShape3D) UpdatePoint3D(_part, _pos, __Global.GisPoint3DFrom2D(_ptg));
			else {
				try {
					DRAROVEL_Point pt = _ptg;
					// Below the Projection lock the incoming point is unprojected through the
					// layer before it is stored; completeChange runs even if setPoint throws.
					if (__Global.GisLockLessThan(FLock, DRAROVEL_Lock.Projection) && shp.Layer != null)
						shp.Layer.Unproject_Ref(ref pt);
					this.setPoint(_part, _pos, pt);
				}
				finally
				{
					shp.completeChange(true);
				}
			}
		}
		public override void UpdatePoint3D(int _part, int _pos, DRAROVEL_Point3D _ptg) {
			DRAROVEL_ShapePolygon shp = this;
			if (FShape3D) {
				try {
					DRAROVEL_Point3D pt = _ptg;
					// Same unprojection rule as UpdatePoint, using the 3D call.
					if (__Global.GisLockLessThan(FLock, DRAROVEL_Lock.Projection) && shp.Layer != null)
						shp.Layer.Unproject3D_Ref(ref pt);
					this.setPoint3D(_part, _pos, pt);
				}
				finally
				{
					shp.completeChange(true);
				}
			}
			else UpdatePoint(_part, _pos, __Global.GisPoint2DFrom3D(_ptg));
		}
		/// <inheritdoc />
		public override void AddPoint( DRAROVEL_Point _ptg ) {
			DRAROVEL_ShapePolygon _shp = this;
			if(FShape3D) {
				AddPoint3D( __Global.GisPoint3DFrom2D(_ptg) ) ;
				return;
			}
			// Appends _ptg to the last part, unprojecting it by the same lock rule as UpdatePoint.
			// With no lock the part is closed after every call, by appending its first point again
			// when the new point differs from it; under any lock each point is appended once and
			// no closing copy is added.
			_shp.Modify( ) ;
			FIsFixed = false;
			try {
				DRAROVEL_Point pt = _ptg ;
				if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection) && _shp.Layer != null )
					_shp.Layer.Unproject_Ref( ref pt ) ;
				DRAROVEL_Point p ;
				int p_index = GetNumParts()-1 ;
				// On an empty part an unlocked shape gets the point twice, a one-point closed
				// ring.
				if ( GetPartSize( p_index ) == 0 ) {
					setPoint( p_index , -1, pt ) ;
					if ( FLock == DRAROVEL_Lock.None ) {
						// set direction
						setPoint( p_index , -1, pt ) ;
					}
					return;
				}
				DRAROVEL_Lock orgLock = FLock ;
				FLock = DRAROVEL_Lock.Projection;
				// The first point is read under the Projection lock so it is in the same stored
				// form as pt; the comparison and the re-append below rely on that.
				p = GetPoint(p_index, 0) ;
				FLock = orgLock ;
				// The call on FParts runs when the shape is unlocked or the last part is already
				// closed, before the new point is appended.
				if ( FLock == DRAROVEL_Lock.None || !in_edit )
					FParts.Dec( 36 ) ;
				setPoint( p_index , -1, pt ) ;
				if ( FLock == DRAROVEL_Lock.None && !__Global.GisIsSamePoint( p, pt ) ) {
					// set direction
					setPoint( p_index , -1, p ) ;
				}
			}
			finally
			{
				_shp.completeChange( true );
			}
		}
		/// <inheritdoc />
		public override void AddPoint3D( DRAROVEL_Point3D _ptg ) {
			DRAROVEL_ShapePolygon _shp = this;
			// 3D version of AddPoint; 2D shapes receive the point through AddPoint with Z and M
			// dropped.
			if(FShape3D) {
				_shp.Modify( ) ;
				FIsFixed = false;
				try {
					DRAROVEL_Point3D pt = _ptg ;
					if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection) && _shp.Layer != null )
						_shp.Layer.Unproject3D_Ref( ref pt ) ;
					DRAROVEL_Point3D p ;
					int p_index = GetNumParts()-1 ;
					if ( GetPartSize( p_index ) == 0 ) {
						setPoint3D( p_index , -1, pt ) ;
						if ( FLock == DRAROVEL_Lock.None ) {
							// set direction
							setPoint3D( p_index , -1, pt ) ;
						}
						return;
					}
					DRAROVEL_Lock orgLock = FLock ;
					FLock = DRAROVEL_Lock.Projection;
					p = GetPoint3D(p_index, 0);
					FLock = orgLock ;
					if ( FLock == DRAROVEL_Lock.None || !in_edit )
						FParts.Dec( 36 ) ;
					setPoint3D( p_index , -1, pt ) ;
					if ( FLock == DRAROVEL_Lock.None && !__Global.GisIsSamePoint3D( p, pt ) ) {
						// set direction
						setPoint3D( p_index , -1, p ) ;
					}
				}
				finally
				{
					_shp.completeChange( true );
				}
				return;
			}
			AddPoint( __Global.GisPoint2DFrom3D(_ptg) ) ;
		}
		/// <inheritdoc />
		public override DRAROVEL_Shape.MetaClass GetMetaClass() {
			return MetaClass.Instance ;
		}
		/// <summary>
		/// Factory that creates polygons for the shape framework; Instance is the shared object
		/// GetMetaClass returns.
		/// </summary>
		public class MetaClass : DRAROVEL_Shape.MetaClass {
			public static readonly MetaClass Instance = new MetaClass () ;
			protected internal MetaClass() : base() {
			}
			public override Type ActualType() {
				return typeof( DRAROVEL_ShapePolygon ) ;
			}
			public object @new() {
				return new DRAROVEL_ShapePolygon();
			}
			public object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer) {
				return new DRAROVEL_ShapePolygon(_source, _ptr, _mapped, _uid, _layer);
			}
			public override object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer, DRAROVEL_DimensionType _dim) {
				return new DRAROVEL_ShapePolygon(_source, _ptr, _mapped, _uid, _layer, _dim);
			}
			public override object @new(DRAROVEL_DimensionType _dim) {
				return new DRAROVEL_ShapePolygon(_dim);
			}
		}
		/// <summary>
		/// Working state of one 2D clipping run, passed by ref so clipSegment and addClippedPart
		/// update the same copy: p1 and p2 are the current edge, out_pts with idx the vertices
		/// emitted for the current ring, and res the polygon being built.
		/// </summary>
		internal struct ClipState {

			/// <summary>
			/// Twice the signed area of the most recent part; tot_s2area holds the sum over all
			/// parts.
			/// </summary>
			public double part_s2area;
			public DRAROVEL_Shape res;
			public DRAROVEL_Point p1;
			public DRAROVEL_Point[] out_pts;
			public int idx;
			public DRAROVEL_Point p2;
			public double tot_s2area;
			public DRAROVEL_Extent _extent;
		}
		/// <summary>
		/// Same fields as ClipState, holding 3D points.
		/// </summary>
		internal struct ClipState3D {

			public double part_s2area;
			public DRAROVEL_Shape res;
			public DRAROVEL_Point3D p1;
			public DRAROVEL_Point3D[] out_pts;
			public int idx;
			public DRAROVEL_Point3D p2;
			public double tot_s2area;
			public DRAROVEL_Extent _extent;
		}
		/// <summary>
		/// Creates an empty, unmapped polygon with no layer and Unknown dimension.
		/// </summary>
		public DRAROVEL_ShapePolygon()
			: this(null, null, false, -1, null, DRAROVEL_DimensionType.Unknown) {
		}
		/// <param name="_source">
		/// source shape
		/// </param>
		/// <param name="_ptr">
		/// initial stream used to read from
		/// </param>
		/// <param name="_mapped">
		/// <c>true</c> if shape is mapped;
		/// <c>false</c> otherwise
		/// </param>
		/// <param name="_uid">
		/// shape <see cref="DRAROVEL_Uid"/> (-1 if UID is to be automatically calculated)
		/// </param>
		/// <param name="_layer">
		/// layer to which this shape belongs
		/// </param>
		public DRAROVEL_ShapePolygon(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer) :
			this(_source, _ptr, _mapped, _uid, _layer, DRAROVEL_DimensionType.Unknown) {
		}
		public DRAROVEL_ShapePolygon(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer, DRAROVEL_DimensionType _dim) :
			base(_source, _ptr, _mapped, _uid, _layer, _dim) {
			// Every constructor ends here, so every polygon is tagged Polygon.
			FShapeType = DRAROVEL_ShapeType.Polygon;
		}
		public DRAROVEL_ShapePolygon( DRAROVEL_DimensionType _dim )
			: this( null, null, false, -1, null, _dim ) {
		}

	}
}
//------------------------------------------------------------------------------
// End of file DalnoTec.cs
//------------------------------------------------------------------------------
