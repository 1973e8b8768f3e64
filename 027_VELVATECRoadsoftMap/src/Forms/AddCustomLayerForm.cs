/*
 * A dialog that either creates a custom map layer in the current view or edits an existing one,
 * covering its name, icon, point or line style, labels and selection look. The constructor builds
 * the icon picker and two 75x75 preview viewers, then LoadCustomPreview fills two scratch layers
 * from the view's existing layer or from stored defaults. The Change button opens a modal
 * rendering editor on the unselected scratch layer, and UpdatePreviewFromRenderForm copies the
 * edited settings back into both previews. Create or Accept then runs CreateCustomLayer, which
 * checks the name and writes the icon, name, style and rendering to the database.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Input;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using Microsoft.SqlServer.MessageBox;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
#endregion
namespace VELVATEC.Roadsoft.Map.Forms
{
    public partial class AddCustomLayerForm : Form
    {
        /// <summary>
        /// Set to true only when CreateCustomLayer reaches its end without an exception, so a
        /// caller can test it after the dialog closes.
        /// </summary>
        public bool LayerCreated { get; private set; }
        private RoadsoftLayerType _Layer;
        private ViewManager _ViewManager;
        /// <summary>
        /// Holds the icon that CreateCustomLayer saves. When it is null, a built-in pin image is
        /// stored instead.
        /// </summary>
        private C1PictureBox _IconBox;
        private FileDirectoryChooser _FileChooser;
        /// <summary>
        /// Scratch layer behind the "Unselected" preview. It is also the source of the style, label
        /// and selection settings that CreateCustomLayer copies onto the real layer.
        /// </summary>
        private ScratchMapLayer _CustomLayerBuilderUnselected;
        /// <summary>
        /// Scratch layer behind the "Selected" preview. Its one shape is marked selected, so its
        /// viewer shows the selection colour, opacity and width.
        /// </summary>
        private ScratchMapLayer _CustomLayerBuilderSelected;
        /// <summary>
        /// Editor created fresh on each Change click and disposed in UpdatePreviewFromRenderForm,
        /// so it is only valid between those two points.
        /// </summary>
        private LayerRenderingUI _LayerRendering;
        private DRAROVEL_ViewerWnd _RenderViewerUnselected;
        private DRAROVEL_ViewerWnd _RenderViewerSelected;
        private Form _RenderForm;
        /// <summary>
        /// Keeps the real label allocator setting. The preview layers have allocation switched off
        /// after each edit, so this field, not the scratch layers, supplies the value for the
        /// editor and for saving.
        /// </summary>
        private bool _CustomLayerUseAllocator;
        /// <summary>
        /// True selects the create path, with the Create/Cancel buttons and the CreateCustomLayer
        /// procedure. False selects the edit path, with the Accept button and the UpdateCustomLayer
        /// procedure.
        /// </summary>
        private bool _CreatingNewLayer;
        public AddCustomLayerForm(ViewManager viewManager, RoadsoftLayerType layerType, bool createLayer)
        {
            InitializeComponent();

            // Only one button set is shown. Creating hides Accept, and editing hides the
            // Create/Cancel panel.
            _CreatingNewLayer = createLayer;
            if (_CreatingNewLayer)
                _AcceptButton.Hide();
            else
                _CreatePanel.Hide();
            _ViewManager = viewManager;
            _Layer = layerType;
            Text = "Add " + layerType.Name + " Layer";

            _IconBox = new C1PictureBox();
            _IconBox.Size = new Size(75, 75);
            _IconBox.SizeMode = PictureBoxSizeMode.StretchImage;
            _IconBox.BorderStyle = BorderStyle.Fixed3D;
            // The module's stored icon bytes may be null or empty. In that case the icon box
            // starts with no image.
            byte[] iconBytes = SharedUtils.GetModule(layerType).UserIcon;
            if (iconBytes != null && iconBytes.Length > 0)
            {
                // The decoded image is copied into a new Bitmap before the stream is disposed,
                // because a GDI+ image made by Image.FromStream needs its stream to stay open for
                // its whole life.
                using (MemoryStream image = new MemoryStream(iconBytes))
                using (Image loaded = Image.FromStream(image))
                {
                    _IconBox.Image = new Bitmap(loaded);
                }
            }
            _IconPanel.Controls.Add(_IconBox);

            //Programatically add file explorer button
            _FileChooser = new FileDirectoryChooser();
            // Only the width is changed. The chooser keeps its own default height.
            _FileChooser.Size = new Size(300, _FileChooser.Size.Height);
            _FileChooser.Dock = DockStyle.Bottom;
            _FileChooser.Label = "";
            // Picking a file replaces the icon preview at once; see _FileChooser_PathChanged.
            _FileChooser.PathChanged += _FileChooser_PathChanged;
            _IconPanel.Controls.Add(_FileChooser);

            _RenderViewerUnselected = new DRAROVEL_ViewerWnd();
            _RenderViewerUnselected.Size = new Size(75, 75);
            _RenderViewerUnselected.AutoSize = false;
            _RenderViewerSelected = new DRAROVEL_ViewerWnd();
            _RenderViewerSelected.Size = new Size(75, 75);
            _RenderViewerSelected.AutoSize = false;
            // Each viewer goes in row 1, under its "Unselected" or "Selected" caption in row 0.
            // Column 1 is the 5-pixel gap.
            _AppearancePreviewPanel.Controls.Add(_RenderViewerUnselected, 0, 1);
            _AppearancePreviewPanel.Controls.Add(_RenderViewerSelected, 2, 1);

            // Must run after the viewers exist, because it attaches the scratch layers to them and
            // sets their selection properties.
            LoadCustomPreview();
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CustomAppearanceButton_Clicked(object sender, EventArgs e)
        {
            // The previews run with label allocation off. The saved setting is put back on both
            // scratch layers before the editor reads them, so the editor shows the real value.
            _CustomLayerBuilderUnselected.VectorParameters.Labels.Allocator = _CustomLayerUseAllocator;
            _CustomLayerBuilderSelected.VectorParameters.Labels.Allocator = _CustomLayerUseAllocator;
            _LayerRendering = new LayerRenderingUI();
            _LayerRendering.Dock = DockStyle.Fill;
            // The editor works on the unselected scratch layer. The selected one only gets the
            // results later, in UpdatePreviewFromRenderForm.
            _LayerRendering.InitializeMapLayer(_CustomLayerBuilderUnselected);
            _LayerRendering.LayerDisplayName = _CustomLayerNameTextBox.Text;

            _RenderForm = new Form();
            _RenderForm.Size = new Size(750, 750);
            _RenderForm.FormBorderStyle = FormBorderStyle.Sizable;
            _RenderForm.StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel panel = new TableLayoutPanel();
            panel.ColumnCount = 1;
            panel.RowCount = 3;
            panel.Dock = DockStyle.Fill;
            panel.AutoSize = true;
            panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _RenderForm.Controls.Add(panel);

            Panel buttonPanel = new Panel();
            buttonPanel.BorderStyle = BorderStyle.Fixed3D;
            buttonPanel.Dock = DockStyle.Fill;
            buttonPanel.AutoSize = true;

            Button okButton = new Button();
            okButton.Text = "Apply";
            okButton.Dock = DockStyle.Right;
            okButton.Image = Properties.Resources.accept;
            okButton.ImageAlign = ContentAlignment.MiddleLeft;
            // Apply only hides the dialog. Hiding a modal form ends ShowDialog, so control returns
            // to the line after ShowDialog below.
            okButton.Click += (buttonSender, args) =>
            {
                _RenderForm.Hide();
            };

            panel.Controls.Add(_LayerRendering, 0, 0);
            panel.Controls.Add(buttonPanel, 0, 1);
            panel.Controls.Add(okButton, 0, 2);


            // Replaces the 750-pixel height with this form's height. The width stays 750.
            _RenderForm.Height = Height;
            _RenderForm.ShowDialog(this);

            // Runs on every return from ShowDialog, so settings are copied back however the editor
            // window was closed.
            UpdatePreviewFromRenderForm();
        }

        private void _FileChooser_PathChanged(object sender, EventArgs e)
        {
            // A cleared path leaves the current icon in place rather than removing it.
            if (_FileChooser.Path.IsNullOrEmpty())
                return;
            _IconBox.Image = Image.FromFile(_FileChooser.Path);
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Used by the Create button. The dialog closes only when saving succeeded, so after a
            // validation message or an error the user can correct the input and try again.
            if (CreateCustomLayer())
                this.Close();
        }

        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            // Used by the Accept button, which is only shown when editing. It saves after a Yes
            // answer but, unlike Create, leaves the dialog open.
            if (MessageBox.Show(this, "Updating custom layer properties will affect all users. Continue?",
                "Change Custom Properties?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                CreateCustomLayer();
        }

        /// <summary>
        /// Checks the name, then loads or creates the map layer and writes the icon, description,
        /// style, selection, labels and rendering. Returns false after any validation message or
        /// caught exception, and true only when every step completed.
        /// </summary>
        private bool CreateCustomLayer()
        {
            String layerName = _CustomLayerNameTextBox.Text;
            // An empty text box blocks saving. Names made only of spaces are not caught by this
            // test.
            if (layerName.IsNullOrEmpty())
            {
                MessageBox.Show(this, "Layer name cannot be empty.", "Invalid Layer Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Because && binds tighter than ||, this reads as (ID < 1000 and Name matches) or (ID
            // >= 1000 and Description matches and LayerID differs from _Layer.ID). Example:
            // editing layer 1000 while keeping its own description, the only match has LayerID
            // equal to _Layer.ID, so the second branch is false and saving proceeds.
            if (RoadsoftLayerType.Modules.Any(layerType =>
                                              layerType.ID < 1000 && layerType.Name.EqualsIgnoreCase(layerName) ||
                                              layerType.ID >= 1000 && layerType.Description.EqualsIgnoreCase(layerName) &&
                                                !(layerType.LayerID == _Layer.ID)))
            {
                MessageBox.Show(this, "Layer name is associated with another layer.", "Invalid Layer Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            EntityMirrorMapLayer layer = null;
            try
            {
                VELVATEC.Roadsoft.Core.View view = _ViewManager.CurrentView;
                if (!_CreatingNewLayer)
                {
                    // Editing expects the layer to already be in the current view. The cast fails
                    // into the catch block if it is a different layer kind.
                    layer = (EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[_Layer];
                }
                else
                {
                    // LoadCustomLayer takes the view by ref, so view may be replaced. The
                    // CreateCustomLayer procedure below uses view.ID read after this call.
                    layer = (EntityMirrorMapLayer)VELVATEC.Roadsoft.Core.View.LoadCustomLayer(ref view, _Layer);
                }
                if (_IconBox.Image != null)
                {
                    // The image is turned into bytes with ImageConverter and stored on the module
                    // type. That is the same UserIcon that the constructor reads back for this
                    // layer type.
                    layer.DBSet.RoadsoftModuleType.UpdateUserIcon((byte[])new ImageConverter().ConvertTo(_IconBox.Image, typeof(byte[])),
                        (IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo);
                }
                else
                {
                    layer.DBSet.RoadsoftModuleType.UpdateUserIcon((byte[])new ImageConverter().ConvertTo(Properties.Resources.drawing_pin16, typeof(byte[])),
                        (IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo);
                }
                layer.DBSet.RoadsoftLayerType.UpdateDescription(layerName, (IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo);
                if (_CreatingNewLayer)
                {
                    // New layers get only the point and line style from the scratch layer. The
                    // full set of style values is written later, through SaveRendering.
                    DALUtils.Procs.ExecuteNonQuery((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "CreateCustomLayer", "@ViewID", view.ID, "@LayerType", (short)layer.RSLayerType.ID, "@DisplayName", layerName);
                    FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Point, layer.VectorParameters.Point);
                    FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Line, layer.VectorParameters.Line);
                }
                else
                {
                    // ID 1000 is handled as a point layer everywhere in this form, and any other
                    // ID as a line layer. Only the matching parameter group is copied and sent to
                    // UpdateCustomLayer.
                    if (_Layer.ID == 1000)
                    {
                        FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Point, layer.VectorParameters.Point);
                        DALUtils.Procs.ExecuteNonQuery((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "UpdateCustomLayer",
                            "@LayerType", layer.DBSet.RoadsoftLayerType.LayerID, "@DisplayName", layerName,
                            "@Color", layer.VectorParameters.Point.ColorOle, "@Pattern", layer.VectorParameters.Point.Pattern,
                            "@Style", (int)layer.VectorParameters.Point.Style, "@Width", layer.VectorParameters.Point.Size,
                            "@OutlineColor", layer.VectorParameters.Point.OutlineColorOle, "@OutlinePattern", layer.VectorParameters.Point.OutlinePattern,
                            "@OutlineStyle", layer.VectorParameters.Point.OutlineStyle, "@OutlineWidth", layer.VectorParameters.Point.OutlineWidth,
                            "@Transparency", layer.Transparency,
                            "@SelectionColor", layer.SelectionColorOle, "@SelectionOpacity", layer.SelectionOpacity, "@SelectionWidth", layer.SelectionWidth);
                    }
                    else
                    {
                        FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Line, layer.VectorParameters.Line);
                        DALUtils.Procs.ExecuteNonQuery((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "UpdateCustomLayer",
                            "@LayerType", layer.DBSet.RoadsoftLayerType.LayerID, "@DisplayName", layerName,
                            "@Color", layer.VectorParameters.Line.ColorOle, "@Pattern", layer.VectorParameters.Line.Pattern,
                            "@Style", (int)layer.VectorParameters.Line.Style, "@Width", layer.VectorParameters.Line.Width,
                            "@OutlineColor", layer.VectorParameters.Line.OutlineColorOle, "@OutlinePattern", layer.VectorParameters.Line.OutlinePattern,
                            "@OutlineStyle", layer.VectorParameters.Line.OutlineStyle, "@OutlineWidth", layer.VectorParameters.Line.OutlineWidth,
                            "@Transparency", layer.Transparency, 
                            "@SelectionColor", layer.SelectionColorOle, "@SelectionOpacity", layer.SelectionOpacity, "@SelectionWidth", layer.SelectionWidth);
                    }
                }
                // Selection settings come from the "Selected" preview viewer. LoadCustomPreview
                // and UpdatePreviewFromRenderForm keep that viewer in step with the edits.
                layer.SelectionColor = _RenderViewerSelected.SelectionColor;
                layer.SelectionOpacity = (short)_RenderViewerSelected.SelectionTransparency;
                layer.SelectionWidth = (byte)_RenderViewerSelected.SelectionWidth;
                layer.DisplayName = layerName;

                //Copy labels
                string labelField = _CustomLayerBuilderUnselected.LabelManager.UserLabelFieldName;
                // A label field named "label", in any letter case, is stored as an empty field
                // name. Any other name is stored as given.
                if (labelField.EqualsIgnoreCase("label"))
                    layer.LabelManager.UserLabelFieldName = string.Empty;
                else
                    layer.LabelManager.UserLabelFieldName = labelField;
                VELVATEC.Tatuk.FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Labels, layer.VectorParameters.Labels);
                // Label parameters are copied from a scratch layer whose allocator was forced off,
                // so the kept setting overwrites it here.
                layer.VectorParameters.Labels.Allocator = _CustomLayerUseAllocator;
                // A null field name skips applying label data, but the labels are still pushed to
                // the legend below.
                if (labelField != null)
                {
                    layer.LabelManager.ApplyLabelFieldDataToLayer(labelField);
                }
                layer.LegendManager.SetLabels(layer.VectorParameters.Labels);

                using (var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection())
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        // Saving the rendering runs in its own transaction on a fresh connection.
                        // The earlier icon, description and procedure writes are not part of it,
                        // so they stay even if this step throws.
                        layer.SaveRendering(transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from loading the layer onward is shown to the user instead of being
                // thrown. LayerCreated stays unchanged and the caller gets false.
                ExceptionMessageBox em = new ExceptionMessageBox(ex);
                em.Show(this);
                return false;
            }
            LayerCreated = true;
            return true;
        }

        /// <summary>
        /// Rebuilds both preview scratch layers. Each one is disposed first if it exists, then
        /// filled from the view's current layer or, if the view has none, from the database
        /// defaults for the layer type. Each preview gets a single point at the origin or a
        /// corner-to-corner arc, so the style shows across the whole 75x75 viewer.
        /// </summary>
        private void LoadCustomPreview()
        {
            if (_CustomLayerBuilderUnselected != null)
                _CustomLayerBuilderUnselected.Dispose();
            _CustomLayerBuilderUnselected = new ScratchMapLayer();
            _CustomLayerBuilderUnselected.OpenLayer();
            // Point geometry for ID 1000 and line geometry for every other ID, the same split used
            // in CreateCustomLayer.
            _CustomLayerBuilderUnselected.VectorTypes = _Layer.ID == 1000 ? VectorType.Point : VectorType.Line;
            // The view already has this layer type when editing, or when creating a type that is
            // already present. Its styles, labels, name and selection values then seed the
            // previews.
            if (_ViewManager.CurrentView.MapLayers.Any(layer => layer.RSLayerType == _Layer))
            {
                FeatureParameters.CopyValues(_ViewManager.CurrentView.MapLayers[_Layer].VectorParameters.Point, _CustomLayerBuilderUnselected.VectorParameters.Point);
                FeatureParameters.CopyValues(_ViewManager.CurrentView.MapLayers[_Layer].VectorParameters.Line, _CustomLayerBuilderUnselected.VectorParameters.Line);
                FeatureParameters.CopyValues(_ViewManager.CurrentView.MapLayers[_Layer].VectorParameters.Labels, _CustomLayerBuilderUnselected.VectorParameters.Labels);
                _CustomLayerBuilderUnselected.DisplayName = _ViewManager.CurrentView.MapLayers[_Layer].DisplayName;
                _CustomLayerNameTextBox.Text = _ViewManager.CurrentView.MapLayers[_Layer].DisplayName;
                _RenderViewerUnselected.SelectionColor = _ViewManager.CurrentView.MapLayers[_Layer].SelectionColor;
                _RenderViewerUnselected.SelectionTransparency = _ViewManager.CurrentView.MapLayers[_Layer].SelectionOpacity;
                _RenderViewerUnselected.SelectionWidth = _ViewManager.CurrentView.MapLayers[_Layer].SelectionWidth;
            }
            else
            {
                // When the view has no such layer, the preview starts from the stored defaults for
                // the type and an empty name. The default selection look is yellow, transparency
                // 100 and width 2.
                var layerDefault = LayerDefaultLookup.Retrieve((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, _Layer);
                _CustomLayerBuilderUnselected.DisplayName = layerDefault.DescriptiveName;
                if (_Layer.ID == 1000)
                {
                    _CustomLayerBuilderUnselected.VectorParameters.Point.ColorOle = layerDefault.Color;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.Pattern = (Pattern)layerDefault.Pattern;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.Style = (PointStyle)layerDefault.Style;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.Size = layerDefault.Width;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.OutlineColorOle = layerDefault.OutlineColor;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.OutlinePattern = (Pattern)layerDefault.OutlinePattern;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.OutlineStyle = (LineStyle)layerDefault.OutlineStyle;
                    _CustomLayerBuilderUnselected.VectorParameters.Point.OutlineWidth = (byte)layerDefault.OutlineWidth;
                }
                else
                {
                    _CustomLayerBuilderUnselected.VectorParameters.Line.ColorOle = layerDefault.Color;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.Pattern = (Pattern)layerDefault.Pattern;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.Style = (LineStyle)layerDefault.Style;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.Width = (byte)layerDefault.Width;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.OutlineColorOle = layerDefault.OutlineColor;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.OutlinePattern = (Pattern)layerDefault.OutlinePattern;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.OutlineStyle = (LineStyle)layerDefault.OutlineStyle;
                    _CustomLayerBuilderUnselected.VectorParameters.Line.OutlineWidth = (byte)layerDefault.OutlineWidth;
                }

                _RenderViewerUnselected.SelectionColor = Color.Yellow;
                _RenderViewerUnselected.SelectionTransparency = 100;
                _RenderViewerUnselected.SelectionWidth = 2;
                _CustomLayerNameTextBox.Text = "";
            }

            // Saved before the editor first opens. CustomAppearanceButton_Clicked writes it back
            // onto the scratch layers.
            _CustomLayerUseAllocator = _CustomLayerBuilderUnselected.VectorParameters.Labels.Allocator;
            _CustomLayerBuilderUnselected.AddLayerToViewer(_RenderViewerUnselected);
            // Both previews use the square from -180 to 180 on each axis. The arc below runs from
            // (-180,-180) to (180,180), so it spans the view diagonally, and FullExtent at the end
            // fits it.
            _CustomLayerBuilderUnselected.Extent = Extent.Create(-180.0, 180.0, -180.0, 180.0);
            if (_Layer.ID == 1000)
            {
                DRAROVEL_Shape shape = _CustomLayerBuilderUnselected.CreateShape(DRAROVEL_ShapeType.Point);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(DRAROVEL_Utils.GisPoint(0.0, 0.0));
                shape.Unlock();

                if (_CustomLayerBuilderSelected != null)
                    _CustomLayerBuilderSelected.Dispose();
                _CustomLayerBuilderSelected = new ScratchMapLayer();
                _CustomLayerBuilderSelected.OpenLayer();
                _CustomLayerBuilderSelected.VectorTypes = VectorType.Point;
                _CustomLayerBuilderSelected.AddLayerToViewer(_RenderViewerSelected);
                _CustomLayerBuilderSelected.Extent = Extent.Create(-180.0, 180.0, -180.0, 180.0);
                shape = _CustomLayerBuilderSelected.CreateShape(DRAROVEL_ShapeType.Point);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(DRAROVEL_Utils.GisPoint(0.0, 0.0));
                ((DRAROVEL_ShapePoint)shape.MakeEditable()).IsSelected = true;
                shape.Unlock();
            }
            else
            {
                DRAROVEL_Shape shape = _CustomLayerBuilderUnselected.CreateShape(DRAROVEL_ShapeType.Arc);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(DRAROVEL_Utils.GisPoint(-180.0, -180.0));
                shape.AddPoint(DRAROVEL_Utils.GisPoint(180.0, 180.0));
                shape.Unlock();

                if (_CustomLayerBuilderSelected != null)
                {
                    // Only the line branch detaches the old selected layer from its map before
                    // disposing it. The point branch disposes it directly.
                    _CustomLayerBuilderSelected.RemoveLayerFromMap();
                    _CustomLayerBuilderSelected.Dispose();
                }
                _CustomLayerBuilderSelected = new ScratchMapLayer();
                _CustomLayerBuilderSelected.OpenLayer();
                _CustomLayerBuilderSelected.VectorTypes = VectorType.Line;
                _CustomLayerBuilderSelected.AddLayerToViewer(_RenderViewerSelected);
                _CustomLayerBuilderSelected.Extent = Extent.Create(-180.0, 180.0, -180.0, 180.0);
                shape = _CustomLayerBuilderSelected.CreateShape(DRAROVEL_ShapeType.Arc);
                shape.Lock(DRAROVEL_Lock.Extent);
                shape.AddPart();
                shape.AddPoint(DRAROVEL_Utils.GisPoint(-180.0, -180.0));
                shape.AddPoint(DRAROVEL_Utils.GisPoint(180.0, 180.0));
                ((DRAROVEL_ShapeArc)shape.MakeEditable()).IsSelected = true;
                shape.Unlock();
            }

            //Copy Labels
            VELVATEC.Tatuk.FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Point, _CustomLayerBuilderSelected.VectorParameters.Point);
            // The selected preview takes the same styles, labels and name as the unselected one,
            // so the two differ only in the selection marking.
            VELVATEC.Tatuk.FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Line, _CustomLayerBuilderSelected.VectorParameters.Line);
            VELVATEC.Tatuk.FeatureParameters.CopyValues(_CustomLayerBuilderUnselected.VectorParameters.Labels, _CustomLayerBuilderSelected.VectorParameters.Labels);

            _CustomLayerBuilderSelected.DisplayName = _CustomLayerBuilderUnselected.DisplayName;
            // Selection values are read from the unselected viewer, which the branches above
            // filled from the layer or from the defaults.
            _RenderViewerSelected.SelectionColor = _RenderViewerUnselected.SelectionColor;
            _RenderViewerSelected.SelectionTransparency = _RenderViewerUnselected.SelectionTransparency;
            _RenderViewerSelected.SelectionWidth = _RenderViewerUnselected.SelectionWidth;

            // Zooms each viewer to its layer's extent so the shape fills the 75x75 view.
            _RenderViewerUnselected.FullExtent();
            _RenderViewerSelected.FullExtent();
        }

        /// <summary>
        /// Copies what the rendering editor produced into both scratch layers and both viewers,
        /// then disposes the editor and its form. It must run after every ShowDialog, because the
        /// next Change click builds a new editor and form.
        /// </summary>
        private void UpdatePreviewFromRenderForm()
        {
            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Point, _CustomLayerBuilderUnselected.VectorParameters.Point);
            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Line, _CustomLayerBuilderUnselected.VectorParameters.Line);
            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Labels, _CustomLayerBuilderUnselected.VectorParameters.Labels);
            // Selection values go onto the unselected scratch layer and from there to the selected
            // viewer. CreateCustomLayer later reads them from that viewer.
            _CustomLayerBuilderUnselected.SelectionColor = _LayerRendering.PreviewLayer.SelectionColor;
            _CustomLayerBuilderUnselected.SelectionOpacity = _LayerRendering.PreviewLayer.SelectionOpacity;
            _CustomLayerBuilderUnselected.SelectionWidth = _LayerRendering.PreviewLayer.SelectionWidth;

            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Point, _CustomLayerBuilderSelected.VectorParameters.Point);
            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Line, _CustomLayerBuilderSelected.VectorParameters.Line);
            FeatureParameters.CopyValues(_LayerRendering.PreviewLayer.VectorParameters.Labels, _CustomLayerBuilderSelected.VectorParameters.Labels);
            _RenderViewerSelected.SelectionColor = _CustomLayerBuilderUnselected.SelectionColor;
            _RenderViewerSelected.SelectionTransparency = _CustomLayerBuilderUnselected.SelectionOpacity;
            _RenderViewerSelected.SelectionWidth = _CustomLayerBuilderUnselected.SelectionWidth;

            // The editor can also rename the layer, so the name box is refreshed from it.
            _CustomLayerNameTextBox.Text = _LayerRendering.LayerDisplayName;
            // Keeps the allocator choice made in the editor, then switches allocation off on both
            // previews. The real value goes back on before the next edit and when saving.
            _CustomLayerUseAllocator = _CustomLayerBuilderUnselected.VectorParameters.Labels.Allocator;
            _CustomLayerBuilderUnselected.VectorParameters.Labels.Allocator = false;
            _CustomLayerBuilderSelected.VectorParameters.Labels.Allocator = false;
            // Redraws both previews with the new settings before the editor objects are released
            // below.
            _CustomLayerBuilderUnselected.Update();
            _CustomLayerBuilderSelected.Update();
            _LayerRendering.Dispose();
            _RenderForm.Dispose();
        }
    }
}
