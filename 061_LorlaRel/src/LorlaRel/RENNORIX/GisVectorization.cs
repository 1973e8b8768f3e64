/*
 * Builds a Voronoi diagram, and optionally the matching Delaunay triangles, from the points of a
 * vector layer with a sweep line that moves upward in y. Execute turns each shape into sites:
 * point coordinates, every vertex of a multipoint, or a centroid for other shapes. It then sorts
 * them, drops near-duplicates and calls Compute. Compute merges two event streams: the sorted
 * sites, and a bucketed priority queue of candidate vertices ordered by YStar. A linked list of
 * half edges, reached through a coarse x hash, holds the current sweep front. Edges that get both
 * end vertices are clipped to the extent and collected in FinishedEdges, and Clear frees
 * everything a run built.
 */
using System;
using System.IO;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.Windows;
using System.Windows.Controls;
using RtlGlobal = LorlaRel.RTL.__Global;
using RennorixGlobal = LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
	public class Unit_GisVectorization
	{
		
		/// <summary>
		/// Registers the grid-to-polygon pipeline's meta instance under the key
		/// "Vectorization.GridToPolygon", so that the pipeline can be looked up by that name.
		/// </summary>
		public static void SelfRegisterPipeline(
		)
		{
			__Global.RegisterPipeline( "Vectorization.GridToPolygon", T_Pipeline_GridToPolygon.MetaClass.Instance ) ;
		}
	}
}
namespace Internal
{
	/// <summary>
	/// Holds the state of one run. Execute fills Sites and Extent and creates the lists, Compute
	/// fills them, and Clear frees every object the lists and Sites refer to.
	/// </summary>
	internal class VoronoiSolver
	{
		/// <summary>
		/// Voronoi vertices found by intersecting neighbouring half edges during the sweep.
		/// </summary>
		internal TObjectList<object> Vertices ;
		internal TObjectList<object> Edges ;
		/// <summary>
		/// Subset of Edges whose two end vertices are both known; SetEndPoint clips each one to the
		/// extent before adding it.
		/// </summary>
		internal TObjectList<object> FinishedEdges ;
		/// <summary>
		/// Every half edge created, including the two sentinels and the queue bucket heads, so that
		/// Clear can free them.
		/// </summary>
		internal TObjectList<object> HalfEdges ;
		internal TObjectList<object> Triangles ;
		/// <summary>
		/// Sorted sites with near-duplicates removed; only the first SiteCount slots are filled.
		/// </summary>
		internal VoronoiSite[] Sites ;
		internal int hashSize ;
		/// <summary>
		/// Sentinels at both ends of the sweep front list. They have no Edge, are never deleted,
		/// and stay in the first and last hash buckets.
		/// </summary>
		internal VoronoiHalfEdge leftEnd ;
		internal VoronoiHalfEdge rightEnd ;
		/// <summary>
		/// Maps an x bucket to some half edge near that x; entries whose half edge was deleted are
		/// dropped lazily by GetHash.
		/// </summary>
		internal VoronoiHalfEdge[] hashTable ;
		internal double deltaX ;
		internal double deltaY ;
		internal double borderDistance ;
		internal int queueHashSize ;
		/// <summary>
		/// Each bucket starts with a dummy head whose Next chain is sorted by YStar, then by vertex
		/// X.
		/// </summary>
		internal VoronoiHalfEdge[] queueHash ;
		internal int queueCount ;
		/// <summary>
		/// Lowest bucket that may be non-empty; QueueBucket lowers it and QueueMinPoint raises it.
		/// </summary>
		internal int queueMin ;
		internal int sqrtSiteCount ;
		/// <summary>
		/// First and lowest site, used as the region on either side of the sentinels.
		/// </summary>
		internal VoronoiSite bottomSite ;
		internal DRAROVEL_LayerVector Layer ;
		internal int SiteCount ;
		internal DRAROVEL_Extent Extent ;
		internal DRAROVEL_DimensionType Dimension ;
		protected internal bool Triangulate ;
		/// <summary>
		/// Read position into Sites, passed by reference so that NextSite can advance it.
		/// </summary>
		internal struct SiteCursor {
			internal int idx ;
			internal VoronoiSolver owner ;
		}
		/// <summary>
		/// Returns the half edge on the sweep front directly left of the point. For example, XMin
		/// 0, deltaX 100, hashSize 20 and x 37 give 37/100*20 = 7.4, so bucket 7.
		/// </summary>
		internal VoronoiHalfEdge LeftBoundary(
			DRAROVEL_Point3D _point
		)
		{
			VoronoiSolver self = this ;
			int offset, bucket ;
			if ( deltaX == 0 )
			{
				bucket = hashSize - 1 ;
			}
			else
			{
				bucket = ( int )( RtlGlobal.TruncS( ( _point.X - Extent.XMin )/deltaX * hashSize ) ) ;
				if ( bucket < 0 )
				{
					bucket = 0 ;
				}
				if ( bucket >= hashSize )
				{
					bucket = hashSize - 1 ;
				}
			}
			VoronoiHalfEdge he = self.GetHash( bucket ) ;
			// An empty bucket is searched outward one step at a time on both sides. Buckets 0 and
			// hashSize-1 hold the sentinels, so the search ends there at the latest.
			if ( he == null )
			{
				offset = 1 ;
				for ( ; ; )
				{
					he = self.GetHash( bucket - offset ) ;
					if ( he != null )
					{
						break ;
					}
					he = self.GetHash( bucket + offset ) ;
					if ( he != null )
					{
						break ;
					}
					offset ++ ;
				}
			}
			// Walks right while the point lies right of the half edge, starting from leftEnd or
			// from a half edge the point is right of, then steps back one. Otherwise it walks left
			// until leftEnd or until the point lies right. Either way the result is the last half
			// edge the point is right of.
			if ( he != leftEnd ? he != rightEnd ? he.IsRightOf( _point ) : false : true )
			{
				bool moveRight ;
				do
				{
					he = he.Right ;
					moveRight = ( he != rightEnd ) && he.IsRightOf( _point ) ;
				}
				while ( moveRight ) ;
				he = he.Left ;
			}
			else
			{
				bool moveLeft ;
				do
				{
					he = he.Left ;
					moveLeft = ( he != leftEnd ) && ( ! he.IsRightOf( _point ) ) ;
				}
				while ( moveLeft ) ;
			}
			// Caches the result for later lookups, but never in the two end buckets, so those keep
			// their sentinels.
			if ( bucket > 0 ? bucket < hashSize - 1 : false )
			{
				hashTable[ bucket ] = he ;
			}
			return he ;
		}
		/// <summary>
		/// Returns null for a bucket outside the table, which lets the outward search in
		/// LeftBoundary run past the array ends. It also clears and returns null for an entry whose
		/// half edge was deleted.
		/// </summary>
		internal VoronoiHalfEdge GetHash(
			int _bucket
		)
		{
			VoronoiHalfEdge he ;
			if ( _bucket >= 0 ? _bucket >= hashSize : true )
			{
				he = null ;
				return he ;
			}
			he = hashTable[ _bucket ] ;
			if ( he == null )
			{
				return he ;
			}
			if ( he.Deleted == false )
			{
				return he ;
			}
			hashTable[ _bucket ] = null ;
			he = null ;
			return he ;
		}
		/// <summary>
		/// Unlinks the half edge from the front but keeps its own Left and Right links. The Deleted
		/// flag lets GetHash evict stale hash entries.
		/// </summary>
		internal void DeleteHalfEdge(
			VoronoiHalfEdge _he
		)
		{
			_he.Left.Right = _he.Right ;
			_he.Right.Left = _he.Left ;
			_he.Deleted = true ;
		}
		/// <summary>
		/// Side 0 means Regions[0] lies to the left and side 1 swaps them; a sentinel has no edge
		/// and maps to bottomSite. RightRegion below is the mirror image.
		/// </summary>
		internal VoronoiSite LeftRegion(
			VoronoiHalfEdge _he
		)
		{
			VoronoiSite site ;
			if ( _he.Edge == null )
			{
				site = bottomSite ;
			}
			else
			{
				if ( _he.Side == 0 )
				{
					site = _he.Edge.Regions[ 0 ] ;
				}
				else
				{
					site = _he.Edge.Regions[ 1 ] ;
				}
			}
			return site ;
		}
		internal VoronoiSite RightRegion(
			VoronoiHalfEdge _he
		)
		{
			VoronoiSite site ;
			if ( _he.Edge == null )
			{
				site = bottomSite ;
			}
			else
			{
				if ( _he.Side == 0 )
				{
					site = _he.Edge.Regions[ 1 ] ;
				}
				else
				{
					site = _he.Edge.Regions[ 0 ] ;
				}
			}
			return site ;
		}
		/// <summary>
		/// Queues a candidate vertex. YStar is the vertex y plus its distance to a site, which is
		/// the sweep height at which the event fires. The half edge is linked after the last entry
		/// that comes before it in (YStar, X) order.
		/// </summary>
		internal void QueueInsert(
			VoronoiHalfEdge _he ,
			VoronoiSite _vertex ,
			double _offset
		)
		{
			VoronoiSolver self = this ;
			_he.Vertex = _vertex ;
			_he.YStar = _vertex.Coord.Y + _offset ;
			VoronoiHalfEdge last = queueHash[ self.QueueBucket( _he ) ] ;
			VoronoiHalfEdge next = last.Next ;
			while ( next != null ? ( _he.YStar > next.YStar ? true : _he.YStar == next.YStar ? _vertex.Coord.X > next.Vertex.Coord.X : false ) : false )
			{
				last = next ;
				next = last.Next ;
			}
			_he.Next = last.Next ;
			last.Next = _he ;
			queueCount ++ ;
		}
		/// <summary>
		/// For example, YMin 0, deltaY 50, queueHashSize 40 and YStar 12.5 give 12.5/50*40 = 10.
		/// Values outside the extent are clamped to the first or last bucket.
		/// </summary>
		internal int QueueBucket(
			VoronoiHalfEdge _he
		)
		{
			double position = ( _he.YStar - Extent.YMin )/deltaY * queueHashSize ;
			int bucket ;
			if ( position < 0 )
			{
				bucket = 0 ;
			}
			else if ( position >= queueHashSize )
			{
				bucket = queueHashSize - 1 ;
			}
			else
			{
				bucket = ( int )( RtlGlobal.TruncS( position ) ) ;
			}
			if ( bucket < queueMin )
			{
				queueMin = bucket ;
			}
			return bucket ;
		}
		/// <summary>
		/// Acts only when Vertex is set, which marks membership in the queue. It finds the
		/// predecessor by scanning the bucket chain, and the bucket is recomputed from the
		/// unchanged YStar.
		/// </summary>
		internal void QueueDelete(
			VoronoiHalfEdge _he
		)
		{
			VoronoiSolver self = this ;
			if ( _he.Vertex != null )
			{
				VoronoiHalfEdge last = queueHash[ self.QueueBucket( _he ) ] ;
				while ( last.Next != _he )
				{
					last = last.Next ;
				}
				last.Next = _he.Next ;
				queueCount -- ;
				_he.Vertex = null ;
			}
		}
		/// <summary>
		/// Cuts the edge's bisector line to the extent and writes EndPoints, or sets Outside when
		/// no part lies inside. With A == 1 the line is walked in y with x = C - B*y, and otherwise
		/// in x with y = C - A*x. A missing end vertex means the edge is unbounded on that side, so
		/// the extent border is used and that end counts as clipped.
		/// </summary>
		internal void ClipLine(
			VoronoiEdge _edge
		)
		{
			VoronoiSite startSite, endSite ;
			bool swapped ;
			DRAROVEL_Point3D tmp ;
			bool clipStart = false ;
			bool clipEnd = false ;
			// For a y-walked line with B >= 0, end vertex 1 is treated as the start; the swap at
			// the end restores the index pairing between EndPoints, EndVertices and Clipped.
			if ( _edge.A == 1 ? _edge.B >= 0 : false )
			{
				startSite = _edge.EndVertices[ 1 ] ;
				endSite = _edge.EndVertices[ 0 ] ;
				swapped = true ;
			}
			else
			{
				startSite = _edge.EndVertices[ 0 ] ;
				endSite = _edge.EndVertices[ 1 ] ;
				swapped = false ;
			}
			if ( startSite == null )
			{
				clipStart = true ;
			}
			if ( endSite == null )
			{
				clipEnd = true ;
			}
			if ( _edge.A == 1 )
			{
				_edge.EndPoints[ 0 ].Y = Extent.YMin ;
				if ( startSite != null )
				{
					if ( startSite.Coord.Y > Extent.YMin )
					{
						_edge.EndPoints[ 0 ].Y = startSite.Coord.Y ;
					}
					else
					{
						clipStart = true ;
					}
				}
				if ( _edge.EndPoints[ 0 ].Y > Extent.YMax )
				{
					_edge.Outside = true ;
					return ;
				}
				_edge.EndPoints[ 0 ].X = _edge.C - _edge.B * _edge.EndPoints[ 0 ].Y ;
				_edge.EndPoints[ 1 ].Y = Extent.YMax ;
				if ( endSite != null )
				{
					if ( endSite.Coord.Y < Extent.YMax )
					{
						_edge.EndPoints[ 1 ].Y = endSite.Coord.Y ;
					}
					else
					{
						clipEnd = true ;
					}
				}
				if ( _edge.EndPoints[ 1 ].Y < Extent.YMin )
				{
					_edge.Outside = true ;
					return ;
				}
				_edge.EndPoints[ 1 ].X = _edge.C - _edge.B * _edge.EndPoints[ 1 ].Y ;
				if ( ( _edge.EndPoints[ 0 ].X > Extent.XMax ? _edge.EndPoints[ 1 ].X > Extent.XMax : false ) ? true : ( _edge.EndPoints[ 0 ].X < Extent.XMin ? _edge.EndPoints[ 1 ].X < Extent.XMin : false ) )
				{
					_edge.Outside = true ;
					return ;
				}
				// Example: A 1, B 0.5, C 11, extent 0..10, with both ends unbounded. Then y0 = 0
				// gives x0 = 11 > XMax, so x0 becomes 10 and y0 = (11-10)/0.5 = 2, and the start
				// is marked clipped.
				if ( _edge.EndPoints[ 0 ].X > Extent.XMax )
				{
					_edge.EndPoints[ 0 ].X = Extent.XMax ;
					_edge.EndPoints[ 0 ].Y = ( _edge.C - _edge.EndPoints[ 0 ].X )/_edge.B ;
					clipStart = true ;
				}
				if ( _edge.EndPoints[ 0 ].X < Extent.XMin )
				{
					_edge.EndPoints[ 0 ].X = Extent.XMin ;
					_edge.EndPoints[ 0 ].Y = ( _edge.C - _edge.EndPoints[ 0 ].X )/_edge.B ;
					clipStart = true ;
				}
				if ( _edge.EndPoints[ 1 ].X > Extent.XMax )
				{
					_edge.EndPoints[ 1 ].X = Extent.XMax ;
					_edge.EndPoints[ 1 ].Y = ( _edge.C - _edge.EndPoints[ 1 ].X )/_edge.B ;
					clipEnd = true ;
				}
				if ( _edge.EndPoints[ 1 ].X < Extent.XMin )
				{
					_edge.EndPoints[ 1 ].X = Extent.XMin ;
					_edge.EndPoints[ 1 ].Y = ( _edge.C - _edge.EndPoints[ 1 ].X )/_edge.B ;
					clipEnd = true ;
				}
			}
			else
			{
				_edge.EndPoints[ 0 ].X = Extent.XMin ;
				if ( startSite != null )
				{
					if ( startSite.Coord.X > Extent.XMin )
					{
						_edge.EndPoints[ 0 ].X = startSite.Coord.X ;
					}
					else
					{
						clipStart = true ;
					}
				}
				if ( _edge.EndPoints[ 0 ].X > Extent.XMax )
				{
					_edge.Outside = true ;
					return ;
				}
				_edge.EndPoints[ 0 ].Y = _edge.C - _edge.A * _edge.EndPoints[ 0 ].X ;
				_edge.EndPoints[ 1 ].X = Extent.XMax ;
				if ( endSite != null )
				{
					if ( endSite.Coord.X < Extent.XMax )
					{
						_edge.EndPoints[ 1 ].X = endSite.Coord.X ;
					}
					else
					{
						clipEnd = true ;
					}
				}
				if ( _edge.EndPoints[ 1 ].X < Extent.XMin )
				{
					_edge.Outside = true ;
					return ;
				}
				_edge.EndPoints[ 1 ].Y = _edge.C - _edge.A * _edge.EndPoints[ 1 ].X ;
				if ( ( _edge.EndPoints[ 0 ].Y > Extent.YMax ? _edge.EndPoints[ 1 ].Y > Extent.YMax : false ) ? true : ( _edge.EndPoints[ 0 ].Y < Extent.YMin ? _edge.EndPoints[ 1 ].Y < Extent.YMin : false ) )
				{
					_edge.Outside = true ;
					return ;
				}
				if ( _edge.EndPoints[ 0 ].Y > Extent.YMax )
				{
					_edge.EndPoints[ 0 ].Y = Extent.YMax ;
					_edge.EndPoints[ 0 ].X = ( _edge.C - _edge.EndPoints[ 0 ].Y )/_edge.A ;
					clipStart = true ;
				}
				if ( _edge.EndPoints[ 0 ].Y < Extent.YMin )
				{
					_edge.EndPoints[ 0 ].Y = Extent.YMin ;
					_edge.EndPoints[ 0 ].X = ( _edge.C - _edge.EndPoints[ 0 ].Y )/_edge.A ;
					clipStart = true ;
				}
				if ( _edge.EndPoints[ 1 ].Y > Extent.YMax )
				{
					_edge.EndPoints[ 1 ].Y = Extent.YMax ;
					_edge.EndPoints[ 1 ].X = ( _edge.C - _edge.EndPoints[ 1 ].Y )/_edge.A ;
					clipEnd = true ;
				}
				if ( _edge.EndPoints[ 1 ].Y < Extent.YMin )
				{
					_edge.EndPoints[ 1 ].Y = Extent.YMin ;
					_edge.EndPoints[ 1 ].X = ( _edge.C - _edge.EndPoints[ 1 ].Y )/_edge.A ;
					clipEnd = true ;
				}
			}
			// Swaps EndPoints[0] and [1] back through a ref local, and flags Clipped on the
			// swapped indices so that each flag matches its vertex.
			if ( swapped )
			{
				tmp = _edge.EndPoints[ 0 ] ;
				ref DRAROVEL_Point3D start = ref _edge.EndPoints[ 0 ] ;
				start = _edge.EndPoints[ 1 ] ;
				_edge.EndPoints[ 1 ] = tmp ;
				if ( clipStart )
				{
					_edge.Clipped[ 1 ] = true ;
				}
				if ( clipEnd )
				{
					_edge.Clipped[ 0 ] = true ;
				}
			}
			else
			{
				if ( clipStart )
				{
					_edge.Clipped[ 0 ] = true ;
				}
				if ( clipEnd )
				{
					_edge.Clipped[ 1 ] = true ;
				}
			}
		}
		/// <summary>
		/// Skips empty buckets and returns (vertex X, YStar) of the earliest event. Callers must
		/// check that queueCount is non-zero, or the scan runs past the table.
		/// </summary>
		internal DRAROVEL_Point3D QueueMinPoint()
		{
			while ( queueHash[ queueMin ].Next == null )
			{
				queueMin ++ ;
			}
			DRAROVEL_Point3D point = default( DRAROVEL_Point3D ) ;
			point.X = queueHash[ queueMin ].Next.Vertex.Coord.X ;
			point.Y = queueHash[ queueMin ].Next.YStar ;
			return point ;
		}
		/// <summary>
		/// Relies on QueueMinPoint having just moved queueMin to a non-empty bucket. Vertex stays
		/// set, and Compute reads it as the new Voronoi vertex.
		/// </summary>
		internal VoronoiHalfEdge QueueExtractMin()
		{
			VoronoiHalfEdge he = queueHash[ queueMin ].Next ;
			queueHash[ queueMin ].Next = he.Next ;
			queueCount -- ;
			return he ;
		}
		/// <summary>
		/// Creates 4*sqrtSiteCount buckets, for example 40 when SiteCount is 96, since sqrt(100) =
		/// 10. Each bucket gets a fresh dummy head that is also kept in HalfEdges.
		/// </summary>
		internal void QueueInitialize()
		{
			queueCount = 0 ;
			queueMin = 0 ;
			queueHashSize = 4 * sqrtSiteCount ;
			System.Array.Resize( ref queueHash, queueHashSize ) ;
			int index ;
			int stop = queueHashSize - 1 ;
			index = 0 ;
			if ( index <= stop )
			{
				stop ++ ;
				do
				{
					queueHash[ index ] = new VoronoiHalfEdge() ;
					HalfEdges.Add( queueHash[ index ] ) ;
					queueHash[ index ].Next = null ;
					index ++ ;
				}
				while ( index != stop ) ;
			}
		}
		/// <summary>
		/// Sizes the x hash to 2*sqrtSiteCount buckets and links the two sentinels as an empty
		/// front.
		/// </summary>
		internal void EdgeListInitialize()
		{
			hashSize = 2 * sqrtSiteCount ;
			System.Array.Resize( ref hashTable, hashSize ) ;
			leftEnd = new VoronoiHalfEdge() ;
			HalfEdges.Add( leftEnd ) ;
			rightEnd = new VoronoiHalfEdge() ;
			HalfEdges.Add( rightEnd ) ;
			leftEnd.Left = null ;
			leftEnd.Right = rightEnd ;
			rightEnd.Left = leftEnd ;
			rightEnd.Right = null ;
			hashTable[ 0 ] = leftEnd ;
			hashTable[ hashSize - 1 ] = rightEnd ;
		}
		/// <summary>
		/// Runs the sweep. Each pass handles either the next site or the earliest queued vertex,
		/// and it stops when no sites are left and the queue is empty. Both initialisers must run
		/// before the loop, and bottomSite is taken from the cursor first, so the loop starts with
		/// the second site.
		/// </summary>
		internal void Compute()
		{
			VoronoiSolver self = this ;
			VoronoiSolver.SiteCursor cursor = new VoronoiSolver.SiteCursor() ;
			cursor.owner = this ;
			DRAROVEL_Point3D minPoint = new DRAROVEL_Point3D() ;
			cursor.idx = 0 ;
			sqrtSiteCount = ( int )( RtlGlobal.TruncS( RtlGlobal.Sqrt( SiteCount + 4 ) ) ) ;
			deltaY = Extent.YMax - Extent.YMin ;
			deltaX = Extent.XMax - Extent.XMin ;
			if ( Extent.YMax > Extent.XMax )
			{
				borderDistance = Extent.YMax * 10 ;
			}
			else
			{
				borderDistance = Extent.XMax * 10 ;
			}
			self.QueueInitialize() ;
			bottomSite = NextSite( ref cursor ) ;
			self.EdgeListInitialize() ;
			VoronoiSite newSite = NextSite( ref cursor ) ;
			for ( ; ; )
			{
				VoronoiSite bottom, top, temp, vertex, site, swap, first, second, third ;
				if ( queueCount != 0 )
				{
					minPoint = self.QueueMinPoint() ;
				}
				bool queueEmpty = queueCount == 0 ;
				// A site event is chosen when a site remains and either the queue is empty, or the
				// site lies below the earliest event, or it ties in y with a smaller x.
				if ( newSite != null ? ! ( ! queueEmpty ? newSite.Coord.Y < minPoint.Y : true ) ? newSite.Coord.Y == minPoint.Y ? newSite.Coord.X < minPoint.X : false : true : false )
				{
					// The new site splits the region to the right of leftBound. Two half edges of
					// their bisector, side 0 then side 1, are spliced in between leftBound and
					// rightBound.
					VoronoiHalfEdge leftBound = self.LeftBoundary( newSite.Coord ) ;
					VoronoiHalfEdge rightBound = leftBound.Right ;
					bottom = self.RightRegion( leftBound ) ;
					VoronoiEdge edge = new VoronoiEdge( bottom, newSite ) ;
					Edges.Add( edge ) ;
					VoronoiHalfEdge bisector = edge.CreateHalfEdge( 0 ) ;
					HalfEdges.Add( bisector ) ;
					leftBound.InsertAfter( bisector ) ;
					if ( leftBound != null )
					{
						vertex = leftBound.Intersect( bisector ) ;
						if ( vertex != null )
						{
							Vertices.Add( vertex ) ;
							// leftBound's older event is removed before the new intersection is
							// queued, so each half edge has at most one queued event.
							self.QueueDelete( leftBound ) ;
							self.QueueInsert( leftBound, vertex, Distance( ref cursor, vertex, newSite ) ) ;
						}
					}
					leftBound = bisector ;
					bisector = edge.CreateHalfEdge( 1 ) ;
					HalfEdges.Add( bisector ) ;
					leftBound.InsertAfter( bisector ) ;
					if ( bisector != null )
					{
						vertex = bisector.Intersect( rightBound ) ;
						if ( vertex != null )
						{
							self.QueueInsert( bisector, vertex, Distance( ref cursor, vertex, newSite ) ) ;
						}
						Vertices.Add( vertex ) ;
					}
					newSite = NextSite( ref cursor ) ;
				}
				else if ( ! queueEmpty )
				{
					// Vertex event: the half edges on either side of a shrinking region meet.
					// bottom and top are the sites beyond them, and the region between them
					// disappears.
					VoronoiHalfEdge leftBound = self.QueueExtractMin() ;
					VoronoiHalfEdge leftLeftBound = leftBound.Left ;
					VoronoiHalfEdge rightBound = leftBound.Right ;
					VoronoiHalfEdge rightRightBound = rightBound.Right ;
					bottom = self.LeftRegion( leftBound ) ;
					top = self.RightRegion( rightBound ) ;
					if ( Triangulate )
					{
						// The triangle is formed by the three sites around the new vertex. first
						// becomes the highest site and second the lower of the rest, and the
						// cross-product test then orders them so that (Point1, Point2, Point3) has
						// a non-positive cross product, a clockwise turn in a y-up frame.
						VoronoiTriangle triangle = new VoronoiTriangle() ;
						site = self.RightRegion( leftBound ) ;
						third = site ;
						first = top ;
						second = bottom ;
						if ( first.Coord.Y < second.Coord.Y )
						{
							swap = first ;
							first = second ;
							second = swap ;
						}
						else
						{
							if ( first.Coord.Y == second.Coord.Y )
							{
								if ( first.Coord.X > second.Coord.X )
								{
									swap = first ;
									first = second ;
									second = swap ;
								}
							}
						}
						if ( first.Coord.Y < third.Coord.Y )
						{
							swap = first ;
							first = third ;
							third = swap ;
						}
						else
						{
							if ( first.Coord.Y == third.Coord.Y )
							{
								if ( top.Coord.X > site.Coord.X )
								{
									swap = first ;
									first = third ;
									third = swap ;
								}
							}
						}
						if ( second.Coord.Y > third.Coord.Y )
						{
							swap = second ;
							second = third ;
							third = swap ;
						}
						else
						{
							if ( second.Coord.Y == third.Coord.Y )
							{
								if ( second.Coord.X > third.Coord.X )
								{
									swap = second ;
									second = third ;
									third = swap ;
								}
							}
						}
						if ( ( ( first.Coord.X - second.Coord.X )*( third.Coord.Y - second.Coord.Y ) ) - ( ( third.Coord.X - second.Coord.X )*( first.Coord.Y - second.Coord.Y ) ) > 0 )
						{
							swap = second ;
							second = third ;
							third = swap ;
						}
						triangle.Point2 = first.Coord ;
						triangle.Uid2 = first.Uid ;
						triangle.Point1 = second.Coord ;
						triangle.Uid1 = second.Uid ;
						triangle.Point3 = third.Coord ;
						triangle.Uid3 = third.Uid ;
						Triangles.Add( triangle ) ;
					}
					self.RightRegion( leftBound ) ;
					// The popped event's vertex closes both edges. Both half edges leave the
					// front, and only rightBound still needs its queued event removed, since
					// leftBound was already extracted.
					site = leftBound.Vertex ;
					leftBound.Edge.SetEndPoint( leftBound.Side, site, this ) ;
					rightBound.Edge.SetEndPoint( rightBound.Side, site, this ) ;
					self.DeleteHalfEdge( leftBound ) ;
					self.QueueDelete( rightBound ) ;
					self.DeleteHalfEdge( rightBound ) ;
					// The new bisector keeps Regions[0] as the lower site. side records whether
					// they were swapped, and the vertex becomes the end opposite that side.
					int side = 0 ;
					if ( bottom.Coord.Y > top.Coord.Y )
					{
						temp = bottom ;
						bottom = top ;
						top = temp ;
						side = 1 ;
					}
					VoronoiEdge edge = new VoronoiEdge( bottom, top ) ;
					Edges.Add( edge ) ;
					VoronoiHalfEdge bisector = edge.CreateHalfEdge( side ) ;
					HalfEdges.Add( bisector ) ;
					leftLeftBound.InsertAfter( bisector ) ;
					edge.SetEndPoint( 1 - side, site, this ) ;
					if ( leftLeftBound != null )
					{
						vertex = leftLeftBound.Intersect( bisector ) ;
						if ( vertex != null )
						{
							Vertices.Add( vertex ) ;
							self.QueueDelete( leftLeftBound ) ;
							self.QueueInsert( leftLeftBound, vertex, Distance( ref cursor, vertex, bottom ) ) ;
						}
					}
					if ( bisector != null )
					{
						vertex = bisector.Intersect( rightRightBound ) ;
						if ( vertex != null )
						{
							self.QueueInsert( bisector, vertex, Distance( ref cursor, vertex, bottom ) ) ;
						}
						Vertices.Add( vertex ) ;
					}
				}
				else
				{
					break ;
				}
			}
			// The hash tables are only needed during the sweep; the lists stay for the caller
			// until Clear.
			hashTable = null ;
			queueHash = null ;
		}
		/// <summary>
		/// Frees the items of HalfEdges, Edges and Vertices in reverse order, then the lists.
		/// FinishedEdges items are not freed separately, because every edge in it also sits in
		/// Edges. It expects the lists to exist, and Execute creates them only when at least one
		/// site was found.
		/// </summary>
		internal void Clear()
		{
			int index ;
			int stop = 0 ;
			index = HalfEdges.Count - 1 ;
			if ( index >= stop )
			{
				stop -- ;
				do
				{
					RtlGlobal.FreeObjectNotNil( HalfEdges[ index ] as VoronoiHalfEdge ) ;
					index -- ;
				}
				while ( index != stop ) ;
			}
			object list = HalfEdges ;
			RtlGlobal.FreeObject( ref list ) ;
			HalfEdges = ( TObjectList<object> )list ;
			list = FinishedEdges ;
			RtlGlobal.FreeObject( ref list ) ;
			FinishedEdges = ( TObjectList<object> )list ;
			stop = 0 ;
			index = Edges.Count - 1 ;
			if ( index >= stop )
			{
				stop -- ;
				do
				{
					RtlGlobal.FreeObjectNotNil( Edges[ index ] as VoronoiEdge ) ;
					index -- ;
				}
				while ( index != stop ) ;
			}
			list = Edges ;
			RtlGlobal.FreeObject( ref list ) ;
			Edges = ( TObjectList<object> )list ;
			stop = 0 ;
			index = Vertices.Count - 1 ;
			if ( index >= stop )
			{
				stop -- ;
				do
				{
					RtlGlobal.FreeObjectNotNil( Vertices[ index ] as VoronoiSite ) ;
					index -- ;
				}
				while ( index != stop ) ;
			}
			list = Vertices ;
			RtlGlobal.FreeObject( ref list ) ;
			Vertices = ( TObjectList<object> )list ;
			stop = SiteCount - 1 ;
			index = 0 ;
			if ( index <= stop )
			{
				stop ++ ;
				do
				{
					RtlGlobal.FreeObjectNotNil( Sites[ index ] ) ;
					index ++ ;
				}
				while ( index != stop ) ;
			}
			Sites = null ;
		}
		/// <summary>
		/// A null layer returns at once. An extent with XMin &gt;= XMax falls back to the layer
		/// extent, and unless _fullExtent is set or there is no viewer, the extent is narrowed to
		/// its overlap with the visible area.
		/// </summary>
		internal void Execute(
			DRAROVEL_LayerVector _layer ,
			DRAROVEL_Extent _extent ,
			DRAROVEL_ShapeType _shapeType ,
			string _query ,
			DRAROVEL_Shape _shape ,
			string _relation ,
			bool _fullExtent
		)
		{
			VoronoiSolver self = this ;
			DRAROVEL_Extent visibleExtent ;
			if ( _layer == null )
			{
				return ;
			}
			Layer = _layer ;
			DRAROVEL_Extent ext = _extent ;
			if ( RtlGlobal.FileExists( Layer.Path ) )
			{
				Layer.Open() ;
			}
			if ( ext.XMin >= ext.XMax )
			{
				ext = Layer.Extent ;
			}
			if ( _fullExtent || ( _layer.Viewer == null ) )
			{
				Extent = ext ;
			}
			else
			{
				visibleExtent = _layer.Viewer.Ref.VisibleExtent ;
				Extent = RennorixGlobal.GisCommonExtent( visibleExtent, ext ) ;
			}
			// Sets the truncation scale from the largest |Y|. For example, 5000 needs four
			// divisions to reach 0.5, so 1e14 becomes 1e10. Point sites then keep their Y
			// truncated to that many decimals.
			double magnitude ;
			if ( Math.Abs( Extent.YMin ) > Math.Abs( Extent.YMax ) )
			{
				magnitude = Math.Abs( Extent.YMin ) ;
			}
			else
			{
				magnitude = Math.Abs( Extent.YMax ) ;
			}
			double scale = 1e14 ;
			double reduced ;
			while ( magnitude > 1 )
			{
				reduced = magnitude/10 ;
				scale = scale/10 ;
				magnitude = reduced ;
			}
			TObjectList<object> points = new TObjectList<object> ( false ) ;
			bool firstShape = true ;
			DRAROVEL_LayerVectorEnumeratorFactory factory = Layer.Loop( Extent, _query, _shape, _relation ) ;
			if ( factory != null )
			{
				using ( DRAROVEL_LayerVectorEnumerator em = factory.GetEnumerator() )
				{
					while( ( em != null ) && em.MoveNext() )
					{
						object obj = em.Current ;
						{
							// Dimension is taken from the first shape only.
							if ( firstShape )
							{
								Dimension = ( obj  as DRAROVEL_Shape ).Dimension ;
								firstShape = false ;
							}
							if ( ( obj  as DRAROVEL_Shape ).ShapeType == DRAROVEL_ShapeType.MultiPoint )
							{
								int partStop = ( obj  as DRAROVEL_Shape ).GetNumParts() - 1 ;
								int part = 0 ;
								if ( part <= partStop )
								{
									partStop ++ ;
									do
									{
										int pointStop = ( obj  as DRAROVEL_Shape ).GetPartSize( part ) - 1 ;
										int pointIndex = 0 ;
										if ( pointIndex <= pointStop )
										{
											pointStop ++ ;
											do
											{
												VoronoiSite site = new VoronoiSite() ;
												site.Coord = ( obj as DRAROVEL_Shape ).GetPoint3D( part, pointIndex ) ;
												site.Uid = ( obj as DRAROVEL_Shape ).Uid ;
												points.Add( site ) ;
												pointIndex ++ ;
											}
											while ( pointIndex != pointStop ) ;
										}
										part ++ ;
									}
									while ( part != partStop ) ;
								}
							}
							else if ( ( obj  as DRAROVEL_Shape ).ShapeType == DRAROVEL_ShapeType.Point )
							{
								VoronoiSite site = new VoronoiSite() ;
								site.Coord = ( obj as DRAROVEL_Shape ).GetPoint3D( 0, 0 ) ;
								reduced = RtlGlobal.TruncS( site.Coord.Y*scale )/scale ;
								site.Coord.Y = reduced ;
								points.Add( site ) ;
								site.Uid = ( obj as DRAROVEL_Shape ).Uid ;
							}
							else
							{
								VoronoiSite site = new VoronoiSite() ;
								site.Coord = RennorixGlobal.GisPoint3DFrom2D( ( obj as DRAROVEL_Shape ).Centroid() ) ;
								points.Add( site ) ;
								site.Uid = ( obj as DRAROVEL_Shape ).Uid ;
							}
						}
					}
				}
			}
			object list ;
			if ( points.Count == 0 )
			{
				list = points ;
				RtlGlobal.FreeObject( ref list ) ;
				points = ( TObjectList<object> )list ;
				return ;
			}
			// Sorting first lets the loop drop a site whose squared distance to the last kept site
			// is below 1e-32. Dropped sites are freed, and kept ones are packed into Sites with
			// SiteCount counting them.
			points.Sort( new TListSortCompare( RennorixGlobal.CompareSites ) ) ;
			VoronoiSite previous = points[ 0 ] as VoronoiSite ;
			int count = points.Count ;
			System.Array.Resize( ref Sites, count ) ;
			Sites[ 0 ] = previous ;
			SiteCount = 1 ;
			count = points.Count - 1 ;
			int index = 1 ;
			if ( index <= count )
			{
				count ++ ;
				do
				{
					double distance = RtlGlobal.Sqr( ( points[ index ] as VoronoiSite ).Coord.X - previous.Coord.X ) + RtlGlobal.Sqr( ( points[ index ] as VoronoiSite ).Coord.Y - previous.Coord.Y ) ;
					if ( distance < 1e-32 )
					{
						RtlGlobal.FreeObjectNotNil( points[ index ] as VoronoiSite ) ;
					}
					else
					{
						previous = points[ index ] as VoronoiSite ;
						Sites[ SiteCount ] = previous ;
						SiteCount ++ ;
					}
					index ++ ;
				}
				while ( index != count ) ;
			}
			list = points ;
			RtlGlobal.FreeObject( ref list ) ;
			points = ( TObjectList<object> )list ;
			Vertices = new TObjectList<object> ( false ) ;
			FinishedEdges = new TObjectList<object> ( false ) ;
			Edges = new TObjectList<object> ( false ) ;
			HalfEdges = new TObjectList<object> ( false ) ;
			self.Compute() ;
		}
		/// <summary>
		/// Returns the next sorted site, or null once SiteCount is reached, which ends site events
		/// in Compute.
		/// </summary>
		internal static VoronoiSite NextSite( ref VoronoiSolver.SiteCursor _cursor )
		{
			VoronoiSite site ;
			if ( _cursor.idx < _cursor.owner.SiteCount )
			{
				site = _cursor.owner.Sites[ _cursor.idx ] ;
				_cursor.idx = _cursor.idx + 1 ;
			}
			else
			{
				site = null ;
			}
			return site ;
		}
		/// <summary>
		/// Euclidean distance between the two sites' coordinates.
		/// </summary>
		internal static double Distance( ref VoronoiSolver.SiteCursor _cursor, VoronoiSite _first, VoronoiSite _second )
		{
			double distance = Math.Sqrt( RtlGlobal.Sqr( _first.Coord.X - _second.Coord.X ) + RtlGlobal.Sqr( _first.Coord.Y - _second.Coord.Y ) ) ;
			return distance ;
		}
	}
}
namespace Internal
{
	/// <summary>
	/// Site or Voronoi vertex. Edges has four slots, which SetEndPoint fills at index 1-side and
	/// then at index 1-side+2.
	/// </summary>
	internal class VoronoiSite
	{
		public DRAROVEL_Point3D Coord ;
		public long Uid ;
		public VoronoiEdge[] Edges ;
		public VoronoiSite()
		{
			Edges = new VoronoiEdge[ 4 ] ;
		}
	}
}
namespace Internal
{
	internal class VoronoiEdge
	{
		public DRAROVEL_Point3D[] EndPoints ;
		public bool[] Clipped ;
		public double A ;
		public double B ;
		public double C ;
		public VoronoiSite[] EndVertices ;
		public VoronoiSite[] Regions ;
		public bool Finished ;
		public byte Flags ;
		public bool Outside ;
		public bool Marked ;
		/// <summary>
		/// Stores the perpendicular bisector of the two sites as A*x + B*y = C, scaled so that the
		/// coefficient of the larger coordinate difference is 1. For example, (0,0) and (4,2) give
		/// C = (16+4)/2 = 10, then A = 1, B = 0.5 and C = 2.5, and the midpoint (2,1) satisfies 2 +
		/// 0.5 = 2.5.
		/// </summary>
		public VoronoiEdge(
			VoronoiSite _first ,
			VoronoiSite _second
		)
		{
			EndPoints = new DRAROVEL_Point3D[ 2 ] ;
			Clipped = new bool[ 2 ] ;
			EndVertices = new VoronoiSite[ 2 ] ;
			Regions = new VoronoiSite[ 2 ] ;
			Regions[ 0 ] = _first ;
			Regions[ 1 ] = _second ;
			EndVertices[ 0 ] = null ;
			EndVertices[ 1 ] = null ;
			Marked = false ;
			double dx = _second.Coord.X - _first.Coord.X ;
			double dy = _second.Coord.Y - _first.Coord.Y ;
			double adx = Math.Abs( dx ) ;
			double ady = Math.Abs( dy ) ;
			C = _first.Coord.X*dx + _first.Coord.Y*dy + ( RtlGlobal.Sqr( dx ) + RtlGlobal.Sqr( dy ) )*0.5 ;
			if ( adx > ady )
			{
				A = 1 ;
				B = dy/dx ;
				C = C/dx ;
			}
			else
			{
				A = dx/dy ;
				B = 1 ;
				C = C/dy ;
			}
		}
		/// <summary>
		/// Side selects which of Regions lies to the half edge's left; Next and Vertex start unset,
		/// so the half edge is not queued.
		/// </summary>
		public VoronoiHalfEdge CreateHalfEdge(
			int _side
		)
		{
			VoronoiHalfEdge he = new VoronoiHalfEdge() ;
			he.Edge = this ;
			he.Side = _side ;
			he.Next = null ;
			he.Vertex = null ;
			return he ;
		}
		/// <summary>
		/// Records the vertex at one end and registers this edge on that vertex. Once the other end
		/// is also known, the edge is clipped, added to FinishedEdges and marked Finished.
		/// </summary>
		public void SetEndPoint(
			int _side ,
			VoronoiSite _site ,
			VoronoiSolver _solver
		)
		{
			EndVertices[ _side ] = _site ;
			if ( _site.Edges[ 1 - _side ] == null )
			{
				_site.Edges[ 1 - _side ] = this ;
			}
			else if ( _site.Edges[ 1 - _side ] != this )
			{
				_site.Edges[ 1 - _side + 2 ] = this ;
			}
			else
			{
				_site.Edges[ 1 - _side + 2 ] = this ;
			}
			if ( EndVertices[ 1 - _side ] == null )
			{
				return ;
			}
			_solver.ClipLine( this ) ;
			_solver.FinishedEdges.Add( this ) ;
			Finished = true ;
		}
		/// <summary>
		/// True when the cross product of (EndPoints[1] - EndPoints[0]) and (point - EndPoints[0])
		/// is positive, meaning left of the directed segment in a y-up frame. It uses the clipped
		/// end points.
		/// </summary>
		public bool IsLeftOf(
			DRAROVEL_Point3D _point
		)
		{
			bool result ;
			if ( ( EndPoints[ 1 ].X - EndPoints[ 0 ].X )*( _point.Y - EndPoints[ 0 ].Y ) - ( _point.X - EndPoints[ 0 ].X )*( EndPoints[ 1 ].Y - EndPoints[ 0 ].Y ) > 0 )
			{
				result = true ;
			}
			else
			{
				result = false ;
			}
			return result ;
		}
	}
}
namespace Internal
{
	/// <summary>
	/// Left and Right link the sweep front; Vertex, YStar and Next describe queue membership, and a
	/// non-null Vertex means the half edge is queued.
	/// </summary>
	internal class VoronoiHalfEdge
	{
		public VoronoiHalfEdge Left ;
		public VoronoiHalfEdge Right ;
		public VoronoiEdge Edge ;
		public int Side ;
		public VoronoiSite Vertex ;
		public double YStar ;
		public VoronoiHalfEdge Next ;
		public bool Deleted ;
		/// <summary>
		/// Returns a new site where the two bisectors cross, or null when either half edge is a
		/// sentinel, both share Regions[1], or the lines are nearly parallel. Example: x = 2 (A 1,
		/// B 0, C 2) and y = 3 (A 0, B 1, C 3) give det 1, x = 2 and y = 3.
		/// </summary>
		public VoronoiSite Intersect(
			VoronoiHalfEdge _other
		)
		{
			VoronoiSite result ;
			if ( _other == null )
			{
				result = null ;
				return result ;
			}
			if ( this.Edge != null ? _other.Edge == null : true )
			{
				result = null ;
				return result ;
			}
			VoronoiEdge firstEdge = this.Edge ;
			VoronoiEdge secondEdge = _other.Edge ;
			if ( firstEdge.Regions[ 1 ] == secondEdge.Regions[ 1 ] )
			{
				result = null ;
				return result ;
			}
			double det = firstEdge.A*secondEdge.B - firstEdge.B*secondEdge.A ;
			if ( det > -1e-32 ? det < 1e-32 : false )
			{
				result = null ;
				return result ;
			}
			double x = ( firstEdge.C*secondEdge.B - secondEdge.C*firstEdge.B )/det ;
			double y = ( secondEdge.C*firstEdge.A - firstEdge.C*secondEdge.A )/det ;
			VoronoiHalfEdge he ;
			VoronoiEdge edge ;
			// The half edge whose upper site is lower, or further left on a tie, decides validity.
			// A crossing on the side of that site which the half edge does not cover is rejected.
			if ( firstEdge.Regions[ 1 ].Coord.Y < secondEdge.Regions[ 1 ].Coord.Y ? true : ( firstEdge.Regions[ 1 ].Coord.Y == secondEdge.Regions[ 1 ].Coord.Y ? firstEdge.Regions[ 1 ].Coord.X < secondEdge.Regions[ 1 ].Coord.X : false ) )
			{
				he = this ;
				edge = firstEdge ;
			}
			else
			{
				he = _other ;
				edge = secondEdge ;
			}
			bool rightOfSite = x >= edge.Regions[ 1 ].Coord.X ;
			if ( ( rightOfSite ? he.Side == 0 : false ) ? true : ( ( ! rightOfSite ) ? he.Side == 1 : false ) )
			{
				result = null ;
				return result ;
			}
			result = new VoronoiSite() ;
			result.Coord.X = x ;
			result.Coord.Y = y ;
			return result ;
		}
		/// <summary>
		/// Tells whether the point lies right of this half edge of the front; a deleted half edge
		/// always answers true. The quick tests compare the point's x with the upper site, and only
		/// the remaining cases evaluate the bisector-and-parabola inequalities.
		/// </summary>
		public bool IsRightOf(
			DRAROVEL_Point3D _point
		)
		{
			VoronoiEdge edge = this.Edge ;
			if ( Deleted )
			{
				return true ;
			}
			VoronoiSite topSite = edge.Regions[ 1 ] ;
			bool rightOfSite = _point.X > topSite.Coord.X ;
			if ( rightOfSite ? this.Side == 0 : false )
			{
				return true ;
			}
			if ( ( ! rightOfSite ) ? this.Side == 1 : false )
			{
				return false ;
			}
			bool above ;
			if ( edge.A == 1 )
			{
				double dy = _point.Y - topSite.Coord.Y ;
				double dx = _point.X - topSite.Coord.X ;
				bool fast = false ;
				if ( ( ! rightOfSite ? edge.B < 0 : false ) ? true : ( rightOfSite ? edge.B >= 0 : false ) )
				{
					above = dy >= edge.B*dx ;
					fast = above ;
				}
				else
				{
					above = _point.X + _point.Y*edge.B > edge.C ;
					if ( edge.B < 0 )
					{
						above = ! above ;
					}
					if ( ! above )
					{
						fast = true ;
					}
				}
				if ( ! fast )
				{
					double dxSites = topSite.Coord.X - edge.Regions[ 0 ].Coord.X ;
					above = edge.B*( RtlGlobal.Sqr( dx ) - RtlGlobal.Sqr( dy ) ) < dxSites*dy*( 1 + 2*dx/dxSites + RtlGlobal.Sqr( edge.B ) ) ;
					if ( edge.B < 0 )
					{
						above = ! above ;
					}
				}
			}
			else
			{
				// For bisectors walked in x, the point counts as above when its squared vertical
				// distance to the line exceeds its squared distance to the site measured from the
				// line point.
				double yLine = edge.C - edge.A*_point.X ;
				double t1 = _point.Y - yLine ;
				double t2 = _point.X - topSite.Coord.X ;
				double t3 = yLine - topSite.Coord.Y ;
				above = RtlGlobal.Sqr( t1 ) > RtlGlobal.Sqr( t2 ) + RtlGlobal.Sqr( t3 ) ;
			}
			bool result ;
			if ( this.Side == 0 )
			{
				result = above ;
			}
			else
			{
				result = ! above ;
			}
			return result ;
		}
		/// <summary>
		/// Splices _he between this half edge and its right neighbour.
		/// </summary>
		public void InsertAfter(
			VoronoiHalfEdge _he
		)
		{
			_he.Left = this ;
			_he.Right = this.Right ;
			if ( this.Right != null )
			{
				this.Right.Left = _he ;
			}
			this.Right = _he ;
		}
	}
}
namespace Internal
{
	/// <summary>
	/// One triangle of three sites with their coordinates and shape Uids, wound as Compute orders
	/// them.
	/// </summary>
	internal class VoronoiTriangle
	{
		public DRAROVEL_Point3D Point1 ;
		public DRAROVEL_Point3D Point2 ;
		public DRAROVEL_Point3D Point3 ;
		public long Uid1 ;
		public long Uid2 ;
		public long Uid3 ;
	}
}
