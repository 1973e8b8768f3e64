using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.PCL.Concrete.Enumerated
{
    /// <summary>
    /// Names of the connection implementations as the Roadsoft models compare them with a
    /// connection provider's Implementation.
    /// </summary>
    public static class ConnectionImplementation
    {
        /// <summary>No database engine: the data sits in a data-collection copy, not in primary storage.</summary>
        public const SqlImplementation Undefined = SqlImplementation.Unknown;
    }
}
