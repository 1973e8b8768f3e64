/*
 * Fits the shared enhanced-lookup list box editor to the count-type lookup. The list shows
 * Description and keys on Code, and it takes its items and count from Lookups.CountTypeLookup.
 * Refresh is passed on to that lookup.
 */
using System.Collections.Generic;
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountTypeLookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.CountTypeLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.CountTypeLookup; }
        }

        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // The as-cast turns any object that is not a CountTypeLookupValue into null, so an
            // unrelated value clears the selection.
            set { _SelectedItem = value as CountTypeLookupValue; }
        }
        protected override void Refresh()
        {
            Lookups.CountTypeLookup.Refresh();
        }
    }
}
