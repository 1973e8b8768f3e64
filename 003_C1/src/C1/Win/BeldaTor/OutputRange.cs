using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace C1.Win.BeldaTor
{
    /// <summary>
    /// Represents an output range consisting of one or more pages or page ranges.
    /// </summary>
    public class OutputRange : IEnumerable<int>
    {
        /// <summary>
        /// Each entry is one inclusive span [StartPage, EndPage] with StartPage &lt;= EndPage.
        /// int.MinValue as StartPage means "from the first page", int.MaxValue as EndPage means "to
        /// the last page", so "-5" and "12-" are open at one end.
        /// </summary>
        private struct RangeInfo
        {
            public int StartPage;
            public int EndPage;
            public RangeInfo(int s, int e) { StartPage = s; EndPage = e; }
            /// <summary>
            /// Produces the token syntax DoTryParse accepts: "3-7", "3", "12-" or "-5". The ".."
            /// form for a span open at both ends cannot be parsed back, and DoTryParse never builds
            /// such a span.
            /// </summary>
            public override string ToString()
            {
                if (StartPage != int.MinValue && EndPage != int.MaxValue)
                    return (StartPage != EndPage) ? string.Format("{0}-{1}", StartPage, EndPage) : StartPage.ToString();
                else if (StartPage != int.MinValue)
                    return StartPage.ToString() + "-";
                else if (EndPage != int.MaxValue)
                    return "-" + EndPage.ToString();
                else
                    return "..";
            }
            public bool InRange(int minPageNumber, int maxPageNumber)
            {
                // An open end always passes because it is clamped to the caller's bounds later.
                // Only explicit page numbers are checked against the bounds.
                return (StartPage == int.MinValue || StartPage >= minPageNumber) && (EndPage == int.MaxValue || EndPage <= maxPageNumber);
            }
            public bool Contains(int pageNumber)
            {
                return pageNumber >= StartPage && pageNumber <= EndPage;
            }
            /// <summary>
            /// The span is clamped to the bounds, as the enumerator does. With bounds 1..10, "-4"
            /// gives 4, "8-" gives 3 and "8-15" gives 3, while "15" gives 0.
            /// </summary>
            public int GetPageCount(int minPageNumber, int maxPageNumber)
            {
                int start = GetMinPage(minPageNumber);
                int end = GetMaxPage(maxPageNumber);
                return Math.Max(0, end - start + 1);
            }
            /// <summary>
            /// These clamp the span to the caller's bounds, so with bounds 1..10 the span "8-15"
            /// walks only pages 8 to 10.
            /// </summary>
            public int GetMinPage(int minPageNumber)
            {
                return Math.Max(StartPage, minPageNumber);
            }
            public int GetMaxPage(int maxPageNumber)
            {
                return Math.Min(EndPage, maxPageNumber);
            }
        }
		
		/// <summary>
        /// Enumerator class for the <see cref="OutputRange"/> class.
		/// </summary>
		public class Enumerator : IEnumerator, IEnumerator<int>
		{
			private OutputRange _range;
			private int _minPageNumber;
			private int _maxPageNumber;
			/// <summary>
			/// This is +1 for forward order and -1 for an inverted range. It is used both to step
			/// pages and to step spans.
			/// </summary>
			private int _direction;
			/// <summary>
			/// Here -1 means before the first page, -2 means finished, and a value of 0 or more is
			/// the index of the current span.
			/// </summary>
			private int _rangeIndex;
			private int _startPage;
			private int _endPage;
			private int _pageNumber;

			/// <summary>
			/// Initializes a new instance of the <see cref="Enumerator"/> class.
			/// </summary>
			/// <param name="range">Output range to enumerate.</param>
			/// <param name="minPageNumber">Minimum page number.</param>
			/// <param name="maxPageNumber">Maximum page number.</param>
			public Enumerator(OutputRange range, int minPageNumber, int maxPageNumber)
			{
				_range = range;
				_minPageNumber = minPageNumber;
				_maxPageNumber = maxPageNumber;
				// The direction is taken once, at construction, from the range's Inverted flag.
				_direction = (range.Inverted ? -1 : 1);
				_rangeIndex = -1;
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			public int Current
			{
				get
				{
					if (_rangeIndex < 0)
						throw new InvalidOperationException();
					return _pageNumber;
				}
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				_rangeIndex = -1;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
			/// </returns>
			public bool MoveNext()
			{
				// Pages are walked within the current span first. Only when the step leaves it
				// does the enumerator move to the next span in the same direction.
				if (_rangeIndex >= 0)
				{
					_pageNumber += _direction;
					if (_pageNumber >= _startPage && _pageNumber <= _endPage)
						return true;

					do
					{
						_rangeIndex += _direction;
						// An empty or null span list takes this branch at the first overflow, because
						// the whole min..max interval was its only span. Index 0 then counts as that
						// virtual span.
						if (_range._ranges == null || _range._ranges.Length == 0 || _rangeIndex < 0 || _rangeIndex >= _range._ranges.Length)
						{
							_rangeIndex = -2;
							return false;
						}
						_startPage = _range._ranges[_rangeIndex].GetMinPage(_minPageNumber);
						_endPage = _range._ranges[_rangeIndex].GetMaxPage(_maxPageNumber);
					} while (_startPage > _endPage);
					// A span clamped to empty, such as "15" with a maximum of 10, is skipped.
					_pageNumber = (_direction < 0 ? _endPage : _startPage);
					return true;
				}
				if (_rangeIndex == -1)
				{
					// With no spans, "all pages" is the caller's whole min..max interval.
					if (_range._ranges == null || _range._ranges.Length == 0)
					{
						_rangeIndex = 0;
						_startPage = _minPageNumber;
						_endPage = _maxPageNumber;
					}
					else
					{
						_rangeIndex = (_direction < 0 ? _range._ranges.Length - 1 : 0);
						_startPage = _range._ranges[_rangeIndex].GetMinPage(_minPageNumber);
						_endPage = _range._ranges[_rangeIndex].GetMaxPage(_maxPageNumber);
						// A first span clamped to empty is skipped too, as in the walk above.
						while (_startPage > _endPage && _rangeIndex + _direction >= 0 && _rangeIndex + _direction < _range._ranges.Length)
						{
							_rangeIndex += _direction;
							_startPage = _range._ranges[_rangeIndex].GetMinPage(_minPageNumber);
							_endPage = _range._ranges[_rangeIndex].GetMaxPage(_maxPageNumber);
						}
					}
					// An inverted walk starts at the top of the span and counts down. The check
					// that follows ends the walk at once when the bounds are empty, for example
					// when min > max.
					_pageNumber = (_direction < 0 ? _endPage : _startPage);
					if (_pageNumber >= _startPage && _pageNumber <= _endPage)
						return true;
					_rangeIndex = -2;
					return false;
				}
				// A finished enumerator (-2) stays finished until Reset is called.
				return false;
			}

			int IEnumerator<int>.Current { get { return Current; } }
			void IDisposable.Dispose() { }
			object IEnumerator.Current { get { return Current; } }
			bool IEnumerator.MoveNext() { return MoveNext(); }
			void IEnumerator.Reset() { Reset(); }
		}

		/// <summary>
		/// Represents an output range including all pages.
		/// </summary>
		public static readonly OutputRange All = new OutputRange();

		/// <summary>
		/// Represents an output range including all pages, enumerated in reverse order.
		/// </summary>
		public static readonly OutputRange AllInverted = new OutputRange() { _inverted = true };

		private RangeInfo[] _ranges;
		private bool _inverted;

		private OutputRange() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="fromPage">Starting page.</param>
		/// <param name="toPage">Ending page.</param>
		/// <param name="inverted">Value indicating whether the output range is inverted.</param>
		public OutputRange(int fromPage, int toPage, bool inverted)
		{
			_inverted = inverted;
			// The bounds are swapped so that the stored span keeps StartPage <= EndPage. The
			// inverted flag alone carries the reversed order.
			if (toPage < fromPage)
			{
				_ranges = new RangeInfo[] { new RangeInfo(toPage, fromPage) };
			}
			else
			{
				_ranges = new RangeInfo[] { new RangeInfo(fromPage, toPage) };
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="fromPage">Starting page.</param>
		/// <param name="toPage">Ending page.</param>
		public OutputRange(int fromPage, int toPage) : this(fromPage, toPage, (fromPage > toPage)) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="pageNumbers">Array of page numbers.</param>
		public OutputRange(int[] pageNumbers) : this(pageNumbers, false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="pages">String in the form of "1,3-7,10" representing list of pages and page ranges</param>
		public OutputRange(string pages) : this(pages, false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="pageNumbers">Array of page numbers.</param>
		/// <param name="inverted">Value indicating whether the output range is inverted.</param>
		public OutputRange(int[] pageNumbers, bool inverted)
		{
			// Each number becomes its own single-page span. Their order and any duplicates are
			// kept as given, so the enumerator can return a page more than once.
			if (pageNumbers == null || pageNumbers.Length == 0)
				throw new ArgumentNullException();
			_inverted = inverted;
			_ranges = new RangeInfo[pageNumbers.Length];
			for (int i = 0; i < pageNumbers.Length; i++)
				_ranges[i] = new RangeInfo(pageNumbers[i], pageNumbers[i]);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputRange"/> class.
		/// </summary>
		/// <param name="pages">String in the form of "1,3-7,10" representing list of pages and page ranges</param>
		/// <param name="inverted">Value indicating whether the output range is inverted.</param>
		public OutputRange(string pages, bool inverted)
		{
			RangeInfo[] ranges;
			if (!DoTryParse(pages, out ranges))
				throw new Exception(string.Format(Strings.InvalidString, pages, typeof(OutputRange).Name));
			_inverted = inverted;
			_ranges = ranges;
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 0;
			if (_ranges != null)
				foreach (RangeInfo info in _ranges)
					hash ^= info.GetHashCode();
			// XOR of the spans ignores their order, while Equals does compare them in order. Equal
			// ranges therefore still hash alike.
			return hash ^ (_inverted ? 1 : 0);
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="OutputRange"/>.
		/// </summary>
		public override bool Equals(object obj)
		{
			OutputRange range = obj as OutputRange;
			if (range == null || _inverted != range._inverted)
				return false;
			if (_ranges == null && range._ranges != null)
				return false;
			if (_ranges != null && range._ranges == null)
				return false;
			if (_ranges == null && range._ranges == null)
				return true;
			if (_ranges.Length != range._ranges.Length)
				return false;
			// Spans are compared in order, so "1,3" and "3,1" are not equal even though they hold
			// the same pages.
			for (int i = 0; i < _ranges.Length; i++)
				if (!_ranges[i].Equals(range._ranges[i]))
					return false;
			return true;
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		public override string ToString()
		{
            if (_ranges == null || _ranges.Length == 0)
                return Strings.PageRangeAllPages;

			if (_ranges.Length == 1)
				return _ranges[0].ToString();

			StringBuilder result = new StringBuilder(_ranges[0].ToString());
			for (int i = 1; i < _ranges.Length; i++)
			{
				result.Append(",");
				result.Append(_ranges[i].ToString());
			}
			return result.ToString();
		}

		/// <summary>
		/// Determines wether the specified page is included in this output range.
		/// </summary>
		/// <param name="pageNumber">Page number to check.</param>
		/// <returns>
		///   <b>true</b> if the output range contains the specified page; otherwise <b>false</b>.
		/// </returns>
		public bool Contains(int pageNumber)
		{
			if (_ranges == null || _ranges.Length == 0)
				return true;

			foreach (RangeInfo info in _ranges)
				if (info.Contains(pageNumber))
					return true;

			return false;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the pages of the output range limited by the specified minimum and maximum page number.
		/// </summary>
		/// <param name="minPageNumber">The minimum page number.</param>
		/// <param name="maxPageNumber">The maximum page number.</param>
		public IEnumerator<int> GetEnumerator(int minPageNumber, int maxPageNumber)
		{
			return new Enumerator(this, minPageNumber, maxPageNumber);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the pages of the output range limited by the specified maximum page number.
		/// </summary>
		/// <param name="maxPageNumber">The maximum page number.</param>
		public IEnumerator<int> GetEnumerator(int maxPageNumber)
		{
			return GetEnumerator(1, maxPageNumber);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the pages of the output range.
		/// </summary>
		public IEnumerator<int> GetEnumerator()
		{
			return GetEnumerator(1, int.MaxValue);
		}

		/// <summary>
		/// Determines whether the output range is included completely within a specific range of pages.
		/// </summary>
		/// <param name="minPageNumber">The minimum page number.</param>
		/// <param name="maxPageNumber">The maximum page number.</param>
		/// <returns>
		///   <b>true</b> if the output range is completely within the range of pages; otherwise <b>false</b>.
		/// </returns>
		public bool InRange(int minPageNumber, int maxPageNumber)
		{
			if (_ranges == null || _ranges.Length == 0)
				return true;

			foreach (RangeInfo info in _ranges)
				if (!info.InRange(minPageNumber, maxPageNumber))
					return false;

			return true;
		}

		/// <summary>
		/// Returns the number of the page with the specified 0-based index.
		/// </summary>
		/// <param name="pageIndex">The zero-based index of the page to return.</param>
		/// <param name="minPageNumber">The minimum page number.</param>
		/// <param name="maxPageNumber">The maximum page number.</param>
		/// <returns>
		/// The page number of the page at the specified index in the output range or -1 if the output range does not contain enough pages.
		/// </returns>
		public int GetPage(int pageIndex, int minPageNumber, int maxPageNumber)
		{
			IEnumerator<int> e = GetEnumerator(minPageNumber, maxPageNumber);
			while (e.MoveNext())
			{
				if (pageIndex == 0)
					return e.Current;
				pageIndex--;
			}

			return -1;
		}

		/// <summary>
		/// Gets the number of the pages in the output range limited by the specified minimum and maximum page number.
		/// </summary>
		/// <param name="minPageNumber">The minimum page number.</param>
		/// <param name="maxPageNumber">The maximum page number.</param>
		/// <returns>
		/// The number of the pages in the output range limited by the specified minimum and maximum page number.
		/// </returns>
		public int GetPageCount(int minPageNumber, int maxPageNumber)
		{
			// With no spans, the count is the width of the bounds: 1..10 gives 10.
			if (_ranges == null || _ranges.Length == 0)
				return maxPageNumber - minPageNumber + 1;

			int result = 0;
			// Overlapping or repeated spans are counted each time. "1-5,3-7" counts 10, which
			// matches what the enumerator returns.
			foreach (RangeInfo info in _ranges)
				result += info.GetPageCount(minPageNumber, maxPageNumber);
			return result;
		}

		/// <summary>
		/// Gets the minimum page number.
		/// </summary>
		/// <param name="minPageNumber">The minimum page number.</param>
		public int GetMinPage(int minPageNumber)
		{
			if (_ranges == null || _ranges.Length == 0)
				return minPageNumber;

			int result = _ranges[0].GetMinPage(minPageNumber);
			for (int i = 1; i < _ranges.Length; i++)
				result = Math.Min(result, _ranges[i].GetMinPage(minPageNumber));
			return result;
		}

		/// <summary>
		/// Gets the maximum page number.
		/// </summary>
		/// <param name="maxPageNumber">The maximum page number.</param>
		public int GetMaxPage(int maxPageNumber)
		{
			if (_ranges == null || _ranges.Length == 0)
				return maxPageNumber;

			int result = _ranges[0].GetMaxPage(maxPageNumber);
			for (int i = 1; i < _ranges.Length; i++)
				result = Math.Max(result, _ranges[i].GetMaxPage(maxPageNumber));
			return result;
		}

		/// <summary>
		/// Gets the type of the current output range.
		/// </summary>
		public OutputRangeType Type
		{
			get
			{
				if (_ranges == null || _ranges.Length == 0)
					return OutputRangeType.All;
				// A single span with an open end counts as PageList, not PageRange, so FromPage
				// and ToPage never return int.MinValue or int.MaxValue.
				if (_ranges.Length == 1 && _ranges[0].StartPage != int.MinValue && _ranges[0].EndPage != int.MaxValue)
					return OutputRangeType.PageRange;
				return OutputRangeType.PageList;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the the current OutputRange is inverted.
		/// </summary>
		public bool Inverted { get { return _inverted; } }

		/// <summary>
		/// Gets the starting page from the range.
		/// This property can be used only for page range (<see cref="OutputRangeType.PageRange"/>).
		/// </summary>
		public int FromPage
		{
			get
			{
				if (Type != OutputRangeType.PageRange)
					throw new ArgumentException();
				return _ranges[0].StartPage;
			}
		}

		/// <summary>
		/// Gets the ending page from the range.
		/// This property can be used only for page range (<see cref="OutputRangeType.PageRange"/>).
		/// </summary>
		public int ToPage
		{
			get
			{
				if (Type != OutputRangeType.PageRange)
					throw new ArgumentException();
				return _ranges[0].EndPage;
			}
		}

		private static bool DoTryParse(string s, out RangeInfo[] ranges)
		{
			ranges = null;
			if (s == null)
				return false;
			s = s.Trim();
			if (s.Length == 0)
				return false;

			List<RangeInfo> list = new List<RangeInfo>();
			// An empty token, as in "1,,3" or a trailing comma, makes the whole parse fail.
			foreach (string token in s.Split(','))
			{
				string tkn = token.Trim();
				if (string.IsNullOrEmpty(tkn))
					return false;
				// Only the first '-' separates the bounds. "-3-5" splits into "" and "3-5", and
				// the second part then fails int.TryParse.
				int idx = tkn.IndexOf('-');
				if (idx < 0)
				{
					int number;
					if (!int.TryParse(tkn, out number))
						return false;
					list.Add(new RangeInfo(number, number));
				}
				else
				{
					int start = int.MinValue;
					int end = int.MaxValue;
					string ns = tkn.Substring(0, idx).Trim();
					if (!string.IsNullOrEmpty(ns) && !int.TryParse(ns, out start))
						return false;
					ns = tkn.Substring(idx + 1).Trim();
					if (!string.IsNullOrEmpty(ns) && !int.TryParse(ns, out end))
						return false;
					// A bare "-" has no bound on either side and is rejected.
					if (start == int.MinValue && end == int.MaxValue)
						return false;
					// A reversed span such as "7-3" is stored as 3-7. Unlike the (from, to)
					// constructor, this does not set the inverted flag.
					if (start > end)
						list.Add(new RangeInfo(end, start));
					else
						list.Add(new RangeInfo(start, end));
				}
			}

			ranges = list.ToArray();
			return true;
		}

		/// <summary>
		/// Converts the string representation of an output range to its equivalent.
		/// A return value indicates whether the conversion succeeded or failed.
		/// </summary>
		/// <param name="s">
		/// A string containing output range to convert.
		/// </param>
		/// <param name="range">
		/// When this method returns, contains the output range equivalent to the value contained in s,
		/// if the conversion succeeded, or null if the conversion failed. The
		/// conversion fails if the s parameter is null or is not of the correct
		/// format.This parameter is passed uninitialized.
		/// </param>
		/// <returns>
		/// <b>true</b> if s was converted successfully; otherwise, <b>false</b>.
		/// </returns>
		/// <remarks>
		/// This method parses the string s of syntax pageRange(","pageRange)* where pageRange is defined as
		/// (INT | (INT? "-" INT?)), e.g. "1-3,5,10-12,14-". If s string has incorrect format or is null, the method
		/// returns false.
		/// </remarks>
		public static bool TryParse(string s, out OutputRange range)
		{
			range = null;
			RangeInfo[] ranges;
			if (!DoTryParse(s, out ranges))
				return false;
			// A parsed range is never inverted. The string constructor lets the caller set that
			// flag.
			range = new OutputRange() {_ranges = ranges};
			return true;
		}

        #region IEnumerable<int> Members

        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
