/*
 * A plain mutable list of page columns that adds nothing to the base collection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class PageColumnCollection : Collection<PageColumn>
	{
		public PageColumnCollection()
			: base()
		{
		}
	}
}
