using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    // The map's start checks of the framework data in the database. How they were made (which tables and SQL they
    // read, how the framework data is loaded) is not in any file: each raises as lost.
    public static partial class CoreDBUtils
    {
        public static bool RSDBHasValidFramework()
        {
            throw new NotSupportedException("CoreDBUtils.RSDBHasValidFramework is lost.");
        }

        public static bool LoadFrameworkData(IWin32Window owner)
        {
            throw new NotSupportedException("CoreDBUtils.LoadFrameworkData is lost.");
        }

        public static List<string> GetMissingRSDBBaseLookupTableNames(IDBConnectionProvider connectionInfo)
        {
            throw new NotSupportedException("CoreDBUtils.GetMissingRSDBBaseLookupTableNames is lost.");
        }

        public static bool LoadMissingBaseLookupData(IWin32Window owner, IDBConnectionProvider connectionInfo, List<string> missingTables)
        {
            throw new NotSupportedException("CoreDBUtils.LoadMissingBaseLookupData is lost.");
        }

        public static bool CreateIntersectionShapes()
        {
            throw new NotSupportedException("CoreDBUtils.CreateIntersectionShapes is lost.");
        }

        /// <summary>Records in the database that a hotfix was applied (where and how is lost).</summary>
        public static void AuditDBHotfixApplied()
        {
            throw new NotSupportedException("CoreDBUtils.AuditDBHotfixApplied is lost.");
        }

        /// <summary>Whether the crash data is the state's own crash database (how the map told it is lost).</summary>
        public static bool IsJALLETECCrashDB
        {
            get { throw new NotSupportedException("CoreDBUtils.IsJALLETECCrashDB is lost."); }
        }

        /// <summary>Whether new filters are shared by default (where the map kept it is lost).</summary>
        public static bool FilterSharedByDefault
        {
            get { throw new NotSupportedException("CoreDBUtils.FilterSharedByDefault is lost."); }
            set { throw new NotSupportedException("CoreDBUtils.FilterSharedByDefault is lost."); }
        }
    }
}
