// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): text, image, button and hosted-control elements.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>An element that shows a tooltip text.</summary>
    public interface IToolTipElement
    {
        string ToolTipText { get; }
    }

    /// <summary>Shows a text in its style's font, colour and alignment.</summary>
    public class TextElement : Element
    {
        private string _text = string.Empty;

        public TextElement() { }
        public TextElement(Style style) : base(style) { }
        public TextElement(string text) { _text = text ?? string.Empty; }

        public virtual string Text
        {
            get => _text;
            set { value = value ?? string.Empty; if (_text != value) { _text = value; SetDirty(); } }
        }

        protected override Size MeasureContent(Graphics g)
        {
            Style s = RenderStyle;
            return Measure(s, g, Text, AutoWidth ? -1 : s.DeflateWidth(Width));
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            RenderContent(RenderStyle, g, Text, bounds);
        }
    }

    /// <summary>Shows an image in its style's image alignment and scaling.</summary>
    public class ImageElement : Element
    {
        private Image _image;

        public ImageElement() { }
        public ImageElement(Style style) : base(style) { }
        public ImageElement(Image image) { _image = image; }

        public virtual Image Image
        {
            get => _image;
            set { if (_image != value) { _image = value; SetDirty(); } }
        }

        protected override Size MeasureContent(Graphics g) => _image?.Size ?? Size.Empty;

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            Image img = Image;
            if (img == null) return;
            Style s = RenderStyle;
            Rectangle r = LayoutUtil.PlaceImage(bounds, img.Size, s.BackImageAlignment, s.BackImageScaling);
            if (Enabled) g.DrawImage(img, r);
            else ControlPaint.DrawImageDisabled(g, img, r.X, r.Y, Color.Transparent);
        }
    }

    /// <summary>Shows a value worked out when it paints (GetValue): an image, or any other value as text.</summary>
    public class ContentElement : Element
    {
        public ContentElement() { }
        public ContentElement(Style style) : base(style) { }

        public object Value { get; set; }

        /// <summary>The value to show now; by default <see cref="Value"/>.</summary>
        public virtual object GetValue() => Value;

        protected override Size MeasureContent(Graphics g)
        {
            object v = GetValue();
            if (v is Image) return ((Image)v).Size;
            return v == null ? Size.Empty : Measure(RenderStyle, g, v.ToString(), -1);
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            object v = GetValue();
            Style s = RenderStyle;
            if (v is Image)
            {
                Image img = (Image)v;
                g.DrawImage(img, LayoutUtil.PlaceImage(bounds, img.Size, s.BackImageAlignment, s.BackImageScaling));
            }
            else if (v != null)
            {
                using (StringFormat sf = s.CreateStringFormat())
                using (Brush b = new SolidBrush(s.ForeColor))
                    g.DrawString(v.ToString(), s.Font, b, bounds, sf);
            }
        }
    }

    /// <summary>A stack that can be clicked: it takes the mouse, shows the hot and pressed states and raises Click.</summary>
    public partial class ButtonElement : StackPanel
    {
        public ButtonElement() { HitTestable = true; Orientation = Orientation.Horizontal; }
        public ButtonElement(Style style) : base(style, true) { HitTestable = true; }

        public override void OnMouseEnter(EventArgs e) { IsHot = true; }

        public override void OnMouseUp(MouseEventArgs e)
        {
            bool click = IsPressed && e.Button == MouseButtons.Left && new Rectangle(Point.Empty, Size).Contains(e.Location);
            IsPressed = false;
            if (click) OnClick();
        }

        /// <summary>Raises Click (the button was clicked with the left button).</summary>
        protected virtual void OnClick() { OnClick(EventArgs.Empty); }
    }

    /// <summary>A button that clicks again and again while it is held down.</summary>
    public class RepeatButtonElement : ButtonElement
    {
        private Timer _timer;

        public RepeatButtonElement() { }
        public RepeatButtonElement(Style style) : base(style) { }

        public int Delay { get; set; } = SystemInformation.KeyboardDelay * 250 + 250;
        public int Interval { get; set; } = 50;

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            OnClick();
            if (_timer == null) { _timer = new Timer(); _timer.Tick += Tick; }
            _timer.Interval = Math.Max(1, Delay);
            _timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            _timer.Interval = Math.Max(1, Interval);
            if (IsPressed) OnClick(); else _timer.Stop();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            _timer?.Stop();
            IsPressed = false;
        }

        public override void OnMouseLostCapture(MouseEventArgs e)
        {
            _timer?.Stop();
            base.OnMouseLostCapture(e);
        }

        public override void Dispose()
        {
            _timer?.Dispose();
            base.Dispose();
        }
    }

    /// <summary>A button that keeps a checked state, toggled by a click.</summary>
    public partial class CheckButtonElement : ButtonElement
    {
        private bool _checked;

        public CheckButtonElement() { }
        public CheckButtonElement(Style style) : base(style) { }

        public virtual bool Checked
        {
            get => _checked;
            set { if (_checked != value) { _checked = value; OnCheckedChanged(EventArgs.Empty); Invalidate(); } }
        }

        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged(EventArgs e) { OnCheckedChanged(); CheckedChanged?.Invoke(this, e); }

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }
    }

    /// <summary>A button that carries a value (a day of a calendar, an item of a list).</summary>
    public class ValueElement : ButtonElement
    {
        public ValueElement() { }
        public object Value { get; set; }
    }

    /// <summary>Places a real WinForms control over its content box in the host control.</summary>
    public class ControlHostElement : Element
    {
        /// <summary>Set while ApplyStyle assigns the font, which can lead back into ApplyStyle.</summary>
        protected bool SettingFont { get; set; }

        private Control _control;

        public ControlHostElement() { HitTestable = true; }

        public ControlHostElement(Style style, Control control) : base(style)
        {
            HitTestable = true;
            Control = control;
        }

        public Control Control
        {
            get => _control;
            set
            {
                if (_control == value) return;
                if (_control != null && _control.Parent == HostControl) _control.Parent = null;
                _control = value;
                SetDirty();
            }
        }

        /// <summary>Passes the element's look on to the control (font, colours, enabled state).</summary>
        public virtual void ApplyStyle()
        {
            if (_control == null) return;
            Style s = RenderStyle;
            _control.Font = s.Font;
            _control.ForeColor = s.ForeColor;
            Color back = s.BackBrushProvider?.GetBrushColor() ?? Color.Empty;
            if (!back.IsEmpty && back.A == 255) _control.BackColor = back;
            _control.Enabled = IsEnabled;
        }

        protected override Size MeasureContent(Graphics g) => _control == null ? Size.Empty : _control.PreferredSize;

        private Rectangle _placed;

        /// <summary>Parents the control to the host and moves it over the element's content box.</summary>
        public virtual void UpdateControlBounds()
        {
            Control host = HostControl;
            if (_control == null || host == null) return;
            Control top = HostPanel ?? _control;
            if (top.Parent != host) { top.Parent = host; _placed = Rectangle.Empty; }
            if (top != _control && _control.Parent != top) { _control.Parent = top; _control.Dock = DockStyle.Fill; }
            Rectangle r = ScreenBounds;
            r = Style.Deflate(new Rectangle(r.Location, r.Size));
            // Mono lays the parent out again on every Bounds set and that layout repaints the host,
            // which renders this element again; a text box keeps its own height, so its bounds can
            // stay unlike the ones set: bounds already set once are not set again.
            if (top.Bounds != r && r != _placed) { _placed = r; top.Bounds = r; }
            top.Visible = IsVisible;
        }

        /// <summary>The control placed in the host: the hosted control itself, or a panel that holds it.</summary>
        protected virtual Control HostPanel => _control;

        protected internal override void AlignChildren(Graphics g)
        {
            base.AlignChildren(g);
            UpdateControlBounds();
        }

        public override void Render(Graphics g, Rectangle bounds)
        {
            base.Render(g, bounds);
            UpdateControlBounds();
        }

        public override void Dispose()
        {
            if (_control != null) { _control.Parent = null; }
            base.Dispose();
        }
    }

    /// <summary>A hosted text box.</summary>
    public class TextBoxElement : ControlHostElement
    {
        /// <summary>A text box that leaves Tab to the host (no tab characters) and shows a cue banner when empty.</summary>
        public class TextBoxWithTabHandling : TextBox
        {
            private string _cue = string.Empty;

            public string CueBanner
            {
                get => _cue;
                set { _cue = value ?? string.Empty; Invalidate(); }
            }

            protected override bool IsInputKey(Keys keyData)
            {
                if ((keyData & Keys.KeyCode) == Keys.Tab) return false;
                return base.IsInputKey(keyData);
            }
        }

        public TextBoxElement()
        {
            TextBox tb = CreateTextBoxControl();
            tb.BorderStyle = BorderStyle.None;
            tb.Tag = this;
            Control = tb;
        }

        protected virtual TextBox CreateTextBoxControl() => new TextBoxWithTabHandling();

        /// <summary>Aligns the text in the box as the style's horizontal alignment says.</summary>
        protected void UpdateAlignment()
        {
            Alignment a = RenderStyle.HorizontalAlignment;
            TextBox.TextAlign = a == Alignment.Far ? HorizontalAlignment.Right : a == Alignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }

        public TextBox TextBox => (TextBox)Control;

        public string Text
        {
            get => TextBox.Text;
            set => TextBox.Text = value;
        }

        protected override Size MeasureContent(Graphics g)
        {
            Style s = RenderStyle;
            Size m = Measure(s, g, "0", -1);
            return new Size(Math.Max(m.Width, 1), m.Height);
        }
    }
}

namespace C1.Framework
{
    /// <summary>Stand-in: a bar that fills the part of its content box that Value takes between Minimum and Maximum.</summary>
    public class ProgressBarElement : Element
    {
        private int _min, _max = 100, _value;
        private Style _progressStyle;

        public int Minimum { get => _min; set { _min = value; SetDirty(); } }
        public int Maximum { get => _max; set { _max = value; SetDirty(); } }
        public int Value { get => _value; set { _value = value; SetDirty(); } }

        /// <summary>The style the filled part is painted with.</summary>
        public Style ProgressStyle { get => _progressStyle; set { _progressStyle = value; SetDirty(); } }

        public override void Render(Graphics g, Rectangle bounds)
        {
            base.Render(g, bounds);
            Rectangle r = Style.Deflate(bounds);
            int range = _max - _min;
            if (range <= 0 || r.Width <= 0) return;
            r.Width = (int)((long)r.Width * Math.Max(0, Math.Min(range, _value - _min)) / range);
            Color c = _progressStyle?.BackBrushProvider?.GetBrushColor() ?? SystemColors.Highlight;
            using (var b = new SolidBrush(c)) g.FillRectangle(b, r);
        }
    }
}
