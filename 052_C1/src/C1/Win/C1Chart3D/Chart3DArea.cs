using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3D
{
  #region Chart3DArea

  /// <summary>
  /// The Chart3DArea class implements a 3D area in a chart.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Chart3DArea : baseChartArea, INotifyChanges
  {
    internal BarFacePainter Bars;
    internal SurfaceContourBuilder Surfaces;
    internal Chart3DView MainView;
    internal Chart3DAxis XAxis, YAxis, ZAxis;
    internal Chart3DAxisCollection AxisCollection;
    internal Chart3DGroups Groups;
    internal C1Chart3D Chart;
    internal Hashtable DepthCueColors;

    internal void SetView(Chart3DView view)
    {
      this.MainView = view;
      Bars.ChartView = MainView;
      Surfaces.view = MainView;
      MainView.AttachArea(this);
      MainView.RefreshView();
      Chart.Interaction.ChartView = view;
    }

    internal Font LabelFont = new Font("Arial", 0.08f);
    internal Pen AxisPen = new Pen(Color.Red, 0);

    internal Chart3DArea(baseChartStyle s, C1Chart3D controls)
      : base(s, controls)
    {
      Chart = controls;

      MainView = new Chart3DView(s, this);
      MainView.RefreshView();
      AxisCollection = new Chart3DAxisCollection(this);
      XAxis = new Chart3DAxis(Chart, this, AxisTypeEnum.AxisX);
      AxisCollection.AddAxis(XAxis);
      YAxis = new Chart3DAxis(Chart, this, AxisTypeEnum.AxisY);
      AxisCollection.AddAxis(YAxis);
      ZAxis = new Chart3DAxis(Chart, this, AxisTypeEnum.AxisZ);
      AxisCollection.AddAxis(ZAxis);

      Bars = new BarFacePainter(MainView);
      Surfaces = new SurfaceContourBuilder(this, MainView);
      Groups = Chart.ChartGroups;
    }

    internal override void OnStyleChanged(object sender, StyleChangedEventArgs e)
    {
      if (Chart != null && !Chart.IsInitializing)
      {
        if (Groups != null && Groups[0].Elevation.grayBrush != null)
        {
          Groups[0].Elevation.grayBrush.Color =
            Color.FromArgb((int)Groups[0].Elevation.Transparency, Style.BackColor);
        }
      }

      base.OnStyleChanged(sender, e);
    }

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public override void Draw(Graphics g, Rectangle r)
    {
      if (!Visible || MainView.Interaction == null)
        return;

      base.Draw(g, r);

      GraphicsState old = g.Save();
      Rectangle viewrect = new Rectangle(m_location, m_size);
      viewrect = m_ChartStyle.GetInnermostRect(viewrect);
      g.SetClip(viewrect);
      MainView.FitToRectangle(g, viewrect); // important: fit the 3d view into the interior
      // The clip and view fit are applied before this check, so an interior under 2 pixels returns
      // without restoring the saved graphics state.
      if (viewrect.Width < 2 || viewrect.Height < 2) return;
      g.MultiplyTransform(MainView.screenMatrix);

      bool axisOnTop = MainView.IsAxisAligned();

      // If interactive, don't draw the back faces, the preview drawing will take care of it
      if (!MainView.Interaction.IsDragging)
      {
        // draw 3d view back faces
        MainView.FillBackFaces(g);
      }

      // if axes will not be on top, draw each axis now but don't include the labels.
      if (!axisOnTop)
      {
        AxisCollection.DrawAxes(g, false);
      }

      // Paint the chart itself, unless this is interactive and we are using dynamic previews only
      // Case for interactive previews full:
      if (!MainView.Interaction.IsDragging || MainView.PreviewMethod == PreviewMethodEnum.PreviewFull)
      {
        PaintChart(g);
      }

      // If interactive, paint a preview
      if (MainView.Interaction.IsDragging)
      {
        this.DrawInteractionAxes(g);
        // and the axes
        AxisCollection.DrawAxes(g, true);
      }
      else if (MainView.Boxed)
      {
        MainView.DrawCubeEdges(g);
      }

      // finally, draw the axes on top.
      if (axisOnTop)
        AxisCollection.DrawAxes(g, false);

      g.Restore(old);
      if (MainView.Interaction.IsDragging)
      {
        MainView.Interaction.DrawZoomRectangle(g);
      }
    }

    private void PaintChart(Graphics g)
    {
      // in the case of no object just return
      if (Groups == null || Groups.ChartGroupsCollection.Count == 0)
        return;

      Chart3DGroup cg = Groups[0];

      if (cg.ChartData.Set == null)
        // Nothing to plot.
        return;

      Chart3DTypeEnum ct = cg.ChartType;
      switch (ct)
      {
        case Chart3DTypeEnum.Scatter:
        case Chart3DTypeEnum.Bar:
          this.PlotData(g, cg, cg.ChartData.Set); break;

        case Chart3DTypeEnum.Surface:
          // A surface is drawn only from grid data; point data draws nothing.
          if (cg.ChartData.Layout != DataLayoutEnum.PointData)
            this.PlotGridData(g, cg, cg.ChartData.Set); break;

        default: break;
      }
    }

    internal bool IsPointInside(DepthPoint a)
    {
      return XAxis.IsInRange(a.X) && YAxis.IsInRange(a.Y) && ZAxis.IsInRange(a.Z);
    }

    internal bool IsCoordinateInside(double x, double y, double z)
    {
      return XAxis.IsInRange(x) && YAxis.IsInRange(y) && ZAxis.IsInRange(z);
    }

    private void PlotGridData(Graphics g, Chart3DGroup cg, Chart3DDataSet ds)
    {
      // be sure there's grid data.
      if (ds.LayoutKind == DataLayoutEnum.PointData)
        return;
      Chart3DDataSetGrid grid = (Chart3DDataSetGrid)ds;

      // Get the 3D points for the data set, and store them in the user space of the points
      SmoothingMode msm;
      if (View.viewChanged)
      {
        Vector4 rotpt = new Vector4();
        for (int i = 0; i < grid.Points.Length; i++)
        {
          if (!grid.IsHole(grid.Points[i].Z))
          {
            rotpt.SetFrom(grid.Points[i]);
            rotpt.Transform(MainView.cubeTransform);
            // Points that land outside the -2..2 cube after the cube transform get Depth =
            // Single.MinValue, which marks them as not drawn.
            if (rotpt.X < -2 || rotpt.X > 2 || rotpt.Y < -2 || rotpt.Y > 2 || rotpt.Z < -2 || rotpt.Z > 2)
            {
              grid.Points[i].Depth = Single.MinValue;
            }
            else
            {
              grid.Points[i].Depth = rotpt.DistanceTo(MainView.eyePosition);
              // store the world coordinates in the data point so they can be recalled later.
              rotpt.Transform(MainView.viewTransform);
              grid.Points[i].ScreenX = (float)rotpt.X;
              grid.Points[i].ScreenY = (float)rotpt.Y;
            }
          }
        }

        int ccount = grid.CountY - 1;
        int rcount = grid.CountX - 1;

        int columnStep = cg.Surface.ColumnMeshFilter;
        if (columnStep == 0)
        {
          // With no explicit filter, the step is scaled so that each drawn cell covers about
          // DefaultCellSize of the element width. It never goes below 1.
          columnStep = Math.Max(1, NumericHelpers.FloatToInt(Chart3DSurface.DefaultCellSize * rcount / ElementWidth));
        }
        int rowStep = cg.Surface.RowMeshFilter;
        if (rowStep == 0)
        {
          rowStep = Math.Max(1, NumericHelpers.FloatToInt(Chart3DSurface.DefaultCellSize * ccount / ElementHeight));
        }

        if (SurfaceContourBuilder.UseDepthSort)
        {
          if (columnStep == 1 && rowStep == 1)
          {
            Surfaces.Reset((grid.CountX - 1) * (grid.CountY - 1) * 2);
          }
          else
          {
            // With mesh filtering there is one cell for every step, plus one so a partial cell at
            // the edge still fits. For example, CountX 10 with step 3 gives 10/3+1 = 4 columns.
            Surfaces.Reset( ((grid.CountX/columnStep) + 1) * ((grid.CountY / rowStep) + 1 ) * 2);
          }
        }
        else
        {
          // The crossing builder writes 4 slots per cell, and BuildCrossingCell receives
          // shapeIndex * 4 as its offset.
          Surfaces.Reset(((grid.CountX / columnStep) + 1) * ((grid.CountY / rowStep) + 1) * 4);
        }
        // Clear out the surface chart sort buffer, prepare it to collect new grid surface cells:
        Surfaces.extraCells.Clear();
        int shapeIndex = 0;
        for (int xi = 0; xi < rcount; xi++)
        {
          // Check for mesh rendering start:
          if (columnStep == 0 || xi % columnStep == 0)
          {
            for (int yi = 0; yi < ccount; yi++)
            {
              if (rowStep == 0 || yi % rowStep == 0)
              {
                // Paint this if it is not part of the hole mask:
                if (!grid.IsHole(((Chart3DDataSet)grid).GetPoint(xi, yi).Z))
                {
                  int colIters = columnStep;
                  // The last block in a row or column may be narrower than the step. It is clipped
                  // so that it never reads past rcount or ccount.
                  if (xi + columnStep > rcount)
                  {
                    colIters = rcount - xi;
                  }
                  int rowIters = rowStep;
                  if (yi + rowStep > ccount)
                  {
                    rowIters = ccount - yi;
                  }

                  if (SurfaceContourBuilder.UseDepthSort)
                  {
                    Surfaces.BuildMarchingCell(cg, grid, xi, yi, colIters, rowIters, rcount, ccount, shapeIndex * 2);
                  }
                  else
                  {
                    Surfaces.BuildCrossingCell(grid, xi, yi, colIters, rowIters, rcount, ccount, shapeIndex * 4);
                  }
                  shapeIndex++;
                }
              }
            }
          }
        }
        Surfaces.SortVisibleCells();
        // The transformed and sorted cells are reused on every repaint until the view changes
        // again.
        View.viewChanged = false;
      }
      // Render the sorted surface cells in a separate pass:
      msm = g.SmoothingMode;
      // Smoothing is switched to Default while the surface is drawn and the caller's mode is put
      // back afterwards.
      if (msm != SmoothingMode.Default)
      {
        g.SmoothingMode = SmoothingMode.Default;
      }
      cg.Contour.CalcLimits();

      // Perform the elevation plotting for the floor and/or ceiling.
      if (MainView.IsFrontFaceVisible)
      {
        if (MainView.Floor.IsContoured || MainView.Floor.IsZoned)
          Surfaces.DrawContours(g, cg, AxisZ.Min, MainView.Floor.IsContoured, MainView.Floor.IsZoned, cg.Elevation.IsShaded);

        // With the back face visible, the surface goes between the floor and ceiling contours.
        // Otherwise it is painted last, over both of them.
        if (MainView.IsBackFaceVisible)
          Surfaces.DrawSurface(g, cg);

        if (MainView.Ceiling.IsContoured || MainView.Ceiling.IsZoned)
          Surfaces.DrawContours(g, cg, AxisZ.Max, MainView.Ceiling.IsContoured, MainView.Ceiling.IsZoned, cg.Elevation.IsShaded);

        if (!MainView.IsBackFaceVisible)
          Surfaces.DrawSurface(g, cg);
      }
      else
      {
        if (MainView.Ceiling.IsContoured || MainView.Ceiling.IsZoned)
          Surfaces.DrawContours(g, cg, AxisZ.Max, MainView.Ceiling.IsContoured, MainView.Ceiling.IsZoned, cg.Elevation.IsShaded);

        if (MainView.IsBackFaceVisible)
          Surfaces.DrawSurface(g, cg);

        if (MainView.Floor.IsContoured || MainView.Floor.IsZoned)
          Surfaces.DrawContours(g, cg, AxisZ.Min, MainView.Floor.IsContoured, MainView.Floor.IsZoned, cg.Elevation.IsShaded);

        if (!MainView.IsBackFaceVisible)
          Surfaces.DrawSurface(g, cg);
      }
      if (msm != SmoothingMode.Default)
      {
        g.SmoothingMode = msm;
      }
    }

    private void PlotData(Graphics g, Chart3DGroup cg, Chart3DDataSet ds)
    {
      // A bar chart needs a grid data set, so a point data set draws nothing in bar mode.
      if (ds.LayoutKind == DataLayoutEnum.PointData && cg.ChartType == Chart3DTypeEnum.Bar)
      {
        return;
      }

      // be sure there's data.
      if (ds.Points == null)
        return;

      if (DepthCueColors != null)
      {
        // clear out depth cue value cache.
        DepthCueColors.Clear();
      }
      else if (cg.Elevation.DepthCue && Chart.m_isWeb)
      {
        // Create a hashtable for storing symbol sizes:
        DepthCueColors = new Hashtable(ds.Points.Length);
      }

      cg.Elevation.grayBrush.Color = MainView.BackColor;

      Color col = ds.SymbolStyle.Color;
      // A colour with alpha 0 stays fully transparent, and every other colour takes the elevation
      // transparency.
      if (col.A != 0)
      {
        col = Color.FromArgb((int)cg.Elevation.Transparency, col);
      }
      Marker drawShape = new Marker((SymbolShape)ds.SymbolStyle.Shape, col, ds.SymbolStyle.Size);
      if (!ds.SymbolStyle.OutlineColor.IsEmpty)
      {
        Color outlineColor = ds.SymbolStyle.OutlineColor;
        if (outlineColor.A != 0)
        {
          outlineColor = Color.FromArgb((int)cg.Elevation.Transparency, outlineColor);
        }
        drawShape.OutlineColor = outlineColor;
        drawShape.OutlineWidth = ds.SymbolStyle.OutlineWidth;
      }

      Pen curve = new Pen(MainView.ForeColor, 0.001f);

      Vector4 rotpt = new Vector4();
      DepthPoint[] myPoints = ds.Points;

      if (View.viewChanged || !ds.PropsValid)
      {
        //Get the 3D points for the data set, and store them in the user space of the points
        for (int i = 0; i < myPoints.Length; i++)
        {
          // Every point starts as Single.MinValue so that anything skipped below (a hole, or
          // outside the axis ranges) sorts to the end and stops the draw loop.
          myPoints[i].Depth = Single.MinValue; // Clear the shape rendering up
          if (!ds.IsHole(myPoints[i].Z))
          {
            if (ds is Chart3DDataSetPoint) // Only do the X and Y test if it's a point data set
            {
              if (ds.IsHole(myPoints[i].X)|| ds.IsHole(myPoints[i].Y))
                continue;
            }
            if (!this.IsPointInside(myPoints[i]))
              continue;
            rotpt.SetFrom(myPoints[i]);
            rotpt.Transform(MainView.cubeTransform);

            if (cg.ChartType == Chart3DTypeEnum.Bar)
              rotpt.Z = -1; //The bar is on the floor at -1

            // Squared distance gives the same sort order as distance and needs no square root.
            myPoints[i].Depth = rotpt.DistanceSquaredTo(MainView.eyePosition);
            // store the world coordinates in the data point so they can be recalled later.
            rotpt.Set((double)myPoints[i].X, (double)myPoints[i].Y, (double)myPoints[i].Z);
            rotpt.Transform(MainView.projectionTransform);
            myPoints[i].ScreenX = (float)rotpt.X;
            myPoints[i].ScreenY = (float)rotpt.Y;
          }
        }

        //Sort the points from the data set by their depth in the rotated & scaled view:
        System.Array.Sort(myPoints);

        View.viewChanged = false;

      }
      
      if (cg.ChartType == Chart3DTypeEnum.Bar)
        Bars.PrepareFaces(myPoints.Length * 3);

      bool readyToDraw;
      bool contoured = cg.ChartData.ContourData != null && cg.Contour.IsZoned;

      cg.Contour.CalcLimits();
      for (int i = 0; i < myPoints.Length; i++)
      {
        // Past this point every entry is a skipped point, because the sorted array has all of them
        // at the end.
        if (myPoints[i].Depth == Single.MinValue)
          break;
        switch (cg.ChartType)
        {
          case Chart3DTypeEnum.Scatter:
            readyToDraw = true;
            DepthPoint pNext = null;
            if (ds.LayoutKind == DataLayoutEnum.PointData)
            {
              Chart3DDataSetPoint pds = (Chart3DDataSetPoint)ds;
              int series = myPoints[i].Rank, j = myPoints[i].DrawOrder;
              readyToDraw = pds.SeriesCollection[series].Visible;
              // A connected series joins each point to the next point in that series, unless the
              // next point has a hole in any coordinate.
              if (pds.SeriesCollection[series].Connected && (j + 1) < (pds.SeriesCollection[series].Count))
              {
                pNext = (DepthPoint)pds.GetPointInternal(series, j + 1);
                if (pds.IsHole(pNext.X) || pds.IsHole(pNext.Y) || pds.IsHole(pNext.Z))
                {
                  pNext = null;
                }
              }
            }
            if (!readyToDraw)
              continue;

            Chart3DLineStyle s = ds.GetLStyleByHash(ds.Points[i].Rank);
            if (pNext != null)
              DrawLineSegment(g, s, myPoints[i].ScreenX, myPoints[i].ScreenY, pNext.ScreenX, pNext.ScreenY);

            // The point's own Z value is passed in as minz for zone colouring.
            DrawScatter(g, cg, myPoints[i], drawShape, ds.GetSStyleByHash(myPoints[i].Rank), s, ds.SymbolStyle.Size, myPoints[i].Z, contoured);
            break;
          case Chart3DTypeEnum.Bar:
            DrawBar(g, cg, myPoints[i], curve, (Chart3DDataSetGrid)ds, contoured);
            break;
          default: break;
        }
      }
    }

    internal static void DrawLineSegment(Graphics g, Chart3DLineStyle a, float x, float y, float z, float c)
    {
      Pen curve = a.CreatePen();
      PointF[] Pts = { new PointF(x, y), new PointF(z, c) };
      // The end points are mapped to page space and drawn with the transform reset, so the pen
      // width is not scaled by the 3D view matrix.
      g.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, Pts);
      GraphicsState state = g.Save();
      g.ResetTransform();
      g.DrawLine(curve, Pts[0], Pts[1]);
      g.Restore(state);
      curve.Dispose();
    }

    internal static void DrawLineSegment(Graphics g, Chart3DLineStyle a, double x, double y, double z, double c)
    {
      DrawLineSegment(g, a, (float)x, (float)y, (float)z, (float)c);
    }

    private void DrawScatter(Graphics g, Chart3DGroup c, DepthPoint myPoint, Marker drawShape, Chart3DSymbolStyle s, Chart3DLineStyle l, int baseSize, double minz, bool contoured)
    {
      double roll = MainView.eyeTarget.Length();
      if (c.Elevation.DropLines && l != null)
      {
        Vector4 pt = new Vector4(myPoint.X, myPoint.Y, myPoint.Z);
        pt.Transform(MainView.cubeTransform);
        // A drop line runs from the point straight down to the floor, which is z = -1 in cube
        // space.
        pt.Z = -1;
        pt.Transform(MainView.viewTransform);
        DrawLineSegment(g, l, myPoint.ScreenX, myPoint.ScreenY, (float)pt.X, (float)pt.Y);
      }

      PointF[] world;

      world = (PointF[])Array.CreateInstance(typeof(PointF), 1);
      world[0] = new PointF(myPoint.ScreenX, myPoint.ScreenY);
      g.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, world);

      GraphicsState old = g.Save();
      g.ResetTransform();

      if (s == null)
      {
        // In the case that s is null, don't use symbol properties, just autoshade by elevation.
        if (c.Contour.IsZoned)
          drawShape.FillColor = c.Contour.GetZoneColor(minz, drawShape.FillColor);
        // Scale the symbol by its distance to the eye:
        if (c.Elevation.DepthCue)
        {
          double scaleFactor;
          scaleFactor = roll / MainView.eyeTarget.DistanceToPoint(myPoint);
          // Depth cue scales the symbol by the ratio of the target distance to the point's
          // distance, plus 0.5. For example, a point at the target distance is drawn at 1.5 times
          // baseSize.
          drawShape.Size = (int)(baseSize * (scaleFactor + 0.5));
        }
        drawShape.Draw(g, world[0]);
      }
      else
      {
        Color newcolor = s.Color;
        // Elevation transparency is applied only to fully opaque symbol colours. A colour the user
        // already made semi-transparent keeps its own alpha.
        if (newcolor.A == 255)
        {
          newcolor = Color.FromArgb((int)c.Elevation.Transparency, newcolor);
        }
        Marker actual = new Marker((SymbolShape)s.Shape, newcolor, s.Size);
        if (!s.OutlineColor.IsEmpty)
        {
          Color outlineColor = s.OutlineColor;
          if (newcolor.A == 255)
          {
            outlineColor = Color.FromArgb((int)c.Elevation.Transparency, outlineColor);
          }
          actual.OutlineColor = outlineColor;
          actual.OutlineWidth = s.OutlineWidth;
        }

        if (c.Contour.IsZoned)
        {
          if (contoured && c.ChartData.Set is Chart3DDataSetGrid)
          {
            Chart3DDataSetGrid chartDS = (Chart3DDataSetGrid)c.ChartData.Set;
            // The data set numbers grid points row by row, CountY per row, so Rank / CountY gives
            // the row and Rank % CountY gives the column. For example, with CountY 5, Rank 12 is
            // [2, 2].
            double[,] data = c.ChartData.ContourData;
            int rowIndex = NumericHelpers.Divide(myPoint.Rank, chartDS.CountY), colIndex = myPoint.Rank % chartDS.CountY;
            // The contour data may be smaller than the grid, so points outside its bounds are zoned
            // by their own Z value.
            if (rowIndex < data.GetLength(0) && colIndex < data.GetLength(1))
            {
              double theVal = data[rowIndex, colIndex];
              actual.FillColor = c.Contour.GetZoneColor(theVal, actual.FillColor);
            }
            else
            {
              actual.FillColor = c.Contour.GetZoneColor(myPoint.Z, actual.FillColor);
            }
          }
          else
          {
            actual.FillColor = c.Contour.GetZoneColor(myPoint.Z, actual.FillColor);
          }
        }
        if (c.Elevation.DepthCue)
        {
          Vector4 refPoint = new Vector4(myPoint.X, myPoint.Y, myPoint.Z);
          refPoint.Transform(MainView.cubeTransform);
          refPoint.Transform(MainView.rotationTransform);
          // This is a perspective size: points nearer the eye, with a larger rotated Z, are drawn
          // bigger. The size is clamped to at least 1 pixel.
          double size = s.Size * MainView.Perspective / (MainView.Perspective - refPoint.Z);
          if (size < 1)
            size = 1;
          actual.Size = (int)(size);
          if (DepthCueColors != null)
          {
            if (c.ChartData.Set.LayoutKind == DataLayoutEnum.PointData)
              DepthCueColors.Add(c.ChartData.SetPoint.GetPointIndexOffset(myPoint.Rank, myPoint.DrawOrder), actual.Size);
            else
              DepthCueColors.Add(myPoint.Rank, actual.Size);
          }
        }
          
        actual.Draw(g, world[0]);
        actual.Release();
      }
      g.Restore(old);
    }

    private void DrawBar(Graphics g, Chart3DGroup c, DepthPoint myPoint, Pen elevPen, Chart3DDataSetGrid gridDS, bool contoured)
    {
      Chart3DBar bar = c.Bar;
      Chart3DElevation elev = c.Elevation;

      Vector4 pt = new Vector4(myPoint.X, myPoint.Y, myPoint.Z);
      pt.Transform(MainView.cubeTransform);

      float columnWidth = bar.ColumnWidth * 0.5f;
      float rowWidth = bar.RowWidth * 0.5f;
      float colfarWidth = columnWidth;
      float rowfarWidth = rowWidth;

      RectangleF gridRect = gridDS.GetRectById(myPoint.Rank);
      gridRect.X /= (float)MainView.AxisLengthX;
      gridRect.Y /= (float)MainView.AxisLengthY;
      gridRect.Width /= (float)MainView.AxisLengthX;
      gridRect.Height /= (float)MainView.AxisLengthY;

      // Bar widths over 100, or a width that is not fixed, use the full grid cell extent. A fixed
      // width is treated as a percentage, and 0.02 includes the 0.5 halving applied earlier. For
      // example, a width of 50 gives 25 * 0.02 = 0.5 of the cell.
      if (columnWidth > 100 || !bar.IsColFixed)
      {
        columnWidth = gridRect.X;
      }
      else
      {
        columnWidth = columnWidth * gridRect.X * 0.02f;
      }
      if (rowWidth > 100 || !bar.IsRowFixed)
      {
        rowWidth = gridRect.Y;
      }
      else
      {
        rowWidth = rowWidth * gridRect.Y * 0.02f;
      }

      if (colfarWidth > 100 || !bar.IsColFixed)
      {
        colfarWidth = gridRect.Width;
      }
      else
      {
        colfarWidth = colfarWidth * gridRect.Width * 0.02f;
      }
      if (rowfarWidth > 100 || !bar.IsRowFixed)
      {
        rowfarWidth = gridRect.Height;
      }
      else
      {
        rowfarWidth = rowfarWidth * gridRect.Height * 0.02f;
      }

      Color topc;
      // per-cell bar color
      topc = bar.GetBarColor(NumericHelpers.Divide(myPoint.Rank, gridDS.CountY), myPoint.Rank % gridDS.CountY);
      if (topc.IsEmpty)
      {
        // The user did not specify a color for this particular bar.
        if (myPoint.Z > c.Bar.Origin)
        {
          topc = elev.SurfaceTopColor;
        }
        else
        {
          topc = elev.SurfaceBottomColor;
        }
      }
      // apply elevation transparency
      if (topc.A == 255)
      {
        topc = Color.FromArgb((int)elev.Transparency, topc);
      }

      // apply shading
      if (!elev.IsShaded)
      {
        // An unshaded bar uses the background grey for its top, which replaces the colour chosen
        // above.
        topc = elev.grayBrush.Color;
      }

      Color shadedtopColor = topc;


      // apply contour
      double pointTheo = double.NaN;

      if (c.Contour.IsZoned)
      {
        Vector4 origin = new Vector4(myPoint.X, myPoint.Y, myPoint.Z);
        double roll = origin.DistanceTo(MainView.eyeTarget);
        origin.Z = c.Bar.Origin;
        // The zone colour comes from whichever end of the bar lies farther from the eye target,
        // either the top Z or the origin.
        if (origin.DistanceTo(MainView.eyeTarget) > roll)
        {
          topc = c.Contour.GetZoneColor(myPoint.Z, shadedtopColor);
        }
        else
        {
          topc = c.Contour.GetZoneColor(c.Bar.Origin, shadedtopColor);
        }
      }
      if (contoured)
      {
        double[, ] data = c.ChartData.ContourData;
        int rowIndex = NumericHelpers.Divide(myPoint.Rank, gridDS.CountY), colIndex = myPoint.Rank % gridDS.CountY;

        // The contour data may be smaller than the grid, so cells outside its bounds keep the zone
        // colour they already had.
        if (rowIndex < data.GetLength(0) && colIndex < data.GetLength(1))
        {
          pointTheo = data[rowIndex, colIndex];
          topc = c.Contour.GetZoneColor(pointTheo, View.BackColor);
        }
      }

      if (myPoint.Z > c.Bar.Origin)
      {
        elevPen.Color = elev.MeshTopColor;
      }
      else
      {
        elevPen.Color = elev.MeshBottomColor;
      }

      if (!elev.IsMeshed)
        Bars.DrawBar(g, c, pt, null, topc, shadedtopColor,
          columnWidth,
          rowWidth,
          colfarWidth,
          rowfarWidth,
          contoured,
          c.Elevation.IsShaded,myPoint.Rank);
      else
      {
        Bars.DrawBar(g, c, pt, elevPen, topc, shadedtopColor,
          columnWidth,
          rowWidth,
          colfarWidth,
          rowfarWidth,
          contoured,
          c.Elevation.IsShaded, myPoint.Rank);
      }
    }

    private void DrawInteractionAxis(
      Graphics gx,
      Pen xPen,
      Vector4 boxOrigin,
      Vector4 boxTerminus,
      string neg,
      string pos)
    {
      float p1x = (float)boxOrigin.X;
      float p1y = (float)boxOrigin.Y;
      float p2x = (float)boxTerminus.X;
      float p2y = (float)boxTerminus.Y;

      gx.DrawLine(xPen, p1x, p1y,
                            p2x, p2y);

      string errMsg;
      errMsg = neg;
      gx.DrawString(errMsg, LabelFont, SystemBrushes.ControlText, p1x, p1y);
      errMsg = pos;
      gx.DrawString(errMsg, LabelFont, SystemBrushes.ControlText, p2x, p2y);
    }

    /// <summary>
    /// Draws the interactive axes; only occurs while the chart
    /// is being rotated interactively.
    /// </summary>
    private void DrawInteractionAxes(
      Graphics gx)
    {
      // Change the xformed axes as needed.
      AxisPen.EndCap = LineCap.ArrowAnchor;

      Vector4 ooa = new Vector4();
      Vector4 oot = new Vector4();

      // transform the interactive axis data for drawing
      ooa.Set(1f, 0f, 0f);
      oot.Set(-1f, 0f, 0f);
      AxisPen.Color = Color.Red;
      ooa.Transform(MainView.viewTransform);
      oot.Transform(MainView.viewTransform);
      // The axis being rotated is drawn with a 0.02 pen and the others with width 0, the thinnest
      // line.
      if (MainView.Interaction.CurrentAxis == AxisTypeEnum.AxisX)
        AxisPen.Width = 0.02f;
      else
        AxisPen.Width = 0;
      DrawInteractionAxis(gx, AxisPen, ooa, oot, "-X", "+X");

      // transform the interactive axis data for drawing
      ooa.Set(0f, -1f, 0f);
      oot.Set(0f, 1f, 0f);
      AxisPen.Color = Color.Green;
      ooa.Transform(MainView.viewTransform);
      oot.Transform(MainView.viewTransform);
      if (MainView.Interaction.CurrentAxis == AxisTypeEnum.AxisY)
        AxisPen.Width = 0.02f;
      else
        AxisPen.Width = 0;
      DrawInteractionAxis(gx, AxisPen, ooa, oot, "-Y", "+Y");

      // transform the interactive axis data for drawing
      ooa.Set(0f, 0f, -1f);
      oot.Set(0f, 0f, 1f);
      AxisPen.Color = Color.Blue;
      ooa.Transform(MainView.viewTransform);
      oot.Transform(MainView.viewTransform);
      if (MainView.Interaction.CurrentAxis == AxisTypeEnum.AxisZ)
        AxisPen.Width = 0.02f;
      else
        AxisPen.Width = 0;
      DrawInteractionAxis(gx, AxisPen, ooa, oot, "-Z", "+Z");
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool MeshEnabled
    {
      set
      {
        // This is a static switch, so it changes the surface building mode for every chart area.
        // The viewChanged flag is set so the cells are rebuilt with the new layout.
        SurfaceContourBuilder.UseDepthSort = value;
        View.viewChanged = true;
        NotifyChanges();
      }
      get
      {
        return SurfaceContourBuilder.UseDepthSort;
      }
    }

    /// <summary>
    /// Gets the 3d-view object.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets the 3d-view object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Chart3DView View
    {
      get
      {
        return MainView;
      }
    }

    /// <summary>
    /// The Chart3DAxis object contains properties and methods for defining a 3D axis.
    /// Use the AxisX, AxisY and AxisZ properties to access individual 3D axis or get the axis from
    /// Axes collection.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets the X axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Chart3DAxis AxisX
    {
      get { return XAxis; }
    }

    /// <summary>
    /// The Chart3DAxis object contains properties and methods for defining a 3D axis.
    /// Use the AxisX, AxisY and AxisZ properties to access individual 3D axis or get the axis from
    /// Axes collection.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets the Y axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Chart3DAxis AxisY
    {
      get { return YAxis; }
    }

    /// <summary>
    /// The Chart3DAxis object contains properties and methods for defining a 3D axis.
    /// Use the AxisX, AxisY and AxisZ properties to access individual 3D axis or get the axis from
    /// Axes collection.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets the Z axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Chart3DAxis AxisZ
    {
      get { return ZAxis; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [LocalizedDescription("Gets the axes collection object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Chart3DAxisCollection Axes
    {
      get { return AxisCollection; }
    }

    /// <summary>
    /// Determines the applied style to the current chart area.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal baseChartStyle BaseStyle
    {
      get { return base.Style2; }
    }

    /// <summary>
    /// Gets the chart area style.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets the chart area style")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Style Style
    {
      get { return Chart.AreaStyle; }
    }

    /// <summary>
    /// Gets or sets the location of the ChartArea in chart control client coordinates. Modifying this value will change LocationDefault.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [LocalizedDescription("Gets or sets the location of the ChartArea in chart control client coordinates.  Modifying this value will change LocationDefault.")]
    public Point Location
    {
      get
      {
        return base.Location;
      }

      set
      {
        base.Location = value;
      }
    }

    /// <summary>
    /// Gets or sets the default location of the ChartArea.  Negative values will allow autopositioning.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets or sets the default location of the ChartArea.  Negative values will allow autopositioning.")]
    public Point LocationDefault
    {
      get
      {
        return base.LocationDefault;
      }

      set
      {
        base.LocationDefault = value;
      }
    }

    /// <summary>
    /// Gets or sets the size of the ChartArea in chart control client coordinates. Modifying this value will change SizeDefault.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets or sets the size of the ChartArea in chart control client coordinates.  Modifying this value will change SizeDefault.")]
    public Size Size
    {
      get
      {
        return base.Size;
      }

      set
      {
        base.Size = value;
      }
    }

    /// <summary>
    /// Gets or sets the default size of the ChartArea.  Negative values will allow autopositioning.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizedDescription("Gets or sets the default size of the ChartArea.  Negative values will allow autopositioning.")]
    public Size SizeDefault
    {
      get
      {
        return base.SizeDefault;
      }

      set
      {
        base.SizeDefault = value;
      }
    }

    /// <summary>
    /// Gets or sets the value of the Text property of the ChartArea object of the Chart3D control.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

    // Determine if zones are shown.
    internal bool ShowZones
    {
      get
      {
        if (Chart.IsInitializing)
          return false;

        // Zoned contours count as zones only when they are shaded. When unshaded, ShowContours
        // reports them instead.
        return (Groups[0].Contour.IsZoned && Groups[0].Elevation.IsShaded) ||
          View.Ceiling.IsZoned || View.Floor.IsZoned;
      }
    }

    // Determine if contours are shown.
    internal bool ShowContours
    {
      get
      {
        if (Chart.IsInitializing)
          return false;

        return Groups[0].Contour.IsContoured ||
          (Groups[0].Contour.IsZoned && !Groups[0].Elevation.IsShaded) ||
          View.Ceiling.IsContoured || View.Floor.IsContoured;
      }
    }

    internal bool HasSurfaceData
    {
      get
      {
        if (Chart == null || Groups == null || Groups[0].ChartData == null)
          return false;
        if (Chart.IsInitializing)
        {
          if (Groups[0].ChartData.Set != null)
            return true;
          else return false;
        }
        if (Groups[0].ChartData.Set == null)
          return false;
        // Point data sets always report surface data, whatever the contour settings are.
        if (Groups[0].ChartData.Set.LayoutKind == DataLayoutEnum.PointData)
          return true;
        if (Groups[0].Contour == null || Groups[0].Elevation == null)
          return false;
        if (Groups[0].Contour.Enabled)
        {
          if (Groups[0].ChartType != Chart3DTypeEnum.Scatter)
          {
            if (Groups[0].Contour.IsContoured || Groups[0].Contour.IsZoned)
            {
              if (Groups[0].Elevation.IsMeshed || Groups[0].Elevation.IsShaded)
                return true;
            }
          }
          if (Groups[0].ChartType == Chart3DTypeEnum.Scatter && 
            Groups[0].Contour.IsZoned)
            return true;
          if (View == null)
            return false;
          if (Groups[0].ChartType == Chart3DTypeEnum.Surface)
          {
            if (View.Ceiling.IsProjected || View.Floor.IsProjected)
              return true;
          }
        }
        return false;
      }
    }

    internal C1Chart3D Chart2
    {
      get
      {
        return Chart;
      }
    }

    /// <summary>
    /// This method is used by the property browser to notify the Chart
    /// control that an update is required.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public override void NotifyChanges()
    {
      base.NotifyChanges();
      if (Chart != null && !Chart.IsInitializing)
      {
        if (Chart.Legend != null)
          Chart.Legend.NotifyChanges();
      }
    }
  }
  #endregion
}

#region data structures
/// <summary>
/// Helper class for quick bar polygon sorting and
/// encapsulating the necessary polygon rendering
/// behaviors and attributes.
/// </summary>
internal class PolygonFace : IComparable
{
  public PointF[] Vertices = new PointF[4];
  public double Depth;
  public bool IsVisible;
  public int SeriesIndex;
  public int PointIndex;

  /// <summary>
  /// Sorts faces from high to low depth.
  /// </summary>
  /// <param name="o">The face to sort against.</param>
  /// <returns>A signed integer that indicates whether the current face precedes, follows,
  /// or occurs in the same position in the sort order.</returns>
  public int CompareTo(object o)
  {
    PolygonFace shapeBox = (PolygonFace)o;
    // The comparison is reversed so that the sort puts faces in descending depth order, farthest
    // first, for painter's order drawing.
    if (Depth > shapeBox.Depth)
    {
      return -1;
    }
    else if (Depth < shapeBox.Depth)
    {
      return 1;
    }
    else
    {
      return 0;
    }
  }

  public void Draw(Graphics g, Pen wirePen, Brush fillBrush)
  {
    if (fillBrush != null)
    {
      g.FillPolygon(fillBrush, Vertices);
    }
    if (wirePen != null)
    {
      g.DrawPolygon(wirePen, Vertices);
    }
  }

  public bool HitTest(float hitX, float hitY)
  {
    // The polygon is closed by repeating the first vertex, so 5 points are passed for 4 corners.
    PointF[] closedPoly = new PointF[5];
    closedPoly[0] = Vertices[0];
    closedPoly[1] = Vertices[1];
    closedPoly[2] = Vertices[2];
    closedPoly[3] = Vertices[3];
    closedPoly[4] = Vertices[0];

    return NumericHelpers.IsConvexPolygon(5, closedPoly, hitX, hitY);
  }
}
#endregion
