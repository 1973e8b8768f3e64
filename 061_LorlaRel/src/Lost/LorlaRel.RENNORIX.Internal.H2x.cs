namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Item with a numeric identifier held as text; __Global.CompareIdentifiers orders such
    ///   items by the identifier's integer value.
    /// </summary>
    internal class H2x
    {
        public string Identifier ;
    }
}
