/*
 * Edits several framework classifications of many road segments at once: legal system, function
 * class, highway system, governmental owner, and the rural/urban designation of each side. The
 * panel itself is the object bound to the property grid, and each property setter records its name
 * in a change list when it takes a new value. PreloadMultiEditValues fills each field the user has
 * not changed from the loaded rows, but only when all rows agree. Save sends only the changed
 * fields and then clears the list, so that list is the state linking setters, preload and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VisualHint.SmartPropertyGrid;
using RuralUrbanDesignationLookupValue = DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookupValue;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// Multi-edit panel for the framework fields of every selected segment. Each field is sent to
    /// the update procedure only if the user set it since the last save, so fields left alone keep
    /// their per-segment values.
    /// </summary>
    internal class Framework : MultiEditBase
    {
        #region Variables

        /// <summary>
        /// Holds the DataView from the select procedure; preload and Save both read their rows from
        /// it.
        /// </summary>
        private BindingSource _BindingSource = new BindingSource();
        private GovOwner _GovernmentOwner;
        private LegalSystemLookupValue _LegalSystem;
        private NFCLookupValue _NFC;
        private NHSLookupValue _NHS;
        private RuralUrbanDesignationLookupValue _RU_L;
        private RuralUrbanDesignationLookupValue _RU_R;
        /// <summary>
        /// Names of properties the user has set since the last save, each listed at most once.
        /// Preload skips these fields, and Save sends only these.
        /// </summary>
        private List<string> _ChangedProperties = new List<string>();

        #endregion


        #region Properties

        public GovOwner GovernmentOwner
        {
            get => _GovernmentOwner;
            // A setter acts only on a different value: it stores the value, raises the
            // notification and adds the name once. Setting the same value again neither notifies
            // nor adds a duplicate name.
            set
            {
                if (_GovernmentOwner != value)
                {
                    _GovernmentOwner = value;
                    OnPropertyChanged("GovernmentOwner");
                    if (!_ChangedProperties.Contains("GovernmentOwner"))
                    {
                        _ChangedProperties.Add("GovernmentOwner");
                    }
                }
            }
        }

        [Editor(typeof(LegalSystemLookupListBoxEditor), typeof(UITypeEditor))]
        public LegalSystemLookupValue LegalSystem
        {
            get => _LegalSystem;
            set
            {
                if (_LegalSystem != value)
                {
                    _LegalSystem = value;
                    OnPropertyChanged("LegalSystem");
                    if (!_ChangedProperties.Contains("LegalSystem"))
                    {
                        _ChangedProperties.Add("LegalSystem");
                    }
                }
            }
        }

        [Editor(typeof(NFCLookupListBoxEditor), typeof(UITypeEditor))]
        public NFCLookupValue NFC
        {
            get => _NFC;
            set
            {
                if (_NFC != value)
                {
                    _NFC = value;
                    OnPropertyChanged("NFC");
                    if (!_ChangedProperties.Contains("NFC"))
                    {
                        _ChangedProperties.Add("NFC");
                    }
                }
            }
        }

        [Editor(typeof(NHSLookupListBoxEditor), typeof(UITypeEditor))]
        public NHSLookupValue NHS
        {
            get => _NHS;
            set
            {
                if (_NHS != value)
                {
                    _NHS = value;
                    OnPropertyChanged("NHS");
                    if (!_ChangedProperties.Contains("NHS"))
                    {
                        _ChangedProperties.Add("NHS");
                    }
                }
            }
        }

        /// <summary>
        /// Left and right sides share a lookup type and editor but are tracked under separate
        /// names, so changing one side leaves the other out of the save.
        /// </summary>
        [Editor(typeof(RuralUrbanDesignationLookupListBoxEditor), typeof(UITypeEditor))]
        public RuralUrbanDesignationLookupValue RU_L
        {
            get => _RU_L;
            set
            {
                if (_RU_L != value)
                {
                    _RU_L = value;
                    OnPropertyChanged("RU_L");
                    if (!_ChangedProperties.Contains("RU_L"))
                    {
                        _ChangedProperties.Add("RU_L");
                    }
                }
            }
        }

        [Editor(typeof(RuralUrbanDesignationLookupListBoxEditor), typeof(UITypeEditor))]
        public RuralUrbanDesignationLookupValue RU_R
        {
            get => _RU_R;
            set
            {
                if (_RU_R != value)
                {
                    _RU_R = value;
                    OnPropertyChanged("RU_R");
                    if (!_ChangedProperties.Contains("RU_R"))
                    {
                        _ChangedProperties.Add("RU_R");
                    }
                }
            }
        }

        #endregion


        #region Constructors

        internal Framework()
        {
        }

        #endregion


        #region Methods

        protected override void BindPropertyGridForEditing()
        {
            // Every row uses property ID 0, because this panel handles no button clicks. The grid
            // reads and writes the named properties of this object, so grid edits pass through the
            // change-tracking setters.
            var cat = PropertyGrid.AppendRootCategory(0, "Framework");
            // The function class, legal system and highway system rows are given their lookup
            // entries as the values the grid displays. The owner and rural/urban rows rely on
            // their property types and editor attributes instead.
            PropertyGrid.AppendProperty(cat, 0, "Function Class", this, "NFC", "The National Function Classification for the road segments.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.NFCLookup.ToArray()));
            PropertyGrid.AppendProperty(cat, 0, "Legal System", this, "LegalSystem", "The Legal Designation for the road segments.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.LegalSystemLookup.ToArray()));
            PropertyGrid.AppendProperty(cat, 0, "Govt. Owner", this, "GovernmentOwner", "The type of governmental ownership for the road segments.");
            PropertyGrid.AppendProperty(cat, 0, "National Hwy System", this, "NHS", "The National Highway System classification for the road segments.", new PropertyValueDisplayedAsAttribute(false, OM.Lookups.NHSLookup.ToArray()));
            PropertyGrid.AppendProperty(cat, 0, "Rural/Urban L", this, "RU_L", "The Rural/Urban Designation for the Left side of the road segments.");
            PropertyGrid.AppendProperty(cat, 0, "Rural/Urban R", this, "RU_R", "The Rural/Urban Designation for the Right side of the road segments.");
        }

        protected override BindingSource LoadBindingSource()
        {
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Framework");
            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // The raw code columns are hidden from the grid view, but preload still reads them
            // from the data.
            dataGridView.Columns["LegalSystemCode"].Visible = false;
            dataGridView.Columns["NFCCode"].Visible = false;
            dataGridView.Columns["NHSCode"].Visible = false;
            dataGridView.Columns["RU_LCode"].Visible = false;
            dataGridView.Columns["RU_RCode"].Visible = false;
            dataGridView.Columns["GovOwnerCode"].Visible = false;
        }

        public override void PreloadMultiEditValues()
        {
            var view = (DataView)_BindingSource.DataSource;
            // Each code cell must parse as a byte. A null cell becomes an empty string and makes
            // the parse throw.
            var bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["LegalSystemCode"].ToString())).Distinct().ToList();
            // Preload writes the backing fields rather than the setters, so prefilled values raise
            // no notification and are not recorded as changes. A field the user changed is never
            // overwritten. For example, codes 3, 3 give lookup entry 3, while codes 3, 4 leave the
            // field as it was.
            if (!_ChangedProperties.Contains("LegalSystem"))
            {
                if (bytes.Count == 1) _LegalSystem = OM.Lookups.LegalSystemLookup.GetByID(bytes[0]);
            }

            if (!_ChangedProperties.Contains("NFC"))
            {
                bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["NFCCode"].ToString())).Distinct().ToList();
                if (bytes.Count == 1) _NFC = SharedLookups.NFCLookup.GetByID(bytes[0]);
            }

            if (!_ChangedProperties.Contains("NHS"))
            {
                bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["NHSCode"].ToString())).Distinct().ToList();
                if (bytes.Count == 1) _NHS = OM.Lookups.NHSLookup.GetByID(bytes[0]);
            }

            if (!_ChangedProperties.Contains("RU_L"))
            {
                bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["RU_LCode"].ToString())).Distinct().ToList();
                if (bytes.Count == 1) _RU_L = SharedLookups.RuralUrbanDesignationLookup.GetByID(bytes[0]);
            }

            if (!_ChangedProperties.Contains("RU_R"))
            {
                bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["RU_RCode"].ToString())).Distinct().ToList();
                if (bytes.Count == 1) _RU_R = SharedLookups.RuralUrbanDesignationLookup.GetByID(bytes[0]);
            }

            if (!_ChangedProperties.Contains("GovernmentOwner"))
            {
                bytes = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["GovOwnerCode"].ToString())).Distinct().ToList();
                // The owner is cast directly from its code, without a lookup table.
                if (bytes.Count == 1) _GovernmentOwner = (GovOwner)bytes[0];
            }
        }

        public override bool Save()
        {
            if (!DataChanged) return false;

            var parameters = new List<object>();
            // Every loaded segment ID goes into one XML string, so each changed field is written
            // to all of them.
            var ids = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList();
            var idString = SharedUtils.CreateXmlIDString(ids, "Segments", "SegmentID");

            parameters.Add("@IDs");
            parameters.Add(idString);


            // Only fields in the change list are added. For example, if only NFC was set, the call
            // receives @IDs and @NFC with the chosen lookup's ID, and the other columns are not
            // passed.
            if (_ChangedProperties.Contains("LegalSystem"))
            {
                parameters.Add("@LegalSystem");
                parameters.Add(_LegalSystem.ID);
            }

            if (_ChangedProperties.Contains("NFC"))
            {
                parameters.Add("@NFC");
                parameters.Add(_NFC.ID);
            }

            if (_ChangedProperties.Contains("NHS"))
            {
                parameters.Add("@NHS");
                parameters.Add(_NHS.ID);
            }

            if (_ChangedProperties.Contains("RU_L"))
            {
                parameters.Add("@RU_L");
                parameters.Add(_RU_L.ID);
            }

            if (_ChangedProperties.Contains("RU_R"))
            {
                parameters.Add("@RU_R");
                parameters.Add(_RU_R.ID);
            }

            if (_ChangedProperties.Contains("GovernmentOwner"))
            {
                parameters.Add("@GovernmentOwner");
                // The owner value itself is passed here, not a lookup ID.
                parameters.Add(_GovernmentOwner);
            }

            Save("dbo.ROAD_MultiEditUpdate_Framework", parameters.ToArray());
            // Clearing the list lets the next preload refresh every field from the rows and keeps
            // the next save from resending these fields.
            _ChangedProperties = new List<string>();
            return true;
        }

        #endregion
    }
}
