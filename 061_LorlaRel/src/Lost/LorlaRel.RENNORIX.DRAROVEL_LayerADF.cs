namespace LorlaRel.RENNORIX
{
  using System;

  public partial class DRAROVEL_LayerADF
  {
    /// <summary>
    ///   Reads a row of a 4-bit tile (type 4): two cells a byte, high nibble first, each added to
    ///   the tile minimum.
    /// </summary>
    internal void oVL9(
      float[] outBuffer,
      int offset,
      int i,
      object tilecalc
    ) {
      var t = tilecalc as Internal.WKJ;
      int bitw = (t.gV6R + 1) >> 1;
      byte[] barray = new byte[bitw];

      fileStream.Seek(t.HV6X[0].StripOffsets + (long)(uint)(i * bitw), System.IO.SeekOrigin.Begin);
      fileStream.Read(barray, bitw);

      int pt = offset;
      for (int x = 0; x <= t.gV6R - 1; x++) {
        int b = barray[x >> 1];
        outBuffer[pt] = t.EV61 + (((x & 1) == 0) ? (b >> 4) : (b & 15));
        pt += 1;
      }
    }

    /// <summary>
    ///   Reads a row of a 16-bit tile (type 16): big-endian words, each added to the tile minimum.
    /// </summary>
    internal void JVLM(
      float[] outBuffer,
      int offset,
      int i,
      object tilecalc
    ) {
      var t = tilecalc as Internal.WKJ;
      int bitw = 2 * t.gV6R;
      byte[] barray = new byte[bitw];

      fileStream.Seek(t.HV6X[0].StripOffsets + (long)(uint)(i * bitw), System.IO.SeekOrigin.Begin);
      fileStream.Read(barray, bitw);

      int pt = offset;
      for (int x = 0; x <= t.gV6R - 1; x++) {
        outBuffer[pt] = t.EV61 + ((barray[2 * x] << 8) | barray[2 * x + 1]);
        pt += 1;
      }
    }

    /// <summary>
    ///   Reads a row of a tile of 16-bit literal runs (type 207): a count below 128 is followed by
    ///   that many big-endian words (added to the tile minimum); a count above 127 gives 256 - count
    ///   no-data cells. Works like readRleTile, with two bytes a value.
    /// </summary>
    internal void wVL7(
      float[] outBuffer,
      int offsetInput,
      int i,
      object tilecalc
    ) {
      var t = tilecalc as Internal.WKJ;
      int pt = offsetInput;
      int loc = (int)t.HV6X[0].StripByteCounts;
      byte[] barray = new byte[loc];
      fileStream.Seek(t.HV6X[0].StripOffsets, System.IO.SeekOrigin.Begin);
      fileStream.Read(barray, loc);
      int tilew = t.gV6R;

      int rowsread = 0;
      int x = 0;
      int rowno = 0;
      int count = 0;
      int remaining;
      bool literal;

      while (x < loc) {
        int runLength;

        if (barray[x] > 127) {
          runLength = 256 - barray[x];
          x += 1;
          literal = false;
        }
        else {
          runLength = barray[x];
          x += 1;
          rowno = x;
          x += 2 * runLength;
          literal = true;
        }
        if (runLength > 0) {
          remaining = runLength;
          count += remaining;
          do
          {
            if (i == rowsread) {
              if (count > tilew) {
                count = tilew;
              }
              for (int vx = 1; vx <= count; vx++) {
                if (!literal) {
                  outBuffer[pt] = FNoDataValue;
                }
                else {
                  outBuffer[pt] = t.EV61 + ((barray[rowno] << 8) | barray[rowno + 1]);
                  rowno += 2;
                }
                pt += 1;
              }
              remaining = 0;
              tilew -= count;
              count = 0;
            }
            else if (count >= tileWidth) {
              rowsread += 1;
              count -= tileWidth;
              remaining = count;
              rowno += (runLength - remaining) * 2;
            }
            else {
              remaining = 0;
            }
          } while (remaining > 0);
        }
        if (tilew <= 0) {
          break;
        }
      }
    }

    /// <summary>
    ///   Reads a row of a tile of value runs (types 224, 240, 248, 252): each run is a count byte
    ///   followed by its value (none for 224 - the run holds the tile minimum -, 1 byte for 240,
    ///   2 bytes for 248, 4 bytes for 252, big-endian), added to the tile minimum. Works like
    ///   readRunLengthTile.
    /// </summary>
    internal void aVLF(
      float[] outBuffer,
      int offsetInput,
      int i,
      object tilecalc
    ) {
      var t = tilecalc as Internal.WKJ;
      int width;
      switch (t.xV6P) {
        case 240: width = 1; break;
        case 248: width = 2; break;
        case 252: width = 4; break;
        default : width = 0; break;
      }

      int pt = offsetInput;
      int size = (int)t.HV6X[0].StripByteCounts;
      byte[] barray = new byte[size];
      fileStream.Seek(t.HV6X[0].StripOffsets, System.IO.SeekOrigin.Begin);
      fileStream.Read(barray, size);
      int tilew = t.gV6R;

      int rowsread = 0;
      int z = 0;
      int count = 0;
      int remaining;

      while (z + width < size) {
        int runLength = barray[z];
        z += 1;
        int value = 0;
        switch (width) {
          case 1: value = barray[z]; break;
          case 2: value = (barray[z] << 8) | barray[z + 1]; break;
          case 4: value = (barray[z] << 24) | (barray[z + 1] << 16) | (barray[z + 2] << 8) | barray[z + 3]; break;
        }
        z += width;
        float nd = t.EV61 + value;

        if (runLength > 0) {
          remaining = runLength;
          count += remaining;
          do
          {
            if (i == rowsread) {
              if (count > tilew) {
                count = tilew;
              }
              for (int vx = 1; vx <= count; vx++) {
                outBuffer[pt] = nd;
                pt += 1;
              }
              remaining = 0;
              tilew -= count;
              count = 0;
            }
            else if (count >= tileWidth) {
              rowsread += 1;
              count -= tileWidth;
              remaining = count;
            }
            else {
              remaining = 0;
            }
          } while (remaining > 0);
        }
        if (tilew <= 0) {
          break;
        }
      }
    }
  }
}
