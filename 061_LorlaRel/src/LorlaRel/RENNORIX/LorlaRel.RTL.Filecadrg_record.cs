using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX {

	/// <summary>
	/// CADRG format BoundaryLocation Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_BoundaryLocationRec {
		/// <summary>
		/// The byte offset of the Boundary Rectangle Table from the beginning of the TOC file.
		/// </summary>
		public uint TableOffset;

		/// <summary>
		/// The number of records in the Boundary Rectangle Table.
		/// </summary>
		public ushort NumberOfRecords;

		/// <summary>
		/// The number of bytes per record in the Boundary Rectangle.
		/// </summary>
		public ushort RecordLength;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int cnt = 0;
			// This record is 8 bytes: a 4-byte offset and two 2-byte counts, in this order.
			cnt += _stream.ReadCardinal(ref TableOffset, 4);
			cnt += _stream.ReadWord(ref NumberOfRecords, 2);
			cnt += _stream.ReadWord(ref RecordLength, 2);

			return cnt;
		}
	}

	/// <summary>
	/// CADRG format FrameLocation Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_FrameLocationRec {
		/// <summary>
		/// The highest security classification for frame files that contain tiles
		/// that fall within this boundary rectangle.
		/// </summary>
		public byte HighestSecurityClassification;

		/// <summary>
		/// The byte offset of the Frame File Index Table for the boundary rectangle from
		/// the beginning of the TOC file.
		/// </summary>
		public uint TableOffset;

		/// <summary>
		/// The maximum number of records in the Frame File Index Table for the boundary rectangle.
		/// </summary>
		public uint NumberOfFrameFileRecords;

		/// <summary>
		/// The maximum number of frame file pathname records in the Pathname Record Table
		/// for the boundary rectangle.
		/// </summary>
		public ushort NumberOfpathNameRecords;

		/// <summary>
		/// The number of bytes in the Frame File Index Table for the boundary rectangle.
		/// </summary>
		public ushort FrameFileRecordLength;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int cnt = 0;
			// This record is 13 bytes. The one-byte classification comes first, and the order must
			// match the file.
			cnt += _stream.ReadByte(ref HighestSecurityClassification, 1);
			cnt += _stream.ReadCardinal(ref TableOffset, 4);
			cnt += _stream.ReadCardinal(ref NumberOfFrameFileRecords, 4);
			cnt += _stream.ReadWord(ref NumberOfpathNameRecords, 2);
			cnt += _stream.ReadWord(ref FrameFileRecordLength, 2);

			return cnt;
		}

	}

	/// <summary>
	/// CADRG format FrameFileIndex Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_FrameFileIndexRec {
		/// <summary>
		/// A number ranging between zero and the total number of Frame File Table Records minus
		/// one for the Boundary Rectangle Table Record being searched.
		/// </summary>
		public ushort BoundaryRectangleNumber;

		/// <summary>
		/// A number ranging between of zero and the number of rows within the Frame
		/// Location Matrix within the Boundary Rectangle, which is referenced by the
		/// Boundary Rectangle Number minus one.
		/// </summary>
		public ushort FrameLocationRowNumber;

		/// <summary>
		/// A number ranging between 0 and the number of columns within the Frame Location
		/// Matrix within the Boundary Rectangle being referenced by the Boundary Rectangle
		/// Number, minus one.
		/// </summary>
		public ushort FrameLocationColumnNumber;

		/// <summary>
		/// The pathname record is the offset (in bytes from the beginning of the first
		/// pathname record) of specified frame file pathname record.
		/// </summary>
		public uint PathnameRecordOffset;

		/// <summary>
		/// The name of the frame file to which this pathname describes the location.
		/// </summary>
		public string FrameFileName;

		/// <summary>
		/// A character string describing the geographic location of the frame.
		/// </summary>
		public string GeographicLocation;

		/// <summary>
		/// The security classification of the frame relative to other frame files located in
		/// the same directory. This field will be unset if the frame and its parent directory
		/// shared the same security classification
		/// </summary>
		public byte FrameFileSecurityClassification;

		/// <summary>
		/// A code of up to two characters of the country originating or owning the information.
		/// </summary>
		public string FrameFileSecurityCountryCode;

		/// <summary>
		/// A code of up to two characters denoting any release limitation or marking.
		/// The classifying country strictly controls the units of the possible codes.
		/// </summary>
		public string FrameFileSecurityReleaseMarking;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int cnt = 0;
			// The fixed-width text fields are read into byte buffers and then converted to
			// strings. The whole record is 2+2+2+4+12+6+1+2+2, which is 33 bytes.
			var _ffname = new byte[12];
			var _location = new byte[6];
			var _cc = new byte[2];
			var _rmk = new byte[2];

			cnt += _stream.ReadWord(ref BoundaryRectangleNumber, 2);
			cnt += _stream.ReadWord(ref FrameLocationRowNumber, 2);
			cnt += _stream.ReadWord(ref FrameLocationColumnNumber, 2);
			cnt += _stream.ReadCardinal(ref PathnameRecordOffset, 4);
			cnt += _stream.Read(_ffname, 12);
			cnt += _stream.Read(_location, 6);
			cnt += _stream.ReadByte(ref FrameFileSecurityClassification, 1);
			cnt += _stream.Read(_cc, 2);
			cnt += _stream.Read(_rmk, 2);

			// The strings are converted only after all the reads, so the byte count returned
			// covers the full record.
			FrameFileName = LorlaRel.RTL.__Global.ConvertAnsiString(_ffname);
			GeographicLocation = LorlaRel.RTL.__Global.ConvertAnsiString(_location);
			FrameFileSecurityCountryCode = LorlaRel.RTL.__Global.ConvertAnsiString(_cc);
			FrameFileSecurityReleaseMarking = LorlaRel.RTL.__Global.ConvertAnsiString(_rmk);

			return cnt;
		}

	}

	/// <summary>
	/// CADRG format BoundaryRectangle Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_BoundaryRectangleRec {
		/// <summary>
		/// Up to five characters that uniquely identify the manner in which the frame is encoded.
		/// </summary>
		public byte[] ProductDataType;

		/// <summary>
		/// Up to five characters that indicate the compression ratio for the imagery.
		/// </summary>
		public byte[] CompressionRatio;

		/// <summary>
		/// Twelve characters that indicate the scale of compiled data from which the CADRG
		/// file was derived (in the format 1:XXXXXXX).
		/// </summary>
		public byte[] ScaleOrResolution;

		/// <summary>
		/// The zone in which the data resides.
		/// </summary>
		public byte Zone;

		/// <summary>
		/// Up to five characters that indicate the agency that produced the data.
		/// </summary>
		public byte[] Producer;

		/// <summary>
		/// (Boundary upper left latitude), the latitude of the upper left corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NWUpperLeftLatitude;

		/// <summary>
		/// (Boundary upper left longitude), the longitude of the upper left corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NWUpperLeftLongitude;

		/// <summary>
		/// (Boundary lower left latitude), the latitude of the lower left corner of the boundary rectangle in
		/// decimal degrees.
		/// </summary>
		public double SWLowerLeftLatitude;

		/// <summary>
		/// (Boundary lower left longitude), the longitude of the lower left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SWLowerLeftLongitude;

		/// <summary>
		/// (Boundary upper right latitude), the latitude of the upper right corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double NEUpperRightLatitude;

		/// <summary>
		/// (Boundary upper right longitude), the longitude of the upper right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NEUpperRightLongitude;

		/// <summary>
		/// (Boundary lower right latitude), the latitude of the lower right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double SELowerRightLatitude;

		/// <summary>
		/// Boundary lower right longitude), the longitude of the lower right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double SELowerRightLongitude;

		/// <summary>
		/// North-south vertical resolution of the data in normalized dots per inch.
		/// </summary>
		public double NSVerticalResolution;

		/// <summary>
		/// East-west horizontal resolution of the data in normalized dots per inch.
		/// </summary>
		public double EWHorizontalResolution;

		/// <summary>
		/// North-south decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LatitudeVerticalInterval;

		/// <summary>
		/// East-west decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LongitudeHorizontalInterval;

		/// <summary>
		/// Maximum number of tile rows in a boundary rectangle.
		/// (Same for all zones for the same producer.)
		/// </summary>
		public uint NumberOfFramesNS;

		/// <summary>
		/// Maximum number of tile columns in a boundary rectangle.
		/// (Same for all zones for the same producer).
		/// </summary>
		public uint NumberOfFramesEW;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			var cnt = 0;
			// The buffers are resized to the exact field widths before reading, so a record can be
			// reused or start with null arrays.
			Array.Resize( ref ProductDataType, 5 );
			Array.Resize( ref CompressionRatio, 5 );
			Array.Resize( ref ScaleOrResolution, 12 );
			Array.Resize( ref Producer, 5 );

			// The fields are read in file order. The record is 5+5+12+1+5 bytes, plus 12 doubles
			// at 8 bytes and two 4-byte counts, which is 132 bytes.
			cnt += _stream.Read( ProductDataType, 5 );
			cnt += _stream.Read( CompressionRatio, 5 );
			cnt += _stream.Read( ScaleOrResolution, 12 );
			cnt += _stream.ReadByte( ref Zone, 1 );
			cnt += _stream.Read( Producer, 5 );
			cnt += _stream.ReadDouble(ref NWUpperLeftLatitude, 8);
			cnt += _stream.ReadDouble(ref NWUpperLeftLongitude, 8);
			cnt += _stream.ReadDouble(ref SWLowerLeftLatitude, 8);
			cnt += _stream.ReadDouble(ref SWLowerLeftLongitude, 8);
			cnt += _stream.ReadDouble(ref NEUpperRightLatitude, 8);
			cnt += _stream.ReadDouble(ref NEUpperRightLongitude, 8);
			cnt += _stream.ReadDouble(ref SELowerRightLatitude, 8);
			cnt += _stream.ReadDouble(ref SELowerRightLongitude, 8);
			cnt += _stream.ReadDouble(ref NSVerticalResolution, 8);
			cnt += _stream.ReadDouble(ref EWHorizontalResolution, 8);
			cnt += _stream.ReadDouble(ref LatitudeVerticalInterval, 8);
			cnt += _stream.ReadDouble(ref LongitudeHorizontalInterval, 8);
			cnt += _stream.ReadCardinal(ref NumberOfFramesNS, 4);
			cnt += _stream.ReadCardinal(ref NumberOfFramesEW, 4);

			return cnt;
		}

	}
	/// <summary>
	/// CADRG format Map structure.
	/// </summary>
	public class DRAROVEL_FileCADRG_Map {
		/// <summary>
		/// Scale value.
		/// </summary>
		public int Scale;

		/// <summary>
		/// Product name value.
		/// </summary>
		public string ProductName;

		/// <summary>
		/// Product name id compiled from individual letters values.
		/// </summary>
		public int ProductNameId;

		/// <summary>
		/// Series code value.
		/// </summary>
		public string SeriesCode;

		/// <summary>
		/// Series code id compiled from individual letters values.
		/// </summary>
		public int SeriesCodeId;

		/// <summary>
		/// True if enabled.
		/// </summary>
		public bool Enabled;
	}

	/// <summary>
	/// CADRG format MapSeries structure.
	/// </summary>
	public class DRAROVEL_FileCADRG_MapSeries : DRAROVEL_ObjectDisposable {
        /// <summary>
        /// List of maps.
        /// </summary>
        internal LorlaRel.RTL.TObjectList< object > _items;
		/// <inheritdoc />
		protected internal override void doDestroy() {
			// Freeing the list goes through a local for the ref call, and the field is set from
			// the result.
			object items = _items;
			LorlaRel.RTL.__Global.FreeObject( ref items );
			_items = (LorlaRel.RTL.TObjectList< object >)items;
			base.doDestroy();
		}

		/// <summary>
		/// Initialize the MapSeries object.
		/// </summary>
		public DRAROVEL_FileCADRG_MapSeries(
		) {
			// The list is created empty and owned by this series; doDestroy frees it.
			_items = new LorlaRel.RTL.TObjectList< object >();
		}

		/// <summary>
		/// Return series_code_id from series_code value.
		/// </summary>
		/// <param name="_s">list od characters</param>
		/// <returns>long code</returns>
		public int GetSeriesCodeId(
		   string _s
	   ) {
			string trimmed = LorlaRel.RTL.__Global.Trim( _s );
			// The length is taken from the trimmed string, but the characters are indexed from the
			// untrimmed argument.
			switch ( trimmed != null ? trimmed.Length : 0 ) {
				case 0: return 0;
				// An empty or null code gives 0. Earlier letters give larger ids. Example: "A"
				// gives 100 * (91 - 65) = 2600, and "CG" gives 100 * 24 + 19 = 2419.
				case 1: return 100 * ( Convert.ToInt32( 'Z' ) + 1 - _s[ 0 ] ) ;
				default: return 100 * ( Convert.ToInt32( 'Z' ) + 1 - _s[ 0 ] )
								+ Convert.ToInt32( 'Z' ) - _s[ 1 ] ;
			}
		}

		/// <summary>
		/// Add Map as unique one.
		/// </summary>
		/// <param name="_mc">Map</param>
		/// <returns>Map</returns>
		public DRAROVEL_FileCADRG_Map AddUniqueMap(
		   DRAROVEL_FileCADRG_Map _mc
	   ) {
			// The list is kept sorted by Scale descending, then by SeriesCodeId descending. An
			// entry with the same scale and id is returned as it is, and no copy is added.
			int i;
			DRAROVEL_FileCADRG_Map MC;

			if ( _items.Count == 0 ) {
				// The list always stores a copy, so later changes to the argument do not reach the
				// stored item.
				MC = copyMap( _mc );
				_items.Add( MC );
			} else {
				for ( i = 0; i <= _items.Count - 1; i++ ) {
					if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).Scale == _mc.Scale ) {
						if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId == _mc.SeriesCodeId ) {
							MC = _items[ i ] as DRAROVEL_FileCADRG_Map;
							return MC;
						} else if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId < _mc.SeriesCodeId ) {
							MC = copyMap( _mc );
							_items.Insert( i, MC );

							return MC;
						}
					} else if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).Scale < _mc.Scale ) {
						// A larger scale goes in front of the first item with a smaller scale,
						// which keeps the scales descending.
						MC = copyMap( _mc );
						_items.Insert( i, MC );
						return MC;
					}
				}

				// This is reached when every existing item sorts before the new one, so the copy
				// goes at the end.
				MC = copyMap( _mc );
				_items.Add( MC );
			}

			return MC;
		}

		/// <summary>
		/// Checks if Map exists in series.
		/// </summary>
		/// <param name="_mc">Map</param>
		/// <returns>true if exists</returns>
		public bool InSeries(
		   DRAROVEL_FileCADRG_Map _mc
	   ) {
			// Matching is by Scale and by the SeriesCode string, not the id. An item at the same
			// scale with an empty series code matches any series.
			int i;
			bool Result = false;

			for ( i = 0; i <= _items.Count - 1; i++ ) {
				if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).Scale == _mc.Scale ) {
					if ( !LorlaRel.RTL.__Global.IsStringEmpty( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).SeriesCode ) ) {
						if ( ( _items[ i ] as DRAROVEL_FileCADRG_Map ).SeriesCode == _mc.SeriesCode ) {
							Result = true;
							break;    //===>
						}
					} else {
						Result = true;
						break;    //===>
					}
				}
			}

			return Result;
		}


		/// <summary>
		/// Add each Map from _mcs as unique one.
		/// </summary>
		/// <param name="_mcs">Map Series</param>
		public void AddUniqueMapSeries(
		   DRAROVEL_FileCADRG_MapSeries _mcs
		) {
			// This assumes both lists follow the AddUniqueMap order. start only moves forward, so
			// each incoming map is searched from after the last match or insertion.
			MapPair mc = default( MapPair );
			int j, k, start;

			if ( _items.Count == 0 ) {
				// If this list is empty, every incoming map is copied in the incoming order.
				for ( j = 0; j <= _mcs._items.Count - 1; j++ ) {
					mc.mci = _mcs._items[ j ] as DRAROVEL_FileCADRG_Map;
					copyMapPair( ref mc );
					_items.Add( mc.mcc );
				}

				return;
			}

			start = 0;
			for ( j = 0; j <= _mcs._items.Count - 1; j++ ) {
				mc.mci = _mcs._items[ j ] as DRAROVEL_FileCADRG_Map;
				for ( k = start; k <= _items.Count - 1; k++ ) {
					if ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale == mc.mci.Scale ) {
						if ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId == mc.mci.SeriesCodeId ) {
							// An equal scale and id means the map is already present and nothing
							// is added.
							start = k + 1;
							break;
						} else if ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId < mc.mci.SeriesCodeId ) {
							copyMapPair( ref mc );
							// In this branch start is not advanced, so the next map is searched
							// again from the same position.
							_items.Insert( k, mc.mcc );
							break;
						} else if ( k == _items.Count - 1 ) {
							copyMapPair( ref mc );
							_items.Add( mc.mcc );
							start = k + 1;
							break;
						}
					} else if ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale < mc.mci.Scale ) {
						copyMapPair( ref mc );
						_items.Insert( k, mc.mcc );
						start = k + 1;
						break;
					}
				}

				// After the search, if the incoming scale is below the last item's scale, or equal
				// to it with a lower series id, the map sorts after everything and is appended.
				// This can run even when the loop above has already placed it.
				k = _items.Count - 1;
				if ( ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale > mc.mci.Scale ) ||
					 ( ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale == mc.mci.Scale ) &&
					   ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId > mc.mci.SeriesCodeId ) ) ) {
					copyMapPair( ref mc );
					_items.Add( mc.mcc );
					start = k + 1;
				}
			}
		}

		/// <summary>
		/// Copy the Enabled flag from each matching Map in _mcs.
		/// </summary>
		/// <param name="_mcs">Map Series</param>
		public void SynchronizeEnabled(
		   DRAROVEL_FileCADRG_MapSeries _mcs
		) {
			// There is nothing to update when this list is empty. Maps in _mcs with no match are
			// ignored.
			if ( _items.Count == 0 ) {
				return;
			}

		   int j, k;
			int start = 0;
			DRAROVEL_FileCADRG_Map Help;

			for ( j = 0; j <= _mcs._items.Count - 1; j++ ) {
				Help = _mcs._items[ j ] as DRAROVEL_FileCADRG_Map;
				for ( k = start; k <= _items.Count - 1; k++ ) {
					// The list is sorted by scale descending, so once an item has a smaller scale
					// no later item can match.
					if ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale < Help.Scale ) {
						break;
					}

					if ( ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).Scale == Help.Scale ) &&
						 ( ( _items[ k ] as DRAROVEL_FileCADRG_Map ).SeriesCodeId == Help.SeriesCodeId ) ) {
						// Only the Enabled flag is copied. start moves past the match, because
						// both lists are assumed sorted in the same order.
						start = k + 1;
						( _items[ k ] as DRAROVEL_FileCADRG_Map ).Enabled = Help.Enabled;
						break;
					}
				}
			}
		}


        #region Properties
        /// <summary>
        /// List of maps.
        /// </summary>
        public LorlaRel.RTL.TObjectList<object> Items
		{
			get {
				return _items;
			}
		}
		#endregion

		/// <summary>
		/// This returns a new instance with all six fields copied. The list never shares an
		/// instance with the caller.
		/// </summary>
		internal static DRAROVEL_FileCADRG_Map copyMap(
		 DRAROVEL_FileCADRG_Map _mc
		) {
			DRAROVEL_FileCADRG_Map MC = new DRAROVEL_FileCADRG_Map();
			MC.Scale = _mc.Scale;
			MC.ProductNameId = _mc.ProductNameId;
			MC.ProductName = _mc.ProductName;
			MC.SeriesCode = _mc.SeriesCode;
			MC.SeriesCodeId = _mc.SeriesCodeId;
			MC.Enabled = _mc.Enabled;

			return MC;
		}

		internal static void copyMapPair(
		 ref MapPair _mc
		) {
			// mci is the incoming map and mcc is the new copy that gets stored. A new mcc is
			// created on every call.
			_mc.mcc = new DRAROVEL_FileCADRG_Map();
			_mc.mcc.Scale = _mc.mci.Scale;
			_mc.mcc.ProductNameId = _mc.mci.ProductNameId;
			_mc.mcc.ProductName = _mc.mci.ProductName;
			_mc.mcc.SeriesCode = _mc.mci.SeriesCode;
			_mc.mcc.SeriesCodeId = _mc.mci.SeriesCodeId;
			_mc.mcc.Enabled = _mc.mci.Enabled;
		}

        #region Nested classes
        /// <summary>
        /// This pairs the source map with its copy, so copyMapPair can fill both through one ref
        /// argument.
        /// </summary>
        internal struct MapPair {
			public DRAROVEL_FileCADRG_Map mcc, mci;
		}
		#endregion
	}
	/// <summary>
	/// CADRG format SimpleFrame structure.
	/// </summary>
	public class DRAROVEL_FileCADRG_SimpleFrame {
		/// <summary>
		/// Path value.
		/// </summary>
		public string Path;

		/// <summary>
		/// SeriesCode value.
		/// </summary>
		public string SeriesCode;

		/// <summary>
		/// ProductName value.
		/// </summary>
		public string ProductName;

		/// <summary>
		/// Scale value.
		/// </summary>
		public int Scale;

		/// <summary>
		/// (Boundary lower left latitude), the latitude of the lower left corner of the boundary rectangle in
		/// decimal degrees.
		/// </summary>
		public double SWLowerLeftLatitude;

		/// <summary>
		/// (Boundary lower left longitude), the longitude of the lower left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SWLowerLeftLongitude;

		/// <summary>
		/// (Boundary upper right latitude), the latitude of the upper right corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double NEUpperRightLatitude;

		/// <summary>
		/// (Boundary upper right longitude), the longitude of the upper right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NEUpperRightLongitude;

		/// <summary>
		/// TRUE if Available.
		/// </summary>
		public bool Available;
	}
	/// <summary>
	/// DRAROVEL_FileCADRG_Sublayer class.
	/// </summary>
	public class DRAROVEL_FileCADRG_Sublayer {
		/// <summary>
		/// (Boundary lower left latitude), the latitude of the lower left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SWLowerLeftLatitude;

		/// <summary>
		/// (Boundary lower left longitude), the longitude of the lower left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SWLowerLeftLongitude;

		/// <summary>
		/// (Boundary upper right latitude), the latitude of the upper right corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double NEUpperRightLatitude;

		/// <summary>
		/// (Boundary upper right longitude), the longitude of the upper right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NEUpperRightLongitude;

		/// <summary>
		/// North-south vertical resolution of the data in normalized dots per inch.
		/// </summary>
		public double NSVerticalResolution;

		/// <summary>
		/// East-west horizontal resolution of the data in normalized dots per inch.
		/// </summary>
		public double EWHorizontalResolution;

		/// <summary>
		/// North-south decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LatitudeVerticalInterval;

		/// <summary>
		/// East-west decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LongitudeHorizontalInterval;

		/// <summary>
		/// Maximum number of tile rows in a boundary rectangle.
		/// (Same for all zones for the same producer.)
		/// </summary>
		public int NumberOfFramesNS;

		/// <summary>
		/// Maximum number of tile columns in a boundary rectangle.
		/// (Same for all zones for the same producer.)
		/// </summary>
		public int NumberOfFramesEW;

		/// <summary>
		/// Frame start index.
		/// </summary>
		public int FrameStartIndex;

		/// <summary>
		/// Frame stop index.
		/// </summary>
		public int FrameStopIndex;

		/// <summary>
		/// Map scale and name.
		/// </summary>
		public DRAROVEL_FileCADRG_Map MapCADRG;
	}

	/// <summary>
	/// CADRG Header Section data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_HeaderRec {
		/// <summary>
		/// A flag indicating byte-order of data.
		/// </summary>
		public byte Endian;

		/// <summary>
		/// Number of bytes in this header section
		/// </summary>
		public ushort HeaderSectionLength;

		/// <summary>
		/// A character string indicating the filename.
		/// </summary>
		public byte[] FileName;

		/// <summary>
		/// A numeric value indicating the use restrictions for the information contained within the product.
		/// </summary>
		public byte NRU;

		/// <summary>
		/// The number ('ISO 14824') that defines NIMA CADRG format.
		/// </summary>
		public byte[] StandardNumber;

		/// <summary>
		/// A string (YYYYMMDD) that indicates the date on which this standard is put into effect by the US Government.
		/// </summary>
		public byte[] StandardDate;

		/// <summary>
		/// The highest security classification within the CADRG product.
		/// </summary>
		public byte SecurityClassification;

		/// <summary>
		/// Country code as defined in FIPS PUB 10-4.
		/// </summary>
		public byte[] SecurityCountryCode;

		/// <summary>
		/// Security Release Marking, (13446 ENTER reference e.g. for NATO).
		/// </summary>
		public byte[] SecurityReleaseMarking;

		/// <summary>
		/// Physical offset of fist byte in file.
		/// </summary>
		public uint LocationPhysical;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read( DRAROVEL_Stream _stream ){
			// Buffers are allocated only when null, so existing arrays are reused and no length
			// check is made on them. A preset array shorter than the field width would fail in
			// Read.
			if( FileName == null ){
				Array.Resize( ref FileName, 12 );
			}

			if( StandardNumber == null ){
				Array.Resize( ref StandardNumber, 15 );
			}

			if( StandardDate == null ){
				Array.Resize( ref StandardDate, 8 );
			}


			if( SecurityCountryCode == null ){
				Array.Resize( ref SecurityCountryCode, 2 );
			}

			if( SecurityReleaseMarking == null ){
				Array.Resize( ref SecurityReleaseMarking, 2 );
			}

			int cnt = 0 ;
			// The header is 48 bytes in this field order. Endian is stored, but the reads below do
			// not consult it.
			cnt += _stream.ReadByte( ref Endian, 1 );
			cnt += _stream.ReadWord( ref HeaderSectionLength, 2 );
			cnt += _stream.Read( FileName, 12 );
			cnt += _stream.ReadByte( ref NRU, 1 );
			cnt += _stream.Read( StandardNumber, 15 );
			cnt += _stream.Read( StandardDate, 8 );
			cnt += _stream.ReadByte( ref SecurityClassification, 1 );
			cnt += _stream.Read( SecurityCountryCode, 2 );
			cnt += _stream.Read( SecurityReleaseMarking, 2 );
			cnt += _stream.ReadCardinal( ref LocationPhysical, 4 );

			return cnt ;
		}
	}

	/// <summary>
	/// CADRG Image Coverage Section data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_CoverageRec {
		/// <summary>
		/// (Boundary upper left latitude), the latitude of the upper left corner of the boundary rectangle in
		/// decimal degrees.
		/// </summary>
		public double NWUpperLeftLatitude;

		/// <summary>
		/// (Boundary upper left longitude), the longitude of the upper left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double NWUpperLeftLongitude;

		/// <summary>
		/// (Boundary lower left latitude), the latitude of the lower left corner of the boundary rectangle in
		/// decimal degrees.
		/// </summary>
		public double SWLowerLeftLatitude;

		/// <summary>
		/// (Boundary lower left longitude), the longitude of the lower left corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SWLowerLeftLongitude;

		/// <summary>
		/// (Boundary upper right latitude), the latitude of the upper right corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double NEUpperRightLatitude;

		/// <summary>
		/// (Boundary upper right longitude), the longitude of the upper right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double NEUpperRightLongitude;

		/// <summary>
		/// (Boundary lower right latitude), the latitude of the lower right corner of the boundary
		/// rectangle in decimal degrees.
		/// </summary>
		public double SELowerRightLatitude;

		/// <summary>
		/// Boundary lower right longitude), the longitude of the lower right corner of the boundary rectangle
		/// in decimal degrees.
		/// </summary>
		public double SELowerRightLongitude;

		/// <summary>
		/// North-south vertical resolution of the data in normalized dots per inch.
		/// </summary>
		public double NSVerticalResolution;

		/// <summary>
		/// East-west horizontal resolution of the data in normalized dots per inch.
		/// </summary>
		public double EWHorizontalResolution;

		/// <summary>
		/// North-south decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LatitudeVerticalInterval;

		/// <summary>
		/// East-west decimal degree interval of the subframe within the subframe map.
		/// </summary>
		public double LongitudeHorizontalInterval;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// There are twelve doubles, 96 bytes in all. The corners are read NW, SW, NE, SE, and
			// then the resolutions and intervals.
			i += _stream.ReadDouble( ref NWUpperLeftLatitude, 8 );
			i += _stream.ReadDouble( ref NWUpperLeftLongitude, 8 );
			i += _stream.ReadDouble( ref SWLowerLeftLatitude, 8 );
			i += _stream.ReadDouble( ref SWLowerLeftLongitude, 8 );
			i += _stream.ReadDouble( ref NEUpperRightLatitude, 8 );
			i += _stream.ReadDouble( ref NEUpperRightLongitude, 8 );
			i += _stream.ReadDouble( ref SELowerRightLatitude, 8 );
			i += _stream.ReadDouble( ref SELowerRightLongitude, 8 );
			i += _stream.ReadDouble( ref NSVerticalResolution, 8 );
			i += _stream.ReadDouble( ref EWHorizontalResolution, 8 );
			i += _stream.ReadDouble( ref LatitudeVerticalInterval, 8 );
			i += _stream.ReadDouble( ref LongitudeHorizontalInterval, 8 );
			return i ;
		}
	}

	/// <summary>
	/// CADRG format CompressionHeader Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_CompressionHeaderRec {
		/// <summary>
		/// This field identifies the form of compression used to reduce the total amount
		/// of storage necessary for the image data. This field is constrained to a
		/// single value to maintain commonality between NIMA product databases.
		/// </summary>
		public ushort CompressionAlgorithmId;

		/// <summary>
		/// The number of Compression Lookup Offset Records. This is the number of
		/// lookup tables for which there is a table in the file used to transform the
		/// input compressed image codes into the expanded form of data representation
		/// used in reproducing the image.
		/// </summary>
		public ushort NumberOfCompressionLookupOffsetRecords;

		/// <summary>
		/// The number of Compression Parameter Offset records (in this version this
		/// value is constrained at zero).
		/// </summary>
		public ushort NumberOfCompressionParameterOffsetRecords;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// This header is three 2-byte words, 6 bytes in all.
			i += _stream.ReadWord( ref CompressionAlgorithmId, 2 );
			i += _stream.ReadWord( ref NumberOfCompressionLookupOffsetRecords, 2 );
			i += _stream.ReadWord( ref NumberOfCompressionParameterOffsetRecords, 2 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format ImageDescriptionHeader Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ImageDescriptionHeaderRec {
		/// <summary>
		/// This number is used by the consuming program to identify conditions rendering the product
		/// to be unusable (value 1).
		/// Other values may be defined to report issues in the preparation of the data
		/// such as accuracy (GeoAccuracy) or reduced sampling.
		/// </summary>
		public ushort NumberOfSpectralGroups;

		/// <summary>
		/// The number of subframe mask index boundary rectangle tables.
		/// Typically this number matches the number of spectral groups.
		/// </summary>
		public ushort NumberOfSubframeTables;

		/// <summary>
		/// Indicates the number of spectral band index boundary rectangle tables.
		/// This numbner is typically the same as the number of spectral groups.
		/// </summary>
		public ushort NumberOfSpectralBandTables;

		/// <summary>
		/// 	Indicates the number of spectral bands per spectral group.
		/// </summary>
		public ushort NumberOfSpectralBandLinesPerImageRow;

		/// <summary>
		/// The maximum number of subframes per row of subframe on the Boundary Rectangle.
		/// </summary>
		public ushort NumberOfSubframesEastWestDirection;

		/// <summary>
		/// The maximum number of subframes per column of subframes in the Boundary Rectangle.
		/// </summary>
		public ushort NumberOfSubframesNorthSouthDirection;

		/// <summary>
		/// The maximum number of columns per output row in the image represented by this file.
		/// </summary>
		public uint NumberOfOutputColumnsPerSubframe;

		/// <summary>
		/// The maximum number of output rows expressed in this file.
		/// </summary>
		public uint NumberOfOutputRowsPerSubframe;

		/// <summary>
		/// If this image contains masked subframes this field will contain the offset in bytes
		/// of the first subframe mask index boundary rectangle table. This offset is relative
		/// to the beginning of the image data.
		/// </summary>
		public uint SubframeMaskTableOffset;

		/// <summary>
		/// If this image contains masked subframes this field will contain the offset
		/// in bytes of the first transparency mask index boundary rectangle table.
		/// This offset is relative to the beginning of the image data.
		/// </summary>
		public uint TransparencyMaskTableOffset;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// Six 2-byte words are followed by four 4-byte values, 28 bytes in all.
			i += _stream.ReadWord( ref NumberOfSpectralGroups, 2 );
			i += _stream.ReadWord( ref NumberOfSubframeTables, 2 );
			i += _stream.ReadWord( ref NumberOfSpectralBandTables, 2 );
			i += _stream.ReadWord( ref NumberOfSpectralBandLinesPerImageRow, 2 );
			i += _stream.ReadWord( ref NumberOfSubframesEastWestDirection, 2 );
			i += _stream.ReadWord( ref NumberOfSubframesNorthSouthDirection, 2 );
			i += _stream.ReadCardinal( ref NumberOfOutputColumnsPerSubframe, 4 );
			i += _stream.ReadCardinal( ref NumberOfOutputRowsPerSubframe, 4 );
			i += _stream.ReadCardinal( ref SubframeMaskTableOffset, 4 );
			i += _stream.ReadCardinal( ref TransparencyMaskTableOffset, 4 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format ImageDisplayParametersHeader Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ImageDisplayParametersHeaderRec {
		/// <summary>
		/// The number of rows in the image.
		/// </summary>
		public uint NumberOfImageRows;

		/// <summary>
		/// This is the number of entries per each row of the image.
		/// </summary>
		public uint NumberOfImageCodesPerRow;

		/// <summary>
		/// The number of bits that are used to represent the image code.
		/// When the number of bits per image code is not equal to a 8-bit byte,
		/// the transformation to the effective code word is specified in the lookup table offset record section.
		/// </summary>
		public byte ImageCodeBitLength;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// Two 4-byte counts and a one-byte bit length make 9 bytes in all.
			i += _stream.ReadCardinal( ref NumberOfImageRows, 4 );
			i += _stream.ReadCardinal( ref NumberOfImageCodesPerRow, 4 );
			i += _stream.ReadByte( ref ImageCodeBitLength, 1 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format CompressionLookup Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_CompressionLookupRecord {
		/// <summary>
		/// This field defines a unique identifier for the lookup table.
		/// </summary>
		public ushort LookupTableId;

		/// <summary>
		///This parameter identifies the number of entries in the lookup table when
		///it is non-zero otherwise the number of values is defined by the value in the
		/// NumberOfValues parameter.
		/// </summary>
		public uint NumberOfLookupRecords;

		/// <summary>
		/// This parameter defines the number of entries in each lookup record
		/// within the table defined by the LookupTableOffset parameter.
		/// </summary>
		public ushort NumberOfValues;

		/// <summary>
		/// This parameter specifies the number of bits used for each value represented
		/// in the lookup table entries. The number of values across a single record is
		/// defined by the NumberOfValues parameter.
		/// </summary>
		public ushort LookupValueBitLength;

		/// <summary>
		/// This parameter defines the byte offset to the lookup table used to transform
		/// the image codes within the code sequences into the value used to represent
		/// the information contained in the imagery.
		/// </summary>
		public uint LookupTableOffset;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read( DRAROVEL_Stream _stream ){
			int i = 0;
			// This record is 14 bytes, and the field widths alternate between 2 and 4 bytes in
			// this order.
			i += _stream.ReadWord( ref LookupTableId, 2 );
			i += _stream.ReadCardinal( ref NumberOfLookupRecords, 4 );
			i += _stream.ReadWord( ref NumberOfValues, 2 );
			i += _stream.ReadWord( ref LookupValueBitLength, 2 );
			i += _stream.ReadCardinal( ref LookupTableOffset, 4 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format ColorHeader Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ColorHeaderRec {
		/// <summary>
		/// This parameter specifies the number of color/gray scale (color) tables.
		/// </summary>
		public byte NumberOfColorOffsetRecords;

		/// <summary>
		/// This parameter specifies the number of color converter tables.
		/// </summary>
		public byte NumberOfColorConverterOffsetRecords;

		/// <summary>
		/// If present the name of the external color file is stored here.
		/// </summary>
		public byte[] ExternalColorFileName;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			i += _stream.ReadByte( ref NumberOfColorOffsetRecords, 1 );
			i += _stream.ReadByte( ref NumberOfColorConverterOffsetRecords, 1 );
			// ExternalColorFileName must already be a 12-byte array. A default-initialized struct
			// leaves it null, so the constructor has to run first.
			i += _stream.Read( ExternalColorFileName, 12 );
			return i;
		}

		/// <summary>
		/// Initialize the record.
		/// </summary>
		public DRAROVEL_FileCADRG_ColorHeaderRec() {
			// This allocates the 12-byte name buffer that Read fills in place.
			NumberOfColorOffsetRecords = 0;
			NumberOfColorConverterOffsetRecords = 0;
			ExternalColorFileName = new byte[ 12 ];
		}
	}

	/// <summary>
	/// CADRG format ColorMapHeader Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ColorMapHeaderRec {
		/// <summary>
		/// This parameter defines the location of the color offset records table relative
		/// to the beginning of the colorSubsection.Subsection. If the
		/// ColorMapOffsetTableOffset is set to zero, there are no color tables
		/// (no color info or external color files).
		/// </summary>
		public uint ColorMapOffsetTableOffset;

		/// <summary>
		/// This parameter defines the number of bytes used in each color table
		/// offset record.
		/// </summary>
		public ushort ColorOffsetRecordLength;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// A 4-byte offset and a 2-byte record length make 6 bytes in all.
			i += _stream.ReadCardinal( ref ColorMapOffsetTableOffset, 4 );
			i += _stream.ReadWord( ref ColorOffsetRecordLength, 2 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format ColorOffset Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ColorOffsetRec {
		/// <summary>
		/// This parameter stores the identifier of the color table.
		/// This value is unique within this ColorSubsection.subsection.
		/// </summary>
		public ushort ColorTableId;

		/// <summary>
		/// The parameter defines the number of entries in each color record (color
		/// data element) within the table defined by the ColorTableOffset parameter.
		/// </summary>
		public uint NumberOfColorRecords;

		/// <summary>
		/// This parameter defines the number of bytes for each color value within the
		/// color table.
		/// </summary>
		public byte ColorElementLength;

		/// <summary>
		/// This parameter specifies the bytes-per-record for the color histogram table.
		/// </summary>
		public ushort HistogramRecordLength;

		/// <summary>
		/// This parameter defines the byte offset relative to the beginning of the
		/// ColorSubsection.Subsection to the first byte of the color table. It will point
		/// just after the last byte of the offset table.
		/// </summary>
		public uint ColorTableOffset;

		/// <summary>
		/// This parameter defines the byte offset relative to the beginning of the
		/// ColorSubsection.Subsection to the first byte of the color histogram table
		/// (the Gamma table). It will point just after the last byte of the Color Table.
		/// </summary>
		public uint HistogramTableOffset;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// This record is 17 bytes. The one-byte element length sits between the 4-byte count
			// and the 2-byte histogram length.
			i += _stream.ReadWord( ref ColorTableId, 2 );
			i += _stream.ReadCardinal( ref NumberOfColorRecords, 4 );
			i += _stream.ReadByte( ref ColorElementLength, 1 );
			i += _stream.ReadWord( ref HistogramRecordLength, 2 );
			i += _stream.ReadCardinal( ref ColorTableOffset, 4 );
			i += _stream.ReadCardinal( ref HistogramTableOffset, 4 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format ColorConverter Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_ColorConverterHeaderRec {
		/// <summary>
		/// This parameter defines the location of the color converter offset table
		/// relative to the beginning of the color subsection file. If the
		/// ColorConverterOffsetTableOffset is set to zero, there are no images
		/// that utilize a color converter.
		/// </summary>
		public uint ColorConverterOffsetTableOffset;

		/// <summary>
		/// This parameter defines the length of the color converter offset records
		/// in bytes.
		/// </summary>
		public ushort ColorConverterOffsetRecordLength;

		/// <summary>
		/// This parameter defines the number of bytes in subsequent color converter
		/// records.
		/// </summary>
		public ushort ColorConverterRecordLength;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// A 4-byte offset and two 2-byte lengths make 8 bytes in all.
			i += _stream.ReadCardinal( ref ColorConverterOffsetTableOffset, 4 );
			i += _stream.ReadWord( ref ColorConverterOffsetRecordLength, 2 );
			i += _stream.ReadWord( ref ColorConverterRecordLength, 2 );
			return i;
		}
	}

	/// <summary>
	/// CADRG ColorTable RGBM Record data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_RGBMRec {
		/// <summary>
		/// Red component.
		/// </summary>
		public byte Red;

		/// <summary>
		/// Green component.
		/// </summary>
		public byte Green;

		/// <summary>
		/// Blue component.
		/// </summary>
		public byte Blue;

		/// <summary>
		/// Monochrome component.
		/// </summary>
		public byte Monochrome;

		/// <summary>
		/// Read the record from a stream.
		/// </summary>
		/// <param name="_stream">source stream</param>
		/// <returns>number of bytes read</returns>
		public int Read(DRAROVEL_Stream _stream) {
			int i = 0;
			// Each color entry is exactly 4 single bytes, in the order red, green, blue,
			// monochrome.
			i += _stream.ReadByte( ref Red, 1 );
			i += _stream.ReadByte( ref Green, 1 );
			i += _stream.ReadByte( ref Blue, 1 );
			i += _stream.ReadByte( ref Monochrome, 1 );
			return i;
		}
	}

	/// <summary>
	/// CADRG format Frame data structure.
	/// </summary>
	public struct DRAROVEL_FileCADRG_Frame {
		/// <summary>
		/// This numeric value is associated with a located frame file and correlates to the position
		/// of a "virtual record" within the frame file index table.This number is assigned by
		/// enumeration, starting with an arbitrary origin of one and ending with NM, which is the total
		/// number of present frame file index records in the table.
		/// </summary>
		public uint FrameFileIndexID;

		/// <summary>
		/// True if Valid Frame.
		/// </summary>
		public bool IsFrameValid;


		/// <summary>
		/// Max And Min Lat / Longs.
		/// </summary>
		public DRAROVEL_FileCADRG_CoverageRec Coverage;

		/// <summary>
		/// Code Book table for decompression.
		/// </summary>
		public byte[] CompressionTable;

		/// <summary>
		/// TRUE if frame is located in middle of map.
		/// </summary>
		public bool AllSubframesPresent;

		/// <summary>
		/// Mask[36],
		/// </summary>
		public bool[ , ] SubFrameMasked;

		/// <summary>
		/// Sub Frame data.
		/// </summary>
		public byte[] SubFrameData;

		/// <summary>
		/// Number of colors.
		/// </summary>
		public byte NumberOfColors;

		/// <summary>
		/// Color Table.
		/// </summary>
		public DRAROVEL_FileCADRG_RGBMRec[] ColorTable;

		/// <summary>
		/// Initialize the frame buffers.
		/// </summary>
		public DRAROVEL_FileCADRG_Frame() {
			FrameFileIndexID = 0;
			IsFrameValid = false;
			Coverage = new DRAROVEL_FileCADRG_CoverageRec();
			AllSubframesPresent = false;
			NumberOfColors = 0;
			// All frame buffers are allocated once here, at fixed sizes. A default-initialized
			// frame leaves them null.
			CompressionTable = new byte[ 65536 ];
			// The mask holds one flag per subframe in a 6 by 6 grid.
			SubFrameMasked = new bool[ 6, 6 ];
			SubFrameData = new byte[ 221184 ];
			ColorTable = new DRAROVEL_FileCADRG_RGBMRec[ 217 ];
		}
	}
}
