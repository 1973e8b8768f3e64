using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {



        /// <summary>
        /// Create a texture to be used as a Direct3D9 texture. Must be manually Disposed!
        /// </summary>
        internal static global::SharpDX.Direct3D9.Texture Dq9(
                                             global::SharpDX.Direct3D9.Device inDevice,
                                             DRAROVEL_Bitmap inBitmap)
        {
            int[] input = null;
            global::SharpDX.DataRectangle lr;
            global::SharpDX.Rectangle lockRect;

            DRAROVEL_Color col = new DRAROVEL_Color();
            global::SharpDX.Direct3D9.Texture rv;

            // A null device, or a bitmap larger than the max texture size in either dimension,
            // yields null. Every other failure path returns whatever texture was created, possibly
            // null or unfilled.
            if ((inDevice == null) || (inBitmap.Width > wSm) || (inBitmap.Height > wSm)) return null;
            try
            {
                // Pixels are read as ARGB ints, one int per pixel, matching A8R8G8B8. The copy
                // below writes Width*Height ints, so it assumes the locked rows have no padding
                // beyond Width pixels.
                inBitmap.LockPixels(ref input, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
                // Passing 0 levels together with AutoGenerateMipMap lets the device build the mip
                // chain from level 0, so only level 0 is filled here.
                if (IDirect3DDevice9Extender.CreateTexture(inDevice, inBitmap.Width, inBitmap.Height, 0,
                    global::SharpDX.Direct3D9.Usage.AutoGenerateMipMap, global::SharpDX.Direct3D9.Format.A8R8G8B8, global::SharpDX.Direct3D9.Pool.Managed,
                    out rv, null) != global::SharpDX.Result.Ok.Code) return rv;

                lockRect = new global::SharpDX.Rectangle(0, 0, inBitmap.Width, inBitmap.Height);
                // Discard tells the driver the previous contents of the level need not be kept,
                // because the whole rectangle is overwritten.
                if (IDirect3DTexture9Extender.LockRect(rv, 0, out lr, lockRect, global::SharpDX.Direct3D9.LockFlags.Discard) != global::SharpDX.Result.Ok.Code) return rv;
                Marshal.Copy(input, 0, lr.DataPointer, inBitmap.Width * inBitmap.Height);
                col.ARGB = (uint)input[0];
                IDirect3DTexture9Extender.UnlockRect(rv, 0);
            }
            finally
            {
                // Runs on every path after the lock, including the early returns, so the bitmap is
                // never left locked. When the device is null or the bitmap is too large, the
                // method returns before the lock and no unlock occurs.
                inBitmap.UnlockPixels();
            }
            return rv;
        }

        /// <summary>
        /// Clear network node.
        /// </summary>
        /// <param name="inNode">node to be cleared</param>
        internal static void Oqa(DRAROVEL_NetworkNode inNode)
        {
            inNode.FCurrentLink = 0; 
            inNode.FCurrentCost = GIS_MAX_DOUBLE;
            inNode.FHeuristicCost = GIS_MAX_DOUBLE;
            inNode.FCurrentState = DRAROVEL_NetworkCandidate.Not;
        }

        /// <summary>
        /// Does Shape make clockwise CS ("yes") or CounterClosewise CS ("no")?
        /// </summary>
        /// <param name="inShape">shape</param>
        /// <param name="inPart">part to be considered</param>
        internal static bool Dq3(DRAROVEL_Shape inShape, int inPart)
        {
            int pj;
            int i;
            int count;
            DRAROVEL_Point start;
            DRAROVEL_Point end;
            DRAROVEL_Point src;
            double di;

            di = 0;
            // Points are shifted by the extent's minimum before the cross products. This keeps
            // magnitudes small and reduces cancellation on large projected coordinates, and it
            // leaves the sign of a closed ring's area unchanged.
            src.X = -inShape.ProjectedExtent.XMin ;
            src.Y = -inShape.ProjectedExtent.YMin ;

            bool rv = false;
            count = inShape.GetPartSize(inPart);

            int lastSegment = count - 2;
            for (i = 0; i <= lastSegment; i++)
             {
                pj= i + 1;

                start = inShape.GetPoint(inPart, i);
                start.X = start.X + src.X ;
                start.Y = start.Y + src.Y ;
                end = inShape.GetPoint(inPart, pj);
                end.X = end.X + src.X ;
                end.Y = end.Y + src.Y ;

                di = di + ((end.Y* start.X) - (start.Y * end.X));
            }

            if (di < 0) rv = true;
            return rv;
        }

        /// <summary>
        /// Densifies an arc from P1 through P2 to P3 around the given centre and radius. The output
        /// starts at P1 and ends at P3 exactly, and intermediate points are placed on the radius
        /// with Z set to 0. A negative radius returns just P1 and P2.
        /// </summary>
        internal static DRAROVEL_Point3DList sqm(
                                            DRAROVEL_Point3D inLine1P1,
                                            DRAROVEL_Point3D inLine1P2,
                                            DRAROVEL_Point3D inLine1P3,
                                            DRAROVEL_Point3D inCenter,
                                            double inRadius,
                                            int inSegments)
        {
            double a1;
            double a2;
            double angle;
            double step;
            double alfa;
            double dx;
            double dy;
            int segments;

            int i;

            double temp1 = 0;
            double temp2 = 0 ;

            DRAROVEL_Point3DList rv = new DRAROVEL_Point3DList();
            if (inRadius < 0)
            {
                rv.Add(inLine1P1);
                rv.Add(inLine1P2);
                return rv;
            }

            a1 = LorlaRel.RTL.__Global.ArcTan2(inLine1P1.Y - inCenter.Y, inLine1P1.X - inCenter.X);
            a2 = LorlaRel.RTL.__Global.ArcTan2(inLine1P2.Y - inCenter.Y, inLine1P2.X - inCenter.X);
            angle = LorlaRel.RTL.__Global.ArcTan2(inLine1P3.Y - inCenter.Y, inLine1P3.X - inCenter.X);

            // P3 equal to P1 within 1e-8 is taken as a full circle.
            if ((LorlaRel.RTL.__Global.Abs(inLine1P1.X - inLine1P3.X) < 0.00000001) && (LorlaRel.RTL.__Global.Abs(inLine1P1.Y - inLine1P3.Y) < 0.00000001))
            {
                angle = TWOPI ;
            }
            else
            {
                // Chooses the signed sweep from P1 to P3 that passes through P2, adding or
                // subtracting 2π when the atan2 angles wrap across ±π. Orderings not matched give
                // a zero sweep, which produces only the endpoints.
                if ((a1 > a2) && (a2 > angle))
                    angle = angle - a1;
                else if ((a1 < a2) && (a2 < angle))
                    angle = angle - a1;
                else if (((a1 < a2) && (a1 > angle)) || ((a2 < angle) && (a1 > angle)))
                    angle = angle - a1 + TWOPI;
                else if (((a1 > a2) && (a1 < angle)) || ((a2 > angle) && (a1 < angle)))
                    angle = angle - a1 - TWOPI ;
                else
                    angle = 0;
            }

            // The count of intermediate points is proportional to the sweep, with inSegments per
            // quarter turn, minus one because P3 is appended separately. Example: a half turn with
            // 32 segments gives floor(64) - 1 = 63 points.
            segments = LorlaRel.RTL.__Global.FloorS(LorlaRel.RTL.__Global.Abs(angle * inSegments / HALFPI)) - 1;
            // The step length uses at least 4 segments per quarter turn. For inSegments below 4
            // the step and count no longer agree, and the arc stops short of P3 before the final
            // point is added.
            step = HALFPI / LorlaRel.RTL.__Global.Max(4, inSegments);
            if (angle < 0) step = step * -1;

            alfa = a1;
            rv.Add(inLine1P1);
            int lastSegment = segments-1;
            for (i = 0; i <= lastSegment; i++)
              {
                alfa = alfa + (step);
                // Keeps alfa within -π..π as it advances. The negative branch subtracts 2π rather
                // than adding it, so the value leaves that range, although sine and cosine are
                // unchanged because of periodicity.
                if ((step > 0) && (alfa > Math.PI)) alfa = alfa - TWOPI;
                if ((step < 0) && (alfa < -Math.PI)) alfa = alfa - TWOPI ;

                LorlaRel.RTL.__Global.SinCos(alfa, ref temp1, ref temp2);
                dy = temp1 ;
                dx = temp2 ;
                rv.Add(GisPoint3D(inCenter.X + (inRadius * dx), inCenter.Y + (inRadius * dy), 0));
            }
            rv.Add(inLine1P3);

            return rv;
        }

        /// <summary>
        /// Arc through three points with 32 segments per quarter turn. When no circle can be
        /// fitted, for example with collinear points, the result is the straight chord P1 to P3.
        /// </summary>
        internal static DRAROVEL_Point3DList jq8(
                                            DRAROVEL_Point3D inLine1P1,
                                            DRAROVEL_Point3D inLine1P2,
                                            DRAROVEL_Point3D inLine1P3)
        {
            DRAROVEL_Point3D inCenter;
            double r;
            double a1;
            double a2;

            inCenter = GisPoint3D(0, 0, 0);
            r = 0;
            a1 = 0;
            a2 = 0 ;
            if(DRAROVEL_GeometryFactory.GisArcFrom3Points3D(inLine1P1,inLine1P2,inLine1P3,ref inCenter,ref r,ref a1,ref a2))
                return sqm(inLine1P1, inLine1P2, inLine1P3, inCenter, r, 32);
            else
            {
                DRAROVEL_Point3DList lst = new DRAROVEL_Point3DList();
                lst.Add(inLine1P1);
                lst.Add(inLine1P3);
                return lst;
            }
        }

        /// <summary>
        /// Adds one contour line at the given height to the layer as an arc. It uses the richest
        /// dimension the layer supports, trying flag 16, then 4, then 2. Grid coordinates are
        /// mapped through a 6-term affine transform. Returns true only when the layer supports none
        /// of those dimensions.
        /// </summary>
        internal static bool nNV(double height,
                                int ipt,
                                float[] latA,
                                float[] lonA,
                                Internal.vNf self)
        {
            DRAROVEL_Shape shp;
            int i;
            DRAROVEL_Point3D pt;
            DRAROVEL_LayerVector lv = self.LE1 as DRAROVEL_LayerVector;

            shp = null;
            if ((16 & (((int)(lv.SupportedDimensions)))) != 0)
            {
                shp = (self.LE1 as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZM);
            }
            else if ((4 & (((int)(lv.SupportedDimensions)))) != 0)
            {
                shp = (self.LE1 as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ);
            }
            else if ((2 & (((int)(lv.SupportedDimensions)))) != 0)
            {
                shp = (self.LE1 as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XY);
            }

            if (shp == null)
            {
                return true;
            }
            shp.Reset();
            shp.Lock(DRAROVEL_Lock.Projection);
            shp.AddPart();
            int lastPoint = ipt - 1;
            for (i = 0; i <= lastPoint; i++)
            {
                // Affine mapping: X = c0 + c1*lat + c2*lon and Y = c3 + c4*lat + c5*lon,
                // calculated in double.
                pt.X = (double)self.iES[0] + ((double)self.iES[1]) * ((double)latA[i]) + ((double)self.iES[2]) * ((double)lonA[i]);
                pt.Y = (double)self.iES[3] + ((double)self.iES[4]) * ((double)latA[i]) + ((double)self.iES[5]) * ((double)lonA[i]);
                pt.Z = height;
                pt.M = 0;
                shp.AddPoint3D(pt);
            }
            shp.Unlock();
            if (self.aEX)
            {
                shp.Smooth(5, false);
            }

            // Non-empty lines shorter than the minimum length are deleted. Zero-length lines are
            // kept, and so is every line that survives, which gets the height field set when a
            // field name is configured.
            if ((0 < shp.LengthCS()) && (shp.LengthCS() < self.GEP))
            {
                shp.Delete();
            }
            else if (!LorlaRel.RTL.__Global.IsStringEmpty(self.cEO))
            {
                shp.SetField(self.cEO, height);
            }
            return false;
        }

        /// <summary>
        /// Convert enumeration value to integer.
        /// </summary>
        /// <param name="value">input value</param>
        internal static int kNq(Internal.SqlParameterCode value)
        {
            int i = (int)value;
            return i;
        }





        /// <summary>
        /// Builds a left-handed look-at view matrix in row-vector layout. Each basis axis fills a
        /// column, and the fourth row holds the negated dot products of the axes with the eye. Eye
        /// equal to target, or an up vector parallel to the view direction, gives a zero axis that
        /// cannot be normalised.
        /// </summary>
        internal static global::SharpDX.Matrix jqY(out global::SharpDX.Matrix _result,
                                         global::SharpDX.Mathematics.Interop.RawVector3 inEye,
                                         global::SharpDX.Mathematics.Interop.RawVector3 inTarget,
                                         global::SharpDX.Mathematics.Interop.RawVector3 inUp )
        {
            global::SharpDX.Mathematics.Interop.RawVector3 leftDirection ;
            global::SharpDX.Mathematics.Interop.RawVector3 upVector      ;
            global::SharpDX.Mathematics.Interop.RawVector3 forwardDirection;

            xqr(out forwardDirection, inTarget, inEye);
            NqL(out forwardDirection, forwardDirection);

            // Left is the cross product of up and forward, then up is rebuilt from forward and
            // left. This order keeps the three axes mutually perpendicular even when the given up
            // is not.
            KqH(out leftDirection, inUp, forwardDirection);
            KqH(out upVector, forwardDirection, leftDirection);

            // Normalised after both cross products because the cross of up and forward is only
            // unit length when they are perpendicular. Up, built from two perpendicular unit
            // vectors, is normalised again against rounding.
            NqL(out leftDirection, leftDirection);
            NqL(out upVector     , upVector     );

            _result.M11 = leftDirection.X;
            _result.M21 = leftDirection.Y;
            _result.M31 = leftDirection.Z;
            _result.M41 = -eqA(leftDirection, inEye);

            _result.M12 = upVector.X;
            _result.M22 = upVector.Y;
            _result.M32 = upVector.Z;
            _result.M42 = -eqA(upVector, inEye);

            _result.M13 = forwardDirection.X;
            _result.M23 = forwardDirection.Y;
            _result.M33 = forwardDirection.Z;
            _result.M43 = -eqA(forwardDirection, inEye);

            _result.M14 = 0.0f;
            _result.M24 = 0.0f;
            _result.M34 = 0.0f;
            _result.M44 = 1.0f;
            return _result;
        }

        /// <summary>
        /// Projects a world point to viewport pixels through the world, view and projection
        /// matrices, in that multiplication order. Example: NDC x of 0 on a viewport with X 0 and
        /// Width 800 gives pixel 400. NDC y is flipped, because screen y grows downwards.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 Kqf(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inVector,
                                                                 global::SharpDX.Viewport inViewport                     ,
                                                                 global::SharpDX.Matrix inProjection                     ,
                                                                 global::SharpDX.Matrix inView                           ,
                                                                 global::SharpDX.Matrix inWorld                           )
        {
            global::SharpDX.Matrix _internalResult0;
            oqy(out _internalResult0, inWorld, inView);
            global::SharpDX.Matrix _internalResult1;
            oqy(out _internalResult1, _internalResult0, inProjection);

            global::SharpDX.Mathematics.Interop.RawVector3 _internalResult;
            gqI(out _internalResult, inVector, _internalResult1);

            _result.X = (float)(inViewport.X + (1.0 + _internalResult.X) * inViewport.Width / 2.0);
            _result.Y = (float)(inViewport.Y + (1.0 - _internalResult.Y) * inViewport.Height / 2.0);
            // Maps NDC depth, assumed 0..1, linearly into MinDepth..MaxDepth.
            _result.Z = (float)(inViewport.MinDepth + _internalResult.Z * (inViewport.MaxDepth - inViewport.MinDepth));
            return _result;
        }

        /// <summary>
        /// Inverse of the projection above: turns a pixel position and depth back into world space
        /// through the inverted combined matrix. A singular combined matrix, or a zero viewport
        /// width, height or depth range, makes the result meaningless.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 xqx(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inSource ,
                                                                 global::SharpDX.Viewport inViewport                     ,
                                                                 global::SharpDX.Matrix inProjection                     ,
                                                                 global::SharpDX.Matrix inView                           ,
                                                                 global::SharpDX.Matrix inWorld                           )
        {
            global::SharpDX.Matrix _internalResult0;
            oqy(out _internalResult0, inWorld, inView);
            global::SharpDX.Matrix _internalResult1;
            oqy(out _internalResult1, _internalResult0, inProjection);
            global::SharpDX.Matrix _internalResult2;
            aqG(out _internalResult2, null, _internalResult1);

            global::SharpDX.Mathematics.Interop.RawVector3 inVector ;
            // The exact reverse of the pixel mapping in the projection method. Example: pixel x
            // 400 on an 800-wide viewport gives 0.
            inVector.X = (float)(2.0 * (inSource.X - inViewport.X) / inViewport.Width - 1.0);
            inVector.Y = (float)(1.0 - 2.0 * (inSource.Y - inViewport.Y) / inViewport.Height);
            inVector.Z = (inSource.Z - inViewport.MinDepth) / (inViewport.MaxDepth - inViewport.MinDepth);
            gqI(out _result, inVector, _internalResult2);

            return _result;
        }

        /// <summary>
        /// Plane through a point with the given normal: D is the negated dot product of the point
        /// and the normal, so the point itself satisfies ax+by+cz+D=0. The normal is used
        /// unnormalised.
        /// </summary>
        internal static global::SharpDX.Plane nql(out global::SharpDX.Plane _result,
                                        global::SharpDX.Mathematics.Interop.RawVector3 inPoint,
                                        global::SharpDX.Mathematics.Interop.RawVector3 inNormal  )
        {
            _result = new global::SharpDX.Plane(inNormal.X, inNormal.Y, inNormal.Z, -eqA(inPoint, inNormal));
            return _result;
        }

        /// <summary>
        /// Intersects the infinite line through start and end with the plane. A direction almost
        /// parallel to the plane, with a dot product below 0.0001, returns the zero vector rather
        /// than failing. Callers cannot tell that apart from a real hit at the origin.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 bqk(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Plane inPlane                          ,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inStart ,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inEnd   )
        {
            global::SharpDX.Mathematics.Interop.RawVector3 diff ;
            global::SharpDX.Mathematics.Interop.RawVector3 planeNormal;

            planeNormal.X = inPlane.Normal.X;
            planeNormal.Y = inPlane.Normal.Y;
            planeNormal.Z = inPlane.Normal.Z;
            diff.X = inEnd.X - inStart.X;
            diff.Y = inEnd.Y - inStart.Y;
            diff.Z = inEnd.Z - inStart.Z;

            float numerator = eqA(planeNormal , diff);
            float t         ;

            if (LorlaRel.RTL.__Global.Abs(numerator) < 0.0001)
            {
                _result = new global::SharpDX.Mathematics.Interop.RawVector3();
                return _result;
            }

            // t is measured against the plane equation at start. The minus signs when applying t
            // place the point where the plane equation is zero. The hit may lie outside the start
            // to end segment.
            t = (inPlane.D + eqA(planeNormal, inStart)) / numerator;

            _result.X = inStart.X - t * diff.X;
            _result.Y = inStart.Y - t * diff.Y;
            _result.Z = inStart.Z - t * diff.Z;

            return _result;
        }
        
        /// <summary>
        /// Ray and triangle test. On a hit, out1 and out2 are barycentric weights of B and C
        /// relative to A, and outDistance is the ray parameter. Distance is in units of the ray
        /// direction's length and may be negative, meaning the triangle lies behind the origin. All
        /// outputs are zero when there is no hit.
        /// </summary>
        internal static bool rqh(global::SharpDX.Mathematics.Interop.RawVector3 inAT    ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inBT    ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inCT    ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inRayOrigin,
                                global::SharpDX.Mathematics.Interop.RawVector3 inRayDir,
                                out float out1                                      ,
                                out float out2                                       ,
                                out float outDistance                                )
        {
            global::SharpDX.Mathematics.Interop.RawVector3 inV ;
            global::SharpDX.Mathematics.Interop.RawVector3 inU ;

            global::SharpDX.Mathematics.Interop.RawVector3 lpV ;
            out1 = 0;
            out2 = 0;
            outDistance = 0;
            xqr(out inV, inBT, inAT);
            xqr(out inU, inCT, inAT);

            KqH(out lpV, inRayDir, inU);
            float alfa = eqA(inV, lpV);

            float areaOP2   ;

            global::SharpDX.Mathematics.Interop.RawVector3 inT;
            global::SharpDX.Mathematics.Interop.RawVector3 qp ;

            // Determinant near zero means the ray is parallel to the triangle plane, or the
            // triangle is degenerate.
            if ((alfa > -0.00001) && (alfa < 0.00001))
            {
                return false;
            }
            xqr(out inT, inRayOrigin, inAT);

            areaOP2 = (float)(1.0 / alfa);

            out1 = eqA(inT, lpV) * areaOP2;
            // Rejects early, before the second cross product, when the first weight is outside
            // 0..1.
            if ( (out1 < 0.0) || (out1 > 1.0) )
                return false;

            KqH(out qp, inT, inV);
            out2 = eqA(inRayDir, qp) * areaOP2;
            // The point is inside only when both weights are non-negative and their sum is at most
            // 1.
            if ( (out2 < 0.0) || (out1 + out2 > 1.0))
                return false;

            outDistance = eqA(inU, qp);
            areaOP2 = (float)(1.0 / alfa);
            outDistance = outDistance * areaOP2;
            return true;
        }

        /// <summary>
        /// Create a texture to be used as a Direct3D9 texture. Must be manually Disposed!
        /// </summary>
        internal static global::SharpDX.Direct3D9.Texture zqj(
                                             global::SharpDX.Direct3D9.Device inDevice,
                                             DRAROVEL_Material inMaterial)
        {
            // Decodes the material's encoded image buffer into a bitmap and builds a texture from
            // it. For 4-byte-per-pixel materials with a colour set, every pixel whose RGB equals
            // that colour becomes fully transparent black. This acts as a colour key, and alpha is
            // ignored in the comparison.
            byte r;
            byte g;
            byte b;
            byte pixelR;
            byte pixelG;
            byte pixelB;
            int i  ;
            int count;

            System.IO.MemoryStream stream;
            DRAROVEL_Bitmap bitmap;
            int[] input = null;
            DRAROVEL_Color col = new DRAROVEL_Color();
            DRAROVEL_Color black;

            stream = new System.IO.MemoryStream();
            stream.Write(inMaterial.Buffer, inMaterial.Size);
            stream.Position = 0;

            bitmap = new DRAROVEL_Bitmap();
            bitmap.LoadFromStream(stream);

            if ((inMaterial.Bpp == 4) && ((inMaterial.HasColor)))
            {
                r = inMaterial.Color.R;
                g = inMaterial.Color.G;
                b = inMaterial.Color.B;

                count = bitmap.Width * bitmap.Height;
                // Locked writable, so the replaced pixels are stored back into the bitmap on
                // unlock.
                bitmap.LockPixels(ref input, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);

                black = DRAROVEL_Color.FromARGB(0, 0, 0, 0);

                int lastPixel = count - 1;
                for (i = 0; i <= lastPixel; i++)
                {
                    col.ARGB = (uint)input[i];
                    pixelR = col.R;
                    pixelG = col.G;
                    pixelB = col.B;

                    if (((pixelR == r) && (pixelG == g) && (pixelB == b)))
                        input[i] = (int)black.ARGB;
                }
                bitmap.UnlockPixels();
            }
            // The temporary bitmap and stream are released here. The texture holds its own copy,
            // so only the texture must be disposed by the caller.
            global::SharpDX.Direct3D9.Texture rv = Dq9(inDevice, bitmap);
            bitmap.Dispose(); bitmap = null;
            stream.Dispose(); stream = null;
            return rv;
        }



    }
}
