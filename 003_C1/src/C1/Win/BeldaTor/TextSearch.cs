using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// What a text search looks for.
	/// </summary>
	public class C1FindTextParams
	{
		public C1FindTextParams(string text, bool matchWholeWord, bool matchCase)
		{
			Text = text;
			MatchWholeWord = matchWholeWord;
			MatchCase = matchCase;
		}

		public string Text { get; private set; }

		public bool MatchWholeWord { get; private set; }

		public bool MatchCase { get; private set; }
	}

	/// <summary>
	/// A range of a document's text: its characters in each fragment that it covers.
	/// </summary>
	public abstract class BeldaTorRange
	{
		/// <summary>
		/// The characters of the range in the fragment, as a <see cref="C1TextBlockRange"/> over the
		/// fragment's text, or null when the range does not cover the fragment.
		/// </summary>
		public abstract object GetFragmentRange(RenderFragment fragment);

		public abstract string GetText();

		/// <summary>
		/// The two positions the range was made from (in the order they were given), or nulls for a
		/// range that was not made from two positions.
		/// </summary>
		public virtual void GetPositions(out BeldaTorTextPosition start, out BeldaTorTextPosition end)
		{
			start = null;
			end = null;
		}
	}

	/// <summary>
	/// A character of a found match: its fragment, its index in the fragment's text and its box on
	/// the page (document units).
	/// </summary>
	public class C1FoundCharPosition
	{
		internal C1FoundCharPosition(RenderTextFragment fragment, int charIndex, C1TextBlockCoords pageCoords)
		{
			Fragment = fragment;
			CharIndex = charIndex;
			PageCoords = pageCoords;
		}

		public RenderTextFragment Fragment { get; private set; }

		public int CharIndex { get; private set; }

		public C1TextBlockCoords PageCoords { get; private set; }
	}

	/// <summary>
	/// A match of a text search: one piece a fragment that the match covers, all on one page.
	/// </summary>
	public class C1FoundPosition : BeldaTorRange
	{
		readonly C1Page _page;
		readonly List<KeyValuePair<RenderTextFragment, C1TextRange>> _pieces;

		internal C1FoundPosition(C1Page page, List<KeyValuePair<RenderTextFragment, C1TextRange>> pieces)
		{
			_page = page;
			_pieces = pieces;
		}

		public C1Page GetPage()
		{
			return _page;
		}

		public override object GetFragmentRange(RenderFragment fragment)
		{
			foreach (var piece in _pieces)
				if (piece.Key == fragment)
					return new C1TextBlockRange(piece.Value);
			return null;
		}

		public override string GetText()
		{
			var sb = new StringBuilder();
			foreach (var piece in _pieces)
				sb.Append(piece.Key.GetText().Substring(piece.Value.StartPosition, piece.Value.Length));
			return sb.ToString();
		}

		/// <summary>
		/// The first character of the match.
		/// </summary>
		public C1FoundCharPosition GetStart()
		{
			return GetChar(_pieces[0].Key, _pieces[0].Value.StartPosition);
		}

		/// <summary>
		/// The last character of the match.
		/// </summary>
		public C1FoundCharPosition GetEnd()
		{
			var last = _pieces[_pieces.Count - 1];
			return GetChar(last.Key, last.Value.EndPosition);
		}

		/// <summary>
		/// The character's box: the fragment's line height, from the width of the text before it.
		/// </summary>
		C1FoundCharPosition GetChar(RenderTextFragment fragment, int index)
		{
			double left, width;
			using (GraphicsHolder gh = _page.Document.CreateGraphicsHolder())
				fragment.BuildTextLayout().MeasureChar(gh.Graphics, index, out left, out width);
			Rect b = fragment.Bounds;
			var coords = new C1TextBlockCoords();
			coords.TL = new Point(b.Left + left, b.Top);
			coords.TR = new Point(b.Left + left + width, b.Top);
			coords.BR = new Point(b.Left + left + width, b.Bottom);
			coords.BL = new Point(b.Left + left, b.Bottom);
			return new C1FoundCharPosition(fragment, index, coords);
		}
	}

	/// <summary>
	/// The result of a search step: the match found, or null when there is none.
	/// </summary>
	public class FindActionCompletedEventArgs : AsyncCompletedEventArgs
	{
		public FindActionCompletedEventArgs(C1FoundPosition position, Exception error, bool cancelled)
			: base(error, cancelled, null)
		{
			Position = position;
		}

		public C1FoundPosition Position { get; private set; }
	}

	/// <summary>
	/// Searches the text of a source's generated document in the background: a search start finds
	/// every match in its scope (all of them are highlighted) and reports the first from its start
	/// page on; next and previous step through the matches in document order.
	/// </summary>
	public class C1TextSearchManager : IDisposable
	{
		readonly BeldaTorSource _source;
		readonly object _lock = new object();
		List<C1FoundPosition> _found = new List<C1FoundPosition>();
		CancellationTokenSource _cancel;
		Task _task;

		public C1TextSearchManager(BeldaTorSource source)
		{
			_source = source;
		}

		/// <summary>
		/// Occurs on a worker thread when a search step ends.
		/// </summary>
		public event EventHandler<FindActionCompletedEventArgs> FindActionCompleted;

		/// <summary>
		/// Gets or sets the match shown as the current one.
		/// </summary>
		public C1FoundPosition ActiveFoundPosition { get; set; }

		public bool IsSearching()
		{
			Task t = _task;
			return t != null && !t.IsCompleted;
		}

		public bool HasFoundPositions()
		{
			lock (_lock)
				return _found.Count > 0;
		}

		/// <summary>
		/// Finds the matches of the scope: the whole document, the start page only
		/// (<see cref="SearchScope.SinglePage"/>), or the first match only
		/// (<see cref="SearchScope.FirstOccurrence"/>); reports the first match on or after the start
		/// page, or, with wrap, the first of the document when none follows.
		/// </summary>
		public void FindStartAsync(int startPageIndex, SearchScope scope, C1FindTextParams findParams, bool wrap)
		{
			Run(token =>
			{
				var found = new List<C1FoundPosition>();
				IList<C1Page> pages = _source.Document != null ? _source.Document.Pages : new List<C1Page>();
				for (int i = 0; i < pages.Count; i++)
				{
					if (scope == SearchScope.SinglePage && i != startPageIndex)
						continue;
					token.ThrowIfCancellationRequested();
					FindInPage(pages[i], findParams, found);
					if (scope == SearchScope.FirstOccurrence && found.Count > 0)
						break;
				}
				lock (_lock)
				{
					// A search that was cancelled meanwhile leaves the newer search's matches alone.
					token.ThrowIfCancellationRequested();
					_found = found;
				}
				C1FoundPosition result = found.Find(p => p.GetPage().PageIndex >= startPageIndex);
				return result == null && wrap && found.Count > 0 ? found[0] : result;
			});
		}

		/// <summary>
		/// Reports the match after the given one (the first match when it is null).
		/// </summary>
		public void FindNextAsync(C1FoundPosition position, bool wrap)
		{
			Run(token => Step(position, 1, wrap));
		}

		/// <summary>
		/// Reports the match before the given one (the last match when it is null).
		/// </summary>
		public void FindPreviousAsync(C1FoundPosition position, bool wrap)
		{
			Run(token => Step(position, -1, wrap));
		}

		/// <summary>
		/// Cancels a running search and forgets the matches.
		/// </summary>
		public void Reset()
		{
			Cancel();
			lock (_lock)
				_found = new List<C1FoundPosition>();
			ActiveFoundPosition = null;
		}

		/// <summary>
		/// Adds the highlights of the matches in the fragment: the active match with its own
		/// attributes.
		/// </summary>
		public void GetFragmentHighligh(List<C1FragmentHighlight> result, RenderFragment fragment, C1HighlightAttrs searchHighlight, C1HighlightAttrs currentHighlight)
		{
			List<C1FoundPosition> found;
			lock (_lock)
				found = _found;
			foreach (C1FoundPosition p in found)
			{
				object range = p.GetFragmentRange(fragment);
				if (range != null)
					result.Add(new C1FragmentHighlight(range, p == ActiveFoundPosition ? currentHighlight : searchHighlight));
			}
		}

		public void Dispose()
		{
			Cancel();
		}

		C1FoundPosition Step(C1FoundPosition position, int direction, bool wrap)
		{
			List<C1FoundPosition> found;
			lock (_lock)
				found = _found;
			if (found.Count == 0)
				return null;
			int index = position == null ? (direction > 0 ? 0 : found.Count - 1) : found.IndexOf(position) + direction;
			if (index < 0 || index >= found.Count)
			{
				if (!wrap)
					return null;
				index = direction > 0 ? 0 : found.Count - 1;
			}
			return found[index];
		}

		void Cancel()
		{
			CancellationTokenSource cts = _cancel;
			if (cts != null)
				cts.Cancel();
		}

		void Run(Func<CancellationToken, C1FoundPosition> search)
		{
			Cancel();
			var cts = new CancellationTokenSource();
			_cancel = cts;
			_task = Task.Run(() =>
			{
				C1FoundPosition position = null;
				Exception error = null;
				try
				{
					position = search(cts.Token);
				}
				catch (OperationCanceledException)
				{
				}
				catch (Exception ex)
				{
					error = ex;
				}
				FindActionCompleted?.Invoke(this, new FindActionCompletedEventArgs(position, error, cts.IsCancellationRequested));
			});
		}

		/// <summary>
		/// Searches the text of the page's text fragments. The lines of one render object are joined
		/// as they stand, so a match can run on to the next line; different objects are kept apart.
		/// </summary>
		static void FindInPage(C1Page page, C1FindTextParams findParams, List<C1FoundPosition> found)
		{
			if (string.IsNullOrEmpty(findParams.Text))
				return;
			var text = new StringBuilder();
			var fragments = new List<RenderTextFragment>();
			var starts = new List<int>();
			RenderObject last = null;
			foreach (RenderFragment f in page.Fragments)
			{
				var tf = f as RenderTextFragment;
				if (tf == null || !tf.HasText())
					continue;
				if (last != null && tf.RenderObject != last)
					text.Append('\n');
				last = tf.RenderObject;
				fragments.Add(tf);
				starts.Add(text.Length);
				text.Append(tf.GetText());
			}
			string s = text.ToString();
			StringComparison cmp = findParams.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			int len = findParams.Text.Length;
			for (int pos = s.IndexOf(findParams.Text, cmp); pos >= 0; pos = s.IndexOf(findParams.Text, pos + 1, cmp))
			{
				if (findParams.MatchWholeWord && (IsWordChar(s, pos - 1) || IsWordChar(s, pos + len)))
					continue;
				var pieces = new List<KeyValuePair<RenderTextFragment, C1TextRange>>();
				for (int i = 0; i < fragments.Count; i++)
				{
					int from = Math.Max(pos, starts[i]);
					int to = Math.Min(pos + len, starts[i] + fragments[i].GetText().Length);
					if (from < to)
						pieces.Add(new KeyValuePair<RenderTextFragment, C1TextRange>(fragments[i], new C1TextRange(from - starts[i], to - from)));
				}
				found.Add(new C1FoundPosition(page, pieces));
			}
		}

		static bool IsWordChar(string s, int index)
		{
			return index >= 0 && index < s.Length && (char.IsLetterOrDigit(s[index]) || s[index] == '_');
		}
	}
}
