/*
 * Builds the hatch segments for a rectangle from a list of hatch patterns and passes them to a
 * line hatch symbol. Callers size HatchData with InitData, fill it, call PrepareData for a box and
 * then call GetHatchLineSymbol. For each pattern, calcHatchLineDrawingParams rejects degenerate
 * input. It then moves the base point near the box's top-left corner by whole line offsets and
 * whole dash-pattern lengths. Finally drawLoop or TtHL emits segments through addLine. HatchState
 * carries the box, the helper and the moving points; HatchLineState holds one pattern's derived
 * values.
 */
using System;

using LorlaRel.RTL;
using Internal;

namespace LorlaRel.RENNORIX
{
    /// <summary> Helper class for hatch line symbols </summary>
    public partial class DRAROVEL_HatchHelper : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Collects segments from every pattern and every PrepareData call, because PrepareData
        /// appends rather than replaces.
        /// </summary>
        internal TList<DRAROVEL_HatchLineDefinition> Lines = new TList<DRAROVEL_HatchLineDefinition>();

        public DRAROVEL_HatchPatternData[] HatchData ;

        protected internal  override void doDestroy()
        {
            HatchData = null;
            object obj = Lines;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            Lines = obj as TList<DRAROVEL_HatchLineDefinition>;
            base.doDestroy();
        }

        public DRAROVEL_HatchHelper()
        {
            global::Internal.mbd.rbKt();
            HatchData = null;
        }

        /// <summary>
        /// Resizes in place and keeps existing entries; any new slots hold default
        /// DRAROVEL_HatchPatternData values.
        /// </summary>
        public void InitData(int _size )
        {
            Array.Resize<DRAROVEL_HatchPatternData>( ref HatchData, _size) ;
        }

        /// <summary> Calculate the lines for the pattern line. </summary>
        /// <param name="_box"> Line. </param>
        public void PrepareData(System.Drawing.RectangleF _box)
        {
            HatchState VarData = new HatchState();
            VarData.Self = this;
            VarData._box = _box;

            if (HatchData == null)
              return;

            for (int i = 0; i < HatchData.Length; i++) {
              DRAROVEL_HatchPatternData data = HatchData[i];
              // Angles in HatchData are degrees and are converted to radians here. All patterns
              // share VarData, so its base point carries over from one pattern to the next.
              calcHatchLineDrawingParams(ref VarData,
                                        data.BasePoint ,
                                        data.Offset,
                                        LorlaRel.RTL.__Global.DegToRad(data.LineAngle),
                                        data.DashLengths
                                        );
            }
        }

        /// <summary> Create a symbol hatch line </summary>
        public DRAROVEL_SymbolHatchLine GetHatchLineSymbol(string _name)
        {
            DRAROVEL_SymbolHatchLine symb = new DRAROVEL_SymbolHatchLine(_name);
            symb.ParseLines( Lines.ToArray() ) ;
            return symb;
        }

        internal static void calcHatchLineDrawingParams(ref HatchState VarData,
                                                      DRAROVEL_Point _basePoint,
                                                      DRAROVEL_Point offset,
                                                      double angle,
                                                      float[] patternLen)
        {
            HatchLineState Pointers = new HatchLineState();
            Pointers._dashLengths = patternLen;

            // A box with zero height or zero width gives no lines.
            if (VarData._box.Top == VarData._box.Bottom || VarData._box.Left == VarData._box.Right)
              return;

            // getPointTpX stores x in Xtpe and y in PtpX. bPt is the pattern's base point, and vD
            // is the step from one parallel line to the next.
            VarData.bPt = getPointTpX(ref VarData, ref Pointers, _basePoint.X, _basePoint.Y);
            Pointers.vD = getPointTpX(ref VarData, ref Pointers, offset.X, offset.Y);
            Pointers.tang = LorlaRel.RTL.__Global.Tan(angle);

            // Returns when vD is parallel to the lines, since every step would land on the same
            // line. For a non-vertical angle, that means vD's slope matches tang within 1e-5. When
            // vD.Xtpe is zero, it means the angle is vertical or vD.PtpX is zero as well.
            if (Pointers.vD.Xtpe != 0)
            {
                if (!(Math.Abs(Math.PI / 2 - angle) < 1e-6) && Math.Abs(Pointers.vD.PtpX / Pointers.vD.Xtpe - Pointers.tang) < 1e-5)
                    return;
            }
            else
            {
                if (Math.Abs(Math.PI / 2 - angle) < 1e-6 || Pointers.vD.PtpX == 0)
                    return;
            }
            LorlaRel.RTL.__Global.SinCos(angle, ref Pointers.sn, ref Pointers.cs);
            if (!(Math.Abs(Math.PI / 2 - angle) < 1e-6))
            {
                // td is the intercept of the hatch line through (Left, Top), so that line is y =
                // tang * x + td. vCross is where it meets the line through bPt along vD, or x =
                // Left when vD is vertical.
                double td = VarData._box.Top - Pointers.tang * VarData._box.Left;
                if (Pointers.vD.Xtpe == 0)
                    Pointers.vCross.Xtpe = VarData._box.Left;
                else
                    Pointers.vCross.Xtpe = (VarData.bPt.PtpX - VarData.bPt.Xtpe * Pointers.vD.PtpX / Pointers.vD.Xtpe - td) /
                                 (Pointers.tang - Pointers.vD.PtpX / Pointers.vD.Xtpe);

                Pointers.vCross.PtpX = Pointers.tang * Pointers.vCross.Xtpe + td;
            }
            else
            {
                // For vertical hatch lines, vCross is the point at x = Left on the line through
                // bPt along vD. vD.Xtpe is nonzero here, because a vertical vD with a vertical
                // angle has already returned.
                Pointers.vCross.Xtpe = VarData._box.Left;
                Pointers.vCross.PtpX = Pointers.vD.PtpX * Pointers.vCross.Xtpe / Pointers.vD.Xtpe + VarData.bPt.PtpX - VarData.bPt.Xtpe * Pointers.vD.PtpX / Pointers.vD.Xtpe;
            }
            // This is the whole number of offsets between bPt and vCross, truncated; a distance of
            // 25 with |vD| of 10 gives 2.
            Pointers.stepCnt = LorlaRel.RTL.__Global.TruncS( getDistance(ref VarData, ref Pointers, Pointers.vCross, VarData.bPt) / getDistance(ref VarData, ref Pointers, Pointers.vD, getPointTpX(ref VarData, ref Pointers, 0, 0)) );
            // Determining orientation of base point along the pattern

            calcStepLines(ref VarData, ref Pointers, 0);
            calcStepLines(ref VarData, ref Pointers, 1);
            // vPtrnLen is the sum of the absolute dash lengths, and it is zero for a null dash
            // array.
            Pointers.vPtrnLen = getPtrnLen(ref VarData, ref Pointers);
            // With dashes, the base point moves along the line by whole pattern lengths, which
            // keeps the dash phase. For example, the corner 23 units from vCross with a pattern
            // length of 5 gives stepCnt 4 and shifts of ±20. A solid line moves once by the
            // distance from vCross to bPt. The candidate nearer the top-left corner is then kept.
            if (Pointers.vPtrnLen != 0)
            {
                Pointers.stepCnt = LorlaRel.RTL.__Global.TruncS( getDistance(ref VarData, ref Pointers, getPointTpX(ref VarData, ref Pointers, VarData._box.Left, VarData._box.Top), Pointers.vCross) / Pointers.vPtrnLen );
                getNewBasePoints(ref VarData, ref Pointers, Pointers.stepCnt);
            }
            else
            {
                Pointers.vPtrnLen = getDistance(ref VarData, ref Pointers, Pointers.vCross, VarData.bPt);
                getNewBasePoints(ref VarData, ref Pointers, 1);
            }
            if (getDistance(ref VarData, ref Pointers, getPointTpX(ref VarData, ref Pointers, VarData._box.Left, VarData._box.Top), Pointers.calcBP1) < getDistance(ref VarData, ref Pointers, getPointTpX(ref VarData, ref Pointers, VarData._box.Left, VarData._box.Top), Pointers.calcBP2))
                VarData.bPt = Pointers.calcBP1;
            else
                VarData.bPt = Pointers.calcBP2;

            // Nearly vertical lines (|cos| < 0.001) and nearly horizontal lines (|sin| < 0.001) go
            // to TtHL. drawLoop divides by tang, so it gets only slopes where sine and cosine are
            // both clear of zero. Rising and falling slopes run between opposite edges, and the
            // setLeftRight test tells which side of the line vD points to.
            if (Math.Abs(Pointers.cs) < 0.001)
                TtHL(ref VarData, ref Pointers, 0, getPointTpX(ref VarData, ref Pointers, VarData._box.Left, VarData._box.Top), getPointTpX(ref VarData, ref Pointers, VarData._box.Right, VarData._box.Bottom));
            else if (Math.Abs(Pointers.sn) < 0.001)
                TtHL(ref VarData, ref Pointers, 1, getPointTpX(ref VarData, ref Pointers, VarData._box.Right, VarData._box.Bottom), getPointTpX(ref VarData, ref Pointers, VarData._box.Left, VarData._box.Top));
            else if (Pointers.cs > 0 && Pointers.sn > 0 || Pointers.cs < 0 && Pointers.sn < 0)
                drawLoop(ref VarData, ref Pointers, setLeftRight(ref VarData, ref Pointers, Pointers.vD.PtpX < Pointers.vD.Xtpe * Pointers.tang), VarData._box.Bottom, VarData._box.Top);
            else
                drawLoop(ref VarData, ref Pointers, setLeftRight(ref VarData, ref Pointers, Pointers.vD.PtpX > Pointers.vD.Xtpe * Pointers.tang), VarData._box.Top, VarData._box.Bottom);
        }

        /// <summary>
        /// Stores gPt1 to gPt2 with base newBPt, and the dash array is shared by reference. Returns
        /// false once Lines holds 10000 entries across all patterns, which ends the sweeps in
        /// drawLoop.
        /// </summary>
        internal static bool addLine(ref HatchState VarData, ref HatchLineState Pointers)
        {
            DRAROVEL_HatchLineDefinition ld = new DRAROVEL_HatchLineDefinition();

            ld.Line.A = __Global.GisPoint(VarData.gPt1.Xtpe, VarData.gPt1.PtpX);
            ld.Line.B = __Global.GisPoint(VarData.gPt2.Xtpe, VarData.gPt2.PtpX);
            ld.Base = __Global.GisPoint(VarData.newBPt.Xtpe, VarData.newBPt.PtpX);
            ld.Dash = Pointers._dashLengths;

            VarData.Self.Lines.Add(ld);

            return VarData.Self.Lines.Count < 10000 ;
        }

        internal static double getDistance(ref HatchState VarData, ref HatchLineState Pointers, HatchPoint A, HatchPoint B)
        {
            double distance = Math.Sqrt(Math.Pow(Math.Abs(A.Xtpe - B.Xtpe), 2) + Math.Pow(Math.Abs(A.PtpX - B.PtpX), 2));
            return distance;
        }

        internal static double getPtrnLen(ref HatchState VarData, ref HatchLineState Pointers)
        {

            double len = 0;
            if (Pointers._dashLengths != null)
            {
                for (int i = 0; i <= Pointers._dashLengths.Length - 1; i++)
                    len = len + Math.Abs(Pointers._dashLengths[i]);
            }
            return len;
        }

        /// <summary>
        /// Adds stepCnt times the vD value from rtpb(xy) to bPt through qtpV. The step's sign is
        /// flipped when its product with the vCross minus bPt difference is zero or negative, so
        /// the shift heads toward vCross.
        /// </summary>
        internal static void calcStepLines(ref HatchState VarData, ref HatchLineState Pointers, int xy)
        {

            double tmpVal = Pointers.vD.rtpb(xy);

            if ( (Pointers.vCross.rtpb(xy) - VarData.bPt.rtpb(xy)) * tmpVal <= 0)
                tmpVal = -tmpVal;

            VarData.bPt.qtpV(xy, VarData.bPt.rtpb(xy) + tmpVal * Pointers.stepCnt);
        }

        /// <summary>
        /// For example, bPt (0,0), cs 1, sn 0, vPtrnLen 5 and cnt 4 give calcBP1 (20,0) and calcBP2
        /// (-20,0).
        /// </summary>
        internal static void getNewBasePoints(ref HatchState VarData, ref HatchLineState Pointers, double cnt)
        {

            cnt *= Pointers.vPtrnLen;
            Pointers.calcBP1.Xtpe = VarData.bPt.Xtpe + Pointers.cs * cnt;
            Pointers.calcBP1.PtpX = VarData.bPt.PtpX + Pointers.sn * cnt;
            Pointers.calcBP2.Xtpe = VarData.bPt.Xtpe - Pointers.cs * cnt;
            Pointers.calcBP2.PtpX = VarData.bPt.PtpX - Pointers.sn * cnt;
        }

        internal static void swapDbl(ref HatchState VarData, ref HatchLineState Pointers, ref double a, ref double b)
        {
            double tmp = a;
            a = b;
            b = tmp;
        }

        internal static void swapPtTpXTpe(ref HatchState VarData, ref HatchLineState Pointers, ref HatchPoint p1, ref HatchPoint p2)
        {
            // swap HatchPoint as variant record
            HatchPoint tmp = p1;
            p1 = p2;
            p2 = tmp;
        }

        /// <summary>
        /// Returns +1 or -1 as the sweep sign. vLXB starts as Right and vRXB as Left. A true
        /// condition swaps them and, through condEx, also swaps the segment ends in
        /// setLeftRightPts. newBPt restarts at bPt.
        /// </summary>
        internal static int setLeftRight(ref HatchState VarData, ref HatchLineState Pointers, bool condition)
        {
            int result;
            if (condition)
                result = 1;
            else
                result = -1 ;

            Pointers.vLXB = VarData._box.Right;
            Pointers.vRXB = VarData._box.Left;
            if (condition)
                swapDbl(ref VarData, ref Pointers, ref Pointers.vLXB, ref Pointers.vRXB);

            VarData.newBPt = VarData.bPt;
            Pointers.condEx = condition;

            return result;
        }

        internal static void setLeftRightPts(ref HatchState VarData, ref HatchLineState Pointers)
        {
            Pointers.vLSPt = VarData.gPt1; Pointers.vRSPt = VarData.gPt2;

            if (Pointers.condEx)
                swapPtTpXTpe(ref VarData, ref Pointers, ref Pointers.vLSPt, ref Pointers.vRSPt);
        }

        internal static HatchPoint getPointTpX(ref HatchState VarData, ref HatchLineState Pointers, double x, double y)
        {
            HatchPoint Result;

            Result.Xtpe = x;
            Result.PtpX = y;

            return Result;
        } // getPoint

        /// <summary>
        /// Emits one segment per parallel line, with ends on y = crdEx and y = crdIn and x taken
        /// from x0 + (y - y0) / tang; the ends may lie beyond the box's sides. The first sweep
        /// steps by +vD until vRSPt passes vRXB. The second steps by -vD until vLSPt passes vLXB.
        /// Either sweep stops at the cap.
        /// </summary>
        internal static void drawLoop(ref HatchState VarData, ref HatchLineState Pointers, int sgn, double crdEx, double crdIn)
        {
            for (; ; )
            {
                VarData.gPt1.PtpX = crdEx;
                VarData.gPt1.Xtpe = VarData.newBPt.Xtpe + (crdEx - VarData.newBPt.PtpX) / Pointers.tang;

                VarData.gPt2.PtpX = crdIn;
                VarData.gPt2.Xtpe = VarData.newBPt.Xtpe + (crdIn - VarData.newBPt.PtpX) / Pointers.tang;

                setLeftRightPts(ref VarData, ref Pointers);

                if (sgn * (Pointers.vRXB - Pointers.vRSPt.Xtpe) <= 0)
                    break;

                if (!addLine(ref VarData, ref Pointers))
                    break;

                VarData.newBPt.Xtpe += Pointers.vD.Xtpe;
                VarData.newBPt.PtpX += Pointers.vD.PtpX;
            } ;

            // The second sweep starts one offset behind bPt, so the line through bPt is not
            // emitted twice.
            VarData.newBPt = VarData.bPt;
            VarData.newBPt.Xtpe -= Pointers.vD.Xtpe;
            VarData.newBPt.PtpX -= Pointers.vD.PtpX;

            for (; ; )
            {
                VarData.gPt1.PtpX = crdEx;
                VarData.gPt1.Xtpe = VarData.newBPt.Xtpe + (crdEx - VarData.newBPt.PtpX) / Pointers.tang;

                VarData.gPt2.PtpX = crdIn;
                VarData.gPt2.Xtpe = VarData.newBPt.Xtpe + (crdIn - VarData.newBPt.PtpX) / Pointers.tang;

                setLeftRightPts(ref VarData, ref Pointers);

                if (sgn * (Pointers.vLSPt.Xtpe - Pointers.vLXB) <= 0)
                    break;

                if (!addLine(ref VarData, ref Pointers))
                    break;

                VarData.newBPt.Xtpe -= Pointers.vD.Xtpe;
                VarData.newBPt.PtpX -= Pointers.vD.PtpX;
            } ;
        }

        internal struct HatchState {
            public HatchPoint gPt1;
            public HatchPoint gPt2;
            public HatchPoint newBPt;
            public DRAROVEL_HatchHelper Self;
            public HatchPoint bPt;
            public System.Drawing.RectangleF _box;
        }

        internal struct HatchLineState {
            public float[] _dashLengths;
            public HatchPoint vD;
            public HatchPoint vCross;
            public double stepCnt;
            public double vPtrnLen;
            public HatchPoint calcBP1;
            public double cs;
            public double sn;
            public HatchPoint calcBP2;
            public double vLXB;
            public double vRXB;
            public bool condEx;
            public HatchPoint vLSPt;
            public HatchPoint vRSPt;
            public HatchPoint vNewD;
            public double tang;
        }
    }
}
