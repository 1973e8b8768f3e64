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
		ClassType = 7
	}
}
