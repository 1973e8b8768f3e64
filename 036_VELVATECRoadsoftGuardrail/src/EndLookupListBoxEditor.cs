/*
 * Supplies the shared enhanced lookup list-box editor with the entries of Lookups.EndLookup,
 * showing each entry's Description and storing its ID, and reloads that lookup on Refresh.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class EndLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember => "Description";

        protected override string ValueMember => "ID";

        protected override int Count => Lookups.EndLookup.Count;

        protected override IEnumerable<EnhancedLookupValue> LookupValues => Lookups.EndLookup;

        protected override object SelectedItem
        {
            get => _SelectedItem;
            // A value that is not an EndLookupValue, null included, is stored as null.
            set => _SelectedItem = value as EndLookupValue;
        }

        protected override void Refresh()
        {
            Lookups.EndLookup.Refresh();
        }
    }
}
