// Stand-in: the program's update check read its updates from an online storage container (the connection string and
// container come from the map's settings). That update server can't be had here and how the update files were named
// and compared is not in any file: the check reports that it could not reach the updates, and asks nothing of the
// licence.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VELVATEC.Common
{
    /// <summary>What an update check found.</summary>
    public enum UpdateWizardResult
    {
        NotAvailable,
        FileNotFound,
        RequiresUpdate
    }

    /// <summary>An update check of the program against its update storage.</summary>
    public class UpdateWizard
    {
        private UpdateWizard(UpdateWizardResult result)
        {
            CheckForUpdateResult = result;
        }

        public UpdateWizardResult CheckForUpdateResult { get; }

        /// <summary>Checks for an update newer than the release version (stand-in: the updates can't be reached).</summary>
        public static Task<UpdateWizard> CheckForUpdatesAsync(string connectionString, string container, Version releaseVersion)
        {
            return Task.FromResult(new UpdateWizard(UpdateWizardResult.FileNotFound));
        }
    }

    /// <summary>Shows an available update and downloads it.</summary>
    public static class UpdateWizardForm
    {
        /// <summary>The downloaded update file, or null (stand-in: no update is ever found, so there is none to show).</summary>
        public static string ShowUpdate(UpdateWizard update, IWin32Window owner)
        {
            throw new NotSupportedException("UpdateWizardForm: the update download is not available (stand-in).");
        }
    }
}
