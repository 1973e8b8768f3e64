/*
 * Constructing an instance replaces the shared RENNORIX FontHelper with a new
 * DRAROVEL_FontFactoryCLR.
 */
using LorlaRel.RTL;

namespace Internal
{
	#region mPQ (class)

	internal class mPQ
	{
		public mPQ() : base ()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
			LorlaRel.RENNORIX.__Global.FontHelper = new LorlaRel.RTL.DRAROVEL_FontFactoryCLR();
		}

	}
	#endregion mPQ (class)
}
