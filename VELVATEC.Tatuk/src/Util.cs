namespace VELVATEC.Tatuk.Util
{
    /// <summary>
    /// The namespace of the map utilities that the drainage pipe layer imports; none of its members is called yet.
    /// </summary>
    public static class MapUtilities
    {
    }
}
