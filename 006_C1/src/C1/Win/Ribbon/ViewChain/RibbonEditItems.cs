using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The base of the ribbon's plain edit items (text box, numeric box, time picker): a label and an edit box
    /// whose typed text the item takes when Enter is pressed or the box loses the focus.
    /// </summary>
    public abstract class RibbonEditBoxBase : RibbonItem
    {
        private string _label = string.Empty;
        private string _cueBanner = string.Empty;
        private int _textAreaWidth;
        private int _maxLength = 32767;
        private HorizontalAlignment _textAlign = HorizontalAlignment.Left;

        /// <summary>Occurs when the box's text was taken by the item.</summary>
        public event EventHandler ChangeCommitted;

        /// <summary>Gets or sets the text shown beside the edit box.</summary>
        [DefaultValue("")]
        public string Label
        {
            get { return _label; }
            set { _label = value ?? string.Empty; OnChanged(false); }
        }

        /// <summary>Gets or sets the text shown greyed in the edit box while it is empty.</summary>
        [DefaultValue("")]
        public string CueBanner
        {
            get { return _cueBanner; }
            set { _cueBanner = value ?? string.Empty; OnChanged(false); }
        }

        /// <summary>Gets or sets the width of the edit box in logical pixels (0: as wide as its text needs).</summary>
        [DefaultValue(0)]
        public int TextAreaWidth
        {
            get { return _textAreaWidth; }
            set { _textAreaWidth = Math.Max(0, value); OnChanged(false); }
        }

        /// <summary>Gets or sets how the text is aligned in the edit box.</summary>
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; OnChanged(false); }
        }

        /// <summary>Gets or sets the longest text the edit box takes.</summary>
        [DefaultValue(32767)]
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; OnChanged(false); }
        }

        /// <summary>The text the edit box shows for the item's value.</summary>
        internal abstract string DisplayText { get; }

        /// <summary>Takes the text typed in an edit box; a text the item can't read leaves its value as it was.</summary>
        internal void CommitText(string text)
        {
            if (ParseText(text ?? string.Empty))
                ChangeCommitted?.Invoke(this, EventArgs.Empty);
            OnChanged(false);
        }

        /// <summary>Reads a typed text into the item's value; false when the text is not a value of the item.</summary>
        internal abstract bool ParseText(string text);

        internal override Element CreateElement()
        {
            return new RibbonEditBoxElement(this);
        }

        internal override void UpdateElement()
        {
            base.UpdateElement();
            RibbonEditBoxElement box = XRibbonElement as RibbonEditBoxElement;
            if (box != null)
                box.UpdateFromItem();
        }
    }

    /// <summary>An edit box for a free text.</summary>
    public class RibbonTextBox : RibbonEditBoxBase
    {
        /// <summary>Occurs when the text changes.</summary>
        public event EventHandler TextChanged;

        /// <summary>Gets or sets the text of the edit box.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                string old = base.Text;
                base.Text = value;
                if (old != base.Text)
                    TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override string DisplayText
        {
            get { return Text; }
        }

        internal override bool ParseText(string text)
        {
            if (text.Length > MaxLength)
                text = text.Substring(0, MaxLength);
            Text = text;
            return true;
        }
    }

    /// <summary>An edit box for a number between Minimum and Maximum.</summary>
    public class RibbonNumericBox : RibbonEditBoxBase
    {
        private decimal _value;
        private decimal _minimum;
        private decimal _maximum = 100;
        private string _format = string.Empty;

        /// <summary>Occurs when the value changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Gets or sets the number, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
        [DefaultValue(typeof(decimal), "0")]
        public decimal Value
        {
            get { return _value; }
            set
            {
                decimal v = Math.Max(_minimum, Math.Min(_maximum, value));
                if (v == _value)
                    return;
                _value = v;
                OnChanged(false);
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [DefaultValue(typeof(decimal), "0")]
        public decimal Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                if (_maximum < value)
                    _maximum = value;
                Value = Math.Max(_value, value);
            }
        }

        [DefaultValue(typeof(decimal), "100")]
        public decimal Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                if (_minimum > value)
                    _minimum = value;
                Value = Math.Min(_value, value);
            }
        }

        /// <summary>Gets or sets the .NET number format the box shows the value in ("" : the general format).</summary>
        [DefaultValue("")]
        public string Format
        {
            get { return _format; }
            set { _format = value ?? string.Empty; OnChanged(false); }
        }

        /// <summary>Gets the value as the box shows it.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return DisplayText; }
            set { ParseText(value ?? string.Empty); }
        }

        internal override string DisplayText
        {
            get { return _value.ToString(_format, CultureInfo.CurrentCulture); }
        }

        internal override bool ParseText(string text)
        {
            decimal v;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out v))
                return false;
            Value = v;
            return true;
        }
    }

    /// <summary>An edit box for a time of day, with spin buttons that step its hour, minute or second.</summary>
    public class RibbonTimePicker : RibbonEditBoxBase
    {
        private TimeSpan _value;
        private bool _valueIsNull;
        private string _format = "t";

        /// <summary>Occurs when the time changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Occurs when an edit of the time is dropped (Escape): the box shows the value again.</summary>
        public event EventHandler EditCanceled;

        /// <summary>Occurs when a spin button is clicked; a handler that sets Handled takes over the step.</summary>
        public event EventHandler<SpinButtonClickEventArgs> SpinButtonClick;

        /// <summary>Occurs when the edit box takes the focus.</summary>
        public event EventHandler GotFocus;

        /// <summary>Occurs when the edit box loses the focus.</summary>
        public event EventHandler LostFocus;

        /// <summary>Occurs when a key is pressed in the edit box.</summary>
        public event KeyEventHandler KeyDown;

        /// <summary>Occurs when a character is typed in the edit box.</summary>
        public event KeyPressEventHandler KeyPress;

        /// <summary>Occurs when a key is released in the edit box.</summary>
        public event KeyEventHandler KeyUp;

        /// <summary>Gets or sets the time of day.</summary>
        public TimeSpan Value
        {
            get { return _value; }
            set
            {
                bool changed = _valueIsNull || _value != value;
                UpdateValue(false, DateTime.MinValue + value);
                if (changed)
                    OnChanged();
            }
        }

        /// <summary>Gets or sets whether the box holds no time.</summary>
        [DefaultValue(false)]
        public bool ValueIsNull
        {
            get { return _valueIsNull; }
            set
            {
                bool changed = _valueIsNull != value;
                UpdateValue(value, DateTime.MinValue + _value);
                if (changed)
                    OnChanged();
            }
        }

        /// <summary>Gets or sets the .NET time format the box shows ("t", "T" or a pattern of h, H, m, s and t).</summary>
        [DefaultValue("t")]
        public string Format
        {
            get { return _format; }
            set
            {
                _format = string.IsNullOrEmpty(value) ? "t" : value;
                InvalidateFormat();
            }
        }

        /// <summary>Gets the time as the box shows it; a time set here becomes the value.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return DisplayText; }
            set { ParseText(value ?? string.Empty); }
        }

        internal override string DisplayText
        {
            get { return _valueIsNull ? string.Empty : (DateTime.MinValue + _value).ToString(_format, CultureInfo.CurrentCulture); }
        }

        internal override bool ParseText(string text)
        {
            DateTime t;
            if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out t))
                return false;
            Value = t.TimeOfDay;
            return true;
        }

        /// <summary>The elements that show the item (its own and its toolbar copies).</summary>
        private System.Collections.Generic.IEnumerable<RibbonTimeEditElement> Elements
        {
            get
            {
                if (!HasElement)
                    yield break;
                foreach (XRibbonElement element in SharedItem.SyncElements)
                {
                    RibbonTimeEditElement box = element as RibbonTimeEditElement;
                    if (box != null)
                        yield return box;
                }
            }
        }

        /// <summary>Takes the time an element committed (or none); every element shows it.</summary>
        internal void UpdateValue(bool isNull, DateTime value)
        {
            _valueIsNull = isNull;
            _value = value.TimeOfDay;
            foreach (RibbonTimeEditElement box in Elements)
                box.SetValue(DateTime.MinValue + _value, isNull);
        }

        /// <summary>The other elements of the item show the text the source element shows while it is edited.</summary>
        internal void OnTextChanged(RibbonTimeEditElement source)
        {
            foreach (RibbonTimeEditElement box in Elements)
            {
                if (box != source && box.TextBox.Text != source.Text)
                    box.TextBox.Text = source.Text;
            }
        }

        /// <summary>An element rebuilds its fields: each element takes the item's format.</summary>
        internal void InvalidateFormat()
        {
            foreach (RibbonTimeEditElement box in Elements)
            {
                if (box.TimeFormat != _format)
                    box.TimeFormat = _format;
            }
        }

        internal void OnChanged() { ValueChanged?.Invoke(this, EventArgs.Empty); }
        internal void OnCanceled() { EditCanceled?.Invoke(this, EventArgs.Empty); }
        internal void OnSpinButtonClick(SpinButtonClickEventArgs e) { SpinButtonClick?.Invoke(this, e); }
        internal void OnGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }
        internal void OnLostFocus() { LostFocus?.Invoke(this, EventArgs.Empty); }
        internal void OnKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void OnKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }
        internal void OnKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }

        internal override Element CreateElement()
        {
            RibbonTimeEditElement box = new RibbonTimeEditElement(this);
            box.TimeFormat = _format;
            box.SetValue(DateTime.MinValue + _value, _valueIsNull);
            return box;
        }

        /// <summary>Hands the label, the alignment and the width of the edit box to the elements.</summary>
        internal override void UpdateElement()
        {
            base.UpdateElement();
            foreach (RibbonTimeEditElement box in Elements)
            {
                box.Label = Label;
                box.TextAlignment = TextAlign;
                if (TextAreaWidth > 0)
                    box.TextBoxWidth = TextAreaWidth;
            }
        }
    }

    /// <summary>Tells which way a spin button steps (+1 up, -1 down); a handler that sets Handled takes over the step.</summary>
    public class SpinButtonClickEventArgs : EventArgs
    {
        public SpinButtonClickEventArgs(int delta)
        {
            Delta = delta;
        }

        /// <summary>Gets the step: +1 for the up button, -1 for the down button.</summary>
        public int Delta { get; private set; }

        /// <summary>Gets or sets whether the handler did the step itself.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>A bar that shows how far a job has come, between Minimum and Maximum.</summary>
    public class RibbonProgressBar : RibbonItem
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _width = 100;

        [DefaultValue(0)]
        public int Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                if (_maximum < value)
                    _maximum = value;
                Value = Math.Max(_value, value);
                OnChanged(false);
            }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                if (_minimum > value)
                    _minimum = value;
                Value = Math.Min(_value, value);
                OnChanged(false);
            }
        }

        /// <summary>Gets or sets how far the job has come, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return _value; }
            set
            {
                int v = Math.Max(_minimum, Math.Min(_maximum, value));
                if (v == _value)
                    return;
                _value = v;
                OnChanged(false);
            }
        }

        /// <summary>Gets or sets the width of the bar in logical pixels.</summary>
        [DefaultValue(100)]
        public int Width
        {
            get { return _width; }
            set { _width = Math.Max(1, value); OnChanged(false); }
        }

        /// <summary>The filled share of the bar, from 0 to 1.</summary>
        internal float Fraction
        {
            get { return _maximum > _minimum ? (float)(_value - _minimum) / (_maximum - _minimum) : 0f; }
        }

        internal override Element CreateElement()
        {
            return new RibbonProgressBarElement(this);
        }
    }

    /// <summary>The element of an edit item: its label and its framed edit box.</summary>
    internal class RibbonEditBoxElement : XRibbonElement
    {
        private LabelElement _label;
        private ComboPanelElement _panel;
        private TextBoxElement2 _textBox;

        internal RibbonEditBoxElement(RibbonEditBoxBase item)
            : base(item)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            _label = new LabelElement(this);
            _panel = new ComboPanelElement(this);
            ComboTextPanel2 textPanel = new ComboTextPanel2(this);
            _textBox = new TextBoxElement2(this);
            textPanel.Children.Add(_textBox);
            _panel.Children.Add(textPanel);
            Children.Add(_label);
            Children.Add(_panel);
            _label.Visible = false;
            TextBox tb = _textBox.TextBox;
            tb.KeyPress += OnEditKeyPress;
            tb.LostFocus += delegate { Commit(); };
        }

        private RibbonEditBoxBase Item
        {
            get { return (RibbonEditBoxBase)RibbonItem; }
        }

        /// <summary>The hosted text box.</summary>
        internal TextBox EditTextBox
        {
            get { return _textBox.TextBox; }
        }

        /// <summary>Shows the item's label, cue banner, box settings and value.</summary>
        internal void UpdateFromItem()
        {
            RibbonEditBoxBase item = Item;
            _label.Text = item.Label;
            _label.Visible = item.Label.Length > 0;
            _textBox.CueText = item.CueBanner;
            _textBox.MaxLength = item.MaxLength;
            _textBox.EditWidth = item.TextAreaWidth;
            EditTextBox.TextAlign = item.TextAlign;
            if (EditTextBox.Text != item.DisplayText)
                EditTextBox.Text = item.DisplayText;
        }

        /// <summary>The item takes the typed text; the box then shows the item's value.</summary>
        internal void Commit()
        {
            if (RibbonItem != null)
                Item.CommitText(EditTextBox.Text);
        }

        private void OnEditKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Commit();
                e.Handled = true;
            }
            else if (e.KeyChar == (char)27)
            {
                EditTextBox.Text = Item.DisplayText;
                e.Handled = true;
            }
        }
    }

    /// <summary>The element of a progress bar: a framed track filled up to the item's value.</summary>
    internal class RibbonProgressBarElement : XRibbonElement
    {
        internal RibbonProgressBarElement(RibbonProgressBar item)
            : base(item)
        {
        }

        private RibbonProgressBar Item
        {
            get { return (RibbonProgressBar)RibbonItem; }
        }

        protected override Size MeasureContent(Graphics g)
        {
            return new Size(RibbonItem.LogicalToDeviceUnits(Item.Width), RibbonItem.LogicalToDeviceUnits(14));
        }

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            Rectangle track = new Rectangle(bounds.X, bounds.Y + (bounds.Height - RibbonItem.LogicalToDeviceUnits(14)) / 2,
                bounds.Width - 1, RibbonItem.LogicalToDeviceUnits(14) - 1);
            int fill = (int)Math.Round(track.Width * Item.Fraction);
            if (fill > 0)
                g.FillRectangle(SystemBrushes.Highlight, track.X, track.Y, fill, track.Height);
            g.DrawRectangle(SystemPens.ControlDark, track);
        }
    }
}
