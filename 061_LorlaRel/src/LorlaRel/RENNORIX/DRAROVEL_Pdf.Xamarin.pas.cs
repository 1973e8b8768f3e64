/*
 * Writes the PDF objects behind one page: a Type0 font with its descriptor, CID font and
 * compressed ToUnicode CMap; a georeferenced viewport; and the page dictionary with its compressed
 * content stream. DRAROVEL_PdfPage is the hub. GetFont, GetImage, AddGeoreference and AddCanvas
 * create objects, register them with Pdf.AddObject so they get object ids, and add them to the
 * page's own lists. Fonts and images are cached document-wide in Pdf.fFonts and Pdf.fImages, keyed
 * by style name and bitmap Guid. The page's writeContent emits its fonts, renders its canvases
 * into the shared content object and writes that stream compressed. writeBody then writes the page
 * dictionary, which refers to all of these objects by id.
 */
namespace LorlaRel.RENNORIX {
  using System;
  using System.IO;
  using System.Text;
  using System.Drawing;
  using LorlaRel.RTL;
  using static LorlaRel.RTL.__Global;

  /// <summary>
  ///    PDF font object.
  /// </summary>
  public class DRAROVEL_PdfFont : DRAROVEL_PdfObject {
    /// <summary>
    /// Name built by GetFont: spaces removed, plus ",Bold", ",Italic" or ",BoldItalic" when styled.
    /// It is written as /BaseFont and /FontName.
    /// </summary>
    internal String                      fullname ;
    /// <summary>
    /// Unmodified face name, used only to open the font reader.
    /// </summary>
    internal String                      facename ;
    internal bool                        bold     ;
    internal bool                        italic   ;
    /// <summary>
    /// Supplies glyph widths and the descriptor metrics (ascent, cap height, descent, italic angle,
    /// StemV, bounding box).
    /// </summary>
    internal DRAROVEL_FontReader             reader   ;
    /// <summary>
    /// Each entry is written as "value[width]" in /W and as "&lt;value&gt; &lt;key&gt;" in the
    /// ToUnicode CMap. So the value is the glyph id used as CID, and the key is the Unicode code it
    /// stands for.
    /// </summary>
    internal TDictionary<UInt32, UInt32> imap     ;
    /// <summary>
    /// Created in writeContent, together with descfont and cmap, so each gets its own object id.
    /// </summary>
    internal DRAROVEL_PdfObject              fontdesc ;
    internal DRAROVEL_PdfObject              descfont ;
    internal DRAROVEL_PdfObject              cmap     ;

    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    /// <param name="_fullname">full font name</param>
    /// <param name="_facename">facename only</param>
    /// <param name="_bold">name is bold</param>
    /// <param name="_italic">name is italic</param>
    public DRAROVEL_PdfFont(
                  DRAROVEL_PdfObject _parent,
                  String _fullname,
                  String _facename,
                  bool _bold,
                  bool _italic
                  )
    : base( _parent )
    {
      fullname = _fullname ;
      facename = _facename ;
      bold     = _bold     ;
      italic   = _italic   ;

      imap = new TDictionary<UInt32, UInt32>() ;
      // Each font object opens its own reader, chosen by face name and style.
      reader = new DRAROVEL_FontReader( _facename, _bold, _italic ) ;
    }

    protected internal override void doDestroy() {
      object obj ;

      // FreeObject takes a ref object, so each field is copied into obj, freed, and the result is
      // assigned back.
      obj = imap ;
      FreeObject( ref obj );
      imap = (TDictionary<UInt32, UInt32>)obj ;
      obj = reader ;
      FreeObject( ref obj ); // free it to avoid memory leak on font handle
      reader = (DRAROVEL_FontReader)obj ;

      base.doDestroy();
    }

    protected internal override String fget_ObjectName() {
      // For ObjectId 7 this gives "Fnt7". The name is used as /Name here and as the resource key
      // in the page's /Font dictionary.
      return Format( "Fnt%d", new object[] { ObjectId } );
    }

    /// <summary>
    /// Appends the text plus a newline to the stream as UTF-8 bytes. This is how the CMap program
    /// is built line by line.
    /// </summary>
    private static void utf8w( MemoryStream _strm, String _text ) {
      byte[] buf ;

      buf = Encoding.UTF8.GetBytes( _text + "\n" ) ;
      TStreamExtender.Write( _strm, buf, buf.Length ) ;
    }

    protected internal override void writeContent() {
      UInt32         i        ;
      String         wdt      ;
      MemoryStream   strm     ;
      DRAROVEL_MemoryStream cs    ;
      TZCompressionStream zipper ;
      Int64          compsize ;
      object         obj      ;

      // All three helper objects are registered before any dictionary is written, so their ids
      // exist when the Type0 dictionary refers to them.
      fontdesc = new DRAROVEL_PdfObject( (DRAROVEL_PdfObject)null ) ;
      Pdf.AddObject( fontdesc ) ;
      descfont = new DRAROVEL_PdfObject( (DRAROVEL_PdfObject)null ) ;
      Pdf.AddObject( descfont ) ;
      cmap     = new DRAROVEL_PdfObject( (DRAROVEL_PdfObject)null ) ;
      Pdf.AddObject( cmap ) ;

      // Builds the /W array body, one "cid[width]" per map entry, with no separator needed between
      // entries. Example: glyph 36 with width 600 followed by glyph 37 with width 580 gives
      // "36[600]37[580]".
      wdt = "" ;
      if( imap != null ) {
        foreach( var entry in imap ) {
          // The glyph id is narrowed to UInt16 for the width lookup.
          wdt += Format( "%d[%d]", new object[] { entry.Value,
                                     reader.GlyphWidth(
                                                        (UInt16)entry.Value
                                                      ) } ) ;
        }
      }

      // Type0 font with Identity-H encoding: content strings carry 2-byte codes that are taken
      // directly as CIDs of the descendant font.
      Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { ObjectId } ) ) ;
      Pdf.AddRawPdf( "<<" ) ;
      Pdf.AddRawPdf( "/Type /Font" ) ;
      Pdf.AddRawPdf( Format( "/BaseFont /%s", new object[] { fullname } )
                   ) ;
      Pdf.AddRawPdf( Format( "/Name /%s", new object[] { ObjectName } )
                   ) ;
      Pdf.AddRawPdf( "/Encoding /Identity-H" ) ;
      Pdf.AddRawPdf( "/Subtype /Type0" ) ;
      Pdf.AddRawPdf( Format( "/DescendantFonts[%d 0 R]", new object[] { descfont.ObjectId } ) ) ;
      Pdf.AddRawPdf( Format( "/ToUnicode %d 0 R", new object[] { cmap.ObjectId } )
                   ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( "endobj" ) ;

      // FontDescriptor object, referred to by the descendant font below.
      Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { fontdesc.ObjectId } )
                   ) ;
      Pdf.AddRawPdf( "<<" ) ;
      Pdf.AddRawPdf( "/Type/FontDescriptor" ) ;
      Pdf.AddRawPdf( Format( "/FontName/%s", new object[] { fullname } )
                   ) ;
      Pdf.AddRawPdf( Format( "/Ascent %d",        new object[] { reader.Ascent      } ) ) ;
      Pdf.AddRawPdf( Format( "/CapHeight %d",     new object[] { reader.CapHeight   } ) ) ;
      // reader.Descent is negated before output, so the descriptor carries the opposite sign of
      // the reader's value. The result is converted to UInt32 before formatting.
      i = (UInt32)(-(int)reader.Descent) ;
      Pdf.AddRawPdf( Format( "/Descent %d",       new object[] { i                  } ) ) ;
      Pdf.AddRawPdf( Format( "/ItalicAngle %d",   new object[] { reader.ItalicAngle } ) ) ;
      Pdf.AddRawPdf( Format( "/StemV %d",         new object[] { reader.StemV       } ) ) ;
      // Flags is fixed at 32 for every font, whatever the bold or italic setting.
      Pdf.AddRawPdf( Format( "/Flags %d",         new object[] { 32                 } ) ) ;
      // PDF bounding-box order is left, bottom, right, top.
      Pdf.AddRawPdf( Format(
                            "/FontBBox[%d %d %d %d]",
                            new object[] {
                              reader.FontBBox.Left,
                              reader.FontBBox.Bottom,
                              reader.FontBBox.Right,
                              reader.FontBBox.Top
                            }
                           )
                   ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( "endobj" ) ;

      // CIDFontType2 descendant with the Adobe-Identity ordering. Its widths come from wdt and its
      // metrics from fontdesc.
      Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { descfont.ObjectId } )
                   ) ;
      Pdf.AddRawPdf( "<<" ) ;
      Pdf.AddRawPdf( "/Type /Font" ) ;
      Pdf.AddRawPdf( Format( "/BaseFont /%s", new object[] { fullname } )
                   ) ;
      Pdf.AddRawPdf( "/Subtype /CIDFontType2" ) ;
      Pdf.AddRawPdf( "/CIDSystemInfo << /Registry (Adobe) " +
                                        "/Ordering (Identity) " +
                                        "/Supplement 0 >>"
                   ) ;
      Pdf.AddRawPdf( Format( "/W[%s]", new object[] { wdt } ) ) ;
      Pdf.AddRawPdf( Format( "/FontDescriptor %d 0 R", new object[] { fontdesc.ObjectId } )
                   ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( "endobj" ) ;

      // Builds the ToUnicode CMap program in memory; it is compressed and written as the cmap
      // object further down.
      strm = new MemoryStream() ;
      try {
        utf8w( strm, "/CIDInit /ProcSet findresource begin" );
        utf8w( strm, "12 dict begin" );
        utf8w( strm, "begincmap" );
        utf8w( strm, Format( "/CIDSystemInfo " +
                             "<< /Registry (c%s)  "         +
                                "/Ordering (UCS)" +
                                " /Supplement 0 >>"
                           , new object[] { ObjectName }
                            )
             );
        utf8w( strm, Format( "/CMapName /cmp%s def", new object[] { ObjectName } )) ;
        utf8w( strm, "/CMapType 2 def" ) ;

        utf8w( strm, "1 begincodespacerange" ) ;
        // Two-byte code space 0000–FFFF, matching the 2-byte codes of Identity-H.
        utf8w( strm, "<0000> <FFFF>" ) ;
        utf8w( strm, "endcodespacerange" ) ;
        // The bfchar count is taken from imap.Count, so it matches the number of lines written in
        // the loop below.
        utf8w( strm, Format( "%d beginbfchar", new object[] { imap.Count } ) ) ;
        if( imap != null ) {
          foreach( var entry in imap ) {
            // Writes the glyph id, then the Unicode value, each as 4 hex digits. Example: value
            // 0x24 with key 0x41 gives "<0024> <0041>".
            utf8w( strm, Format( "<%.4X> <%.4X>",
                                 new object[] { entry.Value, entry.Key }
                               ) ) ;
          }
        }

        utf8w( strm, "endbfchar" ) ;
        utf8w( strm, "endcmap" ) ;
        utf8w( strm, "CMapName currentdict /CMap defineresource pop" ) ;
        utf8w( strm, "end" ) ;
        utf8w( strm, "end" );

        cs = new DRAROVEL_MemoryStream() ;
        try {
          // The zipper writes into cs. It is freed in the inner finally, before cs is sized and
          // written, which completes the compressed data.
          zipper = new TZCompressionStream( cs ) ;
          try {
            // The current position is saved and restored, so the copy can start at byte 0 without
            // changing where strm was left.
            compsize = strm.Position ;
            strm.Position = 0 ;
            TStreamExtender.CopyFrom( zipper, strm, TStreamExtender.Size( strm ) ) ;
            strm.Position = compsize ;
          } finally {
            obj = zipper ;
            FreeObject( ref obj ) ;
          }

          Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { cmap.ObjectId } )
                       ) ;
          Pdf.AddRawPdf( "<<" ) ;
          Pdf.AddRawPdf( "/Filter /FlateDecode" ) ;
          // /Length is the compressed size of cs plus one.
          Pdf.AddRawPdf( Format( "/Length %d", new object[] { TStreamExtender.Size( cs ) + 1 } ) ) ;
          Pdf.AddRawPdf( ">>" ) ;
          Pdf.AddRawPdf( "stream" ) ;
          Pdf.AddStream( cs ) ;
          // Ends the stream data with an empty raw line before the endstream keyword.
          Pdf.AddRawPdf( "" ) ;
          Pdf.AddRawPdf( "endstream" ) ;
          Pdf.AddRawPdf( "endobj" ) ;
        } finally {
          obj = cs ;
          FreeObject( ref obj ) ;
        }
      } finally {
        obj = strm ;
        FreeObject( ref obj ) ;
      }
    }
  } ;

  /// <summary>
  ///   PDF georeference object.
  /// </summary>
  public class DRAROVEL_PdfGeoref : DRAROVEL_PdfObject {
    /// <summary>
    /// Set by DRAROVEL_PdfPage.AddGeoreference.
    /// </summary>
    internal String                  caption ;
    /// <summary>
    /// Area on the page, in page units, that the map covers.
    /// </summary>
    internal RectangleF              rect    ;
    /// <summary>
    /// Map extent in the units of cs; it is converted to WGS for the GPTS corners.
    /// </summary>
    internal DRAROVEL_Extent             extent  ;
    internal DRAROVEL_CSCoordinateSystem cs      ;

    protected internal override String fget_ObjectName() {
      return Format( "Georef%d", new object[] { ObjectId } );
    }

    /// <summary>
    /// Writes a /Viewport whose /BBox is the page area and whose GEO /Measure ties the unit square
    /// to the corners of the extent converted to WGS.
    /// </summary>
    protected internal override void writeContent() {
      DRAROVEL_PdfPage     page    ;
      float            ratio   ;
      DRAROVEL_Extent      ext     ;
      float            height  ;
      float            top     ;

      // The parent must be the page; its Height turns the top-down rect into bottom-up PDF
      // coordinates.
      page = Parent as DRAROVEL_PdfPage ;
      // The converted extent is passed through RadToDeg below, so its values are treated as
      // radians.
      ext = cs.ExtentToWGS( extent ) ;

      // ensure good ratio
      ratio = (float)(rect.Width / (extent.XMax-extent.XMin)) ;
      // Bottom edge of the viewport in PDF coordinates. Example: page height 800 with rect.Bottom
      // 700 gives 100.
      height = page.Height - rect.Bottom ;
      // The top edge uses the horizontal ratio, not rect.Height, so the map keeps its aspect.
      // Example: extent height 1000 × 0.2 + 100 = 300.
      top = (float)(( extent.YMax - extent.YMin )*ratio + height) ;

      Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { ObjectId } ) ) ;
      Pdf.AddRawPdf( "<<" ) ;
      Pdf.AddRawPdf( "/Type /Viewport" ) ;
      Pdf.AddRawPdf( Format( "/BBox[%s %s %s %s]",
                             new object[] {
                               DotFloatToStrPrec( rect.Left  , 2 ),
                               DotFloatToStrPrec( height     , 2 ),
                               DotFloatToStrPrec( rect.Right , 2 ),
                               DotFloatToStrPrec( top        , 2 )
                             }
                            )
                   ) ;
      Pdf.AddRawPdf( "/Measure" ) ;
      Pdf.AddRawPdf( "<<" ) ;
      Pdf.AddRawPdf( "/Type /Measure" ) ;
      Pdf.AddRawPdf( "/Subtype /GEO" ) ;
      // Corners of the unit square, closed back to the start point.
      Pdf.AddRawPdf( "/Bounds[0 0 0 1 1 1 1 0 0 0]" ) ;
      // Latitude/longitude pairs in corner order: top-left, bottom-left, bottom-right, top-right,
      // at 6 decimals.
      Pdf.AddRawPdf( Format( "/GPTS[%s %s %s %s %s %s %s %s]",
                             new object[] {
                               DotFloatToStrPrec( RadToDeg( ext.YMax ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.XMin ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.YMin ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.XMin ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.YMin ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.XMax ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.YMax ), 6 ) ,
                               DotFloatToStrPrec( RadToDeg( ext.XMax ), 6 )
                             }
                            )
                   ) ;
      // Unit-square points in the same corner order as GPTS, so each geographic corner is tied to
      // the matching viewport corner.
      Pdf.AddRawPdf( "/LPTS[0 1 0 0 1 0 1 1]" ) ;
      Pdf.AddRawPdf( "/GCS" ) ;
      Pdf.AddRawPdf( "<<" ) ;
      // The coordinate system's WKT is placed inside the parentheses as given.
      Pdf.AddRawPdf( Format( "/Type /GEOGCS /WKT(%s)",
                             new object[] { cs.FullWKT }
                            )
                   ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( ">>" ) ;
      Pdf.AddRawPdf( "endobj" ) ;
    }

    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    public DRAROVEL_PdfGeoref(
                          DRAROVEL_PdfObject _parent
                         )
      :base( _parent )
    {
    }

    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    /// <param name="_stream">source stream</param>
    public DRAROVEL_PdfGeoref(
                          DRAROVEL_PdfObject _parent,
                          Stream         _stream
                         )
      :base( _parent , _stream )
    {
    }
  } ;

  /// <summary>
  ///   PDF page object.
  /// </summary>
  public class DRAROVEL_PdfPage : DRAROVEL_PdfObject {
    /// <summary>
    /// Page size, written as the MediaBox; height is also used by georeferences to flip y.
    /// </summary>
    internal float                         width   ;
    internal float                         height  ;
    /// <summary>
    /// Georeferences listed in /VP by writeBody.
    /// </summary>
    internal TList<DRAROVEL_PdfGeoref>         geoms   ;
    /// <summary>
    /// Canvases that draw into content; writeContent renders them.
    /// </summary>
    internal TObjectList<DRAROVEL_PdfCanvas>   layers  ;
    internal TList<DRAROVEL_PdfImage>          images  ;
    /// <summary>
    /// Fonts used on this page, each added once by GetFont.
    /// </summary>
    internal TList<DRAROVEL_PdfFont>           fonts   ;
    /// <summary>
    /// Content object that writeBody refers to and that writeContent compresses and writes. Every
    /// canvas receives it.
    /// </summary>
    internal DRAROVEL_PdfPageContent           content ;

    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    /// <param name="_width">page width</param>
    /// <param name="_height">page height</param>
    public DRAROVEL_PdfPage(
                        DRAROVEL_PdfObject _parent,
                        float          _width,
                        float          _height
                       )
      :base( _parent )
    {
      width  = _width ;
      height = _height ;

      layers = new TObjectList<DRAROVEL_PdfCanvas>() ;
      geoms  = new TList<DRAROVEL_PdfGeoref>() ;
      images = new TList<DRAROVEL_PdfImage>() ;
      fonts  = new TList<DRAROVEL_PdfFont>() ;
    }

    /// <summary>
    /// Frees the four lists through FreeObject, assigning each result back to its field.
    /// </summary>
    protected internal override void doDestroy() {
      object obj ;

      obj = fonts ;
      FreeObject( ref obj ) ;
      fonts = (TList<DRAROVEL_PdfFont>)obj ;
      obj = images ;
      FreeObject( ref obj ) ;
      images = (TList<DRAROVEL_PdfImage>)obj ;
      obj = geoms ;
      FreeObject( ref obj ) ;
      geoms = (TList<DRAROVEL_PdfGeoref>)obj ;
      obj = layers ;
      FreeObject( ref obj ) ;
      layers = (TObjectList<DRAROVEL_PdfCanvas>)obj ;
      base.doDestroy();
    }

    /// <summary>
    /// Writes the page dictionary through the parent. Every id it uses must already be assigned,
    /// including those of content, fonts, images and georeferences.
    /// </summary>
    internal void writeBody() {
      Parent.AddRawPdf( Format( "%d 0 obj", new object[] { ObjectId } ) ) ;
      Parent.AddRawPdf( "<< /Type /Page") ;
      // Points to object 2 as the page's /Parent.
      Parent.AddRawPdf( "/Parent 2 0 R" ) ;
      Parent.AddRawPdf( Format( "/MediaBox[0 0 %s %s]",
                                new object[] {
                                  DotFloatToStrPrec( width,  2 ),
                                  DotFloatToStrPrec( height, 2 )
                                }
                              )
                      ) ;
      // Writes the /VP array: one "id 0 R " per georeference, then a closing "]".
      Parent.AddRawPdf( "/VP[" ) ;
      if( geoms != null ) {
        foreach( var oGeoms  in geoms ) {
          Parent.AddRawPdf( Format( "%d 0 R ", new object[] { oGeoms.ObjectId } ) ) ;
        }
      }
      Parent.AddRawPdf( new String( ']', 1 ) ) ;

      Parent.AddRawPdf( "/Resources <<" ) ;
      // Each font is keyed by its ObjectName, e.g. "/Fnt7 7 0 R".
      Parent.AddRawPdf( "/Font <<" ) ;
      if( fonts != null ) {
        foreach( var oFonts in fonts ) {
          Parent.AddRawPdf( Format( "/%s %d 0 R",
                                     new object[] {
                                       oFonts.ObjectName,
                                       oFonts.ObjectId
                                     }
                                    ) ) ;
        }
      }
      Parent.AddRawPdf( ">>" ) ;
      Parent.AddRawPdf( "/XObject <<" ) ;
      if( images != null ) {
        foreach( var oImages in images ) {
          Parent.AddRawPdf( Format( "/%s %d 0 R",
                                     new object[] {
                                       oImages.ObjectName,
                                       oImages.ObjectId
                                     }
                                    ) ) ;
        }
      }
      Parent.AddRawPdf( ">>" ) ;
      Parent.AddRawPdf( "/ExtGState << /GS1 4 0 R  >>" ) ;
      Parent.AddRawPdf( "/ExtGState << /GS1 5 0 R  >>" ) ;
      Parent.AddRawPdf( "/ExtGState << /GS1 4 0 R  >>" ) ;
      Parent.AddRawPdf( "/ExtGState << /GS1 5 0 R  >>" ) ;
      Parent.AddRawPdf( "/Properties <<" ) ;

      // Marked-content properties come from the document's layer list, not from this page's
      // canvases, e.g. "/Lay.Roads 12 0 R".
      if( Pdf.fLayers != null ) {
        foreach( var oLayer in Pdf.fLayers ) {
          Parent.AddRawPdf( Format( "/Lay.%s %d 0 R",
                                     new object[] {
                                       oLayer.Name,
                                       oLayer.ObjectId
                                     }
                                    ) ) ;
        }
      }
      Parent.AddRawPdf( ">>" ) ;

      Parent.AddRawPdf( ">>" ) ;
      Parent.AddRawPdf( Format( "/Contents %d 0 R", new object[] { content.ObjectId } ) ) ;
      Parent.AddRawPdf( ">>" ) ;
      Parent.AddRawPdf( "endobj" ) ;
    }

    protected internal override void renderContent() {
    }

    /// <summary>
    /// Order matters: fonts are written first, then canvases are rendered into the content stream,
    /// and only then is that stream compressed and written.
    /// </summary>
    protected internal override void writeContent() {
      TZCompressionStream zipper       ;
      DRAROVEL_MemoryStream   cs           ;
      Int64               compsize     ;
      object              obj          ;

      if( fonts != null ) {
        foreach( var oFonts in fonts ) {
          oFonts.writeContent() ;
        }
      }

      if( layers != null ) {
        // bitmaps
        foreach( var oLayers in layers ) {
          if( !oLayers.Topmost ) oLayers.renderContent() ;
        }
      }

      if( layers != null ) {
        // vectors
        foreach( var oLayers in layers ) {
          if( oLayers.Topmost ) oLayers.renderContent() ;
        }
      }

      cs = new DRAROVEL_MemoryStream() ;
      try {
        zipper = new TZCompressionStream( cs ) ;
        try {
          // The content stream position is saved and restored around the full copy into the
          // compressor.
          compsize = content.oStream.Position ;
          content.oStream.Position = 0 ;
          TStreamExtender.CopyFrom( zipper, content.oStream, TStreamExtender.Size( content.oStream ) ) ;
          content.oStream.Position = compsize ;
        } finally {
          // Freeing the zipper before cs is measured completes the compressed data that is sized
          // and written below.
          obj = zipper ;
          FreeObject( ref obj ) ;
        }

        Pdf.AddRawPdf( Format( "%d 0 obj", new object[] { content.ObjectId } )
                     ) ;
        Pdf.AddRawPdf( "<<" ) ;
        Pdf.AddRawPdf( "/Filter /FlateDecode" ) ;
        Pdf.AddRawPdf( Format( "/Length %d", new object[] { TStreamExtender.Size( cs ) + 1 } ) ) ;
        Pdf.AddRawPdf( ">>" ) ;
        Pdf.AddRawPdf( "stream" ) ;
        Pdf.AddStream( cs ) ;
        Pdf.AddRawPdf( "" ) ;
        Pdf.AddRawPdf( "endstream" ) ;
        Pdf.AddRawPdf( "endobj" ) ;
      } finally {
        obj = cs ;
        FreeObject( ref obj ) ;
      }
    }


    /// <summary>
    /// Creates a georeference and writes it at once, with this page as parent. It is also added to
    /// geoms so writeBody lists it in /VP.
    /// </summary>
    public DRAROVEL_PdfGeoref AddGeoreference(
                                          String          _caption    ,
                                          RectangleF      _rect       ,
                                          DRAROVEL_Extent     _extent     ,
                                          DRAROVEL_CSCoordinateSystem _cs
                                         )
    {
      DRAROVEL_PdfGeoref georeference ;

      georeference = new DRAROVEL_PdfGeoref( this ) ;
      georeference.caption = _caption ;
      georeference.rect    = _rect ;
      georeference.extent  = _extent ;
      georeference.cs      = _cs ;
      Pdf.AddObject( georeference ) ;

      geoms.Add( georeference ) ;
      // Written right after AddObject, so its object id is already fixed.
      georeference.writeContent() ;

      return georeference ;
    }

    public DRAROVEL_PdfCanvas AddCanvas(
                                    String _layername
                                   )
    {
      DRAROVEL_PdfCanvas canvas ;

      // The layer covers the whole page: origin (0,0) with the page's width and height.
      canvas = AddCanvas( _layername, RectF( 0f, 0f, width, height ) ) ;
      return canvas ;
    }

    public DRAROVEL_PdfCanvas AddCanvas(
                                    String _layername,
                                    RectangleF _rect
                                   )
    {
      DRAROVEL_PdfCanvas result ;

      // Every canvas on the page shares the same content object; only the layer name and rectangle
      // differ.
      result = new DRAROVEL_PdfCanvas( content,
                                   _layername,
                                   _rect.Left, _rect.Top,
                                   _rect.Width, _rect.Height
                                  ) ;
      layers.Add( result ) ;
      return result ;
    }

    /// <summary>
    /// Returns the document-wide font for the name and style, creating it once. Example: "Times New
    /// Roman", bold and italic gives the key "TimesNewRoman,BoldItalic".
    /// </summary>
    public DRAROVEL_PdfFont GetFont(
                                String _name,
                                bool   _bold,
                                bool   _italic
                               )
    {
      String str  ;
      String bsuf ;
      DRAROVEL_PdfFont font;

      str = _name.Replace( " ", "" ) ;

      bsuf = "" ;
      if( _bold   ) bsuf += "Bold"   ;
      if( _italic ) bsuf += "Italic" ;
      if( !String.IsNullOrEmpty( bsuf ) ) str += ","+bsuf ;


      // On a cache hit the font is also added to this page's list if missing, so each page's /Font
      // dictionary names it once.
      if( Pdf.fFonts.TryGetValue( str, out font ) ) {
        if( fonts.IndexOf( font ) < 0 ) {
          fonts.Add( font ) ;
        }
        return font ;
      }

      // The stripped, suffixed key becomes fullname; the raw name is passed on to open the font
      // reader.
      font = new DRAROVEL_PdfFont( this, str, _name, _bold, _italic ) ;
      Pdf.AddObject( font ) ;
      fonts.Add( font ) ;
      Pdf.fFonts.Add( str, font ) ;

      return font ;
    }

    /// <summary>
    /// Returns the image for a shared bitmap, keyed by its Guid. A new image is written to the PDF
    /// immediately and then its working memory is released.
    /// </summary>
    public DRAROVEL_PdfImage GetImage(
                                  DRAROVEL_PdfSharedBitmap _image
                                 )
    {
      DRAROVEL_PdfImage img ;

      // On a cache hit the existing image is returned as it is.
      if( Pdf.fImages.TryGetValue( _image.Guid, out img ) ) {
        return img ;
      }

      img = new DRAROVEL_PdfImage( this ) ;
      Pdf.fImages.Add( _image.Guid, img ) ;
      Pdf.AddObject( img ) ;
      images.Add( img ) ;
      img.inImage = _image.Bitmap;

      // The alpha companion gets its object id before writeContent runs on the main image.
      img.inAlphaImage       = new DRAROVEL_PdfImage( this ) ;
      Pdf.AddObject( img.inAlphaImage ) ;

      img.writeContent() ;
      // freeMem is called right after writeContent, once the image data has been written.
      img.freeMem() ;

      return img ;
    }

    /// <summary>
    ///   Width.
    /// </summary>
    public float Width {
      get {
        return width ;
      }
    }

    /// <summary>
    ///   Height.
    /// </summary>
    public float Height {
      get {
        return height ;
      }
    }
  }

  /// <summary>
  ///   Page content.
  /// </summary>
  public class DRAROVEL_PdfPageContent : DRAROVEL_PdfObject {
    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    public DRAROVEL_PdfPageContent(
                               DRAROVEL_PdfObject _parent
                              )
      :base( _parent )
    {
    }

    /// <summary>
    ///   Create object.
    /// </summary>
    /// <param name="_parent">parent object</param>
    /// <param name="_stream">source stream</param>
    public DRAROVEL_PdfPageContent(
                               DRAROVEL_PdfObject _parent,
                               Stream         _stream
                              )
      :base( _parent, _stream )
    {
    }
  }
}
