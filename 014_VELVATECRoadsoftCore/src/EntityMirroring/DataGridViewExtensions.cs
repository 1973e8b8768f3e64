using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    ///     Provides some convenience methods for the DataGridView type
    /// </summary>
    public static class DataGridViewExtensions
    {
        /// <summary>
        ///     Finds the row that corresponds with the passed <paramref name="item" /> and sets the appropriate
        ///     cell as selected in the current <paramref name="grid" />
        /// </summary>
        /// <typeparam name="T">
        ///     The type of the presumed source object that the <paramref name="grid" />'s row's
        ///     data were created from. If mixed or the type information is not known, use <see cref="DALRINOR.Common.DB.PCL.IEntityModel" />
        ///     or <see cref="IIDSettable" />
        /// </typeparam>
        /// <param name="grid">The active grid whose selected object references must be synced to the passed <paramref name="item" /></param>
        /// <param name="item">The source model of the entity sync operation</param>
        /// <param name="clearSelection"><c>True</c> if the previous selection(s) should be cleared first; otherwise, <c>false</c>.</param>
        public static void SelectEntityRowInGrid<T>(this DataGridView grid, T item, bool clearSelection = true)
            where T : IEntityModel
        {
            // Both a null item and an item with no matching row surface as NullReferenceException,
            // so callers cannot tell the two cases apart by exception type.
            if (item == null)
                throw new NullReferenceException("Item was null: $item");

            // The cast runs for every row, so any row whose bound item is not a T throws
            // InvalidCastException, and a row with no bound item throws NullReferenceException on
            // .ID. Only the first row with a matching ID is used.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(dgvr => ((T) dgvr.DataBoundItem).ID == item.ID);
            if (row == null)
                throw new NullReferenceException($"Item not found: ${item}");

            // Clearing before setting CurrentCell means the new current cell ends up as the only
            // selection when clearSelection is true; otherwise earlier selections remain alongside
            // it.
            if (clearSelection)
                grid.ClearSelection();
            // Setting CurrentCell moves the grid's focus to the row, and the row is then marked
            // selected so a full-row highlight shows even when the grid's selection mode is per
            // cell.
            grid.CurrentCell = row.Cells[0];
            row.Selected = true;
        }

        /// <summary>
        /// Finds the row that corresponds with the passed <paramref name="item"/> and sets the appropriate 
        /// cell as selected in the current <paramref name="grid"/>
        /// </summary>
        /// <typeparam name="T">The type of the presumed source object that the <paramref name="grid"/>'s row's 
        /// data were created from. If mixed or the type information is not known, use <see cref="IShapeGroup"/> 
        /// or <see cref="IDisplayNumberSettable"/></typeparam>
        /// <param name="grid">The active grid whose selected object references must be synced to the passed <paramref name="item"/></param>
        /// <param name="item">The source model of the shape sync operation</param>
        /// <param name="clearSelection"><c>True</c> if the previous selection(s) should be cleared first; otherwise, <c>false</c>.</param>
        public static void SelectItemRowInGrid<T>(this DataGridView grid, T item, bool clearSelection = true) where T : IShapeGroup
        {
            if (item == null)
                throw new NullReferenceException("Item was null: $item");

            // Unlike the entity overload, this compares each row's DisplayNumber with the item's
            // DisplayNumber, not its ID. Every bound item must cast to T or the search throws.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(dgvr => ((T)dgvr.DataBoundItem).DisplayNumber == item.DisplayNumber);
            if (row == null)
                throw new NullReferenceException($"Item not found: ${item}");

            if (clearSelection)
                grid.ClearSelection();

            grid.CurrentCell = row.Cells[0];
            row.Selected = true;
        }
    }
}
