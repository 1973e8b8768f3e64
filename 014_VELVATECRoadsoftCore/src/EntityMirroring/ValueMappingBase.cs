/*
 * Shared base for value mappers. It holds the external values and names, the list of editable rows
 * and a validity flag, and raises PropertyChanged for the row list and for validity. Subclasses
 * build MapOptions, turn it into their own Map in BuildCurrentSelectionMap and reset bad rows in
 * DefaultInvalidValues.
 */
using DALRINOR.Common.PCL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

internal abstract class ValueMappingBase : INotifyPropertyChanged
{
    #region Properties

    public IEnumerable<string> ExternalValues { get;  protected set; }

    public string ExternalFieldName { get; protected set; }

    public string InternalPropertyName { get; protected set; }

    private bool _IsValid = true;
    public bool IsValid 
    { 
        get => _IsValid; 
        protected set
        {
            // Raises the event only on a real change, so repeated recomputation by subclasses
            // stays quiet.
            if (_IsValid != value)
            {
                _IsValid = value;
                OnPropertyChanged();
            }
        }
    }

    private List<PropertyInstanceBase>? _MapOptions;
    public List<PropertyInstanceBase> MapOptions
    {
        get => _MapOptions;
        protected set
        {
            // Unlike IsValid, this raises the event on every assignment.
            _MapOptions = value;
            OnPropertyChanged();
        }
    }
    #endregion

    public abstract void BuildCurrentSelectionMap();

    public abstract void DefaultInvalidValues();

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
