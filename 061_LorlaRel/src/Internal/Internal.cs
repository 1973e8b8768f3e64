/*
 * Wraps the GDAL native library for the rest of the program. QTS offers two routes into
 * gdal300.dll: static DllImport declarations that the runtime binds on first call, and Load, which
 * loads a library from a given path and stores entry-point addresses in its public IntPtr fields
 * through bindProc and procName. HTu holds one dataset handle and a reference to a QTS. It calls
 * the static imports directly, passing that handle to gather metadata into a string list and
 * reading the library's last error text. Exists reports whether a nonzero handle has been assigned
 * through setHandle, and collectMetadata passes that stored handle to GDAL.
 */
using System ;
using System .ComponentModel ;
using System .Globalization ;
using System .Text ;
using System .Runtime .InteropServices ;
using System .Security ;
using BranoMex .Elements .System ;
using Microsoft .Win32;

namespace Internal
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using BranoMex.Elements.System;
/// <summary>
///   GDAL library methods.
/// </summary>
internal class QTS
{
	/// <summary>
	///   Constructor of the class.
	/// </summary>
	public QTS(  )
	{
		
		avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
		mbd.rbKt();

		// isReady starts false, so the first Load call does the loading and binding work.
		isReady = false;
	}

	#region Global variables

	/// <summary>
	///   Library handle.
	/// </summary>
	private IntPtr GDAL = System.IntPtr.Zero ;

	/// <summary>
	///   Is ready.
	/// </summary>
    private bool isReady = false  ;

	/// <summary>
	/// Each of these address fields stays zero until Load resolves it through bindProc; after a
	/// failed Load, fields bound before the failure keep their values.
	/// </summary>
	public IntPtr GDALAllRegister ;

	public IntPtr GDALOpen ;

	public IntPtr GDALClose ;

	public IntPtr GDALCreate ;

	public IntPtr GDALComputeRasterMinMax ;

	public IntPtr GDALGetDriverLongName ;

	public IntPtr GDALGetDriverShortName ;

	public IntPtr GDALGetBlockSize ;

	public IntPtr GDALGetColorEntry ;

	public IntPtr GDALSetColorEntry ;

	public IntPtr GDALCreateColorTable ;

	public IntPtr GDALGetColorEntryCount ;

	public IntPtr GDALGetColorInterpretationName ;

	public IntPtr GDALGetDataTypeSize ;

	public IntPtr GDALGetDataTypeName ;

	public IntPtr GDALGetDatasetDriver ;

	public IntPtr GDALGetDriverByName ;

	public IntPtr GDALGetDriver ;

	public IntPtr GDALGetDriverCount ;

	public IntPtr GDALGetGCPProjection ;

	public IntPtr GDALGetGeoTransform ;

	public IntPtr GDALSetGeoTransform ;

	public IntPtr GDALGetMetadata ;

	public IntPtr GDALGetMetadataItem ;

	public IntPtr GDALGetProjectionRef ;

	public IntPtr GDALSetProjection ;

	public IntPtr GDALGetRasterBand ;

	public IntPtr GDALGetRasterBandXSize ;

	public IntPtr GDALGetRasterBandYSize ;

	public IntPtr GDALGetRasterColorInterpretation ;

	public IntPtr GDALGetRasterColorTable ;

	public IntPtr GDALGetRasterCount ;

	public IntPtr GDALGetRasterDataType ;

	public IntPtr GDALGetRasterMaximum ;

	public IntPtr GDALGetRasterMinimum ;

	public IntPtr GDALGetRasterNoDataValue ;

	public IntPtr GDALSetRasterNoDataValue ;

	public IntPtr GDALGetRasterXSize ;

	public IntPtr GDALGetRasterYSize ;

	public IntPtr GDALRasterIO ;


	/// <summary>
	/// These list and error helpers are resolved by name alongside the GDAL functions; in Load,
	/// every one except CPLGetLastErrorMsg is given in plain form with no stdcall decoration.
	/// </summary>
	public IntPtr CSLFetchBoolean ;

	public IntPtr CSLCount ;

	public IntPtr CSLGetField ;

	public IntPtr CPLGetLastErrorMsg ;

	/// <summary>
	///   Characters kept in an entry point name on 64-bit: letters and underscore.
	/// </summary>
	private static readonly byte[] procNameChars =
		{ 0, 0, 0, 0, 0, 0, 0, 0, 254, 255, 255, 135, 254, 255, 255, 7 } ;

	#endregion	//	Global variables

	#region Import methods

	/// <summary>
	/// The runtime resolves each static import by its EntryPoint when it is first called,
	/// separately from the addresses that Load stores in the fields above.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALAllRegister",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void AllRegister(
		) ;

	/// <summary>
	/// GDAL reads the byte array as a C string, so the caller must encode the file name and end it
	/// with a zero byte.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALOpen",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr Open(
		 byte[] arg0,
		 Int32 arg1
		) ;


	/// <summary>
	/// The arguments are the driver handle, file name, X size, Y size, band count, data type and an
	/// option list; the return value is the new dataset handle.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALCreate",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr Create(
		 IntPtr arg0,
		 String arg1,
		 Int32 arg2,
		 Int32 arg3,
		 Int32 arg4,
		 Int32 arg5,
		 IntPtr arg6
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALCreateCopy",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr CreateCopy(
		 IntPtr arg0,
		 String arg1,
		 IntPtr arg2,
		 Int32 arg3,
		 IntPtr arg4,
		 iTn arg5,
		 IntPtr arg6
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDataTypeSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetDataTypeSize(
		 Int32 arg0
		) ;


	/// <summary>
	/// A null domain selects GDAL's default metadata domain; the returned list belongs to GDAL and
	/// is not freed by the caller.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetMetadata",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetMetadata(
		 IntPtr arg0,
		 string arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetMetadataItem",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetMetadataItem(
		 IntPtr arg0,
		 string arg1,
		 string arg2
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDatasetDriver",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDatasetDriver(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDriverByName",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDriverByName(
		 String arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDriver",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDriver(
		 Int32 arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDriverCount",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetDriverCount(
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALClose",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void Close(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterXSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterXSize(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterYSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterYSize(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterCount",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterCount(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterBand",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetRasterBand(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetProjectionRef",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetProjectionRef(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALSetProjection",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 SetProjection(
		 IntPtr arg0,
		 string arg1
		) ;


	/// <summary>
	/// arg1 must point to a buffer of six doubles that GDAL fills with the geotransform.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetGeoTransform",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetGeoTransform(
		 IntPtr arg0,
		 IntPtr arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALSetGeoTransform",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 SetGeoTransform(
		 IntPtr arg0,
		 IntPtr arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetGCPProjection",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetGCPProjection(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetGCPCount",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetGCPCount(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetGCPs",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetGCPs(
		 IntPtr arg0
		) ;


	/// <summary>
	/// arg0 is the GCP count, arg1 the GCP array and arg2 a six-double output buffer; a nonzero
	/// return means a transform was produced.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGCPsToGeoTransform",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GCPsToGeoTransform(
		 Int32 arg0,
		 IntPtr arg1,
		 IntPtr arg2,
		 Int32 arg3
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDriverShortName",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDriverShortName(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDriverLongName",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDriverLongName(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterDataType",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterDataType(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetDataTypeName",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetDataTypeName(
		 Int32 arg0
		) ;


	/// <summary>
	/// arg1 and arg2 must each point to an Int32 that receives the block width and the block
	/// height.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetBlockSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void GetBlockSize(
		 IntPtr arg0,
		 IntPtr arg1,
		 IntPtr arg2
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterBandXSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterBandXSize(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterBandYSize",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterBandYSize(
		 IntPtr arg0
		) ;


	/// <summary>
	/// This is declared StdCall, like most of the imports above, and the convention must match the
	/// export or the stack is left unbalanced.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALCreateColorTable",
	           CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr CreateColorTable(
		 Int32 arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterColorInterpretation",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetRasterColorInterpretation(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterColorTable",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetRasterColorTable(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterMaximum",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Double GetRasterMaximum(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterMinimum",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Double GetRasterMinimum(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	/// <summary>
	/// arg2 must point to two doubles that receive the minimum and the maximum.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALComputeRasterMinMax",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void ComputeRasterMinMax(
		 IntPtr arg0,
		 Int32 arg1,
		 IntPtr arg2
		) ;


	/// <summary>
	/// The arguments run band, read/write flag, X and Y offset, window width and height, buffer,
	/// buffer width and height, buffer type, pixel spacing and line spacing. With both spacings at
	/// 0, a 256 by 256 buffer of one-byte pixels needs 65536 bytes.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALRasterIO",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 RasterIO(
		 IntPtr arg0,
		 Int32 arg1,
		 Int32 arg2,
		 Int32 arg3,
		 Int32 arg4,
		 Int32 arg5,
		 IntPtr arg6,
		 Int32 arg7,
		 Int32 arg8,
		 Int32 arg9,
		 Int32 arg10,
		 Int32 arg11
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetRasterNoDataValue",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Double GetRasterNoDataValue(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALSetRasterNoDataValue",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 SetRasterNoDataValue(
		 IntPtr arg0,
		 Double arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetColorEntryCount",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 GetColorEntryCount(
		 IntPtr arg0
		) ;


	/// <summary>
	/// arg2 points to the colour entry to copy into slot arg1.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALSetColorEntry",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void SetColorEntry(
		 IntPtr arg0,
		 Int32 arg1,
		 IntPtr arg2
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetColorEntry",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetColorEntry(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "GDALGetColorInterpretationName",
	           CallingConvention =  CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetColorInterpretationName(
		 Int32 arg0
		) ;


	/// <summary>
	/// When the key is not in the list, arg2 is returned as the default.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "CSLFetchBoolean",
	           CallingConvention =  CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 FetchBoolean(
		 IntPtr arg0,
		 string arg1,
		 Int32 arg2
		) ;


	/// <summary>
	/// Counts the strings up to the terminating null; a null list counts as 0.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "CSLCount",
	           CallingConvention =  CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public extern static Int32 CountList(
		 IntPtr arg0
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "CSLGetField",
	           CallingConvention =  CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetListField(
		 IntPtr arg0,
		 Int32 arg1
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "CPLGetLastErrorMsg",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr GetLastErrorMessage(
		) ;


	[DllImport("gdal300.dll",
	           EntryPoint =  "CPLSetConfigOption",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void SetConfigOption(
		 String arg0,
		 String arg1
		) ;


	/// <summary>
	/// The list may be reallocated, so the returned pointer must replace the one that was passed
	/// in.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "CSLAddString",
	           CallingConvention =  CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public extern static IntPtr AddListString(
		 IntPtr arg0,
		 String arg1
		) ;


	/// <summary>
	/// Frees the list together with each string it holds.
	/// </summary>
	[DllImport("gdal300.dll",
	           EntryPoint =  "CSLDestroy",
	           CallingConvention =  CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public extern static void DestroyList(
		 IntPtr arg0
		) ;


	#endregion	//	Import methods

	/// <summary>
	///   Load the library and resolve its entry points.
	/// </summary>
	/// <param name="path">
	///   Library to be loaded.
	/// </param>
	/// <returns>
	///   True if the library is ready.
	/// </returns>
	public bool Load( string path )
	{
		// After a successful Load, a second call returns true at once and ignores path, so the
		// library loaded first stays in use.
		bool result = isReady;
		if ( isReady )
			return result;

		try
		{
			// GDAL must be set before any bindProc call, because every lookup searches this module
			// handle.
			GDAL = LorlaRel.RENNORIX.__Global.LoadLibraryWithinHinstance( path );
			// A zero handle means the load failed and Abort is called; any exception raised inside
			// this try block ends in the catch below.
			if ( GDAL == System.IntPtr.Zero )
				LorlaRel.RTL.__Global.Abort();

			// Names are given in 32-bit stdcall form: an underscore, the name, then @ and the
			// argument bytes. _GDALRasterIO@48, for example, covers twelve four-byte arguments,
			// and procName rewrites these names on other platforms.
			bindProc( ref GDALAllRegister, "_GDALAllRegister@0" );
			bindProc( ref GDALClose, "_GDALClose@4" );
			bindProc( ref GDALCreate, "_GDALCreate@28" );
			bindProc( ref GDALComputeRasterMinMax, "_GDALComputeRasterMinMax@12" );
			bindProc( ref GDALGetDriverLongName, "_GDALGetDriverLongName@4" );
			bindProc( ref GDALGetDriverShortName, "_GDALGetDriverShortName@4" );
			bindProc( ref GDALGetBlockSize, "_GDALGetBlockSize@12" );
			bindProc( ref GDALGetColorEntry, "_GDALGetColorEntry@8" );
			bindProc( ref GDALSetColorEntry, "_GDALSetColorEntry@12" );
			bindProc( ref GDALCreateColorTable, "_GDALCreateColorTable@4" );
			bindProc( ref GDALGetColorEntryCount, "_GDALGetColorEntryCount@4" );
			// This cdecl export has no stdcall decoration, so its plain name is passed.
			bindProc( ref GDALGetColorInterpretationName, "GDALGetColorInterpretationName" );
			bindProc( ref GDALGetDataTypeSize, "_GDALGetDataTypeSize@4" );
			bindProc( ref GDALGetDataTypeName, "_GDALGetDataTypeName@4" );
			bindProc( ref GDALGetDatasetDriver, "_GDALGetDatasetDriver@4" );
			bindProc( ref GDALGetDriverByName, "_GDALGetDriverByName@4" );
			bindProc( ref GDALGetDriver, "_GDALGetDriver@4" );
			bindProc( ref GDALGetDriverCount, "_GDALGetDriverCount@0" );
			bindProc( ref GDALGetGCPProjection, "_GDALGetGCPProjection@4" );
			bindProc( ref GDALGetGeoTransform, "_GDALGetGeoTransform@8" );
			bindProc( ref GDALSetGeoTransform, "_GDALSetGeoTransform@8" );
			bindProc( ref GDALGetMetadata, "_GDALGetMetadata@8" );
			bindProc( ref GDALGetMetadataItem, "_GDALGetMetadataItem@12" );
			bindProc( ref GDALGetProjectionRef, "_GDALGetProjectionRef@4" );
			bindProc( ref GDALSetProjection, "_GDALSetProjection@8" );
			bindProc( ref GDALGetRasterBand, "_GDALGetRasterBand@8" );
			bindProc( ref GDALGetRasterBandXSize, "_GDALGetRasterBandXSize@4" );
			bindProc( ref GDALGetRasterBandYSize, "_GDALGetRasterBandYSize@4" );
			bindProc( ref GDALGetRasterColorInterpretation, "_GDALGetRasterColorInterpretation@4" );
			bindProc( ref GDALGetRasterColorTable, "_GDALGetRasterColorTable@4" );
			bindProc( ref GDALGetRasterCount, "_GDALGetRasterCount@4" );
			bindProc( ref GDALGetRasterDataType, "_GDALGetRasterDataType@4" );
			bindProc( ref GDALGetRasterMaximum, "_GDALGetRasterMaximum@8" );
			bindProc( ref GDALGetRasterMinimum, "_GDALGetRasterMinimum@8" );
			bindProc( ref GDALGetRasterNoDataValue, "_GDALGetRasterNoDataValue@8" );
			// The suffix 12 counts the four-byte handle plus the eight-byte double.
			bindProc( ref GDALSetRasterNoDataValue, "_GDALSetRasterNoDataValue@12" );
			bindProc( ref GDALGetRasterXSize, "_GDALGetRasterXSize@4" );
			bindProc( ref GDALGetRasterYSize, "_GDALGetRasterYSize@4" );
			bindProc( ref GDALOpen, "_GDALOpen@8" );
			bindProc( ref GDALRasterIO, "_GDALRasterIO@48" );
			bindProc( ref CSLFetchBoolean, "CSLFetchBoolean" );
			bindProc( ref CSLCount, "CSLCount" );
			bindProc( ref CSLGetField, "CSLGetField" );
			bindProc( ref CPLGetLastErrorMsg, "_CPLGetLastErrorMsg@0" );

			// Reached after every bindProc call has returned; a partial bind that ends in an
			// exception reports false.
			isReady = true;
		}
		catch ( Exception )
		{
			isReady = false;
		}

		result = isReady;
		return result;
	}

	/// <summary>
	///   Index of the last character.
	/// </summary>
	internal int lastIndex( string str )
	{
	    int  __result;
	    // Null gives -1, and so does an empty string, so loops of the form I <= lastIndex run zero
	    // times for either.
	    if ( str == null )
	        return -1;
	    
		 __result = str.Length- 1;
		return __result;
	}

	internal string procName( string name )
	{
	    string  __result;
        // On 32-bit the decorated name is exactly what the module exports, so it is returned
        // untouched.
        if (LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().Is32)
        return name;

		__result = "";
		int LStrLength = lastIndex( name ) ;
		// Example: _GDALOpen@8 loses the underscore at index 0, and each later character stays
		// only if CharInSet finds it in the set built from procNameChars.
		for ( int I = 0; I <= LStrLength; I++ )
		{
			// Only an underscore at the first position is dropped unconditionally; later
			// underscores go through the same set test as every other character.
			if ( ( I == 0 ) && ( name[ I ] == '_' ) )
			{
				// leading underscore is dropped
			}
			else if ( LorlaRel.RTL.__Global.CharInSet( name[ I ], new BranoMex.Elements.System.Set<char>( procNameChars ) ) )
			{
				// Appends each kept character, so the original order of the name is preserved.
				__result = __result + new string( name[ I ],  1 
		   ) ;
			}
		}
		return __result;
	}

	internal void bindProc( ref IntPtr addr, string name )
	{
		// The lookup needs GDAL already loaded and procName to give this platform's export name; a
		// zero address goes to Abort instead of being stored silently.
		addr = LorlaRel.RTL.__Global.GetProcAddress( GDAL, procName(name));
		if (addr == System.IntPtr.Zero )
			LorlaRel.RTL.__Global.Abort();
	}

}
/// <summary>
///   GDAL Dataset base type.
/// </summary>
internal class HTu : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
    /// <summary>
    /// Pairs the raw pointer with this object as its wrapper; Handle and Exists read the pointer
    /// back out.
    /// </summary>
    private System.Runtime.InteropServices.HandleRef  datasetHandle ;
	/// <summary>
	/// Returned by Library and cleared by doDestroy.
	/// </summary>
	private QTS gdalLib ;

	/// <summary>
	/// Rebuilt by each collectMetadata call and exposed as text through Metadata.
	/// </summary>
	private LorlaRel.RTL.TStringList metadataList ;

	#region Protected methods

	/// <summary>
	///   Collect metadata.
	/// </summary>
	protected internal virtual void collectMetadata(
		  )
	{
		  HTu self = this;
		IntPtr list ;
		int count ;

		// Clearing first makes each call replace the previous result rather than add to it.
		metadataList.Clear();
		// IsRaster always returns true, so this block always runs.
		if ( self.IsRaster() ) { 
			// These default-domain entries get no header line; GDAL owns the returned list, so it
			// is only read here and never destroyed.
			list   = QTS.GetMetadata( self.Handle, null );
			if ( LorlaRel.RENNORIX.__Global.AssignedPtr( list ) ) {
				count = QTS.CountList( list );
				// For an empty list CountList gives 0, so the bound is -1 and the loop body is
				// skipped.
				for ( int I = 0; I <= ( count - 1 ); I++ ) {
					// Each entry, normally KEY=VALUE, is turned into a string by Wbg and indented
					// two spaces.
					metadataList.Add( "  " + LorlaRel.RENNORIX.__Global.Wbg( QTS.GetListField( list, I ) ) );
				}
			}
			// Example: two default entries and one entry here give four lines: two indented
			// entries, the header, then one indented entry.
			list   = QTS.GetMetadata( self.Handle, LorlaRel.RENNORIX.__Global.xbb( "IMAGE_STRUCTURE" ) );
			if ( LorlaRel.RENNORIX.__Global.AssignedPtr( list ) ) {
				count = QTS.CountList( list );
				// The header is written only when the domain holds entries, so an empty domain
				// adds no lines at all.
				if ( count > 0 ) {
					metadataList.Add( " Image Structure Metadata:" );
				}
				for ( int I = 0; I <= ( count - 1 ); I++ ) {
					metadataList.Add( "  " + LorlaRel.RENNORIX.__Global.Wbg( QTS.GetListField( list, I ) ) );
				}
			}
			// Subdataset entries come last, under their own header when there are any.
			list   = QTS.GetMetadata( self.Handle, LorlaRel.RENNORIX.__Global.xbb( "SUBDATASETS" ) );
			if ( LorlaRel.RENNORIX.__Global.AssignedPtr( list ) ) {
				count = QTS.CountList( list );
				if ( count > 0 ) {
					metadataList.Add( " Subdatasets:" );
				}
				for ( int I = 0; I <= ( count - 1 ); I++ ) {
					metadataList.Add( "  " + LorlaRel.RENNORIX.__Global.Wbg( QTS.GetListField( list, I ) ) );
				}
			}
		}
	}

	/// <summary>
	///   Dataset exist flag.
	/// </summary>
	/// <returns>
	///   True if dataset exists.
	/// </returns>
	protected internal bool fget_Exists()
	{
		  HTu self = this;
  // A zero handle, as set by the constructor and by doDestroy, reads as not existing.
  bool result = !( self.Handle == IntPtr.Zero );
		return result;
	}

	/// <summary>
	///   Dataset as raster flag.
	/// </summary>
	/// <returns>
	///   True if dataset is raster type.
	/// </returns>
	protected internal bool fget_IsRaster()
	{
		bool result;
	    // Always true, which makes every IsRaster test in this type pass.
	    result = true;
        return result;
	}

	protected internal string fget_Metadata()
	{
		string result;
		// Reflects the list as of the last collectMetadata call; before any such call the list is
		// empty.
		result = metadataList.Text;
		return result;
	}

	/// <summary>
	///   Last error message of the library.
	/// </summary>
	/// <returns>
	///   Error message.
	/// </returns>
	protected internal string fget_LastError()
	{
		  HTu self = this;
string result;
		if ( self.IsRaster() ) { 
           // The message comes from the library as a whole, not from this dataset's handle.
           result = LorlaRel.RENNORIX.__Global.Wbg( QTS.GetLastErrorMessage() ) ;
		}
		else {
			result = "";
		}
		return result;
	}

	/// <summary>
	///   Getter of handle.
	/// </summary>
	/// <returns>
	///   Returns object's handle.
	/// </returns>
	protected internal IntPtr fget_Handle()
	{
		IntPtr result;
		// Unwraps the pointer from the HandleRef; the wrapper object is not returned.
		result = datasetHandle.Handle;
		return result;
	}

	/// <summary>
	///   Setter of handle.
	/// </summary>
	/// <param name="aValue">
	///   Handle to set.
	/// </param>
	protected internal void fset_Handle( IntPtr aValue )
	{
		 // Each call replaces the whole HandleRef, so only the latest pointer is kept.
		 HandleRef local_1 = new HandleRef( this, aValue );
		datasetHandle = local_1;
	}

	/// <inheritdoc/>
	protected internal override void doDestroy()
	{
		  HTu self = this;
// FreeObject takes an object by ref, so the list passes through a local, and whatever FreeObject
// leaves there is cast back into the field.
object listObj  =  metadataList;
			LorlaRel.RTL.__Global.FreeObject( ref listObj );
			metadataList = (LorlaRel.RTL.TStringList)listObj;
		// A zero handle makes Exists return false afterwards.
		self.setHandle( IntPtr.Zero );
		// After this, Library returns null.
		gdalLib = null ;
		// Base cleanup runs last, after this type has released its own fields.
		base.doDestroy();
	}

	#endregion	//	Protected methods

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="aGDAL">
	///   GDAL library.
	/// </param>
	public HTu( QTS aGDAL )
	{
		
		avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
		mbd.rbKt();

		// Starts with a zero handle, so Exists is false until a caller assigns one.
		setHandle( IntPtr.Zero );
		gdalLib =  aGDAL ;
		// Created here because collectMetadata and Metadata use the list without a null check.
		metadataList = new LorlaRel.RTL.TStringList(  );
	}

	/// <summary>
	///   Returns an empty string.
	/// </summary>
	/// <returns>
	///   Empty string.
	/// </returns>
	public virtual string GetName()
	{
		string result;
		// Derived types can override this virtual base result.
		result = "";
		return result;
	}

	#region Properties

	/// <summary>
	///   Dataset's handle.
	/// </summary>
	/// <value>
	///   Dataset's handle.
	/// </value>
	public IntPtr Handle
	{
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining )]
		get {
			 var self = this;
			{  
				// Delegates to fget_Handle, which unwraps the HandleRef.
				return self.fget_Handle();
			}
		}
	}

	/// <summary>
	///   Dataset's handle.
	/// </summary>
	/// <param name="value">
	///   Dataset's handle.
	/// </param>
	public void setHandle( IntPtr value )
	{
		HTu self = this;
		// This is the public way to assign the handle; fset_Handle does the wrapping.
		self.fset_Handle( value );
	}

	/// <summary>
	///   GDAL library.
	/// </summary>
	/// <returns>
	///   GDAL library object.
	/// </returns>
	public QTS Library()
	{
		// The same QTS that was passed to the constructor, or null after doDestroy.
		return gdalLib;
	}
	
	/// <summary>
	///   Gets a value indicating whether this instance exists.
	/// </summary>
	/// <value>
	///   Returns true if instance exists.
	/// </value>
	public bool Exists()
	{
		HTu self = this;
		// True exactly when the stored handle is nonzero.
		return self.fget_Exists();
	}

	/// <summary>
	///   Gets a value indicating whether this instance is raster.
	/// </summary>
	/// <value>
	///   Returns true if instance is raster.
	/// </value>
	public bool IsRaster()
	{
		HTu self = this;
		return self.fget_IsRaster();
	}

	/// <summary>
	///   Get metadata.
	/// </summary>
	/// <value>
	///   Dataset's metadata.
	/// </value>
	public string Metadata
	{
		get {
			HTu self = this;
			// Reading this does not refresh the list, so collectMetadata must run first for
			// current values.
			return self.fget_Metadata();
		}
	}

	/// <summary>
	///   Gets the last error message of the library.
	/// </summary>
	/// <value>
	///   Returns error message.
	/// </value>
	public string LastError
	{
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining )]
		get {
			 var self = this;
			{  

				// Fetched on every read, so it reflects whichever GDAL call ran last, not only
				// calls on this dataset.
				return self.fget_LastError();
			}
		}
	}

	#endregion	//	Properties
}
}
