/*
 * Builds a polygon face's outline from topology tables and stores it on the feature. It finds the
 * fac, rng and edg tables, reads the face row and its ring's start edge, then follows the edge
 * chain. The face's side on each edge decides the walk direction, and coordinates are added
 * without consecutive repeats. The ring is closed, stored as the only part, and the feature is
 * marked as a polygon.
 */
using System;
using Microsoft.CSharp;
using LorlaRel.RENNORIX;

namespace Internal {
	internal class VpfFacePolygonBuilder : VpfGeometryReader {
		/// <summary>
		/// FreeObject takes an object ref, so the record goes through a local and the caller's
		/// variable gets back whatever FreeObject leaves in it.
		/// </summary>
		private static void freeRecord(ref VPFFeature _record) {
			object obj = _record;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			_record = obj as VPFFeature;
		}

		public override void dKCC(VpfFeatureType owner, VPFFeature feature) {
			int faceId, nextEdge;
			bool reversed = false;
			string basePath, dirPath, tileId, edgePath;
			orM edgeTable;
			string facePath;
			orM faceTable;
			string ringPath;
			orM ringTable;
			VPFFeature faceRecord;
			DRAROVEL_Point3DList points;
			int ringId, startEdge, edgeId, lastNode;
			VPFFeature edgeRecord, neighbourRecord, ringRecord;
			int leftFace, rightFace, startNode, endNode, leftEdge, rightEdge;
			bool addPoints;
			int leftStartNode, rightStartNode;
			DRAROVEL_Point3DList coords;
			int idx, partIndex;
			DRAROVEL_Point3DList[] parts;
			DRAROVEL_Point3D point = new DRAROVEL_Point3D();
			DRAROVEL_Point3D lastPoint = __Global.GisPoint3D(0, 0, 0, 0);
			parts = null;
			faceId = feature.GetAttr("fac_id").GetAsInt();
			basePath = owner.GetFeatureClass().GetPath();
			dirPath = basePath;
			// With no fac table in the class directory, the path is extended by the trimmed name
			// the coverage builder returns for the feature's tile_id.
			if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(dirPath) + "fac")) {
				tileId = feature.GetAttr("tile_id").GetAsString();
				dirPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(dirPath) + LorlaRel.RTL.__Global.Trim(owner.GetFeatureClass().Coverage.GetBuilder().AVPj(tileId));
			}
			edgePath = LorlaRel.RENNORIX.__Global.GetPathDirSep(dirPath) + "edg";
			edgeTable = owner.GetFeatureClass().GetTableCache().Open(edgePath);
			facePath = LorlaRel.RENNORIX.__Global.GetPathDirSep(dirPath) + "fac";
			faceTable = owner.GetFeatureClass().GetTableCache().Open(facePath);
			// Rewind resets each table's read position before the MoveTo and FindRecord calls
			// below.
			faceTable.Rewind();
			ringPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(dirPath) + "rng";
			ringTable = owner.GetFeatureClass().GetTableCache().Open(ringPath);
			ringTable.Rewind();
			faceTable.MoveTo(faceId);
			faceRecord = faceTable.ReadRecord();
			if (faceRecord != null) {
				// The row reached by position faceId must also carry id faceId; otherwise no part
				// is built and parts stays null.
				if (faceRecord.GetAttr("id").GetAsInt() == faceId) {
					points = new DRAROVEL_Point3DList();
					ringId = faceRecord.GetAttr("ring_ptr").GetAsInt();
					ringRecord = ringTable.FindRecord("id", ringId);
					try {
						startEdge = ringRecord.GetAttr("start_edge").GetAsInt();
					}
					finally {
						freeRecord(ref ringRecord);
					}
					edgeId = startEdge;
					lastNode = -1;
					int limit;
					// The walk stops when the next edge is the start edge again (edgeId set to 0)
					// or is not positive. Example: edges 5, 7 and 9, with 9 pointing back to 5,
					// give three passes.
					while (edgeId > 0) {
						edgeRecord = edgeTable.FindRecord("id", edgeId);
						try {
							leftFace = edgeRecord.GetAttr("left_face").GetAsTripletId().GetId();
							rightFace = edgeRecord.GetAttr("right_face").GetAsTripletId().GetId();
							startNode = edgeRecord.GetAttr("start_node").GetAsInt();
							endNode = edgeRecord.GetAttr("end_node").GetAsInt();
							leftEdge = edgeRecord.GetAttr("left_edge").GetAsTripletId().GetId();
							rightEdge = edgeRecord.GetAttr("right_edge").GetAsTripletId().GetId();
							addPoints = true;
							// An edge with this face on both sides adds no coordinates. The walk
							// direction then follows whichever of its nodes matches the node the
							// walk last reached.
							if (faceId == leftFace && faceId == rightFace) {
								addPoints = false;
								if (lastNode == startNode) {
									reversed = false;
									lastNode = endNode;
								}
								else if (lastNode == endNode) {
									reversed = true;
									lastNode = startNode;
								}
								else if (lastNode == -1) {
									// On the first edge there is no last node yet. If the left
									// neighbour starts at this edge's end node, the edge is walked
									// reversed. If the right one does, it is walked forward. If
									// neither does, reversed and lastNode stay as they were.
									neighbourRecord = edgeTable.FindRecord("id", leftEdge);
									leftStartNode = neighbourRecord.GetAttr("start_node").GetAsInt();
									freeRecord(ref neighbourRecord);
									neighbourRecord = edgeTable.FindRecord("id", rightEdge);
									rightStartNode = neighbourRecord.GetAttr("start_node").GetAsInt();
									freeRecord(ref neighbourRecord);
									if (leftStartNode == endNode) {
										reversed = true;
										lastNode = startNode;
									}
									else if (rightStartNode == endNode) {
										reversed = false;
										lastNode = endNode;
									}
								}
							}
							else if (faceId == rightFace) {
								// The face lies on the right, so the edge runs start to end and
								// the walk continues at right_edge.
								reversed = false;
								lastNode = endNode;
							}
							else if (faceId == leftFace) {
								// The face lies on the left, so the edge runs end to start and the
								// walk continues at left_edge.
								reversed = true;
								lastNode = startNode;
							}
							coords = edgeRecord.GetAttr("coordinates").GetAsPointList();
							if (addPoints) {
								if (reversed) {
									limit = 0;
									// Walks indices Count-1 down to 0; for 3 coordinates: 2, 1, 0.
									idx = coords.Count - 1;
									if (idx >= limit) {
										limit--;
										do {
											point = coords[idx];
											// lastPoint starts as GisPoint3D(0,0,0,0), so the
											// first coordinate passes. After that, a point equal
											// to the previous kept point is skipped, dropping the
											// node shared by consecutive edges.
											if (__Global.GisIsSamePoint3D(lastPoint, __Global.GisPoint3D(0, 0, 0, 0)) || !__Global.GisIsSamePoint3D(point, lastPoint)) {
												points.Add(point);
												lastPoint = point;
											}
											idx--;
										} while (!(idx == limit));
									}
								}
								else {
									// Walks indices 0 up to Count-1; limit becomes Count so the
									// loop ends after the last index.
									limit = coords.Count - 1;
									idx = 0;
									if (idx <= limit) {
										limit++;
										do {
											point = coords[idx];
											if (__Global.GisIsSamePoint3D(lastPoint, __Global.GisPoint3D(0, 0, 0, 0)) || !__Global.GisIsSamePoint3D(point, lastPoint)) {
												points.Add(point);
												lastPoint = point;
											}
											idx++;
										} while (!(idx == limit));
									}
								}
							}
							else if (reversed) {
								// No coordinates are kept, but point records where the walk leaves
								// this edge, for the closing check below.
								point = coords[0];
							}
							else {
								point = coords[coords.Count - 1];
							}
							if (reversed) {
								nextEdge = leftEdge;
							}
							else {
								nextEdge = rightEdge;
							}
							if (nextEdge == startEdge) {
								edgeId = 0;
							}
							else {
								edgeId = nextEdge;
							}
						}
						finally {
							freeRecord(ref edgeRecord);
						}
					}
					// The ring is closed by repeating its first point when the last point walked
					// differs, e.g. A,B,C becomes A,B,C,A.
					if (points.Count > 0 && !__Global.GisIsSamePoint3D(point, points[0])) {
						points.Add(points[0]);
					}
					// parts is still null here, so the array grows from 0 to 1 and the ring
					// becomes its only part.
					DRAROVEL_Point3DList[] current = parts;
					int count;
					if (current != null) {
						count = current.Length;
					}
					else {
						count = 0;
					}
					partIndex = count;
					limit = partIndex + 1;
					Array.Resize<LorlaRel.RENNORIX.DRAROVEL_Point3DList>(ref parts, limit);
					parts[partIndex] = points;
				}
				freeRecord(ref faceRecord);
			}
			// When the face row was missing or mismatched, parts is null when it is assigned.
			feature.AssignLineCoords(parts);
			feature.SetFeatType(DRAROVEL_ShapeType.Polygon);
		}
	}
}
