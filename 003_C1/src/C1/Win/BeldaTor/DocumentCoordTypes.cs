/*
 * Value types and helpers for locating text in a document. C1TextBlockCoords keeps the four corner
 * points of a text block; it can shift them, compute the enclosing axis-aligned rectangle and
 * build caret coordinates from its left or right pair of corners. C1TextRange is a
 * start-and-length span with an inclusive end, and C1TextBlockRange holds an ordered list of such
 * spans, binary-searches it for a position and joins the matching substrings of a string.
 * BeldaTorTextPosition is an abstract position whose equality operators handle null before
 * delegating to Equals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct C1TextBlockCoords
	{
		/// <summary>
		/// Each corner is stored on its own, so the block need not be an axis-aligned rectangle.
		/// </summary>
		public Point TL;
		public Point TR;
		public Point BR;
		public Point BL;

		/// <summary>
		/// Moves all four corners by the same amount; because this is a struct, calling it on a
		/// copy leaves the original unchanged.
		/// </summary>
		public void Offset(double x, double y)
		{
			TL.X += x; TL.Y += y;
			TR.X += x; TR.Y += y;
			BR.X += x; BR.Y += y;
			BL.X += x; BL.Y += y;
		}

		/// <summary>
		/// Takes the minimum and maximum over the four corners, so a skewed quad yields its
		/// enclosing rectangle; corners with X of 2, 5, 6 and 1 give X = 1 and Width = 5.
		/// </summary>
		public Rect GetBounds()
		{
			Rect result = new Rect();

			result.X = Math.Min(Math.Min(Math.Min(TL.X, TR.X), BR.X), BL.X);
			result.Y = Math.Min(Math.Min(Math.Min(TL.Y, TR.Y), BR.Y), BL.Y);
			result.Width = Math.Max(Math.Max(Math.Max(TL.X, TR.X), BR.X), BL.X) - result.X;
			result.Height = Math.Max(Math.Max(Math.Max(TL.Y, TR.Y), BR.Y), BL.Y) - result.Y;

			return result;
		}

		/// <summary>
		/// Built from TL and BL; GetCaretAfter uses TR and BR instead.
		/// </summary>
		public C1CaretCoords GetCaretBefore()
		{
			return new C1CaretCoords(this.TL, this.BL);
		}

		public C1CaretCoords GetCaretAfter()
		{
			return new C1CaretCoords(this.TR, this.BR);
		}

		/// <summary>
		/// Union of both blocks' bounds; ref avoids copying the structs and neither argument is
		/// changed.
		/// </summary>
		public static Rect GetBounds(ref C1TextBlockCoords v1, ref C1TextBlockCoords v2)
		{
			Rect r1 = v1.GetBounds();
			Rect r2 = v2.GetBounds();

			Rect result = new Rect();

			result.X = Math.Min(r1.X, r2.X);
			result.Y = Math.Min(r1.Y, r2.Y);
			result.Width = Math.Max(r1.Right, r2.Right) - result.X;
			result.Height = Math.Max(r1.Bottom, r2.Bottom) - result.Y;

			return result;
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class BeldaTorTextPosition
	{
		public abstract C1CaretCoords PageCoords { get; }
		public abstract RenderFragment RenderFragment { get; }

		/// <summary>
		/// Casting to object keeps the null test from calling this operator again; two nulls are
		/// equal, null and non-null differ, otherwise Equals decides, which is reference equality
		/// unless a subclass overrides it.
		/// </summary>
		public static bool operator ==(BeldaTorTextPosition left, BeldaTorTextPosition right)
		{
			return (object)left != null ? left.Equals(right) : (object)right == null;
		}

		public static bool operator !=(BeldaTorTextPosition left, BeldaTorTextPosition right)
		{
			return (object)left != null ? !left.Equals(right) : (object)right != null;
		}

		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Ordered spans of one string that need not be adjacent; FindAppropriateIndex expects them
	/// sorted by StartPosition and not overlapping.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class C1TextBlockRange : IEnumerable<C1TextRange>
	{
		/// <summary>
		/// Holds the supplied list or array itself, not a copy, so later changes made by the caller
		/// show up here.
		/// </summary>
		private IList<C1TextRange> _ranges;

		public C1TextBlockRange()
		{
			_ranges = new List<C1TextRange>();
		}

		public C1TextBlockRange(IList<C1TextRange> textRanges)
		{
			_ranges = textRanges;
		}

		public C1TextBlockRange(params C1TextRange[] textRanges)
		{
			_ranges = textRanges;
		}

		/// <summary>
		/// Binary search that returns true with the index of the span containing position,
		/// otherwise false with the index where such a span would go. With spans 0..4 and 10..14
		/// and position 7: index 0 misses and 7 &gt; 0 sets start to 1; index 1 misses and 7 &lt;
		/// 10 sets end to 0; the loop ends with index 1 and false.
		/// </summary>
		internal bool FindAppropriateIndex(int position, out int index)
		{
			// An empty list finds nothing and reports 0 as the insertion point.
			if (_ranges.Count <= 0)
			{
				index = 0;
				return false;
			}

			int startIndex = 0;
			int endIndex = _ranges.Count - 1;

			do
			{
				index = (endIndex - startIndex) / 2 + startIndex;
				if (_ranges[index].Contains(position))
					return true;
				else if (position > _ranges[index].StartPosition)
					startIndex = index + 1;
				else
					endIndex = index - 1;
			}
			while (startIndex <= endIndex);

			index = startIndex;
			return false;
		}

		internal void Add(C1TextRange textRange)
		{
			_ranges.Add(textRange);
		}

		/// <summary>
		/// Appends each span's substring of s in order, with a single space between two spans
		/// unless the second begins right after the first ends: spans (0,3) and (3,2) join
		/// directly, while (0,3) and (5,2) get a space.
		/// </summary>
		public string GetText(string s)
		{
			StringBuilder text = new StringBuilder();

			for (int i = 0; i < _ranges.Count; ++i)
			{
				text.Append(s.Substring(_ranges[i].StartPosition, _ranges[i].Length));
				if ((i < _ranges.Count - 1) && (_ranges[i].EndPosition != _ranges[i + 1].StartPosition - 1))
					text.Append(' ');
			}

			return text.ToString();
		}

		/// <summary>
		/// One span from 0 with length int.MaxValue; its EndPosition is int.MaxValue - 1, so
		/// Contains accepts every position from 0 up to that.
		/// </summary>
		public static readonly C1TextBlockRange Full = new C1TextBlockRange(C1TextRange.Full);

		public int Count { get { return _ranges.Count; } }

		public C1TextRange this[int index]
		{
			get { return _ranges[index]; }
		}

		IEnumerator<C1TextRange> IEnumerable<C1TextRange>.GetEnumerator()
		{
			return _ranges.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return (_ranges as System.Collections.IEnumerable).GetEnumerator();
		}
	}

	/// <summary>
	/// Mutable span given by a start and a length.
	/// </summary>
	public struct C1TextRange
	{
		public C1TextRange(int startIndex, int length)
		{
			_start = startIndex;
			_length = length;
		}

		/// <summary>
		/// Both ends are inclusive, and a zero length contains no position.
		/// </summary>
		public bool Contains(int position)
		{
			return (position >= _start) && (position <= EndPosition);
		}

		public int StartPosition { get { return _start; } set { _start = value; } }
		public int Length { get { return _length; } set { _length = value; } }

		/// <summary>
		/// A length of 0 gives start - 1, which is before the start.
		/// </summary>
		public int EndPosition { get { return _start + _length - 1; } }

		public static readonly C1TextRange Full = new C1TextRange(0, int.MaxValue);

		private int _start;
		private int _length;
	}
}
