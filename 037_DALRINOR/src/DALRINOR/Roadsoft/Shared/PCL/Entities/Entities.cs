namespace DALRINOR.Roadsoft.Shared.PCL.Entities
{
    /// <summary>
    /// The namespace of the shared Roadsoft entities that ImportPhotosForm imports; none of its members is called yet.
    /// </summary>
    public static class SharedEntities
    {
    }
}
