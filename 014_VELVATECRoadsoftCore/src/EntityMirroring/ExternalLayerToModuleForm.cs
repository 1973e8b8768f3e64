/*
 * Shows a dialog that maps the fields of an external map layer onto the properties of a Roadsoft
 * module entity type, previews the converted rows and then imports them. The static Import builds
 * the view model, shows the form without blocking, and after it closes makes the built-in layer
 * visible and active. For sidewalks it also offers a second dialog listing rows with PRNo -1,
 * where each can be re-referenced to a road or deleted. Inside the form, binding waits for Shown,
 * and picking a source layer rebuilds the pairing data. Preview checks the mappings and builds
 * results on a background runner, and Import runs the view model's import command.
 * ToggleEnabledControls holds the shared dirty/previewed state that decides which buttons and the
 * preview grid are live.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using LorlaRel.RENNORIX;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Form with the field pairing control on the left and the preview grid on the right; its
    /// constructor is private, so instances come only from Import.
    /// </summary>
    public class ExternalLayerToModuleForm : RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// View model holding the entity type, the source layer options and selection, the
        /// properties, external fields, entry table and commands; every button hands its real work
        /// to it.
        /// </summary>
        private readonly ExternalLayerToModuleViewModel _Configuration;
        /// <summary>
        /// Created lazily by the FieldPairingControl property, which also wires its custom field
        /// events, so read it through that property.
        /// </summary>
        private FieldPairingGridControl _FieldPairingControl;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanelMain;
        private Label _LabelExternalLayers;
        private ComboBox _ExternalLayerComboBox;
        private Panel _DividerPanel1;
        private Button _EditCustomFieldsButton;
        private Panel _DividerPanel2;
        private TableLayoutPanel _TableLayoutPanelFields;
        private Button _RemoveMappingButton;
        private Button _PreviewDataButton;
        private TableLayoutPanel _TableLayoutPanelPreview;
        private Button _CancelButton;
        private Button _ImportButton;
        private DataGridView _EntryDataGridView;
        private Label _PropertyLabel;
        private Label label1;

        #endregion Fields

        #region Methods

        // Public Methods

        public static void Import<T>(ViewManager viewManager, Image image, DALRINOR.Entity.Storage.DBSet<T> omDBSet, IEnumerable<RSMapLayer> externalLayers, RoadsoftModuleType moduleType, BuiltinMapLayer builtinMapLayer) where T : IEntityModel, IDatabaseEntity, new()
        {
            // Nothing is shown when the intersection layer cannot be loaded.
            if (!CoreUtils.LoadIntersectionLayer(viewManager))
                return;

            // The external layers are copied into a new list wrapped in a BindingList so the combo
            // box binding can work against it.
            ExternalLayerToModuleViewModel config = new ExternalLayerToModuleViewModel(typeof(T), new BindingList<RSMapLayer>(new List<RSMapLayer>(externalLayers)), builtinMapLayer, omDBSet, moduleType, viewManager);
            ExternalLayerToModuleForm fform = new ExternalLayerToModuleForm(config);
            // The image must be a Bitmap, since the icon is made from its GDI icon handle.
            Icon icon = Icon.FromHandle((image as Bitmap).GetHicon());
            fform.Icon = icon;
            // Runs after every close, whether by Cancel or after a finished import.
            fform.Closed += (obj, args) =>
            {
                try
                {
                    //Make sure the parent form is active
                    viewManager.HostingForm.Activate();
                    //Close and dispose the field pairing form
                    if(!fform.IsDisposed)
                        fform.Dispose();

                    //Make sure our new layer is visible!
                    if (!builtinMapLayer.Visible)
                        builtinMapLayer.Visible = true;

                    //Make sure the current layer is our layer
                    if(viewManager.CurrentView.ActiveLayer != builtinMapLayer)
                    {
						// The layer is added only when the current view holds none of its type, so
						// it is never added twice.
						if(viewManager.CurrentView.MapLayers[builtinMapLayer.RSLayerType] == null)
							viewManager.CurrentView.AddMapLayer(builtinMapLayer);
                        viewManager.CurrentView.ActiveLayer = builtinMapLayer;
                    }
                    // Redraws the active layer so newly imported shapes appear.
                    viewManager.CurrentView.ActiveLayer.Update();

                    // Handle Sidewalk specific unattatched validation and fix
                    if (builtinMapLayer.RSLayerType == RoadsoftLayerType.Sidewalk && config.SourceLayer != null)
                    {
                        // Hides the external source layer so only the imported sidewalk layer
                        // stays shown.
                        config.SourceLayer.Visible = false;
                        DRAROVEL_Shape localShape = ((DRAROVEL_LayerVector)builtinMapLayer).CreateShape(DRAROVEL_ShapeType.Arc);
                        builtinMapLayer.AddOrEditShape(localShape, (int)localShape.Uid, "");
                        builtinMapLayer.DeleteShape((int)localShape.Uid, true); // HACK: Tatuk is not updating the TGISGRID underneath the vector layer without adding and removing a shape

                        // Queries the Sidewalk rows with PRNo -1, which the dialog below titles as
                        // sidewalks without road references.
                        DataTable noReferenceTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM [dbo].[Sidewalk] WHERE [PRNo] = -1");
                        // The second dialog opens only if at least one such row exists.
                        if (noReferenceTable.Rows.Count > 0)
                        {
                            Form unrefForm = new Form();
                            unrefForm.Size = new Size(750, 500);
                            unrefForm.Text = "Sidewalks without Road References";

                            // Two by two layout: the grid spans row 0 across both columns, with
                            // Edit and Delete in row 1.
                            TableLayoutPanel tableLayoutPanelExtra = new TableLayoutPanel();
                            tableLayoutPanelExtra.RowCount = 2;
                            tableLayoutPanelExtra.ColumnCount = 2;
                            tableLayoutPanelExtra.Dock = DockStyle.Fill;
                            tableLayoutPanelExtra.ColumnStyles.Insert(0, new ColumnStyle(SizeType.Percent, 100));
                            tableLayoutPanelExtra.RowStyles.Insert(0, new RowStyle(SizeType.Percent, 100));
                            tableLayoutPanelExtra.RowStyles.Insert(1, new RowStyle(SizeType.AutoSize));
                            DataGridView unrefDataGrid = new DataGridView();
                            unrefDataGrid.ReadOnly = true;
                            unrefDataGrid.AllowUserToAddRows = false;
                            unrefDataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                            unrefDataGrid.AutoGenerateColumns = true;
                            unrefDataGrid.Dock = DockStyle.Fill;
                            unrefDataGrid.DataSource = noReferenceTable;
                            // Selecting a row selects and zooms to the shape with that ID on the
                            // active layer. If the selection empties while rows remain, the first
                            // row is reselected, so Edit and Delete still find a SelectedRows[0].
                            unrefDataGrid.SelectionChanged += (sender, e) =>
                            {
                                if (unrefDataGrid.SelectedRows.Count > 0)
                                {
                                    viewManager.CurrentView.ActiveLayer.SelectShape(((int)unrefDataGrid.SelectedRows[0].Cells["ID"].Value), true);
                                    viewManager.CurrentView.ZoomToSelection();
                                }
                                else if(unrefDataGrid.Rows.Count > 0)
                                {
                                    unrefDataGrid.Rows[0].Selected = true;
                                }
                                return;
                            };
                            // Closing with rows left asks first. Yes deletes every listed shape,
                            // and No cancels the close. Once all rows are handled, the window
                            // closes without asking.
                            unrefForm.FormClosing += (sender, e) =>
                            {
                                if (unrefDataGrid.Rows.Count > 0)
                                {
                                    var res = MessageBox.Show(unrefForm, "Closing window will delete all sidewalks without a reference to a road. Continue?", "Delete All Unreference Sidewalks", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (res == DialogResult.Yes)
                                    {
                                        foreach (DataGridViewRow row in unrefDataGrid.Rows)
                                        {
                                            viewManager.CurrentView.ActiveLayer.DeleteShape((int)row.Cells["ID"].Value, true);
                                        }
                                    }
                                    else {
                                        e.Cancel = true;
                                    }
                                }
                            };

                            Button editBtn = new Button();
                            editBtn.Text = "Edit";
                            editBtn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                            editBtn.AutoSize = true;
                            editBtn.Visible = true;
                            editBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                            editBtn.Click += (sender, e) =>
                            {
                                // Turns the grid's ID into the layer UID to fetch the sidewalk
                                // arc.
                                DRAROVEL_ShapeArc unrefSidewalk = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)builtinMapLayer.DRAROVELLayer).GetShape(builtinMapLayer.GetUIDForID(unrefDataGrid.SelectedRows[0].Cells["ID"].Value.ToString()));

                                // Find neariest Road (FrameworkSegment) and Calculate data
                                MapPointEdit.InitializeSearchIncrements(viewManager.CurrentView.ActiveLayer.GetUnits());
                                // Loads and opens its own road layer instance instead of taking
                                // one from the view.
                                BuiltinMapLayer roadLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                                roadLayer.OpenLayer();
                                // The first road arc returned by GetIntersectingShapes (with 50
                                // and "FWSegID") becomes the sidewalk's road; its UID is mapped
                                // back to an ID to load the segment.
                                DRAROVEL_ShapeArc road = (DRAROVEL_ShapeArc)(roadLayer.GetIntersectingShapes(unrefSidewalk, 50, "FWSegID").First().Key);
                                FWSegment road121 = new FWSegment(roadLayer.GetIDForUID((int)road.Uid));

                                // Find BMP/EMP
                                int retPCS = 0;
                                int retSCS = 0;
                                double retDist = 0;
                                // Both calls share the out values, so retPCS and the others keep
                                // what the end-point call left, and that retPCS becomes
                                // OffsetPosition.
                                var distToStart = road.GetDistanceOnLine(unrefSidewalk.GetFirstPoint(), ref retPCS, ref retSCS, ref retDist);
                                var distToEnd = road.GetDistanceOnLine(unrefSidewalk.GetLastPoint(), ref retPCS, ref retSCS, ref retDist);

                                // Calculate LineSingleLinkReference
                                var reference = new LineSingleLinkReference
                                {
                                    LayerTypeID = builtinMapLayer.ID,
                                    LinkID = road121.ID,
                                    BMP = (double)road121.BMP + builtinMapLayer.GetUnits().ToUnits(TatukUtils.UnitsMiles, ((distToStart < distToEnd) ? distToStart : distToEnd)),
                                    EMP = (double)road121.BMP + builtinMapLayer.GetUnits().ToUnits(TatukUtils.UnitsMiles, ((distToStart < distToEnd) ? distToEnd : distToStart)),
                                    RefPointID = road121.BPT,
                                    Network = RoadsoftNetwork.Road,
                                    OffsetPosition = (short)retPCS,
                                    CorridorID = road121.PRNo,
                                    CalculatedLength = unrefSidewalk.Length()
                                };

                                // Edit settings for a sidewalk map layer with a single linear
                                // reference under this module's name.
                                var mapPointConfig = MapPointEdit.MapPointEditConfiguration.Configuration(new MapShapeLayerAttribute(typeof(SidewalkModel.SidewalkMapLayer)), LinearReferenceType.Single, moduleType.Name, true);
                                var result = LineAddEditForm.EditLine(viewManager, builtinMapLayer.RSLayerType, null, unrefSidewalk, reference, mapPointConfig);
                                // A non-null result means the edit was accepted: the row is
                                // dropped, the layer is saved, and the dialog closes when the list
                                // is empty.
                                if (result != null)
                                {
                                    unrefDataGrid.Rows.RemoveAt((unrefDataGrid.SelectedRows[0].Index));
                                    builtinMapLayer.SaveAll();
                                    if (unrefDataGrid.Rows.Count == 0)
                                        unrefForm.Close();
                                }
                            };

                            Button delBtn = new Button();
                            delBtn.Text = "Delete";
                            delBtn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                            delBtn.AutoSize = true;
                            delBtn.Visible = true;
                            delBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                            delBtn.Click += (sender, e) =>
                            {
                                // Deletes the selected shape and its row right away, with no
                                // confirmation, closing the dialog once the list is empty.
                                viewManager.CurrentView.ActiveLayer.DeleteShape(((int)unrefDataGrid.SelectedRows[0].Cells["ID"].Value), true);

                                unrefDataGrid.Rows.RemoveAt((unrefDataGrid.SelectedRows[0].Index));
                                if (unrefDataGrid.Rows.Count == 0)
                                    unrefForm.Close();
                            };

                            tableLayoutPanelExtra.Controls.Add(unrefDataGrid, 0, 0);
                            tableLayoutPanelExtra.SetColumnSpan(unrefDataGrid, 2);
                            tableLayoutPanelExtra.Controls.Add(editBtn, 0, 1);
                            tableLayoutPanelExtra.Controls.Add(delBtn, 1, 1);

                            unrefForm.Controls.Add(tableLayoutPanelExtra);
                            // Modal over the host form, so the Closed handler waits here until the
                            // sidewalk list is done.
                            unrefForm.StartPosition = viewManager.HostingForm.StartPosition;
                            unrefForm.ShowDialog(viewManager.HostingForm);
                        }
                    }
                }
                catch(Exception exc)
                {
                    // Any failure in the post-close steps is shown to the user.
                    exc.DisplayException();
                }
            };
            // Modeless with the host as owner, so Import returns at once and the follow-up work
            // happens in the Closed handler.
            fform.Show(viewManager.HostingForm);
        }

        // Constructors

        private ExternalLayerToModuleForm(ExternalLayerToModuleViewModel configuration)
        {
            // Controls must exist before the settings below touch them.
            this.InitializeComponent();
            this._Configuration = configuration;
            // settings can't be done in the designer
            this._DividerPanel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._DividerPanel2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            Utilities.SetDataGridViewDefaults(this._EntryDataGridView);
            this._EntryDataGridView.DataError += (sender, args) =>
            {
                args.Exception.DisplayException();
            };
            // Reading FieldPairingControl creates it from _Configuration.Type, so the
            // configuration must be assigned before this line.
            this._TableLayoutPanelFields.Controls.Add(this.FieldPairingControl, 0, 0);

            // On load the form takes 95% of the screen working area's height and 80% of its width,
            // then centres; a 1040 pixel high area gives 988.
            Load += (sender, args) =>
            {
                if(Parent != null)
                    Location = Parent.Location;
                Height = Convert.ToInt32(Screen.GetWorkingArea(this).Height * .95);
                Width = Convert.ToInt32(Screen.GetWorkingArea(this).Width * .8);
                CenterToScreen();
            };
        }

        // Event Handlers

        public event EventHandler DataBound;

        /// <summary>
        /// Cancel still runs the Closed handler set up in Import.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// After custom fields are edited, the pairing data is rebuilt on the UI thread and the
        /// last custom property in the options, if any, gets focus.
        /// </summary>
        private async void _EditCustomFieldsButton_Click(object sender, EventArgs e)
        {
            try
            {
                await _Configuration.EditCustomFields();
                this.Invoke(new System.Threading.ThreadStart(RebuildFieldPairingData));
                PropertyDefinitionWrapper lastAdded = FieldPairingControl.Data.MapOptions.LastOrDefault(w => w.IsCustom);

                if (lastAdded != null)
                {
                    FieldPairingControl.FocusRoadsoftField(lastAdded);
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Hides the view model's item column whenever the grid gets a new data source with
        /// columns.
        /// </summary>
        private void _EntryDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._EntryDataGridView.Columns.Count > 0)
                    _EntryDataGridView.Columns[this._Configuration.ItemColumn.ColumnName].Visible = false;
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }

        }

        private void _EntryDataGridView_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Mirrors the grid selection into SelectedDataRow, or null when nothing is selected. The
        /// cast expects the rows to be DataRowViews, which they are when the grid is bound to a
        /// DataTable.
        /// </summary>
        private void _EntryDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._EntryDataGridView.SelectedRows.Count > 0)
                {
                    DataRow row = (this._EntryDataGridView.SelectedRows[0].DataBoundItem as DataRowView).Row;
                    this._Configuration.SelectedDataRow = row;
                }
                else
                {
                    this._Configuration.SelectedDataRow = null;
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Binding waits until the form is shown; DataBound is raised after it.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                BindDataToComponents();
                OnDataBound();
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Makes sure a FrameworkSegment layer is in the current view during the import; if one is
        /// added here, it is removed again once the import ends.
        /// </summary>
        private void _ImportButton_Click(object sender, EventArgs e)
        {
            BuiltinMapLayer layer;
            bool layerAdded = false;
            try
            {
                if (_Configuration.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.FrameworkSegment] == null)
                {
                    layer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                    _Configuration.ViewManager.CurrentView.AddMapLayer(layer);
                    layerAdded = true;
                }
                else
                {
                    layer = _Configuration.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.FrameworkSegment] as BuiltinMapLayer;
                }

                // The import command runs on the runner's thread, and the result is set and the
                // form closed back on the UI thread through Invoke. The runner is modal, with a
                // wait cursor meanwhile.
                using (LongProcessRunnerForm runner = new LongProcessRunnerForm(
                new System.Threading.ThreadStart(() =>
                {
                    _Configuration.ImportDataCommand.Execute(null);
                    Invoke(new System.Threading.ThreadStart(() =>
                    {
                        DialogResult = DialogResult.OK;
                        if (layerAdded)
                            _Configuration.ViewManager.CurrentView.RemoveMapLayer(layer);
                        Close();
                    }));
                }), "Importing shapes and creating database objects."))
                {
                    Cursor = Cursors.WaitCursor;
                    runner.ShowDialog(this);
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception exe)
            {
                exe.DisplayException();
            }
        }

        /// <summary>
        /// Preview is refused when there are no mappings or any mapping is invalid.
        /// </summary>
        private void _PreviewDataButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.FieldPairingControl.Data != null)
                {
                    if (!this.FieldPairingControl.Data.MapResults.Values.All(mapping => mapping.Mapping.IsValid) || !this.FieldPairingControl.Data.MapResults.Values.Any())
                    {
                        MessageBox.Show("Please fix all invalid mappings.", "Invalid Results");
                        return;
                    }

                    foreach(PropertyDefinitionWrapper key in FieldPairingControl.Data.MapResults.Keys)
                    {
                        // For bool properties, map options from index 2 onward must read "true" or
                        // "false" in any case. The warning names option 1's label and value.
                        if(key.PropertyType == typeof(bool))
                        {
                            for (int x = 2; x < FieldPairingControl.Data.MapResults[key].Mapping.MapOptions.Count; x++)
                            {
                                string value = FieldPairingControl.Data.MapResults[key].Mapping.MapOptions[x].ValueAsObject.ToString();
                                if (!value.ToLower().Equals("true") && !value.ToLower().Equals("false"))
                                {
                                    System.Windows.Forms.MessageBox.Show("The mapping \"" + ((PropertyMetaData)FieldPairingControl.Data.MapResults[key].Mapping.MapOptions[1]).Label + " -> " + FieldPairingControl.Data.MapResults[key].Mapping.MapOptions[1].ValueAsObject.ToString() + "\" only accepts \"True\" and \"False\" as values.", "Invalid Values", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }

                    // Selection maps are built on the UI thread before the worker converts the
                    // rows.
                    foreach (MappedPropertyToField m in this.FieldPairingControl.Data.MapResults.Values)
                    {
                        m.Mapping.BuildCurrentSelectionMap();
                    }

                    using (LongProcessRunnerForm runner = new LongProcessRunnerForm(
                    new System.Threading.ThreadStart(() =>
                    {
                        this._Configuration.BuildResultsList(this.FieldPairingControl.Data, this);
                    }), "Converting external data rows to editable Roadsoft objects..."))
                    {
                        Cursor = Cursors.WaitCursor;
                        runner.ShowDialog(this);
                        Cursor = Cursors.Default;
                    }
                    // Marks the preview as current: Import becomes enabled and the grid is shown.
                    ToggleEnabledControls(false);
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Drops the current mapping and any previewed results, then marks the form dirty so a new
        /// preview is needed.
        /// </summary>
        private void _RemoveMappingButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.FieldPairingControl.RemoveCurrentMapping();
                this._Configuration.ClearResultsList();
                ToggleEnabledControls(true);
            }
            catch (Exception exc)
            {
                exc.DisplayException();
            }
        }

        // Internal Properties

        private FieldPairingGridControl FieldPairingControl
        {
            // The control and its two handlers are created on the first get only; Dock is set
            // again on every get.
            get
            {
                if (_FieldPairingControl == null)
                {
                    _FieldPairingControl = new FieldPairingGridControl(_Configuration.Type);
                    _FieldPairingControl.CustomFieldRequested += async (obj, args) =>
                    {
                        var result = await _Configuration.AddCustomField(args.CustomFieldSeedName);
                        if (result != null)
                            _FieldPairingControl.PairNewCustomField(result, args.ExternalFieldButton);
                    };

                    _FieldPairingControl.AutoCustomFieldRequested += (sender, args) =>
                    {
                        // This automatic variant waits on the task's Result before pairing the new
                        // field.
                        var result = _Configuration.AddCustomField(args.CustomFieldSeedName, true).Result;
                        if (result != null)
                            _FieldPairingControl.PairNewCustomField(result, args.ExternalFieldButton);
                    };
                }
                _FieldPairingControl.Dock = DockStyle.Fill;
                return _FieldPairingControl;
            }
        }

        // Private Methods

        private void BindDataToComponents()
        {
            // Without a configuration nothing is bound.
            if (this._Configuration == null)
            {
                return;
            }

            // The data source is bound before DisplayMember and ValueMember, and the selected
            // value is bound to SourceLayer through each option's Self.
            this._ExternalLayerComboBox.SetBinding("DataSource", this._Configuration, "SourceLayerOptions");
            this._ExternalLayerComboBox.DisplayMember = "DisplayName";
            this._ExternalLayerComboBox.ValueMember = "Self";
            this._ExternalLayerComboBox.SetBinding("SelectedValue", this._Configuration, "SourceLayer");
            this._ExternalLayerComboBox.SelectedIndexChanged += (o, args) =>
            {
                try
                {
                    RebuildFieldPairingData();
                }
                catch (Exception exc)
                {
                    exc.DisplayException();
                }           
                
            };
            // Needs at least one external layer, since First is used. The index handler is
            // attached above, so a change of index here rebuilds the pairing data.
            RSMapLayer firstOption = this._Configuration.SourceLayerOptions.First();
            this._ExternalLayerComboBox.SelectedItem = firstOption;
            this._Configuration.SourceLayer = firstOption;

            this._EntryDataGridView.SetBinding("DataSource", this._Configuration, "EntryDataTable");

            // The window title and the mapping label both come from the entity type's display
            // name.
            string propertyDisplayName = this._Configuration.Type.DisplayName();
            this.Text = "Data Import - " + propertyDisplayName;
            this._PropertyLabel.Text = propertyDisplayName + " Field Mapping";
        }

        protected virtual void OnDataBound()
        {
            EventHandler handler = DataBound;

            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each call replaces all mappings with fresh FieldPairingData built on a new instance of
        /// the entity type.
        /// </summary>
        private void RebuildFieldPairingData()
        {
            Trace.WriteLine("Selected index");
            FieldPairingControl.Data =
                new FieldPairingData(this._Configuration.Properties, this._Configuration.ExternalFields, this._Configuration.SourceLayer, Activator.CreateInstance(this._Configuration.Type), this._Configuration.ModuleType);

            this.ToggleEnabledControls(true);

            // Handlers go on the new data object, so adding a mapping or changing IsValid or
            // Mapping marks the form dirty again.
            this.FieldPairingControl.Data.MapAdded += (obj, a) =>
            {
                this.ToggleEnabledControls(true);
            };

            this.FieldPairingControl.Data.PropertyChanged += (sender, eventArgs) =>
            {
                if (eventArgs.PropertyName == "IsValid" || eventArgs.PropertyName == "Mapping")
                {
                    this.ToggleEnabledControls(true);
                }
            };
        }
        /// <summary>
        /// Dirty means the mappings changed since the last preview: Import is disabled and the
        /// preview grid hidden. The work is posted with BeginInvoke so worker threads can call
        /// this, and it is skipped if the button has no handle yet.
        /// </summary>
        private void ToggleEnabledControls(bool isDirty)
        {
            if (this._ImportButton.IsHandleCreated)
            {
                _ImportButton.BeginInvoke(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    this._ImportButton.Enabled = !isDirty;
                    this._EntryDataGridView.Visible = !isDirty;

                    // Once previewed, Import turns bold red to draw attention; when dirty it goes
                    // back to regular.
                    if (isDirty)
                    {
                        this._ImportButton.Font = new Font(this._ImportButton.Font, FontStyle.Regular);
                        this._ImportButton.ForeColor = SystemColors.ControlText;
                    }
                    else
                    {
                        this._ImportButton.Font = new Font(this._ImportButton.Font, FontStyle.Bold);
                        this._ImportButton.ForeColor = Color.Red;
                    }

                    //Make sure that we have pairings & that they are valid
                    bool valid = this.FieldPairingControl.Data.MapResults.Values.All(mapping => mapping.Mapping.IsValid);
                    // With no mappings, valid is forced true, so Preview is enabled but its click
                    // then asks the user to fix the mappings.
                    if (!this.FieldPairingControl.Data.MapResults.Values.Any())
                    {
                        valid = true;
                    }

                    // Preview is live only when dirty and valid; for example, dirty with two valid
                    // mappings makes Preview bold red and enabled while Import stays disabled.
                    if (valid && isDirty)
                    {
                        this._PreviewDataButton.Font = new Font(this._PreviewDataButton.Font, FontStyle.Bold);
                        this._PreviewDataButton.ForeColor = Color.Red;
                        this._PreviewDataButton.Enabled = true;
                    }
                    else
                    {
                        this._PreviewDataButton.Font = new Font(this._PreviewDataButton.Font, FontStyle.Regular);
                        this._PreviewDataButton.ForeColor = SystemColors.ControlText;
                        this._PreviewDataButton.Enabled = false;
                    }

                    // Remove Mapping is enabled only when at least one mapping exists.
                    this._RemoveMappingButton.Enabled = this.FieldPairingControl.Data.MapResults.Any();
                }
                catch(Exception exc)
                {
                    exc.DisplayException();
                }
            }));
        }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 7-row by 6-column layout: row 0 holds the layer picker, rows 1 and 5 are
        /// dividers, and rows 2 and 3 are labels. Row 4 (100% height) has the pairing panel
        /// spanning four columns and the preview grid spanning two. Row 6 holds the buttons, and
        /// Escape triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanelMain = new TableLayoutPanel();
            this._DividerPanel2 = new Panel();
            this._LabelExternalLayers = new Label();
            this._ExternalLayerComboBox = new ComboBox();
            this._DividerPanel1 = new Panel();
            this._TableLayoutPanelFields = new TableLayoutPanel();
            this._PreviewDataButton = new Button();
            this._RemoveMappingButton = new Button();
            this._TableLayoutPanelPreview = new TableLayoutPanel();
            this._EntryDataGridView = new DataGridView();
            this._CancelButton = new Button();
            this._ImportButton = new Button();
            this._EditCustomFieldsButton = new Button();
            this._PropertyLabel = new Label();
            this.label1 = new Label();
            this._TableLayoutPanelMain.SuspendLayout();
            this._TableLayoutPanelPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this._EntryDataGridView).BeginInit();
            this.SuspendLayout();
            //
            // _TableLayoutPanelMain
            //
            this._TableLayoutPanelMain.ColumnCount = 6;
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            this._TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanelMain.Controls.Add(this._DividerPanel2, 0, 5);
            this._TableLayoutPanelMain.Controls.Add(this._LabelExternalLayers, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._ExternalLayerComboBox, 1, 0);
            this._TableLayoutPanelMain.Controls.Add(this._DividerPanel1, 0, 1);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelFields, 0, 4);
            this._TableLayoutPanelMain.Controls.Add(this._PreviewDataButton, 3, 6);
            this._TableLayoutPanelMain.Controls.Add(this._RemoveMappingButton, 2, 6);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelPreview, 4, 4);
            this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 4, 6);
            this._TableLayoutPanelMain.Controls.Add(this._ImportButton, 5, 6);
            this._TableLayoutPanelMain.Controls.Add(this._EditCustomFieldsButton, 0, 6);
            this._TableLayoutPanelMain.Controls.Add(this._PropertyLabel, 0, 2);
            this._TableLayoutPanelMain.Controls.Add(this.label1, 0, 3);
            this._TableLayoutPanelMain.Dock = DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 7;
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            this._TableLayoutPanelMain.Size = new Size(934, 647);
            this._TableLayoutPanelMain.TabIndex = 0;
            //
            // _DividerPanel2
            //
            this._DividerPanel2.Anchor = AnchorStyles.Left;
            this._DividerPanel2.BorderStyle = BorderStyle.Fixed3D;
            this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel2, 6);
            this._DividerPanel2.Location = new Point(3, 609);
            this._DividerPanel2.Name = "_DividerPanel2";
            this._DividerPanel2.Size = new Size(50, 4);
            this._DividerPanel2.TabIndex = 6;
            //
            // _LabelExternalLayers
            //
            this._LabelExternalLayers.Anchor = AnchorStyles.Right;
            this._LabelExternalLayers.AutoSize = true;
            this._LabelExternalLayers.Location = new Point(3, 7);
            this._LabelExternalLayers.Name = "_LabelExternalLayers";
            this._LabelExternalLayers.Size = new Size(82, 13);
            this._LabelExternalLayers.TabIndex = 0;
            this._LabelExternalLayers.Text = "External Layers:";
            //
            // _ExternalLayerComboBox
            //
            this._ExternalLayerComboBox.Anchor = AnchorStyles.Left;
            this._ExternalLayerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ExternalLayerComboBox.FormattingEnabled = true;
            this._ExternalLayerComboBox.Location = new Point(91, 3);
            this._ExternalLayerComboBox.Name = "_ExternalLayerComboBox";
            this._ExternalLayerComboBox.Size = new Size(150, 21);
            this._ExternalLayerComboBox.TabIndex = 1;
            //
            // _DividerPanel1
            //
            this._DividerPanel1.Anchor = AnchorStyles.Left;
            this._DividerPanel1.BorderStyle = BorderStyle.Fixed3D;
            this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel1, 6);
            this._DividerPanel1.Location = new Point(3, 30);
            this._DividerPanel1.Name = "_DividerPanel1";
            this._DividerPanel1.Size = new Size(50, 4);
            this._DividerPanel1.TabIndex = 2;
            //
            // _TableLayoutPanelFields
            //
            this._TableLayoutPanelFields.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            this._TableLayoutPanelFields.ColumnCount = 1;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelFields, 4);
            this._TableLayoutPanelFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._TableLayoutPanelFields.Dock = DockStyle.Fill;
            this._TableLayoutPanelFields.Location = new Point(3, 87);
            this._TableLayoutPanelFields.Name = "_TableLayoutPanelFields";
            this._TableLayoutPanelFields.RowCount = 1;
            this._TableLayoutPanelFields.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._TableLayoutPanelFields.Size = new Size(535, 516);
            this._TableLayoutPanelFields.TabIndex = 5;
            //
            // _PreviewDataButton
            //
            this._PreviewDataButton.AutoSize = true;
            this._PreviewDataButton.Location = new Point(455, 619);
            this._PreviewDataButton.Name = "_PreviewDataButton";
            this._PreviewDataButton.Padding = new Padding(1);
            this._PreviewDataButton.Size = new Size(83, 25);
            this._PreviewDataButton.TabIndex = 8;
            this._PreviewDataButton.Text = "Preview Data";
            this._PreviewDataButton.UseVisualStyleBackColor = true;
            this._PreviewDataButton.Click += new EventHandler(this._PreviewDataButton_Click);
            //
            // _RemoveMappingButton
            //
            this._RemoveMappingButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._RemoveMappingButton.AutoSize = true;
            this._RemoveMappingButton.Location = new Point(346, 619);
            this._RemoveMappingButton.Name = "_RemoveMappingButton";
            this._RemoveMappingButton.Padding = new Padding(1);
            this._RemoveMappingButton.Size = new Size(103, 25);
            this._RemoveMappingButton.TabIndex = 7;
            this._RemoveMappingButton.Text = "Remove Mapping";
            this._RemoveMappingButton.UseVisualStyleBackColor = true;
            this._RemoveMappingButton.Click += new EventHandler(this._RemoveMappingButton_Click);
            //
            // _TableLayoutPanelPreview
            //
            this._TableLayoutPanelPreview.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            this._TableLayoutPanelPreview.ColumnCount = 1;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelPreview, 2);
            this._TableLayoutPanelPreview.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._TableLayoutPanelPreview.Controls.Add(this._EntryDataGridView, 0, 0);
            this._TableLayoutPanelPreview.Dock = DockStyle.Fill;
            this._TableLayoutPanelPreview.Location = new Point(544, 87);
            this._TableLayoutPanelPreview.Name = "_TableLayoutPanelPreview";
            this._TableLayoutPanelPreview.RowCount = 1;
            this._TableLayoutPanelPreview.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._TableLayoutPanelPreview.Size = new Size(387, 516);
            this._TableLayoutPanelPreview.TabIndex = 9;
            //
            // _EntryDataGridView
            //
            this._EntryDataGridView.AllowUserToAddRows = false;
            this._EntryDataGridView.AllowUserToDeleteRows = false;
            this._EntryDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._EntryDataGridView.Dock = DockStyle.Fill;
            this._EntryDataGridView.Location = new Point(5, 5);
            this._EntryDataGridView.Name = "_EntryDataGridView";
            this._EntryDataGridView.ReadOnly = true;
            this._EntryDataGridView.RowHeadersVisible = false;
            this._EntryDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._EntryDataGridView.ShowEditingIcon = false;
            this._EntryDataGridView.Size = new Size(377, 506);
            this._EntryDataGridView.TabIndex = 0;
            this._EntryDataGridView.DataSourceChanged += new EventHandler(this._EntryDataGridView_DataSourceChanged);
            this._EntryDataGridView.SelectionChanged += new EventHandler(this._EntryDataGridView_SelectionChanged);
            this._EntryDataGridView.MouseClick += new MouseEventHandler(this._EntryDataGridView_MouseClick);
            //
            // _CancelButton
            //
            this._CancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Location = new Point(798, 619);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new Padding(1);
            this._CancelButton.Size = new Size(52, 25);
            this._CancelButton.TabIndex = 10;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new EventHandler(this._CancelButton_Click);
            //
            // _ImportButton
            //
            this._ImportButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._ImportButton.AutoSize = true;
            this._ImportButton.Location = new Point(856, 619);
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Padding = new Padding(1);
            this._ImportButton.Size = new Size(75, 25);
            this._ImportButton.TabIndex = 11;
            this._ImportButton.Text = "Import Data";
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new EventHandler(this._ImportButton_Click);
            //
            // _EditCustomFieldsButton
            //
            this._EditCustomFieldsButton.AutoSize = true;
            this._TableLayoutPanelMain.SetColumnSpan(this._EditCustomFieldsButton, 2);
            this._EditCustomFieldsButton.Location = new Point(3, 619);
            this._EditCustomFieldsButton.Name = "_EditCustomFieldsButton";
            this._EditCustomFieldsButton.Padding = new Padding(1);
            this._EditCustomFieldsButton.Size = new Size(129, 25);
            this._EditCustomFieldsButton.TabIndex = 3;
            this._EditCustomFieldsButton.Text = "Add/Edit Custom Fields";
            this._EditCustomFieldsButton.UseVisualStyleBackColor = true;
            this._EditCustomFieldsButton.Click += new EventHandler(this._EditCustomFieldsButton_Click);
            //
            // _PropertyLabel
            //
            this._PropertyLabel.AutoSize = true;
            this._TableLayoutPanelMain.SetColumnSpan(this._PropertyLabel, 4);
            this._PropertyLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._PropertyLabel.Location = new Point(3, 37);
            this._PropertyLabel.Name = "_PropertyLabel";
            this._PropertyLabel.Padding = new Padding(2);
            this._PropertyLabel.Size = new Size(246, 17);
            this._PropertyLabel.TabIndex = 12;
            this._PropertyLabel.Text = "External Field To Entity Property Mapping";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this._TableLayoutPanelMain.SetColumnSpan(this.label1, 4);
            this.label1.Location = new Point(3, 54);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(0, 2, 0, 2);
            this.label1.Size = new Size(497, 30);
            this.label1.TabIndex = 13;
            this.label1.Text = "Map your external fields to Roadsoft fields by selecting, dragging, and dropping from one field to another between the lists.";
            //
            // ExternalLayerToModuleForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new Size(934, 647);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.MinimumSize = new Size(807, 668);
            this.Name = "ExternalLayerToModuleForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ExternalLayerToModuleForm";
            this.Shown += new EventHandler(this.Form_Shown);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TableLayoutPanelPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this._EntryDataGridView).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Methods
    }
}
