using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A track bar: a thumb on a track between Minimum and Maximum, with a step button at each end.
    /// </summary>
    public class RibbonTrackBar : RibbonItem
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _tickFrequency = 10;
        private int _stepFrequency = 1;

        /// <summary>Occurs when the value changes.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Occurs when the user moved the thumb (by a step button, a drag or a click on the track).</summary>
        public event EventHandler Scroll;

        /// <summary>Occurs when the user presses a step button or lets the dragged thumb go.</summary>
        public event MouseEventHandler MouseInput;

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

        /// <summary>Gets or sets the position of the thumb, between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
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
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets the distance between the ticks drawn on the track (0: none).</summary>
        [DefaultValue(10)]
        public int TickFrequency
        {
            get { return _tickFrequency; }
            set { _tickFrequency = value; OnChanged(false); }
        }

        /// <summary>Gets or sets how far a step button moves the thumb.</summary>
        [DefaultValue(1)]
        public int StepFrequency
        {
            get { return _stepFrequency; }
            set { _stepFrequency = Math.Max(1, value); }
        }

        /// <summary>Whether the thumb stands at <see cref="Minimum"/> (the left step button does nothing).</summary>
        internal bool IsAtMinimum()
        {
            return _value <= _minimum;
        }

        /// <summary>Whether the thumb stands at <see cref="Maximum"/> (the right step button does nothing).</summary>
        internal bool IsAtMaximum()
        {
            return _value >= _maximum;
        }

        internal void OnScroll()
        {
            Scroll?.Invoke(this, EventArgs.Empty);
        }

        internal void OnMouseInput(MouseEventArgs e)
        {
            MouseInput?.Invoke(this, e);
        }

        private int _width;
        private int _buttonPressDelay = 500;
        private int _buttonPressInterval = 150;

        /// <summary>Gets or sets the width of the track in logical pixels (0: the width the element takes by itself).</summary>
        [DefaultValue(0)]
        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                if (HasElement && value > 0)
                    ((TrackBarElement)XRibbonElement).TrackWidth = value;
            }
        }

        /// <summary>Gets or sets the time in milliseconds a step button is held before it repeats.</summary>
        [DefaultValue(500)]
        public int ButtonPressDelay
        {
            get { return _buttonPressDelay; }
            set
            {
                _buttonPressDelay = value;
                if (HasElement)
                    ((TrackBarElement)XRibbonElement).ButtonDelay = value;
            }
        }

        /// <summary>Gets or sets the time in milliseconds between the repeats of a held step button.</summary>
        [DefaultValue(150)]
        public int ButtonPressInterval
        {
            get { return _buttonPressInterval; }
            set
            {
                _buttonPressInterval = value;
                if (HasElement)
                    ((TrackBarElement)XRibbonElement).ButtonInterval = value;
            }
        }

        internal override Element CreateElement()
        {
            TrackBarElement element = new TrackBarElement(this);
            element.ButtonDelay = _buttonPressDelay;
            element.ButtonInterval = _buttonPressInterval;
            if (_width > 0)
                element.TrackWidth = _width;
            return element;
        }
    }
}

/// <summary>A step button of a track bar: it clicks again and again while held, and tells when it is pressed.</summary>
internal class RepeatButton : RepeatButtonElement
{
    internal RepeatButton(C1.Win.Ribbon.XRibbonElement owner, string name)
    {
        Owner = owner;
        Name = name;
    }

    internal C1.Win.Ribbon.XRibbonElement Owner { get; private set; }

    /// <summary>The button's name ("Minus" or "Plus").</summary>
    internal string Name { get; private set; }

    /// <summary>Occurs when the button is pressed.</summary>
    internal event MouseEventHandler ButtonMouseDown;

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        ButtonMouseDown?.Invoke(this, e);
    }
}
