/*
 * Reads the capabilities document of a WMTS tile service from an already parsed XML tree into a
 * tree of plain objects. Each type's Parse method takes one element node, walks its direct
 * children, and matches them by their literal qualified names (case-sensitive, with the "ows:"
 * prefix where used). Child elements that hold further structure are handed to a new object of the
 * matching type, whose Parse fills it. The caller chooses which element goes to which type. Parse
 * fills fields that start out empty or zero and only ever adds to the lists made in the
 * constructors. As a result, calling Parse twice on one object appends entries a second time.
 */
namespace Internal {
  using System;
  using System.Collections.Generic;
  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;
  using LorlaRel.XML;



  /// <summary>
  /// Shared base for the WMTS element readers, holding three lookup helpers. The helpers return
  /// null, an empty string or an Unassigned value when a node is missing, so the Parse methods can
  /// read optional elements without checking first.
  /// </summary>
  internal class T_WMTSItem : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
    /// <summary>
    /// Returns the text of the first child of _node named _name. It returns null when _node itself
    /// is null, the child's text when that child exists and is a text element, and an empty string
    /// in every other case.
    /// </summary>
    protected internal string GetNodeText( LorlaRel.XML.IXMLNode _node,
                                     string _name
                                   ) {
      LorlaRel.XML.IXMLNode CI ;
      string result ;

      result = null ;

      // A null _node yields null rather than an empty string, which lets callers tell "parent
      // missing" apart from "child missing or not text".
      if( _node == null )
        return result;

        CI = _node.ChildNodes
                      . FindNode( _name )
                      ;

        // An element that has child elements of its own fails the IsTextElement test and also
        // yields an empty string.
        if( ( CI != null ) && CI.IsTextElement ) {
          result = CI.Text;
        }
        else {
          result = @""   ;
        }

      return result ;
    }


    /// <summary>
    /// Finds the child named _name and returns the text of its attribute _attr as an object. The
    /// result stays Unassigned when either the child or the attribute is absent, so callers convert
    /// it with VarToString and similar functions.
    /// </summary>
    protected internal object GetChildAttribute( LorlaRel.XML.IXMLNode _node,
                                     string _name,
                                     string _attr
                                   ) {
      LorlaRel.XML.IXMLNode CI1 ;
      LorlaRel.XML.IXMLNode CI2 ;
      object result ;

      result = LorlaRel.RTL.__Global.Unassigned() ;

      // _node is used without a null check, so callers must pass an existing node.
      CI2 = _node.ChildNodes
                 . FindNode( _name )
                 ;
      // No child with that name means there is no attribute to read, so the Unassigned result goes
      // back unchanged.
      if( CI2 == null ) return result;

        CI1 = CI2.AttributeNodes
                 . FindNode( _attr )
                 ;
        if( CI1 != null ) {
          result = CI1.Text;
        }

      return result ;
    }


    /// <summary>
    /// Returns the text of attribute _attr on _node itself. If _node is null or lacks the
    /// attribute, it returns Unassigned, which callers turn into a string or number.
    /// </summary>
    protected internal object GetAttribute( LorlaRel.XML.IXMLNode _node,
                                     string _attr
                                   ) {
      LorlaRel.XML.IXMLNode CI ;
      object result ;

      result = LorlaRel.RTL.__Global.Unassigned() ;

      if( _node == null )
        return result;

        CI = _node.AttributeNodes
                      . FindNode( _attr )
                      ;
        if( CI != null ) {
          result = CI.Text;
        }

      return result ;
    }
  }


  /// <summary>
  /// Holds the service title, abstract, type and type version, read from the
  /// ows:ServiceIdentification block that the caller passes in.
  /// </summary>
  internal class T_WMTSServiceIdentification : Internal.T_WMTSItem {
    private string FTitle ;
    private string FAbstract ;
    private string FServiceType ;
    private string FServiceTypeVersion ;

    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      // Because _node is non-null here, a missing ows: child leaves the matching field as an empty
      // string, not null.
      this.FTitle      = this.GetNodeText( _node, @"ows:Title" );
      this.FAbstract      = this.GetNodeText( _node, @"ows:Abstract" );
      this.FServiceType = this.GetNodeText( _node, @"ows:ServiceType" );
      this.FServiceTypeVersion  = this.GetNodeText( _node, @"ows:ServiceTypeVersion" );
    }

    public string Title {
      get {
        return this.FTitle;
      }
    }
    public string Abstract {
      get {
        return this.FAbstract;
      }
    }
    public string ServiceType {
      get {
        return this.FServiceType;
      }
    }
    public string ServiceTypeVersion {
      get {
        return this.FServiceTypeVersion;
      }
    }
  }



  /// <summary>
  /// Reads the provider name, the provider site link and the contact person's name from an
  /// ows:ServiceProvider element.
  /// </summary>
  internal class T_WMTSServiceProvider : Internal.T_WMTSItem {
    private string FProviderName ;
    private string FProviderSite ;
    private string FIndividualName ;

    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      this.FProviderName = this.GetNodeText( _node, @"ows:ProviderName" );
      // The site is the xlink:href attribute of the ows:ProviderSite child, not its text. If
      // either one is absent, the Unassigned result is passed to VarToString.
      this.FProviderSite = LorlaRel.RTL.__Global.VarToString( this.GetChildAttribute( _node, "ows:ProviderSite", "xlink:href" ) );
      // The name sits two levels down, under ows:ServiceContact. If ServiceContact is missing,
      // FindNode gives null and GetNodeText returns null. If ServiceContact is present but
      // IndividualName is not, the result is an empty string.
      this.FIndividualName  = this.GetNodeText( _node.ChildNodes.FindNode( "ows:ServiceContact" ), @"ows:IndividualName" );
    }
  }


  /// <summary>
  /// One HTTP endpoint of an operation: the request URL from xlink:href and the constraint value
  /// taken from inside it. It is a plain holder filled by T_WMTSOperationsMetadata.Parse.
  /// </summary>
  internal class T_WMTSOperationDCP {
    private string FHref ;
    private string FConstraint ;

    public string Href {
      get {
        return this.FHref ;
      }
      set {
        this.FHref = value ;
      }
    }

    public string Constraint {
      get {
        return this.FConstraint ;
      }
      set {
        this.FConstraint = value ;
      }
    }
  }


  /// <summary>
  /// Maps each operation name from ows:OperationsMetadata to the list of HTTP endpoints declared
  /// for it.
  /// </summary>
  internal class T_WMTSOperationsMetadata : Internal.T_WMTSItem {
    /// <summary>
    /// Each key is the value of the name attribute of an ows:Operation element. Each value holds
    /// the endpoints parsed under that operation's ows:DCP/ows:HTTP, in document order.
    /// </summary>
    private LorlaRel.RTL.TDictionary<string, LorlaRel.RTL.TList<Internal.T_WMTSOperationDCP>> FOperations ;

    public T_WMTSOperationsMetadata() {
      // Keys compare with OrdinalIgnoreCase, so a lookup with "gettile" finds an entry stored as
      // "GetTile".
      this.FOperations = new LorlaRel.RTL.TDictionary<string, global::LorlaRel.RTL.TList<Internal.T_WMTSOperationDCP>>( System.StringComparer.OrdinalIgnoreCase as System.Collections.Generic.IEqualityComparer<string> );
    }

    /// <summary>
    /// Walks the direct children of _node, handles only those named ows:Operation, and adds one
    /// dictionary entry per operation. The entry is added even when its endpoint list ends up
    /// empty.
    /// </summary>
    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      int i ;
      int j ;
      LorlaRel.XML.IXMLNode CI ;
      LorlaRel.XML.IXMLNode CI1 ;
      LorlaRel.XML.IXMLNode CI2 ;
      string name ;
      LorlaRel.RTL.TList<Internal.T_WMTSOperationDCP> list ;
      Internal.T_WMTSOperationDCP dcp ;
      // This counting pattern recurs in every Parse. The count is set to Count - 1, the loop is
      // skipped when that is below zero (no children), and otherwise the count is bumped back and
      // the loop runs until i reaches it. For example, 3 children give 2, then 3, so i takes 0, 1
      // and 2.
      int count  = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];

          // check operation
          if( CI.NodeName == "ows:Operation" ) {
            // A missing name attribute gives Unassigned, and whatever VarToString makes of that
            // becomes the dictionary key.
            name = LorlaRel.RTL.__Global.VarToString( this.GetAttribute( CI, "name" ) ) ;
            // This two-step lookup sits outside the try block below. If it throws, the exception
            // leaves Parse, and no entry is added for this operation or for any operation after
            // it.
            CI2  = CI.ChildNodes[ "ows:DCP" ].ChildNodes[ "ows:HTTP" ]     ;

            // A fresh list is created for each operation, and the dictionary keeps it as the
            // value.
            list   = new LorlaRel.RTL.TList<Internal.T_WMTSOperationDCP>()         ;

            int dcpCount = CI2.ChildNodes.Count - 1 ;
            j = 0;
            if( j <= dcpCount ) {
              dcpCount++;
              do {
                CI1 = CI2.ChildNodes[j];
                // Only element children count as endpoints (for example ows:Get or ows:Post).
                // Whitespace or comment nodes under ows:HTTP are skipped.
                if( CI1.NodeType == LorlaRel.XML.TNodeType.ntElement ) {

                  // get value
                    dcp = new  Internal.T_WMTSOperationDCP() ;
                  try {
                    dcp.Href = LorlaRel.RTL.__Global.VarToString( this.GetAttribute( CI1, "xlink:href" ) ) ;
                    // The constraint is read from the nested path Constraint/AllowedValues/Value.
                    // Anything thrown while reading the link or this path lands in the catch.
                    // There the endpoint is freed and left out of the list, while the other
                    // endpoints of the same operation are still read.
                    dcp.Constraint = CI1.ChildNodes["ows:Constraint"].ChildNodes["ows:AllowedValues"].ChildNodes["ows:Value"].Text ;

                    // add all readable values
                    list.Add( dcp ) ;
                  } catch( System.Exception) {
                    object obj = dcp as object ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ); dcp = (Internal.T_WMTSOperationDCP)obj ;
                  }
                }

                j++;
              } while (j != dcpCount);
            }


            // The key is the name attribute read above, so two operations with the same name
            // compare equal under the ignore-case comparer.
            this.FOperations.Add( name, list ) ;
          }

          i++;
        } while (i != count);
      }
    }

    public LorlaRel.RTL.TDictionary<string, LorlaRel.RTL.TList<Internal.T_WMTSOperationDCP>> Operations {
      get {
        return this.FOperations ;
      }
    }
  }


  /// <summary>
  /// One Dimension of a layer, such as time or elevation: its identifier, labels, unit, default
  /// value, current flag and the list of allowed values.
  /// </summary>
  internal class T_WMTSDimension : Internal.T_WMTSItem {
    private string FIdentifier ;
    private string FTitle ;
    private string FAbstract ;
    private string FUOM ;
    private string FUnitSymbol ;
    private string FDefaultValue ;
    private bool FCurrent ;
    private LorlaRel.RTL.TStringList FValues ;

    public T_WMTSDimension() {
      this.FValues = new LorlaRel.RTL.TStringList();
    }

    /// <summary>
    /// Matches each child by exact name. A field set from a repeated element keeps the last
    /// occurrence's text, while each Value child is appended to Values in order.
    /// </summary>
    public void Parse( LorlaRel.XML.IXMLNode _node ) {
      if( _node == null )
        return ;

      int i ;
      LorlaRel.XML.IXMLNode CI ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];
          if( CI.NodeName == "ows:Identifier" ) {
            this.FIdentifier = CI.Text ;
          } else
          if( CI.NodeName == "ows:Title" ) {
            this.FTitle = CI.Text ;
          } else
          if( CI.NodeName == "ows:Abstract" ) {
            this.FAbstract = CI.Text ;
          } else
          if( CI.NodeName == "Default" ) {
            // Dimension's own elements (Default, UOM, unitSymbol, current, Value) are matched
            // without any prefix, unlike the ows: elements above.
            this.FDefaultValue = CI.Text ;
          } else
          if( CI.NodeName == "UOM" ) {
            this.FUOM = CI.Text ;
          } else
          if( CI.NodeName == "unitSymbol" ) {
            this.FUnitSymbol = CI.Text ;
          } else
          if( CI.NodeName == "current" ) {
            // The comparison is exact and case-sensitive, so only the text "true" sets Current.
            // "True", "1" and an absent element all leave it false.
            this.FCurrent = CI.Text == "true" ;
          } else
          if( CI.NodeName == "Value" ) {
            // Every Value element adds one string, duplicates included. For example, two Value
            // elements "2020" and "2021" give a two-item list.
            this.FValues.Add( CI.Text ) ;
          }

          i++;
        } while (i != count);
      }
    }


    public string Identifier {
      get {
        return this.FIdentifier;
      }
    }
    public string Title {
      get {
        return this.FTitle;
      }
    }
    public string Abstract {
      get {
        return this.FAbstract;
      }
    }
    public string UOM {
      get {
        return this.FUOM;
      }
    }
    public string UnitSymbol {
      get {
        return this.FUnitSymbol ;
      }
    }
    public string DefaultValue {
      get {
        return this.FDefaultValue;
      }
    }
    public bool Current {
      get {
        return this.FCurrent;
      }
    }
    public LorlaRel.RTL.TStringList Values {
      get {
        return this.FValues;
      }
    }
  }



  /// <summary>
  /// A legend image reference for a style: the image format, link, scale range and pixel size, all
  /// read from attributes of a LegendURL element.
  /// </summary>
  internal class T_WMTSLegendURL : Internal.T_WMTSItem {
    private string FFormat ;
    private string FHref ;
    private double FMinScale ;
    private double FMaxScale ;
    private int FWidth ;
    private int FHeight ;

    /// <summary>
    /// Reads only attributes of _node itself. GetAttribute copes with a null node by returning
    /// Unassigned, so there is no early return here.
    /// </summary>
    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      this.FFormat = LorlaRel.RTL.__Global.VarToString( this.GetAttribute( _node,
                                                  "format"
                                                )
                                         );
      this.FHref = LorlaRel.RTL.__Global.VarToString( this.GetAttribute( _node,
                                                    "xlink:href"
                                                  )
                                           );

      // The scale bounds and the width and height go through VarToDouble and VarToInt32. An
      // attribute value those conversions cannot handle makes Parse throw, and T_WMTSStyle then
      // drops this legend.
      this.FMinScale = LorlaRel.RTL.__Global.VarToDouble( this.GetAttribute( _node,
                                                     "minScale"
                                                   )
                                            );

      this.FMaxScale = LorlaRel.RTL.__Global.VarToDouble( this.GetAttribute( _node,
                                                    "maxScale"
                                                  )
                                            );

      this.FWidth = LorlaRel.RTL.__Global.VarToInt32 ( this.GetAttribute( _node,
                                                  "width"
                                                )
                                          );

      this.FHeight = LorlaRel.RTL.__Global.VarToInt32 ( this.GetAttribute( _node,
                                                    "height"
                                                  )
                                          );
    }

    public string Href {
      get {
        return this.FHref ;
      }
    }
  }


  /// <summary>
  /// One Style of a layer: its identifier, labels, whether it is the default, and the legend images
  /// that parsed without error.
  /// </summary>
  internal class T_WMTSStyle : Internal.T_WMTSItem {
    private string FIdentifier ;
    private string FTitle ;
    private string FAbstract ;
    private bool FIsDefault ;
    private LorlaRel.RTL.TList<Internal.T_WMTSLegendURL> FLegendURLs ;

    public T_WMTSStyle() {
      this.FLegendURLs = new LorlaRel.RTL.TList<Internal.T_WMTSLegendURL>();
    }

    /// <summary>
    /// The isDefault flag is read before the child loop, and only the exact attribute value "true"
    /// sets it. The loop then fills the text fields and collects LegendURL children.
    /// </summary>
    public void Parse( LorlaRel.XML.IXMLNode _node ) {
      if( _node == null )
        return ;


      // set IsDefault style
      this.FIsDefault = LorlaRel.RTL.__Global.VarToString( this.GetAttribute( _node, "isDefault" ) ) == "true" ;

      int i ;
      LorlaRel.XML.IXMLNode CI            ;
      Internal.T_WMTSLegendURL legend ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];

          if( CI.NodeName == "ows:Identifier" ) {
            this.FIdentifier = CI.Text ;
          }
          else if( CI.NodeName == "ows:Title" ) {
            this.FTitle = CI.Text ;
          }
          else if( CI.NodeName == "ows:Abstract" ) {
            this.FAbstract = CI.Text ;
          }
          else if( CI.NodeName == "LegendURL" ) {
            // Each LegendURL child gets its own object, which is parsed and then added, so the
            // list keeps document order.
            legend = new Internal.T_WMTSLegendURL() ;

            try {
              legend.Parse( CI );
              this.FLegendURLs.Add( legend ) ;
            } catch ( System.Exception ) {
               // A legend that fails to parse is freed and not added to the list.
               object obj = legend as object ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ; legend = (Internal.T_WMTSLegendURL)obj ;
            }
          }

          i++;
        } while (i != count);
      }
    }

    public string Identifier {
      get {
        return this.FIdentifier;
      }
    }
    public string Title {
      get {
        return this.FTitle;
      }
    }
    public string Abstract {
      get {
        return this.FAbstract;
      }
    }
    public bool IsDefault {
      get {
        return this.FIsDefault ;
      }
    }

    public LorlaRel.RTL.TList<Internal.T_WMTSLegendURL> LegendURLs {
      get {
        return this.FLegendURLs ;
      }
    }
  }


  /// <summary>
  /// The valid tile row and column range for one tile matrix, taken from a TileMatrixLimits
  /// element. All four bounds default to zero when their element is missing.
  /// </summary>
  internal class T_WMTSTileMatrixLimits : Internal.T_WMTSItem {
    private string FTileMatrix ;
    private int FMinTileRow ;
    private int FMaxTileRow ;
    private int FMinTileCol ;
    private int FMaxTileCol ;

    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      int i ;
      LorlaRel.XML.IXMLNode CI ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];
          // TileMatrix here is the identifier text of the matrix these limits apply to, not a
          // nested object.
          if( CI.NodeName == "TileMatrix" ) {
            this.FTileMatrix     = CI.Text                            ;
          } else if( CI.NodeName == "MinTileRow" ) {
            // The bounds are converted with StrToInt. Text that is not an integer throws, and
            // T_WMTSTileMatrixSetLink catches that and leaves these limits out.
            this.FMinTileRow     = LorlaRel.RTL.__Global.StrToInt( CI.Text ) ;
          } else if( CI.NodeName == "MaxTileRow" ) {
            this.FMaxTileRow     = LorlaRel.RTL.__Global.StrToInt( CI.Text ) ;
          } else if( CI.NodeName == "MinTileCol" ) {
            this.FMinTileCol     = LorlaRel.RTL.__Global.StrToInt( CI.Text ) ;
          } else if( CI.NodeName == "MaxTileCol" ) {
            this.FMaxTileCol   = LorlaRel.RTL.__Global.StrToInt( CI.Text ) ;
          }

          i++;
        } while (i != count);
      }
    }


    public string TileMatrix {
      get {
        return this.FTileMatrix;
      }
    }
    public int MinTileRow {
      get {
        return this.FMinTileRow;
      }
    }
    public int MaxTileRow {
      get {
        return this.FMaxTileRow;
      }
    }
    public int MinTileCol {
      get {
        return this.FMinTileCol;
      }
    }
    public int MaxTileCol {
      get {
        return this.FMaxTileCol;
      }
    }
  }


  /// <summary>
  /// Ties a layer to one tile matrix set by identifier and collects the optional per-matrix limits
  /// declared for that link.
  /// </summary>
  internal class T_WMTSTileMatrixSetLink : Internal.T_WMTSItem {
    private string FTileMatrixSet ;
    private LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixLimits> FTileMatrixLimits ;


    public T_WMTSTileMatrixSetLink() {
      this.FTileMatrixLimits = new LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixLimits>();
    }

    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      int i, j            ;
      LorlaRel.XML.IXMLNode CI, CI2   ;
      Internal.T_WMTSTileMatrixLimits limits ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];

          if( CI.NodeName == "TileMatrixSet" ) {
            // The last TileMatrixSet child wins if more than one appears.
            this.FTileMatrixSet = CI.Text ;
          } else if( CI.NodeName == "TileMatrixSetLimits" ) {
            // Limits are nested one level deeper, under TileMatrixSetLimits. Every such block adds
            // its TileMatrixLimits entries to the same flat list.
            int limitsCount = CI.ChildNodes.Count - 1 ;
            j = 0;
            if( j <= limitsCount ) {
              limitsCount++;
              do {
                CI2 = CI.ChildNodes[j];

                if( CI2.NodeName == "TileMatrixLimits" ) {
                  // Each limits object is added only after its Parse returns. One that throws is
                  // freed and skipped, and the rest of the block is still read.
                  limits = new Internal.T_WMTSTileMatrixLimits() ;
                  try {
                    limits.Parse( CI2          ) ;
                    this.FTileMatrixLimits.Add( limits ) ;
                  } catch( System.Exception ) {
                    object obj = limits as object ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ); limits = (Internal.T_WMTSTileMatrixLimits)obj ;
                  }
                }

                j++;
              } while (j != limitsCount);
            }
          }

          i++;
        } while (i != count);
      }
    }

    public string TileMatrixSet {
      get {
        return this.FTileMatrixSet;
      }
    }

    public LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixLimits> TileMatrixLimits {
      get {
        return this.FTileMatrixLimits ;
      }
    }
  }


  /// <summary>
  /// Holds one advertised layer: its identity, its two bounding boxes, its image and info formats,
  /// its resource URL templates, and the styles, dimensions and tile matrix set links parsed from
  /// its children.
  /// </summary>
  internal class T_WMTSLayer : Internal.T_WMTSItem {
    private string FIdentifier ;
    private string FTitle ;
    private string FAbstract ;

    private LorlaRel.RENNORIX.DRAROVEL_Extent FWGS84BoundingBox ;
    private LorlaRel.RENNORIX.DRAROVEL_Extent FBoundingBox ;

    /// <summary>
    /// Formats and InfoFormats hold the raw text of every Format and InfoFormat child, in document
    /// order.
    /// </summary>
    private LorlaRel.RTL.TStringList FFormats ;
    private LorlaRel.RTL.TStringList FInfoFormats ;
    /// <summary>
    /// Each entry is the format attribute and the template attribute joined by '|', for example
    /// "image/png|{TileMatrix}/{TileRow}/{TileCol}.png".
    /// </summary>
    private LorlaRel.RTL.TStringList FResourceURL ;
    private LorlaRel.RTL.TList<Internal.T_WMTSStyle>   FStyle ;
    private LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixSetLink>    FTileMatrixSetLink ;
    private LorlaRel.RTL.TList<Internal.T_WMTSDimension>  FDimensions ;

    /// <summary>
    /// Starts every list empty and both extents at GisNoWorld. Parse compares against that value to
    /// tell whether a bounding box has been set yet.
    /// </summary>
    public T_WMTSLayer () {
      this.FFormats = new LorlaRel.RTL.TStringList();
      this.FInfoFormats = new LorlaRel.RTL.TStringList();
      this.FResourceURL = new LorlaRel.RTL.TStringList();

      this.FTileMatrixSetLink  = new LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixSetLink>() ;
      this.FStyle = new LorlaRel.RTL.TList<Internal.T_WMTSStyle>() ;
      this.FDimensions = new LorlaRel.RTL.TList<Internal.T_WMTSDimension>();

      this.FWGS84BoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
      this.FBoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
    }

    /// <summary>
    /// Dispatches each direct child of the Layer element by name. Text fields take the last value
    /// seen, lists grow in document order, and nested elements are parsed by new child objects.
    /// </summary>
    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;

      int i            ;
      LorlaRel.XML.IXMLNode CI               ;
      LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer ;
      Internal.T_WMTSStyle style ;
      T_WMTSDimension dimension ;
      T_WMTSTileMatrixSetLink link ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];

          if( CI.NodeName == "ows:Identifier" ) {
            this.FIdentifier      = CI.Text ;
          }
          else if( CI.NodeName == "ows:Title" ) {
            this.FTitle = CI.Text ;
          }
          else if( CI.NodeName == "ows:Abstract" ) {
            this.FAbstract = CI.Text ;
          }
          else if( CI.NodeName == "ows:WGS84BoundingBox" ) {

              // Each ows:WGS84BoundingBox element is read, so a later one overwrites the corners
              // set by an earlier one.
              tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            try {
              tokenizer.Execute( this.GetNodeText( CI, "ows:LowerCorner" ), new char[] { ' ' } );
              // A corner is taken only when its text splits on spaces into exactly two parts. For
              // example, "-180 -90" sets XMin to -180 and YMin to -90, while an empty or
              // three-part value leaves the earlier values untouched.
              if( tokenizer.Result.Count == 2 ) {
                this.FWGS84BoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] );
                this.FWGS84BoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] );
              }

              tokenizer.Execute(this.GetNodeText(CI, "ows:UpperCorner"), new char[] { ' ' });
              if (tokenizer.Result.Count == 2) {
                this.FWGS84BoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] );
                this.FWGS84BoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] );
              }
            } finally {
              // The tokenizer is freed in finally, so it is released even when DotStrToFloat
              // throws on a part that is not a number.
              object obj = tokenizer as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)obj ;
           }
          } else if ( CI.NodeName == "ows:BoundingBox") {
            // This box is filled only while it still tests as GisIsNoWorld. Once an
            // ows:BoundingBox has set it to something else, later ows:BoundingBox elements are
            // skipped.
            if( LorlaRel.RENNORIX.__Global.GisIsNoWorld( this.FBoundingBox ) ) {
                tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
              try {
                tokenizer.Execute( this.GetNodeText( CI, "ows:LowerCorner" ), new char[] { ' ' } );
                if( tokenizer.Result.Count == 2 ) {
                  this.FBoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] );
                  this.FBoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] );

                }

                tokenizer.Execute( this.GetNodeText( CI, "ows:UpperCorner" ), new char[] { ' ' } );
                if( tokenizer.Result.Count == 2 ) {
                  this.FBoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] );
                  this.FBoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] );
                }
              } finally {
                object obj = tokenizer as object ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ); tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)obj ;
            }
            }
          } else if( CI.NodeName == "Style" ) {
            style = new global::Internal.T_WMTSStyle();

            try {
              style.Parse( CI );
            } catch( System.Exception ) {
              object obj = style as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); style = (Internal.T_WMTSStyle)obj ;
            }

            // Styles are appended in the order they appear, so the first item is the first Style
            // element, not necessarily the one whose IsDefault is true.
            this.FStyle.Add( style );
          }
          else if( CI.NodeName == "Dimension" ) {
            dimension = new global::Internal.T_WMTSDimension();

            try {
              dimension.Parse( CI );
            } catch( System.Exception ) {
              object obj = dimension as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); dimension = (Internal.T_WMTSDimension)obj ;
            }

            this.FDimensions.Add( dimension );
          }
          else if( CI.NodeName == "Format" ) {
            // Each Format element adds one entry, and repeats are kept.
            this.FFormats.Add( CI.Text );
          }
          else if( CI.NodeName == "InfoFormat" ) {
            this.FInfoFormats.Add( CI.Text );
          }
          else if( CI.NodeName == "TileMatrixSetLink" ) {
            link = new global::Internal.T_WMTSTileMatrixSetLink();

            try {
              link.Parse( CI );
            } catch( System.Exception ) {
              object obj = link as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); link = (Internal.T_WMTSTileMatrixSetLink)obj ;
            }

            this.FTileMatrixSetLink.Add( link );
          }
          else if( CI.NodeName == "ResourceURL" ) {
            // Either attribute, when missing, reaches the concatenation as whatever VarToString
            // makes of Unassigned, and the '|' separator is still written.
            this.FResourceURL.Add( LorlaRel.RTL.__Global.VarToString( this.GetAttribute( CI, "format" ) ) + "|" + LorlaRel.RTL.__Global.VarToString( this.GetAttribute( CI, "template" ) ) );
          }
          i++;
        } while (i != count);
      }
    }

    /// <summary>
    /// Builds a readable summary of the layer's identifier, title, abstract, formats and tile
    /// matrix set names, with lines joined by CR LF. For example, a layer "roads" with formats
    /// image/png and image/jpeg and one link to "EPSG:3857" ends with "Formats : image/png
    /// image/jpeg \r\nTileMatrixSet : EPSG:3857 ".
    /// </summary>
    public string GetInfo() {
      Internal.T_WMTSLayer layer = this ;
      int idx ;
      string result ;

      result = "Id : "       + layer.Identifier     +
               "\r\nTitle : "    + layer.Title    +
               "\r\nAbstract : "      + layer.Abstract +
               "\r\nFormats : " ;

      // Each format is followed by a single space, so a non-empty list leaves a trailing space.
      int count = layer.Formats.Count - 1 ;
      idx = 0;
      if( idx <= count ) {
        count++;
        do {
          result += layer.Formats[idx] + " ";
          idx++;
        } while (idx != count);
      }

      // TileMatrixSet
      result += "\r\nTileMatrixSet : " ;
      // Only the TileMatrixSet identifier of each link is listed, followed by a space. Any limits
      // stored in the links do not appear in the text.
      LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixSetLink> links = layer.TileMatrixSetLink ;
      if( links != null) {
       System.Collections.Generic.List<Internal.T_WMTSTileMatrixSetLink>.Enumerator enumerator = links.GetEnumerator();

       try {
         while( enumerator.MoveNext() ) {
           Internal.T_WMTSTileMatrixSetLink link = enumerator.Current;
           result += link.TileMatrixSet + " " ;
         }

       } finally {
         enumerator.Dispose();
      }
    }

      return result ;
    }

      public string Identifier {
        get {
          return this.FIdentifier;
        }
      }
      public string Title {
        get {
          return this.FTitle;
        }
      }
      public string Abstract {
        get {
          return this.FAbstract;
        }
      }
      public LorlaRel.RENNORIX.DRAROVEL_Extent WGS84BoundingBox {
        get {
          return this.FWGS84BoundingBox;
        }
      }
      public LorlaRel.RENNORIX.DRAROVEL_Extent BoundingBox {
        get {
          return this.FBoundingBox;
        }
      }

    public LorlaRel.RTL.TStringList Formats {
      get {
        return this.FFormats ;
      }
    }

    public LorlaRel.RTL.TStringList InfoFormats {
      get {
        return this.FInfoFormats ;
      }
    }

    public LorlaRel.RTL.TStringList ResourceURL {
      get {
        return this.FResourceURL;
      }
    }

    public LorlaRel.RTL.TList<Internal.T_WMTSStyle> Style {
      get {
        return this.FStyle;
      }
    }
    public LorlaRel.RTL.TList<Internal.T_WMTSTileMatrixSetLink> TileMatrixSetLink {
      get {
        return this.FTileMatrixSetLink;
      }
    }
    public LorlaRel.RTL.TList<Internal.T_WMTSDimension> Dimensions {
      get {
        return this.FDimensions;
      }
    }
  }


  /// <summary>
  /// One zoom level of a tile matrix set: its identifier and labels, scale denominator, top-left
  /// corner, tile size in pixels, and matrix size in tiles.
  /// </summary>
  internal class T_WMTSTileMatrix : Internal.T_WMTSItem {
    private string FIdentifier ;
    private string FTitle ;
    private string FAbstract ;
    private double FScaleDenominator ;

    /// <summary>
    /// Left at its default value unless a TopLeftCorner element with exactly two space-separated
    /// numbers is found.
    /// </summary>
    private LorlaRel.RENNORIX.DRAROVEL_Point FTopLeftCorner             ;

    private int FTileWidth ;
    private int FTileHeight ;
    private uint FMatrixWidth;
    private uint FMatrixHeight;



    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;


      int i ;
      LorlaRel.XML.IXMLNode CI ;
      LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];
          if( CI.NodeName == "ows:Identifier" ) {
            this.FIdentifier = CI.Text                                   ;
          } else if( CI.NodeName == "ows:Title" ) {
              this.FTitle = CI.Text                                   ;
          } else if( CI.NodeName == "ows:Abstract" ) {
            this.FAbstract = CI.Text                                   ;
          } else if( CI.NodeName == "ScaleDenominator" ) {
            // DotStrToFloat is used for the scale and the corner, so these numbers are read with a
            // dot as the decimal separator.
            this.FScaleDenominator   = LorlaRel.RTL.__Global.DotStrToFloat( CI.Text )               ;
          } else if( CI.NodeName == "TopLeftCorner" ) {
            tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            try {
              // For example, "-20037508.34 20037508.34" splits into two parts and sets X and Y.
              // Any other number of parts leaves the corner unchanged.
              tokenizer.Execute( CI.Text, new char[] { ' ' } );
                if( tokenizer.Result.Count == 2 ) {
                this.FTopLeftCorner.X = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] );
                this.FTopLeftCorner.Y = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] );
              }
            } finally {
              object obj = tokenizer as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)obj ;
          }
          } else if( CI.NodeName == "TileWidth" ) {
            this.FTileWidth = LorlaRel.RTL.__Global.StrToInt( CI.Text )                   ;
          } else if( CI.NodeName == "TileHeight" ) {
            this.FTileHeight = LorlaRel.RTL.__Global.StrToInt( CI.Text )                   ;
          } else if( CI.NodeName == "MatrixWidth" ) {
            // The size is parsed as a 64-bit integer and then cast to uint. In the default
            // unchecked context the cast keeps the low 32 bits, so "-1" becomes 4294967295.
            this.FMatrixWidth = (uint)LorlaRel.RTL.__Global.StrToInt64( CI.Text )             ;
          } else if( CI.NodeName == "MatrixHeight" ) {
            this.FMatrixHeight = (uint)LorlaRel.RTL.__Global.StrToInt64( CI.Text )             ;
          }

          i++;
        } while (i != count);
      }
    }

    public string Identifier {
      get {
        return this.FIdentifier;
      }
    }
    public string Title {
      get {
        return this.FTitle;
      }
    }
    public string Abstract {
      get {
        return this.FAbstract;
      }
    }
    public double ScaleDenominator {
      get {
        return this.FScaleDenominator;
      }
    }
    public LorlaRel.RENNORIX.DRAROVEL_Point TopLeftCorner {
      get {
        return this.FTopLeftCorner;
      }
    }
    public int TileWidth {
      get {
        return this.FTileWidth;
      }
    }
    public int TileHeight {
      get {
        return this.FTileHeight;
      }
    }
    public uint MatrixWidth {
      get {
        return this.FMatrixWidth;
      }
    }
    public uint MatrixHeight {
      get {
        return this.FMatrixHeight;
      }
    }
  }


  /// <summary>
  /// A named tile matrix set with its coordinate reference system and its zoom levels, each parsed
  /// into a T_WMTSTileMatrix.
  /// </summary>
  internal class T_WMTSTileMatrixSet : Internal.T_WMTSItem {
    private string FIdentifier ;
    private string FTitle ;
    private string FAbstract ;
    private string FSupportedCRS ;
    private LorlaRel.RTL.TList<Internal.T_WMTSTileMatrix> FTileMatrices ;


    public T_WMTSTileMatrixSet() {
      this.FTileMatrices = new LorlaRel.RTL.TList<Internal.T_WMTSTileMatrix>();
    }

    public void Parse( LorlaRel.XML.IXMLNode _node
                     ) {
      if( _node == null )
        return ;


      int i ;
      LorlaRel.XML.IXMLNode CI ;
      Internal.T_WMTSTileMatrix matrix ;
      int count = _node.ChildNodes.Count - 1 ;
      i = 0;
      if( i <= count ) {
        count++;
        do {
          CI = _node.ChildNodes[i];

          if( CI.NodeName == "ows:Identifier" ) {
            this.FIdentifier = CI.Text ;
          } else
          if( CI.NodeName == "ows:Title" ) {
            this.FTitle = CI.Text ;
          } else
          if( CI.NodeName == "ows:Abstract" ) {
            this.FAbstract = CI.Text ;
          } else
          if( CI.NodeName == "ows:SupportedCRS" ) {
            // SupportedCRS keeps the element text exactly as written, with no parsing or checking.
            this.FSupportedCRS = CI.Text ;
          } else
          if( CI.NodeName == "TileMatrix" ) {
            // Each TileMatrix child is parsed into a new object and added only if Parse returns.
            // One that throws is freed and skipped, so the list keeps the surviving levels in
            // document order.
            matrix = new global::Internal.T_WMTSTileMatrix();
            try {
              matrix.Parse( CI );
              this.FTileMatrices.Add( matrix );
            } catch( System.Exception ) {
              object obj = matrix as object ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ); matrix = (Internal.T_WMTSTileMatrix)obj ;
            }
          }

          i++;
        } while (i != count);
      }
    }


    public string Identifier {
      get {
        return this.FIdentifier;
      }
    }
    public string Title {
      get {
        return this.FTitle;
      }
    }
    public string Abstract {
      get {
        return this.FAbstract;
      }
    }
    public string SupportedCRS {
      get {
        return this.FSupportedCRS;
      }
    }

    public LorlaRel.RTL.TList<global::Internal.T_WMTSTileMatrix> TileMatrices {
      get {
        return this.FTileMatrices ;
      }
    }
  }



}
