// Stand-in for the vendor's C1.Win.C1Gauge assembly: a control that draws its linear gauges as a
// horizontal scale (labels, ranges, pointers) whose named pointers can be dragged with the mouse,
// raising PointerDragMove. Only the members that the parts call; written from those callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Gauge
{
    public enum C1GaugeBorderStyle { None, Solid }
    public enum C1GaugeBrushType { SolidColor, LinearGradient }
    public enum C1GaugeHatchStyle { DarkVertical }

    public class C1GaugeBorder
    {
        public C1GaugeBorderStyle LineStyle { get; set; } = C1GaugeBorderStyle.Solid;
        public Color Color { get; set; } = Color.Black;
        public double Thickness { get; set; } = 1;
    }

    public class C1GaugeFilling
    {
        public C1GaugeBrushType BrushType { get; set; }
        public Color Color { get; set; } = Color.Gray;
        public Color Color2 { get; set; } = Color.White;
        public C1GaugeHatchStyle HatchStyle { get; set; }
    }

    /// <summary>A named collection whose items can be looked up by name.</summary>
    public class C1GaugeCollection<T> : Collection<T> where T : class
    {
        private readonly Func<T, string> _Name;

        public C1GaugeCollection(Func<T, string> name)
        {
            _Name = name;
        }

        public T this[string name] => this.FirstOrDefault(item => _Name(item) == name);

        public void AddRange(T[] items)
        {
            foreach (var item in items)
                Add(item);
        }
    }

    public abstract class C1GaugeDecorator
    {
        public string Name { get; set; }
        public long ViewTag { get; set; }
        public C1GaugeBorder Border { get; } = new C1GaugeBorder();
        public C1GaugeFilling Filling { get; } = new C1GaugeFilling();
        public Color Color { get; set; } = Color.Black;
        public double Width { get; set; } = 1;
        public double Interval { get; set; } = 1;
    }

    public class C1GaugeLabels : C1GaugeDecorator
    {
        public double FontSize { get; set; } = 8;
        public double IntervalWidth { get; set; }
    }

    public class C1GaugeMarks : C1GaugeDecorator
    {
        public double Length { get; set; }
        public double Location { get; set; }
    }

    /// <summary>A band of the scale between From and To (the whole scale when both are NaN).</summary>
    public class C1GaugeRange : C1GaugeDecorator
    {
        public double From { get; set; } = double.NaN;
        public double To { get; set; } = double.NaN;
    }

    public abstract class C1GaugeBaseShape
    {
        public C1GaugeBorder Border { get; } = new C1GaugeBorder();
        public C1GaugeFilling Filling { get; } = new C1GaugeFilling();
    }

    public class C1GaugeRectangle : C1GaugeBaseShape
    {
        public double CornerRadius { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public bool HitTestable { get; set; } = true;
    }

    public class C1GaugeCaption : C1GaugeBaseShape
    {
        public double CenterPointY { get; set; }
        public Font Font { get; set; }
        public double FontSize { get; set; }
        public string Text { get; set; }
    }

    public class C1GaugePointer
    {
        public string Name { get; set; }
        public long ViewTag { get; set; }
        public C1GaugeBorder Border { get; } = new C1GaugeBorder();
        public C1GaugeFilling Filling { get; } = new C1GaugeFilling();
        public double Length { get; set; }
        /// <summary>
        /// Offset, Length, Width and SweepTime are stored but never used. The pointer is drawn as a
        /// fixed triangle and jumps straight to Value, whereas C1Gauge uses these to place, size
        /// and animate it.
        /// </summary>
        public double Offset { get; set; }
        public double SweepTime { get; set; }
        public double Value { get; set; }
        public bool Visible { get; set; } = true;
        public double Width { get; set; }

        /// <summary>Sets the value rounded to the given step.</summary>
        public void UpdateValue(double value, double step)
        {
            Value = step > 0 ? Math.Round(value / step) * step : value;
        }
    }

    public class C1GaugeViewport
    {
        public double AspectRatio { get; set; }
    }

    public class PointerDragEventArgs : EventArgs
    {
        public PointerDragEventArgs(C1GaugePointer pointer, double newValue)
        {
            Pointer = pointer;
            NewValue = newValue;
        }

        public C1GaugePointer Pointer { get; }
        public double NewValue { get; }
    }

    public delegate void PointerDragEventHandler(object sender, PointerDragEventArgs e);

    public abstract class C1GaugeBase
    {
        public string Name { get; set; }
        public long ViewTag { get; set; }
        public C1GaugeViewport Viewport { get; } = new C1GaugeViewport();
        public C1GaugeCollection<C1GaugeDecorator> Decorators { get; } = new C1GaugeCollection<C1GaugeDecorator>(d => d.Name);
        public C1GaugeCollection<C1GaugeBaseShape> FaceShapes { get; } = new C1GaugeCollection<C1GaugeBaseShape>(s => null);
        public C1GaugeCollection<C1GaugePointer> MorePointers { get; } = new C1GaugeCollection<C1GaugePointer>(p => p.Name);
        public C1GaugePointer Pointer { get; } = new C1GaugePointer();
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;

        public event PointerDragEventHandler PointerDragMove;

        internal void OnPointerDragMove(C1GaugePointer pointer, double newValue)
        {
            PointerDragMove?.Invoke(this, new PointerDragEventArgs(pointer, newValue));
        }
    }

    /// <summary>A horizontal scale; AxisStart and AxisLength are fractions of the control's width.</summary>
    public class C1LinearGauge : C1GaugeBase
    {
        public double AxisLength { get; set; } = 0.8;
        public double AxisStart { get; set; } = 0.1;
    }

    /// <summary>The control holding the gauges. Each linear gauge is drawn across the whole control.</summary>
    public class C1Gauge : Control, ISupportInitialize
    {
        private C1GaugePointer _Dragged;
        private C1LinearGauge _DraggedGauge;

        public C1Gauge()
        {
            DoubleBuffered = true;
        }

        public C1GaugeCollection<C1GaugeBase> Gauges { get; } = new C1GaugeCollection<C1GaugeBase>(g => g.Name);
        public long ViewTag { get; set; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        private float X(C1LinearGauge g, double value)
        {
            double span = g.Maximum - g.Minimum;
            double f = span == 0 ? 0 : (value - g.Minimum) / span;
            return (float)(Width * (g.AxisStart + g.AxisLength * f));
        }

        private double Value(C1LinearGauge g, int x)
        {
            double f = ((double)x / Math.Max(1, Width) - g.AxisStart) / (g.AxisLength == 0 ? 1 : g.AxisLength);
            return Math.Max(g.Minimum, Math.Min(g.Maximum, g.Minimum + f * (g.Maximum - g.Minimum)));
        }

        /// <summary>
        /// Only the ranges, labels and pointers of linear gauges are painted. Face shapes, marks,
        /// captions, borders and the Viewport are kept but never drawn, unlike C1Gauge, which
        /// renders them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float axisY = Height / 2f;
            foreach (var g in Gauges.OfType<C1LinearGauge>())
            {
                foreach (var range in g.Decorators.OfType<C1GaugeRange>())
                {
                    double from = double.IsNaN(range.From) ? g.Minimum : range.From;
                    double to = double.IsNaN(range.To) ? g.Maximum : range.To;
                    using (var brush = new SolidBrush(range.Filling.Color))
                        e.Graphics.FillRectangle(brush, X(g, from), axisY - 3, Math.Max(1, X(g, to) - X(g, from)), 6);
                }
                var labels = g.Decorators.OfType<C1GaugeLabels>().FirstOrDefault();
                if (labels != null && labels.Interval > 0)
                {
                    using (var brush = new SolidBrush(labels.Color))
                        for (double v = g.Minimum; v <= g.Maximum; v += labels.Interval)
                        {
                            e.Graphics.DrawLine(Pens.Black, X(g, v), axisY - 8, X(g, v), axisY + 8);
                            e.Graphics.DrawString(v.ToString(), Font, brush, X(g, v) - 12, axisY + 10);
                        }
                }
                foreach (var p in g.MorePointers.Concat(new[] { g.Pointer }).Where(p => p.Visible))
                {
                    float x = X(g, p.Value);
                    var tri = new[] { new PointF(x, axisY - 4), new PointF(x - 6, axisY - 18), new PointF(x + 6, axisY - 18) };
                    using (var brush = new SolidBrush(p.Filling.Color))
                        e.Graphics.FillPolygon(brush, tri);
                    e.Graphics.DrawPolygon(Pens.Black, tri);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (var g in Gauges.OfType<C1LinearGauge>())
            {
                var p = g.MorePointers.Where(ptr => ptr.Visible)
                    .OrderBy(ptr => Math.Abs(X(g, ptr.Value) - e.X)).FirstOrDefault();
                if (p != null && Math.Abs(X(g, p.Value) - e.X) <= 8)
                {
                    _Dragged = p;
                    _DraggedGauge = g;
                    return;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_Dragged == null)
                return;
            _DraggedGauge.OnPointerDragMove(_Dragged, Value(_DraggedGauge, e.X));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _Dragged = null;
            _DraggedGauge = null;
        }
    }
}
