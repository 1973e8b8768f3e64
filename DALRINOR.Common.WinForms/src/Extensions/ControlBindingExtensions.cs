using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// Binding helpers on controls.
    /// </summary>
    public static class ControlBindingExtensions
    {
        /// <summary>
        /// Binds the control's property to the member of the data source, in place of any binding the
        /// property had; the source is written as soon as the property changes.
        /// </summary>
        public static Binding SetBinding(this Control control, string propertyName, object dataSource, string dataMember)
        {
            Binding old = control.DataBindings[propertyName];
            if (old != null)
                control.DataBindings.Remove(old);

            return control.DataBindings.Add(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
