/*
 * Fills a grid raster from a triangulated surface by inverse distance weighting of the three
 * vertex heights of whichever triangle contains each pixel centre. Generate picks between two
 * paths: generateOCL runs an OpenCL kernel with one work item per triangle, and generateCPU walks
 * each triangle's pixel bounding box on the host. Both paths check the source and output layers,
 * intersect their extents, count the triangles, lock the output pixels, write the heights and then
 * record the output layer's minimum and maximum height. Exponent, SourceLayer and OutputLayer must
 * be set before Generate is called.
 */
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Interpolation TIN to GRID.
    /// </summary>
    public class DRAROVEL_TinToGrid : DRAROVEL_Object {

        /// <summary>
        /// Power applied to distance in the weighting; the constructor sets it to 2, and
        /// fset_Exponent keeps it positive.
        /// </summary>
        internal double FExponent;
        internal DRAROVEL_LayerVector FSource;
        internal DRAROVEL_LayerPixel FOutput;
        /// <summary>
        /// Created in the constructor and freed in doDestroy; only generateCPU reports progress and
        /// cancellation through it.
        /// </summary>
        internal DRAROVEL_BusyEventManager FEventsMgr;

        internal double fget_Exponent() {
            double result = FExponent;
            return result;
        }

        /// <summary>
        /// A zero or negative value falls back to 2, so setting -1 stores 2; this keeps the later
        /// division by a power of the distance meaningful.
        /// </summary>
        internal void fset_Exponent(double _exp) {
            if (_exp > 0d) {
                FExponent = _exp;
            } else {
                FExponent = 2d;
            }
        }

        internal void fadd_BusyEvent(DRAROVEL_BusyEvent _value) {
            FEventsMgr.BusyEvent += _value;
        }

        internal void fremove_BusyEvent(DRAROVEL_BusyEvent _value) {
            FEventsMgr.BusyEvent -= _value;
        }

        /// <summary>
        /// Returns false only when a busy-event listener cancels; parameter problems throw
        /// EGIS_Exception instead. Pixels are written in the order the triangles are enumerated, so
        /// where triangles overlap, the later triangle's value wins.
        /// </summary>
        internal bool generateCPU() {
            TriangleData tri = new TriangleData();
            DRAROVEL_LayerVector layerTin;
            DRAROVEL_LayerPixel layerGrid;
            DRAROVEL_Extent dEx, dEx1;
            int iBdX, iBdY;
            DRAROVEL_Point spt;
            int xMin, xMax, yMin, yMax;
            DRAROVEL_CSCoordinateSystem csys_grid;
            DRAROVEL_Shape shp;
            DRAROVEL_LayerPixelLock pixLock;
            double d0, d1, d2;
            float dZ, pMin, pMax;
            long size;
            DRAROVEL_LayerVectorEnumeratorFactory factory;
            DRAROVEL_LayerVectorEnumerator en;

            // pre-operation checks
            layerTin = FSource;
            layerGrid = FOutput;

            // Each failed check throws with the parameter name and a code from 1 to 4, so the
            // caller can tell which condition failed.
            if (layerTin == null) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_src", 1);
            }
            if (layerGrid == null) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 1);
            }
            if (!layerGrid.IsGridImage) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 2);
            }
            if (layerTin.CS.EPSG != layerGrid.CS.EPSG) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 3);
            }
            if (!__Global.GisIsSameExtent(layerTin.Extent, layerGrid.Extent)) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 4);
            }

            // Both layers are opened before their coordinate systems and extents are used below.
            layerTin.Open();
            layerGrid.Open();

            // These start near the float extremes so the first written value replaces both; if no
            // pixel is written they stay there and are stored as they are.
            pMin = 3.4e+38f;
            pMax = -3.4e+38f;

            // Pixel centres from RasterToMap are returned in this system, so they can be compared
            // directly with the triangle vertices.
            if (layerTin.Viewer != null) {
                csys_grid = layerTin.Viewer.Ref.CS;
            } else {
                csys_grid = layerTin.CS;
            }

            // dEx is the shared area in the grid's coordinate system and is used for pixel maths;
            // dEx1 is the same area in csys_grid and is only used to select shapes for the count.
            dEx = __Global.GisCommonExtent(layerTin.CS.ExtentToCS(layerGrid.CS, layerTin.Extent), layerGrid.Extent);
            dEx1 = csys_grid.ExtentFromCS(layerGrid.CS, dEx);

            // First pass: totals the triangles, taken as parts of each shape, so the busy event
            // has a total against which to measure progress.
            size = 0L;
            factory = layerTin.Loop(dEx1);
            if (factory != null) {
                en = factory.GetEnumerator();
                if (en != null) {
                    try {
                        while (en.MoveNext()) {
                            shp = en.Current as DRAROVEL_Shape;
                            size += shp.GetNumParts();
                        }
                    } finally {
                        en.Dispose();
                    }
                }
            }

            // Locks the shared area for writing; the finally block at the end always unlocks it,
            // even when the loop is cancelled.
            pixLock = layerGrid.LockPixels(dEx, layerGrid.CS, true);
            FEventsMgr.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_INTERPOLATION_TINTOGRID), size, null);
            try {
                // Width + 1 and Height + 1 are used as the column and row counts, so the map size
                // of one pixel is the extent divided by these counts.
                iBdX = pixLock.Bounds.Width + 1;
                iBdY = pixLock.Bounds.Height + 1;
                // pixel size
                spt = __Global.GisPoint((dEx.XMax - dEx.XMin) / iBdX, (dEx.YMax - dEx.YMin) / iBdY);

                factory = layerTin.Loop(dEx);
                if (factory != null) {
                    en = factory.GetEnumerator();
                    if (en != null) {
                        try {
                            while (en.MoveNext()) {
                                shp = en.Current as DRAROVEL_Shape;

                                // bounds of the triangle
                                xMin = (int)(pixLock.Bounds.Left + LorlaRel.RTL.__Global.RoundS((shp.Extent.XMin - dEx.XMin) / spt.X));
                                xMax = (int)(pixLock.Bounds.Left + LorlaRel.RTL.__Global.RoundS((shp.Extent.XMax - dEx.XMin) / spt.X) - 1L);
                                yMax = (int)(pixLock.Bounds.Top - LorlaRel.RTL.__Global.RoundS((shp.Extent.YMin - dEx.YMax) / spt.Y) - 1L);
                                yMin = (int)(pixLock.Bounds.Top - LorlaRel.RTL.__Global.RoundS((shp.Extent.YMax - dEx.YMax) / spt.Y));

                                // Each part of a shape is treated as one triangle, read from its
                                // first three 3D points; the bounding window is shared by all
                                // parts of the shape.
                                for (int iPt = 0; iPt <= shp.GetNumParts() - 1; iPt++) {
                                    // A true result means a listener asked to stop; returning here
                                    // still runs the finally block, which sets the heights, ends
                                    // the event and unlocks the pixels.
                                    if (FEventsMgr.PushEvent()) {
                                        return false;
                                    }

                                    tri.p0 = shp.GetPoint3D(iPt, 0);
                                    tri.p1 = shp.GetPoint3D(iPt, 1);
                                    tri.p2 = shp.GetPoint3D(iPt, 2);

                                    // loop through the pixels
                                    for (int iy = yMin; iy <= yMax; iy++) {
                                        for (int ix = xMin; ix <= xMax; ix++) {
                                            // Every pixel in the window is tested, and only those
                                            // whose centre lies inside the triangle (edges
                                            // included) get a value.
                                            tri.pt = pixLock.RasterToMap(LorlaRel.RTL.__Global.Point(ix, iy), csys_grid);
                                            // is this pixel within the triangle
                                            if (!is3(ref tri)) {
                                                continue;
                                            }

                                            // IDW to interpolate the pixel value
                                            d0 = distsqr(ref tri, tri.pt, __Global.GisPoint(tri.p0.X, tri.p0.Y));
                                            d1 = distsqr(ref tri, tri.pt, __Global.GisPoint(tri.p1.X, tri.p1.Y));
                                            d2 = distsqr(ref tri, tri.pt, __Global.GisPoint(tri.p2.X, tri.p2.Y));

                                            // A pixel centre that lands exactly on a vertex takes
                                            // that vertex's height directly, which avoids dividing
                                            // by a zero distance.
                                            if (d0 == 0d) {
                                                dZ = (float)tri.p0.Z;
                                            } else if (d1 == 0d) {
                                                dZ = (float)tri.p1.Z;
                                            } else if (d2 == 0d) {
                                                dZ = (float)tri.p2.Z;
                                            } else {
                                                // The distances are already squared, so raising them
                                                // to Exponent/2 gives distance to the power
                                                // Exponent; for example, with exponent 3 and d² = 4,
                                                // pow(4, 1.5) = 8 = 2³. The common case of exponent
                                                // 2 skips Power entirely.
                                                if (FExponent == 2d) {
                                                    d0 = 1d / d0;
                                                    d1 = 1d / d1;
                                                    d2 = 1d / d2;
                                                } else {
                                                    d0 = 1d / LorlaRel.RTL.__Global.Power(d0, FExponent / 2d);
                                                    d1 = 1d / LorlaRel.RTL.__Global.Power(d1, FExponent / 2d);
                                                    d2 = 1d / LorlaRel.RTL.__Global.Power(d2, FExponent / 2d);
                                                }
                                                // Weighted mean: with squared distances 1, 4, 4, the
                                                // weights are 1, 0.25, 0.25, and heights 10, 20, 20
                                                // give (10 + 5 + 5) / 1.5 ≈ 13.33.
                                                dZ = (float)((d0 * tri.p0.Z + d1 * tri.p1.Z + d2 * tri.p2.Z) / (d0 + d1 + d2));
                                            }

                                            // if calculation was sucessful, fill pixel with value
                                            pixLock.Grid[iy][ix] = dZ;
                                            pMin = LorlaRel.RTL.__Global.Min(pMin, dZ);
                                            pMax = LorlaRel.RTL.__Global.Max(pMax, dZ);
                                        }
                                    }
                                }
                            }
                        } finally {
                            en.Dispose();
                        }
                    }
                }
            } finally {
                // indicate max and min values of the raster
                layerGrid.MinHeight = pMin;
                layerGrid.MaxHeight = pMax;
                FEventsMgr.EndEvent();
                layerGrid.UnlockPixels(ref pixLock);
            }

            return true;
        }

        /// <summary>
        /// Does the same interpolation on an OpenCL device. Triangle vertices are converted to
        /// pixel coordinates on the host, the kernel fills a flat float buffer, and the host copies
        /// that buffer into the locked pixels. There is no progress reporting or cancellation on
        /// this path.
        /// </summary>
        internal bool generateOCL() {
            // Kernel source. Each work item reads nine doubles at offset 9 × its id: x, y and z
            // for each of three vertices, already in pixel units. It scans the rounded bounding
            // box of those vertices, tests each integer pixel with the barycentric check, and
            // writes the IDW value to output[iy*siz+ix]. xtoy scales x differences so that
            // distances are measured in pixel-height units.
            const string kernel =
                "#pragma OPENCL EXTENSION cl_khr_fp64 : enable\r\n" +
                "\r\n" +
                "/* squared distance between two planar points */\r\n" +
                "double distsqr(\r\n" +
                "  double xtoy,\r\n" +
                "  double p0x,\r\n" +
                "  double p0y,\r\n" +
                "  double p1x,\r\n" +
                "  double p1y\r\n" +
                ")\r\n" +
                "{\r\n" +
                "  double difx = xtoy*(p0x-p1x);\r\n" +
                "  double dify = p0y-p1y;\r\n" +
                "\r\n" +
                "  return difx*difx+dify*dify;\r\n" +
                "}\r\n" +
                "\r\n" +
                "/* checks if point lays within a triangle */\r\n" +
                "bool is3(\r\n" +
                "  double px,\r\n" +
                "  double py,\r\n" +
                "  double p0x,\r\n" +
                "  double p0y,\r\n" +
                "  double p1x,\r\n" +
                "  double p1y,\r\n" +
                "  double p2x,\r\n" +
                "  double p2y\r\n" +
                ")\r\n" +
                "{\r\n" +
                "  double vx = px-p0x;\r\n" +
                "  double vy = py-p0y;\r\n" +
                "  double v1x = p1x-p0x;\r\n" +
                "  double v1y = p1y-p0y;\r\n" +
                "  double v2x = p2x-p0x;\r\n" +
                "  double v2y = p2y-p0y;\r\n" +
                "  double d12 = v1x*v2y-v1y*v2x;\r\n" +
                "\r\n" +
                "  double u = (vx*v2y-vy*v2x)/d12;\r\n" +
                "  double v = -(vx*v1y-vy*v1x)/d12;\r\n" +
                "\r\n" +
                "  return (u>=0.0)&&(v>=0.0)&&(u+v<=1.0);\r\n" +
                "}\r\n" +
                "\r\n" +
                "/* returns IDW (Inverse Distance Squared) interpolated value */\r\n" +
                "float interpolate(\r\n" +
                "  double exp,\r\n" +
                "  double xtoy,\r\n" +
                "  double px,\r\n" +
                "  double py,\r\n" +
                "  double p0x,\r\n" +
                "  double p0y,\r\n" +
                "  double p0z,\r\n" +
                "  double p1x,\r\n" +
                "  double p1y,\r\n" +
                "  double p1z,\r\n" +
                "  double p2x,\r\n" +
                "  double p2y,\r\n" +
                "  double p2z\r\n" +
                ")\r\n" +
                "{\r\n" +
                "  float val=0.0;\r\n" +
                "  double w0 = distsqr(xtoy,px,py,p0x,p0y);\r\n" +
                "  double w1 = distsqr(xtoy,px,py,p1x,p1y);\r\n" +
                "  double w2 = distsqr(xtoy,px,py,p2x,p2y);\r\n" +
                "  \r\n" +
                "  if (w0==0.0)\r\n" +
                "  {\r\n" +
                "    val = p0z;\r\n" +
                "  }\r\n" +
                "  else\r\n" +
                "  if (w1==0.0)\r\n" +
                "  {\r\n" +
                "    val = p1z;\r\n" +
                "  }\r\n" +
                "  else\r\n" +
                "  if (w2==0.0)\r\n" +
                "  {\r\n" +
                "    val = p2z;\r\n" +
                "  }\r\n" +
                "  else\r\n" +
                "  {\r\n" +
                "    if (exp==2.0)\r\n" +
                "    {\r\n" +
                "      w0 = 1.0/w0;\r\n" +
                "      w1 = 1.0/w1;\r\n" +
                "      w2 = 1.0/w2;\r\n" +
                "    }\r\n" +
                "    else\r\n" +
                "    {\r\n" +
                "      w0 = 1.0/pow(w0,exp/2.0);\r\n" +
                "      w1 = 1.0/pow(w1,exp/2.0);\r\n" +
                "      w2 = 1.0/pow(w2,exp/2.0);\r\n" +
                "    }\r\n" +
                "    val = (w0*p0z+w1*p1z+w2*p2z)/(w0+w1+w2);\r\n" +
                "  }\r\n" +
                "\r\n" +
                "  return val;\r\n" +
                "}\r\n" +
                "\r\n" +
                "/* KERNEL */\r\n" +
                "__kernel void tin2grid(\r\n" +
                "  __global double * input,\r\n" +
                "  __global float * output,\r\n" +
                "  double exp,\r\n" +
                "  int siz,\r\n" +
                "  double xtoy\r\n" +
                ")\r\n" +
                "{\r\n" +
                "  int i = 9*get_global_id(0);\r\n" +
                "  int ix,iy;\r\n" +
                "\r\n" +
                "  int xmin = round(fmin(input[i  ],fmin(input[i+3],input[i+6])));\r\n" +
                "  int ymin = round(fmin(input[i+1],fmin(input[i+4],input[i+7])));\r\n" +
                "  int xmax = round(fmax(input[i  ],fmax(input[i+3],input[i+6])));\r\n" +
                "  int ymax = round(fmax(input[i+1],fmax(input[i+4],input[i+7])));\r\n" +
                "  \r\n" +
                "  for (iy=ymin;iy<=ymax;iy++)\r\n" +
                "  {\r\n" +
                "    for (ix=xmin;ix<=xmax;ix++)\r\n" +
                "    {\r\n" +
                "      if (is3(ix,iy,input[i],input[i+1],input[i+3],input[i+4],input[i+6],input[i+7]))\r\n" +
                "      {\r\n" +
                "        output[iy*siz+ix]=interpolate(exp,xtoy,ix,iy,input[i],input[i+1],input[i+2],input[i+3],input[i+4],input[i+5],input[i+6],input[i+7],input[i+8]);\r\n" +
                "      }\r\n" +
                "    }\r\n" +
                "  }\r\n" +
                "}";

            DRAROVEL_LayerVector layerTin;
            DRAROVEL_LayerPixel layerGrid;
            DRAROVEL_Extent dEx, dEx1;
            DRAROVEL_CSCoordinateSystem csys_grid;
            DRAROVEL_Shape shp;
            DRAROVEL_LayerPixelLock pixLock;
            DRAROVEL_Point p;
            DRAROVEL_Point3D ll, ul, lr;
            float dZ, pMin, pMax;
            int ix, iy;
            double difx, dify, xtoy;
            LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram program_tin2grid;
            double[] input = null;
            float[] output = null;
            int counter, iIndex, sizin, sizout;
            DRAROVEL_LayerVectorEnumeratorFactory factory;
            DRAROVEL_LayerVectorEnumerator en;

            // proceeding pre-check
            layerTin = FSource;
            layerGrid = FOutput;

            if (layerTin == null) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_src", 1);
            }
            if (layerGrid == null) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 1);
            }
            if (!layerGrid.IsGridImage) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 2);
            }
            if (layerTin.CS.EPSG != layerGrid.CS.EPSG) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 3);
            }
            if (!__Global.GisIsSameExtent(layerTin.Extent, layerGrid.Extent)) {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_dst", 4);
            }

            layerTin.Open();
            layerGrid.Open();

            pMin = 3.4e+38f;
            pMax = -3.4e+38f;

            if (layerTin.Viewer != null) {
                csys_grid = layerTin.Viewer.Ref.CS;
            } else {
                csys_grid = layerTin.CS;
            }

            dEx = __Global.GisCommonExtent(layerTin.CS.ExtentToCS(layerGrid.CS, layerTin.Extent), layerGrid.Extent);
            dEx1 = csys_grid.ExtentFromCS(layerGrid.CS, dEx);

            // The triangle count sets the size of the input array (9 doubles each) and the number
            // of work items launched.
            counter = 0;
            factory = layerTin.Loop(dEx1);
            if (factory != null) {
                en = factory.GetEnumerator();
                if (en != null) {
                    try {
                        while (en.MoveNext()) {
                            shp = en.Current as DRAROVEL_Shape;
                            counter += shp.GetNumParts();
                        }
                    } finally {
                        en.Dispose();
                    }
                }
            }

            System.Array.Resize<double>(ref input, 9 * counter);
            // Byte size of the input buffer, at 8 bytes per double.
            sizin = 9 * counter * 8;

            pixLock = layerGrid.LockPixels(dEx, layerGrid.CS, true);
            try {
                ix = pixLock.Bounds.Width + 1;
                iy = pixLock.Bounds.Height + 1;

                // pixel size
                p = __Global.GisPoint((dEx1.XMax - dEx1.XMin) / ix, (dEx1.YMax - dEx1.YMin) / iy);

                // Byte size of the output buffer, at 4 bytes per float for each of the ix × iy
                // pixels.
                sizout = ix * iy * 4;

                // prepare input array
                iIndex = 0;
                factory = layerTin.Loop(dEx);
                if (factory != null) {
                    en = factory.GetEnumerator();
                    if (en != null) {
                        try {
                            while (en.MoveNext()) {
                                shp = en.Current as DRAROVEL_Shape;

                                for (int pt = 0; pt <= shp.GetNumParts() - 1; pt++) {
                                    ll = shp.GetPoint3D(pt, 0);
                                    ul = shp.GetPoint3D(pt, 1);
                                    lr = shp.GetPoint3D(pt, 2);

                                    // Column is measured from the left edge and row from the top
                                    // edge, in pixel units. Subtracting 0.5 puts pixel centres on
                                    // integer positions, so with a pixel width of 10, x = 25
                                    // becomes 2.5 − 0.5 = 2, the centre of column 2.
                                    input[iIndex] = (ll.X - dEx1.XMin) / p.X - 0.5;
                                    input[iIndex + 1] = (-ll.Y + dEx1.YMax) / p.Y - 0.5;
                                    input[iIndex + 2] = ll.Z;
                                    iIndex += 3;

                                    input[iIndex] = (ul.X - dEx1.XMin) / p.X - 0.5;
                                    input[iIndex + 1] = (-ul.Y + dEx1.YMax) / p.Y - 0.5;
                                    input[iIndex + 2] = ul.Z;
                                    iIndex += 3;

                                    input[iIndex] = (lr.X - dEx1.XMin) / p.X - 0.5;
                                    input[iIndex + 1] = (-lr.Y + dEx1.YMax) / p.Y - 0.5;
                                    input[iIndex + 2] = lr.Z;
                                    iIndex += 3;
                                }
                            }
                        } finally {
                            en.Dispose();
                        }
                    }
                }

                // The buffer is filled with NoDataValue before it is passed to the kernel; the
                // kernel only writes pixels that lie inside a triangle.
                System.Array.Resize<float>(ref output, ix * iy);

                for (int pt = 0; pt <= ix * iy - 1; pt++) {
                    output[pt] = layerGrid.NoDataValue;
                }

                // xtoy is the map distance across one pixel column divided by the map distance
                // down one row; the kernel uses it to weigh pixel steps in x against steps in y.
                p = pixLock.RasterToMap(LorlaRel.RTL.__Global.Point(pixLock.Bounds.Left, pixLock.Bounds.Top), csys_grid);

                difx = __Global.GisPoint2Point(p, pixLock.RasterToMap(LorlaRel.RTL.__Global.Point(pixLock.Bounds.Left + 1, pixLock.Bounds.Top), csys_grid));
                dify = __Global.GisPoint2Point(p, pixLock.RasterToMap(LorlaRel.RTL.__Global.Point(pixLock.Bounds.Left, pixLock.Bounds.Top + 1), csys_grid));
                xtoy = difx / dify;

                // The program object is freed in the finally block whether loading, execution or
                // reading back fails.
                program_tin2grid = new LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLProgram();
                try {
                    if (!program_tin2grid.LoadFromString(kernel, "tin2grid")) {
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_OPENCL_LOAD), "", program_tin2grid.ErrorCode);
                    }

                    program_tin2grid.WorkDimension = 1;
                    // One-dimensional launch with one work item per triangle, matching the 9 × id
                    // offset used in the kernel.
                    program_tin2grid[0] = (uint)counter;

                    // Argument order and sizes must match the kernel signature: input doubles,
                    // output floats, exponent as 8 bytes, row width as 4 bytes and xtoy as 8
                    // bytes. The row width siz = ix is what makes output[iy*siz+ix] a row-major
                    // index.
                    program_tin2grid.SetArgument(0, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.ReadOnly, sizin, input);
                    program_tin2grid.SetArgument(1, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag.WriteOnly, sizout, output);
                    program_tin2grid.SetArgument(2, 8, FExponent);
                    program_tin2grid.SetArgument(3, 4, ix);
                    program_tin2grid.SetArgument(4, 8, xtoy);

                    if (!program_tin2grid.Execute()) {
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_OPENCL_EXECUTION), "", program_tin2grid.ErrorCode);
                    }

                    program_tin2grid.ReadBuffer(1, sizout, output);
                } finally {
                    object programObj = program_tin2grid;
                    LorlaRel.RTL.__Global.FreeObject(ref programObj);
                }

                // Copies the flat buffer back row by row from Top to Bottom and Left to Right, the
                // same row-major order the kernel used. NoData entries are written back but left
                // out of the min/max range.
                iIndex = -1;
                for (int y = pixLock.Bounds.Top; y <= pixLock.Bounds.Bottom; y++) {
                    for (int x = pixLock.Bounds.Left; x <= pixLock.Bounds.Right; x++) {
                        iIndex++;

                        dZ = output[iIndex];
                        pixLock.Grid[y][x] = dZ;
                        if (dZ != layerGrid.NoDataValue) {
                            pMin = LorlaRel.RTL.__Global.Min(dZ, pMin);
                            pMax = LorlaRel.RTL.__Global.Max(dZ, pMax);
                        }
                    }
                }
            } finally {
                layerGrid.UnlockPixels(ref pixLock);
            }

            // indicate max and min values of the raster
            layerGrid.MinHeight = pMin;
            layerGrid.MaxHeight = pMax;

            return true;
        }

        /// <summary>
        ///   Destroys an instance and all its children.
        /// </summary>
        protected internal override void doDestroy() {
            // FreeObject takes the manager through an object reference, and the result is written
            // back to the field so that it no longer refers to the freed manager.
            object mgr = FEventsMgr;
            LorlaRel.RTL.__Global.FreeObject(ref mgr);
            FEventsMgr = (DRAROVEL_BusyEventManager)mgr;
            base.doDestroy();
        }

        /// <summary>
        ///   Create Tin to grid converter
        /// </summary>
        public DRAROVEL_TinToGrid() {
            FExponent = 2d;
            FEventsMgr = new DRAROVEL_BusyEventManager(this);
        }

        /// <summary>
        ///    Generate grid.
        /// </summary>
        /// <param name="_src">input TIN</param>
        /// <param name="_dst">output GRID</param>
        /// <returns>True if operation carried out successfully</returns>
        public bool Generate(DRAROVEL_LayerVector _src, DRAROVEL_LayerPixel _dst) {
            // Stores the layers in the properties, so a later call to the parameterless Generate
            // reuses them.
            SourceLayer = _src;
            OutputLayer = _dst;
            bool result = Generate();
            return result;
        }

        /// <summary>
        ///   Generate grid.
        /// </summary>
        /// <returns>
        ///   True if operation carried out successfully
        /// </returns>
        public bool Generate() {
            bool result;
            // The GPU path is used only when the OpenCL engine is both available and enabled;
            // otherwise the CPU path runs.
            if (LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Available && LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Enabled) {
                result = generateOCL();
            } else {
                result = generateCPU();
            }
            return result;
        }

        /// <summary>
        ///   Exponent used in interpolation function.
        /// </summary>
        public double Exponent {
            get {
                return fget_Exponent();
            }
            set {
                fset_Exponent(value);
            }
        }

        /// <summary>
        ///   Input TIN.
        /// </summary>
        public DRAROVEL_LayerVector SourceLayer {
            get {
                return FSource;
            }
            set {
                FSource = value;
            }
        }

        /// <summary>
        ///   Output GRID.
        /// </summary>
        public DRAROVEL_LayerPixel OutputLayer {
            get {
                return FOutput;
            }
            set {
                FOutput = value;
            }
        }

        /// <summary>
        ///   Occurs during busy state.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent {
            add {
                fadd_BusyEvent(value);
            }
            remove {
                fremove_BusyEvent(value);
            }
        }

        /// <summary>
        /// Plain squared planar distance, with no square root; the IDW code turns it into a power
        /// of the distance itself.
        /// </summary>
        internal static double distsqr(ref TriangleData _tri, DRAROVEL_Point _p0, DRAROVEL_Point _p1) {
            double result = LorlaRel.RTL.__Global.Sqr(_p0.X - _p1.X) + LorlaRel.RTL.__Global.Sqr(_p0.Y - _p1.Y);
            return result;
        }

        /// <summary>
        /// Computes barycentric coordinates of pt relative to p0: u is the share of edge p0→p1 and
        /// v the share of edge p0→p2, both found by dividing cross products by d12. For p0 = (0,0),
        /// p1 = (2,0), p2 = (0,2) and pt = (1,0.5), d12 = 4, u = 0.5 and v = 0.25. Their sum of
        /// 0.75 is at most 1, so the point is inside. Points on an edge count as inside.
        /// </summary>
        internal static bool is3(ref TriangleData _tri) {
            _tri.vp = __Global.GisPoint(_tri.pt.X - _tri.p0.X, _tri.pt.Y - _tri.p0.Y);
            _tri.v1 = __Global.GisPoint(_tri.p1.X - _tri.p0.X, _tri.p1.Y - _tri.p0.Y);
            _tri.v2 = __Global.GisPoint(_tri.p2.X - _tri.p0.X, _tri.p2.Y - _tri.p0.Y);
            _tri.d12 = _tri.v1.X * _tri.v2.Y - _tri.v1.Y * _tri.v2.X;
            _tri.u = _tri.vp.X * _tri.v2.Y - _tri.vp.Y * _tri.v2.X;
            _tri.v = _tri.vp.X * _tri.v1.Y - _tri.vp.Y * _tri.v1.X;
            _tri.u = _tri.u / _tri.d12;
            _tri.v = -_tri.v / _tri.d12;

            bool result = _tri.u >= 0d && _tri.v >= 0d && _tri.u + _tri.v <= 1d;
            return result;
        }

        internal static double distsqr(DRAROVEL_Point _p0, DRAROVEL_Point _p1) {
            double result = LorlaRel.RTL.__Global.Sqr(_p0.X - _p1.X) + LorlaRel.RTL.__Global.Sqr(_p0.Y - _p1.Y);
            return result;
        }

        /// <summary>
        /// Working data passed by reference: the caller sets p0, p1, p2 once per triangle and pt
        /// once per pixel, and is3 stores its intermediate vectors and the u and v coordinates
        /// here.
        /// </summary>
        internal struct TriangleData {
            public DRAROVEL_Point vp;
            public DRAROVEL_Point pt;
            public DRAROVEL_Point3D p0;
            public DRAROVEL_Point v1;
            public DRAROVEL_Point3D p1;
            public DRAROVEL_Point v2;
            public DRAROVEL_Point3D p2;
            public double d12;
            public double u;
            public double v;
        }
    }
}
