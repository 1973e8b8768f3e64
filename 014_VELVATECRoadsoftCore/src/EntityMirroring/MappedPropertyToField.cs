/*
 * Links a property definition, its field information and the value mapping chosen for it. These
 * three are fixed at construction, and a UserAccepted flag raises PropertyChanged whenever it is
 * set.
 */
using DALRINOR.Entity.Storage;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

internal class MappedPropertyToField : INotifyPropertyChanged
{
    public ValueMappingBase Mapping { get; }

    public DRAROVEL_FieldInfo FieldInfo { get; }

    public PropertyDefinitionWrapper PropertyInfo { get; }

    private bool _UserAccepted;
    public bool UserAccepted
    {
        get => _UserAccepted;
        set
        {
            _UserAccepted = value;
            // CallerMemberName supplies UserAccepted as the name; the event is raised even when
            // the value is unchanged.
            OnPropertyChanged();
        }
    }

    public MappedPropertyToField(PropertyDefinitionWrapper propertyInfo, DRAROVEL_FieldInfo fieldInfo, ValueMappingBase mapping)
    {
        PropertyInfo = propertyInfo;
        FieldInfo = fieldInfo;
        Mapping = mapping;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName]string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
