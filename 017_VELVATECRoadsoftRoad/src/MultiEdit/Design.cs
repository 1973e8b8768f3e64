/*
 * Edits the design data (surface, base, subbase, subgrade and design numbers) of several road
 * segments at once through a property grid. LoadBindingSource fills a shared BindingSource with
 * one row per selected segment. PreloadMultiEditValues then copies into the shared SurfaceDesign
 * each value that all rows agree on, records the surface subtype, and rebuilds the grid so its
 * entries are bound to that object. Every PropertyChanged from the SurfaceDesign is forwarded and
 * its name is recorded in _ChangedProperties. Save sends only those recorded fields, with the IDs
 * of all rows, to the update procedure. The order matters: the binding source must be loaded
 * before preloading, and preloading must finish before the grid is bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// Holds one SurfaceDesign that stands for the whole selection, plus the list of field names
    /// the user has edited; loading, preloading, grid binding and saving all read or write these
    /// two.
    /// </summary>
    class Design : MultiEditBase
    {
        /// <summary>
        /// The same instance is returned on every load; only its DataSource is replaced. Preload
        /// and Save cast that DataSource to DataView, so the select procedure's result must be one.
        /// </summary>
        readonly BindingSource _BindingSource = new BindingSource();
        /// <summary>
        /// Names reported by SurfDesign's PropertyChanged since construction or the last Save.
        /// Preload skips these fields, so a reload does not overwrite edits, and Save sends only
        /// these fields. Contains keeps the list free of duplicates.
        /// </summary>
        List<string> _ChangedProperties = new List<string>();
        /// <summary>
        /// Set by PreloadSharedValues when the rows hold more than one distinct SurfaceSubType;
        /// CanEdit refuses editing while it is true.
        /// </summary>
        private bool _HasMultipleSurfaces;
        /// <summary>
        /// True while PreloadMultiEditValues assigns loaded values, so they are not recorded as edits.
        /// </summary>
        private bool _Preloading;

        /// <summary>
        /// Read by CanEdit; it stays false until PreloadSharedValues has run.
        /// </summary>
        public bool HasMultipleSurfaces
        {
            get { return _HasMultipleSurfaces; }
        }

        /// <summary>
        /// Returns the current design object. PreloadMultiEditValues can swap in a new instance, so
        /// a reference held across a preload may no longer be the one bound to the grid.
        /// </summary>
        public SurfaceDesign SurfDesign
        {
            get { return _SurfDesign; }
        }

        /// <summary>
        /// Read by BindPropertyGridForEditing to choose the grid layout and by CanEdit to block
        /// editing when it is undefined.
        /// </summary>
        public SurfaceSubtype SurfaceSubType
        {
            get { return _SurfaceSubType; }
        }

        /// <summary>
        /// Handler for SurfDesign.PropertyChanged. It is the only place where edited field names
        /// are recorded, so any SurfaceDesign assigned to _SurfDesign must be wired to it.
        /// </summary>
        private void _Design_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwarded before the preload check, so listeners of this class are notified even of
            // values set during preloading.
            OnPropertyChanged(e.PropertyName);
            // While preloading, loaded values pass through here but are not recorded, so Save does
            // not send them back unchanged.
            if (!_Preloading && !_ChangedProperties.Contains(e.PropertyName))
            {
                _ChangedProperties.Add(e.PropertyName);
            }
        }

        /// <summary>
        /// Shared edit target for all selected segments. It is replaced in PreloadMultiEditValues
        /// when DataChanged is false, and the handler subscription moves with it.
        /// </summary>
        private SurfaceDesign _SurfDesign = new SurfaceDesign();
        /// <summary>
        /// Starts as a new SurfaceSubtype and is replaced by a lookup value at the end of
        /// PreloadSharedValues.
        /// </summary>
        private SurfaceSubtype _SurfaceSubType = new SurfaceSubtype();

        /// <summary>
        /// Subscribes to the first SurfaceDesign so edits made through the grid are recorded from
        /// the start.
        /// </summary>
        public Design()
        {
            _SurfDesign.PropertyChanged += _Design_PropertyChanged;
        }

        /// <summary>
        /// Runs the select procedure for the current selection and stores its result as the
        /// DataSource, which PreloadSharedValues and Save later read back as a DataView.
        /// </summary>
        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Design");
            return _BindingSource;
        }

        /// <summary>
        /// Adjusts the segment list so it shows readable descriptions instead of raw IDs, and gives
        /// the remaining columns short headers.
        /// </summary>
        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // These hidden columns are the numeric ID columns that PreloadSharedValues parses;
            // their readable text appears in the matching Desc or Description columns retitled
            // below. Each name must match a column that the select procedure returns.
            dataGridView.Columns["SurfaceSubType"].Visible = false;
            dataGridView.Columns["SurfaceSpecification"].Visible = false;
            dataGridView.Columns["WearingACType"].Visible = false;
            dataGridView.Columns["IntermediateACType"].Visible = false;
            dataGridView.Columns["LevelingSpecification"].Visible = false;
            dataGridView.Columns["LevelingACType"].Visible = false;
            dataGridView.Columns["BaseMaterial"].Visible = false;
            dataGridView.Columns["BaseSpecification"].Visible = false;
            dataGridView.Columns["BaseTreatment"].Visible = false;
            dataGridView.Columns["SubBaseMaterial"].Visible = false;
            dataGridView.Columns["SubBaseSpecification"].Visible = false;
            dataGridView.Columns["SubBaseTreatment"].Visible = false;
            dataGridView.Columns["SubgradeSoilSystem"].Visible = false;
            dataGridView.Columns["SubgradeGroupClass"].Visible = false;
            dataGridView.Columns["SubgradeTreatment"].Visible = false;

            // Only header text changes here; the columns stay bound to the same data fields.
            dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surf Type";
            dataGridView.Columns["SurfaceSpecificationDesc"].HeaderText = "Surf Spec";
            dataGridView.Columns["SurfaceThickness"].HeaderText = "Surf Thickness";
            dataGridView.Columns["WearingACTypeDesc"].HeaderText = "AC Type";
            dataGridView.Columns["IntermediateSpecification"].HeaderText = "Intermediate Spec";
            dataGridView.Columns["IntermediateACTypeDesc"].HeaderText = "Intermediate AC Type";
            dataGridView.Columns["LevelingSpecificationDesc"].HeaderText = "Leveling Spec";
            dataGridView.Columns["LevelingThickness"].HeaderText = "Leveling Thickness";
            dataGridView.Columns["LevelingACTypeDesc"].HeaderText = "Leveling AC Type";
            dataGridView.Columns["SurfaceSpecificationNotes"].HeaderText = "Surf Spec Notes";
            dataGridView.Columns["SurfaceGeotextile"].HeaderText = "Surf Geotextile";
            dataGridView.Columns["BaseMaterialDesc"].HeaderText = "Base Material";
            dataGridView.Columns["BaseSpecificationDesc"].HeaderText = "Base Spec";
            dataGridView.Columns["BaseThickness"].HeaderText = "Base Thickness";
            dataGridView.Columns["BaseTreatmentDesc"].HeaderText = "Base Treatment";
            dataGridView.Columns["BaseSpecificationNotes"].HeaderText = "Base Spec Notes";
            dataGridView.Columns["BaseGeotextile"].HeaderText = "Base Geotextile";
            dataGridView.Columns["SubBaseMaterialDesc"].HeaderText = "SubBase Material";
            dataGridView.Columns["SubBaseSpecificationDesc"].HeaderText = "SubBase Spec";
            dataGridView.Columns["SubBaseThickness"].HeaderText = "SubBase Thickness";
            dataGridView.Columns["SubBaseTreatmentDesc"].HeaderText = "SubBase Treatmentc";
            dataGridView.Columns["SubBaseSpecificationNotes"].HeaderText = "SubBase Spec Notes";
            dataGridView.Columns["SubBaseGeotextile"].HeaderText = "SubBase Geotextile";
            dataGridView.Columns["SubgradeSoilSystemDesc"].HeaderText = "Subgrade Soil System";
            dataGridView.Columns["SubgradeGroupClassDesc"].HeaderText = "Subgrade Group Class";
            dataGridView.Columns["SubgradeTreatmentDesc"].HeaderText = "Subgrade Treatment";
            dataGridView.Columns["TotalStructuralNo"].HeaderText = "Total Structural No";
        }

        #region Properties

        /// <summary>
        /// Members serve as the integer IDs of grid entries. FindProperty, InsertProperty and the
        /// switch in _PropertyGrid_PropertyChanged identify entries by these values, so renaming or
        /// removing a member changes which entry those calls reach.
        /// </summary>
        enum Properties  //Order is IMPORTANT.
        {
            Surface,
            WearingCourse,
            SurfaceSpecification,
            SurfaceThickness,
            SurfaceACType,
            SurfaceSpecificationNotes,
            SurfaceGeotextile,

            IntermediateBinderCourseSpecification,
            IntermediateBinderCourse,
            IntermediateBinderCourseThickness,
            IntermediateBinderCourseACType,

            LevelingCourse,
            LevelingCourseSpecification,
            LevelingCourseThickness,
            LevelingCourseACType,

            Base,
            BaseMaterial,
            BaseSpec,
            BaseThickness,
            BaseTreatment,
            BaseSpecificationNotes,
            BaseGeotextile,

            SubbaseMaterial,
            SubbaseSpec,
            SubbaseThickness,
            SubbaseTreatment,
            SubbaseSpecificationNotes,
            SubbaseGeotextile,

            SubgradeSoilSys,
            SubgradeGroupClass,
            SubgradeTreatment,

            DesignNumbers,
            DesignNumbersEsal,
            DesignNumbersTotalStructuralNumber,
        }

        #endregion

        /// <summary>
        /// Rebuilds the whole grid from SurfDesign and SurfaceSubType. The dependent specification
        /// and group class lists are inserted last, and the grid is enabled or disabled at the end.
        /// PreloadMultiEditValues calls this after the values are loaded, so the layout matches the
        /// preloaded subtype.
        /// </summary>
        protected override void BindPropertyGridForEditing()
        {
            // Clearing first lets this method run again after each preload without duplicates, and
            // leaves no old specification entries for the Populate methods to find.
            PropertyGrid.Clear();

            // The subtype with SurfTypeID 35 gets the extra wearing, intermediate and leveling
            // course entries; every other subtype gets only a flat surface section.
            var add35 = SurfaceSubType.SurfTypeID == 35;

            // Later root categories are appended below this one in the order of these calls, which
            // sets the order of the grid's sections.
            PropertyEnumerator root = PropertyGrid.AppendRootCategory((int) Properties.Surface, "Surface");

            // With the extra courses, the surface specification and thickness go into a "Wearing
            // Course" sub-category; otherwise they sit directly under the Surface root.
            var parent = add35 ? PropertyGrid.AppendSubCategory(root, (int) Properties.WearingCourse, "Wearing Course") : root;

            PropertyGrid.AppendProperty(parent, (int)Properties.SurfaceSpecification, "Specification", SurfDesign, "SurfaceSpecification", "",
               new EditorAttribute(typeof(SurfaceSpecificationLookupListBoxEditor), typeof(UITypeEditor)));

            // The grid edits the String form of the thickness, not the decimal property, and the
            // validator limits entries to the range 0 to 99.9.
            PropertyGrid.AppendProperty(parent, (int)Properties.SurfaceThickness, "Thickness (in.)", SurfDesign, "SurfaceThicknessString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

            // The AC type and the intermediate and leveling courses exist only in this layout. For
            // any other subtype these fields have no grid entry, and the user cannot edit them.
            if (add35)
            {
                PropertyGrid.AppendProperty(parent, (int)Properties.SurfaceACType, "AC Type", SurfDesign, "WearingACType", "",
                    new EditorAttribute(typeof(ACTypeLookupListBoxEditor), typeof(UITypeEditor)));


                // Sub-categories are appended to the Surface root, so they appear alongside the
                // wearing course inside the Surface section.
                var binderparent = PropertyGrid.AppendSubCategory(root, (int)Properties.IntermediateBinderCourse, "Intermediate/Binder Course");
                PropertyGrid.AppendProperty(binderparent, (int)Properties.IntermediateBinderCourseSpecification, "Specification", SurfDesign, "IntermediateSpecification", "",
                    new EditorAttribute(typeof(SurfaceSpecificationLookupListBoxEditor), typeof(UITypeEditor)));

                PropertyGrid.AppendProperty(binderparent, (int)Properties.IntermediateBinderCourseThickness, "Thickness (in.)", SurfDesign, "IntermediateThicknessString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

                PropertyGrid.AppendProperty(binderparent, (int)Properties.IntermediateBinderCourseACType, "AC Type", SurfDesign, "IntermediateACType", "",
                    new EditorAttribute(typeof(ACTypeLookupListBoxEditor), typeof(UITypeEditor)));


                var levelingparent = PropertyGrid.AppendSubCategory(root, (int)Properties.LevelingCourse, "Leveling Course");

                PropertyGrid.AppendProperty(levelingparent, (int)Properties.LevelingCourseSpecification, "Specification", SurfDesign, "LevelingSpecification", "",
                   new EditorAttribute(typeof(SurfaceSpecificationLookupListBoxEditor), typeof(UITypeEditor)));

                PropertyGrid.AppendProperty(levelingparent, (int)Properties.LevelingCourseThickness, "Thickness (in.)", SurfDesign, "LevelingThicknessString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

                PropertyGrid.AppendProperty(levelingparent, (int)Properties.LevelingCourseACType, "AC Type", SurfDesign, "LevelingACType", "",
                   new EditorAttribute(typeof(ACTypeLookupListBoxEditor), typeof(UITypeEditor)));
            }
            // Notes and geotextile are appended to the root in both layouts, after any
            // sub-categories, and each is limited to 50 characters.
            PropertyGrid.AppendProperty(root, (int)Properties.SurfaceSpecificationNotes, "Surface Spec Notes", SurfDesign, "SurfaceSpecificationNotes", "").Property.Value.Validator = new PropertyValidatorStringLength(50);
            PropertyGrid.AppendProperty(root, (int)Properties.SurfaceGeotextile, "Geotextile", SurfDesign, "SurfaceGeotextile", "").Property.Value.Validator = new PropertyValidatorStringLength(50);

            // The base specification entry is not appended here. PopulateBaseSpecList inserts it
            // later with choices that depend on the base material.
            PropertyEnumerator baseProp = PropertyGrid.AppendRootCategory((int)Properties.Base, "Base");

            PropertyGrid.AppendProperty(baseProp, (int)Properties.BaseMaterial, "Material", SurfDesign, "BaseMaterial", "",
               new EditorAttribute(typeof(BaseMaterialLookupListBoxEditor), typeof(UITypeEditor)));

            // This thickness entry is the anchor for PopulateBaseSpecList, so it must exist before
            // that method runs.
            PropertyGrid.AppendProperty(baseProp, (int)Properties.BaseThickness, "Thickness (in.)", SurfDesign, "BaseThicknessString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

            PropertyGrid.AppendProperty(baseProp, (int)Properties.BaseTreatment, "Treatment", SurfDesign, "BaseTreatment", "",
               new EditorAttribute(typeof(BaseTreatmentLookupListBoxEditor), typeof(UITypeEditor)));

            PropertyGrid.AppendProperty(baseProp, (int)Properties.BaseSpecificationNotes, "Base Spec Notes", SurfDesign, "BaseSpecificationNotes", "").Property.Value.Validator = new PropertyValidatorStringLength(50);

            PropertyGrid.AppendProperty(baseProp, (int)Properties.BaseGeotextile, "Geotextile", SurfDesign, "BaseGeotextile", "").Property.Value.Validator = new PropertyValidatorStringLength(50);

            // The subbase specification is likewise left out here and inserted by
            // PopulateSubBaseSpecList at the subbase thickness entry.
            PropertyEnumerator subbaseProp = PropertyGrid.AppendRootCategory((int)Properties.Surface, "Subbase");

            PropertyGrid.AppendProperty(subbaseProp, (int)Properties.SubbaseMaterial, "Material", SurfDesign, "SubBaseMaterial", "",
              new EditorAttribute(typeof(SubBaseMaterialLookupListBoxEditor), typeof(UITypeEditor)));

            PropertyGrid.AppendProperty(subbaseProp, (int)Properties.SubbaseThickness, "Thickness (in.)", SurfDesign, "SubBaseThicknessString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

            PropertyGrid.AppendProperty(subbaseProp, (int)Properties.SubbaseTreatment, "Treatment", SurfDesign, "SubBaseTreatment", "",
                new EditorAttribute(typeof(SubBaseTreatmentLookupListBoxEditor), typeof(UITypeEditor)));

            PropertyGrid.AppendProperty(subbaseProp, (int)Properties.SubbaseSpecificationNotes, "Subbase Spec Notes", SurfDesign, "SubBaseSpecificationNotes", "").Property.Value.Validator = new PropertyValidatorStringLength(50);

            PropertyGrid.AppendProperty(subbaseProp, (int)Properties.SubbaseGeotextile, "Geotextile", SurfDesign, "SubBaseGeotextile", "").Property.Value.Validator = new PropertyValidatorStringLength(50);

            // The group class entry is added later by PopulateSubgradeGroupClassList at the
            // treatment entry, because its choices depend on the soil system.
            PropertyEnumerator subgradeProp = PropertyGrid.AppendRootCategory((int)Properties.Surface, "Subgrade");

            PropertyGrid.AppendProperty(subgradeProp, (int)Properties.SubgradeSoilSys, "Soil Class System", SurfDesign, "SubgradeSoilSystem", "",
                new EditorAttribute(typeof(SubgradeSoilSystemLookupListBoxEditor), typeof(UITypeEditor)));

            PropertyGrid.AppendProperty(subgradeProp, (int)Properties.SubgradeTreatment, "Treatment", SurfDesign, "SubgradeTreatment", "",
               new EditorAttribute(typeof(SubgradeTreatmentLookupListBoxEditor), typeof(UITypeEditor)));

            PropertyEnumerator designNumbers = PropertyGrid.AppendRootCategory((int)Properties.DesignNumbers, "Design Numbers");

            // ESAL is checked against the integer range 0 to 32000, while the other design number
            // uses the decimal range 0 to 99.9.
            PropertyGrid.AppendProperty(designNumbers, (int)Properties.DesignNumbersEsal, "ESAL (millions)", SurfDesign, "ESALString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 32000);

            PropertyGrid.AppendProperty(designNumbers, (int)Properties.DesignNumbersTotalStructuralNumber, "Total Struct No.", SurfDesign, "TotalStructuralNoString", "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 99.9M);

            // These calls must follow the appends above, because each one looks up a sibling entry
            // to insert at. They read the current material and soil system, so those must be
            // non-null lookup values.
            PopulateBaseSpecList(SurfDesign.BaseMaterial);

            PopulateSubBaseSpecList(SurfDesign.SubBaseMaterial);

            PopulateSubgradeGroupClassList(SurfDesign.SubgradeSoilSystem);

            // Enables or disables the finished grid according to CanEdit.
            UpdateControls();
        }

        /// <summary>
        /// Replaces the base specification entry with one whose choices are the given material's
        /// specification lookup. It is called at bind time and again whenever the base material
        /// changes.
        /// </summary>
        private void PopulateBaseSpecList(BaseMaterialLookupValue baseMaterial)
        {
            // The thickness entry is the position where the specification entry is inserted.
            var thickness = PropertyGrid.FindProperty((int)Properties.BaseThickness);

            PropertyEnumerator baseSpec = PropertyGrid.FindProperty((int)Properties.BaseSpec);
            // After a Clear no entry exists yet. On a later material change, the old entry is
            // removed first so the grid never holds two entries with the BaseSpec ID.
            if (baseSpec.Property != null)
            {
                PropertyGrid.DeleteProperty(baseSpec);
            }

            // The PropertyValueDisplayedAsAttribute limits the displayed choices to this
            // material's list, so switching material changes which specifications can be picked.
            PropertyGrid.InsertProperty(thickness, (int)Properties.BaseSpec, "Specification", SurfDesign, "BaseSpecification", "",
              new PropertyValueDisplayedAsAttribute(false, baseMaterial.BaseSpecificationLookup.ToArray()));
        }

        /// <summary>
        /// Same pattern as PopulateBaseSpecList, but for the subbase specification, anchored at the
        /// subbase thickness entry and using the subbase material's lookup.
        /// </summary>
        private void PopulateSubBaseSpecList(SubBaseMaterialLookupValue subbaseMaterial)
        {
            var thickness = PropertyGrid.FindProperty((int)Properties.SubbaseThickness);
            PropertyEnumerator subBaseSpec = PropertyGrid.FindProperty((int)Properties.SubbaseSpec);
            if (subBaseSpec.Property != null)
            {
                PropertyGrid.DeleteProperty(subBaseSpec);
            }

            PropertyGrid.InsertProperty(thickness, (int)Properties.SubbaseSpec, "Specification", SurfDesign, "SubBaseSpecification", "",
               new PropertyValueDisplayedAsAttribute(false, subbaseMaterial.SubBaseSpecificationLookup.ToArray()));
        }

        /// <summary>
        /// Same pattern for the subgrade group class. It is anchored at the subgrade treatment
        /// entry, and its choices come from the soil system's group classification lookup.
        /// </summary>
        private void PopulateSubgradeGroupClassList(SubgradeSoilSystemLookupValue soilSys)
        {
            var treatment = PropertyGrid.FindProperty((int)Properties.SubgradeTreatment);
            PropertyEnumerator subgradeClass = PropertyGrid.FindProperty((int)Properties.SubgradeGroupClass);
            if (subgradeClass.Property != null)
            {
                PropertyGrid.DeleteProperty(subgradeClass);
            }

            PropertyGrid.InsertProperty(treatment, (int)Properties.SubgradeGroupClass, "Group Class", SurfDesign, "SubgradeGroupClass", "",
                 new PropertyValueDisplayedAsAttribute(false, soilSys.SubgradeGroupClassificationLookup.ToArray()));
        }

        /// <summary>
        /// For each design field the user has not edited, collects the distinct values across all
        /// selected rows. The field is copied into _SurfDesign only when every row agrees, and
        /// fields that differ keep whatever value the design object already has. At the end it
        /// records the surface subtype and whether it varies. It needs the binding source to be
        /// loaded.
        /// </summary>
        private void PreloadSharedValues()
        {
            // The DataSource set by LoadBindingSource is read back as a DataView; each block below
            // turns it into a table again to enumerate its rows.
            DataView dv = (DataView)_BindingSource.DataSource;

            // These lists are reused by the blocks below, and each block overwrites them before
            // reading them.
            List<string> stringValues = null;
            List<byte> byteValues = null;
            List<decimal> decimalValues = null;
            List<int> intValues = null;
            List<short> shortValues = null;

            // A field already in _ChangedProperties holds the user's value, which a reload must
            // not overwrite.
            if (!_ChangedProperties.Contains("SurfaceSpecificationNotes"))
            {
                // For example, notes "A", "A", "A" give one distinct value, which is copied; notes
                // "A", "B" give two, and the field is left untouched.
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["SurfaceSpecificationNotes"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    // Assigning through the setter raises PropertyChanged, but while preloading the
                    // name is not put into _ChangedProperties.
                    _SurfDesign.SurfaceSpecificationNotes = stringValues[0];
                }
            }

            if (!_ChangedProperties.Contains("BaseMaterial"))
            {
                // Numeric ID columns are parsed from their string form, so every row needs a
                // parsable value there. The single ID is then turned into a lookup value by
                // GetByID.
                byteValues = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["BaseMaterial"].ToString())).Distinct().ToList();
                if (byteValues.Count == 1)
                {
                    _SurfDesign.BaseMaterial = Lookups.BaseMaterialLookup.GetByID(byteValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SurfaceThickness"))
            {
                // Decimal equality ignores trailing zeros, so rows holding 4.0 and 4.00 count as
                // one distinct value, and the first one seen is assigned.
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["SurfaceThickness"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.SurfaceThickness = decimalValues[0];
                }
            }

            if (!_ChangedProperties.Contains("BaseSpecificationNotes"))
            {
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["BaseSpecificationNotes"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    _SurfDesign.BaseSpecificationNotes = stringValues[0];
                }
            }

            if (!_ChangedProperties.Contains("BaseThickness"))
            {
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["BaseThickness"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.BaseThickness = decimalValues[0];
                }
            }

            if (!_ChangedProperties.Contains("SubBaseMaterial"))
            {
                byteValues = dv.ToTable().AsEnumerable().Select(r => byte.Parse(r["SubBaseMaterial"].ToString())).Distinct().ToList();
                if (byteValues.Count == 1)
                {
                    _SurfDesign.SubBaseMaterial = Lookups.SubBaseMaterialLookup.GetByID(byteValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SubBaseSpecificationNotes"))
            {
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["SubBaseSpecificationNotes"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    _SurfDesign.SubBaseSpecificationNotes = stringValues[0];
                }
            }

            if (!_ChangedProperties.Contains("SubBaseThickness"))
            {
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["SubBaseThickness"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.SubBaseThickness = decimalValues[0];
                }
            }

            // The specification, AC type, treatment and group class columns are parsed as int and
            // resolved through the lookup of their kind. The three course specifications share
            // SurfaceSpecificationLookup.
            if (!_ChangedProperties.Contains("SurfaceSpecification"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSpecification"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.SurfaceSpecification = Lookups.SurfaceSpecificationLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("WearingACType"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["WearingACType"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.WearingACType = Lookups.ACTypeLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("IntermediateSpecification"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["IntermediateSpecification"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.IntermediateSpecification = Lookups.SurfaceSpecificationLookup.GetByID(intValues[0]);
                }
            }

            // Intermediate and leveling fields are preloaded whatever the subtype, even though the
            // grid shows them only for SurfTypeID 35.
            if (!_ChangedProperties.Contains("IntermediateThickness"))
            {
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["IntermediateThickness"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.IntermediateThickness = decimalValues[0];
                }
            }

            if (!_ChangedProperties.Contains("IntermediateACType"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["IntermediateACType"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.IntermediateACType = Lookups.ACTypeLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("LevelingSpecification"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["LevelingSpecification"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.LevelingSpecification = Lookups.SurfaceSpecificationLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("LevelingThickness"))
            {
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["LevelingThickness"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.LevelingThickness = decimalValues[0];
                }
            }

            if (!_ChangedProperties.Contains("LevelingACType"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["LevelingACType"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.LevelingACType = Lookups.ACTypeLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("BaseSpecification"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["BaseSpecification"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.BaseSpecification = Lookups.BaseSpecificationLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("BaseTreatment"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["BaseTreatment"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.BaseTreatment = Lookups.BaseTreatmentLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SubBaseSpecification"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SubBaseSpecification"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.SubBaseSpecification = Lookups.SubBaseSpecificationLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SubBaseTreatment"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SubBaseTreatment"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.SubBaseTreatment = Lookups.SubBaseTreatmentLookup.GetByID(intValues[0]);
                }
            }

            // The soil system column is parsed as short, matching the ID type that
            // SubgradeSoilSystemLookup.GetByID is given.
            if (!_ChangedProperties.Contains("SubgradeSoilSystem"))
            {
                shortValues = dv.ToTable().AsEnumerable().Select(r => short.Parse(r["SubgradeSoilSystem"].ToString())).Distinct().ToList();
                if (shortValues.Count == 1)
                {
                    _SurfDesign.SubgradeSoilSystem = Lookups.SubgradeSoilSystemLookup.GetByID(shortValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SubgradeGroupClass"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SubgradeGroupClass"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.SubgradeGroupClass = Lookups.SubgradeGroupClassificationLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("SubgradeTreatment"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SubgradeTreatment"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.SubgradeTreatment = Lookups.SubgradeTreatmentLookup.GetByID(intValues[0]);
                }
            }

            if (!_ChangedProperties.Contains("TotalStructuralNo"))
            {
                decimalValues = dv.ToTable().AsEnumerable().Select(r => decimal.Parse(r["TotalStructuralNo"].ToString())).Distinct().ToList();
                if (decimalValues.Count == 1)
                {
                    _SurfDesign.TotalStructuralNo = decimalValues[0];
                }
            }

            // ESAL is parsed as an int and assigned directly, with no lookup.
            if (!_ChangedProperties.Contains("ESAL"))
            {
                intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["ESAL"].ToString())).Distinct().ToList();
                if (intValues.Count == 1)
                {
                    _SurfDesign.ESAL = intValues[0];
                }
            }

            if (!_ChangedProperties.Contains("SurfaceGeotextile"))
            {
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["SurfaceGeotextile"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    _SurfDesign.SurfaceGeotextile = stringValues[0];
                }
            }

            if (!_ChangedProperties.Contains("BaseGeotextile"))
            {
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["BaseGeotextile"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    _SurfDesign.BaseGeotextile = stringValues[0];
                }
            }

            if (!_ChangedProperties.Contains("SubBaseGeotextile"))
            {
                stringValues = dv.ToTable().AsEnumerable().Select(r => r["SubBaseGeotextile"].ToSafeString()).Distinct().ToList();
                if (stringValues.Count == 1)
                {
                    _SurfDesign.SubBaseGeotextile = stringValues[0];
                }
            }

            // This runs whether or not anything was edited, because the subtype decides both the
            // grid layout and whether editing is allowed.
            intValues = dv.ToTable().AsEnumerable().Select(r => int.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList();
            // For example, subtypes 35, 35 and 12 give two distinct values, so the flag becomes
            // true and CanEdit blocks editing.
            _HasMultipleSurfaces = intValues.Count > 1;

            // The first distinct value is used even when there are several. With no rows at all,
            // the list is empty and indexing element 0 throws.
            _SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(intValues[0]);
        }

        /// <summary>
        /// The loaded values are assigned while _Preloading is set, so they are not recorded as
        /// edits. The flag is cleared even when the load throws.
        /// </summary>
        public override void PreloadMultiEditValues()
        {
            // Set before loading so every assignment in PreloadSharedValues passes through
            // _Design_PropertyChanged without being recorded as an edit.
            _Preloading = true;
            try
            {
                PreloadSharedValues();
            }
            finally
            {
                _Preloading = false;
            }

            // When DataChanged is false, the preloaded object is dropped in favour of a fresh
            // SurfaceDesign. The subtype and multiple-surface flag set during preloading are
            // stored outside it and stay in place.
            if (!_SurfDesign.DataChanged)
            {
                if (_SurfDesign != null)
                {
                    // Detaching from the old object means its later changes no longer reach
                    // _ChangedProperties.
                    _SurfDesign.PropertyChanged -= _Design_PropertyChanged;
                }
                _SurfDesign = new SurfaceDesign();
                // The new object must be subscribed, or grid edits to it would never be recorded
                // or saved.
                _SurfDesign.PropertyChanged += _Design_PropertyChanged;
            }

            // Binding comes last so the grid is built against the final _SurfDesign instance and
            // the newly loaded subtype.
            BindPropertyGridForEditing();
        }

        /// <summary>
        /// The grid is enabled only when CanEdit allows it; the message is not shown here.
        /// </summary>
        void UpdateControls()
        {
            string message;
            // The message output is required by CanEdit's signature and is ignored in this method.
            var enable = CanEdit(out message);

            PropertyGrid.Enabled = enable;
        }

        /// <summary>
        /// Adds this class's grid handler on top of the base subscriptions;
        /// UnBindPropertyGridEvents removes the same handler.
        /// </summary>
        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();

            PropertyGrid.PropertyChanged += _PropertyGrid_PropertyChanged;
        }

        /// <summary>
        /// Mirrors BindPropertyGridEvents, so repeated bind and unbind cycles do not stack
        /// duplicate handlers.
        /// </summary>
        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();

            PropertyGrid.PropertyChanged -= _PropertyGrid_PropertyChanged;
        }

        /// <summary>
        /// Reacts to grid edits whose choices depend on another field. Changing a base material,
        /// subbase material or soil system rebuilds the dependent list and resets its current
        /// choice.
        /// </summary>
        private void _PropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // Returns early while HushHelper reports the grid as hushed, so changes made in that
            // state do not rebuild lists or reset choices.
            if (HushHelper.IsKeyHushed(PropertyGrid))
            {
                return;
            }

            // The entry's integer ID is cast back to Properties. Entries not listed here need
            // nothing extra, because their edits reach _ChangedProperties through SurfDesign's
            // PropertyChanged.
            switch ((Properties)e.PropertyEnum.Property.Id)
            {
                case Properties.BaseMaterial:
                    // The new material is read from the grid entry itself, so the list shows that
                    // material's specifications.
                    PopulateBaseSpecList((BaseMaterialLookupValue)e.PropertyEnum.Property.Value.GetValue());
                    // The previous specification belongs to the old material's list, so it is
                    // reset to lookup ID 0. When the setter raises PropertyChanged, the reset is
                    // recorded like an edit and Save sends it.
                    SurfDesign.BaseSpecification = Lookups.BaseSpecificationLookup.GetByID(0);
                    break;
                case Properties.SubbaseMaterial:
                    PopulateSubBaseSpecList((SubBaseMaterialLookupValue)e.PropertyEnum.Property.Value.GetValue());
                    // Same reset for the subbase specification after a subbase material change.
                    SurfDesign.SubBaseSpecification = Lookups.SubBaseSpecificationLookup.GetByID(0);
                    break;
                case Properties.SubgradeSoilSys:
                    PopulateSubgradeGroupClassList((SubgradeSoilSystemLookupValue)e.PropertyEnum.Property.Value.GetValue());
                    // Same reset for the group class after a soil system change.
                    SurfDesign.SubgradeGroupClass = Lookups.SubgradeGroupClassificationLookup.GetByID(0);
                    break;
            }

        }

        /// <summary>
        /// Builds a parameter list of alternating names and values: the segment IDs first, then one
        /// pair for each recorded field. It runs the update procedure and then forgets the recorded
        /// edits.
        /// </summary>
        public override bool Save()
        {
            var parameters = new List<object>();

            // Every row's integer ID column is collected, so the update covers every segment in
            // the current selection.
            var idString = SharedUtils.CreateXmlIDString(((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");

            // Each parameter name is followed directly by its value; the pairs must stay adjacent.
            parameters.Add("@IDs");
            parameters.Add(idString);

            // Each check looks for the plain field name. The grid edits the ...String variants of
            // some fields, so these checks match only the names that SurfaceDesign reports in
            // PropertyChanged.
            if (_ChangedProperties.Contains("SurfaceSpecificationNotes"))
            {
                parameters.Add("@SurfaceSpecificationNotes");
                parameters.Add(_SurfDesign.SurfaceSpecificationNotes);
            }

            if (_ChangedProperties.Contains("BaseMaterial"))
            {
                parameters.Add("@BaseMaterial");
                // Lookup-valued fields send their ID. Plain numbers and strings, such as the
                // thickness below, are sent as they are.
                parameters.Add(_SurfDesign.BaseMaterial.ID);
            }

            if (_ChangedProperties.Contains("SurfaceThickness"))
            {
                parameters.Add("@SurfaceThickness");
                // The parameters follow the order of these checks, not the order of editing. For
                // example, editing BaseThickness to 6 and then BaseMaterial yields "@IDs", the ID
                // string, "@BaseMaterial" with its ID, then "@BaseThickness" with 6.
                parameters.Add(_SurfDesign.SurfaceThickness);
            }

            if (_ChangedProperties.Contains("BaseSpecificationNotes"))
            {
                parameters.Add("@BaseSpecificationNotes");
                parameters.Add(_SurfDesign.BaseSpecificationNotes);
            }

            if (_ChangedProperties.Contains("BaseThickness"))
            {
                parameters.Add("@BaseThickness");
                parameters.Add(_SurfDesign.BaseThickness);
            }

            if (_ChangedProperties.Contains("SubBaseMaterial"))
            {
                parameters.Add("@SubBaseMaterial");
                parameters.Add(_SurfDesign.SubBaseMaterial.ID);
            }

            if (_ChangedProperties.Contains("SubBaseSpecificationNotes"))
            {
                parameters.Add("@SubBaseSpecificationNotes");
                parameters.Add(_SurfDesign.SubBaseSpecificationNotes);
            }

            if (_ChangedProperties.Contains("SubBaseThickness"))
            {
                parameters.Add("@SubBaseThickness");
                parameters.Add(_SurfDesign.SubBaseThickness);
            }

            if (_ChangedProperties.Contains("SurfaceSpecification"))
            {
                parameters.Add("@SurfaceSpecification");
                parameters.Add(_SurfDesign.SurfaceSpecification.ID);
            }

            if (_ChangedProperties.Contains("WearingACType"))
            {
                parameters.Add("@WearingACType");
                parameters.Add(_SurfDesign.WearingACType.ID);
            }

            if (_ChangedProperties.Contains("IntermediateSpecification"))
            {
                parameters.Add("@IntermediateSpecification");
                parameters.Add(_SurfDesign.IntermediateSpecification.ID);
            }

            if (_ChangedProperties.Contains("IntermediateThickness"))
            {
                parameters.Add("@IntermediateThickness");
                parameters.Add(_SurfDesign.IntermediateThickness);
            }

            if (_ChangedProperties.Contains("IntermediateACType"))
            {
                parameters.Add("@IntermediateACType");
                parameters.Add(_SurfDesign.IntermediateACType.ID);
            }

            if (_ChangedProperties.Contains("LevelingSpecification"))
            {
                parameters.Add("@LevelingSpecification");
                parameters.Add(_SurfDesign.LevelingSpecification.ID);
            }

            if (_ChangedProperties.Contains("LevelingThickness"))
            {
                parameters.Add("@LevelingThickness");
                parameters.Add(_SurfDesign.LevelingThickness);
            }

            if (_ChangedProperties.Contains("LevelingACType"))
            {
                parameters.Add("@LevelingACType");
                parameters.Add(_SurfDesign.LevelingACType.ID);
            }

            if (_ChangedProperties.Contains("BaseSpecification"))
            {
                parameters.Add("@BaseSpecification");
                parameters.Add(_SurfDesign.BaseSpecification.ID);
            }

            if (_ChangedProperties.Contains("BaseTreatment"))
            {
                parameters.Add("@BaseTreatment");
                parameters.Add(_SurfDesign.BaseTreatment.ID);
            }

            if (_ChangedProperties.Contains("SubBaseSpecification"))
            {
                parameters.Add("@SubBaseSpecification");
                parameters.Add(_SurfDesign.SubBaseSpecification.ID);
            }

            if (_ChangedProperties.Contains("SubBaseTreatment"))
            {
                parameters.Add("@SubBaseTreatment");
                parameters.Add(_SurfDesign.SubBaseTreatment.ID);
            }

            if (_ChangedProperties.Contains("SubgradeSoilSystem"))
            {
                parameters.Add("@SubgradeSoilSystem");
                parameters.Add(_SurfDesign.SubgradeSoilSystem.ID);
            }

            if (_ChangedProperties.Contains("SubgradeGroupClass"))
            {
                parameters.Add("@SubgradeGroupClass");
                parameters.Add(_SurfDesign.SubgradeGroupClass.ID);
            }

            if (_ChangedProperties.Contains("SubgradeTreatment"))
            {
                parameters.Add("@SubgradeTreatment");
                parameters.Add(_SurfDesign.SubgradeTreatment.ID);
            }

            if (_ChangedProperties.Contains("TotalStructuralNo"))
            {
                parameters.Add("@TotalStructuralNo");
                parameters.Add(_SurfDesign.TotalStructuralNo);
            }

            if (_ChangedProperties.Contains("ESAL"))
            {
                parameters.Add("@ESAL");
                parameters.Add(_SurfDesign.ESAL);
            }

            if (_ChangedProperties.Contains("SurfaceGeotextile"))
            {
                parameters.Add("@SurfaceGeotextile");
                parameters.Add(_SurfDesign.SurfaceGeotextile);
            }

            if (_ChangedProperties.Contains("BaseGeotextile"))
            {
                parameters.Add("@BaseGeotextile");
                parameters.Add(_SurfDesign.BaseGeotextile);
            }

            if (_ChangedProperties.Contains("SubBaseGeotextile"))
            {
                parameters.Add("@SubBaseGeotextile");
                parameters.Add(_SurfDesign.SubBaseGeotextile);
            }

            // If this call throws, the reset below is skipped, so the recorded edits stay and a
            // later Save sends them again.
            Save("dbo.ROAD_MultiEditUpdate_Design", parameters.ToArray());

            // A new empty list means the next preload refreshes every field from the database, and
            // the next Save sends only new edits.
            _ChangedProperties = new List<string>();
            // Returns true whenever the update call returns without throwing.
            return true;
        }

        /// <summary>
        /// Collects every reason that blocks editing, one per line, and allows editing only when
        /// none applies. With both problems present, the message holds two lines joined by "\n" and
        /// the result is false.
        /// </summary>
        public override bool CanEdit(out string message)
        {
            message = "";

            // A mixed selection is blocked because the grid layout and subtype come from a single
            // surface subtype.
            if (HasMultipleSurfaces)
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }

                message += "The current selection of segments has multiple surface types which prevents updating Surface Design.";
            }

            // An undefined subtype is blocked as well; the message asks for a surface type to be
            // defined first.
            if (SurfaceSubType == SurfaceSubtype.UndefinedValue)
            {
                if (message.Length > 0)
                {
                    message += "\n";
                }

                message += "You must define a Surface Type for the selected segments before editing Surface Design.";
            }

            // An empty message means no check failed.
            return message.Length <= 0;
        }
    }
}
