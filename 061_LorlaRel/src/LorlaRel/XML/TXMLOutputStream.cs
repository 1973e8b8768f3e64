namespace LorlaRel.XML
{
    /// <summary>
    /// Imports of TXMLOutputStream class
    /// </summary>
    internal static class TXMLOutputStream
    {
        /// <summary>
        /// Stream where to output.
        /// </summary>
        public static System.IO.Stream Value;
    }
}
