/*
 * Reads DGN design files into a vector layer along one of two paths, chosen in setUp from the
 * first four file bytes. On the flat path (isV7), nothing is loaded up front. cursorFirst and
 * cursorNext pull one element at a time from fileStr through cRead8NextOp and cRead8Op, fill
 * per-cursor reusable shape objects, number shapes through fileUid, and store a bookmark every 512
 * shapes so GetShape can seek instead of rescanning from the start. On the storage path, setUp
 * first reads dictionary streams for the colour table and level table, builds one sublayer per
 * level, reads header units and origin, and then decodes the model streams through cReadAbstract,
 * after which the base class serves the cursors. Both paths share many per-element fields that
 * each header read overwrites, so every decode step depends on the values the preceding header
 * read left behind.
 */
namespace LorlaRel.RENNORIX
{
	using LorlaRel.RENNORIX ;
	using Internal ;
	using LorlaRel.RTL ;

	/// <summary>
	/// Layer for MicroStation Native Format (DGN).
	/// </summary>
	public partial class DRAROVEL_LayerDGN : DRAROVEL_LayerVector
	{
		/// <summary>
		/// Per-cursor read state for the flat path. The curr* objects are created once in
		/// cursorOpen and recycled through Recreate for every element, so currShape always points
		/// at one of them or at a shape from the base class, and the next read resets that object.
		/// </summary>
		public struct T_cursorDgn       // parameters for each cursor
		{
			/// <summary>
			/// Cleared by cursorClose; trailing entries whose flag is false are then cut off the
			/// cursors array.
			/// </summary>
			public bool    curInUse       ;  // flag whether cursor is in use
			/// <summary>
			/// cursorEof and cursorShape read this on the flat path: null means no more data for
			/// this cursor.
			/// </summary>
			public DRAROVEL_Shape               currShape      ;  // current shape
			public DRAROVEL_ShapePoint          currPoint      ;
			public DRAROVEL_ShapeArc            currArc        ;
			public DRAROVEL_ShapePolygon        currPolygon    ;
			public DRAROVEL_ShapeMultiPoint     currMultipoint ;
			/// <summary>
			/// Collects the points of every component of a complex shape (element type 14) while
			/// currShape holds each single component; cursorNext returns it once complexReady is
			/// set.
			/// </summary>
			public DRAROVEL_Shape               currMultiShape ;
			/// <summary>
			/// Collects the points of every component of a complex chain (element type 12),
			/// returned the same way as currMultiShape.
			/// </summary>
			public DRAROVEL_ShapeArc            currMultiLine ;
			/// <summary>
			/// Entry k is written by cUpdateBookmark when fileUid reaches k*512, holding the file
			/// position to resume from; entry 0 stays at file position 0 with uid 0, so a seek can
			/// always fall back to the file start.
			/// </summary>
			public int[]    arBookmarkPos  ;    // every 512 record
			/// <summary>
			/// Parallel to arBookmarkPos: the fileUid value to restore before resuming at the
			/// matching position.
			/// </summary>
			public int[]    arBookmarkUid  ;    // every 512 record
		}

		/// <summary>
		/// One entry is appended for each level-table element (type 95) read on the storage path;
		/// cResolveConflicts reads by-level symbology from it, and buildSubLayers creates one
		/// sublayer per entry in the same order.
		/// </summary>
		public struct T_tabLevels       // level table entry
		{
			public uint    levelId          ;
			public uint    parentId         ;
			public ushort  version          ;
			public ushort  flags            ;
			public int     externalId       ;
			public int     levelStyle       ;
			public uint    levelWeight      ;
			public uint    levelColor       ;
			public uint    levelFillColor   ;
			public int     elmStyle         ;
			public uint    elmWeight        ;
			public uint    elmColor         ;
			public uint    elmFillColor     ;
			/// <summary>
			/// True when bit 0x20 of flags is clear; cResolveConflicts copies it into isHidden, and
			/// buildSubLayers makes the matching sublayer inactive.
			/// </summary>
			public bool    flagIsHidden     ;
			/// <summary>
			/// Taken from attrName when that is non-empty after the element's linkages are read;
			/// otherwise left null, and buildSubLayers names the sublayer "Level &lt;levelId&gt;".
			/// </summary>
			public string  levelName        ;
			public string  levelDescription ;
		}

		/// <summary>
		/// Passed by ref to the static flat-path helpers so that they can reach the layer, the
		/// cursor index and the bookmark values captured before the element header was consumed.
		/// </summary>
		internal struct T_readContext
		{
			public DRAROVEL_LayerDGN layer     ;
			public int           _cursor   ;
			/// <summary>
			/// fileUid before this element gets its uid, so resuming at bkmrk_pos with this count
			/// makes the same element get the same uid again.
			/// </summary>
			public int           bkmrk_uid ;
			/// <summary>
			/// File position before the 4-byte element header, so a bookmark restarts at the header
			/// and not inside the element body.
			/// </summary>
			public int           bkmrk_pos ;
		}

		/// <summary>
		/// Carries state through one cReadAbstract call into the static helpers cAddPoint,
		/// cDrawArcV8, cDrawCurve and cEndComplex.
		/// </summary>
		internal struct T_abstractContext
		{
			public DRAROVEL_LayerDGN layer ;
			public DRAROVEL_Shape    shp   ;
			/// <summary>
			/// Created for each cReadAbstract call and freed in its finally block; cEndComplex uses
			/// it to union the collected components of a complex element.
			/// </summary>
			public DRAROVEL_Topology topo  ;
			/// <summary>
			/// The shape that AddShape returned for a finished complex element; cEndComplex copies
			/// symbology onto it.
			/// </summary>
			public DRAROVEL_Shape    shpEx ;
		}

		/// <summary>
		/// Lives only inside setUp; stg stays open while dictionary streams, header and model
		/// streams are read, and is freed in the outer finally block.
		/// </summary>
		internal struct T_setupContext
		{
			public global::Internal.DgnStorageReader stg   ;
			public DRAROVEL_LayerDGN            layer ;
		}

		internal struct T_extentContext
		{
			public DRAROVEL_LayerDGN layer    ;
			/// <summary>
			/// Running union of element ranges; it starts as the no-world extent and is widened by
			/// updateExtent through GisMaxExtent.
			/// </summary>
			public DRAROVEL_Extent   last_ext ;
		}

		/// <summary>
		/// Used only on the flat path; setUp frees it at once when the header bytes do not match,
		/// which leaves it unused on the storage path.
		/// </summary>
		internal DRAROVEL_BufferedFileStream fileStr ;                      // file stream
		/// <summary>
		/// Indexed by the cursor number the base class hands out; cursorOpen grows the array so the
		/// index is valid before any field is touched.
		/// </summary>
		internal T_cursorDgn[]           cursors                        ;  // file positions and current shape reference for each cursor
		internal int	masterUnits		     ;                             // number of master units
		internal string	masterUnitName             ;                     // master unit symbol
		internal string	subUnitName             ;                        // sub-unit symbol
		internal int	subUnits		     ;                                // number of sub-units
		internal DRAROVEL_Point3D globalOrigin           ;                     // origin of global coordinate system
		internal bool	is3D	         ;                                  // flag to indicate whether the file is 3d
		internal bool	isCellLibrary	         ;
		/// <summary>
		/// Flat path: 1.0 until a design header (type 9) sets 1 / (subUnits * masterUnits), so for
		/// example 10 master units and 1000 sub-units give 0.0001. Storage path: cReadMasterUnits
		/// sets 1 / (masterUnitFactor * uorUnitFactor). Every coordinate reader multiplies by it
		/// after subtracting globalOrigin.
		/// </summary>
		internal double	uorScale	         ;                              // uor to units conversion
		/// <summary>
		/// 768 bytes holding 256 entries of three bytes, with entry i at i*3 in the order R, G, B.
		/// setUp fills it from __Global.IRF, and colour-table elements (type 5, level 1) overwrite
		/// it.
		/// </summary>
		internal byte[] colorTable             ;                          // the index triplet rgb value for the colour table.
		internal int	colorMapRef	         ;
		/// <summary>
		/// Set from the complex header on the flat path and lowered by one for each component
		/// flagged isComplexPart; reaching 0 unlocks and closes the collecting multi shape.
		/// </summary>
		internal int	complexRemaining	         ;                      // number of elements remaining in the complex element
		internal bool	inComplex	         ;                              // flag to indicate whether a complex element is being read
		internal int	complexType	         ;                              // type of the complex element being read
		/// <summary>
		/// Set when the last component of a complex element has been read, and reset by cursorNext
		/// when it hands the finished multi shape out in place of reading a new element.
		/// </summary>
		internal bool	complexReady	         ;                          // flag to indicate whether a complex element has been completed
		internal uint	elmStart	         ;
		internal ushort	elmType	         ;                                  // element type
		internal ushort	elmProps	         ;                              // element properties
		/// <summary>
		/// Flat path: the number of bytes after the 4-byte header, already doubled from the word
		/// count. Storage path: the raw header value, used as a count of 16-bit words when skipping
		/// to elmPos + 2 * elmSize + 4.
		/// </summary>
		internal uint	elmSize	         ;                                  // the number of bytes in the element
		internal uint	elmOrdinal	         ;
		internal uint	elmLevel	         ;                              // the element level
		internal uint	linkIndex	         ;
		internal uint	elmId	         ;
		internal ushort	elmFormat	         ;                              // formatting properties
		internal int	elmStyle	         ;                              // line style
		internal uint	elmWeight	         ;                              // line weight
		/// <summary>
		/// On the storage path cResolveConflicts adds one to the value it reads, so the field is
		/// one above the stored index whenever fGetLineColor uses it.
		/// </summary>
		internal uint	elmColor	         ;                              // colour index
		/// <summary>
		/// Reset to false by every cReadDescript and set only from the format word when the element
		/// has an attribute block, so elements without one are decoded as 2D.
		/// </summary>
		internal bool	hasZ	         ;                                      // true if there is a z element
		/// <summary>
		/// Flat path only: the element body after its 4-byte header. cRead8NextOp resizes it to
		/// elmSize for each element.
		/// </summary>
		internal byte[]	elmBuffer         ;                                 // element buffer
		/// <summary>
		/// Read offset into elmBuffer; the flat-path readers advance it, and cRead8Op jumps it to
		/// fixed offsets for text, text nodes and the design header.
		/// </summary>
		internal uint	bufPos	         ;                                      // position in buffer
		internal int	complexLevel	         ;
		internal bool	isComplexPart	         ;                          // flag showing that the element is marked as "complex"
		/// <summary>
		/// Component count read from a flat-path complex header; the shown code does not read it
		/// back.
		/// </summary>
		internal int	complexShapeCount         ;                         // number of elements in complex shape
		internal int	componentCount	         ;                          // component record count
		internal bool	isDeleted	         ;
		internal bool	hasAttributes	         ;                          // true if element contains attributes
		internal int	actColor	         ;                              // actual colour
		internal int	actFill	         ;                                  // actual filling
		internal bool	isSolid	         ;                                  // flag set colour to clear/solid
		internal int	actWeight	         ;                              // render weight number
		internal int	actStyle	         ;                              // actual style
		internal uint	attrLinkBase	         ;
		internal int	attrHighBit	         ;
		internal int	attrIndexLimit	         ;
		internal bool	isHidden	         ;                              // true for hidden elements
		internal bool	isExtended	         ;                              // true for extended elements
		internal int	attrIndexCount	         ;                          // attribute index array length
		/// <summary>
		/// Fixed 256 slots allocated in the constructor; only the first attrIndexCount entries are
		/// written out, as DGN_ENT_xx fields.
		/// </summary>
		internal uint[]	attrEntities         ;                              // entity number links
		internal uint[]	attrLinks         ;                                 // link ids
		/// <summary>
		/// Fixed 256 slots; the first componentCount entries become DGN_ENT_xx and DGN_LNK_xx
		/// fields of a finished complex shape or chain.
		/// </summary>
		internal uint[]	complexEntities         ;                           // entity numbers of complex shape
		internal uint[]	complexLinks         ;                              // link ids of complex shape
		internal DRAROVEL_Point3D textNodeOrigin       ;
		internal bool	isTextNode	         ;                              // true if text node
		/// <summary>
		/// Position and uid from before the first element of a text node; while isTextNode is set,
		/// cUpdateBookmark stores these instead of the current element's own, so a seek resumes at
		/// the node.
		/// </summary>
		internal int	prevPos	         ;                                  // previous file position
		internal int	prevUid	         ;                                  // previous file uid
		/// <summary>
		/// -1 means not yet known; GetLastUid fills it with one full scan and GetNewUid increments
		/// it from there.
		/// </summary>
		internal long	lastUid	         ;                                  // last uid cache
		internal bool	isEof	         ;                                      // true if end of file
		internal int	fileUid	         ;                                      // file uid
		/// <summary>
		/// Four rotation components. The flat path stores 32-bit integers in it, and the storage
		/// path stores doubles read straight from the stream. fGetAsaxisAngle turns them into one
		/// angle.
		/// </summary>
		internal double[] quaternion           ;
		/// <summary>
		/// Set in setUp from the header bytes; nearly every reader and cursor method branches on
		/// it.
		/// </summary>
		internal bool	isV7	         ;                                      // true for the flat file format
		internal string	attrName	         ;
		internal string	attrDescription             ;
		/// <summary>
		/// The element stream being decoded on the storage path; readStreams and readHeader assign
		/// it for each storage stream and free it right after.
		/// </summary>
		internal DRAROVEL_MemoryStream stream ;
		/// <summary>
		/// Stream position of the current element's header, the base for skipping to the next
		/// element.
		/// </summary>
		internal long   elmPos             ;
		internal double	elmAngle             ;
		/// <summary>
		/// True after a text node (type 2) header and cleared at the top of each loop pass once
		/// textNodeCount is 0; while true, text elements take their X from textNodeOrigin.
		/// </summary>
		internal bool	textNodeActive             ;
		internal double masterUnitFactor             ;
		internal double uorUnitFactor             ;
		internal ushort textJustification             ;
		/// <summary>
		/// True only during the first readStreams call in setUp; cReadAbstract then turns every
		/// element type except 5, 66, 9, 95 and 96 into 0xFF, which the default case skips.
		/// </summary>
		internal bool   dictionaryOnly             ;                        // read only dictionary elements
		/// <summary>
		/// Components left in the current storage-path complex element; cEndComplex lowers it after
		/// each component and unions the collected list when it reaches 0.
		/// </summary>
		internal int    chainRemaining             ;                        // complex type and chain count
		internal DRAROVEL_Color complexColor         ;
		internal DRAROVEL_Color complexOutlineColor         ;
		internal DRAROVEL_ShapeType complexShapeType     ;                      // line string or polygon
		internal int    textNodeCount             ;
		internal DRAROVEL_ShapeList complexList     ;
		internal T_tabLevels[] levels       ;                                    // table of levels
		/// <summary>
		/// Maps levelId to the index shared by levels and SubLayers; buildSubLayers fills it, and
		/// levelIndexOf reads it.
		/// </summary>
		internal TDictionary<int, int> levelIndex ; // translation between level_id and level index

		/// <summary>
		/// Reads the 4-byte header of the next flat-path element and loads its body into elmBuffer.
		/// It returns false and sets isEof when fewer than 4 bytes remain, when the header read is
		/// short, or when the first two bytes are both 0xFF.
		/// </summary>
		internal bool cRead8NextOp()
		{
			byte[] bA          ;
			bool   rslt        ;

			rslt = false  ;
			bA = new byte[ 4 ] ;

			if( fileStr.Size - fileStr.Position < 4 ) {
				isEof = true ;
				return rslt ;
			}

			if( fileStr.Read( bA, 4 ) != 4 ) {
				isEof = true ;
				return rslt ;
			}
			if( ( ( bA[0] == 0xFF ) && ( bA[1] == 0xFF ) ) ) {
				isEof = true ;
				return rslt ;
			}

			// Bytes 2 and 3 form a little-endian word count that is doubled to give bytes, so
			// bytes 0x10 and 0x00 give 16 words and a 32-byte body.
			elmSize    = ( uint )( ( bA[ 3 ] * 256 + bA[ 2 ] ) * 2 ) ;
			// The top bits of the first two bytes are flags, so type keeps the low 7 bits of byte
			// 1 and level the low 6 bits of byte 0.
			elmType   = ( ushort  )( bA[ 1 ] & 0x7F );
			elmLevel   = ( uint    )( bA[ 0 ] & 0x3F );
			isComplexPart  = (   bA[ 0 ] & 0x80 ) != 0 ;
			isDeleted  = (   bA[ 1 ] & 0x80 ) != 0 ;

			System.Array.Resize<byte>( ref elmBuffer, ( int )elmSize ) ;
			fileStr.Read( elmBuffer, ( int )elmSize );
			// Every flat-path reader starts from the beginning of the new element body.
			bufPos = 0;
			rslt = true ;
			return rslt ;
		}

		/// <summary>
		/// Returns the display colour for a colour-table index. Indices outside 0..255 keep only
		/// their low byte, so 0x1FF reads entry 255 at bytes 765..767.
		/// </summary>
		internal DRAROVEL_Color fGetLineColor(
			int _index
		) {
			byte       fR    ;
			byte       fG    ;
			byte       fB    ;
			DRAROVEL_Color fc    ;
			int        i     ;
			DRAROVEL_Color c     ;
			byte       bckR  ;
			byte       bckG  ;
			byte       bckB  ;


			if( _index > 0xFF || _index < 0 ) {
				i  = _index & 0xFF ;
				fR = colorTable[ i * 3 + 0 ];
				fG = colorTable[ i * 3 + 1 ];
				fB = colorTable[ i * 3 + 2 ];
			}
			else {
				fR = colorTable[ _index * 3 + 0 ];
				fG = colorTable[ _index * 3 + 1 ];
				fB = colorTable[ _index * 3 + 2 ];
			}

			fc = DRAROVEL_Color.FromRGB( fR, fG, fB ) ;
			// Without a viewer, black stands in as the background for the comparison.
			if( Viewer != null )
				c = Viewer.Ref.Color ;
			else
				c = DRAROVEL_Color.Black ;

			bckR = c.R ;
			bckG = c.G ;
			bckB = c.B ;

			// A colour equal to the background would be invisible, so entry 0 is used instead. If
			// entry 0 is also within 16 of the background on every channel, it is XOR-ed with the
			// background: on white (255,255,255), an entry 0 of (250,250,250) becomes (5,5,5).
			if( fc == c ) {
				fR = colorTable[ 0 ] ;
				fG = colorTable[ 1 ] ;
				fB = colorTable[ 2 ] ;

				if( ( ( LorlaRel.RTL.__Global.Abs( bckR - fR ) < 16 ) && ( LorlaRel.RTL.__Global.Abs( bckG - fG ) < 16 ) ) && ( LorlaRel.RTL.__Global.Abs( bckB - fB ) < 16 ) )
					fc = DRAROVEL_Color.FromRGB( ( byte )( fR ^ bckR ),
											 ( byte )( fG ^ bckG ),
											 ( byte )( fB ^ bckB )
										   );
				else
					fc = DRAROVEL_Color.FromRGB( fR, fG, fB ) ;
			}

			return fc ;
		}

		/// <summary>
		/// True when colour-table entry _i1 lies within _delta of the viewer background (black
		/// without a viewer) on all three channels. An index outside 0..255 is compared as (0,0,0),
		/// so on a black background it always counts as similar when _delta is above 0.
		/// </summary>
		internal bool fIsSimilarColor(
			int _i1    ,
			int _delta
		) {
			DRAROVEL_Color c   ;
			int        bR  ;
			int        bG  ;
			int        bB  ;
			byte       fR  ;
			byte       fG  ;
			byte       fB  ;

			if( _i1 > 0xFF || _i1 < 0 ) {
				fR = ( byte )0 ;
				fG = ( byte )0 ;
				fB = ( byte )0 ;
			}
			else {
				fR = colorTable[ _i1 * 3 + 0 ] ;
				fG = colorTable[ _i1 * 3 + 1 ] ;
				fB = colorTable[ _i1 * 3 + 2 ] ;
			}

			if( Viewer != null )
				c = Viewer.Ref.Color ;
			else
				c = DRAROVEL_Color.Black ;

			bR = c.R ;
			bG = c.G ;
			bB = c.B ;

			// The test is strict, so with a _delta of 16 a channel difference of exactly 16 is not
			// similar.
			if( ( ( LorlaRel.RTL.__Global.Abs( bR - fR ) < _delta ) && ( LorlaRel.RTL.__Global.Abs( bG - fG ) < _delta ) ) && ( LorlaRel.RTL.__Global.Abs( bB - fB ) < _delta ) )
				return true ;
			else
				return false ;
		}

		/// <summary>
		/// Converts a line weight to twips for line widths. With a viewer it converts weight + 1
		/// pixels; without one it uses weight * 1440 / 96, so weight 2 gives 30 and weight 0 gives
		/// 0.
		/// </summary>
		internal int fGetnDWScale2Cm(
			int __num_uor
		) {
			int fwt ;

			if( Viewer != null )
				fwt = Viewer.Ref.PixelsToTwips( __num_uor + 1 ) ;
			else
				fwt = ( int )LorlaRel.RTL.__Global.RoundS( __num_uor * 1440d / 96d ) ;

			return fwt ;
		}

		/// <summary>
		/// Maps style numbers 0..7 to pen styles, with several numbers sharing Dash; any other
		/// number, negative ones included, draws solid.
		/// </summary>
		internal DRAROVEL_PenStyle fGetnnStyle(
			int _num
		) {
			switch( _num ) {
				case 0  : return DRAROVEL_PenStyle.Solid     ;
				case 1  : return DRAROVEL_PenStyle.Dot       ;
				case 2  : return DRAROVEL_PenStyle.Dash      ;
				case 3  : return DRAROVEL_PenStyle.Dash      ;
				case 4  : return DRAROVEL_PenStyle.DashDot   ;
				case 5  : return DRAROVEL_PenStyle.Dash      ;
				case 6  : return DRAROVEL_PenStyle.DashDotDot;
				case 7  : return DRAROVEL_PenStyle.DashDot   ;
				default : return DRAROVEL_PenStyle.Solid     ;
			}
		}

		/// <summary>
		/// Maps a flat-path text justification byte to a label position: 0..2 are the left column,
		/// 6..8 the centre column and 12..14 the right column, each going Up, Middle, Down. The
		/// vertical order is the reverse of fGetJustification, and codes outside these nine give
		/// MiddleCenter.
		/// </summary>
		internal DRAROVEL_LabelPosition fGetnWDLabelPosition(
			int _word
		) {
			switch( _word ) {
				case 0: return  DRAROVEL_LabelPosition.UpLeft ;
				case 1: return  DRAROVEL_LabelPosition.MiddleLeft ;
				case 2: return  DRAROVEL_LabelPosition.DownLeft ;
				case 6: return  DRAROVEL_LabelPosition.UpCenter ;
				case 7: return  DRAROVEL_LabelPosition.MiddleCenter ;
				case 8: return  DRAROVEL_LabelPosition.DownCenter ;
				case 12: return  DRAROVEL_LabelPosition.UpRight ;
				case 13: return  DRAROVEL_LabelPosition.MiddleRight ;
				case 14: return  DRAROVEL_LabelPosition.DownRight ;
				default: return DRAROVEL_LabelPosition.MiddleCenter ;
			}
		}

		/// <summary>
		/// Reads one byte of the current element. On the flat path it reads from elmBuffer and
		/// returns 0 past the end, but it still advances bufPos, so later reads stay aligned to
		/// offsets. On the storage path it reads from stream.
		/// </summary>
		internal byte fReadByt()
		{
			byte result = 0 ;

			if( isV7 == true ) {
				if( ( bufPos + 1 ) <= ( elmBuffer == null ? 0 : elmBuffer.Length ) )
					result = elmBuffer[ ( int )bufPos ] ;
				else
					result = 0 ;
				bufPos++ ;
			}
			else {
				stream.ReadByte( ref result, 1 );
			}
			return result ;
		}

		/// <summary>
		/// Reads an X coordinate and moves it into layer units by subtracting globalOrigin.X and
		/// multiplying by uorScale: a raw 150000 with origin 50000 and scale 0.0001 gives 10.0. On
		/// the flat path the raw value is a 32-bit integer; otherwise it is a double.
		/// </summary>
		internal double fReadX()
		{
			double result = 0 ;

			if( isV7 == true )
				result = fReadLongInt() ;
			else
				stream.ReadDouble( ref result, 8 );

			result = ( result - globalOrigin.X ) * uorScale ;
			return result      ;
		}

		internal double fReadY()
		{
			double result = 0 ;

			if( isV7 == true )
				result = fReadLongInt() ;
			else
				stream.ReadDouble( ref result, 8 );

			result = ( result - globalOrigin.Y ) * uorScale ;
			return result      ;
		}

		/// <summary>
		/// On a 2D flat file nothing is consumed and the raw Z is 0, so the result is
		/// -globalOrigin.Z * uorScale rather than plain 0.
		/// </summary>
		internal double fReadZ()
		{
			double result = 0 ;

			if( isV7 == true ) {
				if( is3D == true )
					result = fReadLongInt() ;
				else
					result = 0.0    ;

				result = ( result - globalOrigin.Z ) * uorScale ;
			}
			else {
				stream.ReadDouble( ref result, 8 ) ;
				result = ( result - globalOrigin.Z ) * uorScale ;
			}

			return result      ;
		}

		/// <summary>
		/// Turns the four quaternion components into one rotation angle about Z, written negated
		/// into angle_r. With _scaled true each component is first divided by the int value 1
		/// &lt;&lt; 0x1F (flat-path fixed point); with false the stored doubles are used as they
		/// are.
		/// </summary>
		internal void fGetAsaxisAngle(
			bool   _scaled,
			ref double angle_r
		) {
			double[] q  ;
			double   r  ;
			double   s  ;
			double   wf ;
			int      i  ;

			if( _scaled == true )
				i = 0x1F ;
			else
				i = 0 ;

			q = new double[ 4 ] ;

			q[ 0 ] = 1.0 * quaternion[ 0 ] / ( 1 << i ) ;
			q[ 1 ] = 1.0 * quaternion[ 1 ] / ( 1 << i ) ;
			q[ 2 ] = 1.0 * quaternion[ 2 ] / ( 1 << i ) ;
			q[ 3 ] = 1.0 * quaternion[ 3 ] / ( 1 << i ) ;
			// The angle is 2 * acos(w). s is the length of the vector part; below 0.0005 the
			// rotation is near zero, and q[3] is used directly to avoid dividing by almost
			// nothing.
			r = 2.0 * LorlaRel.RTL.__Global.ArcCos( q[ 0 ] );
			s = LorlaRel.RTL.__Global.Sqrt( 1.0 - q[ 0 ] * q[ 0 ] );

			if( s < 0.0005 )
				wf = q[ 3 ] ;
			else
				wf = q[ 3 ] / s ;

			// wf is the Z share of the rotation axis, so it scales and signs the angle. For q =
			// (0.7071, 0, 0, 0.7071), r = pi/2, s = 0.7071 and wf = 1, so angle_r becomes -pi/2.
			if( wf != 0.0 )
				r = r * wf;

			angle_r = -r;
		}

		internal double fReadUorX()
		{
			double result      ;

			result = fReadUorX( false ) ;

			return result      ;
		}

		/// <summary>
		/// Reads an X in storage units from elmBuffer and converts it like fReadX. With premasked
		/// true the top bit is flipped first, so a raw 0x80000064 becomes 100; updateExtent reads
		/// element ranges this way.
		/// </summary>
		internal double fReadUorX(
			bool premasked
		) {
			double result      ;

			if( premasked == true )
				result = fReadLongInt() ^ int.MinValue ;
			else
				result = fReadLongInt() ;

			result = ( result - globalOrigin.X ) * uorScale ;
			return result      ;
		}

		internal double fReadUorY()
		{
			double result      ;

			result = fReadUorY( false ) ;

			return result      ;
		}

		internal double fReadUorY(
			bool premasked
		) {
			double result      ;

			if( premasked == true )
				result = fReadLongInt() ^ int.MinValue ;
			else
				result = fReadLongInt() ;

			result = ( result - globalOrigin.Y ) * uorScale ;
			return result      ;
		}

		internal double fReadUorZ()
		{
			double result      ;

			result = fReadUorZ( false ) ;

			return result      ;
		}

		internal double fReadUorZ(
			bool premasked
		) {
			double result      ;

			if( premasked == true )
				result = fReadLongInt() ^ int.MinValue ;
			else
				result = fReadLongInt() ;

			result = ( result - globalOrigin.Z ) * uorScale ;
			return result      ;
		}

		/// <summary>
		/// Decodes one flat-path element for cursor _cursor and builds its shape in the cursor's
		/// reusable objects. It returns true only when a single shape is ready to return. Text
		/// nodes, complex headers, colour tables and design headers return false, and a finished
		/// complex element is returned later through complexReady. Deleted elements skip the
		/// switch, but the trailing field and complex handling still runs.
		/// </summary>
		internal bool cRead8Op(
			int _cursor
		) {
			T_readContext  ctx    ;
			DRAROVEL_Point3D   begin  ;
			DRAROVEL_Point3D   end    ;
			int            i , j  ;
			double         sweep  ;
			double         start  ;
			int            sweep_val ;
			double         angle  ;
			int            rotation ;
			int            just   ;
			DRAROVEL_Point3D[] pts    ;
			DRAROVEL_Shape     shp    ;
			DRAROVEL_ShapeArc  arc    ;
			DRAROVEL_ParamsSectionVector prm ;
			bool           rslt   ;

			ctx = new T_readContext() ;
			ctx.layer   = this ;
			ctx._cursor = _cursor ;
			begin = new DRAROVEL_Point3D() ;
			end   = new DRAROVEL_Point3D() ;
			pts   = null  ;
			rslt  = false ;

			// Captured before the header is consumed, so a bookmark made while building this
			// element resumes at its header with the uid it had before.
			ctx.bkmrk_pos   = ( int )fileStr.Position ;
			ctx.bkmrk_uid   = fileUid                 ;
			if( cRead8NextOp() == false ) return rslt ;

			if( isDeleted == false ) {
				switch( elmType ) {  /* element types */
					case 3: // line
						// Elements on level 0 are read past but produce no shape, leaving rslt
						// false so cursorNext moves on.
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							begin.X  = fReadX() ;
							begin.Y  = fReadY() ;
							if( is3D == true )
								begin.Z  = fReadZ() ;
							else
								begin.Z = 0.0 ;

							end.X  = fReadX() ;
							end.Y  = fReadY() ;
							if( is3D == true )
								end.Z  = fReadZ() ;
							else
								end.Z = 0.0 ;

							// A line whose two ends coincide becomes a point shape; any other line
							// becomes a two-point arc.
							if( __Global.GisIsSamePoint3D( begin, end ) ) {
								cCursorNewPointShape( ref ctx ) ;
								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;
								cursors[ _cursor ].currShape.Unlock() ;

								// Inside a complex element, each component's points are also
								// appended to the collecting multi shape or multi line chosen by
								// complexType.
								if( isComplexPart && inComplex ) { // complex
									if( complexType == 14 ) {
										cursors[ _cursor ].currMultiShape.AddPoint3D( begin ) ;
									}
									else if( complexType == 12 ) {
										cursors[ _cursor ].currMultiLine.AddPoint3D( begin ) ;
									}
								}
							}
							else {
								cCursorNewArcShape( ref ctx ) ;
								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;
								cursors[ _cursor ].currShape.AddPoint3D( end   ) ;

								if( isComplexPart && inComplex ) { // complex
									if( complexType == 14 ) {
										cursors[ _cursor ].currMultiShape.AddPoint3D( begin ) ;
										cursors[ _cursor ].currMultiShape.AddPoint3D( end   ) ;
									}
									else if( complexType == 12 ) {
										cursors[ _cursor ].currMultiLine.AddPoint3D( begin ) ;
										cursors[ _cursor ].currMultiLine.AddPoint3D( end   ) ;
									}
								}
								cursors[ _cursor ].currShape.Unlock() ;
							}

							// Each component lowers the remaining count. The component that brings
							// it to 0 unlocks the multi shape so it can be handed out.
							if( isComplexPart )
								complexRemaining = complexRemaining - 1 ;

							if( isComplexPart && ( complexRemaining == 0 ) ) {
								if( complexType == 14 ) {
									cursors[ _cursor ].currMultiShape.Unlock() ;
								}
								else if( complexType == 12 ) {
									cursors[ _cursor ].currMultiLine.Unlock() ;
								}
							}
							rslt = true ;
						}
						isTextNode  = false ;
						break ;

					case 36: // multiline
						isTextNode  = false        ;
						break ;

					case 11: // curve
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewArcShape( ref ctx ) ;
							// j is the stored vertex count. The first four and last four 32-bit
							// values around the vertices are read and dropped, and j - 4 vertices
							// are kept: j = 10 keeps 6.
							j = fReadWord() ;
							fReadLongInt()    ;
							fReadLongInt()    ;
							fReadLongInt()    ;
							fReadLongInt()    ;
							for( i = 0 ; i <= j - 5 ; i++ ) {
								// In 2D no Z is read, so begin.Z keeps its earlier value, which is
								// 0 from initialisation.
								if( is3D == true ) {
									begin.X  = fReadX() ;
									begin.Y  = fReadY() ;
									begin.Z  = fReadZ() ;
								}
								else {
									begin.X  = fReadX() ;
									begin.Y  = fReadY() ;
								}
								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;

								if( isComplexPart && inComplex ) { // complex
									if( complexType == 14 ) {
										cursors[ _cursor ].currMultiShape.AddPoint3D( begin ) ;
									}
									else if( complexType == 12 ) {
										cursors[ _cursor ].currMultiLine.AddPoint3D( begin ) ;
									}
								}
							}
							fReadLongInt()    ;
							fReadLongInt()    ;
							fReadLongInt()    ;
							fReadLongInt()    ;
							cursors[ _cursor ].currShape.Unlock();

							if( isComplexPart )
								complexRemaining = complexRemaining - 1 ;

							if( isComplexPart && ( complexRemaining == 0 ) ) {
								if( complexType == 14 ) {
									cursors[ _cursor ].currMultiShape.Unlock() ;
								}
								else if( complexType == 12 ) {
									cursors[ _cursor ].currMultiLine.Unlock() ;
								}
							}
							rslt = true  ;
						}
						isTextNode  = false ;
						break ;

					case 21: // bspline
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewArcShape( ref ctx ) ;
							j = fReadWord() ;
							// Vertices are buffered first and then added. After Unlock, Smooth(25,
							// false) replaces the control polygon with a smoothed line.
							System.Array.Resize<DRAROVEL_Point3D>( ref pts, j ) ;
							for( i = 0 ; i <= j - 1 ; i++ ) {
								begin.X  = fReadX() ;
								begin.Y  = fReadY() ;
								if( is3D == true )
									begin.Z  = fReadZ() ;
								else
									begin.Z = 0.0 ;

								pts[ i ] = begin ;
							}

							for( i = 0 ; i <= j - 1 ; i++ ) {
								cursors[ _cursor ].currShape.AddPoint3D( pts[ i ] ) ;
							}

							cursors[ _cursor ].currShape.Unlock() ;
							cursors[ _cursor ].currShape.Smooth( 25, false ) ;
							rslt = true   ;
						}
						isTextNode  = false ;
						break ;

					case 4: // lineString
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewArcShape( ref ctx ) ;
							j = fReadWord() ;

							for( i = 0 ; i <= j - 1 ; i++ ) {
								begin.X = fReadX() ;
								begin.Y = fReadY() ;
								if( is3D == true )
									begin.Z = fReadZ() ;
								else
									begin.Z = 0.0    ;

								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;

								if( isComplexPart && inComplex ) { // complex
									if( complexType == 14 ) {
										cursors[ _cursor ].currMultiShape.AddPoint3D( begin ) ;
									}
									else if( complexType == 12 ) {
										cursors[ _cursor ].currMultiLine.AddPoint3D( begin ) ;
									}
								}
							}
							cursors[ _cursor ].currShape.Unlock() ;

							if( isComplexPart )
								complexRemaining = complexRemaining - 1 ;

							if( isComplexPart && ( complexRemaining == 0 ) ) {
								if( complexType == 14 ) {
									cursors[ _cursor ].currMultiShape.Unlock() ;
								}
								else if( complexType == 12 ) {
									cursors[ _cursor ].currMultiLine.Unlock() ;
								}
							}
							rslt = true  ;
						}
						isTextNode  = false ;
						break ;

					// Shape elements become polygons and are not added to complex collectors, so
					// their points never join a multi shape.
					case 6: // shape
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewPolyShape( ref ctx ) ;
							j = fReadWord() ;
							for( i = 0 ; i <= j - 1 ; i++ ) {
								begin.X = fReadX() ;
								begin.Y = fReadY() ;
								if( is3D == true )
									begin.Z = fReadZ() ;
								else
									begin.Z = 0.0    ;

								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;
							}
							cursors[ _cursor ].currShape.Unlock() ;
							rslt = true   ;
						}
						isTextNode  = false ;
						break ;

					case 5: // color table
						if( elmLevel == 1 ) {// as per documentation, only for level 1
							// The 768 colour bytes start at offset 34 of the element body.
							// BlockCopy throws if the body is shorter than 34 + 768 bytes.
							System.Buffer.BlockCopy( elmBuffer, 34, colorTable, 0, colorTable == null ? 0 : colorTable.Length ) ;
						}
						isTextNode  = false ;
						break ;

					case 66:
						isTextNode  = false ;
						break ;

					case 15: // ellipse
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewArcShape( ref ctx ) ;
							// Allow for the fact that the coordinates are supplied in master units.
							end.X  = ( fReadDouble() * uorScale ) ;
							end.Y  = ( fReadDouble() * uorScale ) ;

							if( is3D == false ) {
								// Flat-path angles are stored in 1/360000 of a degree, so 9000000
								// is 25 degrees.
								angle = LorlaRel.RTL.__Global.DegToRad( fReadLongInt() * 1.0 / 360000 ) ;
								begin.X = ( fReadDouble() - globalOrigin.X ) * uorScale ;
								begin.Y = ( fReadDouble() - globalOrigin.Y ) * uorScale ;
							}
							else {
								// In 3D the four rotation values are read and dropped, so ellipses
								// in 3D files are drawn unrotated.
								angle = 0.0 ;
								fReadLongInt()   ;
								fReadLongInt()   ;
								fReadLongInt()   ;
								fReadLongInt()   ;
								begin.X = ( fReadDouble() - globalOrigin.X ) * uorScale ;
								begin.Y = ( fReadDouble() - globalOrigin.Y ) * uorScale ;
								begin.Z = ( fReadDouble() - globalOrigin.Z ) * uorScale ;
							}

							// A sweep of 0 to 2*pi draws the whole ellipse; cDrawArc picks 15
							// steps for it and adds 16 points.
							cDrawArc( ref ctx,
									  begin,
									  end,
									  angle,
									  0.0,               // whole circle
									  2 * System.Math.PI
									) ;
							cursors[ _cursor ].currShape.Unlock() ;
							rslt = true ;
						}
						isTextNode = false ;
						break ;

					case 16: // arc
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewArcShape( ref ctx ) ;
							// startangle
							start = LorlaRel.RTL.__Global.DegToRad( fReadLongInt() * 1.0 / 360000 ) ;

							// sweepangle
							sweep_val = fReadLongInt() ;
							// The sweep is stored as sign and magnitude, with the top bit as the
							// sign and the rest as the size: the top bit plus 18000000 gives -50
							// degrees.
							if( ( sweep_val & int.MinValue ) != 0 ) {
								sweep_val = sweep_val & int.MaxValue ;
								sweep = -LorlaRel.RTL.__Global.DegToRad( sweep_val * 1.0 / 360000 ) ;
							}
							else
								sweep = LorlaRel.RTL.__Global.DegToRad( sweep_val * 1.0 / 360000 ) ;

							// A stored sweep of 0 means a full circle.
							if( sweep_val == 0 )
								sweep = 2 * System.Math.PI ;

							end.X = ( fReadDouble() * uorScale ) ;
							end.Y = ( fReadDouble() * uorScale ) ;

							if( is3D == false ) {
								angle = LorlaRel.RTL.__Global.DegToRad( fReadLongInt() * 1.0 / 360000 ) ;
								begin.X = ( fReadDouble() - globalOrigin.X ) * uorScale ;
								begin.Y = ( fReadDouble() - globalOrigin.Y ) * uorScale ;
							}
							else {
								angle = 0.0 ;
								quaternion[ 0 ] = fReadLongInt() ;
								quaternion[ 1 ] = fReadLongInt() ;
								quaternion[ 2 ] = fReadLongInt() ;
								quaternion[ 3 ] = fReadLongInt() ;

								begin.X = ( fReadDouble() - globalOrigin.X ) * uorScale ;
								begin.Y = ( fReadDouble() - globalOrigin.Y ) * uorScale ;
								begin.Z = ( fReadDouble() - globalOrigin.Z ) * uorScale ;
								// need to correct for quaternion to keep circles circular
								fGetAsaxisAngle( true, ref angle ) ;
							}

							cDrawArc( ref ctx,
									  begin,
									  end,
									  angle,
									  start,
									  start + sweep
									) ;

							cursors[ _cursor ].currShape.Unlock() ;
							rslt = true ;
						}
						isTextNode = false ;
						break ;

					case 2: // text node
						// Only the first node of a run records its bookmark, so consecutive nodes
						// keep pointing at where the run started.
						if( !isTextNode ) {
							prevPos = ctx.bkmrk_pos ;
							prevUid = ctx.bkmrk_uid ;
						}
						cReadElmHeader() ;
						// The node origin sits at a fixed body offset that differs for 3D and 2D;
						// it is kept in textNodeOrigin for the text elements that follow.
						if( is3D )
							bufPos = 108 ;
						else
							bufPos = 80 ;

						begin.X = fReadX() ;
						begin.Y = fReadY() ;
						begin.Z = fReadZ() ;
						textNodeOrigin = begin ;
						// A text node yields no shape of its own; isTextNode stays set so the next
						// text element is placed at the node origin.
						rslt = false ;
						isTextNode = true ;
						break ;

					case 17: // text
						if( elmLevel != 0 ) {
							cReadElmHeader() ;
							cCursorNewPointShape( ref ctx ) ;

							fReadByt() ;              // font
							just = fReadByt() ;       // justification
							fReadLongInt() ;
							fReadLongInt() ;

							if( !is3D ) {
								// The integer division keeps only whole degrees, so 9000000
								// becomes 25 and 9100000 becomes 25 as well.
								rotation = fReadLongInt() / 360000 ;
							}
							else {
								quaternion[ 0 ] = fReadLongInt() ;
								quaternion[ 1 ] = fReadLongInt() ;
								quaternion[ 2 ] = fReadLongInt() ;
								quaternion[ 3 ] = fReadLongInt() ;
								rotation = 0 ;
							}

							// The label gets the element colour. When that colour is close to the
							// background, the font is drawn black so the text stays readable.
							if( !IgnoreShapeParams ) {
								prm = cursors[ _cursor ].currShape.Params ;
								prm.Marker.Size = 90 ;
								if( fIsSimilarColor( actColor, 16 ) ) {
									prm.Labels.Color     = fGetLineColor( actColor ) ;
									prm.Labels.FontColor = DRAROVEL_Color.Black ;
								}
								else {
									prm.Labels.Color     = fGetLineColor( actColor ) ;
									prm.Labels.FontColor = cursors[ _cursor ].currShape.Params.Labels.Color ;
								}
								prm.Labels.Position  = fGetnWDLabelPosition( just ) ;
								prm.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify ;
								prm.Labels.Rotate    = -LorlaRel.RTL.__Global.DegToRad( rotation ) ;
								// The field holds the negated whole-degree rotation.
								cursors[ _cursor ].currShape.SetField( "DGN_LABEL_ANGLE", -rotation ) ;
							}

							// The text origin sits at a fixed offset, 58 in 3D and 46 in 2D, so
							// the reader jumps there past any fields not read above.
							if( is3D )
								bufPos = 58 ;
							else
								bufPos = 46 ;

							begin.X = fReadX() ;
							begin.Y = fReadY() ;
							begin.Z = fReadZ() ;

							if( !isTextNode ) {
								cursors[ _cursor ].currShape.AddPoint3D( begin ) ;
							}
							else {
								cursors[ _cursor ].currShape.AddPoint3D( textNodeOrigin ) ;
							}

							// Length byte of the text. With a length of 0 no DGN_LABEL is set, and
							// the point keeps its marker of size 90.
							j = fReadByt() ;      // text length
							fReadByt() ;

							if( j != 0 ) {
								cursors[ _cursor ].currShape.SetField( "DGN_LABEL", fReadString( j ) ) ;
								// With text present the marker size drops to 0, so only the label
								// shows.
								cursors[ _cursor ].currShape.Params.Marker.Size = 0;
							}

							cursors[ _cursor ].currShape.Unlock() ;
							rslt = true ;
						}
						isTextNode = false ;
						break ;

					// Reads units and origin from the design file header at fixed body offsets.
					// uorScale and the origin change only when both unit counts are non-zero,
					// which avoids a division by zero.
					case 9: // design file header
						cReadElmHeader() ;
						bufPos = 1108 ;          // offset to units of resolution
						masterUnits = fReadLongInt() ;
						bufPos = 1112 ;          // offset to subunits
						subUnits = fReadLongInt() ;

						if( ( masterUnits != 0 ) && ( subUnits != 0 ) ) {
							bufPos = 1116 ;
							masterUnitName = fReadString( 2 ) ; // master unit symbol
							subUnitName = fReadString( 2 ) ; // sub unit symbol
							bufPos = 1236 ;
							globalOrigin.X = fReadDouble() ;
							globalOrigin.Y = fReadDouble() ;
							globalOrigin.Z = fReadDouble() ;
							uorScale   = 1.0 / ( subUnits * masterUnits ) ;
						}
						isTextNode = false ;
						break ;

					// complex chain
					case 12:
						// Opens a complex chain. The following elements flagged isComplexPart add
						// their points to currMultiLine until complexRemaining reaches 0.
						inComplex = true ;
						cReadElmHeader() ;
						complexShapeCount = fReadWord() ;
						complexRemaining  = fReadWord() ;
						cCursorNewMultiLine( ref ctx ) ;
						complexType  = 12 ;
						complexReady = false ;
						isTextNode   = false ;
						break ;

					// complex shape
					case 14:
						inComplex = true ;
						cReadElmHeader() ;
						complexShapeCount = fReadWord() ;
						complexRemaining  = fReadWord() ;
						cCursorNewMultiShape( ref ctx ) ;
						complexType  = 14 ;
						complexReady = false ;
						isTextNode   = false ;
						break ;

					default:
						isTextNode  = false ;
						break ;
				}
			}

			// Every shape built above gets the element's level, colour, weight plus one, style and
			// attribute links as fields. getEdited may replace the recycled shape with another
			// object, which is then stored back as currShape.
			if( cursors[ _cursor ].currShape != null ) {
				cursors[ _cursor ].currShape = getEdited( cursors[ _cursor ].currShape )  ;
				shp = cursors[ _cursor ].currShape ;

				shp.SetField( "DGN_LEVEL", elmLevel ) ;
				shp.SetField( "DGN_COLOR", actColor )   ;
				shp.SetField( "DGN_WEIGHT", actWeight + 1 ) ;
				shp.SetField( "DGN_STYLE", actStyle ) ;
				for( i = 0 ; i <= attrIndexCount - 1 ; i++ ) {
					// Field names end in i formatted as two hex digits, so one shape can carry up
					// to 256 DGN_ENT_ and DGN_LNK_ pairs.
					shp.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] { "DGN_ENT_", i } ), attrEntities[ i ] ) ;
					shp.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] { "DGN_LNK_", i } ), attrLinks[ i ] ) ;
				}

				cursors[ _cursor ].currShape.Params.Ground = Params.Ground ;
			}

			// Fires only on the element that closed a complex shape: it tags the multi shape with
			// complexLevel and the component links, sets complexReady, and leaves the complex
			// state.
			if( cursors[ _cursor ].currMultiShape != null && complexRemaining == 0 && isComplexPart && inComplex && ( complexType == 14 ) ) {// type cplxshape
				cursors[ _cursor ].currMultiShape = cursors[ _cursor ].currMultiShape as DRAROVEL_ShapePolygon ;

				shp = cursors[ _cursor ].currMultiShape ;

				if( componentCount > 0 )
					shp.SetField( "DGN_LEVEL", complexLevel ) ;

				for( i = 0 ; i <= componentCount - 1 ; i++ ) {
					shp.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] {"DGN_ENT_", i } ), complexEntities[ i ] );
					shp.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] {"DGN_LNK_", i } ), complexLinks[ i ] );
				}

				complexReady = true ;
				inComplex  = false ;
				componentCount   = 0 ;
			}

			// The same completion step for a complex chain, tagging currMultiLine.
			if( cursors[ _cursor ].currMultiLine != null && complexRemaining == 0 && isComplexPart && inComplex && ( complexType == 12 ) ) {// type cplxchain
				arc = cursors[ _cursor ].currMultiLine ;

				if( componentCount > 0 )
					arc.SetField( "DGN_LEVEL", complexLevel ) ;

				for( i = 0 ; i <= componentCount - 1 ; i++ ) {
					arc.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] {"DGN_ENT_", i } ), complexEntities[ i ] );
					arc.SetField( LorlaRel.RTL.__Global.Format( "%s%.2x", new object[] {"DGN_LNK_", i } ), complexLinks[ i ] );
				}
				complexReady = true ;
				inComplex  = false ;
				componentCount = 0 ;
			}
			return rslt ;
		}

		/// <summary>
		/// Decodes every element of the current storage stream from position 0 to its end, building
		/// shapes through cCursorNewShape, cAddPoint and cCursorEndShape on cursor 0. Geometry
		/// cases read the body and then call cReadLinkages; other cases jump to elmPos + 2 *
		/// elmSize + 4. cEndComplex gathers components of complex headers into complexList and adds
		/// their union as one shape. Level table, colour table and attribute header elements update
		/// layer state instead of creating shapes.
		/// </summary>
		internal void cReadAbstract()
		{
			T_abstractContext ctx ;
			DRAROVEL_Point3D  center ;
			DRAROVEL_Point3D  axes ;
			DRAROVEL_Line3D   shp_line ;
			int           num_pts, tmp, first, i, j, n, hold, unused, flags ;
			uint          attr_uid ;
			long          attr_id ;
			ushort        num_bytes ;
			byte[]        buf ;
			bool          is_16bit, found ;
			string        s     ;
			System.Text.StringBuilder sb ;
			double        start_angle, sweep_angle, offset ;
			double        text_width, text_height, tmp_d1, tmp_d2 ;
			DRAROVEL_Point3D[] pts ;
			Internal.T_MultilineProfile[] profiles ;
			ushort        mline_pts ;
			byte          profile_cnt, node_cnt ;
			DRAROVEL_Shape    shp ;
			object        obj ;

			ctx = new T_abstractContext() ;
			ctx.layer = this ;
			center   = new DRAROVEL_Point3D() ;
			axes     = new DRAROVEL_Point3D() ;
			shp_line = new DRAROVEL_Line3D() ;
			num_pts  = 0 ;
			tmp      = 0 ;
			unused   = 0 ;
			attr_uid = 0 ;
			attr_id  = 0 ;
			num_bytes = 0 ;
			buf      = null ;
			start_angle = 0 ;
			sweep_angle = 0 ;
			pts      = null ;
			profiles = null ;
			text_width  = 0 ;
			text_height = 0 ;
			tmp_d1   = 0 ;
			tmp_d2   = 0 ;

			if( stream == null )
				return;
			stream.Position = 0;

			complexList = new DRAROVEL_ShapeList( false );
			ctx.topo = new DRAROVEL_Topology() ;

			// hold carries across loop passes. While it is non-zero the shape opened by an element
			// of type 27 survives the next pass, so a following bspline can add its points to it.
			hold = 0;
			try {
				while( stream.Position < LorlaRel.RTL.TStreamExtender.Size( stream ) ) {
					if( hold == 0 )
						cursors[ 0 ].currShape = null;

					if( textNodeCount == 0 )
						textNodeActive = false;

					elmPos = stream.Position;
					cReadDescript();
					// Hidden elements become type 0xFF, which the default case skips whole.
					if( isHidden == true ) elmType = 0xFF;

					// During the dictionary pass only colour table, header, level table, attribute
					// header and type 66 elements are decoded; all others are skipped.
					if( dictionaryOnly ) {
						if( elmType != 5 && elmType != 66 && elmType != 9 && elmType != 95 && elmType != 96 )
							elmType = 0xFF;
					}

					switch( elmType ) // elements
					{
						case 3: // line
							shp_line.A.X = fReadX();
							shp_line.A.Y = fReadY();
							if( hasZ )
								shp_line.A.Z = fReadZ();
							shp_line.B.X = fReadX();
							shp_line.B.Y = fReadY();
							if( hasZ )
								shp_line.B.Z = fReadZ();

							// Coinciding ends make a point; otherwise a two-point arc is drawn.
							if( __Global.GisIsSamePoint3D( shp_line.A, shp_line.B ) )
								cCursorNewShape( DRAROVEL_ShapeType.Point ) ;
							else
								cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;

							cAddPoint( ref ctx, shp_line.A ) ;
							cAddPoint( ref ctx, shp_line.B ) ;
							cCursorEndShape() ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break;

						// Reads past the fixed multiline header, keeping only the vertex count,
						// profile count and node count. The position skips (8, 20, 20, 20) step
						// over blocks that are not used.
						case 36: // multiline
							fReadDouble() ;
							fReadDouble() ;
							fReadLongInt() ;
							mline_pts   = fReadWord() ;
							fReadByt() ;
							profile_cnt = fReadByt() ;
							fReadByt() ;
							node_cnt    = fReadByt() ;
							fReadWord() ;
							fReadByt() ;
							fReadByt() ;
							fReadByt() ;
							fReadByt() ;
							fReadDouble() ;
							stream.Position = stream.Position + 8 ;
							fReadDouble() ;
							stream.Position = stream.Position + 20 ;
							stream.Position = stream.Position + 20 ;
							stream.Position = stream.Position + 20 ;
							fReadLongInt() ;
							fReadLongInt() ;
							fReadLongInt() ;
							fReadX() ;
							fReadY() ;
							fReadZ() ;

							System.Array.Resize<Internal.T_MultilineProfile>( ref profiles, profile_cnt ) ;
							for( i = 0 ; i <= profile_cnt - 1 ; i++ ) {
								profiles[ i ].offset = fReadDouble() ;
								fReadLongInt() ;
								flags = fReadLongInt() ;
								profiles[ i ].useStyle  = ( flags & 0x10000 ) != 0 ;
								profiles[ i ].useWeight = ( flags & 0x20000 ) != 0 ;
								profiles[ i ].useColor  = ( flags & 0x40000 ) != 0 ;
								profiles[ i ].style     = fReadLongInt() ;
								profiles[ i ].weight    = fReadLongInt() ;
								profiles[ i ].color     = fReadLongInt() ;
								profiles[ i ].symbology = fReadLongInt() ;
								found = false ;

								// A profile colour or weight of -1 is filled from the level-table
								// entry matching the element's level, or from the element's own
								// colour and weight when no entry matches.
								if( ( profiles[ i ].useColor  && ( profiles[ i ].color  == -1 ) ) ||
									( profiles[ i ].useWeight && ( profiles[ i ].weight == -1 ) )
								  ) {
									for( j = 0 ; j <= ( levels == null ? 0 : levels.Length ) - 1 ; j++ ) {
										if( levels[ j ].levelId == elmLevel ) {
											if( profiles[ i ].color == -1 )
												profiles[ i ].color = ( int )levels[ j ].elmColor ;
											if( profiles[ i ].weight == -1 )
												profiles[ i ].weight = ( int )levels[ j ].elmWeight ;
											found = true ;
											break ;
										}
									}

									if( !found ) {
										if( profiles[ i ].color == -1 )
											profiles[ i ].color = ( int )elmColor ;
										if( profiles[ i ].weight == -1 )
											profiles[ i ].weight = ( int )elmWeight ;
									}
								}
							}

							// Each vertex is followed by four words and a double that are read and
							// dropped.
							System.Array.Resize<DRAROVEL_Point3D>( ref pts, mline_pts ) ;
							for( i = 0 ; i <= mline_pts - 1 ; i++ ) {
								pts[ i ].X = fReadX() ;
								pts[ i ].Y = fReadY() ;
								pts[ i ].Z = fReadZ() ;
								fReadWord() ;
								fReadWord() ;
								fReadWord() ;
								fReadWord() ;
								fReadDouble() ;
							}

							// Only the first profile with a non-zero offset becomes a shape, drawn
							// along the vertex line itself; the break ends the loop after it.
							for( j = 0 ; j <= profile_cnt - 1 ; j++ ) {
								offset = profiles[ j ].offset * uorScale ;
								if( profiles[ j ].offset != 0 ) {
									cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;
									for( i = 0 ; i <= mline_pts - 1 ; i++ )
										cAddPoint( ref ctx, pts[ i ] ) ;

									if( !IgnoreShapeParams ) {
										if( profiles[ j ].useWeight )
											cursors[ 0 ].currShape.Params.Line.Width = fGetnDWScale2Cm( profiles[ j ].weight ) ;
										if( profiles[ j ].useStyle )
											cursors[ 0 ].currShape.Params.Line.Style = fGetnnStyle( profiles[ j ].style ) ;
										if( profiles[ j ].useColor )
											cursors[ 0 ].currShape.Params.Line.Color = fGetLineColor( profiles[ j ].color ) ;
										// The absolute offset in layer units is written as text:
										// an offset of 500 at a scale of 0.001 gives 0.5.
										cursors[ 0 ].currShape.Params.Line.WidthAsText =
											LorlaRel.RTL.__Global.Format( "SIZE: %fm", new object[] { LorlaRel.RTL.__Global.Abs( offset ) } ) ;
									}
									cCursorEndShape() ;
									break ;
								}
							}

							for( i = 0 ; i <= node_cnt - 1 ; i++ ) {
								fReadLongInt() ;
								fReadLongInt() ;
								fReadDouble() ;
								fReadDouble() ;
								fReadDouble() ;
							}
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break;

						case 11: // curve
							stream.ReadInteger( ref num_pts, 4 ) ;
							stream.ReadInteger( ref tmp, 4 ) ;
							// cLimitPointCount caps the stored count at what the rest of the
							// stream can hold, so a corrupt count cannot make the arrays or loops
							// run past the stream.
							num_pts = cLimitPointCount( num_pts ) ;
							cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;

							System.Array.Resize<DRAROVEL_Point3D>( ref pts, num_pts ) ;
							for( i = 0 ; i <= num_pts - 1 ; i++ ) {
								shp_line.A.X = fReadX() ;
								shp_line.A.Y = fReadY() ;
								if( hasZ )
									shp_line.A.Z = fReadZ() ;
								else
									shp_line.A.Z = 0.0 ;
								pts[ i ] = shp_line.A ;
							}

							// Fewer than 6 vertices are joined as they are; cDrawCurve needs at
							// least 6 and draws only between the third and the third-from-last
							// vertex.
							if( num_pts < 6 ) {
								for( i = 0 ; i <= num_pts - 1 ; i++ )
									cAddPoint( ref ctx, pts[ i ] ) ;
							}
							else
								cDrawCurve( ref ctx, pts, num_pts ) ;

							cCursorEndShape() ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break ;

						case 21: // bspline
							stream.ReadInteger( ref num_pts, 4 ) ;
							stream.ReadInteger( ref tmp, 4 ) ;
							num_pts = cLimitPointCount( num_pts ) ;

							System.Array.Resize<DRAROVEL_Point3D>( ref pts, num_pts ) ;
							for( i = 0 ; i <= num_pts - 1 ; i++ ) {
								shp_line.A.X = fReadX() ;
								shp_line.A.Y = fReadY() ;
								if( hasZ )
									shp_line.A.Z = fReadZ() ;
								else
									shp_line.A.Z = 0.0 ;
								pts[ i ] = shp_line.A ;
							}

							// Points are added only when a shape is already open, which on this
							// path is the one a type 27 element opened and kept alive through
							// hold.
							if( hold == 0 )
								hold = 4 ;

							if( cursors[ 0 ].currShape != null ) {
								for( i = 0 ; i <= num_pts - 1 ; i++ )
									cAddPoint( ref ctx, pts[ i ] ) ;
								cCursorEndShape() ;
								cursors[ 0 ].currShape.Smooth( 25, false ) ;
							}
							// Resetting hold lets the next pass clear cursors[0].currShape again.
							hold = 0 ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break ;

						case 4: // line string
						case 6: // shape
							stream.ReadInteger( ref num_pts, 4 ) ;
							stream.ReadInteger( ref tmp, 4 ) ;
							num_pts = cLimitPointCount( num_pts ) ;
							// In 3D a closed shape becomes a MultiPatch so its Z survives; in 2D
							// it becomes a polygon.
							if( elmType == 6 ) {
								if( hasZ )
									cCursorNewShape( DRAROVEL_ShapeType.MultiPatch ) ;
								else
									cCursorNewShape( DRAROVEL_ShapeType.Polygon ) ;
							}
							else
								cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;

							for( i = 0 ; i <= num_pts - 1 ; i++ ) {
								shp_line.A.X = fReadX() ;
								shp_line.A.Y = fReadY() ;
								if( hasZ )
									shp_line.A.Z = fReadZ() ;
								else
									shp_line.A.Z = 0.0 ;
								cAddPoint( ref ctx, shp_line.A ) ;
							}
							cCursorEndShape() ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break ;

						case 5: // color table
							if( elmLevel == 1 ) {// as per documentation, only for level 1
								// Two bytes are skipped, then 256 RGB entries are read over
								// colorTable.
								stream.ReadInteger( ref tmp, 2 ) ;
								stream.ReadBuffer( ref colorTable, 768 ) ;
							}

							// After the colour bytes the position jumps to the next element, so
							// the rest of the body is ignored.
							stream.Position = elmPos + 2 * elmSize + 4;
							break ;

						case 66:
							stream.Position = elmPos + 2 * elmSize + 4;
							break ;

						case 15: // ellipse
							// Allow for the fact that the coordinates are supplied in master units.
							axes.X = ( fReadDouble() * uorScale );
							axes.Y = ( fReadDouble() * uorScale );

							if( !hasZ ) {
								stream.ReadDouble( ref elmAngle, 8 ) ;
							}
							else {
								stream.ReadDouble( ref quaternion[ 0 ], 8 ) ;
								stream.ReadDouble( ref quaternion[ 1 ], 8 ) ;
								stream.ReadDouble( ref quaternion[ 2 ], 8 ) ;
								stream.ReadDouble( ref quaternion[ 3 ], 8 ) ;

								// In 3D the quaternion doubles are used unscaled; in 2D elmAngle
								// is read directly.
								fGetAsaxisAngle( false, ref elmAngle ) ;
							}

							center.X = fReadX() ;
							center.Y = fReadY() ;

							if( hasZ )
								center.Z = fReadZ() ;
							else
								center.Z = 0.0 ;

							cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;
							// cDrawArcV8 uses 89 steps for a whole ellipse, giving 90 points.
							cDrawArcV8( ref ctx,
										center,
										axes,
										elmAngle,
										0.0,                             // whole circle
										System.Math.PI * 2
									  ) ;
							cCursorEndShape() ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break ;

						case 16: // arc
							// startangle
							// sweepangle
							stream.ReadDouble( ref start_angle, 8 ) ;
							stream.ReadDouble( ref sweep_angle, 8 ) ;
							axes.X = ( fReadDouble() * uorScale );
							axes.Y = ( fReadDouble() * uorScale );

							if( !hasZ ) {
								stream.ReadDouble( ref elmAngle, 8 );
							}
							else {
								stream.ReadDouble( ref quaternion[ 0 ], 8 );
								stream.ReadDouble( ref quaternion[ 1 ], 8 );
								stream.ReadDouble( ref quaternion[ 2 ], 8 );
								stream.ReadDouble( ref quaternion[ 3 ], 8 );
								fGetAsaxisAngle( false, ref elmAngle );
							}

							center.X = fReadX() ;
							center.Y = fReadY() ;

							if( hasZ )
								center.Z = fReadZ() ;
							else
								center.Z = 0.0;

							cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;
							cDrawArcV8( ref ctx, center, axes, elmAngle, start_angle, start_angle + sweep_angle ) ;
							cCursorEndShape() ;
							cEndComplex( ref ctx ) ;
							cReadLinkages() ;
							break ;

						case 2: // text node
							// textNodeCount is read here; while it is non-zero the loop keeps
							// textNodeActive set.
							stream.ReadInteger( ref textNodeCount, 4 ) ;
							stream.ReadInteger( ref tmp, 2 ) ;
							stream.ReadInteger( ref tmp, 2 ) ;
							textNodeActive = true;
							shp_line.A.X = fReadX();
							shp_line.A.Y = fReadY();
							if( hasZ )
								shp_line.A.Z = fReadZ();
							else
								shp_line.A.Z = 0;
							shp_line.B.X = fReadX();
							shp_line.B.Y = fReadY();
							if( hasZ )
								shp_line.B.Z = fReadZ();
							else
								shp_line.B.Z = 0;
							// 72 bytes in 3D or 32 bytes in 2D lie between the second point and
							// the node origin; they are skipped.
							if( hasZ )
								stream.Position = stream.Position + 72;
							else
								stream.Position = stream.Position + 32;
							textNodeOrigin.X = fReadX();
							textNodeOrigin.Y = fReadY();
							if( hasZ )
								textNodeOrigin.Z = fReadZ();
							else
								textNodeOrigin.Z = 0;
							cReadLinkages();
							break;

						case 17: // text
							stream.ReadInteger( ref tmp, 4 ) ;
							stream.ReadWord( ref textJustification, 2 ) ;
							stream.ReadWord( ref num_bytes, 2 ) ;
							stream.ReadDouble( ref text_width, 8 ) ;
							stream.ReadDouble( ref text_height, 8 ) ;
							stream.ReadDouble( ref tmp_d1, 8 ) ;
							stream.ReadDouble( ref tmp_d2, 8 ) ;
							// Width and height go from storage units to a text size by uorScale *
							// 6 / 1000: a height of 10000 at a scale of 0.001 gives 0.06.
							text_width  = text_width * uorScale * 6.0 / 1000.0; // conversion from uor to text size
							text_height = text_height * uorScale * 6.0 / 1000.0;
							if( !hasZ )
								stream.ReadDouble( ref elmAngle, 8 );
							else {
								stream.ReadDouble( ref quaternion[ 0 ], 8 );
								stream.ReadDouble( ref quaternion[ 1 ], 8 );
								stream.ReadDouble( ref quaternion[ 2 ], 8 );
								stream.ReadDouble( ref quaternion[ 3 ], 8 );
								fGetAsaxisAngle( false, ref elmAngle );
							}
							shp_line.A.X = fReadX();
							shp_line.A.Y = fReadY();
							if( hasZ )
								shp_line.A.Z = fReadZ();
							else
								shp_line.A.Z = 0;
							stream.ReadInteger( ref tmp, 2 );
							if( num_bytes > 0 ) {
								System.Array.Resize<byte>( ref buf, num_bytes );
								stream.Read( buf, ( int )num_bytes );
							}
							is_16bit = false;
							first = 0;
							// Text starting with bytes FF FE is decoded as UTF-16 from byte 2. If
							// the next two bytes are 01 00, it is read instead as one byte per
							// character starting at byte 4. Text of 0 bytes gives an empty string,
							// because neither loop runs.
							if( num_bytes > 2 ) {
								is_16bit = ( ( buf[0] == 0xFF ) && ( buf[1] == 0xFE ) );
								if( is_16bit && num_bytes > 4 )
									if( ( buf[2] == 0x01 ) && ( buf[3] == 0x00 ) ) {
										is_16bit = false ;
										first    = 4 ;
									}
							}

							if( is_16bit )
								s = System.Text.Encoding.Unicode.GetString( buf, 2, num_bytes - 2 ) ;
							else {
								sb = new System.Text.StringBuilder();
								try {
									for( j = first ; j <= num_bytes - 1 ; j++ ) {
										sb.Append( ( char )( buf[ j ] ) ) ;
									}
									s = sb.ToString() ;
								}
								finally {
									obj = sb ;
									LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
									sb = ( System.Text.StringBuilder )obj ;
								}
							}

							// Text equal to "Pattern Control Element" produces no shape, though
							// its linkages are still read.
							if( s != "Pattern Control Element" ) {
								cCursorNewShape( DRAROVEL_ShapeType.Point ) ;
								// Inside a text node the text keeps its own Y and Z, but its X
								// comes from the node origin.
								if( textNodeActive )
									cAddPoint( ref ctx, __Global.GisPoint3D( textNodeOrigin.X, shp_line.A.Y, shp_line.A.Z ) ) ;
								else
									cAddPoint( ref ctx, shp_line.A ) ;

								if( num_bytes != 0 ) {
									shp = cursors[0].currShape ;
									// Like the flat path: a colour close to the background gets a
									// black font with the colour kept as the label colour.
									if( fIsSimilarColor( ( int )elmColor, 16 ) ) {
										shp.Params.Labels.Color     = fGetLineColor( ( int )elmColor ) ;
										shp.Params.Labels.FontColor = DRAROVEL_Color.Black;
									}
									else {
										shp.Params.Labels.Color     = fGetLineColor( ( int )elmColor ) ;
										shp.Params.Labels.FontColor = cursors[0].currShape.Params.Labels.Color;
									}

									shp.Params.Marker.Size = 0;

									shp.SetField( "DGN_LABEL", s );
									shp.SetField( "DGN_LABEL_ANGLE", -elmAngle );
									// The font size is 7/10 of the converted height, so 0.06 gives
									// "SIZE:0.042mu".
									shp.Params.Labels.FontSizeAsText = "SIZE:" + LorlaRel.RTL.__Global.DotFloatToStr( text_height * 7.0 / 10.0 ) + "mu";
									// Label width is set to the fixed value -999999.
									shp.Params.Labels.Width = -999999;
								}
								cCursorEndShape() ;
							}
							cReadLinkages() ;
							break;

						case 9: // header
							stream.Position = elmPos + 2 * elmSize + 4;
							break ;

						case 96: // attr header
							// An attribute header with a non-zero uid carries an id after 4
							// skipped bytes. Both branches consume 32 bytes after the uid. attr_id
							// persists across elements and gates the level-table case below.
							stream.ReadCardinal( ref attr_uid, 4 );
							if( attr_uid > 0 ) {
								stream.Position = stream.Position + 4 ;
								stream.ReadInt64( ref attr_id, 8 ) ;
								stream.Position = stream.Position + 16 ;
							}
							else {
								attr_id = 0 ;
								stream.Position = stream.Position + 28;
							}
							cReadLinkages() ;
							break ;

						case 95: // level table
							// Level-table entries are kept only on level 1 and only while the last
							// attribute header seen had id 0 (or none was seen yet).
							if( ( elmLevel == 1 ) && ( attr_id == 0 ) ) {
								n = ( levels == null ? 0 : levels.Length ) ;
								System.Array.Resize<T_tabLevels>( ref levels, n + 1 ) ;
								stream.ReadCardinal( ref levels[ n ].levelId, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].parentId, 4 ) ;
								stream.ReadWord( ref levels[ n ].version, 2 ) ;
								stream.ReadWord( ref levels[ n ].flags, 2 ) ;
								stream.ReadInteger( ref levels[ n ].externalId, 4 ) ;
								stream.ReadInteger( ref levels[ n ].levelStyle, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].levelWeight, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].levelColor, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].levelFillColor, 4 ) ;
								stream.ReadInteger( ref levels[ n ].elmStyle, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].elmWeight, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].elmColor, 4 ) ;
								stream.ReadCardinal( ref levels[ n ].elmFillColor, 4 ) ;
								stream.Position = stream.Position + 24 ;
								// Bit 0x20 clear marks the level hidden, which the matching
								// sublayer shows as inactive.
								levels[ n ].flagIsHidden = ( levels[ n ].flags & 0x20 ) == 0 ;
								cReadLinkages() ;
								if( !LorlaRel.RTL.__Global.IsStringEmpty( attrName ) ) {
									levels[ n ].levelName        = attrName ;
									levels[ n ].levelDescription = attrDescription ;
								}
							}
							// The position is reset to the element end even after the fields and
							// linkages above were read, so the next element is always found.
							stream.Position = elmPos + 2 * elmSize + 4;
							break ;

						// Complex Chain Header
						case 12:
							// Sets how many following elements count as components; cEndComplex
							// adds each to complexList and unions them when the count runs out.
							stream.ReadInteger( ref chainRemaining, 4 ) ;
							stream.ReadInteger( ref num_pts, 4 ) ;
							complexList.Clear() ;
							complexColor        = DRAROVEL_Color.Black ;
							complexOutlineColor = fGetLineColor( ( int )elmColor ) ;
							complexShapeType    = DRAROVEL_ShapeType.Arc ;     // line string or polygon?
							cReadLinkages() ;
							break;

						// Complex Shape Header
						case 14:
							// Same as the chain header, but the union is converted to a polygon
							// before it is added.
							stream.ReadInteger( ref chainRemaining, 4 ) ;
							stream.ReadInteger( ref num_pts, 4 ) ;
							complexList.Clear() ;
							complexColor        = DRAROVEL_Color.Black ;
							complexOutlineColor = fGetLineColor( ( int )elmColor ) ;
							complexShapeType    = DRAROVEL_ShapeType.Polygon ; // line string or polygon?
							cReadLinkages() ;
							break;

						case 27:
							stream.ReadInteger( ref num_pts, 4 ) ;
							stream.ReadInteger( ref tmp, 4 ) ;
							stream.ReadInteger( ref hold, 4 ) ;
							stream.ReadInteger( ref unused, 4 ) ;

							// When any bit of 0x1E0000 in the second value is set, hold grows by
							// 2. A non-zero hold keeps this arc open for a following bspline.
							tmp = tmp & 0x1E0000 ;
							if( tmp > 0 )
								hold = hold + 2 ;
							cCursorNewShape( DRAROVEL_ShapeType.Arc ) ;
							cReadLinkages() ;
							break;

						default:
							stream.Position = elmPos + 2 * elmSize + 4;
							break ;
					} // end case

					// Every shape still open at the end of a pass gets level, colour, weight plus
					// one and style fields, using values resolved by cResolveConflicts.
					if( cursors[ 0 ].currShape != null ) {
						shp = cursors[0].currShape;
						shp.SetField( "DGN_LEVEL", elmLevel );
						shp.SetField( "DGN_COLOR", elmColor );
						shp.SetField( "DGN_WEIGHT", elmWeight + 1u );
						shp.SetField( "DGN_STYLE", elmStyle );
					}
				}
			}
			finally {
				// Both helper objects are freed even when decoding throws, and FreeObject writes
				// back the reference it was given.
				obj = complexList ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				complexList = ( DRAROVEL_ShapeList )obj ;
				obj = ctx.topo ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				ctx.topo = ( DRAROVEL_Topology )obj ;
			}
		}

		/// <summary>
		/// Reads the fixed header every storage-path element starts with, then resets hasZ and
		/// isHidden. Symbology is read only when props bit 0x1000 marks an attribute block;
		/// otherwise elmStyle, elmWeight and elmColor keep the previous element's values.
		/// </summary>
		internal void cReadDescript(
		) {
			hasZ = false  ; // hence assume 2d
			isHidden = false ;

			stream.ReadCardinal( ref elmStart, 4 ) ;
			stream.ReadWord( ref elmType, 2 ) ;
			stream.ReadWord( ref elmProps, 2 ) ;
			stream.ReadCardinal( ref elmSize, 4 ) ;
			stream.ReadCardinal( ref elmOrdinal, 4 ) ;
			stream.ReadCardinal( ref elmLevel, 4 ) ;

			stream.Position =  stream.Position + 16 ;

			hasAttributes = ( elmProps & 0x1000 ) == 0x1000 ;
			if( hasAttributes ) {
				stream.ReadCardinal( ref linkIndex, 4 ) ;
				stream.ReadCardinal( ref elmId, 4 ) ;
				stream.ReadWord( ref elmFormat, 2 ) ;
				stream.Position = stream.Position + 2 ;
				stream.ReadInteger( ref elmStyle, 4 ) ;
				stream.ReadCardinal( ref elmWeight, 4 ) ;
				stream.ReadCardinal( ref elmColor, 4 ) ;

				stream.Position = stream.Position + 48 ;
				// The low 4 bits of the format word give attrIndexLimit; bits 0x0800, 0x0080 and
				// 0x8000 set hasZ, isHidden and isExtended.
				attrIndexLimit   = elmFormat & 0x000F;
				hasZ    = ( elmFormat & 0x0800 ) == 0x0800 ;
				isHidden   = ( elmFormat & 0x0080 ) == 0x0080 ;
				isExtended = ( elmFormat & 0x8000 ) == 0x8000 ;

				cResolveConflicts();
			}
		}

		/// <summary>
		/// Settles the effective weight, colour and style from special values. 0xFFFFFFFF in weight
		/// or colour, or 0x7FFFFFFF in style, takes that value from the level entry for elmLevel,
		/// and also that level's fill colour and hidden flag. With no matching level, weight,
		/// colour and fill reset to 0. 0xFFFFFFFE or 0x7FFFFFFE in any of them zeroes weight and
		/// colour.
		/// </summary>
		internal void cResolveConflicts(
		) {
			int w_ind;

			actFill = 0 ;

			isSolid = false ;

			if( ( elmWeight == 0xFFFFFFFF ) || ( elmColor == 0xFFFFFFFF ) || ( elmStyle == 0x7FFFFFFF ) ) {
				w_ind = levelIndexOf( ( int )elmLevel ) ;
				if( w_ind != -1 ) {
					if( elmWeight == 0xFFFFFFFF )
						elmWeight = levels[ w_ind ].elmWeight ;
					if( elmStyle == 0x7FFFFFFF )
						elmStyle = levels[ w_ind ].elmStyle ;

					if( elmColor == 0xFFFFFFFF ) {
						elmColor = levels[ w_ind ].elmColor ;
						actFill = ( int )levels[ w_ind ].elmFillColor ;
					}

					// The level's hidden flag replaces whatever the format word set, but only on
					// the level-lookup path.
					isHidden  = levels[ w_ind ].flagIsHidden ;
				}
				else {
					elmWeight = 0   ; // reset to specifications
					elmColor = 0   ;
					actFill = 0   ;
				}
			}
			else if( ( elmWeight == 0xFFFFFFFE ) || ( elmColor == 0xFFFFFFFE ) || ( elmStyle == 0x7FFFFFFE ) ) {
				elmWeight = 0 ;
				elmColor = 0 ;
			}

			// Runs in every case, so a resolved colour of 3 ends as 4 and a reset colour ends as
			// 1.
			elmColor++ ;
		}

		/// <summary>
		/// Reads origin and unit factors from the storage header stream at fixed offsets.
		/// cReadDescript runs first on the element at 4096, so the element fields also hold that
		/// element's symbology. A master factor of 1000 and a uor factor of 10 give a uorScale of
		/// 0.0001.
		/// </summary>
		internal void cReadMasterUnits(
		) {
			stream.Position = 4096 ;
			cReadDescript() ;

			stream.Position = 4212 ;
			stream.ReadDouble( ref globalOrigin.X, 8 ) ;
			stream.ReadDouble( ref globalOrigin.Y, 8 ) ;
			stream.ReadDouble( ref globalOrigin.Z, 8 ) ;

			// A non-zero Z origin switches the layer's default dimension to XYZ.
			if( globalOrigin.Z != 0 )
				DefaultDimension = DRAROVEL_DimensionType.XYZ;

			stream.Position  = 4324 ;
			stream.ReadDouble( ref masterUnitFactor, 8 ) ;
			stream.ReadDouble( ref uorUnitFactor, 8 ) ;

			uorScale = 1.0 / ( masterUnitFactor * uorUnitFactor ) ;
		}

		/// <summary>
		/// Opens a new shape on cursor 0 for the storage path. It creates the shape, locks it for
		/// projection, resets it to one empty part, and styles it from the current element fields.
		/// Callers add points and then call cCursorEndShape, which unlocks the shape.
		/// </summary>
		internal void cCursorNewShape(
			DRAROVEL_ShapeType method
		) {
			if( hasZ == true )
				cursors[ 0 ].currShape = CreateShape( method, DRAROVEL_DimensionType.XYZ ) ;
			else
				cursors[ 0 ].currShape = CreateShape( method ) ;

			DRAROVEL_Shape shpC = cursors[ 0 ].currShape ;
			shpC.Lock( DRAROVEL_Lock.Projection ) ;
			shpC.Reset() ;
			shpC.AddPart() ;

			if( IgnoreShapeParams == false ) {
				switch( method ) {
					case DRAROVEL_ShapeType.Point:
						// Points are styled as text labels: the colour comes from elmColor, and
						// the position and rotation come from textJustification and elmAngle,
						// which the text case sets before this call.
						shpC.Params.Marker.SmartSize = 0 ;
						shpC.Params.Marker.Size = 90 ;
						shpC.Params.Labels.Field = "DGN_LABEL" ;
						shpC.Params.Labels.Width = -1000;
						shpC.Params.Labels.Color = DRAROVEL_Color.Black ;
						shpC.Params.Labels.Color = fGetLineColor( ( int )elmColor ) ;
						shpC.Params.Labels.FontColor = shpC.Params.Labels.Color ;
						shpC.Params.Labels.OutlineWidth = 0 ;
						shpC.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear ;
						shpC.Params.Labels.Position = fGetJustification( textJustification ) ;
						shpC.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify ;
						shpC.Params.Labels.Rotate = -elmAngle ;
						break ;

					case DRAROVEL_ShapeType.Arc:
						shpC.Params.Line.SmartSize = 0 ;
						shpC.Params.Line.Width = fGetWeightV8( ( int )elmWeight ) ;
						shpC.Params.Line.Style = fGetStyleV8( elmStyle );
						// A line too close to the background (delta 8) is drawn black with an
						// outline in its own colour. The outline width is 1 only when the two
						// colours actually differ.
						if( fIsSimilarColor( ( int )elmColor, 8 ) ) {
							shpC.Params.Line.Color = DRAROVEL_Color.Black ;
							shpC.Params.Line.OutlineColor = fGetLineColor( ( int )elmColor ) ;
							if( shpC.Params.Line.Color != shpC.Params.Line.OutlineColor )
								shpC.Params.Line.OutlineWidth = 1 ;
						}
						else
							shpC.Params.Line.Color = fGetLineColor( ( int )elmColor ) ;
						break ;

					case DRAROVEL_ShapeType.Polygon :
					case DRAROVEL_ShapeType.MultiPatch :
						shpC.Params.Area.SmartSize = 0 ;
						shpC.Params.Area.OutlineColor = fGetLineColor( ( int )elmColor ) ;
						shpC.Params.Area.OutlineWidth = fGetWeightV8( ( int )elmWeight );
						shpC.Params.Area.OutlineStyle = fGetStyleV8( elmStyle ) ;
						// Fill is solid only when isSolid is set; otherwise only the outline is
						// drawn.
						if( isSolid == false )
							shpC.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
						else {
							shpC.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid ;
							shpC.Params.Area.Color = fGetLineColor( ( int )elmColor ) ;
						}
						break ;
				}
			}
		}

		/// <summary>
		/// Closes the shape opened by cCursorNewShape and moves it to the sublayer of its level. An
		/// unknown level, or an index past SubLayers.Count, leaves the shape on this layer.
		/// </summary>
		internal void cCursorEndShape()
		{
			cursors[ 0 ].currShape.Unlock() ;

			if( SubLayers != null ) {
				int i = levelIndexOf( ( int )elmLevel ) ;
				if( ( i != -1 ) && ( i < SubLayers.Count ) )
					cursors[ 0 ].currShape.Layer = ( DRAROVEL_LayerVector )SubLayers[ i ] ;
			}
		}

		/// <summary>
		/// Index of a level id in levels and SubLayers, or -1 when no level-table entry had that
		/// id.
		/// </summary>
		internal int levelIndexOf(
			int _level
		) {
			int i;
			if( levelIndex.TryGetValue( _level, out i) )
				return i;
			else
				return -1;
		}

		// number of points that the rest of the element stream can hold
		private int cLimitPointCount(
			int _count
		) {
			long avail ;

			// A negative count from the stream gives no points.
			if( _count < 0 )
				return 0 ;

			// Each point takes three doubles (24 bytes) with Z or two (16 bytes) without: 100
			// bytes left in 2D allow 6 points, so a count of 50 becomes 6.
			avail = ( LorlaRel.RTL.TStreamExtender.Size( stream ) - stream.Position ) / ( hasZ ? 24 : 16 ) ;
			if( avail < 0 )
				return 0 ;
			if( _count > avail )
				return ( int )avail ;

			return _count ;
		}

		/// <summary>
		/// The spatial index file sits next to the data file with ".rtree" added to its path.
		/// </summary>
		protected internal override string fget_PathRTree()
		{
			return __Global.ExpandForcedRTreePath( Path + ".rtree" ) ;
		}

		/// <summary>
		/// Opens the file and picks the path from its first four bytes. The flat path only records
		/// dimension, scale and cell-library state; elements are read lazily by the cursors. The
		/// storage path reads everything now, in this order: dictionary streams, then sublayers,
		/// then the header, then model streams.
		/// </summary>
		protected internal override void setUp()
		{
			T_setupContext       ctx   ;
			byte[]               hdr   ;
			int                  i     ;
			LorlaRel.RTL.TStrings names ;
			object               obj   ;

			ctx = new T_setupContext() ;
			ctx.layer = this ;
			hdr = new byte[ 4 ] ;

			base.setUp() ;

			isV7 = true ;
			fileStr = new DRAROVEL_BufferedFileStream( Path, DRAROVEL_StreamMode.Read ) ;
			fileStr.Read( hdr, 4 ) ;

			// The header must match one of the accepted byte combinations in every position; any
			// mismatch selects the storage path and frees fileStr.
			if( ( ( hdr[ 0 ] & 0x0F ) != 8 ) ||
				( ( hdr[ 1 ] != 9   ) && ( hdr[ 1 ] != 5  ) ) ||
				( ( hdr[ 2 ] != 254 ) && ( hdr[ 2 ] != 23 ) ) ||
				( ( hdr[ 3 ] != 2   ) && ( hdr[ 3 ] != 0  ) )
			  ) {
				isV7 = false ;
				obj = fileStr ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				fileStr = ( DRAROVEL_BufferedFileStream )obj ;
			}

			for( i = 0 ; i <= 767 ; i++ )
				colorTable[ i ] = 0 ;

			colorMapRef = 0 ;

			// The DGN_ fields are added only when missing, so shapes can carry level, label,
			// angle, colour, style and weight.
			if( FindField( "DGN_LEVEL" ) < 0 )
				AddFieldInternal( "DGN_LEVEL", DRAROVEL_FieldType.Number, 12, 0 ) ;
			if( FindField( "DGN_LABEL" ) < 0 )
				AddFieldInternal( "DGN_LABEL", DRAROVEL_FieldType.String, 5, 0 ) ;
			if( FindField( "DGN_LABEL_ANGLE" ) < 0 )
				AddFieldInternal( "DGN_LABEL_ANGLE", DRAROVEL_FieldType.Number, 5, 6 ) ;
			if( FindField( "DGN_COLOR" ) < 0 )
				AddFieldInternal( "DGN_COLOR", DRAROVEL_FieldType.Number, 5, 0 ) ;
			if( FindField( "DGN_STYLE" ) < 0 )
				AddFieldInternal( "DGN_STYLE", DRAROVEL_FieldType.Number, 5, 0 ) ;
			if( FindField( "DGN_WEIGHT" ) < 0 )
				AddFieldInternal( "DGN_WEIGHT", DRAROVEL_FieldType.Number, 5, 0 ) ;

			// Replaces the zeroed table with the built-in palette from __Global.IRF before any
			// colour-table element is read.
			initColorTable( ref ctx ) ;

			if( isV7 ) {
				// -1 makes the first GetLastUid scan the file.
				lastUid  = -1 ;
				is3D     = hdr[ 0 ] == 200 ;
				uorScale = 1.0 ;
				// A file counts as a cell library only for one exact combination of header bytes;
				// updateExtent then skips its element ranges.
				isCellLibrary = ( hdr[ 1 ] == 5 ) && ( hdr[ 2 ] == 23 ) && ( hdr[ 3 ] == 0 ) ;
				if( is3D )
					DefaultDimension = DRAROVEL_DimensionType.XYZ ;
			}
			else {
				FSubType |= 4 ;
				Lock() ;
				try {
					ctx.stg = new global::Internal.DgnStorageReader() ;
					try {
						ctx.stg.cWBS( Path ) ;
						names = ctx.stg.IWBB() ;
						try {
							// The dictionary pass must come first: it fills levels, which
							// buildSubLayers and cResolveConflicts need, and it fills the colour
							// table.
							dictionaryOnly = true ;
							readStreams( ref ctx, names, ctx.stg.iWBj ) ;
						}
						finally {
							dictionaryOnly = false ;
							obj = names ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							names = ( LorlaRel.RTL.TStrings )obj ;
						}

						buildSubLayers( ref ctx ) ;

						// readHeader sets origin and uorScale before the model streams, since
						// every coordinate read there depends on them.
						names = ctx.stg.eWBY() ;
						try {
							readHeader( ref ctx ) ;
							readStreams( ref ctx, names, ctx.stg.iWBZ ) ;
						}
						finally {
							obj = names ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							names = ( LorlaRel.RTL.TStrings )obj ;
						}
					}
					finally {
						obj = ctx.stg ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						ctx.stg = ( global::Internal.DgnStorageReader )obj ;
					}
				}
				finally {
					Unlock() ;
					// Loading adds shapes to the layer, so the modified flag is cleared afterwards
					// to leave the layer unchanged.
					FIsModified = false ;
				}
			}

			if( __Global.SafeFileExists( Path ) )
				FAge = __Global.GisFileAge( Path ) ;

			FFileInfo = "MicroStation Native Format (DGN)" ;
		}

		/// <summary>
		/// Gets a cursor number from the base class and prepares its reusable shapes. The array
		/// grows so the index exists; the new shape objects get uid -1 until Recreate assigns a
		/// real uid. One bookmark at position 0 and uid 0 lets GetShape always seek to the file
		/// start.
		/// </summary>
		protected internal override int cursorOpen()
		{
			int cursor ;

			lockThread() ;
			try {
				cursor = base.cursorOpen() ;

				if( cursor >= ( cursors == null ? 0 : cursors.Length ) )
					System.Array.Resize<T_cursorDgn>( ref cursors, cursor + 1 ) ;

				cursors[ cursor ].curInUse       = true ;
				cursors[ cursor ].currPoint      = new DRAROVEL_ShapePoint( null, null, false, -1, null ) ;
				cursors[ cursor ].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null ) ;
				cursors[ cursor ].currArc        = new DRAROVEL_ShapeArc( null, null, false, -1, null ) ;
				cursors[ cursor ].currPolygon    = new DRAROVEL_ShapePolygon( null, null, false, -1, null ) ;
				cursors[ cursor ].currMultiShape = new DRAROVEL_ShapePolygon( null, null, false, -1, null ) ;
				cursors[ cursor ].currMultiLine  = new DRAROVEL_ShapeArc( null, null, false, -1, null ) ;

				System.Array.Resize<int>( ref cursors[ cursor ].arBookmarkPos, 1 ) ;
				System.Array.Resize<int>( ref cursors[ cursor ].arBookmarkUid, 1 ) ;
				cursors[ cursor ].arBookmarkPos[ 0 ] = 0 ;
				cursors[ cursor ].arBookmarkUid[ 0 ] = 0 ;
			}
			finally {
				unlockThread() ;
			}
			return cursor ;
		}

		/// <summary>
		/// Frees the cursor's reusable shapes and marks it unused, then cuts unused entries off the
		/// end of the array. With three cursors where only cursor 1 stays in use, closing cursor 2
		/// shrinks the array to 2.
		/// </summary>
		protected internal override void cursorClose(
			int _cursor
		) {
			int    i   ;
			object obj ;

			lockThread() ;
			try {
				cursors[ _cursor ].curInUse = false ;

				obj = cursors[ _cursor ].currPoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currPoint = ( DRAROVEL_ShapePoint )obj ;

				obj = cursors[ _cursor ].currMultipoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currMultipoint = ( DRAROVEL_ShapeMultiPoint )obj ;

				obj = cursors[ _cursor ].currArc ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currArc = ( DRAROVEL_ShapeArc )obj ;

				obj = cursors[ _cursor ].currPolygon ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currPolygon = ( DRAROVEL_ShapePolygon )obj ;

				obj = cursors[ _cursor ].currMultiShape ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currMultiShape = ( DRAROVEL_Shape )obj ;

				obj = cursors[ _cursor ].currMultiLine ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursors[ _cursor ].currMultiLine = ( DRAROVEL_ShapeArc )obj ;

				// truncate all unused cursors from the end
				for( i = ( cursors == null ? 0 : cursors.Length ) - 1 ; i >= 0 ; i-- ) {
					if( !cursors[ i ].curInUse )
						System.Array.Resize<T_cursorDgn>( ref cursors, i ) ;
					else
						break ;
				}

				base.cursorClose( _cursor ) ;
			}
			finally {
				unlockThread() ;
			}
		}

		/// <summary>
		/// Restarts reading for a cursor. uids count again from 0, and any text-node and
		/// end-of-file state is dropped. On the flat path the file rewinds, and an extent equal to
		/// no-world leaves currShape null, so cursorEof is true at once. Otherwise the base class
		/// stores the filters, and cursorNext loads the first matching shape.
		/// </summary>
		protected internal override void cursorFirst(
			int         _cursor      ,
			bool        _viewerCS    ,
			DRAROVEL_Extent _extent      ,
			string      _query       ,
			DRAROVEL_Shape  _shape       ,
			string      _de9im       ,
			bool        _skipDeleted
		) {
			lockThread() ;
			try {
				attrIndexCount = 0 ;
				fileUid        = 0 ;
				isTextNode     = false ;
				isEof          = false ;

				if( isV7 ) {
					fileStr.Position = 0 ;
					cursors[ _cursor ].currShape = null ;

					if( __Global.GisIsNoWorld( _extent ) )
						return ;

					base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted ) ;
					cursorNext( _cursor ) ;
				}
				else
					base.cursorFirst( _cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted ) ;
			}
			finally {
				unlockThread() ;
			}
		}

		/// <summary>
		/// Advances a flat-path cursor to the next shape that passes the deleted and scope filters.
		/// A finished complex element comes first, then new elements from the file, then the base
		/// class's internal cursor once the file is exhausted. Every 1000 passes HourglassShake is
		/// checked, and a true result ends reading with currShape null.
		/// </summary>
		protected internal override void cursorNext(
			int _cursor
		) {
			int cnt ;

			lockThread() ;
			try {
				if( isV7 ) {
					cnt = 0 ;
					while( true ) {
						cnt++ ;
						if( ( cnt % 1000 == 0 ) && HourglassShake() ) {
							cursors[ _cursor ].currShape = null ;
							break ;
						}

						// A completed multi shape is handed out in place of reading, and
						// complexReady is cleared so it is handed out only once.
						if( ( ( cursors[ _cursor ].currMultiShape != null ) || ( cursors[ _cursor ].currMultiLine != null ) ) && complexReady ) {
							if( complexType == 14 )
								cursors[ _cursor ].currShape = getEdited( cursors[ _cursor ].currMultiShape ) ;
							else if( complexType == 12 )
								cursors[ _cursor ].currShape = getEdited( cursors[ _cursor ].currMultiLine ) ;
							complexReady = false ;
						}
						else {
							cursors[ _cursor ].currShape = null ;
							// Elements that yield no shape are skipped by looping again. Once
							// isEof is set, no read happens and currShape stays null.
							if( !isEof && !cRead8Op( _cursor ) )
								continue ;
						}

						if( cursors[ _cursor ].currShape == null ) {
							// With the file exhausted, the remaining shapes come from the base
							// class's internal cursor; when that is also at its end, currShape
							// stays null, which marks end of data.
							if( !base.cursorEofInternal( _cursor ) ) {
								cursors[ _cursor ].currShape = base.cursorShapeInternal( _cursor ) ;
								base.cursorNextInternal( _cursor ) ;
							}
							if( cursors[ _cursor ].currShape == null )
								return ;
						}

						if( cursorState[ _cursor ].curSkipDeleted && cursors[ _cursor ].currShape.IsDeleted )
							continue ;

						if( !isInScope( cursors[ _cursor ].currShape, _cursor ) )
							continue ;

						return ;
					}
				}
				else
					base.cursorNext( _cursor ) ;
			}
			finally {
				unlockThread() ;
			}
		}

		/// <summary>
		/// On the flat path the end is reached exactly when cursorNext left no current shape.
		/// </summary>
		protected internal override bool cursorEof(
			int _cursor
		) {
			if( isV7 )
				return cursors[ _cursor ].currShape == null ;
			else
				return base.cursorEof( _cursor ) ;
		}

		protected internal override DRAROVEL_Shape cursorShape(
			int _cursor
		) {
			if( isV7 && ( cursors[ _cursor ].currShape != null ) )
				return cursors[ _cursor ].currShape ;
			else
				return base.cursorShape( _cursor ) ;
		}

		/// <summary>
		/// The file stream and the level index are freed here; FreeObject writes back the
		/// reference, and then the base class tears down the rest.
		/// </summary>
		protected internal override void doDestroy()
		{
			object obj ;

			obj = fileStr ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			fileStr = ( DRAROVEL_BufferedFileStream )obj ;

			obj = levelIndex ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			levelIndex = ( TDictionary<int, int> )obj ;

			base.doDestroy() ;
		}

		/// <summary>
		/// Sizes the fixed buffers: 768 colour bytes, 256 slots for each link array, and four
		/// quaternion components. Colour values are set later in setUp.
		/// </summary>
		public DRAROVEL_LayerDGN()
		{
			colorTable      = new byte[ 768 ] ;
			attrEntities    = new uint[ 256 ] ;
			attrLinks       = new uint[ 256 ] ;
			complexEntities = new uint[ 256 ] ;
			complexLinks    = new uint[ 256 ] ;
			quaternion      = new double[ 4 ] ;

			FSubType |= 1 ;
			levelIndex = new TDictionary<int, int>() ;
			SupportsAutoStyle = false ;
		}

		/// <summary>
		/// Uses the base computation when shapes are loaded. Otherwise, on the flat path, it scans
		/// the whole file and joins the range block stored at the start of each drawable element
		/// body. Design headers met during the scan update origin and scale, so ranges before the
		/// header use the setUp values. The scan leaves the file at its end, and cursorFirst
		/// rewinds it.
		/// </summary>
		public override void RecalcExtent()
		{
			T_extentContext ctx ;

			ctx = new T_extentContext() ;
			ctx.layer = this ;

			if( Items.Count > 0 ) {
				base.RecalcExtent() ;
			}
			else if( isV7 ) {
				fileStr.Position = 0 ;
				isEof = false ;
				ctx.last_ext = __Global.GisNoWorld() ;

				while( !isEof ) {
					if( !cRead8NextOp() )
						break ;

					if( isDeleted )
						continue ;

					// Only the element types that cRead8Op draws contribute; complex headers and
					// others add nothing.
					switch( elmType ) {
						case 2  :
						case 3  :
						case 4  :
						case 6  :
						case 11 :
						case 15 :
						case 16 :
						case 17 :
						case 21 :
							updateExtent( ref ctx ) ;
							break ;
						// Unlike cRead8Op, this copy of the header handling reads no Z origin.
						case 9  :
							cReadElmHeader() ;
							bufPos = 1108 ;
							masterUnits = fReadLongInt() ;
							bufPos = 1112 ;
							subUnits = fReadLongInt() ;
							if( ( masterUnits != 0 ) && ( subUnits != 0 ) ) {
								bufPos = 1116 ;
								masterUnitName = fReadString( 2 ) ;
								subUnitName = fReadString( 2 ) ;
								bufPos = 1236 ;
								globalOrigin.X = fReadDouble() ;
								globalOrigin.Y = fReadDouble() ;
								uorScale = 1.0 / ( subUnits * masterUnits ) ;
							}
							break ;
					}
				}

				Extent = ctx.last_ext ;
			}
		}

		/// <summary>
		/// Finds a shape by uid. On the flat path it tries the base class lookup, then the cursor's
		/// current shape, then seeks to the nearest bookmark and scans forward. A uid of 0 or below
		/// returns null. If the scan runs out without a match, the method returns null.
		/// </summary>
		public override DRAROVEL_Shape GetShape(
			long _uid    ,
			int  _cursor
		) {
			int        idx ;
			DRAROVEL_Shape shp ;

			lockThread() ;
			try {
				if( isV7 ) {
					shp = null ;
					if( _uid <= 0 )
						return shp ;

					shp = base.GetShape( _uid, _cursor ) ;
					if( shp != null )
						return shp ;

					if( ( cursors[ _cursor ].currShape != null ) && ( cursors[ _cursor ].currShape.Uid == _uid ) )
						return cursors[ _cursor ].currShape ;

					// Bookmarks exist every 512 uids, so uid 1300 picks index 2. An index past the
					// bookmarks recorded so far is clamped to the last one, which means a longer
					// scan for uids beyond the area read so far.
					idx = ( int )( _uid / 512 ) ;
					if( idx > ( cursors[ _cursor ].arBookmarkPos == null ? 0 : cursors[ _cursor ].arBookmarkPos.Length ) - 1 )
						idx = ( cursors[ _cursor ].arBookmarkPos == null ? 0 : cursors[ _cursor ].arBookmarkPos.Length ) - 1 ;

					attrIndexCount   = 0 ;
					fileStr.Position = cursors[ _cursor ].arBookmarkPos[ idx ] ;
					// Restoring the uid counter with the position makes the scan give elements the
					// same uids as the first pass.
					fileUid          = cursors[ _cursor ].arBookmarkUid[ idx ] ;
					isTextNode       = false ;
					isEof            = false ;

					// The base cursor state is saved before the scan and restored after it, even
					// when a match returns early.
					base.cursorStateSave( _cursor ) ;
					try {
						cursors[ _cursor ].currShape = null ;
						base.cursorFirstInternal( _cursor, false, __Global.GisWholeWorld(), "", null, "", true ) ;
						cursorNext( _cursor ) ;
						while( !cursorEof( _cursor ) ) {
							if( cursorShape( _cursor ).Uid == _uid )
								return cursorShape( _cursor ) ;
							cursorNext( _cursor ) ;
						}
					}
					finally {
						base.cursorStateRestore( _cursor ) ;
					}
				}
				else
					shp = base.GetShape( _uid, _cursor ) ;
			}
			finally {
				unlockThread() ;
			}
			return shp ;
		}

		/// <summary>
		/// Returns the highest uid by reading every shape once on cursor 0 and keeping the last one
		/// seen; an empty layer gives 0. The result is cached in lastUid, and Scope is saved and
		/// put back around the scan.
		/// </summary>
		public override long GetLastUid()
		{
			DRAROVEL_Shape shp   ;
			string     scope ;

			lockThread() ;
			try {
				scope = Scope ;
				try {
					if( lastUid < 0 ) {
						shp = null ;
						cursorFirst( 0, false, __Global.GisWholeWorld(), "", null, "", true ) ;
						while( !cursorEof( 0 ) ) {
							shp = cursorShape( 0 ) ;
							cursorNext( 0 ) ;
						}
						if( shp != null )
							lastUid = shp.Uid ;
						else
							lastUid = 0 ;
					}
					return lastUid ;
				}
				finally {
					Scope = scope ;
				}
			}
			finally {
				unlockThread() ;
			}
		}

		/// <summary>
		/// Hands out the next uid after the cached last one: with a last uid of 41, successive
		/// calls return 42 and then 43.
		/// </summary>
		public override long GetNewUid()
		{
			lockThread() ;
			try {
				GetLastUid() ;
				lastUid++ ;
				return lastUid ;
			}
			finally {
				unlockThread() ;
			}
		}

		/// <summary>
		/// After the base revert, the current shape of cursors 0 and 1 (those that exist) is
		/// dropped, so no recycled shape from before the revert is returned.
		/// </summary>
		public override void RevertShapes()
		{
			int i ;

			base.RevertShapes() ;
			for( i = 0 ; i <= System.Math.Min( 1, ( cursors == null ? 0 : cursors.Length ) - 1 ) ; i++ )
				cursors[ i ].currShape = null ;
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerDGN.MetaClass.Instance ;
		}

		/// <summary>
		/// Gives the element being built the next uid by incrementing fileUid. Each time fileUid
		/// reaches a multiple of 512 it records where to resume: fileUid 511 becomes 512 and fills
		/// index 1. The arrays grow to at least idx + 1 entries and never shrink.
		/// </summary>
		internal static void cUpdateBookmark(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			int idx ;

			lr.fileUid = lr.fileUid + 1 ;
			if( lr.fileUid % 512 == 0 ) {
				idx = lr.fileUid / 512 ;
				if( idx + 1 > ( lr.cursors[ _ctx._cursor ].arBookmarkPos == null ? 0 : lr.cursors[ _ctx._cursor ].arBookmarkPos.Length ) - 1 ) {
					System.Array.Resize<int>( ref lr.cursors[ _ctx._cursor ].arBookmarkPos, idx + 1 ) ;
					System.Array.Resize<int>( ref lr.cursors[ _ctx._cursor ].arBookmarkUid, idx + 1 ) ;
				}

				// Inside a text node, the bookmark points at the start of the node so a resumed
				// scan meets the node header first.
				if( lr.isTextNode ) {
					lr.cursors[ _ctx._cursor ].arBookmarkPos[ idx ] = lr.prevPos ;
					lr.cursors[ _ctx._cursor ].arBookmarkUid[ idx ] = lr.prevUid ;
				}
				else {
					lr.cursors[ _ctx._cursor ].arBookmarkPos[ idx ] = _ctx.bkmrk_pos ;
					lr.cursors[ _ctx._cursor ].arBookmarkUid[ idx ] = _ctx.bkmrk_uid ;
				}
			}
		}

		/// <summary>
		/// Prepares the cursor's recycled arc for a new element. It assigns the next uid, recreates
		/// the arc as XYZ in 3D files, makes it currShape, locks it, styles it from actWeight,
		/// actStyle and actColor, and leaves one empty part for the caller's points. The caller
		/// must Unlock it after adding points.
		/// </summary>
		internal static void cCursorNewArcShape(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_Shape    shp ;

			cUpdateBookmark( ref _ctx ) ;
			if( lr.is3D )
				lr.cursors[ _ctx._cursor ].currArc.Recreate( null, null, false, lr.fileUid, lr, DRAROVEL_DimensionType.XYZ ) ;
			else
				lr.cursors[ _ctx._cursor ].currArc.Recreate( null, null, false, lr.fileUid, lr ) ;

			lr.cursors[ _ctx._cursor ].currShape = lr.cursors[ _ctx._cursor ].currArc ;
			shp = lr.cursors[ _ctx._cursor ].currShape ;
			shp.Lock( DRAROVEL_Lock.Internal ) ;

			if( !lr.IgnoreShapeParams ) {
				shp.Params.Line.SmartSize = 0 ;
				shp.Params.Line.Width = lr.fGetnDWScale2Cm( lr.actWeight ) ;
				shp.Params.Line.Style = lr.fGetnnStyle( lr.actStyle ) ;
				// A line colour close to the background (delta 8) draws black with a one-pixel
				// outline in the element colour, as in the storage path.
				if( lr.fIsSimilarColor( lr.actColor, 8 ) ) {
					shp.Params.Line.Color = DRAROVEL_Color.Black ;
					shp.Params.Line.OutlineColor = lr.fGetLineColor( lr.actColor ) ;
					if( shp.Params.Line.Color != shp.Params.Line.OutlineColor )
						shp.Params.Line.OutlineWidth = 1 ;
				}
				else
					shp.Params.Line.Color = lr.fGetLineColor( lr.actColor ) ;
			}

			shp.Reset() ;
			shp.AddPart() ;
		}

		/// <summary>
		/// Same preparation as for arcs, but with the recycled point styled for labels from the
		/// DGN_LABEL field; colour and rotation are set by the text case afterwards.
		/// </summary>
		internal static void cCursorNewPointShape(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_ParamsSectionVector prm ;

			cUpdateBookmark( ref _ctx ) ;
			if( lr.is3D )
				lr.cursors[ _ctx._cursor ].currPoint.Recreate( null, null, false, lr.fileUid, lr, DRAROVEL_DimensionType.XYZ ) ;
			else
				lr.cursors[ _ctx._cursor ].currPoint.Recreate( null, null, false, lr.fileUid, lr ) ;

			lr.cursors[ _ctx._cursor ].currShape = lr.cursors[ _ctx._cursor ].currPoint ;
			lr.cursors[ _ctx._cursor ].currShape.Lock( DRAROVEL_Lock.Internal ) ;

			if( !lr.IgnoreShapeParams ) {
				prm = lr.cursors[ _ctx._cursor ].currShape.Params ;
				prm.Marker.SmartSize    = 0 ;
				prm.Marker.Size         = 90 ;
				prm.Labels.Field        = "DGN_LABEL" ;
				prm.Labels.Width        = -1000 ;
				prm.Labels.Color        = DRAROVEL_Color.Black ;
				prm.Labels.OutlineWidth = 0 ;
				prm.Labels.Pattern      = DRAROVEL_BrushStyle.Clear ;
			}

			lr.cursors[ _ctx._cursor ].currShape.Reset() ;
			lr.cursors[ _ctx._cursor ].currShape.AddPart() ;
		}

		/// <summary>
		/// Same preparation with the recycled polygon. A non-zero actFill fills the area solid in
		/// the line colour; otherwise only the outline is drawn.
		/// </summary>
		internal static void cCursorNewPolyShape(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_Shape    shp ;

			cUpdateBookmark( ref _ctx ) ;
			if( lr.is3D )
				lr.cursors[ _ctx._cursor ].currPolygon.Recreate( null, null, false, lr.fileUid, lr, DRAROVEL_DimensionType.XYZ ) ;
			else
				lr.cursors[ _ctx._cursor ].currPolygon.Recreate( null, null, false, lr.fileUid, lr ) ;

			lr.cursors[ _ctx._cursor ].currShape = lr.cursors[ _ctx._cursor ].currPolygon ;
			shp = lr.cursors[ _ctx._cursor ].currShape ;
			shp.Lock( DRAROVEL_Lock.Internal ) ;

			if( !lr.IgnoreShapeParams ) {
				shp.Params.Area.SmartSize    = 0 ;
				shp.Params.Area.OutlineColor = lr.fGetLineColor( lr.actColor ) ;
				shp.Params.Area.OutlineWidth = lr.fGetnDWScale2Cm( lr.actWeight ) ;
				shp.Params.Area.OutlineStyle = lr.fGetnnStyle( lr.actStyle ) ;
				if( lr.actFill == 0 )
					shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				else {
					shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid ;
					shp.Params.Area.Color   = lr.fGetLineColor( lr.actColor ) ;
				}
			}

			shp.Reset() ;
			shp.AddPart() ;
		}

		/// <summary>
		/// Prepares the collecting multi line for a complex chain. Unlike the single-shape helpers
		/// it does not touch currShape, so components can build in currShape while their points
		/// also gather here.
		/// </summary>
		internal static void cCursorNewMultiLine(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_ShapeArc shp ;

			cUpdateBookmark( ref _ctx ) ;
			shp = lr.cursors[ _ctx._cursor ].currMultiLine ;
			if( lr.is3D )
				shp.Recreate( null, null, false, lr.fileUid, lr, DRAROVEL_DimensionType.XYZ ) ;
			else
				shp.Recreate( null, null, false, lr.fileUid, lr ) ;

			shp.Lock( DRAROVEL_Lock.Internal ) ;

			if( !lr.IgnoreShapeParams ) {
				shp.Params.Line.SmartSize = 0 ;
				shp.Params.Line.Width = lr.fGetnDWScale2Cm( lr.actWeight ) ;
				shp.Params.Line.Style = lr.fGetnnStyle( lr.actStyle ) ;
				if( lr.fIsSimilarColor( lr.actColor, 8 ) ) {
					shp.Params.Line.Color = DRAROVEL_Color.Black ;
					shp.Params.Line.OutlineColor = lr.fGetLineColor( lr.actColor ) ;
					if( shp.Params.Line.Color != shp.Params.Line.OutlineColor )
						shp.Params.Line.OutlineWidth = 1 ;
				}
				else
					shp.Params.Line.Color = lr.fGetLineColor( lr.actColor ) ;
			}

			shp.Reset() ;
			shp.AddPart() ;
		}

		/// <summary>
		/// Prepares the collecting multi shape for a complex shape, styled like a single polygon
		/// and likewise left out of currShape.
		/// </summary>
		internal static void cCursorNewMultiShape(
			ref T_readContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_Shape    shp ;

			cUpdateBookmark( ref _ctx ) ;
			shp = lr.cursors[ _ctx._cursor ].currMultiShape ;
			if( lr.is3D )
				shp.Recreate( null, null, false, lr.fileUid, lr, DRAROVEL_DimensionType.XYZ ) ;
			else
				shp.Recreate( null, null, false, lr.fileUid, lr ) ;

			shp.Lock( DRAROVEL_Lock.Internal ) ;

			if( !lr.IgnoreShapeParams ) {
				shp.Params.Area.SmartSize    = 0 ;
				shp.Params.Area.OutlineColor = lr.fGetLineColor( lr.actColor ) ;
				shp.Params.Area.OutlineWidth = lr.fGetnDWScale2Cm( lr.actWeight ) ;
				shp.Params.Area.OutlineStyle = lr.fGetnnStyle( lr.actStyle ) ;
				if( lr.actFill == 0 )
					shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				else {
					shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid ;
					shp.Params.Area.Color   = lr.fGetLineColor( lr.actColor ) ;
				}
			}

			shp.Reset() ;
			shp.AddPart() ;
		}

		/// <summary>
		/// Adds steps + 1 points of an elliptical arc to the cursor's current shape. The polar
		/// radius at each angle is sqrt(a²b² / (a²cos² + b²sin²)), then the points are rotated by
		/// _rotation and placed about _center with Y subtracted. Sweeps below pi/4, pi/2 or pi get
		/// 2, 4 or 8 steps; larger ones get 15.
		/// </summary>
		internal static void cDrawArc(
			ref T_readContext _ctx      ,
			DRAROVEL_Point3D      _center   ,
			DRAROVEL_Point3D      _axes     ,
			double            _rotation ,
			double            _start    ,
			double            _end
		) {
			int    i ;
			int    steps ;
			double sweep, abs_sweep, delta, ang ;
			double px, py, rad, den ;
			double a2, b2, ab, diff ;
			double sin_r = 0 ;
			double cos_r = 0 ;
			double sin_a = 0 ;
			double cos_a = 0 ;

			sweep     = _end - _start ;
			abs_sweep = LorlaRel.RTL.__Global.Abs( sweep ) ;
			if( abs_sweep < System.Math.PI / 4 )
				steps = 2 ;
			else if( abs_sweep < System.Math.PI / 2 )
				steps = 4 ;
			else if( abs_sweep < System.Math.PI )
				steps = 8 ;
			else
				steps = 15 ;

			delta = sweep / steps ;
			// The parameter starts a quarter turn past _start, which together with the Y
			// subtraction sets where the arc begins.
			ang   = _start + System.Math.PI / 2 ;
			LorlaRel.RTL.__Global.SinCos( _rotation, ref sin_r, ref cos_r ) ;

			a2   = _axes.X * _axes.X ;
			b2   = _axes.Y * _axes.Y ;
			ab   = b2 * a2 ;
			diff = b2 - a2 ;

			for( i = 0 ; i <= steps ; i++ ) {
				LorlaRel.RTL.__Global.SinCos( ang, ref sin_a, ref cos_a ) ;
				den = a2 + diff * sin_a * sin_a ;
				// With both axes 0, den is 0 and every point falls on the centre instead of
				// dividing by zero. For a circle of radius 5, den is 25 and rad is sqrt(625 / 25)
				// = 5.
				if( den != 0 )
					rad = LorlaRel.RTL.__Global.Sqrt( ab / den ) ;
				else
					rad = 0 ;
				py = rad * ( cos_a * cos_r - sin_a * sin_r ) ;
				px = rad * ( cos_a * sin_r + sin_a * cos_r ) ;
				_ctx.layer.cursors[ _ctx._cursor ].currShape.AddPoint3D(
					__Global.GisPoint3D( _center.X + px, _center.Y - py, _center.Z )
				) ;
				ang = ang + delta ;
			}
		}

		/// <summary>
		/// Adds a point to cursor 0's shape only when both |X| and |Y| are below 1e20, so huge
		/// values from broken elements are dropped silently.
		/// </summary>
		internal static void cAddPoint(
			ref T_abstractContext _ctx ,
			DRAROVEL_Point3D          _ptg
		) {
			if( ( LorlaRel.RTL.__Global.Abs( _ptg.X ) < 1e20 ) && ( LorlaRel.RTL.__Global.Abs( _ptg.Y ) < 1e20 ) )
				_ctx.layer.cursors[ 0 ].currShape.AddPoint3D( _ptg ) ;
		}

		/// <summary>
		/// Storage-path version of cDrawArc with finer steps: 11, 22, 45 or 89, so a full ellipse
		/// gets 90 points. Points pass through cAddPoint and its range filter.
		/// </summary>
		internal static void cDrawArcV8(
			ref T_abstractContext _ctx      ,
			DRAROVEL_Point3D          _center   ,
			DRAROVEL_Point3D          _axes     ,
			double                _rotation ,
			double                _start    ,
			double                _end
		) {
			int    i ;
			int    steps ;
			double sweep, abs_sweep, delta, ang ;
			double px, py, rad, den ;
			double a2, b2, ab, diff ;
			double sin_r = 0 ;
			double cos_r = 0 ;
			double sin_a = 0 ;
			double cos_a = 0 ;

			sweep     = _end - _start ;
			abs_sweep = LorlaRel.RTL.__Global.Abs( sweep ) ;
			if( abs_sweep < System.Math.PI / 4 )
				steps = 11 ;
			else if( abs_sweep < System.Math.PI / 2 )
				steps = 22 ;
			else if( abs_sweep < System.Math.PI )
				steps = 45 ;
			else
				steps = 89 ;

			delta = sweep / steps ;
			ang   = _start + System.Math.PI / 2 ;
			LorlaRel.RTL.__Global.SinCos( _rotation, ref sin_r, ref cos_r ) ;

			a2   = _axes.X * _axes.X ;
			b2   = _axes.Y * _axes.Y ;
			ab   = b2 * a2 ;
			diff = b2 - a2 ;

			for( i = 0 ; i <= steps ; i++ ) {
				LorlaRel.RTL.__Global.SinCos( ang, ref sin_a, ref cos_a ) ;
				den = a2 + diff * sin_a * sin_a ;
				if( den != 0 )
					rad = LorlaRel.RTL.__Global.Sqrt( ab / den ) ;
				else
					rad = 0 ;
				py = rad * ( cos_a * cos_r - sin_a * sin_r ) ;
				px = rad * ( cos_a * sin_r + sin_a * cos_r ) ;
				cAddPoint( ref _ctx, __Global.GisPoint3D( _center.X + px, _center.Y - py, _center.Z ) ) ;
				ang = ang + delta ;
			}
		}

		/// <summary>
		/// Called after each storage-path element. While chainRemaining is above 0 it counts one
		/// component down and keeps the component shape. When the count reaches 0 it unions the
		/// kept shapes and adds the union to the layer, styled from the last component. Any
		/// exception in this work is caught and discarded, so reading goes on with the next
		/// element.
		/// </summary>
		internal static void cEndComplex(
			ref T_abstractContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_Shape    tmp ;
			object        obj ;

			try {
				if( lr.chainRemaining > 0 ) {
					lr.chainRemaining = lr.chainRemaining - 1 ;
					if( lr.cursors[ 0 ].currShape != null )
						lr.complexList.Add( lr.cursors[ 0 ].currShape ) ;

					if( lr.chainRemaining == 0 ) {
						_ctx.shp = _ctx.topo.UnionOnList( lr.complexList ) ;
						if( _ctx.shp != null ) {
							// A complex shape header makes the union a polygon. The temporary
							// polygon is freed after AddShape, so only the added shape remains.
							if( lr.complexShapeType == DRAROVEL_ShapeType.Polygon ) {
								tmp = _ctx.shp.AsPolygon() ;
								_ctx.shpEx = lr.AddShape( tmp ) ;
								obj = tmp ;
								LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
								tmp = ( DRAROVEL_Shape )obj ;
							}
							else
								_ctx.shpEx = lr.AddShape( _ctx.shp ) ;

							if( !lr.IgnoreShapeParams ) {
								if( lr.cursors[ 0 ].currShape != null )
									_ctx.shpEx.Params.Assign( lr.cursors[ 0 ].currShape.Params ) ;

								// complexColor is black by default, so the usual result is an
								// unfilled outline in the header's colour.
								if( lr.complexColor != DRAROVEL_Color.Black ) {
									if( lr.complexShapeType == DRAROVEL_ShapeType.Polygon ) {
										_ctx.shpEx.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid ;
										_ctx.shpEx.Params.Area.Color   = lr.complexColor ;
									}
									else
										_ctx.shpEx.Params.Line.Color = lr.complexColor ;
								}
								else {
									_ctx.shpEx.Params.Area.Pattern      = DRAROVEL_BrushStyle.Clear ;
									_ctx.shpEx.Params.Area.OutlineColor = lr.complexOutlineColor ;
								}
							}

							obj = _ctx.shp ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							_ctx.shp = ( DRAROVEL_Shape )obj ;
						}
					}
				}
			}
			catch( System.Exception ) {
			}
		}

		/// <summary>
		/// Draws a smooth curve through the interior vertices using cubic pieces. Each tangent is a
		/// weighted mean of neighbouring directions. The first two and last two vertices only shape
		/// the tangents, so the curve runs from _pts[2] to _pts[_count - 3]. It always emits 5 *
		/// _count points; 6 vertices give 30.
		/// </summary>
		internal static void cDrawCurve(
			ref T_abstractContext _ctx   ,
			DRAROVEL_Point3D[]        _pts   ,
			int                   _count
		) {
			double[]       dir_x   = null ;
			double[]       dir_y   = null ;
			double[]       seg_len = null ;
			double[]       tan_x   = null ;
			double[]       tan_y   = null ;
			DRAROVEL_Point3D[] res     = null ;
			int            i, j ;
			double         total, step, pos ;
			double         x1, x2, x3, y1, y2, y3 ;

			if( _count < 6 )
				return ;

			total = 0.0 ;
			System.Array.Resize<double>( ref dir_x, 5 * _count ) ;
			System.Array.Resize<double>( ref dir_y, 5 * _count ) ;
			System.Array.Resize<double>( ref seg_len, 5 * _count ) ;
			System.Array.Resize<double>( ref tan_x, 5 * _count ) ;
			System.Array.Resize<double>( ref tan_y, 5 * _count ) ;
			System.Array.Resize<DRAROVEL_Point3D>( ref res, 5 * _count ) ;

			for( i = 0 ; i <= _count - 2 ; i++ ) {
				seg_len[ i ] = LorlaRel.RTL.__Global.Sqrt(
								 ( _pts[ i + 1 ].X - _pts[ i ].X ) * ( _pts[ i + 1 ].X - _pts[ i ].X ) +
								 ( _pts[ i + 1 ].Y - _pts[ i ].Y ) * ( _pts[ i + 1 ].Y - _pts[ i ].Y )
							   ) ;
				// A zero-length segment gets a tiny length and no direction, so later divisions by
				// seg_len stay finite.
				if( seg_len[ i ] == 0 ) {
					seg_len[ i ] = 0.0001 ;
					dir_x[ i ]   = 0 ;
					dir_y[ i ]   = 0 ;
				}
				else {
					dir_x[ i ] = ( _pts[ i + 1 ].X - _pts[ i ].X ) / seg_len[ i ] ;
					dir_y[ i ] = ( _pts[ i + 1 ].Y - _pts[ i ].Y ) / seg_len[ i ] ;
				}

				// Only segments 2 to _count - 4 are drawn, so only they count toward the length to
				// be sampled.
				if( ( i > 1 ) && ( i < _count - 3 ) )
					total = total + seg_len[ i ] ;
			}

			for( i = 2 ; i <= _count - 3 ; i++ ) {
				// Each tangent weights the two neighbouring directions by how much the direction
				// changes on the far side. When both changes are 0 the weights would divide by
				// zero, so a plain average is used.
				if( ( LorlaRel.RTL.__Global.Abs( dir_x[ i + 1 ] - dir_x[ i ] ) == 0 ) &&
					( LorlaRel.RTL.__Global.Abs( dir_x[ i - 1 ] - dir_x[ i - 2 ] ) == 0 )
				  )
					tan_x[ i ] = ( dir_x[ i ] + dir_x[ i - 1 ] ) / 2 ;
				else
					tan_x[ i ] = ( dir_x[ i - 1 ] * LorlaRel.RTL.__Global.Abs( dir_x[ i + 1 ] - dir_x[ i ] ) +
								   dir_x[ i ] * LorlaRel.RTL.__Global.Abs( dir_x[ i - 1 ] - dir_x[ i - 2 ] )
								 ) /
								 ( LorlaRel.RTL.__Global.Abs( dir_x[ i + 1 ] - dir_x[ i ] ) +
								   LorlaRel.RTL.__Global.Abs( dir_x[ i - 1 ] - dir_x[ i - 2 ] )
								 ) ;

				if( ( LorlaRel.RTL.__Global.Abs( dir_y[ i + 1 ] - dir_y[ i ] ) == 0 ) &&
					( LorlaRel.RTL.__Global.Abs( dir_y[ i - 1 ] - dir_y[ i - 2 ] ) == 0 )
				  )
					tan_y[ i ] = ( dir_y[ i ] + dir_y[ i - 1 ] ) / 2 ;
				else
					tan_y[ i ] = ( dir_y[ i - 1 ] * LorlaRel.RTL.__Global.Abs( dir_y[ i + 1 ] - dir_y[ i ] ) +
								   dir_y[ i ] * LorlaRel.RTL.__Global.Abs( dir_y[ i - 1 ] - dir_y[ i - 2 ] )
								 ) /
								 ( LorlaRel.RTL.__Global.Abs( dir_y[ i + 1 ] - dir_y[ i ] ) +
								   LorlaRel.RTL.__Global.Abs( dir_y[ i - 1 ] - dir_y[ i - 2 ] )
								 ) ;
			}

			// The sample step spreads the drawn length over 4 * _count + 3 intervals: 6 vertices
			// give total / 27.
			step = total / ( 5 * _count - ( _count - 4 ) - 1 ) ;
			pos  = step ;
			j    = 0 ;

			for( i = 2 ; i <= _count - 4 ; i++ ) {
				x1 = tan_x[ i ] ;
				x2 = ( 3 * ( _pts[ i + 1 ].X - _pts[ i ].X ) / seg_len[ i ] - 2 * tan_x[ i ] - tan_x[ i + 1 ] ) / seg_len[ i ] ;
				x3 = ( tan_x[ i ] + tan_x[ i + 1 ] - 2 * ( _pts[ i + 1 ].X - _pts[ i ].X ) / seg_len[ i ] ) / ( seg_len[ i ] * seg_len[ i ] ) ;
				y1 = tan_y[ i ] ;
				y2 = ( 3 * ( _pts[ i + 1 ].Y - _pts[ i ].Y ) / seg_len[ i ] - 2 * tan_y[ i ] - tan_y[ i + 1 ] ) / seg_len[ i ] ;
				y3 = ( tan_y[ i ] + tan_y[ i + 1 ] - 2 * ( _pts[ i + 1 ].Y - _pts[ i ].Y ) / seg_len[ i ] ) / ( seg_len[ i ] * seg_len[ i ] ) ;

				res[ j ].X = _pts[ i ].X ;
				res[ j ].Y = _pts[ i ].Y ;
				res[ j ].Z = _pts[ i ].Z ;
				j++ ;

				// Samples each segment at arc-length positions. The j bound leaves room in res for
				// one start point per remaining segment, and the leftover distance carries into
				// the next segment.
				while( ( pos < seg_len[ i ] ) && ( j < 5 * _count - ( _count - i - 1 ) ) ) {
					res[ j ].X = x3 * pos * pos * pos + x2 * pos * pos + x1 * pos + _pts[ i ].X ;
					res[ j ].Y = y3 * pos * pos * pos + y2 * pos * pos + y1 * pos + _pts[ i ].Y ;
					res[ j ].Z = _pts[ i ].Z ;
					j++ ;
					pos = pos + step ;
				}
				pos = pos - seg_len[ i ] ;
			}

			// Any unused slots are filled with the curve's end vertex, so the emitted line ends
			// there.
			for( ; j < 5 * _count ; j++ ) {
				res[ j ].X = _pts[ _count - 3 ].X ;
				res[ j ].Y = _pts[ _count - 3 ].Y ;
				res[ j ].Z = _pts[ _count - 3 ].Z ;
			}

			for( i = 0 ; i <= j - 1 ; i++ )
				cAddPoint( ref _ctx, res[ i ] ) ;
		}

		/// <summary>
		/// Converts a storage-path weight to twips like fGetnDWScale2Cm, but never returns 0:
		/// negative weights give 1, and weight 0 without a viewer gives 0, which is raised to 1.
		/// </summary>
		internal int fGetWeightV8(
			int _weight
		) {
			int res ;

			if( _weight >= 0 ) {
				if( Viewer != null )
					res = Viewer.Ref.PixelsToTwips( _weight + 1 ) ;
				else
					res = ( int )LorlaRel.RTL.__Global.RoundS( _weight * 1440d / 96d ) ;
			}
			else
				res = 1 ;

			if( res == 0 )
				res = 1 ;

			return res ;
		}

		/// <summary>
		/// Same style mapping as fGetnnStyle, used on the storage path.
		/// </summary>
		internal DRAROVEL_PenStyle fGetStyleV8(
			int _num
		) {
			switch( _num ) {
				case 0  : return DRAROVEL_PenStyle.Solid     ;
				case 1  : return DRAROVEL_PenStyle.Dot       ;
				case 2  : return DRAROVEL_PenStyle.Dash      ;
				case 3  : return DRAROVEL_PenStyle.Dash      ;
				case 4  : return DRAROVEL_PenStyle.DashDot   ;
				case 5  : return DRAROVEL_PenStyle.Dash      ;
				case 6  : return DRAROVEL_PenStyle.DashDotDot;
				case 7  : return DRAROVEL_PenStyle.DashDot   ;
				default : return DRAROVEL_PenStyle.Solid     ;
			}
		}

		/// <summary>
		/// Maps storage-path justification codes to label positions. Columns 0..2, 6..8 and 12..14
		/// are left, centre and right, each going Down, Middle, Up; any other code gives
		/// MiddleCenter.
		/// </summary>
		internal DRAROVEL_LabelPosition fGetJustification(
			int _just
		) {
			switch( _just ) {
				case 2  : return DRAROVEL_LabelPosition.UpLeft       ;
				case 1  : return DRAROVEL_LabelPosition.MiddleLeft   ;
				case 0  : return DRAROVEL_LabelPosition.DownLeft     ;
				case 8  : return DRAROVEL_LabelPosition.UpCenter     ;
				case 7  : return DRAROVEL_LabelPosition.MiddleCenter ;
				case 6  : return DRAROVEL_LabelPosition.DownCenter   ;
				case 14 : return DRAROVEL_LabelPosition.UpRight      ;
				case 13 : return DRAROVEL_LabelPosition.MiddleRight  ;
				case 12 : return DRAROVEL_LabelPosition.DownRight    ;
				default : return DRAROVEL_LabelPosition.MiddleCenter ;
			}
		}

		/// <summary>
		/// Decodes each named stream of the given storage. It skips the stream's first 16 bytes,
		/// copies the rest into one shared buffer, passes that through uWBI, and runs cReadAbstract
		/// on the result. Empty streams are skipped, and the layer stream is freed after each one
		/// so the next assignment starts clean.
		/// </summary>
		internal static void readStreams(
			ref T_setupContext           _ctx     ,
			LorlaRel.RTL.TStrings        _names   ,
			global::Internal.DgnStorageHandle             _storage
		) {
			int                    i    ;
			int                    size ;
			System.IO.MemoryStream ms   ;
			System.IO.Stream       strm ;
			object                 obj  ;

			ms = new System.IO.MemoryStream() ;
			try {
				for( i = 0 ; i <= _names.Count - 1 ; i++ ) {
					strm = _ctx.stg.JWBc( _names[ i ], _storage ) ;
					try {
						ms.Position   = 0 ;
						strm.Position = 16 ;
						size = ( int )( LorlaRel.RTL.TStreamExtender.Size( strm ) - strm.Position ) ;
						LorlaRel.RTL.TStreamExtender.CopyFrom( ms, strm, LorlaRel.RTL.TStreamExtender.Size( strm ) - strm.Position ) ;
						try {
							if( size > 0 ) {
								_ctx.layer.stream = _ctx.stg.uWBI( ms ) as DRAROVEL_MemoryStream ;
								_ctx.layer.cReadAbstract() ;
							}
						}
						finally {
							obj = _ctx.layer.stream ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							_ctx.layer.stream = ( DRAROVEL_MemoryStream )obj ;
						}
					}
					finally {
						obj = strm ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						strm = ( System.IO.Stream )obj ;
					}
				}
			}
			finally {
				obj = ms ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				ms = ( System.IO.MemoryStream )obj ;
			}
		}

		/// <summary>
		/// Opens the header stream through DWB1, passes it through uWBI, and reads master units and
		/// origin from it. Both the layer stream and the raw stream are freed afterwards, even when
		/// reading throws.
		/// </summary>
		internal static void readHeader(
			ref T_setupContext _ctx
		) {
			System.IO.Stream strm ;
			object           obj  ;

			strm = _ctx.stg.DWB1() ;
			try {
				_ctx.layer.stream = _ctx.stg.uWBI( strm ) as DRAROVEL_MemoryStream ;
				_ctx.layer.cReadMasterUnits() ;
			}
			finally {
				obj = _ctx.layer.stream ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				_ctx.layer.stream = ( DRAROVEL_MemoryStream )obj ;
				obj = strm ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				strm = ( System.IO.Stream )obj ;
			}
		}

		/// <summary>
		/// Creates one sublayer per level-table entry, in table order, so SubLayers[i] and
		/// levels[i] match and levelIndex maps each levelId to i. Each sublayer is named from the
		/// level name or "Level &lt;id&gt;", is active unless the level is hidden, and takes its
		/// symbology from the level's element colour, style and weight.
		/// </summary>
		internal static void buildSubLayers(
			ref T_setupContext _ctx
		) {
			DRAROVEL_LayerDGN            lr ;
			DRAROVEL_LayerSublayerVector sub ;
			DRAROVEL_Color               bck ;
			DRAROVEL_Color               col ;
			byte                     cR, cG, cB, bR, bG, bB ;
			int                      i ;

			lr = _ctx.layer ;
			// Any existing sublayers are kept, so the new ones append after them.
			if( lr.SubLayers == null )
				lr.SubLayers = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>( false ) ;

			for( i = 0 ; i <= ( lr.levels == null ? 0 : lr.levels.Length ) - 1 ; i++ ) {
				sub = new DRAROVEL_LayerSublayerVector() ;
				if( !LorlaRel.RTL.__Global.IsStringEmpty( lr.levels[ i ].levelName ) ) {
					sub.Name = lr.levels[ i ].levelName ;
					if( !LorlaRel.RTL.__Global.IsStringEmpty( lr.levels[ i ].levelDescription ) )
						sub.Caption = lr.levels[ i ].levelDescription ;
					else
						sub.Caption = lr.levels[ i ].levelName ;
				}
				else {
					sub.Name    = LorlaRel.RTL.__Global.Format( "Level %d", new object[] { lr.levels[ i ].levelId } ) ;
					sub.Caption = sub.Name ;
				}

				sub.Active = !lr.levels[ i ].flagIsHidden ;
				sub.Viewer = lr.Viewer ;
				sub.SupportedShapes = DRAROVEL_ShapeType.Point      |
									  DRAROVEL_ShapeType.MultiPoint |
									  DRAROVEL_ShapeType.Arc        |
									  DRAROVEL_ShapeType.Polygon    ;
				sub.Params.Assign( lr.Params ) ;
				sub.IgnoreShapeParams = lr.IgnoreShapeParams ;
				sub.UseParentParams   = false ;
				sub.ParentLayer       = lr ;
				lr.SubLayers.Add( sub ) ;
				lr.levelIndex.Add( ( int )lr.levels[ i ].levelId, i ) ;

				if( lr.Viewer != null )
					bck = lr.Viewer.Ref.Color ;
				else
					bck = DRAROVEL_Color.Black ;

				col = lr.fGetLineColor( ( int )lr.levels[ i ].elmColor ) ;
				cR = col.R ;
				cG = col.G ;
				cB = col.B ;
				bR = bck.R ;
				bG = bck.G ;
				bB = bck.B ;
				// A level colour within 16 of the background on every channel is XOR-ed with it so
				// the sublayer stays visible; on black this returns the colour unchanged.
				if( ( LorlaRel.RTL.__Global.Abs( bR - cR ) < 16 ) &&
					( LorlaRel.RTL.__Global.Abs( bG - cG ) < 16 ) &&
					( LorlaRel.RTL.__Global.Abs( bB - cB ) < 16 )
				  )
					col = DRAROVEL_Color.FromRGB( ( byte )( cR ^ bR ), ( byte )( cG ^ bG ), ( byte )( cB ^ bB ) ) ;

				sub.Params.Marker.SmartSize   = 0 ;
				sub.Params.Marker.Color       = col ;
				sub.Params.Marker.Size        = 1 ;
				sub.Params.Line.Color         = col ;
				sub.Params.Line.Style         = lr.fGetnnStyle( lr.levels[ i ].elmStyle ) ;
				sub.Params.Line.Width         = lr.fGetnDWScale2Cm( ( int )lr.levels[ i ].elmWeight ) ;
				sub.Params.Area.Color         = col ;
				sub.Params.Area.OutlineColor  = col ;
				sub.Params.Area.OutlineStyle  = sub.Params.Line.Style ;
				sub.Params.Ground             = DRAROVEL_3DGroundType.AboveZero ;
				sub.Params.Labels.Alignment   = DRAROVEL_LabelAlignment.LeftJustify ;
				sub.Params.Labels.Allocator   = false ;
				sub.Params.Labels.Duplicates  = true ;
				sub.Params.Labels.Color       = sub.Params.Marker.Color ;
				sub.Params.Labels.FontColor   = sub.Params.Marker.Color ;
				sub.Params.Labels.Position    = DRAROVEL_LabelPosition.UpRight ;
				sub.Params.Labels.SmartSize   = 0 ;
				sub.Params.Labels.Field       = "DGN_LABEL" ;
			}
		}

		/// <summary>
		/// Copies the 768-byte built-in palette from __Global.IRF into colorTable.
		/// </summary>
		internal static void initColorTable(
			ref T_setupContext _ctx
		) {
			int i ;

			for( i = 0 ; i <= 767 ; i++ )
				_ctx.layer.colorTable[ i ] = __Global.IRF[ i ] ;
		}

		/// <summary>
		/// Reads the range block at the start of a flat-path element body: minimum X, Y, Z and then
		/// maximum X, Y, Z, each with its top bit flipped. Z is read only to move past it. The
		/// range widens last_ext. Bodies under 32 bytes, and every element of a cell library, are
		/// skipped.
		/// </summary>
		internal static void updateExtent(
			ref T_extentContext _ctx
		) {
			DRAROVEL_LayerDGN lr = _ctx.layer ;
			DRAROVEL_Extent   ext ;

			if( ( lr.elmSize >= 32 ) && !lr.isCellLibrary ) {
				lr.bufPos = 0 ;
				ext = new DRAROVEL_Extent() ;
				ext.XMin = lr.fReadUorX( true ) ;
				ext.YMin = lr.fReadUorY( true ) ;
				lr.fReadUorZ( true ) ;
				ext.XMax = lr.fReadUorX( true ) ;
				ext.YMax = lr.fReadUorY( true ) ;
				lr.fReadUorZ( true ) ;
				_ctx.last_ext = __Global.GisMaxExtent( ext, _ctx.last_ext ) ;
			}
		}

		/// <summary>
		/// Singleton factory that reports this layer type and creates new DGN layers.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			public static readonly DRAROVEL_LayerDGN.MetaClass Instance ;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new DRAROVEL_LayerDGN.MetaClass() ;
			}

			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerDGN ) ;
			}

			public override object @new()
			{
				return new DRAROVEL_LayerDGN() ;
			}
		}
	}
}
