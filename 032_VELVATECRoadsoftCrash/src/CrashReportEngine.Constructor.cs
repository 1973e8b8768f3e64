using System.Collections.Generic;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Reports;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CrashReportEngine : ReportEngine
    {
        /// <summary>
        /// The crash module manager makes its engine with the report settings of its module settings;
        /// the engine reads the manager's settings and animal-crash choice while it builds reports.
        /// </summary>
        public CrashReportEngine(CrashModuleManager crashModuleManager, ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Crash, reportFormSettings)
        {
            _CrashModuleManager = crashModuleManager;
            ClearLookupCache();

            // The reference types of the network report: "Control Section" selects the control-section
            // reference (see GenerateReportDataSet_SCR_Network), any other the route reference. No file
            // shows the route reference's name or the values: "PR" and the values are chosen.
            _ReferenceType = new Dictionary<string, string>
            {
                { "PR", "PR" },
                { "Control Section", "Control Section" },
            };
        }
    }
}
