/// <summary>
/// data container, row to key into the collection then column to key into the resulting
/// ArrayList collection
/// </summary>
internal class GridCellMatrix : System.Collections.ArrayList, System.Collections.IDictionary
{

	/// <summary>
	/// The key must be a Point, with X as the column and Y as the row; any other key type fails at
	/// the unboxing cast.
	/// </summary>
	object System.Collections.IDictionary.this[object key]
	{
		get 
		{
			System.Drawing.Point pt = (System.Drawing.Point)key;

			// Reads outside the stored range return null, so a cell that was never set and a cell
			// set to null look the same.
			if (pt.Y >= Count || pt.Y < 0)
				return null;

			// The "as" cast returns null for a row slot that holds anything other than an
			// ArrayList.
			System.Collections.ArrayList tmp = this[pt.Y] as System.Collections.ArrayList;
			if (tmp == null || pt.X >= tmp.Count || pt.X < 0)
				return null;

			return tmp[pt.X];
		}
		
		set 
		{
			// Writes grow the ragged storage, e.g. setting (3,2) on an empty matrix adds rows 0 to
			// 2 and pads row 2 with nulls up to index 3.
			System.Drawing.Point pt = (System.Drawing.Point)key;
			
			// ignore negative points
			if (pt.X < 0 || pt.Y < 0)
				return;

			// exapnd rows if necessary
			while (pt.Y >= Count)
				Add(new System.Collections.ArrayList());

			// expand columns if necessary
			System.Collections.ArrayList tmp = (System.Collections.ArrayList)this[pt.Y];
			while (pt.X >= tmp.Count)
				tmp.Add(null);

			// set new value
			tmp[pt.X] = value;
		}
	}

	/// <summary>
	/// An existing key is overwritten rather than rejected.
	/// </summary>
	void System.Collections.IDictionary.Add(object key, object value)
	{
		((System.Collections.IDictionary)this)[key] = value;
	}

	bool System.Collections.IDictionary.Contains(object key)
	{
		// A cell explicitly set to null reports as absent.
		return ((System.Collections.IDictionary)this)[key] != null;
	}

	void System.Collections.IDictionary.Clear()
	{
		Clear();
	}

	void System.Collections.IDictionary.Remove(object key)
	{
		throw new System.NotSupportedException();
	}

	bool System.Collections.IDictionary.IsFixedSize
	{
		get {return false;}
	}

	bool System.Collections.IDictionary.IsReadOnly
	{
		get { return false;}
	}

	System.Collections.ICollection System.Collections.IDictionary.Keys
	{
		get 
		{
			throw new System.NotSupportedException();
		}
	}

	System.Collections.ICollection System.Collections.IDictionary.Values
	{
		get 
		{
			throw new System.NotSupportedException();
		}
	}

	System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator()
	{
		throw new System.NotSupportedException();
	}
}
