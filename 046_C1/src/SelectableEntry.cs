/*
 * Pairs a string key and value with a selection flag that starts true. Setting Selected calls the
 * handler given at construction, passing this entry and its group array, while SetSelectedFlag
 * changes the flag without that call. CompareTo and Equals go by Key alone, so entries with equal
 * keys but different values count as equal.
 */
using System;
using System.Collections;

/// <summary>
/// Key/value entry with a selection flag.
/// </summary>
internal class SelectableEntry : IComparable
{
	private DictionaryEntry entry;
	private ItemsChangedHandler changedHandler;
	private SelectableEntry[] group;

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	private bool selected = true;

	internal SelectableEntry(string key, string value, SelectableEntry[] group, ItemsChangedHandler handler)
	{
		entry.Key = key;
		entry.Value = value;
		this.changedHandler = handler;
		this.group = group;
	}

	/// <summary>
	/// Entries built here have no handler or group, so setting Selected only stores the flag.
	/// </summary>
	internal SelectableEntry(string key, string value)
	{
		entry.Key = key;
		entry.Value = value;
	}

	public bool Selected
	{
		get
		{
			return selected;
		}
		set
		{
			selected = value;
			if (changedHandler != null)
				changedHandler(this, group);
		}
	}

	internal void SetSelectedFlag(bool value)
	{
		selected = value;
	}

	public string Key
	{
		get
		{
			return (string)entry.Key;
		}
		set
		{
			entry.Key = value;
		}
	}

	public string Value
	{
		get
		{
			return (string)entry.Value;
		}
		set
		{
			entry.Value = value;
		}
	}

	int IComparable.CompareTo(object obj)
	{
		return Key.CompareTo(((SelectableEntry)obj).Key);
	}

	public override bool Equals(object obj)
	{
		SelectableEntry other = obj as SelectableEntry;
		if (other == null)
			return false;
		return Key.Equals(other.Key);
	}
}
