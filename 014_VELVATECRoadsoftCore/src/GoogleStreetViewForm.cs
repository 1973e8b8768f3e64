/*
 * Shows a docked Google Street View browser that stays in step with the map viewer. On creation it
 * closes any earlier street view window, snaps the requested WGS84 location to the nearest road,
 * and points a WebView2 at a Google Maps street view URL for that spot. Each time the browser's
 * source URL changes, the URL is parsed for latitude, longitude and heading, the map is recentered
 * there, and an after-paint handler draws a rotated arrow marker at that spot. CurrentLocationX/Y
 * and OrientationDegree carry that state from URL parsing to drawing. Zoom changes trigger a
 * delayed recenter, and closing the form unhooks both map handlers and repaints to erase the
 * marker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.Web.WebView2.Core;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using Microsoft.Web.WebView2.WinForms;
using Environment = System.Environment;
using Convert = VELVATEC.Tatuk.Convert;

namespace VELVATEC.Roadsoft.Core
{
    public class GoogleStreetViewForm : RSLDCBaseDockableForm
    {
        private readonly ViewManager _ViewManager;
        private Button _Redock;
        /// <summary>
        /// Snap search radii in road-layer units. The field is static, so it is built on the first
        /// GetURL call and reused by every later instance.
        /// </summary>
        private static ReadOnlyCollection<double> _SnapSearchIncrements;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Marker position in the map's projected coordinates, not in degrees. It is set on
        /// start-up and on each street view URL change, and it is read by the paint and zoom
        /// handlers.
        /// </summary>
        public double CurrentLocationX { get; private set; }
        public double CurrentLocationY { get; private set; }
        /// <summary>
        /// Street view heading in degrees, taken from the "h" field of the URL. It is 0 when the
        /// URL has no heading.
        /// </summary>
        public double OrientationDegree { get; private set; }
        public GoogleBingMapViewerForm GoogleMaps { get; set; }
        /// <summary>
        /// Assigned at the start of InitializeBrowser, but its CoreWebView2 is only usable after
        /// the awaited EnsureCoreWebView2Async completes.
        /// </summary>
        public WebView2 Browser { get; private set; }

        private void CloseDuplicateStreetViews()
        {
            Form form = null;

            // Only one street view window is kept open, so close the one that already exists.
            foreach(Form frm in Application.OpenForms)
            {
                // When several street view forms are open, the loop keeps only the last one, and
                // only that form is closed.
                if(frm is GoogleStreetViewForm)
                {
                    form = frm;
                }
            }

            if(form != null)
            {
                form.Close();
                form.Dispose();
            }
        }

        private void LocateGoogleMapEmbeddedForm()
        {
            // Cleared first so that a stale reference is not kept when no Google map viewer is
            // open. If several are open, the last one in OpenForms is used.
            GoogleMaps = null;

            // Find the map viewer form that uses Google as its provider
            foreach(Form frm in Application.OpenForms)
            {
                var gMap = frm as GoogleBingMapViewerForm;

                if(gMap == null || gMap.Provider != GoogleBingMapViewerForm.MapProvider.Google)
                {
                    continue;
                }

                GoogleMaps = gMap;
            }
        }

        public GoogleStreetViewForm(VELVATECPoint coord)
        {
            // Runs before InitializeComponent. The new form is not shown yet, so the search does
            // not find this instance.
            CloseDuplicateStreetViews();
            LocateGoogleMapEmbeddedForm();
            InitializeComponent();
            _ViewManager = CoreUtils.GetViewManager();
            // _ViewManager must already be assigned here, because GetURL and the handler wiring
            // read it. The call is async void, so the constructor returns before the browser is
            // ready.
            InitializeBrowser(coord);
        }

        private async void InitializeBrowser(VELVATECPoint coord)
        {
            // Built before the awaits. An empty result means no road was found within the snap
            // radii, and the browser is then left without a page.
            string targetUrl = GetURL(coord);

            Browser = new WebView2 { Dock = DockStyle.Fill };

            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\VELVATEC\Roadsoft";
            // Browser profile data is stored under the user's AppData folder at
            // ...\VELVATEC\Roadsoft.
            var webCoreEnvironment = await CoreWebView2Environment.CreateAsync(null, dataFolder, null);

            await Browser.EnsureCoreWebView2Async(webCoreEnvironment);
            Controls.Add(Browser);
            Browser.Dock = DockStyle.Fill;

            if(!targetUrl.IsNullOrEmpty())
            {
                Browser.CoreWebView2.Navigate(targetUrl);
            }

            // Docks the form on the right side of the main viewer's DockPanel, so the viewer form
            // must be a DockContent.
            var dockContent = (DockContent)_ViewManager.ViewerForm;
            Show(dockContent.DockPanel, DockState.DockRight);
            DockPanel.DefaultFloatWindowSize = new Size(1000, 1000);

            if(GoogleMaps != null)
            {
                GoogleMaps.StreetViewForm = this;
            }

            var roadLayer = (DRAROVEL_LayerVector)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
            // 57.29577951308232 is degrees per radian, so dividing converts the incoming degrees
            // to the radians that FromWGS takes. The marker starts at the raw coordinate, not at
            // the road-snapped point used for the URL.
            DRAROVEL_Point startingCoords = roadLayer.CS.FromWGS(new DRAROVEL_Point(coord.X / 57.29577951308232, coord.Y / 57.29577951308232));
            CurrentLocationX = startingCoords.X;
            CurrentLocationY = startingCoords.Y;
            OrientationDegree = 0;
            // Both handlers are hooked only after the location is set, so the first paint already
            // has a valid position. IsClosed removes them again.
            _ViewManager.CurrentView.Viewer.ZoomChangeEvent += RecenterOnZoom;
            _ViewManager.CurrentView.Viewer.AfterPaint += DrawCurrentLocation;
            Browser.CoreWebView2.SourceChanged += GoogleStreetViewChanged;
            // GetURL runs a second time here, and the browser navigates to the same URL again.
            UpdateUrl(coord);
        }

        /// <summary>
        /// Floating the window turns off user docking on the panel and shows Redock. The button's
        /// handler turns docking back on.
        /// </summary>
        private void DockStateHasChanged(object sender, EventArgs e)
        {
            if(DockState == DockState.Float)
            {
                DockPanel.AllowEndUserDocking = false;
                DockPanel.AllowEndUserNestedDocking = false;
                _Redock.Visible = true;
            }
        }

        private void DrawCurrentLocation(object sender, PaintEventArgs e)
        {
            try
            {
                // The Google map's label is cleared before drawing, so that the marker appears
                // only on the Roadsoft map.
                if(GoogleMaps != null)
                {
                    // Clear the label on Google Maps to avoid drawing into Roadsoft.
                    GoogleMaps.DrawLabel.Refresh();
                }

                double xMin = _ViewManager.CurrentView.Viewer.VisibleExtent.XMin;
                double xMax = _ViewManager.CurrentView.Viewer.VisibleExtent.XMax;
                double yMin = _ViewManager.CurrentView.Viewer.VisibleExtent.YMin;
                double yMax = _ViewManager.CurrentView.Viewer.VisibleExtent.YMax;

                // Pixels per map unit, using the viewer size less scrollbar and padding. For
                // example, a 1000 px wide viewer with a 17 px scrollbar and no padding, showing
                // 983 map units, gives 1 px per unit.
                double horizontalScale = (_ViewManager.CurrentView.Viewer.Width - SystemInformation.VerticalScrollBarWidth - _ViewManager.Viewer.Padding.Horizontal) / (xMax - xMin);
                double verticalScale = (_ViewManager.CurrentView.Viewer.Height - SystemInformation.HorizontalScrollBarHeight - _ViewManager.Viewer.Padding.Vertical) / (yMax - yMin);

                int x = (int)Math.Round((CurrentLocationX - xMin) * horizontalScale);
                // Screen y grows downward, so the offset is measured from yMax rather than yMin.
                int y = (int)Math.Round((yMax - CurrentLocationY) * verticalScale);

                // A 42x42 canvas holds a 40 px circle with room for its outline.
                Bitmap bmp = new(42, 42);

                using(Graphics g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    g.InterpolationMode = InterpolationMode.High;

                    Rectangle ellipseRect = new(1, 1, 40, 40);
                    var centerX = bmp.Width / 2;
                    var centerY = bmp.Height / 2;

                    g.DrawEllipse(Pens.Black, ellipseRect);
                    g.FillEllipse(Brushes.Green, ellipseRect);

                    Point p1, p2, p3;

                    // The white triangle has its apex at the top of the circle, (21,1). Its base
                    // corners lie at the center plus or minus r/√2; with r = 20 that is about
                    // 14.14, rounded to 14, so the corners are (7,35) and (35,35).
                    p1 = new Point(ellipseRect.X + ellipseRect.Width / 2, ellipseRect.Y);
                    p2 = new Point(
                                   (int)Math.Round((centerX - Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2))),
                                   (int)Math.Round((centerY + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2)))
                                  );

                    p3 = new Point(
                                   (int)Math.Round(centerX + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2)),
                                   (int)Math.Round(centerY + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2))
                                  );

                    Point[] triangle1Pts = new Point[] { p1, p2, p3 };

                    g.DrawPolygon(Pens.White, triangle1Pts);
                    g.FillPolygon(Brushes.White, triangle1Pts);

                    // A green triangle from the center to the same base corners covers the lower
                    // part of the white one. What remains is a white chevron pointing straight up,
                    // which stands for heading 0.
                    p1 = new Point(centerX, centerY);
                    p2 = new Point(
                                   (int)Math.Round((centerX - Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2))),
                                   (int)Math.Round((centerY + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2)))
                                  );

                    p3 = new Point(
                                   (int)Math.Round(centerX + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2)),
                                   (int)Math.Round(centerY + Math.Sqrt(Math.Pow(ellipseRect.Width / 2f, 2) / 2))
                                  );

                    Point[] triangle2Pts = new Point[] { p1, p2, p3 };

                    g.DrawPolygon(Pens.Green, triangle2Pts);
                    g.FillPolygon(Brushes.Green, triangle2Pts);
                }

                Bitmap rotated = new(bmp.Width, bmp.Height);

                using(Graphics g = Graphics.FromImage(rotated))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.InterpolationMode = InterpolationMode.High;

                    // The marker is rotated about its own center by moving the origin to the
                    // middle, rotating, and moving back. GDI+ rotates clockwise on screen, so a
                    // heading of 90 turns the arrow to point right.
                    g.TranslateTransform((float)bmp.Width / 2, (float)bmp.Height / 2);
                    g.RotateTransform((float)OrientationDegree);
                    g.TranslateTransform(-(float)bmp.Width / 2, -(float)bmp.Height / 2);

                    g.DrawImage(bmp, new Point(0, 0));
                }

                bmp.Dispose();
                bmp = rotated;

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                e.Graphics.InterpolationMode = InterpolationMode.High;
                // The offset by half the bitmap size centers the marker on the computed pixel.
                e.Graphics.DrawImage(bmp, new Point(x - bmp.Width / 2, y - bmp.Height / 2));
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void GoogleStreetViewChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            string googleMapsUrl = Browser.CoreWebView2.Source;

            // Only street view URLs of the form .../maps/@lat,lng,...,NNy,NNNh,... are parsed. Any
            // other navigation is ignored.
            if(!googleMapsUrl.Contains("https://www.google.com/maps/@"))
            {
              return;
            }

            // Worked example: "@42.7,-84.5,3a,75y,90h,80t" gives lat 42.7 and lng -84.5. After
            // "y," the text left is "90h,80t", so the heading is 90. The invariant culture makes
            // the period the decimal separator.
            googleMapsUrl = googleMapsUrl.Substring(googleMapsUrl.IndexOf('@') + 1);
            double lat = double.Parse(googleMapsUrl.Substring(0, googleMapsUrl.IndexOf(',')), CultureInfo.InvariantCulture);
            googleMapsUrl = googleMapsUrl.Substring(googleMapsUrl.IndexOf(',') + 1);
            double lng = double.Parse(googleMapsUrl.Substring(0, googleMapsUrl.IndexOf(',')), CultureInfo.InvariantCulture);
            googleMapsUrl = googleMapsUrl.Substring(googleMapsUrl.IndexOf("y,") + 2);

            if(googleMapsUrl.Contains("h,"))
            {
                OrientationDegree = double.Parse(googleMapsUrl.Substring(0, googleMapsUrl.IndexOf('h')), CultureInfo.InvariantCulture);
            }
            else
            {
                OrientationDegree = 0;
            }

            // DRAROVEL_Point holds X as longitude and Y as latitude, so the order is swapped from the
            // URL.
            var centerCoord = new DRAROVEL_Point(lng, lat);
            centerCoord.X *= TatukUtils.DEGREES_TO_RADIANS;
            centerCoord.Y *= TatukUtils.DEGREES_TO_RADIANS;
            // The point is projected with the viewer's coordinate system. Start-up and GetURL use
            // the road layer's system instead.
            centerCoord = _ViewManager.Viewer.CS.FromWGS(centerCoord);

            // The map is recentered first. The new location is stored next, and the refresh comes
            // last, so the AfterPaint marker is drawn at the new position and heading.
            this.DoOnUIThread(delegate
            {
                _ViewManager.CurrentView.Viewer.Center = centerCoord;
            }, true);

            CurrentLocationX = centerCoord.X;
            CurrentLocationY = centerCoord.Y;

            this.DoOnUIThread(delegate
            {
                _ViewManager.CurrentView.Viewer.Refresh();
            }, false);
        }

        private void IsClosed(object sender, FormClosedEventArgs e)
        {
            // The handlers are removed so that the closed form no longer paints on the map or
            // reacts to zoom. The refresh then clears the last marker.
            this.DoOnUIThread(delegate
            {
                _ViewManager.CurrentView.Viewer.ZoomChangeEvent -= RecenterOnZoom;
                _ViewManager.CurrentView.Viewer.AfterPaint -= DrawCurrentLocation;

                // Redraw the roadsoft map to get rid of the location circle.
                _ViewManager.Viewer.Refresh();
            }, false);
        }

        /// <summary>
        /// The handler does nothing when the marker is outside the visible extent, so zooming away
        /// from the street view spot does not pull the map back.
        /// </summary>
        private void RecenterOnZoom(object sender, EventArgs e)
        {
            // Update the streetview drawing location to match the google map Browser not moving the roadsoft and street view maps.
            if(!DRAROVEL_Utils.GisIsPointInsideExtent(new DRAROVEL_Point(CurrentLocationX, CurrentLocationY), _ViewManager.Viewer.VisibleExtent))
            {
                return;
            }

            string delayHandlerName = "RecenterOnZoom";
            // The delayed callback is registered under "RecenterOnZoom" only when the first
            // DelayedEvent call returns false, with 500 as its wait.
            if(!DelayedEventHandler.DelayedEvent(this, delayHandlerName, true))
            {
                //queue wait time for redraw
                DelayedEventHandler.DelayedEvent(this, delayHandlerName, SynchronizationContext.Current,
                    500, delegate
                {
                    // The location is read when the callback runs, not when the zoom happened. The
                    // extent is checked again because the view may have moved during the wait.
                    var googleCenter = new DRAROVEL_Point(CurrentLocationX, CurrentLocationY);

                    this.DoOnUIThread(delegate
                    {
                        if(!DRAROVEL_Utils.GisIsPointInsideExtent(new DRAROVEL_Point(CurrentLocationX, CurrentLocationY), _ViewManager.Viewer.VisibleExtent))
                        {
                            return;
                        }

                        _ViewManager.CurrentView.Viewer.Center = googleCenter;
                    }, true);

                    // The Google map browser is refreshed after the recenter so that its view
                    // follows.
                    if(GoogleMaps != null && GoogleMaps.Browser != null)
                    {
                        GoogleMaps.Browser.Refresh();
                    }
                }, true);
            }
        }

        private void RedockButtonClick(object sender, MouseEventArgs e)
        {
            if(GoogleMaps != null)
            {
                // With a Google map viewer open, this form docks above that viewer's pane.
                // Otherwise it returns to the right side of the main panel and docking is
                // re-enabled.
                DockTo(GoogleMaps.Pane, DockStyle.Top, 0);
            }
            else
            {
                var dockContent = (DockContent)_ViewManager.ViewerForm;
                Show(dockContent.DockPanel, DockState.DockRight);

                DockPanel.AllowEndUserDocking = true;
                DockPanel.AllowEndUserNestedDocking = true;
                // The right dock takes half of the width the left dock leaves. For example, a left
                // portion of 0.25 gives a right portion of 0.375.
                dockContent.DockPanel.DockRightPortion = (1 - dockContent.DockPanel.DockLeftPortion) / 2;
            }

            _Redock.Visible = false;
        }

        #region utilities

        /// <summary>
        /// Plain Euclidean distance, in the units of the two points.
        /// </summary>
        private double FindDistancePoints(DRAROVEL_Point p1, DRAROVEL_Point p2)
        {
            return Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
        }

        private static void InitializeSearchIncrements(DRAROVEL_CSUnits snapLayerUnits)
        {
            List<double> snapSearchIncrements = new List<double>();
            // Eight radii of 5, 10, ..., 40 meters, converted to the snap layer's units.
            for(double i = 5; i <= 40; i += 5)
            {
                snapSearchIncrements.Add(Convert.Measurement(i,
                    TatukUtils.UnitsMeters, snapLayerUnits));
            }
            _SnapSearchIncrements = new ReadOnlyCollection<double>(snapSearchIncrements);
        }

        private void UpdateUrl(VELVATECPoint coord)
        {
            try
            {
                var url = GetURL(coord);
                if(url.IsNullOrEmpty())
                {
                    return;
                }

                Browser.CoreWebView2.Navigate(url);
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Returns the street view URL for the road point nearest to coord, or an empty string when
        /// no road shape lies within 40 m.
        /// </summary>
        private string GetURL(VELVATECPoint coord)
        {
            DRAROVEL_Shape shp = null;
            var res = new DRAROVEL_Point(double.NaN, double.NaN);

            DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
            DRAROVEL_Point point = roadLayer.CS.FromWGS(new DRAROVEL_Point(coord.X / 57.29577951308232, coord.Y / 57.29577951308232));

            if(_SnapSearchIncrements == null)
            {
                InitializeSearchIncrements(_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].GetUnits());
            }

            // The radii are tried from smallest to largest, so the first road found is the one
            // nearest to the point.
            foreach(double searchInc in _SnapSearchIncrements)
            {
                var q = new double();
                q = searchInc;
                var l = 0;
                shp = roadLayer.LocateEx(point, searchInc, -1, ref q, ref l, ref res);
                if(shp != null)
                {
                    break;
                }
            }

            if(shp == null)
            {
                return string.Empty;
            }

            DRAROVEL_Point newPoint = new DRAROVEL_Point();
            // The nearest point on the located shape is written into newPoint through the ref
            // argument.
            shp.Distance2Part(point, 0, 0, ref newPoint);
            // That point goes back to WGS through the viewer's coordinate system, and the radians
            // are scaled to degrees.
            DRAROVEL_Point wgsPoint = _ViewManager.Viewer.CS.ToWGS(newPoint);
            wgsPoint.X *= TatukUtils.RADIANS_TO_DEGREES;
            wgsPoint.Y *= TatukUtils.RADIANS_TO_DEGREES;

            var culture = CultureInfo.GetCultureInfo("en-US");
            // en-US formatting keeps a period as the decimal separator. The "000.0000000000"
            // pattern pads the values, so 42.5 becomes "042.5000000000" and -84.5 becomes
            // "-084.5000000000". The zoom level is written as two digits.
            return string.Format("http://maps.google.com/maps?hl=en&ie=UTF8&ll={0},{1}&z={2}&layer=c&cbll={0},{1}&cbp=12,0,,0,0",
                                 wgsPoint.Y.ToString("000.0000000000", culture.NumberFormat),
                                 wgsPoint.X.ToString("000.0000000000", culture.NumberFormat),
                                 GoogleAPIUtils.CalculateZoomLevel(_ViewManager.CurrentView.Viewer).ToString("00", culture.NumberFormat));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Redock starts hidden and anchored to the top-right corner. DockStateChanged and
        /// FormClosed are wired here to the float and cleanup handlers.
        /// </summary>
        private void InitializeComponent()
        {
            _Redock = new Button();
            SuspendLayout();
            // 
            // _Redock
            // 
            _Redock.AccessibleName = "_Redock";
            _Redock.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _Redock.Location = new Point(879, 5);
            _Redock.Name = "_Redock";
            _Redock.Size = new Size(100, 75);
            _Redock.TabIndex = 1;
            _Redock.Text = "Redock";
            _Redock.UseVisualStyleBackColor = true;
            _Redock.Visible = false;
            _Redock.MouseClick += RedockButtonClick;
            // 
            // GoogleStreetViewForm
            // 
            AccessibleName = "GoogleStreetViewForm";
            ClientSize = new Size(984, 961);
            Controls.Add(_Redock);
            Name = "GoogleStreetViewForm";
            Text = "Google Street View";
            DockStateChanged += DockStateHasChanged;
            FormClosed += IsClosed;
            ResumeLayout(false);
        }
    }
}
