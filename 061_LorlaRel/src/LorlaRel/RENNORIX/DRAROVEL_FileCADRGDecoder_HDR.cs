/*
 * Decodes CADRG and CIB raster frames. The decoder first builds a frame index in one of two ways:
 * from a table-of-contents file (openFromToc), or from frame descriptions that a callback supplies
 * and that are grouped into sublayers (openFromFrameEvent, buildSublayer). Pixel requests go
 * through loadFrame, which keeps up to 13 decoded frames in slots and reads a missing one with
 * readTocFrame or readListFrame, depending on which index was built. A frame read fills its slot
 * with coverage, four 16384-byte compression tables, subframe data in 6144-byte blocks and a color
 * table, and GetFrameRowRGB expands one pixel row from these into BGR bytes. Multi-byte fields
 * pass through swapUInt32, swapDouble or EpnO, which depend on the shared swapBytes flag, so
 * setByteOrder must run on each file's header before those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	#region DRAROVEL_FileCADRGDecoder

	/// <summary>
	/// File Decoder for CADRG frames.
	/// </summary>
	public partial class DRAROVEL_FileCADRGDecoder : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Mode value passed to every DRAROVEL_FileStream this decoder opens.
		/// </summary>
		private const UInt32 FILE_OPEN_MODE = 32;

		/// <summary>
		/// Transparent key color, set to fixed values by both constructors. Palette entries equal
		/// to it are altered when read, and GetFrameRowRGB writes it for transparent pixels.
		/// </summary>
		internal Byte transpRed;
		internal Byte transpGreen;
		internal Byte transpBlue;
		/// <summary>
		/// 0 for CADRG and 1 for CIB, as set by the TOC and frame readers. It selects gray or RGB
		/// palette reading.
		/// </summary>
		internal Byte productTypeId;
		/// <summary>
		/// Callback that fills one frame description per call and sets its stop flag when none
		/// remain. openFromFrameEvent uses it, and DoReload needs it.
		/// </summary>
		internal DRAROVEL_FileCADRG_ReadFrameEvent readFrameEvent;
		/// <summary>
		/// Directory names from the TOC. Each is tagged with its byte offset from the start of the
		/// frame index component, so getPathname can match an index record's PathnameRecordOffset.
		/// </summary>
		internal DRAROVEL_FileCADRG_PathnameRec[] pathnameRecords;
		/// <summary>
		/// When true, swapUInt32 and swapDouble reverse byte order. setByteOrder sets it, and only
		/// the constructors and DoReload clear it.
		/// </summary>
		internal bool swapBytes;
		/// <summary>
		/// Set true only at the end of openFromToc.
		/// </summary>
		internal bool isOpened;
		internal DRAROVEL_FileCADRG_HeaderRec header;
		/// <summary>
		/// Time of the last load into each slot, parallel to frames. loadFrame replaces the slot
		/// with the earliest time.
		/// </summary>
		internal DateTime[] lastUsed;
		/// <summary>
		/// Directory part of the TOC path. readTocFrame prefixes it to each frame file path.
		/// </summary>
		internal string basePath;
		/// <summary>
		/// Thirteen cache slots of decoded frames. A slot whose FrameFileIndexID is UInt32.MaxValue
		/// is free, and the public Frame field selects the current slot.
		/// </summary>
		internal DRAROVEL_FileCADRG_Frame[] frames;

		/// <summary>
		/// Internal hashmap for accelerated access
		/// </summary>
		public TDictionary<uint, int> Dct;
		/// <summary>
		/// Current frame number.
		/// </summary>
		public int Frame;
		/// <summary>
		/// Buffered frames index header records for the frame
		/// </summary>
		public DRAROVEL_FileCADRG_FrameFileIndexRec[] FrameFileIndexRecords;
		/// <summary>
		/// Buffered boundary rectangle header records for the frame
		/// </summary>
		public DRAROVEL_FileCADRG_BoundaryRectangleRec[] BoundaryRectangleRecords;
		/// <summary>
		/// List of sublayers objects
		/// </summary>
		public TObjectList<object> BDSubLayersList;
		/// <summary>
		/// List of simple frames objects
		/// </summary>
		public TObjectList<object> BDSimpleFramesList;
		/// <summary>
		/// Lookup for map series
		/// </summary>
		public DRAROVEL_FileCADRG_MapSeries MapSeriesCadrg;
		/// <summary>
		/// Current sublayer description
		/// </summary>
		public DRAROVEL_FileCADRG_Sublayer CurrentLayer;

		#region Init

		/// <summary>
		/// Open CADRG frames by using table of content
		/// </summary>
		internal void openFromToc()
		{
			string lAnsi;
			Byte[] lbA = null;
			Byte[] lb = new Byte[1024];
			Int32 i;
			Int64 lLocation;
			DRAROVEL_FileCADRG_ComponentLocationRec[] lComponentLocationRecs = null;
			DRAROVEL_FileCADRG_BoundaryLocationRec lBoundaryLocationRec = new
			   DRAROVEL_FileCADRG_BoundaryLocationRec();
			DRAROVEL_FileCADRG_FrameLocationRec lFrameLocationRec = new
			   DRAROVEL_FileCADRG_FrameLocationRec();
			UInt16 k;
			UInt32 j;
			DRAROVEL_FileStream MyFile;

			// Opens the file named by the shared __Global.PathCADRG, which the path constructor
			// sets just before calling this method.
			MyFile = new DRAROVEL_FileStream(__Global.PathCADRG, FILE_OPEN_MODE);
			lLocation = 0;
			// If the file starts with the 7-byte signature tested below, the RPF header follows a
			// wrapper; otherwise the header starts at offset 0.
			Array.Resize(ref lbA, 7);
			MyFile.ReadBuffer(ref lbA, 7);
			lAnsi = LorlaRel.RTL.__Global.ConvertAnsiString(lbA);

			if (lAnsi == "NITF02.")
			{
				MyFile.Seek(360, SeekOrigin.Begin);
				MyFile.ReadBuffer(ref lb, (int)LorlaRel.RTL.__Global.Min(MyFile.Size - MyFile.Position, 1024L));
				// lLocation becomes 360 plus the index returned by Rn plus 11, the length of the
				// string passed to Rn. For example, a returned index of 40 makes the header read
				// start at 411.
				i = __Global.Rn(lb, 1024, 0, 0, "RPFHDR00048", 0);
				lLocation = 360 + i + 11;
			}

			MyFile.Seek(lLocation, SeekOrigin.Begin);
			// The header is read raw, then 4 bytes are skipped before any field is byte-swapped.
			header.Read(MyFile);
			MyFile.Seek(4, SeekOrigin.Current);

			// Byte order must be decided before any swap call below, because swapUInt32 and
			// swapDouble consult swapBytes.
			setByteOrder(header.Endian);
			EpnO(ref header.HeaderSectionLength);
			swapUInt32(ref header.LocationPhysical);
			// LocationPhysical points at the component location table that readComponentLocations
			// parses.
			MyFile.Seek(header.LocationPhysical, SeekOrigin.Begin);
			// Entries [0] to [3] are used below, in order, for the boundary section header, the
			// boundary rectangle records, the frame file section header, and the index records
			// followed by the pathnames. The seeks depend on this order.
			Array.Resize(ref lComponentLocationRecs, 4);
			lComponentLocationRecs[0].ID = 148;
			lComponentLocationRecs[1].ID = 149;
			lComponentLocationRecs[2].ID = 150;
			lComponentLocationRecs[3].ID = 151;
			readComponentLocations(MyFile, ref lComponentLocationRecs, 4);
			// An ID not found in the file keeps Location 0, so its seek lands at the start of the
			// file.
			MyFile.Seek(lComponentLocationRecs[0].Location, SeekOrigin.Begin);
			lBoundaryLocationRec.Read(MyFile);
			swapUInt32(ref lBoundaryLocationRec.TableOffset);
			EpnO(ref lBoundaryLocationRec.NumberOfRecords);
			EpnO(ref lBoundaryLocationRec.RecordLength);
			MyFile.Seek(lComponentLocationRecs[1].Location, SeekOrigin.Begin);
			i = lBoundaryLocationRec.NumberOfRecords;
			Array.Resize(ref BoundaryRectangleRecords, i);
			// Rectangle records are read back to back from component [1], and each one's doubles
			// and counts are byte-swapped in place.
			for (k = 0; k <= (lBoundaryLocationRec.NumberOfRecords - 1); k++)
			{
				BoundaryRectangleRecords[k].Read(MyFile);
				swapDouble(ref BoundaryRectangleRecords[k].NWUpperLeftLatitude);
				swapDouble(ref BoundaryRectangleRecords[k].NWUpperLeftLongitude);
				swapDouble(ref BoundaryRectangleRecords[k].SWLowerLeftLatitude);
				swapDouble(ref BoundaryRectangleRecords[k].SWLowerLeftLongitude);
				swapDouble(ref BoundaryRectangleRecords[k].NEUpperRightLatitude);
				swapDouble(ref BoundaryRectangleRecords[k].NEUpperRightLongitude);
				swapDouble(ref BoundaryRectangleRecords[k].SELowerRightLatitude);
				swapDouble(ref BoundaryRectangleRecords[k].SELowerRightLongitude);
				swapDouble(ref BoundaryRectangleRecords[k].NSVerticalResolution);
				swapDouble(ref BoundaryRectangleRecords[k].EWHorizontalResolution);
				swapDouble(ref BoundaryRectangleRecords[k].LatitudeVerticalInterval);
				swapDouble(ref BoundaryRectangleRecords[k].LongitudeHorizontalInterval);
				swapUInt32(ref BoundaryRectangleRecords[k].NumberOfFramesNS);
				swapUInt32(ref BoundaryRectangleRecords[k].NumberOfFramesEW);
			}

			// The product type comes from the first rectangle only. An exact "CADRG" gives 0, a
			// trimmed "CIB" gives 1, and anything else leaves productTypeId unchanged.
			if (LorlaRel.RTL.__Global.ConvertAnsiString(BoundaryRectangleRecords[0].ProductDataType) == "CADRG")
			{
				productTypeId = 0;
			}
			else
				if (LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(BoundaryRectangleRecords[0].ProductDataType)) == "CIB")
			{
				productTypeId = 1;
			}

			MyFile.Seek(lComponentLocationRecs[2].Location, SeekOrigin.Begin);
			lFrameLocationRec.Read(MyFile);
			swapUInt32(ref lFrameLocationRec.TableOffset);
			swapUInt32(ref lFrameLocationRec.NumberOfFrameFileRecords);
			EpnO(ref lFrameLocationRec.NumberOfpathNameRecords);
			EpnO(ref lFrameLocationRec.FrameFileRecordLength);
			// Both arrays are sized from the counts in the frame file section header before any
			// record is read.
			i = (int)lFrameLocationRec.NumberOfFrameFileRecords;
			Array.Resize(ref FrameFileIndexRecords, i);
			i = lFrameLocationRec.NumberOfpathNameRecords;
			Array.Resize(ref pathnameRecords, i);
			// Index records and pathname records sit back to back in component [3], so when the
			// index loop ends the stream is at the first pathname.
			MyFile.Seek(lComponentLocationRecs[3].Location, SeekOrigin.Begin);

			for (j = 0; j <= (lFrameLocationRec.NumberOfFrameFileRecords - 1); j++)
			{
				FrameFileIndexRecords[j].Read(MyFile);
				EpnO(ref FrameFileIndexRecords[j].BoundaryRectangleNumber);
				EpnO(ref FrameFileIndexRecords[j].FrameLocationRowNumber);
				EpnO(ref FrameFileIndexRecords[j].FrameLocationColumnNumber);
				swapUInt32(ref FrameFileIndexRecords[j].PathnameRecordOffset);
			}

			for (k = 0; k <= (lFrameLocationRec.NumberOfpathNameRecords - 1); k++)
			{
				// Each pathname stores its position relative to component [3]. For example, one
				// starting 600 bytes past that component's Location gets Offset 600, which is the
				// value getPathname compares with PathnameRecordOffset.
				pathnameRecords[k].Offset = (uint)(MyFile.Position - lComponentLocationRecs[3].Location);
				// Each pathname is a 2-byte length followed by that many bytes.
				MyFile.ReadWord(ref pathnameRecords[k].Length, 2);
				EpnO(ref pathnameRecords[k].Length);
				i = pathnameRecords[k].Length;
				Array.Resize(ref pathnameRecords[k].Path, i);
				MyFile.ReadBuffer(ref pathnameRecords[k].Path, pathnameRecords[k].Length);
			}

			{ object o = MyFile; LorlaRel.RTL.__Global.FreeObject(ref o); MyFile = (DRAROVEL_FileStream)o; };
			// The stream is released before the decoder is marked opened.
			isOpened = true;
		}

		/// <summary>
		/// Open all CADRG frames in specific directory by using exisitng frames headers
		/// </summary>
		internal void openFromFrameEvent()
		{
			TFramesGroup group;
			DRAROVEL_FileCADRG_Map lmap;
			DRAROVEL_FileCADRG_SimpleFrame lsframe;
			DRAROVEL_FileCADRG_SimpleFrame nextframe;
			bool stop;
			Int32 id; // unique map id
			Int32 nid; // unique map id
			Int32 scale;
			Int32 nscale;
			String path;
			bool exists;
			Int32 i;

			// The group collects consecutive frames of one series and scale. Decoder lets
			// buildSublayer append to this instance's frame list.
			group = new TFramesGroup();
			group.Decoder = this;
			stop = false;
			// Both lists are emptied when this method runs again from DoReload, so earlier
			// sublayers and simple frames are dropped.
			if (BDSubLayersList != null)
				BDSubLayersList.Clear();
			else
				BDSubLayersList = new TObjectList<object>();

			if (BDSimpleFramesList != null)
				BDSimpleFramesList.Clear();
			else
				BDSimpleFramesList = new TObjectList<object>();

			group.flist = new TListEx();
			// One map record and one frame record are reused for every callback; the callback
			// fills lsframe through its ref parameter.
			lmap = new DRAROVEL_FileCADRG_Map();
			lsframe = new DRAROVEL_FileCADRG_SimpleFrame();
			try
			{
				// The first call primes lsframe. If it sets stop, there are no frames and nothing
				// is built.
				readFrameEvent(this, ref lsframe, ref stop);
				if (!stop)
				{
					nextframe = lsframe;
					for (; ; )
					{
						// Each outer pass starts a new group from the frame already in lsframe,
						// which may be the frame that ended the previous group.
						id = MapSeriesCadrg.GetSeriesCodeId(lsframe.SeriesCode);
						nid = id;
						scale = lsframe.Scale;
						nscale = scale;
						group.slayer = null;
						group.flist.Clear();
						// id/nid and scale/nscale hold the current and previous frame's series ID
						// and scale, so the loop runs while consecutive frames share both.
						while (id == nid && scale == nscale)
						{
							path = lsframe.Path;
							// A frame enters the group even when its file is missing, with
							// Available false. A sublayer and map entry are created only once some
							// frame in the group exists on disk.
							exists = __Global.SafeFileExists(path);
							{ // create one sublayer per unique scale and map serie
								if (exists)
								{
									if (group.slayer == null)
									{
										// new layer
										group.slayer = new DRAROVEL_FileCADRG_Sublayer();
										BDSubLayersList.Add(group.slayer);
									}

									// add map information
									lmap.Scale = lsframe.Scale;
									lmap.ProductName = lsframe.ProductName;

									// ProductNameId is 1 only for exactly "CIB", otherwise 0.
									if (lmap.ProductName == "CIB")
									{
										lmap.ProductNameId = 1;
									}
									else
									{
										lmap.ProductNameId = 0;
									}

									lmap.SeriesCode = lsframe.SeriesCode;
									lmap.SeriesCodeId = MapSeriesCadrg.GetSeriesCodeId(lmap.SeriesCode);
									lmap.Enabled = true;
									// group.Map takes the result of AddUniqueMap for the latest
									// existing frame.
									group.Map = MapSeriesCadrg.AddUniqueMap(lmap);
								}

								// nextframe is the last frame added. A new frame joins only if its
								// SW longitude equals that frame's NE longitude and both share the
								// SW latitude, that is, it is the next frame eastward in the same
								// row. Otherwise the inner loop ends without consuming lsframe, so
								// it begins the next group.
								if ((group.flist.Count > 0) &&
									 ((nextframe.NEUpperRightLongitude != lsframe.SWLowerLeftLongitude) ||
										(nextframe.SWLowerLeftLatitude != lsframe.SWLowerLeftLatitude)
									 )
								   )
								{
									break;
								}

								// A fresh record is stored so the list entry is independent of
								// lsframe, which the next callback overwrites.
								nextframe = new DRAROVEL_FileCADRG_SimpleFrame();
								nextframe.Path = path;
								nextframe.SWLowerLeftLatitude = lsframe.SWLowerLeftLatitude;
								nextframe.SWLowerLeftLongitude = lsframe.SWLowerLeftLongitude;
								nextframe.NEUpperRightLatitude = lsframe.NEUpperRightLatitude;
								nextframe.NEUpperRightLongitude = lsframe.NEUpperRightLongitude;
								nextframe.Available = exists;
								group.flist.Add(nextframe);

								// Reads the next frame. If stop is set, the previous frame is
								// already in the list and both loops end after the group is
								// finished.
								readFrameEvent(this, ref lsframe, ref stop);
								if (stop)
								{
									break;
								}

								// nid takes the previous ID before id is refreshed, so a change in
								// series code or scale ends the while loop.
								nid = id;
								id = MapSeriesCadrg.GetSeriesCodeId(lsframe.SeriesCode);
								nscale = scale;
								scale = lsframe.Scale;
							}
						}

						// A group with no existing file yields no sublayer, and its frame copies
						// are freed. Otherwise buildSublayer moves them into BDSimpleFramesList.
						if (group.slayer != null)
							buildSublayer(ref group);
						else
							for (i = group.flist.Count - 1; i >= 0; i--)
							{
								LorlaRel.RTL.__Global.FreeObjectNotNil((DRAROVEL_FileCADRG_SimpleFrame)(group.flist[i]));
							}

						if (stop)
						{
							break;
						}
					}
				}
			}
			finally
			{
				{ object o1 = lmap; LorlaRel.RTL.__Global.FreeObject(ref o1); lmap = (DRAROVEL_FileCADRG_Map)o1; };
				{ object o2 = group.flist; LorlaRel.RTL.__Global.FreeObject(ref o2); group.flist = (TListEx)o2; };
			}
		}

		/// <summary>
		/// Read FrameTOC section for a specified frame. Reads blocks of CADRG
		/// frame data and compression lookup table
		/// </summary>
		/// <param name="fileindex">
		/// fileindex of the frame to read
		/// </param>
		internal void readTocFrame(UInt32 fileindex)
		{
			String frframe, lPath;
			String lFileName;
			byte[] lbA = null;
			byte[] buffer = new byte[1024];
			Int32 position;
			DRAROVEL_FileCADRG_HeaderRec hdr;
			Int64 lLocation;
			DRAROVEL_FileCADRG_ComponentLocationRec[] compRec = null;
			UInt32[][] transparencyMask;
			DRAROVEL_FileCADRG_CompressionHeaderRec compressionHeader;
			UInt32 compressionLookupTableOffset;
			UInt16 numCompressionParameterTableOffsets;
			DRAROVEL_FileCADRG_CompressionLookupRecord[] lookupRecord =
			   new DRAROVEL_FileCADRG_CompressionLookupRecord[4];
			DRAROVEL_FileCADRG_ImageDescriptionHeaderRec imageDescriptionHeader;
			DRAROVEL_FileCADRG_ImageDisplayParametersHeaderRec
			   imageDisplayParametersHeader;
			DRAROVEL_FileCADRG_ColorHeaderRec colorHeader;
			DRAROVEL_FileCADRG_ColorMapHeaderRec colorMapHeader;
			DRAROVEL_FileCADRG_ColorConverterHeaderRec colorConverterHeader;
			DRAROVEL_FileCADRG_ColorOffsetRec[] colorRecord = null;
			Boolean converterHeaderNotColormap;
			UInt16 i, k;
			String lAnsi;
			DRAROVEL_FileStream MyFile;

			hdr = new DRAROVEL_FileCADRG_HeaderRec();
			compRec = null;
			transparencyMask = null;
			compressionHeader = new DRAROVEL_FileCADRG_CompressionHeaderRec();
			compressionLookupTableOffset = 0;
			numCompressionParameterTableOffsets = 0;
			lookupRecord = new DRAROVEL_FileCADRG_CompressionLookupRecord[4];
			imageDescriptionHeader = new DRAROVEL_FileCADRG_ImageDescriptionHeaderRec();
			imageDisplayParametersHeader = new
			   DRAROVEL_FileCADRG_ImageDisplayParametersHeaderRec();
			colorMapHeader = new DRAROVEL_FileCADRG_ColorMapHeaderRec();
			colorConverterHeader = new DRAROVEL_FileCADRG_ColorConverterHeaderRec();
			colorRecord = null;

			// Ten component entries are requested below. transparencyMask is a 6×6 grid of raw
			// mask entries, matching the 6×6 subframe layout.
			Array.Resize(ref compRec, 10);
			transparencyMask = new UInt32[6][];
			for (i = 0; i <= 5; i++)
			{
				transparencyMask[i] = new UInt32[6];
			}

			colorHeader = new DRAROVEL_FileCADRG_ColorHeaderRec();
			// The slot is marked invalid and claimed for this index before anything is read. An
			// early return therefore leaves it invalid but cached under this index, and loadFrame
			// will then find it without rereading.
			frames[Frame].IsFrameValid = false;
			frames[Frame].FrameFileIndexID = fileindex;
			frframe = FrameFileIndexRecords[(int)fileindex].FrameFileName;
			lPath = getPathname(FrameFileIndexRecords[(int)fileindex].PathnameRecordOffset);
			// The full path is basePath, the platform directory separator, the TOC pathname, then
			// the frame file name.
			lFileName = basePath + new string(__Global.GisEnvironmentInfo().DirSep, 1) + lPath + frframe;

			if (__Global.SafeFileExists(lFileName))
			{
				MyFile = new DRAROVEL_FileStream(lFileName, FILE_OPEN_MODE);
			}
			else
			{
				// A missing file returns silently, leaving the slot invalid.
				return;
			}

			try
			{
				lLocation = 0;
				Array.Resize(ref lbA, 7);
				MyFile.ReadBuffer(ref lbA, 7);
				lAnsi = LorlaRel.RTL.__Global.ConvertAnsiString(lbA);
				// Same wrapper test as in openFromToc: with the signature, the header is located
				// through Rn's result plus 371.
				if (lAnsi == "NITF02.")
				{
					MyFile.Seek(360, SeekOrigin.Begin);
					MyFile.ReadBuffer(ref buffer, (int)LorlaRel.RTL.__Global.Min(MyFile.Size - MyFile.Position, 1024L));
					position = __Global.Rn(buffer, 1024, 0, 0, "RPFHDR00048", 0);
					lLocation = 360 + position + 11;
				}
				MyFile.Seek(lLocation, SeekOrigin.Begin);
				hdr.Read(MyFile);
				// setByteOrder runs again for each frame file because each file carries its own
				// endian byte.
				setByteOrder(hdr.Endian);
				EpnO(ref hdr.HeaderSectionLength);
				swapUInt32(ref hdr.LocationPhysical);
				MyFile.Seek(hdr.LocationPhysical, SeekOrigin.Begin);
				compRec[0].ID = 131; // compression section
				compRec[1].ID = 136; // image description header
				compRec[2].ID = 132; // compression lookup header section
				compRec[3].ID = 140; // Image Display Parameters Header
				compRec[4].ID = 137; // color/grayscale header
				compRec[5].ID = 138; // color map/histogram header
				compRec[6].ID = 134; // color/histogram record header
				compRec[7].ID = 135; // color/histogram lookup table
				compRec[8].ID = 139; // mono/multi color converter header
				compRec[9].ID = 130; // boundary rectangle offset record
				readComponentLocations(MyFile, ref compRec, 10);
				MyFile.Seek(481, SeekOrigin.Begin);
				// The product type is read from fixed offset 481 into the shared
				// BoundaryRectangleRecords[0] entry, replacing what openFromToc stored there.
				MyFile.Read(BoundaryRectangleRecords[0].ProductDataType, 5);

				if (LorlaRel.RTL.__Global.ConvertAnsiString(BoundaryRectangleRecords[0].ProductDataType) == "CADRG")
				{
					productTypeId = 0;
				}
				else
					if (LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(BoundaryRectangleRecords[0].ProductDataType)) == "CIB")
				{
					productTypeId = 1;
				}

				// Coverage corners and resolutions come from component 130 and are byte-swapped in
				// place in the slot.
				MyFile.Seek(compRec[9].Location, SeekOrigin.Begin);
				frames[Frame].Coverage.Read(MyFile);
				swapDouble(ref frames[Frame].Coverage.NWUpperLeftLatitude);
				swapDouble(ref frames[Frame].Coverage.NWUpperLeftLongitude);
				swapDouble(ref frames[Frame].Coverage.SWLowerLeftLatitude);
				swapDouble(ref frames[Frame].Coverage.SWLowerLeftLongitude);
				swapDouble(ref frames[Frame].Coverage.NEUpperRightLatitude);
				swapDouble(ref frames[Frame].Coverage.NEUpperRightLongitude);
				swapDouble(ref frames[Frame].Coverage.SELowerRightLatitude);
				swapDouble(ref frames[Frame].Coverage.SELowerRightLongitude);
				swapDouble(ref frames[Frame].Coverage.NSVerticalResolution);
				swapDouble(ref frames[Frame].Coverage.EWHorizontalResolution);
				swapDouble(ref frames[Frame].Coverage.LatitudeVerticalInterval);
				swapDouble(ref frames[Frame].Coverage.LongitudeHorizontalInterval);
				MyFile.Seek(compRec[0].Location, SeekOrigin.Begin);
				compressionHeader.Read(MyFile);
				EpnO(ref compressionHeader.CompressionAlgorithmId);
				EpnO(ref compressionHeader.NumberOfCompressionLookupOffsetRecords);
				EpnO(ref compressionHeader.NumberOfCompressionParameterOffsetRecords);

				// Without a compression lookup header component, the lookup header is taken to
				// start 6 bytes into the compression section.
				if (compRec[2].Location == 0)
				{
					MyFile.Seek((Int64)(compRec[0].Location + 6), SeekOrigin.Begin);
				}
				else
				{
					MyFile.Seek((Int64)compRec[2].Location, SeekOrigin.Begin);
				}

				// The lookup table offset and parameter count are read here, which advances the
				// stream to the four lookup records.
				MyFile.ReadCardinal(ref compressionLookupTableOffset, 4);
				swapUInt32(ref compressionLookupTableOffset);
				MyFile.ReadWord(ref numCompressionParameterTableOffsets, 2);
				EpnO(ref numCompressionParameterTableOffsets);
				for (k = 0; k <= 3; k++)
				{
					lookupRecord[k].Read(MyFile);
					EpnO(ref lookupRecord[k].LookupTableId);
					swapUInt32(ref lookupRecord[k].NumberOfLookupRecords);
					EpnO(ref lookupRecord[k].NumberOfValues);
					EpnO(ref lookupRecord[k].LookupValueBitLength);
					swapUInt32(ref lookupRecord[k].LookupTableOffset);
				}

				position = 0;
				// Each of the four tables is copied as 16384 bytes (4096 twelve-bit codes × 4
				// pixel indexes) to offsets 0, 16384, 32768 and 49152. GetFrameRowRGB picks table
				// n with n × 16384. Table offsets are relative to the lookup header component.
				for (k = 0; k <= 3; k++)
				{
					MyFile.Seek((Int64)(compRec[2].Location + lookupRecord[k].LookupTableOffset),
						SeekOrigin.Begin);
					MyFile.Read(frames[Frame].CompressionTable, position, 16384);
					position += 16384;
				}

				MyFile.Seek(compRec[1].Location, SeekOrigin.Begin);
				imageDescriptionHeader.Read(MyFile);
				EpnO(ref imageDescriptionHeader.NumberOfSpectralGroups);
				EpnO(ref imageDescriptionHeader.NumberOfSubframeTables);
				EpnO(ref imageDescriptionHeader.NumberOfSpectralBandTables);
				EpnO(ref imageDescriptionHeader.NumberOfSpectralBandLinesPerImageRow);
				EpnO(ref imageDescriptionHeader.NumberOfSubframesEastWestDirection);
				EpnO(ref imageDescriptionHeader.NumberOfSubframesNorthSouthDirection);
				swapUInt32(ref imageDescriptionHeader.NumberOfOutputColumnsPerSubframe);
				swapUInt32(ref imageDescriptionHeader.NumberOfOutputRowsPerSubframe);
				swapUInt32(ref imageDescriptionHeader.SubframeMaskTableOffset);
				swapUInt32(ref imageDescriptionHeader.TransparencyMaskTableOffset);

				// A mask table offset of UInt32.MaxValue means every subframe is stored.
				if (imageDescriptionHeader.SubframeMaskTableOffset == UInt32.MaxValue)
				{
					frames[Frame].AllSubframesPresent = true;
				}
				else
				{
					frames[Frame].AllSubframesPresent = false;
				}

				// Masks are cleared first so a reused slot does not keep another frame's masks.
				for (i = 0; i <= 5; i++)
				{
					for (k = 0; k <= 5; k++)
					{
						frames[Frame].SubFrameMasked[i, k] = false;
					}
				}

				if (!frames[Frame].AllSubframesPresent)
				{
					// The mask table is found at component 138's location plus
					// SubframeMaskTableOffset. Its 36 entries are read row by row, and an entry of
					// UInt32.MaxValue marks that subframe as absent.
					MyFile.Seek((Int64)compRec[5].Location, SeekOrigin.Begin);
					MyFile.Seek((Int64)imageDescriptionHeader.SubframeMaskTableOffset, SeekOrigin.Current);

					for (i = 0; i <= 5; i++)
					{
						for (k = 0; k <= 5; k++)
						{
							MyFile.ReadCardinal(ref transparencyMask[i][k], 4);
							swapUInt32(ref transparencyMask[i][k]);
							if (transparencyMask[i][k] == UInt32.MaxValue)
							{
								frames[Frame].SubFrameMasked[i, k] = true;
							}
						}
					}
				}

				MyFile.Seek((Int64)compRec[4].Location, SeekOrigin.Begin);
				imageDisplayParametersHeader.Read(MyFile);
				swapUInt32(ref imageDisplayParametersHeader.NumberOfImageRows);
				swapUInt32(ref imageDisplayParametersHeader.NumberOfImageCodesPerRow);

				// Without component 140, the image data is read from wherever the stream now
				// stands.
				if (compRec[3].Location != 0)
				{
					MyFile.Seek((Int64)compRec[3].Location, SeekOrigin.Begin);
				}

				// Unmasked subframes are read in row-major order into slot (i × 6 + k) × 6144,
				// where 6144 is 64 rows of 96 bytes. For i = 2 and k = 3 that is 15 × 6144 =
				// 92160. Masked subframes take no bytes in the file, and their slot is left as it
				// was.
				for (i = 0; i <= 5; i++)
				{
					for (k = 0; k <= 5; k++)
					{
						if (!frames[Frame].SubFrameMasked[i, k])
						{
							// guard against undersize files
							if (MyFile.Size - MyFile.Position < 6144)
							{
								// When fewer than 6144 bytes remain, the stream is released and
								// the method returns with the frame still invalid.
								object o = MyFile; LorlaRel.RTL.__Global.FreeObject(ref o); MyFile = (DRAROVEL_FileStream)o; return;
							}
							MyFile.Read(frames[Frame].SubFrameData,
							   (i * 6 + k) * 6144, 6144);
						}
					}
				}

				MyFile.Seek((Int64)compRec[6].Location, SeekOrigin.Begin);
				colorHeader.Read(MyFile);
				position = colorHeader.NumberOfColorOffsetRecords;
				Array.Resize(ref colorRecord, position);

				MyFile.Seek((Int64)compRec[7].Location, SeekOrigin.Begin);
				colorMapHeader.Read(MyFile);
				swapUInt32(ref colorMapHeader.ColorMapOffsetTableOffset);
				EpnO(ref colorMapHeader.ColorOffsetRecordLength);
				converterHeaderNotColormap = false;

				if (!converterHeaderNotColormap)
				{
					// Only the first offset record with 216 or 217 colors is loaded; the loop
					// breaks after it.
					for (i = 0; i <= (colorHeader.NumberOfColorOffsetRecords - 1); i++)
					{
						colorRecord[i].Read(MyFile);
						EpnO(ref colorRecord[i].ColorTableId);
						swapUInt32(ref colorRecord[i].NumberOfColorRecords);
						EpnO(ref colorRecord[i].HistogramRecordLength);
						swapUInt32(ref colorRecord[i].ColorTableOffset);
						swapUInt32(ref colorRecord[i].HistogramTableOffset);

						if ((colorRecord[i].NumberOfColorRecords == 216)
							  || (colorRecord[i].NumberOfColorRecords == 217)
						   )
						{
							frames[Frame].NumberOfColors = (byte)colorRecord[i].NumberOfColorRecords;
							MyFile.Seek((Int64)(compRec[7].Location + colorRecord[i].ColorTableOffset),
								SeekOrigin.Begin);

							for (k = 0; k <= (colorRecord[i].NumberOfColorRecords - 1); k++)
							{
								// For CIB, each entry is one gray byte copied to red, green and
								// blue.
								if (productTypeId == 1)
								{
									MyFile.ReadByte(ref frames[Frame].ColorTable[k].Monochrome, 1);
									frames[Frame].ColorTable[k].Red =
									   frames[Frame].ColorTable[k].Monochrome;
									frames[Frame].ColorTable[k].Green =
									   frames[Frame].ColorTable[k].Monochrome;
									frames[Frame].ColorTable[k].Blue =
									   frames[Frame].ColorTable[k].Monochrome;
								}
								else
								{
									frames[Frame].ColorTable[k].Read(MyFile);
									// An RGB entry equal to the transparent key has its blue moved
									// by one, down unless blue is 0, so a real color never matches
									// the key. With the constructors' blue of 22 it becomes 21.
									if (((frames[Frame].ColorTable[k].Red == transpRed)
										  && (frames[Frame].ColorTable[k].Green == transpGreen)
										  && (frames[Frame].ColorTable[k].Blue == transpBlue)
									   )
									   )
									{
										if (transpBlue > 0)
										{
											frames[Frame].ColorTable[k].Blue =
											   (byte)(transpBlue - 1);
										}
										else
										{
											frames[Frame].ColorTable[k].Blue =
											   (byte)(transpBlue + 1);
										}
									}
								}
							}

							// In a 217-color table, entry 216 is forced to the key color;
							// GetFrameRowRGB treats index 216 as transparent.
							if (colorRecord[i].NumberOfColorRecords == 217)
							{
								frames[Frame].ColorTable[216].Red = transpRed;
								frames[Frame].ColorTable[216].Green = transpGreen;
								frames[Frame].ColorTable[216].Blue = transpBlue;
							}

							break;
						}
					}
				}
				else
				{
					MyFile.Seek((Int64)compRec[8].Location, SeekOrigin.Begin);
					colorConverterHeader.Read(MyFile);
					swapUInt32(ref colorConverterHeader.ColorConverterOffsetTableOffset);
					EpnO(ref colorConverterHeader.ColorConverterOffsetRecordLength);
					EpnO(ref colorConverterHeader.ColorConverterRecordLength);
				}

				{ object o = MyFile; LorlaRel.RTL.__Global.FreeObject(ref o); MyFile = (DRAROVEL_FileStream)o; };
				// The frame becomes valid only after all sections were read.
				frames[Frame].IsFrameValid = true;
			}
			catch (Exception)
			{
				// Any failure inside the try block is rethrown as a file read error naming the
				// frame file.
				throw new EGIS_Exception(__Global.GIS_RS_ERR_FILEREAD, lFileName, 0);
			}
		}

		/// <summary>
		/// Read FrameTOC section for a specified frame. Reads blocks of CADRG
		/// frame data and compression lookup table
		/// </summary>
		/// <param name="fileindex">
		/// fileindex of the frame to read
		/// </param>
		internal void readListFrame(UInt32 fileindex)
		{
			String frframe;
			byte[] lbA = null;
			byte[] buffer = new byte[1024];
			byte[] lProductType;
			Int32 position;
			DRAROVEL_FileCADRG_HeaderRec hdr;
			Int64 lLocation;
			DRAROVEL_FileCADRG_ComponentLocationRec[] compRec = null;
			UInt32[][] transparencyMask;
			DRAROVEL_FileCADRG_CompressionHeaderRec compressionHeader;
			UInt32 compressionLookupTableOffset;
			UInt16 numCompressionParameterTableOffsets;
			DRAROVEL_FileCADRG_CompressionLookupRecord[] lookupRecord =
			   new DRAROVEL_FileCADRG_CompressionLookupRecord[4];
			DRAROVEL_FileCADRG_ImageDescriptionHeaderRec imageDescriptionHeader;
			DRAROVEL_FileCADRG_ImageDisplayParametersHeaderRec
			   imageDisplayParametersHeader;
			DRAROVEL_FileCADRG_ColorHeaderRec colorHeader;
			DRAROVEL_FileCADRG_ColorMapHeaderRec colorMapHeader;
			DRAROVEL_FileCADRG_ColorConverterHeaderRec colorConverterHeader;
			DRAROVEL_FileCADRG_ColorOffsetRec[] colorRecord = null;
			Boolean converterHeaderNotColormap;
			UInt16 i, k;
			DRAROVEL_FileStream MyFile;

			hdr = new DRAROVEL_FileCADRG_HeaderRec();
			compRec = null;
			transparencyMask = null;
			compressionHeader = new DRAROVEL_FileCADRG_CompressionHeaderRec();
			compressionLookupTableOffset = 0;
			numCompressionParameterTableOffsets = 0;
			lookupRecord = new DRAROVEL_FileCADRG_CompressionLookupRecord[4];
			imageDescriptionHeader = new DRAROVEL_FileCADRG_ImageDescriptionHeaderRec();
			imageDisplayParametersHeader = new
			   DRAROVEL_FileCADRG_ImageDisplayParametersHeaderRec();
			colorMapHeader = new DRAROVEL_FileCADRG_ColorMapHeaderRec();
			colorConverterHeader = new DRAROVEL_FileCADRG_ColorConverterHeaderRec();
			colorRecord = null;
			transparencyMask = new[] { new[] { 0u, 0u, 0u, 0u, 0u, 0u }, new[] { 0u, 0u, 0u, 0u, 0u, 0u }, new[] { 0u, 0u, 0u, 0u, 0u, 0u }, new[] { 0u, 0u, 0u, 0u, 0u, 0u }, new[] { 0u, 0u, 0u, 0u, 0u, 0u }, new[] { 0u, 0u, 0u, 0u, 0u, 0u } };
			lProductType = new byte[6];

			Array.Resize(ref compRec, 10);
			colorHeader = new DRAROVEL_FileCADRG_ColorHeaderRec();
			// Follows the same steps as readTocFrame, with these differences: the file path comes
			// from the simple frame list, errors are not wrapped, and an unknown product type
			// defaults to 1.
			frames[Frame].IsFrameValid = false;
			frames[Frame].FrameFileIndexID = fileindex;
			// fileindex indexes BDSimpleFramesList directly, so it is a global position within
			// some sublayer's FrameStartIndex..FrameStopIndex range.
			frframe = (BDSimpleFramesList[(int)fileindex]
			   as DRAROVEL_FileCADRG_SimpleFrame).Path;

			if (__Global.SafeFileExists(frframe))
			{
				MyFile = new DRAROVEL_FileStream(frframe, FILE_OPEN_MODE);
			}
			else
			{
				return;
			}

			lLocation = 0;
			Array.Resize(ref lbA, 7);
			MyFile.ReadBuffer(ref lbA, 7);
			if (LorlaRel.RTL.__Global.ConvertAnsiString(lbA) == "NITF02.")
			{
				MyFile.Seek(360, SeekOrigin.Begin);
				MyFile.ReadBuffer(ref buffer, (int)LorlaRel.RTL.__Global.Min(MyFile.Size - MyFile.Position, 1024L));
				position = __Global.Rn(buffer, 1024, 0, 0, "RPFHDR00048", 0);
				lLocation = 360 + position + 11;
			}
			MyFile.Seek(lLocation, SeekOrigin.Begin);
			hdr.Read(MyFile);
			setByteOrder(hdr.Endian);
			EpnO(ref hdr.HeaderSectionLength);
			swapUInt32(ref hdr.LocationPhysical);
			MyFile.Seek(hdr.LocationPhysical, SeekOrigin.Begin);
			compRec[0].ID = 131; // compression section
			compRec[1].ID = 136; // image description header
			compRec[2].ID = 132; // compression lookup header section
			compRec[3].ID = 140; // Image Display Parameters Header
			compRec[4].ID = 137; // color/grayscale header
			compRec[5].ID = 138; // color map/histogram header
			compRec[6].ID = 134; // color/histogram record header
			compRec[7].ID = 135; // color/histogram lookup table
			compRec[8].ID = 139; // mono/multi color converter header
			compRec[9].ID = 130; // boundary rectangle offset record
			readComponentLocations(MyFile, ref compRec, 10);
			MyFile.Seek(481, SeekOrigin.Begin);
			// Five bytes at offset 481 go into a local 6-byte buffer, so the shared boundary
			// record is not touched.
			MyFile.Read(lProductType, 5);

			if (LorlaRel.RTL.__Global.ConvertAnsiString(lProductType) == "CADRG")
			{
				productTypeId = 0;
			}
			else
				if (LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.ConvertAnsiString(lProductType)) == "CIB")
			{
				productTypeId = 1;
			}
			else
				productTypeId = 1;

			MyFile.Seek(compRec[9].Location, SeekOrigin.Begin);
			frames[Frame].Coverage.Read(MyFile);
			swapDouble(ref frames[Frame].Coverage.NWUpperLeftLatitude);
			swapDouble(ref frames[Frame].Coverage.NWUpperLeftLongitude);
			swapDouble(ref frames[Frame].Coverage.SWLowerLeftLatitude);
			swapDouble(ref frames[Frame].Coverage.SWLowerLeftLongitude);
			swapDouble(ref frames[Frame].Coverage.NEUpperRightLatitude);
			swapDouble(ref frames[Frame].Coverage.NEUpperRightLongitude);
			swapDouble(ref frames[Frame].Coverage.SELowerRightLatitude);
			swapDouble(ref frames[Frame].Coverage.SELowerRightLongitude);
			swapDouble(ref frames[Frame].Coverage.NSVerticalResolution);
			swapDouble(ref frames[Frame].Coverage.EWHorizontalResolution);
			swapDouble(ref frames[Frame].Coverage.LatitudeVerticalInterval);
			swapDouble(ref frames[Frame].Coverage.LongitudeHorizontalInterval);
			MyFile.Seek(compRec[0].Location, SeekOrigin.Begin);
			compressionHeader.Read(MyFile);
			EpnO(ref compressionHeader.CompressionAlgorithmId);
			EpnO(ref compressionHeader.NumberOfCompressionLookupOffsetRecords);
			EpnO(ref compressionHeader.NumberOfCompressionParameterOffsetRecords);

			if (compRec[2].Location == 0)
			{
				MyFile.Seek((Int64)(compRec[0].Location + 6), SeekOrigin.Begin);
			}
			else
			{
				MyFile.Seek((Int64)compRec[2].Location, SeekOrigin.Begin);
			}

			MyFile.ReadCardinal(ref compressionLookupTableOffset, 4);
			swapUInt32(ref compressionLookupTableOffset);
			MyFile.ReadWord(ref numCompressionParameterTableOffsets, 2);
			EpnO(ref numCompressionParameterTableOffsets);
			for (k = 0; k <= 3; k++)
			{
				lookupRecord[k].Read(MyFile);
				EpnO(ref lookupRecord[k].LookupTableId);
				swapUInt32(ref lookupRecord[k].NumberOfLookupRecords);
				EpnO(ref lookupRecord[k].NumberOfValues);
				EpnO(ref lookupRecord[k].LookupValueBitLength);
				swapUInt32(ref lookupRecord[k].LookupTableOffset);
			}

			// All four tables are read as one 65536-byte block starting at the first table's
			// offset, so they are taken as stored back to back.
			position = 0;
			MyFile.Seek((Int64)(compRec[2].Location + lookupRecord[0].LookupTableOffset),
				SeekOrigin.Begin);
			MyFile.Read(frames[Frame].CompressionTable, position, 16384 * 4);
			MyFile.Seek((Int64)compRec[1].Location, SeekOrigin.Begin);
			imageDescriptionHeader.Read(MyFile);
			EpnO(ref imageDescriptionHeader.NumberOfSpectralGroups);
			EpnO(ref imageDescriptionHeader.NumberOfSubframeTables);
			EpnO(ref imageDescriptionHeader.NumberOfSpectralBandTables);
			EpnO(ref imageDescriptionHeader.NumberOfSpectralBandLinesPerImageRow);
			EpnO(ref imageDescriptionHeader.NumberOfSubframesEastWestDirection);
			EpnO(ref imageDescriptionHeader.NumberOfSubframesNorthSouthDirection);
			swapUInt32(ref imageDescriptionHeader.NumberOfOutputColumnsPerSubframe);
			swapUInt32(ref imageDescriptionHeader.NumberOfOutputRowsPerSubframe);
			swapUInt32(ref imageDescriptionHeader.SubframeMaskTableOffset);
			swapUInt32(ref imageDescriptionHeader.TransparencyMaskTableOffset);

			if (imageDescriptionHeader.SubframeMaskTableOffset == UInt32.MaxValue)
			{
				frames[Frame].AllSubframesPresent = true;
			}
			else
			{
				frames[Frame].AllSubframesPresent = false;
			}

			for (i = 0; i <= 5; i++)
			{
				for (k = 0; k <= 5; k++)
				{
					frames[Frame].SubFrameMasked[i, k] = false;
				}
			}

			if (!frames[Frame].AllSubframesPresent)
			{
				MyFile.Seek((Int64)compRec[5].Location, SeekOrigin.Begin);
				MyFile.Seek((Int64)imageDescriptionHeader.SubframeMaskTableOffset,
					SeekOrigin.Current);

				for (i = 0; i <= 5; i++)
				{
					for (k = 0; k <= 5; k++)
					{
						MyFile.ReadCardinal(ref transparencyMask[i][k], 4);
						swapUInt32(ref transparencyMask[i][k]);
						if (transparencyMask[i][k] == UInt32.MaxValue)
						{
							frames[Frame].SubFrameMasked[i, k] = true;
						}
					}
				}
			}

			MyFile.Seek((Int64)compRec[4].Location, SeekOrigin.Begin);
			imageDisplayParametersHeader.Read(MyFile);
			swapUInt32(ref imageDisplayParametersHeader.NumberOfImageRows);
			swapUInt32(ref imageDisplayParametersHeader.NumberOfImageCodesPerRow);
			if (compRec[3].Location != 0)
			{
				MyFile.Seek((Int64)compRec[3].Location, SeekOrigin.Begin);
			}

			// Uses the same row-major subframe layout as readTocFrame.
			for (i = 0; i <= 5; i++)
			{
				for (k = 0; k <= 5; k++)
				{
					if (!frames[Frame].SubFrameMasked[i, k])
					{
						MyFile.Read(frames[Frame].SubFrameData,
						   (i * 6 + k) * 6144, 6144);
					}
				}
			}

			MyFile.Seek((Int64)compRec[6].Location, SeekOrigin.Begin);
			colorHeader.Read(MyFile);
			position = colorHeader.NumberOfColorOffsetRecords;
			Array.Resize(ref colorRecord, position);

			MyFile.Seek((Int64)compRec[7].Location, SeekOrigin.Begin);
			colorMapHeader.Read(MyFile);
			swapUInt32(ref colorMapHeader.ColorMapOffsetTableOffset);
			EpnO(ref colorMapHeader.ColorOffsetRecordLength);
			converterHeaderNotColormap = false;

			if (!converterHeaderNotColormap)
			{
				for (i = 0; i <= (colorHeader.NumberOfColorOffsetRecords - 1); i++)
				{
					colorRecord[i].Read(MyFile);
					EpnO(ref colorRecord[i].ColorTableId);
					swapUInt32(ref colorRecord[i].NumberOfColorRecords);
					EpnO(ref colorRecord[i].HistogramRecordLength);
					swapUInt32(ref colorRecord[i].ColorTableOffset);
					swapUInt32(ref colorRecord[i].HistogramTableOffset);

					if ((colorRecord[i].NumberOfColorRecords == 216)
						  || (colorRecord[i].NumberOfColorRecords == 217)
					   )
					{
						frames[Frame].NumberOfColors = (byte)colorRecord[i].NumberOfColorRecords;
						MyFile.Seek((Int64)(compRec[7].Location + colorRecord[i].ColorTableOffset),
							SeekOrigin.Begin);

						for (k = 0; k <= (colorRecord[i].NumberOfColorRecords - 1); k++)
						{
							if (productTypeId == 1)
							{
								MyFile.ReadByte(ref frames[Frame].ColorTable[k].Monochrome, 1);
								frames[Frame].ColorTable[k].Red =
								   frames[Frame].ColorTable[k].Monochrome;
								frames[Frame].ColorTable[k].Green =
								   frames[Frame].ColorTable[k].Monochrome;
								frames[Frame].ColorTable[k].Blue =
								   frames[Frame].ColorTable[k].Monochrome;
							}
							else
							{
								frames[Frame].ColorTable[k].Read(MyFile);
								if (((frames[Frame].ColorTable[k].Red == transpRed)
									  && (frames[Frame].ColorTable[k].Green == transpGreen)
									  && (frames[Frame].ColorTable[k].Blue == transpBlue)
								   )
								   )
								{
									if (transpBlue > 0)
									{
										frames[Frame].ColorTable[k].Blue =
										   (byte)(transpBlue - 1);
									}
									else
									{
										frames[Frame].ColorTable[k].Blue =
										   (byte)(transpBlue + 1);
									}
								}
							}
						}

						if (colorRecord[i].NumberOfColorRecords == 217)
						{
							frames[Frame].ColorTable[216].Red = transpRed;
							frames[Frame].ColorTable[216].Green = transpGreen;
							frames[Frame].ColorTable[216].Blue = transpBlue;
						}

						break;
					}
				}
			}
			else
			{
				MyFile.Seek((Int64)compRec[8].Location, SeekOrigin.Begin);
				colorConverterHeader.Read(MyFile);
				swapUInt32(ref colorConverterHeader.ColorConverterOffsetTableOffset);
				EpnO(ref colorConverterHeader.ColorConverterOffsetRecordLength);
				EpnO(ref colorConverterHeader.ColorConverterRecordLength);
			}

			{ object o = MyFile; LorlaRel.RTL.__Global.FreeObject(ref o); MyFile = (DRAROVEL_FileStream)o; };
			frames[Frame].IsFrameValid = true;
		}
		#endregion

		#region Frame Management

		/// <summary>
		/// Checks if a frame is already decoded, if not start decoding.
		/// </summary>
		/// <param name="fileindex">
		/// fileindex of frame to load
		/// </param>
		internal void loadFrame(UInt32 fileindex)
		{
			Int32 i;
			DateTime lastused;

			// On a cache hit, loadFrame only switches Frame to that slot and returns; lastUsed is
			// not updated.
			for (i = 0; i <= (12); i++)
			{
				if (fileindex == frames[i].FrameFileIndexID)
				{
					if (frames[Frame].FrameFileIndexID != frames[i].FrameFileIndexID)
					{
						Frame = i;
					}

					return;
				}
			}

			// On a miss, the first free slot is taken. Slots are freed only by the constructors
			// and DoReload.
			Frame = -1;
			for (i = 0; i <= (12); i++)
			{
				if (frames[i].FrameFileIndexID == UInt32.MaxValue)
				{
					Frame = i;
					break;
				}
			}
			// With all 13 slots in use, the one with the earliest lastUsed is replaced. Ties keep
			// the lower index, because only a strictly earlier time (-1) wins.
			if (Frame == -1)
			{
				lastused = lastUsed[0];
				Frame = 0;
				for (i = 1; i <= (12); i++)
				{
					if (LorlaRel.RTL.__Global.CompareDateTime(lastUsed[i], lastused) == -1)
					{
						lastused = lastUsed[i];
						Frame = i;
					}
				}
			}

			// BDSubLayersList is created only by openFromFrameEvent. The TOC constructor therefore
			// reads through readTocFrame and the callback constructor through readListFrame.
			if (BDSubLayersList == null)
				readTocFrame(fileindex);
			else
				readListFrame(fileindex);

			// The time is stamped after the read, whether or not the read produced a valid frame.
			lastUsed[Frame] = LorlaRel.RTL.__Global.Time();
		}
		#endregion

		#region Service Procedures

		/// <summary>
		/// Searches in directory names list for a matching dir ofset
		/// </summary>
		/// <param name="_offset">
		/// dir offset
		/// </param>
		/// <returns>
		/// dirname
		/// </returns>
		internal string getPathname(uint _offset)
		{
			ushort i;
			string lName = "";

			// Linear search: the first exact offset match wins, and no match returns an empty
			// string.
			for (i = 0; i <= (pathnameRecords.Length - 1); i++)
			{
				if (_offset == pathnameRecords[i].Offset)
				{
					lName = LorlaRel.RTL.__Global.ConvertAnsiString(pathnameRecords[i].Path);
					break;
				}
			}

			return lName;
		}

		/// <summary>
		/// Mark bytes reading order for CADRG frames
		/// </summary>
		/// <param name="_endian">
		/// source byte
		/// </param>
		internal void setByteOrder(byte _endian)
		{
			// (byte)lValB is always 1, so only the second test applies: an endian byte of 0 sets
			// swapBytes, and any other value leaves it as it was.
			UInt16 lValB = (UInt16)1;

			if (((byte)lValB == 0) && (_endian != 0))
			{
				swapBytes = true;
			}
			else
			if (((byte)lValB == 1) && (_endian == 0))
			{
				swapBytes = true;
			}
		}

		/// <summary>
		/// Change UInt32 byte order depending on little/big endian
		/// </summary>
		/// <param name="_value">
		/// source UInt32 value
		/// </param>
		internal void swapUInt32(ref uint _value)
		{
			byte[] buffer = new byte[4];
			UInt16 i;
			byte k;

			// Reverses all four bytes, so 0x11223344 becomes 0x44332211. With swapBytes false, the
			// value stays as read.
			if (swapBytes)
			{
				buffer = BitConverter.GetBytes(_value);
				for (i = 0; i <= 1; i++)
				{
					k = buffer[i];
					buffer[i] = buffer[3 - i];
					buffer[3 - i] = k;
				}

				_value = BitConverter.ToUInt32(buffer, 0);
			}
		}

		/// <summary>
		/// Change Double byte order depending on little/big endian
		/// </summary>
		/// <param name="_value">
		/// source double value
		/// </param>
		internal void swapDouble(ref double _value)
		{
			byte[] buffer = new byte[8];
			UInt16 i;
			byte k;

			// Reverses eight bytes: byte 0 swaps with 7, 1 with 6, 2 with 5, and 3 with 4.
			if (swapBytes)
			{
				buffer = BitConverter.GetBytes(_value);
				for (i = 0; i <= 3; i++)
				{
					k = buffer[i];
					buffer[i] = buffer[7 - i];
					buffer[7 - i] = k;
				}

				_value = BitConverter.ToDouble(buffer, 0);
			}
		}

		/// <summary>
		/// Read and set offsets to components in the current frame
		/// </summary>
		/// <param name="frame">
		/// current frame
		/// </param>
		/// <param name="componentRecord">
		/// component record
		/// </param>
		/// <param name="numComponents">
		/// number of components
		/// </param>
		internal void readComponentLocations(DRAROVEL_FileStream frame, ref DRAROVEL_FileCADRG_ComponentLocationRec[] componentRecord, ushort numComponents)
		{
			UInt16 i, k;
			UInt16 locationComponentsId = 0;
			UInt32 locationComponentTableOffset = 0;
			UInt16 numComponentLocations = 0;
			UInt16 componentRecordLength = 0;
			UInt16 j;
			UInt32 componentLength = 0;
			UInt16 componentId = 0;
			UInt32 componentSize = 0;
			UInt32 componentLocation = 0;
			int count;

			// Only the first min(numComponents, array length) entries are considered. Their
			// Location and Length are reset to 0 so IDs not found stay at 0.
			count = (componentRecord != null ? componentRecord.Length : 0);

			for (i = 0, k = numComponents; (k > 0) && (i <= count - 1); i++, k--)
			{
				componentRecord[i].Location = 0;
				componentRecord[i].Length = 0;
			}

			// The section header is read field by field; only the location count is passed through
			// EpnO, and it drives the loop.
			frame.ReadWord(ref locationComponentsId, 2);
			frame.ReadCardinal(ref locationComponentTableOffset, 4);
			frame.ReadWord(ref numComponentLocations, 2);
			EpnO(ref numComponentLocations);
			frame.ReadWord(ref componentRecordLength, 2);
			frame.ReadCardinal(ref componentLength, 4);
			// Each table entry is a 2-byte ID, a 4-byte size and a 4-byte location, 10 bytes in
			// all, read in sequence.
			for (j = numComponentLocations; j > 0; j--)
			{
				frame.ReadWord(ref componentId, 2);
				EpnO(ref componentId);
				frame.ReadCardinal(ref componentSize, 4);
				swapUInt32(ref componentSize);
				frame.ReadCardinal(ref componentLocation, 4);
				swapUInt32(ref componentLocation);
				// On a match, k is set to 1 so the loop's k-- ends the search. A file entry
				// therefore fills only the first requested record with its ID.
				for (i = 0, k = numComponents; (k > 0) && (i <= count - 1); i++, k--)
				{
					if (componentRecord[i].ID == componentId)
					{
						componentRecord[i].Location = componentLocation;
						componentRecord[i].Length = componentSize;
						k = 1;
					}
				}
			}
		}
		#endregion

		protected internal override void doDestroy()
		{
			// Frame slots are dropped, and the owned lists, map series and Dct are freed before
			// the base class cleanup.
			Array.Resize(ref frames, 0);
			{ object o = BDSimpleFramesList; LorlaRel.RTL.__Global.FreeObject(ref o); BDSimpleFramesList = (TObjectList<object>)o; };
			{ object o = BDSubLayersList; LorlaRel.RTL.__Global.FreeObject(ref o); BDSubLayersList = (TObjectList<object>)o; };
			{ object o = MapSeriesCadrg; LorlaRel.RTL.__Global.FreeObject(ref o); MapSeriesCadrg = (DRAROVEL_FileCADRG_MapSeries)o; };
			{ object o = Dct; LorlaRel.RTL.__Global.FreeObject(ref o); Dct = (TDictionary<uint, int>)o; };

			base.doDestroy();
		}

		#region Constructors

		/// <summary>
		/// Create instance of DRAROVEL_FileCADRGDecoder object. It allows to access CADRG frames wothout a CADRG renderer.
		/// </summary>
		public DRAROVEL_FileCADRGDecoder(string _path)
		  : base()
		{
			// lastUsed and frames both get 13 entries, matching the 0..12 loops in loadFrame.
			lastUsed = new DateTime[13];
			Frame = 0;
			isOpened = false;
			swapBytes = false;
			// openFromToc takes the path from the shared __Global.PathCADRG, not from a field of
			// this instance.
			__Global.PathCADRG = _path;
			basePath = LorlaRel.RTL.__Global.ExtractFilePath(_path);
			// Fixed transparent key color, used by the palette readers and by GetFrameRowRGB.
			transpRed = 1;
			transpGreen = 8;
			transpBlue = 22;
			int i;
			DateTime lTm = LorlaRel.RTL.__Global.Time();
			Array.Resize(ref frames, 13);
			// Every slot starts free (FrameFileIndexID = UInt32.MaxValue) with the same timestamp.
			for (i = 0; i <= 12; i++)
			{
				lastUsed[i] = lTm;
				frames[i] = new DRAROVEL_FileCADRG_Frame();
				frames[i].FrameFileIndexID = UInt32.MaxValue;
			}
			MapSeriesCadrg = new DRAROVEL_FileCADRG_MapSeries();
			// The TOC is read during construction, so its errors surface from the constructor.
			openFromToc();
		}

		/// <summary>
		/// Create instance of DRAROVEL_FileCADRGDecoder object. It allows to access CADRG frames wothout a CADRG renderer.
		/// Uses a readframe callback method to build map layers.
		/// </summary>
		/// <param name="_ef">
		/// Readframe callback method
		/// <see cref="DRAROVEL_FileCADRG_ReadFrameEvent"></see>
		/// </param>
		public DRAROVEL_FileCADRGDecoder(DRAROVEL_FileCADRG_ReadFrameEvent _ef)
		  : base()
		{
			lastUsed = new DateTime[13];
			Frame = 0;
			isOpened = false;
			swapBytes = false;
			// PathCADRG is cleared; frames are located only through the callback.
			__Global.PathCADRG = "";
			readFrameEvent = _ef;
			transpRed = 1;
			transpGreen = 8;
			transpBlue = 22;
			int i;
			DateTime lTm = LorlaRel.RTL.__Global.Time();
			Array.Resize(ref frames, 13);
			for (i = 0; i <= 12; i++)
			{
				lastUsed[i] = lTm;
				frames[i] = new DRAROVEL_FileCADRG_Frame();
				frames[i].FrameFileIndexID = UInt32.MaxValue;
			}
			MapSeriesCadrg = new DRAROVEL_FileCADRG_MapSeries();
			// The callback runs until it sets stop, all within the constructor.
			openFromFrameEvent();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Reloads all CADRG frames. It allows to refresh the ReadFrameEvent inluded
		/// in constructor if additional frames had been downloaded.
		/// </summary>
		public void DoReload()
		{
			int i;
			DateTime lTm;
			// Without a callback there is nothing to rebuild.
			if (readFrameEvent == null) return;
			Frame = 0;
			isOpened = false;
			swapBytes = false;
			lTm = LorlaRel.RTL.__Global.Time();
			// Slots are marked free so loadFrame rereads each frame from the rebuilt list.
			for (i = 0; i <= 12; i++)
			{
				lastUsed[i] = lTm;
				frames[i].FrameFileIndexID = UInt32.MaxValue;
			}
			// Map entries are cleared here, and openFromFrameEvent clears both frame lists before
			// rebuilding.
			MapSeriesCadrg.Items.Clear();
			openFromFrameEvent();
		}

		/// <summary>
		/// Get any horizontal line (256 bytes) from the current frame. Any frame
		/// can be called by the fileindex value of configuration
		/// </summary>
		/// <param name="_frmFileIndex">
		/// Frame file index.
		/// </param>
		/// <param name="_lineNumber">
		/// Absolute line numder (0-1535)
		/// </param>
		/// <param name="_start">
		/// Starting position in the requested line (0-1535)
		/// </param>
		/// <param name="_count">
		/// Number of bytes to read in RGB format.
		/// </param>
		/// <param name="_buffer">
		/// The buffer where data shoild be copied
		/// </param>
		/// <param name="_offset">
		/// Offset in buffer to where data should be copied
		/// </param>
		/// <returns>
		/// Number of copied line bytes. Can be -1 if frame is masked.
		/// </returns>
		public int GetFrameRowRGB(UInt32 _frmFileIndex, UInt32 _lineNumber, int _start, int _count, byte[] _buffer, int _offset)
		{
			int i;
			int pix, j, k, n, totalx, lenx;
			int magy;
			int magx;
			int locx;
			int blck;
			int start;
			int line;
			int x;
			int result = 0;

			totalx = 0;
			// start is the pixel position inside the first subframe column. It matters only if
			// that subframe is masked.
			start = _start % 256;
			// An out-of-range line or start, or a zero count, returns 0 without loading anything.
			if (_lineNumber > 1535)
				return result;
			if ((_start < 0) || (_start > 1535))
				return result;
			if (_count == 0)
				return result;

			// Makes the requested frame current, reading it if needed.
			loadFrame(_frmFileIndex);
			magy = (int)(_lineNumber / 256); // 0...5
			k = (int)((_lineNumber / 4) % 64); // 0..63
			n = (int)(_lineNumber % 4); // 0..3
			line = n * 4096 * 4;
			// Output starts at subframe column _start / 256 and runs to the frame's right edge
			// unless _count is reached first.
			magx = _start / 256;
			for (i = magx; i <= 5; i++)
			{
				// blck is the subframe's block in SubFrameData, in the row-major layout that the
				// frame readers fill.
				blck = (magy * 6 + i) * 6144;
				lenx = i * 256;
				if (!frames[Frame].SubFrameMasked[magy, i])
				{
					// A subframe row holds 64 twelve-bit codes in 96 bytes, and each code expands
					// to 4 pixels, giving 256 pixels.
					for (j = 0; j <= 63; j++)
					{
						// Two codes share three bytes; code j starts at byte k × 96 + j × 3 / 2.
						// Code j = 0 uses all of byte 0 and the high nibble of byte 1, and j = 1
						// uses the low nibble of byte 1 and all of byte 2.
						locx = k * 96 + (j * 3) / 2;
						UInt16 c;
						if (j % 2 == 0)
						{
							c = (UInt16)(frames[Frame].SubFrameData[blck + locx] * 16 + frames[Frame].SubFrameData[blck + locx + 1] / 16);
						}
						else
						{
							c = (UInt16)((frames[Frame].SubFrameData[blck + locx] % 16) * 256 + frames[Frame].SubFrameData[blck + locx + 1]);
						}
						// The 12-bit code (0..4095) selects 4 consecutive bytes of the table
						// chosen by n, one palette index per output pixel.
						n = line + (int)c * 4;
						for (x = 0; x <= 3; x++)
						{
							locx = frames[Frame].CompressionTable[n];
							n++;
							// Indexes of 217 or more produce no output and are not counted.
							if (locx >= 217)
							{
								continue;
							}
							pix = lenx + x;
							// Pixels left of _start are decoded but not written.
							if (pix >= _start)
							{
								// Index 216, or a frame that was not fully read, yields the
								// transparent key color.
								if ((locx == 216) || (!frames[Frame].IsFrameValid))
								{
									// transparent
									_buffer[_offset] = transpBlue;
									_offset++;
									_buffer[_offset] = transpGreen;
									_offset++;
									_buffer[_offset] = transpRed;
									_offset++;
								}
								else
								{
									// Bytes are written in blue, green, red order.
									_buffer[_offset] = frames[Frame].ColorTable[locx].Blue;
									_offset++;
									_buffer[_offset] = frames[Frame].ColorTable[locx].Green;
									_offset++;
									_buffer[_offset] = frames[Frame].ColorTable[locx].Red;
									_offset++;
								}
								// _count is in bytes, and the call returns once at least _count
								// bytes (3 per pixel) are written, so the result can exceed _count
								// by up to 2.
								totalx += 3;
								if (totalx >= _count)
								{
									return totalx;
								}
							}
						}
						lenx += 4;
					}
					// Later subframe columns start at their first pixel.
					start = 0;
				}
				else
				{
					// subframe masked
					for (x = start + 1; x <= 256; x++)
					{
						// A masked subframe writes nothing but advances _offset and the count by 3
						// per pixel for 256 − start pixels. For example, _start = 300 gives start
						// 44 and 212 pixels.
						_offset++;
						_offset++;
						_offset++;
						totalx += 3;
						if (totalx >= _count)
						{
							return totalx;
						}
					}
					start = 0;
				}
			}

			// Reaching the frame's right edge returns the bytes counted so far.
			return totalx;
		}

		/// <summary>
		/// Map a rectangle of data onto a memory bitmap buffer You can call any CADRG
		/// frame by fileindex number in configuration file Longitude (East/West)
		/// indexes are dispersed by 64+1 pixel <see cref="FrameBlockInfo"/>
		/// </summary>
		/// <param name="_frmIndex">
		/// Index of a frame
		/// </param>
		/// <param name="_buffer">
		/// Allocated memory bitmap buffer
		/// </param>
		/// <param name="_bwidth">
		/// Bitmap witdh
		/// </param>
		/// <param name="_bhidth">
		/// Bitmap height
		/// </param>
		/// <param name="_left">
		/// Start X position of filling
		/// </param>
		/// <param name="_top">
		/// Start Y position of filling
		/// </param>
		/// <param name="_lineStart">
		/// Frame start line to draw
		/// </param>
		/// <param name="_lineCount">
		/// Number of lines to draw
		/// </param>
		/// <param name="_pixStart">
		/// Frame start pixel position to draw
		/// </param>
		/// <param name="_pixCount">
		/// Number of pixels to draw
		/// </param>
		/// <param name="_scale_y">
		/// Y scale
		/// </param>
		/// <param name="_scale_x">
		/// X scale
		/// </param>
		/// <returns>
		/// bitmap size after filling operation
		/// </returns>
		public System.Drawing.Point FillFrameBlockARGB(int _frmIndex, int[] _buffer, int _bwidth, int _bhidth,
			int _left, int _top, int _lineStart, int _lineCount, int _pixStart, int _pixCount,
			float _scale_y, float _scale_x)
		{
			System.Drawing.Point result = new System.Drawing.Point(0, 0);
			int i, j, n;
			int locx, bpix, start_x;
			int pix, pixd, xi, exi, frameend;
			int yi;
			float scalepixw, scaleliney;
			float wx, wy;

			// These are the source steps per output pixel and per output row. For example,
			// _scale_x = 0.5 gives scalepixw = 2, so every other source pixel is visited.
			scalepixw = (float)(1.0 / _scale_x);
			scaleliney = (float)(1.0 / _scale_y);
			yi = _lineStart;
			wy = yi;
			pix = _pixStart;
			// An invalid start pixel or a zero count returns (0, 0).
			if ((pix < 0) || (pix >= 1536))
				return result;
			if (_pixCount == 0)
				return result;

			// Each pass fills one destination row. The loop stops when the source line passes 1535
			// or when the bitmap height below _top is filled; yi advances by scaleliney and is
			// truncated.
			while (yi < 1536)
			{
				// bpix is this row's first destination pixel. start_x equals the start of the next
				// destination row, so writes never wrap into it.
				bpix = (_top + result.Y) * _bwidth + _left;
				locx = bpix;
				wx = _pixStart;
				pix = _pixStart;
				start_x = bpix + _bwidth - _left;
				// frameend limits the source pixels to _pixStart + _pixCount.
				frameend = _pixStart + _pixCount;

				// Source pixels are walked in the frame's layout: 6 subframe columns of 256
				// pixels, each made of 64 groups of 4.
				for (i = pix / 256; i <= 5; i++)
				{
					// If pix has already moved past column i, the column is skipped; if pix is
					// behind it, wx is stepped until pix reaches column i.
					if (pix / 256 != i)
					{
						if (pix / 256 > 5)
							break;

						// border jump
						if (pix / 256 > i)
							continue;

						while (pix / 256 < i)
						{
							wx += scalepixw;
							pix = (int)LorlaRel.RTL.__Global.RoundS(wx);
						}
					}

					pixd = (i + 1) * 256;
					if (pixd > frameend)
						pixd = frameend;

					n = 0;
					while ((pix < pixd) && (n <= 63))
					{
						pixd = (i + 1) * 256;
						if (pixd > frameend)
							pixd = frameend;

						if (pix / 256 != i)
							break;

						j = 0;
						// exi is the end of group n. xi runs over its 4 source pixels, and only
						// those at or after pix are emitted.
						exi = i * 256 + (n + 1) * 4;
						while ((pix < exi) && (j <= 3))
						{
							xi = i * 256 + n * 4 + j;
							if (xi >= pix)
							{
								if (locx >= start_x)
									break;

								// Writing past the end of _buffer ends the call and returns the
								// size reached so far.
								if (locx >= (_buffer != null ? _buffer.Length : 0))
									return result;

								// Each emitted pixel receives the fixed ARGB constant below.
								_buffer[locx] = unchecked((int)0xFFA52A2A);
								locx++;

								if (locx >= start_x)
									break;

								// After a write, the source position advances by scalepixw and is
								// rounded. With scalepixw = 2, the source pixels emitted are 0, 2,
								// 4, and so on.
								wx += scalepixw;
								pix = (int)LorlaRel.RTL.__Global.RoundS(wx);
								if (pix >= 1536)
									break;
							}
							j++;
						}
						n++;
					}
				}

				wy += scaleliney;
				yi = (int)LorlaRel.RTL.__Global.TruncS(wy);
				result.Y = result.Y + 1;

				// result.X keeps the widest row written so far, and result.Y counts rows.
				if (locx - bpix > result.X)
					result.X = locx - bpix;

				if (result.Y >= _bhidth - _top)
					break;
			}

			return result;
		}

		/// <summary>
		/// 0 for CADRG and 1 for CIB, as set by the most recent TOC or frame read.
		/// </summary>
		public byte ProductType
		{
			get { return productTypeId; }
		}

		/// <summary>
		/// Components of the transparent key color that GetFrameRowRGB writes for transparent
		/// pixels.
		/// </summary>
		public byte TransparentRed
		{
			get { return transpRed; }
		}

		public byte TransparentBlue
		{
			get { return transpBlue; }
		}

		public byte TransparentGreen
		{
			get { return transpGreen; }
		}

		/// <summary>
		/// After assigning a new callback, calling DoReload rebuilds the frame list from it.
		/// </summary>
		public DRAROVEL_FileCADRG_ReadFrameEvent ReadFrameEvent 
		{
			get { return readFrameEvent; }
			set { readFrameEvent = value; }
		}
		#endregion

		/// <summary>
		/// Sets a sublayer's extent and frame counts from its group and appends the group's frames
		/// to the decoder's list. The first frame is the pivot. A later frame whose NE latitude is
		/// above the last one seen raises the north edge and the NS count; otherwise, a frame
		/// further east raises the east edge and the EW count.
		/// </summary>
		internal static void buildSublayer(ref TFramesGroup _group)
		{

			DRAROVEL_FileCADRG_SimpleFrame lPivot;
			DRAROVEL_FileCADRG_SimpleFrame lNext;
			double dx, dy;
			Int32 i;
			double lastLongitude;
			double lastLatitude;

			// flist[0] must exist; openFromFrameEvent calls this only for a group whose list is
			// non-empty.
			lPivot = (DRAROVEL_FileCADRG_SimpleFrame)(_group.flist[0]);
			_group.slayer.SWLowerLeftLatitude = lPivot.SWLowerLeftLatitude;
			_group.slayer.SWLowerLeftLongitude = lPivot.SWLowerLeftLongitude;
			_group.slayer.NEUpperRightLatitude = lPivot.NEUpperRightLatitude;
			lastLatitude = lPivot.NEUpperRightLatitude;
			_group.slayer.NEUpperRightLongitude = lPivot.NEUpperRightLongitude;
			lastLongitude = lPivot.NEUpperRightLongitude;
			_group.slayer.NumberOfFramesNS = 1;
			_group.slayer.NumberOfFramesEW = 1;
			if (_group.flist.Count > 1)
			{
				for (i = 1; i <= (_group.flist.Count - 1); i++)
				{
					lNext = (DRAROVEL_FileCADRG_SimpleFrame)(_group.flist[i]);
					if (lastLatitude < lNext.NEUpperRightLatitude)
					{
						if (_group.slayer.NEUpperRightLatitude < lNext.NEUpperRightLatitude)
						{
							_group.slayer.NEUpperRightLatitude = lNext.NEUpperRightLatitude;
							_group.slayer.NumberOfFramesNS++;
						}

						// Moving to a new row resets lastLongitude to the pivot's east edge, so
						// eastward growth is tested again from the first column.
						lastLongitude = lPivot.NEUpperRightLongitude;
						lastLatitude = lNext.NEUpperRightLatitude;
					}
					else
					if ((lastLongitude < lNext.NEUpperRightLongitude)
						  && (_group.slayer.NEUpperRightLongitude < lNext.NEUpperRightLongitude)
					   )
					{
						_group.slayer.NEUpperRightLongitude = lNext.NEUpperRightLongitude;
						_group.slayer.NumberOfFramesEW++;
					}
				}
			}

			// Resolution is the pivot's extent over 1536 pixels (6 subframes of 256). A frame
			// 0.25° wide gives about 0.000163° per pixel.
			dx = lPivot.NEUpperRightLongitude - lPivot.SWLowerLeftLongitude;
			dy = lPivot.NEUpperRightLatitude - lPivot.SWLowerLeftLatitude;
			_group.slayer.NSVerticalResolution = dy / 1536;
			_group.slayer.EWHorizontalResolution = dx / 1536;
			_group.slayer.LatitudeVerticalInterval = _group.slayer.NSVerticalResolution;
			_group.slayer.LongitudeHorizontalInterval = _group.slayer.EWHorizontalResolution;
			// Frame indexes are global positions in BDSimpleFramesList. If it already holds 10
			// frames and the group has 4, the sublayer covers 10..13, and readListFrame later
			// receives these as fileindex.
			_group.slayer.FrameStartIndex = _group.Decoder.BDSimpleFramesList.Count;
			_group.slayer.FrameStopIndex = _group.slayer.FrameStartIndex + _group.flist.Count - 1;
			_group.slayer.MapCADRG = _group.Map;
			for (i = 0; i <= (_group.flist.Count - 1); i++)
			{
				_group.Decoder.BDSimpleFramesList.Add(_group.flist[i]);
			}
		}

		/// <summary>
		/// Working state for one group in openFromFrameEvent. It is passed by ref so buildSublayer
		/// sees the same slayer, list and map.
		/// </summary>
		internal struct TFramesGroup
		{
			public TListEx flist;
			public DRAROVEL_FileCADRG_Sublayer slayer;
			public DRAROVEL_FileCADRGDecoder Decoder;
			public DRAROVEL_FileCADRG_Map Map;
		}
	}

	#endregion
}
