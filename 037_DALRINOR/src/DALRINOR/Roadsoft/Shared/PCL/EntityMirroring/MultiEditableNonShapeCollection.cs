/*
 * Edits one set of values and applies them to many non-shape records associated with the current
 * shape selection. The constructor loads those records for the session. Callers fill Entity, tick
 * items, then call UpdateSelections, which uses Entity as the source of every written value.
 */
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using static DALRINOR.Entity.View.Core.MessageHelpers;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class MultiEditableNonShapeCollection<TShape, TSubList> : IMultiEditableCollection<TSubList>
        where TShape : class, IMirrorableShapeEntity, new()
        where TSubList : ISelectable, IEntityModel, IDatabaseEntity, IInstanceDataEntity, new()
    {
        private readonly DBSet<TSubList> _EditDBSet;
        private readonly RoadsoftShapeDBSet<TShape> _ShapeDBSet;

        public MultiEditableNonShapeCollection(RoadsoftShapeDBSet<TShape> shapeDBSet, DBSet<TSubList> editDBSet, System.Guid sessionID)
        {
            _ShapeDBSet = shapeDBSet;
            _EditDBSet = editDBSet;

            Entity = new TSubList();
            // Unlike the shape collection, items aren't marked here; IsSelected keeps whatever the
            // loaded records carry.
            Selections = shapeDBSet.RetreiveAssociationBySelection(sessionID, _EditDBSet);
        }

        public TSubList Entity { get; }

        public IEnumerable<TSubList> Selections { get; }

        /// <summary>
        /// As for the shapes: returns false and shows a message when nothing is selected;
        /// otherwise writes each property to the selected rows in one batch per property, then
        /// to the rows in memory on the UI thread.
        /// </summary>
        public bool UpdateSelections(IEnumerable<PropertyDefinitionWrapper> propertyDescriptors)
        {
            // ToList fixes the selected set once, so the database writes and the in-memory updates
            // cover the same rows.
            var selections = Selections.Where(sel => sel.IsSelected).ToList();
            var selIds = selections.Select(s => s.ID).ToList();

            if (selIds.Any())
            {
                foreach (var propDescriptor in propertyDescriptors)
                {
                    _EditDBSet.UpdateBatch(Entity, propDescriptor, selIds);
                }

                // Example: with 3 properties and 5 selected rows, this makes 3 UpdateBatch calls
                // above and 15 SetValue calls here.
                RoadsoftUIHelper.RunOnUIThread(() =>
                {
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

            // An empty selection makes no database call.
            UIHelper.MessageBox.Show("No items selected, please select at least one item in the list to update.", "No items selected", MessageBoxButtons.Ok, MessageBoxIcon.Information);
            return false;
        }
    }
}
