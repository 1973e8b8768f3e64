/*
 * Implements a vector layer that reads Google Earth KML, or a .kml entry inside a KMZ archive, and
 * writes any vector layer out as KML. Reading runs in setUp through a SAX reader that calls back
 * into the parse helpers below. Those helpers share the in* flags, currentShape, currentStyle,
 * keyValues and coordDimension as parser state. Writing runs in ImportLayerEx, which opens a SAX
 * writer on a temporary file, writes a shared style, and lets the source layer's ForEach call
 * exportShape once per shape; exportShape dispatches to the Placemark writers. The writer helpers
 * only work while saxWriter is set during that export, and on success the temporary file replaces
 * the live file, which is kept as a backup.
 */
namespace LorlaRel.RENNORIX
{
  using System.IO;
  using System.Reflection;
  using System ;

  using LorlaRel.RTL ;
  using LorlaRel.XML ;
  using LorlaRel.RENNORIX ;
  using static LorlaRel.RTL.__Global ;
  using static LorlaRel.RENNORIX.__Global ;

#region DRAROVEL_LayerKML

  /// <summary>
  /// Google Earth KML Layer.
  /// </summary>
  public class DRAROVEL_LayerKML : DRAROVEL_LayerVector
  {

    /// <summary>
    ///   MetaObject holding information about DRAROVEL_LayerKML class.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerVector.MetaClass
    {
      /// <summary>
      ///   MetaObject holding information about DRAROVEL_LayerKML class.
      /// </summary>
      public static readonly DRAROVEL_LayerKML.MetaClass Instance;

      /// <inheritdoc/>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// Runs once for the type and fills Instance, so every GetMetaClass call returns the same
      /// object.
      /// </summary>
      static MetaClass()
      {
        Instance = new DRAROVEL_LayerKML.MetaClass();
      }

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerKML );
      }

      /// <inheritdoc/>
      public override Object @new()
      {
        return new DRAROVEL_LayerKML();
      }
    }

    /// <summary>
    /// Groups polygon parts into ring sets for writePolygon: parts[k] holds the indices of the
    /// parts in the group led by part k, and stays empty for parts that joined another group. layer
    /// and shape let the static writePolygonPart reach the writer and the geometry.
    /// </summary>
    internal struct PolygonContext
    {
      public TList< TList< int > >   parts ;
      public DRAROVEL_LayerKML           layer ;
      public DRAROVEL_Shape              shape ;
    }

    /// <summary>
    /// shape is the shape handed in by ForEach. shapeTmp is the result of PrepareExportShape, which
    /// may be that same object, and it is freed only when it differs.
    /// </summary>
    internal struct ExportContext
    {
      public DRAROVEL_Shape              shapeTmp ;
      public DRAROVEL_Shape              shape    ;
    }


#region internal fields
    internal              string                       nameField           ;
    internal              bool                         extrude             ;
    internal              bool                         tessellate          ;
    internal              bool                         relativeToGround    ;
    /// <summary>
    /// 1 makes pointToStr write X,Y,Z tuples and any other value X,Y; writeShape sets it again for
    /// every shape it writes.
    /// </summary>
    internal              int                          zMode               ;
    internal              bool                         lookAt              ;
    internal              bool                         preserveZ           ;
    internal              bool                         inDocument          ;
    internal              bool                         inFolder            ;
    internal              string                       currentTag          ;
    internal              UInt32                       placemarkCount      ;
    internal              bool                         inPlacemark         ;
    internal              bool                         inPoint             ;
    internal              bool                         inLineString        ;
    internal              bool                         inFloatValue        ;
    internal              bool                         inIntValue          ;
    internal              bool                         inPolygon           ;
    internal              bool                         inOuterBoundary     ;
    /// <summary>
    /// When true, the create* helpers build standalone shapes with no layer instead of adding them
    /// through CreateShape.
    /// </summary>
    internal              bool                         detachedShapes      ;
    internal              bool                         inLabelStyle        ;
    internal              bool                         inIconStyle         ;
    internal              bool                         inPolyStyle         ;
    internal              bool                         inLineStyle         ;
    internal              bool                         inInnerBoundary     ;
    /// <summary>
    /// When true, isReservedTag reports false for every name, so reserved KML names are kept as
    /// attribute pairs and written as fields.
    /// </summary>
    internal              bool                         keepReservedTags    ;
    internal              bool                         inMultiGeometry     ;
    internal              bool                         isKmz               ;
    internal              TObjectList< Object >        parsedObjects       ;
    internal              DRAROVEL_Tokenizer               tokenizer           ;
    /// <summary>
    /// Key/value pairs gathered while reading. addPairEx and parseDescription append to it, and
    /// setUp clears it once loading ends.
    /// </summary>
    internal              TList< Internal.WVH >        keyValues           ;
    internal              bool                         inCoordinates       ;
    internal              bool                         inDescription       ;
    internal              DRAROVEL_Extent                  parsedExtent        ;
    internal              double                       altitude            ;
    internal              string                       styleUrl            ;
    internal              bool                         inExtendedData      ;
    internal              DRAROVEL_SAXContentHandler       saxHandler          ;
    internal              DRAROVEL_SAXWriter               saxWriter           ;
    internal              DRAROVEL_Shape                   currentShape        ;
    internal              DRAROVEL_PointList               pointList           ;
    internal              DRAROVEL_Color                   currentColor        ;
    internal              bool                         colorAssigned       ;
    internal              string                       currentName         ;
    internal              string                       currentValue        ;
    internal              double                       currentScale        ;
    internal              TStringList                  styles              ;
    internal              TStringList                  styleMaps           ;
    /// <summary>
    /// Read as Internal.KmlStyle by parseColor when assigning colors and widths.
    /// </summary>
    internal              Object                       currentStyle        ;
    /// <summary>
    /// Counts the shapes handed to exportShape and is reset to 0 at the start of each export; it
    /// paces the progress reports.
    /// </summary>
    internal              int                          shapeCounter        ;
    internal              Int64                        lastUid             ;
    /// <summary>
    /// Export settings captured in ImportLayerEx, because the exportShape callback receives only a
    /// shape and an abort flag.
    /// </summary>
    internal              DRAROVEL_Extent                  exportExtent        ;
    internal              bool                         exportTruncated     ;
    internal              DRAROVEL_ShapeType               exportType          ;
    internal              DRAROVEL_LayerVector             exportLayer         ;
    /// <summary>
    /// 1 gives each placemark a styleUrl reference to the shared ttkStyle; 0 gives each placemark
    /// an inline Style. ImportLayerEx chooses the value.
    /// </summary>
    internal              int                          styleMode           ;
    /// <summary>
    /// -1 until parseCoordinates sees its first coordinate string; after that it holds 1 to 3 for
    /// the rest of the load.
    /// </summary>
    internal              int                          coordDimension      ;
#endregion

#region private
    //---------------------------------------------------------------------------
    //  GE deserializer handlers
    //---------------------------------------------------------------------------

    internal void startShapePart(
    )
    {
      // Ignored when no geometry is being built.
      if ( currentShape != null )
        currentShape.AddPart();
    }

    //  Primitive writing
    internal void writeCoordinates(
       DRAROVEL_Shape    _shp ,
       int           _part,
       int           _index
    )
    {
      string        str  ;
      int           size ;
      int           nm1  ;
      int           prt  ;

      // With a part and no index, the whole part is written as a space-separated tuple list (lines
      // and rings). With an index, only that one point is written (points and each multipoint
      // member).
      startElement( " ", " ", "coordinates" ) ;

      if ( ( _part != -1 ) && ( _index == -1 ) ) {
        size = _shp.GetPartSize( _part ) ;
        writePartCoordinates( _shp, _part, size ) ;
      }
      else
      if ( _index != -1 ) {
        // The projection lock covers only the read of the point and is released in finally, even
        // if formatting or writing throws.
        _shp.Lock( DRAROVEL_Lock.Projection ) ;
        try {
          str = pointToStr( _shp.GetPoint3D( _part, _index ) ) ;
          saxWriter.Characters( str ) ;
        }
        finally {
          _shp.Unlock() ;
        }
      }
      else {
        // Reached only when both _part and _index are -1; a single space follows each part that is
        // written.
        nm1 = _shp.GetNumParts() - 1 ;
        for ( prt = _index ; prt <= nm1 ; prt++ ) {
          size = _shp.GetPartSize( prt ) ;
          writePartCoordinates( _shp, prt, size ) ;
          str  = new string( ' ', 1 ) ;
          saxWriter.Characters( str ) ;
        }
      }
      endElement( " ", " ", "coordinates" ) ;

    }

    /// <summary>
    /// Shortcut for addPairEx with _b64val false, so pairs with empty values are dropped.
    /// </summary>
    internal void addPair(
         string _key ,
         string _val
    )
    {
      addPairEx( _key, _val, false ) ;
    }

    /// <summary>
    /// Appends to keyValues only when the key is non-empty, the value is non-empty or _b64val is
    /// set, and the key is not reserved. Duplicate keys are kept as separate entries in the order
    /// they arrive.
    /// </summary>
    internal void addPairEx(
         string _key   ,
         string _val   ,
         bool   _b64val
    )
    {
      Internal.WVH trp ;
      if ( ( !IsStringEmpty( _val ) || _b64val ) && !IsStringEmpty( _key ) ) {
        if ( isReservedTag( _key ) )
          return ;

        trp = new Internal.WVH() ;
        trp.xVwK = _key ;
        trp.dVwz = _val ;
        keyValues.Add( trp ) ;
      }
    }

    /// <summary>
    /// Builds one KML tuple: X, then Y, then Z when zMode is 1, joined by commas with no spaces.
    /// For example, 12.5, 41.9 and 100 give all three numbers with zMode 1, and only the first two
    /// with zMode 0.
    /// </summary>
    internal string pointToStr(
       DRAROVEL_Point3D _pnt
    )
    {
      string str ;
      if ( zMode == 1 )
        str = DotFloatToStr( _pnt.X ) +
              "," +
              DotFloatToStr( _pnt.Y ) +
              "," +
              DotFloatToStr( _pnt.Z ) ;
      else
        str = DotFloatToStr( _pnt.X ) +
              "," +
              DotFloatToStr( _pnt.Y ) ;

      return str    ;
    }

    /// <summary>
    /// Writes the _size points of a part as tuples separated by one space, with no space after the
    /// last, so three points give "p0 p1 p2". The shape stays locked for projection until every
    /// point is written, and the lock is released even on failure.
    /// </summary>
    internal void writePartCoordinates(
       DRAROVEL_Shape _shp ,
       int        _part,
       int        _size
    )
    {
      string str ;
      int    i   ;
      int    nm1 ;
      _shp.Lock( DRAROVEL_Lock.Projection ) ;
      try {
        nm1 = _size - 1 ;
        for ( i = 0 ; i <= nm1 ; i++ ) {
          str = pointToStr( _shp.GetPoint3D( _part, i ) ) ;
          if ( i < ( _size - 1 ) )
            str += " " ;

          saxWriter.Characters( str ) ;
        }
      }
      finally {
        _shp.Unlock() ;
      }
    }

    /// <summary>
    /// Turns one KML coordinates string into points appended to currentShape. If the shape has no
    /// part yet, a part is started first.
    /// </summary>
    internal void parseCoordinates(
       string _pnt
    )
    {
      DRAROVEL_Tokenizer tok ;
      string         tmp ;
      int            i   ;
      int            sze ;
      DRAROVEL_Point3D   pnt ;
      object         obj ;

      if ( currentShape == null )
        return ;

      if ( currentShape.IsEmpty )
        currentShape.AddPart() ;

      tok = new DRAROVEL_Tokenizer() ;
      try {
        // Dimension detection runs once per load. The text before the first space is split on
        // commas, so "12.5,41.9,100 13,42,0" gives three values and coordDimension 3. If that
        // yields fewer than two values, the text before the first comma is split on spaces
        // instead. The result is capped at 3.
        if ( coordDimension == -1 ) {
          tmp = Copy( _pnt, 0, Pos( new string( ' ', 1 ), _pnt ) - 0 ) ;
          if ( IsStringEmpty( tmp ) )
            tmp = _pnt ;

          tok.Execute( tmp, new char[] { ',' } ) ;
          if ( tok.Result.Count < 2 ) {
            tmp = Copy( _pnt, 0, Pos( new string( ',', 1 ), _pnt ) - 0 ) ;
            if ( IsStringEmpty( tmp ) )
              tmp = _pnt ;

            tok.Execute( tmp, new char[] { ' ' } ) ;
          }

          if ( tok.Result.Count > coordDimension )
            coordDimension = Min( tok.Result.Count, 3 ) ;
        }

        // Splitting on both separators turns "1,2,3 4,5,6" into six values. With coordDimension 3,
        // the loop reads (1,2,3), then (4,5,6), and stops once i reaches the last index. Empty
        // tokens from repeated separators are skipped.
        tok.Execute( _pnt, new char[] { ' ', ',' } ) ;
        i   = 0 ;
        sze = tok.Result.Count - 1 ;
        while ( i < sze ) {
          if ( IsStringEmpty( tok.Result[i] ) ) {
            i++ ;
            continue ;
          }

          pnt.X = DotStrToFloat( tok.Result[i] ) ;
          i++ ;
          pnt.Y = DotStrToFloat( tok.Result[i] ) ;
          i++ ;

          // Z is read only when the detected dimension is above 2 and a value remains; otherwise Z
          // is 0. M is always 0.
          if ( ( coordDimension > 2 ) && ( i < tok.Result.Count ) ) {
            pnt.Z = DotStrToFloat( tok.Result[i] ) ;
            i++ ;
          }
          else
            pnt.Z = 0 ;

          pnt.M = 0 ;

          currentShape.AddPoint3D( pnt ) ;
        }
      }
      finally {
        // This tokenizer belongs to the call, separate from the shared tokenizer field. It is
        // released even if a number fails to convert.
        obj = tok ;
        FreeObject( ref obj ) ;
        tok = ( DRAROVEL_Tokenizer )obj ;
      }
    }

    internal void parseColor(
       string _val
    )
    {
      int         alpha ;
      int         blue  ;
      int         green ;
      int         red   ;
      byte        bgR   ;
      byte        bgG   ;
      byte        bgB   ;
      DRAROVEL_Color  bg    ;
      float       h     ;
      float       s     ;
      float       l     ;

      // Integer values inside a LineStyle go to the style's vV4l. Float values are truncated
      // toward zero into fV4x. Any other value is read as a KML color.
      if ( inIntValue ) {
        if ( ( currentStyle != null ) && inLineStyle )
          ( currentStyle as Internal.KmlStyle ).vV4l = StrToInt( _val ) ;
      }
      else
      if ( inFloatValue ) {
        if ( currentStyle != null )
          ( currentStyle as Internal.KmlStyle ).fV4x = ( int )TruncS( DotStrToFloat( _val ) ) ;
      }
      else {
        try {
          // KML colors are eight hex digits in aabbggrr order, so "7f0000ff" gives alpha 127, blue
          // 0, green 0 and red 255. If a pair fails to convert, the exception is swallowed below
          // before currentColor or colorAssigned change.
          alpha = StrToInt( "$" + Copy( _val, 0, 2 ) ) ;
          blue  = StrToInt( "$" + Copy( _val, 2, 2 ) ) ;
          green = StrToInt( "$" + Copy( _val, 4, 2 ) ) ;
          red   = StrToInt( "$" + Copy( _val, 6, 2 ) ) ;

          currentColor  = DRAROVEL_Color.FromRGB( ( byte )red, ( byte )green, ( byte )blue ) ;
          colorAssigned = true ;

          h = currentColor.H ;
          s = currentColor.S ;
          l = currentColor.L ;

          // Transparency is folded into lightness. The formula treats L as 0..1 and moves it
          // toward 1 by (255 - alpha)/255: alpha 255 leaves it unchanged, alpha 0 turns it white,
          // and red at L 0.5 with alpha 127 ends near 0.75.
          l += ( 1 - l ) * ( 255 - alpha ) / 255f ;
          currentColor = DRAROVEL_Color.FromHSL( h, s, l ) ;

          if ( Viewer != null )
            bg = Viewer.Ref.Color ;
          else
            bg = DRAROVEL_Color.White ;

          // A color within 16 of the background on all three channels is XORed with the background
          // and keeps the parsed alpha. On white, 250,250,250 becomes 5,5,5.
          red   = currentColor.R ;
          green = currentColor.G ;
          blue  = currentColor.B ;
          bgR   = bg.R ;
          bgG   = bg.G ;
          bgB   = bg.B ;
          // adjust colors (almost) equal to the background
          if ( ( Abs( bgR - red ) < 16 )
               &&
               ( Abs( bgG - green ) < 16 )
               &&
               ( Abs( bgB - blue ) < 16 )
             )
             currentColor = DRAROVEL_Color.FromARGB( ( byte )alpha,
                                                 ( byte )( red ^ bgR ),
                                                 ( byte )( green ^ bgG ),
                                                 ( byte )( blue ^ bgB )
                                               ) ;

          // The color goes to one slot only, chosen from the open element in the order IconStyle,
          // LabelStyle, PolyStyle, LineStyle.
          if ( currentStyle != null ) {
            if ( inIconStyle )
              ( currentStyle as Internal.KmlStyle ).UV4Y = currentColor ;
            else
            if ( inLabelStyle )
              ( currentStyle as Internal.KmlStyle ).gV4I = currentColor ;
            else
            if ( inPolyStyle )
              ( currentStyle as Internal.KmlStyle ).bV4C = currentColor ;
            else
            if ( inLineStyle )
              ( currentStyle as Internal.KmlStyle ).XV4f = currentColor ;
          }
        }
        catch ( Exception ) {
        }
      }
    }

    internal void createPoint(
    )
    {
      // Shapes are created with XYZ dimension, standalone when detachedShapes is set, otherwise
      // through the layer. The projection lock taken here is not released in this method.
      if ( detachedShapes )
        currentShape = new DRAROVEL_ShapePoint( null, null, false, -1, null, DRAROVEL_DimensionType.XYZ ) ;
      else
        currentShape = CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;

      currentShape.Lock( DRAROVEL_Lock.Projection );
      currentShape.Reset() ;
    }

    internal void createArc(
    )
    {
      // Same as createPoint, but a first part is added at once, so a LineString's coordinates go
      // into part 0.
      if ( detachedShapes )
        currentShape = new DRAROVEL_ShapeArc( null, null, false, -1, null, DRAROVEL_DimensionType.XYZ ) ;
      else
        currentShape = CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ )  ;

      currentShape.Lock( DRAROVEL_Lock.Projection )                     ;
      currentShape.Reset()                                          ;
      currentShape.AddPart() ;
    }

    internal void createPolygon(
    )
    {
      // Same as createPoint with no part added. Parts come from startShapePart, or from
      // parseCoordinates when the shape is still empty.
      if ( detachedShapes )
        currentShape = new DRAROVEL_ShapePolygon( null, null, false, -1, null, DRAROVEL_DimensionType.XYZ ) ;
      else
        currentShape = CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ )  ;

      currentShape.Lock( DRAROVEL_Lock.Projection )                     ;
      currentShape.Reset()                                          ;
    }

    internal void appendFieldValue(
       string       _key  ,
       string       _val  ,
       DRAROVEL_Shape   _shp
    )
    {
      int        fld ;
      string     nme ;
      string     val ;

      // A missing field is created as a String field through AddFieldInternal with 1 and 0. The
      // value is appended to the field's current text, so "ab" then "cd" give "abcd". An empty
      // value still creates the field but leaves the shape untouched, and a null shape does
      // nothing.
      if ( _shp != null ) {
        nme = _key ;
        val = _val ;
        fld = FindField( nme ) ;
        if ( fld == -1 )
          AddFieldInternal( nme, DRAROVEL_FieldType.String, 1, 0 ) ;
        if ( !IsStringEmpty( val ) )
          _shp.SetField( nme, VarToString( _shp.GetField( nme ) ) + val  ) ;
      }
    }

    internal void writeShape(
       DRAROVEL_Shape _shp
    )
    {
      int numparts ;
      int lim      ;
      int j        ;
      // Writes one shape as one or more Placemarks; a shape with no parts writes nothing.
      numparts = _shp.GetNumParts() ;
      if ( numparts <= 0 )
        return ;

      // 3D shapes turn on zMode 1, relativeToGround and extrude. 2D shapes clear zMode and
      // relativeToGround but leave extrude as it was, so extrude stays on for later shapes once a
      // 3D shape has been written.
      if ( ( _shp.Dimension == DRAROVEL_DimensionType.XYZ ) ||
           ( _shp.Dimension == DRAROVEL_DimensionType.XYZM ) ) {
        relativeToGround = true ;
        extrude          = true ;
        zMode            = 1 ;
      }
      else {
        zMode            = 0 ;
        relativeToGround = false ;
      }

      // A point is written from part 0 at index 0.
      if ( _shp is DRAROVEL_ShapePoint )
        writePoint( _shp, 0, 0 ) ;
      else
      if ( _shp is DRAROVEL_ShapeMultiPoint ) {
        // Each point of part 0 becomes its own Placemark, repeating the shape's name, description
        // and style.
        lim = _shp.GetPartSize( 0 ) - 1 ;
        for ( j = 0 ; j <= lim ; j++ )
          writePoint( _shp, 0, j ) ;
      }
      else
      if ( _shp is DRAROVEL_ShapeArc ) {
        // A single-part arc becomes one LineString Placemark, and a multi-part arc gives one
        // Placemark per part. Shape types not matched in this chain produce no output.
        if ( numparts == 1 )
          writeSingleLine( _shp )       //single line
        ;
        else
          writeMultiLine( _shp ) ;  //multi-line
      }
      else
      if ( ( _shp is DRAROVEL_ShapePolygon ) || ( _shp is DRAROVEL_ShapeMultiPatch ) )
        writePolygon( _shp ) ;  //polygon
    }

    internal void writeShapeInfo(
       DRAROVEL_Shape _shp
    )
    {
      string str     ;
      string valName ;
      string nme     ;
      int    fld     ;

      str = null ;

      // The name comes from nameField when that is set, otherwise from the plain label. A blank
      // result falls back to the shape's "name" field, and if that is also blank the name element
      // is written empty.
      startElement( " ", " ", "name" )                                     ;
      if ( IsStringEmpty( nameField ) )
        valName = _shp.GetLabelPlain( false ) ;
      else
        valName = VarToString( _shp.GetField( nameField ) ) ;

      if ( IsStringEmpty( Trim( valName ) ) )
        valName = VarToString( _shp.GetField( "name" ) ) ;

      if ( !IsStringEmpty( Trim( valName ) ) )
        saxWriter.Characters( valName ) ;

      endElement( " ", " ", "name" )                                       ;

      // The description is CDATA holding the label (or the nameField value) and then
      // "name=value<BR>" for each usable field, which is the layout parseDescription splits when
      // reading.
      startElement( " ", " ", "description" )                              ;
      if ( IsStringEmpty( nameField ) )
        valName = _shp.GetLabel() ;
      else
        valName = VarToString( _shp.GetField( nameField ) ) ;

      saxWriter.StartCDATA()                                               ;
      if ( !IsStringEmpty( Trim( valName ) ) ) {
        str = Format( "%s<BR>", new object[] { valName } ) ;
        saxWriter.Characters( str ) ;
      }

      // Deleted, temporary, null and blank fields are skipped, as are fields whose canonical
      // export name is reserved or is "name". Dates are written as XML date-time strings. A field
      // exported as pop with value 5 adds "pop=5<BR>".
      for ( fld = 0 ; fld < Fields.Count ; fld++ ) {
        if ( FieldInfo( fld ).Deleted )
          continue ;

        if ( FieldInfo( fld ).Temporary )
          continue ;

        if ( VarIsNull( _shp.GetFieldEx( FieldInfo( fld ).NewName ) ) )
          continue ;

        if ( FieldInfo( fld ).FieldType == DRAROVEL_FieldType.Date )
          valName = DateTimeToXMLString( VarToDateTime( _shp.GetField( FieldInfo( fld ).NewName ) ), 2, true ) ;
        else
          valName = VarToString( _shp.GetField( FieldInfo( fld ).NewName ) ) ;

        if ( IsStringEmpty( Trim( valName ) ) )
          continue ;

        nme = GisCanonicalSQLName( FieldInfo( fld ).ExportName ) ;
        if ( isReservedTag( nme ) || ( LowerCase( nme ) == "name" ) )
          continue ;

        str = Format( "%s=%s<BR>", new object[] { nme, valName } ) ;
        saxWriter.Characters( str ) ;
      }

      // str is still null only when neither the label nor any field wrote text; the shape's
      // "description" field is then written unchanged.
      if ( IsStringEmpty( str ) ) {
        valName = VarToString( _shp.GetField( "description" ) ) ;
        saxWriter.Characters( valName ) ;
      }

      saxWriter.EndCDATA()                                                 ;
      endElement( " ", " ", "description" )                                ;

      // The LookAt element is written whenever lookAt is set, with each child only for a non-empty
      // field of that name, so it can end up empty.
      if ( lookAt ) {
        startElement( " ", " ", "LookAt" )                                   ;
        valName = VarToString( _shp.GetField( "longitude" ) ) ;
        if ( !IsStringEmpty( valName ) ) {
          startElement( " ", " ", "longitude" )                                ;
          saxWriter.Characters( valName )                                      ;
          endElement( " ", " ", "longitude" )                                  ;
        }

        valName = VarToString( _shp.GetField( "latitude" ) ) ;
        if ( !IsStringEmpty( valName ) ) {
          startElement( " ", " ", "latitude" )                                 ;
          saxWriter.Characters( valName )                                      ;
          endElement( " ", " ", "latitude" )                                   ;
        }

        valName = VarToString( _shp.GetField( "range" ) ) ;
        if ( !IsStringEmpty( valName ) ) {
          startElement( " ", " ", "range" )                                    ;
          saxWriter.Characters( valName )                                      ;
          endElement( " ", " ", "range" )                                      ;
        }

        valName = VarToString( _shp.GetField( "tilt" ) ) ;
        if ( !IsStringEmpty( valName ) ) {
          startElement( " ", " ", "tilt" )                                     ;
          saxWriter.Characters( valName )                                      ;
          endElement( " ", " ", "tilt" )                                       ;
        }

        valName = VarToString( _shp.GetField( "heading" ) ) ;
        if ( !IsStringEmpty( valName ) ) {
          startElement( " ", " ", "heading" )                                  ;
          saxWriter.Characters( valName )                                      ;
          endElement( " ", " ", "heading" )                                    ;
        }

        endElement( " ", " ", "LookAt" )                                     ;
      }

      // These flags come from layer state set by the properties or by writeShape, not from the
      // shape itself.
      if ( extrude ) {
        startElement( " ", " ", "extrude" )                                  ;
          valName = new string( '1', 1 )                                      ;
          saxWriter.Characters( valName )                                     ;
        endElement( " ", " ", "extrude" )                                    ;
      }

      if ( tessellate ) {
        startElement( " ", " ", "tessellate" )                               ;
          valName = new string( '1', 1 )                                      ;
          saxWriter.Characters( valName )                                     ;
        endElement( " ", " ", "tessellate" )                                 ;
      }

      if ( relativeToGround ) {
        startElement( " ", " ", "altitudeMode" )                             ;
          valName = "relativeToGround"                                        ;
          saxWriter.Characters( valName )                                     ;
        endElement( " ", " ", "altitudeMode" )                               ;
      }
    }

    internal void writeShapeStyle(
       DRAROVEL_Shape _shp
    )
    {
      string        str  ;
      IMXAttributes attr ;
      object        obj  ;

      // With styleMode 1, each placemark points at the shared style from writeLayerStyle.
      // Otherwise an inline Style is built from this shape's own parameters.
      if ( styleMode == 1 ) {
        startElement( " ", " ", "styleUrl" ) ;
        str = "#ttkStyle"                    ;
        saxWriter.Characters( str )          ;
        endElement( " ", " ", "styleUrl" )   ;
      }
      else {
        attr = new CoSAXAttributes() ;
        try {
          startElement( " ", " ", "Style", attr ) ;
        }
        finally {
          obj  = attr ;
          FreeObject( ref obj ) ;
          attr = ( IMXAttributes )obj ;
        }

        // Points and multipoints get icon, label and balloon styles, arcs get a LineStyle, and
        // polygons get a PolyStyle plus an outline LineStyle. Any other shape type gets an empty
        // Style element.
        switch ( _shp.ShapeType ) {
          case DRAROVEL_ShapeType.Point      :
          case DRAROVEL_ShapeType.MultiPoint :
            startElement( " ", " ", "IconStyle" ) ;

            startElement( " ", " ", "scale" )     ;
            str = "0.6"                           ;
            saxWriter.Characters( str )           ;
            endElement( " ", " ", "scale" )       ;

            startElement( " ", " ", "color"      ) ;
            str = colorToKml( _shp.Params.Marker.Color, _shp.Layer.Transparency ) ;
            saxWriter.Characters( str )            ;
            endElement( " ", " ", "color" )      ;

            startElement( " ", " ", "Icon" )     ;
              startElement( " ", " ", "href" ) ;
              str = "http://symbols.example/Library/Symbols/KML/" ;
              // The marker style chooses the icon file name; any marker style not listed falls
              // back to the Google placemark square icon.
              switch ( _shp.Params.Marker.Style ) {
                case DRAROVEL_MarkerStyle.Box           : str += "BOX.png"           ; break ;
                case DRAROVEL_MarkerStyle.Circle        : str += "CIRCLE.png"        ; break ;
                case DRAROVEL_MarkerStyle.Cross         : str += "CROSS.png"         ; break ;
                case DRAROVEL_MarkerStyle.DiagCross     : str += "DIAGCROSS.png"     ; break ;
                case DRAROVEL_MarkerStyle.TriangleUp    : str += "TRIANGLEUP.png"    ; break ;
                case DRAROVEL_MarkerStyle.TriangleDown  : str += "TRIANGLEDOWN.png"  ; break ;
                case DRAROVEL_MarkerStyle.TriangleLeft  : str += "TRIANGLELEFT.png"  ; break ;
                case DRAROVEL_MarkerStyle.TriangleRight : str += "TRIANGLERIGHT.png" ; break ;
                default :
                  str = "http://maps.google.com/mapfiles/kml/shapes/placemark_square.png" ;
                  break ;
              }
              saxWriter.Characters( str ) ;
              endElement( " ", " ", "href" ) ;
            endElement( " ", " ", "Icon" ) ;

            endElement( " ", " ", "IconStyle"  ) ;

            startElement( " ", " ", "LabelStyle" ) ;

            startElement( " ", " ", "scale" )      ;
            str = "0.6"                            ;
            saxWriter.Characters( str )            ;
            endElement( " ", " ", "scale" )        ;

            startElement( " ", " ", "color"      ) ;
            str = colorToKml( _shp.Params.Labels.Color, _shp.Layer.Transparency ) ;
            saxWriter.Characters( str )            ;
            endElement( " ", " ", "color" )      ;

            endElement( " ", " ", "LabelStyle" ) ;

            startElement( " ", " ", "BalloonStyle" ) ;
              startElement( " ", " ", "text" ) ;
              // "$[description]" is KML entity replacement, so the balloon shows the placemark's
              // description.
              str = "$[description]"          ;
              saxWriter.Characters( str )     ;
              endElement( " ", " ", "text" ) ;
            endElement( " ", " ", "BalloonStyle" ) ;
            break ;

          case DRAROVEL_ShapeType.Arc :
            startElement( " ", " ", "LineStyle" ) ;

            startElement( " ", " ", "color" ) ;
            str = colorToKml( _shp.Params.Line.Color, _shp.Layer.Transparency ) ;
            saxWriter.Characters( str ) ;
            endElement( " ", " ", "color" ) ;

            startElement( " ", " ", "width") ;
            str = IntToStr( lG( _shp.Layer, _shp.Params.Line.Width ) ) ;
            saxWriter.Characters( str ) ;
            endElement( " ", " ", "width" ) ;

            endElement( " ", " ", "LineStyle" ) ;
            break ;

          case DRAROVEL_ShapeType.Polygon :
            startElement( " ", " ", "PolyStyle" ) ;

            startElement( " ", " ", "color" ) ;
            str = colorToKml( _shp.Params.Area.Color, _shp.Layer.Transparency ) ;
            saxWriter.Characters( str ) ;
            endElement( " ", " ", "color" ) ;

            // A clear pattern writes fill 0 so only the outline shows; other patterns write no
            // fill element.
            if ( _shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear ) {
              startElement( " ", " ", "fill")    ;
              str = new string( '0', 1 )         ;
              saxWriter.Characters( str )        ;
              endElement( " ", " ", "fill" ) ;
            }

            endElement( " ", " ", "PolyStyle" ) ;

            startElement( " ", " ", "LineStyle" ) ;

            startElement( " ", " ", "color" ) ;
            str = colorToKml( _shp.Params.Area.OutlineColor, _shp.Layer.Transparency ) ;
            saxWriter.Characters( str ) ;
            endElement( " ", " ", "color" ) ;

            startElement( " ", " ", "width") ;
            str = IntToStr( lG( _shp.Layer, _shp.Params.Area.OutlineWidth ) ) ;
            saxWriter.Characters( str ) ;
            endElement( " ", " ", "width" ) ;

            endElement( " ", " ", "LineStyle" ) ;
            break ;
        }

        endElement( " ", " ", "Style" ) ;
      }
    }

    /// <summary>
    /// Writes the shared Style with id ttkStyle that styleMode 1 references. ImportLayerEx writes
    /// it once, right after Document opens, from the source layer's default parameters, covering
    /// points, labels, balloons, lines and polygons together.
    /// </summary>
    internal void writeLayerStyle(
       DRAROVEL_LayerVector _layer
    )
    {
      string        str  ;
      IMXAttributes attr ;
      object        obj  ;

      attr = new CoSAXAttributes() ;
      try {
        attr.AddAttribute( " ", " ", "id", " ", "ttkStyle" ) ;
        startElement( " ", " ", "Style", attr ) ;
      }
      finally {
        obj  = attr ;
        FreeObject( ref obj ) ;
        attr = ( IMXAttributes )obj ;
      }

        startElement( " ", " ", "IconStyle" ) ;

        startElement( " ", " ", "scale" )     ;
        str = "0.6"                           ;
        saxWriter.Characters( str )           ;
        endElement( " ", " ", "scale" )       ;

        startElement( " ", " ", "color"      ) ;
        str = colorToKml( _layer.Params.Marker.Color, _layer.Transparency ) ;
        saxWriter.Characters( str )            ;
        endElement( " ", " ", "color" )      ;

        startElement( " ", " ", "Icon" )     ;
          startElement( " ", " ", "href" ) ;
          str = "http://symbols.example/Library/Symbols/KML/" ;
          switch ( _layer.Params.Marker.Style ) {
            case DRAROVEL_MarkerStyle.Box           : str += "BOX.png"           ; break ;
            case DRAROVEL_MarkerStyle.Circle        : str += "CIRCLE.png"        ; break ;
            case DRAROVEL_MarkerStyle.Cross         : str += "CROSS.png"         ; break ;
            case DRAROVEL_MarkerStyle.DiagCross     : str += "DIAGCROSS.png"     ; break ;
            case DRAROVEL_MarkerStyle.TriangleUp    : str += "TRIANGLEUP.png"    ; break ;
            case DRAROVEL_MarkerStyle.TriangleDown  : str += "TRIANGLEDOWN.png"  ; break ;
            case DRAROVEL_MarkerStyle.TriangleLeft  : str += "TRIANGLELEFT.png"  ; break ;
            case DRAROVEL_MarkerStyle.TriangleRight : str += "TRIANGLERIGHT.png" ; break ;
            default :
              str = "http://maps.google.com/mapfiles/kml/shapes/placemark_square.png" ;
              break ;
          }
          saxWriter.Characters( str ) ;
          endElement( " ", " ", "href" ) ;
        endElement( " ", " ", "Icon" ) ;

        endElement( " ", " ", "IconStyle"  ) ;

        startElement( " ", " ", "LabelStyle" ) ;

        startElement( " ", " ", "scale" )      ;
        str = "0.6"                            ;
        saxWriter.Characters( str )            ;
        endElement( " ", " ", "scale" )        ;

        startElement( " ", " ", "color"      ) ;
        str = colorToKml( _layer.Params.Labels.Color, _layer.Transparency ) ;
        saxWriter.Characters( str )            ;
        endElement( " ", " ", "color" )      ;

        endElement( " ", " ", "LabelStyle" ) ;

        startElement( " ", " ", "BalloonStyle" ) ;
          startElement( " ", " ", "text" ) ;
          str = "$[description]"          ;
          saxWriter.Characters( str )     ;
          endElement( " ", " ", "text" ) ;
        endElement( " ", " ", "BalloonStyle" ) ;

        startElement( " ", " ", "LineStyle" ) ;

        startElement( " ", " ", "color" ) ;
        // With a clear area pattern, the line color follows the polygon outline color; otherwise
        // it follows the line parameters.
        if ( _layer.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear )
          str = colorToKml( _layer.Params.Area.OutlineColor, _layer.Transparency ) ;
        else
          str = colorToKml( _layer.Params.Line.Color, _layer.Transparency ) ;
        saxWriter.Characters( str ) ;
        endElement( " ", " ", "color" ) ;

        startElement( " ", " ", "width") ;
        str = IntToStr( lG( _layer, _layer.Params.Line.Width ) ) ;
        saxWriter.Characters( str ) ;
        endElement( " ", " ", "width" ) ;

        endElement( " ", " ", "LineStyle" ) ;

        startElement( " ", " ", "PolyStyle" ) ;
        // Solid areas get the area color, and clear areas get the outline color with fill 0. Any
        // other pattern leaves PolyStyle empty.
        if ( _layer.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid ) {
          startElement( " ", " ", "color" ) ;
          str = colorToKml( _layer.Params.Area.Color, _layer.Transparency ) ;
          saxWriter.Characters( str ) ;
          endElement( " ", " ", "color" ) ;
        }
        else
        if ( _layer.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear ) {
          startElement( " ", " ", "color" ) ;
          str = colorToKml( _layer.Params.Area.OutlineColor, _layer.Transparency ) ;
          saxWriter.Characters( str ) ;
          endElement( " ", " ", "color" ) ;

          startElement( " ", " ", "fill")    ;
          str = new string( '0', 1 )         ;
          saxWriter.Characters( str )        ;
          endElement( " ", " ", "fill" ) ;
        }
        endElement( " ", " ", "PolyStyle" ) ;

      endElement( " ", " ", "Style" ) ;
    }

    internal void writePoint(
       DRAROVEL_Shape _shp  ,
       int        _part ,
       int        _index
    )
    {
      // One Placemark holding the name, description and style, then a Point with the single tuple
      // at _part, _index.
      startElement( " ", " ", "Placemark" ) ;
      writeShapeInfo( _shp ) ;

      writeShapeStyle( _shp ) ;

      startElement( " ", " ", "Point" ) ;
      writeCoordinates( _shp, _part, _index ) ;
      endElement( " ", " ", "Point" ) ;

      endElement( " ", " ", "Placemark" ) ;
    }

    internal void writeSingleLine(
       DRAROVEL_Shape _shp
    )
    {
      writeLinePart( _shp, 0 );
    }

    internal void writeLinePart(
       DRAROVEL_Shape _shp ,
       int        _part
    )
    {
      // Each line part repeats the shape's info and style in a Placemark of its own.
      startElement( " ", " ", "Placemark" )  ;
      writeShapeInfo( _shp )                 ;

      writeShapeStyle( _shp ) ;

      startElement( " ", " ", "LineString" ) ;
      writeCoordinates( _shp, _part, -1 )    ;
      endElement( " ", " ", "LineString" )   ;

      endElement( " ", " ", "Placemark" )    ;
    }
    internal void writeMultiLine(
       DRAROVEL_Shape _shp
    )
    {
      int prt ;
      int nm1 ;

      // Parts are written in order, each through writeLinePart.
      nm1 = _shp.GetNumParts() - 1 ;
      for ( prt = 0 ; prt <= nm1 ; prt++ )
        writeLinePart( _shp, prt ) ;
    }

    internal void writePolygon(
       DRAROVEL_Shape _shp
    )
    {
      PolygonContext        ctx ;
      int                   cnt ;
      int                   prt ;
      int                   ori ;
      int                   sts ;
      DRAROVEL_Topology         tps ;
      int                   i   ;
      bool                  mtp ;
      object                obj ;

      // Writes a polygon as one Placemark, and wraps its Polygons in a MultiGeometry when the
      // parts form more than one group.
      ctx       = new PolygonContext() ;
      ctx.layer = this ;
      ctx.shape = _shp ;
      ori       = 0 ;
      tps       = new DRAROVEL_Topology() ;
      try {
        mtp = false ;
        cnt = ctx.shape.GetNumParts() ;
        ctx.parts = new TList< TList< int > >() ;
        for ( prt = 0 ; prt < cnt ; prt++ )
          ctx.parts.Add( new TList< int >() ) ;

        // PartStatus rates each part and may also update ori through the reference. Status 0 or 1
        // makes the part lead a new group; other statuses add it to the current group. If ori is
        // left alone, statuses 0, 2, 0 give parts[0] = {0,1}, parts[1] = {} and parts[2] = {2}.
        for ( prt = 0 ; prt < cnt ; prt++ ) {
          sts = tps.PartStatus( ctx.shape as DRAROVEL_ShapePolygon, prt, ref ori ) ;
          if ( ( sts == 0 ) || ( sts == 1 ) )
            ori = prt ;

          ctx.parts[ ori ].Add( prt ) ;

          // Status 1 anywhere, or status 0 after the first part, means there is more than one
          // group.
          if ( ( sts == 1 ) || ( ( prt > 0 ) && ( sts == 0 ) ) )
            mtp = true ;
        }

        startElement( " ", " ", "Placemark" ) ;
        writeShapeInfo( ctx.shape ) ;
        writeShapeStyle( ctx.shape ) ;

        if ( mtp )
          startElement( " ", " ", "MultiGeometry" ) ;

        // Called for every part index; writePolygonPart skips those whose group list is empty.
        for ( prt = 0 ; prt < cnt ; prt++ )
          writePolygonPart( ref ctx, prt ) ;

        if ( mtp )
          endElement( " ", " ", "MultiGeometry" ) ;

        endElement( " ", " ", "Placemark" ) ;
      }
      finally {
        // The inner lists and the outer list are freed even when writing throws.
        for ( i = 0 ; i < ctx.parts.Count ; i++ )
          FreeObjectNotNil( ctx.parts[ i ] ) ;

        obj       = ctx.parts ;
        FreeObject( ref obj ) ;
        ctx.parts = ( TList< TList< int > > )obj ;
        obj       = tps ;
        FreeObject( ref obj ) ;
        tps       = ( DRAROVEL_Topology )obj ;
      }
    }

    /// <summary>
    /// Shortcut for an element with no attributes. startElement and endElement need saxWriter,
    /// which exists only while ImportLayerEx runs.
    /// </summary>
    internal void startElement(
       string _uri       ,
       string _localName ,
       string _nqName
    )
    {
      startElement( _uri, _localName, _nqName, null );
    }

    internal void startElement(
       string        _uri       ,
       string        _localName ,
       string        _nqName    ,
       IMXAttributes _atts
    )
    {
      saxWriter.StartElement( _uri, _localName, _nqName, _atts ) ;
    }

    internal void endElement(
       string _uri       ,
       string _localName ,
       string _nqName
    )
    {
      saxWriter.EndElement( _uri, _localName, _nqName ) ;
    }

    internal void parseDescription(
       string _val
     )
    {
      string       v   ;
      int          i   ;
      string       s   ;
      Internal.WVH trp ;

      s = _val ;
      // Text with neither "<BR>" nor "=" is kept whole as a "description" pair. It is added
      // directly, so the reserved-name check of addPair does not apply.
      if ( ( Pos( "<BR>", s ) == -1 ) &&
           ( Pos( new string( '=', 1 ), s ) == -1 )
         ) {
        trp = new Internal.WVH() ;
        trp.xVwK = "description" ;
        trp.dVwz = _val ;
        keyValues.Add( trp ) ;
        return ;
      }

      while ( !IsStringEmpty( s ) ) {
        // Each segment ending in "<BR>" is split on "=" through the shared tokenizer and kept via
        // addPair only when it yields exactly two parts. "a=1<BR>b=2<BR>" gives pairs a/1 and b/2
        // and leaves nothing over.
        i = Pos( "<BR>", s ) ;
        if ( i > -1 ) {
          v = Copy( s, 0, i ) ;
          tokenizer.ExecuteEx( v, '=' ) ;

          if ( tokenizer.Result.Count == 2 )
            addPair( tokenizer.Result[0],
                     tokenizer.Result[1] ) ;

          s = Copy( s, i + 4, s.Length - i - 3 ) ;
        }
        else {
          break ;
        }
      }

      // If text is left after the last "<BR>", the whole original value is also stored as a
      // "description" pair, so "a=1<BR>note" gives pair a/1 plus a description "a=1<BR>note".
      if ( !IsStringEmpty( s ) ) {
        trp = new Internal.WVH() ;
        trp.xVwK = "description" ;
        trp.dVwz = _val ;
        keyValues.Add( trp ) ;
      }
    }

    // Check if _name is a reserved GE tag. Return true if it is.
    internal bool isReservedTag(
       string _name
    )
    {
      // Case-insensitive match against sixteen KML element names. addPairEx uses it when reading
      // and writeShapeInfo when writing, so these names never become fields or description entries
      // unless keepReservedTags is set.
      bool result ;

      if ( keepReservedTags )
        result = false ;
      else
      if ( ( LowerCase( _name ) == "description" ) ||
           ( LowerCase( _name ) == "color" )       ||
           ( LowerCase( _name ) == "longitude" )   ||
           ( LowerCase( _name ) == "latitude" )    ||
           ( LowerCase( _name ) == "range" )       ||
           ( LowerCase( _name ) == "tilt" )        ||
           ( LowerCase( _name ) == "heading" )     ||
           ( LowerCase( _name ) == "extrude" )     ||
           ( LowerCase( _name ) == LowerCase( "styleUrl" ) ) ||
           ( LowerCase( _name ) == "scale" )       ||
           ( LowerCase( _name ) == "href" )        ||
           ( LowerCase( _name ) == "text" )        ||
           ( LowerCase( _name ) == "tessellate" )  ||
           ( LowerCase( _name ) == "visibility" )  ||
           ( LowerCase( _name ) == "altitude" )    ||
           ( LowerCase( _name ) == LowerCase( "altitudeMode" ) ) )
        result = true ;
      else
        result = false ;

      return result ;
    }

    internal void exportShape(
       DRAROVEL_Shape _shp,
       ref bool   _abort_
    )
    {
      ExportContext ctx  ;
      bool          is3d ;
      object        obj  ;

      // Callback for ForEach during ImportLayerEx; it applies the extent, truncation, type and
      // layer captured there.
      ctx          = new ExportContext() ;
      ctx.shape    = _shp ;
      // PrepareExportShape, given the layer's CS, can return null, the same shape or a new one.
      ctx.shapeTmp = ctx.shape.PrepareExportShape( CS, exportExtent, exportTruncated, true ) ;
      try
      {
        // A shape is written only when it is present, not deleted, and of the requested type, or
        // of any type when exportType is Unknown.
        if ( ( ctx.shapeTmp != null ) && !ctx.shapeTmp.IsDeleted &&
             ( ( ctx.shapeTmp.ShapeType == exportType ) ||
               ( exportType == DRAROVEL_ShapeType.Unknown )
             )
           )
        {
          // Z is restored only when preserveZ is set and the prepared shape is 3D. restoreZ puts
          // the original Z values back onto the prepared X and Y.
          is3d = preserveZ &&
                 ( ( ctx.shapeTmp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
                   ( ctx.shapeTmp.Dimension == DRAROVEL_DimensionType.XYZM )
                 ) ;

          if ( is3d )
          {
            restoreZ( ref ctx ) ;
            writeShape( ctx.shapeTmp ) ;
          }
          else
            writeShape( ctx.shapeTmp ) ;
        }
      }
      finally
      {
        // The prepared shape is freed only when it is a separate object, since the shape from
        // ForEach belongs to the source layer.
        if ( ctx.shape != ctx.shapeTmp ) {
          obj          = ctx.shapeTmp ;
          FreeObject( ref obj ) ;
          ctx.shapeTmp = ( DRAROVEL_Shape )obj ;
        }
      }
      // The check runs before the increment, so progress is reported at the 2nd, 102nd, 202nd
      // shape and so on. Its result is passed back through _abort_.
      if ( ( shapeCounter % 100 ) == 1 )
        _abort_ = RaiseBusyShake( exportLayer, ctx.shape.Uid, lastUid ) ;

      shapeCounter = shapeCounter + 1 ;
    }

    internal string colorToKml(
       DRAROVEL_Color _clr ,
       Int32      _trp
    )
    {
      // Builds a KML color in aabbggrr order, the same order parseColor reads. Alpha is _trp times
      // 2.55, rounded: 100 gives 255 and 40 gives 102. Red 255,0,0 at 100 gives the hex pairs for
      // 255, 0, 0, 255 in a, b, g, r order.
      int     a    ;
      byte    r    ;
      byte    g    ;
      byte    b    ;
      string  tmp  ;

      r = _clr.R ;
      g = _clr.G ;
      b = _clr.B ;

      a = ( int )RoundS( _trp * 2.55 ) ;

      tmp = IntToHex( b, 2 ) + IntToHex( g, 2 ) + IntToHex( r, 2 ) ;
      tmp = IntToHex( a, 2 ) + tmp ;

      return tmp ;
    }

#endregion private

#region protected

    protected internal override void setUp(
    )
    {
      System.IO.Stream stream ;
      object           obj    ;

      // Before reading, Point, Arc, Polygon and Complex are declared as supported, XYZ is made the
      // default, and the parser flags are reset. coordDimension -1 makes parseCoordinates detect
      // the dimension again.
      base.setUp();

      FSupportedShapes = default( DRAROVEL_ShapeType ) ;
      FSupportedShapes = FSupportedShapes | DRAROVEL_ShapeType.Point ;
      FSupportedShapes = FSupportedShapes | DRAROVEL_ShapeType.Arc ;
      FSupportedShapes = FSupportedShapes | DRAROVEL_ShapeType.Polygon ;
      FSupportedShapes = FSupportedShapes | DRAROVEL_ShapeType.Complex ;
      DefaultDimension = DRAROVEL_DimensionType.XYZ ;
      inDocument       = false;
      inPolygon        = false;
      inOuterBoundary  = false;
      detachedShapes   = false;
      inFolder         = false;
      keepReservedTags = false;
      isKmz            = false;
      coordDimension   = -1 ;

      RaiseBusyPrepare( this, Format( _rsrc( GIS_RS_BUSY_READ ), new object[] { Name } ) );

      Lock();

      // The reader is handed this layer and calls back into the parse helpers; it is freed in the
      // finally block.
      saxHandler = new Internal.KmlSaxReader( this ) ;

      try {
        try {
          // With a path, a KMZ is read by decompressing the entry named Name + ".kml", the names
          // GetAvailableLayers lists, and rewinding the stream before parsing. Any other extension
          // is parsed as a file. A path that neither exists nor is a server path loads nothing and
          // raises no error. Without a path, the layer's Stream is used if it is set.
          if ( !IsStringEmpty( Path ) ) {
            if ( LorlaRel.RENNORIX.__Global.SafeFileExists( Path ) || IsServerPath( Path ) ) {
              if ( UpperCase( GetFileExt( Path ) ) == ".KMZ" ) {
                isKmz  = true ;
                stream = DecompressZipFile( Path, Name + ".kml" ) ;
                try {
                  stream.Position = 0 ;
                  saxHandler.LoadFromStream( stream ) ;
                }
                finally {
                  obj    = stream ;
                  FreeObject( ref obj ) ;
                  stream = ( System.IO.Stream )obj ;
                }
              }
              else
                saxHandler.LoadFromFile( Path ) ;
            }
          }
          else {
            if ( Stream != null )
              saxHandler.LoadFromStream( Stream ) ;
          }
        }
        catch ( EGIS_Exception ) {
          throw ;
        }
        catch ( Exception exception ) {
          // Library exceptions pass through unchanged; any other exception becomes a bad-format
          // error with the original message appended.
          throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEBADFORMAT ) + "; " +
                                    exception.Message, Path, 0 ) ;
        }

        if ( LorlaRel.RENNORIX.__Global.SafeFileExists( Path ) )
          FAge = GisFileAge( Path ) ;

        FFileInfo = "Google Earth KML" ;
      }
      finally {
        // Runs after success or failure. It releases the lock, the reader and the busy state,
        // clears keyValues so no pairs carry over, and marks the layer unmodified.
        Unlock()         ;
        obj        = saxHandler ;
        FreeObject( ref obj ) ;
        saxHandler = ( DRAROVEL_SAXContentHandler )obj ;
        RaiseBusyRelease( this );
        FIsModified = false ;
        keyValues.Clear();
      }
    }

    /// <summary>
    /// Empty override, so assigning CS has no effect and the layer keeps the EPSG 4326 system set
    /// in the constructor.
    /// </summary>
    protected internal override void fset_CS(
      DRAROVEL_CSCoordinateSystem _value
    )
    {
    }

    protected internal override void doDestroy(
    )
    {
      int    i   ;
      object obj ;

      // Frees the helpers this layer owns. The objects attached to the entries of styles are freed
      // one by one before the list itself.
      obj       = keyValues ;
      FreeObject( ref obj ) ;
      keyValues = ( TList< Internal.WVH > )obj ;
      obj       = pointList ;
      FreeObject( ref obj ) ;
      pointList = ( DRAROVEL_PointList )obj ;
      obj       = tokenizer ;
      FreeObject( ref obj ) ;
      tokenizer = ( DRAROVEL_Tokenizer )obj ;
      if ( styles != null ) {
        for ( i = 0 ; i < styles.Count ; i++ )
          FreeObjectNotNil( styles.get_Objects( i ) );
      }
      obj       = styleMaps ;
      FreeObject( ref obj ) ;
      styleMaps = ( TStringList )obj ;
      obj       = styles ;
      FreeObject( ref obj ) ;
      styles    = ( TStringList )obj ;

      base.doDestroy();
    }

#endregion protected

#region public

    /// <summary>
    /// Create a vector layer.
    /// </summary>
    public DRAROVEL_LayerKML()
    {
      FSubType |= 7 ;
      // keyValues, pointList, tokenizer, styles and styleMaps are created here and owned by the
      // layer until doDestroy.
      keyValues        = new TList< Internal.WVH >() ;
      currentShape     = null ;
      placemarkCount   = 0 ;
      extrude          = false;
      tessellate       = false;
      relativeToGround = false ;
      lookAt           = false ;
      preserveZ        = false ;
      inPlacemark      = false;
      inCoordinates    = false;
      inDescription    = false ;
      inExtendedData   = false ;
      nameField        = ""    ;
      pointList        = new DRAROVEL_PointList() ;
      tokenizer        = new DRAROVEL_Tokenizer() ;
      styles           = new TStringList()    ;
      styleMaps        = new TStringList()    ;
      altitude         = 0       ;
      styleUrl         = ""      ;
      // EPSG 4326 is WGS 84 longitude/latitude, the system KML coordinates use.
      FCS = DRAROVEL_CSFactory.ByEPSG( 4326 ) ;
    }

    /// <inheritdoc/>
    public override void Build(
          string             _path,
          DRAROVEL_Extent        _extent,
          DRAROVEL_ShapeType     _type,
          DRAROVEL_DimensionType _dim
      )
    {
      // After the base preparation, an existing file is refused. The layer then writes itself to
      // the new path through ImportLayer over the whole world, with all shape types and no scope.
      base.Build( _path, _extent, _type, _dim ) ;
      if ( LorlaRel.RENNORIX.__Global.SafeFileExists( _path ) )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEEXIST ), _path, 0 ) ;

      ImportLayer( this, GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false );
    }

    /// <inheritdoc/>
    public override void ImportLayerEx(
      DRAROVEL_LayerVector _layer     ,
      DRAROVEL_Extent      _extent    ,
      DRAROVEL_ShapeType   _type      ,
      string           _scope     ,
      DRAROVEL_Shape       _shape     ,
      string           _de9im     ,
      bool             _truncated
    )
    {
      DRAROVEL_FileStream f            ;
      IMXAttributes   attr         ;
      string          bkp          ;
      bool            abrt         ;
      double          scl          ;
      bool            is_same_file ;
      object          obj          ;

      // A null source does nothing, and write access to Path is checked before anything else is
      // touched.
      if ( _layer == null )
        return ;

      if ( !CheckFileWriteAccessEx( Path, true, true, true ) )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSAVERROR ), Path, 0 );

      shapeCounter = 0 ;
      // lastUid and shapeCounter feed the progress reports made from exportShape.
      lastUid      = _layer.GetLastUid() ;
      bkp          = null ;
      abrt         = true ;
      RaiseBusyPrepare( _layer, Format( _rsrc( GIS_RS_BUSY_SAVE ), new object[] { Name } ) );
      try {
        // The source's field structure is copied, export names are prepared with 32, and the
        // structure is exported before any shape is written.
        ImportStructure( _layer );

        PrepareExportFieldNames( 32 ) ;

        ExportStructureToFLD();

        // A case-insensitive comparison of absolute paths detects a layer exported into its own
        // file, as SaveData does.
        is_same_file = CompareText( GetPathAbsolute( "", Path ),
                                    GetPathAbsolute( "", _layer.Path )
                                  ) == 0 ;

        try {
          // Output goes to a temporary name next to Path; the live file stays untouched until the
          // final rename.
          f = new DRAROVEL_FileStream( GetTemporaryName( Path ), 0xFF00 ) ;
        }
        catch ( Exception ) {
          throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEWRITE ),
                                    GetTemporaryName( Path ),
                                    GetLastError()
                                  ) ;
        }
        saxWriter = new DRAROVEL_SAXWriter( f ) ;
        saxWriter.Indent = true ;
        saxWriter.StartDocument() ;
        attr = new CoSAXAttributes() ;
        try {
          // The namespace attribute is added only for the kml root and removed right after, so the
          // same attribute object gives Document none. A failure here is swallowed.
          attr.AddAttribute( " ", " ", "xmlns", " ", "http://earth.google.com/kml/2.2" ) ;
          startElement( " ", " ", "kml", attr ) ;
          attr.RemoveAttribute( 0 ) ;
        }
        catch ( Exception ) {
        }
        startElement( " ", " ", "Document", attr ) ;

        writeLayerStyle( _layer );

        try {
          bkp = _layer.Scope ;
          // Exporting into its own file clears the scope so every shape is written; the original
          // scope is restored in finally.
          if ( is_same_file )
            _layer.Scope = "" ;

          if ( _layer.Viewer != null )
            scl = _layer.Viewer.Ref.ScaleAsFloat ;
          else
            scl = 1 ;

          exportExtent    = _extent ;
          exportTruncated = _truncated;
          exportType      = _type ;
          exportLayer     = _layer ;
          // More than one parameter set, or a render expression, means shapes can look different,
          // so each placemark gets an inline Style; otherwise all placemarks share ttkStyle.
          if ( ( _layer.ParamsList.Count > 1 ) ||
               !IsStringEmpty( _layer.Params.Render.Expression )
             )
            styleMode = 0 ;
          else
            styleMode = 1 ;
          // ForEach returns false when aborted, and that return is stored in abrt; it stays
          // true if an exception escapes earlier, so the live file is then kept.
          abrt = !_layer.ForEach( _extent, _scope, _shape, _de9im,
                                  true, scl, new DRAROVEL_ForEachShapeEvent( exportShape )
                                ) ;
        }
        finally {
          // The elements and the document are closed, and the writer and file released, before any
          // rename, so only a finished file is moved.
          _layer.Scope = bkp ;
          endElement( " ", " ", "Document" ) ;
          endElement( " ", " ", "kml"      ) ;
          saxWriter.EndDocument() ;
          obj       = attr ;
          FreeObject( ref obj ) ;
          attr      = ( IMXAttributes )obj ;
          obj       = saxWriter ;
          FreeObject( ref obj ) ;
          saxWriter = ( DRAROVEL_SAXWriter )obj ;
          obj       = f ;
          FreeObject( ref obj ) ;
          f         = ( DRAROVEL_FileStream )obj ;
          if ( abrt ) {
            DeleteFile( GetTemporaryName( Path ) ) ;
          }
          else {
            // The old backup is deleted, the live file becomes the backup, and the temporary file
            // becomes live. If that last rename fails, the backup is renamed back and the error is
            // rethrown.
            DeleteFile( GetBackupName( Path ) ) ;
            RenameFile( Path, GetBackupName( Path ) );
            try {
              if ( !RenameFile( GetTemporaryName( Path ), Path ) )
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEWRITE ),
                                          Path, GetLastError()
                                        ) ;
            }
            catch ( Exception ) {
              RenameFile( GetBackupName( Path ), Path ) ;
              throw ;
            }
          }

          // A layer that is not open yet is cleared and opened, which reads back the file just
          // written.
          if ( !IsOpened ) {
            Items.Clear();
            Fields.Clear();
            Open();
          }
        }
      }
      finally {
        // The final progress report and busy release run even when the export throws.
        abrt = RaiseBusyShake( _layer, -1, -1 ) ;
        RaiseBusyRelease( _layer );
      }
    }

    /// <inheritdoc/>
    public override void SaveData()
    {
      // Field rules are saved first. A layer with pending changes then exports itself into its own
      // file through the same-file path of ImportLayerEx before the base save runs.
      SaveFieldRules();

      if ( MustSave() )
        ImportLayer( this, GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false ) ;

      base.SaveData();
    }

    /// <inheritdoc/>
    public override TList< DRAROVEL_LayerInfo > GetAvailableLayers(
    )
    {
      string                  ext    ;
      string[]                zfn    ;
      int                     i      ;
      TList< DRAROVEL_LayerInfo > result ;

      result = new TList< DRAROVEL_LayerInfo >() ;

      // For a KMZ, one entry is returned per .kml file in the archive, matched case-insensitively,
      // and a null name list gives an empty result. Any other path gives a single entry named
      // after the layer.
      ext = UpperCase( GetFileExt( Path ) ) ;
      if ( ext == ".KMZ" ) {
        zfn = GetZipFilesNames( Path );
        if ( zfn != null ) {
          for ( i = 0 ; i < zfn.Length ; i++ ) {
            if ( UpperCase( GetFileExt( zfn[ i ] ) ) == ".KML" )
              result.Add( new DRAROVEL_LayerInfo(
                zfn[ i ], DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_ShapeType.Unknown, -1
                )
              );
          }
        }
      }
      else
        result.Add( new DRAROVEL_LayerInfo(
                      Name, DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_ShapeType.Unknown, -1
                    )
                  );
      return result ;
    }

    /// <inheritdoc/>
    public override bool Draw()
    {
      bool result ;
      resetMustReproject() ;
      // With a viewer, drawing covers the extent from drawExtentEx; without one, it covers the
      // whole projected extent.
      if ( Viewer != null )
        result = DrawEx( drawExtentEx() ) ;
      else
        result = DrawEx( ProjectedExtent ) ;
      return result ;
    }

    /// <inheritdoc/>
    public override bool DrawEx(
       DRAROVEL_Extent _extent
    )
    {
      int             i   ;
      DRAROVEL_LayerPixel tmp ;

      // After the vector drawing, and only with a viewer, each sublayer is treated as a pixel
      // layer: it gets this layer's renderer, has its extent recomputed, and is drawn. True is
      // returned whatever the base reported.
      base.DrawEx( _extent );

      if ( ( Viewer != null ) && ( SubLayers != null ) ) {
        for ( i = 0 ; i < SubLayers.Count ; i++ ) {
          tmp = SubLayers[i] as DRAROVEL_LayerPixel ;
          tmp.Renderer = Renderer;
          tmp.RecalcProjectedExtent();
          tmp.Draw() ;
        }
      }

      return true;
    }

    /// <summary>
    ///   Name of attribute to be used as name of KML.
    /// </summary>
    public string NameField
    {
      // When empty, placemark names come from each shape's label instead.
      get { return nameField  ; }
      set { nameField = value ; }
    }

    /// <summary>
    ///   Whether to tessellate all the polygons.
    /// </summary>
    public bool Tessellate
    {
      get { return tessellate  ; }
      set { tessellate = value ; }
    }

    /// <summary>
    ///   If true, then lines and polygon edges will be drawn connected
    ///   to the ground.
    /// </summary>
    public bool Extrude
    {
      // writeShape also turns this on whenever it writes a 3D shape.
      get { return extrude  ; }
      set { extrude = value ; }
    }

    /// <summary>
    ///   If true, then LookAt view parameters are written for each placemark.
    /// </summary>
    public bool LookAt
    {
      // The LookAt values come from the shape's longitude, latitude, range, tilt and heading
      // fields.
      get { return lookAt  ; }
      set { lookAt = value ; }
    }

    /// <summary>
    ///   If true, then preserve Z coordinate.
    /// </summary>
    public bool PreserveZ
    {
      // Applied in exportShape through restoreZ, and only to shapes that are still 3D after
      // preparation.
      get { return preserveZ  ; }
      set { preserveZ = value ; }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerKML.MetaClass.Instance ;
    }
#endregion public

#region static

    internal static void writePolygonPart(
      ref PolygonContext _ctx ,
          int            _prt
    )
    {
      int    cpt   ;
      int    prt_  ;
      string s     ;

      // Writes one group as a Polygon: the first listed part is the outer boundary and each later
      // part an inner boundary. An empty group list writes nothing. Extrude and altitudeMode come
      // from layer state set by writeShape and are repeated in every Polygon.
      prt_ = _ctx.parts[ _prt ].Count ;
      if ( prt_ > 0 ) {
        _ctx.layer.startElement( " ", " ", "Polygon" ) ;
        for ( cpt = 0 ; cpt < prt_ ; cpt++ ) {
          if ( cpt == 0 ) {
            _ctx.layer.startElement( " ", " ", "outerBoundaryIs" ) ;
            _ctx.layer.startElement( " ", " ", "LinearRing" ) ;
              _ctx.layer.writeCoordinates( _ctx.shape, _ctx.parts[ _prt ][ cpt ], -1 );
            _ctx.layer.endElement( " ", " ", "LinearRing" ) ;
            _ctx.layer.endElement( " ", " ", "outerBoundaryIs" ) ;
          }
          else {
            _ctx.layer.startElement( " ", " ", "innerBoundaryIs" ) ;
            _ctx.layer.startElement( " ", " ", "LinearRing" ) ;
              _ctx.layer.writeCoordinates( _ctx.shape, _ctx.parts[ _prt ][ cpt ], -1 );
            _ctx.layer.endElement( " ", " ", "LinearRing" ) ;
            _ctx.layer.endElement( " ", " ", "innerBoundaryIs" ) ;
          }
        }
        if ( _ctx.layer.extrude ) {
          _ctx.layer.startElement( " ", " ", "extrude" ) ;
          s = new string( '1', 1 )   ;
          _ctx.layer.saxWriter.Characters( s ) ;
          _ctx.layer.endElement( " ", " ", "extrude" ) ;
        }
        if ( _ctx.layer.relativeToGround ) {
          _ctx.layer.startElement( " ", " ", "altitudeMode" ) ;
          s = "relativeToGround" ;
          _ctx.layer.saxWriter.Characters( s ) ;
          _ctx.layer.endElement( " ", " ", "altitudeMode" ) ;
        }
        _ctx.layer.endElement( " ", " ", "Polygon" ) ;
      }
    }

    internal static void restoreZ(
      ref ExportContext _ctx
    )
    {
      int          prt  ;
      int          ptn  ;
      int          prt_ ;
      int          ptn_ ;
      DRAROVEL_Point3D pn5  ;
      DRAROVEL_Point3D pn4  ;
      DRAROVEL_Shape   shp  ;
      object       obj  ;

      // Works from a copy because shapeTmp is reset and rebuilt. X and Y come from the prepared
      // geometry and Z from the original shape at the same part and point index, so the prepared
      // shape must have the same part and point counts as the original.
      shp = _ctx.shapeTmp.CreateCopy() ;
      try {
        _ctx.shapeTmp.Reset() ;
        _ctx.shapeTmp.Lock( DRAROVEL_Lock.Internal2 ) ;
        try {
          prt_ = shp.GetNumParts() - 1 ;
          for ( prt = 0 ; prt <= prt_ ; prt++ ) {
            _ctx.shapeTmp.AddPart() ;
            // Part types are carried over so the rebuilt parts keep their roles.
            _ctx.shapeTmp.SetPartType( prt, shp.GetPartType( prt ) ) ;

            ptn_ = shp.GetPartSize( prt ) - 1 ;
            for ( ptn = 0 ; ptn <= ptn_ ; ptn++ ) {
              pn4   = shp.GetPoint3D( prt, ptn ) ;
              pn5   = _ctx.shape.GetPoint3D( prt, ptn ) ;
              pn4.Z = pn5.Z ;
              _ctx.shapeTmp.AddPoint3D( pn4 ) ;
            }
          }
        }
        finally {
          _ctx.shapeTmp.Unlock() ;
        }
      }
      finally {
        // The copy is freed even if the rebuild throws.
        obj = shp ;
        FreeObject( ref obj ) ;
        shp = ( DRAROVEL_Shape )obj ;
      }
    }
#endregion static

  }

#endregion DRAROVEL_LayerKML

}
