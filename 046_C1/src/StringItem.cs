using System;

/// <summary>
/// Comparable string value.
/// </summary>
internal class StringItem : IComparable
{
	/// <summary>
	/// Hash code is value-based, consistent with Equals.
	/// </summary>
	public override int GetHashCode()
	{
		return value == null ? 0 : value.GetHashCode();
	}

	private string value = string.Empty;

	internal StringItem(string value)
	{
		this.value = value;
	}

	public string Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	int IComparable.CompareTo(object obj)
	{
		// Culture-sensitive comparison; throws if obj is not a StringItem.
		return Value.CompareTo(((StringItem)obj).Value);
	}

	public override bool Equals(object obj)
	{
		StringItem other = obj as StringItem;
		if (other == null)
			return false;
		return Value == other.Value;
	}
}
