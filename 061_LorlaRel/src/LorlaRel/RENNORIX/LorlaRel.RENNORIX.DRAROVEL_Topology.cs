/*
 * Builds buffer polygons and offset lines around shapes, and tests spatial relations between two
 * shapes against DE-9IM patterns. MakeBuffer and MakeOffsetLine share one pipeline. Each clones
 * the input and turns every segment or point into a small polygon held in a state object. It
 * unions those polygons in chunks of about a thousand points, then unions the chunk results again
 * in groups of five. Finally it either combines the result with the original polygon or turns it
 * into a line or polygon shape. Both methods report progress through FProgressPos, FProgressMax
 * and FProgressPending, and check FAbort after each chunk. Relate orders the two shapes by type,
 * transposes the pattern when needed and dispatches to a type-specific method; the named
 * predicates pass fixed patterns to it.
 */
#pragma warning disable 1591
using System;
using System.IO.Compression;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Topology : 
		DRAROVEL_ObjectDisposable
	{
	#region  Public
		/// <summary>
		/// Returns a new polygon around _shp at distance _dist. It returns null when the clone
		/// fails, when non-polygon input has a negative distance, or when the work is aborted; a
		/// zero distance returns a copy. For polygons the sign of _dist picks Union or Difference
		/// at the end. A _pi2_points value below 1 falls back to 9, and _fixshape only has effect
		/// on polygons.
		/// </summary>
		public DRAROVEL_Shape MakeBuffer(
			DRAROVEL_Shape _shp,
			double _dist,
			int _pi2_points,
			bool _fixshape
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			// MakeBufferState carries the circle tables, distance, current and next point and the
			// working polygon, and is passed by ref to the static helpers RpPn, LpP9 and
			// AddCircleReversed.
			LorlaRel.RENNORIX.DRAROVEL_Topology.MakeBufferState tmp_obj;
			tmp_obj = new  LorlaRel.RENNORIX.DRAROVEL_Topology.MakeBufferState();
			LorlaRel.RENNORIX.DRAROVEL_Topology.MakeBufferState data = tmp_obj;
			DRAROVEL_ShapePolygon new_shape;
			int i;
			int j;
			int parts_num;
			int pts_num;
			int num_pts;
			int pts_threshold;
			int k;
			int all;
			bool first_point;
			bool single_point;
			DRAROVEL_ShapePolygon shp_pol;
			DRAROVEL_ShapeList shp_list;
			DRAROVEL_ShapeList uni_list;
			DRAROVEL_ShapeList tmp_list;
			DRAROVEL_ShapePolygon shp;
			DRAROVEL_ShapePolygon bufshp;
			bool do_union;
			int uni_step;
			int uni_start;
			int uni_end;
			int uni_list_count;
			long num_of_points;
			DRAROVEL_Shape shp2;
			new_shape = null;
			DRAROVEL_Shape Result = null;
			// FixShape and every point read below act on this clone rather than on _shp.
			shp2 = src.CloneShape(_shp);
			if (shp2 == null) {
				return Result;
			}

			try {

				// buffer of zero radius
				if (_dist == 0) {
					// A copy is returned because shp2 itself is freed in the finally block.
					Result = shp2.CreateCopy();
					return Result;
				}

				num_of_points = shp2.GetNumPoints();
				LorlaRel.RENNORIX.DRAROVEL_Topology src2 = this;
				src2.FProgressPos=0;
				LorlaRel.RENNORIX.DRAROVEL_Topology src3 = this;
				// The progress budget is three units per input point, so 400 points give
				// FProgressMax 1200; later steps set FProgressPending against this total.
				src3.FProgressMax=(int)(3*(num_of_points));

				shp_list = new DRAROVEL_ShapeList(false);


				// Polygons take the absolute distance because the sign is applied later by
				// choosing Union or Difference. Other shape types have no inside to shrink, so a
				// negative distance returns null.
				if (shp2.ShapeType == DRAROVEL_ShapeType.Polygon) { // normal Polygon
					data.dist = Math.Abs(_dist);
				} else { // Arc
					if (_dist < 0) {
						return Result;
					}
					data.dist = _dist;
				}

				if( (_fixshape==true) && (shp2.ShapeType == DRAROVEL_ShapeType.Polygon) ) { // fix the shape
					src.FixShape(shp2);
				}

				// The working polygon inherits Layer and Dimension from the input. It is refilled
				// for each step, added to shp_list and then replaced by a copy, so the listed
				// instance is not overwritten by the next step.
				data.polygon = new DRAROVEL_ShapePolygon( null,
				                         null,
				                         false,
				                         0,
				                         shp2.Layer,
				                         shp2.Dimension
				                       ) ;

				if (_pi2_points < 1) {
					data.pi2_points = 9;
				} else {
					data.pi2_points = _pi2_points;
				}

				// The table sizes follow pi2_points: with the default 9, shp_buf gets 41 entries,
				// full_circle 39 and pipoints is 18. The resize must come before RpPn, which
				// receives the state holding these arrays.
				System.Array.Resize(ref data.shp_buf, (4 * data.pi2_points + 3) + 2);
				System.Array.Resize(ref data.full_circle, 4 * data.pi2_points + 3);
				data.pipoints = 2 * data.pi2_points;

				DRAROVEL_Topology.RpPn(ref data);

				parts_num = shp2.GetNumParts();

				// Chunk results are collected in uni_list only when the input has several parts or
				// more than 1000 points; otherwise the single UnionOnList result in new_shape is
				// used directly.
				uni_list = null;
				do_union = false;

				// prepare list for incremental union of the shapes
				if (parts_num > 1) {
					// multipart shape
					uni_list = new DRAROVEL_ShapeList(false);
					do_union = true;
				} else {
					// single original shape with more then 1000 points
					if (shp2.GetNumPoints() > 1000) {
						uni_list = new DRAROVEL_ShapeList(false);
						do_union = true;
					}
				}

				// main processing

				for (i = 0; i < parts_num; i++) {

					// A part of n points gives pts_num = n - 2, the index of the last segment
					// start, because step k reads points k and k+1. A negative value means fewer
					// than two points. Polygons skip such parts; other types accept only a
					// one-point part (pts_num -1), handled as a single step.
					pts_num = shp2.GetPartSize(i) - 2;
					single_point = false;

					if (pts_num < 0) {
						// point shape
						if ((shp2.ShapeType == DRAROVEL_ShapeType.Polygon) || (pts_num != -1)) {
							continue;
						}
						single_point = true;
						pts_num = 0;
					}

					// Parts are split into chunks of roughly 1000 steps. For pts_num 2500:
					// pts_threshold = 3500/1000 - 1 = 2 and uni_step = 2503/3 = 834, giving chunks
					// 0..833, 834..1667 and 1668..2500. A pts_num below 1000 gives pts_threshold 0
					// and one chunk of pts_num+1 steps.
					pts_threshold = ((pts_num + 1000) / 1000) - 1;
					if (pts_threshold == 0) {
						uni_step = pts_num + 1;
					} else {
						uni_step = (pts_num + pts_threshold + 1) / (pts_threshold + 1);
					}

					first_point = false;
					uni_start = 0;
					all = pts_threshold + 1 ;

					for (j = 0; j < all; j++) {
						// The last chunk is clipped to pts_num so the remainder of the integer
						// division is still covered.
						if ((pts_num - uni_start) > (uni_step-1)) {
							uni_end = uni_step + uni_start - 1;
						} else {
							uni_end = pts_num;
						}

						for (k = uni_start; k <= uni_end; k++) {
							// Only the first step of a part reads ptg directly; later steps reuse
							// the previous ptg_next, so each point is fetched once. For
							// non-polygons the starting point also gets its own AddCircleReversed
							// polygon.
							if (!first_point) {
								first_point = true;
								data.ptg = shp2.GetPoint(i, k);
								if (shp2.ShapeType != DRAROVEL_ShapeType.Polygon) {
									// first point of the buffer circle
									data.polygon.Lock(DRAROVEL_Lock.Extent);
									data.polygon.Reset();
									data.polygon.AddPart();
									DRAROVEL_Topology.AddCircleReversed(ref data, data.polygon);
									data.polygon.Unlock();
									shp_list.Add(data.polygon);
									data.polygon = (DRAROVEL_ShapePolygon)data.polygon.CreateCopy();
								}
							} else {
								data.ptg = data.ptg_next;
							}

							// Lines and polygons get one segment polygon per step from LpP9, and a
							// false return adds nothing for that step. A one-point part stops
							// after its single step.
							if (shp2.ShapeType != DRAROVEL_ShapeType.MultiPoint) {
								if (k <= pts_num) {
									data.ptg_next = shp2.GetPoint(i, k + 1);
									data.polygon.Lock(DRAROVEL_Lock.Extent);
									data.polygon.Reset();
									data.polygon.AddPart();
									if (!DRAROVEL_Topology.LpP9(ref data)) {
										continue;
									}
									data.polygon.Unlock();
									shp_list.Add(data.polygon);
									data.polygon = (DRAROVEL_ShapePolygon)data.polygon.CreateCopy();
									if (single_point) {
										break;

									}
								}
							} else {
								// multipoint
								data.ptg = shp2.GetPoint(i, k + 1);
								// MultiPoint shapes get one AddCircleReversed polygon per step,
								// built around the point read for that step.
								data.polygon.Lock(DRAROVEL_Lock.Extent);
								data.polygon.Reset();
								data.polygon.AddPart();
								DRAROVEL_Topology.AddCircleReversed(ref data, data.polygon);
								data.polygon.Unlock();
								shp_list.Add(data.polygon);
								data.polygon = (DRAROVEL_ShapePolygon)data.polygon.CreateCopy();
							}
						}

						// Pending progress for a chunk is its step count, set before that chunk's
						// union.
						FProgressPending = uni_end - uni_start;

						// The chunk's polygons are merged into one shape, which is kept in
						// uni_list only when chunked union is on. The listed inputs are freed
						// either way, and the list is cleared for the next chunk.
						new_shape = src.UnionOnList(shp_list, false) as DRAROVEL_ShapePolygon;

						if (do_union && (new_shape != null)) {
							uni_list.Add(new_shape);
						}

						for (k = shp_list.Count - 1; k >= 0; k--) {
							LorlaRel.RTL.__Global.FreeObjectNotNil(shp_list[k]);
						}

						uni_start = uni_start + uni_step;
						shp_list.Clear();

						// FAbort signals that the operation was aborted. Every list and the working
						// polygon are freed, and the method returns null.
						if (FAbort) {
							break;
						}
					}

					// perform breaking

					if (FAbort) {
						if (uni_list != null)
						for (k = uni_list.Count - 1; k >= 0; k--) {
							LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);
						}

						// FreeObject takes its argument by ref as object, so each reference goes
						// through an object temporary and is cast back, storing whatever
						// FreeObject leaves in it.
						object tmpVar_0 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_0);
						uni_list = (DRAROVEL_ShapeList)tmpVar_0;

						object tmpVar_1 = shp_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_1);
						shp_list = (DRAROVEL_ShapeList)tmpVar_1;

						object tmpVar_2 = data.polygon;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_2);
						data.polygon = (DRAROVEL_ShapePolygon)tmpVar_2;

						return Result;
					}
				}

				// After the last step the working polygon is a fresh copy that sits in no list, so
				// it is freed here.
				object tmpVar_3 = data.polygon;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_3);
				data.polygon = (DRAROVEL_ShapePolygon)tmpVar_3;

				if (do_union) {

					// In the second stage, when there are more than five chunk results they are
					// merged in groups of five into tmp_list, which then replaces uni_list. With
					// 12 results, pts_threshold = 16/5 = 3 groups: k runs 0..4, 5..9 and 10..11
					// and reads uni_list[11-k], so the groups are items 11..7, 6..2 and 1..0.
					uni_list_count = 5;

					if ((uni_list_count > 1) && (uni_list.Count > uni_list_count)) {
						num_pts = uni_list.Count;

						pts_threshold = (num_pts + uni_list_count - 1) / uni_list_count;

						if (pts_threshold == 0) {
							uni_step = num_pts;
						} else {
							uni_step = uni_list_count;
						}

						uni_start = 0;
						tmp_list = new DRAROVEL_ShapeList(false);

						all = pts_threshold ;

						for (j = 0; j < all; j++) {
							if ((num_pts - uni_start) > uni_step) {
								uni_end = uni_step + uni_start ;
							} else {
								uni_end = num_pts;
							}

							for (k = uni_start; k <= (uni_end - 1); k++) {
								shp_list.Add(uni_list[num_pts - k - 1]);
							}

							// FProgressPending is set to the progress increment reported for the next step,
							// and FProgressMax was sized as three steps per input point.
							FProgressPending = (int)(num_of_points / pts_threshold);

							// After an abort the remaining groups are still walked and their
							// inputs freed, but no union runs, so nothing more reaches tmp_list.
							if (!FAbort) {
								new_shape = src.UnionOnList(shp_list, false) as DRAROVEL_ShapePolygon;
							} else {
								new_shape = null;
							}

							if (new_shape != null) {
								tmp_list.Add(new_shape);
							}

							for (k = 0; k <= shp_list.Count - 1; k++) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(shp_list[k]);
							}

							shp_list.Clear();

							uni_start = uni_start + uni_step;
						}

						// The items of uni_list were already freed through shp_list, so only the
						// references are cleared before the list itself is freed.
						uni_list.Clear();
						object tmpVar_4 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_4);
						uni_list = (DRAROVEL_ShapeList)tmpVar_4;
						uni_list = tmp_list;
					}
				}

				object tmpVar_5 = shp_list;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_5);
				shp_list = (DRAROVEL_ShapeList)tmpVar_5;

				// new_shape holds the result of the last UnionOnList call. When it is null no
				// result is built, any remaining chunk results are freed below, and Result stays
				// null.
				if (new_shape != null) {

					if (shp2.ShapeType == DRAROVEL_ShapeType.Polygon) {
						if (do_union) {
							// The original polygon is combined with each merged piece in turn:
							// Union grows it for a positive distance and Difference cuts the ring
							// away for a negative one. shp starts as shp2, which the finally block
							// frees, so the previous shp is freed only from j = 1 on.
							shp = shp2 as DRAROVEL_ShapePolygon;
							for (j = 0; j <= (uni_list.Count - 1); j++) {
								// The last piece takes all remaining progress, so the pending
								// total matches FProgressMax.
								if (j == uni_list.Count - 1) { // last point
									FProgressPending = FProgressMax - FProgressPos;
								} else {
									FProgressPending = (int)(num_of_points / uni_list.Count);
								}

								shp_pol = uni_list[j] as DRAROVEL_ShapePolygon;
								if (shp_pol == null) {
									continue;
								}

								if (_dist > 0) { // union
									bufshp = src.CombinePolygons(shp, shp_pol, DRAROVEL_TopologyCombineType.Union) as DRAROVEL_ShapePolygon;
								} else {
									if (shp != null) {
										bufshp = src.CombinePolygons(shp, shp_pol, DRAROVEL_TopologyCombineType.Difference) as DRAROVEL_ShapePolygon;
									} else {
										bufshp = null;
									}
								}

								object tmpVar_6 = shp_pol;
								LorlaRel.RTL.__Global.FreeObject(ref tmpVar_6);
								shp_pol = (DRAROVEL_ShapePolygon)tmpVar_6;

								if (j > 0) {
									object tmpVar_7 = shp;
									LorlaRel.RTL.__Global.FreeObject(ref tmpVar_7);
									shp = (DRAROVEL_ShapePolygon)tmpVar_7;
								}

								shp = bufshp;
							} // for

							uni_list.Clear();
							object tmpVar_8 = uni_list;
							LorlaRel.RTL.__Global.FreeObject(ref tmpVar_8);
							uni_list = (DRAROVEL_ShapeList)tmpVar_8;
							// Result is the last combined polygon; every piece was freed inside
							// the loop, so Clear only drops references.
							Result = shp;

						} else {
							// Without chunked union, the single merged ring is combined once with
							// the whole original polygon.
							FProgressPending = FProgressMax - FProgressPos;
							if (_dist > 0) {
								Result = src.CombinePolygons(shp2 as DRAROVEL_ShapePolygon, new_shape, DRAROVEL_TopologyCombineType.Union);
							} else {
								Result = src.CombinePolygons(shp2 as DRAROVEL_ShapePolygon, new_shape, DRAROVEL_TopologyCombineType.Difference);
							}

							// CombinePolygons can return its second argument, and new_shape is freed only
							// when it was not returned.
							if (Result != new_shape) {
								new_shape.Reset();
								object tmpVar_9 = new_shape;
								LorlaRel.RTL.__Global.FreeObject(ref tmpVar_9);
								new_shape = (DRAROVEL_ShapePolygon)tmpVar_9;
							}
						}
					} else { // Arc
						// For non-polygon input the buffer is just the union of all pieces, so the
						// final union is rebuilt from every chunk result and those results are
						// freed.
						if (do_union) {
							new_shape = src.UnionOnList(uni_list, false) as DRAROVEL_ShapePolygon;

							for (k = uni_list.Count - 1; k >= 0; k--) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);
							}

							object tmpVar_10 = uni_list;
							LorlaRel.RTL.__Global.FreeObject(ref tmpVar_10);
							uni_list = (DRAROVEL_ShapeList)tmpVar_10;

						}

						// A new polygon with the input's Layer and Dimension receives the parts of
						// the union through CopyParts, and the union itself is then freed.
						Result = new DRAROVEL_ShapePolygon( null, null, false,
						                                            0, shp2.Layer, shp2.Dimension );

						src.CopyParts(Result, new_shape );

						new_shape.Reset();
						object tmpVar_11 = new_shape;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_11);
						new_shape = (DRAROVEL_ShapePolygon)tmpVar_11;

					}

				} else {

					// With no final union, any chunk results still listed are freed here.
					if (uni_list != null) {
						if (uni_list.Count > 0) {
							for (k = uni_list.Count - 1; k >= 0; k--) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);

							}
						}

						object tmpVar_12 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_12);
						uni_list = (DRAROVEL_ShapeList)tmpVar_12;
					}
				}

				// The closing busy event passes -1 for both positions, together with the abort
				// flag.
				if (FBusyEvent != null) {
					FBusyEvent.Invoke(this, new DRAROVEL_BusyEventArgs((long)-1, (long)(-1), FAbort));
				}
			} finally {
				// CloneShape returns a working copy of the input, and that copy is freed on every exit
				// path, including the early returns.
				object tmpVar_13 = shp2;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_13);
				shp2 = (DRAROVEL_Shape)tmpVar_13;
			}
			return Result;
		}

		/// <summary>
		/// Delegates to the three-argument overload with bevel joins.
		/// </summary>
		public DRAROVEL_Shape MakeOffsetLine(
			DRAROVEL_Shape _shp,
			double _dist
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			DRAROVEL_Shape Result = src.MakeOffsetLine( _shp, _dist, DRAROVEL_JoinType.Bevel );
			return Result;
		}

		/// <summary>
		/// Builds an offset at distance _dist using the given join type; a zero distance returns a
		/// copy and a failed clone returns null. The sign of _dist sets line_on_left, and for
		/// polygons it also picks Union or Difference at the end.
		/// </summary>
		public DRAROVEL_Shape MakeOffsetLine(
			DRAROVEL_Shape _shp,
			double    _dist,
			DRAROVEL_JoinType _jointype
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			LorlaRel.RENNORIX.DRAROVEL_Topology.OffsetLineState tmp_obj;
			tmp_obj = new  LorlaRel.RENNORIX.DRAROVEL_Topology.OffsetLineState();
			LorlaRel.RENNORIX.DRAROVEL_Topology.OffsetLineState data = tmp_obj;
			int j, k, pts_threshold, all, uni_start, uni_end, uni_step, num_of_output_parts;
			bool first_point, single_point, do_union;
			DRAROVEL_ShapeList shp_list, uni_list, tmp_list;
			DRAROVEL_ShapePolygon shp, shp_pol, bufshp;
			int uni_list_count;
			long num_of_points;
			bool one_ring;
			// The input is stored as FShapeA and FShapeB is cleared before FreeGraphs runs. This is the same
			// pair of fields that Relate fills.
			data.topology = this; // initialization for data
			one_ring = false;
			src.FShapeA = _shp;
			src.FShapeB = null;
			src.FreeGraphs();
			// default values for Offset processing
			data.pi2_points = 9;
			DRAROVEL_JoinType jointype = _jointype;

			DRAROVEL_Shape Result = null;
			// ioshp is held in the state so the segment builders and TraceOffsetLine can read the
			// input; it is freed in the finally block.
			data.ioshp = src.CloneShape( _shp );
			if ( data.ioshp == null ) {
				return Result;
			}

			try {
				if (_dist == 0) {
					// zero size requested
					Result = data.ioshp.CreateCopy();
					return Result;
				}

				num_of_points = data.ioshp.GetNumPoints();
				src.FProgressPos=0;
				src.FProgressMax=(int)(3*(num_of_points));

				shp_list = new DRAROVEL_ShapeList(false);

				data.dist = Math.Abs(_dist);

				data.polygon = new DRAROVEL_ShapePolygon( null,
				                                      null,
				                                      false,
				                                      0,
				                                      data.ioshp.Layer,
				                                      data.ioshp.Dimension
				                                    ) ;

				System.Array.Resize(ref data.shp_buf, (4 * data.pi2_points + 3) + 2);
				System.Array.Resize(ref data.full_circle, 4 * data.pi2_points + 3);
				data.pipoints = 2 * data.pi2_points;

				DRAROVEL_Topology.PrepareCircle(ref data);

				data.num_parts = data.ioshp.GetNumParts();

				uni_list = null;
				do_union = false;

				// data.dist is always the absolute value, so the side of the offset is carried
				// only by this flag.
				if (_dist < 0) {
					data.line_on_left = false;
				} else {
					data.line_on_left = true;
				}

				// prepare list for incremental union of the shapes
				if (data.num_parts > 1) {
					// multipart shape
					uni_list = new DRAROVEL_ShapeList(false);
					do_union = true;
				} else {
					// single original shape with more then 1000 points
					if (data.ioshp.GetNumPoints() > 1000) {
						uni_list = new DRAROVEL_ShapeList(false);
						do_union = true;
					}
				}

				// main processing
				for (data.part_no = 0; data.part_no < data.num_parts; data.part_no++) {
					// Part indexing matches MakeBuffer: max_points_idx is the part size minus 2,
					// and each step joins point_no to point_no+1.
					data.max_points_idx = data.ioshp.GetPartSize(data.part_no) - 2;

					single_point = false;

					if (data.max_points_idx < 0) {
						// point shape
						if ((data.ioshp.ShapeType == DRAROVEL_ShapeType.Polygon) || (data.max_points_idx != -1)) {
							continue;
						}
						single_point = true;
						data.max_points_idx = 0;
					}

					// Chunking matches MakeBuffer: up to 999 segment starts form one chunk, and
					// larger parts split into pts_threshold+1 nearly equal chunks.
					pts_threshold = ((data.max_points_idx + 1000) / 1000) - 1;
					if (pts_threshold == 0) {
						uni_step = data.max_points_idx + 1;
					} else {
						uni_step = (data.max_points_idx + pts_threshold + 1) / (pts_threshold + 1);
					}

					first_point = false;
					// ptg_next is preset to the part's first point before any step runs.
					data.ptg_next = data.ioshp.GetPoint(data.part_no, 0);

					uni_start = 0;

					all = pts_threshold + 1 ;

					for (j = 0; j < all; j++) {

						if ((data.max_points_idx - uni_start) > (uni_step-1)) {
							uni_end = uni_step + uni_start - 1;
						} else {
							uni_end = data.max_points_idx;
						}

						for (data.point_no = uni_start; data.point_no <= uni_end; data.point_no++) {
							if (first_point==false) {
								first_point = true;
								data.ptg = data.ioshp.GetPoint(data.part_no, data.point_no);
								// For non-polygons the working polygon is only reset here; no
								// start polygon is added, unlike in MakeBuffer.
								if (data.ioshp.ShapeType != DRAROVEL_ShapeType.Polygon) {
										// first point of the buffer circle
									data.polygon.Lock(DRAROVEL_Lock.Extent);
									data.polygon.Reset();
									data.polygon.AddPart();
								}
							} else {
								data.ptg = data.ptg_next;
							}

							if (data.point_no <= data.max_points_idx) {
								data.ptg_next = data.ioshp.GetPoint(data.part_no, data.point_no + 1);

								// No segment polygon is built from consecutive points with equal
								// coordinates, which gives no zero-length segments. ptg_next has
								// already advanced, so the next step starts from the repeated
								// point.
								if ((data.ptg_next.X == data.ptg.X) && (data.ptg_next.Y == data.ptg.Y)) {
									continue;
								}
								data.polygon.Lock(DRAROVEL_Lock.Extent);
								data.polygon.Reset();
								data.polygon.AddPart();

								// Each join type has its own segment builder; each writes into
								// data.polygon and reports whether a ring was produced.
								switch (jointype) {
									case DRAROVEL_JoinType.Bevel:
										// With bevel joins, the last segment of an open line uses
										// MakeFlatSegment, to end the line without a join beyond
										// its final vertex.
										if ((data.point_no == data.max_points_idx) && (data.ioshp.ShapeType == DRAROVEL_ShapeType.Arc)) {
											one_ring = DRAROVEL_Topology.MakeFlatSegment(ref data);
										} else {
											one_ring = DRAROVEL_Topology.MakeBevelSegment(ref data);
										}
										break;
									case DRAROVEL_JoinType.Trapeze:
										one_ring = DRAROVEL_Topology.MakeTrimmedSegment(ref data);
										break;
									case DRAROVEL_JoinType.Round:
										one_ring = DRAROVEL_Topology.MakeRoundSegment(ref data);
										break;
									case DRAROVEL_JoinType.Miter:
										one_ring = DRAROVEL_Topology.MakeProlongedSegment(ref data);
										break;
								}

								// When no ring is produced the step adds nothing, and the working
								// polygon is reset again at the next step.
								if (!one_ring) {
									continue;
								}

								data.polygon.Unlock();
								shp_list.Add(data.polygon);

								data.polygon = (DRAROVEL_ShapePolygon)data.polygon.CreateCopy();

								if (single_point) {
									break;
								}
							}
						}

						FProgressPending = uni_end - uni_start;

						// Chunk unions are stored in data.ushp, the field that the later stages
						// and TraceOffsetLine work on.
						data.ushp = src.UnionOnList(shp_list, false) as DRAROVEL_ShapePolygon;

						if (do_union && (data.ushp != null)) {
							uni_list.Add(data.ushp);
						}

						for (k = shp_list.Count - 1; k >= 0; k--) {
							LorlaRel.RTL.__Global.FreeObjectNotNil(shp_list[k]);
						}

						uni_start = uni_start + uni_step;
						shp_list.Clear();

						if (FAbort) {
							break;
						}
					}

					if (FAbort) {
						if (uni_list != null)
						for (k = uni_list.Count - 1; k >= 0; k--) {
							LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);
						}

						object tmpVar_0 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_0);
						uni_list = (DRAROVEL_ShapeList)tmpVar_0;
						object tmpVar_1 = shp_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_1);
						shp_list = (DRAROVEL_ShapeList)tmpVar_1;

						object tmpVar_2 = data.polygon;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_2);
						data.polygon = (DRAROVEL_ShapePolygon)tmpVar_2;

						return Result;
					}
				}

				object tmpVar_3 = data.polygon;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_3);
				data.polygon = (DRAROVEL_ShapePolygon)tmpVar_3;

				// This second-stage grouping into fives is the same as in MakeBuffer.
				if (do_union) {

					uni_list_count = 5;

					if ((uni_list_count > 1) && (uni_list.Count > uni_list_count)) {
						num_of_output_parts = uni_list.Count;

						pts_threshold = (num_of_output_parts + uni_list_count - 1) / uni_list_count;

						if (pts_threshold == 0) {
							uni_step = num_of_output_parts;
						} else {
							uni_step = uni_list_count;
						}

						uni_start = 0;

						tmp_list = new DRAROVEL_ShapeList(false);

						all = pts_threshold ;

						for (j = 0; j < all; j++) {
							if ((num_of_output_parts - uni_start) > uni_step) {
								uni_end = uni_step + uni_start;
							} else {
								uni_end = num_of_output_parts;
							}

							for (k = uni_start; k <= uni_end - 1; k++) {
								shp_list.Add(uni_list[num_of_output_parts - k - 1]);
							}

							FProgressPending = (int)(num_of_points / pts_threshold);

							if (!FAbort) {
								data.ushp = src.UnionOnList(shp_list, false) as DRAROVEL_ShapePolygon;
							} else {
								data.ushp = null;
							}

							if (data.ushp != null) {
								tmp_list.Add(data.ushp);
							}

							for (k = 0; k <= shp_list.Count - 1; k++) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(shp_list[k]);
							}

							shp_list.Clear();
							uni_start = uni_start + uni_step;
						}
						uni_list.Clear();
						object tmpVar_4 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_4);
						uni_list = (DRAROVEL_ShapeList)tmpVar_4;
						uni_list = tmp_list;
					}
				}

				object tmpVar_5 = shp_list;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_5);
				shp_list = (DRAROVEL_ShapeList)tmpVar_5;

				if (data.ushp != null) {

					if (data.ioshp.ShapeType == DRAROVEL_ShapeType.Polygon) {
						if (do_union) {
							shp = data.ioshp as DRAROVEL_ShapePolygon;
							// uni_list_count is reused here as the last index of uni_list.
							uni_list_count = uni_list.Count - 1;
							for (j = 0; j <= uni_list_count; j++) {
								if (j == uni_list.Count - 1) { // last point
									FProgressPending = FProgressMax - FProgressPos;
								} else {
									FProgressPending = (int)(num_of_points / uni_list.Count);
								}

								shp_pol = uni_list[j] as DRAROVEL_ShapePolygon;
								if (shp_pol == null) {
									continue;
								}

								if (_dist > 0) { // union
									bufshp = src.CombinePolygons(shp, shp_pol, DRAROVEL_TopologyCombineType.Union) as DRAROVEL_ShapePolygon;
								} else {
									if (shp != null) {
										bufshp = src.CombinePolygons(shp, shp_pol, DRAROVEL_TopologyCombineType.Difference) as DRAROVEL_ShapePolygon;
									} else {
										bufshp = null;
									}
								}

								object tmpVar_6 = shp_pol;
								LorlaRel.RTL.__Global.FreeObject(ref tmpVar_6);
								shp_pol = (DRAROVEL_ShapePolygon)tmpVar_6;

									if (j > 0) {
										object tmpVar_7 = shp;
										LorlaRel.RTL.__Global.FreeObject(ref tmpVar_7);
										shp = (DRAROVEL_ShapePolygon)tmpVar_7;
									}

								shp = bufshp;
							} // for

							uni_list.Clear();
							object tmpVar_8 = uni_list;
							LorlaRel.RTL.__Global.FreeObject(ref tmpVar_8);
							uni_list = (DRAROVEL_ShapeList)tmpVar_8;
							Result = shp;
						} else {
							FProgressPending = FProgressMax - FProgressPos;
							if (_dist > 0) {
								Result = src.CombinePolygons(data.ioshp as DRAROVEL_ShapePolygon, data.ushp, DRAROVEL_TopologyCombineType.Union);
							} else {
								Result = src.CombinePolygons(data.ioshp as DRAROVEL_ShapePolygon, data.ushp, DRAROVEL_TopologyCombineType.Difference);
							}

							// Ownership follows MakeBuffer: data.ushp is freed only when
							// CombinePolygons did not return it.
							if (Result != data.ushp) {
								data.ushp.Reset();
								object tmpVar_9 = data.ushp;
								LorlaRel.RTL.__Global.FreeObject(ref tmpVar_9);
								data.ushp = (DRAROVEL_ShapePolygon)tmpVar_9;
							}
						}
					} else { // Arc
						if (do_union) {
							data.ushp = src.UnionOnList(uni_list, false) as DRAROVEL_ShapePolygon;

							for (k = uni_list.Count - 1; k >= 0; k--) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);
							}

							object tmpVar_10 = uni_list;
							LorlaRel.RTL.__Global.FreeObject(ref tmpVar_10);
							uni_list = (DRAROVEL_ShapeList)tmpVar_10;
						}

						// TraceOffsetLine builds the offset line from the merged polygon into data.offshp,
						// and that is returned.
						DRAROVEL_Topology.TraceOffsetLine(ref data);

						// Result takes data.offshp, and the merged polygon in data.ushp is freed
						// afterwards.
						Result = data.offshp;

						data.ushp.Reset();
						object tmpVar_11 = data.ushp;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_11);
						data.ushp = (DRAROVEL_ShapePolygon)tmpVar_11;
					}
				} else {
					if (uni_list != null) {
						if (uni_list.Count > 0) {
							for (k = uni_list.Count - 1; k >= 0; k--) {
								LorlaRel.RTL.__Global.FreeObjectNotNil(uni_list[k]);
							}
						}
						object tmpVar_12 = uni_list;
						LorlaRel.RTL.__Global.FreeObject(ref tmpVar_12);
						uni_list = (DRAROVEL_ShapeList)tmpVar_12;
					}
				}

				if (src.FBusyEvent != null) {
					src.FBusyEvent(this, new DRAROVEL_BusyEventArgs((long)-1, (long)(-1), FAbort));
				}
			} finally {
				object tmpVar_13 = data.ioshp;
				LorlaRel.RTL.__Global.FreeObject(ref tmpVar_13);
				data.ioshp = (DRAROVEL_Shape)tmpVar_13;
			}
			return Result;
		}

		/// <summary>
		/// Frees both cached graphs and stores _shp in FCachedShape.
		/// </summary>
		public void RelatePrepare(
			DRAROVEL_Shape _shp
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			object tmpVar_0 = src.FGraphA;
			LorlaRel.RTL.__Global.FreeObject(ref tmpVar_0);
			src.FGraphA = tmpVar_0;
			tmpVar_0 = src.FGraphB;
			LorlaRel.RTL.__Global.FreeObject(ref tmpVar_0);
			src.FGraphB = tmpVar_0;

			src.FCachedShape = _shp;
		}

		/// <summary>
		/// Returns false for a null shape or a shape of type Unknown or Deleted, and true for a
		/// null or empty pattern, before any other work.
		/// </summary>
		public bool Relate(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB,
			string _de9im
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			DRAROVEL_Shape shpa;
			DRAROVEL_Shape shpb;
			string lDE9IM;
			bool doReproject;
			DRAROVEL_Lock original_lock_a, original_lock_b;
			bool Result;

			if ((_shpA == null) || (_shpB == null)) {
				Result = false;
				return Result;
			}

			if (((_shpA.ShapeType == DRAROVEL_ShapeType.Unknown) || (_shpA.ShapeType == DRAROVEL_ShapeType.Deleted)) ||
			   ((_shpB.ShapeType == DRAROVEL_ShapeType.Unknown) || (_shpB.ShapeType == DRAROVEL_ShapeType.Deleted))
			) {
				Result = false;
				return Result;
			}

			Result = true;

			if (_de9im==null || (_de9im.Length == 0)) {
				return Result;
			}

			// de9im is now order related
			if (_shpA.ShapeType <= _shpB.ShapeType) {
				// When _shpA's type is not above _shpB's, _shpA goes first with the pattern
				// unchanged. Otherwise _shpB goes first and the transposed pattern is used. In
				// both cases shpb, passed first to the type-specific methods, has the type that is
				// not above shpa's.
				shpb = _shpA;
				shpa = _shpB;
				lDE9IM = _de9im;
			} else {
				// When the shapes keep their order, the pattern is translated by TransposeDE9IM and the
				// translation is cached in FTranslatedDE9IM, keyed by the last pattern string held in FLastDE9IM, so
				// repeated calls with the same pattern skip the translation.
				shpb = _shpB;
				shpa = _shpA;
				// The strings are compared by value, so a new pattern replaces the cached pair and
				// a repeated one reuses FTranslatedDE9IM.
				if (_de9im != src.FLastDE9IM) {
					src.FLastDE9IM = _de9im;

					src.FTranslatedDE9IM = DRAROVEL_Topology.TransposeDE9IM( _de9im );
				}
				lDE9IM = src.FTranslatedDE9IM;
			} // else

			src.FShapeA = shpb;
			src.FShapeB = shpa;

			// The lock levels are saved so they can be restored after the temporary projection
			// lock.
			original_lock_a = shpb.LockLevel;
			original_lock_b = shpa.LockLevel;

			// Both shapes are locked to Projection when they share a layer object (including both
			// null) or both have layers whose CS.EPSG codes match. Layer.CS is read only when both
			// layers are non-null.
			if ((shpb.Layer == shpa.Layer) ||
				((shpb.Layer!=null) && (shpa.Layer!=null) &&
				 (shpb.Layer.CS.EPSG == shpa.Layer.CS.EPSG))
			) {
				doReproject = true;
				shpb.Lock( DRAROVEL_Lock.Projection );
				shpa.Lock( DRAROVEL_Lock.Projection );
			} else {
				doReproject = false;
			}

			// Dispatch is on shpa's type, the one not below shpb's, and the lower type is passed
			// first. For example, an Arc and a Polygon go to RelateArcPolygon(arc, polygon).
			switch(shpa.ShapeType) {

				case DRAROVEL_ShapeType.Polygon:
					{
						switch(shpb.ShapeType) {
							case DRAROVEL_ShapeType.Polygon:
								Result = src.RelatePolygonPolygon( shpb as DRAROVEL_ShapePolygon, shpa as DRAROVEL_ShapePolygon, lDE9IM );
								break;
							case DRAROVEL_ShapeType.Arc:
								Result = src.RelateArcPolygon( shpb as DRAROVEL_ShapeArc, shpa as DRAROVEL_ShapePolygon, lDE9IM );
								break;
							case DRAROVEL_ShapeType.Point:
							case DRAROVEL_ShapeType.MultiPoint:
								Result = src.RelateShapePolygon( shpb, shpa as DRAROVEL_ShapePolygon, lDE9IM );
								break;
						}
					} // DRAROVEL_ShapeType.Polygon
					break;

				case DRAROVEL_ShapeType.Arc:
					{
						switch(shpb.ShapeType) {
							case DRAROVEL_ShapeType.Arc:
								Result = src.RelateArcArc( shpb as DRAROVEL_ShapeArc, shpa as DRAROVEL_ShapeArc, lDE9IM );
								break;
							case DRAROVEL_ShapeType.Point:
							case DRAROVEL_ShapeType.MultiPoint:
								Result = src.RelateShapeArc( shpb , shpa as DRAROVEL_ShapeArc, lDE9IM );
								break;
						}
					} // DRAROVEL_ShapeType.Arc
					break;

				case DRAROVEL_ShapeType.Point:
				case DRAROVEL_ShapeType.MultiPoint:
					{
						Result = src.RelatePoints( shpb, shpa, lDE9IM );
					}
					break;
				// Any other type of shpa yields false.
				default:
					{
						Result = false;
						break;
					}
			} // switch

			// Both shapes are unlocked, and each original lock level other than None is applied
			// again.
			if (doReproject) {
				shpb.Unlock();
				shpa.Unlock();

				if (original_lock_a != DRAROVEL_Lock.None) {
					shpb.Lock( original_lock_a ) ;
				}
				if (original_lock_b != DRAROVEL_Lock.None) {
					shpa.Lock( original_lock_b ) ;
				}
			}
			return Result;
		}
		public bool Equality(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			// A null, Unknown or Deleted shape gives false through Relate.
			bool Result = src.Relate( _shpA, _shpB, "T*F**FFF");
			return Result;
		}
		public bool Disjoint(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			bool Result = src.Relate( _shpA, _shpB, "FF*FF");
			return Result;
		}
		public bool Intersect(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			// Four patterns are tried in turn, and the first match ends the chain. Each call
			// reorders the shapes and may refresh the cached transposed pattern.
			bool Result = (src.Relate(_shpA, _shpB, new string('T', 1)) ||
			                  src.Relate(_shpA, _shpB, "*T") ||
			                  src.Relate(_shpA, _shpB, "***T") ||
			                  src.Relate(_shpA, _shpB, "****T")
			                ) ;
			return Result;
		}
		public bool Touch(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			// True when any of three patterns matches, checked from left to right.
			bool Result = (src.Relate(_shpA, _shpB, "F***T") ||
			                  src.Relate(_shpA, _shpB, "FT") ||
			                  src.Relate(_shpA, _shpB, "F**T")
			                 );
			return Result;
		}
		public bool Cross(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			bool Result;
			// A Point on either side gives false without calling Relate. Shapes of different types
			// are passed lower type first. Equal types give false, except two Arc shapes, which
			// are tested with the single-character pattern.
			if ((_shpA.ShapeType == DRAROVEL_ShapeType.Point) || (_shpB.ShapeType == DRAROVEL_ShapeType.Point)) {
				Result = false;
			} else {
				if (_shpA.ShapeType != _shpB.ShapeType) {
					if (_shpA.ShapeType < _shpB.ShapeType) {
						Result = src.Relate( _shpA, _shpB, "T*T");
					} else {
						Result = src.Relate( _shpB, _shpA, "T*T");
					}
				} else {
					if (_shpA.ShapeType != DRAROVEL_ShapeType.Arc) {
						Result = false;
					} else {
						Result = src.Relate( _shpA, _shpB, new string('0', 1) );
					}
				}
			}
			return Result;
		}

		public bool Within(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			// The shapes are passed in the given order; Relate decides whether to swap them and
			// transpose the pattern.
			bool Result = src.Relate( _shpA, _shpB, "T*F**F");
			return Result;
		}

		public bool Contains(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			bool Result = src.Relate( _shpA, _shpB, "T*****FF");
			return Result;
		}
		public bool Overlap(
			DRAROVEL_Shape _shpA,
			DRAROVEL_Shape _shpB
		)
		{LorlaRel.RENNORIX.DRAROVEL_Topology src=this;
			bool Result;
			// Mixed types are tested only when both types compare at or below Polygon; otherwise
			// the result is false. Equal types use one pattern for two Arc shapes and another for
			// every other type.
			if (_shpA.ShapeType != _shpB.ShapeType) {
				if ((_shpA.ShapeType <= DRAROVEL_ShapeType.Polygon) && (_shpB.ShapeType <= DRAROVEL_ShapeType.Polygon)) {
					Result = src.Relate( _shpA, _shpB, "T*T***T" );
				} else {
					Result = false;
				}
				return Result;
			}

			if (_shpA.ShapeType != DRAROVEL_ShapeType.Arc) {
				Result = src.Relate( _shpA, _shpB, "T*T***T" );
			} else {
				Result = src.Relate( _shpA, _shpB, "1*T***T" );
			}
			return Result;
		}
	#endregion // Public

	}
}
#pragma warning restore 1591
// ==========================================================================
// eof DRAROVEL_Topology.cs
// ==========================================================================
