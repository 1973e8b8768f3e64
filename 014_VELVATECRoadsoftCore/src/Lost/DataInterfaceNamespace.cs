namespace VELVATEC.Roadsoft.Core.Forms.DataInterface
{
    /// <summary>
    /// The namespace of the data interface forms that the sidewalk module manager imports; none of its members is called yet.
    /// </summary>
    public static class DataInterfaceNamespace
    {
    }
}
