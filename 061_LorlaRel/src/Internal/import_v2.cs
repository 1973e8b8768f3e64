/*
 * Holds the header settings for a raster grid file, converts points between user coordinates and a
 * fixed integer range, and writes point, line and polygon shape records. `nrF` keeps the header
 * values: `Xmsq` resets them and writes the file description, `oWxP` fits a user extent into
 * ±1000000000, `MWx5` and `fWxL` convert points in each direction, and `RmsT` writes the header
 * fields in a fixed order before calling the base writer. `CrM` hands out ids, either from a
 * linked stack of `Yrc` nodes or by stepping a counter. `LEz` and `KrV` each first pick a record
 * code in `Validate`, and `Write` then uses that code to choose the record layout.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    /// Header state for one grid file; every coordinate conversion below depends on the scale and
    /// offset fields, and `RmsT` writes the fields in declaration order.
    /// </summary>
    internal class nrF : kEn
    {        
        /// <summary>
        /// Holds further header values that `RmsT` writes after the main block; its two arrays are
        /// sized only in the constructor.
        /// </summary>
        internal  VpfVariableIndexReader RWxz;  
		/// <summary>
		/// Data block size. Use 500 to create own headers
		/// </summary>
		public ushort CWyd ; 
        /// <summary>
        /// Samples per cell;
        /// </summary>
        public ushort OWyi ;
		/// <summary>
		/// Cell size.
		/// </summary>
		public double eWyt ; 
        /// <summary>
        /// Extent xmin
        /// </summary>
        public int EWyW ;    
		/// <summary>
		/// TAtent ymin.
		/// </summary>
		public int TWyN ; 
        /// <summary>
        /// Extent xmmax.
        /// </summary>
        public int CWyA ;    
		/// <summary>
		/// Extent ymax.
		/// </summary>
		public int RWyg ; 
        /// <summary>
        /// If true some coordinates where limited during file creation;
        /// </summary>
        public bool zWyb ;   
        /// <summary>
        /// Eight integers that `RmsT` writes in this order right after the extent; the constructor
        /// and `Xmsq` both set them to zero.
        /// </summary>
        public int zWyV;      
        public int OWyQ;      
        public int KWye;      
        public int mWyX;      
        public int iWy3;      
        public int zWyK;      
        public int kWy0;      
        public int RWy6;      
        // block 5      
        /// <summary>
        /// Z Coordinates mesure unit; 0=Unknown, 7=Meters
        /// </summary>
        public byte xWyl ; 
        /// <summary>
        /// 0, XY=g, Z=Integer; 2, XY=Integer Z=g; 3, XY+Z=integer
        /// </summary>
        public byte KWyT ; 
        /// <summary>
        /// 3, ElevInt = signed integer, 1 in a Unit,0 1/3 in 1 cell, 2,1 /9 in 1 cell 3, 1/27 in 1 cell
        /// </summary>
        public byte DWy9 ; 
        /// <summary>
        /// 1 PC 2 SUN 3 VAX
        /// </summary>
        public byte LWyM ; 
        /// <summary>
        /// 0 symmetric to XYZ 1= symmetric to Z
        /// </summary>
        public byte VWys ; 
        /// <summary>
        /// Header Size in bytes.
        /// </summary>
        public byte RWyH ; 
        /// <summary>
        /// Reserved  In older version of RENNORIX this field set to 0.
        /// </summary>
        public byte wWyp ; 
        /// <summary>
        /// Reserved.
        /// </summary>
        public byte zWy7 ; 
        /// <summary>
        /// Reserved.
        /// </summary>
        public byte qWyx ; 
        /// <summary>
        /// Reserved.
        /// </summary>
        public byte oWyy ; 
        /// <summary>
        /// Creation month.
        /// </summary>
        public ushort GWyk ;  
        /// <summary>
        /// X scale, Y scale, X offset and Y offset: internal = user * scale + offset, unless an
        /// axis is negated by `LWyM`.
        /// </summary>
        public double nWyq;       
        public double oWyw;       
        public double uWyE;       
        public double uWyu;       
        /// <param name="a">
        /// DRAROVEL_FileStream constructor open primitives
        /// </param>
        /// <param name="b">
        /// true if allow to block file io size
        /// </param>
        public nrF(YE1 a, bool b) : base(a, true)
        { 
            // Defaults: the extent spans the full ±1000000000 integer range, and a scale of 1000
            // with offset 0 is used until `oWxP` sets real values.
            CWyd = 500;
            OWyi = 512;
            eWyt = 1;
            EWyW = -1000000000;
            TWyN = -1000000000;
            CWyA = 1000000000;
            RWyg = 1000000000;
            zWyb = false;
            zWyV = 0;
            OWyQ = 0;
            KWye = 0;
            mWyX = 0;
            iWy3 = 0;
            zWyK = 0;
            kWy0 = 0;
            RWy6 = 0;  
            xWyl = 7;
            KWyT = 0;
            DWy9 = 3;
            LWyM = 1;
            VWys = 0;
            RWyH = 72 ;
            wWyp = 0 ;
            zWy7 = 0 ;
            qWyx = 0 ;
            oWyy = 0 ;
            GWyk = 0;
            RWxz.DWxa = 0;
            RWxz.uWxD = 0;
            RWxz.pWxF = 7;
            nWyq = 1000 ;
            oWyw = 1000 ;
            uWyE = 0 ;
            uWyu = 0 ;
            // `Xmsq` and `RmsT` index `EWxr` 0..5 and `xWxI` 0..4 without resizing, so these
            // arrays must have exactly these lengths first.
            System.Array.Resize(ref RWxz.EWxr, 6);
            int i ;	int stop_i ;
            stop_i = 5 ;
            i = 0 ;
            // The do-while runs for i = 0 through 5 inclusive, which sets all six elements to
            // zero.
            if (i <= stop_i) {
                stop_i++ ;
                do {
                    RWxz.EWxr[i] = 0 ;
                    ++i ;
                }
                while (i != stop_i);
            }
            RWxz.MWx4 = 0 ;
            RWxz.PWxf = 0 ;
            RWxz.yWxc = 0 ;
            System.Array.Resize(ref RWxz.xWxI, 5);
            stop_i = 4 ;
            i = 0 ;
            if (i <= stop_i) {
                stop_i++ ;
                do {
                    RWxz.xWxI[i] = 0 ;
                    ++i ;
                }
                while (i != stop_i);
            }
            RWxz.WWxY = 0;
            RWxz.DWx1 = 7;
            RWxz.XWxB = 0 ;
            RWxz.wWxJ = 0 ;
            RWxz.vWxm = 0 ;
            RWxz.fWxZ = 0 ;
            RWxz.VWxj = 0 ;
            RWxz.jWx2 = 0 ;
        }

        /// <summary>
        /// Resets header values and writes the file description.
        /// </summary>
        /// <param name="a">
        /// Destination stream
        /// </param>
        /// <param name="b">
        /// Number of columns
        /// </param>
        /// <param name="c">
        /// Number of rows
        /// </param>
        /// <returns>
        /// 0 on success
        /// </returns>
        public override int Xmsq(DRAROVEL_BufferedFileStream a,int b,int c)
        {
            nrF j = this;
            int i;
            // If the base call fails, the method returns -1 before changing any header value.
            if(base.Xmsq(a,b,c) != 0)
            {
                i = -1;
                return i;
            }
            // Puts back the constructor defaults, except that `zWyb` and the block-6 values
            // (`DWx1` to `jWx2`) are left as they are and `RWxz.aWxS` is also cleared.
            CWyd = 500;
            OWyi = 512;
            eWyt = 1;
            EWyW = -1000000000;
            TWyN = -1000000000;
            CWyA = 1000000000;
            RWyg = 1000000000;
            zWyV = 0;
            OWyQ = 0;
            KWye = 0;
            mWyX = 0;
            iWy3 = 0;
            zWyK = 0;
            kWy0 = 0;
            RWy6 = 0;  
            xWyl = 7;
            KWyT = 0;
            DWy9 = 3;
            LWyM = 1;
            VWys = 0;
            RWyH = 72 ;
            wWyp = 0 ;
            zWy7 = 0 ;
            qWyx = 0 ;
            oWyy = 0 ;
            GWyk = 0;
            RWxz.DWxa = 0;
            RWxz.uWxD = 0;
            RWxz.pWxF = 7;
            RWxz.aWxS = 0;
            nWyq = 1000 ;
            oWyw = 1000 ;
            uWyE = 0 ;
            uWyu = 0 ;
            int stop_i ;
            int ai ;
            // Relies on the sizes the constructor gave `EWxr` (6) and `xWxI` (5); no resize is
            // done here.
            stop_i = 5 ;
            ai = 0 ;
            if (ai <= stop_i) {
                stop_i++ ;
                do {
                    RWxz.EWxr[ai] = 0 ;
                    ++ai ;
                }
                while (ai != stop_i);
            }
            RWxz.MWx4 = 0 ;
            RWxz.PWxf = 0 ;
            RWxz.yWxc = 0 ;
            stop_i = 4 ;
            ai = 0 ;
            if (ai <= stop_i) {
                stop_i++ ;
                do {
                    RWxz.xWxI[ai] = 0 ;
                    ++ai ;
                }
                while (ai != stop_i);
            }
            RWxz.WWxY = 0 ;
            // Writes the file description at the start of the stream, as `RmsT` does again before
            // it writes the header.
            j.NWpr(0);
            // file description
            Vmsa(73,LorlaRel.RENNORIX.__Global.VKi);
            i = 0;
            return i;
        }

        /// <summary>
        /// Calculate extent.
        /// </summary>
        /// <param name="a">
        /// Extent
        /// </param>
        public void  oWxP(ref DRAROVEL_Extent a) 
        {
            // A zero-width axis would divide by zero below, so it is widened by one unit on each
            // side; because the extent is passed by ref, the caller sees the widened values.
            if (a.XMax == a.XMin)
            {
                a.XMin--;
                a.XMax++;
            }
            if (a.YMax == a.YMin)
            {
                a.YMin--;
                a.YMax++;
            }
            // The scale maps the extent width onto 2000000000 units. Example: X from 0 to 100
            // gives scale 20000000 and offset -20000000*100/2 = -1000000000, so user X 0 becomes
            // -1000000000 and 100 becomes 1000000000.
            nWyq = 2000000000 / (a.XMax - a.XMin);
            oWyw = 2000000000 / (a.YMax - a.YMin);
            uWyE = -1 * nWyq * (a.XMax + a.XMin) / 2;
            uWyu = -1 * oWyw * (a.YMax + a.YMin) / 2;

            // After fitting, the stored extent is always the full integer range, whatever the user
            // extent was.
            EWyW = -1000000000;
            TWyN = -1000000000;
            CWyA = 1000000000;
            RWyg = 1000000000;
        }

        /// <summary>
        /// Convert point from internal coordinates to user coordinates.
        /// </summary>
        /// <param name="a">
        /// Point in internal coordinates.
        /// </param>
        /// <returns>
        /// Point to convert in user coordinates.
        /// </returns>
        public DRAROVEL_Point fWxL(System.Drawing.Point a)
        {
            DRAROVEL_Point b = new DRAROVEL_Point() ;
            // Without the `QWpL` table nothing is converted and a default point is returned.
            if (QWpL == null) {
                return b;
            }
            // Undoes `MWx5`: X is negated when `LWyM` is 0, 2 or 3, and Y when it is 0, 3 or 4;
            // the default value 1 negates neither axis.
            if (LWyM == 2 || LWyM == 3 || LWyM == 0) {
                b.X = -1 * (a.X + uWyE) / nWyq;
            }
            else {
                b.X = (a.X - uWyE) / nWyq;
            }
            if (LWyM == 3 || LWyM == 4 || LWyM == 0) {
                b.Y = -1 * (a.Y + uWyu) / oWyw;
            }
            else {
                b.Y = (a.Y - uWyu) / oWyw;
            }
            return b;
        }

        /// <summary>
        /// Convert point from user coordinates to internal coordinates.
        /// </summary>
        /// <param name="a">
        /// Point in user coordinates
        /// </param>
        /// <param name="b">
        /// True to not mark limited coordinates in zWyb
        /// </param>
        /// <returns>
        /// Pint to convert in internal coordinates
        /// </returns>
        public System.Drawing.Point MWx5(DRAROVEL_Point a,bool b)
        {
            double x ;
            double y ;
            bool flag ;
            System.Drawing.Point p = new System.Drawing.Point();
            if (QWpL == null) {
                return p;
            }
            // Applies internal = user * scale + offset, or -user * scale - offset on a negated
            // axis, using the same `LWyM` tests as `fWxL`.
            if (LWyM == 2 || LWyM == 3 || LWyM == 0) {
                x = -1 * a.X * nWyq - uWyE;
            }
            else {
                x = a.X * nWyq + uWyE;
            }
            if (LWyM == 3 || LWyM == 4 || LWyM == 0) {
                y = -1 * a.Y * oWyw - uWyu;
            }
            else {
                y = a.Y * oWyw + uWyu;
            }
            flag = false;
            // Results outside ±1000000000 are clamped to that bound, and `flag` records that
            // clamping happened.
            if (x < -1000000000) {
                x = -1000000000;
                flag = true;
            }
            if (x > 1000000000) {
                x = 1000000000;
                flag = true;
            }
            if (y < -1000000000) {
                y = -1000000000;
                flag = true;
            }
            if (y > 1000000000) {
                y = 1000000000;
                flag = true;
            }
            // Each clamped double is turned into an int by `sWxO`, which moves the value half a
            // unit away from zero before calling `RoundS`.
            p.X = sWxO(x);
            p.Y = sWxO(y);
            // `zWyb` is only ever set here, never cleared here; passing true for `b` keeps a
            // clamped conversion from marking it.
            if (flag && !b) {
			    zWyb = true ;
            }
            return p;
        }

        /// <summary>
        /// Get number of samples per row.
        /// </summary>
        /// <param name="a">
        /// Column number
        /// </param>
        /// <returns>
        /// Number of samples per column. -1 if column value is not correct
        /// </returns>
        public int pWxv(int a)
        {
            int i ;
            if (QWpL == null) {
                i = -1;
                return i;
            }
            // The table is indexed 0..255; an index outside that range, or a missing table,
            // returns -1.
            if ((a<0) || (a > 255)) {
                i = -1;
                return i;
            }
            // The low seven bits of the table byte hold the count, so the result is in 0..127.
            i = QWpL[a] & 0x7f ;
            return i;
        }

        /// <summary>
        /// Check if line is feary (irregular).
        /// </summary>
        /// <param name="a">
        /// Line number
        /// </param>
        /// <returns>
        /// True if line is feary.
        /// </returns>
        public bool kWxU(int a)
        {
            bool b = false ;
            if (QWpL == null) {
                return b;
            }
            if ((a<0) || (a>255)) {
                return b;
            }
            // The high bit of the same byte that `pWxv` reads marks the line; an index outside
            // 0..255 or a missing table gives false.
            if ((QWpL[a] & 0x80)!=0) {
                b = true ;
            }
            else {
                b = false ;
            }
            return b;
        }

        /// <summary>
        /// Writes header.
        /// </summary>
        public override void RmsT()
        {
            nrF z = this;
            // Nothing is written without the table, or when samples per cell is not 512; in both
            // cases the base `RmsT` is skipped as well.
            if ((QWpL == null) || (OWyi != 512)) {
                return;
            }
            // Rewrites the file description at offset 0 and fixes the header size at 72 before
            // moving on to the header.
            z.NWpr(0);
            Vmsa(73,LorlaRel.RENNORIX.__Global.VKi);
            RWyH = 72;
            // The header begins at position 256 with the constant marker 42424242.
            z.NWpr(256);
            z.aWpS(42424242);
            // With block-6 data present and a block size under 500, the method stops after the
            // marker and the base `RmsT` is not called.
            if ((RWxz.WWxY > 0) && (CWyd < 500)) {	
                return;
            }
            // The order of these writes defines the file layout, so reordering, adding or removing
            // a call moves every later field; 512 is written as a constant, which matches `OWyi`
            // since the guard above required it.
            z.NWpf((short)(CWyd));
            z.NWpf(512);
            z.oWpI((double)(eWyt));
            z.aWpS(EWyW);
            z.aWpS(TWyN);
            z.aWpS(CWyA);
            z.aWpS(RWyg);
            z.uWpY(16);
            z.aWpS(zWyV);
            z.aWpS(OWyQ);
            z.aWpS(KWye);
            z.aWpS(mWyX);
            z.aWpS(iWy3);
            z.aWpS(zWyK);
            z.aWpS(kWy0) ;
            z.aWpS(RWy6);
            z.uWpY(14);
            // block 5
            z.fWp1(xWyl);
            z.fWp1(KWyT);
            z.fWp1(DWy9);
            z.fWp1(LWyM);
            z.fWp1(VWys);
            z.fWp1(RWyH);
            z.fWp1(wWyp);
            z.fWp1(zWy7);
            z.fWp1(qWyx);
            z.fWp1(oWyy);
            z.NWpf((short)(GWyk));
            z.NWpf((short)(RWxz.aWxS));
            z.uWpY(1);
            z.fWp1(RWxz.DWxa);
            z.fWp1(RWxz.uWxD);
            z.fWp1(RWxz.pWxF);
            z.oWpI(nWyq);
            z.oWpI(oWyw);
            z.oWpI(uWyE);
            z.oWpI(uWyu);
            int i ;
            int stop_i;
            stop_i = 5 ;
            i = 0 ;
            if (i <= stop_i) {
                stop_i++ ;
                do {
                 z.oWpI(RWxz.EWxr[i]);
                    ++i ;
                }
                while (i != stop_i);
            }
            z.oWpI(RWxz.MWx4);
            z.oWpI(RWxz.PWxf);
            z.oWpI(RWxz.yWxc);
            stop_i = 4;
            i = 0 ;
            if (i <= stop_i) {
                stop_i++ ;
                do {
                    z.oWpI(RWxz.xWxI[i]);
                    ++i ;
                }
                while (i != stop_i);
            }
            // block 6
            if (RWxz.WWxY > 0) {
                z.fWp1(1) ;
                z.fWp1(RWxz.DWx1);
                z.uWpY(6) ;
                z.oWpI(RWxz.XWxB);
                z.oWpI(RWxz.wWxJ);
                z.oWpI(RWxz.vWxm);
                z.oWpI(RWxz.fWxZ);
                z.oWpI(RWxz.VWxj);
                z.oWpI(RWxz.jWx2);
                z.uWpY(456);
            }
            // The base class writes its own part only after this header is complete.
            base.RmsT();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="a">
        /// Data to decompress.
        /// </param>
        /// <param name="b">
        /// Offset
        /// </param>
        /// <param name="c">
        /// Number of samples
        /// </param>
        /// <param name="d">
        /// Big endian
        /// </param>
        /// <param name="e">
        /// Destination FileSream
        /// </param>
        /// <param name="f">
        /// Offset in file
        /// </param>
        public override void Kms4(byte[] a,int b,int c,bool d, DRAROVEL_BufferedFileStream e, int f)
        {
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <returns>
        /// Allways 0
        /// </returns>
        public override int Kms2()
        {
            // Always returns 0.
            int i = 0;
            return i;
        }

        /// <summary>
        /// Convert real numer to integer number.
        /// </summary>
        /// <param name="a">
        /// Value to convert.
        /// </param>
        internal static int sWxO(double a)
        {
            int i ;
            // Example: 2.3 is passed to `RoundS` as 2.8 and -2.3 as -2.8, so the half-unit shift
            // always points away from zero.
            if (a< 0) {
                i = (int)LorlaRel.RTL.__Global.RoundS(a - 0.5);
            }
            else {
                i = (int)LorlaRel.RTL.__Global.RoundS(a + 0.5);
            }
            return i;
        }

        /// <summary>
        /// Lets the framework create and identify `nrF` through its metaclass singleton instead of
        /// calling the constructor directly.
        /// </summary>
        public override kEn.MetaClass GetMetaClass()
        {
            return nrF.MetaClass.Instance;
        }
        public class MetaClass : kEn.MetaClass
        {
            public static readonly nrF.MetaClass Instance = new nrF.MetaClass();
            protected internal MetaClass() { }

            public override Type ActualType()
            {
                return typeof(nrF);
            }

            /// <summary>
            /// Passes both constructor arguments through unchanged.
            /// </summary>
            public override object @new(YE1 _eAccessMode, bool _bHardBlockSize)
            {
                return new nrF(_eAccessMode, _bHardBlockSize);
            }
        }//endmdir
    }//endm
    #region internal CrM,nte
	/// <summary>
	/// A singly linked node: `sWyC` holds a stored id and `pWyh` points to the next node, or null
	/// at the end.
	/// </summary>
	internal class Yrc
	{
		 internal int sWyC;
		internal  Yrc pWyh;
		/// <summary>
		/// Constructor.
		/// </summary>
		public Yrc()
		{
            sWyC = 0;
            pWyh = null;
		}
	}//endc


	/// <summary>
	/// Hands out integer ids in steps of `LWy8`, reusing ids held on the `Yrc` stack whose head is
	/// `PWyD`. `TWya` is -1 until the first new id is issued.
	/// </summary>
	internal class CrM
	{
		protected int LWy8;
		protected int TWya;
		protected Yrc PWyD = null;
		/// <summary>
		/// Constructor.
		/// </summary>
		public CrM(int a)
		{
            // `a` is the step between new ids; with a step of 4, successive calls to `lWyo` on an
            // empty stack return 0, 4, 8 and so on.
            LWy8 = a;
            TWya = -1;
            PWyD = null;
		}

		/// <summary>
		/// Frees memory.
		/// </summary>
        public void  AWyG()
        {
            // Resetting the counter to -1 means the next new id starts again at 0; each node is
            // released through `FreeObject` before the loop moves to the next one.
            TWya = -1;
            while (PWyD != null) {
                object tmpref_PWyD;
                Yrc tmp = PWyD.pWyh;
                tmpref_PWyD = PWyD;
                LorlaRel.RTL.__Global.FreeObject(ref tmpref_PWyD);
                PWyD = (Yrc)tmpref_PWyD;
                PWyD = tmp;
            }
        }

		/// <summary>
		/// Gets a value of an unused item.
		/// </summary>
        public int lWyo()
        {
            int i ;
            // A stored id is reused only when the head node's value is greater than 0; otherwise
            // the counter advances, and a head holding 0 stays on the stack.
            if (CWyR() > 0) {
                i = gWyn();
                return i;
            }
            // The first new id after construction or `AWyG` is 0; each later one adds the step.
            if (TWya == -1) {
                TWya = 0;
            }
            else {
                TWya = TWya + LWy8;
            }
            i = TWya;
            return i;
        }
			 
		/// <summary>
		/// Returns the value at the head of the stack without removing it, or 0 when the stack is
		/// empty.
		/// </summary>
		public int CWyR()
		{
			int rLpyS;
			if (PWyD != null) {
				rLpyS = PWyD.sWyC;
				return rLpyS;
			} 
			rLpyS = 0;
			return rLpyS;
		}

		/// <summary>
		/// Gets a value of an unused item.
		/// </summary>
		public int gWyn()
		{
            // Pops the head node and returns its value; on an empty stack it returns 0 and changes
            // nothing.
            int i = 0 ;
            Yrc j;
            object tmp;
            if (PWyD != null)
            {
                i = PWyD.sWyC;
                j = PWyD.pWyh;
                tmp = PWyD;
                LorlaRel.RTL.__Global.FreeObject(ref tmp);
                PWyD = (Yrc)tmp;
                PWyD = j;
            }
            return i;
		}
    }
	#endregion

    #region LEz
	/// <summary>
	/// Writes line shapes. `Validate` stores a record code in `rW7L`, and `Write` picks a layout
	/// from that code: 5 or 4 for a two-point segment, 8 or 7 for a single-part polyline, and 38,
	/// 37, 50 or 49 for multi-part or very large lines.
	/// </summary>
	internal class LEz : hEY
	{
		/// <summary>
		/// `CWxw` fills the midpoint cache once and then keeps reusing it; nothing in this class
		/// resets `midpointKnown`. `twoPointAsArc` makes a two-point line use code 8 instead of 5.
		/// </summary>
		private bool midpointKnown;
		private double midpointX;
		private double midpointY;
		private bool labelFlipped;
		private bool twoPointAsArc;

		public LEz()
		{
			midpointKnown = false;
			labelFlipped = false;
			twoPointAsArc = false;
			XW75 = 5;
		}

		/// <summary>
		/// Validate shape.
		/// </summary>
		/// <param name="a">
		/// Layer with shape
		/// </param>
		public override int Validate(AEU a)
		{
			// The code starts at 0, so a null shape and any type other than Arc both give 0.
			rW7L = 0;
			if (XW7z == null) {
				return 0;
			}

			int shp_parts = XW7z.GetNumParts();

			if ((XW7z.ShapeType == DRAROVEL_ShapeType.Arc) && (shp_parts == 1)) {
				DRAROVEL_ShapeArc shp_point = XW7z as DRAROVEL_ShapeArc;
				int shp_num = shp_point.GetNumPoints();

				// 32767 is the limit above which the large layout (50) is used. Example: 2 points
				// with `twoPointAsArc` false gives 5, 3 points gives 8, and 40000 points gives 50.
				if (shp_num > 32767)
					rW7L = 50;
				else if (shp_num > 2)
					rW7L = 8;
				else if ((shp_num == 2) && twoPointAsArc)
					rW7L = 8;
				else if ((shp_num == 2) && !twoPointAsArc)
					rW7L = 5;
				else
					rW7L = 0;
			}
			else if ((XW7z.ShapeType == DRAROVEL_ShapeType.Arc) && (shp_parts > 1)) {
				DRAROVEL_ShapeArc shp_multi = XW7z as DRAROVEL_ShapeArc;
				// Multi-part lines use 38 unless the total point count exceeds 32767, in which
				// case 50 is used.
				rW7L = 38;

				int shp_mnum = shp_multi.GetNumPoints();
				if (shp_mnum > 32767)
					rW7L = 50;
			}
			else
				rW7L = 0;

			// Code 5 takes the `jmsC` path; every other code, 0 included, goes through `tW74`.
			if (rW7L != 5)
				tW74(a);
			else
				jmsC(a);

			return rW7L;
		}

		/// <summary>
		/// Write this shape to file.
		/// </summary>
		/// <param name="a">
		/// Source shape
		/// </param>
		/// <param name="b">
		/// Destination file
		/// </param>
		public override void Write(AEU a, BEl b)
		{
			SrE _li;
			wES _lsrt;
			frr _li8;
			DRAROVEL_Point shp_p, shp_p1;
			DRAROVEL_ShapeArc shp_arc;
			int shp_num, i, ki, points_num, record_offset, points_offset, points_off;
			bool data2test, skip;
			fE3[] points_ptr = null;
			DRAROVEL_Extent ext;
			System.Drawing.Point sw;
			DRAROVEL_Point p = new DRAROVEL_Point();

			// Both segment end points are converted to integers, and the value written through
			// `BWpo` is computed by `zWw` from those converted coordinates.
			if (((rW7L == 5) || (rW7L == 4)) &&
				(XW7z.ShapeType == DRAROVEL_ShapeType.Arc) &&
				(XW7z.GetNumPoints() == 2)) {
				_li = b as SrE;
				shp_arc = XW7z as DRAROVEL_ShapeArc;
				shp_p = shp_arc.GetPoint(0, 0);
				shp_p1 = shp_arc.GetPoint(0, 1);
				_li.XWqt = a.gWpd(shp_p, false);
				_li.RWqW = a.gWpd(shp_p1, false);
				_li.BWpo(LorlaRel.RENNORIX.__Global.zWw(_li.XWqt.X, _li.XWqt.Y, _li.RWqW.X, _li.RWqW.Y));

				aWxd = a.qWpW(nWxi);
				_li.uWqN = (byte)aWxd;
			}
			else if (((rW7L == 8) || (rW7L == 7)) &&
				(XW7z.ShapeType == DRAROVEL_ShapeType.Arc)) {
				// The record starts at the offset that `JWpZ` reports after `jW7g` and `IW7b`, and
				// that offset is stored as `qWkO` so that `pWkz` can hold the `aW7K` value reached
				// after the points are written.
				data2test = b.sWpn();
				shp_arc = XW7z as DRAROVEL_ShapeArc;
				shp_num = shp_arc.GetNumPoints();

				_lsrt = a.uWpw;
				_lsrt.jW7g();
				record_offset = _lsrt.JWpZ();
				_lsrt.IW7b(yW7O);

				// All points of the single part are written in order, each converted through the
				// layer `a`.
				for (i = 0; i < shp_num; i++) {
					shp_p = shp_arc.GetPoint(0, i);
					_lsrt.QW7V(a.gWpd(shp_p, false), data2test);
				}

				int iva = _lsrt.aW7K;
				_li8 = b as frr;

				_li8.qWkO = record_offset;
				_li8.pWkz = (uint)iva;
				_li8.YWqA = 1;
				_li8.TWqe = labelFlipped;

				_li8.BWpo(qW7U);

				// The label point is the first part's midpoint when `CWxw` finds one, and
				// otherwise `yW7O`.
				if (CWxw(ref p) != -1)
					_li8.AWqg = a.gWpd(p, false);
				else
					_li8.AWqg = yW7O;

				_li8.hWqb = yW7O;

				aWxd = a.qWpW(nWxi);
				_li8.BWqV = (byte)aWxd;
			}
			else if (((rW7L == 38) || (rW7L == 37) || (rW7L == 50) || (rW7L == 49)) &&
				(XW7z.ShapeType == DRAROVEL_ShapeType.Arc)) {
				// Same record start as the single-part case, but the part table is written before
				// any points.
				data2test = b.sWpn();

				_lsrt = a.uWpw;
				_lsrt.jW7g();
				record_offset = _lsrt.JWpZ();
				_lsrt.IW7b(yW7O);

				points_num = XW7z.GetNumParts();

				System.Array.Resize(ref points_ptr, points_num);
				// Large records use 28 bytes per part entry and the others 24; the total size of
				// the table is where the point data begins.
				skip = (rW7L == 50) || (rW7L == 49);
				if (skip)
					points_offset = 28 * points_num;
				else
					points_offset = 24 * points_num;

				shp_arc = XW7z as DRAROVEL_ShapeArc;
				points_off = 0;
				for (i = 0; i < points_num; i++) {
					// Every part entry receives the whole shape's extent, converted corner by
					// corner, not an extent for that part.
					ext = shp_arc.Extent;
					points_ptr[i].PWx7 = shp_arc.GetPartSize(i);

					points_ptr[i].VWxx = 0;
					sw = a.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(ext.XMin, ext.YMin), false);
					points_ptr[i].GWxy.rW7a = sw.X;
					points_ptr[i].GWxy.QW7D = sw.Y;
					sw = a.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(ext.XMax, ext.YMax), false);
					points_ptr[i].GWxy.vW7F = sw.X;
					points_ptr[i].GWxy.kW7r = sw.Y;

					// Each point takes 8 bytes (two 4-byte coordinates). Example: three parts of
					// 4, 5 and 6 points with 24-byte entries give offsets 72, 104 and 144 and
					// start indexes 0, 4 and 9.
					points_ptr[i].OWxk = points_offset + (points_off * 4 * 2);
					points_ptr[i].aWxq = points_off;
					points_off = points_off + shp_arc.GetPartSize(i);
				}
				// The part table has to be written before the point loop below, because its
				// offsets assume the points follow immediately in part order.
				_lsrt.hW7Q(skip, points_num, points_ptr, data2test);
				points_ptr = null;

				shp_arc = XW7z as DRAROVEL_ShapeArc;

				// Points are written part by part, in the same order that the start indexes above
				// assume.
				for (i = 0; i < points_num; i++) {
					shp_num = shp_arc.GetPartSize(i);
					for (ki = 0; ki < shp_num; ki++) {
						shp_p = shp_arc.GetPoint(i, ki);
						_lsrt.QW7V(a.gWpd(shp_p, false), data2test);
					}
				}

				int mpi = _lsrt.aW7K;
				_li8 = b as frr;
				_li8.qWkO = record_offset;
				_li8.pWkz = (uint)mpi;
				_li8.YWqA = (ushort)points_num;
				_li8.TWqe = labelFlipped;
				_li8.BWpo(qW7U);

				if (CWxw(ref p) != -1)
					_li8.AWqg = a.gWpd(p, false);
				else
					_li8.AWqg = yW7O;

				_li8.hWqb = yW7O;
				aWxd = a.qWpW(nWxi);
				_li8.BWqV = (byte)aWxd;
			}
		}

		/// <summary>
		/// Returns 0 and sets `a` to the first part's middle, or returns -1 when there is no shape
		/// or no points.
		/// </summary>
		public int CWxw(ref DRAROVEL_Point a)
		{
			DRAROVEL_Point pv2, pv3;
			int ph;

			if (XW7z == null) {
				return -1;
			}

			// Only the first part is used, and the value is cached in the `midpoint` fields.
			if (!midpointKnown && (XW7z.GetNumPoints() > 0)) {
				ph = XW7z.GetPartSize(0) / 2;
				// Example: 4 points give ph = 2, so points 1 and 2 are averaged; 5 points give ph
				// = 2, so point 2 is used directly.
				if (XW7z.GetPartSize(0) % 2 == 0) {
					pv2 = XW7z.GetPoint(0, ph - 1);
					pv3 = XW7z.GetPoint(0, ph);
					midpointX = (pv2.X + pv3.X) / 2;
					midpointY = (pv2.Y + pv3.Y) / 2;
				}
				else {
					// for odd Point count, use the middle
					pv2 = XW7z.GetPoint(0, ph);
					midpointX = pv2.X;
					midpointY = pv2.Y;
				}

				midpointKnown = true;
			}

			if (!midpointKnown) {
				return -1;
			}

			a.X = midpointX;
			a.Y = midpointY;
			return 0;
		}

		public override hEY.MetaClass GetMetaClass()
		{
			return LEz.MetaClass.Instance;
		}

		public class MetaClass : hEY.MetaClass
		{
			public static readonly LEz.MetaClass Instance = new LEz.MetaClass();
			protected internal MetaClass() { }

			public override Type ActualType()
			{
				return typeof(LEz);
			}

			public override object @new()
			{
				return new LEz();
			}
		}
	}
    #endregion

    #region KrV
	/// <summary>
	/// Writes polygon shapes with a part table followed by the point data, using code 14, or 47
	/// when the polygon has more than 32767 points.
	/// </summary>
	internal class KrV : hEY
	{
		private bool labelFlipped;

		public KrV()
		{
			labelFlipped = false;
			XW75 = 7;
		}

		/// <summary>
		/// Validate shape.
		/// </summary>
		/// <param name="a">
		/// Layer with shape
		/// </param>
		public override int Validate(AEU a)
		{
			// Unlike `LEz`, this does not check `XW7z` for null before reading its type.
			if (XW7z.ShapeType == DRAROVEL_ShapeType.Polygon) {
				int _ki = XW7z.GetNumPoints();
				if (_ki > 32767)
					rW7L = 47;
				else
					rW7L = 14;
			}
			else
				rW7L = 0;

			tW74(a);

			return rW7L;
		}

		/// <summary>
		/// Write this shape to file.
		/// </summary>
		/// <param name="a">
		/// Source shape.
		/// </param>
		/// <param name="b">
		/// Destination file.
		/// </param>
		public override void Write(AEU a, BEl b)
		{
			wES _lsrt;
			int points_num;
			int i, ki, mpi;
			bool data2test;
			fE3[] points_ptr;
			bool skip;
			int shp_offset;
			DRAROVEL_Point shp;
			frr _li8;
			DRAROVEL_Point p = new DRAROVEL_Point();

			// Codes 13 and 46 are also accepted here, although `Validate` itself only ever sets
			// 14, 47 or 0.
			if (((rW7L == 14) || (rW7L == 13) || (rW7L == 47) || (rW7L == 46)) &&
				(XW7z.ShapeType == DRAROVEL_ShapeType.Polygon)) {
				points_ptr = null;

				data2test = b.sWpn();

				_lsrt = a.uWpw;
				_lsrt.jW7g();
				shp_offset = _lsrt.JWpZ();
				_lsrt.IW7b(yW7O);

				points_num = XW7z.GetNumParts();

				System.Array.Resize(ref points_ptr, points_num);

				// `gWxo` fills the part entries and returns the part count; the loops below use
				// that returned count.
				points_num = gWxo(ref points_ptr, a);

				skip = (rW7L == 47) || (rW7L == 46);

				_lsrt.hW7Q(skip, points_num, points_ptr, data2test);

				points_ptr = null;

				// Points must come in part order so that each part's offset from `gWxo` matches
				// where its points actually land.
				for (i = 0; i < points_num; i++) {
					int lsrtSiNCI = XW7z.GetPartSize(i);
					for (ki = 0; ki < lsrtSiNCI; ki++) {
						shp = XW7z.GetPoint(i, ki);
						_lsrt.QW7V(a.gWpd(shp, false), data2test);
					}
				}

				mpi = _lsrt.aW7K;
				_li8 = b as frr;
				_li8.qWkO = shp_offset;
				_li8.pWkz = (uint)mpi;
				_li8.YWqA = (ushort)points_num;
				_li8.TWqe = labelFlipped;

				_li8.BWpo(qW7U);

				// The label point is the polygon centroid when a shape is present, and otherwise
				// `yW7O`.
				if (TWxn(ref p) != -1)
					_li8.AWqg = a.gWpd(p, false);
				else
					_li8.AWqg = yW7O;

				_li8.hWqb = yW7O;

				aWxd = a.qWpW(nWxi);
				_li8.BWqV = (byte)aWxd;

				// Polygons also store the value that `YWpN` returns for `qWxW`; line records do
				// not set this field.
				qWxt = a.YWpN(qWxW);
				_li8.GWqQ = (byte)qWxt;
			}
		}

		/// <summary>
		/// Fills the part entries through `jWxR` and then sets their offsets with the same
		/// 24/28-byte rule as `LEz`; a null or non-polygon shape gives a count of 0.
		/// </summary>
		public int gWxo(ref fE3[] a, AEU b)
		{
			int points_num = 0;
			int points_offset = 0;

			if ((XW7z != null) && (XW7z.ShapeType == DRAROVEL_ShapeType.Polygon)) {
				points_num = XW7z.GetNumParts();
				jWxR(XW7z, ref a, b, ref points_offset);
			}

			// The `points_offset` that `jWxR` advanced is replaced here by the size of the part
			// table.
			if ((rW7L == 47) || (rW7L == 46)) {
				points_offset = 28 * points_num;
			}
			else {
				points_offset = 24 * points_num;
			}
			int points_off = 0;

			// Example: parts of 5 and 3 points with code 14 give table size 48, offsets 48 and 88,
			// and start indexes 0 and 5.
			for (int ki = 0; ki < points_num; ki++) {
				a[ki].OWxk = points_offset + (points_off * 4 * 2);
				a[ki].aWxq = points_off;
				points_off = points_off + a[ki].PWx7;
			}

			return points_num;
		}

		/// <summary>
		/// Writes one entry per part into `b`, starting at index `d` and advancing `d`; `b` must
		/// have room for `d` plus the part count.
		/// </summary>
		public void jWxR(DRAROVEL_Shape a, ref fE3[] b, AEU c, ref int d)
		{
			int points_num = a.GetNumParts();
			DRAROVEL_Extent ext = a.Extent;
			for (int i = 0; i < points_num; i++) {
				b[d].PWx7 = a.GetPartSize(i);
				// Only the first entry stores the number of parts that follow it; every later
				// entry stores 0.
				if (i == 0)
					b[d].VWxx = (ushort)(points_num - 1);
				else
					b[d].VWxx = 0;

				System.Drawing.Point p = c.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(ext.XMin, ext.YMin), false);
				b[d].GWxy.rW7a = p.X;
				b[d].GWxy.QW7D = p.Y;
				p = c.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(ext.XMax, ext.YMax), false);
				b[d].GWxy.vW7F = p.X;
				b[d].GWxy.kW7r = p.Y;
				d = d + 1;
			}
		}

		/// <summary>
		/// Sets `a` to the shape centroid and returns 0, or returns -1 with `a` unchanged when
		/// there is no shape.
		/// </summary>
		public int TWxn(ref DRAROVEL_Point a)
		{
			if (XW7z == null) {
				return -1;
			}

			a = XW7z.Centroid();
			return 0;
		}

		public override hEY.MetaClass GetMetaClass()
		{
			return KrV.MetaClass.Instance;
		}

		public class MetaClass : hEY.MetaClass
		{
			public static readonly KrV.MetaClass Instance = new KrV.MetaClass();
			protected internal MetaClass() { }

			public override Type ActualType()
			{
				return typeof(KrV);
			}

			public override object @new()
			{
				return new KrV();
			}
		}
	}
    #endregion
}//endns
