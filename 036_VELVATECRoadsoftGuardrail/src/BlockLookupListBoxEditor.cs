/*
 * Supplies the block lookup list to the shared lookup list box editor. Items show their
 * Description and are keyed by ID. Count, the values and Refresh all read or reload
 * Lookups.BlockLookup.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class BlockLookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.BlockLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.BlockLookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }

            set
            {
                // Any value that is not a BlockLookupValue becomes null through the as cast,
                // clearing the selection instead of throwing.
                _SelectedItem = value as BlockLookupValue;
            }
        }

        protected override void Refresh()
        {
            Lookups.BlockLookup.Refresh();
        }
    }
}
