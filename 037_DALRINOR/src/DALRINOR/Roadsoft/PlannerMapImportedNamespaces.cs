namespace DALRINOR.Roadsoft.Shared.PCL.Extensions
{
    /// <summary>
    /// The namespace of the Roadsoft extensions that the road planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class PCLExtensionsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.DS.Logic
{
    /// <summary>
    /// The namespace of the data logic that the road planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class DSLogicNamespace
    {
    }
}
