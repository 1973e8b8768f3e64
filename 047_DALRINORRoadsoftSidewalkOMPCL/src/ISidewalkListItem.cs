/*
 * Sidewalk list-item contract: a linear segment shape entity with change notification and
 * disposal, plus read-only FWSegID and PRNo values.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using System;
    using System.ComponentModel;

    public interface ISidewalkListItem : ILinearSegment, ILinearShape, IShape, IEntityModel, INotifyPropertyChanged, IDisposable, ISegmentShape
    {
        int FWSegID { get; }

        PR PRNo { get; }
    }
}
