namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// A point asset together with the project, work order and inspection models of its module.
    /// </summary>
    public interface IPointAsset<TProject, TWorkOrder, TInspection> : IPoint
    {
    }

    /// <summary>
    /// A link asset together with the project, work order and inspection models of its module.
    /// </summary>
    public interface ILinkAsset<TProject, TWorkOrder, TInspection> : ILinkAsset
    {
    }
}
