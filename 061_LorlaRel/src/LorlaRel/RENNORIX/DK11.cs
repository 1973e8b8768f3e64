/*
 * Defines event-argument carriers for progress, help, template, read/write and paint
 * notifications. It also holds a static fetcher that loads a URL or local file into a stream, a
 * layer description record, a value type that describes a pixel format with its compression, and
 * an abstract synchronisation hook. HttpFetch is the only method with real logic. It normalizes
 * the URL, then either copies a local file and picks a content type from its extension, or fills
 * HTTP settings (agent, credentials, cache, timeout, proxy) and streams the response. After an
 * HTTP fetch it sniffs the first bytes to unpack gzip, zlib or zip payloads in place, and callers
 * read the outcome from the returned response's fields.
 */
using System;
using System.IO;
using System.Threading;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Progress report with a current and an end position; Abort is the only settable member, so it
	/// is the way a handler passes an answer back on the same instance.
	/// </summary>
	public class DRAROVEL_BusyEventArgs : EventArgs
	{
		internal long FPos;
		internal long FEndPos;
		internal bool FAbort;
		public DRAROVEL_BusyEventArgs(long _pos, long _end)
			: base()
		{
			global::Internal.cc6.VTki();
			FPos = _pos;
			FEndPos = _end;
			FAbort = false;
		}
		/// <summary>
		/// Lets the raiser start with Abort already set, where the other constructor always clears
		/// it.
		/// </summary>
		public DRAROVEL_BusyEventArgs(long _pos, long _end, bool _abort)
			: base()
		{
			global::Internal.cc6.VTki();
			FPos = _pos;
			FEndPos = _end;
			FAbort = _abort;
		}
		public long Pos
		{
			get { return FPos; }
		}
		public long EndPos
		{
			get { return FEndPos; }
		}
		public bool Abort
		{
			get { return FAbort; }
			set { FAbort = value; }
		}
	}
	public class DRAROVEL_HelpEventArgs : EventArgs
	{
		internal string FName;
		public DRAROVEL_HelpEventArgs(string _name)
			: base()
		{
			global::Internal.cc6.VTki();
			FName = _name;
		}
		public string Name
		{
			get { return FName; }
		}
	}
	public class DRAROVEL_TemplateProducerEventArgs : EventArgs
	{
		internal string FToken;
		public DRAROVEL_TemplateProducerEventArgs(string _token)
			: base()
		{
			global::Internal.cc6.VTki();
			FToken = _token;
		}
		public string Token
		{
			get { return FToken; }
		}
	}
	/// <summary>
	/// The buffer array is stored by reference, so a handler sees, and can change, the caller's own
	/// bytes.
	/// </summary>
	public class DRAROVEL_ReadWriteEventArgs : EventArgs
	{
		internal int FPos;
		internal byte[] FBuffer;
		internal int FCount;
		public DRAROVEL_ReadWriteEventArgs(int _pos, byte[] _buffer, int _count)
			: base()
		{
			global::Internal.cc6.VTki();
			FPos = _pos;
			FBuffer = _buffer;
			FCount = _count;
		}
		public int Pos
		{
			get { return FPos; }
		}
		public byte[] Buffer
		{
			get { return FBuffer; }
		}
		public int Count
		{
			get { return FCount; }
		}
	}
	/// <summary>
	/// The graphics target is held as a plain object, so handlers must cast it to the drawing type
	/// they expect.
	/// </summary>
	public class DRAROVEL_PaintEventArgs : EventArgs
	{
		internal System.Object FGraphics;
		public DRAROVEL_PaintEventArgs(System.Object _graphics)
			: base()
		{
			global::Internal.cc6.VTki();
			FGraphics = _graphics;
		}
		public System.Object Graphics
		{
			get
			{
				return FGraphics;
			}
		}
	}
	public partial class DRAROVEL_WebUtils
	{
		/// <summary>
		/// Fetches a URL or, when the text has no "://", a local file, into _strm or a new
		/// MemoryStream. Status 0 means nothing was attempted, 200 or 404 report a local file, 1
		/// means an exception, 3 means a short read; anything else comes from the HTTP fetch.
		/// _headers are extra request headers ("Name: value" lines) sent with an HTTP fetch.
		/// </summary>
		public static DRAROVEL_HttpResponse HttpFetch(
													string _url,
													System.IO.Stream _strm = null,
													DRAROVEL_BusyEvent _onBusy = null,
													bool _cache = true,
													int _timeout = 0,
													string _agent = "",
													string _referer = "",
													string _user = "",
													string _pass = "",
													bool _decompress = true,
													string _headers = ""
												 )
		{
			// Every exit returns this instance, and Status 0 with a null Stream means the URL was
			// empty and nothing was attempted.
			DRAROVEL_HttpResponse resp = new DRAROVEL_HttpResponse();
			string url;
			string uext;
			string agent;
			DRAROVEL_FileStream f;
			LorlaRel.RTL.DRAROVEL_HttpSettings httpsetts;
			byte[] test = null;
			resp.Status = 0;
			resp.ContentType = "";
			resp.ContentLength = 0;
			resp.Stream = null;
			url = LorlaRel.RENNORIX.__Global.URLFixed(_url);
			// The emptiness check runs on the fixed URL, so input that URLFixed reduces to nothing
			// also returns early, before any stream is allocated.
			if (LorlaRel.RTL.__Global.IsStringEmpty(url))
				return resp;
			// A caller-supplied stream is written to directly and returned as resp.Stream;
			// otherwise a fresh MemoryStream is created.
			if (_strm == null)
				resp.Stream = new System.IO.MemoryStream();
			else
				resp.Stream = _strm;
			// Text without "://" is treated as a local path, and this branch always returns
			// without touching HTTP settings.
			if (LorlaRel.RTL.__Global.Pos("://", url) < 0)
			{
				try
				{
					if (LorlaRel.RTL.__Global.FileExists(url))
					{
						f = new LorlaRel.RENNORIX.DRAROVEL_FileStream(url, 32u);
						try
						{
							LorlaRel.RTL.TStreamExtender.CopyFrom(
																	resp.Stream,
																	f,
																	f.Size
																);
						}
						finally
						{
							// FreeObject takes a ref object, so the stream goes through an object
							// variable and is cast back afterwards.
							object fobj = f;
							LorlaRel.RTL.__Global.FreeObject(ref fobj);
							f = (LorlaRel.RENNORIX.DRAROVEL_FileStream)fobj;
						}
						resp.Status = 200;
						// The content type comes only from the extension, for example "photo.jpeg"
						// gives "text/plain" because only ".jpg" maps to image/jpeg.
						uext = LorlaRel.RTL.__Global.ExtractFileExt(url);
						if (LorlaRel.RTL.__Global.CompareText(uext, ".gif") == 0)
							resp.ContentType = "image/gif";
						else
							if (LorlaRel.RTL.__Global.CompareText(uext, ".png") == 0)
							resp.ContentType = "image/png";
						else
							if (LorlaRel.RTL.__Global.CompareText(uext, ".jpg") == 0)
							resp.ContentType = "image/jpeg";
						else
							if (LorlaRel.RTL.__Global.CompareText(uext, ".htm") == 0)
							resp.ContentType = "text/html";
						else
							if (LorlaRel.RTL.__Global.CompareText(uext, ".html") == 0)
							resp.ContentType = "text/html";
						else
							resp.ContentType = "text/plain";
						// ContentLength is measured on the response stream after the copy, not
						// read from the file.
						resp.ContentLength = LorlaRel.RTL.TStreamExtender.Size(resp.Stream);
						resp.Headers = "";
					}
					else
						resp.Status = 404;
				}
				catch (Exception)
				{
					// Any exception while checking or copying the file ends the call with Status
					// 1.
					resp.Status = 1;
					return resp;
				}
				return resp;
			}
			// An empty agent falls back to the default user agent string.
			if (LorlaRel.RTL.__Global.IsStringEmpty(_agent))
				agent = LorlaRel.RENNORIX.__Global.GetDefaultUserAgent("");
			else
				agent = _agent;
			httpsetts = LorlaRel.RTL.DRAROVEL_HttpSettings.CreateDefault();
			httpsetts.User = _user;
			httpsetts.Pass = _pass;
			httpsetts.UseCache = _cache;
			httpsetts.Timeout = _timeout;
			httpsetts.Agent = agent;
			httpsetts.Referer = _referer;
			// Proxy fields are filled only when the global proxy settings accept this URL;
			// otherwise the defaults from CreateDefault stay.
			if (LorlaRel.RENNORIX.__Global.GisProxySettings().CanUseProxy(url))
			{
				httpsetts.ProxyServer = LorlaRel.RENNORIX.__Global.GisProxySettings().Server;
				httpsetts.ProxyPort = LorlaRel.RENNORIX.__Global.GisProxySettings().Port;
				httpsetts.ProxyUser = LorlaRel.RENNORIX.__Global.GisProxySettings().User;
				httpsetts.ProxyPass = LorlaRel.RENNORIX.__Global.GisProxySettings().Pass;
				httpsetts.ProxyDomain = LorlaRel.RENNORIX.__Global.GisProxySettings().Domain;
			}
			try
			{
				// Extra headers go through a separate overload, and only when the string is
				// non-empty.
				if (LorlaRel.RTL.__Global.IsStringEmpty(_headers))
					LorlaRel.RTL.__Global.HttpFetchStream(
															url,
															httpsetts,
															ref resp.Status,
															ref resp.ContentLength,
															ref resp.ContentType,
															ref resp.ContentExpires,
															ref resp.Headers,
															ref resp.Stream
														 );
				else
					LorlaRel.RTL.__Global.HttpFetchStream(
															url,
															httpsetts,
															_headers,
															ref resp.Status,
															ref resp.ContentLength,
															ref resp.ContentType,
															ref resp.ContentExpires,
															ref resp.Headers,
															ref resp.Stream
														 );
				// The stream is rewound before its size is compared and its signature bytes are
				// read.
				resp.Stream.Position = 0;
				// A declared length larger than what arrived reports Status 3, for example
				// ContentLength 1000 with 600 bytes in the stream, and the raw data is returned
				// without decompression.
				if (resp.ContentLength > LorlaRel.RTL.TStreamExtender.Size(resp.Stream))
				{
					resp.Status = 3;
					return resp;
				}
				// With _decompress false the body is returned exactly as received, positioned at
				// 0.
				if (!_decompress)
					return resp;
				// Array.Resize on the null array creates four zero bytes, so a body shorter than
				// four bytes keeps zeros in the slots it did not fill.
				System.Array.Resize<byte>(ref test, 4);
				LorlaRel.RTL.TStreamExtender.Read(resp.Stream, test, 4);
				resp.Stream.Position = 0;
				//HANDLING COMPRESSED STRUCTURE over HTTP
				System.IO.Stream compressed = null;
				try {
					// Only these byte signatures trigger unpacking: 1F 8B, then 78 9C (no other
					// 0x78 header), then the four bytes 50 4B 03 04; the first match wins.
					if ((test[0] == 0x1F) && (test[1] == 0x8B))//TYPE: GZIP
						compressed = LorlaRel.RENNORIX.__Global.DecompressGZipStream(resp.Stream);
					else if ((test[0] == 0x78) && (test[1] == 0x9C))//TYPE: DEFLATE|ZLIB
						compressed = LorlaRel.RENNORIX.__Global.DecompressDeflateStream(resp.Stream);
					else if (
							(test[0] == 0x50) && (test[1] == 0x4B) &&
							(test[2] == 0x03) && (test[3] == 0x04)
						)//TYPE: ZIP
						compressed = LorlaRel.RENNORIX.__Global.DecompressZipFile(resp.Stream);
					// The unpacked data is written into resp.Stream starting at position 0, so
					// callers keep using the same stream object.
					if (compressed != null)
					{
						compressed.Position = 0;
						resp.Stream.Position = 0;
						LorlaRel.RTL.TStreamExtender.CopyFrom(
																resp.Stream,
																compressed,
																LorlaRel.RTL.TStreamExtender.Size(compressed)
															);
					}
				}
				finally 
				{
				}
				// The stream is left at position 0 on this path, whether or not anything was
				// unpacked.
				resp.Stream.Position = 0;
			}
			catch (Exception)
			{
				// A non-zero status already set by the fetch is kept when a later step throws;
				// only an untouched status becomes 1.
				if (resp.Status == 0)
					resp.Status = 1;
			}
			return resp;
		}
		public DRAROVEL_WebUtils() : base() 
		{
			global::Internal.cc6.VTki();
		}
	}
	/// <summary>
	/// Describes one layer by name, caption, layer and shape type, pixel subtype, an opaque tag and
	/// a feature count.
	/// </summary>
	public class DRAROVEL_LayerInfo
	{
		public string Name;
		public string Caption;
		public DRAROVEL_RegisteredLayerType LayerType;
		public DRAROVEL_ShapeType ShapeType;
		public DRAROVEL_PixelSubFormat PixelType;
		public System.Object ExtendedTag;
		public long FeatureCount;
		public DRAROVEL_LayerInfo(
								string _name,
								DRAROVEL_RegisteredLayerType _layerType,
								DRAROVEL_ShapeType _shapeType
							 )
		{
			global::Internal.cc6.VTki();
			Name = _name;
			Caption = _name;
			LayerType = _layerType;
			ShapeType = _shapeType;
			PixelType = DRAROVEL_PixelSubFormat.None;
			ExtendedTag = null;
			// A FeatureCount of -1 marks a count that was not supplied; the two short constructors
			// also copy the name into Caption.
			FeatureCount = -1;
		}
		public DRAROVEL_LayerInfo(
								string _name,
								DRAROVEL_RegisteredLayerType _layerType,
								DRAROVEL_ShapeType _shapeType,
								long _featureCount
							 )
		{
			global::Internal.cc6.VTki();
			Name = _name;
			Caption = _name;
			LayerType = _layerType;
			ShapeType = _shapeType;
			PixelType = DRAROVEL_PixelSubFormat.None;
			ExtendedTag = null;
			FeatureCount = _featureCount;
		}
		public DRAROVEL_LayerInfo(
								string _name,
								string _caption,
								DRAROVEL_RegisteredLayerType _layerType,
								DRAROVEL_ShapeType _shapeType,
								DRAROVEL_PixelSubFormat _pixelType,
								System.Object _extended
							 )
		{
			global::Internal.cc6.VTki();
			Name = _name;
			Caption = _caption;
			LayerType = _layerType;
			ShapeType = _shapeType;
			PixelType = _pixelType;
			ExtendedTag = _extended;
			FeatureCount = -1;
		}
		public DRAROVEL_LayerInfo(
								string _name,
								string _caption,
								DRAROVEL_RegisteredLayerType _layerType,
								DRAROVEL_ShapeType _shapeType,
								DRAROVEL_PixelSubFormat _pixelType,
								System.Object _extended,
								long _featureCount
							 )
		{
			global::Internal.cc6.VTki();
			Name = _name;
			Caption = _caption;
			LayerType = _layerType;
			ShapeType = _shapeType;
			PixelType = _pixelType;
			ExtendedTag = _extended;
			FeatureCount = _featureCount;
		}
	}
	/// <summary>
	/// Immutable from outside, since all fields are internal and exposed only through getters.
	/// </summary>
	public struct DRAROVEL_LayerPixelSubFormat
	{
		internal DRAROVEL_PixelFormat FPixelFormat;
		internal bool FGrayScale;
		internal DRAROVEL_PixelSubFormat FSubformat;
		internal DRAROVEL_CompressionType FCompression;
		internal int FCompressionLevel;
		public DRAROVEL_PixelFormat PixelFormat
		{
			get { return FPixelFormat; }
		}
		public bool GrayScale
		{
			get { return FGrayScale; }
		}
		public DRAROVEL_PixelSubFormat Subformat
		{
			get { return FSubformat; }
		}
		public DRAROVEL_CompressionType Compression
		{
			get { return FCompression; }
		}
		public int CompressionLevel
		{
			get { return FCompressionLevel; }
		}
		public DRAROVEL_LayerPixelSubFormat(
										DRAROVEL_PixelFormat _pixelformat,
										bool _grayscale,
										DRAROVEL_PixelSubFormat _subformat,
										DRAROVEL_CompressionType _compression,
										int _level
										)
		{
			global::Internal.cc6.VTki();
			FPixelFormat = _pixelformat;
			FGrayScale = _grayscale;
			FSubformat = _subformat;
			FCompression = _compression;
			FCompressionLevel = _level;
		}
		/// <summary>
		/// Builds a new value from the same five properties, CompressionLevel included.
		/// </summary>
		public DRAROVEL_LayerPixelSubFormat CreateCopy()
		{
			DRAROVEL_LayerPixelSubFormat result = new LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat(
																						PixelFormat,
																						GrayScale,
																						Subformat,
																						Compression,
																						CompressionLevel
																					   );
			return result;
		}
		/// <summary>
		/// Builds the label as bit depth, then compression, then " Grayscale", then the bracketed
		/// subformat. For example Bit8 with JPEG compression, grayscale and subformat JPEG gives "8
		/// bit JPEG Grayscale [JPEG]", and Custom with GRID gives "Grid [GRID]". A format without a
		/// depth label starts with a space, for example " ZLIB".
		/// </summary>
		public override string ToString()
		{
			string res = "";
			switch (PixelFormat)
			{
				case DRAROVEL_PixelFormat.Bit1:
					res = "1 bit";
					break;
				case DRAROVEL_PixelFormat.Bit4:
					res = "4 bit";
					break;
				case DRAROVEL_PixelFormat.Bit8:
					res = "8 bit";
					break;
				case DRAROVEL_PixelFormat.RGB:
					res = "24 bit";
					break;
				case DRAROVEL_PixelFormat.ARGB:
					res = "32 bit";
					break;
				case DRAROVEL_PixelFormat.Custom:
					if (Subformat == DRAROVEL_PixelSubFormat.GRID)
						res = "Grid";
					break;
				default:
					break;
			}
			switch (Compression)
			{
				case DRAROVEL_CompressionType.None:
					break;//DO NOTHING;
				case DRAROVEL_CompressionType.JPEG:
					res += " JPEG";
					break;
				case DRAROVEL_CompressionType.PNG:
					res += " PNG";
					break;
				case DRAROVEL_CompressionType.LZW:
					res += " LZW";
					break;
				case DRAROVEL_CompressionType.ZLIB:
					res += " ZLIB";
					break;
				case DRAROVEL_CompressionType.JP2:
					res += " JP2000";
					break;
			}
			if (GrayScale)
				res += " Grayscale";
			switch (Subformat)
			{
				case DRAROVEL_PixelSubFormat.None:
					break;//DO NOTHING;
				case DRAROVEL_PixelSubFormat.BMP:
					res += " [BMP]";
					break;
				case DRAROVEL_PixelSubFormat.JPEG:
					res += " [JPEG]";
					break;
				case DRAROVEL_PixelSubFormat.PNG:
					res += " [PNG]";
					break;
				case DRAROVEL_PixelSubFormat.JP2:
					res += " [JP2000]";
					break;
				case DRAROVEL_PixelSubFormat.GRID:
					res += " [GRID]";
					break;
			}
			return res;
		}
		/// <summary>
		/// Compares four of the five fields; CompressionLevel is ignored, so values that differ
		/// only in level count as equal.
		/// </summary>
		public static bool operator ==(DRAROVEL_LayerPixelSubFormat _value1, DRAROVEL_LayerPixelSubFormat _value2)
		{
            return (
                        _value1.PixelFormat == _value2.PixelFormat &&
                        _value1.GrayScale == _value2.GrayScale &&
                        _value1.Subformat == _value2.Subformat &&
                        _value1.Compression == _value2.Compression
                    );
		}
		/// <summary>
		/// The exact negation of ==, so it also ignores CompressionLevel.
		/// </summary>
		public static bool operator !=(DRAROVEL_LayerPixelSubFormat _value1, DRAROVEL_LayerPixelSubFormat _value2)
		{
            return (
                        _value1.PixelFormat != _value2.PixelFormat ||
                        _value1.GrayScale != _value2.GrayScale ||
                        _value1.Subformat != _value2.Subformat ||
                        _value1.Compression != _value2.Compression
                    );
		}
		/// <summary>
		/// The baseline is 24-bit RGB, not grayscale, with no subformat and no compression, and a
		/// level of 90.
		/// </summary>
		public static DRAROVEL_LayerPixelSubFormat DefaultSubFormat()
		{
			DRAROVEL_LayerPixelSubFormat result = new LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat(
																						DRAROVEL_PixelFormat.RGB,
																						false,
																						DRAROVEL_PixelSubFormat.None,
																						DRAROVEL_CompressionType.None,
																						90
																					   );
			return result;
		}
	}
	public abstract class DRAROVEL_ViewerHelperRun
	{
		/// <summary>
		/// Derived classes supply the synchronisation step, and _final tells them whether this is
		/// the last call of a run.
		/// </summary>
		public abstract void DoSynchronize(bool _final);
		protected internal DRAROVEL_ViewerHelperRun()
		{
			global::Internal.cc6.VTki();
		}
	}
}
