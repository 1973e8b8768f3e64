/*
 * Loads a native raster library from a given path and resolves a fixed set of its exports into
 * address fields, next to static P/Invoke declarations for the same library. A caller constructs
 * the object and calls LoadDLL. LoadDLL stores the module handle in DLLHandle, then calls
 * getAddressOf once per export. getAddressOf asks getAddressName to turn each decorated name into
 * the form looked up for the current bitness, then stores the address in the matching field. Any
 * exception during that sequence leaves DLLLoaded false. Once DLLLoaded is true, later LoadDLL
 * calls return at once without reloading.
 */
namespace LorlaRel.RENNORIX
{
    using BranoMex.Elements.System;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using LorlaRel.RTL;

    /// <summary>
    /// Holds one module handle, the load flag and one address field per export resolved by LoadDLL;
    /// the static externs are bound by the runtime and do not read any of this state.
    /// </summary>
    internal class T_GDALLib
    {
        /// <summary>
        /// Set by LoadDLL from the loader and read by every getAddressOf lookup, so it must be
        /// non-zero before any address is resolved.
        /// </summary>
        internal IntPtr DLLHandle;
        /// <summary>
        /// Becomes true only after every lookup in LoadDLL has returned without an exception; it is
        /// false after construction and after a caught failure, and LoadDLL reads it to skip repeat
        /// loads.
        /// </summary>
        internal bool DLLLoaded;
        /// <summary>
        /// Each address field stays IntPtr.Zero until LoadDLL reaches its getAddressOf call.
        /// Imports declared below without a field here, such as GDALCreateCopy or GDALGetGCPCount,
        /// are not resolved by LoadDLL.
        /// </summary>
        public IntPtr GDALAllRegisterProc;
        public IntPtr GDALOpenProc;
        public IntPtr GDALCloseProc;
        public IntPtr GDALCreateProc;
        public IntPtr GDALComputeRasterMinMaxProc;
        public IntPtr GDALGetDriverLongNameProc;
        public IntPtr GDALGetDriverShortNameProc;
        public IntPtr GDALGetBlockSizeProc;
        public IntPtr GDALGetColorEntryProc;
        public IntPtr GDALSetColorEntryProc;
        public IntPtr GDALGetColorEntryCountProc;
        /// <summary>
        /// Filled from the plain export name GDALGetColorInterpretationName, not the
        /// underscore-and-@ form used by most of its neighbours.
        /// </summary>
        public IntPtr GDALGetColorIntNameProc;
        public IntPtr GDALGetDataTypeSizeProc;
        public IntPtr GDALGetDatasetDriverProc;
        public IntPtr GDALGetDriverByNameProc;
        public IntPtr GDALGetDriverProc;
        public IntPtr GDALGetDriverCountProc;
        public IntPtr GDALGetGCPProjectionProc;
        public IntPtr GDALGetGeoTransformProc;
        public IntPtr GDALSetGeoTransformProc;
        public IntPtr GDALGetMetadataProc;
        public IntPtr GDALGetMetadataItemProc;
        public IntPtr GDALGetProjectionRefProc;
        public IntPtr GDALSetProjectionProc;
        public IntPtr GDALGetRasterBandProc;
        public IntPtr GDALGetRasterBandXSizeProc;
        public IntPtr GDALGetRasterBandYSizeProc;
        /// <summary>
        /// Filled from the export _GDALGetRasterColorInterpretation@4; the field name is a
        /// shortened form of that export.
        /// </summary>
        public IntPtr GDALGetRasterColorIntProc;
        public IntPtr GDALGetRasterColorTableProc;
        public IntPtr GDALCreateColorTableProc;
        public IntPtr GDALGetRasterCountProc;
        public IntPtr GDALGetRasterDataTypeProc;
        public IntPtr GDALGetDataTypeNameProc;
        public IntPtr GDALGetRasterMaximumProc;
        public IntPtr GDALGetRasterMinimumProc;
        public IntPtr GDALGetRasterNoDataValueProc;
        public IntPtr GDALSetRasterNoDataValueProc;
        public IntPtr GDALGetRasterXSizeProc;
        public IntPtr GDALGetRasterYSizeProc;
        public IntPtr GDALRasterIOProc;
        /// <summary>
        /// These three fields, like GDALGetColorIntNameProc, are looked up by plain names and pair
        /// with imports declared Cdecl below; the remaining fields use decorated names.
        /// </summary>
        public IntPtr CSLFetchBooleanProc;
        public IntPtr CSLCountProc;
        public IntPtr CSLGetFieldProc;
        /// <summary>
        /// Resolved last in LoadDLL, immediately before DLLLoaded is set.
        /// </summary>
        public IntPtr CPLGetLastErrorMsgProc;

        /// <summary>
        /// Binding of these static externs does not use DLLHandle or the address fields above.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALAllRegister"), SuppressUnmanagedCodeSecurity]
        public static extern void GDALAllRegister();
        /// <summary>
        /// CharSet.Ansi marshals the file name in the current ANSI code page, so characters outside
        /// that code page change before the native call sees them.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALOpen"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALOpen(string _pszFilename, int _eAccess);
        /// <summary>
        /// _papszParmList takes a native string list such as one built with CSLAddString;
        /// IntPtr.Zero passes no options.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALCreate"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALCreate(IntPtr _hDriver, string _pszFilename, int _nXSize, int _nYSize, int _nBands, int _eBandType, IntPtr _papszParmList);
        /// <summary>
        /// The marshaller keeps _pfnProgress alive only for the duration of this call, so the
        /// caller must keep its own reference if native code may call it later.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALCreateCopy"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALCreateCopy(IntPtr _hDriver, string _pszFilename, IntPtr _hSrcDS, int _bStrict, IntPtr _papszOptions, T_GDALProgressFunc _pfnProgress, IntPtr _pProgressData);
        /// <summary>
        /// The result is in bits, not bytes; a 16-bit type gives 16, so a buffer needs 16 / 8 = 2
        /// bytes per pixel.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDataTypeSize"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetDataTypeSize(int _eDataType);
        /// <summary>
        /// The returned string list belongs to the object; read it with CSLCount and CSLGetField
        /// and do not pass it to CSLDestroy.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetMetadata"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetMetadata(IntPtr _hDataset, string _pszDomain);
        /// <summary>
        /// String results are declared as IntPtr so the marshaller does not try to free native
        /// memory; convert them with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetMetadataItem"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetMetadataItem(IntPtr _hObject, string _pszName, string _pszDomain);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDatasetDriver"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDatasetDriver(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDriverByName"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDriverByName(string _name);
        /// <summary>
        /// Valid indexes run from 0 to GDALGetDriverCount() - 1, and the set depends on what
        /// GDALAllRegister has registered.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDriver"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDriver(int _index);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDriverCount"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetDriverCount();
        /// <summary>
        /// Band and color-table handles obtained from the dataset belong to it and are invalid once
        /// it is closed.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALClose"), SuppressUnmanagedCodeSecurity]
        public static extern void GDALClose(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterXSize"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterXSize(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterYSize"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterYSize(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterCount"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterCount(IntPtr _hDataset);
        /// <summary>
        /// Band numbers start at 1, so valid ids run from 1 to GDALGetRasterCount of the same
        /// dataset.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterBand"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetRasterBand(IntPtr _hDataset, int _nBandId);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetProjectionRef"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetProjectionRef(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALSetProjection"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALSetProjection(IntPtr _hDataset, string _pszProjection);
        /// <summary>
        /// _padfTransform must point to six doubles (48 bytes) allocated by the caller. Pixel (x,
        /// y) maps to geo X = t0 + x*t1 + y*t2 and geo Y = t3 + x*t4 + y*t5. A return of 0 means
        /// success.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetGeoTransform"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetGeoTransform(IntPtr _hDataset, IntPtr _padfTransform);
        /// <summary>
        /// Reads the same six-double layout that GDALGetGeoTransform fills, so a buffer from one
        /// can be passed to the other unchanged.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALSetGeoTransform"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALSetGeoTransform(IntPtr _hDataset, IntPtr _padfTransform);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetGCPProjection"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetGCPProjection(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetGCPCount"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetGCPCount(IntPtr _hDataset);
        /// <summary>
        /// The returned array has as many entries as GDALGetGCPCount reports; pass both values to
        /// GDALGCPsToGeoTransform.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetGCPs"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetGCPs(IntPtr _hDataset);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGCPsToGeoTransform"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGCPsToGeoTransform(int _nGCPCount, IntPtr _asGCPs, IntPtr _padfTransform, int _bApproxOK);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDriverShortName"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDriverShortName(IntPtr _hDriver);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDriverLongName"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDriverLongName(IntPtr _hDriver);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterDataType"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterDataType(IntPtr _hBand);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetDataTypeName"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetDataTypeName(int _eDataType);
        /// <summary>
        /// Writes one int through each pointer, so the caller supplies two 4-byte buffers and reads
        /// them after the call.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetBlockSize"), SuppressUnmanagedCodeSecurity]
        public static extern void GDALGetBlockSize(IntPtr _hBand, IntPtr _pnXSize, IntPtr _pnYSize);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterBandXSize"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterBandXSize(IntPtr _hBand);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterBandYSize"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterBandYSize(IntPtr _hBand);
        /// <summary>
        /// A few imports below declare Cdecl while most use StdCall. The convention
        /// must match the export, or the stack is unbalanced after the call on 32-bit builds.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALCreateColorTable"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALCreateColorTable(int _eColorInterp);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterColorInterpretation"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetRasterColorInterpretation(IntPtr _hBand);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterColorTable"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetRasterColorTable(IntPtr _hBand);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterMaximum"), SuppressUnmanagedCodeSecurity]
        public static extern double GDALGetRasterMaximum(IntPtr _hBand, int _pbSuccess);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterMinimum"), SuppressUnmanagedCodeSecurity]
        public static extern double GDALGetRasterMinimum(IntPtr _hBand, int _pbSuccess);
        /// <summary>
        /// _adfMinMax must point to two doubles; the minimum is written first and the maximum
        /// second.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALComputeRasterMinMax"), SuppressUnmanagedCodeSecurity]
        public static extern void GDALComputeRasterMinMax(IntPtr _hBand, int _bApproxOK, IntPtr _adfMinMax);
        /// <summary>
        /// _eRWFlag 0 reads and 1 writes. The buffer must hold _nBufXSize * _nBufYSize pixels of
        /// _eBufType, for example 256 * 256 * 4 = 262144 bytes for a 4-byte type. Pixel and line
        /// spacing of 0 select packed defaults.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALRasterIO"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALRasterIO(IntPtr _hRBand, int _eRWFlag, int _nXOff, int _nYOff, int _nXSize, int _nYSize, IntPtr _pBuffer, int _nBufXSize, int _nBufYSize, int _eBufType, int _nPixelSpace, int _nLineSpace);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetRasterNoDataValue"), SuppressUnmanagedCodeSecurity]
        public static extern double GDALGetRasterNoDataValue(IntPtr _hRBand, int _pbSuccess);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALSetRasterNoDataValue"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALSetRasterNoDataValue(IntPtr _hRBand, double _pvalue);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetColorEntryCount"), SuppressUnmanagedCodeSecurity]
        public static extern int GDALGetColorEntryCount(IntPtr _hColorTable);
        /// <summary>
        /// _entry points to a color entry of four 16-bit components, 8 bytes in total.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALSetColorEntry"), SuppressUnmanagedCodeSecurity]
        public static extern void GDALSetColorEntry(IntPtr _hColorTable, int _nTabIndex, IntPtr _entry);
        /// <summary>
        /// The result points into the table itself; copy it out rather than freeing it.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "GDALGetColorEntry"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetColorEntry(IntPtr _hColorTable, int _nTabIndex);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GDALGetColorInterpretationName"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GDALGetColorInterpretationName(int _eColorInterp);
        /// <summary>
        /// Returns _bDefault when the key is absent from the list.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CSLFetchBoolean"), SuppressUnmanagedCodeSecurity]
        public static extern int CSLFetchBoolean(IntPtr _papszStrList, string _pszKey, int _bDefault);
        /// <summary>
        /// Counts entries up to the terminating null pointer; an IntPtr.Zero list counts as 0.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CSLCount"), SuppressUnmanagedCodeSecurity]
        public static extern int CSLCount(IntPtr _papszStrList);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CSLGetField"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CSLGetField(IntPtr _papszStrList, int _iField);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CPLGetLastErrorMsg"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CPLGetLastErrorMsg();
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CPLSetConfigOption"), SuppressUnmanagedCodeSecurity]
        public static extern void CPLSetConfigOption(string _pszKey, string _pszVal);
        /// <summary>
        /// The list may be reallocated, so the caller must replace its pointer with the returned
        /// one. Start from IntPtr.Zero and free the final list once with CSLDestroy.
        /// </summary>
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CSLAddString"), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CSLAddString(IntPtr _papszStrList, string _pszNewString);
        [DllImport("gdal300.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CSLDestroy"), SuppressUnmanagedCodeSecurity]
        public static extern void CSLDestroy(IntPtr _papszStrList);

        /// <summary>
        /// DLLHandle and every address field keep their default zero value until LoadDLL runs.
        /// </summary>
        public T_GDALLib()
        {
            this.DLLLoaded = false;
        }

        /// <summary>
        /// Returns whether the library and every listed export were resolved; a true result from an
        /// earlier call is returned again with no further work.
        /// </summary>
        public bool LoadDLL(string _dllPath)
        {
            // Starts from the current state so an already-loaded instance returns true without
            // touching DLLHandle.
            bool flag = this.DLLLoaded;
            if (!this.DLLLoaded)
            {
                try
                {
                    // Any exception thrown here or in a lookup below is caught, which leaves
                    // DLLLoaded false.
                    this.DLLHandle = __Global.LoadLibraryWithinHinstance(_dllPath);
                    if (this.DLLHandle == IntPtr.Zero)
                    {
                        // A zero handle stops the sequence before any getAddressOf call tries to
                        // query a missing module.
                        LorlaRel.RTL.__Global.Abort();
                    }
                    // Lookups run in order, and each one may call Abort on a missing export;
                    // fields before a failing name are already set and later ones stay zero. The @
                    // suffix is the byte count of stack arguments: GDALAllRegister takes none, so
                    // it is @0.
                    this.getAddressOf(ref this.GDALAllRegisterProc, "_GDALAllRegister@0");
                    this.getAddressOf(ref this.GDALCloseProc, "_GDALClose@4");
                    // Seven 4-byte arguments on a 32-bit stack give @28, matching the seven
                    // parameters of the GDALCreate import.
                    this.getAddressOf(ref this.GDALCreateProc, "_GDALCreate@28");
                    this.getAddressOf(ref this.GDALComputeRasterMinMaxProc, "_GDALComputeRasterMinMax@12");
                    this.getAddressOf(ref this.GDALGetDriverLongNameProc, "_GDALGetDriverLongName@4");
                    this.getAddressOf(ref this.GDALGetDriverShortNameProc, "_GDALGetDriverShortName@4");
                    this.getAddressOf(ref this.GDALGetBlockSizeProc, "_GDALGetBlockSize@12");
                    this.getAddressOf(ref this.GDALGetColorEntryProc, "_GDALGetColorEntry@8");
                    this.getAddressOf(ref this.GDALSetColorEntryProc, "_GDALSetColorEntry@12");
                    this.getAddressOf(ref this.GDALCreateColorTableProc, "_GDALCreateColorTable@4");
                    this.getAddressOf(ref this.GDALGetColorEntryCountProc, "_GDALGetColorEntryCount@4");
                    // Passed undecorated, so on 32-bit the plain name is looked up verbatim.
                    this.getAddressOf(ref this.GDALGetColorIntNameProc, "GDALGetColorInterpretationName");
                    this.getAddressOf(ref this.GDALGetDataTypeSizeProc, "_GDALGetDataTypeSize@4");
                    this.getAddressOf(ref this.GDALGetDataTypeNameProc, "_GDALGetDataTypeName@4");
                    this.getAddressOf(ref this.GDALGetDatasetDriverProc, "_GDALGetDatasetDriver@4");
                    this.getAddressOf(ref this.GDALGetDriverByNameProc, "_GDALGetDriverByName@4");
                    this.getAddressOf(ref this.GDALGetDriverProc, "_GDALGetDriver@4");
                    this.getAddressOf(ref this.GDALGetDriverCountProc, "_GDALGetDriverCount@0");
                    this.getAddressOf(ref this.GDALGetGCPProjectionProc, "_GDALGetGCPProjection@4");
                    this.getAddressOf(ref this.GDALGetGeoTransformProc, "_GDALGetGeoTransform@8");
                    this.getAddressOf(ref this.GDALSetGeoTransformProc, "_GDALSetGeoTransform@8");
                    this.getAddressOf(ref this.GDALGetMetadataProc, "_GDALGetMetadata@8");
                    this.getAddressOf(ref this.GDALGetMetadataItemProc, "_GDALGetMetadataItem@12");
                    this.getAddressOf(ref this.GDALGetProjectionRefProc, "_GDALGetProjectionRef@4");
                    this.getAddressOf(ref this.GDALSetProjectionProc, "_GDALSetProjection@8");
                    this.getAddressOf(ref this.GDALGetRasterBandProc, "_GDALGetRasterBand@8");
                    this.getAddressOf(ref this.GDALGetRasterBandXSizeProc, "_GDALGetRasterBandXSize@4");
                    this.getAddressOf(ref this.GDALGetRasterBandYSizeProc, "_GDALGetRasterBandYSize@4");
                    this.getAddressOf(ref this.GDALGetRasterColorIntProc, "_GDALGetRasterColorInterpretation@4");
                    this.getAddressOf(ref this.GDALGetRasterColorTableProc, "_GDALGetRasterColorTable@4");
                    this.getAddressOf(ref this.GDALGetRasterCountProc, "_GDALGetRasterCount@4");
                    this.getAddressOf(ref this.GDALGetRasterDataTypeProc, "_GDALGetRasterDataType@4");
                    this.getAddressOf(ref this.GDALGetRasterMaximumProc, "_GDALGetRasterMaximum@8");
                    this.getAddressOf(ref this.GDALGetRasterMinimumProc, "_GDALGetRasterMinimum@8");
                    this.getAddressOf(ref this.GDALGetRasterNoDataValueProc, "_GDALGetRasterNoDataValue@8");
                    // A 4-byte band handle plus an 8-byte double gives @12, unlike the @8 of the
                    // other no-data lookup.
                    this.getAddressOf(ref this.GDALSetRasterNoDataValueProc, "_GDALSetRasterNoDataValue@12");
                    this.getAddressOf(ref this.GDALGetRasterXSizeProc, "_GDALGetRasterXSize@4");
                    this.getAddressOf(ref this.GDALGetRasterYSizeProc, "_GDALGetRasterYSize@4");
                    this.getAddressOf(ref this.GDALOpenProc, "_GDALOpen@8");
                    // Twelve 4-byte arguments give @48, matching the twelve parameters of the
                    // GDALRasterIO import.
                    this.getAddressOf(ref this.GDALRasterIOProc, "_GDALRasterIO@48");
                    // The CSL lookups use plain names whichever bitness is active.
                    this.getAddressOf(ref this.CSLFetchBooleanProc, "CSLFetchBoolean");
                    this.getAddressOf(ref this.CSLCountProc, "CSLCount");
                    this.getAddressOf(ref this.CSLGetFieldProc, "CSLGetField");
                    this.getAddressOf(ref this.CPLGetLastErrorMsgProc, "_CPLGetLastErrorMsg@0");
                    // Reached only when every lookup above has returned without an exception.
                    this.DLLLoaded = true;
                }
                catch (Exception)
                {
                    // DLLHandle is not reset here, so it can keep a value from a partial load.
                    this.DLLLoaded = false;
                }
                // Captures the outcome of this attempt as the return value.
                flag = this.DLLLoaded;
            }
            return flag;
        }

        /// <summary>
        /// Returns the index of the last character, or -1 for null or empty input; for example,
        /// "CSLCount" gives 7. getAddressName uses it as an inclusive upper bound.
        /// </summary>
        public int getAddressLen(string _val)
        {
            int num;
            if (_val != null)
            {
                num = _val.Length - 1;
            }
            else
            {
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// On 32-bit the name is returned unchanged, so decorated forms such as _GDALOpen@8 are
        /// looked up verbatim. Otherwise the name is rebuilt character by character.
        /// </summary>
        public string getAddressName(string _name)
        {
            int num;
            string str;
            // Is32 selects between the verbatim and the filtered name.
            if (__Global.GisEnvironmentInfo().Is32)
            {
                str = _name;
            }
            else
            {
                str = "";
                // For a null or empty name num2 is -1, so the loop is skipped and an empty string
                // is returned.
                int num2 = this.getAddressLen(_name);
                num = 0;
                if (num <= num2)
                {
                    // Turns the inclusive last index into an exclusive bound for the do-while
                    // loop. For _GDALOpen@8 (length 11), num2 goes from 10 to 11 and indexes 0
                    // through 10 are visited.
                    num2++;
                    do
                    {
                        // In a do-while loop, continue jumps to the condition, so ++num still
                        // runs. Only an underscore at index 0 is dropped; later underscores go
                        // through the set test.
                        if ((num == 0) && (_name[num] == '_'))
                        {
                            continue;
                        }
                        // A character is kept only when CharInSet finds it in the set built from
                        // this byte table; all others are dropped. The set is rebuilt on every
                        // iteration.
                        if (LorlaRel.RTL.__Global.CharInSet(_name[num], new Set<char>(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0xfe, 0xff, 0xff, 0x87, 0xfe, 0xff, 0xff, 7 })))
                        {
                            // Appends the accepted character to the rebuilt name.
                            str = str + new string(_name[num], 1);
                        }
                    }
                    while (++num != num2);
                }
            }
            return str;
        }

        /// <summary>
        /// Resolves one export through DLLHandle under the adjusted name and writes the result into
        /// the caller's field, which is zero when the lookup fails.
        /// </summary>
        public void getAddressOf(ref IntPtr _fnc, string _name)
        {
            _fnc = LorlaRel.RTL.__Global.GetProcAddress(this.DLLHandle, this.getAddressName(_name));
            // A zero address means no export exists under the adjusted name, and Abort is called
            // before the next lookup.
            if (_fnc == IntPtr.Zero)
            {
                LorlaRel.RTL.__Global.Abort();
            }
        }
    }
}
