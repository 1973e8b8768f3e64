/*
 * Two editors, for purpose and for guardrail type, plug lookup lists from Lookups into the shared
 * enhanced lookup list-box editor. Each one names Description as the shown column and ID as the
 * stored value. Each reports the count and entries of its own lookup and reloads that lookup on
 * Refresh. The selection is kept in the inherited _SelectedItem field, cast to the editor's own
 * lookup value type.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

#region Purpose LookupListBoxEditor

namespace VELVATEC.Roadsoft.Guardrail
{
    public class PurposeLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember => "Description";

        protected override string ValueMember => "ID";

        protected override int Count => Lookups.PurposeLookup.Count;

        protected override IEnumerable<EnhancedLookupValue> LookupValues => Lookups.PurposeLookup;

        protected override object SelectedItem
        {
            get => _SelectedItem;
            // A value of any type other than PurposeLookupValue is stored as null.
            set => _SelectedItem = value as PurposeLookupValue;
        }

        protected override void Refresh()
        {
            Lookups.PurposeLookup.Refresh();
        }
    }
}

#endregion

#region GuardrailType LookupListBoxEditor

namespace VELVATEC.Roadsoft.Guardrail
{
    public class GuardrailTypeLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember => "Description";

        protected override string ValueMember => "ID";

        protected override int Count => Lookups.GuardrailTypeLookup.Count;

        protected override IEnumerable<EnhancedLookupValue> LookupValues => Lookups.GuardrailTypeLookup;

        protected override object SelectedItem
        {
            get => _SelectedItem;
            // A value of any type other than GuardrailTypeLookupValue is stored as null, so a
            // purpose value set here is dropped.
            set => _SelectedItem = value as GuardrailTypeLookupValue;
        }

        protected override void Refresh()
        {
            Lookups.GuardrailTypeLookup.Refresh();
        }
    }
}

#endregion
