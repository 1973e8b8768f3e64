// Stand-in for the ADODB interop assembly (Microsoft ActiveX Data Objects): only the members that the
// kernel calls. ADO and its OLE DB providers are Windows components that do not exist here, so a
// connection cannot be opened: Open raises, and the kernel's callers handle it as a failed connection.

namespace ADODB
{
    using System;

    /// <summary>
    /// Field data types (the ADO values).
    /// </summary>
    public enum DataTypeEnum
    {
#pragma warning disable 1591
        adEmpty = 0,
        adSmallInt = 2,
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDate = 7,
        adBoolean = 11,
        adDecimal = 14,
        adTinyInt = 16,
        adUnsignedTinyInt = 17,
        adUnsignedSmallInt = 18,
        adUnsignedInt = 19,
        adBigInt = 20,
        adUnsignedBigInt = 21,
        adChar = 129,
        adWChar = 130,
        adNumeric = 131,
        adDBDate = 133,
        adDBTime = 134,
        adDBTimeStamp = 135,
        adVarChar = 200,
        adVarWChar = 202
#pragma warning restore 1591
    }

    /// <summary>
    /// Connection states.
    /// </summary>
    public enum ObjectStateEnum
    {
        /// <summary>Closed.</summary>
        adStateClosed = 0,
        /// <summary>Open.</summary>
        adStateOpen = 1
    }

    /// <summary>
    /// An ADO connection.
    /// </summary>
    public interface _Connection
    {
        /// <summary>Connection string.</summary>
        string ConnectionString { get; set; }

        /// <summary>State of the connection.</summary>
        int State { get; }

        /// <summary>Opens the connection.</summary>
        void Open(string _connectionString, string _userId, string _password, int _options);

        /// <summary>Closes the connection.</summary>
        void Close();
    }

    /// <summary>
    /// A field of a record set.
    /// </summary>
    public interface Field
    {
        /// <summary>Value of the field.</summary>
        object Value { get; set; }

        /// <summary>Data type of the field.</summary>
        DataTypeEnum Type { get; }

        /// <summary>Declared size of the field.</summary>
        int DefinedSize { get; }
    }

    /// <summary>
    /// Creatable connection. Stand-in: no provider can be reached, so Open raises.
    /// </summary>
    public class ConnectionClass : _Connection
    {
        /// <summary>Connection string.</summary>
        public string ConnectionString { get; set; } = "";

        /// <summary>Always closed here.</summary>
        public int State => (int)ObjectStateEnum.adStateClosed;

        /// <summary>Raises: ADO is not available on this platform.</summary>
        public void Open(string _connectionString, string _userId, string _password, int _options)
        {
            ConnectionString = _connectionString ?? "";
            throw new NotSupportedException("ADO (OLE DB) is not available on this platform");
        }

        /// <summary>Nothing to close.</summary>
        public void Close()
        {
        }
    }
}
