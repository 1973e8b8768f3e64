using System;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The deterioration curve definition window of the pavement management menu. It is lost: no file shows
    /// its layout or what it does with the curves beyond its call, so opening it raises.
    /// </summary>
    public static class CurveDefinitionForm
    {
        public static void CurveDefinition(ViewManager viewManager, RoadModuleManager roadModuleManager, IModuleSettings strategySettings, bool curveFromHistoryVisible)
        {
            throw new NotSupportedException("The deterioration curve definition window (Curve.CurveDefinitionForm) is lost.");
        }
    }
}
