/*
 * Reads and writes a table definition file. Prerecognize loads the file, trims each line, skips to
 * the definition block and dispatches on each line's keyword. It stores the file path, type, code
 * page, table name and coordinate-system line, and leaves the lines of the field or control-point
 * section in sectionLines. ReadFieldsStructure or ReadRaster must run afterwards, because they
 * consume that section to build a vector layer's fields or a raster layer's world transform. Write
 * goes the other way: it writes header, data, map and optional R-tree files under temporary names
 * through exportForEach, then swaps them into place in replaceFiles, keeping backups.
 */
namespace LorlaRel.RENNORIX
{
  #region Global references

  using System;
  using System.IO;
  using System.Threading;
  using System.Security.Cryptography;

  using LorlaRel.RTL;
  using global::Internal;

  #endregion

  /// <summary>
  /// Table file hadling.
  /// </summary>
  public class DRAROVEL_FileTAB
    : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// File types returned by Prerecognize.
    /// </summary>
    public static class DRAROVEL_TABFileType
    {
      /// <summary>
      /// MapInfo Raster image.
      /// </summary>
      public const Int32 RasterTAB = 3 ;
    }

    #region Private

      /// <summary>
      /// Parsing state shared by the static parse helpers and passed by ref so they can advance it.
      /// tkn is one tokenizer reused for every line, me is the instance whose fields receive
      /// results, and line is the current line.
      /// </summary>
      internal struct ParseContext { public DRAROVEL_Tokenizer tkn; public DRAROVEL_FileTAB me; public int line_no; public string line; };

      /// <summary>
      /// Raw text of one field definition before conversion; all three parts stay strings so
      /// getFieldWidth and getFieldDecimal can fall back to defaults on bad input.
      /// </summary>
      internal struct FieldDesc
      {
        public String stype ;
        public String swidth ;
        public String sdecimal ;
      }

      /// <summary>
      /// Whole file after Prerecognize trims it; the parse helpers consume it from the front by
      /// deleting index 0.
      /// </summary>
      internal TStringList lines;

      /// <summary>
      /// Lines of the last section read, either field definitions or control points, waiting for
      /// ReadFieldsStructure or ReadRaster.
      /// </summary>
      internal TStringList sectionLines;

      /// <summary>
      /// Line counter value when the section started; the Read methods count up from it to report
      /// the failing line.
      /// </summary>
      internal int sectionLineNo;

      internal string path;

      /// <summary>
      /// 0 none or unknown type keyword, 1 native or linked, 2 DBF, 3 raster, 4 Access, 5 seamless,
      /// as set by Prerecognize and parseTypeLine.
      /// </summary>
      internal int fileType;

      /// <summary>
      /// Starts as the system code page from the constructor and is overwritten only when the Type
      /// line names WINDOWSLATIN1 (1252) or WINDOWSLATIN2 (1250).
      /// </summary>
      internal int codePage;

      internal string filePath;

      /// <summary>
      /// Entire CoordSys line as read, later handed to doCoordSys by ReadRaster.
      /// </summary>
      internal string coordSys;

      internal string tableName;

      /// <summary>
      /// Builds the layer's coordinate system from the stored CoordSys text. If building fails, the
      /// layer is given the unknown coordinate system before the exception is rethrown, so the
      /// caller sees both the error and a layer left with a defined CS.
      /// </summary>
      protected internal void doCoordSys( string _param, DRAROVEL_LayerPixel _layer )
      {
        try
        {
          _layer.CS = DRAROVEL_CSFactoryMapInfo.BuildCs( _param );
        }
        catch ( Exception ) // there may be not-supported proj string
        {
          _layer.CS = __Global.CSUnknownCoordinateSystem();
          throw;
        }
      }

      /// <summary>
      /// Renders a field as its table type text from its type (a), width (b), decimals (c) and
      /// binary size (d). A String of width 30 gives "Char (30)". A Number with no decimals gives
      /// SmallInt for size 2 and Integer for size 4, otherwise "Decimal (b,0)". Field types with no
      /// case return null.
      /// </summary>
      internal static string getTabFieldType( DRAROVEL_FieldType a, int b, int c, int d )
      {
        string result = default( string );

        switch ( a )
        {
          case DRAROVEL_FieldType.String:
            result = LorlaRel.RTL.__Global.Format(
              "%s (%d)",
              new object[]{"Char", b}
            ) ;
            break;
          case DRAROVEL_FieldType.Number:
            // A Number with decimals becomes Float when its binary size is 8. If fewer than two
            // characters are left for the integer part, the decimals are reduced to width minus 2:
            // width 5 with 4 decimals gives "Decimal (5,3)". Width 10 with 2 decimals gives
            // "Decimal (10,2)".
            if ( c == 0 )
            {
              if ( d == 2 )
                result = LorlaRel.RTL.__Global.Format(
                  "%s",
                  new object[]{"SmallInt"}
                )
                   ;
              else if ( d == 4 )
                result = LorlaRel.RTL.__Global.Format(
                  "%s",
                  new object[]{"Integer"}
                )
                   ;
              else result = LorlaRel.RTL.__Global.Format(
                  "%s (%d,%d)",
                  new object[]{"Decimal", b, 0}
                ) ;
            }
            else if ( d == 8 )
              result = LorlaRel.RTL.__Global.Format(
                "%s",
                new object[]{"Float"}
              )
                 ;
            else if ( b - c < 2  )
              result = LorlaRel.RTL.__Global.Format(
                "%s (%d,%d)",
                new object[]{"Decimal", b, b-2}
              ) ;
            else result = LorlaRel.RTL.__Global.Format(
                "%s (%d,%d)",
                new object[]{"Decimal", b, c}
              ) ;

            break;
          case DRAROVEL_FieldType.Float:
            result = LorlaRel.RTL.__Global.Format(
              "%s",
              new object[]{"Float"}
            ) ;
            break;
          case DRAROVEL_FieldType.Boolean:
            result = LorlaRel.RTL.__Global.Format(
              "%s",
              new object[]{"Logical"}
            ) ;
            break;
          case DRAROVEL_FieldType.Date:

            // A 4-byte date of width 8 is written as Time and any other 4-byte date as Date; other
            // binary sizes give DateTime. ReadFieldsStructure reads these back with the same
            // widths and sizes.
            if ( d == 4  )
            {
              if   ( b == 8  )
                result = LorlaRel.RTL.__Global.Format(
                  "%s",
                  new object[]{"Time"}
                ) ;
              else result = LorlaRel.RTL.__Global.Format(
                  "%s",
                  new object[]{"Date"}
                ) ;
            }
            else result = LorlaRel.RTL.__Global.Format(
                "%s",
                new object[]{"DateTime"}
              ) ;
            break;
        }

        return result;
      }

      /// <summary>
      /// The second space-separated token of the File line becomes filePath; a line with only one
      /// token clears it to an empty string.
      /// </summary>
      internal static void parseFileLine( ref ParseContext a, string b )
      {
        a.tkn.Execute( b, new[]{' '}, true ) ;
        if ( a.tkn.Result.Count < 2 )
          a.me.filePath = "" ;
        else a.me.filePath = a.tkn.Result[1] ;
      }

      /// <summary>
      /// The line is upper-cased before splitting, so every token compared here, and the stored
      /// tableName, is in upper case. An unrecognised second token leaves fileType at 0, and LINKED
      /// is treated like NATIVE.
      /// </summary>
      internal static void parseTypeLine( ref ParseContext a, string b )
      {
        a.me.fileType = 0 ;
        a.tkn.Execute( LorlaRel.RTL.__Global.UpperCase( b ), new[]{' '}, true ) ;
        if ( a.tkn.Result.Count < 2 )
          return ;
        if ( a.tkn.Result[1] == "NATIVE" )
          a.me.fileType = 1 ;
        else if ( a.tkn.Result[1] == "DBF" )
          a.me.fileType = 2 ;
        else if ( a.tkn.Result[1] == "RASTER" )
          a.me.fileType = 3 ;
        else if ( a.tkn.Result[1] == "ACCESS" )
          a.me.fileType = 4 ;
        else if ( a.tkn.Result[1] == "LINKED" )
          a.me.fileType = 1 ;
        // For non-Access tables the charset name is the fourth token. For Access tables the third
        // token must be TABLE, the fourth is the table name and the sixth is the charset.
        if ( a.me.fileType != 4 ) // not applicable for
        {
          // ACCESS table
          if ( a.tkn.Result.Count < 4 )
            return ;
          if ( a.tkn.Result[3] == "WINDOWSLATIN1" )
            a.me.codePage = 1252 ;
          else if ( a.tkn.Result[3] == "WINDOWSLATIN2" )
            a.me.codePage = 1250 ;
        }
        else
        {
          if ( a.tkn.Result[2] != "TABLE" )
            return ;
          a.me.tableName = a.tkn.Result[3] ;
          if ( a.tkn.Result.Count < 5 )
            return ;
          if ( a.tkn.Result[5] == "WINDOWSLATIN1" )
            a.me.codePage = 1252 ;
          else if ( a.tkn.Result[5] == "WINDOWSLATIN2" )
            a.me.codePage = 1250 ;
        }
      }

      internal static void parseCoordSysLine( ref ParseContext a, string b )
      {
        a.me.coordSys = b ;
      }

      /// <summary>
      /// Collects consecutive control-point lines into sectionLines. It stops, leaving the stopping
      /// line in lines for the caller's loop, at the first line whose Pos of '(' is nonzero, using
      /// the same Pos test as the keyword checks. Consumed lines do not advance line_no.
      /// </summary>
      internal static void readControlPoints( ref ParseContext a )
      {
        a.me.sectionLines.Clear() ;
        a.me.sectionLineNo = a.line_no ;
        while ( a.me.lines.Count > 0 )
        {
          a.line = a.me.lines[0] ;
          if ( LorlaRel.RTL.__Global.Pos( new string( '(', 1 ), a.line ) != 0 )
            return ;
          a.me.lines.Delete( 0 ) ;
          a.me.sectionLines.Add( a.line ) ;
        }
      }

      /// <summary>
      /// Reads the "Fields n" line, split on spaces and colons, and takes its second token as the
      /// count. The first loop only ever handles one line: it returns on a short line or a
      /// non-numeric count, leaving sectionLines empty, and breaks otherwise.
      /// </summary>
      internal static void readFieldLines( ref ParseContext a )
      {
        Int32 i ;
        String s ;

        i   = 0 ;
        s = "" ;
        a.me.sectionLines.Clear() ;

        // find "Field: n" line
        while ( a.me.lines.Count > 0 )
        {
          a.line = a.me.lines[0] ;
          a.me.lines.Delete( 0 ) ;
          a.tkn.Execute( LorlaRel.RTL.__Global.
                          UpperCase( a.line ), new[]{' ',':'}, false 
                      ) ;
          if ( a.tkn.Result.Count < 2 )
            return ;
          try
          {

            i = LorlaRel.RTL.__Global.StrToInt( a.tkn.
                Result[1] ) ;
          }
          catch ( Exception )
          {

            return ;
          }
          break ;

        }
        a.me.sectionLineNo = a.line_no ;
        // Moves up to n following lines into sectionLines; if the file ends early, the section is
        // simply shorter than the declared count.
        while ( ( i > 0  ) & ( a.me.lines.Count > 0  ) )
        {
          a.line = a.me.lines[0] ;
          a.me.lines.Delete( 0 ) ;
          a.me.sectionLines.Add( a.line ) ;
          i-- ;
        }

      }

      /// <summary>
      /// Type names are compared with CompareText, so "decimal" and "DECIMAL" both match "Decimal".
      /// </summary>
      internal static bool isFieldType( ref FieldDesc a, String b )
      {
        bool result = ( (LorlaRel.RTL.__Global.CompareText(a.stype,b)) == ( 0 ) ) ;

        return result;
      }

      /// <summary>
      /// Width falls back to 10 both when the width token is empty and when StrToInt throws, so a
      /// malformed width never aborts reading the structure.
      /// </summary>
      internal static int getFieldWidth( ref FieldDesc a )
      {
        try
        {

          if   (  LorlaRel.RTL.__Global.IsStringEmpty(a.swidth) ) return ( 10  ) ;
          else           return (  LorlaRel.RTL.__Global.StrToInt( a.swidth ) ) ;
        }
        catch ( Exception )
        {

          return ( 10  ) ;
        }
      }

      /// <summary>
      /// Decimals fall back to 2 on an empty or unparsable token, matching the way getFieldWidth
      /// falls back to 10.
      /// </summary>
      internal static int getFieldDecimal( ref FieldDesc a )
      {
        try
        {

          if   (  LorlaRel.RTL.__Global.IsStringEmpty(a.sdecimal) ) return ( 2  ) ;
          else           return (  LorlaRel.RTL.__Global.StrToInt( a.sdecimal ) ) ;
        }
        catch ( Exception )
        {

          return ( 2  ) ;
        }
      }

      /// <inheritdoc/>
      protected internal override void doDestroy()
      {
        // Both string lists created in the constructor are freed here before the base class tears
        // down.
        object olines = lines ;
        LorlaRel.RTL.__Global.FreeObject( ref olines ) ;
        lines = (TStringList)olines ;
        object osectionLines = sectionLines ;
        LorlaRel.RTL.__Global.FreeObject( ref osectionLines ) ;
        sectionLines = (TStringList)osectionLines ;
        base.doDestroy();
      }

      /// <summary>
      /// The projection parameters fill ProjectionParams slots 0 to 5, and any slots beyond the parsed count
      /// are zeroed. The matrix must hold at least 7 values, because it is indexed up to [6]
      /// without a length check.
      /// </summary>
      internal static void setMapCoordSys( ref WriteContext a, DRAROVEL_CSCoordinateSystem b )
      {
        // Datum, ellipsoid, units and projection codes are narrowed to Byte or UInt16 when stored
        // in the map header. DatumParams[4] receives the prime meridian in degrees, converted from
        // radians, for projected and geographic systems, and 0 for any other kind.
        int i ;

        Int32 lv_datum = 0;
        Int32 lv_ellipsoid = 0;
        Int32 lv_unitscode = 0;
        Int32 lv_envelope = 0;
        Double[] lv_params = null;
        Double[] lv_matrix = null;

        DRAROVEL_CSFactoryMapInfo.ParseCs( b, ref lv_datum, ref lv_ellipsoid, ref lv_unitscode,
          ref lv_envelope, ref lv_params, ref lv_matrix  );

        a.poFile.MapHeader.Block.Projection.DatumCode  = (Byte)lv_datum ;
        a.poFile.MapHeader.Block.Projection.EllipsoidCode = (UInt16)lv_ellipsoid ;
        a.poFile.MapHeader.Block.Projection.UnitsCode = (Byte)lv_unitscode ;
        a.poFile.MapHeader.Block.Projection.ProjectionCode = (Byte)lv_envelope ;
        if ( lv_params != null )
        {
          for ( i = 0 ; i < lv_params.Length  ; i ++ )
          {
            a.poFile.MapHeader.Block.Projection.ProjectionParams[i] =
              lv_params[i]  ;
          }
        }
        for ( i = ( lv_params == null ?0:lv_params.Length  ) ;  i <= 5  ; i ++ )
        {
          a.poFile.MapHeader.Block.Projection.ProjectionParams[i] =
            0 ;
        }
        a.poFile.MapHeader.Block.Projection.DatumShiftX  =   lv_matrix[0] ;
        a.poFile.MapHeader.Block.Projection.DatumShiftY  =   lv_matrix[1] ;
        a.poFile.MapHeader.Block.Projection.DatumShiftZ =   lv_matrix[2] ;
        a.poFile.MapHeader.Block.Projection.DatumParams[0] =  lv_matrix[3] ;
        a.poFile.MapHeader.Block.Projection.DatumParams[1] =  lv_matrix[4] ;
        a.poFile.MapHeader.Block.Projection.DatumParams[2] =  lv_matrix[5] ;
        a.poFile.MapHeader.Block.Projection.DatumParams[3] =  lv_matrix[6] ;
        if  ( b is DRAROVEL_CSProjectedCoordinateSystem )
          a.poFile.MapHeader.Block.Projection.DatumParams[4] = LorlaRel.RTL.__Global.RadToDeg( ( (DRAROVEL_CSProjectedCoordinateSystem)
              ( b ) ).Geocs.PrimeMeridian.Longitude );
        else if ( b is DRAROVEL_CSGeographicCoordinateSystem )
          a.poFile.MapHeader.Block.Projection.DatumParams[4] =
            LorlaRel.RTL.__Global.RadToDeg( ((DRAROVEL_CSGeographicCoordinateSystem)( b ))
              .PrimeMeridian.Longitude );
        else a.poFile.MapHeader.Block.Projection.DatumParams[4] = 0 ;
      }

      /// <summary>
      /// Swaps the finished temporary files into place. It first deletes old backups of the table,
      /// map, id and data files (and the R-tree when used) and closes the map writer so its files
      /// can be renamed. It then renames each live file to its backup name, ignoring the result so
      /// a first-time write with no originals still proceeds. Finally it renames each temporary
      /// file to the live name.
      /// </summary>
      internal static void replaceFiles( ref WriteContext a )
      {
        try
        {

          LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(
            a.mf.path )) ;
          LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(
            a.map_path )) ;
          LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(
            a.id_path )) ;
          LorlaRel.RTL.__Global.
            DeleteFile(__Global.GetBackupName( ( a._self as DRAROVEL_LayerTAB ).PathDAT )) ;
          a.poFile.Close() ;
          if  ( a.isrtree  )
            LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(
              a.rtree_path ) ) ;
          LorlaRel.RTL.__Global.RenameFile(  a.mf.path,
            __Global.GetBackupName( a.mf.path ) ) ;
          LorlaRel.RTL.__Global.RenameFile(  a.map_path,
            __Global.GetBackupName( a.map_path ) ) ;
          LorlaRel.RTL.__Global.RenameFile(  a.id_path,
            __Global.GetBackupName( a.id_path ) ) ;
          LorlaRel.RTL.__Global.
            RenameFile(  ( a._self as DRAROVEL_LayerTAB ).PathDAT,
            __Global.GetBackupName( ( a._self as DRAROVEL_LayerTAB ).PathDAT ) ) ;
          if  ( a.isrtree  )
            LorlaRel.RTL.__Global.RenameFile(  a.rtree_path,
              __Global.GetBackupName( a.rtree_path ) ) ;
          // Any failed temporary rename throws with the file and the last OS error. The catch
          // renames every backup back to its live name and removes the temporary R-tree, then
          // rethrows, so the caller sees the error with the previous files restored as far as
          // those renames succeed.
          try
          {

            if  ( !LorlaRel.RTL.__Global.RenameFile(  __Global.GetTemporaryName(
              a.mf.path ), a.mf.path ) )
              throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE  ),
                                        a.mf.path,
                                        LorlaRel.RTL.__Global.GetLastError()
                                      ) ;
            if  ( !LorlaRel.RTL.__Global.RenameFile(  __Global.GetTemporaryName(
              a.map_path ), a.map_path ) )
              throw new EGIS_Exception ( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ),
                                         a.map_path,
                                         LorlaRel.RTL.__Global.GetLastError()
                                       ) ;
            if  ( !LorlaRel.RTL.__Global.RenameFile(  __Global.GetTemporaryName(
              a.id_path ), a.id_path ) )
              throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ),
                                        a.id_path, LorlaRel.RTL.__Global.GetLastError()
                                      ) ;
            if  ( !LorlaRel.RTL.__Global.RenameFile(  __Global.GetTemporaryName(
              ( a._self as DRAROVEL_LayerTAB ).PathDAT), ( a._self as DRAROVEL_LayerTAB ).PathDAT ) )
              throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ),
                                       ( a._self as DRAROVEL_LayerTAB ).PathDAT,
                                       LorlaRel.RTL.__Global.GetLastError()
                                      ) ;
            if  ( a.isrtree )
              if  ( !LorlaRel.RTL.__Global.RenameFile(  __Global.GetTemporaryName(
                a.rtree_path ), a.rtree_path ) )
                throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ),
                                         a.rtree_path,
                                         LorlaRel.RTL.__Global.GetLastError()
                                        ) ;
          }
          catch ( Exception )
          {
            LorlaRel.RTL.__Global.RenameFile(
              __Global.GetBackupName( a.mf.path ), a.mf.path ) ;
            LorlaRel.RTL.__Global.RenameFile(
              __Global.GetBackupName( a.map_path ), a.map_path ) ;
            LorlaRel.RTL.__Global.RenameFile(
            __Global.GetBackupName( a.id_path ), a.id_path ) ;
            LorlaRel.RTL.__Global.RenameFile(
              __Global.GetBackupName( ( a._self as DRAROVEL_LayerTAB ).
                PathDAT ), ( a._self as DRAROVEL_LayerTAB ).PathDAT ) ;
            if  ( a.isrtree )
            {
              LorlaRel.RTL.__Global.RenameFile(
                __Global.GetBackupName( a.rtree_path ),
                a.rtree_path ) ;
              LorlaRel.RTL.__Global.
                DeleteFile( __Global.GetTemporaryName(a.rtree_path) ) ;
            }
            throw ;
          }
        }
        finally
        {
        }
      }

      /// <summary>
      /// Guarantees the destination has at least one live field. It counts fields that are neither
      /// temporary nor deleted; when there are none, it revives a deleted field named _DUMMY or
      /// adds a one-character string field with that name. In a do-while, continue jumps to the
      /// while test, so ++i still runs for skipped fields.
      /// </summary>
      internal static void ensureFields( ref WriteContext a )
      {
        Int32 i ;
		Int32 l ;
        l = 0 ;
        DRAROVEL_FieldInfo fld ;
        {
          Int32 i_ = a._self.Fields.Count - 1 ;
          i = 0 ;
          if ( i <= i_  )
          {
            do
            {
              fld = a._self.FieldInfo( i ) ;
              if  ( fld.Temporary  ) continue ;
              if  ( fld.Deleted   ) continue ;
              l++ ;
            } while( ++i <= i_ ) ;
          }
        }
        if  ( l > 0  ) return ;
        i = a._self.FindField( "_DUMMY" ) ;
        if  ( i >= 0  )
        {
          fld = a._self.FieldInfo( i ) ;
          fld.Deleted = false ;
        }
        else
        {
          a._self.AddFieldInternal(
            "_DUMMY",
            DRAROVEL_FieldType.String,
            1,
            0
          ) ;
        }
      }

      /// <summary>
      /// Mirrors the source layer's fields into the destination. It skips file-format fields unless
      /// they are the UID, and skips temporary fields. A deleted source field marks the destination
      /// field of the same new name as deleted; the null check covers a name that has no match.
      /// </summary>
      internal static void copyFields( ref WriteContext a, DRAROVEL_LayerVector
          _layer )
      {
        Int32 i ;
        DRAROVEL_FieldInfo fld ;
        String name ;
        Boolean owid = __Global.GisMetadataAsBoolean("DRAROVEL_LayerVector.WriteOriginalUid", false );
        {
          Int32 i_ = _layer.Fields.Count - 1 ;
          i = 0 ;
          if ( i <= i_  )
          {
            do
            {
              fld = _layer.FieldInfo( i ) ;

              if  ( fld.FileFormat && !fld.IsUID ) continue ;

              if  ( fld.Temporary  ) continue ;
              if  ( fld.Deleted )
              {
                fld = a._self.FieldInfo( a._self.FindField(
                    fld.NewName ) ) ;
                if  ( fld != null )
                  fld.Deleted = true ;
              }
              else
              {
                // With the WriteOriginalUid metadata flag set, the source UID field is written
                // under the name ORIG_ID. Names already present in the destination are not added
                // again.
                if ( fld.IsUID && owid )
                  name = "ORIG_ID";
                else
                  name = fld.NewName;
                if ( a._self.FieldInfo ( a._self.FindField( name ) ) == null )
                {
                  a._self.AddField( name, fld.FieldType,
                    fld.NewWidth, fld.NewDecimal ) ;
                  // AddField is taken to append, so the last field is the one just added and
                  // receives the UID flag and binary size of its source.
                  if  ( a._self.Fields.Count > 0 )
                  {
                    DRAROVEL_FieldInfo f2 = a._self.FieldInfo( a._self.Fields.Count - 1 ) ;
                    f2.IsUID = fld.IsUID;
                    f2.Binary = fld.Binary ;
                  }
                }
              }
            } while( ++i <= i_ ) ;
          }
        }
      }

      /// <summary>
      /// State shared by Write and its static helpers. map_path and id_path are filled from the map
      /// writer only on the success path, just before replaceFiles uses them.
      /// </summary>
      internal struct WriteContext
      {
        public TabMapWriter poFile      ;
        public DRAROVEL_FileTAB mf ;
        public String map_path ;
        public String id_path  ;
        public DRAROVEL_LayerVector _self ;
        public Boolean isrtree ;
        public String rtree_path;
      }

      // forEach routine
      protected internal void exportForEach( DRAROVEL_Shape _shp, ref bool _abort)
      {

        // Called by ForEach once per source shape. PrepareExportShape may return the same shape, a
        // new one, or null; a new one is freed in the finally block, but the caller's shape never
        // is.
        DRAROVEL_Shape tmpShp;
        object tmpObj;
        DRAROVEL_Shape shp = _shp.PrepareExportShape(exportCS, exportExtent, exportTruncated, true);
        if (shp != null)
        {
          try
          {

            // Deleted shapes are skipped, and a type of Unknown accepts every shape type.
            if (!shp.IsDeleted && ((shp.ShapeType == exportType) || (exportType == DRAROVEL_ShapeType.Unknown)))
            {
              // no deleted and with valid shapetype
              if (shp.ShapeType == DRAROVEL_ShapeType.Complex)
              {
                // Each part of a complex shape becomes its own map record, R-tree entry and DBF
                // row. All parts share the current exportUid and copy the attributes of the whole
                // shape.
                for (int i = 0; i < (shp as DRAROVEL_ShapeComplex).ShapesCount; i++)
                {
                  tmpShp = (shp as DRAROVEL_ShapeComplex).GetShape(i);
                  // The projection is locked only while the record is built and written; the
                  // record writer is freed even when writing throws.
                  tmpShp.Lock(DRAROVEL_Lock.Projection);
                  try
                  {
                    MapRecordWriter pts = (exportMapFile as TabMapWriter).MakeRecordWriter(tmpShp);
                    try
                    {
                      (exportMapFile as TabMapWriter).WriteRecord(pts);
                    }
                    finally
                    {
                      object tmpVari0 = pts;
                      LorlaRel.RTL.__Global.FreeObject(ref tmpVari0);
                      pts = (MapRecordWriter)tmpVari0;
                    }
                  }
                  finally
                  {
                    tmpShp.Unlock();
                  }

                  if (exportRTree != null)
                    (exportRTree as DRAROVEL_RTree).Insert(tmpShp.Extent, exportUid);

                  (exportDbf as DRAROVEL_FileDBF).AddRecord(shp);
                }
              }
              else
              {
                shp.Lock(DRAROVEL_Lock.Projection);
                try
                {
                  MapRecordWriter pts = (exportMapFile as TabMapWriter).MakeRecordWriter(shp);
                  try
                  {
                    (exportMapFile as TabMapWriter).WriteRecord(pts);
                  }
                  finally
                  {
                    object tmpVari0 = pts;
                    LorlaRel.RTL.__Global.FreeObject(ref tmpVari0);
                    pts = (MapRecordWriter)tmpVari0;
                  }
                }
                finally
                {
                  shp.Unlock();
                }

                if (exportRTree != null)
                  (exportRTree as DRAROVEL_RTree).Insert(shp.Extent, exportUid);

                (exportDbf as DRAROVEL_FileDBF).AddRecord(shp);
              }
            }
          }
          finally
          {
            // exportUid advances for every shape that PrepareExportShape returned, including ones
            // then skipped as deleted or of the wrong type.
            exportUid++;
            if (!object.ReferenceEquals(_shp, shp))
            {
              tmpObj = shp;
              LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
              shp = (DRAROVEL_Shape)tmpObj;
            }
          }
        }

        // Progress is reported when the counter is 1, 101, 201 and so on, and RaiseBusyShake's
        // answer becomes the abort flag for ForEach. The counter advances even when the prepared
        // shape was null.
        if ((exportCounter % 100) == 1)
          _abort = exportLayer.RaiseBusyShake(exportLayer, _shp.Uid, exportLastUid);

        exportCounter++;
      }

      /// <summary>
      /// These fields carry Write's settings into exportForEach, whose signature is fixed by
      /// ForEach. Write sets them just before iterating.
      /// </summary>
      internal DRAROVEL_Extent exportExtent ;
      internal Boolean exportTruncated ;
      internal DRAROVEL_ShapeType exportType ;
      internal DRAROVEL_LayerVector exportLayer ;
      internal DRAROVEL_CSCoordinateSystem exportCS ;
      internal Object exportMapFile ;
      internal Object exportDbf ;
      internal Object exportRTree ;
      internal Int64 exportLastUid ;
      internal Int64 exportCounter ;
      internal Int64 exportUid ;

    #endregion //private

    #region ctors

      /// <summary>
      /// Default constructor.
      /// </summary>
      /// <param name="_path">
      /// path to file
      /// </param>
      /// <param name="_write">
      /// if true then for writing
      /// </param>
      public DRAROVEL_FileTAB( String _path, Boolean _write )
      {
        global::Internal.cc6.VTki(  ) ;
        // The lines and section lists live for the whole object and are freed in doDestroy. The
        // code page starts from the system setting until a Type line overrides it.
        lines = new LorlaRel.RTL.TStringList() ;
        sectionLines = new LorlaRel.RTL.TStringList() ;
        path = _path ;
        codePage = ( __Global.GisSystemCodePage( ) ) ;
      }

    #endregion //ctors

    #region Public

      /// <summary>
      /// Prerecognize file
      /// </summary>
      /// <returns>
      /// File type:
      /// 
      /// "0" - none,
      /// "1" - MapInfo,
      /// "2" - dBase Table,
      /// "3" - MapInfo Raster image,
      /// "4" - Access table,
      /// "5" - seamless table
      /// </returns>
      public Int32 Prerecognize(
      )
      {
        // Scans the file and returns its type, filling the fields the Read methods need. fileType
        // is set to 1 before the existence check, so a file without a recognised Type line reports
        // 1, while a missing file returns 0. LoadFromFile is outside the inner try, so its errors
        // are not wrapped with a line number.
        ParseContext a = default( ParseContext ) ;
        a.me = this;

        Int32 result = 0 ;
        fileType = 1 ;
        if  ( !__Global.SafeFileExists(path) )
          return result ;

        a.tkn = new DRAROVEL_Tokenizer();
        try
        {
          a.line_no = -1 ;
          lines.LoadFromFile(path);
          try
          {
            for  (  int i = 0 ; i < lines.Count; i ++ )
            {
              lines[i] = LorlaRel.RTL.__Global.Trim(lines[i]) ;
            }
            // The first loop drops header lines until it reaches a Fields line, which is kept in
            // lines, or has consumed the Definition Table line. Keywords are matched
            // case-insensitively by upper-casing both sides and keying on a Pos result of 0.
            a.line_no = 0 ;
            while  ( lines.Count > 0 )
            {
              a.line = lines[0] ;
              if  ( LorlaRel.RTL.__Global.Pos(
                  LorlaRel.RTL.__Global.UpperCase("FIELDS:" ) +
                  " ", LorlaRel.RTL.__Global.UpperCase( a.line ) )  == 0  ) break ;
              lines.Delete(0) ;
              a.line_no = a.line_no + 1 ;
              if  ( LorlaRel.RTL.__Global.Pos(
                  LorlaRel.RTL.__Global.UpperCase(
                    "Definition Table" ),
                  LorlaRel.RTL.__Global.UpperCase( a.line ) )  == 0  ) break ;
            }
            while  ( lines.Count > 0 )
            {
              a.line = lines[0] ;
              lines.Delete(0);
              a.line_no = a.line_no + 1 ;
              // File is tested before Type, Fields, CoordSys and the seamless flag, so the order
              // of these checks decides which branch a line takes.
              if  ( LorlaRel.RTL.__Global.Pos(
                      LorlaRel.RTL.__Global.UpperCase("File" ),
                      LorlaRel.RTL.__Global.UpperCase(a.line) )  == 0  )
                parseFileLine( ref  a, a.line ) ;
              else if  ( LorlaRel.RTL.__Global.Pos(
                      LorlaRel.RTL.__Global.UpperCase("Type" ),
                      LorlaRel.RTL.__Global.
                      UpperCase( a.line ) ) == 0  )
              {
                // A Type line decides what follows: field definitions for native and DBF tables,
                // control points for rasters, and an immediate stop for Access tables, which carry
                // nothing more to read.
                parseTypeLine( ref  a, a.line ) ;
                if  ( fileType == 1  )
                  readFieldLines( ref  a ) ;
                else if  ( fileType == 2  )
                  readFieldLines( ref  a ) ;
                else if  ( fileType == 3  )
                  readControlPoints( ref  a ) ;
                else if  ( fileType == 4  )
                  break ;
              }
              else if  ( LorlaRel.RTL.__Global.Pos(
                      LorlaRel.RTL.__Global.UpperCase("FIELDS:" ),
                      LorlaRel.RTL.__Global.UpperCase(a.line) ) == 0  )
              { lines.Insert( 0, a.line ) ;
                // The Fields line was already removed, so it is pushed back because readFieldLines
                // expects to read the count line itself.
                readFieldLines( ref  a ) ;
              }
              else if  ( LorlaRel.RTL.__Global.Pos(
                      LorlaRel.RTL.__Global.UpperCase("CoordSys"),
                      LorlaRel.RTL.__Global.UpperCase(a.line) ) == 0  )
                parseCoordSysLine( ref  a, a.line ) ;
              else if  ( LorlaRel.RTL.__Global.Pos(
                      LorlaRel.RTL.__Global.
                        UpperCase("\"\\IsSeamless\" = \"TRUE\"" ),
                      LorlaRel.RTL.__Global.UpperCase(a.line) ) == 0  )
                fileType = 5;
            }
          }
          catch ( Exception )
          {
            // Any parse failure is reported as a text-structure error with the path and the line
            // counter reached.
            throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT),
                                        path,
                                        a.line_no
                                      ) ;
          }
        }
        finally
        {
          object otkn= a.tkn;
          LorlaRel.RTL.__Global.FreeObject( ref otkn );
          a.tkn= (DRAROVEL_Tokenizer)otkn;
          // The result is taken in the finally block, so it reflects whatever fileType had been
          // set when parsing stopped.
          result = fileType ;
        }
        return result ;
      }

      /// <summary>
      /// Read structure of .dat file.
      /// </summary>
      /// <param name="_layer">
      /// layer to be readed
      /// </param>
      public void ReadFieldsStructure(
        DRAROVEL_LayerVector _layer
      )
      {
        // Rebuilds the layer's field list from sectionLines, so Prerecognize must have run and
        // left a field section. Existing fields are cleared first, and lines whose type matches
        // none of the names below are skipped without error.
        Int32 i_ ;
        FieldDesc obj;
        DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
        try
        {
          String line ;
          i_ = sectionLineNo ;
          try
          {
            _layer.Fields.Clear() ;
            while  (sectionLines.Count > 0  )
            {
              line = sectionLines[0];
              sectionLines.Delete(0);
              i_ = i_ + 1 ;
              String name = "";

              obj.stype = "";
              obj.swidth = "";
              obj.sdecimal = "";

              // Each line is split on spaces, parentheses, commas and semicolons. The first four
              // tokens are taken as name, type, width and decimals, and missing ones stay empty so
              // the defaults apply.
              tkn.Execute(
                line, new[] {' ', '(', ')', ',', ';'}, true
              );
              if ( tkn.Result.Count > 0 )
                name = tkn.Result[0];
              else
                name = "";
              if (  tkn.Result.Count > 1 )
                obj.stype = tkn.Result[1];
              else
                obj.stype = "";
              if (  tkn.Result.Count > 2 )
                obj.swidth = tkn.Result[2];
              else
                obj.swidth = "";
              if (  tkn.Result.Count > 3 )
                obj.sdecimal = tkn.Result[3];
              else
                obj.sdecimal = "";
              if  ( isFieldType( ref  obj, "Decimal" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Number, getFieldWidth( ref
                                        obj ), getFieldDecimal( ref  obj )
                                        );
              else if  ( isFieldType( ref  obj, "Logical" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Boolean, 1, 0 );
              else if  ( isFieldType( ref  obj, "SmallInt" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Number, 4, 0, true,2  );
              else if  ( isFieldType( ref  obj, "Integer" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Number, 10, 0, true,4 );
              else if  ( isFieldType( ref  obj, "Float" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Float, 20, 5, true,8 );
              else if ( isFieldType( ref  obj, "Char" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.String,
                                        getFieldWidth( ref  obj ), 0 );
              else if  ( isFieldType( ref  obj, "Date" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Date, 10, 0, true, 4 );
              else if  ( isFieldType( ref  obj, "Time" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Date, 8, 0, true, 4 );
              else if  ( isFieldType( ref  obj, "DateTime" ) )
                _layer.AddFieldInternal(name, DRAROVEL_FieldType.Date, 18, 0, true, 8 );
            }
          }
          catch ( Exception )
          {

            throw new EGIS_Exception(  __Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT) ,
                                        path,
                                        i_
                                      ) ;
          }
        }
        finally
        {
          object otkn= tkn;
          LorlaRel.RTL.__Global.FreeObject( ref otkn );
          tkn= (DRAROVEL_Tokenizer)otkn;
        }
      }

      /// <summary>
      /// Read raster georeference.
      /// </summary>
      /// <param name="_layer">
      /// raster layer
      /// </param>
      public void ReadRaster(
        DRAROVEL_LayerPixel _layer
      )
      {
        // Fits a first-order polynomial from pixel positions to map coordinates using the control
        // points in sectionLines, turns it into the six world parameters, then applies the stored
        // CoordSys. Any failure, including an unsupported coordinate system, becomes a
        // text-structure error at the current line.
        Int32 i_ ;
        DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
        try
        {
          String line ;
          DRAROVEL_Point p, s, f ;
          s = new DRAROVEL_Point();
          f = new DRAROVEL_Point();
          Double m, n, k, g, l, e, o, p_ ;

          i_ = sectionLineNo;
          try
          {
            DRAROVEL_TransformPolynomial q =
              new DRAROVEL_TransformPolynomial();
            try
            {
              while  (sectionLines.Count > 0  )
              {
                  line = sectionLines[0];
                  sectionLines.Delete(0);
                  i_ = i_ + 1 ;
                  // Only the first 1024 characters are split. The first two numbers are the map
                  // position and the next two, rounded, the pixel position. The points are reused,
                  // so a short line keeps the values of the previous line for its missing numbers.
                  tkn.Execute(
                    LorlaRel.RTL.__Global.Copy( line, 1, 1024 ),new[] { ' ', '(', ')', ','}, true
                  );
                  if ( tkn.Result.Count > 0 )
                    f.X = LorlaRel.RTL.__Global.
                          DotStrToFloat( tkn.Result[0]  );
                  if ( tkn.Result.Count > 1 )
                    f.Y = LorlaRel.RTL.__Global.
                          DotStrToFloat( tkn.Result[1]  );
                  if ( tkn.Result.Count > 2 )
                    s.X = LorlaRel.RTL.__Global.RoundS(
                            LorlaRel.RTL.__Global.DotStrToFloat(
                              tkn.Result[2]  )  );
                  if ( tkn.Result.Count > 3 )
                    s.Y = LorlaRel.RTL.__Global.RoundS(
                            LorlaRel.RTL.__Global.DotStrToFloat(
                              tkn.Result[3]  )  );
                  q.AddPoint(s, f, i_ ) ;
              }
              q.Prepare(DRAROVEL_PolynomialOrder.First);
              p_ = _layer.BitWidth  ;
              e = _layer.BitHeight ;
              // The coefficients are recovered by probing the fitted transform. For x = 100 +
              // 2·col and y = 500 − 2·row on a 1000×800 image: (0,0) gives k=100, n=500; (1000,0)
              // gives m=2; (0,800) gives l=−2. The centre (500,400) maps to (1100,−300), so the
              // shear terms g and o both come out 0.
              p = q.Transform( __Global.GisPoint( 0, 0 ) ) ;
              k = p.X  ;
              n = p.Y  ;
              p = q.Transform( __Global.GisPoint( p_, 0 ) ) ;
              m = ( p.X - k )  / p_  ;
              p = q.Transform( __Global.GisPoint( 0, e ) ) ;
              l = ( p.Y - n )  / e  ;
              p = q.Transform( __Global.GisPoint( p_/2, e/2 ) ) ;
              g = ( p.X - ( m*p_/2 + k ) )  / ( e/2 ) ;
              o = ( p.Y - ( l*e/2 + n ) )  / ( p_/2 ) ;
            }
            finally
            {
              object oq=q;
              LorlaRel.RTL.__Global.FreeObject( ref oq );
              q=(DRAROVEL_TransformPolynomial)oq;
            }
            // SetWorld receives the column scale, the Y shear, the X shear, the row scale and the
            // origin, in that order.
            _layer.SetWorld(m, o, g, l, k, n) ;

            doCoordSys(  coordSys, _layer ) ;

          }
          catch ( Exception )
          {

            throw new EGIS_Exception(  __Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT) ,
                                        path,
                                        i_
                                      ) ;
          }
        }
        finally
        {
          object otkn= tkn;
          LorlaRel.RTL.__Global.FreeObject( ref otkn );
          tkn= (DRAROVEL_Tokenizer)otkn;
        }
      }

      /// <summary>
      /// Prepare table file fields.
      /// </summary>
      /// <param name="_layer">
      /// layer to be prepared
      /// </param>
      /// <param name="_version">
      /// tab version
      /// </param>
      /// <returns>
      /// number of fields to be written
      /// </returns>
      protected internal int prepareTABFields(
        DRAROVEL_LayerVector _layer,
        ref int _version
      )
      {
        // Normalises binary sizes and widths of live fields before they are written, and returns
        // how many there are. Dates already 8 bytes raise the version to 900. Dates with no size
        // become 4 bytes, or 8 bytes with version 900 when SaveVersion9 metadata is set. Floats
        // become 8 bytes, and other types are capped at width 254. The field info objects are
        // changed in place.
        Int32 i ;
        Int32 l ;
        DRAROVEL_FieldInfo fld ;
        Boolean b = __Global.GisMetadataAsBoolean("DRAROVEL_LayerTAB.SaveVersion9", false );
        l = 0 ;
        {
          Int32 i_ = _layer.Fields.Count - 1 ;
          i = 0 ;
          if ( i <= i_  )
          {
            do
            {
              fld = _layer.FieldInfo( i ) ;
              if  ( fld.Temporary  ) continue ;
              if  ( fld.Deleted   ) continue ;
              if (fld.FieldType == DRAROVEL_FieldType.Date)
              {
                if (fld.Binary == 8)
                  _version = 900;
                else if (fld.Binary == 0)
                {
                  if (!b)
                    fld.Binary = 4;
                  else
                  {
                    fld.Binary = 8;
                    _version = 900;
                  }
                }
              }
              else if (fld.FieldType == DRAROVEL_FieldType.Float)
                fld.Binary = 8;
              else if (fld.NewWidth > 254)
                fld.NewWidth = 254;
              l++ ;
            } while( ++i <= i_ ) ;
          }
        }
        return l;

      }

      /// <summary>
      /// Write tab field structure.
      /// </summary>
      /// <param name="_layer">
      /// input layer
      /// </param>
      protected internal void writeTABStructure(DRAROVEL_LayerVector _layer)
      {
        // Writes the table definition under the temporary name of the layer's path, for
        // replaceFiles to rename later. The Fields count comes from prepareTABFields, which skips
        // the same temporary and deleted fields as the loop below, so the count matches the lines
        // written.
        LorlaRel.RTL.TStringList f = new LorlaRel.RTL.TStringList();
        try
        {

          int l ;
          int v ;
          DRAROVEL_FieldInfo fld ;
          String n;
          // Version 300 is the starting point; prepareTABFields can raise it to 900 before the
          // !version line is formatted.
          v = 300 ;
          l = prepareTABFields( _layer, ref v  ) ;
          f.Add( "!table" ) ;
          f.Add( LorlaRel.RTL.__Global.Format("!version %d", new object[]{ v  }  ) ) ;
          f.Add( LorlaRel.RTL.__Global.Format("!charset %s", new object[]{"Neutral"}  ) ) ;
          f.Add( "" ) ;
          f.Add( "Definition Table" ) ;
          f.Add( LorlaRel.RTL.__Global.Format(
                  "  %s %s %s \"%s\"", new object[]{"Type",
                  "NATIVE", "Charset",
                  "Neutral"}
                ) ) ;
          f.Add( LorlaRel.RTL.__Global.Format(
                  "  %s%d", new object[]{"Fields ", l }
                ) ) ;
               {
                  Int32 i_ = _layer.Fields.Count - 1 ;
                  Int32 i = 0 ;
                  if ( i <= i_  )
                  {
                    do
                    {
                      fld = _layer.FieldInfo( i ) ;
                      if  ( fld.Temporary  ) continue ;
                      if  ( fld.Deleted   ) continue ;
                      // Spaces in field names become underscores, because a space separates name
                      // from type in each definition line, for example "    Name Char (30) ;".
                      n = LorlaRel.RTL.__Global.
                        StringReplace( fld.NewName, " ", "_", 1 ) ;

                      f.Add( "    " + n + " " +
                        getTabFieldType(fld.FieldType, fld.NewWidth, fld.NewDecimal, fld.Binary )
                        + " ;" ) ;
                    } while( ++i <= i_ ) ;
                  }

                }
                f.SaveToFile(  __Global.
                                    GetTemporaryName( _layer.Path )
                            ) ;
        }
        finally
        {
          object of= f;
          LorlaRel.RTL.__Global.FreeObject( ref of );
          f= (LorlaRel.RTL.TStringList)of;
        }



      }

      /// <summary>
      /// Write table file.
      /// </summary>
      /// <param name="_self">
      /// destination layer
      /// </param>
      /// <param name="_layer">
      /// input layer
      /// </param>
      /// <param name="_extent">
      /// exported area
      /// </param>
      /// <param name="_type">
      /// exported shape type
      /// </param>
      /// <param name="_scope">
      /// exported scope
      /// </param>
      /// <param name="_shape">
      /// exported shape
      /// </param>
      /// <param name="_de9im">
      /// exported spatial relation
      /// </param>
      /// <param name="_truncated">
      /// truncated 
      /// </param>
      public void Write(
        DRAROVEL_LayerVector _self,
        DRAROVEL_LayerVector _layer,
        DRAROVEL_Extent _extent,
        DRAROVEL_ShapeType _type,
        string _scope,
        DRAROVEL_Shape _shape,
        string _de9im,
        Boolean _truncated
      )
      {

        // Exports a source layer into this table. In order, it prepares destination fields, starts
        // the DBF under a temporary name, writes the definition and DBF structure, and opens the
        // map writer and optional R-tree. It then sets the coordinate system and bounds, and
        // streams every selected shape through exportForEach. The finally blocks either discard
        // all temporaries or commit them, and release the busy state.
        WriteContext a = default( WriteContext );
        a.mf = this;
        a._self = _self;

        if (_layer == null)
          return;

        Int64 last_id = _layer.GetLastUid();
        Boolean bll = true;

        _layer.RaiseBusyPrepare(
          _layer,
          LorlaRel.RTL.__Global.Format(
            __Global._rsrc(__Global.GIS_RS_BUSY_SAVE),
            new object[] { path }
          )
        );
        try
        {
          // copyFields and ensureFields must run before the DBF is created, and
          // PrepareExportFieldNames(10) fixes the names it will use.
          copyFields(ref a, _layer);
          ensureFields(ref a);
          a._self.PrepareExportFieldNames(10);
          DRAROVEL_FileDBF ddd =
            new DRAROVEL_FileDBF(__Global.GetTemporaryName((a._self as DRAROVEL_LayerTAB).PathDAT),
              a._self, DRAROVEL_StreamMode.Create, null, null);
          ddd.CodePage = _layer.CodePage;
          ddd.WriteHeader();

          // writeTABStructure runs before ddd.WriteStructure, so its width and binary-size changes
          // to the destination fields are already made when the DBF structure is written.
          writeTABStructure(a._self);

          ddd.WriteStructure();

          // Absolute paths are compared case-insensitively to detect writing over the source file
          // itself.
          Boolean bj = LorlaRel.RTL.__Global.CompareText(
            __Global.GetPathAbsolute("", path),
            __Global.GetPathAbsolute("", _layer.Path)) == 0;

          DRAROVEL_ShapeType stype = _type;
          DRAROVEL_Extent ext = __Global.GisCommonExtent(_extent, _layer.Extent);
          a.isrtree = _layer.UseRTree;
          a.rtree_path = path + ".rtree";
          a.poFile = new TabMapWriter();
          a.poFile.SourceLayer = _layer;
          DRAROVEL_RTree prt = null;
          String oscope = null;
          try
          {
            if (a.isrtree)
              prt = new DRAROVEL_RTree(
                __Global.GetTemporaryName(a.rtree_path)
              );
            else
              prt = null;

            a.poFile.OpenEx(path);
            // A destination with no coordinate system adopts the source's. Otherwise the export
            // extent is converted into the destination system, and an invalid result stops the
            // export.
            if (a._self.CS is DRAROVEL_CSUnknownCoordinateSystem)
              a._self.CS = _layer.CS;
            else
            {
              if (_layer.CS.CanConvert(a._self.CS))
              {
                ext = _layer.CS.ExtentToCS(a._self.CS, ext);
                if (!__Global.GisIsValidExtent(ext))
                  throw new EGIS_Exception
                  (
                  __Global._rsrc(__Global.GIS_RS_ERR_PRJ_NOTSOLVABLE),
                  "", 0);
              }
            }
            setMapCoordSys(ref a, a._self.CS);

            // With the DefaultBounds metadata flag, the map bounds are fixed instead of derived
            // from data. Geographic systems get ±1000. Other systems get ±30,000,000 by
            // ±15,000,000 shifted by false easting and northing: an easting of 500,000 gives X
            // from −29,500,000 to 30,500,000.
            Boolean tobounds = __Global.GisMetadataAsBoolean("DRAROVEL_LayerTAB.DefaultBounds", false);
            if (tobounds)
            { // repair .TAB bounds
              if (a._self.CS is DRAROVEL_CSGeographicCoordinateSystem)
              {
                ext = __Global.GisExtent(-1000, -1000, 1000, 1000);
              }
              else
              {
                double dx = 0, dy = 0;
                if (a._self.CS is DRAROVEL_CSProjectedCoordinateSystem)
                {
                  dx = (a._self.CS as DRAROVEL_CSProjectedCoordinateSystem).ProjectionParams.FalseEasting;
                  dy = (a._self.CS as DRAROVEL_CSProjectedCoordinateSystem).ProjectionParams.FalseNorthing;
                }
                ext = __Global.GisExtent(-30000000 + dx, -15000000 + dy, 30000000 + dx, 15000000 + dy);
              }
            }

            a.poFile.SetMapBounds(ref ext);
            // When writing over the source, its scope is cleared for the iteration and restored in
            // the finally block whatever happens.
            oscope = _layer.Scope;
            if (bj)
              _layer.Scope = "";

            double boxsize;
            // Without a viewer the scale passed to ForEach is 1.
            if (_layer.Viewer != null)
              boxsize = _layer.Viewer.Ref.ScaleAsFloat;
            else
              boxsize = 1;

            // prepering internal foreach variables
            exportExtent = _extent;
            exportTruncated = _truncated;
            exportType = stype;
            exportLayer = _layer;
            exportCS = a._self.CS;
            exportMapFile = a.poFile;
            exportDbf = ddd;
            exportRTree = prt;
            exportLastUid = last_id;
            exportCounter = 0;
            // Uids written to the R-tree start at 1 and the progress counter at 0.
            exportUid = 1;

            // rock'n'roll
            bll = !_layer.ForEach(_extent, _scope, _shape, _de9im, true, boxsize, exportForEach);
          }
          finally
          {
            _layer.Scope = oscope;

            // bll is set only from the ForEach result, so it stays true if an exception escapes
            // earlier, and the abort branch then runs; the success branch runs only when ForEach
            // completes without reporting that it stopped.
            if (bll)
            { // export aborted
              object obb = ddd;
              LorlaRel.RTL.__Global.FreeObject(ref obb);
              ddd = (DRAROVEL_FileDBF)obb;

              object odd = prt;
              LorlaRel.RTL.__Global.FreeObject(ref odd);
              prt = (DRAROVEL_RTree)odd;

              // Every temporary output is deleted, so an aborted or failed export leaves the
              // existing files untouched.
              LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(path));
              LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(a.map_path));
              LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(a.id_path));
              LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName((a._self as DRAROVEL_LayerTAB).PathDAT));
              LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(a.rtree_path));
            }
            else
            { // export succeeded

              // The R-tree is committed and freed before replaceFiles moves its file.
              if (prt != null)
              {
                prt.Commit(true);
                object odd = prt;
                LorlaRel.RTL.__Global.FreeObject(ref odd);
                prt = (DRAROVEL_RTree)odd;
              }
              a.map_path = a.poFile.MapFilePath();
              a.id_path = a.poFile.IdFilePath();

              ddd.WriteHeader(); // because It was wrong for the number 
              // of records
              object obb = ddd;
              LorlaRel.RTL.__Global.FreeObject(ref obb);
              ddd = (DRAROVEL_FileDBF)obb;

              // When the source is the same file, its open files are closed so they can be renamed
              // to backups.
              if (bj) // for recording to the same hard disc file
                if (_layer is DRAROVEL_LayerTAB)
                  (_layer as DRAROVEL_LayerTAB).CloseFiles();

              replaceFiles(ref a);
            }

            // The map writer is freed on both paths; on success replaceFiles has already closed
            // it.
            object of = a.poFile;
            LorlaRel.RTL.__Global.FreeObject(ref of);
            a.poFile = (TabMapWriter)of;
          }
        }
        finally
        {
          _layer.RaiseBusyRelease(_layer);
        }
      }
    #endregion ////Public

    #region Properties

      /// <summary>
      /// Path to file.
      /// </summary>
      public String FilePath
      {
        // filePath is set only by a File line during Prerecognize; a File line with one token
        // leaves an empty string.
        get
        {
          return filePath;
        }
      }

      /// <summary>
      /// File code page.
      /// </summary>
      public Int32 CodePage
      {
        get
        {
          return codePage ;
        }
      }

      /// <summary>
      /// The name of the table (if access table)
      /// </summary>
      public String TableName
      {
        // Set only for Access tables, and upper-cased because parseTypeLine upper-cases the whole
        // Type line.
        get
        {
          return tableName ;
        }
      }
    #endregion //Properties

  }
}
