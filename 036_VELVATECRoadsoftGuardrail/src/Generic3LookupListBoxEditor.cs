/*
 * Binds the shared list-box lookup editor to the Generic3 lookup. Rows show "Description" and use
 * "ID" as their value. The count and the items come from Lookups.Generic3Lookup, and Refresh
 * reloads that same list.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Guardrail.OM;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;


namespace VELVATEC.Roadsoft.Guardrail
{
    public class Generic3LookupListBoxEditor : EnhancedLookupListBoxEditor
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
            get { return Lookups.Generic3Lookup.Count; }
        }

        protected override IEnumerable<EnhancedLookupValue> LookupValues
        {
            get { return Lookups.Generic3Lookup; }
        }

        protected override object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }

            set
            {
                // The "as" cast keeps only a Generic3LookupValue, so assigning any other type or
                // null leaves the selection null.
                _SelectedItem = value as Generic3LookupValue;
            }
        }

        protected override void Refresh()
        {
            Lookups.Generic3Lookup.Refresh();
        }
    }
}
