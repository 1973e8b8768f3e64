/*
 * TextItem holds one editable string, and TextItemCollection keeps them in order in the inner
 * ArrayList, adding and searching by reference; its indexer throws for positions out of range.
 */
using System;
using System.Collections;

internal class TextItem
{
	private string text = string.Empty;

	internal TextItem(string text)
	{
		this.text = text;
	}

	public string Text
	{
		get { return this.text; }
		set { this.text = value; }
	}
}

internal class TextItemCollection : CollectionBase
{
	internal TextItemCollection() { }

	internal TextItem this[int index]
	{
		get { return (TextItem)InnerList[index]; }
		set { InnerList[index] = value; }
	}

	internal int AddItem(TextItem item)
	{
		return InnerList.Add(item);
	}

	internal int IndexOfItem(TextItem item)
	{
		return InnerList.IndexOf(item);
	}
}
