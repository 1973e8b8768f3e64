/*
 * Holds the saved state of one split and a typed list of such states. Each state keeps a tag,
 * visibility, pinned flag, order, an exact size, a scroll position and an index.
 * SplitStateCollection wraps CollectionBase with typed Add, Insert, IndexOf and an indexer. Its
 * copy constructor clones each entry, so the copy does not share state objects with the source.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

internal class SplitItemState 
{
	private object tag;
	private bool pinned;
	private int order;
	private bool visible = true;
	/// <summary>
	/// Width and Height read and write the two halves of this size, and both start at -1.
	/// </summary>
	private Size exactSize = new Size(-1, -1);
	/// <summary>
	/// X and Y read and write this scroll position, which starts at the origin.
	/// </summary>
	private Point scrollPos = new Point(0, 0);
	private int				index = -1;

	internal SplitItemState()
	{
	}
	/// <summary>
	/// Copies the tag, visibility, pinned flag and size only. Order, scroll position and index keep
	/// their defaults of 0, the origin and -1.
	/// </summary>
	internal SplitItemState(SplitItemState v)
	{
		this.tag = v.tag;
		this.visible = v.visible;
		this.pinned = v.pinned;
		this.exactSize= v.exactSize;
	}

	/// <summary>
	/// Virtual so a derived state type can return a copy of its own kind. SplitStateCollection's
	/// copy constructor relies on this.
	/// </summary>
	internal virtual SplitItemState Clone()
	{
		return new SplitItemState(this);
	}
#region PRIVATE MEMBERS

	internal object Tag
	{
		get
		{
			return this.tag;
		}
		set
		{
			this.tag = value;
		}
	}

	internal bool Visible
	{
		get
		{
			return this.visible;
		}
		set
		{
			this.visible = value;
		}
	}

	internal bool Pinned
	{
		get
		{
			return this.pinned;
		}
		set
		{
			this.pinned = value;
		}
	}
	internal int Height
	{
		get
		{
			return this.exactSize.Height;
		}
		set
		{
			this.exactSize.Height = value;
		}
	}
	internal int Width
	{
		get
		{
			return this.exactSize.Width;
		}
		set
		{
			this.exactSize.Width = value;
		}
	}
	internal int X
	{
		get
		{
			return this.scrollPos.X;
		}
		set
		{
			this.scrollPos.X = value;
		}
	}

	internal int Y
	{
		get
		{
			return this.scrollPos.Y;
		}
		set
		{
			this.scrollPos.Y = value;
		}
	}

	internal int Index
	{
		get
		{
			return this.index;
		}
		set
		{
			this.index = value;
		}
	}

	internal int Order
	{
		get
		{
			return this.order;
		}
		set
		{
			this.order = value;
		}
	}

#endregion
}

internal class SplitStateCollection: CollectionBase
{
	internal SplitStateCollection() 
	{
	}
	/// <summary>
	/// Clones each entry in order, so the new collection holds separate state objects at the same
	/// positions.
	/// </summary>
	internal SplitStateCollection(SplitStateCollection s)
	{
		for (int j = 0; j < s.Count; j++)
		{
			this.Add(s[j].Clone());
		}
	}
	/// <summary>
	/// CollectionBase throws ArgumentOutOfRangeException for an index outside 0..Count-1.
	/// </summary>
	internal SplitItemState this[int index] 
	{
		get 
		{  
			return (SplitItemState)List[index];
		}
		set 
		{ 
			List[index] = value;
		}
	}
	/// <summary>
	/// Returns the position of the new item, which is the old Count.
	/// </summary>
	internal int Add(SplitItemState newObject) 
	{ 
		return this.List.Add(newObject);
	}
	internal void Insert(int index, SplitItemState item)
	{
		List.Insert(index, item);
	}
	internal int IndexOf(SplitItemState ctl) 
	{
		return List.IndexOf(ctl);
	}
}
