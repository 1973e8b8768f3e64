/*
 * Holds one grid column for the data editor: a display name, the element type, the data array and
 * the hole value, plus a predicate from the chart data that recognizes holes. The dialog reads
 * Data and IsHole to fill its rows and replaces Data on OK.
 */
using System;

internal class EditorColumn
{
	private object dataREADWRITE;
	private object hole;

	private System.Type dataType;
	private HolePredicate IsHoleDel;
	private string _name = "";

	/// <summary>
	/// Derives the element type from the given array; a value that is not an array throws.
	/// </summary>
	internal EditorColumn(string name, object data, object hole, HolePredicate IsHoleDel)
	{
		_name = name;
		this.dataREADWRITE = data;
		this.dataType = this.dataREADWRITE.GetType();
		if (this.dataType.IsArray)
		{
			this.dataType = this.dataType.GetElementType();
		}
		else
		{
			throw new Exception(Localizer.GetString("DataEditor:  dataArray is not an array"));
		}

		this.IsHoleDel = IsHoleDel;
		this.hole = hole;
	}

	internal EditorColumn(string name, Type dataType, object hole, HolePredicate IsHoleDel)
	{
		_name = name;
		this.dataType = dataType;
		if(this.dataType.IsArray)
		{
			this.dataType = this.dataType.GetElementType();
		}
		// Starts with an empty array of the element type; if an array type is passed, its element
		// type is used.
		this.dataREADWRITE = Array.CreateInstance(this.dataType, 0);
		this.IsHoleDel = IsHoleDel;
		this.hole = hole;
	}

	internal string Name
	{
		get
		{
			return _name;
		}
	}

	internal Type DataType
	{
		get
		{
			return this.dataType;
		}
	}
	internal object Hole
	{
		get
		{
			return this.hole;
		}
		set
		{
			this.hole = value;
		}
	}

	internal bool IsHole(object val)
	{
		return IsHoleDel(val);

	}
	internal Array Data
	{
		get
		{
			return (Array)dataREADWRITE;
		}
		set
		{
			this.dataREADWRITE = value;
		}
	}

	internal delegate bool HolePredicate(object val);

}
