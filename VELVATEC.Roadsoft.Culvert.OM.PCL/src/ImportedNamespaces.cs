namespace VELVATEC.Roadsoft.Culvert.PCL
{
    /// <summary>
    /// The namespace of the culvert PCL types that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class CulvertPCLNamespace
    {
    }
}
