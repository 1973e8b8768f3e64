	/*
	 * Keeps one part of a contour as a ring of T_Vertex objects in VerticesList, and the
	 * PrevVertex and NextVertex links are walked as if they follow the list order. SetSignedArea2
	 * sets SignedArea2 from native coordinates. checkCrossingPassType reads the sign of
	 * SignedArea2 to tell whether a line enters or leaves the part at a vertex. SetExtents fills
	 * ExtentsArray with cumulative padded boxes, or shifts the stored boxes. CheckVreticesDist
	 * drops vertices that lie too near their successor, and Clear and doDestroy free the vertices
	 * the part owns.
	 */
	using System;
	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

	/// <summary>
	/// Contour part class.
	/// </summary>
	public class T_ContourPart : DRAROVEL_Object {

		#region Sub Structures
			/// <summary>
			/// Origin used when normalizing vectors.
			/// </summary>
			public struct OriginContext{
				/// <summary>
				/// Origin point.
				/// </summary>
				public DRAROVEL_Point  p ;
			}

			/// <summary>
			/// State used when shifting extents.
			/// </summary>
			public struct ExtentShiftContext{
				/// <summary>
				/// True if extents are added.
				/// </summary>
				public bool _add ;
				/// <summary>
				/// Current index.
				/// </summary>
				public int idx ;
				/// <summary>
				/// Start index.
				/// </summary>
				public int sidx ;
				/// <summary>
				/// Owning part.
				/// </summary>
				public T_ContourPart Part ;
			}
		#endregion

		/// <summary>
		/// Extent of part.
		/// </summary>
		public DRAROVEL_Extent Extent ;

		/// <summary>
		/// Part area.
		/// </summary>
		public double SignedArea2 ;

		/// <summary>
		/// Parent part.
		/// </summary>
		public	T_ContourPart ParentPart ;

		/// <summary>
		/// List of vertices
		/// </summary>
		public TList<T_Vertex> VerticesList;

		/// <summary>
		/// Extends array.
		/// </summary>
		public DRAROVEL_Extent[] ExtentsArray ;

		/// <summary>
		/// Part index.
		/// </summary>
		public	int PartNumber;

		/// <summary>
		/// True if part coordinates has been changed.
		/// </summary>
		public bool PartChanged ;

		#region internal functions

			/// <summary>
			/// Works only with directions from _partvertex: its two ring neighbours and the line's
			/// neighbours become unit vectors, and the side each line direction lies on relative to
			/// each part direction decides the result.
			/// </summary>
			internal T_CrossingPassType checkCrossingPassType( T_Vertex _partvertex,  T_Vertex _linevertex) {
                T_ContourPart.OriginContext origin;
				double areaPrevToLinePrev, areaPrevToLineNext, areaNextToLinePrev, areaNextToLineNext ;
				DRAROVEL_Point partPrev, partNext ;
				DRAROVEL_Point linePrev = default(DRAROVEL_Point), lineNext = default(DRAROVEL_Point) ;
				int code ;
				bool hasLineNext, hasLinePrev ;
				T_CrossingPassType result = T_CrossingPassType . gcpUndefined ;
					origin = new T_ContourPart.OriginContext();
				origin.p = _partvertex.WorkPoint2 ;
				partPrev = Normalize( ref origin, _partvertex.PrevVertex.WorkPoint2 ) ;
				partNext = Normalize( ref origin, _partvertex.NextVertex.WorkPoint2 ) ;
				// A line vertex linked to itself is an open end, and its missing side scores area
				// 0.
				if (_linevertex.PrevVertex != ((Object)_linevertex)) {
					linePrev = Normalize( ref origin, _linevertex.PrevVertex.WorkPoint2 ) ;
					hasLinePrev = true ;
				} else hasLinePrev = false ;
				if (_linevertex.NextVertex != ((Object)_linevertex)) {
					lineNext = Normalize( ref origin, _linevertex.NextVertex.WorkPoint2 ) ;
					hasLineNext = true ;
				} else hasLineNext = false ;
				// The vectors are already relative to the part vertex, so the area tests use (0,0)
				// as apex.
				origin.p.X = 0 ;
				origin.p.Y = 0 ;
				if (hasLinePrev) {
					areaPrevToLinePrev = GetSignedArea2( ref origin, origin.p, partPrev, linePrev ) ;
					areaNextToLinePrev = GetSignedArea2( ref origin, origin.p, partNext, linePrev ) ;
				}
				else {
					areaPrevToLinePrev = 0 ;
					areaNextToLinePrev = 0 ;
				}
				if (hasLineNext) {
					areaPrevToLineNext = GetSignedArea2( ref origin, origin.p, partPrev, lineNext ) ;
					areaNextToLineNext = GetSignedArea2( ref origin, origin.p, partNext, lineNext ) ;
				}
				else {
					areaPrevToLineNext = 0 ;
					areaNextToLineNext = 0 ;
				}
				// Each sign becomes one digit (3 positive, 2 negative, 1 zero): units
				// prev/linePrev, tens prev/lineNext, hundreds next/linePrev, thousands
				// next/lineNext.
				if (areaPrevToLinePrev > 0) code = 3 ;
				else if (areaPrevToLinePrev < 0) code = 2 ;
				else code = 1 ;
				if (areaPrevToLineNext > 0) code += 30 ;
				else if (areaPrevToLineNext < 0) code += 20 ;
				else code += 10 ;
				if (areaNextToLinePrev > 0) code += 300 ;
				else if (areaNextToLinePrev < 0) code += 200 ;
				else code += 100 ;
				if (areaNextToLineNext > 0) code += 3000 ;
				else if (areaNextToLineNext < 0) code += 2000 ;
				else code += 1000 ;
				// 2332 means prev/linePrev < 0, prev/lineNext > 0, next/linePrev > 0,
				// next/lineNext < 0, and 3223 is its mirror. Any zero or other mix, including an
				// open line end, leaves gcpUndefined.
				switch (code) {
					case 2332:
						// The orientation sign chooses the direction, so SetSignedArea2 must run
						// before this.
						if (SignedArea2 > 0) result = T_CrossingPassType.gcpInsideOutside;
						else result = T_CrossingPassType.gcpOutsideInside;
						break;
					case 3223:
						if (SignedArea2 > 0) result = T_CrossingPassType.gcpOutsideInside;
						else result = T_CrossingPassType.gcpInsideOutside;
						break;
					default: break;
				}
				return result;
			}


			/// <summary>
			/// Destroy component properly
			/// </summary>
			protected internal override void doDestroy()
			{
				if (VerticesList != null)
				{
					for (int index = VerticesList.Count - 1; index >= 0; index--)
					{
						LorlaRel.RTL.__Global.FreeObjectNotNil(VerticesList[index]);
					}
					// FreeObject takes an object by ref, so the list passes through a local and
					// the result is written back.
					object list = VerticesList;
					LorlaRel.RTL.__Global.FreeObject(ref list);
					VerticesList = (TList<T_Vertex>) list;
				}
				base.doDestroy();
			}

		#endregion properties

		/// <summary>
		/// Constructor.
		/// </summary>
		public T_ContourPart(  )
		{
			SignedArea2 = 0 ;
			ParentPart = null ;
            // ExtentsArray stays null until SetExtents first sizes it.
            VerticesList = new TList<T_Vertex>( ) ;
		}

		/// <summary>
		/// Clears the content (not destroys the object).
		/// </summary>
		public void Clear(
		   )
		{
			// PartNumber, PartChanged and the Extent field are kept, and the emptied list can be
			// refilled.
			SignedArea2 = 0 ;
			ParentPart = null ;
			for (int index = VerticesList.Count - 1; index >= 0; index--)
			{
				LorlaRel.RTL.__Global.FreeObjectNotNil(VerticesList[index]);
			}
			VerticesList.Clear();
			if (ExtentsArray != null)
			{
				ExtentsArray = null ;
			}

		}

		/// <summary>
		/// Set owner to contour vertices.
		/// </summary>
		/// <param name="_contour">
		/// points to contour
		/// </param>
		public void SetOwner(
			   T_Contour _contour
		   )
		{
			int lastIndex;
			lastIndex = VerticesList.Count - 1 ;
            for ( int i = 0; i <= lastIndex ; ++i )
			{
				VerticesList[i].Owner = _contour;
			}
		}

		/// <summary>
		/// Set contour extends.
		/// </summary>
		/// <param name="_gridstep">
		/// grid step
		/// </param>
		public void SetExtents(
			   double _gridstep
		   )
		{
			SetExtents(_gridstep, 0 , true );
		}

		/// <summary>
		/// Set contour extends.
		/// </summary>
		/// <param name="_gridstep">
		/// grid step
		/// </param>
		/// <param name="_idx">
		/// Vertices index
		/// </param>
		public void SetExtents(
			   double _gridstep,
			   int _idx
		   )
		{
			// _add is true, so a positive _idx with enough array room shifts entries instead of
			// recomputing them.
			SetExtents(_gridstep, _idx , true );
		}

		/// <summary>
		/// Set contour extends.
		/// </summary>
		/// <param name="_gridstep">
		/// grid step
		/// </param>
		/// <param name="_idx">
		/// vertices index
		/// </param>
		/// <param name="_add">
		/// true if add extents
		/// </param>
		public void SetExtents(
			   double _gridstep,
			   int _idx,
			   bool _add
		   )
		{
            // Needs at least one vertex. Entry i becomes the WorkPoint2 box of vertices i through
            // last, widened by _gridstep. The local Extent hides the field, which is not written.
            T_ContourPart.ExtentShiftContext a;
			int CountV;
			DRAROVEL_Extent Extent, PtExtent;
			T_Vertex Vertex, RefVertex;
					a = new T_ContourPart.ExtentShiftContext();
			a._add = _add;
			a.Part = this;
			Vertex = VerticesList[ 0 ] ;
			RefVertex = VerticesList[ VerticesList.Count - 1 ] ;
			CountV = VerticesList.Count ;
			Extent.XMin = RefVertex.WorkPoint2.X ; Extent.XMax = RefVertex.WorkPoint2.X ;
			Extent.YMin = RefVertex.WorkPoint2.Y ; Extent.YMax = RefVertex.WorkPoint2.Y ;
			PtExtent.XMin = Extent.XMin - _gridstep ; PtExtent.XMax = Extent.XMax + _gridstep ;
			PtExtent.YMin = Extent.YMin - _gridstep ; PtExtent.YMax = Extent.YMax + _gridstep ;
			// If the ring closes back to the first vertex, that point is folded in first, so every
			// entry covers it.
			if (RefVertex.NextVertex == ((Object)Vertex)) {
				if (Extent.XMin > Vertex.WorkPoint2.X) { Extent.XMin = Vertex.WorkPoint2.X ; PtExtent.XMin = Extent.XMin - _gridstep; }
				else if (Extent.XMax < Vertex.WorkPoint2.X) { Extent.XMax = Vertex.WorkPoint2.X ; PtExtent.XMax = Extent.XMax + _gridstep; }
				if (Extent.YMin > Vertex.WorkPoint2.Y) { Extent.YMin = Vertex.WorkPoint2.Y ; PtExtent.YMin = Extent.YMin - _gridstep; }
				else if (Extent.YMax < Vertex.WorkPoint2.Y) { Extent.YMax = Vertex.WorkPoint2.Y ; PtExtent.YMax = Extent.YMax + _gridstep; }
			}
			{
				DRAROVEL_Extent[] currentExtents = ExtentsArray;
				int currentLength = currentExtents != null ? currentExtents.Length : 0;
				// A short or null array grows to 1.5 times the vertex count (10 vertices give 15
				// slots), and sidx 0 forces a full rebuild.
				if (currentLength < CountV) {
					int NewLength ;
					NewLength = CountV + CountV / 2 ;
					System.Array.Resize<DRAROVEL_Extent>(ref ExtentsArray, NewLength );
					a.sidx = 0 ;
				}
				else a.sidx = _idx ;
			}
			a.idx = CountV - 1 ;
			// Stored boxes are moved, not recomputed.
			if ( a.sidx > 0 ) {
				ShiftExtents( ref a ) ;
				return;
			}
            {
                // With no start index, walk back along PrevVertex from the last vertex. For
                // example, x values 0, 5, 2 with _gridstep 1 store X ranges [-1,6], [1,6], [1,3]
                // at indices 0, 1, 2.
                ref DRAROVEL_Extent lastExtent = ref ExtentsArray[ a.idx ];
				lastExtent = PtExtent ;
				a.idx = a.idx - 1 ;
				while ( a.idx >= 0) {
					RefVertex = RefVertex.PrevVertex ;
					if (Extent.XMin > RefVertex.WorkPoint2.X) { Extent.XMin = RefVertex.WorkPoint2.X ; PtExtent.XMin = Extent.XMin - _gridstep; }
					else if (Extent.XMax < RefVertex.WorkPoint2.X) { Extent.XMax = RefVertex.WorkPoint2.X ; PtExtent.XMax = Extent.XMax + _gridstep; }
					if (Extent.YMin > RefVertex.WorkPoint2.Y) { Extent.YMin = RefVertex.WorkPoint2.Y ; PtExtent.YMin = Extent.YMin - _gridstep; }
					else if (Extent.YMax < RefVertex.WorkPoint2.Y) { Extent.YMax = RefVertex.WorkPoint2.Y ; PtExtent.YMax = Extent.YMax + _gridstep; }
					{
						ref DRAROVEL_Extent currentExtent = ref ExtentsArray[ a.idx ];
						currentExtent = PtExtent ;
						a.idx = a.idx - 1 ;
					}
				}

			}


		}

		/// <summary>
		/// Set part signed ares.
		/// </summary>
		public void SetSignedArea2(
		   )
		{
			T_Vertex Vertex1, Vertex2 ;
			double X1, Y1 ;
			// Shoelace sum over NativePoint2, relative to the first vertex, for Count edges along
			// NextVertex. Fewer than three vertices leave 0. For example, (0,0), (1,0), (1,1),
			// (0,1) give terms 0, 1, 1, 0, which is 2.
			SignedArea2 = 0 ;
			if (VerticesList.Count  < 3) return;
			int lastIndex;
			Vertex1 = VerticesList[ 0 ] ;
			X1 = Vertex1.NativePoint2.X ;
			Y1 = Vertex1.NativePoint2.Y ;
			Vertex2 = Vertex1.NextVertex ;
			lastIndex = VerticesList.Count - 1 ;
            for ( int i = 0; i <= lastIndex ; ++i )
			{
				SignedArea2 = SignedArea2 + (Vertex1.NativePoint2.X - X1) * (Vertex2.NativePoint2.Y - Y1) - (Vertex1.NativePoint2.Y - Y1) * (Vertex2.NativePoint2.X - X1) ;
				Vertex1 = Vertex2 ;
				Vertex2 = Vertex1.NextVertex ;
			}

		}

		/// <summary>
		/// Check that contour vertex is not to closed to next vertex
		/// </summary>
		/// <param name="_gridstep">
		/// grid step
		/// </param>
		public void CheckVreticesDist(
			   double _gridstep
		   )
		{
			int i;
			T_Vertex Vertex, NextVertex;
			double TmpDist;
			i = 0 ;
			// Count is reread as removals shrink the list, and i advances only when a vertex is
			// kept.
			while ( i < VerticesList.Count) {
				{
					Vertex = VerticesList[ i ] ;
					NextVertex = Vertex.NextVertex ;
					TmpDist = __Global.GisPoint2Point(Vertex.NativePoint2, NextVertex.NativePoint2) ;
					// The vertex is unlinked from the ring before it is removed and freed.
					if (TmpDist < _gridstep) {
						Vertex.PrevVertex.NextVertex = NextVertex ;
						NextVertex.PrevVertex = Vertex.PrevVertex ;
						VerticesList.RemoveAt(i);
						object removedVertex = Vertex;
						LorlaRel.RTL.__Global.FreeObject(ref removedVertex);
						Vertex = (T_Vertex) removedVertex;
					}
					else i++ ;
				}
			}
		}


			#region internal procedures

			/// <summary>
			/// Doubled signed area of the triangle given by three points.
			/// </summary>
			public static double GetSignedArea2( ref T_ContourPart.OriginContext context, DRAROVEL_Point _a, DRAROVEL_Point _b, DRAROVEL_Point _c) {
				double result ;
				// Positive when a, b, c turn counter-clockwise. For example, (0,0), (1,0), (0,1)
				// gives 1.
				result = (_b.X - _a.X)*(_c.Y - _a.Y) - (_c.X - _a.X)*(_b.Y - _a.Y) ;
				return result;
			}

			/// <summary>
			/// Unit vector from the context origin towards the given point.
			/// </summary>
			public static DRAROVEL_Point Normalize( ref T_ContourPart.OriginContext context, DRAROVEL_Point _p) {
				DRAROVEL_Point delta ;
				double Len ;
				delta.X = _p.X-context.p.X ;
				delta.Y = _p.Y-context.p.Y ;
				// For example, origin (1,1) and _p (4,5) give delta (3,4), length 5 and result
				// (0.6, 0.8).
				Len = 1 / LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(delta.X) + LorlaRel.RTL.__Global.Sqr(delta.Y)) ;
				DRAROVEL_Point result = default(DRAROVEL_Point);
				result.X = delta.X * Len;
				result.Y = delta.Y * Len;
				return result;
			}

			/// <summary>
			/// Shifts extents of the owning part between the context indices.
			/// </summary>
			public static void ShiftExtents( ref T_ContourPart.ExtentShiftContext context) {
				int index, stop ;
				// Copies each entry from the one below it, for indices idx down to sidx. For
				// example, sidx 2 and idx 4 copy [3]→[4], [2]→[3], [1]→[2].
				if (context._add) {
                    stop = context.sidx;
					index = context.idx;
					if (index >= stop) {
						stop--;
						do {
							ref DRAROVEL_Extent target = ref context.Part.ExtentsArray[index];
							target = context.Part.ExtentsArray[index - 1 ];
							index--;
						} while (index != stop);
					}
				}
				else {
					// Copies each entry from the one above it, for indices sidx up to idx. For
					// example, sidx 2 and idx 4 copy [3]→[2], [4]→[3], [5]→[4].
					stop = context.idx;
					index = context.sidx;
					if (index <= stop) {
						stop++;
						do {
							ref DRAROVEL_Extent target = ref context.Part.ExtentsArray[index];
							target = context.Part.ExtentsArray[index + 1 ];
							index++;
						} while (index != stop);
					}
				}
			}

			#endregion internal procedures
	}
}
