using System;
using System.Data;
using System.Windows.Forms;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Lists the attributes of the selected shapes of a map layer, one row per shape.
    /// </summary>
    public class SelectionInfoControl : UserControl
    {
        /// <summary>
        /// The grid only displays the table; rows and columns come from CurrentInfoDataTable, so
        /// changes go there.
        /// </summary>
        private readonly DataGridView _Grid;
        private MapLayer _CurrentMapLayer;
        private DataTable _CurrentInfoDataTable;
        /// <summary>
        /// Kept as a byte, so at most 255 leading columns can be frozen.
        /// </summary>
        private byte _FrozenColumns;

        public SelectionInfoControl()
        {
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                Name = "_Grid"
            };
            Controls.Add(_Grid);
        }

        /// <summary>Whether at most <see cref="LimitSelectionTo"/> shapes are listed.</summary>
        public bool LimitSelection { get; set; }

        /// <summary>The most shapes listed when <see cref="LimitSelection"/> is set.</summary>
        public int LimitSelectionTo { get; set; }

        /// <summary>How many leading columns stay in place when the grid scrolls sideways.</summary>
        public byte FrozenColumns
        {
            get { return _FrozenColumns; }
            set
            {
                _FrozenColumns = value;
                // Applies to the columns the grid has now; a later table brings new columns, so
                // the table setter applies it again.
                ApplyFrozenColumns();
            }
        }

        /// <summary>The table shown.</summary>
        public DataTable CurrentInfoDataTable
        {
            get { return _CurrentInfoDataTable; }
            set
            {
                _CurrentInfoDataTable = value;
                _Grid.DataSource = value;
                // Binding a new table makes the grid build new columns, which start unfrozen, so
                // the frozen flags must be set again.
                ApplyFrozenColumns();
            }
        }

        /// <summary>The layer whose selected shapes are listed; setting it fills the table.</summary>
        public MapLayer CurrentMapLayer
        {
            get { return _CurrentMapLayer; }
            set
            {
                _CurrentMapLayer = value;
                // A layer whose kernel layer is not a vector layer gives a null table, which
                // empties the grid.
                CurrentInfoDataTable = value == null ? null : BuildTable(value.DRAROVELLayer as DRAROVEL_LayerVector);
            }
        }

        private DataTable BuildTable(DRAROVEL_LayerVector layer)
        {
            if (layer == null)
                return null;

            DataTable table = new DataTable(layer.Name);
            table.Columns.Add("UID", typeof(long));
            foreach (DRAROVEL_FieldInfo field in layer.Fields)
            {
                // A field named UID, or a repeated field name, keeps the one column already added.
                if (!table.Columns.Contains(field.Name))
                    table.Columns.Add(field.Name, typeof(object));
            }

            int count = 0;
            foreach (DRAROVEL_Shape shape in layer.Loop())
            {
                if (!shape.IsSelected)
                    continue;
                // Only selected shapes count toward the limit; with LimitSelection set and
                // LimitSelectionTo 0 or less, no rows are listed.
                if (LimitSelection && count >= LimitSelectionTo)
                    break;
                DataRow row = table.NewRow();
                row["UID"] = (long)shape.Uid;
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ColumnName == "UID")
                        continue;
                    object value = layer.GetField(shape.Uid, column.ColumnName);
                    // A field with no value is stored as DBNull.
                    row[column] = value ?? DBNull.Value;
                }
                table.Rows.Add(row);
                count++;
            }
            return table;
        }

        private void ApplyFrozenColumns()
        {
            // Columns whose index is below FrozenColumns are frozen; with 2, UID and the first
            // field stay in place.
            for (int i = 0; i < _Grid.Columns.Count; i++)
                _Grid.Columns[i].Frozen = i < _FrozenColumns;
        }
    }
}
