/*
 * Takes a decimal latitude and longitude from the user, projects them into the map viewer's
 * coordinate system and marks the spot on a scratch layer, which is added to the viewer when the
 * form is built and removed when it closes. Locate only validates the input, draws the marker and
 * zooms to it. A hidden Generate Reference button, revealed with Ctrl+Shift+Alt+G, does the same
 * and then looks up a framework segment at the point. It derives a milepoint, queries the database
 * for the segment end point nearest that milepoint, draws the result and reports it in a message
 * box. Both buttons go through ValidateLatLonEntryValues and then AddGPSLocationShape, which
 * clears the scratch layer first, so each run replaces the previous drawing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms;

using DALRINOR.GPS;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Plugins.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Linq;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public class MapGPSPointLocaterForm : RSLDCBaseForm
    {
        #region Results

        /// <summary>
        /// Immutable pairing of a shape, its UID and a distance; the private setters mean the
        /// values can only be fixed through the constructor.
        /// </summary>
        private struct FoundShape
        {
            public int UID { get; private set; }
            public DRAROVEL_Shape Shape { get; private set; }
            public double Distance { get; private set; }
            /// <summary>
            /// Chaining to this() lets the struct assign its auto-properties in the constructor,
            /// because C# requires every backing field of a struct to be definitely assigned before
            /// the properties are set.
            /// </summary>
            public FoundShape(int uid, double distance, DRAROVEL_Shape shape)
                : this() { UID = uid;  Distance = distance; Shape = shape; }
        } 

        #endregion

        ProjectionHelper _ProjectionHelper;
        DRAROVEL_ViewerWnd _Viewer;
        /// <summary>
        /// _ScratchLayer and _ScratchVLayer are the same layer object; the vector cast is used to
        /// create shapes, add shapes and set the line style.
        /// </summary>
        ScratchMapLayer _ScratchLayer;
        DRAROVEL_LayerVector _ScratchVLayer;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _LatitudeTextBox;
        private System.Windows.Forms.TextBox _LongitudeTextBox;
        private System.Windows.Forms.Button _LocateButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox3;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _C1SuperTooltip;
        private System.Windows.Forms.Button _GenerateReferenceButton;

        ReadOnlyCollection<double> _SnapSearchIncrements;
        /// <summary>
        /// Holds 5, 10 and 15 meters converted into the viewer's map units; it is filled once in
        /// the constructor.
        /// </summary>
        ReadOnlyCollection<double> SnapSearchIncrements
        {
            [DebuggerStepThrough]
            get { return _SnapSearchIncrements; }
            set { _SnapSearchIncrements = value; }
        }

        public MapGPSPointLocaterForm(DRAROVEL_ViewerWnd viewer)
            : base()
        {
            InitializeComponent();

            _Viewer = viewer;
            _ScratchLayer = new ScratchMapLayer(true);
            // The layer stays in the viewer for the life of the form and is removed in
            // Form_FormClosing.
            _ScratchLayer.AddLayerToViewer(_Viewer);

            _ScratchVLayer = (DRAROVEL_LayerVector)_ScratchLayer;
            _ScratchVLayer.Params.Line.Width = -4;
            _ScratchVLayer.Params.Line.OutlineWidth = -1;
            _ScratchVLayer.Params.Line.Color = System.Drawing.Color.YellowGreen;

            //Set up the Projection stuff
            _ProjectionHelper = new ProjectionHelper(_Viewer.CS);

            // If the viewer's coordinate system is neither projected nor geographic, units stays
            // null and is passed to the conversion as null.
            DRAROVEL_CSUnits units = null;
            DRAROVEL_CSProjectedCoordinateSystem proj = _Viewer.CS as DRAROVEL_CSProjectedCoordinateSystem;

            // The "as" cast already yields null for other types, so this test only checks for
            // null.
            if (proj is DRAROVEL_CSProjectedCoordinateSystem)
            {
                units = proj.Units;
            }
            else
            {
                DRAROVEL_CSGeographicCoordinateSystem geog = _Viewer.CS as DRAROVEL_CSGeographicCoordinateSystem;
                if (geog is DRAROVEL_CSGeographicCoordinateSystem)
                {
                    units = geog.Units;
                }
            }

            var finalIncrements = new List<double>();

            // Runs three times, with incr taking the values 5, 10 and 15.
            for (double incr = 5; incr <= 15; incr += 5)
            {
                finalIncrements.Add(VELVATEC.Tatuk.Convert.Measurement(incr, TatukUtils.UnitsMeters, units));
            }

            SnapSearchIncrements = new ReadOnlyCollection<double>(finalIncrements);
            // This handler sees keys typed into the text boxes because KeyPreview is set to true
            // in InitializeComponent.
            KeyDown += (s, e) =>
            {
                try
                {
                    if (e.Control || e.Shift || e.Alt)
                    {
                        // Returns early when the key itself is Shift or Alt while a modifier is
                        // held, so pressing the modifiers alone does nothing.
                        if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu) { return; }
                    }

                    // Once revealed, the button stays visible until the form closes; nothing shown
                    // here hides it again.
                    if (e.Control && e.KeyCode == Keys.G && e.Shift && e.Alt)
                    {
                        _GenerateReferenceButton.Visible = true;
                    }

                }
                catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
            };
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the viewer is already gone, its layers cannot be removed, so closing just
            // proceeds.
            if (_Viewer.IsDisposed || _Viewer.Disposing) { return; }

            _ScratchLayer.RemoveLayerFromMap();
            _Viewer.Update();
        }

        private void _GenerateReferenceButton_Click(object sender, EventArgs e)
        {
            try
            {
                double lat; double lon;
                if (!ValidateLatLonEntryValues(out lat, out lon)) { return; }

                DRAROVEL_ShapePoint gpsShape;
                // Draws and zooms to the entered point first. The segment search below works from
                // lat and lon directly, not from the projected result.
                DRAROVEL_Point result = AddGPSLocationShape(lat, lon, out gpsShape);

                DRAROVEL_Shape foundShape = null;
                // Passed by ref so the search can return the point it settled on along the
                // segment.
                DRAROVEL_Point tolerancePoint = new DRAROVEL_Point();

                // The framework segment layer is loaded just for this search and disposed when the
                // using block ends.
                using (var fwSegsLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo
                    , SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment)))
                {
                    foundShape = TatukUtils.GetIntersectingSegmentShapeFromPoint(new ProjectionHelper(_Viewer.CS), (DRAROVEL_LayerVector)fwSegsLayer, lat, lon
                        , ref tolerancePoint
                        , string.Empty, string.Empty, 55d);
                }

                // When no segment is found, the method returns without a message and only the GPS
                // marker remains on the map.
                if (foundShape == null) { return; }

                var finalPoint = tolerancePoint.ToCoordinate();
                var prNumber = System.Convert.ToInt32(foundShape.GetField("PRNo"));
                var bmp = System.Convert.ToDecimal(foundShape.GetField("BMP"));
                var emp = System.Convert.ToDecimal(foundShape.GetField("EMP"));
                var fwSegID = System.Convert.ToInt32(foundShape.GetField("ID"));
                var refData = GpsSnapHelper.GenerateReferenceInformation(foundShape, finalPoint, foundShape.Uid, fwSegID, System.Convert.ToInt32(foundShape.GetField("ID")), prNumber, bmp, emp);
                var milepoint = refData.Milepoint;

                // The CTE yields the segment's begin point with BMP and its end point with EMP,
                // then keeps the one closest to @mp. Example: BMP 1.000, EMP 2.500, milepoint
                // 2.100 gives differences of 1.100 and 0.400, so EPT is returned. Every value is
                // cast to decimal(6,3), so the comparison uses three decimal places.
                var query = ";with cte AS (" +
                    "SELECT BPT as PTID, CAST(BMP AS decimal(6,3)) AS MP " +
                    "FROM dbo.FW_FWSegMst WHERE ID=@fwSegID " +
                    "UNION " +
                    "SELECT EPT as PTID, CAST(Emp AS decimal(6,3)) AS MP " +
                    "FROM dbo.FW_FWSegMst WHERE ID=@fwSegID)" +
                    "SELECT TOP 1 PtID FROM cte " +
                    "ORDER BY ABS(CAST(@mp AS decimal(6,3))-MP)";

                var ptID = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@fwSegID", fwSegID, "@mp", milepoint).ToString();

                var travPoint = (DRAROVEL_ShapePoint)_ScratchVLayer.CreateShape(DRAROVEL_ShapeType.Point);
                // When the milepoint lands exactly on an end of the segment, the marker moves to
                // that end vertex of the shape instead of the searched point.
                if (milepoint == bmp) { tolerancePoint = foundShape.GetFirstPoint(); }
                else if (milepoint == emp) { tolerancePoint = foundShape.GetLastPoint(); }

                travPoint.AddPart();
                travPoint.AddPoint(tolerancePoint);

                travPoint.Params.Marker.Size = -15;
                travPoint.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
                travPoint.Params.Marker.Color = System.Drawing.Color.Blue;
                travPoint.Params.Marker.OutlineColor = System.Drawing.Color.Black;
                travPoint.Params.Marker.OutlineWidth = -1;

                // A copy of the segment is added so that it is drawn with the scratch layer's line
                // style set in the constructor.
                var _ = (DRAROVEL_ShapeArc)_ScratchVLayer.AddShape(foundShape.CreateCopy());

                // This zoom replaces the one made to the GPS marker inside AddGPSLocationShape.
                _ScratchLayer.ZoomTo((int)travPoint.Uid, 25);

                var msg = string.Format("PRNo: {0}\r\nMP: {1}\r\nPTID: {2}", prNumber, milepoint, ptID);

                MessageBox.Show(this, msg, "Found Shape", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex) { DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this); }
        }

        private void _LocateButton_Click(object sender, EventArgs e)
        {
            try
            {
                double lat; double lon;
                if (!ValidateLatLonEntryValues(out lat, out lon)) { return; }

                DRAROVEL_ShapePoint gpsShape;
                DRAROVEL_Point result = AddGPSLocationShape(lat, lon, out gpsShape);
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Selecting all text on entry lets typing replace the old value. A failure here is only
        /// traced, not shown to the user.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try { (sender as TextBox).SelectAll(); }
            catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Selecting text on textbox enter: " + ex.ToString(), GetType().Name); }
        }

        private DRAROVEL_Point AddGPSLocationShape(double lat, double lon, out DRAROVEL_ShapePoint gpsShape)
        {
            //  Clear out all prior points.
            _ScratchVLayer.RevertAll();

            // Coordinate takes x then y, so longitude goes first.
            Coordinate wgs84Coord = new Coordinate(lon , lat);
            DRAROVEL_Point result = ConvertLatLonToMapCoord(wgs84Coord).ToDRAROVELPoint();

            gpsShape = (DRAROVEL_ShapePoint)_ScratchVLayer.CreateShape(DRAROVEL_ShapeType.Point);
            gpsShape.AddPart();
            gpsShape.AddPoint(result);

            gpsShape.Params.Marker.Size = -10;
            gpsShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            gpsShape.Params.Marker.Color = System.Drawing.Color.Yellow;
            gpsShape.Params.Marker.OutlineColor = System.Drawing.Color.Red;
            gpsShape.Params.Marker.OutlineWidth = -2;

            // Zooms the viewer to the new marker, passing 25 to ZoomTo, after RevertAll has
            // cleared the markers from earlier runs.
            _ScratchLayer.ZoomTo((int)gpsShape.Uid, 25);
            return result;
        }

        private Coordinate ConvertLatLonToMapCoord(Coordinate wgsPoint)
        {
            var resultX = wgsPoint.Longitude;
            var resultY = wgsPoint.Latitude;

            // Project changes resultX and resultY in place from longitude and latitude into the
            // viewer's coordinate system.
            _ProjectionHelper.Project(ref resultX, ref resultY);

            return new Coordinate(resultX, resultY);
        }

        /// <summary>
        /// TryParse leaves 0 when parsing fails, so text such as "abc" and a typed 0 are both
        /// rejected, with a two-second balloon tooltip on the Locate button. The values are not
        /// checked against geographic ranges, so an entry like 95 is accepted.
        /// </summary>
        bool ValidateLatLonEntryValues(out double lat, out double lon)
        {
            lat = 0.0; lon = 0.0;

            Double.TryParse(_LatitudeTextBox.Text, out lat);
            Double.TryParse(_LongitudeTextBox.Text, out lon);

            // If either lat or lon are zero, then show a message.
            if (lat == 0.0 || lon == 0.0)
            {
                var tooltipText = "Invalid Latitude/Longitude value entered.";
                _C1SuperTooltip.Show(tooltipText, _LocateButton, 2000);

                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The tooltip was created inside components, so it is disposed along with that
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this makes Locate the AcceptButton so that Enter triggers it, hides
        /// Generate Reference at start, and wires the Enter, Click and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._LatitudeTextBox = new System.Windows.Forms.TextBox();
            this._LongitudeTextBox = new System.Windows.Forms.TextBox();
            this._LocateButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this._C1SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._GenerateReferenceButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.label2, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._LatitudeTextBox, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._LongitudeTextBox, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._LocateButton, 1, 5);
            this._TableLayoutPanel.Controls.Add(this.label3, 1, 2);
            this._TableLayoutPanel.Controls.Add(this.label4, 1, 4);
            this._TableLayoutPanel.Controls.Add(this.textBox3, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._GenerateReferenceButton, 0, 5);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(313, 261);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Latitude:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Longitude:";
            // 
            // _LatitudeTextBox
            // 
            this._LatitudeTextBox.Location = new System.Drawing.Point(3, 57);
            this._LatitudeTextBox.Name = "_LatitudeTextBox";
            this._LatitudeTextBox.Size = new System.Drawing.Size(164, 20);
            this._LatitudeTextBox.TabIndex = 4;
            this._LatitudeTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // _LongitudeTextBox
            // 
            this._LongitudeTextBox.Location = new System.Drawing.Point(3, 96);
            this._LongitudeTextBox.Name = "_LongitudeTextBox";
            this._LongitudeTextBox.Size = new System.Drawing.Size(164, 20);
            this._LongitudeTextBox.TabIndex = 5;
            this._LongitudeTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // _LocateButton
            // 
            this._LocateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LocateButton.Location = new System.Drawing.Point(235, 122);
            this._LocateButton.Name = "_LocateButton";
            this._LocateButton.Size = new System.Drawing.Size(75, 23);
            this._LocateButton.TabIndex = 6;
            this._LocateButton.TabStop = false;
            this._LocateButton.Text = "Locate";
            this._LocateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._LocateButton.UseVisualStyleBackColor = true;
            this._LocateButton.Click += new System.EventHandler(this._LocateButton_Click);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(173, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "e.g. 47.1150";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(173, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "e.g. -88.5452";
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this.textBox3, 2);
            this.textBox3.Location = new System.Drawing.Point(3, 3);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(307, 35);
            this.textBox3.TabIndex = 7;
            this.textBox3.TabStop = false;
            this.textBox3.Text = "Enter a decimal latitude/longitude to draw a point on the map.";
            // 
            // _C1SuperTooltip
            // 
            this._C1SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._C1SuperTooltip.IsBalloon = true;
            this._C1SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // _GenerateReferenceButton
            // 
            this._GenerateReferenceButton.AutoSize = true;
            this._GenerateReferenceButton.Location = new System.Drawing.Point(3, 122);
            this._GenerateReferenceButton.Name = "_GenerateReferenceButton";
            this._GenerateReferenceButton.Size = new System.Drawing.Size(114, 23);
            this._GenerateReferenceButton.TabIndex = 8;
            this._GenerateReferenceButton.TabStop = false;
            this._GenerateReferenceButton.Text = "Generate Reference";
            this._GenerateReferenceButton.UseVisualStyleBackColor = true;
            this._GenerateReferenceButton.Visible = false;
            this._GenerateReferenceButton.Click += new System.EventHandler(this._GenerateReferenceButton_Click);
            // 
            // MapGPSPointLocaterForm
            // 
            this.AcceptButton = this._LocateButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(313, 261);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = Resources.point_icon;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapGPSPointLocaterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GPS Point Locater";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
