/*
 * A list box editor for the subgrade soil system lookup. It displays Description, uses ID as the
 * value, and takes its count, items and Refresh from the shared Lookups.SubgradeSoilSystemLookup.
 */
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    public class SubgradeSoilSystemLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.SubgradeSoilSystemLookup.Count; } }
        protected override IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.SubgradeSoilSystemLookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // A selection of any other type is stored as null.
            set { _SelectedItem = value as SubgradeSoilSystemLookupValue; }
        }

        protected override void Refresh()
        {
            Lookups.SubgradeSoilSystemLookup.Refresh();
        }
    }
}
