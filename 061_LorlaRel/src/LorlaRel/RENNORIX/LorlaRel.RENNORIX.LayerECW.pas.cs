/*
 * Opens ECW and JPEG 2000 rasters through entry points resolved at run time from NCSEcw.dll and
 * serves them to the pixel-layer base class as decoded lines. setUp loads the library, opens the
 * file, reads its header into fileInfo, works out band layout, coordinate system and extent, and
 * sizes the line buffer. For each draw, setFileScale fixes the zoom factor, and setFileView (or
 * setFileViewBIL for multi-byte, multi-band cells) asks the decoder for a window of the image into
 * the shared buffer, recording that window in viewx, viewy, viewwidth and viewheight. getLine,
 * getAlphaLine and getLinePixels then turn requested screen lines and offsets into positions
 * inside that buffer, so they must follow a setFileView made at the same scale. Dormant closes the
 * file view and drops the buffers, and Alive reopens the file.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using LorlaRel.RTL;

	/**
		<summary>
			Layer for CCNet ECW files (<see cref="LorlaRel.RENNORIX.DRAROVEL_LayerPixel">DRAROVEL_LayerPixel</see>).
		</summary>

		<example>
			<b>Example of use:</b><br />
			<code>
			uses
			&nbsp;&nbsp;  GisLayerECW,
			&nbsp;&nbsp;  GisTypes,
			&nbsp;&nbsp;  GisInterfaces,
			&nbsp;&nbsp;  GisClasses;

			procedure MakeLayerFromLayerECW ;
			var
			&nbsp;&nbsp;  l : DRAROVEL_LayerECW ;
			begin
			&nbsp;&nbsp;  l := DRAROVEL_LayerECW.Create ;
			&nbsp;&nbsp;  l.Path := 'file.ecw' ;
			&nbsp;&nbsp;  TileLayer.AddLayer( l );
			end ;
			</code>
		</example>
	*/
	public partial class DRAROVEL_LayerECW : DRAROVEL_LayerPixel
	{
		#region New

		/**
			<summary>
				Class metadata helper class for DRAROVEL_LayerECW.
			</summary>
		*/
		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			#pragma warning disable 1591

			/// <summary>
			/// Single shared instance created by the static constructor and returned by
			/// GetMetaClass for every layer of this type.
			/// </summary>
			public static readonly MetaClass Instance ;
			protected internal MetaClass() {}

			static MetaClass() {
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerECW) ;
			}

			/// <summary>
			/// Builds a fresh layer with the parameterless constructor, so a caller can create this
			/// layer type from the metaclass alone.
			/// </summary>
			public override object @new()
			{
				return new LorlaRel.RENNORIX.DRAROVEL_LayerECW() ;
			}

			#pragma warning restore 1591
		}

		#pragma warning disable 1591
		/// <summary>
		/// Bookkeeping for the window most recently requested from the decoder: the file-space
		/// rectangle (left, top, right, bottom), its output size, progress counters and the flags
		/// read by getAsyncState and by the line readers.
		/// </summary>
		public struct T_viewState
		{
			public bool firstCall ;
			public int linesRead ;
			public int linesNeeded ;
			/// <summary>
			/// Bytes per buffered output row, rounded up to a multiple of four; with 3 bytes per
			/// pixel and 10 pixels it is (30+3)/4*4 = 32.
			/// </summary>
			public int portion ;
			public uint actualBlocks ;
			
			public byte[] buffer;
	  
			public byte[] workBuffer;
			
			public int workBufferx;
	  
			public uint nBands ;
			public uint[] bandList ;
			
			public uint left ;
			public uint top ;
			public uint right ;
			public uint bottom ;
			public uint sizeX ;
			public uint sizeY ;
			public bool empty ;
			public bool notComplette ;
			public bool cancelled ;
			public bool notRead ;
			/// <summary>
			/// Tick count at the last view request, used both to space out network requests and to
			/// detect a stalled cached read.
			/// </summary>
			public uint lastreadtime ;
			/// <summary>
			/// Number of times getAsyncState has reissued the same view; setFileView resets it to
			/// 0, and after five reissues the request is aborted.
			/// </summary>
			public int viewsets ;
			/// <summary>
			/// Clamped screen rectangle of the last request; a new request lying wholly inside it
			/// at the same scale can be skipped.
			/// </summary>
			public System.Drawing.Rectangle lastviewrect ;
			/// <summary>
			/// The getLine copy routines spin while this is true; setFileViewBIL clears it when its
			/// reads finish.
			/// </summary>
			public bool inReadProcess ;
		}
		#pragma warning restore 1591
		#endregion

		#pragma warning disable 1591
		/// <summary>
		/// Single instance of the view bookkeeping, rewritten by each setFileView and
		/// setFileViewBIL call.
		/// </summary>
		internal T_viewState viewState ;


		/// <summary>
		/// When true, setFileView only sets the view without reading it, and getAsyncState watches
		/// for stalls; when false the view is read at once.
		/// </summary>
		internal bool cacheMode ;
		internal bool defineTheView ;
		internal bool realAlphaChannel ;
		internal int bufferLineWidth ;
		internal int linesNo ;
		/// <summary>
		/// Row length in bytes for the full file width at pixOfBufferWidth bytes per pixel, padded
		/// to a multiple of four.
		/// </summary>
		internal int BufferPixelWidth ;
		/// <summary>
		/// One decoded line of a single band for the BIL path, sized (FBitWidth + 2) *
		/// bytesPerPixel on first use and released by Dormant.
		/// </summary>
		internal byte[] spareBuffer ;
		/// <summary>
		/// Decoded window, row after row with each row padded to four bytes; setFileView grows it
		/// but never shrinks it, and Dormant releases it.
		/// </summary>
		internal byte[] buffer ;
		internal int bufferSize ;
		internal int minBufferSize;
		/// <summary>
		/// Size and origin of the buffered window in screen pixels at the current scale; the line
		/// readers subtract viewx and viewy to index the buffer.
		/// </summary>
		internal int viewwidth ;
		internal int viewheight ;
		internal int viewx ;
		internal int viewy ;
		internal double _State_prevScale ;
		/// <summary>
		/// Decoder scale factor, at most 1, chosen by setFileScale; screen coordinates divided by
		/// it give file coordinates.
		/// </summary>
		internal double _State_viewScale;
		/// <summary>
		/// Bytes per pixel stored in buffer: 3, or 4 when the file has exactly four bands.
		/// </summary>
		internal int pixOfBufferWidth ;
		/// <summary>
		/// Decoder handle for the open file view; 0 means not open, and initFile opens the file
		/// only in that state.
		/// </summary>
		internal nint FilePtr ;
		internal LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSViewFileInfoEx fileInfo ;
		internal LorlaRel.RENNORIX.DRAROVEL_LayerECW_CellSizeUnits unitMode ;
		/// <summary>
		/// Bands requested from the decoder: 3 when the file has more than four bands, 4 for
		/// exactly four, otherwise the file's own count.
		/// </summary>
		internal int numOfBands ;
		/// <summary>
		/// Bytes per decoded sample; a value above 1 together with several bands sends setFileView
		/// to the BIL path.
		/// </summary>
		internal int bytesPerPixel ;
		/// <summary>
		/// Four band indexes passed to the decoder; _LastBandList keeps the set used by the last
		/// view so that cmpBands can tell whether a cached view is still valid.
		/// </summary>
		internal uint[] FBandList ;
		internal uint[] _LastBandList ;

		/// <summary>
		/// Loads NCSEcw.dll once per shared handle and resolves every entry point the layer calls;
		/// a failed load or a missing entry point calls Abort, and any exception in the block comes
		/// out as a file-read EGIS_Exception naming the library with code 0.
		/// </summary>
		internal void loadLibrary(
		  )
		{
		  try
		  {
			// A non-zero shared handle means the library and its entry points are already in the
			// process-wide globals.
			if( __Global.NCSEcwHandle != 0 )
				return ;

			__Global.NCSEcwHandle = __Global.LoadLibraryWithinHinstance( "NCSEcw.dll" ) ;
			if( __Global.NCSEcwHandle == 0 )
				LorlaRel.RTL.__Global.Abort() ;

			__Global.NCSOpenFileViewWProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSOpenFileViewW" ) ;
			__Global.NCSCloseFileViewExProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSCloseFileViewEx" ) ;
			__Global.NCSGetViewFileInfoProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSGetViewFileInfo" ) ;
			__Global.NCSGetViewInfoProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSGetViewInfo" ) ;
			__Global.NCSSetFileViewProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSSetFileView" ) ;
			__Global.NCSReadViewLineBGRProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSReadViewLineBGR" ) ;
			__Global.NCSReadViewLineBGRAProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSReadViewLineBGRA" ) ;
			__Global.NCSReadViewLineBILProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSReadViewLineBIL" ) ;
			__Global.NCSReadViewLineBILExProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSReadViewLineBILEx" ) ;
			__Global.NCSSetConfigProc = LorlaRel.RTL.__Global.GetProcAddress( __Global.NCSEcwHandle, "NCSSetConfig" ) ;

			// Each resolved pointer is checked, so a library lacking any one of them is rejected
			// here rather than on first use.
			if( (nint)__Global.NCSOpenFileViewWProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSCloseFileViewExProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSGetViewFileInfoProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSGetViewInfoProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSSetFileViewProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSReadViewLineBGRProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSReadViewLineBGRAProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSReadViewLineBILProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSReadViewLineBILExProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
			if( (nint)__Global.NCSSetConfigProc == 0 )
				LorlaRel.RTL.__Global.Abort() ;
		  }
		  catch( Exception )
		  {
			throw new EGIS_Exception(
				__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) , "NCSEcw.dll" , 0
			);
		  }
		}

		/// <summary>
		/// Opens the file view if none is open and then applies the optional cache memory setting;
		/// setUp and Alive both call it, and it leaves an already open file alone.
		/// </summary>
		internal void initFile(
		  )
		{
		  int retId  ;
		  string filename  ;
		  uint cacheMaxMemory  ;

		  loadLibrary(
		  );

		  try
		  {
			if( !__Global.AssignedPtr( FilePtr ) )
			{
				// The short form of the path is what NCSOpenFileViewW receives.
				filename = __Global.GetShortPath( Path ) ;
				// cacheMode follows defineTheView, except that a network file without a viewer is
				// read directly.
				cacheMode = defineTheView ;
				if( isFromNet && Viewer == null )
					cacheMode = false ;

				retId = __Global.NCSOpenFileViewW(
					filename ,
					out FilePtr ,
					null
				);
				// A non-zero return means the open failed; Abort routes it into the catch that
				// reports the path with code 1.
				if( retId != 0 )
					LorlaRel.RTL.__Global.Abort();
			}
		  }
		  catch( Exception )
		  {
			throw new EGIS_Exception (
					__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) , Path , 1
			) ;
		  }

		  // set cache memory
		  try
		  {
			// A value of 0, the default passed here, leaves the decoder's cache setting untouched;
			// a failing NCSSetConfig is reported with code 10.
			cacheMaxMemory = (uint)__Global.GisMetadataAsInteger( "DRAROVEL_LayerECW.CACHE_MAXMEM" , 0 )  ;

			if( cacheMaxMemory > 0 )
			{
				retId = __Global.NCSSetConfig(
					2 ,
					cacheMaxMemory
				);
				if( retId != 0 )
					LorlaRel.RTL.__Global.Abort();
			}
		  }
		  catch( Exception )
		  {
		    throw new EGIS_Exception (
		        __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) , Path , 10
		    ) ;
		  }
		}

		/// INTERNAL NAME: setUp
		protected internal override void setUp(
		  )
		{
		  /* define variables */
		  int width      ;
		  int height     ;

		  double cellWidth  ;
		  double cellHeight ;

		  DRAROVEL_Extent __Result_ = default( DRAROVEL_Extent ) ;
		  string fileType ;
		  string info ;
		  string subInfo ;
		  nint  ptr ;

		  Internal.DRAROVEL_CSWktGeographicItem WKTptr ;

		  DRAROVEL_CSGeographicCoordinateSystem GeogCS ;

		  int EPSG ;

		  string nativeCS ;
		  string fileProjection ;

		  DRAROVEL_CSCoordinateSystem p_out ;
		  Internal.DRAROVEL_CSWktProjectionItem cm ;

		  DRAROVEL_CSProjParameters parm ;

		  // When the kernel type carries the 4 flag, setUp refuses the file at once with code 2.
		  if( ( 4 & (int)__Global.GisDeveloperKernelType ) == 4 )
			 throw new EGIS_Exception (
					__Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) , Path , 2
				) ;

		  // The lower-cased extension picks the format label, the alpha handling and the
		  // world-file names further down.
		  info = __Global.GetFileExt(
			LorlaRel.RTL.__Global.LowerCase( Path )
		  ) ;

		  if( Viewer == null )
		  {
			  /* define bands map */
			  bandsMap[0] = 0 ;
			  bandsMap[1] = 1 ;
			  bandsMap[2] = 2 ;
		  }

		  // Only .ecw counts as ECW; every other extension is treated as JPEG 2000, whose fourth
		  // band is handled as a real alpha channel.
		  if( info == ".ecw" )
		  {
			defineTheView = false ;
			fileType = "Enhanced Compression Wavelet Format (ECW)" ;
			subInfo = "" ;
			realAlphaChannel = false ;
		  }
		  else
		  {
			defineTheView = false ;
			fileType = "JPEG 2000 File Format (via ECW Layer)" ;
			subInfo = "" ;
			realAlphaChannel = true ;
		  }

		  // A path containing :// counts as a network source, which affects cacheMode and the
		  // request spacing in setFileView.
		  isFromNet = LorlaRel.RTL.__Global.Pos( "://" , Path ) > 0 ;

		  if(
			( cacheMode ) &&
			( !isFromNet )
		  )
			cacheMode = false ;

		  // initFile has to run before the header is read, because FilePtr is checked right after.
		  initFile(
		  );

		  try
		  {
			  /**
				 * prepare tablelist for bands
			    */
				System.Array.Resize(
					ref _LastBandList , 4
				);
				// Default band order 0 to 3, used unless setupParams later maps bands from
				// bandsMap or a grid band.
				System.Array.Resize(
					ref FBandList , 4
				);
				FBandList[0] = 0 ;
				FBandList[1] = 1 ;
				FBandList[2] = 2 ;
				FBandList[3] = 3 ;

				if( !UseConfig )
				{
					bandsMap[0] = (int)FBandList[0] ;
					bandsMap[1] = (int)FBandList[1] ;
					bandsMap[2] = (int)FBandList[2] ;
				}

				// get file info
				if( FilePtr == 0 )
					LorlaRel.RTL.__Global.Abort();

				// The header pointer belongs to the decoder; its contents are copied into the
				// managed fileInfo struct.
				__Global.NCSGetViewFileInfo(
					FilePtr,
					out ptr
				);
				if( ptr == 0 )
					LorlaRel.RTL.__Global.Abort();

				fileInfo = (LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSViewFileInfoEx)Marshal.PtrToStructure( ptr, typeof( LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSViewFileInfoEx ) );

				FBandsCount = fileInfo.nBands;

				// 16-bit cells keep one byte per sample only for three-band files; a four-band
				// 16-bit file, for example, gets 2 and is later read through setFileViewBIL.
				switch( fileInfo.eCellType )
				{
					case LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSCellType.NCSCT_UINT8:
						{
							bytesPerPixel = 1 ;
							break ;
						}
					case LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSCellType.NCSCT_UINT16:
						{
							if( 3 == FBandsCount )
								bytesPerPixel = 1 ;
							else
								bytesPerPixel = 2 ;
							break ;
						}
					default:
						{
							bytesPerPixel = 1 ;
							break ;
						}
				}

				width  = fileInfo.nSizeX ;
				height = fileInfo.nSizeY ;
				unitMode = (LorlaRel.RENNORIX.DRAROVEL_LayerECW_CellSizeUnits)fileInfo.eCellSizeUnits ;

				// A known cell unit yields the unit EPSG code for the projected system; unitless
				// files skip all coordinate system setup.
				switch( unitMode )
				{
					case LorlaRel.RENNORIX.DRAROVEL_LayerECW_CellSizeUnits.ECW_CELL_UNITS_METERS:
						{
							EPSG = 9001 ; //meters
							break ;
						}
					case LorlaRel.RENNORIX.DRAROVEL_LayerECW_CellSizeUnits.ECW_CELL_UNITS_DEGREES:
						{
							EPSG = 9122 ; //degrees
							break ;
						}
					case LorlaRel.RENNORIX.DRAROVEL_LayerECW_CellSizeUnits.ECW_CELL_UNITS_FEET:
						{
							EPSG = 9002 ; //feet
							break ;
						}
					default:
						{
							EPSG = 0 ; //unitless
							break ;
						}
				}

				nativeCS = fileInfo.szDatum ;
				fileProjection = fileInfo.szProjection ;
				fileInfo.szProjection = null ;

				if( EPSG != 0 )
				{
					// A named projection other than GEODETIC builds a projected system from the
					// datum and projection WKT; otherwise the datum alone is used as the
					// coordinate system.
					if(
						( !LorlaRel.RTL.__Global.IsStringEmpty( fileProjection ) ) &&
						( LorlaRel.RTL.__Global.UpperCase( fileProjection ) != "GEODETIC" )
					)
					{
						WKTptr = __Global.CSWktFactory().ByWKT( nativeCS ) ;
						cm = __Global.CSWktProjectionFactory().ByWKT( fileProjection ) ;

						if( WKTptr != null )
							GeogCS = prepareCS( WKTptr ) ;
						else
							GeogCS = __Global.CSGeographicCoordinateSystemList().ByWKT( nativeCS ) ;

						if( ( cm != null ) && ( GeogCS != null ) )
						{
							parm = cm.Parameters.All ;

							// Each longitude parameter that is set is shifted by the prime
							// meridian longitude of the geographic system; a central meridian of
							// 12 with a prime meridian of 2 becomes 10.
							if( !LorlaRel.RTL.__Global.IsNan( parm.CentralMeridian ) )
								parm.CentralMeridian -= GeogCS.PrimeMeridian.Longitude ;

							if( !LorlaRel.RTL.__Global.IsNan( parm.LongitudeOfCenter ) )
								parm.LongitudeOfCenter -= GeogCS.PrimeMeridian.Longitude ;

							if( !LorlaRel.RTL.__Global.IsNan( parm.LongitudeOfPoint_1 ) )
								parm.LongitudeOfPoint_1 -= GeogCS.PrimeMeridian.Longitude ;

							if( !LorlaRel.RTL.__Global.IsNan( parm.LongitudeOfPoint_2 ) )
								parm.LongitudeOfPoint_2 -= GeogCS.PrimeMeridian.Longitude ;


							// Code 0, a name joined from projection and datum, and the geographic,
							// unit and projection EPSG codes together define the projected system.
							CS = __Global.CSProjectedCoordinateSystemList().Prepare(
													0 ,
													fileProjection + "_" + nativeCS,
													GeogCS.EPSG,
													EPSG,
													cm.ProjectionEPSG,
													parm
													) ;
						}

						// special unknown case
						if( CS is DRAROVEL_CSUnknownCoordinateSystem )
							CS = DRAROVEL_CSFactory.ByWKT( fileProjection ) ;

					}
					else
					{
						if( !LorlaRel.RTL.__Global.IsStringEmpty( nativeCS ) )
						{
							// A datum string the factory recognises is used directly; otherwise
							// the system is rebuilt from the WKT item through prepareCS.
							p_out = DRAROVEL_CSFactory.ByWKT( nativeCS ) ;

							if( ( p_out != null ) && ( !( p_out is DRAROVEL_CSUnknownCoordinateSystem ) ) )
								CS = p_out ;
							else
							{
								WKTptr = __Global.CSWktFactory().ByWKT( nativeCS ) ;

								if( WKTptr != null )
									CS = prepareCS( WKTptr );
							}

							// special unknown case
							if( CS is DRAROVEL_CSUnknownCoordinateSystem )
								CS = DRAROVEL_CSFactory.ByWKT( nativeCS ) ;
						}
					}
				}

				cellWidth  = fileInfo.fCellIncrementX ;
				cellHeight = fileInfo.fCellIncrementY ;
				
				// scaleX is forced positive and scaleY negative whatever signs the header gives,
				// so the extent always runs right and down from the top-left origin.
				scaleX = cellWidth;
				scaleY = cellHeight;

				if( scaleX < 0 )
					scaleX = -scaleX;

				if( scaleY > 0 )
					scaleY = -scaleY;

				// For an origin of (1000, 5000), cells of 2 units and a 100 by 50 image, the
				// extent is X 1000 to 1200 and Y 4900 to 5000.
				__Result_.XMin = fileInfo.fOriginX;
				__Result_.YMax = fileInfo.fOriginY;
				__Result_.XMax = __Result_.XMin + width * scaleX ;
				__Result_.YMin = __Result_.YMax + height * scaleY ;

				Extent = __Result_;
				pixOfBufferWidth = 3;
				// Exactly four bands means four bytes per buffered pixel and cached mode; more
				// than four are cut to three requested bands, and three or fewer keep their count
				// while FBandsCount is set to 3 for the output layout.
				if( FBandsCount > 3 )
				{
					numOfBands = 3 ;
					if( FBandsCount == 4 )
					{
						// For ECW the fourth band is shown as partial transparency by default.
						if( !realAlphaChannel )
						{
							isPartialTransparent = true ;
							defaultPartialTransparent = true ;
						}
						// RGBA
						forceCachedMode = true;

						++pixOfBufferWidth ;
						++numOfBands ;
					}
				}else{
					numOfBands = FBandsCount ;
					FBandsCount = 3 ;
				}

				// A 101-pixel-wide file at 3 bytes per pixel gives (303+3)/4*4 = 304 bytes per
				// row.
				BufferPixelWidth =   (
								( pixOfBufferWidth * width + 3 ) / 4
							   ) * 4 ;

				viewheight =
					0;
				bufferSize =
					0;
				_State_prevScale = 1;
				_State_viewScale = 1;
				
				FBitWidth =
					width;
				bufferLineWidth =
					BufferPixelWidth;

				FBitHeight =
					height;
				realLineWidth =
					width;

				minBufferSize =
					BufferPixelWidth;
				spareBuffer = null ;
				// The output is described as 24-bit, three bytes per pixel in intLineWidth,
				// whatever the file's band count.
				realBitCount = 24;

				intLineWidth =
					FBitWidth * 3;
				colorsNo =
					0;
				// firstCall and empty make the next setFileView issue a real request.
				viewState.firstCall =
					true;
				viewState.empty =
					true;
				viewState.inReadProcess =
					false;
				linesNo =
					0;
				// Each format looks for its short world-file extension first, then the long one;
				// for file.jp2 that is file.j2w, then file.jp2w.
				if( info == ".ecw" )
				  assignWorldFile( ".eww" , ".ecww" ) ;
				else if( info == ".jpf" )
				  assignWorldFile( ".jfw" , ".jpfw" ) ;
				else if( info == ".jpx" )
				  assignWorldFile( ".jxw" , ".jpxw" ) ;
				else if( info == ".jpc" )
				  assignWorldFile( ".jcw" , ".jpcw" ) ;
				else if( info == ".j2c" )
				  assignWorldFile( ".jcw" , ".j2cw" ) ;
				else if( info == ".j2x" )
				  assignWorldFile( ".jxw" , ".j2xw" ) ;
				else if( info == ".j2k" )
				  assignWorldFile( ".jkw" , ".j2kw" ) ;
				else if( info == ".jp2" )
				  assignWorldFile( ".j2w" , ".jp2w" ) ;
				
				// The base setup runs only once extent, sizes and world file are in place.
				base.setUp();
				if( __Global.SafeFileExists( Path ) )
				  FAge = __Global.GisFileAge( Path );

				// For a 2000 by 1000 four-band ECW the text is the format name, then 2000 x 1000;
				// 24 bit; 4 band(s).
				FFileInfo =
				  LorlaRel.RTL.__Global.Format( fileType + "\r\n%d x %d; %d bit; %d band(s)\r\n" + subInfo ,
				  new object[] { FBitWidth, FBitHeight, realBitCount, numOfBands } );
		  }
		  catch( Exception )
		  {
		    // Any failure after the file is open, including an empty header pointer, is reported
		    // with code 3.
		    throw new EGIS_Exception
		        ( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) , Path , 3 ) ;
		  }
		}

		/// INTERNAL NAME: bandsMappingChanging
		protected internal override bool bandsMappingChanging(
		  )
		{
		  // Reports a change when any of the first three entries differs from 0, 1, 2, or the
		  // fourth is neither 3 nor -1; for example 2, 1, 0, -1 returns true.
		  bool _result = false ;

		  if( bandsMap[0] != 0 )
			  _result = true;

		  if( bandsMap[1] != 1 )
			  _result = true;

		  if( bandsMap[2] != 2 )
			  _result = true;

		  if(
			  ( bandsMap[3] != 3 ) &&
			  ( bandsMap[3] != -1 )
		  )  
			  _result = true;

		  return _result ;
		}

		/// INTERNAL NAME: getAsyncState
		protected internal override void getAsyncState( ref bool _abort , ref bool _ready , ref bool _nodata )
		{
		  uint _time;


		  // Readiness and emptiness come straight from the flags the view requests maintain.
		  _ready = !viewState.notComplette ;
		  _nodata = viewState.empty ;
		  if( cacheMode )
		  {
			// In cache mode a view silent for more than 20000 ticks is reissued, up to five times;
			// after that the request is reported ready, aborted and not empty.
			_time =  LorlaRel.RTL.__Global.GetTickCount() - viewState.lastreadtime;

			if( (int)_time > 20000 )
			{
			  if( viewState.viewsets < 5)
			  {
				setFileView( viewState.lastviewrect );
								   
				viewState.lastreadtime = LorlaRel.RTL.__Global.GetTickCount() ;
				++viewState.viewsets ;
			  }
			  else
			  {
				_ready = true ;
				_abort = true ;
				_nodata = false ;
			  }
			}
		  }  

		  // The abort decision is kept in viewState alongside the other request flags.
		  viewState.cancelled = _abort ;
		}

		/// INTERNAL NAME: getLine
		protected internal override int getLine(
		  byte[] _buffer,
		  int _offset,
		  int _linenr,
		  int _start,
		  int _bytes
		)
		{
		  struct_getLine_0 _locals_ = new struct_getLine_0();

		  _locals_.owner = this;
		  _locals_._bytes = _bytes;
		  _locals_._buffer = _buffer;
		  _locals_._offset = _offset;

		  /* get line from graphic file */
		  int pixStart;
		  int ptrx;
		  int po2;
		  int lineWidth;
		  int lineNr;

		  // _start and _bytes count bytes of a 3-byte output line, so dividing by 3 gives pixels;
		  // ptrx is the pixel offset inside the buffered window and never negative.
		  pixStart = _start / 3;
		  ptrx = pixStart - viewx;
		  if( ptrx < 0 )
			  ptrx = 0 ;

		  _locals_.pixels = _locals_._bytes / 3 ;

		  // The row stride matches the one setFileView used for the window; before any window
		  // exists the requested width is used instead.
		  if( viewwidth == 0 )
			  lineWidth = (
						(  _locals_.pixels *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4 ;
		  else
			  lineWidth = (
						( viewwidth *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4 ;

		  // po2 is the image height at the current scale; lines past it read the last line, and
		  // lines above the window read its first line.
		  po2 = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) ;

		  if( _linenr >= po2 )
			  lineNr = po2 - 1 ;
		  else
			  lineNr = _linenr ;

		  if( lineNr < viewy )
			  lineNr = viewy ;

		  lineNr -= viewy ;

		  _locals_.src_line = buffer;
		  _locals_.src_linex = lineNr * lineWidth + pixOfBufferWidth * ptrx ;

		  if( pixOfBufferWidth == 3 )
			  _locals_.RGB2BGR(
			  );
		  else
			  _locals_.RGBA2BGR(
			  );
		  
		  // Returns the requested byte count.
		  int __Result  =  _locals_._bytes;

		  return __Result ;
		}

		/// INTERNAL NAME: getAlphaLine
		protected internal override int getAlphaLine(
		  byte[] _buffer,
		  int _offset,
		  int _linenr,
		  int _start,
		  int _bytes
		)
		{
		  int lineNr;
		  byte[] line;
		  int lineptr;

		  int pixStart;
		  int ptrx;
		  int lineWidth;
		  int pixels;
		  int po2;
		  int counter;

		  // Files with three or fewer bands have no alpha byte in the buffer, so the base class
		  // supplies the mask.
		  if( FBandsCount <= 3 )
		  {
			  int __Result  =  base.getAlphaLine( _buffer, _offset, _linenr, _start, _bytes );

			  return __Result ;
		  }

		  // Here _start and _bytes are pixel counts, since the mask has one byte per pixel.
		  pixStart = _start;

		  ptrx = pixStart - viewx;
		  if( ptrx < 0 )
			  ptrx = 0 ;

		  pixels = _bytes ;

		  if( viewwidth == 0 )
			  lineWidth = (
						(  pixels *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4 ;
		  else
			  lineWidth = (
						( viewwidth *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4 ;

		  po2 = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) ;

		  if( _linenr >= po2 )
			  lineNr = po2 - 1 ;
		  else
			  lineNr = _linenr ;

		  if( lineNr < viewy )
			  lineNr = viewy ;

		  lineNr -= viewy ;

		  line = buffer;
		  lineptr = lineNr * lineWidth +
					  pixOfBufferWidth * ptrx;

		  // JPEG 2000 alpha becomes a hard mask, any non-zero value giving 255; ECW keeps the raw
		  // fourth-band value as graded transparency.
		  if( realAlphaChannel )
		  {
			for( counter = 0; counter <=( pixels -1 ); ++counter )
			{
			  if( line[lineptr + counter * 4 + 3] != 0 )
				 _buffer[_offset + counter] = (byte)(255) ;
			  else
				 _buffer[_offset + counter] = 0 ;
			}
		  }
		  else
		  {
			for( counter = 0; counter <=( pixels -1 ); ++counter )
			{
			  _buffer[_offset + counter] = line[lineptr + counter * 4 + 3] ;
			}
		  }
		  
		  int __Result1  =  _bytes;

		  return __Result1 ;
		}

		/// INTERNAL NAME: getLinePixels
		protected internal override int getLinePixels(
		  int[] _buffer,
		  int _offset,
		  int _linenr,
		  int _pixStart,
		  int _pixCount
		)
		{
		  struct_getLinePixels_0 _locals_ = new struct_getLinePixels_0();

		  _locals_.owner = this;
		  _locals_._buffer = _buffer;
		  _locals_._offset = _offset;

		  /* get line from graphic file */
		  int pixStart;
		  int ptrx;
		  int po2;
		  int lineWidth;
		  int lineNr;

		  // Same window and row addressing as getLine but in pixels; the source position goes to
		  // RGB2GIS or RGBA2GIS according to 3 or 4 bytes per buffered pixel.
		  pixStart = _pixStart;
		  ptrx = pixStart - viewx;
		  if( ptrx < 0 )
			  ptrx = 0;

		  _locals_.pixels = _pixCount ;

		  if( viewwidth == 0 )
			  lineWidth = (
						(  _locals_.pixels *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4;
		  else
			  lineWidth = (
						( viewwidth *
						 pixOfBufferWidth + 3
						) / 4
				   ) * 4;

		  po2 = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) ;

		  if( _linenr >= po2 )
			  lineNr = po2 - 1 ;
		  else
			  lineNr = _linenr ;

		  if( lineNr < viewy )
			  lineNr = viewy ;

		  lineNr = lineNr - viewy;

		  _locals_.src_line = buffer;
		  _locals_.src_linex = lineNr * lineWidth +
					  pixOfBufferWidth * ptrx;

		  if( pixOfBufferWidth == 3 )
			  RGB2GIS(
				ref _locals_
			  );
		  else
			  RGBA2GIS(
				ref _locals_
			  );
		  
		  int __Result  =  _locals_.pixels;

		  return __Result ;
		}

		/// INTERNAL NAME: setFileScale
		protected internal override double setFileScale(
		  double _dwidth,
		  double _swidth
		)
		{
		  // The scale is destination width over source width capped at 1, so the decoder is never
		  // asked to enlarge; a zero source width gives 1.
		  double low;

		  if( _swidth != 0 )
			  low = _dwidth / _swidth ;
		  else
			  low = 1 ;

		  if( low > 1 )
			  low = 1;

		  // The stored scale changes only when the new one differs by more than half a pixel
		  // across the destination; with a destination of 500 the threshold is 0.001, so 0.5 after
		  // 0.5005 keeps 0.5005.
		  if( (
				 LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( _State_viewScale ) -
				  LorlaRel.RTL.__Global.Abs( low ) ) > .5 / (_dwidth)
				) )
		  {
			_State_viewScale = low ;
		  }
		  else
			low = _State_viewScale ;

		  double __Result  =  low;

		  return __Result ;
		}

		/// INTERNAL NAME: setFileView
		protected internal override void setFileView(
		  System.Drawing.Rectangle _viewRect
		)
		{
		  /* define variables */
		  int po;                 /* top of the view */
		  int pol;                /* left of the view */
		  int por;                /* right of the view */
		  int poh;                /* bottom of the view */

		  int highX;              
		  int lowX;              
		  int low;                
		  int high;                
		  int hitDownEdge;

		  int counter;

		  uint time ;
		  uint now  ;

		  int newMax ;
		  int spareSize ;

		  // Multi-byte samples with several bands are read band by band through setFileViewBIL,
		  // which needs spareBuffer sized for one line.
		  if( bytesPerPixel > 1 && numOfBands > 1 )
		  {
			  if( spareBuffer == null )
			  {
				  spareSize = ( FBitWidth + 2 ) * bytesPerPixel ;
				  System.Array.Resize( ref spareBuffer , spareSize ) ;
			  }
			  setFileViewBIL( _viewRect );
			  return;
		  }

		  // For network files in cache mode each request after the first waits until 1000 plus a
		  // random share of up to 4000 ticks have passed since the last read.
		  if(
			( cacheMode ) &&
			( isFromNet )
		  )
		  {
			if( !viewState.firstCall )
			{
			  now = (uint)( 4000 * LorlaRel.RTL.__Global.GetRandom( 100 ) / 100 + 1000 ) ;
			  time = LorlaRel.RTL.__Global.GetTickCount() - viewState.lastreadtime ;
			  if( now > time )
				  LorlaRel.RTL.__Global.Sleep( (int)( now - time ) );
			}
			else
				viewState.firstCall = false ;
		  }

		  viewState.lastreadtime = LorlaRel.RTL.__Global.GetTickCount()  ;

		  poh    = _viewRect.Bottom ;
		  por    = _viewRect.Right ;
		  po     = _viewRect.Top ;
		  pol    = _viewRect.Left ;

		  // The requested rectangle is clamped to the image size at the current scale.
		  if( poh >= LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) )
			  poh = (int)(LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) - 1) ;

		  if( por >= LorlaRel.RTL.__Global.RoundS( FBitWidth * _State_viewScale ) )
			  por = (int)(LorlaRel.RTL.__Global.RoundS( FBitWidth * _State_viewScale ) - 1) ;

		  // A request inside the last window at the same scale and band list, with data already
		  // present, reuses the buffer as it is.
		  if(
			  ( viewState.lastviewrect.Left <= pol ) &&
			  ( !( viewState.lastviewrect.Top > po ) ) &&
			  ( !( viewState.lastviewrect.Right < por ) ) &&
			  ( viewState.lastviewrect.Bottom >= poh )
		  )
			  if(
				  ( !viewState.empty ) &&
				  ( _State_prevScale == _State_viewScale ) &&
				  ( cmpBands(
				  ) )
			  )
				  return;

		  // Windows shorter than five rows are extended downward to five, still inside the image.
		  if( ( poh - po + 1 ) < 5 )
		  {
			  poh = po + 5 - 1 ;
			  if( poh >= LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) )
				  poh = (int)(LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) - 1) ;
		  }

		  viewState.viewsets = 0 ;
		  viewState.lastviewrect = LorlaRel.RTL.__Global.Rect( pol, po, por, poh ) ;

		  // Capacity with a margin of two rows and three columns; rows 0 to 9 and columns 0 to 19
		  // at 3 bytes need 12 * 23 * 3 = 828 bytes, and the buffer only grows.
		  newMax =
					(
						(
						   ( poh - po + 3 ) *
						   ( por - pol + 4 ) *
						   pixOfBufferWidth
						)
					) ;
		  if( newMax > bufferSize )
		  {
			  bufferSize = newMax ;
			  System.Array.Resize( ref buffer , bufferSize ) ;
		  }

		  viewy = po;

		  viewx = pol;
		  // At scale 1 or more the window starts one pixel further left when possible, and moves
		  // left again if it would pass the right image edge.
		  if( ( _State_viewScale >= 1 ) && ( viewx > 0 ) )
				viewx -- ;

		  viewheight = poh - po + 1;
				  
		  viewwidth = por - viewx + 1;

		  if( _State_viewScale >= 1 )
		  {		
			if( viewx + viewwidth > FBitWidth )
			{
				if( viewx > 0 )
					viewx -- ;
				viewwidth = FBitWidth - viewx ;
			}
		  }

		  _State_prevScale = _State_viewScale;

		  /* Compute the correct area of the file */
		  low = (int)LorlaRel.RTL.__Global.TruncS( viewy / _State_viewScale ) ;
		  high = (int)LorlaRel.RTL.__Global.TruncS( poh / _State_viewScale ) ;
		  if( high >= FBitHeight )
		  {
			// A window running past the last file row is moved up by the overshoot; with 1000 rows
			// and high 1003 both ends shift up by 4.
			hitDownEdge = high - FBitHeight + 1 ;
			high -= hitDownEdge ;
			low -= hitDownEdge ;
			if( low < 0 )
			  low = 0 ;
		  }

		  lowX = (int)LorlaRel.RTL.__Global.TruncS( viewx / _State_viewScale ) ;
		  highX = (int)LorlaRel.RTL.__Global.TruncS( por / _State_viewScale ) ;
		  if( highX >= FBitWidth )
			  highX = FBitWidth - 1 ;

		  if( _State_viewScale >= 1 )
		  {
		  	if( viewy + viewheight > FBitHeight )
		  	    viewheight = FBitHeight - viewy ;
		  }
		  // The output size never exceeds the file area, so the decoder is never asked to enlarge.
		  if( viewwidth > ( highX - lowX + 1 ) )
		      viewwidth = highX - lowX + 1 ;

		  if( viewheight > ( high - low + 1 ) )
		      viewheight = high - low + 1 ;

		  linesNo = viewheight ;
 
		  viewState.linesNeeded = viewheight ;
		  viewState.linesRead = 0;
		  // portion is the padded row stride of the window, the same value the line readers
		  // compute from viewwidth.
		  viewState.portion = (
				 (
				   pixOfBufferWidth *
				   viewwidth + 3
				 ) / 4
			  ) * 4 ;
		  viewState.buffer = buffer ;
		  viewState.workBuffer = buffer ;

		  viewState.nBands = (uint)numOfBands ;
		  viewState.bandList = FBandList ;

		  viewState.left = (uint)lowX ;
		  viewState.top = (uint)low ;
		  viewState.right = (uint)highX ;
		  viewState.bottom = (uint)high ;
		  viewState.sizeX = (uint)viewwidth ;
		  viewState.sizeY = (uint)viewheight ;
		  viewState.empty = true ;
		  viewState.notComplette = true ;
		  viewState.actualBlocks = 0 ;
		  viewState.notRead = true ;
		  viewState.linesRead = 0 ;

		  // The layer is stored in the shared ViewStateEx global before the decoder is given the
		  // new view.
		  __Global.ViewStateEx = this;

		  __Global.NCSSetFileView(
			  FilePtr ,
			  (uint)numOfBands ,
			  FBandList ,
			  (uint)lowX ,
			  (uint)low ,
			  (uint)highX ,
			  (uint)high ,
			  (uint)viewwidth ,
			  (uint)viewheight
		  );

		  // The band set just used is kept for cmpBands on the next call.
		  for( counter = 0; counter <=3; ++counter )
		  {
			_LastBandList[counter] = FBandList[counter] ;
		  }

		  // The flags are reset after NCSSetFileView returns as well as before, so they start
		  // clean for the read that follows.
		  viewState.empty =
			true;
		  viewState.notComplette =
			true;
		  viewState.actualBlocks = 0 ;
		  viewState.notRead = true ;
		  viewState.linesRead = 0 ;
		 
		  // Outside cache mode NCSReadView is called right away; in cache mode getAsyncState
		  // tracks progress instead.
		  if( !cacheMode )
			  __Global.NCSReadView( FilePtr );
		}

		/// <summary>
		/// Variant of setFileView for multi-byte, multi-band data: it sets one single-band view per
		/// output band, reads each line into spareBuffer and interleaves it into buffer, all before
		/// returning.
		/// </summary>
		protected internal void setFileViewBIL( System.Drawing.Rectangle _viewRect )
		{
		  struct_bil_0 _locals_ = new struct_bil_0();
		  _locals_.owner = this ;

		  /* define variables */
		  int po;                 /* top of the view */
		  int pol;                /* left of the view */
		  int por;                /* right of the view */
		  int poh;                /* bottom of the view */

		  int highX;              
		  int lowX;              
		  int low;                
		  int high;                
		  int hitDownEdge;

		  int newMax ;
		  uint saveBand ;
		  
		  int setNr ;
		  nint NCSViewFileSetInfoPtrTmp  ;
		  nint bilPtr ;
		  LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSFileViewSetInfo NCSViewFileSetInfoPtr ;
		  int i   ;
		  int retId ;
		  
		  nint bilPtrPtr ;
		  int bilPtrPtrSize  ;
		  LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus _State ;

		  poh    = _viewRect.Bottom ;
		  por    = _viewRect.Right ;
		  po     = _viewRect.Top ;
		  pol    = _viewRect.Left ;

		  if( poh >= LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) )
			  poh = (int)(LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) - 1) ;

		  if( por >= LorlaRel.RTL.__Global.RoundS( FBitWidth * _State_viewScale ) )
			  por = (int)(LorlaRel.RTL.__Global.RoundS( FBitWidth * _State_viewScale ) - 1) ;

		  if(
			  ( viewState.lastviewrect.Left <= pol ) &&
			  ( !( viewState.lastviewrect.Top > po ) ) &&
			  ( !( viewState.lastviewrect.Right < por ) ) &&
			  ( viewState.lastviewrect.Bottom >= poh )
		  )
			  if(
				  ( !viewState.empty )&&
				  ( _State_prevScale == _State_viewScale )
			  )
				  return;

		  // BIL windows are at least 200 rows tall where the image allows.
		  if( ( poh - po + 1 ) < 200 )
		  {
			  poh = po + 200 - 1 ;
			  if( poh >= LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) )
				  poh = (int)(LorlaRel.RTL.__Global.RoundS( FBitHeight * _State_viewScale ) - 1) ;
		  }
		  viewState.viewsets = 0 ;
		  viewState.lastviewrect = LorlaRel.RTL.__Global.Rect( pol, po, por, poh ) ;
		  newMax =
					(
						(
						   ( poh - po + 3 ) *
						   ( por - pol + 4 ) *
						   pixOfBufferWidth
						)
					) ;
		  if( newMax > bufferSize )
		  {
			  bufferSize = newMax ;
			  System.Array.Resize( ref buffer , bufferSize ) ;
		  }

		  viewy = po;

		  viewx = pol;
		  if( ( _State_viewScale >= 1 ) && ( viewx > 0 ) )
				viewx -- ;

		  viewheight = poh - po + 1;
				  
		  viewwidth = por - viewx + 1;

		  if( _State_viewScale >= 1 )
		  {		
			if( viewx + viewwidth > FBitWidth )
			{
				if( viewx > 0 )
					viewx -- ;
				viewwidth = FBitWidth - viewx ;
			}
		  }

		  _State_prevScale = _State_viewScale;

		  /* Compute the correct area of the file */
		  low = (int)LorlaRel.RTL.__Global.TruncS( viewy / _State_viewScale ) ;
		  high = (int)LorlaRel.RTL.__Global.TruncS( poh / _State_viewScale ) ;
		  if( high >= FBitHeight )
		  {
			hitDownEdge = high - FBitHeight + 1;
			high -= hitDownEdge;
			low -= hitDownEdge;
			if( low < 0 )
			  low = 0;
		  }

		  lowX = (int)LorlaRel.RTL.__Global.TruncS( viewx / _State_viewScale ) ;
		  highX = (int)LorlaRel.RTL.__Global.TruncS( por / _State_viewScale );
		  if( highX >= FBitWidth )
			  highX = FBitWidth - 1;

		  if( _State_viewScale >= 1 )
		  {
		  	if( viewy + viewheight > FBitHeight )
		  	    viewheight = FBitHeight - viewy ;
		  }
		  if( viewwidth > ( highX - lowX + 1 ) )
		      viewwidth = highX - lowX + 1 ;

		  if( viewheight > ( high - low + 1 ) )
		      viewheight = high - low + 1 ;

		  linesNo = viewheight ;

		  viewState.linesNeeded = viewheight;
		  viewState.linesRead = 0 ;
		  viewState.portion = (
				 (
				   pixOfBufferWidth *
				   viewwidth + 3
				 ) / 4
			  ) * 4 ;
		  viewState.buffer = buffer ;
		  viewState.workBuffer = buffer ;

		  viewState.nBands = (uint)numOfBands ;
		  viewState.bandList = FBandList ;

		  /* prepare conversion table */
		  _locals_.dst_step = FBandsCount;
		  _locals_.src_step = bytesPerPixel;
		  byte[] __spareBuffer = spareBuffer ;
		  int spareBufferLen  ;
		  if( __spareBuffer != null )
			  spareBufferLen = (__spareBuffer).Length ;
		  else
			  spareBufferLen = 0 ;
		  // Unmanaged block for one decoded line, plus a cell holding its address, because
		  // NCSReadViewLineBILEx takes a pointer to the line pointer.
		  bilPtr = Marshal.AllocHGlobal( spareBufferLen );
		  bilPtrPtrSize = Marshal.SizeOf( typeof( nint ) );
		  bilPtrPtr = Marshal.AllocHGlobal( bilPtrPtrSize );
		  Marshal.WriteIntPtr( bilPtrPtr, bilPtr );

		  // FBandList[0] is overwritten with each band in turn so the single-band view reads it,
		  // and it is restored after the loop.
		  saveBand = FBandList[0] ;
		  for( setNr = 0; setNr <=( FBandsCount -1 ); ++setNr )
		  {
			FBandList[0] = FBandList[setNr] ;
			_locals_.base_dst_off = setNr ;

			__Global.NCSSetFileView(
				FilePtr ,
				1 ,
				FBandList ,
				(uint)lowX ,
				(uint)low ,
				(uint)highX ,
				(uint)high ,
				(uint)viewwidth ,
				(uint)viewheight
			);
			viewState.empty =
			  true;
			viewState.notComplette =
			  true;
			viewState.actualBlocks = 0 ;
			viewState.notRead = true ;
			viewState.linesRead = 0 ;

			__Global.NCSGetViewInfo(
				FilePtr , out NCSViewFileSetInfoPtrTmp
			);
			if( NCSViewFileSetInfoPtrTmp == 0 )
				LorlaRel.RTL.__Global.Abort();
			NCSViewFileSetInfoPtr =
				  (LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSFileViewSetInfo)Marshal.PtrToStructure(
				   NCSViewFileSetInfoPtrTmp,
				   typeof( LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSFileViewSetInfo )
			   );

			viewState.linesRead = 0 ;
			viewState.notComplette =
			  false;
			// Reads every row the decoder reports for the view, stopping at the first status other
			// than NCSECW_READ_OK.
			for( i = viewState.linesRead; i <= (int)( NCSViewFileSetInfoPtr.nSizeY - 1 ); ++i )
			{
			   retId = __Global.NCSReadViewLineBILEx(
					FilePtr,
					fileInfo.eCellType,
					bilPtrPtr
				);
			  _State = (LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus)(retId);
				
			  // The whole line is copied back before the status check.
			  Marshal.Copy( bilPtr, spareBuffer, 0, (spareBuffer).Length );

			  if( _State != LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus.NCSECW_READ_OK )
				 break ;

			  _locals_.Bil_ToData_Dest_Step_Plus_Base() ;

			  // Each buffer row holds viewwidth pixels of FBandsCount bytes; for 3 bands and width
			  // 100 the next row starts 300 bytes later at the same band offset.
			  _locals_.base_dst_off += viewwidth * FBandsCount;
 
			  ++viewState.linesRead ;
			}
		  }
		  
		  // Both unmanaged blocks are freed only after every band has been read.
		  Marshal.FreeHGlobal( bilPtrPtr );
		  Marshal.FreeHGlobal( bilPtr );
		  viewState.empty =
			false;
		  viewState.inReadProcess =
			false;
		  FBandList[0] = saveBand ;
		}

	    /// INTERNAL NAME: setupParams
		protected internal override void setupParams(
		  )
		{
		  base.setupParams();
		  // A grid band shows one band in all three channels; FGridBand 2 selects band index 1 for
		  // each, with antialiasing on.
		  if( FGridBand > 0 )
		  {
			FBandList[0] = (uint)( FGridBand - 1 ) ;
			FBandList[1] = FBandList[0] ;
			FBandList[2] = FBandList[0] ;
			
			FAntialias = true ;
		  }
		  else
		  {
		    FBandList[0] = (uint)bandsMap[0] ;
		    FBandList[1] = (uint)bandsMap[1] ;
		    FBandList[2] = (uint)bandsMap[2] ;
		  }
		}

		/// <inheritdoc/>
		public override void Alive(
		  )
		{
		  // Reopens the file view after Dormant cleared FilePtr; the buffers are recreated by the
		  // next setFileView.
		  initFile(
		  );
		}

		/// <inheritdoc/>
		public override int DormantGain(
		  )
		{
		  int __Result  ;

		  // Reports 5 whenever dormancy is allowed and 0 when it is off.
		  __Result = DormantMode == DRAROVEL_LayerDormantMode.Off ? 0 : 5 ;
		  
		  return __Result ;
		}

		/// <inheritdoc/>
		public override void Dormant()
		{
		  nint _fInfo;
		  bool assigned  ;

		  // With dormancy off the file stays open and nothing is freed.
		  if( DormantMode == DRAROVEL_LayerDormantMode.Off )
			  return;

		  base.Dormant();

		  if( __Global.NCSEcwHandle != 0 )
		  {
			assigned = __Global.AssignedPtr( FilePtr ) ;
			if( assigned )
			{
				if( cacheMode )
				{
				  __Global.NCSGetViewInfo(
					  FilePtr,
					  out _fInfo
				  );
				}
				__Global.NCSCloseFileViewEx( FilePtr , true ) ;
			}

			viewState.cancelled =
			   false;
			// Clearing FilePtr lets initFile reopen the file in Alive, and emptying the buffers
			// forces a full request on the next draw.
			FilePtr =
			  0;
			viewState.notRead =
			  false;
			if( buffer != null ) buffer = null ;

			if( spareBuffer != null ) spareBuffer = null ;
			bufferSize =
			  0;
			linesNo =
			  0;
			viewState.linesRead =
			  0;
			viewState.empty =
				true;
		  }
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			Dormant() ;

			// Dormant returns early when dormancy is off, so the file view can still be open here
			// and is closed directly.
			if( ( __Global.NCSEcwHandle != 0 ) && __Global.AssignedPtr( FilePtr ) )
			{
				__Global.NCSCloseFileViewEx( FilePtr , true ) ;
				FilePtr = 0 ;
			}
			
			// Balances the increment made in the constructor.
			__Global.NCSEcwCount -- ;
			
			base.doDestroy();
		}

		/// INTERNAL NAME: __ctor__
		/// <summary>
		///   Create a layer instance.
		/// </summary>
		public DRAROVEL_LayerECW(
		)
		  : base()
		{
		  FSubType =
			FSubType | 1;

		  // Each new layer clears the shared library handle, so the next loadLibrary call loads
		  // NCSEcw.dll and resolves its entry points again.
		  __Global.NCSEcwHandle =
			0;

		  __Global.NCSEcwCount ++;
		}

		/// <inheritdoc/>
		public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerECW.MetaClass.Instance ;
		}

		internal void assignWorldFile(
		  string _ext ,
		  string _extAlt
		)
		{
		  string worldFile ;
		  string worldFileAlt ;
		  string tabFile ;

		  // Tries the short extension, then the long one, then a .tab file (PathTAB when given); a
		  // found .tab is registered under the short extension.
		  worldFile = __Global.GetPathNoExt( Path ) + _ext ;
		  worldFileAlt = __Global.GetPathNoExt( Path ) + _extAlt ;

		  if( LorlaRel.RTL.__Global.IsStringEmpty( PathTAB ) )
			  tabFile = __Global.GetPathNoExt( Path ) + ".tab" ;
		  else
			  tabFile = PathTAB ;

		  if( __Global.SafeFileExists( worldFile ) )
			  setWorldFile( _ext ) ;
		  else if( __Global.SafeFileExists( worldFileAlt ) )
			  setWorldFile( _extAlt ) ;
		  else if( __Global.SafeFileExists( tabFile ) )
			  setWorldFile( _ext ) ;
		}

		internal static DRAROVEL_CSGeographicCoordinateSystem prepareCS(
		  Internal.DRAROVEL_CSWktGeographicItem _gcs
		)
		{
		  DRAROVEL_CSEllipsoid ellipsoid ;
		  DRAROVEL_CSDatum datum ;
		  DRAROVEL_CSGeographicCoordinateSystem gcs ;
		  DRAROVEL_CSGeographicCoordinateSystem _result ;

		  // An EPSG match returns the existing system; otherwise ellipsoid, datum and geographic
		  // system are built from the WKT item with code -1 and degree units (9122).
		  gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG( _gcs.EPSG ) ;

		  if( gcs == null )
		  {
			ellipsoid = __Global.CSEllipsoidList().Prepare(
						  -1 ,
						  _gcs.EllipsoidWKT ,
						  _gcs.SemiMajor ,
						  _gcs.InverseFlattening
						) ;
			datum = __Global.CSDatumList().Prepare(
						  -1 ,
						  _gcs.WKT ,
						  ellipsoid.EPSG ,
						  0
						) ;
			_result = __Global.CSGeographicCoordinateSystemList().Prepare(
						  -1 ,
						  _gcs.WKT ,
						  datum.EPSG ,
						  8901 ,
						  9122
						) ;
		  }
		  else
			_result = gcs ;

		  return _result ;
		}

		#region structs

		/// <summary>
		/// Carries getLine's locals so the copy routines can reach the layer state and the target
		/// buffer.
		/// </summary>
		internal struct struct_getLine_0
		{
		  internal DRAROVEL_LayerECW owner;
		  internal byte[] src_line;
		  internal int src_linex;
		  internal int pixels;
		  internal int _bytes;
		  internal byte[] _buffer;
		  internal int _offset;

		  internal void RGB2BGR(
		  )
		  {
				// Waits while a BIL read is in progress before touching the shared buffer.
				do
				{
				}
				while( owner.viewState.inReadProcess ) ;

				int i ;
				// Copies _bytes bytes as stored, three per pixel.
				for( i=0; i<=(_bytes -1); ++i )
				{
				  _buffer[_offset + i] = src_line[src_linex + i] ;
				}
		  }

		  internal void RGBA2BGR(
		  )
		  {
			 do
			 {
			 }
			 while( owner.viewState.inReadProcess ) ;

			 int i ;
			// Keeps the first three bytes of each four-byte pixel and drops the fourth, which
			// getAlphaLine reads instead.
			for( i=0; i<=(pixels -1); ++i )
			{
			  _buffer[_offset + i * 3 + 0] =
				src_line[src_linex + i * 4 + 0] ;
			  _buffer[_offset + i * 3 + 1] =
				src_line[src_linex + i * 4 + 1] ;
			  _buffer[_offset + i * 3 + 2] =
				src_line[src_linex + i * 4 + 2] ;
			}
		  }
		}

		/// <summary>
		/// Locals passed by reference to RGB2GIS and RGBA2GIS.
		/// </summary>
		internal struct struct_getLinePixels_0
		{
		  internal DRAROVEL_LayerECW owner;
		  internal byte[] src_line;
		  internal int src_linex;
		  internal int pixels;
		  internal int[] _buffer;
		  internal int _offset;
		}

		/// <summary>
		/// State for interleaving one band line: base_dst_off is that band's byte within the
		/// current output row.
		/// </summary>
		internal struct struct_bil_0
		{
		  internal int base_dst_off;
		  internal DRAROVEL_LayerECW owner;
		  internal int dst_step;
		  internal int src_step;

		  internal void Bil_ToData_Dest_Step_Plus_Base(
		  )
		  {
			 int srcx = 0 ;
			 int dstx = base_dst_off ;

			 int i ;
			// With 3 bands and bytesPerPixel 2, source bytes 0, 2, 4 go to buffer positions base,
			// base+3, base+6.
			for( i=0; i<=(owner.viewwidth -1); ++i )
			{
			  owner.buffer[dstx] = owner.spareBuffer[srcx] ;
			  dstx += dst_step ;
			  srcx += src_step ;
			}
		  }
		}
		#endregion

		# region Private

		/// <summary>
		/// True only when all four entries match the band list of the last view; the first
		/// difference ends the loop.
		/// </summary>
		internal bool cmpBands(
		)
		{
			bool _result = true ;
				
			int i;
			for( i = 0; i <= 3 ; ++i )
			{
				if( FBandList[ i ] != _LastBandList[i] )
				{
					_result = false;
					return _result;
				}
			}

			return _result;
		}

		#endregion

		#pragma warning restore 1591
	}
}
