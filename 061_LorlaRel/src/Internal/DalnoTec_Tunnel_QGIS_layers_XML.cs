/*
 * Reads the settings of one map layer from a GIS project's XML into in-memory objects that callers
 * query through read-only properties. layerQGIS.ReadConfiguration is the entry point. It takes a
 * layer node, splits the datasource string into a path and a filter scope, and picks a style. It
 * then builds label settings, either a single tLable or a list of tRule objects that each hold a
 * tLable. For rasters it builds a tPipe, which may hold a tColorRamp made of tColorRampItem
 * entries. Each reader matches child nodes or attributes by name, leaves fields at their defaults
 * when a node or key is absent, and must run before its properties mean anything.
 */
namespace Internal
{
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using System.Drawing;
	using LorlaRel.XML;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;


/// <summary>
///   This is a single label settings for a given feature type.
/// </summary>
internal class tLable : System.Object
{
  /// <summary>
  /// Attribute field whose values become the label text; the labeling/fieldName property, the
  /// text-style fieldName and the label fieldname all write it, so whichever of these children
  /// comes last wins.
  /// </summary>
  private String           labelFieldName;
  private String           fontFamily;
  private double           fontSize;
  private String           fontUnit;
  private bool             fontBold;
  private bool             fontItalic;
  private bool             fontUnderline;
  private bool             fontStrikeout;
  /// <summary>
  /// Built either from separate R, G and B property keys or from a color node; stays at its default
  /// until one of those is read.
  /// </summary>
  private DRAROVEL_Color       fontColor;
  private double           fontAngle;
  private String           fontAlignment;
  private bool             visible;
  private bool             testAll;
  /// <summary>
  /// Placement, its flags and the quad offset are kept as the raw integers found in the XML;
  /// nothing here maps them to named values.
  /// </summary>
  private int              placement;
  private int              placementFlags;
  private int              quadOffset;
  private bool             shapeDraw;
  private DRAROVEL_Color       shapeFillColor;
  private DRAROVEL_Color       shapeBorderColor;
  private double           shapeBorderWidth;
  private bool             bufferDraw;
  private DRAROVEL_Color       bufferColor;
  /// <summary>
  /// Whole-number scale limits for labels, read from labeling/scaleMin and labeling/scaleMax and
  /// meant to be used together with scaleVisibility.
  /// </summary>
  private int              minScale;
  private int              maxScale;
  private bool             scaleVisibility;
  private bool             isVisible;

  /*
   Read settings from xml element containing layer attribute configuration.
   @param node xml node containing layer setting
  */
  public void ReadConfiguration( IXMLNode _node )
  {

    IXMLNode nxt ;
    String key  ;

    // b and c carry the green and blue parts between keys and are shared by all four color groups
    // (text, buffer, shape fill, shape border). They are never reset, so a group whose G or B key
    // is missing reuses the value left by the group read before it, or 0 at the start.
    byte b = 0 ;
    byte c = 0 ;

    // Children are handled in document order and later ones overwrite fields set by earlier ones.
    // For example, a labeling/fieldName property followed by a label node leaves the label node's
    // fieldname in labelFieldName.
    for ( int i = 0 ; i < _node.ChildNodes.Count ; ++i )
    {
      nxt = _node.ChildNodes[i] ;

      if( nxt.NodeName == "property" )
      {
        // Property children hold a key and a value attribute; only the keys tested below are used,
        // and any other key is skipped without error.
        key = LorlaRel.RTL.__Global.VarToString( nxt["key"] ) ;

        if     ( key == "labeling/fieldName"    )      labelFieldName = LorlaRel.RTL.__Global.VarToString( nxt["value"] ) ;
        else if( key == "labeling/fontFamily"   )      fontFamily = LorlaRel.RTL.__Global.VarToString( nxt["value"] ) ;
        else if( key == "labeling/enabled"      )      visible = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/fontBold"     )      fontBold = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/fontItalic"   )      fontItalic = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/fontSize"     )      fontSize = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt["value"] ) ) ;
        else if( key == "labeling/fontStrikeout")      fontStrikeout = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/fontUnderline")      fontUnderline = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/textColorB"   )      c = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/textColorG"   )      b = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/textColorR"   )
        {
          // The color is only built when the R key is met, so the B and G keys must come before R
          // among the children. For example, textColorB=10, textColorG=20 and then textColorR=30
          // give FromRGB(30, 20, 10).
          byte a = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
          fontColor = DRAROVEL_Color.FromRGB( a, b, c );
        }
        else if( key == "labeling/displayAll"   )      testAll= LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/placement"    )      placement = LorlaRel.RTL.__Global.VarToInt32( nxt["value"] ) ;
        else if( key == "labeling/placementFlags" )    placementFlags = LorlaRel.RTL.__Global.VarToInt32( nxt["value"] ) ;
        else if( key == "labeling/quadOffset"   )      quadOffset = LorlaRel.RTL.__Global.VarToInt32( nxt["value"] ) ;
        else if( key == "labeling/bufferDraw"   )      bufferDraw = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/scaleVisibility" )   scaleVisibility = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/scaleMax"     )      maxScale = LorlaRel.RTL.__Global.VarToInt32( nxt["value"] ) ;
        else if( key == "labeling/scaleMin"     )      minScale = LorlaRel.RTL.__Global.VarToInt32( nxt["value"] ) ;
        else if( key == "labeling/bufferColorB" )      c = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/bufferColorG" )      b = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/bufferColorR" )
        {
          byte a = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
          bufferColor = DRAROVEL_Color.FromRGB( a, b, c );
        }
        else if( key == "labeling/shapeDraw" )         shapeDraw = LorlaRel.RTL.__Global.VarToBoolean( nxt["value"] ) ;
        else if( key == "labeling/shapeFillColorB"  )  c = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/shapeFillColorG"  )  b = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/shapeFillColorR"  )
        {
          byte a = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
          shapeFillColor = DRAROVEL_Color.FromRGB( a, b, c );
        }
        else if( key == "labeling/shapeBorderColorB" ) c = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/shapeBorderColorG" ) b = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
        else if( key == "labeling/shapeBorderColorR" )
        {
          byte a = LorlaRel.RTL.__Global.VarToByte( nxt["value"] ) ;
          shapeBorderColor = DRAROVEL_Color.FromRGB( a, b, c );
        }
        else if( key== "labeling/shapeBorderWidth" )
          shapeBorderWidth = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt["value"] ) ) ;
      }
      else if( nxt.NodeName == "text-style" )
      {
        // The text-style node carries several font settings as attributes. A non-empty fieldName
        // switches labels on, while an empty one leaves visible as it was rather than clearing it.
        labelFieldName  = LorlaRel.RTL.__Global.VarToString( nxt[ "fieldName" ] ) ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( labelFieldName ) )
          visible = true ;

        fontFamily  = LorlaRel.RTL.__Global.VarToString( nxt[ "fontFamily" ] ) ;
        fontItalic  = LorlaRel.RTL.__Global.VarToBoolean( nxt[ "fontItalic" ] );
        fontSize    = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt[ "fontSize" ] ) ) ;
        fontUnit    = LorlaRel.RTL.__Global.VarToString( nxt[ "fontSizeUnit"] )  ;
        // Here placementFlags comes from a text-style attribute, whereas the property form uses
        // the labeling/placementFlags key; the child read last wins.
        placementFlags   = LorlaRel.RTL.__Global.VarToInt32( nxt["placementFlags"] ) ;
      }
      else if( nxt.NodeName == "placement" )
      {
        placement   = LorlaRel.RTL.__Global.VarToInt32( nxt["placement"] ) ;
        quadOffset  = LorlaRel.RTL.__Global.VarToInt32( nxt["quadOffset"] ) ;
      }
      else if( nxt.NodeName == "label"  )
      {
        // The attribute name is all lower case here (fieldname), unlike fieldName on text-style;
        // as there, only a non-empty value sets visible.
        labelFieldName  = LorlaRel.RTL.__Global.VarToString( nxt[ "fieldname" ] ) ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( labelFieldName ) )
          visible = true ;
      }
      else if( nxt.NodeName == "family" )
      {
        fontFamily  = LorlaRel.RTL.__Global.VarToString( nxt[ "name" ] ) ;
      }
      else if( nxt.NodeName == "size"   )
      {
        // Read with VarToInt32, so this path stores a whole number in the double field, whereas
        // text-style and the labeling/fontSize property parse a decimal string.
        fontSize    = LorlaRel.RTL.__Global.VarToInt32( nxt[ "value" ] ) ;
      }
      else if( nxt.NodeName == "fontSizeUnit" )
      {
        fontUnit    = LorlaRel.RTL.__Global.VarToString( nxt[ "value" ] ) ;
      }
      else if( nxt.NodeName == "bold"   )
      {
        fontBold    = LorlaRel.RTL.__Global.VarToBoolean( nxt[ "on" ] ) ;
      }
      else if( nxt.NodeName == "italic" )
      {
        fontItalic  = LorlaRel.RTL.__Global.VarToBoolean( nxt[ "on" ] ) ;
      }
      else if( nxt.NodeName == "underline" )
      {
        fontUnderline = LorlaRel.RTL.__Global.VarToBoolean( nxt[ "on" ] ) ;
      }
      else if( nxt.NodeName == "strikeout" )
      {
        fontStrikeout = LorlaRel.RTL.__Global.VarToBoolean( nxt[ "on" ] ) ;
      }
      else if( nxt.NodeName == "color" )
      {
        // A color node gives all three components at once, so it does not depend on the shared b
        // and c bytes used by the property keys.
        fontColor = DRAROVEL_Color.FromRGB(     LorlaRel.RTL.__Global.VarToByte( nxt[ "red" ] ),
                                            LorlaRel.RTL.__Global.VarToByte( nxt[ "green" ] ),
                                            LorlaRel.RTL.__Global.VarToByte( nxt[ "blue" ] ) ) ;
      }
      else if( nxt.NodeName == "angle" )
      {
        fontAngle    = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt[ "value" ] ) ) ;
      }
      else if( nxt.NodeName == "alignment" )
      {
        fontAlignment    = LorlaRel.RTL.__Global.VarToString( nxt[ "value" ] ) ;
      }
    }

  }

  public String FieldName
  {
    get { return labelFieldName; }
  }

  public String FontFamily
  {
    get { return fontFamily; }
  }

  /// <summary>
  /// Font size as read from the XML, in the unit held by FontUnit; FontUnit stays null unless a
  /// text-style or fontSizeUnit child was seen.
  /// </summary>
  public double Size
  {
    get { return fontSize; }
  }

  /*
   Unit of the font size.
  */
  public String FontUnit
  {
    get { return fontUnit; }
  }

  public bool Bold
  {
    get { return fontBold; }
  }

  public bool Italic
  {
    get { return fontItalic; }
  }

  public bool Underline
  {
    get { return fontUnderline; }
  }

  public bool Strikeout
  {
    get { return fontStrikeout; }
  }

  /*
   Label color.
  */
  public DRAROVEL_Color Color
  {
    get { return fontColor; }
  }

  /*
   Angle of rotation of the label.
  */
  public double Angle
  {
    get { return fontAngle; }
  }

  /*
   The alignment of label.
  */
  public String Alignment
  {
    get { return fontAlignment; }
  }

  /*
   Check if labels are visible.
   @return Whether labels are enabled
  */
  public bool Enabled
  {
    get { return visible; }
  }

  /*
   Check if all labels are displayed.
   @return Whether all labels should be displayed
   */
  public bool DisplayAll
  {
    get { return testAll ; }
  }

  /*
   Return label position type.
   @return Type of algorithm used to place labels
  */
  public int Placement
  {
    get { return placement ; }
  }

  /*
   Return placement flags.
   @return Additional flags controlling the placement of labels
  */
  public int PlacementFlags
  {
    get { return placementFlags ; }
  }

  /*
   Return quad offset.
   @return Where to place the label relative to the point
  */
  public int QuadOffset
  {
    get { return quadOffset ; }
  }

  /*
   Check if label shape should be drawn.
   @return Whether to draw a shape around labels
  */
  public bool ShapeDraw
  {
    get { return shapeDraw ; }
  }


  /*
   Get background color of label.
   @return Background color
  */
  public DRAROVEL_Color BackgroundColor
  {
    get { return shapeFillColor ; }
  }

  /*
   Return width of border for label background.
   @return Width of border
  */
  public double ShapeBorderWidth
  {
    get { return shapeBorderWidth ; }
  }

  /*
   Get border color for label.
   @return Border color
  */
  public DRAROVEL_Color ShapeBorderColor
  {
    get { return shapeBorderColor ; }
  }

  /*
   Return whether to use a buffer on the text or not.
   @return Whether a buffer is drawn beneath text
  */
  public bool BufferDraw
  {
    get { return bufferDraw ; }
  }

  /*
   Get buffer color for the text.
   @return Buffer color
  */
  public DRAROVEL_Color BufferColor
  {
    get { return bufferColor ; }
  }

  /*
   Return the minimum map scale for labeling.
   @return Minimum scale for draw
  */
  public int MinScale
  {
    get { return minScale ; }
  }

  /*
   Return the maximum map scale for labeling.
   @return Maximum scale for draw
  */
  public int MaxScale
  {
    get { return maxScale ; }
  }

  /*
   Return whether scale based visibility is enabled.
   @return Whether to use scale based visibility
  */
  public bool ScaleVisibility
  {
    get { return scaleVisibility ; }
  }
}


/// <summary>
/// One rule-based label entry: a display name, a filter expression and the tLable settings for
/// features that match it. Its fields are filled only by ReadConfiguration on a node named rule.
/// </summary>
internal class tRule
{
  private String name;
  private String rule;
  private tLable settings;

  public void ReadConfiguration( LorlaRel.XML.IXMLNode _node )
  {
    // Nodes with any other name leave name, rule and settings null, yet layerQGIS still adds such
    // entries to its rule list.
    if ( _node.NodeName == "rule" )
    {
      name = LorlaRel.RTL.__Global.VarToString( _node[ "description" ] );
      rule = LorlaRel.RTL.__Global.VarToString( _node[ "filter" ] );
      // $area in the filter is rewritten to GIS_AREA and CRLF pairs are removed so the expression
      // sits on one line. For example, "$area > 100\r\n" becomes "GIS_AREA > 100".
      rule = LorlaRel.RTL.__Global.StringReplaceAll( rule, "$area", "GIS_AREA" );
      rule = LorlaRel.RTL.__Global.StringReplaceAll( rule, "\r\n", "" );

      settings = new tLable();
      // The rule's label settings come from its settings child and are read by the same tLable
      // reader that single-label layers use.
      settings.ReadConfiguration(_node.ChildNodes["settings"]);
    }
  }

  public String Name {
    get { return name; }
  }

  public String Filter {
    get { return rule; }
  }

  public tLable Settings {
    get { return settings; }
  }

}

/*
  This is an item in a color ramp shader.
*/
internal class tColorRampItem
{
  /// <summary>
  /// Numeric position of this entry on the ramp, parsed from the value attribute as a decimal
  /// string.
  /// </summary>
  private double value;
  private String  text ;
  private DRAROVEL_Color color;

  /*
  Read settings from xml element containing layer attribute configuration.
  @param _node xml node containing feature color ramp item setting
  */
  public void ReadConfiguration( LorlaRel.XML.IXMLNode _node )
  {
    value = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( _node[ "value" ] ) ) ;
    text  = LorlaRel.RTL.__Global.VarToString( _node[ "label" ] ) ;
    String rgbColor = LorlaRel.RTL.__Global.VarToString( _node[ "color" ] ) ;

    // Only colors whose first character is '#' are decoded; Pos returns 0 for the first index,
    // matching the >= 0 found-test in ParseConnectionInfo. Any other form leaves color at its
    // default.
    if( LorlaRel.RTL.__Global.Pos("#", rgbColor ) == 0 )
    {
      // The hex digits after '#' are split into two-character red, green and blue parts taken at
      // offsets 1, 3 and 5. For example, #FF8000 gives FF, 80 and 00.
      String rhex = LorlaRel.RTL.__Global.Copy(rgbColor, 1, 2) ;
      String ghex = LorlaRel.RTL.__Global.Copy(rgbColor, 3, 2) ;
      String bhex = LorlaRel.RTL.__Global.Copy(rgbColor, 5, 2) ;

      byte r;
      try
      {
        // Each part gets a "$" prefix before StrToInt. If that conversion throws, this component
        // becomes 0 while the other two are still decoded, so one bad pair does not lose the whole
        // color.
        r = (byte)LorlaRel.RTL.__Global.StrToInt("$" + rhex);
      }
      catch
      {
        r = 0;
      }
      byte g;
      try
      {
        g = (byte)LorlaRel.RTL.__Global.StrToInt("$" + ghex);
      }
      catch
      {
        g = 0;
      }
      byte b;
      try
      {
        b = (byte)LorlaRel.RTL.__Global.StrToInt("$" + bhex);
      }
      catch
      {
        b = 0;
      }

      color = DRAROVEL_Color.FromRGB( r, g, b ) ;
    }
  }

  public double Value
  {
     get { return value; }
  }

  public String Label
  {
     get { return text; }
  }

  public DRAROVEL_Color Color
  {
     get { return color; }
  }

}

/*
  This is a color ramp shader.
*/
internal class tColorRamp
{
  /// <summary>
  /// Ramp type string copied as-is from the shader's colorRampType attribute.
  /// </summary>
  private String            type;
  private TObjectList<tColorRampItem> items;

  public void ReadConfiguration( LorlaRel.XML.IXMLNode _node )
  {
    // Only the first colorrampshader child is used. If there is none, items and type both stay
    // null, so callers of Items must allow for null.
    LorlaRel.XML.IXMLNode shader = _node.ChildNodes.FindNode( "colorrampshader" ) ;

    if ( shader != null ) {
      items = new TObjectList<tColorRampItem>( true ) ;
      type = LorlaRel.RTL.__Global.VarToString( shader[ "colorRampType" ] ) ;
      for ( int i = 0; i < shader.ChildNodes.Count ; ++i ) {
        LorlaRel.XML.IXMLNode colorRampItemNode = shader.ChildNodes[ i ];
        // Only children named item become entries; any other child of the shader is skipped.
        if ( colorRampItemNode.NodeName == "item" ) {
          tColorRampItem colorRampItem = new tColorRampItem() ;
          try {
            colorRampItem.ReadConfiguration( colorRampItemNode ) ;
            items.Add( colorRampItem ) ;
          }
          catch {
            object obj = colorRampItem ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
      }
    }
  }

  public String RampType {
    get { return type; }
  }

  public TObjectList<tColorRampItem> Items {
    get { return items; }
  }
}


/*
  This is the pipe element containing raster settings for a given feature type.
*/
internal class tPipe
{
  /// <summary>
  /// Renderer type string from the rasterrenderer node's type attribute, exposed as ShadingType.
  /// </summary>
  private String   rendererType;
  private double   rendererOpacity;
  private int      rendererRedBand;
  private int      rendererGreenBand;
  private int      rendererBlueBand;
  private int      rendererAlphaBand;
  /// <summary>
  /// Brightness and contrast are the raw integers from the brightnesscontrast child; no range is
  /// checked here.
  /// </summary>
  private int      brightness;
  private int      contrast;
  private bool     grayscaleMode;
  private bool     histogramRendering;
  private tColorRamp       colorRamp;
  private double           minValue;
  private double           maxValue;

  public void ReadConfiguration( LorlaRel.XML.IXMLNode _node )
  {
    LorlaRel.XML.IXMLNode nxt ;
    LorlaRel.XML.IXMLNode child;

    // Children of the pipe node are matched by name. Unrecognised children are skipped, and a
    // repeated child overwrites values set by the earlier one.
    for (int i = 0 ; i < _node.ChildNodes.Count ; ++i)
    {
      nxt = _node.ChildNodes[i];
    
      if( nxt.NodeName == "rasterrenderer" )
      {
        rendererOpacity     = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt["opacity"] ) );
        rendererAlphaBand   = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "alphaBand" ] );
        rendererBlueBand    = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "blueBand" ] );
        rendererGreenBand   = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "greenBand" ] );
        rendererRedBand     = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "redBand" ] );
        
        this.rendererType       = LorlaRel.RTL.__Global.VarToString( nxt["type"]);
        // Histogram rendering is flagged only when the red, green and blue contrast enhancement
        // children are all present. If any one is missing, the flag keeps its previous value,
        // which is false on a fresh object.
        if ( nxt.ChildNodes.FindNode( "redContrastEnhancement" )  != null &&
             nxt.ChildNodes.FindNode( "greenContrastEnhancement" )!= null &&
             nxt.ChildNodes.FindNode( "blueContrastEnhancement" ) != null 
          )
          this.histogramRendering = true ;

        child = nxt.ChildNodes.FindNode( "rastershader" );
        if(child != null)
        {
          // The classification bounds are read from the rasterrenderer node's own attributes, not
          // from the rastershader child, and only when that child exists; the child itself feeds
          // the color ramp.
          this.minValue     = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt["classificationMin"] ) );
          this.maxValue     = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( nxt["classificationMax"] ) );
          this.colorRamp    = new tColorRamp();
          this.colorRamp.ReadConfiguration( child );
        }
      }
      else if( nxt.NodeName == "brightnesscontrast" )
      {
          brightness  = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "brightness" ] );
          contrast    = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "contrast" ] );
      }
      else if( nxt.NodeName == "huesaturation" )
      {
          // Any grayscaleMode above 0 turns the mode on; 0 or a negative value leaves it off.
          grayscaleMode = LorlaRel.RTL.__Global.VarToInt32 (nxt[ "grayscaleMode" ] ) > 0;
      }
    }
  }

  public String ShadingType
  {
    get { return rendererType; }
  }

  public double Opacity
  {
    get { return rendererOpacity; }
  }

  /*
   Return alphaBand.
  */
  public int AlphaBand
  {
    get { return rendererAlphaBand ; }
  }

  /*
   Return blueBand.
  */
  public int BlueBand
  {
    get { return rendererBlueBand ; }
  }

  /*
   Return greenBand.
  */
  public int GreenBand
  {
    get { return rendererGreenBand ; }
  }

  /*
   Return redBand.
  */
  public int RedBand
  {
    get { return rendererRedBand ; }
  }

  /*
   Return brightness.
  */
  public int Brightness
  {
    get { return brightness ; }
  }

  /*
   Return contrast.
  */
  public int Contrast
  {
    get { return contrast ; }
  }

  /*
   Return grayscaleMode.
  */
  public bool GrayscaleMode
  {
    get { return grayscaleMode ; }
  }
             
  public bool Histogram
  {
    get { return histogramRendering; }
  }

  /*
   Return color ramp.
  */
  public tColorRamp ColorRamp
  {
    get { return colorRamp ; }
  }
             
  /*
   Return histogram min value.
  */
  public double MinValue
  {
    get { return minValue ; }
  }
             
  /*
   Return histogram max value.
  */
  public double MaxValue
  {
    get { return maxValue ; }
  }
}

/// <summary>
/// One layer of the project, filled by ReadConfiguration from a layer node. Its properties expose
/// the parsed results and stay null or zero for parts the node lacks.
/// </summary>
internal class layerQGIS : layerBase
{
  private String path;
  private String scope;
  private String layerName;
  private String sourceDatasetType;
  private String connInfo;
  private String id;
  private String geometry;
  /// <summary>
  /// Holds 100 minus the XML layerTransparency value, and 100 when the node is absent.
  /// </summary>
  private int transparency;
  private double minScale;
  private double maxScale;
  private tStyle style;
  private String fieldName;
  private bool labelsEnabled;
  private tLable labelSettings;
  /// <summary>
  /// Filled only when labeling uses a rules node, and null otherwise; the rules flag tells callers
  /// which of categoryRules or labelSettings applies.
  /// </summary>
  private LorlaRel.RTL.TList<tRule> categoryRules;
  private tPipe rasterRenderer;
  private bool rules;


  /// <summary>
  /// Splits connInfo into path and scope, so it must run after connInfo is set, as
  /// ReadConfiguration does.
  /// </summary>
  internal void ParseConnectionInfo()
  {
    if ( LorlaRel.RTL.__Global.Pos( "|", connInfo ) >= 0 )
    {
      LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokens = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
      try
      {
        tokens.ExecuteEx( connInfo, '|', '\'' );
        this.path = tokens.Result[ 0 ];
        // The scope is taken only when there are exactly three tokens: the part of the third token
        // after its first '=', with != rewritten as <>. For example,
        // roads.shp|layerid=0|subset=TYPE!=2 gives path roads.shp and scope TYPE<>2. With any
        // other count the scope keeps its earlier value.
        if ( tokens.Result.Count == 3 )
        {
          this.scope     = tokens.Result[ 2 ];
          this.scope     = LorlaRel.RTL.__Global.Copy(this.scope, LorlaRel.RTL.__Global.Pos("=", this.scope) + 1, this.scope != null ? this.scope.Length : 0);
          this.scope     = LorlaRel.RTL.__Global.StringReplace(this.scope, "!=", "<>", 1 ) ;
        }
      }
      finally
      {
        // The tokenizer is released in finally, so it is freed even when tokenizing throws.
        object obj = tokens ;
        __Global.FreeObject( ref obj ) ;
      }
    }
    else
    {
      // Without a '|' the whole string is the path and the scope is set to an empty string, not
      // left null.
      this.path = connInfo ;
      this.scope = "";
    }
  }


  public void ReadConfiguration( LorlaRel.XML.IXMLNode _node )
  {
    // Scale limits are read only when hasScaleBasedVisibilityFlag is exactly "1". When both names
    // are present, minimumScale and maximumScale take priority over minScale and maxScale. In
    // every other case both limits are set to 0.
    if ( LorlaRel.RTL.__Global.VarToString(_node["hasScaleBasedVisibilityFlag"]) == "1" )
    {
      if (_node.HasAttribute("minimumScale"))
        this.minScale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(_node[ "minimumScale" ]) );
      else if (_node.HasAttribute("minScale"))
        this.minScale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(_node[ "minScale" ]) ); 

      if (_node.HasAttribute("maximumScale"))
        this.maxScale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(_node[ "maximumScale" ]) );
      else if (_node.HasAttribute("maxScale"))
        this.maxScale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(_node[ "maxScale" ]) );
    }
    else
    {
      this.minScale = 0 ;
      this.maxScale = 0 ;
    }

    geometry          = LorlaRel.RTL.__Global.VarToString( _node["geometry"] );
    // Source returns the same geometry attribute value as Geometry.
    sourceDatasetType = LorlaRel.RTL.__Global.VarToString( _node["geometry"] );

    // id, datasource and layername are read from child text without a null check, so a layer node
    // lacking any of them throws here. ParseConnectionInfo runs straight after datasource because
    // it reads connInfo.
    id      = _node.ChildNodes.FindNode( "id"         ).Text  ;
    connInfo= _node.ChildNodes.FindNode( "datasource" ).Text  ;
    ParseConnectionInfo() ;
    layerName= _node.ChildNodes.FindNode( "layername" ).Text  ;

    ReadSrs( _node.ChildNodes.FindNode( "srs" ) ) ;

    // Style candidates are checked in this order and each one found replaces the previous, so the
    // last present of renderer-v2, singlesymbol, uniquevalue and graduatedsymbol wins. With none
    // present, style stays null.
    LorlaRel.XML.IXMLNode xnode = _node.ChildNodes.FindNode( "renderer-v2" );
    if( xnode != null )
    {
      style = new tStyle( LorlaRel.RTL.__Global.VarToString( xnode["type"] ) );
      style.ReadConfiguration( xnode );
    }
    
    xnode = _node.ChildNodes.FindNode("singlesymbol");
    if ( xnode != null )
    {
      style     = new tStyle("singlesymbol");
      style.ReadConfiguration(_node.ChildNodes.FindNode("singlesymbol"));
    }

    xnode = _node.ChildNodes.FindNode("uniquevalue");
    if ( xnode != null )
    {
      style     = new tStyle("uniquevalue");
      style.ReadConfiguration(_node.ChildNodes.FindNode("uniquevalue"));
    }

    xnode = _node.ChildNodes.FindNode("graduatedsymbol");
    if ( xnode != null )
    {
      style     = new tStyle("graduatedsymbol");
      style.ReadConfiguration(_node.ChildNodes.FindNode("graduatedsymbol"));
    }


    xnode = _node.ChildNodes.FindNode( "layerTransparency" );
    // For example, a layerTransparency of 30 gives 70. Text that does not parse falls back to 0
    // and gives 100, the same as a missing node.
    if ( xnode != null )
      this.transparency = 100 - LorlaRel.RTL.__Global.StrToIntDef(xnode.Text, 0);
    else
      this.transparency = 100;

    //Labelling
    xnode = _node.ChildNodes.FindNode("label");
    // An explicit label child decides on its own: text "1" enables labels, and anything else
    // disables them even when a labeling node exists. Without that child, the presence of a
    // labeling node alone enables them.
    if(xnode != null)
      labelsEnabled = (xnode.Text == "1");
    else {
      labelsEnabled = false ;
      xnode = _node.ChildNodes.FindNode( "labeling" );
      if ( xnode != null )
        labelsEnabled = true ;
    }
        
    if (labelsEnabled)
    {
      xnode = _node.ChildNodes.FindNode("labelfield");
      if ( xnode!=null)
        fieldName        = xnode.Text;

      // labelattributes is read first, so a labeling node with a settings child, read afterwards,
      // replaces both labelSettings and fieldName.
      xnode = _node.ChildNodes.FindNode("labelattributes");
      if ( xnode!=null)
      {
        labelSettings    = new tLable();
        labelSettings.ReadConfiguration( xnode );
      }

      xnode = _node.ChildNodes.FindNode( "labeling" );
      if ( xnode!=null )
      {
        LorlaRel.XML.IXMLNode snode = xnode.ChildNodes.FindNode("settings");
        if(snode != null)  // Single simple label settings
        {
          labelSettings = new tLable();
          labelSettings.ReadConfiguration( xnode.ChildNodes["settings"] );
          fieldName = labelSettings.FieldName ;

          // A single settings block means there is no rule list, so callers should use
          // LabelSettings and DefaultLabelField rather than CategoryRules.
          rules = false;
        }
        else // Multiple rule labels
        {
          snode = xnode.ChildNodes.FindNode("rules");
          if(snode != null)
          {
            rules = true ;
            categoryRules = new LorlaRel.RTL.TList<tRule>();
            // Add rules for every label from rules node
            
            tRule label ;
            // Every child of rules becomes a tRule in document order, although tRule fills its
            // fields only for children named rule.
            for (var i = 0; i < snode.ChildNodes.Count; ++i)
            {
              label = new tRule() ;
              label.ReadConfiguration( snode.ChildNodes[ i ] );
              categoryRules.Add( label );
            }
          }
        }
      }
    }
    else
    {
      xnode = _node.ChildNodes.FindNode( "customproperties" );
      if ( xnode!=null )
      {
        if(labelSettings == null)
          labelSettings = new tLable();

        labelSettings.ReadConfiguration( xnode );
        this.labelsEnabled = labelSettings.Enabled ;
      }
    }
    //Rasters
    xnode = _node.ChildNodes.FindNode( "pipe" );
    // A pipe child carries raster settings; layers without one leave rasterRenderer null.
    if ( xnode!=null )
    {
      rasterRenderer = new tPipe();
      rasterRenderer.ReadConfiguration( xnode );
    }
  }

  public String Source
  {
    get { return sourceDatasetType; }
  }

  public String Id
  {
    get { return id; }
  }

  public String ConnectionInfo
  {
    get { return connInfo; }
  }

  public String Name
  {
    get { return layerName; }
  }

  public tStyle Style
  {
    get { return style; }
  }

  /// <summary>
  /// Empty when the datasource has no '|', and unassigned (null on a fresh object) when it has one
  /// but does not split into exactly three tokens.
  /// </summary>
  public String Scope
  {
    get { return scope; }
  }

  public String Path
  {
    get { return path; }
  }

  public double MinScale
  {
    get { return minScale; }
  }

  public double MaxScale
  {
    get { return maxScale; }
  }

  public String Geometry
  {
    get { return geometry; }
  }

  /// <summary>
  /// Set from the labelfield child or from the labeling settings block, whichever is read last;
  /// null when labels are off.
  /// </summary>
  public String DefaultLabelField
  {
    get { return fieldName; }
  }

  public bool LabelsEnabled
  {
    get { return labelsEnabled; }
  }

  public tLable LabelSettings
  {
    get { return labelSettings; }
  }

  public int Transparency
  {
    get { return transparency; }
  }

  public tPipe RasterRenderer
  {
    get { return rasterRenderer; }
  }

  public bool Rules
  {
    get { return rules; }
  }

  public LorlaRel.RTL.TList<tRule> CategoryRules
  {
    get { return categoryRules; }
  }

}
}
