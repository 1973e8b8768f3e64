using DALRINOR.WinForms.Controls.Extensions;
using DALRINOR.WinForms.Controls.Util;
using DALRINOR.Common;
using VELVATEC.Roadsoft.Map;
using System.Windows.Forms;
using System.ComponentModel;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.SignInventory;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using C1.Win.C1SuperTooltip;
using VELVATEC.Common.DB;
using DALRINOR.Entity.Storage;
using WeifenLuo.WinFormsUI.Docking;
/* MapViewerForm.Designer.cs */
namespace VELVATEC.Roadsoft.Map
{
    public partial class MapViewerForm : RSLDCBaseDockableForm
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
         components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVATEC.Roadsoft.Map.MapViewerForm));
         LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem draroVel_CSUnknownCoordinateSystem1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
         LorlaRel.RENNORIX.DRAROVEL_CSUnits draroVel_CSUnits1 = new LorlaRel.RENNORIX.DRAROVEL_CSUnits();
         _MapMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         _ViewModuleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MultiEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _OpenDataInterfaceMenu = new System.Windows.Forms.ToolStripMenuItem();
         _OpenMapAnnotations = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         _LayerPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _LabelsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _LabelsOnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _LabelsOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         _MapZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapMenuZoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapMenuZoomPreviousExtentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapMenuZoomFullExtentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapMenuZoomSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapMenuZoomJurisdictionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         _AddFeatureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
         _PrintMapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapStatus = new System.Windows.Forms.StatusStrip();
         _ActiveLayerLabel = new System.Windows.Forms.ToolStripStatusLabel();
         _MapCoordinatesLabel = new System.Windows.Forms.ToolStripStatusLabel();
         _RootToolStripContainer = new System.Windows.Forms.ToolStripContainer();
         _Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
         _MapToolStrip = new System.Windows.Forms.ToolStrip();
         _SelectDropDownButton = new System.Windows.Forms.ToolStripSplitButton();
         _SelectByParentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
         _SelectClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
         _StickyModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _ClearSelectionButton = new System.Windows.Forms.ToolStripButton();
         _PanButton = new System.Windows.Forms.ToolStripButton();
         _MeasureButton = new System.Windows.Forms.ToolStripButton();
         _SingleSelectButton = new System.Windows.Forms.ToolStripButton();
         _toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
         _ZoomButton = new System.Windows.Forms.ToolStripButton();
         _ZoomExButton = new System.Windows.Forms.ToolStripButton();
         _ZoomInButton = new System.Windows.Forms.ToolStripButton();
         _ZoomOutButton = new System.Windows.Forms.ToolStripButton();
         _ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
         _ZoomToSelectionButton = new System.Windows.Forms.ToolStripButton();
         _toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         _ExtentOptionsButton = new System.Windows.Forms.ToolStripDropDownButton();
         _ZoomToPreviousExtentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _ZoomToLayerExtentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _ZoomToJurisdictionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
         _PrintMapButton = new System.Windows.Forms.ToolStripButton();
         _InformationButton = new System.Windows.Forms.ToolStripButton();
         _LegendButton = new System.Windows.Forms.ToolStripButton();
         _MinimapButton = new System.Windows.Forms.ToolStripButton();
         _FindButton = new System.Windows.Forms.ToolStripButton();
         _NetworkDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
         _toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         _ViewModuleButton = new System.Windows.Forms.ToolStripButton();
         _toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
         _AddFeatureButton = new System.Windows.Forms.ToolStripDropDownButton();
         _toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
         _ProjectDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
         _RMaintDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
         _SMSCrashInterfaceButton = new System.Windows.Forms.ToolStripButton();
         _SelectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         _SelectPointRectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _SelectCircleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _SelectLassoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _SelectPolyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _SelectToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
         _OldSelectClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _SelectToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         _OldStickySelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         _ScaleBar = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale();
         _ScalebarContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         _ScaleBarMenuUnitsFoot = new System.Windows.Forms.ToolStripMenuItem();
         _ScaleBarMenuUnitsMile = new System.Windows.Forms.ToolStripMenuItem();
         _ScaleBarMenuUnitsMeter = new System.Windows.Forms.ToolStripMenuItem();
         _ScaleBarMenuUnitsKilometer = new System.Windows.Forms.ToolStripMenuItem();
         _ScaleBarMenuUnitsYard = new System.Windows.Forms.ToolStripMenuItem();
         _ScalebarSeparator = new System.Windows.Forms.ToolStripSeparator();
         _ScalebarMenuHideScalebar = new System.Windows.Forms.ToolStripMenuItem();
         _Tooltip = new System.Windows.Forms.ToolTip(this.components);
         _MapModeToolToast = new System.Windows.Forms.ToolTip(this.components);
         _AttributeTooltip = new System.Windows.Forms.ToolTip(this.components);
         _CrashTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
         _MapCoordinatesFormatContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         _DecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _DegreesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _GoogleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _BingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         _MapCoordinatesLinkContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
         this._MapMenuStrip.SuspendLayout();
         this._MapStatus.SuspendLayout();
         this._RootToolStripContainer.ContentPanel.SuspendLayout();
         this._RootToolStripContainer.TopToolStripPanel.SuspendLayout();
         this._RootToolStripContainer.SuspendLayout();
         this._MapToolStrip.SuspendLayout();
         this._SelectContextMenuStrip.SuspendLayout();
         this._TableLayoutPanel.SuspendLayout();
         this._ScalebarContextMenuStrip.SuspendLayout();
         this._MapCoordinatesFormatContextMenuStrip.SuspendLayout();
         this._MapCoordinatesLinkContextMenuStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // _MapMenuStrip
         // 
         this._MapMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ViewModuleMenuItem,
            this._MultiEditMenuItem,
            this._OpenDataInterfaceMenu,
            this._OpenMapAnnotations,
            toolStripSeparator2,
            this._LayerPropertiesMenuItem,
            this._LabelsMenuItem,
            toolStripSeparator1,
            this._MapZoomMenuItem,
            toolStripSeparator4,
            this._AddFeatureMenuItem,
            toolStripSeparator3,
            this._PrintMapMenuItem});
         this._MapMenuStrip.Name = "_MapMenuStrip";
         this._MapMenuStrip.Size = new System.Drawing.Size(189, 226);
         this._MapMenuStrip.ItemAdded += new System.Windows.Forms.ToolStripItemEventHandler(this._MapMenuStrip_ItemAdded);
         // 
         // _ViewModuleMenuItem
         // 
         this._ViewModuleMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.layout;
         this._ViewModuleMenuItem.Name = "_ViewModuleMenuItem";
         this._ViewModuleMenuItem.Size = new System.Drawing.Size(188, 22);
         this._ViewModuleMenuItem.Text = "View Module...";
         this._ViewModuleMenuItem.Click += new System.EventHandler(this._ViewModuleButton_Click);
         // 
         // _Viewer
         // 
         this._Viewer.AllowDrop = true;
         this._Viewer.BackColor = System.Drawing.SystemColors.Window;
         this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this._Viewer.ContextMenuStrip = this._MapMenuStrip;
         this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
         draroVel_CSUnknownCoordinateSystem1.DescriptionEx = null;
         draroVel_CSUnknownCoordinateSystem1.ReversedCoordinates = false;
         this._Viewer.CS = draroVel_CSUnknownCoordinateSystem1;
         this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
         this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
         this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.DIGITIZER_1;
         this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
         this._Viewer.FullPaint = true;
         this._Viewer.Location = new System.Drawing.Point(0, 0);
         this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
         this._Viewer.Name = "_Viewer";
         this._Viewer.PrinterModeForceBitmap = false;
         this._Viewer.PrinterTileSize = 2700;
         this._Viewer.PrintFooter = null;
         this._Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F);
         this._Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
         this._Viewer.PrintSubtitle = null;
         this._Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
         this._Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
         this._Viewer.PrintTitle = null;
         this._Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
         this._Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
         this._Viewer.RotationAngle = 0D;
         this._Viewer.ScaleAsFloat = 1D;
         this._Viewer.ScaleAsText = "1:1";
         this._Viewer.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this._Viewer.SelectionColor = System.Drawing.Color.White;
         this._Viewer.SelectionPattern = null;
         this._Viewer.Size = new System.Drawing.Size(1043, 455);
         this._Viewer.TabIndex = 0;
         this._Viewer.TemporaryScaleInternal = 0D;
         this._Viewer.View3D = false;
         this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
         this._Viewer.Zoom = 0D;
         this._Viewer.ZoomEx = 0D;
         this._Viewer.DoubleClick += new System.EventHandler(this._Viewer_DoubleClick);
         this._Viewer.DragDrop += new System.Windows.Forms.DragEventHandler(this._Viewer_DragDrop);
         this._Viewer.DragOver += new System.Windows.Forms.DragEventHandler(this._Viewer_DragOver);
         this._Viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseDown);
         this._Viewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Viewer_MouseUp);
         // 
         // _MultiEditMenuItem
         // 
         this._MultiEditMenuItem.Name = "_MultiEditMenuItem";
         this._MultiEditMenuItem.Size = new System.Drawing.Size(188, 22);
         this._MultiEditMenuItem.Text = "Multi-edit Selection...";
         this._MultiEditMenuItem.Click += new System.EventHandler(this._MultiEditMenuItem_Click);
         // 
         // _OpenDataInterfaceMenu
         // 
         this._OpenDataInterfaceMenu.Name = "_OpenDataInterfaceMenu";
         this._OpenDataInterfaceMenu.Size = new System.Drawing.Size(188, 22);
         this._OpenDataInterfaceMenu.Text = "Open Data Interface...";
         this._OpenDataInterfaceMenu.Click += new System.EventHandler(this._OpenDataInterfaceMenu_Click);
         // 
         // _OpenMapAnnotations
         // 
         this._OpenMapAnnotations.Name = "_OpenMapAnnotations";
         this._OpenMapAnnotations.Size = new System.Drawing.Size(188, 22);
         this._OpenMapAnnotations.Text = "View Map Annotations...";
         this._OpenMapAnnotations.Click += new System.EventHandler(this._OpenMapAnnotations_Click);
         // 
         // toolStripSeparator2
         // 
         toolStripSeparator2.Name = "toolStripSeparator2";
         toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
         // 
         // _LayerPropertiesMenuItem
         // 
         this._LayerPropertiesMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.options;
         this._LayerPropertiesMenuItem.Name = "_LayerPropertiesMenuItem";
         this._LayerPropertiesMenuItem.Size = new System.Drawing.Size(188, 22);
         this._LayerPropertiesMenuItem.Text = "Layer Properties...";
         this._LayerPropertiesMenuItem.Click += new System.EventHandler(this.ShowLayerProperties);
         // 
         // _LabelsMenuItem
         // 
         this._LabelsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._LabelsOnMenuItem,
            this._LabelsOffMenuItem});
         this._LabelsMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.font;
         this._LabelsMenuItem.Name = "_LabelsMenuItem";
         this._LabelsMenuItem.Size = new System.Drawing.Size(188, 22);
         this._LabelsMenuItem.Text = "Labels";
         // 
         // _LabelsOnMenuItem
         // 
         this._LabelsOnMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.font_add;
         this._LabelsOnMenuItem.Name = "_LabelsOnMenuItem";
         this._LabelsOnMenuItem.Size = new System.Drawing.Size(256, 22);
         this._LabelsOnMenuItem.Text = "Toggle Labels On for Visible Layers";
         this._LabelsOnMenuItem.Click += new System.EventHandler(ToggleLabels);
         // 
         // _LabelsOffMenuItem
         // 
         this._LabelsOffMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.font_delete;
         this._LabelsOffMenuItem.Name = "_LabelsOffMenuItem";
         this._LabelsOffMenuItem.Size = new System.Drawing.Size(256, 22);
         this._LabelsOffMenuItem.Text = "Toggle Labels Off for Visible Layers";
         this._LabelsOffMenuItem.Click += new System.EventHandler(ToggleLabels);
         // 
         // toolStripSeparator1
         // 
         toolStripSeparator1.Name = "toolStripSeparator1";
         toolStripSeparator1.Size = new System.Drawing.Size(185, 6);
         // 
         // _MapZoomMenuItem
         // 
         this._MapZoomMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MapMenuZoomOutMenuItem,
            this._MapMenuZoomPreviousExtentMenuItem,
            this._MapMenuZoomFullExtentMenuItem,
            this._MapMenuZoomSelectionMenuItem,
            this._MapMenuZoomJurisdictionMenuItem});
         this._MapZoomMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit;
         this._MapZoomMenuItem.Name = "_MapZoomMenuItem";
         this._MapZoomMenuItem.Size = new System.Drawing.Size(188, 22);
         this._MapZoomMenuItem.Text = "Zoom to Target";
         // 
         // _MapMenuZoomOutMenuItem
         // 
         this._MapMenuZoomOutMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_out;
         this._MapMenuZoomOutMenuItem.Name = "_MapMenuZoomOutMenuItem";
         this._MapMenuZoomOutMenuItem.Size = new System.Drawing.Size(204, 22);
         this._MapMenuZoomOutMenuItem.Text = "Zoom Out";
         this._MapMenuZoomOutMenuItem.Click += new System.EventHandler(this.ZoomTo_Click);
         // 
         // _MapMenuZoomPreviousExtentMenuItem
         // 
         this._MapMenuZoomPreviousExtentMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.PreviousExtent;
         this._MapMenuZoomPreviousExtentMenuItem.Name = "_MapMenuZoomPreviousExtentMenuItem";
         this._MapMenuZoomPreviousExtentMenuItem.Size = new System.Drawing.Size(204, 22);
         this._MapMenuZoomPreviousExtentMenuItem.Text = "Zoom to Previous Extent";
         this._MapMenuZoomPreviousExtentMenuItem.Click += new System.EventHandler(this.ZoomTo_Click);
         // 
         // _MapMenuZoomFullExtentMenuItem
         // 
         this._MapMenuZoomFullExtentMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent;
         this._MapMenuZoomFullExtentMenuItem.Name = "_MapMenuZoomFullExtentMenuItem";
         this._MapMenuZoomFullExtentMenuItem.Size = new System.Drawing.Size(204, 22);
         this._MapMenuZoomFullExtentMenuItem.Text = "Zoom To Full Extent";
         this._MapMenuZoomFullExtentMenuItem.Click += new System.EventHandler(this.ZoomTo_Click);
         // 
         // _MapMenuZoomSelectionMenuItem
         // 
         this._MapMenuZoomSelectionMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.selections_go;
         this._MapMenuZoomSelectionMenuItem.Name = "_MapMenuZoomSelectionMenuItem";
         this._MapMenuZoomSelectionMenuItem.Size = new System.Drawing.Size(204, 22);
         this._MapMenuZoomSelectionMenuItem.Text = "Zoom to Selection";
         this._MapMenuZoomSelectionMenuItem.Click += new System.EventHandler(this.ZoomTo_Click);
         // 
         // _MapMenuZoomJurisdictionMenuItem
         // 
         this._MapMenuZoomJurisdictionMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_Jurisdiction;
         this._MapMenuZoomJurisdictionMenuItem.Name = "_MapMenuZoomJurisdictionMenuItem";
         this._MapMenuZoomJurisdictionMenuItem.Size = new System.Drawing.Size(204, 22);
         this._MapMenuZoomJurisdictionMenuItem.Text = "Zoom to Jurisdiction";
         // 
         // toolStripSeparator4
         // 
         toolStripSeparator4.Name = "toolStripSeparator4";
         toolStripSeparator4.Size = new System.Drawing.Size(185, 6);
         // 
         // _AddFeatureMenuItem
         // 
         this._AddFeatureMenuItem.Name = "_AddFeatureMenuItem";
         this._AddFeatureMenuItem.Size = new System.Drawing.Size(188, 22);
         this._AddFeatureMenuItem.Text = "Add Feature";
         // 
         // toolStripSeparator3
         // 
         toolStripSeparator3.Name = "toolStripSeparator3";
         toolStripSeparator3.Size = new System.Drawing.Size(185, 6);
         // 
         // _PrintMapMenuItem
         // 
         this._PrintMapMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
         this._PrintMapMenuItem.Name = "_PrintMapMenuItem";
         this._PrintMapMenuItem.Size = new System.Drawing.Size(188, 22);
         this._PrintMapMenuItem.Text = "&Print Map...";
         this._PrintMapMenuItem.Click += new System.EventHandler(this._PrintMapButton_Click);
         // 
         // _MapStatus
         // 
         this._MapStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this._MapStatus.Dock = System.Windows.Forms.DockStyle.None;
         this._MapStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F);
         this._MapStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ActiveLayerLabel,
            this._MapCoordinatesLabel});
         this._MapStatus.Location = new System.Drawing.Point(0, 490);
         this._MapStatus.Name = "_MapStatus";
         this._MapStatus.ShowItemToolTips = true;
         this._MapStatus.Size = new System.Drawing.Size(858, 22);
         this._MapStatus.SizingGrip = false;
         this._MapStatus.TabIndex = 1;
         // 
         // _ActiveLayerLabel
         // 
         this._ActiveLayerLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
         this._ActiveLayerLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
         this._ActiveLayerLabel.IsLink = true;
         this._ActiveLayerLabel.Name = "_ActiveLayerLabel";
         this._ActiveLayerLabel.Size = new System.Drawing.Size(119, 17);
         this._ActiveLayerLabel.Text = "Active Layer:  Road";
         this._ActiveLayerLabel.ToolTipText = "Click to change the Active Layer\'s properties (color, size, shape, etc.).";
         this._ActiveLayerLabel.Click += new System.EventHandler(this.ShowLayerProperties);
         // 
         // _MapCoordinatesLabel
         // 
         this._MapCoordinatesLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
         this._MapCoordinatesLabel.Name = "_MapCoordinatesLabel";
         this._MapCoordinatesLabel.Size = new System.Drawing.Size(4, 17);
         this._MapCoordinatesLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this._MapCoordinatesLabel_MouseUp);
         // 
         // _RootToolStripContainer
         // 
         this._TableLayoutPanel.SetColumnSpan(this._RootToolStripContainer, 2);
         // 
         // _RootToolStripContainer.ContentPanel
         // 
         this._RootToolStripContainer.ContentPanel.Controls.Add(this._Viewer);
         this._RootToolStripContainer.ContentPanel.Size = new System.Drawing.Size(1043, 455);
         this._RootToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
         this._RootToolStripContainer.Location = new System.Drawing.Point(3, 3);
         this._RootToolStripContainer.Name = "_RootToolStripContainer";
         this._RootToolStripContainer.Size = new System.Drawing.Size(1043, 480);
         this._RootToolStripContainer.TabIndex = 3;
         this._RootToolStripContainer.Text = "_RootToolStripContainer";
         // 
         // _RootToolStripContainer.TopToolStripPanel
         // 
         this._RootToolStripContainer.TopToolStripPanel.Controls.Add(this._MapToolStrip);
         // 
         // _MapToolStrip
         // 
         this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.None;
         this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectDropDownButton,
            this._ClearSelectionButton,
            this._PanButton,
            this._MeasureButton,
            this._SingleSelectButton,
            this._toolStripSeparator,
            this._ZoomButton,
            this._ZoomExButton,
            this._ZoomInButton,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this._ZoomToSelectionButton,
            this._toolStripSeparator2,
            this._ExtentOptionsButton,
            this._toolStripSeparator3,
            this._PrintMapButton,
            this._InformationButton,
            this._LegendButton,
            this._MinimapButton,
            this._FindButton,
            this._NetworkDropDownButton,
            this._toolStripSeparator4,
            this._ViewModuleButton,
            this._toolStripSeparator7,
            this._AddFeatureButton,
            this._toolStripSeparator6,
            this._ProjectDropDownButton,
            this._RMaintDropDownButton,
            this._SMSCrashInterfaceButton});
         this._MapToolStrip.Location = new System.Drawing.Point(3, 0);
         this._MapToolStrip.Name = "_MapToolStrip";
         this._MapToolStrip.Size = new System.Drawing.Size(989, 25);
         this._MapToolStrip.TabIndex = 2;
         this._MapToolStrip.BeginDrag += new System.EventHandler(this._MapToolStrip_BeginDrag);
         this._MapToolStrip.EndDrag += new System.EventHandler(this._MapToolStrip_EndDrag);
         // 
         // _SelectDropDownButton
         // 
         this._SelectDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectByParentToolStripMenuItem,
            toolStripSeparator6,
            this._SelectClearToolStripMenuItem,
            toolStripSeparator7,
            this._StickyModeToolStripMenuItem});
         this._SelectDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._SelectDropDownButton.Name = "_SelectDropDownButton";
         this._SelectDropDownButton.Size = new System.Drawing.Size(81, 22);
         this._SelectDropDownButton.Text = "[MODE]";
         this._SelectDropDownButton.ToolTipText = "Selection Mode";
         this._SelectDropDownButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _SelectByParentToolStripMenuItem
         // 
         this._SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_query;
         this._SelectByParentToolStripMenuItem.Name = "_SelectByParentToolStripMenuItem";
         this._SelectByParentToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
         this._SelectByParentToolStripMenuItem.Text = "Select By";
         // 
         // toolStripSeparator6
         // 
         toolStripSeparator6.Name = "toolStripSeparator6";
         toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
         // 
         // _SelectClearToolStripMenuItem
         // 
         this._SelectClearToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_clear;
         this._SelectClearToolStripMenuItem.Name = "_SelectClearToolStripMenuItem";
         this._SelectClearToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
         this._SelectClearToolStripMenuItem.Text = "Clear Selection";
         this._SelectClearToolStripMenuItem.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // toolStripSeparator7
         // 
         toolStripSeparator7.Name = "toolStripSeparator7";
         toolStripSeparator7.Size = new System.Drawing.Size(149, 6);
         // 
         // _StickyModeToolStripMenuItem
         // 
         this._StickyModeToolStripMenuItem.CheckOnClick = true;
         this._StickyModeToolStripMenuItem.Name = "_StickyModeToolStripMenuItem";
         this._StickyModeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
         this._StickyModeToolStripMenuItem.Text = "Sticky Mode";
         this._StickyModeToolStripMenuItem.CheckedChanged += new System.EventHandler(this._StickySelectToolStripMenuItem_CheckedChanged);
         // 
         // _ClearSelectionButton
         // 
         this._ClearSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ClearSelectionButton.Name = "_ClearSelectionButton";
         this._ClearSelectionButton.Size = new System.Drawing.Size(23, 22);
         this._ClearSelectionButton.ToolTipText = "Clear Selections";
         this._ClearSelectionButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _PanButton
         // 
         this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._PanButton.Name = "_PanButton";
         this._PanButton.Size = new System.Drawing.Size(23, 22);
         this._PanButton.ToolTipText = "Pan";
         this._PanButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _MeasureButton
         // 
         this._MeasureButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._MeasureButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._MeasureButton.Name = "_MeasureButton";
         this._MeasureButton.Size = new System.Drawing.Size(23, 22);
         this._MeasureButton.ToolTipText = "Measure Tool";
         this._MeasureButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _SingleSelectButton
         // 
         this._SingleSelectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._SingleSelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._SingleSelectButton.Name = "_SingleSelectButton";
         this._SingleSelectButton.Size = new System.Drawing.Size(23, 22);
         this._SingleSelectButton.ToolTipText = "Spatial Selection: Select single item for info";
         this._SingleSelectButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _toolStripSeparator
         // 
         this._toolStripSeparator.Name = "_toolStripSeparator";
         this._toolStripSeparator.Size = new System.Drawing.Size(6, 25);
         // 
         // _ZoomButton
         // 
         this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomButton.Name = "_ZoomButton";
         this._ZoomButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomButton.ToolTipText = "Zoom to Target";
         this._ZoomButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _ZoomExButton
         // 
         this._ZoomExButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomExButton.Name = "_ZoomExButton";
         this._ZoomExButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomExButton.ToolTipText = "Drag to Zoom";
         this._ZoomExButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _ZoomInButton
         // 
         this._ZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomInButton.Name = "_ZoomInButton";
         this._ZoomInButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomInButton.ToolTipText = "Zoom In";
         this._ZoomInButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _ZoomOutButton
         // 
         this._ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomOutButton.Name = "_ZoomOutButton";
         this._ZoomOutButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomOutButton.ToolTipText = "Zoom Out";
         this._ZoomOutButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _ZoomToFullExtentButton
         // 
         this._ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
         this._ZoomToFullExtentButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
         this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _ZoomToSelectionButton
         // 
         this._ZoomToSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._ZoomToSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ZoomToSelectionButton.Name = "_ZoomToSelectionButton";
         this._ZoomToSelectionButton.Size = new System.Drawing.Size(23, 22);
         this._ZoomToSelectionButton.ToolTipText = "Zoom to selection";
         this._ZoomToSelectionButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _toolStripSeparator2
         // 
         this._toolStripSeparator2.Name = "_toolStripSeparator2";
         this._toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
         // 
         // _ExtentOptionsButton
         // 
         this._ExtentOptionsButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ZoomToPreviousExtentMenuItem,
            this._ZoomToLayerExtentMenuItem,
            this._ZoomToJurisdictionMenuItem});
         this._ExtentOptionsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ExtentOptionsButton.Name = "_ExtentOptionsButton";
         this._ExtentOptionsButton.Size = new System.Drawing.Size(70, 22);
         this._ExtentOptionsButton.Text = "Zoom To:";
         // 
         // _ZoomToPreviousExtentMenuItem
         // 
         this._ZoomToPreviousExtentMenuItem.Name = "_ZoomToPreviousExtentMenuItem";
         this._ZoomToPreviousExtentMenuItem.Size = new System.Drawing.Size(183, 22);
         this._ZoomToPreviousExtentMenuItem.Text = "Previous Extent";
         this._ZoomToPreviousExtentMenuItem.Click += new System.EventHandler(this._ExtentOptions_Click);
         // 
         // _ZoomToLayerExtentMenuItem
         // 
         this._ZoomToLayerExtentMenuItem.Name = "_ZoomToLayerExtentMenuItem";
         this._ZoomToLayerExtentMenuItem.Size = new System.Drawing.Size(183, 22);
         this._ZoomToLayerExtentMenuItem.Text = "Layer Extent";
         this._ZoomToLayerExtentMenuItem.ToolTipText = "Zoom to the current layer\'s extents";
         this._ZoomToLayerExtentMenuItem.Click += new System.EventHandler(this._ExtentOptions_Click);
         // 
         // _ZoomToJurisdictionMenuItem
         // 
         this._ZoomToJurisdictionMenuItem.Name = "_ZoomToJurisdictionMenuItem";
         this._ZoomToJurisdictionMenuItem.Size = new System.Drawing.Size(183, 22);
         this._ZoomToJurisdictionMenuItem.Text = "Zoom to Jurisdiction";
         this._ZoomToJurisdictionMenuItem.ToolTipText = "Zoom to Jurisdiction";
         this._ZoomToJurisdictionMenuItem.Click += new System.EventHandler(this._ExtentOptions_Click);
         // 
         // _toolStripSeparator3
         // 
         this._toolStripSeparator3.Name = "_toolStripSeparator3";
         this._toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
         // 
         // _PrintMapButton
         // 
         this._PrintMapButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._PrintMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._PrintMapButton.Name = "_PrintMapButton";
         this._PrintMapButton.Size = new System.Drawing.Size(23, 22);
         this._PrintMapButton.ToolTipText = "Print Map";
         this._PrintMapButton.Click += new System.EventHandler(this._PrintMapButton_Click);
         // 
         // _InformationButton
         // 
         this._InformationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._InformationButton.Name = "_InformationButton";
         this._InformationButton.Size = new System.Drawing.Size(23, 22);
         this._InformationButton.ToolTipText = "Show Information Window";
         this._InformationButton.Click += new System.EventHandler(this._InformationButton_Click);
         // 
         // _LegendButton
         // 
         this._LegendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._LegendButton.Name = "_LegendButton";
         this._LegendButton.Size = new System.Drawing.Size(23, 22);
         this._LegendButton.ToolTipText = "Show Legend";
         this._LegendButton.Click += new System.EventHandler(this._LegendButton_Click);
         // 
         // _MinimapButton
         // 
         this._MinimapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._MinimapButton.Name = "_MinimapButton";
         this._MinimapButton.Size = new System.Drawing.Size(23, 22);
         this._MinimapButton.ToolTipText = "Show Minimap";
         this._MinimapButton.Click += new System.EventHandler(this._MinimapButton_Click);
         // 
         // _FindButton
         // 
         this._FindButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._FindButton.Name = "_FindButton";
         this._FindButton.Size = new System.Drawing.Size(23, 22);
         this._FindButton.ToolTipText = "Find Shapes on the Active Layer";
         this._FindButton.Click += new System.EventHandler(this.MapToolbar_Button_Click);
         // 
         // _NetworkDropDownButton
         // 
         this._NetworkDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._NetworkDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._NetworkDropDownButton.Name = "_NetworkDropDownButton";
         this._NetworkDropDownButton.Size = new System.Drawing.Size(29, 22);
         this._NetworkDropDownButton.Text = "Filter";
         this._NetworkDropDownButton.ToolTipText = "Network/Filter Builder Options";
         // 
         // _toolStripSeparator4
         // 
         this._toolStripSeparator4.Name = "_toolStripSeparator4";
         this._toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
         // 
         // _ViewModuleButton
         // 
         this._ViewModuleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ViewModuleButton.Name = "_ViewModuleButton";
         this._ViewModuleButton.Size = new System.Drawing.Size(96, 22);
         this._ViewModuleButton.Text = "View Module";
         this._ViewModuleButton.ToolTipText = "View Module";
         this._ViewModuleButton.Click += new System.EventHandler(this._ViewModuleButton_Click);
         // 
         // _toolStripSeparator7
         // 
         this._toolStripSeparator7.Name = "_toolStripSeparator7";
         this._toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
         // 
         // _AddFeatureButton
         // 
         this._AddFeatureButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._AddFeatureButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._AddFeatureButton.Name = "_AddFeatureButton";
         this._AddFeatureButton.Size = new System.Drawing.Size(29, 22);
         this._AddFeatureButton.Text = "Add Feature";
         // 
         // _toolStripSeparator6
         // 
         this._toolStripSeparator6.Name = "_toolStripSeparator6";
         this._toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
         // 
         // _ProjectDropDownButton
         // 
         this._ProjectDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._ProjectDropDownButton.Name = "_ProjectDropDownButton";
         this._ProjectDropDownButton.Size = new System.Drawing.Size(78, 22);
         this._ProjectDropDownButton.Text = "Projects";
         // 
         // _RMaintDropDownButton
         // 
         this._RMaintDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._RMaintDropDownButton.Name = "_RMaintDropDownButton";
         this._RMaintDropDownButton.Size = new System.Drawing.Size(114, 22);
         this._RMaintDropDownButton.Text = "Routine Maint.";
         this._RMaintDropDownButton.ToolTipText = "Routine Maintenance";
         // 
         // _SMSCrashInterfaceButton
         // 
         this._SMSCrashInterfaceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._SMSCrashInterfaceButton.Name = "_SMSCrashInterfaceButton";
         this._SMSCrashInterfaceButton.Size = new System.Drawing.Size(99, 22);
         this._SMSCrashInterfaceButton.Text = "SMS Interface";
         this._SMSCrashInterfaceButton.ToolTipText = "Show the SMS Crash Data Interface ";
         this._SMSCrashInterfaceButton.Click += new System.EventHandler(this._SMSCrashInterfaceButton_Click);
         // 
         // _SelectContextMenuStrip
         // 
         this._SelectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectPointRectToolStripMenuItem,
            this._SelectCircleToolStripMenuItem,
            this._SelectLassoToolStripMenuItem,
            this._SelectPolyToolStripMenuItem,
            this._SelectToolStripSeparator,
            this._OldSelectClearToolStripMenuItem,
            this._SelectToolStripSeparator2,
            this._OldStickySelectToolStripMenuItem});
         this._SelectContextMenuStrip.Name = "contextMenuStrip1";
         this._SelectContextMenuStrip.Size = new System.Drawing.Size(210, 148);
         // 
         // _SelectPointRectToolStripMenuItem
         // 
         this._SelectPointRectToolStripMenuItem.Name = "_SelectPointRectToolStripMenuItem";
         this._SelectPointRectToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._SelectPointRectToolStripMenuItem.Text = "Select by Point/Rectangle";
         this._SelectPointRectToolStripMenuItem.Click += new System.EventHandler(this.SelectionMode_MenuItems_Click);
         // 
         // _SelectCircleToolStripMenuItem
         // 
         this._SelectCircleToolStripMenuItem.Name = "_SelectCircleToolStripMenuItem";
         this._SelectCircleToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._SelectCircleToolStripMenuItem.Text = "Select by Circle";
         this._SelectCircleToolStripMenuItem.Click += new System.EventHandler(this.SelectionMode_MenuItems_Click);
         // 
         // _SelectLassoToolStripMenuItem
         // 
         this._SelectLassoToolStripMenuItem.Name = "_SelectLassoToolStripMenuItem";
         this._SelectLassoToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._SelectLassoToolStripMenuItem.Text = "Select by Lasso";
         this._SelectLassoToolStripMenuItem.Click += new System.EventHandler(this.SelectionMode_MenuItems_Click);
         // 
         // _SelectPolyToolStripMenuItem
         // 
         this._SelectPolyToolStripMenuItem.Name = "_SelectPolyToolStripMenuItem";
         this._SelectPolyToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._SelectPolyToolStripMenuItem.Text = "Select by Polygon";
         this._SelectPolyToolStripMenuItem.Click += new System.EventHandler(this.SelectionMode_MenuItems_Click);
         // 
         // _SelectToolStripSeparator
         // 
         this._SelectToolStripSeparator.Name = "_SelectToolStripSeparator";
         this._SelectToolStripSeparator.Size = new System.Drawing.Size(206, 6);
         // 
         // _OldSelectClearToolStripMenuItem
         // 
         this._OldSelectClearToolStripMenuItem.Name = "_OldSelectClearToolStripMenuItem";
         this._OldSelectClearToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._OldSelectClearToolStripMenuItem.Text = "Clear Selection";
         this._OldSelectClearToolStripMenuItem.Click += new System.EventHandler(this.SelectionMode_MenuItems_Click);
         // 
         // _SelectToolStripSeparator2
         // 
         this._SelectToolStripSeparator2.Name = "_SelectToolStripSeparator2";
         this._SelectToolStripSeparator2.Size = new System.Drawing.Size(206, 6);
         // 
         // _OldStickySelectToolStripMenuItem
         // 
         this._OldStickySelectToolStripMenuItem.CheckOnClick = true;
         this._OldStickySelectToolStripMenuItem.Name = "_OldStickySelectToolStripMenuItem";
         this._OldStickySelectToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
         this._OldStickySelectToolStripMenuItem.Text = "Sticky Mode";
         this._OldStickySelectToolStripMenuItem.ToolTipText = "Sticky mode imitates always having the ctrl or shift key pressed.";
         this._OldStickySelectToolStripMenuItem.CheckedChanged += new System.EventHandler(this._StickySelectToolStripMenuItem_CheckedChanged);
         // 
         // _TableLayoutPanel
         // 
         this._TableLayoutPanel.ColumnCount = 2;
         this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.33333F));
         this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanel.Controls.Add(this._MapStatus, 0, 1);
         this._TableLayoutPanel.Controls.Add(this._RootToolStripContainer, 0, 0);
         this._TableLayoutPanel.Controls.Add(this._ScaleBar, 1, 1);
         this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
         this._TableLayoutPanel.Name = "_TableLayoutPanel";
         this._TableLayoutPanel.RowCount = 2;
         this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanel.Size = new System.Drawing.Size(1049, 517);
         this._TableLayoutPanel.TabIndex = 1;
         // 
         // _ScaleBar
         // 
         this._ScaleBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._ScaleBar.ContextMenuStrip = this._ScalebarContextMenuStrip;
         this._ScaleBar.DividerColor1 = System.Drawing.Color.Black;
         this._ScaleBar.DividerColor2 = System.Drawing.Color.White;
         this._ScaleBar.FreeThread = false;
         this._ScaleBar.GIS_Viewer = this._Viewer;
         this._ScaleBar.Location = new System.Drawing.Point(861, 489);
         this._ScaleBar.Name = "_ScaleBar";
         this._ScaleBar.Size = new System.Drawing.Size(185, 25);
         this._ScaleBar.TabIndex = 4;
         this._ScaleBar.TextColor = System.Drawing.Color.Black;
         this._ScaleBar.Transparent = false;
         draroVel_CSUnits1.DescriptionEx = null;
         this._ScaleBar.Units = draroVel_CSUnits1;
         this._ScaleBar.UnitsEPSG = 904202;
         // 
         // _ScalebarContextMenuStrip
         // 
         this._ScalebarContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ScaleBarMenuUnitsFoot,
            this._ScaleBarMenuUnitsMile,
            this._ScaleBarMenuUnitsMeter,
            this._ScaleBarMenuUnitsKilometer,
            this._ScaleBarMenuUnitsYard,
            this._ScalebarSeparator,
            this._ScalebarMenuHideScalebar});
         this._ScalebarContextMenuStrip.Name = "_ScalebarContextMenuStrip";
         this._ScalebarContextMenuStrip.Size = new System.Drawing.Size(158, 142);
         this._ScalebarContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._ScalebarContextMenuStrip_Opening);
         // 
         // _ScaleBarMenuUnitsFoot
         // 
         this._ScaleBarMenuUnitsFoot.Name = "_ScaleBarMenuUnitsFoot";
         this._ScaleBarMenuUnitsFoot.Size = new System.Drawing.Size(157, 22);
         this._ScaleBarMenuUnitsFoot.Text = "US_Survey_Foot";
         this._ScaleBarMenuUnitsFoot.Click += new System.EventHandler(this._ScaleBarMenuUnits_Clicked);
         // 
         // _ScaleBarMenuUnitsMile
         // 
         this._ScaleBarMenuUnitsMile.Name = "_ScaleBarMenuUnitsMile";
         this._ScaleBarMenuUnitsMile.Size = new System.Drawing.Size(157, 22);
         this._ScaleBarMenuUnitsMile.Text = "US_Survey_Mile";
         this._ScaleBarMenuUnitsMile.Click += new System.EventHandler(this._ScaleBarMenuUnits_Clicked);
         // 
         // _ScaleBarMenuUnitsMeter
         // 
         this._ScaleBarMenuUnitsMeter.Name = "_ScaleBarMenuUnitsMeter";
         this._ScaleBarMenuUnitsMeter.Size = new System.Drawing.Size(157, 22);
         this._ScaleBarMenuUnitsMeter.Text = "Meter";
         this._ScaleBarMenuUnitsMeter.Click += new System.EventHandler(this._ScaleBarMenuUnits_Clicked);
         // 
         // _ScaleBarMenuUnitsKilometer
         // 
         this._ScaleBarMenuUnitsKilometer.Name = "_ScaleBarMenuUnitsKilometer";
         this._ScaleBarMenuUnitsKilometer.Size = new System.Drawing.Size(157, 22);
         this._ScaleBarMenuUnitsKilometer.Text = "Kilometer";
         this._ScaleBarMenuUnitsKilometer.Click += new System.EventHandler(this._ScaleBarMenuUnits_Clicked);
         // 
         // _ScaleBarMenuUnitsYard
         // 
         this._ScaleBarMenuUnitsYard.Name = "_ScaleBarMenuUnitsYard";
         this._ScaleBarMenuUnitsYard.Size = new System.Drawing.Size(157, 22);
         this._ScaleBarMenuUnitsYard.Text = "Yard";
         this._ScaleBarMenuUnitsYard.Click += new System.EventHandler(this._ScaleBarMenuUnits_Clicked);
         // 
         // _ScalebarSeparator
         // 
         this._ScalebarSeparator.Name = "_ScalebarSeparator";
         this._ScalebarSeparator.Size = new System.Drawing.Size(154, 6);
         // 
         // _ScalebarMenuHideScalebar
         // 
         this._ScalebarMenuHideScalebar.Name = "_ScalebarMenuHideScalebar";
         this._ScalebarMenuHideScalebar.Size = new System.Drawing.Size(157, 22);
         this._ScalebarMenuHideScalebar.Text = "Hide Scalebar";
         this._ScalebarMenuHideScalebar.Click += new System.EventHandler(this._ScalebarMenuHideScalebar_Click);
         // 
         // _Tooltip
         // 
         this._Tooltip.IsBalloon = true;
         // 
         // _CrashTooltip
         // 
         this._CrashTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
         this._CrashTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
         // 
         // _MapCoordinatesFormatContextMenuStrip
         // 
         this._MapCoordinatesFormatContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._DecimalToolStripMenuItem,
            this._DegreesToolStripMenuItem});
         this._MapCoordinatesFormatContextMenuStrip.Name = "contextMenuStrip2";
         this._MapCoordinatesFormatContextMenuStrip.Size = new System.Drawing.Size(208, 48);
         // 
         // _DecimalToolStripMenuItem
         // 
         this._DecimalToolStripMenuItem.Name = "_DecimalToolStripMenuItem";
         this._DecimalToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
         this._DecimalToolStripMenuItem.Text = "Show Lat/Lon as Decimal";
         this._DecimalToolStripMenuItem.Click += new System.EventHandler(this._DecimalToolStripMenuItem_Click);
         // 
         // _DegreesToolStripMenuItem
         // 
         this._DegreesToolStripMenuItem.Name = "_DegreesToolStripMenuItem";
         this._DegreesToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
         this._DegreesToolStripMenuItem.Text = "Show Lat/Lon as Degrees";
         this._DegreesToolStripMenuItem.Click += new System.EventHandler(this._DegreesToolStripMenuItem_Click);
         // 
         // _GoogleToolStripMenuItem
         // 
         this._GoogleToolStripMenuItem.Name = "_GoogleToolStripMenuItem";
         this._GoogleToolStripMenuItem.Size = new System.Drawing.Size(294, 22);
         this._GoogleToolStripMenuItem.Text = "View current map extents in Google Maps";
         this._GoogleToolStripMenuItem.Click += new System.EventHandler(this._GoogleToolStripMenuItem_Click);
         // 
         // _BingToolStripMenuItem
         // 
         this._BingToolStripMenuItem.Name = "_BingToolStripMenuItem";
         this._BingToolStripMenuItem.Size = new System.Drawing.Size(294, 22);
         this._BingToolStripMenuItem.Text = "View current map extents in Bing Maps";
         this._BingToolStripMenuItem.Click += new System.EventHandler(this._BingToolStripMenuItem_Click);
         // 
         // _MapCoordinatesLinkContextMenuStrip
         // 
         this._MapCoordinatesLinkContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._GoogleToolStripMenuItem,
            this._BingToolStripMenuItem});
         this._MapCoordinatesLinkContextMenuStrip.Name = "contextMenuStrip1";
         this._MapCoordinatesLinkContextMenuStrip.Size = new System.Drawing.Size(295, 48);
         // 
         // MapViewerForm
         // 
         this.ClientSize = new System.Drawing.Size(1049, 517);
         this.CloseButton = false;
         this.CloseButtonVisible = false;
         this.Controls.Add(this._TableLayoutPanel);
         this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
         this.Icon = global::VELVATEC.Roadsoft.Map.Properties.Resources.map_icon;
         this.KeyPreview = true;
         this.Name = "MapViewerForm";
         this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
         this.TabText = "Map";
         this.Text = "Map";
         this.Load += new System.EventHandler(this.MapViewerForm_Load);
         this.Shown += new System.EventHandler(this.MapViewerForm_Shown);
         this._MapMenuStrip.ResumeLayout(false);
         this._MapStatus.ResumeLayout(false);
         this._MapStatus.PerformLayout();
         this._RootToolStripContainer.ContentPanel.ResumeLayout(false);
         this._RootToolStripContainer.TopToolStripPanel.ResumeLayout(false);
         this._RootToolStripContainer.TopToolStripPanel.PerformLayout();
         this._RootToolStripContainer.ResumeLayout(false);
         this._RootToolStripContainer.PerformLayout();
         this._MapToolStrip.ResumeLayout(false);
         this._MapToolStrip.PerformLayout();
         this._SelectContextMenuStrip.ResumeLayout(false);
         this._TableLayoutPanel.ResumeLayout(false);
         this._TableLayoutPanel.PerformLayout();
         this._ScalebarContextMenuStrip.ResumeLayout(false);
         this._MapCoordinatesFormatContextMenuStrip.ResumeLayout(false);
         this._MapCoordinatesLinkContextMenuStrip.ResumeLayout(false);
         this.ResumeLayout(false);

        }

        #endregion
    }
}
