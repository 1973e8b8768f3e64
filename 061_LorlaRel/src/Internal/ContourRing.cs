/*
 * Keeps a ring of dqq vertices owned by the Vertices list, which frees them on Clear, on destroy
 * and when RemoveShortSegments drops one. Each vertex also links to its neighbours through RtE3
 * (previous) and qtEK (next), and the area and extent walks follow those links. CalculateArea
 * stores a signed area from the ltEW coordinates. ClassifyCrossing reads only the sign of that
 * area, so it depends on CalculateArea having run first. CalculateExtents fills Extents with
 * margin-padded bounding boxes that grow as it walks backwards from the tail.
 */
using System;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class ContourRing : LorlaRel.RTL.DRAROVEL_Object
	{
		#region protected
		/// <summary>
		/// Compares unit directions from first's position (ptEt) toward first's previous and next
		/// vertices with directions toward second's neighbours. Each of four cross products gives
		/// one digit: 3 for positive, 2 for negative, and 1 for zero or a missing neighbour. The
		/// digits sit in the units (first prev, second prev), tens (first prev, second next),
		/// hundreds (first next, second prev) and thousands (first next, second next). Only codes
		/// 2332 and 3223 produce sqcy or sqva, swapped by the sign of Area; every other code
		/// returns cqg.
		/// </summary>
		internal Internal.Btz ClassifyCrossing(Internal.dqq first, Internal.dqq second)
		{
			ContourRing.Origin origin;
			System.Double crossPrevPrev, crossPrevNext, crossNextNext, crossNextPrev;
			LorlaRel.RENNORIX.DRAROVEL_Point firstPrev, firstNext, secondPrev, secondNext;
			int code;
			bool hasSecondNext, hasSecondPrev;
			Internal.Btz result = Internal.Btz.cqg;
			origin = new ContourRing.Origin();
			secondPrev = new LorlaRel.RENNORIX.DRAROVEL_Point();
			secondNext = new LorlaRel.RENNORIX.DRAROVEL_Point();
			origin.p = first.ptEt;
			firstPrev = UnitVector(ref origin, first.RtE3.ptEt);
			firstNext = UnitVector(ref origin, first.qtEK.ptEt);
			// A vertex linked to itself has no neighbour to aim at, so its direction is skipped
			// and both cross products using it stay zero.
			if (second.RtE3 != second)
			{
				secondPrev = UnitVector(ref origin, second.RtE3.ptEt);
				hasSecondPrev = true;
			}
			else
			{
				hasSecondPrev = false;
			}
			if (second.qtEK != second)
			{
				secondNext = UnitVector(ref origin, second.qtEK.ptEt);
				hasSecondNext = true;
			}
			else
			{
				hasSecondNext = false;
			}
			origin.p.X = 0;
			origin.p.Y = 0;
			if (hasSecondPrev)
			{
				crossPrevPrev = CrossProduct(ref origin, origin.p, firstPrev, secondPrev);
				crossNextPrev = CrossProduct(ref origin, origin.p, firstNext, secondPrev);
			}
			else
			{
				crossPrevPrev = 0;
				crossNextPrev = 0;
			}
			if (hasSecondNext)
			{
				crossPrevNext = CrossProduct(ref origin, origin.p, firstPrev, secondNext);
				crossNextNext = CrossProduct(ref origin, origin.p, firstNext, secondNext);
			}
			else
			{
				crossPrevNext = 0;
				crossNextNext = 0;
			}
			if (crossPrevPrev > 0)
				code = 3;
			else if (crossPrevPrev < 0)
				code = 2;
			else
				code = 1;
			if (crossPrevNext > 0)
				code += 30;
			else if (crossPrevNext < 0)
				code += 20;
			else
				code += 10;
			if (crossNextPrev > 0)
				code += 300;
			else if (crossNextPrev < 0)
				code += 200;
			else
				code += 100;
			if (crossNextNext > 0)
				code += 3000;
			else if (crossNextNext < 0)
				code += 2000;
			else
				code += 1000;
			// Example: negative, positive, positive and negative signs give 2 + 30 + 300 + 2000 =
			// 2332; the opposite signs give 3223.
			switch (code)
			{
				case 2332:
						if (Area > 0)
							result = Internal.Btz.sqcy;
						else
							result = Internal.Btz.sqva;
					break;
				case 3223:
						if (Area > 0)
							result = Internal.Btz.sqva;
						else
							result = Internal.Btz.sqcy;
					break;
			}
			return result;
		}
		protected internal override void doDestroy()
		{
			if (Vertices != null)
			{
				for (int idx = Vertices.Count - 1; idx >= 0; idx--)
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil(Vertices[idx]);
				}
				object obj = Vertices;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				Vertices = (LorlaRel.RTL.TList<Internal.dqq>) obj;
			}
			base.doDestroy();
		}
		#endregion

		#region public
		public LorlaRel.RENNORIX.DRAROVEL_Extent Bounds;
		public double Area;
		public ContourRing Parent;
		public LorlaRel.RTL.TList<Internal.dqq> Vertices;
		public LorlaRel.RENNORIX.DRAROVEL_Extent[] Extents;
		public int Index;
		public bool Flag;

		public ContourRing()
		{
			mbd.rbKt();
			Area = 0;
			Parent = null;
			Vertices = new LorlaRel.RTL.TList<Internal.dqq>();
		}
		public void Clear()
		{
			Area = 0;
			Parent = null;
			for (int idx = Vertices.Count - 1; idx >= 0; idx--)
			{
				LorlaRel.RTL.__Global.FreeObjectNotNil(Vertices[idx]);
			}
			Vertices.Clear();
			Extents = null;
		}
		public void AssignOwner(Internal.TqM owner)
		{
			for (int idx = 0; idx <= Vertices.Count - 1; idx++)
			{
				Vertices[idx].PtEg = owner;
			}
		}
		public void BuildExtents(System.Double margin)
		{
			CalculateExtents(margin, 0, true);
		}
		public void UpdateExtents(System.Double margin, int start)
		{
			CalculateExtents(margin, start, true);
		}
		/// <summary>
		/// Needs at least one vertex, since the head and tail are read unconditionally. Starting at
		/// the tail and following RtE3, Extents[i] holds the padded box of every vertex met from
		/// the tail down to slot i. That box also includes the head when the tail's qtEK is the
		/// head. bounds keeps the exact box so that only a side that moved is re-padded by margin.
		/// </summary>
		public void CalculateExtents(System.Double margin, int start, bool insert)
		{
			ContourRing.ShiftState state;
			int count;
			LorlaRel.RENNORIX.DRAROVEL_Extent bounds, extent;
			Internal.dqq head, current;
			state = new ContourRing.ShiftState();
			state._add = insert;
			state.owner = this;
			head = Vertices[0];
			current = Vertices[Vertices.Count - 1];
			count = Vertices.Count;
			bounds.XMin = current.ptEt.X;
			bounds.XMax = current.ptEt.X;
			bounds.YMin = current.ptEt.Y;
			bounds.YMax = current.ptEt.Y;
			extent.XMin = bounds.XMin - margin;
			extent.XMax = bounds.XMax + margin;
			extent.YMin = bounds.YMin - margin;
			extent.YMax = bounds.YMax + margin;
			if (current.qtEK == head)
			{
				if (bounds.XMin > head.ptEt.X)
				{
					bounds.XMin = head.ptEt.X;
					extent.XMin = bounds.XMin - margin;
				}
				else if (bounds.XMax < head.ptEt.X)
				{
					bounds.XMax = head.ptEt.X;
					extent.XMax = bounds.XMax + margin;
				}
				if (bounds.YMin > head.ptEt.Y)
				{
					bounds.YMin = head.ptEt.Y;
					extent.YMin = bounds.YMin - margin;
				}
				else if (bounds.YMax < head.ptEt.Y)
				{
					bounds.YMax = head.ptEt.Y;
					extent.YMax = bounds.YMax + margin;
				}
			}
			int length;
			if (Extents != null)
				length = Extents.Length;
			else
				length = 0;
			// Growing to one and a half times the count (10 vertices give 15 slots) leaves spare
			// room, and a fresh array forces sidx to 0 so every box is rebuilt.
			if (length < count)
			{
				int newLength = count + count / 2;
				System.Array.Resize(ref Extents, newLength);
				state.sidx = 0;
			}
			else
			{
				state.sidx = start;
			}
			state.idx = count - 1;
			// A positive start with enough room recomputes nothing: ShiftExtents moves the boxes
			// from start to the last slot by one, up when insert is true and down otherwise, and
			// the method returns.
			if (state.sidx > 0)
			{
				ShiftExtents(ref state);
				return;
			}
			Extents[state.idx] = extent;
			state.idx = state.idx - 1;
			while (state.idx >= 0)
			{
				current = current.RtE3;
				if (bounds.XMin > current.ptEt.X)
				{
					bounds.XMin = current.ptEt.X;
					extent.XMin = bounds.XMin - margin;
				}
				else if (bounds.XMax < current.ptEt.X)
				{
					bounds.XMax = current.ptEt.X;
					extent.XMax = bounds.XMax + margin;
				}
				if (bounds.YMin > current.ptEt.Y)
				{
					bounds.YMin = current.ptEt.Y;
					extent.YMin = bounds.YMin - margin;
				}
				else if (bounds.YMax < current.ptEt.Y)
				{
					bounds.YMax = current.ptEt.Y;
					extent.YMax = bounds.YMax + margin;
				}
				Extents[state.idx] = extent;
				state.idx = state.idx - 1;
			}
		}
		/// <summary>
		/// Sums cross products of each vertex and its qtEK successor taken about the first vertex's
		/// ltEW, which gives twice the signed area. Example: (0,0), (1,0), (1,1), (0,1) give terms
		/// 0, 1, 1, 0, so Area is 2; the reverse order gives -2. Fewer than three vertices leave
		/// Area at 0.
		/// </summary>
		public void CalculateArea()
		{
			Area = 0;
			if (Vertices.Count < 3)
				return;
			Internal.dqq current = Vertices[0];
			Internal.dqq next;
			double originX = current.ltEW.X;
			double originY = current.ltEW.Y;
			next = current.qtEK;
			int last = Vertices.Count - 1;
			for (int idx = 0; idx <= last; idx = idx + 1)
			{
				Area = Area + (((current.ltEW.X - originX)
					* (next.ltEW.Y - originY))
					- ((current.ltEW.Y - originY)
					* (next.ltEW.X - originX)));
				current = next;
				next = current.qtEK;
			}
		}
		/// <summary>
		/// A vertex whose segment to its successor is shorter than minLength is unlinked by joining
		/// its predecessor to that successor, then removed and freed. The index advances only when
		/// nothing is removed, so the vertex that slides into the same slot is tested next. Area
		/// and Extents are not updated here.
		/// </summary>
		public void RemoveShortSegments(System.Double minLength)
		{
			double distance;
			int idx = 0;
			while (idx < Vertices.Count)
			{
				Internal.dqq vertex = Vertices[idx];
				Internal.dqq next = vertex.qtEK;
				distance = LorlaRel.RENNORIX.__Global.GisPoint2Point(vertex.ltEW, next.ltEW);
				if (distance < minLength)
				{
					vertex.RtE3.qtEK = next;
					next.RtE3 = vertex.RtE3;
					Vertices.RemoveAt(idx);
					object obj = vertex;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					vertex = (Internal.dqq) obj;
				}
				else
				{
					idx++;
				}
			}
		}
		#endregion
		#region internal
		/// <summary>
		/// Returns the z part of (first − center) × (second − center): positive when second lies
		/// counter-clockwise of first, zero when they are collinear.
		/// </summary>
		internal static System.Double CrossProduct(ref ContourRing.Origin origin, LorlaRel.RENNORIX.DRAROVEL_Point center, LorlaRel.RENNORIX.DRAROVEL_Point first, LorlaRel.RENNORIX.DRAROVEL_Point second)
		{
			System.Double result = ((first.X - center.X)
				* (second.Y - center.Y))
				- ((second.X - center.X)
				* (first.Y - center.Y));
			return result;
		}
		internal static LorlaRel.RENNORIX.DRAROVEL_Point UnitVector(ref ContourRing.Origin origin, LorlaRel.RENNORIX.DRAROVEL_Point point)
		{
			System.Double scale;
			LorlaRel.RENNORIX.DRAROVEL_Point delta;
			delta.X = point.X - origin.p.X;
			delta.Y = point.Y - origin.p.Y;
			scale = 1 / LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(delta.X) + LorlaRel.RTL.__Global.Sqr(delta.Y));
			LorlaRel.RENNORIX.DRAROVEL_Point result;
			result.X = delta.X * scale;
			result.Y = delta.Y * scale;
			return result;
		}
		/// <summary>
		/// Adding copies each slot from the one below, walking down from idx to sidx so nothing is
		/// overwritten before it moves; removing copies from the one above, walking up. Example:
		/// idx 4 and sidx 2 give [4]=[3], [3]=[2], [2]=[1].
		/// </summary>
		internal static void ShiftExtents(ref ContourRing.ShiftState state)
		{
			if (state._add)
			{
				for (int idx = state.idx; idx >= state.sidx; idx--)
					state.owner.Extents[idx] = state.owner.Extents[idx - 1];
			}
			else
			{
				for (int idx = state.sidx; idx <= state.idx; idx++)
					state.owner.Extents[idx] = state.owner.Extents[idx + 1];
			}
		}
		internal struct ShiftState {
			public System.Boolean _add;
			public System.Int32 idx;
			public System.Int32 sidx;
			public ContourRing owner;
		}
		internal struct Origin {
			public LorlaRel.RENNORIX.DRAROVEL_Point p;
		}
		#endregion
	}
}
