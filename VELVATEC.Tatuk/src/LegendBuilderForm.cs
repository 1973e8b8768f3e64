using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The legend builder: the user picks one of the layer's legend fields and gets an item per value it holds,
    /// each in its own colour (which a double click on the item changes).
    /// </summary>
    internal class LegendBuilderForm : Form
    {
        private readonly LegendManager _Legend;
        private readonly ComboBox _FieldComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ListView _ItemsListView = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill, HideSelection = false };
        private readonly List<VectorLayerLegendParameters> _Items = new List<VectorLayerLegendParameters>();

        public LegendBuilderForm(LegendManager legend)
        {
            if (legend == null) throw new ArgumentNullException("legend");
            _Legend = legend;
            Text = "Legend Builder - " + legend.MapLayer.DisplayName;
            ClientSize = new Size(360, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            _ItemsListView.Columns.Add("Value", 220);
            _ItemsListView.Columns.Add("Colour", 100);
            _ItemsListView.DoubleClick += ItemsListView_DoubleClick;

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // In a right-to-left flow the first control added sits rightmost, so Cancel ends up to
            // the right of OK.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            // The Fill control is added first so WinForms docks it last. That way it takes what is
            // left after the top combo and the bottom buttons.
            Controls.Add(_ItemsListView);
            Controls.Add(_FieldComboBox);
            Controls.Add(buttons);

            _FieldComboBox.Items.AddRange(legend.MapLayer.GetLegendFieldList().Cast<object>().ToArray());
            // This is hooked after the list is filled. No field is preselected, so the items stay
            // empty until the user picks one.
            _FieldComboBox.SelectedIndexChanged += (sender, e) => BuildItems(_FieldComboBox.SelectedItem as LegendField);
        }

        /// <summary>The items built: one per value of the chosen field.</summary>
        public IEnumerable<VectorLayerLegendParameters> Items
        {
            get { return _Items; }
        }

        /// <summary>Makes an item per value of the field, drawn as the layer is, each in a random colour.</summary>
        internal void BuildItems(LegendField field)
        {
            // Both lists are cleared first, so a new field replaces the items rather than adding
            // to them. A null field leaves both lists empty.
            _Items.Clear();
            _ItemsListView.Items.Clear();
            if (field == null) return;
            foreach (LegendValue value in _Legend.MapLayer.GetLegendFieldValueList(field))
            {
                VectorLayerLegendParameters item = new VectorLayerLegendParameters(new LegendQuery(field, value));
                VectorLayerParameters target = item;
                _Legend.MapLayer.VectorParameters.CopyValuesTo(ref target, VectorType.All);
                // The colour is set after the copy, so the random colour is the one kept.
                SetColor(item, TatukUtils.GetRandomColor(true));
                _Items.Add(item);
                // UseItemStyleForSubItems must be false, or the colour cell's BackColor is not
                // shown. The point colour stands for all three, since SetColor gives them the same
                // one.
                ListViewItem row = new ListViewItem(new[] { value.Description, string.Empty }) { Tag = item, UseItemStyleForSubItems = false };
                row.SubItems[1].BackColor = item.Point.Color;
                _ItemsListView.Items.Add(row);
            }
        }

        private static void SetColor(VectorLayerLegendParameters item, Color color)
        {
            item.Point.Color = color;
            item.Line.Color = color;
            item.Polygon.Color = color;
        }

        private void ItemsListView_DoubleClick(object sender, EventArgs e)
        {
            if (_ItemsListView.SelectedItems.Count == 0) return;
            ListViewItem row = _ItemsListView.SelectedItems[0];
            VectorLayerLegendParameters item = (VectorLayerLegendParameters)row.Tag;
            // The dialog opens on the current colour. Cancel leaves both the item and its row
            // unchanged.
            using (ColorDialog dialog = new ColorDialog { Color = item.Point.Color })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                SetColor(item, dialog.Color);
                row.SubItems[1].BackColor = dialog.Color;
            }
        }
    }
}
