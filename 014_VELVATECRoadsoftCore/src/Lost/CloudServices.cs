// Stand-in: the maker's cloud file service (Roadsoft and data-collector exports, uploaded documents and
// the cloud keys, kept in the maker's blob storage) can't be had here. Nothing is sent anywhere: the
// setup check tells the user the service is not reachable and answers false, so the callers stop as they
// do without a cloud setup; the file calls raise. It holds no keys and no addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Stand-in for the cloud file service: not reachable from this build.
    /// </summary>
    public static class CloudServices
    {
        private const string NotReachable = "The Roadsoft cloud file service is not reachable from this installation.";

        /// <summary>
        /// Whether the cloud service is set up and reachable; tells the user it is not, and answers false.
        /// </summary>
        public static bool SetupVerification
        {
            get
            {
                MessageBox.Show(NotReachable, "Roadsoft Cloud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>The data-collector exports waiting for Roadsoft (file name, last change).</summary>
        public static Task<Dictionary<string, DateTime>> ListAvailableExportsFromLDCToRoadsoft()
        {
            throw new NotSupportedException(NotReachable);
        }

        /// <summary>The mobile exports waiting for Roadsoft (blob names).</summary>
        public static Task<List<string>> ListAvailableExportsFromMobiletoRoadsoft()
        {
            throw new NotSupportedException(NotReachable);
        }

        /// <summary>Downloads the blob into the folder.</summary>
        public static Task<FileInfo> DownloadFile(string fileName, string parentFolder)
        {
            throw new NotSupportedException(NotReachable);
        }

        /// <summary>Deletes the blob.</summary>
        public static void DeleteFile(string fileName)
        {
            throw new NotSupportedException(NotReachable);
        }

        /// <summary>Uploads an export for the data collector with its properties.</summary>
        public static Task UploadExportToLDCFromRoadsoftToCloud(string zipFileName, Dictionary<string, string> blobProperties)
        {
            throw new NotSupportedException(NotReachable);
        }

        public static void CloudFileStorageCleanup(IWin32Window owner)
        {
            ShowNotReachable(owner);
        }

        public static void RequestRoadsoftCloudKey(IWin32Window owner)
        {
            ShowNotReachable(owner);
        }

        public static void SetRoadsoftCloudKey(IWin32Window owner)
        {
            ShowNotReachable(owner);
        }

        public static void ViewRoadsoftCloudKey(IWin32Window owner)
        {
            ShowNotReachable(owner);
        }

        private static void ShowNotReachable(IWin32Window owner)
        {
            MessageBox.Show(owner, NotReachable, "Roadsoft Cloud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
