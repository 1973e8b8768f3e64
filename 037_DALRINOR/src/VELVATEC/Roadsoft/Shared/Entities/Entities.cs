namespace VELVATEC.Roadsoft.Shared.Entities
{
    /// <summary>
    /// The namespace of the Roadsoft entities that ImportPhotosForm imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftEntities
    {
    }
}
