/*
 * Shows coverage data from an OpenGIS Web Coverage Service (WCS) as a pixel layer. setUp builds a
 * DRAROVEL_FileWCS client and calls prepareSLI to work out the service URL, proxy, time-out and
 * axis-order options. It then loads the service description and calls SetUpImageFormat to choose
 * the output format, raster size, coordinate system and extent. DrawEx sizes a request from the
 * visible extent and calls GetMap, then decodes the returned stream into a temporary GIF, JPG,
 * PNG, TIFF or GRD layer kept in oPixel. Later bitmap, grid and locate calls are passed to that
 * layer. doDestroy frees everything the layer owns.
 */
#region Related units
using System;
using System.IO;
using System.Drawing;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
#endregion

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// WCS layer.
	/// </summary>
	public class DRAROVEL_LayerWCS : DRAROVEL_LayerPixel
	{
		#region protected

		/// <summary>
		/// Owned lists filled from FileWCS during setup, exposed through the Found* properties and
		/// freed in doDestroy.
		/// </summary>
		internal LorlaRel.RTL.TStringList lstCoverages;
		internal LorlaRel.RTL.TStringList lstCRS;
		internal LorlaRel.RTL.TStringList lstImageFormats;
		/// <summary>
		/// EPSG code; a value above zero makes SetUpImageFormat set FileWCS.ForcedCRS, e.g. 3857
		/// becomes "EPSG:3857".
		/// </summary>
		internal Int32 iForcedCRS;
		/// <summary>
		/// DrawEx scales the request size by iPPI divided by the renderer PPI; zero turns the
		/// scaling off.
		/// </summary>
		internal Int32 iPPI;
		internal Boolean ignoreInternalURI;
		internal String sUserAgent;
		internal String sProxyUrl;
		/// <summary>
		/// Rebuilt on every setUp; the accessors that read it need setUp to have run first.
		/// </summary>
		internal DRAROVEL_FileWCS FileWCS;
		/// <summary>
		/// Holds the most recent GetMap response; its stream is freed at the end of each DrawEx.
		/// </summary>
		internal DRAROVEL_HttpResponse resp;
		/// <summary>
		/// Decoded image from the last successful request; it is replaced on the next success and
		/// drawn again when a request is skipped.
		/// </summary>
		internal DRAROVEL_LayerPixel oPixel;
		/// <summary>
		/// MIME type sent with each GetMap request, chosen in SetUpImageFormat.
		/// </summary>
		internal String format;
		internal String info;
		internal String copyright;
		internal String URL;
		internal Int32 timeOut;
		/// <summary>
		/// Resolved in prepareSLI from path or URL parameters, then from metadata and
		/// configuration, and copied to FileWCS.
		/// </summary>
		internal Boolean axisOrderIgnored;
		internal Boolean axisOrderReversed;

		/// <summary>
		/// Lets a typed field be passed to FreeObject, which takes an Object by reference; whatever
		/// FreeObject leaves in the reference is cast back and written to the field.
		/// </summary>
		internal static void freeObject<T>(
			ref T _obj
		) where T : class
		{
			Object obj = _obj;
			FreeObject(ref obj);
			_obj = (T)obj;
		}

		internal String fget_LastUrl(
            )
		{
			return FileWCS.LastUrl;
		}

		internal String fget_ServiceVerion(
		)
		{
			return FileWCS.ServiceVersion;
		}

		// Sets CS system

		protected internal override void fset_CS(
			DRAROVEL_CSCoordinateSystem _value
		)
		{
			// A null value is ignored. The change is applied only when the service accepts
			// "EPSG:<code>", e.g. EPSG 2180 gives "EPSG:2180"; otherwise the coordinate system
			// stays as it was and no error is raised.
			if (_value != null)
			{
				String newCRS = "EPSG:" + IntToStr(_value.EPSG);
				if (FileWCS != null &&
					FileWCS.VerifyCRS(newCRS))
				{
					FileWCS.SelectedCRS = newCRS;
					base.fset_CS(_value);
					// Reloads the extent so it is expressed in the newly selected CRS.
					Extent = FileWCS.GetExtent(FileWCS.SelectedCRS);
				}
			}
		}

		// SetUp layer

		protected internal override void setUp(
		)
		{
			String path;
			// Frees the previous client so that a repeated setUp does not keep two of them.
			freeObject(ref FileWCS);
			if (Viewer != null)
				FileWCS = new DRAROVEL_FileWCS(Viewer.Ref, this);
			else
				FileWCS = new DRAROVEL_FileWCS(null, this);
			// The password handler is attached before Load so that credentials can be asked for
			// while the service description is read.
			FileWCS.PasswordEvent = FOnPassword;
			try
			{
				// prepareSLI must run before Load, because it sets the URL, time-out, proxy and
				// user agent that Load uses.
				prepareSLI( );
				FileWCS.Load(URL, null);
			}
			catch (Exception ex)
			{
				// Any load failure is re-raised as a bad-format error naming the layer by its
				// existing file path, else by its name, else by its class name.
				if (FileExists(Path))
					path = Path;
				else if (!IsStringEmpty(Name))
					path = Name;
				else if (!IsStringEmpty(Caption))
					path = Name;
				else path = GetClassName(this);

				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERBADFORMAT), path, 0, ex);
			}

			// Runs after Load, because the format, size and CRS choices read what Load filled in.
			SetUpImageFormat( );
			lstCoverages.Assign(FileWCS.AllCoverages);

			ReadConfig();

			// Caps each request in DrawEx at 4000 by 4000 pixels.
			FMaxTileSize = LorlaRel.RTL.__Global.Point(4000, 4000);

			FFileInfo = "OpenGIS Web Coverage Service (WCS)\r\n" +
						FileWCS.ServiceVersion + "\r\n" +
						FileWCS.ServiceInfo + "\r\n";
			if (!IsStringEmpty(info))
				FFileInfo += "\n\r" + info;
			if (!IsStringEmpty(copyright))
				FFileInfo += "\n\r" + copyright;

			FFileCopyright = copyright;
		}

		internal void prepareSLI(
		)
		{
			// A parameter-style path is read as key=value pairs; a plain server path is used
			// directly as the service URL.
			if (!IsServerPath(Path) ||
				IsEmbeddedSQLPath(Path)
				)
			{
				using (TStringList lstParams = new TStringList())
				{
					ReadParamsFromPath(Path, lstParams);

					URL = LstReadString(lstParams, "Url", "");
					// The Caption key fills both Name and Caption.
					this.Name = LstReadString(lstParams, "Caption", this.Name);
					this.Caption = LstReadString(lstParams, "Caption", Caption);
					info = LstReadString(lstParams, "Info", "");
					copyright = LstReadString(lstParams, "Copyright", "");
					sUserAgent = LstReadString(lstParams, "UserAgent", sUserAgent);
					sProxyUrl = LstReadString(lstParams, "ProxyUrl", sProxyUrl);
					if (!IsStringEmpty(sProxyUrl))
						if (sProxyUrl[(sProxyUrl.Length - 1)] != '?')
							sProxyUrl += '?';
					timeOut = LstReadInteger(lstParams, "TimeOut", 40000);

					// "NE" means reversed and any other non-empty value means not reversed; an
					// explicit AxisOrderReversed key then takes precedence.
					String sAxisOrder = LstReadString(lstParams, "AxisOrder", "");
					if (!IsStringEmpty(sAxisOrder))
					axisOrderReversed = sAxisOrder == "NE";
					axisOrderReversed = LstReadBoolean(lstParams, "AxisOrderReversed", axisOrderReversed);
					axisOrderIgnored = LstReadBoolean(lstParams, "AxisOrderIgnored", axisOrderIgnored);

					ignoreInternalURI = LstReadBoolean(lstParams, "IgnoreInternalURI", false);
					// Url is the one required key; without it setup fails.
					if (IsStringEmpty(URL))
						throw new EGIS_Exception(_rsrc(GIS_RS_ERR_BADPARAM), "Url=", 0);
				}
				FileWCS.TimeOut = timeOut;
			}
			else
			{
				URL = Path;
				FileWCS.TimeOut = 40000;
				// Removes these parameters from the URL so they are not sent to the server; an
				// absent or unparsable value keeps the current flag.
				axisOrderReversed = StrToBoolean(URLGetAndDeleteParameterValue(ref URL, "AxisOrderReversed"), axisOrderReversed);
				axisOrderIgnored = StrToBoolean(URLGetAndDeleteParameterValue(ref URL, "AxisOrderIgnored"), axisOrderIgnored);
			}

			int i = Pos("?http://", URL);
			if (i <= 0)
				i = Pos("?https://", URL);

			if (i > 0)
			{
				sProxyUrl = Copy(URL, 0, i + 1);
				URL = Copy(URL, i + 1, 4096);
			}

			FileWCS.UserAgent = sUserAgent;
			FileWCS.ProxyUrl = sProxyUrl;

			URL = URLFixed(URL);

			// Metadata, then configuration, override the path settings. AxisOrder is read first,
			// then AxisOrderReversed, with the configuration value read last and winning.
			String sAxisOrder1 = GisMetadataAsString("DRAROVEL_LayerWCS.AxisOrder", "");
			if (IsStringEmpty(sAxisOrder1))
				sAxisOrder1 = ReadConfigParam("AxisOrder");
			if (!IsStringEmpty(sAxisOrder1))
				axisOrderReversed = sAxisOrder1 == "NE";
			axisOrderReversed = GisMetadataAsBoolean("DRAROVEL_LayerWCS.AxisOrderReversed", axisOrderReversed);
			axisOrderReversed = StrToBoolean(ReadConfigParam("AxisOrderReversed"), axisOrderReversed);
			axisOrderIgnored = GisMetadataAsBoolean("DRAROVEL_LayerWCS.AxisOrderIgnored", axisOrderIgnored);
			axisOrderIgnored = StrToBoolean(ReadConfigParam("AxisOrderIgnored"), axisOrderIgnored);

			// The final flags are pushed to the client only after all sources have been applied.
			FileWCS.AxisOrderReversed = axisOrderReversed;
			FileWCS.AxisOrderIgnored = axisOrderIgnored;
			FileWCS.IgnoreInternalURI = ignoreInternalURI;
		}

		internal void SetUpImageFormat(
		)
		{
			// Picks the first listed format that decodes as GIF, JPEG, PNG or 24-bit PNG and
			// stores its canonical MIME type. If none is known, format ends as the last listed
			// string. For example, ["image/tiff","image/png"] gives "image/png".
			if (FileWCS.ImageFormats != null)
			{
				int i = FileWCS.ImageFormats.Count - 1;
				for (int ii = 0; ii <= i; ii++)
				{
					Boolean known = true;
					switch (DecodeContentType(FileWCS.ImageFormats[ii], false))
					{
						case DRAROVEL_ContentType.Gif:
							format = "image/gif";
							break;
						case DRAROVEL_ContentType.Jpg:
							format = "image/jpeg";
							break;
						case DRAROVEL_ContentType.Png:
							format = "image/png";
							break;
						case DRAROVEL_ContentType.Png24:
							format = "image/png; mode=24bit";
							break;
						default:
							format = FileWCS.ImageFormats[ii];
							known = false;
							break;
					}
					if (known)
						break;
				}
				lstImageFormats.Assign(FileWCS.ImageFormats);
			}

			// A predefined format overrides the choice made from the list.
			if (!IsStringEmpty(FileWCS.PredefinedFormat))
			{
				switch (DecodeContentType(FileWCS.PredefinedFormat, false))
				{
					case DRAROVEL_ContentType.Gif:
						format = "image/gif";
						break;
					case DRAROVEL_ContentType.Jpg:
						format = "image/jpeg";
						break;
					case DRAROVEL_ContentType.Png:
						format = "image/png";
						break;
					case DRAROVEL_ContentType.Png24:
						format = "image/png; mode=24bit";
						break;
					default:
						format = FileWCS.PredefinedFormat;
						break;
				}
			}
			// A server error is reported only after format selection.
			if (!IsStringEmpty(FileWCS.Error))
				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_SERVER_ERROR), FileWCS.Error, 0);

			// Raster size comes from the coverage description when both sides are positive;
			// otherwise it comes from the viewer canvas, or stays unchanged when there is no
			// viewer.
			if (FileWCS.DescribedSize.X > 0 && FileWCS.DescribedSize.Y > 0)
			{
				FBitWidth = FileWCS.DescribedSize.X;
				FBitHeight = FileWCS.DescribedSize.Y;
			}
			else
			{
			if (Viewer != null)
			{
				FBitWidth = Viewer.Ref.ViewerParent.ControlCanvasWidth( );
				FBitHeight = Viewer.Ref.ViewerParent.ControlCanvasHeight( );
			}
			}

			try
			{
				// Failures in the base setup are re-raised as server errors that carry the
				// original message.
				base.setUp();
			}
			catch (Exception ex)
			{
				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_SERVER_ERROR), ex.Message, 0);
			}
			if (iForcedCRS > 0)
				FileWCS.ForcedCRS = "EPSG:" + IntToStr(iForcedCRS);
			// Starts from an unknown system. The steps below try to resolve it, and if it stays
			// unknown the EPSG:4326 fallback near the end applies.
			FCS = CSUnknownCoordinateSystem();

			// Without a forced CRS, the first CRS of the default coverage is tried. The first line
			// is split on ':', so "EPSG:32633" gives code 32633. If that code cannot be built,
			// EPSG:4326 is used without setting SelectedCRS.
			if (IsStringEmpty(FileWCS.ForcedCRS))
			{
				DRAROVEL_WCSCoverage cov;
				if (Viewer != null)
					cov = FileWCS.FindCoverage(FileWCS.DefaultCoverage, Viewer.Ref.CS);
				else
					cov = FileWCS.FindCoverage(FileWCS.DefaultCoverage, null);
				if (cov != null &&
					cov.CRS.Count > 0)
				{
					{
						DRAROVEL_Tokenizer strtok = new DRAROVEL_Tokenizer();
						using (TStringList strlst = new TStringList())
						{
							strlst.Text = cov.CRS[0];
							if (strlst.Count > 0)
								strtok.Execute(strlst[0], new char[] { ':' });
						}
						if (strtok.Result.Count > 1)
						{
							try
							{
								FCS = DRAROVEL_CSFactory.ByEPSG(StrToInt(strtok.Result[1]));
								if (cov.CRSBBox.Count > 0)
									Extent = cov.CRSBBox[0].BoundingBox;
								FileWCS.SelectedCRS = "EPSG:" + strtok.Result[1];
							}
							catch (Exception)
							{
								FCS = DRAROVEL_CSFactory.ByEPSG(4326);
							}
						}
					}
				}
			}
			// Still unknown: the code now scans the service's CRS list or applies the forced CRS,
			// and falls back to the service default.
			if (FCS is DRAROVEL_CSUnknownCoordinateSystem)
			{
				{
					DRAROVEL_Tokenizer strtok = new DRAROVEL_Tokenizer();
					Boolean found = false;
					if (IsStringEmpty(FileWCS.ForcedCRS))
					{
						// "CRS:84" maps to EPSG:4326 with axis order ignored, and the scan
						// continues. An EPSG entry whose code matches the viewer's system stops
						// the scan.
						int i = FileWCS.AllCRS.Count - 1;
						for (int ii = 0; ii <= i; ii++)
						{
							String strTemp = FileWCS.AllCRS[ii] as String;
							if (strTemp == "CRS:84")
							{
								FCS = DRAROVEL_CSFactory.ByEPSG(4326);
								FileWCS.SelectedCRS = strTemp;
								FileWCS.AxisOrderIgnored = true;
								found = true;
							}
							else
							{
								strtok.Execute(strTemp, new char[] { ':' });
								if (strtok.Result.Count > 1)
								{
									try
									{
										FCS = DRAROVEL_CSFactory.ByEPSG(StrToInt(strtok.Result[1]));
										if (FCS.EPSG == Viewer.Ref.CS.EPSG)
										{
											found = true;
											FileWCS.SelectedCRS = strTemp;
											break;
										}
									}
									catch (Exception)
									{
									}
								}
							}
						}
					}
					else if (Pos("CRS:84", FileWCS.ForcedCRS) >= 0
							 || Pos("CRS84", FileWCS.ForcedCRS) >= 0)
					{
						FCS = DRAROVEL_CSFactory.ByEPSG(4326);
						FileWCS.SelectedCRS = FileWCS.ForcedCRS;
						found = true;
						FileWCS.AxisOrderIgnored = true;
					}
					else
					{
						// Any other forced CRS is read as "AUTHORITY:code" and uses the second
						// token as the EPSG code; parse failures leave found false.
						strtok.Execute(FileWCS.ForcedCRS, new char[] { ':' });
						if (strtok.Result.Count > 1)
						{
							try
							{
								FCS = DRAROVEL_CSFactory.ByEPSG(StrToInt(strtok.Result[1]));
								found = true;
								FileWCS.SelectedCRS = FileWCS.ForcedCRS;
							}
							catch (Exception)
							{
							}
						}
					}

					if (!found)
					{
						// Falls back to the service default CRS; if it has no code part, Abort
						// ends the setup.
						strtok.Execute(FileWCS.DefaultCRS, new char[] { ':' });
						if (strtok.Result.Count > 1)
						{
							FCS = DRAROVEL_CSFactory.ByEPSG(StrToInt(strtok.Result[1]));
							FileWCS.SelectedCRS = FileWCS.DefaultCRS;
						}
						else
							Abort();
					}
				}
			}
			if (!IsStringEmpty(FileWCS.SelectedCRS))
			{
				// Recomputes the extent for the chosen CRS and forces square pixels by keeping the
				// smaller pixel size. For a 1000 by 500 extent with scaleX 10 and scaleY -20,
				// scaleY becomes -10 and FBitHeight becomes 50.
				Extent = FileWCS.GetExtent(FileWCS.SelectedCRS);
				if (RoundS(scaleX) != RoundS(-scaleY))
				{
					if (RoundS(scaleX) < RoundS(-scaleY))
					{
						scaleY = -scaleX;
						FBitHeight = (int)(RoundS((FExtent.YMax - FExtent.YMin) / scaleX));
					}
					else
					{
						scaleX = -scaleY;
						FBitWidth = (int)(RoundS((FExtent.XMax - FExtent.XMin) / scaleX));
					}
				}
			}
            // If there is no usable extent or the system is still unknown, EPSG:4326 is used, with
            // the whole world as the extent if the service gives none.
            if( GisIsNoWorld( Extent ) || ( FCS is DRAROVEL_CSUnknownCoordinateSystem ) )
            {
                FileWCS.SelectedCRS = "EPSG:" + IntToStr( 4326 );
                Extent = FileWCS.GetExtent( FileWCS.SelectedCRS );
                if( GisIsNoWorld( Extent ) )
                    Extent = GisExtent( -180, -90, 180, 90 );
                FCS = DRAROVEL_CSFactory.ByEPSG( 4326 );
            }

			// Copied so that FoundCRS shows the service's full CRS list.
			lstCRS.Assign(FileWCS.AllCRS);
		}

		/// <inheritdoc/>
		protected internal override void doDestroy(
		)
		{
			// Frees the decoded image, any response stream, the lists and the client before the
			// base class cleans up.
			freeObject(ref oPixel);
			Stream respStream = resp.Stream;
			freeObject(ref respStream);
			resp.Stream = respStream;
			freeObject(ref lstCoverages);
			freeObject(ref lstImageFormats);
			freeObject(ref lstCRS);
			freeObject(ref FileWCS);
			base.doDestroy();
		}

        protected internal Int64 fget_TransmittedBytes()
        {
            return FileWCS.TransmittedBytes;
        }
		#endregion

		#region public

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_LayerWCS()
			: base()
		{
			// Sets bit 1 of the subtype flags while keeping the base class bits.
			FSubType |= 1;
			FileWCS = null;
			lstCoverages = new TStringList();
			lstCRS = new TStringList();
			lstImageFormats = new TStringList();
			iForcedCRS = 0;
			// With the default of 96, a renderer at 192 PPI halves the requested pixel size.
			iPPI = 96;
			sUserAgent = GetDefaultUserAgent("ttkWP");
			sProxyUrl = "";
			ignoreInternalURI = false;
			axisOrderIgnored = false;
			axisOrderReversed = false;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <param name="_extent"><inheritdoc/></param>
		/// <returns><inheritdoc/></returns>
		public override bool DrawEx(DRAROVEL_Extent _extent)
		{
			// Nothing is requested when the extent is not visible.
			if (!IsVisible(_extent))
				return false;

			int width, height;
			DRAROVEL_Extent oldVisibleExtent, commonVisibleExtent, tmpVisibleExtent, commonUnprojVisExt, UnprojExt, UnprojVisExt;
			String bitmess = null;
			DRAROVEL_LayerPixel tmpLayer;

			tmpLayer = null;
			String strCoverage = FileWCS.DefaultCoverage;
			// Without a default coverage the layer is deactivated and the method reports success
			// with nothing drawn.
			if (IsStringEmpty(strCoverage))
			{
				this.Active = false;
				return true;
			}
			Boolean result = false;
			if (FBitWidth == 0 && FBitHeight == 0)
			{
				FBitWidth = Viewer.Ref.ViewerParent.ControlCanvasWidth();
				FBitHeight = Viewer.Ref.ViewerParent.ControlCanvasHeight();
			}
			// Scales the canvas width by the ratio of the round-tripped extent to the visible
			// extent. pixelSize is then in layer units, e.g. 4000 units over 800 pixels gives 5.
			width = Viewer.Ref.ViewerParent.ControlCanvasWidth();
			oldVisibleExtent = Viewer.Ref.VisibleExtent;
			UnprojVisExt = UnprojectExtent(oldVisibleExtent);
			tmpVisibleExtent = ProjectExtent(UnprojVisExt);
			width = (int)RoundS(width * ((tmpVisibleExtent.XMax - tmpVisibleExtent.XMin)
				/ (oldVisibleExtent.XMax - oldVisibleExtent.XMin)));
			if (width == 0)
				width = 1;
			double pixelSize = (UnprojVisExt.XMax - UnprojVisExt.XMin) / width;

			// The request area is the visible part of the layer, taken back into the layer's own
			// CRS and clipped to its Extent.
			commonUnprojVisExt = GisCommonExtent(Viewer.Ref.VisibleExtent, this.ProjectedExtent);
			UnprojExt = UnprojectExtent(oldVisibleExtent);
			UnprojVisExt = UnprojectExtent(commonUnprojVisExt);
			commonVisibleExtent = GisCommonExtent(UnprojVisExt, this.Extent);

			if (commonVisibleExtent.XMax - commonVisibleExtent.XMin > 0
							&& commonVisibleExtent.YMax - commonVisibleExtent.YMin > 0)
			{
				// Pixel counts are area size over pixelSize, e.g. 2000 by 1000 units at 5 gives
				// 400 by 200; at 96 over 192 PPI that becomes 200 by 100 with integer division.
				width = (int)RoundS((commonVisibleExtent.XMax - commonVisibleExtent.XMin) / pixelSize);
				height = (int)RoundS((commonVisibleExtent.YMax - commonVisibleExtent.YMin) / pixelSize);
				if (iPPI > 0)
				{
					width = (width * iPPI) / ((DRAROVEL_RendererAbstract)Renderer).PPI;
					height = (height * iPPI)
										/ ((DRAROVEL_RendererAbstract)Renderer).PPI;
				}
			}
			else
			{
				width = 0;
				height = 0;
			}

			// Shrinks the request proportionally to fit the tile limit, e.g. 8000 by 2000 gives k
			// = 0.5 and 4000 by 1000.
			if (width > FMaxTileSize.X || height > FMaxTileSize.Y)
			{
				double k = Min((double)FMaxTileSize.X / width, (double)FMaxTileSize.Y / height);
				width = (int)RoundS(k * width);
				height = (int)RoundS(k * height);
			}
			// Requests of 10 pixels or fewer on a side are skipped; the previous oPixel is then
			// drawn instead.
			if (width > 10 && height > 10)
			{
				resp = FileWCS.GetMap(commonVisibleExtent, format, width, height, strCoverage);

				if (resp.Stream != null)
				{
					try
					{
						// Status 2 and 3 are reported as time-outs; any status not listed is
						// handed to the image decoders.
						if (resp.Status == 2 || resp.Status == 3)
							bitmess = _rsrc(GIS_RS_ERR_SERVER_TIMEOUT);
						else if (resp.Status == 404)
							bitmess = _rsrc(GIS_RS_ERR_SERVER_WRONGURL);
						else if (resp.Status == 503)
							bitmess = _rsrc(GIS_RS_ERR_SERVER_ERROR);
						else if (resp.Status == 401)
							bitmess = _rsrc(GIS_RS_ERR_SERVER_AUTHORIZATIONREQ);
						else
						{
							try
							{
								// The response content type chooses the decoder. Otherwise the
								// requested format decides TIFF (any case) or AAIGrid, and
								// anything else aborts into the catch below.
								switch (DecodeContentType(resp.ContentType, true))
								{
									case DRAROVEL_ContentType.Gif:
										tmpLayer = new DRAROVEL_LayerGIF();
										break;
									case DRAROVEL_ContentType.Jpg:
										tmpLayer = new DRAROVEL_LayerJPG();
										break;
									case DRAROVEL_ContentType.Png:
										tmpLayer = new DRAROVEL_LayerPNG();
										break;
									default:
										if(Pos("TIFF",UpperCase(format))>=0)
											tmpLayer = new DRAROVEL_LayerTIFF();
	else if (Pos("AAIGrid", format) >= 0)
                                tmpLayer = new DRAROVEL_LayerGRD();
										else
										Abort();
										break;
								}

								if (tmpLayer != null)
								{
									// The renderer and stream must be set before Open. Extent and
									// CS then place the image on the requested area before the
									// projected extent is recalculated.
									tmpLayer.Renderer = Renderer;
									tmpLayer.Stream = resp.Stream;
									tmpLayer.Open();
									tmpLayer.Viewer = Viewer;
									tmpLayer.Extent = commonVisibleExtent;
									tmpLayer.CS = CS;
									tmpLayer.RecalcProjectedExtent();
								}

								// Only a successfully decoded image replaces the previous one.
								freeObject(ref oPixel);
								oPixel = tmpLayer;
                                oPixel.AssignedParentLayerInternal( this );
                                bitmess = "";
							}
							catch (Exception)
							{
								// When decoding fails, the stream is rewound and read as text so
								// the server's reply appears in the error message.
								freeObject(ref tmpLayer);
								resp.Stream.Position = 0;
								using (TStringList lstAnswer = new TStringList())
								{
									lstAnswer.LoadFromStream(resp.Stream);
									bitmess = Format(_rsrc(GIS_RS_ERR_SERVER_ERROR),
													 new[] {lstAnswer.Text});
								}
							}
						}
					}
					finally
					{
						// The response stream is released whatever the outcome.
						Stream respStream = resp.Stream;
						freeObject(ref respStream);
						resp.Stream = respStream;
					}
				}
			}
			// Draws the cached image with this layer's parameters, then copies its band count,
			// height range, no-data value and grid flag back.
			if (Active && oPixel != null)
			{
				oPixel.Renderer = Renderer;
				FBandsCount = oPixel.BandsCount;
				oPixel.Params.Assign(Params);
				oPixel.Draw();
				FMinZ = oPixel.MinHeight;
				FMaxZ = oPixel.MaxHeight;
				Params.Pixel.GridNoValue = oPixel.NoDataValue;
				result = true;
				IsGridImage = oPixel.IsGridImage;
			}

			// The file info is rebuilt on every draw so that it shows the latest request URL.
			FFileInfo = "OpenGIS Web Coverage Service (WCS)\r\n" +
						FileWCS.ServiceVersion + "\r\n" +
						FileWCS.ServiceInfo + "\r\n";
			if (!IsStringEmpty(info))
				FFileInfo = "OpenGIS Web Coverage Service (WCS)" + info + "\r\n\r\n";
			FFileInfo += "LastUrl:\r\n" + LastUrl;
			// The error is raised only after any cached image has been drawn.
			if (!IsStringEmpty(bitmess))
				throw new EGIS_Exception(bitmess, Path    , 0);

			return result;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void Alive()
		{
			if (oPixel != null)
				oPixel.Alive();
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <param name="_extent"><inheritdoc/></param>
		/// <param name="_bitmap"><inheritdoc/></param>
		/// <param name="_width"><inheritdoc/></param>
		/// <param name="_height"><inheritdoc/></param>
		/// <returns><inheritdoc/></returns>
		public override bool GetBitmap(DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height)
		{
			// Returns false until a draw has produced an image.
			if (oPixel != null)
			{
				FBandsCount = oPixel.BandsCount;
				return oPixel.GetBitmap(_extent, _bitmap, _width, _height);
			}
			else
				return false;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <param name="_extent"><inheritdoc/></param>
		/// <param name="_grid"><inheritdoc/></param>
		/// <returns><inheritdoc/></returns>
		public override bool GetGrid(DRAROVEL_Extent _extent, float[][] _grid)
		{
			if (oPixel != null)
			{
				FBandsCount = oPixel.BandsCount;
				return oPixel.GetGrid(_extent, _grid);
			}
			else
				return false;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <returns><inheritdoc/></returns>
		public override bool LocateEx(
			DRAROVEL_Point _ptg,
			ref DRAROVEL_Color _rgbMapped,
			ref double[] _nativesVals,
			ref Boolean _transparency,
			double _pixelsize)
		{
            if( oPixel != null )
            {
                bool retValue = oPixel.LocateEx( _ptg,
                 ref _rgbMapped, ref _nativesVals, ref _transparency, _pixelsize );
                    if (retValue && _nativesVals != null)
                    {
                        // A last native value of zero marks the pixel as transparent, e.g. values
                        // {120, 80, 40, 0}.
                        if (_nativesVals[_nativesVals.Length - 1] == 0)
                        _transparency = true;
                    }
                return retValue;
            }
            else
                return false;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <returns><inheritdoc/></returns>
		public override bool PreRecognize(
			String _path,
			ref String _new_path
		)
		{
			// Accepts a path only if the base class does and it either carries Storage=WCS or a
			// SERVICE query value equal to WCS in any case.
			Boolean result = base.PreRecognize(_path, ref _new_path) &&
					(
						(GetParamFromPath(_path, "Storage") == "WCS") ||
							(
						UpperCase(URLGetParameterValue(_path, "SERVICE")) == "WCS"
							   )
					);
			return result;
		}




		#endregion

		#region accessors

        /// <summary>
		/// User agent string.
		/// </summary>
		public string UserAgent
        {
			get { return sUserAgent; }
			// Sent to the service when prepareSLI next runs; a UserAgent key in a parameter-style
			// path takes precedence.
			set { sUserAgent = value; }
		}

		/// <summary>
		/// Proxy URL.
		/// </summary>
		public string ProxyUrl
        {
			get { return sProxyUrl; }
			// A ProxyUrl key or a proxy embedded in the URL replaces this value during prepareSLI.
			set { sProxyUrl = value; }
		}

		/// <summary>
		/// Last URL.
		/// </summary>
		public string LastUrl
        {
			get { return fget_LastUrl(); }
		}

		/// <summary>
		/// Forced CRS.
		/// </summary>
		public Int32 ForcedCRS
		{
			get
			{
				return iForcedCRS;
			}
			set
			{
				// Takes effect at the next setup, when SetUpImageFormat turns it into an EPSG
				// string.
				iForcedCRS = value;
			}
		}

		/// <summary>
		/// Found Coverages.
		/// </summary>
		public LorlaRel.RTL.TStringList FoundCoverages
		{
			get { return lstCoverages; }
		}

		/// <summary>
		/// Found CRS.
		/// </summary>
		public LorlaRel.RTL.TStringList FoundCRS
		{
			get { return lstCRS; }
		}

		/// <summary>
		/// Found ImageFormats.
		/// </summary>
		public LorlaRel.RTL.TStringList FoundImageFormats
		{
			get { return lstImageFormats; }
		}

		/// <summary>
		/// Total transmitted data in bytes.
		/// </summary>
		public Int64 TransmittedBytes
		{
			get { return fget_TransmittedBytes(); }
		}

		/// <summary>
		/// PPI.
		/// </summary>
		public Int32 PPI
		{
			get { return iPPI; }
			set { iPPI = value; }
		}

		/// <summary>
		/// IgnoreInternalURI. Set to True to user endpoint for subsequent calls.
		/// </summary>
		public Boolean IgnoreInternalURI
		{
			get { return ignoreInternalURI; }
			// A parameter-style path resets this from its IgnoreInternalURI key, which defaults to
			// false.
			set { ignoreInternalURI = value; }
		}

		/// <summary>
		/// Server version
		/// </summary>
		public string ServiceVerion
		{
			get { return fget_ServiceVerion(); }
		}
		#endregion

		#region MetaClass

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <returns><inheritdoc/></returns>
		public override DRAROVEL_Layer.MetaClass GetMetaClass(
		)
		{
			return DRAROVEL_LayerWCS.MetaClass.Instance;
		}

		/// <summary>
		/// <inheritdoc cref="DRAROVEL_Object.MetaClass"/>
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			public new static readonly DRAROVEL_LayerWCS.MetaClass Instance;

			static MetaClass()
			{
				Instance = new DRAROVEL_LayerWCS.MetaClass();
			}

			/// <summary>
			/// <inheritdoc cref="DRAROVEL_Object.MetaClass"/>
			/// </summary>
			protected internal MetaClass()
				: base()
			{
			}

			/// <inheritdoc cref="DRAROVEL_Object.MetaClass"/>
			public override Type ActualType()
			{
				return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerWCS);
			}

			/// <inheritdoc cref="DRAROVEL_Object.MetaClass@new"/>
			public override object @new(
				)
			{
				return new LorlaRel.RENNORIX.DRAROVEL_LayerWCS();
			}
		}
		#endregion
	}
}
