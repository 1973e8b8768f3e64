/*
 * Connects to a WFS server and exposes each remote feature type as a GML sublayer of one compound
 * vector layer. setUp reads connection settings from the layer path or from global metadata, loads
 * the service description into the shared FWFS reader, picks a coordinate system and builds the
 * sublayers; optionally it also queries their attribute structure. DrawEx then downloads features
 * for the visible extent, either in one request per sublayer or page by page, and reloads or draws
 * each sublayer. FWFS exists only after setUp, so DrawEx and the query helpers depend on setUp
 * having run first.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Class which relays on WFS server operations.
	/// </summary>
	/// <remarks>
	///   <note type="warning">
	///     Always use DRAROVEL_Viewer.LayerAdd() to add a layer into the DRAROVEL_Viewer
	///     project to insure its proper initialization!
	///   </note>
	///   <para>
	///     For detail specification compliance please refer to the OpenGIS
	///     specification.
	///   </para>
	/// </remarks>
	/// <example>
	///   // set the WFS server operations
	///   GIS_Viewer.Get("L1").Path :=
	///     "wfs://www.someserver.example?SERVICE=WFS&amp;gis.version=1.1.0&amp;Name=Prefix&amp;Caption=Caption";
	/// </example>
	public class DRAROVEL_LayerWFS : DRAROVEL_LayerCompoundVector
	{
		internal string FUserAgent;
		internal string FProxyUrl;
		internal LorlaRel.RTL.TStringList FUseLayers;
		internal LorlaRel.RTL.TStringList FFoundLayers;
		internal DRAROVEL_FileWFS FWFS;
		internal int FTimeOut;
		internal bool FPagingEnabled;
		internal int FPageSize;
		/// <inheritdoc/>
		protected internal override void setUp(  )
		{
			DRAROVEL_LayerWFS self = this;
			int i, pos;
			DRAROVEL_LayerGML gml;
			LorlaRel.RTL.TStringList lst;
			string url;
			DRAROVEL_WFSFeature feature;
			// Frees any reader left from an earlier setUp, so the layer can be set up again
			// without leaking the previous connection.
			object obj = FWFS; LorlaRel.RTL.__Global.FreeObject(ref obj); FWFS = (DRAROVEL_FileWFS)obj;
			if (self.Viewer != null)
				FWFS = new DRAROVEL_FileWFS(self.Viewer.Ref, (object)this);
			else
				FWFS = new DRAROVEL_FileWFS((IGIS_Viewer)null, (object)this);
			FWFS.PasswordEvent = FOnPassword;
			// Non-server paths and embedded SQL paths carry their settings as a parameter list;
			// any other server path is used directly as the service URL.
			if (__Global.IsServerPath(self.Path) ? __Global.IsEmbeddedSQLPath(self.Path) : true)
			{
				lst = new LorlaRel.RTL.TStringList();
				try
				{
					__Global.ReadParamsFromPath(self.Path, lst);
					url = __Global.LstReadString(lst, "Url", "");
					self.Name = __Global.LstReadString(lst, "Name", self.Name);
					self.Caption = __Global.LstReadString(lst, "Caption", self.Caption);
					FUserAgent = __Global.LstReadString(lst, "UserAgent", FUserAgent);
					FProxyUrl = __Global.LstReadString(lst, "ProxyUrl", FProxyUrl);
					// Ensures a non-empty proxy ends with '?', matching the proxy form split off
					// the URL further down.
					if (!(LorlaRel.RTL.__Global.IsStringEmpty(FProxyUrl))
					    && FProxyUrl[LorlaRel.RTL.__Global.StringLast(FProxyUrl)] != '?')
						FProxyUrl += "?";
					FTimeOut = __Global.LstReadInteger(lst, "TimeOut", 90000);
					FPagingEnabled = __Global.LstReadBoolean(lst, "PagingEnabled", false);
					FPageSize = __Global.LstReadInteger(lst, "PageSize", 1000);
					// Url is the only required parameter; a missing or empty one fails setUp
					// before any network call.
					if (LorlaRel.RTL.__Global.IsStringEmpty(url))
						throw new EGIS_Exception(__Global._rsrc(__Global
								.GIS_RS_ERR_BADPARAM), "Url=", 0);
					// The reader receives the whole parameter list as its metadata, not just the
					// values read above.
					FWFS.Metadata.Assign(lst);
				}
				finally
				{
					obj = lst; LorlaRel.RTL.__Global.FreeObject(ref obj); lst = (LorlaRel.RTL.TStringList)obj;
				}
				FWFS.TimeOut = FTimeOut;
			}
			else
			{
				url = self.Path;
				// The global metadata default is overridden by a TimeOut URL parameter, which is
				// removed from the URL; StrToIntDef keeps the default when that parameter is
				// absent or not a number.
				FWFS.TimeOut = __Global.GisMetadataAsInteger("DRAROVEL_LayerWFS.TimeOut", 90000);
				FWFS.TimeOut = LorlaRel.RTL.__Global.StrToIntDef(__Global.URLGetAndDeleteParameterValue(ref url, "TimeOut"), FWFS
					.TimeOut);
				FPagingEnabled = __Global.GisMetadataAsBoolean("DRAROVEL_LayerWFS.PagingEnabled", false);
				FPageSize = __Global.GisMetadataAsInteger("DRAROVEL_LayerWFS.PageSize", 1000);
			}
			// A URL of the form proxy?http(s)://... is split here: the text before the embedded
			// scheme, including the '?', becomes the proxy and replaces any ProxyUrl parameter,
			// and the rest becomes the service URL.
			pos = LorlaRel.RTL.__Global.Pos("?http://", url);
			if (pos <= 0)
				pos = LorlaRel.RTL.__Global.Pos("?https://", url);
			if (pos > 0)
			{
				FProxyUrl = LorlaRel.RTL.__Global.Copy(url, 0, pos + 1);
				url = LorlaRel.RTL.__Global.Copy(url, pos + 1, 4096);
			}
			FWFS.UserAgent = FUserAgent;
			FWFS.ProxyUrl = FProxyUrl;
			FWFS.PagingEnabled = FPagingEnabled;
			FWFS.PageSize = FPageSize;
			url = __Global.URLFixed(url);
			try
			{
				// Any exception from Load is rethrown as a server error that carries the reader's
				// Error text.
				FWFS.Load(url);
			}
			catch (Exception)
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR),
				                         FWFS.Error, 0);
			}
			// Load can also report failure only through Error without throwing, so this is checked
			// separately.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(FWFS.Error))
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR),
				                         FWFS.Error, 0);
			// Layers that the reader lists as predefined replace whatever UseLayers already held.
			if (FWFS.PredefinedLayers.Count > 0)
				self.UseLayers.Assign(FWFS.PredefinedLayers);
			// Paging settings are read back after Load because DrawEx uses these fields, not the
			// ones passed to the reader.
			FPagingEnabled = FWFS.PagingEnabled;
			FPageSize = FWFS.PageSize;
			try
			{
				base.setUp();
			}
			catch (Exception exception)
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR),
				                         exception.Message, 0);
			}
			// The coordinate system comes first from the reader's predefined SRS, then from the
			// first predefined layer's default SRS, and otherwise from the SRS common to all
			// features.
			if (!(LorlaRel.RTL.__Global.IsStringEmpty(FWFS
						.PredefinedSRS)))
				SetCSByWKT(FWFS.PredefinedSRS);
			else if (FWFS.PredefinedLayers.Count > 0)
			{
				feature = FWFS[FWFS.PredefinedLayers[0]];
				if (feature != null)
					SetCSByWKT(feature.DefaultSRS);
			}
			else
				SetCSByWKT(FWFS.GetCommonSRS());
			if (FUseLayers.Count > 0)
			{
				// Only names in UseLayers that the reader knows become sublayers; unknown names
				// are skipped silently.
				for (i = 0; i < (FUseLayers.Count - 1) + 1; i++)
				{
					feature = FWFS[FUseLayers[i]];
					if (feature != null)
					{
						gml = new DRAROVEL_LayerGML();
						gml.BlockRTree = true;
						gml.Name = feature.Name;
						gml.Caption = feature.Title;
						gml.CS = self.CS;
						gml.Extent = FWFS.GetLayerExtent(gml.Name, gml.CS.EPSG);
						// A no-world extent is replaced by an all-zero extent, which
						// queryStructureFromData and the paging draw later treat as "no extent"
						// and recompute from the downloaded data.
						if (__Global.GisIsNoWorld(gml.Extent))
							gml.Extent = __Global
								.GisExtent(0, 0, 0, 0);
						// The shape set is Point, MultiPoint, Arc and Polygon.
						gml.SupportedShapes = default(DRAROVEL_ShapeType);
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Point;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.MultiPoint;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Arc;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Polygon;
						// Only the sublayer at index 0 starts active; if that name has no feature,
						// no sublayer is active.
						gml.Active = (i == 0);
						gml.AxisOrderReversed = FWFS.IsAxisReversed();
						self.Add(gml);
						FFoundLayers.Add(feature.Name);
					}
				}
			}
			else
				for (i = 0; i < (FWFS.FeaturesCount - 1) + 1; i++)
				{
					feature = FWFS[(object)i];
					if (feature != null)
					{
						gml = new DRAROVEL_LayerGML();
						gml.BlockRTree = true;
						gml.Name = feature.Name;
						gml.Caption = feature.Title;
						gml.CS = self.CS;
						gml.Extent = FWFS.GetLayerExtent(gml.Name, gml.CS.EPSG);
						gml.SupportedShapes = default(DRAROVEL_ShapeType);
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Point;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.MultiPoint;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Arc;
						gml.SupportedShapes = gml.SupportedShapes
						                    | DRAROVEL_ShapeType.Polygon;
						gml.Active = (i == 0);
						gml.AxisOrderReversed = FWFS.IsAxisReversed();
						self.Add(gml);
						FFoundLayers.Add(feature.Name);
					}
				}
			// Config and the projected extent are updated only after all sublayers exist, so the
			// extent covers them.
			ReadConfig();
			((DRAROVEL_LayerCompoundAbstract)this).RecalcProjectedExtent();
			// Global metadata selects how attribute structure is filled: 0 skips it, 1 parses the
			// DescribeFeatureType schema, and 2 downloads data with QueryStructure set, which the
			// finally always clears again.
			switch (__Global.GisMetadataAsInteger("DRAROVEL_LayerWFS.QueryStructureMode", 0))
			{
				case 0 :
				{
					break;
				}
				case 1 :
				{
					self.queryStructureFromSchema();
					break;
				}
				case 2 :
				{
					FWFS.QueryStructure = true;
					try
					{
						self.queryStructureFromData();
					}
					finally
					{
						FWFS.QueryStructure = false;
					}
					break;
				}
			}
			FFileInfo = "OpenGIS Web Feature Service (WFS)" +
			            "\r\n" +
			            FWFS.Version;
		}
		/// <summary>
		/// Fetches feature data for every sublayer within the layer's unprojected extent and loads
		/// it once, so the sublayers get their fields. Shapes are then reverted and extents
		/// restored, so only structure is kept.
		/// </summary>
		internal void queryStructureFromData(  )
		{
			DRAROVEL_LayerWFS self = this;
			int i;
			DRAROVEL_LayerGML gml;
			LorlaRel.RTL.TStringList lst;
			DRAROVEL_WFSFeature feature;
			bool ready;
			DRAROVEL_Extent projected = self.ProjectedExtent;
			DRAROVEL_Extent extent = UnprojectExtent(projected);
			ready = false;
			DRAROVEL_Extent common, oldExtent;
			bool noExtent;
			object obj;
			// Requests are repeated until a pass finds data ready, or until HourglassShake returns
			// true.
			while (!ready)
			{
				ready = true;
				for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
				{
					gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
					common = __Global.GisCommonExtent(extent, gml.Extent);
					feature = FWFS[gml.Name];
					ready = feature.IsDataReady();
					if (!ready)
						FWFS.GetFeatureData(feature, common);
					if (self.HourglassShake())
						break;
				}
				if (self.HourglassShake())
					break;
			}
			// Second pass: each sublayer is reopened on its feature's data stream.
			for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
			{
				gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
				feature = FWFS[gml.Name];
				oldExtent = gml.Extent;
				// An all-zero stored extent means the extent was unknown in setUp, so it is
				// recomputed from the data instead of restored.
				noExtent = __Global.GisIsSameExtent(oldExtent,
				                                    __Global.GisExtent(0, 0, 0, 0));
				if (feature.IsDataReady())
					gml.Stream = feature.Data;
				gml.Renderer = self.Renderer;
				gml.Path = "";
				try
				{
					if (!(feature.IsDataValid()))
						LorlaRel.RTL.__Global.Abort();
					lst = new LorlaRel.RTL.TStringList();
					try
					{
						// ReOpen is bracketed by saving and restoring ParamsList, so the
						// sublayer's parameters are the same after reopening.
						gml.ParamsList.SaveToStrings(lst);
						gml.ReOpen();
						gml.ParamsList.LoadFromStrings(lst);
					}
					finally
					{
						obj = lst; LorlaRel.RTL.__Global.FreeObject(ref obj); lst = (LorlaRel.RTL.TStringList)obj;
					}
					gml.Path = feature.LastUrl;
					gml.CS = self.CS;
					gml.RecalcProjectedExtent();
				}
				catch (Exception)
				{ /*ignore*/
				}
				gml.RevertShapes();
				feature.ResetState();
				if (noExtent)
					gml.RecalcProjectedExtent();
				else
					gml.Extent = oldExtent;
				if (self.HourglassShake())
					break;
			}
		}
		/// <summary>
		/// Fills each sublayer's attribute structure from the server's DescribeFeatureType schema,
		/// freeing each schema stream after parsing.
		/// </summary>
		internal void queryStructureFromSchema(  )
		{
			DRAROVEL_LayerWFS self = this;
			int i;
			DRAROVEL_LayerGML gml;
			Stream schema;
			for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
			{
				gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
				schema = FWFS.DescribeFeatureType(gml.Name);
				try
				{
					gml.ParseSchemaStream(schema);
				}
				finally
				{
					object obj = schema; LorlaRel.RTL.__Global.FreeObject(ref obj); schema = (Stream)obj;
				}
				if (self.HourglassShake())
					break;
			}
		}
		/// <inheritdoc/>
		protected internal override void doDestroy(  )
		{
			// The layer owns both name lists and the reader, and frees them before the base class
			// is destroyed.
			object obj = FUseLayers; LorlaRel.RTL.__Global.FreeObject(ref obj); FUseLayers = (LorlaRel.RTL
					.TStringList)obj;
			obj = FFoundLayers; LorlaRel.RTL.__Global.FreeObject(ref obj); FFoundLayers = (LorlaRel.RTL
					.TStringList)obj;
			obj = FWFS; LorlaRel.RTL.__Global.FreeObject(ref obj); FWFS = (DRAROVEL_FileWFS)obj;
			base.doDestroy();
		}
		/// <summary>
		///   Default constructor.
		/// </summary>
		public DRAROVEL_LayerWFS(
		  )
		{
			// Both name lists are created here, so UseLayers can be filled before setUp; FWFS
			// stays null until setUp.
			FSubType |= 1;
			FUseLayers = new LorlaRel.RTL.TStringList();
			FFoundLayers = new LorlaRel.RTL.TStringList();
			FUserAgent = __Global.GetDefaultUserAgent("ttkWP");
			FProxyUrl = "";
			FWFS = null;
		}
		/// <inheritdoc/>
		public override bool Draw()
		{
			DRAROVEL_LayerWFS self = this;
			// With a viewer the extent to draw comes from drawExtentEx; without one, the whole
			// projected extent is used.
			self.resetMustReproject();
			bool result;
			if (self.Viewer != null)
				result = DrawEx(self.drawExtentEx());
			else
				result = DrawEx(self.ProjectedExtent);
			return result;
		}
		/// <inheritdoc/>
		public override bool DrawEx(
		  DRAROVEL_Extent _extent
		  )
		{
			DRAROVEL_LayerWFS self = this;
			int i;
			DRAROVEL_LayerGML gml;
			LorlaRel.RTL.TStringList errText, saved;
			string msg;
			DRAROVEL_WFSFeature feature;
			bool ready;
			DRAROVEL_Extent viewExtent, queryExtent, layerExtent;
			int added, total;
			bool stopped;
			DRAROVEL_LayerVector tmp;
			DRAROVEL_Extent oldExtent;
			bool noExtent, contained = default(bool), ignore;
			bool visible;
			object obj;
			layerExtent = default(DRAROVEL_Extent);
			oldExtent = default(DRAROVEL_Extent);
			noExtent = false;
			ready = false;
			if (self.Viewer != null)
			{
				visible = self.IsVisible(_extent);
				// An invisible layer returns false at once; every other path returns true.
				if (!(visible))
					return visible;
				layerExtent = self.Viewer.Ref.UnrotatedExtent(self.Viewer
					.Ref.VisibleExtent);
				viewExtent = __Global.GisCommonExtent(layerExtent, self.ProjectedExtent);
			}
			else
				viewExtent = _extent;
			queryExtent = UnprojectExtent(viewExtent);
			// Without paging, one pass requests data for each active sublayer and a second pass
			// loads and draws it.
			if (!(FPagingEnabled))
			{
				while (!ready)
				{
					ready = true;
					for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
					{
						gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
						if (!(gml.Active))
						{
						}
						else
						{
							oldExtent = gml.Extent;
							layerExtent = __Global.GisCommonExtent(queryExtent, gml.Extent);
							feature = FWFS[gml.Name];
							// A new request is made only when the query extent is not contained in
							// the extent last fetched for that feature; otherwise the current
							// shapes are kept.
							if (!(__Global.GisIsContainExtent(layerExtent,
							                                  feature.LastExtent)))
							{
								gml.RevertShapes();
								ready = feature.IsDataReady();
								if (!ready)
									FWFS.GetFeatureData(feature, layerExtent);
							}
							if (self.HourglassShake())
								break;
						}
					}
					if (self.HourglassShake())
						break;
				}
				for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
				{
					gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
					if (!(gml.Active))
					{
					}
					else
					{
						// A sublayer is reloaded only if its extent is no-world or it holds no
						// shapes; other sublayers are just drawn.
						if ((__Global.GisIsNoWorld(gml.Extent))
						    || (gml.Items.Count == 0))
						{
							oldExtent = gml.Extent;
							layerExtent = __Global.GisCommonExtent(queryExtent, gml.Extent);
							feature = FWFS[gml.Name];
							if (feature.IsDataReady())
								gml.Stream = feature.Data;
							gml.Renderer = self.Renderer;
							gml.Path = "";
							try
							{
								if (!(feature
									    .IsDataValid()))
									LorlaRel.RTL.__Global.Abort();
								saved = new LorlaRel.RTL.TStringList();
								try
								{
									gml.ParamsList.SaveToStrings(saved);
									// Unlike queryStructureFromData, the parameter serial is also
									// reset before reopening.
									gml.ParamsList.ResetSerial();
									gml.ReOpen();
									gml.ParamsList
									 .LoadFromStrings(saved);
								}
								finally
								{
									obj = saved; LorlaRel.RTL.__Global.FreeObject(ref obj); saved = (LorlaRel.RTL.TStringList)obj;
								}
								gml.Path = feature.LastUrl;
								gml.CS = self.CS;
								gml.RecalcProjectedExtent();
							}
							catch (Exception)
							{
								// The response body is read as the server's error text. A 504 is
								// dropped unless the "DRAROVEL_LayerWFS.Ignore.504" metadata is false;
								// any other error is thrown.
								errText = new LorlaRel.RTL.TStringList();
								try
								{
									errText.LoadFromStream(gml.Stream);
									msg = LorlaRel.RTL.__Global.
											Format(__Global._rsrc(__Global.
										                     GIS_RS_ERR_SERVER_ERROR),
									               new object[] { errText.Text });
									if (!(LorlaRel.RTL.__Global
											.IsStringEmpty(msg)))
									{
										ignore = false;
										feature = FWFS[gml.Name];
										if (feature.HTTPStatus == 504
										    && __Global.GisMetadataAsBoolean
										    ( "DRAROVEL_LayerWFS.Ignore.504", true
										    ))
											ignore = true;
										if (!(ignore))
											throw new EGIS_Exception
												(msg, self.Path, 0);
									}
								}
								finally
								{
									obj = errText; LorlaRel.RTL.__Global.FreeObject(ref obj); errText = (LorlaRel.RTL.TStringList)obj;
								}
							}
							// LastExtent records the query extent even when loading failed or the
							// 504 was ignored, so the next draw of the same area does not request
							// it again.
							feature.ResetState();
							feature.LastExtent = layerExtent;
							gml.Extent = oldExtent;
						}
						if (self.Viewer != null)
							gml.Draw();
						if (self.HourglassShake())
							break;
					}
				}
			}
			else
			{
				// In paging mode each active sublayer is downloaded page by page, and each page is
				// drawn as it arrives.
				stopped = false;
				while (!ready)
				{
					ready = true;
					for (i = 0; i < (self.SubLayers.Count - 1) + 1; i++)
					{
						gml = (object)self.SubLayers[i] as DRAROVEL_LayerGML;
						if (!(gml.Active))
						{
						}
						else
						{
							layerExtent = __Global.GisCommonExtent(queryExtent, gml.Extent);
							feature = FWFS[gml.Name];
							try
							{
								// If the query extent is contained in the last fetched extent,
								// nothing is requested and the finally just draws the sublayer.
								contained = __Global
										.GisIsContainExtent(layerExtent, feature.LastExtent);
								if (!(contained))
								{
									gml.RevertShapes();
									feature.ResetDataPage();
									total = 0;
									oldExtent = gml.Extent;
									noExtent = __Global.GisIsSameExtent(oldExtent,
									                                    __Global.GisExtent(0, 0, 0, 0));
									while (true)
									{
										ready = feature.IsDataReady();
										if (!ready)
											stopped = !(FWFS.GetFeatureData(feature,
										                          layerExtent));
										else if (feature.IsDataValid())
										{
											gml.Stream = feature.Data;
											gml.Renderer = self.Renderer;
											gml.Path = "";
											// Each page is appended to the sublayer's shapes, and
											// added counts them for the feature's running total.
											added = gml.AddFromStream();
											total += added;
											feature.IncreaseDataCount(added);
											gml.Path = feature.LastUrl;
											feature.Data.Position = 0;
											if (self.Viewer != null)
											{
												// With a viewer, a temporary vector layer gets
												// shapes from the sublayer using the query GIS_UID>=
												// followed by the added count, and draws them before
												// the next page is fetched.
												tmp = new DRAROVEL_LayerVector
													();
												try
												{
													tmp.Renderer =
															self.Renderer;
													tmp.Viewer =
															self.Viewer;
													tmp.Path = "";
													tmp.Params
													 .Assign(gml.Params);
													tmp.CS = self.CS;
													tmp.MergeLayer
														((DRAROVEL_LayerVector)
														 gml, gml.Extent,
														 DRAROVEL_ShapeType.Unknown,
														 "GIS_UID>=" + LorlaRel.RTL.__Global.
														 IntToStr(added), false,
														 false);
													tmp.RecalcProjectedExtent();
													tmp.Draw();
												}
												finally
												{
													obj = tmp; LorlaRel.RTL.__Global.FreeObject(ref obj); tmp = (DRAROVEL_LayerVector)obj;
												}
											}
											feature.ResetState();
											// The page advances by the count received, capped at
											// FPageSize; for example, 300 shapes with a page size
											// of 1000 advances by 300, while an empty page ends
											// the loop.
											if (added < FPageSize)
												feature.NextDataPage(added);
											else
												feature.NextDataPage(FPageSize);
											if (added == 0)
												break;
										}
										else
										{
											errText = new LorlaRel.RTL.TStringList
												();
											try
											{
												// The feature data is read as the server's error
												// text; a 504 is dropped unless the
												// "DRAROVEL_LayerWFS.Ignore.504" metadata is false,
												// and the loop ends either way.
												errText.LoadFromStream(feature.Data);
												msg = LorlaRel.RTL.__Global.
														Format(__Global._rsrc
															(__Global.
															 GIS_RS_ERR_SERVER_ERROR),
														 new object[] { errText.Text });
												if (!(LorlaRel.RTL.__Global
														.IsStringEmpty(msg)))
												{
													ignore = false;
													if (feature.HTTPStatus == 504
													    && __Global.
													    GisMetadataAsBoolean
													    ("DRAROVEL_LayerWFS.Ignore.504",
													     true))
														ignore = true;
													if (ignore == false)
														throw new
																EGIS_Exception
																	(msg,
																	 self.Path,
																	 0);
												}
											}
											finally
											{
												obj = errText; LorlaRel.RTL.__Global.FreeObject(ref obj); errText = (LorlaRel.RTL.TStringList)obj;
											}
											break;
										}
										// A false return from GetFeatureData or a true
										// HourglassShake stops every level of the loop.
										if (stopped || self.HourglassShake())
										{
											stopped = true;
											break;
										}
									}
									if (stopped || self.HourglassShake())
										break;
									// LastExtent is only updated when the download was not
									// stopped, so an interrupted area is requested again on the
									// next draw.
									feature.LastExtent = layerExtent;
								}
							}
							finally
							{
								// Feature state is reset and the sublayer extent restored or
								// recomputed, even when an exception leaves the loop.
								feature.ResetState();
								if (!(contained))
								{
									if (noExtent)
										gml.RecalcProjectedExtent();
									else
										gml.Extent = oldExtent;
								}
								if (self.Viewer != null)
									gml.Draw();
							}
						}
					}
					if (stopped || self.HourglassShake())
						break;
				}
			}
			return true;
		}
		/// <inheritdoc/>
		public override bool PreRecognize(
		  string _path,
		  ref string _new_path
		  )
		{
			// The path needs the base check plus one of these: a Storage parameter of WFS, a
			// SERVICE parameter of WFS in any case, or "/WFS" anywhere in the upper-cased path.
			bool result = base.PreRecognize(_path, ref _new_path)
			         && ((__Global.GetParamFromPath(_path, "Storage") == "WFS")
			             || (LorlaRel.RTL.__Global.UpperCase(__Global.URLGetParameterValue(
			                                          _path, "SERVICE")) == "WFS")
			             || LorlaRel.RTL.__Global.Pos("/WFS", LorlaRel.RTL.__Global.UpperCase(_path)) > 0);
			return result;
		}
		public string UserAgent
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
		public string ProxyUrl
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
		/// Only the list reference is exposed; callers fill its contents before setUp, and setUp
		/// replaces them with predefined layers when there are any.
		/// </summary>
		public LorlaRel.RTL.TStringList
			UseLayers
		{
			get
			{
				return FUseLayers;
			}
		}
		/// <summary>
		/// Lists the names of the sublayers that setUp created, in creation order.
		/// </summary>
		public LorlaRel.RTL.TStringList
			FoundLayers
		{
			get
			{
				return FFoundLayers;
			}
		}
		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return LorlaRel.RENNORIX.DRAROVEL_LayerWFS.MetaClass.Instance;
		}
		/// <inheritdoc  cref="LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass"/>
		new public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerCompoundVector.MetaClass
		{ /// <inheritdoc/>
			protected internal MetaClass(
			  )
			{
			}
			static MetaClass(
			  )
			{
				// The single Instance is created by the static constructor, and @new gives a
				// fresh, not yet set-up layer.
				Instance = new LorlaRel.RENNORIX.DRAROVEL_LayerWFS.MetaClass();
			}
			public static readonly new LorlaRel.RENNORIX .DRAROVEL_LayerWFS.MetaClass Instance;
			public override Type ActualType()
			{
				return typeof( LorlaRel.RENNORIX.DRAROVEL_LayerWFS );
			}
			public override System.Object @new()
			{
				return new LorlaRel.RENNORIX.DRAROVEL_LayerWFS ( );
			}
		};
	}
}
