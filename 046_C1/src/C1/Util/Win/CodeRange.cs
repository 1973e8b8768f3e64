namespace C1.Win.Util
{
	/// <summary>
	/// A range of character codes, first to last inclusive.
	/// </summary>
	internal struct CodeRange
	{
		private readonly char _first;
		private readonly char _last;

		public CodeRange(char first, char last)
		{
			_first = first;
			_last = last;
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
}
