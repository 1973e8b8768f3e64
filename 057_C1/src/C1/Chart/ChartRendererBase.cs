/*
 * Shared layout steps for chart renderers. MeasureLegend and DrawTitle each carve a band off a
 * plot rectangle, store it in _legendRect, _headerRect or _footerRect for the public getters, and
 * return what is left for the next step. Every call overwrites its field, so the getters reflect
 * only the latest layout pass. DrawTitle reads styles through _chartBase, so a subclass must set
 * that field before calling it; RenderChart is the empty hook that subclasses override to run the
 * whole pass.
 */
using System;
using System.Linq;

namespace C1.Chart
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ChartRendererBase
    {
        #region fields

        /// <summary>
        /// DrawTitle reads its styles from here, and no code in this class assigns it.
        /// </summary>
        protected IChartBase _chartBase;

        protected _Rect _legendRect;
        protected _Rect _headerRect;
        protected _Rect _footerRect;

        /// <summary>
        /// Holds the position the legend resolved to on the last MeasureLegend call, computed from
        /// the available width and height.
        /// </summary>
        protected Position _legendPosition;

        private const double MAX_RATIO = 0.67; // maximum ratio of the legend

        #endregion

        #region public

        public _Rect LegendRect
        {
            get { return _legendRect; }
        }
        public _Rect HeaderRect
        {
            get { return _headerRect; }
        }
        public _Rect FooterRect
        {
            get { return _footerRect; }
        }

        #endregion

        #region internal
        /// <summary>
        /// Returns rect shrunk by the legend band and stores the band in _legendRect. For example,
        /// an 800 × 600 rect with the legend on the right and a desired width of 600 caps the width
        /// at 536, leaves a 264-wide plot area, and centers the legend vertically in the right
        /// band.
        /// </summary>
        protected _Rect MeasureLegend(IRenderEngine engine, ILegend legend, _Rect rect)
        {
            var w = rect.Width;
            var h = rect.Height;
            _legendPosition = legend.GetPosition(w, h);

            var legendSize = legend.GetDesiredSize(engine, w, h);
            _Point legendPoint = new _Point();

            // legend is clipped so that the plot area doesn't shrink too much
            switch (_legendPosition)
            {
                case Position.Right:
                    legendSize.Width = Math.Min(legendSize.Width, MAX_RATIO * w);
                    w -= legendSize.Width;
                    legendSize.Height = Math.Min(legendSize.Height, rect.Height);
                    // x is the left edge plus the reduced width, so the legend fills the strip
                    // just removed on the right while the plot keeps its left edge.
                    legendPoint = new _Point(rect.Left + w, rect.Top + 0.5 * (h - legendSize.Height));
                    break;

                case Position.Left:
                    legendSize.Width = Math.Min(legendSize.Width, MAX_RATIO * w);
                    w -= legendSize.Width;
                    legendSize.Height = Math.Min(legendSize.Height, rect.Height);
                    legendPoint = new _Point(rect.Left, rect.Top + 0.5 * (h - legendSize.Height));
                    // The plot moves right of the legend; its width is set to the reduced w at the
                    // end.
                    rect.Left += legendSize.Width;
                    break;

                case Position.Top:
                    legendSize.Height = Math.Min(legendSize.Height, MAX_RATIO * h);
                    h -= legendSize.Height;
                    // Top and bottom legends are centered horizontally, and only their height is
                    // capped.
                    legendPoint = new _Point(rect.Left + 0.5 * (w - legendSize.Width), rect.Top);
                    rect.Top += legendSize.Height;
                    break;

                case Position.Bottom:
                    legendSize.Height = Math.Min(legendSize.Height, MAX_RATIO * h);
                    h -= legendSize.Height;
                    // rect.Top + h uses the reduced height, so the legend sits in the strip freed
                    // at the bottom while Top stays put.
                    legendPoint = new _Point(rect.Left + 0.5 * (w - legendSize.Width), rect.Top + h);
                    break;
            }

            // Any other position skips every case, so the rect comes back unchanged and the legend
            // keeps the default point and its uncapped desired size.
            _legendRect = new _Rect(legendPoint.X, legendPoint.Y, legendSize.Width, legendSize.Height);

            rect.Width = w;
            rect.Height = h;
            return rect;
        }

        /// <summary>
        /// Draws the header or footer title inside rect and returns the remaining area. A null or
        /// empty title draws nothing and returns rect as is, leaving the matching field at
        /// _Rect.Empty so no band from an earlier call survives.
        /// </summary>
        protected _Rect DrawTitle(IRenderEngine engine, _Rect rect, string title, bool isFooter)
        {
            _Size size = new _Size();

            if (isFooter)
            {
                _footerRect = _Rect.Empty;
            }
            else
            {
                _headerRect = _Rect.Empty;
            }

            if (!String.IsNullOrEmpty(title))
            {
                // obtain custom style if available
                _Style baseStyle = _chartBase.GetStyle(null);
                // A custom Header or Footer style is merged with the base style through Combine.
                // When it has no Stroke its Fill stands in, because the text is painted with the
                // style's Stroke further down.
                _Style titleStyle = _chartBase.GetStyle(isFooter ? "Footer" : "Header");
                if (titleStyle == null)
                {
                    titleStyle = baseStyle;
                }
                else
                {
                    if (titleStyle.Stroke == null)
                    {
                        titleStyle.Stroke = titleStyle.Fill;
                    }

                    titleStyle = titleStyle.Combine(baseStyle);
                }

                // provides an optional border around the title
                _Style titleBorderStyle = _chartBase.GetStyle(isFooter ? "FooterBorder" : "HeaderBorder");

                // measure title
                engine.SetFont(titleStyle.Font);
                size = engine.MeasureString(title);

                // get alignment
                int alignment = titleStyle.HAlign;

                // get title border thickness
                double border = 0;
                double padding = 2;
                if (titleBorderStyle != null)
                {
                    border = titleBorderStyle.StrokeThickness;
                }

                // measure height and adjust rect
                double tH = size.Height + 2 * border + 2 * padding;
                // The band holds the text plus border and padding on both sides: text of 100 × 20
                // with a border of 1 gives a 106 × 26 band.
                double tW = size.Width + 2 * border + 2 * padding;
                // The height shrinks for both kinds. A header then moves Top down, while a footer
                // keeps Top and is placed at rect.Bottom, read after this reduction.
                rect.Height -= tH;

                if (isFooter)
                {
                    // set bounding rect & update remaining rectangle
                    if (alignment == 0)
                    {
                        // Alignment 0 pins the band left, 2 pins it right, and any other value
                        // centers it; the text anchor passed to RenderText follows the same
                        // choice.
                        _footerRect = new _Rect(rect.Left, rect.Bottom, tW, tH);
                    }
                    else if (alignment == 2)
                    {
                        _footerRect = new _Rect(rect.Left + rect.Width - tW, rect.Bottom, tW, tH);
                    }
                    else
                    {
                        _footerRect = new _Rect(rect.Left + 0.5 * (rect.Width - tW), rect.Bottom, tW, tH);
                    }

                    // draw border (if there)
                    if (titleBorderStyle != null)
                    {
                        engine.SetFill(titleBorderStyle.Fill);
                        engine.SetStroke(titleBorderStyle.Stroke);
                        engine.SetStrokePattern(titleBorderStyle.StrokePattern);
                        engine.SetStrokeThickness(titleBorderStyle.StrokeThickness);
                        // The border is inset by half its thickness so a stroke of that width,
                        // centered on the path, stays inside the band.
                        engine.DrawRect(_footerRect.Left + 0.5 * border, _footerRect.Top + 0.5 * border, _footerRect.Width - border, _footerRect.Height - border);
                    }

                    // render title
                    engine.SetFill(titleStyle.Stroke);
                    // The text box sits inside the border and padding; right-aligned text is
                    // anchored at its right edge and centered text at its middle.
                    var titleRect = new _Rect(_footerRect.Left + border + padding, _footerRect.Top + border + padding, size.Width, size.Height);
                    if (alignment == 0)
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Left, titleRect.Top), 0, 0);
                    }
                    else if (alignment == 2)
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Right, titleRect.Top), 2, 0);
                    }
                    else
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Left + 0.5 * titleRect.Width, titleRect.Top), 1, 0);
                    }
                }
                else
                {
                    // set bounding rect & update remaining rectangle
                    if (alignment == 0)
                    {
                        _headerRect = new _Rect(rect.Left, rect.Top, tW, tH);
                    }
                    else if (alignment == 2)
                    {
                        _headerRect = new _Rect(rect.Left + rect.Width - tW, rect.Top, tW, tH);
                    }
                    else
                    {
                        _headerRect = new _Rect(rect.Left + 0.5 * (rect.Width - tW), rect.Top, tW, tH);
                    }

                    // draw border (if there)
                    if (titleBorderStyle != null)
                    {
                        engine.SetFill(titleBorderStyle.Fill);
                        engine.SetStroke(titleBorderStyle.Stroke);
                        engine.SetStrokePattern(titleBorderStyle.StrokePattern);
                        engine.SetStrokeThickness(titleBorderStyle.StrokeThickness);
                        engine.DrawRect(_headerRect.Left + 0.5 * border, _headerRect.Top + 0.5 * border, _headerRect.Width - border, _headerRect.Height - border);
                    }

                    // render title
                    engine.SetFill(titleStyle.Stroke);
                    var titleRect = new _Rect(_headerRect.Left + border + padding, _headerRect.Top + border + padding, size.Width, size.Height);
                    if (alignment == 0)
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Left, titleRect.Top), 0, 0);
                    }
                    else if (alignment == 2)
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Right, titleRect.Top), 2, 0);
                    }
                    else
                    {
                        RenderUtils.RenderText(engine, title, new _Point(titleRect.Left + 0.5 * titleRect.Width, titleRect.Top), 1, 0);
                    }

                    // update remaining rectangle
                    rect.Top += tH;
                }
            }

            return rect;
        }
        #endregion
        #region virtual
        /// <summary>
        /// Empty by default; subclasses override it to lay out and draw a whole chart in the given
        /// area.
        /// </summary>
        public virtual void RenderChart(IChartBase chart, IRenderEngine engine, double x, double y, double w, double h)
        {
        }

        #endregion
    }
}
