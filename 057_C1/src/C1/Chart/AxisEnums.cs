namespace C1.Chart
{
    /// <summary>Where a chart element (axis, legend, title) is placed.</summary>
    public enum Position
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Auto
    }

    /// <summary>Where an axis draws its tick marks.</summary>
    public enum TickMark
    {
        None,
        Outside,
        Inside,
        Cross
    }

    /// <summary>How axis labels are aligned to their tick.</summary>
    public enum AxisLabelAlignment
    {
        Auto,
        Left,
        Center,
        Right,
        Top,
        Bottom
    }

    /// <summary>What an axis does with labels that would overlap: Auto hides them, Show draws
    /// them all, Trim cuts them short and WordWrap breaks them into lines.</summary>
    public enum OverlappingLabels
    {
        Auto,
        Show,
        Trim,
        WordWrap
    }

    /// <summary>How the legend lays out its items.</summary>
    public enum Orientation
    {
        Auto,
        Vertical,
        Horizontal
    }
}
