namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_FileTIFF
  {
    /// <summary>
    /// Largest code of the TIFF LZW table (12-bit codes).
    /// </summary>
    private const int LZW_CODE_MAX = 4095;

    /// <summary>
    /// LZW compression step of lzwEncode (TIFF LZW: codes of 9 to 12 bits, most significant bit
    /// first, Clear = 256, EndOfInformation = 257, the code width grows one code early). Mode 0
    /// starts a stream (Clear code first) and codes the input set by lzwEncode, mode 1 codes more
    /// input of the same stream, mode 2 ends the stream (pending string, EndOfInformation, last
    /// partial byte). The produced bytes are flushed to outBuff on every call and counted in res.
    /// </summary>
    internal static void JVSZ(ref DRAROVEL_FileTIFF.LzwState a, int _mode)
    {
      DRAROVEL_FileTIFFLZWCompRecord r = a.owner.lzwr;
      int hsize = r.hTab.Length;
      int c;

      if (_mode == 0) {
        r.aCount    = 0;
        r.clearCode = 256;
        r.eofCode   = 257;
        r.freeEnt   = r.clearCode + 2;
        r.clearFlag = 0;
        r.gInitBits = r.initBits;
        r.nBits     = r.initBits;
        r.maxCode   = (1 << r.nBits) - 1;
        r.hSizeReg  = hsize;
        r.hShift    = 0;
        for (r.fCode = hsize; r.fCode < 65536; r.fCode *= 2)
          r.hShift++;
        r.hShift = 8 - r.hShift;
        lzwClearHash(ref a, hsize);
        xVSl(ref a, r.clearCode);
        r.ent = -1;
      }

      if (_mode == 2) {
        if (r.ent >= 0) {
          xVSl(ref a, r.ent);
          // The decoder adds a table entry after this code, so the width follows it.
          r.freeEnt++;
          if (r.freeEnt > r.maxCode && r.nBits < 12) {
            r.nBits++;
            r.maxCode = (1 << r.nBits) - 1;
          }
        }
        xVSl(ref a, r.eofCode);
        if (r.currBits > 0) {
          lzwPutByte(ref a, (int)((r.currAccum << (8 - r.currBits)) & 0xFF));
          r.currAccum = 0;
          r.currBits  = 0;
        }
        r.ent = -1;
        lzwFlush(ref a);
        return;
      }

      while ((c = lzwGetByte(ref a)) != -1) {
        if (r.ent < 0) {
          r.ent = c;
          continue;
        }
        r.c = c;
        r.fCode = (c << 12) + r.ent;
        r.i = (c << r.hShift) ^ r.ent;
        if (r.hTab[r.i] == r.fCode) {
          r.ent = r.codeTab[r.i];
          continue;
        }
        bool found = false;
        if (r.hTab[r.i] >= 0) {
          // Secondary probe over the open hash table.
          r.disp = hsize - r.i;
          if (r.i == 0)
            r.disp = 1;
          do {
            r.i -= r.disp;
            if (r.i < 0)
              r.i += hsize;
            if (r.hTab[r.i] == r.fCode) {
              r.ent = r.codeTab[r.i];
              found = true;
              break;
            }
          } while (r.hTab[r.i] >= 0);
        }
        if (found)
          continue;

        xVSl(ref a, r.ent);
        r.ent = c;
        r.codeTab[r.i] = (ushort)r.freeEnt;
        r.hTab[r.i] = r.fCode;
        r.freeEnt++;
        if (r.freeEnt == LZW_CODE_MAX - 1) {
          // The table is full: a Clear code starts it anew.
          lzwClearBlock(ref a);
        }
        else if (r.freeEnt > r.maxCode) {
          r.nBits++;
          r.maxCode = (1 << r.nBits) - 1;
        }
      }
      lzwFlush(ref a);
    }

    /// <summary>
    /// Writes one LZW code of the current code width, most significant bit first. After a Clear
    /// code (clearFlag set by lzwClearBlock) the width goes back to the initial 9 bits.
    /// </summary>
    internal static void xVSl(ref DRAROVEL_FileTIFF.LzwState a, int _code)
    {
      DRAROVEL_FileTIFFLZWCompRecord r = a.owner.lzwr;
      r.currAccum = (r.currAccum << r.nBits) | (uint)_code;
      r.currBits += r.nBits;
      while (r.currBits >= 8) {
        lzwPutByte(ref a, (int)((r.currAccum >> (r.currBits - 8)) & 0xFF));
        r.currBits -= 8;
      }
      r.currAccum &= (uint)((1 << r.currBits) - 1);
      if (r.clearFlag != 0) {
        r.nBits     = r.gInitBits;
        r.maxCode   = (1 << r.nBits) - 1;
        r.clearFlag = 0;
      }
    }

    /// <summary>
    /// Each pixel becomes a 4-bit palette or grey index, two pixels a byte with the first in the
    /// high nibble; rows are (width + 1) / 2 bytes, as byteLineWidth for Bit4.
    /// </summary>
    internal static void RVSU(ref DRAROVEL_FileTIFF.PixelState a)
    {
      int i, j, k, b, idx;
      a.palettesize = 16;
      a.av = a.palettesize / 2;
      a.lr = 0;
      if ((a.owner.FPalette == null) || (a.owner.FPalette.Length < a.palettesize)) {
        System.Array.Resize<DRAROVEL_Color>(ref a.owner.FPalette, a.palettesize);
      }
      int rows = a._height - 1;
      int rowBytes = (a._width + 1) / 2;
      for (j = 0; j <= rows; ++j) {
        k = j * rowBytes;
        b = j * a._width;
        int count = a._width - 1;
        for (i = 0; i <= count; ++i) {
          // Grey scale keeps the 4 high bits of the blue byte; colours take a palette index.
          if (a.owner.FGrayScale)
            idx = (a._pixels[b + i] & 0xFF) >> 4;
          else
            idx = paletteIndex(ref a, a._pixels[b + i]) & 0x0F;
          if ((i & 1) == 0)
            a.owner.FPixelBuffer[k + (i >> 1)] = (byte)(idx << 4);
          else
            a.owner.FPixelBuffer[k + (i >> 1)] |= (byte)idx;
        }
      }
    }
  }
}
