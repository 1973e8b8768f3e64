/*
 * Defines one criteria entry, made of property metadata, a value accessor and a display type, and
 * the extension that builds these entries from a view model of an entity type. Custom fields are
 * included when the entity carries instance data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
   public class EntityCriteriaBuilderItem<TProperty>
   {
      /// <summary>
      /// One field serves as both the upper bound of a range and the selected value.
      /// </summary>
      private object _MaxValue;
      private object _MinValue;

      public EntityCriteriaBuilderItem(PropertyMetaData propertyMetaData, PropertyDefinitionWrapper propertyDefinition,
         EntityCriteriaDisplayType type)
      {
         PropertyMetaData = propertyMetaData;
         PropertyDefinition = propertyDefinition;
         DisplayType = type;
      }

      public TProperty CurrentSmartProperty { get; set; }

      public EntityCriteriaDisplayType DisplayType { get; }

      public bool IsEnabled { get; set; }

      public object MaxValue
      {
         get => _MaxValue;
         set => _MaxValue = value;
      }

      public object MinValue
      {
         get => _MinValue;
         set => _MinValue = value;
      }

      public PropertyDefinitionWrapper PropertyDefinition { get; }

      public PropertyMetaData PropertyMetaData { get; }

      /// <summary>
      /// Value reads and writes the same field as MaxValue, so setting one also changes the other.
      /// </summary>
      public object Value
      {
         get => _MaxValue;
         set => _MaxValue = value;
      }
   }

   public static class EntityCriteriaBuilderItemExtensions
   {
      /// <summary>
      /// Builds the entity's view model and turns each of its properties into a criteria item.
      /// Properties whose type has no display mapping are skipped.
      /// </summary>
      public static List<EntityCriteriaBuilderItem<TProperty>> BuildEntityCriteriaModel<TProperty>(
         this Type entityType, object boundEntity)
      {
         var model = entityType.BuildModelForView();
         IEnumerable<ICustomColumn> customColumns = null;
         if (boundEntity is IInstanceDataEntity)
         {
            model.InstanceProperties = ((IInstanceDataEntity) boundEntity).CustomData.CustomFields;
            customColumns = ((IInstanceDataEntity) boundEntity).CustomData.CustomColumns;
         }
         var items = new List<EntityCriteriaBuilderItem<TProperty>>();
         foreach (var propToModel in model)
         {
            Type type;
            PropertyDefinitionWrapper def;
            // A custom property is matched to a custom column by display name. First throws when
            // no column matches.
            if (propToModel is PropertyInstanceBase)
            {
               var customColumn = customColumns.First(cc => cc.DisplayName == propToModel.Name);
               type = customColumn.CustomType.ImitationType;
               def = new PropertyDefinitionWrapper((CustomColumn)customColumn);
            }
            else
            {
               // Model properties that are not found on the runtime type are skipped.
               var pi = boundEntity.GetType().GetRuntimeProperty(propToModel.Property);
               if (pi == null)
                  continue;
               type = pi.PropertyType;
               
               def = new PropertyDefinitionWrapper(pi);
            }

            EntityCriteriaDisplayType displayType;
            // Dates and numbers become ranges. Strings become search fields only when edited as an
            // Entry. Booleans and lookups are matched by value, and any other type is skipped.
            if (type == typeof(DateTime))
               displayType = EntityCriteriaDisplayType.Range;
            else if (type.IsNumeric())
               displayType = EntityCriteriaDisplayType.Range;
            else if (type == typeof(string) && propToModel.Editor == ViewType.Entry)
               displayType = EntityCriteriaDisplayType.SearchField;
            else if (type == typeof(bool))
               displayType = EntityCriteriaDisplayType.Value;
            else if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
               displayType = EntityCriteriaDisplayType.Value;
            else
               continue;

            // The metadata is changed in place: it is made non-editable in pickers, its child
            // nodes are cleared, and it is marked not required.
            propToModel.PickerEditable = false;
            propToModel.ChildNodes.Clear();
            propToModel.IsRequired = false;
            items.Add(new EntityCriteriaBuilderItem<TProperty>(propToModel, def, displayType));
         }
         return items;
      }
   }
}
