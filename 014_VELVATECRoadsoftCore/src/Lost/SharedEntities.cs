namespace DALRINOR.Roadsoft.Shared.PCL.Entity
{
    /// <summary>
    /// The namespace of the shared entity types that ModuleManagerBase imports; none of its members is called yet.
    /// It stands here, not in DALRINOR.Roadsoft.Shared.PCL: there it would hide DALRINOR.Entity from that assembly's own code.
    /// </summary>
    public static class SharedEntities
    {
    }
}
