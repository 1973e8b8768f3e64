using System.Windows.Forms;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Edits how a map layer is drawn: its display name, its point, line and polygon parameters and its selection
    /// look. The edits go to the layer itself (<see cref="PreviewLayer"/>), which the caller reads back.
    /// </summary>
    public class LayerRenderingUI : UserControl
    {
        private readonly TextBox _NameBox = new TextBox { Dock = DockStyle.Fill };
        private readonly PropertyGrid _VectorGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly PropertyGrid _SelectionGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public LayerRenderingUI()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            layout.ColumnStyles.Add(new ColumnStyle());
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle());
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 75F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            layout.Controls.Add(new Label { Text = "Layer name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_NameBox, 1, 0);
            layout.Controls.Add(_VectorGrid, 0, 1);
            layout.SetColumnSpan(_VectorGrid, 2);
            layout.Controls.Add(_SelectionGrid, 0, 2);
            layout.SetColumnSpan(_SelectionGrid, 2);
            Controls.Add(layout);
            Size = new System.Drawing.Size(700, 600);
            _VectorGrid.PropertyValueChanged += (sender, e) => PreviewLayer?.Update();
        }

        /// <summary>The layer being edited.</summary>
        public ScratchMapLayer PreviewLayer { get; private set; }

        /// <summary>The name the layer is shown under.</summary>
        public string LayerDisplayName
        {
            get { return _NameBox.Text; }
            set { _NameBox.Text = value; }
        }

        /// <summary>Shows the layer's drawing parameters for editing.</summary>
        public void InitializeMapLayer(ScratchMapLayer layer)
        {
            PreviewLayer = layer;
            _VectorGrid.SelectedObject = layer.VectorParameters;
            _SelectionGrid.SelectedObject = new SelectionLook(layer);
        }

        /// <summary>The selection settings of a layer, as the grid shows them.</summary>
        private sealed class SelectionLook
        {
            private readonly MapLayer _Layer;

            public SelectionLook(MapLayer layer)
            {
                _Layer = layer;
            }

            public System.Drawing.Color SelectionColor
            {
                get { return _Layer.SelectionColor; }
                set { _Layer.SelectionColor = value; }
            }

            public int SelectionOpacity
            {
                get { return _Layer.SelectionOpacity; }
                set { _Layer.SelectionOpacity = value; }
            }

            public int SelectionWidth
            {
                get { return _Layer.SelectionWidth; }
                set { _Layer.SelectionWidth = value; }
            }
        }
    }
}
