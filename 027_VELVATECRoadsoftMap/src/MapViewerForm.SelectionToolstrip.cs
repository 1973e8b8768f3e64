namespace VELVATEC.Roadsoft.Map {
    using System;
    using System.Windows.Forms;
    using DALRINOR.Common.Extensions.PCL;


    public partial class MapViewerForm : global::VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm {
        private void SetSelectionToolstripItems(global::VELVATEC.Roadsoft.Core.RSMapLayer activeLayer) {
            _RoadSelectByLookup.Clear();
            _LMarkSelectByLookup.Clear();
            this._SelectByParentToolStripMenuItem.DropDownItems.Clear();
            this.SetSelectDropDownButtonText();

            if(activeLayer is global::VELVATEC.Roadsoft.Core.RoadMapLayer) {
                _SelectDropDownButton.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute;
                _SelectDropDownButton.Image = _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;

                foreach(global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType selectType in Enum.GetValues(typeof(global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType))) {
                    string text = global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription(selectType);
                    global::System.Windows.Forms.ToolStripItem menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(text);
                    menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute;
                    this._RoadSelectByLookup.Add(menuItem, selectType);
                    menuItem.Click += SelectionMode_MenuItems_Click;

                    if(selectType == global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType.RoadID || selectType == global::VELVATEC.Roadsoft.Core.SelectRoadByAttributeType.Selection) {
                        _SelectByParentToolStripMenuItem.DropDownItems.Add(new global::System.Windows.Forms.ToolStripSeparator());
                    }
                }

                _ProjectDropDownButton.Visible = true;
                _RMaintDropDownButton.Visible = true;
                _SMSCrashInterfaceButton.Visible = false;
            } else if(activeLayer is global::VELVATEC.Roadsoft.Core.LinearMarkMapLayer) {
                _SelectDropDownButton.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute;
                _SelectDropDownButton.Image = _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;

                foreach(global::VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType selectType in Enum.GetValues(typeof(global::VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType))) {
                    string text = global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription(selectType);
                    global::System.Windows.Forms.ToolStripItem menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(text);
                    menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute;
                    this._LMarkSelectByLookup.Add(menuItem, selectType);
                    menuItem.Click += SelectionMode_MenuItems_Click;

                    if(selectType == global::VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType.Selection) {
                        _SelectByParentToolStripMenuItem.DropDownItems.Add(new global::System.Windows.Forms.ToolStripSeparator());
                    }
                }

                _ProjectDropDownButton.Visible = false;
                _RMaintDropDownButton.Visible = false;
                _SMSCrashInterfaceButton.Visible = false;
            } else if(activeLayer is global::VELVATEC.Roadsoft.Core.CrashMapLayer) {
                _SelectDropDownButton.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                _SelectDropDownButton.Image = _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;

                global::System.Windows.Forms.ToolStripItem menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByPointRectangle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByCircle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_circle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByCircle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByLasso, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_poly);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByLasso;
                menuItem.Click += SelectionMode_MenuItems_Click;

                _ProjectDropDownButton.Visible = false;
                _RMaintDropDownButton.Visible = false;
                _SMSCrashInterfaceButton.Visible = true;
            } else if(activeLayer is global::VELVATEC.Roadsoft.Core.EntityMirroring.EntityMirrorMapLayer) {
                _SelectDropDownButton.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                _SelectDropDownButton.Image = _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;

                global::System.Windows.Forms.ToolStripItem menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByPointRectangle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByCircle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_circle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByCircle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByLasso, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_poly);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByLasso;
                menuItem.Click += SelectionMode_MenuItems_Click;

                _ProjectDropDownButton.Visible = false;
                _RMaintDropDownButton.Visible = false;
                _SMSCrashInterfaceButton.Visible = false;
            } else {
                _SelectDropDownButton.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                _SelectDropDownButton.Image = _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;

                global::System.Windows.Forms.ToolStripItem menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByPointRectangle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByCircle, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_circle);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByCircle;
                menuItem.Click += SelectionMode_MenuItems_Click;

                menuItem = _SelectByParentToolStripMenuItem.DropDownItems.Add(Translation.Localization.SelectByLasso, global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_poly);
                menuItem.Tag = global::VELVATEC.Roadsoft.Core.MapMode.SelectByLasso;
                menuItem.Click += SelectionMode_MenuItems_Click;

                _ProjectDropDownButton.Visible = false;
                _RMaintDropDownButton.Visible = false;
                _SMSCrashInterfaceButton.Visible = false;
            }
        }

        private void SetStatusPanel(global::VELVATEC.Tatuk.VELVATECPoint wgsMouseCoordinate) {
            string text = string.Empty;

            if(!wgsMouseCoordinate.Equals(global::VELVATEC.Tatuk.VELVATECPoint.Empty)) {
                global::VELVATEC.Tatuk.VELVATECPoint mapCoordinate = this._ViewManager.CoordinateInMapUnits;

                if(this._CoordinateLabelFormat == CoordinateFormat.Lat_Lon) {
                    text = string.Format("{0}, {1}",
                        global::LorlaRel.RENNORIX.DRAROVEL_Utils.GisLatitudeToStr(wgsMouseCoordinate.Y * global::VELVATEC.Tatuk.TatukUtils.DEGREES_TO_RADIANS),
                        global::LorlaRel.RENNORIX.DRAROVEL_Utils.GisLongitudeToStr(wgsMouseCoordinate.X * global::VELVATEC.Tatuk.TatukUtils.DEGREES_TO_RADIANS));
                } else if(this._CoordinateLabelFormat == CoordinateFormat.Decimal) {
                    text = string.Format("{0}, {1}", wgsMouseCoordinate.Y, wgsMouseCoordinate.X);
                }
            }

            _MapCoordinatesLabel.Text = text;
        }

        private void SetStatusPanel(global::VELVATEC.Roadsoft.Core.RSMapLayer layer) {
            if(layer == null)
                _ActiveLayerLabel.Text = string.Empty;
            else {
                string filter = string.Empty;
                if(layer is global::VELVATEC.Roadsoft.Core.BuiltinMapLayer) {
                    var blayer = (global::VELVATEC.Roadsoft.Core.BuiltinMapLayer)layer;
                    if(blayer.FilterID != 0)
                        filter = string.Format(" ({0}: {1})", Translation.Localization.Filter, blayer.FilterName);
                }

                _ActiveLayerLabel.Text = string.Format("{0}: {1}{2}", global::VELVATEC.Roadsoft.Map.Translation.Localization.ActiveLayer, layer.DisplayName, filter);
            }
        }

        private void ShowZoomToJurisdictionForm() {
            this.OnEventHandlerEvent(this.ZoomToJurisdictionRequest);
        }

        private void SetZoomToLayer(global::VELVATEC.Roadsoft.Core.RSMapLayer mapLayer) {
            if(mapLayer == null)
                return;

            string text = mapLayer.RSLayerType.Description;
            if(mapLayer.RSLayerType == global::DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Unknown ||
              mapLayer.RSLayerType == global::DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.External)
                text = mapLayer.DisplayName;
            _ZoomToLayerExtentMenuItem.Text = string.Format("Zoom to {0} extents", text);
        }

        private void ToggleModeToolbarButtons() {
            _PanButton.Checked = ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.Pan;
            _ZoomButton.Checked = ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.Zoom;
            _ZoomExButton.Checked = ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.ZoomExtend;
            _MeasureButton.Checked = ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.Measure;
            _SingleSelectButton.Checked = ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SpatialSelect;


            if(ViewManager.Viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select) {
                if(_ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle || _ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute) {
                    _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;
                    _SelectDropDownButton.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;
                } else if(_ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SelectByCircle) {
                    _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_circle;
                    _SelectDropDownButton.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_circle;
                } else if(_ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SelectByLasso) {
                    _SelectByParentToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_poly;
                    _SelectDropDownButton.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_poly;
                } else if(_ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SpatialSelect) {

                } else {
                    throw new NotImplementedException("Unknown selection mode '" + _ViewManager.MapMode.ToString() + "' encountered.");
                }

                if(_ViewManager.MapMode == global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute) {
                    if(this.ActiveLayer is global::VELVATEC.Roadsoft.Core.RoadMapLayer) {
                        _SelectDropDownButton.Text = global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription((this.ActiveLayer as global::VELVATEC.Roadsoft.Core.RoadMapLayer).SelectByAttribute);
                    } else if(this.ActiveLayer is global::VELVATEC.Roadsoft.Core.LinearMarkMapLayer) {
                        _SelectDropDownButton.Text = global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription((this.ActiveLayer as global::VELVATEC.Roadsoft.Core.LinearMarkMapLayer).SelectByAttribute);
                    }
                } else {
                    this.SetSelectDropDownButtonText();
                }
            }

            int duration = 500; // ms

            switch(ViewManager.MapMode) {
                case global::VELVATEC.Roadsoft.Core.MapMode.SelectByPointRectangle: {
                    _MapModeToolToast.Show("Mode: Select by Point/Rectangle", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.SelectByCircle: {
                    _MapModeToolToast.Show("Mode: Select by Circle", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.SelectByLasso: {
                    _MapModeToolToast.Show("Mode: Select by Lasso", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.SelectByPolygon: {
                    _MapModeToolToast.Show("Mode: Select by Polygon", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.Pan: {
                    _MapModeToolToast.Show("Mode: Pan", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.Zoom: {
                    _MapModeToolToast.Show("Mode: Zoom", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.ZoomExtend: {
                    _MapModeToolToast.Show("Mode: Zoom-Extended", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.Edit: {
                    _MapModeToolToast.Show("Mode: Edit", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.Measure: {
                    _MapModeToolToast.Show("Mode: Measure", _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.SelectByAttribute: {
                    string msg = "";

                    if(this.ActiveLayer is global::VELVATEC.Roadsoft.Core.RoadMapLayer) {
                        msg = "Mode: Select by " + global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription((this.ActiveLayer as global::VELVATEC.Roadsoft.Core.RoadMapLayer).SelectByAttribute);
                    } else if(this.ActiveLayer is global::VELVATEC.Roadsoft.Core.LinearMarkMapLayer) {
                        msg = "Mode: Select by " + global::DALRINOR.Common.PCL.PortableUtils.GetEnumDescription((this.ActiveLayer as global::VELVATEC.Roadsoft.Core.LinearMarkMapLayer).SelectByAttribute);
                    }

                    _MapModeToolToast.Show(msg, _Viewer, _Viewer.Location, duration);
                    break;
                }

                case global::VELVATEC.Roadsoft.Core.MapMode.SpatialSelect: {
                    _MapModeToolToast.Show("Mode: Spatial Select", _Viewer, _Viewer.Location, duration);
                    break;
                }

                default: {
                    return;
                }
            }
        }

        private void ToggleToolstripImageText(global::System.Windows.Forms.ToolStrip toolstrip) {
            global::System.Windows.Forms.ToolStripItemDisplayStyle displayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.None;

            if(_RootToolStripContainer.LeftToolStripPanel.Contains(toolstrip) || _RootToolStripContainer.RightToolStripPanel.Contains(toolstrip)) {
                displayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            } else {
                displayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            }

            if(displayStyle == global::System.Windows.Forms.ToolStripItemDisplayStyle.None)
                throw new global::VELVATEC.Roadsoft.Map.MapException("How?");

            foreach(global::System.Windows.Forms.ToolStripItem item in toolstrip.Items)
                item.DisplayStyle = displayStyle;
        }

        private void ZoomOut() {
            if(_Viewer.IsEmpty)
                return;

            Cursor curCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom /= 2;
            } finally {
                Cursor = curCursor;
            }
        }

        private void ZoomIn() {
            if(_Viewer.IsEmpty)
                return;

            Cursor curCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                _Viewer.Zoom *= 2;
            } finally {
                Cursor = curCursor;
            }
        }

        private void ZoomtoFullExtent() {
            if(_Viewer.IsEmpty)
                return;

            Cursor curCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            } finally {
                Cursor = curCursor;
            }
        }

        private void ZoomToLayerExtents() {
            if(_Viewer.IsEmpty)
                return;

            if(this.CurrentView == null || this.CurrentView.IsDisposed || this.CurrentView.IsDisposing)
                return;

            Cursor curCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                if(this.CurrentView.ActiveLayer is global::VELVATEC.Roadsoft.Core.BuiltinMapLayer) {
                    _Viewer.VisibleExtent = this.CurrentView.ActiveLayer.Extent;
                } else {
                    var convertedExtents = _Viewer.CS.ExtentFromCS(this.CurrentView.ActiveLayer.DRAROVELLayer.CS, this.CurrentView.ActiveLayer.Extent);
                    _Viewer.VisibleExtent = convertedExtents;
                }
            } finally {
                Cursor = curCursor;
            }
        }

        private void ZoomToSelection() {
            if(_Viewer.IsEmpty)
                return;

            Cursor curCursor = Cursor;
            try {
                Cursor = Cursors.WaitCursor;
                this.CurrentView.ZoomToSelection();
            } finally {
                Cursor = curCursor;
            }
        }

        private void ManageFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                using(global::VELVATEC.Roadsoft.Core.Filter.ManageFiltersForm frm = new global::VELVATEC.Roadsoft.Core.Filter.ManageFiltersForm(this._ActiveLayer.FilterBuilder)) {
                    frm.ShowDialog();
                }
            } catch(Exception ex) {
                global::DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MapMenuStrip_ItemAdded(object sender, ToolStripItemEventArgs e) {
            e.Item.Font = this._MapMenuStrip.Font;
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }

                try {
                    ViewManager = null;
                } catch(Exception ex) {
                    global::System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set this.ViewManager = null: " + ex.ToHumanReadableString(), typeof(MapViewerForm).Name);
                }

                try {
                    Properties.Settings.Default.PropertyChanged -= Settings_PropertyChanged;
                } catch(Exception ex) {
                    global::System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to unhook Settings.PropertyChanged: " + ex.ToHumanReadableString(), "MapViewerForm");
                }
            }
            base.Dispose(disposing);
        }
    }
}
