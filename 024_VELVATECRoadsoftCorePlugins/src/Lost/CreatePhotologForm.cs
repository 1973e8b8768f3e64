using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// The document that creates a photolog for the photolog master module from a point layer of the map whose
    /// field names each point's photo. The photolog gets its row in PL_Modules, its point layer (ShapeID and the
    /// photo field, PhotologMapLayer.CreatePhotologLayer) and its import table PL_import_[name] (ID, photo field)
    /// with the points copied in, the points located on the framework (PL_ReferencedPoints), its photo folder
    /// (PL_StoreLocation) and the procedure PL_SelectionsFromRoadSelection_[layer] that lists its photos on the
    /// road segments selected on the map (as the photolog viewer joins them).
    /// </summary>
    public class CreatePhotologForm : DockContent
    {
        private readonly ViewManager _ViewManager;
        private readonly PhotologMasterModuleManager _MasterModuleManager;
        private readonly SlaveModuleManagementForm _ManagementForm;
        private TextBox _NameTextBox;
        private ComboBox _LayerComboBox;
        private ComboBox _PhotoFieldComboBox;
        private TextBox _StoreLocationTextBox;
        private Button _BrowseButton;
        private Button _CreateButton;
        private Button _CancelButton;

        public CreatePhotologForm(ViewManager viewManager, PhotologMasterModuleManager masterModuleManager, SlaveModuleManagementForm managementForm)
        {
            InitializeComponent();
            _ViewManager = viewManager;
            _MasterModuleManager = masterModuleManager;
            _ManagementForm = managementForm;
            _LayerComboBox.DisplayMember = "DisplayName";
            // Only point vector layers are offered, because each point becomes a photo's shape.
            // Layers that are already photologs are left out.
            foreach (RSMapLayer layer in viewManager.CurrentView.MapLayers.Where(l => l.Type == LayerType.Vector
                && (l.VectorTypes & VectorType.Point) == VectorType.Point && l.RSLayerType != RoadsoftLayerType.Photolog))
                _LayerComboBox.Items.Add(layer);
        }

        /// <summary>The name of a photolog's point layer (name chosen: "TTK_PL_" and the photolog's name in letters, digits and underscores).</summary>
        public static string LayerNameOf(string photologName) => "TTK_PL_" + Regex.Replace(photologName, "[^A-Za-z0-9_]", "_");

        /// <summary>
        /// Creates the photolog name from the points of source, each with its photo in photoField, kept in the
        /// folder storeLocation.
        /// </summary>
        public PhotologSlaveModuleInfo CreatePhotolog(string name, RSMapLayer source, string photoField, string storeLocation)
        {
            IDBConnectionProvider db = CoreUtils.GlobalUserInfo.ConnectionInfo;
            // Names that differ only in other characters share a layer name: "A-1" and "A 1" both
            // give "TTK_PL_A_1".
            string layerName = LayerNameOf(name);
            // Doubling ] keeps the name inside the bracketed identifier: "a]b" gives
            // dbo.[PL_import_a]]b].
            string importTable = "dbo.[PL_import_" + name.Replace("]", "]]") + "]";
            string photoColumn = "[" + photoField.Replace("]", "]]") + "]";
            var sourceVector = (DRAROVEL_LayerVector)source.DRAROVELLayer;

            PhotologMapLayer.CreatePhotologLayer(db, layerName, new[] { photoField }, (Extent)sourceVector.Extent, sourceVector.CS, source.GetFieldInfoList());
            // Reloaded by name so that the shapes are written to the layer just created.
            var destVector = (DRAROVEL_LayerVector)SqlMapLayer.Load(db, layerName).DRAROVELLayer;

            // The framework is loaded into the map's viewer while the points are located on it, as the LDC export does.
            BuiltinMapLayer framework = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
            // Added before the generator is built on it, and removed in the finally block even
            // when creation fails.
            framework.AddLayerToViewer(_ViewManager.Viewer);
            PhotologSlaveModuleInfo info = null;
            try
            {
                var generator = new ReferencedPointGenerator(framework);
                // Starts null and is passed by ref, so the generator may fill it once and reuse it
                // for the later points.
                List<double> searchDistances = null;
                DALBase.ExecuteDbTransaction(transaction =>
                {
                    Guid guid = Guid.NewGuid();
                    DateTime now = DateTime.Now;
                    // SCOPE_IDENTITY in the same batch returns this insert's ID, and the
                    // referenced points are stored under it.
                    int id = System.Convert.ToInt32(Inline.GetScalar(transaction,
                        "INSERT INTO dbo.PL_Modules (GUID, Name, TTKLayerName, TTKPhotoFieldName, DefinedBy, DefinedDate, LastModifiedDate) "
                        + "VALUES (@GUID, @Name, @TTKLayerName, @TTKPhotoFieldName, @DefinedBy, @Now, @Now); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        "@GUID", guid, "@Name", name, "@TTKLayerName", layerName, "@TTKPhotoFieldName", photoField,
                        "@DefinedBy", CoreUtils.GlobalUserInfo.UserName, "@Now", now));
                    Inline.ExecuteNonQuery(transaction, "CREATE TABLE " + importTable + " (ID int NOT NULL PRIMARY KEY, " + photoColumn + " varchar(255) NULL)");

                    // ShapeIDs run 1, 2, 3… in the order the source is read. The same number goes
                    // into the layer, the import table and PL_ReferencedPoints, and the procedure
                    // joins them on it.
                    int shapeID = 0;
                    for (DRAROVEL_Shape shape = sourceVector.FindFirst(DRAROVEL_Utils.GisWholeWorld()); shape != null; shape = sourceVector.FindNext())
                    {
                        shapeID++;
                        string photo = ((object)shape.GetField(photoField)).ToSafeString();
                        // A copy is added, so the source layer is left unchanged.
                        DRAROVEL_Shape copy = destVector.AddShape(shape.CreateCopy());
                        copy.SetField(PhotologMapLayer.SHAPE_ID_COLUMN, shapeID);
                        copy.SetField(photoField, photo);
                        Inline.ExecuteNonQuery(transaction, "INSERT INTO " + importTable + " (ID, " + photoColumn + ") VALUES (@ID, @Photo)",
                            "@ID", shapeID, "@Photo", photo);

                        // A point that lies on no framework segment keeps no reference.
                        ReferencedPoint point = generator.GetReferencedPoint((DRAROVEL_ShapePoint)shape, ref searchDistances);
                        if (point != null)
                            Inline.ExecuteNonQuery(transaction,
                                "INSERT INTO dbo.PL_ReferencedPoints (ModuleID, ShapeID, PRNo, FWSegID, PtID, RefMiles, MP) VALUES (@ModuleID, @ShapeID, @PRNo, @FWSegID, @PtID, @RefMiles, @MP)",
                                "@ModuleID", id, "@ShapeID", shapeID, "@PRNo", point.PR.PRNo, "@FWSegID", point.FWSegID,
                                "@PtID", (object)point.PtID ?? DBNull.Value, "@RefMiles", point.ReferenceMiles, "@MP", point.Milepoint);
                    }
                    destVector.SaveAll();

                    // The defined and modified dates both take the same time, matching the row
                    // inserted above.
                    info = new PhotologSlaveModuleInfo(id, guid, name, layerName, photoField, CoreUtils.GlobalUserInfo.UserName, now, now);
                    // Built after info because the procedure's name comes from info. Its DISTINCT
                    // drops the rows repeated when several selected report segments share one
                    // framework segment.
                    Inline.ExecuteNonQuery(transaction, SelectionsProcedure(info, importTable, photoColumn));
                    PhotologModuleManager.SetUsersPhotostore(transaction, info, storeLocation);
                }, db);
            }
            finally
            {
                // Runs even after a failure, so the framework does not stay in the map's viewer.
                framework.RemoveLayerFromMap();
                framework.Dispose();
            }
            return info;
        }

        /// <summary>
        /// The photolog's procedure: its photos (the shape's UID, ShapeID, the photo, the reference and the
        /// framework segment's ends) on the road segments selected on the map in the session (map layer 17, as
        /// the photolog viewer reads them). The photolog layer's features are in RSUser.[layer]_FEA, as the
        /// built-in layers' (TTK_RptSeg: RSUser.TTK_RptSeg_FEA).
        /// </summary>
        public static string SelectionsProcedure(PhotologSlaveModuleInfo info, string importTable, string photoColumn) =>
            "CREATE PROCEDURE " + info.PLsFromRoadSelProcName + " @PhotologID int, @SessionID uniqueidentifier AS\r\n"
            + "SELECT DISTINCT shp.UID, imp.ID AS " + PhotologMapLayer.SHAPE_ID_COLUMN + ", imp." + photoColumn + ", rp.PRNo, rp.FWSegID, rp.PtID, rp.RefMiles, rp.MP, fw.BMP, fw.EMP, fw.BPT, fw.EPT\r\n"
            + "FROM dbo.PL_ReferencedPoints rp\r\n"
            + "   INNER JOIN " + importTable + " imp ON imp.ID = rp.ShapeID\r\n"
            + "   INNER JOIN RSUser.[" + info.TTKLayerName + "_FEA] shp ON shp." + PhotologMapLayer.SHAPE_ID_COLUMN + " = imp.ID\r\n"
            + "   INNER JOIN dbo.FW_FWSegMst fw ON fw.ID = rp.FWSegID\r\n"
            + "   INNER JOIN RSUser.TTK_RptSeg_FEA seg ON seg.FWSegID = rp.FWSegID\r\n"
            + "   INNER JOIN dbo.MapSelection sel ON sel.UID = seg.UID\r\n"
            + "WHERE rp.ModuleID = @PhotologID AND sel.LayerID = 17 AND sel.UserSessionID = @SessionID";

        private void _LayerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _PhotoFieldComboBox.Items.Clear();
                // Cleared first so that a field of the previously chosen layer cannot stay
                // selected.
                if (_LayerComboBox.SelectedItem is RSMapLayer layer)
                    _PhotoFieldComboBox.Items.AddRange(layer.GetFieldInfoList().Select(f => (object)f.Name).ToArray());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _BrowseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = "The folder that holds the photolog's photos." })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _StoreLocationTextBox.Text = dialog.SelectedPath;
            }
        }

        private void _CreateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed before the check, so a name made only of spaces counts as empty. The
                // trimmed name is the one stored.
                string name = _NameTextBox.Text.Trim();
                if (name.Length == 0 || _LayerComboBox.SelectedItem == null || _PhotoFieldComboBox.SelectedItem == null || _StoreLocationTextBox.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Please give the photolog's name, its point layer, the field that names the photos and the photo folder.",
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Cursor = Cursors.WaitCursor;
                PhotologSlaveModuleInfo info = CreatePhotolog(name, (RSMapLayer)_LayerComboBox.SelectedItem, (string)_PhotoFieldComboBox.SelectedItem, _StoreLocationTextBox.Text.Trim());
                View view = _ViewManager.CurrentView;
                // view is passed by ref, so AddSlaveToView may replace it.
                _MasterModuleManager.AddSlaveToView(info, ref view);
                // The management form is optional. Without one there is no list to refresh.
                _ManagementForm?.RefreshSlavesList();
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // Reset even when validation returns early or creation throws.
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, RowCount = 5, AutoSize = true, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _NameTextBox = new TextBox { Name = "_NameTextBox", Dock = DockStyle.Fill, MaxLength = 100 };
            _LayerComboBox = new ComboBox { Name = "_LayerComboBox", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            _PhotoFieldComboBox = new ComboBox { Name = "_PhotoFieldComboBox", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            _StoreLocationTextBox = new TextBox { Name = "_StoreLocationTextBox", Dock = DockStyle.Fill };
            _BrowseButton = new Button { Text = "Browse...", AutoSize = true };
            _CreateButton = new Button { Name = "_CreateButton", Text = "Create", AutoSize = true };
            _CancelButton = new Button { Text = "Cancel", AutoSize = true };
            _LayerComboBox.SelectedIndexChanged += _LayerComboBox_SelectedIndexChanged;
            _BrowseButton.Click += _BrowseButton_Click;
            _CreateButton.Click += _CreateButton_Click;
            _CancelButton.Click += (s, e) => Close();

            layout.Controls.Add(new Label { Text = "Photolog Name", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_NameTextBox, 1, 0);
            layout.Controls.Add(new Label { Text = "Point Layer", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_LayerComboBox, 1, 1);
            layout.Controls.Add(new Label { Text = "Photo Field", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(_PhotoFieldComboBox, 1, 2);
            layout.Controls.Add(new Label { Text = "Photo Folder", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
            layout.Controls.Add(_StoreLocationTextBox, 1, 3);
            layout.Controls.Add(_BrowseButton, 2, 3);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(_CancelButton);
            buttons.Controls.Add(_CreateButton);
            layout.Controls.Add(buttons, 0, 4);
            layout.SetColumnSpan(buttons, 3);

            Controls.Add(layout);
            ClientSize = new System.Drawing.Size(560, 220);
            Text = "Create Photolog";
        }
    }
}
