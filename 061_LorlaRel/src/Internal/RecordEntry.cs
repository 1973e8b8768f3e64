/*
 * Plain data holder for one record: an index, a name and a value string, plus an integer offset
 * and length.
 */
using System;

namespace Internal
{
	internal class RecordEntry
	{
		public RecordEntry()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}

		internal int Index;

		internal string Name;

		internal string Value;

		internal int Offset;

		internal int Length;
	}
}
