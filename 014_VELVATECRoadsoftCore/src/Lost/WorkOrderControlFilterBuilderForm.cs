using System;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The filter step of work-order generation: it builds a filter on the layer and leaves the assets it
    /// finds in a temporary table of the given connection, which WorkOrderControl_GroupSelectFromFilterTempTable
    /// reads. That table and how it is filled are lost, so the form raises NotSupportedException.
    /// </summary>
    public class WorkOrderControlFilterBuilderForm : RSLDCBaseForm
    {
        public WorkOrderControlFilterBuilderForm(ViewManager viewManager, BuiltinMapLayer layer, SqlConnection connection)
        {
            throw new NotSupportedException("WorkOrderControlFilterBuilderForm is lost: the temporary table it fills with the filtered assets is not known.");
        }
    }
}
