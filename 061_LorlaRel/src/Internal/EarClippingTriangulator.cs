/*
 * Triangulates polygons given as contours of 2D points by ear clipping, carrying each point's z, a
 * scalar value and optional normal, texture coordinates and source index through to the output.
 * Vertices are appended contour by contour. On each partId change the finished contour is dropped
 * if degenerate, or marked by the sign of its area, has nearby self-crossings collapsed and is
 * linked into a ring through next and prev. Execute sorts a copy of the points by X then Y and
 * ranks them, so each ear test checks only vertices whose rank lies between the corner ranks.
 * Clipping starts on the leftmost vertex's ring; a vertex of another ring found inside an ear is
 * spliced in through two duplicated bridge vertices, and remaining rings are processed in turn.
 * Triangles, per-corner values and corner indexes go into parallel arrays that the getters read by
 * triangle index.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Ear-clipping triangulator. Call Reset to reset, add vertices part by part with AddVertex, AddVertexWithIndex or
	/// AddVertexTuv, then call Execute; triangles are read back by index below Execute's result.
	/// </summary>
	internal class EarClippingTriangulator : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Holds three triangle corners (x1,y1), (x2,y2), (x3,y3) plus the point (_x,_y) under
		/// test. TryClipEar fills the corners once per ear and rewrites only the point for each
		/// candidate before calling PointInTriangle.
		/// </summary>
		internal struct TriangleWithPoint
		{
			public double y2 ;
			public double y3 ;
			public double x1 ;
			public double x3 ;
			public double x2 ;
			public double y1 ;
			public double _x ;
			public double _y ;
		} ;
		/// <summary>
		/// Pairs the triangulator with a contour index so the static helpers DropContour,
		/// StraightenCrossings and ContourOrientation can reach the owner's arrays and counters.
		/// </summary>
		internal struct ClosingContour
		{
			public EarClippingTriangulator owner ;
			public int index ;
		} ;
		/// <summary>
		/// Index of the first vertex of the contour being added; AddVertex and Execute link that
		/// vertex and the last one to close the ring.
		/// </summary>
		private int contourStart ;
		/// <summary>
		/// Unclipped vertices across all rings. Execute sets it to vertexCount, each bridge copy
		/// raises it, each triangle lowers it, and TriangulateRing subtracts a finished ring's
		/// leftovers.
		/// </summary>
		private int openVertexCount ;
		/// <summary>
		/// Unclipped vertices in the active ring, whose vertices carry ring label 0; a ring counts
		/// as finished when this reaches 2.
		/// </summary>
		private int ringVertexCount ;
		/// <summary>
		/// partId of the contour being added; a vertex with a different partId closes the contour.
		/// TriangulateRing later overwrites it with a ring label.
		/// </summary>
		private int currentPart ;
		private int vertexCount ;
		private int maxPart ;
		/// <summary>
		/// Corners of the ear under test, shared by ClipEars, TryClipEar, GetRankRange,
		/// IsTriangleCorner and DistanceToLine; vertexC follows vertexB in the ring.
		/// </summary>
		private int vertexA ;
		private int vertexB ;
		private int vertexC ;
		private int triangleCount ;
		/// <summary>
		/// Smallest X seen so far, starting at 1e37 in Reset; startVertex holds the first vertex
		/// that reached it, where clipping begins.
		/// </summary>
		private double minX ;
		private int startVertex ;
		/// <summary>
		/// vertexCount as it stood when Execute began; indexes at or above it are bridge copies
		/// made by BridgeRing, which have no slot in sortedVertices.
		/// </summary>
		private int inputVertexCount ;
		/// <summary>
		/// Vertex records; next and prev link each vertex to its next and previous in its ring, and
		/// index holds the vertex's own index.
		/// </summary>
		private  TriangulatorVertex[] vertices ;
		/// <summary>
		/// Vertices sorted by X, then by Y within equal X; vertex maps a sorted slot back to a vertex
		/// index.
		/// </summary>
		private  TriangulatorSortedSlot[] sortedVertices ;
		/// <summary>
		/// Parallel output arrays indexed by triangle number and filled together by EmitTriangle:
		/// corner coordinates, per-corner values as float, and the corners' internal vertex
		/// indexes.
		/// </summary>
		private  TriangulatorTriangle[] triangles ;
		private  LorlaRel.RENNORIX.DRAROVEL_SingleVector[] triangleValues ;
		private  TriangulatorTriangleIndices[] triangleIndices ;
		/// <summary>
		/// Triangle count after the last productive ClipEars pass; TriangulateRing compares against
		/// it to detect passes that add nothing.
		/// </summary>
		private int lastTriangleCount ;
		/// <summary>
		/// One record per contour in input order; the ring label AddVertex gives a vertex is its
		/// contour record's index.
		/// </summary>
		private  TriangulatorContour[] contours ;
		public int idlePassCount ;
		/// <summary>
		/// Stores each vertex's sorted rank in sortedRank and counts adjacent sorted entries with
		/// identical X and Y. The count is returned but not used by Execute. Requires vertexCount
		/// &gt;= 1.
		/// </summary>
		internal int RankSortedVertices()
		{
			int q, duplicates ;
			double x, y ;

			duplicates = 0;
			// Slot 0 seeds the comparison and each later slot is compared only with its
			// predecessor, so three equal points in a row count as 2 duplicates.
			x = sortedVertices[0].x;
			y = sortedVertices[0].y;
			vertices[sortedVertices[0].vertex].sortedRank = 0;
			for( q = 1; q <= vertexCount - 1; q ++) {
				vertices[sortedVertices[q].vertex].sortedRank = q;
				var nextX = sortedVertices[q].x;
				var nextY = sortedVertices[q].y;
				if( ( x == nextX ) && ( y == nextY ) ){
					duplicates ++;
				};
				x = nextX;
				y = nextY;
			}
			return duplicates;
		}
		/// <summary>
		/// Sets low and high to the smallest and largest sorted rank among vertexA, vertexB and
		/// vertexC. For ranks 5, 2, 7 the else branch runs: high becomes 7 and low 2.
		/// </summary>
		internal void GetRankRange( ref int low, ref int high){
			int rankA ;

			rankA = vertices[vertexA].sortedRank;
			int rankB ;
			rankB = vertices[vertexB].sortedRank;
			int rankC ;
			rankC = vertices[vertexC].sortedRank;
			if( rankA < rankB ){
				if( rankA < rankC ){
					low = rankA;
				}else{
					low = rankC;
				};
				if( rankB < rankC ){
					high = rankC;
				}else{
					high = rankB;
				};
			}else{
				if( rankA > rankC ){
					high = rankA;
				}else{
					high = rankC;
				};
				if( rankB < rankC ){
					low = rankB;
				}else{
					low = rankC;
				};
			};
		}
		/// <summary>
		/// Maps a sorted rank back to the vertex index stored in that sorted slot.
		/// </summary>
		internal int VertexAtRank( int rank ){
			int index ;
			index = sortedVertices[rank].vertex;
			return index;
		}
		/// <summary>
		/// Finds the lowest-indexed vertex whose ring label is not 0, relabels its whole ring as 0,
		/// sets ringVertexCount to that ring's length and returns the found vertex, or -1 when
		/// every label is already 0.
		/// </summary>
		internal int TakeNextRing(){
			int i, first;
			var last = vertexCount - 1;
			i = 0;
			for( ; i <= last; i ++) {
				if( vertices[i].ring != 0 ) break;
			};
			if( i == vertexCount){
				return -1;
			};
			vertices[i].ring = 0;
			i = vertices[i].next;
			ringVertexCount = 1;
			first = vertices[i].index ;
			// The walk starts at the found vertex's successor and stops at the vertex whose next
			// is that successor, which is the found vertex itself, so each member is counted once;
			// a ring of 3 ends with a count of 3.
			for( ; ; ){
				if (vertices[i].next == first) break;
				vertices[i].ring = 0;
				ringVertexCount ++;
				i = vertices[i].next;
			};
			return i;
		}
		/// <summary>
		/// Compares by coordinates, not index, so a bridge copy or any vertex sharing a corner's
		/// position counts as a corner and is never treated as lying inside the ear.
		/// </summary>
		internal bool IsTriangleCorner( int i ){
			double x, z ;

			x = vertices[i].x ;
			z = vertices[i].y ;
			if( x == vertices[vertexA].x &&
			    z == vertices[vertexA].y  ){
				return true;
			};
			if( x == vertices[vertexB].x &&
			    z == vertices[vertexB].y  ){
				return true;
			};
			if( x == vertices[vertexC].x &&
			    z == vertices[vertexC].y  ){
				return true;
			};
			return false;
		}
		/// <summary>
		/// Stores the perpendicular distance from vertex i to the line through vertexA and vertexB
		/// and returns 0 when the foot lies strictly between the endpoints, 1 otherwise, or -1 for
		/// coincident endpoints with distance unchanged. TryClipEar uses only the distance.
		/// </summary>
		internal int DistanceToLine( int i,  ref double distance ){
			double x, z, slope, intercept, perpSlope, temp, perpIntercept, footX ;
			double px, pz, x1, z1, x2, z2 ;

			x1 = vertices[vertexA].x ;
			z1 = vertices[vertexA].y ;
			x2 = vertices[vertexB].x ;
			z2 = vertices[vertexB].y ;
			px = vertices[i].x ;
			pz = vertices[i].y ;
			// Translates so vertexA sits at the origin; the endpoints are then ordered by X so the
			// between-tests can use x1 < x < x2.
			x = x1 ; z = z1 ;
			x1 = 0 ; z1 = 0 ;
			x2 -= x ; z2 -= z ;
			px -= x ; pz -= z ;
			if( x1 > x2  ){
				temp = x2 ; x2 = x1 ; x1 = temp ;
				temp = z2 ; z2 = z1 ; z1 = temp ;
			};
			// A vertical segment has no finite slope, so the distance is the X difference and the
			// between-test uses the Y coordinate instead.
			if( x1 == x2 ){
				if( z1 == z2 ){
					return -1;
				}else{
					z = pz ;
					distance =
						LorlaRel.RTL.__Global.Sqrt( ( px - x1 ) * ( px - x1 ) ) ;
					if( ( z > z1 && z < z2 ) || ( z > z2 && z < z1 ) ){
						return 0;
					}else{
						return 1;
					};
				};
			};
			if( z1 == z2 )
			{
				x = px ;
				distance = LorlaRel.RTL.__Global.Sqrt( ( pz - z1 ) * ( pz - z1 ) ) ;
				if( x > x1 && x < x2 ){
					return 0;
				}else{
					return 1;
				};
			};
			// Foot of the perpendicular from P onto z = slope·x + intercept. For A=(0,0), B=(4,4),
			// P=(0,4): slope 1, perpIntercept 4, footX 2, distance √8 ≈ 2.83, and 0 < 2 < 4 gives
			// 0.
			slope = ( z1 - z2 ) / ( x1 - x2 ) ;
			intercept = -1 * slope * x1 + z1 ;
			perpSlope = -1 / slope ;
			perpIntercept = pz - perpSlope * px ;
			footX = ( perpIntercept - intercept ) / ( slope - perpSlope ) ;
			temp = slope * footX + intercept ;
			x = footX ;
			distance = LorlaRel.RTL.__Global.Sqrt( ( pz - temp ) * ( pz - temp ) +
										( px - footX ) * ( px - footX ) ) ;
			if( x > x1 && x < x2 ){
				return 0;
			}else{
				return 1;
			};
		}
		/// <summary>
		/// Splices target's ring into the active ring after second. The walk relabels every vertex
		/// of target's ring with ring (0 in every shown call) and counts them; copies of target and
		/// second then close the loop back to second's old successor. Returns target, or -1 if the
		/// count passes vertexCount during the walk, before any link changes.
		/// </summary>
		internal int BridgeRing( int first, int second, int target, int ring ){
			int current, stop, previous, newLength ;
			var next = vertices[second].next;

			previous = vertices[target].prev;
			current = target;
			stop = vertices[current].index;
			for( ; ; ){
				vertices[current].ring = ring;
				current = vertices[current].next;
				if( ring == 0) ringVertexCount ++;
				if( stop == current) break;
				if( ringVertexCount > vertexCount){
					return -1;
				};
			};
			// Splice order matters: next must be read before second.next is overwritten.
			vertices[target].prev = second;
			vertices[second].next = target;
			// Resulting order: second, target, around target's ring to previous, target copy,
			// second copy, then second's old successor. An active ring of 4 and a target ring of 3
			// merge into 4 + 3 + 2 = 9 vertices, giving 7 triangles.
			vertices[previous].next = vertexCount;
			newLength = vertexCount + 1;
			System.Array.Resize<TriangulatorVertex>(ref vertices, newLength) ;
			// The array grows by one slot per copy. The whole struct is copied, so each copy keeps
			// its source's coordinates, sortedRank and sourceIndex; only index, ring and links are
			// rewritten.
			vertices[vertexCount] = vertices[target];
			vertices[vertexCount].index = vertexCount;
			vertices[vertexCount].ring = ring;
			vertices[vertexCount].prev = previous;
			vertices[vertexCount].next = vertexCount + 1;
			vertexCount ++;
			openVertexCount ++;
			if( ring == 0) ringVertexCount ++;
			newLength = vertexCount + 1;
			System.Array.Resize<TriangulatorVertex>(ref vertices, newLength) ;
			vertices[vertexCount] = vertices[second];
			vertices[vertexCount].index = vertexCount;
			vertices[vertexCount].ring = ring;
			vertices[vertexCount].prev = vertexCount - 1;
			vertices[vertexCount].next = next;
			vertices[next].prev = vertexCount;
			vertexCount ++;
			openVertexCount ++;
			if( ring == 0) ringVertexCount ++;
			return target;
		}
		/// <summary>
		/// Tests the ear pointA, pointB and the next unclipped vertex after pointB. Returns that
		/// third vertex if the ear can be clipped, a bridge target if another ring blocks it, or
		/// -1; pointB moves past clipped vertices through the ref.
		/// </summary>
		internal int TryClipEar( ref int pointA, ref int pointB ){
			EarClippingTriangulator.TriangleWithPoint triangle;
			int first, last, rank, candidate, orientation ;
			int blocked, blockingRank ;
			double bestDistance, distance ;

			triangle = new EarClippingTriangulator.TriangleWithPoint();
			first = 0;
			last = 0;
			distance = 0;
			blocked = 0;
			blockingRank = 0;
			bestDistance = 1e+37;
			for( ; ;){
				vertexC = vertices[pointB].next;
				if( vertices[vertexC].clipped == 0 ) break;
				pointB = vertexC;
			};
			// A ring folded down to one or two distinct links cannot form an ear.
			if( pointA == vertexC || ( pointA == pointB ) ){
				return -1;
			}else{
				triangle.x1 = vertices[pointA].x ;
				triangle.y1 = vertices[pointA].y ;
				triangle.x2 = vertices[pointB].x ;
				triangle.y2 = vertices[pointB].y ;
				triangle.x3 = vertices[vertexC].x ;
				triangle.y3 = vertices[vertexC].y ;
				// GetRankRange reads the fields vertexA and vertexB; every shown call passes those
				// same fields as pointA and pointB.
				GetRankRange( ref first, ref last ) ;
				// Corners with a positive cross product are rejected; collinear corners pass.
				orientation = TurnSign( pointA, pointB, vertexC );
				if( orientation == -1 ){
					return -1;
				};
				// sortedVertices is ordered by X, so only ranks between the lowest and highest
				// corner rank can lie inside; the highest rank itself is not scanned. An
				// active-ring point (label 0) inside rejects the ear; a point of another ring
				// whose contour has isHole false marks it blocked, keeping the last such rank.
				for( rank = first; rank <= last - 1; rank ++){
					candidate = VertexAtRank( rank );
					triangle._x = vertices[candidate].x ;
					triangle._y = vertices[candidate].y ;
					if( vertices[candidate].clipped == 0){
						if( !IsTriangleCorner( candidate ) ){
							if( PointInTriangle( ref triangle ) ){
								if( vertices[candidate].ring == 0){
									return -1;
								};
								if( vertices[candidate].clipped == 0 )
								{
									var outer = contours[vertices[candidate].ring].isHole == false;
									if ( !outer)
									{
									} else
									{
										blocked = 1;
										blockingRank = rank;
									}
								}
							}
						}
					}
				};
				// Bridge copies have no sorted slot, so they are scanned by index; the first
				// blocking one ends the scan and records the sorted rank copied from its source
				// vertex.
				if( inputVertexCount < vertexCount){
					first = inputVertexCount;
					last = vertexCount;
					for( rank = first; rank <= last - 1; rank ++){
						triangle._x = vertices[rank].x ;
						triangle._y = vertices[rank].y ;
						if( vertices[rank].clipped == 0){
							if( !IsTriangleCorner( rank ) ){
								if( PointInTriangle( ref triangle ) ){
									if( vertices[rank].ring == 0){
										return -1;
									};
									candidate = rank;
									if( vertices[candidate].clipped == 0){
										if( contours[vertices[candidate].ring].isHole == false){
											blocked = 1;
											blockingRank = vertices[candidate].sortedRank;
											break;
										}
									}
								}
							}
						}
					};
				};
				// Picks the vertex inside the ear nearest the line through pointA and pointB; this
				// pass accepts any non-zero ring without the isHole test. bestDistance starts at
				// the recorded blocker's distance, so a candidate must be strictly nearer to
				// replace it.
				if( blocked == 1 ){
					DistanceToLine( VertexAtRank( blockingRank ), ref bestDistance ) ;
					GetRankRange( ref first, ref last ) ;
					for( rank = first; rank <= last - 1; rank ++){
						candidate = VertexAtRank( rank );
						triangle._x = vertices[candidate].x ;
						triangle._y = vertices[candidate].y ;
						if( ! IsTriangleCorner( candidate ) && vertices[candidate].clipped != 1){
							if( PointInTriangle( ref triangle ) ){
								if( vertices[candidate].ring != 0){
									DistanceToLine( candidate, ref distance );
									if( distance < bestDistance){
										bestDistance = distance ;
										blockingRank = rank;
									}
								}
							}
						}
					};
					// The chosen vertex's ring is bridged in after pointB and the vertex returned
					// as the third corner, so the caller emits pointA, pointB, target.
					vertexC = BridgeRing( pointA, pointB, VertexAtRank( blockingRank ), 0);
					return vertexC;
				}else{
					return vertexC;
				}
			}
		}
		/// <summary>
		/// Sign of the 2D cross product of (j−i) and (k−i). Returns -1 for counter-clockwise
		/// (positive) turns, 0 for collinear points, 1 for clockwise turns; TryClipEar accepts only 0 and
		/// 1.
		/// </summary>
		internal int TurnSign( int i, int j, int k ){
			double cross;
			// For i=(0,0), j=(1,0), k=(0,1) the cross is 1·1 − 0·0 = 1, so the result is -1.
			cross = ( ( vertices[j].x - vertices[i].x ) *
                    ( vertices[k].y - vertices[i].y ) -
                    ( vertices[k].x - vertices[i].x ) *
                    ( vertices[j].y - vertices[i].y ) );
			if( cross > 0){
				return -1;
			}else if( cross == 0 ){
				return 0;
			}else{
				return 1;
			}
		}
		/// <summary>
		/// Emits triangle i, j, k and unlinks j from its ring. Output arrays double when full; Reset
		/// starts them at 32 so doubling never yields zero.
		/// </summary>
		internal void EmitTriangle( int i, int j, int k ){
			// Marking j clipped and linking i straight to k removes j from the ring; walks that
			// reach j through older links skip it by the clipped flag.
			vertices[j].clipped = 1;
			vertices[i].next = vertices[k].index;
			vertices[k].prev = vertices[i].index;
			int length;
			var current = triangles;
			if (current == null) length = 0;
			else length = current.Length;
			// Growth triggers when triangleCount reaches the triangle array's length; the three
			// arrays double together, staying the same length because Reset gives them equal
			// sizes.
			if(((length - 1 + 1) == triangleCount) ){
				System.Array.Resize<TriangulatorTriangle>(ref triangles, 2 * (((current == null) ? 0 : current.Length) - 1 + 1));
				System.Array.Resize<LorlaRel.RENNORIX.DRAROVEL_SingleVector>(ref triangleValues, 2 * (((triangleValues == null) ? 0 : triangleValues.Length) - 1 + 1));
				System.Array.Resize<TriangulatorTriangleIndices>(ref triangleIndices, 2 * (((triangleIndices == null) ? 0 : triangleIndices.Length) - 1 + 1));
			};
			triangles[triangleCount].x1 = vertices[i].x ;
			triangles[triangleCount].y1 = vertices[i].y ;
			triangles[triangleCount].z1 = vertices[i].z ;
			triangles[triangleCount].x2 = vertices[j].x ;
			triangles[triangleCount].y2 = vertices[j].y ;
			triangles[triangleCount].z2 = vertices[j].z ;
			triangles[triangleCount].x3 = vertices[k].x ;
			triangles[triangleCount].y3 = vertices[k].y ;
			triangles[triangleCount].z3 = vertices[k].z ;
			triangleValues[triangleCount].X = (float)vertices[i].value ;
			triangleValues[triangleCount].Y = (float)vertices[j].value ;
			triangleValues[triangleCount].Z = (float)vertices[k].value ;
			triangleIndices[triangleCount].first = i;
			triangleIndices[triangleCount].second = j;
			triangleIndices[triangleCount].third = k;
			triangleCount ++;
			// Each triangle removes one vertex from both the overall open count and the active
			// ring.
			openVertexCount --;
			ringVertexCount --;
		}
		/// <summary>
		/// Clips ears around the active ring in alternating direction: after one triangle it steps
		/// back to vertexA's unclipped predecessor, after the next it continues from vertexC. A
		/// failed test shifts the pair one vertex, backward in the first half and forward in the
		/// second; three failures in a row end the call.
		/// </summary>
		internal void ClipEars(){
			for( ; ; ){
				vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
				if( vertexC == -1){
					vertexB = vertexA;
					vertexA = vertices[vertexA].prev;
					vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
					if( vertexC == -1){
						vertexB = vertexA;
						vertexA = vertices[vertexA].prev;
						vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
						if( vertexC == -1){
							return;
						};
					};
				};
				EmitTriangle( vertexA, vertexB , vertexC );
				// A ring of n vertices yields n − 2 triangles, leaving 2 unclipped vertices, which
				// marks it finished.
				if( ringVertexCount == 2) return;
				vertexB = vertexA;
				// Walks back past clipped vertices so the new pair is vertexA's unclipped
				// predecessor and vertexA.
				for( ; ; ){
					vertexA = vertices[vertexB].prev;
					if( vertices[vertexA].clipped == 0) break;
					vertexB = vertexA;
				};
				vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
				if( vertexC == -1){
					vertexA = vertexB;
					vertexB = vertices[vertexB].next;
					vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
					if( vertexC == -1){
						vertexA = vertexB;
						vertexB = vertices[vertexB].next;
						vertexC = TryClipEar( ref vertexA, ref vertexB ) ;
						if( vertexC == -1){
							return;
						};
					};
				};
				EmitTriangle( vertexA, vertexB , vertexC );
				// EmitTriangle linked vertexA to vertexC, so vertexA, vertexC is the next adjacent
				// pair to test.
				vertexB = vertexC;
				if( ringVertexCount == 2) return;
			};
		}
		/// <summary>
		/// Swaps the first adjacent pair in first..last whose Y is out of order and returns -1 at
		/// once, or returns 0 if the range is ordered. Only y and vertex move, since a tie group
		/// shares one X.
		/// </summary>
		internal int BubblePassByY( int first, int last ){
			int w, index;
			double y1, y2, temp ;

			for( w = first; w <= last - 1; w ++) {
				y1 = sortedVertices[w].y ;
				y2 = sortedVertices[w + 1].y ;
				if( y1 > y2){
					temp = y2 ;
					sortedVertices[w + 1].y = y1 ;
					sortedVertices[w].y = temp ;
					index = sortedVertices[w + 1].vertex ;
					sortedVertices[w + 1].vertex = sortedVertices[w].vertex ;
					sortedVertices[w].vertex = index ;
					return -1;
				}
			};
			return 0;
		}
		/// <summary>
		/// QuickSortByX leaves equal X values in no set order; this finds each run of equal X and
		/// orders it by Y, repeating single-swap passes until one finds nothing. Requires count
		/// &gt;= 1.
		/// </summary>
		internal void SortTiesByY( int count ){
			int i, groupEnd ;
			double x, nextX ;

			i = 0;
			x = sortedVertices[i].x;
			for( ; ; ){
				i ++;
				if( i == count) break;
				nextX = sortedVertices[i].x;
				if( x == nextX){
					var groupStart = i - 1;
					groupEnd = groupStart;
					// groupEnd extends while X stays equal. For X values 1, 2, 2, 2, 3 the run is
					// slots 1 to 3, and i jumps to 3 so scanning resumes after it.
					for( ; ; ){
						if( groupEnd + 1 < count ){
							groupEnd ++;
						}else{
							break;
						};
						if( x != sortedVertices[groupEnd].x ){
							groupEnd --;
							break;
						};
					};
					for( ; ; ){
						if( BubblePassByY( groupStart, groupEnd ) == 0){
							break;
						};
					};
					i = groupEnd;
				};
				x = nextX;
			};
		}
		internal void SortByX( int low, int high ){
			QuickSortByX( low, high );
		}
		/// <summary>
		/// Triangulates the ring holding startVertex, then recurses on each remaining ring with at
		/// least three open vertices, as picked by TakeNextRing; returns triangleCount.
		/// </summary>
		internal int TriangulateRing(){
			int ring, index ;
			int lastIndex ;

			vertexA = startVertex ;
			ring = vertices[startVertex].ring ;
			currentPart = ring ;
			// Clipping works on label 0 only, so when the start vertex belongs to another ring the
			// labels swap: label-0 vertices take that ring's label, and that ring's vertices
			// become 0 and are counted.
			if(ring != 0){
				ringVertexCount = 0;
				lastIndex = vertexCount - 1;
				index = 0;
				for( ; index <= lastIndex; index ++) {
					if(vertices[index].ring == 0){
						vertices[index].ring = ring ;
					}else{
						if(vertices[index].ring == ring){
							vertices[index].ring = 0;
							ringVertexCount ++;
						};
					};
				};
			};
			vertexB = vertices[startVertex].next ;
			ClipEars();
			// Walks the ring retrying ClipEars from each unclipped vertex until 2 remain; a
			// clipped vertex is passed by an extra step to next.
			for( ; ;){
				vertexA = vertices[vertexA].next ;
				if( vertices[vertexA].clipped == 0){
					if( ringVertexCount <= 2) break;
					vertexB = vertices[vertexA].next ;
					ClipEars();
					// idlePassCount counts passes without a new triangle. Once it exceeds the ring size the
					// ring is abandoned, so a stuck ring cannot loop forever.
					if( triangleCount != lastTriangleCount){
						lastTriangleCount = triangleCount;
						idlePassCount = 0;
					}else{
						// When a ring is given up, the counter is cleared only for rings of three
						// or fewer vertices; otherwise it carries into the next ring's passes
						// until Execute clears it.
						if( idlePassCount > ringVertexCount){
							if( ringVertexCount <= 3){
								idlePassCount = 0;
							};
							break;
						};
						idlePassCount ++;
					};
				}else{
					vertexA = vertices[vertexA].next ;
				};
			};
			// The finished ring's leftovers leave the open count. Rings of 4 and 3 start at 7; two
			// triangles bring it to 5 and the ring count to 2, leaving 3, enough for TakeNextRing
			// and another call.
			if( ringVertexCount != openVertexCount ){
				openVertexCount -= ringVertexCount ;
				if( openVertexCount >= 3){
					startVertex = TakeNextRing( );
					if( startVertex != -1) TriangulateRing();
				};
			};
			return triangleCount;
		}
		/// <summary>
		/// Tests segment (x1,y1)-(x2,y2) against (x3,y3)-(x4,y4) using parameters ua and ub along
		/// each. Returns 0 when both lie in 0..1, endpoints included, else 1 with the crossing of
		/// the infinite lines still written. Parallel or collinear segments (V = 0) return 1 with
		/// the point set to 0, 0.
		/// </summary>
		internal int IntersectSegments( double x1, double y1, double x2, double y2, double x3,
		                    double y3, double x4, double y4,
		                    ref double crossX, ref double crossY )
		{
			double W, Q, V ;
			int result ;
			W = ( x4 - x3 ) * ( y1 - y3 ) -
                ( y4 - y3 ) * ( x1 - x3 ) ;
			Q = ( x2 - x1 ) * ( y1 - y3 ) -
                ( y2 - y1 ) * ( x1 - x3 ) ;
			V = ( y4 - y3 ) * ( x2 - x1 ) -
                ( x4 - x3 ) * ( y2 - y1 ) ;
			// For (0,0)-(2,2) and (0,2)-(2,0): W = −4, Q = −4, V = −8, so ua = ub = 0.5 and the
			// crossing is (1,1).
			if( V != 0 ){
				var ua = W / V ;
				var ub = Q / V ;
				if( ua >= 0 && ua <= 1 &&
				    ub >= 0 && ub <= 1 ){
					crossX = x1 + ua * ( x2 - x1 );
					crossY = y1 + ua * ( y2 - y1 );
					result = 0;
				}else{
					crossX = x1 + ua * ( x2 - x1 );
					crossY = y1 + ua * ( y2 - y1 );
					result = 1;
				};
			}else{
				crossX = 0;
				crossY = 0 ;
				result = 1;
			}
			return result;
		}
		/// <summary>
		/// Closes the current contour. Fewer than three vertices, or zero area, discards it through
		/// DropContour. Negative area marks a hole, positive an outer ring; self-crossings are then
		/// straightened.
		/// </summary>
		internal bool CloseContour(){
			bool result;
			EarClippingTriangulator.ClosingContour part;
			result = false;
			part.owner = this;
			int length;
			var current = contours;
			if (current == null) length = 0;
			else length = current.Length;

			// The contour being closed is always the last record, and lastVertex is inclusive. A
			// dropped contour keeps its record, which the next part reuses since its vertices get
			// the same ring label.
			part.index = length - 1;
			contours[part.index].lastVertex = vertexCount - 1;

			if(vertexCount - contours[part.index].firstVertex < 3 )
			{
				DropContour(ref part);
				return result;
			};
			var orientation = ContourOrientation(ref part);
			if(orientation != -1 )
			{
                switch (orientation)
                {
                    case 1:
                        contours[part.index].isHole = false;
                        break;
                    default:
                        DropContour(ref part);
                        return result;
                }
			}
			else{
				contours[part.index].isHole = true;
			};
			// Crossings are collapsed only for kept contours, after the orientation is recorded.
			StraightenCrossings(ref part);
			result = true;
			return result;
		}
		/// <summary>
		/// Appends a contour record starting at the next vertex slot and saves startVertex, so
		/// DropContour can restore the leftmost-vertex choice if this contour is discarded.
		/// </summary>
		internal void OpenContour(){
			int length;
			var current = contours;
			if (current == null) length = 0;
			else length = current.Length;
			System.Array.Resize<TriangulatorContour>(ref contours, length - 1 + 2) ;

			contours[contours.Length - 1].index = contours.Length - 1;
			contours[contours.Length - 1].firstVertex = vertexCount ;
			contours[contours.Length - 1].savedStartVertex = startVertex ;
		}
		/// <summary>
		/// Releases every array by resizing it to zero length before the base class's teardown.
		/// </summary>
		protected internal override void doDestroy() /* override */ {
			System.Array.Resize<TriangulatorVertex>(ref vertices,0) ; 
			System.Array.Resize<TriangulatorSortedSlot>(ref sortedVertices,0) ; 
			System.Array.Resize<TriangulatorTriangle>(ref triangles,0) ; 
			System.Array.Resize<TriangulatorContour>(ref contours,0) ; 
			System.Array.Resize<LorlaRel.RENNORIX.DRAROVEL_SingleVector>(ref triangleValues,0) ; 
			System.Array.Resize<TriangulatorTriangleIndices>(ref triangleIndices,0) ; 
			base.doDestroy( );
		}
		public EarClippingTriangulator() {
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			cc6.VTki();
		}
		/// <summary>
		/// Must run before adding vertices: AddVertex and EmitTriangle grow from its 32-slot arrays
		/// and single contour record. vertices is cut to zero first so every vertex field starts at
		/// its default.
		/// </summary>
		public void Reset(){
			contourStart = 0;
			openVertexCount = 0;
			ringVertexCount = 0;
			currentPart = 0;
			triangleCount = 0;
			vertexCount = 0;
			maxPart = 0;
			minX = 1e+37;
			startVertex = 0;
			idlePassCount = 0;
			System.Array.Resize<TriangulatorVertex>(ref vertices,0) ; 
			System.Array.Resize<TriangulatorVertex>(ref vertices,32) ; 
			System.Array.Resize<TriangulatorSortedSlot>(ref sortedVertices,32) ; 
			System.Array.Resize<TriangulatorTriangle>(ref triangles,32) ; 
			System.Array.Resize<LorlaRel.RENNORIX.DRAROVEL_SingleVector>(ref triangleValues,32) ; 
			System.Array.Resize<TriangulatorTriangleIndices>(ref triangleIndices,32) ; 
			System.Array.Resize<TriangulatorContour>(ref contours,1) ; 
			contours[0].index = 0;
			contours[0].firstVertex = 0;
		}
		public void AddVertex( int partId, double x, double y, double z, double value ){
			EarClippingTriangulator self;
			self = this ;
			if(maxPart < partId){ 
				maxPart = partId; 
			};
			// If the very first vertex carries a partId other than 0, the contour closed here is
			// empty, so it is dropped and the counters stay at 0.
			if( currentPart != partId ){
				if(self.CloseContour( )){
					self.OpenContour( );
					vertices[contourStart].prev = vertexCount - 1;
					vertices[vertexCount - 1].next = contourStart ;
					contourStart = vertexCount;
					currentPart = partId;
				}else{
					contourStart = vertexCount;
					currentPart = partId ;
				}
			};
			// vertices and sortedVertices double together; only vertices' length is checked, so
			// both must stay the same length.
			if(((((vertices == null) ? 0 : vertices.Length) - 1 + 1) == vertexCount) ){
				System.Array.Resize<TriangulatorVertex>(ref vertices, 2 * (((vertices == null) ? 0 : vertices.Length)
					- 1 + 1)) ; 
				System.Array.Resize<TriangulatorSortedSlot>(ref sortedVertices, 2 * (((sortedVertices == null) ? 0 : sortedVertices.Length)
					- 1 + 1)) ; 
			};
			vertices[vertexCount].index = vertexCount;
			vertices[vertexCount].ring = ((contours == null) ? 0 : contours.Length) - 1;
			vertices[vertexCount].x = x ;
			vertices[vertexCount].y = y ;
			vertices[vertexCount].z = z;
			vertices[vertexCount].value = value;
			vertices[vertexCount].textureU = 0 ;
			vertices[vertexCount].textureV = 0 ;
			// prev and next point at neighbouring slots for now; the contour's end links are set
			// when it is closed, in AddVertex or Execute.
			vertices[vertexCount].prev = vertexCount - 1;
			vertices[vertexCount].next = vertexCount + 1;
			vertices[vertexCount].clipped = 0;
			vertices[vertexCount].sourceIndex = -1;
			if(minX > x ){
				minX = x ;
				startVertex = vertexCount;
			};
			// Only first-contour vertices (label 0) count toward ringVertexCount here; other rings
			// are counted when relabeled.
			if(((contours == null) ? 0 : contours.Length) - 1 == 0 )
			{
				ringVertexCount ++;
			};
			// The sorted copy starts in input order; Execute sorts it.
			sortedVertices[vertexCount].vertex = vertexCount;
			sortedVertices[vertexCount].x= x ;
			sortedVertices[vertexCount].y = y;
			vertexCount ++;
		}
		/// <summary>
		/// Same as AddVertex but keeps sourceIndex so GetTriangleUIds can report original vertex indexes.
		/// </summary>
		public void AddVertexWithIndex( int partId, double x, double y, double z, double value, int sourceIndex ){
			EarClippingTriangulator self;
			self = this ;
			if(maxPart < partId){ 
				maxPart = partId; 
			};
			// Contour closing, growth and linking work as in AddVertex.
			if( currentPart != partId ){
				if(self.CloseContour( )){
					self.OpenContour( );
					vertices[contourStart].prev = vertexCount - 1;
					vertices[vertexCount - 1].next = contourStart ;
					contourStart = vertexCount;
					currentPart = partId;
				}else{
					contourStart = vertexCount;
					currentPart = partId ;
				}
			};
			if(((((vertices == null) ? 0 : vertices.Length) - 1 + 1) == vertexCount) ){
				System.Array.Resize<TriangulatorVertex>(ref vertices, 2 * (((vertices == null) ? 0 : vertices.Length)
					- 1 + 1)) ; 
				System.Array.Resize<TriangulatorSortedSlot>(ref sortedVertices, 2 * (((sortedVertices == null) ? 0 : sortedVertices.Length)
					- 1 + 1)) ; 
			};
			vertices[vertexCount].index = vertexCount;
			vertices[vertexCount].ring = ((contours == null) ? 0 : contours.Length) - 1;
			vertices[vertexCount].x = x ;
			vertices[vertexCount].y = y ;
			vertices[vertexCount].z = z;
			vertices[vertexCount].value = value;
			vertices[vertexCount].textureU = 0 ;
			vertices[vertexCount].textureV = 0 ;
			vertices[vertexCount].prev = vertexCount - 1;
			vertices[vertexCount].next = vertexCount + 1;
			vertices[vertexCount].clipped = 0;
			vertices[vertexCount].sourceIndex = sourceIndex ;
			if(minX > x ){
				minX = x ;
				startVertex = vertexCount;
			};
			if(((contours == null) ? 0 : contours.Length) - 1 == 0 )
			{
				ringVertexCount ++;
			};
			sortedVertices[vertexCount].vertex = vertexCount;
			sortedVertices[vertexCount].x= x ;
			sortedVertices[vertexCount].y = y;
			vertexCount ++;
		}
		/// <summary>
		/// Same as AddVertex but also stores a normal and texture coordinates for GetTriangleTuv. sourceIndex is not set
		/// here.
		/// </summary>
		public void AddVertexTuv( int partId, double x, double y, double z, double value,
							  float normalX,
		                      float normalY,
		                      float normalZ,
		                      float textureU, float textureV)
		{
			EarClippingTriangulator self;
			self = this ;
			if(maxPart < partId){ 
				maxPart = partId; 
			};
			if( currentPart != partId ){
				if(self.CloseContour( )){
					self.OpenContour( );
					vertices[contourStart].prev = vertexCount - 1;
					vertices[vertexCount - 1].next = contourStart ;
					contourStart = vertexCount;
					currentPart = partId;
				}else{
					contourStart = vertexCount;
					currentPart = partId ;
				}
			};
			if(((((vertices == null) ? 0 : vertices.Length) - 1 + 1) == vertexCount) ){
				System.Array.Resize<TriangulatorVertex>(ref vertices, 2 * (((vertices == null) ? 0 : vertices.Length)
					- 1 + 1)) ; 
				System.Array.Resize<TriangulatorSortedSlot>(ref sortedVertices, 2 * (((sortedVertices == null) ? 0 : sortedVertices.Length)
					- 1 + 1)) ; 
			};
			vertices[vertexCount].index = vertexCount;
			vertices[vertexCount].ring = ((contours == null) ? 0 : contours.Length) - 1;
			vertices[vertexCount].x = x ;
			vertices[vertexCount].y = y ;
			vertices[vertexCount].z = z;
			vertices[vertexCount].value = value;
			vertices[vertexCount].normalX = normalX ;
			vertices[vertexCount].normalY = normalY;
			vertices[vertexCount].normalZ = normalZ ;
			vertices[vertexCount].textureU = textureU ;
			vertices[vertexCount].textureV = textureV ;
			vertices[vertexCount].prev = vertexCount - 1;
			vertices[vertexCount].next = vertexCount + 1;
			vertices[vertexCount].clipped = 0;
			if(minX > x ){
				minX = x ;
				startVertex = vertexCount;
			};
			if(((contours == null) ? 0 : contours.Length) - 1 == 0 )
			{
				ringVertexCount ++;
			};
			sortedVertices[vertexCount].vertex = vertexCount;
			sortedVertices[vertexCount].x= x ;
			sortedVertices[vertexCount].y = y;
			vertexCount ++;
		}
		/// <summary>
		/// Closes the last contour's ring, records the input count, sorts and ranks the points,
		/// then triangulates every ring from the leftmost vertex. Returns the triangle count, so
		/// valid getter indexes run from 0 to count − 1; with fewer than 3 vertices nothing is done
		/// and 0 is returned.
		/// </summary>
		public int Execute(){
			int count ;
			EarClippingTriangulator self;
			self = this ;
			if(vertexCount < 3 ){ 
				return 0;
			}
			;
			vertices[contourStart].prev = vertexCount - 1;
			vertices[vertexCount - 1].next = contourStart ;
			openVertexCount = vertexCount;
			inputVertexCount = vertexCount;
			self.SortByX( 0, vertexCount - 1 );
			self.SortTiesByY( vertexCount );
			self.RankSortedVertices();
			lastTriangleCount = 0;
			self.TriangulateRing();
			idlePassCount = 0;
			count = triangleCount;
			return count;
		}
		/// <summary>
		/// Coordinates are kept as double and narrowed to float here.
		/// </summary>
		public void GetTriangle( int index, ref float x1, ref float y1, ref float z1, ref float x2,
		                  ref float y2, ref float z2, ref float x3, ref float y3, ref float z3 ){
			x1 = (float)triangles[index].x1;
			y1 = (float)triangles[index].y1;
			z1 = (float)triangles[index].z1;
			x2 = (float)triangles[index].x2;
			y2 = (float)triangles[index].y2;
			z2 = (float)triangles[index].z2;
			x3 = (float)triangles[index].x3;
			y3 = (float)triangles[index].y3;
			z3 = (float)triangles[index].z3;
		}
		public void GetTriangleM( int index, ref float value1, ref float value2, ref float value3 ){
			value1 = triangleValues[index].X;
			value2 = triangleValues[index].Y;
			value3 = triangleValues[index].Z;
		}
		/// <summary>
		/// Indexes are internal vertex slots; bridge copies have slots at or above the input vertex
		/// count.
		/// </summary>
		public void GetTriangleIndices( int i, ref int first, ref int second, ref int third )
		{
			first = triangleIndices[i].first;
			second = triangleIndices[i].second;
			third = triangleIndices[i].third;
		}
		/// <summary>
		/// Reports each corner's sourceIndex: the value given to AddVertexWithIndex, -1 for
		/// AddVertex vertices, and for a bridge copy the value of the vertex it was copied from.
		/// </summary>
		public void GetTriangleUIds(int i, ref int first, ref int second, ref int third)
		{
			first = vertices[triangleIndices[i].first].sourceIndex;
			second = vertices[triangleIndices[i].second].sourceIndex;
			third = vertices[triangleIndices[i].third].sourceIndex;
		}
		public void GetTriangleTuv(int i, ref LorlaRel.RENNORIX.DRAROVEL_SingleVector normal1, ref LorlaRel.RENNORIX.DRAROVEL_SingleVector normal2, ref LorlaRel.RENNORIX.DRAROVEL_SingleVector normal3, ref float u1, ref float v1, ref float u2, ref float v2, ref float u3, ref float v3)
		{
			normal1.X = vertices[triangleIndices[i].first].normalX;
			normal1.Y = vertices[triangleIndices[i].first].normalY;
			normal1.Z = vertices[triangleIndices[i].first].normalZ;

			normal2.X = vertices[triangleIndices[i].second].normalX;
			normal2.Y = vertices[triangleIndices[i].second].normalY;
			normal2.Z = vertices[triangleIndices[i].second].normalZ;

			normal3.X = vertices[triangleIndices[i].third].normalX;
			normal3.Y = vertices[triangleIndices[i].third].normalY;
			normal3.Z = vertices[triangleIndices[i].third].normalZ;

			u1 = vertices[triangleIndices[i].first].textureU;
			v1 = vertices[triangleIndices[i].first].textureV;
			u2 = vertices[triangleIndices[i].second].textureU;
			v2 = vertices[triangleIndices[i].second].textureV;
			u3 = vertices[triangleIndices[i].third].textureU;
			v3 = vertices[triangleIndices[i].third].textureV;
        }
		/// <summary>
		/// Barycentric test with boundaries included; a zero-area triangle (denominator 0) holds no
		/// point. For corners (0,0), (4,0), (0,4) and point (1,1): denominator 16, alpha 0.5, beta
		/// 0.25, gamma 0.25, so it is inside.
		/// </summary>
		internal static bool PointInTriangle( ref EarClippingTriangulator.TriangleWithPoint triangle ){
			double denominator, alpha, beta, gamma ;
			bool inside;
			inside = false;
			denominator = ( triangle.y2 - triangle.y3 ) * ( triangle.x1 - triangle.x3 ) + ( triangle.x3 - triangle.x2 ) * ( triangle.y1 - triangle.y3 ) ;
			if( denominator == 0 ){
				return inside;
			}
			;
			alpha = ( triangle.y2 - triangle.y3 ) * ( triangle._x - triangle.x3 )
                   + ( triangle.x3 - triangle.x2 ) * ( triangle._y - triangle.y3 ) ;
			alpha /= denominator;
			if( alpha < 0 || alpha > 1 ){
				return inside;
			}
			;
			beta = ( triangle.y3 - triangle.y1 ) * ( triangle._x - triangle.x3 )
                   + ( triangle.x1 - triangle.x3 ) * ( triangle._y - triangle.y3 ) ;
			beta /= denominator;
			if( beta < 0 || beta > 1 ){
				return inside;
			}
			;
			gamma = 1 - alpha - beta;
			if( gamma < 0 || gamma > 1 ){
				return inside;
			}
			;
			inside = true;
			return inside;
		}
		/// <summary>
		/// Sorts sortedVertices[low..high] by X in place, partitioning around the middle slot's X
		/// and recursing on both sides; whole slots move, so vertex indexes stay with their
		/// coordinates.
		/// </summary>
		internal void QuickSortByX( int low, int high ){
			int left;
			int right;
			double pivot ;

			left = low;
			right = high ;
			pivot = sortedVertices[( left + right ) / 2].x;
			do{
				for( ; sortedVertices[left].x < pivot ; left++ ){
				};
				for( ; sortedVertices[right].x > pivot ; right-- ){
				};
				if( left <= right ){
					var swap = sortedVertices[left ];
					sortedVertices[left] = sortedVertices[right];
					sortedVertices[right ] = swap ;
					left ++;
					right --;
				};
			} while( ! ( left > right) ) ;
			if( right > low ){
				QuickSortByX( low, right ) ;
			};
			if( left < high ){
				QuickSortByX( left, high ) ;
			};
		}
		/// <summary>
		/// Discards the last contour by moving vertexCount back to its first slot and restoring the
		/// startVertex saved when it opened. For the first contour every counter returns to 0,
		/// including ringVertexCount, which only that contour fed.
		/// </summary>
		internal static void DropContour(ref EarClippingTriangulator.ClosingContour part)
		{
			int i;
			int length;
			var current = part.owner.contours;
			if (current == null) length = 0;
			else length = current.Length;
			i = length - 1;
			if( i > 0)
			{
				part.owner.contourStart = part.owner.contours[i - 1].firstVertex ;
				part.owner.vertexCount = part.owner.contours[i].firstVertex ;
				part.owner.startVertex = part.owner.contours[i].savedStartVertex ;
			}
			else
			{
				part.owner.contourStart = 0;
				part.owner.vertexCount = 0;
				part.owner.startVertex = 0;
				part.owner.ringVertexCount = 0;
			};
		}
		/// <summary>
		/// Checks segment b→b+1 against segment b+m−1→b+m; when they cross, vertices b+1 to b+m−1
		/// all move onto the crossing, collapsing the loop between. A gap-3 pass runs first and
		/// ends the method if it finds nothing; otherwise single passes with gaps 4 to 8 follow.
		/// Gap 3 skips the adjacent segment, which shares an endpoint.
		/// </summary>
		internal static void StraightenCrossings(ref EarClippingTriangulator.ClosingContour part)
		{
			int b, c, m, crossings;
			double crossX, crossY;
			crossX = 0;
			crossY = 0;
			m = 3;
			for (; ; )
			{
				crossings = 0;
				if (part.owner.contours[part.index].lastVertex - part.owner.contours[part.index].firstVertex > m)
				{
					b = part.owner.contours[part.index].firstVertex;
					for (; ; )
					{
						var segmentEnd = b + 1;
						var otherStart = b + m - 1;
						var otherEnd = b + m;
						var x1 = part.owner.vertices[b].x;
						var y1 = part.owner.vertices[b].y;
						var x2 = part.owner.vertices[segmentEnd].x;
						var y2 = part.owner.vertices[segmentEnd].y;
						var x3 = part.owner.vertices[otherStart].x;
						var y3 = part.owner.vertices[otherStart].y;
						var x4 = part.owner.vertices[otherEnd].x;
						var y4 = part.owner.vertices[otherEnd].y;
						// A zero-length first segment is skipped. With gap 3, b=(0,0), b+1=(2,2),
						// b+2=(0,2), b+3=(2,0) cross at (1,1), so b+1 and b+2 both become (1,1).
						if ((x1 != x2 || y1 != y2) &&
							part.owner.IntersectSegments(x1, y1, x2, y2, x3, y3, x4, y4, ref crossX, ref crossY) == 0)
						{
							for (c = 1; c <= m - 1; c++)
							{
								part.owner.vertices[b + c].x = crossX;
								part.owner.vertices[b + c].y = crossY;
							}
							crossings++;
						};
						b = b + 1;
						// b stops before lastVertex − m, so b+m never passes lastVertex − 1 and
						// the last vertex is never an endpoint of a tested segment.
						if (b >= part.owner.contours[part.index].lastVertex - m) break;
					};
				};
				if (m == 3)
				{
					if (crossings == 0) break;
					m = m + 1;
				}
				else if (m == 8)
				{
					break;
				}
				else
				{
					m = m + 1;
				}
			};
		}
		/// <summary>
		///
		/// Determines contour orientation from its signed area.
		///
		/// </summary>
		/// <returns>
		/// Returns: 0 if the signed area is zero
		/// -1 if the signed area is negative
		/// 1 if the signed area is positive
		/// </returns>
		internal static int ContourOrientation( ref EarClippingTriangulator.ClosingContour part ){
			int i;
			int last ;
			double originX = 0, originY = 0, area ;
			double x1, y1, x2, y2 ;
			bool first ;

			area = 0.0 ;
			first = true ;
			// Sums edges firstVertex→firstVertex+1 through lastVertex−1→lastVertex. Coordinates
			// are relative to the first vertex not above 1e30; when that is firstVertex, the
			// closing edge's term would be zero, so leaving it out changes nothing.
			last = part.owner.contours[part.index].lastVertex - 1;
			i = part.owner.contours[part.index].firstVertex ;
			if( i <= last){
				last ++;
				do {
					var next = i + 1;
					x1 = part.owner.vertices[i].x ;
					y1 = part.owner.vertices[i].y ;
					// A vertex with X or Y above 1e30 is skipped, as is any edge ending at one.
					if(x1 > 1000000000000000000000000000000.0 || ( y1 > 1000000000000000000000000000000.0 ) ){
					}else{
						if(first){
							originX = x1 ;
							originY = y1 ;
							first = false ;
						};
						x1 -= originX ;
						y1 -= originY ;
						x2 = part.owner.vertices[next].x ;
						y2 = part.owner.vertices[next].y ;
						if( !( x2 > 1000000000000000000000000000000.0 || ( y2 > 1000000000000000000000000000000.0 ) ) )
						{
							x2 -= originX ;
							y2 -= originY ;
							// Shoelace term. Square (0,0), (1,0), (1,1), (0,1) adds 0, 0.5 and 0.5
							// for area 1, result 1, so CloseContour marks it isHole false.
							area += ( y2 * x1 - y1 * x2 ) / 2 ;
						};
					};
					i ++;
				} while( i != last);
			};
			if( area < 0 ) return -1;
            if (area > 0) return 1;
			return 0;
		}
	}
}
