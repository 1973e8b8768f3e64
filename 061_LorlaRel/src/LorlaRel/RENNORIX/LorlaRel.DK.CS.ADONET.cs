/*
 * Provides an ADO.NET backend for the abstract SQL layer. It opens one connection through the
 * shared connection registry and keeps one current transaction that commands pick up when they are
 * created or executed. Reads go through numbered cursors, and each cursor holds its own command,
 * data reader, cached schema table, end-of-data flag and geometry column index. The read order is
 * cursorOpen, then sqlQueryOpen (which runs the reader and fetches the first row), then
 * sqlQueryEof, sqlQueryGetField and sqlQueryMoveNext, and finally sqlQueryClose or cursorClose.
 * Writes use one reusable command per table id: sqlTableOpenWrite sets the SQL,
 * sqlTableCreateParam adds parameters, the SetField, SetGeometry and SetBlob methods fill them,
 * and sqlTablePost or sqlTableExec runs the command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Policy;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using RTLTypes = LorlaRel.RTL;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Data.Odbc;
using Oracle.ManagedDataAccess.Types;
using Oracle.ManagedDataAccess.Client;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_DbAdoNet : LorlaRel.RENNORIX.DRAROVEL_DbAbstract
{
  /// <summary>
  /// Connection returned by the shared registry in sqlConnect and handed back to it in
  /// sqlDisconnect; every command in this class is created from it.
  /// </summary>
  internal System.Data.Common.DbConnection FAdoConnection=null;
    /// <summary>
    /// The single current transaction. The update, restructure and global-update start methods all
    /// write this same field, and commands take its value when they are created or executed, so at
    /// most one of these transactions is tracked at a time.
    /// </summary>
    internal System.Data.Common.DbTransaction FAdoDbTransaction=null;
    /// <summary>
    /// Write commands indexed by table id. The constructor allocates three slots, so valid ids are
    /// 0 to 2; an empty slot means no command is prepared for that id.
    /// </summary>
    internal System.Data.Common.DbCommand[] FSqlCommand;
    /// <summary>
    /// Cursor slots as an array of structs. Members are always changed through FCursors[i].Member
    /// so the array element itself is updated; copying a slot into a local would change only the
    /// copy.
    /// </summary>
    internal T_CursorDbAdoNet[] FCursors=
        null;
    /// <summary>
    /// Holds the message of the last exception caught while assigning a geometry or blob parameter.
    /// It is only ever written in those catch blocks, so a later successful call does not clear it.
    /// </summary>
    internal System.String FLastError="";

        /// <summary>
        /// Returns true unconditionally, so the early-return guards that call it in the other
        /// methods never stop execution.
        /// </summary>
        internal Boolean isActive(  )
      {
        Boolean Result;
        {
Result = true;
        }
        return Result;
      }
      /// <summary>
      /// Passes straight through to the base setter; sqlQueryGetGeomPtr later branches on the
      /// resulting GeometryType.
      /// </summary>
      protected internal override void fset_GeometryType (   DRAROVEL_SubDataType _type)
      {
        base.fset_GeometryType(_type);
      }


    
    public override  void  sqlConnect (   String _folder,   LorlaRel.RTL.TStrings _sqlParameters)
        {
            DRAROVEL_DbAdoNet self = this;
          String adoConnection=null;
          if (!isActive()) {
            return;
          }
   
        adoConnection = _sqlParameters.get_Values("ADONET");
        // Makes the Data Source entry absolute relative to _folder. The string is split into
        // entries on ';' and each key is separated from its value by '='.
        adoConnection = sqlPathAbsolute(_folder, adoConnection, /*char*/';', "Data Source", /*char*/'=');
        this.FAdoConnection =__Global.SharedConnections().OpenADONET(adoConnection,  _sqlParameters.get_Values("Provider"), _sqlParameters);
        if (( self.IsOracle || self.IsPostgreSql))
           this.FParameterPrefix = new System.String(/*char*/':', 1);
    }

    
    
    /// <summary>
    /// Hands the connection back to the shared registry instead of closing it directly, so the
    /// registry decides what happens to a connection other users may share.
    /// </summary>
    public override  void  sqlDisconnect ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          LorlaRel.RENNORIX.__Global.SharedConnections().CloseADONET(this.FAdoConnection);
    }

    
    
    /// <summary>
    /// Starts a ReadCommitted transaction only when the UpdateTransact option is on and a
    /// connection exists; otherwise the transaction field is left as it is, and commands run with
    /// whatever it holds.
    /// </summary>
    public override  void  sqlTransactUpdateStart ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          if (( this.options.UpdateTransact && (this.FAdoConnection != null)))
          {
          this.FAdoDbTransaction = this.FAdoConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
      }
    }

    
    
    /// <summary>
    /// Commits, disposes and clears the transaction only when UpdateTransact is on. Clearing the
    /// field means commands created or executed later run without a transaction.
    /// </summary>
    public override  void  sqlTransactUpdateCommit ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
        if (( this.options.UpdateTransact && (this.FAdoDbTransaction != null)))
        {
          this.FAdoDbTransaction.Commit();
          this.FAdoDbTransaction.Dispose();
          this.FAdoDbTransaction = null;
      }
    }

    
    
    /// <summary>
    /// Same pattern as the update pair, but gated by the RestructTransact option.
    /// </summary>
    public override  void  sqlTransactRestructStart ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          if (( this.options.RestructTransact && (this.FAdoConnection != null)))
          {
          this.FAdoDbTransaction = this.FAdoConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
      }
    }

    
    
    /// <summary>
    /// Commits the transaction opened by sqlTransactRestructStart. It is gated by the same option,
    /// so nothing happens if that option is off even when a transaction exists.
    /// </summary>
    public override  void  sqlTransactRestructCommit ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
        if (( this.options.RestructTransact && (this.FAdoDbTransaction != null)))
        {
          this.FAdoDbTransaction.Commit();
          this.FAdoDbTransaction.Dispose();
          this.FAdoDbTransaction = null;
      }
    }

    
    
    /// <summary>
    /// Same pattern as the update pair, but gated by the GlobalUpdateTransact option.
    /// </summary>
    public override  void  sqlTransactGlobalUpdateStart ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          if (( this.options.GlobalUpdateTransact && (this.FAdoConnection != null)))
          {
          this.FAdoDbTransaction = this.FAdoConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
      }
    }

    
    
    /// <summary>
    /// Commits, disposes and clears the transaction when GlobalUpdateTransact is on and a
    /// transaction exists.
    /// </summary>
    public override  void  sqlTransactGlobalUpdateCommit ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
        if (( this.options.GlobalUpdateTransact && (this.FAdoDbTransaction != null)))
        {
          this.FAdoDbTransaction.Commit();
          this.FAdoDbTransaction.Dispose();
          this.FAdoDbTransaction = null;
      }
    }

    
    
    /// <summary>
    /// Unlike the commit methods, it checks no option flag: any transaction currently held is
    /// rolled back, disposed and cleared.
    /// </summary>
    public override  void  sqlTransactRollback ()
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          if (this.FAdoDbTransaction != null)
          {
          this.FAdoDbTransaction.Rollback();
          this.FAdoDbTransaction.Dispose();
          this.FAdoDbTransaction = null;
      }
    }

    
    
    /// <summary>
    /// Puts a cursor back into its no-query state, releasing the reader and then the command. The
    /// schema cache and geometry column index are reset so the next query resolves its columns
    /// again.
    /// </summary>
    public override  void  sqlQueryClose (   int _cursor)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
         
        // Sets the end flag first, so field reads made after closing return Unassigned rather than
        // touching a closed reader.
        this.FCursors [_cursor]. FSqlDataReaderEof=true;
      if (this.FCursors [_cursor]. FSqlDataReader !=null)
      {
        {this.FCursors [_cursor]. FSqlDataReader.Close ();}
          object obj = this.FCursors[_cursor].FSqlDataReader;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          this.FCursors[_cursor].FSqlDataReader = obj as System.Data.Common.DbDataReader;
      }
    
        if (this.FCursors[_cursor].FSqlCommand != null)
        {
          object obj = this.FCursors[_cursor].FSqlCommand;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          this.FCursors[_cursor].FSqlCommand = obj as System.Data.Common.DbCommand;
      }
      this.FCursors [_cursor]. FSqlSchemaTable =null;
        // Zero is the "not yet resolved" marker that the geometry getters test before looking up
        // the column index.
        this.FCursors[_cursor].FSqlGeometryFieldId = 0;
    }

    
    
    /// <summary>
    /// Releases the write command for a table id and writes back the reference FreeObject returns.
    /// sqlTableOpenWrite and sqlTableAppend create a new command only when the slot is null.
    /// </summary>
    public override  void  sqlTableClose (   int _id)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          
      if (this.FSqlCommand[_id] != null)
      {
          object obj = this.FSqlCommand[_id];
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          this.FSqlCommand[_id] = obj as System.Data.Common.DbCommand;
      }
    }

    
    
    /// <summary>
    /// Runs the prepared write command for a table id. It reports the action through FOnSQLExecute,
    /// reopens the connection if the command's connection is not open, and enlists the current
    /// transaction before executing. Outside batch mode, the command is released afterwards, so
    /// each post needs a fresh sqlTableOpenWrite; in batch mode it is kept for reuse.
    /// </summary>
    public override  void  sqlTablePost (   int _id)
    {
        DRAROVEL_DbAdoNet self = this;
          if (this.FSqlCommand[_id] != null)
          {
          if (FOnSQLExecute != null)
                FOnSQLExecute(" Post table " + LorlaRel.RTL.__Global.IntToStr(_id));
              if (this.FSqlCommand[_id].Connection.State != ConnectionState.Open) { this.FAdoConnection.Open(); }
          // The transaction is reassigned at execution time because it may have been started or
          // committed after the command was created.
          this.FSqlCommand[_id].Transaction = this.FAdoDbTransaction;
          this.FSqlCommand[_id].ExecuteNonQuery();
      }
          if (self.InBatchMode == false)
              this.sqlTableClose(_id);
    }

    
    
    /// <summary>
    /// Same execution path as sqlTablePost, but the command is always kept afterwards, and it has
    /// no isActive guard.
    /// </summary>
    public override  void  sqlTableExec (   int _id)
    {
      if (this.FSqlCommand[_id] != null)
      {
          if (FOnSQLExecute != null)
                FOnSQLExecute(" Post table " + LorlaRel.RTL.__Global.IntToStr(_id));
              if (this.FSqlCommand[_id].Connection.State != ConnectionState.Open) { this.FAdoConnection.Open(); }
          this.FSqlCommand[_id].Transaction = this.FAdoDbTransaction;
          this.FSqlCommand[_id].ExecuteNonQuery();
      }
    }

    
    
    /// <summary>
    /// Has an empty body, so a read-open on a table id prepares nothing, and sqlTableEof reports
    /// end immediately.
    /// </summary>
    public override  void  sqlTableOpenRead (   int _id,   String _query)
    {
    }

    
    
    public override  void  sqlTableOpenWrite (   int _id,   String _query)
    {
          if (FOnSQLExecute != null)
            FOnSQLExecute(_query);
          // A command is created once per table id and enlisted in the current transaction; later
          // calls only reset the text and parameters. sqlTablePost and sqlTableExec enlist it again
          // in the transaction current when it runs.
          if (this.FSqlCommand[_id] == null)
          {
          this.FSqlCommand[_id] = this.FAdoConnection.CreateCommand();
              this.FSqlCommand[_id].Transaction = this.FAdoDbTransaction;
              this.FSqlCommand[_id].Parameters.Clear();
              this.FSqlCommand[_id].CommandType = CommandType.Text; 
              this.FSqlCommand[_id].CommandText = _query;
      }
          else
          {
              this.FSqlCommand[_id].Parameters.Clear();
              this.FSqlCommand[_id].CommandType = CommandType.Text; 
              this.FSqlCommand[_id].CommandText = _query;
          }
    }

    
    
    /// <summary>
    /// Creates a command only when the slot is empty. If a command already exists for the id, it
    /// keeps its current text and parameters, and _query is only passed to FOnSQLExecute.
    /// </summary>
    public override void sqlTableAppend(int _id, String _query)
        {
            if (FOnSQLExecute != null)
                FOnSQLExecute(_query);
            if (this.FSqlCommand[_id] == null)
            {
                this.FSqlCommand[_id] = this.FAdoConnection.CreateCommand();
                this.FSqlCommand[_id].Transaction = this.FAdoDbTransaction;
                this.FSqlCommand[_id].Parameters.Clear();
                this.FSqlCommand[_id].CommandType = CommandType.Text;
                this.FSqlCommand[_id].CommandText = _query;
            }
        }

    /// <summary>
    /// True while a write command exists in the slot, that is, after sqlTableOpenWrite or
    /// sqlTableAppend and before the slot is released.
    /// </summary>
    public override  Boolean  sqlTablePrepared (   int _id)
    {
        Boolean Result;
          
      {
Result = (this.FSqlCommand[_id]!=null) ;
      }
        return Result;
    }

    
    
    /// <summary>
    /// Closes whatever the cursor held, builds a new text command bound to the current transaction
    /// and opens the connection if needed. It then calls sqlQueryMoveFirst, so the first row is
    /// already fetched when this returns.
    /// </summary>
    public override  void  sqlQueryOpen (     System.String _query,   int _cursor)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          String query;
          query = _query;
        sqlQueryClose(_cursor);

          if (FOnSQLExecute != null)
            FOnSQLExecute(query);

      this.FCursors [_cursor]. FSqlCommand = this.FAdoConnection.CreateCommand();
          this.FCursors[_cursor].FSqlCommand.CommandType = CommandType.Text;
          this.FCursors [_cursor]. FSqlCommand.CommandText = query;
          this.FCursors[_cursor].FSqlCommand.Transaction = this.FAdoDbTransaction;
          if (this.FCursors[_cursor].FSqlCommand.Connection.State != ConnectionState.Open) { this.FAdoConnection.Open(); }
          // The timeout is the larger of the connection timeout and the command's default. For
          // example, a connection timeout of 15 and a command default of 30 give 30.
          this.FCursors [_cursor]. FSqlCommand.CommandTimeout = LorlaRel.RTL.__Global.Max(this.FAdoConnection.ConnectionTimeout, this.FCursors[_cursor].FSqlCommand.CommandTimeout);
        this.sqlQueryMoveFirst(_cursor);
    }

    
    
    public override  void  sqlQueryReset (   int _cursor)
    {
    }

    
    
    /// <summary>
    /// Runs a statement that returns no rows on a temporary command. Empty text does nothing. The
    /// command is released in the finally block whether or not execution throws.
    /// </summary>
    public override  void  sqlExec (     System.String _command)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
        if (LorlaRel.RTL.__Global.IsStringEmpty (_command))
                return;
          if (FOnSQLExecute != null)
                FOnSQLExecute(_command);
          DbCommand Cmd = this.FAdoConnection.CreateCommand();
          Cmd.Transaction = this.FAdoDbTransaction;
          Cmd.CommandText = _command;
          // The command's default timeout is multiplied by ten, so a default of 30 seconds becomes
          // 300.
          Cmd.CommandTimeout = Cmd.CommandTimeout * 10;
          try {
              Cmd.ExecuteNonQuery();
          }
          finally {
             object obj = Cmd;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              Cmd = obj as System.Data.Common.DbCommand;

              }
    }

    
    
    /// <summary>
    /// Executes the reader only when the cursor has none and then reads the first row. When a
    /// reader already exists, the call does nothing, so it does not rewind a query in progress.
    /// </summary>
    public override  void  sqlQueryMoveFirst (   int _cursor)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
          {
          if (this.FCursors[_cursor].FSqlDataReader==null)
          {
              this.FCursors[_cursor].FSqlDataReader = this.FCursors[_cursor].FSqlCommand.ExecuteReader();
              this.sqlQueryMoveNext(_cursor);
          }
      }
    }

    
    
    /// <summary>
    /// Advances the reader one row and stores the inverted result of Read as the end flag. With no
    /// reader, it marks the cursor as ended.
    /// </summary>
    public override  void  sqlQueryMoveNext (   int _cursor)
    {
        DRAROVEL_DbAdoNet self = this;
          if (!isActive()) {
            return;
          }
      {
         
        if (this.FCursors [_cursor]. FSqlDataReader !=null)
              this.FCursors[_cursor].FSqlDataReaderEof = !this.FCursors[_cursor].FSqlDataReader.Read();
        else
              this.FCursors[_cursor].FSqlDataReaderEof = true;
      }
    }

    
    
    /// <summary>
    /// Reports end when the end flag is set or when there is no reader at all, so a cursor that was
    /// never opened counts as ended.
    /// </summary>
    public override  Boolean  sqlQueryEof (   int _cursor)
    {
        Boolean Result;
          
      {
Result = (this.FCursors[_cursor].FSqlDataReaderEof)||(this.FCursors[_cursor].FSqlDataReader==null);
      }
        return Result;
    }

    
    
    /// <summary>
    /// Always true, because no table read path exists in this class.
    /// </summary>
    public override  Boolean  sqlTableEof (   int _id)
    {
        Boolean Result;
          
      {
Result = true;
      }
        return Result;
    }

    
    
    /// <summary>
    /// Returns the zero-based position of the column whose schema ColumnName matches _name, or -1
    /// when there is no reader or no column matches.
    /// </summary>
    public override  int  sqlQueryGetFieldIndex (     System.String _name,   int _cursor)
    {
        int Result;
        int i=0, ii=0;
          
      if (this.FCursors [_cursor]. FSqlDataReader !=null)
      {
          // The schema table is fetched once per query and cached on the cursor. sqlQueryClose
          // clears it so a new query does not reuse old column names.
          if (this.FCursors[_cursor].FSqlSchemaTable== null)
          {
              this.FCursors[_cursor].FSqlSchemaTable = this.FCursors[_cursor].FSqlDataReader.GetSchemaTable();
          }

          ii = -1;
          // The loop stops at the first match, so with duplicate column names the lowest index
          // wins.
          for (i = 0; i <= (this.FCursors [_cursor]. FSqlDataReader.FieldCount - 1); i++)
              if (LorlaRel.RTL.__Global.CompareText(this.FCursors [_cursor]. FSqlSchemaTable.Rows[i]["ColumnName"].ToString(), _name) == 0)
            {
              ii = i;
              break;
          }
      }
      else
          ii = -1;
      Result = ii;
        return Result;
    }

    
    
    /// <summary>
    /// Reads a column of the current row by name. When the cursor has passed its last row, or any
    /// exception occurs (for example a missing reader or an unknown column name), the result is the
    /// Unassigned value instead of an error.
    /// </summary>
    public override  object  sqlQueryGetField (     System.String _name,   int _cursor)
    {
        object Result = null;
          
        try 
        {
            {
                if (!this.FCursors[_cursor].FSqlDataReaderEof)
                {
                    Result =this.FCursors [_cursor]. FSqlDataReader[_name] ;
                }
                else
                {
                    Result = LorlaRel.RTL.__Global.Unassigned();
                }
            }
        }
        catch (Exception)
        {
            Result = LorlaRel.RTL.__Global.Unassigned();
        }
        return Result;
      }

    
    
    /// <summary>
    /// Reads a column of the current row by position. A negative index, such as the -1 returned for
    /// a missing column, gives Unassigned without touching the reader, and so do end of data and
    /// any exception.
    /// </summary>
    public override  object  sqlQueryGetFieldById (   int _id,   int _cursor)
    {
        object Result = null;
          Result = LorlaRel.RTL.__Global.Unassigned();
      if (_id < 0)
            return Result;
      try {
            {
                if (!this.FCursors[_cursor].FSqlDataReaderEof)
                {
                    Result =this.FCursors [_cursor]. FSqlDataReader[_id] ;
                }
                else
                {
                    Result = LorlaRel.RTL.__Global.Unassigned();
                }
            }
        }
        catch (Exception)
        {
            Result = LorlaRel.RTL.__Global.Unassigned();
          }
        return Result;
    }

    
    
    /// <summary>
    /// Always returns Unassigned, because table reads are not served by this class.
    /// </summary>
    public override  object  sqlTableGetField (   int _id,     System.String _name)
    {
        object Result = null;
          Result = LorlaRel.RTL.__Global.Unassigned();
        return Result;
    }

    
    
    public override  object  sqlTableGetParam (   int _id,     System.String _name)
    {
        object Result = null;
          Result = LorlaRel.RTL.__Global.Unassigned();
        return Result;
    }

    
    
    /// <summary>
    /// Assigns a value to a parameter of the table command. Empty names and unprepared ids are
    /// ignored. Null and empty values are stored as DBNull.
    /// </summary>
    public override  void  sqlTableSetField (   int _id,     System.String _name,    Object _val,   int _defSize)
    {
        DRAROVEL_DbAdoNet self = this;
          String field;
          if ((LorlaRel.RTL.__Global.IsStringEmpty (_name) || (this.FSqlCommand[_id]== null)))
            return;

          // Looks for the prefixed name first and falls back to the plain one. For example, with
          // prefix "@p" and name "ID", "@pID" is used if present; otherwise "ID" is used.
          if (this.FSqlCommand[_id].Parameters.IndexOf(self.ParameterPrefix + _name) >= 0)
              field = self.ParameterPrefix + _name;
          else
              field = _name; 

          if (LorlaRel.RTL.__Global.VarIsNull (_val) || LorlaRel.RTL.__Global.VarIsEmpty (_val))
              this.FSqlCommand[_id].Parameters[field ].Value= DBNull.Value;
          else
          {
              this.FSqlCommand[_id].Parameters [field ]. Value =_val;
          }
    }

    
    
    /// <summary>
    /// Reads by column position; _rebindFields has no effect in this class.
    /// </summary>
    public override  Object  sqlGetBindedField (   int _field,   Boolean _rebindFields,   int _cursor)
    {
        Object Result = null;
          Result = this.sqlQueryGetFieldById(_field, _cursor);
        return Result;
    }

    
    
    /// <summary>
    /// Reports the columns of the query open on cursor 0 to _addFieldEvent, using the reader's
    /// field types and the schema's size, precision and scale. With no reader, no fields are
    /// reported.
    /// </summary>
    public override  void  sqlQueryStructure (     System.String _tableName,     System.String _uidName,   LorlaRel.RENNORIX.DRAROVEL_LayerAddFieldEvent _addFieldEvent)
    {
        int fieldIdx;
          int fieldCnt;
          {
          if (this.FCursors[0].FSqlDataReader!=null)
              fieldCnt = this.FCursors[0].FSqlDataReader.FieldCount;
          else
              fieldCnt = 0;
      }
          for (fieldIdx = 0; fieldIdx <= fieldCnt - 1; fieldIdx++)
          {
              String name;
              int    fieldSize;
              int    fieldPrec;
              int  fieldScale;
              DRAROVEL_DataType dataType;
              Type type;
              
              {
                  if (this.FCursors[0].FSqlSchemaTable==null)
                      this.FCursors[0].FSqlSchemaTable = this.FCursors[0].FSqlDataReader.GetSchemaTable();

                  // The same cached schema table as sqlQueryGetFieldIndex is used, so both see one
                  // set of column names per query.
                  name = this.FCursors[0].FSqlSchemaTable.Rows[fieldIdx]["ColumnName"].ToString();

                  fieldSize = LorlaRel.RTL.__Global.StrToInt(this.FCursors[0].FSqlSchemaTable.Rows[fieldIdx]["ColumnSize"].ToString());
                  // Precision and scale fall back to 0 when the schema cell does not parse as an
                  // integer, for example when the cell holds DBNull.
                  fieldPrec = LorlaRel.RTL.__Global.StrToIntDef(this.FCursors[0].FSqlSchemaTable.Rows[fieldIdx]["NumericPrecision"].ToString(), 0);
                  fieldScale = LorlaRel.RTL.__Global.StrToIntDef(this.FCursors[0].FSqlSchemaTable.Rows[fieldIdx]["NumericScale"].ToString(), 0);
                  // A scale of 255 is treated as no scale.
                  if (fieldScale == 255)
                      fieldScale = 0;
                  type = this.FCursors[0].FSqlDataReader.GetFieldType(fieldIdx);
                  dataType = DRAROVEL_DataType.Unknown;
                  switch (System.Type.GetTypeCode(type))
                  {
                      case TypeCode.Boolean: dataType = DRAROVEL_DataType.Boolean; break;
                      case TypeCode.Char: dataType = DRAROVEL_DataType.String; break;
                      case TypeCode.SByte: dataType = DRAROVEL_DataType.SmallInt; break;
                      case TypeCode.Byte: dataType = DRAROVEL_DataType.SmallInt; break;
                      case TypeCode.Int16: dataType = DRAROVEL_DataType.SmallInt; break;
                      case TypeCode.UInt16: dataType = DRAROVEL_DataType.SmallInt; break;
                      case TypeCode.Int32: dataType = DRAROVEL_DataType.Integer; break;
                      case TypeCode.UInt32: dataType = DRAROVEL_DataType.Integer; break;
                      case TypeCode.Int64: dataType = DRAROVEL_DataType.LargeInt; break;
                      case TypeCode.UInt64: dataType = DRAROVEL_DataType.LargeInt; break;
                      case TypeCode.Single: dataType = DRAROVEL_DataType.Float; break;
                      case TypeCode.Double: dataType = DRAROVEL_DataType.Float; break;
                      // Decimal columns are classified as Integer and so are reported as Number
                      // fields with their precision and scale.
                      case TypeCode.Decimal: dataType = DRAROVEL_DataType.Integer; break;
                      case TypeCode.DateTime: dataType = DRAROVEL_DataType.DateTime; break;
                      case TypeCode.String: dataType = DRAROVEL_DataType.String; break;
                      case TypeCode.Object: dataType = DRAROVEL_DataType.Object; break;
                      default: dataType = DRAROVEL_DataType.Unknown; break;
                  }
                  // The extra type checks are reached only when the type-code switch left the type
                  // Unknown.
                  if ((dataType == DRAROVEL_DataType.Unknown) && (type != null))
                  {
                      if (type.Equals(typeof(System.Data.SqlTypes.SqlBinary)) || type.Equals(typeof(System.Byte[])))
                          dataType = DRAROVEL_DataType.Blob;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlGuid)))
                          dataType = DRAROVEL_DataType.Unknown;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlBoolean)))
                          dataType = DRAROVEL_DataType.Boolean;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlDateTime)))
                          dataType = DRAROVEL_DataType.DateTime;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlDecimal)))
                          dataType = DRAROVEL_DataType.Integer;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlDouble)) || type.Equals(typeof(System.Data.SqlTypes.SqlSingle)))
                          dataType = DRAROVEL_DataType.Float;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlInt16)) || type.Equals(typeof(System.Data.SqlTypes.SqlByte)))
                          dataType = DRAROVEL_DataType.SmallInt;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlInt32)))
                          dataType = DRAROVEL_DataType.Integer;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlInt64)))
                          dataType = DRAROVEL_DataType.LargeInt;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlMoney)))
                          dataType = DRAROVEL_DataType.Float;
                      else if (type.Equals(typeof(System.Data.SqlTypes.SqlString)))
                          dataType = DRAROVEL_DataType.String;
                  }
                  // String columns reporting a size of Int32.MaxValue are given a size of 1999
                  // instead.
                  if ((dataType == DRAROVEL_DataType.String) && (fieldSize >= System.Int32.MaxValue))
                      fieldSize = 1999;
                  // A Float column without scale gets six decimals. For example, precision 15 with
                  // schema scale 255 becomes scale 0 and then 6, so the field is reported as
                  // Float(15, 6).
                  if ((dataType == DRAROVEL_DataType.Float) && (fieldScale == 0))
                      fieldScale = 6;

                  // Types with no case here, such as Blob, Object and Unknown, produce no field
                  // event, so those columns are not added to the layer structure.
                  switch (dataType)
                  {
                      case DRAROVEL_DataType.String: _addFieldEvent(_uidName, name, DRAROVEL_FieldType.String, fieldSize, 0, true, 0); break;
                      case DRAROVEL_DataType.SmallInt:
                      case DRAROVEL_DataType.Integer:
                      case DRAROVEL_DataType.LargeInt: _addFieldEvent(_uidName, name, DRAROVEL_FieldType.Number, fieldPrec, fieldScale, true, 0); break;
                      case DRAROVEL_DataType.Float: _addFieldEvent(_uidName, name, DRAROVEL_FieldType.Float, fieldPrec, fieldScale, true, 0); break;
                      case DRAROVEL_DataType.Boolean: _addFieldEvent(_uidName, name, DRAROVEL_FieldType.Boolean, 0, 0, true, 0); break;
                      case DRAROVEL_DataType.DateTime: _addFieldEvent(_uidName, name, DRAROVEL_FieldType.Date, 0, 0, true, 0); break;
                  }
              }
          }
    }

    
    
    /// <summary>
    /// Returns 0 when the column exists in the cursor's result and 1 when it does not.
    /// </summary>
    public override  int  sqlQueryNameGEOUID (     System.String _field,     System.String _fieldEx,   int _cursor)
    {
        int Result;
          int ii;
          ii = this.sqlQueryGetFieldIndex(_field, _cursor);
          if (ii < 0)
              Result= (1);
          else
              Result= (0);
        return Result;
    }

    
    
    /// <summary>
    /// Reads the value by name; -1 is returned only when an exception escapes the read.
    /// </summary>
    public override  Object  sqlQueryGetGEOUID (     System.String _field,   int _cursor)
    {
        Object Result = null;
        {
            {
                try
                {
                    Result = this.sqlQueryGetField(_field, _cursor);
                }
                catch (Exception)
                {
                    Result = -1;
                }
            }
        }
        return Result;
    }

    
    
    /// <summary>
    /// Same as the name-based overload, but reads by column position.
    /// </summary>
    public override  Object  sqlQueryGetGEOUID (   int _index,   int _cursor)
    {
        Object Result = null;
        {
            {
                try
                {
                    Result = this.sqlQueryGetFieldById(_index, _cursor);
                }
                catch (Exception)
                {
                    Result = -1;
                }
            }
        }
        return Result;
    }

    
    
    /// <summary>
    /// Returns the raw column value, or -1 if an exception escapes the read.
    /// </summary>
    public override  Object  sqlQueryGetSHAPETYPE (     System.String _field,   int _cursor)
    {
        Object Result = null;
        {
            {
                try
                {
                    Result = this.sqlQueryGetField(_field, _cursor);
                }
                catch (Exception)
                {
                    Result = -1;
                }
            }
        }
        return Result;
    }

    
    
    /// <summary>
    /// Returns the raw column value, or -1 if an exception escapes the read.
    /// </summary>
    public override  Object  sqlQueryGetXMIN (     System.String _field,   int _cursor)
    {
        Object Result = null;
        {
            {
                try
                {
                    Result = this.sqlQueryGetField(_field, _cursor);
                }
                catch (Exception)
                {
                    Result = -1;
                }
            }
        }
        return Result;
    }

    
    
    /// <summary>
    /// Returns the raw column value, or -1 if an exception escapes the read.
    /// </summary>
    public override  Object  sqlQueryGetYMIN (     System.String _field,   int _cursor)
    {
        Object Result = null;
        {
            {
                try
                {
                    Result = this.sqlQueryGetField(_field, _cursor);
                }
                catch (Exception)
                {
                    Result = -1;
                }
            }
        }
        return Result;
    }

    
    
    /// <summary>
    /// Reads _fieldEx when it is given and _field otherwise; _forceValue has no effect here.
    /// </summary>
    public override  Object  sqlQueryGetGeomVAR (     System.String _field,     System.String _fieldEx,   int _cursor,   Boolean _forceValue = false)
    {
        Object Result = null;

          if (LorlaRel.RTL.__Global.IsStringEmpty(_fieldEx))
                Result = this.sqlQueryGetField(_field, _cursor);
          else
              Result = this.sqlQueryGetField(_fieldEx, _cursor);
          
        return Result;
    }

    
    
    /// <summary>
    /// Always returns a new stream positioned at 0. If the field is not a byte array (for example
    /// null, Unassigned or text), the stream is empty.
    /// </summary>
    public override  System.IO.Stream  sqlQueryGetBlob (     System.String _name,   int _cursor)
    {
        System.IO.Stream Result = null;
        byte[] buf;
          buf =this.sqlQueryGetField (_name, _cursor) as byte[];

          Result = new DRAROVEL_MemoryStream();
          TStreamExtender.WriteBuffer (Result, buf, (buf == null) ? 0 : (buf.Length));
          Result.Position=0;
      return Result;
    }

    
    
    /// <summary>
    /// Returns the geometry column's bytes for the current row and their count in _size. The column
    /// index is resolved on first use and cached on the cursor; a stored 0 triggers a new lookup,
    /// so a geometry column at position 0 is looked up on every call.
    /// </summary>
    public override  Byte[] sqlQueryGetGeomPtr (     System.String _field,   int _cursor, ref  int _size)

    {
        DRAROVEL_DbAdoNet self = this;
        Byte[] Result = null;

      byte[] buf = null;
      if ( this.FCursors [_cursor]. FSqlGeometryFieldId == 0)
            this.FCursors[_cursor].FSqlGeometryFieldId = this.sqlQueryGetFieldIndex(_field, _cursor);

      // SQL Server geometry and geography columns are read through the SqlClient reader's
      // SqlBytes, which requires this cursor's reader to be a SqlDataReader.
      if ((self.GeometryType == DRAROVEL_SubDataType.SqlGeometry) || (self.GeometryType == DRAROVEL_SubDataType.SqlGeography))
      {
        buf =((SqlDataReader)this.FCursors[_cursor].FSqlDataReader ).GetSqlBytes(this.FCursors[_cursor].FSqlGeometryFieldId).Buffer as Byte[];
      }
      else if (self.GeometryType == DRAROVEL_SubDataType.Native)
      {
            // A missing column gives index -1, which sqlQueryGetFieldById turns into Unassigned;
            // that is not a byte array, so the result is null with size 0.
            buf = this.sqlQueryGetFieldById(this.FCursors[_cursor].FSqlGeometryFieldId, _cursor) as Byte[];
      }
      else
      {
            // Geometry types other than the two SQL Server types and Native give no bytes and a
            // size of 0.
            Result = null;
              _size = 0;
              return Result;
      }
        _size = (buf==null)?0:buf.Length;

      if (buf != null)
      {	
        Result = buf;
        }
        return Result;
    }

    
    
    /// <summary>
    /// Wraps the column's bytes at offset 0 and always returns a wrapper, even when the value is
    /// not a byte array, in which case _size is 0. _fieldEx is not read.
    /// </summary>
    public override DRAROVEL_Bytes sqlQueryGetGeomPtr(string _field, string _fieldEx, int _cursor, ref int _size)
        {
            byte[] buf = this.sqlQueryGetField(_field, _cursor) as byte[];
         DRAROVEL_Bytes ptr = new DRAROVEL_Bytes(buf,0);
         _size = (buf == null) ? 0 : buf.Length;
         return ptr;
    }

    
    /// <summary>
    /// Uses the same lazily cached geometry column index as sqlQueryGetGeomPtr, but returns the
    /// column value without converting it.
    /// </summary>
    public override  Object  sqlQueryGetGeomObj (     System.String _field,   int _cursor)
    {
        Object Result = null;
        if ( this.FCursors [_cursor]. FSqlGeometryFieldId == 0)
              this.FCursors[_cursor].FSqlGeometryFieldId = this.sqlQueryGetFieldIndex(_field, _cursor);

          Result = sqlQueryGetFieldById(this.FCursors[_cursor].FSqlGeometryFieldId, _cursor);
      return Result;
    }

    
    
    /// <summary>
    /// Stores geometry data in a table parameter, setting Size to the array length so the provider
    /// sizes the binary value. If _data is not an array, reading Length throws; the catch records
    /// the message in FLastError and stores DBNull instead.
    /// </summary>
    public override  void  sqlTableSetGeometry (   Int32 _id,     System.String _name,    Object _data,   DRAROVEL_MemoryStream _blob)
    {
        DRAROVEL_DbAdoNet self = this;
          String field;
          if ((LorlaRel.RTL.__Global.IsStringEmpty (_name) || (this.FSqlCommand[_id]== null)))
            return;

          // Uses the same prefixed-then-plain name resolution as sqlTableSetField.
          if (this.FSqlCommand[_id].Parameters.IndexOf(self.ParameterPrefix + _name) >= 0)
              field = self.ParameterPrefix + _name;
          else
              field = _name;
 
          try {
              
              this.FSqlCommand[_id].Parameters[field].Size = (_data as System.Array).Length;
                                            this.FSqlCommand[_id].Parameters[field].Value = _data;
            }
        catch (System.Exception ee)
        {
          FLastError= ee.Message;
            this.FSqlCommand[_id].Parameters[field].Value= DBNull.Value;
        }
    }

    
    
    /// <summary>
    /// Always uses the prefixed parameter name, with no plain-name fallback. Any failure stores
    /// DBNull and records the message in FLastError.
    /// </summary>
    public override  void  sqlTableSetGeometry (   Int32 _id,     System.String _name,    Object _data)
    {
        DRAROVEL_DbAdoNet self = this;
          if ((LorlaRel.RTL.__Global.IsStringEmpty (_name) || (this.FSqlCommand[_id]== null)))
            return;
        try {
                                       this.FSqlCommand[_id].Parameters[self.ParameterPrefix + _name].Value = _data;
            }
        catch (System.Exception ee)
        {
          FLastError= ee.Message;
            this.FSqlCommand[_id].Parameters[self.ParameterPrefix + _name].Value= DBNull.Value;
        }
    }

    
    
    /// <summary>
    /// Stores blob data with the same sizing, name resolution and DBNull fallback on failure as the
    /// sized sqlTableSetGeometry.
    /// </summary>
    public override  void  sqlTableSetBlob (   Int32 _id,     System.String _name,    Object _data,   DRAROVEL_MemoryStream _blob)
    {
        DRAROVEL_DbAdoNet self = this;
          String field;
          if ((LorlaRel.RTL.__Global.IsStringEmpty (_name) || (this.FSqlCommand[_id]== null)))
            return;

          if (this.FSqlCommand[_id].Parameters.IndexOf(self.ParameterPrefix + _name) >= 0)
              field = self.ParameterPrefix + _name;
          else
              field = _name;

        try {
              
              this.FSqlCommand[_id].Parameters[field].Size = (_data as System.Array).Length;
                                                  this.FSqlCommand[_id].Parameters[field].Value = _data;
                }
        catch (System.Exception ee)
        {
          FLastError= ee.Message;
            this.FSqlCommand[_id].Parameters[field].Value= DBNull.Value;
        }
    }

    
    
    public override  void  sqlQueryUnPrepareGetGeom (   int _cursor)
    {
    }

    
    
    /// <summary>
    /// Binding here is just a column index lookup, so the result is -1 when the column is absent.
    /// </summary>
    public override  int  sqlBindField (     System.String _field,   int _cursor)
    {
        int Result;
          int index;
          index =this.sqlQueryGetFieldIndex (_field, _cursor);
          Result = index;
        return Result;
    }

    
    
    public override  void  sqlUpdateStart (   Int32 _id,   String _table)
    {
    }

    
    
    public override LorlaRel.RTL.TStringList sqlGetParams(int _idx)
    {
     LorlaRel.RTL.TStringList Result = null;
        return Result;
    }

    
    
    /// <summary>
    /// Adds a typed parameter named exactly _name, with a DBNull value, to the table command. The
    /// call is ignored if no command is prepared for the id. Setters then find the parameter by
    /// either the prefixed or the plain form of the name.
    /// </summary>
    public override  void  sqlTableCreateParam (   int _id,     String _name,   DRAROVEL_DataType _type,   DRAROVEL_SubDataType _subtype,   int _size)
    {
        if (this.FSqlCommand[_id] == null)
            return;

          System.Data.Common.DbParameter param;
          param = this.FSqlCommand[_id].CreateParameter();

          switch (_type)
          {
              case DRAROVEL_DataType.Unknown:
                  break;
              case DRAROVEL_DataType.String:
                  param.DbType = DbType.String;
                  break;
              case DRAROVEL_DataType.Boolean:
                  param.DbType = DbType.Boolean;
                  break;
              case DRAROVEL_DataType.SmallInt:
                  param.DbType = DbType.Int16;
                  break;
              case DRAROVEL_DataType.Integer:
                  param.DbType = DbType.Int32;
                  break;
              // LargeInt parameters are typed as Decimal rather than Int64.
              case DRAROVEL_DataType.LargeInt:
                  param.DbType = DbType.Decimal;
                  break;
              case DRAROVEL_DataType.Float:
                  param.DbType = DbType.Double;
                  break;
              case DRAROVEL_DataType.DateTime:
                  param.DbType = DbType.DateTime;
                  break;
              case DRAROVEL_DataType.Geometry:
                  // Geometry parameters are configured per subtype. The SQL Server subtypes set
                  // the UDT type name only on SqlClient parameters, so other providers get a
                  // parameter with no type set.
                  switch (_subtype)
                  {
                      case DRAROVEL_SubDataType.SqlGeography:
                              if (param is System.Data.SqlClient.SqlParameter)
                                ((param as System.Data.SqlClient.SqlParameter).UdtTypeName) = "geography";
                          break;
                      case DRAROVEL_SubDataType.SqlGeometry:
                              if (param is System.Data.SqlClient.SqlParameter)
                                ((param as System.Data.SqlClient.SqlParameter).UdtTypeName) = "geometry";

                          break;
                      // For Native geometry, the UDT type name is set through reflection only when
                      // the parameter's runtime type name is the Oracle managed parameter; other
                      // providers keep just DbType.Object.
                      case DRAROVEL_SubDataType.Native:
                          param.DbType = DbType.Object;
                          Type tt = param.GetType();

                          
                          if (tt != null)
                              if (tt.ToString()=="Oracle.ManagedDataAccess.Client.OracleParameter")
                              {
                                  {
                                      PropertyInfo p_prop;
                                      {
                                          p_prop = tt.GetProperty("UdtTypeName");
                                          if (p_prop != null)
                                          {
                                              tt = p_prop.PropertyType;
                                              String val;val="MDSYS.SDO_GEOMETRY";
                                              // The string is converted to the property's own type
                                              // before being assigned through reflection.
                                              p_prop.SetValue (param, Convert.ChangeType (val, p_prop.PropertyType), null);
                                          }
                                      }
                                      p_prop = null;
                                  }
                              }
                          break;
                      }
                      break;
                  case DRAROVEL_DataType.GUID:
                  param.DbType = DbType.String;
                  break;
              // Blobs are typed Binary. For two providers, recognised by the parameter's runtime
              // type name, a provider-specific binary type is also set through reflection:
              // SqlDbType.Image for SQL Server Compact and the enum member "Blob" for the
              // System.Data.OracleClient parameter.
              case DRAROVEL_DataType.Blob:
                  param.DbType = DbType.Binary;
                  Type t = param.GetType();

                  if (t != null)
                      switch (t.ToString ())
                      {
                          case "System.Data.SqlServerCe.SqlCeParameter":
                              {
                                  {
                                      PropertyInfo p_prop;
                                      {
                                          p_prop = t.GetProperty("SqlDbType");
                                          if (p_prop != null)
                                                                       p_prop.SetValue (param, SqlDbType.Image, null);
                                      }
                                      p_prop = null;
                                  }
                              }
                              break;
                          case "System.Data.OracleClient.OracleParameter":
                              {
                                  {
                                      PropertyInfo p_prop;
                                      {
                                          p_prop = t.GetProperty("OracleType");
                                          if (p_prop != null)
                                          {
                                              t = p_prop.PropertyType;
                                                                          p_prop.SetValue (param, Enum.Parse (t, "Blob"), null);
                                          }
                                      }
                                      p_prop = null;
                                  }
                              }
                              break;
                      }
                  break;
          }
          param.ParameterName = _name;
          param.Value = DBNull.Value;
          this.FSqlCommand[_id].Parameters.Add (param);
    }

    
    
    /// <summary>
    /// Creates the configuration file for a new layer; no database table is created. The call
    /// returns early when the path is empty, is an embedded SQL path, or already names an existing
    /// file.
    /// </summary>
    public override  void  sqlBuild (     System.String _path,   DRAROVEL_Extent _extent,   DRAROVEL_ShapeType _type,     System.String _storage,     System.String _layerName)
    {
        if (LorlaRel.RTL.__Global.IsStringEmpty (_path)) return;
		if (__Global.IsEmbeddedSQLPath(_path)) return;
          String fileName;
          fileName = __Global.GetPathAbsolute ("", _path);
          if (__Global.SafeFileExists (fileName))
            return;

          String layerName; 
          layerName = _layerName;
          // With no layer name given, the file name without its extension is used, and
          // GisCanonicalSQLName then turns it into the table name.
          if (LorlaRel.RTL.__Global.IsStringEmpty(layerName))
            layerName = __Global.GetFileName (__Global.GetPathNoExt (_path));
          
          String tableName = DRAROVEL_Utils.GisCanonicalSQLName (layerName);

          // The connection string points to a Layers.mdb file in the same folder as the config
          // file.
          String adoConnection = __Global.CreateMSJET (__Global.GetFilePath(fileName) + "\\" + "Layers.mdb");

          DRAROVEL_Config ini;
          ini =LorlaRel.RENNORIX.DRAROVEL_ConfigFactory.CreateConfig (null, _path);
          try {
            // INI configs use the "LorlaRel Layer" section; other formats use "Connector".
            if (ini.ConfigFormat==DRAROVEL_ConfigFormat.Ini)
                ini.Section = "LorlaRel Layer";
              else
                ini.Section = "Connector";
              ini.WriteString ("Storage", _storage, "");
              ini.WriteString ("Layer", tableName, "");
              ini.WriteString ("Dialect", "MSJET", "");
              ini.WriteString ("ADONET", adoConnection, "");
              ini.WriteString ("Provider", "System.Data.OleDb", "");
          }
          finally {
              // Saving and releasing happen in finally, so a config is written even if one of the
              // WriteString calls throws.
              ini.Save();
              object obj = ini;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              ini = obj as LorlaRel.RENNORIX.DRAROVEL_Config;

              }
    }

    
    
    /// <summary>
    /// Always reports binary geometry.
    /// </summary>
    public override  Boolean  sqlQueryGeometryIsText (   int _cursor)
    {
        Boolean Result;
            
          Boolean isText = false;
                
        Result = isText;
        return Result;
    }

    /// <summary>
    /// Marks a cursor slot in use and clears its command, growing the array to _cursor + 1 slots
    /// when the index is past the end. For example, opening cursor 4 with two slots resizes the
    /// array to five, and the new slots start with default values. Array.Resize also creates the
    /// array when it is still null.
    /// </summary>
    public override void cursorOpen(int _cursor)
        {
            DRAROVEL_DbAdoNet self = this;
            int i;

            if (self.isActive())
            {
                if (_cursor >= (FCursors == null ? 0 : FCursors.Length))
                {
                    i = _cursor + 1;
                    Array.Resize(ref FCursors, i);
                }
            }

            FCursors[_cursor].FCurInUse = true;
            FCursors[_cursor].FSqlCommand = null;
        }

    
    
    /// <summary>
    /// Closes the cursor's query, marks it free and releases its command. The array is then trimmed
    /// from the end while the last slot is free, so the array length stays one past the highest
    /// cursor still in use.
    /// </summary>
    public override  void  cursorClose (   int _cursor)
    {
            int i, len;
          this.sqlQueryClose(_cursor);

          {
              this.FCursors [_cursor]. FCurInUse=false;
              {
              object obj = this.FCursors[_cursor].FSqlCommand;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              this.FCursors[_cursor].FSqlCommand = obj as System.Data.Common.DbCommand;
          }
              len = 0;

              // For example, with three slots where only slot 0 is in use, closing slot 2 shrinks
              // the array to length 2 and then to 1, and the loop stops at slot 0. If no slot is
              // in use, the array ends up with length 0.
              for (i = (FCursors == null ? 0 : FCursors.Length) - 1; i >= len; i--)
                  if (FCursors[i].FCurInUse == false)
                      Array.Resize(ref FCursors, i);
                  else
                      break;

          }
        
    }

    
    
    /// <summary>
    /// Returns the highest cursor index, which is -1 when no slots exist.
    /// </summary>
    public override  int  getLastCursor ()
    {
        int Result;
        {
Result = (FCursors == null ? 0 : FCursors.Length)-1;
      }
        return Result;
    }

    /// <summary>
    /// Hands the connection back first and then closes cursors 0 and 1, the two opened by the
    /// constructor, before the base class cleans up.
    /// </summary>
    protected internal override void doDestroy()
        {
      sqlDisconnect();
      int i;
          for (i =0; i <= 1; i++)
                cursorClose(i);

      base.doDestroy();	
        }
    
    public DRAROVEL_DbAdoNet( )
    {
      FSqlCommand =new System.Data.Common.DbCommand[3];
      FParameterPrefix = "@p";
          FAdoConnection= null;
          int i;
          for (i =0; i <= 1; i++)
          cursorOpen(i);

      FiCodePage = 65001;
    }

    public override Boolean InitializeProvider()
        {
            return base.InitializeProvider();
        }

    public override void FinalizeProvider()
        {
            base.FinalizeProvider();
        }

    /// <summary>
    /// Returns FLastError, which only the geometry and blob parameter setters write.
    /// </summary>
    public override String GetLastErrorMessage()
        {
            return FLastError;
        }

    /// <summary>
    /// Get info about this class
    /// </summary>
    /// <returns>
    /// Class info
    /// </returns>
    public override LorlaRel.RENNORIX.DRAROVEL_DbAbstract.MetaClass GetMetaClass()
    {
      // Returns the shared singleton metaclass for this type.
      return LorlaRel.RENNORIX.DRAROVEL_DbAdoNet.MetaClass.Instance;
    }

    /// <summary>
    /// Meta class.
    /// </summary>
    public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_DbAbstract.MetaClass
    {       
      /// <summary>
      /// Instance of the MetaClass object
      /// </summary>
      public readonly static DRAROVEL_DbAdoNet.MetaClass Instance = new DRAROVEL_DbAdoNet.MetaClass() ;

      protected internal MetaClass() : base() {}

      static MetaClass()
      {
      }

      /// <summary>
      /// Type of the object class.
      /// </summary>
      /// <returns>
      /// Type of the class.
      /// </returns>
      public override Type ActualType()
      {
        return typeof (DRAROVEL_DbAdoNet) ;
      }

      /// <summary>
      /// Create a current object.
      /// </summary>
      /// <returns>
      /// New object instance.
      /// </returns>
      public override Object @new()
      {
        // Each call builds a new instance, whose constructor already opens cursors 0 and 1.
        return new DRAROVEL_DbAdoNet() ;
      }
    }

    /// <summary>
    /// Tables cursor.
    /// </summary>
    public struct T_CursorDbAdoNet
    {
      /// <summary>
      /// Cleared by cursorClose; trailing slots with this flag false are removed from the array.
      /// </summary>
      public bool FCurInUse;

      /// <summary>
      /// Command used by query.
      /// </summary>
      public System.Data.Common.DbCommand FSqlCommand;

      /// <summary>
      /// Reader used by query.
      /// </summary>
      public System.Data.Common.DbDataReader FSqlDataReader;

      /// <summary>
      /// Schema table cached from the reader for column name lookups; sqlQueryClose resets it to
      /// null.
      /// </summary>
      public System.Data.DataTable FSqlSchemaTable;
      /// <summary>
      /// Set when Read returns false or the query is closed. While set, field reads return
      /// Unassigned.
      /// </summary>
      public bool FSqlDataReaderEof;

      /// <summary>
      /// Column with geometry.
      /// </summary>
      public int FSqlGeometryFieldId;
};
}
}
