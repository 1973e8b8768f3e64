namespace DALRINOR.Entity.Core.OM
{
    /// <summary>
    /// The namespace of the entity object models that the point marking activity form imports; none of its
    /// members is called yet.
    /// </summary>
    public static class EntityCoreOMNamespace
    {
    }
}
