using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Multi-edit over rows of TSubList linked to the shapes selected in a session; Entity is a
    /// blank item that holds the values to apply.
    /// </summary>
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
            Selections = shapeDBSet.RetreiveAssociationBySelection(sessionID, _EditDBSet);
        }

        public TSubList Entity { get; }

        public IEnumerable<TSubList> Selections { get; }
    }
}
