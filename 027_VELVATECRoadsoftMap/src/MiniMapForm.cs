/*
 * Shows a small overview map beside the main map and keeps a marker on it in step with the main
 * view. When the form is first shown, Form_Shown copies the current view's minimap layers into a
 * second viewer in plain grey, zooms that viewer to its full extent and subscribes to extent and
 * view-change events. DrawScratchLayer then redraws a yellow box of the main view's visible
 * extent, with blue crosshairs through its centre, each time the main view moves. Clicking the
 * minimap centres the main view on the clicked point, which in turn redraws the box. Dispose
 * removes the event subscriptions.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
	public class MiniMapForm : RSLDCBaseDockableForm
	{
		public MiniMapForm(ViewManager viewmanager)
		{
			InitializeComponent();
		    _ViewManager = viewmanager;
		}

        public DRAROVEL_Viewer Viewer
        {
            get
            {
                return _MiniMapViewer;
            }
        }

		/// <summary>
		/// Setup runs on Shown rather than in the constructor; it is wired up in
		/// InitializeComponent. With no minimap layers, _CurrentView stays null and no events are
		/// subscribed, so the minimap stays empty and inert.
		/// </summary>
		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{
				_ViewManager.MiniMapViewer = _MiniMapViewer;

				// Add the Minimap layers that are flagged as such to the minimap
				var layers = this._ViewManager.CurrentView.GetMinimapLayers();
				if( layers.Count > 0 )
				{
				    _CurrentView = this._ViewManager.CurrentView;
				}

				foreach (SqlMapLayer layer in layers)
				{
					// Layers that cannot be opened are skipped silently and never reach the
					// minimap.
					if (layer.CanOpen())
					{
						layer.OpenLayer();

						layer.AddLayerToViewer(_MiniMapViewer);
						layer.LegendManager.ClearLegend();
						layer.VectorParameters.Polygon.Color = System.Drawing.Color.LightGray;
						layer.VectorParameters.Labels.Visible = false;
					}
				}

				if( layers.Count > 0 )
				{
					// The full extent is captured once here and later becomes the fixed extent of
					// the scratch layer.
					_MiniMapViewer.FullExtent();

					_extent = Extent.Create(_MiniMapViewer.VisibleExtent);

				    _CurrentView.Viewer.AfterVisibleExtentChanged += Viewer_AfterVisibleExtentChanged;
				    _ViewManager.CurrentViewChanged += new EventHandler(ViewManager_CurrentViewChanged);
    
                    DrawScratchLayer();
				}
			}
			catch (System.Exception ex)
			{ CommonUtils.DisplayException(ex, this); }
		}

	    /// <summary>
	    /// Moves the AfterVisibleExtentChanged subscription from the old view's viewer to the new
	    /// one, so only the current view's viewer ever triggers a redraw.
	    /// </summary>
	    private VELVATEC.Roadsoft.Core.View CurrentView
	    {
	        get { return _CurrentView; }
	        set
	        {
                if( _CurrentView != null )
                {
                    _CurrentView.Viewer.AfterVisibleExtentChanged -= Viewer_AfterVisibleExtentChanged;
                }
                _CurrentView = value;
                if (_CurrentView != null )
                {
                    _CurrentView.Viewer.AfterVisibleExtentChanged += Viewer_AfterVisibleExtentChanged;
                }
	        }
	    }

        void ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            CurrentView = _ViewManager.CurrentView;
        }

		/// <summary>
		/// Does nothing on an empty viewer. Otherwise the click is turned into map coordinates and
		/// the main view is centred there, which raises AfterVisibleExtentChanged and redraws the
		/// box.
		/// </summary>
		private void _MiniMapViewer_MouseDown(object sender, MouseEventArgs e)
		{
			if( _MiniMapViewer.IsEmpty )
				return;

			DRAROVEL_Point ptg = _MiniMapViewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
			this._CurrentView.Viewer.CenterViewport(ptg);
		}

		void Viewer_AfterVisibleExtentChanged(object sender, EventArgs e)
		{
            DrawScratchLayer();
		}

        /// <summary>
        /// Builds the scratch layer on the first call only. On every call it reverts the layer's
        /// shapes so that one box and two lines are drawn each time. Example: a visible extent of X
        /// 10..30 and Y 20..40 gives corners (10,20), (10,40), (30,40), (30,20) and centroid
        /// (20,30), so the horizontal line lies at Y 30 and the vertical line at X 20, both running
        /// across the whole minimap extent.
        /// </summary>
        private void DrawScratchLayer()
        {
            if (_ScratchLayer == null)
            {
                _ScratchLayer = VELVATEC.Tatuk.ScratchMapLayer.Create();
                _ScratchLayer.DRAROVELLayer.Extent = _extent;
                _ScratchLayer.OpenLayer();
                _ScratchLayer.AddLayerToViewer(_MiniMapViewer);
                _ScratchLayer.Transparency = 50;
            }

            var ms = (DRAROVEL_LayerVector)_ScratchLayer;
            // Without this revert, each extent change would pile a new box and new lines onto the
            // old ones.
            ms.RevertAll();

            // create the extent rectangle
            var box = ms.CreateShape(DRAROVEL_ShapeType.Polygon);
            box.Lock(DRAROVEL_Lock.Extent);
            box.AddPart();
            box.AddPoint(DRAROVEL_Utils.GisPoint(_CurrentView.Viewer.VisibleExtent.XMin, _CurrentView.Viewer.VisibleExtent.YMin));
            box.AddPoint(DRAROVEL_Utils.GisPoint(_CurrentView.Viewer.VisibleExtent.XMin, _CurrentView.Viewer.VisibleExtent.YMax));
            box.AddPoint(DRAROVEL_Utils.GisPoint(_CurrentView.Viewer.VisibleExtent.XMax, _CurrentView.Viewer.VisibleExtent.YMax));
            box.AddPoint(DRAROVEL_Utils.GisPoint(_CurrentView.Viewer.VisibleExtent.XMax, _CurrentView.Viewer.VisibleExtent.YMin));
            box.Unlock();
            box.Params.Area.Color = System.Drawing.Color.Yellow;
            box.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;

            var pt = box.Centroid();
            var hline = ms.CreateShape(DRAROVEL_ShapeType.Arc);
            hline.AddPart();
            hline.AddPoint(DRAROVEL_Utils.GisPoint(_MiniMapViewer.Extent.XMin, pt.Y));
            hline.AddPoint(DRAROVEL_Utils.GisPoint(_MiniMapViewer.Extent.XMax, pt.Y));
            hline.Unlock();
            hline.Params.Line.Color = System.Drawing.Color.Blue;
            hline.Params.Line.Width = -2;

            var vline = ms.CreateShape(DRAROVEL_ShapeType.Arc);
            vline.AddPart();
            vline.AddPoint(DRAROVEL_Utils.GisPoint(pt.X, _MiniMapViewer.Extent.YMin));
            vline.AddPoint(DRAROVEL_Utils.GisPoint(pt.X, _MiniMapViewer.Extent.YMax));
            vline.Unlock();
            vline.Params.Line.Color = System.Drawing.Color.Blue;
            vline.Params.Line.Width = -2;
            _MiniMapViewer.Update();
        }

		/// <summary>
		/// Event unsubscription runs inside a try block, and any failure is only traced, so
		/// base.Dispose still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

		    try
		    {
                // Unsubscribing keeps the view manager and the main viewer from calling back into
                // this disposed form.
                if (_ViewManager != null)
                {
                    _ViewManager.CurrentViewChanged -= ViewManager_CurrentViewChanged;
                }
                if (_CurrentView != null && _CurrentView.Viewer != null)
                {
                    _CurrentView.Viewer.AfterVisibleExtentChanged -= Viewer_AfterVisibleExtentChanged;
                }
		    }
            catch( Exception ex )
		    {
		        System.Diagnostics.Trace.WriteLine(
					"Swallowed exception (" + ex.GetType().Name + ") Disposing of the Viewer.AfterVisibleExtentChanged Event: " + ex.ToHumanReadableString(), 
					this.GetType().Name
				);
		    }

            
		    base.Dispose(disposing);
		}

		/// <summary>
		/// Besides laying out the viewer, this wires the MouseDown and Shown handlers that drive
		/// everything above.
		/// </summary>
		private void InitializeComponent()
		{
            DRAROVEL_CSUnknownCoordinateSystem draroVel_CSUnknownCoordinateSystem = new DRAROVEL_CSUnknownCoordinateSystem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniMapForm));
            this._MiniMapViewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
            this.SuspendLayout();
            // 
            // _MiniMapViewer
            // 
            this._MiniMapViewer.BackColor = System.Drawing.SystemColors.Window;
            this._MiniMapViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._MiniMapViewer.Copyright = "LorlaRel Developer Kernel. 10.33.0.15053  (c)2000-2015 LorlaRel. ALL RIGHTS RESER" +
    "VED.";
            draroVel_CSUnknownCoordinateSystem.DescriptionEx = null;
            draroVel_CSUnknownCoordinateSystem.ReversedCoordinates = false;
            this._MiniMapViewer.CS = draroVel_CSUnknownCoordinateSystem;
            this._MiniMapViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
            this._MiniMapViewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.Native;
            this._MiniMapViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MiniMapViewer.FullPaint = true;
            this._MiniMapViewer.Location = new System.Drawing.Point(0, 0);
            this._MiniMapViewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.Default;
            this._MiniMapViewer.Name = "_MiniMapViewer";
            this._MiniMapViewer.PrinterModeForceBitmap = false;
            this._MiniMapViewer.PrinterTileSize = 1024;
            this._MiniMapViewer.PrintFooter = null;
            this._MiniMapViewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MiniMapViewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
            this._MiniMapViewer.PrintSubtitle = null;
            this._MiniMapViewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MiniMapViewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
            this._MiniMapViewer.PrintTitle = null;
            this._MiniMapViewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MiniMapViewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
            this._MiniMapViewer.RotationAngle = 0D;
            this._MiniMapViewer.ScaleAsFloat = 1D;
            this._MiniMapViewer.ScaleAsText = "1:1";
            this._MiniMapViewer.SelectionColor = System.Drawing.Color.White;
            this._MiniMapViewer.SelectionPattern = ((System.Drawing.Bitmap)(resources.GetObject("_MiniMapViewer.SelectionPattern")));
            this._MiniMapViewer.Size = new System.Drawing.Size(275, 263);
            this._MiniMapViewer.TabIndex = 0;
            this._MiniMapViewer.TemporaryScaleInternal = 0D;
            this._MiniMapViewer.View3D = false;
            this._MiniMapViewer.ViewportOffset = new System.Drawing.Point(0, 0);
            this._MiniMapViewer.ZoomEx = 15.047123889803848D;
            this._MiniMapViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._MiniMapViewer_MouseDown);
            // 
            // MiniMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(275, 263);
            this.Controls.Add(this._MiniMapViewer);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "MiniMapForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.TabText = "Mini Map";
            this.Text = "Mini Map";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Null until Form_Shown finds minimap layers. After that it follows
		/// ViewManager.CurrentView.
		/// </summary>
		private VELVATEC.Roadsoft.Core.View _CurrentView;
		/// <summary>
		/// Created lazily by DrawScratchLayer and reused afterwards.
		/// </summary>
		private ScratchMapLayer _ScratchLayer;
		/// <summary>
		/// Holds the minimap's full extent, taken in Form_Shown. It is read only when the scratch
		/// layer is created.
		/// </summary>
		private Extent _extent;
		private System.ComponentModel.IContainer components;

        private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _MiniMapViewer;
	}
}
