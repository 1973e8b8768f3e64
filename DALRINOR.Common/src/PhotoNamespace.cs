namespace DALRINOR.Common.Photo
{
    /// <summary>
    /// The namespace of the photo helpers that the culvert photo store imports; none of its members is called yet.
    /// </summary>
    public static class PhotoNamespace
    {
    }
}
