namespace DALRINOR.Entity.Storable
{
    /// <summary>
    /// The namespace of the storable entities that ImportPhotosForm imports; none of its members is called yet.
    /// </summary>
    public static class StorableEntities
    {
    }
}
