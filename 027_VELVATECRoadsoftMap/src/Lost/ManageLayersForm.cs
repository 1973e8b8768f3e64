using System;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.PCL;
using VELVATEC.Tatuk;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The dialog that manages the layers of the current view: each layer listed in the view's order, checked when
    /// it is shown; the chosen layer can be moved up or down within its shape-type group (as the layers list moves
    /// the active layer) or removed from the view. The layers list of the map is redrawn after each change.
    /// </summary>
    public class ManageLayersForm : Form
    {
        private readonly ViewManager _ViewManager;
        private readonly ListView _LayersListView;
        private readonly CheckedListBox _LayersCheckedListBox = new CheckedListBox { Name = "_LayersCheckedListBox", Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly Button _MoveUpButton = new Button { Name = "_MoveUpButton", Text = "Move Up", Width = 90 };
        private readonly Button _MoveDownButton = new Button { Name = "_MoveDownButton", Text = "Move Down", Width = 90 };
        private readonly Button _RemoveButton = new Button { Name = "_RemoveButton", Text = "Remove", Width = 90 };
        private bool _Filling;

        public ManageLayersForm(ViewManager viewManager, ListView layersListView)
        {
            if (viewManager == null)
                throw new ArgumentNullException("viewManager");
            _ViewManager = viewManager;
            _LayersListView = layersListView;
            Text = "Manage Layers";
            ClientSize = new Size(380, 360);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Button closeButton = new Button { Name = "_CloseButton", Text = "Close", Width = 90, DialogResult = DialogResult.OK };
            CancelButton = closeButton;
            AcceptButton = closeButton;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 100, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { _MoveUpButton, _MoveDownButton, _RemoveButton, closeButton });
            Controls.Add(_LayersCheckedListBox);
            Controls.Add(buttons);

            _MoveUpButton.Click += (sender, e) => MoveSelectedLayer(true);
            _MoveDownButton.Click += (sender, e) => MoveSelectedLayer(false);
            _RemoveButton.Click += (sender, e) => RemoveSelectedLayer();
            _LayersCheckedListBox.ItemCheck += LayersCheckedListBox_ItemCheck;
            _LayersCheckedListBox.SelectedIndexChanged += (sender, e) => EnableButtons();
            _LayersCheckedListBox.Format += (sender, e) => e.Value = ((RSMapLayer)e.ListItem).DisplayName;

            FillLayers(null);
        }

        private View CurrentView
        {
            get { return _ViewManager.CurrentView; }
        }

        private RSMapLayer SelectedLayer
        {
            get { return _LayersCheckedListBox.SelectedItem as RSMapLayer; }
        }

        /// <summary>Lists the view's layers in its order, checked when shown, and selects <paramref name="selected"/>.</summary>
        private void FillLayers(RSMapLayer selected)
        {
            _Filling = true;
            try
            {
                _LayersCheckedListBox.Items.Clear();
                if (CurrentView != null)
                {
                    foreach (RSMapLayer layer in CurrentView.MapLayers)
                        _LayersCheckedListBox.Items.Add(layer, layer.Visible);
                }
                if (selected != null)
                    _LayersCheckedListBox.SelectedItem = selected;
            }
            finally
            {
                _Filling = false;
            }
            EnableButtons();
        }

        private void EnableButtons()
        {
            int index = _LayersCheckedListBox.SelectedIndex;
            int count = _LayersCheckedListBox.Items.Count;
            _MoveUpButton.Enabled = index > 0 && SameGroup(index, index - 1);
            _MoveDownButton.Enabled = index >= 0 && index < count - 1 && SameGroup(index, index + 1);
            _RemoveButton.Enabled = index >= 0 && count > 1;
        }

        private bool SameGroup(int index, int otherIndex)
        {
            return ((RSMapLayer)_LayersCheckedListBox.Items[index]).VectorTypes == ((RSMapLayer)_LayersCheckedListBox.Items[otherIndex]).VectorTypes;
        }

        private void LayersCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_Filling)
                return;
            try
            {
                RSMapLayer layer = (RSMapLayer)_LayersCheckedListBox.Items[e.Index];
                layer.Visible = e.NewValue == CheckState.Checked;
                layer.Update();
                RefreshLayersList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Moves the chosen layer one place; a move out of the list or into another shape-type group is ignored.
        /// </summary>
        private void MoveSelectedLayer(bool up)
        {
            try
            {
                RSMapLayer layer = SelectedLayer;
                if (layer == null || CurrentView == null)
                    return;
                int index = CurrentView.MapLayers.IndexOf(layer);
                int newIndex = up ? index - 1 : index + 1;
                if (newIndex < 0 || newIndex >= CurrentView.MapLayers.Count)
                    return;
                if (layer.VectorTypes != CurrentView.MapLayers[newIndex].VectorTypes)
                    return;

                using (new HushHelper(MapLayer.UpdateHushSync))
                    CurrentView.MapLayers.Move(layer, newIndex);
                layer.Update();
                FillLayers(layer);
                RefreshLayersList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>Removes the chosen layer from the view after the user confirms; the view keeps its last layer.</summary>
        private void RemoveSelectedLayer()
        {
            RSMapLayer layer = SelectedLayer;
            if (layer == null || CurrentView == null)
                return;
            if (MessageBox.Show(this, "Remove the layer '" + layer.DisplayName + "' from the map?", "Remove Layer?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                CurrentView.RemoveMapLayer(layer, null);
                if (_ViewManager.Viewer != null)
                    _ViewManager.Viewer.Update();
            }
            catch (ViewException vex)
            {
                MessageBox.Show(this, vex.Message, "Removal of layer cancelled", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            FillLayers(null);
            RefreshLayersList();
        }

        private void RefreshLayersList()
        {
            if (_LayersListView != null && !_LayersListView.IsDisposed)
                _LayersListView.Refresh();
        }
    }
}
