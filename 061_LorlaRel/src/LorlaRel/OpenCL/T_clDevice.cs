/*
 * Wraps one OpenCL device handle and caches its properties. The constructor queries the device
 * through clGetDeviceInfo for dozens of properties, stores each in an F-prefixed field, and
 * finally creates a T_clContext for the device. Fixed-size values go through a short-lived
 * unmanaged buffer that is allocated, filled, read and freed for each query. Strings use a
 * two-call pattern that first asks for the byte count and then fetches the text. The Create*
 * methods build queues, programs, buffers and images on that context's pContext, and doDestroy
 * frees the context before the base teardown.
 */
using System;
using System.Runtime.InteropServices;

using LorlaRel.RTL;

using LorlaRel.RENNORIX;

namespace LorlaRel.OpenCL
{
		#region T_clDevice

		/// <summary>
		/// Property values are captured once, in the constructor, and the getters below only return
		/// the cached fields, so they never query the device again after construction.
		/// </summary>
		internal class T_clDevice  : LorlaRel.RTL.DRAROVEL_ObjectDisposable 
		{

			#region Fields

			/// <summary>
			/// Raw device handle passed to the constructor; it is used for every clGetDeviceInfo
			/// call, for the context and for command queues, and doDestroy does not release it.
			/// </summary>
			internal IntPtr                      pDevice    ;
			internal DRAROVEL_OpenCLDeviceInfo       oDeviceInfo;
			internal String                      FName                        ;
			internal String                      FVendor                      ;
			internal String					   FVersion                     ;
			internal String					   FProfile                     ;
			internal Boolean                     FIsCPU                       ;
			internal Boolean                     FIsGPU                       ;
			internal Boolean					   FIsAccelerator               ;
			internal Boolean					   FIsDefault                   ;
			internal UIntPtr				   FMaxWorkGroupSize            ;
			internal UInt32					   FPreferredVectorWidthChar    ;
			internal UInt32					   FPreferredVectorWidthShort   ;
			internal UInt32					   FPreferredVectorWidthInt     ;
			internal UInt32					   FPreferredVectorWidthLong    ;
			internal UInt32					   FPreferredVectorWidthFloat   ;
			internal UInt32					   FPreferredVectorWidthDouble  ;
			internal UInt32					   FPreferredVectorWidthHalf    ;
			internal UInt32					   FNativeVectorWidthChar       ;
			internal UInt32					   FNativeVectorWidthShort      ;
			internal UInt32					   FNativeVectorWidthInt        ;
			internal UInt32					   FNativeVectorWidthLong       ;
			internal UInt32					   FNativeVectorWidthFloat      ;
			internal UInt32					   FNativeVectorWidthDouble     ;
			internal UInt32					   FNativeVectorWidthHalf       ;
			internal UInt32					   FMaxClockFrequency           ;
			internal UInt32					   FAddressBits                 ;
			internal UInt64					   FMaxMemAllocSize             ;
			internal Boolean					   FIsImageSupport              ;
			internal UInt32					   FMaxReadImageArgs            ;
			internal UInt32					   FMaxWriteImageArgs           ;
			internal UIntPtr				   FImage2DMaxWidth             ;
			internal UIntPtr				   FImage2DMaxHeight            ;
			internal UIntPtr				   FImage3DMaxWidth             ;
			internal UIntPtr				   FImage3DMaxHeight            ;
			internal UIntPtr				   FImage3DMaxDepth             ;
			internal UInt32					   FMaxSamplers                 ;
			internal UIntPtr				   FMaxParameterSize            ;
			internal UInt32					   FMemBaseAddrAlign            ;
			internal UInt32					   FMinDataTypeAlignSize        ;
			internal UInt32					   FGlobalMemCacheLineSize      ;
			internal UInt64					   FGlobalMemCacheSize          ;
			internal UInt64					   FGlobalMemSize               ;
			internal UInt64					   FMaxConstantBufferSize       ;
			internal UInt32					   FMaxConstantArgs             ;
			internal UInt64					   FLocalMemSize                ;
			internal Boolean					   FIsErrorCorrectionSupport    ;
			internal Boolean					   FIsHostUnifiedMemory         ;
			internal UIntPtr				   FProfilingTimerResolution    ;
			internal Boolean					   FIsEndianLittle              ;
			internal Boolean					   FIsAvailable                 ;
			internal Boolean					   FIsCompilerAvailable         ;
			internal UInt32					   FVendorId                    ;
			internal UInt32					   FMaxComputeUnits             ;
			internal UInt32					   FMaxWorkItemDimensions       ;
			/// <summary>
			/// Number of entries in FExtensions, computed by counting space-delimited tokens in the
			/// extension string; the indexer accepts 0 to FExtensionCount - 1.
			/// </summary>
			internal Int32                       FExtensionCount;
			internal String[]					   FExtensions;

			internal String                      FOpenCLCVersion;
			internal String                      FDriverVersion;

			/// <summary>
			/// Derived from the first letter of the upper-cased vendor string, not from FVendorId.
			/// </summary>
			internal T_clDeviceVendor            FDeviceVendor              ;
			/// <summary>
			/// Single-valued summary of the device-type bit mask; the separate FIs* flags keep
			/// every bit that was set.
			/// </summary>
			internal DRAROVEL_OpenCLDeviceType       FDeviceType                ;
			/// <summary>
			/// Created at the end of the constructor; every Create* method dereferences it, so it
			/// must be non-null whenever they are called.
			/// </summary>
			internal T_clContext                 FContext                   ;
			#endregion //Fields

			/// <summary>
			/// Plain array access with no bounds check of its own, so an index outside
			/// 0..FExtensionCount-1 throws the array's IndexOutOfRangeException.
			/// </summary>
			internal String fget_Extensions( Int32 _idx ) {
				return FExtensions[_idx];
			}

			#region Constructors

			/// <summary>
			/// Runs one query after another in a fixed sequence. Each status lands in
			/// __Global.oclError and is overwritten by the next call, so after construction
			/// oclError reflects only the last query, the one made by the T_clContext constructor.
			/// </summary>
			public T_clDevice( IntPtr _id ) {

			pDevice     = _id;

			// pValue is reused both as the unmanaged result buffer and, in the string queries, as
			// the out slot that receives a byte count; pReturn receives sizes that are never read.
			IntPtr pValue   ; 
			IntPtr pReturn  ;

			#region Device

			#region Base

			// Fixed-size pattern: allocate exactly the value's width, query with that width, read
			// it, then free the buffer before the next query reuses pValue.
			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100D, (IntPtr)4, pValue , out pReturn );
			FAddressBits = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1027, (IntPtr)4, pValue , out pReturn );
			UInt32 Available = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			// Boolean properties come back as a 4-byte integer; any nonzero value sets the flag,
			// and zero leaves it at its default false.
			if( Available != 0) 			
				FIsAvailable = true ;		

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1028, (IntPtr)4, pValue , out pReturn );
			UInt32 CompilerAvailable = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			if( CompilerAvailable != 0) 			
				FIsCompilerAvailable = true ;

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1026, (IntPtr)4, pValue , out pReturn );
			UInt32 EndianLittle = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			if( EndianLittle != 0 ) 			
				FIsEndianLittle = true ;

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1024, (IntPtr)4, pValue , out pReturn );
			UInt32 ErrorCorrectionSupport = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			if( ErrorCorrectionSupport != 0) 			
				FIsErrorCorrectionSupport = true ;

			// Two-call string pattern: the first call passes size zero and no buffer, so the only
			// output is the required byte count, written into pValue through the out argument.
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1030, (IntPtr)0, (IntPtr)0, out pValue );
			// The count held in pValue is converted to an integer and used to size the allocation
			// and as the buffer length for the second call; PtrToStringAnsi then reads up to the
			// terminating null.
			UInt64 Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1030, (IntPtr)(Int64)Var, pValue , out pReturn );
			string Extensions = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			// First pass counts the positions where a space directly follows a non-space
			// character, which is the number of tokens minus one. Example: "ab cd ef" has such
			// spaces at indexes 2 and 5, giving 2.
			FExtensionCount = 0 ;
			for (int I = 0 , T = LorlaRel.RTL.__Global.StringLast( Extensions ) ; I <= T ; I ++ )			 {
				if( I > 0 ) {
					if (Extensions[I] == ' ' && Extensions[I - 1] != ' ')						
						FExtensionCount ++ ;
				}
			}
			// Adds one for the token after the last counted space. "ab cd ef" thus gives 3, and a
			// string with no spaces gives 1.
			FExtensionCount ++ ;

			// StartIdx marks where the current token begins, and Count is the next FExtensions
			// slot to fill.
			int StartIdx = 0 ;
			int Count = 0 ;
			// The array is sized from the first pass, and the second pass uses the same space
			// test, so it fills slots 0..FExtensionCount-2 and leaves the last slot for the tail
			// copy.
			Array.Resize( ref FExtensions, FExtensionCount );
			for (int I = 0 , T = LorlaRel.RTL.__Global.StringLast( Extensions ) ; I <= T ; I ++ )			 {
				if( I > 0 ) {
					if (Extensions[I] == ' ' && Extensions[I - 1] != ' ')						
					{
						// Copies from StartIdx up to the space itself. For "ab cd ef" at I = 2
						// this copies 2 characters from 0 ("ab"), and StartIdx becomes 3. Only the
						// first space of a run ends a token, so in "ab  cd" the extra space stays
						// at the front of the next entry.
						FExtensions[Count] = LorlaRel.RTL.__Global.Copy(Extensions, StartIdx, I - StartIdx);							
						StartIdx = I + 1  ;
						Count ++ ;
					}
				}
			}
			// The tail entry takes everything from StartIdx to the end. For "ab cd ef", StartIdx
			// is 6 and the length is 8 - 6 = 2, giving "ef". With a trailing space the range after
			// it has zero length.
			FExtensions[Count] = LorlaRel.RTL.__Global.Copy(Extensions, (StartIdx), (Int32)(((Extensions != null ? Extensions.Length : 0) - StartIdx) + 0));

			// 64-bit properties such as memory and cache sizes use an 8-byte buffer and ReadInt64,
			// cast to UInt64.
			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x101E, (IntPtr)8, pValue , out pReturn );
			FGlobalMemCacheSize   = (UInt64)Marshal.ReadInt64( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x101D, (IntPtr)4, pValue , out pReturn );
			FGlobalMemCacheLineSize   = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x101F, (IntPtr)8, pValue , out pReturn );
			FGlobalMemSize   = (UInt64)Marshal.ReadInt64( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1035, (IntPtr)4, pValue , out pReturn );
			UInt32 UnifiedMemory = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			if( UnifiedMemory != 0) 			
				FIsHostUnifiedMemory = true ;			

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1016, (IntPtr)4, pValue , out pReturn );
			UInt32 IsImageSupport = (UInt32)Marshal.ReadInt32( pValue  ) ;
			Marshal.FreeHGlobal( pValue );
			if( IsImageSupport != 0) 			
				FIsImageSupport = true ;	
			
			// Pointer-sized properties allocate UIntPtr.Size bytes and pass that size to the
			// query, but only the first four bytes are read and zero-extended into the UIntPtr
			// field.
			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1012, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FImage2DMaxHeight = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1011, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FImage2DMaxWidth = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1015, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FImage3DMaxDepth = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1014, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FImage3DMaxHeight = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1013, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FImage3DMaxWidth = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );
			
			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1023, (IntPtr)8, pValue , out pReturn );
			FLocalMemSize   = (UInt64)Marshal.ReadInt64( pValue ) ;
			Marshal.FreeHGlobal( pValue );


			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100C, (IntPtr)4, pValue , out pReturn );
			FMaxClockFrequency   = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1002, (IntPtr)4, pValue , out pReturn );
			FMaxComputeUnits   = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1021, (IntPtr)4, pValue , out pReturn );
			FMaxConstantArgs   = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1020, (IntPtr)8, pValue , out pReturn );
			FMaxConstantBufferSize   = (UInt64)Marshal.ReadInt64( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1010, (IntPtr)8, pValue , out pReturn );
			FMaxMemAllocSize   = (UInt64)Marshal.ReadInt64( pValue ) ;
			Marshal.FreeHGlobal( pValue );
	

			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1017, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FMaxParameterSize   = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100E, (IntPtr)4, pValue , out pReturn );
			FMaxReadImageArgs   = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1018, (IntPtr)4, pValue , out pReturn );
			FMaxSamplers = (UInt32)Marshal.ReadInt32( pValue  ) ;
			Marshal.FreeHGlobal( pValue );
			
			pValue = Marshal.AllocHGlobal( UIntPtr.Size );
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1004, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FMaxWorkGroupSize = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1003, (IntPtr)4, pValue , out pReturn );
			FMaxWorkItemDimensions = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			
			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100F, (IntPtr)4, pValue , out pReturn );
			FMaxWriteImageArgs = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1019, (IntPtr)4, pValue , out pReturn );
			FMemBaseAddrAlign = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x101A, (IntPtr)4, pValue , out pReturn );
			FMinDataTypeAlignSize = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			// The device name uses the same count-then-fetch string pattern as the extension list.
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102B, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102B, (IntPtr)(Int64)Var, pValue , out pReturn );
			FName = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1036, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthChar = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1037, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthShort = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1038, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthInt = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1039, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthLong = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x103A, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthFloat = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x103B, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthDouble = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x103C, (IntPtr)4, pValue , out pReturn );
			FNativeVectorWidthHalf = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x103D, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x103D, (IntPtr)(Int64)Var, pValue , out pReturn );
			FOpenCLCVersion = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1006, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthChar = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1007, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthShort = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1008, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthInt = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1009, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthLong = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100A, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthFloat = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x100B, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthDouble = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1034, (IntPtr)4, pValue , out pReturn );
			FPreferredVectorWidthHalf = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102E, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102E, (IntPtr)(Int64)Var, pValue , out pReturn );
			FProfile = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			pValue   = Marshal.AllocHGlobal(  UIntPtr.Size ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1025, (IntPtr)UIntPtr.Size, pValue , out pReturn );
			FProfilingTimerResolution = (UIntPtr)(UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			#endregion //Base

			// The device type is read as an 8-byte bit mask, then decoded below.
			pValue   = Marshal.AllocHGlobal(  8 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1000, (IntPtr)8, pValue , out pReturn );
			UInt64 DevType = (UInt64)Marshal.ReadInt64(pValue) ;
			Marshal.FreeHGlobal( pValue );

			#region DevType

			// The flags are reset explicitly before the bit tests, so only bits present in this
			// mask can set them.
			FIsCPU      = false ;
			FIsGPU      = false ;
			FIsAccelerator = false ;
			FIsDefault      = false ;

			// Each flag tests its own bit independently: 4 sets FIsGPU, 2 FIsCPU, 8 FIsAccelerator
			// and 1 FIsDefault. A mask of 6 therefore sets both FIsGPU and FIsCPU.
			if((DevType & 4) == 4) 				
				FIsGPU = true;			
			if ((DevType & 2) == 2 ) 				
				FIsCPU = true;			
			if((DevType & 8) == 8) 				
				FIsAccelerator = true; 				
			if( (DevType & 1) == 1 )
					FIsDefault = true  ;

			// The order gives CPU priority over GPU, and GPU over accelerator. A mask of 6 yields
			// CPU, and a mask with none of these three bits, such as 1, also falls back to CPU.
			if (FIsCPU)
				FDeviceType = DRAROVEL_OpenCLDeviceType.CPU;
			else if (FIsGPU)
				FDeviceType = DRAROVEL_OpenCLDeviceType.GPU;
			else if (FIsAccelerator)
				FDeviceType = DRAROVEL_OpenCLDeviceType.Accelerator;
			else
				FDeviceType = DRAROVEL_OpenCLDeviceType.CPU;

			#endregion //DevType

			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102C, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102C, (IntPtr)(Int64)Var, pValue , out pReturn );
			FVendor = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			string sVendorId;

			// An empty or null vendor string goes straight to Unknown, which also keeps
			// sVendorId[0] from being read on an empty string.
			if ((FVendor != null ? FVendor.Length : 0) > 0) {
				sVendorId = LorlaRel.RTL.__Global.UpperCase(FVendor);
				// Only the first character is compared, after upper-casing, so a vendor string
				// starting with lowercase 'n' still maps to T_clDeviceVendor.Nvidia, and any other
				// first letter gives Unknown.
				if (sVendorId[0] == 'N') {
					FDeviceVendor = T_clDeviceVendor.Nvidia;
				} else if (sVendorId[0] == 'A') {
					FDeviceVendor = T_clDeviceVendor.AMD;
				} else if (sVendorId[0] == 'I') {
					FDeviceVendor = T_clDeviceVendor.Intel;
				} else FDeviceVendor = T_clDeviceVendor.Unknown ;
			} else FDeviceVendor = T_clDeviceVendor.Unknown ;

			// The numeric vendor id is stored separately and plays no part in choosing
			// FDeviceVendor.
			pValue   = Marshal.AllocHGlobal(  4 ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x1001, (IntPtr)4, pValue , out pReturn );
			FVendorId = (UInt32)Marshal.ReadInt32( pValue ) ;
			Marshal.FreeHGlobal( pValue );

			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102f, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102f, (IntPtr)(Int64)Var, pValue , out pReturn );
			FVersion = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102D, (IntPtr)0, (IntPtr)0, out pValue );
			Var = (UInt64)(Int64)pValue ;			
			pValue   = Marshal.AllocHGlobal( (IntPtr)(Int64)Var ) ;
			__Global.oclError = __Global.clGetDeviceInfo( pDevice, 0x102D, (IntPtr)(Int64)Var, pValue , out pReturn );
			FDriverVersion = Marshal.PtrToStringAnsi(pValue) ;
			Marshal.FreeHGlobal( pValue );

			// The context is created last, from the same handle, so all device properties are
			// already cached before any object can be created on it.
			FContext = new T_clContext( pDevice );
			#endregion //Device

			}
			#endregion //Constructors
					  
			/// <summary>
			/// Teardown runs in reverse dependency order: cached extensions first, then the
			/// context, then the base class.
			/// </summary>
			protected internal override void doDestroy() {
			// Resizing to zero leaves an empty array rather than null, so a later ExtensionCount
			// read still returns the old count while the indexer would throw.
			Array.Resize<String>( ref FExtensions, 0 );
			// FreeObject takes a ref Object, so the context passes through an Object local, and
			// whatever FreeObject leaves there is cast back into FContext.
			Object tmp0 = FContext;
			LorlaRel.RTL.__Global.FreeObject(ref tmp0);
			FContext = (T_clContext)tmp0;
			// Called last so the base teardown runs after this class has released what it owns.
			base.doDestroy();
		}

		#region Functions
		/// <summary>
		/// Builds a queue bound to both this device handle and its context; _ooo and _prof are
		/// passed through unchanged to the T_clCommandQueue constructor.
		/// </summary>
		public T_clCommandQueue CreateCommandQueue( Boolean _ooo, Boolean _prof ) {
			T_clCommandQueue Result = new T_clCommandQueue( this.pDevice, this.FContext.pContext, _ooo, _prof );
			return Result;
		}

		/// <summary>
		/// Builds a program from source text _src on this device's context; _opt is handed on as
		/// given.
		/// </summary>
		public T_clProgram CreateProgram( String _src, String _opt ) {
			T_clProgram Result = new T_clProgram( this.FContext.pContext, _src, _opt );
			return Result;
		}

		/// <summary>
		/// Overload that builds the program from a T_clBinaries object instead of source, on the
		/// same context.
		/// </summary>
		public T_clProgram CreateProgram( T_clBinaries _bin, String _opt ) {
			T_clProgram Result = new T_clProgram( this.FContext.pContext, _bin, _opt );
			return Result;
		}

		/// <summary>
		/// Allocates a buffer on this device's context; _keridx and _argidx are not used here and
		/// are only forwarded to T_clBuffer.
		/// </summary>
		public T_clBuffer CreateBuffer( DRAROVEL_OpenCLMemoryFlag _flags, UIntPtr _size, IntPtr _data, Int32 _keridx, Int32 _argidx ) {
			T_clBuffer Result = new T_clBuffer( this.FContext.pContext, _flags, _size, _data, _keridx, _argidx );
			return Result;
		}

		/// <summary>
		/// Generic image creation: format and descriptor arrive as raw pointers and are forwarded
		/// without inspection.
		/// </summary>
		public T_clImage CreateImage( DRAROVEL_OpenCLMemoryFlag _flags, IntPtr _format, IntPtr _desc, IntPtr _data ) {
			T_clImage Result = new T_clImage( this.FContext.pContext, _flags, _format, _desc, _data );
			return Result;
		}

		/// <summary>
		/// The 2D variant takes explicit width, height and row pitch instead of a descriptor
		/// pointer.
		/// </summary>
		public T_clImage2D CreateImage2D( DRAROVEL_OpenCLMemoryFlag _flags, IntPtr _format, UIntPtr _width, UIntPtr _height, UIntPtr _rpitch, IntPtr _data ) {
			T_clImage2D Result = new T_clImage2D( this.FContext.pContext, _flags, _format, _width, _height, _rpitch, _data );
			return Result;
		}

		/// <summary>
		/// The 3D variant adds depth and slice pitch to the 2D parameters.
		/// </summary>
		public T_clImage3D CreateImage3D( DRAROVEL_OpenCLMemoryFlag _flags, IntPtr _format, UIntPtr _width, UIntPtr _height, UIntPtr _depth, UIntPtr _rpitch, UIntPtr _spitch, IntPtr _data ) {
			T_clImage3D Result = new T_clImage3D( this.FContext.pContext, _flags, _format, _width, _height, _depth, _rpitch, _spitch, _data );
			return Result;
		}
		#endregion //Functions
		

			#region Properties
		public String Name {
			get { return FName; }
		}

		public String Vendor {
			get { return FVendor; }
		}

		public String Version {
			get { return FVersion; }
		}

		public String Profile {
			get { return FProfile; }
		}

		public String OpenCLCVersion {
			get { return FOpenCLCVersion; }
		}

		public String DriverVersion {
			get { return FDriverVersion; }
		}

		public UIntPtr MaxWorkGroupSize {
			get { return FMaxWorkGroupSize; }
		}

		public UInt32 MaxClockFrequency {
			get { return FMaxClockFrequency; }
		}

		public UInt64 MaxMemAllocSize {
			get { return FMaxMemAllocSize; }
		}

		public UInt32 MaxComputeUnits {
			get { return FMaxComputeUnits; }
		}

		/// <summary>
		/// Reflects only the nonzero test made during construction; it is not re-queried later.
		/// </summary>
		public Boolean IsAvailable {
			get { return FIsAvailable; }
		}

		public Boolean IsGPU {
			get { return FIsGPU; }
		}

		public Boolean IsCPU {
			get { return FIsCPU; }
		}

		public Boolean IsAccelerator {
			get { return FIsAccelerator; }
		}

		/// <summary>
		/// Set once in the constructor and not changed by doDestroy.
		/// </summary>
		public Int32 ExtensionCount {
			get { return FExtensionCount; }
		}

		/// <summary>
		/// IndexerName exposes this indexer under the metadata name Extensions instead of the
		/// default Item; it delegates to fget_Extensions and so shares its bounds behaviour.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Extensions")]
		public String this[Int32 _idx] {
			get { return fget_Extensions(_idx); }
		}

		public T_clDeviceVendor DeviceVendor {
			get { return FDeviceVendor; }
		}

		/// <summary>
		/// Always one of CPU, GPU or Accelerator as chosen in the constructor, never a combination;
		/// use IsGPU, IsCPU and IsAccelerator to see every bit that was set.
		/// </summary>
		public DRAROVEL_OpenCLDeviceType DeviceType {
			get { return FDeviceType; }
		}

		/// <summary>
		/// Returns the field as it stands, so after doDestroy this is whatever FreeObject left in
		/// FContext.
		/// </summary>
		public T_clContext Context {
			get { return FContext; }
		}
		#endregion //Properties

}

		#endregion //T_clDevice

}
