namespace DALRINOR.MapComponent
{
	/// <summary>
	/// How a legend field's values are found: taken as they stand in the layer's rows (Normal), or
	/// read through a query that turns them into their display text (Query). Stored as a SmallInt
	/// in zlkLegendFields.
	/// </summary>
	public enum LegendFieldType : short
	{
		Normal = 0,
		Query = 1,
		/// <summary>The name the entity-mirroring layers give Normal: the values as the layer's data holds them.</summary>
		Data = Normal,
		/// <summary>The culvert custom fields' name for legend values read through a query (YEAR() of a date, a number): chosen to be Query; the sidewalk's name for values as they stand: chosen to be Normal.</summary>
		Calculated = Query, NumeralOrString = Normal,
		/// <summary>The name 015's custom fields give it for date and number fields; chosen to be Normal.</summary>
		Value = Normal,
		/// <summary>The name the modules' custom field legends give the query legend (dates, numbers, lookups by a legend query).</summary>
		Discrete = Query,
		/// <summary>The name the Sign module's custom field legends give the same query legend.</summary>
		Gradient = Query,
		Register = Normal, Exact = Normal, // the names 034's and 036's custom fields give it for their legend fields (chosen aliases)
		Unique = Normal, // chosen alias: the unique-value legend the linear marking custom fields name
		VALUE_LIST = Query // chosen alias: the road custom fields' legend of the values a query lists
	}
}
