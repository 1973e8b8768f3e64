/*
 * Keeps StringItem objects in order; IndexOfItem matches through StringItem.Equals, so any item
 * holding the same Value string is found, not only the same instance.
 */
using System;
using System.Collections;

/// <summary>
/// Collection of string items.
/// </summary>
internal class StringItemCollection : CollectionBase
{
	internal StringItemCollection()
	{
	}

	internal StringItem this[int index]
	{
		get
		{
			return (StringItem)InnerList[index];
		}
		set
		{
			InnerList[index] = value;
		}
	}

	internal int AddItem(StringItem item)
	{
		return InnerList.Add(item);
	}

	internal int IndexOfItem(StringItem item)
	{
		return InnerList.IndexOf(item);
	}
}
