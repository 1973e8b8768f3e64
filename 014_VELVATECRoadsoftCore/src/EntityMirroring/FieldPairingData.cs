/*
 * Tracks pairings of model properties to fields of an external map layer and keeps one validity
 * flag over all of them. AddMap reads the field's distinct values from the source layer through a
 * per-field cache and builds a value mapper for the pair. The mapper's validity changes flow up
 * through the pass-through handler. Add and remove events are raised as pairings change, and
 * IsValid is recomputed after each change.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Notifies that this class is valid in its current state, or that the state has chagned so it is not
    /// Similar to IsValid, but because the IsValid on the element to be verified is hard
    /// </summary>
    internal class FieldPairingData : INotifyPropertyChanged
    {
        /// <summary>
        /// These three are held only so they can be passed to the value mappers built in AddMap.
        /// </summary>
        private readonly RSMapLayer _SourceLayer;
        private readonly object _ModelInstance;
        private readonly RoadsoftModuleType _ModuleType;

        public FieldPairingData(IEnumerable<PropertyDefinitionWrapper> mapOptions, IEnumerable<DRAROVEL_FieldInfo> externalFields, RSMapLayer sourceLayer, object modelInstance, RoadsoftModuleType moduleType)
        {
            _SourceLayer = sourceLayer;
            _ModelInstance = modelInstance;
            _ModuleType = moduleType;
            MapOptions = mapOptions;
            ExternalFields = externalFields;
        }

        public IEnumerable<PropertyDefinitionWrapper> MapOptions { get; }
        public IEnumerable<DRAROVEL_FieldInfo> ExternalFields { get; }

        // The actual mapping of an internal variable to an external one, a runtime reflection effectively
        private readonly Dictionary<PropertyDefinitionWrapper, MappedPropertyToField> _MapResults
            = new Dictionary<PropertyDefinitionWrapper, MappedPropertyToField>();

        /// <summary>
        /// Passed to GetUniqueFieldValues on every AddMap call, keyed by the external field.
        /// </summary>
        private readonly Dictionary<DRAROVEL_FieldInfo, List<string>> _ExternalUniqueFields =
            new Dictionary<DRAROVEL_FieldInfo, List<string>>();  // Store the last value so we avoid iteration of solving the set again

        /// <summary>
        /// Adds the mapping combo of a prop to an external field, which will cause the validate flag to trigger
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="fieldInfo"></param>
        public MappedPropertyToField AddMap(PropertyDefinitionWrapper propInfo, DRAROVEL_FieldInfo fieldInfo)
        {
            var fieldValues = ExternalLayerToModuleViewModel.GetUniqueFieldValues(fieldInfo, _SourceLayer, _ExternalUniqueFields);
            ValueMappingBase valueMapper;
            // Enum properties always take the primitive path. Because of short-circuiting,
            // IsLookupValueProperty runs only for non-enum properties, and only then are its out
            // values used.
            if (!propInfo.PropertyType.IsEnum && propInfo.IsLookupValueProperty(_ModelInstance, out LookupPropertyAttribute lookupPropertyAttribute,
                out IEnhancedLookup<EnhancedLookupValue> enhancedLookup))
            {
                valueMapper = new LookupValueMapper(fieldInfo.Name, fieldValues, propInfo.Name, enhancedLookup, lookupPropertyAttribute, _ModelInstance, propInfo, _ModuleType);
            }
            else
            {
                valueMapper = new PrimitiveValueMapper(fieldInfo.Name, fieldValues, propInfo, propInfo.GetCustomAttributes(), _ModelInstance);
            }

            // The handler is attached to the inner Mapping, not to the pairing object, so changes
            // raised by the mapper reach this class.
            var m = new MappedPropertyToField(propInfo, fieldInfo, valueMapper);
            m.Mapping.PropertyChanged += MappedPropertyToField_PropertyChanged;
            // Dictionary.Add throws on a key already present, so each property can hold only one
            // pairing. Call Remove before mapping it again.
            _MapResults.Add(propInfo, m);
            // Raised before IsValid is recomputed, so MapAdded handlers still see the old
            // validity.
            OnMapAdded(new MapRemovedEventArgs(propInfo));
            // All returns true over an empty set. This matches the initial value of true when
            // nothing is mapped yet.
            IsValid = _MapResults.Values.All(mp => mp.Mapping.IsValid);

            return m;
        }

        public event EventHandler<MapRemovedEventArgs> MapRemoved;
        public event EventHandler<MapRemovedEventArgs> MapAdded;
        protected virtual void OnMapRemoved(PropertyDefinitionWrapper prop) => MapRemoved?.Invoke(this, new MapRemovedEventArgs(prop));
        protected virtual void OnMapAdded(MapRemovedEventArgs e) => MapAdded?.Invoke(this, e);

        public IReadOnlyDictionary<PropertyDefinitionWrapper, MappedPropertyToField> MapResults => _MapResults;

        public bool IsValid
        {
            get
            {
                return _IsValid;
            }
            set
            {
                // The event fires only on a real transition. Setting the same value again stays
                // silent.
                if (_IsValid != value) { _IsValid = value; OnPropertyChanged(nameof(IsValid)); }
            }
        }
        private bool _IsValid = true;

        public void Remove(PropertyDefinitionWrapper prop)
        {
            // If the property was never mapped, mapped stays null, Remove does nothing, and
            // MapRemoved is still raised.
            _MapResults.TryGetValue(prop, out MappedPropertyToField mapped);
            _MapResults.Remove(prop);
            OnMapRemoved(prop);

            if (mapped != null) mapped.PropertyChanged -= MappedPropertyToField_PropertyChanged;
            // This runs after MapRemoved, so those handlers see the validity from before the
            // removal.
            IsValid = _MapResults.Values.All(mp => mp.Mapping.IsValid);
        }

        #region Event Pass Through

        /// <summary>
        /// Only an IsValid change triggers the recompute. Any change inside any mapping is
        /// re-raised as "Mapping" so that listeners of this object hear about it.
        /// </summary>
        private void MappedPropertyToField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsValid))
            {
                IsValid = _MapResults.Values.All(mp => mp.Mapping.IsValid);
            }
            OnPropertyChanged("Mapping");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // https://blogs.msdn.microsoft.com/mazhou/2018/03/25/c-7-series-part-6-caller-info-attributes/
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion;
    }
}
