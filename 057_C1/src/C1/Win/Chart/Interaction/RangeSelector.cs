/*
 * Turns the range slider into a scroller laid over a FlexChart's plot area. The constructor reads
 * the X axis range into Minimum/Maximum and both thumbs, subscribes to the chart's events, sizes
 * itself to the plot rectangle and adds itself to the chart's Controls. Every chart Rendered event
 * re-fits the layout. In DirectX render mode the control stays hidden, paints itself through the
 * chart's render engine and gets its mouse input forwarded from the chart. Remove or Dispose
 * detaches all the chart handlers.
 */
using System;
using C1.Win.Chart;
using C1.Win.Chart.Localization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace C1.Win.Chart.Interaction
{
    /// <summary>
    /// Extends the <see cref="C1RangeSlider"/> to binding control with <see cref="FlexChart"/>.
    ///  <para>
    /// The <see cref="RangeSelector"/> provides DataScroller that displays visible range in the FlexChart control 
    /// and allows you to navigate or restrict data in the chart using the range bar and tabs.
    /// </para>
    /// </summary>
    [C1Description("Interaction.RangeSlider", "The RangeSelector control displays a range selector that allows the user to choose the range of data on the specified FlexChart.")]
    [DefaultEvent("ValueChanged")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class RangeSelector : C1.Win.Chart.Interaction.C1RangeSlider
    {
        /// <summary>
        /// Represents the chart that <see cref="RangeSelector"/> work with.
        /// </summary>
        private FlexChart _chart;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of RangeSelector.
        /// </summary>
        /// <param name="chart">chart</param>
        public RangeSelector(FlexChart chart)
        {
            _isRangeSelector = true;
            // Both guards run before any handler is attached or any layout is read, so a null
            // chart or a null AxisX leaves nothing half-wired.
            if (chart == null)
            {
                throw new ArgumentNullException();
            }

            if (chart.AxisX == null)
            {
                throw new ArgumentNullException();
            }

            InitializeProperties();
            InitializeRenderEngine();

            _chart = chart;

            Axis axisX = chart.AxisX;
            // When the axis has no explicit bound (NaN), its computed ActualMax/ActualMin is used.
            // The chained assignment sets Maximum first and then UpperValue, so the thumbs start
            // spanning the whole axis.
            UpperValue = this.Maximum = Double.IsNaN(axisX.Max) ? axisX.ActualMax : axisX.Max;
            LowerValue = this.Minimum = Double.IsNaN(axisX.Min) ? axisX.ActualMin : axisX.Min;

            AttachEvents();
            AdjustLayout();
            // The selector becomes a child of the chart, so the Left/Top set in AdjustLayout are
            // chart client coordinates.
            _chart.Controls.Add(this);

        }

        /// <summary>
        /// Gets render mode.
        /// </summary>
        protected override bool IsDx
        {
            // False while _chart is still null. This check decides whether the selector draws as a
            // normal child control or through the chart's render engine.
            get { return _chart?.RenderMode == RenderMode.DirectX; }
        }

        private void InitializeProperties()
        {
            BackColor = Color.Transparent;
            IsRangeBarVisible = false;
            this.Styles.BarStyle.SelectedAreaColor = Color.FromArgb(50, Color.DimGray);
            Styles.ThumbStyle.HotBackColor = Color.LightGray;
            Styles.ThumbStyle.HotBorderColor = Color.Gray;
            Styles.ThumbStyle.BackColor = Color.LightGray;
            Styles.ThumbStyle.BorderColor = Color.Gray;
            Styles.ThumbStyle.PressedBackColor = Color.FromArgb(75, 0, 50, 200);
            Styles.ThumbStyle.PressedBorderColor = Color.Gray;
            Styles.ThumbStyle.CornerRadius = 3;
            Padding = new Padding(0);
            // Taken from the base class's thumb values before the constructor loads the axis
            // range; OnValueChanged keeps it equal to the range width afterwards.
            this.LargeChange = UpperValue - LowerValue;
            ScrollBehavior = RangeSliderScrollBehavior.Range;
        }
        private void OnRendered(object sender, RenderEventArgs e)
        {
            // Re-fits only when the plot area changed size. The expected width is the plot width
            // plus 20, rounded: a plot width of 300.6 gives 321.1, and so 321.
            if (Width != (int)(_chart.PlotRect.Width + 20 + 0.5) || Height != (int)(_chart.PlotRect.Height))
                AdjustLayout();

            // In DirectX mode the WinForms control is hidden and the slider is drawn into the
            // chart's frame through e.Engine instead.
            if (IsDx)
            {
                this.Visible = false;
                this.DrawSlider(e.Engine);
            }
            else Visible = true;
        }

        private void InitializeRenderEngine()
        {
            // One 20x20 circle plus two vertical grip strokes at x=9 and x=11. CloseAllFigures
            // after each stroke keeps each stroke a separate figure rather than joining it to the
            // circle.
            LowerThumbPath = new GraphicsPath();
            LowerThumbPath.AddArc(0, 0, 20, 20, 0, 360);
            LowerThumbPath.AddLine(9, 5, 9, 15);
            LowerThumbPath.CloseAllFigures();
            LowerThumbPath.AddLine(11, 5, 11, 15);
            LowerThumbPath.CloseAllFigures();

            // Both thumbs share the same GraphicsPath instance, so changing one path changes the
            // other.
            UpperThumbPath = LowerThumbPath;
        }
        private void AdjustLayout()
        {
            // Extends 10 pixels past each side of the plot area, which is half the 20-pixel thumb.
            // The width check in OnRendered must use the same formula, or the layout would be
            // redone on every render.
            this.Left = (int)_chart.PlotRect.Left - 10;
            this.Top = (int)(_chart.PlotRect.Top);

            this.Width = (int)(_chart.PlotRect.Width + 20 + 0.5);
            this.Height = (int)(_chart.PlotRect.Height);
        }

        /// <summary>
        /// Raise the ValueChanged event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/>.</param>
        protected override void OnValueChanged(EventArgs e)
        {
            // A zero-width range raises no ValueChanged and leaves LargeChange unchanged.
            if (LowerValue != UpperValue)
            {
                base.OnValueChanged(e);
                this.LargeChange = UpperValue - LowerValue;
            }

            // The DirectX slider is drawn during the chart's render, so the chart is refreshed to
            // show the new thumbs.
            if (IsDx)
                _chart.Refresh();
        }

        private void AttachEvents()
        {
            _chart.Rendered += OnRendered;
            _chart.MouseEnter += Chart_MouseEnter;
            _chart.MouseLeave += Chart_MouseLeave;
            _chart.MouseMove += Chart_MouseMove;
            _chart.MouseDown += Chart_MouseDown;
            _chart.MouseUp += Chart_MouseUp;
        }

        private void Chart_MouseEnter(object sender, EventArgs e)
        {
            if (IsDx)
                OnMouseEnter(e);
        }

        private void Chart_MouseLeave(object sender, EventArgs e)
        {
            if (IsDx)
                OnMouseLeave(e);
        }
        /// <summary>
        /// The hidden DirectX control receives no mouse input of its own. Chart mouse events are
        /// therefore forwarded after shifting chart client coordinates by the selector's Location:
        /// chart (150, 40) with Location (30, 20) becomes (120, 20).
        /// </summary>
        private void Chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsDx)
                OnMouseMove(new Point(e.X - this.Location.X, e.Y - this.Location.Y), e.Button);
        }

        private void Chart_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button press is forwarded.
            if (IsDx && e.Button == MouseButtons.Left)
                OnLeftMouseDown(new Point(e.X - this.Location.X, e.Y - this.Location.Y));
        }
        private void Chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsDx)
                OnMouseUp(e);
        }

        private void DettachEvents()
        {
            _chart.Rendered -= OnRendered;
            _chart.MouseEnter -= Chart_MouseEnter;
            _chart.MouseLeave -= Chart_MouseLeave;
            _chart.MouseMove -= Chart_MouseMove;
            _chart.MouseDown -= Chart_MouseDown;
            _chart.MouseUp -= Chart_MouseUp;
        }

        /// <summary>
        /// Remove RangeSelector from parent and resets chart scrolling
        /// </summary>
        public virtual void Remove()
        {
            // Setting both bounds back to NaN returns the axis to its automatic range, undoing any
            // restriction the selector placed on the view.
            _chart.AxisX.Min = _chart.AxisX.Max = double.NaN;
            DettachEvents();
            // Handlers are detached before removal, so a removed selector no longer reacts to
            // chart renders or mouse events.
            if (this.Parent != null) this.Parent.Controls.Remove(this);
        }

        /// <summary>
        /// Overrides dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaching here also covers disposal without Remove, so the chart keeps no handlers
            // that point at a disposed control.
            if (disposing && _chart != null)
            {
                DettachEvents();
            }
            base.Dispose(disposing);
        }

    }
}
