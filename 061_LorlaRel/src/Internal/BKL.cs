/*
 * Renders one boundary rectangle of a CADRG decoder as a 24-bit pixel layer. setUp must run first.
 * It copies the raster size, extent and cell scale either from a sublayer in BDSubLayersList or
 * from a boundary rectangle record. In the record case it also parses the scale text into a map
 * entry, which it registers with the decoder's map series. getLine fills one output row from the
 * 1536-pixel frames that cover it, and hands off to getSublayerLine when the decoder has a
 * ReadFrameEvent. getBitmapData clips a requested extent against the layer and may draw through a
 * smaller buffer that stretchPixels enlarges into the caller's pixels.
 */
namespace Internal
{

	using System;
	using LorlaRel.RENNORIX;
	/// <summary>
	///   Read only renderer for CADRG files.
	/// </summary>
	internal partial class BKL : DRAROVEL_LayerPixel
	{
		internal DRAROVEL_FileCADRGDecoder decoder;
		internal DRAROVEL_LayerCADRG parentLayer;
		/// <summary>
		/// Indexes both BDSubLayersList and BoundaryRectangleRecords, and matches
		/// BoundaryRectangleNumber in the frame index records.
		/// </summary>
		internal int rectangleIndex;
		internal DRAROVEL_FileCADRG_Map map;
		/// <summary>
		/// Half of one scale step (0.5 / mapScale). It is set only in the record branch of setUp
		/// and only when the scale is nonzero.
		/// </summary>
		internal double halfScaleStep;
		/// <summary>
		/// Scale denominator parsed from the record's scale text in setUp; 0 when parsing throws.
		/// </summary>
		internal int mapScale;

		protected internal override void setUp()
		{
			// parentLayer must be assigned before setUp, since the decoder and all record data
			// come through it.
			decoder = parentLayer.cadrgDecoder;
			// Alpha is 0, so the decoder's transparent RGB becomes the layer's fully transparent
			// colour.
			internalTransparentColor =
				DRAROVEL_Color.FromARGB
				  (
					0,
					decoder.TransparentRed,
					decoder.TransparentGreen,
					decoder.TransparentBlue
				  );

			if (decoder.BDSubLayersList != null)
			{
				// Frames are 1536 pixels square, so a sublayer 2 frames high and 3 wide starts as
				// 3072 by 4608 pixels. These sizes are provisional and are recomputed from the
				// extent below when the intervals are nonzero.
				FBitHeight = 1536 * (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).NumberOfFramesNS;
				FBitWidth = 1536 * (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).NumberOfFramesEW;
				realBitCount = 24;
				// Three bytes per pixel, matching realBitCount 24.
				realLineWidth = 3 * FBitWidth;
				intLineWidth = realLineWidth;
				map = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).MapCADRG;
				FExtent.XMin = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLongitude;
				FExtent.XMax = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).NEUpperRightLongitude;
				FExtent.YMax = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).NEUpperRightLatitude;
				FExtent.YMin = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLatitude;
				scaleX = (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).LongitudeHorizontalInterval;
				// Negated because raster rows run from north to south while latitude grows
				// northward.
				scaleY = - (decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer).LatitudeVerticalInterval;
			}
			else
			{
				FBitHeight = (int)(1536u * parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].NumberOfFramesNS);
				FBitWidth = (int)(1536u * parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].NumberOfFramesEW);
				realBitCount = 24;
				realLineWidth = 3 * FBitWidth;
				intLineWidth = realLineWidth;
				FExtent.XMin = parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].SWLowerLeftLongitude;
				FExtent.XMax = parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].NEUpperRightLongitude;
				FExtent.YMax = parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].NEUpperRightLatitude;
				FExtent.YMin = parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].SWLowerLeftLatitude;

				System.Text.StringBuilder scaleText;
				System.Text.StringBuilder digits;
				DRAROVEL_FileCADRG_Map newMap;
				DRAROVEL_FileCADRG_Map uniqueMap;
				int idx;
				int lastIdx;
				object obj;

				// Converts the fixed-width ANSI scale field and cuts it at the first NUL or space.
				string text = LorlaRel.RTL.__Global.Trim(
					LorlaRel.RTL.__Global.ConvertAnsiString(
						parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].ScaleOrResolution));
				int last = LorlaRel.RTL.__Global.StringLast(text);
				for (idx = 0; idx <= last; idx++)
				{
					if (text[idx] == 0 || text[idx] == ' ')
					{
						LorlaRel.RTL.__Global.SetLengthStr(ref text, idx);
						break;
					}
				}

				// Upper-casing lets the suffix checks below accept 'k' and 'm' as well.
				scaleText = new System.Text.StringBuilder(
					LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.Trim(text)));
				digits = new System.Text.StringBuilder();
				try
				{
					lastIdx = scaleText.Length - 1;
					newMap = new DRAROVEL_FileCADRG_Map();
					// Text such as "1:250K" takes the characters from index 2 up to the one
					// before the final letter. An M suffix adds six zeros and a K suffix adds
					// three, so "250" with K becomes 250000.
					if (scaleText.Length > 1 && scaleText[1] == ':')
					{
						for (idx = 2; idx <= lastIdx - 1; idx++)
						{
							digits.Append(scaleText[idx]);
						}
						if (scaleText[lastIdx] == 'M')
						{
							digits.Append("000000");
						}
						else if (scaleText[lastIdx] == 'K')
						{
							digits.Append("000");
						}
						newMap.ProductNameId = 0;
						newMap.ProductName = "CADRG";
					}
					else
					{
						// Without a colon, only the characters before the last one are kept. The
						// first non-digit discards them all and substitutes "33333", and the map
						// is named CIB. For example, "10M" yields "10".
						for (idx = 0; idx <= lastIdx - 1; idx++)
						{
							if (scaleText[idx] >= 48 && scaleText[idx] <= 57)
							{
								digits.Append(scaleText[idx]);
							}
							else
							{
								obj = digits;
								LorlaRel.RTL.__Global.FreeObject(ref obj);
								digits = (System.Text.StringBuilder)obj;
								digits = new System.Text.StringBuilder("33333");
								break;
							}
						}
						newMap.ProductNameId = 1;
						newMap.ProductName = "CIB";
					}
					try
					{
						// Any exception raised while parsing the digits leaves mapScale at 0
						// instead of failing setUp.
						mapScale = (int)LorlaRel.RTL.__Global.TruncS(
							LorlaRel.RTL.__Global.DotStrToFloat(digits.ToString()));
					}
					catch (Exception)
					{
						mapScale = 0;
					}
				}
				finally
				{
					obj = digits;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					digits = (System.Text.StringBuilder)obj;
					obj = scaleText;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					scaleText = (System.Text.StringBuilder)obj;
				}
				// Guards the division, so a zero scale leaves halfScaleStep unchanged.
				if (mapScale != 0)
				{
					halfScaleStep = 0.5 / mapScale;
				}
				newMap.Scale = mapScale;
				newMap.SeriesCode = "  ";
				newMap.SeriesCodeId = 0;
				// AddUniqueMap may return an existing equal entry. In that case the fresh map is
				// freed and the shared entry is used and enabled.
				uniqueMap = decoder.MapSeriesCadrg.AddUniqueMap(newMap);
				uniqueMap.Enabled = true;
				map = uniqueMap;
				if (!ReferenceEquals(uniqueMap, newMap))
				{
					obj = newMap;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					newMap = (DRAROVEL_FileCADRG_Map)obj;
				}

				scaleX = parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].LongitudeHorizontalInterval;
				scaleY = - parentLayer.cadrgDecoder.BoundaryRectangleRecords[rectangleIndex].LatitudeVerticalInterval;
			}
			// Width is the extent divided by the interval. For example, 2 degrees at 0.001 degrees
			// per pixel gives 2000 pixels. Height is negated because scaleY is negative.
			if (scaleX != 0)
			{
				FBitWidth = (int)LorlaRel.RTL.__Global.RoundS((Extent.XMax - Extent.XMin) / scaleX);
			}
			if (scaleY != 0)
			{
				FBitHeight = (int)-LorlaRel.RTL.__Global.RoundS((Extent.YMax - Extent.YMin) / scaleY);
			}
			// The base setUp runs last, so it sees the final sizes, extent and scales.
			base.setUp();
		}

		protected internal override void fset_MinHeight(float
		  AValue)
		{
			// The flag is raised only on an actual change.
			if (FMinZ != AValue)
			{
				FMinZ = AValue;
				modifiedMinHeight = true;
			}
		}

		protected internal override void fset_MaxHeight(float
		  AValue)
		{
			if (FMaxZ != AValue)
			{
				FMaxZ = AValue;
				modifiedMinHeight = true;
			}
		}

		/// <summary>
		/// Writes cByteWidth bytes at Pos for raster row cRow, starting at byte offset cPos, and
		/// returns cByteWidth whether or not frames were found.
		/// </summary>
		protected internal override int getLine(byte[] Buffer,
		  int Pos, int cRow, int cPos, int cByteWidth)
		{
			if (decoder.ReadFrameEvent != null)
			{
				int av = getSublayerLine(Buffer, Pos, cRow, cPos, cByteWidth);
				return av;
			}
			uint frameIdx;
			ushort frameRow;
			ushort frameCol;
			int rowInFrame;
			int pixelCol;
			int filled;
			bool found;
			int ptr;
			int k;
			int result;
			ptr = Pos;
			k = 0;
			result = cByteWidth;
			// Prefills the span with the transparent colour in BGR byte order, so any area without
			// a frame stays transparent.
			for (; k < cByteWidth; k += 3)
			{
				Buffer[ptr] = decoder.TransparentBlue;
				ptr += 1;
				Buffer[ptr] = decoder.TransparentGreen;
				ptr += 1;
				Buffer[ptr] = decoder.TransparentRed;
				ptr += 1;
			}
			// Rows at or past FCellHeight are left transparent.
			if (cRow >= FCellHeight)
				return result;
			// Frame rows count from the south. With 4 frames north to south, cRow 1600 gives
			// frameRow 4-1-1 = 2 and rowInFrame 64.
			frameRow = (ushort)(decoder.BoundaryRectangleRecords[rectangleIndex].NumberOfFramesNS
				- 1 - cRow / 1536);
			rowInFrame = cRow % 1536;
			// Byte offset to pixel column. For example, cPos 4800 is pixel 1600, which is frame
			// column 1, column 64 within that frame.
			pixelCol = cPos / 3;
			frameCol = (ushort)(pixelCol / 1536);
			filled = 0;
			found = false;
			frameIdx = 0;
			// The frame index is unsigned, so the loop guard compares it against the length
			// directly; an empty or null index list skips the loop.
			if (frameIdx < (uint)((decoder.FrameFileIndexRecords != null ? decoder.FrameFileIndexRecords.Length :
				0)))
			{
				do
				{
					// Linear search for the frame whose row, column and rectangle all match.
					if ((decoder.FrameFileIndexRecords[frameIdx].FrameLocationRowNumber == frameRow)
						&& (decoder.FrameFileIndexRecords[frameIdx].FrameLocationColumnNumber
						== frameCol) && (decoder.FrameFileIndexRecords[frameIdx].BoundaryRectangleNumber == rectangleIndex))
					{
						// The first frame starts mid-frame at the column within it, and filled
						// takes the byte count written.
						filled = decoder.GetFrameRowRGB
						  (
							frameIdx,
							(uint)rowInFrame,
							pixelCol % 1536,
							cByteWidth - filled,
							Buffer,
							Pos
						  );
						found = true;
						break;
					}
					frameIdx++;
				}
				while (frameIdx < (uint)((decoder.FrameFileIndexRecords != null ?
					decoder.FrameFileIndexRecords.Length : 0)));
			}
			if (!found)
			{
				// A missing first frame still counts its remaining bytes. From column 64 that is
				// (1536-64)*3 = 4416 transparent bytes.
				filled = ((1536 - (pixelCol % 1536)) * 3);
			}
			// Following frames start at column 0 and append at Pos+filled until the span is full
			// or the frame columns run out.
			while ((filled < cByteWidth) && (frameCol < decoder.BoundaryRectangleRecords[rectangleIndex].NumberOfFramesEW))
			{
				frameCol++;
				found = false;
				frameIdx = 0;
				if (frameIdx < (uint)((decoder.FrameFileIndexRecords != null ? decoder.FrameFileIndexRecords.Length
					: 0)))
				{
					do
					{
						if ((decoder.FrameFileIndexRecords[frameIdx].FrameLocationRowNumber == frameRow)
							&& (decoder.FrameFileIndexRecords[frameIdx].FrameLocationColumnNumber
							== frameCol) && (decoder.FrameFileIndexRecords[frameIdx].BoundaryRectangleNumber == rectangleIndex))
						{
							filled += decoder.GetFrameRowRGB(frameIdx, (uint)rowInFrame, 0, cByteWidth
								- filled, Buffer, Pos + filled);
							found = true;
							break;
						}
						frameIdx++;
					}
					while (frameIdx < (uint)((decoder.FrameFileIndexRecords != null ? decoder.FrameFileIndexRecords.Length
						: 0)));
				}
				if (!found)
				{
					// A missing frame skips a whole frame width of 4608 transparent bytes.
					filled += 1536 * 3;
				}
			}
			return result;
		}

		/// <summary>
		/// Sublayer frames sit consecutively in BDSimpleFramesList, row by row from
		/// FrameStartIndex, so the frame index is computed directly instead of searched for.
		/// </summary>
		protected internal int getSublayerLine(byte[] Buffer, int Pos, int cRow, int cPos, int cByteWidth)
		{
			try
			{
				uint frameIdx;
				ushort frameRow;
				ushort frameCol;
				int rowInFrame;
				int pixelCol;
				int filled;
				int ptr;
				int k;
				ptr = Pos;
				for (k = 0; k < cByteWidth; k += 3)
				{
					Buffer[ptr] = decoder.TransparentBlue;
					ptr++;
					Buffer[ptr] = decoder.TransparentGreen;
					ptr++;
					Buffer[ptr] = decoder.TransparentRed;
					ptr++;
				}
				int firstFrame, lastFrame;
				DRAROVEL_FileCADRG_SimpleFrame frame;
				DRAROVEL_FileCADRG_Sublayer sublayer = decoder.BDSubLayersList[rectangleIndex] as DRAROVEL_FileCADRG_Sublayer;
				decoder.CurrentLayer = sublayer;
				frameRow = (ushort)(sublayer.NumberOfFramesNS - 1 - cRow / 1536);
				rowInFrame = cRow % 1536;
				pixelCol = cPos / 3;
				frameCol = (ushort)(pixelCol / 1536);
				filled = 0;
				// With 3 frames east-west, FrameStartIndex 10 and frameRow 2, the row spans frames
				// 16 to 18.
				firstFrame = (frameRow * sublayer.NumberOfFramesEW + sublayer.FrameStartIndex);
				lastFrame = (firstFrame + sublayer.NumberOfFramesEW - 1);
				// Starting beyond the first frame column skips whole frames and keeps only the
				// offset inside the starting frame.
				if (frameCol > 0)
				{
					pixelCol %= 1536;
					firstFrame += frameCol;
				}
				frameIdx = (uint)firstFrame;
				if (frameIdx <= (uint)lastFrame)
				{
					do
					{
						frame = decoder.BDSimpleFramesList[(int)frameIdx] as DRAROVEL_FileCADRG_SimpleFrame;
						if (frame.Available)
						{
							filled += decoder.GetFrameRowRGB(frameIdx, (uint)rowInFrame, pixelCol, cByteWidth - filled, Buffer, Pos + filled);
						}
						else
						{
							// An unavailable frame leaves its remaining bytes transparent.
							filled += ((1536 - pixelCol) * 3);
						}
						// Every frame after the first is read from column 0.
						pixelCol = 0;
						if (filled >= cByteWidth)
							break;
						frameIdx++;
					}
					while (frameIdx <= (uint)lastFrame);
				}
				return cByteWidth;
			}
			catch (Exception)
			{
				// Any failure while reading becomes a file-read EGIS_Exception naming the layer
				// Path.
				throw new EGIS_Exception(__Global.GIS_RS_ERR_FILEREAD, Path, 0);
			}
		}

		/// <summary>
		/// Draws the part of the layer inside extent into pixels, a width by height grid covering
		/// extent. Disjoint extents, empty cells or non-positive sizes return true without drawing
		/// anything.
		/// </summary>
		protected internal override bool getBitmapData(
			DRAROVEL_Extent extent, int[] pixels, int width, int height)
		{
			int[] buffer = null;
			double cellX, cellY, pixelX, pixelY, restX, restY;
			int startCol, startRow, offsetX, offsetY;
			int cols, rows;
			DRAROVEL_Extent clip = new DRAROVEL_Extent();
			float ratioX, ratioY, origRatioX, origRatioY;
			bool rescale;
			int bufWidth, bufHeight;
			bool result = true;

			if (extent.XMin > FExtent.XMax || extent.XMax < FExtent.XMin ||
				extent.YMin > FExtent.YMax || extent.YMax < FExtent.YMin)
				return result;
			if (FCellWidth == 0 || FCellHeight == 0)
				return result;
			if (width <= 0 || height <= 0)
				return result;

			// Map units per base cell, followed by map units per output pixel.
			cellX = (FExtent.XMax - FExtent.XMin) / baseCellWidth;
			cellY = (FExtent.YMax - FExtent.YMin) / baseCellHeight;
			pixelX = (extent.XMax - extent.XMin) / width;
			pixelY = (extent.YMax - extent.YMin) / height;

			// When the request starts inside the layer, the first cell column is computed and
			// restX is the part of that cell still visible. For example, with XMin 0 and cellX
			// 0.01, a request at 0.025 gives startCol 2 and restX 0.005.
			if (extent.XMin >= FExtent.XMin)
			{
				clip.XMin = extent.XMin;
				offsetX = 0;
				startCol = (int)LorlaRel.RTL.__Global.TruncS((extent.XMin - FExtent.XMin) / cellX);
				if (pixelX < cellX)
					restX = cellX - (extent.XMin - FExtent.XMin - startCol * cellX);
				else
					restX = cellX;
				if (restX < 0)
					restX = 0;
			}
			else
			{
				clip.XMin = FExtent.XMin;
				startCol = 0;
				// When the request starts left of the layer, offsetX counts the output pixels
				// before the layer begins.
				offsetX = (int)LorlaRel.RTL.__Global.TruncS((FExtent.XMin - extent.XMin) / pixelX);
				if (pixelX < cellX)
					restX = pixelX;
				else
					restX = cellX;
			}

			if (extent.YMin > FExtent.YMin)
				clip.YMin = extent.YMin;
			else
				clip.YMin = FExtent.YMin;

			if (extent.XMax < FExtent.XMax)
				clip.XMax = extent.XMax;
			else
				clip.XMax = FExtent.XMax;

			// The vertical mirror of the horizontal case, measured downward from the layer's top
			// edge.
			if (extent.YMax <= FExtent.YMax)
			{
				clip.YMax = extent.YMax;
				startRow = (int)LorlaRel.RTL.__Global.TruncS((FExtent.YMax - extent.YMax) / cellY);
				offsetY = 0;
				if (pixelY < cellY)
					restY = cellY - (FExtent.YMax - startRow * cellY - extent.YMax);
				else
					restY = cellY;
			}
			else
			{
				clip.YMax = FExtent.YMax;
				startRow = 0;
				offsetY = (int)LorlaRel.RTL.__Global.TruncS((extent.YMax - FExtent.YMax) / pixelY);
				if (pixelY < cellY)
					restY = pixelY;
				else
					restY = cellY;
			}

			cols = (int)LorlaRel.RTL.__Global.RoundS((clip.XMax - clip.XMin) / cellX);
			rows = (int)LorlaRel.RTL.__Global.RoundS((clip.YMax - clip.YMin) / cellY);
			// Widens the column and row counts until they cover the clip plus one cell, never past
			// the layer's base cell size.
			while ((clip.XMax - clip.XMin) + cellX > (cols * cellX))
			{
				if (startCol + cols < baseCellWidth)
					cols++;
				else
					break;
			}
			while ((clip.YMax - clip.YMin) + cellY > (rows * cellY))
			{
				if (startRow + rows < baseCellHeight)
					rows++;
				else
					break;
			}

			// Output pixels per cell. When either ratio exceeds 1, both are divided by the larger
			// one. For example, ratios 4 and 2 become 1 and 0.5, so the buffer is a quarter of
			// width and a quarter of height, and stretchPixels enlarges it afterwards.
			ratioX = (float)(cellX / pixelX);
			ratioY = (float)(cellY / pixelY);
			origRatioX = ratioX;
			origRatioY = ratioY;
			rescale = false;
			if (ratioX >= ratioY)
			{
				if (ratioX > 1)
				{
					ratioY /= ratioX;
					ratioX = 1;
					rescale = true;
				}
			}
			else if (ratioY > 1)
			{
				ratioX /= ratioY;
				ratioY = 1;
				rescale = true;
			}

			if (rescale)
			{
				bufWidth = (int)LorlaRel.RTL.__Global.RoundS(width * (ratioX / origRatioX));
				if (bufWidth == 0)
					bufWidth++;
				bufHeight = (int)LorlaRel.RTL.__Global.RoundS(height * (ratioY / origRatioY));
				if (bufHeight == 0)
					bufHeight++;
				offsetX = (int)LorlaRel.RTL.__Global.RoundS(offsetX * (ratioX / origRatioX));
				offsetY = (int)LorlaRel.RTL.__Global.RoundS(offsetY * (ratioY / origRatioY));
				Array.Resize(ref buffer, bufWidth * bufHeight);
				for (int k = 0; k < bufWidth * bufHeight; k++)
				{
					// 16777215 is 0x00FFFFFF, whose alpha byte is zero, so stretchPixels skips
					// entries left untouched.
					buffer[k] = 16777215;
				}
				XVuJ(buffer, bufWidth, bufHeight, offsetX, offsetY, startRow, rows, startCol, cols, ratioY, ratioX);
				// The truncation arguments skip the part of the first cell that lies before the
				// requested extent.
				stretchPixels(buffer, bufWidth, bufHeight, pixels, width, height,
					(int)LorlaRel.RTL.__Global.TruncS((cellX - restX) / pixelX),
					(int)LorlaRel.RTL.__Global.TruncS((cellY - restY) / pixelY));
				Array.Resize(ref buffer, 0);
			}
			else
			{
				XVuJ(pixels, width, height, offsetX, offsetY, startRow, rows, startCol, cols, ratioY, ratioX);
			}
			return result;
		}

		public override bool Locate(DRAROVEL_Point pixel, ref DRAROVEL_Color colors, ref
			double[] bands, ref bool isNszView)
		{
			return base.Locate(pixel, ref colors, ref bands, ref isNszView);
		}

		public override bool LocateEx(DRAROVEL_Point pixel, ref DRAROVEL_Color colors, ref
			double[] bands, ref bool isNszView, double whereScale)
		{
			return base.LocateEx(pixel, ref colors, ref bands, ref isNszView, whereScale);
		}

		public override DRAROVEL_Layer.MetaClass
		  GetMetaClass()
		{
			return BKL.MetaClass.Instance;
		}

		public BKL() : base()
		{
		}

		/// <summary>
		/// Nearest-neighbour resize. Each destination pixel maps back to (dst + Trunc) / scale,
		/// clamped to the last source row or column. For example, scaleW 4 with dstCol 10 and
		/// TruncX 2 reads srcCol 3. Only sources with a nonzero alpha byte are copied, so Dst keeps
		/// its pixels elsewhere.
		/// </summary>
		internal static void stretchPixels(int[] Src, int SrcWidth, int SrcHeight,
		  int[] Dst, int DstWidth, int DstHeight, int TruncX, int TruncY)
		{
			int dstRow, dstCol, srcCol, srcRow;
			float scaleH = (float)((double)DstHeight / SrcHeight);
			float scaleW = (float)((double)DstWidth / SrcWidth);
			int srcOffset;
			int dstOffset;
			dstRow = 0;
			for (; dstRow < DstHeight; dstRow++)
			{
				srcRow = (int)LorlaRel.RTL.__Global.TruncS((double)(dstRow
					+ TruncY) / scaleH);
				if (srcRow >= SrcHeight)
				{
					srcRow = SrcHeight - 1;
				}
				srcOffset = srcRow * SrcWidth;
				dstOffset = dstRow * DstWidth;
				dstCol = 0;
				for (; dstCol < DstWidth; dstCol++)
				{
					srcCol = (int)LorlaRel.RTL.__Global.TruncS((double)(dstCol
						+ TruncX) / scaleW);
					if (srcCol >= SrcWidth)
					{
						srcCol = SrcWidth - 1;
					}
					if ((Src[srcOffset + srcCol] & unchecked((int)0xFF000000)) != 0)
					{
						Dst[dstOffset + dstCol] = Src[srcOffset + srcCol];
					}
				}
			}
		}

		/// <summary>
		///   CADRG renderer metaclass.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			/// <summary>
			///   Instance.
			/// </summary>
			public static readonly BKL.MetaClass Instance;

			static MetaClass()
			{
				Instance = new BKL.MetaClass();
			}

			protected internal MetaClass() : base()
			{
			}

			public override System.Type ActualType()
			{
				return typeof(BKL);
			}

			public override object @new()
			{
				return new BKL();
			}
		}
	}
}
