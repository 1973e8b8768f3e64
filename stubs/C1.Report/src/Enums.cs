// Stand-in for the vendor's report assembly (namespace C1.Report): the page orientation and the border
// styles that the report settings name, with only the values the callers use.
namespace C1.Report
{
    /// <summary>How a report page lies.</summary>
    public enum OrientationEnum
    {
        Landscape
    }

    /// <summary>How a report field's border or line is drawn.</summary>
    public enum BorderStyleEnum
    {
        Solid
    }
}
