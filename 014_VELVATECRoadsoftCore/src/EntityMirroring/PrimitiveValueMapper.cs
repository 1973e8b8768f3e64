/*
 * Builds editable rows that map each external string onto a value of a plain property type, and
 * folds the edited rows back into a string dictionary. On construction each external value is
 * converted to the property type, falling back to the property's current value on the validation
 * instance. The result becomes the starting value of a row typed for dates, enums or text. Rows
 * report their validity back into IsValid. BuildCurrentSelectionMap copies row values into Map,
 * and DefaultInvalidValues resets invalid rows to the fallback value.
 */
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

internal sealed class PrimitiveValueMapper : ValueMappingBase
{
    /// <summary>
    /// Null until it is set or built, so the first build uses the converted values.
    /// </summary>
    private Dictionary<string, string> _PrimitiveMap;
    /// <summary>
    /// The value the property held on the validation instance when the rows were built. It is used
    /// for failed conversions and for resetting invalid rows.
    /// </summary>
    private object? _DefaultInstanceValue = null;

    public Dictionary<string, string> Map
    {
        get => _PrimitiveMap;
        set => _PrimitiveMap = value;
    }

    public PrimitiveValueMapper(string externalName, IEnumerable<string> externalValues, PropertyDefinitionWrapper propertyInfo,
        IEnumerable<ValidationAttribute> validationAttributes, object validationInstance)
    {
        ExternalValues = externalValues;
        ExternalFieldName = externalName;
        InternalPropertyName = propertyInfo.DisplayName;
        BuildPrimitiveMapping(propertyInfo, validationAttributes, validationInstance);
    }

    public override void BuildCurrentSelectionMap()
    {
        BuildPrimitiveMap();
    }

    public override void DefaultInvalidValues()
    {
        // Only invalid rows change; valid edits are kept.
        foreach (PropertyInstanceBase currentOption in MapOptions.Where(pib => !pib.IsValid))
        {
            currentOption.ValueAsObject = _DefaultInstanceValue;
        }
    }

    private void BuildPrimitiveMap()
    {
        Dictionary<string, string> newMap = [];
        foreach (PropertyInstanceBase pi in MapOptions)
        {
            if (ExternalValues.Contains(pi.Label))
            {
                // Values are stored as strings, whatever the row type.
                newMap.Add(pi.Label, pi.ValueAsObject.ToSafeString());
            }
        }

        Map = newMap;
    }

    private void BuildPrimitiveMapping(PropertyDefinitionWrapper propertyInfo, IEnumerable<ValidationAttribute> validationAttributes, object validationInstance)
    {
        MapOptions = [];

        ObjectPropertyInstance propValueMap = new("Value Map", "", ViewType.Header);
        propValueMap.Value = "Value Map";
        MapOptions.Add(propValueMap);
        ObjectPropertyInstance propNameMap = new(ExternalFieldName, "");
        propNameMap.Value = InternalPropertyName;
        propNameMap.ReadonlyDefault = true;
        MapOptions.Add(propNameMap);

        Dictionary<string, string> possibleValueDictionary = [];
        ValidationContext vc = new(validationInstance);
        // Read before the loop, so every failed conversion gets the same fallback.
        _DefaultInstanceValue = propertyInfo.GetValue(validationInstance);
        foreach (string s in ExternalValues)
        {
            object value;
            // For an int property, "12" becomes 12, while "abc" makes ChangeType throw and takes
            // the fallback value.
            try { value = Convert.ChangeType(s, propertyInfo.PropertyType); } catch(Exception) { value = _DefaultInstanceValue; }
            // Dates are reduced to their short date text, which drops any time part.
            if (propertyInfo.PropertyType == typeof(DateTime))
            {
                value = DateTime.Parse(value.ToString()).ToShortDateString();
            }
            // Add requires the external values to be distinct.
            possibleValueDictionary.Add(s, value?.ToString());
        }
        foreach (string s in ExternalValues)
        {
            PropertyInstanceBase pi;
            // The row type follows the property type: a date row for DateTime, an object row for
            // enums and a string row otherwise.
            if (propertyInfo.PropertyType == typeof(DateTime))
                pi = new DateTimePropertyInstance(s, "", validationAttributes: validationAttributes);
            else if (propertyInfo.PropertyType.IsEnum)
                pi = new ObjectPropertyInstance(s, "", validationAttributes: validationAttributes);
            else
                pi = new StringPropertyInstance(s, "", validationAttributes: validationAttributes);

            pi.PropertyChanged += (sender, args) =>
            {
                try
                {
                    if (args.PropertyName == "IsValid")
                    {
                        // Recomputed over all rows, so the mapper is valid only when each row is.
                        IsValid = MapOptions.All(inst => inst.IsValid);
                    }
                    if (args.PropertyName == "Value")
                        OnPropertyChanged("PropertyMapValue");
                }
                catch (Exception ex) { CommonUtils.DisplayException(ex); }
            };

            // A value already in Map wins over the converted one.
            if (Map == null || !Map.TryGetValue(s, out string internalValue))
            {
                possibleValueDictionary.TryGetValue(s, out internalValue);
            }
            if (propertyInfo.PropertyType == typeof(DateTime))
                pi.ValueAsObject = DateTime.Parse(internalValue);
            else if (propertyInfo.PropertyType.IsEnum)
                pi.ValueAsObject = Enum.Parse(propertyInfo.PropertyType, internalValue);
            else pi.ValueAsObject = internalValue;
            MapOptions.Add(pi);
        }
    }
}
