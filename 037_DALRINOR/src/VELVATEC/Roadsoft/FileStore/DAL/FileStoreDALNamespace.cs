namespace VELVATEC.Roadsoft.FileStore.DAL
{
    /// <summary>
    /// The namespace of the file store's data access that the shared data access layer imports; none of its members is called yet.
    /// </summary>
    public static class FileStoreDALNamespace
    {
    }
}
