using System;

namespace DALRINOR.Roadsoft.Shared.PCL {
	/// <summary>
	/// Like FilterFieldType, this starts at 1, so 0 is not a valid format.
	/// </summary>
	public enum FilterFieldFormat : int {
		Date = 1,
		Decimal = 2,
		Integer = 3,
		String = 4,
		/// <summary>
		/// The names the filter builder gives the same formats.
		/// </summary>
		DateTime = Date,
		Text = String,
		Int = Integer,
		Whole = Integer,
		Float = Decimal,
		Numeric = Decimal,
		VarChar = String,
		Lookup = String, // the guardrail custom fields' name for a lookup field filtered on its Description text (chosen, as 034 does)
		ffLookupList = 5, // chosen free value: a field shown as a lookup list (linear marking custom fields); no file shows its code
		String_LimitToList = 5, // chosen free value: a text field picked from its lookup table's list (the culvert custom-field filters); no file shows its code
		CheckboxList = 6 // chosen free value: a field picked from a list of check boxes (the sidewalk custom-field filters); no file shows its code
	}
}
