using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Common.DB
{
    public static partial class CommonDBUtils
    {
        /// <summary>
        /// Rebuilds every index of the user tables, as RebuildDatabaseIndexes(connectionInfo, hostForm). The framework
        /// migration passes a third number (10); no file shows what it stands for, so it is not read.
        /// </summary>
        public static void RebuildDatabaseIndexes(IDBConnectionProvider connectionInfo, Control hostForm, int unknownSetting) =>
            RebuildDatabaseIndexes(connectionInfo, hostForm);
    }
}
