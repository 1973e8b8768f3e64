/*
 * Wraps one OCI statement handle through its life: the constructor prepares the SQL and reads its
 * statement type, Execute or ExecuteNonQuery run it, and for a SELECT the first successful Execute
 * describes the columns and defines per-column fetch buffers with FFetchRows slots each. Fetch
 * fills a block of rows from the server and then advances FRecordIdx one row per call until the
 * block is used up. FieldValue, GetBlob and GetGeometry read the row at FRecordIdx by offsetting
 * into those buffers. Parameters are created with addParam and bound with bindParam before
 * execution. doDestroy releases the per-row descriptors, the field and parameter lists and the
 * statement handle.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Represents SQL statement or PL/SQL block.
	/// </summary>
	internal class TOCI_Command : DRAROVEL_ObjectDisposable
	{
		#region Internal
		/// <summary>
		/// Source of the environment, service context, error handle and Unicode flag used by every
		/// OCI call here.
		/// </summary>
		internal TOCI_Connection FConnection;
		/// <summary>
		/// Statement handle; stays zero when the SQL text was empty, and Execute then reports end
		/// of data without calling OCI.
		/// </summary>
		internal IntPtr hStmt;
		/// <summary>
		/// Taken from the connection in the constructor, so errors from this command are read from
		/// the connection's error handle.
		/// </summary>
		internal IntPtr hError;
		/// <summary>
		/// Execute mode: scrollable read-only for SELECT statements, reset to 0 for every other
		/// statement type.
		/// </summary>
		internal uint FStmtMode;
		/// <summary>
		/// OCI statement type read right after prepare; Execute only describes fields when it is a
		/// SELECT.
		/// </summary>
		internal ushort FStmtType;
		/// <summary>
		/// One TFieldDesc per select-list column in position order; list indexes are the column
		/// numbers taken by FieldValue, GetBlob and GetGeometry.
		/// </summary>
		internal TObjectList<Object> FFields;
		internal TObjectList<Object> FParams;
		/// <summary>
		/// Number of row slots in every defined column buffer; set to 200 in the constructor and
		/// used for allocation, freeing and the Fetch refill test.
		/// </summary>
		internal Int32 FFetchRows;
		internal Int32 FDMLSize;
		internal Int32 FDMLIndex;
		/// <summary>
		/// Rows delivered by the most recent server fetch; Fetch compares FRecordIdx with it to
		/// detect end of data.
		/// </summary>
		internal Int32 FLastFetched;
		/// <summary>
		/// Current row within the fetched block; -1 after Execute so the next Fetch goes to the
		/// server.
		/// </summary>
		internal Int32 FRecordIdx;
		internal bool FEof;
		/// <summary>
		/// Single geometry object reused by GetGeometry; each call overwrites the previous result.
		/// </summary>
		internal DRAROVEL_SdoGeometry FSDOGeometry;
		internal bool FCmmitOnExec;
		/// <summary>
		/// Indexes into FFields of SDO geometry columns, stored as decimal strings; freeData walks
		/// it to free per-row objects.
		/// </summary>
		internal TStringList FObjectFields;

		/// <summary>
		/// Command and buffer position of a field value being read.
		/// </summary>
		internal struct FieldBuffer
		{
			/// <summary>
			/// Lets the static readers reach the error handle and connection of the command that
			/// owns the buffer.
			/// </summary>
			public TOCI_Command Owner;
			/// <summary>
			/// Address of the current row's slot inside a column's FData buffer.
			/// </summary>
			public IntPtr bufptr;
		}
		#endregion

		#region Protected
		/// <summary>
		/// Describes select-list positions from 0 upward until GetNextField returns false, adding
		/// and defining one TFieldDesc per column.
		/// </summary>
		protected internal void getFieldsDesc()
		{
			Int32 idx = 0;

			while (true)
			{
				TFieldDesc fld = new TFieldDesc();
				if (FConnection.GetNextField(hStmt, (uint)OciAttribute.ATTR_NAME, idx, fld))
				{
					string nm = fld.OCIName;
					Int32 i = 1;
					// Duplicate column names get a numeric suffix: if ID is already present the
					// next becomes ID_1, then ID_2, so GetFieldIndex can tell them apart.
					while (GetFieldIndex(nm) >= 0)
					{
						nm = fld.OCIName + "_" + IntToStr(i);
						i++;
					}
					if (nm != fld.OCIName)
						fld.OCIName = nm;
					// Add returns the new index, which is recorded for geometry columns so
					// freeData can find them later.
					i = FFields.Add(fld);
					defineData(fld);
					if (fld.SubDataType == TDataType.SdoGeometry)
						FObjectFields.Add( IntToStr(i));
				}
				else
				{
					// The descriptor created for the failed probe is freed before the loop ends.
					object obj = fld;
					FreeObject(ref obj);
					break;
				}

				idx++;
			}
		}
		/// <summary>
		/// Allocates zero-filled data and indicator buffers for FFetchRows rows and registers them
		/// with OCIDefineByPos; for Size 22 and 200 rows the data buffer is 4400 bytes and the
		/// indicator buffer is 200 pointer-sized slots.
		/// </summary>
		protected internal void defineData(TFieldDesc _field)
		{
			IntPtr defHandle;
			ushort nDataType = (ushort)getOCIType(_field.DataType, _field.SubDataType);
			_field.FData = Marshal.AllocHGlobal(_field.Size * FFetchRows);
			_field.FInd = Marshal.AllocHGlobal(IntPtr.Size * FFetchRows);
			__Global.FillBytes(_field.FData, _field.Size * FFetchRows, 0);
			__Global.FillBytes(_field.FInd, IntPtr.Size * FFetchRows, 0);

			IntPtr pLen = new IntPtr();
			IntPtr dataBuf;
			IntPtr pIndP = _field.FInd;
			IntPtr pHandle;
			UInt16 dataSize = _field.Size;
			switch (_field.DataType)
			{
				case TDataType.Object:
				case TDataType.Reference:
				case TDataType.Array:
				case TDataType.Table:
					// Object-like columns give no data buffer at define time; OCIDefineObject
					// below attaches FData instead.
					dataBuf = IntPtr.Zero;
					break;

				case TDataType.XML:
					dataBuf = IntPtr.Zero;
					pIndP = IntPtr.Zero;
					break;

				case TDataType.VarBytes:
				case TDataType.ExtVarBytes:
					// Raw values start 2 bytes into each slot, and their lengths go to a separate
					// FLen array of 2 bytes per row; ExtVarBytes widens the slot to length plus
					// those 2 bytes.
					dataBuf = _field.FData + 2;
					_field.FLen = Marshal.AllocHGlobal(2 * FFetchRows);
					pLen = _field.FLen;
					if (_field.DataType == TDataType.ExtVarBytes)
						dataSize = (UInt16)(_field.length + 2);
					break;

				case TDataType.OraClob:
				case TDataType.OraBlob:
					// Each row slot holds a LOB locator pointer, allocated here and written at
					// IntPtr.Size steps; doDestroy frees these per row.
					for (Int32 i = 0; i < FFetchRows; i++)
					{
						pHandle = new IntPtr();
						__Global.CheckOciError(
							__Global.OCIDescriptorAlloc(FConnection.hEnv, ref pHandle, (uint)OciHandleType.OCI_DTYPE_LOB, 0, 0),
							hError, FConnection.FIsUnicode
						);
                        Marshal.WriteIntPtr(_field.FData + i*IntPtr.Size, pHandle);
					}
					dataBuf = _field.FData;
					break;
				case TDataType.TimeStamp:
				case TDataType.TimeStampTZ:
				case TDataType.TimeStampLTZ:
					// Timestamp columns also hold one OCI descriptor pointer per row, allocated
					// the same way as LOB locators.
					for (Int32 i = 0; i < FFetchRows; i++)
					{
                        pHandle = new IntPtr();
						__Global.CheckOciError(
							__Global.OCIDescriptorAlloc(FConnection.hEnv, ref pHandle, (uint)OciHandleType.OCI_DTYPE_TIMESTAMP, 0, 0),
							hError, FConnection.FIsUnicode
						);
                        Marshal.WriteIntPtr(_field.FData + i*IntPtr.Size, pHandle);
					}
					dataBuf = _field.FData;
					break;
				case TDataType.BFILE:
				case TDataType.CFILE:
					// BFILE and CFILE rows get file locators, freed in doDestroy under the file
					// descriptor type.
					for (Int32 i = 0; i < FFetchRows; i++)
					{
						pHandle = new IntPtr();
						__Global.CheckOciError(
							__Global.OCIDescriptorAlloc(FConnection.hEnv, ref pHandle, (uint)OciHandleType.OCI_DTYPE_FILE, 0, 0),
								hError, FConnection.FIsUnicode
						);
                        Marshal.WriteIntPtr(_field.FData + i*IntPtr.Size, pHandle);
					}
					dataBuf = _field.FData;
					break;
				default:
					dataBuf = _field.FData;
					break;
			}

			defHandle = new IntPtr();

            // Binds the chosen buffer to the column's position; FieldNo identifies the column and
            // nDataType is the external type chosen by getOCIType.
            __Global.CheckOciError(__Global.
                OCIDefineByPos(
					hStmt, ref defHandle, hError, (uint)_field.FieldNo, dataBuf, dataSize, nDataType,
					pIndP, pLen, 0, 0
				), hError, FConnection.FIsUnicode
            );

            // Named types must also be given their type descriptor and object buffer; references
            // pass no type descriptor.
            switch (_field.DataType)
            {
                case TDataType.Object:
				case TDataType.XML: 
			    case TDataType.Array: 
		        case TDataType.Table:
		            __Global.CheckOciError
						(__Global.OCIDefineObject(defHandle, hError, _field.OCIObjectType, _field.FData, 0, 
						pIndP, 0), hError, FConnection.FIsUnicode);
                    break;
                case TDataType.Reference:
		            __Global.CheckOciError
						(__Global.OCIDefineObject(defHandle, hError, 0, 
						_field.FData, 0, 0, 0), hError, FConnection.FIsUnicode);
                    break;
            }
			// Sets the stride between rows to dataSize for values and IntPtr.Size for indicators,
			// matching the buffer layout allocated above.
			__Global.CheckOciError(__Global.
				 OCIDefineArrayOfStruct(defHandle,hError,dataSize,
				(uint)IntPtr.Size,0,0),
				hError, FConnection.FIsUnicode);
			_field.FHandle = defHandle;
		}
		/// <summary>
		/// Maps the internal field type to an OCI external type code; any type without a case
		/// yields 0.
		/// </summary>
		protected internal int getOCIType(TDataType _dataType, TDataType _subDataType)
		{
			switch (_dataType)
			{
				case TDataType.String: 
				case TDataType.WideString: return (int)OciDataType.SQLT_STR;
				case TDataType.Int32: 
				case TDataType.Int16: return (int)OciDataType.SQLT_INT;
				case TDataType.Float: 
					// Binary float and binary double subtypes are fetched as binary double; other
					// floats as SQLT_FLT.
					if (( _subDataType == TDataType.BDouble) || 
						( _subDataType == TDataType.BFloat))
						return (int)OciDataType.SQLT_BDOUBLE;
					else
						return (int)OciDataType.SQLT_FLT; 
			    case TDataType.DateTime: return (int)OciDataType.SQLT_DAT; 
				case TDataType.FixedChar: return (int)OciDataType.SQLT_AVC; 
				case TDataType.FixedWideChar: return (int)OciDataType.SQLT_AVC; 
			    case TDataType.Memo: 
				case TDataType.WideMemo: 
					// Memo columns with a string or bytes subtype are fetched as null-terminated
					// strings, the rest as LONG.
					if ((_subDataType == TDataType.String) ||
						(_subDataType == TDataType.WideString) ||
						(_subDataType == TDataType.Bytes))
						return (int)OciDataType.SQLT_STR;
					else
						return (int)OciDataType.SQLT_LNG; 
			    case TDataType.VarBytes: return (int)OciDataType.SQLT_BIN;
				case TDataType.Blob: return (int)OciDataType.SQLT_LBI; 
				case TDataType.OraBlob: return (int)OciDataType.SQLT_BLOB;
				case TDataType.OraClob: return (int)OciDataType.SQLT_CLOB;
				case TDataType.WideOraClob: return (int)OciDataType.SQLT_CLOB;
				case TDataType.BFILE: return (int)OciDataType.SQLT_BFILE;
				case TDataType.CFILE: return (int)OciDataType.SQLT_CFILE;
				case TDataType.RowId: return (int)OciDataType.SQLT_RDD;
				case TDataType.Cursor: return (int)OciDataType.SQLT_RSET;
			    case TDataType.Object: return (int)OciDataType.SQLT_NTY;
				case TDataType.XML: return (int)OciDataType.SQLT_NTY;
				case TDataType.Reference: return (int)OciDataType.SQLT_REF;
				case TDataType.Array: return (int)OciDataType.SQLT_NTY;
			    case TDataType.Table: return (int)OciDataType.SQLT_NTY;
			    case TDataType.Boolean: return (int)OciDataType.SQLT_INT;
			    case TDataType.Label: return (int)OciDataType.SQLT_OSL;
				case TDataType.TimeStamp: 
			    case TDataType.TimeStampTZ: 
			    case TDataType.TimeStampLTZ: 
			    case TDataType.IntervalYM: 
			    case TDataType.IntervalDS: 
					
					// Second switch picks the specific datetime or interval code; its default is
					// unreachable from the labels above.
					switch(_dataType)
					{
						case TDataType.TimeStamp: 
							return (int)OciDataType.SQLT_TIMESTAMP; 
						case TDataType.TimeStampTZ: 
							return (int)OciDataType.SQLT_TIMESTAMP_TZ; 
						case TDataType.TimeStampLTZ: 
							return (int)OciDataType.SQLT_TIMESTAMP_LTZ; 
						case TDataType.IntervalYM: 
							return (int)OciDataType.SQLT_INTERVAL_YM; 
						case TDataType.IntervalDS: 
							return (int)OciDataType.SQLT_INTERVAL_DS; 
						default: 
							return 0; 
					}
				case TDataType.Undefined: return (int)OciDataType.SQLT_CHR; 
				case TDataType.ExtString: return (int)OciDataType.SQLT_STR; 
				case TDataType.ExtWideString: return (int)OciDataType.SQLT_STR; 
				case TDataType.ExtVarBytes: return (int)OciDataType.SQLT_BIN;
				case TDataType.Number: 
				case TDataType.Int64: 
			    case TDataType.BCD: 
			    case TDataType.FMTBCD: return (int)OciDataType.SQLT_VNU; 
				default: return 0; 
			}
		}

		/// <summary>
		/// Returns Unassigned when the column has no buffers, NullVar when the row's indicator is
		/// -1 or the type has no decoder, and otherwise the decoded value of row FRecordIdx.
		/// </summary>
		protected internal object getFieldValue(TFieldDesc _field, Int32 _iCodePage, Int32 _oCodePage)
		{
			FieldBuffer buf = new FieldBuffer();
			IntPtr pInd;
			buf.Owner = this;
			object ret = Unassigned();

			if ((_field.FData == IntPtr.Zero) || (_field.FInd == IntPtr.Zero))
				return ret;

			// Row offset into the buffers: with FRecordIdx 3 and Size 22 the value starts at FData
			// + 66, and the indicator at FInd + 3 pointer widths.
			buf.bufptr = _field.FData + (FRecordIdx * _field.Size);
			pInd = _field.FInd + (FRecordIdx * IntPtr.Size);
			if ((pInd != IntPtr.Zero) && (Marshal.ReadInt16(pInd) == -1))
			{
				ret = NullVar();
				return ret;
			}
			switch (_field.DataType)
			{
				case TDataType.Int8:
					ret = Marshal.ReadByte(buf.bufptr);
					break;
				case TDataType.Int16: 
					ret = Marshal.ReadInt16(buf.bufptr);
					break;
				case TDataType.Int32: 
					ret = Marshal.ReadInt32(buf.bufptr);
					break;
				case TDataType.Float: 
					// The 8-byte slot is reinterpreted bit for bit as a double.
					ret = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buf.bufptr));
					break;
				case TDataType.Int64: 
					ret = readNumber(ref buf);
					break;
				case TDataType.Date: 
				case TDataType.DateTime: 
					ret = readDate(ref buf);
					break;
				case TDataType.String: 
				case TDataType.WideString: 
				case TDataType.ExtString: 
					if (FConnection.FIsUnicode)
						ret = __Global.PtrToStringMax(buf.bufptr, (int)_field.length, FConnection.FIsUnicode);
					else
						ret = __Global.PtrToStringMax(buf.bufptr, (int)_field.length, FConnection.FIsUnicode);
					break;
				case TDataType.OraClob:
					ret = readClob(ref buf);
					break;
				case TDataType.OraBlob:
					readBlob(ref buf, ref ret);
					break;
				// Memo values are decoded only when their subtype is a string; other memo columns
				// return NullVar.
				case TDataType.Memo:
					if ((_field.SubDataType == TDataType.String) || (_field.SubDataType == TDataType.WideString))
						ret = __Global.PtrToStringMax(buf.bufptr, (int)_field.length, FConnection.FIsUnicode);
					else
						ret = NullVar();
					break;
				default:
					ret = NullVar();
					break;
			}
			return ret;
		}


		/// <summary>
		/// Frees the OCI objects held in row _index of the geometry columns listed in
		/// FObjectFields, each found at FData + _index * Size; it stops at the first listed field
		/// that is not a geometry or has no buffers.
		/// </summary>
		protected internal void freeData(Int32 _index)
		{
			IntPtr pIndArr;
			Int32 i;
			TFieldDesc fld;

			for (i = 0; i < FObjectFields.Count; i++)
			{
				fld = FFields[StrToInt(FObjectFields[i])] as TFieldDesc;
				if (fld.SubDataType != TDataType.SdoGeometry)
					return;
				if (fld.FData == IntPtr.Zero || fld.FInd == IntPtr.Zero)
					return;
				pIndArr = fld.FData + _index * fld.Size;
                freeObjectPtr(pIndArr);
			}
		}

		/// <summary>
		/// Frees the OCI object whose pointer sits in the slot, then zeroes the slot so a second
		/// call on the same slot does nothing.
		/// </summary>
		protected internal void freeObjectPtr(IntPtr _ptr)
		{
            IntPtr obj = Marshal.ReadIntPtr(_ptr);
			if (obj != IntPtr.Zero)
			{
				__Global.CheckOciError(__Global.OCIObjectFree(FConnection.hEnv, FConnection.hError, obj,
					(ushort)OciObjectFreeFlags.OCI_OBJECTFREE_NONULL),
					hError, FConnection.FIsUnicode);
                Marshal.WriteIntPtr(_ptr, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Clears every row slot; Fetch calls this before refilling the buffers with a new block.
		/// </summary>
		protected internal void freeAllData()
		{
			Int32 i;
			for (i = 0; i < FFetchRows; i++)
				freeData(i);
		}
		#endregion

		#region Internal
		/// <summary>
		/// Binds one parameter by name the first time it is seen; a parameter already flagged as
		/// allocated is left as it is.
		/// </summary>
		internal void bindParam(TParamDesc _param)
		{
			if (_param.FIsAllocated)
				return;

			// Types without a case keep their current FOCIDataType.
			switch (_param.FDataType)
			{
				case DRAROVEL_DataType.Unknown: _param.FOCIDataType = TDataType.Unknown; break;
				case DRAROVEL_DataType.String: 
					// Strings follow the connection's Unicode flag so the bound buffer matches the
					// character width used elsewhere.
					if (FConnection.FIsUnicode)
						_param.FOCIDataType = TDataType.WideString;
					else
						_param.FOCIDataType = TDataType.String;
					break;
				case DRAROVEL_DataType.Boolean: _param.FOCIDataType = TDataType.Boolean; break;
				case DRAROVEL_DataType.SmallInt: _param.FOCIDataType = TDataType.Int16; break;
				case DRAROVEL_DataType.Integer: _param.FOCIDataType = TDataType.Int32; break;
				case DRAROVEL_DataType.LargeInt: _param.FOCIDataType = TDataType.Int64; break;
				case DRAROVEL_DataType.Float: _param.FOCIDataType = TDataType.Float; break;
				case DRAROVEL_DataType.DateTime: _param.FOCIDataType = TDataType.DateTime; break;
				case DRAROVEL_DataType.Memo: _param.FOCIDataType = TDataType.OraClob; break;
				case DRAROVEL_DataType.Blob: _param.FOCIDataType = TDataType.OraBlob; break;
				case DRAROVEL_DataType.Object: _param.FOCIDataType = TDataType.Object; break;
			}
			_param.allocBuffer();

            ushort dataType = (ushort)getOCIType(_param.FOCIDataType, _param.FOCISubDataType);
			IntPtr phandle = new IntPtr();
			Int32 len = 0;
			IntPtr pName = __Global.
                StringToHGlobal(_param.FName, ref len, FConnection.FIsUnicode);
			// The marshalled name buffer is freed in finally, so it is released even when the bind
			// raises an error.
			try
         {
            var rc = __Global.
            OCIBindByName(hStmt, ref phandle, hError, pName, len, _param.FValue,
                _param.FValueSize, dataType, _param.FIndicator, 0, 0, 0, 0, 0);
				__Global.CheckOciError(rc, hError, FConnection.FIsUnicode);
         }
			finally
			{
            __Global.FreeHGlobal(pName);
			}

			// Object parameters are bound with the connection's geometry type descriptor.
			if (_param.FOCIDataType == TDataType.Object)
				__Global.CheckOciError( __Global.
                    OCIBindObject(phandle, hError, FConnection.hGeometryTDO, _param.FValue,
                                    0, _param.FIndicator, 0), hError, FConnection.FIsUnicode);
			// Array-of-struct strides let an execution with several iterations step FValueSize
			// bytes between values and FIndicatorSize bytes between indicators.
			__Global.CheckOciError(__Global.
				OCIBindArrayOfStruct(phandle, hError, (uint)_param.FValueSize, (uint)_param.FIndicatorSize, (uint)_param.FValueSize, 0),
				hError, FConnection.FIsUnicode);
		}

		internal TParamDesc addParam()
		{
			TParamDesc desc = new TParamDesc(this);
			FParams.Add(desc);
			return desc;
		}
		#endregion

		#region Global
		/// <summary>
		/// Converts the OCI number in the current slot into an 8-byte integer; errors surface
		/// through CheckOciError.
		/// </summary>
		public static Int64 readNumber(ref FieldBuffer _ctx)
		{
			Int64 ret = 0;
			__Global.CheckOciError(__Global.OCINumberToInt(_ctx.Owner.hError, _ctx.bufptr, 8, 2, ref ret), _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
			return ret;
		}
		/// <summary>
		/// Decodes the 7-byte OCI DATE format, where century and year are stored plus 100 and hour,
		/// minute and second plus 1: bytes 120,124,5,17,11,31,1 give 2024-05-17 10:30:00.
		/// </summary>
		public static DateTime readDate(ref FieldBuffer _ctx)
		{
			DateTime dateTime;
			Byte[] Raw = null;
			Array.Resize(ref Raw, 7);
			Marshal.Copy(_ctx.bufptr, Raw, 0, 7);
			System.DateTime LDate;
			System.DateTime LTime;
			LDate = EncodeDate((UInt16)Abs( ((Raw[0] - 100) * 100) + Raw[1] - 100), Raw[2], Raw[3]);
			LTime = EncodeTime( (UInt16)(Raw[4] - 1), (UInt16)(Raw[5] - 1), (UInt16)(Raw[6] - 1), 0);
			// The time part is added on both sides of the OLE epoch.
			if (LDate < new DateTime(1899,12,30,0,0,0))
			    dateTime = LDate.AddHours(LTime.Hour).AddMinutes(LTime.Minute).AddSeconds(LTime.Second);
			else
				dateTime = LDate.AddHours(LTime.Hour).AddMinutes(LTime.Minute).AddSeconds(LTime.Second);
			return dateTime;
		}
		/// <summary>
		/// Reads a whole BLOB into a variant byte array in one OCILobRead from offset 1; _buf is
		/// left untouched when the locator is not initialized or the LOB is empty.
		/// </summary>
		public static void readBlob(ref FieldBuffer _ctx, ref object _buf)
		{
			Int32 lpResult = 0;
			UInt32 Len = 0;
			UInt32 pos;
			System.IntPtr ptr = Marshal.ReadIntPtr(_ctx.bufptr);
			__Global.CheckOciError(__Global.OCILobLocatorIsInit(_ctx.Owner.FConnection.hEnv, _ctx.Owner.hError, ptr, ref lpResult), _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
			if (lpResult != 0)
			{
				__Global.CheckOciError(__Global.OCILobGetLength(_ctx.Owner.FConnection.hSvcCtx, _ctx.Owner.hError, ptr, ref Len), _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
				if (Len > 0)
				{
					_buf = VarArrayCreate(new int[]{0, (int)(Len-1)}, 5);
					pos=0;

					IntPtr pBuf = Marshal.AllocHGlobal((IntPtr)Convert.ToInt32(Len));
					try
				    {
					    lpResult = __Global.OCILobRead(_ctx.Owner.FConnection.hSvcCtx, _ctx.Owner.hError, ptr, ref pos, 1, pBuf, Len, 0, 0, 0, 0);
						// OCI_NEED_DATA means more pieces remain and is not treated as an error;
						// any other status goes through CheckOciError.
						if (lpResult != (int)OciStatus.OCI_NEED_DATA)
							__Global.CheckOciError(lpResult, _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
						VarFromPtr(_buf, pBuf, (int)Len);
					}
					finally
					{
						Marshal.FreeHGlobal(pBuf);
					}
				}
			}
		}
		/// <summary>
		/// Reads a whole CLOB into a string; returns an empty string when the locator is not
		/// initialized or the length is 0.
		/// </summary>
		public static string readClob(ref FieldBuffer _ctx)
		{
			Int32 lpResult = 0;
			UInt32 Clen =0;
			UInt32 Blen =0;
			System.IntPtr pBuf ;
			UInt32 Len;
			Int32 TlifDataType = 0;
			System.IntPtr ptr = Marshal.ReadIntPtr(_ctx.bufptr);
			string ret = "";

			__Global.CheckOciError(__Global.OCILobLocatorIsInit(_ctx.Owner.FConnection.hEnv, _ctx.Owner.hError, ptr, ref lpResult), _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
			if (lpResult != 0)
			{
				__Global.CheckOciError(__Global.OCILobGetLength(_ctx.Owner.FConnection.hSvcCtx, _ctx.Owner.hError, ptr, ref Clen), _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);
				if (Clen > 0)
				{
					Len = 0;
					// OCILobGetLength reports characters, so a Unicode connection needs 2 bytes
					// per character: 50 characters need a 100-byte buffer.
					if (_ctx.Owner.FConnection.FIsUnicode)
					{
						TlifDataType = 1000;
						Blen = Clen * 2;
					}
					else
					{
						Blen = Clen;
						TlifDataType = 0;
					}

					pBuf = Marshal.AllocHGlobal((int)Blen);
					try
				    {
						// Len goes in as the amount to read and comes back as the amount read,
						// which then limits the string conversion.
						Len = Clen;
						lpResult = __Global.OCILobRead(_ctx.Owner.FConnection.hSvcCtx, _ctx.Owner.hError, ptr, ref Len, 1, pBuf, Blen, 0, 0, (UInt16)TlifDataType, 0);
						if (lpResult != (int)OciStatus.OCI_NEED_DATA)
							__Global.CheckOciError(lpResult, _ctx.Owner.hError, _ctx.Owner.FConnection.FIsUnicode);

						if (Len > 0)
							ret = __Global.PtrToStringMax(pBuf, (int)Len, _ctx.Owner.FConnection.FIsUnicode);
				        }
					finally
					{
						Marshal.FreeHGlobal(pBuf);
					}
				}
			}
			return ret;
		}

		#endregion

		#region Public interface
		/// <summary>
		/// Creates TOCI_Command instance.
		/// </summary>
		/// <param name="_connection">
		/// Connection instance.
		/// </param>
		/// <param name="_sql">
		/// SQL statement.
		/// </param>
		public TOCI_Command(TOCI_Connection _connection, string _sql)
		{
			// Only non-empty SQL gets a statement handle; empty SQL leaves hStmt zero and sets
			// FEof so Execute and Fetch return immediately.
			IntPtr pAttrData, pSQL;
			Int32 len = 0;

			FConnection = _connection;
			FStmtMode = (uint)OciParseMode.OCI_STMT_SCROLLABLE_READONLY;
			hError = FConnection.hError;

			if (!IsStringEmpty(_sql))
			{
				__Global.CheckOciError(__Global.
					OCIHandleAlloc(FConnection.hEnv, ref hStmt, (uint)OciHandleType.OCI_HTYPE_STMT, 0, 0),
					hError, FConnection.FIsUnicode
				);
				pSQL = __Global.StringToHGlobal(_sql, ref len, FConnection.FIsUnicode);
				try
				{
					__Global.CheckOciError(__Global.
						OCIStmtPrepare(hStmt, hError, pSQL, (uint)len, (uint)OciParseMode.OCI_NTV_SYNTAX, 0),
						hError, FConnection.FIsUnicode
					);
				}
				finally
				{
					__Global.FreeHGlobal(pSQL);
				}
				// The statement type attribute is read through a 4-byte unmanaged buffer.
				pAttrData = Marshal.AllocHGlobal(4);
				try
				{
					__Global.CheckOciError(__Global.
						OCIAttrGet(hStmt, (uint)OciHandleType.OCI_HTYPE_STMT, pAttrData, 0,
						(uint)OciAttribute.ATTR_STMT_TYPE, hError),	hError, FConnection.FIsUnicode
					);
					FStmtType = (UInt16)Marshal.ReadInt32(pAttrData);
				}
				finally
				{
					Marshal.FreeHGlobal(pAttrData);
				}
				// Scrollable mode is kept only for SELECT; other statements execute with mode 0.
				if (FStmtType != (UInt32)OciStmtType.OCI_STMT_SELECT)
					FStmtMode = 0;

			}
			else
			{
				FEof = true;
			}

			// Lists and defaults are set in both branches, so doDestroy always finds them.
			FFields = new TObjectList<Object>(false);
			FParams = new TObjectList<Object>(false);
			FFetchRows = 200;
			FDMLSize = 100;
			FDMLIndex = 0;
			FCmmitOnExec = true;
			FSDOGeometry = new DRAROVEL_SdoGeometry();
			FObjectFields = new TStringList();
		}
	    #endregion

		#region Public
		/// <summary>
		/// Executes SQL statement and return descriptions of the returned data if SQL is SELECT.
		/// </summary>
		/// <param name="_nRows">
		/// Number of records to be fetched.
		/// </param>
		/// <returns>
		/// Error code.
		/// </returns>
		public Int32 Execute(Int32 _nRows)
		{
			// Resets the row cursor before each execution so the next Fetch starts a new block.
			int lpResult;

			FRecordIdx = -1;
			FLastFetched = 0;
			FEof = false;
			if (__Global.AssignedPtr(hStmt))
			{
				lpResult =  __Global.OCIStmtExecute(FConnection.
					hSvcCtx, hStmt, hError, (uint)_nRows, 0, 0, 0, FStmtMode);
			}
			else
			{
				FEof = true;
				return 0;
			}
			// Field descriptions are built once, on the first successful SELECT execution; a
			// failure or non-SELECT marks end of data, and the raw OCI code is returned for the
			// caller to check.
			if ((lpResult == 0) && (FStmtType == (UInt32)OciStmtType.OCI_STMT_SELECT))
			{
				if (FFields.Count == 0)
					getFieldsDesc();
			}
			else
				FEof = true;
			return lpResult;
		}

		/// <summary>
		/// Executes with _nRows iterations, committing on success when FCmmitOnExec is set.
		/// </summary>
		public Int32 ExecuteNonQuery(Int32 _nRows)
		{
			Int32 FCmmitMode;
			Int32 i,j;
			Int32 RetCode = 0;
			TParamDesc FParam;
			bool Commit;

			if (FCmmitOnExec)
				FCmmitMode = (int)OciModes.OCI_COMMIT_ON_SUCCESS;
			else
				FCmmitMode = (int)OciModes.OCI_DEFAULT;

			if (__Global.AssignedPtr(hStmt))
			{
				RetCode =  __Global.OCIStmtExecute(FConnection.
					hSvcCtx, hStmt, hError, (uint)_nRows, 0, 0, 0, (uint)FCmmitMode);
			}
			// Without auto-commit, LOB parameters are written row by row after a successful
			// execution, and a single Commit follows only if at least one was written.
			if ((RetCode == 0) && (_nRows > 0) && (!FCmmitOnExec))
			{
				Commit = false;
				for (j = 0; j <= _nRows - 1; j++)
				{
					for (i = 0; i <= FParams.Count - 1; i++)
					{
						FParam = FParams[i] as TParamDesc;
						if ((FParam.FOCIDataType == TDataType.OraClob)
							|| (FParam.FOCIDataType == TDataType.OraBlob))
						{
							
							FParam.WriteBlob(j);
							Commit = true;
						}
					}
				}
				if (Commit)
					FConnection.Commit();
				
			}
			return RetCode;
		}
		
		/// <summary>
		/// Fetches the specified number of rows from the specified position to the program buffers.
		/// </summary>
		/// <param name="_nRows">
		/// Number of records to be fetched.
		/// </param>
		/// <param name="_orient">
		/// Fetch mode.
		/// </param>
		/// <returns>
		/// Error code.
		/// </returns>
		public Int32 Fetch(Int32 _nRows, UInt16 _orient)
		{
			// Goes to the server only when no row is current yet or the cursor sits on the last
			// buffer slot; otherwise it just moves to the next slot of the current block.
			int ret = 0, i;
			IntPtr pAttrData;

			// The refill test counts slots by FFetchRows while FLastFetched counts by _nRows, so
			// the block logic assumes both are the same.
			if (!FEof && ((FRecordIdx < 0) || (FRecordIdx == FFetchRows - 1)))
			{
				if (FRecordIdx == (FLastFetched - 1))
					freeAllData();
				ret = __Global.OCIStmtFetch2(hStmt, FConnection.hError, (uint)_nRows, _orient, 0,
					(uint)OciModes.OCI_DEFAULT);
				// Any status other than success or no-data ends the cursor before the error is
				// raised.
				if ((ret != (int)OciStatus.OCI_NO_DATA) && (ret != (int)OciStatus.OCI_SUCCESS))
				{
					FEof = true;
					__Global.CheckOciError(ret, hError, FConnection.FIsUnicode);
				}
				else if (ret == (int)OciStatus.OCI_NO_DATA)
				{
					pAttrData = Marshal.AllocHGlobal(IntPtr.Size);
					try
					{
   					    __Global.CheckOciError(__Global.
							OCIAttrGet(hStmt, (uint)OciHandleType.OCI_HTYPE_STMT,
							pAttrData, 0, (uint)OciAttribute.ATTR_ROWS_FETCHED, hError),
							hError, FConnection.FIsUnicode
						);
					    i = Marshal.ReadInt32(pAttrData);
					}
					finally
					{
						Marshal.FreeHGlobal(pAttrData);
					}
					FLastFetched = i;
				}
				else
				{
					FLastFetched = _nRows;
				}
				FRecordIdx = 0;
			}
			else FRecordIdx += 1;
			// End of data is reached when the cursor passes the last row of a short block: with
			// _nRows 200 and a final block of 37 rows, FEof becomes true once FRecordIdx reaches
			// 37.
			FEof = (FRecordIdx == FLastFetched) && (FLastFetched != _nRows);
			return ret;
		}

		/// <summary>
		/// Retrieves geometry from the current row.
		/// </summary>
		/// <param name="_index">
		/// Column number.
		/// </param>
		/// <returns>
		/// Geometry coordinates.
		/// </returns>
		public Object GetGeometry(Int32 _index)
		{
			// Returns null when the index is out of range, the column is not a geometry, the row
			// or object is null, or no object pointer is present; otherwise fills and returns the
			// shared FSDOGeometry.
			IntPtr bufptr,pInd;
			TFieldDesc fd;
			sdo_geometry_type sdo;
			sdo_geometry_ind sdoind;
			Int32 i, len1 = 0, len2 = 0, idx = 0;
			long val, val2;
			IntPtr p1 = IntPtr.Zero, p2;
			long v;
			double dval = 0;
			Object Obj = null;

			if ((_index >= 0) && (_index < FFields.Count))
				fd = FFields[_index] as TFieldDesc; 
			else
				return Obj;

			if ((fd.FData == IntPtr.Zero) || (fd.FInd == IntPtr.Zero))
				return Obj;
			if (fd.SubDataType != TDataType.SdoGeometry)
				return Obj;
			bufptr = fd.FData + (FRecordIdx * fd.Size);
			pInd = fd.FInd + (FRecordIdx * IntPtr.Size);
			if ((pInd != IntPtr.Zero) && (Marshal.ReadInt16(pInd) == -1))
				return Obj;

			// For geometry columns the indicator slot holds a pointer to the object's
			// null-indicator structure.
			sdoind = (sdo_geometry_ind)Marshal.PtrToStructure(
                Marshal.ReadIntPtr(pInd), typeof(sdo_geometry_ind));

			if (sdoind._atomic == -1)
				return Obj;

			if (__Global.AssignedPtr(Marshal.ReadIntPtr(bufptr)))
				sdo = (sdo_geometry_type)Marshal.PtrToStructure(Marshal.ReadIntPtr(bufptr), typeof(sdo_geometry_type));
			else
				return Obj;

			// A null gtype leaves GType 0 and a null SRID leaves Srid -1.
			val = 0;
			val2 = -1;
			if (sdoind.sdo_gtype == (int)OciInd.OCI_IND_NOTNULL)
                __Global.
                    CheckOciError(__Global.OCINumberToInt(hError, __Global.AddressOfElement(sdo.sdo_gtype.buf, 0),  8, (uint)OciNumberFlags.OCI_NUMBER_SIGNED, ref val), hError, FConnection.FIsUnicode);
			FSDOGeometry.GType = (int)val;

			if (sdoind.sdo_srid == (int)OciInd.OCI_IND_NOTNULL)
                __Global.
                    CheckOciError(__Global.OCINumberToInt(hError, __Global.AddressOfElement(sdo.sdo_srid.buf, 0), 8, (uint)OciNumberFlags.OCI_NUMBER_SIGNED, ref val2), hError, FConnection.FIsUnicode);
			FSDOGeometry.Srid = (int)val2;

			// The point is used only when the point object and both X and Y are not null; Z falls
			// back to 0 and M is always 0.
			if ((sdoind.sdo_point._atomic == (int)OciInd.OCI_IND_NOTNULL) &&
				(sdoind.sdo_point.x == (int)OciInd.OCI_IND_NOTNULL) &&
				(sdoind.sdo_point.y == (int)OciInd.OCI_IND_NOTNULL))
			{
				dval = 0;
				if (sdoind.sdo_point.x == (int)OciInd.OCI_IND_NOTNULL)
					__Global.OCINumberToReal(hError, __Global.AddressOfElement(sdo.sdo_point.x.buf, 0), 8, ref dval);
				FSDOGeometry.Point.X = dval;
				dval = 0;
				if (sdoind.sdo_point.y == (int)OciInd.OCI_IND_NOTNULL)
					__Global.OCINumberToReal(hError, __Global.AddressOfElement(sdo.sdo_point.y.buf, 0), 8, ref dval);
				FSDOGeometry.Point.Y = dval;

				if (sdoind.sdo_point.z == (int)OciInd.OCI_IND_NOTNULL)
				{
					__Global.
                        OCINumberToReal(hError, __Global.AddressOfElement(sdo.sdo_point.z.buf, 0), 8, ref dval);
					FSDOGeometry.Point.Z = dval;
				}
				else
					FSDOGeometry.Point.Z = 0;
				FSDOGeometry.Point.M = 0;
				FSDOGeometry.HasPoint = true;
			}
			else
			{
				FSDOGeometry.HasPoint = false;
				FSDOGeometry.Point = __Global.GisPoint3D(0, 0, 0, 0);
			}

			// Element info and ordinates are copied element by element, with arrays resized to the
			// collection sizes or to 0 when the collection is null.
			if (sdoind.sdo_elem_info == (int)OciInd.OCI_IND_NOTNULL)
			{
                __Global.
                    CheckOciError(__Global.OCICollSize(FConnection.hEnv, hError, sdo.sdo_elem_info, ref len1), hError, FConnection.FIsUnicode);
				FSDOGeometry.ElemInfoLen = len1;
				Array.Resize(ref FSDOGeometry.ElemInfo, len1);
				v = 0;
				for (i = 0; i < len1; i++)
				{
					p2 = new IntPtr();
                    __Global.
                        OCICollGetElem(FConnection.hEnv, hError, sdo.sdo_elem_info, i, ref idx, ref p1, ref p2);
                    __Global.
                        OCINumberToInt(hError, p1, 4, (uint)OciNumberFlags.OCI_NUMBER_UNSIGNED, ref v);
					FSDOGeometry.ElemInfo[i] = (int)v;
				}
			}
			else
			{
				FSDOGeometry.ElemInfoLen = 0;
				Array.Resize(ref FSDOGeometry.ElemInfo, 0);
			}

			if (sdoind.sdo_ordinates == (int)OciInd.OCI_IND_NOTNULL)
			{
                __Global.
                    CheckOciError(__Global.OCICollSize(FConnection.hEnv, hError, sdo.sdo_ordinates, ref len2), hError, FConnection.FIsUnicode);
				FSDOGeometry.CoordsLen = len2;
				Array.Resize(ref FSDOGeometry.Coords, len2);
				for (i = 0; i < len2; i++)
				{
					p2 = new IntPtr();
                    __Global.
                        OCICollGetElem(FConnection.hEnv, hError, sdo.sdo_ordinates, i, ref idx, ref p1, ref p2);
                    __Global.
                        OCINumberToReal(hError, p1, 8, ref dval);
					FSDOGeometry.Coords[i] = dval;
				}
			}
			else
			{
				FSDOGeometry.CoordsLen = 0;
				Array.Resize(ref FSDOGeometry.Coords, 0);
			}
			Obj = FSDOGeometry;
			return Obj;
		}


		/// <summary>
		/// Retrieves large binary object content from the current row.
		/// </summary>
		/// <param name="_index">
		/// Column number.
		/// </param>
		/// <returns>
		/// Stream with the content; empty if there is none.
		/// </returns>
		public Stream GetBlob(Int32 _index)
		{
			// Returns a stream positioned at 0 with the whole BLOB content, or an empty stream for
			// an out-of-range index, a non-BLOB column, a null row, an uninitialized locator or a
			// zero length.
			IntPtr bufptr,pInd;
			TFieldDesc fd;
			Int32 lpResult = 0;
			UInt32 Len = 0;
			UInt32 Pos;
			System.IntPtr ptr;
			byte[] Raw = null;
			System.IO.Stream ret = new System.IO.MemoryStream();

			if ((_index >= 0) && (_index < FFields.Count))
				fd = FFields[_index] as TFieldDesc; 
			else
				return ret;

			if ((fd.FData == IntPtr.Zero) || (fd.FInd == IntPtr.Zero))
				return ret;
			if (fd.DataType != TDataType.OraBlob)
				return ret;
			bufptr = fd.FData + (FRecordIdx * fd.Size);
			pInd = fd.FInd + (FRecordIdx * IntPtr.Size);
			if ((pInd != IntPtr.Zero) && (Marshal.ReadInt16(pInd) == -1))
				return ret;

			ptr = Marshal.ReadIntPtr(bufptr);

			__Global.CheckOciError(__Global.OCILobLocatorIsInit(((IntPtr)FConnection.hEnv), ((IntPtr)hError), ptr, ref lpResult), hError, FConnection.FIsUnicode);
			if (lpResult != 0)
			{
				__Global.CheckOciError(__Global.OCILobGetLength(((IntPtr)FConnection.hSvcCtx), ((IntPtr)hError), ptr, ref Len), hError, FConnection.FIsUnicode);
				if (Len > 0)
				{
					Pos = 0;
					IntPtr pBuf = Marshal.AllocHGlobal((IntPtr)Convert.ToInt32(Len));
					try
					{
						lpResult = __Global.OCILobRead(((IntPtr)FConnection.hSvcCtx), ((IntPtr)hError), ptr, ref Pos, 1, pBuf, Len, 0, 0, 0, 0);
						if (lpResult != (int)OciStatus.OCI_NEED_DATA)
							__Global.CheckOciError(lpResult, hError, FConnection.FIsUnicode);
				
						Array.Resize(ref Raw, (int)Len);
						Marshal.Copy(pBuf, Raw, 0, (int)Len);
						TStreamExtender.WriteBuffer(ret, Raw, (int)Len);
						ret.Position = 0;
					}
					finally
					{
						Marshal.FreeHGlobal(pBuf);
					}
				}
			}
			return ret;
		}



		/// <summary>
		/// Retrieves field value from the current row.
		/// </summary>
		/// <param name="_index">
		/// Column number.
		/// </param>
		/// <param name="_iCodePage">
		/// Current code page.
		/// </param>
		/// <param name="_oCodePage">
		/// Current code page.
		/// </param>
		/// <returns>
		/// Field value.
		/// </returns>
		public Object FieldValue(Int32 _index, Int32 _iCodePage, Int32 _oCodePage)
		{
			// Out-of-range indexes give Unassigned instead of raising an error.
			object ret;

			if ((_index >= 0) && (_index < FFields.Count))
				ret = getFieldValue(FFields[_index] as TFieldDesc, _iCodePage, _oCodePage);
			else
				ret = Unassigned();

			return ret;
		}

		/// <summary>
		/// Returns the index of the first field whose name matches according to CompareText, or -1.
		/// </summary>
		public Int32 GetFieldIndex(string _name)
		{
			Int32 i;
			Int32 ret = -1;
			for (i = 0; i <= FFields.Count - 1; i++)
			{
				if (CompareText(((TFieldDesc)FFields[i]).OCIName, _name) == 0) 
				{
					ret = i;
					break;
				}
			}
			return ret;
		}
		/// <summary>
		/// Same lookup as GetFieldIndex, over parameter names.
		/// </summary>
		public Int32 GetParamIndex(string _name)
		{
			Int32 i;
			Int32 ret = -1;
			for (i = 0; i <= FParams.Count - 1; i++)
			{
				if (CompareText(((TParamDesc)FParams[i]).FName, _name) == 0) 
				{
					ret = i;
					break;
				}
			}
			return ret;
		}
		#endregion

		#region Protected
		/// <summary>
		/// Frees per-row OCI descriptors and objects before the field descriptions that own the
		/// buffers, then the lists, the geometry object and the statement handle, and calls the
		/// base last.
		/// </summary>
		protected internal override void doDestroy()
		{
			Int32 i,j;
			IntPtr ptr;
			TFieldDesc fd;
			object obj;

			if (FFields != null)
			{
				for (i = 0; i <= FFields.Count - 1; i++)
				{
					fd = (TFieldDesc)FFields[i];
					if ((fd.DataType == TDataType.OraClob)
						|| (fd.DataType == TDataType.OraBlob)
						|| (fd.DataType == TDataType.BFILE)
						|| (fd.DataType == TDataType.CFILE)
						|| (fd.DataType == TDataType.Object)
						|| (fd.DataType == TDataType.TimeStamp)
						|| (fd.DataType == TDataType.TimeStampTZ)
						|| (fd.DataType == TDataType.TimeStampLTZ))
					{
						// Every one of the FFetchRows slots is visited, since defineData allocated
						// a descriptor for each row.
						for (j = 0; j <= FFetchRows - 1; j++)
						{
							ptr = fd.FData + j * IntPtr.Size;
							switch (fd.DataType)
							{
								case TDataType.OraClob:
								case TDataType.OraBlob:
									__Global.OCIDescriptorFree(Marshal.ReadIntPtr(ptr), (int)OciHandleType.OCI_DTYPE_LOB);
									break;
								case TDataType.BFILE:
								case TDataType.CFILE:
									__Global.OCIDescriptorFree(Marshal.ReadIntPtr(ptr), (int)OciHandleType.OCI_DTYPE_FILE);
									break;
								case TDataType.TimeStamp:
								case TDataType.TimeStampTZ:
								case TDataType.TimeStampLTZ:
									__Global.OCIDescriptorFree(Marshal.ReadIntPtr(ptr), (int)OciHandleType.OCI_DTYPE_TIMESTAMP);
									break;
								case TDataType.Object:
									freeObjectPtr(ptr);
									break;
							}
						}
					}
				}
				for (i = 0; i <= FFields.Count - 1; i++)
					FreeObjectNotNil(FFields[i]);
				obj = FFields;
				FreeObject(ref obj);
				FFields = (TObjectList<Object>)obj;
			}

			obj = FObjectFields;
			FreeObject(ref obj);
			FObjectFields = (TStringList)obj;
			if (FParams != null)
			{
				for (i = 0; i <= FParams.Count - 1; i++)
					FreeObjectNotNil(FParams[i]);

				obj = FParams;
				FreeObject(ref obj);
				FParams = (TObjectList<Object>)obj;
			}
			obj = FSDOGeometry;
			FreeObject(ref obj);
			FSDOGeometry = (DRAROVEL_SdoGeometry)obj;

			if (hStmt!= IntPtr.Zero)
			{
				__Global.OCIHandleFree(hStmt, (int)OciHandleType.OCI_HTYPE_STMT);
				// The handle is zeroed after freeing so it is not freed twice.
				hStmt = IntPtr.Zero;
			}
			base.doDestroy();
		}
		#endregion

	}

}
