/*
 * Opens an OGC WMTS service as a web-tile layer. It reads connection settings from a parameter
 * list or from URL query parameters, downloads the service capabilities, and picks a layer, tile
 * matrix set, style and formats from them. It then rewrites the result as a WEBTILES configuration
 * text before the web-tiles base class sets up. setUp runs the steps in a fixed order:
 * parseConfig, prepareUrlParameters, the capabilities request, configureTiles, then base.setUp,
 * and each later step reads the fields and the client left by the earlier ones. customLod turns
 * the chosen tile matrices into levels of detail, GetFeatureInfo maps a map point to a tile and
 * pixel and queries the server, and GetAvailableLayers lists layer, format and matrix-set
 * combinations through its own short-lived client.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Support for OGC Web Map Tile Service (WMTS) layers.
	/// </summary>
	public partial class DRAROVEL_LayerWMTS : DRAROVEL_LayerWebTiles
	{
		#region meta

		/// <summary>
		/// Metaclass that reports DRAROVEL_LayerWMTS as its actual type and creates new instances
		/// of it; `new` hides the base metaclass, and GetMetaClass returns the shared Instance.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerWebTiles.MetaClass
		{
			public new static readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass() : base() { }

			public override Type ActualType()
			{
				return typeof(DRAROVEL_LayerWMTS);
			}

			public override object @new()
			{
				return new DRAROVEL_LayerWMTS();
			}
		}

		#endregion

		/// <summary>
		/// Capabilities client, held as object and cast to DRAROVEL_WmtsClient at each use; setUp
		/// creates it when null and doDestroy frees it.
		/// </summary>
		internal object wmts;
		internal string imageFormat;
		internal string info;
		internal string copyright;
		internal string serverUrl;
		/// <summary>
		/// Query parts that prepareUrlParameters moves out of the middle of the server URL (parts
		/// starting with "&lt;!", keys, tokens, credentials). They are appended to the capabilities
		/// request, to every tile URL template and to each GetFeatureInfo request.
		/// </summary>
		internal string endingParameters;
		internal string layer;
		internal string infoFormat;
		/// <summary>
		/// Tile matrix set identifier; when empty, configureTiles chooses one from the viewer's
		/// EPSG code or the layer's first link and writes the choice back here.
		/// </summary>
		internal string matrixSet;
		/// <summary>
		/// Comma-separated name=value pairs substituted into "{name}" placeholders of RESTful tile
		/// URLs; when empty, each layer dimension's default value is used instead.
		/// </summary>
		internal string dimensions;
		internal string userAgent;
		internal string referer;
		internal string proxyUrl;
		/// <summary>
		/// Request timeout handed to the client; both the constructor and parseConfig default it to
		/// 40000.
		/// </summary>
		internal int timeOut;
		/// <summary>
		/// When true, isAxisReversed disregards the axis order derived from the service CRS.
		/// </summary>
		internal bool axisOrderIgnored;
		/// <summary>
		/// User toggle that flips whatever axis order isAxisReversed would otherwise report.
		/// </summary>
		internal bool invertAxis;
		/// <summary>
		/// Derived by configureTiles from the chosen tile matrix set's CRS.
		/// </summary>
		internal bool axisOrderReversed;
		internal string username;
		internal string password;
		/// <summary>
		/// Thread count read from the parameter list (default 8) and copied into the WEBTILES
		/// configuration text.
		/// </summary>
		internal int maxThreads;

		#region "protected"

		/// <inheritdoc/>
		protected internal override void fset_CS(DRAROVEL_CSCoordinateSystem _value)
		{
		}

		/// <inheritdoc/>
		protected internal override void setUp()
		{
			// Names the failing layer in the error: the path when it is an existing file,
			// otherwise the name, then the caption, and finally the class name.
			String message ;
			// The client is created only on the first set-up and reused afterwards.
			if (wmts == null)
				wmts = new global::Internal.DRAROVEL_WmtsClient();
			try{
				// parseConfig must run before the client properties are copied, because it is what
				// fills userAgent, referer, credentials, proxy and timeout.
				parseConfig();
				(wmts as global::Internal.DRAROVEL_WmtsClient).UserAgent = userAgent;
				(wmts as global::Internal.DRAROVEL_WmtsClient).Referer = referer;
				(wmts as global::Internal.DRAROVEL_WmtsClient).UserName = username;
				(wmts as global::Internal.DRAROVEL_WmtsClient).Password = password;
				(wmts as global::Internal.DRAROVEL_WmtsClient).ProxyUrl = proxyUrl;
				(wmts as global::Internal.DRAROVEL_WmtsClient).TimeOut = timeOut;
			    string urlParams = prepareUrlParameters();
			    (wmts as global::Internal.DRAROVEL_WmtsClient).Execute(urlParams, null);
			}
			catch (System.Exception e)
			{
				if (LorlaRel.RTL.__Global.FileExists(Path))
					message = Path;
				else if (!LorlaRel.RTL.__Global.IsStringEmpty(Name))
					message = Name;
				else if (!LorlaRel.RTL.__Global.IsStringEmpty(Caption))
					message = Caption;
				else
					message = __Global.GetClassName(this);
				// Any failure while reading the configuration or fetching capabilities is reported
				// as a bad-format error that wraps the original exception.
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERBADFORMAT), message, 0, e);
			}
			// Problems that Execute records through LastError instead of throwing are turned into
			// a server error here, before configureTiles reads the capabilities.
			if (!LorlaRel.RTL.__Global.IsStringEmpty((wmts as global::Internal.DRAROVEL_WmtsClient).LastError()))
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR),
										(wmts as global::Internal.DRAROVEL_WmtsClient).LastError(),0);
			}

			// Runs before base.setUp so that FCS, Extent and FPathEx are already set when the
			// web-tiles set-up runs.
			configureTiles();

			try
			{
				base.setUp();
			}
			catch (Exception e)
			{
				// A failure in the base set-up is rethrown as a server error carrying only the
				// original message.
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), e.Message, 0);
			}

			// Descriptive text starts with the service type and version, then appends the title,
			// the abstract and the chosen layer's text, skipping each one that is empty or absent.
			FFileInfo = "OpenGIS Web Map Tile Service (WMTS)\r\n" +
						(wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.ServiceIdentification.ServiceType +
						" " + (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.ServiceIdentification.ServiceTypeVersion +
						"\r\n\r\n";
			String sb = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.ServiceIdentification.Title;
			if(!LorlaRel.RTL.__Global.IsStringEmpty(sb))
				FFileInfo += sb + "\r\n";
			sb = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.ServiceIdentification.Abstract;
			if(!LorlaRel.RTL.__Global.IsStringEmpty(sb))
				FFileInfo += sb + "\r\n";
			if((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer() != null)
				FFileInfo += (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().AsText();
			
		}

		/// <summary>
		/// Forwards to passwordCallBackW; this is the callback handed to TemplateProducer whenever
		/// credentials, server URLs or request URLs are expanded.
		/// </summary>
		protected internal string passwordCallBackX(string _token)
		{
			return passwordCallBackW(_token);
		}

		/// <summary>
		/// 	Return ratio between map units to meters.
		/// </summary>
		/// <returns>
		/// 	map units to meters
		/// </returns>
		protected internal double unitsToMeters()
		{
			// Returns metres per map unit. Callers divide ScaleDenominator * 0.00028 (metres per
			// pixel) by it to get map units per pixel. Any coordinate system that is neither
			// projected nor geographic, including null, counts as one metre per unit.
			double res;

			if (FCS is DRAROVEL_CSProjectedCoordinateSystem)
			{
				res = __Global.CSUnitsList().ByEPSG((FCS as DRAROVEL_CSProjectedCoordinateSystem).Units.EPSG).ToBase(1);
			}
			else if (FCS is DRAROVEL_CSGeographicCoordinateSystem)
			{
				// Geographic systems take their ratio from ToUnits with the fixed factor shown
				// rather than from ToBase.
				res = __Global.CSUnitsList().ByEPSG((FCS as DRAROVEL_CSGeographicCoordinateSystem).Units.EPSG).ToUnits(__Global.CSUnitsList().ByEPSG(9122), 111319.49079327358);
			}
			else
				res = 1;

			return res;
		}

		/// <summary>
		/// 	Check if axis have to be switched.
		/// </summary>
		/// <returns>
		/// 	True or false
		/// </returns>
		protected internal bool isAxisReversed()
		{
			// An ignored axis order starts from false; otherwise the start is the CRS-derived
			// order, and invertAxis then flips the result. Example: axisOrderReversed true,
			// axisOrderIgnored false and invertAxis true give false.
			bool res = false;

			if (!axisOrderIgnored)
				res = axisOrderReversed;

			if (invertAxis)
				res = !res;

			return res;
		}

		/// <summary>
		/// 	Parse config string.
		/// </summary>
		protected internal void parseConfig()
		{
			// The single default branch runs exactly once, and break leaves it.
			switch (2)
			{
				default:
				{
					TStringList lst = new TStringList();

					try
					{
						// Path may carry a parameter list; when it yields no entries, Path is
						// treated as a plain service URL in the else branch.
						__Global.ReadParamsFromPath(Path, lst);

						if (lst.Count > 0)
						{
							serverUrl = __Global.LstReadString(lst, "Url", "");
							layer = __Global.LstReadString(lst, "Layer", "");
							// Caption, userAgent, referer and proxyUrl default to their current
							// values, so keys that are absent keep what the constructor or caller
							// already set.
							Caption = __Global.LstReadString(lst, "Caption", Caption);
							info = __Global.LstReadString(lst, "Info", "");
							copyright = __Global.LstReadString(lst, "Copyright", "");
							imageFormat = __Global.LstReadString(lst, "ImageFormat", "image/png");
							infoFormat = __Global.LstReadString(lst, "InfoFormat", "text/plain");
							matrixSet = __Global.LstReadString(lst, "TileMatrixSet", "");
							dimensions = __Global.LstReadString(lst, "Dimensions", "");
							userAgent = __Global.LstReadString(lst, "UserAgent", userAgent);
							referer = __Global.LstReadString(lst, "Referer", referer);
							proxyUrl = __Global.LstReadString(lst, "ProxyUrl", proxyUrl);

							// A non-empty proxy URL gets a trailing '?' so that the target URL can
							// be appended directly, as GetFeatureInfo does with proxyUrl + url.
							if ((!LorlaRel.RTL.__Global.IsStringEmpty(proxyUrl)) && (proxyUrl[LorlaRel.RTL.__Global.StringLast(proxyUrl)] != '?'))
								proxyUrl += "?";

							timeOut = __Global.LstReadInteger(lst, "TimeOut", 40000);
							// The InvertAxis and AxisOrderReversed keys both land in invertAxis;
							// the second is read with the first's result as its default, so it
							// wins whenever it is present.
							invertAxis = __Global.LstReadBoolean(lst, "InvertAxis", invertAxis);
							invertAxis = __Global.LstReadBoolean(lst, "AxisOrderReversed", invertAxis);
							axisOrderIgnored = __Global.LstReadBoolean(lst, "AxisOrderIgnored", axisOrderIgnored);
							username = __Global.LstReadString(lst, "User", "");
							password = __Global.LstReadString(lst, "Pass", "");
							// User and Pass are expanded as templates through passwordCallBackX
							// once they have been read.
							username = __Global.TemplateProducer(username, null, passwordCallBackX, false);
							password = __Global.TemplateProducer(password, null, passwordCallBackX, false);
							maxThreads = __Global.LstReadInteger(lst, "MaxThreads", 8);
						}
						else
						{
							// In URL form, settings travel as query parameters, and each is
							// removed from serverUrl once read so that only service parameters
							// remain.
							serverUrl = Path;
							int pst = LorlaRel.RTL.__Global.Pos("?http://", serverUrl);

							if (pst <= 0)
								pst = LorlaRel.RTL.__Global.Pos("?https://", serverUrl);

							if (pst > 0)
							{
								proxyUrl = LorlaRel.RTL.__Global.Copy(serverUrl, 0, pst + 1);
								serverUrl = LorlaRel.RTL.__Global.Copy(serverUrl, pst + 1, 4096);
							}

							serverUrl = __Global.TemplateProducer(serverUrl, null, passwordCallBackX, false);
							// Values that the URL does not supply fall back to these defaults, and
							// the layer falls back to Name.
							matrixSet = "";
							dimensions = "";
							axisOrderIgnored = false;
							invertAxis = false;
							imageFormat = "image/png";
							string val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "Layer");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								layer = val;
							else
								layer = Name;

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "TimeOut");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								timeOut = LorlaRel.RTL.__Global.StrToInt(val);

							// As in the list branch, AxisOrderReversed overrides InvertAxis when
							// present; AxisOrderIgnored defaults to false rather than to the
							// current field.
							invertAxis = __Global.StrToBoolean(__Global.URLGetAndDeleteParameterValue(ref serverUrl, "InvertAxis"), invertAxis);
							invertAxis = __Global.StrToBoolean(__Global.URLGetAndDeleteParameterValue(ref serverUrl, "AxisOrderReversed"), invertAxis);
							axisOrderIgnored = __Global.StrToBoolean(__Global.URLGetAndDeleteParameterValue(ref serverUrl, "AxisOrderIgnored"), false);
							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "TileMatrixSet");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								matrixSet = __Global.URLDecode(val);

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "Dimensions");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								dimensions = __Global.URLDecode(val);

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "ImageFormat");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								imageFormat = val;

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "InfoFormat");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								infoFormat = val;

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "User");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								username = __Global.URLDecode(val);

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "Pass");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								password = __Global.URLDecode(val);

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "Caption");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								Caption = val;

							val = __Global.URLGetAndDeleteParameterValue(ref serverUrl, "Referer");

							if (!LorlaRel.RTL.__Global.IsStringEmpty(val))
								referer = __Global.URLDecode(val);
						}

						// Applies to the server URL from either branch.
						serverUrl = __Global.URLFixed(serverUrl);

						// Axis settings are overridden in rising precedence: the list or URL
						// value, then global metadata keyed by class name, then the layer's own
						// config parameter.
						invertAxis = __Global.GisMetadataAsBoolean("DRAROVEL_LayerWMTS.AxisOrderReversed", invertAxis);
						invertAxis = __Global.StrToBoolean(ReadConfigParam("AxisOrderReversed"), invertAxis);
						axisOrderIgnored = __Global.GisMetadataAsBoolean("DRAROVEL_LayerWMTS.AxisOrderIgnored", axisOrderIgnored);
						axisOrderIgnored = __Global.StrToBoolean(ReadConfigParam("AxisOrderIgnored"), axisOrderIgnored);

						// An empty server URL after all sources have been read is a bad-parameter
						// error naming "Url=".
						if (LorlaRel.RTL.__Global.IsStringEmpty(serverUrl))
							throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "Url=", 0);
					}
					finally
					{
						// The list is freed even when reading throws.
						object obj = lst;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
					}

					break;
				}
			}
		}

		/// <summary>
		/// 	Prepare URL to geatcapabilities parameters.
		/// </summary>
		/// <returns>
		///		constructed URL
		/// </returns>
		protected internal string prepareUrlParameters()
		{
			// Rebuilds the URL from its path. Each query part either goes back onto the path or
			// into endingParameters, and the ending parameters are added last.
			String path = __Global.URLGetPath(serverUrl);
			TStringList parts = __Global.URLGetParameters(serverUrl);
			try
			{
				for (int i = 0; i < parts.Count; i++)
				{
					String part = parts[i];

					// A part starting with "<!" loses its first two and last two characters before
					// it joins endingParameters; for example, a 9-character part keeps the 5
					// characters starting at index 2.
					if(LorlaRel.RTL.__Global.Pos("<!", part) == 0)
					{
						part = LorlaRel.RTL.__Global.Copy(part,2,(part == null?0:part.Length) - 4);
						
						if(LorlaRel.RTL.__Global.IsStringEmpty(endingParameters))
							endingParameters = part;
						else
							endingParameters += "&" + part;
					}
					else if (LorlaRel.RTL.__Global.Pos("key=", part) >= 0 || LorlaRel.RTL.__Global.Pos("token", part) == 0)
					{
						// Parts containing "key=" or starting with "token" are held back and
						// placed at the end of the query.
						if (LorlaRel.RTL.__Global.IsStringEmpty(endingParameters))
							endingParameters = part;
						else
							endingParameters += "&" + part;
					}
					else if (LorlaRel.RTL.__Global.Pos("username=", part) >= 0 || LorlaRel.RTL.__Global.Pos("password=", part) == 0)
					{
						// Parts containing "username=" or starting with "password=" are held back
						// the same way.
						if (LorlaRel.RTL.__Global.IsStringEmpty(endingParameters))
							endingParameters = part;
						else
							endingParameters += "&" + part;
					}
					else
						path = __Global.URLAddParameter(path, part);
				}

				String convertedPath = LorlaRel.RTL.__Global.UpperCase(path);

				// The check runs on the upper-cased text, so it ignores case. GetCapabilities and
				// Service parameters are added only when the URL neither already requests
				// capabilities nor names a WMTSCapabilities.xml document.
				if(LorlaRel.RTL.__Global.Pos("REQUEST=GETCAPABILITIES", convertedPath) < 0
						&& LorlaRel.RTL.__Global.Pos("WMTSCAPABILITIES.XML", convertedPath) < 0)
				{
					path = __Global.URLAddParameter(path, "Request=GetCapabilities");
					path = __Global.URLAddParameter(path, "Service=WMTS");
				}

				// Ending parameters always follow the service parameters.
				path = __Global.URLAddParameter(path, endingParameters);
			}
			finally
			{
				// The parts list is freed even on exceptions.
				object obj = parts;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
			
			// Template expansion runs on the finished URL, so placeholders inside the ending
			// parameters are expanded too.
			path = __Global.TemplateProducer(path, null, passwordCallBackX, false);
			return path;
		}
		
		/// <summary>
		/// 	Configure WMTS tile parameters.
		/// </summary>
		protected internal void configureTiles()
		{
			switch (2)
			{
				default:
				{
					int i, index;
					DRAROVEL_Tokenizer toks;
					String url, urls;
					String[] parts;
					global::Internal.DRAROVEL_WmtsClientTileMatrix level;
					String style;
					double unit2m, res;
					DRAROVEL_Point pt;
					int firstLevel, firstRow;
					uint lastLevel, lastRow;
					DRAROVEL_Extent tileMatrixExt, nativeExt, tmp;
					bool restful;

					// Identifiers are compared with CompareText, and the loop does not stop at a
					// match, so the last matching layer in capabilities order is the one kept.
					if (!LorlaRel.RTL.__Global.IsStringEmpty(layer))
					{
						TList<global::Internal.DRAROVEL_WmtsClientLayer> layers = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.Layers;
						if (layers != null)
						{
							foreach (global::Internal.DRAROVEL_WmtsClientLayer lyr in layers)
							{
								if (LorlaRel.RTL.__Global.CompareText(lyr.Identifier, this.layer) == 0)
									(wmts as global::Internal.DRAROVEL_WmtsClient).SetLayer(lyr);
							}
						}
					}

					// With no configured name, or no match, the first advertised layer is used and
					// its identifier is stored back into layer; a service advertising no layers
					// raises a layer-not-exist error.
					if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer() == null)
					{
						if ((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.Layers.Count > 0)
						{
							(wmts as global::Internal.DRAROVEL_WmtsClient).SetLayer((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.Layers[0]);
							layer = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Identifier;
						}
						else
							throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERNOEXIST), this.layer, 0);
					}

					// A named matrix set is chosen only if the layer links to it and the
					// capabilities also define a set with that identifier.
					if (!LorlaRel.RTL.__Global.IsStringEmpty(matrixSet))
					{
						if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink != null)
						{
							foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSetLink tml in (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink)
							{
								if (LorlaRel.RTL.__Global.CompareText(tml.TileMatrixSet, this.matrixSet) == 0)
								{
									TList<global::Internal.DRAROVEL_WmtsClientTileMatrixSet> mts = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.TileMatrixSet;
									if (mts != null)
									{
										foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSet ms in mts)
										{
											if (LorlaRel.RTL.__Global.CompareText(ms.Identifier, this.matrixSet) == 0)
											{
												(wmts as global::Internal.DRAROVEL_WmtsClient).SetTileMatrixSet(ms);
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Without a name, the viewer's EPSG code is searched as text in the
						// SupportedCRS of each linked set; with no viewer, or a code of 0, nothing
						// is chosen here.
						int epsg = Viewer != null ? Viewer.Ref.CS.EPSG : 0;

						if (epsg > 0)
						{
							if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink != null)
							{
								foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSetLink tml in (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink)
								{
									TList<global::Internal.DRAROVEL_WmtsClientTileMatrixSet> mts = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.TileMatrixSet;
									if (mts != null)
									{
										foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSet ms in mts)
										{
											if (LorlaRel.RTL.__Global.CompareText(tml.TileMatrixSet, ms.Identifier) == 0
											&& LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.IntToStr(epsg), ms.SupportedCRS) >= 0)
											{
												(wmts as global::Internal.DRAROVEL_WmtsClient).SetTileMatrixSet(ms);
												matrixSet = ms.Identifier;
												// break leaves only the inner loop, so a later link
												// that also matches replaces the earlier choice.
												break;
											}
										}
									}
								}
							}
						}
					}

					// If no set has been chosen yet, the layer's first link is used; a layer
					// without links is a bad-parameter error naming the matrix set.
					if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet() == null)
					{
						if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink.Count > 0)
						{
							matrixSet = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().TileMatrixSetLink[0].TileMatrixSet;
							TList<global::Internal.DRAROVEL_WmtsClientTileMatrixSet> mts = (wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.Contents.TileMatrixSet;
							if (mts != null)
							{
								foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSet ms in mts)
								{
									if (LorlaRel.RTL.__Global.CompareText(ms.Identifier, matrixSet) == 0)
									{
										(wmts as global::Internal.DRAROVEL_WmtsClient).SetTileMatrixSet(ms);
									}
								}

							}
						}
						else
							throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), matrixSet, 0);
					}

					// A configured image or info format that the layer does not list is replaced
					// by its first advertised one; a layer listing none keeps the configured
					// value.
					if (((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Formats().IndexOf(imageFormat) == -1)
						&& ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Formats().Count > 0))
						imageFormat = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Formats()[0];

					if (((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().InfoFormats().IndexOf(infoFormat) == -1)
						&& ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().InfoFormats().Count > 0))
						infoFormat = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().InfoFormats()[0];

					// The layer's coordinate system comes from the matrix set's CRS, which is why
					// fset_CS ignores outside assignments.
					FCS = DRAROVEL_CSFactory.ByWKT((wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().SupportedCRS);

					if (FCS != null)
					{
						// EPSG 4326 counts as reversed unless it is declared as OGC:CRS84, whose
						// order is longitude first; any CRS flagged ReversedCoordinates is
						// reversed as well.
						axisOrderReversed = FCS.EPSG == 4326 && DRAROVEL_CSFactory.Authority((wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().SupportedCRS) != "OGC:CRS84";
						axisOrderReversed = axisOrderReversed || FCS.ReversedCoordinates;
					}

					// The last tile matrix in list order defines the tile grid extent.
					level = (wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().TileMatrix()[(wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().TileMatrix().Count - 1];
					firstLevel = 0;
					// For a matrix with 4 columns and 3 rows, lastLevel is 3 and lastRow is 2.
					lastLevel = level.MatrixWidth - 1;
					firstRow = 0;
					lastRow = level.MatrixHeight - 1;
					unit2m = unitsToMeters();

					// With reversed axes, the corner's coordinates are swapped into x,y order.
					if (isAxisReversed())
						pt = __Global.GisPoint(level.TopLeftCorner.Y,level.TopLeftCorner.X);
					else
						pt = level.TopLeftCorner;

					// Scale denominator times the 0.00028 m standard pixel gives metres per pixel,
					// and dividing by unit2m gives map units per pixel. Example: a denominator of
					// 1000000 in a metre-based CRS gives 280; with 256-pixel tiles and lastLevel
					// 3, XMax = corner X + 280 * 256 * 3 = corner X + 215040.
					res = level.ScaleDenominator * 0.00028 / unit2m;
					tileMatrixExt.XMin = pt.X + res * level.TileWidth * firstLevel;
					tileMatrixExt.YMax = pt.Y - res * level.TileHeight * firstRow;
					tileMatrixExt.XMax = pt.X + res * level.TileWidth * lastLevel;
					tileMatrixExt.YMin = pt.Y - res * level.TileHeight * lastRow;

					// Extent preference: the layer BoundingBox (swapped into x,y when axes are
					// reversed), else WGS84BoundingBox converted from EPSG 4326 into FCS, else the
					// tile-matrix extent.
					if (!__Global.GisIsNoWorld((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().WGS84BoundingBox))
					{
						nativeExt = FCS.ExtentFromCS(DRAROVEL_CSFactory.ByEPSG(4326), (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().WGS84BoundingBox);
					}
					else
						nativeExt = __Global.GisNoWorld();

					tmp = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().BoundingBox;

					if (!__Global.GisIsNoWorld(tmp))
					{
						if (isAxisReversed())
							this.Extent = __Global.GisExtent(tmp.YMin, tmp.XMin, tmp.YMax, tmp.XMax);
						else
							this.Extent = tmp;
					}
					else if (!__Global.GisIsNoWorld(nativeExt))
					{
						this.Extent = nativeExt;
					}
					else
					{
						this.Extent = tileMatrixExt;
					}

					// The first style's identifier fills URL templates, and its first legend, if
					// any, becomes the legend image; a layer without styles uses "default".
					if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Style.Count > 0)
					{
						global::Internal.DRAROVEL_WmtsClientStyle style2 = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Style[0];
						style = style2.Identifier;

						if (style2.Legends.Count > 0)
							Params.Pixel.LegendImage = loadLegendImage(style2.Legends[0].TemplateURL());
					}
					else
						style = "default";

					// Requests count as RESTful when a GetTile DCP has the constraint "RESTful" or
					// "REST", or when no operations are listed and serverUrl contains
					// "WMTSCapabilities.xml" after its first character.
					restful = false;
					TList<global::Internal.T_WMTSOperationDCP> ops;

					if ((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.OperationsMetadata.Operations().TryGetValue("GetTile", out ops)
					&& ops != null)
					{
						foreach (global::Internal.T_WMTSOperationDCP op in ops)
							if ((op.Constraint == "RESTful") || op.Constraint == "REST")
								restful = true;
					}

					if (!restful)
					{
						if (((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.OperationsMetadata.Operations().Count == 0)
						&& (LorlaRel.RTL.__Global.Pos("WMTSCapabilities.xml", serverUrl) > 0))
							restful = true;
					}

					// RESTful templates come only from the layer's ResourceURLs; otherwise a KVP
					// GetTile URL is built.
					if (restful && ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL.Count > 0))
					{
						urls = "";
						toks = new DRAROVEL_Tokenizer();

						try
						{
							index = 1;

							for (i = 0; i < (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL.Count; i++)
							{
								// Each ResourceURL entry is read as "format|template"; entries
								// that do not split into exactly two parts, or whose format
								// differs from imageFormat, are skipped.
								toks.Execute((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL[i], new char[] { '|' });

								if (toks.Result.Count != 2)
									continue;

								if (toks.Result[0] != imageFormat)
									continue;

								url = toks.Result[1];
								int ttkLPCASE = 3;
								// Style and matrix set are filled in now, while the matrix, row
								// and column placeholders become {level}, {row} and {col} for the
								// tile loader.
								url = LorlaRel.RTL.__Global.StringReplace(url, "{Style}", style, ttkLPCASE);
								url = LorlaRel.RTL.__Global.StringReplace(url, "{TileMatrixSet}", matrixSet, ttkLPCASE);
								url = LorlaRel.RTL.__Global.StringReplace(url, "{TileMatrix}", "{level}", ttkLPCASE);
								url = LorlaRel.RTL.__Global.StringReplace(url, "{TileRow}", "{row}", ttkLPCASE);
								url = LorlaRel.RTL.__Global.StringReplace(url, "{TileCol}", "{col}", ttkLPCASE);

								// Configured dimensions replace "{name}" with the value of each
								// "name=value" pair; pairs without exactly one '=' are ignored.
								if (!LorlaRel.RTL.__Global.IsStringEmpty(dimensions))
								{
									foreach (String x in dimensions.Split(new char[] { ',' }))
									{
										parts = x.Split(new char[] { '=' });

										if (parts.Length == 2)
											url = LorlaRel.RTL.__Global.StringReplace(url, "{" + parts[0] + "}", parts[1], ttkLPCASE);
									}
								}
								else
								{
									if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Dimensions() != null)
									{
										foreach (global::Internal.DRAROVEL_WmtsClientDimension d in (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Dimensions())
											url = LorlaRel.RTL.__Global.StringReplace(url, "{" + d.Identifier + "}", d.DefaultValue, ttkLPCASE);
									}
								}

								url = __Global.URLAddParameter(url, endingParameters);
								// Each accepted template becomes a numbered "UrlN=" entry, N
								// counting from 1, ended by the two characters backslash and n.
								urls += LorlaRel.RTL.__Global.Format("Url%d=", new object[] { index }) + url + "\\n";
								index++;
							}
						}
						finally
						{
							object obj = toks;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
						}

						url = urls;
					}
					else
					{
						// For KVP, the GetTile DCP with constraint "KVP" or no constraint supplies
						// the server URL; when there are several, the last one wins.
						if ((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.OperationsMetadata.Operations().TryGetValue("GetTile", out ops)
						&& ops != null)
						{
							foreach (global::Internal.T_WMTSOperationDCP op in ops)
								if ((op.Constraint == "KVP") || LorlaRel.RTL.__Global.IsStringEmpty(op.Constraint))
									serverUrl = op.Href;
						}

						url = __Global.URLGetPath(serverUrl) +
							LorlaRel.RTL.__Global.Format("Service=WMTS&Request=GetTile&Version=1.0.0&Layer=%s&Format=%s&style=%s&TileMatrixSet=%s&TileMatrix={level}&TileRow={row}&TileCol={col}",
							new object[] { layer, imageFormat, style, matrixSet });
						url = __Global.URLAddParameter(url, endingParameters);
						// The KVP template is the single entry Url1.
						url = LorlaRel.RTL.__Global.Format("Url%d=", new object[] { 1 }) + url + "\\n";
					}

					// WEBTILES configuration text whose lines are separated by literal backslash-n
					// sequences. XMin to YMax carry the tile grid extent, and the Extent.* keys
					// carry the layer extent.
					FPathEx = "[LorlaRel Layer]\\nStorage=WEBTILES\\nName=%s\\nCaption=%s\\n%s" +
						"\\nEPSG=" + LorlaRel.RTL.__Global.IntToStr(FCS.EPSG) +
						"\\nStartLevel=%d\\nEndLevel=%d" +
						"\\nXMin=" + LorlaRel.RTL.__Global.DotFloatToStr(tileMatrixExt.XMin) +
						"\\nYMin=" + LorlaRel.RTL.__Global.DotFloatToStr(tileMatrixExt.YMin) +
						"\\nXMax=" + LorlaRel.RTL.__Global.DotFloatToStr(tileMatrixExt.XMax) +
						"\\nYMax=" + LorlaRel.RTL.__Global.DotFloatToStr(tileMatrixExt.YMax) +
						"\\nExtent.XMin=" + LorlaRel.RTL.__Global.DotFloatToStr(FExtent.XMin) +
						"\\nExtent.YMin=" + LorlaRel.RTL.__Global.DotFloatToStr(FExtent.YMin) +
						"\\nExtent.XMax=" + LorlaRel.RTL.__Global.DotFloatToStr(FExtent.XMax) +
						"\\nExtent.YMax=" + LorlaRel.RTL.__Global.DotFloatToStr(FExtent.YMax) +
						"\\nInfo=%s\\nReferer=%s\\nUser=%s\\nPass=%s\\nMaxThreads=%d\\nCopyright=%s\\n.ttkwp";

					FPathEx = LorlaRel.RTL.__Global.Format(FPathEx,
						new object[] { layer, Caption, url, 0, (wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().TileMatrix().Count, info, referer, username, password, maxThreads, copyright });

					break;
				}
			}
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			// Frees the client and stores back whatever FreeObject leaves in the reference before
			// the base teardown runs.
			object obj = wmts;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			wmts = obj;
			base.doDestroy();
		}

		/// <inheritdoc/>
		protected internal override void customLod()
		{
			switch (2)
			{
				default:
				{
					double unit2m;
					DRAROVEL_LayerWebTileLod lod;
					global::Internal.DRAROVEL_WmtsClient capa = wmts as global::Internal.DRAROVEL_WmtsClient;

					unit2m = unitsToMeters();

					try
					{
						// Levels are sorted with CompareTileMatrices; a failing sort is ignored
						// and the list keeps its current order.
						capa.GetTileMatrixSet().TileMatrix().Sort(__Global.CompareTileMatrices);
					}
					catch (Exception) { }
					
					for (var i = 0; i <= capa.GetTileMatrixSet().TileMatrix().Count - 1; i++)
					{
						global::Internal.DRAROVEL_WmtsClientTileMatrix level = capa.GetTileMatrixSet().TileMatrix()[i];
						DRAROVEL_Point point;
						if (isAxisReversed())
							point = __Global.GisPoint(level.TopLeftCorner.Y,level.TopLeftCorner.X);
						else
							point = __Global.GisPoint(level.TopLeftCorner.X,level.TopLeftCorner.Y);						

						// One level of detail per tile matrix: identifier, map units per pixel
						// from the same formula as configureTiles, the top-left corner in x,y
						// order, tile size in pixels, and a rectangle spanning all matrix columns
						// and rows.
						lod = new DRAROVEL_LayerWebTileLod(level.Identifier,
														level.ScaleDenominator * 0.00028 / unit2m, point,
														LorlaRel.RTL.__Global.Point(level.TileWidth, level.TileHeight),
														LorlaRel.RTL.__Global.Rect(0, 0, (int)level.MatrixWidth, (int)level.MatrixHeight));

						lstLod.Add(lod);
					}

					break;
				}
			}
		}

		#endregion

		#region Public

		/// <inheritdoc/>
		public DRAROVEL_LayerWMTS()
		{
			// Adds the WMTS flag to the subtype and sets defaults that parseConfig keeps whenever
			// the matching keys are absent.
			FSubType |= (int)DRAROVEL_LayerSubType.Wmts;
			userAgent = __Global.GetDefaultUserAgent("ttkWP");
			proxyUrl = "";
			referer = "";

			timeOut = 40000;
		}

		/// <summary>
		/// Returns null when there is no client or the request ends with a status other than 200,
		/// an empty string when the service has no GetFeatureInfo operation or the reply is empty,
		/// and otherwise the reply as text.
		/// </summary>
		public new String GetFeatureInfo(DRAROVEL_Point _point)
		{
			switch (2)
			{
				default:
				{
					if (wmts == null)
						return null;

					int i, j, k, iIndex, jIndex;
					DRAROVEL_Extent extFeatures, extItem, ext;
					System.Drawing.Point wpos;
					byte[] rsp = null;
					DRAROVEL_HttpResponse httpResp = new DRAROVEL_HttpResponse();
					System.Drawing.Point mapXy;

					global::Internal.DRAROVEL_WmtsClientTileMatrix level = null;
					double unit2m, res;
					int cx;
					double tileY, curX;
					double tileRes, lx;
					DRAROVEL_Point curPt;
					String style;

					int tileIndexX;
					int tileIndexY;

					TList<global::Internal.T_WMTSOperationDCP> ops;

					if (!(wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.OperationsMetadata.Operations().TryGetValue("GetFeatureInfo", out ops))
						return "";

					mapXy = Viewer.Ref.MapToScreen(_point);
					extFeatures = ProjectedExtent;

					extFeatures = __Global.GisCommonExtent(extFeatures, Viewer.Ref.VisibleExtent);

					wpos = Viewer.Ref.MapToScreen(__Global.GisPoint(extFeatures.XMin, extFeatures.YMax));
					mapXy.X -= wpos.X;
					mapXy.Y -= wpos.Y;

					curPt = _point;

					// The visible extent, brought back to layer coordinates and clipped to the
					// layer extent, gives fRes, the current layer units per screen pixel.
					ext = UnprojectExtent(Viewer.Ref.VisibleExtent);

					extItem = __Global.GisCommonExtent(ext, Extent);

					double zx = Viewer.Ref.ViewerParent.ControlCanvasWidth() / (extItem.XMax - extItem.XMin);
					unit2m = unitsToMeters();

					double fRes = 1d / zx;

					TList<global::Internal.DRAROVEL_WmtsClientTileMatrix> levels = (wmts as global::Internal.DRAROVEL_WmtsClient).GetTileMatrixSet().TileMatrix();
					if (levels != null)
					{
						foreach (global::Internal.DRAROVEL_WmtsClientTileMatrix _level in levels)
						{
							res = _level.ScaleDenominator * 0.00028 / unit2m;
							level = _level;

							// The first level whose resolution divided by 1.2 is below fRes is
							// chosen, or the last level if none is. Example: levels at 40, 20 and
							// 10 with fRes 12 give 33.3, 16.7 and 8.3, so the level at 10 is
							// chosen.
							if ((res / 1.2) < fRes)
								break;
						}
					}

					res = level.ScaleDenominator * 0.00028 / unit2m;
					DRAROVEL_Point pt;
					if (isAxisReversed())
						pt = __Global.GisPoint(level.TopLeftCorner.Y,level.TopLeftCorner.X);
					else
						pt = level.TopLeftCorner;

					tileRes = level.TileWidth * res;
					tileY = (level.TileHeight * res);

					// Tile column and row are counted from the level's top-left corner, then i and
					// j give the pixel inside that tile. Example: corner X 0, resolution 10 and
					// 256-pixel tiles give tileRes 2560, so X 6000 falls in column 2, which starts
					// at 5120, at pixel i 88.
					iIndex = LorlaRel.RTL.__Global.FloorS((curPt.X - pt.X) / tileRes);
					jIndex = LorlaRel.RTL.__Global.FloorS((pt.Y - curPt.Y) / tileY);
					
					curX = pt.X + iIndex * tileRes;
					lx = pt.Y - jIndex * tileY;
					i = (int)LorlaRel.RTL.__Global.TruncS((curPt.X - curX) / res);
					j = (int)LorlaRel.RTL.__Global.TruncS((lx - curPt.Y) / res);
					
					tileIndexX = iIndex;
					tileIndexY = jIndex; 

					String url = null;
					
					if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Style.Count > 0)
						style = (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Style[0].Identifier;
					else
						style = "default";

					int ttkLPCASE;

					if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL.Count > 0)
					{
						String urls = "";
						DRAROVEL_Tokenizer toks = new DRAROVEL_Tokenizer();
						try
						{
							for (k = 0; k < (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL.Count; k++)
							{
								toks.Execute((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().ResourceURL[k], new char[] { ';' });

								if (toks.Result.Count != 2)
									continue;

								if (toks.Result[0] != infoFormat)
									continue;

								urls = toks.Result[1];
								ttkLPCASE = 3;
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{Style}", style, ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{TileMatrixSet}", matrixSet, ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{TileMatrix}", level.Identifier, ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{TileRow}", LorlaRel.RTL.__Global.IntToStr(tileIndexY), ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{TileCol}", LorlaRel.RTL.__Global.IntToStr(tileIndexX), ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{I}", LorlaRel.RTL.__Global.IntToStr(i), ttkLPCASE);
								urls = LorlaRel.RTL.__Global.StringReplace(urls, "{J}", LorlaRel.RTL.__Global.IntToStr(j), ttkLPCASE);
								if ((wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Dimensions() != null)
								{
									foreach (global::Internal.DRAROVEL_WmtsClientDimension d in (wmts as global::Internal.DRAROVEL_WmtsClient).GetLayer().Dimensions()) {
										urls = LorlaRel.RTL.__Global.StringReplace(urls, "{" + d.Identifier + "}", d.DefaultValue, ttkLPCASE);
									}
								}
								break;
							}
						}
						finally
						{
							object obj = toks;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
						}

						url = urls;
					}

					// When no template matched, a KVP GetFeatureInfo URL is built, taking the
					// server URL from the last DCP with constraint "KVP".
					if (LorlaRel.RTL.__Global.IsStringEmpty(url))
					{
						if ((wmts as global::Internal.DRAROVEL_WmtsClient).Capabilities.OperationsMetadata.Operations().TryGetValue("GetFeatureInfo", out ops) && ops != null)
						{
							foreach (global::Internal.T_WMTSOperationDCP op in ops)
								if (op.Constraint == "KVP")
									serverUrl = op.Href;
						}

						url = __Global.URLGetPath(serverUrl) +
										LorlaRel.RTL.__Global.Format("Service=WMTS&Request=GetFeatureInfo&Version=1.0.0&Layer=%s&Format=%s&style=%s&TileMatrixSet=%s&TileMatrix=%s&INFOFORMAT=%s&TileRow=%d&TileCol=%d&I=%d&J=%d",
										new object[] { layer, imageFormat, style, matrixSet, level.Identifier, infoFormat, tileIndexY, tileIndexX, i, j });
					}

					// Ending parameters and template expansion are applied exactly as for tile
					// URLs.
					url = __Global.URLAddParameter(url, endingParameters);
					url = __Global.TemplateProducer(url, null, passwordCallBackX, false);

					httpResp.Stream = null;
					try
					{
						// The proxy prefix is prepended, and the timeout here is fixed at 40000
						// instead of timeOut.
						httpResp = DRAROVEL_WebUtils.HttpFetch(proxyUrl + url, null, null, true, 40000, userAgent, referer, username, password, true);

						if (httpResp.Status == 200)
						{
							// rsp is sized to the stream length; Array.Resize allocates the array
							// from null.
							cx = (int)httpResp.Stream.Size();
							Array.Resize(ref rsp, cx);

							if (httpResp.Stream.Size() <= 0)
								return "";

							httpResp.Stream.Read(rsp, (int)httpResp.Stream.Size());
							return LorlaRel.RTL.__Global.ConvertAnsiString(rsp);
						}
					}
					finally
					{
						// The response stream is freed on every path, including the early returns.
						object stream = httpResp.Stream;
						LorlaRel.RTL.__Global.FreeObject(ref stream);
					}

					break;
				}
			}

			return null;
		}

		/// <summary>
		/// Recognises a path whose Storage parameter is WMTS, whose SERVICE query value is WMTS in
		/// any case, or whose upper-cased text contains "/WMTS"; _new_path is left unchanged.
		/// </summary>
		public override bool PreRecognize(string _path, ref string _new_path)
		{
			bool result = (__Global.GetParamFromPath(_path, "Storage") == "WMTS")
					|| (LorlaRel.RTL.__Global.UpperCase(__Global.URLGetParameterValue(_path, "SERVICE")) == "WMTS")
					|| (LorlaRel.RTL.__Global.Pos("/WMTS", LorlaRel.RTL.__Global.UpperCase(_path)) >= 0);

			return result;
		}

		/// <summary>
		/// Lists the service's layers through a fresh client instead of wmts, and frees that client
		/// in the finally block; parseConfig still updates this layer's fields.
		/// </summary>
		public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
		{
			TList<DRAROVEL_LayerInfo> result = new TList<DRAROVEL_LayerInfo>();
			switch (2)
			{
				default:
				{
					int i;
					string format;
					DRAROVEL_PixelSubFormat pxSubFormat;
					String urlParams, parameters;
					var currentWmts = new global::Internal.DRAROVEL_WmtsClient();

					try
					{

						parseConfig();
						currentWmts.UserAgent = userAgent;
						currentWmts.Referer = referer;
						currentWmts.UserName = username;
						currentWmts.Password = password;
						currentWmts.ProxyUrl = proxyUrl;
						currentWmts.TimeOut = timeOut;
						urlParams = prepareUrlParameters();
						// Server problems reported through LastError are raised as a server error
						// before any layer is listed.
						currentWmts.Execute(urlParams, null);

						if (!LorlaRel.RTL.__Global.IsStringEmpty(currentWmts.LastError()))
						{
							throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR),
													currentWmts.LastError(), 0);
						}


						if (currentWmts.Capabilities.Contents.Layers != null)
						{
							foreach (global::Internal.DRAROVEL_WmtsClientLayer l in currentWmts.Capabilities.Contents.Layers)
							{
								parameters = "";
								if (l.Dimensions() != null)
								{
									foreach (global::Internal.DRAROVEL_WmtsClientDimension d in l.Dimensions())
									{
										d.Values.Delimiter = ',';
										parameters = d.Identifier + "=" + d.Values.DelimitedText;
									}
								}
								if (parameters != "")
									parameters = ";" + parameters;

								// For every format, one entry is added per linked matrix set,
								// named "identifier;format;matrixSet" followed by the dimension
								// text. JPEG and PNG variants map to their sub-formats, and all
								// other formats map to None.
								for (i = 0; i <= l.Formats().Count - 1; i++)
								{
									format = l.Formats()[i];

									if (format == "image/jpeg" || format == "image/jpg")
										pxSubFormat = DRAROVEL_PixelSubFormat.JPEG;
									else if (format == "image/png" || format == "image/png; mode=24bit")
										pxSubFormat = DRAROVEL_PixelSubFormat.PNG;
									else
										pxSubFormat = DRAROVEL_PixelSubFormat.None;

									if (l.TileMatrixSetLink != null)
										foreach (global::Internal.DRAROVEL_WmtsClientTileMatrixSetLink tml in l.TileMatrixSetLink)
											result.Add(new DRAROVEL_LayerInfo(l.Identifier + ";" + format + ";" + tml.TileMatrixSet + parameters, l.Title,
												DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_ShapeType.Unknown, pxSubFormat, null));
								}
							}
						}
					}
					finally
					{
						object obj = currentWmts;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
					}

					break;
				}
			}

			return result;
		}
		
		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#endregion

		/// <summary>
		/// Downloads a legend image and returns it, or null when the status is not 200 or decoding
		/// fails; credentials are sent only when the URL has the server's origin.
		/// </summary>
		internal DRAROVEL_Bitmap loadLegendImage(string _url)
		{
			DRAROVEL_HttpResponse r = new DRAROVEL_HttpResponse();
			DRAROVEL_Bitmap img = null;
			object obj;
			bool sameOrigin = isServerOrigin(_url);
			try
			{
				r = DRAROVEL_WebUtils.HttpFetch(_url, null, null, true, 0, userAgent, referer,
					sameOrigin ? username : null, sameOrigin ? password : null, true);
			}
			catch (Exception)
			{
				// On a failed fetch the stream is freed, and r remains the response created above.
				obj = r.Stream;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				r.Stream = obj as System.IO.Stream;
			}

			if (r.Status == 200)
			{
				try
				{
					img = new DRAROVEL_Bitmap();
					try
					{
						img.LoadFromStream(r.Stream);
					}
					catch (Exception)
					{
						// A decoding failure frees the bitmap, and img takes whatever FreeObject
						// leaves in the reference.
						obj = img;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						img = obj as DRAROVEL_Bitmap;
					}
				}
				finally
				{
					// The response stream is freed whether or not decoding succeeded.
					obj = r.Stream;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					r.Stream = obj as System.IO.Stream;
				}
			}

			return img;
		}

		/// <summary>
		/// True only when both strings parse as absolute URIs with the same scheme and host,
		/// compared ignoring case, and the same port; for example, http on 80 and https on 443
		/// differ.
		/// </summary>
		private bool isServerOrigin(string _url)
		{
			Uri target, server;
			if (!Uri.TryCreate(_url, UriKind.Absolute, out target) ||
				!Uri.TryCreate(serverUrl, UriKind.Absolute, out server))
				return false;
			return string.Equals(target.Scheme, server.Scheme, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(target.Host, server.Host, StringComparison.OrdinalIgnoreCase)
				&& target.Port == server.Port;
		}

	}
}
