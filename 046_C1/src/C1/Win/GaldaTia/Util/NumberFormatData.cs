namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// The display names of the grid's named number formats and an enum of the same formats; a
	/// name's position in FormatNames is its NumberFormatKind.
	/// </summary>
	internal class NumberFormatData
	{
		internal static string[] FormatNames = {
			"Standard",
			"General Number",
			"Currency",
			"Fixed",
			"Percent",
			"Scientific",
			"Yes/No",
			"True/False",
			"On/Off",
			"General Date",
			"Long Date",
			"Medium Date",
			"Short Date",
			"Long Time",
			"Medium Time",
			"Short Time",
			"0%",
			"0.00%",
			"FormatText Event"
		};

		internal enum NumberFormatKind
		{
			Standard,
			GeneralNumber,
			Currency,
			Fixed,
			Percent,
			Scientific,
			YesNo,
			TrueFalse,
			OnOff,
			GeneralDate,
			LongDate,
			MediumDate,
			ShortDate,
			LongTime,
			MediumTime,
			ShortTime,
			ZeroPercent,
			ZeroZeroPercent,
			FormatTextEvent
		}
	}
}
