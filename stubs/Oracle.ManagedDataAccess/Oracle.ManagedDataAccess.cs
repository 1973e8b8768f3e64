// Stand-in for the .NET Framework Oracle client (Oracle.ManagedDataAccess, not the Core package, which
// does not serve net48): only the members that the kernel calls. No Oracle server is reachable from this
// build, so a connection cannot be opened and user-defined types (UDT) never arrive: those calls raise.

namespace Oracle.ManagedDataAccess.Client
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Connection to an Oracle server. Stand-in: Open raises.
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        private string FConnectionString = "";

        /// <summary>Creates a connection.</summary>
        public OracleConnection()
        {
        }

        /// <summary>Creates a connection with a connection string.</summary>
        public OracleConnection(string _connectionString)
        {
            FConnectionString = _connectionString ?? "";
        }

#pragma warning disable 1591
        public override string ConnectionString { get { return FConnectionString; } set { FConnectionString = value ?? ""; } }
        public override string Database => "";
        public override string DataSource => "";
        public override string ServerVersion => "";
        public override ConnectionState State => ConnectionState.Closed;
        public override void ChangeDatabase(string _databaseName) { throw NotAvailable(); }
        public override void Close() { }
        public override void Open() { throw NotAvailable(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel _isolationLevel) { throw NotAvailable(); }
        protected override DbCommand CreateDbCommand() { throw NotAvailable(); }
#pragma warning restore 1591

        internal static Exception NotAvailable()
        {
            return new NotSupportedException("The Oracle client is not available in this build");
        }
    }

    /// <summary>
    /// Parameter of an Oracle command (only its name is used, to recognise the provider).
    /// </summary>
    public sealed class OracleParameter
    {
    }
}

namespace Oracle.ManagedDataAccess.Types
{
    using System;
    using Oracle.ManagedDataAccess.Client;

    /// <summary>
    /// A value that can be null.
    /// </summary>
    public interface INullable
    {
        /// <summary>True for a null value.</summary>
        bool IsNull { get; }
    }

    /// <summary>
    /// A .NET class mapped to an Oracle object type.
    /// </summary>
    public interface IOracleCustomType
    {
        /// <summary>Fills the Oracle object from this one.</summary>
        void FromCustomObject(OracleConnection _con, object _udt);

        /// <summary>Fills this object from the Oracle object.</summary>
        void ToCustomObject(OracleConnection _con, object _udt);
    }

    /// <summary>
    /// Creates custom type objects.
    /// </summary>
    public interface IOracleCustomTypeFactory
    {
        /// <summary>New custom type object.</summary>
        IOracleCustomType CreateObject();
    }

    /// <summary>
    /// Creates arrays for Oracle collection types.
    /// </summary>
    public interface IOracleArrayTypeFactory
    {
        /// <summary>New array of the elements.</summary>
        Array CreateArray(int _numElems);

        /// <summary>New array of the element states.</summary>
        Array CreateStatusArray(int _numElems);
    }

    /// <summary>
    /// Null state of an element of an Oracle collection.
    /// </summary>
    public enum OracleUdtStatus
    {
        /// <summary>The element holds a value.</summary>
        NotNull,

        /// <summary>The element is null.</summary>
        Null
    }

    /// <summary>
    /// Names the Oracle type that a factory class maps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OracleCustomTypeMappingAttribute : Attribute
    {
        /// <summary>Maps the Oracle type.</summary>
        public OracleCustomTypeMappingAttribute(string _udtTypeName)
        {
            UdtTypeName = _udtTypeName;
        }

        /// <summary>Oracle type name.</summary>
        public string UdtTypeName { get; }
    }

    /// <summary>
    /// Maps a member to an attribute of the Oracle object by index or name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class OracleObjectMappingAttribute : Attribute
    {
        /// <summary>Maps by index.</summary>
        public OracleObjectMappingAttribute(int _attributeIndex)
        {
            AttributeIndex = _attributeIndex;
        }

        /// <summary>Maps by name.</summary>
        public OracleObjectMappingAttribute(string _attributeName)
        {
            AttributeName = _attributeName;
        }

        /// <summary>Attribute index.</summary>
        public int AttributeIndex { get; }

        /// <summary>Attribute name.</summary>
        public string AttributeName { get; }
    }

    /// <summary>
    /// Access to the attributes of an Oracle object. Stand-in: no Oracle object reaches this build.
    /// </summary>
    public static class OracleUdt
    {
#pragma warning disable 1591
        public static object GetValue(OracleConnection _con, object _udt, int _index) { throw OracleConnection.NotAvailable(); }
        public static object GetValue(OracleConnection _con, object _udt, string _name) { throw OracleConnection.NotAvailable(); }
        public static void SetValue(OracleConnection _con, object _udt, int _index, object _value) { throw OracleConnection.NotAvailable(); }
        public static void SetValue(OracleConnection _con, object _udt, string _name, object _value) { throw OracleConnection.NotAvailable(); }
#pragma warning restore 1591
    }
}
