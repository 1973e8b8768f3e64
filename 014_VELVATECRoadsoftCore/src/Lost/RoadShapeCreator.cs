using System;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Builds the road segment shapes of the map from the framework's road data.
    /// </summary>
    public class RoadShapeCreator
    {
        public event ShapeCreatorStatusUpdatedEventHandler ShapeCreatorStatusUpdated;

        /// <summary>Builds the shapes of all road segments. Lost: how road shapes are built from the framework data is not known.</summary>
        public void CreateRoadShapes(IDBConnectionProvider connectionInfo)
        {
            throw new NotSupportedException("RoadShapeCreator.CreateRoadShapes is lost: how road shapes are built from the framework data is not known.");
        }

        /// <summary>Builds the shapes of the given road segments. Lost: how road shapes are built from the framework data is not known.</summary>
        public void CreateRoadShapes(IDBConnectionProvider connectionInfo, IEnumerable<int> segmentIDs)
        {
            throw new NotSupportedException("RoadShapeCreator.CreateRoadShapes is lost: how road shapes are built from the framework data is not known.");
        }

        protected void OnShapeCreatorStatusUpdated(ShapeCreatorEventArgs e)
        {
            ShapeCreatorStatusUpdated?.Invoke(this, e);
        }
    }
}
