/*
 * Maps entity criteria onto a smart property grid and back again. PopulateSmartPropertyGrid adds a
 * "Filters" category holding one disabled entry for each visible criterion, and stores that grid
 * property in the criterion's CurrentSmartProperty. ApplyUserConfiguration later walks the grid,
 * matches entries to criteria through that stored reference, and copies the user's enabled state
 * and values into them. Population must therefore run first, and each Range entry must keep "From"
 * as its first child and "To" as its last.
 */
using System;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.Forms
{
    public static class EntityCriteriaBuilderExtensions
    {
        public static void ApplyUserConfiguration(this EntityCriteriaBuilder<Property> builder,
            PropertyGrid smartPropertyGrid)
        {
            //first Disable all criteria
            foreach (var crit in builder.CriteriaItems)
            {
                // Every criterion starts disabled, so it stays off unless its grid entry is found
                // enabled below; turning an entry off in the grid drops that filter.
                crit.IsEnabled = false;
            }

            PropertyEnumerator prop = smartPropertyGrid.FirstDisplayedProperty;
            // Walks the displayed grid properties in order until the enumerator runs past the end
            // and its Property becomes null; disabled properties are stepped over without touching
            // any criterion.
            while (prop.Property != null)
            {
                if (prop.Property.Enabled)
                {
                    // Matching is by reference to the grid property stored during population, so
                    // entries such as the root category or the "From"/"To" children find no
                    // criterion.
                    var matchCrit = builder.CriteriaItems.FirstOrDefault(crt => crt.CurrentSmartProperty == prop.Property);
                    if (matchCrit == null)
                    {
                        // Advancing here is required, because continuing without MoveNext would
                        // revisit the same property forever.
                        prop.MoveNext();
                        continue;
                    }

                    matchCrit.IsEnabled = true;
                    switch (matchCrit.DisplayType)
                    {
                        case EntityCriteriaDisplayType.Range:
                            // The first child is "From" and the last is "To", in the order
                            // PopulateSmartPropertyGrid appends them, so they become the minimum
                            // and the maximum.
                            object range1Value = prop.Children.MoveFirst().Property.Value.GetValue();
                            object range2Value = prop.Children.MoveLast().Property.Value.GetValue();
                            matchCrit.MinValue = range1Value;
                            matchCrit.MaxValue = range2Value;
                            break;
                        case EntityCriteriaDisplayType.SelectValue:
                            matchCrit.Value = prop.Property.Value.GetValue();
                            break;
                        default:
                            // Display types other than Range and SelectValue are rejected here.
                            throw new ArgumentOutOfRangeException();
                    }
                }

                prop.MoveNext();
            }
        }

        /// <summary>
        /// populates the given smart property grid, with the given builder 
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="smartPropertyGrid"></param>
        /// <param name="boundEntity"></param>
        /// <param name="sourceList"></param>
        public static void PopulateSmartPropertyGrid(this EntityCriteriaBuilder<Property> builder,
            PropertyGrid smartPropertyGrid, object boundEntity, System.Collections.Generic.IEnumerable<object> sourceList = null)
        {
            // All entries go under one root category; only criteria not marked Hidden are shown,
            // sorted by their metadata Order.
            var root = smartPropertyGrid.AppendRootCategory(0, "Filters");
            foreach (var crit in builder.CriteriaItems.Where(cb => cb.DisplayType != EntityCriteriaDisplayType.Hidden)
                .OrderBy(cbi => cbi.PropertyMetaData.Order))
            {
                var property = crit.PropertyMetaData;
                switch (crit.DisplayType)
                {
                    case EntityCriteriaDisplayType.Range:
                        var lSubCat = smartPropertyGrid.AppendSubCategory(root, 0,
                            property.Name);
                        crit.CurrentSmartProperty = lSubCat.Property;
                        if (sourceList == null)
                        {
                            // Without a source list, both bounds start at the bound entity's own
                            // value.
                            crit.MinValue = crit.PropertyDefinition.GetValue(boundEntity);
                            crit.MaxValue = crit.PropertyDefinition.GetValue(boundEntity);
                        }
                        else
                        {
                            // With a source list, the bounds span the whole list: values 3, 7 and
                            // 5 give From 3 and To 7.
                            crit.MinValue = sourceList.Select(arg => crit.PropertyDefinition.GetValue(arg)).Min();
                            crit.MaxValue = sourceList.Select(arg => crit.PropertyDefinition.GetValue(arg)).Max();
                        }

                        // Each new entry starts disabled, so no filter is active until the user
                        // enables it, which ApplyUserConfiguration then reads.
                        smartPropertyGrid.SetManuallyDisabled(lSubCat, true);
                        smartPropertyGrid.EnableProperty(lSubCat, false);
                        var type = crit.PropertyDefinition.PropertyType;
                        // A null bound is replaced by a new instance of the property type, for
                        // example 0 for an int, so the editor always gets a typed value.
                        if (crit.MinValue == null)
                        {
                            crit.MinValue = Activator.CreateInstance(type);
                        }

                        if (crit.MaxValue == null)
                        {
                            crit.MaxValue = Activator.CreateInstance(type);
                        }

                        // Convert.ChangeType gives the grid a value of exactly the property's
                        // type; "From" is appended before "To", the order ApplyUserConfiguration
                        // relies on.
                        smartPropertyGrid.AppendManagedProperty(lSubCat, 0, "From",
                            type, Convert.ChangeType(crit.MinValue, type), property.Description);
                        smartPropertyGrid.AppendManagedProperty(lSubCat, 0, "To",
                            type, Convert.ChangeType(crit.MaxValue, type), property.Description);
                        break;
                    case EntityCriteriaDisplayType.SelectValue:
                        var lParent = smartPropertyGrid.AppendChildToGrid(root, property,boundEntity);
                        crit.CurrentSmartProperty = lParent.Property;
                        // The editor is bound to the entity, and the criterion starts with the
                        // entity's current value.
                        crit.Value = crit.PropertyDefinition.GetValue(boundEntity);
                        smartPropertyGrid.SetManuallyDisabled(lParent, true);
                        smartPropertyGrid.EnableProperty(lParent, false);
                        break;
                    case EntityCriteriaDisplayType.Hidden:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
