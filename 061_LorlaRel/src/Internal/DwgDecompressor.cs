/*
 * Decodes LZ-style compressed byte streams into a destination buffer, and separately applies a
 * word-wise XOR to data. tWg2 drives one decoder: it takes a literal length from uWgB and copies
 * that run with AWgJ, which reorders bytes in 8-byte groups. It then reads match instructions
 * through bWgm and copies back-references byte by byte from earlier output, switching back to
 * literals when an instruction's low 3 bits or the next tag call for them. The helpers after it
 * share a DwgDecodeState passed by ref, so each call advances the common source and destination
 * cursors: oWgO copies literal runs with lengths from uWgU and kWgv, kWg5 copies back-references,
 * and sWgL checks for a zero byte. VWgj works alone, XORing 32-bit words with a key made from a
 * seed.
 */
using System;

using System.Windows.Forms;

using System.Text;

using LorlaRel.RTL;
using System.Drawing;
using System.Drawing.Imaging;

namespace Internal
{
    internal partial class DwgDecompressor
    {
		/// <summary>
        /// Copies a run of literal bytes from the source to the destination, reordering them in blocks.
        /// </summary>
        /// <param name="aSource">a source.</param>
        /// <param name="aDest">a destination.</param>
        /// <param name="dwLastMatchLen">number of bytes to copy.</param>
        /// <param name="iSourceCurr">zero-based index of the source curr.</param>
        /// <param name="iDestCurr">zero-based index of the dest curr.</param>
        internal static void AWgJ(byte[] aSource, byte[] aDest, uint dwLastMatchLen, uint iSourceCurr, uint iDestCurr) 
        {
            // Works on local copies of both cursors, so the caller must advance its own positions
            // by dwLastMatchLen afterwards, as tWg2 does. Within each 32-byte chunk the bytes come
            // out as four 8-byte groups in reverse group order, with the bytes inside each group
            // kept in order.
            uint dwCurrLen = dwLastMatchLen;
            uint iDest = iDestCurr;
            uint iSource = iSourceCurr;
	        uint i, j;

	        // Each full 32-byte chunk writes source bytes 24..31, then 16..23, then 8..15, then
	        // 0..7. For a run of 70 bytes, two chunks cover 64 bytes and the switch below handles
	        // the remaining 6.
	        for(; dwCurrLen > 31; dwCurrLen -= 32 ) {
                j = iSource + 32 - 1;
				for(i = iSource + 24; i <= j; iDest = (uint)(iDest + 1), i++) {
			        aDest[iDest] = aSource[i];
	}
				j = iSource + 24 - 1;
				for(i = iSource + 16; i <= j; iDest = (uint)(iDest + 1), i++) {
			        aDest[iDest] = aSource[i];
	}
				j = iSource + 16 - 1;
				for(i = iSource + 8; i <= j; iDest = (uint)(iDest + 1), i++) {
			        aDest[iDest] = aSource[i];
	}
				j = iSource + 8 - 1;
				for(i = iSource; i <= j; iDest = (uint)(iDest + 1), i++) {
			        aDest[iDest] = aSource[i];
	}
                iSource = iSource + 32;
	        }
        
	        // The remainder of 0 to 31 bytes has a fixed order for each length: 3 gives bytes
	        // 2,1,0; 5 gives byte 4 then 0..3; 6 gives byte 5, then 1..4, then 0. iSource moves
	        // inside some cases only so that those loops can read.
	        switch(dwCurrLen) {
            case 0: break;
            case 1: aDest[iDest] = aSource[iSource]; break;
	        case 2: aDest[iDest] = aSource[iSource + 1];iDest++;aDest[iDest] = aSource[iSource]; break;
	        case 3: aDest[iDest] = aSource[iSource + 2];iDest++;aDest[iDest] = aSource[iSource + 1];iDest++;aDest[iDest] = aSource[iSource]; break;
	        // Four bytes, like eight below, are copied straight through in their original order.
	        case 4:
                j = 3;
                for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
	        } break;
	            case 5:
		            aDest[iDest] = aSource[iSource + 4];iDest++;
                    j = 3;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
	            } break;
	            case 6:
		            aDest[iDest] = aSource[iSource + 5];iDest++;
                    j = 4;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 7:
		            aDest[iDest] = aSource[iSource + 6];iDest++;
                    aDest[iDest] = aSource[iSource + 5];iDest++;
                    j = 4;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 8: j = 7;
                        for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 9:
		            aDest[iDest] = aSource[iSource + 8];iDest++;
                    j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 10:
		            aDest[iDest] = aSource[iSource + 9];iDest++;
                    j = 8;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 11:
		            aDest[iDest] = aSource[iSource + 10];iDest++;
                    aDest[iDest] = aSource[iSource + 9];iDest++;
                    j = 8;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            // Twelve bytes: the partial group 8..11 comes first, then the full group 0..7.
	            case 12: j = 11;
                         for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 13:
		            aDest[iDest] = aSource[iSource + 12];iDest++;
                    j = 11;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 14:
		            aDest[iDest] = aSource[iSource + 13];iDest++;
                    j = 12;
                    for(i = 9; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 8;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 15:
		            aDest[iDest] = aSource[iSource + 14];iDest++;
                    aDest[iDest] = aSource[iSource + 13];iDest++;
                    j = 12;
                    for(i = 9; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 8;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 16: j = 15;
                         for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            // Seventeen bytes: 9..16, then byte 8 on its own, then 0..7.
	            case 17: j = 16;
                         for(i = 9; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource + 8];iDest++;
                    j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 18:
		            aDest[iDest] = aSource[iSource + 17];iDest++;
                    j = 16;
                    for(i = 9; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 8;
                    for(i = 1; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource]; break;
	            case 19:
		            aDest[iDest] = aSource[iSource + 18];iDest++;
                    aDest[iDest] = aSource[iSource + 17];iDest++;
                    aDest[iDest] = aSource[iSource + 16];iDest++;
                    j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 20: j = 19;
                         for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 21:
		            aDest[iDest] = aSource[iSource + 20];iDest++;
                    j = 19;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 22:
		            aDest[iDest] = aSource[iSource + 21];iDest++;
                    aDest[iDest] = aSource[iSource + 20];iDest++;
                    j = 19;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 23:
		            aDest[iDest] = aSource[iSource + 22];iDest++;
                    aDest[iDest] = aSource[iSource + 21];iDest++;
                    aDest[iDest] = aSource[iSource + 20];iDest++;
                    j = 19;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    // Reads by offset without moving iSource; the output matches the other cases
                    // because iSource is not used after the switch.
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} break;
	            case 24: j = 23;
                         for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 25: j = 24;
                         for(i = 17; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource + 16];iDest++;
                    j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 26:
		            aDest[iDest] = aSource[iSource + 25];iDest++;
                    j = 24;
                    for(i = 17; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource + 16];iDest++;
                    j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 27:
		            aDest[iDest] = aSource[iSource + 26];iDest++;
                    aDest[iDest] = aSource[iSource + 25];iDest++;
                    j = 24;
                    for(i = 17; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource + 16];iDest++;
                    j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 28: j = 27;
                         for(i = 24; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 23;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 29:
		            aDest[iDest] = aSource[iSource + 28];iDest++;
                    j = 27;
                    for(i = 24; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 23;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            case 30:
		            aDest[iDest] = aSource[iSource + 29];iDest++;
                    aDest[iDest] = aSource[iSource + 28];iDest++;
                    j = 27;
                    for(i = 24; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 23;
                    for(i = 16; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 15;
                    for(i = 8; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 7;
                    for(i = 0; i <= j; iDest = (uint)(iDest + 1), iSource = (uint)(iSource + 1), i++) {aDest[iDest] = aSource[iSource];
				} break;
	            // Thirty-one bytes: byte 30, then 26..29, 18..25, 10..17 and 2..9, and finally
	            // bytes 1 and 0.
	            case 31:
		            aDest[iDest] = aSource[iSource + 30];iDest++;
                    j = 29;
                    for(i = 26; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 25;
                    for(i = 18; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 17;
                    for(i = 10; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} j = 9;
                    for(i = 2; i <= j; iDest = (uint)(iDest + 1), i++) {aDest[iDest] = aSource[iSource + i];
				} aDest[iDest] = aSource[iSource + 1];iDest++;aDest[iDest] = aSource[iSource]; break;
	        }
		} // AWgJ


		/// <summary>
        /// XORs each 32-bit word of the data with a key derived from the seed.
        /// </summary>
        /// <param name="aData">data.</param>
        /// <param name="dwSizeInByte">The size in bytes.</param>
        /// <param name="dwSeed">The key seed.</param>
        public static void VWgj(byte[] aData, uint dwSizeInByte, uint dwSeed) 
        {
	        // Count of whole 32-bit words, held in a byte. Bytes past the last multiple of 4 are
	        // left as they are, and a size under 4 gives a count of 0, so j is -1 and the loop
	        // does not run.
	        byte DWORD = (byte)(dwSizeInByte / 4);
	        // The same key applies to every word, so a second call with the same seed restores the
	        // original data.
	        uint dwKey = 0x4164536B ^ dwSeed;
	        int i;
            
	        uint dwTempOfs = 0;
            byte[] tab = aData;
	        int j = DWORD - 1;
        	
            // dwTempOfs steps by 4 alongside i, so word i starts at byte 4*i. In a 10-byte buffer
            // the words at 0 and 4 change, while bytes 8 and 9 do not.
            for(i = 0; i <= j; dwTempOfs = (uint)(dwTempOfs + 4), i++) {
		                // Reading and writing both go through BitConverter in the platform's byte
		                // order, so each word is XORed in place; tab and aData are the same array.
		                var value = System.BitConverter.ToUInt32(tab, (int)dwTempOfs);
		                value ^= dwKey;
		                Buffer.BlockCopy(System.BitConverter.GetBytes(value), 0, aData, (int)dwTempOfs, 4);
		
	            }

	
        } // VWgj

        /// <summary>
        /// Length of the literal run that a tag byte opens (R2007 compression): the tag plus 8;
        /// the tag 15 (length 23) is followed by a byte that adds to it and, when that byte is
        /// 0xFF, by 16-bit little-endian words that add until one is below 0xFFFF.
        /// </summary>
        internal static uint uWgB(byte[] aSrc, byte bTag, ref uint iSrcCurr)
        {
            // Tags 0..14 give lengths 8..22 directly. Example: tag 15, then byte 0xFF, then words
            // 0xFFFF and 0x0010 gives 23 + 255 + 65535 + 16 = 65829.
            uint length = (uint)bTag + 8;
            if (length == 0x17)
            {
                // iSrcCurr is passed by ref, so the caller's position moves past every length byte
                // read here.
                uint n = aSrc[iSrcCurr]; iSrcCurr++;
                length += n;
                if (n == 0xFF)
                {
                    do
                    {
                        n = (uint)(aSrc[iSrcCurr] | (aSrc[iSrcCurr + 1] << 8));
                        iSrcCurr += 2;
                        length += n;
                    } while (n == 0xFFFF);
                }
            }
            return length;
        }

        /// <summary>
        /// Reads a match instruction (R2007 compression) from its tag and the bytes after it:
        /// the distance back (dwMatchPos) and the length (dwCurrLen) of the copy. bTag ends as
        /// the instruction's last byte, whose low 3 bits give the literal run that follows.
        /// </summary>
        internal static void bWgm(byte[] aSrc, ref uint iSrcCurr, ref byte bTag, ref uint dwMatchPos, ref uint dwCurrLen)
        {
            // The tag's high nibble picks the encoding. Every branch reads further bytes at
            // iSrcCurr and leaves the cursor past them.
            switch (bTag >> 4)
            {
                case 0:
                    // Length is the low nibble plus 19, and bit 7 of the second byte adds 16. Bits
                    // 3..6 of that byte become distance bits 8..11. Example: tag 0x05, then 0x20,
                    // 0x88 gives length 5 + 19 + 16 = 40 and distance 0x20 + 0x100 + 1 = 289.
                    dwCurrLen = (uint)(bTag & 0x0F) + 0x13;
                    dwMatchPos = aSrc[iSrcCurr]; iSrcCurr++;
                    bTag = aSrc[iSrcCurr]; iSrcCurr++;
                    dwCurrLen += (uint)((bTag >> 3) & 0x10);
                    dwMatchPos += (uint)((bTag & 0x78) << 5) + 1;
                    break;
                case 1:
                    // Length is the low nibble plus 3. The distance takes the next byte as its low
                    // 8 bits and the top 5 bits of the byte after as bits 8..12, plus 1.
                    dwCurrLen = (uint)(bTag & 0x0F) + 3;
                    dwMatchPos = aSrc[iSrcCurr]; iSrcCurr++;
                    bTag = aSrc[iSrcCurr]; iSrcCurr++;
                    dwMatchPos += (uint)((bTag & 0xF8) << 5) + 1;
                    break;
                case 2:
                    // The distance is a full 16-bit little-endian word, and the length starts from
                    // the tag's low 3 bits.
                    dwMatchPos = (uint)(aSrc[iSrcCurr] | (aSrc[iSrcCurr + 1] << 8));
                    iSrcCurr += 2;
                    dwCurrLen = (uint)(bTag & 7);
                    // With tag bit 3 clear, the next byte's top 5 bits add to the length
                    // unshifted, giving at most 7 + 248.
                    if ((bTag & 8) == 0)
                    {
                        bTag = aSrc[iSrcCurr]; iSrcCurr++;
                        dwCurrLen += (uint)(bTag & 0xF8);
                    }
                    else
                    {
                        // With bit 3 set, the distance gains 1. The next byte fills length bits
                        // 3..10, and the top 5 bits of the last byte fill bits 11..15, with 256
                        // added.
                        dwMatchPos++;
                        dwCurrLen += (uint)(aSrc[iSrcCurr] << 3); iSrcCurr++;
                        bTag = aSrc[iSrcCurr]; iSrcCurr++;
                        dwCurrLen += (uint)((bTag & 0xF8) << 8) + 0x100;
                    }
                    break;
                default:
                    // A high nibble of 3..15 is the length itself. The distance is the low nibble
                    // plus the next byte's top 5 bits moved to bits 4..8, plus 1. Example: 0x52
                    // then 0x19 gives length 5 and distance 2 + 48 + 1 = 51, and bTag 0x19 leaves
                    // 1 literal byte.
                    dwCurrLen = (uint)(bTag >> 4);
                    dwMatchPos = (uint)(bTag & 0x0F);
                    bTag = aSrc[iSrcCurr]; iSrcCurr++;
                    dwMatchPos += (uint)((bTag & 0xF8) << 1) + 1;
                    break;
            }
        }

        #region reference implementation
        /// <summary>
        /// Decompresses the source into the destination.
        /// </summary>
        /// <param name="aSrc">a source.</param>
        /// <param name="aDest">a dest.</param>
        /// <param name="dwCompSize">Size of the compressed data.</param>
        /// <param name="dwDestSize">Size of the dest.</param>
        public static void tWg2(byte[] aSrc, byte[] aDest,
               uint dwCompSize, uint dwDestSize)
        {
            // Holds the distance produced by bWgm, which is turned into an absolute destination
            // index before each copy.
            uint dwMatchPos = 0;	        
            uint iSrcCurr, iDstCurr;
            uint dwCurrLen;
            byte bTag;

            // init local variables
            iSrcCurr = 0u;
            iDstCurr = 0;
            dwCurrLen = 0;

            // unpack signature byte
            bTag = aSrc[iSrcCurr]; iSrcCurr++;
            // A high nibble of 2 marks a header. The two bytes after the signature are skipped,
            // and the low 5 bits of the next byte give the first literal run length (0 to 31).
            if ((bTag >> 4) == 2u)		// if TypeCode == 2
            {
                // 5-bit length field
                iSrcCurr += 2;
                dwCurrLen = (uint)(aSrc[iSrcCurr] & 0x1F);
                iSrcCurr++;
            }

            // Runs while compressed input remains and the output position has not passed
            // dwDestSize. Each pass copies one literal run, then one or more matches.
            while ((iSrcCurr < dwCompSize) && (iDstCurr < (dwDestSize + 1)))
            {
                // if no bytes from last match remain to be copied
                if (dwCurrLen == 0)
                    dwCurrLen = uWgB(aSrc, bTag, ref iSrcCurr); 

                // copy some bytes over
                AWgJ(aSrc, aDest, dwCurrLen, iSrcCurr, iDstCurr);
                // AWgJ leaves the cursors untouched, so both are advanced here by the run length.
                iSrcCurr += dwCurrLen;
                iDstCurr += dwCurrLen;

                // When the literal run fills the output, decoding ends without reading another
                // tag.
                if (iDstCurr >= dwDestSize)
                    break;

                dwCurrLen = 0;

                // The tag after a literal run always starts a match. bWgm reads the match's
                // remaining bytes and may replace bTag with the instruction's final byte.
                bTag = aSrc[iSrcCurr]; iSrcCurr++;
                bWgm(aSrc, ref iSrcCurr, ref bTag, ref dwMatchPos, ref dwCurrLen);
                while (true)		// for every match-copy in this block
                {
                    // A distance larger than the amount already written is cut down to the current
                    // position, so the copy starts at index 0 at the earliest.
                    if (dwMatchPos > iDstCurr)//avoid artefacts
                        dwMatchPos = iDstCurr;    
                    // A match that would run past dwDestSize is shortened to fit. Setting iSrcCurr
                    // to dwCompSize then makes the outer loop end after this copy.
                    if (dwCurrLen > dwDestSize - iDstCurr)//avoid artefacts
                    {
                        dwCurrLen = dwDestSize - iDstCurr;//avoid artefacts
                        iSrcCurr = dwCompSize;
                    }
                    // Example: at output position 100 with distance 51, the copy starts at index
                    // 49.
                    dwMatchPos = iDstCurr - dwMatchPos;//absolute index
                    // Copies one byte at a time so that a distance shorter than the length repeats
                    // bytes just written. With distance 1 and length 4, the last byte appears four
                    // more times.
                    for (int i = 0; i <= dwCurrLen - 1; ++i )//LZ copy
                    {
                        aDest[iDstCurr] = aDest[dwMatchPos + i];
                        iDstCurr++;
                    }
                    // if not at the end of the block (beginning of a new sequence)
                    dwCurrLen = (uint)(bTag & 7);
                    // When the low bits give 1 to 7 literals, or input is exhausted, the inner
                    // loop ends. The outer loop then copies that many literals directly, skipping
                    // uWgB.
                    if (dwCurrLen == 0 && iSrcCurr < dwCompSize)
                    {
                        // With no literals pending, the next tag decides what follows. High nibble
                        // 0 returns to the outer loop, where uWgB makes it a literal length. High
                        // nibble 15 is cut to its low nibble so bWgm takes its case 0. Any other
                        // tag is decoded as another match at once.
                        bTag = aSrc[iSrcCurr];
                        iSrcCurr++;
                        // if bit flag is zero
                        if ((bTag >> 4) == 0)
                            break;

                        if ((bTag >> 4) == 0x0F)	// if bit flag is one
                            bTag = (byte)(bTag & 0x0F);

                        bWgm(aSrc, ref iSrcCurr, ref bTag, ref dwMatchPos, ref dwCurrLen);
                    }
                    else
                        break;
                } // while 1 
            }//while
        }//tWg2

        #endregion

        #region trivial implementation

        // small helper routine
        internal static int uWgP(ref DwgDecodeState state, int size, byte shift)
        {
            // Returns size divided by 2 to the power shift, rounded toward negative infinity for
            // negative sizes; state is not read. Example: size 40 with shift 3 gives 5.
            int ok = size >> shift;

            return ok;
        }


        /// <summary>
        /// Reads the next source byte into the state and aborts if it is not zero.
        /// </summary>
        /// <param name="state">The decoding state.</param>
        internal static void sWgL(ref DwgDecodeState state)
        {
            // The byte is kept in state.vVal, and the cursor moves past it whatever its value. Any
            // nonzero byte leads to a call to __Global.Abort.
            state.vVal = state._aSrc[(int)state.iSrcCurr]; state.iSrcCurr++;

            if (state.vVal != 0)
            {
                __Global.Abort();
            }
        }

        //as memcpy for overlaping memory
        /// <summary>
        /// Copies earlier output bytes to the current destination position.
        /// </summary>
        /// <param name="state">The decoding state.</param>
        /// <param name="size">Number of bytes to copy.</param>
        /// <param name="offset">Distance back from the current destination position.</param>

        internal static void kWg5(ref DwgDecodeState state, int size, int offset)
        {
            // The copy starts offset bytes behind the write position.
            uint source = state.iDstCurr; // as pointer
            source = (uint)(source - offset); //dec

            // When size is below offset, the source range ends before the destination range
            // starts, so one block copy gives the same result. Otherwise the ranges overlap.
            if (size < offset)
            {
                int aSourceBuf = (int)source;
                int aDestBuf = (int)state.iDstCurr;
                System.Buffer.BlockCopy(state._aDest, aSourceBuf, state._aDest, aDestBuf, (int)size);
                state.iDstCurr = (uint)(state.iDstCurr + size);
            }
            else
            {
                // A forward byte-by-byte copy rereads bytes written in this loop, repeating the
                // last offset bytes. With offset 2 over bytes A B and size 5, it writes A B A B A.
                while (true)
                {
                    // Decrementing before the test runs the body exactly size times, and not at
                    // all for a zero or negative size.
                    size--;
                    if (size < 0) break;
                    state._aDest[(int)state.iDstCurr] = state._aDest[(int)source];
                    state.iDstCurr = (uint)(state.iDstCurr + 1);
                    source++;
                }//size
            }

        }//kWg5

        /// <summary>
        /// Reads an extended length: adds 255 for every zero byte, then the first non-zero byte.
        /// </summary>
        /// <param name="state">The decoding state.</param>
        /// <param name="length">The length to extend.</param>
        internal static void kWgv(ref DwgDecodeState state, ref int length)
        {
            byte bVal;

            // Example: length 15 followed by bytes 00 00 07 ends as 15 + 255 + 255 + 7 = 532, with
            // the cursor past all three bytes.
            bVal = state._aSrc[(int)state.iSrcCurr]; state.iSrcCurr++;

            // A run of zero bytes has no bound here; the loop stops only at a nonzero byte.
            while (bVal == 0)
            {
                length = (int)(length + 255);
                bVal = state._aSrc[(int)state.iSrcCurr]; state.iSrcCurr++;
            }//while
            length = length + (int)(bVal);

        }//kWgv

        /// <summary>
        /// Extracts a length from the masked value, extending it when the masked bits are zero.
        /// </summary>
        /// <param name="state">The decoding state.</param>
        /// <param name="length">The resulting length.</param>
        /// <param name="value">The value holding the length bits.</param>
        /// <param name="mask">The mask of the length bits.</param>
        internal static void uWgU(ref DwgDecodeState state, ref int length, int value,
            int mask)
        {
            // Examples with mask 0xF: value 0x05 gives 5 + 2 = 7, and value 0x00 with next byte 3
            // gives 15 + 3 + 2 = 20.
            length = (int)(value & mask);
            if (length == 0)
            {
                // A zero field means the length continues in the source, starting from the mask's
                // full value.
                length = (int)(mask);
                kWgv(ref state, ref length);
            }
            length = length + 2;
        }//uWgU

        //
        /// <summary>
        /// Copies a run of literal bytes from the source to the destination.
        /// </summary>
        /// <param name="state">The decoding state.</param>
        /// <param name="token">The token holding the literal length bits.</param>
        internal static void oWgO(ref DwgDecodeState state, int token)
        {
            // The token's low 2 bits give a short literal count of 1 to 3 directly.
            int i = token & 3;
            byte bVal;

            // With a count of 0, a next byte whose high nibble is zero carries the count. A byte
            // with a nonzero high nibble is left unread, and no literals are copied.
            if ((i == 0) && (state._aSrc[(int)state.iSrcCurr] & 240) == 0)
            {
                bVal = state._aSrc[(int)state.iSrcCurr]; state.iSrcCurr++;
                // uWgU adds 2 and this step adds 1, so the low nibble maps to its value plus 3.
                // Byte 0x04 gives 7 literals, and byte 0x00 extends the count through kWgv.
                uWgU(ref state, ref i, bVal, 0xF);
                i = i + 1;
            }

            if (i == 0) return;
            {
                int aSource = (int)state.iSrcCurr;//pointer to source
                int aDest = (int)state.iDstCurr;//pointer to destination
                // Literals are copied in their original order, unlike AWgJ's grouped reordering,
                // and both cursors then move by the count.
                System.Buffer.BlockCopy(state._aSrc, aSource, state._aDest, aDest, i);
                state.iSrcCurr = (uint)(state.iSrcCurr + i);
                state.iDstCurr = (uint)(state.iDstCurr + i);
            }

        }//oWgO

        #endregion
        /// <summary>
        /// Carries both buffers and both cursors between the helpers. Each helper takes it by ref
        /// so that every read or write advances the caller's positions; a copy passed by value
        /// would not see those moves.
        /// </summary>
        internal struct DwgDecodeState
        {
            /// <summary>
            /// Last byte read by sWgL.
            /// </summary>
            public int vVal;

            public byte[] _aSrc;

            /// <summary>
            /// Indexes of the next byte to read in _aSrc and the next byte to write in _aDest.
            /// </summary>
            public uint iSrcCurr, iDstCurr;
            public byte[] _aDest;
        }
    }
}
