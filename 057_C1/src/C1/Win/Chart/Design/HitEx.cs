/*
 * Draws design-time highlights over chart controls and lets the user select chart parts such as
 * the legend, header, footer, axes, plot area and series. While the chart is selected, the
 * designer calls a glyph's GetHitTest as the mouse moves; it hit-tests the chart and stores the
 * element under the mouse, and Paint draws that hover state together with the current selection. A
 * left mouse-down goes through ChartBehavior to SelectHitElement, which copies the hovered state
 * into the selection. The chart is then invalidated and needsRefresh is set, so RefreshAdorner
 * rebuilds the designer action UI. ChartBaseDesigner gathers the design services and clears
 * selection when the chart is deselected; SeriesCollectionEditor gives new series unused default
 * names, and ProjectResolver finds the containing project by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Linq;
using System.Collections;
using System.Globalization;
using System.Reflection;
using C1.Chart;


#region ** behaviors

#region ** base behavior
/// <summary>
/// Single glyph covering the whole chart in the adorner window; it keeps the hovered element and
/// the selected element as separate states and paints both.
/// </summary>
class ChartGlyph : Glyph
{
    protected C1.Win.Chart.FlexChartBase chartControl;
    protected BehaviorService behaviorService;
    protected DesignerActionUIService designerActionService;
    protected ISelectionService selectionService;
    /// <summary>
    /// Set whenever the selection changes and cleared by RefreshAdorner, so the designer action UI
    /// is rebuilt at most once for each change.
    /// </summary>
    protected bool needsRefresh;


    protected ChartElement PendingElement = ChartElement.None;
    /// <summary>
    /// Element last reported by the chart's hit test in GetHitTest; painted with a translucent
    /// fill.
    /// </summary>
    protected ChartElement HitElement = ChartElement.None;
    /// <summary>
    /// Element chosen by the last left click; painted as an outline with corner handles.
    /// </summary>
    protected ChartElement SelectedElement = ChartElement.None;


    public ChartElement PendingElement2
    {
        get
        {
            return PendingElement;
        }
        set
        {
            if (PendingElement != value)
            {
                PendingElement = value;
            }
        }
    }

    /// <summary>
    /// Written on every hit test, so the change check keeps repeated moves over the same element
    /// from repainting the adorner window.
    /// </summary>
    public ChartElement HitElement2
    {
        get
        {
            return HitElement;
        }
        set
        {
            if (HitElement != value)
            {
                HitElement = value;

                // Redraw the adorner window so that the hover highlight follows the mouse.
                behaviorService.Invalidate();
            }
        }
    }

    /// <summary>
    /// Virtual so FlexChartGlyph can also track the selected series and axis; a change repaints the
    /// chart and runs the action UI refresh at once.
    /// </summary>
    public virtual ChartElement SelectedElement2
    {
        get
        {
            return SelectedElement;
        }
        set
        {
            if (SelectedElement != value)
            {
                SelectedElement = value;
                chartControl.Invalidate();
                needsRefresh = true;
                RefreshAdorner();

            }
        }
    }


    /// <summary>
    /// The base Glyph gets a ChartBehavior for the same chart, which routes left mouse-downs on
    /// this glyph back to SelectHitElement.
    /// </summary>
    public ChartGlyph(
        BehaviorService behaviorService,
        DesignerActionUIService designerUIService,
        ISelectionService selSvc,
        C1.Win.Chart.FlexChartBase chart)
        : base(new ChartBehavior(chart))
    {
        this.behaviorService = behaviorService;
        designerActionService = designerUIService;
        chartControl = chart;
        selectionService = selSvc;
    }

    /// <summary>
    /// The point is in adorner window coordinates. Clicks outside the chart, or made while the
    /// chart is not selected, change nothing; otherwise the element stored by the last GetHitTest
    /// becomes the selection, so the hit test must already have run for this position.
    /// </summary>
    internal virtual void SelectHitElement(Point p)
    {
        if (!behaviorService.ControlRectInAdornerWindow(chartControl).Contains(p))
        {
            return;
        }

        if (!selectionService.GetComponentSelected(chartControl))
        {
            return;
        }

        // Menu should not show if we just adorn the object w/o getting it select
        SelectedElement2 = HitElement2;


        RefreshAdorner();

    }

    /// <summary>
    /// Covering the chart's full rectangle lets this glyph receive hit tests and paint requests for
    /// any point over the chart.
    /// </summary>
    public override Rectangle Bounds
    {
        get
        {
            Rectangle r = behaviorService.ControlRectInAdornerWindow(chartControl);

            return r;
        }
    }

    // Render the component.
    public override void Paint(PaintEventArgs pe)
    {
        PaintHighlight(pe.Graphics);
    }

    /// <summary>
    /// Returning a cursor claims the point for this glyph and its behavior; returning null leaves
    /// the point to the designer's default handling.
    /// </summary>
    public override Cursor GetHitTest(Point global)
    {
        if (!selectionService.GetComponentSelected(chartControl))
        {
            return null;
        }

        // The adorner-window point is shifted into chart client coordinates; for a chart at (100,
        // 50) in the adorner window, a mouse at (130, 70) becomes (30, 20).
        Point offsetPoint = behaviorService.ControlToAdornerWindow(chartControl);

        global.Offset(-offsetPoint.X, -offsetPoint.Y);

        if (!chartControl.ClientRectangle.Contains(global))
        {
            return null;
        }

        HitTestInfo e = chartControl.HitTest(global);
        if (e != null)
        {
            HitElement2 = e.ChartElement;

            // Only these three elements claim the mouse here; any other element is still recorded
            // as hovered, but the designer keeps handling its clicks.
            if (HitElement2 == C1.Chart.ChartElement.Legend
                || HitElement2 == C1.Chart.ChartElement.Header
                || HitElement2 == C1.Chart.ChartElement.Footer)
                return Cursors.Arrow;
        }
        return null;
    }


    /// <summary>
    /// Hover and selection are drawn independently, so a legend that is both hovered and selected
    /// gets the fill and the handles together.
    /// </summary>
    protected virtual void PaintHighlight(Graphics g)
    {
        if (g == null)
        {
            return;
        }

        if (HitElement2 == C1.Chart.ChartElement.Legend)
        {
            DrawElementBox(
            g,
            GlyphStyles.FillBrush,
            GlyphStyles.OutlineBrush,
            GlyphStyles.OutlinePen,
            GetLegendRect(),
            null,
            ""
            );
        }

        if (SelectedElement2 == C1.Chart.ChartElement.Legend)
        {
            DrawElementBox(
                g,
                null,
                null,
                GlyphStyles.HandlePen,
                GetLegendRect(),
                null, null, true);



        }
        else if (SelectedElement2 == C1.Chart.ChartElement.Header)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                chartControl.Header.GetRect(),
                null, null, true);
        }
        else if (SelectedElement2 == C1.Chart.ChartElement.Footer)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                chartControl.Footer.GetRect(),
                null, null, true);
        }



    }

    /// <summary>
    /// The casts truncate the fractions; a Left of 10.7 and a Width of 20.9 become 10 and 20.
    /// </summary>
    protected Rectangle ToRectangle(C1.Chart._Rect r)
    {
        return new Rectangle(
            (int)r.Left,
            (int)r.Top,
            (int)r.Width,
            (int)r.Height);
    }



    protected C1.Chart._Rect GetLegendRect()
    {
        // The legend's layout rectangle is read through a non-public instance property named Rect,
        // by reflection.
        C1.Chart._Rect r = (C1.Chart._Rect)chartControl.Legend.GetType().GetProperty("Rect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chartControl.Legend);
        r.Inflate(-3, -3);
        return r;
    }

    /// <summary>
    /// The rectangle arrives in chart client coordinates and is moved into adorner window
    /// coordinates. Each part is drawn only when its argument is non-null: the fill, an info tip
    /// above the box, a centred label, and the outline with optional corner handles.
    /// </summary>
    protected void DrawElementBox(
        Graphics g,
        Brush mainBrush,
        Brush labelBrush,
        Pen p,
        C1.Chart._Rect r,
        string label,
        string infoTip = null,
        bool drawPoints = false)
    {
        Rectangle rect = ToRectangle(r);

        // Offset the rect so that it is displayed correctly.
        Point offsetPoint = behaviorService.ControlToAdornerWindow(chartControl);
        rect.Offset(offsetPoint);

        if (mainBrush != null)
            g.FillRectangle(mainBrush, rect);

        if (infoTip != null)
        {
            SizeF size = g.MeasureString(infoTip, GlyphStyles.AxisLabelFont);
            // The tip sits directly above the box on a white background; with rect.Top at 40 and a
            // text height of 18, it spans y 22 to 40.
            g.FillRectangle(Brushes.White, new Rectangle(rect.Left, (int)(rect.Top - size.Height), (int)size.Width, (int)size.Height));
            g.DrawString(infoTip, GlyphStyles.AxisLabelFont, labelBrush, new PointF(rect.Left, (int)(rect.Top - size.Height)));

        }

        if (label != null)
        {
            SizeF size = g.MeasureString(label, GlyphStyles.TitleFont);
            // The label is centred; with Left 10, Width 100 and a text width of 40, it starts at x
            // = 10 + 0.5 * 60 = 40.
            g.DrawString(label, GlyphStyles.TitleFont, labelBrush, new Point((int)(rect.Left + 0.5 * (rect.Width - size.Width)), (int)(rect.Top + 0.5 * (rect.Height - size.Height))));
        }

        if (p != null)
        {
            g.DrawRectangle(p, rect);

            if (drawPoints)
            {
                // Each handle is a 6x6 square centred on a corner of the box.
                g.DrawRectangle(p, rect.Left - 3, rect.Top - 3, 6, 6);
                g.DrawRectangle(p, rect.Right - 3, rect.Top - 3, 6, 6);
                g.DrawRectangle(p, rect.Left - 3, rect.Bottom - 3, 6, 6);
                g.DrawRectangle(p, rect.Right - 3, rect.Bottom - 3, 6, 6);
            }
        }
    }

    protected void RefreshAdorner()
    {
        // Clearing the flag first means later calls do nothing until a selection change sets it
        // again.
        if (!needsRefresh) return;
        needsRefresh = false;

        // Hiding and then showing the action UI only while the chart is selected makes the panel
        // reflect the newly selected element.
        if (selectionService.GetComponentSelected(chartControl))
        {

            designerActionService?.HideUI(chartControl);//Hack to update UI
            designerActionService?.ShowUI(chartControl);//Hack to update UI

        }
    }

    /// <summary>
    /// Brushes, pens and fonts shared statically by every glyph instance.
    /// </summary>
    protected class GlyphStyles
    {
        public GlyphStyles() { }


        public static Brush HoverFillBrush = new SolidBrush(Color.FromArgb(128, Color.White));
        public static Brush DarkGrayBrush = Brushes.DarkGray;
        public static Pen DarkGrayPen = Pens.DarkGray;
        public static Font TitleFont = new Font("Segoe UI", 12, FontStyle.Regular);
        public static Font AxisLabelFont = new Font("Segoe UI", 10, FontStyle.Regular);

        /// <summary>
        /// White at alpha 32 gives the faint hover fill, which keeps the chart visible underneath.
        /// </summary>
        public static Brush FillBrush = new SolidBrush(Color.FromArgb(32, Color.White));
        public static Brush OutlineBrush = Brushes.DarkGray;
        public static Pen OutlinePen = Pens.DarkGray;
        public static Pen HandlePen = new Pen(Color.DarkGray);




    }


}

// Generic behavior helper class.
class ChartBehavior : Behavior
{
    private C1.Win.Chart.FlexChartBase _chart;

    public ChartBehavior(C1.Win.Chart.FlexChartBase chart)
    {
        _chart = chart;
    }

    /// <summary>
    /// Only the left button selects; the base behavior still runs afterwards, and its result is
    /// returned.
    /// </summary>
    public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
    {
        if (button == MouseButtons.Left)
        {
            var glyph = g as ChartGlyph;
            glyph?.SelectHitElement(mouseLoc);                
        }

        return base.OnMouseDown(g, button, mouseLoc);
    }

}
#endregion

#region ** FlexChart



/// <summary>
/// Adds axis and series selection for FlexChart and treats ChartElement.None as the plot area.
/// </summary>
class FlexChartGlyph : ChartGlyph
{
    private C1.Win.Chart.FlexChart _chart;

    /// <summary>
    /// Set by GetHitTest only when the hit-test distance is at most 8; at a distance of 5 the
    /// series is stored, at 12 HitSeries becomes null.
    /// </summary>
    private C1.Win.Chart.Series _hitSeries;
    public C1.Win.Chart.Series HitSeries
    {
        get { return _hitSeries; }
        private set { _hitSeries = value; }
    }

    private C1.Win.Chart.Series _selectedSeries;
    /// <summary>
    /// The SymbolRendered handler moves from the old series to the new one, so corner circles are
    /// drawn only around the selected series' symbols; the chart is invalidated so its symbols are
    /// drawn again.
    /// </summary>
    public C1.Win.Chart.Series SelectedSeries
    {
        get
        {
            return _selectedSeries;
        }
        set
        {

            if (_selectedSeries != value)
            {

                if (_selectedSeries != null)
                {
                    _selectedSeries.SymbolRendered -= new EventHandler<C1.Win.Chart.RenderSymbolEventArgs>(RenderSymbolEventhandlerHitObject);

                }

                _selectedSeries = value;

                if (_selectedSeries != null)
                {
                    _selectedSeries.SymbolRendered += new EventHandler<C1.Win.Chart.RenderSymbolEventArgs>(RenderSymbolEventhandlerHitObject);

                }
                _chart.Invalidate();
                needsRefresh = true;
            }
        }
    }


    /// <summary>
    /// Axis from the last hit test; it can be an axis other than the chart's primary AxisY, and
    /// painting then uses that axis' own rectangle.
    /// </summary>
    private C1.Win.Chart.Axis _hitAxis;
    private C1.Win.Chart.Axis _selectedAxis;


    public FlexChartGlyph(
        BehaviorService behaviorService,
        DesignerActionUIService designerUIService,
        ISelectionService selSvc,
        C1.Win.Chart.FlexChart chart
        ) : base(behaviorService, designerUIService, selSvc, chart)
    {

        _chart = chart;

    }
    /// <summary>
    /// If HitTest returns null, the previously stored hover state is kept and still decides the
    /// cursor.
    /// </summary>
    public override Cursor GetHitTest(Point global)
    {

        if (!selectionService.GetComponentSelected(_chart))
            return null;

        Point offsetPoint = behaviorService.ControlToAdornerWindow(_chart);

        global.Offset(-offsetPoint.X, -offsetPoint.Y);

        if (!_chart.ClientRectangle.Contains(global))
            return null;

        HitTestInfo e = _chart.HitTest(global);


        if (e != null)
        {
            HitElement2 = e.ChartElement;

            HitSeries = ((e.Distance <= 8) ? e.Series as C1.Win.Chart.Series : null);
            _hitAxis = (C1.Win.Chart.Axis)e.Axis;
        }




        // Every element except the chart area and None claims the mouse, so clicks on axes, the
        // legend, the header, the footer and series reach SelectHitElement.
        if (HitElement2 != C1.Chart.ChartElement.ChartArea && HitElement2 != C1.Chart.ChartElement.None)
            return Cursors.Arrow;

        return null;
    }


    /// <summary>
    /// SelectHitElement sets the series before this property, so any element other than None clears
    /// the series just chosen, unless the element equals the current selection and the setter does
    /// nothing.
    /// </summary>
    public override ChartElement SelectedElement2
    {

        get
        {
            return SelectedElement;
        }
        set
        {
            if (SelectedElement != value)
            {
                SelectedElement = value;

                if (SelectedElement != C1.Chart.ChartElement.None)
                    SelectedSeries = null;

                // For axis elements the chart's own AxisX or AxisY replaces the axis that
                // SelectHitElement copied from the hit test.
                if (SelectedElement == C1.Chart.ChartElement.AxisX)
                {
                    _selectedAxis = _chart.AxisX;
                }
                else if (SelectedElement == C1.Chart.ChartElement.AxisY)
                {
                    _selectedAxis = _chart.AxisY;
                }

                _chart.Invalidate();
                needsRefresh = true;
                RefreshAdorner();

            }
        }
    }


    protected override void PaintHighlight(Graphics g)
    {
        if (g == null)
            return;


        C1.Win.Chart.FlexChart fc = _chart;
        // The axis and plot rectangles come through the IChart interface in chart client
        // coordinates; DrawElementBox moves them into the adorner window.
        C1.Chart._Rect rAxisX = ((C1.Chart.IChart)fc).AxisX.Rect;
        C1.Chart._Rect rAxisY = ((C1.Chart.IChart)fc).AxisY.Rect;
        C1.Chart._Rect rPlotRect = ((C1.Chart.IChart)fc).GetPlotRect();




        if (HitElement2 == C1.Chart.ChartElement.AxisX)
        {
            DrawElementBox(
                g,
                GlyphStyles.FillBrush,
                GlyphStyles.OutlineBrush,
                GlyphStyles.OutlinePen,
                rAxisX,
                null, "X-Axis");

        }
        else if (HitElement2 == C1.Chart.ChartElement.AxisY)
        {

            // The primary Y axis uses the rectangle fetched above; any other hovered axis is drawn
            // from its own IAxis rectangle.
            if (_hitAxis == fc.AxisY)
                DrawElementBox(
                g,
                 GlyphStyles.FillBrush,
                 GlyphStyles.OutlineBrush,
                GlyphStyles.OutlinePen,
                 rAxisY,
                null, "Y-Axis");
            else
                DrawElementBox(
                    g,
                    GlyphStyles.FillBrush,
                    GlyphStyles.OutlineBrush,
                    GlyphStyles.OutlinePen,
                    ((C1.Chart.IAxis)_hitAxis).Rect,
                    null, "Y-Axis");

        }
        else if (HitElement2 == C1.Chart.ChartElement.None)
        {
            // With no element hovered, the plot area gets an outline without a fill.
            DrawElementBox(
                g,
                null,
                GlyphStyles.OutlineBrush,
                GlyphStyles.OutlinePen,
                rPlotRect,
                null,
                ""
                );
        }
        else if (HitElement2 == C1.Chart.ChartElement.Legend)
        {
            DrawElementBox(
            g,
            GlyphStyles.FillBrush,
            GlyphStyles.OutlineBrush,
            GlyphStyles.OutlinePen,
            GetLegendRect(),
            null,
            ""
            );
        }


        if (SelectedElement2 == C1.Chart.ChartElement.AxisX)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                rAxisX,
                null, null, true);

        }
        else if (SelectedElement2 == C1.Chart.ChartElement.AxisY)
        {



            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                _selectedAxis == fc.AxisY ?
                rAxisY :
                ((C1.Chart.IAxis)_selectedAxis).Rect,
                null, null, true);

        }
        else if (SelectedElement2 == C1.Chart.ChartElement.None)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                 rPlotRect,
                null, null, true);

        }
        else if (SelectedElement2 == C1.Chart.ChartElement.Legend)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                GetLegendRect(),
                null, null, true);



        }
        else if (SelectedElement2 == C1.Chart.ChartElement.Header)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                _chart.Header.GetRect(),
                null, null, true);
        }
        else if (SelectedElement2 == C1.Chart.ChartElement.Footer)
        {
            DrawElementBox(
                g,
                null,
                null,
                 GlyphStyles.HandlePen,
                _chart.Footer.GetRect(),
                null, null, true);
        }

    }

    /// <summary>
    /// Runs for each symbol drawn by the selected series, on the chart's own Graphics, so chart
    /// coordinates are used with no adorner offset. Circles 6 wide are centred on the corners of a
    /// 10x10 box around the symbol; a symbol at (50, 80) gets circles at (45, 75), (55, 75), (45,
    /// 85) and (55, 85).
    /// </summary>
    private void RenderSymbolEventhandlerHitObject(object s, C1.Win.Chart.RenderSymbolEventArgs e)
    {
        Graphics g = e.Graphics;

        if (g == null) return;

        Pen p = GlyphStyles.HandlePen;

        RectangleF rect = new RectangleF(e.Point.X - 5, e.Point.Y - 5, 10, 10);

        g.DrawEllipse(p, rect.Left - 3, rect.Top - 3, 6, 6);
        g.DrawEllipse(p, rect.Right - 3, rect.Top - 3, 6, 6);
        g.DrawEllipse(p, rect.Left - 3, rect.Bottom - 3, 6, 6);
        g.DrawEllipse(p, rect.Right - 3, rect.Bottom - 3, 6, 6);

    }

    /// <summary>
    /// The order is fixed: axis, then series, then element, because the element setter can replace
    /// the axis and clear the series.
    /// </summary>
    internal override void SelectHitElement(Point p)
    {
        if (!behaviorService.ControlRectInAdornerWindow(_chart).Contains(p))
            return;

        if (!selectionService.GetComponentSelected(_chart))
            return;

        // Menu should not show if we just adorn the object w/o getting it select
        _selectedAxis = _hitAxis;
        SelectedSeries = HitSeries;
        SelectedElement2 = HitElement2;

        // Needed when only the series changed: the SelectedSeries setter sets needsRefresh but
        // never refreshes, and the element setter refreshes only when the element differs.
        RefreshAdorner();
    }
}
#endregion

#region ** FlexPie

/// <summary>
/// Uses the base glyph's legend, header and footer handling unchanged.
/// </summary>
class FlexPieGlyph : ChartGlyph
{
    private C1.Win.Chart.FlexPie _chart;

    public FlexPieGlyph(
        BehaviorService behaviorService,
        DesignerActionUIService designerUIService,
        ISelectionService selSvc,
        C1.Win.Chart.FlexPie chart
        ) : base(behaviorService, designerUIService, selSvc, chart)
    {
        _chart = chart;

    }
}
#endregion

#region ** TreeMap
/// <summary>
/// Uses the base glyph's legend, header and footer handling unchanged.
/// </summary>
class TreeMapGlyph : ChartGlyph
{
    private C1.Win.Chart.TreeMap _chart;

    public TreeMapGlyph(
        BehaviorService behaviorService,
        DesignerActionUIService designerUIService,
        ISelectionService selSvc,
        C1.Win.Chart.TreeMap chart
        ) : base(behaviorService, designerUIService, selSvc, chart)
    {
        _chart = chart;

    }


}
#endregion

#region *** TypeConverted Value ***

#region ** SeriesCollection Editor

namespace C1.Win.Chart.Design
{
    public class SeriesCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        /// <summary>
        /// Mirrors the items being edited; GetItems and SetItems refill it and DestroyInstance
        /// prunes it, so CreateInstance can choose a free name.
        /// </summary>
        List<object> items = new List<object>();
        public SeriesCollectionEditor()
            : base(typeof(SeriesCollection))
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[] { typeof(Series) };
        }

        protected override object CreateInstance(Type itemType)
        {
            var result = base.CreateInstance(itemType) as Series;
            // An unnamed series gets "Series n" with the smallest n from 1 that no listed series
            // uses; if Series 1 and Series 3 exist, the new one is Series 2.
            if (string.IsNullOrEmpty(result.Name))
            {
                string name = "Series 1";
                if (items != null)
                {
                    int i = 1;
                    while (true)
                    {
                        bool isFree = true;
                        name = "Series " + i.ToString();
                        foreach (object item in items)
                        {
                            var serie = item as Series;
                            if (serie != null && serie.Name == name)
                            {
                                isFree = false;
                                break;
                            }
                        }
                        if (isFree)
                            break;
                        else
                            i++;
                    }
                }
                result.Name = name;
            }
            return result;
        }

        protected override object[] GetItems(object editValue)
        {
            // The editor's current items are copied so naming sees the series already in the
            // collection.
            var baseItems = base.GetItems(editValue);
            items.Clear();
            foreach (var item in baseItems)
            {
                items.Add(item);
            }
            return baseItems;
        }

        protected override object SetItems(object editValue, object[] value)
        {
            // The list is refreshed before the base commits the edited items.
            items.Clear();
            foreach (var item in value)
            {
                items.Add(item);
            }
            return base.SetItems(editValue, value);
        }

        protected override void DestroyInstance(object instance)
        {
            // Removing a destroyed series lets its name be reused by the next new series.
            base.DestroyInstance(instance);
            if (items.Contains(instance))
                items.Remove(instance);
        }

    }


    /// <summary>
    /// Base designer for charts; derived designers build the adorner and glyph in CreateAdorner.
    /// The glyph must exist before SelectedElement or the selection handler is used.
    /// </summary>
    public class ChartBaseDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        protected IDesignerHost _host;
        protected DesignerActionUIService _designerActionUIService;
        protected IComponentChangeService _componentChangeService;
        protected BehaviorService _behaviorService;
        protected ISelectionService _selectionService;
        protected Adorner _adorner;
        internal ChartGlyph glyph = null;

        private ChartDesignerHandler _activeHandler;
        internal ChartDesignerHandler ActiveHandler
        {
            get
            {
                return _activeHandler;
            }
            set
            {
                if (_activeHandler != value)
                {
                    _activeHandler = value;
                    // The designer action UI is refreshed only when the handler actually changes.
                    _designerActionUIService?.Refresh(Component);
                }
            }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // Services are fetched before CreateAdorner runs, so derived overrides can use them.
            _host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));

            _componentChangeService = _host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            _designerActionUIService = (DesignerActionUIService)_host.GetService(typeof(DesignerActionUIService));
            _behaviorService =
                (BehaviorService)Component.Site.GetService(typeof(BehaviorService));

            _selectionService = (ISelectionService)(Component.Site).GetService(typeof(ISelectionService));



            // When the chart loses selection, the selected and hovered elements are cleared, so no
            // highlight remains when it is selected again.
            _selectionService.SelectionChanged += new EventHandler(
                            (object s, EventArgs e) =>
                            {
                                if ((Component != null) &&
                                !_selectionService.GetComponentSelected(Component))
                                {
                                    SelectedElement = C1.Chart.ChartElement.None;
                                    glyph.HitElement2 = C1.Chart.ChartElement.None;
                                    _adorner?.Invalidate();
                                }
                            });
            CreateAdorner();
        }



        /// <summary>
        /// Sets a property by name through TypeDescriptor inside changing and changed notifications
        /// raised on the chart itself, so edits to sub-objects are recorded against the chart; a
        /// null target does nothing.
        /// </summary>
        public void SetValue(object o, string name, object value)
        {
            if (o == null)
            {
                return;
            }

            _componentChangeService?.OnComponentChanging(Component, null);

            TypeDescriptor.GetProperties(o)[name].SetValue(o, value);

            _componentChangeService?.OnComponentChanged(Component, null, null, null);
        }

        /// <summary>
        /// Raises only the changed notification, for edits already made without SetValue.
        /// </summary>
        public void OnComponentChanged()
        {
            _componentChangeService?.OnComponentChanged(Component, null, null, null);
        }


        public DesignerActionUIService UIService
        {
            get
            {
                return _designerActionUIService;
            }
        }

        protected void ShowAboutBox(object sender, EventArgs e)
        {
            (Control as FlexChartBase)?.ShowAboutBox();
        }

        /// <summary>
        /// Reads and writes the glyph's selection, so setting it repaints and refreshes the action
        /// UI.
        /// </summary>
        internal C1.Chart.ChartElement SelectedElement
        {
            get
            {
                return glyph.SelectedElement2;
            }
            set
            {
                glyph.SelectedElement2 = value;
            }
        }


        /// <summary>
        /// Empty hook; derived designers create the adorner and glyph here.
        /// </summary>
        protected virtual void CreateAdorner()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_adorner != null)
                {
                    // Removing the adorner stops its glyph from painting or taking mouse input
                    // after the designer is disposed.
                    _behaviorService?.Adorners.Remove(_adorner);
                    _adorner = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Offers the property names of the action list's data source as drop-down values.
        /// </summary>
        protected class BindingConverter : TypeConverter
        {
            public BindingConverter()
            {
            }

            // Standard values are offered only when the preview object exposes item properties.
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                ChartActionList actionList = context.Instance as ChartActionList;
                // Assumes that the context instance is a ChartActionList.
                return actionList.GetDataSource() is ITypedList;

            }

            // Lists the property names of the preview object's items.
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                ChartActionList actionList = context.Instance as ChartActionList;
                var itemCollection = actionList.GetDataSource() as ITypedList;
                if (itemCollection != null)
                {
                    // GetItemProperties(null) gives the properties of the list's items; their
                    // names become the choices, and the base result is used otherwise.
                    var collection = itemCollection.GetItemProperties(null);
                    if (collection != null)
                    {
                        List<string> names = new List<string>();
                        foreach (PropertyDescriptor item in collection)
                        {
                            names.Add(item.Name);
                        }
                        return new StandardValuesCollection(names.ToArray());
                    }
                }
                return base.GetStandardValues(context);

            }
        }
    }

    /// <summary>
    /// Adds nothing to the standard control designer.
    /// </summary>
    public class C1RangeSliderDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
        }
    }
}
#endregion

#region ** ProjectResolver



//
// Lets chart designers find the project that contains a component.
//
class ProjectResolver
{

    // Fields    
    private Type _projectItemType;
    /// <summary>
    /// Set only once a Visual Studio automation assembly has been found, so the search repeats on
    /// later calls until one is loaded.
    /// </summary>
    private bool _isCachedReflection;

    // Methods
    private void CacheReflection()
    {
        Assembly assembly = null;
        Assembly assembly2 = null;
        AppDomain domain = AppDomain.CurrentDomain;
        Assembly[] assemblies = domain.GetAssemblies();

        // Names are compared case-insensitively with the invariant culture; the loop stops once
        // EnvDTE is found, and Microsoft.VisualStudio.Interop is kept as a fallback.
        for (int i = 0; (assembly == null) && (i < assemblies.Length); i++)
        {

            string name = assemblies[i].GetName().Name;
            if (string.Compare(name, "EnvDTE", true, CultureInfo.InvariantCulture) == 0)
            {
                assembly = assemblies[i];
            }
            else if (string.Compare(name, "Microsoft.VisualStudio.Interop", true, CultureInfo.InvariantCulture) == 0)
            {
                assembly2 = assemblies[i];
            }
        }
        if (assembly == null)
        {
            assembly = assembly2;
        }
        if (assembly != null)
        {
            Type[] types = assembly.GetTypes();
            for (int i = 0; i < types.Length; i++)
            {
                // The first type whose simple name is ProjectItem is taken, in whatever namespace
                // it lives.
                if (types[i].Name == "ProjectItem")
                {
                    _projectItemType = types[i];
                    break;
                }
            }
            _isCachedReflection = true;
        }
    }


    // Gets the project that contains the component.
    internal object GetContainingProject(Component component)
    {

        // Returns null for a null or unsited component, when no automation assembly is loaded, or
        // when no host or project item service is available.
        if (component == null)
            return null;

        ISite site = component.Site;
        if (site == null)
            return null;

        if (!_isCachedReflection)
            this.CacheReflection();

        IDesignerHost host = site.GetService(typeof(IDesignerHost)) as IDesignerHost;
        if (!_isCachedReflection || host == null)
            return null;

        // The host is asked for a service keyed by the reflected ProjectItem type.
        object service = host.GetService(_projectItemType);
        if (service == null)
            return null;

        // ContainingProject is read late-bound, so this code needs no compile-time reference to
        // the Visual Studio assemblies.
        return _projectItemType.InvokeMember("ContainingProject",
                                                 BindingFlags.GetProperty, null, service, new object[0]);

    }

}
#endregion
#endregion
#endregion
