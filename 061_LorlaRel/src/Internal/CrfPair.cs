using Microsoft.CSharp;
using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Holds two VpfColumnDefinition values together as one item.
	/// </summary>
	internal class CrfPair
	{
	  internal VpfColumnDefinition First;
	  internal VpfColumnDefinition Second;
	public CrfPair(VpfColumnDefinition _first, VpfColumnDefinition _second)
	{
	  First=_first;
	  Second=_second;
	}

	}
}
