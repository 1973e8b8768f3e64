namespace C1.Chart
{
    /// <summary>
    /// The built-in colour sets of the charts; Custom uses the chart's own list of brushes.
    /// </summary>
    public enum Palette
    {
        Standard,
        Cocoa,
        Coral,
        Dark,
        Highcontrast,
        Light,
        Midnight,
        Modern,
        Organic,
        Slate,
        Zen,
        Cyborg,
        Superhero,
        Flatly,
        Darkly,
        Cerulean,
        Custom
    }

    /// <summary>
    /// Gives the fill colour of the item at an index.
    /// </summary>
    public interface IPalette
    {
        object GetColor(int index);
    }
}
