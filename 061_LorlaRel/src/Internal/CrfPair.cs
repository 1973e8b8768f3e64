using Microsoft.CSharp;
using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Holds two CrF values together as one item.
	/// </summary>
	internal class CrfPair
	{
	  internal CrF First;
	  internal CrF Second;
	public CrfPair(CrF _first, CrF _second)
	{
	  First=_first;
	  Second=_second;
	}

	}
}
