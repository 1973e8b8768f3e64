/*
 * Supplies the beam lookup list to the shared lookup list box editor. Items show their Description
 * and are keyed by ID. Count, the values and Refresh all go to the same Lookups.BeamLookup
 * collection.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class BeamLookupListBoxEditor : EnhancedLookupListBoxEditor
    {

        protected override string DisplayMember
        {
            get { return "Description"; }
        }

        protected override string ValueMember
        {
            get { return "ID"; }
        }

        protected override int Count
        {
            get { return Lookups.BeamLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.BeamLookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }

            set
            {
                // The as cast stores null for any value that is not a BeamLookupValue, so another
                // kind of value clears the selection rather than throwing.
                _SelectedItem = value as BeamLookupValue;
            }
        }

        protected override void Refresh()
        {
            Lookups.BeamLookup.Refresh();
        }
    }
}
