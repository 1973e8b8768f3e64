// Stand-in for VisualHint's Smart PropertyGrid: the events' arguments.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyEventArgs : EventArgs
    {
        public PropertyEventArgs(PropertyEnumerator propEnum)
        {
            PropertyEnum = propEnum;
        }

        public PropertyEnumerator PropertyEnum { get; }
    }

    public class PropertyChangedEventArgs : PropertyEventArgs
    {
        public PropertyChangedEventArgs(PropertyEnumerator propEnum) : base(propEnum) { }

        public string AdditionalValueKey { get; set; }
        public bool SelectedValueChanged { get; set; }
    }

    public class PropertyChangingEventArgs : PropertyEventArgs
    {
        public PropertyChangingEventArgs(PropertyEnumerator propEnum, object newValue) : base(propEnum)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }
        public bool Cancel { get; set; }
    }

    public class PropertyEnabledEventArgs : PropertyEventArgs
    {
        public PropertyEnabledEventArgs(PropertyEnumerator propEnum) : base(propEnum) { }
    }

    public class PropertySelectedEventArgs : PropertyEventArgs
    {
        public PropertySelectedEventArgs(PropertyEnumerator propEnum) : base(propEnum) { }
    }

    public class PropertyExpandedEventArgs : PropertyEventArgs
    {
        public PropertyExpandedEventArgs(PropertyEnumerator propEnum, bool expanded) : base(propEnum)
        {
            Expanded = expanded;
        }

        public bool Expanded { get; }
    }

    public class PropertyHyperLinkClickedEventArgs : PropertyEventArgs
    {
        public PropertyHyperLinkClickedEventArgs(PropertyEnumerator propEnum, string link) : base(propEnum)
        {
            HyperLink = link;
        }

        public string HyperLink { get; }
    }

    public class PropertyButtonClickedEventArgs : PropertyEventArgs
    {
        public PropertyButtonClickedEventArgs(PropertyEnumerator propEnum) : base(propEnum) { }

        public bool PropertyChanged { get; set; }
    }

    public class InPlaceCtrlVisibleEventArgs : PropertyEventArgs
    {
        public InPlaceCtrlVisibleEventArgs(PropertyEnumerator propEnum, System.Windows.Forms.Control control) : base(propEnum)
        {
            InPlaceCtrl = control;
        }

        public System.Windows.Forms.Control InPlaceCtrl { get; }
    }

    public class CommitChangesEventArgs : PropertyEventArgs
    {
        public CommitChangesEventArgs(PropertyEnumerator propEnum) : base(propEnum) { }
    }

    public class ValueValidationEventArgs : PropertyEventArgs
    {
        public ValueValidationEventArgs(PropertyEnumerator propEnum, object value, PropertyValue.ValueValidationResult result) : base(propEnum)
        {
            Value = value;
            ValueValidationResult = result;
        }

        public object Value { get; }
        public PropertyValue.ValueValidationResult ValueValidationResult { get; }
        public string Message { get; set; }
    }

    public class PropertyUpDownEventArgs : PropertyEventArgs
    {
        public enum UpDownButtons { Up, Down }

        public PropertyUpDownEventArgs(PropertyEnumerator propEnum, UpDownButtons buttonPressed, string value) : base(propEnum)
        {
            ButtonPressed = buttonPressed;
            Value = value;
        }

        public UpDownButtons ButtonPressed { get; }
        public string Value { get; set; }
    }
}
