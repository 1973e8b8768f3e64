namespace LorlaRel.RENNORIX
{
	using System;
	using doru = LorlaRel.RTL;

	/// <summary>
	/// Wrapper for Portable Network Graphics.
	/// </summary>
	/// <remarks>
	/// Layer is accessed in read/write mode.
	/// Transparent color will be transformed to default transparent value in memory.
	/// </remarks>
	public class DRAROVEL_LayerPNG : DRAROVEL_LayerPixel
	{
		/// <summary>
		/// Metaobject with the same lifetime expectancy as object's type.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			/// <summary>
			/// Meta class operations interface.
			/// </summary>
			public static readonly DRAROVEL_LayerPNG.MetaClass Instance = new DRAROVEL_LayerPNG.MetaClass();

			/// <summary>
			/// Create the meta class.
			/// </summary>
			protected internal MetaClass()
			{
			}

			/// <summary>
			/// Actual operations implementation.
			/// </summary>
			/// <returns>
			/// Object's class type
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerPNG );
			} // ActualType

			/// <summary>
			/// Create a new instance.
			/// </summary>
			/// <returns>
			/// New instance of an layer
			/// </returns>
			public override object @new()
			{
				return new DRAROVEL_LayerPNG();
			} // new
		}
		;// MetaClass

		/// <summary>
		/// Create an instance.
		/// </summary>
		public DRAROVEL_LayerPNG()
		{
			FSubType |= 1 << 1
					 | 1 << 0
					 ;

			FBitmap = null;
			FBitmapFormat = DRAROVEL_BitmapFormat.ARGB;
			FBitmapLinesOrder = DRAROVEL_BitmapLinesOrder.Down;
		}

		#region overrides

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerPNG.MetaClass.Instance;
		} // GetMetaClass

		#region override import
		/// <summary>
		/// Get raw pixel data from DRAROVEL_LayerPixel layer.
		/// </summary>
		/// <param name="_layer">
		/// layer to be imported
		/// </param>
		/// <returns>
		/// If true then ok
		/// </returns>
		protected internal override bool importPixelData(DRAROVEL_LayerPixel _layer)
		{
			const int maxW = 1024;
			const int maxH = 1024;

			ImportBuffer buffer = default(ImportBuffer);
			DRAROVEL_FilePNG data;
			int width;
			int height;
			int img_width;
			int img_height;
			int rem_width;
			int rem_height;
			double dx;
			double dy;
			DRAROVEL_Extent ext = default(DRAROVEL_Extent);
			int K;
			int busyLimit;
			int busyCounter;
			bool busyBreak;

			DRAROVEL_PixelFormat pixFormat;
			DRAROVEL_LayerPixelSubFormat fmt;
			bool alphaSupport;

			busyBreak = false;

			if (doru.__Global.IsStringEmpty(Path))
				return false;

			fmt = new DRAROVEL_LayerPixelSubFormat(
					   FSubFormat.PixelFormat,
					   false,
					   DRAROVEL_PixelSubFormat.PNG,
					   DRAROVEL_CompressionType.PNG,
					   0
					);

			data = new DRAROVEL_FilePNG(Path, FExtent,
									 FBitWidth, FBitHeight,
									 fmt,
									 96, CS);

			// initialize progress indicator
			if (FOnBusy !=null )
			{
				FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1, busyBreak ) );
			}

			try
			{
				if (data == null)
					return false;

				// select region of single load (just optimalization)
				if (FBitHeight <= maxH)
					height = FBitHeight;
				else
					height = maxH;

				if (FBitWidth <= maxW)
					width = FBitWidth;
				else
					width = maxW;

				bitHeight = FBitHeight;
				bitWidth = FBitWidth;

				// Number of tiles across, rounded up so a partial last column still gets a tile:
				// 2500 px wide with 1024 px tiles gives 2 full plus 1, so 3.
				img_width = FBitWidth / width;
				rem_width = FBitWidth % width;
				if (rem_width > 0)
				{
					rem_width = 0;
					img_width++;
				}

				img_height = FBitHeight / height;
				rem_height = FBitHeight % height;
				if (rem_height > 0)
				{
					rem_height = 0;
					img_height++;
				}

				// Map units per pixel; tile extents below are whole multiples of this, so each
				// tile covers exactly width x height pixels of the layer.
				dx = (FExtent.XMax - FExtent.XMin) / FBitWidth;
				dy = (FExtent.YMax - FExtent.YMin) / FBitHeight;

				if (img_width == 0)
				{
					img_width = 1;
					width = rem_width;
					rem_width = 0;
				}

				pixFormat = FSubFormat.PixelFormat;
				alphaSupport = false;

				// Alpha handling is on when the no-data colour has non-zero RGB, or zero RGB with
				// a non-zero alpha byte; with both zero no pixel is cleared.
				if (pixFormat == DRAROVEL_PixelFormat.ARGB)
				{
					// Only the low 24 bits take part in the match, so any pixel with the same RGB
					// becomes transparent whatever its alpha.
					buffer.trcolor = (int)NoDataColor.ARGB & 0xFFFFFF;
					if (buffer.trcolor != 0)
						alphaSupport = true;
					else
						if ((NoDataColor.ARGB & 0xFF000000) != 0)
						alphaSupport = true;
				}

				try
				{
					if (oBitmap == null)
					{
						// normal processing
						_layer.Alive();

						// One reusable tile buffer; tiles near the right or bottom edge still use
						// the full tile size, so the source may fill past the image edge.
						K = width * height;
						Array.Resize<int>( ref buffer.pix, K );

						// Pixel data is written as RGB regardless of the sub-format chosen above.
						pixFormat = DRAROVEL_PixelFormat.RGB;

						busyLimit = img_height * img_width;
						busyCounter = 0;

						for (int y = 0; y < img_height; y++)
						{
							// Rows run from the top of the extent downwards, matching the Down
							// line order set in the constructor.
							ext.YMax = FExtent.YMax - (y * (height * dy));

							ext.YMin = ext.YMax - height * dy;

							for (int x = 0; x < img_width; x++)
							{
								ext.XMin = FExtent.XMin + (x * (width * dx));

								ext.XMax = ext.XMin + width * dx;

								// Reset the buffer before each fetch so areas the source layer
								// does not draw stay at the transparent value.
								setBmpTransparent(buffer.pix);

								_layer.GetBitmap(ext, buffer.pix, width, height);

								if (alphaSupport)
									clearImportTransparency(ref buffer);

								// Tile origin in pixels is the tile index times the tile size,
								// matching the extent computed for it.
								data.Write(x * width, y * height, buffer.pix, pixFormat, width, height);

								// busy emit handling
								if (FOnBusy != null)
								{
									FOnBusy(this, new DRAROVEL_BusyEventArgs(busyCounter, busyLimit, busyBreak));
								}
								busyCounter++;
							}
						}
					}
					else
					{
						// region working in hidden buffer
						buffer.pix = oBitmap;

						width = FBitWidth;
						height = FBitHeight;

						pixFormat = DRAROVEL_PixelFormat.RGB;

						if (alphaSupport)
							clearImportTransparency(ref buffer);

						data.Write(0, 0, buffer.pix, pixFormat, width, height);
					}
				}
				finally
				{
					// The in-memory bitmap stays owned by the layer; only the local tile buffer is
					// released.
					if (buffer.pix != oBitmap)
						buffer.pix = null;
				}
			}
			// ensure object will be freed
			finally
			{
				object data_ = data; LorlaRel.RTL.__Global.FreeObject( ref data_ );data = (DRAROVEL_FilePNG)data_;

				// finalize progress indicator
				if (FOnBusy != null)
				{
					FOnBusy(this, new DRAROVEL_BusyEventArgs(-1, -1, busyBreak));
				}
			}

			// Reached only after the pixel data was written.
			return true;
		} // importPixelData
		#endregion

		/// <inheritdoc/>
		protected internal override void setUp()
		{
			if (isBuilt)
				return;

			try
			{
				if (Viewer != null)
					FBitmap = new DRAROVEL_Bitmap((Viewer.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).BitmapFactory);
				else
					FBitmap = new DRAROVEL_Bitmap(this.BitmapFactory);
				try
				{
					if (Stream != null)
					{
						// Rewind so a stream read before loads from its start.
						Stream.Position = 0;
						FBitmap.LoadFromStream(Stream);
					}
					else
					{
						FBitmap.LoadFromFile(Path);
					}

					FBitHeight = FBitmap.Height;
					FBitWidth = FBitmap.Width;
					bitHeight = FBitHeight;
					bitWidth = FBitWidth;

					FBandsCount = 4;
					realBitCount = 32;
					defaultPartialTransparent = true;
					isPartialTransparent = true;
					// Pixels are copied out as ARGB, top line first; the bitmap is freed just
					// after, so imagePixels is what later line reads use.
					FBitmap.LockPixels(ref imagePixels, false, FBitmapFormat, FBitmapLinesOrder);
					// Bytes per line at 4 bytes per pixel: 800 px wide gives 3200.
					realLineWidth = BitWidth * realBitCount / 8;
				}
				finally
				{
					object FBitmap_ = FBitmap; LorlaRel.RTL.__Global.FreeObject( ref FBitmap_ );FBitmap = (DRAROVEL_Bitmap)FBitmap_;
				}

				intLineWidth = realLineWidth;
				setWorldFile(".pgw");
				// An all-zero extent means no .pgw world file was found, so .pngw is tried next.
				if (__Global.GisIsSameExtent(Extent, __Global.GisExtent(0, 0, 0, 0)))
					setWorldFile(".pngw");

				base.setUp();

				if (__Global.SafeFileExists(Path))
					FAge = __Global.GisFileAge(Path);

				FFileInfo = doru.__Global.Format("Portable Network Graphic (PNG)\r\n%d x %d, %d bit",
															  new object[] { FBitWidth, FBitHeight, realBitCount });
			}
			catch (Exception )
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
			}
		} // setUp

		/// <inheritdoc/>
		protected internal override bool bandsMappingChanging()
		{
			bool changed = false;

			if (bandsMap[0] != 0)
				changed = true;

			if (bandsMap[1] != 1)
				changed = true;

			if (bandsMap[2] != 2)
				changed = true;

			// The fourth band may be unmapped (-1) and still count as the default order.
			if (bandsMap[3] != 3 && bandsMap[3] != -1)
				changed = true;

			return changed;

		} // bandsMappingChanging

		/// <inheritdoc/>
		protected internal override double setFileScale(
		   double _dwidth,
		   double _swidth
		 )
		{
			int w;
			int h;
			// scaling factor
			double sf = 1;

			if (Antialias)
			{
				// Ratio of display to source width, clamped to 0.05..2, so the scaled image is at
				// most twice and at least a twentieth of the source.
				sf = _dwidth / _swidth;

				// normalize scaling factor
				if (sf < 0.05)
					sf = 0.05;
				else
					if (sf > 2)
						sf = 2;


				// horizontal
				w = (int)doru.__Global.RoundS(bitWidth * sf);
				if (w < 1)
					w = 1;

				// vertical
				h = (int)doru.__Global.RoundS(bitHeight * sf);
				if (h < 1)
					h = 1;


				// repare cached scaled image
				if ((w != scaledWidth) || (h != scaledHeight))
				{
					// set new size
					scaledWidth = w;
					scaledHeight = h;
				} // if ((w != scaledWidth)...
			}
			else
			{
				// fixed scale
				sf = 1;
				bitHeight = FBitHeight;
				bitWidth = FBitWidth;
			} // if ( Antialias )

			return sf;
		} // setFileScale

		/// <inheritdoc/>
		protected internal override double setFileScaleXY(
			double _dwidth,
			double _swidth,
			double _dheight,
			double _sheight
		)
		{
			int w;
			int h;
			// scaling factor
			double sfx = 1;
			double sfy = 1;

			if (Antialias)
			{
				sfx = _dwidth / _swidth;
				sfy = _dheight / _sheight;

				// maintain aspect ratio (if possible)
				if (sfx <= sfy)
				{
					if (sfy > 2)
					{
						// normalize scaling factors
						sfx = 2 * (sfx / sfy);
						sfy = 2;
					}
				}
				else
				{
					if (sfx > 2)
					{
						// normalize scaling factors
						sfy = 2 * (sfy / sfx);
						sfx = 2;
					}
				}

				// horizontal
				w = (int)doru.__Global.RoundS(bitWidth * sfx);
				if (w < 1)
					w = 1;

				// vertical
				h = (int)doru.__Global.RoundS(bitHeight * sfy);
				if (h < 1)
					h = 1;

				// repare cached scaled image
				if ((w != scaledWidth) || (h != scaledHeight))
				{
					// set new size
					scaledWidth = w;
					scaledHeight = h;
				} // if ((w != scaledWidth)...
			}
			else
			{
				// fixed scale
				sfx = 1;
				sfy = 1;
				bitHeight = FBitHeight;
				bitWidth = FBitWidth;
			} // if ( Antialias )

			// for scanline processing
			extZoomX = sfx;
			extZoomY = sfy;

			return sfx;
		} // setFileScaleXY

		/// <inheritdoc/>
		protected internal override void fset_Antialias(
				   bool _value
		)
		{
			if (FAntialias != _value)
			{
				FAntialias = _value;
			}

			// Turning antialias off forces a zoom of 1 so reads come from the unscaled pixels.
			if (!FAntialias)
				extZoom = 1;
		} // fset_Antialias

		/// <inheritdoc/>
		protected internal override int getLinePixels(
			int[] _buffer,
			int _offset,
			int _linenr,
			int _pixStart,
			int _pixCount
		)
		{
			int x;
			int i;
			int w;
			int pos;
			int[] buf = null;
			int linenr;
			int result;

			result = 0;

			linenr = _linenr;
			if (!Antialias)
			{
				// normalize for overlap [0..image.height)
				if (imagePixels != null)
					buf = imagePixels;
				else
					if (isBuilt)
				{
					result = base.getLinePixels(_buffer, _offset, _linenr, _pixStart, _pixCount);
					return result;
				}
				else
					return result;

				linenr = _linenr;
				// Lines past the bottom repeat the last line rather than reading out of range.
				if (linenr >= bitHeight)
					linenr = bitHeight - 1;

				// position on image line
				i = bitWidth * linenr;

				// normalize horizontally
				x = _pixStart;
				w = _pixCount;
				if (w > bitWidth)
					w = bitWidth;

				// A request running past the right edge is shifted left, so the last pixels of the
				// line are returned instead of overrunning it.
				if (x + w > bitWidth)
					x = bitWidth - w;

				// add horizontal shift
				pos = x + i;

				// copy to destination
				for (i = 0; i < w; i++)
				{
					_buffer[_offset + i] = buf[pos + i];
				} // for i
			}
			else
			{
				if ((scaledWidth == 0) || (scaledHeight == 0))
				{
					// With no scaled size yet and zoom 1, one is set up at factor 1; for any other
					// zoom no pixels are returned.
					if (extZoom == 1)
						setFileScale(1, 1);
					else
					{
						result = 0;
						return result;
					}
				}

				// prepare scaled image
				if ((null == scaledData) || (scaledDataWidth != scaledWidth) || (scaledDataHeight != scaledHeight))
				{
					if (scaledData != null)
					{
						// reset to blank state
						Array.Resize<int>( ref scaledData, 0 );
					}
					optimizeScale();
				} // if ((null == bufdata) || (FW...

				// normalize for overlap [0..FH)
				if (linenr >= scaledHeight)
					linenr = scaledHeight - 1;

				// position on image line
				i = scaledWidth * linenr;

				// normalize horizontally
				x = _pixStart;
				w = _pixCount;
				if (w > scaledWidth)
					w = scaledWidth;

				if (x + w > scaledWidth)
					x = scaledWidth - w;

				// add horizontal shift
				pos = x + i;

				// copy to destination
				for (i = 0; i < w; i++)
				{
					_buffer[_offset + i] = scaledData[pos + i];
				} // for i
			} // if (!FAntialias)
			// Reports the requested count even when fewer pixels were copied after clamping.
			return _pixCount;
		} // getLinePixels

		/// <inheritdoc/>
		protected internal override int getLine(
			 byte[] _buffer,
			 int _offset,
			 int _linenr,
			 int _start,
			 int _bytes
		)
		{
			int i, y, p, pos;
			DRAROVEL_Color c = default(DRAROVEL_Color);
			int[] buf = null;
			int result;
			result = 0;

			y = _linenr;

			// normalize for overlap [0..image.height)
			if (imagePixels != null)
				buf = imagePixels;
			else
				if (isBuilt)
			{
				result = base.getLine(_buffer, _offset, _linenr, _start, _bytes);
				return result;
			}
			else
				return result;

			y = _linenr;
			if (y >= bitHeight)
				y = bitHeight - 1;

			// position on image line
			p = bitWidth * y;

			// add horizontal shift
			pos = (_start / 3) + p;
			i = 0;

			// copy to destination
			for (int j = 0; j < (_bytes / 3); j++)
			{
				c.ARGB = (uint)buf[pos + j];

				// Bytes go out in B, G, R order.
				_buffer[_offset + i] = c.B;
				_buffer[_offset + i + 1] = c.G;
				_buffer[_offset + i + 2] = c.R;

				i += 3;
			} // for FD.ByteP

			return _bytes;
		} // getLine

		/// <inheritdoc/>
		protected internal override doru.TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
		{
			var filePNG = new DRAROVEL_FilePNG();

			doru.TList<DRAROVEL_LayerPixelSubFormat> retval = base.fget_Capabilities();

			try
			{
				// The base list is cleared and refilled with copies, so the list does not share
				// entries with the temporary file object freed below.
				retval.Clear();

				doru.TList < DRAROVEL_LayerPixelSubFormat > caps = filePNG.Capabilities;
				if (null != caps)
				{
					foreach (DRAROVEL_LayerPixelSubFormat curr in caps)
					{
						retval.Add(curr.CreateCopy());
					}
				}
			}
			finally
			{
				object filePNG_ = filePNG; LorlaRel.RTL.__Global.FreeObject( ref filePNG_ );filePNG = (DRAROVEL_FilePNG)filePNG_;
			}

			return retval;
		} // fget_Capabilities

		/// <summary>
		/// Get a scanline of antialias scaled image.
		/// </summary>
		/// <param name="_buffer">
		/// destination
		/// </param>
		/// <param name="_offset">
		/// nr of pixel at the left of destination
		/// </param>
		/// <param name="_linenr">
		/// relative scale line nr
		/// </param>
		/// <param name="_start">
		/// beginning of source line
		/// </param>
		/// <param name="_bytes">
		/// nr of bytes to copy (max -> line width)
		/// </param>
		/// <returns>
		/// buffer with requested scanline
		/// </returns>
		protected internal int getScaledLine(
			byte[] _buffer,
			int _offset,
			int _linenr,
			int _start,
			int _bytes
		)
		{
			int i, j, p, k, pos;
			int start, bytes, linenr;
			int[] buf;
			int result;

			result = 0;

			linenr = _linenr;
			bytes = _bytes;
			start = _start;

			if ((scaledWidth == 0) || (scaledHeight == 0))
			{
				if (extZoom == 1)
					setFileScale(1, 1);
				else
				{
					result = 0;
					return result;
				}
			}

			// prepare scaled image
			if ((null == scaledData) || (scaledDataWidth != scaledWidth) || (scaledDataHeight != scaledHeight))
			{
				if (scaledData != null)
				{
					// reset to blank state
					Array.Resize<int>( ref scaledData, 0 );
				}
				optimizeScaledLine();
			} // if ((null == bufdata) || (FW...


			// normalize for overlap [0..scaledHeight)
			if (linenr >= scaledHeight)
				linenr = scaledHeight - 1;

			// normalize horizontally
			k = scaledWidth * 3;

			// Clamp the byte range to the scaled line (3 bytes per pixel): a shifted start keeps
			// the count, and if the line is shorter than the request the whole line is returned.
			if (start + bytes > k)
			{
				if (start > 0)
				{
					start = k - bytes;
					if (start < 0)
					{
						start = 0;
						bytes = k;
					}
				} // if (start > 0)
				else
					bytes = k - start;
			} // if (start...

			if (bytes <= 0)
			{
				result = 0;
				return result;
			}

			// add horizontal shift
			buf = scaledData;
			pos = (scaledDataWidth * linenr);
			pos += start / 3;

			p = bytes / 3;

			// copy to destination
			i = 0;
			j = 0;

			for (k = 1; k < p + 1; k++)
			{
				// Bytes are written from _offset; low byte first, which gives B,
				// G, R for ARGB pixels.
				_buffer[_offset + i] = (byte)(buf[pos + j] & 0xFF);
				i++;
				_buffer[_offset + i] = (byte)((buf[pos + j] >> 8) & 0xFF);
				i++;
				_buffer[_offset + i] = (byte)((buf[pos + j] >> 16) & 0xFF);
				i++;

				j += 1;
			} // for FD.ByteP

			result = bytes;
			return result;
		} // getScaledLine

		/**
		 * Get a scan-line of alpha band.
		 * 
		 * @param _buffer Destination.
		 * @param _offset Start position to write in buffer
		 * @param _linenr Nr of scan-line
		 * @param _start  Start pixel to retrieve
		 * @param _bytes  How many bytes to retrieve
		 * @return scanline buffer with first pixels on the left.
		 */
		protected internal override int getAlphaLine(
			byte[] _buffer,
			int _offset,
			int _linenr,
			int _start,
			int _bytes
		)
		{
			int i, start, bytes, linenr;
			int[] buf;
			DRAROVEL_Color color;
			int result;

			result = 0;

			// The local alpha path runs only for an unbuilt layer with default partial
			// transparency; otherwise the base class answers.
			if (!defaultPartialTransparent || isBuilt)
			{
				result = base.getAlphaLine(_buffer, _offset, _linenr, _start, _bytes);
				return result;
			}

			if (imagePixels != null)
				buf = imagePixels;
			else
				if (oBitmap != null)
				buf = oBitmap;
			else
				return result;

			start = _start;
			bytes = _bytes;
			linenr = _linenr;

			if (FAntialias && (null != scaledData))
			{
				// Here _bytes and _start count pixels, one alpha byte per pixel, unlike the colour
				// line reads.
				if (bytes + start > scaledDataWidth)
				{
					if (start >= 0)
					{
						start = scaledDataWidth - bytes;
					}
					if (start < 0)
					{
						start = 0;
						bytes = scaledDataWidth;
					}
				} // if (bytes...

				if (linenr >= scaledDataHeight)
					linenr = scaledDataHeight - 1;
			}
			else
			{
				if (bytes + start > FBitWidth)
				{
					if (start >= 0)
					{
						start = FBitWidth - bytes;
					}
					if (start < 0)
					{
						start = 0;
						bytes = FBitWidth;
					}
				} // if (bytes...

				if (linenr >= bitHeight)
					linenr = bitHeight - 1;
			}

			// position on image line
			if (FAntialias && (null != scaledData))
			{
				for (i = 0; i < bytes; i++)
				{
					color = DRAROVEL_Color.FromARGB((uint)scaledData[scaledDataWidth * linenr + start + i]);
					_buffer[_offset + i] = color.A;
				} // for FD.ByteP
			}
			else
			{
				for (i = 0; i < bytes; i++)
				{
					color = DRAROVEL_Color.FromARGB((uint)buf[FBitWidth * linenr + start + i]);
					_buffer[_offset + i] = color.A;
				}
			}

			result = bytes;
			return result;
		} // getAlphaLine

		/// <inheritdoc/>
		public override void Alive()
		{
			bool loaded;

			// Returns early if pixels are already loaded; otherwise it reloads the image as setUp
			// does, without recomputing size or format info.
			loaded = (imagePixels != null) && (imagePixels.Length > 0);

			if (loaded)
				return;

			if (isBuilt)
				return;

			try
			{
				FBitmap = new DRAROVEL_Bitmap();
				try
				{
					if (Stream != null)
					{
						Stream.Position = 0;
						FBitmap.LoadFromStream(Stream);
					}
					else
					{
						FBitmap.LoadFromFile(Path);
					}

					bitHeight = FBitmap.Height;
					bitWidth = FBitmap.Width;

					FBitmap.LockPixels(ref imagePixels, false, FBitmapFormat, FBitmapLinesOrder);
				}
				finally
				{
					object FBitmap_ = FBitmap; LorlaRel.RTL.__Global.FreeObject( ref FBitmap_ );FBitmap = (DRAROVEL_Bitmap)FBitmap_;
				}
			}
			catch (Exception )
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
			}
		} // Alive

		/// <inheritdoc/>
		public override int DormantGain()
		{
			if (DormantMode == DRAROVEL_LayerDormantMode.Off)
				return 0;
			else
				return 5;
		} // DormantGain

		/// <inheritdoc/>
		public override void Dormant()
		{
			if (DormantMode == DRAROVEL_LayerDormantMode.Off)
				return;

			base.Dormant();
			// Pixels are dropped, not only shrunk; Alive reloads them from the file or stream.
			Array.Resize<int>(ref imagePixels, 0);
			scaledData = null;

			if ( FBitmap != null )
			{
				object FBitmap_ = FBitmap; LorlaRel.RTL.__Global.FreeObject( ref FBitmap_ );FBitmap = (DRAROVEL_Bitmap)FBitmap_;
			}
		} // Dormant

		/// <inheritdoc/>
		public override void Build(
			string _path,
			DRAROVEL_CSCoordinateSystem _cs,
			DRAROVEL_Extent _ext,
			int _width,
			int _height
		)
		{
			// Build refuses to overwrite an existing file.
			if (__Global.SafeFileExists(_path))
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST),
										 _path,
										 0);
			base.Build(_path, _cs, _ext, _width, _height);
		} // Build

		/// <inheritdoc/>
		public override void SaveData()
		{
			SaveBuffer buffer = default(SaveBuffer);
			DRAROVEL_FilePNG data;
			int width;
			int height;
			int img_width;
			int img_height;
			int rem_width;
			int rem_height;
			double dx;
			double dy;
			DRAROVEL_Extent ext = default(DRAROVEL_Extent);
			int K;
			string oldpath;
			bool saved = false;

			DRAROVEL_PixelFormat pixFormat;
			bool alphaSupport;

			if (doru.__Global.IsStringEmpty(Path))
				return;

			if (!MustSave())
				return;

			oldpath = "";
			if (!isBuilt)
			{
				// A layer loaded from a file is written to a sibling file with a "2" prefix, then
				// swapped in by replaceWorkingFiles, so the source stays readable during the
				// write.
				oldpath = __Global.GetFilePath(Path) + "2" + __Global.GetFileName(Path);
				data = new DRAROVEL_FilePNG(oldpath, FExtent, FBitWidth, FBitHeight, FSubFormat, 96, CS);
			}
			else
			{
				oldpath = "";
				data = new DRAROVEL_FilePNG(Path, FExtent, FBitWidth, FBitHeight, FSubFormat, 96, CS);
			}

			try
			{
				if (data == null)
					return;

				width = FBitWidth;
				height = FBitHeight;
				bitHeight = FBitHeight;
				bitWidth = FBitWidth;

				// An in-memory bitmap is written as one tile covering the whole image.
				if (oBitmap != null)
				{
					// try to write whole file in one piece
					width = FBitWidth;
					height = FBitHeight;
				}
				else
				{
					if (FBitHeight <= 1024)
						height = FBitHeight;
					else
						height = 1024;

					if (FBitWidth <= 1024)
						width = FBitWidth;
					else
						width = 1024;
				}

				img_width = FBitWidth / width;
				rem_width = FBitWidth % width;
				if (rem_width > 0)
				{
					rem_width = 0;
					img_width++;
				}

				img_height = FBitHeight / height;
				rem_height = FBitHeight % height;
				if (rem_height > 0)
				{
					rem_height = 0;
					img_height++;
				}

				dx = (FExtent.XMax - FExtent.XMin) / FBitWidth;
				dy = (FExtent.YMax - FExtent.YMin) / FBitHeight;

				if (img_width == 0)
				{
					img_width = 1;
					width = rem_width;
					rem_width = 0;
				}

				pixFormat = FSubFormat.PixelFormat;
				alphaSupport = false;

				// Unlike import, this check runs whatever the pixel format is.
				buffer.trcolor = (int)NoDataColor.ARGB & 0xFFFFFF;
				if (buffer.trcolor != 0)
					alphaSupport = true;
				else
					if ((NoDataColor.ARGB & 0xFF000000) != 0)
					alphaSupport = true;

				try
				{
					if (oBitmap == null)
					{
						// normal processing
						K = width * height;
						Array.Resize<int>( ref buffer.pix, K );
					}
					else
					{
						// region working in hidden buffer
						buffer.pix = oBitmap;
					}

					for (int y = 0; y < img_height; y++)
					{
						ext.YMax = FExtent.YMax - (y * (height * dy));

						ext.YMin = ext.YMax - height * dy;

						for (int x = 0; x < img_width; x++)
						{
							ext.XMin = FExtent.XMin + (x * (width * dx));

							ext.XMax = ext.XMin + width * dx;

							// The in-memory bitmap is already filled; only tiled saving reads
							// pixels back from the layer.
							if (oBitmap == null)
							{
								setBmpTransparent(buffer.pix);

								getBitmapData(ext, buffer.pix, width, height);
							}

							if (alphaSupport)
								clearSaveTransparency(ref buffer);

							data.Write(x * width, y * height, buffer.pix, pixFormat, width, height);
						} // for ix
					} // for iy
				}
				finally
				{
					if (buffer.pix != oBitmap)
						buffer.pix = null;
				}
				saved = true;
			}
			// ensure object will be freed
			finally
			{
				object data_ = data; LorlaRel.RTL.__Global.FreeObject( ref data_ );data = (DRAROVEL_FilePNG)data_;

				// Working files are swapped only after the whole image was written.
				if (oldpath != "" && saved)
				{
					replaceWorkingFiles(oldpath);
				}
			}
		} // SaveData

		#endregion

		#region Externals

		/// <summary>
		/// Finalizes the resources.
		/// </summary>
		/// <remarks>It is called by Dispose
		/// </remarks>
		protected internal override void doDestroy()
		{
			Array.Resize<int>(ref scaledData, 0);
			Array.Resize<int>(ref imagePixels, 0);

			if ( FBitmap != null )
			{
				object FBitmap_ = FBitmap; LorlaRel.RTL.__Global.FreeObject( ref FBitmap_ );FBitmap = (DRAROVEL_Bitmap)FBitmap_;
			}

			base.doDestroy();
		} // doDestroy

		#endregion

		#region transparent area
		internal static void clearImportTransparency(ref ImportBuffer _buffer)
		{
			int[] pix = _buffer.pix;
			int count;
			if (pix != null)
				count = pix.Length;
			else
				count = 0;

			for (int n = 0; n < count; n++)
			{
				// Matches on RGB only and writes 0, fully transparent black.
				if ((_buffer.pix[n] & 0xFFFFFF) == _buffer.trcolor)
				{
					_buffer.pix[n] = 0;
				}
			}
		}

		internal static void clearSaveTransparency(ref SaveBuffer _buffer)
		{
			int[] pix = _buffer.pix;
			int count;
			if (pix != null)
				count = pix.Length;
			else
				count = 0;

			for (int n = 0; n < count; n++)
			{
				if ((_buffer.pix[n] & 0xFFFFFF) == _buffer.trcolor)
				{
					_buffer.pix[n] = 0;
				}
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Pixel buffer used while importing.
		/// </summary>
		internal struct ImportBuffer
		{
			public int[] pix;
			public int trcolor;
		}

		/// <summary>
		/// Pixel buffer used while saving.
		/// </summary>
		internal struct SaveBuffer
		{
			public int[] pix;
			public int trcolor;
		}

		/// <summary>
		/// Scaled data.
		/// </summary>
		internal int[] scaledData;


		/// <summary>
		/// Scaled width.
		/// </summary>
		internal int scaledDataWidth;


		/// <summary>
		/// Scaled height.
		/// </summary>
		internal int scaledDataHeight;


		/// <summary>
		/// Pixels of the loaded image.
		/// </summary>
		internal int[] imagePixels;


		/// <summary>
		/// Width of the loaded image.
		/// </summary>
		internal int bitWidth;


		/// <summary>
		/// Height of the loaded image.
		/// </summary>
		internal int bitHeight;


		/// <summary>
		/// Bitmap used for loading the image.
		/// </summary>
		internal DRAROVEL_Bitmap FBitmap;


		#region AntiAlias

		internal void optimizeScale()
		{
			// source buffer
			int[] tilebuf = null;
			int tilew;
			int tileh;

			// scaled buffer (destination)
			int sw;
			int sh;
			double scale;

			sw = scaledWidth;
			sh = scaledHeight;

			// scale factor
			scale = 1;

			// prepare large source (faster scale)
			tilew = (int)doru.__Global.RoundS(baseCellWidth / scale);
			tileh = (int)doru.__Global.RoundS(baseCellHeight / scale);
			int nBuffSize = tilew * tileh;
			Array.Resize<int>( ref tilebuf, nBuffSize );

			// prepare source strip from image file
			fset_Antialias(false);
			getBitmapData(
				FExtent,
				tilebuf,
				tilew,
				tileh
			);
			fset_Antialias(true);

			// prepare scaled buffer

			int nBuffSize2 = sw * sh;
			Array.Resize<int>( ref scaledData, nBuffSize2 );
			// Recording the size this buffer was built for stops the line readers from rebuilding
			// it on every call.
			scaledDataWidth = sw;
			scaledDataHeight = sh;
			scaledWidth = sw;
			scaledHeight = sh;
			// perform scaling
			DRAROVEL_Bitmap.ScaleBitmap(
				tilebuf,
				tilew,
				tileh,
				scaledData,
				sw,
				sh,
				FAntialiasFilter
			);
		} // optimizeScale

		internal void optimizeScaledLine()
		{
			// source buffer
			int[] tilebuf = null;
			int tilew;
			int tileh;

			// scaled buffer (destination)
			int sw;
			int sh;
			double scale;

			sw = scaledWidth;
			sh = scaledHeight;

			// scale factor
			scale = 1;

			// prepare large source (faster scale)
			tilew = (int)doru.__Global.RoundS(baseCellWidth / scale);
			tileh = (int)doru.__Global.RoundS(baseCellHeight / scale);
			int nBuffSize = tilew * tileh;
			Array.Resize<int>( ref tilebuf, nBuffSize );

			// prepare source strip from image file
			fset_Antialias(false);
			getBitmapData(
				FExtent,
				tilebuf,
				tilew,
				tileh
			);
			fset_Antialias(true);

			// prepare scaled buffer

			int nBuffSize2 = sw * sh;
			Array.Resize<int>( ref scaledData, nBuffSize2 );
			scaledDataWidth = sw;
			scaledDataHeight = sh;
			scaledWidth = sw;
			scaledHeight = sh;
			// perform scaling
			DRAROVEL_Bitmap.ScaleBitmap(
				tilebuf,
				tilew,
				tileh,
				scaledData,
				sw,
				sh,
				FAntialiasFilter
			);
		} // optimizeScaledLine

		#endregion
		#endregion
	} // DRAROVEL_LayerPNG
} // namespace
