/*
 * Holds working state in public fields and has no methods, only a constructor that allocates three
 * buffers. Code that uses it reads and writes the fields directly, so their meaning and order of
 * use are set by that code.
 */
using System.Windows.Forms;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_FileTIFFLZWCompRecord
    {
       public int inPos;
       public byte[] outBuff;
       public int countDown;
       public byte[] inData;
       public int initBits;
       public int nBits;
       public int maxCode;
       public int clearCode;
       public int eofCode;
       public int freeEnt;
       public int clearFlag;
       public int aCount;
       public int[] hTab;
       public ushort[] codeTab;
       public uint currAccum;
       public int currBits;
       public byte[] accum;
       public int gInitBits;
       public int fCode;
       public int i;
       public int c;
       public int ent;
       public int disp;
       public int hSizeReg;
       public int hShift;
       public int tileWidth;
       public int tileLength;
       public int numberOfTiles;
       public int tileRows;
       public int tileColumns;
       public int currTile;
       public uint[] tileOffsets;
       public uint[] tileBytes;
       public bool finishTile;

       public DRAROVEL_FileTIFFLZWCompRecord()
       { 
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // hTab and codeTab get the same length, so any index valid in one is valid in the
            // other.
            hTab = new int[ 119001 ];
            codeTab = new ushort[ 119001 ];
            // accum holds 256 bytes; tileOffsets, tileBytes, outBuff and inData stay null and the
            // integer fields stay zero until assigned.
            accum = new byte[ 256 ];
       }
    }
}
