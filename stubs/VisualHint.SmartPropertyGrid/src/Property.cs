// Stand-in for VisualHint's Smart PropertyGrid: the nodes of the grid, their values and looks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>One row of the grid: a category (no value) or a property with a value.</summary>
    public class Property
    {
        internal readonly List<Property> Children = new List<Property>();
        private PropertyValue _Value;
        private bool _ManuallyDisabled;

        internal Property(PropertyGrid grid, Property parent, int id, string name, string comment)
        {
            Grid = grid;
            ParentProperty = parent;
            Id = id;
            DisplayName = name;
            Comment = comment;
            Enabled = true;
            Visible = true;
            Expanded = true;
            HeightMultiplier = 1;
        }

        public PropertyGrid Grid { get; }
        public Property ParentProperty { get; internal set; }
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Name { get { return DisplayName; } set { DisplayName = value; } }
        public string Comment { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool Expanded { get; set; }
        public bool Selectable { get; set; } = true;
        public object Tag { get; set; }
        public int HeightMultiplier { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color DisabledForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public bool IsCategory => _Value == null;
        internal bool IsHyperLink { get; set; }

        /// <summary>The value of the row, or null for a category.</summary>
        public PropertyValue Value => _Value;

        public PropertyFeel Feel { get; set; }

        /// <summary>The look of the value (shortcut to Value.Look).</summary>
        public PropertyLook Look
        {
            get { return _Value?.Look; }
            set { if (_Value != null) _Value.Look = value; }
        }

        /// <summary>Whether the row carries a checkbox by which the user switches it on and off.</summary>
        public bool CanBeDisabledManually { get; internal set; }

        /// <summary>The state of the row's checkbox: true while it is ticked and the row is switched on, as every caller reads it.</summary>
        public bool GetManuallyDisabledVariable() => _ManuallyDisabled;

        internal void SetManuallyDisabledVariable(bool ticked) => _ManuallyDisabled = ticked;

        internal void SetValue(PropertyValue value)
        {
            _Value = value;
            if (value != null) value.OwnerProperty = this;
        }

        /// <summary>Adds a further value to the row (a row may show several values, the first is Value).</summary>
        public PropertyValue AddValue(string key, object container, string memberName, params Attribute[] attributes)
        {
            var value = new PropertyValue(container, memberName, attributes) { OwnerProperty = this };
            AdditionalValues[key] = value;
            return value;
        }

        public Dictionary<string, PropertyValue> AdditionalValues { get; } = new Dictionary<string, PropertyValue>();

        public override string ToString() => DisplayName;
    }

    /// <summary>
    /// The value of a property row. It reads and writes a member of a target object (by reflection),
    /// or, for a managed property, keeps the value itself.
    /// </summary>
    public partial class PropertyValue
    {
        /// <summary>The outcome of validating a value: Validated, or a failure that carries the ErrorCode bit.</summary>
        [Flags]
        public enum ValueValidationResult
        {
            Validated = 0,
            PreviousValueRestored = 0x1,
            ErrorCode = 0x100,
            ValidatorFailed = ErrorCode | 0x2,
            TypeConverterFailed = ErrorCode | 0x4,
            ExceptionByClient = ErrorCode | 0x8
        }

        private readonly PropertyInfo _Member;
        private string[] _DisplayedValues;
        private object[] _DisplayedItems;

        internal PropertyValue(object target, string memberName, Attribute[] attributes)
        {
            TargetInstance = target;
            Attributes = attributes ?? new Attribute[0];
            if (target != null && !string.IsNullOrEmpty(memberName))
            {
                _Member = target.GetType().GetProperty(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?? throw new ArgumentException("No property " + memberName + " on " + target.GetType().Name);
                UnderlyingType = _Member.PropertyType;
                var ro = _Member.GetCustomAttribute<ReadOnlyAttribute>();
                ReadOnly = !_Member.CanWrite || (ro != null && ro.IsReadOnly);
            }
            Init();
        }

        internal PropertyValue(Type type, object initialValue, Attribute[] attributes)
        {
            UnderlyingType = type;
            TargetInstance = new PropertyValueManaged { Value = initialValue };
            Attributes = attributes ?? new Attribute[0];
            Init();
        }

        private void Init()
        {
            var displayed = Attributes.OfType<PropertyValueDisplayedAsAttribute>().FirstOrDefault();
            if (displayed != null)
            {
                _DisplayedValues = displayed.DisplayedValues;
                _DisplayedItems = displayed.Items;
            }
            if (Attributes.OfType<ReadOnlyAttribute>().Any(a => a.IsReadOnly))
            {
                ReadOnly = true;
            }
            var validator = Attributes.OfType<PropertyValidatorAttribute>().FirstOrDefault() ?? _Member?.GetCustomAttribute<PropertyValidatorAttribute>();
            if (validator != null)
            {
                Validator = validator.CreateValidator();
            }
        }

        public Property OwnerProperty { get; internal set; }
        public object TargetInstance { get; }
        public Type UnderlyingType { get; }
        public Attribute[] Attributes { get; }
        public bool ReadOnly { get; set; }
        public PropertyLook Look { get; set; }
        public PropertyValidatorBase Validator { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public object PreviousValue { get; private set; }

        public object GetValue() => _Member != null ? _Member.GetValue(TargetInstance) : ((PropertyValueManaged)TargetInstance).Value;

        /// <summary>Writes a value, converting it to the value's type; a validator that refuses it stops the write.</summary>
        public bool SetValue(object value)
        {
            object converted = ConvertTo(value);
            if (Validator != null && !Validator.Check(converted))
            {
                return false;
            }

            PreviousValue = GetValue();
            if (_Member != null)
            {
                _Member.SetValue(TargetInstance, converted);
            }
            else
            {
                ((PropertyValueManaged)TargetInstance).Value = converted;
            }
            OwnerProperty?.Grid?.OnValueSet(OwnerProperty, this);
            return true;
        }

        public bool ValidateValue(object value) => ValidateValue(value, out _);

        public bool ValidateValue(object value, out ValueValidationResult result)
        {
            object converted;
            try
            {
                converted = ConvertTo(value);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is NotSupportedException || ex is ArgumentException)
            {
                result = ValueValidationResult.TypeConverterFailed;
                return false;
            }

            result = Validator == null || Validator.Check(converted) ? ValueValidationResult.Validated : ValueValidationResult.ValidatorFailed;
            return result == ValueValidationResult.Validated;
        }

        private object ConvertTo(object value)
        {
            if (value == null || UnderlyingType == null || UnderlyingType.IsInstanceOfType(value))
            {
                return value;
            }

            var type = Nullable.GetUnderlyingType(UnderlyingType) ?? UnderlyingType;
            if (value is string text)
            {
                if (text.Length == 0 && Nullable.GetUnderlyingType(UnderlyingType) != null)
                {
                    return null;
                }

                int index = _DisplayedValues == null ? -1 : Array.IndexOf(_DisplayedValues, text);
                if (index >= 0 && _DisplayedItems != null && index < _DisplayedItems.Length && type.IsInstanceOfType(_DisplayedItems[index]))
                {
                    // A list of the value's own objects: the object shown under the text.
                    return _DisplayedItems[index];
                }

                if (index >= 0 && (type == typeof(bool) || type.IsEnum))
                {
                    return type == typeof(bool) ? (object)(index == 0) : Enum.GetValues(type).GetValue(index);
                }
                return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            }
            return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        /// <summary>The value as the grid shows it: through the displayed values when the value has them.</summary>
        public string DisplayString
        {
            get
            {
                var value = GetValue();
                if (value == null)
                {
                    return string.Empty;
                }

                if (_DisplayedValues != null)
                {
                    var type = Nullable.GetUnderlyingType(UnderlyingType ?? value.GetType()) ?? value.GetType();
                    if (value is bool b && _DisplayedValues.Length >= 2)
                    {
                        return b ? _DisplayedValues[0] : _DisplayedValues[1];
                    }
                    if (type.IsEnum)
                    {
                        int index = Array.IndexOf(Enum.GetValues(type), value);
                        if (index >= 0 && index < _DisplayedValues.Length) return _DisplayedValues[index];
                    }
                }
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>The strings offered for the value (a list feel shows these).</summary>
        public string[] GetDisplayedValues()
        {
            if (_DisplayedValues != null) return _DisplayedValues;
            var type = UnderlyingType == null ? null : Nullable.GetUnderlyingType(UnderlyingType) ?? UnderlyingType;
            if (type == typeof(bool)) return new[] { bool.TrueString, bool.FalseString };
            if (type != null && type.IsEnum) return Enum.GetNames(type);
            return new string[0];
        }

        /// <summary>Replaces the strings shown for the value.</summary>
        public void ResetDisplayedValues(params object[] values)
        {
            _DisplayedItems = null;
            // (bool, bool, "Yes", bool, "No") pairs a value with its text; otherwise the items are the texts.
            if (values.Length > 1 && values.Length % 2 == 1 && values[0] is bool && values.Skip(1).Where((v, i) => i % 2 == 0).All(v => v is bool))
            {
                _DisplayedValues = values.Skip(1).Where((v, i) => i % 2 == 1).Select(v => Convert.ToString(v)).ToArray();
            }
            else if (values.Length == 1 && values[0] is IEnumerable items && !(values[0] is string))
            {
                _DisplayedValues = items.Cast<object>().Select(v => Convert.ToString(v)).ToArray();
            }
            else
            {
                _DisplayedValues = values.Select(v => Convert.ToString(v)).ToArray();
            }
        }

        public void ResetDisplayedValues(string[] values)
        {
            _DisplayedItems = null;
            _DisplayedValues = values;
        }

        public override string ToString() => DisplayString;
    }

    /// <summary>The holder of a managed property's value (the TargetInstance of a value the grid keeps itself).</summary>
    public class PropertyValueManaged
    {
        public object Value { get; set; }
    }

    /// <summary>Gives the strings a value is shown as (the texts of an enum's or a bool's values, or a list to pick from).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class PropertyValueDisplayedAsAttribute : Attribute
    {
        public PropertyValueDisplayedAsAttribute(params object[] values)
        {
            if (values.Length == 2 && values[0] is bool && values[1] is IEnumerable list && !(values[1] is string))
            {
                values = list.Cast<object>().ToArray();
            }
            else if (values.Length == 1 && values[0] is IEnumerable single && !(values[0] is string))
            {
                values = single.Cast<object>().ToArray();
            }
            Items = values;
            DisplayedValues = values.Select(v => Convert.ToString(v)).ToArray();
        }

        public PropertyValueDisplayedAsAttribute(bool useItemsAsValues, ICollection values)
            : this(values.Cast<object>().ToArray())
        {
        }

        public PropertyValueDisplayedAsAttribute(bool useItemsAsValues, object[] list)
            : this((ICollection)list)
        {
        }

        public string[] DisplayedValues { get; }

        /// <summary>The objects offered, in the order of DisplayedValues.</summary>
        public object[] Items { get; }
    }

    /// <summary>How a value is drawn.</summary>
    public class PropertyLook
    {
    }

    public class PropertyCheckboxLook : PropertyLook
    {
    }

    public class PropertyRadioButtonLook : PropertyLook
    {
    }

    public class PropertyMultilineEditLook : PropertyLook
    {
    }

    public class PropertyUnitLook : PropertyLook
    {
    }

    /// <summary>Shows the value through an edit mask (e.g. "00:00").</summary>
    public class PropertyMaskedEditLook : PropertyLook
    {
        public PropertyMaskedEditLook(string mask)
        {
            Mask = mask;
        }

        public string Mask { get; }
    }

    /// <summary>Shows a date value in the given format.</summary>
    public class PropertyDateTimeLook : PropertyLook
    {
        public PropertyDateTimeLook(string format)
        {
            Format = format;
        }

        public PropertyDateTimeLook(System.Windows.Forms.DateTimePickerFormat format) : this(format.ToString()) { }

        public string Format { get; }
    }

    /// <summary>How a value is edited; the grid holds one per name (see PropertyGrid.GetRegisteredFeel).</summary>
    public class PropertyFeel
    {
        public PropertyFeel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public const string FeelNone = "";
        public const string FeelList = "list";
        public const string FeelEdit = "edit";
        public const string FeelCheckbox = "checkbox";
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyLookAttribute : Attribute
    {
        public PropertyLookAttribute(Type lookType)
        {
            LookType = lookType;
        }

        public Type LookType { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyFeelAttribute : Attribute
    {
        public PropertyFeelAttribute(string feel)
        {
            Feel = feel;
        }

        public string Feel { get; }
    }

    /// <summary>Gives a property the validator of type ValidatorType, built with Parameters for its constructor.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyValidatorAttribute : Attribute
    {
        public PropertyValidatorAttribute(Type validatorType, params object[] parameters)
        {
            ValidatorType = validatorType;
            Parameters = parameters ?? new object[0];
        }

        public Type ValidatorType { get; }
        public object[] Parameters { get; }

        public PropertyValidatorBase CreateValidator() => (PropertyValidatorBase)Activator.CreateInstance(ValidatorType, Parameters);
    }

    /// <summary>The id of the row a property gets when an object's properties are listed.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyIdAttribute : Attribute
    {
        public PropertyIdAttribute(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }

    /// <summary>A category with its place among the categories (lower first).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class SortedCategoryAttribute : CategoryAttribute
    {
        public SortedCategoryAttribute(string category, int order)
            : base(category)
        {
            Order = order;
        }

        public int Order { get; }
    }

    /// <summary>Marks a property that is shown as the value Key inside the row of the property TargetPropertyName.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValueAddedToPropertyAttribute : Attribute
    {
        public ValueAddedToPropertyAttribute(string key, string targetPropertyName)
        {
            Key = key;
            TargetPropertyName = targetPropertyName;
        }

        public string Key { get; }
        public string TargetPropertyName { get; }
    }

    /// <summary>Decides whether a value may be written.</summary>
    public abstract class PropertyValidatorBase
    {
        public abstract bool Check(object value);

        public string Message { get; set; }
    }

    /// <summary>Accepts values between Min and Max (inclusive); null passes.</summary>
    public class PropertyValidatorMinMax : PropertyValidatorBase
    {
        public PropertyValidatorMinMax(IComparable min, IComparable max)
        {
            Min = min;
            Max = max;
        }

        public IComparable Min { get; }
        public IComparable Max { get; }

        public override bool Check(object value)
        {
            if (value == null) return true;
            var v = Convert.ChangeType(value, Min.GetType(), CultureInfo.CurrentCulture);
            return Min.CompareTo(v) <= 0 && Max.CompareTo(v) >= 0;
        }
    }

    /// <summary>A button drawn in the value of a row (PropertyButtonClicked is raised when pressed).</summary>
    public class PropInPlaceButton : System.Windows.Forms.Button
    {
        public string ButtonText
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    /// <summary>The in-place up-down editor; with RealtimeChange each step is written at once.</summary>
    public class PropInPlaceUpDown : System.Windows.Forms.TextBox
    {
        public bool RealtimeChange { get; set; }
    }
}
