/*
 * Supplies the post lookup list to the shared lookup list box editor. Items show their Description
 * and are keyed by ID. Count, the values and Refresh all use the same Lookups.PostLookup
 * collection.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class PostLookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.PostLookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.PostLookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }

            set
            {
                // The as cast turns any value that is not a PostLookupValue into null, which
                // clears the selection instead of throwing.
                _SelectedItem = value as PostLookupValue;
            }
        }

        protected override void Refresh()
        {
            Lookups.PostLookup.Refresh();
        }
    }
}
