/*
 * Reads a WMS (Web Map Service) capabilities document into a tree of Nri layer records and builds
 * GetMap and GetFeatureInfo request URLs from it. ParseUrl runs first: it moves the standard WMS
 * parameters from a user URL into the forced* fields, keeps the rest as extraQuery, then fetches
 * the capabilities and loads them into xmlDocument. LoadCapabilities then walks that document to
 * fill the service metadata, the format lists, the layer tree under rootLayer and the Get/Post
 * endpoint URLs. BuildSimpleCapabilities instead builds the tree from the forced values alone.
 * GetMap and GetFeatureInfo combine these results with caller values through buildUrl and fetch,
 * and the query methods walk the tree recursively.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.XML;
using __Global = LorlaRel.RTL.__Global;

namespace Internal {
	/// <summary>
	/// Internal class
	/// </summary>
	internal class WmsCapabilities : DRAROVEL_ObjectDisposable {
		/// <summary>
		/// Holds the parsed capabilities. ParseUrl fills it on a 200 response, and LoadCapabilities
		/// fills it from a stream. doDestroy frees it.
		/// </summary>
		internal	IXMLDocument xmlDocument;
		internal	string proxyUrl;
		/// <summary>
		/// Full URL of the previous GetMap request. GetMap skips the download when it would build
		/// the identical URL again.
		/// </summary>
		internal	string lastMapUrl;
		internal	string serviceTitle;
		internal	string serviceAbstract;
		internal	string serviceFees;
		internal	string serviceAccessConstraints;
		/// <summary>
		/// Set by LoadCapabilities from MaxWidth/MaxHeight, capped at 4096, or fixed at 1999 by
		/// BuildSimpleCapabilities.
		/// </summary>
		internal	int maxWidth;
		internal	int maxHeight;
		/// <summary>
		/// Both lists are filled from the Format children of the GetMap and GetFeatureInfo request
		/// elements.
		/// </summary>
		internal	TStringList mapFormats;
		internal	TStringList featureInfoFormats;
		/// <summary>
		/// Taken from the root version attribute, from forcedVersion, or from the version given to
		/// the last GetMap or GetFeatureInfo call.
		/// </summary>
		internal	string version;
		/// <summary>
		/// Service address left after ParseUrl removes the WMS parameters and URLGetPath trims the
		/// query.
		/// </summary>
		internal	string path;
		/// <summary>
		/// Empty after a Service section is found. Otherwise it holds ServiceException text, a
		/// fixed message, or an HTTP status message built by ParseUrl.
		/// </summary>
		internal	string error;
		internal	IGIS_Viewer viewer;
		internal	Object owner;
		/// <summary>
		/// Values taken from the user URL by ParseUrl. BuildSimpleCapabilities builds layers from
		/// them, and a non-empty forcedVersion replaces the version passed to GetMap and
		/// GetFeatureInfo.
		/// </summary>
		internal	string forcedVersion;
		internal	string forcedFormat;
		/// <summary>
		/// The user's own query parameters, ending with '&amp;' when non-empty so they can be
		/// prefixed to generated query strings.
		/// </summary>
		internal	string extraQuery;
		internal	string bboxText;
		/// <summary>
		/// Starts as GisNoWorld and is overwritten only when BBOX has at least four parseable
		/// values.
		/// </summary>
		internal	DRAROVEL_Extent forcedExtent;
		internal	string forcedStyles;
		internal	TStringList forcedLayers;
		internal	string forcedSrs;
		internal	string forcedInfoFormat;
		/// <summary>
		/// Written by fetch before each request.
		/// </summary>
		internal	string lastUrl;
		/// <summary>
		/// Name of the coordinate system parameter: "SRS" by default, "CRS" once the version
		/// compares at or above "1.3.0".
		/// </summary>
		internal	string srsParamName;
		internal	string userName;
		internal	string userPassword;
		internal	string userAgent;
		internal	int timeOut;
		/// <summary>
		/// Running total of downloaded stream sizes, added to by fetch and never reset here.
		/// </summary>
		internal	long bytesRead;
		internal	bool simpleMode;
		/// <summary>
		/// Root of the layer tree. Its depth field is -1, and top-level Layer elements become its
		/// children.
		/// </summary>
		internal	Nri rootLayer;
		internal	TStringList extraNames;
		/// <summary>
		/// layerNames and layerTitles are index-aligned: parseLayer always adds to both together.
		/// </summary>
		internal	TStringList layerNames;
		/// <summary>
		/// Sorted with duplicates ignored, so every CRS code seen in any layer appears once.
		/// </summary>
		internal	TStringList allCrs;
		internal	TStringList layerTitles;
		/// <summary>
		/// Name/value lists holding "Get" and "Post" endpoint links, as written by parseDcpType.
		/// </summary>
		internal	TStringList mapUrls;
		internal	TStringList featureInfoUrls;
		/// <summary>
		/// Optional handler used by produceTemplate to rewrite the user name and password.
		/// </summary>
		internal	DRAROVEL_TemplateProducerEvent templateProducerEvent;

		/// <summary>
		/// Find text of a child node based on its name.
		/// </summary>
		internal string getNodeText(IXMLNode node, string name) {
			IXMLNode child;
			string result = default(string);
			// A null node returns null. A node that lacks the named child returns an empty string
			// instead.
			if (node == null) {
				return result;
			}
			child = node.ChildNodes.FindNode(name);
			if (child != null) {
				result = child.Text;
			} else {
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Find value of an attribute based on its name.
		/// </summary>
		internal Object getAttribute(IXMLNode node, string name) {
			IXMLNode attr;
			// A missing node or attribute leaves the Unassigned variant. Callers convert the
			// result with VarToString, or with VarToBoolean inside a try block whose catch
			// supplies a default.
			Object result = LorlaRel.RTL.__Global.Unassigned();
			if (node == null) {
				return result;
			}
			attr = node.AttributeNodes.FindNode(name);
			if (attr != null) {
				result = attr.Text;
			}
			return result;
		}

		/// <summary>
		/// Creates complete url adding query to the url path
		/// </summary>
		/// <param name="query"> query parameter </param>
		/// <param name="url"> gis url </param>
		internal string buildUrl(string query, string url) {
			UrlParts parts;
			int len;
			UrlParts empty;
			empty = new UrlParts();
			parts = empty;
			string result = default(string);
			// An empty url returns null without building anything.
			if (LorlaRel.RTL.__Global.IsStringEmpty(url)) {
				return result;
			}
			parts.strpath = url;
			parts.query = query;
			// mergeQuery removes from url any parameter whose name also appears in query, so the
			// query's values win.
			mergeQuery(ref parts);
			len = parts.strpath != null ? parts.strpath.Length : 0;
			while (parts.strpath[len - 1] == '?') {
				len--;
				LorlaRel.RTL.__Global.SetLengthStr(ref parts.strpath, len);
			}
			len = parts.strpath != null ? parts.strpath.Length : 0;
			while (parts.strpath[len - 1] == '&') {
				len--;
				LorlaRel.RTL.__Global.SetLengthStr(ref parts.strpath, len);
			}
			if (LorlaRel.RTL.__Global.Pos("?", parts.strpath) > 0) {
				result = parts.strpath + "&" + parts.query;
			} else {
				result = parts.strpath + "?" + parts.query;
			}
			return result;
		}
		/// <summary>
		/// Joins the items with commas after percent-encoding each byte outside the character set
		/// tested below. For example, the item "a b" becomes "a%20b", and the items "x" and "y"
		/// become "x,y". The separating commas are not encoded.
		/// </summary>
		internal string encodeList(TStrings list) {
			string result = default(string);
			int i, j;
			string item;
			byte code;
			byte[] bytes;
			int last = list.Count - 1;
			i = 0;
			if (i <= last) {
				last++;
				do {
					item = list[i];
					if (!LorlaRel.RTL.__Global.IsStringEmpty(result)) {
						result += ",";
					}
					// Encoding works on UTF-8 bytes, so a non-ASCII character turns into one
					// %-escape per byte.
					bytes = Encoding.UTF8.GetBytes(item);
					{
						for (j = 0; j < bytes.Length; j++) {
							code = bytes[j];
							char ch = (char)code;
							if ((ch >= '1' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || ch == '_' || ch == '-' || ch == '.' || ch == '~') {
								result += new string((char)code, 1);
							} else {
								result += LorlaRel.RTL.__Global.Format("%%%x", new object[]{(object)code});
							}
						}
					}
					i++;
				} while (i != last);
			}
			return result;
		}

		/// <summary>
		/// Downloads data from the given URL.
		/// </summary>
		/// <param name="url"> URL to be downloaded (http only) </param>
		/// <param name="user"> User Name </param>
		/// <param name="password"> Password </param>
		internal DRAROVEL_HttpResponse fetch(string url, string user, string password) {
			WmsCapabilities self = this;
			// Recorded before the request, so GetLastUrl reports the URL even when the download
			// fails.
			lastUrl = url;
			// ProxyUrl is prepended as plain text; in C# a null proxy concatenates as nothing.
			// doBusy is passed as the busy callback so the viewer can cancel a long download.
			DRAROVEL_HttpResponse response = DRAROVEL_WebUtils.HttpFetch(self.ProxyUrl + url, null, doBusy, true, self.TimeOut, self.UserAgent, "", user, password, true);
			if (response.Stream != null) {
				// Only responses that carry a stream add to bytesRead.
				bytesRead += TStreamExtender.Size(response.Stream);
			}
			return response;
		}
		internal void doBusy(object sender, DRAROVEL_BusyEventArgs e) {
			// Without a viewer, this handler leaves Abort as it is.
			if (viewer != null) {
				e.Abort = viewer.HourglassShake();
			}
		}
		/// <summary>
		/// Creates one Nri for a Layer element and attaches it under parentLayer, or under
		/// rootLayer when that is null. It then fills the layer from the element's children and
		/// records its name. Finally it recurses into nested Layer elements, so the tree mirrors
		/// the document's nesting.
		/// </summary>
		protected internal void parseLayer(IXMLNode node, Nri parentLayer) {
			WmsCapabilities self = this;
			Nri layer = new Nri();
			int last;
			int idx;
			int tokenIdx;
			IXMLNodeList nodes;
			IXMLNode child;
			string title;
			string minScale;
			string maxScale;
			string text;
			object obj;
			int tokenLast;
			rrq box;
			DRAROVEL_Tokenizer tokenizer;
			string crs;
			if (parentLayer == null) {
				rootLayer.bVHs.Add(layer);
			} else {
				parentLayer.bVHs.Add(layer);
			}
			layer.SVHM = parentLayer;
			// Top-level layers get depth 0 and each nested level adds one; for example, a Layer
			// inside a Layer gets 1.
			if (parentLayer == null) {
				layer.yVHj = 0;
			} else {
				layer.yVHj = parentLayer.yVHj + 1;
			}
			try {
				// A conversion that throws leaves the layer not queryable.
				layer.sVHa = LorlaRel.RTL.__Global.VarToBoolean(self.getAttribute(node, "queryable"));
			} catch (Exception) {
				layer.sVHa = false;
			}
			layer.RVH7 = self.getNodeText(node, "Title");
			layer.JVH2 = self.getNodeText(node, "Name");
			layer.RVHD = self.getNodeText(node, "Abstract");
			// A LatLonBoundingBox is read from its minx/maxx/miny/maxy attributes. Each coordinate
			// that fails to parse becomes 0 on its own, without affecting the others.
			child = node.ChildNodes.FindNode("LatLonBoundingBox");
			if (child != null) {
				try {
					layer.aVHv.XMin = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "minx")));
				} catch (Exception) {
					layer.aVHv.XMin = 0;
				}
				try {
					layer.aVHv.XMax = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "maxx")));
				} catch (Exception) {
					layer.aVHv.XMax = 0;
				}
				try {
					layer.aVHv.YMin = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "miny")));
				} catch (Exception) {
					layer.aVHv.YMin = 0;
				}
				try {
					layer.aVHv.YMax = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "maxy")));
				} catch (Exception) {
					layer.aVHv.YMax = 0;
				}
			} else {
				// Otherwise the extent starts as GisNoWorld and tries EX_GeographicBoundingBox.
				// That box stays GisNoWorld when the element is absent.
				layer.aVHv = LorlaRel.RENNORIX.__Global.GisNoWorld();
				child = node.ChildNodes.FindNode("EX_GeographicBoundingBox");
				if (child != null) {
					try {
						// Each bound is read first as child element text, then as an attribute of
						// the same name.
						text = self.getNodeText(child, "westBoundLongitude");
						if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							text = LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "westBoundLongitude"));
						}
						try {
							layer.aVHv.XMin = LorlaRel.RTL.__Global.DotStrToFloat(text);
						} catch (Exception) {
							layer.aVHv.XMin = 0;
						}
						text = self.getNodeText(child, "eastBoundLongitude");
						if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							text = LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "eastBoundLongitude"));
						}
						// An empty east or north bound becomes 0 without attempting a parse.
						if (!LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							try {
								layer.aVHv.XMax = LorlaRel.RTL.__Global.DotStrToFloat(text);
							} catch (Exception) {
								layer.aVHv.XMax = 0;
							}
						} else {
							layer.aVHv.XMax = 0;
						}
						text = self.getNodeText(child, "southBoundLatitude");
						if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							text = LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "southBoundLatitude"));
						}
						try {
							layer.aVHv.YMin = LorlaRel.RTL.__Global.DotStrToFloat(text);
						} catch (Exception) {
							layer.aVHv.YMin = 0;
						}
						text = self.getNodeText(child, "northBoundLatitude");
						if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							text = LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "northBoundLatitude"));
						}
						if (!LorlaRel.RTL.__Global.IsStringEmpty(text)) {
							try {
								layer.aVHv.YMax = LorlaRel.RTL.__Global.DotStrToFloat(text);
							} catch (Exception) {
								layer.aVHv.YMax = 0;
							}
						} else {
							layer.aVHv.YMax = 0;
						}
					} catch (Exception) {
						// Any other failure while reading the geographic box resets the whole
						// extent to GisNoWorld.
						layer.aVHv = LorlaRel.RENNORIX.__Global.GisNoWorld();
					}
				} else {
					layer.aVHv = LorlaRel.RENNORIX.__Global.GisNoWorld();
				}
			}
			minScale = "";
			maxScale = "";
			// One pass over the children collects bounding boxes, CRS codes, style names and scale
			// limits. Because scale values are overwritten, the last scale element in document
			// order wins.
			nodes = node.ChildNodes;
			if (nodes != null) {
			last = nodes.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					if (nodes[idx].NodeName == "BoundingBox") {
						box = new rrq();
						try {
							try {
								box.uVHw.XMin = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "minx")));
							} catch (Exception) {
								box.uVHw.XMin = 0;
							}
							try {
								box.uVHw.XMax = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "maxx")));
							} catch (Exception) {
								box.uVHw.XMax = 0;
							}
							try {
								box.uVHw.YMin = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "miny")));
							} catch (Exception) {
								box.uVHw.YMin = 0;
							}
							try {
								box.uVHw.YMax = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "maxy")));
							} catch (Exception) {
								box.uVHw.YMax = 0;
							}
							// The code comes from the SRS attribute, falling back to CRS when SRS
							// is empty.
							box.AVHn = LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "SRS"));
							if (LorlaRel.RTL.__Global.IsStringEmpty(box.AVHn)) {
								box.AVHn = LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "CRS"));
							}
							// The case-insensitive alias "EPSG:WGS84(DD)" is stored as
							// "EPSG:4326", so lookups by CRS match either spelling.
							if (LorlaRel.RTL.__Global.CompareText(box.AVHn, "EPSG:WGS84(DD)") == 0) {
								box.AVHn = "EPSG:4326";
							}
							// Boxes whose extent GisIsNoWorld reports are freed instead of kept.
							// Any exception while building a box also frees it.
							if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(box.uVHw)) {
								obj = box; __Global.FreeObject(ref obj); box = (rrq)obj;
							} else {
								layer.XVHg.Add(box);
							}
						} catch (Exception) {
							obj = box; __Global.FreeObject(ref obj); box = (rrq)obj;
						}
					} else if (nodes[idx].NodeName == "SRS" || nodes[idx].NodeName == "CRS") {
						tokenizer = new DRAROVEL_Tokenizer();
						try {
							// One element may list several codes separated by commas, spaces or
							// semicolons. For example, "EPSG:4326 EPSG:3857" adds two entries to
							// XVHF and to allCrs.
							tokenizer.Execute(nodes[idx].Text, new char[]{',', ' ', ';'});
							tokenLast = tokenizer.Result.Count - 1;
							tokenIdx = 0;
							if (tokenIdx <= tokenLast) {
								tokenLast++;
								do {
									crs = tokenizer.Result[tokenIdx];
									if (LorlaRel.RTL.__Global.CompareText(crs, "EPSG:WGS84(DD)") == 0) {
										crs = "EPSG:4326";
									}
									layer.XVHF.Add(crs);
									allCrs.Add(crs);
									tokenIdx++;
								} while (tokenIdx != tokenLast);
							}
						} finally { obj = tokenizer; __Global.FreeObject(ref obj); tokenizer = (DRAROVEL_Tokenizer)obj; }
					} else if (nodes[idx].NodeName == "Style") {
						// Each Style contributes its Name text, or an empty string when it has no
						// Name child.
						layer.QVH0.Add(self.getNodeText(nodes[idx], "Name"));
					} else if (nodes[idx].NodeName == "MaxScaleDenominator") {
						maxScale = nodes[idx].Text;
					} else if (nodes[idx].NodeName == "MinScaleDenominator") {
						minScale = nodes[idx].Text;
					} else if (nodes[idx].NodeName == "ScaleHint") {
						// A ScaleHint sets both limits from its min and max attributes.
						minScale = LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "min"));
						maxScale = LorlaRel.RTL.__Global.VarToString(self.getAttribute(nodes[idx], "max"));
					}
					idx++;
				} while (idx != last);
			}
			}
			// The legend format and link come from the first Style's LegendURL, reached through
			// the child indexers.
			layer.NVHU.qVH4 = self.getNodeText(node.ChildNodes["Style"].ChildNodes["LegendURL"], "Format");
			child = node.ChildNodes["Style"].ChildNodes["LegendURL"].ChildNodes["OnlineResource"];
			if (child != null) {
				layer.NVHU.HVH9 = LorlaRel.RTL.__Global.VarToString(self.getAttribute(child, "xlink:href"));
			}
			// When a layer repeats its parent's name, the parent also takes the child's legend
			// format and link.
			if (layer.SVHM != null && layer.SVHM.JVH2 == layer.JVH2) {
				layer.SVHM.NVHU.qVH4 = layer.NVHU.qVH4;
				layer.SVHM.NVHU.HVH9 = layer.NVHU.HVH9;
			}
			// Ensures at least one style entry, an empty name, when the element declared none.
			if (layer.QVH0.Count == 0) {
				layer.QVH0.Add("");
			}
			// An empty or unparseable scale becomes 0.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(minScale)) {
				try {
					layer.MVH3 = LorlaRel.RTL.__Global.DotStrToFloat(minScale);
				} catch (Exception) {
					layer.MVH3 = 0;
				}
			} else {
				layer.MVH3 = 0;
			}
			if (!LorlaRel.RTL.__Global.IsStringEmpty(maxScale)) {
				try {
					layer.bVHm = LorlaRel.RTL.__Global.DotStrToFloat(maxScale);
				} catch (Exception) {
					layer.bVHm = 0;
				}
			} else {
				layer.bVHm = 0;
			}
			// Each non-empty name is listed once, in document pre-order. Its title uses the name
			// when the Title text is empty.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(layer.JVH2) && layerNames.IndexOf(layer.JVH2) == -1) {
				layerNames.Add(layer.JVH2);
				if (!LorlaRel.RTL.__Global.IsStringEmpty(layer.RVH7)) {
					title = layer.RVH7;
				} else {
					title = layer.JVH2;
				}
				layerTitles.Add(title);
			}
			// Children are parsed only after this layer is complete, so a child's legend check
			// sees its parent's final name.
			nodes = node.ChildNodes;
			last = nodes.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					if (nodes[idx].NodeName == "Layer") {
						self.parseLayer(nodes[idx], layer);
					}
					idx++;
				} while (idx != last);
			}
		}
		/// <summary>
		/// Stores the Get and Post OnlineResource links of a request element in urls under the
		/// names "Get" and "Post". GetMap and GetFeatureInfo read the "Get" entry.
		/// </summary>
		protected internal void parseDcpType(IXMLNode node, TStrings urls) {
			WmsCapabilities self = this;
			// A request element that is absent stores nothing, leaving urls empty.
			if (node == null) {
				return;
			}
			IXMLNode resource = node.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Get"].ChildNodes["OnlineResource"];
			string href;
			if (resource != null) {
				href = LorlaRel.RTL.__Global.VarToString(self.getAttribute(resource, "xlink:href"));
				urls.set_Values("Get", href);
			}
			resource = node.ChildNodes["DCPType"].ChildNodes["HTTP"].ChildNodes["Post"].ChildNodes["OnlineResource"];
			if (resource != null) {
				href = LorlaRel.RTL.__Global.VarToString(self.getAttribute(resource, "xlink:href"));
				urls.set_Values("Post", href);
			}
		}
		/// <summary>
		/// Callback handed to TemplateProducer in ParseUrl. It forwards text to
		/// templateProducerEvent with owner as the sender, or returns the text unchanged when no
		/// handler is set.
		/// </summary>
		protected internal string produceTemplate(string text) {
			string result;
			if (templateProducerEvent != null) {
				result = templateProducerEvent(owner, new DRAROVEL_TemplateProducerEventArgs(text));
			} else {
				result = text;
			}
			return result;
		}
		/// <summary>
		/// Frees the lists, the layer tree and the document this object created; viewer, owner and
		/// the event are not freed here. The accessors return these same instances, so lists
		/// obtained from them must not be used after destruction.
		/// </summary>
		protected internal override void doDestroy() {
			Object obj;
			obj = mapFormats; __Global.FreeObject(ref obj); mapFormats = (TStringList)obj;
			obj = featureInfoFormats; __Global.FreeObject(ref obj); featureInfoFormats = (TStringList)obj;
			obj = rootLayer; __Global.FreeObject(ref obj); rootLayer = (Nri)obj;
			obj = extraNames; __Global.FreeObject(ref obj); extraNames = (TStringList)obj;
			obj = layerNames; __Global.FreeObject(ref obj); layerNames = (TStringList)obj;
			obj = layerTitles; __Global.FreeObject(ref obj); layerTitles = (TStringList)obj;
			obj = mapUrls; __Global.FreeObject(ref obj); mapUrls = (TStringList)obj;
			obj = featureInfoUrls; __Global.FreeObject(ref obj); featureInfoUrls = (TStringList)obj;
			obj = forcedLayers; __Global.FreeObject(ref obj); forcedLayers = (TStringList)obj;
			obj = allCrs; __Global.FreeObject(ref obj); allCrs = (TStringList)obj;
			obj = xmlDocument; __Global.FreeObject(ref obj); xmlDocument = (IXMLDocument)obj;
			base.doDestroy();
		}

		/// <summary>
		/// class constructor;
		/// </summary>
		/// <param name="gisViewer"> viewer </param>
		/// <param name="ownerObject"> obj </param>
		public WmsCapabilities(IGIS_Viewer gisViewer, Object ownerObject) : 
			base()
		{
			// featureInfoFormats, mapUrls and featureInfoUrls stay null here; LoadCapabilities or
			// BuildSimpleCapabilities creates them.
			viewer = gisViewer;
			owner = ownerObject;
			xmlDocument = new DRAROVEL_XMLDocument();
			xmlDocument.ParseOptions = TXMLParseOption.poPreserveWhiteSpace;
			layerNames = new TStringList();
			layerTitles = new TStringList();
			extraNames = new TStringList();
			forcedLayers = new TStringList();
			allCrs = new TStringList();
			// Sorted with duplicates ignored, so layers that repeat a CRS code leave a single
			// entry.
			allCrs.Duplicates = TDuplicates.dupIgnore;
			allCrs.Sorted = true;
			mapFormats = new TStringList();
			// Stays "SRS" until a version of "1.3.0" or above is seen.
			srsParamName = "SRS";
			bytesRead = 0;
			simpleMode = false;
			rootLayer = new Nri();
			// Depth -1 puts the top-level layers, which are at depth 0, one level below the root.
			rootLayer.yVHj = -1;
			rootLayer.SVHM = null;
			rootLayer.JVH2 = "WMS Layers";
		}

		/// <summary>
		/// Capabilities
		/// </summary>
		/// <param name="stream">
		///  * stream
		/// </param>
		public void LoadCapabilities(Stream stream) {
			// A null stream parses the document already loaded in xmlDocument, which is how the
			// response fetched by ParseUrl gets used.
			WmsCapabilities self = this;
			int last;
			IXMLNodeList nodes;
			IXMLNode child;
			string text = default(string);
			if (stream != null) {
				xmlDocument.LoadFromStream(stream, TXMLEncodingType.xetUnknown);
			}
			IXMLNode root = xmlDocument.DocumentElement;
			// Without a document element, the method returns and leaves every field as it was.
			if (root == null) {
				return;
			}
			child = root.ChildNodes.FindNode("Service");
			if (child != null) {
				serviceTitle = self.getNodeText(child, "Title");
				serviceAbstract = self.getNodeText(child, "Abstract");
				serviceFees = self.getNodeText(child, "Fees");
				serviceAccessConstraints = self.getNodeText(child, "AccessConstraints");
				// A missing MaxWidth gives 1999, and a stated value is capped at 4096; for
				// example, "8000" gives 4096 and "1024" stays 1024.
				text = self.getNodeText(child, "MaxWidth");
				if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
					maxWidth = 1999;
				} else {
					maxWidth = Math.Min(LorlaRel.RTL.__Global.StrToInt(text), 4096);
				}
				text = self.getNodeText(child, "MaxHeight");
				if (LorlaRel.RTL.__Global.IsStringEmpty(text)) {
					maxHeight = 1999;
				} else {
					maxHeight = Math.Min(LorlaRel.RTL.__Global.StrToInt(text), 4096);
				}
				// The root layer takes the service Name, Title and Abstract, so GetLayerCategory
				// paths start with the service title.
				rootLayer.JVH2 = self.getNodeText(child, "Name");
				rootLayer.RVH7 = serviceTitle;
				rootLayer.RVHD = serviceAbstract;
				error = "";
			} else {
				// Without a Service element, the method returns after setting error. Formats,
				// layers and endpoint URLs are then not read, so mapUrls and featureInfoUrls
				// remain null on a fresh object.
				error = self.getNodeText(root, "ServiceException");
				if (LorlaRel.RTL.__Global.IsStringEmpty(error)) {
					error = "Unrecognized service type";
				}
				return;
			}
			version = LorlaRel.RTL.__Global.VarToString(self.getAttribute(root, "version"));
			// Ordinal comparison: "1.3.0" switches the parameter name to CRS, while "1.1.1" keeps
			// SRS.
			if (String.CompareOrdinal(version, "1.3.0") >= 0) {
				srsParamName = "CRS";
			}
			nodes = null;
			child = root.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetMap"];
			if (child != null) {
				nodes = child.ChildNodes;
			}
			// mapFormats is kept and appended to, while featureInfoFormats below is recreated on
			// every load.
			if (mapFormats == null) {
				mapFormats = new TStringList();
			}
			if (nodes != null) {
			last = nodes.Count - 1;
			int idx = 0;
			if (idx <= last) {
				last++;
				do {
					if (nodes[idx].NodeName == "Format") {
						mapFormats.Add(nodes[idx].Text);
					}
					idx++;
				} while (idx != last);
			}
			}
			nodes = null;
			child = root.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetFeatureInfo"];
			if (child != null) {
				nodes = child.ChildNodes;
			}
			featureInfoFormats = new TStringList();
			if (nodes != null) {
			last = nodes.Count - 1;
			int idx = 0;
			if (idx <= last) {
				last++;
				do {
					if (nodes[idx].NodeName == "Format") {
						featureInfoFormats.Add(nodes[idx].Text);
					}
					idx++;
				} while (idx != last);
			}
			}
			// Only direct Layer children of Capability start the recursion; nested layers are
			// reached through parseLayer.
			nodes = root.ChildNodes["Capability"].ChildNodes;
			last = nodes.Count - 1;
			int layerIdx = 0;
			if (layerIdx <= last) {
				last++;
				do {
					if (nodes[layerIdx].NodeName == "Layer") {
						self.parseLayer(nodes[layerIdx], null);
					}
					layerIdx++;
				} while (layerIdx != last);
			}
			mapUrls = new TStringList();
			// Endpoint lists are recreated on each load and then filled from the GetMap and
			// GetFeatureInfo request elements.
			self.parseDcpType(root.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetMap"], mapUrls);
			featureInfoUrls = new TStringList();
			self.parseDcpType(root.ChildNodes["Capability"].ChildNodes["Request"].ChildNodes["GetFeatureInfo"], featureInfoUrls);
		}

		/// <summary>
		/// Capabilities for a simple service, built from the url parameters
		/// </summary>
		public void BuildSimpleCapabilities() {
			int idx;
			Nri layer;
			rrq box;
			// Relies on ParseUrl having run, since every value used here comes from the forced
			// fields that ParseUrl filled.
			version = forcedVersion;
			if (String.CompareOrdinal(version, "1.3.0") >= 0) {
				srsParamName = "CRS";
			}
			if (mapFormats == null) {
				mapFormats = new TStringList();
			}
			// Uses the FORMAT from the URL, or "image/png" when none was given.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(forcedFormat)) {
				mapFormats.Add(forcedFormat);
			} else {
				mapFormats.Add("image/png");
			}
			// Replaces any earlier names; each layer name also serves as its title.
			layerNames.Assign(forcedLayers);
			layerTitles.Assign(forcedLayers);
			if (mapUrls == null) {
				mapUrls = new TStringList();
			}
			if (featureInfoUrls == null) {
				featureInfoUrls = new TStringList();
			}
			maxWidth = 1999;
			maxHeight = 1999;
		int last = layerNames.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					// Each forced layer becomes a queryable top-level child of rootLayer. It gets
					// forcedExtent and one bounding box in forcedSrs.
					layer = new Nri();
					layer.yVHj = 0;
					layer.sVHa = true;
					layer.RVH7 = layerNames[idx];
					layer.JVH2 = layerNames[idx];
					layer.aVHv = forcedExtent;
					box = new rrq();
					box.uVHw = forcedExtent;
					box.AVHn = forcedSrs;
					layer.XVHg.Add(box);
					layer.XVHF.Add(forcedSrs);
					rootLayer.bVHs.Add(layer);
					idx++;
				} while (idx != last);
			}
		}

		/// <summary>
		/// Parses the service URL
		/// </summary>
		/// <param name="url">service url</param>
		public void ParseUrl(string url) {
			WmsCapabilities self = this;
			string text, service, requestVersion, capsUrl;
			bool isCapabilities = false;
			bool isMap = false;
			object obj;
			// Each URLGetAndDeleteParameterValue call removes a WMS parameter from path and
			// returns its value. REQUEST, MODE, BGCOLOR, WIDTH, HEIGHT and TRANSPARENT are removed
			// and their values dropped.
			path = url;
			service = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "SERVICE");
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "REQUEST");
			forcedVersion = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "VERSION");
			forcedFormat = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "FORMAT");
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "MODE");
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "BGCOLOR");
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "WIDTH");
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "HEIGHT");
			forcedInfoFormat = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "INFO_FORMAT");
			bboxText = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "BBOX");
			// BBOX is split on commas in the order minx,miny,maxx,maxy. For example, "10,20,30,40"
			// gives XMin 10, YMin 20, XMax 30 and YMax 40. Fewer than four values leave
			// GisNoWorld, and a parse failure resets to it.
			forcedExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();
			if (!LorlaRel.RTL.__Global.IsStringEmpty(bboxText)) {
				DRAROVEL_Tokenizer tokenizer = new DRAROVEL_Tokenizer();
				try {
					tokenizer.Execute(bboxText, new char[]{','}, false);
					try {
						if (tokenizer.Result.Count > 3) {
							forcedExtent.XMin = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[0]);
							forcedExtent.YMin = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[1]);
							forcedExtent.XMax = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[2]);
							forcedExtent.YMax = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[3]);
						}
					}
					catch (Exception) {forcedExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();}
				} finally { obj = tokenizer; __Global.FreeObject(ref obj); tokenizer = (DRAROVEL_Tokenizer)obj; }
			}
			// SRS is preferred; CRS is read only when SRS is absent or empty.
			forcedSrs = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "SRS");
			if (LorlaRel.RTL.__Global.IsStringEmpty(forcedSrs)) {
				forcedSrs = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "CRS");
			}
			LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "TRANSPARENT");
			forcedStyles = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "STYLES");
			text = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "LAYERS");
			userName = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "USER");
			userPassword = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "PASS");
			// PASS is preferred, with PASSWORD as the fallback.
			if (LorlaRel.RTL.__Global.IsStringEmpty(userPassword)) {
				userPassword = LorlaRel.RENNORIX.__Global.URLGetAndDeleteParameterValue(ref path, "PASSWORD");
			}
			// Whatever the removals left in the query becomes extraQuery, with '&' appended when
			// needed; for example, "map=a" becomes "map=a&".
			extraQuery = LorlaRel.RENNORIX.__Global.URLGetQuery(path);
			if (!LorlaRel.RTL.__Global.IsStringEmpty(extraQuery)) {
				int lastPos = LorlaRel.RTL.__Global.StringLast(extraQuery);
				if (extraQuery[lastPos] != '&') {
					extraQuery += "&";
				}
			}
			path = LorlaRel.RENNORIX.__Global.URLGetPath(path);
			// The user name and password may be templates, resolved through produceTemplate.
			userName = LorlaRel.RENNORIX.__Global.TemplateProducer(userName, null, produceTemplate, false);
			userPassword = LorlaRel.RENNORIX.__Global.TemplateProducer(userPassword, null, produceTemplate, false);
			// Empty entries are skipped, so "a,,b" adds just "a" and "b".
			string[] names = text.Split(new char[] {','});
			for (int i = 0; i < names.Length; i++) {
				string name;
				name = names[i];
				if (!LorlaRel.RTL.__Global.IsStringEmpty(name)) {
					forcedLayers.Add(name);
				}
			}
			// Without a forced version, the capabilities request asks for "1.1.0".
			if (!LorlaRel.RTL.__Global.IsStringEmpty(forcedVersion)) {
				requestVersion = forcedVersion;
			} else {
				requestVersion = "1.1.0";
			}
			if (LorlaRel.RTL.__Global.IsStringEmpty(service)) {
				service = "WMS";
			}
			// A SERVICE value other than WMS, compared case-insensitively, aborts the whole parse.
			if (LorlaRel.RTL.__Global.UpperCase(service) != "WMS") {
				LorlaRel.RTL.__Global.Abort();
			}
			if (!LorlaRel.RTL.__Global.IsStringEmpty(requestVersion)) {
				// For example, extraQuery "map=a&" and version "1.1.0" give the query
				// "map=a&VERSION=1.1.0&SERVICE=WMS&REQUEST=GetCapabilities", appended to path by
				// buildUrl.
				capsUrl = self.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WMS&REQUEST=GetCapabilities", new object[]{extraQuery, requestVersion}), path);
			} else {
				capsUrl = self.buildUrl(LorlaRel.RTL.__Global.Format("%sSERVICE=WMS&REQUEST=GetCapabilities", new object[]{extraQuery}), path);
			}
			DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
			response.Stream = null;
			try {
				// When the user URL is itself a GetMap request, nothing is fetched. A URL that
				// already is a GetCapabilities request is fetched as given, and any other URL is
				// fetched as capsUrl.
				self.CheckRequestType(url, ref isCapabilities, ref isMap);
				if (isMap) {
					return;
				}
				if (!isCapabilities) {
					response = self.fetch(capsUrl, userName, userPassword);
				} else {
					response = self.fetch(url, userName, userPassword);
				}
				// Only a 200 response loads the document. Every other status fills error, leaving
				// the document empty for LoadCapabilities.
				if (response.Status == 200) {
					xmlDocument.LoadFromStream(response.Stream, TXMLEncodingType.xetUnknown);
				} else if (response.Status == 503) {
					error = LorlaRel.RTL.__Global.Format("%s (%d)", new object[]{response.Headers, (object)response.Status});
				} else {
					if (response.Status == 2 || response.Status == 3) {
						text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_TIMEOUT);
					} else if (response.Status == 404) {
						text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_WRONGURL);
					} else if (response.Status == 401) {
						text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_AUTHORIZATIONREQ);
					} else {
						text = "%s";
					}
					// The chosen text is formatted with capsUrl and the status. For example, a 500
					// response yields "<capsUrl> (500)".
					error = LorlaRel.RTL.__Global.Format(text + " (%d)", new object[]{capsUrl, (object)response.Status});
				}
			} finally { obj = response.Stream; __Global.FreeObject(ref obj); response.Stream = (Stream)obj; }
		}

		/// <summary>
		/// Reads image from given url.
		/// </summary>
		/// <param name="url"> Path to service </param>
		/// <param name="ver"> Version </param>
		/// <param name="extent"> BBOX </param>
		/// <param name="format"> Format (from GetCapabilities.get.formatsv) </param>
		/// <param name="srs"> Coordinate system (SRS or CRS value) </param>
		/// <param name="width"> Width</param>
		/// <param name="height"> Height</param>
		/// <param name="styles"> Style names (from GetCapabilities.get.layer </param>
		/// <param name="layers"> Layered name to be joined to url as "LAYERS" </param>
		/// <param name="useGivenUrl">GET query method</param>
		/// <param name="swapAxis">Axis order</param>
		public DRAROVEL_HttpResponse GetMap(string url, string ver, DRAROVEL_Extent extent, string format, string srs, int width, int height, string styles, string layers, bool useGivenUrl, bool swapAxis) {
			WmsCapabilities self = this;
			string baseUrl;
			// A forced version wins when setting the version field, which GetFeatureInfo also
			// reads for its pixel parameter names.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(forcedVersion)) {
				version = forcedVersion;
			} else {
				version = ver;
			}
			// Unless useGivenUrl is set, the Get link from the capabilities is preferred over url.
			if (!useGivenUrl) {
				baseUrl = mapUrls.get_Values("Get");
			} else {
				baseUrl = "";
			}
			if (LorlaRel.RTL.__Global.IsStringEmpty(baseUrl)) {
				baseUrl = url;
			} else if (LorlaRel.RTL.__Global.Pos("://localhost", baseUrl) >= 0 && LorlaRel.RTL.__Global.Pos("://localhost", url) < 0) {
				baseUrl = url;
			}
			DRAROVEL_Extent box;
			// With swapAxis, the BBOX is sent as y,x order: extent XMin 10, YMin 50, XMax 20, YMax
			// 60 is sent as BBOX=50,10,60,20.
			if (swapAxis) {
				box.XMin = extent.YMin;
				box.YMin = extent.XMin;
				box.XMax = extent.YMax;
				box.YMax = extent.XMax;
			} else {
				box = extent;
			}
			// srsParamName supplies either SRS= or CRS=, and extraQuery's own '&' separates it
			// from LAYERS.
			string requestUrl = self.buildUrl(LorlaRel.RTL.__Global.Format("VERSION=%s&SERVICE=WMS&REQUEST=GetMap&BBOX=%s,%s,%s,%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&TRANSPARENT=TRUE&STYLES=%s&%sLAYERS=%s", new object[]{ver, LorlaRel.RTL.__Global.DotFloatToStr(box.XMin), LorlaRel.RTL.__Global.DotFloatToStr(box.YMin), LorlaRel.RTL.__Global.DotFloatToStr(box.XMax), LorlaRel.RTL.__Global.DotFloatToStr(box.YMax), format, (object)width, (object)height, srsParamName, srs, styles, extraQuery, layers}), baseUrl);
			DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
			// An identical repeat of the previous request is not fetched. It returns a response
			// whose Stream is null.
			if (lastMapUrl != requestUrl) {
				response = self.fetch(requestUrl, userName, userPassword);
				lastMapUrl = requestUrl;
			} else {
				response.Stream = null;
			}
			return response;
		}

		/// <summary>
		/// Reads data about objects within the given area.
		/// </summary>
		/// <param name="url"> Path to service </param>
		/// <param name="ver"> Version </param>
		/// <param name="extent"> Envelope </param>
		/// <param name="format"> Format (from GetCapabilities.get.formats) </param>
		/// <param name="srs"> Coordinate system (SRS or CRS value) </param>
		/// <param name="width"> Width</param>
		/// <param name="height"> Height</param>
		/// <param name="styles"> Style names (from GetCapabilities.get.layer </param>
		/// <param name="layers"> Layered name to be joined to url as "LAYERS" </param>
		/// <param name="infoFormat">Info format (from GetCapabilities.get.featureinfo</param>
		/// <param name="featureCount">Feature count in result</param>
		/// <param name="x">X coordinate of the point where the object is (in screen coordinates)</param>
		/// <param name="y">Y coordinate of the point where the object is (in screen coordinates)</param>
		/// <param name="useGivenUrl">GET query method</param>
		/// <param name="swapAxis">Axis order</param>
		public DRAROVEL_HttpResponse GetFeatureInfo(string url, string ver, DRAROVEL_Extent extent, string format, string srs, int width, int height, string styles, string layers, string infoFormat, int featureCount, int x, int y, bool useGivenUrl, bool swapAxis) {
			WmsCapabilities self = this;
			string requestUrl;
			if (!LorlaRel.RTL.__Global.IsStringEmpty(forcedVersion)) {
				version = forcedVersion;
			} else {
				version = ver;
			}
			// The base address is chosen exactly as in GetMap, but from the GetFeatureInfo links.
			if (!useGivenUrl) {
				requestUrl = featureInfoUrls.get_Values("Get");
			} else {
				requestUrl = "";
			}
			if (LorlaRel.RTL.__Global.IsStringEmpty(requestUrl)) {
				requestUrl = url;
			} else if (LorlaRel.RTL.__Global.Pos("://localhost", requestUrl) >= 0 && LorlaRel.RTL.__Global.Pos("://localhost", url) < 0) {
				requestUrl = url;
			}
			DRAROVEL_Extent box;
			if (swapAxis) {
				box.XMin = extent.YMin;
				box.YMin = extent.XMin;
				box.XMax = extent.YMax;
				box.YMax = extent.XMax;
			} else {
				box = extent;
			}
			string xName, yName;
			if (String.CompareOrdinal(version, "1.3.0") >= 0) {
				xName = "I";
				yName = "J";
			} else {
				xName = "X";
				yName = "Y";
			}
			// The same layers value fills both LAYERS and QUERY_LAYERS. Unlike GetMap, there is no
			// repeat check, so every call downloads.
			requestUrl = self.buildUrl(LorlaRel.RTL.__Global.Format("%sVERSION=%s&SERVICE=WMS&REQUEST=GetFeatureInfo&BBOX=%s,%s,%s,%s&FORMAT=%s&WIDTH=%d&HEIGHT=%d&%s=%s&INFO_FORMAT=%s&FEATURE_COUNT=%d&%s=%d&%s=%d&LAYERS=%s&QUERY_LAYERS=%s", new object[]{extraQuery, ver, LorlaRel.RTL.__Global.DotFloatToStr(box.XMin), LorlaRel.RTL.__Global.DotFloatToStr(box.YMin), LorlaRel.RTL.__Global.DotFloatToStr(box.XMax), LorlaRel.RTL.__Global.DotFloatToStr(box.YMax), format, (object)width, (object)height, srsParamName, srs, infoFormat, (object)featureCount, xName, (object)x, yName, (object)y, layers, layers}), requestUrl);
			DRAROVEL_HttpResponse response = self.fetch(requestUrl, userName, userPassword);
			return response;
		}
		/// <summary>
		/// Upper-cases both the URL and the request markers so the match ignores case, then sets
		/// each flag from the Pos result.
		/// </summary>
		public void CheckRequestType(string url, ref bool isCapabilities, ref bool isMap) {
			isCapabilities = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("request=GetCapabilities"), LorlaRel.RTL.__Global.UpperCase(url)) > -1;
			isMap = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("request=GetMap"), LorlaRel.RTL.__Global.UpperCase(url)) > -1;
		}
		/// <summary>
		/// Walks the tree depth-first and records only leaf layers. A named leaf adds name→title to
		/// titles and its name to names. Every leaf also prepends "name;" to its category entry, so
		/// two leaves "a" then "b" in one group leave "b;a;" under that group's path.
		/// </summary>
		public void CollectLayers(Nri layer, TStrings titles, TStrings categories, TStrings names) {
			WmsCapabilities self = this;
			int idx;
			string category;
			if (layer.bVHs.Count == 0) {
				category = self.GetLayerCategory(layer, layer.JVH2, layer.RVH7);
				categories.set_Values(category, layer.JVH2 + ";" + categories.get_Values(category));
				if (!LorlaRel.RTL.__Global.IsStringEmpty(layer.JVH2)) {
					titles.set_Values(layer.JVH2, layer.RVH7);
					names.Add(layer.JVH2);
				}
			}
			int last = layer.bVHs.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					self.CollectLayers(layer.bVHs[idx] as Nri, titles, categories, names);
					idx++;
				} while (idx != last);
			}
		}
		/// <summary>
		/// Returns true when the named layer or any of its ancestors is marked queryable. It
		/// returns false when the name is not found.
		/// </summary>
		public bool IsQueryable(Nri root, string name) {
			WmsCapabilities self = this;
			Nri layer = self.FindLayer(root, name);
			bool result = false;
			if (layer == null) {
				return result;
			}
			if (layer.SVHM == null && layer.sVHa) {
				result = true;
				return result;
			}
			while (layer != null) {
				if (layer.sVHa) {
					result = layer.sVHa;
					break;
				}
				layer = layer.SVHM;
			}
			return result;
		}
		/// <summary>
		/// Builds the ancestor titles from the outermost inwards, each followed by a backslash,
		/// then drops the final backslash. For example, a layer under group "Roads" under a root
		/// titled "Service" gives "Service\Roads".
		/// </summary>
		public string GetLayerCategory(Nri root, string name, string title) {
			WmsCapabilities self = this;
			Nri layer = self.FindLayer(root, name);
			string result = default(string);
			while (layer != null) {
				layer = layer.SVHM;
				if (layer != null) {
					result = layer.RVH7 + "\\" + result;
				}
			}
			string tmp = result;
			LorlaRel.RTL.__Global.SetLengthStr(ref result, (tmp != null ? tmp.Length : 0) - 1);
			return result;
		}
		/// <summary>
		/// Depth-first search that checks the node itself before its children and returns the first
		/// exact, case-sensitive name match, or null.
		/// </summary>
		public Nri FindLayer(Nri root, string name) {
			WmsCapabilities self = this;
			int idx;
			Nri result = null;
			if (root == null) {
				return result;
			}
			if (root.JVH2 == name) {
				result = root;
				return result;
			}
			int last = root.bVHs.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					result = self.FindLayer(root.bVHs[idx] as Nri, name);
					if (result != null) {
						break;
					}
					idx++;
				} while (idx != last);
			}
			return result;
		}
		/// <summary>
		/// Unions, through GisMaxExtent, the layer's own extent with those of all its descendants,
		/// starting from GisNoWorld.
		/// </summary>
		public DRAROVEL_Extent GetLayerExtent(Nri layer) {
			WmsCapabilities self = this;
			int idx;
			DRAROVEL_Extent result = LorlaRel.RENNORIX.__Global.GisNoWorld();
			if (layer == null) {
				return result;
			}
			result = LorlaRel.RENNORIX.__Global.GisMaxExtent(result, layer.aVHv);
			int last = layer.bVHs.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					result = LorlaRel.RENNORIX.__Global.GisMaxExtent(result, self.GetLayerExtent(layer.bVHs[idx] as Nri));
					idx++;
				} while (idx != last);
			}
			return result;
		}
		/// <summary>
		/// Takes the first bounding box whose CRS matches crs, ignoring case, then unions in each
		/// descendant's result. A subtree with no matching box contributes GisNoWorld.
		/// </summary>
		public DRAROVEL_Extent GetLayerExtentForCrs(Nri layer, string crs) {
			WmsCapabilities self = this;
			int idx;
			DRAROVEL_Extent result = LorlaRel.RENNORIX.__Global.GisNoWorld();
			if (layer == null) {
				return result;
			}
			int last = layer.XVHg.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					if (LorlaRel.RTL.__Global.CompareText(crs, (layer.XVHg[idx] as rrq).AVHn) == 0) {
						result = (layer.XVHg[idx] as rrq).uVHw;
						break;
					}
					idx++;
				} while (idx != last);
			}
			last = layer.bVHs.Count - 1;
			idx = 0;
			if (idx <= last) {
				last++;
				do {
					result = LorlaRel.RENNORIX.__Global.GisMaxExtent(result, self.GetLayerExtentForCrs(layer.bVHs[idx] as Nri, crs));
					idx++;
				} while (idx != last);
			}
			return result;
		}
		/// <summary>
		/// Follows first children down to a leaf and returns its name. With no layers loaded, this
		/// is the root's name.
		/// </summary>
		public string GetFirstLayerName() {
			Nri layer = rootLayer;
			while (layer != null) {
				if (layer.bVHs != null && layer.bVHs.Count > 0) {
					layer = layer.bVHs[0] as Nri;
				} else {
					break;
				}
			}
			return layer != null ? layer.JVH2 : "";
		}

		/// <summary>
		/// Url of most recent data request (real Url - isn't from cache).
		/// </summary>
		/// <value>
		///   Url .
		/// </value>
		public string GetLastUrl() {
			return lastUrl;
		}
		/// <summary>
		/// Returns the list this object owns, not a copy, so changes by the caller affect later
		/// requests.
		/// </summary>
		public TStringList GetMapFormats() {
			return mapFormats;
		}
		public TStringList GetFeatureInfoFormats() {
			return featureInfoFormats;
		}
		/// <summary>
		/// Reflects whichever of LoadCapabilities, BuildSimpleCapabilities, GetMap or
		/// GetFeatureInfo set it last.
		/// </summary>
		public string Version { 
			get { 
				return version; 
			}
		}
		public int MaxWidth { 
			get { 
				return maxWidth; 
			}
		}
		public int MaxHeight { 
			get { 
				return maxHeight; 
			}
		}
		public string Path { 
			get { 
				return path; 
			}
		}
		public string Error { 
			get { 
				return error; 
			}
		}
		public string GetForcedVersion() {
			return forcedVersion;
		}
		public string GetForcedFormat() {
			return forcedFormat;
		}
		public string GetForcedInfoFormat() {
			return forcedInfoFormat;
		}
		public string GetForcedStyles() {
			return forcedStyles;
		}
		public TStringList GetForcedLayers() {
			return forcedLayers;
		}
		public string GetForcedSrs() {
			return forcedSrs;
		}
		public Nri Layer { 
			get { 
				return rootLayer; 
			}
		}
		public TStringList GetExtraNames() {
			return extraNames;
		}
		public TStringList GetLayerNames() {
			return layerNames;
		}
		public TStringList GetLayerTitles() {
			return layerTitles;
		}
		public TStringList GetAllCrs() {
			return allCrs;
		}
		public string UserAgent { 
			get { 
				return userAgent; 
			}
			set { 
				userAgent = value; 
			}
		}
		/// <summary>
		/// Prepended as plain text to every URL fetched.
		/// </summary>
		public string ProxyUrl { 
			get { 
				return proxyUrl; 
			}
			set { 
				proxyUrl = value; 
			}
		}
		/// <summary>
		/// Passed to HttpFetch for every request.
		/// </summary>
		public int TimeOut { 
			get { 
				return timeOut; 
			}
			set { 
				timeOut = value; 
			}
		}
		/// <summary>
		/// Cumulative over the object's lifetime, including capabilities, map and feature info
		/// downloads.
		/// </summary>
		public long GetBytesRead() {
			return bytesRead;
		}
		public bool GetSimpleMode() {
			return simpleMode;
		}
		public void SetSimpleMode(bool value) {
			simpleMode = value;
		}
		/// <summary>
		/// When both the path and query carry parameters, it drops from the path each parameter
		/// named in the query, matching by name. It then rebuilds query and strpath from the
		/// remaining pairs, joined with '&amp;'.
		/// </summary>
		internal static void mergeQuery(
			ref UrlParts parts
			) {
			if (LorlaRel.RTL.__Global.IsStringEmpty(parts.query)) {
				return;
			}
			TStringList pathParams = null;
			TStringList queryParams = null;
			try {
				string basePath;
				int idx;
				int pos;
				string pathQuery = LorlaRel.RENNORIX.__Global.URLGetQuery(parts.strpath);
				// A url without its own query is left untouched, and buildUrl then simply appends
				// query to it.
				if (LorlaRel.RTL.__Global.IsStringEmpty(pathQuery)) {
					return;
				}
				basePath = LorlaRel.RENNORIX.__Global.URLGetPath(parts.strpath);
				pathParams = LorlaRel.RENNORIX.__Global.URLGetParameters("?" + pathQuery);
				queryParams = LorlaRel.RENNORIX.__Global.URLGetParameters("?" + parts.query);
				int last = queryParams.Count - 1;
				idx = 0;
				if (idx <= last) {
					last++;
					do {
						// Removes the path parameter with that name so the query's value is the
						// only one left.
						pos = pathParams.IndexOfName(queryParams.get_Names(idx));
						if (pos >= 0) {
							pathParams.Delete(pos);
						}
						idx++;
					} while (idx != last);
				}
				parts.query = "";
				last = queryParams.Count - 1;
				idx = 0;
				if (idx <= last) {
					last++;
					do {
						if (idx == 0) {
							parts.query = parts.query + queryParams[idx];
						} else {
							parts.query = parts.query + "&" + queryParams[idx];
						}
						idx++;
					} while (idx != last);
				}
				parts.strpath = basePath;
				last = pathParams.Count - 1;
				idx = 0;
				if (idx <= last) {
					last++;
					do {
						if (idx == 0) {
							parts.strpath = parts.strpath + pathParams[idx];
						} else {
							parts.strpath = parts.strpath + "&" + pathParams[idx];
						}
						idx++;
					} while (idx != last);
				}
			} finally {
				Object obj;
				obj = pathParams; __Global.FreeObject(ref obj); pathParams = (TStringList)obj;
				obj = queryParams; __Global.FreeObject(ref obj); queryParams = (TStringList)obj;
			}
		}
		/// <summary>
		/// Path and query pair passed by reference between buildUrl and mergeQuery.
		/// </summary>
		internal struct UrlParts {
			public string query;
			public string strpath; 
		}		
	}
}
