namespace C1.Win.Ribbon
{
    /// <summary>
    /// Where an item's image stands against its text; Automatic lets the item's size decide.
    /// </summary>
    public enum TextImageRelation
    {
        Automatic,
    }
}
