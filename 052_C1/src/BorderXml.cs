using System;
using System.Collections;

#region BorderStyles class
/// <summary>
/// Holds the border style tables.
/// </summary>
internal class BorderStyles
{
	private BorderEntry[] primary;
	private BorderEntry[] secondary;
	private BorderEntry[] tertiary;
	private BorderGroup[] groups;

	public BorderStyles()
	{
	}

	public BorderEntry[] Primary
	{
		get	{return primary;}
		set	{primary = value;}
	}

	public BorderEntry[] Secondary
	{
		get	{return secondary;}
		set	{secondary = value;}
	}

	public BorderEntry[] Tertiary
	{
		get	{return tertiary;}
		set	{tertiary = value;}
	}

	public BorderGroup[] Groups
	{
		get	{return groups;}
		set	{groups = value;}
	}
}
#endregion

#region BorderGroup class
/// <summary>
/// A named list of border entries.
/// </summary>
internal class BorderGroup
{
	string name;
	BorderEntry[] entries;
        
	public BorderGroup()
	{}

	public BorderGroup(string name, BorderEntry[] items)
	{
		this.Name = name;
		this.Entries = items;
	}
                
	public string Name
	{
		get	{ return name; }
		set	{ name = value; }
	}

	public BorderEntry[] Entries
	{
		get	{ return entries; }
		set	{ entries = value; }
	}

	/// <summary>
	/// Each key becomes a group. The values must be Hashtables, and the group order follows the
	/// hashtable's enumeration order, which is not guaranteed.
	/// </summary>
	public static BorderGroup[] FromHashtable(Hashtable hashtable)
	{
		BorderGroup[] listPatterns = new	BorderGroup[hashtable.Count];
		int count = 0;
		foreach (string key in hashtable.Keys)
		{
			// get the items[]
			BorderEntry[] items = BorderEntry.FromHashtable(hashtable[key] as Hashtable);
			// create the new group
			BorderGroup	pattern = new BorderGroup(
				key,	// the group name
				items);	// and its entries
			listPatterns[count++] = pattern;
		}
		return	listPatterns;
	}
	/// <summary>
	/// A duplicate group name throws, because Hashtable.Add rejects repeated keys.
	/// </summary>
	public static Hashtable	ToHashtable(BorderGroup[]	patterns)
	{
		Hashtable hash = new Hashtable();
		foreach (BorderGroup patItem	in	patterns)
		{
			hash.Add(patItem.Name, BorderEntry.ToHashtable(patItem.Entries));
		}
		return hash;
	}
}
#endregion

#region BorderEntry class
/// <summary>
/// A key and value pair of a border table.
/// </summary>
internal class BorderEntry : IComparable
{
	private string key;
	private string classname;
        
	public BorderEntry()
	{}
	public BorderEntry(string key, string classname)
	{
		Key = key;
		Value = classname;
	}

	public string Key
	{
		get { return key; }
		set { key	= value; }
	}
        
	public string Value
	{
		get { return	classname; }
		set { classname =	value; }
	}
        
	public static BorderEntry[]	FromHashtable(Hashtable hashtable)
	{
		if (hashtable == null)
			return new BorderEntry[0];
		BorderEntry[]	xmlListItem = new BorderEntry[hashtable.Count];
		int count =	0;
		// For each key create a BorderEntry object.
		foreach	(string key	in hashtable.Keys)
		{
			// if any value is null, replace it with 'empty'
			string	value =	hashtable[key] as string;
			// A null or non-string value is stored as an empty string.
			if (value == null) value = "";

			// Create the object and put it in the list
			BorderEntry pattern = new	BorderEntry(key, value);
			xmlListItem[count++] = pattern;
		}
		// sort on the keys
		System.Array.Sort(xmlListItem);

		return	xmlListItem;
	}

	/// <summary>
	/// Given an array returns the values as a hashtable keyed
	/// by the 'key'
	/// </summary>
	public static Hashtable	ToHashtable(BorderEntry[] items)
	{
		// An empty or null array gives null, not an empty table.
		Hashtable hash = null;
		if (items != null && items.Length != 0)
		{
			hash = new Hashtable();
			foreach (BorderEntry item in items)
			{
				// key should not already exists
				if (!hash.ContainsKey(item.Key))
				{
					hash.Add(item.Key, item.Value);
				}
			}
		}
		return hash;
	}
	#region IComparable Members

	/// <summary>
	/// Compares key with key.
	/// </summary>
	/// <param name="obj">Argument to compare</param>
	/// <returns>comparison results</returns>
	public int CompareTo(object obj)
	{
		// This casts without checking, so comparing with anything that is not a BorderEntry
		// throws.
		return string.Compare(this.key, ((BorderEntry)obj).key);
	}

	#endregion
}
#endregion
