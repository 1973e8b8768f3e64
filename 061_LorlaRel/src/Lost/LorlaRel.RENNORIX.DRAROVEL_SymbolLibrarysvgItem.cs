namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Entry of the SVG symbol library: the index value of a symbol ("offset|caption|categories",
    /// or '@' and the name of another symbol) and the container stream that holds its record.
    /// </summary>
    internal class DRAROVEL_SymbolLibrarysvgItem
    {
        public string Text;
        public System.IO.Stream Stream;
    }
}
