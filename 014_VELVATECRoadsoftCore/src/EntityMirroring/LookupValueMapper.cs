/*
 * Builds the rows that map each external value onto an internal lookup value, and turns the chosen
 * rows back into a dictionary. The constructor fills MapOptions with a header row, a read-only
 * name row and one picker per external value. Editable lookups also get an add-value row and an
 * auto-map row. Auto mapping matches external values to lookup descriptions ignoring case and
 * creates any that are missing. BuildCurrentSelectionMap has to be called to copy the picker
 * selections into Map.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVATEC.Roadsoft.Shared.Forms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

internal sealed class LookupValueMapper : ValueMappingBase
{
    /// <summary>
    /// Kept in a field so AutoMap runs the same command that the auto-map row exposes.
    /// </summary>
    private WinCommand _AutoMapCommand;

    public IEnumerable<LookupValue> InternalValues { get; }

    /// <summary>
    /// Starts empty and is replaced as a whole by BuildLookupMap, keyed by external value.
    /// </summary>
    public Dictionary<string, LookupValue> Map { get; private set; } = new();

    public LookupValueMapper(string externalName, IEnumerable<string> externalValues, string internalName,
        IEnhancedLookup<EnhancedLookupValue> enhancedLookup, LookupPropertyAttribute lookupValueAttribute, object instance,
        PropertyDefinitionWrapper propInfo, RoadsoftModuleType moduleType)
    {
        ExternalValues = externalValues;
        InternalValues = enhancedLookup;
        ExternalFieldName = externalName;
        InternalPropertyName = internalName;
        BuildLookupMapping(this, lookupValueAttribute, enhancedLookup, instance, propInfo, moduleType);
    }

    private void BuildLookupMapping(LookupValueMapper mapping, LookupPropertyAttribute lookupValueAttribute, IEnhancedLookup<EnhancedLookupValue> internalValuesTwo, object instance, PropertyDefinitionWrapper propInfo,
        RoadsoftModuleType moduleType)
    {
        // The row list is rebuilt from scratch in this order: header, name, one picker per
        // external value, then the two command rows when the lookup is editable.
        MapOptions = [];

        ObjectPropertyInstance propValueMap = new("Value Map", "", ViewType.Header);
        propValueMap.Value = "Value Map";
        MapOptions.Add(propValueMap);
        ObjectPropertyInstance propNameMap = new(mapping.ExternalFieldName, "");
        propNameMap.Value = mapping.InternalPropertyName;
        propNameMap.ReadonlyDefault = true;
        MapOptions.Add(propNameMap);

        foreach (var externalValue in mapping.ExternalValues)
        {
            var reference = new ObjectPropertyInstance(externalValue, "", ViewType.Picker);
            reference.PickerOptions = "ValueOptions";
            reference.ValueOptions = mapping.InternalValues;
            // An existing Map entry wins; otherwise the first internal value is the default, so
            // the lookup needs at least one value. On a new mapper Map is still empty, so each
            // picker starts on the first value.
            var currentLookup = mapping.Map == null || !mapping.Map.TryGetValue(externalValue, out var lv) ?
                mapping.InternalValues.First() : lv;
            reference.Value = currentLookup;
            MapOptions.Add(reference);
            // A change to a row's Value is raised on the mapper as PropertyMapValue, so a listener
            // can watch one object instead of every row. Errors are displayed rather than
            // propagated.
            reference.PropertyChanged += (sender, args) =>
            {
                try
                {
                    if (args.PropertyName == "Value")
                        OnPropertyChanged("PropertyMapValue");
                }
                catch(Exception ex) { CommonUtils.DisplayException(ex); }
            };
        }

        WinCommand addNewLookupValue = new(o =>
        {
            try
            {
                AddNewLookupValue(instance, internalValuesTwo, propInfo, moduleType);
                // After the edit, the lookup is handed to every picker again so that added values
                // can be offered.
                RefreshLookupOptions(internalValuesTwo);
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex); }
        }, o => true);
        _AutoMapCommand = new(o => 
        { 
            try
            {
                // Checked again inside the command, so AutoMap does nothing for a lookup that is
                // not editable.
                if (lookupValueAttribute.Editable)
                {
                    AutoMapValues(ExternalValues, internalValuesTwo, instance, propInfo);
                    RefreshLookupOptions(internalValuesTwo);
                }
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex); }
        }, o => true);

        if (lookupValueAttribute.Editable)
        {
            ObjectPropertyInstance propButton = new("Add New Value", "", ViewType.Custom);
            propButton.Value = addNewLookupValue;
            MapOptions.Add(propButton);

            ObjectPropertyInstance propAutoMap = new("Auto Map External Values", "", ViewType.Custom);
            propAutoMap.Value = _AutoMapCommand;
            MapOptions.Add(propAutoMap);
        }
    }

    private void RefreshLookupOptions(IEnhancedLookup<EnhancedLookupValue> internalValuesTwo)
    {
        // Only picker rows carry lookup options; the header, name and command rows are left alone.
        foreach (ObjectPropertyInstance currentOpt in MapOptions.Where(pi => pi.Editor == ViewType.Picker))
        {
            currentOpt.ValueOptions = internalValuesTwo;
        }
    }

    private void AutoMapValues(IEnumerable<string> externalValues, IEnhancedLookup<EnhancedLookupValue> internalValuesTwo, object instance, PropertyDefinitionWrapper propInfo)
    {
        // This local copy grows with each created value, so a later external value that differs
        // only in case reuses it. For example, with "Gravel" then "GRAVEL", the first creates a
        // value and the second matches it.
        List<LookupValue> cpList = [];
        IEnumerable<LookupValue> ctStoreValuesTwo = internalValuesTwo;
        cpList.AddRange(ctStoreValuesTwo);
        foreach (string fieldName in externalValues)
        {
            if (fieldName.IsNullOrEmpty()) continue;
            LookupValue match = FindMatchOrCreate(fieldName, cpList, internalValuesTwo, instance, propInfo);
            // The picker row is found by its label, which is the external value.
            var option = MapOptions.First(pi => pi.Label == fieldName) as ObjectPropertyInstance;
            option.Value = match;
        }
    }

    private LookupValue FindMatchOrCreate(string fieldName, List<LookupValue> currentList, IEnhancedLookup<EnhancedLookupValue> internalValuesTwo, object instance, PropertyDefinitionWrapper propInfo)
    {
        // An empty name returns the value with ID 0 when one exists; otherwise it goes on to the
        // search and possible creation.
        if (fieldName.IsNullOrEmpty())
        {
            if (currentList.Any(lookup => lookup.ID == 0))
                return currentList.First(lov => lov.ID == 0);
        }
        LookupValue result = null;
        bool found = false;
        foreach (LookupValue checkItem in currentList)
        {
            // The comparison ignores case by lowering both sides.
            found = fieldName.ToLower() == checkItem.Description.ToLower();
            if (found)
            {
                result = checkItem;
                break;
            }
        }

        if (!found)
        {
            // Custom fields create the value through the instance's custom data for their column.
            // Other properties go through the lookup helper, using the property type.
            if (propInfo.IsCustom)
            result = (LookupValue)(instance as IInstanceDataEntity).CustomData.CreateLookupValue(propInfo.CustomColumn, fieldName);
            else
            result = EntityMirrorLookupHelper.CreateLookupValue(propInfo.PropertyType, fieldName, internalValuesTwo, instance);
            // Added so that a repeated name in the same pass finds this value instead of creating
            // another.
            currentList.Add(result);
        }

        return result;
    }

    private void AddNewLookupValue(object instance, IEnhancedLookup<EnhancedLookupValue> internalValuesTwo, PropertyDefinitionWrapper propInfo, RoadsoftModuleType moduleType)
    {
        // Custom fields edit the lookup loaded for their column from the instance's custom data.
        // Other properties edit the lookup passed in.
        if (propInfo.IsCustom)
        {
            var propInfoCustom = (instance as IInstanceDataEntity).CustomData;
            var eventArgs = (propInfoCustom as CustomFieldTableInstance).LoadCustomFieldLookupEditEventArgs(propInfo.CustomColumn);
            EnhancedLookupTableEditForm.EditLookup(moduleType, (IEnhancedLookup<EnhancedLookupValue>)eventArgs.Lookup, CoreUtils.GlobalUserInfo[moduleType]);
        }
        else EnhancedLookupTableEditForm.EditLookup(moduleType, internalValuesTwo, CoreUtils.GlobalUserInfo[moduleType]);
    }

    public override void BuildCurrentSelectionMap()
    {
        BuildLookupMap();
    }

    public override void DefaultInvalidValues()
    {
        // none - lookup values don't support invalid values.
    }

    private void BuildLookupMap()
    {
        Dictionary<string, LookupValue> newMap = [];
        // Only rows labelled with an external value are kept, which leaves out the header, name
        // and command rows. External values must be distinct, since Add throws on a repeated key.
        foreach (PropertyInstanceBase pi in MapOptions)
        {
            if (ExternalValues.Contains(pi.Label))
            {
                newMap.Add(pi.Label, (LookupValue)pi.ValueAsObject);
            }
        }

        // The new dictionary replaces Map only after it is complete.
        Map = newMap;
    }

    public void AutoMap()
    {
        // The command ignores its argument.
        _AutoMapCommand.Execute(null);
    }
}
