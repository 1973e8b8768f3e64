/*
 * Reads a paged, block-encoded binary file from a stream through NWgT, keeping the loaded sections
 * in dWgx. WEV reads a fixed header, splits each group of interleaved 255-byte blocks with sEM,
 * decompresses the result with DwgDecompressor, and builds a page map and then a section map into
 * dWgx. smsO must run before mmsR, Nmsh and mmsg, because those look their sections up in dWgx.
 * mmsg stores its section in objectsData, which kms1, CmsD and MmsU then read again from the
 * start. rEQ and rEF hand loading to Lgz and print from zWgF and JWgr, and REc only replaces the
 * opening header read.
 */
namespace Internal {
	#region WEV
	internal class WEV : Lgz {

		#region WEV : Private
		/// <summary>
		/// Filled by mmsg from the section under key 11 and read again by each print override, so
		/// mmsg has to run before kms1, CmsD or MmsU.
		/// </summary>
		byte[] objectsData ;
		/// <summary>
		/// Count of valid bytes in objectsData, taken from the section's Etz4 when mmsg loads it.
		/// </summary>
		ulong objectsDataSize ;
		#endregion

		#region WEV : Constructor
		public WEV(
			System.IO.Stream stream,
			TPv context
		) : base( stream, context )
		{
			mbd.rbKt() ;
		}
		#endregion

		#region WEV : Internal
		/// <summary>
		/// Seeks to offset, reads the encoded blocks, splits them with wWgY and decompresses the
		/// payload into output. It returns false only when a size check or the seek fails.
		/// </summary>
		internal bool bWg4(
			ulong compressedSize,
			ulong uncompressedSize,
			ulong correctionFactor,
			ulong offset,
			byte[] output
		)
		{
			ulong alignedSize, encodedSize ;
			uint blockCount ;
			byte[] encodedData = null ;
			byte[] decodedData = null ;

			// Rounds up to a multiple of 8, so a compressedSize of 100 becomes 104.
			alignedSize = (compressedSize + 7ul) & ~(7ul) ;

			// Works out how many 239-byte payloads cover alignedSize times correctionFactor,
			// rounding up: 104 * 3 = 312, and (312 + 238) / 239 = 2 blocks.
			blockCount = (uint)(
				( ( alignedSize * correctionFactor ) + 238ul )
				/ 239ul
			) ;

			// Each block takes 255 bytes in the stream, so 2 blocks read 510 bytes.
			encodedSize = blockCount * 255u ;

			// Rejects an encoded size too large for an int array length, a compressed size larger
			// than the decoded payload (2 * 239 = 478 in the example), and an output buffer
			// smaller than uncompressedSize.
			if  (
				( encodedSize ) > (ulong)( int.MaxValue )
				|| ( compressedSize ) > ( (ulong)( blockCount ) * 239ul )
				|| ( uncompressedSize ) > (ulong)( output.Length )
			) {
				return false;
			}

			if  ( !( NWgT.CtOf(
					( offset )
				)) ) {
				return false;
			}

			System.Array.Resize<byte>(
				ref  encodedData,
				( int ) ( encodedSize )
			) ;

			NWgT.mtzx(
				ref  encodedData,
				( int ) ( encodedSize )
			) ;

			// Sized like the encoded buffer, although wWgY fills only blockCount * 239 bytes of
			// it.
			System.Array.Resize<byte>(
				ref  decodedData,
				( int ) ( encodedSize )
			) ;

			// encodedSize / 255 gives back blockCount, so every block read is split.
			sEM.wWgY(
				encodedData, decodedData,
				(uint)  (
					( encodedSize ) / (255ul)
				)
			) ;

			DwgDecompressor.tWg2(
				( decodedData ),
				( output ),
				( uint ) ( compressedSize ),
				( uint ) ( uncompressedSize )
			) ;

			return true ;
		}


		/// <summary>
		/// Rebuilds a section in target page by page. Each page is read at JtzG as Ctzo bytes and
		/// split with rWg1. It is then decompressed or used as is and copied to offset Ptzn. A
		/// section with no page dictionary returns true and leaves target unchanged.
		/// </summary>
		internal bool GWgf(
			Hga section,
			byte[] target
		)
		{
			sg7 page ;
			uint blockCount ;

			byte[] encodedData  = null ;
			byte[] decodedData  = null ;
			byte[] pageData     = null ;

			LorlaRel.RTL.TDictionary<uint, object> pages = section.ftzY ;
			if  (
				( pages ) != null
			)
			foreach ( var pageEntry in pages ) {
				page = (sg7) ( pageEntry.Value ) ;

				// Tests Etza against the space left after Ptzn instead of adding the two, so the
				// sum cannot overflow: with a target of 1000, Ptzn 900 and Etza 200, 200 > 100
				// returns false.
				if( (ulong)( page.Ptzn ) > (ulong)( target.Length )
					|| (ulong)( page.Etza ) > (ulong)( target.Length ) - (ulong)( page.Ptzn ) )
					return false ;

				if( !NWgT.CtOf(
						( page.JtzG )
					) )
					return false ;

				// The three buffers are reused across pages and resized each time to the current
				// page's sizes.
				System.Array.Resize<byte>(
					ref  encodedData,
					( int ) ( page.Ctzo )
				) ;

				NWgT.mtzx(
					ref  encodedData,
					( int ) ( page.Ctzo )
				) ;

				System.Array.Resize<byte>(
					ref  decodedData,
					( int ) ( page.Ctzo )
				) ;

				// Each 255 stored bytes make one block, and any remainder of Ctzo below 255 is not
				// split.
				blockCount = (uint)
					( ( page.Ctzo ) / (255ul) ) ;

				sEM.rWg1(
					( encodedData ),
					( decodedData ),
					( blockCount )
				) ;

				System.Array.Resize<byte>(
					ref  pageData,
					( int ) ( page.Etza )
				) ;

				// When Ytz8 is smaller than Etza, Ytz8 decoded bytes expand to Etza bytes.
				// Otherwise the decoded bytes are used directly, as long as they hold at least
				// Etza bytes.
				if( ( page.Ytz8 ) < ( page.Etza ) ) {
					if( (ulong)( page.Ytz8 ) > (ulong)( decodedData.Length ) )
						return false ;
					DwgDecompressor.tWg2(
						( decodedData ),
						( pageData ),
						( uint ) ( page.Ytz8 ),
						( uint ) ( page.Etza )
					) ;
				}else{
					if( (ulong)( page.Etza ) > (ulong)( decodedData.Length ) )
						return false ;
					// pageData now refers to the same array as decodedData, and only its first
					// Etza bytes are copied below.
					pageData = decodedData ;
				}

				System.Buffer.BlockCopy(
					pageData, 0,
					target,
					( int ) ( page.Ptzn ),
					( int ) ( page.Etza )
				) ;
			}

			return true;
		}
		#endregion

		#region WEV : LibBase
		/// <summary>
		/// Reads the opening fields at offset 11 in a fixed order. The calls whose results are
		/// discarded move the stream past fields this class does not keep, so dropping one shifts
		/// every later read. If GWg3 rejects the code page, IWgM falls back to UTF-16
		/// little-endian.
		/// </summary>
		internal override bool jmsM (
		)
		{
			ushort codePage ;

			if  ( !( NWgT.CtOf(
					( 11ul )
				)) ) {
				return false ;
			}
			dWgp  = NWgT.htOO(
			) ;
			NWgT.htOO(
			) ;
			rWgH  = NWgT.Otzi(
			) ;

			NWgT.htOO(
			) ;
			NWgT.htOO(
			) ;
			codePage  = NWgT.utOz(
			) ;

			if  ( !( GWg3(
					( codePage )
				)) ) {
				IWgM  = System.Text.Encoding.Unicode;
			}
			NWgT.utOz(
			) ;
			NWgT.htOO(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;

			return true;
		}


		/// <summary>
		/// Builds dWgx from the file. It splits and decompresses the header, reads the page map to
		/// find where each page lies, then reads the section map and hands each named section its
		/// pages. Every failed size check or seek returns false.
		/// </summary>
		internal override bool smsO (
		)
		{
			byte[] encodedHeader    = null ;
			byte[] headerData       = null ;
			byte[] compressedHeader = null ;
			byte[] fileHeader       = null ;
			vgy headerReader ;
			vgy fileHeaderReader ;
			int compressedHeaderSize, fileHeaderSize ;
			ulong pageMapCorrection, pageMapOffset, pageMapSizeCompressed, pageMapSizeUncompressed ;
			ulong sectionMapSizeCompressed, sectionMapId, sectionMapSizeUncompressed, sectionMapCorrection ;
			byte[] pageMap    = null ;
			byte[] sectionMap = null ;
			ulong pageOffset, pageMapPosition, pageSize, pageNumber ;
			long pageId ;
			int pageIndex, lastPageIndex ;
			vgy pageMapReader ;
			vgy sectionMapReader ;
			LorlaRel.RTL.TDictionary<uint, sg7> pages ;
			sg7 sectionMapPage ;
			sg7 page ;
			byte sectionIndex ;
			Hga section ;
			ulong nameLength, dataOffset ;
			uint pageDataSize, pageKey ;
			bool result ;

			// The encoded header starts at stream offset 128.
			if  ( !( NWgT.CtOf(
					( 128ul )
				)) ) {
				return false ;
			}

			// 765 bytes are 3 encoded blocks of 255, and splitting them yields 3 * 239 = 717
			// bytes, matching headerData.
			System.Array.Resize<byte>(
				ref  encodedHeader,
				765
			) ;

			NWgT.mtzx(
				ref  encodedHeader,
				765
			) ;
			System.Array.Resize<byte>(
				ref  headerData,
				717
			) ;
			sEM.wWgY(
				( encodedHeader ), ( headerData ),
				3u
			) ;

			headerReader  = new vgy(
				  headerData, 717, IWgM
			) ;
			try
			{
				headerReader.GtzN(
				) ;
				headerReader.GtzN(
				) ;
				headerReader.GtzN(
				) ;
				// A negative size means the file header is stored raw in that many bytes, so -272
				// copies 272 bytes. A positive size is decompressed into a 272-byte file header.
				compressedHeaderSize = (int) headerReader.Otzi(
				) ;
				headerReader.Otzi(
				) ;

				fileHeaderSize = 272 ;

				if  (
					( compressedHeaderSize ) < 0
				) {
					fileHeaderSize = compressedHeaderSize * -1 ;
					System.Array.Resize<byte>(
						ref  fileHeader,
						fileHeaderSize
					) ;
					headerReader.mtzx(
						ref  fileHeader,
						fileHeaderSize
					) ;
				}else{
					System.Array.Resize<byte>(
						ref  compressedHeader,
						compressedHeaderSize
					) ;
					headerReader.mtzx(
						ref  compressedHeader,
						compressedHeaderSize
					) ;

					System.Array.Resize<byte>(
						ref  fileHeader,
						fileHeaderSize
					) ;

					DwgDecompressor.tWg2(
						( compressedHeader ),
						( fileHeader ),
						( uint ) ( compressedHeaderSize ),
						( uint ) ( fileHeaderSize )
					) ;
				}
			}
			finally
			{
				// Releasing the reader in finally frees it even when a read throws.
				object __ServiceObj = headerReader ;
				LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
				headerReader = (vgy) __ServiceObj ;
			}


			// The fields are read in file order, and the discarded reads keep later values in
			// step.
			fileHeaderReader  = new vgy(
				  fileHeader, fileHeaderSize, IWgM
			) ;
			try
			{
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;

				pageMapCorrection = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;

				pageMapOffset = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;

				pageMapSizeCompressed = fileHeaderReader.GtzN(
				) ;
				pageMapSizeUncompressed = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;

				sectionMapSizeCompressed = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;

				sectionMapId = fileHeaderReader.GtzN(
				) ;
				sectionMapSizeUncompressed = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				sectionMapCorrection = fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
				fileHeaderReader.GtzN(
				) ;
			}
			finally
			{
				object __ServiceObj = fileHeaderReader ;
				LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
				fileHeaderReader = (vgy) __ServiceObj ;
			}


			System.Array.Resize<byte>(
				ref  pageMap,
				( int ) ( pageMapSizeUncompressed )
			) ;

			// Page map offsets count from 1152, where the first page starts.
			result = bWg4(
				pageMapSizeCompressed,
				pageMapSizeUncompressed,
				pageMapCorrection,
				1152ul + pageMapOffset,
				pageMap
			) ;
			if  ( !( result ) ) {
				return result ;
			}

			pageOffset = 1152ul ;
			pageMapPosition = 0ul ;

			pages  =
				new LorlaRel.RTL.TDictionary
				<uint, sg7 >(
			) ;
			try {
				pageMapReader = new vgy(
					pageMap, (int)( pageMapSizeUncompressed ), IWgM
				) ;
				try
				{
					// Each map entry is two values taking 16 bytes, a size and an id. Pages lie
					// back to back, so sizes 1000 and 500 put the first three pages at 1152, 2152
					// and 2652.
					while  (
						( pageMapSizeUncompressed )
						>
						( pageMapPosition )
					) {
						pageSize = pageMapReader.GtzN(
						) ;
						pageId = (long) pageMapReader.GtzN(
						) ;

						// A negative id is stored under its absolute value, so ids -5 and 5 both
						// give page number 5.
						if  (
							( pageId ) > ( 0L )
						) {
							pageNumber = (ulong) ( pageId ) ;
						}else{
							pageNumber = (ulong) ( -pageId ) ;
						}

						pageMapPosition += 16ul ;
						pages.Add(
							(uint) ( pageNumber ),
							new sg7(
								(long) ( pageNumber ),
								( pageOffset ),
								(uint) ( pageSize )
							)
						);

						pageOffset += pageSize ;
					}
				}
				finally
				{
					object __ServiceObj = pageMapReader ;
					LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
					pageMapReader = (vgy) __ServiceObj ;
				}

				System.Array.Resize<byte>(
					ref  sectionMap,
					( int ) ( sectionMapSizeUncompressed )
				) ;

				// The section map is read from the page whose number equals sectionMapId, at that
				// page's JtzG offset.
				sectionMapPage = pages[(uint)( sectionMapId )] ;

				result = bWg4(
					sectionMapSizeCompressed,
					sectionMapSizeUncompressed,
					sectionMapCorrection,
					sectionMapPage.JtzG,
					sectionMap
				);

				if  ( !( result ) ) {
					return result ;
				}

				sectionMapReader = new vgy(
					sectionMap, (int)( sectionMapSizeUncompressed ), IWgM
				);
				try {

					// Section indices start at 1 and increase only for named sections, so unnamed
					// entries take no number.
					sectionIndex = (byte) ( 1 ) ;
					while  (
						( sectionMapReader.YtOc(
						  ) )
						<
						( sectionMapReader.etO4(
						  ) )
					) {
						// Each section entry is read in fixed order, followed by a name of
						// nameLength and ftzI page records.
						section = new Hga();

						section.Etz4  = sectionMapReader.GtzN(
						) ;
						section.Gtzf = sectionMapReader.GtzN(
						) ;
						section.wtzS  = (uint) sectionMapReader.GtzN(
						) ;
						sectionMapReader.GtzN(
						) ;
						nameLength  = sectionMapReader.GtzN(
						) ;
						sectionMapReader.GtzN(
						) ;

						section.dtzr  = (uint) sectionMapReader.GtzN(
						) ;

						section.ftzI  = sectionMapReader.GtzN(
						) ;

						section.MtzF  = sectionMapReader.Etz0(
							(ushort)( nameLength )
						) ;

						if  (
							( section.ftzI ) > ( 0ul )
						) {
							// The if guard plus do-while visits pages 0 to ftzI - 1 and runs
							// nothing when lastPageIndex would be negative.
							lastPageIndex = (int)(
								( section.ftzI ) - ( 1ul )
							) ;

							pageIndex = 0 ;
							if ( pageIndex <= lastPageIndex ) {
								do
								{
									dataOffset  = sectionMapReader.GtzN(
									);
									pageDataSize  = (uint) sectionMapReader.GtzN(
									);
									pageKey  = (uint) sectionMapReader.GtzN(
									);

									// Each page record holds seven values: data offset, data size,
									// page key, Etza, Ytz8 and two that are skipped.
									page = pages[ pageKey ] ;
									page.jtzR  = pageDataSize ;
									page.Ptzn = dataOffset ;
									page.Etza  = sectionMapReader.GtzN(
									);
									page.Ytz8  = sectionMapReader.GtzN(
									);
									section.ftzY.Add( pageKey, (object) page );

									// Removing the claimed page means the finally block below
									// frees only pages no section took over.
									pages.Remove( pageKey );

									sectionMapReader.GtzN(
									) ;
									sectionMapReader.GtzN(
									) ;
									pageIndex++ ;
								}
								while
								(
									pageIndex <= lastPageIndex
								);
							}
						}

						// Named sections are stored under a key derived from the name by Ob9,
						// while unnamed ones are released.
						if  ( !string.IsNullOrEmpty( section.MtzF ) ) {
							section.atzD = sectionIndex ;
							sectionIndex++ ;
							dWgx.Add(
								LorlaRel.RENNORIX.__Global.Ob9( section.MtzF ),
								section
							);
						}else{
							object __ServiceObj = section ;
							LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
							section = (Hga) __ServiceObj ;
						}
					}
				}
				finally
				{
					object __ServiceObj = sectionMapReader ;
					LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
					sectionMapReader = (vgy) __ServiceObj ;
				}
			}
			finally
			{
				// Frees every page left unclaimed, then the dictionary itself.
				if  (
					( pages ) != null
				)
				foreach ( var pageEntry in pages ) {
					LorlaRel.RTL.__Global.FreeObjectNotNil( pageEntry.Value ) ;
				}

				object __ServiceObj = pages ;
				LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
				pages = (LorlaRel.RTL.TDictionary<uint, sg7>) __ServiceObj ;
			}


			// The load ends with whatever wtz7 reports.
			if  ( !( NWgT.wtz7(
					)) ) {
				return false ;
			}

			return true ;
		}


		/// <summary>
		/// Loads section key 2 into a buffer of Etz4 bytes. Two separate readers read that buffer,
		/// one for data and one for strings, so each keeps its own position. jWgg reads the data
		/// reader before LWgd receives both.
		/// </summary>
		internal override bool mmsR (
			zgt iSgO
		)
		{
			Hga section ;
			byte[] sectionData = null ;

			section = dWgx[ (Ggj)2 ] ;

			if  (
				( section.atzD ) < (0)
			) {
				return false ;
			}

			System.Array.Resize<byte>(
				ref  sectionData ,
				(int)   ( section.Etz4 )
			) ;

			bool result__ = GWgf( section, sectionData ) ;
			if  ( !( result__ ) ) {
				return result__ ;
			}

			var dataReader  = new vgy(
					  sectionData,
					  (int)( section.Etz4 )
						,IWgM
				) ;
			try {

				var stringReader  = new vgy(
					sectionData ,
					(int)( section.Etz4 )
						,IWgM
				) ;

				try {
					jWgg(
					   dataReader, (Ggj)2, true
					) ;

					result__ = LWgd(
						   iSgO, dataReader, stringReader
						  )  ;

				}finally{

				object __ServiceObj = stringReader ;
				LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
				stringReader = (vgy) __ServiceObj ;
				}


			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}

			return result__ ;
		}


		/// <summary>
		/// Loads section key 14 and passes UWgi a reader over the whole range from 0 to Etz4.
		/// </summary>
		internal override bool Nmsh (
		)
		{
			Hga section ;
			byte[] sectionData = null ;

			section = dWgx[
					(Ggj)14
				] ;

			if  (
				( section.atzD ) < (0)
			) {
				return false ;
			}

			System.Array.Resize<byte>(
				ref  sectionData ,
			  (int)  ( section.Etz4 )
			) ;

			bool result__ = GWgf( section, sectionData ) ;
			if  ( !( result__ ) ) {
				return result__ ;
			}

			var dataReader  = new vgy(
					  sectionData,
					  (int)( section.Etz4 )
						,IWgM
				) ;
			try {

				result__ = UWgi(
						   dataReader, 0u,
						   ( uint ) ( section.Etz4 )
						 ) ;
			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}


			return result__ ;
		}


		/// <summary>
		/// Keeps section key 11 in objectsData rather than in a local buffer, so the print methods
		/// can read it again without loading it a second time.
		/// </summary>
		internal override bool mmsg (
			zgt iSgO
		)
		{
			Hga section ;

			section = dWgx[(Ggj)11] ;


			if  (
				( section.atzD ) < (0)
			) {
				return false ;
			}

			objectsDataSize = section.Etz4;

			System.Array.Resize<byte>(
				ref  objectsData ,
			  (int) ( objectsDataSize )
			) ;

			bool result__ = GWgf( section, objectsData ) ;
			if  ( !( result__ ) ) {
				return result__ ;
			}

			var dataReader      = new vgy(
					  objectsData,
					  (int)( objectsDataSize )
						,IWgM
				) ;
			try {

				result__ = bWgt(
					   iSgO, dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}

			return result__;
		}


		#endregion


		#region WEV : Print
		/// <summary>
		/// A new reader is made on each call, so each print pass starts at the beginning of
		/// objectsData.
		/// </summary>
		internal override bool kms1 (
		)
		{
			var dataReader    = new vgy(
					  objectsData,
					  (int)( objectsDataSize )
						,IWgM
				) ;
			try {

				return tWgW(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool CmsD (
		)
		{
			var dataReader    = new vgy(
					  objectsData,
					  (int)( objectsDataSize )
						,IWgM
				) ;
			try {

				return yWgN(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool MmsU (
		)
		{
			var dataReader    = new vgy(
					  objectsData,
					  (int)( objectsDataSize )
						,IWgM
				) ;
			try {

				return aWgA(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}
		#endregion
	}
	#endregion



	#region rEQ
	/// <summary>
	/// Loading goes through Lgz unchanged, and each print pass reads zWgF for JWgr bytes instead of
	/// objectsData.
	/// </summary>
	internal class rEQ : Lgz {

		#region rEQ : Constructor
		public rEQ(
			System.IO.Stream stream,
			TPv context
		) : base( stream, context )
		{
			mbd.rbKt() ;
		}
		#endregion

		#region rEQ : LibBase
		internal override bool smsO (
		)
		{
			return base.smsO();
		}

		internal override bool mmsR (
			zgt iSgO
		)
		{
			return base.mmsR( iSgO ) ;
		}

		internal override bool Oms9 (
		)
		{
			return base.Oms9(
		)  ;
		}


		#endregion


		#region rEQ : Print
		internal override bool kms1 (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return tWgW(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool CmsD (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return yWgN(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool MmsU (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return aWgA(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}
		#endregion
	}
	#endregion



	#region rEF
	/// <summary>
	/// Behaves like rEQ: loading is left to Lgz and printing reads zWgF for JWgr bytes.
	/// </summary>
	internal class rEF : Lgz {

		#region rEF : Constructor
		public rEF(
			System.IO.Stream stream,
			TPv context
		) : base( stream, context )
		{
			mbd.rbKt() ;
		}
		#endregion

		#region rEF : LibBase
		internal override bool smsO (
		)
		{
			return base.smsO();
		}

		internal override bool mmsR (
			zgt iSgO
		)
		{
			return base.mmsR( iSgO ) ;
		}

		internal override bool Oms9 (
		)
		{
			return base.Oms9(
		)  ;
		}


		#endregion


		#region rEF : Print
		internal override bool kms1 (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return tWgW(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool CmsD (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return yWgN(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}


		internal override bool MmsU (
		)
		{
			var dataReader    = new vgy(
					  zWgF,
					  (int)(JWgr)
						,IWgM
				) ;
			try {

				return aWgA(
					dataReader
						  )  ;

			}finally{

			object __ServiceObj = dataReader ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			dataReader = (vgy) __ServiceObj ;
			}
		}
		#endregion
	}
	#endregion



	#region REc
	internal class REc : Lgz {

		#region REc : Constructor
		public REc(
			System.IO.Stream stream,
			TPv context
		) : base( stream, context )
		{
			mbd.rbKt() ;
		}
		#endregion

		#region REc : LibBase
		/// <summary>
		/// Reads the same opening layout as WEV.jmsM with two differences. dWgp is stored as the
		/// value read plus 4, and there is no Unicode fallback when GWg3 returns false. It also
		/// keeps YWgS from the first of the final values.
		/// </summary>
		internal override bool jmsM (
		)
		{
			ushort codePage ;

			if  ( !( NWgT.CtOf(
					( 11ul )
				)) ) {
				return false ;
			}
			dWgp  = (short) (
				  ( NWgT.htOO() + 4 )
			) ;
			NWgT.htOO(
			) ;
			rWgH  = NWgT.Otzi(
			) ;

			NWgT.htOO(
			) ;
			NWgT.htOO(
			) ;
			codePage  = NWgT.utOz(
			) ;

			GWg3(
				( codePage )
			) ;

			NWgT.htOO(
			) ;
			NWgT.htOO(
			) ;
			NWgT.htOO(
			) ;
			YWgS = NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;
			NWgT.Otzi(
			) ;

			return true;
		}
		#endregion


	}
	#endregion



	#region sEM
	internal class sEM {

		#region sEM : Constructor
		public sEM(
		)
		{
			mbd.rbKt() ;
		}
		#endregion

		#region sEM : Public
		/// <summary>
		/// Splits blockCount interleaved 255-byte blocks: byte j of block i is at source[i + j *
		/// blockCount]. Each block goes through the decoder, and then its first 239 bytes are
		/// written to target at i * 239. source must hold blockCount * 255 bytes and target
		/// blockCount * 239.
		/// </summary>
		public static void wWgY(
			byte[] source,
			byte[] target,
			uint blockCount
		)
		{
			uint position ;
			byte[] block = null ;

			System.Array.Resize<byte>(
				ref  block,
				255
			) ;

			vEX decoder = new vEX( 150u, 8, 8 ) ;
			try {
				for ( int blockIndex = 0 ; blockIndex < (int)( blockCount ) ; blockIndex++ ) {
					position = (uint)( blockIndex ) ;
					// With blockCount 3, block 0 gathers source bytes 0, 3, 6 and so on, and block
					// 1 gathers bytes 1, 4, 7.
					for ( int byteIndex = 0 ; byteIndex <= 254 ; byteIndex++ ) {
						block[byteIndex] = source[(int)( position )] ;
						position += blockCount ;
					}

					decoder.HWbW( block ) ;

					// The copy reads block after HWbW, so any change HWbW makes to it reaches
					// target.
					position = (uint)( blockIndex * 239 ) ;
					for ( int byteIndex = 0 ; byteIndex <= 238 ; byteIndex++ ) {
						target[(int)( position )] = block[byteIndex] ;
						position++ ;
					}
				}
			}finally{

			object __ServiceObj = decoder ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			decoder = (vEX) __ServiceObj ;
			}
		}


		/// <summary>
		/// Uses the same interleaved layout as wWgY with different decoder settings. It keeps 251
		/// bytes per block, so 510 stored bytes give 2 blocks and 502 output bytes.
		/// </summary>
		public static void rWg1(
			byte[] source,
			byte[] target,
			uint blockCount
		)
		{
			uint position ;
			byte[] block = null ;

			System.Array.Resize<byte>(
				ref  block,
				255
			) ;

			vEX decoder = new vEX( 184u, 8, 2 ) ;
			try {
				for ( int blockIndex = 0 ; blockIndex < (int)( blockCount ) ; blockIndex++ ) {
					position = (uint)( blockIndex ) ;
					for ( int byteIndex = 0 ; byteIndex <= 254 ; byteIndex++ ) {
						block[byteIndex] = source[(int)( position )] ;
						position += blockCount ;
					}

					decoder.HWbW( block ) ;

					position = (uint)( blockIndex * 251 ) ;
					for ( int byteIndex = 0 ; byteIndex <= 250 ; byteIndex++ ) {
						target[(int)( position )] = block[byteIndex] ;
						position++ ;
					}
				}
			}finally{

			object __ServiceObj = decoder ;
			LorlaRel.RTL.__Global.FreeObject(ref __ServiceObj) ;
			decoder = (vEX) __ServiceObj ;
			}
		}
		#endregion
	}
	#endregion
}
