using System;
using System.Data;

using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// The crash module's data interface: the core's data interface over the crash layer, opened by the
    /// module manager; the ranking, trend, chart and collision diagram forms open it with a list of crashes.
    /// </summary>
    public class CrashDataInterfaceForm : DataInterfaceForm
    {
        public CrashDataInterfaceForm(CrashModuleManager crashModuleManager, IModuleSettings settings)
            : base(crashModuleManager, settings)
        {
        }

        /// <summary>
        /// The crash list of a ranking, trend, chart or collision diagram row under the given caption: the
        /// data interface limited to the crashes of the table (their IDs, in its ID column).
        /// </summary>
        public CrashDataInterfaceForm(CrashModuleManager crashModuleManager, IModuleSettings settings, DataTable crashes, string caption)
            : base(crashModuleManager, settings, crashes, caption)
        {
        }
    }
}
