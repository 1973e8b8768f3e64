namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Item with an integer key; __Global.CompareByKey orders such items by KGZ.
    /// </summary>
    internal class CN4
    {
        public int KGZ ;
    }
}
