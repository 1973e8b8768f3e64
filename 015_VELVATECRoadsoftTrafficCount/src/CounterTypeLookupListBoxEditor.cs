/*
 * Fits the shared enhanced-lookup list box editor to the counter-type lookup. The list shows
 * Description and keys on Code, and it takes its items and count from Lookups.CounterTypeLookup.
 * Refresh is passed on to that lookup.
 */
using System.Collections.Generic;
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CounterTypeLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember
        {
            get { return "Description"; }
        }

        protected override string ValueMember
        {
            get { return "Code"; }
        }

        protected override int Count
        {
            get { return Lookups.CounterTypeLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.CounterTypeLookup; }
        }

        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // Any object other than a CounterTypeLookupValue is stored as null by the as-cast,
            // which clears the selection.
            set { _SelectedItem = value as CounterTypeLookupValue; }
        }
        protected override void Refresh()
        {
            Lookups.CounterTypeLookup.Refresh();
        }
    }
}
