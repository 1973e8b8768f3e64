/*
 * Supplies default lookup entries for work orders, through one getter for reasons and one for
 * activities. Each getter builds and returns a new list on every access, so a caller may add,
 * remove or edit entries without changing what the next caller receives. Only Description and
 * Abbreviation are set on each entry; any other member keeps its default value.
 */
using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public static class DefaultSeedData
    {
        public static List<EntityKeyedLookupValue> WorkOrderReasons
        {
            get
            {
                // Six reasons are added in this order, so index 0 is Acc-Dmg and index 5 is Deter.
                var values = new List<EntityKeyedLookupValue>();
                values.Add(new EntityKeyedLookupValue { Description = "Accident Damage", Abbreviation = "Acc-Dmg" });
                values.Add(new EntityKeyedLookupValue { Description = "Weather Event Damage", Abbreviation = "Wthr-Dmg" });
                values.Add(new EntityKeyedLookupValue { Description = "Vandalism", Abbreviation = "Vand" });
                values.Add(new EntityKeyedLookupValue { Description = "Standard Change", Abbreviation = "Std-Chng" });
                values.Add(new EntityKeyedLookupValue { Description = "Maintenance", Abbreviation = "Maint" });
                values.Add(new EntityKeyedLookupValue { Description = "Deterioration", Abbreviation = "Deter" });
                return values;
            }
        }

        public static List<EntityKeyedLookupValue> WorkOrderActivities
        {
            get
            {
                // Four activities; for Repair and Replace the abbreviation is the same text as the
                // description.
                var values = new List<EntityKeyedLookupValue>();
                values.Add(new EntityKeyedLookupValue { Description = "New Installation", Abbreviation = "New" } );
                values.Add(new EntityKeyedLookupValue { Description = "Repair", Abbreviation = "Repair" } );
                values.Add(new EntityKeyedLookupValue { Description = "Replace", Abbreviation = "Replace" } );
                values.Add(new EntityKeyedLookupValue { Description = "Remove Obstruction", Abbreviation = "Obstruct" } );
                return values;
            }
        }
    }
}
