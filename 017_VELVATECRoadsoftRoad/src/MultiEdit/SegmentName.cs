/*
 * Changes the default alias, the segment name, shared by every segment in a multi-edit selection.
 * LoadBindingSource reads two tables in one call: the segments with their current default alias,
 * and the aliases offered for the selection. The grid shows only the default alias's full name
 * with a button. Clicking it runs ChangeAlias, which opens SegmentNameForm with the alias list and
 * the segment IDs and makes the alias the user marks as default the new _DefaultAlias. Save then
 * writes that alias's parts to every selected segment, but only when DataChanged is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Common.DB.DALUtils;
// ReSharper disable PossiblyImpureMethodCallOnReadonlyVariable
// ReSharper disable ConvertIfStatementToReturnStatement

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    internal class SegmentName : MultiEditBase
    {
        private enum Properties
        {
            Root,
            ChangeSegmentName,
        }
        
        /// <summary>
        /// Read-only view of the second result table, the aliases available to the selection;
        /// AliasList is built from it.
        /// </summary>
        private DataView _AliasListDataView;

        private int _CurrentPRNo;
        private readonly BindingSource _BindingSource = new BindingSource();
        private Alias _DefaultAlias;

        public SegmentName()
        {
            // Placeholder shown when the selected segments do not share one full name;
            // LoadBindingSource replaces it when they do.
            _DefaultAlias =new Alias(0, string.Empty, string.Empty, string.Empty, string.Empty, "[Multiple Values]", false, false);
        }
        
        /// <summary>
        /// Builds new Alias objects from the alias table on every read, so default marks set on one
        /// returned list never touch another.
        /// </summary>
        public List<Alias> AliasList
        {
            get
            {
                var list = new List<Alias>();
                foreach (DataRow r in _AliasListDataView.ToTable().Rows)
                {
                    list.Add(new Alias(0, r["PDir"].ToString(),r["SDir"].ToString(),r["Name"].ToString(),r["Type"].ToString(),r["FullName"].ToString(), false, (bool)r["UserDefined"]));
                }

                return list;
            }
        }

        public int CurrentPRNo
        {
            get { return _CurrentPRNo; }
            set
            {
                // Stores the value only when it differs; nothing else reacts to the change.
                if (value != _CurrentPRNo)
                {
                    _CurrentPRNo = value;
                }
            }
        }

        public Alias DefaultAlias
        {
            get { return _DefaultAlias; }
            set
            {
                _DefaultAlias = value;
                OnPropertyChanged("DefaultAlias");
            }
        }

        protected override void BindPropertyGridEvents()
        {
            base.BindPropertyGridEvents();
            PropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
        }

        protected override void BindPropertyGridForEditing()
        {
            // Cleared first because ChangeAlias calls this again after replacing _DefaultAlias;
            // the grid entry is bound to that object, so a new alias needs a fresh entry.
            PropertyGrid.Clear();

            var rootProp = PropertyGrid.AppendRootCategory((int)Properties.Root, "Segment Alias");
            // The entry shows _DefaultAlias.FullName with the registered "button" feel, whose
            // click is handled in _PropertyGrid_PropertyButtonClicked.
            PropertyGrid.AppendProperty(rootProp,
                (int) Properties.ChangeSegmentName, "Segment Name", _DefaultAlias, "FullName",
                "The default name for the the currently selected road segments. Click the button to change the default name for all the selected segments.").Property.Feel = PropertyGrid.GetRegisteredFeel("button");

        }

        private void ChangeAlias()
        {
            // Marks one alias as default for the form. An empty current full name picks the first
            // alias. Otherwise the alias with the same full name is picked, or the first one when
            // none matches, as with the "[Multiple Values]" placeholder. The first alias is
            // indexed directly, so the alias table needs at least one row here.
            var aliasList = AliasList;
            if (string.IsNullOrEmpty(DefaultAlias.FullName))
            {
                aliasList[0].IsDefault = true;
            }
            else
            {
                var updatedDefault = aliasList.FirstOrDefault(a => a.FullName == DefaultAlias.FullName);
                if (updatedDefault != null)
                {
                    updatedDefault.IsDefault = true;
                }
                else
                {
                    aliasList[0].IsDefault = true;
                }   
            }
           
            var existingIDList = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList();
            List<Alias> list = SegmentNameForm.Show(aliasList, existingIDList, null);
            // A null result leaves the current alias unchanged.
            if (list == null)
            {
                return;
            }

            Alias alias = list.FirstOrDefault(a => a.IsDefault);

            // Without an alias marked as default in the returned list, the current default is
            // kept.
            if (alias == null)
            {
                return;
            }

            // Goes through the property setter so OnPropertyChanged is raised; the grid is then
            // rebuilt to show the new name.
            DefaultAlias = alias;

            BindPropertyGridForEditing();
        }

        /// <summary>
        /// Returns a BindingSource object that is the datasource for this control
        /// </summary>
        protected override BindingSource LoadBindingSource()
        {
            // Table 0 holds one row per selected segment with its default alias and table 1 the
            // alias list; both views are set read-only.
            using (var ds = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditSelect_Alias", (byte)2, "@SessionID", SessionID))
            {
                _BindingSource.DataSource = new DataView(ds.Tables[0]);
              
                ((DataView)_BindingSource.DataSource).AllowDelete = false;
                ((DataView)_BindingSource.DataSource).AllowEdit = false;
                ((DataView)_BindingSource.DataSource).AllowNew = false;
      
                _AliasListDataView = new DataView(ds.Tables[1]);
                _AliasListDataView.AllowDelete = false;
                _AliasListDataView.AllowEdit = false;
                _AliasListDataView.AllowNew = false;
            }

            var dv = (DataView)_BindingSource.DataSource;
            // The first row becomes the default only when all rows share one full name; e.g. three
            // segments with the same name give one distinct name, while an empty result gives zero
            // and keeps the placeholder.
            if (dv.ToTable().AsEnumerable().Select(r => r["FullName"].ToString()).Distinct().ToList().Count == 1)
            {
                var row = dv.Table.Rows[0];
                _DefaultAlias = new Alias(0,row["PDir"].ToString(),row["SDir"].ToString(),row["Name"].ToString(),row["Type"].ToString(),row["FullName"].ToString(),true,(bool)row["UserDefined"]);
            }

            return _BindingSource;
        }

        public override void PopulateSegmentsView(DataGridView dataGridView)
        {
            base.PopulateSegmentsView(dataGridView);

            // The alias parts are hidden, leaving only the full name, relabeled as the default
            // alias.
            dataGridView.Columns["PDir"].Visible = false;
            dataGridView.Columns["Name"].Visible = false;
            dataGridView.Columns["Type"].Visible = false;
            dataGridView.Columns["SDir"].Visible = false;
            dataGridView.Columns["UserDefined"].Visible = false;

            dataGridView.Columns["FullName"].HeaderText = "Default Alias";
        }

        public override void PreloadMultiEditValues()
        {
           // no preloading needed
        }

        /// <summary>
        /// Save any changes back to the database
        /// </summary>
        /// <returns>True if changes were saved, False if nothing changed</returns>
        public override bool Save()
        {
            // Nothing is written unless DataChanged is set, and false tells the caller no save
            // happened.
            if (!DataChanged) return false;

            string ids = ((DataView) _BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int) r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");
            // Every selected segment receives the same prefix, name, type, suffix and full name.
            object[] args = {"@IDs", ids, "@PDir", _DefaultAlias.DirectionPrefix, "@Name", _DefaultAlias.Name, "@Type", _DefaultAlias.Type, "@SDir", _DefaultAlias.DirectionSuffix, "@FullName", _DefaultAlias.FullName};
            Save("dbo.ROAD_MultiEditUpdate_Alias", args);
            
             return true;
        }

        public override void UnBindPropertyGridEvents()
        {
            base.UnBindPropertyGridEvents();
            PropertyGrid.PropertyButtonClicked -= _PropertyGrid_PropertyButtonClicked;

        }

        #region Event Handlers
        
        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            // Exceptions from the alias form or the rebinding are caught and shown here, so they
            // do not escape the grid's event.
            try
            {
                if (e.PropertyEnum.Property.Id == (int) Properties.ChangeSegmentName)
                {
                    ChangeAlias();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        #endregion Event Handlers
    }
}
