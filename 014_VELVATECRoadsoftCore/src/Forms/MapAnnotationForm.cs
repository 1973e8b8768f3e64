/*
 * Lists map annotations in a read-only grid, and clicking a row selects the matching shape on the
 * annotation map layer and zooms the viewer to it. The Load event calls PopulateGridDataTable.
 * That method gets a MapAnnotation list from GetFullListFromDT and, through reflection, builds one
 * grid column per MapAnnotation property except five it skips. The click handler reads the hidden
 * UID column and passes it to the layer and to ZoomToShape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Common.WinForms.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using RoadsoftModuleType = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType;

namespace VELVATEC.Roadsoft.Core.Forms
{
    /// <summary>
    /// Window that shows annotations and moves the map viewer to the one the user picks.
    /// </summary>
    public class MapAnnotationForm : RSLDCBaseForm
    {
        #region " Fields "
        private DataTable _FieldsDT = null;
        private DataView _FieldsDataView = null;
        private DataTable _GridDataTable = null;

        /// <summary>
        /// Layer whose shapes are selected and measured by their UID.
        /// </summary>
        private VELVATEC.Tatuk.MapLayer _MapAnnotationLayer = null;
        /// <summary>
        /// Viewer whose VisibleExtent changes when a row is clicked.
        /// </summary>
        private DRAROVEL_Viewer _Viewer = null;

        private bool _Loading = false;
        private MapAnnotationModuleManager _MapAnnotationModuleManager = null;
        private RoadsoftModuleType activeLayerModule;
        private ViewManager _ViewManager;
        private MapAnnotationListForm _MapAnnotationListForm;

        private DALRINOR.Roadsoft.Shared.PCL.MapAnnotation _MapAnnotation;
        /// <summary>
        /// Rebuilt on each load from MapAnnotation.GetFullListFromDT.
        /// </summary>
        private List<DALRINOR.Roadsoft.Shared.PCL.MapAnnotation> _RequestList;
        private ModuleManagerBase _ModuleManager;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.DataGridView _SelectedAssetsDataGridView;
        private System.Windows.Forms.DataGridView _ChangeRequestsDataGridView;
        private System.Windows.Forms.DataGridView annotationGridView;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;

        #endregion
        #region " Constructor "
        /// <summary>
		/// Instantiate a form to create a new Map Annotation.
		/// </summary>
        public MapAnnotationForm(VELVATEC.Tatuk.MapLayer mapAnnotationLayer, DRAROVEL_Viewer viewer, 
            MapAnnotationModuleManager _MapAnnotationModuleManager,
            ViewManager _ViewManager,
            RoadsoftModuleType activeLayerModule) 
        {
            // This call must come first because it creates _CancelButton and the grid that the
            // next lines use.
            InitializeComponent();

            // Set the close button Image
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            // Uses the working area of the screen the form is on, which excludes areas such as the
            // taskbar.
            int screenHeight = System.Windows.Forms.Screen.GetWorkingArea(this).Height;
            int screenWidth = Screen.GetWorkingArea(this).Width;

            // set default grid formatting
            Utilities.SetDataGridViewDefaults(annotationGridView); 

            // Sizes the form to 60% of that area, which overrides the 400 by 461 client size set
            // in InitializeComponent. For example, a 1040-pixel-high working area gives a height
            // of 624.
            this.Height = System.Convert.ToInt32(screenHeight * 0.6);
            this.Width = System.Convert.ToInt32(screenWidth * 0.6);
            
            // Although the handler is named Form_Shown, it runs on Load, so the grid is filled
            // before the form first appears.
            this.Load += Form_Shown;

            _MapAnnotationLayer = mapAnnotationLayer;
            _Viewer = viewer;
            this._MapAnnotationModuleManager = _MapAnnotationModuleManager;
            this.activeLayerModule = activeLayerModule;
            this._ViewManager = _ViewManager;
        }

        #endregion
        #region " Events "

        /// <summary>
        /// Load errors are shown in a dialog so the form still opens.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try {
                PopulateGridDataTable();

            } catch (Exception exc) {
                CommonUtils.DisplayException(exc, this);
            }
        }
        #endregion

        #region " Support Methods "

        private void PopulateGridDataTable()
        {
            DataTable inputDT = new System.Data.DataTable();

            //Collection of all selected assets in the viewer
            _RequestList = new List<DALRINOR.Roadsoft.Shared.PCL.MapAnnotation>();

            if (inputDT.Rows.Count >= 0)
                _RequestList = DALRINOR.Roadsoft.Shared.PCL.MapAnnotation.GetFullListFromDT(inputDT);


            // Reads properties from Map Annotation Class
            var info = typeof(DALRINOR.Roadsoft.Shared.PCL.MapAnnotation).GetProperties();

            // The columns use each property's own type. A Nullable<T> property would make
            // Columns.Add throw NotSupportedException.
            foreach (System.Reflection.PropertyInfo prop in info) {
                string propName = prop.Name;

                //Filter some specific columns from appearing in grid
                if (propName != "FWSegID" && propName != "IsDirty" && propName != "Latitude" && propName != "Longitude" && propName != "MP") {
                    inputDT.Columns.Add(prop.Name, prop.PropertyType);

                }
            }

            foreach (DALRINOR.Roadsoft.Shared.PCL.MapAnnotation lRequest in _RequestList) {
                System.Data.DataRow rowEdit = inputDT.NewRow();

                foreach (System.Reflection.PropertyInfo prop in info) {
                    string propName = prop.Name;

                    //Filter/Hide some specific columns from appearing in the grid
                    if (propName != "FWSegID" && propName != "IsDirty" && propName != "Latitude" && propName != "Longitude" && propName != "MP") {
                        // Each value is read from the annotation by reflection.
                        rowEdit[prop.Name] = prop.GetValue(lRequest);
                    }
                }
                inputDT.Rows.Add(rowEdit);
            }

            // Binding creates the grid columns from the table. ID and UID must both exist as
            // properties, or the Columns lookups return null and the next lines throw.
            annotationGridView.DataSource = inputDT;
            annotationGridView.Columns["ID"].Visible = false;
            // UID is hidden but kept, because the click handler reads it to find the shape.
            annotationGridView.Columns["UID"].Visible = false;
        }

        #endregion

        #region "Map Annotation selection"

        private void annotationGridView_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Clicks on the column header have RowIndex -1 and are ignored.
            if (e.RowIndex > -1) {

                int rowindex = e.RowIndex;
                // Unboxing requires UID to hold an int; any other type throws
                // InvalidCastException.
                int shapeId = (int)annotationGridView.Rows[rowindex].Cells["UID"].Value;
                bool selectedEvent = true;

                // Selects the shape on the layer, then moves the view onto it.
                _MapAnnotationLayer.SelectShape(shapeId, selectedEvent);
                ZoomToShape(shapeId);
            }
        }

        private void ZoomToShape(int UID)
        {
            try {
                //Local Variables
                var listIds = new List<int>();
                // GetExtent takes a list of IDs, so the single UID is wrapped in a one-item list.
                listIds.Add(UID);

                //Zoom to shptype
                var newExtent = TatukUtils.GetExtent(_MapAnnotationLayer, listIds, 50, false);
                // The returned extent is cast to the viewer's extent type before it is assigned.
                _Viewer.VisibleExtent = (DRAROVEL_Extent)newExtent;

            } catch (Exception exc) {
                // Zoom failures are shown in a dialog and do not close the form.
                CommonUtils.DisplayException(exc, this);
            }

        }


        #endregion

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only during an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code: the grid is read-only with full-row selection and its CellClick
        /// goes to annotationGridView_CellClick. BeginInit/EndInit and SuspendLayout/ResumeLayout
        /// keep layout from running until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapAnnotationForm));
            this.annotationGridView = new System.Windows.Forms.DataGridView();
            this._CancelButton = new System.Windows.Forms.Button();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.annotationGridView)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // annotationGridView
            // 
            this.annotationGridView.AllowUserToAddRows = false;
            this.annotationGridView.AllowUserToDeleteRows = false;
            this.annotationGridView.AllowUserToResizeRows = false;
            this.annotationGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.annotationGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.annotationGridView.Location = new System.Drawing.Point(0, 0);
            this.annotationGridView.Name = "annotationGridView";
            this.annotationGridView.ReadOnly = true;
            this.annotationGridView.RowHeadersVisible = false;
            this.annotationGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.annotationGridView.Size = new System.Drawing.Size(400, 461);
            this.annotationGridView.TabIndex = 0;
            this.annotationGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.annotationGridView_CellClick);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(742, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(83, 34);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(471, 811);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
            this._FlowLayoutPanel.Size = new System.Drawing.Size(832, 41);
            this._FlowLayoutPanel.TabIndex = 43;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _SupportTableLayoutPanel
            // 
            this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
            this._SupportTableLayoutPanel.Size = new System.Drawing.Size(200, 100);
            this._SupportTableLayoutPanel.TabIndex = 0;
            // 
            // MapAnnotationForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 461);
            this.Controls.Add(this.annotationGridView);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = VELVATEC.Roadsoft.Shared.Properties.Resources.Map_annotation_ico;
            this.MaximizeBox = false;
            this.Name = "MapAnnotationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Map Annotations";
            ((System.ComponentModel.ISupportInitialize)(this.annotationGridView)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}
