// Stand-in for the ADOX interop assembly (ADO Extensions for DDL and Security): only the members that
// the kernel calls. The Jet/ACE engine that creates a database file does not exist here, so Create raises.

namespace ADOX
{
    using System;

    /// <summary>
    /// A database catalog.
    /// </summary>
    public interface Catalog
    {
        /// <summary>Creates a new database from a connection string.</summary>
        object Create(string _connectString);
    }

    /// <summary>
    /// Creatable catalog. Stand-in: no database engine is available, so Create raises.
    /// </summary>
    public class CatalogClass : Catalog
    {
        /// <summary>Raises: the database engine is not available on this platform.</summary>
        public object Create(string _connectString)
        {
            throw new NotSupportedException("ADOX (Jet/ACE) is not available on this platform");
        }
    }
}
