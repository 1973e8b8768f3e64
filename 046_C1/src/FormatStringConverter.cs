/// <summary>
/// Offers three non-exclusive format choices, so other typed strings are accepted as well.
/// </summary>
internal class FormatStringConverter : StandardValuesStringConverter
{
    public FormatStringConverter()
    {
        this.SetStandardValues(false, new string[3]
        {
            "{0}",
            "{1}: {0}",
            C1.Win.GaldaTia.Localization.DesignStrings.Custom
        });
    }
}
