/*
 * Event data naming an item kind and an index, both fixed at construction, plus a RedrawKind State
 * that starts at its default value and that handlers may set.
 */
using System;

internal class ItemStateEventArgs : EventArgs
{
	internal ItemStateEventArgs(ItemKind item, int index)
	{
		this.item = item;
		this.index = index;
	}

	public ItemKind Item
	{
		get
		{
			return this.item;
		}
	}

	public int Index
	{
		get
		{
			return this.index;
		}
	}

	public RedrawKind State
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
		}
	}

	private ItemKind item;
	private RedrawKind state;
	private int index;
}
