using System;

namespace DALRINOR.Roadsoft.Shared.PCL {
	/// <summary>
	/// Uses explicit values starting at 1, so default(FilterFieldType), which is 0, matches no
	/// member.
	/// </summary>
	public enum FilterFieldType : int {
		EnteredVal = 1,
		Hidden = 2,
		Range = 3,
		ValRange = 4,
		Value = 5,
		/// <summary>
		/// Set on a property's FilterField attribute: a decimal measure, and a value of a class
		/// (a name the list offers).
		/// </summary>
		Decimal = 6,
		ClassType = 7,
		/// <summary>
		/// The kinds the filter builder's editors tell apart (logical, single, no-data, parent,
		/// alias, integer and the lookup dialogs).
		/// </summary>
		Lgl = 8,
		Single = 9,
		NdNd = 10,
		Parent = 11,
		Alias = 12,
		Integer = 13,
		FilterLookupWithDialog = 14,
		FilterPopupEditWithMultiSelectDialog = 15,
		Property = 16 // named by 032's crash filter builder (a field for a property, such as ud10); no file shows the value: chosen (free)
	}
}
