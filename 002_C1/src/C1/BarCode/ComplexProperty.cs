using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.BarCode
{
    /// <summary>
    /// Base class for complex barcode property, include change notification support.
    /// </summary>
    public class ComplexProperty : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Occurs when property value was be changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When override in a derived class, raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of property, which value will be changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Handlers are read through the event field at call time, so a handler removed on
            // another thread between the check and the call can still be invoked.
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Uses to set a field and raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <typeparam name="T">The type of field to set.</typeparam>
        /// <param name="field">The current value.</param>
        /// <param name="value">The new value</param>
        /// <param name="propertyName">The name of property, which value will be changed.</param>
        /// <returns>True, if the value has changed and event is raised; otherwise false.</returns>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            // Uses the default equality for T, so for reference types without an Equals override
            // only a different instance counts as a change.
            if(EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            // ReSharper disable once RedundantAssignment
            field = value;
            // The field is assigned before the event is raised, so handlers reading the property
            // see the new value.
            this.OnPropertyChanged(propertyName);
            return true;
        }
        #endregion protected methods
    }
}
