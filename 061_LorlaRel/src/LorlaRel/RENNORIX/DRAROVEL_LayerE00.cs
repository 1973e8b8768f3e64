/*
 * Reads an E00 export file, plain or compressed, into an in-memory vector layer. setUp drives
 * scanFile, which opens the file and checks the EXP first line for the compression flag and cover
 * name. It then hands each ARC, LAB, PAL or PRJ section, and the cover's AAT or PAT table, to a
 * load method. Every load method pulls lines through readLine and fixed-width fields through
 * fetchChars, which share currentLine as a read cursor. When no shape type was chosen beforehand,
 * setUp runs scanFile twice: a pre-scan that only records the geometry sections found, then a
 * loading pass for the chosen type. For polygons, arcs are kept in arcList and stitched into rings
 * by PAL records, so an ARC section must come before PAL.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   ArcInfo E00 generate files layer.
    /// </summary>
    public class DRAROVEL_LayerE00 : DRAROVEL_LayerVector
    {
        #region private

        /// <summary>
        /// Cover name taken from the EXP line or from the file name; isTable compares the first
        /// token with this name plus ".AAT" or ".PAT", so a cover "ROADS" makes "ROADS.PAT" a table
        /// line.
        /// </summary>
        internal string coverName ;
        /// <summary>
        /// Opened by scanFile for each pass and freed in its finally block; readLine uses its
        /// Position and Size both to detect the end of data and to report progress.
        /// </summary>
        internal DRAROVEL_BufferedFileStream fileStream ;
        /// <summary>
        /// Logical lines decoded so far: one per physical line in plain mode, one per "~}"
        /// terminator in compressed mode; every structure error reports it.
        /// </summary>
        internal int lineNumber ;
        /// <summary>
        /// Decoded current line, padded by readLine to at least 80 characters; fetchChars consumes
        /// it from the front, so it also serves as the cursor for fixed-width fields.
        /// </summary>
        internal string currentLine ;
        /// <summary>
        /// Compressed mode only: the physical line with an appended "\n", its length and the next
        /// character to decode; scanFile sets rawPos and rawLength to -1 so that the first
        /// compressed read fetches a line.
        /// </summary>
        internal string rawLine ;
        internal int rawLength ;
        internal int rawPos ;
        /// <summary>
        /// Set once the stream is exhausted; every load loop stops on it.
        /// </summary>
        internal bool isEof ;
        /// <summary>
        /// Chosen from the second token of the first line ("0" plain, "1" compressed); it stays
        /// false while that first line is read.
        /// </summary>
        internal bool isCompressed ;
        /// <summary>
        /// Record width of each added attribute field in field order, filled by loadTable and
        /// indexed by parseRecord, so it must stay aligned with the value layer's field list.
        /// </summary>
        internal TList<int> fieldWidths ;
        /// <summary>
        /// Created by loadArc only for polygon layers; holds the arcs in file order so that PAL
        /// entries can refer to them by one-based number, and is freed at the end of each scan.
        /// </summary>
        internal TObjectList<object> arcList ;
        /// <summary>
        /// True during the type-detection pass, when load methods only record the section type and
        /// return without reading the section.
        /// </summary>
        internal bool isPreScan ;
        /// <summary>
        /// True for the loading pass that follows a pre-scan; together with isPreScan it splits
        /// progress into two halves of a doubled size range.
        /// </summary>
        internal bool isTwoPass ;
        /// <summary>
        /// Bit set of geometry sections met during a scan; after the pre-scan, setUp chooses
        /// ShapeType from it.
        /// </summary>
        internal DRAROVEL_ShapeType foundTypes ;

        /// <summary>
        ///   Read next line.
        /// </summary>
        internal void readLine(
    )
        {
            char chr ;
            int ll ;
            int cnt ;
            int state ;
            int code ;
            int digits ;
            int dot_pos ;
            bool odd ;
            int exp_sign ;
            string exp_str ;
            bool b ;

            // Produces the next logical line in currentLine. Plain files give one physical line
            // per call. Compressed files are decoded by a state machine over rawLine that can span
            // several physical lines, because only "~}" ends a logical line. States: 0 copies
            // text, 1 follows a "~", 2 reads a space-run count, 3 reads packed digit pairs, 4
            // reads the second byte of a large pair, 5 follows a number that ended with "~".
            currentLine = "" ;
            code = 0 ;
            digits = 0 ;
            dot_pos = 0 ;
            odd = false ;
            exp_sign = 0 ;
            state = 0 ;

            try
            {
                try
                {
                    if( isCompressed )
                    {
                        while( !isEof )
                        {
                            // Refills rawLine when it is used up or was never read (rawLength -1).
                            // At end of stream the method returns with isEof set and whatever text
                            // was already decoded, which the finally block then pads.
                            if( ( !( rawPos < rawLength ) ) || ( rawLength < 0 ) )
                            {
                                if( fileStream.Position < fileStream.Size )
                                {
                                    rawLine = fileStream.ReadLine() + "\n" ;
                                    rawPos = 0 ;
                                    rawLength = LorlaRel.RTL.__Global.SafeLength( rawLine ) ;
                                }
                                else
                                {
                                    isEof = true ;
                                    return;
                                }
                            }

                            while( rawPos < rawLength )
                            {
                                // The finally block advances rawPos even on continue and return,
                                // so the next call resumes just after the "}" that ended this
                                // line.
                                try
                                {
                                    chr = rawLine[ rawPos ] ;

                                    // Control characters, including the "\n" added to each raw
                                    // line, are dropped, so physical line breaks never split
                                    // logical lines.
                                    if( chr < ' ' )
                                    {
                                        continue;
                                    }

                                    switch ( state )
                                    {
                                        // Plain text is copied as it stands; a "~" starts an
                                        // escape.
                                        case 0 :
                                            if( chr != '~' )
                                            {
                                                currentLine += new string( chr, 1 ) ;
                                            }
                                            else
                                            {
                                                state = 1 ;
                                            }

                                            break;
                                        case 1 :
                                            // Escape codes: "~ " plus a count character gives a
                                            // run of spaces, "~}" ends the line, "~~" and "~-"
                                            // give the literal character, and a character from "!"
                                            // to "z" starts a packed number. Any other character
                                            // leaves the state at 1.
                                            switch ( (int) ( chr ) )
                                            {
                                                case 32 :
                                                    state = 2 ;
                                                    break;
                                                case 125 :
                                                    // Line end. Every hundredth line (1, 101, 201, ...)
                                                    // reports progress when a Viewer is attached.
                                                    lineNumber++ ;
                                                    if( ( ( lineNumber % 100 ) == 1 ) && ( Viewer != null ) )
                                                    {
                                                        b = false;
                                                        // Pre-scan progress falls in the first half of a
                                                        // 2×Size range, the loading pass after a pre-scan in
                                                        // the second half, and a single pass is measured
                                                        // against Size. For example, with Size 1000 and
                                                        // Position 400 these report 400 of 2000, 1400 of
                                                        // 2000 and 400 of 1000.
                                                        if( isPreScan )
                                                        {
                                                            b = RaiseBusyShake( this, fileStream.Position, fileStream.Size + fileStream.Size ) ;
                                                        }
                                                        else if ( isTwoPass )
                                                                 {
                                                                     b = RaiseBusyShake( this, fileStream.Position + fileStream.Size, fileStream.Size + fileStream.Size ) ;
                                                                 }
                                                        else {
                                                                 b = RaiseBusyShake( this, fileStream.Position, fileStream.Size ) ;
                                                             }
                                                    }
                                                    return;

                                                case 126 :
                                                    currentLine += new string( chr, 1 ) ;
                                                    state = 0 ;
                                                    break;
                                                default:
                                                    if( chr == ( '-' ) )
                                                    {
                                                        currentLine += new string( chr, 1 ) ;
                                                        state = 0 ;
                                                        break;
                                                    }

                                                    if( ( chr >= (char) ( 33 ) ) && ( chr <= (char) ( 122 ) ) )
                                                    {
                                                        // Number header: code = chr - 33 packs the decimal
                                                        // point position (code % 15), an odd digit count
                                                        // flag (code of 45 or more) and the exponent sign
                                                        // ((code / 15) % 3: 1 plus, 2 minus, 0 none). For
                                                        // example, "A" (65) gives code 32: the point after 2
                                                        // digits, an even count and a minus exponent.
                                                        code = (int) ( chr ) - 33 ;
                                                        dot_pos = ( code % 15 ) ;
                                                        odd = ( ( code / 45 ) != 0 ) ;
                                                        code = code / 15 ;
                                                        if( ( code % 3 ) == 1 )
                                                        {
                                                            exp_sign = 1 ;
                                                        }
                                                        else if ( ( code % 3 ) == 2 )
                                                                 {
                                                                     exp_sign = -1 ;
                                                                 }
                                                        else {
                                                                 exp_sign = 0 ;
                                                             }

                                                        digits = 0 ;
                                                        state = 3 ;
                                                    }

                                                    break;
                                            }

                                            break;
                                        case 2 :
                                            // The character after "~ " minus 32 is the number of
                                            // spaces; for example, "%" (37) gives five.
                                            cnt = chr - 32 ;
                                            for( ll = 1 ; ll <= cnt ; ll++ )
                                                currentLine += " " ;
                                            state = 0 ;
                                            break;
                                        case 3 :
                                            // Each character is a pair of decimal digits, chr - 33
                                            // (0..91), written as two digits with "." inserted
                                            // when the digit count reaches dot_pos. For example,
                                            // "@" (64) gives "31", or "3.1" when dot_pos is 1. A
                                            // value of 92 ("}") means the pair is 92 or more and
                                            // needs the next character.
                                            if( ( chr != ' ' ) && ( chr != '~' ) )
                                            {
                                                code = chr - 33 ;
                                                if( code == 92 )
                                                {
                                                    state = 4 ;
                                                }
                                                else
                                                {
                                                    currentLine += new string( (char) ( 48 + ( code / 10 ) ), 1 ) ;
                                                    digits ++ ;
                                                    if( digits == dot_pos )
                                                    {
                                                        currentLine += "." ;
                                                    }

                                                    digits ++ ;
                                                    currentLine += new string( (char) ( 48 + ( code % 10 ) ), 1 ) ;
                                                    if( digits == dot_pos )
                                                    {
                                                        currentLine += "." ;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A space or "~" ends the number. An odd digit count
                                                // drops the last digit written. With an exponent,
                                                // the end of the digit string is cut off and placed
                                                // after "E+" or "E-".
                                                if( odd )
                                                {
                                                    LorlaRel.RTL.__Global.SetLengthStr( ref currentLine, LorlaRel.RTL.__Global.SafeLength( currentLine ) - 1 );
                                                }

                                                if( exp_sign != 0 )
                                                {
                                                    exp_str = LorlaRel.RTL.__Global.Copy( currentLine, LorlaRel.RTL.__Global.SafeLength( currentLine ) - 1, 2 ) ;
                                                    LorlaRel.RTL.__Global.SetLengthStr( ref currentLine, LorlaRel.RTL.__Global.SafeLength( currentLine ) - 2 );
                                                    if( exp_sign > 0 )
                                                    {
                                                        currentLine = currentLine + "E+" + exp_str ;
                                                    }
                                                    else
                                                    {
                                                        currentLine = currentLine + "E-" + exp_str ;
                                                    }
                                                }

                                                // The terminator decides what follows: a space is
                                                // kept and plain text resumes, a "~" leads to state
                                                // 5, and anything else reaches Abort.
                                                switch ( (int) ( chr ) )
                                                {
                                                    case 32 :
                                                        currentLine += " " ;
                                                        state = 0 ;
                                                        break;
                                                    case 126 :
                                                        state = 5 ;
                                                        break;
                                                    default:
                                                        LorlaRel.RTL.__Global.Abort();
                                                        break;
                                                }
                                            }

                                            break;
                                        case 4 :
                                            // Second byte of a large pair, valued 92 plus chr -
                                            // 33; for example, "$" (36) gives 95. Decoding then
                                            // returns to digit pairs.
                                            code = code + chr - 33 ;
                                            currentLine += new string( (char) ( 48 + ( code / 10 ) ), 1 ) ;
                                            digits ++ ;
                                            if( digits == dot_pos )
                                            {
                                                currentLine += "." ;
                                            }

                                            digits ++ ;
                                            currentLine += new string( (char) ( 48 + ( code % 10 ) ), 1 ) ;
                                            if( digits == dot_pos )
                                            {
                                                currentLine += "." ;
                                            }

                                            state = 3 ;
                                            break;
                                        case 5 :
                                            // After a number closed by "~", a space run, a line
                                            // end or a literal character may follow; a line end
                                            // here counts the line but makes no progress report.
                                            switch ( (int) ( chr ) )
                                            {
                                                case 32 :
                                                    state = 2 ;
                                                    break;
                                                case 125 :
                                                    lineNumber++ ;
                                                    return;

                                                default:
                                                    currentLine += new string( chr, 1 ) ;
                                                    state = 0 ;
                                                    break;
                                            }

                                            break;
                                        default:
                                            LorlaRel.RTL.__Global.Abort();
                                            break;
                                    }
                                }
                                finally
                                {
                                    rawPos++ ;
                                }
                            }
                        }
                    }
                    else if ( fileStream.Position < fileStream.Size )
                             {
                                 // Plain files take one physical line per call, with the same
                                 // progress reporting as a compressed line end.
                                 currentLine = fileStream.ReadLine() ;
                                 lineNumber++ ;
                                 if( ( ( lineNumber % 100 ) == 1 ) && ( Viewer != null ) )
                                 {
                                     b = false;
                                     if( isPreScan )
                                     {
                                         b = RaiseBusyShake( this, fileStream.Position, fileStream.Size + fileStream.Size ) ;
                                     }
                                     else if ( isTwoPass )
                                              {
                                                  b = RaiseBusyShake( this, fileStream.Position + fileStream.Size, fileStream.Size + fileStream.Size ) ;
                                              }
                                     else {
                                              b = RaiseBusyShake( this, fileStream.Position, fileStream.Size ) ;
                                          }
                                 }
                             }
                             else {
                                      isEof = true ;
                                  }
                }
                finally
                {
                    // Pads to at least 80 characters, even at end of file where currentLine is
                    // empty. This keeps the fixed-column reads in loadTable inside the string, and
                    // fetchChars at end of file gets spaces.
                    for( ll = LorlaRel.RTL.__Global.SafeLength( currentLine ) ; ll <= 79 ; ll++ )
                        currentLine += " " ;
                }
            }
            catch
            {
                // Any failure while reading or decoding becomes a text structure error carrying
                // the path and the current line number.
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Clear current line.
        /// </summary>
        internal void clearLine(
    )
        {
            // An empty line makes the next fetchChars call read a new line; parsers use this to
            // skip the rest of a record line.
            currentLine = "" ;
        }

        /// <summary>
        ///   Fetch a number of bytes from the file.
        /// </summary>
        /// <param name="i">
        ///   number of bytes to fetch
        /// </param>
        /// <returns>
        ///   string containing fetched bytes
        /// </returns>
        internal string fetchChars(
            int i
        )
        {
            int j ;
            string result ;

            // Takes i characters off the front of currentLine one at a time and calls readLine
            // whenever the line runs out, so a field may continue on the next line. For example,
            // with 5 characters left, fetchChars(14) takes those 5 and then 9 from the next line.
            result = "" ;

            for( j = i ; j > 0 ; j-- )
            {
                if( LorlaRel.RTL.__Global.IsStringEmpty( currentLine ) )
                {
                    readLine() ;
                }

                result += new string( currentLine[ 0 ], 1 ) ;
                currentLine = currentLine.Substring( 1 ) ;
            }

            return result;
        }

        /// <summary>
        ///   Load an ARC file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        internal void loadArc(
            string _mode
        )
        {
            int cover ;
            int size ;

            // Recorded before the pre-scan exit so that type detection sees the section.
            foundTypes |= DRAROVEL_ShapeType.Arc ;

            // The pre-scan and unrelated layer types return without reading. The section's lines
            // are then left to the scanFile loop, which only acts on lines whose first token names
            // a section or this cover's table.
            if( isPreScan )
            {
                return;
            }

            if( ( ShapeType != DRAROVEL_ShapeType.Arc ) && ( ShapeType != DRAROVEL_ShapeType.Polygon ) )
            {
                return;
            }

            try
            {
                if( ShapeType == DRAROVEL_ShapeType.Polygon )
                {
                    // For polygons, arcs go to arcList instead of the layer so that loadPal can
                    // build rings from them.
                    arcList = new TObjectList<object>() ;
                }

                // _mode is the section's precision token and must be one character; parseArc then
                // accepts only "2" or "3".
                if( _mode.Length != 1 )
                {
                    throw new System.Exception();
                }

                while( !isEof )
                {
                    // Each record header starts on a fresh line. Of its seven 10-character fields,
                    // the first is tested for the -1 end marker and the seventh gives the point
                    // count.
                    readLine() ;
                    cover = LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                    fetchChars( 10 ) ;
                    fetchChars( 10 ) ;
                    fetchChars( 10 ) ;
                    fetchChars( 10 ) ;
                    fetchChars( 10 ) ;
                    size = LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                    // A cover value of -1 ends the section; the loop also stops at end of file.
                    if( cover == -1 )
                    {
                        return;
                    }

                    parseArc( _mode[ 0 ], size ) ;
                }
            }
            catch
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Parse an ARC file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        /// <param name="_npnt">
        ///   node counter
        /// </param>
        internal void parseArc(
            char _mode,
            int _npnt
        )
        {
            int i ;
            DRAROVEL_Point pt ;
            DRAROVEL_Shape sa ;
            int bs ;

            // Mode "2" uses 14-character coordinates and "3" 21-character ones; any other mode
            // throws, which loadArc turns into a structure error.
            switch ( (int) ( _mode ) )
            {
                case 50 :
                    bs = 14 ;
                    break;
                case 51 :
                    bs = 21 ;
                    break;
                default:
                    bs = 0 ;
                    throw new System.Exception();
            }

            if( arcList != null )
            {
                // In polygon mode the arc stays out of the layer; its position in arcList gives
                // the arc number that PAL entries use.
                sa = new DRAROVEL_ShapeArc( null, null, false, 0, this ) ;
                arcList.Add( sa ) ;
            }
            else {
                     sa = CreateShape( DRAROVEL_ShapeType.Arc ) ;
                 }

            sa.Lock( DRAROVEL_Lock.Extent ) ;
            sa.AddPart() ;

            try
            {
                i = 0 ;
                // Coordinates start on the line after the header. Mode "2" holds two points (56
                // characters) per line and clears the line after every second point; mode "3"
                // clears after each point. Three points in mode "2" take two lines, and the second
                // is left uncleared, which is harmless because loadArc starts each header with
                // readLine.
                readLine() ;
                while( i < _npnt )
                {
                    pt.X = LorlaRel.RTL.__Global.DotStrToFloat( fetchChars( bs ) ) ;
                    pt.Y = LorlaRel.RTL.__Global.DotStrToFloat( fetchChars( bs ) ) ;
                    sa.AddPoint( pt ) ;
                    i++ ;
                    if( _mode == '2' )
                    {
                        if( ( i % 2 ) == 0 )
                        {
                            clearLine() ;
                        }
                    }
                    else
                    {
                        clearLine();
                    }
                }
            }
            finally
            {
                // Unlock runs even when a coordinate fails to parse. When the layer holds exactly
                // one item, its extent becomes this shape's extent.
                sa.Unlock() ;
                if( Items.Count == 1 )
                {
                    Extent = sa.Extent ;
                }
            }
        }

        /// <summary>
        ///   Load a LAB file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        internal void loadLab(
            string _mode
        )
        {
            int size ;

            // Recorded before the pre-scan exit so that type detection sees the section.
            foundTypes |= DRAROVEL_ShapeType.Point ;

            if( isPreScan )
            {
                return;
            }

            // Labels are loaded only into point or multipoint layers.
            if( ( ShapeType != DRAROVEL_ShapeType.Point ) && ( ShapeType != DRAROVEL_ShapeType.MultiPoint ) )
            {
                return;
            }

            try
            {
                if( _mode.Length != 1 )
                {
                    throw new System.Exception();
                }

                while( !isEof )
                {
                    // Each label record starts on a new line. Its first 10-character field is only
                    // tested for the -1 end marker, and parseLab continues with the next field.
                    readLine() ;
                    size = LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                    if( size == -1 )
                    {
                        return;
                    }

                    parseLab( _mode[ 0 ] ) ;
                }
            }
            catch
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Parse a LAB file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        internal void parseLab(
            char _mode
        )
        {
            DRAROVEL_Point pt;
            DRAROVEL_Shape sa;
            int bs ;

            switch ( (int) ( _mode ) )
            {
                case 50 :
                    bs = 14 ;
                    break;
                case 51 :
                    bs = 21 ;
                    break;
                default:
                    bs = 0 ;
                    throw new System.Exception();
            }

            // Each label becomes a one-point shape in the layer.
            sa = CreateShape( DRAROVEL_ShapeType.Point ) ;
            sa.Lock( DRAROVEL_Lock.Extent ) ;
            sa.AddPart() ;
            try
            {
                // The second 10-character field is stored in Tag; loadTable and parseRecord
                // compare it with attribute record numbers.
                sa.Tag = (IntPtr)LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                pt.X = LorlaRel.RTL.__Global.DotStrToFloat( fetchChars( bs ) ) ;
                pt.Y = LorlaRel.RTL.__Global.DotStrToFloat( fetchChars( bs ) ) ;
                sa.AddPoint( pt ) ;
                // Four more values follow the point and are read only to move past them. In mode
                // "2" the whole record fits in 76 characters of one line. In mode "3" the line is
                // cleared after the first two values, so the last two come from a new line.
                fetchChars( bs ) ;
                fetchChars( bs ) ;
                if( _mode == '3' )
                {
                    clearLine() ;
                }

                fetchChars( bs ) ;
                fetchChars( bs ) ;
                // Clearing ends the record, so that the next header starts on a fresh line.
                clearLine() ;
            }
            finally
            {
                sa.Unlock() ;
                if( Items.Count == 1 )
                {
                    // When the layer holds exactly one item, its extent becomes this label's
                    // extent.
                    Extent = sa.Extent ;
                }
            }
        }

        /// <summary>
        ///   Load an PAL file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        internal void loadPal(
            string _mode
        )
        {
            int size ;
            int bs ;
            bool first;

            // Recorded before the pre-scan exit so that type detection sees the section.
            foundTypes |= DRAROVEL_ShapeType.Polygon ;

            if( isPreScan )
            {
                return;
            }

            if( ShapeType != DRAROVEL_ShapeType.Polygon )
            {
                return;
            }

            try
            {
                // Unlike in loadArc and loadLab, _mode is indexed directly, so an empty mode fails
                // here and the catch turns the failure into a structure error.
                switch ( (int) ( _mode[ 0 ] ) )
                {
                    case 50 :
                        bs = 14 ;
                        break;
                    case 51 :
                        bs = 21 ;
                        break;
                    default:
                        bs = 0 ;
                        throw new System.Exception();
                }

                // Without arcs kept from an earlier ARC section there is nothing to build rings
                // from, so the section is rejected.
                if( arcList == null )
                {
                    throw new System.Exception();
                }

                // The first PAL record is passed to parsePal with first set, which reads its
                // entries without making a shape.
                first = true ;
                while( !isEof )
                {
                    // Record header: a 10-character arc count, then four values read and
                    // discarded, split over two lines in mode "3". The count is tested for -1 only
                    // after the whole header has been consumed.
                    readLine() ;
                    size = LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                    fetchChars( bs ) ;
                    fetchChars( bs ) ;
                    if( _mode[ 0 ] == '3' )
                    {
                        clearLine() ;
                    }

                    fetchChars( bs ) ;
                    fetchChars( bs ) ;
                    clearLine() ;
                    if( size == -1 )
                    {
                        break;
                    }

                    parsePal( size, first ) ;
                    first = false ;
                }
            }
            catch
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Parse a PAL file.
        /// </summary>
        /// <param name="size">
        ///   list size
        /// </param>
        /// <param name="first">
        ///   true for the first (universe) polygon
        /// </param>
        internal void parsePal(
            int size,
            bool first
        )
        {
            int i ;
            DRAROVEL_Shape sa ;
            int fcover ;
            DRAROVEL_Shape tsa ;
            DRAROVEL_Point par0 ;
            DRAROVEL_Point par1 ;
            bool do_pnt ;

            // par0 holds the first point of the current ring and par1 the point it ends at so far;
            // do_pnt marks that the next arc opens a ring.
            par0 = new DRAROVEL_Point() ;
            par1 = new DRAROVEL_Point() ;

            // The first record gets no shape, and its entries are read but ignored.
            if( !first )
            {
                sa = CreateShape( DRAROVEL_ShapeType.Polygon ) ;
                sa.Lock( DRAROVEL_Lock.Extent ) ;
                sa.AddPart() ;
                do_pnt = true ;
            }
            else {
                     sa = null;
                     do_pnt = false;
                 }

            try
            {
                for( i = 1 ; i <= size ; i++ )
                {
                    // Each entry is three 10-character fields, two entries per line (the line is
                    // cleared after every second one); only the first field, a signed arc number,
                    // is used.
                    fcover = LorlaRel.RTL.__Global.StrToInt( fetchChars( 10 ) ) ;
                    fetchChars( 10 ) ;
                    fetchChars( 10 ) ;
                    if( ( i % 2 ) == 0 )
                    {
                        clearLine() ;
                    }

                    if( first )
                    {
                        continue;
                    }

                    if( sa == null )
                    {
                        continue;
                    }

                    // Number 0 separates rings. If the ring does not end where it began, the
                    // part's own points are appended in reverse so that it runs back to its start;
                    // for example, A, B, C becomes A, B, C, C, B, A. Then a new part opens.
                    if( fcover == 0 )
                    {
                        if( !__Global.GisIsSamePoint( par0, par1 ) )
                        {
                            for( var n = sa.GetPartSize( sa.GetNumParts() - 1 ) - 1 ; n >= 0 ; n-- )
                            {
                                sa.AddPoint( sa.GetPoint( sa.GetNumParts() - 1, n ) ) ;
                            }
                        }

                        sa.AddPart() ;
                        do_pnt = true ;
                    }
                    else
                    {
                        // Arc number n is arcList[n-1]. Positive numbers add its points in stored
                        // order and negative ones in reverse, and par1 becomes the point the ring
                        // now ends at. For example, entries 3 and -5 add arc 3 forward, then arc 5
                        // backward.
                        tsa = arcList[ ( LorlaRel.RTL.__Global.Abs( fcover ) - 1 ) ] as DRAROVEL_Shape ;
                        if( fcover > 0 )
                        {
                            if( do_pnt )
                            {
                                par0 = tsa.GetPoint( 0, 0 ) ;
                            }

                            for( var n = 0 ; n <= tsa.GetPartSize( 0 ) - 1 ; n++ )
                            {
                                sa.AddPoint( tsa.GetPoint( 0, n ) ) ;
                            }

                            par1 = tsa.GetPoint( 0, tsa.GetPartSize( 0 ) - 1 ) ;
                        }
                        else
                        {
                            if( do_pnt )
                            {
                                par0 = tsa.GetPoint( 0, tsa.GetPartSize( 0 ) - 1 ) ;
                            }

                            for( var n = tsa.GetPartSize( 0 ) - 1 ; n >= 0 ; n-- )
                            {
                                sa.AddPoint( tsa.GetPoint( 0, n ) ) ;
                            }

                            par1 = tsa.GetPoint( 0, 0 ) ;
                        }

                        do_pnt = false ;
                    }
                }

                // The last ring gets the same closing step, since no 0 entry follows it.
                if( ( sa != null ) && ( !__Global.GisIsSamePoint( par0, par1 ) ) )
                {
                    for( var n = sa.GetPartSize( sa.GetNumParts() - 1 ) - 1 ; n >= 0 ; n-- )
                    {
                        sa.AddPoint( sa.GetPoint( sa.GetNumParts() - 1, n ) ) ;
                    }
                }
            }
            finally
            {
                if( sa != null )
                {
                    sa.Unlock() ;
                }

                // When the layer holds exactly one item, its extent becomes this polygon's extent.
                if( Items.Count == 1 )
                {
                    Extent = sa.Extent ;
                }
            }
        }

        /// <summary>
        ///   Load an PRJ file.
        /// </summary>
        /// <param name="_mode">
        ///   open mode
        /// </param>
        internal void loadPrj(
            string _mode
        )
        {
            try
            {
                // The projection section is skipped: lines are read until one reads "EOP",
                // ignoring case and trailing spaces, or the file ends.
                while( !isEof )
                {
                    readLine() ;
                    if( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.TrimRight( currentLine ), "EOP" ) ==
                        0 )
                    {
                        break ;
                    }
                }
            }
            catch
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Load an AAT/PAT file.
        /// </summary>
        /// <param name="tableExt">
        ///   table extension (.AAT or .PAT)
        /// </param>
        /// <param name="par1">
        ///   first header parameter
        /// </param>
        /// <param name="par2">
        ///   second header parameter
        /// </param>
        /// <param name="par3">
        ///   third header parameter
        /// </param>
        /// <param name="par4">
        ///   fourth header parameter
        /// </param>
        /// <param name="par5">
        ///   fifth header parameter
        /// </param>
        internal void loadTable(
            string tableExt,
            string par1,
            string par2,
            string par3,
            string par4,
            string par5
        )
        {
            int i, valCount, real_with, decim;
            bool v;
            DRAROVEL_LayerVector val_layer;
            string field_count;
            string rec_count;
            string ltype;
            string lname;
            string decimT;
            string ftypeTid;
            bool warn;

            // The header tokens after the table name shift by one when the first is "XX". For
            // example, "ROADS.PAT XX 4 4 80 120" gives 4 fields and 120 records from par3 and
            // par5, while "ROADS.PAT 4 4 80 120" gives the same from par2 and par4.
            if( par1 != "XX" )
            {
                field_count = par2;
                rec_count = par4;
            }
            else
            {
                field_count = par3;
                rec_count = par5;
            }

            // A table that does not fit the layer, or a layer with no shapes, is read into a
            // throwaway layer, so its lines are consumed without changing this layer. Arc layers
            // take only .AAT; point, multipoint and polygon layers take only .PAT.
            warn = false;
            if( ( ShapeType == DRAROVEL_ShapeType.Arc ) && ( tableExt != ".AAT" ) )
            {
                warn = true;
            }

            if( ( ( ShapeType == DRAROVEL_ShapeType.Point ) || ( ShapeType == DRAROVEL_ShapeType.MultiPoint ) ||
                ( ShapeType == DRAROVEL_ShapeType.Polygon ) ) && ( tableExt != ".PAT" )
            )
            {
                warn = true;
            }

            if( Items.Count <= 0 )
            {
                warn = true;
            }

            try
            {
                // open
                if( !warn )
                {
                    val_layer = this;
                }
                else
                {
                    val_layer = new DRAROVEL_LayerVector() ;
                }

                try
                {
                    i = 0 ;

                    valCount = LorlaRel.RTL.__Global.StrToInt( field_count ) ;

                    // Widths are rebuilt for each table, since parseRecord indexes them by field
                    // position.
                    fieldWidths.Clear() ;

                    bool skipfirstlineP;
                    skipfirstlineP = ( ShapeType == DRAROVEL_ShapeType.Polygon );

                    while( i < valCount )
                    {
                        // One field definition per line, read at fixed columns: name 0–15, width
                        // 16–18, decimals from column 33 unless column 32 holds "-", and type code
                        // 34–36. A field is added only when columns 65–68 hold a positive number;
                        // a skipped field also gets no width, so parseRecord reads only the widths
                        // of added fields.
                        readLine() ;

                        if( i < valCount )
                        {
                            val_layer.FName = LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.Copy(currentLine , 0, 16) ) ;
                            real_with = LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Copy(currentLine , 16, 3) ) ;
                            ltype = LorlaRel.RTL.__Global.Copy(currentLine , 34, 3) ;
                            lname = LorlaRel.RTL.__Global.Copy(currentLine , 65, 4) ;

                            if ( LorlaRel.RTL.__Global.Copy(currentLine , 32, 1) != new string('-', 1))
                                decim = LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Copy(currentLine , 33, 1)) ;
                            else
                                decim = 0 ;

                            if( LorlaRel.RTL.__Global.StrToInt( lname ) > 0 )
                            {
                                // The type code fixes the field type and the width read from each
                                // record. Type 20 with width 12 reads 12 characters and type 40
                                // reads 14. Type 50 reads 6 for width 2 or 11 for width 4; type 60
                                // reads 14 for width 4 or 24 for width 8. Other codes or widths
                                // throw.
                                switch ( LorlaRel.RTL.__Global.StrToInt( ltype ) )
                                {
                                    case 10:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.Date, 0, 0);
                                        fieldWidths.Add( 8 );
                                        break;
                                    case 20:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.String, real_with, 0);
                                        fieldWidths.Add( real_with );
                                        break;
                                    case 30:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.Number, real_with, 0);
                                        fieldWidths.Add( real_with );
                                        break;
                                    case 40:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.Float, 0, 0);
                                        fieldWidths.Add( 14 );
                                        break;
                                    case 50:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.Number, 11, 0);
                                        decimT = ( real_with ).ToString();
                                        if ( decimT == "2")
                                            fieldWidths.Add( 6 );
                                        else if ( decimT == "4")
                                            fieldWidths.Add( 11 );
                                        else{
                                            throw new System.Exception();
                                        }
                                        break;
                                    case 60:
                                        val_layer.AddField(val_layer.FName, DRAROVEL_FieldType.Number, real_with, decim);
                                        ftypeTid = ( real_with ).ToString();
                                        if ( ftypeTid == "4")
                                            fieldWidths.Add( 14 );
                                        else if ( ftypeTid =="8")
                                            fieldWidths.Add( 24 );
                                        else{
                                            throw new System.Exception();
                                        }
                                        break;
                                    default:
                                        throw new System.Exception();
                                }
                            }
                        }
                        i++ ;
                    }

                    // Records are matched to shapes in the order FindFirst and FindNext return
                    // them over the whole world; the loop stops at the record count or when the
                    // shapes run out.
                    if( object.ReferenceEquals(val_layer , this) )
                    {
                        i = 0 ;
                        valCount = LorlaRel.RTL.__Global.StrToInt( rec_count ) ;

                        DRAROVEL_Shape sa = val_layer.FindFirst( __Global.GisWholeWorld(), "" );
                        while( ( i < valCount ) && ( sa != null ) )
                        {
                            i++;
                            // Record i, counted from 1, is parsed only once i exceeds the shape's
                            // Tag; otherwise nothing is read for it and the same shape is tried
                            // with the next number. The shape advances only when parseRecord
                            // stored a value.
                            if ((int)sa.Tag < i)
                                v = parseRecord(i, val_layer, sa);
                            else
                                v = false;

                            // For polygons the first record never advances the shape, so the
                            // second record also goes to the first shape; parsePal makes no shape
                            // for the first PAL record.
                            if( skipfirstlineP )
                            {
                                skipfirstlineP = false;
                            }
                            else if( v )
                            {
                                sa = val_layer.FindNext() ;
                            }
                        }
                    }
                    else
                    {
                        i = 0 ;
                        valCount = LorlaRel.RTL.__Global.StrToInt( rec_count ) ;
                        for( ; i < valCount; i ++ )
                        {
                            // For a mismatched table every record is read with no shape, so the
                            // scan moves past the whole table.
                            parseRecord(i, val_layer, null) ;
                        }
                    }
                }
                finally
                {
                    // Only the temporary layer is freed; this layer keeps the fields it gained.
                    if( !object.ReferenceEquals( val_layer, this ) )
                    {
                        object obj = val_layer;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        val_layer = (DRAROVEL_LayerVector) obj;
                    }
                }
            }
            catch
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), Path, lineNumber );
            }
        }

        /// <summary>
        ///   Parse AAT/PAT structures.
        /// </summary>
        /// <param name="i">
        ///   Value index.
        /// </param>
        /// <param name="val_layer">
        ///   Layer where value will be placed.
        /// </param>
        /// <param name="sa">
        ///   Shape to which value will be placed.
        /// </param>
        /// <returns>
        ///   True for OK.
        /// </returns>
        internal bool parseRecord(
            int i,
            DRAROVEL_LayerVector val_layer,
            DRAROVEL_Shape sa
        )
        {
            int j;
            object val;
            DRAROVEL_FieldInfo fld;
            bool result = false;

            j = 0 ;
            // Each record starts on a new line. Fields are then fetched by their widths in field
            // order and may run onto the following lines.
            readLine() ;
            while( j < val_layer.Fields.Count )
            {
                fld = val_layer.FieldInfo( j ) ;
                val = fetchChars( fieldWidths[ j ] ) ;
                switch ( fld.FieldType )
                {
                    // A blank number becomes null; any other is reformatted with the field's
                    // NewWidth and NewDecimal, and text that does not parse also becomes null.
                    case DRAROVEL_FieldType.Number :
                        try
                        {
                            if (LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.VarToString(val))))
                                val = LorlaRel.RTL.__Global.NullVar();
                            else
                                val = LorlaRel.RTL.__Global.Format("%*.*f", new object[]{ fld.NewWidth, fld.NewDecimal, LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(val)) } ) ;
                        }
                        catch
                        {
                            val = LorlaRel.RTL.__Global.NullVar() ;
                        }
                        break;
                    case DRAROVEL_FieldType.Date :
                        try
                        {
                            // Date text shorter than 8 after trimming, or "00000000", becomes
                            // "18000101". The 8 digits are then split into year, month and day
                            // joined by "-"; for example, "19991231" gives "1999-12-31".
                            if ( LorlaRel.RTL.__Global.SafeLength(LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.VarToString(val))) < 8 )
                                val = "18000101" ;
                            else if ( LorlaRel.RTL.__Global.VarToString(val) == "00000000" )
                                val = "18000101" ;

                            val = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(LorlaRel.RTL.__Global.VarToString(val), 0, 4)) + "-" + LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(LorlaRel.RTL.__Global.VarToString(val), 4, 2)) + "-" + LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(LorlaRel.RTL.__Global.VarToString(val), 6, 2)) ;
                        }
                        catch
                        {
                            val = LorlaRel.RTL.__Global.NullVar() ;
                        }
                        break;
                    case DRAROVEL_FieldType.String :
                        // Strings lose trailing spaces; other types, such as the Float from type
                        // 40, keep the fetched text unchanged.
                        val = LorlaRel.RTL.__Global.TrimRight( LorlaRel.RTL.__Global.VarToString( val ) ) ;
                        break;
                }

                // j advances before the checks, so skipped fields still move on to the next width.
                j ++;
                // For the temporary layer, values are read only to consume them; sa is null there
                // and is never touched.
                if( !object.ReferenceEquals( val_layer, this ) )
                {
                    continue;
                }

                // A shape with a positive Tag takes values only from the record whose number
                // equals it; a shape without one takes the current record.
                if( ((int)sa.Tag > 0) && ((int)sa.Tag != i) )
                {
                    continue;
                }

                // Values are set by NewName. The result turns true once any value is stored, which
                // lets loadTable move to the next shape.
                sa.SetField( fld.NewName, val ) ;
                result = true;
            }
            return result;
        }

        #endregion

        protected internal override void setUp(
        )
        {
            ScanContext ctx ;

            // The context shares this layer with the static scan helpers and is reused by both
            // passes.
            ctx = new ScanContext() ;
            ctx.nf = this ;

            base.setUp();

            isTwoPass = false ;
            // Without a type from PreRecognize, a pre-scan collects the section types. Polygon
            // wins over Arc, Arc over MultiPoint and MultiPoint over Point; with none found, an
            // entry error names the ARC, PAL and LAB sections.
            if( ShapeType == DRAROVEL_ShapeType.Unknown )
            {
                isPreScan = true ;
                scanFile( ref ctx );
                if( ( foundTypes & DRAROVEL_ShapeType.Polygon ) != 0 )
                {
                    ShapeType = DRAROVEL_ShapeType.Polygon ;
                }
                else if ( ( foundTypes & DRAROVEL_ShapeType.Arc ) != 0 )
                         {
                             ShapeType = DRAROVEL_ShapeType.Arc ;
                         }
                else if ( ( foundTypes & DRAROVEL_ShapeType.MultiPoint ) != 0 )
                         {
                             ShapeType = DRAROVEL_ShapeType.MultiPoint ;
                         }
                else if ( ( foundTypes & DRAROVEL_ShapeType.Point ) != 0 )
                         {
                             ShapeType = DRAROVEL_ShapeType.Point ;
                         }
                else {
                         throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_E00ENTRY ) + "ARC;PAL;LAB", Path, 0 );
                }

                // Makes the loading pass report progress in the second half of the range.
                isTwoPass = true ;
            }

            // The layer supports only the chosen type.
            FSupportedShapes = ShapeType ;

            isPreScan = false ;
            // In the loading pass isPreScan is false, so the load methods now read the sections
            // that match ShapeType.
            scanFile( ref ctx );

            if( __Global.SafeFileExists( Path ) )
                FAge = __Global.GisFileAge( Path );
            // The info text ends with "ARC" for arcs, ".PAT" for polygons and "LAB" for every
            // other type.
            FFileInfo = "Arcinfo Export Format (E00) " ;
            if( ShapeType == DRAROVEL_ShapeType.Arc )
            {
                FFileInfo += "ARC";
            }
            else if ( ShapeType == DRAROVEL_ShapeType.Polygon )
                     {
                         FFileInfo += ".PAT" ;
                     }
            else {
                     FFileInfo += "LAB" ;
                 }
        }

        protected internal override void doDestroy(
    )
        {
            base.doDestroy();
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_LayerE00(
    )
        {
            // An Unknown type makes setUp run the pre-scan unless PreRecognize picks a type.
            FSubType |= (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.InMemory ;
            arcList = null ;
            ShapeType = DRAROVEL_ShapeType.Unknown ;
        }

        /// <inheritdoc/>
        public override bool PreRecognize(
            string _path,
            ref string _new_path
        )
        {
            ModeContext ctx ;
            int gp ;
            bool pretres;

            ctx = new ModeContext() ;

            // The base result is returned unchanged; this override only chooses ShapeType from a
            // mode given after "?" in local paths.
            pretres = base.PreRecognize( _path, ref _new_path ) ;

            if( !__Global.IsServerPath( _path ) )
            {
                gp = LorlaRel.RTL.__Global.Pos( new string('?', 1) , _path );
                if( gp == 0 )
                {
                    ctx.mode = "" ;
                }
                else
                {
                    // The mode is the tail of the path copied from just past the "?" position, up
                    // to 32767 characters.
                    ctx.mode = LorlaRel.RTL.__Global.Copy(_path , (gp+1) , 32767);
                }
            }
            else
            {
                ctx.mode = "";
            }

            // Modes are compared ignoring case: "arc" selects Arc, "pal" selects Polygon and "lab"
            // selects Point. Any other mode leaves ShapeType as it was.
            if( isMode( ref ctx, "arc" ) )
            {
                ShapeType = DRAROVEL_ShapeType.Arc ;
            }
            else if ( isMode( ref ctx, "pal" ) )
                     {
                         ShapeType = DRAROVEL_ShapeType.Polygon ;
                     }
            else if ( isMode( ref ctx, "lab" ) )
                     {
                         ShapeType = DRAROVEL_ShapeType.Point ;
                     }

            return pretres;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared instance, whose new() creates a fresh E00 layer.
            return MetaClass.Instance;
        }

        /// <summary>
        ///   Meta information.
        /// </summary>
        public class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>Global instance.</summary>
            public readonly static MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            #region Public

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerE00);
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                return new DRAROVEL_LayerE00() ;
            }

            #endregion Public
        }

        /// <summary>Layer subtype.</summary>
        public DRAROVEL_ShapeType ShapeType;

        internal static bool isSection( ref ScanContext _ctx, string _name )
        {
            // Exact ordinal match on the first token, so "ARC" matches but "arc" does not.
            return _ctx.par0 == _name;
        }

        internal static bool isTable( ref ScanContext _ctx, string _ext )
        {
            // The first token must equal the cover name plus the extension; for example, cover
            // "ROADS" matches "ROADS.AAT".
            return _ctx.par0 == _ctx.nf.coverName + _ext;
        }

        internal static void splitLine( ref ScanContext _ctx )
        {
                // All seven tokens are cleared first, so a short or skipped line keeps nothing
                // from the previous line.
                _ctx.par0 = "" ;
                _ctx.par1 = "" ;
                _ctx.par2 = "" ;
                _ctx.par3 = "" ;
                _ctx.par4 = "" ;
                _ctx.par5 = "" ;
                _ctx.par6 = "" ;
                // A non-empty line that starts with a space yields no tokens, so scanFile's
                // dispatch ignores it.
                if( ( string.CompareOrdinal( _ctx.nf.currentLine, "" ) > 0 ) && ( _ctx.nf.currentLine[ 0 ] == ' ' ) )
                {
                    return;
                }

                // Tokens are split on spaces; up to seven are kept in par0–par6, and any further
                // tokens are left in the tokenizer result only.
                _ctx.tkn.ExecuteEx( _ctx.nf.currentLine, ' ' ) ;
                if( _ctx.tkn.Result.Count > 0 )
                {
                    _ctx.par0 = _ctx.tkn.Result[ 0 ] ;
                }

                if( _ctx.tkn.Result.Count > 1 )
                {
                    _ctx.par1 = _ctx.tkn.Result[ 1 ] ;
                }

                if( _ctx.tkn.Result.Count > 2 )
                {
                    _ctx.par2 = _ctx.tkn.Result[ 2 ] ;
                }

                if( _ctx.tkn.Result.Count > 3 )
                {
                    _ctx.par3 = _ctx.tkn.Result[ 3 ] ;
                }

                if( _ctx.tkn.Result.Count > 4 )
                {
                    _ctx.par4 = _ctx.tkn.Result[ 4 ] ;
                }

                if( _ctx.tkn.Result.Count > 5 )
                {
                    _ctx.par5 = _ctx.tkn.Result[ 5 ] ;
                }

                if( _ctx.tkn.Result.Count <= 6 )
                {
                    return;
                }

                _ctx.par6 = _ctx.tkn.Result[ 6 ] ;
        }

        internal static void scanFile(
            ref ScanContext _ctx
        )
        {
            object obj;

            // Every pass restarts the reader: plain mode so that the first line is read as plain
            // text, the raw buffer marked empty with -1, a new stream and a line count of zero.
            _ctx.nf.isCompressed = false ;
            _ctx.nf.rawPos = -1 ;
            _ctx.nf.rawLength = -1 ;
            _ctx.nf.fileStream = new DRAROVEL_BufferedFileStream( _ctx.nf.Path, DRAROVEL_StreamMode.Read );
            _ctx.nf.isEof = false ;
            _ctx.nf.lineNumber = 0 ;
            _ctx.nf.RaiseBusyPrepare( _ctx.nf,
                                      LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new object[]{ _ctx.nf.Name } ) ) ;
            // The layer stays locked for the whole pass; the outer finally unlocks it.
            _ctx.nf.Lock() ;

            try
            {

                // Cleared on each pass; setUp reads it only after the pre-scan.
                _ctx.nf.foundTypes = default( DRAROVEL_ShapeType ) ;
                _ctx.tkn = new DRAROVEL_Tokenizer() ;
                _ctx.nf.fieldWidths = new TList<int>() ;

                try
                {
                    while( !_ctx.nf.isEof )
                    {
                        _ctx.nf.readLine() ;
                        splitLine( ref _ctx ) ;
                        // The first line must be "EXP" with a compression flag of "0" or "1", or a
                        // structure error is raised. The cover name comes from the upper-cased
                        // file name without extension when the line has fewer than three tokens;
                        // otherwise it comes from the line text starting at the third token,
                        // without extension.
                        if( _ctx.nf.lineNumber == 1 )
                        {
                            if( _ctx.tkn.Result.Count < 2 )
                            {
                                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), _ctx.nf.Path, _ctx.nf.lineNumber );
                            }

                            if( !isSection( ref _ctx, "EXP" ) )
                            {
                                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), _ctx.nf.Path, _ctx.nf.lineNumber );
                            }

                            if( _ctx.par1 ==
                                new string( '0', 1 ) )
                            {
                                _ctx.nf.isCompressed = false ;
                            }
                            else if( _ctx.par1 == new string( '1', 1 ) )
                                     {
                                         _ctx.nf.isCompressed = true ;
                                     }
                            else {
                                     throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), _ctx.nf.Path, _ctx.nf.lineNumber );
                                 }

                            if( _ctx.tkn.Result.Count < 3 )
                            {
                                _ctx.nf.coverName = __Global.GetFileNameNoExt(LorlaRel.RTL.__Global.UpperCase(_ctx.nf.Path));
                            }
                            else {
                                     _ctx.nf.coverName = __Global.GetFileNameNoExt(LorlaRel.RTL.__Global.Copy(_ctx.nf.currentLine, LorlaRel.RTL.__Global.Pos(_ctx.par2 , _ctx.nf.currentLine ), 8192));
                                 }
                        }

                        // Dispatch on the first token. Each load method reads its section's lines
                        // itself, and the loop continues with the line after them; lines with
                        // other tokens are ignored.
                        if( LorlaRel.RTL.__Global.IsStringEmpty( _ctx.par0 ) )
                        {
                            // do nothing
                        }
                        else if ( isSection( ref _ctx, "ARC" ) )
                                 {
                                     _ctx.nf.loadArc( _ctx.par1 ) ;
                                 }
                        else if ( isSection( ref _ctx, "LAB" ) )
                                 {
                                     _ctx.nf.loadLab( _ctx.par1 ) ;
                                 }
                        else if ( isSection( ref _ctx, "PAL" ) )
                                 {
                                     _ctx.nf.loadPal( _ctx.par1 ) ;
                                 }
                        else if ( isSection( ref _ctx, "PRJ" ) )
                                 {
                                     _ctx.nf.loadPrj( _ctx.par1 ) ;
                                 }
                        else if ( isTable( ref _ctx, ".AAT" ) )
                                 {
                                     _ctx.nf.loadTable( ".AAT", _ctx.par1, _ctx.par2,
                                                        _ctx.par3, _ctx.par4, _ctx.par5 ) ;
                                 }
                        else if ( isTable( ref _ctx, ".PAT" ) )
                                 {
                                     _ctx.nf.loadTable( ".PAT", _ctx.par1, _ctx.par2,
                                                        _ctx.par3, _ctx.par4, _ctx.par5 ) ;
                                 }
                    }
                }
                finally
                {
                    // The tokenizer is freed even when a section fails.
                    obj = _ctx.tkn;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    _ctx.tkn = (DRAROVEL_Tokenizer)obj;
                }
            }
            finally
            {
                _ctx.nf.Unlock();
                _ctx.nf.RaiseBusyRelease(_ctx.nf);
                obj = _ctx.nf.fileStream;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _ctx.nf.fileStream = (DRAROVEL_BufferedFileStream) obj;
                obj = _ctx.nf.fieldWidths;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _ctx.nf.fieldWidths = (TList<int>) obj;
                // arcList is freed at the end of each pass, so rings are built only from arcs read
                // in the same pass.
                obj = _ctx.nf.arcList;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _ctx.nf.arcList = (TObjectList<object>) obj;
                // After a loading pass, if GisIsNoWorld holds for the extent, an entry error names
                // the section expected for ShapeType: ARC, PAL or LAB.
                if( !_ctx.nf.isPreScan )
                {
                    if( __Global.GisIsNoWorld( _ctx.nf.Extent ) )
                    {
                        switch ( _ctx.nf.ShapeType )
                        {
                            case DRAROVEL_ShapeType.Arc :
                                _ctx.stmp = "ARC";
                                break;
                            case DRAROVEL_ShapeType.Polygon :
                                _ctx.stmp = "PAL";
                                break;
                            default:
                                _ctx.stmp = "LAB";
                                break;
                        }

                        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_E00ENTRY ) +
                                                   _ctx.stmp, _ctx.nf.Path, 0 ) ;
                    }
                }
            }
        }

        internal static bool isMode( ref ModeContext _ctx, string equ )
        {
            // Whole-string comparison ignoring case, through CompareText.
            return LorlaRel.RTL.__Global.CompareText( _ctx.mode, equ ) == 0;
        }

        /// <summary>
        /// Scan state passed by ref between the static helpers: the layer being read, up to seven
        /// tokens of the current line, the tokenizer and a scratch string for error text.
        /// </summary>
        internal struct ScanContext
        {
            public string par0;
            public DRAROVEL_LayerE00 nf;
            public string par1;
            public string par2;
            public string par3;
            public string par4;
            public string par5;
            public string par6;
            public DRAROVEL_Tokenizer tkn;
            public string stmp;
        }

        /// <summary>
        /// Holds the mode text that PreRecognize takes from the path.
        /// </summary>
        internal struct ModeContext
        {
            public string mode;
        }
    }
}
