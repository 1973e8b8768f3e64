/*
 * Wraps either a reflected CLR property or a custom column behind one property-like API, so
 * callers can read names, types, validation attributes and values without knowing which kind they
 * hold. IsCustom, fixed at construction, picks the branch in every member. Custom branches read
 * values through the entity's CustomData and therefore need an IInstanceDataEntity instance. The
 * private two-argument constructor creates a lookup-options mode: the custom field instance is
 * fetched first, and the PropertyInfo is then read from that object.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace DALRINOR.Entity.Storage
{
    public class PropertyDefinitionWrapper
    {
        private readonly CustomColumn _CustColumn;
        private readonly PropertyInfo _Info;
        private readonly bool _IsLoopuOptions;

        /// <summary>
        /// Leaves the custom column null, so the CustomColumn property returns null for this form.
        /// </summary>
        public PropertyDefinitionWrapper(PropertyInfo info)
        {
            _Info = info;
            IsCustom = false;
        }

        /// <summary>
        /// Leaves the PropertyInfo null; the PropertyInfo property then returns null.
        /// </summary>
        public PropertyDefinitionWrapper(CustomColumn custColumn)
        {
            _CustColumn = custColumn;
            IsCustom = true;
        }

        private PropertyDefinitionWrapper(CustomColumn custColumn, PropertyInfo info)
        {
            _CustColumn = custColumn;
            _Info = info;
            // Sets both sources and marks the wrapper custom. GetValue then applies _Info to the
            // field instance rather than to the entity.
            _IsLoopuOptions = true;
            IsCustom = true;
        }

        public CustomColumn CustomColumn => _CustColumn;

        public string Description => IsCustom ? _CustColumn.Description : _Info.Description();

        public string DisplayName => IsCustom ? _CustColumn.DisplayName : _Info.DisplayName();

        public bool IncludeInCopyPaste { get; set; }

        public bool IsCustom { get; }

        public string Name => IsCustom ? _CustColumn.Name : _Info.Name;

        public PropertyInfo PropertyInfo => _Info;

        /// <summary>
        /// Custom columns report their CustomType's ImitationType in place of a real CLR type.
        /// </summary>
        public Type PropertyType
        {
            get
            {
                if (IsCustom)
                    return _CustColumn.CustomType.ImitationType;
                return _Info.PropertyType;
            }
        }

        public Type ReflectedType
        {
            get
            {
                if (IsCustom)
                    return _CustColumn.CustomType.ImitationType;
                return _Info.PropertyType;
            }
        }

        public IEnumerable<ValidationAttribute> GetCustomAttributes()
        {
            if (IsCustom)
                return _CustColumn.CustomType.DefaultAttributes();

            return _Info.GetCustomAttributes<ValidationAttribute>();
        }

        public object GetValue(object instance)
        {
            if (IsCustom)
            {
                // The cast throws if a custom wrapper is given an object that does not implement
                // IInstanceDataEntity.
                var model = (IInstanceDataEntity)instance;
                if (!_IsLoopuOptions)
                {
                    var f = model.CustomData.FieldInstanceForColumn(_CustColumn);
                    return f.ValueAsObject;
                }
                else
                {
                    var lookupEnum = model.CustomData.FieldInstanceForColumn(_CustColumn);
                    return _Info.GetValue(lookupEnum);
                }
            }

            return _Info.GetValue(instance);
        }

        public bool HasUnitsProperty(Type configurationType, out PropertyInfo unitsPropertyInfo)
        {
            // Custom columns never report a units property.
            if (IsCustom)
            {
                unitsPropertyInfo = null;
                return false;
            }

            return _Info.HasUnitsProperty(configurationType, out unitsPropertyInfo);
        }

        public bool IsLookupValueProperty(object modelInstance, out LookupPropertyAttribute lookupValueAttribute, out IEnhancedLookup<EnhancedLookupValue> internalValues)
        {
            if (IsCustom)
            {
                IEnhancedLookup tempValue;
                // The custom type returns a non-generic IEnhancedLookup, which is cast to the
                // generic form. A lookup of another kind would throw here.
                if (_CustColumn.CustomType.IsLookupValueProperty(modelInstance, _CustColumn, out lookupValueAttribute, out tempValue))
                {
                    internalValues = (IEnhancedLookup<EnhancedLookupValue>)tempValue;
                    return true;
                }

                lookupValueAttribute = null;
                internalValues = null;
                return false;
            }

            if (_Info.IsLookupValueProperty(out lookupValueAttribute))
            {
                // The CLR property must hold a non-null EnhancedLookupValue, because its Values
                // are read directly.
                var value = (EnhancedLookupValue)_Info.GetValue(modelInstance);
                internalValues = value.Values;
                return true;
            }

            lookupValueAttribute = null;
            internalValues = null;
            return false;
        }

        public bool IsLookupValueProperty()
        {
            if (IsCustom)
                return _CustColumn.CustomType.IsLookupValueProperty();

            LookupPropertyAttribute lookupValueAttribute;
            return _Info.IsLookupValueProperty(out lookupValueAttribute);
        }

        public void SetValue(object instance, object value)
        {
            if (IsCustom)
            {
                // Custom values are written by the column itself against the entity's custom data,
                // not by reflection.
                var model = (IInstanceDataEntity)instance;
                _CustColumn.SetValue(model, value);
                return;
            }

            _Info.SetValue(instance, value);
        }
    }
}
