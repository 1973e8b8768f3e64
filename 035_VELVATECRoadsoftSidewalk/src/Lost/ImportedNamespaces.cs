// Held in this part, not in a lower one: a namespace DALRINOR.Shared, VELVATEC.Roadsoft.Map or ...Sidewalk.DAL in a part that
// others reference would hide the names Shared, Map and DAL that their files use inside those namespaces.

namespace DALRINOR.Roadsoft.Shared.PCL.Models
{
    /// <summary>
    /// The namespace of the shared models that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class PCLModelsNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Sidewalk.DAL.TSQL
{
    /// <summary>
    /// The namespace of the sidewalk T-SQL data access that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class DALTSQLNamespace
    {
    }
}

namespace DALRINOR.Shared.DAL.TSQL
{
    /// <summary>
    /// The namespace of the shared T-SQL data access that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class DALTSQLNamespace
    {
    }
}

namespace DALRINOR.Shared.DAL
{
    /// <summary>
    /// The namespace of the shared data access that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class SharedDALNamespace
    {
    }
}

namespace DALRINOR.Shared.DAL.Database
{
    /// <summary>
    /// The namespace of the shared database helpers that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class DALDatabaseNamespace
    {
    }
}

namespace DALRINOR.Shared.Logging
{
    /// <summary>
    /// The namespace of the shared logging that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class SharedLoggingNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.DAL.TSQL
{
    /// <summary>
    /// The namespace of the shared T-SQL data access that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class DALTSQLNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL.Exports
{
    /// <summary>
    /// The namespace of the sidewalk exports that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class PCLExportsNamespace
    {
    }
}

namespace DALRINOR.Entity.Storage.Factories
{
    /// <summary>
    /// The namespace of the storage factories that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class StorageFactoriesNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Map.Controller
{
    /// <summary>
    /// The namespace of the map controller that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class MapControllerNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.DataAccess
{
    /// <summary>
    /// The namespace of the shared data access that the sidewalk activity lists import; none of its members is called yet.
    /// </summary>
    public static class SharedDataAccessNamespace
    {
    }
}
