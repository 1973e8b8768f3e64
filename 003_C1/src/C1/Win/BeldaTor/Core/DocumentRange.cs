using System;
using System.Collections.Generic;
using System.Text;
using C1.Win.BeldaTor.Util;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A run of a generated document's text from one character to another: the characters it takes
	/// of each text fragment, in document order (page by page, fragment by fragment).
	/// </summary>
	internal sealed class BeldaTorDocumentRange : BeldaTorRange
	{
		readonly List<KeyValuePair<RenderTextFragment, C1TextRange>> _pieces;
		BeldaTorTextPosition _start, _end;

		BeldaTorDocumentRange(List<KeyValuePair<RenderTextFragment, C1TextRange>> pieces)
		{
			_pieces = pieces;
		}

		public override void GetPositions(out BeldaTorTextPosition start, out BeldaTorTextPosition end)
		{
			start = _start;
			end = _end;
		}

		public override object GetFragmentRange(RenderFragment fragment)
		{
			foreach (var piece in _pieces)
				if (piece.Key == fragment)
					return new C1TextBlockRange(piece.Value);
			return null;
		}

		/// <summary>
		/// The text of the pieces; the text of different render objects is kept apart by a line break.
		/// </summary>
		public override string GetText()
		{
			var sb = new StringBuilder();
			RenderObject last = null;
			foreach (var piece in _pieces)
			{
				if (last != null && piece.Key.RenderObject != last)
					sb.Append(Environment.NewLine);
				last = piece.Key.RenderObject;
				sb.Append(piece.Key.GetText().Substring(piece.Value.StartPosition, piece.Value.Length));
			}
			return sb.ToString();
		}

		static List<RenderTextFragment> TextFragments(IEnumerable<C1Page> pages)
		{
			var result = new List<RenderTextFragment>();
			foreach (C1Page page in pages)
				foreach (RenderFragment f in page.Fragments)
				{
					var tf = f as RenderTextFragment;
					if (tf != null && tf.HasText())
						result.Add(tf);
				}
			return result;
		}

		static BeldaTorDocumentRange Whole(List<RenderTextFragment> fragments)
		{
			var pieces = new List<KeyValuePair<RenderTextFragment, C1TextRange>>();
			foreach (RenderTextFragment f in fragments)
				pieces.Add(new KeyValuePair<RenderTextFragment, C1TextRange>(f, new C1TextRange(0, f.GetText().Length)));
			return pieces.Count > 0 ? new BeldaTorDocumentRange(pieces) : null;
		}

		internal static BeldaTorRange FromPages(IEnumerable<C1Page> pages)
		{
			return Whole(TextFragments(pages));
		}

		/// <summary>
		/// The characters from one position to the other, both included, whichever comes first; null
		/// when either is not a character of the document.
		/// </summary>
		internal static BeldaTorRange Between(BeldaTor document, BeldaTorTextPosition a, BeldaTorTextPosition b)
		{
			var pa = a as C1Page.FragmentTextPosition;
			var pb = b as C1Page.FragmentTextPosition;
			if (document == null || pa == null || pb == null)
				return null;
			List<RenderTextFragment> fragments = TextFragments(document.Pages);
			int ia = fragments.IndexOf((RenderTextFragment)pa.RenderFragment);
			int ib = fragments.IndexOf((RenderTextFragment)pb.RenderFragment);
			if (ia < 0 || ib < 0)
				return null;
			if (ia > ib || (ia == ib && pa.Index > pb.Index))
			{
				var t = pa; pa = pb; pb = t;
				int ti = ia; ia = ib; ib = ti;
			}
			var pieces = new List<KeyValuePair<RenderTextFragment, C1TextRange>>();
			for (int i = ia; i <= ib; i++)
			{
				int from = i == ia ? pa.Index : 0;
				int to = i == ib ? pb.Index + 1 : fragments[i].GetText().Length;
				pieces.Add(new KeyValuePair<RenderTextFragment, C1TextRange>(fragments[i], new C1TextRange(from, to - from)));
			}
			return new BeldaTorDocumentRange(pieces) { _start = a, _end = b };
		}

		/// <summary>
		/// The word (letters, digits and underscores) around the position in its line, or the single
		/// character there when it is none of those.
		/// </summary>
		internal static BeldaTorRange Word(BeldaTorTextPosition position)
		{
			var p = position as C1Page.FragmentTextPosition;
			if (p == null)
				return null;
			var fragment = (RenderTextFragment)p.RenderFragment;
			string text = fragment.GetText();
			int start = p.Index, end = p.Index + 1;
			if (IsWordChar(text[p.Index]))
			{
				while (start > 0 && IsWordChar(text[start - 1]))
					start--;
				while (end < text.Length && IsWordChar(text[end]))
					end++;
			}
			var pieces = new List<KeyValuePair<RenderTextFragment, C1TextRange>>();
			pieces.Add(new KeyValuePair<RenderTextFragment, C1TextRange>(fragment, new C1TextRange(start, end - start)));
			return new BeldaTorDocumentRange(pieces);
		}

		static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
	}
}
