/*
 * Shows a chosen shapefile in a preview map over the framework segment layer, and lets the user
 * copy that shapefile into a folder under Documents and add it to the main map's current view as
 * an external layer. The constructor only stores the file path and view manager. Form_Shown loads
 * and styles both layers, selects every shape in the shapefile so the grid lists them all, and
 * zooms to the file. The add button works on the main view, not the preview viewer. Dispose closes
 * the viewer before releasing the designer components.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Preview the NTFA Shp File and add it to the main roadsoft view
    /// </summary>
    public class NTFAPreviewForm : RSLDCBaseForm
    {
        private TableLayoutPanel _TableLayoutPanel;
        private VELVATEC.Tatuk.Controls.GisToolstrip _GisToolstrip;
        private DRAROVEL_ViewerWnd _Viewer;
        private VELVATEC.Tatuk.SelectionInfoControl _SelectionInfoControl;
        private ToolStripButton _AddToMapButton;
        /// <summary>
        /// Loaded in Form_Shown and stays null until then.
        /// </summary>
        private BuiltinMapLayer _FWSegLayer;
        /// <summary>
        /// Full path to the .shp file; its base name is used both as the layer description and as
        /// the pattern for finding its companion files.
        /// </summary>
        private String _NTFAShapeFile;
        private ViewManager _ViewManager;
        private IContainer components;

        /// <summary>
        /// NTFAPreviewForm is used to view a NTFA Shape File and add it to the current map as an external layer
        /// </summary>
        public NTFAPreviewForm(String NTFAShapeFile, ViewManager viewManager)
        {
            // Must run first, because it creates the button and toolstrip used on the next lines.
            InitializeComponent();
            _AddToMapButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _NTFAShapeFile = NTFAShapeFile;
            _ViewManager = viewManager;
            // The selection shown in the grid is set in code by Form_Shown.
            _GisToolstrip.Items["Select"].Visible = false;
        }

        private void _AddToMapButton_Click(object sender, EventArgs e)
        {
            try
            {
                string layerName = Path.GetFileNameWithoutExtension(_NTFAShapeFile);
                // The description check uses the base name only, e.g. C:\data\counts.shp gives
                // "counts"; on a clash nothing is copied.
                if (!_ViewManager.CurrentView.IsUniqueLayerDescription(layerName))
                {
                    MessageBox.Show(this, "It appears this layer has already been added to the map.", "Add NTFA Shapefile to Map", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string userdirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NTFAShapeFiles");
                if (!Directory.Exists(userdirectory))
                {
                    Directory.CreateDirectory(userdirectory);
                }
                // The pattern "counts.*" matches counts.shp, counts.shx, counts.dbf and any other
                // file whose name starts with "counts.".
                string[] shapefileFiles = Directory.GetFiles(Path.GetDirectoryName(_NTFAShapeFile), layerName + ".*"); //shp, shx and dbf all start with shapefile name
                string newExternalFile = Path.Combine(userdirectory, Path.GetFileName(_NTFAShapeFile));

                // A second guard that compares each external layer's Name, case-insensitively,
                // with the full destination path.
                foreach (var layer in _ViewManager.CurrentView.MapLayers.GetExternalLayers())
                {
                    if (layer.Name.Equals(newExternalFile, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show(String.Format("File '{0}' is already used as external layer '{1}'\n\nExternal layer not created.", newExternalFile, layer.DisplayName), "Add NTFA Shapefile to Map", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                foreach (var shp in shapefileFiles)
                {
                    var shapepath = Path.Combine(userdirectory, Path.GetFileName(shp));
                    // When the source already sits in the target folder, the delete below would
                    // remove the only copy, so that file is skipped.
                    if (String.Equals(Path.GetFullPath(shp), Path.GetFullPath(shapepath), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // The delete comes first because File.Copy without overwrite throws if the
                    // target exists; File.Delete does not throw when the file is missing.
                    File.Delete(shapepath);
                    File.Copy(shp, shapepath);
                }
                // Loads from the copy, so the main map refers to the file under Documents rather
                // than the original.
                ExternalFileMapLayer layer2 = ExternalFileMapLayer.Load(newExternalFile);
                layer2.DisplayName = layerName;
                _ViewManager.CurrentView.AddMapLayer(layer2);
                layer2.VectorParameters.Line.Color = System.Drawing.Color.Orange;
                layer2.VectorParameters.Line.Width = -4;
                layer2.Update();
            }
            catch (Exception ex)
            {
                // Any failure, including I/O errors partway through the copy loop, is reported in
                // a dialog; files copied before the error remain.
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Work runs on Shown so the window is already visible while layers load; the finally block
        /// always restores the cursor.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                var externalLayer = Tatuk.FileMapLayer.Load(_NTFAShapeFile);
                // Fails before the framework segment layer is loaded or anything is added to the
                // viewer.
                if (!externalLayer.CanOpen())
                {
                    throw new Tatuk.VELVATECTatukException(String.Format("Exception trying to load selected shapefile layer: {0}", externalLayer));
                }
                _FWSegLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                var layer1 = (DRAROVEL_LayerVector)_FWSegLayer;
                // Labels come from the "Name" field, follow the line, skip duplicates and have no
                // fill or outline.
                layer1.Params.Labels.Field = "Name";
                layer1.Params.Labels.Allocator = true;
                layer1.Params.Labels.Color = System.Drawing.Color.Black;
                layer1.Params.Labels.SmartSize = -5;
                layer1.Params.Labels.OutlinePattern = DRAROVEL_BrushStyle.Clear;
                layer1.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear;
                layer1.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
                layer1.Params.Labels.OutlineWidth = 0;
                layer1.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                layer1.Params.Labels.Duplicates = false;
                layer1.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
                layer1.Params.Labels.Visible = true;
                _FWSegLayer.AddLayerToViewer(_Viewer);
                ((Tatuk.MapLayer)externalLayer).AddLayerToViewer(_Viewer);
                // The toolstrip is bound to the viewer only after both layers are in it.
                _GisToolstrip.Viewer = _Viewer;

                DRAROVEL_LayerVector layer2 = (DRAROVEL_LayerVector)externalLayer;
                System.Collections.Generic.List<int> listshp = new System.Collections.Generic.List<int>();
                // Collects every shape Uid, narrowed to int, so the selection below covers the
                // whole file.
                foreach (DRAROVEL_Shape shp in layer2.Loop())
                {
                    listshp.Add((int)shp.Uid);
                }

                externalLayer.SelectShapes(listshp, false);
                _SelectionInfoControl.CurrentMapLayer = externalLayer;
                // Zooms to the shapefile's extent, not the framework layer's.
                _Viewer.VisibleExtent = layer2.Extent;
                
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
            finally { Cursor = Cursors.Default; }
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // An exception from Close is traced and swallowed, so the components and the base
                // form are still disposed.
                try { _Viewer.Close(); }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") closing map: " + ex.ToString(), typeof(NTFAPreviewForm).Name); }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem unknownCoordinateSystem = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NTFAPreviewForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._GisToolstrip = new VELVATEC.Tatuk.Controls.GisToolstrip();
            this._AddToMapButton = new System.Windows.Forms.ToolStripButton();
            this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this._SelectionInfoControl = new VELVATEC.Tatuk.SelectionInfoControl();
            this._TableLayoutPanel.SuspendLayout();
            this._GisToolstrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._GisToolstrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SelectionInfoControl, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(951, 861);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _GisToolstrip
            // 
            this._GisToolstrip.CurrentButton = VELVATEC.Tatuk.Controls.GisToolstripButtons.Select;
            this._GisToolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AddToMapButton});
            this._GisToolstrip.Location = new System.Drawing.Point(0, 0);
            this._GisToolstrip.Name = "_GisToolstrip";
            this._GisToolstrip.Size = new System.Drawing.Size(951, 25);
            this._GisToolstrip.TabIndex = 0;
            this._GisToolstrip.Viewer = null;
            // 
            // _AddToMapButton
            // 
            this._AddToMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._AddToMapButton.Name = "_AddToMapButton";
            this._AddToMapButton.Size = new System.Drawing.Size(177, 22);
            this._AddToMapButton.Text = "Add NTFA Shapefile as Layer";
            this._AddToMapButton.ToolTipText = "Add NTFA Shapefile to Main Roadsoft Map";
            this._AddToMapButton.Click += new System.EventHandler(this._AddToMapButton_Click);
            // 
            // _Viewer
            // 
            this._Viewer.BackColor = System.Drawing.SystemColors.Window;
            this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVE" +
                "D.";
            unknownCoordinateSystem.DescriptionEx = null;
            unknownCoordinateSystem.ReversedCoordinates = false;
            this._Viewer.CS = unknownCoordinateSystem;
            this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.Auto;
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.FullPaint = true;
            this._Viewer.Location = new System.Drawing.Point(3, 28);
            this._Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Zoom;
            this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._Viewer.Name = "_Viewer";
            this._Viewer.PrinterModeForceBitmap = false;
            this._Viewer.PrinterTileSize = 2700;
            this._Viewer.PrintFooter = null;
            this._Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintSubtitle = null;
            this._Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.PrintTitle = null;
            this._Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            this._Viewer.RotationAngle = 0D;
            this._Viewer.ScaleAsFloat = 1D;
            this._Viewer.ScaleAsText = "1:1";
            this._Viewer.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this._Viewer.SelectionPattern = ((System.Drawing.Bitmap)(resources.GetObject("_Viewer.SelectionPattern")));
            this._Viewer.Size = new System.Drawing.Size(945, 587);
            this._Viewer.TabIndex = 1;
            this._Viewer.TemporaryScaleInternal = 0D;
            this._Viewer.View3D = false;
            this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._Viewer.ZoomEx = 15.047123889803848D;
            // 
            // _SelectionInfoControl
            // 
            this._SelectionInfoControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._SelectionInfoControl.CurrentInfoDataTable = null;
            this._SelectionInfoControl.CurrentMapLayer = null;
            this._SelectionInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectionInfoControl.FrozenColumns = ((byte)(0));
            this._SelectionInfoControl.LimitSelection = false;
            this._SelectionInfoControl.LimitSelectionTo = 0;
            this._SelectionInfoControl.Location = new System.Drawing.Point(3, 621);
            this._SelectionInfoControl.Name = "_SelectionInfoControl";
            this._SelectionInfoControl.Size = new System.Drawing.Size(945, 237);
            this._SelectionInfoControl.TabIndex = 2;
            // 
            // NTFAPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(951, 861);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.map_magnify_icon;
            this.MinimizeBox = false;
            this.Name = "NTFAPreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NTFA Import Preview";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._GisToolstrip.ResumeLayout(false);
            this._GisToolstrip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
