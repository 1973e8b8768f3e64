using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>A ring of circles that turns while the control is visible (work in progress), with Text beneath.</summary>
    public class ProgressSpinnerControl : Control
    {
        private const int CircleCount = 8;
        private readonly Timer _Timer = new Timer();
        private int _Step;

        public ProgressSpinnerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            _Timer.Interval = 100;
            _Timer.Tick += (s, e) =>
            {
                _Step = (_Step + 1) % CircleCount;
                Invalidate();
            };
        }

        /// <summary>Adds the spinner to the designer's component container, which disposes it with the form.</summary>
        public ProgressSpinnerControl(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>Milliseconds per step of the turn.</summary>
        public int AnimationSpeed
        {
            get { return _Timer.Interval; }
            set { _Timer.Interval = Math.Max(1, value); }
        }

        public Color CirclesColor { get; set; } = Color.CornflowerBlue;

        /// <summary>Whether the parent shows through the background.</summary>
        public bool IsTransperant
        {
            get { return BackColor == Color.Transparent; }
            set { if (value) BackColor = Color.Transparent; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            _Timer.Enabled = Visible;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _Timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int textHeight = string.IsNullOrEmpty(Text) ? 0 : Font.Height + 4;
            float size = Math.Min(Width, Height - textHeight);
            if (size <= 0) return;
            float radius = size / 2f * 0.75f, dot = size / 8f;
            var center = new PointF(Width / 2f, (Height - textHeight) / 2f);
            for (int i = 0; i < CircleCount; i++)
            {
                double angle = 2 * Math.PI * i / CircleCount;
                int alpha = 255 * (1 + (i - _Step + CircleCount) % CircleCount) / CircleCount;
                using (var brush = new SolidBrush(Color.FromArgb(alpha, CirclesColor)))
                {
                    e.Graphics.FillEllipse(brush, center.X + radius * (float)Math.Cos(angle) - dot / 2, center.Y + radius * (float)Math.Sin(angle) - dot / 2, dot, dot);
                }
            }
            if (textHeight > 0)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, Height - textHeight, Width, textHeight), ForeColor, TextFormatFlags.HorizontalCenter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
