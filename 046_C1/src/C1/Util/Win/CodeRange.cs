namespace C1.Win.Util
{
	/// <summary>
	/// A range of character codes, first to last inclusive.
	/// </summary>
	internal struct CodeRange
	{
		private readonly char _first;
		private readonly char _last;

		public CodeRange(int first, int last)
		{
			_first = (char)first;
			_last = (char)last;
		}

		public char First
		{
			get { return _first; }
		}

		public char Last
		{
			get { return _last; }
		}

	}

	/// <summary>
	/// A list of character code ranges.
	/// </summary>
	internal class CodeRanges : System.Collections.Generic.List<CodeRange>
	{
	}
}
