/*
 * Plain data holder for an integer code, a name, text, and start and length integers.
 */
namespace Internal
{
	internal class NamedRecord
	{
		public NamedRecord()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			cc6.VTki();
		}

		internal int Code;

		internal string Name;

		internal string Text;

		internal int Start;

		internal int Length;
	}
}
