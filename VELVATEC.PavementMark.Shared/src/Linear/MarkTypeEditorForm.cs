using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>
    /// The linear mark types in a grid; with write permission a changed row is saved (the mark type
    /// DAL's Save) and the marking layer is redrawn.
    /// </summary>
    public class MarkTypeEditorForm : RSLDCBaseForm
    {
        private readonly MapLayer _MarkLayer;
        private readonly DataGridView _Grid;

        public MarkTypeEditorForm(MapLayer markLayer, ModulePermissions permissions)
        {
            _MarkLayer = markLayer;
            Text = GetType().Name;
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = permissions != ModulePermissions.ReadWrite,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            Controls.Add(_Grid);
            _Grid.CellEndEdit += Grid_CellEndEdit;
            // The mark types are read when the form loads, not when it is built.
            Load += (sender, e) => _Grid.DataSource = DAL.OMDAL.LinearMarkType.Retrieve();
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A row not bound to a LinearMarkType is skipped.
            LinearMarkType type = _Grid.Rows[e.RowIndex].DataBoundItem as LinearMarkType;
            if (type == null) return;
            DAL.OMDAL.LinearMarkType.Save(type);
            // Without a marking layer the type is saved but nothing is redrawn.
            if (_MarkLayer != null)
            {
                _MarkLayer.Update();
            }
        }
    }
}
