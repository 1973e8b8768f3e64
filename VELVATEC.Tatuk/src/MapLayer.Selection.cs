using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// A <see cref="SelectionInfoLimit"/> that lists every selected shape.
        /// </summary>
        public const int ALL_SELECTION_INFO_RECORDS = -1;

        private DataTable _SelectionInfoDataTable;
        private bool _SelectionsVisible = true;

        /// <summary>
        /// Raised when the user asks for the layer's own action on a shape of the selection info.
        /// </summary>
        public event EventHandler<CustomSelectionInfoActionRequestedEventArgs> CustomSelectionInfoActionRequested;

        /// <summary>
        /// The text of the selection info's menu item for the layer's own action; null when the layer has none.
        /// </summary>
        public virtual string CustomSelectionInfoMenuItemText
        {
            get { return null; }
        }

        /// <summary>
        /// Asks the owner of the layer to run its own action on the shape.
        /// </summary>
        public void RequestCustomSelectionInfoAction(DRAROVEL_Shape shape)
        {
            EventHandler<CustomSelectionInfoActionRequestedEventArgs> handler = CustomSelectionInfoActionRequested;
            if (handler != null) handler(this, new CustomSelectionInfoActionRequestedEventArgs(shape));
        }

        /// <summary>
        /// One row per selected shape (up to <see cref="SelectionInfoLimit"/>), with its fields.
        /// </summary>
        public DataTable SelectionInfoDataTable
        {
            get
            {
                if (_SelectionInfoDataTable == null)
                {
                    _SelectionInfoDataTable = new DataTable(Name);
                    SelectionInfo_SetupColumns(_SelectionInfoDataTable, VectorLayer);
                    SelectionInfo_PopulateRows(SelectionInfoLimit, _SelectionInfoDataTable, VectorLayer, null);
                }
                return _SelectionInfoDataTable;
            }
            protected set { _SelectionInfoDataTable = value; }
        }

        /// <summary>
        /// Drops the selection info so it is built again from the selection on next use.
        /// </summary>
        protected void ResetSelectionInfo()
        {
            if (_SelectionInfoDataTable != null)
            {
                _SelectionInfoDataTable.Dispose();
                _SelectionInfoDataTable = null;
            }
        }

        /// <summary>
        /// A UID column, then one column per visible field of the layer.
        /// </summary>
        protected virtual void SelectionInfo_SetupColumns(DataTable table, DRAROVEL_LayerVector layer)
        {
            if (table == null) throw new ArgumentNullException("table");
            table.Columns.Clear();
            table.Columns.Add("UID", typeof(int));
            if (layer == null) return;
            foreach (DRAROVEL_FieldInfo field in layer.Fields)
            {
                if (field.Deleted || field.Hidden || table.Columns.Contains(field.NewName)) continue;
                table.Columns.Add(field.NewName, typeof(object));
            }
        }

        /// <summary>
        /// Fills the table with a row per selected shape, at most <paramref name="limit"/> of them
        /// (<see cref="ALL_SELECTION_INFO_RECORDS"/> for all).
        /// </summary>
        protected virtual void SelectionInfo_PopulateRows(int limit, DataTable table, DRAROVEL_LayerVector layer, DbTransaction transaction)
        {
            if (table == null) throw new ArgumentNullException("table");
            table.Rows.Clear();
            if (layer == null) return;
            int index = 0;
            foreach (int uid in _SelectedUIDs.OrderBy(u => u))
            {
                if (limit > ALL_SELECTION_INFO_RECORDS && index >= limit) break;
                DRAROVEL_Shape shape = layer.GetShape(uid);
                if (shape == null) continue;
                SelectionInfo_PopulateRow(table, shape, index, transaction);
                index++;
            }
        }

        /// <summary>
        /// Adds the row of a shape: its UID and the values of the table's columns.
        /// </summary>
        protected virtual void SelectionInfo_PopulateRow(DataTable table, DRAROVEL_Shape shape, int index, DbTransaction outerTransaction = null)
        {
            if (table == null) throw new ArgumentNullException("table");
            if (shape == null) throw new ArgumentNullException("shape");
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName == "UID")
                {
                    row[column] = (int)shape.Uid;
                    continue;
                }
                object value = shape.GetField(column.ColumnName);
                row[column] = value ?? DBNull.Value;
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// Brings the selection info's row of the shape up to date.
        /// </summary>
        protected virtual void UpdateSelectionInfoFromSelectionTableForUID(int shapeUID)
        {
            if (_SelectionInfoDataTable == null) return;
            DataRow[] rows = _SelectionInfoDataTable.Select("UID = " + shapeUID.ToString(System.Globalization.CultureInfo.InvariantCulture));
            foreach (DataRow row in rows) _SelectionInfoDataTable.Rows.Remove(row);
            DRAROVEL_LayerVector layer = VectorLayer;
            if (layer == null || !_SelectedUIDs.Contains(shapeUID)) return;
            DRAROVEL_Shape shape = layer.GetShape(shapeUID);
            if (shape != null) SelectionInfo_PopulateRow(_SelectionInfoDataTable, shape, _SelectionInfoDataTable.Rows.Count, null);
        }

        /// <summary>
        /// True when the shape is to be drawn; every shape is, unless a layer hides some by its own rules.
        /// </summary>
        protected virtual bool IsShapeConditionallyVisible(DRAROVEL_Shape shape)
        {
            return true;
        }

        /// <summary>
        /// Shows or hides the marking of the selected shapes, keeping the selection.
        /// </summary>
        public virtual void ToggleSelectionsVisible(bool visible)
        {
            if (_SelectionsVisible == visible) return;
            _SelectionsVisible = visible;
            DRAROVEL_LayerVector layer = VectorLayer;
            if (layer != null)
            {
                foreach (int uid in _SelectedUIDs)
                {
                    DRAROVEL_Shape shape = layer.GetShape(uid);
                    if (shape != null) shape.IsSelected = visible;
                }
            }
            Update();
        }

        public bool SelectionsVisible
        {
            get { return _SelectionsVisible; }
        }

        /// <summary>
        /// Changes each shape between selected and not; with <paramref name="keepCurrentSelection"/> false the
        /// rest of the selection is cleared first.
        /// </summary>
        public virtual void ToggleShapeSelect(IEnumerable<DRAROVEL_Shape> shapes, bool keepCurrentSelection = false)
        {
            if (shapes == null) throw new ArgumentNullException("shapes");
            List<DRAROVEL_Shape> list = shapes.Where(s => s != null).ToList();
            if (!keepCurrentSelection)
            {
                HashSet<int> toggled = new HashSet<int>(list.Select(s => (int)s.Uid));
                foreach (int uid in _SelectedUIDs.Where(u => !toggled.Contains(u)).ToList())
                {
                    DRAROVEL_Shape other = VectorLayer == null ? null : VectorLayer.GetShape(uid);
                    if (other != null) other.IsSelected = false;
                    _SelectedUIDs.Remove(uid);
                }
            }
            foreach (DRAROVEL_Shape shape in list)
            {
                int uid = (int)shape.Uid;
                if (_SelectedUIDs.Remove(uid))
                {
                    shape.IsSelected = false;
                }
                else
                {
                    _SelectedUIDs.Add(uid);
                    shape.IsSelected = _SelectionsVisible;
                }
            }
            ResetSelectionInfo();
            OnSelectionChanged();
            Update();
        }

        /// <summary>
        /// Joins the shape to the selection as the mode says.
        /// </summary>
        public virtual void SelectShapes(DRAROVEL_Shape shape, MapSelectionMode selectionMode)
        {
            if (shape == null) return;
            ApplySelection(new[] { shape }, selectionMode);
        }

        /// <summary>
        /// Selects the shape; with <paramref name="clearFirst"/> the selection is only that shape. With
        /// <paramref name="clearSelectionOnMiss"/> a null shape clears the selection.
        /// </summary>
        public virtual void SelectShapes(DRAROVEL_Shape shape, bool clearFirst, bool clearSelectionOnMiss)
        {
            if (shape == null)
            {
                if (clearSelectionOnMiss) ClearSelections(true);
                return;
            }
            SelectShapes(shape, clearFirst ? MapSelectionMode.Default : MapSelectionMode.Union);
        }

        /// <summary>
        /// Joins the shapes found to the selection as the mode says; true when the selection changed.
        /// </summary>
        protected bool ApplySelection(IEnumerable<DRAROVEL_Shape> found, MapSelectionMode selectionMode)
        {
            DRAROVEL_LayerVector layer = VectorLayer;
            Dictionary<int, DRAROVEL_Shape> shapes = new Dictionary<int, DRAROVEL_Shape>();
            foreach (DRAROVEL_Shape shape in found)
            {
                if (shape != null && IsShapeConditionallyVisible(shape)) shapes[(int)shape.Uid] = shape;
            }
            HashSet<int> before = new HashSet<int>(_SelectedUIDs);
            HashSet<int> after;
            switch (selectionMode)
            {
                case MapSelectionMode.Union:
                    after = new HashSet<int>(before);
                    after.UnionWith(shapes.Keys);
                    break;
                case MapSelectionMode.Intersect:
                    after = new HashSet<int>(before);
                    after.IntersectWith(shapes.Keys);
                    break;
                case MapSelectionMode.RemoveFromSelection:
                    after = new HashSet<int>(before);
                    after.ExceptWith(shapes.Keys);
                    break;
                case MapSelectionMode.Toggle:
                    after = new HashSet<int>(before);
                    after.SymmetricExceptWith(shapes.Keys);
                    break;
                default:
                    after = new HashSet<int>(shapes.Keys);
                    break;
            }
            if (before.SetEquals(after)) return false;
            foreach (int uid in before.Where(u => !after.Contains(u)))
            {
                DRAROVEL_Shape shape = layer == null ? null : layer.GetShape(uid);
                if (shape != null) shape.IsSelected = false;
            }
            foreach (int uid in after.Where(u => !before.Contains(u)))
            {
                DRAROVEL_Shape shape;
                if (!shapes.TryGetValue(uid, out shape)) shape = layer == null ? null : layer.GetShape(uid);
                if (shape != null) shape.IsSelected = _SelectionsVisible;
            }
            _SelectedUIDs.Clear();
            _SelectedUIDs.UnionWith(after);
            ResetSelectionInfo();
            OnSelectionChanged();
            Update();
            return true;
        }
    }
}
