/*
 * Decodes baseline and progressive JPEG streams into an int buffer of interleaved samples, one
 * horizontal strip at a time. oUb4 reads markers and handles table, restart and skip segments,
 * stopping at the frame header (tUbS) or at a baseline scan header (cUbi). tUbS sizes the strip
 * buffers and fills HUNw.WUbO with per-layout writers. Progressive images are decoded whole inside
 * cUbi, with coefficients kept in QUNO. Baseline strips are decoded on demand by mUfr, which
 * resumes from per-strip checkpoints. Each block goes through BUfp, the SUNC delegate and
 * HUNw.LUbk into bUNF.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace Internal {
  using System;
  using LorlaRel.RENNORIX;
  internal partial class wdK : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Per-image state shared by every method here: frame geometry, Huffman and quantization
    /// tables, the bit reader (cUbQ bits, fUba count), the DC predictors CUbq and the restart
    /// countdown EUbW; doDestroy frees it.
    /// </summary>
    internal pdi HUNw;
    /// <summary>
    /// Size limit in millions of pixels: when width × height exceeds iUNd × 1,000,000, tUbS keeps
    /// only one strip in bUNF (rUN9 = 1); with 0 any non-empty image exceeds it.
    /// </summary>
    internal int iUNd;
    internal bool RUN3;
    /// <summary>
    /// Block routine chosen by xUbN for the current scale; pUfZ and mUfr call it on each block
    /// right after BUfp has dequantized it.
    /// </summary>
    internal ad2 SUNC;
    protected int PUNM;
    protected int GUN5;
    protected int FUN0;
    protected int wUNy;
    protected bool TUNE;
    /// <summary>
    /// The 64 dequantized coefficients of the current block in row-major order, filled by BUfp.
    /// </summary>
    protected internal int[] EUN2;
    /// <summary>
    /// Coefficient scratch for one MCU (QUbG ints, blocks of 64 in zigzag order), which the
    /// decoders fill and the output writers read.
    /// </summary>
    protected internal int[] bUNo;
    /// <summary>
    /// Storage for quantization tables 0–3; nUbP points HUNw.DUbr entries at these arrays, so a
    /// repeated table id overwrites the same array.
    /// </summary>
    protected internal int[][] FUNT;
    /// <summary>
    /// Output buffer of interleaved ints, oUNV long, written by the HUNw.LUbk writers and allocated
    /// lazily by GUff.
    /// </summary>
    protected internal int[] bUNF;
    protected internal int oUNV;
    protected internal int wUNY;
    /// <summary>
    /// Sample precision from the frame header; uUNn is the largest sample value and AUNR the
    /// midpoint written as filler by the gray writers.
    /// </summary>
    protected internal int pUNG;
    protected internal int uUNn;
    protected internal int AUNR;
    protected internal int[] aUNI;
    /// <summary>
    /// How many strips bUNF holds at once; oUNV = rUN9 × wUNY.
    /// </summary>
    protected internal int rUN9;
    /// <summary>
    /// Base index added to every writer's destination.
    /// </summary>
    protected internal int uUNk;
    /// <summary>
    /// Coefficients of a whole progressive image, one QUbG-int MCU after another; each scan reads
    /// and updates them.
    /// </summary>
    protected internal int[] QUNO;
    /// <summary>
    /// Ints per output pixel: 2 for gray and the subsampled layouts, 3 or 4 for layout 3.
    /// </summary>
    protected internal int yUNc;
    protected internal int WUNu;
    /// <summary>
    /// Strip index that mUfr decodes and renders.
    /// </summary>
    protected internal int IUNj;
    /// <summary>
    /// −1 until a decode starts; afterwards it tracks progress (mUfr sets it to the strip just
    /// rendered, MUfb to RUNr).
    /// </summary>
    protected internal int wUNB;
    /// <summary>
    /// Per-strip checkpoint: stream offset where the strip's entropy data begins, 0 while unknown.
    /// cUNx, BUNm, EUN8 and UUNJ hold the matching predictors, bit buffer, bit count and restart
    /// countdown.
    /// </summary>
    protected internal uint[] RUNp;
    protected internal int[][] cUNx;
    protected internal uint[] BUNm;
    protected internal int[] EUN8;
    protected internal int[] UUNJ;
    protected internal LorlaRel.RTL.DRAROVEL_BaseStream cUNW;
    /// <summary>
    /// Strip height in pixels (VUNZ) and strip count (RUNr), set by tUbS.
    /// </summary>
    protected internal int VUNZ;
    protected internal int RUNr;
    protected internal int rUNL;
    /// <summary>
    /// True for every frame type other than 192: the image is decoded whole in one strip and
    /// coefficients are kept in QUNO.
    /// </summary>
    protected internal bool yUND;
    /// <summary>
    /// Net bytes read by nUbh minus bytes rewound by aUfL; mUfr uses it to skip restart markers in
    /// its in-memory copy.
    /// </summary>
    protected internal int pUNs;
    protected internal DRAROVEL_LayerDormantMode FUNQ;
    /// <summary>
    /// Set once a Huffman table segment has been loaded, so the scan case skips BUfq(1).
    /// </summary>
    protected internal bool qUNa;
    /// <summary>
    /// Input chunk for mUfr: in_buff holds bytes read ahead from cUNW (allocated 16 bytes longer
    /// than the data), in_buff_pos is how many of them the bit reader has used, and hf_w carries
    /// the 16-bit word wUfX produces for each refill.
    /// </summary>
    internal struct Fdb
    {
      public byte[] in_buff;
      public int in_buff_pos;
      public ushort hf_w;
    }
    /// <summary>
    /// Applies a requested scale: picks PUNM, the SUNC block routine and the output writer
    /// HUNw.LUbk from WUbO. It reads YUbF and WUbO, which tUbS fills, so it depends on the frame
    /// header having been parsed.
    /// </summary>
    protected internal void xUbN(int scale)
    {
      // GUff allocates the buffers; aUNI stays null when GUff returns early (bUNF already present
      // or oUNV ≤ 0), which forces factor 1 below.
      if (aUNI == null)
      {
        GUff();
      }
      int factor;
      if (aUNI != null)
      {
        // A progressive image whose aUNI[0] is 0 is rendered only at scale 1.
        if (yUND && aUNI[0] == 0)
        {
          PUNM = 1;
          SUNC = new ad2(mUfx);
          HUNw.LUbk = HUNw.WUbO[0];
          return;
        }
        // Requests above 8 clamp to 8; otherwise the value is rounded down to even: 5 gives 4, 3
        // gives 2, and 1 gives 0, raised to 1. Requests of 6 and 7 give 6, which has no case and
        // takes the default factor 1.
        if (scale > 8)
        {
          factor = 8;
        }
        else
        {
          factor = scale / 2 * 2;
          if (factor < 1)
          {
            factor = 1;
          }
        }
      }
      else
      {
        factor = 1;
      }
      // WUbO index 0–3 matches factors 1, 2, 4 and 8. Layout 3 (all components 1x1) takes the
      // routine the other layouts use at twice the factor: uUf8 at 4 and mUfm at 2, with bUfJ at
      // 8.
      switch (factor)
      {
        case 8:
          PUNM = 8;
          if (HUNw.YUbF != 3)
          {
            SUNC = new ad2(uUf8);
          }
          else
          {
            SUNC = new ad2(bUfJ);
          }
          HUNw.LUbk = HUNw.WUbO[3];
          break;
        case 4:
          PUNM = 4;
          if (HUNw.YUbF == 3)
          {
            SUNC = new ad2(uUf8);
          }
          else
          {
            SUNC = new ad2(mUfm);
          }
          HUNw.LUbk = HUNw.WUbO[2];
          break;
        case 2:
          PUNM = 2;
          if (HUNw.YUbF == 3)
          {
            SUNC = new ad2(mUfm);
          }
          else
          {
            SUNC = new ad2(mUfx);
          }
          HUNw.LUbk = HUNw.WUbO[1];
          break;
        default:
          PUNM = 1;
          SUNC = new ad2(mUfx);
          HUNw.LUbk = HUNw.WUbO[0];
          break;
      }
    }
    protected internal void tUbX(bool value)
    {
      TUNE = value;
    }
    /// <summary>
    /// True only when a decoder state exists and the first strip's stream offset has been recorded
    /// in RUNp.
    /// </summary>
    protected internal bool QUbg()
    {
      bool result = false;
      if (HUNw != null)
      {
        if (RUNp != null)
        {
          if (RUNp[0]!=0)
            result = true;
        }
      }
      return result;
    }
    /// <summary>
    /// Reads markers until one ends this pass. Huffman, quantization, restart-interval, application
    /// and comment segments are consumed and the loop goes on; a frame header returns tUbS's
    /// status, end of image returns 0, and every other code returns its own non-zero status. Any
    /// non-zero helper status stops the loop and is returned.
    /// </summary>
    protected internal int oUb4(bool checkStart)
    {
      int status;
      int result = 87;
      if (checkStart)
      {
        // Consumes the two-byte start-of-image word through OUbv before the first marker.
        OUbv();
      }
      while (true)
      {
        // nUbh leaves the marker code in HUNw.wUb3; a byte other than 0xFF where a marker should
        // start gives 83.
        status = nUbh();
        if (status != 0)
        {
          result = status;
          break;
        }
        int marker = HUNw.wUb3;
        switch (marker)
        {
          // Only frame types 192–194 are decoded; tUbS sets yUND for 193 and 194, and the other
          // frame codes up to 207 map to statuses 27–37.
          case 192:
          case 193:
          case 194:
            result = tUbS();
            break;
          case 195:
            result = 27;
            break;
          case 197:
            result = 28;
            break;
          case 198:
            result = 29;
            break;
          case 199:
            result = 30;
            break;
          case 200:
            result = 31;
            break;
          case 201:
            result = 32;
            break;
          case 202:
            result = 33;
            break;
          case 203:
            result = 34;
            break;
          case 205:
            result = 35;
            break;
          case 206:
            result = 36;
            break;
          case 207:
            result = 37;
            break;
          // Huffman table segment: PUb7 loads it and qUNa records that one arrived.
          case 196:
            status = PUb7();
            if (status != 0)
            {
              result = status;
              break;
            }
            qUNa = true;
            continue;
          case 204:
            result = 38;
            break;
          case 208:
            result = 74;
            break;
          case 209:
            result = 75;
            break;
          case 210:
            result = 76;
            break;
          case 211:
            result = 77;
            break;
          case 212:
            result = 78;
            break;
          case 213:
            result = 79;
            break;
          case 214:
            result = 80;
            break;
          case 215:
            result = 81;
            break;
          case 216:
            result = 8;
            break;
          case 217:
            result = 0;
            break;
          // Scan header. For whole-image frames cUbi decodes the entire scan, so parsing continues
          // with the next marker; for type 192 a successful header returns 0 and the entropy data
          // is left for mUfr.
          case 218:
            if (!qUNa)
            {
              BUfq(1);
            }
            status = cUbi();
            if (status == 0)
            {
              if (yUND)
                continue;
            }
            result = status;
            break;
          case 219:
            status = nUbP();
            if (status != 0)
            {
              result = status;
              break;
            }
            continue;
          case 220:
            result = 39;
            break;
          case 221:
            status = nUbe();
            if (status != 0)
            {
              result = status;
              break;
            }
            continue;
          case 222:
            result = 41;
            break;
          case 223:
            result = 42;
            break;
          // Application segments and the comment segment are skipped by length; 238 alone is
          // inspected by xUb1.
          case 224:
          case 225:
          case 226:
          case 227:
          case 228:
          case 229:
          case 230:
          case 231:
          case 232:
          case 233:
          case 234:
          case 235:
          case 236:
          case 237:
          case 239:
          case 254:
            status = gUb6();
            if (status != 0)
            {
              result = status;
              break;
            }
            continue;
          case 238:
            status = xUb1();
            if (status != 0)
            {
              result = status;
              break;
            }
            continue;
          case 240:
            result = 43;
            break;
          case 241:
            result = 44;
            break;
          case 242:
            result = 45;
            break;
          case 243:
            result = 46;
            break;
          case 244:
            result = 47;
            break;
          case 245:
            result = 48;
            break;
          case 246:
            result = 49;
            break;
          case 247:
            result = 50;
            break;
          case 248:
            result = 51;
            break;
          case 249:
            result = 52;
            break;
          case 250:
            result = 53;
            break;
          case 251:
            result = 54;
            break;
          case 252:
            result = 55;
            break;
          case 253:
            result = 56;
            break;
          case 1:
            result = 57;
            break;
          default:
            result = 58;
            break;
        }
        // Every case that doesn't continue reaches this break, so the loop ends at the first
        // marker that isn't a table or skipped segment.
        break;
      }
      return result;
    }
    /// <summary>
    /// The length word counts its own two bytes, so a length of 16 skips the 14 bytes after it.
    /// </summary>
    protected internal int gUb6()
    {
      var length = (ushort)(qUbt() - 2);
      cUNW.Position = cUNW.Position + length;
      int result = 0;
      return result;
    }
    /// <summary>
    /// The first byte must be 0xFF (else 83); any run of 0xFF fill bytes is skipped and the first
    /// other byte becomes HUNw.wUb3. pUNs counts every byte consumed so mUfr can step its buffer
    /// past a marker read straight from the stream.
    /// </summary>
    protected internal int nUbh()
    {
      var marker = (byte)(YUbz() & 0xff);
      pUNs++;
      if (marker != 0xFF)
      {
        return 83;
      }
      while (marker == 0xFF)
      {
        marker = YUbz();
        pUNs++;
      }
      HUNw.wUb3 = marker;
      return 0;
    }
    /// <summary>
    /// Returns 0 when the next 16-bit word is 0xFFD8 and 68 otherwise.
    /// </summary>
    protected internal int OUbv()
    {
      int result;
      if (qUbt() != 0xFFD8)
      {
        result = 68;
      }
      else
      {
        result = 0;
      }
      return result;
    }
    /// <summary>
    /// Parses the frame header, fills HUNw with size, sampling and table ids, chooses the MCU
    /// layout and writers, then sizes the strip buffers and per-strip checkpoint arrays. Returns 0,
    /// or a non-zero status for the first check that fails.
    /// </summary>
    protected internal int tUbS()
    {
      int idx;
      byte sampling;
      int marker, length, height, components, hSampling, vSampling;
      byte quantTable;
      int mcuCols, mcuRows;
      // A second frame header gives 1; hUbf stays set until wUfQ or EUfa clears it.
      if (HUNw.hUbf)
      {
        return 1;
      }
      HUNw.hUbf = true;
      marker = HUNw.wUb3;
      HUNw.PUbC = marker;
      if (marker != 192)
        yUND = true;
      else
        yUND = false;
      length = qUbt();
      pUNG = YUbz();
      uUNn = 0;
      AUNR = 128;
      // uUNn is 255 for 8-bit and 4095 for 12-bit samples; AUNR becomes 4096 / 2 = 2048 for 12-bit
      // and stays 128 otherwise. A type-192 frame of any other precision fails with 2; other frame
      // types go on with uUNn 0.
      if (pUNG == 8)
      {
        uUNn = 255;
      }
      if (pUNG == 12)
      {
        uUNn = 4095;
        AUNR = ((1 << pUNG) / 2);
      }
      else if ((marker == 192) && (uUNn == 0))
      {
        return 2;
      }
      height = qUbt();
      HUNw.TUbM = height;
      if (height == 0)
      {
        return 4;
      }
      // sUb0 is the width rounded up to a multiple of 8 (100 gives 104); layouts with two luma
      // blocks across round it to 16 further down.
      HUNw.VUb5 = qUbt();
      if (HUNw.VUb5 == 0)
      {
        return 6;
      }
      HUNw.sUb0 = (HUNw.VUb5 + 7) / 8 * 8;
      components = YUbz();
      HUNw.uUby = components;
      if ((components != 1) && (components != 3) && (components != 4))
      {
        return 9;
      }
      // The header holds 8 fixed bytes plus 3 per component, so a three-component header must be
      // 17 bytes.
      if (length != (components * 3 + 8))
      {
        return 10;
      }
      int last = components - 1;
      for (idx = 0; idx <= last; idx++)
      {
        HUNw.RUbE[idx] = YUbz();
        // High nibble is horizontal and low nibble vertical sampling, each 1–4; quantization table
        // ids are limited to 0–3.
        sampling = YUbz();
        hSampling = sampling >> 4;
        HUNw.AUb2[idx] = hSampling;
        if ((hSampling == 0) || (hSampling > 4))
        {
          return 11;
        }
        vSampling = sampling & 15;
        HUNw.sUbo[idx] = vSampling;
        if ((vSampling == 0) || (vSampling > 4))
        {
          return 12;
        }
        quantTable = YUbz();
        HUNw.BUbT[idx] = quantTable;
        if (quantTable > 3)
        {
          return 13;
        }
      }
      // Defaults for 8x8 MCUs: mcuCols and mcuRows round the size up to whole 8-pixel units, BUbI
      // and hUb9 are the MCU height and width in pixels, and OUbR is derived from sUb0 − mcuCols.
      mcuCols = (HUNw.VUb5 + 7) >> 3;
      mcuRows = (height + 7) >> 3;
      HUNw.BUbI = 8;
      HUNw.hUb9 = 8;
      HUNw.DUbn = 4;
      HUNw.OUbR = 4 * (HUNw.sUb0 - mcuCols);
      // Supported layouts, stored in YUbF with QUbG = ints of coefficients per MCU (64 per block):
      // 0 gray 1x1 (64); 3 all components 1x1 (192, or 256 with four); 2 two luma blocks stacked
      // or side by side (256); 1 four luma blocks (384). Chroma must be 1x1, and any other
      // sampling returns 14.
      if (components == 1)
      {
        if ((HUNw.AUb2[0] == 1) && (HUNw.sUbo[0] == 1))
        {
          HUNw.YUbF = 0;
          HUNw.QUbG = 64;
          HUNw.LUbk = new wd7(rUfH);
          HUNw.WUbO[0] = new wd7(rUfH);
          HUNw.WUbO[1] = new wd7(wUfU);
          HUNw.WUbO[2] = new wd7(tUfl);
          HUNw.WUbO[3] = new wd7(bUfw);
          yUNc = 2;
        }
        else
        {
          return 14;
        }
      }
      else if ((HUNw.AUb2[1] == 1) && (HUNw.sUbo[1] == 1) &&
        (HUNw.AUb2[2] == 1) && (HUNw.sUbo[2] == 1))
      {
        if (HUNw.AUb2[0] == 1)
        {
          if (HUNw.sUbo[0] == 1)
          {
            HUNw.YUbF = 3;
            HUNw.QUbG = 192;
            HUNw.LUbk = new wd7(MUfd);
            HUNw.WUbO[0] = new wd7(MUfd);
            HUNw.WUbO[1] = new wd7(tUf3);
            HUNw.WUbO[2] = new wd7(YUfC);
            HUNw.WUbO[3] = new wd7(xUfM);
            yUNc = 3;
            // Four components: if xUb1 set FUN0, it is copied to GUN5 and pixels keep three ints;
            // otherwise GUN5 becomes 5 (a preset 4 is kept) and pixels take four ints.
            if (components == 4)
            {
              HUNw.QUbG = 256;
              if (FUN0 >= 0)
              {
                GUN5 = FUN0;
                yUNc = 3;
              }
              else
              {
                if (GUN5 != 4)
                {
                  GUN5 = 5;
                }
                yUNc = 4;
              }
            }
          }
          else if (HUNw.sUbo[0] == 2)
          {
            HUNw.YUbF = 2;
            HUNw.QUbG = 256;
            HUNw.LUbk = new wd7(yUf5);
            HUNw.WUbO[0] = new wd7(yUf5);
            HUNw.WUbO[1] = new wd7(tUf0);
            HUNw.WUbO[2] = new wd7(aUfy);
            HUNw.WUbO[3] = new wd7(OUfE);
            yUNc = 2;
            mcuRows = (height + 15) >> 4;
            HUNw.BUbI = 16;
          }
          else
          {
            return 14;
          }
        }
        else if (HUNw.AUb2[0] == 2)
        {
          mcuCols = (HUNw.VUb5 + 15) >> 4;
          HUNw.DUbn = 8;
          HUNw.hUb9 = 16;
          HUNw.sUb0 = (HUNw.VUb5 + 15) / 16 * 16;
          if (HUNw.sUbo[0] == 1)
          {
            HUNw.YUbF = 2;
            HUNw.QUbG = 256;
            HUNw.LUbk = new wd7(cUfV);
            HUNw.WUbO[0] = new wd7(cUfV);
            HUNw.WUbO[1] = new wd7(AUfY);
            HUNw.WUbO[2] = new wd7(YUfG);
            HUNw.WUbO[3] = new wd7(lUfn);
            yUNc = 2;
            HUNw.OUbR = 4 * (HUNw.sUb0 - 2 * mcuCols);
          }
          else if (HUNw.sUbo[0] == 2)
          {
            HUNw.YUbF = 1;
            HUNw.QUbG = 384;
            HUNw.LUbk = new wd7(OUf2);
            HUNw.WUbO[0] = new wd7(OUf2);
            HUNw.WUbO[1] = new wd7(dUfo);
            HUNw.WUbO[2] = new wd7(UUfT);
            HUNw.WUbO[3] = new wd7(TUfF);
            yUNc = 2;
            mcuRows = (height + 15) >> 4;
            HUNw.OUbR = 8 * (HUNw.sUb0 - mcuCols);
            HUNw.BUbI = 16;
          }
        }
        else
        {
          return 14;
        }
      }
      else
      {
        return 14;
      }
      HUNw.NUbV = mcuCols;
      HUNw.UUbY = mcuRows;
      // Type-192 frames split into RUNr strips of one MCU row: height 100 with 16-row MCUs gives
      // VUNZ 16 and RUNr (16 + 99) / 16 = 7. Whole-image frames use one strip as tall as the
      // image.
      if (!yUND)
      {
        VUNZ = HUNw.BUbI;
        RUNr = (VUNZ + height - 1) / VUNZ;
      }
      else
      {
        RUNr = 1;
        VUNZ = height;
      }
      rUNL = RUNr;
      // rUN9 is one strip in aggressive mode or above the iUNd limit, otherwise every strip.
      if ((FUNQ == DRAROVEL_LayerDormantMode.Agressive) || ((HUNw.VUb5 * HUNw.TUbM) > (iUNd * 1000000.0)))
      {
        rUN9 = 1;
      }
      else
      {
        rUN9 = RUNr;
      }
      // WUNu is the ints in one output row; wUNY, one strip, rounds strip height up to whole MCU
      // rows and row length up to whole MCU widths. Gray at width 100: sUb0 104, WUNu 208, and an
      // 8-row strip gives wUNY = 8 × 208 = 1664.
      WUNu = HUNw.sUb0 * yUNc;
      wUNY = ((VUNZ + HUNw.BUbI - 1) / HUNw.BUbI * HUNw.BUbI) *
              ((WUNu + HUNw.hUb9 - 1) / HUNw.hUb9 * HUNw.hUb9);
      oUNV = rUN9 * wUNY;
      System.Array.Resize<int>(ref bUNF, oUNV);
      if (bUNF == null)
      {
        rUN9 = 1;
        oUNV = wUNY;
      }
      else
      {
        bUNF = null;
      }
      HUNw.UUbs = 0;
      // One QUbG-int MCU of coefficients for every MCU in the image.
      if (yUND)
      {
        last = HUNw.UUbY * HUNw.NUbV * HUNw.QUbG;
        System.Array.Resize<int>(ref QUNO, last);
      }
      // One checkpoint entry per strip; cUNx keeps predictors for up to four components.
      System.Array.Resize<uint>(ref RUNp, RUNr);
      System.Array.Resize<int[]>(ref cUNx, RUNr);
      last = RUNr - 1;
      for (idx = 0; idx <= last; idx++)
      {
        cUNx[idx] = new int[4];
      }
      System.Array.Resize<uint>(ref BUNm, RUNr);
      System.Array.Resize<int>(ref EUN8, RUNr);
      System.Array.Resize<int>(ref UUNJ, RUNr);
      return 0;
    }
    /// <summary>
    /// Parses a scan header, checks it against the frame, and for whole-image frames decodes the
    /// scan at once. Returns 0 or the first non-zero status.
    /// </summary>
    protected internal int cUbi()
    {
      int scanIdx, compIdx, components, scanComponents, length;
      byte componentId, spectralStart, spectralEnd, approxHigh, approxLow, dcTable, acTable, quantTable, value;
      int status, marker;
      if (!HUNw.hUbf)
      {
        return 15;
      }
      marker = HUNw.PUbC;
      components = HUNw.uUby;
      length = qUbt();
      scanComponents = YUbz();
      HUNw.xUbc = scanComponents;
      if ((scanComponents != 1) && (scanComponents != components))
      {
        return 16;
      }
      if (length != (scanComponents * 2 + 6))
      {
        return 17;
      }
      int lastScan = scanComponents - 1;
      // Maps each scan component id to its frame index in CUbu; an id matching no frame component
      // gives 67.
      for (scanIdx = 0; scanIdx <= lastScan; scanIdx++)
      {
        componentId = YUbz();
        int lastComp = components - 1;
        for (compIdx = 0; compIdx <= lastComp; compIdx++)
        {
          if (componentId == HUNw.RUbE[compIdx])
            break;
          if (compIdx == components - 1)
          {
            return 67;
          }
        }
        HUNw.CUbu[scanIdx] = compIdx;
        value = YUbz();
        dcTable = (byte)(value >> 4);
        HUNw.VUbj[scanIdx] = dcTable;
        // Type-192 frames accept table ids 0–1, other types 0–3.
        if (((marker == 192) && (dcTable > 1)) || (dcTable > 3))
        {
          return 60;
        }
        acTable = (byte)(value & 15);
        HUNw.xUbB[scanIdx] = acTable;
        if (((marker == 192) && (acTable > 1)) || (acTable > 3))
        {
          return 61;
        }
        // The component's quantization table must already have come from a table segment (DUbr set
        // by nUbP), else 86.
        quantTable = HUNw.BUbT[compIdx];
        if ((HUNw.DUbr[quantTable] == null))
        {
          return 86;
        }
      }
      spectralStart = YUbz();
      HUNw.hUbp = spectralStart;
      // Non-progressive scans must span 0–63 with no approximation bits; progressive scans need
      // start ≤ end ≤ 63, a DC scan (start 0) must end at 0, and approximation nibbles are capped
      // at 13.
      if (((marker != 194) && (spectralStart != 0)) || (spectralStart > 63))
      {
        return 18;
      }
      spectralEnd = YUbz();
      HUNw.OUbx = spectralEnd;
      bool badEnd = ((marker != 194) && (spectralEnd != 63)) ||
                    ((marker == 194) && (spectralStart == 0) && (spectralEnd != 0));
      if (badEnd || (spectralStart > spectralEnd) || (spectralEnd > 63))
      {
        return 19;
      }
      value = YUbz();
      approxHigh = (byte)(value >> 4);
      HUNw.EUbm = approxHigh;
      if (((marker != 194) && (approxHigh != 0)) || (approxHigh > 13))
      {
        return 20;
      }
      approxLow = (byte)(value & 15);
      HUNw.XUb8 = approxLow;
      if (((marker != 194) && (approxLow != 0)) || (approxLow > 13))
      {
        return 21;
      }
      // Each scan starts with zero DC predictors and restart index 0.
      HUNw.CUbq[0] = 0;
      HUNw.CUbq[1] = 0;
      HUNw.CUbq[2] = 0;
      HUNw.CUbq[3] = 0;
      HUNw.zUbZ = 0;
      // AC-band or single-component scans go block by block through QUfW, then pUfZ(false)
      // re-renders the whole image from QUNO. Interleaved DC scans of whole-image frames decode
      // and render together in pUfZ(true); type-192 scans decode nothing here.
      if (((spectralStart > 0) || (scanComponents != components)))
      {
        status = QUfW();
        if (status != 0)
        {
          return status;
        }
        pUfZ(false);
      }
      else
      {
        if (yUND)
        {
          status = pUfZ(true);
        }
        else
        {
          status = 0;
        }
        if (status != 0)
        {
          return status;
        }
      }
      // Whole bytes still held in the bit buffer are returned to the stream so the next marker is
      // read from its true position.
      if (yUND)
      {
        aUfL();
      }
      return 0;
    }
    /// <summary>
    /// Each table is a precision/id byte plus 64 entries of 1 byte (65 bytes in all) or 2 bytes
    /// (129). A 67-byte segment leaves 65, one table takes it to 0 and the result is 0. A leftover
    /// too small for another table gives 25, and a zero entry gives 24.
    /// </summary>
    protected internal int nUbP()
    {
      int idx;
      byte value;
      int remaining = qUbt() - 2;
      byte precision, tableId;
      while (remaining >= 65)
      {
        value = YUbz();
        precision = (byte)(value >> 4);
        if (precision > 1)
        {
          return 22;
        }
        tableId = (byte)(value & 15);
        if (tableId > 3)
        {
          return 23;
        }
        HUNw.DUbr[tableId] = FUNT[tableId];
        for (idx = 0; idx <= 63; idx++)
        {
          if (precision == 1)
          {
            FUNT[tableId][idx] = qUbt();
          }
          else
          {
            FUNT[tableId][idx] = YUbz();
          }
          if (FUNT[tableId][idx] == 0)
          {
            return 24;
          }
        }
        if (precision == 1)
        {
          remaining -= 129;
        }
        else
        {
          remaining -= 65;
        }
      }
      int result;
      if (remaining != 0)
      {
        result = 25;
      }
      else
      {
        result = 0;
      }
      return result;
    }
    /// <summary>
    /// The segment must be exactly 4 bytes long. EUbW is the running count of MCUs before the next
    /// restart marker and pUbJ the value it reloads to; with pUbJ 0 the decoders never check for
    /// restarts.
    /// </summary>
    protected internal int nUbe()
    {
      ushort length = qUbt();
      if (length != 4)
      {
        return 26;
      }
      HUNw.EUbW = qUbt();
      HUNw.pUbJ = HUNw.EUbW;
      return 0;
    }
    /// <summary>
    /// At a restart boundary: aUfL returns unused buffered bytes to the stream, nUbh reads the
    /// marker, zUbZ advances modulo 8 (7 wraps to 0), the countdown reloads and all four DC
    /// predictors restart from 0.
    /// </summary>
    protected internal int wUbK()
    {
      aUfL();
      int status = nUbh();
      if (status != 0)
      {
        return status;
      }
      HUNw.zUbZ = HUNw.zUbZ + 1;
      HUNw.zUbZ = HUNw.zUbZ & 7;
      HUNw.EUbW = HUNw.pUbJ;
      HUNw.CUbq[0] = 0;
      HUNw.CUbq[1] = 0;
      HUNw.CUbq[2] = 0;
      HUNw.CUbq[3] = 0;
      return 0;
    }
    /// <summary>
    /// Reads the whole payload (length minus its two length bytes). If at least 12 bytes begin with
    /// a fixed five-byte signature, byte 11 sets FUN0: 0 gives 5, anything else 0. tUbS consults
    /// FUN0 only for four-component frames.
    /// </summary>
    protected internal int xUb1()
    {
      ushort length;
      byte[] data = null;
      length = (ushort)(qUbt() - 2);
      byte transform;
      int size = length;
      Array.Resize<byte>(ref data, size);
      cUNW.ReadBuffer(data, length);
      if ((length >= 12) && (data[0] == 65) && (data[1] == 100) && (data[2] == 111) &&
              (data[3] == 98) && (data[4] == 101))
      {
        transform = data[11];
        if (transform == 0)
        {
          FUN0 = 5;
        }
        else
        {
          FUN0 = 0;
        }
      }
      return 0;
    }
    protected internal byte YUbz()
    {
      byte value = 0;
      cUNW.ReadByte(ref value);
      return value;
    }
    /// <summary>
    /// Gray writer at scale 1: copies 8 rows of 8 samples from bUNo, each followed by AUNR so a
    /// pixel takes two ints, stepping 2 × sUb0 ints between rows from offset + uUNk.
    /// </summary>
    protected internal void rUfH(int offset)
    {
      int row, col;
      int src = 0;
      int dst = offset + uUNk;
      int rowStart;
      for (row = 1; row <= 8; row++)
      {
        rowStart = dst;
        for (col = 1; col <= 8; col++)
        {
          bUNF[dst] = bUNo[src];
          src++;
          dst++;
          bUNF[dst] = AUNR;
          dst++;
        }
        dst = rowStart + (2 * HUNw.sUb0);
      }
    }
    /// <summary>
    /// Gray at factor 2: takes samples at even rows and columns (src steps 2, then 10 to jump two
    /// rows) and writes each into a four-int group of sample, AUNR, an untouched int and AUNR, with
    /// 4 × sUb0 ints between rows.
    /// </summary>
    protected internal void wUfU(int offset)
    {
      int row;
      int src = 0;
      int dst = offset + uUNk;
      int rowStart;
      for (row = 1; row <= 4; row++)
      {
        rowStart = dst;
        bUNF[dst] = bUNo[src];
        src += 2;
        dst++;
        bUNF[dst] = AUNR;
        dst += 2;
        bUNF[dst] = AUNR;
        dst++;
        bUNF[dst] = bUNo[src];
        src += 2;
        dst++;
        bUNF[dst] = AUNR;
        dst += 2;
        bUNF[dst] = AUNR;
        dst++;
        bUNF[dst] = bUNo[src];
        src += 2;
        dst++;
        bUNF[dst] = AUNR;
        dst += 2;
        bUNF[dst] = AUNR;
        dst++;
        bUNF[dst] = bUNo[src];
        src += 10;
        dst++;
        bUNF[dst] = AUNR;
        dst += 2;
        bUNF[dst] = AUNR;
        dst = rowStart + 4 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Gray at factor 4: samples 0, 4, 32 and 36 (rows 0 and 4, columns 0 and 4) go into two groups
    /// 8 ints apart on each of two rows 8 × sUb0 apart.
    /// </summary>
    protected internal void tUfl(int offset)
    {
      int src = 0;
      int dst = offset + uUNk;
      int start = dst;
      bUNF[dst] = bUNo[src];
      src += 4;
      dst++;
      bUNF[dst] = AUNR;
      dst += 2;
      bUNF[dst] = AUNR;
      dst += 5;
      bUNF[dst] = bUNo[src];
      src += 28;
      dst++;
      bUNF[dst] = AUNR;
      dst += 2;
      bUNF[dst] = AUNR;
      dst = start + 8 * HUNw.sUb0;
      bUNF[dst] = bUNo[src];
      src += 4;
      dst++;
      bUNF[dst] = AUNR;
      dst += 2;
      bUNF[dst] = AUNR;
      dst += 5;
      bUNF[dst] = bUNo[src];
      dst++;
      bUNF[dst] = AUNR;
      dst += 2;
      bUNF[dst] = AUNR;
    }
    /// <summary>
    /// Gray at factor 8: only the block's first sample, with its two AUNR entries.
    /// </summary>
    protected internal void bUfw(int offset)
    {
      int dst = offset + uUNk;
      bUNF[dst] = bUNo[0];
      dst++;
      bUNF[dst] = AUNR;
      dst += 2;
      bUNF[dst] = AUNR;
    }
    /// <summary>
    /// Layout 3 at scale 1: component planes sit in bUNo at 0, 64, 128 and, with yUNc 4, 192; each
    /// pixel interleaves one sample of each into yUNc consecutive ints, rows yUNc × sUb0 apart.
    /// </summary>
    protected internal void MUfd(int offset)
    {
      int row, col, dst, rowStart;
      int src0 = 0;
      int src1 = 64;
      int src2 = 128;
      int src3 = 192;
      dst = offset + uUNk;
      for (row = 1; row <= 8; row++)
      {
        rowStart = dst;
        for (col = 1; col <= 8; col++)
        {
          bUNF[dst] = bUNo[src0];
          dst++;
          src0++;
          bUNF[dst] = bUNo[src1];
          dst++;
          src1++;
          bUNF[dst] = bUNo[src2];
          dst++;
          src2++;
          if (yUNc == 4)
          {
            bUNF[dst] = bUNo[src3];
            dst++;
            src3++;
          }
        }
        dst = rowStart + yUNc * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Layout 3 at factor 2: samples at even rows and columns, pixels 2 × yUNc ints apart (the +4
    /// or +5 step lands there), rows 2 × yUNc × sUb0 apart.
    /// </summary>
    protected internal void tUf3(int offset)
    {
      int row, dst, rowStart;
      int src0 = 0;
      int src1 = 64;
      int src2 = 128;
      int src3 = 192;
      dst = offset + uUNk;
      for (row = 1; row <= 4; row++)
      {
        rowStart = dst;
        bUNF[dst] = bUNo[src0];
        dst++;
        bUNF[dst] = bUNo[src1];
        dst++;
        bUNF[dst] = bUNo[src2];
        if (yUNc == 4)
        {
          dst++;
          bUNF[dst] = bUNo[src3];
          dst += 5;
        }
        else
        {
          dst += 4;
        }
        src0 += 2;
        src1 += 2;
        src2 += 2;
        src3 += 2;
        bUNF[dst] = bUNo[src0];
        dst++;
        bUNF[dst] = bUNo[src1];
        dst++;
        bUNF[dst] = bUNo[src2];
        if (yUNc == 4)
        {
          dst++;
          bUNF[dst] = bUNo[src3];
          dst += 5;
        }
        else
        {
          dst += 4;
        }
        src0 += 2;
        src1 += 2;
        src2 += 2;
        src3 += 2;
        bUNF[dst] = bUNo[src0];
        dst++;
        bUNF[dst] = bUNo[src1];
        dst++;
        bUNF[dst] = bUNo[src2];
        if (yUNc == 4)
        {
          dst++;
          bUNF[dst] = bUNo[src3];
          dst += 5;
        }
        else
        {
          dst += 4;
        }
        src0 += 2;
        src1 += 2;
        src2 += 2;
        src3 += 2;
        bUNF[dst] = bUNo[src0];
        dst++;
        bUNF[dst] = bUNo[src1];
        dst++;
        bUNF[dst] = bUNo[src2];
        if (yUNc == 4)
        {
          dst++;
          bUNF[dst] = bUNo[src3];
        }
        src0 += 10;
        src1 += 10;
        src2 += 10;
        src3 += 10;
        dst = rowStart + 2 * yUNc * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Layout 3 at factor 4: samples 0, 4, 32 and 36 of each plane, pixels 4 × yUNc ints apart,
    /// rows 4 × yUNc × sUb0 apart.
    /// </summary>
    protected internal void YUfC(int offset)
    {
      int dst = offset + uUNk;
      int start;
      short src0 = 0;
      short src1 = 64;
      short src2 = 128;
      short src3 = 192;
      start = dst;
      bUNF[dst] = bUNo[src0];
      dst++;
      bUNF[dst] = bUNo[src1];
      dst++;
      bUNF[dst] = bUNo[src2];
      if (yUNc == 4)
      {
        dst++;
        bUNF[dst] = bUNo[src3];
      }
      src0 += 4;
      src1 += 4;
      src2 += 4;
      src3 += 4;
      if (yUNc == 4)
      {
        dst += 13;
      }
      else
      {
        dst += 10;
      }
      bUNF[dst] = bUNo[src0];
      dst++;
      bUNF[dst] = bUNo[src1];
      dst++;
      bUNF[dst] = bUNo[src2];
      if (yUNc == 4)
      {
        dst++;
        bUNF[dst] = bUNo[src3];
      }
      src0 += 28;
      src1 += 28;
      src2 += 28;
      src3 += 28;
      dst = start + 4 * yUNc * HUNw.sUb0;
      bUNF[dst] = bUNo[src0];
      dst++;
      bUNF[dst] = bUNo[src1];
      dst++;
      bUNF[dst] = bUNo[src2];
      if (yUNc == 4)
      {
        dst++;
        bUNF[dst] = bUNo[src3];
      }
      src0 += 4;
      src1 += 4;
      src2 += 4;
      src3 += 4;
      if (yUNc == 4)
      {
        dst += 13;
      }
      else
      {
        dst += 10;
      }
      bUNF[dst] = bUNo[src0];
      dst++;
      bUNF[dst] = bUNo[src1];
      dst++;
      bUNF[dst] = bUNo[src2];
      if (yUNc == 4)
      {
        dst++;
        bUNF[dst] = bUNo[src3];
      }
    }
    /// <summary>
    /// Layout 3 at factor 8: the first sample of each plane only.
    /// </summary>
    protected internal void xUfM(int offset)
    {
      int dst = offset + uUNk;
      bUNF[dst] = bUNo[0];
      dst++;
      bUNF[dst] = bUNo[64];
      dst++;
      bUNF[dst] = bUNo[128];
      if (yUNc == 4)
      {
        dst++;
        bUNF[dst] = bUNo[192];
      }
    }
    /// <summary>
    /// Layout 2 with two stacked luma blocks (128 contiguous luma, Cb at 128, Cr at 192): 16 rows
    /// of four Y, Cb, Y, Cr groups, so two luma samples share one Cb and one Cr. yUf5, tUf0, aUfy
    /// and OUfE have identical bodies, so every factor uses this pattern.
    /// </summary>
    protected internal void yUf5(int offset)
    {
      int row, col, dst;
      int lum = 0;
      int cb = 128;
      int cr = 192;
      dst = offset + uUNk;
      int rowStart = dst;
      for (row = 1; row <= 16; row++)
      {
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
      }
    }
    protected internal void tUf0(int offset)
    {
      int row, col, dst;
      int lum = 0;
      int cb = 128;
      int cr = 192;
      dst = offset + uUNk;
      int rowStart = dst;
      for (row = 1; row <= 16; row++)
      {
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
      }
    }
    protected internal void aUfy(int offset)
    {
      int row, col, dst;
      int lum = 0;
      int cb = 128;
      int cr = 192;
      dst = offset + uUNk;
      int rowStart = dst;
      for (row = 1; row <= 16; row++)
      {
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
      }
    }
    protected internal void OUfE(int offset)
    {
      int row, col, dst;
      int lum = 0;
      int cb = 128;
      int cr = 192;
      dst = offset + uUNk;
      int rowStart = dst;
      for (row = 1; row <= 16; row++)
      {
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[lum];
          dst++;
          lum++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
      }
    }
    /// <summary>
    /// Layout 1 at scale 1 (luma blocks at 0, 64, 128, 192; Cb 256; Cr 320): each row takes four Y,
    /// Cb, Y, Cr groups from the left block and four from the right. The start is 2 × offset
    /// because pUfZ advances outPos by yUNc × 8 = 16 per MCU while a 16-pixel MCU spans 32 ints.
    /// </summary>
    protected internal void OUf2(int offset)
    {
      int row, col;
      int dst = 2 * offset + uUNk;
      int y0 = 0;
      int y1 = 64;
      int y2 = 128;
      int y3 = 192;
      int cb = 256;
      int cr = 320;
      int rowStart;
      for (row = 0; row <= 3; row++)
      {
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y0++;
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y0++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y1++;
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y1++;
        }
        // Chroma steps back to the start of its row so the next output row reuses the same eight
        // Cb and Cr samples.
        cb -= 8;
        cr -= 8;
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y0++;
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y0++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y1++;
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y1++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
      }
      for (row = 0; row <= 3; row++)
      {
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y2];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y2++;
          bUNF[dst] = bUNo[y2];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y2++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y3];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y3++;
          bUNF[dst] = bUNo[y3];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y3++;
        }
        cb -= 8;
        cr -= 8;
        dst = rowStart + 2 * HUNw.sUb0;
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y2];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y2++;
          bUNF[dst] = bUNo[y2];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y2++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y3];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          y3++;
          bUNF[dst] = bUNo[y3];
          dst++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
          y3++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Layout 1 at factor 2: every second luma sample with one Cb and one Cr per group (Y, Cb,
    /// untouched, Cr), y += 8 skipping a luma row, output rows 4 × sUb0 apart.
    /// </summary>
    protected internal void dUfo(int offset)
    {
      int row, col;
      int dst = 2 * offset + uUNk;
      int y0 = 0;
      int y1 = 64;
      int y2 = 128;
      int y3 = 192;
      int cb = 256;
      int cr = 320;
      int rowStart;
      for (row = 0; row <= 3; row++)
      {
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y0 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y1 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        y0 += 8;
        y1 += 8;
        dst = rowStart + 4 * HUNw.sUb0;
      }
      for (row = 0; row <= 3; row++)
      {
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y2];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y2 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y3];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y3 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        y2 += 8;
        y3 += 8;
        dst = rowStart + 4 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Layout 1 at factor 4: luma samples 0 and 4 of rows 0 and 4 of each block, with chroma
    /// stepping 2 along a row and 10 more to the next used row; rows 8 × sUb0 apart.
    /// </summary>
    protected internal void UUfT(int offset)
    {
      int row;
      int dst = 2 * offset + uUNk;
      int y0 = 0;
      int y1 = 64;
      int y2 = 128;
      int y3 = 192;
      int cb = 256;
      int cr = 320;
      int rowStart;
      for (row = 0; row <= 1; row++)
      {
        rowStart = dst;
        bUNF[dst] = bUNo[y0];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        y0 += 4;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y0];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y1];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        y1 += 4;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y1];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        y0 += 28;
        y1 += 28;
        cb += 10;
        cr += 10;
        dst = rowStart + 8 * HUNw.sUb0;
      }
      for (row = 0; row <= 1; row++)
      {
        rowStart = dst;
        bUNF[dst] = bUNo[y2];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        y2 += 4;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y2];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y3];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        dst += 5;
        y3 += 4;
        cb += 2;
        cr += 2;
        bUNF[dst] = bUNo[y3];
        dst++;
        bUNF[dst] = bUNo[cb];
        dst += 2;
        bUNF[dst] = bUNo[cr];
        y2 += 28;
        y3 += 28;
        cb += 10;
        cr += 10;
        dst = rowStart + 8 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Layout 1 at factor 8: the first sample of each luma block with Cb and Cr taken at 256/320,
    /// +4, +32 and +36, rows 16 × sUb0 apart.
    /// </summary>
    protected internal void TUfF(int offset)
    {
      int dst = 2 * offset + uUNk;
      int cb = 256;
      int cr = 320;
      int start = dst;
      bUNF[dst] = bUNo[0];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
      cb += 4;
      cr += 4;
      dst += 13;
      bUNF[dst] = bUNo[64];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
      cb += 28;
      cr += 28;
      dst = start + 16 * HUNw.sUb0;
      bUNF[dst] = bUNo[128];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
      cb += 4;
      cr += 4;
      dst += 13;
      bUNF[dst] = bUNo[192];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
    }
    /// <summary>
    /// Layout 2 with two luma blocks side by side (0 and 64; Cb 128; Cr 192): each of 8 rows takes
    /// four Y, Cb, Y, Cr groups from the left block, then four from the right. YUfG has the same
    /// body.
    /// </summary>
    protected internal void cUfV(int offset)
    {
      int row, col, dst;
      int y0 = 0;
      int y1 = 64;
      int cb = 128;
      int cr = 192;
      dst = 2 * offset + uUNk;
      int rowStart;
      for (row = 1; row <= 8; row++)
      {
        rowStart = dst;
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          y0++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[y0];
          dst++;
          y0++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          y1++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[y1];
          dst++;
          y1++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Same layout at factor 2: every second luma sample, groups Y, Cb, untouched, Cr, luma rows
    /// skipped by y += 8, output rows 4 × sUb0 apart.
    /// </summary>
    protected internal void AUfY(int offset)
    {
      int row, col;
      int dst = 2 * offset + uUNk;
      int y0 = 0;
      int y1 = 64;
      int cb = 128;
      int cr = 192;
      int rowStart;
      for (row = 0; row <= 3; row++)
      {
        rowStart = dst;
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y0 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        for (col = 0; col <= 3; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          bUNF[dst] = bUNo[cb];
          dst += 2;
          cb++;
          y1 += 2;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        y0 += 8;
        y1 += 8;
        dst = rowStart + 4 * HUNw.sUb0;
      }
    }
    protected internal void YUfG(int offset)
    {
      int row, col, dst;
      int y0 = 0;
      int y1 = 64;
      int cb = 128;
      int cr = 192;
      dst = 2 * offset + uUNk;
      int rowStart;
      for (row = 1; row <= 8; row++)
      {
        rowStart = dst;
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[y0];
          dst++;
          y0++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[y0];
          dst++;
          y0++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        for (col = 1; col <= 4; col++)
        {
          bUNF[dst] = bUNo[y1];
          dst++;
          y1++;
          bUNF[dst] = bUNo[cb];
          dst++;
          cb++;
          bUNF[dst] = bUNo[y1];
          dst++;
          y1++;
          bUNF[dst] = bUNo[cr];
          dst++;
          cr++;
        }
        dst = rowStart + 2 * HUNw.sUb0;
      }
    }
    /// <summary>
    /// Same layout at factor 8: the first sample of each luma block with Cb and Cr at offsets 0 and
    /// 4.
    /// </summary>
    protected internal void lUfn(int offset)
    {
      int dst;
      int cb = 128;
      int cr = 192;
      dst = 2 * offset + uUNk;
      bUNF[dst] = bUNo[0];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
      cb += 4;
      cr += 4;
      dst += 13;
      bUNF[dst] = bUNo[64];
      dst++;
      bUNF[dst] = bUNo[cb];
      dst += 2;
      bUNF[dst] = bUNo[cr];
    }
    /// <summary>
    /// Decodes one block from the bit reader without storing it: the DC difference only updates
    /// CUbq[component], and AC values are consumed and dropped. When fewer than 16 bits are
    /// buffered, a 16-bit word from SUfA is OR-ed in just below the valid bits, which stay
    /// left-aligned in cUbQ.
    /// </summary>
    protected internal void oUfR(int component)
    {
      uint bits;
      int count;
      uint index;
      int pos;
      sbyte size, len;
      byte run, extra;
      byte dcTable = HUNw.VUbj[component];
      byte acTable = HUNw.xUbB[component];
      pdB table = HUNw.CUbL[0][dcTable];
      bits = HUNw.cUbQ;
      count = HUNw.fUba;
      if (count < 16)
      {
        bits |= (uint)SUfA() << 16 - count;
        count += 16;
      }
      // The top 8 bits index vUbU (code length) and mUbl (symbol). A length of 0 means a longer
      // code, so the top 12 bits index aUbA and QUbH instead.
      index = bits >> 24;
      len = table.vUbU[(int)index];
      if (len > 0)
      {
        size = (sbyte)table.mUbl[(int)index];
      }
      else
      {
        index = bits >> 16 & 4095u;
        len = table.aUbA[(int)index];
        size = (sbyte)table.QUbH[(int)index];
      }
      bits <<= len;
      count -= len;
      if (count < size)
      {
        bits |= (uint)SUfA() << 16 - count;
        count += 16;
      }
      // A leading 0 in the value bits marks a negative number, which adl.wU4o[size] corrects.
      bool negative = (bits & 0x80000000) == 0;
      int value = (size == 0) ? 0 : (int)(bits >> 32 - size);
      bits <<= size;
      count -= size;
      if (negative)
      {
        value += adl.wU4o[size];
      }
      HUNw.CUbq[component] = value + HUNw.CUbq[component];
      table = HUNw.CUbL[1][acTable];
      for (pos = 1; pos < 64; pos++)
      {
        if (count < 16)
        {
          bits |= (uint)SUfA() << 16 - count;
          count += 16;
        }
        index = bits >> 24;
        len = table.vUbU[(int)index];
        if (len > 0)
        {
          size = (sbyte)table.mUbl[(int)index];
        }
        else
        {
          index = bits >> 16 & 4095u;
          len = table.aUbA[(int)index];
          size = (sbyte)table.QUbH[(int)index];
        }
        bits <<= len;
        count -= len;
        // The high nibble is the zero run and the low nibble the value size. Size 0 with run 15
        // skips 16 positions (15 here plus the loop step); size 0 with any other run ends the
        // block.
        run = (byte)(size >> 4);
        extra = (byte)(size & 15);
        if (extra > 0)
        {
          if (run > 0)
          {
            pos += run;
          }
          if (count < extra)
          {
            bits |= (uint)SUfA() << 16 - count;
            count += 16;
          }
          bits <<= extra;
          count -= extra;
        }
        else
        {
          if (run != 15)
          {
            break;
          }
          pos += 15;
        }
      }
      HUNw.cUbQ = bits;
      HUNw.fUba = count;
    }
    /// <summary>
    /// Baseline decode of one block into bUNo[offset..offset+63] in zigzag order. Only non-zero
    /// coefficients are written, so callers zero the block first with KUfu. The DC value is the
    /// decoded difference plus CUbq[component], which then holds the new value. The bit state is
    /// written back to HUNw, and the result is 0.
    /// </summary>
    protected internal int IUfI(int offset, int component)
    {
      uint bits;
      int count;
      uint index;
      int pos;
      byte size, len, run, extra;
      byte dcTable = HUNw.VUbj[component];
      byte acTable = HUNw.xUbB[component];
      pdB table = HUNw.CUbL[0][dcTable];
      bits = HUNw.cUbQ;
      count = HUNw.fUba;
      if (count < 16)
      {
        bits |= (uint)SUfA() << 16 - count;
        count += 16;
      }
      index = bits >> 24;
      len = (byte)table.vUbU[(int)index];
      if (len > 0)
      {
        size = table.mUbl[(int)index];
      }
      else
      {
        index = bits >> 16 & 4095u;
        len = (byte)table.aUbA[(int)index];
        size = table.QUbH[(int)index];
      }
      bits <<= len;
      count -= len;
      if (count < size)
      {
        bits |= (uint)SUfA() << 16 - count;
        count += 16;
      }
      bool negative = (bits & 0x80000000) == 0;
      int value = (size == 0) ? 0 : (int)(bits >> 32 - size);
      bits <<= size;
      count -= size;
      if (negative)
        value += adl.wU4o[size];
      bUNo[offset] = value + HUNw.CUbq[component];
      HUNw.CUbq[component] = bUNo[offset];
      table = HUNw.CUbL[1][acTable];
      int coef;
      for (pos = offset + 1; pos < offset + 64; pos++)
      {
        if (count < 16)
        {
          bits |= (uint)SUfA() << 16 - count;
          count += 16;
        }
        index = bits >> 24;
        len = (byte)table.vUbU[(int)index];
        if (len > 0)
        {
          size = table.mUbl[(int)index];
        }
        else
        {
          index = bits >> 16 & 4095u;
          len = (byte)table.aUbA[(int)index];
          size = table.QUbH[(int)index];
        }
        bits <<= len;
        count -= len;
        run = (byte)(size >> 4);
        extra = (byte)(size & 15);
        if (extra > 0)
        {
          if (run > 0)
          {
            pos += run;
          }
          if (count < extra)
          {
            bits |= (uint)SUfA() << 16 - count;
            count += 16;
          }
          coef = (int)(bits >> 32 - extra);
          negative = (bits & 0x80000000) == 0;
          bits <<= extra;
          count -= extra;
          if (negative)
            coef += adl.wU4o[extra];
          // A run can carry pos past the block; that value is consumed but not stored.
          if (pos < offset + 64)
          {
            bUNo[pos] = coef;
          }
        }
        else
        {
          if (run != 15)
            break;
          pos += 15;
        }
      }
      HUNw.cUbQ = bits;
      HUNw.fUba = count;
      int result = 0;
      return result;
    }
    /// <summary>
    /// Progressive DC first pass: decodes one DC difference, adds the predictor, keeps the sum as
    /// the new predictor, and stores it shifted left by XUb8 into bUNo[offset]; AC positions are
    /// left alone.
    /// </summary>
    protected internal int HUf9(int offset, int component)
    {
      uint bits = HUNw.cUbQ;
      int count = HUNw.fUba;
      if (count < 16)
      {
        bits |= (uint)(SUfA() << 16 - count);
        count += 16;
      }
      uint index;
      byte size, len;
      byte dcTable = HUNw.VUbj[component];
      pdB table = HUNw.CUbL[0][dcTable];
      index = bits >> 24;
      len = (byte)table.vUbU[(int)index];
      if (len > 0)
      {
        size = table.mUbl[(int)index];
      }
      else
      {
        index = (uint)((int)bits >> 16 & 4095);
        len = (byte)table.aUbA[(int)index];
        size = table.QUbH[(int)index];
      }
      bits <<= len;
      count -= len;
      if (count < size)
      {
        bits |= (uint)(SUfA() << 16 - count);
        count += 16;
      }
      int value = (size == 0) ? 0 : (int)(bits >> (32 - size));
      bits <<= size;
      count -= size;
      // Size 3 with bits 010 gives 2, below 4, so 2 − 8 + 1 = −5. With size 0, C# masks the shift
      // count −1 to 31, so 1 << −1 is int.MinValue and a zero value stays 0.
      if (value < (1 << (size - 1)))
      {
        value += (-1 << size) + 1;
      }
      int prediction = HUNw.CUbq[component];
      value += prediction;
      HUNw.CUbq[component] = value;
      byte shift = HUNw.XUb8;
      value <<= shift;
      bUNo[offset] = value;
      HUNw.cUbQ = bits;
      HUNw.fUba = count;
      int result = 0;
      return result;
    }
    /// <summary>
    /// Progressive AC first pass for a one-component scan, positions hUbp through OUbx, using the
    /// AC table of scan slot 0 and storing values shifted by XUb8. rUbb counts blocks still covered
    /// by an end-of-band run; while it is positive the block reads no bits and the count drops by
    /// one.
    /// </summary>
    protected internal int dUfO(int offset, int component)
    {
      uint bits;
      int count;
      uint index;
      int pos;
      byte size, len, run, extra, acTable;
      pdB table;
      int coef;
      byte start, end, shift;
      int eobRun = HUNw.rUbb;
      if (eobRun > 0)
      {
        eobRun--;
      }
      else
      {
        acTable = HUNw.xUbB[0];
        table = HUNw.CUbL[1][acTable];
        bits = HUNw.cUbQ;
        count = HUNw.fUba;
        start = HUNw.hUbp;
        end = HUNw.OUbx;
        shift = HUNw.XUb8;
        for (pos = start; pos <= end; pos++)
        {
          if (count < 16)
          {
            bits |= (uint)(SUfA() << 16 - count);
            count += 16;
          }
          index = bits >> 24;
          len = (byte)table.vUbU[(int)index];
          if (len > 0)
          {
            size = table.mUbl[(int)index];
          }
          else
          {
            index = bits >> 16 & 4095u;
            len = (byte)table.aUbA[(int)index];
            size = table.QUbH[(int)index];
          }
          bits <<= len;
          count -= len;
          run = (byte)(size >> 4);
          extra = (byte)(size & 15);
          if (extra > 0)
          {
            pos += run;
            if (count < extra)
            {
              bits |= (uint)(SUfA() << 16 - count);
              count += 16;
            }
            coef = (int)(bits >> 32 - extra);
            bits <<= extra;
            count -= extra;
            if (coef < (1 << (extra - 1)))
            {
              coef += (-1 << extra) + 1;
            }
            if (pos <= 63)
            {
              bUNo[offset + pos] = coef << shift;
            }
          }
          else if (run == 15)
          {
            pos += 15;
          }
          else
          {
            // Run 2 with extra bits 11 gives 4 + 3 = 7 blocks, less this one: 6 later blocks read
            // nothing.
            eobRun = 1 << run;
            if (run > 0)
            {
              if (count < run)
              {
                bits |= (uint)(SUfA() << 16 - count);
                count += 16;
              }
              eobRun += (int)(bits >> 32 - run);
              bits <<= run;
              count -= run;
            }
            eobRun--;
            break;
          }
        }
        HUNw.cUbQ = bits;
        HUNw.fUba = count;
      }
      HUNw.rUbb = eobRun;
      int result = 0;
      return result;
    }
    protected internal void KUfu(int offset, int count)
    {
      int idx;
      int last = offset + count - 1;
      for (idx = offset; idx <= last; idx++)
      {
        bUNo[idx] = 0;
      }
    }
    protected internal void JUfj(int source, int target, int count)
    {
      int idx;
      int pos = target;
      int last = source + count - 1;
      for (idx = source; idx <= last; idx++)
      {
        QUNO[pos] = bUNo[idx];
        pos++;
      }
    }
    /// <summary>
    /// Copies count coefficients from QUNO starting at source into bUNo starting at target, the
    /// reverse of JUfj.
    /// </summary>
    protected internal void xUfB(int source, int target, int count)
    {
      int idx;
      int pos = source;
      int last = target + count - 1;
      for (idx = target; idx <= last; idx++)
      {
        bUNo[idx] = QUNO[pos];
        pos++;
      }
    }
    /// <summary>
    /// Dequantizes one block and undoes zigzag order: stored coefficient k is multiplied by
    /// quant[k] and placed at its row-major position in EUN2, so quantization tables are kept in
    /// stream order. The third stored value (k = 2) lands at EUN2[8], row 1 column 0.
    /// </summary>
    protected internal void BUfp(int offset, int[] quant)
    {
      EUN2[0] = bUNo[0 + offset] * quant[0];
      EUN2[1] = bUNo[1 + offset] * quant[1];
      EUN2[8] = bUNo[2 + offset] * quant[2];
      EUN2[16] = bUNo[3 + offset] * quant[3];
      EUN2[9] = bUNo[4 + offset] * quant[4];
      EUN2[2] = bUNo[5 + offset] * quant[5];
      EUN2[3] = bUNo[6 + offset] * quant[6];
      EUN2[10] = bUNo[7 + offset] * quant[7];
      EUN2[17] = bUNo[8 + offset] * quant[8];
      EUN2[24] = bUNo[9 + offset] * quant[9];
      EUN2[32] = bUNo[10 + offset] * quant[10];
      EUN2[25] = bUNo[11 + offset] * quant[11];
      EUN2[18] = bUNo[12 + offset] * quant[12];
      EUN2[11] = bUNo[13 + offset] * quant[13];
      EUN2[4] = bUNo[14 + offset] * quant[14];
      EUN2[5] = bUNo[15 + offset] * quant[15];
      EUN2[12] = bUNo[16 + offset] * quant[16];
      EUN2[19] = bUNo[17 + offset] * quant[17];
      EUN2[26] = bUNo[18 + offset] * quant[18];
      EUN2[33] = bUNo[19 + offset] * quant[19];
      EUN2[40] = bUNo[20 + offset] * quant[20];
      EUN2[48] = bUNo[21 + offset] * quant[21];
      EUN2[41] = bUNo[22 + offset] * quant[22];
      EUN2[34] = bUNo[23 + offset] * quant[23];
      EUN2[27] = bUNo[24 + offset] * quant[24];
      EUN2[20] = bUNo[25 + offset] * quant[25];
      EUN2[13] = bUNo[26 + offset] * quant[26];
      EUN2[6] = bUNo[27 + offset] * quant[27];
      EUN2[7] = bUNo[28 + offset] * quant[28];
      EUN2[14] = bUNo[29 + offset] * quant[29];
      EUN2[21] = bUNo[30 + offset] * quant[30];
      EUN2[28] = bUNo[31 + offset] * quant[31];
      EUN2[35] = bUNo[32 + offset] * quant[32];
      EUN2[42] = bUNo[33 + offset] * quant[33];
      EUN2[49] = bUNo[34 + offset] * quant[34];
      EUN2[56] = bUNo[35 + offset] * quant[35];
      EUN2[57] = bUNo[36 + offset] * quant[36];
      EUN2[50] = bUNo[37 + offset] * quant[37];
      EUN2[43] = bUNo[38 + offset] * quant[38];
      EUN2[36] = bUNo[39 + offset] * quant[39];
      EUN2[29] = bUNo[40 + offset] * quant[40];
      EUN2[22] = bUNo[41 + offset] * quant[41];
      EUN2[15] = bUNo[42 + offset] * quant[42];
      EUN2[23] = bUNo[43 + offset] * quant[43];
      EUN2[30] = bUNo[44 + offset] * quant[44];
      EUN2[37] = bUNo[45 + offset] * quant[45];
      EUN2[44] = bUNo[46 + offset] * quant[46];
      EUN2[51] = bUNo[47 + offset] * quant[47];
      EUN2[58] = bUNo[48 + offset] * quant[48];
      EUN2[59] = bUNo[49 + offset] * quant[49];
      EUN2[52] = bUNo[50 + offset] * quant[50];
      EUN2[45] = bUNo[51 + offset] * quant[51];
      EUN2[38] = bUNo[52 + offset] * quant[52];
      EUN2[31] = bUNo[53 + offset] * quant[53];
      EUN2[39] = bUNo[54 + offset] * quant[54];
      EUN2[46] = bUNo[55 + offset] * quant[55];
      EUN2[53] = bUNo[56 + offset] * quant[56];
      EUN2[60] = bUNo[57 + offset] * quant[57];
      EUN2[61] = bUNo[58 + offset] * quant[58];
      EUN2[54] = bUNo[59 + offset] * quant[59];
      EUN2[47] = bUNo[60 + offset] * quant[60];
      EUN2[55] = bUNo[61 + offset] * quant[61];
      EUN2[62] = bUNo[62 + offset] * quant[62];
      EUN2[63] = bUNo[63 + offset] * quant[63];
    }
    /// <summary>
    /// Decodes one component's blocks of a non-interleaved scan in image order and stores each in
    /// QUNO. Progressive scans reload the block's earlier coefficients first; others start from
    /// zeros. The decoder is IUfI for non-progressive frames, dUfO for a progressive first AC pass
    /// and KUfk for refinement.
    /// </summary>
    protected internal int QUfW()
    {
      int row, col, component;
      byte approxHigh;
      int marker = HUNw.PUbC;
      approxHigh = HUNw.EUbm;
      int pending, offset, blockSize, storePos, height, width, rows, cols, mcuCols, layout;
      ddM decode;
      if (marker != 194)
      {
        decode = new ddM(IUfI);
      }
      else
      {
        if (approxHigh == 0)
        {
          decode = new ddM(dUfO);
        }
        else
        {
          decode = new ddM(bUfc);
        }

        HUNw.rUbb = 0;
      }
      component = HUNw.CUbu[0];
      blockSize = HUNw.QUbG;
      // storePos locates this component's block inside the MCU in QUNO: luma at 0, Cb at QUbG −
      // 128, Cr at QUbG − 64. Layout 1 (384) gives 256 and 320; layout 3 (192) gives 64 and 128.
      if (component == 0)
      {
        storePos = 0;
      }
      else if (component == 1)
      {
        storePos = blockSize - 128;
      }
      else
      {
        storePos = blockSize - 64;
      }
      height = HUNw.TUbM;
      width = HUNw.VUb5;
      rows = (height + 7) / 8;
      cols = (width + 7) / 8;
      layout = HUNw.YUbF;
      // Layout 1 chroma blocks cover 16x16 pixels, halving rows and columns; layout 2 halves only
      // the columns.
      if (component != 0)
      {
        if (layout == 1)
        {
          rows = (height + 15) / 16;
          cols = (width + 15) / 16;
        }

        if (layout == 2)
        {
          cols = (width + 15) / 16;
        }
      }

      pending = 0;
      offset = 0;
      mcuCols = HUNw.NUbV;
      int status;
      int lastRow = rows - 1;
      for (row = 0; row <= lastRow; row++)
      {
        int lastCol = cols - 1;
        for (col = 0; col <= lastCol; col++)
        {
          if (marker == 194)
          {
            pending += storePos;
            xUfB(pending, offset, 64);
            pending = 0;
          }
          else
          {
            KUfu(offset, 64);
          }
          status = decode(offset, 0);
          if ((status != 0))
          {
            return status;
          }
          pending += storePos;
          JUfj(offset, pending, 64);
          pending = 0;
          storePos += blockSize;
          // Luma of layouts 1 and 2 has two blocks per MCU row: after a full MCU step, even
          // columns land on the second block of the same MCU and odd ones on the first block of
          // the next. With QUbG 256, column 0 ends at 256 − 192 = 64 and column 1 at 64 + 256 − 64
          // = 256.
          if (component == 0)
          {
            if ((layout == 1) || (layout == 2))
            {
              if ((col & 1) > 0)
              {
                storePos -= 64;
              }
              else
              {
                storePos -= blockSize - 64;
              }
            }
          }
        }

        // With 2 MCU columns (4 block columns) of layout 1, row 0 ends at 768, and subtracting 384
        // × 2 then adding 128 reaches block 2 of MCU 0; row 1 ends at 896, and subtracting 128
        // gives 768, the first MCU of the next MCU row. An odd block-column count first adds 320.
        if (component == 0)
        {
          if (layout == 1)
          {
            if ((row & 1) > 0)
            {
              if ((cols & 1) > 0)
              {
                storePos += 320;
              }
              storePos -= 128;
            }
            else
            {
              if ((cols & 1) > 0)
              {
                storePos += 320;
              }
              storePos -= 384 * mcuCols;
              storePos += 128;
            }
          }
        }
      }

      return 0;
    }
    /// <summary>
    /// Walks every MCU of an interleaved scan. Blocks are decoded (decodeBlocks) or reloaded from
    /// QUNO, dequantized by BUfp, passed to SUNC, and the MCU is written to bUNF by HUNw.LUbk at
    /// outPos. With decodeBlocks false nothing is read from the stream, so the whole image is
    /// re-rendered from stored coefficients.
    /// </summary>
    protected internal int pUfZ(bool decodeBlocks)
    {
      int row, col, comp, block, components;
      byte approxHigh;
      int marker = HUNw.PUbC;
      approxHigh = HUNw.EUbm;
      int storePos, blockPos, outPos, blockSize, mcuCols, mcuRows, lastRow, lastCol;
      ddM decode;
      if (marker != 194)
      {
        decode = new ddM(IUfI);
      }
      else if (approxHigh == 0)
      {
        decode = new ddM(HUf9);
      }
      else
      {
        decode = new ddM(KUfk);
      }

      mcuCols = HUNw.NUbV;
      mcuRows = HUNw.UUbY;
      blockSize = HUNw.QUbG;
      components = HUNw.uUby;
      storePos = 0;
      blockPos = 0;
      HUNw.UUbs = 0;
      outPos = HUNw.UUbs;
      int hSampling, vSampling;
      byte quantTable;
      int restartInterval, status;
      int mcuStep = yUNc * 8;
      int rowPadding = 0;
      // Extra advance of outPos after each MCU row, derived from OUbR for the layout.
      switch (HUNw.YUbF)
      {
        case 3:
          rowPadding = HUNw.OUbR * 2 * yUNc;
          break;
        case 2:
          rowPadding = HUNw.OUbR * 2;
          break;
        case 1:
          rowPadding = HUNw.OUbR * 2;
          break;
        case 0:
          rowPadding = HUNw.OUbR * 2 * 2;
          break;
      }
      for (row = 1; row <= mcuRows; row++)
      {
        // Records where entropy data starts the first time through, for QUbg, EUfa and the
        // baseline checkpoints.
        if (RUNp[0] == 0U)
        {
          RUNp[0] = (uint)cUNW.Position;
          cUNx[0][0] = 0;
          cUNx[0][1] = 0;
          cUNx[0][2] = 0;
          cUNx[0][3] = 0;
          BUNm[0] = HUNw.cUbQ;
          EUN8[0] = HUNw.fUba;
        }

        for (col = 1; col <= mcuCols; col++)
        {
          if (row == mcuRows)
          {
            lastRow = 1;
          }
          else
          {
            lastRow = 0;
          }

          if (col == mcuCols)
          {
            lastCol = 1;
          }
          else
          {
            lastCol = 0;
          }

          // A DC first pass starts each MCU from zeros; other cases reload the coefficients stored
          // so far.
          if ((decodeBlocks && (approxHigh == 0)))
          {
            KUfu(blockPos, blockSize);
          }
          else
          {
            xUfB(storePos, blockPos, blockSize);
          }

          int lastComp = components - 1;
          for (comp = 0; comp <= lastComp; comp++)
          {
            vSampling = HUNw.sUbo[comp];
            hSampling = HUNw.AUb2[comp];
            quantTable = HUNw.BUbT[comp];
            int lastBlock = vSampling * hSampling - 1;
            for (block = 0; block <= lastBlock; block++)
            {
              if (decodeBlocks)
              {
                status = decode(blockPos, comp);
                if ((status != 0))
                {
                  return status;
                }
                if (marker == 194)
                {
                  JUfj(blockPos, storePos, 64);
                }
              }
              BUfp(blockPos, HUNw.DUbr[quantTable]);
              SUNC(blockPos);
              blockPos += 64;
              storePos += 64;
            }
          }

          blockPos = 0;
          HUNw.LUbk(outPos);
          HUNw.EUbW = HUNw.EUbW - 1;
          restartInterval = HUNw.pUbJ;
          // A restart marker is expected after every pUbJ MCUs, except after the image's last MCU.
          if (!((lastRow > 0) && (lastCol > 0)) && (restartInterval > 0) && (HUNw.EUbW == 0))
          {
            status = wUbK();
            if (status != 0)
            {
              return status;
            }
          }

          outPos += mcuStep;
        }

        // Type-192 frames process only the first MCU row here; wUNB counts such calls starting at
        // 0.
        if ((!yUND))
        {
          if ((wUNB != -1))
          {
            wUNB++;
          }
          else
          {
            wUNB = 0;
          }

          break;
        }

        outPos += rowPadding;
      }

      wUNB = 0;
      return 0;
    }
    /// <summary>
    /// Decodes baseline strip IUNj into bUNF. It resumes from the nearest checkpoint at or before
    /// IUNj, reads a chunk of the stream into memory and decodes forward. Strips before IUNj are
    /// decoded only to record their checkpoints and are not rendered. Afterwards it checkpoints the
    /// next strip and leaves the stream just past the bytes consumed.
    /// </summary>
    protected internal int mUfr()
    {
      wdK.Fdb input = new wdK.Fdb();
      int strip, col, comp, block, components, blockPos, outPos, blockSize, mcuCols, mcuRows, lastRow, lastCol, hSampling, vSampling;
      byte quantTable;
      int restartInterval, current;
      uint bits;
      int count;
      uint index;
      int pos;
      byte size, len, run, extra, dcTable, acTable;
      pdB dcHuff, acHuff;
      bool negative;
      int dcValue, acValue, bufferSize, streamPos, next, first, streamSize;
      bool lastChunk;
      mcuCols = HUNw.NUbV;
      mcuRows = HUNw.UUbY;
      blockSize = HUNw.QUbG;
      components = HUNw.uUby;
      blockPos = 0;
      HUNw.UUbs = 0;
      outPos = 0;
      lastChunk = false;
      bufferSize = 0;
      input.in_buff_pos = 0;
      streamSize = (int)LorlaRel.RTL.TStreamExtender.Size(cUNW);
      if (mcuRows == IUNj - 1)
      {
        blockPos = 0;
      }
      // Without a checkpoint for IUNj: start at strip 0 if nothing is recorded, else at the
      // nearest earlier recorded strip; the backward search ends because RUNp[0] is non-zero on
      // this path.
      if (RUNp[IUNj] == 0U)
      {
        if (RUNp[0] == 0U)
        {
          streamPos = (int)(cUNW.Position);
          RUNp[0] = (uint)streamPos;
          cUNx[0][0] = 0;
          cUNx[0][1] = 0;
          cUNx[0][2] = 0;
          cUNx[0][3] = 0;
          BUNm[0] = HUNw.cUbQ;
          EUN8[0] = HUNw.fUba;
          current = 0;
        }
        else
        {
          for (current = IUNj - 1; RUNp[current] == 0; current--)
          {
          }

          streamPos = (int)(RUNp[current]);
          cUNW.Position = streamPos;
          next = current + 1;
          streamPos = (int)(RUNp[current]);
          cUNW.Position = streamPos;
          HUNw.cUbQ = BUNm[current];
          HUNw.fUba = EUN8[current];
          HUNw.CUbq[0] = cUNx[current][0];
          HUNw.CUbq[1] = cUNx[current][1];
          HUNw.CUbq[2] = cUNx[current][2];
          HUNw.CUbq[3] = cUNx[current][3];
          // Strip 0 starts the restart countdown fresh; later strips take the value UUNJ saved
          // when the previous strip ended, and a saved 0 leaves EUbW as it is.
          if (IUNj == 0)
          {
            HUNw.EUbW = HUNw.pUbJ;
          }
          else if (UUNJ[IUNj - 1] != 0)
          {
            HUNw.EUbW = UUNJ[IUNj - 1];
          }

          // With a known next checkpoint the chunk is exactly the bytes up to it; the last strip
          // reads to the end of the stream.
          if (next == mcuRows)
          {
            bufferSize = streamSize - (int)(RUNp[current]);
          }
          else if (RUNp[next] != 0U)
          {
            bufferSize = (int)(RUNp[next] - RUNp[current]);
          }
        }
      }
      else
      {
        current = IUNj;
        next = current + 1;
        streamPos = (int)(RUNp[IUNj]);
        cUNW.Position = streamPos;
        HUNw.cUbQ = BUNm[IUNj];
        HUNw.fUba = EUN8[IUNj];
        HUNw.CUbq[0] = cUNx[IUNj][0];
        HUNw.CUbq[1] = cUNx[IUNj][1];
        HUNw.CUbq[2] = cUNx[IUNj][2];
        HUNw.CUbq[3] = cUNx[IUNj][3];
        if (IUNj == 0)
        {
          HUNw.EUbW = HUNw.pUbJ;
        }
        else if (UUNJ[IUNj - 1] != 0)
        {
          HUNw.EUbW = UUNJ[IUNj - 1];
        }

        if (next == mcuRows)
        {
          bufferSize = streamSize - (int)(RUNp[IUNj]);
        }
        else if (RUNp[next] != 0U)
        {
          bufferSize = (int)(RUNp[next] - RUNp[current]);
        }
      }

      // With no bound known, read 16 bytes per component per padded column (3 components at sUb0
      // 104 give 4992), clamped to the bytes left; clamping sets lastChunk so no further reads
      // follow.
      if ((bufferSize == 0))
      {
        bufferSize = components * HUNw.sUb0 * 16;
        if (bufferSize > (streamSize - streamPos))
        {
          bufferSize = (streamSize - streamPos);
          lastChunk = true;
        }
      }

      Array.Resize<byte>(ref input.in_buff, bufferSize + 16);
      cUNW.Read(input.in_buff, bufferSize);
      bits = HUNw.cUbQ;
      count = HUNw.fUba;
      first = current;
      for (strip = first; strip <= mcuRows; strip++)
      {
        // Each later strip reloads the chunk from the bytes consumed so far, unless an earlier
        // read already reached the end.
        if ((strip > first) && (!lastChunk))
        {
          streamPos += input.in_buff_pos;
          cUNW.Position = streamPos;
          if (bufferSize > (streamSize - streamPos))
          {
            bufferSize = (streamSize - streamPos);
            lastChunk = true;
          }

          cUNW.Read(input.in_buff, bufferSize);
          input.in_buff_pos = 0;
        }

        // First visit to this strip: save its offset (chunk start plus bytes used), predictors and
        // bit state.
        if ((RUNp[strip] == 0U))
        {
          current++;
          RUNp[strip] = (uint)(streamPos + input.in_buff_pos);
          cUNx[strip][0] = HUNw.CUbq[0];
          cUNx[strip][1] = HUNw.CUbq[1];
          cUNx[strip][2] = HUNw.CUbq[2];
          cUNx[strip][3] = HUNw.CUbq[3];
          BUNm[strip] = bits;
          EUN8[strip] = count;
        }

        if ((current + 1 == mcuRows))
        {
          lastRow = 1;
        }
        else
        {
          lastRow = 0;
        }

        for (col = 1; col <= mcuCols; col++)
        {
          if (col == mcuCols)
          {
            lastCol = 1;
          }
          else
          {
            lastCol = 0;
          }

          KUfu(blockPos, blockSize);
          int lastComp = components - 1;
          for (comp = 0; comp <= lastComp; comp++)
          {
            vSampling = HUNw.sUbo[comp];
            hSampling = HUNw.AUb2[comp];
            quantTable = HUNw.BUbT[comp];
            dcTable = HUNw.VUbj[comp];
            acTable = HUNw.xUbB[comp];
            dcHuff = HUNw.CUbL[0][dcTable];
            acHuff = HUNw.CUbL[1][acTable];
            int lastBlock = vSampling * hSampling - 1;
            for (block = 0; block <= lastBlock; block++)
            {
              if (count < 16)
              {
                wUfX(ref input);
                bits |= (uint)(input.hf_w) << 16 - count;
                count += 16;
              }
              index = bits >> 24;
              len = (byte)(dcHuff.vUbU[(int)(index)]);
              if (len > 0)
              {
                size = dcHuff.mUbl[(int)(index)];
              }
              else
              {
                index = bits >> 16 & 4095u;
                len = (byte)(dcHuff.aUbA[(int)(index)]);
                size = dcHuff.QUbH[(int)(index)];
              }
              bits <<= len;
              count -= len;
              if (count < size)
              {
                wUfX(ref input);
                bits |= (uint)(input.hf_w) << 16 - count;
                count += 16;
              }
              negative = (bits & 0x80000000) == 0;
              if (size == 0)
              {
                dcValue = 0;
              }
              else
              {
                dcValue = (int)(bits >> 32 - size);
              }
              bits <<= size;
              count -= size;
              if (negative)
              {
                dcValue += adl.wU4o[size];
              }
              bUNo[blockPos] = dcValue + HUNw.CUbq[comp];
              HUNw.CUbq[comp] = bUNo[blockPos];
              for (pos = blockPos + 1; pos < blockPos + 64; pos++)
              {
                if (count < 16)
                {
                  wUfX(ref input);
                  bits |= (uint)(input.hf_w) << 16 - count;
                  count += 16;
                }
                index = bits >> 24;
                len = (byte)(acHuff.vUbU[(int)(index)]);
                if (len > 0)
                {
                  size = acHuff.mUbl[(int)(index)];
                }
                else
                {
                  index = bits >> 16 & 4095u;
                  len = (byte)(acHuff.aUbA[(int)(index)]);
                  size = acHuff.QUbH[(int)(index)];
                }
                bits <<= len;
                count -= len;
                run = (byte)(size >> 4);
                extra = (byte)(size & 15);
                if (extra > 0)
                {
                  if (run > 0)
                  {
                    pos += run;
                  }
                  if (count < extra)
                  {
                    wUfX(ref input);
                    bits |= (uint)(input.hf_w) << 16 - count;
                    count += 16;
                  }
                  acValue = (int)(bits >> 32 - extra);
                  negative = (bits & 0x80000000) == 0;
                  bits <<= extra;
                  count -= extra;
                  if (negative)
                  {
                    acValue += adl.wU4o[extra];
                  }
                  if (pos < blockPos + 64)
                  {
                    bUNo[pos] = acValue;
                  }
                }
                else
                {
                  if (run != 15)
                  {
                    break;
                  }
                  pos += 15;
                }
              }

              // Strips before the target only advance the bit reader and predictors; the block
              // isn't rendered and blockPos doesn't move.
              if ((current < IUNj))
              {
                continue;
              }
              BUfp(blockPos, HUNw.DUbr[quantTable]);
              SUNC(blockPos);
              blockPos += 64;
            }
          }

          if (current >= IUNj)
          {
            blockPos = 0;
            HUNw.LUbk(outPos);
          }
          HUNw.EUbW = HUNw.EUbW - 1;
          restartInterval = HUNw.pUbJ;
          // The stream is set to the point the in-memory reader reached, wUbK reads the marker
          // straight from the stream, and pUNs moves in_buff_pos past it; the bit reader then
          // restarts empty.
          if (!((lastRow > 0) && (lastCol > 0)) && (restartInterval > 0) && (HUNw.EUbW == 0))
          {
            cUNW.Position = streamPos + input.in_buff_pos;
            pUNs = 0;
            HUNw.cUbQ = bits;
            HUNw.fUba = count;
            wUbK();
            if (pUNs != 0)
            {
              input.in_buff_pos = input.in_buff_pos + pUNs;
            }

            bits = 0;
            count = 0;
          }

          if (current >= IUNj)
          {
            outPos += yUNc * 8;
          }
        }

        // After the target strip, wUNB records it and the next strip, if any and still unrecorded,
        // gets its checkpoint.
        if ((strip == IUNj))
        {
          wUNB = IUNj;
          current = IUNj + 1;
          if ((current < RUNr) && (RUNp[current] == 0U))
          {
            RUNp[current] = (uint)(streamPos + input.in_buff_pos);
            cUNx[current][0] = HUNw.CUbq[0];
            cUNx[current][1] = HUNw.CUbq[1];
            cUNx[current][2] = HUNw.CUbq[2];
            cUNx[current][3] = HUNw.CUbq[3];
            BUNm[current] = bits;
            EUN8[current] = count;
          }

          break;
        }
      }

      input.in_buff = null;
      HUNw.cUbQ = bits;
      HUNw.fUba = count;
      // Saves the restart countdown for the next strip to resume from.
      UUNJ[IUNj] = HUNw.EUbW;
      cUNW.Position = streamPos + input.in_buff_pos;
      int result = 0;
      return result;
    }
    /// <summary>
    /// Returns whole unread bytes in the bit buffer to the stream and empties it. The partial byte
    /// (count &amp; 7 bits) is dropped; each remaining byte rewinds one position, or two for 0xFF,
    /// because JPEG entropy data follows each 0xFF with a stuffed 0x00. With 21 bits, 5 are dropped
    /// and two bytes rewound, and pUNs falls by the same count.
    /// </summary>
    protected internal void aUfL()
    {
      int count;
      uint bits = HUNw.cUbQ;
      count = HUNw.fUba;
      bits <<= (count & 7);
      count &= 0xf8;
      if (count != 0)
      {
        bits = (bits >> (32 - count));
        for (; count > 0; count -= 8)
        {
          if ((bits & 0xff) != 0xff)
          {
            cUNW.Position = cUNW.Position - 1;
            pUNs--;
          }
          else
          {
            cUNW.Position = cUNW.Position - 1;
            cUNW.Position = cUNW.Position - 1;
            pUNs -= 2;
          }
          bits = (bits >> 8);
        }
      }
      else
      {
        bits = 0;
      }

      HUNw.cUbQ = 0;
      HUNw.fUba = 0;
    }
    /// <summary>
    /// Continues header parsing after an earlier stop. On the first call of a decode (wUNB −1) it
    /// records the whole-image data start if still unknown and clears the bit reader. Returns 85
    /// without decoder state.
    /// </summary>
    protected internal int jUfD()
    {
      ushort status;
      if (HUNw != null)
      {
        if (wUNB == -1)
        {
          if ((yUND) && (RUNp[0] == 0))
          {
            RUNp[0] = (uint)cUNW.Position;
          }
          HUNw.cUbQ = 0;
          HUNw.fUba = 0;
          HUNw.rUbD = 0;
        }
        status = (ushort)oUb4(false);
      }
      else
      {
        status = 85;
      }
      int result = status;
      return result;
    }
    /// <summary>
    /// Restarts from the beginning of the stream: sets the layer mode, forgets the frame header and
    /// restart interval, clears all checkpoints if any were recorded, drops aUNI and parses again
    /// from the start-of-image word. With pUbJ 0 the countdown of 32767 never triggers a restart.
    /// </summary>
    protected internal int wUfQ(DRAROVEL_LayerDormantMode mode)
    {
      int idx, last, result;
      if (HUNw != null)
      {
        FUNQ = mode;
        HUNw.hUbf = false;
        HUNw.pUbJ = 0;
        HUNw.EUbW = Int16.MaxValue;
        cUNW.Position = 0;
        wUNB = -1;
        if (RUNp != null)
        {
          if (RUNp[0] != 0)
          {
            uint[] positions = RUNp;
            int length;
            if (positions != null)
              length = positions.Length;
            else
              length = 0;
            last = length - 1;
            for (idx = 0; idx <= last; idx++)
            {
              RUNp[idx] = 0;
            }
          }
          aUNI = null;
        }

        result = oUb4(true);
      }
      else
      {
        result = 85;
      }
      return result;
    }
    /// <summary>
    /// Prepares another decode of the same image. A recorded first checkpoint above 700 falls back
    /// to wUfQ. Otherwise RUNp[0] is kept, later checkpoints and predictors are cleared, hUbf stays
    /// true and the result is 0 without reparsing; with no checkpoint it reparses from the start.
    /// The first rUN9 entries of aUNI are zeroed either way.
    /// </summary>
    protected internal int EUfa(DRAROVEL_LayerDormantMode mode)
    {
      int idx;
      bool restart;
      int result;
      if (HUNw != null)
      {
        restart = true;
        HUNw.hUbf = false;
        cUNW.Position = 0;
        wUNB = -1;
        int last;
        if ((RUNp != null) && (RUNp[0] != 0))
        {
          restart = false;
          if ((RUNp[0] != 320))
          {
            if ((RUNp[0] > 700))
            {
              result = wUfQ(mode);
              return result;
            }
            else
            {
              cUNW.Position = RUNp[0];
            }
          }

          HUNw.hUbf = true;
          uint[] positions = RUNp;
          int length;
          if (positions != null)
            length = positions.Length;
          else
            length = 0;
          last = length - 1;
          for (idx = 1; idx <= last; idx++)
          {
            RUNp[idx] = 0;
          }

          HUNw.CUbq[0] = 0;
          HUNw.CUbq[1] = 0;
          HUNw.CUbq[2] = 0;
          HUNw.CUbq[3] = 0;
          HUNw.zUbZ = 0;
        }

        if (aUNI != null)
        {
          last = rUN9 - 1;
          for (idx = 0; idx <= last; idx++)
          {
            aUNI[idx] = 0;
          }
        }

        cUNW.Position = 0;
        if (restart)
        {
          result = oUb4(true);
        }
        else
        {
          result = 0;
        }
      }
      else
      {
        result = 85;
      }
      return result;
    }
    /// <summary>
    /// Cuts oUNV back to one strip; once a decode has begun (wUNB not −1) it also drops aUNI, bUNF
    /// and, for whole-image frames, QUNO, and sets wUNB to RUNr.
    /// </summary>
    protected internal void MUfb()
    {
      if (rUN9 > 1)
      {
        rUN9 = 1;
        oUNV = wUNY;
      }
      if (wUNB == -1)
      {
        return;
      }
      if (yUND)
      {
        QUNO = null;
      }
      aUNI = null;
      bUNF = null;
      wUNB = RUNr;
    }
    /// <summary>
    /// Allocates on first need: nothing happens if bUNF exists or oUNV isn't positive. Whole-image
    /// frames also get QUNO, one QUbG-int MCU per MCU.
    /// </summary>
    protected internal void GUff()
    {
      if (bUNF != null)
        return;
      if (oUNV <= 0)
        return;
      if (yUND)
      {
        if (QUNO == null)
        {
          var size = HUNw.UUbY * HUNw.NUbV * HUNw.QUbG;
          System.Array.Resize<int>(ref QUNO, size);
        }
      }
      System.Array.Resize<int>(ref bUNF, oUNV);
      System.Array.Resize<int>(ref aUNI, rUN9);
    }
    protected internal void oUfN(int value)
    {
      wUNy = value;
    }
    /// <summary>
    /// Frees the stream, then each Huffman table's arrays and object (index 1 before 0, ids 3 down
    /// to 0), then the shared state, before the base cleanup.
    /// </summary>
    protected internal override void doDestroy()
    {
      aUNI = null;
      bUNF = null;
      object obj;
      obj = cUNW;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      cUNW = (LorlaRel.RTL.DRAROVEL_BaseStream)(obj);
      int tableIdx, kind;
      for (kind = 1; kind >= 0; kind--)
      {
        for (tableIdx = 3; tableIdx >= 0; tableIdx--)
        {
          if (HUNw.CUbL[kind][tableIdx] != null)
          {
            HUNw.CUbL[kind][tableIdx].XUbd = null;
            HUNw.CUbL[kind][tableIdx].FUbw = null;
            HUNw.CUbL[kind][tableIdx].mUbl = null;
            HUNw.CUbL[kind][tableIdx].vUbU = null;
            HUNw.CUbL[kind][tableIdx].QUbH = null;
            HUNw.CUbL[kind][tableIdx].aUbA = null;
            obj = HUNw.CUbL[kind][tableIdx];
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            HUNw.CUbL[kind][tableIdx] = (pdB)(obj);
          }
        }
      }

      obj = HUNw;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      HUNw = (pdi)(obj);
      base.doDestroy();
    }
    /// <summary>
    /// Sets up EUN2 (64 ints), four 64-entry quantization tables in FUNT, and 660 ints of bUNo,
    /// more than the largest MCU of 384. FUN0 −1 means no segment 238 has been seen, and wUNB −1
    /// means no decode has started.
    /// </summary>
    public wdK() : base()
    {
      avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();
      v4J.C3EQ();
      EUN2 = new int[64];
      FUNT = new int[4][];
      HUNw = new pdi();
      Array.Resize(ref bUNo, 660);
      Array.Resize(ref FUNT[0], 64);
      Array.Resize(ref FUNT[1], 64);
      Array.Resize(ref FUNT[2], 64);
      Array.Resize(ref FUNT[3], 64);
      SUNC = new ad2(mUfx);
      wUNy = 2;
      GUN5 = 0;
      FUN0 = -1;
      wUNB = -1;
    }
    /// <summary>
    /// The setter rounds the request through xUbN, so the getter can differ from the value set: 6
    /// reads back as 1.
    /// </summary>
    public int Scale
    {
      get
      {
        return PUNM;
      }
      set
      {
        xUbN(value);
      }
    }

    public int qUfh()
    {
      return iUNd;
    }

    public void YUfv(int value)
    {
      iUNd = value;
    }

    public bool mUf7()
    {
      return RUN3;
    }

    public void RUfi(bool value)
    {
      RUN3 = value;
    }

    public int kUfe()
    {
      return GUN5;
    }

    public void pUfK(int value)
    {
      GUN5 = value;
    }

    public void FUft(bool value)
    {
      tUbX(value);
    }

    public void wUNA(int value)
    {
      oUfN(value);
    }

    public bool mUNU()
    {
      return QUbg();
    }
    /// <summary>
    /// Scales a 64-entry quantization table with rounding, FloorS of value × factor + 0.5, then
    /// clamps to 1–255. Entry 50 at factor 1.3 gives floor(65.5) = 65; entry 3 at factor 0.1 gives
    /// floor(0.8) = 0, raised to 1.
    /// </summary>
    internal static void XUfg(double factor, bool baseline, byte[] table, ref int[] result)
    {
      int value, idx;
      for (idx = 0; idx <= 63; idx++)
      {
        value = LorlaRel.RTL.__Global.FloorS((double)(table[idx]) * factor + 0.5);
        if (value <= 0)
        {
          value = 1;
        }
        else if (value > 255)
        {
          value = 255;
        }
        result[idx] = value;
      }
    }
  }
}
