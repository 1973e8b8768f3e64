using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Change notification shared by the culvert models: a property raises PropertyChanged only
    /// when its value really changes.
    /// </summary>
    public abstract class CulvertModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True once a property changed since the model was read or saved.</summary>
        [Browsable(false)]
        public bool DataChanged { get; set; }

        private object _EditCopy;

        /// <summary>Keeps the values as they are now, so CancelEdit can bring them back.</summary>
        public void BeginEdit()
        {
            _EditCopy = MemberwiseClone();
        }

        /// <summary>Brings back the values kept by BeginEdit (nothing happens without one).</summary>
        public void CancelEdit()
        {
            if (_EditCopy == null)
                return;
            for (Type t = GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.Name == nameof(_EditCopy) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                        continue;
                    field.SetValue(this, field.GetValue(_EditCopy));
                }
            }
            _EditCopy = null;
            OnPropertyChanged(string.Empty);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>A number as the culvert grids edit it: its text in the current culture.</summary>
        protected static string NumberToString(decimal value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>The number a grid's text stands for; an empty text is 0 (as an unset culvert column holds it).</summary>
        protected static decimal NumberFromString(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? 0m : decimal.Parse(value, CultureInfo.CurrentCulture);
        }

        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            DataChanged = true;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
