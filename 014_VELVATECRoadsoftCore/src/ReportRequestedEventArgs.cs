/*
 * A callback that carries a module type, a report id and the report arguments.
 */
using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public delegate void ReportRequestedEventHandler( RoadsoftModuleType module, String reportID, Object[] args );
}
