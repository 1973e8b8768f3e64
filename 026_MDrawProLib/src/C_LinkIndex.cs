namespace MDrawProLib
{
	using System;

	// Index for installing Link objects(GetLinkHeadParams() or LINKPARAM)
	public enum C_LinkIndex
	{
		/// <summary>
		/// LNK_BOTH applies to both heads.
		/// </summary>
		LNK_START = 0,
		LNK_END = 1,
		LNK_BOTH = 2,
	}
}
