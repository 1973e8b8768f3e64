/*
 * Sets up a pixel or grid raster layer and turns its pixel parameters into the tables and flags
 * that drawing reads. setUp fills in cell sizes, page and band counts, and the extent. The extent
 * comes from a world file or a raster TAB, and otherwise from plain pixel units. setupParams then
 * reads Params.Pixel and uses FBandsCount and the grid state to build the band map, grid mode,
 * transparency, correction tables, altitude zones, colour ramp, no-data value and height
 * tolerance. The histogram helpers sample the image at a reduced size, and config and forced band
 * definitions adjust these settings per layer and page.
 */
using System;
using System.IO;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
	{
		/// <summary>
		/// Rebuilds altitudeZones from Params.Pixel.AltitudeMapZones and records the params serial
		/// in j5fZ. Each entry is a comma list "min,max,color,legend", and missing trailing fields
		/// keep their defaults: full float range, black and an empty legend. For example, "0,100"
		/// gives the range 0..100 in black. If a field fails to parse, the error is swallowed, so
		/// that zone keeps the fields read before the failure.
		/// </summary>
		protected internal virtual void prepareAltitudeMapTable()
		{
			DRAROVEL_LayerPixel odfd= this;
			int i = 0;
			DRAROVEL_Tokenizer z = null;

			DRAROVEL_ParamsSectionPixel pix = odfd.Params;
			j5fZ = pix.Pixel.Serial;
			// With no zones, the table is emptied and zone colouring is switched off.
			if (pix.Pixel.AltitudeMapZones.Count == 0)
			{
				useAltitudeZones = false;
				System.Array.Resize<DRAROVEL_AltitudeZone>(ref altitudeZones, 0);
				return;
			}
			else
			{
				useAltitudeZones = true;
			}

			int J = pix.Pixel.AltitudeMapZones.Count;
			System.Array.Resize<DRAROVEL_AltitudeZone>(ref altitudeZones, J);
			// check for ordering
			bool ordered = false;
			float ord_check = -3.4e+38f;

			z = new DRAROVEL_Tokenizer();
			try
			{
				for (int dn = J - 1, J_ = 0; J_ <= dn; J_++)
				{
					i = J_;
					z.ExecuteEx(pix.Pixel.AltitudeMapZones[i], ',');
					altitudeZones[i].MinVal = -3.4e+38f;
					altitudeZones[i].MaxVal = 3.4e+38f;
					altitudeZones[i].Color = DRAROVEL_Color.Black;
					altitudeZones[i].Legend = "";
					try
					{
						if (z.Result.Count > 0)
						{
							altitudeZones[i].MinVal = (float)LorlaRel.RTL.__Global.DotStrToFloat(z.Result[0]);
						}
						if (z.Result.Count > 1)
						{
							altitudeZones[i].MaxVal = (float)LorlaRel.RTL.__Global.DotStrToFloat(z.Result[1]);
						}
						if (z.Result.Count > 2)
						{
							altitudeZones[i].Color = __Global.ParamColor(z.Result[2], DRAROVEL_Color.Black);
						}
						if (z.Result.Count > 3)
						{
							altitudeZones[i].Legend = z.Result[3];
						}
						if ((i > 0) && (!ordered) && (ord_check > altitudeZones[i].MinVal))
						{
							ordered = true;
						}

						// ord_check is only updated when the whole entry parsed, so a failed entry
						// is not used for the order test.
						ord_check = altitudeZones[i].MinVal;
					}
					// intentionally (ignore errors)
					catch (Exception)
					{
					}

				}
			}
			finally
			{
				object z_obj = z;
				LorlaRel.RTL.__Global.FreeObject(ref z_obj);
				z = (DRAROVEL_Tokenizer)z_obj;
			}
			// The table is sorted with __Global.XN5 only when the minimums were found out of
			// order, for example 50 then 10.
			if (ordered)
			{
				System.Array.Sort<DRAROVEL_AltitudeZone>(altitudeZones , new System.Comparison<DRAROVEL_AltitudeZone> (__Global.XN5));
			}
		}

		/// <summary>
		/// useColorRamp simply records whether the params hold a ramp; assignedColorRamp takes the
		/// ramp, or null, either way.
		/// </summary>
		protected internal virtual void prepareColorRamp()
		{
			DRAROVEL_LayerPixel dfd = this;
			assignedColorRamp = dfd.Params.Pixel.ColorRamp;
			if (dfd.Params.Pixel.ColorRamp != null)
			{
				useColorRamp = true;
			}
			else
			{
				useColorRamp = false;
			}
		}

		/// <summary>
		/// Fills the first colorsNo palette entries with an even gray ramp. For example, 256
		/// colours give a step of 1 (0..255), and 16 colours give a step of 255/15 = 17 (0, 17, ...
		/// 255).
		/// </summary>
		protected internal void setBitmapPalette()
		{
			int i, j;
			int value_ = 0;

			if (colorsNo > 0)
			{
				j = (int)(255 / (colorsNo - 1));
				for (int dn = (int)(colorsNo - 1), i_ = 0; i_ <= dn; i_++)
				{
					i = i_;
					bitPalette[i] = DRAROVEL_Color.FromRGB((byte)value_, (byte)value_, (byte)value_);
					value_ += (byte)j;
				}
			}
		}

		/// <summary>
		/// Applies transparency, simple RGB maps, full RGB maps and gray conversion to the buffer
		/// in place, in that order. It then counts red, green and blue values into the 256-bin
		/// histograms and derives the gray histogram from them. The buffer is modified, so callers
		/// pass a scratch copy.
		/// </summary>
		protected internal void prepRGBHist(int[] _buffer, int _width, int _height)
		{
			int i, R, G, B;

			DRAROVEL_LayerPixel dfd = this;
			if (makeTransparent)
			{
				dfd.addTransparency(_buffer, _width, _height);
			}
			if (makeRGBMap)
			{
				dfd.simpleRGBCorrection(_buffer, _width, _height);
			}
			if (makeFullRGBMap)
			{
				dfd.fullRGBCorrection(_buffer, _width, _height);
			}
			if (dfd.Params.Pixel.GrayScale || isGrayScaleImage)
			{
				dfd.ARGB2Gray(_buffer, _width * _height);
			}
			// The histograms are cleared on every call, so they describe only this buffer.
			for (int dn = 255, i_ = 0; i_ <= dn; i_++)
			{
				i = i_;
				hisBlue[i] = 0;
				hisGreen[i] = 0;
				hisRed[i] = 0;
			}
			for (int dn = _width * _height - 1, i_ = 0; i_ <= dn; i_++)
			{
				i = i_;
				// Pixels whose alpha byte is 0 are fully transparent and are left out of every
				// histogram.
				if ((_buffer[i] & 0xFF000000) == 0)
				{
				}
				else
				{
					R = (_buffer[i] >> 16) & 0xFF;
					G = (_buffer[i] >> 8) & 0xFF;
					B = (_buffer[i]) & 0xFF;

					hisBlue[B] = hisBlue[B] + 1;
					hisGreen[G] = hisGreen[G] + 1;
					hisRed[R] = hisRed[R] + 1;
				}
			}
			dfd.histRGB2Gray();
		}

		/// <summary>
		/// Builds the histograms from a sample of the whole extent that is at most 200 rows high
		/// and keeps the base cell's aspect ratio. For example, a 1000×500 base cell is sampled at
		/// floor(1000*200/500) = 400 × 200. A base cell 200 rows high or less is sampled at full
		/// size.
		/// </summary>
		protected internal void makeHistogram()
		{
			DRAROVEL_LayerPixel dfd = this;
			int[] oBuf = null;

			Alive();

			int W;
			int H;
			int dHeight = 200;

			if (dHeight >= baseCellHeight)
			{
				dHeight = baseCellHeight;
				W = baseCellWidth;
			}
			else
			{
				W = (int)LorlaRel.RTL.__Global.FloorS(((long)(baseCellWidth) * dHeight) / (double)baseCellHeight);
			}
			H = dHeight;

			int dSize = W * H;
			// Array.Resize on a null reference allocates a new array of dSize entries; the buffer
			// is dropped again once the histogram is built.
			System.Array.Resize<int>(ref oBuf, dSize);
			if (oBuf != null)
			{
				getBitmapData(FExtent, oBuf, W, H);
				dfd.prepRGBHist(oBuf, W, H);
				System.Array.Resize<int>(ref oBuf, 0);
			}
			isBasicHistogram = true;
		}

		/// <summary>
		/// Fills all 256 paletteCpy entries with the channel-weighted values of each index. For
		/// example, i = 255 gives RGB (76, 149, 29), since each product is truncated.
		/// </summary>
		protected internal void prepFullGrayTable()
		{
			colorsNo = 256;
			for (int dn = (int)(colorsNo - 1), i = 0; i <= dn; i++)
			{
				paletteCpy[0 + i] = DRAROVEL_Color.FromRGB((byte)LorlaRel.RTL.__Global.TruncS(0.299 * (i)), (byte)LorlaRel.RTL.__Global.TruncS(0.587 * (i)), (byte)LorlaRel.RTL.__Global.TruncS(0.114 * (i)));
			}
		}

		/// <summary>
		/// Each gray bin is the rounded weighted sum of the same red, green and blue bins. For
		/// example, bins 10, 20, 30 give 2.99 + 11.74 + 3.42 = 18.15, which rounds to 18.
		/// </summary>
		protected internal void histRGB2Gray()
		{
			for (int dn = 255, i = 0; i <= dn; i++)
			{
				hisGray[0 + i] = (int)(LorlaRel.RTL.__Global.RoundS(0.299 * (hisRed[0 + i]) + 0.587 * (hisGreen[0 + i]) + 0.114 * (hisBlue[0 + i])
				));
			}
		}

		// Serial of the pixel params that the altitude zone table was built from.
		internal int j5fZ;
		// Grid colours blend between altitude zones (GridSmoothColors).
		internal bool u5fC;
		// Altitude zone found last; the first guess for the next value, -1 for none.
		internal int d5ff = -1;

		// Values of a map zone string.
		internal struct MapZoneValues
		{
			public DRAROVEL_LayerPixel hk;
			public int[] iarr;
		}

		// Reads up to iarr.Length comma-separated integers of _zonestr into iarr; returns how
		// many were read (reading stops at the first one that is not an integer).
		internal static int J5fN(ref MapZoneValues _ctx, string _zonestr)
		{
			int cnt = 0;
			int v;
			// The tokenizer is released in the finally block even when parsing throws.
			DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
			try
			{
				tkn.ExecuteEx(_zonestr, ',');
				// Parsing stops once iarr is full, so extra tokens are ignored; each token is
				// trimmed before conversion.
				for (int i = 0; (i < tkn.Result.Count) && (cnt < _ctx.iarr.Length); i++)
				{
					if (!LorlaRel.RTL.__Global.TryStrToInt(LorlaRel.RTL.__Global.Trim(tkn.Result[i]), out v))
						break;
					_ctx.iarr[cnt] = v;
					cnt++;
				}
			}
			finally
			{
				object o = tkn;
				LorlaRel.RTL.__Global.FreeObject(ref o);
			}
			return cnt;
		}

		// An open world file.
		internal struct WorldFileContext
		{
			public DRAROVEL_BufferedFileStream f;
		}

		// Reads the next line of the world file as a number.
		internal static double z5fT(ref WorldFileContext _ctx)
		{
			// Each call consumes one line, so the six world-file values must be read in file
			// order. A line that cannot be read or converted throws to the caller.
			return LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(_ctx.f.ReadLine()));
		}

		/// <summary>
		/// Parses "xStart,xStop[,y[,yStop]]" into _zone through J5fN. The result is true only if at
		/// least two integers were read, and otherwise _zone is left unchanged. For example,
		/// "10,20,5" sets X to 10..20 and Y to 5..5, and "10,20,5,7" sets Y to 5..7. With exactly
		/// two values, Y is not touched.
		/// </summary>
		protected internal bool getMapZoneVal(string _zonestr, ref DRAROVEL_MapZone _zone)
		{
			bool Result = false;
			var d_var = default(MapZoneValues);
			MapZoneValues mrzo = d_var;
			mrzo.hk = this;
			Array.Resize<int>(ref mrzo.iarr, 4);
			int j = J5fN(ref mrzo, _zonestr);
			if (j >= 2)
			{
				_zone.X.Start = mrzo.iarr[0];
				_zone.X.Stop = mrzo.iarr[1];
				Result = true;
			}
			if (j == 3)
			{
				_zone.Y.Start = mrzo.iarr[2];
				_zone.Y.Stop = mrzo.iarr[2];
			}
			else if (j == 4)
			{
				_zone.Y.Start = mrzo.iarr[2];
				_zone.Y.Stop = mrzo.iarr[3];
			}
			Array.Resize<int>(ref mrzo.iarr, 0);
			return Result;
		}

		/// <summary>
		/// Inverts the colour channels of the first colorsNo palette entries and keeps their alpha.
		/// For example, (10, 200, 0) becomes (245, 55, 255).
		/// </summary>
		protected internal void inversePalette()
		{
			int a, r, g, b;
			for (int dn = (int)(colorsNo - 1), i_ = 0; i_ <= dn; i_++)
			{
				a = bitPalette[i_].A;
				r = 255 - bitPalette[i_].R;
				g = 255 - bitPalette[i_].G;
				b = 255 - bitPalette[i_].B;
				bitPalette[i_] = DRAROVEL_Color.FromARGB((byte)a, (byte)r, (byte)g, (byte)b);
			}
		}

		/// <summary>
		/// Default constructor: pixel parameter sections, the per-value tables (256 entries: histograms, colour
		/// corrections, transparency flags, palettes) and the band map (4 entries) that the layer
		/// fills and reads, and the "not known yet" states its code tests for: height range
		/// reversed, grid band -1, no shading value, no-data -99999, no transparent colour (an
		/// opaque one; alpha 0 marks a transparent colour).
		/// </summary>
		public DRAROVEL_LayerPixel() : base()
		{
			// Pixel layers keep pixel sections, as the vector layer keeps vector sections.
			ParamsList.SetUp( new DRAROVEL_ParamsSectionPixel() );

			bandsMap = new int[4];
			hisRed = new int[256];
			hisGreen = new int[256];
			hisBlue = new int[256];
			hisGray = new int[256];
			corRGB = new int[256];
			mapRGB = new int[256];
			corFullRGB = new int[256];
			mapGray2RGB = new int[256];
			isCorFullRGBred = new long[256];
			isCorFullRGBgreen = new long[256];
			isCorFullRGBblue = new long[256];
			redTransp = new long[256];
			greenTransp = new long[256];
			blueTransp = new long[256];
			bitPalette = new DRAROVEL_Color[256];
			paletteCpy = new DRAROVEL_Color[256];

			FMinZ = 3.4e+38f;
			FMaxZ = -3.4e+38f;
			mmzgbn = -1;
			FNoDataValue = -99999f;
			prevShadowValue = Double.NaN;
			prevShadowDelta = Double.NaN;
			internalTransparentColor = DRAROVEL_Color.Black;
		}

		/// <summary>
		/// workSrcRect covers the whole cell in inclusive coordinates, so a 100-wide cell spans
		/// 0..99; it depends on FCellWidth and FCellHeight being set first.
		/// </summary>
		protected internal virtual void setUpInternal()
		{
			colorsNo = 256;
			workSrcRect = LorlaRel.RTL.__Global.Rect(0, 0, FCellWidth - 1, FCellHeight - 1);
		}

		/// <summary>
		/// The base class imports nothing and reports false; subclasses that can copy pixel data
		/// override this.
		/// </summary>
		protected internal virtual bool importPixelData(DRAROVEL_LayerPixel _layer)
		{
			bool Result = false;
			return Result;
		}

		protected internal override void setUp()
		{
			DRAROVEL_LayerPixel odfd = this;
			// Base setup runs first, so the bitmap size fields are available to the steps below.
			base.setUp();
			// If the base cell size is unknown, both the base and working cell sizes come from the
			// bitmap. Otherwise only a missing working cell size is filled in.
			if ((baseCellWidth == 0) || (baseCellHeight == 0))
			{
				FCellWidth = FBitWidth;
				FCellHeight = FBitHeight;
				baseCellWidth = FBitWidth;
				baseCellHeight = FBitHeight;
			}
			else if ((FCellWidth == 0) || (FCellHeight == 0))
			{
				FCellWidth = FBitWidth;
				FCellHeight = FBitHeight;
			}

			bandsMap[0] = 0;
			bandsMap[1] = 1;
			bandsMap[2] = 2;
			bandsMap[3] = 3;

			// for inherited
			setUpInternal();

			FProgressive = true;
			if (FPagesCount == 0)
			{
				FPagesCount = 1;
				FCurrentPage = 1;
			}
			// When no band count was given, grids default to one band and other images to three.
			if (FBandsCount == 0)
			{
				if (IsGrid())
				{
					FBandsCount = 1;
				}
				else
				{
					FBandsCount = 3;
				}
			}

			string pgx;
			DRAROVEL_Extent gisExtnt;
			string fileExt = __Global.GetFileExt(FPath);
			int dL = fileExt != null ? fileExt.Length : 0;
			// The world-file extension is built from the second and fourth characters of the file
			// extension plus "W". For example, an extension string ".tif" gives ".tfW", which
			// setWorldFile then tries in upper case, lower case and with "x" appended.
			if (dL > 3)
			{
				pgx = "." + fileExt[1] + fileExt[3] + "W";
				odfd.setWorldFile(pgx);
			}

			// Without a world-file scale, one map unit equals one pixel, and y grows upward, so
			// rows go down.
			if (scaleX == 0)
			{
				scaleX = 1;
				scaleY = -1;
			}
			// Builds the extent from its top-left point, shifted by half a pixel, and the bitmap
			// size. For example, a world-file origin (1000, 5000) with scale 2, -2 and a 100×50
			// bitmap gives X 999..1199 and Y 4901..5001. setWorldFile leaves the extent as a
			// single point, which makes XMin >= XMax and leads here.
			if (FExtent.XMin >= FExtent.XMax) // world extent nor given by other means
			{
				gisExtnt = FExtent;
				gisExtnt.XMin = gisExtnt.XMin - 0.5 * scaleX;
				gisExtnt.YMax = gisExtnt.YMax - 0.5 * scaleY;
				gisExtnt.XMax = gisExtnt.XMin + FBitWidth * scaleX;
				gisExtnt.YMin = gisExtnt.YMax + FBitHeight * scaleY;

				odfd.Extent = gisExtnt;
			}

			// Pixel size is the extent divided by the bitmap size, so both parts are positive for
			// a normal extent. It is skipped for a zero-sized bitmap to avoid dividing by zero.
			if ((FBitWidth != 0) && (FBitHeight != 0))
			{
				FPixelSize = __Global.GisPoint((FExtent.XMax - FExtent.XMin) / FBitWidth, (FExtent.YMax - FExtent.YMin) / FBitHeight);
			}

			if (FIsGridImage)
			{
				fset_GridImage(true);
				if (LorlaRel.RTL.__Global.IsStringEmpty(FFileInfo))
				{
					FFileInfo = LorlaRel.RTL.__Global.Format("Generic Pixel-Grid Layer\r\n%d x %d", new object[] { FBitWidth, FBitHeight });
				}
			}
			else
			{
				if (LorlaRel.RTL.__Global.IsStringEmpty(FFileInfo))
				{
					FFileInfo = LorlaRel.RTL.__Global.Format("Generic Pixel Layer\r\n%d x %d", new object[] { FBitWidth, FBitHeight });
				}
			}
		}

		/// <summary>
		/// Grid images are shown as elevation models in 3D view.
		/// </summary>
		protected internal override void setUp3()
		{
			DRAROVEL_LayerPixel odfd = this;
			if (odfd.IsGridImage)
			{
				fset_View3DMode(DRAROVEL_3DLayerType.Dem);
			}
		}

		protected internal override void applyConfigOptions(DRAROVEL_ConfigAbstract _cfg)
		{
			DRAROVEL_LayerPixel odfd = this;
			base.applyConfigOptions(_cfg);
			DRAROVEL_Config cfg = _cfg as DRAROVEL_Config;

			// A missing key keeps the current value, so an unset config leaves the height range
			// unchanged.
			FMinZ = (float)cfg.ReadFloat("MinHeight", FMinZ);
			FMaxZ = (float)cfg.ReadFloat("MaxHeight", FMaxZ);

			// Interpretation is set through the property, not the FInterpretation field.
			odfd.Interpretation = cfg.ReadInterpretation("Interpretation", FInterpretation);
		}

		protected internal override void storeConfigOptions(DRAROVEL_ConfigAbstract _cfg)
		{
			base.storeConfigOptions(_cfg);
			DRAROVEL_Config cfg = _cfg as DRAROVEL_Config;

			cfg.WriteFloat("MinHeight", FMinZ, 0);
			cfg.WriteFloat("MaxHeight", FMaxZ, 0);

			cfg.WriteInterpretation("Interpretation", FInterpretation, DRAROVEL_LayerPixelInterpretation.Default);
		}

		/// <summary>
		/// Looks for a world file next to the image as upper-case _ext, then lower-case _ext, then
		/// lower-case _ext with "x" appended. Failing that, it looks for a raster TAB file; failing
		/// both, it adjusts a placeholder extent. When a world file is found, FExtent becomes a
		/// single point at its origin, and setUp later spreads that point over the bitmap.
		/// </summary>
		protected internal void setWorldFile(string _ext)
		{
			DRAROVEL_LayerPixel odfd = this;
            var d_var = new WorldFileContext();
			WorldFileContext wrd = d_var;
			string worldName = null;
			string tabName = null;
			DRAROVEL_Extent gisExtnt;
			double x, y;
			bool zero;
			bool exists;
			double left, top, right, bottom, outLeft, outTop;

			// first try to open RSWs and TABs files
			gisExtnt = __Global.GisNoWorld();
			// GisNoWorld is the extent kept when the world file cannot be read before the origin.
			worldName = __Global.GetPathNoExt(odfd.Path) + LorlaRel.RTL.__Global.UpperCase(_ext);
			if (LorlaRel.RTL.__Global.IsStringEmpty(odfd.PathTAB))
			{
				tabName = __Global.GetPathNoExt(odfd.Path) + ".tab";
			}
			else
			{
				tabName = odfd.PathTAB;
			}
			exists = __Global.SafeFileExists(worldName);
			if (!exists)
			{
				worldName = __Global.GetPathNoExt(odfd.Path) + LorlaRel.RTL.__Global.LowerCase(_ext);
				exists = __Global.SafeFileExists(worldName);
			}
			if (!exists)
			{
				worldName = __Global.GetPathNoExt(odfd.Path) + LorlaRel.RTL.__Global.LowerCase(_ext) + "x";
				exists = __Global.SafeFileExists(worldName);
			}

			if (exists)
			{
				try
				{
					wrd.f = new DRAROVEL_BufferedFileStream(worldName, DRAROVEL_StreamMode.Read); // try open
					try
					{
						// The six values are read in world-file order: x scale (left), first
						// rotation term (outLeft), second rotation term (top), y scale (bottom),
						// then the origin x (right) and origin y (outTop).
						left = z5fT(ref wrd);
						outLeft = z5fT(ref wrd);
						top = z5fT(ref wrd);
						bottom = z5fT(ref wrd);
						right = z5fT(ref wrd);
						outTop = z5fT(ref wrd);

						zero = false;
						x = outLeft;
						y = top;

						// A negative x scale means a mirrored x axis, which is stored as
						// scaleXFactor -1 with a positive scaleX. A zero x scale means a quarter
						// turn, where the size comes from the rotation term instead.
						scaleX = left;
						if (left < 0)
						{
							scaleXFactor = -1;
							scaleX = -scaleX;
							baseRotation = true;
						}
						else if (left == 0) // full roll
						{
							zero = true;
							scaleXFactor = 0;
							scaleX = outLeft;
							if (scaleX < 0)
							{
								scaleX = -scaleX;
							}
							baseRotation = true;
						}

						// A north-up file has a negative y scale. A positive y scale is flipped to
						// negative and marked with scaleYFactor -1, and zero takes the size from
						// the other rotation term.
						scaleY = bottom;
						if (bottom > 0)
						{
							scaleYFactor = -1;
							scaleY = -scaleY;
							baseRotation = true;
						}
						else if (bottom == 0) // full roll
						{
							scaleY = top;
							if (scaleY > 0)
							{
								scaleY = -scaleY;
							}
							scaleYFactor = 0;
							baseRotation = true;
						}

						gisExtnt.XMin = right;
						gisExtnt.XMax = right;
						gisExtnt.YMin = outTop;
						gisExtnt.YMax = outTop;

						// Rotation terms are worked out only when the file holds rotation terms or
						// a flip or turn was found. For example, a plain 2, 0, 0, -2 file with
						// baseRotation not already set skips this block.
						if (!((y == 0) && (x == 0)) || baseRotation)
						{
							if (scaleX != 0)
							{
								yRotDivSc = x / scaleX;
							}
							if (scaleY != 0)
							{
								xRotDivSc = y / scaleY;
							}
							scxF_yRotDivScxRotDivSMcsyF = scaleXFactor - yRotDivSc * xRotDivSc * scaleYFactor;
							scyF_yRotDivScxRotDivSMcsxF = scaleYFactor - yRotDivSc * xRotDivSc * scaleXFactor;
							// When the combined factors are both non-zero, the layer keeps
							// rotation. In the quarter-turn case with zero factors, the ratios
							// become ±1 from the sign of the rotation terms. Otherwise rotation is
							// turned off.
							if ((scxF_yRotDivScxRotDivSMcsyF != 0) && (scyF_yRotDivScxRotDivSMcsxF != 0))
							{
								baseRotation = true;
							}
							else if (zero)
							{
								if (outLeft > 0)
								{
									xRotDivSc = 1;
									yRotDivSc = 1;
								}
								else
								{
									xRotDivSc = -1;
									yRotDivSc = -1;
								}
								if ((top * outLeft) > 0)
								{
									xRotDivSc = -xRotDivSc;
								}
							}
							else
							{
								baseRotation = false;
							}
						}
					}
					finally
					{
						object T_wrd5fz = wrd.f;
						LorlaRel.RTL.__Global.FreeObject(ref T_wrd5fz);
						wrd.f = (DRAROVEL_BufferedFileStream)T_wrd5fz;
					}
				}
				catch (Exception)
				{
					// should not happen but exception may be thrown
					scaleX = 0;
					scaleY = 0;
				}
				FExtent = gisExtnt;
			}
			else if (__Global.SafeFileExists(tabName))
			{
				var T_tab = new DRAROVEL_FileTAB(tabName, false);
				try
				{
					// The TAB file is used only if it describes a raster and names this image's
					// file, compared without case; ReadRaster then fills this layer's
					// georeferencing.
					if ((T_tab.Prerecognize() == DRAROVEL_FileTAB.DRAROVEL_TABFileType.RasterTAB) && (LorlaRel.RTL.__Global.CompareText(T_tab.FilePath, LorlaRel.RTL.__Global.ExtractFileName(odfd.Path)) == 0))
					{
						T_tab.ReadRaster(this);
					}
				}
				finally
				{
					object T_tab1 = T_tab;
					LorlaRel.RTL.__Global.FreeObject(ref T_tab1);
					T_tab = (DRAROVEL_FileTAB)T_tab1;
				}
			}
			else if ((FExtent.YMin == 1) && (FExtent.YMax == -1))
			{
				// A -1..1 placeholder becomes a reversed 0.5/-0.5 box, so that setUp's XMin >=
				// XMax test computes an extent. With scale 1, -1 and a 100×50 bitmap, this gives X
				// 0..100 and Y -50..0.
				FExtent.XMin = 0.5;
				FExtent.YMin = 0.5;
				FExtent.XMax = -0.5;
				FExtent.YMax = -0.5;
			}
		}

		/// <summary>
		/// The base class applies no file scaling; subclasses that read reduced resolutions
		/// override this.
		/// </summary>
		protected internal virtual double setFileScale(double _dwidth, double _swidth)
		{
			double Result = 1.0;
			return Result;
		}

		protected internal virtual double setFileScaleXY(double _dwidth, double _swidth, double _dheight, double _sheight)
		{
			double Result = 1.0;
			extZoomX = 1.0;
			extZoomY = 1.0;
			return Result;
		}

		protected internal virtual void setPage(int _value)
		{
		}

		/// <summary>
		/// Turns Params.Pixel into runtime state, step by step. It decides grid mode, maps the
		/// bands, sets transparency and the colour-correction tables, and for grids handles the
		/// height range, zones, colour ramp and no-data value. It ends with the tolerance used to
		/// compare heights. Later steps read flags set by earlier ones, so the order matters.
		/// </summary>
		protected internal virtual void setupParams()
		{
			DRAROVEL_LayerPixel odfd = this;
			// AlphaBand -1 turns partial transparency off, 0 uses the layer's default, and any
			// other value turns it on.
			if (odfd.Params.Pixel.AlphaBand == -1)
			{
				isPartialTransparent = false;
			}
			else if (odfd.Params.Pixel.AlphaBand == 0)
			{
				isPartialTransparent = defaultPartialTransparent;
			}
			else
			{
				isPartialTransparent = true;
			}

			unusedAlpha = false;
			unusedRed = false;
			unusedGreen = false;
			unusedBlue = false;
			// A positive GridBand forces grid display, unless the layer is interpreted as RGB
			// pixels or already has a bitmap.
			if (odfd.Params.Pixel.GridBand > 0) // grid mode forced
			{
				if ((FInterpretation != DRAROVEL_LayerPixelInterpretation.Pixel) && //RGB
						(oBitmap == null))
					{
					FIsGridImage = true;
				}
			}
			else
			{
				// back to normal, should be here always - nothing forced or automatic

				if (FInterpretation != DRAROVEL_LayerPixelInterpretation.Pixel) //RGB
				{
					FIsGridImage = FIsNativeGridImage ? true : rgbAsGrid;
				}
				else if (FIsNativeGridImage)
				{
					// reset altitude mappnig
					System.Array.Resize<DRAROVEL_AltitudeZone>(ref altitudeZones, 0);
					odfd.ParamsList.ClearAndSetDefaults();
					isShadow = false;
					FAntialias = false;
				}
			}

			if (FIsGridImage)
			{
				// A grid band past the band count falls back to band 1, unless a grid object
				// exists or RGB is being read as a grid.
				if ((odfd.Params.Pixel.GridBand > FBandsCount) && (oGrid == null) && !rgbAsGrid)
				{
					odfd.Params.Pixel.GridBand = 1;
				}

				// A new grid band invalidates the height range; the reversed range marks it
				// unknown so it is computed again below.
				if (FGridBand != odfd.Params.Pixel.GridBand)
				{
					FGridBand = odfd.Params.Pixel.GridBand;
					FMinZ = 3.4e+38f;
					FMaxZ = -3.4e+38f;
				}

				isShadow = odfd.Params.Pixel.GridShadow;
				this.FShadowAngle = odfd.Params.Pixel.GridShadowAngle;
				this.u5fC = odfd.Params.Pixel.GridSmoothColors;
			}
			bandsMap[0] = 0;
			bandsMap[1] = 1;
			bandsMap[2] = 2;
			bandsMap[3] = 3;
			// Band parameters are 1-based and become 0-based indexes. For example, RedBand 3 maps
			// red to band 2. Zero keeps the default channel, and a negative value marks the
			// channel unused with -1.
			if (odfd.Params.Pixel.RedBand > 0)
			{
				bandsMap[0] = odfd.Params.Pixel.RedBand - 1;
			}
			else if (odfd.Params.Pixel.RedBand == 0)
			{
				bandsMap[0] = 0;
			}
			else
			{
				bandsMap[0] = -1;
				unusedRed = true;
			}
			if (odfd.Params.Pixel.GreenBand > 0)
			{
				bandsMap[1] = odfd.Params.Pixel.GreenBand - 1;
			}
			else if (odfd.Params.Pixel.GreenBand == 0)
			{
				bandsMap[1] = 1;
			}
			else
			{
				bandsMap[1] = -1;
				unusedGreen = true;
			}
			if (odfd.Params.Pixel.BlueBand > 0)
			{
				bandsMap[2] = odfd.Params.Pixel.BlueBand - 1;
			}
			else if (odfd.Params.Pixel.BlueBand == 0)
			{
				bandsMap[2] = 2;
			}
			else
			{
				bandsMap[2] = -1;
				unusedBlue = true;
			}
			if (odfd.Params.Pixel.AlphaBand > 0)
			{
				bandsMap[3] = odfd.Params.Pixel.AlphaBand - 1;
			}
			else if (odfd.Params.Pixel.AlphaBand == 0)
			{
				if (FBandsCount > 3) bandsMap[3] = 3;
			}
			else if (odfd.Params.Pixel.AlphaBand == -1)
			{
				// With three or fewer bands, bandsMap[3] keeps 3 from the reset above, and
				// unusedAlpha alone marks alpha as not used.
				if (FBandsCount > 3) bandsMap[3] = -1;
				unusedAlpha = true;
			}

			// Transparency is needed for explicit zones or when the internal transparent colour
			// has alpha 0, which marks it as transparent.
			makeTransparent = (odfd.Params.Pixel.TransparentZones.Count > 0) || (internalTransparentColor.A == 0);
			if (makeTransparent)
			{
				odfd.prepTransparent();
			}
			makeSomeCorrection = false;

			// For a non-grid image with a grid band set, all three colour channels read that one
			// band, so it shows as gray. For example, GridBand 2 maps all three to band 1.
			if (!(FIsGridImage) && (odfd.Params.Pixel.GridBand != 0))
			{
				if (odfd.Params.Pixel.GridBand > FBandsCount)
				{
					odfd.Params.Pixel.GridBand = 1;
				}
				FGridBand = odfd.Params.Pixel.GridBand;
				if ((FInterpretation != DRAROVEL_LayerPixelInterpretation.Pixel) && //RGB
					(oBitmap == null) )
				{
					FIsGridImage = true;
				}

				bandsMap[0] = FGridBand - 1;
				bandsMap[1] = bandsMap[0];
				bandsMap[2] = bandsMap[0];
			}
			FIsContrastEnhanced = odfd.Params.Pixel.ContrastEnhanced;

			// Height thresholds come from the params only for single-page images.
			if (FPagesCount <= 1)
			{
				FMinThresholdZ = odfd.Params.Pixel.MinHeightThreshold;
				FMaxThresholdZ = odfd.Params.Pixel.MaxHeightThreshold;
			}

			// mmzgbn remembers which grid band the height range was computed for, and it starts as
			// the first band seen. A change of band or an unknown range recomputes the range,
			// widens the thresholds to the full float range and writes them back to the params.
			// Zones and the colour ramp are rebuilt after this.
			if (odfd.IsGridImage)
			{
				if (mmzgbn < 0)
				{
					mmzgbn = FGridBand;
				}
				if ((FGridBand != odfd.Params.Pixel.GridBand) || (FGridBand != mmzgbn) || (FMinZ > FMaxZ))
				{
					FGridBand = odfd.Params.Pixel.GridBand;
					prepareMinMaxZ(-1);
					FMinThresholdZ = -3.4e+38f;
					FMaxThresholdZ = 3.4e+38f;
					odfd.Params.Pixel.MinHeightThreshold = FMinThresholdZ;
					odfd.Params.Pixel.MaxHeightThreshold = FMaxThresholdZ;
				}

				prepareAltitudeMapTable();
				prepareColorRamp();
			}

			// test if color adjustment should be done
			makeGrayMap = odfd.Params.Pixel.GrayMapZones.Count > 0;
			makeRedMap = odfd.Params.Pixel.RedMapZones.Count > 0;
			makeGreenMap = odfd.Params.Pixel.GreenMapZones.Count > 0;
			makeBlueMap = odfd.Params.Pixel.BlueMapZones.Count > 0;
			makeFullRGBMap = odfd.Params.Pixel.FullRGBMapZones.Count > 0;
			if (makeFullRGBMap)
			{
				odfd.prepFullRGBMapTbl();
			}

			makeRGBMap = makeRedMap || makeGreenMap || makeBlueMap;
			makeColorsByVals = (odfd.Params.Pixel.Red != 0) || (odfd.Params.Pixel.Blue != 0) ||
				(odfd.Params.Pixel.Green != 0) || (odfd.Params.Pixel.Brightness != 0) || (odfd.Params.Pixel.Contrast != 0);

			// Any correction flag builds the final correction table first; value-based colour
			// correction is then applied on top of it.
			makeSomeCorrection = makeRGBMap || makeColorsByVals || makeGrayMap || odfd.Params.Pixel.Inversion ||
					odfd.Params.Pixel.Histogram || odfd.Params.Pixel.GrayScale;
			// A change in inversion makes the current histogram state invalid.
			if (isInverted != odfd.Params.Pixel.Inversion)
			{
				isHistogram = false;
				isInverted = odfd.Params.Pixel.Inversion;
			}
			if (makeSomeCorrection)
			{
				odfd.prepFinalCorTable();
			}
			if (makeColorsByVals)
			{
				odfd.applyColorsCorrectionByVals();
			}

			if (FIsGridImage)
			{
				if (FMinZ > FMaxZ)
				{
					prepareMinMaxZ(-1);
				}
				else if (FNoDataValue != odfd.Params.Pixel.GridNoValue)
				{
					if (odfd.Params.Pixel.GridNoValue != -99999)
					{
						FNoDataValue = (float)odfd.Params.Pixel.GridNoValue;
					}
					else
					{
						odfd.Params.Pixel.GridNoValue = FNoDataValue;
					}
				}
			}

			// The last-found zone index is cleared, since the zone table may have changed.
			d5ff = -1;

			if (odfd.IsGridImage || odfd.IsTiled)
			{
				FAntialias = odfd.Params.Pixel.Antialias;
			}

			// The height tolerance is about one ten-millionth of the smaller non-zero bound. For
			// example, 100..2000 gives about 1e-5. An unknown range uses 1e-7, and a range of 0..0
			// gives 0.
			if (FMinZ > FMaxZ)
			{
				FZTolerance = 1e-7f;
			}
			else if (FMinZ == 0)
			{
				FZTolerance = (float)(LorlaRel.RTL.__Global.Abs(FMaxZ) * 1.000000011686097E-7);
			}
			else if (FMaxZ == 0)
			{
				FZTolerance = (float)(LorlaRel.RTL.__Global.Abs(FMinZ) * 1.000000011686097E-7);
			}
			else
			{
				FZTolerance = (float)(LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Abs(FMinZ), LorlaRel.RTL.__Global.Abs(FMaxZ)) * 1.000000011686097E-7);
			}
		}

		/// <summary>
		/// The base class reports no change to the band mapping.
		/// </summary>
		protected internal virtual bool bandsMappingChanging()
		{
			bool Result = false;
			return Result;
		}

		/// <summary>
		/// Chooses the band definition for the current page and applies it. It returns true only
		/// when that choice differs from the current definition. The choice starts from the
		/// metadata entry keyed by the current definition and falls back to the current definition
		/// itself. Forced definitions override it: first the first line without a page suffix, then
		/// a line ending in ":PG&lt;page&gt;".
		/// </summary>
		protected internal bool resolveBandDefintion()
		{
			string outs, curs, stmp1, stmp_, diopg;

			TStringList strl = null;
			int i;
			string s;
			bool Result = false;


			i = 0;
			diopg = ":PG" + LorlaRel.RTL.__Global.IntToStr(FCurrentPage);
			outs = bandsDefinition.ToString();
			stmp1 = outs + diopg;
			curs = __Global.GisMetadataAsString(__Global.GetClassName(this) + ".BandsDef." + outs, outs);
			stmp_ = __Global.GisMetadataAsString(__Global.GetClassName(this) + ".BandsDef." + stmp1, outs);

			strl = new TStringList();
			try
			{
				strl.Text = FForcedBandsDefinition;
				if (strl.Count > 0)
				{
					for (int dn = strl.Count - 1, j_ = 0; j_ <= dn; j_++)
					{
						s = strl[j_];
						// A position below zero means the line has no ":PG" marker, so it applies
						// to every page.
						i = LorlaRel.RTL.__Global.Pos(":PG", s) - 0;
						if (i < 0)
						{
							curs = s;
							break;
						}
					}
					for (int dn = strl.Count - 1, j_ = 0; j_ <= dn; j_++)
					{
						s = strl[j_];
						// Adding ";" to both sides matches the page number exactly. On page 2,
						// "Y:PG2" matches but "Y:PG21" does not, because ":PG2;" is not found in
						// "Y:PG21;".
						i = LorlaRel.RTL.__Global.Pos(diopg + ";", s + ";");
						if (i > 1)
						{
							curs = s;
							break;
						}
					}
				}
			}
			finally
			{
				object strl_obj = strl;
				LorlaRel.RTL.__Global.FreeObject(ref strl_obj);
				strl = (TStringList)strl_obj;
			}

			// The ":PG..." suffix is cut off before comparing, so "Y:PG2" becomes "Y".
			i = LorlaRel.RTL.__Global.Pos(":PG", curs);
			if (i > 1)
			{
				curs = LorlaRel.RTL.__Global.Copy(curs, 0, i - 0);
			}

			if (outs == curs)
			{
				return Result;
			}

			bandsDefinition.FromString(curs);
			Result = true;
			return Result;
		}
	}
}
