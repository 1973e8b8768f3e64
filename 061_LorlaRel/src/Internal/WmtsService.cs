/*
 * Loads a WMTS capabilities document, either over HTTP or from a stream the caller supplies, and
 * parses it into a WmtsCapabilities tree. Load clears Error, fills the shared XML document and
 * then calls parseDocument. parseDocument either rebuilds Capabilities or stores the server's
 * exception text in Error. A non-200 response is reported through Error rather than thrown. The
 * connection settings are plain properties that are read at each fetch. SelectedLayer and
 * SelectedTileMatrix are only stored here.
 */
using System;
using System.IO;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace Internal
{
	internal class WmtsService
	{
		private IXMLDocument xmlDocument;

		private WmtsCapabilities capabilities;

		private string userAgent;

		private string referer;

		private string username;

		private string password;

		private string proxyUrl;

		private int timeOut;

		private string error;

		private WmtsLayer selectedLayer;

		private WmtsTileMatrixSet selectedTileMatrix;

		/// <summary>
		/// Only the root element name decides what happens. Capabilities frees the old tree and
		/// parses into a fresh one. ExceptionReport or ServiceExceptionReport sets Error from the
		/// Exception/ExceptionText node. Any other root leaves both Capabilities and Error
		/// unchanged.
		/// </summary>
		internal void parseDocument()
		{
			IXMLNode documentElement = xmlDocument.DocumentElement;
			if (documentElement == null)
			{
				return;
			}
			if (documentElement.NodeName == "Capabilities")
			{
				object obj = capabilities;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				capabilities = (WmtsCapabilities)obj;
				capabilities = new WmtsCapabilities();
				capabilities.Parse(documentElement);
			}
			else if (documentElement.NodeName == "ExceptionReport" || documentElement.NodeName == "ServiceExceptionReport")
			{
				error = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_ERROR), new object[] { documentElement.ChildNodes["Exception"].ChildNodes["ExceptionText"].Text });
			}
		}

		public WmtsService()
		{
			xmlDocument = new DRAROVEL_XMLDocument();
			xmlDocument.ParseOptions = TXMLParseOption.xps_default_non_excluding;
			capabilities = new WmtsCapabilities();
			// Default timeout handed to every HttpFetch call until TimeOut is changed.
			timeOut = 40000;
		}

		/// <summary>
		/// ProxyUrl is prefixed to url by plain string concatenation. On any status other than 200,
		/// Error becomes the headers followed by the status in parentheses, e.g. "... (404)", and
		/// the method returns before parsing, so the previous Capabilities remain. The response
		/// stream is freed in finally; a stream supplied by the caller is read but not freed here.
		/// </summary>
		public void Load(string url, Stream stream = null)
		{
			error = "";
			if (stream == null)
			{
				DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
				response.Stream = null;
				try
				{
					response = DRAROVEL_WebUtils.HttpFetch(proxyUrl + url, null, null, true, timeOut, userAgent, referer, username, password, true);
					if (response.Status == 200)
					{
						xmlDocument.LoadFromStream(response.Stream, TXMLEncodingType.xetUnknown);
					}
					else
					{
						error = LorlaRel.RTL.__Global.Format("%s (%d)", new object[] { response.Headers, response.Status });
						return;
					}
				}
				finally
				{
					object responseStream = response.Stream;
					LorlaRel.RTL.__Global.FreeObject(ref responseStream);
					response.Stream = (Stream)responseStream;
				}
			}
			else
			{
				xmlDocument.LoadFromStream(stream, TXMLEncodingType.xetUnknown);
			}
			parseDocument();
		}

		public string UserAgent
		{
			get
			{
				return userAgent;
			}
			set
			{
				userAgent = value;
			}
		}

		public string Referer
		{
			get
			{
				return referer;
			}
			set
			{
				referer = value;
			}
		}

		public string Username
		{
			get
			{
				return username;
			}
			set
			{
				username = value;
			}
		}

		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		public string ProxyUrl
		{
			get
			{
				return proxyUrl;
			}
			set
			{
				proxyUrl = value;
			}
		}

		public int TimeOut
		{
			get
			{
				return timeOut;
			}
			set
			{
				timeOut = value;
			}
		}

		public string Error
		{
			get
			{
				return error;
			}
		}

		public WmtsCapabilities Capabilities
		{
			get
			{
				return capabilities;
			}
		}

		public WmtsLayer SelectedLayer
		{
			get
			{
				return selectedLayer;
			}
			set
			{
				selectedLayer = value;
			}
		}

		public WmtsTileMatrixSet SelectedTileMatrix
		{
			get
			{
				return selectedTileMatrix;
			}
			set
			{
				selectedTileMatrix = value;
			}
		}
	}
}
