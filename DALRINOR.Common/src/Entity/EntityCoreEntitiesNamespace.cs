namespace DALRINOR.Entity.Core.Entities
{
    /// <summary>
    /// The namespace of the entities that the road planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class EntitiesNamespace
    {
    }
}
