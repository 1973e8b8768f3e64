namespace C1.Win.GaldaTia.BaseGrid
{
	/// <summary>
	/// Holds the split, row and column the grid is about to move to, so that the BeforeRowColChange
	/// handlers can read the destination (DestinationSplit, DestinationRow, DestinationCol of the grid).
	/// </summary>
	internal class PositionRecorder
	{
		public int DestinationSplit = -1;
		public int DestinationRow = -1;
		public int DestinationCol = -1;

		/// <summary>Records the destination of a move.</summary>
		public void Record(int split, int row, int col)
		{
			DestinationSplit = split;
			DestinationRow = row;
			DestinationCol = col;
		}

		/// <summary>Forgets the recorded destination.</summary>
		public void Reset()
		{
			Record(-1, -1, -1);
		}
	}
}
