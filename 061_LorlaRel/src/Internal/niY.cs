/*
 * Presents one boundary rectangle of a CADRG or CIB frame source, selected by VWIv, as a 24-bit
 * RGB pixel layer. KWI5 and VWIv must be set before setUp, which takes the decoder from KWI5.RWIm.
 * setUp derives the image size, extent and scale, and registers a map entry. getLine and RWIj then
 * fill each requested row from 1536-pixel-square frames, over a transparent-colour background.
 * getBitmapData clips a requested extent to the layer and draws it with jWIZ, shrinking first and
 * stretching back with BWIP when a source cell is larger than an output pixel.
 */
using System;
using System.IO;
using System.Text;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	internal partial class niY : LorlaRel.RENNORIX.DRAROVEL_LayerPixel {

		#region internal variables

		/// <summary>
		/// Copied from KWI5.RWIm by setUp; getLine and RWIj read frames through it, so they depend
		/// on setUp having run.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_FileCADRGDecoder pWIL;

		internal LorlaRel.RENNORIX.DRAROVEL_LayerCADRG KWI5;

		/// <summary>
		/// Index into BDSubLayersList or BoundaryRectangleRecords; getLine also matches it against
		/// each frame record's BoundaryRectangleNumber.
		/// </summary>
		internal int VWIv;

		/// <summary>
		/// Map entry for this layer: taken from the sublayer, or else the one AddUniqueMap returns.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Map wWIU;

		/// <summary>
		/// Set to 0.5 / CWIz only when CWIz is nonzero; for example, 250000 gives 0.000002.
		/// </summary>
		internal double lWIO;

		/// <summary>
		/// Scale denominator parsed from the boundary record's ScaleOrResolution text. It is 0 when
		/// the conversion throws, and it is only computed when there is no sublayer list.
		/// </summary>
		internal int CWIz;
	#endregion

		/// <summary>
		/// Each frame is 1536 pixels square and each pixel takes 3 bytes. For example, 4 frames
		/// east-west give 6144 pixels and 18432 bytes per row. Sizes come from the sublayer when a
		/// sublayer list exists, otherwise from the boundary rectangle record. base.setUp runs last
		/// so it sees the final values.
		/// </summary>
		protected internal override void setUp() {
			var layer = this;
			pWIL = KWI5.RWIm;
			// Alpha is 0; only the RGB parts come from the decoder's transparent colour.
			internalTransparentColor =
			 LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(
				 0,
				 pWIL.TransparentRed,
				 pWIL.TransparentGreen,
				 pWIL.TransparentBlue
			 );

			if(pWIL.BDSubLayersList != null) {
				FBitHeight = 1536 * (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).NumberOfFramesNS;
				FBitWidth = 1536 * (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).NumberOfFramesEW;
				realBitCount = 24;
				realLineWidth = 3 * FBitWidth;
				intLineWidth = realLineWidth;
				wWIU = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).MapCADRG;
				FExtent.XMin = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLongitude;
				FExtent.XMax = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).NEUpperRightLongitude;
				FExtent.YMax = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).NEUpperRightLatitude;
				FExtent.YMin = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).SWLowerLeftLatitude;
				scaleX = (pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).LongitudeHorizontalInterval;
				// scaleY is negated because rows run downward while latitude rises, so later
				// height maths divides by a negative interval.
				scaleY = -(pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer).LatitudeVerticalInterval;
			}
			else {
				FBitHeight = (int)(1536 * KWI5.RWIm.BoundaryRectangleRecords[VWIv].NumberOfFramesNS);
				FBitWidth = (int)(1536 * KWI5.RWIm.BoundaryRectangleRecords[VWIv].NumberOfFramesEW);
				realBitCount = 24;
				realLineWidth = 3 * FBitWidth;
				intLineWidth = realLineWidth;
				FExtent.XMin = KWI5.RWIm.BoundaryRectangleRecords[VWIv].SWLowerLeftLongitude;
				FExtent.XMax = KWI5.RWIm.BoundaryRectangleRecords[VWIv].NEUpperRightLongitude;
				FExtent.YMax = KWI5.RWIm.BoundaryRectangleRecords[VWIv].NEUpperRightLatitude;
				FExtent.YMin = KWI5.RWIm.BoundaryRectangleRecords[VWIv].SWLowerLeftLatitude;
				var scaleText = LorlaRel.RTL.__Global.Trim(
				  LorlaRel.RTL.__Global.ConvertAnsiString(KWI5.RWIm.BoundaryRectangleRecords[VWIv].ScaleOrResolution)
				);
				// Cuts the trimmed text at its first NUL or space; for example, "1:250K" followed
				// by NULs becomes "1:250K".
				for(int p = 0, pLast = LorlaRel.RTL.__Global.StringLast(scaleText); p <= pLast; p++)
					if((scaleText[p] == '\0') || (scaleText[p] == ' ')) {
						LorlaRel.RTL.__Global.SetLengthStr(ref scaleText, p);
						break;
					}
				var upper = new StringBuilder(
				  LorlaRel.RTL.__Global.UpperCase(
					LorlaRel.RTL.__Global.Trim(
					  scaleText
					)
				  )
				);
				var digits = new StringBuilder();

				LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Map map;
				try {
					var last = upper.Length - 1;
					map = new LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Map();
					// Text with ':' at index 1 is read as a ratio like "1:250K": digits from index 2
					// up to the suffix, then 'M' appends six zeros and 'K' three, giving 250000.
					if((upper.Length > 1) && (upper[1] == ':')) {
						for(int p = 2, pLast = last - 1; p <= pLast; p++)
							digits.Append(upper[p]);
						if(upper[last] == 'M')
							digits.Append("000000");
						else if(upper[last] == 'K')
							digits.Append("000");
						map.ProductNameId = 0;
						map.ProductName = "CADRG";
					}
					else {
						// Non-ratio text takes every character but the last, and all of them must
						// be digits. For example, "10M" gives "10". Any non-digit replaces the
						// digits with "33333".
						for(int p = 0, pLast = last - 1; p <= pLast; p++)
							if((upper[p] >= 48) && (upper[p] <= 57))
								digits.Append(upper[p]);
							else {
								{
									var obj = (object)(digits);
									LorlaRel.RTL.__Global.FreeObject(ref obj); digits = (StringBuilder)(obj);
								}
								digits = new StringBuilder("33333");
								break;
							}
						map.ProductNameId = 1;
						map.ProductName = "CIB";
					}
					try {
						// The value is truncated to an int. Any exception from the conversion
						// leaves CWIz at 0, which also leaves lWIO unchanged.
						CWIz = (int)LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.DotStrToFloat(digits.ToString()));
					}
					catch(System.Exception  ) {
						CWIz = 0;
					}
				}
				finally {
					var obj = (object)(digits);
					LorlaRel.RTL.__Global.FreeObject(ref obj); digits = (StringBuilder)(obj);
					obj = (object)(upper);
					LorlaRel.RTL.__Global.FreeObject(ref obj); upper = (StringBuilder)(obj);
				}
				if(CWIz != 0)
					lWIO = 0.5 / CWIz;
				map.Scale = CWIz;
				map.SeriesCode = "  ";
				map.SeriesCodeId = 0;

				// AddUniqueMap can return an object other than map. In that case the new map is
				// freed and wWIU keeps the returned one, so the layer never holds the freed
				// object.
				var uniqueMap = pWIL.MapSeriesCadrg.AddUniqueMap(map);
				uniqueMap.Enabled = true;
				wWIU = uniqueMap;
				if(!ReferenceEquals(uniqueMap, map)) {
					var obj = (object)(map);
					LorlaRel.RTL.__Global.FreeObject(ref obj); map = (LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Map)(obj);
				}
				scaleX = KWI5.RWIm.BoundaryRectangleRecords[VWIv].LongitudeHorizontalInterval;
				scaleY = -KWI5.RWIm.BoundaryRectangleRecords[VWIv].LatitudeVerticalInterval;
			}
			// A nonzero interval overrides the frame-count sizes. For example, a 2.0-degree width
			// at 0.0005 per pixel gives 4000. For height, 1.0 / -0.0005 rounds to -2000, which is
			// negated to 2000.
			if(scaleX != 0)
				FBitWidth = (int)(LorlaRel.RTL.__Global.RoundS((layer.Extent.XMax - layer.Extent.XMin) / scaleX));
			if(scaleY != 0)
				FBitHeight = -(int)(LorlaRel.RTL.__Global.RoundS((layer.Extent.YMax - layer.Extent.YMin) / scaleY));
			base.setUp();
		}

		/// <summary>
		/// Only a changed value marks the layer as modified.
		/// </summary>
		protected internal override void fset_MinHeight(float a) {
			if(this.FMinZ != a) {
				this.FMinZ = a;
				this.modifiedMinHeight = true;
			}
		}

		protected internal override void fset_MaxHeight(float a) {
			if(this.FMaxZ != a) {
				this.FMaxZ = a;
				this.modifiedMinHeight = true;
			}
		}

		/// <summary>
		/// Fills the given number of bytes of row line, starting at byte start, first with the
		/// transparent colour in blue-green-red order and then with frame pixels. When
		/// ReadFrameEvent is set, the work passes to RWIj.
		/// </summary>
		protected internal override int getLine(byte[] buffer, int offset, int line, int start, int bytes) {
			if(pWIL.ReadFrameEvent != null)
				return RWIj(buffer, offset, line, start, bytes);
			var pos = offset;
			for(int i = 0; i < bytes; i += 3) {
				buffer[pos] = pWIL.TransparentBlue;
				pos++;
				buffer[pos] = pWIL.TransparentGreen;
				pos++;
				buffer[pos] = pWIL.TransparentRed;
				pos++;
			}
			// Rows past FCellHeight are returned all transparent.
			if(line >= FCellHeight)
				return bytes;
			var frameRow = (ushort)((pWIL.BoundaryRectangleRecords[VWIv].NumberOfFramesNS - 1) - (int)((uint)(line) / 1536));
			var rowInFrame = line % 1536;
			var pixel = start / 3;
			var frameColumn = (ushort)(pixel / 1536);
			var done = 0;
			var found = false;
			// Linear search for the frame record matching this row, column and rectangle; the
			// first match is used.
			var count = pWIL.FrameFileIndexRecords != null ? pWIL.FrameFileIndexRecords.Length : 0;
			if(pWIL.FrameFileIndexRecords != null)
				for(int idx = 0, idxLast = count - 1; idx <= idxLast; idx++)
					if((pWIL.FrameFileIndexRecords[idx].FrameLocationRowNumber == frameRow) && (pWIL.FrameFileIndexRecords[idx].FrameLocationColumnNumber == frameColumn) && (pWIL.FrameFileIndexRecords[idx].BoundaryRectangleNumber == VWIv)) {
						done = pWIL.GetFrameRowRGB((uint)idx, (uint)(rowInFrame), pixel % 1536, bytes, buffer, offset);
						found = true;
						break;
					}
			// A missing frame is skipped, leaving transparent bytes. From pixel 1464 that skips
			// (1536 - 1464) * 3 = 216 bytes.
			if(!found)
				done = ((1536 - (pixel % 1536)) * 3);
			// Moves one frame column at a time until the bytes are filled or the columns run out;
			// each later frame is read from its pixel 0.
			while((done < bytes) && (frameColumn < pWIL.BoundaryRectangleRecords[VWIv].NumberOfFramesEW)) {
				frameColumn++;
				found = false;
				for(int idx = 0, idxLast = (pWIL.FrameFileIndexRecords != null ? pWIL.FrameFileIndexRecords.Length : 0) - 1; idx <= idxLast; idx++)
					if((pWIL.FrameFileIndexRecords[idx].FrameLocationRowNumber == frameRow) && (pWIL.FrameFileIndexRecords[idx].FrameLocationColumnNumber == frameColumn) && (pWIL.FrameFileIndexRecords[idx].BoundaryRectangleNumber == VWIv)) {
						done += pWIL.GetFrameRowRGB((uint)idx, (uint)(rowInFrame), 0, bytes - done, buffer, offset + done);
						found = true;
						break;
					}
				if(!found)
					done += 1536 * 3;
			}
			// Always reports the full requested byte count, however much frame data was written.
			return bytes;
		}

		/// <summary>
		/// Same row layout as getLine, but frames are found directly in BDSimpleFramesList at
		/// FrameStartIndex + frameRow * NumberOfFramesEW + column. For example, start index 10, 4
		/// frames east-west, frameRow 2 and column 1 give frames 19 to 21. It sets
		/// pWIL.CurrentLayer first. Any exception is rethrown as a file-read EGIS_Exception
		/// carrying the layer path.
		/// </summary>
		protected internal int RWIj(byte[] block, int offset, int line, int start, int bytes) {
			var layer = this;
			try {
				var pos = offset;
				for(int I = 0; I < bytes; I += 3) {
					block[pos] = pWIL.TransparentBlue;
					pos++;
					block[pos] = pWIL.TransparentGreen;
					pos++;
					block[pos] = pWIL.TransparentRed;
					pos++;
				}
				var sublayer = pWIL.BDSubLayersList[VWIv] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_Sublayer;
				pWIL.CurrentLayer = sublayer;
				var frameRow = (ushort)((sublayer.NumberOfFramesNS - 1) - (int)((uint)(line) / 1536));
				var rowInFrame = line % 1536;
				var pixel = (start / 3);
				var frameColumn = (ushort)(pixel / 1536);
				var done = 0;
				int firstFrame = (frameRow * sublayer.NumberOfFramesEW) + sublayer.FrameStartIndex;
				int lastFrame = firstFrame + (sublayer.NumberOfFramesEW - 1);
				// When frameColumn is 0, pixel is already below 1536, so it needs no reduction.
				if(frameColumn != 0) {
					pixel %= 1536;
					firstFrame += frameColumn;
				}
				for(int idx = firstFrame; idx <= lastFrame; idx++) {
					var frame = pWIL.BDSimpleFramesList[idx] as LorlaRel.RENNORIX.DRAROVEL_FileCADRG_SimpleFrame;
					// Unavailable frames leave their span transparent but still advance done.
					if(frame.Available)
						done += pWIL.GetFrameRowRGB((uint)(idx), (uint)(rowInFrame), (int)(pixel), bytes - done, block, offset + done);
					else
						done += (int)((1536 - pixel) * 3);
					pixel = 0;
					if(done >= bytes)
						break;
				}
				return bytes;
			}
			catch(System.Exception  ) {
				throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD, layer.Path, 0);
			}
		}

		/// <summary>
		/// Draws ext into block, which holds width × height ints. It returns true without drawing
		/// when ext misses the layer, a cell size is 0, or the output size is not positive.
		/// Otherwise it clips ext to FExtent, finds the source cell ranges and destination pixel
		/// ranges, then draws with jWIZ.
		/// </summary>
		protected internal override bool getBitmapData(LorlaRel.RENNORIX.DRAROVEL_Extent ext, int[] block, int width, int height) {
			int[] buffer = null;
			int srcRows, dstRows, dstCols;
			double firstCellWidth, firstCellHeight, pixelWidth, cellHeight, pixelHeight, cellWidth;
			int dstLeft, srcLeft, srcTop, dstTop;
			LorlaRel.RENNORIX.DRAROVEL_Extent clip;
			int srcCols;
			int startRow, dstHeight;
			float zoomX, zoomY, origZoomX, origZoomY;
			int dstWidth;
			bool resample;
			int bufWidth;
			int bufHeight, offsetY, offsetX;
			var result = true;
			if((ext.XMin > FExtent.XMax) || (ext.XMax < FExtent.XMin) || (ext.YMin > FExtent.YMax) || (ext.YMax < FExtent.YMin))
				return result;
			if(((FCellWidth == 0) || (FCellHeight == 0)))
				return result;
			if(((width <= 0) || (height <= 0)))
				return result;
			dstHeight = height;
			dstWidth = width;
			// cellWidth is map units per source cell and pixelWidth is map units per output pixel;
			// their ratio becomes the zoom below.
			cellWidth = ((FExtent.XMax - FExtent.XMin) / baseCellWidth);
			cellHeight = ((FExtent.YMax - FExtent.YMin) / baseCellHeight);
			pixelWidth = ((ext.XMax - ext.XMin) / dstWidth);
			pixelHeight = ((ext.YMax - ext.YMin) / dstHeight);
			
			
			// When the view starts inside the layer, firstCellWidth is the visible part of the
			// first cell. With the layer starting at 0, cellWidth 1 and ext.XMin 2.3, srcLeft is 2
			// and firstCellWidth is 1 - 0.3 = 0.7.
			if(ext.XMin >= FExtent.XMin) {
				clip.XMin = ext.XMin;
				dstLeft = 0;
				srcLeft = (int)(LorlaRel.RTL.__Global.TruncS(((ext.XMin - FExtent.XMin) / cellWidth)));
				if((pixelWidth < cellWidth))
					firstCellWidth = (cellWidth - (ext.XMin - FExtent.XMin - (srcLeft * cellWidth)));
				else
					firstCellWidth = cellWidth;
				if((firstCellWidth < 0))
					firstCellWidth = 0;
			}
			else {
				// When the layer starts inside the view, dstLeft counts the output pixels left of
				// the layer edge.
				clip.XMin = FExtent.XMin;
				srcLeft = 0;
				dstLeft = (int)(LorlaRel.RTL.__Global.TruncS(((FExtent.XMin - ext.XMin) / pixelWidth)));
				if((pixelWidth < cellWidth))
					firstCellWidth = pixelWidth;
				else
					firstCellWidth = cellWidth;
			}
			
			if((ext.YMin > FExtent.YMin))
				clip.YMin = ext.YMin;
			else
				clip.YMin = FExtent.YMin;
			
			if((ext.XMax < FExtent.XMax))
				clip.XMax = ext.XMax;
			else
				clip.XMax = FExtent.XMax;
			
			// Vertical offsets are measured down from the top edges because rows run top-down.
			if((ext.YMax <= FExtent.YMax)) {
				clip.YMax = ext.YMax;
				srcTop = (int)(LorlaRel.RTL.__Global.TruncS(((FExtent.YMax - ext.YMax) / cellHeight)));
				dstTop = 0;
				if((pixelHeight < cellHeight))
					firstCellHeight = (cellHeight - (FExtent.YMax - (srcTop * cellHeight) - ext.YMax));
				else
					firstCellHeight = cellHeight;
			}
			else {
				clip.YMax = FExtent.YMax;
				srcTop = 0;
				dstTop = (int)(LorlaRel.RTL.__Global.TruncS(((ext.YMax - FExtent.YMax) / pixelHeight)));
				if((pixelHeight < cellHeight))
					firstCellHeight = pixelHeight;
				else
					firstCellHeight = cellHeight;
			}

			srcCols = (LorlaRel.RTL.__Global.RoundS(((clip.XMax - clip.XMin) / cellWidth)));
			srcRows = (LorlaRel.RTL.__Global.RoundS(((clip.YMax - clip.YMin) / cellHeight)));
			// Adds cells one at a time so partly visible edge cells are included, never past
			// baseCellWidth columns.
			while(clip.XMax - clip.XMin + cellWidth > (srcCols * cellWidth)) {
				if((srcLeft + srcCols) < baseCellWidth)
					srcCols +=1;
				else
					break;
			}
			while((clip.YMax - clip.YMin + cellHeight > (srcRows * cellHeight))) {
				if(((srcTop + srcRows) < baseCellHeight))
					srcRows +=1;
				else
					break;
			}
			dstCols = (LorlaRel.RTL.__Global.RoundS(((clip.XMax - clip.XMin) / pixelWidth)));
			// Widens the destination run to reach the clipped right edge, capped at the output
			// width.
			while(dstLeft + dstCols < (LorlaRel.RTL.__Global.TruncS(((clip.XMax - ext.XMin) / pixelWidth)))) {
				if((dstLeft + dstCols < dstWidth))
					dstCols +=1;
				else
					break;
			}
			dstRows = (LorlaRel.RTL.__Global.RoundS(((clip.YMax - clip.YMin) / pixelHeight)));
			while((dstTop + dstRows < (LorlaRel.RTL.__Global.TruncS(((ext.YMax - FExtent.YMin) / pixelHeight))))) {
				if((dstTop + dstRows < dstHeight))
					dstRows +=1;
				else
					break;
			}
			
			startRow = srcTop;
			zoomX = ((float)(cellWidth / pixelWidth));
			zoomY = ((float)(cellHeight / pixelHeight));
			origZoomX = zoomX;
			origZoomY = zoomY;
			resample = false;
			// The larger zoom is scaled to 1 and the other is divided by the same factor. For
			// example, zoomX 4 and zoomY 2 become 1 and 0.5, and resampling is used only when a
			// zoom exceeded 1.
			if((zoomX >= zoomY)) {
				if((zoomX > 1)) {
					zoomY /= zoomX;
					zoomX = 1;
					resample = true;
				}
			}
			else if((zoomY > 1)) {
				zoomX /= zoomY;
				zoomY = 1;
				resample = true;
			}
			if(resample) {
				// With width 800 and zoomX reduced from 4 to 1, bufWidth is 200; dstLeft and
				// dstTop shrink by the same ratios.
				bufWidth = (LorlaRel.RTL.__Global.RoundS(((double)(width) * (zoomX / origZoomX))));
				if(bufWidth == 0)
					bufWidth +=1;
				bufHeight = (LorlaRel.RTL.__Global.RoundS(((double)(height) * (zoomY / origZoomY))));
				if(bufHeight == 0)
					bufHeight +=1;
				dstLeft = (LorlaRel.RTL.__Global.RoundS(((double)(dstLeft) * (zoomX / origZoomX))));
				dstTop = (LorlaRel.RTL.__Global.RoundS(((double)(dstTop) * (zoomY / origZoomY))));
				System.Array.Resize(ref buffer, bufHeight * bufWidth);
				// 0xFFFFFF has a zero top byte, and BWIP copies only pixels whose top byte is
				// nonzero. Buffer cells jWIZ leaves unchanged therefore keep block's existing
				// pixels.
				for(int idx = 0, idxLast = (bufHeight * bufWidth) - 1; idx <= idxLast; idx++)
					buffer[idx] = 0xFFFFFF;
				jWIZ(buffer, bufWidth, bufHeight, dstLeft, dstTop, startRow, srcRows, srcLeft, srcCols, zoomY, zoomX);
				// offsetX and offsetY are the output pixels to skip so the partly visible first
				// cell lines up with the view edge.
				offsetY = (int)((cellHeight - firstCellHeight) / pixelHeight);
				offsetX = (int)((cellWidth - firstCellWidth) / pixelWidth);
				BWIP(buffer, bufWidth, bufHeight, block, width, height, offsetX, offsetY);
				System.Array.Resize(ref buffer, 0);
			}
			else {
				// With no zoom-in, jWIZ draws straight into block at full size.
				buffer = block;
				bufWidth = width;
				bufHeight = height;
				jWIZ(buffer, bufWidth, bufHeight, dstLeft, dstTop, startRow, srcRows, srcLeft, srcCols, zoomY, zoomX);
			}
			result = true;
			return result;
		}

		public override bool Locate(LorlaRel.RENNORIX.DRAROVEL_Point ptg, ref LorlaRel.RENNORIX.DRAROVEL_Color rgb, ref double[] bandValues, ref bool inBitmap) {
			var result = base.Locate(ptg, ref rgb, ref bandValues, ref inBitmap);
			return result;
		}

		public override bool LocateEx(LorlaRel.RENNORIX.DRAROVEL_Point ptg, ref LorlaRel.RENNORIX.DRAROVEL_Color rgb, ref double[] bandValues, ref bool inBitmap, double distance) {
			var result = base.LocateEx(ptg, ref rgb, ref bandValues, ref inBitmap, distance);
			return result;
		}

		/// <summary>
		/// Returns the shared MetaClass instance created by its static constructor.
		/// </summary>
		public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass() {
			return niY.MetaClass.Instance;
		}

		public niY() {
			mbd.rbKt();
		}

		#region static constructor

		#region additional MetaClass definition
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerPixel.MetaClass {
			public static readonly niY.MetaClass Instance;

			protected internal MetaClass()
				: base() {
				mbd.rbKt();
			}

			static MetaClass() {
				mbd.rbKt();
				Instance = new niY.MetaClass();
			}

			public override System.Type ActualType() { return typeof(niY); }
			public override object @new() { return new niY(); }
		}
		#endregion
		#endregion

		#region static functions

		/// <summary>
		/// Nearest-neighbour stretch of source into dest, shifted by offsetX and offsetY, with
		/// indices clamped to the last source row and column. Only pixels with a nonzero top byte
		/// are copied. For example, srcWidth 200 and destWidth 800 give xScale 4, so col 10 with
		/// offsetX 2 reads source column trunc(12 / 4) = 3.
		/// </summary>
		internal static void BWIP(int[] source, int srcWidth, int srcHeight, int[] dest, int destWidth, int destHeight, int offsetX, int offsetY) {
			int row, col, srcRow, srcCol;
			float yScale = (float)(((double)(destHeight)) / ((double)(srcHeight)));
			float xScale = (float)(((double)(destWidth)) / ((double)(srcWidth)));
			int srcBase, destBase;

			for(row = 0; row <= destHeight - 1; row++) {
				srcRow = (int)(LorlaRel.RTL.__Global.TruncS((double)(row + offsetY) / yScale));
				if(srcRow >= srcHeight)
					srcRow = srcHeight - 1;
				srcBase = srcRow * srcWidth;
				destBase = row * destWidth;
				for(col = 0; col <= destWidth - 1; col++) {
					srcCol = (int)LorlaRel.RTL.__Global.TruncS((double)(col + offsetX) / xScale);
					if(srcCol >= srcWidth)
						srcCol = srcWidth - 1;
					if((source[srcBase + srcCol] & unchecked((int)(0xFF000000))) != 0)
						dest[destBase + col] = source[srcBase + srcCol];
				}
			}
		}

		#endregion static functions

	}
}
