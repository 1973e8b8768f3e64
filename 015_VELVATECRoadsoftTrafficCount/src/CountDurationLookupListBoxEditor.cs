/*
 * Fits the shared enhanced-lookup list box editor to the count-duration lookup. The list shows
 * Description and keys on Code, and it takes its items and count from Lookups.CountDurationLookup.
 * Refresh is passed on to that same lookup object.
 */
using System.Collections.Generic;
using System.ComponentModel;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class CountDurationLookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.CountDurationLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.CountDurationLookup; }
        }

        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // The as-cast stores null for any object that is not a CountDurationLookupValue, so a
            // foreign value clears the selection instead of throwing.
            set { _SelectedItem = value as CountDurationLookupValue; }
        }
        protected override void Refresh()
        {
            Lookups.CountDurationLookup.Refresh();
        }
    }
}
