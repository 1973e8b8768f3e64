/*
 * Reads point clouds from text files, one line per point, and exposes them as a point vector layer
 * with an optional RGB field. setUp opens the file and picks a dialect from the extension (.asc,
 * .ply or other). For .asc and .ply it inspects the header to decide whether colours are present
 * and where the data begins. Every cursor keeps its own byte position into one shared stream.
 * cursorNext asks parseLine for the next line, numbers shapes by line order, falls back to the
 * base layer's shapes when a line yields nothing, and filters by deleted state and scope.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Unit with Self-registering XYZ Layer
  /// </summary>
  public class Unit_GisLayerXYZ
  {

     #region public

      /// <summary>
      /// Self-registring routine.
      /// </summary>
      public static void SelfRegisterLayer()
      {
        // Registers this class's metaclass for the .xyz and .asc extensions as a local vector
        // format, so the registry can create instances through MetaClass.@new.
        __Global.RegisterLayer( "DK-XYZ", "XYZ Point Cloud data", global::LorlaRel.RENNORIX.DRAROVEL_LayerXYZ.MetaClass.Instance, ".xyz;.asc", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 1, 110, false);
      }
     #endregion public;

  } // Unit_GisLayerXYZ

  /// <summary>
  /// Layer dedicated for coordinates acquired from LiDAR devices.
  /// </summary>
  public class DRAROVEL_LayerXYZ : DRAROVEL_LayerVector
  {
    /// <summary>
    /// A single read stream shared by every cursor. Each cursor seeks to its own saved position
    /// before reading, so reads happen under the oParser lock.
    /// </summary>
    internal DRAROVEL_BufferedFileStream oStream ;
    /// <summary>
    /// Cached result of GetLastUid. setUp sets it to -1 so that the next call recounts by a full
    /// scan.
    /// </summary>
    internal int iRecordCount ;
    /// <summary>
    /// Tokenizer shared by the header routines and parseLine; each Execute call overwrites its
    /// Result list.
    /// </summary>
    internal DRAROVEL_Tokenizer tkn                    ;
    /// <summary>
    /// Set by the header routines when colour columns are detected. It decides whether 6- and
    /// 7-token lines and PLY rows give a colour, and whether setUp adds the RGB field.
    /// </summary>
    internal bool fRGB ;
    internal bool fNormals ;
    /// <summary>
    /// These flags are chosen from the file extension in setUp. With both false, parseLine uses its
    /// plain X Y Z branch.
    /// </summary>
    internal bool fPLY ;
    internal bool fASCOS ;
    /// <summary>
    /// PLY property names in declaration order, so IndexOf(name) is the token column of that
    /// property in each data row.
    /// </summary>
    internal TStringList lstPLYHeader ;
    /// <summary>
    /// Byte position where data lines start; cursorFirst resets the cursor's position to it. For
    /// PLY it is the position just after end_header.
    /// </summary>
    internal Int64 uidOffset ;
    /// <summary>
    /// Cursor state.
    /// </summary>
    public struct T_cursorXYZ {
    /// <summary>Cursor is in use.</summary>
    public bool    curInUse ;
    /// <summary>Current shape.</summary>
    public DRAROVEL_Shape  curShape ;
    /// <summary>Shape used for reading points.</summary>
    public DRAROVEL_ShapePoint curShapePoint ;
    /// <summary>Color of the current point.</summary>
    public DRAROVEL_Color    curRGB ;
    /// <summary>Position of the next line in the file.</summary>
    public Int64   curPosition ;
   };
   /// <summary>
   /// Indexed by cursor number. cursorOpen grows the array and cursorClose trims unused slots from
   /// its end.
   /// </summary>
   internal T_cursorXYZ[] curState ; // cursor states
   /// <summary>
   /// Serves only as the lock around the shared stream and tokenizer in parseLine, and is freed in
   /// doDestroy.
   /// </summary>
   internal DRAROVEL_ThreadClass oParser;

   /// <summary>
   /// Reads the line at the cursor's saved position, stores the position after it, and rebuilds the
   /// cursor's point shape with uid _uid. Returns false only when the saved position is at or past
   /// the stream size. A line whose conversion throws is still consumed and returns true, without
   /// assigning curShape.
   /// </summary>
   internal bool parseLine        ( Int64 _uid, int _cursor )
   {
     String pline;
     DRAROVEL_Point3D pt;
     Byte pr;
     Byte pg;
     Byte pb;
     pt = new DRAROVEL_Point3D();
     if ( curState[_cursor].curPosition >= oStream.Size )
       return false;
     oParser.LockThread();
     try {
     // Seeking first and then saving the new position lets cursors interleave on one stream. For
     // example, cursor 0 at byte 120 and cursor 1 at byte 40 each continue from their own offset.
     oStream.Position = curState[_cursor].curPosition;
     pline = oStream.ReadLine();
     curState[_cursor].curPosition = oStream.Position;
     // Comma, space, tab and newline all separate tokens, so "1.5,2.0,3" and "1.5 2.0 3" both give
     // three tokens.
     tkn.Execute(pline, new char[]{ ',', ' ', '\t', '\n' }, false );
     try {
     if (fASCOS) {
     // With fewer than three tokens the coordinates stay as the freshly constructed point holds
     // them, but a shape is still built below.
     if (tkn.Result.Count > 2){
       pt.X = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[0]);
       pt.Y = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[1]);
       // A Z token matching NAN is stored as 0 instead of being converted.
       if (LorlaRel.RTL.__Global.CompareText(tkn.Result[2], "NAN")==0){
       pt.Z = 0;
       }else{
       pt.Z = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[2]);
       }
       pt.M = 0;
       };
       // The cursor's single ShapePoint is recreated with the new uid and refilled with one part
       // holding one 3D point. It is then passed through getEdited, and the result becomes the
       // current shape.
       curState[_cursor].curShapePoint.Recreate(null, null, false, _uid, this, 
         DRAROVEL_DimensionType.XYZ );
         curState[_cursor].curShapePoint.Reset();
       curState[_cursor].curShapePoint.AddPart();
       curState[_cursor].curShapePoint.Lock( DRAROVEL_Lock.Internal );
       curState[_cursor].curShapePoint.AddPoint3D(pt);
       curState[_cursor].curShapePoint.Unlock();
       curState[_cursor].curShape = getEdited(curState[_cursor].curShapePoint) ;
       // Colour depends on the token count. With 9 tokens, columns 3-5 are read as RGB even when
       // fRGB is false. With 6 tokens, columns 3-5 are read only when fRGB is set. With 7 tokens,
       // columns 4-6 go to FromBGR only when fRGB is set. For example, "1 2 3 255 0 0" with fRGB
       // gives FromRGB(255,0,0). Lines without colour leave curRGB at its previous value.
       if  ( tkn.Result.Count == 9 )
       {
             pr = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[3]) ;
             pg = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[4]) ;
             pb = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[5]) ;
             curState[_cursor].curRGB = DRAROVEL_Color.FromRGB(pr, pg, pb) ;
       } else if (tkn.Result.Count == 6)  {
           if (fRGB) {
             pr = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[3]) ;
           pg = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[4]) ;
           pb = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[5]) ;
           curState[_cursor].curRGB = DRAROVEL_Color.FromRGB(pr, pg, pb) ;
           }
       }         else if (tkn.Result.Count == 7)  {
           if (fRGB) {
           pr = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[4]) ;
           pg = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[5]) ;
           pb = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[6]) ;
           curState[_cursor].curRGB = DRAROVEL_Color.FromBGR(pr, pg, pb) ;
           }
       }
     } else if (fPLY) {
     if (tkn.Result.Count > 2){
       // Columns come from the PLY header: with properties x y z red green blue, red is token 3.
       pt.X = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[lstPLYHeader.IndexOf("x")]);
       pt.Y = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[lstPLYHeader.IndexOf("y")]);
       pt.Z = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[lstPLYHeader.IndexOf("z")]);
       pt.M = 0;
       };
       curState[_cursor].curShapePoint.Recreate(null, null, false, _uid, this, 
         DRAROVEL_DimensionType.XYZ );
         curState[_cursor].curShapePoint.Reset();
       curState[_cursor].curShapePoint.AddPart();
       curState[_cursor].curShapePoint.Lock( DRAROVEL_Lock.Internal );
       curState[_cursor].curShapePoint.AddPoint3D(pt);
       curState[_cursor].curShapePoint.Unlock();
       curState[_cursor].curShape = getEdited(curState[_cursor].curShapePoint) ;
         if  (fRGB) {
             pr = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[lstPLYHeader.IndexOf("red")]) ;
             pg = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[lstPLYHeader.IndexOf("green")]) ;
             pb = (Byte)LorlaRel.RTL.__Global.StrToInt(tkn.Result[lstPLYHeader.IndexOf("blue")]) ;
             curState[_cursor].curRGB = DRAROVEL_Color.FromRGB(pr, pg, pb) ;
           }
     } else {
     if (tkn.Result.Count > 2){
       pt.X = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[0]);
       pt.Y = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[1]);
       if (LorlaRel.RTL.__Global.CompareText(tkn.Result[2], "NAN")==0){
       pt.Z = 0;
       }else{
       pt.Z = LorlaRel.RTL.__Global.DotStrToFloat( tkn.Result[2]);
       }
       pt.M = 0;
       };
       curState[_cursor].curShapePoint.Recreate(null, null, false, _uid, this, 
         DRAROVEL_DimensionType.XYZ );
         curState[_cursor].curShapePoint.Reset();
       curState[_cursor].curShapePoint.AddPart();
       curState[_cursor].curShapePoint.Lock( DRAROVEL_Lock.Internal );
       curState[_cursor].curShapePoint.AddPoint3D(pt);
       curState[_cursor].curShapePoint.Unlock();
       curState[_cursor].curShape = getEdited(curState[_cursor].curShapePoint) ;
     }
   } catch (Exception ignore) {
   }
   } finally {
   // The lock is released in finally, so an exception from the stream cannot leave it held.
   oParser.UnlockThread();
   }
     return true ;
   }

   /// <summary>
   /// Classifies the file by the token count of its first line. 9 tokens set both flags and 3
   /// tokens set neither. For 6 tokens, columns 3-5 decide: all non-negative integers mean colour,
   /// while a negative value or a conversion exception means normals. For example, "0 0 0 10 20 30"
   /// sets fRGB and "0 0 0 0.1 -0.2 0.9" leads to normals if the conversion throws. For 7 tokens,
   /// non-negative columns 4-6 mean colour, and a conversion exception clears both flags.
   /// </summary>
   internal void getHeaderXYZ   (  )
   {
     String pline ;
     fRGB = false ;
     fNormals = false ;
     pline = LorlaRel.RTL.__Global.Trim(oStream.ReadLine());
             tkn.Execute(pline, new char[]{',', ' ', '\t', '\n'} );
             if (tkn.Result.Count == 9){
             fRGB = true ;
             fNormals = true ;
             return;
             }
             if (tkn.Result.Count == 3){
             fRGB = false ;
             fNormals = false ;
             return;
             }
             if (tkn.Result.Count == 6){
             try{
             int pr, pg, pb ;
             pr = LorlaRel.RTL.__Global.StrToInt(tkn.Result[3]) ;
             pg = LorlaRel.RTL.__Global.StrToInt(tkn.Result[4]) ;
             pb = LorlaRel.RTL.__Global.StrToInt(tkn.Result[5]) ;
             if (pr >= 0 && pg >= 0 && pb >= 0){
             fRGB = true ;
             fNormals = false ;
             return;
             } else if (pr < 0 || pg < 0 || pb < 0){
             fRGB = false ;
             fNormals = true ;
             return;
             }
             } catch (Exception ignore) {
             fRGB = false ;
             fNormals = true ;
             return;
             }
             }
             if (tkn.Result.Count == 7){
             try{
             int pi, pr, pg, pb ;
             pi = LorlaRel.RTL.__Global.StrToInt(tkn.Result[3]) ;
             pr = LorlaRel.RTL.__Global.StrToInt(tkn.Result[4]) ;
             pg = LorlaRel.RTL.__Global.StrToInt(tkn.Result[5]) ;
             pb = LorlaRel.RTL.__Global.StrToInt(tkn.Result[6]) ;
             if (pr >= 0 && pg >= 0 && pb >= 0){
             fRGB = true ;
             fNormals = false ;
             return;
             }
             } catch (Exception ignore) {
             fRGB = false ;
             fNormals = false ;
             return;
             }
             }
             // On this path data starts at byte 0, so the line inspected above is also read back
             // as the first point.
             uidOffset = 0;
   } // GetHeaderXYZ

   /// <summary>
   /// Reads lines up to and including end_header and keeps the name from each three-token "property
   /// &lt;type&gt; &lt;name&gt;" line; for example, "property uchar red" adds "red". Property lines
   /// with a different token count are not recorded. Each flag needs all three of its names.
   /// uidOffset then points just past the header, so cursors skip it.
   /// </summary>
   internal void getPLYHeader   (  )
   {
     String pline ;
     fRGB = false ;
     fNormals = false ;
     pline = "" ;
     lstPLYHeader.Clear();
     while (pline != "end_header" ) {
     pline = LorlaRel.RTL.__Global.Trim(oStream.ReadLine());
             tkn.Execute(pline, new char[]{',', ' ', '\t', '\n'} );
     if (tkn.Result.Count == 3 && tkn.Result[0] == "property" )
             lstPLYHeader.Add(tkn.Result[2]);
     }
     if (lstPLYHeader.IndexOf("red") > -1 && lstPLYHeader.IndexOf("green") > -1 &&
       lstPLYHeader.IndexOf("blue") > -1 )
             fRGB = true ;
     if (lstPLYHeader.IndexOf("nx") > -1 && lstPLYHeader.IndexOf("ny") > -1 &&
       lstPLYHeader.IndexOf("nz") > -1 )
             fNormals = true ;
               uidOffset = oStream.Position ;
   } // GetPLYHeader

   #region DRAROVEL_LayerVector

    /// <summary>
    /// Empty override: setting UseRTree has no effect on this layer.
    /// </summary>
    protected internal override void fset_UseRTree(
      bool _value
    )
    {
    }

    /// <summary>
    /// Only the name "RGB" is served. It returns the ARGB value of this cursor's curRGB; any other
    /// name gives Unassigned.
    /// </summary>
    protected internal override object getFieldInternal(
      Int64 _uid,
       String _name,
       int _cursor
    )
    {
      lockThread();
      try {
      if (_name == "RGB") return curState[_cursor].curRGB.ARGB ;
      else
      return LorlaRel.RTL.__Global.Unassigned();

      } finally {
      unlockThread();
      }
    }

    /// <summary>
    /// Field index 0 is the RGB field added in setUp and returns the same per-cursor colour as
    /// getFieldInternal.
    /// </summary>
    protected internal override object getBindedFieldInternal(
      object _shape,
       int _field,
       int _cursor
    )
    {
      lockThread();
      try {
      if (_field == 0) return curState[_cursor].curRGB.ARGB ;
      else
      return LorlaRel.RTL.__Global.Unassigned();

      } finally {
      unlockThread();
      }
    }

    protected internal override void setUp()
    {
      base.setUp() ;
      FSupportedShapes = DRAROVEL_ShapeType.Point;
      FSupportedDimensions = DRAROVEL_DimensionType.XYZ;
      // File setup runs only when Path is set. The stream is opened once, and the header is read
      // before the RGB field is declared, because the header sets fRGB.
      if ( !LorlaRel.RTL.__Global.IsStringEmpty(Path)  ) {
      iRecordCount = -1 ;
      if (oStream == null) {
      oStream = new DRAROVEL_BufferedFileStream(
      Path , // file name
      DRAROVEL_StreamMode.Read
      ) ;}
      Params.Marker.Size = 2 ;
      Params.Marker.OutlineWidth = 0 ;
      // The extension is upper-cased before comparing, so .asc and .ASC both match.
      fASCOS = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt(Path) ) == ".ASC" ;
      fPLY = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt(Path) ) == ".PLY" ;
      if ( fASCOS )
             getHeaderXYZ() ;
      else
      if ( fPLY )
             getPLYHeader() ;
      if ( fRGB )
             {
             // Binding the marker colour to FIELD:RGB draws each point in its parsed colour.
             AddFieldInternal("RGB", DRAROVEL_FieldType.Number, 18, 0);
             Params.Marker.ColorAsText = "FIELD:RGB" ;
             }
      }

      if (__Global.SafeFileExists(Path)) {
      FAge = __Global.GisFileAge( Path );
      }

      // fRGB keeps its previous value when neither header routine ran.
      if (fRGB)
      FFileInfo = "XYZ RGB Point Cloud" ;
      else
      FFileInfo = "XYZ Point Cloud" ;

    }

    /// <summary>
    /// Grows curState so that the index returned by the base class is valid. For example, if the
    /// base returns 2 while the length is 1, the array is resized to 3 with default structs. Each
    /// open gets a fresh ShapePoint, which parseLine then reuses for every line on this cursor.
    /// </summary>
    protected internal override int cursorOpen()
    {
      lockThread();
      int result;
      try {
      result =  base.cursorOpen();
      if (result >= (curState != null ? curState.Length : 0  )  ) Array.Resize( ref curState, result + 1);
      curState[result].curInUse = true ;
      curState[result].curShapePoint = new DRAROVEL_ShapePoint(null, null, false, -1, this, DRAROVEL_DimensionType.XYZ );
      } finally {
      unlockThread();
      }
      return result ;
    }

    protected internal override void cursorClose(
      int _cursor
    )
    {
      lockThread();
      try {
      curState[_cursor].curInUse = false ;
      object shapePoint = curState[_cursor].curShapePoint;
      LorlaRel.RTL.__Global.FreeObject( ref shapePoint );
      curState[_cursor].curShapePoint = (DRAROVEL_ShapePoint)shapePoint;
      // After this cursor's ShapePoint is freed, unused slots at the end are cut off. With length
      // 3, slots 1 and 2 unused and slot 0 in use, the array shrinks to 1. An unused slot before
      // one that is in use is kept.
      for ( int i=(curState != null ? curState.Length : 0  )-1; i >= 0 ; i-- ) {
            if ( ! curState[i].curInUse  )
            Array.Resize(ref curState, i );
            else
            break;
      }
      base.cursorClose(_cursor) ;
      } finally {
      unlockThread();
      }
    }

    protected internal override void cursorFirst(
    int _cursor,
    bool _viewerCS,
    DRAROVEL_Extent _extent,
    String _query,
    DRAROVEL_Shape _shape,
    String _de9im,
    bool _skipDeleted
    )
    {
      lockThread();
      try {
      // Clearing curShape first means a no-world extent returns with the cursor at EOF.
      curState[_cursor].curShape = null ;
      if (__Global.GisIsNoWorld(_extent)) return;
      base.cursorFirstInternal(_cursor,
        _viewerCS,
        _extent,
        _query,
        _shape,
        _de9im,
        _skipDeleted );
                    // The base cursor receives the same filter arguments. The file position then
                    // restarts at uidOffset, and cursorNext moves to the first point that passes.
                    curState[_cursor].curPosition = uidOffset ;
            cursorNext(_cursor) ;
      } finally {
      unlockThread();
      }
    }

    protected internal override void cursorNext(
    int _cursor
    )
    {
      lockThread();
      try {
     // Uids follow line order. After a shape with uid 5, the next line gets uid 6. When no shape
     // came from a line, the local counter is incremented instead, so the following line still
     // gets the next number.
     Int64 puid = 0 ;
     while ( true ) {
     // When HourglassShake reports termination, curShape is cleared, so cursorEof becomes true.
     if ( HourglassShake() )
     {
       // terminated - return immediatelly
       curState[_cursor].curShape = null ;
       break;
     }

     if (curState[_cursor].curShape != null)
       puid = curState[_cursor].curShape.Uid + 1;
     else puid = puid + 1;

            curState[_cursor].curShape = null ;
            // parseLine returning false means end of file, so the walk ends with curShape null.
            if (  (oStream != null ) && (!
                         parseLine(puid, _cursor) )  ) {
              return ;
            }



     // A line that gave no shape, or an absent stream, falls back to the next shape of the base
     // cursor. If that is empty too, the loop continues until the position reaches the stream
     // size.
     if (
     ( curState[_cursor].curShape == null ) )
     {
       if ( !base.cursorEofInternal(_cursor) ) {
       curState[_cursor].curShape = base.cursorShapeInternal(_cursor) ;
       base.cursorNextInternal(_cursor);
     }
     if ( curState[_cursor].curShape == null )
     {
       if ( oStream == null || curState[_cursor].curPosition >= oStream.Size )
             return ; // EOF
       else
       continue ;
     }
     }

          // Deleted shapes are skipped only when the cursor was opened with skipDeleted.
          if ( cursorState[_cursor].curSkipDeleted  )
            if ( curState[_cursor].curShape.IsDeleted )
              continue ;

          if ( !isInScope( curState[_cursor].curShape, _cursor ) )
            continue ;
            break; // use this shape
            } // end while
         } finally {
         unlockThread();
         }
    }

    protected internal override bool cursorEof(
    int _cursor
    )
    {
      // EOF means only that there is no current shape, which cursorFirst, cursorNext and
      // termination all produce.
      bool result = curState[_cursor].curShape == null ;
      return result;
    }

    protected internal override DRAROVEL_Shape cursorShape(
    int _cursor
    )
    {
      DRAROVEL_Shape result;
       if ( curState[_cursor].curShape != null ) result = curState[_cursor].curShape ;
       else
       result =  base.cursorShape(_cursor);


      return result;
    }

    protected internal override void doDestroy(
    )
    {
      object obj;
      // Frees every cursor's ShapePoint before the lock object, stream, tokenizer and header list,
      // then lets the base class finish.
      for ( int i=0; i < (curState != null ? curState.Length : 0 ); i++ ) {
      obj = curState[i].curShapePoint;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      curState[i].curShapePoint = (DRAROVEL_ShapePoint)obj;
      }


      obj = oParser;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      oParser = (DRAROVEL_ThreadClass)obj;
      obj = oStream;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      oStream = (DRAROVEL_BufferedFileStream)obj;
      obj = tkn;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      tkn = (DRAROVEL_Tokenizer)obj;
      obj = lstPLYHeader;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      lstPLYHeader = (TStringList)obj;
      base.doDestroy() ;
    }
    #endregion DRAROVEL_LayerVector ;

    #region public;

   /// <summary>
   /// Constructor.
   /// </summary>
   public DRAROVEL_LayerXYZ(
   )
 : base()
   {
      FSubType |= 1;
      // The tokenizer, header list and lock are created here; the stream is opened in setUp once
      // Path is known.
      tkn = new DRAROVEL_Tokenizer();
      lstPLYHeader = new TStringList();
      oStream = null;
      oParser = new DRAROVEL_ThreadClass();
   } // DRAROVEL_LayerXYZ.Create

    /// <inheritdoc/>
    override public Int64 GetLastUid(
    )
    {
      lockThread();
      try {
      DRAROVEL_Shape shp  ;
      string oldScope = Scope;
      try {
      // Counts by walking cursor 0 over the whole world and taking the uid of the last shape. For
      // example, a 1000-line .xyz file in which every line yields a point gives 1000. The result
      // is cached, and Scope is restored afterwards.
      if ( iRecordCount < 0) {
            shp = null ;
            cursorFirst( 0, false, __Global.GisWholeWorld(),
              "",null, "" , true );
            while ( !cursorEof( 0 ) ) {
              shp = cursorShape( 0 );
              cursorNext( 0 );
            }

            if (shp != null) iRecordCount = (int)shp.Uid;
            else
            iRecordCount = 0;
      }

      return iRecordCount ;
      } finally {
      Scope = oldScope ;
      }
    } finally {
      unlockThread();
    }
   }

    /// <inheritdoc/>
    override public void RecalcExtent(
    )
    {
      // Prepare and release are paired through try/finally, and both are skipped when no viewer is
      // attached.
      if (Viewer != null) Viewer.Ref.HourglassPrepare();
      try {
      base.RecalcExtent() ;
    } finally {
      if (Viewer != null) Viewer.Ref.HourglassRelease();
      }
    }

    /// <inheritdoc/>
    override public DRAROVEL_Shape  GetShape(
    Int64   _uid,
    int   _cursor
    )
    {
      lockThread();
      DRAROVEL_Shape result;
      try {
      result = null;

      // Lookup order: uids of 0 or less give null; next comes base.GetShape, then the cursor's
      // current shape, then one step forward, and finally a full scan.
      if (_uid <= 0) return result;
      result = base.GetShape( _uid, _cursor ) ;
      if (result != null) return result;
          if (  oStream == null )
            return result;
                if ((curState[_cursor].curShape != null) &&
                 (_uid == curState[_cursor].curShape.Uid))
                  return curState[_cursor].curShape;
          // Only one step ahead is tried; if the next shape has a different uid, the loop breaks
          // to the full scan.
          while ( !cursorEof(_cursor) ) {
            cursorNext(_cursor) ;
            if (cursorShape(_cursor) != null )
            {
            if ( cursorShape(_cursor).Uid == _uid ) {
                 return cursorShape(_cursor);
            }
            else
            break;
            } else
            break;
          }
          // The full scan runs between cursorStateSave and cursorStateRestore, so the caller's
          // iteration on this cursor resumes where it was.
          cursorStateSave(_cursor) ;
          try {
          cursorFirst( _cursor, false,
                     __Global.GisWholeWorld(), "", null, "", true ) ;
          while ( !cursorEof(_cursor) ) {
            if ( cursorShape(_cursor).Uid == _uid ) {
               return cursorShape(_cursor);
            }
            cursorNext(_cursor);
          }
          } finally {
                cursorStateRestore(_cursor) ;
          }
      } finally {
      unlockThread();
      }
      return result;
    }

    /// <inheritdoc/>
    override public void RevertShapes(
    )
    {
      base.RevertShapes() ;
      // After the base reverts, cursors 0 and 1 lose their current shape and report EOF until
      // repositioned.
      for (int i=0; i<=1; ++i ) curState[i].curShape = null;
    }

    /// <inheritdoc/>
    override public DRAROVEL_Layer.MetaClass GetMetaClass(
    )
    {
      return DRAROVEL_LayerXYZ.MetaClass.Instance;
    }

    #endregion;

    #region MetaClass
    /// <summary>
    /// Information about internal structure of DRAROVEL_LayerXYZ .Net Class.
    /// </summary>
    public class MetaClass : DRAROVEL_LayerVector.MetaClass
    {
            /// <summary>
            /// Initialize static class.
            /// </summary>
            protected internal MetaClass(
            )
            : base()
            {
      }
         static MetaClass(
         )
         {
            // Creates the single Instance that GetMetaClass returns and RegisterLayer receives.
            Instance = new MetaClass();
         }

       /// <summary>
       /// Internal element that have to be sent to methods containing
       /// _namespace_ parameter.
       /// </summary>
       public static readonly MetaClass Instance ;

       /// <summary>
       /// Create a new instance of class described by this MetaClass.
       /// </summary>
       /// <returns>
       /// Object - DRAROVEL_LayerXYZ
       /// </returns>
       public override Object @new(
       )
       {
          // Factory the registry calls through the metaclass to create a layer without naming its
          // type.
          return new DRAROVEL_LayerXYZ();
       }

       /// <summary>
       /// Returns an actual type of class described by this MetaClass.
       /// </summary>
       public override System.Type ActualType(
       )
       {
          return typeof( DRAROVEL_LayerXYZ );
       }
    }
    #endregion;

  }

  // DRAROVEL_LayerXYZ
}
