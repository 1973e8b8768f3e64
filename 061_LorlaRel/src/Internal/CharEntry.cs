/*
 * Plain data holder that pairs an integer code with a string and a single character.
 */
namespace Internal
{
	internal class CharEntry
	{
		public CharEntry()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
		}

		internal int Code;

		internal string Text;

		internal char Symbol;
	}
}
