namespace VELVATEC.Common.PCL
{
    /// <summary>
    /// The namespace of the portable common code that the custom fields multi-edit form imports; none of its members is called yet.
    /// </summary>
    public static class CommonPCL
    {
    }
}
