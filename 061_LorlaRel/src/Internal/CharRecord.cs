/*
 * Plain data holder pairing an integer position, a string and one character.
 */
namespace Internal
{
	internal class CharRecord
	{
		public CharRecord()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			cc6.VTki();
		}

		internal int Position;

		internal string Text;

		internal char Symbol;
	}
}
