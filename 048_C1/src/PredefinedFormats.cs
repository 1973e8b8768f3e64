/// <summary>
/// Pairs a static table of nineteen format display names with an enum of format identifiers.
/// Standard2 through PercentFraction take the values 0 to 17, the positions of the matching names
/// in FormatNames in the same order, so an enum value in that range can index the array;
/// PercentFraction (17) gives "0.00%". FormatNames is one shared static array, so a change to an
/// entry is seen by every user. The public constructor sets nothing.
/// </summary>
internal class PredefinedFormats
{
    public PredefinedFormats() {}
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

    public enum PredefinedFormat
    {
        Standard2       = 0,
        GeneralNumber   = 1,
        Currency        = 2,
        Fixed           = 3,
        Percent         = 4,
        Scientific      = 5,
        YesNo           = 6,
        TrueFalse       = 7,
        OnOff           = 8,
        GeneralDate     = 9,
        LongDate        = 10,
        MediumDate      = 11,
        ShortDate       = 12,
        LongTime        = 13,
        MediumTime      = 14,
        ShortTime       = 15,
        PercentInteger  = 16,
        PercentFraction = 17,
        FormatTextEvent = 19
    }
}
