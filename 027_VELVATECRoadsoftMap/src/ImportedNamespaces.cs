namespace VELVATEC.Roadsoft.SignInventory
{
    /// <summary>
    /// The namespace of the sign inventory that the MapViewerForm designer imports; none of its members is called yet.
    /// </summary>
    public static class SignInventoryNamespace
    {
    }
}
