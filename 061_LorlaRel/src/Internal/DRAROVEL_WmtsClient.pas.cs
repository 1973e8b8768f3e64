using System;
using System.IO;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.XML;
using static LorlaRel.RTL.__Global;

namespace Internal
{
	/// <summary>
	/// WMTS operations metadata.
	/// </summary>
	internal class DRAROVEL_WmtsClientOperationsMetadata : T_WMTSItem
	{
		/// <summary>
		/// Operation metadata list.
		/// </summary>
		internal TDictionary<String, TList<T_WMTSOperationDCP>> FOperations;

		/// <summary>
		/// Creates instance of DRAROVEL_WmtsClientOperationsMetadata.
		/// </summary>
		public DRAROVEL_WmtsClientOperationsMetadata( )
			:base()	
		{
			// Operation names are looked up case-insensitively, so "GetTile" and "gettile" refer
			// to the same entry.
			FOperations = new TDictionary<String, TList<T_WMTSOperationDCP>>( StringComparer.OrdinalIgnoreCase ) ;
		}

		/// <summary>
		///   XML reading.
		/// </summary>
		/// <param name="_node">
		///   XML nodes
		/// </param>
		public void ReadXML ( IXMLNode _node)
		{
			if ( _node == null )
				return;
			for ( int _io = 0; ( _io <= _node.ChildNodes.Count - 1 ); _io++ )
			{
				var _opNode = _node.ChildNodes[ _io ];
				if ( _opNode.NodeName != "ows:Operation" )
					continue;
				var _name = VarToString( GetAttribute( _opNode, "name" ) ) ;
				// Assumes every ows:Operation has DCP/HTTP; when a named child is missing the
				// lookup result is used directly and the whole read can fail.
				var _http = _opNode.ChildNodes[ "ows:DCP" ].ChildNodes[ "ows:HTTP" ];
				TList<T_WMTSOperationDCP> _linkList;
				_linkList = new TList<T_WMTSOperationDCP>();
				for ( int _iu = 0; ( _iu <= _http.ChildNodes.Count - 1 ); _iu++ )
				{
					var _gtGet = _http.ChildNodes[ _iu ];
					if ( _gtGet.NodeType != TNodeType.ntElement )
						continue;
					T_WMTSOperationDCP _metadata = new T_WMTSOperationDCP();
					// An endpoint without a Constraint/AllowedValues/Value chain throws here, and
					// only that endpoint is dropped; the operation still gets its list, which can
					// be empty.
					try
					{
						_metadata.Href = VarToString( GetAttribute( _gtGet, "xlink:href" ) ) ;
						_metadata.Constraint = _gtGet.ChildNodes[ "ows:Constraint" ].ChildNodes[ "ows:AllowedValues" ].ChildNodes[ "ows:Value" ].Text ;
						_linkList.Add( _metadata );
					}
					catch (	Exception )
					{
						_metadata = default( T_WMTSOperationDCP );
					}
				}
				// Dictionary Add fails on a repeated operation name, compared case-insensitively,
				// so the exception leaves this method and the remaining operations are not read.
				FOperations.Add( _name, _linkList );
			}
		}

		/// <summary>
		///   Available operations
		/// </summary>
		public TDictionary<String, TList<T_WMTSOperationDCP>> Operations( )
		{
			return FOperations;
		}
	}

	/// <summary>
	/// WMTS Dimension.
	/// </summary>
	internal class DRAROVEL_WmtsClientDimension : T_WMTSItem
	{
		/// <summary>
		/// Layer Identifier.
		/// </summary>
		internal String FIdentifier;

		/// <summary>
		/// Layer title.
		/// </summary>
		internal String FTitle;

		/// <summary>
		/// Layer abstract.
		/// </summary>
		internal String FAbstract;

		/// <summary>
		/// Layer UOM.
		/// </summary>
		internal String FUOM;

		/// <summary>
		/// Unit Symbol.
		/// </summary>
		internal String FUnitSymbol;

		/// <summary>
		/// Default value.
		/// </summary>
		internal String FDefaultValue;

		/// <summary>
		/// Is current.
		/// </summary>
		internal bool FCurrent;

		/// <summary>
		/// Resource item.
		/// </summary>
		internal TStringList FValues;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientDimension ()
			:base()
		{
			FValues = new TStringList();
		}

		/// <summary>
		/// Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _dim = _node.ChildNodes[ _iu ];
				if ( _dim.NodeName == "ows:Identifier" )
					FIdentifier	= _dim.Text ;
				else if ( _dim.NodeName == "ows:Title" )
					FTitle	= _dim.Text ;
				else if ( _dim.NodeName == "ows:Abstract" )
					FAbstract	= _dim.Text ;
				else if ( _dim.NodeName == "Default" )
					FDefaultValue	= _dim.Text ;
				else if ( _dim.NodeName == "UOM" )
					FUOM	= _dim.Text ;
				else if ( _dim.NodeName == "unitSymbol" )
					FUnitSymbol	= _dim.Text ;
				else if ( _dim.NodeName == "current" )
					FCurrent	= ( _dim.Text == "true" ) ;
				else if ( _dim.NodeName == "Value" )
					FValues.Add( _dim.Text ) ;
			}
		}

		/// <summary>
		/// Layer Identifier.
		/// </summary>
		public String Identifier
		{
			get
			{
				return FIdentifier ;
			}
		}

		/// <summary>
		/// Layer title.
		/// </summary>
		public String Title
		{
			get
			{
				return FTitle ;
			}
		}

		/// <summary>
		/// Layer abstract.
		/// </summary>
		public String Abstract
		{
			get
			{
				return FAbstract ;
			}
		}

		/// <summary>
		/// Layer UOM.
		/// </summary>
		public String UOM
		{
			get
			{
				return FUOM ;
			}
		}

		/// <summary>
		/// Unit Symbol.
		/// </summary>
		public String UnitSymbol
		{
			get
			{
				return FUnitSymbol ;
			}
		}
	
		/// <summary>
		/// Default value.
		/// </summary>
		public String DefaultValue
		{
			get
			{
				return FDefaultValue;
			}
		}

		/// <summary>
		/// Is current.
		/// </summary>
		public bool Current
		{
			get
			{
				return FCurrent;
			}
		}

		/// <summary>
		/// Resource item.
		/// </summary>
		public TStringList Values
		{
			get
			{
				return FValues;
			}
		}
	}

	/// <summary>
	/// WMTS legend.
	/// </summary>
	internal class DRAROVEL_WmtsClientLegend : T_WMTSItem
	{
		/// <summary>
		/// Legend Format.
		/// </summary>
		internal String FFormat;

		/// <summary>
		/// Legend Template URl.
		/// </summary>
		internal String FTemplateURL;

		/// <summary>
		/// Min Scale.
		/// </summary>
		internal double FMinScale;

		/// <summary>
		/// Max Scale.
		/// </summary>
		internal double FMaxScale;

		/// <summary>
		/// Image width.
		/// </summary>
		internal int FWidth;

		/// <summary>
		/// Image height.
		/// </summary>
		internal int FHeight;

		/// <summary>
		/// Read data XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			FFormat = VarToString( GetAttribute( _node, "format" ) ) ;
			FTemplateURL = VarToString( GetAttribute( _node, "xlink:href" ) ) ;
			// A missing attribute is passed through the Var conversions unchecked, so an absent
			// scale or size may throw; the style reader catches that and keeps a null legend.
			FMinScale = VarToDouble( GetAttribute( _node, "minScale" ) ) ;
			FMaxScale = VarToDouble( GetAttribute( _node, "maxScale" ) ) ;
			FWidth = VarToInt32( GetAttribute( _node, "width" ) ) ;
			FHeight = VarToInt32( GetAttribute( _node, "height" ) ) ;
		}

		/// <summary>
		/// Legend Template URl.
		/// </summary>
		public String TemplateURL( )
		{
			return FTemplateURL ;
		}
	}

	/// <summary>
	/// WMTS Style.
	/// </summary>
	internal class DRAROVEL_WmtsClientStyle : T_WMTSItem
	{
		/// <summary>
		/// Style Identifier.
		/// </summary>
		internal String FIdentifier;

		/// <summary>
		/// Style title.
		/// </summary>
		internal String FTitle;

		/// <summary>
		/// Style abstract.
		/// </summary>
		internal String FAbstract;

		/// <summary>
		/// Is default style.
		/// </summary>
		internal bool FDefault;

		/// <summary>
		/// Style item.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientLegend> FLegends;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientStyle()
			:base()
		{
			FLegends = new TList< DRAROVEL_WmtsClientLegend >();
		}

		/// <summary>
		///  Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			// Only the exact lowercase text "true" marks the default style; "1" or "TRUE" leave it
			// false.
			FDefault = ( VarToString( GetAttribute( _node, "isDefault" ) ) ==  "true" ) ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _style = _node.ChildNodes[ _iu ];
				if ( _style.NodeName == "ows:Identifier" )
					FIdentifier	= _style.Text ;
				else if ( _style.NodeName == "ows:Title" )
					FTitle	= _style.Text ;
				else if ( _style.NodeName == "ows:Abstract" )
					FAbstract	= _style.Text ;
				else if ( _style.NodeName == "LegendURL" )
				{
					DRAROVEL_WmtsClientLegend _legend = new DRAROVEL_WmtsClientLegend();
					try
					{
						_legend.ReadXML( _style );
					}
					catch (	Exception )
					{
						_legend.Dispose(); _legend = default( DRAROVEL_WmtsClientLegend );
					}
					// Added even when reading failed, in which case the entry is null after the
					// catch, so consumers of Legends must allow null items.
					FLegends.Add( _legend );
				}
			}
		}

		/// <summary>
		/// Style Identifier.
		/// </summary>
		public String Identifier
		{
			get
			{
				return FIdentifier;
			}
		}
	
		/// <summary>
		/// Style title.
		/// </summary>
		public String Title
		{
			get
			{
				return FTitle;
			}
		}

		/// <summary>
		/// Style abstract.
		/// </summary>
		public String Abstract
		{
			get
			{
				return FAbstract;
			}
		}

		/// <summary>
		/// Is default style.
		/// </summary>
		public bool Default
		{
			get
			{
				return FDefault;
			}
		}

		/// <summary>
		/// Style item.
		/// </summary>
		public TList<DRAROVEL_WmtsClientLegend> Legends
		{
			get
			{
				return FLegends;
			}
		}
	}

	/// <summary>
	/// WMTS Matrix limits.
	/// </summary>
	internal class DRAROVEL_WmtsClientTileMatrixLimits : T_WMTSItem
	{
		/// <summary>
		/// Matrix identifier.
		/// </summary>
		internal String FTileMatrix;

		/// <summary>
		/// Minimum tile row.
		/// </summary>
		internal int FMinTileRow;

		/// <summary>
		/// Maximum tile row.
		/// </summary>
		internal int FMaxTileRow;

		/// <summary>
		/// Minimum tile column.
		/// </summary>
		internal int FMinTileCol;

		/// <summary>
		/// Maximum tile column.
		/// </summary>
		internal int FMaxTileCol;

		/// <summary>
		/// Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _min = _node.ChildNodes[ _iu ];
				if ( _min.NodeName == "TileMatrix" )
					FTileMatrix = _min.Text ;
				else if ( _min.NodeName == "MinTileRow" )
					FMinTileRow = StrToInt( _min.Text ) ;
				else if ( _min.NodeName == "MaxTileRow" )
					FMaxTileRow = StrToInt( _min.Text ) ;
				else if ( _min.NodeName == "MinTileCol" )
					FMinTileCol = StrToInt( _min.Text ) ;
				else if ( _min.NodeName == "MaxTileCol" )
					FMaxTileCol = StrToInt( _min.Text ) ;
			}
		}

		/// <summary>
		///  Matrix identifier.
		/// </summary>
		public String TileMatrix
		{
			get
			{
				return FTileMatrix ;
			}
		}

		/// <summary>
		/// Minimum tile row.
		/// </summary>
		public int MinTileRow
		{
			get
			{
				return FMinTileRow ;
			}
		}

		/// <summary>
		/// Maximum tile row.
		/// </summary>
		public int MaxTileRow
		{
			get
			{
				return FMaxTileRow ;
			}
		}

		/// <summary>
		/// Minimum tile column.
		/// </summary>
		public int MinTileCol
		{
			get
			{
				return FMinTileCol ;
			}
		}

		/// <summary>
		/// Maximum tile column.
		/// </summary>
		public int MaxTileCol
		{
			get
			{
				return FMaxTileCol ;
			}
		}
	}

	/// <summary>
	/// WMTS link.
	/// </summary>
	internal class DRAROVEL_WmtsClientTileMatrixSetLink : T_WMTSItem
	{
       
		/// <summary>
		/// TileMatrixSet.
		/// </summary>
		internal String FTileMatrixSet;

		/// <summary>
		/// TileMatrixSetLimits.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientTileMatrixLimits > FTileMatrixSetLimits;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientTileMatrixSetLink()
			:base()
		{
			FTileMatrixSetLimits = new TList<DRAROVEL_WmtsClientTileMatrixLimits >();
		}

		/// <summary>
		/// Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{	
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _tms = _node.ChildNodes[ _iu ];
				if ( _tms.NodeName == "TileMatrixSet" )
					FTileMatrixSet = _tms.Text ;
				else if ( _tms.NodeName == "TileMatrixSetLimits" )
				{
					for ( int __iu = 0; ( __iu <= _tms.ChildNodes.Count - 1 ); __iu++ )
					{
						var _mls = _tms.ChildNodes[ __iu ];
						if ( _mls.NodeName == "TileMatrixLimits" )
						{
							DRAROVEL_WmtsClientTileMatrixLimits _tmlimit = new DRAROVEL_WmtsClientTileMatrixLimits ();
							try
							{
								_tmlimit.ReadXML( _mls );
								// Added only after a successful read, so one limit block with
								// non-numeric text is skipped while the others are kept.
								FTileMatrixSetLimits.Add( _tmlimit );
							}
							catch (	Exception )
							{
								_tmlimit.Dispose(); _tmlimit = default( DRAROVEL_WmtsClientTileMatrixLimits );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// TileMatrixSet.
		/// </summary>
		public String TileMatrixSet
		{
			get
			{
				return FTileMatrixSet;
			}
		}

		/// <summary>
		/// TileMatrixSetLimits.
		/// </summary>
		public TList<DRAROVEL_WmtsClientTileMatrixLimits> TileMatrixSetLimits( )
		{
			return FTileMatrixSetLimits;
		}
	}

	/// <summary>
	/// WMTS Layer.
	/// </summary>
	internal class DRAROVEL_WmtsClientLayer : T_WMTSItem
	{
		/// <summary>
		/// Layer Identifier.
		/// </summary>
		internal String FIdentifier;

		/// <summary>
		/// Layer title.
		/// </summary>
		internal String FTitle;

		/// <summary>
		/// Layer abstract.
		/// </summary>
		internal String FAbstract;

		/// <summary>
		/// WGS84BoundingBox.
		/// </summary>
		internal DRAROVEL_Extent FWGS84BoundingBox;

		/// <summary>
		/// BoundingBox.
		/// </summary>
		internal DRAROVEL_Extent FBoundingBox;

		/// <summary>
		/// Available formats.
		/// </summary>
		internal TStringList FFormats;

		/// <summary>
		/// Available formats (for GetFeatureInfo).
		/// </summary>
		internal TStringList FInfoFormats;

		/// <summary>
		/// Resource item.
		/// </summary>
		internal TStringList FResourceURL;

		/// <summary>
		/// Style reference.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientStyle > FStyle;
       
		/// <summary>
		/// TileMatrixSetLink reference.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientTileMatrixSetLink > FTileMatrixSetLink;

		/// <summary>
		/// Dimensions reference.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientDimension > FDimensions;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientLayer()
			:base()
		{
			FFormats = new TStringList();
			FInfoFormats = new TStringList();
			FResourceURL = new TStringList();
			FTileMatrixSetLink = new TList<DRAROVEL_WmtsClientTileMatrixSetLink >();
			FStyle = new TList< DRAROVEL_WmtsClientStyle >();
			FDimensions = new TList<DRAROVEL_WmtsClientDimension >();
			// Both extents start as GisNoWorld so a layer without bounding boxes can be told apart
			// from one that has them.
			FWGS84BoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
			FBoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
		}

		/// <summary>
		/// Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _l = _node.ChildNodes[ _iu ];
				if ( _l.NodeName == "ows:Identifier" )
					FIdentifier	= _l.Text ;
				else if ( _l.NodeName == "ows:Title" )
					FTitle	= _l.Text ;
				else if ( _l.NodeName == "ows:Abstract" )
					FAbstract	= _l.Text ;
				else if ( _l.NodeName == "ows:WGS84BoundingBox" )
				{
					DRAROVEL_Tokenizer _tkn = new DRAROVEL_Tokenizer();
					try
					{
						// Corners are split on a single space and applied only when exactly two
						// tokens result; otherwise that corner keeps its GisNoWorld value, so a
						// malformed corner leaves a half-set extent.
						_tkn.Execute( GetNodeText( _l, "ows:LowerCorner" ), new[]{ ' ' } ) ;
						if ( _tkn.Result.Count == 2 )
						{
							FWGS84BoundingBox.XMin = DotStrToFloat( _tkn.Result[ 0 ] );
							FWGS84BoundingBox.YMin = DotStrToFloat( _tkn.Result[ 1 ] );
						}
						_tkn.Execute( GetNodeText( _l, "ows:UpperCorner" ), new[]{ ' ' } ) ;
						if ( _tkn.Result.Count == 2 )
						{
							FWGS84BoundingBox.XMax = DotStrToFloat( _tkn.Result[ 0 ] );
							FWGS84BoundingBox.YMax = DotStrToFloat( _tkn.Result[ 1 ] );
						}
					}
					finally
					{
						LorlaRel.RTL.__Global.FreeObject( ref _tkn );
					}
				}
				else if ( _l.NodeName == "ows:BoundingBox" )
				{
					DRAROVEL_Tokenizer _tkn = new DRAROVEL_Tokenizer();
					try
					{
						_tkn.Execute( GetNodeText( _l, "ows:LowerCorner" ), new[]{ ' ' } ) ;
						if ( _tkn.Result.Count == 2 )
						{
							FBoundingBox.XMin = DotStrToFloat( _tkn.Result[ 0 ] );
							FBoundingBox.YMin = DotStrToFloat( _tkn.Result[ 1 ] );
						}
						_tkn.Execute( GetNodeText( _l, "ows:UpperCorner" ), new[]{ ' ' } ) ;
						if ( _tkn.Result.Count == 2 )
						{
							FBoundingBox.XMax = DotStrToFloat( _tkn.Result[ 0 ] );
							FBoundingBox.YMax = DotStrToFloat( _tkn.Result[ 1 ] );
						}
					}
					finally
					{
						LorlaRel.RTL.__Global.FreeObject( ref _tkn );
					}
				}
				else if ( _l.NodeName == "Style" )
				{
					DRAROVEL_WmtsClientStyle _style = new DRAROVEL_WmtsClientStyle();
					try
					{
						_style.ReadXML( _l );
					}
					catch (	Exception )
					{
						_style.Dispose(); _style = default( DRAROVEL_WmtsClientStyle );
					}
					// As with legends, a style that failed to read is added as a null entry,
					// keeping the list in document order.
					FStyle.Add( _style );
				}
				else if ( _l.NodeName == "Dimension" )
				{
					DRAROVEL_WmtsClientDimension _dimension = new DRAROVEL_WmtsClientDimension();
					try
					{
						_dimension.ReadXML( _l );
					}
					catch (	Exception )
					{
						_dimension.Dispose(); _dimension = default( DRAROVEL_WmtsClientDimension );
					}
					// A failed dimension is still added, as null.
					FDimensions.Add( _dimension );
				}
				else if ( _l.NodeName == "Format" )
					FFormats.Add( _l.Text ) ;
				else if ( _l.NodeName == "InfoFormat" )
					FInfoFormats.Add( _l.Text ) ;
				else if ( _l.NodeName == "TileMatrixSetLink" )
				{
					DRAROVEL_WmtsClientTileMatrixSetLink _tmsetlink = new DRAROVEL_WmtsClientTileMatrixSetLink ();
					try
					{
						_tmsetlink.ReadXML( _l );
					}
					catch (	Exception )
					{
						_tmsetlink.Dispose(); _tmsetlink = default( DRAROVEL_WmtsClientTileMatrixSetLink );
					}
					// A failed link is still added, as null; AsText dereferences each entry and
					// would then fail.
					FTileMatrixSetLink.Add( _tmsetlink );
				}
				else if ( _l.NodeName == "ResourceURL" )
				{
					// Stored as "format|template", for example
					// "image/png|{TileMatrix}/{TileRow}/{TileCol}.png"; readers must split on the
					// first '|' to separate the two parts.
					FResourceURL.Add( VarToString( GetAttribute( _l, "format" ) ) + "|" + VarToString( GetAttribute( _l, "template" ) ) ) ;
				}
			}
		}

		public String AsText( )
		{
			// Multi-line summary for display; Formats and matrix set names are each followed by a
			// space, leaving a trailing one.
			var _result = "Id : " + Identifier
			              + "\r\nTitle : " + Title
			              + "\r\nAbstract : " + Abstract
			              + "\r\nFormats : "
			              ;
			for ( int _iu = 0; ( _iu <= Formats( ).Count - 1 ); _iu++ )
				_result = _result + Formats( )[ _iu ]
				                  + " "
				                  ;
			_result += "\r\nTileMatrixSet : "
			           ;
			foreach ( var _tms in TileMatrixSetLink )
				_result = _result + _tms.TileMatrixSet
				                  + " "
				                  ;
			return _result ;
		}
		
		/// <summary>
		/// Layer Identifier.
		/// </summary>
		public String Identifier
		{
			get
			{
				return FIdentifier;
			}
		}
		
		/// <summary>
		/// Layer title.
		/// </summary>
		public String Title
		{
			get
			{
				return FTitle;
			}
		}
		
		/// <summary>
		/// Layer abstract.
		/// </summary>
		public String Abstract
		{
			get
			{
				return FAbstract;
			}
		}
		
		/// <summary>
		/// WGS84BoundingBox.
		/// </summary>
		public DRAROVEL_Extent WGS84BoundingBox
		{
			get
			{
				return FWGS84BoundingBox;
			}
		}
	
		/// <summary>
		/// BoundingBox.
		/// </summary>
		public DRAROVEL_Extent BoundingBox
		{
			get
			{
				return FBoundingBox;
			}
		}
		
		/// <summary>
		/// Available formats.
		/// </summary>
		public TStringList Formats( )
		{
			return FFormats;
		}
		
		/// <summary>
		/// Available formats (for GetFeatureInfo).
		/// </summary>
		public TStringList InfoFormats( )
		{
			return FInfoFormats;
		}

		/// <summary>
		/// Resource item.
		/// </summary>
		public TStringList ResourceURL
		{
			get
			{
				return FResourceURL;
			}
		}

		/// <summary>
		/// Style reference.
		/// </summary>
		public TList<DRAROVEL_WmtsClientStyle> Style
		{
			get
			{
				return FStyle;
			}
		}
           
		/// <summary>
		/// TileMatrixSetLink reference.
		/// </summary>
		public TList<DRAROVEL_WmtsClientTileMatrixSetLink> TileMatrixSetLink
		{
			get
			{
				return FTileMatrixSetLink;
			}
		}

		/// <summary>
		/// Dimensions reference.
		/// </summary>
		public TList<DRAROVEL_WmtsClientDimension> Dimensions( )
		{
			return FDimensions;
		}
	}
    
	/// <summary>
	/// TileMatrix.
	/// </summary>
	internal class DRAROVEL_WmtsClientTileMatrix : T_WMTSItem
	{
		/// <summary>
		/// Matrix identifier.
		/// </summary>
		internal String FIdentifier;

		/// <summary>
		/// Matrix title.
		/// </summary>
		internal String FTitle;

		/// <summary>
		/// Matrix abstract.
		/// </summary>
		internal String FAbstract;

		/// <summary>
		/// Scale denominator.
		/// </summary>
		internal double FScaleDenominator;

		/// <summary>
		/// Top left corner.
		/// </summary>
		internal DRAROVEL_Point FTopLeftCorner;

		/// <summary>
		/// Tile width.
		/// </summary>
		internal int FTileWidth;

		/// <summary>
		/// Tile height.
		/// </summary>
		internal int FTileHeight;

		/// <summary>
		/// Matrix width.
		/// </summary>
		internal uint FMatrixWidth;

		/// <summary>
		/// Matrix Height.
		/// </summary>
		internal uint FMatrixHeight;

		/// <summary>
		/// Read tile matrix XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _tm = _node.ChildNodes[ _iu ];
				if ( _tm.NodeName == "ows:Identifier" )
					FIdentifier	= _tm.Text ;
				else if ( _tm.NodeName == "ows:Title" )
					FTitle	= _tm.Text ;
				else if ( _tm.NodeName == "ows:Abstract" )
					FAbstract	= _tm.Text ;
				else if ( _tm.NodeName == "ScaleDenominator" )
					FScaleDenominator	= DotStrToFloat( _tm.Text ) ;
				else if ( _tm.NodeName == "TopLeftCorner" )
				{
					DRAROVEL_Tokenizer _tkn = new DRAROVEL_Tokenizer();
					try
					{
						_tkn.Execute( _tm.Text, new[]{ ' ' } ) ;
						// A corner that does not split into exactly two values leaves the default
						// point, which is not flagged as missing.
						if ( _tkn.Result.Count == 2 )
						{
							FTopLeftCorner.X = DotStrToFloat( _tkn.Result[ 0 ] );
							FTopLeftCorner.Y = DotStrToFloat( _tkn.Result[ 1 ] );
						}
					}
					finally
					{
						LorlaRel.RTL.__Global.FreeObject( ref _tkn );
					}
				}
				else if ( _tm.NodeName == "TileWidth" )
					FTileWidth = StrToInt( _tm.Text ) ;
				else if ( _tm.NodeName == "TileHeight" )
					FTileHeight = StrToInt( _tm.Text ) ;
				else if ( _tm.NodeName == "MatrixWidth" )
					FMatrixWidth = ( uint )StrToInt64( _tm.Text ) ;
				else if ( _tm.NodeName == "MatrixHeight" )
					FMatrixHeight = ( uint )StrToInt64( _tm.Text ) ;
			}
		}
		
		/// <summary>
		/// Matrix identifier.
		/// </summary>
		public String Identifier
		{
			get
			{
				return FIdentifier;
			}
		}
		
		/// <summary>
		/// Matrix title.
		/// </summary>
		public String Title
		{
			get
			{
				return FTitle;
			}
		}
		
		/// <summary>
		/// Matrix abstract.
		/// </summary>
		public String Abstract
		{
			get
			{
				return FAbstract;
			}
		}
		
		/// <summary>
		/// Scale denominator.
		/// </summary>
		public double ScaleDenominator
		{
			get
			{
				return FScaleDenominator;
			}
		}
		
		/// <summary>
		/// Top left corner.
		/// </summary>
		public DRAROVEL_Point TopLeftCorner
		{
			get
			{
				return FTopLeftCorner;
			}
		}
		
		/// <summary>
		/// Tile width.
		/// </summary>
		public int TileWidth
		{
			get
			{
				return FTileWidth;
			}
		}
		
		/// <summary>
		/// Tile height.
		/// </summary>
		public int TileHeight
		{
			get
			{
				return FTileHeight;
			}
		}
		
		/// <summary>
		/// Matrix width.
		/// </summary>
		public uint MatrixWidth
		{
			get
			{
				return FMatrixWidth;
			}
		}
		
		/// <summary>
		/// Matrix Height.
		/// </summary>
		public uint MatrixHeight
		{
			get
			{
				return FMatrixHeight;
			}
		}
	}

	/// <summary>
	/// WMTS matrix tile set.
	/// </summary>
	internal class DRAROVEL_WmtsClientTileMatrixSet : T_WMTSItem
	{
		/// <summary>
		/// Matrix Identifier.
		/// </summary>
		internal String FIdentifier;

		/// <summary>
		/// Matrix title.
		/// </summary>
		internal String FTitle;

		/// <summary>
		/// Matrix abstract.
		/// </summary>
		internal String FAbstract;

		/// <summary>
		/// Supported CRS.
		/// </summary>
		internal String FSupportedCRS;

		/// <summary>
		/// Matrix collection.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientTileMatrix> FTileMatrix;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientTileMatrixSet()
			:base()
		{
			FTileMatrix = new TList<DRAROVEL_WmtsClientTileMatrix>();
		}

		/// <summary>
		/// Read XML.
		/// </summary>
		/// <param name="_node">
		/// XML Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _tms = _node.ChildNodes[ _iu ];
				if ( _tms.NodeName == "ows:Identifier" )
					FIdentifier	= _tms.Text ;
				else if ( _tms.NodeName == "ows:Title" )
					FTitle	= _tms.Text ;
				else if ( _tms.NodeName == "ows:Abstract" )
					FAbstract	= _tms.Text ;
				else if ( _tms.NodeName == "ows:SupportedCRS" )
					FSupportedCRS	= _tms.Text ;
				else if ( _tms.NodeName == "TileMatrix" )
				{
					DRAROVEL_WmtsClientTileMatrix _tm = new DRAROVEL_WmtsClientTileMatrix();
					try
					{
						_tm.ReadXML( _tms ) ;
						// Added only after a successful read; a matrix with malformed numbers is
						// left out entirely, so indexes in this list may not match positions in
						// the document.
						FTileMatrix.Add( _tm ) ;
					}
					catch (	Exception )
					{
						_tm.Dispose(); _tm = default( DRAROVEL_WmtsClientTileMatrix );
					}
				}
			}
		}

		/// <summary>
		/// Matrix Identifier.
		/// </summary>
		public String Identifier
		{
			get
			{
				return FIdentifier;
			}
		}

		/// <summary>
		/// Matrix title.
		/// </summary>
		public String Title
		{
			get
			{
				return FTitle;
			}
		}

		/// <summary>
		/// Matrix abstract.
		/// </summary>
		public String Abstract
		{
			get
			{
				return FAbstract;
			}
		}

		/// <summary>
		/// Supported CRS.
		/// </summary>
		public String SupportedCRS
		{
			get
			{
				return FSupportedCRS;
			}
		}

		/// <summary>
		/// Matrix collection.
		/// </summary>
		public TList<DRAROVEL_WmtsClientTileMatrix> TileMatrix( )
		{
			return FTileMatrix;
		}
	}

	/// <summary>
	/// WMTS Contents.
	/// </summary>
	internal class DRAROVEL_WmtsClientContents : T_WMTSItem
	{
		/// <summary>
		/// Layer array.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientLayer > FLayers;

		/// <summary>
		///  Matrix Set array.
		/// </summary>
		internal TList<DRAROVEL_WmtsClientTileMatrixSet > FTileMatrixSet;

        /// <summary>
        ///  Create instance of the object.
        /// </summary>
		public DRAROVEL_WmtsClientContents()
			:base()
		{
			FLayers = new TList<DRAROVEL_WmtsClientLayer >();
			FTileMatrixSet = new TList<DRAROVEL_WmtsClientTileMatrixSet >();
		}

		/// <summary>
		/// Read data from XML.
		/// </summary>
		/// <param name="_node">
		/// Xml Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _layer = _node.ChildNodes[ _iu ];
				if ( _layer.NodeName == "Layer" )
				{
					DRAROVEL_WmtsClientLayer _l = new DRAROVEL_WmtsClientLayer();
					try
					{
						_l.ReadXML( _layer ) ;
						// Unlike styles and dimensions, a layer is added only after a successful
						// read, so Layers never holds null entries.
						FLayers.Add( _l ) ;
					}
					catch (	Exception )
					{
						_l.Dispose(); _l = default( DRAROVEL_WmtsClientLayer );
					}
				}
				else if ( _layer.NodeName == "TileMatrixSet" )
				{
					DRAROVEL_WmtsClientTileMatrixSet _tms = new DRAROVEL_WmtsClientTileMatrixSet();
					try
					{
						_tms.ReadXML( _layer ) ;
						FTileMatrixSet.Add( _tms ) ;
					}
					catch (	Exception )
					{
						_tms.Dispose(); _tms = default( DRAROVEL_WmtsClientTileMatrixSet );
					}
				}
			}
		}

		/// <summary>
		/// Layer array.
		/// </summary>
		public TList<DRAROVEL_WmtsClientLayer> Layers
		{
			get
			{
				return FLayers;
			}
		}

		/// <summary>
		///  Matrix Set array.
		/// </summary>
		public TList<DRAROVEL_WmtsClientTileMatrixSet> TileMatrixSet
		{
			get
			{
				return FTileMatrixSet;
			}
		}
	}

	/// <summary>
	/// WMTS Capabilities.
	/// </summary>
	internal class DRAROVEL_WmtsClientCapabilities : T_WMTSItem
	{
		/// <summary>
		/// Service Identification.
		/// </summary>
		internal T_WMTSServiceIdentification FServiceIdentification;

		/// <summary>
		/// Service Provider.
		/// </summary>
		internal T_WMTSServiceProvider FServiceProvider;

		/// <summary>
		/// Operations Metadata.
		/// </summary>
		internal DRAROVEL_WmtsClientOperationsMetadata FOperationsMetadata;
       
		/// <summary>
		/// Contents.
		/// </summary>
		internal DRAROVEL_WmtsClientContents FContents;

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClientCapabilities()
			:base()
		{
			FServiceIdentification = new T_WMTSServiceIdentification();
			FServiceProvider = new T_WMTSServiceProvider();
			FOperationsMetadata = new DRAROVEL_WmtsClientOperationsMetadata();
			FContents = new DRAROVEL_WmtsClientContents();
		}

		/// <summary>
		/// Read client capabilities.
		/// </summary>
		/// <param name="_node">
		/// Xml Node
		/// </param>
		public void ReadXML (IXMLNode _node)
		{
			if ( _node == null )
				return ;
			for ( int _iu = 0; ( _iu <= _node.ChildNodes.Count - 1 ); _iu++ )
			{
				var _c = _node.ChildNodes[ _iu ];
				if ( _c.NodeName == "ows:ServiceIdentification" )
					FServiceIdentification.Parse( _c ) ;
				else if ( _c.NodeName == "ows:ServiceProvider" )
					FServiceProvider.Parse( _c ) ;
				else if ( _c.NodeName == "ows:OperationsMetadata" )
					FOperationsMetadata.ReadXML( _c ) ;
				else if ( _c.NodeName == "Contents" )
					FContents.ReadXML( _c ) ;
			}
		}

		/// <summary>
		/// Service Identification.
		/// </summary>
		public T_WMTSServiceIdentification ServiceIdentification
		{
			get
			{
				return FServiceIdentification;
			}
		}

		/// <summary>
		/// Service Provider.
		/// </summary>
		public T_WMTSServiceProvider ServiceProvider( )
		{
			return FServiceProvider;
		}

		/// <summary>
		/// Operations Metadata.
		/// </summary>
		public DRAROVEL_WmtsClientOperationsMetadata OperationsMetadata
		{
			get
			{
				return FOperationsMetadata;
			}
		}

		/// <summary>
		/// Contents.
		/// </summary>
		public DRAROVEL_WmtsClientContents Contents
		{
			get
			{
				return FContents;
			}
		}
	}

	/// <summary>
	/// DRAROVEL WMTS Client.
	/// </summary>
	internal class DRAROVEL_WmtsClient
	{
		/// <summary>
		///   Xml document.
		/// </summary>
		internal IXMLDocument FXmlDoc;

		/// <summary>
		/// Capabilities.
		/// </summary>
		internal DRAROVEL_WmtsClientCapabilities FCapabilities;

		/// <summary>
		///   UserAgent.
		/// </summary>
		internal String FUserAgent;

		/// <summary>
		///  Referer.
		/// </summary>
		internal String FReferer;

		/// <summary>
		///   UserName.
		/// </summary>
		internal String FUserName;

		/// <summary>
		///   Password.
		/// </summary>
		internal String FPassword;

		/// <summary>
		///   ProxyUrl.
		/// </summary>
		internal String FProxyUrl;

		/// <summary>
		///   TimeOut.
		/// </summary>
		internal int FTimeOut;

		/// <summary>
		///   LastError (if any).
		/// </summary>
		internal String FLastError;

		/// <summary>
		///   Layer item.
		/// </summary>
		internal DRAROVEL_WmtsClientLayer FLayer;

		/// <summary>
		/// Matrix Set item.
		/// </summary>
		internal DRAROVEL_WmtsClientTileMatrixSet FTileMatrixSet;

		/// <summary>
		///   Parse data.
		/// </summary>
		internal void ParseData()
		{
			// A document with no root element leaves the capabilities and LastError unchanged.
			var _doc = FXmlDoc.DocumentElement;
			if ( _doc == null )
				return  ;
			// Root names are compared exactly, prefix included, so a root written as
			// "wmts:Capabilities" matches neither branch and the document is silently ignored with
			// LastError left empty.
			if ( _doc.NodeName == "Capabilities" )
			{
				FCapabilities = new DRAROVEL_WmtsClientCapabilities();
				FCapabilities.ReadXML( _doc ) ;
			}
			else if ( ( _doc.NodeName == "ExceptionReport" )
			          || ( _doc.NodeName == "ServiceExceptionReport" )
			        )
			{
				// Only the first Exception element's first ExceptionText is reported;
				// FCapabilities is left untouched, so it keeps whatever an earlier successful
				// Execute read into it.
				FLastError = Format( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_ERROR ), _doc.ChildNodes[ "Exception" ].ChildNodes[ "ExceptionText" ].Text );
			}
		}

		/// <summary>
		/// Create instance of the object.
		/// </summary>
		public DRAROVEL_WmtsClient()
			:base()
		{
			FXmlDoc = new DRAROVEL_XMLDocument();
			// Whitespace-only text nodes are dropped, so the ChildNodes loops in the reader
			// classes mostly see elements.
			FXmlDoc.ParseOptions = 0;
			FCapabilities = new DRAROVEL_WmtsClientCapabilities();
		}

		/// <summary>
		///   Execute request.
		/// </summary>
		/// <param name="_path">
		///   uri address
		/// </param>
		/// <param name="_stream">
		///   data stream
		/// </param>
		public void Execute (String _path, Stream _stream = null )
		{
			// Cleared up front so LastError reflects only this call; it stays empty on success.
			FLastError = "";
			if ( _stream == null )
			{
				// The placeholder response is replaced by the result of HttpFetch; clearing its
				// Stream first lets the finally block run safely even if HttpFetch throws before
				// assigning.
				DRAROVEL_HttpResponse _response = new DRAROVEL_HttpResponse();
				_response.Stream = null;
				try
				{
					// The 40000 timeout is fixed here, so the TimeOut property has no effect on
					// this fetch. ProxyUrl is prefixed by plain concatenation, so it must end in
					// whatever separator the proxy expects, and a null ProxyUrl simply contributes
					// nothing.
					_response = DRAROVEL_WebUtils.HttpFetch( ProxyUrl + _path, null, null, true, 40000, UserAgent, Referer, UserName, Password, true ) ;
					if ( _response.Status == 200 )
						FXmlDoc.LoadFromStream( _response.Stream, TXMLEncodingType.xetUnknown ) ;
					else
					{
						// Any status other than 200, redirects included, ends the call here
						// without parsing; the message is the response headers followed by the
						// status code in parentheses, for example "... (404)".
						FLastError = Format( "%s (%d)", _response.Headers, _response.Status ) ;
						return  ;
					}
				}
				finally
				{
					// Runs on every path, including the early return for a non-200 status, so the
					// fetched stream is always released once loading is done.
					if ( _response.Stream != null )
						_response.Stream.Dispose();
					_response.Stream = null;
				}
			}
			else
				FXmlDoc.LoadFromStream( _stream, TXMLEncodingType.xetUnknown ) ;
			// Runs for both the fetched and the caller's stream. The caller's stream is not
			// disposed here and stays owned by the caller.
			ParseData() ;
		}

		/// <summary>
		///   UserAgent.
		/// </summary>
		public String UserAgent
		{
			get
			{
				return FUserAgent;
			}
			set
			{
				FUserAgent = value;
			}
		}

		/// <summary>
		///  Referer.
		/// </summary>
		public String Referer
		{
			get
			{
				return FReferer;
			}
			set
			{
				FReferer = value;
			}
		}
		
		/// <summary>
		///   UserName.
		/// </summary>
		public String UserName
		{
			get
			{
				return FUserName;
			}
			set
			{
				FUserName = value;
			}
		}
		
		/// <summary>
		///   Password.
		/// </summary>
		public String Password
		{
			get
			{
				return FPassword;
			}
			set
			{
				FPassword = value;
			}
		}

		/// <summary>
		///   ProxyUrl.
		/// </summary>
		public String ProxyUrl
		{
			get
			{
				return FProxyUrl;
			}
			set
			{
				FProxyUrl = value;
			}
		}

		/// <summary>
		///   TimeOut.
		/// </summary>
		public int TimeOut
		{
			get
			{
				return FTimeOut;
			}
			set
			{
				FTimeOut = value;
			}
		}

		/// <summary>
		///   LastError (if any).
		/// </summary>
		public String LastError( )
		{
			return FLastError;
		}

		/// <summary>
		///   Capabilities.
		/// </summary>
		public DRAROVEL_WmtsClientCapabilities Capabilities
		{
			get
			{
				return FCapabilities;
			}
		}

		/// <summary>
		///   Layer item.
		/// </summary>
		public DRAROVEL_WmtsClientLayer GetLayer( )
		{
			return FLayer;
		}

		/// <summary>
		///   Layer item.
		/// </summary>
		public void SetLayer( DRAROVEL_WmtsClientLayer _value )
		{
			// Holds a reference only, with no check that the layer belongs to the current
			// capabilities.
			FLayer = _value;
		}

		/// <summary>
		/// Matrix Set item.
		/// </summary>
		public DRAROVEL_WmtsClientTileMatrixSet GetTileMatrixSet( )
		{
			return FTileMatrixSet;
		}

		/// <summary>
		/// Matrix Set item.
		/// </summary>
		public void SetTileMatrixSet( DRAROVEL_WmtsClientTileMatrixSet _value )
		{
			// Holds a reference only, with no check that the set belongs to the current
			// capabilities.
			FTileMatrixSet = _value;
		}
	}
}
