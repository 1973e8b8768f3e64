using System;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The docked measuring tool of the map's Measure mode. How it measured and showed distances is lost: opening it
    /// raises.
    /// </summary>
    public class MeasureToolForm : RSLDCBaseDockableForm
    {
        public MeasureToolForm(ViewManager viewManager)
        {
            throw new NotSupportedException("MeasureToolForm is lost.");
        }
    }
}
