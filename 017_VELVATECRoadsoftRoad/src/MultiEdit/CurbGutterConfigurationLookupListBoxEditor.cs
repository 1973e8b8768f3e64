/*
 * Connects a list box editor to the curb and gutter configuration lookup: entries show their
 * Description and use their ID as the value, while the count, items and refresh all come from that
 * one lookup.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    public class CurbGutterConfigurationLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember => "Description";
        protected override string ValueMember => "ID";
        protected override int Count => Lookups.CurbGutterConfigurationLookup.Count;
        protected override IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues => Lookups.CurbGutterConfigurationLookup;
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // Because of the as cast, any value that isn't a configuration lookup value is stored
            // as null.
            set { _SelectedItem = value as CurbGutterConfigurationLookupValue; }
        }
        protected override void Refresh() => Lookups.CurbGutterConfigurationLookup.Refresh();
    }
}
