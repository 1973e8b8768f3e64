    using System;
    using System.Collections.Generic;
    using System.Text;
    using LorlaRel.RTL;
    using G = LorlaRel.RENNORIX;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Device.Location;
    using LorlaRel.RENNORIX;
    using System.Data;
    using System.Data.Odbc;
    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System.Data.Common;
    using Microsoft.Win32;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        internal static LorlaRel.RENNORIX.Internal.LayerProviderRegistry registry;
        internal static LorlaRel.RENNORIX.Internal.LayerProvider primaryProvider;
        internal static LorlaRel.RENNORIX.Internal.LayerProvider secondaryProvider;
        /// <summary>
        /// List of all registred GIS layers.
        /// </summary>
        public static TObjectList<DRAROVEL_RegistredLayer> lstRegisteredLayers;

        internal static LorlaRel.RENNORIX.Internal.LayerProviderRegistry GetRegistry()
        {
            if (registry == null)
            {
                LorlaRel.RENNORIX.Internal.LayerProviderRegistry list = new LorlaRel.RENNORIX.Internal.LayerProviderRegistry();
                // The providers that filled the registry are lost with their data.
                throw new EGIS_Exception("the layer-provider registry is not available", "", 0);
                registry = list;
            }
            return registry;
        }

        /// <summary>
        /// Sorts larger areas first. Area() is called up to four times per comparison.
        /// </summary>
        internal static int CompareShapesByAreaDesc(DRAROVEL_Shape a_1, DRAROVEL_Shape a_2)
        {
            int RTLTypeCheckTempVar28;
            if (a_1.Area() < a_2.Area())
                RTLTypeCheckTempVar28 = 1;
            else if (a_1.Area() > a_2.Area())
                RTLTypeCheckTempVar28 = -1;
            else
                RTLTypeCheckTempVar28 = 0;
            return RTLTypeCheckTempVar28;
        }

        internal static LorlaRel.RENNORIX.Internal.DwgSectionKind SectionKindFromName(String a_s)
        {
            LorlaRel.RENNORIX.Internal.DwgSectionKind RTLTypeCheckTempVar41;
            switch ((a_s))
            {
                case "AcDb:Header":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(2));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Classes":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(3));
                    return RTLTypeCheckTempVar41;
                case "AcDb:SummaryInfo":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(4));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Preview":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(5));
                    return RTLTypeCheckTempVar41;
                case "AcDb:VBAProject":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(6));
                    return RTLTypeCheckTempVar41;
                case "AcDb:AppInfo":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(7));
                    return RTLTypeCheckTempVar41;
                case "AcDb:FileDepList":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(8));
                    return RTLTypeCheckTempVar41;
                case "AcDb:RevHistory":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(9));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Security":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(10));
                    return RTLTypeCheckTempVar41;
                case "AcDb:AcDbObjects":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(11));
                    return RTLTypeCheckTempVar41;
                case "AcDb:ObjFreeSpace":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(12));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Template":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(13));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Handles":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(14));
                    return RTLTypeCheckTempVar41;
                case "AcDb:AcDsPrototype_1b":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(15));
                    return RTLTypeCheckTempVar41;
                case "AcDb:AuxHeader":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(16));
                    return RTLTypeCheckTempVar41;
                case "AcDb:Signature":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(17));
                    return RTLTypeCheckTempVar41;
                case "AcDb:AppInfoHistory":
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(18));
                    return RTLTypeCheckTempVar41;
                default:
                    RTLTypeCheckTempVar41 = ((LorlaRel.RENNORIX.Internal.DwgSectionKind)(0));
                    return RTLTypeCheckTempVar41;
            }
        }

        internal static Boolean IsGreater(DWG_Version a_v1, DWG_Version a_v2) { return a_v1 > a_v2; }

        internal static Boolean IsLess(DWG_Version a_v1, DWG_Version a_v2) { return a_v1 < a_v2; }

        internal static Boolean IsEqual(DWG_Version a_v1, DWG_Version a_v2) { return a_v1 == a_v2; }

        /// <summary>
        /// Orders nodes by X, then by Y.
        /// </summary>
        internal static int CompareNodesByPosition(DRAROVEL_NetworkNode a_v1, DRAROVEL_NetworkNode a_v2)
        {
            if (a_v1.Pos.X < a_v2.Pos.X)
                return -1;
            else if (a_v1.Pos.X > a_v2.Pos.X)
                return 1;
            else if (a_v1.Pos.Y < a_v2.Pos.Y)
                return -1;
            else if (a_v1.Pos.Y > a_v2.Pos.Y)
                return 1;
            return 0;
        }

        /// <summary>
        /// Double-checked creation under a thread lock; the second null test stops two threads from
        /// both creating the provider.
        /// </summary>
        internal static LorlaRel.RENNORIX.Internal.LayerProvider GetPrimaryProvider()
        {
            DRAROVEL_ThreadClass _obj;
            object obj;
            if (primaryProvider == null)
            {
                _obj = new DRAROVEL_ThreadClass();
                try
                {
                    _obj.LockThread();
                    try
                    {
                        if (primaryProvider == null)
                            throw new EGIS_Exception("the primary layer provider (a9Z) is not available", "", 0);
                    }
                    finally
                    {
                        _obj.UnlockThread();
                    }
                }
                finally
                {
                    obj = _obj;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }
            return primaryProvider;
        }

        internal static LorlaRel.RENNORIX.Internal.LayerProvider GetSecondaryProvider()
        {
            DRAROVEL_ThreadClass _obj;
            object obj;
            if (secondaryProvider == null)
            {
                _obj = new DRAROVEL_ThreadClass();
                try
                {
                    _obj.LockThread();
                    try
                    {
                        if (secondaryProvider == null)
                            throw new EGIS_Exception("the secondary layer provider (b9a) is not available", "", 0);
                    }
                    finally
                    {
                        _obj.UnlockThread();
                    }
                }
                finally
                {
                    obj = _obj;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }
            return secondaryProvider;
        }

        /// <summary>
        /// Draws slice i of a pie and advances angle_last and pt_last so the next slice starts
        /// where this one ends. Zero or negative values, or an all-zero total, draw nothing and
        /// leave the state unchanged.
        /// </summary>
        internal static void DrawPieSlice(ref __Global.MN dv, int i)
        {
            Point p;
            double a, sinA, cosA;
            Point RTLTypeCheckTempVar52 = default(Point);
            p = RTLTypeCheckTempVar52;
            sinA = 0;
            cosA = 0;

            if ((dv.total == 0) || (dv._values[i] <= 0))
            {
                return;
            }
            else
            {
                // The slice spans value/total of a full turn. With total 40 and a value of 10 that
                // is pi/2 beyond angle_last.
                a = dv.angle_last + dv._values[i] / dv.total * 2 * Math.PI;
            }

            // For the last slice (i equal to cnt) the end point is taken as pt_start, so the pie
            // closes exactly on its first point without rounding drift.
            if (i != dv.cnt)
            {
                LorlaRel.RTL.__Global.SinCos(a, ref sinA, ref cosA);
                p.X = (int)(dv._center.X + LorlaRel.RTL.__Global.RoundS(dv._size * cosA));
                p.Y = (int)(dv._center.Y + LorlaRel.RTL.__Global.RoundS(dv._size * sinA));
            }
            else
            {
                p = dv.pt_start;
            }
            // A slice whose rounded end point has not moved is skipped, unless it covers at least
            // half the pie. That exception keeps a single full-circle slice, whose end point meets
            // its start again.
            if ((p.X == dv.pt_last.X) && (p.Y == dv.pt_last.Y) && (dv._values[i] / dv.total < 0.5))
            {
                return;
            }
            // A quarter turn is added to both angles before drawing, as CanvasDrawPie is called
            // with offset angles.
            dv._canvas.CanvasDrawPie(dv.angle_last + HALFPI, a + HALFPI, dv._size, dv._center.X, dv._center.Y);
            dv.angle_last = a;
            dv.pt_last = p;
        }

        /// <summary>
        /// Same algorithm as the other overload, for state of type IndexedChartDrawState.
        /// </summary>
        internal static void DrawPieSlice(ref __Global.IndexedChartDrawState dv, int i)
        {
            Point p;
            double a, sinA, cosA;
            Point RTLTypeCheckTempVar53 = default(Point);
            p = RTLTypeCheckTempVar53;
            sinA = 0;
            cosA = 0;

            if ((dv.total == 0) || (dv._values[i] <= 0))
            {
                return;
            }
            else
            {
                a = dv.angle_last + dv._values[i] / dv.total * 2 * Math.PI;
            }

            if (i != dv.cnt)
            {
                LorlaRel.RTL.__Global.SinCos(a, ref sinA, ref cosA);
                p.X = (int)(dv._center.X + LorlaRel.RTL.__Global.RoundS(dv._size * cosA));
                p.Y = (int)(dv._center.Y + LorlaRel.RTL.__Global.RoundS(dv._size * sinA));
            }
            else
            {
                p = dv.pt_start;
            }
            if ((p.X == dv.pt_last.X) && (p.Y == dv.pt_last.Y) && (dv._values[i] / dv.total < 0.5))
            {
                return;
            }
            dv._canvas.CanvasDrawPie(dv.angle_last + HALFPI, a + HALFPI, dv._size, dv._center.X, dv._center.Y);
            dv.angle_last = a;
            dv.pt_last = p;
        }

        /// <summary>
        /// Sort order for registered layers: lower Priority first, then Common layers ahead of
        /// others, then Extensions compared as text.
        /// </summary>
        internal static int CompareRegisteredLayers(object a_v1, object a_v2)
        {
            int RTLTypeCheckTempVar25;
            if ((a_v1 as DRAROVEL_RegistredLayer).Priority < (a_v2 as DRAROVEL_RegistredLayer).Priority)
                RTLTypeCheckTempVar25 = -1;
            else if ((a_v1 as DRAROVEL_RegistredLayer).Priority > (a_v2 as DRAROVEL_RegistredLayer).Priority)
                RTLTypeCheckTempVar25 = 1;
            else if (((a_v1 as DRAROVEL_RegistredLayer).Common) && !((a_v2 as DRAROVEL_RegistredLayer).Common))
                RTLTypeCheckTempVar25 = -1;
            else if (!((a_v1 as DRAROVEL_RegistredLayer).Common) && ((a_v2 as DRAROVEL_RegistredLayer).Common))
                RTLTypeCheckTempVar25 = 1;
            else
                RTLTypeCheckTempVar25 = LorlaRel.RTL.__Global.CompareText((a_v1 as DRAROVEL_RegistredLayer).Extensions, (a_v2 as DRAROVEL_RegistredLayer).Extensions);
            return RTLTypeCheckTempVar25;
        }

        internal static void FreeRegisteredLayers()
        {
            object obj;
            if (lstRegisteredLayers != null)
            {
                lstRegisteredLayers.Clear();
                obj = lstRegisteredLayers;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lstRegisteredLayers = (TObjectList<DRAROVEL_RegistredLayer>)obj;
            }
            if (lstCommonLayers != null)
            {
                obj = lstCommonLayers;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lstCommonLayers = (LorlaRel.RTL.TDictionary<string, int>)obj;
            }
        }

        internal static void UnregisterDriverLayers(String a_driverName)
        {
            if (lstRegisteredLayers != null)
            {
                int ix;
                DRAROVEL_RegistredLayer layer;
                int tmp6 = lstRegisteredLayers.Count - 1;
                // Walks backwards so that Delete does not shift entries not yet visited.
                for (ix = tmp6; ix >= 0; ix--)
                {
                    layer = lstRegisteredLayers[ix];
                    if ((layer != null) && (layer.DriverName == a_driverName))
                        lstRegisteredLayers.Delete(ix);
                }
            }
        }

        /// <summary>
        /// Larger scaleX sorts first. Both layers must be BKL, or the as-cast gives null and the
        /// field access throws.
        /// </summary>
        internal static int CompareByScaleDesc(DRAROVEL_LayerAbstract a_1, DRAROVEL_LayerAbstract a_2)
        {
            global::Internal.BKL l1 = (object)a_1 as global::Internal.BKL;
            global::Internal.BKL l2 = (object)a_2 as global::Internal.BKL;
            int RTLTypeCheckTempVar33;
            if (l1.scaleX == l2.scaleX)
                RTLTypeCheckTempVar33 = 0;
            else if (l1.scaleX < l2.scaleX)
                RTLTypeCheckTempVar33 = 1;
            else
                RTLTypeCheckTempVar33 = -1;
            return RTLTypeCheckTempVar33;
        }

        internal static int CompareIdentifiers(Object a_v1, Object a_v2)
        {
            int RTLTypeCheckTempVar34;
            if (LorlaRel.RTL.__Global.StrToInt((a_v1 as LorlaRel.RENNORIX.Internal.H2x).Identifier) < LorlaRel.RTL.__Global.StrToInt((a_v2 as LorlaRel.RENNORIX.Internal.H2x).Identifier))
                RTLTypeCheckTempVar34 = -1;
            else if (LorlaRel.RTL.__Global.StrToInt((a_v1 as LorlaRel.RENNORIX.Internal.H2x).Identifier) > LorlaRel.RTL.__Global.StrToInt((a_v2 as LorlaRel.RENNORIX.Internal.H2x).Identifier))
                RTLTypeCheckTempVar34 = 1;
            else
                RTLTypeCheckTempVar34 = 0;
            return RTLTypeCheckTempVar34;
        }

        /// <summary>
        /// Intersects the line through a_pt1 and a_pt2 with the circle at a_ptSphere and returns
        /// how many crossing points lie on the segment between them (0, 1 or 2). Results go into
        /// a_ptOut1 and a_ptOut2; when only one remains it is always in a_ptOut1.
        /// </summary>
        internal static int LineCircleIntersection(PointF a_pt1, PointF a_pt2, PointF a_ptSphere, float a_ptRadius, ref PointF a_ptOut1, ref PointF a_ptOut2)
        {
            float m, c, a, deltaI, deltaII, deltaIII, temp;
            int Result;
            // A vertical line has no finite slope, so x is fixed at a_pt1.X and the quadratic is
            // solved for y instead.
            if ((a_pt2.X - a_pt1.X) == 0)                        //  Line is vertical
            {
                a = 1;
                // Substituting x = a_pt1.X into (x-cx)^2 + (y-cy)^2 = r^2 gives y^2 - 2cy*y +
                // (cy^2 + (x-cx)^2 - r^2) = 0, so a = 1 and these are the b and c terms.
                deltaI = -2 * a_ptSphere.Y;
                deltaII = (float)(LorlaRel.RTL.__Global.Sqr(a_ptSphere.Y) + LorlaRel.RTL.__Global.Sqr(a_pt1.X - (a_ptSphere.X)) - LorlaRel.RTL.__Global.Sqr(a_ptRadius));
                deltaIII = (float)(LorlaRel.RTL.__Global.Sqr(deltaI) - 4 * a * deltaII);
                Result = 0;
                // An exact zero discriminant is needed for the tangent case; with floats a
                // near-tangent line usually falls into one of the other branches.
                if (deltaIII == 0)                         // Tangent
                {
                    Result = 1;
                    a_ptOut1.X = a_pt1.X;
                    a_ptOut1.Y = (float)LorlaRel.RTL.__Global.RoundS(-deltaI / (2 * a));
                }
                if (deltaIII > 0)                         // Two intersections
                {
                    Result = 2;
                    a_ptOut1.X = a_pt1.X;
                    a_ptOut1.Y = (float)LorlaRel.RTL.__Global.RoundS((-deltaI - LorlaRel.RTL.__Global.Sqrt(deltaIII)) / (2 * a));
                    a_ptOut2.X = a_pt1.X;
                    a_ptOut2.Y = (float)LorlaRel.RTL.__Global.RoundS((-deltaI + LorlaRel.RTL.__Global.Sqrt(deltaIII)) / (2 * a));
                }
            }
            else
            {
                // Slope and intercept of y = m*x + c. Substituting into the circle equation gives
                // (m^2+1)x^2 + 2(mc - cx - m*cy)x + (c^2 - 2c*cy + cy^2 + cx^2 - r^2) = 0.
                m = (float)(((double)(a_pt2.Y - a_pt1.Y)) / (a_pt2.X - a_pt1.X));
                c = a_pt1.Y - (m * a_pt1.X);
                a = (float)(LorlaRel.RTL.__Global.Sqr(m) + 1);
                deltaI = 2 * (m * c - (a_ptSphere.X) - (m * a_ptSphere.Y));
                deltaII = (float)(LorlaRel.RTL.__Global.Sqr(c) - 2 * c * (a_ptSphere.Y) + LorlaRel.RTL.__Global.Sqr(a_ptSphere.Y) + LorlaRel.RTL.__Global.Sqr(a_ptSphere.X) - LorlaRel.RTL.__Global.Sqr(a_ptRadius));
                deltaIII = (float)(LorlaRel.RTL.__Global.Sqr(deltaI) - 4 * a * deltaII);
                Result = 0;
                if (deltaIII == 0)                         // Tangent
                {
                    Result = 1;
                    temp = -deltaI / (2 * a);
                    a_ptOut1.Y = m * temp + c;
                    a_ptOut1.X = temp;
                }
                else if (deltaIII > 0)
                {
                    Result = 2;
                    temp = (float)((-deltaI - LorlaRel.RTL.__Global.Sqrt(deltaIII)) / (2 * a));
                    a_ptOut1.Y = m * temp + c;
                    a_ptOut1.X = temp;
                    temp = (float)((-deltaI + LorlaRel.RTL.__Global.Sqrt(deltaIII)) / (2 * a));
                    a_ptOut2.Y = m * temp + c;
                    a_ptOut2.X = temp;
                }
                else
                {
                    // No real roots: both outputs are set to the centre. The early return below is
                    // taken here, so callers see a count of 0.
                    a_ptOut1 = a_ptSphere;
                    a_ptOut2 = a_ptSphere;
                }
            }

            if (Result <= 0)
            {
                return Result;
            }
            // check if values are in order
            var v1 = (float)(LorlaRel.RTL.__Global.Sqr(1.0 * (a_pt2.X - a_pt1.X)) + LorlaRel.RTL.__Global.Sqr(1.0 * (a_pt2.Y - a_pt1.Y)));
            if (v1 > 0)
            {
                // v2 is the projection parameter of the found point along the segment. Outside
                // [0,1] the point lies on the infinite line but beyond an end point, so it does
                // not count.
                var v2 = (float)(1.0 * ((a_pt1.Y - a_ptOut1.Y) * (a_pt1.Y - a_pt2.Y) - (a_pt1.X - a_ptOut1.X) * (a_pt2.X - a_pt1.X)) / v1);
                if ((v2 < 0 || v2 > 1))
                {
                    // Drops the first point and moves the second into its slot, so a_ptOut1 always
                    // holds a valid point when one remains; that point is then checked in turn.
                    Result--;
                    a_ptOut1 = a_ptOut2;

                    v2 = (float)(1.0 * ((a_pt1.Y - a_ptOut1.Y) * (a_pt1.Y - a_pt2.Y) - (a_pt1.X - a_ptOut1.X) * (a_pt2.X - a_pt1.X)) / v1);
                    if ((v2 < 0 || v2 > 1))
                    {
                        Result--;
                    }
                }
                // Only reached with both points still counted; the second point gets its own range
                // check.
                if (Result == 2)
                {
                    v2 = (float)(1.0 * ((a_pt1.Y - a_ptOut2.Y) * (a_pt1.Y - a_pt2.Y) - (a_pt1.X - a_ptOut2.X) * (a_pt2.X - a_pt1.X)) / v1);
                    if ((v2 < 0 || v2 > 1))
                    {
                        Result--;
                    }
                }
            }
            else
            {
                // A zero-length segment gives no direction to test against, so no intersection is
                // reported.
                Result = 0;
            }

            // The centre is also what the no-root branch writes, so a first point equal to the
            // centre is treated as no result.
            if ((a_ptSphere.X == a_ptOut1.X) && (a_ptSphere.Y == a_ptOut1.Y))
            {
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Compares by value from gSg, saturating differences beyond KM_TO_M (1000) to +/-1 and
        /// otherwise rounding. A difference of 0.4 rounds to 0 and counts as equal.
        /// </summary>
        internal static int CompareByAverageDistance(int a_1, int a_2)
        {
            __Global.AverageDistanceCompareState ctx = default(__Global.AverageDistanceCompareState);
            ctx.avg = LorlaRel.RENNORIX.Internal.AverageDistanceRows<int>.Average;
            ctx.data = LorlaRel.RENNORIX.Internal.AverageDistanceRows<int>.Data;
            double d1 = SquaredDistanceToMean(ref ctx, a_1);
            double d2 = SquaredDistanceToMean(ref ctx, a_2);
            double dd = (d1 - d2);
            Int64 iD;

            if (dd > KM_TO_M)
                iD = 1;
            else if (dd < -KM_TO_M)
                iD = -1;
            else
                iD = LorlaRel.RTL.__Global.RoundS(dd);

            if (iD > 0)
                return 1;
            else if (iD < 0)
                return -1;
            else
                return 0;
        }

        internal static int CompareByKey(Object a_v1, Object a_v2) { return LorlaRel.RTL.__Global.Sign((a_v1 as LorlaRel.RENNORIX.Internal.CN4).KGZ - (a_v2 as LorlaRel.RENNORIX.Internal.CN4).KGZ); }

        /// <summary>
        /// Turns a non-zero OCI status into an EGIS_Exception; zero returns quietly. For -1 or 1
        /// the text and code are fetched from error handle v when it is given, otherwise the
        /// message is empty and the code 0.
        /// </summary>
        internal static void CheckOciError(int q, IntPtr v, Boolean widechar)
        {
            String x;
            IntPtr tmpBuf;
            int tmpHandle = 0;
            if (q == 0)
            {
                return;
            }
            if ((q == -1) || (q == 1))
            {
                x = "";
                if (v != IntPtr.Zero)
                {
                    // 1024 bytes matches the buffer size passed to OCIErrorGet.
                    tmpBuf = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024);
                    try
                    {
                        // Writing a zero first leaves an empty string in the buffer if OCIErrorGet
                        // writes nothing, for both ANSI and wide reading.
                        System.Runtime.InteropServices.Marshal.WriteInt16(tmpBuf, 0);
                        OCIErrorGet(v, 1, (IntPtr)0, ref tmpHandle, tmpBuf, 1024, 2);
                        x = PtrToString(tmpBuf, widechar);
                    }
                    finally
                    {
                        // The buffer is freed before the throw below, also when OCIErrorGet or the
                        // read fails.
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(tmpBuf);
                    }
                }
                throw new EGIS_Exception(SDO_ERROR_MSG_FORMATEX, x, tmpHandle);
            }
            else
            {
                // Any other status has no text to fetch, so the raw code goes into the message.
                throw new EGIS_Exception(SDO_ERROR_MSG_FORMAT, SDO_ERROR_MSG_UNKNOWN, q);
            }
        }

        /// <summary>
        /// When either string reads as an integer (TryStrToInt), the two are compared by that integer (0 for
        /// one that fails); only when both fail are they compared as text.
        /// </summary>
        internal static int CompareStringItems(Object v1, Object v2)
        {
            string v1FString = (v1 as T_stringsItem).FString;
            string v2FString = (v2 as T_stringsItem).FString;
            int w1 = 0;
            int w2 = 0;
            bool isValidStringItem1 = LorlaRel.RTL.__Global.TryStrToInt(v1FString, out w1);
            bool isValidStringItem2 = LorlaRel.RTL.__Global.TryStrToInt(v2FString, out w2);

            if (isValidStringItem1 || isValidStringItem2)
            {
                if (w1 < w2)
                    return -1;
                else if (w1 > w2)
                    return 1;
                return 0;
            }
            return LorlaRel.RTL.__Global.CompareText(v1FString, v2FString);
        }

        internal static int CompareLayersByTag(DRAROVEL_LayerAbstract a_1, DRAROVEL_LayerAbstract a_2)
        {
            int RTLTypeCheckTempVar48;
            if (((DRAROVEL_Layer)a_1).Tag > ((DRAROVEL_Layer)a_2).Tag)
                RTLTypeCheckTempVar48 = 1;
            else if (((DRAROVEL_Layer)a_1).Tag < ((DRAROVEL_Layer)a_2).Tag)
                RTLTypeCheckTempVar48 = -1;
            else
                RTLTypeCheckTempVar48 = 0;
            return RTLTypeCheckTempVar48;
        }

        /// <summary>
        /// Widens packed 1- or 4-bit pixels in place to one byte per pixel, writing from the last
        /// pixel backwards so each source byte is read before a wider result overwrites it. The
        /// caller's buffer is swapped for the resized one even when an exception escapes, because
        /// the finally block always assigns it back.
        /// </summary>
        internal static void ExpandPixelBits(int a_blockSize, int a_pixelCount, ref byte[] a_buffer, int a_bitsPerPixel)
        {
            __Global.ExpandPixelBitsState ls = default(__Global.ExpandPixelBitsState);
            ls.FBlockBufferSize = a_blockSize;
            ls.FBlockBuf = a_buffer;
            try
            {
                int t;
                int last = a_pixelCount - 1;
                nS0(ref ls);
                // The buffer must hold one byte per pixel before expansion; Array.Resize keeps the
                // packed bytes at the front, which is where the loops below read them.
                Array.Resize<byte>(ref ls.FBlockBuf, a_pixelCount);
                if (a_bitsPerPixel == 4)
                {
                    // Each packed byte yields two output bytes, high nibble into the odd slot and
                    // low nibble into the even slot. Going down from the end keeps source byte
                    // t>>1 intact until both its outputs are written, because t>>1 never exceeds
                    // t.
                    for (t = last - 2; t >= 0; t -= 2)
                    {
                        int c = t >> 1;
                        ls.FBlockBuf[t + 1] = (byte)(((ls.FBlockBuf[c] >> 4) & 15) / 8);
                        ls.FBlockBuf[t] = (byte)((ls.FBlockBuf[c] & 15) / 8);
                    }
                }
                else if (a_bitsPerPixel == 1)
                {
                    // Bit t of the packed data lives in byte t>>3 at bit position t&7, least
                    // significant bit first. For pixel 10 that is byte 1, mask 4. Walking
                    // backwards means byte t>>3 is still unread packed data when pixel t is
                    // written.
                    for (t = last; t >= 0; t--)
                    {
                        if ((ls.FBlockBuf[t >> 3] & (1 << (t & 7))) > 0)
                            ls.FBlockBuf[t] = 1;
                        else
                            ls.FBlockBuf[t] = 0;
                    }
                }
            }
            finally
            {
                a_buffer = ls.FBlockBuf;
            }
        }

        /// <summary>
        /// Formats an angle as degrees, minutes and seconds. Format 0 is signed, 1 adds E/W and 2
        /// adds N/S. a_longFmt pads degrees to three digits, two for latitude. Any other format
        /// leaves c null.
        /// </summary>
        internal static String FormatAngleText(double a_value, int a_format, Boolean a_withSpaces, int a_osecDigits, Boolean a_longFmt)
        {
            string c = null;
            string fmt;
            string dir;
            int degI = 0, minI = 0, secI = 0, secD = 0, degSgn = 0;
            switch (a_format)
            {
                case 0:
                    GisDecodeAngle(a_value, ref degI, ref minI, ref secI, ref secD, ref degSgn, a_osecDigits);
                    if (degSgn < 0)
                        degI = -degI;
                    if (a_osecDigits > 0)
                    {
                        if (a_longFmt) fmt = "%.3d° %.2d' %.2d.%.*d\"";
                        else fmt = "%.1d° %.1d' %.1d.%.*d\"";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI, a_osecDigits, secD });
                    }
                    else
                    {
                        if (a_longFmt) fmt = "%.3d° %.2d' %.2d\"";
                        else fmt = "%.1d° %.1d' %.1d\"";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI });
                    }
                    break;
                case 1:
                    GisDecodeLongitude(a_value, ref degI, ref minI, ref secI, ref secD, ref degSgn, a_osecDigits);
                    if (degSgn < 0)
                        dir = 'W'.ToString();
                    else
                        dir = 'E'.ToString();
                    if (a_osecDigits > 0)
                    {
                        if (a_longFmt) fmt = "%.3d° %.2d' %.2d.%.*d\" %s";
                        else fmt = "%.1d° %.1d' %.1d.%.*d\" %s";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI, a_osecDigits, secD, dir });
                    }
                    else
                    {
                        if (a_longFmt) fmt = "%.3d° %.2d' %.2d\" %s";
                        else fmt = "%.1d° %.1d' %.1d\" %s";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI, dir });
                    }
                    break;
                case 2:
                    GisDecodeLatitude(a_value, ref degI, ref minI, ref secI, ref secD, ref degSgn, a_osecDigits);
                    if (degSgn < 0)
                        dir = 'S'.ToString();
                    else
                        dir = 'N'.ToString();

                    if (a_osecDigits > 0)
                    {
                        if (a_longFmt) fmt = "%.2d° %.2d' %.2d.%.*d\" %s";
                        else fmt = "%.1d° %.1d' %.1d.%.*d\" %s";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI, a_osecDigits, secD, dir });
                    }
                    else
                    {
                        if (a_longFmt) fmt = "%.2d° %.2d' %.2d\" %s";
                        else fmt = "%.1d° %.1d' %.1d\" %s";
                        c = LorlaRel.RTL.__Global.Format(fmt, new object[] { degI, minI, secI, dir });
                    }
                    break;
            }
            String RTLTypeCheckTempVar51;
            // Without spaces every blank is removed, including the one before the direction
            // letter.
            if (a_withSpaces)
                RTLTypeCheckTempVar51 = c;
            else
                RTLTypeCheckTempVar51 = LorlaRel.RTL.__Global.StringReplace(c, ' '.ToString(), "", DefReplaceFlags(new TReplaceFlag[] { TReplaceFlag.rfReplaceAll }));
            return RTLTypeCheckTempVar51;
        }
    }
}
