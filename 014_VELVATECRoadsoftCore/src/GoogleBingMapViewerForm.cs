using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using C1.Win.C1Input;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core
{
    public class GoogleBingMapViewerForm : RSLDCBaseDockableForm
    {
        #region Private Constants
        // Zoom levels for Bing Maps
        // Bing uses meters per pixel to measure zoom, so those 
        // values are in the array now
        // decided hard coding these values was better than trying to 
        // dynamically calculate them
        private readonly double[] _BingZoomLevels = { 78271.52, 39135.76, 19567.88, 9783.94, 4891.97,
                                                      2445.98, 1222.99, 611.5, 305.75, 152.87, 76.44,
                                                      38.22, 19.11, 9.55, 4.78, 2.39, 1.19, 0.6, 0.3 };

        // Zoom values for Google Maps
        // Google uses areas of the earth to measure zoom, so those 
        // values are stored here (even though, much like Bing, it's a quadratic equation)
        // decided hard coding these values was better than trying to 
        // dynamically calculate them
        private readonly int[] _GoogleZoomLevels = { 409600000, 204800000, 102400000, 51200000,
                                                     25600000, 12800000, 6400000, 3200000, 1600000,
                                                     800000, 400000, 200000, 100000, 50000, 25000,
                                                     12500, 6250, 3125, 1562, 781, 390 };


        // Every number needs to be read in in US style
        private readonly CultureInfo _Culture = CultureInfo.GetCultureInfo("en-US");
        #endregion
        #region Private Fields
        private readonly ViewManager _ViewManager;

        // This stores the type of map being viewed
        private MapView _CurrentMapView = MapView.Satellite;

        // This stores if the user is changing coordinates on our map or on theirs
        private EventState _CurrentEventState = EventState.None;

        // This stores if the browser is in the process of being updated
        private bool _BrowserUpdating;
        #endregion
        #region Public Fields
        public MapProvider Provider { get; }

        public GoogleStreetViewForm StreetViewForm
        {
            get => _StreetViewForm;
            set
            {
                _StreetViewForm = value;
                if (value != null)
                    SyncWithStreetView(DockState != DockState.Float);
            }
        }

        public Label DrawLabel { get; private set; }
        public WebView2 Browser { get; private set; }

        #endregion
        #region Private Fields
        private GoogleStreetViewForm _StreetViewForm;

        private IContainer components;
        private C1Button SwitchMapViewButton;
        #endregion

        public GoogleBingMapViewerForm(MapProvider provider)
        {
            Provider = provider;
            _ViewManager = CoreUtils.GetViewManager();
            CloseDuplicateForm();
            InitializeComponent();

            if (provider == MapProvider.Bing)
            {
                Text = @"Bing Map View";
            }
            else
            {
                Text = @"Google Map View";
            }

            InitializeBrowser(GetMapURLForProvider(provider, _CurrentMapView));
        }

        private void SwitchMapViewButton_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_CurrentMapView)
                {
                    case MapView.Road:
                        _CurrentMapView = MapView.Satellite;
                        break;
                    case MapView.Satellite:
                        _CurrentMapView = MapView.Road;
                        break;
                }
                _CurrentEventState = EventState.RSMap;
                UpdateMapURL(Provider, _CurrentMapView);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ViewChangedRS(object sender, EventArgs e)
        {
            try
            {
                //Updates the browser if the change came from the RS Main View Map
                if (_CurrentEventState == EventState.RSMap && !_BrowserUpdating)
                {
                    UpdateMapURL(Provider, _CurrentMapView);
                }

                //Resets the Event source to the browser
                if (_BrowserUpdating)
                {
                    _BrowserUpdating = false;
                    _CurrentEventState = EventState.BrowserMap;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void RSMapFocused(object sender, EventArgs e)
        {
            _CurrentEventState = EventState.RSMap;
        }

        private void RSMapUnfocused(object sender, EventArgs e)
        {
            _CurrentEventState = EventState.BrowserMap;
        }

        private void BrowserMapLocationChanged(object sender, CoreWebView2SourceChangedEventArgs args)
        {
            //Skip the URLs this form builds itself, and changes started from the RS map
            if (Browser.CoreWebView2.Source.Contains("center=") || Browser.CoreWebView2.Source.Contains("cp=") || _CurrentEventState == EventState.RSMap)
                return;

            try
            {
                //Sets this object as updating the browser. 
                _BrowserUpdating = true;

                //stores  the URL string
                var url = Browser.CoreWebView2.Source;

                //Gets the location coordinates from the URL
                url = url.Substring(url.IndexOf('@') + 1);
                // These parses use en-US like the zoom parse, so the latitude and longitude read
                // the same on every machine.
                var latitude = double.Parse(url.Substring(0, url.IndexOf(',')), _Culture.NumberFormat);
                url = url.Substring(url.IndexOf(',') + 1);
                var longitude = double.Parse(url.Substring(0, url.IndexOf(',')), _Culture.NumberFormat);
                url = url.Substring(url.IndexOf(',') + 1);

                //Checks if the URL is at zoom level 1 and therefore doesn't have data on zoom level
                if (!url.Contains("data=!3m6!1e1"))
                {
                    //Gets the actual zoom level from the URL
                    var zoomType = url.Contains("data=!3m1!1e3") ? 'm' : 'z';
                    // If TryParse fails, zoom stays 0 and the first, widest Google entry is used.
                    double.TryParse(url.Substring(0, url.IndexOf(zoomType)), NumberStyles.Number, _Culture.NumberFormat, out var zoom);

                    //Google has changed how they measure their zoom more than once,
                    //checks if the m flag exists and therefore is at zoom level 1
                    double meterPerPixel;
                    try
                    {
                        // In the "!3m1!1e3" form the number before 'm' is used directly as the
                        // vertical span. Otherwise the whole part of the zoom picks an entry; for
                        // example, zoom 15.7 gives entry 15, which is 12500.
                        meterPerPixel = Browser.CoreWebView2.Source.Contains("data=!3m1!1e3") ? zoom : _GoogleZoomLevels[(int)Math.Floor(zoom)];
                    }
                    catch (IndexOutOfRangeException)
                    {
                        //If Google ever changes the levels this will allow us to adjust.
                        meterPerPixel = _GoogleZoomLevels.Last();
                    }


                    // Converting from Meters Per Pixel to Geocs
                    var omegaPerPixelX =
                        meterPerPixel / _ViewManager.Viewer.Height * _ViewManager.Viewer.Width;

                    //Geocs coords for the center of the RS main map viewer
                    var viewCenter = _ViewManager.Viewer.CS.FromGeocs(
                        new DRAROVEL_Point(longitude, latitude));

                    //The extent that we're going to set the RS main map viewer to
                    var newExtent = new DRAROVEL_Extent(
                                    viewCenter.X - omegaPerPixelX / 2,
                                    viewCenter.Y - meterPerPixel / 2,
                                    viewCenter.X + omegaPerPixelX / 2,
                                    viewCenter.Y + meterPerPixel / 2);

                    //Sets the RS Viewer Extend.
                    this.DoOnUIThread(() => { _ViewManager.CurrentView.Viewer.VisibleExtent = newExtent; });
                }
                //Sets the RS Main Viewer center if we're on zoom level 1.
                else
                {
                    //The current center of the visible area of the map
                    var geoCenter = _ViewManager.Viewer.CS.FromGeocs(new DRAROVEL_Point(longitude, latitude));

                    //Sending the updated map center and zoom level
                    this.DoOnUIThread(() => { _ViewManager.CurrentView.Viewer.Center = geoCenter; });
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void StreetViewClosed(object sender, EventArgs e)
        {
            try
            {
                //Checks this is an expected call
                if(IsDisposed)
                    return;

                //Remove the Street View link
                StreetViewForm = null;

                // Pane is cleared before the form is shown again, so it stops being docked under
                // the street-view pane and can return to the right dock.
                Pane = null;
                // The heading marker is only used while street view is linked. SyncWithStreetView
                // creates a new one each time a street view is attached.
                DrawLabel.Dispose();

                //Re-dock the Google Map if it isn't floating.
                if (DockState != DockState.Float)
                    Show(_ViewManager.HostFormDockPanel, DockState.DockRight);

                //When Street View isn't up, then the Google Map is served the Wgs84 coordinates instead of radians
                Browser.CoreWebView2.SourceChanged -= CheckArrowLocationAccuracy;
                // This undoes SyncWithStreetView: the form goes back to two-way syncing with the
                // main map.
                Browser.CoreWebView2.SourceChanged += BrowserMapLocationChanged;

                //Unattach View Manager manipulators for StreetView
                _ViewManager.CurrentView.Viewer.VisibleExtentChangeEvent -= StreetViewChanged;
                _ViewManager.CurrentView.Viewer.AfterVisibleExtentChanged += ViewChangedRS;
                _ViewManager.CurrentView.Viewer.MouseClick += RSMapFocused;
                _ViewManager.CurrentView.Viewer.ZoomChangeEvent += RSMapFocused;
                // Only the BrowserMap state makes BrowserMapLocationChanged react. The reload
                // below rebuilds the URL from the main map's centre instead of the street-view
                // point.
                _CurrentEventState = EventState.BrowserMap;
                UpdateMapURL(Provider, _CurrentMapView);

            }
            catch (Exception ex)
            {
                //Needed for Close Calls
                Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) handling StreetViewClosed: {ex}", nameof(GoogleBingMapViewerForm));
            }
        }

        private void StreetViewChanged(object sender, EventArgs e)
        {
            try
            {
                //Updates the View if the Street View has been moved and this has a link to it
                UpdateMapURL(Provider, _CurrentMapView);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void CheckArrowLocationAccuracy(object sender, EventArgs e)
        {
            if (_StreetViewForm == null)
                return;

            var url = string.Empty;
            try
            {
                //Modifies street coordinates to give use a Wgs 84
                var streetCoords = new DRAROVEL_Point(_StreetViewForm.CurrentLocationX, _StreetViewForm.CurrentLocationY);
                streetCoords = _ViewManager.Viewer.CS.ToWGS(streetCoords);
                streetCoords.X *= TatukUtils.RADIANS_TO_DEGREES;
                streetCoords.Y *= TatukUtils.RADIANS_TO_DEGREES;

                //Formats the URL string
                var url1 = Browser.CoreWebView2.Source;
                url = url1;
                Trace.WriteLine($@"URL: {url1}", typeof(GoogleBingMapViewerForm).Name);

                //Gets the current Wgs 84 coords from the URL
                var tmpLong = streetCoords.X;
                var tmpLat = streetCoords.Y;

                //Only the letters we need 
                if (url1.EndsWith("satellite") || url1.EndsWith("z"))
                {
                    try
                    {
                        //Retrieves the coordinates from the URL and sets the variables to the locations
                        url1 = url1.Substring(url1.IndexOf("center=") + 7);
                        tmpLat = double.Parse(url1.Substring(0, url1.IndexOf(',')), _Culture.NumberFormat);
                        url1 = url1.Substring(url1.IndexOf(',') + 1);
                        tmpLong = double.Parse(url1.Substring(0, url1.IndexOf("&zoom=")), _Culture.NumberFormat);
                    }
                    catch (Exception ex)
                    {
                        //We're most likely viewing the default URL or a "blank" render. Ignore, fail silently
                        Trace.WriteLine(
                            $"Swallowed exception ({ex.GetType().Name}) Parsing URL for Arrow Location: " + Environment.NewLine +
                            "URL: " + url + ex, nameof(GoogleBingMapViewerForm));
                    }
                }
                this.DoOnUIThread(() =>
                {
                    // The marker only shows while the URL centre is within 0.0005 degrees of the
                    // street-view point on both axes, so it stays hidden once the user pans the
                    // web map away.
                    DrawLabel.Visible = Math.Abs(streetCoords.X - tmpLong) <= .0005 &&
                                        Math.Abs(streetCoords.Y - tmpLat) <= .0005;
                });

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void PaintCurrentLocation(object sender, PaintEventArgs e)
        {
            try
            {
                // The label is forced visible on every paint, so a repaint shows the marker again
                // even after CheckArrowLocationAccuracy hid it.
                DrawLabel.Visible = true;

                //Draw cross variables
                var x = 21;
                var y = 21;
                
                // 42 by 42 matches the DrawLabel size and its round clipping region set in
                // SyncWithStreetView.
                using (var bitmap = new Bitmap(42, 42))
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                        g.InterpolationMode = InterpolationMode.High;

                        // The circle is inset by one pixel so its outline is not clipped at the
                        // bitmap edge.
                        var rect = new Rectangle(1, 1, 40, 40);
                        var centerX = (int)(bitmap.Width / 2f);
                        var centerY = (int)(bitmap.Height / 2f);

                        //Draws the Circle
                        g.DrawEllipse(Pens.Black, rect);
                        g.FillEllipse(Brushes.Green, rect);

                        //Draws the Triangle
                        Point[] points1 ={ 
                            new Point(rect.X+ rect.Width/2, rect.Y), 
                            new Point( (int)Math.Round(centerX-Math.Sqrt(Math.Pow(rect.Width/2f,2d)/2)), (int)Math.Round(centerY+Math.Sqrt(Math.Pow(rect.Width / 2f, 2d) / 2))), 
                            new Point( (int)Math.Round(centerX+Math.Sqrt(Math.Pow(rect.Width / 2f, 2d) / 2)), (int)Math.Round(centerY+Math.Sqrt(Math.Pow(rect.Width/2f, 2d) / 2)))
                        };

                        g.DrawPolygon(Pens.White, points1);
                        g.FillPolygon(Brushes.White, points1);

                        // A green triangle from the centre to the same base corners cuts the notch
                        // that makes the white shape an arrowhead.
                        Point[] points2 ={
                            new Point(centerX, centerY),
                            new Point( (int)Math.Round(centerX-Math.Sqrt(Math.Pow(rect.Width/2f,2d)/2)), (int)Math.Round(centerY+Math.Sqrt(Math.Pow(rect.Width / 2f, 2d) / 2))),
                            new Point( (int)Math.Round(centerX+Math.Sqrt(Math.Pow(rect.Width / 2f, 2d) / 2)), (int)Math.Round(centerY+Math.Sqrt(Math.Pow(rect.Width/2f, 2d) / 2)))
                        };
                        g.DrawPolygon(Pens.Green, points2);
                        g.FillPolygon(Brushes.Green, points2);

                        //rotate indicator and redraw image
                        g.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
                        // The bitmap is drawn onto itself after rotating about the centre by the
                        // street-view heading, so the arrow points the way the street view is
                        // facing.
                        g.RotateTransform((float)_StreetViewForm.OrientationDegree);
                        g.TranslateTransform(-bitmap.Width / 2f, -bitmap.Height / 2f);
                        g.DrawImage(bitmap, new Point(0, 0));
                    }

                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    e.Graphics.InterpolationMode = InterpolationMode.High;

                    e.Graphics.DrawImage(bitmap, new Point(x - bitmap.Width / 2, y - bitmap.Height / 2));
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void IsClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                //Detaches All Event Handlers
                _ViewManager.CurrentView.Viewer.AfterVisibleExtentChanged -= ViewChangedRS;
                // ZoomChange and MouseLeave/MouseDown handlers are not detached here.
                _ViewManager.CurrentView.Viewer.MouseClick -= RSMapFocused;

                //Detatches Street View stuff if still attached
                if (StreetViewForm != null)
                {
                    StreetViewForm.GoogleMaps = null;
                    _ViewManager.CurrentView.Viewer.VisibleExtentChangeEvent -= StreetViewChanged;
                    StreetViewForm.FormClosed -= StreetViewClosed;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) handling IsClosed: {ex}", nameof(GoogleBingMapViewerForm));
            }
        }

        private bool LocateStreetViewForm()
        {
            foreach (var form in Application.OpenForms)
            {
                //Checks if the form is of Google Street View
                if (!(form is GoogleStreetViewForm streetView))
                    continue;

                // Only the first open street-view form is linked. The setter docks this form below
                // it and switches the event handlers over to street-view mode.
                StreetViewForm = streetView;
                StreetViewForm.GoogleMaps = this;
                break;
            }

            return StreetViewForm != null;
        }

        #region Initialize and Show Windows and Things

        private void BrowserFocused()
        {
            _CurrentEventState = EventState.BrowserMap;
        }

        /// <summary>
        /// This is async void, so the constructor returns before the browser exists, and any
        /// exception here is not seen by the caller.
        /// </summary>
        private async void InitializeBrowser(string url)
        {
            // Initialize the browser
            Browser = new WebView2
            {
                Dock = DockStyle.Fill
            };
            
            // this is the directory to store the webview2 browser data (the default %AppData%\Local was causing permissions issues)
            string webView2EnvironmentDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VELVATEC\\Roadsoft";
            CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, webView2EnvironmentDataFolder, null);
            await Browser.EnsureCoreWebView2Async(environment);
            
            // The browser is only added after CoreWebView2 is ready, so the handlers below can use
            // Browser.CoreWebView2 without a null check.
            Controls.Add(Browser);
            // Load the browser contents
            Browser.CoreWebView2.Navigate(url);

            // Setup the event handling
            // If this is a floating map and NOT created from the StreetView form, then add these event handlers.
            // Otherwise, SyncWithStreetView() will take care of these event handlers
            if (!LocateStreetViewForm())
            {
                Browser.CoreWebView2.SourceChanged += BrowserMapLocationChanged;
                _ViewManager.CurrentView.Viewer.AfterVisibleExtentChanged += ViewChangedRS;
                _ViewManager.CurrentView.Viewer.MouseClick += RSMapFocused;
                _ViewManager.CurrentView.Viewer.ZoomChangeEvent += RSMapFocused;
            }

            ShowMap();

            //Attach General event handlers
            _ViewManager.CurrentView.Viewer.MouseLeave += RSMapUnfocused;
            _ViewManager.CurrentView.Viewer.MouseDown += RSMapFocused;
        }

        private void ShowMap()
        {
            var mainView = ((DockContent) _ViewManager.ViewerForm);
            //Show the map
            Show(mainView.DockPanel, DockState.DockRight);
            DockPanel.DefaultFloatWindowSize = new Size(1000, 1000);
            // The right dock takes half of the width the left dock leaves free. For example, if
            // the left portion is 0.25, the right portion becomes 0.375.
            mainView.DockPanel.DockRightPortion = (1 - mainView.DockPanel.DockLeftPortion) / 2;
            TopLevel = false;
        }

        private void SyncWithStreetView(bool dockGoogleMaps) //if StreetViewForm is not floating, then dock the Google Maps below the StreetView
        {
            // Docking under the street view only happens when both forms are docked; a floating
            // window on either side stays where it is.
            if(dockGoogleMaps && StreetViewForm.DockState != DockState.Float)
            {
                DockTo(StreetViewForm.Pane, DockStyle.Bottom, 0);
            }

            // Initialize the Cross
            DrawLabel = new Label();

            Controls.Add(DrawLabel);
            DrawLabel.Show();
            DrawLabel.BackColor = Color.Black;
            DrawLabel.BringToFront();
            DrawLabel.Size = new Size(42, 42);
            // The label is centred on the browser, where the URL centre (the street-view point)
            // appears.
            DrawLabel.Location = new Point(Browser.Width / 2 - DrawLabel.Width / 2, Browser.Height / 2 - DrawLabel.Height / 2);

            var p = new GraphicsPath();
            p.AddEllipse(0, 0, DrawLabel.Width, DrawLabel.Height);
            // The elliptical region clips the black label background to a circle, so only the
            // round marker covers the map.
            DrawLabel.Region = new Region(p);
            DrawLabel.Paint += PaintCurrentLocation;

            //Add Event Handlers
            _ViewManager.CurrentView.Viewer.VisibleExtentChangeEvent += StreetViewChanged;
            StreetViewForm.FormClosed += StreetViewClosed;
            Browser.CoreWebView2.SourceChanged += CheckArrowLocationAccuracy;

            //Remove Event Handlers
            Browser.CoreWebView2.SourceChanged -= BrowserMapLocationChanged;
            _ViewManager.CurrentView.Viewer.AfterVisibleExtentChanged -= ViewChangedRS;
            _ViewManager.CurrentView.Viewer.MouseClick -= RSMapFocused;
            _ViewManager.CurrentView.Viewer.ZoomChangeEvent -= RSMapFocused;


            //Repaint the form
            Refresh();
        }

        #endregion

        #region URL Methods

        private void CloseDuplicateForm()
        {
            Form duplicate = null;

            foreach (Form openForm in Application.OpenForms)
            {
                var mapForm = openForm as GoogleBingMapViewerForm;

                if (mapForm == null)
                    continue;

                // If several forms of the same provider are open, only the last one found is
                // closed. The new form is not yet in OpenForms, so it is never closed by this.
                if (mapForm.Provider == Provider)
                {
                    duplicate = openForm;
                }

            }

            duplicate?.Close();
            duplicate?.Dispose();
        }

        private void UpdateMapURL(MapProvider provider, MapView view)
        {
            if (StreetViewForm != null)
            {
                DrawLabel.BringToFront();
            }
            else
            {
                // The handler is removed and added again, so it is attached exactly once even if
                // it was never attached or was already attached.
                Browser.CoreWebView2.SourceChanged -= BrowserMapLocationChanged;
                Browser.CoreWebView2.SourceChanged += BrowserMapLocationChanged;
            }

            Browser.CoreWebView2.Navigate(GetMapURLForProvider(provider, view));
        }

        private string GetMapURLForProvider(MapProvider provider, MapView view)
        {
            double latitude, longitude;
            if (StreetViewForm != null)
            {
                //Gets phi and lambda from the Street Location
                var streetCoord = new DRAROVEL_Point(_StreetViewForm.CurrentLocationX, _StreetViewForm.CurrentLocationY);
                streetCoord = _ViewManager.Viewer.CS.ToWGS(streetCoord);
                // Street-view mode converts the radians from ToWGS to degrees; otherwise
                // CenterCoordinate is used as it stands.
                latitude = streetCoord.Y * TatukUtils.RADIANS_TO_DEGREES;
                longitude = streetCoord.X * TatukUtils.RADIANS_TO_DEGREES;
            }
            else
            {
                //The current center of the visible area of the map
                var geoCenter = _ViewManager.CenterCoordinate;

                latitude = geoCenter.Y;
                longitude = geoCenter.X;
            }

            var retVal = "";

            // Bing uses a URL but with special extra information on the
            // end (such as cp={center of map} &lvl={zoom level} &style={map style})
            // HOWEVER - there's 2 different types of zoom levels used in URLs because
            // they are dumb. One for the initial carryover from IE, the other from Google
            switch (provider)
            {
                case MapProvider.Bing:
                    retVal = "https://bing.com/maps/default.aspx?cp={0}~{1}&lvl={2}&style={3}";
                    break;
                case MapProvider.Google:
                    retVal = "https://www.google.com/maps/@?api=1&map_action=map&center={0},{1}&zoom={2}&basemap={3}";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(provider), provider, null);
            }

            return string.Format(retVal,
                                 //has to be in the right format to work properly (and encode correctly)
                                 latitude.ToString("000.000000", _Culture.NumberFormat),
                                 longitude.ToString("000.000000", _Culture.NumberFormat),
                                 GetZoomLevel(provider),
                                 GetMapStyle(provider, view));
        }

        //This method gets the current zoom level for the current map view
        private double GetZoomLevel(MapProvider provider)
        {
            switch (provider)
            {
                case MapProvider.Bing:
                    //Calculates the Meter per Pixel by VisibleExtent/Size
                    var mpp = (_ViewManager.CurrentView.Viewer.VisibleExtent.XMax  -
                                _ViewManager.CurrentView.Viewer.VisibleExtent.XMin)/ _ViewManager.CurrentView.Viewer.Width;

                    //Determines which zoom level we're using
                    var retVal = 0;
                    // The result is the count of table entries that are greater than or equal to
                    // mpp. For example, mpp 3 gives 16, and anything coarser than 78271.52 gives
                    // 0.
                    foreach (var zoomLevel in _BingZoomLevels)
                    {
                        if (mpp > zoomLevel)
                            break;
                        retVal++;
                    }

                    return retVal;
                case MapProvider.Google:
                    return GoogleAPIUtils.CalculateZoomLevel(_ViewManager.CurrentView.Viewer);
            }
            // should never happen
            return 10;
        }


        private string GetMapStyle(MapProvider provider, MapView view)
        {
            switch (provider)
            {
                case MapProvider.Bing:
                    // The Bing style values are "h" for satellite and "r" for road. Both Road and
                    // Street give the road style here.
                    return view == MapView.Satellite ? "h" : "r";
                case MapProvider.Google:
                    return view == MapView.Satellite ? "satellite" : "roadmap";
            }

            return "";
        }
        #endregion

        #region Dispose & Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SwitchMapViewButton = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.SwitchMapViewButton)).BeginInit();
            this.SuspendLayout();
            // 
            // SwitchMapViewButton
            // 
            this.SwitchMapViewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SwitchMapViewButton.Location = new System.Drawing.Point(12, 399);
            this.SwitchMapViewButton.Name = "SwitchMapViewButton";
            this.SwitchMapViewButton.Size = new System.Drawing.Size(109, 39);
            this.SwitchMapViewButton.TabIndex = 0;
            this.SwitchMapViewButton.Text = "Switch map view";
            this.SwitchMapViewButton.UseVisualStyleBackColor = true;
            this.SwitchMapViewButton.Click += new System.EventHandler(this.SwitchMapViewButton_Click);
            // 
            // EmbeddedMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.SwitchMapViewButton);
            this.Name = "EmbeddedMapForm";
            this.Text = "Embedded Map";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IsClosed);
            ((System.ComponentModel.ISupportInitialize)(this.SwitchMapViewButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private enum EventState
        {
            None,
            RSMap,
            BrowserMap,
        }

        public enum MapProvider
        {
            Bing,
            Google
        }

        private enum MapView
        {
            Road,
            Satellite,
            Street,
        }
    }
}
