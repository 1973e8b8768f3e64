/*
 * Holds one column of a multi-row buffer in unmanaged memory for bulk transfer through OCI calls.
 * allocData sizes a data block of FRowLen slots, each FItemLen bytes wide, plus an indicator
 * block. The SetRecord methods write a value at a zero-based row offset and update its indicator,
 * and the GetRecord methods read values back from the same offsets. Geometry columns hold per-row
 * pointers to separately allocated SDO and indicator structures. Memo and blob columns hold
 * per-row LOB descriptors whose bytes wait in FTableAs until SetRecordOCI writes them, and
 * internalClear releases these buffers when the object is destroyed.
 */
using System;
using System.Timers;
using System.Linq;

using System.Runtime.InteropServices;

using ADODB;
using ADOX;
using Microsoft.Data.Sqlite;
using DAO;

using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Column for internal table.
	/// </summary>
	internal class TDB_DLL_FIELDCHART : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Frees the unmanaged column buffers first, then lets the base class finish its own
		/// destruction.
		/// </summary>
		protected internal override void doDestroy()
		{
			{
				var self = this;
				self.internalClear();
				base.doDestroy();
			}
		}
	
		internal string FFieldName;
		internal DLLFieldType FFieldType;
		internal DLLFieldType FFieldDescType; // further informations on database dependent type
		/// <summary>
		/// Each 16-bit indicator is -1 for NULL and 0 for a value. For geometry columns this block
		/// instead holds one pointer per row to an indicator structure.
		/// </summary>
		internal IntPtr FFieldHandle; // null indicators of the field
		internal Int32 FFieldLen; // length of the field
		/// <summary>
		/// This is the stride of the indicator block: 2 for scalar types, and IntPtr.Size for
		/// geometry, memo and blob columns, whose slots hold pointers.
		/// </summary>
		internal Int32 FIndicatorLen; // length of a single indicator in bytes
		/// <summary>
		/// This is the row stride: row i starts at FTable + i * FItemLen. allocData sets it from
		/// the field type, and to IntPtr.Size for geometry, memo and blob columns.
		/// </summary>
		internal Int32 FItemLen; // length data data in bytes
		internal IntPtr FTable; // data itself
		/// <summary>
		/// Must be set before allocData, because every allocation size and loop bound there is
		/// derived from it.
		/// </summary>
		internal Int32 FRowLen; // number of rows
		internal bool FInitialised; // true if data buffer is intitialised
		internal DRAROVEL_DataType FDataType;
		internal bool FIsUtf8; // true if data is encoded into UTF8 for trancportation
		/// <summary>
		/// The error handle comes through FOwner. The environment, service context, SDO type
		/// descriptors and the UTF-16 flag come through FOwner.FOwner.
		/// </summary>
		internal TDB_DLL_TABLECHART FOwner; // owner table
		/// <summary>
		/// Holds one entry per row and is sized only in allocData for memo and blob columns.
		/// SetRecordArray fills it and SetRecordOCI copies an entry into the row's LOB.
		/// </summary>
		internal byte[][] FTableAs; // LOB data as byte arrays
	
		/// <summary>
		/// Allocates buffer
		/// </summary>
		protected internal unsafe void allocData()
		{
			// Returns without allocating when no data type has been assigned, leaving FTable and
			// FFieldHandle at the zero values set by the constructor.
			if ((FDataType == DRAROVEL_DataType.Unknown))
				return;
			
			// Picks the per-row byte width. CHAR reserves one extra byte for the terminating zero,
			// e.g. FFieldLen 10 gives FItemLen 11. MCHAR reserves two bytes per character plus a
			// two-byte terminator, e.g. 10 gives 22. A zero or negative length falls back to room
			// for one character plus the terminator.
			switch (FFieldType)
			{
				case DLLFieldType.DLL_FIELD_CHAR:
					{
						if (FFieldLen >= 1)
							FItemLen = (FFieldLen + 1);
						else
							FItemLen = 2;
					}
					break;
				case DLLFieldType.DLL_FIELD_MCHAR:
					{
						if (FFieldLen >= 1)
							FItemLen = (FFieldLen + 1) * 2;
						else
							FItemLen = 4;
					}
					break;
				case DLLFieldType.DLL_FIELD_INTEGER:
					FItemLen = 2;
					break;
				case DLLFieldType.DLL_FIELD_LONGINT:
					FItemLen = 4;
					break;
				// BIGINT slots are filled by OCINumberFromInt in SetRecordInt64, so they hold an
				// OCI number rather than a raw Int64.
				case DLLFieldType.DLL_FIELD_BIGINT:
					FItemLen = 22;
					break;
				case DLLFieldType.DLL_FIELD_LOGICAL:
					FItemLen = 4;
					break;
				// The seven bytes match the layout written by SetRecordDateTime and read by
				// GetRecordDateTime.
				case DLLFieldType.DLL_FIELD_DATE:
					FItemLen = 7;
					break;
				// Memo, blob and geometry get no inline buffer here; they are given pointer-sized
				// slots further down.
				case DLLFieldType.DLL_FIELD_MEMO:
				case DLLFieldType.DLL_FIELD_BLOB:
					FItemLen = 0;
					break;
				case DLLFieldType.DLL_FIELD_GEOMETRY:
					FItemLen = 0;
					break;
				case DLLFieldType.DLL_FIELD_FLOAT:
					FItemLen = 22;
					break;
				// An unlisted type leaves FItemLen at its previous value, which is 0 straight
				// after construction.
				default:
					break;
			}
			
			// Allocates FItemLen * FRowLen zero-filled bytes, e.g. 100 rows of CHAR(10) take 1100
			// bytes.
			if (FItemLen > 0)
			{
				FTable = Marshal.AllocHGlobal(FItemLen * FRowLen);
				__Global.FillMemory(FTable, FItemLen * FRowLen, 0);
			}
				
			// Every row starts as NULL: the 0xFF fill makes each 16-bit indicator -1. With one row
			// or fewer, a single indicator is allocated and set to -1 directly.
			FIndicatorLen = 2;
			if (FRowLen > 1)
			{
				FFieldHandle = Marshal.AllocHGlobal(2 * FRowLen);
				__Global.FillMemory(FFieldHandle, 2 * FRowLen, 0xFF);
			}
			else
			{
				FFieldHandle = Marshal.AllocHGlobal(2);
				Marshal.WriteInt16(FFieldHandle, -1);
			}
			FInitialised = true;
	
			// overwrite for binary fields and dynamic arrays
			if ((FFieldType == DLLFieldType.DLL_FIELD_GEOMETRY))
			{
				FTable = Marshal.AllocHGlobal(IntPtr.Size * FRowLen);
				
				if (__Global.AssignedPtr(FFieldHandle))
					Marshal.FreeHGlobal(FFieldHandle);
				FFieldHandle = Marshal.AllocHGlobal(IntPtr.Size * FRowLen);
				
				FItemLen = IntPtr.Size;
				FIndicatorLen = IntPtr.Size;
				int lI = 0;
				int lC = FRowLen - 1;
				for (int I = 0,I_copylimit = lC; I <= I_copylimit; I++, lI += 1)
				{
					IntPtr p1 = FTable + lI * FItemLen;
					IntPtr p2 = FFieldHandle + lI * FIndicatorLen;
					Marshal.WriteIntPtr(p1, Marshal.AllocHGlobal(
						Marshal.SizeOf(typeof(DLL_FIELD_SDO)))
					);
					Marshal.WriteIntPtr(p2, Marshal.AllocHGlobal(
						Marshal.SizeOf(typeof(DLL_FIELD_SDO_WORKER)))
					);
	
					// The structure is copied out so that OCIObjectNew can fill ELEM_INFO and
					// COORDS through ref, and is then written back to the row's memory. Without
					// the final StructureToPtr the new collection handles would exist only in the
					// managed copy.
					var dll_sdo = (DLL_FIELD_SDO)Marshal.PtrToStructure(Marshal.ReadIntPtr(p1), typeof(DLL_FIELD_SDO));
					__Global.CheckOciError(__Global.OCIObjectNew(
						FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, FOwner.FOwner.FevaluateSvcCtx,
						247, FOwner.FOwner.FSdoElemInfoTdo, 0, 10, 0, ref dll_sdo.ELEM_INFO
					  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
					__Global.CheckOciError(__Global.OCIObjectNew(
						FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, FOwner.FOwner.FevaluateSvcCtx,
						247, FOwner.FOwner.FSdoOrdinatesTdo, 0, 10, 0, ref dll_sdo.COORDS
					  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
					Marshal.StructureToPtr(dll_sdo, Marshal.ReadIntPtr(p1), true);
				}
			}
			else {
				// For memo and blob, each row slot of FTable receives a descriptor from
				// OCIDescriptorAlloc. FTableAs is resized to one staged byte array per row, and
				// the indicator block is reallocated with pointer-sized slots.
				switch (FFieldType)
				{
					case DLLFieldType.DLL_FIELD_MEMO:
					case DLLFieldType.DLL_FIELD_BLOB:
						{
							FTable = Marshal.AllocHGlobal(IntPtr.Size * FRowLen);
							
							if (__Global.AssignedPtr(FFieldHandle))
								Marshal.FreeHGlobal(FFieldHandle);
							FFieldHandle = Marshal.AllocHGlobal(IntPtr.Size * FRowLen);
							
							FItemLen = IntPtr.Size;
							FIndicatorLen = IntPtr.Size;
							Array.Resize(ref FTableAs, FRowLen);
							int lC = FRowLen - 1;
							for (int I = 0,I_copylimit = lC; I <= I_copylimit; I++)
							{
								IntPtr p1 = FTable + I * FItemLen;
								IntPtr p2 = new IntPtr(0);
								__Global.CheckOciError(
									__Global.OCIDescriptorAlloc(
										FOwner.FOwner.FevaluateEnv, ref p2,
										50u, 0, 0
								  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16
							  );
								Marshal.WriteIntPtr(p1, p2);
							}
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Clears buffer.
		/// </summary>
		protected internal void internalClear()
		{
			IntPtr p1;
			int lC;
			int I;
			DLL_FIELD_SDO dll_sdo;
			IntPtr tmp_ptr;
			
			// Geometry rows are released in the reverse order of allocData: first the two OCI
			// collections through OCIObjectFree, then the per-row SDO and indicator structures
			// themselves.
			if ((FFieldType == DLLFieldType.DLL_FIELD_GEOMETRY))
			{
				lC = FRowLen - 1;
				for (I = 0; I <= lC; I++)
				{
					p1 = FTable + I * FItemLen;
					IntPtr p2 = FFieldHandle + I * FIndicatorLen;
					// The structure must be read before its memory is freed, because the
					// collection handles live inside it.
					dll_sdo = (DLL_FIELD_SDO)Marshal.PtrToStructure(Marshal.ReadIntPtr(p1), typeof(DLL_FIELD_SDO));
					tmp_ptr = dll_sdo.ELEM_INFO;
					if (__Global.AssignedPtr(tmp_ptr))
						__Global.OCIObjectFree(
							FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, tmp_ptr, 1
						  );
					tmp_ptr = dll_sdo.COORDS;
					if (__Global.AssignedPtr(tmp_ptr))
						__Global.OCIObjectFree(
							FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, tmp_ptr, 1
						  );
					tmp_ptr = Marshal.ReadIntPtr(p1);
					if (__Global.AssignedPtr(tmp_ptr))
						Marshal.FreeHGlobal(tmp_ptr);
					tmp_ptr = Marshal.ReadIntPtr(p2);
					if (__Global.AssignedPtr(tmp_ptr))
						Marshal.FreeHGlobal(tmp_ptr);
				}
			}
			else
			{
				// Memo and blob rows free each assigned LOB descriptor before the pointer array
				// holding the descriptors is released below.
				switch (FFieldType)
				{
					case DLLFieldType.DLL_FIELD_MEMO:
					case DLLFieldType.DLL_FIELD_BLOB:
						{
							lC = FRowLen - 1;
							for (I = 0; I <= lC; I++)
							{
								p1 = FTable + I * FItemLen;
								tmp_ptr = Marshal.ReadIntPtr(p1);
								if (__Global.AssignedPtr(tmp_ptr))
									__Global.OCIDescriptorFree(
										tmp_ptr, 50u
									);
							}
						}
						break;
				}
			}
				
			// The data and indicator blocks are freed last, after every per-row resource they
			// point to has been released.
			if (__Global.AssignedPtr(FTable))
				Marshal.FreeHGlobal(FTable);
			if (__Global.AssignedPtr(FFieldHandle))
				Marshal.FreeHGlobal(FFieldHandle);
			FInitialised = false;
		}
		
		/// <summary>
		/// Creates an TDB_DLL_FIELDCHART object.
		/// </summary>
		/// <param name="aOwner">Owner of a field</param>
		public TDB_DLL_FIELDCHART(TDB_DLL_TABLECHART aOwner)
		{
			Internal.DalnoTec.SelfCheck();
			
			// Starts with zero pointers and an Unknown data type, so allocData does nothing until
			// FDataType is assigned.
			FFieldName = "";
			FFieldType = DLLFieldType.DLL_FIELD_NONE;
			FFieldDescType = DLLFieldType.DLL_FIELD_NONE;
			FFieldHandle = IntPtr.Zero;
			FFieldLen = 0;
			FItemLen = 0;
			FTable = IntPtr.Zero;
			FIsUtf8 = true;
			FDataType = DRAROVEL_DataType.Unknown;
			FInitialised = false;
			FOwner = aOwner;
		}
		
		/// <summary>
		/// Writes a string into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">string</param>
		/// <param name="aLen">length of the string</param>
		public void SetRecordString(Int32 aIndex, string aValue, Int32 aLen)
		{
			// The row offset is aIndex * FItemLen and no bounds check is made, so aIndex must lie
			// in 0..FRowLen-1 after allocData. The same rule holds for every SetRecord and
			// GetRecord method.
			IntPtr p1 = FTable + aIndex * FItemLen;
	
			// A null or empty string is stored as NULL through SetRecordNull, which also zeroes
			// the first character slot of CHAR and MCHAR rows.
			if (!(String.IsNullOrEmpty(aValue)))
			{
				// In UTF-16 mode the copy is capped at (FItemLen - 2) / 2 characters so the
				// two-byte terminator always fits. For example, FItemLen 22 keeps at most 10
				// characters: 20 bytes, then a zero at offset 20.
				if ( FOwner.FOwner.FEvaluateUTF16 )
				{
					int _length = aValue == null ? 0 : aValue.Length;
					if ( _length * 2 > FItemLen - 2 )
						_length = (FItemLen - 2) / 2;

					// Copies the truncated prefix from a temporary unmanaged string into the row;
					// the temporary is freed even if the copy throws.
					IntPtr _src = Marshal.StringToHGlobalUni(aValue);
					try
					{
						__Global.MoveMemory(_src, p1, (uint)(_length * 2));
					}
					finally
					{
						__Global.FreeMemory(_src);
					}
					Marshal.WriteInt16(p1, _length * 2, 0);

					SetRecordNull(aIndex, false);
				}
				else
				{
					// In ANSI mode the copy is capped at FItemLen - 1 bytes. For example, FItemLen
					// 11 keeps 10 characters and places the zero byte at offset 10.
					int _length = aValue == null ? 0 : aValue.Length;
					if ( _length > FItemLen - 1 )
						_length = FItemLen - 1;

					IntPtr _src = Marshal.StringToHGlobalAnsi(aValue);
					try
					{
						__Global.MoveMemory(_src, p1, (uint)_length);
					}
					finally
					{
						__Global.FreeMemory(_src);
					}
					Marshal.WriteByte(p1, _length, 0);

					SetRecordNull(aIndex,false);
				}
			}
			else
				SetRecordNull(aIndex, true);
		}
		
		/// <summary>
		/// Writes an integer into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">int</param>
		public void SetRecordInt(Int32 aIndex, Int32 aValue)
		{
			// Writes four bytes at the row offset and then clears the row's indicator.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Marshal.WriteInt32(p1, aValue);
			
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Writes a short integer into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">short</param>
		public void SetRecordInt16(Int32 aIndex, Int16 aValue)
		{
			// The two-byte write matches the two-byte INTEGER slot width.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Marshal.WriteInt16(p1, aValue);
	
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Writes an int64 into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">long</param>
		public void SetRecordInt64(Int32 aIndex, Int64 aValue)
		{
			// OCINumberFromInt converts the 8-byte integer into the row slot instead of storing
			// raw bytes, and GetRecordInt64 reverses it with OCINumberToInt.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Int64 tmp_val = aValue;
			__Global.CheckOciError(__Global.OCINumberFromInt(
				FOwner.FevaluateError, ref tmp_val, 8u, 2u, p1
			  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
			
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Writes a double into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">double</param>
		public void SetRecordDouble(Int32 aIndex, double aValue)
		{
			// Stores the IEEE bit pattern of the double in the first eight bytes of the slot;
			// GetRecordDouble reads the same bits back.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Marshal.WriteInt64(p1, System.BitConverter.DoubleToInt64Bits(aValue));
			
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Writes a datetime into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">datetime</param>
		public void SetRecordDateTime(Int32 aIndex, DateTime aValue)
		{
			ushort Hour, Minute, Second, MilliSecond;
			ushort Year, Month, Day;
			
			byte[] val_date = new byte[0];
			IntPtr p1 = FTable + aIndex * FItemLen;
			
			Array.Resize(ref val_date, 8);
	
			LorlaRel.RTL.__Global.DecodeDate(aValue, out Year, out Month, out Day);
			LorlaRel.RTL.__Global.DecodeTime(aValue, out Hour, out Minute, out Second, out MilliSecond);
			// Stores seven bytes: century + 100, year-in-century + 100, month, day, hour + 1,
			// minute + 1, second + 1. For example, year 1950 gives 119 and 150, and 14:30:15 gives
			// 15, 31, 16. Milliseconds are dropped.
			val_date[0] = (byte)(Year / 100 + 100);
			val_date[1] = (byte)(Year % 100 + 100);
			val_date[2] = (byte)Month;
			val_date[3] = (byte)Day;
			val_date[4] = (byte)(Hour + 1);
			val_date[5] = (byte)(Minute + 1);
			val_date[6] = (byte)(Second + 1);
			Marshal.Copy(val_date, 0, p1, 7);
			
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Writes a boolean into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">boolean</param>
		public void SetRecordBoolean(Int32 aIndex, bool aValue)
		{
			IntPtr p1 = FTable + aIndex * FItemLen;
			// True is stored as 1 and false as 0 in a four-byte slot, and GetRecordBoolean treats
			// any non-zero value as true.
			int val_bool = (aValue) ? 1 : 0;
			Marshal.WriteInt32(p1, val_bool);
			
			SetRecordNull(aIndex, false);
		}
		
		/// <summary>
		/// Set field to be NULL/EMPTY.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">boolean</param>
		public void SetRecordNull(Int32 aIndex, bool aValue)
		{
			IntPtr p1;
			long tmp_l;
			
			// Marking NULL sets the row's indicator to -1 and clears the start of its data slot by
			// type. Clearing NULL sets the indicator to 0 and leaves the data as written, so every
			// setter calls this after writing its value.
			if (aValue)
			{
				// The indicator address uses a fixed stride of 2 bytes per row.
				p1 = FFieldHandle + aIndex * 2;
				tmp_l = -1;
				Marshal.WriteInt16(p1, (Int16)tmp_l);
				
				tmp_l = 0;
				p1 = FTable + aIndex * FItemLen;
				// CHAR, MCHAR, LONGINT and BIGINT get a zero of 1, 2, 4 and 8 bytes at the slot
				// start. DATE has its whole FItemLen zeroed, and all other types, including
				// geometry, keep their data bytes.
				switch (FFieldType)
				{
					case DLLFieldType.DLL_FIELD_CHAR:
						Marshal.WriteByte(p1, (Byte)tmp_l);
						break;
					case DLLFieldType.DLL_FIELD_MCHAR:
						Marshal.WriteInt16(p1, (Int16)tmp_l);
						break;
					case DLLFieldType.DLL_FIELD_LONGINT:
						Marshal.WriteInt32(p1, (Int32)tmp_l);
						break;
					case DLLFieldType.DLL_FIELD_BIGINT:
						Marshal.WriteInt64(p1, tmp_l);
						break;
					case DLLFieldType.DLL_FIELD_DATE:
						__Global.FillMemory(p1, FItemLen, 0);
						break;
					case DLLFieldType.DLL_FIELD_GEOMETRY:
						break;
					default:
						break;
				}
			}
			else
			{
				p1 = FFieldHandle + aIndex * 2;
				tmp_l = 0;
				Marshal.WriteInt16(p1, (Int16)tmp_l);
			}
		}
		
		/// <summary>
		/// Writes an tagSDO_GEOMETRY into a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">known geometry</param>
		public void SetRecordGeometry(Int32 aIndex, object aValue)
		{
			long tmp_l;
			double tmp_val;
			int tmp_dim = 0;

			// Any value other than a DRAROVEL_SdoGeometry, including null, returns without
			// touching the row, so its earlier contents and indicators remain.
			if (aValue == null || !(aValue is DRAROVEL_SdoGeometry)) return;

			// Both the SDO structure and its indicator structure are copied out of the per-row
			// pointers set up in allocData. They are edited as managed copies and written back
			// together at the end.
			IntPtr _ptr1 = Marshal.ReadIntPtr(FTable + aIndex * FItemLen);
			DLL_FIELD_SDO dll_sdo = (DLL_FIELD_SDO)Marshal.PtrToStructure(_ptr1, typeof(DLL_FIELD_SDO));
			
			IntPtr _ptr2 = Marshal.ReadIntPtr(FFieldHandle + aIndex * FIndicatorLen);
			DLL_FIELD_SDO_WORKER dll_sdo_worker = (DLL_FIELD_SDO_WORKER)Marshal.PtrToStructure(_ptr2, typeof(DLL_FIELD_SDO_WORKER));

			DRAROVEL_SdoGeometry _shp = (DRAROVEL_SdoGeometry)aValue;
			
			dll_sdo_worker.AtomicInd = 0;
			dll_sdo_worker.GTypeInd = 0;
			
			// An SRID of zero or less is sent as NULL; any positive SRID is converted into an OCI
			// number in SDO_SRID.
			if (_shp.Srid <= 0)
				dll_sdo_worker.SridInd = -1;
			else
			{
				dll_sdo_worker.SridInd = 0;
				tmp_l = _shp.Srid;
				__Global.CheckOciError(__Global.OCINumberFromInt(
					FOwner.FevaluateError, ref tmp_l, 4u, 2u, __Global.ArrayAddress(dll_sdo.SDO_SRID.data_ptr, 0)
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
			}
			
			// A geometry with a point fills SDO_POINT and marks the element-info and ordinate
			// arrays NULL. Without a point, SDO_POINT is NULL and both collections are emptied and
			// refilled.
			if (_shp.HasPoint)
			{
				dll_sdo_worker.PointInd.AtomicInd = 0;
				dll_sdo_worker.PointInd.XInd = 0;
				dll_sdo_worker.PointInd.YInd = 0;
				dll_sdo_worker.PointInd.ZInd = 0;
				dll_sdo_worker.ElemInfoInd = -1;
				dll_sdo_worker.CoordsInd = -1;
				tmp_val = _shp.Point.X;
				__Global.CheckOciError(__Global.OCINumberFromReal(
					FOwner.FevaluateError, ref tmp_val, 8u, __Global.ArrayAddress(dll_sdo.SDO_POINT.X.data_ptr, 0)
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				tmp_val = _shp.Point.Y;
				__Global.CheckOciError(__Global.OCINumberFromReal(
					FOwner.FevaluateError, ref tmp_val, 8u, __Global.ArrayAddress(dll_sdo.SDO_POINT.Y.data_ptr, 0)
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				
				// When GType / 1000 is 2, e.g. 2001 gives 2, Z is sent as NULL. Any other
				// quotient, e.g. 3001 gives 3, converts Z.
				if ( _shp.GType / 1000 == 2)
					dll_sdo_worker.PointInd.ZInd = -1;
				else
				{
					tmp_val = _shp.Point.Z;
					__Global.CheckOciError(__Global.OCINumberFromReal(
						FOwner.FevaluateError, ref tmp_val, 8u, __Global.ArrayAddress(dll_sdo.SDO_POINT.Z.data_ptr, 0)
					  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
					dll_sdo_worker.PointInd.ZInd = 0;
				}
			} else {
				dll_sdo_worker.PointInd.AtomicInd = -1;
				dll_sdo_worker.ElemInfoInd = 0;
				dll_sdo_worker.CoordsInd = 0;
				// Reading each collection's size and trimming by that size empties it, so elements
				// from an earlier call on the same row are not carried into the new geometry.
				__Global.CheckOciError(__Global.OCICollSize(
					FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, dll_sdo.ELEM_INFO, ref tmp_dim
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				__Global.CheckOciError(__Global.OCICollTrim(
					FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, tmp_dim, dll_sdo.ELEM_INFO
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				
				__Global.CheckOciError(__Global.OCICollSize(
					FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, dll_sdo.COORDS, ref tmp_dim
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				__Global.CheckOciError(__Global.OCICollTrim(
					FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, tmp_dim, dll_sdo.COORDS
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				
				// Element info
				DLL_OCI_NUMBER elem_info = new DLL_OCI_NUMBER();
				// Each element-info integer is converted into the scratch number elem_info and
				// appended. The same scratch number is reused for every ordinate below.
				int lIdx;
				int lC = _shp.ElemInfoLen - 1;
				for (lIdx = 0; lIdx <= lC; lIdx++)
				{
					tmp_l = _shp.ElemInfo[lIdx];
					__Global.CheckOciError(__Global.OCINumberFromInt(
						FOwner.FOwner.FevaluateError, ref tmp_l, 4u, 2u,
						__Global.ArrayAddress(elem_info.data_ptr, 0)
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
					__Global.CheckOciError(__Global.OCICollAppend(
						FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, __Global.ArrayAddress(elem_info.data_ptr, 0), 0, dll_sdo.ELEM_INFO
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				}
	
				// Coordinates
				lC = _shp.CoordsLen - 1;
				for (lIdx = 0; lIdx <= lC; lIdx++)
				{
					tmp_val = _shp.Coords[lIdx];
					__Global.CheckOciError(__Global.OCINumberFromReal(
						FOwner.FOwner.FevaluateError, ref tmp_val, 8u, __Global.ArrayAddress(elem_info.data_ptr, 0)
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
					__Global.CheckOciError(__Global.OCICollAppend(
						FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, __Global.ArrayAddress(elem_info.data_ptr, 0), 0, dll_sdo.COORDS
				  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				}
			}
	
			// GType is written whether or not there is a point. Both edited structures then go
			// back to the row's memory, which is what makes all the changes above visible to OCI.
			tmp_l = _shp.GType;
			__Global.CheckOciError(__Global.OCINumberFromInt(
				FOwner.FOwner.FevaluateError, ref tmp_l, 4u, 2u, __Global.ArrayAddress(dll_sdo.GTYPE.data_ptr, 0)
			  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
			Marshal.StructureToPtr(dll_sdo, _ptr1, true);
			Marshal.StructureToPtr(dll_sdo_worker, _ptr2, true);
		}
		
		/// <summary>
		/// Saves native array.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <param name="aValue">known tye</param>
		public void SetRecordArray(Int32 aIndex, object aValue)
		{
			// Only stages the bytes, and a value that is not a byte array stores null. Nothing
			// reaches OCI until SetRecordOCI runs for this row.
			FTableAs[aIndex] = aValue as byte[];
		}
		
		/// <summary>
		/// Saves data from internal variable to OCI.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		public void SetRecordOCI(Int32 aIndex)
		{

			IntPtr _lp;
			uint _offset, _olen, _len;
			Int32 _ptr = 0;

			// Reads the row's LOB descriptor from FTable. Only a temporary LOB is written;
			// otherwise the call does nothing.
			_lp = Marshal.ReadIntPtr(FTable + aIndex * FItemLen);
			__Global.CheckOciError(__Global.OCILobIsTemporary(FOwner.FOwner.FevaluateEnv, FOwner.FOwner.FevaluateError, _lp, ref _ptr),
				FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
			if (_ptr != 0)
			{
				// The LOB is trimmed to zero length first so that shorter data leaves no old bytes
				// behind. The staged bytes are then written from offset 1, the first position in
				// OCI LOB offsets. With nothing staged, the LOB stays empty.
				__Global.CheckOciError(__Global.OCILobTrim(FOwner.FOwner.FevaluateSvcCtx, FOwner.FevaluateError, _lp, 0u),
					FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				_offset = 1;
				byte[] val = FTableAs[aIndex];
				_olen = val != null ? (uint)val.Length : 0;
				_len = _olen;
				if (_len > 0)
				{
					__Global.CheckOciError(__Global.OCILobWrite(FOwner.FOwner.FevaluateSvcCtx, FOwner.FevaluateError, _lp, ref _olen,
						_offset, __Global.ArrayAddress(FTableAs[aIndex], 0), _len, 0, 0, 0, 0, 1),
						FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
				}
			}
		}

		/// <summary>
		/// Read string from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>string value</returns>
		public string GetRecordString(Int32 aIndex)
		{
			// Passes the slot, its full width FItemLen and the owner's UTF-16 flag to
			// ReadBufferString. This is the same flag SetRecordString uses to pick the encoding.
			IntPtr p1 = FTable + aIndex * FItemLen;
			String Result;

			Result = __Global.ReadBufferString(p1, FItemLen, FOwner.FOwner.FEvaluateUTF16);

			return Result;
		}
		
		/// <summary>
		/// Read integer from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>int value</returns>
		public Int32 GetRecordInt(Int32 aIndex)
		{
			// Reads four bytes, pairing with SetRecordInt; GetRecordBoolean reuses this method.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Int32 Result;

			Result = Marshal.ReadInt32(p1);

			return Result;
		}
		
		/// <summary>
		/// Read short integer from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>short value</returns>
		public Int16 GetRecordInt16(Int32 aIndex)
		{
			// Reads two bytes, pairing with SetRecordInt16.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Int16 Result;

			Result = Marshal.ReadInt16(p1);

			return Result;
		}
		
		/// <summary>
		/// Read int64 from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>long value</returns>
		public Int64 GetRecordInt64(Int32 aIndex)
		{
			// Converts the OCI number in the slot back to an 8-byte integer, the reverse of
			// SetRecordInt64.
			IntPtr p1 = FTable + aIndex * FItemLen;
			Int64 Result = 0;
			__Global.CheckOciError(__Global.OCINumberToInt(
				FOwner.FevaluateError, p1, 8u, 2u, ref Result
			  ), FOwner.FevaluateError, FOwner.FOwner.FEvaluateUTF16);
			return Result;
		}
		
		/// <summary>
		/// Read double from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>double value</returns>
		public double GetRecordDouble(Int32 aIndex)
		{
			IntPtr p1 = FTable + aIndex * FItemLen;
			double Result;

			Result = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p1));

			return Result;
		}
		
		/// <summary>
		/// Read datetime from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>datetime value</returns>
		public DateTime GetRecordDateTime(Int32 aIndex)
		{
			DateTime Result;
			byte[] val_date = new byte[0];
			
			IntPtr p1 = FTable + aIndex * FItemLen;
			
			Array.Resize(ref val_date, 7);
			Marshal.Copy(p1, val_date, 0, 7);
			
			// Reverses the seven-byte layout: year = (byte0 - 100) * 100 + byte1 - 100, taken as
			// an absolute value, so 119 and 150 give 1950. Hour, minute and second are each the
			// stored byte minus 1, and milliseconds come back as 0.
			System.DateTime dt_date = LorlaRel.RTL.__Global.EncodeDate(
				(ushort)LorlaRel.RTL.__Global.Abs((val_date[0] - 100)*100 + val_date[1] - 100), val_date[2], val_date[3]);
			System.DateTime dt_time = LorlaRel.RTL.__Global.EncodeTime((ushort)(val_date[4] - 1), (ushort)(val_date[5] - 1), (ushort)(val_date[6] - 1), 0);
			
			// keep negative value
			if (dt_date < new DateTime(1899,12,30,0,0,0 ))
			{
				Result = dt_date.AddHours(-dt_time.Hour);
				Result = Result.AddMinutes(-dt_time.Minute);
				Result = Result.AddSeconds(-dt_time.Second);
			}
			else
			{
				Result = dt_date.AddHours(dt_time.Hour);
				Result = Result.AddMinutes(dt_time.Minute);
				Result = Result.AddSeconds(dt_time.Second);
			}
			return Result;
		}
		
		/// <summary>
		/// Read boolean from a field at nominated position.
		/// </summary>
		/// <param name="aIndex">record number (zero based)</param>
		/// <returns>boolean value</returns>
		public bool GetRecordBoolean(Int32 aIndex)
		{
			// Any non-zero four-byte value reads as true, matching the 1 or 0 written by
			// SetRecordBoolean.
			int val_int = GetRecordInt(aIndex);
			bool Result = (val_int == 0) ? false : true;
			return Result;
		}
	}
}
