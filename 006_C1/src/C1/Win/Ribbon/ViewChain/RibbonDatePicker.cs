using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// An edit box for a date, with a calendar dropping down from its button.
    /// </summary>
    public class RibbonDatePicker : RibbonItem
    {
        private DateTime _value = DateTime.Today;
        private bool _valueIsNull;
        private string _format = "d";

        /// <summary>Occurs when the date changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Occurs when an edit of the date is dropped (Escape): the box shows the value again.</summary>
        public event EventHandler EditCanceled;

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

        /// <summary>Gets or sets the date.</summary>
        public DateTime Value
        {
            get { return _value; }
            set
            {
                bool changed = _valueIsNull || _value != value;
                UpdateValue(false, value);
                if (changed)
                    RaiseValueChanged();
            }
        }

        /// <summary>Gets or sets whether the box holds no date.</summary>
        [DefaultValue(false)]
        public bool ValueIsNull
        {
            get { return _valueIsNull; }
            set
            {
                bool changed = _valueIsNull != value;
                UpdateValue(value, _value);
                if (changed)
                    RaiseValueChanged();
            }
        }

        /// <summary>Gets or sets the format of the date ("d", "D", "m", "y" or a pattern of d, M and y).</summary>
        [DefaultValue("d")]
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                UpdateFormat();
            }
        }

        private string _label = string.Empty;
        private string _cueBanner = string.Empty;

        /// <summary>Gets or sets the text shown beside the edit box.</summary>
        [DefaultValue("")]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value ?? string.Empty;
                foreach (DatePickerElement picker in Elements)
                    picker.Label = _label;
            }
        }

        /// <summary>Gets or sets the text shown greyed in the edit box while it holds no date.</summary>
        [DefaultValue("")]
        public string CueBanner
        {
            get { return _cueBanner; }
            set
            {
                _cueBanner = value ?? string.Empty;
                foreach (DatePickerElement picker in Elements)
                    picker.Placeholder = _cueBanner;
            }
        }

        /// <summary>The elements that show the item (its own and its toolbar copies).</summary>
        private System.Collections.Generic.IEnumerable<DatePickerElement> Elements
        {
            get
            {
                if (!HasElement)
                    yield break;
                foreach (XRibbonElement element in SharedItem.SyncElements)
                {
                    DatePickerElement picker = element as DatePickerElement;
                    if (picker != null)
                        yield return picker;
                }
            }
        }

        /// <summary>Takes the date an element committed (or none); every element shows it.</summary>
        internal void UpdateValue(bool isNull, DateTime value)
        {
            _valueIsNull = isNull;
            _value = value;
            foreach (DatePickerElement picker in Elements)
                picker.SetDate(value, isNull);
        }

        /// <summary>The other elements of the item show the text the source element shows while it is edited.</summary>
        internal void ValueToControl(DatePickerElement source)
        {
            foreach (DatePickerElement picker in Elements)
            {
                if (picker != source && picker.EditBox.Text != source.Text)
                    picker.EditBox.Text = source.Text;
            }
        }

        /// <summary>An element rebuilds its fields: each element takes the item's format.</summary>
        internal void UpdateFormat()
        {
            foreach (DatePickerElement picker in Elements)
            {
                if (picker.DateFormat != _format)
                    picker.DateFormat = _format;
            }
        }

        internal void RaiseValueChanged() { ValueChanged?.Invoke(this, EventArgs.Empty); }
        internal void OnEditCanceled() { EditCanceled?.Invoke(this, EventArgs.Empty); }
        internal void RaiseGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }
        internal void RaiseLostFocus() { LostFocus?.Invoke(this, EventArgs.Empty); }
        internal void DoKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void DoKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }
        internal void DoKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }

        internal override Element CreateElement()
        {
            DatePickerElement picker = new DatePickerElement(this);
            picker.DateFormat = _format;
            picker.SetDate(_value, _valueIsNull);
            picker.Label = _label;
            picker.Placeholder = _cueBanner;
            return picker;
        }
    }

    /// <summary>The pane a date picker drops down: its month calendar.</summary>
    internal class DatePickerDropDownPane : XRibbonDropDownPane
    {
        internal DatePickerDropDownPane(DatePickerElement owner)
            : base(owner)
        {
            Calendar = new CalendarPanel(owner);
            Children.Add(Calendar);
        }

        internal CalendarPanel Calendar { get; private set; }
    }
}
