/*
 * Provides eleven list-box editors, one per lookup table, each a thin subclass of the shared
 * enhanced lookup list-box editor. Each subclass points the base editor at one collection on
 * Lookups: Count and LookupValues read that collection on every call, Refresh forwards to the
 * collection's own Refresh, and the SelectedItem setter narrows the incoming object to that
 * table's value type. All eleven return Description as the display member and ID as the value
 * member, so they differ only in the collection and value type they name.
 */
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Editor bound to Lookups.NHSLookup; neither the collection nor its count is cached, so values
    /// reloaded there show up on the next read through this editor.
    /// </summary>
    public class  NHSLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        /// <summary>
        /// Both member names are fixed strings handed to the base editor, so a lookup value type
        /// used here needs members with exactly these names if the base binds by name.
        /// </summary>
        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        /// <summary>
        /// Count and LookupValues read the same collection, so the reported count matches what
        /// enumeration yields unless the collection changes between the two reads.
        /// </summary>
        protected override int Count { get { return Lookups.NHSLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.NHSLookup ;} }

        /// <summary>
        /// The getter returns whatever the setter last stored, so it is either null or an
        /// NHSLookupValue.
        /// </summary>
        protected override object SelectedItem {
            get { return _SelectedItem; }
            // The as cast never throws: null, or an object of any other type such as an
            // ACTypeLookupValue, stores null and so clears the selection.
            set { _SelectedItem = value as NHSLookupValue; }
        }

        /// <summary>
        /// Reloading is left to the collection itself; this override only picks which collection
        /// the base editor refreshes.
        /// </summary>
        protected override void Refresh() {
            Lookups.NHSLookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern, bound to Lookups.ACTypeLookup, with the selection narrowed to
    /// ACTypeLookupValue.
    /// </summary>
    public class  ACTypeLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.ACTypeLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.ACTypeLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            // Anything that is not an ACTypeLookupValue becomes null here, for example a value
            // picked from the NHS editor.
            set { _SelectedItem = value as ACTypeLookupValue; }
        }

        protected override void Refresh() {
            Lookups.ACTypeLookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.SurfaceSpecificationLookup, with the selection narrowed to
    /// SurfaceSpecificationLookupValue.
    /// </summary>
    public class  SurfaceSpecificationLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.SurfaceSpecificationLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.SurfaceSpecificationLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as SurfaceSpecificationLookupValue; }
        }

        protected override void Refresh() {
            Lookups.SurfaceSpecificationLookup.Refresh();
        }


	}
    /// <summary>
    /// Same pattern over Lookups.Generic2Lookup; the selection must be a Generic2LookupValue, so a
    /// Generic1LookupValue or Generic3LookupValue passed in is dropped to null.
    /// </summary>
    public class  Generic2LookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.Generic2Lookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.Generic2Lookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as Generic2LookupValue; }
        }

        protected override void Refresh() {
            Lookups.Generic2Lookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.SubBaseMaterialLookup, with the selection narrowed to
    /// SubBaseMaterialLookupValue.
    /// </summary>
    public class  SubBaseMaterialLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.SubBaseMaterialLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.SubBaseMaterialLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as SubBaseMaterialLookupValue; }
        }

        protected override void Refresh() {
            Lookups.SubBaseMaterialLookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.SubBaseTreatmentLookup; its value type is distinct from
    /// SubgradeTreatmentLookupValue, so the two editors do not accept each other's selections.
    /// </summary>
    public class  SubBaseTreatmentLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.SubBaseTreatmentLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.SubBaseTreatmentLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as SubBaseTreatmentLookupValue; }
        }

        protected override void Refresh() {
            Lookups.SubBaseTreatmentLookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.SubgradeTreatmentLookup, with the selection narrowed to
    /// SubgradeTreatmentLookupValue.
    /// </summary>
    public class  SubgradeTreatmentLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.SubgradeTreatmentLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.SubgradeTreatmentLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as SubgradeTreatmentLookupValue; }
        }

        protected override void Refresh() {
            Lookups.SubgradeTreatmentLookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.Generic4Lookup, with the selection narrowed to
    /// Generic4LookupValue.
    /// </summary>
    public class  Generic4LookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.Generic4Lookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.Generic4Lookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as Generic4LookupValue; }
        }

        protected override void Refresh() {
            Lookups.Generic4Lookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.Generic3Lookup, with the selection narrowed to
    /// Generic3LookupValue.
    /// </summary>
    public class  Generic3LookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.Generic3Lookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.Generic3Lookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as Generic3LookupValue; }
        }

        protected override void Refresh() {
            Lookups.Generic3Lookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.Generic1Lookup, with the selection narrowed to
    /// Generic1LookupValue.
    /// </summary>
    public class  Generic1LookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.Generic1Lookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.Generic1Lookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            set { _SelectedItem = value as Generic1LookupValue; }
        }

        protected override void Refresh() {
            Lookups.Generic1Lookup.Refresh();
        }


    }
    /// <summary>
    /// Same pattern over Lookups.ShoulderTypeLookup; as in every editor here, adding a table means
    /// copying this class and changing the collection in Count, LookupValues and Refresh together
    /// with the type in the SelectedItem cast.
    /// </summary>
    public class  ShoulderTypeLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor {

        protected override string DisplayMember { get {return "Description";} }
        protected override string ValueMember  { get {return "ID";} }
        protected override int Count { get { return Lookups.ShoulderTypeLookup.Count; } }
        protected override System.Collections.Generic.IEnumerable<EnhancedLookupValue> LookupValues { get { return Lookups.ShoulderTypeLookup ;} }

        protected override object SelectedItem {
            get { return _SelectedItem; }
            // An object of any other type, or null, leaves the selection null.
            set { _SelectedItem = value as ShoulderTypeLookupValue; }
        }

        protected override void Refresh() {
            // Refreshing here reloads the shared ShoulderTypeLookup, so any other reader of that
            // collection sees the new values too.
            Lookups.ShoulderTypeLookup.Refresh();
        }


    }
}
