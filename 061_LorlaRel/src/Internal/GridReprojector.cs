/*
 * Resamples a layer's float grid into an output raster laid out in another coordinate system,
 * possibly rotated or clipped by a polygon. ReprojectGrid first calls PrepareExtents, which stores
 * in fields the source extent to read, the grid size, the tile layout and an optional contour
 * mask. It then reads the source grid and walks tiles. PrepareTile projects each tile's corners,
 * ChooseTriangles splits the projected quad, and BuildTransforms builds one 2x2 affine map per
 * triangle. MapToInput maps each covered output cell back, and bilinear weighting of four source
 * cells fills it. PrepareExtents must precede every tile, and PrepareTile must precede MapToInput.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;
    using System;
    using System.Drawing;

/// <summary>
/// Renders a layer grid reprojected into the output coordinate system.
/// </summary>
internal partial class GridReprojector
{
    /// <summary>
    /// Tolerance used by ChooseTriangles. After corners were moved, both triangle areas must exceed
    /// it, and a compactness ratio within it of 1 counts as perfectly balanced.
    /// </summary>
    private const double EPS = 1e-12;

    /// <summary>
    /// Tells whether a projected point keeps the side it had in input space relative to the
    /// vertical line X = 0. The input test uses the line through (0,0) and (0,1); the output test
    /// uses the line through the projections of those two points. ChooseTriangles and AdjustCorner
    /// use it to find tile corners that the projection carried across that line.
    /// </summary>
    internal bool IsSameSide(
        DRAROVEL_Point inputPoint,
        DRAROVEL_Point projPoint
       )
    {
        double A;
        double B;
        DRAROVEL_Point P0;
        DRAROVEL_Point P1;
        DRAROVEL_Point Q1;
        DRAROVEL_Point Q2;
        bool result;

        // With P0 = (0,0) and P1 = (0,1) the cross product A below reduces to -inputPoint.X, so
        // only the sign of the input X decides the input side.
        P0 = __Global.GisPoint(0, 0);
        P1 = __Global.GisPoint(0, 1);

        // ProjectPoint clears and sets ProjectionFailed on every call, so after this method the
        // flag reflects the projection of P1, not any point of the caller.
        Q1  = ProjectPoint(P0);
        Q2  = ProjectPoint(P1);
        // A and B are 2D cross products of (line direction) x (point - line start); their sign
        // tells on which side of the directed line the point lies. Example: inputPoint (5, 2)
        // gives A = 0*2 - 5*1 = -5.
        A   = (P1.X - P0.X) * (inputPoint.Y - P0.Y) - (inputPoint.X - P0.X) * (P1.Y - P0.Y);
        B   = (Q2.X - Q1.X) * (projPoint.Y - Q1.Y) - (projPoint.X - Q1.X) * (Q2.Y - Q1.Y);

        // True when both signs agree, e.g. A = -5 with B = -0.3. A = -5 with B = 2 means the
        // projection moved the point to the other side.
        if (RTL.__Global.Sign(A) == RTL.__Global.Sign(B))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }


    /// <summary>
    /// Splits the projected tile quad into two triangles and fills firstTriangle and secondTriangle
    /// with corner indices. The corners come in the order ReprojectGrid builds them: lower-left,
    /// upper-left, upper-right, lower-right. Both triangles share their first two entries, the
    /// chosen diagonal, and differ in the third. Returns false when no usable split exists, and
    /// PrepareTile then skips the tile. It may move entries of projPoints through AdjustCorner, so
    /// projPoints must already hold this tile's projected corners.
    /// </summary>
    internal bool ChooseTriangles(
    )
    {
        int PointIndex;
        double TriA;
        double TriC;
        double RatioBD;
        double CompRatio;
        double A;
        double B;
        int WorstNorm;
        bool retResult;
        bool[] sameSide;
        int DivCtr;
        double dA;

        // One flag per corner; they stay false unless the mixed-sign branch computes them.
        sameSide = new bool[4];
        retResult = true;

        sameSide[0] = false;
        sameSide[1] = false;
        sameSide[2] = false;
        sameSide[3] = false;

        // TriA is twice the area of triangle 0-1-2, negated so that the clockwise corner order of
        // an unflipped tile gives a positive value. Example: corners (0,0), (0,2), (3,2) give
        // cross = 0*2 - 3*2 = -6, so TriA = 6.
        dA = (projPoints[1].X - projPoints[0].X) * (projPoints[2].Y - projPoints[0].Y) - (projPoints[2].X - projPoints[0].X) * (projPoints[1].Y - projPoints[0].Y);
        TriA = -dA;

        // TriC is the same measure for triangle 2-3-0, the other half of the split along diagonal
        // 0-2.
        dA = (projPoints[3].X - projPoints[2].X) * (projPoints[0].Y - projPoints[2].Y) - (projPoints[0].X - projPoints[2].X) * (projPoints[3].Y - projPoints[2].Y);
        TriC = -dA;

        // Both halves are positive, so the quad keeps its orientation. CompRatio is the smaller
        // area over the larger: 1 for equal halves, near 0 for a sliver. For example, TriA = 6 and
        // TriC = 2 give 0.333.
        if ((TriA > 0) && (TriC > 0))
        {
            if (TriA >= TriC)
            {
                CompRatio = TriC / TriA;
            }
            else
            {
                CompRatio = TriA / TriC;
            }

            WorstNorm = 0;
        }
        else if ((TriA < 0) && (TriC < 0))
        {
            // With both values negative, the one with the larger magnitude is the smaller number,
            // so dividing by it still yields a ratio between 0 and 1. For example, TriA = -6 and
            // TriC = -2 give 0.333.
            if (TriA <= TriC)
            {
                CompRatio = TriC / TriA;
            }
            else
            {
                CompRatio = TriA / TriC;
            }

            // Both halves negative means the projection mirrored the quad. Case 3 keeps diagonal
            // 0-2 but swaps which triangle gets which third corner.
            WorstNorm = 3;
        }
        else
        {
            // Mixed signs mean the quad folded over itself. DivCtr counts the corners whose
            // projection stays on the same side of the projected X = 0 line as their input point.
            DivCtr = 0;

            for (PointIndex = 0; PointIndex <= 3; PointIndex++)
            {
                sameSide[PointIndex] = IsSameSide(inputPoints[PointIndex], projPoints[PointIndex]);

                if (sameSide[PointIndex])
                {
                    DivCtr++;
                }
            }

            // With no corner on its original side there is nothing to pull the others toward, so
            // the tile is rejected.
            if (DivCtr == 0)
            {
                retResult = false;

                return retResult;
            }

            // Each corner that changed side is walked toward a corner that did not. It tries one
            // adjacent corner first, then the other adjacent one, then the opposite corner; corner
            // 0, for example, prefers 3, then 1, then 2. Because at least one corner kept its
            // side, the last choice is always one that did. The flags are not refreshed between
            // corners.
            if (!sameSide[0])
            {
                if (sameSide[3])
                {
                    AdjustCorner(0, 3);
                }
                else if (sameSide[1])
                {
                    AdjustCorner(0, 1);
                }
                else
                {
                    AdjustCorner(0, 2);
                }
            }

            if (!sameSide[1])
            {
                if (sameSide[2])
                {
                    AdjustCorner(1, 2);
                }
                else if (sameSide[0])
                {
                    AdjustCorner(1, 0);
                }
                else
                {
                    AdjustCorner(1, 3);
                }
            }

            if (!sameSide[2])
            {
                if (sameSide[1])
                {
                    AdjustCorner(2, 1);
                }
                else if (sameSide[3])
                {
                    AdjustCorner(2, 3);
                }
                else
                {
                    AdjustCorner(2, 0);
                }
            }

            if (!sameSide[3])
            {
                if (sameSide[0])
                {
                    AdjustCorner(3, 0);
                }
                else if (sameSide[2])
                {
                    AdjustCorner(3, 2);
                }
                else
                {
                    AdjustCorner(3, 1);
                }
            }

            // Areas are recomputed because AdjustCorner may have replaced projected corners.
            dA = (projPoints[1].X - projPoints[0].X) * (projPoints[2].Y - projPoints[0].Y) - (projPoints[2].X - projPoints[0].X) * (projPoints[1].Y - projPoints[0].Y);
            TriA = -dA;

            dA = (projPoints[3].X - projPoints[2].X) * (projPoints[0].Y - projPoints[2].Y) - (projPoints[0].X - projPoints[2].X) * (projPoints[3].Y - projPoints[2].Y);
            TriC = -dA;

            // After adjustment both halves must be clearly positive. Otherwise CompRatio becomes
            // -1, which forces the check of the other diagonal below and makes that diagonal win
            // whenever both of its halves are positive.
            if ((TriA > EPS) && (TriC > EPS))
            {
                if (TriA >= TriC)
                {
                    CompRatio = TriC / TriA;
                }
                else
                {
                    CompRatio = TriA / TriC;
                }
            }
            else
            {
                CompRatio = -1;
            }

            WorstNorm = 0;
        }

        // Unless the 0-2 split is already balanced to within EPS, the 1-3 split is tried: A is
        // triangle 1-2-3 and B is triangle 3-0-1, measured the same way. If either is not positive
        // the tile is rejected; otherwise the diagonal with the larger area ratio wins. Example:
        // CompRatio 0.333 with A = 4 and B = 4 gives RatioBD = 1, so WorstNorm becomes 1.
        if ((1 - CompRatio) > EPS)
        {
            dA = (projPoints[2].X - projPoints[1].X) * (projPoints[3].Y - projPoints[1].Y) - (projPoints[3].X - projPoints[1].X) * (projPoints[2].Y - projPoints[1].Y);
            A = -dA;

            dA = (projPoints[0].X - projPoints[3].X) * (projPoints[1].Y - projPoints[3].Y) - (projPoints[1].X - projPoints[3].X) * (projPoints[0].Y - projPoints[3].Y);
            B = -dA;

            if ((A > 0) && (B > 0))
            {
                if (A >= B)
                {
                    RatioBD = B / A;
                }
                else
                {
                    RatioBD = A / B;
                }
            }
            else
            {
                retResult = false;

                return retResult;
            }

            if (CompRatio < RatioBD)
            {
                WorstNorm = 1;
            }
        }

        // In each table, entries 0 and 1 are the diagonal endpoints that BuildTransforms uses as
        // origin and reference point, and entry 2 is the remaining corner. In every case
        // secondTriangle runs counter-clockwise and firstTriangle clockwise (Y up) in projected
        // space, which is the orientation the inside tests in MapToInput expect.
        switch (WorstNorm)
        {
            case 0:
                firstTriangle[0] = 0;
                firstTriangle[1] = 2;
                firstTriangle[2] = 3;
                secondTriangle[0] = 0;
                secondTriangle[1] = 2;
                secondTriangle[2] = 1;
                break;
            case 1:
                firstTriangle[0] = 1;
                firstTriangle[1] = 3;
                firstTriangle[2] = 0;
                secondTriangle[0] = 1;
                secondTriangle[1] = 3;
                secondTriangle[2] = 2;
                break;
            case 3:
                firstTriangle[0] = 0;
                firstTriangle[1] = 2;
                firstTriangle[2] = 1;
                secondTriangle[0] = 0;
                secondTriangle[1] = 2;
                secondTriangle[2] = 3;
                break;
            default:
                break;
        }

        return retResult;
    }

    /// <summary>
    /// Builds firstMatrix and secondMatrix. Each is a 2x2 linear map from offsets relative to
    /// projOrigin, in projected tile units, to offsets relative to inputOrigin, in input grid
    /// units. The shared diagonal (triangle entries 0 and 1) is first aligned with the X axis in
    /// both spaces; BuildMatrix then adds a per-triangle Y scale and shear so the third corner
    /// lands exactly. Must run after ChooseTriangles and after PrepareTile has normalized both
    /// corner sets.
    /// </summary>
    internal void BuildTransforms(

    )
    {
        TransformContext init;
        DRAROVEL_Point wpt1;
        DRAROVEL_Point wpt2;
        double fi1;
        double fi2;
        TransformContext context;

        // context is a working copy of a fresh struct. It is passed by ref to Angle and
        // BuildMatrix, so the sines, cosines and xin0/xtr0 stored here are what BuildMatrix reads.
        init = new TransformContext();
        context = init;
        context.owner = this;

        context.rottr = new double[2, 2];

        context.rotin = new double[2, 2];

        context.wm = new double[2, 2];

        context.scale_tr_in = new double[2, 2];

        context.shear = new double[2, 2];

        // Both origins are corner firstTriangle[0]; wpt1 and wpt2 are the diagonal vectors in
        // input and projected space.
        inputOrigin = inputPoints[firstTriangle[0]];
        wpt1.X = inputPoints[firstTriangle[1]].X - inputOrigin.X;
        wpt1.Y = inputPoints[firstTriangle[1]].Y - inputOrigin.Y;
        projOrigin = projPoints[firstTriangle[0]];
        wpt2.X = projPoints[firstTriangle[1]].X - projOrigin.X;
        wpt2.Y = projPoints[firstTriangle[1]].Y - projOrigin.Y;

        // fi1 and fi2 are the diagonal directions in [0, 2*pi); for example, a projected diagonal
        // (1, 1) gives fi2 = pi/4.
        fi1 = Angle(ref context, wpt1);
        fi2 = Angle(ref context, wpt2);

        RTL.__Global.SinCos(fi2, ref context.sintr, ref context.costr);

        // rottr rotates a projected vector by -fi2, turning the projected diagonal onto the +X
        // axis.
        context.rottr[0, 0] = context.costr;
        context.rottr[0, 1] = context.sintr;
        context.rottr[1, 0] = -context.sintr;
        context.rottr[1, 1] = context.costr;

        context.sinin = RTL.__Global.Sin(fi1);

        context.cosin = RTL.__Global.Cos(fi1);

        // rotin rotates by +fi1. BuildMatrix applies it last, carrying a vector from the
        // diagonal-aligned frame back into input orientation.
        context.rotin[0, 0] = context.cosin;
        context.rotin[0, 1] = -context.sinin;
        context.rotin[1, 0] = context.sinin;
        context.rotin[1, 1] = context.cosin;

        // The diagonal vectors are stored in the context again because the xin0 and xtr0 step
        // below reads them from there.
        context.wpt1 = inputPoints[firstTriangle[1]];
        context.wpt1.X = context.wpt1.X - inputOrigin.X;
        context.wpt1.Y = context.wpt1.Y - inputOrigin.Y;
        context.wpt2 = projPoints[firstTriangle[1]];
        context.wpt2.X = context.wpt2.X - projOrigin.X;
        context.wpt2.Y = context.wpt2.Y - projOrigin.Y;

        // Rotating each diagonal onto its own direction gives its length, so xin0 and xtr0 are the
        // input and projected diagonal lengths. Example: input (3,4) and projected (6,8) give 5
        // and 10, so scaleRatioX = 0.5 input units per projected unit along the diagonal.
        context.xin0 = context.wpt1.X * context.cosin+context.wpt1.Y * context.sinin;
        context.xtr0 = context.wpt2.X * context.costr+context.wpt2.Y * context.sintr;

        scaleRatioX = context.xin0 / context.xtr0;

        // Each matrix is fitted to the third corner of its triangle. The forward flag only selects
        // which owner fields receive the Y scale and shear.
        firstMatrix = BuildMatrix(ref context, firstTriangle[2], true);

        secondMatrix = BuildMatrix(ref context, secondTriangle[2], false);
    }

    /// <summary>
    /// Sets up one tile. It rejects the tile if any corner projection fails, no triangle split
    /// works, the tile misses the output extent or its cell range is degenerate. Otherwise it fills
    /// the row and column range, normalizes the corners and builds the two matrices. Returns true
    /// only when MapToInput may be used for this tile.
    /// </summary>
    internal bool PrepareTile(
        DRAROVEL_Point[] aGDIPoints
       )
    {
        bool retResult;
        int PointIndex;
        double ProjMinX;
        double ProjMaxX;
        double ProjMinY;
        double ProjMaxY;

        // inputPoints now refers to the caller's array, so the normalization further down rewrites
        // the caller's corner values; ReprojectGrid refills them for every tile.
        inputPoints = aGDIPoints;

        retResult = false;

        // ProjectPoint clears and sets ProjectionFailed on each call, so the flag has to be
        // checked after each corner, before the next projection overwrites it.
        projPoints[0] = ProjectPoint(inputPoints[0]);
        if (ProjectionFailed)
        {
            return retResult;
        }

        projPoints[1] = ProjectPoint(inputPoints[1]);
        if (ProjectionFailed)
        {
            return retResult;
        }

        projPoints[2] = ProjectPoint(inputPoints[2]);
        if (ProjectionFailed)
        {
            return retResult;
        }

        projPoints[3] = ProjectPoint(inputPoints[3]);
        if (ProjectionFailed)
        {
            return retResult;
        }

        if (!ChooseTriangles())
        {
            return retResult;
        }

        // Bounding box of the four projected corners in output coordinates, taken after
        // ChooseTriangles may have moved some of them.
        ProjMinX = projPoints[0].X;
        ProjMaxX = projPoints[0].X;
        ProjMinY = projPoints[0].Y;
        ProjMaxY = projPoints[0].Y;

        for (PointIndex = 1; PointIndex <= 3; PointIndex++)
        {
            if (ProjMinX > projPoints[PointIndex].X)
            {
                ProjMinX = projPoints[PointIndex].X;
            }
            else if (ProjMaxX < projPoints[PointIndex].X)
            {
                ProjMaxX = projPoints[PointIndex].X;
            }

            if (ProjMinY > projPoints[PointIndex].Y)
            {
                ProjMinY = projPoints[PointIndex].Y;
            }
            else if (ProjMaxY < projPoints[PointIndex].Y)
            {
                ProjMaxY = projPoints[PointIndex].Y;
            }
        }

        // The tile is skipped when its box lies wholly outside outputExtent; a box that only
        // touches an edge is skipped too.
        if ((ProjMinX >= outputExtent.XMax) || (ProjMinY >= outputExtent.YMax) || (ProjMaxX <= outputExtent.XMin) || (ProjMaxY <= outputExtent.YMin))
        {
            return retResult;
        }

        // Rows are counted upward from outputOriginY in output cells, rounding each Y to a cell
        // index before subtracting, then clamped to 0..maxRow. Example: outputCellY = 2,
        // outputOriginY = 101 and ProjMinY = 121 give 60 - 50 = 10.
        firstRow = (int)( RTL.__Global.RoundS((ProjMinY) / outputCellY - .5) - RTL.__Global.RoundS(outputOriginY / outputCellY - .5));
        if (firstRow < 0)
        {
            firstRow = 0;
        }
        else if (firstRow > maxRow)
        {
            firstRow = maxRow;
        }

        // lastRow uses the same origin but drops the half-cell shift from both terms before
        // clamping to 0..maxRow.
        lastRow = (int)(RTL.__Global.RoundS(ProjMaxY / outputCellY) - RTL.__Global.RoundS(outputOriginY / outputCellY));
        if (lastRow < 0)
        {
            lastRow = 0;
        }
        else if (lastRow > maxRow)
        {
            lastRow = maxRow;
        }

        // Columns are measured from outputOriginX. For example, outputOriginX = 100, outputCellX =
        // 2, ProjMinX = 110 and ProjMaxX = 120 give columns 5 to 10.
        firstColumn = (int)RTL.__Global.RoundS((ProjMinX - outputOriginX) / outputCellX);
        if (firstColumn < 0)
        {
            firstColumn = 0;
        }
        else if (firstColumn > maxColumn)
        {
            firstColumn = maxColumn;
        }

        lastColumn = (int)RTL.__Global.RoundS((ProjMaxX - outputOriginX) / outputCellX);
        if (lastColumn < 0)
        {
            lastColumn = 0;
        }
        else if (lastColumn > maxColumn)
        {
            lastColumn = maxColumn;
        }

        // tileCellX is the projected width per spanned output column, so one tile-local unit is
        // about one output column; with columns 5..10 and width 10 it is 10 / 6 = 1.667. A
        // reversed range still counts its columns.
        if (lastColumn < firstColumn)
        {
            tileCellX = (ProjMaxX - ProjMinX) / (firstColumn - lastColumn + 1);
        }
        else
        {
            tileCellX = (ProjMaxX - ProjMinX) / (lastColumn - firstColumn + 1);
        }

        if (lastRow < firstRow)
        {
            tileCellY = (ProjMaxY - ProjMinY) / (firstRow - lastRow + 1);
        }
        else
        {
            tileCellY = (ProjMaxY - ProjMinY) / (lastRow - firstRow + 1);
        }

        // Tiles narrower or flatter than 1e-7 per cell are skipped, which also keeps the
        // normalizing division below away from zero.
        if (tileCellX < 0.0000001)
        {
            return retResult;
        }

        if (tileCellY < 0.0000001)
        {
            return retResult;
        }

        // Input corners become fractional input-grid cell positions measured from the lower-left
        // corner of inputExtent, using the cell size set by PrepareExtents. MapToInput results
        // come out in the same units.
        for (PointIndex = 0; PointIndex <= 3; PointIndex++)
        {
            inputPoints[PointIndex].X = (inputPoints[PointIndex].X - inputExtent.XMin) / inputCellX;
            inputPoints[PointIndex].Y = (inputPoints[PointIndex].Y - inputExtent.YMin) / inputCellY;
        }

        // Projected corners become tile-local units measured from the box's lower-left corner.
        // These match the (CellX - firstColumn, CellY - firstRow) points that ReprojectGrid passes
        // to MapToInput.
        for (PointIndex = 0; PointIndex <= 3; PointIndex++)
        {
            projPoints[PointIndex].X = (projPoints[PointIndex].X - ProjMinX) / tileCellX;
            projPoints[PointIndex].Y = (projPoints[PointIndex].Y - ProjMinY) / tileCellY;
        }

        retResult = true;

        // The transforms are built last because they read the normalized corners.
        BuildTransforms();

        return retResult;
    }


    /// <summary>
    /// Derives everything the tile loop needs from the requested output extent and pixel size. That
    /// covers the input extent to read (unprojected, clipped, fitted and aligned), the output cell
    /// size and origin, sourceRect in layer bitmap pixels, the grid size, the tile layout, the
    /// offsets and the optional contour mask. Early returns leave gridWidth and gridHeight as they
    /// were, except the bitmap-miss case, which zeroes them. actWidth and actHeight are set to 0
    /// only when the cutting polygon does not meet the output.
    /// </summary>
    internal void PrepareExtents(
        DRAROVEL_Extent inImageExtent,
        ref int actWidth,
        ref int actHeight
       )
    {
        ExtentContext context;
        double AccurResX;
        double AccurResY;
        double ResX;
        double ResY;
        double ProjRectW;
        double ProjRectH;
        double actExtW;
        double actExtH;
        DRAROVEL_Extent inWin;
        DRAROVEL_Extent inWinRot;
        bool redefInput;
        DRAROVEL_Extent rotatedExtent;
        bool CalcInt;
        DRAROVEL_CSCoordinateSystem inCS;
        DRAROVEL_CSProjectedCoordinateSystem pcs;
        double ProjCenterMeridian;
        DRAROVEL_Extent projInWin;
        DRAROVEL_Extent projInWinMod;
        bool fitted;
        int PointIndex;

        context = new ExtentContext();
        context.owner = this;

        context._inImageExtent = inImageExtent;

        context.lextent = layer.FExtent;

        // A layer extent with zero width or height, or a non-positive output size, ends the method
        // before any field is touched.
        if ((__Global.GisIsSameValue(context.lextent.YMax, context.lextent.YMin)) || (__Global.GisIsSameValue(context.lextent.XMax, context.lextent.XMin)))
        {
            return;
        }

        if ((actHeight <= 0) || (actWidth <= 0))
        {
            return;
        }

        // projInWin keeps the projected but unrotated layer extent; rotatedExtent also gets the
        // viewer rotation when the layer draws for a viewer.
        rotatedExtent = ProjectExtent(layer.FExtent);
        projInWin = rotatedExtent;

        if (layer.forViewer)
        {
            rotatedExtent = layer.Viewer.Ref.RotatedExtent(rotatedExtent);
        }


        // CalcInt selects the inverse path. When any projection, rotation or transform applies,
        // the input extent is found by unprojecting the output window instead of being taken as
        // is.
        CalcInt = (layer.projectionNeed()) || (baseRotation) || (layer.activeTransform) || (internalRotation);
        redefInput = layer.rotationNeed();

        // Layer cell sizes; the Y value is negated before use.
        actExtH = -layer.scaleY;

        actExtW = layer.scaleX;

        outputExtent = context._inImageExtent;

        // ResX and ResY are output units per output pixel; AccurResX and AccurResY are layer units
        // per source bitmap pixel.
        ResX = (outputExtent.XMax - outputExtent.XMin) / actWidth;

        ResY = (outputExtent.YMax - outputExtent.YMin) / actHeight;

        AccurResY = (layer.FExtent.YMax - layer.FExtent.YMin) / layer.BitHeight;

        AccurResX = (layer.FExtent.XMax - layer.FExtent.XMin) / layer.BitWidth;

        // inWin is the output window in unrotated terms. With rotation it is unrotated through the
        // viewer and clipped to the projected layer extent.
        if (!redefInput)
        {
            inWin = outputExtent;
        }
        else
        {
            inWin = layer.Viewer.Ref.UnrotatedExtent(outputExtent);
            inWin = __Global.GisCommonExtent(inWin, projInWin);
        }

        // Provisional tile counts of one tile per 10 columns and 3 rows of output pixels, e.g. 800
        // x 600 gives 80 x 200. They are recomputed from the grid size further down.
        tilesX = (int)RTL.__Global.RoundS(((double)(actWidth) * 1 / 10));

        tilesY = (int)RTL.__Global.RoundS(((double)(actHeight) * 1 / 3));

        if (CalcInt)
        {
            inputExtent = UnprojectExtent(inWin);

            // An unprojected extent with any coordinate above 1e38, or with an inverted X range,
            // ends the method.
            if ((inputExtent.XMin > 1e38) || (inputExtent.YMin > 1e38) || (inputExtent.XMax > 1e38) || (inputExtent.YMax > 1e38))
            {
                return;
            }

            if (inputExtent.XMin > inputExtent.XMax)
            {
                return;
            }

            inCS = layer.outCS;

            // The X clamp applies when the output system is projected with a non-zero, non-NaN
            // central meridian and the layer's X range lies within +-189. The meridian is
            // converted from radians to degrees and the input X range is clamped to 180 on either
            // side of it. Example: a meridian of pi/2 gives 90, so X is limited to -90..270.
            ProjCenterMeridian = 0;
            if (inCS is DRAROVEL_CSProjectedCoordinateSystem)
            {
                pcs = inCS as DRAROVEL_CSProjectedCoordinateSystem;
                if (!RTL.__Global.IsNan(pcs.Projection.CentralMeridian))
                {
                    if ((pcs.Projection.CentralMeridian != 0) && (RTL.__Global.Abs(context.lextent.XMin) <= 189) && (RTL.__Global.Abs(context.lextent.XMax) <= 189))
                    {
                        ProjCenterMeridian = pcs.Projection.CentralMeridian * 180 / 3.141592653589793;
                    }
                }
            }

            if (ProjCenterMeridian != 0)
            {
                if (inputExtent.XMin < ProjCenterMeridian - 180)
                {
                    inputExtent.XMin = ProjCenterMeridian - 180;
                }

                if (inputExtent.XMax > ProjCenterMeridian + 180)
                {
                    inputExtent.XMax = ProjCenterMeridian + 180;
                }
            }

            // The input extent never reaches beyond the layer extent.
            inputExtent = __Global.GisCommonExtent(context.lextent, inputExtent);

            // FitExtent widens inputExtent until its projection covers the requested image extent
            // and then pads it. At most 10 passes run, and the result is clipped to the layer
            // again.
            if (layer.activeTransform)
            {
                int i = 0;
                do
                {
                    fitted = FitExtent(ref context);
                    ++i;
                    if (i >= 10)
                    {
                        break;
                    }
                } while (!(fitted));

                inputExtent = __Global.GisCommonExtent(context.lextent, inputExtent);
            }
        }
        else
        {
            inputExtent = inWin;
        }

        // AlignExtent snaps the input extent to steps of 10 x 3 source pixels, the same
        // proportions the tiles get later.
        AlignExtent(ref context);

        // Output cell size in output units per pixel. The origin set next is overwritten once
        // inWinRot is known.
        outputCellX = (outputExtent.XMax - outputExtent.XMin) / actWidth;

        outputCellY = (outputExtent.YMax - outputExtent.YMin) / actHeight;

        outputOriginX = outputExtent.XMin;
        outputOriginY = outputExtent.YMin;

        rowOffset = 0;

        // projInWinMod is the projected footprint of the final input extent, limited to the
        // projected layer extent; inWinRot is that footprint in the rotated output frame.
        if (CalcInt)
        {
            projInWinMod = ProjectExtent(inputExtent);
            projInWinMod = __Global.GisCommonExtent(projInWinMod, projInWin);
        }
        else
        {
            projInWinMod = inputExtent;
        }

        if (redefInput)
        {
            inWinRot = layer.Viewer.Ref.RotatedExtent(projInWinMod);
            inWinRot = __Global.GisCommonExtent(inWinRot, rotatedExtent);
        }
        else
        {
            inWinRot = projInWinMod;
        }

        // PrepareTile counts output rows and columns from this rotated footprint's lower-left
        // corner. columnOffset and rowOffset later translate them into pixel positions in the
        // output.
        outputOriginX = inWinRot.XMin;
        outputOriginY = inWinRot.YMin;

        // Here inputCellX and inputCellY are bitmap pixels per layer unit; further down they are
        // redefined as layer units per grid cell.
        inputCellY = (layer.BitHeight) / (context.lextent.YMax - context.lextent.YMin);
        inputCellX = (layer.BitWidth) / (context.lextent.XMax - context.lextent.XMin);

        // sourceRect is the input extent in layer bitmap pixels, with Y counted down from the
        // layer's top. Example: layer XMin 0, input X 10..50 and 2 pixels per unit give a left
        // edge of 20 and a right edge of 100 - 1 = 99.
        sourceRect = RTL.__Global.Rect(

            (int)RTL.__Global.TruncS((inputExtent.XMin - context.lextent.XMin) * inputCellX),
            (int)RTL.__Global.TruncS((context.lextent.YMax - inputExtent.YMax) * inputCellY),
            (int)(RTL.__Global.RoundS((inputExtent.XMax - context.lextent.XMin) * inputCellX) - 1),
            (int)(RTL.__Global.RoundS((context.lextent.YMax - inputExtent.YMin) * inputCellY) - 1)
           );

        // An input extent that misses the bitmap yields an empty grid, which makes ReprojectGrid
        // return at once.
        if ((sourceRect.Left >= layer.BitWidth) || (sourceRect.Right <= 0) ||
            (sourceRect.Top >= layer.BitHeight) || (sourceRect.Bottom < 0)
           )
        {
            gridWidth = 0;
            gridHeight = 0;
            return;
        }

        // ProjRectW and ProjRectH are the layer-unit size of one grid cell. For a viewer they come
        // from the source and output resolutions and the layer scale; otherwise they are the layer
        // scale itself.
        if (layer.forViewer)
        {
            ProjRectW = (AccurResX) * ResX / actExtW;
            ProjRectH = (AccurResY) * ResY / actExtH;
        }
        else
        {
            ProjRectW = actExtW;
            ProjRectH = actExtH;
        }

        // The grid size is the input extent divided by that cell size.
        gridWidth = (int)RTL.__Global.RoundS((inputExtent.XMax - inputExtent.XMin) / ProjRectW);
        gridHeight = (int)RTL.__Global.RoundS((inputExtent.YMax - inputExtent.YMin) / ProjRectH);

        // A non-positive size falls back to the output size. A grid more than twice the output in
        // both directions shrinks to the output width and keeps its aspect ratio; for example,
        // 4000 x 3000 with an 800-pixel output becomes 800 x 600.
        if ((gridWidth <= 0) || (gridHeight <= 0))
        {
            gridWidth = actWidth;
            gridHeight = actHeight;
        }
        else if ((gridWidth > 2 * actWidth) && (gridHeight > 2 * actHeight))
        {
            ProjRectW = (double)gridWidth / (double)gridHeight;

            gridWidth = actWidth;
            gridHeight = (int)RTL.__Global.RoundS(gridWidth / ProjRectW);
        }
        else
        {
            // In this branch ProjRectH and ResY are reused to hold the footprint's width and
            // height in output pixels. The grid is then limited against them, the source
            // rectangle, the bitmap and the output size.
            ProjRectH = (int)RTL.__Global.RoundS((inWinRot.XMax - inWinRot.XMin) / (outputExtent.XMax - outputExtent.XMin) * actWidth);
            ResY = (int)RTL.__Global.RoundS((inWinRot.YMax - inWinRot.YMin) / (outputExtent.YMax - outputExtent.YMin) * actHeight);

            if ((gridWidth > (int)(ProjRectH)) && (gridHeight > (int)(ResY)))
            {
                if ((gridWidth > actWidth) || (gridWidth == 0))
                {
                    gridWidth = sourceRect.Right - sourceRect.Left + 1;
                }

                if (gridWidth > layer.BitWidth)
                {
                    gridWidth = layer.BitWidth;
                }
                else if ((gridWidth > ((int)(ProjRectH))) || (gridWidth < actWidth))
                {
                    gridWidth = actWidth;
                }

                if ((gridHeight > actHeight) || (gridHeight == 0))
                {
                    gridHeight = sourceRect.Bottom - sourceRect.Top + 1;
                }

                if (gridHeight > layer.BitHeight)
                {
                    gridHeight = layer.BitHeight;
                }
                else if ((gridHeight > ((int)(ResY))) || (gridHeight < actHeight))
                {
                    gridHeight = actHeight;
                }
            }
        }

        // With viewer rotation, the grid may not exceed 1.315 times the output in both directions
        // at once. Output 1000 x 800, for example, gives limits of 1315 x 1052. When both limits
        // are exceeded, the height is capped if the grid is wider, otherwise the width, and the
        // other side follows the input extent's aspect.
        if (redefInput)
        {
            int maxWidth;
            int maxHeight;
            maxWidth = (int)RTL.__Global.RoundS(actWidth * 1.315);
            maxHeight = (int)RTL.__Global.RoundS(actHeight * 1.315);

            if ((gridWidth > maxWidth) && (gridHeight > maxHeight))
            {
                if (gridWidth > gridHeight)
                {
                    gridHeight = maxHeight;
                    gridWidth = (int)RTL.__Global.RoundS(gridHeight * ((inputExtent.XMax - inputExtent.XMin) / (inputExtent.YMax - inputExtent.YMin)));
                }
                else
                {
                    gridWidth = maxWidth;
                    gridHeight = (int)RTL.__Global.RoundS(gridWidth * ((inputExtent.YMax - inputExtent.YMin) / (inputExtent.XMax - inputExtent.XMin)));
                }
            }
        }

        if ((gridWidth <= 0) || (gridHeight <= 0))
        {
            return;
        }

        // Final tile counts make each tile span about 10 grid columns and 3 grid rows.
        // ReprojectGrid loops over 0..tilesX inclusive, so tileSizeX divides the width by tilesX +
        // 1; for example, gridWidth 500 gives tilesX 50 and 51 tiles.
        tilesX = (int)RTL.__Global.RoundS(((double)(gridWidth) * 1 / 10));

        tilesY = (int)RTL.__Global.RoundS(((double)(gridHeight) * 1 / 3));

        // The offsets translate output cell indices counted from inWinRot into pixel indices of
        // the requested output extent.
        if ((!__Global.GisIsSameValue(outputCellX, 0)) && (!__Global.GisIsSameValue(outputCellY, 0)))
        {
            columnOffset = (int)RTL.__Global.RoundS((outputExtent.XMin - inWinRot.XMin) / outputCellX);

            rowOffset = (int)(RTL.__Global.RoundS(outputExtent.YMin / outputCellY - .5) - RTL.__Global.RoundS(inWinRot.YMin / outputCellY - .5));

            if ((tilesY + 1 != 0) && (tilesX + 1 != 0))
            {
                tileSizeY = (inputExtent.YMax - inputExtent.YMin) / (tilesY + 1);
                tileSizeX = (inputExtent.XMax - inputExtent.XMin) / (tilesX + 1);

                if ((gridHeight != 0) && (gridWidth != 0))
                {
                    // From here on, inputCellX and inputCellY are layer units per grid cell, the
                    // unit PrepareTile uses for input corners and ReprojectGrid uses for the tile
                    // overlap. maxRow and maxColumn replace the values ReprojectGrid set, bounding
                    // the tile ranges by the footprint size in output cells.
                    inputCellY = (inputExtent.YMax - inputExtent.YMin) / gridHeight;
                    inputCellX = (inputExtent.XMax - inputExtent.XMin) / gridWidth;
                    maxRow = (int)RTL.__Global.RoundS((inWinRot.YMax - inWinRot.YMin) / outputCellY);
                    maxColumn = (int)RTL.__Global.RoundS((inWinRot.XMax - inWinRot.XMin) / outputCellX);
                    // Integer arithmetic from left to right: gridWidth 10 gives 11 * 3 = 33, 33 /
                    // 4 = 8, 8 * 4 = 32.
                    lineSize = (gridWidth - 1 + 2) * 3 / 4 * 4;

                    // calc zoom with imgs original size
                    var a = layer.workSrcRect;
                    // layer.workSrcRect is saved before and restored after setFileScale, so
                    // whatever that call does to it is undone. The zoom is taken along the axis
                    // where the grid is larger relative to sourceRect.
                    if (gridWidth / (double)(sourceRect.Right - sourceRect.Left + 1) >
                        gridHeight / (double)(sourceRect.Bottom - sourceRect.Top + 1))
                    {
                        layer.extZoom = layer.setFileScale(gridWidth,
                                                                    sourceRect.Right - sourceRect.Left + 1);
                    }
                    else
                    {
                        layer.extZoom = layer.setFileScale(
                            gridHeight, sourceRect.Bottom - sourceRect.Top + 1);
                    }
                    layer.workSrcRect = a;

                    // A zoom below 1 scales sourceRect into the reduced image. The right edge is
                    // truncated rather than rounded when it sits on the last base cell column.
                    if (layer.extZoom < 1)
                    {
                        if (sourceRect.Right == layer.baseCellWidth - 1)
                        {
                            sourceRect = RTL.__Global.Rect(
                                (int)RTL.__Global.TruncS(sourceRect.Left * layer.extZoom),
                                (int)RTL.__Global.TruncS(sourceRect.Top * layer.extZoom),
                                (int)RTL.__Global.TruncS(sourceRect.Right * layer.extZoom),
                                (int)RTL.__Global.RoundS(sourceRect.Bottom * layer.extZoom)
                               );
                        }
                        else
                        {
                            sourceRect = RTL.__Global.Rect(
                                (int)RTL.__Global.TruncS(sourceRect.Left * layer.extZoom),
                                (int)RTL.__Global.TruncS(sourceRect.Top * layer.extZoom),
                                (int)RTL.__Global.RoundS(sourceRect.Right * layer.extZoom),
                                (int)RTL.__Global.RoundS(sourceRect.Bottom * layer.extZoom)
                               );
                        }
                    }

                    // At full zoom the right edge is limited to the last base cell column.
                    if ((layer.extZoom == 1) && (sourceRect.Right >= layer.baseCellWidth))
                    {
                        sourceRect = RTL.__Global.Rect(sourceRect.Left, sourceRect.Top,
                            layer.baseCellWidth - 1, sourceRect.Bottom);
                    }

                    // contourSize 0 marks that no mask was prepared.
                    contourSize = 0;

                    // The part of the cutting polygon inside the output extent is rasterized into
                    // contourMask. contourRows and contourColumns map each output row and column
                    // to a mask index, or to -1.
                    if (cuttingPolygon != null)
                    {
                        DRAROVEL_Extent actProjExt;
                        DRAROVEL_Extent ImgsProjInBB;
                        DRAROVEL_ShapePolygon ovPoly;
                        actProjExt = cuttingPolygon.ProjectedExtent;
                        ImgsProjInBB = __Global.GisCommonExtent(actProjExt, outputExtent);

                        // contourX and contourY first hold grid pixels per output unit; below they
                        // are reused as running coordinates.
                        contourX = (double)(gridWidth) /
                                     (outputExtent.XMax - outputExtent.XMin);
                        contourY = (double)gridHeight /
                                     (outputExtent.YMax - outputExtent.YMin);
                        // Only a polygon reaching beyond the output extent is intersected. The
                        // intersection copy is freed at the end; the shared polygon never is.
                        if (cuttingPolygon.ProjectedExtent.XMin < outputExtent.XMin ||
                            cuttingPolygon.ProjectedExtent.XMax > outputExtent.XMax ||
                            cuttingPolygon.ProjectedExtent.YMin < outputExtent.YMin ||
                            cuttingPolygon.ProjectedExtent.YMax > outputExtent.YMax)
                        {
                            ovPoly = cuttingPolygon.GetIntersection(ImgsProjInBB, false) as DRAROVEL_ShapePolygon;
                        }
                        else
                        {
                            ovPoly = cuttingPolygon;
                        }

                        // No overlap means nothing is drawn, so both output sizes are set to 0
                        // through the ref parameters.
                        if (ovPoly == null)
                        {
                            actWidth = 0;
                            actHeight = 0;
                            return;
                        }

                        actProjExt = ovPoly.Extent;
                        contourWidth = (int)RTL.__Global.RoundS(
                            (actProjExt.XMax - actProjExt.XMin) * contourX);
                        contourHeight = (int)RTL.__Global.RoundS(
                            (actProjExt.YMax - actProjExt.YMin) * contourY);
                        // The mask side is the larger polygon dimension in grid pixels plus 50,
                        // but at least 512.
                        contourSize = RTL.__Global.Max(contourWidth + 50, contourHeight + 50);
                        contourSize = RTL.__Global.Max(contourSize, 512);

                        ovPoly.PrepareContourInternal(contourSize, false, ref contourMask,
                                                       ref contourScale, ref contourOffset);

                        // contourLeft and contourTop place the polygon's upper-left corner in mask
                        // units relative to the output extent's upper-left corner, less the offset
                        // PrepareContourInternal reported.
                        contourLeft = (int)(
                            RTL.__Global.RoundS((actProjExt.XMin - outputExtent.XMin) * contourScale)
                            - contourOffset.X);

                        contourTop = (int)(
                            RTL.__Global.RoundS((outputExtent.YMax - actProjExt.YMax) * contourScale)
                            - contourOffset.Y);

                        // The arrays are sized to the output so they can be indexed by output row
                        // and column.
                        System.Array.Resize(ref contourRows, actHeight);
                        System.Array.Resize(ref contourColumns, actWidth);

                        ResY = ((outputExtent.YMax - outputExtent.YMin) /
                                actHeight);
                        ResX = ((outputExtent.XMax - outputExtent.XMin) /
                                actWidth);

                        int lTmp1;
                        DRAROVEL_Point lTmp2;
                        lTmp2 = __Global.GisPoint(outputExtent.XMin,
                                                  outputExtent.YMax);
                        lTmp1 = (int)(contourRows).Length - 1;
                        // Rows are walked from the top, and rows more than half a pixel outside
                        // the polygon's Y range get -1. Entries are stored at actHeight - i - 1,
                        // so contourRows is indexed from the bottom row, matching ContourRow in
                        // ReprojectGrid.
                        for (PointIndex = 0; PointIndex <= lTmp1; PointIndex++)
                        {
                            contourY = lTmp2.Y - PointIndex * ResY;
                            if (contourY >= actProjExt.YMax + ResY / 2 ||
                                contourY <= actProjExt.YMin - ResY / 2)
                            {
                                contourRows[actHeight - PointIndex - 1] = -1;
                            }
                            else
                            {
                                contourRows[actHeight - PointIndex - 1] =
                                    (int)(RTL.__Global.RoundS(
                                        ((actProjExt.YMax - contourY) * contourScale))
                                    + contourOffset.Y);
                            }
                        }

                        lTmp1 = (int)(contourColumns).Length - 1;
                        // Columns are walked from the left with the same half-pixel margin. For
                        // example, ResX = 2 and a polygon X range of 10..20 keep columns whose X
                        // lies strictly between 9 and 21.
                        for (PointIndex = 0; PointIndex <= lTmp1; PointIndex++)
                        {
                            contourX = lTmp2.X + PointIndex * ResX;
                            if (contourX >= actProjExt.XMax + ResX / 2 ||
                                contourX <= actProjExt.XMin - ResX / 2)
                            {
                                contourColumns[PointIndex] = -1;
                            }
                            else
                            {
                                contourColumns[PointIndex] =
                                    (int)(RTL.__Global.RoundS(
                                        ((contourX - actProjExt.XMin) * contourScale))
                                    + contourOffset.X);
                            }
                        }

                        // Only the intersection copy made above is freed.
                        if (ovPoly != cuttingPolygon)
                        {
                            object TmpObj;
                            TmpObj = ovPoly;
                            RTL.__Global.FreeObject(ref TmpObj);
                            ovPoly = (DRAROVEL_ShapePolygon)TmpObj;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Maps a tile-local output point to input grid units. The second triangle runs
    /// counter-clockwise, so the point is inside it when no edge cross product is negative.
    /// Otherwise the first triangle, which runs clockwise, must have no positive one. The matching
    /// triangle's matrix is applied to the offset from projOrigin, and inputOrigin is added. Points
    /// on the shared diagonal go to the second triangle. Returns false, leaving Result unchanged,
    /// when the point lies in neither triangle.
    /// </summary>
    internal bool MapToInput(
        DRAROVEL_Point IntPoint,
        ref DRAROVEL_Point Result
       )
    {
        DRAROVEL_Point P;
        DRAROVEL_Point Cur;
        DRAROVEL_Point Prev;
        int i;
        bool retResult;
        double lTmp1;

        P.X = IntPoint.X;
        P.Y = IntPoint.Y;
        retResult = true;

        for (i = 0; i <= 2; i++)
        {
            Cur = projPoints[secondTriangle[i]];
            if (i < 2)
            {
                Prev = projPoints[secondTriangle[i + 1]];
            }
            else
            {
                Prev = projPoints[secondTriangle[0]];
            }

            // Cross product of edge Cur->Prev with Cur->P. For example, edge (0,0)->(2,0) and P
            // (1,1) give 2*1 - 1*0 = 2, a point to the left of the edge.
            lTmp1 = (Prev.X - Cur.X) * (P.Y - Cur.Y) - (P.X - Cur.X) * (Prev.Y - Cur.Y);
            if (lTmp1 < 0)
            {
                retResult = false;

                break;
            }
        }

        // The point is not in the second triangle, so the first triangle is tested; it runs
        // clockwise, so a positive cross product means outside.
        if (!retResult)
        {
            retResult = true;

            for (i = 0; i <= 2; i++)
            {
                Cur = projPoints[firstTriangle[i]];
                if (i < 2)
                {
                    Prev = projPoints[firstTriangle[i + 1]];
                }
                else
                {
                    Prev =
                        projPoints[firstTriangle[0]];
                }

                lTmp1 = (Prev.X - Cur.X) * (P.Y - Cur.Y) - (P.X - Cur.X) * (Prev.Y - Cur.Y);
                if (lTmp1 > 0)
                {
                    retResult = false;

                    break;
                }
            }
        }
        else
        {
            // Inside the second triangle: the offset from the projected origin is mapped by
            // secondMatrix and shifted by the input origin.
            P.X = P.X - projOrigin.X;
            P.Y = P.Y - projOrigin.Y;
            Result.X = P.X * secondMatrix[0, 0] + P.Y * secondMatrix[0, 1] +
                          inputOrigin.X;
            Result.Y = P.X * secondMatrix[1, 0] + P.Y * secondMatrix[1, 1] +
                          inputOrigin.Y;

            return retResult;
        }

        if (retResult)
        {
            P.X = P.X - projOrigin.X;
            P.Y = P.Y - projOrigin.Y;
            Result.X = P.X * firstMatrix[0, 0] + P.Y * firstMatrix[0, 1] +
                          inputOrigin.X;
            Result.Y = P.X * firstMatrix[1, 0] + P.Y * firstMatrix[1, 1] +
                          inputOrigin.Y;
        }

        return retResult;
    }


    /// <summary>
    /// Maps a layer-space extent into output space. With a viewer or an output system, base
    /// rotation is applied first, then layer.transformExtent, then the coordinate system
    /// conversion, whose result is kept only when GisIsValidExtent accepts it. With neither, the
    /// layer extent is returned whatever the argument, rotated afterward if a rotation flag is set.
    /// </summary>
    internal DRAROVEL_Extent ProjectExtent(
        DRAROVEL_Extent extent
       )
    {
        DRAROVEL_Extent Result;
        DRAROVEL_Extent projWin;
        DRAROVEL_Extent importWin;
        DRAROVEL_Extent projectedWin;
        bool NeedUnrot;

        NeedUnrot = true;

        // NeedUnrot stays true only in the branch without a viewer and without an output system.
        if ((layer.Viewer != null) || (layer.outCS != null))
        {
            if ((baseRotation) || (internalRotation))
            {
                importWin = layer.baseRotatedExtent(extent);
            }
            else
            {
                importWin = extent;
            }

            NeedUnrot = false;

            projWin = layer.transformExtent(true, importWin);

            if (layer.outCS != null)
            {
                projectedWin = layer.outCS.ExtentFromCS(layer.CS, projWin);

                if (__Global.GisIsValidExtent(projectedWin))
                {
                    projWin = projectedWin;
                }
            }
        }
        else
        {
            projWin = layer.FExtent;
        }

        if (((baseRotation) || (internalRotation)) && (NeedUnrot))
        {
            Result = layer.baseRotatedExtent(projWin);
        }
        else
        {
            Result = projWin;
        }

        return Result;
    }


    /// <summary>
    /// Runs the steps of ProjectExtent in reverse order: conversion from outCS back to the layer
    /// system, base unrotation, then the inverse transform.
    /// </summary>
    internal DRAROVEL_Extent UnprojectExtent(
        DRAROVEL_Extent extent
       )
    {
        DRAROVEL_Extent Result;
        DRAROVEL_Extent projectedExtent;

        projectedExtent = layer.CS.ExtentFromCS(layer.outCS, extent);

        if ((baseRotation) || (internalRotation))
        {
            projectedExtent = layer.baseUnrotatedExtent(projectedExtent);
        }

        Result = layer.transformExtent(false, projectedExtent);

        return Result;
    }


    /// <summary>
    /// Maps a layer point into output space: base rotation first, then either the viewer's
    /// projection or TransformPoint. ProjectionFailed is cleared on entry and set when either
    /// coordinate exceeds 1e30 in magnitude, so callers must read it right after the call.
    /// </summary>
    internal DRAROVEL_Point ProjectPoint(
    DRAROVEL_Point ASrc
       )
    {
        DRAROVEL_Point ret;

        ProjectionFailed = false;

        ret = ASrc;

        if ((baseRotation) || (internalRotation))
        {
            ret = layer.basePointRot(ret);
        }

        if (layer.forViewer)
        {
            ret = layer.Project(ret);
        }
        else
        {
            ret = TransformPoint(ret);
        }

        // PrepareTile rejects the whole tile when this happens to any of its corners.
        if ((ret.X > 1e30) || (ret.Y > 1e30))
        {
            ProjectionFailed = true;
        }
        else if ((ret.X < -1e30) || (ret.Y < -1e30))
        {
            ProjectionFailed = true;
        }

        return ret;
    }

    /// <summary>
    /// Runs the steps of ProjectPoint in reverse order; it does not touch ProjectionFailed.
    /// </summary>
    internal DRAROVEL_Point UnprojectPoint(
    DRAROVEL_Point ASrc
       )
    {
        DRAROVEL_Point Ret;

        if (layer.forViewer)
        {
            Ret = layer.Unproject(ASrc);
        }
        else
        {
            Ret = UntransformPoint(ASrc);
        }

        if ((baseRotation) || (internalRotation))
        {
            Ret = layer.basePointUnRot(Ret);
        }

        return Ret;
    }

    /// <summary>
    /// Fills aInCellData, indexed [row][column] with row 0 at the top, for the output extent
    /// aInImageExtent of actWidth by actHeight pixels. Cells that no tile reaches, that lie outside
    /// the contour mask, or that put too much weight on -99999 values keep their previous content.
    /// Returns the result of layer.getGridData, or true when no grid was needed.
    /// </summary>
    internal bool ReprojectGrid(
        float[][] aInCellData,
        DRAROVEL_Extent aInImageExtent,
        ref int actWidth,
        ref int actHeight
       )
    {
        float[][] grid;
        int TilesCtrX;
        int TilesCtrY;
        DRAROVEL_Point[] Ppts = new DRAROVEL_Point[4];
        DRAROVEL_Point Res = default(DRAROVEL_Point);
        DRAROVEL_Point Src = default(DRAROVEL_Point);
        int CellX;
        int CellY;
        int SrcRow;
        int SrcCol;
        int NbRow;
        int NbCol;
        int ContourRow;
        double WeightA;
        double WeightB;
        double WeightC;
        double WeightD;
        double RowWeight1;
        double RowWeight2;
        double ColWeight1;
        double ColWeight2;
        double SummW;
        double FracPart1;
        double FracPart2;
        float cellValue;
        bool retResult;

        retResult = true;

        // Provisional limits for the row and column clamps in PrepareTile; PrepareExtents may
        // replace them with the footprint size in output cells.
        maxRow = actHeight - 1;

        maxColumn = actWidth - 1;

        PrepareExtents(aInImageExtent, ref actWidth, ref actHeight);

        if ((gridHeight <= 0) || (gridWidth <= 0))
        {
            return retResult;
        }

        // The source grid has gridHeight rows by gridWidth columns, with row 0 at the top of the
        // input extent. layer.setNoDataTable receives it before getGridData fills it for
        // inputExtent.
        grid = __Global.InitializeGrid(gridHeight, gridWidth);
        layer.setNoDataTable(grid);

        // The tile loop runs whatever getGridData returns; its result becomes the method's return
        // value.
        retResult = layer.getGridData(inputExtent, grid);

        // Tiles step through the input extent in blocks of tileSizeX by tileSizeY, tilesX + 1 by
        // tilesY + 1 of them.
        for (TilesCtrY = 0; TilesCtrY <= tilesY; TilesCtrY++)
        {
            for (TilesCtrX = 0; TilesCtrX <= tilesX; TilesCtrX++)
            {
                // Corner 0 is lower-left, 1 upper-left, 2 upper-right and 3 lower-right. Inner
                // edges are pushed one input cell outward, so neighboring tiles overlap by two
                // cells, and upper and right edges are clamped to the input extent. Example:
                // tileSizeX 10 and inputCellX 1 make tile 2 of 5 span X 19..31.
                Ppts[0].X = TilesCtrX * tileSizeX + inputExtent.XMin;

                if (TilesCtrX > 0)
                {
                    Ppts[0].X = Ppts[0].X - inputCellX;
                }

                Ppts[0].Y = (inputExtent.YMin + TilesCtrY * tileSizeY);

                if (TilesCtrY > 0)
                {
                    Ppts[0].Y = Ppts[0].Y - inputCellY;
                }

                Ppts[1].X = Ppts[0].X;
                Ppts[1].Y = (inputExtent.YMin + ((TilesCtrY + 1) * tileSizeY));

                if (TilesCtrY < tilesY)
                {
                    Ppts[1].Y = Ppts[1].Y + inputCellY;
                }

                if (Ppts[1].Y > inputExtent.YMax)
                {
                    Ppts[1].Y = inputExtent.YMax;
                }

                Ppts[2].X = (TilesCtrX + 1) * tileSizeX + inputExtent.XMin;

                if (TilesCtrX < tilesX)
                {
                    Ppts[2].X = Ppts[2].X + inputCellX;
                }

                if (Ppts[2].X > inputExtent.XMax)
                {
                    Ppts[2].X = inputExtent.XMax;
                }

                Ppts[2].Y = Ppts[1].Y;
                Ppts[3].X = Ppts[2].X;
                Ppts[3].Y = Ppts[0].Y;

                // A rejected tile leaves its output cells to other tiles, or untouched.
                if (!PrepareTile(Ppts))
                {
                    continue;
                }

                for (CellY = firstRow; CellY <= lastRow; CellY++)
                {
                    // CellY counts up from the footprint's bottom, so the target row is flipped
                    // and shifted by rowOffset, and rows outside 0..actHeight-1 are skipped.
                    // ContourRow undoes the flip so it can index contourRows from the bottom.
                    targetRow = (actHeight) - (CellY - rowOffset) - 1;
                    if (targetRow < 0)
                    {
                        continue;
                    }

                    if (targetRow >= actHeight)
                    {
                        continue;
                    }

                    ContourRow = actHeight - targetRow - 1;
                    // Src is the tile-local position, in the unit PrepareTile normalized
                    // projPoints to.
                    Src.Y = (double)(CellY - firstRow);

                    for (CellX = firstColumn; CellX <= lastColumn; CellX++)
                    {
                        Src.X = (double)(CellX - firstColumn);

                        if (MapToInput(Src, ref Res))
                        {
                            // Nearest source cell; rows flip because grid row 0 is at the top.
                            // FracPart1 = Res.Y - round(Res.Y) and FracPart2 = round(Res.X) -
                            // Res.X then pick the neighbor lying toward the true position.
                            SrcRow = (int)(gridHeight - RTL.__Global.RoundS(Res.Y) - 1);
                            SrcCol = (int)RTL.__Global.RoundS(Res.X);

                            if ((SrcRow >= 0) && (SrcRow < gridHeight))
                            {
                                if ((SrcCol >= 0) && (SrcCol < gridWidth))
                                {
                                    // The output column comes from the footprint column through
                                    // columnOffset; negative or too large columns are skipped.
                                    targetColumn = CellX - columnOffset;

                                    if (targetColumn >= 0)
                                    {
                                        if ((targetColumn < actWidth) && (targetRow < actHeight))
                                        {
                                            // With a mask, cells are skipped when their column or
                                            // row lies outside the polygon range or their mask
                                            // entry is -1.
                                            if (contourMask != null)
                                            {
                                                if (contourColumns[targetColumn] == -1)
                                                {
                                                    continue;
                                                }

                                                if (contourRows[ContourRow] == -1)
                                                {
                                                    continue;
                                                }

                                                if (contourMask[contourRows[ContourRow] * contourSize + contourColumns[targetColumn]] == -1)
                                                {
                                                    continue;
                                                }
                                            }

                                            // Example: gridHeight 10 and Res.Y 4.3 give SrcRow 5
                                            // and FracPart1 0.3, so row 4 above gets weight 0.3
                                            // and row 5 gets 0.7. A neighbor outside the grid puts
                                            // all the weight on SrcRow.
                                            FracPart1 = SrcRow + Res.Y - gridHeight + 1;

                                            FracPart2 = SrcCol - Res.X;

                                            if (FracPart1 > 0)
                                            {
                                                NbRow = SrcRow - 1;

                                                if (NbRow < 0)
                                                {
                                                    NbRow = SrcRow;
                                                    RowWeight1 = 1;
                                                    RowWeight2 = 0;
                                                }
                                                else
                                                {
                                                    RowWeight1 = 1 - FracPart1;
                                                    RowWeight2 = FracPart1;
                                                }
                                            }
                                            else if (FracPart1 < 0)
                                            {
                                                NbRow = SrcRow + 1;

                                                if (NbRow >= gridHeight)
                                                {
                                                    NbRow = SrcRow;
                                                    RowWeight1 = 1;
                                                    RowWeight2 = 0;
                                                }
                                                else
                                                {
                                                    RowWeight1 = 1 + FracPart1;
                                                    RowWeight2 = -FracPart1;
                                                }
                                            }
                                            else
                                            {
                                                NbRow = SrcRow;
                                                RowWeight1 = 1;
                                                RowWeight2 = 0;
                                            }

                                            // Columns work the same way: Res.X 6.8 gives SrcCol 7
                                            // and FracPart2 0.2, so column 6 gets weight 0.2 and
                                            // column 7 gets 0.8.
                                            if (FracPart2 > 0)
                                            {
                                                NbCol = SrcCol - 1;

                                                if (NbCol < 0)
                                                {
                                                    NbCol = SrcCol;
                                                    ColWeight1 = 1;
                                                    ColWeight2 = 0;
                                                }
                                                else
                                                {
                                                    ColWeight1 = 1 - FracPart2;
                                                    ColWeight2 = FracPart2;
                                                }
                                            }
                                            else if (FracPart2 < 0)
                                            {
                                                NbCol = SrcCol + 1;

                                                if (NbCol >= gridWidth)
                                                {
                                                    NbCol = SrcCol;
                                                    ColWeight1 = 1;
                                                    ColWeight2 = 0;
                                                }
                                                else
                                                {
                                                    ColWeight1 = 1 + FracPart2;
                                                    ColWeight2 = -FracPart2;
                                                }
                                            }
                                            else
                                            {
                                                NbCol = SrcCol;
                                                ColWeight1 = 1;
                                                ColWeight2 = 0;
                                            }

                                            // These are bilinear weights summing to 1: A for
                                            // (SrcRow, SrcCol), B for (SrcRow, NbCol), C for
                                            // (NbRow, SrcCol), D for (NbRow, NbCol). With row
                                            // weights 0.7/0.3 and column weights 0.8/0.2 they are
                                            // A = 0.56, B = 0.14, C = 0.24 and D = 0.06.
                                            WeightA = ColWeight1 * RowWeight1;
                                            WeightB = ColWeight2 * RowWeight1;
                                            WeightC = RowWeight2 * ColWeight1;
                                            WeightD = RowWeight2 * ColWeight2;
                                            SummW = 0;
                                            // A cell holding -99999 passes its weight to the
                                            // others in proportion to theirs, and that weight is
                                            // added to SummW. Once more than half the weight has
                                            // landed on such cells, the output cell is skipped.
                                            // Example: if A = 0.56 sits on such a cell, SummW =
                                            // 0.56 and the cell is skipped. If only D = 0.06 is
                                            // affected, A, B and C are scaled by 1 + 0.06/0.94 and
                                            // D drops out.
                                            if ((grid[SrcRow][SrcCol] == -99999) && (WeightA > 0))
                                            {
                                                FracPart1 = WeightB + WeightC + WeightD;

                                                if (FracPart1 > 0)
                                                {
                                                    FracPart2 = WeightA / FracPart1;
                                                    WeightB = WeightB + FracPart2 * WeightB;
                                                    WeightC = WeightC + FracPart2 * WeightC;
                                                    WeightD = WeightD + FracPart2 * WeightD;
                                                }

                                                SummW = SummW + WeightA;
                                                if (SummW > 0.5)
                                                {
                                                    continue;
                                                }

                                                WeightA = 0;
                                            }

                                            if ((grid[SrcRow][NbCol] == -99999) && (WeightB > 0))
                                            {
                                                FracPart1 = WeightA + WeightC + WeightD;

                                                if (FracPart1 > 0)
                                                {
                                                    FracPart2 = WeightB / FracPart1;
                                                    WeightA = WeightA + FracPart2 * WeightA;
                                                    WeightC = WeightC + FracPart2 * WeightC;
                                                    WeightD = WeightD + FracPart2 * WeightD;
                                                }

                                                SummW = SummW + WeightB;
                                                if (SummW > 0.5)
                                                {
                                                    continue;
                                                }

                                                WeightB = 0;
                                            }

                                            if ((grid[NbRow][SrcCol] == -99999) && (WeightC > 0))
                                            {
                                                FracPart1 = WeightA + WeightB + WeightD;

                                                if (FracPart1 > 0)
                                                {
                                                    FracPart2 = WeightC / FracPart1;
                                                    WeightA = WeightA + FracPart2 * WeightA;
                                                    WeightB = WeightB + FracPart2 * WeightB;
                                                    WeightD = WeightD + FracPart2 * WeightD;
                                                }

                                                SummW = SummW + WeightC;
                                                if (SummW > 0.5)
                                                {
                                                    continue;
                                                }

                                                WeightC = 0;
                                            }

                                            if ((grid[NbRow][NbCol] == -99999) && (WeightD > 0))
                                            {
                                                FracPart1 = WeightA + WeightB + WeightC;

                                                if (FracPart1 > 0)
                                                {
                                                    FracPart2 = WeightD / FracPart1;
                                                    WeightA = WeightA + FracPart2 * WeightA;
                                                    WeightB = WeightB + FracPart2 * WeightB;
                                                    WeightC = WeightC + FracPart2 * WeightC;
                                                }

                                                SummW = SummW + WeightD;
                                                if (SummW > 0.5)
                                                {
                                                    continue;
                                                }

                                                WeightD = 0;
                                            }

                                            // The weighted sum of the remaining cells is written;
                                            // cells holding -99999 end with zero weight, so they
                                            // add nothing.
                                            cellValue = (float)(grid[SrcRow][SrcCol] * WeightA +
                                                          grid[SrcRow][NbCol] * WeightB +
                                                          grid[NbRow][SrcCol] * WeightC +
                                                          grid[NbRow][NbCol] * WeightD);

                                            aInCellData[targetRow][targetColumn] = cellValue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The contour arrays are dropped after use, so each call builds them anew in
        // PrepareExtents.
        if (contourMask != null)
        {
            contourMask = null;
            contourColumns = null;
            contourRows = null;
        }

        grid = null;

        return retResult;
    }
    /// <summary>
    /// Create an instance of internal projection engine.
    ///
    /// </summary>
    public GridReprojector(
        DRAROVEL_LayerPixel layer
       )
    {
        avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
        cc6.VTki();

        // Fixed-size buffers, reused for every tile: four tile corners, three corner indices per
        // triangle and two 2x2 matrices. PrepareTile later replaces inputPoints with the caller's
        // array.
        inputPoints = new DRAROVEL_Point[4];

        projPoints = new DRAROVEL_Point[4];

        firstTriangle = new int[3];

        secondTriangle = new int[3];

        firstMatrix = new double[2, 2];

        secondMatrix = new double[2, 2];

        this.layer = layer;
        DRAROVEL_ShapePolygon locPoly;
        bool Unrot = false;

        // No cutting polygon is kept when the layer has none or has an inactive transform;
        // otherwise a private copy is built in the viewer's coordinate system.
        if ((this.layer.CuttingPolygon == null) || (this.layer.Transform != null && this.layer.activeTransform == false))
        {
            cuttingPolygon = null;
        }
        else
        {
            int j;
            int i;
            int lastPoint;
            int lastPart;

            // With a transform, which is active at this point, every point of every part is run
            // through it into a new polygon.
            if (this.layer.Transform != null)
            {
                locPoly = new DRAROVEL_ShapePolygon();

                lastPart = this.layer.CuttingPolygon.GetNumParts() - 1;

                for (i = 0; i <= lastPart; i++)
                {
                    locPoly.AddPart();
                    lastPoint = this.layer.CuttingPolygon.GetPartSize(i) - 1;
                    for (j = 0; j <= lastPoint; j++)
                    {
                        locPoly.AddPoint(this.layer.Transform.Transform(this.layer.CuttingPolygon.GetPoint(i, j)));
                    }
                }
            }
            else if (this.layer.Viewer != null)
            {
                // With a rotated viewer the points are copied unchanged into a new polygon;
                // otherwise the layer's own polygon serves as the source.
                if (this.layer.Viewer.Ref.RotationAngle != 0)
                {
                    locPoly = new DRAROVEL_ShapePolygon();
                    Unrot = true;

                    lastPart = this.layer.CuttingPolygon.GetNumParts() - 1;

                    for (i = 0; i <= lastPart; i++)
                    {
                        locPoly.AddPart();
                        lastPoint = this.layer.CuttingPolygon.GetPartSize(i) - 1;
                        for (j = 0; j <= lastPoint; j++)
                        {
                            locPoly.AddPoint(this.layer.CuttingPolygon.GetPoint(i, j));
                        }
                    }
                }
                else
                {
                    locPoly = this.layer.CuttingPolygon;
                }
            }
            else
            {
                locPoly = this.layer.CuttingPolygon;
            }

            // The kept polygon is a copy, reprojected from the layer system to the viewer's when
            // the two differ.
            if ((this.layer.Viewer == null) || (this.layer.CS == this.layer.Viewer.Ref.CS))
            {
                cuttingPolygon = locPoly.CreateCopy() as DRAROVEL_ShapePolygon;
            }
            else
            {
                cuttingPolygon = DRAROVEL_GeometryFactory.GisCreateReprojectedShape(locPoly,
                                                                this.layer.CS,
                                                                this.layer.Viewer.Ref.CS) as
                    DRAROVEL_ShapePolygon;
            }

            // Only the temporary polygon built here is freed, never the layer's own.
            if ((this.layer.Transform != null) || (Unrot))
            {
                object TmpObj;
                TmpObj = locPoly;
                RTL.__Global.FreeObject(ref TmpObj);
                locPoly = (DRAROVEL_ShapePolygon)TmpObj;
            }
        }

        transparentColor = this.layer.internalTransparentColor;

        baseRotation = this.layer.baseRotation;

        internalRotation = this.layer.internalRotation;

        // With base rotation, the layer's rotation center is placed half a cell in from the
        // extent's XMin and YMax, and the center factors are derived from the scale factors. These
        // writes change the layer object itself.
        if (baseRotation)
        {
            this.layer.cntrRotX = (this.layer.FExtent.XMin + this.layer.scaleX * 0.5);
            this.layer.cntrRotY = (this.layer.FExtent.YMax + this.layer.scaleY * 0.5);
            this.layer.cntrRotFactX = this.layer.cntrRotX * (1 - this.layer.scaleXFactor);
            this.layer.cntrRotFactY = this.layer.cntrRotY * (1 - this.layer.scaleYFactor);
        }
    }

    /// <summary>
    /// Moves projected corner index toward corner target. It tries input points at 1/20, 2/20 ...
    /// 20/20 of the way from index to target and keeps the first projection that passes IsSameSide.
    /// Only projPoints[index] changes, and inputPoints[index] keeps the original corner. If no step
    /// passes, projPoints[index] stays as it was. Example: from (0,0) to (10,0) the candidates are
    /// (0.5,0), (1,0) ... (10,0).
    /// </summary>
    internal void AdjustCorner(

        int index,
        int target
       )
    {
        GridReprojector self;
        int i;
        int steps;
        double StepX;
        double StepY;
        DRAROVEL_Point tempPoint;
        DRAROVEL_Point tempProj;
        DRAROVEL_Point tempPointInPrj;
        int lastStep;
        self = this;

        steps = 20;

        tempPointInPrj = inputPoints[index];
        tempPoint = inputPoints[target];

        StepX = (tempPoint.X - tempPointInPrj.X) / steps;
        StepY = (tempPoint.Y - tempPointInPrj.Y) / steps;

        steps = steps - 1;

        tempPointInPrj.X = tempPointInPrj.X + StepX;
        tempPointInPrj.Y = tempPointInPrj.Y + StepY;

        lastStep = steps;
        for (i = 0; i <= lastStep; i++)
        {
            tempProj = self.ProjectPoint(tempPointInPrj);

            if (self.IsSameSide(tempPointInPrj, tempProj))
            {
                projPoints[index] = tempProj;

                return;
            }

            tempPointInPrj.X = tempPointInPrj.X + StepX;
            tempPointInPrj.Y = tempPointInPrj.Y + StepY;
        }
    }


    /// <summary>
    /// Direction angle of a vector in radians, normalized to [0, 2*pi). With X = 0 the result is
    /// pi/2 when Y &gt; 0 and 3*pi/2 otherwise, including the zero vector. Other vectors go through
    /// ArcTan2; for example, (-1, -1) gives -3*pi/4 + 2*pi = 5*pi/4.
    /// </summary>
    internal static double Angle(
        ref TransformContext context,
        DRAROVEL_Point APnt
       )
    {
        double Result;

        if (APnt.X == 0)
        {
            if (APnt.Y > 0)
            {
                Result = 1.5707963267948966;
            }
            else
            {
                Result = 4.71238898038469;
            }
        }
        else
        {
            Result = RTL.__Global.ArcTan2(APnt.Y, APnt.X);

            if (Result < 0)
            {
                Result = Result + 6.283185307179586;
            }
        }

        return Result;
    }


    /// <summary>
    /// Standard 2x2 product of A and B into a new array; neither argument is changed.
    /// </summary>
    internal static double[,] Multiply(
        ref TransformContext context,
        double[,] A,
        double[,] B
       )
    {
        double[,] Result;

        Result = new double[2, 2];

        Result[0, 0] = A[0, 0] * B[0, 0] + A[0, 1] * B[1, 0];
        Result[0, 1] = A[0, 0] * B[0, 1] + A[0, 1] * B[1, 1];
        Result[1, 0] = A[1, 0] * B[0, 0] + A[1, 1] * B[1, 0];
        Result[1, 1] = A[1, 0] * B[0, 1] + A[1, 1] * B[1, 1];

        return Result;
    }


    /// <summary>
    /// Completes the affine map for the triangle whose third corner is idx, mapping both the
    /// diagonal end and idx exactly onto their input counterparts. The vectors to that corner are
    /// rotated into their diagonal-aligned frames (rpt1 for input, rpt2 for projected). The matrix
    /// is rotin * shear * scale * rottr. It rotates the projected vector onto the diagonal and
    /// scales X by the diagonal length ratio and Y by rpt1.Y / rpt2.Y. It then shears X by Y so the
    /// corner's X matches, and rotates the result into input orientation.
    /// </summary>
    internal static double[,] BuildMatrix(
        ref TransformContext context,
        int idx,
        bool forward
       )
    {
        double[,] result;
        double[,] shearm;

        context.wpt1 = context.owner.inputPoints[idx];

        context.wpt1.X = context.wpt1.X - context.owner.inputOrigin.X;
        context.wpt1.Y = context.wpt1.Y - context.owner.inputOrigin.Y;
        context.wpt2 = context.owner.projPoints[idx];

        context.wpt2.X = context.wpt2.X - context.owner.projOrigin.X;
        context.wpt2.Y = context.wpt2.Y - context.owner.projOrigin.Y;

        // Rotation by the negative diagonal angle puts the diagonal on +X, so Y becomes the signed
        // distance from it. Example: angle pi/2 and vector (1, 2) give (2, -1).
        context.rpt1.X = context.wpt1.X * context.cosin + context.wpt1.Y * context.sinin;
        context.rpt1.Y = context.wpt1.Y * context.cosin - context.wpt1.X * context.sinin;
        context.rpt2.X = context.wpt2.X * context.costr + context.wpt2.Y * context.sintr;
        context.rpt2.Y = context.wpt2.Y * context.costr - context.wpt2.X * context.sintr;

        context.yin0 = (context.owner.inputPoints[context.owner.firstTriangle[1]].Y - context.owner.inputOrigin.Y) * context.cosin - context.owner.inputPoints[context.owner.firstTriangle[1]].X * context.sinin;
        context.ytr0 = (context.owner.projPoints[context.owner.firstTriangle[1]].Y - context.owner.projOrigin.Y) * context.costr - context.owner.projPoints[context.owner.firstTriangle[1]].X * context.sintr;

        context.scale_tr_in[0, 0] = context.xin0 / context.xtr0;

        context.scale_tr_in[0, 1] = 0;
        context.scale_tr_in[1, 0] = 0;

        // When the projected corner lies within 1e-12 of the diagonal, the Y scale falls back to 1
        // instead of dividing by nearly zero.
        if (RTL.__Global.Abs(context.rpt2.Y) > 0.000000000001)
        {
            context.scale_tr_in[1, 1] = context.rpt1.Y / context.rpt2.Y;
        }
        else
        {
            context.scale_tr_in[1, 1] = 1;
        }

        if (forward)
        {
            context.owner.firstScaleY = context.scale_tr_in[1, 1];
        }
        else
        {
            context.owner.secondScaleY = context.scale_tr_in[1, 1];
        }

        context.shear[0, 0] = 1;

        // The shear moves X in proportion to Y so that, after X scaling, the corner's X equals
        // rpt1.X: shear = (rpt1.X - rpt2.X * scaleRatioX) / rpt1.Y. Example: rpt1 = (2, 3), rpt2 =
        // (3, 1) and scaleRatioX 0.5 give (2 - 1.5) / 3 = 0.167, and 1.5 + 0.167 * 3 = 2.
        if (RTL.__Global.Abs(context.rpt1.Y) > 0.000000000001)
        {
            context.shear[0, 1] = (context.rpt1.X - context.rpt2.X * context.owner.scaleRatioX) / context.rpt1.Y;
        }
        else
        {
            context.shear[0, 1] = 0;
        }

        if (RTL.__Global.Abs(context.shear[0, 1]) <= 0.000000000001)
        {
            context.shear[0, 1] = 0;
        }

        context.shear[1, 0] = 0;

        context.shear[1, 1] = 1;

        if (forward)
        {
            context.owner.firstShear = context.shear[0, 1];
        }
        else
        {
            context.owner.secondShear = context.shear[0, 1];
        }

        // The product order makes rottr act first on a vector, then the scale, the shear and
        // finally rotin.
        shearm = Multiply(ref context, context.scale_tr_in, context.rottr);

        context.wm = Multiply(ref context, context.shear, shearm);

        result = Multiply(ref context, context.rotin, context.wm);

        // Entries below 1e-12 in magnitude become exactly 0.
        if (RTL.__Global.Abs(result[0, 0]) < 0.000000000001)
        {
            result[0, 0] = 0;
        }

        if (RTL.__Global.Abs(result[0, 1]) < 0.000000000001)
        {
            result[0, 1] = 0;
        }

        if (RTL.__Global.Abs(result[1, 0]) < 0.000000000001)
        {
            result[1, 0] = 0;
        }

        if (RTL.__Global.Abs(result[1, 1]) < 0.000000000001)
        {
            result[1, 1] = 0;
        }

        return result;
    }


    /// <summary>
    /// Snaps inputExtent outward on the layer's source pixel grid. A lower edge at least one pixel
    /// inside the layer moves down to a multiple of 10 pixels in X, or 3 in Y, from the layer's
    /// edge. It moves one step further when it would sit less than 5 pixels above that multiple,
    /// and to the layer's edge within the first step. An upper edge gains 5 pixels, or reaches the
    /// layer's edge when fewer than 5 remain.
    /// </summary>
    internal static void AlignExtent(
        ref ExtentContext context
       )
    {
        int cells;
        int stepCount;
        int restCells;
        double resX;
        double resY;
        double stepX;
        double stepY;


        resX = (context.owner.layer.FExtent.XMax - context.owner.layer.FExtent.XMin) / context.owner.layer.BitWidth;
        resY = (context.owner.layer.FExtent.YMax - context.owner.layer.FExtent.YMin) / context.owner.layer.BitHeight;

        stepX = resX * 10;
        stepY = resY * 3;

        // Example with 1 unit per pixel and layer XMin 0: XMin 47 becomes 40, since it is 7 pixels
        // past the step; XMin 42 becomes 30, and 8 becomes 0.
        if (context.owner.inputExtent.XMin > context.lextent.XMin)
        {
            cells = (int)RTL.__Global.TruncS((context.owner.inputExtent.XMin - context.lextent.XMin) / resX);

            if (cells > 0)
            {
                stepCount = (int)RTL.__Global.TruncS((context.owner.inputExtent.XMin - context.lextent.XMin) / stepX);

                if (stepCount == 0)
                {
                    context.owner.inputExtent.XMin = context.lextent.XMin;
                }
                else
                {
                    double stepStart;
                    double offsetCells;

                    stepStart = context.lextent.XMin + stepCount * stepX;

                    offsetCells = (int)RTL.__Global.TruncS((context.owner.inputExtent.XMin - stepStart) / resX);

                    if (offsetCells >= 5)
                    {
                        context.owner.inputExtent.XMin = stepStart;
                    }
                    else
                    {
                        context.owner.inputExtent.XMin = stepStart - stepX;
                    }
                }
            }
        }

        // Example with 1 unit per pixel and layer XMax 100: XMax 90 becomes 95, and XMax 97
        // becomes 100.
        if (context.lextent.XMax > context.owner.inputExtent.XMax)
        {
            restCells = (int)RTL.__Global.TruncS((context.lextent.XMax - context.owner.inputExtent.XMax) / resX);

            if (restCells >= 5)
            {
                context.owner.inputExtent.XMax = context.owner.inputExtent.XMax + 5 * resX;
            }
            else
            {
                context.owner.inputExtent.XMax = context.lextent.XMax;
            }
        }

        if (context.owner.inputExtent.YMin > context.lextent.YMin)
        {
            cells = (int)RTL.__Global.TruncS((context.owner.inputExtent.YMin - context.lextent.YMin) / resY);

            if (cells > 0)
            {
                stepCount = (int)RTL.__Global.TruncS((context.owner.inputExtent.YMin - context.lextent.YMin) / stepY);

                if (stepCount == 0)
                {
                    context.owner.inputExtent.YMin = context.lextent.YMin;
                }
                else
                {
                    double stepStart;
                    double offsetCells;

                    stepStart = context.lextent.YMin + stepCount * stepY;

                    offsetCells = (int)RTL.__Global.TruncS((context.owner.inputExtent.YMin - stepStart) / resY);

                    if (offsetCells >= 5)
                    {
                        context.owner.inputExtent.YMin = stepStart;
                    }
                    else
                    {
                        context.owner.inputExtent.YMin = stepStart - stepY;
                    }
                }
            }
        }

        if (context.lextent.YMax > context.owner.inputExtent.YMax)
        {
            restCells = (int)RTL.__Global.TruncS((context.lextent.YMax - context.owner.inputExtent.YMax) / resY);

            if (restCells >= 5)
            {
                context.owner.inputExtent.YMax = context.owner.inputExtent.YMax + 5 * resY;
            }
            else
            {
                context.owner.inputExtent.YMax = context.lextent.YMax;
            }
        }
    }


    /// <summary>
    /// One fitting pass for transformed layers. It projects the current inputExtent. On each side
    /// where that projection falls short of the requested image extent, it widens inputExtent by
    /// the shortfall scaled by the input size over the image size. Returns false after any widening
    /// so PrepareExtents runs another pass. A pass with nothing to widen instead pads the extent by
    /// 100 base cells per side and returns true.
    /// </summary>
    internal static bool FitExtent(
        ref ExtentContext context
       )
    {
        bool Result;
        DRAROVEL_Extent projWin;
        double LeftDiff;
        double RightDiff;
        double wP;
        double wI;
        double hP;
        double hI;
        double TopDiff;
        double BottomDiff;
        double InternalScale;
        int ExtSteps;

        Result = true;

        // The current inputExtent is projected, so each pass sees the widening from the previous
        // one.
        projWin = context.owner.ProjectExtent(context.owner.inputExtent);

        wI = (context._inImageExtent.XMax - context._inImageExtent.XMin);

        wP = (context.owner.inputExtent.XMax - context.owner.inputExtent.XMin);

        hI = (context._inImageExtent.YMax - context._inImageExtent.YMin);

        hP = (context.owner.inputExtent.YMax - context.owner.inputExtent.YMin);

        if (projWin.XMin > context._inImageExtent.XMin)
        {
            LeftDiff = projWin.XMin - context._inImageExtent.XMin;
        }
        else
        {
            LeftDiff = 0;
        }

        if (projWin.XMax < context._inImageExtent.XMax)
        {
            RightDiff = context._inImageExtent.XMax - projWin.XMax;
        }
        else
        {
            RightDiff = 0;
        }

        // Example: image width 100, input width 50, a left shortfall of 10 and none on the right
        // move XMin down by 50 * 10 / 100 = 5.
        if (LeftDiff != 0)
        {
            Result = false;

            context.owner.inputExtent.XMin = context.owner.inputExtent.XMin - (wP * LeftDiff) / (wI - RightDiff);
        }

        if (RightDiff != 0)
        {
            Result = false;

            context.owner.inputExtent.XMax = context.owner.inputExtent.XMax + (wP * RightDiff) / (wI - LeftDiff);
        }

        // TopDiff is the shortfall at YMin and BottomDiff the one at YMax.
        if (projWin.YMin > context._inImageExtent.YMin)
        {
            TopDiff = projWin.YMin - context._inImageExtent.YMin;
        }
        else
        {
            TopDiff = 0;
        }

        if (projWin.YMax < context._inImageExtent.YMax)
        {
            BottomDiff = context._inImageExtent.YMax - projWin.YMax;
        }
        else
        {
            BottomDiff = 0;
        }

        if (TopDiff != 0)
        {
            Result = false;

            context.owner.inputExtent.YMin = context.owner.inputExtent.YMin - (hP * TopDiff) / (hI - BottomDiff);
        }

        if (BottomDiff != 0)
        {
            Result = false;

            context.owner.inputExtent.YMax = context.owner.inputExtent.YMax + (hP * BottomDiff) / (hI - TopDiff);
        }

        // Padding runs only on a pass that needed no widening, so it is applied at most once per
        // PrepareExtents loop.
        if (Result)
        {
            InternalScale = (context.owner.layer.FExtent.XMax - context.owner.layer.FExtent.XMin) / context.owner.layer.baseCellWidth;

            // hI is reused as the layer height per base cell for the Y padding.
            hI = (context.owner.layer.FExtent.YMax - context.owner.layer.FExtent.YMin) / context.owner.layer.baseCellHeight;

            ExtSteps = 100; // extend for margins in normalized pixels

            context.owner.inputExtent.XMax = context.owner.inputExtent.XMax + ExtSteps * InternalScale;
            context.owner.inputExtent.XMin = context.owner.inputExtent.XMin - ExtSteps * InternalScale;
            context.owner.inputExtent.YMax = context.owner.inputExtent.YMax + ExtSteps * hI;
            context.owner.inputExtent.YMin = context.owner.inputExtent.YMin - ExtSteps * hI;
        }

        return Result;
    }


    /// <summary>
    /// Forward point conversion without a viewer: the layer transform when present and active, then
    /// layer system to WGS and on to the output system. Any exception from the conversion is
    /// discarded, and the coordinates held in pt at that moment are returned for ProjectPoint to
    /// test against its 1e30 limit.
    /// </summary>
    internal DRAROVEL_Point TransformPoint(
        DRAROVEL_Point ASrc
       )
    {
        DRAROVEL_Point Result;
        DRAROVEL_Point3D pt;

        pt.X = ASrc.X;
        pt.Y = ASrc.Y;
        // Z and M start at 0; only X and Y of the result are used.
        pt.Z = 0;
        pt.M = 0;

        if ((layer.Transform != null) && (layer.Transform.Active))
        {
            layer.Transform.Transform3D_Ref(ref pt);
        }

        try
        {
            layer.CS.ToWGS3D_Ref(ref pt);
            layer.outCS.FromWGS3D_Ref(ref pt);
        }
        catch (Exception)
        {
        }

        Result.X = pt.X;
        Result.Y = pt.Y;


        return Result;
    }

    /// <summary>
    /// Runs the steps of TransformPoint in reverse order; exceptions from the coordinate systems
    /// are not caught here.
    /// </summary>
    internal DRAROVEL_Point UntransformPoint(
    DRAROVEL_Point ASrc
       )
    {
        DRAROVEL_Point Result;
        DRAROVEL_Point3D pt;

        pt.X = ASrc.X;
        pt.Y = ASrc.Y;
        pt.Z = 0;
        pt.M = 0;

        layer.outCS.ToWGS3D_Ref(ref pt);
        layer.CS.FromWGS3D_Ref(ref pt);

        if ((layer.Transform != null) && (layer.Transform.Active))
        {
            layer.Transform.Untransform3D_Ref(ref pt);
        }

        Result.X = pt.X;
        Result.Y = pt.Y;

        return Result;
    }

        private LorlaRel.RENNORIX.DRAROVEL_Color transparentColor  ;
        /// <summary>
        /// Triangle origin in input grid units and in tile-local projected units; BuildTransforms
        /// sets it and MapToInput reads it.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point inputOrigin  ;
        private LorlaRel.RENNORIX.DRAROVEL_Point projOrigin  ;
        /// <summary>
        /// Input diagonal length over projected diagonal length for the current tile.
        /// </summary>
        private double scaleRatioX  ;
        /// <summary>
        /// Y scale and shear of each triangle's matrix, recorded by BuildMatrix.
        /// </summary>
        private double secondScaleY  ;
        private double firstScaleY  ;
        private double secondShear  ;
        private double firstShear  ;
        /// <summary>
        /// Four tile corners, in layer units at first and in input grid units after PrepareTile;
        /// this array is the caller's array.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point[] inputPoints  ;
        /// <summary>
        /// Projected tile corners, in output units at first and in tile-local units after
        /// PrepareTile.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point[] projPoints  ;
        /// <summary>
        /// Corner indices of each triangle; entries 0 and 1 form the shared diagonal.
        /// </summary>
        private int[] firstTriangle  ;
        private int[] secondTriangle  ;
        /// <summary>
        /// Per-triangle 2x2 maps from projected offsets to input offsets.
        /// </summary>
        private double[,] firstMatrix  ;
        private double[,] secondMatrix  ;
        private LorlaRel.RENNORIX.DRAROVEL_LayerPixel layer  ;
        private bool baseRotation  ;
        private bool internalRotation  ;
        /// <summary>
        /// Part of the layer bitmap covered by inputExtent, scaled by extZoom when that is below 1.
        /// </summary>
        private System.Drawing.Rectangle sourceRect  ;
        private int gridWidth  ;
        private int gridHeight  ;
        /// <summary>
        /// Number of tile steps per axis; the loop visits tilesX + 1 by tilesY + 1 tiles.
        /// </summary>
        private int tilesY  ;
        private int tilesX  ;
        private double tileSizeX  ;
        private double tileSizeY  ;
        /// <summary>
        /// Layer-space area that is read into the grid.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Extent inputExtent  ;
        /// <summary>
        /// Bitmap pixels per layer unit during the sourceRect step of PrepareExtents, layer units
        /// per grid cell afterwards.
        /// </summary>
        private double inputCellX  ;
        private double inputCellY  ;
        private LorlaRel.RENNORIX.DRAROVEL_Extent outputExtent  ;
        private double outputCellX  ;
        private double outputCellY  ;
        /// <summary>
        /// Lower-left corner of the rotated footprint, from which output rows and columns are
        /// counted.
        /// </summary>
        private double outputOriginX  ;
        private double outputOriginY  ;
        /// <summary>
        /// Upper clamps for each tile's row and column range.
        /// </summary>
        private int maxRow  ;
        private int maxColumn  ;
        /// <summary>
        /// Projected size of one tile-local unit for the current tile.
        /// </summary>
        private double tileCellX  ;
        private double tileCellY  ;
        private int targetRow  ;
        private int targetColumn  ;
        /// <summary>
        /// Shift from footprint columns and rows to output pixel columns and rows.
        /// </summary>
        private int columnOffset  ;
        private int rowOffset  ;
        private int lineSize  ;
        /// <summary>
        /// Output cell range of the current tile, counted from the footprint origin.
        /// </summary>
        private int firstRow  ;
        private int lastRow  ;
        private int firstColumn  ;
        private int lastColumn  ;
        private LorlaRel.RENNORIX.DRAROVEL_ShapePolygon cuttingPolygon  ;
        /// <summary>
        /// Index into contourMask for each output row and column, or -1 outside the polygon's
        /// range; contourRows is indexed from the bottom row.
        /// </summary>
        private int[] contourRows  ;
        private int[] contourColumns  ;
        /// <summary>
        /// Square mask indexed as row * contourSize + column.
        /// </summary>
        private int[] contourMask  ;
        private int contourSize  ;
        private int contourWidth  ;
        private int contourHeight  ;
        private double contourScale  ;
        private double contourX  ;
        private double contourY  ;
        private System.Drawing.Point contourOffset  ;
        private int contourLeft  ;
        private int contourTop  ;
        /// <summary>
        /// True when the last ProjectPoint call produced a coordinate beyond 1e30 in magnitude.
        /// </summary>
        public bool ProjectionFailed  ;

#region TransformContext

/// <summary>
/// Scratch values shared between BuildTransforms and BuildMatrix. It is passed by ref, so the
/// rotation terms and diagonal lengths set in BuildTransforms reach both BuildMatrix calls. The
/// array members are references, so copying the struct does not copy them.
/// </summary>
internal struct TransformContext
{
    public LorlaRel.RENNORIX.DRAROVEL_Point wpt1;
    public GridReprojector owner;
    public LorlaRel.RENNORIX.DRAROVEL_Point wpt2;
    public LorlaRel.RENNORIX.DRAROVEL_Point rpt1;
    public double cosin;
    public double sinin;
    public LorlaRel.RENNORIX.DRAROVEL_Point rpt2;
    public double costr;
    public double sintr;
    public double yin0;
    public double ytr0;
    public double[,] scale_tr_in;
    public double xin0;
    public double xtr0;
    public double[,] shear;
    public double[,] rottr;
    public double[,] wm;
    public double[,] rotin;
}
#endregion
#region ExtentContext

/// <summary>
/// Per-call state for PrepareExtents, AlignExtent and FitExtent: the owner, the layer extent and
/// the requested output extent. inputExtent itself is changed on the owner.
/// </summary>
internal struct ExtentContext
{
    public GridReprojector owner;
    public LorlaRel.RENNORIX.DRAROVEL_Extent lextent;
    public LorlaRel.RENNORIX.DRAROVEL_Extent _inImageExtent;
};
#endregion
}
}
