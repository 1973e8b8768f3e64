/*
 * Turns a project-description XML tree into plain objects: the map canvas with its units, extent
 * and SRID, a flat list of legend layers, and one symbol's drawing settings. T_mapcanvas.readXML
 * reads the units, then the extent through parseExtent, then the SRID through parseSrs, which it
 * inherits from T_srs. T_legend.readXML walks its node and recurses into legendgroup children, so
 * layers from every group depth land in one list in document order. T_symbol.readXML reads its
 * attributes first. It then accepts both k/v setting pairs under layer children and separate
 * elements such as fillcolor, and maps style names to pen and brush enums.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  #region T_srs
  /// <summary>
  /// Holds the SRID of a spatialrefsys element; T_mapcanvas inherits it to read the destination
  /// projection.
  /// </summary>
  internal class T_srs
  {
    #region Variables
      /// <summary>
      /// Set by parseSrs: -1 after a call that finds no spatialrefsys or no srid child, and 0 on an
      /// object whose parseSrs was never called.
      /// </summary>
      internal int fsrid;
    #endregion //Variables

    #region Protected

      /// <summary>
      /// Parse QGIS projection string.
      /// </summary>
      /// <param name="_node">
      /// node in which srs is defined
      /// </param>
      protected internal void parseSrs(
        LorlaRel.XML.IXMLNode _node
      )
      {
        // Resetting first means a call that finds nothing leaves -1, not a value kept from an
        // earlier call.
        fsrid = -1;
        LorlaRel.XML.IXMLNode lnode;
        // process projection
        LorlaRel.XML.IXMLNode lsrs = _node?.ChildNodes.FindNode("spatialrefsys");
        if (lsrs == null) return;
        // Every child is scanned, so if several srid children exist the last one wins.
        for (int i = 0; i < lsrs.ChildNodes.Count; i++) {
          lnode = lsrs.ChildNodes[i];
          if (lnode.NodeName == "srid"){
            fsrid = RTL.__Global.StrToInt(lnode.Text); 
          }
        }
      }
 
    #endregion //Protected

    #region Public properties
    /// <summary>
    /// SRID.
    /// </summary>
    public  int Srid
    {
      get{
        return fsrid;
      }
    }
    #endregion //Public Properties
  }
  #endregion //T_srs

  #region T_mapcanvas
  /// <summary>
  /// Adds units and extent to the inherited SRID; one readXML call fills all three.
  /// </summary>
  internal class T_mapcanvas : T_srs
  {
    #region Variables
      internal string      funits;
      internal DRAROVEL_Extent fextent;
    #endregion //Variables

    #region Public

    /// <summary>
    /// Reads the xmin, ymin, xmax and ymax children into fextent. An absent coordinate keeps its
    /// start value, so the minima start at 1 and the maxima at -1. For example, a node with only
    /// xmin 0 and xmax 10 gives GisExtent(0, 1, 10, -1).
    /// </summary>
    internal void parseExtent(
     LorlaRel.XML.IXMLNode _node
    )
    {
      //parse xml extent
      LorlaRel.XML.IXMLNode
        lnode;
      double
        lx1 = 1,
        ly1 = 1,
        lx2 = -1 ,
        ly2 = -1 ;
      // _node is read without a null check, so the caller must pass an existing extent node.
      for ( int i = 0; i < _node.ChildNodes.Count; i++ ) {
        lnode = _node.ChildNodes[i];
        // Names are matched exactly. Other children are ignored, and a repeated name overwrites
        // the earlier value.
        if ( lnode.NodeName == "xmin" )
          lx1 = RTL.__Global.DotStrToFloat(lnode.Text);
        else if ( lnode.NodeName == "ymin" )
          ly1 = RTL.__Global.DotStrToFloat(lnode.Text);
        else if ( lnode.NodeName == "xmax" )
          lx2 = RTL.__Global.DotStrToFloat(lnode.Text);
        else if ( lnode.NodeName == "ymax" )
          ly2 = RTL.__Global.DotStrToFloat(lnode.Text);
      }
      // GisExtent receives the values in the order xmin, ymin, xmax, ymax.
      fextent = __Global.GisExtent( lx1, ly1, lx2, ly2);
    }

    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      // units and extent are required. A missing units node leads to a null dereference here.
      funits   = _node.ChildNodes.FindNode("units").Text;
      // Each step reads only its own child: extent is parsed into fextent, then destinationsrs
      // into the inherited fsrid.
      this.parseExtent( _node.ChildNodes.FindNode("extent") );
      // A missing destinationsrs child reaches parseSrs as null and leaves Srid at -1.
      base.parseSrs( _node.ChildNodes.FindNode("destinationsrs") );
    }
    #endregion //Public

    #region Public properties
    /// <summary>
    /// Map units.
    /// </summary>
    public string Units
    {
      get
      {
        return funits;
      }
    }

    /// <summary>
    /// Map extent.
    /// </summary>
    public DRAROVEL_Extent Extent
    {
      get
      {
        return fextent;
      }
    }
    #endregion //Public Properties

  }
  #endregion //T_mapcanvas

  #region T_legendlayer
  /// <summary>
  /// One legend entry, read from the attributes of a legendlayer element plus the layer id nested
  /// under filegroup and legendlayerfile.
  /// </summary>
  internal class T_legendlayer
  {
    #region Variables
      internal int fdrawingorder;
      internal bool fopen;
      internal bool fchecked;
      internal string fname;
      /// <summary>
      /// Stays null when the filegroup or legendlayerfile child is missing, because readXML returns
      /// before setting it.
      /// </summary>
      internal string flayerid;
    #endregion //Variables

    #region Public

    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      fdrawingorder = RTL.__Global.VarToInt32(_node["drawingOrder"]);
      fopen         = RTL.__Global.VarToBoolean(_node["open"]);
      // True only for the exact text Qt::Checked; any other value, including whatever VarToString
      // makes of a missing attribute, gives false.
      fchecked      = RTL.__Global.VarToString(_node["checked"]) == "Qt::Checked";
      fname         = RTL.__Global.VarToString(_node["name"]);

      LorlaRel.XML.IXMLNode
        t1;
      // The layer id sits two levels down. Each missing level returns early, after the four
      // attributes above have already been set.
      t1 = _node.ChildNodes.FindNode("filegroup");
      if ( t1 == null) return;
      t1 = t1.ChildNodes.FindNode("legendlayerfile");
      if ( t1 == null) return;
      flayerid = RTL.__Global.VarToString(t1["layerid"]);
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// Drawing order.
    /// </summary>
    public int DrawingOrder
    {
      get{
        return fdrawingorder;
      }
    }

    /// <summary>
    /// True if layer group is open.
    /// </summary>
    public bool Open
    {
      get{
        return fopen;
      }
    }

    /// <summary>
    /// True if layer is checked.
    /// </summary>
    public bool Checked
    {
      get{
        return fchecked;
      }
    }

    /// <summary>
    /// Layer name.
    /// </summary>
    public string Name
    {
      get{
        return fname;
      }
    }

    /// <summary>
    /// Layer ID.
    /// </summary>
    public string LayerId
    {
      get{
        return flayerid;
      }
    }

    #endregion //Public Properties
  }
  #endregion //T_legendlayer

  #region T_legend
  /// <summary>
  /// Collects legend layers from a legend node into one list that keeps no group hierarchy.
  /// </summary>
  internal class T_legend
  {
    #region Variables
      internal RTL.TList<T_legendlayer>
               flegendlayers;
    #endregion //Variables

    #region Constructor
     public T_legend(
       )
     {
      // Created here so readXML can append without a null check; this object owns the list and
      // exposes it through LegendLayers.
      flegendlayers = new RTL.TList<T_legendlayer>();
     }
   #endregion //Constructor
    #region Public
    /// <summary>
    /// Read view from xml node.
    /// </summary>
    /// <param name="_node">
    /// xml node
    /// </param>
    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      LorlaRel.XML.IXMLNode lnode;
      T_legendlayer llayer;
      // Calls only append; the list is never cleared, so reading a second node adds to the layers
      // already held.
      for ( int i=0; i< _node.ChildNodes.Count; i++) {
        lnode = _node.ChildNodes[i];
        if (lnode.NodeName == "legendlayer")
        {
          // A new layer is made for each legendlayer child. legendgroup children recurse into this
          // method with the same list, so legendgroup{A, legendgroup{B}}, C yields A, B, C.
          llayer = new T_legendlayer();
          // Add comes after readXML, so a layer whose read throws never reaches the list. That
          // layer is freed, the exception is dropped, and the loop goes on with the next child.
          try{
            llayer.readXML(lnode);
            flegendlayers.Add(llayer);
          }catch(Exception) {
            LorlaRel.RTL.__Global.FreeObject(ref llayer);
          }
        }
        else if (lnode.NodeName == "legendgroup") {
          // Recursion depth equals the nesting depth of the legend groups.
          this.readXML(lnode);
        }
      }
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// List of layers.
    /// </summary>
    public RTL.TList<T_legendlayer>
              LegendLayers
    {
      get{
        return flegendlayers;
      }
    }
    #endregion //Public Properties

  }
  #endregion //T_legend

  #region T_symbol
  /// <summary>
  /// Symbol.
  /// Returned as a part of renderer.
  /// </summary>
  public class T_symbol
  {
    #region Variables
      internal string         ftype              ;
      internal string         fname              ;
      internal DRAROVEL_Color     ffillcolor         ;
      internal DRAROVEL_BrushStyle ffillpattern       ;
      internal DRAROVEL_Color     foutlinecolor      ;
      internal DRAROVEL_PenStyle  fstyle             ;
      internal DRAROVEL_PenStyle  foutlinestyle      ;
      internal double         foutlinewidth      ;
      internal string         foutlinewidthunit  ;
      internal string         fpointsymbol       ;
      internal double         fpointsize         ;
      internal string         fpointsizeunit     ;
      internal double         fangle             ;
      internal double         fwidth             ;
      internal string         fwidthunit         ;
      /// <summary>
      /// Opacity from the alpha attribute; parseColor uses it as the alpha channel of every
      /// comma-separated color, so it must be set before colors are parsed.
      /// </summary>
      internal double         falpha             ;
    #endregion //Variables

    #region Private
    /// <summary>
    /// Maps a pen style name to DRAROVEL_PenStyle and accepts both a long name such as DashLine and
    /// a short one such as dash. MPenStyle maps to Clear, and any other text, null included, gives
    /// Solid.
    /// </summary>
    internal DRAROVEL_PenStyle convertStyle( string _style )
    {
      if ((_style == "NoPen") || (_style == "no"))               return DRAROVEL_PenStyle.Clear ;
      else if ((_style == "SolidLine") || (_style == "solid")) return DRAROVEL_PenStyle.Solid ;
      else if ((_style == "DashLine") || (_style == "dash"))   return DRAROVEL_PenStyle.Dash ;
      else if ((_style == "DotLine")  || (_style == "dot") )    return DRAROVEL_PenStyle.Dot  ;
      else if ((_style == "DashDotLine") || (_style == "dash dot"))    return DRAROVEL_PenStyle.DashDot ;
      else if ((_style == "DashDotDotLine")  || (_style == "dash dot dot"))    return DRAROVEL_PenStyle.DashDotDot ;
      else if (_style == "MPenStyle") return DRAROVEL_PenStyle.Clear ;
      else return DRAROVEL_PenStyle.Solid ;
    }

    /// <summary>
    /// Uses the same scheme for brush patterns: long and short names are both accepted, and unknown
    /// text gives Solid.
    /// </summary>
    internal DRAROVEL_BrushStyle convertPattern( string _pattern )
    {
      if ((_pattern == "NoBrush") || (_pattern == "no"))                 return DRAROVEL_BrushStyle.Clear ;
      else if ((_pattern == "SolidPattern") || (_pattern == "solid"))      return DRAROVEL_BrushStyle.Solid ;
      else if ((_pattern == "HorPattern") || (_pattern == "horizontal"))     return DRAROVEL_BrushStyle.Horizontal ;
      else if ((_pattern == "VerPattern") || (_pattern == "vertical"))       return DRAROVEL_BrushStyle.Vertical ;
      else if ((_pattern == "FDiagPattern") || (_pattern == "f_diagonal"))     return DRAROVEL_BrushStyle.FDiagonal ;
      else if ((_pattern == "BDiagPattern") || (_pattern == "b_diagonal"))     return DRAROVEL_BrushStyle.BDiagonal ;
      else if ((_pattern == "CrossPattern") || (_pattern == "cross")) return DRAROVEL_BrushStyle.Cross ;
      else if ((_pattern == "DiagCrossPattern") || (_pattern == "diagonal_x") ) return DRAROVEL_BrushStyle.DiagCross ;
      else return DRAROVEL_BrushStyle.Solid ;
    }

    /// <summary>
    /// Splits a comma-separated color and takes the first three tokens as red, green and blue.
    /// Alpha never comes from the string; it is falpha times 255, truncated. For example,
    /// "255,0,0,255" with alpha 0.5 gives A 127, R 255, G 0, B 0. Fewer than three tokens return
    /// Black. Each component is cast to byte, so values are expected in 0 to 255.
    /// </summary>
    internal DRAROVEL_Color parseColor( string _color )
    {
      DRAROVEL_Tokenizer ltok = new DRAROVEL_Tokenizer();
      try{
        ltok.ExecuteEx(_color,',');
        if (ltok.Result.Count >= 3)
              return DRAROVEL_Color.FromARGB( (byte)RTL.__Global.TruncS(falpha*255),
                 (byte)RTL.__Global.StrToInt(ltok.Result[0]),
                 (byte)RTL.__Global.StrToInt(ltok.Result[1]),
                 (byte)RTL.__Global.StrToInt(ltok.Result[2]) );
        else
          return DRAROVEL_Color.Black;
      }
      finally{
        // The finally frees the tokenizer on both return paths.
        LorlaRel.RTL.__Global.FreeObject(ref ltok);
      }
    }
    #endregion //Private
    #region Public

    public void readXML(
      LorlaRel.XML.IXMLNode _node
    )
    {
      fname = RTL.__Global.VarToString(_node["name"]);
      ftype = RTL.__Global.VarToString(_node["type"]);
      // Read before the children, because parseColor, called for the color keys below, uses
      // falpha.
      falpha = RTL.__Global.DotStrToFloat(RTL.__Global.VarToString(_node["alpha"]));

      LorlaRel.XML.IXMLNode
        lnode,
        lsetting;
      String
        lkey,
        lvalue;
      // Children are applied in document order, so when two entries set the same field the later
      // one wins.
      for ( int i=0; i< _node.ChildNodes.Count; i++) {
        lnode = _node.ChildNodes[i];
        if (lnode.NodeName == "layer")
        {
          // Each child of a layer element is one setting, with its key in k and its value in v;
          // unknown keys are ignored.
          for (int j=0; j< lnode.ChildNodes.Count; j++) {
            lsetting = lnode.ChildNodes[j];
            lkey     = RTL.__Global.VarToString(lsetting["k"]);
            lvalue   = RTL.__Global.VarToString(lsetting["v"]);
            if (lkey == "angle") {
              fangle     = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "color") {
              ffillcolor = parseColor(lvalue);
            }
            else if (lkey == "line_color") {
              ffillcolor = parseColor(lvalue);
            }
            else if (lkey == "color_border") {
              foutlinecolor = parseColor(lvalue);
            }
            else if (lkey == "name") {
              fpointsymbol = lvalue;
            }
            else if (lkey == "outline_style") {
              foutlinestyle = convertStyle(lvalue);
            }
            else if (lkey == "outline_width") {
              foutlinewidth = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "outline_width_unit") {
              foutlinewidthunit = lvalue;
            }
            else if (lkey == "penstyle") {
              // penstyle and line_style both set fstyle, so whichever appears later decides Style.
              fstyle = convertStyle(lvalue);
            }
            else if (lkey == "size") {
              fpointsize = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "size_unit") {
              fpointsizeunit = lvalue;
            }
            else if (lkey == "style") {
              ffillpattern     = convertPattern(lvalue);
            }
            else if (lkey == "line_style") {
              fstyle = convertStyle(lvalue);
            }
            else if (lkey == "style_border") {
              foutlinestyle = convertStyle(lvalue);
            }
            else if (lkey == "width") {
              // width and line_width both set fwidth, and width_unit and line_width_unit both set
              // fwidthunit; the later entry wins.
              fwidth = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "line_width") {
              fwidth = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "width_unit") {
              fwidthunit = lvalue;
            }
            else if (lkey == "line_width_unit") {
              fwidthunit = lvalue;
            }
            else if (lkey == "width_border") {
              // width_border and outline_width share foutlinewidth, as border_width_unit and
              // outline_width_unit share foutlinewidthunit.
              foutlinewidth = RTL.__Global.DotStrToFloat(lvalue);
            }
            else if (lkey == "border_width_unit") {
              foutlinewidthunit = lvalue;
            }
          }
        }
        #pragma warning disable CS0618
        else if (lnode.NodeName == "fillcolor" ) {
          // Element-form colors come from the red, green and blue attributes and carry no alpha,
          // unlike colors parsed from settings.
          ffillcolor = DRAROVEL_Color.FromRGB(
            RTL.__Global.VarToByte(lnode["red"]),
            RTL.__Global.VarToByte(lnode["green"]),
            RTL.__Global.VarToByte(lnode["blue"])
          );
        }
        else if (lnode.NodeName == "fillpattern" ) {
          // Element-form patterns and styles read the element text and go through the same
          // converters as the settings.
          ffillpattern = convertPattern(lnode.Text);
        }
        else if (lnode.NodeName == "outlinecolor" ) {
          foutlinecolor = DRAROVEL_Color.FromRGB(
            RTL.__Global.VarToByte(lnode["red"]),
            RTL.__Global.VarToByte(lnode["green"]),
            RTL.__Global.VarToByte(lnode["blue"])
          );
        }
        else if (lnode.NodeName == "outlinestyle" ) {
          foutlinestyle = convertStyle(lnode.Text);
        }
        else if (lnode.NodeName == "outlinewidth" ) {
          foutlinewidth = RTL.__Global.DotStrToFloat(lnode.Text);
        }
        else if (lnode.NodeName == "pointsize" ) {
          fpointsize = RTL.__Global.DotStrToFloat(lnode.Text);
        }
        else if (lnode.NodeName == "pointsymbol" ) {
          fpointsymbol = lnode.Text;
        }
        #pragma warning restore CS0618
      }
    }
    #endregion //Public
    #region Public properties
    /// <summary>
    /// Symbol name.
    /// </summary>
    public string Name
    {
      get{
        return fname;
      }
    }
    /// <summary>
    /// Symbol type.
    /// </summary>
    public string SymbolType
    {
      get{
        return ftype;
      }
    }
    /// <summary>
    /// Fill color.
    /// </summary>
    public DRAROVEL_Color FillColor
    {
      get{
        return ffillcolor;
      }
    }
    /// <summary>
    /// Fill pattern DRAROVEL_BrushStyle.
    /// </summary>
    public DRAROVEL_BrushStyle FillPattern
    {
      get{
        return ffillpattern;
      }
    }

    /// <summary>
    /// Outline color.
    /// </summary>
    public DRAROVEL_Color OutlineColor
    {
      get{
        return foutlinecolor;
      }
    }
    /// <summary>
    /// Outline style DRAROVEL_PenStyle.
    /// </summary>
    public DRAROVEL_PenStyle OutlineStyle
    {
      get{
        return foutlinestyle;
      }
    }

    /// <summary>
    /// Outline width.
    /// </summary>
    public double OutlineWidth
    {
      get{
        return foutlinewidth;
      }
    }

    /// <summary>
    /// Outline width unit.
    /// </summary>
    public string OutlineWidthUnit
    {
      get{
        return foutlinewidthunit;
      }
    }

    /// <summary>
    /// Pen style DRAROVEL_PenStyle.
    /// </summary>
    public DRAROVEL_PenStyle Style
    {
      get{
        return fstyle;
      }
    }

    /// <summary>
    /// Point symbol.
    /// </summary>
    public string PointSymbol
    {
      get{
        return fpointsymbol;
      }
    }
    /// <summary>
    /// Point size.
    /// </summary>
    public double PointSize
    {
      get{
        return fpointsize;
      }
    }
    /// <summary>
    /// Point size unit.
    /// </summary>
    public string PointSizeUnit
    {
      get{
        return fpointsizeunit;
      }
    }

    /// <summary>
    /// Point angle.
    /// </summary>
    public double Angle
    {
      get{
        return fangle;
      }
    }
    /// <summary>
    /// Line/Penstyle line width.
    /// </summary>
    public double Width
    {
      // Holds the last value read from width or line_width; its unit is in WidthUnit.
      get{
        return fwidth;
      }
    }
    /// <summary>
    /// Line/Penstyle line width unit
    /// </summary>
    public string WidthUnit
    {
      get{
        return fwidthunit;
      }
    }

    #endregion //Public Properties

  }
  #endregion
}
