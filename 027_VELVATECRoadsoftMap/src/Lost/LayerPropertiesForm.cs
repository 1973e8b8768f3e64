using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The properties window of a map layer: the layer's settings in a grid, on the first page of a tab control that
    /// callers may add pages to. One window per layer: Create hands back the open one.
    /// </summary>
    public class LayerPropertiesForm : Form
    {
        private static readonly Dictionary<RSMapLayer, LayerPropertiesForm> _OpenForms = new Dictionary<RSMapLayer, LayerPropertiesForm>();

        private LayerPropertiesForm(RSMapLayer layer)
        {
            Text = layer.DisplayName + " Properties";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 520);
            LayerPropertiesControl = new LayerPropertiesControl(layer) { Dock = DockStyle.Fill };
            Controls.Add(LayerPropertiesControl);
            FormClosed += (sender, e) => _OpenForms.Remove(layer);
        }

        public LayerPropertiesControl LayerPropertiesControl { get; }

        /// <summary>The properties window of the layer: the open one, or a new one.</summary>
        public static LayerPropertiesForm Create(RSMapLayer layer)
        {
            LayerPropertiesForm form;
            if (!_OpenForms.TryGetValue(layer, out form) || form.IsDisposed)
            {
                form = new LayerPropertiesForm(layer);
                _OpenForms[layer] = form;
            }
            return form;
        }
    }

    /// <summary>
    /// The pages of a layer's properties: the first shows the layer's settings in a property grid.
    /// </summary>
    public class LayerPropertiesControl : UserControl
    {
        public LayerPropertiesControl(RSMapLayer layer)
        {
            LayerPropertiesTabControl = new TabControl { Dock = DockStyle.Fill };
            var page = new TabPage("Layer");
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = layer });
            LayerPropertiesTabControl.TabPages.Add(page);
            Controls.Add(LayerPropertiesTabControl);
        }

        public TabControl LayerPropertiesTabControl { get; }
    }
}
