/*
 * Wraps one native statement handle from preparation to cleanup. The constructor prepares SQL text
 * and reads its statement type. Execute runs the statement, and for type 1 with a zero status
 * DescribeColumns builds Columns, giving each column unmanaged row buffers through DefineColumn.
 * Fetch fills those buffers in blocks of FetchSize rows and moves CurrentRow through them.
 * GetValue, GetGeometry and GetBlobStream decode the current row's slot of one column. Parameters
 * are created by AddParam, bound by BindParam and used by ExecuteBatch, and doDestroy releases
 * descriptors, lists and the handle.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace Internal
{
	/// <summary>
	/// Owns native handles and unmanaged per-column buffers, all of which are released in the
	/// doDestroy override below.
	/// </summary>
	internal class OciStatement : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{   
		/// <summary>
		/// Supplies xNqv, hNqO, vNqU, gNwW and the wNwe flag used by the native calls here;
		/// doDestroy does not release it.
		/// </summary>
		internal kLa Connection;
        /// <summary>
        /// Allocated and prepared in the constructor only for non-empty SQL text and left zero
        /// otherwise, which Execute and ExecuteBatch test before running.
        /// </summary>
        internal IntPtr StatementHandle;
        /// <summary>
        /// Copied from Connection.vNqU in the constructor, so it is the connection's handle and is
        /// not released by doDestroy.
        /// </summary>
        internal IntPtr ErrorHandle;
        /// <summary>
        /// Starts at 8 and is cleared to 0 by the constructor when StatementType is not 1; Execute
        /// passes it unchanged, while ExecuteBatch uses its own mode instead.
        /// </summary>
        internal uint ExecuteMode;
        /// <summary>
        /// Read once from the prepared handle; 1 is the only type for which Execute describes
        /// columns.
        /// </summary>
        internal ushort StatementType;
        /// <summary>
        /// Holds gLy entries in result order, indexed by GetValue, GetGeometry and GetBlobStream;
        /// doDestroy frees each entry itself before freeing the list.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<System.Object> Columns;
        /// <summary>
        /// CL7 entries appended by AddParam, searched by FindParam and walked by ExecuteBatch;
        /// doDestroy frees each one before the list.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<System.Object> Params;
        /// <summary>
        /// Rows per block, 200 by default. DefineColumn sizes every column buffer from it, and
        /// Fetch, FreeAllGeometryObjects and doDestroy iterate by it, so it must not change once
        /// columns are defined.
        /// </summary>
        internal int FetchSize;
        internal int PrefetchSize;
        internal int RowCount;
        /// <summary>
        /// Count of valid rows in the current block: the requested count after a zero fetch status,
        /// or the value of attribute 197 after status 100.
        /// </summary>
        internal int FetchedRows;
        /// <summary>
        /// Set to -1 by Execute so that the next Fetch performs a native fetch; the readers use it
        /// as the row offset into every column buffer.
        /// </summary>
        internal int CurrentRow;
        internal bool Eof = false;
        /// <summary>
        /// One instance reused by every GetGeometry call, which overwrites its fields and returns
        /// it, so an earlier result changes after the next call.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_SdoGeometry Geometry;
        internal bool AutoCommit;
        /// <summary>
        /// Holds Columns indexes, stored as strings, of columns whose rNkE is gLD_SdoGeometry;
        /// FreeGeometryObjects turns them back into integers with StrToInt.
        /// </summary>
        internal LorlaRel.RTL.TStringList GeometryColumns;

        /// <summary>
        /// Asks Connection.lNqj to fill a fresh gLy for positions 0, 1, 2 and so on until it
        /// returns false. Each name in ENks is made unique against the columns already added, then
        /// the column is appended, bound by DefineColumn, and its index recorded when rNkE marks a
        /// geometry.
        /// </summary>
        protected internal void DescribeColumns(
        )
        {
            int k ;
            gLy column ;
            String s ;
            int j ;
            object obj ;

            k = 0  ;
            // The only exit is a false return from lNqj; the gLy made for that failed position was
            // never added, so it is freed here.
            for ( ; ; ) {
              column = new gLy() ;
              if ( Connection.lNqj( StatementHandle , 4 , k , column ) ) {
                s = column.ENks ;
                j = 1 ;
                // The suffix counter restarts at 1 for each column and rises until FindColumn
                // returns -1; three columns named ID become ID, ID_1 and ID_2.
                while ( this.FindColumn( s ) >= 0 )                  {
                  s = column.ENks + "_" + LorlaRel.RTL.__Global.IntToStr( j ) ;
                  ++j ;
                }
                if ( s != column.ENks )                  column.ENks = s ;
                // j is reused to hold the index that Add returns, and that index is what
                // GeometryColumns stores.
                j = Columns.Add( column ) ;
                DefineColumn( column ) ;
                if ( column.rNkE == lLM.gLD_SdoGeometry )                  GeometryColumns.Add( LorlaRel.RTL.__Global.IntToStr( j ) ) ;
              }
              else {
                obj = column ;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                break ;
              }
              k = k + 1 ;
            }
        }

        /// <summary>
        /// Allocates storage for FetchSize rows: qNkR gets XNkC bytes per row and FNkn one
        /// pointer-sized slot per row, and QV3 zeroes both. The column kind then chooses the value
        /// address, buffer size and length array. tbI creates the define handle for position iNkq,
        /// eb1 adds object details for object-like and ref kinds, gbY receives the buffer size and
        /// pointer size, and DNko keeps the handle.
        /// </summary>
        unsafe protected internal void DefineColumn(
              gLy column
        )
        {
            IntPtr define;
            UInt16 externalType;
            UInt16 bufferSize;
            IntPtr valuePtr;
            IntPtr lengthPtr;
            IntPtr indicatorPtr;
            IntPtr descriptor;
            int row;

            externalType = ( UInt16 )GetExternalType( column.zNkw, column.rNkE );
            // Example: XNkC 22 and FetchSize 200 give a 4400-byte value buffer, and on a 64-bit
            // process a 1600-byte indicator buffer.
            column.qNkR = System.Runtime.InteropServices.Marshal.AllocHGlobal( column.XNkC * FetchSize );
            column.FNkn = System.Runtime.InteropServices.Marshal.AllocHGlobal( sizeof( IntPtr ) * FetchSize );
            LorlaRel.RENNORIX.__Global.QV3( column.qNkR, column.XNkC * FetchSize, 0 );
            LorlaRel.RENNORIX.__Global.QV3( column.FNkn, sizeof( IntPtr ) * FetchSize, 0 );
            // Only the raw kinds supply a length array; every other kind passes a zero length
            // pointer to tbI.
            lengthPtr = ( IntPtr )0;
            // The indicator address defaults to the start of FNkn; named types pass zero instead.
            indicatorPtr = column.FNkn;
            bufferSize = column.XNkC;

            switch( column.zNkw )
            {
                  case lLM.gLD_Object :
                  case lLM.gLD_Ref :
                  case lLM.gLD_VArray :
                  case lLM.gLD_NestedTable :
                        // Object, ref and collection kinds pass no value address to tbI; qNkR
                        // reaches the native layer through the eb1 call after the define.
                        valuePtr = ( IntPtr )0;
                        break ;
                  case lLM.gLD_NamedType :
                        valuePtr = ( IntPtr )0;
                        indicatorPtr = ( IntPtr )0;
                        break ;
                  case lLM.gLD_Raw :
                  case lLM.gLD_VarRaw :
                        // Raw data starts two bytes into the first slot, and tNk8 is a
                        // 2-byte-per-row array passed as the length pointer; for VarRaw the size
                        // passed becomes tNku + 2, e.g. 100 becomes 102.
                        valuePtr = column.qNkR + 2;
                        column.tNk8 = System.Runtime.InteropServices.Marshal.AllocHGlobal( 2 * FetchSize );
                        lengthPtr = column.tNk8;
                        if ( column.zNkw == lLM.gLD_VarRaw )
                        {
                          bufferSize = ( UInt16 )( column.tNku + 2 );
                        }
                        break ;
                  case lLM.gLD_Blob :
                  case lLM.gLD_Clob :
                        // LOB columns hold one descriptor per row, made by zbm with code 50 and
                        // stored in qNkR at pointer-sized strides; doDestroy frees them through
                        // tbZ with the same code.
                        for ( row = 0; row <= FetchSize - 1; row = row + 1 )
                        {
                          descriptor = ( IntPtr )0;
                          LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.zbm( Connection.xNqv, ref descriptor, 50, 0, 0 ), ErrorHandle, Connection.wNwe );
                          System.Runtime.InteropServices.Marshal.WriteIntPtr( column.qNkR + ( row * sizeof( IntPtr ) ), descriptor );
                        }
                        valuePtr = column.qNkR;
                        break ;
                  case lLM.gLD_TimeStamp :
                  case lLM.gLD_TimeStampTZ :
                  case lLM.gLD_TimeStampLTZ :
                        // Timestamp kinds follow the same per-row descriptor pattern with code 68,
                        // which doDestroy also uses when freeing them.
                        for ( row = 0; row <= FetchSize - 1; row = row + 1 )
                        {
                          descriptor = ( IntPtr )0;
                          LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.zbm( Connection.xNqv, ref descriptor, 68, 0, 0 ), ErrorHandle, Connection.wNwe );
                          System.Runtime.InteropServices.Marshal.WriteIntPtr( column.qNkR + ( row * sizeof( IntPtr ) ), descriptor );
                        }
                        valuePtr = column.qNkR;
                        break ;
                  case lLM.gLD_BFile :
                  case lLM.gLD_CFile :
                        // File kinds use code 56 for both allocation here and release in
                        // doDestroy.
                        for ( row = 0; row <= FetchSize - 1; row = row + 1 )
                        {
                          descriptor = ( IntPtr )0;
                          LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.zbm( Connection.xNqv, ref descriptor, 56, 0, 0 ), ErrorHandle, Connection.wNwe );
                          System.Runtime.InteropServices.Marshal.WriteIntPtr( column.qNkR + ( row * sizeof( IntPtr ) ), descriptor );
                        }
                        valuePtr = column.qNkR;
                        break ;
                  default :
                        valuePtr = column.qNkR;
                        break ;
            }
            define = ( IntPtr )0;
            // The column position is passed as an unsigned value. As with every native status in
            // this class, the result goes through BVH together with ErrorHandle and the wNwe flag.
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.tbI( StatementHandle, ref define, ErrorHandle, ( UInt32 )(column.iNkq), valuePtr, bufferSize, externalType, indicatorPtr, lengthPtr, 0, 0 ), ErrorHandle, Connection.wNwe );
            // Object, collection and named kinds pass the type reference yNkk and the indicator
            // pointer to eb1; refs pass zero for both.
            switch( column.zNkw )
            {
                  case lLM.gLD_Object :
                  case lLM.gLD_VArray :
                  case lLM.gLD_NestedTable :
                  case lLM.gLD_NamedType :
                        LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.eb1( define, ErrorHandle, column.yNkk, column.qNkR, 0, indicatorPtr, 0 ), ErrorHandle, Connection.wNwe );
                        break ;
                  case lLM.gLD_Ref :
                        LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.eb1( define, ErrorHandle, 0, column.qNkR, 0, 0, 0 ), ErrorHandle, Connection.wNwe );
                        break ;
            }
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.gbY( define, ErrorHandle, bufferSize, ( UInt32 )( sizeof( IntPtr ) ), 0, 0 ), ErrorHandle, Connection.wNwe );
            column.DNko = define;
        }

        /// <summary>
        /// Maps a column or parameter kind to the numeric external type passed to tbI and Tbz. Only
        /// two kinds consult subType: Double with a BinaryDouble or BinaryFloat subtype gives 22
        /// instead of 4, and Long or LongNChar with a Char, NChar, String or WideString subtype
        /// gives 5 instead of 8. Kinds without a case, such as gLD_Byte, gLD_DateTime or
        /// gLD_SdoGeometry, return the initial 0.
        /// </summary>
        protected internal int GetExternalType(
              lLM fieldType,
              lLM subType
        )
        {
              
            int Result ;
            Result = 0  ;
            switch ( fieldType ) {
              case lLM.gLD_Char:
              case lLM.gLD_FixedChar:
              case lLM.gLD_NChar:
              case lLM.gLD_StringZ: {
                      Result = 5 ;
                    }
                    break ;
              case lLM.gLD_ShortInt:
              case lLM.gLD_LongInt:
              case lLM.gLD_Int: {
                      Result = 3 ;
                    }
                    break ;
              case lLM.gLD_Double: {
                      // Example: a gLD_Double column whose subType is gLD_BinaryFloat returns 22,
                      // while a plain gLD_Double column returns 4.
                      if ( ( subType == lLM.gLD_BinaryDouble ) || ( subType == lLM.gLD_BinaryFloat ) )
                      {
                        Result = 22 ;
                      }
                      else {
                        Result = 4 ;
                      }
                    }
                    break ;
              case lLM.gLD_Date: {
                      Result = 12 ;
                    }
                    break ;
              case lLM.gLD_LargeInt:
              case lLM.gLD_Bcd:
              case lLM.gLD_FmtBcd:
              case lLM.gLD_Number: {
                      Result = 6 ;
                    }
                    break ;
              case lLM.gLD_LongRaw: {
                      Result = 24 ;
                    }
                    break ;
              case lLM.gLD_Long:
              case lLM.gLD_LongNChar: {
                      // Example: gLD_Long with subType gLD_WideString returns 5, while gLD_Long
                      // with any other subtype returns 8.
                      if ( ( subType == lLM.gLD_Char ) || ( subType == lLM.gLD_NChar ) || ( subType == lLM.gLD_String ) || ( subType == lLM.gLD_WideString ) )
                      {
                        Result = 5 ;
                      }
                      else {
                        Result = 8 ;
                      }
                    }
                    break ;
              case lLM.gLD_Object:
              case lLM.gLD_VArray:
              case lLM.gLD_NestedTable:
              case lLM.gLD_NamedType: {
                      Result = 108 ;
                    }
                    break ;
              case lLM.gLD_Ref: {
                      Result = 110 ;
                    }
                    break ;
              case lLM.gLD_Raw:
              case lLM.gLD_VarRaw: {
                      Result = 23 ;
                    }
                    break ;
              case lLM.gLD_Cursor: {
                      Result = 116 ;
                    }
                    break ;
              case lLM.gLD_RowId: {
                      Result = 104 ;
                    }
                    break ;
              case lLM.gLD_Blob: {
                      Result = 113 ;
                    }
                    break ;
              case lLM.gLD_Clob:
              case lLM.gLD_NClob: {
                      Result = 112 ;
                    }
                    break ;
              case lLM.gLD_BFile: {
                      Result = 114 ;
                    }
                    break ;
              case lLM.gLD_CFile: {
                      Result = 115 ;
                    }
                    break ;
              case lLM.gLD_Label: {
                      Result = 106 ;
                    }
                    break ;
              case lLM.gLD_AnsiVarChar:
              case lLM.gLD_AnsiNVarChar: {
                      Result = 97 ;
                    }
                    break ;
              case lLM.gLD_VarChar: {
                      Result = 1 ;
                    }
                    break ;
              case lLM.gLD_TimeStamp: {
                      Result = 187 ;
                    }
                    break ;
              case lLM.gLD_TimeStampTZ: {
                      Result = 188 ;
                    }
                    break ;
              case lLM.gLD_TimeStampLTZ: {
                      Result = 232 ;
                    }
                    break ;
              case lLM.gLD_IntervalYM: {
                      Result = 189 ;
                    }
                    break ;
              case lLM.gLD_IntervalDS: {
                      Result = 190 ;
                    }
                    break ;
            }
            return Result;
        }

        /// <summary>
        /// Decodes one column's value for the current row. It returns Unassigned if either buffer
        /// was never allocated, and NullVar if the row's 16-bit indicator reads -1. Otherwise it
        /// reads the slot at qNkR + CurrentRow * XNkC according to zNkw, handing LargeInt, dates
        /// and LOBs to the static helpers through a ReadContext.
        /// </summary>
        unsafe protected internal object ReadColumnValue(
              gLy column,
              int arg1,
              int arg2
        )
        {
              
            ReadContext context;
            object Result ;
            IntPtr indicatorPtr;
            // The context carries this statement and the slot address so that the static readers
            // can reach ErrorHandle and Connection.
            context = new ReadContext();
            context.Statement = this;
            Result = LorlaRel.RTL.__Global.Unassigned(  );
            if ( !LorlaRel.RENNORIX.__Global.AssignedPtr( column.qNkR ) || !LorlaRel.RENNORIX.__Global.AssignedPtr( column.FNkn ) ) {
              return Result;
            }
            // Example: CurrentRow 3 with XNkC 22 puts the value 66 bytes into qNkR, while the
            // indicator uses a pointer-sized stride, 24 bytes on a 64-bit process.
            context.bufptr = column.qNkR + ( CurrentRow * ( int )column.XNkC );
            indicatorPtr = column.FNkn + ( CurrentRow * ( int )sizeof( IntPtr ) );
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( indicatorPtr ) && System.Runtime.InteropServices.Marshal.ReadInt16( indicatorPtr ) == -1 ) {
                Result = LorlaRel.RTL.__Global.NullVar(  );
                return Result;
            }
            switch( column.zNkw )
            {
                  // Fixed-width kinds are read straight from the slot with Marshal, in the
                  // process's byte order.
                  case lLM.gLD_Byte :
                      Result = System.Runtime.InteropServices.Marshal.ReadByte( context.bufptr );
                      break ;
                  case lLM.gLD_ShortInt :
                      Result = System.Runtime.InteropServices.Marshal.ReadInt16( context.bufptr );
                      break ;
                  case lLM.gLD_LongInt :
                      Result = System.Runtime.InteropServices.Marshal.ReadInt32( context.bufptr );
                      break ;
                  case lLM.gLD_Double :
                      // The eight bytes are reinterpreted as an IEEE double, without conversion
                      // through JbB.
                      Result = System.BitConverter.Int64BitsToDouble( System.Runtime.InteropServices.Marshal.ReadInt64( context.bufptr ) );
                      break ;
                  case lLM.gLD_LargeInt :
                      Result = ReadInt64( ref context );
                      break ;
                  case lLM.gLD_DateTime :
                  case lLM.gLD_Date :
                      Result = ReadDate( ref context );
                      break ;
                  // Character kinds are turned into strings by XV0, using tNku as the length and
                  // wNwe as its flag.
                  case lLM.gLD_Char :
                  case lLM.gLD_NChar :
                  case lLM.gLD_FixedChar :
                      if ( Connection.wNwe )
                      {
                        Result = LorlaRel.RENNORIX.__Global.XV0( context.bufptr, ( int )column.tNku, Connection.wNwe );
                      }
                      else {
                        Result = LorlaRel.RENNORIX.__Global.XV0( context.bufptr, ( int )column.tNku, Connection.wNwe );
                      }
                      break ;
                  case lLM.gLD_Clob :
                      Result = ReadClob( ref context );
                      break ;
                  case lLM.gLD_Blob :
                      // ReadBlob writes into Result by ref, so Result stays Unassigned when that
                      // method finds no data.
                      ReadBlob( ref context, ref Result );
                      break ;
                  case lLM.gLD_Long :
                      // Long columns are decoded as text only for Char or NChar subtypes; other
                      // subtypes, like any kind without a case, give NullVar.
                      if ( column.rNkE == lLM.gLD_Char || column.rNkE == lLM.gLD_NChar )
                      {
                        Result = LorlaRel.RENNORIX.__Global.XV0( context.bufptr, ( int )column.tNku, Connection.wNwe );
                      }
                      else {
                        Result = LorlaRel.RTL.__Global.NullVar(  );
                      }
                      break ;
                  default :
                      Result = LorlaRel.RTL.__Global.NullVar(  );
                      break ;
            }
            return Result;
        }

        /// <summary>
        /// For each index in GeometryColumns, reads the object pointer at qNkR + row * XNkC and
        /// hands that slot to FreeObject. The loop returns at the first listed column whose rNkE is
        /// not a geometry or whose buffers are unallocated, so columns after it are left untouched.
        /// </summary>
        unsafe protected internal void FreeGeometryObjects(
              int row
        )
        {
              
            IntPtr ptr;
            int i;
            gLy column ;

            for ( i = 0; i <= GeometryColumns.Count - 1; i = i + 1 )
            {
                column = ( gLy )Columns[ LorlaRel.RTL.__Global.StrToInt( GeometryColumns[ i ] ) ];
                if ( column.rNkE != lLM.gLD_SdoGeometry )
                {
                   return ;
                }
                if ( !LorlaRel.RENNORIX.__Global.AssignedPtr( column.qNkR ) || !LorlaRel.RENNORIX.__Global.AssignedPtr( column.FNkn ) )
                {
                    return ;
                }
                ptr = column.qNkR + ( row * column.XNkC );
                this.FreeObject( ptr );
            }
        }

        /// <summary>
        /// Frees the object whose address is stored at ptr, through lVN with code 2, and then
        /// zeroes the slot. A second call on the same slot finds zero and does nothing.
        /// </summary>
        unsafe protected internal void FreeObject(
              IntPtr ptr
        )
        {
              
            IntPtr obj;
            obj = System.Runtime.InteropServices.Marshal.ReadIntPtr( ptr );
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( obj ) )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.lVN( Connection.xNqv, Connection.vNqU, obj, 2 ), ErrorHandle, Connection.wNwe );
                System.Runtime.InteropServices.Marshal.WriteIntPtr( ptr, ( IntPtr )0 );
            }
        }

        /// <summary>
        /// Calls FreeGeometryObjects for every row index from 0 to FetchSize - 1, whatever number
        /// of rows the last fetch filled; Fetch calls it before fetching a new block.
        /// </summary>
        unsafe protected internal void FreeAllGeometryObjects(
        )
        {
              
            int row;

            for ( row = 0; row <= ( int )FetchSize - 1; row = row + 1 )
            {
                this.FreeGeometryObjects( row );
            }
        }

        /// <summary>
        /// Binds one CL7 and returns at once when YNqf is true. mNq4 sets the kind GNqo: Text gives
        /// NChar or Char depending on wNwe, and Point gives Object. Modes without a case keep the
        /// previous GNqo. After cNqK, the external type comes from GetExternalType with hNqR as the
        /// subtype. Tbz binds by the name jNqG, object kinds also go through HVW with gNwW, and ibO
        /// finishes with KNq8 and ANqr.
        /// </summary>
        unsafe internal void BindParam(
              CL7 param
        )
        {
              
            UInt16 externalType;
            IntPtr name;
            int status;
            IntPtr bind;
            int len = 0;

            if ( param.YNqf == true )
            {
                return ;
            }
            switch ( param.mNq4 )
            {
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.None :
                      param.GNqo = lLM.gLD_Unknown;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Text :
                      if ( Connection.wNwe )
                      {
                        param.GNqo = lLM.gLD_NChar;
                      }
                      else {
                        param.GNqo = lLM.gLD_Char;
                      }
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Int :
                      param.GNqo = lLM.gLD_Int;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Short :
                      param.GNqo = lLM.gLD_ShortInt;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Long :
                      param.GNqo = lLM.gLD_LongInt;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Int64 :
                      param.GNqo = lLM.gLD_LargeInt;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Double :
                      param.GNqo = lLM.gLD_Double;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Date :
                      param.GNqo = lLM.gLD_Date;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Clob :
                      param.GNqo = lLM.gLD_Clob;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Blob :
                      param.GNqo = lLM.gLD_Blob;
                      break ;
                  case LorlaRel.RENNORIX.DRAROVEL_OraBindMode.Point :
                      param.GNqo = lLM.gLD_Object;
                      break ;
            }
            param.cNqK(  );
            externalType = ( UInt16 )GetExternalType( param.GNqo, param.hNqR );
            bind = ( IntPtr )0;
            // HVl converts the name into an unmanaged buffer and sets len; gVT in the finally
            // block releases it even when the bind status raises through BVH.
            name = LorlaRel.RENNORIX.__Global.HVl( param.jNqG, ref len, Connection.wNwe );
            try
            {
                status = LorlaRel.RENNORIX.__Global.Tbz( StatementHandle, ref bind, ErrorHandle, name, len, param.QNqn, param.KNq8, externalType, param.KNqF, 0, 0, 0, 0, 0 );
                LorlaRel.RENNORIX.__Global.BVH( status, ErrorHandle, Connection.wNwe );
            }
            finally
            {
                LorlaRel.RENNORIX.__Global.gVT( name );
            }
            if ( param.GNqo == lLM.gLD_Object )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.HVW( bind, ErrorHandle, Connection.gNwW, param.QNqn, 0, param.KNqF, 0 ), ErrorHandle, Connection.wNwe );
            }
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.ibO( bind, ErrorHandle, ( UInt32 )param.KNq8, ( UInt32 )param.ANqr, ( UInt32 )param.KNq8, 0 ), ErrorHandle, Connection.wNwe );
        }

        /// <summary>
        /// Creates a CL7 attached to this statement and appends it to Params, which takes care of
        /// its release in doDestroy; binding is left to BindParam.
        /// </summary>
        unsafe internal CL7 AddParam(
        )
        {
            CL7 Result ;

            Result = new CL7( this );
            Params.Add( Result );
            return Result;
        }

        /// <summary>
        /// Releases resources in order: per-row descriptors for LOB, file and timestamp columns and
        /// objects held in Object columns; then each gLy and the Columns list; GeometryColumns;
        /// each CL7 and Params; Geometry; and finally the statement handle through abu with code 4,
        /// before the base cleanup runs. The descriptor loops count rows by FetchSize, as
        /// DefineColumn did when allocating them.
        /// </summary>
        unsafe protected internal override void doDestroy(
        )
        {
              
            int i ;
            int row ;
            IntPtr ptr;
            gLy column;
            int count ;
            lLM fieldType;
            int rowCount ;
            Object obj;

            if ( Columns != null )
            {
                count = Columns.Count - 1;
                i = 0 ;
                // This loop runs only when there is at least one column: count is raised to
                // Columns.Count so the do/while stops after the last index, and an empty list
                // skips it.
                if ( i <= count ) {
                  count ++  ;
                  do {
                    column = ( gLy )Columns[i];
                    fieldType = column.zNkw;
                    if ( ( fieldType == lLM.gLD_Clob ) || ( fieldType == lLM.gLD_Blob ) || ( fieldType == lLM.gLD_BFile ) || ( fieldType == lLM.gLD_CFile ) || ( fieldType == lLM.gLD_Object ) || ( fieldType == lLM.gLD_TimeStamp ) || ( fieldType == lLM.gLD_TimeStampTZ ) || ( fieldType == lLM.gLD_TimeStampLTZ ) )
                    {
                        rowCount = ( int )FetchSize - 1;
                        row = 0 ;
                        if ( row <= rowCount ) {
                          rowCount ++  ;
                          do {
                            // Descriptors and object pointers are read at pointer-sized strides
                            // from qNkR, matching how DefineColumn wrote them.
                            ptr = column.qNkR + ( row * ( int )sizeof( IntPtr ) );
                            fieldType = column.zNkw;
                            switch( fieldType )
                            {
                                  case lLM.gLD_Blob :
                                  case lLM.gLD_Clob :
                                      LorlaRel.RENNORIX.__Global.tbZ( System.Runtime.InteropServices.Marshal.ReadIntPtr( ptr ), 50 );
                                      break ;
                                  case lLM.gLD_BFile :
                                  case lLM.gLD_CFile :
                                      LorlaRel.RENNORIX.__Global.tbZ( System.Runtime.InteropServices.Marshal.ReadIntPtr( ptr ), 56 );
                                      break ;
                                  case lLM.gLD_TimeStamp :
                                  case lLM.gLD_TimeStampTZ :
                                  case lLM.gLD_TimeStampLTZ :
                                      LorlaRel.RENNORIX.__Global.tbZ( System.Runtime.InteropServices.Marshal.ReadIntPtr( ptr ), 68 );
                                      break ;
                                  // Object slots are freed through FreeObject, which also zeroes
                                  // each slot.
                                  case lLM.gLD_Object :
                                      FreeObject( ptr );
                                      break ;
                            }
                            row = row + 1;
                          } while( ! ( row == rowCount ) );
                        }
                    }
                    i = i + 1;
                  } while( ! ( i == count ) );
                }
                count = Columns.Count - 1;
                i = 0 ;
                if ( i <= count ) {
                  count ++  ;
                  do {
                    LorlaRel.RTL.__Global.FreeObjectNotNil( Columns[i] );
                    i = i + 1;
                  } while( ! ( i == count ) );
                }
                // FreeObject takes the list by ref, and the result is written back into the field,
                // so the field is not left pointing at the freed list.
                obj = Columns ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; Columns = (LorlaRel.RTL.TObjectList<System.Object>)obj ;
            }
            obj = GeometryColumns ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; GeometryColumns = (LorlaRel.RTL.TStringList)obj ;
            if ( Params != null )
            {
                count = Params.Count - 1;
                i = 0 ;
                if ( i <= count ) {
                  count ++  ;
                  do {
                    LorlaRel.RTL.__Global.FreeObjectNotNil( Params[i] );
                    i = i + 1;
                  } while( ! ( i == count ) );
                }
                obj = Params ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; Params = (LorlaRel.RTL.TObjectList<System.Object>)obj ;
            }
            obj = Geometry ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; Geometry = (LorlaRel.RENNORIX.DRAROVEL_SdoGeometry)obj ;
            // The handle is zeroed after abu so that no later AssignedPtr test sees it as
            // prepared.
            if ( StatementHandle != ( IntPtr )0 )
            {
                LorlaRel.RENNORIX.__Global.abu( StatementHandle, 4 );
                StatementHandle = ( IntPtr )0;
            }
            base.doDestroy(  );
        }

        /// <summary>
        /// Stores the connection and takes its error handle. With non-empty SQL it allocates the
        /// statement through KbE, prepares the text converted by HVl through PbS, and reads
        /// attribute 24 into StatementType; a type other than 1 clears ExecuteMode. Empty text
        /// leaves the handle zero and sets Eof. The lists, Geometry and defaults are set afterwards
        /// in both cases: FetchSize 200, PrefetchSize 100, AutoCommit true.
        /// </summary>
        unsafe public OciStatement(
              kLa _cfg,
              String s
        )
        {

            IntPtr attr;
            IntPtr text;
            int len = 0;

            Connection = _cfg;
            ExecuteMode = 8;
            ErrorHandle = Connection.vNqU;
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( s ) )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.KbE( Connection.xNqv, ref StatementHandle, 4, 0, 0 ), ErrorHandle, Connection.wNwe );
                text = LorlaRel.RENNORIX.__Global.HVl( s, ref len, Connection.wNwe );
                try
                {
                    LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.PbS( StatementHandle, ErrorHandle, text, ( UInt32 )( len ), ( UInt32 )( 1 ), 0 ), ErrorHandle, Connection.wNwe );
                }
                finally
                {
                    // The converted SQL text is released in finally even if the prepare status
                    // raises through BVH.
                    LorlaRel.RENNORIX.__Global.gVT( text );
                }
                // A 4-byte buffer receives the attribute; its 32-bit value is cut to 16 bits for
                // StatementType, and the buffer is freed in finally.
                attr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
                try
                {
                    LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.lbD( StatementHandle, 4, attr, 0, 24, ErrorHandle ), ErrorHandle, Connection.wNwe );
                    StatementType = ( UInt16 )System.Runtime.InteropServices.Marshal.ReadInt32( attr );
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal( attr );
                }
                if ( StatementType != 1 )
                {
                    ExecuteMode = 0;
                }
            }
            else
            {
                Eof = true;
            }
            Columns = new LorlaRel.RTL.TObjectList<System.Object>( false );
            Params = new LorlaRel.RTL.TObjectList<System.Object>( false );
            FetchSize = 200;
            PrefetchSize = 100;
            RowCount = 0;
            AutoCommit = true;
            Geometry = new LorlaRel.RENNORIX.DRAROVEL_SdoGeometry(  ) ;
            GeometryColumns = new LorlaRel.RTL.TStringList(  ) ;
        }

        /// <summary>
        /// Resets the cursor (CurrentRow -1, FetchedRows 0, Eof false) and runs Wb4 with the given
        /// iteration count and ExecuteMode. Without a statement handle it returns 0 with Eof set. A
        /// zero status on statement type 1 leads to DescribeColumns; any other status or type sets
        /// Eof. The raw status is returned without going through BVH.
        /// </summary>
        unsafe public int Execute(
              int iterations
        )
        {
            int Result ;

            CurrentRow = -1;
            FetchedRows = 0;
            Eof = false;
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( StatementHandle ) )
            {
                Result = LorlaRel.RENNORIX.__Global.Wb4( Connection.hNqO, StatementHandle, ErrorHandle, ( UInt32 )( iterations ), 0, 0, 0, ExecuteMode );
            }
            else {
                Eof = true;
                Result = 0;
                return Result;
            }
            if ( ( Result == 0 ) && ( StatementType == 1 ) )
            {
                this.DescribeColumns(  );
            }
            else
            {
                Eof = true;
            }
            return Result;
        }

        /// <summary>
        /// Runs the statement with mode 32 when AutoCommit is set and 0 otherwise, without using
        /// ExecuteMode. Only for a zero status, a positive iteration count and AutoCommit off does
        /// it call xNqy(row) on every Clob or Blob parameter for each row, then Connection.mNqL
        /// once if any call was made. Example: 3 iterations with one Blob parameter make xNqy(0),
        /// xNqy(1), xNqy(2) and then mNqL.
        /// </summary>
        unsafe public int ExecuteBatch(
              int iterations
        )
        {
              
            int mode;
            int row;
            int rowCount;
            CL7 param;
            bool written;
            int Result = 0;

            if ( AutoCommit )
            {
                mode = 32;
            }
            else {
                mode = 0;
            }
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( StatementHandle ) )
            {
                Result = LorlaRel.RENNORIX.__Global.Wb4( Connection.hNqO, StatementHandle, ErrorHandle, ( UInt32 )( iterations ), 0, 0, 0, ( UInt32 )( mode ) );
            }
            if ( ( Result == 0 && iterations > 0 ) && !AutoCommit )
            {
                written = false;
                rowCount = iterations - 1;
                row = 0 ;
                if ( row <= rowCount ) {
                  rowCount ++  ;
                  do {
                    // As in doDestroy, count is raised so the do/while covers indexes 0 to
                    // Params.Count - 1, and an empty Params skips the inner loop.
                    int count = Params.Count - 1;
                    int i = 0 ;
                    if ( i <= count )
                    {
                        count ++;
                        do {

                        param = ( CL7 )Params[i];
                        switch( param.GNqo )
                        {
                              case lLM.gLD_Clob :
                              case lLM.gLD_Blob :
                                  param.xNqy( row );
                                  written = true;
                                  break ;
                        }

                          i ++;
                        } while ( i != count );
                    }

                    row = row + 1;
                  } while( ! ( row == rowCount ) );
                }
                if ( written )
                {
                    Connection.mNqL(  );
                }
            }
            return Result;
        }

        /// <summary>
        /// Performs a native fetch through Mbc only when Eof is false and either CurrentRow is -1
        /// or it sits on the last buffer slot, FetchSize - 1; otherwise it just moves CurrentRow
        /// forward. Status 0 sets FetchedRows to rows, status 100 reads attribute 197 instead, and
        /// any other status sets Eof and goes through BVH. After a native fetch CurrentRow restarts
        /// at 0.
        /// </summary>
        unsafe public int Fetch(
              int rows,
              UInt16 orientation
        )
        {
              
            int fetched;
            IntPtr attr;
            int Result = 0;

            if ( !Eof && ( CurrentRow >= 0 ? CurrentRow == ( FetchSize - 1 ) : true ) )
            {
                // Geometry objects of the previous block are freed only when its last fetched row
                // was reached.
                if ( CurrentRow == ( FetchedRows - 1 ) )
                {
                    this.FreeAllGeometryObjects(  );
                }
                Result = LorlaRel.RENNORIX.__Global.Mbc( StatementHandle, Connection.vNqU, ( UInt32 )( rows ), orientation, 0, 0 );
                if ( ( Result == 100 ) || ( Result == 0 ) )
                {
                    if ( Result == 100 )
                    {
                        // A pointer-sized buffer receives the row-count attribute, which is read
                        // as a 32-bit integer, and the buffer is freed in finally.
                        attr = System.Runtime.InteropServices.Marshal.AllocHGlobal( sizeof( IntPtr ) );
                        try
                        {
                            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.lbD( StatementHandle, 4, attr, 0, 197, ErrorHandle ), ErrorHandle, Connection.wNwe );
                            fetched = System.Runtime.InteropServices.Marshal.ReadInt32( attr );
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal( attr );
                        }
                        FetchedRows = fetched;
                    }
                    else {
                        FetchedRows = rows;
                    }
                }
                else {
                    Eof = true;
                    LorlaRel.RENNORIX.__Global.BVH( Result, ErrorHandle, Connection.wNwe );
                }
                CurrentRow = 0;
            }
            else {
                CurrentRow = CurrentRow + 1;
            }
            // Example: rows 200 and a final block of 50 rows give FetchedRows 50; later calls move
            // CurrentRow up, and at 50 Eof turns true, after rows 0 to 49 were available. A full
            // block never sets Eof here.
            Eof = ( CurrentRow == FetchedRows ) && ( FetchedRows != rows );
            return Result;
        }

        /// <summary>
        /// Fills the shared Geometry from the current row of column index and returns it. It
        /// returns null for an index out of range, unallocated buffers, rNkE other than
        /// gLD_SdoGeometry, a row indicator of -1, an sNk0 of -1, or a zero object pointer. The
        /// indicator slot points to an SLc structure and the value slot to a tLF structure, and the
        /// per-attribute indicators decide which of GType, Srid, Point, ElemInfo and Coords are
        /// read.
        /// </summary>
        unsafe public Object GetGeometry(
              int index
        )
        {
              
            IntPtr valuePtr;
            IntPtr indicatorPtr;
            gLy column;
            tLF obj;
            SLc ind;
            int elemCount = 0;
            int coordCount = 0;
            int i;
            int exists = 0;
            Int64 gtype ;
            Int64 srid ;
            Int64 value ;
            IntPtr elem ;
            IntPtr elemInd ;
            double z ;
            Object Result ;

            elem = default(IntPtr);
            z = 0;
            Result = null  ;
            if ( ( index >= 0 ) && ( index < Columns.Count ) )
            {
                column = (gLy)Columns[index];
            }
            else {
                return Result;
            }
            if ( !LorlaRel.RENNORIX.__Global.AssignedPtr( column.qNkR ) || !LorlaRel.RENNORIX.__Global.AssignedPtr( column.FNkn ) )
            {
                return Result;
            }
            if ( column.rNkE != lLM.gLD_SdoGeometry )
            {
                return Result;
            }
            valuePtr = column.qNkR + ( CurrentRow * column.XNkC );
            indicatorPtr = column.FNkn + ( CurrentRow * ( int )sizeof( IntPtr ) );
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( indicatorPtr ) && System.Runtime.InteropServices.Marshal.ReadInt16( indicatorPtr ) == -1 )
            {
                return Result;
            }
            ind = (SLc)System.Runtime.InteropServices.Marshal.PtrToStructure( System.Runtime.InteropServices.Marshal.ReadIntPtr( indicatorPtr ), typeof(SLc) );
            if ( ind.sNk0 == -1 )
            {
                return Result;
            }
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( System.Runtime.InteropServices.Marshal.ReadIntPtr( valuePtr ) ) )
            {
                obj = (tLF)System.Runtime.InteropServices.Marshal.PtrToStructure( System.Runtime.InteropServices.Marshal.ReadIntPtr( valuePtr ), typeof(tLF) );
            }
            else {
                return Result;
            }
            // ------------------- SDO_GTYPE
            gtype = 0 ;
            // When an attribute indicator is nonzero the defaults remain, GType 0 and Srid -1;
            // otherwise JbB reads an 8-byte value with flag 2 into the Int64.
            srid = -1 ;
            if ( ind.FNk6 == 0 )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.JbB( ErrorHandle, LorlaRel.RENNORIX.__Global.JV9( obj.JNkQ.oNki, 0 ), 8, 2, ref gtype ), ErrorHandle, Connection.wNwe );
            }
            Geometry.GType = ( int )(gtype);
            if ( ind.WNkl == 0 )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.JbB( ErrorHandle, LorlaRel.RENNORIX.__Global.JV9( obj.XNke.oNki, 0 ), 8, 2, ref srid ), ErrorHandle, Connection.wNwe );
            }
            Geometry.Srid = ( int )(srid);
            // ------------------- POINT
            if ( ( ind.mNkT.DNkA == 0 ) && ( ind.mNkT.XNkg == 0 ) && ( ind.mNkT.BNkb == 0 ) )
            {
              // The point is read only when the DNkA, XNkg and BNkb indicators are all zero; Z is
              // read only when uNkV is zero and is 0 otherwise, and M is set to 0.
              z = 0;
              if ( ( ind.mNkT.XNkg == 0 ) )
              {
                LorlaRel.RENNORIX.__Global.obJ( ErrorHandle, LorlaRel.RENNORIX.__Global.JV9( obj.fNkX.INkt.oNki, 0 ), 8, ref z );
              }
              Geometry.Point.X = z;
              z = 0;
              if ( ( ind.mNkT.BNkb == 0 ) )
              {
                LorlaRel.RENNORIX.__Global.obJ( ErrorHandle, LorlaRel.RENNORIX.__Global.JV9( obj.fNkX.uNkW.oNki, 0 ), 8, ref z );
              }
              Geometry.Point.Y = z;
              if ( ( ind.mNkT.uNkV == 0 ) )
              {
                LorlaRel.RENNORIX.__Global.obJ( ErrorHandle, LorlaRel.RENNORIX.__Global.JV9( obj.fNkX.TNkN.oNki, 0 ), 8, ref z );
                Geometry.Point.Z = z;
              }
              else {
                Geometry.Point.Z = 0;
              }
              Geometry.Point.M = 0;
              Geometry.HasPoint = true;
            }
            else
            {
                // Without a point, HasPoint is false and Point is replaced by a zero point from
                // GisPoint3D.
                Geometry.HasPoint = false;
                Geometry.Point = LorlaRel.RENNORIX.__Global.GisPoint3D( 0, 0, 0, 0 );
            }
            // ------------------- ELEM_INFO
            if ( ind.KNk9 == 0 )
            {
                // AbL gives the element count, ElemInfo is resized to it, and each element fetched
                // by Xbv is read by JbB as a 4-byte integer. When this indicator is nonzero,
                // ElemInfo and ElemInfoLen keep whatever the previous call left.
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.AbL( Connection.xNqv, ErrorHandle, obj.iNk3, ref elemCount ), ErrorHandle, Connection.wNwe );
                Geometry.ElemInfoLen = elemCount;
                Array.Resize<int>( ref Geometry.ElemInfo, elemCount );
                value = ( Int64 )0;
                for ( i = 0; i <= elemCount - 1; i++ )
                {
                    elemInd = ( IntPtr )0;
                    LorlaRel.RENNORIX.__Global.Xbv( Connection.xNqv, ErrorHandle, obj.iNk3, i, ref exists, ref elem, ref elemInd );
                    LorlaRel.RENNORIX.__Global.JbB( ErrorHandle, elem, 4, 0, ref value );
                    Geometry.ElemInfo[i] = ( int )(value);
                }
            }
            // ------------------- COORD
            if ( ind.FNkM == 0 )
            {
                // Coords follows the same pattern with 8-byte doubles read by obJ; a nonzero
                // indicator likewise leaves Coords and CoordsLen from the previous call.
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.AbL( Connection.xNqv, ErrorHandle, obj.tNkK, ref coordCount ), ErrorHandle, Connection.wNwe );
                Geometry.CoordsLen = coordCount;
                Array.Resize<double>( ref Geometry.Coords, coordCount );
                for ( i = 0; i <= coordCount - 1; i++ )
                {
                    elemInd = ( IntPtr )0;
                    LorlaRel.RENNORIX.__Global.Xbv( Connection.xNqv, ErrorHandle, obj.tNkK, i, ref exists, ref elem, ref elemInd );
                    LorlaRel.RENNORIX.__Global.obJ( ErrorHandle, elem, 8, ref  z );
                    Geometry.Coords[i] = z;
                }
            }
            Result = Geometry;
            return Result;
        }

        /// <summary>
        /// Returns a new MemoryStream positioned at 0 with the whole Blob of the current row. The
        /// stream is empty for an index out of range, unallocated buffers, zNkw other than
        /// gLD_Blob, a row indicator of -1, a zero Ubj status or a zero length from obP. Data
        /// passes from db2 into an unmanaged buffer, then to a byte array and then to the stream;
        /// the buffer is freed in finally.
        /// </summary>
        unsafe public System.IO.Stream GetBlobStream(
              int index
        )
        {
              
            IntPtr valuePtr;
            IntPtr indicatorPtr;
            gLy column;
            int status = 0;
            uint length = 0;
            uint amount;
            IntPtr locator;
            IntPtr buffer;
            byte[] bytes;
            System.IO.Stream Result = new System.IO.MemoryStream();

            bytes = null;
            if ( ( index >= 0 ) && ( index < Columns.Count ) )
            {
                column = (gLy)Columns[index];
            }
            else {
                return Result;
            }
            if ( !LorlaRel.RENNORIX.__Global.AssignedPtr( column.qNkR ) || !LorlaRel.RENNORIX.__Global.AssignedPtr( column.FNkn ) )
            {
                return Result;
            }
            if ( column.zNkw != lLM.gLD_Blob )
            {
                return Result;
            }
            valuePtr = column.qNkR + ( CurrentRow * column.XNkC );
            indicatorPtr = column.FNkn + ( CurrentRow * ( int )sizeof( IntPtr ) );
            if ( LorlaRel.RENNORIX.__Global.AssignedPtr( indicatorPtr ) && System.Runtime.InteropServices.Marshal.ReadInt16( indicatorPtr ) == -1 )
            {
                return Result;
            }
            locator = System.Runtime.InteropServices.Marshal.ReadIntPtr( valuePtr );
            // Reading continues only when Ubj returns a nonzero status for the locator, the same
            // test that ReadBlob and ReadClob use.
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.Ubj( Connection.xNqv, ErrorHandle, locator, ref status ), ErrorHandle, Connection.wNwe );
            if ( status != 0 )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.obP( Connection.hNqO, ErrorHandle, locator, ref length ), ErrorHandle, Connection.wNwe );
                if ( length > 0 )
                {
                    amount = 0;
                    buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( ( int )( length ) );
                    try
                    {
                        // amount starts at 0, and length is passed as the buffer size, so the copy
                        // below always takes length bytes.
                        status = LorlaRel.RENNORIX.__Global.db2( Connection.hNqO, ErrorHandle, locator, ref amount, 1, buffer, length, 0, 0, 0, 0 );
                        int size = (int)(length); 
                        Array.Resize<byte>( ref bytes, size );
                        System.Runtime.InteropServices.Marshal.Copy(buffer,bytes,0,(int)length);
                        LorlaRel.RTL.TStreamExtender.WriteBuffer(Result,bytes,(int)length);
                        Result.Position = 0;
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer );
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Checks the index against Columns and hands off to ReadColumnValue; an index out of range
        /// gives Unassigned rather than an exception.
        /// </summary>
        unsafe public Object GetValue(
              int index,
              int arg1,
              int arg2
        )
        {
              
            Object Result ;

            if ( ( ( index >= 0 ) && ( index < Columns.Count ) ) )
            {
                Result = this.ReadColumnValue( (gLy)Columns[index], arg1, arg2 );
            }
            else
            {
                Result = LorlaRel.RTL.__Global.Unassigned(  );
            }
            return Result;
        }

        /// <summary>
        /// Scans Columns in order and returns the first index whose ENks matches s under
        /// CompareText, or -1; DescribeColumns keeps adding suffixes until it gets -1.
        /// </summary>
        unsafe public int FindColumn(
              String s
        )
        {
            int Result ;
            int i ;
            Result = -1;
            for ( i = 0; i <= ( Columns.Count - 1 ); i = i + 1 )
            {
                if ( LorlaRel.RTL.__Global.CompareText( ((gLy)Columns[i]).ENks, s ) == 0 )
                {
                    Result = i;
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Same linear search over Params, matching on jNqG and returning -1 when no parameter
        /// matches.
        /// </summary>
        unsafe public int FindParam(
              String s
        )
        {
            int Result ;
            int i ;
            Result = -1;
            for ( i = 0; i <= ( Params.Count - 1 ); i = i + 1 )
            {
                if ( LorlaRel.RTL.__Global.CompareText( ((CL7)Params[i]).jNqG, s ) == 0 )
                {
                    Result = i;
                    break;
                }
            }
            return Result;
        }
        /// <summary>
        /// Converts the 8 bytes at the slot through JbB with flag 2, the same call GetGeometry uses
        /// for GType and Srid, and sends its status through BVH.
        /// </summary>
        unsafe internal static System.Int64 ReadInt64(
              ref ReadContext context
        )
        {
              
            System.Int64 value ;
            System.Int64 Result ;

            value = 0;
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.JbB( context.Statement.ErrorHandle, context.bufptr, 8, 2, ref value ), context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
            Result = value;
            return Result;
        }

        /// <summary>
        /// Builds a date from 7 bytes. Bytes 0 and 1 give the year as Abs((b0 - 100) * 100 + b1 -
        /// 100), bytes 2 and 3 the month and day, and bytes 4 to 6 the hour, minute and second,
        /// each minus 1. Example: 120, 124, 3, 15, 11, 31, 1 gives 15 March 2024 at 10:30:00. For
        /// dates before 30 December 1899 the time is subtracted instead of added.
        /// </summary>
        unsafe internal static System.DateTime ReadDate(
              ref ReadContext context
        )
        {
              
            Byte[] DataArr ;
            System.DateTime DateValue ;
            System.DateTime TimeValue ;
            DataArr = null;
            System.Array.Resize<Byte>(ref DataArr,7);
            System.Runtime.InteropServices.Marshal.Copy(context.bufptr,DataArr,0,7);
            System.DateTime Result ;

            DateValue = LorlaRel.RTL.__Global.EncodeDate( ( UInt16 )LorlaRel.RTL.__Global.Abs( ( ( DataArr[0] - 100 ) * 100 ) + DataArr[1] - 100 ), DataArr[2], DataArr[3] );
            TimeValue = LorlaRel.RTL.__Global.EncodeTime( ( UInt16 )( DataArr[4] - 1 ), ( UInt16 )( DataArr[5] - 1 ), ( UInt16 )( DataArr[6] - 1 ), 0 );
            if ( DateValue < new System.DateTime(1899, 12, 30, 0, 0, 0, 0) )
            {
                Result = DateValue.AddHours( -TimeValue.Hour ).AddMinutes( -TimeValue.Minute ).AddSeconds( -TimeValue.Second );
            }
            else {
                Result = DateValue.AddHours( TimeValue.Hour ).AddMinutes( TimeValue.Minute ).AddSeconds( TimeValue.Second );
            }
            return Result;
        }

        /// <summary>
        /// Passed by ref to the static readers, giving them the owning statement and the address of
        /// the current slot.
        /// </summary>
        internal struct ReadContext
        {
            public OciStatement Statement ;
            unsafe public IntPtr bufptr ;
        }

        /// <summary>
        /// Reads the locator stored at the slot. When Ubj reports a nonzero status and obP a
        /// positive length, value becomes a variant array 0 to length-1 created with type code 5
        /// and filled from a db2 read through a temporary buffer, which is freed in finally. In
        /// every other case value stays as the caller passed it.
        /// </summary>
        unsafe internal static void ReadBlob(
              ref ReadContext context,
              ref Object value
        )
        {
              
            int status = 0;
            UInt32 length = 0;
            IntPtr locator;
            UInt32 amount;
            IntPtr buffer;
            locator = System.Runtime.InteropServices.Marshal.ReadIntPtr( context.bufptr );
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.Ubj( context.Statement.Connection.xNqv, context.Statement.ErrorHandle, locator, ref status ), context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
            if ( status != 0 )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.obP( context.Statement.Connection.hNqO, context.Statement.ErrorHandle, locator, ref length ), context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
                if ( length > 0 )
                {
                    value = LorlaRel.RTL.__Global.VarArrayCreate( new System.Int32 [] {0, (int)(length - 1)}, 5 );
                    amount = 0;
                    buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( ( int )( length ) );
                    try
                    {
                        status = LorlaRel.RENNORIX.__Global.db2( context.Statement.Connection.hNqO, context.Statement.ErrorHandle, locator, ref amount, 1, buffer, length, 0, 0, 0, 0 );
                        LorlaRel.RTL.__Global.VarFromPtr( value, buffer, ( int )( length ) );
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer );
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Clob text for the slot's locator, or an empty string when Ubj's status is
        /// zero, the length is 0, or db2 leaves amount at 0. With wNwe set, the buffer is twice
        /// length bytes and charset 1000 is passed; otherwise it is length bytes with charset 0.
        /// Example: length 10 with wNwe gives a 20-byte buffer.
        /// </summary>
        unsafe internal static System.String ReadClob(
              ref ReadContext context
        )
        {
              
            int status = 0;
            UInt32 bufferSize;
            UInt32 length = 0;
            IntPtr locator;
            IntPtr buffer;
            UInt16 charsetId;
            UInt32 amount;
            System.String Result ;
            locator = System.Runtime.InteropServices.Marshal.ReadIntPtr( context.bufptr );
            LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.Ubj( context.Statement.Connection.xNqv, context.Statement.ErrorHandle, locator, ref status ), context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
            if ( status != 0 )
            {
                LorlaRel.RENNORIX.__Global.BVH( LorlaRel.RENNORIX.__Global.obP( context.Statement.Connection.hNqO, context.Statement.ErrorHandle, locator, ref length ), context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
                if ( length > 0 )
                {
                    amount = 0;
                    if ( context.Statement.Connection.wNwe )
                    {
                        charsetId = 1000;
                        bufferSize = ( UInt32 )( ( UInt32 )( length ) * 2 );
                    }
                    else {
                        charsetId = 0;
                        bufferSize = length;
                    }
                    buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal( ( int )( bufferSize ) );
                    try
                    {
                        // amount is set to length before db2, and its value after the call is the
                        // count given to XV0.
                        amount = length;
                        status = LorlaRel.RENNORIX.__Global.db2( context.Statement.Connection.hNqO, context.Statement.ErrorHandle, locator, ref amount, 1, buffer, bufferSize, 0, 0, charsetId, 0 );
                        // Status 99 is the one result exempted from BVH, so reading continues with
                        // the amount db2 reported.
                        if ( status != 99 )
                        {
                            LorlaRel.RENNORIX.__Global.BVH( status, context.Statement.ErrorHandle, context.Statement.Connection.wNwe );
                        }
                        if ( amount > 0 )
                        {
                            Result = LorlaRel.RENNORIX.__Global.XV0( buffer, ( int )( amount ), context.Statement.Connection.wNwe );
                        }
                        else {
                            Result = "" ;
                        }
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal( buffer );
                    }
                }
                else {
                    Result = "" ;
                }
            }
            else {
                Result = "" ;
            }
            return Result;
        }
	}   
}
