/*
 * Four list box editors, one for each of these lookup collections in Lookups: base material, base
 * treatment, restriction type and legal system. Each one overrides the same members of
 * EnhancedLookupListBoxEditor. Each names Description as its display member and ID as its value
 * member. Each reads its count and items from its own collection and refreshes that collection
 * when asked.
 */
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    public class BaseMaterialLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        /// <summary>
        /// The count is read from the shared lookup on every access, so it follows the collection
        /// after a Refresh instead of a value held in the editor.
        /// </summary>
        protected override int Count { get { return Lookups.BaseMaterialLookup.Count; } }
        protected override IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.BaseMaterialLookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // The as cast stores null when the incoming object is not a BaseMaterialLookupValue,
            // for example a BaseTreatmentLookupValue, so a value of the wrong type clears the
            // selection instead of throwing.
            set { _SelectedItem = value as BaseMaterialLookupValue; }
        }

        protected override void Refresh()
        {
            // This acts on the shared Lookups.BaseMaterialLookup, so whatever Refresh changes
            // there is seen by every reader of that collection, not only by this editor.
            Lookups.BaseMaterialLookup.Refresh();
        }
    }

    public class BaseTreatmentLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.BaseTreatmentLookup.Count; } }
        protected override IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.BaseTreatmentLookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // As with base material, any object that is not a BaseTreatmentLookupValue is stored
            // as null.
            set { _SelectedItem = value as BaseTreatmentLookupValue; }
        }

        protected override void Refresh()
        {
            Lookups.BaseTreatmentLookup.Refresh();
        }
    }

    public class RestrictionTypeLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.RestrictionTypeLookup.Count; } }
        protected override IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.RestrictionTypeLookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            // An object of any other lookup value type clears the selection here too.
            set { _SelectedItem = value as RestrictionTypeLookupValue; }
        }

        protected override void Refresh()
        {
            Lookups.RestrictionTypeLookup.Refresh();
        }
    }

    public class LegalSystemLookupListBoxEditor : EnhancedLookupListBoxEditor
    {
        protected override string DisplayMember { get { return "Description"; } }
        protected override string ValueMember { get { return "ID"; } }
        protected override int Count { get { return Lookups.LegalSystemLookup.Count; } }
        protected override IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.LegalSystemLookup; } }
        protected override object SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value as LegalSystemLookupValue; }
        }

        protected override void Refresh()
        {
            Lookups.LegalSystemLookup.Refresh();
        }
    }


}
