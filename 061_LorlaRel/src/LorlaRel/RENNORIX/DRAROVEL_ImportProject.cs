/*
 * Rebuilds the layers and styling of older map project files in a DRAROVEL_Viewer. Import picks a
 * reader by extension. WOR, APR and GST texts and AEP INI files are parsed here, QGS/QGZ go to
 * DRAROVEL_ProjectQgis, a seamless TAB becomes a project layer, and a ZIP is extracted and its
 * contents opened. The text readers keep their state in a struct passed by ref through static
 * section loops, so one loop can leave the current line for the next. In the WOR, APR, AEP and GST
 * readers, failed layer adds are rolled back and their messages joined, then raised as one
 * LAYERMISSED exception once the remaining layers are in.
 */
namespace LorlaRel.RENNORIX
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.IO;
  using LorlaRel.RTL;


  /// <summary>
  ///   Class implementing legacy project import.
  /// </summary>
  public class DRAROVEL_ImportProject
  {
    /// <summary>
    /// Viewer that receives every imported layer. The constructor rejects null, and the static WOR
    /// and APR loops reach it through the _importProject field of their state structs.
    /// </summary>
    internal DRAROVEL_Viewer _viewer  ;
    internal String _zipPath  ;

    #region project import helper functions
    /// <summary>
    /// Cuts the next token off the front of _src, returns it, and leaves _src holding the text
    /// after it. Space, '(' and ')' end a token unless a quote has been opened. Tab, comma, NUL and
    /// ':' end it in every case, except a ':' followed by '\' or '/', which stays in the token so
    /// text such as C:\maps keeps its colon. Empty input returns an empty token and leaves _src as
    /// it was. Callers chain calls on one string, discarding keyword tokens to reach the values
    /// after them.
    /// </summary>
    internal String project_gettoken( ref String _src )
    {
      int kind ;
      bool quoted ;
      int pos = 0 ;
      String token = "" ;
      quoted = false ;
      if ( LorlaRel.RTL.__Global.IsStringEmpty( _src ) )
      {
        return token ;
      }
      // pos is incremented before each read, so index 0 is never examined. After one call, _src
      // begins with the delimiter that ended the previous token, and the next call steps over it.
      // For " Center (12.5,45.1)" the calls return Center, then 12.5, then 45.1.
      while ( pos < LorlaRel.RTL.__Global.StringLast( _src ) )
      {
        pos++ ;
        switch ( _src[pos] )
        {
          case ' ' :
          {
            kind = 1 ;
            if ( quoted )
              kind = 0 ;
            break ;
          }
          case '(' :
          {
            kind = 2 ;
            if ( quoted )
              kind = 0 ;
            break ;
          }
          case ')' :
          {
            kind = 3 ;
            if ( quoted )
              kind = 0 ;
            break ;
          }
          case '\t' :
          {
            kind = 4 ;
            break ;
          }
          // An opening quote is itself a delimiter. It is skipped while the token is still empty,
          // and it switches on quoted so that spaces and parentheses are kept; the closing quote
          // then ends the token. quoted is not switched back off within a call.
          case '"' :
          {
            kind = 5 ;
            quoted = true ;
            break ;
          }
          case ',' :
          {
            kind = 6 ;
            break ;
          }
          case '\0' :
          {
            kind = 7 ;
            break ;
          }
          case ':' :
          {
            kind = 8 ;
            if ( ( _src[pos + 1] == '\\' ) || ( _src[pos + 1] == '/' ) )
              kind = 0 ;
            break ;
          }
          default :
          {
            kind = 0 ;
            break ;
          }
        }

        // Delimiters met before any token character are skipped, so runs of spaces, commas or
        // parentheses collapse. The first delimiter after token text ends the token.
        if ( ( kind > 0 ) && ( LorlaRel.RTL.__Global.IsStringEmpty( token ) ) )
        {
          continue ;
        }
        if ( kind > 0 )
        {
          break ;
        }
        token += new String( _src[pos], 1 ) ;
      }
      // After a quoted token pos sits on the closing quote, so the remaining text starts just
      // after it. For " Open Table "C:\maps\roads.TAB" As roads" the third call yields
      // C:\maps\roads.TAB and the fifth yields roads.
      if ( quoted )
        pos++ ;
      // Keeps at most 8192 characters starting at pos. The character at pos, the delimiter that
      // ended the token, becomes the first character of the new _src.
      _src = LorlaRel.RTL.__Global.Copy( _src, pos, 8192 ) ;
      return token ;
    }
    /// <summary>
    /// Returns _str with every '/' turned into '\', so data/roads.shp becomes data\roads.shp. It is
    /// used on APR file paths before they are resolved against the project folder. The builder is
    /// released in finally after ToString has produced the result.
    /// </summary>
    internal String project_slap( String _str )
    {
      int i ;
      System.Text.StringBuilder temp = new System.Text.StringBuilder( _str ) ;
      try
      {
        for ( i = 0 ; i < temp.Length ; i++ )
        {
          if ( temp[i] == '/' )
            temp[i] = '\\' ;
        }
        return temp.ToString() ;
      }
      finally
      {
        object obj = temp ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }
    /// <summary>
    /// Splits a packed colour integer into bytes and prints them high byte first as "a:b:c" for
    /// ParamColor. 16711680 has bytes 0, 0, 255 from low to high, so it prints as 255:0:0, while
    /// 255 prints as 0:0:255. The top field is not reduced modulo 256, so 16777216 prints as
    /// 256:0:0.
    /// </summary>
    internal String project_mif_int2strclr( int _val )
    {
      int r, g, b;
      int col = _val ;

      r = col % 256 ;
      col = col / 256 ;
      g = col % 256 ;
      b = col / 256 ;
      String val;
      val = LorlaRel.RTL.__Global.Format( "%d:%d:%d", new object[] {
                                        b, g, r
                                        } ) ;
      return val ;
    }
    /// <summary>
    /// Does the same byte split as project_mif_int2strclr but prints low byte first, so 255 gives
    /// 255:0:0 and 16711680 gives 0:0:255. The parameter is unsigned, so the AEP reader casts its
    /// StrToInt results to uint before passing them.
    /// </summary>
    internal String project_aep_int2strclr( uint _val )
    {
      int _part = (int)(_val % 256);
      int col = (int)(_val / 256);

      int _part1 = col % 256 ;
      col = col / 256 ;
      String val;
      val = LorlaRel.RTL.__Global.IntToStr(  _part
                                         ) + ":" +  LorlaRel.RTL.__Global.IntToStr(  _part1
                                         ) + ":" +  LorlaRel.RTL.__Global.IntToStr(  col
                                         ) ;
      return val ;
    }

    #endregion

    #region construction and public interface

    /// <summary>
    /// Binds the importer to one viewer for its whole life. A null viewer is rejected with a
    /// bad-call EGIS_Exception, so the import methods use _viewer without checking it.
    /// </summary>
    public DRAROVEL_ImportProject( DRAROVEL_Viewer _viewer )
    {
      if ( _viewer == null )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BAD_CALL ), "", 0 ) ;
      this._viewer = _viewer ;
      _zipPath = "" ;
    }

    /// <summary>
    /// Picks the reader from the upper-cased extension, so .wor and .WOR are treated alike, and QGS
    /// and QGZ share one path. Existence is checked before the extension, so a missing file reports
    /// a read error even when its extension is unsupported. An unknown extension raises an
    /// EGIS_Exception that carries the extension text.
    /// </summary>
    public void Import( String _path )
    {
      String ext = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( _path ) ) ;
      if ( !__Global.SafeFileExists( _path ) )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), _path, 0 ) ;

      if ( ext == ".WOR" )
        importMapInfo_6x( _path ) ;
      else if ( ext == ".APR" )
        importArcView_3x( _path ) ;
      else if ( ext == ".AEP" )
        importFromArcExplorer_2x( _path ) ;
      else if ( ext == ".GST" )
        importMapInfoX( _path ) ;
      else if ( ext == ".QGS" )
        importQgis( _path ) ;
      else if ( ext == ".QGZ" )
        importQgis( _path ) ;
      else if ( ext == ".TAB" )
        importMapInfoSeamless( _path ) ;
      else if ( ext == ".ZIP" )
        importZip( _path ) ;
      else
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXTENSION ), ext, 0 ) ;
    }

    /// <summary>
    /// Answers by extension alone, without checking that the file exists, except for TAB. A TAB
    /// counts only when DRAROVEL_FileTAB.Prerecognize returns 5; any other result gives false.
    /// Import itself does no such check and sends every .TAB to importMapInfoSeamless.
    /// </summary>
    public bool IsSupported( String _path )
    {
      String ext = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( _path ) ) ;
      DRAROVEL_FileTAB tab ;
      bool res = false ;
      if ( ext == ".WOR" )
        res = true ;
      else if ( ext == ".APR" )
        res = true ;
      else if ( ext == ".AEP" )
        res = true ;
      else if ( ext == ".GST" )
        res = true ;
      else if ( ext == ".QGS" )
        res = true ;
      else if ( ext == ".QGZ" )
        res = true ;
      else if ( ext == ".TAB" )
      {
        tab = new DRAROVEL_FileTAB( _path, false ) ;
        try
        {
          res = tab.Prerecognize() == 5 ;
        }
        finally
        {
          object obj = tab ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      else if ( ext == ".ZIP" )
        res = true ;
      return res ;
    }

    /// <summary>
    /// The folder the last ZIP import extracted into. It is empty before any ZIP import and after
    /// one whose extraction threw, and the other import paths leave it unchanged.
    /// </summary>
    public String TemporaryDir
    {
      get
      {
        return _zipPath ;
      }
    }

    #endregion

    #region mapinfo wor import

    /// <summary>
    /// Parse state shared by the WOR section loops, passed by ref so each loop sees what the one
    /// before left. sline is the current line, and after a loop ends it still holds the line that
    /// ended the section, which the next scan tests first. artabfile and artabname are parallel,
    /// one slot per OPEN TABLE line. arworopen lists the names after MAP FROM. arworglobal and
    /// arworlabel hold one slot per LAYER block. err gathers per-layer error messages.
    /// </summary>
    internal struct tLoopSectionWorFiles
    {
      public DRAROVEL_BufferedFileStream worfile;
      public string[] artabfile;
      public string[] artabname;
      public DRAROVEL_ImportProject _importProject;
      public string sline;
      public string tmp;
      public string ext;
      public string dir;
      public string[] arworopen;
      public double zoom;
      public DRAROVEL_Point centerPtg;
      public Internal.tWorOlayer[] arworglobal;
      public Internal.tWorOlabel[] arworlabel;
      public DRAROVEL_LayerVector ll;
      public string err;
    }
    /// <summary>
    /// Entered with sline already holding an OPEN TABLE line. For each line it reads the third
    /// token as the table path and the fifth as its alias. For a path with no extension, such as
    /// roads, it stores roads.tab when that file exists in the workspace folder and roads.mif
    /// otherwise; the stored path stays relative. It stops at the first line without OPEN TABLE,
    /// which stays in sline for the next scan.
    /// </summary>
    internal static void LoopSectionWorFiles( ref tLoopSectionWorFiles _imp )
    {
      int i ;
      i = 0 ;
      while ( !_imp.worfile.Eof() )
        {
          // Both arrays grow by one before the line is parsed, so index i is valid for this table.
          Array.Resize<string>( ref _imp.artabfile, i+1);
          Array.Resize<string>( ref _imp.artabname, i+1);
          _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          _imp.tmp = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          _imp.ext = __Global.GetFileExt(  _imp.tmp  ) ;
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.ext ) )
            if ( !__Global.SafeFileExists( __Global.GetPathAbsolute( _imp.dir, __Global.GetPathNoExt(  _imp.tmp  )+".tab" ) ) )
              _imp.artabfile[i] = __Global.GetPathNoExt(  _imp.tmp  )+".mif" ;
            else
              _imp.artabfile[i] = __Global.GetPathNoExt(  _imp.tmp  )+".tab" ;
          else
            _imp.artabfile[i] = _imp.tmp ;
          _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          _imp.artabname[i] = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          _imp.sline = _imp.worfile .ReadLine()  ;
          if ( LorlaRel.RTL.__Global.Pos( "OPEN TABLE",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) == -1 )
            break ;
          i++ ;
        }
      }
    /// <summary>
    /// Entered with sline holding the MAP FROM line. The first two tokens are discarded and the
    /// following ones are layer names, split at commas and spaces, so "Map From roads, rivers" puts
    /// roads and rivers into arworopen. When a line runs out the next one is read and scanning goes
    /// on. It stops once a newly read line contains POSITION or SET MAP, and that line stays in
    /// sline.
    /// </summary>
    internal static void LoopSectionWorOpenThemes( ref tLoopSectionWorFiles _imp )
    {
      string prt ;
      int i ;
      i = 0 ;
      while ( !_imp.worfile.Eof() )
        {
          _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          while ( LorlaRel.RTL.__Global.UpperCase( prt ) != "POSITION" )
          {
            Array.Resize<string>( ref _imp.arworopen, i+1);
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( prt ) )
              _imp.arworopen[i] = prt ;
            else   {
              _imp.sline = _imp.worfile .ReadLine()  ;
              // A blank token means the line ran out. Stepping i back makes the next name reuse
              // the slot just grown, so on return the last slot can remain unassigned.
              i-- ;
              if ( ( LorlaRel.RTL.__Global.Pos( "POSITION",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) != -1 ) || ( LorlaRel.RTL.__Global.Pos( "SET MAP",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) != -1 ) )
                return ;
            }
            i++ ;
          }
        }
      }
    /// <summary>
    /// Reads the lines after a SET MAP line. It takes the centre from a line whose first token is
    /// exactly Center and the zoom from one whose first token is exactly Zoom; these two tests are
    /// case-sensitive. It stops on the next line containing SET MAP. The centre starts at (0,0), a
    /// value that LoopSectionWorFilesEx does not apply to the viewer.
    /// </summary>
    internal static void LoopSectionWorOpenMap( ref tLoopSectionWorFiles _imp )
    {
      string prt ;
      string line ;
      _imp.zoom = 0 ;
      _imp.centerPtg = __Global.GisPoint( 0,0 )  ;
      while ( !_imp.worfile.Eof() )
      {
        _imp.sline = _imp.worfile .ReadLine()  ;
        // Tokens are cut from a copy, so _imp.sline keeps the whole line for the SET MAP test
        // below.
        line = _imp.sline ;
        prt = _imp._importProject.project_gettoken(  ref line  ) ;
        if ( prt == "Center" )
        {
          _imp.centerPtg.X = LorlaRel.RTL.__Global.DotStrToFloat( _imp._importProject.project_gettoken(  ref line  )  );
          _imp.centerPtg.Y = LorlaRel.RTL.__Global.DotStrToFloat( _imp._importProject.project_gettoken(  ref line  )  );
        }
        if ( prt == "Zoom" )
          _imp.zoom = LorlaRel.RTL.__Global.DotStrToFloat( _imp._importProject.project_gettoken(  ref line  )  );
        if ( LorlaRel.RTL.__Global.Pos( "SET MAP",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) != -1 )
          break ;
      }
    }
    /// <summary>
    /// Parses the layer blocks that follow a SET MAP line and returns how many it found. A block
    /// starts at a line containing LAYER n, where n is one more than the blocks counted so far,
    /// that does not also contain SET MAP. The following lines are read in an expected order:
    /// Display, an optional Global style line, Label, one line passed over, Parallel options, and
    /// an optional Visibility line. Slot i of arworglobal and arworlabel therefore describes LAYER
    /// i+1.
    /// </summary>
    internal static int LoopSectionWorOpen( ref tLoopSectionWorFiles _imp )
    {
      int result;
      string prt ;
      int i ;
      string temp ;
      i = 0 ;
      while ( !_imp.worfile.Eof() )
      {
        _imp.sline = _imp.worfile .ReadLine()  ;
        // Only the next expected number is looked for, so blocks are matched in ascending order.
        if ( ( LorlaRel.RTL.__Global.Pos( "LAYER "+ LorlaRel.RTL.__Global.IntToStr(  i+1  ) ,  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) > -1 ) && ( LorlaRel.RTL.__Global.Pos( "SET MAP",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) == -1 ) )
        {
          Array.Resize<Internal.tWorOlayer>( ref _imp.arworglobal, i+1);
          Array.Resize<Internal.tWorOlabel>( ref _imp.arworlabel, i+1);
          _imp.sline = _imp.worfile .ReadLine()  ;
          prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "DISPLAY" )
          {
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            // A Display Value block is counted, but its remaining lines are not parsed and its
            // slots keep their default values.
            if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "VALUE" )
            {
              i++ ;
              continue ;
            }
            // ON, OFF and GLOBAL are stored in displayMode. LoopSectionWorFilesEx only configures
            // labels for ON and GLOBAL.
            if ( ( LorlaRel.RTL.__Global.UpperCase( prt ) == "ON" ) || ( LorlaRel.RTL.__Global.UpperCase( prt ) == "OFF" ) || ( LorlaRel.RTL.__Global.UpperCase( prt ) == "GLOBAL" ) )
            {
              _imp.arworglobal[i].graphicON = false ;
              _imp.arworglobal[i].displayMode = LorlaRel.RTL.__Global.UpperCase( prt ) ;
              _imp.arworglobal[i].lineON = false ;
            }
            if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "GRAPHIC" )
              _imp.arworglobal[i].graphicON = true ;
          }
          _imp.sline = _imp.worfile .ReadLine()  ;
          prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "GLOBAL" )
          {
            temp = LorlaRel.RTL.__Global.UpperCase(  _imp.sline ) ;
            // Each style clause is found by deleting everything up to one character before its
            // keyword in an upper-cased copy of the line. The single character left in front is
            // the one project_gettoken steps over, so the first token is the keyword and the next
            // three are its values.
            LorlaRel.RTL.__Global.Delete(ref temp , 0, LorlaRel.RTL.__Global.Pos( "SYMBOL", temp ) - 1 )  ;
            if ( LorlaRel.RTL.__Global.Pos( "SYMBOL",  LorlaRel.RTL.__Global.UpperCase(  temp  ) ) > -1 )
            {
              prt = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalShSymbol = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalShColor = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalShSize = _imp._importProject.project_gettoken(  ref temp  ) ;
            }
            temp = LorlaRel.RTL.__Global.UpperCase(  _imp.sline ) ;
            // Brush values are parsed only inside the Pen branch, so a Global line that has a
            // Brush but no Pen leaves the brush fields empty. For GLOBAL PEN (1,2,0) BRUSH
            // (2,16777215,16777215) the pen width, pattern and colour are 1, 2 and 0. The brush
            // pattern is 2, and its fore and back colours are 16777215.
            LorlaRel.RTL.__Global.Delete(ref temp , 0, LorlaRel.RTL.__Global.Pos( "PEN", temp ) - 1 )  ;
            if ( LorlaRel.RTL.__Global.Pos( "PEN",  LorlaRel.RTL.__Global.UpperCase(  temp  ) ) > -1 )
            {
              prt = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalPenWidth = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalPenPattern = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalPenColor = _imp._importProject.project_gettoken(  ref temp  ) ;
              temp = LorlaRel.RTL.__Global.UpperCase(  _imp.sline ) ;
              LorlaRel.RTL.__Global.Delete(ref temp , 0, LorlaRel.RTL.__Global.Pos( "BRUSH", temp ) - 1 )  ;
              if ( LorlaRel.RTL.__Global.Pos( "BRUSH",  LorlaRel.RTL.__Global.UpperCase(  temp  ) ) > -1 )
              {
                prt = _imp._importProject.project_gettoken(  ref temp  ) ;
                _imp.arworglobal[i].globalBrPattern = _imp._importProject.project_gettoken(  ref temp  ) ;
                _imp.arworglobal[i].globalBrForeColor = _imp._importProject.project_gettoken(  ref temp  ) ;
                _imp.arworglobal[i].globalBrBackColor = _imp._importProject.project_gettoken(  ref temp  ) ;
              }
            }
            temp = LorlaRel.RTL.__Global.UpperCase(  _imp.sline ) ;
            LorlaRel.RTL.__Global.Delete(ref temp , 0, LorlaRel.RTL.__Global.Pos( "LINE", temp ) - 1 )  ;
            if ( LorlaRel.RTL.__Global.Pos( "LINE",  LorlaRel.RTL.__Global.UpperCase(  temp  ) ) > -1 )
            {
              prt = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalLnWidth = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalLnPattern = _imp._importProject.project_gettoken(  ref temp  ) ;
              _imp.arworglobal[i].globalLnColor = _imp._importProject.project_gettoken(  ref temp  ) ;
            }
            // A new line is read only when Global was present. Otherwise the Label test below goes
            // on with the tokens left in the current sline.
            _imp.sline = _imp.worfile .ReadLine()  ;
          }
          prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          // Reads the Label clause by token position. For Label Line None Position Center Font
          // ("Arial",0,9,0) Pen (1,2,0), it sets lineType None and labelPosition CENTER. It then
          // reads font name Arial, style 0 and height 9, and stores "0" as haloColor because the
          // token after the height is not PEN. A token after the position value other than FONT is
          // kept as labelAlign.
          if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "LABEL" )
          {
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].lineType = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].labelPosition = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            if ( LorlaRel.RTL.__Global.UpperCase( prt ) != "FONT" )
              _imp.arworlabel[i].labelAlign = LorlaRel.RTL.__Global.UpperCase(  prt ) ;
            _imp.arworlabel[i].defaultFontName = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].defaultFontStyle = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].defaultFontXheight = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].defaultFontColor = "" ;
            _imp.arworlabel[i].defaultFontfield = "" ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            if ( LorlaRel.RTL.__Global.UpperCase( prt ) != "PEN" )
              _imp.arworlabel[i].haloColor = prt ;
          }
          // The first line read here is discarded and the second is tested for Parallel.
          _imp.sline = _imp.worfile .ReadLine()  ;
          _imp.sline = _imp.worfile .ReadLine()  ;
          prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          // Reads the Parallel line as keyword/value pairs. The value after Parallel is
          // labelParallel, and the values after the next four keywords become labelAuto,
          // labelOverlap, labelDuplicates and labelOffset, all upper-cased.
          if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "PARALLEL" )
          {
            _imp.arworlabel[i].labelParallel = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].labelAuto = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].labelOverlap = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].labelDuplicates = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            _imp.arworlabel[i].labelOffset = LorlaRel.RTL.__Global.UpperCase(  _imp._importProject.project_gettoken(  ref _imp.sline  )  )  ;
          }
          _imp.sline = _imp.worfile .ReadLine()  ;
          // A following line without OBJECT may carry Visibility and its value; a line containing
          // OBJECT is left unparsed.
          if ( LorlaRel.RTL.__Global.Pos( "OBJECT",  LorlaRel.RTL.__Global.UpperCase(  _imp.sline  ) ) == -1 )
          {
            prt = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
            if ( LorlaRel.RTL.__Global.UpperCase( prt ) == "VISIBILITY" )
              _imp.arworlabel[i].labelVisibility = _imp._importProject.project_gettoken(  ref _imp.sline  ) ;
          }
          i++ ;
        }
      }
      result = i ;
      return result ;
    }
    /// <summary>
    /// Turns the parsed WOR data into viewer layers. MAP FROM names are walked from last to first,
    /// each matched against the table aliases and opened from the matching file resolved against
    /// the workspace folder. Non-vector layers are added without styling. Vector layers get their
    /// styles from arworglobal and arworlabel at the same index as their MAP FROM position, and are
    /// then added. Finally the extent is recalculated and the saved centre applied.
    /// </summary>
    internal static void LoopSectionWorFilesEx( ref tLoopSectionWorFiles _imp,int li )
    {
      int i ;
      int row ;
      int cnt ;
      DRAROVEL_Color fontColor ;
      DRAROVEL_Layer la ;
      DRAROVEL_LayerPixel ll1 ;
      cnt = _imp.arworopen != null ? _imp.arworopen.Length : 0 ;
      for ( row = cnt - 1 ; row >= 0 ; row-- )
      {
        if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworopen[row] ) )
          continue ;
        la = null ;
        for (  i = 0 ; i < ( _imp.artabname != null ? _imp.artabname.Length : 0 ) ; i++ )
          if ( _imp.arworopen[row] == _imp.artabname[i] )          {
            la = __Global.GisCreateLayer(  _imp.arworopen[row],  __Global.GetPathAbsolute(  _imp.dir, _imp.artabfile[i] )  )  ;
            break ;
          }
        if ( la != null )
        {
          // Layers that are not vector are added as DRAROVEL_LayerPixel with no styling, and the
          // loop moves on.
          if ( la is DRAROVEL_LayerVector )
            _imp.ll = la as DRAROVEL_LayerVector ;
          else           {
            _imp.ll = null ;
            ll1 = la as DRAROVEL_LayerPixel ;
            _imp._importProject._viewer.Add(  ll1  )  ;
            continue         ;
          }
        }
        else
          continue;
        DRAROVEL_ParamsSectionVector _obj = _imp.ll.Params;
        // A name already used at a lower index gets "_" and its own index appended. Lower rows are
        // processed after this one, so they still hold their original names. With roads at
        // positions 0 and 3, row 3 becomes roads_3 and row 0 keeps roads.
        for (  i = 0 ; i <= row - 1 ; i++ )
          if ( _imp.arworopen[i] == _imp.arworopen[row] )          {
            _imp.arworopen[row] = _imp.arworopen[row]+"_"+ LorlaRel.RTL.__Global.IntToStr(  row  )  ;
            break ;
          }
        _imp.ll.Name = _imp.arworopen[row] ;
        // Style data exists only for rows that had a LAYER block. MAP FROM names beyond that count
        // keep the layer's default styles.
        if ( row < ( _imp.arworglobal != null ? _imp.arworglobal.Length : 0 ) )
        {
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalLnColor ) == false )
          {
            try {
              // Every numeric style field is parsed this way: text that StrToInt rejects becomes 0
              // rather than stopping the import. Colours go through project_mif_int2strclr into
              // ParamColor, with Red as the fallback argument.
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalLnColor ) ;
            }catch (Exception) {
              i = 0 ;
            }
            _obj.Line.Color = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalLnWidth ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalLnWidth ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // Widths below 10 are stored negated, so 2 becomes -2. From 10 up, the value is
            // divided by 10, rounded with RoundS and stored positive, so 30 becomes 3.
            if ( i < 10 )
              _obj.Line.Width = -i ;
            else
              _obj.Line.Width = (int)( LorlaRel.RTL.__Global.RoundS( 1d * i / 10d ) ) ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalLnPattern ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalLnPattern ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // Pattern codes map by range: 3 gives Dot, 4–13 Dash, 14–19 DashDot and 20–25
            // DashDotDot. Any other code, such as 2, keeps the layer's current line style.
            if ( i == 3 )
              _obj.Line.Style = DRAROVEL_PenStyle.Dot  ;
            else
              if ( ( i >= 4 ) && ( i <= 13 ) )
              _obj.Line.Style = DRAROVEL_PenStyle.Dash  ;
            else
              if ( ( i >= 14 ) && ( i <= 19 ) )
              _obj.Line.Style = DRAROVEL_PenStyle.DashDot  ;
            else
              if ( ( i >= 20 ) && ( i <= 25 ) )
              _obj.Line.Style = DRAROVEL_PenStyle.DashDotDot  ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalBrForeColor ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalBrForeColor ) ;
            }catch (Exception) {
              i = 0 ;
            }
            _obj.Area.Color = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalPenWidth ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalPenWidth ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // The outline width is the pen width negated, but it is forced to 0 when the pen
            // colour text is exactly "0". The pen colour is still applied below whenever it is
            // present.
            _obj.Area.OutlineWidth = -i ;
            if ( _imp.arworglobal[row].globalPenColor == "0" )
              _obj.Area.OutlineWidth = 0 ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalPenColor ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalPenColor ) ;
            }catch (Exception) {
              i = 0 ;
            }
            _obj.Area.OutlineColor = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalBrPattern ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalBrPattern ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // Brush codes 1 to 8 map one to one onto Clear, Solid, Horizontal, Vertical,
            // BDiagonal, FDiagonal, Cross and DiagCross. Other codes keep the current fill
            // pattern.
            switch ( i )
            {
              case 1 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.Clear  ;
                break ;

              }
              case 2 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.Solid  ;
                break ;

              }
              case 3 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.Horizontal  ;
                break ;

              }
              case 4 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.Vertical  ;
                break ;

              }
              case 5 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal  ;
                break ;

              }
              case 6 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.FDiagonal  ;
                break ;

              }
              case 7 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.Cross  ;
                break ;

              }
              case 8 :
              {
                _obj.Area.Pattern = DRAROVEL_BrushStyle.DiagCross  ;
                break ;

              }
              default :
              break ;
            }
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalShColor ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalShColor ) ;
            }catch (Exception) {
              i = 0 ;
            }
            _imp.ll.Params.Marker.Color = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalShSize ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalShSize ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // The marker size is the symbol size negated, so 12 becomes -12.
            _obj.Marker.Size = -i ;
          }
          if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworglobal[row].globalShSymbol ) == false )
          {
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworglobal[row].globalShSymbol ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // Only symbol codes 32, 34, 44, 36, 37, 50 and 56 change the marker style. 34 and 44
            // both give Box, and unlisted codes keep the current style.
            switch ( i )
            {
              case 32 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.Circle  ;
                break ;

              }
              case 34 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.Box  ;
                break ;

              }
              case 44 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.Box  ;
                break ;

              }
              case 36 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.TriangleUp  ;
                break ;

              }
              case 37 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.TriangleDown ;
                break ;

              }
              case 50 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.DiagCross ;
                break ;

              }
              case 56 :
              {
                _obj.Marker.Style = DRAROVEL_MarkerStyle.Cross ;
                break ;

              }
              default :
              break ;
            }
          }
          // Labels are configured only when displayMode is ON or GLOBAL and the Parallel line set
          // Auto to ON. For other layers no label property is touched. arworlabel always has the
          // same length as arworglobal because both grow together, so row is valid for it here.
          if ( ( ( _imp.arworglobal[row].displayMode == "ON" ) || ( _imp.arworglobal[row].displayMode == "GLOBAL" ) ) && _imp.arworlabel[row].labelAuto == "ON" )
          {
            // i stays 0 unless a font colour text exists. With the empty defaultFontColor set by
            // LoopSectionWorOpen, the font, outline and label colours all come from 0, which is
            // 0:0:0.
            i = 0 ;
            try {
              if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].defaultFontColor ) == false )
              {
                i = LorlaRel.RTL.__Global.StrToInt( _imp.arworlabel[row].defaultFontColor ) ;
              }
            }catch (Exception) {
            }
            _obj.Labels.Font.Color = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
            _obj.Labels.OutlineColor = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
            _obj.Labels.Color = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworlabel[row].defaultFontXheight ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // The font size is the label height negated, so 9 becomes -9. A height that does not
            // parse gives 0.
            _obj.Labels.Font.Size = -i ;
            _obj.Labels.Field = _imp.arworlabel[row].defaultFontfield ;
            // fontColor falls back to Black when no font colour text exists. It is used below only
            // as the label colour when a halo colour was read.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].defaultFontColor ) == false )
            {
              try {
                i = LorlaRel.RTL.__Global.StrToInt( _imp.arworlabel[row].defaultFontColor ) ;
              }catch (Exception) {
                i = 0 ;
              }
              fontColor = __Global.ParamColor(  _imp._importProject.project_mif_int2strclr(  i  ), DRAROVEL_Color.Red  )  ;
            }
            else
              fontColor = DRAROVEL_Color.Black ;
            _obj.Labels.Font.Name = _imp.arworlabel[row].defaultFontName ;
            if ( _imp.arworlabel[row].labelParallel == "ON" )
              _obj.Labels.Alignment = DRAROVEL_LabelAlignment.Follow ;
            else
              _obj.Labels.Alignment = DRAROVEL_LabelAlignment.Single ;
            try {
              i = LorlaRel.RTL.__Global.StrToInt( _imp.arworlabel[row].defaultFontStyle ) ;
            }catch (Exception) {
              i = 0 ;
            }
            // Style codes from 256 up repeat the codes below 256 with 256 added: 1 is bold, 2
            // italic, 4 underline, and their sums go up to 7. So 3 gives bold italic and 261 gives
            // bold underline. With a halo colour the label colour becomes fontColor, and codes
            // from 256 up also get a solid label pattern. Without a halo the label fill and
            // outline are cleared. Codes 0, 256 and any unlisted value leave the font style
            // unchanged.
            if ( i < 256 )
            {
              if ( !LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].haloColor ) )
              {
                _obj.Labels.Color = fontColor ;
                _obj.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear ;
              }
              else               {
                _obj.Labels.Pattern = DRAROVEL_BrushStyle.Clear ;
                _obj.Labels.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
                _obj.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear ;
              }
              switch ( i )
              {
                case 1 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  break ;

                }
                case 2 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Italic ;
                  break ;

                }
                case 3 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Italic ;
                  break ;

                }
                case 4 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 5 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 6 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Italic ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 7 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Italic ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
              }
            }
            else
            {
              if ( !LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].haloColor ) )
              {
                _obj.Labels.Color = fontColor ;
                _obj.Labels.Pattern = DRAROVEL_BrushStyle.Solid ;
                _obj.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear ;
              }
              else               {
                _obj.Labels.Pattern = DRAROVEL_BrushStyle.Clear ;
                _obj.Labels.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
                _obj.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear ;
              }
              switch ( i )
              {
                case 257 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  break ;

                }
                case 258 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Italic ;
                  break ;

                }
                case 259 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Italic ;
                  break ;

                }
                case 260 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 261 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 262 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Italic ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
                case 263 :
                {
                  _obj.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Italic ;
                  _obj.Labels.Font.Style |= DRAROVEL_FontStyle.Underline ;
                  break ;

                }
              }
            }
            // The position combines labelPosition (ABOVE, empty or BELOW) with labelAlign (LEFT,
            // empty or RIGHT) into a 3×3 grid. ABOVE with no alignment gives UpCenter, and an
            // empty position with RIGHT gives MiddleRight. Any other value, such as a position of
            // CENTER, leaves the current position.
            if ( _imp.arworlabel[row].labelPosition == "ABOVE" )
            {
              if ( _imp.arworlabel[row].labelAlign == "LEFT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.UpLeft ;
              else
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].labelAlign ) )
                _obj.Labels.Position = DRAROVEL_LabelPosition.UpCenter ;
              else
                if ( _imp.arworlabel[row].labelAlign == "RIGHT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.UpRight ;
            }
            else
              if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].labelPosition ) )
            {
              if ( _imp.arworlabel[row].labelAlign == "LEFT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft ;
              else
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].labelAlign ) )
                _obj.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter ;
              else
                if ( _imp.arworlabel[row].labelAlign == "RIGHT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.MiddleRight ;
            }
            else
              if ( _imp.arworlabel[row].labelPosition == "BELOW" )
            {
              if ( _imp.arworlabel[row].labelAlign == "LEFT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.DownLeft ;
              else
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.arworlabel[row].labelAlign ) )
                _obj.Labels.Position = DRAROVEL_LabelPosition.DownCenter ;
              else
                if ( _imp.arworlabel[row].labelAlign == "RIGHT" )
                _obj.Labels.Position = DRAROVEL_LabelPosition.DownRight ;
            }
          }
        }
        // Layers with an empty Path are not added. A failed Add is undone: the layer is removed
        // from the viewer's items, freed here only when Remove returns a negative value, and
        // dropped. Its message is appended to err after a carriage return, and the loop continues
        // with the next name.
        if ( !LorlaRel.RTL.__Global.IsStringEmpty(  _imp.ll.Path ) )
        {
          try {
            _imp._importProject._viewer.Add(  _imp.ll  )  ;
          }catch (Exception ee) {
            if ( _imp._importProject._viewer.Items.Remove( _imp.ll ) < 0 )
            {
              object obj = _imp.ll ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
              _imp.ll = (DRAROVEL_LayerVector)obj ;
            }
            _imp.ll = null ;
            _imp.err = _imp.err + "\r" + ee.Message  ;
          }
        }
      }
      // After all layers are in, the viewer is locked while the extent is recomputed and set to
      // full. It is then centred on the saved point unless that point is (0,0), and Unlock runs in
      // finally.
      _imp._importProject._viewer.Lock() ;
      try
      {
        _imp._importProject._viewer.RecalcExtent() ;
        _imp._importProject._viewer.FullExtent() ;
        if ( ( _imp.centerPtg.X != 0 ) || ( _imp.centerPtg.Y != 0 ) )
          _imp._importProject._viewer.Center = _imp.centerPtg ;
      }
      finally
      {
        _imp._importProject._viewer.Unlock() ;
      }
    }
    /// <summary>
    /// Reads a WOR workspace in four forward scans over one open stream, each resuming at the line
    /// the previous one stopped on. The scans look in turn for the first OPEN TABLE line, then MAP
    /// FROM, then a SET MAP line whose following lines give centre and zoom, then the next SET MAP
    /// line whose following lines hold the LAYER blocks. A section that is never found lets its
    /// scan run to end of file, so the later sections are not read. The stream is freed before the
    /// layers are built.
    /// </summary>
    protected internal void importMapInfo_6x( String _path )
    {
      int jj ;
      tLoopSectionWorFiles temp = new tLoopSectionWorFiles();
      temp._importProject = this ;
      temp.err = "" ;
      try {
        jj = 0;
        temp.dir = __Global.GetFileDir(  _path  )  ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
        {
          // The viewer is emptied before the file is opened, so a file that fails to open still
          // leaves an empty map.
          _viewer.Close(  )  ;
          temp.worfile = new DRAROVEL_BufferedFileStream( _path , DRAROVEL_StreamMode.Read )       ;
          try
          {
            while ( !temp.worfile.Eof() )
            {
              // sline is null on a fresh struct; setting it to empty lets the first test run
              // before any line is read.
              if ( temp.sline == null )
                temp.sline = "" ;
              if ( LorlaRel.RTL.__Global.Pos( "OPEN TABLE",  LorlaRel.RTL.__Global.UpperCase(  temp.sline  ) ) > -1 )
              {
                LoopSectionWorFiles( ref temp ) ;
                break ;
              }
              temp.sline = temp.worfile .ReadLine()  ;
            }
            while ( !temp.worfile.Eof() )
            {
              if ( LorlaRel.RTL.__Global.Pos( "MAP FROM",  LorlaRel.RTL.__Global.UpperCase(  temp.sline  ) ) > -1 )
              {
                LoopSectionWorOpenThemes( ref temp );
                break;
              }
              temp.sline = temp.worfile .ReadLine()  ;
            }
            // LoopSectionWorOpenMap ends with sline on the next SET MAP line. The following scan
            // matches that line at once, and the LAYER blocks are parsed from the lines after it.
            while ( !temp.worfile.Eof() )
            {
              if ( LorlaRel.RTL.__Global.Pos( "SET MAP",  LorlaRel.RTL.__Global.UpperCase(  temp.sline  ) ) > -1 )
              {
                LoopSectionWorOpenMap(ref temp );
                break ;
              }
              temp.sline = temp.worfile .ReadLine()  ;
            }
            while ( !temp.worfile.Eof() )
            {
              if ( LorlaRel.RTL.__Global.Pos( "SET MAP",  LorlaRel.RTL.__Global.UpperCase(  temp.sline  ) ) > -1 )
              {
                jj = LoopSectionWorOpen(ref temp );
                break ;
              }
              temp.sline = temp.worfile .ReadLine()  ;
            }
          }
          finally
          {
            object obj = temp.worfile ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            temp.worfile = (DRAROVEL_BufferedFileStream)obj ;
          }
        }
        LoopSectionWorFilesEx( ref temp,jj );
      }
      finally  {
        // The error is raised from finally, after every layer that did load is in the viewer. When
        // err is not empty, this exception replaces any exception already propagating.
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( temp.err ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERMISSED ),
                                      temp.err, 0 ) ;
      }
    }
    #endregion

    #region arcview apr import

    /// <summary>
    /// State shared by the APR readers. line_no counts lines since the last rewind and is reported
    /// in structure errors. snumber holds the chosen view's theme numbers from index 1, with one
    /// unassigned slot after the last. olayer collects one theme's settings and is reused for each
    /// theme. ll and lv hold the layer being built, and scolor and color hold the colour being
    /// applied.
    /// </summary>
    internal struct tLoopSectionAprFiles
    {
      public DRAROVEL_BufferedFileStream fileapr;
      public int line_no;
      public string sline;
      public int i;
      public string[] snumber;
      public DRAROVEL_ImportProject _importProject;
      public Internal.tAprOlayer olayer;
      public string temp;
      public DRAROVEL_Layer ll;
      public string dir;
      public string err;
      public DRAROVEL_LayerVector lv;
      public string scolor;
      public DRAROVEL_Color color;
    }
    /// <summary>
    /// A section ends on a line that is exactly ')', with no surrounding spaces.
    /// </summary>
    internal static bool aprIsSectionEnd( ref tLoopSectionAprFiles _imp, String _line )
    {
      return _line == ")" ;
    }
    /// <summary>
    /// Reading at end of file first rewinds to the start and resets line_no. Searches for a marker
    /// therefore wrap around and can find text that lies before the current position.
    /// </summary>
    internal static void aprReadLine( ref tLoopSectionAprFiles _imp )
    {
      if ( _imp.fileapr.Eof() )
      {
        _imp.fileapr.Position = 0 ;
        _imp.line_no = 0 ;
      }
      _imp.sline = _imp.fileapr.ReadLine() ;
      _imp.line_no++ ;
    }
    /// <summary>
    /// For each theme number in snumber, finds its (FTheme. or (ITheme. header and reads the
    /// following records in order. These are the name, the source number, the legend, the file name
    /// record, the symbol block and two colour blocks. The file is then opened as a layer and
    /// added, and the colours and sizes that fit its shape type are applied.
    /// </summary>
    internal static void LoopSectionAprThemes( ref tLoopSectionAprFiles _imp )
    {
      _imp.i = 1 ;
      // The loop ends at the first empty or null entry, which is the unassigned slot
      // importArcView_3x leaves after the last theme number.
      while ( !LorlaRel.RTL.__Global.IsStringEmpty( _imp.snumber[_imp.i] ) && ( _imp.snumber[_imp.i] != null ) )
      {
        aprReadLine( ref _imp ) ;
        // When the search for the current theme reaches end of file, the stream is rewound and the
        // search moves on to the next theme number.
        if ( _imp.fileapr.Eof() )
        {
          _imp.fileapr.Position = 0 ;
          _imp.i++ ;
        }
        if ( ( LorlaRel.RTL.__Global.Pos( "(FTheme." + _imp.snumber[_imp.i], _imp.sline ) > -1 ) ||
             ( LorlaRel.RTL.__Global.Pos( "(ITheme." + _imp.snumber[_imp.i], _imp.sline ) > -1 ) )
        {
          aprReadLine( ref _imp ) ;
          _imp._importProject.project_gettoken( ref _imp.sline ) ;
          _imp.olayer.name = _imp._importProject.project_gettoken( ref _imp.sline ) ;
          aprReadLine( ref _imp ) ;
          _imp._importProject.project_gettoken( ref _imp.sline ) ;
          _imp.olayer.source = _imp._importProject.project_gettoken( ref _imp.sline ) ;
          aprReadLine( ref _imp ) ;
          aprReadLine( ref _imp ) ;
          _imp._importProject.project_gettoken( ref _imp.sline ) ;
          _imp.olayer.legend = _imp._importProject.project_gettoken( ref _imp.sline ) ;
          // The file name record is found by number: source + 2. A source of 12 makes the reader
          // look for a line with (FN.14, and the line after it holds the path, which project_slap
          // turns to backslashes.
          while ( LorlaRel.RTL.__Global.Pos( "(FN." + LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( _imp.olayer.source ) + 2 ), _imp.sline ) == -1 )
            aprReadLine( ref _imp ) ;
          aprReadLine( ref _imp ) ;
          _imp._importProject.project_gettoken( ref _imp.sline ) ;
          _imp.olayer.path = _imp._importProject.project_slap( _imp._importProject.project_gettoken( ref _imp.sline ) ) ;
          // Reads on until one of the three symbol markers. The marker found decides whether the
          // theme is styled below as polygon, line or point.
          while ( ( LorlaRel.RTL.__Global.Pos( "(BShSym.", _imp.sline ) == -1 ) &&
                  ( LorlaRel.RTL.__Global.Pos( "(BMkSym.", _imp.sline ) == -1 ) &&
                  ( LorlaRel.RTL.__Global.Pos( "(BLnSym.", _imp.sline ) == -1 ) )
            aprReadLine( ref _imp ) ;

          // For a polygon symbol, the colour is the second token of the second line after the
          // marker. The pattern text, such as 0x01, is the second token of the sixth line after
          // it.
          if ( LorlaRel.RTL.__Global.Pos( "(BShSym.", _imp.sline ) > -1 )
          {
            _imp.olayer.shapeType = DRAROVEL_ShapeType.Polygon ;
            aprReadLine( ref _imp ) ;
            aprReadLine( ref _imp ) ;
            _imp._importProject.project_gettoken( ref _imp.sline ) ;
            _imp.olayer.symbolColor = _imp._importProject.project_gettoken( ref _imp.sline ) ;
            aprReadLine( ref _imp ) ;
            aprReadLine( ref _imp ) ;
            aprReadLine( ref _imp ) ;
            aprReadLine( ref _imp ) ;
            _imp._importProject.project_gettoken( ref _imp.sline ) ;
            _imp.olayer.pattern = _imp._importProject.project_gettoken( ref _imp.sline ) ;
          }
          // Line and marker symbols scan forward to the first Width: or Size: line respectively
          // and keep its second token. A ')' line reached first ends the scan with no value.
          if ( LorlaRel.RTL.__Global.Pos( "(BLnSym.", _imp.sline ) > -1 )
          {
            _imp.olayer.shapeType = DRAROVEL_ShapeType.Arc ;
            while ( _imp.sline != ")" )
            {
              aprReadLine( ref _imp ) ;
              if ( LorlaRel.RTL.__Global.Pos( "Width:", _imp.sline ) > -1 )
              {
                _imp._importProject.project_gettoken( ref _imp.sline ) ;
                _imp.olayer.lineWidth = _imp._importProject.project_gettoken( ref _imp.sline ) ;
                break ;
              }
            }
          }
          if ( LorlaRel.RTL.__Global.Pos( "(BMkSym.", _imp.sline ) > -1 )
          {
            _imp.olayer.shapeType = DRAROVEL_ShapeType.Point ;
            while ( _imp.sline != ")" )
            {
              aprReadLine( ref _imp ) ;
              if ( LorlaRel.RTL.__Global.Pos( "Size:", _imp.sline ) > -1 )
              {
                _imp._importProject.project_gettoken( ref _imp.sline ) ;
                _imp.olayer.markerSize = _imp._importProject.project_gettoken( ref _imp.sline ) ;
                break ;
              }
            }
          }

          // Colour blocks start at a (TClr. line, and the first one after the symbol gives the
          // main colour. Each channel starts at "0" and is set from lines containing a tab-framed
          // Red:, Green: or Blue: label, until the ')' that closes the block.
          while ( LorlaRel.RTL.__Global.Pos( "(TClr.", _imp.sline ) == -1 )
            aprReadLine( ref _imp ) ;
          aprReadLine( ref _imp ) ;
          _imp.olayer.red   = "0" ;
          _imp.olayer.green = "0" ;
          _imp.olayer.blue  = "0" ;
          while ( !aprIsSectionEnd( ref _imp, _imp.sline ) )
          {
            // Two characters are copied from a fixed offset after each label and parsed as
            // hexadecimal through the $ prefix. For the line \tRed:\t0xc000 (tabs written as \t),
            // index 8 falls just past 0x, so c0 is read and stored as 192.
            if ( LorlaRel.RTL.__Global.Pos( "\tRed:\t", _imp.sline ) > -1 )
              _imp.olayer.red = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 8, 2 ) ) ) ;
            if ( LorlaRel.RTL.__Global.Pos( "\tGreen:\t", _imp.sline ) > -1 )
              _imp.olayer.green = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 10, 2 ) ) ) ;
            if ( LorlaRel.RTL.__Global.Pos( "\tBlue:\t", _imp.sline ) > -1 )
              _imp.olayer.blue = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 9, 2 ) ) ) ;
            aprReadLine( ref _imp ) ;
          }

          while ( LorlaRel.RTL.__Global.Pos( "(TClr.", _imp.sline ) == -1 )
            aprReadLine( ref _imp ) ;
          aprReadLine( ref _imp ) ;
          _imp.olayer.outlineRed   = "0" ;
          _imp.olayer.outlineGreen = "0" ;
          _imp.olayer.outlineBlue  = "0" ;
          // An outline block whose first line already closes it, or whose first line mentions
          // Transparent, keeps all outline channels at 0.
          if ( !aprIsSectionEnd( ref _imp, _imp.sline ) && ( LorlaRel.RTL.__Global.Pos( "Transparent", _imp.sline ) == -1 ) )
          {
            while ( !aprIsSectionEnd( ref _imp, _imp.sline ) )
            {
              if ( LorlaRel.RTL.__Global.Pos( "\tRed:\t", _imp.sline ) > -1 )
                _imp.olayer.outlineRed = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 8, 2 ) ) ) ;
              if ( LorlaRel.RTL.__Global.Pos( "\tGreen:\t", _imp.sline ) > -1 )
                _imp.olayer.outlineGreen = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 10, 2 ) ) ) ;
              if ( LorlaRel.RTL.__Global.Pos( "\tBlue:\t", _imp.sline ) > -1 )
                _imp.olayer.outlineBlue = LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.StrToInt( "$" + LorlaRel.RTL.__Global.Copy( _imp.sline, 9, 2 ) ) ) ;
              aprReadLine( ref _imp ) ;
            }
          }

          _imp.temp = __Global.GetFileExt( _imp.olayer.path ) ;
          if ( _imp.temp == ".dgn" )
            _imp.olayer.name = "" ;
          // The layer is created with an empty name from the path resolved against the project
          // folder. A null result skips both adding and styling for this theme.
          _imp.ll = __Global.GisCreateLayer( "", __Global.GetPathAbsolute( _imp.dir, _imp.olayer.path ) ) ;
          if ( _imp.ll != null )
          {
            try
            {
              _imp._importProject._viewer.Add( _imp.ll ) ;
              // Move(1000) is applied right after Add. A failure in either is undone as elsewhere
              // in this class, and its message is appended to err.
              _imp.ll.Move( 1000 ) ;
            }
            catch ( Exception ee )
            {
              if ( _imp._importProject._viewer.Items.Remove( _imp.ll ) < 0 )
              {
                object obj = _imp.ll ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                _imp.ll = (DRAROVEL_Layer)obj ;
              }
              _imp.ll = null ;
              _imp.err = _imp.err + "\r" + ee.Message ;
            }
          }

          // Styling applies only to vector layers. The main colour is built as red:green:blue from
          // the decimal channel texts.
          if ( ( _imp.ll != null ) && ( _imp.ll is DRAROVEL_LayerVector ) )
          {
            _imp.lv = (DRAROVEL_LayerVector)_imp.ll ;
            _imp.scolor = _imp.olayer.red + ":" + _imp.olayer.green + ":" + _imp.olayer.blue ;
            _imp.color = __Global.ParamColor( _imp.scolor, DRAROVEL_Color.Red ) ;
            switch ( _imp.olayer.shapeType )
            {
              case DRAROVEL_ShapeType.Polygon :
              {
                // An empty pattern clears the fill. 0x01 sets only the fill colour, and 0x03 sets
                // the colour with a DiagCross pattern. Other pattern texts leave colour and
                // pattern as they were.
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _imp.olayer.pattern ) )
                  _imp.lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
                if ( _imp.olayer.pattern == "0x01" )
                  _imp.lv.Params.Area.Color = _imp.color ;
                if ( _imp.olayer.pattern == "0x03" )
                {
                  _imp.lv.Params.Area.Color = _imp.color ;
                  _imp.lv.Params.Area.Pattern = DRAROVEL_BrushStyle.DiagCross ;
                }
                _imp.lv.Params.Area.ShowLegend = true ;
                break ;
              }
              case DRAROVEL_ShapeType.Arc :
              {
                if ( _imp.olayer.lineWidth != "" )
                {
                  // A width strictly between 0 and 1 becomes -1. Other widths are rounded and
                  // negated, so 0.5 gives -1 and 2.4 gives -2.
                  if ( ( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.lineWidth ) > 0 ) &&
                       ( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.lineWidth ) < 1 ) )
                    _imp.lv.Params.Line.Width = -1 ;
                  else
                    _imp.lv.Params.Line.Width = (int)( -LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.lineWidth ) ) ) ;
                }
                _imp.lv.Params.Line.Color = _imp.color ;
                _imp.lv.Params.Line.ShowLegend = true ;
                break ;
              }
              case DRAROVEL_ShapeType.Point :
              {
                _imp.lv.Params.Marker.Color = _imp.color ;
                _imp.lv.Params.Marker.ShowLegend = true ;
                break ;
              }
            }
            // The outline colour is applied only to polygons. outlineWidth is turned from null
            // into empty before the width test.
            _imp.scolor = _imp.olayer.outlineRed + ":" + _imp.olayer.outlineGreen + ":" + _imp.olayer.outlineBlue ;
            _imp.color = __Global.ParamColor( _imp.scolor, DRAROVEL_Color.Red ) ;
            if ( _imp.olayer.shapeType == DRAROVEL_ShapeType.Polygon )
            {
              _imp.lv.Params.Area.OutlineColor = _imp.color ;
              if ( _imp.olayer.outlineWidth == null )
                _imp.olayer.outlineWidth = "" ;
              if ( !LorlaRel.RTL.__Global.IsStringEmpty( _imp.olayer.outlineWidth ) )
              {
                if ( ( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.outlineWidth ) > 0 ) &&
                     ( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.outlineWidth ) < 1 ) )
                  _imp.lv.Params.Area.OutlineWidth = -1 ;
                else
                  _imp.lv.Params.Area.OutlineWidth = (int)( -LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.outlineWidth ) ) ) ;
              }
            }
            // A marker size read from a Size: line switches the marker to Circle, with the size
            // rounded and negated.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _imp.olayer.markerSize ) )
            {
              _imp.lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
              _imp.lv.Params.Marker.Size = (int)( -LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.DotStrToFloat( _imp.olayer.markerSize ) ) ) ;
            }
          }
          // name and path are cleared and i advanced. The other olayer fields carry over to the
          // next theme unless that theme sets them, while the colour channels are reset for each
          // theme above.
          _imp.olayer.name = "" ;
          _imp.olayer.path = "" ;
          _imp.i++ ;
        }
      }
    }
    /// <summary>
    /// Imports an APR project in three passes over one stream. The first finds the (Project.
    /// section and its ActiveDoc to name the view, or else takes the first (View. header. The
    /// second rewinds and collects the Theme: numbers of that view's section into snumber. The
    /// third hands them to LoopSectionAprThemes. The viewer is closed first, then set to full
    /// extent and repainted after the stream is freed.
    /// </summary>
    protected internal void importArcView_3x( String _path )
    {
      tLoopSectionAprFiles apr = new tLoopSectionAprFiles() ;
      Internal.tAprView view = new Internal.tAprView() ;
      int cnt ;
      bool found ;
      int guard ;
      bool done ;

      apr._importProject = this ;
      apr.err = "" ;
      try
      {
        found = false ;
        apr.dir = __Global.GetFileDir( _path ) ;
        try
        {
          _viewer.Close() ;
          apr.fileapr = new DRAROVEL_BufferedFileStream( _path, DRAROVEL_StreamMode.Read ) ;
          try
          {
            apr.line_no = 0 ;
            while ( !apr.fileapr.Eof() )
            {
              // found is set as soon as a (Project. header is seen, whether or not it has an
              // ActiveDoc line. A file with no such header raises a structure error from the
              // finally below.
              if ( found )
                break ;
              aprReadLine( ref apr ) ;
              if ( LorlaRel.RTL.__Global.Pos( "(Project.", apr.sline ) > -1 )
              {
                while ( !aprIsSectionEnd( ref apr, apr.sline ) )
                {
                  aprReadLine( ref apr ) ;
                  if ( LorlaRel.RTL.__Global.Pos( "\tActiveDoc:", apr.sline ) > -1 )
                  {
                    project_gettoken( ref apr.sline ) ;
                    view.name = project_gettoken( ref apr.sline ) ;
                    break ;
                  }
                }
                found = true ;
              }
            }

            if ( LorlaRel.RTL.__Global.IsStringEmpty( view.name ) )
            {
              apr.fileapr.Position = 0 ;
              apr.line_no = 0 ;
              while ( !apr.fileapr.Eof() )
              {
                aprReadLine( ref apr ) ;
                if ( LorlaRel.RTL.__Global.Pos( "(View.", apr.sline ) > -1 )
                {
                  // Takes everything after the first '.', so a header (View.7 gives the name 7.
                  view.name = LorlaRel.RTL.__Global.Copy( apr.sline, LorlaRel.RTL.__Global.Pos( ".", apr.sline ) + 1, 8192 ) ;
                  break ;
                }
              }
            }

            // guard counts every line read across all rewinds of this search. At 1,000,000 the
            // import stops with a structure error naming the file and current line, which ends the
            // search when the view section never appears.
            guard = 0 ;
            done = false ;
            while ( !LorlaRel.RTL.__Global.IsStringEmpty( view.name ) )
            {
              apr.fileapr.Position = 0 ;
              apr.line_no = 0 ;
              while ( !apr.fileapr.Eof() )
              {
                aprReadLine( ref apr ) ;
                guard++ ;
                if ( guard >= 1000000 )
                  throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), _path, apr.line_no ) ;
                if ( LorlaRel.RTL.__Global.Pos( "(View." + view.name, apr.sline ) > -1 )
                {
                  cnt = 1 ;
                  while ( !aprIsSectionEnd( ref apr, apr.sline ) )
                  {
                    // The array grows before each line is read, so after the closing ')' it has
                    // one slot more than the filled theme numbers. Index 0 is never filled.
                    Array.Resize<string>( ref apr.snumber, cnt + 1 ) ;
                    aprReadLine( ref apr ) ;
                    if ( aprIsSectionEnd( ref apr, apr.sline ) )
                    {
                      done = true ;
                      break ;
                    }
                    if ( LorlaRel.RTL.__Global.Pos( "\tTheme:\t", apr.sline ) > -1 )
                    {
                      project_gettoken( ref apr.sline ) ;
                      apr.snumber[cnt] = project_gettoken( ref apr.sline ) ;
                      cnt++ ;
                    }
                  }
                }
                if ( done )
                  break ;
              }
              if ( done )
                break ;
            }
            LoopSectionAprThemes( ref apr ) ;
          }
          finally
          {
            object obj = apr.fileapr ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            apr.fileapr = (DRAROVEL_BufferedFileStream)obj ;
          }
          _viewer.FullExtent() ;
          _viewer.InvalidateWholeMap() ;
        }
        finally
        {
          // This check runs even when the try body threw, so a missing (Project. header is
          // reported instead of the earlier exception.
          if ( !found )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ), _path, apr.line_no ) ;
        }
      }
      finally
      {
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( apr.err ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERMISSED ), apr.err, 0 ) ;
      }
    }
    #endregion

    #region arcexplorer aep import

    /// <summary>
    /// Holds only the character cursor j shared between importFromArcExplorer_2x and aepNextToken.
    /// </summary>
    internal struct tLoopSectionAepFiles
    {
      public int j;
    }
    /// <summary>
    /// Appends characters from position j until the character after the one just appended is '^'.
    /// It then advances j past that caret by _skip and returns the collected text. With _str =
    /// ^Arial^10^ and j = 1, two calls with _skip 1 return Arial, leaving j at 7, and then 10,
    /// leaving j at 10.
    /// </summary>
    internal static String aepNextToken( ref tLoopSectionAepFiles _imp, String _str, byte _skip )
    {
      String token = null ;
      while ( _imp.j <= LorlaRel.RTL.__Global.StringLast( _str ) )
      {
        token += new String( _str[_imp.j], 1 ) ;
        _imp.j++ ;
        if ( _str[_imp.j] == '^' )
        {
          _imp.j += _skip ;
          break ;
        }
      }
      return token ;
    }
    /// <summary>
    /// Reads an AEP file through an INI reader. MAP/LAYERCOUNT gives N, and sections MAPLAYER0 to
    /// MAPLAYER(N-1) are read into arrays indexed 1 to N. Each section gives a layer's path and
    /// name (BASE, WORKSPACE), symbol (SYMBOL) and visibility. Layers are then created from the
    /// highest index down, styled from their symbol fields and added.
    /// </summary>
    protected internal void importFromArcExplorer_2x( String _path )
    {
      tLoopSectionAepFiles aep = new tLoopSectionAepFiles() ;
      String dir ;
      LorlaRel.RTL.TIniFile ini ;
      String section, value ;
      int cnt, k, count ;
      String[] arpath = null ;
      String[] arname = null ;
      DRAROVEL_LayerVector lv = null ;
      DRAROVEL_Layer ll ;
      String symbol ;
      Internal.tAepSymbol[] arsymbol = null ;
      Internal.tAepRenderer[] arrenderer = null ;
      String scolor ;
      DRAROVEL_Color color ;
      String[] arvisible = null ;
      String workspace ;
      String err = "" ;
      object obj ;

      try
      {
        dir = __Global.GetFileDir( _path ) ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
        {
          _viewer.Close() ;
          cnt = 1 ;
          ini = new LorlaRel.RTL.TIniFile( _path ) ;
          value = ini.ReadString( "MAP", "LAYERCOUNT", "" ) ;
          // count is N + 1, so cnt runs from 1 to N and slot 0 of every array stays unused;
          // section names use cnt - 1.
          for ( count = LorlaRel.RTL.__Global.StrToInt( value ) + 1 ; cnt < count ; cnt++ )
          {
            Array.Resize<String>( ref arpath, cnt + 1 ) ;
            Array.Resize<String>( ref arname, cnt + 1 ) ;
            Array.Resize<Internal.tAepSymbol>( ref arsymbol, cnt + 1 ) ;
            Array.Resize<Internal.tAepRenderer>( ref arrenderer, cnt + 1 ) ;
            Array.Resize<String>( ref arvisible, cnt + 1 ) ;
            section = "MAPLAYER" + LorlaRel.RTL.__Global.IntToStr( cnt - 1 ) ;
            value = ini.ReadString( section, "BASE", "" ) ;
            workspace = ini.ReadString( section, "WORKSPACE", "" ) ;
            // A workspace of \ means no folder. Any other value gets a backslash appended before
            // it is put in front of the path.
            if ( workspace == "\\" )
              workspace = "" ;
            else
              workspace += "\\" ;
            // An empty BASE ends the scan early. cnt then points one past the last filled slot,
            // just as it does after a full run, and the building loop below starts from cnt - 1.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( value ) )
              break ;

            // BASE is split on carets. Text before the first caret is skipped, text up to the
            // second is the path, and the rest is the layer name. The workspace is put in front of
            // the path only when the second caret is present. With workspace data and BASE
            // x^roads.shp^Roads, the path is data\roads.shp and the name is Roads.
            aep.j = 0 ;
            while ( aep.j <= LorlaRel.RTL.__Global.StringLast( value ) )
            {
              if ( value[aep.j] == '^' )
                break ;
              aep.j++ ;
            }
            aep.j++ ;
            while ( aep.j <= LorlaRel.RTL.__Global.StringLast( value ) )
            {
              if ( value[aep.j] == '^' )
              {
                arpath[cnt] = workspace + arpath[cnt] ;
                break ;
              }
              arpath[cnt] = arpath[cnt] + new String( value[aep.j], 1 ) ;
              aep.j++ ;
            }
            aep.j++ ;
            while ( aep.j <= LorlaRel.RTL.__Global.StringLast( value ) )
            {
              arname[cnt] = arname[cnt] + new String( value[aep.j], 1 ) ;
              aep.j++ ;
            }

            // SYMBOL is split on carets into parts[1] to parts[10], and parts[0] is never filled.
            // The fields used below are parts[1] for the main colour, parts[4] for the kind (0
            // marker, 1 line, 2 area), parts[5] for the style code, parts[6] for the second colour
            // and parts[7] for width or size.
            symbol = ini.ReadString( section, "SYMBOL", "" ) ;
            aep.j = -1 ;
            arsymbol[cnt].parts = new String[11] ;
            for ( k = 1 ; k <= 10 ; k++ )
            {
              aep.j++ ;
              while ( aep.j < LorlaRel.RTL.__Global.StringLast( symbol ) )
              {
                aep.j++ ;
                arsymbol[cnt].parts[k] = arsymbol[cnt].parts[k] + new String( symbol[aep.j - 1], 1 ) ;
                if ( symbol[aep.j] == '^' )
                  break ;
              }
            }

            arvisible[cnt] = ini.ReadString( section, "VISIBLE", "" ) ;
            if ( ( arrenderer[cnt].rendererType == "3" ) || ( arrenderer[cnt].rendererType == "4" ) )
            {
              arrenderer[cnt].rendererType  = ini.ReadString( section, "RENDERERTYPE", "" ) ;
              arrenderer[cnt].rendererField = ini.ReadString( section, "RENDERERFIELD", "" ) ;
              symbol = ini.ReadString( section, "RENDERER", "" ) ;
              aep.j = 1 ;
              arrenderer[cnt].fontName     = aepNextToken( ref aep, symbol, 1 ) ;
              arrenderer[cnt].fontSize     = aepNextToken( ref aep, symbol, 1 ) ;
              arrenderer[cnt].fontBold     = aepNextToken( ref aep, symbol, 1 ) ;
              arrenderer[cnt].fontItalic   = aepNextToken( ref aep, symbol, 1 ) ;
              arrenderer[cnt].backColor    = aepNextToken( ref aep, symbol, 1 ) ;
              arrenderer[cnt].backgroundOn = aepNextToken( ref aep, symbol, 1 ) ;
              if ( arrenderer[cnt].rendererType == "3" )
                arrenderer[cnt].fontColor = aepNextToken( ref aep, symbol, 1 ) ;
              if ( arrenderer[cnt].rendererType == "4" )
              {
                aepNextToken( ref aep, symbol, 1 ) ;
                aepNextToken( ref aep, symbol, 1 ) ;
                aepNextToken( ref aep, symbol, 1 ) ;
                arrenderer[cnt].fontColor = aepNextToken( ref aep, symbol, 1 ) ;
              }
            }
          }
          obj = ini ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

          // Layers are built from the last filled slot down to 1, so the highest-numbered section
          // is created and added first.
          for ( aep.j = cnt - 1 ; aep.j >= 1 ; aep.j-- )
          {
            ll = __Global.GisCreateLayer( arname[aep.j], __Global.GetPathAbsolute( dir, arpath[aep.j] ) ) ;
            if ( ll == null )
              continue ;

            // Raster layers are added without styling. A failed Add is rolled back and recorded as
            // in the vector case below.
            if ( ll is DRAROVEL_LayerPixel )
            {
              try
              {
                _viewer.Add( ll ) ;
              }
              catch ( Exception ee )
              {
                if ( _viewer.Items.Remove( ll ) < 0 )
                {
                  obj = ll ;
                  LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                  ll = (DRAROVEL_Layer)obj ;
                }
                ll = null ;
                err = err + "\r" + ee.Message ;
              }
              continue ;
            }

            lv = ll as DRAROVEL_LayerVector ;
            // Area kind: the outline width is parts[7] negated. The fill colour is parts[1] and
            // the outline colour parts[6], both unpacked low byte first by project_aep_int2strclr.
            // parts[5] codes 0–7 pick the fill pattern, and other codes keep the current one.
            if ( arsymbol[aep.j].parts[4] == "2" )
            {
              lv.Params.Area.OutlineWidth = -LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[7] ) ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[1] ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Area.Color = color ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[6] ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Area.OutlineColor = color ;
              switch ( LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[5] ) )
              {
                case 0 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid      ; break ;
                case 1 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear      ; break ;
                case 2 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Horizontal ; break ;
                case 3 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Vertical   ; break ;
                case 4 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.FDiagonal  ; break ;
                case 5 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal  ; break ;
                case 6 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Cross      ; break ;
                case 7 : lv.Params.Area.Pattern = DRAROVEL_BrushStyle.DiagCross  ; break ;
              }
            }
            // Line kind uses the same fields: parts[7] negated is the width, and parts[1] and
            // parts[6] are the line and outline colours. parts[5] codes 0–5 pick the pen style.
            if ( arsymbol[aep.j].parts[4] == "1" )
            {
              lv.Params.Line.Width = -LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[7] ) ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[1] ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Line.Color = color ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[6] ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Line.OutlineColor = color ;
              switch ( LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[5] ) )
              {
                case 0 : lv.Params.Line.Style = DRAROVEL_PenStyle.Solid      ; break ;
                case 1 : lv.Params.Line.Style = DRAROVEL_PenStyle.Dash       ; break ;
                case 2 : lv.Params.Line.Style = DRAROVEL_PenStyle.Dot        ; break ;
                case 3 : lv.Params.Line.Style = DRAROVEL_PenStyle.DashDot    ; break ;
                case 4 : lv.Params.Line.Style = DRAROVEL_PenStyle.DashDotDot ; break ;
                case 5 : lv.Params.Line.Style = DRAROVEL_PenStyle.Clear      ; break ;
              }
            }
            // Marker kind: parts[7] negated is the size and parts[1] the colour, and parts[5]
            // codes 0–3 pick the shape. Every marker of this kind also gets a black outline of
            // width -1.
            if ( arsymbol[aep.j].parts[4] == "0" )
            {
              lv.Params.Marker.Size = -LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[7] ) ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[1] ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Marker.Color = color ;
              switch ( LorlaRel.RTL.__Global.StrToInt( arsymbol[aep.j].parts[5] ) )
              {
                case 0 : lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle     ; break ;
                case 1 : lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Box        ; break ;
                case 2 : lv.Params.Marker.Style = DRAROVEL_MarkerStyle.TriangleUp ; break ;
                case 3 : lv.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross  ; break ;
              }
              lv.Params.Marker.OutlineWidth = -1 ;
              lv.Params.Marker.OutlineColor = DRAROVEL_Color.Black ;
            }
            if ( ( arrenderer[aep.j].rendererType == "3" ) || ( arrenderer[aep.j].rendererType == "4" ) )
            {
              lv.Params.Labels.Font.Name = arrenderer[aep.j].fontName ;
              lv.Params.Labels.Font.Size = -LorlaRel.RTL.__Global.StrToInt( arrenderer[aep.j].fontSize ) ;
              scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arrenderer[aep.j].fontColor ) ) ;
              color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
              lv.Params.Labels.Font.Color = color ;
              lv.Params.Labels.Color = color ;
              lv.Params.Labels.Field = arrenderer[aep.j].rendererField ;
              lv.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear ;
              lv.Params.Labels.OutlinePattern = DRAROVEL_BrushStyle.Clear ;
              lv.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear ;
              if ( arrenderer[aep.j].fontBold == "1" )
                lv.Params.Labels.Font.Style = DRAROVEL_FontStyle.Bold ;
              if ( arrenderer[aep.j].fontItalic == "1" )
                lv.Params.Labels.Font.Style |= DRAROVEL_FontStyle.Italic ;
              if ( ( arrenderer[aep.j].backgroundOn == "1" ) && ( arrenderer[aep.j].rendererType == "4" ) )
              {
                lv.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid ;
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( arrenderer[aep.j].backColor ) )
                {
                  scolor = project_aep_int2strclr( (uint)LorlaRel.RTL.__Global.StrToInt( arrenderer[aep.j].backColor ) ) ;
                  color = __Global.ParamColor( scolor, DRAROVEL_Color.Red ) ;
                  lv.Params.Labels.Color = color ;
                }
              }
            }
            // A failed Add is rolled back through lv, the vector cast of ll, and its message is
            // appended to err. The remaining slots are still processed.
            try
            {
              _viewer.Add( ll ) ;
            }
            catch ( Exception ee )
            {
              if ( _viewer.Items.Remove( lv ) < 0 )
              {
                obj = lv ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                lv = (DRAROVEL_LayerVector)obj ;
              }
              lv = null ;
              err = err + "\r" + ee.Message ;
            }
          }
          _viewer.FullExtent() ;
          _viewer.InvalidateWholeMap() ;
        }
      }
      finally
      {
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( err ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERMISSED ), err, 0 ) ;
      }
    }
    #endregion

    #region mapinfo gst import
      /// <summary>
      /// State for the GST reader. tkn splits the current line into a key and a value. tknEx
      /// re-splits a key or a coordinate pair and is overwritten each time it is used. The geoset
      /// values and the tables list are filled by the section loops, and fn is the open stream.
      /// </summary>
      internal struct tLoopSectionGstFiles
      {
          public DRAROVEL_Tokenizer tknEx;
          public DRAROVEL_BufferedFileStream fn;
          public String sline;
          public DRAROVEL_Tokenizer tkn;
          public String name;
          public String projection;
          public DRAROVEL_Point center;
          public DRAROVEL_Extent mbr;
          public double zoomLevel;
          public int mapUnit;
          public int rotation;
          public Internal.tGstATables[] tables;
      }
      /// <summary>
      /// Reads \GEOSET\… keys into the struct until a \TABLE key. With line_1st true, the line
      /// already in sline is handled first instead of reading a new one, and any key that starts
      /// with \TABLE also ends the loop. With line_1st false, only the exact key \TABLE does. The
      /// stopping line stays in sline and in tkn, which project_gstopen tests next.
      /// </summary>
      internal static void LoopSectionGstFilesGeoSet( ref tLoopSectionGstFiles _imp, Boolean line_1st )
      {
        DRAROVEL_Point pnt ;
        Boolean line_1st_local ;
        line_1st_local  = line_1st ;
        while ( !_imp.fn.Eof() )
        {
          if (!line_1st_local)
            _imp.sline = _imp.fn .ReadLine()  ;
          else
            line_1st_local = false;
          _imp.tkn.Execute(  _imp.sline  , new char[] { '\\', ' ', '=' }, true);
          if ( _imp.tkn.Result.Count > 0 )
          {
            if ( _imp.tkn.Result[0] == @"\TABLE" )
              break ;
            else if ( ( line_1st ) && (LorlaRel.RTL.__Global.Pos( @"\TABLE", _imp.tkn.Result[0] ) == 0 ) )
              break ;
            else if ( _imp.tkn.Result[0] == @"\GEOSET\NAME" )
              _imp.name = _imp.tkn.Result[1] ;
            else             if ( _imp.tkn.Result[0] == @"\GEOSET\PROJECTION" )
              _imp.projection = _imp.tkn.Result[1] ;
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\CENTER" )
            {
              // Coordinate values are x,y pairs parsed by project_WindowsStr2point. The lower-left
              // and upper-right corners together fill mbr, which importMapInfoX sets as the
              // visible extent.
              pnt = project_WindowsStr2point(  ref _imp, _imp.tkn.Result[1] )  ;
              _imp.center.X = pnt.X ;
              _imp.center.Y = pnt.Y ;
            }
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\MBR\LOWERLEFT" )
            {
              pnt = project_WindowsStr2point(  ref _imp, _imp.tkn.Result[1] )  ;
              _imp.mbr.XMin = pnt.X ;
              _imp.mbr.YMin = pnt.Y ;
            }
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\MBR\UPPERRIGHT" )
            {
              pnt = project_WindowsStr2point(  ref _imp, _imp.tkn.Result[1] )  ;
              _imp.mbr.XMax = pnt.X ;
              _imp.mbr.YMax = pnt.Y ;
            }
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\ZOOMLEVEL" )
              _imp.zoomLevel = LorlaRel.RTL.__Global.DotStrToFloat( _imp.tkn.Result[1]) ;
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\MAPUNIT" )
              _imp.mapUnit = LorlaRel.RTL.__Global.StrToInt(_imp.tkn.Result[1]) ;
            else               if ( _imp.tkn.Result[0] == @"\GEOSET\ROTATION" )
              _imp.rotation = LorlaRel.RTL.__Global.StrToInt(_imp.tkn.Result[1]) ;
          }
        }
      }
      /// <summary>
      /// Reads \TABLE\&lt;prefix&gt;\&lt;field&gt; keys. A prefix that differs from the previous
      /// line's starts a new entry, so \TABLE\1\FILE, \TABLE\1\ISVISIBLE, \TABLE\2\FILE give two
      /// entries. A prefix that reappears after another one starts a second entry. The first key
      /// whose first part is not TABLE ends the section, and project_gstopen then reads on without
      /// re-testing that line.
      /// </summary>
      internal static void LoopSectionGstFilesTables( ref tLoopSectionGstFiles _imp, Boolean line_1st )
      {
        String str ;
        int j = 0 ;
        Boolean line_1st_local ;
        line_1st_local  = line_1st ;
        String str_prev = "" ;
        while ( !_imp.fn.Eof() )
        {
          if (!line_1st_local)
            _imp.sline = _imp.fn .ReadLine()  ;
          else
            line_1st_local = false;
          _imp.tkn.Execute(  _imp.sline  , new char[] { '\\', ' ', '=' }, true);
          if ( _imp.tkn.Result.Count > 0 )
          {
            // The key is split on backslashes. For \TABLE\2\ZOOM\MIN the code expects Result to
            // hold TABLE, 2, ZOOM and MIN.
            _imp.tknEx.Execute( _imp.tkn.Result[0], new char[] { '\\' } );
            if ( _imp.tknEx.Result.Count > 0 )            {
              if ( _imp.tknEx.Result[0] != "TABLE" )
                return ;
              str = _imp.tknEx.Result[1] ;
              if ( str != str_prev )
              {
                j= j +1 ;
                str_prev = str ;
                Array.Resize<Internal.tGstATables>( ref _imp.tables, j);
                _imp.tables[j-1].prefix = str ;
              }
              if ( _imp.tknEx.Result.Count > 2 )              {
                // Field names are matched exactly. ISVISIBLE is true only for the texts TRUE or 1,
                // and ZOOM needs a fourth part, MIN or MAX.
                if ( _imp.tknEx.Result[2] == "FILE" )
                  _imp.tables[j-1].file = _imp.tkn.Result[1] ;
                else                 if ( _imp.tknEx.Result[2] == "DESCRIPTION" )
                  _imp.tables[j-1].description = _imp.tkn.Result[1] ;
                else                 if ( _imp.tknEx.Result[2] == "ISVISIBLE" )
                  _imp.tables[j-1].visibility = ( _imp.tkn.Result[1] == "TRUE" ) || ( _imp.tkn.Result[1] == "1" ) ;
                else                 if ( _imp.tknEx.Result[2] == "ZOOM" )                  if ( _imp.tknEx.Result.Count > 3 )                  {
                    if ( _imp.tknEx.Result[3] == "MIN" )
                      _imp.tables[j-1].zoomMin = LorlaRel.RTL.__Global.DotStrToFloat( _imp.tkn.Result[1]) ;
                    else                     if ( _imp.tknEx.Result[3] == "MAX" )
                      _imp.tables[j-1].zoomMax = LorlaRel.RTL.__Global.DotStrToFloat( _imp.tkn.Result[1]) ;
                  }
              }
            }
          }
        }
      }
      /// <summary>
      /// Parses an "x,y" text, so 12.5,45.1 gives the point (12.5, 45.1). Text with fewer than two
      /// parts returns a default DRAROVEL_Point.
      /// </summary>
      internal static DRAROVEL_Point project_WindowsStr2point( ref tLoopSectionGstFiles _imp, String serialized )
      {
        DRAROVEL_Point result;
        _imp.tknEx.Execute( serialized  , new char[] { ',' } );
        result = new DRAROVEL_Point() ;
        if ( _imp.tknEx.Result.Count > 1 )        {
          result = __Global.GisPoint( LorlaRel.RTL.__Global.DotStrToFloat( _imp.tknEx.Result[0]),
                                      LorlaRel.RTL.__Global.DotStrToFloat( _imp.tknEx.Result[1]) ) ;
        }
        return result ;
      }
      /// <summary>
      /// Opens the GST file and scans it line by line, handing GEOSET and TABLE sections to their
      /// loops. Both tests run on the same tkn result, and a GEOSET loop leaves tkn on the line
      /// that ended it, so a TABLE line that ends the geoset is dispatched in the same pass. A key
      /// that only starts with \GEOSET or \TABLE (Pos 0) is passed with line_1st true, so that line
      /// is parsed too. The stream is freed in finally.
      /// </summary>
      internal static void project_gstopen( ref tLoopSectionGstFiles _imp, string path )
      {
        _imp.fn = new DRAROVEL_BufferedFileStream( path , DRAROVEL_StreamMode.Read )       ;
        try
        {
          while ( !_imp.fn.Eof() )
          {
            _imp.sline = _imp.fn .ReadLine()  ;
            _imp.tkn.Execute(  _imp.sline  , new char[] { '\\', ' ', '=' }, true);
            if ( _imp.tkn.Result.Count > 0 )
            {
              if ( _imp.tkn.Result[0] == @"\GEOSET" )
                LoopSectionGstFilesGeoSet( ref _imp, false ) ;
              else if ( LorlaRel.RTL.__Global.Pos( @"\GEOSET", _imp.tkn.Result[0] )  == 0 )
                LoopSectionGstFilesGeoSet( ref _imp, true ) ;
              if ( _imp.tkn.Result[0] == @"\TABLE" )
                LoopSectionGstFilesTables( ref _imp, false );
              else if ( LorlaRel.RTL.__Global.Pos( @"\TABLE", _imp.tkn.Result[0] ) == 0 )
                LoopSectionGstFilesTables( ref _imp, true );
            }
          }
        }
        finally
        {
          object obj = _imp.fn ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          _imp.fn = (DRAROVEL_BufferedFileStream)obj ;
        }
      }
      /// <summary>
      /// Builds the tokenizers, parses the GST file, then opens its tables from last to first, so
      /// the first listed table is added last. Each layer is named by its file value, captioned
      /// with its description or else the file name without extension, and activated from its
      /// visibility flag. The viewer's coordinate system is then built from the geoset projection.
      /// After FullExtent, the visible extent is set to the geoset MBR.
      /// </summary>
      protected internal void importMapInfoX( String _path )
      {
        tLoopSectionGstFiles gst = new tLoopSectionGstFiles() ;
        int i, cnt ;
        DRAROVEL_Layer ll ;
        String dir ;
        String err = "" ;
        object obj ;
        try
        {
          dir = __Global.GetFileDir( _path ) ;
          if ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
          {
            _viewer.Close() ;
            try
            {
              gst.tkn = new DRAROVEL_Tokenizer() ;
              gst.tknEx = new DRAROVEL_Tokenizer() ;
              project_gstopen( ref gst, _path ) ;
              cnt = gst.tables != null ? gst.tables.Length : 0 ;
              for ( i = cnt - 1 ; i >= 0 ; i-- )
              {
                ll = __Global.GisCreateLayer( gst.tables[i].file, __Global.GetPathAbsolute( dir, gst.tables[i].file ) ) ;
                if ( ll == null )
                  continue ;
                try
                {
                  _viewer.Add( ll ) ;
                  if ( LorlaRel.RTL.__Global.IsStringEmpty( gst.tables[i].description ) )
                    ll.Caption = __Global.GetFileNameNoExt( gst.tables[i].file ) ;
                  else
                    ll.Caption = gst.tables[i].description ;
                  ll.Active = gst.tables[i].visibility ;
                }
                catch ( Exception ee )
                {
                  if ( _viewer.Items.Remove( ll ) < 0 )
                  {
                    obj = ll ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    ll = (DRAROVEL_Layer)obj ;
                  }
                  ll = null ;
                  err = err + "\r" + ee.Message ;
                }
              }
              _viewer.Lock() ;
              try
              {
                _viewer.CS = DRAROVEL_CSFactoryMapInfo.BuildCs( gst.projection ) ;
                _viewer.FullExtent() ;
                _viewer.VisibleExtent = gst.mbr ;
              }
              finally
              {
                _viewer.Unlock() ;
              }
            }
            finally
            {
              // The tokenizers are freed and the tables dropped even when parsing or layer
              // creation threw.
              obj = gst.tkn ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
              gst.tkn = (DRAROVEL_Tokenizer)obj ;
              obj = gst.tknEx ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
              gst.tknEx = (DRAROVEL_Tokenizer)obj ;
              gst.tables = null ;
            }
          }
        }
        finally
        {
          if ( !LorlaRel.RTL.__Global.IsStringEmpty( err ) )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERMISSED ), err, 0 ) ;
        }
      }
      #endregion

    #region load qgis
      /// <summary>
      /// Hands QGIS projects, plain or zipped, to DRAROVEL_ProjectQgis and releases it afterwards, even
      /// on failure.
      /// </summary>
      protected internal void importQgis( String _path )
      {
        DRAROVEL_ProjectQgis proj = new DRAROVEL_ProjectQgis( _viewer );
        try {
          proj.Import(  _path  )  ;
        }finally {
          object obj = proj ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      #endregion

    #region load tab seamlessly

      /// <summary>
      /// Opens the TAB as a layer and, if it has a Table field, reads that field from every record.
      /// Each value is trimmed and joined by plain concatenation to GetFilePath of the TAB. A
      /// DRAROVEL_LayerProject with the TAB's path is added to the viewer, and each listed file
      /// that exists and opens becomes a sub-layer of it. A TAB without the field returns before
      /// anything is added, and the TAB layer is freed in every case.
      /// </summary>
      protected internal void importMapInfoSeamless( String _path )
      {
        DRAROVEL_LayerTAB tab ;
        DRAROVEL_LayerProject prj ;
        DRAROVEL_Layer ll ;
        LorlaRel.RTL.TStringList list ;
        String name = __Global.GetFilePath( _path ) ;
        int i ;
        object obj ;
        tab = new DRAROVEL_LayerTAB() ;
        try
        {
          tab.Path = _path ;
          tab.Open() ;
          if ( tab.FindField( "Table" ) == -1 )
            return ;
          list = new LorlaRel.RTL.TStringList() ;
          try
          {
            DRAROVEL_LayerVectorEnumeratorFactory shapes = tab.Loop() ;
            if ( shapes != null )
            {
              foreach ( DRAROVEL_Shape shp in shapes )
                list.Add( name + LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.VarToString( shp.GetField( "Table" ) ) ) ) ;
            }
            prj = new DRAROVEL_LayerProject() ;
            prj.Path = _path ;
            _viewer.Add( prj ) ;
            for ( i = 0 ; i < list.Count ; i++ )
            {
              name = list[i] ;
              if ( !__Global.SafeFileExists( name ) )
                continue ;
              ll = __Global.GisCreateLayer( name, name ) ;
              if ( ll == null )
                continue ;
              try
              {
                prj.Add( ll ) ;
                // The project's coordinate system comes only from the layer of the first listed
                // file. If that file is missing or fails, no sub-layer sets it.
                if ( i == 0 )
                  prj.CS = ll.CS ;
              }
              catch ( Exception )
              {
                if ( _viewer.Items.Remove( ll ) < 0 )
                {
                  obj = ll ;
                  LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                  ll = (DRAROVEL_Layer)obj ;
                }
                ll = null ;
              }
            }
            _viewer.CS = tab.CS ;
            prj.RecalcProjectedExtent() ;
            _viewer.FullExtent() ;
          }
          finally
          {
            obj = list ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
        finally
        {
          obj = tab ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
    #endregion

    #region zip import
      /// <summary>
      /// Extracts the archive into a fresh temporary path and records it in _zipPath. If any
      /// extracted file is a project according to DRAROVEL_ConfigFactory.IsProject, the viewer
      /// opens the first such file and nothing else is loaded. Otherwise every file with a
      /// supported extension is added as a layer. The viewer is not closed first, so these layers
      /// join whatever it already shows.
      /// </summary>
      protected internal void importZip( String _path )
      {
        String dir ;
        String path ;
        String[] files ;
        int i ;
        DRAROVEL_Layer ll ;
        LorlaRel.RTL.TStringList exts ;
        object obj ;

        _zipPath = "" ;
        dir = __Global.GetTempFileName() ;
        try
        {
          files = __Global.ExtractZipFiles( _path, dir ) ;
        }
        catch ( Exception )
        {
          // An extraction failure is swallowed. The import returns with no layers added and
          // _zipPath still empty.
          return ;
        }
        _zipPath = dir ;

        if ( files != null )
        {
          for ( i = 0 ; i < files.Length ; i++ )
          {
            path = __Global.GetPathAbsolute( dir, files[i] ) ;
            if ( DRAROVEL_ConfigFactory.IsProject( path ) )
            {
              _viewer.Open( path ) ;
              return ;
            }
          }
        }

        _viewer.Lock() ;
        try
        {
          exts = new LorlaRel.RTL.TStringList() ;
          try
          {
            // The list holds the file types GisSupportedFiles reports. Files are kept only when
            // IndexOfName finds their extension, and each layer is named after its file name.
            exts.Text = __Global.GisSupportedFiles( DRAROVEL_FileType.All, false, true ) ;
            exts.Sort() ;
            if ( files != null )
            {
              for ( i = 0 ; i < files.Length ; i++ )
              {
                path = __Global.GetPathAbsolute( dir, files[i] ) ;
                if ( exts.IndexOfName( __Global.GetFileExt( files[i] ) ) == -1 )
                  continue ;
                ll = __Global.GisCreateLayer( __Global.GetFileName( files[i] ), path ) ;
                try
                {
                  if ( ll != null )
                    _viewer.Add( ll ) ;
                }
                catch ( Exception )
                {
                  if ( _viewer.Items.Remove( ll ) < 0 )
                  {
                    obj = ll ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    ll = (DRAROVEL_Layer)obj ;
                  }
                  ll = null ;
                }
              }
            }
          }
          finally
          {
            obj = exts ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
        finally
        {
          // FullExtent and Unlock run in finally, so the viewer is unlocked even when a step above
          // throws. A failed layer is rolled back and dropped without its message being recorded.
          _viewer.FullExtent() ;
          _viewer.Unlock() ;
        }
      }
    #endregion
  }
}
