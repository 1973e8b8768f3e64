namespace DALRINOR.Roadsoft.Shared.Extensions.PCL
{
    /// <summary>
    /// The namespace of the Roadsoft extensions that the road planner's data manager imports; none of its members is called yet.
    /// </summary>
    public static class ExtensionsPCLNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.Domain.DAL
{
    /// <summary>
    /// The namespace of the Roadsoft domain data access that the road planner's data manager imports; none of its members is called yet.
    /// </summary>
    public static class DomainDALNamespace
    {
    }
}

namespace Dalrinor.Roadsoft.Domain.DAL.SQL.Strategy.Planner
{
    /// <summary>
    /// The namespace of the planner's SQL data access that the road planner's data manager imports; none of its members is called yet.
    /// </summary>
    public static class PlannerSQLNamespace
    {
    }
}
