/*
 * Same arrangement as the configuration editor, but backed by the curb and gutter reveal lookup,
 * with Description shown and ID as the value.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    public class CurbGutterRevealLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember => "Description";
        protected override string ValueMember => "ID";
        protected override int Count => Lookups.CurbGutterRevealLookup.Count;
        protected override IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues => Lookups.CurbGutterRevealLookup;
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // The as cast turns anything other than a reveal lookup value, including a
            // configuration value, into null.
            set { _SelectedItem = value as CurbGutterRevealLookupValue; }
        }
        /// <summary>
        /// Reloads the shared reveal lookup, which is also where Count and LookupValues read from.
        /// </summary>
        protected override void Refresh() => Lookups.CurbGutterRevealLookup.Refresh();
    }
}
