using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Builds the point shapes of an entity-mirrored asset table (the framework migration calls it for the
    /// drainage structures). How the point references map to the asset shapes no file shows: lost.
    /// </summary>
    public static class EntityMirrorPointShapeCreator
    {
        public static void CreateShapes(IDBConnectionProvider connectionInfo, string tableName, int layerTypeID, FWVersionInfo frameworkVersionInfo)
        {
            throw new NotSupportedException("EntityMirrorPointShapeCreator.CreateShapes is lost: no file shows how the point shapes of " + tableName + " are built.");
        }
    }
}
