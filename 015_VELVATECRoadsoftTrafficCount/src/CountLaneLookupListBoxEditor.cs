/*
 * Fits the shared enhanced-lookup list box editor to the count-lane lookup. The list shows
 * Description and keys on Code, and it takes its items and count from Lookups.CountLaneLookup.
 * Refresh is passed on to that lookup.
 */
using System.Collections.Generic;
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountLaneLookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.CountLaneLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.CountLaneLookup; }
        }

        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // Any object that is not a CountLaneLookupValue becomes null through the as-cast,
            // which clears the selection.
            set { _SelectedItem = value as CountLaneLookupValue; }
        }
        protected override void Refresh()
        {
            Lookups.CountLaneLookup.Refresh();
        }
    }
}
