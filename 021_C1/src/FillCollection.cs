/*
 * Typed list of fills. Dispose releases only PathFill entries, outline paths included, and leaves
 * every entry in the list.
 */
using System;
using System.Collections;
internal class FillCollection : CollectionBase, System.IDisposable
{
	public FillBase this[int index]
	{
		get
		{
			return (FillBase)base.List[index];
		}
		set
		{
			base.List[index] = value;
		}
	}
	public int Add(FillBase fill)
	{
		return base.List.Add(fill);
	}
	public void Dispose()
	{
		for (int index = 0; index < base.Count; index++)
		{
			// The cast matters: PathFill.ReleaseClip hides the base method instead of overriding
			// it, and it disposes the path as well as the clip.
			PathFill pathFill = this[index] as PathFill;
			if (pathFill != null)
			{
				pathFill.ReleaseClip();
			}
		}
	}
}
