/*
 * Reads a container whose data sits in error-corrected, interleaved 255-byte blocks. gDi decodes
 * the blocks, and GDy.TpgV unpacks the result when it is packed. In cDS, AKLY decodes a fixed
 * header block, unpacks an info record, loads a page map of stream positions, then reads a section
 * map that files each named section with its pages in LpsZ. The per-kind readers iKLz, RKCU and
 * tKCA rely on that map: each assembles a section's pages into one buffer with ReadSection and
 * hands Cly readers over it to base-class parsers. xDv, bDq and tDR are further WDj variants that
 * reuse base behaviour.
 */
using LorlaRel.RENNORIX.Internal;
using System;
using System.IO;

namespace Internal
{
	/// <summary>
	///   Reader for files stored as error-corrected, compressed section pages.
	/// </summary>
	internal class cDS : WDj
    {
		/// <summary>
		/// Holds the assembled data of section kind 11 after tKCA; YKC8, bKCe and KKCt parse it
		/// again, so they depend on tKCA having succeeded first.
		/// </summary>
		private byte[] sectionBuffer;

		/// <summary>
		/// Length of sectionBuffer, copied from the section's MpMQ; tKCA checks it fits an int
		/// before storing it.
		/// </summary>
		private ulong sectionSize;

		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="stream">
		///   source stream to read
		/// </param>
		/// <param name="encoding">
		///   encoding
		/// </param>
		public cDS(Stream stream, Vl0 encoding)
            : base(stream, encoding)
		{
			cc6.VTki();
		}

		/// <summary>
		///   Read a system section.
		/// </summary>
		/// <param name="compressedSize">
		///   compressed size
		/// </param>
		/// <param name="decompressedSize">
		///   decompressed size
		/// </param>
		/// <param name="correctionFactor">
		///   correction factor
		/// </param>
		/// <param name="position">
		///   position in the stream
		/// </param>
		/// <param name="output">
		///   Buffer
		/// </param>
		/// <returns>
		///   True if success
		/// </returns>
		internal bool ReadSystemSection(ulong compressedSize, ulong decompressedSize, ulong correctionFactor, ulong position, byte[] output)
		{
			ulong alignedSize;
			uint blockCount;
			ulong encodedSize;
			byte[] encoded = null;
			byte[] decoded = null;

			// Rounds compressedSize up to a multiple of 8 by adding 7 and masking off the low
			// three bits: 100 becomes 104, while 104 stays 104.
			alignedSize = compressedSize + 7uL & 18446744073709551608uL;
			// Ceiling division of the aligned size times correctionFactor by the 239 data bytes
			// each block yields: 104 with a factor of 3 gives (312 + 238) / 239 = 2 blocks, and a
			// factor of 0 gives 0 blocks.
			blockCount = (uint)( ( alignedSize * correctionFactor + 238uL ) / 239uL );
			// Bytes to read from the stream, e.g. 2 × 255 = 510, of which decoding keeps 2 × 239 =
			// 478 as data.
			encodedSize = (ulong)blockCount * 255uL;
			// Rejects the call before touching the stream if the encoded length cannot size an
			// array, if more bytes would be unpacked than were read, if output is null, or if
			// output is too short; a factor of 0 with a nonzero compressedSize fails here because
			// encodedSize is then 0.
			if ( encodedSize > int.MaxValue || compressedSize > encodedSize || output == null || decompressedSize > (ulong)output.Length )
				return false;
			// A false result from ppsY.PpjK ends the read with nothing written to output.
			if ( !ppsY.PpjK( position ) )
				return false;

			System.Array.Resize( ref encoded, (int)encodedSize );

			ppsY.LpM9( ref encoded, (int)encodedSize );

			// decoded gets the full encoded length although ppse fills only its first blockCount ×
			// 239 bytes.
			System.Array.Resize( ref decoded, (int)encodedSize );

			// encodedSize / 255 is blockCount again, so deinterleaving uses the same count that
			// sized the buffers.
			gDi.ppse( encoded, decoded, (uint)( encodedSize / 255uL ) );

			// Only the first compressedSize decoded bytes are unpacked, so padding from the 8-byte
			// alignment and the block rounding is ignored.
			GDy.TpgV( decoded, output, (uint)compressedSize, (uint)decompressedSize );

			return true;
		}

		/// <summary>
		///   Read all pages of a section.
		/// </summary>
		/// <param name="section">
		///   section to read
		/// </param>
		/// <param name="buffer">
		///   Buffer
		/// </param>
		/// <returns>
		///   True if success
		/// </returns>
		internal bool ReadSection(Plz section, byte[] buffer)
		{
			LorlaRel.RTL.TDictionary<uint, object> pages;
			Plw page;
			byte[] encoded = null;
			byte[] decoded = null;
			uint blockCount;
			byte[] data = null;

			// Each tpa5 entry is a page that AKLY moved into this section; a null tpa5 leaves
			// buffer untouched and still returns true.
			pages = section.tpa5;
			if (pages != null)
			{
				foreach ( var entry in pages )
				{
					page = (Plw)entry.Value;

					// Guards the int casts below and keeps the slice from HpM0 for lpMm bytes
					// inside buffer; the last test subtracts only after HpM0 is known to be within
					// range, so it cannot wrap. A failing page returns false, but earlier pages
					// are already copied.
					if ( page.xpMg > int.MaxValue || page.lpMm > int.MaxValue || page.HpM0 > (ulong)buffer.Length || page.lpMm > (ulong)buffer.Length - page.HpM0 )
						return false;

					if ( !ppsY.PpjK( page.rpMs ) )
						return false;

					// encoded, decoded and data are reused across pages, resized to each page's
					// lengths.
					System.Array.Resize( ref encoded, (int)page.xpMg );

					ppsY.LpM9( ref encoded, (int)page.xpMg );

					System.Array.Resize( ref decoded, (int)page.xpMg );

					// Only whole 255-byte blocks are decoded; an xpMg of 510 gives 2 blocks and 2
					// × 251 = 502 data bytes, and any remainder under 255 is read but ignored.
					blockCount = (uint)( page.xpMg / 255uL );

					// Pages use ApsQ with 251 data bytes per block, while ReadSystemSection uses
					// ppse with 239.
					gDi.ApsQ( encoded, decoded, blockCount );

					System.Array.Resize( ref data, (int)page.lpMm );

					// xpM3 below lpMm marks the page as packed, so xpM3 decoded bytes are unpacked
					// into lpMm bytes; otherwise the decoded bytes are the data.
					if ( page.xpM3 < page.lpMm )
					{
						if ( page.xpM3 > (ulong)decoded.Length )
							return false;
                        GDy.TpgV( decoded, data, (uint)page.xpM3, (uint)page.lpMm );
					}
                    else
					{
						// Unpacked data is copied straight from decoded, so decoded must hold at
						// least lpMm bytes.
						if ( page.lpMm > (ulong)decoded.Length )
							return false;
						data = decoded;
					}

					System.Buffer.BlockCopy( data, 0, buffer, (int)page.HpM0, (int)page.lpMm );
				}
			}

			return true;
		}

        /// <summary>
        ///   Read the file header.
        /// </summary>
        /// <returns>
        ///   True if success
        /// </returns>
        internal override bool JKLw()
        {
            ushort codepage;

            // Header values are read in a fixed order starting at offset 11; unused ones are still
            // read so each kept value comes from its place.
            if ( !ppsY.PpjK( 11uL ) )
                return false;

            Bpsl = ppsY.cpMt();

            ppsY.cpMt();

            Epsx = ppsY.dpMH();

            ppsY.cpMt();

            ppsY.cpMt();

            codepage = ppsY.SpMo();

            // When cpsd rejects the code page, vpsC falls back to UTF-16, and every Cly created
            // later in this class uses vpsC.
            if ( !cpsd( codepage ) )
                vpsC = System.Text.Encoding.Unicode;

            // The remaining reads only step over the rest of the header.
            ppsY.SpMo();

            ppsY.cpMt();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            return true;
        }

        /// <summary>
        ///   Read the page map and the section map.
        /// </summary>
        /// <returns>
        ///   True if success
        /// </returns>
        internal override bool AKLY()
        {
			byte[] headerData = null;
			byte[] decodedHeader = null;
			byte[] infoData = null;
			byte[] packedInfo = null;
			int headerLength;
			int infoSize = 272;
			object freed;

			// The encoded header block starts at stream offset 128.
			if ( !ppsY.PpjK( 128uL ) )
				return false;

			// encoded header block
			System.Array.Resize( ref headerData, 765 );

			// 765 bytes are three interleaved 255-byte blocks, which ppse turns into 3 × 239 = 717
			// data bytes.
			ppsY.LpM9( ref headerData, 765 );

			System.Array.Resize( ref decodedHeader, 717 );

			gDi.ppse( headerData, decodedHeader, 3u );

			// The three leading jpM6 values and the dpMH after headerLength are read only to move
			// past them.
			Cly reader = new Cly( decodedHeader, 717, vpsC );
			try
			{
				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				headerLength = (int)reader.dpMH();

				reader.dpMH();

				// The sign of headerLength picks the layout, and values outside ±717 are rejected.
				// For -200, the info record is 200 raw bytes; for 150, 150 packed bytes unpack
				// into 272; 0 takes the packed branch with no input.
				if ( headerLength < -decodedHeader.Length || headerLength > decodedHeader.Length )
					return false;

				if ( headerLength < 0 )
				{
					// infoSize is replaced so the second Cly covers exactly the raw bytes read.
					infoSize = -headerLength;
					System.Array.Resize( ref infoData, infoSize );
					reader.LpM9( ref infoData, infoSize );
				}
				else
				{
					System.Array.Resize( ref packedInfo, headerLength );
					reader.LpM9( ref packedInfo, headerLength );

					System.Array.Resize( ref infoData, infoSize );
					GDy.TpgV( packedInfo, infoData, (uint)headerLength, (uint)infoSize );
				}
			}
			finally
			{
				// Each Cly is freed in a finally so a return or exception inside the try still
				// releases it.
				freed = reader;
				LorlaRel.RTL.__Global.FreeObject( ref freed );
			}

			ulong pageMapCorrection;
			ulong pageMapOffset;
			ulong pageMapCompressedSize;
			ulong pageMapSize;
			ulong sectionMapCompressedSize;
			ulong sectionMapId;
			ulong sectionMapSize;
			ulong sectionMapCorrection;

			// The info record is a run of jpM6 values taken by position; only the eight kept below
			// are used and the rest are read to stay in step.
			reader = new Cly( infoData, infoSize, vpsC );
			try
			{
				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				pageMapCorrection = reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				pageMapOffset = reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				pageMapCompressedSize = reader.jpM6();

				pageMapSize = reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				sectionMapCompressedSize = reader.jpM6();

				reader.jpM6();

				sectionMapId = reader.jpM6();

				sectionMapSize = reader.jpM6();

				reader.jpM6();

				sectionMapCorrection = reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();

				reader.jpM6();
			}
			finally
			{
				freed = reader;
				LorlaRel.RTL.__Global.FreeObject( ref freed );
			}

			// page map
			byte[] pageMap = null;

			// Both map sizes become array lengths, so values above int.MaxValue are refused.
			if ( pageMapSize > int.MaxValue || sectionMapSize > int.MaxValue )
				return false;

			System.Array.Resize( ref pageMap, (int)pageMapSize );

			// The page map is a system section found 1152 bytes plus pageMapOffset into the
			// stream.
			if ( !ReadSystemSection( pageMapCompressedSize, pageMapSize, pageMapCorrection, 1152uL + pageMapOffset, pageMap ) )
				return false;

			// Pages lie back to back from offset 1152 in page-map order: sizes 0x100 and 0x80 give
			// positions 1152 and 1408, and a third page would start at 1536.
			ulong pagePosition = 1152uL;

			// mapPosition counts 16 bytes per entry instead of asking the reader; the loop ends
			// once it reaches pageMapSize.
			ulong mapPosition = 0uL;

			// pages owns each Plw until a section claims it; the outer finally frees whatever is
			// left, then the dictionary.
			var pages = new LorlaRel.RTL.TDictionary<uint, Plw>();
			try
			{
				reader = new Cly( pageMap, (int)pageMapSize, vpsC );
				try
				{
					while ( pageMapSize > mapPosition )
					{
						ulong pageSize;
						long pageId;
						ulong pageKey;

						pageSize = reader.jpM6();

						// A negative id is turned into its absolute value, so -5 and 5 both give
						// key 5 and 0 stays 0; the entry's size advances pagePosition either way.
						pageId = (long)reader.jpM6();

						// abs
						if ( pageId > 0L )
							pageKey = (ulong)pageId;
						else
							pageKey = (ulong)( -pageId );

						mapPosition += 16uL;

						// The stored position is where the page starts, taken before its own size
						// is added; keys are narrowed to uint.
						pages.Add( (uint)pageKey, new Plw( (long)pageKey, pagePosition, (uint)pageSize ) );
						pagePosition += pageSize;
					}
				}
				finally
				{
					freed = reader;
					LorlaRel.RTL.__Global.FreeObject( ref freed );
				}

				// section map
				byte[] sectionMap = null;

				System.Array.Resize( ref sectionMap, (int)sectionMapSize );

				// The section map lives in the page whose key equals sectionMapId, and that page's
				// rpMs gives its stream position.
				Plw mapPage = pages[(uint)sectionMapId];

				if ( !ReadSystemSection( sectionMapCompressedSize, sectionMapSize, sectionMapCorrection, mapPage.rpMs, sectionMap ) )
					return false;

				reader = new Cly( sectionMap, (int)sectionMapSize, vpsC );
				try
				{
					// Named sections get npM8 values 1, 2, 3 … in map order; unnamed ones get
					// none.
					byte sectionIndex = 1;

					// Section records carry no count, so reading continues while Hpjz() stays
					// below hpjQ().
					while ( reader.Hpjz() < reader.hpjQ() )
					{
						var section = new Plz();
						section.MpMQ = reader.jpM6();
						section.FpMK = reader.jpM6();
						section.EpMe = (uint)reader.jpM6();

						reader.jpM6();

						// nameLength is used after XpMi and ipab, where the name's characters
						// follow, narrowed to ushort for ypMC.
						ulong nameLength = reader.jpM6();

						reader.jpM6();

						section.XpMi = (uint)reader.jpM6();
						section.ipab = reader.jpM6();

						section.GpMB = reader.ypMC( (ushort)nameLength );

						// ipab is the number of page records after the name; each holds an offset,
						// page number, key, lpMm and xpM3, then two skipped values.
						if ( section.ipab > 0uL )
						{
							int lastPage = (int)( section.ipab - 1uL );
							for ( int index = 0; index <= lastPage; index++ )
							{
								ulong dataOffset = reader.jpM6();
								uint pageNumber = (uint)reader.jpM6();
								uint pageKey = (uint)reader.jpM6();

								// The page keeps its rpMs from the page map and gains its
								// placement in the section, which is all ReadSection needs.
								Plw page = pages[pageKey];
								page.bpMU = pageNumber;
								page.HpM0 = dataOffset;

								page.lpMm = reader.jpM6();
								page.xpM3 = reader.jpM6();

								section.tpa5.Add( pageKey, page );
								// Removing the page hands it to the section, so the final cleanup
								// of pages cannot free a Plw a section still holds.
								pages.Remove( pageKey );

								reader.jpM6();

								reader.jpM6();
							}
						}

						string name = section.GpMB;
						int length;
						if ( name != null )
							length = name.Length;
						else
							length = 0;

						// Only named sections reach LpsZ, keyed by the kind SectionKindFromName
						// derives; a null or empty name frees the section at once.
						if ( length > 0 )
						{
							section.npM8 = sectionIndex;

							sectionIndex++;

							LpsZ.Add( LorlaRel.RENNORIX.__Global.SectionKindFromName( section.GpMB ), section );
						}
						else
						{
							object freedSection = section;
							LorlaRel.RTL.__Global.FreeObject( ref freedSection );
						}
					}
				}
				finally
				{
					freed = reader;
					LorlaRel.RTL.__Global.FreeObject( ref freed );
				}
			}
			finally
			{
				if ( pages != null )
				{
					foreach ( var entry in pages )
					{
						LorlaRel.RTL.__Global.FreeObjectNotNil( entry.Value );
					}
				}

				freed = pages;
				LorlaRel.RTL.__Global.FreeObject( ref freed );
			}

            // ppsY.BpM4 decides the final result after both maps have been read.
            if ( !ppsY.BpM4() )
                return false;

			return true;
		}

		/// <summary>
		///   Read section 2.
		/// </summary>
		/// <param name="target">
		///   reading target
		/// </param>
		/// <returns>
		///   True if success
		/// </returns>
		internal override bool iKLz(BDZ target)
		{
			Plz readBuf;
			byte[] readDoc = null;

			// Needs a kind-2 section in LpsZ; a negative npM8 fails, and MpMQ must fit an int
			// because it sizes readDoc.
			readBuf = LpsZ[(DwgSectionKind)2];
			if ( readBuf.npM8 < 0 )
				return false;

			if ( readBuf.MpMQ > int.MaxValue )
				return false;

			System.Array.Resize( ref readDoc, (int)readBuf.MpMQ );

			if ( !ReadSection( readBuf, readDoc ) )
				return false;

            // Two separate Cly readers over the same bytes go to bpsX, after rpsH has run on the
            // first; the nested finally blocks free reading, then reader, on every exit.
            Cly reader = new Cly( readDoc, (int)readBuf.MpMQ, vpsC );
            try
            {
                Cly reading = new Cly( readDoc, (int)readBuf.MpMQ, vpsC );
                try
                {
                    rpsH( reader, (DwgSectionKind)2, true );
                    return bpsX( target, reader, reading );
                }
                finally
                {
                    object freed = reading;
                    LorlaRel.RTL.__Global.FreeObject( ref freed );
                }
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

		/// <summary>
		///   Read section 14.
		/// </summary>
		/// <returns>
		///   True if success
		/// </returns>
		internal override bool RKCU()
		{
			Plz readBuf;
			byte[] readDoc = null;

			// Same lookup and size rules as iKLz, for kind 14; DpsR gets the whole section as the
			// range 0 to MpMQ.
			readBuf = LpsZ[(DwgSectionKind)14];
			if ( readBuf.npM8 < 0 )
				return false;

			if ( readBuf.MpMQ > int.MaxValue )
				return false;

			System.Array.Resize( ref readDoc, (int)readBuf.MpMQ );

			if ( !ReadSection( readBuf, readDoc ) )
				return false;

            Cly reader = new Cly( readDoc, (int)readBuf.MpMQ, vpsC );
            try
            {
                return DpsR( reader, 0u, (uint)readBuf.MpMQ );
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
		}

		/// <summary>
		///   Read section 11 and keep its data.
		/// </summary>
		/// <param name="target">
		///   reading target
		/// </param>
		/// <returns>
		///   True if success
		/// </returns>
		internal override bool tKCA(BDZ target)
		{
			Plz readBuf;

			// Kind 11 is assembled into the sectionBuffer field, not a local, so YKC8, bKCe and
			// KKCt can parse it later without reading the stream again.
			readBuf = LpsZ[(DwgSectionKind)11];
			if ( readBuf.npM8 < 0 )
				return false;

			if ( readBuf.MpMQ > int.MaxValue )
				return false;

			sectionSize = readBuf.MpMQ;

			System.Array.Resize( ref sectionBuffer, (int)sectionSize );

			if ( !ReadSection( readBuf, sectionBuffer ) )
				return false;

            Cly reader = new Cly( sectionBuffer, (int)sectionSize, vpsC );
            try
            {
                return bpsP( target, reader );
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
		}

		/// <summary>
		/// Each of these three overrides makes a fresh Cly over sectionBuffer, so every parse
		/// starts at its beginning, independent of the others.
		/// </summary>
		internal override bool YKC8()
		{
            Cly reader = new Cly( sectionBuffer, (int)sectionSize, vpsC );
            try
            {
                return wpst( reader );
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
		}

		internal override bool bKCe()
		{
            Cly reader = new Cly( sectionBuffer, (int)sectionSize, vpsC );
            try
            {
                return Epso( reader );
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
		}

		internal override bool KKCt()
		{
            Cly reader = new Cly( sectionBuffer, (int)sectionSize, vpsC );
            try
            {
                return Xpsr( reader );
            }
            finally
            {
                object freed = reader;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
		}
	}

	/// <summary>
	/// Passes AKLY, iKLz and AKCS straight to WDj; the other three overrides parse VpsU with Hps0
	/// as its length, each through a fresh Cly.
	/// </summary>
	internal class xDv : WDj
    {
        internal override bool AKLY()
        {
            return base.AKLY();
        }

        internal override bool iKLz(BDZ target)
        {
            return base.iKLz( target );
        }

        internal override bool AKCS()
        {
            return base.AKCS();
        }

        internal override bool YKC8()
        {
            // Hps0 is cast to int without a check, so it must already fit one.
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return wpst( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

        internal override bool bKCe()
        {
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return Epso( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

        internal override bool KKCt()
        {
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return Xpsr( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="stream">
        ///   source stream to read
        /// </param>
        /// <param name="encoding">
        ///   encoding
        /// </param>
        public xDv(Stream stream, Vl0 encoding)
            : base(stream, encoding)
        {
            cc6.VTki();
        }
    }

	/// <summary>
	/// Same overrides and bodies as xDv.
	/// </summary>
	internal class bDq : WDj
    {
		internal override bool AKLY()
		{
			return base.AKLY();
		}

        internal override bool iKLz(BDZ target)
        {
            return base.iKLz( target );
        }

        internal override bool AKCS()
        {
            return base.AKCS();
        }

        internal override bool YKC8()
        {
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return wpst( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

        internal override bool bKCe()
        {
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return Epso( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

        internal override bool KKCt()
        {
            var ef = new Cly( VpsU, (int)Hps0, vpsC );
            try
            {
                return Xpsr( ef );
            }
            finally
            {
                object freed = ef;
                LorlaRel.RTL.__Global.FreeObject( ref freed );
            }
        }

		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="stream">
		///   source stream to read
		/// </param>
		/// <param name="encoding">
		///   encoding
		/// </param>
		public bDq(Stream stream, Vl0 encoding)
            : base(stream, encoding)
		{
			cc6.VTki();
		}
	}

    /// <summary>
    /// Reads the header in the same order as cDS.JKLw from offset 11 through the code page, then
    /// takes a different layout.
    /// </summary>
    internal class tDR : WDj
    {
        /// <summary>
        ///   Read the file header.
        /// </summary>
        /// <returns>
        ///   True if success
        /// </returns>
        internal override bool JKLw()
        {
            ushort codepage;

            if ( !ppsY.PpjK( 11uL ) )
                return false;

            // Bpsl is stored 4 above the value read, e.g. 20 becomes 24.
            Bpsl = (short)( ppsY.cpMt() + 4 );

            ppsY.cpMt();

            Epsx = ppsY.dpMH();

            ppsY.cpMt();

            ppsY.cpMt();

            codepage = ppsY.SpMo();

            // The cpsd result is ignored, so no fallback to Encoding.Unicode happens here.
            cpsd( codepage );

            ppsY.cpMt();

            ppsY.cpMt();

            ppsY.cpMt();

            // Sps3 comes after the three cpMt reads following the code page; the four dpMH values
            // after it are discarded.
            Sps3 = ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            ppsY.dpMH();

            return true;
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="stream">
        ///   source stream to read
        /// </param>
        /// <param name="encoding">
        ///   encoding
        /// </param>
        public tDR(Stream stream, Vl0 encoding)
            : base(stream, encoding)
        {
            cc6.VTki();
        }
    }

	/// <summary>
	///   Error correction of interleaved 255-byte blocks
	/// </summary>
	internal class gDi
    {
        public gDi()
        {
            cc6.VTki();
        }

        /// <summary>
        ///   Deinterleaves the blocks, decodes each and keeps its 239 data bytes.
        /// </summary>
        /// <param name="source">
        ///   interleaved encoded blocks
        /// </param>
        /// <param name="target">
        ///   destination buffer
        /// </param>
        /// <param name="blockCount">
        ///   number of blocks
        /// </param>
        public static void ppse(byte[] source, byte[] target, uint blockCount)
		{
			uint position;
			byte[] block = null;

            System.Array.Resize( ref block, 255 );

            // One decoder, built with fixed arguments, is reused for every block; ApsQ builds its
            // own with different ones.
            var decoder = new WD5( 150u, 8, 8 );
            try
			{
				// blockCount - 1u is computed in uint and cast to int, so a blockCount of 0 gives
				// -1 and the loop does not run.
				for ( int blockIndex = 0; blockIndex <= (int)( blockCount - 1u ); blockIndex++ )
				{
					// Blocks are interleaved byte by byte, byte i of block b sitting at source[b +
					// i × blockCount]: with 3 blocks, block 1 takes bytes 1, 4, 7, …, 763, so
					// source needs 255 × blockCount bytes.
					position = (uint)blockIndex;

					for( int index = 0; index <= 254; index++ )
					{
						block[index] = source[(int)position];
						position += blockCount;
					}

					// Corrected bytes are read back from block after Qpgt, so the decoder works on
					// the array in place.
					decoder.Qpgt( block );

					// Each block's first 239 bytes are packed contiguously at b × 239; its last 16
					// bytes are dropped.
					position = (uint)( blockIndex * 239 );

					for( int index = 0; index <= 238; index++ )
					{
						target[(int)position] = block[index];
						position++;
					}
				}
			}
			finally
			{
				object freed = decoder;
				LorlaRel.RTL.__Global.FreeObject( ref freed );
			}
		}

        /// <summary>
        ///   Deinterleaves the blocks, decodes each and keeps its 251 data bytes.
        /// </summary>
        /// <param name="source">
        ///   interleaved encoded blocks
        /// </param>
        /// <param name="target">
        ///   destination buffer
        /// </param>
        /// <param name="blockCount">
        ///   number of blocks
        /// </param>
        public static void ApsQ(byte[] source, byte[] target, uint blockCount)
		{
			uint position;
			byte[] block = null;

            System.Array.Resize( ref block, 255 );

            var decoder = new WD5( 184u, 8, 2 );
			try
			{
				// Same deinterleaving as ppse, including no iterations for a blockCount of 0.
				for ( int blockIndex = 0; blockIndex <= (int)( blockCount - 1u ); blockIndex++ )
				{
					position = (uint)blockIndex;

					for( int index = 0; index <= 254; index++ )
					{
						block[index] = source[(int)position];
						position += blockCount;
					}

					decoder.Qpgt( block );

					// Here 251 bytes per block are kept at b × 251 and the last 4 dropped, so
					// target needs 251 × blockCount bytes.
					position = (uint)( blockIndex * 251 );

					for( int index = 0; index <= 250; index++ )
					{
						target[(int)position] = block[index];
						position++;
					}
				}
			}
			finally
			{
				object freed = decoder;
				LorlaRel.RTL.__Global.FreeObject( ref freed );
			}
		}

	}
}
