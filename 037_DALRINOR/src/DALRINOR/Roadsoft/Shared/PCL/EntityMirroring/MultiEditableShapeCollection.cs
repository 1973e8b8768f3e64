/*
 * Applies one set of edited values to many shape records at once. Either constructor fills
 * Selections, from the session's stored selection or from a given sequence, and marks every item
 * selected. Callers set properties on Entity, may untick items, then call UpdateSelections to copy
 * Entity's values to the ticked items in the database and in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using static DALRINOR.Entity.View.Core.MessageHelpers;
using static DALRINOR.Entity.View.Core.UIHelper;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class MultiEditableShapeCollection<TShape> : IMultiEditableCollection<TShape>
        where TShape : class, IMirrorableShapeEntity, new()
    {
        private readonly RoadsoftShapeDBSet<TShape> _ShapeDBSet;

        public MultiEditableShapeCollection(RoadsoftShapeDBSet<TShape> shapeDBSet, System.Guid sessionID)
        {
            _ShapeDBSet = shapeDBSet;

            // Entity is only a value template; customization is turned off before any values are
            // set on it.
            Entity = new TShape();
            ((IInstanceDataEntity)Entity).AllowCustomization = false;

            var selections = shapeDBSet.RetreiveSelection(sessionID);

            // Pre-ticking means an update covers every loaded item until the user unticks some.
            foreach (var selection in selections)
            {
                selection.IsSelected = true;
            }

            // ToList gives Selections a fixed list rather than the retrieved sequence.
            Selections = selections.ToList();
        }

        public MultiEditableShapeCollection(RoadsoftShapeDBSet<TShape> shapeDBSet, IEnumerable<TShape> selections)
        {
            _ShapeDBSet = shapeDBSet;

            Entity = new TShape();
            ((IInstanceDataEntity)Entity).AllowCustomization = false;

            foreach (var selection in selections)
            {
                selection.IsSelected = true;
            }

            Selections = selections.ToList();
        }

        public TShape Entity { get; }

        public IEnumerable<TShape> Selections { get; }

        public bool UpdateSelections(IEnumerable<PropertyDefinitionWrapper> propertyDescriptors)
        {
            // For example, 4 loaded items with one unticked give 3 IDs, and only those rows are
            // written.
            var selections = Selections.Where(sel => sel.IsSelected).ToList();
            var selIds = selections.Select(s => s.ID).ToList();

            if (selIds.Any())
            {
                foreach (var propDescriptor in propertyDescriptors)
                {
                    _ShapeDBSet.UpdateBatch(Entity, propDescriptor, selIds);
                }

                RoadsoftUIHelper.RunOnUIThread(() =>
                {
                    // The batch update only changes the database, all selected items must be updated
                    foreach (var propDescriptor in propertyDescriptors)
                    {
                        foreach (var selected in selections)
                        {
                            propDescriptor.SetValue(selected, propDescriptor.GetValue(Entity));
                        }
                    }
                });

                return true;
            }

            // Nothing is written when no item is ticked; the caller gets false.
            UIHelper.MessageBox.Show("No items selected, please select at least one item in the list to update.", "No items selected", MessageBoxButtons.Ok, MessageBoxIcon.Information);
            return false;
        }
    }
}
