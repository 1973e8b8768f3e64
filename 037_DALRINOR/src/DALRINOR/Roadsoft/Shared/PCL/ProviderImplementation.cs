using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// The implementation of a connection provider that holds the entity storage copy of the data
    /// (the SQLite data-collection database) rather than the Roadsoft database.
    /// </summary>
    public static class ProviderImplementation
    {
        public const SqlImplementation Entitystorage = SqlImplementation.SQLite;
    }

    /// <summary>
    /// The implementation of a connection provider of the ISI interop storage, which is the same
    /// SQLite copy of the data.
    /// </summary>
    public static class InteropType
    {
        public const SqlImplementation ISI = SqlImplementation.SQLite;
    }
}
