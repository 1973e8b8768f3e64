using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.DockPanelSuite;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The map print dialog: the user sets the title and subtitle (text, font, colour) and the scale bar
    /// units, then prints the map of the given layers' viewer through the kernel's print manager. The
    /// dialog's last settings are read back by the caller.
    /// </summary>
    public class PrintMapForm : Form
    {
        /// <summary>Title and subtitle of the printed map.</summary>
        public class PrintMapTitleOptions
        {
            /// <summary>
            /// Mutable, unlike the viewer and layer options.
            /// </summary>
            public PrintMapTitleOptions(string title, Font titleFont, Color titleColor, string subTitle, Font subTitleFont, Color subTitleColor)
            {
                Title = title;
                TitleFont = titleFont;
                TitleColor = titleColor;
                SubTitle = subTitle;
                SubTitleFont = subTitleFont;
                SubTitleColor = subTitleColor;
            }

            public string Title { get; set; }
            public Font TitleFont { get; set; }
            public Color TitleColor { get; set; }
            public string SubTitle { get; set; }
            public Font SubTitleFont { get; set; }
            public Color SubTitleColor { get; set; }
        }

        /// <summary>What the printed map shows of the viewer.</summary>
        public class PrintMapViewerOptions
        {
            public PrintMapViewerOptions(string activeLayerName, string coordinateSystemWKT, string scalebarUnits, Extent extent, Color selectionColor, int selectionTransparency)
            {
                ActiveLayerName = activeLayerName;
                CoordinateSystemWKT = coordinateSystemWKT;
                ScalebarUnits = scalebarUnits;
                Extent = extent;
                SelectionColor = selectionColor;
                SelectionTransparency = selectionTransparency;
            }

            public string ActiveLayerName { get; private set; }
            public string CoordinateSystemWKT { get; private set; }
            public string ScalebarUnits { get; private set; }
            public Extent Extent { get; private set; }
            public Color SelectionColor { get; private set; }
            public int SelectionTransparency { get; private set; }
        }

        /// <summary>The layers printed, and the names of the jurisdictional ones among them.</summary>
        public class PrintMapLayerOptions
        {
            public PrintMapLayerOptions(IEnumerable<MapLayer> layers, IEnumerable<string> jurisdictionalLayers)
            {
                // Both sequences are copied into new lists, so later changes to the caller's
                // collections do not reach the print. Null becomes an empty list.
                Layers = layers == null ? new List<MapLayer>() : layers.ToList();
                JurisdictionalLayers = jurisdictionalLayers == null ? new List<string>() : jurisdictionalLayers.ToList();
            }

            public List<MapLayer> Layers { get; private set; }
            public List<string> JurisdictionalLayers { get; private set; }
        }

        /// <summary>All options of one print.</summary>
        public class PrintMapOptions
        {
            public PrintMapOptions(PrintMapViewerOptions viewerOptions, PrintMapTitleOptions titleOptions, PrintMapLayerOptions layerOptions)
            {
                ViewerOptions = viewerOptions;
                TitleOptions = titleOptions;
                LayerOptions = layerOptions;
            }

            public PrintMapViewerOptions ViewerOptions { get; private set; }
            public PrintMapTitleOptions TitleOptions { get; private set; }
            public PrintMapLayerOptions LayerOptions { get; private set; }
        }

        private readonly PrintMapOptions _Options;
        private readonly TextBox _TitleTextBox;
        private readonly TextBox _SubtitleTextBox;
        private readonly TextBox _ScalebarUnitsTextBox;
        private Font _TitleFont;
        private Color _TitleColor;
        private Font _SubtitleFont;
        private Color _SubtitleColor;

        public PrintMapForm(PrintMapOptions options, FormState formState)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            _Options = options;
            // Without a given state a fresh one is used, so FormState is never null.
            FormState = formState ?? new FormState();

            PrintMapTitleOptions title = options.TitleOptions;
            // With no title options the fonts stay null, which leaves the print manager's own
            // title fonts in place at print time. The colours start black.
            _TitleFont = title == null ? null : title.TitleFont;
            _TitleColor = title == null ? Color.Black : title.TitleColor;
            _SubtitleFont = title == null ? null : title.SubTitleFont;
            _SubtitleColor = title == null ? Color.Black : title.SubTitleColor;

            Text = "Print Map";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(460, 170);

            // Four columns: labels sized to fit, the editor taking all remaining width, then two
            // button columns.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4, Padding = new Padding(6) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            _TitleTextBox = new TextBox { Dock = DockStyle.Fill, Text = title == null ? string.Empty : title.Title };
            _SubtitleTextBox = new TextBox { Dock = DockStyle.Fill, Text = title == null ? string.Empty : title.SubTitle };
            _ScalebarUnitsTextBox = new TextBox { Dock = DockStyle.Fill, Text = options.ViewerOptions == null ? string.Empty : options.ViewerOptions.ScalebarUnits };

            AddRow(panel, 0, "Title:", _TitleTextBox,
                   MakeButton("Font...", (s, e) => _TitleFont = PickFont(_TitleFont)),
                   MakeButton("Color...", (s, e) => _TitleColor = PickColor(_TitleColor)));
            AddRow(panel, 1, "Subtitle:", _SubtitleTextBox,
                   MakeButton("Font...", (s, e) => _SubtitleFont = PickFont(_SubtitleFont)),
                   MakeButton("Color...", (s, e) => _SubtitleColor = PickColor(_SubtitleColor)));
            // The scale bar row has no buttons, so its last two cells stay empty.
            AddRow(panel, 2, "Scale bar units:", _ScalebarUnitsTextBox, null, null);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            // Print has no DialogResult, so printing leaves the dialog open for another print.
            // Only Close shuts it.
            Button printButton = MakeButton("Print...", (s, e) => PrintMap());
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(printButton);
            panel.Controls.Add(buttons, 0, 3);
            panel.SetColumnSpan(buttons, 4);
            // Escape acts as Close.
            CancelButton = closeButton;
            Controls.Add(panel);

            // The form state is bound on Load and released on close, so it stops following this
            // form once the form is gone.
            Load += (s, e) => FormState.BindTo(this);
            FormClosed += (s, e) => FormState.BindTo(null);
        }

        /// <summary>The dialog's size, place and window state.</summary>
        public FormState FormState { get; private set; }

        /// <summary>
        /// These give the dialog's last values; the caller reads them back.
        /// </summary>
        public string TitleText { get { return _TitleTextBox.Text; } }
        public Font TitleFont { get { return _TitleFont; } }
        public Color TitleColor { get { return _TitleColor; } }
        public string SubtitleText { get { return _SubtitleTextBox.Text; } }
        public Font SubtitleFont { get { return _SubtitleFont; } }
        public Color SubtitleColor { get { return _SubtitleColor; } }
        public string ScalebarUnits { get { return _ScalebarUnitsTextBox.Text; } }

        private void PrintMap()
        {
            // The viewer comes from the first listed layer that has a live kernel viewer. Null
            // layers and layers without one are skipped, and the layers after it are not looked
            // at.
            IGIS_Viewer viewer = null;
            if (_Options.LayerOptions != null)
            {
                foreach (MapLayer layer in _Options.LayerOptions.Layers)
                {
                    DRAROVEL_Layer kernelLayer = layer == null ? null : layer.DRAROVELLayer as DRAROVEL_Layer;
                    if (kernelLayer != null && kernelLayer.Viewer != null && kernelLayer.Viewer.Ref != null)
                    {
                        viewer = kernelLayer.Viewer.Ref;
                        break;
                    }
                }
            }
            if (viewer == null)
            {
                MessageBox.Show(this, "There is no map to print.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (PrintDialog dialog = new PrintDialog { UseEXDialog = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // The extent is applied only after the user confirms the print dialog, so
                // cancelling leaves the view alone. An empty extent keeps whatever the viewer
                // shows.
                if (_Options.ViewerOptions != null && !_Options.ViewerOptions.Extent.Equals(Extent.Empty))
                    viewer.VisibleExtent = _Options.ViewerOptions.Extent;

                DRAROVEL_PrintManager manager = new DRAROVEL_PrintManager();
                // Title and subtitle text are always passed, empty ones included.
                manager.Title = TitleText;
                manager.Subtitle = SubtitleText;
                // A colour reaches the print only inside its font, so a colour picked without a
                // font is not sent.
                if (_TitleFont != null)
                    manager.TitleFont = ToKernelFont(_TitleFont, _TitleColor);
                if (_SubtitleFont != null)
                    manager.SubtitleFont = ToKernelFont(_SubtitleFont, _SubtitleColor);
                manager.Print(viewer, dialog.PrinterSettings);
            }
        }

        private static DRAROVEL_Font ToKernelFont(Font font, Color color)
        {
            DRAROVEL_Font result = new DRAROVEL_Font();
            result.LoadFromFont(font);
            result.Color = DRAROVEL_Color.FromARGB(color.A, color.R, color.G, color.B);
            return result;
        }

        private Font PickFont(Font current)
        {
            using (FontDialog dialog = new FontDialog())
            {
                // The dialog is seeded only when a font exists; otherwise it opens on its own
                // default. Cancel returns the current font, so the caller's assignment changes
                // nothing.
                if (current != null)
                    dialog.Font = current;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Font : current;
            }
        }

        private Color PickColor(Color current)
        {
            // Cancel returns the current colour unchanged.
            using (ColorDialog dialog = new ColorDialog { Color = current })
            {
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Color : current;
            }
        }

        private static Button MakeButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// button1 and button2 may be null, and their cells then stay empty.
        /// </summary>
        private static void AddRow(TableLayoutPanel panel, int row, string label, Control editor, Control button1, Control button2)
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            panel.Controls.Add(editor, 1, row);
            if (button1 != null)
                panel.Controls.Add(button1, 2, row);
            if (button2 != null)
                panel.Controls.Add(button2, 3, row);
        }
    }
}
