using System;
using VELVATEC.Roadsoft.Shared.Length;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    public static class SegmentLengthUnitExtensions
    {
        /// <summary>The length in the unit (the shared unit of the same code; decimeters have none).</summary>
        public static Length ToNewUnits(this Length length, SegmentLengthUnit unit)
        {
            if (!Enum.IsDefined(typeof(GlobalLengthUnit), (int)unit) || unit == SegmentLengthUnit.Decimeters)
            {
                throw new NotSupportedException("Length.ToNewUnits: no shared length unit for " + unit + ".");
            }
            return length.ToNewUnits((GlobalLengthUnit)(int)unit);
        }
    }
}
