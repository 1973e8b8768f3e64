/*
 * Maps a linear-reference kind and its untyped shape object to a corridor or PR number.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public static class EntityMirrorHelpers
    {
        /// <summary>
        /// The shape must be of the interface that the reference type implies, or the cast throws
        /// InvalidCastException. A null shape gives -1 for each of the three supported kinds.
        /// </summary>
        public static int GetPRNo(LinearReferenceType refType, object shapeAsset)
        {
            switch (refType)
            {
                case LinearReferenceType.None:
                    // None and SegmentSpanningLinks throw, just as values outside the enum do.
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    return shapeAsset == null ? -1 : ((IPoint)shapeAsset).PointReference.CorridorID;
                case LinearReferenceType.SegmentWithinLink:
                    return shapeAsset == null ? -1 : (int)((ISegment)shapeAsset).PRNo;
                case LinearReferenceType.SegmentSpanningLinks:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Polygon:
                    return shapeAsset == null ? -1 : ((IPolygonAsset)shapeAsset).PolygonReference.CorridorID;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
