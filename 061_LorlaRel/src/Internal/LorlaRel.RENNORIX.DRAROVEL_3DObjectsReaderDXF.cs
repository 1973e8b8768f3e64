/*
 * Most classes here are records whose TmsQ override reads their fields, in a fixed order, from the
 * vgy stream b. Which fields are present, and in what form, depends on flag tests on a through obH
 * and ibp. Each TmsQ first calls mWtA for the shared header and then reads its own fields. It then
 * calls UWtg, reads handles through ptzQ or mtze, and returns the result of b.wtz7(). In the
 * readers that take strings, strings come from textSource: this is b itself, or a second vgy built
 * from b when obH(a, NMs) holds, and that second stream is freed in a finally block. Constructors
 * call mbd.rbKt, set xWtx to a kind value and assign defaults that TmsQ may later overwrite.
 */
using System;
using LorlaRel.RTL;
using RENNORIX = LorlaRel.RENNORIX;

namespace Internal {
  /// <summary>
  /// Record whose TmsQ reads a count-prefixed list of points into wWWo, then several points,
  /// optional text sizes and two handles; kWWq keeps the BtOq of the wWWG handle cast to UInt32.
  /// </summary>
  internal class XgO : Nge {
    public string rWWT;
    public int qWW9;
    public int NWWM;
    public int QWWs;
    public int FWWH;
    public int XWWp;
    public double bWW7;
    public double JWWx;
    public int OWWy;
    public int BWWk;
    public UInt32 kWWq;
    public fP0 wWWw;
    public fP0 BWWE;
    public fP0 PWWu;
    public fP0 UWWC;
    public KPz cWWh;
    public KPz wWWG;
    public LorlaRel.RTL.TList<fP0> wWWo;

    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      bool result;
      // stringStream is created before the try so the finally can free it on every exit path,
      // including the early returns.
      vgy stringStream = new vgy( b );
      vgy textSource = null;
      try {
        textSource = b;
        // Only string reads use textSource; numeric values are always read from b.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        // A false header read returns at once, and the finally still frees stringStream.
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        // These three values are read and dropped; they only move b forward to the count below.
        b.LtOJ();
        b.jtO2();
        b.jtO2();
        // OWWy is the number of btOU reads that follow; a value of zero or less skips the loop and
        // leaves wWWo as constructed.
        OWWy = b.YtOL(); // Color's array
        int last = OWWy - 1;
        int index = 0;
        // last is raised by one so the do-while's != test stops after exactly OWWy reads; for OWWy
        // = 3, last becomes 3 and index takes 0, 1, 2.
        if( index <= last ) {
          ++last;
          do {
            fP0 color = b.btOU(); // Color's definitions
            wWWo.Add( color );
            ++index;
          } while( index != last );
        }

        // proxies
        b.btOU(); // Proxy axis
        // The same obH(a, QMs) result chooses both the CtzT form here and the five extra reads
        // below, so the two must stay in step.
        wWWw = b.CtzT( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) );
        // Five integers are skipped only under QMs; without it the next read is the extrusion
        // point.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          // vector graphics
          b.LtOJ();
          b.LtOJ();
          b.LtOJ();
          b.LtOJ();
          b.LtOJ();
        }
        BWWE = b.btOU(); // extrusion
        PWWu = b.btOU(); // base point
        // An extra point is consumed only when obH(a, JMs) holds.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.JMs ) ) {
          b.btOU(); // proxy axis
        }
        // This test uses ibp rather than obH; the value read is not stored.
        if( RENNORIX.__Global.ibp( a, RENNORIX.TPv.lMs ) ) {
          b.LtOv(); // elevation
        }
        // bWW7 and JWWx change only under ibp(a, zMs); otherwise they keep their earlier values.
        if( RENNORIX.__Global.ibp( a, RENNORIX.TPv.zMs ) ) {
          bWW7 = b.LtOv(); // text height
          JWWx = b.LtOv(); // text width
        }
        FWWH = b.LtOJ(); // text gen flag
        qWW9 = b.LtOJ(); // text horz alignement
        // The two branches read different sequences of sizes and kinds; apart from advancing b,
        // their values are discarded.
        if( RENNORIX.__Global.ibp( a, RENNORIX.TPv.lMs ) ) {
          b.jtO2(); // extruded flag
          b.LtOv(); // thickness
          b.LtOJ(); // text vertical alignement
          b.LtOJ(); // plot line type factor
          b.jtO2(); // line type scale
          b.jtO2(); // line type flag
          b.LtOJ(); // text trailing, leading, between
          b.LtOJ(); // text direction
        }
        else {
          b.jtO2(); // de-compressed flag
          b.LtOJ(); // paper size
          b.LtOJ(); // vertical paper size
        }
        // UWtg reads the shared trailer before the two handle reads.
        result = UWtg( a, b );
        wWWG = b.ptzQ(); // nmb1 reactors
        kWWq = ( UInt32 )wWWG.BtOq;
        cWWh = b.ptzQ(); // nmb1 dictionaries
        // The returned value is wtz7's result, replacing the result of UWtg.
        result = b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        // FreeObject takes a ref object, hence the local copy.
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
      return result;
    }
    
    /// <summary>
    /// Defaults: qWW9 = 1, QWWs = 3, wWWw = (0, 0, 1), and an empty wWWo list so TmsQ can append to
    /// it.
    /// </summary>
    public XgO() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.HMs;
      QWWs = 0x03 ;
      XWWp = 0 ;
      OWWy = 0;
      NWWM = 0;
      qWW9 = 1 ;
      wWWw.ttOT = 0 ;
      wWWw.rtO9 = 0 ;
      wWWw.QtOM = 1 ;
      wWWo = new LorlaRel.RTL.TList<fP0>();
    }
  } //==== end of class =====

  /// <summary>
  /// Record whose TmsQ reads two points, extents gated by bits of a flag byte, two strings (hWWn,
  /// EWWc) and the IWWI and OWWY values.
  /// </summary>
  internal class Egf : tg6 {
    public string EWWc;
    public UInt16 IWWI;
    public byte OWWY;
    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      vgy stringStream = new vgy( b );
      vgy textSource = null;
      byte flags = 0;
      byte codePage;
      UInt32 flags2;
      bool result;
      try {
        textSource = b;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        // Without QMs, flags stays 0, so every (flags & bit) == 0 test below passes and each gated
        // value is read.
        flags = 0x00  ;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          flags = b.htOO(); // flags
          // Bit 0 clear means a QtOM value follows; when set, FWt4.QtOM keeps its prior value.
          if( ( flags & 1 ) == 0x00 ) {
            FWt4.QtOM = b.ctzd(); // xLine
          }
        }
        else {
          FWt4.QtOM = b.LtOv(); // xLine
        }
        FWt4.ttOT = b.ctzd(); // x
        FWt4.rtO9 = b.ctzd(); // y
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          // Bit 0x02 clear: SWtI's x and y are read with ltz9, taking FWt4's components as
          // argument; set: SWtI is copied from FWt4.
          if( ( flags & 0x02 ) == 0x00 ) {
            SWtI.ttOT = b.ltz9( FWt4.ttOT ); // x
            SWtI.rtO9 = b.ltz9( FWt4.rtO9 ); // y
          }
          else {
            SWtI = FWt4;  // x
          }
        }
        else {
          SWtI.ttOT = b.ctzd(); // x
          SWtI.rtO9 = b.ctzd(); // y
        }
        // SWtI always takes FWt4's QtOM, so both points share that component in every branch.
        SWtI.QtOM = FWt4.QtOM; // xLine
        CWtc = b.CtzT( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) );
        IWtf = b.ktzM( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ); // extrusion
        // Bits 0x04, 0x08 and 0x10 gate DWWD, dWW8 and SWWa, while lWWR is always read; for flags
        // = 0x0C, DWWD and dWW8 keep their prior values, and lWWR and SWWa are read.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          if( ( flags & 0x04 ) == 0x00 ) {
            DWWD = b.ctzd(); // rX
          }
          if( ( flags & 0x08 ) == 0x00 ) {
            dWW8 = b.ctzd(); // rY
          }
          lWWR = b.ctzd(); // Z
          if( ( flags & 0x10 ) == 0x00 ) {
            SWWa = b.ctzd(); // rXLine
          }
        }
        else {
          DWWD = b.LtOv(); // rX
          dWW8 = b.LtOv(); // rY
          lWWR = b.LtOv(); // Z
          SWWa = b.LtOv(); // rXLine
        }
        // hWWn is the first of the two strings and must be read before the width, depth and
        // oblique values.
        hWWn = textSource.gtzX( a, false );
        // Bits 0x20, 0x40 and 0x80 gate eWWr, fWWS and vWW4; the two casts turn the raw values
        // into enum types.
        if( ( flags & 0x20 ) == 0x00 ) {
          eWWr = b.jtO2(); // width
        }
        if( ( flags & 0x40 ) == 0x00 ) {
          fWWS = ( RENNORIX.KPG )b.jtO2(); // depth
        }
        if( ( flags & 0x80 ) == 0x00  ) {
          vWW4 = ( RENNORIX.APW )b.jtO2(); // oblique
        }
        // flags2 and, further down, codePage are read only to advance b.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.RMs ) ) {
          flags2 = b.htOO(); // flags2
        }
        EWWc = textSource.gtzX( a, false );
        IWWI = b.jtO2(); // printable
        OWWY = b.htOO(); // screening
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) {
          codePage = b.LtOJ(); // abstract code page
        }
        result = UWtg( a, b );
        // On a false trailer read, the LWWf handle is not read.
        if( !result ) return result;
        LWWf = b.ptzQ(); // nmb1 references
        result = b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
      return result;
    }
    
    public Egf() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.JAs;
    }
  } //==== end of class =====

  /// <summary>
  /// Same layout as Egf up to the oblique value, then the text, two small values, an optional code
  /// page and flags2, and finally a second string.
  /// </summary>
  internal class fgW : tg6 {
    public string QWW1;
    public UInt16 HWWB;
    public byte uWWJ;
    public string PWWm;
    public string vWWZ;
    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      vgy stringStream = new vgy( b );
      vgy textSource = null;
      byte flags = 0;
      byte codePage;
      UInt32 flags2;
      bool result;
      try {
        textSource = b;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        flags = 0x00  ;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          flags = b.htOO(); // flags
          if( ( flags & 1 ) == 0x00 ) {
            FWt4.QtOM = b.ctzd(); // xLine
          }
        }
        else {
          FWt4.QtOM = b.LtOv(); // xLine
        }
        FWt4.ttOT = b.ctzd(); // x
        FWt4.rtO9 = b.ctzd(); // y
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          if( ( flags & 0x02 ) == 0x00 ) {
            SWtI.ttOT = b.ltz9( FWt4.ttOT ); // x
            SWtI.rtO9 = b.ltz9( FWt4.rtO9 ); // y
          }
          else {
            SWtI = FWt4;  // x
          }
        }
        else {
          SWtI.ttOT = b.ctzd(); // x
          SWtI.rtO9 = b.ctzd(); // y
        }
        SWtI.QtOM = FWt4.QtOM; // xLine
        CWtc = b.CtzT( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) );
        IWtf = b.ktzM( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ); // extrusion
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          if( ( flags & 0x04 ) == 0x00 ) {
            DWWD = b.ctzd(); // rX
          }
          if( ( flags & 0x08 ) == 0x00 ) {
            dWW8 = b.ctzd(); // rY
          }
          lWWR = b.ctzd(); // Z
          if( ( flags & 0x10 ) == 0x00 ) {
            SWWa = b.ctzd(); // rXLine
          }
        }
        else {
          DWWD = b.LtOv(); // rX
          dWW8 = b.LtOv(); // rY
          lWWR = b.LtOv(); // Z
          SWWa = b.LtOv(); // rXLine
        }
        hWWn = textSource.gtzX( a, false ); // height text
        // vWWZ keeps a copy of the same string reference as hWWn.
        vWWZ = hWWn ;
        if( ( flags & 0x20 ) == 0x00 ) {
          eWWr = b.jtO2(); // width
        }
        if( ( flags & 0x40 ) == 0x00 ) {
          fWWS = ( RENNORIX.KPG )b.jtO2(); // depth
        }
        if( ( flags & 0x80 ) == 0x00  ) {
          vWW4 = ( RENNORIX.APW )b.jtO2(); // oblique
        }
        // Three strings are read in order: hWWn, QWW1, then PWWm after the optional codePage and
        // flags2.
        QWW1 = textSource.gtzX( a, false ); // text
        HWWB = b.jtO2(); // textgenflag
        uWWJ = b.htOO(); // horizalign
        // Here codePage is read before flags2, the reverse of Egf's order after its EWWc string.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) {
          codePage = b.LtOJ(); // abstract code page
        }
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.RMs ) ) {
          flags2 = b.htOO(); // flags2
        }
        PWWm = textSource.gtzX( a, false ); // font name
        result = UWtg( a, b );
        if( !result ) return result;
        LWWf = b.ptzQ(); // nmb1 references
        result = b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
      return result;
    }
    
    public fgW() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.wAs;
    }
  } //==== end of class =====

  /// <summary>
  /// Record whose TmsQ reads three points, derives an angle from the third, reads scalars and a
  /// string, and handles an optional nested block.
  /// </summary>
  internal class RgG : tg6{
    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      Int16 color;
      double lowerCorner;
      double upperCorner;
      vgy stringStream = new vgy( b );
      vgy textSource = null;
      int patchData;
      bool result;
      try {
        textSource = b;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        FWt4 = b.btOU(); // point
        CWtc = b.btOU(); // offset
        SWtI = b.btOU(); // next
        // When SWtI.ttOT is exactly 0, dWW8 is left unchanged. Below 1e-6 in size, dWW8 is π/2 for
        // positive rtO9 and 3π/2 otherwise. Elsewhere it is ArcTan of the y/x ratio, so (1, 1) and
        // (-1, -1) both give π/4.
        if( SWtI.ttOT != 0 ) {
          if( LorlaRel.RTL.__Global.Abs( SWtI.ttOT ) < 0.000001 ) {
            if( 0 < SWtI.rtO9 )
              dWW8 = Math.PI / 2;
            else
              dWW8 = 3 * Math.PI / 2;
          }
          else
            dWW8 = LorlaRel.RTL.__Global.ArcTan(  SWtI.rtO9 / SWtI.ttOT ); // angle
        }
        SWWa = b.LtOv();  // length
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) {
          b.LtOv();  // abstract polyline starts
        }
        lWWR = b.LtOv(); // plot factor
        eWWr = b.jtO2(); // line width
        // color, lowerCorner and upperCorner are read into locals and not stored on the object.
        color = ( Int16 )b.jtO2(); // color
        lowerCorner = b.LtOv(); // lowerCorner
        upperCorner = b.LtOv(); // upperCorner
        hWWn = textSource.gtzX( a, false );
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
          b.jtO2(); // elevation
          b.LtOv(); // thickness
          b.LtOJ(); // flags
        }
        // Under lMs, a value of 1 adds three reads, one of them Dtzs(a); any other value adds
        // none.
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.lMs ) ) {
          patchData = b.YtOL(); // patchData
          if( patchData == 1 ) {
            b.YtOL();
            b.Dtzs( a );
            b.YtOL();
          }
        }
        result = UWtg( a, b );
        if( !result ) return result;
        LWWf = b.ptzQ(); // nmb1 references
        result = b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
      return result;
    }
    
    public RgG() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.NAs;
      // eWWr starts at 1 and stays so when TmsQ does not read it.
      eWWr = 1;
    }
  } //==== end of class =====

  /// <summary>
  /// Record whose TmsQ reads a layout chosen by kWts, then handles; mWtA gets a null text source,
  /// so no strings are read here.
  /// </summary>
  internal class NgI : ngD {
    public int IWNt;
    public double TWNW;
    public double EWNN;
    public int TWNA;
    public int tWNg;
    public int nWNb;
    public int TWNV;
    public int lWNQ;
    public int iWNe;
    public int fWNX;
    public int vWN3;
    public int OWNK;
    public LorlaRel.RTL.TList<pg4> EWN0;
    internal LorlaRel.RTL.TList<UInt64> qWN6;
    internal UInt64 OWNl;
    internal UInt64 rWNT;
    internal KPz OWN9;

    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      int extCount;
      byte visibility;
      KPz handle;
      bool result = mWtA( a, b, null, c );
      if( !result ) return result;
      extCount = 0;
      // kWts values 15, 16, 29 and 30 select layouts; any other value reads nothing before the
      // extension count.
      if( kWts == 15 ) {
        IWNt = b.jtO2();  // unknown
        lWNQ = b.jtO2();  // scale
        TWNW = b.LtOv();  // lower spatial limit
        EWNN = b.LtOv();  // upper spatial limit
        IWtf = b.ktzM( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ); // extension vecotr
        // FWt4 gets zero x and y; only its third component comes from the stream.
        FWt4 = new fP0( 0, 0, b.LtOv() );
        CWtc = b.CtzT( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) );  // offset vecotr
      } 
      else if( kWts == 16 ) { // VISIBILITY
        // Bit 0 gives lWNQ = 5 and otherwise bit 1 gives 6, but if either bit is set, lWNQ then
        // becomes 8 and IWNt gains 0x04.
        visibility = b.htOO(); // Tile is invisible in 2D Layout View
        if( ( visibility & 0x01 ) != 0x00 ) {
          lWNQ = 0x05;
        } 
        else if( ( visibility & 0x02 ) != 0x00 ) {
          lWNQ = 0x06;
        }
        if( ( visibility & 0x03 ) != 0x00 ) {
          lWNQ = 0x08;
          IWNt |= 0x04;
        }
        // In the second byte only bit 0 matters, setting IWNt bit 0x01; bit 0x08 is set however
        // both bytes read.
        visibility = b.htOO(); // Tile is invisible in Top View
        if( ( visibility & 0x01 ) != 0x00 ) {
          IWNt |= 0x01;
        }
        IWNt |= 0x08;  // Snap to grid
      } 
      else if( kWts == 29 ) { // GRID
        // IWNt is set to a fixed 0x40 here rather than read.
        IWNt = 0x40;
        TWNA = b.jtO2();  // major lines every N lines
        tWNg = b.jtO2();  // minor gridline every N space
      } 
      else if( kWts == 30 ) { // UCS
        IWNt = b.jtO2();  // flags
        lWNQ = b.jtO2();  // paper space ucsIcon flags
        iWNe = b.jtO2();  // paper space ucsIcon X
        fWNX = b.jtO2();  // paper space ucsIcon Y
        vWN3 = b.jtO2();  // model space ucsIcon flags
        OWNK = b.jtO2();  // model space ucsIcon X
      }
      // extCount stays 0 without lMs, which later rules out the reactor loop.
      if( RENNORIX.__Global.obH( a, RENNORIX.TPv.lMs ) ) {
        extCount = b.YtOL();  // extended entity's count
      }
      result = UWtg( a, b );  // !strictRead
      if( !result ) return result;
      // With ibp(a, NMs), two handles fill OWNl and rWNT; otherwise extCount handles are appended
      // to qWN6, using the same counted loop as XgO's color list.
      if( RENNORIX.__Global.ibp( a, RENNORIX.TPv.NMs ) ) {
        handle = b.mtze( gWty );
        OWNl = handle.BtOq; // next entity
        handle = b.mtze( gWty );
        rWNT = handle.BtOq; // previous entity
      } 
      else if( 0 < extCount ) {
        int last = extCount - 1;
        int index = 0;
        if( index <= last ) {
          ++last;
          do {
            handle = b.mtze( gWty );
            qWN6.Add( handle.BtOq ); // persistent reactors
            ++index;
          } while( index != last );
        }
      }
      // The final handle is read on both paths, before wtz7.
      OWN9 = b.mtze( gWty );  // xdictionary
      result = b.wtz7();  // !strictRead
      return result;
    }
    
    public NgI() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.dAs;
      TWNW = 0 ;
      EWNN = 0 ;
      FWt4.ttOT = 0 ;
      FWt4.rtO9 = 0 ;
      IWNt = 0 ;
      TWNA = 0 ;
      tWNg = 0 ;
      nWNb = 0 ;
      TWNV = 0 ;
      lWNQ = 0 ;
      // qWN6 must exist before TmsQ appends to it.
      qWN6 = new LorlaRel.RTL.TList<UInt64>();
      EWN0 = new LorlaRel.RTL.TList<pg4>();
    }
  } //==== end of class =====

  internal partial class Igp : Nge{
    /// <summary>
    /// Record with points, counts, three doubles and four lists; only its constructor appears here.
    /// </summary>
    public fP0 MWNM;
    public fP0 DWNs;
    public fP0 aWNH;
    public int tWNp;
    public int CWN7;
    public int HWNx;
    public int EWNy;
    public int SWNk;
    public double zWNq;
    public double CWNw;
    public double qWNE;
    public LorlaRel.RTL.TList<double> YWNu;
    public LorlaRel.RTL.TList<double> MWNC;
    public LorlaRel.RTL.TList<fP0> TWNh;
    public LorlaRel.RTL.TList<fP0> GWNG;
    internal fP0 UWNo;
    internal fP0 gWNR;

    public Igp() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.IAs;
      tWNp = 0 ;
      HWNx = 0 ;
      EWNy = 0 ;
      SWNk = 0 ;
      // These three doubles start at 1e-7 rather than 0.
      zWNq = 1e-7 ;
      CWNw = 1e-7 ;
      qWNE = 1e-7 ;
      YWNu = new LorlaRel.RTL.TList<double>();
      TWNh = new LorlaRel.RTL.TList<fP0>();
      GWNG = new LorlaRel.RTL.TList<fP0>();
      MWNC = new LorlaRel.RTL.TList<double>();
    }
  } //==== end of class =====

  /// <summary>
  /// Groups Nge items in AWND under an int AWN8 given at construction.
  /// </summary>
  internal class egU {
    public int AWN8;
    public int UWNa;
    public LorlaRel.RTL.TList<Nge> AWND;

    public egU( int a ) {
      mbd.rbKt();
      AWN8 = a;
      UWNa = 0;
      AWND = new LorlaRel.RTL.TList<Nge>();
    }

    /// <summary>
    /// UWNa changes only here; adding to AWND without calling oWNn leaves UWNa at the old count.
    /// </summary>
    public void oWNn() { // UpdateCount()
      UWNa = AWND.Count;
    }
  }  //==== end of class =====


  internal partial class Ygl : ngD {
    public string TWNr;
    public int tWNS;
    public int sWN4;
    public int EWNf;
    public int YWNc;
    public int bWNI;
    public int vWNY;
    public double wWN1;
    public double GWNB;
    public int mWNJ;
    public LorlaRel.RTL.TList<egU> OWNm;
    /// <summary>
    /// Record holding a list of egU groups built through HWNF.
    /// </summary>
    public RENNORIX.DRAROVEL_HatchPatternData[] UWNZ;

    public Ygl() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.EAs;
      wWN1 = 0 ;
      GWNB = 0 ;
      FWt4.ttOT = 0 ;
      FWt4.rtO9 = 0 ;
      FWt4.QtOM = 0 ;
      vWNY = 0 ;
      EWNf = 0 ;
      sWN4 = 0 ;
      // tWNS and YWNc default to 1; the other counters and FWt4 default to 0.
      tWNS = 1 ;
      YWNc = 1 ;
      mWNJ = 0 ;
      bWNI = 0 ;
      OWNm = new LorlaRel.RTL.TList<egU>();
    }

    /// <summary>
    /// Appends the group to OWNm without changing any count field.
    /// </summary>
    public void HWNF( egU a ) {
      OWNm.Add( a ); 
    }

    private bool zxE4fehKlL;
  } //==== end of class =====

  /// <summary>
  /// Record whose TmsQ may read one name string and an optional value, then the trailer.
  /// </summary>
  internal class Ygn : ngD {
    public string lWN2;
    public int qWNP;
    internal bool NWNL;

    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      bool result;
      vgy stringStream = new vgy( b );
      vgy textSource = null;
      byte codePage;
      try {
        textSource = b;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        
        // When NWNL is set, no string is consumed and lWN2 keeps its current value, "*0" after
        // construction, so what follows is read from an earlier position.
        if( !NWNL )
          lWN2 = textSource.gtzX( a, false );
        
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) {
          // The value is read and discarded.
          codePage = b.LtOJ(); // extended entity's count
        }
        result = UWtg( a, b );  // !strictRead
        if( !result ) return result;
        
        // Returning from inside the try still runs the finally that frees stringStream.
        return b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
    }
    
    public Ygn() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.xMs;
      // DWtw is a one-character string "0".
      DWtw = new string( '0', 1 );
      qWNP = 0 ;
      lWN2 = "*0";  // model space block name
      NWNL = false ;
    }
  } //==== end of class =====

  /// <summary>
  /// Record whose KmsV reads a shared block (text position, flags, user text, rotation, alignment)
  /// that subclasses such as mgY call after their header.
  /// </summary>
  internal class agS : Nge{
    internal string iWN5;
    internal fP0 NWNv;
    internal fP0 UWNU;
    internal string bWNO;
    internal string eWNz;
    internal int MWAd;
    internal int PWAi;
    internal double JWAt;
    internal double rWAW;
    internal fP0 oWAN;
    internal double KWAA;
    internal fP0 DWAg;
    internal fP0 RWAb;
    internal fP0 KWAV;
    internal double DWAQ;
    internal double JWAe;
    internal fP0 aWAX;
    internal fP0 gWA3;
    internal double uWAK;
    internal KPz oWA0;
    internal KPz FWA6;
    public int wWAl;

    internal virtual bool KmsV( RENNORIX.TPv a ,
                              vgy    b ,
                              vgy    c
                            ) {
      byte dimFlags;
      if( RENNORIX.__Global.obH( a, RENNORIX.TPv.RMs ) ) {
        dimFlags = b.htOO(); // dim flags
      }
      oWAN = b.CtzT( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ); // extrusion 
      if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
        // graphics entity
        b.LtOJ();
        b.LtOJ();
        b.LtOJ();
        b.LtOJ();
        b.LtOJ();
      }
      UWNU.ttOT = b.ctzd(); // text midpoint
      UWNU.rtO9 = b.ctzd(); // text midpoint
      UWNU.QtOM = b.LtOv(); // elevation

      // Bit 0 set clears bit 7 and bit 0 clear sets it; bit 1 set sets bit 5 and bit 1 clear
      // clears it; then 0xF8 clears bits 0–2. A read of 0x02 gives 0x82, then 0xA2, then 0xA0; a
      // read of 0x01 ends as 0x00.
      wWAl = b.htOO(); // flags
      if( ( wWAl & 0x01 ) != 0 ) {
        wWAl &= 0x7F ;
      }
      else {
        wWAl |= 0x80 ;              
      }
      
      if( ( wWAl & 0x02 ) != 0 ) {
        wWAl |= 0x20 ;
      }
      else {
        wWAl &= 0xDF ;
      }
      
      wWAl &= 0xF8;

      // User text comes from c, the caller's text source, not from b.
      bWNO = c.gtzX( a, false ); // user text
      rWAW = b.LtOv(); // text rotation
      KWAA = b.LtOv(); // horizontal scale
      
      fP0 insertionPoint = b.btOU(); // insertion point
      
      double unused = b.LtOv();
      double verticalDirection;

      // Without QMs, MWAd, PWAi and JWAt keep their constructor values 5, 1 and 1.
      if( RENNORIX.__Global.obH( a, RENNORIX.TPv.QMs ) ) {
        MWAd = b.jtO2(); // alignment point
        PWAi = b.jtO2(); // inclination
        JWAt = b.LtOv(); // horizontal direction
        verticalDirection = b.LtOv(); // vertical direction
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) {
          b.LtOJ();
          b.LtOJ();
          b.LtOJ();
        }
      }
      // Only DWAg's x and y are read; its third component stays at the constructor's 0.
      DWAg.ttOT = b.ctzd(); // second alignment point
      DWAg.rtO9 = b.ctzd(); // second alignment point
      return b.wtz7(); // !strictRead
    }    
    /// <summary>
    /// Defaults include eWNz = "STANDARD" and oWAN = (0, 0, 1).
    /// </summary>
    public agS() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.kMs;
      wWAl = 0 ;
      PWAi = 1 ;
      JWAt = 1 ;
      DWAQ = 0 ;
      JWAe = 0 ;
      rWAW = 0;
      MWAd = 5 ;
      rWAW = 0 ;
      eWNz = "STANDARD" ;
      oWAN.QtOM = 1;
      NWNv.QtOM = 0 ;
      oWAN.ttOT = 0;
      oWAN.rtO9 = 0;
      UWNU.QtOM = 0;
      DWAg.ttOT = 0 ;
      DWAg.rtO9 = 0 ;
      DWAg.QtOM = 0;
    }
  } //==== end of class =====

  /// <summary>
  /// Adds only the kind value to vgu.
  /// </summary>
  internal class IgZ : vgu {
    public IgZ() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.pAs;
    }
  } //==== end of class =====

  /// <summary>
  /// Reader that runs agS.KmsV after the header, then reads two points, a rotation and two handles.
  /// </summary>
  internal class mgY : agS {
    internal override bool TmsQ( RENNORIX.TPv a ,
                                 vgy    b ,
                                 UInt32 c = 0
                               ) {
      bool result;
      vgy stringStream = new vgy( b );
      vgy textSource ;
      try {
        textSource = b;
        if( RENNORIX.__Global.obH( a, RENNORIX.TPv.NMs ) ) textSource = stringStream;
        result = mWtA( a, b, textSource, c );
        if( !result ) return result;
        // textSource is passed so the user text follows the same string-source choice as mWtA.
        result = base.KmsV( a, b, textSource );
        if( !result ) return result;
        NWNv = b.btOU(); // text midpoint
        RWAb = b.btOU(); // alignement point
        uWAK = b.LtOv();  // rotation
        // Bits 0 and 1 are set after KmsV cleared them with 0xF8.
        wWAl |= 0x03;
        result = UWtg( a, b );  // !strictRead
        // Both handles are read before UWtg's result is checked, so they are consumed even when it
        // returned false.
        oWA0 = b.ptzQ();
        FWA6 = b.ptzQ();
        if( !result ) return result;
        return b.wtz7();  // !strictRead
      }
      finally {
        object obj = stringStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
      }
    }
    
    public mgY() {
      mbd.rbKt();
      xWtx = RENNORIX.NgN.wMs;
    }

  } //==== end of class =====
}
