/*
 * Reads and writes a shapefile layer built from a geometry (.shp) file, an optional record index
 * (.shx), an attribute table (.dbf), and companion projection, code page, field and R-tree files
 * whose paths all come from the layer path. setUp opens these files and turns the SHP header type
 * code into the supported shapes and dimensions. Cursor iteration then reads records by ordinal
 * through the SHX, or one after another through the SHP, rebuilding reusable shape objects kept
 * per cursor in cursorShpTab, and falls back to shapes held by the base layer. Import writes
 * everything to temporary files and swaps them in through swapSavedFiles, merge appends to the
 * files in place, and direct write streams shapes between InitializeDirectWrite and
 * FinalizeDirectWrite.
 */
namespace LorlaRel.RENNORIX {
    using System ;
    using System.Drawing ;

    /// <summary>
    /// ArcView Shape layers.
    /// </summary>
    public class DRAROVEL_LayerSHP : DRAROVEL_LayerVector
    {
        #region private

        /// <summary>
        /// Open geometry file. setUp creates it in Read mode when it is null. Import and merge free
        /// it before the files on disk are replaced, and InitializeDirectWrite reopens it in Create
        /// mode.
        /// </summary>
        internal DRAROVEL_FileSHP             oSHP          ;
        /// <summary>
        /// Index file giving the SHP offset of each record by ordinal. It stays null when no SHX
        /// exists on disk, and then cursorNext, GetShape and GetLastUid use their sequential or
        /// scanning paths instead.
        /// </summary>
        internal DRAROVEL_FileSHX             oSHX          ;
        /// <summary>
        /// Attribute table. Field reads go through it under the thread lock, and the writers add
        /// one DBF record per shape they write.
        /// </summary>
        internal DRAROVEL_FileDBF             oDBF          ;
        /// <summary>
        /// Cached last uid. setUp resets it to -1 so GetLastUid scans again when there is no SHX.
        /// GetNewUid increments it. In direct write it holds the record number of the next shape.
        /// </summary>
        internal long                     newUid        ;
        /// <summary>
        /// Once set, every record whose dimension is XYZM is read as XYZ without running
        /// shpDetectDimension again.
        /// </summary>
        internal bool                     isAvModXYZ    ;
        /// <summary>
        /// True until the first XYZM record has been measured by shpDetectDimension. That first
        /// result then sets the layer's supported and default dimension.
        /// </summary>
        internal bool                     checkAvModXYZ ;
        /// <summary>
        /// Set in setUp from the IgnoreHeaderShapeType metadata flag. When true, every XYZM record
        /// is measured on its own instead of trusting the header, and isAvModXYZ is never set.
        /// </summary>
        internal bool                     useUnknown    ;
        /// <summary>
        /// Allows a single log message for the forced XYZ mode. It is cleared after the first
        /// message.
        /// </summary>
        internal bool                     MsgAvModXYZ   ;

        /// <summary>
        /// Per cursor state of the layer.
        /// </summary>
        public struct T_cursorShp
        {
            /// <summary>Cursor is in use.</summary>
            public bool                   curInUse      ;
            /// <summary>Current shape.</summary>
            public DRAROVEL_Shape             curShape      ;
            /// <summary>Reusable point shape.</summary>
            public DRAROVEL_ShapePoint        curShapePoint ;
            /// <summary>Reusable arc shape.</summary>
            public DRAROVEL_ShapeArc          curShapeArc   ;
            /// <summary>Reusable polygon shape.</summary>
            public DRAROVEL_ShapePolygon      curShapePolygon ;
            /// <summary>Reusable multipoint shape.</summary>
            public DRAROVEL_ShapeMultiPoint   curShapeMultipoint ;
            /// <summary>Reusable multipatch shape.</summary>
            public DRAROVEL_ShapeMultiPatch   curShapeMultiPatch ;
            /// <summary>Type of the last read shape.</summary>
            public DRAROVEL_ShapeType         curShapeType  ;
        } ;

        /// <summary>
        /// Per-cursor state, indexed by the number that base.cursorOpen returns. Because
        /// T_cursorShp is a struct, every change is made through cursorShpTab[i].field. A copy
        /// taken into a local variable would change only that copy and leave the array as it was.
        /// </summary>
        internal T_cursorShp[] cursorShpTab                ;
        #endregion

        /// <inheritdoc/>
        protected internal override int fget_CodePage()
        {
            // A positive explicit code page wins. The constructor sets FCodePage to 65001, so this
            // branch is taken unless something later sets a value of zero or below.
            int cp = FCodePage ;
            if ( cp > 0 ) return cp ;

            // The metadata key supplies a global default. The 0 passed here means "not
            // configured", and the next step then defers to the base layer.
            cp = __Global.GisMetadataAsInteger( "DRAROVEL_LayerSHP.DefaultCodePage", 0 ) ;
            if ( cp == 0 )
                cp = base.fget_CodePage() ;

            return cp ;
        }

        /// <summary>
        /// DBF path.
        /// </summary>
        protected internal virtual String fget_PathDBF()
        {
            // The .dbf extension is appended to the result of GetPathNoExt(Path). The SHX, PRJ and
            // CPG paths below are built the same way.
            return __Global.GetPathNoExt( Path ) + getFileExtDBF() ;
        } // fget_PathDBF

        /// <inheritdoc/>
        protected internal override string fget_Path()
        {
            // Passes straight through to the base path. PathSHP reads this value, so the SHP path
            // is exactly the layer path.
            return base.fget_Path() ;
        } // fget_Path

        /// <summary>
        /// SHX path.
        /// </summary>
        protected internal virtual String fget_PathSHX()
        {
            return __Global.GetPathNoExt( Path ) + getFileExtSHX() ;
        } // fget_PathSHX

        /// <summary>
        /// PRJ path.
        /// </summary>
        protected internal virtual String fget_PathPRJ()
        {
            return __Global.GetPathNoExt( Path ) + getFileExtPRJ() ;
        } // fget_PathPRJ

        /// <inheritdoc/>
        protected internal override String fget_PathFLD()
        {
            // Unlike DBF, SHX, PRJ and CPG, the FLD path is appended to the full SHP path, so a
            // layer path ending in ".shp" gets ".shp.fld".
            return PathSHP + getFileExtFLD() ;
        } // fget_PathFLD

        /// <summary>
        /// CPG path.
        /// </summary>
        protected internal virtual String fget_PathCPG()
        {
            return __Global.GetPathNoExt( Path ) + getFileExtCPG() ;
        } // fget_PathCPG

        /// <inheritdoc/>
        protected internal override String fget_PathRTree()
        {
            // Also appended to the full SHP path, ".shp.rtree", and then passed through
            // ExpandForcedRTreePath, whose result is the path used.
            return __Global.ExpandForcedRTreePath( PathSHP + ".rtree" ) ;
        } // fget_PathRTree

        /// <summary>
        /// Extensions of a layer.
        /// </summary>
        /// <returns>
        ///   Extension;
        /// </returns>
        protected internal virtual String getFileExtDBF()
        {
            // Overridable so that a subclass can change the companion extensions. Build and
            // InitializeDirectWrite call these methods instead of literals.
            return ".dbf" ;
        } // getFileExtDBF

        /// <summary>
        /// Extensions of a layer.
        /// </summary>
        /// <returns>
        ///   Extension;
        /// </returns>
        protected internal virtual String getFileExtSHX()
        {
            return ".shx" ;
        } // getFileExtSHX

        /// <summary>
        /// Extension of a layer.
        /// </summary>
        /// <returns>
        ///   Extension;
        /// </returns>
        protected internal virtual String getFileExtPRJ()
        {
            return ".prj" ;
        } // getFileExtPRJ

        /// <summary>
        /// Extension of a layer.
        /// </summary>
        /// <returns>
        /// Extension;
        /// </returns>
        protected internal virtual String getFileExtFLD()
        {
            return ".fld" ;
        } // getFileExtFLD

        /// <summary>
        /// Extension of a layer.
        /// </summary>
        /// <returns>
        ///   Extension;
        /// </returns>
        protected internal virtual String getFileExtCPG()
        {
            return ".cpg" ;
        } // getFileExtCPG

        /// <summary>
        /// Read specific record from SHP file.
        /// </summary>
        /// <param name="offset">
        ///   offset in SHP file
        /// </param>
        /// <param name="cursor">
        ///    cursor number
        /// </param>
        internal void intShpReadRecord( long offset,
                                        int  cursor
                                      )
        {
            // Reads the record at the current SHP position for this cursor, so callers must set
            // oSHP.Position first (from an SHX offset), or rely on the position reached after the
            // previous read.
            DRAROVEL_RecordSHP record = new DRAROVEL_RecordSHP() ;
            long uid ;
            // The record's own type is kept for this cursor. cursorNext reads it afterward and
            // retries when it is Unknown.
            oSHP.ReadRecord( ref record, cursor ) ;

            // shapes types can vary if different than main file type
            cursorShpTab[cursor].curShapeType = record.ShapeType ;

            // Only records tagged XYZM are checked. Their real content may have no M block, or no
            // Z block either.
            if ( record.Dimension == DRAROVEL_DimensionType.XYZM ) {
                if ( isAvModXYZ ) {
                    // a signature of an 'Avenue modifed file'; no M dimension
                    record.Dimension = DRAROVEL_DimensionType.XYZ ;
                } else if ( useUnknown || checkAvModXYZ ) {
                    // Measures the dimension from the content length. With useUnknown set this
                    // happens for every XYZM record; otherwise it happens only for the first one.
                    record.Dimension = shpDetectDimension( record.Contents, record.ShapeType, record.ContentLength ) ;
                    // The first measured XYZM record decides the dimension for the whole layer. If
                    // it turns out not to be XYZM and useUnknown is off, isAvModXYZ is set, so
                    // later records take the fast branch above.
                    if ( checkAvModXYZ ) {
                        checkAvModXYZ = false ;
                        DRAROVEL_DimensionType dim = record.Dimension ;
                        this.FSupportedDimensions = dim ;
                        DefaultDimension = record.Dimension ;
                        if ( ! useUnknown && ( record.Dimension != DRAROVEL_DimensionType.XYZM ) )
                            isAvModXYZ = true ;
                    } // if
                    // Logs once per layer instance, naming the class and the file path, the first
                    // time a header claiming XYZM is overruled.
                    if ( MsgAvModXYZ && ( record.Dimension != DRAROVEL_DimensionType.XYZM ) ) {
                        MsgAvModXYZ = false ;
                        DRAROVEL_Logger.AsMessage( __Global.GetClassName(this) + " improper XYZM file detected, forced XYZ mode:",
                                               Path
                                             ) ;
                    } // if
                } // if
            } // if

            // A negative offset means "use the record number stored in the file". Callers in this
            // class pass the SHX ordinal, so uid equals the record's index.
            if ( offset < (long)0 )
                uid = record.RecordNumber ;
            else
                uid = offset ;

            // Each shape family reuses the cursor's preallocated shape object through Recreate
            // over the raw record contents, instead of allocating a new shape for each record.
            switch ( record.ShapeType ) {
                case DRAROVEL_ShapeType.Point : // 1, 11, 21
                    cursorShpTab[cursor].curShapePoint.Recreate(
                        default( DRAROVEL_Shape ), record.Contents,
                        true,
                        uid,
                        this,
                        record.Dimension
                    ) ;
                    // The value returned by getEdited, not the raw recreated shape, becomes the
                    // cursor's current shape. The same holds for each case below.
                    cursorShpTab[cursor].curShape = getEdited( cursorShpTab[cursor].curShapePoint ) ;
                    break ;
                case DRAROVEL_ShapeType.MultiPoint : // 8, 18, 28
                    cursorShpTab[cursor].curShapeMultipoint.Recreate(
                        default( DRAROVEL_Shape ), record.Contents,
                        true,
                        uid,
                        this,
                        record.Dimension
                    ) ;
                    cursorShpTab[cursor].curShape = getEdited( cursorShpTab[cursor].curShapeMultipoint ) ;
                    break ;
                case DRAROVEL_ShapeType.Arc : // 3, 13, 23
                    cursorShpTab[cursor].curShapeArc.Recreate(
                        default( DRAROVEL_Shape ), record.Contents,
                        true,
                        uid,
                        this,
                        record.Dimension
                    ) ;
                    cursorShpTab[cursor].curShape = getEdited( cursorShpTab[cursor].curShapeArc ) ;
                    break ;
                case DRAROVEL_ShapeType.Polygon : // 5, 15, 25
                    cursorShpTab[cursor].curShapePolygon.Recreate(
                        default( DRAROVEL_Shape ), record.Contents,
                        true,
                        uid,
                        this,
                        record.Dimension
                    ) ;
                    cursorShpTab[cursor].curShape = getEdited( cursorShpTab[cursor].curShapePolygon ) ;
                    break ;
                case DRAROVEL_ShapeType.MultiPatch : // 31
                    cursorShpTab[cursor].curShapeMultiPatch.Recreate(
                        default( DRAROVEL_Shape ), record.Contents,
                        true,
                        uid,
                        this,
                        record.Dimension
                    ) ;
                    cursorShpTab[cursor].curShape = getEdited( cursorShpTab[cursor].curShapeMultiPatch ) ;
                    break ;
                default:
                    // Unsupported types leave curShape untouched. cursorNext and GetShape null it
                    // before calling here, so it stays null, and cursorNext then uses the Unknown
                    // type to skip ahead.
                    cursorShpTab[cursor].curShapeType = DRAROVEL_ShapeType.Unknown ;
                    break ;
            } // switch
        } // intShpReadRecord

        /// <summary>
        /// Single iteration to detect a shape Dimension in SHP files.
        /// </summary>
        /// <param name="_buf">
        /// Binary buffer of contents.
        /// </param>
        /// <param name="_type">
        /// Shape type.
        /// </param>
        /// <param name="_length">
        /// Content length (in 16-bit words).
        /// </param>
        /// <returns>
        /// Dimension for a shape.
        /// </returns>
        internal DRAROVEL_DimensionType shpDetectDimension(
            DRAROVEL_Bytes _buf,
            DRAROVEL_ShapeType _type,
            int _length
        )
        {
            // Lengths are in bytes. realLenNoM is the content size after the leading 4-byte shape
            // type, derived from a length given in 16-bit words.
            int realLenNoM ;  // real data len of the content
            int minLenPlus ;  // data len of XY content
            long tlen      ;  // len of Z values
            bool hasm      ;
            bool hasz      ;
            DRAROVEL_DimensionType dim = DRAROVEL_DimensionType.XYZM ;

            // Example: a Point record with content length 18 words gives 18*2-4 = 32 bytes.
            realLenNoM = _length * 2 - 4 ;
            tlen = 0 ;
            // For each type, minLenPlus is the XY-only size and tlen is the size of the Z block.
            // Anything past minLenPlus counts as Z, and anything past minLenPlus+tlen counts as M.
            switch( _type ) {
                case DRAROVEL_ShapeType.Point      :
                    // Point example: with 32 bytes, 32 > 16 gives hasz and 32 > 24 gives hasm, so
                    // XYZM. With 24 bytes, hasz holds but 24 > 24 fails, so XYZ. With 16 bytes the
                    // result is XY.
                    tlen = 8 ;
                    minLenPlus = 16 ;
                    break ;
                case DRAROVEL_ShapeType.MultiPoint :
                    // The count stored at buffer offset 32 sizes both the 8-byte-per-value Z block
                    // and the 16-byte-per-value XY block.
                    tlen = 8 * _buf.ReadInt32( 32 ) ;
                    minLenPlus = 36 + 16  * ( _buf.ReadInt32( 32 ) + 1 ) ;
                    break ;
                case DRAROVEL_ShapeType.Arc        :
                case DRAROVEL_ShapeType.Polygon    :
                    // Arc example: with 1 at offset 32 and 4 at offset 36, tlen = 32 and
                    // minLenPlus = 36+8+80 = 124. A length of 124 gives XY, 156 gives XYZ (156 >
                    // 124 but not > 156), and 188 gives XYZM.
                    tlen = 8 * _buf.ReadInt32( 36 ) ;
                    minLenPlus = 36 + 4 * ( _buf.ReadInt32( 32 ) + 1 ) + 16 * ( _buf.ReadInt32( 36 ) + 1 ) ;
                    break ;
                case DRAROVEL_ShapeType.MultiPatch :
                    tlen = 8*_buf.ReadInt32(36);
                    // Same as Arc, except the count at offset 32 is charged 8 bytes per entry
                    // instead of 4.
                    minLenPlus = 36 + 8  * ( _buf.ReadInt32( 32 ) + 1 ) + 16 * ( _buf.ReadInt32( 36 ) + 1 ) ;
                    break ;
                default:
                    // For other types minLenPlus equals the real length and tlen stays 0, so hasz
                    // and hasm are both false and the result is XY.
                    minLenPlus = realLenNoM ;
                    break ;
            }

            hasz  = ( realLenNoM > minLenPlus ) ;
            hasm  = ( realLenNoM > ( minLenPlus + tlen ) ) ;
            // The checks are applied in order, so a missing Z overrides a missing M and the result
            // becomes XY.
            if ( !hasm )
                dim = DRAROVEL_DimensionType.XYZ ;
            if ( !hasz )
                dim = DRAROVEL_DimensionType.XY ;

            return dim ;
        } // shpDetectDimension

        /// <summary>
        /// Check how many chars are permissible in field names
        /// (10 or 11).
        /// </summary>
        /// <returns>
        /// Maximum length of field name.
        /// </returns>
        internal int useNameOf11CharsMax()
        {
            int def ;

            // Setting SafeFieldName to true allows 11-character field names. Otherwise the limit
            // is 10. The value feeds PrepareExportFieldNames in Build, import, merge and direct
            // write.
            if ( __Global.GisMetadataAsBoolean( "DRAROVEL_LayerSHP.SafeFieldName", false ) )
                def = 11 ;
            else
                def = 10 ;

            return def ;
        } // useNameOf11CharsMax

        #region DRAROVEL_LayerVector
        /// <inheritdoc/>
        protected internal override object getFieldInternal(
          long _uid,
          string _name,
          int _cursor
        )
        {
            // The cursor argument is ignored. The DBF is read by uid and field name, with -1 in
            // the index slot, whereas getBindedFieldInternal passes an empty name and a field
            // index.
            lockThread() ;
            try {
                  return ((DRAROVEL_FileDBF)oDBF).GetField(_uid, _name, -1 );
            } finally {
                  unlockThread() ;
            }
        } // getFieldInternal

        /// <inheritdoc/>
        protected internal override object getBindedFieldInternal(
          object _shape,
          int _field,
          int _cursor
        )
        {
            lockThread() ;
            try {
                  // Only a DRAROVEL_Shape supplies a uid for the DBF lookup. Any other object, or
                  // null, yields the Unassigned value instead of throwing.
                  DRAROVEL_Shape shp = _shape as DRAROVEL_Shape ;
                  if ( shp != null )
                    return ((DRAROVEL_FileDBF)oDBF).GetField(shp.Uid, "", _field );
                  else
                    return LorlaRel.RTL.__Global.Unassigned() ;
            } finally {
                  unlockThread() ;
            }
        } // getBindedFieldInternal

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            int i ;
            int count ;

            // The base setup runs before the files are opened.
            base.setUp() ;

            // newUid is reset to -1 so that a later GetLastUid without an SHX rescans the layer
            // after every (re)setup.
            useUnknown = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerSHP.IgnoreHeaderShapeType", false ) ;
            newUid = -1 ;

            // The SHP is created only when missing. Save paths free oSHP before calling setUp
            // again, so that call opens the freshly swapped file.
            if ( oSHP == null )
                oSHP = new DRAROVEL_FileSHP( PathSHP, DRAROVEL_StreamMode.Read, FOnRead, FOnWrite ) ;

            // Cursors that were opened before this (re)setup get matching cursors on the new file
            // object, because cursorOpen only opened them on the previous one.
            count = ( cursorShpTab != null ) ? cursorShpTab.Length : 0 ;
            for ( i = 0 ; i < count ; i++ )
                if ( cursorShpTab[i].curInUse )
                    oSHP.CursorOpen( i ) ;

            // The header is read through cursor 0. It provides the layer extent and the numeric
            // type code switched on below.
            oSHP.ReadHeader( 0 ) ;
            Extent3D = oSHP.Extent ;

            // The type code selects both the shape family and the dimension: 1, 3, 5 and 8 are XY,
            // 11, 13, 15 and 18 are XYZM, 21, 23, 25 and 28 are XYM, and 31 is MultiPatch XYZM.
            // Other codes leave both at their defaults.
            switch ( oSHP.ShapeType ) {
                case 1 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Point ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XY ;
                    break ;
                case 11 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Point ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;
                    break ;
                case 21 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Point ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYM ;
                    break ;
                case 3 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Arc ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XY ;
                    break ;
                case 13 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Arc ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;
                    break ;
                case 23 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Arc ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYM ;
                    break ;
                case 5 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Polygon ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XY ;
                    break ;
                case 15 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Polygon ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;
                    break ;
                case 25 :
                    FSupportedShapes     = DRAROVEL_ShapeType.Polygon ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYM ;
                    break ;
                case 8 :
                    FSupportedShapes     = DRAROVEL_ShapeType.MultiPoint ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XY ;
                    break ;
                case 18 :
                    FSupportedShapes     = DRAROVEL_ShapeType.MultiPoint ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;
                    break ;
                case 28 :
                    FSupportedShapes     = DRAROVEL_ShapeType.MultiPoint ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYM ;
                    break ;
                case 31 :
                    FSupportedShapes     = DRAROVEL_ShapeType.MultiPatch ;
                    FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;
                    break ;
                default :
                    FSupportedShapes     = default( DRAROVEL_ShapeType ) ;
                    FSupportedDimensions = default( DRAROVEL_DimensionType ) ;
                    break ;
            } // switch

            // The SHX is optional. Without one, oSHX is set to null, and record access falls back
            // to the sequential paths in cursorNext, GetShape and GetLastUid.
            if ( __Global.SafeFileExists( PathSHX ) ) {
                if ( oSHX == null )
                    oSHX = new DRAROVEL_FileSHX( PathSHX, DRAROVEL_StreamMode.Read, FOnRead, FOnWrite ) ;

                count = ( cursorShpTab != null ) ? cursorShpTab.Length : 0 ;
                for ( i = 0 ; i < count ; i++ )
                    if ( cursorShpTab[i].curInUse )
                        oSHX.CursorOpen( i ) ;

                oSHX.ReadHeader( 0 ) ;
            } else {
                oSHX = null ;
            } // if

            // The DBF receives this layer, which it is given alongside the path.
            if ( oDBF == null )
                oDBF = new DRAROVEL_FileDBF( PathDBF, this, DRAROVEL_StreamMode.Read, FOnRead, FOnWrite ) ;

            // CodePage is reassigned from __Global.XNP, given the CPG path and the current code
            // page.
            CodePage = __Global.XNP(PathCPG,CodePage) ;

            // The coordinate system is taken from the PRJ file.
            SetCSByWKTFile( PathPRJ ) ;

            // The file age is recorded only when the SHP exists.
            if(__Global.SafeFileExists(PathSHP)) {
                FAge = __Global.GisFileAge( PathSHP ) ;
            } // if

            FFileInfo = "ArcView Shape Files (SHP)" ;

            // XYM counts as 3D as well, so a layer with any of the XYZ, XYM or XYZM bits set gets
            // the " 3D" suffix in its file info.
            if ( ( ( DRAROVEL_DimensionType.XYZ  & SupportedDimensions ) != 0 ) ||
                 ( ( DRAROVEL_DimensionType.XYM  & SupportedDimensions ) != 0 ) ||
                 ( ( DRAROVEL_DimensionType.XYZM & SupportedDimensions ) != 0 )
               )
                FFileInfo += " 3D" ;
        } // setUp

        /// <inheritdoc/>
        protected internal override int cursorOpen()
        {
            lockThread() ;
            try {
                // The base class hands out the cursor number. The table grows to res+1 only when
                // that number is past its end, so reused low numbers keep their slot.
                int res = base.cursorOpen() ;
                int count = ( cursorShpTab != null ) ? cursorShpTab.Length : 0 ;
                if ( res >= count )
                    Array.Resize( ref cursorShpTab, res + 1 ) ;
                cursorShpTab[res].curInUse = true ;

                // Each cursor owns one reusable shape per family. intShpReadRecord recreates these
                // objects in place for every record it reads.
                cursorShpTab[res].curShapePoint = new DRAROVEL_ShapePoint ( default( DRAROVEL_Shape ), null, false, -1, null ) ;
                cursorShpTab[res].curShapeMultipoint = new DRAROVEL_ShapeMultiPoint ( default( DRAROVEL_Shape ), null, false, -1, null ) ;
                cursorShpTab[res].curShapeArc = new DRAROVEL_ShapeArc  ( default( DRAROVEL_Shape ), null, false, -1, null ) ;
                cursorShpTab[res].curShapePolygon = new DRAROVEL_ShapePolygon  ( default( DRAROVEL_Shape ), null, false, -1, null ) ;
                cursorShpTab[res].curShapeMultiPatch = new DRAROVEL_ShapeMultiPatch  ( default( DRAROVEL_Shape ), null, false, -1, null ) ;

                // The file objects keep their own per-cursor position, so the same cursor number
                // is opened on them. setUp repeats this for cursors that are still in use when it
                // reopens the files.
                if ( oSHP != null )
                    ((DRAROVEL_FileSHP)oSHP).CursorOpen( res ) ;
                if ( oSHX != null )
                    ((DRAROVEL_FileSHX)oSHX).CursorOpen( res ) ;

                return res ;
            } finally {
                  unlockThread() ;
            }
        } // cursorOpen

        /// <inheritdoc/>
        protected internal override void cursorClose(
          int _cursor
        )
        {
            lockThread() ;
            try {
                  // The slot is marked free before its shapes are released.
                  cursorShpTab[_cursor].curInUse = false;

                // FreeObject takes an object by ref, so each field is copied out, released, and
                // the returned value cast back into the struct slot.
                object temp=cursorShpTab[_cursor].curShapePoint; LorlaRel.RTL.__Global.FreeObject(ref temp);cursorShpTab[_cursor].curShapePoint=(DRAROVEL_ShapePoint)temp;
                object temp1=cursorShpTab[_cursor].curShapeMultipoint; LorlaRel.RTL.__Global.FreeObject(ref temp1);cursorShpTab[_cursor].curShapeMultipoint=(DRAROVEL_ShapeMultiPoint)temp1;
                object temp2=cursorShpTab[_cursor].curShapeArc; LorlaRel.RTL.__Global.FreeObject(ref temp2);cursorShpTab[_cursor].curShapeArc=(DRAROVEL_ShapeArc)temp2;
                object temp3=cursorShpTab[_cursor].curShapePolygon; LorlaRel.RTL.__Global.FreeObject(ref temp3);cursorShpTab[_cursor].curShapePolygon=(DRAROVEL_ShapePolygon)temp3;
                object temp4=cursorShpTab[_cursor].curShapeMultiPatch; LorlaRel.RTL.__Global.FreeObject(ref temp4);cursorShpTab[_cursor].curShapeMultiPatch=(DRAROVEL_ShapeMultiPatch)temp4;

                // trim unused cursors from the end
                int count = ( cursorShpTab != null ) ? cursorShpTab.Length : 0 ;
                // Trailing free slots are dropped, walking back from the end. Example: with length
                // 3, slot 2 free and slot 1 in use, the array shrinks to 2 and the loop stops. A
                // free slot 0 below a used slot 1 is kept.
                for ( int i = count - 1 ; i >= 0 ; i-- ) {
                  if ( !cursorShpTab[i].curInUse )
                    Array.Resize( ref cursorShpTab, i ) ;
                  else
                    break ;
                }

                // The base cursor and the file cursors are closed after the table has been
                // trimmed.
                base.cursorClose( _cursor ) ;
                if ( oSHP != null )
                    ((DRAROVEL_FileSHP)oSHP).CursorClose( _cursor ) ;
                if ( oSHX != null )
                    ((DRAROVEL_FileSHX)oSHX).CursorClose( _cursor ) ;
            } finally {
                  unlockThread() ;
            }
        } // cursorClose

        /// <inheritdoc/>
        protected internal override void cursorFirst(
           int           _cursor,
           bool          _viewerCS,
           DRAROVEL_Extent   _extent,
           string        _query,
           DRAROVEL_Shape    _shape,
           string        _de9im,
           bool          _skipDeleted
          )
        {
            lockThread() ;
            try {
                // Clearing the current shape first makes cursorNext begin at record 1, and leaves
                // the cursor at EOF if the extent check below returns early.
                cursorShpTab[_cursor].curShape = null;

                // no need to work if outside extent
                if ( __Global.GisIsNoWorld( _extent ) )
                    return ;

                // The base call records the extent, query, shape, DE-9IM and skip-deleted settings
                // that isInScope and the deleted check in cursorNext use.
                base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted ) ;

                // Buffers are flushed and headers re-read for this cursor so the scan sees data
                // written since the last read.
                if ( oSHP != null ) {
                    ((DRAROVEL_FileSHP)oSHP).FlushBuffer();
                    ((DRAROVEL_FileSHP)oSHP).ReadHeader( _cursor ) ;
                }
                if ( oDBF != null )
                    ((DRAROVEL_FileDBF)oDBF).FlushBuffer();
                if ( oSHX != null ) {
                    ((DRAROVEL_FileSHX)oSHX).FlushBuffer();
                    ((DRAROVEL_FileSHX)oSHX).ReadHeader( _cursor ) ;
                }

                // The first matching shape is loaded right away, so cursorEof is meaningful as
                // soon as cursorFirst returns.
                cursorNext( _cursor ) ;
            } finally {
                  unlockThread() ;
            }
        } // cursorFirst

        /// <inheritdoc/>
        protected internal override void cursorNext(
         int _cursor
        )
        {
            DRAROVEL_RecordSHX  recordSHX ;
            long            tmpOffset ;
            long            nextSHX   ;

            lockThread() ;
            try {
                // tmpOffset remembers the SHX ordinal last tried in this call. A value above 0
                // lets a retry move past a record whose type was unusable even though curShape is
                // null. A value of -1 marks the end of the SHX.
                tmpOffset = 0 ;
                while ( true ) {
                    // A true result from HourglassShake ends the scan with the cursor at EOF.
                    if ( HourglassShake() ) {
                        cursorShpTab[_cursor].curShape = null;
                        break;
                    } // if

                    // The next ordinal follows the uid of the current shape. Example: after shape
                    // 7 the next read is record 8. With no current shape the scan starts at record
                    // 1.
                    if(cursorShpTab[_cursor].curShape != null)
                      nextSHX = cursorShpTab[_cursor].curShape.Uid + 1 ;
                    else
                      nextSHX = 1;
                    if( tmpOffset > 0 )
                        nextSHX = tmpOffset + 1 ;
                    cursorShpTab[_cursor].curShape = null;

                    if ( oSHP != null ) {
                        if ( oSHX != null ) {
                            // Random access through the index: the SHX record gives the byte
                            // offset of ordinal nextSHX in the SHP. Past RecordsCount, tmpOffset
                            // becomes -1 so the retry below stops.
                            if ( nextSHX <= ((DRAROVEL_FileSHX)oSHX).RecordsCount ) {
                                recordSHX = ((DRAROVEL_FileSHX)oSHX).ReadRecord( nextSHX, _cursor ) ;
                                ((DRAROVEL_FileSHP)oSHP).Position = recordSHX.Offset ;
                                tmpOffset = nextSHX ;
                                intShpReadRecord( nextSHX, _cursor ) ;
                            } else
                                tmpOffset = -1 ;
                        } else {
                            // Without an SHX, records are read one after another from wherever the
                            // previous read left the SHP position.
                            if ( ((DRAROVEL_FileSHP)oSHP).Position < ((DRAROVEL_FileSHP)oSHP).Size )
                                intShpReadRecord( nextSHX, _cursor ) ;
                            else
                                ((DRAROVEL_FileSHP)oSHP).Position++ ;
                        } // if
                    } // if

                    // A null shape means either that the file is exhausted or that the record type
                    // was Unknown.
                    if ( cursorShpTab[_cursor].curShape == null ) {
                        // shape was not read properly - try the next one
                        if ( ( oSHP != null ) &&
                             ( cursorShpTab[_cursor].curShapeType == DRAROVEL_ShapeType.Unknown ) &&
                             ( ((DRAROVEL_FileSHP)oSHP).Position < ((DRAROVEL_FileSHP)oSHP).Size ) &&
                             ( tmpOffset >= 0 )
                           )
                            continue ;
                        // From here on the file side is done, and shapes come from the base
                        // layer's own cursor, which is advanced one step per call.
                        tmpOffset = 0 ;

                        if ( !base.cursorEofInternal( _cursor ) ) {
                            cursorShpTab[_cursor].curShape = base.cursorShapeInternal( _cursor ) ;
                            base.cursorNextInternal( _cursor ) ;
                        }

                        // When neither the file nor the base layer has another shape, the cursor
                        // is left at EOF.
                        if ( cursorShpTab[_cursor].curShape == null )
                            return ;
                    } // if

                    // check deleted
                    if ( ( cursorState[_cursor].curSkipDeleted ) && ( cursorShpTab[_cursor].curShape.IsDeleted ) )
                        continue ;

                    // be sure - shape is not filtered
                    if ( isInScope( cursorShpTab[_cursor].curShape, _cursor ) )
                        return ;
                }
            } finally {
                unlockThread() ;
            }
        } // cursorNext

        /// <inheritdoc/>
        protected internal override bool cursorEof(
          int _cursor
        )
        {
            // EOF is defined purely by the cached current shape, which cursorFirst, cursorNext and
            // RevertShapes manage.
            bool result = (  (cursorShpTab[_cursor].curShape) ==(null)  ) ;
            return      result;
        } // cursorEof

        /// <inheritdoc/>
        protected internal override DRAROVEL_Shape cursorShape(
          int _cursor
        )
        {
            DRAROVEL_Shape result ;
            // Once the file side has no current shape, the base layer's cursor shape is returned.
            if ( cursorShpTab[_cursor].curShape != null ) {
                result = cursorShpTab[_cursor].curShape ;
            } else {
                result = base.cursorShape(_cursor);
            }
            return      result;
        } // cursorShape

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // The three file objects are released before the per-cursor reusable shapes, and
            // base.doDestroy runs last.
            object temp =   oSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHP=(DRAROVEL_FileSHP)temp;
            object temp1 =   oSHX;LorlaRel.RTL.__Global.FreeObject(ref temp1);oSHX=(DRAROVEL_FileSHX)temp1;
            object temp2 =   oDBF;LorlaRel.RTL.__Global.FreeObject(ref temp2);oDBF=(DRAROVEL_FileDBF)temp2;

            int count = ( cursorShpTab != null ) ? cursorShpTab.Length : 0 ;
            for ( int i = 0 ; i < count ; i++ ) {
                object temp3 = cursorShpTab[i].curShapePoint;  LorlaRel.RTL.__Global.FreeObject( ref temp3 ) ; cursorShpTab[i].curShapePoint = (DRAROVEL_ShapePoint)( temp3 );
                object temp4 = cursorShpTab[i].curShapeMultipoint;  LorlaRel.RTL.__Global.FreeObject( ref temp4 ) ; cursorShpTab[i].curShapeMultipoint = (DRAROVEL_ShapeMultiPoint)( temp4 );
                object temp5 = cursorShpTab[i].curShapeMultiPatch;  LorlaRel.RTL.__Global.FreeObject( ref temp5 ) ; cursorShpTab[i].curShapeMultiPatch = (DRAROVEL_ShapeMultiPatch)( temp5 );
                object temp6 = cursorShpTab[i].curShapeArc;  LorlaRel.RTL.__Global.FreeObject( ref temp6 ) ; cursorShpTab[i].curShapeArc = (DRAROVEL_ShapeArc)( temp6 );
                object temp7 = cursorShpTab[i].curShapePolygon;  LorlaRel.RTL.__Global.FreeObject( ref temp7 ) ; cursorShpTab[i].curShapePolygon = (DRAROVEL_ShapePolygon)( temp7 );
            }

            base.doDestroy() ;
        } // doDestroy

        /// <summary>
        /// Create an instance of DRAROVEL_LayerSHP.
        /// </summary>
        public DRAROVEL_LayerSHP() : base()
        {
            // Sets the bits 3 in the inherited FSubType.
            FSubType |= 3 ;

            oSHP                    = null ;
            oDBF                    = null ;
            oSHX                    = null ;
            // A positive value here makes fget_CodePage return it without consulting metadata.
            FCodePage               = 65001 ;
            useUnknown              = false ;
            isAvModXYZ              = false ;
            // Both flags start true, so the first XYZM record read triggers a single measurement
            // and at most one log message.
            checkAvModXYZ           = true  ;
            MsgAvModXYZ             = true  ;
        } // DRAROVEL_LayerSHP.Create
        #endregion

        #region public

        /// <inheritdoc/>
        public override  void Build(
            string              _path,
            DRAROVEL_Extent         _extent,
            DRAROVEL_ShapeType      _type,
            DRAROVEL_DimensionType  _dim
        )
        {
            DRAROVEL_FileSHP    lrShp ;
            DRAROVEL_FileDBF    lrDbf ;
            String          path  ;
            String          dbf   ;
            String          prj   ;

            // The base call runs first. Field names are then limited to 10 or 11 characters before
            // the DBF structure is written.
            base.Build( _path, _extent, _type, _dim );

            PrepareExportFieldNames( useNameOf11CharsMax() ) ;

            // The DBF and PRJ paths are derived from the given path, not from the layer's current
            // Path.
            path = __Global.GetPathNoExt( _path ) ;
            dbf  = path + getFileExtDBF() ;
            prj  = path + getFileExtPRJ() ;

            // Build never overwrites: an existing SHP or DBF aborts it with a file-exists error
            // before anything is created.
            if(__Global.SafeFileExists(_path)) throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST),_path,0);
            if(__Global.SafeFileExists(dbf)) throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST),dbf,0);

            lrShp = new DRAROVEL_FileSHP( _path, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
            try {
                ((DRAROVEL_FileSHP)lrShp).Extent = __Global.GisExtent3DFrom2D(_extent) ;
                ((DRAROVEL_FileSHP)lrShp).ShapeType = ((DRAROVEL_FileSHP)lrShp).ShapeTypeToInt( _type, _dim ) ;
                lrShp.WriteHeader() ;

                // The layer extent is read back from the file object after the header has been
                // written.
                Extent3D = ((DRAROVEL_FileSHP)lrShp).Extent ;

                // The new type and dimension are added to the supported sets by a bitwise OR, not
                // assigned over them.
                this.SupportedShapes = FSupportedShapes | _type ;
                this.SupportedDimensions = FSupportedDimensions | _dim ;
            } finally {
                // The SHP is closed in finally, even if writing the header fails.
                object temp = lrShp;LorlaRel.RTL.__Global.FreeObject( ref temp ) ;lrShp=(DRAROVEL_FileSHP)(temp);
            } // finally

            lrDbf = new DRAROVEL_FileDBF( dbf, this,DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
            try {
                // The DBF header is written both before and after WriteStructure.
                // InitializeDirectWrite and MergeLayerEx follow the same order.
                lrDbf.WriteHeader() ;
                lrDbf.WriteStructure() ;
                lrDbf.WriteHeader() ;
            } finally {
                object temp = lrDbf;LorlaRel.RTL.__Global.FreeObject( ref temp ) ;lrDbf=(DRAROVEL_FileDBF)(temp);
            } // finally

            ExportStructureToFLD() ;

            // The PRJ and CPG companions are written last, from the layer's coordinate system and
            // code page. __Global.qNt is given the CPG path and CodePage.
            CS.SaveAsWKTFile( prj ) ;

            __Global.qNt(__Global.GetPathNoExt( _path ) + getFileExtCPG(), CodePage) ;
        } // Build


        /// <summary>
        /// Carries state between ImportLayerEx, fixPolygonWinding and swapSavedFiles. shp_tmp is
        /// the shape currently being exported and may be replaced by fixPolygonWinding.
        /// </summary>
        internal struct T_saveContext
        {
            /// <summary>
            /// The layer whose files are swapped.
            /// </summary>
            public DRAROVEL_LayerSHP layer ;
            /// <summary>
            /// Whether an R-tree temp file was written and must be swapped too.
            /// </summary>
            public bool isrtree ;
            /// <summary>
            /// True when source and target paths match, so the layer is reloaded after the swap.
            /// </summary>
            public bool same_name ;
            /// <summary>
            /// Export copy of the current shape.
            /// </summary>
            public DRAROVEL_Shape shp_tmp ;
        }

        internal static void swapSavedFiles(ref T_saveContext _ctx)
        {
            try {
                // remove backup files
                LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_ctx.layer.PathSHP));
                LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_ctx.layer.PathSHX));
                LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_ctx.layer.PathDBF));
                if (_ctx.isrtree)
                    LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_ctx.layer.PathRTree));
                LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_ctx.layer.PathPRJ));
                // rename current file to backups
                LorlaRel.RTL.__Global.RenameFile(_ctx.layer.PathSHP, __Global.GetBackupName(_ctx.layer.PathSHP));
                LorlaRel.RTL.__Global.RenameFile(_ctx.layer.PathSHX, __Global.GetBackupName(_ctx.layer.PathSHX));
                LorlaRel.RTL.__Global.RenameFile(_ctx.layer.PathDBF, __Global.GetBackupName(_ctx.layer.PathDBF));
                if(__Global.SafeFileExists(_ctx.layer.PathPRJ))
                   LorlaRel.RTL.__Global.RenameFile(_ctx.layer.PathPRJ,__Global.GetBackupName(_ctx.layer.PathPRJ));
                if (_ctx.isrtree)
                    LorlaRel.RTL.__Global.RenameFile(_ctx.layer.PathRTree, __Global.GetBackupName(_ctx.layer.PathRTree));
                // rename temporary files to new ones
                try {
                    // A temporary file that cannot be renamed into place raises a write error
                    // carrying the last system error. The catch below then restores the backups.
                    if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(_ctx.layer.PathSHP), _ctx.layer.PathSHP))
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), _ctx.layer.PathSHP, LorlaRel.RTL.__Global.GetLastError());
                    if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(_ctx.layer.PathSHX), _ctx.layer.PathSHX))
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), _ctx.layer.PathSHX, LorlaRel.RTL.__Global.GetLastError());
                    if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(_ctx.layer.PathDBF), _ctx.layer.PathDBF))
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), _ctx.layer.PathDBF, LorlaRel.RTL.__Global.GetLastError());
                    // The PRJ and CPG are rewritten from the layer's current coordinate system and
                    // code page instead of being copied from temporary files.
                    _ctx.layer.CS.SaveAsWKTFile(_ctx.layer.PathPRJ);
                    __Global.qNt(_ctx.layer.PathCPG, _ctx.layer.CodePage);

                    if (_ctx.isrtree)
                    {
                        if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(_ctx.layer.PathRTree), _ctx.layer.PathRTree))
                            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), _ctx.layer.PathRTree, LorlaRel.RTL.__Global.GetLastError());
                    }
                } catch ( System.Exception ) {
                    // Rollback: every backup is renamed back, and the temporary R-tree is deleted.
                    // The exception is then rethrown, so the caller still sees the failure.
                    LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_ctx.layer.PathSHP), _ctx.layer.PathSHP);
                    LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_ctx.layer.PathSHX), _ctx.layer.PathSHX);
                    LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_ctx.layer.PathDBF), _ctx.layer.PathDBF);
                    LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_ctx.layer.PathPRJ), _ctx.layer.PathPRJ);
                    if (_ctx.isrtree)
                    {
                        LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_ctx.layer.PathRTree), _ctx.layer.PathRTree);
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(_ctx.layer.PathRTree));
                    }
                    throw;
                }
            } finally {
                // When the layer saved over its own files, it drops its items and fields and runs
                // setUp and setUp2 again, so it reads the new files. The R-tree flag is restored
                // and the viewer is redrawn, whether or not the swap succeeded.
                if (_ctx.same_name)
                {
                    // re-open source file is source and target are the same
                    _ctx.layer.Items.Clear();
                    _ctx.layer.Fields.Clear();
                    _ctx.layer.setUp();
                    _ctx.layer.setUp2();
                    _ctx.layer.UseRTree = _ctx.isrtree;
                    if (_ctx.layer.Viewer != null)
                        _ctx.layer.Viewer.Ref.InvalidateWholeMap();
                } // if
            } // finally
        }

        internal static void fixPolygonWinding( ref T_saveContext _ctx, DRAROVEL_Shape _source )
        {
            int nParts ;
            DRAROVEL_Shape bs ;
            int parts ;
            bool test ;
            bool hole ;
            int [] pStatus = null ;
            int [] rStatus = null ;

            // An empty export shape is left as it is.
            if (_ctx.shp_tmp.IsEmpty) return ;

            // A new polygon with the same dimension, layer and fields is built, and each part is
            // copied into it, either forward or backward.
            bs = new DRAROVEL_ShapePolygon( _ctx.shp_tmp.Dimension ) ;
            try {
                bs.Layer = _ctx.shp_tmp.Layer ;
                bs.CopyFields( _ctx.shp_tmp ) ;
                bs.Reset() ;
                bs.Lock( DRAROVEL_Lock.Extent );
                // The extent of the new shape and the projection of the source are locked while
                // the parts are copied. Both are unlocked in finally.
                _ctx.shp_tmp.Lock( DRAROVEL_Lock.Projection );

                // The two status arrays are filled per part. Entry 1 in rStatus marks a part as a
                // hole, and entry 1 in pStatus swaps which case is reversed.
                DRAROVEL_GeometryFactory.GisPolygonPartsStatus( _ctx.shp_tmp, ref pStatus, ref rStatus ) ;

                nParts = _ctx.shp_tmp.GetNumParts();
                for ( int partIndex = 0 ; partIndex < nParts ; partIndex++ ) {
                    bs.AddPart();
                    // When test is true, the part's points are copied from last to first. Part 0
                    // is reversed when it is not a hole. A later part with pStatus 1 is reversed
                    // when it is a hole. Any other part is reversed when it is not a hole.
                    hole = rStatus[partIndex] == 1 ;
                    if ( partIndex == 0 )
                        test = !hole ;
                    else if ( pStatus[ partIndex ] == 1 )
                        test = hole ;
                    else
                        test = !hole ;

                    // parts holds the index of the last point in the part, one less than its size.
                    parts = _ctx.shp_tmp.GetPartSize( partIndex ) - 1 ;
                    if ( !test ) {
                        for ( int pointIndex = 0 ; pointIndex <= parts ; pointIndex++ )
                            bs.AddPoint3D( _ctx.shp_tmp.GetPoint3D( partIndex, pointIndex ) ) ;
                    } else {
                        for ( int pointIndex = parts ; pointIndex >= 0 ; pointIndex-- )
                            bs.AddPoint3D( _ctx.shp_tmp.GetPoint3D( partIndex, pointIndex ) ) ;
                    }
                }
            } finally {
                _ctx.shp_tmp.Unlock();
                bs.Unlock();
                // The old export shape is released only when it is a separate copy. When
                // PrepareExportShape returned the source itself, it belongs to the enumerator.
                if ((Object)( _source ) != (Object)( _ctx.shp_tmp ))
                {
                    object temp =_ctx.shp_tmp;LorlaRel.RTL.__Global.FreeObject(ref temp);_ctx.shp_tmp=(DRAROVEL_Shape)temp;
                }
                // The rebuilt polygon replaces shp_tmp whether or not copying succeeded.
                _ctx.shp_tmp = bs ;
            } // finally
        }

        /// <inheritdoc/>
        public override  void ImportLayerEx(
          DRAROVEL_LayerVector      _layer,
          DRAROVEL_Extent           _extent,
          DRAROVEL_ShapeType        _type,
          string _scope,
          DRAROVEL_Shape            _shape,
          string _de9im,
          bool _truncated
        )
        {
            DRAROVEL_RecordSHP      rSHP   = new DRAROVEL_RecordSHP() ;
            String              prev_scp = null ;
            T_saveContext sz = new T_saveContext();
            sz.layer = this;
            DRAROVEL_FileSHP        fileSHP       ;
            DRAROVEL_FileSHX        fileSHX       ;
            DRAROVEL_FileDBF        fileDBF       ;
            DRAROVEL_RTree          fileRTree     ;
            DRAROVEL_ShapeType      layerType     ;
            DRAROVEL_DimensionType  layerDims     ;
            bool                justStarted   ;
            UInt32              l_counter     ;
            long                lastUid       ;
            bool                l_aborted     ;
            bool                checkWinding  ;
            int                 vertexSize    ;
            int                 measureSize   ;
            int                 rangeSize     ;
            object              temp          ;
            DRAROVEL_LayerVectorEnumeratorFactory factory    ;
            DRAROVEL_LayerVectorEnumerator        enumerator ;
            DRAROVEL_Shape          shp           ;

            if ( _layer == null )
                return ;

            // All four targets are checked for write access before any work starts. For the R-tree
            // the first option is false, unlike the other three.
            if ( !__Global.CheckFileWriteAccessEx( PathSHP, true,  true,  true ) ||
                 !__Global.CheckFileWriteAccessEx( PathDBF, true,  true,  true ) ||
                 !__Global.CheckFileWriteAccessEx( PathSHX, true,  true,  true ) ||
                 !__Global.CheckFileWriteAccessEx( PathRTree , false, true,  true )
                )
                  throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR ), Path,0)  ;

            l_counter = 0 ;
            // The source's last uid is the total passed to RaiseBusyShake for progress.
            lastUid   = _layer.GetLastUid() ;
            l_aborted = false ;

            RaiseBusyPrepare( _layer, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), new System.Object[]{Name}) ) ;

            try {
                // The target takes the source's field structure, with names then cut to 10 or 11
                // characters.
                ImportStructure( _layer );
                PrepareExportFieldNames( useNameOf11CharsMax() ) ;

                // Source and target are compared as absolute paths through CompareText. Equality
                // means the layer is saving onto its own files.
                sz.same_name = LorlaRel.RTL.__Global.CompareText( __Global.GetPathAbsolute( "", Path ),
                                                     __Global.GetPathAbsolute( "", _layer.Path )
                                                   ) == 0 ;
                // A layerType of Unknown accepts any shape type until the first shape is written,
                // after which only that type is accepted.
                layerType    = _type ;
                layerDims    = _layer.DefaultDimension ;
                justStarted  = true ;

                // Everything is written to temporary names. Nothing replaces the live files until
                // swapSavedFiles runs, so an aborted or failed import leaves them unchanged.
                fileSHP = new DRAROVEL_FileSHP( __Global.GetTemporaryName( PathSHP ), DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
                // The SHP starts with a placeholder extent, which the first written shape
                // replaces.
                fileSHP.Extent = __Global.GisNoWorld3D() ;
                fileSHP.WriteHeader() ;

                fileSHX = new DRAROVEL_FileSHX( __Global.GetTemporaryName( PathSHX ), DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
                fileSHX.WriteHeader() ;

                fileDBF = new DRAROVEL_FileDBF( __Global.GetTemporaryName( PathDBF ) , this, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite) ;
                fileDBF.CodePage = CodePage ;
                fileDBF.WriteHeader() ;
                fileDBF.WriteStructure() ;

                ExportStructureToFLD() ;

                sz.isrtree = _layer.UseRTree ;
                if ( sz.isrtree )
                   fileRTree = new DRAROVEL_RTree( __Global.GetTemporaryName( PathRTree ) ) ;
                else
                   fileRTree = null;

                try {
                    // if target layer is same as loaded backup it first to avoid crash
                    prev_scp = _layer.Scope;
                    // When saving onto itself, the source's scope is cleared so that every shape
                    // is written. The previous scope is restored in finally.
                    if ( sz.same_name )
                      _layer.Scope = "";

                    // SHP record numbers start at 1 and increase by one per shape written. The
                    // R-tree uses the same numbers.
                    rSHP.RecordNumber = 1 ;
                    checkWinding = __Global.GisMetadataAsBoolean( "DRAROVEL_LayerSHP.CheckWinding", false ) ;

                    factory = _layer.Loop( _extent, _scope, _shape, _de9im ) ;
                    if ( factory != null ) {
                        enumerator = factory.GetEnumerator() ;
                        if ( enumerator != null ) {
                            try {
                                while ( enumerator.MoveNext() ) {
                                    shp = (DRAROVEL_Shape)enumerator.Current ;
                                    // The shape is converted to the target's coordinate system and
                                    // extent. The result may be the source shape itself or a
                                    // separate copy.
                                    sz.shp_tmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
                                    if( sz.shp_tmp != null ) {
                                        try {
                                            // Deleted shapes and shapes of a different type are
                                            // not written, but they still count toward the
                                            // progress check below.
                                            if(!(sz.shp_tmp.IsDeleted)&&((sz.shp_tmp.ShapeType==layerType) || (layerType==DRAROVEL_ShapeType.Unknown))) {
                                                // When the CheckWinding metadata flag is set,
                                                // polygons are rebuilt through fixPolygonWinding
                                                // before their size is measured.
                                                if ( checkWinding && (sz.shp_tmp.ShapeType == DRAROVEL_ShapeType.Polygon))
                                                    fixPolygonWinding( ref sz, shp ) ;
                                                if( justStarted ) {
                                                    fileSHP.Extent = sz.shp_tmp.Extent3D ;
                                                    justStarted = false ;
                                                } else {
                                                    fileSHP.Extent = __Global.GisMaxExtent3D(fileSHP.Extent, sz.shp_tmp.Extent3D) ;
                                                } // if

                                                // Sizes are in bytes. The Z block and the M block
                                                // each add a 16-byte range, except for points. XYZ
                                                // adds an M block as well as a Z block, XYM adds
                                                // only M, and MultiPatch always gets both.
                                                vertexSize = 0 ;
                                                measureSize = 0 ;
                                                if ( sz.shp_tmp.ShapeType == DRAROVEL_ShapeType.Point )
                                                    rangeSize = 0 ;
                                                else
                                                    rangeSize = 16 ;

                                                if ( ( sz.shp_tmp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                                                     ( sz.shp_tmp.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                                     ( sz.shp_tmp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
                                                   )
                                                    vertexSize = rangeSize + sz.shp_tmp.PointsZSize ;

                                                if ( ( sz.shp_tmp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                                                     ( sz.shp_tmp.Dimension == DRAROVEL_DimensionType.XYM  ) ||
                                                     ( sz.shp_tmp.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                                     ( sz.shp_tmp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
                                                   )
                                                    measureSize = rangeSize + sz.shp_tmp.PointsMSize ;

                                                // calculate shape content in 16-bit word
                                                rSHP.ContentLength = ( sz.shp_tmp.PartsSize
                                                                         + sz.shp_tmp.PartTypesSize
                                                                         + sz.shp_tmp.PointsSize + vertexSize + measureSize + 4
                                                                     ) / 2 ;
                                                rSHP.Dimension = sz.shp_tmp.Dimension ;
                                                rSHP.ShapeType = sz.shp_tmp.ShapeType ;

                                                if( layerType == DRAROVEL_ShapeType.Unknown )
                                                    layerType = sz.shp_tmp.ShapeType ;
                                                layerDims = sz.shp_tmp.Dimension ;

                                                // The SHX entry must be written before the SHP
                                                // record, because it stores the SHP position where
                                                // that record is about to start.
                                                fileSHX.WriteRecord( (int)fileSHP.Position, rSHP ) ;
                                                fileSHP.WriteRecord( rSHP ) ;
                                                fileSHP.WriteGeometry( sz.shp_tmp ) ;

                                                if ( fileRTree != null ) {
                                                    fileRTree.Insert(sz.shp_tmp.Extent, rSHP.RecordNumber);
                                                }

                                                // The attributes come from the original shape, not
                                                // from the export copy.
                                                fileDBF.AddRecord( shp ) ;

                                                justStarted = false ;
                                                rSHP.RecordNumber++ ;
                                            }
                                        } finally {
                                            if( (Object)(shp) !=(Object)(sz.shp_tmp) ) {
                                                temp=sz.shp_tmp;LorlaRel.RTL.__Global.FreeObject(ref temp);sz.shp_tmp=(DRAROVEL_Shape)(temp);
                                            }
                                        } // finally
                                    } // if (shp)

                                    // Progress and cancellation are checked when the counter ends
                                    // in 1 modulo 100, at shapes 1, 101, 201 and so on. An abort
                                    // ends the loop at once.
                                    if( (l_counter % 100) == 1 ) {
                                        l_aborted = RaiseBusyShake( _layer, shp.Uid, lastUid ) ;
                                        if( l_aborted)
                                            break ;
                                    } // if

                                    l_counter++ ;
                                }
                            } finally {
                                enumerator.Dispose() ;
                            }
                        }
                    }
                } finally {
                    _layer.Scope = prev_scp;

                    // On abort, the temporary files are closed and deleted, and the live files
                    // stay as they were.
                    if(l_aborted) {
                        temp =fileSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHP=(DRAROVEL_FileSHP)(temp);
                        temp =fileSHX;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHX=(DRAROVEL_FileSHX)(temp);
                        temp =fileDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);fileDBF=(DRAROVEL_FileDBF)(temp);
                        temp =fileRTree;LorlaRel.RTL.__Global.FreeObject(ref temp);fileRTree=(DRAROVEL_RTree)(temp);
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(PathSHP));
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(PathSHX));
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(PathDBF));
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(PathRTree));
                        LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(PathPRJ));
                    } else {
                        // When nothing was written, the header keeps the existing file's extent
                        // and type, or, when the layer imports itself, takes its own extent and
                        // default type. Otherwise the type comes from the last shape written.
                        if ( justStarted && ( oSHP != null ) ) {
                            fileSHP.Extent = ((DRAROVEL_FileSHP)oSHP).Extent ;
                            fileSHP.ShapeType = ((DRAROVEL_FileSHP)oSHP).ShapeType ;
                        } else if ( justStarted && ( (Object)_layer == (Object)this ) ) {
                            fileSHP.Extent = _layer.Extent3D ;
                            fileSHP.ShapeType = fileSHP.ShapeTypeToInt(_layer.DefaultShapeType, _layer.DefaultDimension) ;
                        } else {
                            fileSHP.ShapeType = fileSHP.ShapeTypeToInt( layerType, layerDims ) ;
                        } // if

                        fileSHP.WriteHeader() ;
                        // When saving onto itself, the layer's own open files are freed so the
                        // live files can be renamed.
                        if (sz.same_name){
                          temp =oSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHP=(DRAROVEL_FileSHP)(temp);}

                        // The SHX header always takes its type from layerType and layerDims, and
                        // its extent from the SHP header.
                        fileSHX.ShapeType = fileSHP.ShapeTypeToInt( layerType, layerDims ) ;
                        fileSHX.Extent = fileSHP.Extent ;
                        fileSHX.WriteHeader() ;
                        temp=fileSHX;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHX=(DRAROVEL_FileSHX)(temp);
                        temp=fileSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHP=(DRAROVEL_FileSHP)(temp);
                        if (sz.same_name){
                          temp =oSHX;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHX=(DRAROVEL_FileSHX)(temp);}

                        fileDBF.WriteHeader() ;
                        temp=fileDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);fileDBF=(DRAROVEL_FileDBF)(temp);
                        if (sz.same_name){
                          temp =oDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);oDBF=(DRAROVEL_FileDBF)(temp);}
                        if( fileRTree != null ) {
                            // The R-tree is committed and closed before the swap. When saving onto
                            // itself, the layer's open R-tree is released as well.
                            fileRTree.Commit( true ) ;
                            temp=fileRTree;LorlaRel.RTL.__Global.FreeObject(ref temp);fileRTree=(DRAROVEL_RTree)(temp);
                            if ( sz.same_name ) {
                              temp =FRTreeFile;LorlaRel.RTL.__Global.FreeObject(ref temp);FRTreeFile=(DRAROVEL_RTree)(temp);
                              UseRTree = false ;
                            }
                        } // if
                        // The temporary files replace the live ones here. With same_name set, this
                        // also reloads the layer.
                        swapSavedFiles( ref sz );

                        __Global.qNt( PathCPG, CodePage);
                    } // if

                    // The cached shapes of cursors 0 and 1 are cleared, so they do not point into
                    // the replaced files.
                    for ( int i = 0 ; i <= 1 ; i++ )
                        cursorShpTab[i].curShape = null ;
                    FIsModified = false ;

                    // if target file was empty, it has to be opened
                    if (!FIsOpened)
                        Open();
                } // finally
            } finally {
                RaiseBusyRelease( _layer ) ;
            }
        } // ImportLayerEx

        /// <inheritdoc/>
        public override  void MergeLayerEx(
          DRAROVEL_LayerVector      _layer,
          DRAROVEL_Extent           _extent,
          DRAROVEL_ShapeType        _type,
          string _scope,
          DRAROVEL_Shape            _shape,
          string _de9im,
          bool _truncated,
          bool      _restrict
        )
        {
            DRAROVEL_RecordSHP     rSHP      = new DRAROVEL_RecordSHP() ;
            DRAROVEL_FileSHP       fileSHP   ;
            DRAROVEL_FileSHX       fileSHX   ;
            DRAROVEL_FileDBF       fileDBF, bakDBF ;
            DRAROVEL_Shape         shp_tmp   ;
            DRAROVEL_DimensionType layerDims ;
            DRAROVEL_ShapeType     layerType ;
            UInt32             l_counter ;
            long               lastUid   ;
            bool               l_aborted ;
            long               genUidFirst ;
            int                vertexSize ;
            int                measureSize ;
            int                rangeSize ;
            object             temp      ;
            DRAROVEL_LayerVectorEnumeratorFactory factory    ;
            DRAROVEL_LayerVectorEnumerator        enumerator ;
            DRAROVEL_Shape         shp       ;

            if ( _layer == null)
                return ;

            // Pending edits are written first, so the files that shapes are appended to are
            // current.
            SaveData() ;

            l_counter   = 0 ;
            lastUid     = _layer.GetLastUid() ;
            l_aborted   = false ;
            // The merged shapes are numbered after this layer's last uid. Example: with last uid
            // 10, the first merged record is 11.
            genUidFirst = GetLastUid() ;

            RaiseBusyPrepare( _layer, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), new System.Object[]{Name}) ) ;

            // bakLayer keeps the old field structure so the existing DBF can still be read after
            // MergeStructure has changed this layer's fields.
            DRAROVEL_LayerVector bakLayer = new DRAROVEL_LayerVector (  ) ;
            try {
                bakLayer.ImportStructure( this );
                // Fields from the other layer are merged into this layer's structure according to
                // the restrict flag.
                MergeStructure( _layer, _restrict ) ;
                PrepareExportFieldNames( useNameOf11CharsMax() ) ;

                // The layer's own files and R-tree are released, because they are reopened below
                // in Append mode or replaced.
                temp=oSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHP=(DRAROVEL_FileSHP)(temp);
                temp=oSHX;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHX=(DRAROVEL_FileSHX)(temp);
                temp=oDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);oDBF=(DRAROVEL_FileDBF)(temp);
                temp=FRTreeFile;LorlaRel.RTL.__Global.FreeObject(ref temp);FRTreeFile=(DRAROVEL_RTree)(temp);
                UseRTree = false ;

                layerType = _type ;
                layerDims = _layer.DefaultDimension ;

                // SHP and SHX are appended to in place. The SHX is created when missing. Unlike
                // import, no temporary copy of them is made.
                fileSHP = new DRAROVEL_FileSHP( PathSHP, DRAROVEL_StreamMode.Append, FOnRead, FOnWrite ) ;
                fileSHP.Extent = this.Extent3D ;
                fileSHP.WriteHeader() ;

                if ( __Global.SafeFileExists( PathSHX ) )
                    fileSHX = new DRAROVEL_FileSHX( PathSHX, DRAROVEL_StreamMode.Append, FOnRead, FOnWrite ) ;
                else
                    fileSHX = new DRAROVEL_FileSHX( PathSHX, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
                fileSHX.WriteHeader() ;

                // The old DBF is read with its old structure and copied into a temporary DBF with
                // the merged structure, so existing records gain the new fields.
                bakDBF = new DRAROVEL_FileDBF( PathDBF, bakLayer, DRAROVEL_StreamMode.Read, FOnRead, FOnWrite ) ;

                fileDBF = new DRAROVEL_FileDBF( __Global.GetTemporaryName( PathDBF ), this, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
                bakDBF.CopyHeader( fileDBF ) ;
                fileDBF.WriteHeader() ;
                fileDBF.WriteStructure() ;
                fileDBF.WriteHeader() ;

                bakDBF.CopyRecords( fileDBF, this ) ;

                temp=bakDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);bakDBF=(DRAROVEL_FileDBF)(temp);

                // The end marker is skipped when the rewritten DBF is closed.
                fileDBF.SkipEndMarker = true ;
                temp=fileDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);fileDBF=(DRAROVEL_FileDBF)(temp);

                // The old DBF becomes the backup, the rewritten one takes its place, and it is
                // then reopened for appending.
                LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(PathDBF)) ;
                LorlaRel.RTL.__Global.RenameFile(PathDBF, __Global.GetBackupName(PathDBF)) ;
                LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(PathDBF), PathDBF) ;

                fileDBF = new DRAROVEL_FileDBF(PathDBF, this , DRAROVEL_StreamMode.Append, FOnRead, FOnWrite);
                fileDBF.ReadHeader( false ) ;

                // The merged layer's R-tree flag is taken from the source layer and applied in
                // finally.
                bool l_rtree = _layer.UseRTree ;
                try {
                    rSHP.RecordNumber = genUidFirst + 1 ;

                    ((DRAROVEL_FileSHP)fileSHP).Position = ((DRAROVEL_FileSHP)fileSHP).Size ;
                    ((DRAROVEL_FileSHX)fileSHX).Position = ((DRAROVEL_FileSHX)fileSHX).Size ;
                    ((DRAROVEL_FileDBF)fileDBF).Position = ((DRAROVEL_FileDBF)fileDBF).Size ;

                    factory = _layer.Loop( _extent, _scope, _shape, _de9im ) ;
                    if ( factory != null ) {
                        enumerator = factory.GetEnumerator() ;
                        if ( enumerator != null ) {
                            try {
                                while ( enumerator.MoveNext() ) {
                                    shp = (DRAROVEL_Shape)enumerator.Current ;
                                    shp_tmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
                                    if( shp_tmp != null ) {
                                        try {
                                            if(!(shp_tmp.IsDeleted)&&((shp_tmp.ShapeType==layerType) || (layerType==DRAROVEL_ShapeType.Unknown))) {
                                                // Each shape grows the existing extent. Unlike
                                                // import, there is no placeholder to replace.
                                                fileSHP.Extent = __Global.GisMaxExtent3D(fileSHP.Extent, shp_tmp.Extent3D) ;
                                                vertexSize = 0 ;
                                                measureSize = 0 ;
                                                if ( shp_tmp.ShapeType == DRAROVEL_ShapeType.Point )
                                                    rangeSize = 0 ;
                                                else
                                                    rangeSize = 16 ;

                                                if ( ( shp_tmp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                                                     ( shp_tmp.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                                     ( shp_tmp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
                                                   )
                                                    vertexSize = rangeSize + shp_tmp.PointsZSize ;

                                                if ( ( shp_tmp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                                                     ( shp_tmp.Dimension == DRAROVEL_DimensionType.XYM  ) ||
                                                     ( shp_tmp.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                                     ( shp_tmp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
                                                   )
                                                    measureSize = rangeSize + shp_tmp.PointsMSize ;

                                                // calculate shape content in 16-bit word
                                                rSHP.ContentLength = ( shp_tmp.PartsSize
                                                                         + shp_tmp.PartTypesSize
                                                                         + shp_tmp.PointsSize + vertexSize + measureSize + 4
                                                                     ) / 2 ;
                                                rSHP.Dimension = shp_tmp.Dimension ;
                                                rSHP.ShapeType = shp_tmp.ShapeType ;

                                                if( layerType == DRAROVEL_ShapeType.Unknown )
                                                    layerType = shp_tmp.ShapeType ;
                                                layerDims = shp_tmp.Dimension ;

                                                // As in import, the SHX entry records the SHP
                                                // position before the SHP record is written.
                                                fileSHX.WriteRecord( (int)((DRAROVEL_FileSHP)fileSHP).Position, rSHP ) ;
                                                fileSHP.WriteRecord( rSHP ) ;
                                                fileSHP.WriteGeometry( shp_tmp ) ;

                                                fileDBF.AddRecord( shp ) ;

                                                rSHP.RecordNumber++ ;
                                            }
                                        } finally {
                                            if( (Object)(shp) !=(Object)(shp_tmp) ) {
                                                temp=shp_tmp;LorlaRel.RTL.__Global.FreeObject(ref temp);shp_tmp=(DRAROVEL_Shape)(temp);
                                            }
                                        } // finally
                                    } // if (shp)

                                    // Same progress rule as import. An abort stops the loop, but
                                    // shapes already appended stay, because the finally block
                                    // still writes the headers.
                                    if( (l_counter % 100) == 1 ) {
                                        l_aborted = RaiseBusyShake( _layer, shp.Uid, lastUid ) ;
                                        if( l_aborted)
                                            break ;
                                    } // if

                                    l_counter++ ;
                                }
                            } finally {
                                enumerator.Dispose() ;
                            }
                        }
                    }
                } finally {
                    // Header type codes come from the accepted type and the last dimension
                    // written.
                    fileSHP.ShapeType = fileSHP.ShapeTypeToInt( layerType, layerDims ) ;
                    fileSHP.WriteHeader() ;

                    fileSHX.ShapeType = fileSHP.ShapeTypeToInt( layerType, layerDims ) ;
                    fileSHX.Extent = fileSHP.Extent ;
                    fileSHX.WriteHeader() ;

                    temp=fileSHX;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHX=(DRAROVEL_FileSHX)(temp);
                    temp=fileSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);fileSHP=(DRAROVEL_FileSHP)(temp);

                    fileDBF.WriteHeader() ;

                    temp=fileDBF;LorlaRel.RTL.__Global.FreeObject(ref temp);fileDBF=(DRAROVEL_FileDBF)(temp);

                    // The DBF backup made above is deleted whether or not the merge finished.
                    LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(PathDBF)) ;

                    // The layer drops its cached items and fields and runs setUp again to read the
                    // merged files. The R-tree flag is then set from the source layer's value.
                    Items.Clear(  ) ;
                    Fields.Clear() ;

                    setUp() ;
                    UseRTree = l_rtree;

                    if (Viewer != null)
                        Viewer.Ref.InvalidateWholeMap();

                    FIsModified = false ;
                }
            } finally {
                temp=bakLayer;LorlaRel.RTL.__Global.FreeObject(ref temp);bakLayer=(DRAROVEL_LayerVector)(temp);
                RaiseBusyRelease( _layer ) ;
            }
        } // MergeLayerEx

        /// <inheritdoc/>
        public override  void RevertShapes(
        )
        {
            // The base discards the edits. The cached file shapes of cursors 0 and 1 are cleared,
            // so they are not served afterward.
            base.RevertShapes();

            for ( int i = 0 ; i <= 1 ; i++ )
                cursorShpTab[i].curShape = null ;

        } // RevertShapes

        /// <inheritdoc/>
        public override  DRAROVEL_Shape GetShape(
          long _uid,
          int _cursor
        )
        {
            DRAROVEL_Shape  result ;
            DRAROVEL_RecordSHX recordSHX ;

            lockThread() ;
            try {
                // Uids start at 1. A value of zero or below returns null at once.
                result = null ;

                // 0 is reserved for unassigned
                if ( _uid <= 0 )
                    return result ;

                // The base layer is asked first, so any shape it holds for this uid takes
                // precedence over the file record.
                result = base.GetShape( _uid, _cursor ) ;
                if ( result != null )
                    return result ;

                if ( oSHP == null )
                    return result ;

                // The cursor's current shape is reused when it already has the requested uid.
                if( ( cursorShpTab[_cursor].curShape != null ) && ( cursorShpTab[_cursor].curShape.Uid == _uid ) )
                    return cursorShpTab[_cursor].curShape ;

                if ( oSHX != null ) {
                    // With an SHX the uid is the record ordinal. The offset for that ordinal is
                    // read and the record is decoded into this cursor's slot. A uid past
                    // RecordsCount gives null.
                    if(_uid <= ((DRAROVEL_FileSHX)oSHX).RecordsCount) {
                        recordSHX = ((DRAROVEL_FileSHX)oSHX).ReadRecord(_uid, _cursor) ;
                        ((DRAROVEL_FileSHP)oSHP).Position = recordSHX.Offset ;
                        cursorShpTab[_cursor].curShape = null ;
                        intShpReadRecord( _uid, _cursor ) ;
                        result = cursorShpTab[_cursor].curShape ;
                    }
                    return result ;
                } // if

                // if SHX is not found... iterate
                cursorStateSave( _cursor ) ;
                try {
                    cursorFirst( _cursor, false, __Global.GisWholeWorld(), "", null, "", true ) ;
                    while( !cursorEof( _cursor ) ) {
                        if( cursorShape( _cursor ).Uid == _uid )
                            return cursorShape( _cursor ) ;
                        cursorNext( _cursor ) ;
                    }
                } finally {
                    cursorStateRestore( _cursor ) ;
                }
            } finally {
                  unlockThread() ;
            }
            return      result;
        } // GetShape

        /// <inheritdoc/>
        public override  long GetLastUid()
        {
            DRAROVEL_Shape  shp    ;
            string      prevScope;
            lockThread() ;
            try {
                if ( oSHX != null ) {
                    // With an SHX the result is the larger of the base's last uid and the SHX
                    // record count, computed again on every call.
                    newUid = Math.Max( base.GetLastUid(), ((DRAROVEL_FileSHX)oSHX).RecordsCount ) ;
                    return newUid ;
                }

                prevScope = Scope ;
                try {
                    // Without an SHX, the layer is scanned through cursor 0 only while newUid is
                    // below 0. An empty scan gives 0.
                    if(newUid < 0) {
                        shp = null ;
                        cursorFirst( 0, false, __Global.GisWholeWorld(), "", null, "", true ) ;
                        while( !cursorEof( 0 ) ) {
                            shp = cursorShape( 0 ) ;
                            cursorNext( 0 ) ;
                        } // while

                        if (shp != null)
                            newUid = shp.Uid ;
                        else
                            newUid = 0 ;
                    } // if

                    return newUid ;
                } finally {
                    // Scope is restored after the scan.
                    Scope = prevScope;
                } // finally
            } finally {
                  unlockThread() ;
            }
        } // GetLastUid

        /// <inheritdoc/>
        public override  long GetNewUid()
        {
            long result ;
            lockThread() ;
            try {
                      // The last uid is refreshed first, so the new uid follows both file records
                      // and base shapes. Example: with 10 SHX records and a base last uid of 10,
                      // the result is 11.
                      GetLastUid() ;
                    newUid++;
                    result = newUid ;
            } finally {
                  unlockThread() ;
            }
            return      result;
        } // GetNewUid

        /// <inheritdoc/>
        public override  void SaveData(
        )
        {

                // Field rules are saved on every call. The files are rewritten only when MustSave
                // reports changes.
                SaveFieldRules();

                // if data was modified
                if (MustSave())
                    ImportLayer( this, __Global.GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false ) ;

            base.SaveData() ;
        } // SaveData

        /// <inheritdoc/>
        public override void InitializeDirectWrite(
          string _path,
          DRAROVEL_Extent _extent,
          DRAROVEL_ShapeType _type,
          DRAROVEL_DimensionType _dim
        )
        {
            // The base call runs before the access check and the file creation.
            base.InitializeDirectWrite( _path, _extent, _type, _dim );

            // Direct write creates the live files at once, with no temporary copies, and fails
            // before creating anything when any target cannot be written.
            if ( !__Global.CheckFileWriteAccessEx( PathSHP, true, false, false ) ||
                 !__Global.CheckFileWriteAccessEx( PathDBF, true, false, false ) ||
                 !__Global.CheckFileWriteAccessEx( PathSHX, true, false, false )
                )
                  throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR ), Path,0)  ;

            PrepareExportFieldNames( useNameOf11CharsMax() ) ;

            // The SHP and SHX headers start with the given extent and type code. WriteShapeDirect
            // grows the extent, and FinalizeDirectWrite writes the final headers.
            oSHP = new DRAROVEL_FileSHP( PathSHP, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
            oSHP.Extent = __Global.GisExtent3DFrom2D(_extent) ;
            ((DRAROVEL_FileSHP)oSHP).ShapeType = ((DRAROVEL_FileSHP)oSHP).ShapeTypeToInt( _type, _dim ) ;
            ((DRAROVEL_FileSHP)oSHP).WriteHeader() ;

            oSHX = new DRAROVEL_FileSHX( PathSHX, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
            oSHX.Extent = __Global.GisExtent3DFrom2D(_extent) ;
            oSHX.ShapeType = ((DRAROVEL_FileSHP)oSHP).ShapeTypeToInt( _type, _dim ) ;
            oSHX.WriteHeader() ;

            oDBF = new DRAROVEL_FileDBF( PathDBF, this, DRAROVEL_StreamMode.Create, FOnRead, FOnWrite ) ;
            ((DRAROVEL_FileDBF)oDBF).WriteHeader() ;
            ((DRAROVEL_FileDBF)oDBF).WriteStructure() ;
            ((DRAROVEL_FileDBF)oDBF).WriteHeader() ;

            CS.SaveAsWKTFile( PathPRJ ) ;

            __Global.qNt(__Global.GetPathNoExt( _path ) + getFileExtCPG(), CodePage) ;

            // Record numbers in direct write start at 1, and WriteShapeDirect advances them after
            // each shape.
            newUid = 1;
        } // InitializeDirectWrite

        /// <inheritdoc/>
        public override void FinalizeDirectWrite()
        {
            // The headers are written again so they carry the extent grown during writing. Each
            // file is freed even when it was already null.
            if ( oSHP != null )
                ((DRAROVEL_FileSHP)oSHP).WriteHeader() ;
          object temp =oSHP;LorlaRel.RTL.__Global.FreeObject(ref temp);oSHP=(DRAROVEL_FileSHP)(temp);

            if ( oSHX != null )
                ((DRAROVEL_FileSHX)oSHX).WriteHeader() ;
          object temp1 =oSHX;LorlaRel.RTL.__Global.FreeObject(ref temp1);oSHX=(DRAROVEL_FileSHX)(temp1);

            if ( oDBF != null )
                ((DRAROVEL_FileDBF)oDBF).WriteHeader() ;
          object temp2 =oDBF;LorlaRel.RTL.__Global.FreeObject(ref temp2);oDBF=(DRAROVEL_FileDBF)(temp2);

        } // FinalizeDirectWrite

        /// <inheritdoc/>
        public override void WriteShapeDirect ( DRAROVEL_Shape _shape )
        {
            DRAROVEL_RecordSHP rSHP = new DRAROVEL_RecordSHP() ;
            int rangeSize ;

            // Needs InitializeDirectWrite first, because it writes through the layer's own file
            // objects and newUid. Sizes follow the same rule as import.
            rSHP.RecordNumber = newUid ;

            oSHP.Extent = __Global.GisMaxExtent3D(oSHP.Extent, _shape.Extent3D) ;

            int vertexSize = 0 ;
            int measureSize = 0 ;
            if ( _shape.ShapeType == DRAROVEL_ShapeType.Point )
                rangeSize = 0 ;
            else
                rangeSize = 16 ;

            if ( ( _shape.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                 ( _shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                 ( _shape.ShapeType == DRAROVEL_ShapeType.MultiPatch )
               )
                vertexSize = rangeSize + _shape.PointsZSize ;

            if ( ( _shape.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                 ( _shape.Dimension == DRAROVEL_DimensionType.XYM  ) ||
                 ( _shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                 ( _shape.ShapeType == DRAROVEL_ShapeType.MultiPatch )
               )
                measureSize = rangeSize + _shape.PointsMSize ;

            // calculate shape content in 16-bit word
            rSHP.ContentLength = (
                _shape.PartsSize
                + _shape.PartTypesSize
                + _shape.PointsSize + vertexSize + measureSize + 4
            )/2 ;

            rSHP.ShapeType = _shape.ShapeType ;
            rSHP.Dimension = _shape.Dimension ;

            // The SHX entry is written before the SHP record, because it stores where that record
            // begins.
            oSHX.WriteRecord( (int)oSHP.Position, rSHP ) ;
            oSHP.WriteRecord( rSHP ) ;
            oSHP.WriteGeometry( _shape ) ;

            // The attributes come from the same shape that was written to the SHP.
            oDBF.AddRecord( _shape ) ;

            newUid++;
        } // WriteShapeDirect

        /// <summary>
        /// DBF path.
        /// </summary>
        public String PathDBF
        {
            get  {
                // The public path properties forward to the overridable getters, so a subclass
                // that changes an extension also changes these paths.
                return fget_PathDBF();
            }
        }

        /// <summary>
        /// SHP path.
        /// </summary>
        public String PathSHP
        {
            get  {
                return fget_Path();
            }
        }

        /// <summary>
        /// SHX path.
        /// </summary>
        public String PathSHX
        {
            get  {
                return fget_PathSHX();
            }
        }

         /// <summary>
         /// PRJ path.
         /// </summary>
        public String PathPRJ
        {
            get  {
                return fget_PathPRJ();
            }
        }

         /// <summary>
         /// CPG path.
         /// </summary>
        public String PathCPG
        {
            get {
                return fget_PathCPG();
            }
        }
        #endregion
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { return MetaClass.Instance;}
			/// <summary>
            /// The class refection implementation. Allows run-type creation and Legacy Delphi code support.
            /// <para>
            /// Not intended for direct use.
            /// </para>
			/// </summary>
            public new class MetaClass
                    : DRAROVEL_LayerVector . MetaClass
          { /// <summary>Shared instance.</summary>
            /// <summary>
            /// One shared instance serves every lookup of this layer type through GetMetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new DRAROVEL_LayerSHP.MetaClass() ;
            /// <summary>Create the meta class.</summary>
            protected internal MetaClass():base() {
            }
            #region Methods

            /// <inheritdoc/>
            public override Type ActualType() {
              // The runtime type the meta class stands for. @new below creates an instance of it
              // with the default constructor.
              return typeof( DRAROVEL_LayerSHP ) ;
            }

            /// <inheritdoc/>
            public override object @new(
            )
            {
                return new DRAROVEL_LayerSHP();
            } //new

            #endregion
          } // MetaClass
    }
}
