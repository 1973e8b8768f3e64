/*
 * Measures and draws a chart legend: entries taken from series items, each with a symbol or image
 * and a name, optionally split into named groups, under an optional title and inside a border.
 * GetDesiredSize must run before Render, because it builds the group list, the per-entry height
 * list and the needScroll flag that Render and the scroll helpers then read. Render walks the
 * items with the same filters and in the same order, lays them out in columns or rows, and records
 * each entry's rectangle for HitTest. It also reports the scroll range to a legend that supports
 * scrolling. Item counts, names, styles and symbols come from the series, or from pie and treemap
 * label lists when there is no series.
 */
namespace C1.Chart
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;

  /// <summary>
  /// Contains properties that specify the position, style, title and other properties of a chart legend.
  /// </summary>
  /// <remarks>
  /// This class is not intended to be used directly from your code. Its full name could be changed in future versions.
  /// </remarks>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class LegendRenderer
  {
    #region Fileds

    private ILegend _legend;
    private IChartBase _chart;
    /// <summary>
    /// Number of entries (group headers and items) whose running height th still fits inside rc
    /// during the last Render; RenderScrollBar turns it into the page size.
    /// </summary>
    private int npage;
    /// <summary>
    /// Running count of vertical-layout entries visited in the current Render; it is the unit that
    /// the scroll offset is measured in.
    /// </summary>
    private int current;
    /// <summary>
    /// Running total, in pixels, of header and item heights visited in the current Render,
    /// including the gaps between groups when scrolling.
    /// </summary>
    private int th;
    /// <summary>
    /// Item area of the last Render, after the border and the title have been removed; it bounds
    /// the drawn items, the page count and the scroll bar.
    /// </summary>
    private _Rect rc;
    /// <summary>
    /// Page size last given to the scroll bar (npage - 1, or 0 when the bar is hidden).
    /// GetScrollPosition reads it during the next Render, before it is recomputed.
    /// </summary>
    int largeChange;
    /// <summary>
    /// Set by the group-level GetDesiredSize overload on each call, so with groups it reflects the
    /// last group measured; it adds scroll bar width to the size and makes Render show the bar.
    /// </summary>
    bool needScroll;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the Legend class.
    /// </summary>
    /// <param name="chart">The chart containing this legend</param>
    public LegendRenderer(IChartBase chart, ILegend legend)
    {
      _chart = chart;
      _legend = legend;
    }

    /// <summary>
    /// Legends that do not implement IScrollableLegend report no scroll bars, so their columns
    /// always wrap instead of scrolling.
    /// </summary>
    LegendScrollBars ScrollBars
    {
      get
      {
        var scrLegend = _legend as IScrollableLegend;
        if (scrLegend == null)
          return LegendScrollBars.None;
        return scrLegend.ScrollBars;
      }
    }

    /// <summary>
    /// Falls back to a 12 by 12 extent when the legend cannot scroll.
    /// </summary>
    _Size ScrollBarSize
    {
      get
      {
        var scrLegend = _legend as IScrollableLegend;
        if (scrLegend == null)
          return new _Size(12, 12);
        return scrLegend.ScrollBarExtent;
      }
    }
    #endregion

    #region Legend Size

    /// <summary>
    /// Gets the size of the legend.
    /// </summary>
    internal _Rect Rect
    {
      get
      {
        return rc;
      }
    }

    /// <summary>
    /// One legend group: its header name, the distinct series that have at least one item in it,
    /// and its measured size. Gap is the spacing in pixels placed between consecutive groups.
    /// </summary>
    class GroupData
    {
      public string Name;
      public _Size Size;
      public IList<ISeries> ChartSeries;
      public const double Gap = 10;
      public GroupData(string name)
      {
        Name = name;
        Size = new _Size(0, 0);
        ChartSeries = new List<ISeries>();
      }
    }

    /// <summary>
    /// Built by GetDesiredSize; null when there are no items or when every item falls in a single
    /// unnamed group, which makes both measuring and rendering use the ungrouped path.
    /// </summary>
    List<GroupData> groupDataList;

    /// <summary>
    /// Returns the desired size of this legend.
    /// </summary>
    public _Size GetDesiredSize(IRenderEngine engine, double w, double h)
    {
      // Resets the per-layout state first, so each measure starts with no groups and an empty
      // height list.
      var chartSeries = this.Chart == null ? null : this.Chart.Series;
      groupDataList = null;
      _Size szLegend = new _Size(0, 0);
      heights.Clear();

      // legend title
      _Size szTitle = new _Size();
      var title = _legend.Title;
      if (!string.IsNullOrEmpty(title))
      {
        var style = ((IStyleProvider)_legend).GetStyle("Title");
        engine.SetFont(style.Font);
        szTitle = engine.MeasureString(title);
        // Title height is padded by 30%; Render applies the same factor, so the measured and drawn
        // layouts agree.
        szTitle.Height *= 1.3;
      }

      if (chartSeries != null && chartSeries.Count > 0)
      {
        groupDataList = new List<GroupData>();
        GroupData gdata = null;
        for (var j = 0; j < chartSeries.Count; j++)
        {
          // Only series shown in the legend are grouped, and within them only items that have a
          // name or an image.
          if (chartSeries[j].Visibility != SeriesVisibility.Visible &&
            chartSeries[j].Visibility != SeriesVisibility.Legend) continue;
          int n = GetItemsCount(chartSeries[j]);
          _Size sz;
          for (var i = 0; i < n; i++)
          {
            if (string.IsNullOrEmpty(GetItemName(chartSeries[j], i)) &&
                GetItemImageSource(chartSeries[j], i, out sz) == null)
            {
              continue;
            }
            string groupName = chartSeries[j].GetLegendItemGroup(i);
            gdata = groupDataList.FirstOrDefault(gd => gd.Name == groupName);
            if (gdata == null)
            {
              gdata = new GroupData(groupName);
              // The unnamed group is kept first so its items appear before any named group.
              if (string.IsNullOrEmpty(groupName))
              {
                groupDataList.Insert(0, gdata);
              }
              else
              {
                groupDataList.Add(gdata);
              }
            }
            if (!gdata.ChartSeries.Contains(chartSeries[j]))
            {
              gdata.ChartSeries.Add(chartSeries[j]);
            }
          }
        }
        // A lone unnamed group is the same as no grouping, so the list is dropped and the plain
        // path below measures everything.
        if (groupDataList.Count == 1 && string.IsNullOrEmpty(gdata.Name))
          groupDataList = null;
        if (groupDataList != null && groupDataList.Count >= 1)
        {
          szLegend = new _Size(0, 0);
          var pos = this.GetPosition(w, h);
          var vertical = pos == Position.Left || pos == Position.Right;
          // Groups stack along the legend's axis: side legends stack heights and keep the widest
          // width, top and bottom legends do the reverse. The space left for later groups shrinks
          // by each group's extent. For example, two side groups of heights 40 and 60 give 40 + 10
          // + 60 + 10, minus the trailing gap, = 110.
          foreach (var g in groupDataList)
          {
            g.Size = GetDesiredSize(engine, w, h, g.ChartSeries, g.Name);
            if (vertical)
            {
              h -= g.Size.Height;
              szLegend.Height += g.Size.Height + GroupData.Gap;
              szLegend.Width = Math.Max(szLegend.Width, g.Size.Width);
            }
            else
            {
              w -= g.Size.Width;
              szLegend.Width += g.Size.Width + GroupData.Gap;
              szLegend.Height = Math.Max(szLegend.Height, g.Size.Height);
            }
          }
          if (vertical)
            szLegend.Height -= GroupData.Gap;
          else
            szLegend.Width -= GroupData.Gap;
        }
      }

      // A width of zero means no grouping was used (or nothing was measured), so all series are
      // measured as one ungrouped block.
      if (szLegend.Width == 0)
      {
        szLegend = GetDesiredSize(engine, w, h, chartSeries, null);
      }

      szLegend.Height += szTitle.Height;
      szLegend.Width = Math.Max(szLegend.Width, szTitle.Width);

      // The scroll bar is drawn inside the legend, so its width is added to the content width.
      if (needScroll)
      {
        szLegend.Width += ScrollBarSize.Width;
      }

      // border
      var border = ((IStyleProvider)_legend).GetStyle("Border");
      // The border is drawn inside the legend rectangle, so its thickness is added on each side.
      if (border != null && border.Stroke != null && border.StrokeThickness > 0)
      {
        szLegend.Width += 2 * border.StrokeThickness;
        szLegend.Height += 2 * border.StrokeThickness;
      }
      return szLegend;
    }

    /// <summary>
    /// Heights in pixels of the vertical-layout entries in display order: group headers (plus the
    /// gap for every header after the first) and each item. GetScrollPosition uses them to clamp
    /// the scroll offset.
    /// </summary>
    List<int> heights = new List<int>();

    /// <summary>
    /// Returns the desired size of this legend.
    /// </summary>
    public _Size GetDesiredSize(IRenderEngine engine, double w, double h, IList<ISeries> chartSeries, string groupName)
    {
      // item style
      _Style styleItem = ((IStyleProvider)_legend).GetStyle(null);

      // In a top or bottom legend with several groups, an unnamed group gets a blank header name,
      // so it reserves a header line like its neighbours.
      var pos = this.GetPosition(w, h);
      var vertical = pos == Position.Left || pos == Position.Right;
      if (string.IsNullOrEmpty(groupName) && groupDataList != null && groupDataList.Count > 1 && !vertical)
      {
        groupName = " ";
      }
      // group header
      _Size szGroup = new _Size();
      if (!string.IsNullOrEmpty(groupName))
      {
        var style = ((IStyleProvider)_legend).GetStyle("GroupHeader");
        engine.SetFont(style.Font);
        szGroup = engine.MeasureString(groupName);
        // Header height is padded by 10%, as in Render.
        szGroup.Height *= 1.1;
        if (heights.Count > 0)
        {
          heights.Add((int)(szGroup.Height + GroupData.Gap));
        }
        else
        {
          heights.Add((int)szGroup.Height);
        }
      }

      _Size szTotal = new _Size();
      // With no series list the loop makes one pass with a null series, and items then come from
      // the pie or treemap labels.
      var count = chartSeries == null ? 1 : chartSeries.Count;
      double width = 0, height = 0;
      var orientation = _legend.Orientation;
      // Items flow vertically when the orientation says so, or when it is Auto and the legend sits
      // on the left or right.
      var vert = orientation == Orientation.Vertical || orientation == Orientation.Auto &&
        (pos == Position.Left || pos == Position.Right);
      for (int j = 0; j < count; j++)
      {
        ISeries series = (chartSeries == null) ? null : chartSeries[j];
        int n = GetItemsCount(series);

        for (int i = 0; i < n; i++)
        {
          SeriesVisibility visibility = GetItemVisibility(series);
          string itemName = GetItemName(series, i);

          string itemGroupName = GetItemGroupName(series, i);
          _Size szSymbol;
          object imageSource = GetItemImageSource(series, i, out szSymbol);
          
          // A null and an empty group name are treated as the same group, so the Compare below
          // matches them.
          if (string.IsNullOrEmpty(itemGroupName) && string.IsNullOrEmpty(groupName))
          {
            itemGroupName = groupName;
          }

          if (string.IsNullOrEmpty(itemName) && imageSource == null) continue;

          if (string.Compare(itemGroupName,groupName) != 0)
          {
            continue;
          }

          // Items of hidden or plot-only series take no legend space.
          if ((visibility == SeriesVisibility.Hidden || visibility == SeriesVisibility.Plot))
          {
            continue;
          }
          engine.SetFont(styleItem.Font);
          _Size sz = MeasureLegendItem(engine, itemName, szSymbol);

          if (vert)
          {
            // Without a vertical scroll bar, an item that would pass the height limit starts a new
            // column: the finished column's width is added and the tallest column is kept. For
            // example, with h = 50 and 18-pixel items, the third item (18 + 18 + 18 = 54) wraps.
            // With a vertical scroll bar the column grows without limit.
            if(ScrollBars != LegendScrollBars.Vertical && height + sz.Height > h)
            {
              szTotal.Width += width;
              width = 0;
              if (szTotal.Height < height)
                szTotal.Height = height;
              
              height = 0;
              height += sz.Height;
            } else
            {
              height += sz.Height;
            }
            heights.Add((int)sz.Height);

            if (width < sz.Width) // use max width
              width = sz.Width;
          }
          else
          {
            // In horizontal flow, an item that would pass the width limit starts a new row: the
            // row's height is added and the widest row is kept.
            if (width + sz.Width > w)
            {
              szTotal.Height += height;
              height = 0;
              if (szTotal.Width < width)
                szTotal.Width = width;

              width = 0;
              width += sz.Width;
            }
            else
            {
              width += sz.Width;
            }

            if (height < sz.Height) // use max height
              height = sz.Height;
          }
        }
      }

      // Closes the last open column or row, which the wrap branches have not yet added.
      if (vert)
      {
        if (szTotal.Height < height)
          szTotal.Height = height; // use total height
        szTotal.Width += width;

      }
      else
      {
        if (szTotal.Width < width)
          szTotal.Width = width; // use total width
        szTotal.Height += height;

      }

      szTotal.Height += szGroup.Height;
      szTotal.Width = Math.Max(szTotal.Width, szGroup.Width);

      // Scrolling is needed only in vertical flow with vertical scroll bars enabled and content
      // taller than the space given.
      needScroll = ScrollBars == LegendScrollBars.Vertical && vert && szTotal.Height > h;

      return szTotal;
    }

    #endregion

    #region Render

    /// <summary>
    /// Renders the legend.
    /// </summary>
    /// <param name="engine">The rendering engine.</param>
    /// <param name="pos">The legend positoin.</param>
    /// <param name="rect">The area.</param>
    public void Render(IRenderEngine engine, Position pos, _Rect rect)
    {
      // Hit areas are rebuilt on every render, so HitTest always reflects the last drawn layout.
      _areas.Clear();

      if (pos == Position.None)
      {
        // A legend with no position draws nothing but still hides any scroll bar left from an
        // earlier render.
        RenderScrollBar(false);
        return;
      }

      // render border
      var border = ((IStyleProvider)_legend).GetStyle("Border");
      if (border != null)
      {
        if (border.Fill != null || border.Stroke != null)
        {
          double thickness = border.StrokeThickness;
          border.SetStroke(engine);
          engine.SetFill(border.Fill);

          // The outline is inset by half the stroke so the whole stroke stays inside the
          // rectangle. The content rectangle then shrinks by the full thickness on each side,
          // matching the measure step.
          engine.DrawRect(rect.Left + thickness * 0.5, rect.Top + thickness * 0.5, rect.Width - thickness, rect.Height - thickness);

          if (thickness > 0)
          {
            rect.Left += thickness;
            rect.Width -= 2.0 * thickness;
            rect.Top += thickness;
            rect.Height -= 2.0 * thickness;
          }
        }
      }
      engine.SetClipRect(rect);

      // render title
      var title = _legend.Title;
      if (!string.IsNullOrEmpty(title))
      {
        var style = ((IStyleProvider)_legend).GetStyle("Title");
        engine.SetFont(style.Font);
        engine.SetFill(style.Stroke);

        _Size szTitle = engine.MeasureString(title);
        // The title is centered horizontally and drawn a little below the top edge; the area then
        // loses 1.3 times its height, as measured.
        RenderUtils.RenderText(engine, title, new _Point(rect.Left + 0.5 * rect.Width, rect.Top + 0.2 * szTitle.Height),
          1, 0, null, null, null, false);
        szTitle.Height *= 1.3;
        rect.Top += szTitle.Height;
        rect.Height -= szTitle.Height;
      }

      // render items
      var chartSeries = this.Chart == null ? null : this.Chart.Series;
      int n = chartSeries == null ? GetItemsCount(null) : chartSeries.Count;

      rc = new _Rect(rect.Left, rect.Top, rect.Width, rect.Height);
      // Scroll counters restart for each render; the group and item passes below accumulate them.
      current = npage = th = 0;
      if (groupDataList != null && groupDataList.Count > 0)
      {
        foreach (var g in groupDataList)
        {
          // Each group gets its measured size; side legends stretch it to the full item width.
          var size = new _Rect(rect.Left, rect.Top, g.Size.Width, g.Size.Height);
          bool vertical = pos == Position.Left || pos == Position.Right;
          if (vertical)
            size.Width = rc.Width;

          _Point end = this.Render(engine, pos, size, g.ChartSeries, g.Name);
          if (vertical)
          {
            // When scrolling, groups follow each other at the point where the previous group's
            // items ended, because scrolled-out entries take no space. The gap is added only when
            // that group drew something below the area top.
            if (needScroll)
            {
              if (end.Y > rc.Top) // re-offset 
              {
                end.Y += GroupData.Gap;
              }
              rect.Top = end.Y;
              th += (int)GroupData.Gap;
            }
            else
            {
              // Without scrolling, the next group starts after the previous group's measured
              // height plus the gap.
              rect.Top += size.Height + GroupData.Gap;
            }
          }
          else
          {
            rect.Left += size.Width + GroupData.Gap;
          }
        }

        RenderScrollBar(needScroll);

        ResetClip(engine);
        return;
      }

      this.Render(engine, pos, rect, chartSeries, null);

      RenderScrollBar(needScroll);

      ResetClip(engine);
    }


    /// <summary>
    /// Any exception raised while clearing the clip is ignored, so rendering always ends without
    /// it.
    /// </summary>
    private void ResetClip(IRenderEngine engine)
    {
      // reset clip region
      try
      {
        engine.SetClipRect(null);
      } catch { };
    }

    private void RenderScrollBar(bool show)
    {
      IScrollableLegend scrLegend = _legend as IScrollableLegend;
      if (scrLegend == null)
        return;

      // The page size is one less than the number of entries that fit. The bar is shown only when
      // needScroll is set and at least one entry fits, placed at the right edge of the item area,
      // with current as the total entry count.
      largeChange = npage - 1;
      if (show && largeChange >= 0)
      {
        double w = ScrollBarSize.Width;
        scrLegend.ScrollArea(new _Rect(rc.Right - w, rc.Top, w, rc.Height), 0, current, largeChange);
      }
      else
      {
        largeChange = 0;
        scrLegend.HideScroll();
      }
    }

    /// <summary>
    /// Reads the user's scroll offset, which is ignored for horizontal orientation or a legend that
    /// cannot scroll. An offset beyond the end is pulled back so that the last entries still fill
    /// the area.
    /// </summary>
    private int GetScrollPosition()
    {
      int pos = _legend is IScrollableLegend && _legend.Orientation != Orientation.Horizontal ? ((IScrollableLegend)_legend).ScrollOffset : 0;
      // When clamping, entry heights are summed from the end until they cover rc.Height. For
      // example, with five 20-pixel entries and a 50-pixel area, the sum reaches 60 at index 2,
      // giving 4. If the heights never reach the area height, pos ends at -1.
      if (pos > heights.Count - largeChange + 1)
      {
        int height = 0;
        pos = heights.Count - 1;
        for (; pos >= 0; --pos)
        {
          height += heights[pos];
          if (height >= rc.Height)
          {
            pos += 2;
            break;
          }
        }
      }
      return pos;
    }

    /// <summary>
    /// Renders the legend.
    /// </summary>
    /// <param name="engine">The rendering engine.</param>
    /// <param name="pos">The legend position.</param>
    /// <param name="rect">The area.</param>
    /// <param name="chartSeries">The series to render.</param>
    /// <param name="groupName">The legend group name.</param>
    /// <returns></returns>
    public _Point Render(IRenderEngine engine, Position pos, _Rect rect, IList<ISeries> chartSeries, string groupName)
    {
      // item style
      _Style styleItem = ((IStyleProvider)_legend).GetStyle(null);

      // Start of this group's block; pt moves from here, and the final pt is returned so the
      // caller can place the next group.
      _Point start = new _Point(rect.Left, rect.Top);

      var vertical = pos == Position.Left || pos == Position.Right;
      // Same blank header rule as in measuring, so the two passes agree.
      if (string.IsNullOrEmpty(groupName) && groupDataList != null && groupDataList.Count > 1 && !vertical)
      {
        groupName = " ";
      }

      int scrollPos = GetScrollPosition();

      // draw group header
      if (!string.IsNullOrEmpty(groupName))
      {
        var style = ((IStyleProvider)_legend).GetStyle("GroupHeader");
        engine.SetFont(style.Font);
        object stroke = style.Stroke;
        // The header is drawn at half opacity when no series in the group is fully visible, for
        // example when all of them are legend-only.
        if (chartSeries.FirstOrDefault(cs => cs.Visibility == SeriesVisibility.Visible) == null)
        {
          engine.SetFill(engine.SetOpacity(stroke, 0.5));
        }
        else
        {
          engine.SetFill(stroke);
        }
        _Size szGroup = engine.MeasureString(groupName);
        // A header before the scroll position is skipped and takes no space. It still counts
        // toward the height, the page count and the entry index, so scroll positions line up with
        // the heights list.
        if (current >= scrollPos)
        {
          RenderUtils.RenderText(engine, groupName, new _Point(rect.Left + 0.5 * rect.Width, rect.Top),
            1, 0, null, null, null, false);
          start.Y += szGroup.Height * 1.1;
        }
        th += (int)(szGroup.Height * 1.1);
        if (th <= rc.Height)
        {
          ++npage;
        }
        current++;
      }


      int count = chartSeries == null ? 1 : chartSeries.Count;
      _Point pt = start.Clone();
      double width = 0, height = 0;
      var orientation = _legend.Orientation;
      var vert = orientation == Orientation.Vertical || orientation == Orientation.Auto &&
        (pos == Position.Left || pos == Position.Right);

      // Width of the widest item in the current column; it sets how far the next column moves
      // right.
      double cellWidth = 0; 
      
      //boolean flag for displaying Legend in reverse order.
       bool reversed = _chart.Legend.Reversed;

     // Reversing walks the series from last to first. For pie and treemap charts the items inside
     // each series are also reversed.
     var isPieOrTreemap = reversed && (PieChart != null || TreeMap != null);
      for (int j = reversed ? count - 1 : 0; reversed ? 0 <= j : j < count; j = reversed ? j-1: j + 1)
      {
        ISeries series = (chartSeries == null) ? null : chartSeries[j];
        int n = GetItemsCount(series);
        SeriesVisibility visibility = GetItemVisibility(series);
        for (int i = 0; i < n; i++)

        {
          //show series item in reversed order in case of treeMap & pie chart.
          int itemIndex = (isPieOrTreemap) ? n-i-1 : i;

          string itemName = GetItemName(series, itemIndex);

          string itemGroupName = GetItemGroupName(series, itemIndex);
          _Size szSymbol;
          object imageSource = GetItemImageSource(series, itemIndex, out szSymbol);
          if (string.IsNullOrEmpty(itemGroupName) && string.IsNullOrEmpty(groupName))
          {
            itemGroupName = groupName;
          }
          if (string.IsNullOrEmpty(itemName) && imageSource == null) continue ;

          if(string.Compare(itemGroupName, groupName) != 0)
          {
              continue;
          }

            if ((visibility == SeriesVisibility.Hidden || visibility == SeriesVisibility.Plot))
            {
                continue; 
            }
            engine.SetFont(styleItem.Font);
          _Size sz = MeasureLegendItem(engine, itemName, szSymbol);

          if (vert)
          {
            // Items wrap to a new column or row when they would pass this block's edge by more
            // than one pixel; the pixel allows for rounding. As in measuring, columns do not wrap
            // when vertical scrolling is on.
            if (ScrollBars != LegendScrollBars.Vertical && pt.Y + sz.Height - (start.Y + rect.Height) > 1)
            {
              pt.Y = start.Y;
              pt.X += cellWidth;
              cellWidth = 0;
            }
          }
          else
          {
            if (pt.X + sz.Width - (start.X + rect.Width) > 1)
            {
              pt.X = start.X;
              pt.Y += height;
              height = 0;
            }
          }
          var irect = new _Rect(pt.X, pt.Y, sz.Width, sz.Height);

          bool mustAdd = true;
          if (visibility == SeriesVisibility.Legend || visibility == SeriesVisibility.Visible)
          {
            if (vert)
            {
              // In vertical flow, items before the scroll position are not drawn, not hit-testable
              // and take no space. The subtraction cancels the advance applied further down. Items
              // past the bottom of the area are counted but not drawn.
              if (current >= scrollPos)
              {
                if (irect.Bottom <= rc.Bottom + 1)
                {
                  DrawLegendItem(engine, series, itemIndex, irect);
                }
              }
              else
              {
                mustAdd = false;
                pt.Y -= sz.Height;
              }
              th += (int)sz.Height;
              if (th <= rc.Height)
              {
                ++npage;
              }
              current++;
            }
            else
            {
              // Horizontal flow does not scroll, so every item is drawn.
              DrawLegendItem(engine, series, itemIndex, irect);
            }
          }

          if (mustAdd)
          {
            _areas.Add(new RectInfo()
            {
              Rect = irect,
              Index = series == null ? itemIndex : this.Chart.Series.IndexOf(series)
            });
          }

          if (vert)
          {
            pt.Y += sz.Height;
            if (cellWidth < sz.Width) // use max width
              cellWidth = sz.Width;
          }
          else
          {
            pt.X += sz.Width;
            if (height < sz.Height) // use max height
              height =  sz.Height;
          }

        }
        // Clears the fill after each series so the next one starts from its own style.
        engine.SetFill(null);
      }

      return pt;
    }



    /// <summary>
    /// Auto places the legend at the right of wide or square areas and at the bottom of tall ones;
    /// for example, 800 by 400 gives Right.
    /// </summary>
    public Position GetPosition(double w, double h)
    {
      return _legend.Position == Position.Auto
        ? w >= h ? Position.Right : Position.Bottom
        : _legend.Position;
    }

    #endregion

    #region Hit test

    class RectInfo
    {
      public _Rect Rect { get; set; }
      public int Index { get; set; }
    }

    List<RectInfo> _areas = new List<RectInfo>();

    
    /// <summary>
    /// Returns the index of legend entry based on mouse position.
    /// </summary>
    /// <param name="pt">The point in chart coordinates.</param>
    /// <returns>Returns the index of legend entry. If not found, returns -1</returns>
    public int HitTest(_Point pt)
    {
      var areas = _areas;
      for (int i = 0; i < _areas.Count; i++)
      {
        var info = areas[i];
        if(info == null) continue;
        if (info.Rect.Contains(pt.X, pt.Y))
        {
          return info.Index;
        }
      }
      return -1;
    }
    #endregion

    #region helpers

    /// <summary>
    /// Gets the chart as an <see cref="IChart"/>, or null.
    /// </summary>
    protected IChart Chart
    {
      get
      {
        return this._chart as IChart;
      }
    }

    IPieChart PieChart
    {
      get
      {
        return _chart as IPieChart;
      }
    }

    ITreeMap TreeMap
    {
      get
      {
        return _chart as ITreeMap;
      }
    }

    /// <summary>
    /// Reads Chart without a null check; GetItemsCount and GetItemName call it only when they are
    /// given a series. The first series' own type decides, falling back to the chart type when that
    /// series has none or when there are no series.
    /// </summary>
    private bool IsFunnelChart
    {
      get
      {
        if (Chart.Series.Count == 0)
        {
          return Chart.ChartType == ChartType.Funnel;
        }

        return Chart.Series[0].ChartType == ChartType.Funnel ||
          (!Chart.Series[0].ChartType.HasValue && Chart.ChartType == ChartType.Funnel);

      }
    }


    /// <summary>
    /// Returns the length of the legend.
    /// </summary>
    /// <returns></returns>
    private int GetItemsCount(ISeries ser)
    {
      if (ser != null)
      {
        if (IsFunnelChart)
        {
          var xitems = this.Chart.GetXItems();
          if (xitems != null)
          {
            return xitems.Count;
          }
          var vals = ser.GetValues(0);
          if (vals != null)
          {
            return vals.Length;
          }
          return 1;
        }
        return ser.GetLegendItemLength();
      }

      if (PieChart != null)
      {
        var labels = PieChart.GetLegendLabels();
        if (labels == null) return 0;
        return labels.Length;
      }

      if (TreeMap != null)
      {
        var labels = TreeMap.GetLegendLabels();
        if (labels == null) return 0;
        return labels.Length;
      }
      return 0;
    }

    /// <summary>
    /// Gets the name at the specified index.
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    private string GetItemName(ISeries ser, int i)
    {
      if (ser != null)
      {
        if (IsFunnelChart)
        {
          var xitems = this.Chart.GetXItems();
          if (xitems != null)
          {
            return xitems[i].ToString();
          }
          var item = ser.GetItem(i);
          object val = null;
          var dRow = item as DataRowView;
          if (dRow != null)
          {
            //BindingX could be empty 
            try
            {
              val = dRow[ser.BindingX];
            }
            catch
            {
              val = null;
            }
          }
          else if (item != null)
          {
            System.Reflection.PropertyInfo pi = item.GetType().GetProperty(ser.BindingX);
            if (pi != null)
            {
              val = pi.GetValue(item, null);
            }
          }

          if (val != null)
          {
            return val.ToString();
          }
          return ser.Name;
        }
        return ser.GetLegendItemName(i);
      }

      if (PieChart != null)
      {
        return PieChart.GetLegendLabels()[i];
      }
      if (TreeMap != null)
      {
        return TreeMap.GetLegendLabels()[i];
      }
      return null;
    }

    private string GetItemGroupName(ISeries ser, int i)
    {
      if (ser != null)
      {
        return ser.GetLegendItemGroup(i);
      }
      return null;
    }

    private object GetItemImageSource(ISeries ser, int i, out _Size size)
    {
      //default image width and height
      size = new _Size(10, 10);
      if (ser != null)
      {
        return ser.GetLegendItemImageSource(i, ref size);
      }
      return null;
    }

    /// <summary>
    /// Returns the chart type of the specified series.
    /// </summary>
    /// <param name="ser"></param>
    /// <returns></returns>
    protected virtual ChartType GetItemChartType(ISeries ser)
    {
      var chart = Chart;
      if (chart != null)
      {
        ChartType? type = ser.ChartType;
        if (!type.HasValue) type = chart.ChartType;
        // Symbol chart types with a zero symbol size show as a plain line, since there is no
        // marker to draw.
        if (ser.SymbolSize == 0 && (type == ChartType.LineSymbols ||
            type == ChartType.SplineSymbols || type == ChartType.StepSymbols))
        {
          type = ChartType.Line;
        }
        return type.Value;
      }
      // Without a chart that implements IChart, entries are drawn as boxes.
      return ChartType.Column;
    }

    /// <summary>
    /// Gets the series symbol style.
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    private _Style GetItemStyle(ISeries ser, int i)
    {
      _Style style = null;
      IChart chart = Chart;
      if (chart != null)
      {
        // Funnel entries use the series' base style, filled with the palette color of the point.
        style = IsFunnelChart ? ((IStyleProvider)ser).GetStyle(null) : ser.GetLegendItemStyle(i);
        if (IsFunnelChart)
        {
          if (style != null && style.Fill == null)
          {
            style.Fill = this.Chart.GetColor(i);
          }
          i = 0;
        }
        // The selected series (waterfall series excepted) shows the chart's Selected style
        // combined over its own.
        if (chart.SelectionMode == ChartSelectionMode.Series && !(ser is IWaterfall) && ser == chart.SelectedSeries)
        {
          var selStyle = ((IStyleProvider)_chart).GetStyle("Selected");
          if (selStyle != null)
          {
            style = selStyle.Combine(style);
          }
        }
      }
      else
      {
        var p = _chart as IPieChart;
        if (p != null)
        {
          int index = p.SelectedIndex;
          var treemap = p as IPieItemLookup;
          // For drill-down pie data the selected index is mapped to its root item, so the matching
          // top-level entry is highlighted; with no such item it becomes -1 and matches nothing.
          if (treemap != null)//check for drill ds
          {
            TreeItem item = treemap.GetAt(index);
            index = item != null ? item.RootIndex : -1;
          }
          if (p.SelectionMode == ChartSelectionMode.Point && i == index)
          {
            var selStyle = ((IStyleProvider)_chart).GetStyle("Selected");
            if (selStyle != null)
            {
              style = selStyle;
            }
          }
        }
      }

      if (style == null)
      {
        style = new _Style()
        {
          StrokeThickness = 1
        };
      }

      // A missing fill takes the palette color for the series index (or the item index with no
      // chart series); the stroke, if missing, takes the same color. Unless the CustomPalette
      // metric is nonzero, the fill is then drawn at 70% opacity.
      if (style.Fill == null)
      {
        if (chart == null)
        {
          style.Fill = _chart.GetColor(i);
        }
        else
        {
          int index = chart.Series.IndexOf(ser);
          style.Fill = chart.GetColor(index);
        }
        if (style.Stroke == null)
        {
          style.Stroke = style.Fill;
        }
        IMetricProvider mp = _chart as IMetricProvider;
        if (mp == null || mp.GetMetric("CustomPalette") == 0)
        {
          style.Fill = RenderUtils.SetOpacity(style.Fill, 0.7);
        }
      }
      return style;
    }

    private SeriesVisibility GetItemVisibility(ISeries ser)
    {
      return (ser != null)
        ? ser.Visibility : SeriesVisibility.Visible;
    }

    private SymbolMarker GetItemMarker(ISeries series)
    {
      return (series != null)
        ? series.SymbolMarker
        : SymbolMarker.Box;
    }

    #endregion

    #region drawing

    private _Size MeasureLegendItem(IRenderEngine engine, string name)
    {
      _Size szSymbol = new _Size(10.0, 10.0);
      return MeasureLegendItem(engine, name, szSymbol);
    }

    /// <summary>
    /// Item size is the symbol plus the text width, plus three margins (before the symbol, between
    /// symbol and text, after the text), with the height the larger of symbol and text plus a
    /// margin above and below. For example, a 10 by 10 symbol with 40 by 15 text gives 62 by 23.
    /// </summary>
    private _Size MeasureLegendItem(IRenderEngine engine, string name, _Size sz)
    {
      if (!string.IsNullOrEmpty(name))
      {
        _Size szText;
        // No wrapping, or no width limit, measures one line. Truncate caps the width at
        // ItemMaxWidth. Wrap measures against that width with unlimited height when the engine
        // supports it, and otherwise falls back to one line.
        if (this._legend.TextWrapping == TextWrapping.NoWrap || this._legend.ItemMaxWidth == 0)
        {
          szText = engine.MeasureString(name);
        }
        else if(this._legend.TextWrapping == TextWrapping.Truncate)
        {
          szText = engine.MeasureString(name);
          szText.Width = Math.Min(szText.Width, this._legend.ItemMaxWidth);
        }
        else
        {
          szText = engine is IRenderEngine2 ? ((IRenderEngine2)engine).MeasureString(name, new _Size(_legend.ItemMaxWidth, double.PositiveInfinity)) : engine.MeasureString(name);
        }
        sz.Width += szText.Width;
        if (sz.Height < szText.Height)
        {
          sz.Height = szText.Height;
        }
      }
      sz.Width += 3 * LEGEND_ITEM_MARGIN;
      sz.Height += 2 * LEGEND_ITEM_MARGIN;
      return sz;
    }

    private const double LEGEND_ITEM_WIDTH = 10;
    private const double LEGEND_ITEM_HEIGHT = 10;
    private const double LEGEND_ITEM_MARGIN = 4;

    private void DrawLegendItem(IRenderEngine engine, ISeries ser, int i, _Rect rect)
    {

      ChartType chartType = GetItemChartType(ser);
      // Items can choose their own chart type, overriding the series type.
      if (ser is IChartTypeItemProvider) chartType = ((IChartTypeItemProvider)ser).GetChartType(i);

      engine.SetStrokeThickness(1);
      double MARGIN = 4.0;

      _Style style = ((IStyleProvider)_legend).GetStyle(null);
      _Style styleItem = GetItemStyle(ser, i);
      Object fill = styleItem.Fill;
      Object stroke = styleItem.Stroke;
      Object textColor = style.Stroke;
      // Legend-only series are drawn at half opacity: symbol, outline and text.
      if (GetItemVisibility(ser) == SeriesVisibility.Legend)
      {
        fill = engine.SetOpacity(fill, 0.5);
        stroke = engine.SetOpacity(stroke, 0.5);
        textColor = engine.SetOpacity(textColor, 0.5);
      }
      engine.SetFill(fill);
      engine.SetStroke(stroke);
      engine.SetStrokeThickness(1.0);
      engine.SetStrokePattern(styleItem.StrokePattern);

      _Size szSymbol;
      var imageSource = GetItemImageSource(ser, i, out szSymbol);

      // The symbol is centered vertically in the entry and starts one margin from its left edge,
      // matching the spacing used in measuring.
      double Y = rect.Top + 0.5 * rect.Height;
      double W = szSymbol.Width;
      double H = szSymbol.Height;

      // A legend image replaces the chart-type symbol.
      if (imageSource != null)
      {
        engine.DrawImage(imageSource, rect.Left + MARGIN, Y - 0.5 * H, W, H);
      }
      else
      {
        switch (chartType)
        {
          case ChartType.Area:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.SplineArea:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            
            break;
          case ChartType.StepArea:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.Column:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.Bar:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.Funnel:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.Histogram:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.RangedHistogram:
            engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
            break;
          case ChartType.Scatter:
          // Point-type markers fill 60% of the symbol box (the smaller side) and are centered in
          // it; open marker kinds are drawn without fill.
          case ChartType.Bubble:
            {
              double w = 0.6 * W;
              double h = 0.6 * H;
              SymbolMarker marker = GetItemMarker(ser);
              ClearFill(engine, marker);
              RenderUtils.DrawSymbol(engine, rect.Left + 0.5 * W + MARGIN, Y, Math.Min(w, h), marker);
            }
            break;
          case ChartType.Line:
            // Line thickness is capped at 10 pixels so the sample fits the entry.
            engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
            engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);

            break;
          case ChartType.Spline:
            engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
            engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
            break;
          case ChartType.Step:
            engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
            engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
            break;
          case ChartType.LineSymbols:
            {
              // Symbol-line types draw the marker first and then a line across the full symbol
              // width.
              double w = 0.6 * W;
              double h = 0.6 * H;
              SymbolMarker marker = GetItemMarker(ser);
              ClearFill(engine, marker);
              RenderUtils.DrawSymbol(engine, rect.Left + 0.5 * W + MARGIN, Y, Math.Min(w, h), marker);

              engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
              engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
            }
            break;
          case ChartType.SplineSymbols:
            {
              double w = 0.6 * W;
              double h = 0.6 * H;
              SymbolMarker marker = GetItemMarker(ser);
              ClearFill(engine, marker);
              RenderUtils.DrawSymbol(engine, rect.Left + 0.5 * W + MARGIN, Y, Math.Min(w, h), marker);

              engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
              engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
            }
            break;
          case ChartType.StepSymbols:
            {
              double w = 0.6 * W;
              double h = 0.6 * H;
              SymbolMarker marker = GetItemMarker(ser);
              ClearFill(engine, marker);
              RenderUtils.DrawSymbol(engine, rect.Left + 0.5 * W + MARGIN, Y, Math.Min(w, h), marker);

              engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
              engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
            }
            break;
          case ChartType.Candlestick:
            {
              engine.DrawRect(rect.Left + MARGIN, Y - 0.5 * H, W, H);
              break;
            }
          case ChartType.HighLowOpenClose:
            {
              engine.SetStrokeThickness(styleItem.StrokeThickness < 10 ? styleItem.StrokeThickness : 10);
              engine.DrawLine(rect.Left + MARGIN, Y, rect.Left + W + MARGIN, Y);
              break;
            }
        }
      }

      string name = GetItemName(ser, i);
      if (!string.IsNullOrEmpty(name))
      {
        engine.SetFill(textColor);
        // Unwrapped text starts two margins plus the symbol width from the left, on the symbol's
        // center line.
        if (this._legend.TextWrapping == TextWrapping.NoWrap || this._legend.ItemMaxWidth == 0)
        {
          RenderUtils.RenderText(engine, name, new _Point(rect.Left + W + 2 * MARGIN, Y), 0, 1,
            null, null, null, false);
        }
        else
        {
          // Wrapped or truncated text goes into a box ItemMaxWidth wide, offset down by half the
          // height of a single-character entry. Truncate limits the box to one line of text
          // height.
          var sz = MeasureLegendItem(engine, "0", szSymbol);
          _Rect textRect = new _Rect(rect.Left + W + 2 * MARGIN, rect.Top + 0.5 * sz.Height,
            this._legend.ItemMaxWidth, rect.Height);

          if(this._legend.TextWrapping == TextWrapping.Truncate)
          {
            textRect.Height = engine.MeasureString("0").Height;
          }
          RenderUtils.RenderText(engine, name, textRect, 0, 1,
                    null, null, null, this._legend.TextWrapping);
        }
      }
    }

    void ClearFill(IRenderEngine engine, SymbolMarker marker)
    {
      // These marker kinds are listed as outline-only, so their fill is cleared before drawing;
      // the rest keep the item fill.
      switch (marker)
      {
        case SymbolMarker.Circle:
        case SymbolMarker.OpenTri:
        case SymbolMarker.OpenInvertedTri:
        case SymbolMarker.Square:
        case SymbolMarker.OpenDiamond:
          engine.SetFill(null);
          break;
        default:
          break;

      }
    }


    #endregion

  }
}
