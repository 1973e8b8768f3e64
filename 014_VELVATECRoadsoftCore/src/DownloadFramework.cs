/*
 * Downloads framework distributions and documentation packages. DownloadFromAzure fetches the
 * distribution zip named in an FWVersionInfo from its cloud container into a temp folder, empties
 * the target folder and extracts the zip there. The two Get overloads download over HTTP with
 * WebClient. They send a user-agent made from the assembly name, file version and release version,
 * and use the default proxy with default credentials. The document overload maps a DocDownloadType
 * to an archive name and can extract the zip and delete it. AssemblyFileVersion and ReleaseVersion
 * look up their values once, cache them, and log and swallow lookup errors.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.ComponentModel;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using ICSharpCode.SharpZipLib.Zip;
using DALRINOR.AzureStorage;
using VELVATEC.Roadsoft.Shared;
using System.Threading.Tasks;
using System.Diagnostics;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;

namespace VELVATEC.Roadsoft.Core
{
    public class DownloadFramework
    {
        #region Constructors

        public DownloadFramework()
        {
        }

        #endregion Constructors

        private Version _ReleaseVersion;
        private string _AssemblyFileVersion = null;

        /// <summary>
        /// Static and free of instance state; it returns true once extraction finishes, and
        /// failures surface as exceptions rather than false.
        /// </summary>
        internal async static Task<bool> DownloadFromAzure(FWVersionInfo fWVersionInfo, string tempFWFilePath)
        {
            var helper = new AzureStorageHelper("DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>;EndpointSuffix=core.windows.net");

            var container = fWVersionInfo.CloudContainerName;

            // Shared temp folder, created when missing; the downloaded zip is left in it after
            // extraction.
            var distroFolder = Path.Combine(Path.GetTempPath(), "RSCloudDistro");
            if (!Directory.Exists(distroFolder))
            {
                Directory.CreateDirectory(distroFolder);
            }
            //set distro zip file to download path
            var zipFile = Path.Combine(distroFolder, fWVersionInfo.CloudFileName);

            Trace.WriteLine("Downloading " + fWVersionInfo.CloudFileName + " from container: " + container, typeof(DownloadFramework).Name);
            await helper.DownloadFileFromContainer(container, fWVersionInfo.CloudFileName, distroFolder);

            // Emptied before extraction so files from an earlier distribution do not mix with the
            // new one.
            SharedUtils.EmptyFolder(tempFWFilePath);

            //unzip FW
            FastZip fz = new FastZip();
            // An empty file filter makes FastZip extract every entry.
            fz.ExtractZip(zipFile, tempFWFilePath, string.Empty);
            return true;
        }

        public enum DocDownloadType
        {
            [Description("Signs")]
            Signs,

            [Description("HSPTS")]
            HSPTS,

            [Description("NCHRP")]
            NCHRP,

            [Description("RALLANEX")]
            RALLANEX,

            [Description("Installation")]
            Installation,

            /// <summary>The sign image package the Sign module imports (the Signs package, by the file it awaits).</summary>
            MANAGED,
        }

        /// <summary>
        /// Downloads "&lt;archive&gt;.zip" into docsfilelocation; with unzip set it extracts into a
        /// subfolder named after the archive and then deletes the zip.
        /// </summary>
        public void Get(DocDownloadType docdownloadtype, string currentframeworkmapversion,string docsfilelocation,bool unzip)
        {
            try
            {
                string folderarchivename = string.Empty;
                FastZip fz = new FastZip();

                switch (docdownloadtype)
                {
                    case DocDownloadType.Signs:
                    // MANAGED resolves to the same sign-image archive as Signs.
                    case DocDownloadType.MANAGED:
                        folderarchivename = DistributionInfo.DownloadDocs.SIGNS;
                        break;
                    case DocDownloadType.HSPTS:
                        folderarchivename = DistributionInfo.DownloadDocs.HSPTS;
                        break;
                    case DocDownloadType.NCHRP:
                        folderarchivename = DistributionInfo.DownloadDocs.NCHRP;
                        break;
                    case DocDownloadType.Installation:
                        folderarchivename = DistributionInfo.DownloadDocs.INSTALLATION;
                        break;
                    case DocDownloadType.RALLANEX:
                        folderarchivename = DistributionInfo.DownloadDocs.RALLANEX;
                        break;

                    // Reached only by an integer cast to an undefined value; the outer catch wraps
                    // the exception.
                    default:
                        throw new IndexOutOfRangeException();
                }
                try
                {
                    string url = string.Empty;
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.Headers.Add(HttpRequestHeader.UserAgent,
                                              string.Format("{0}; AssemblyFileVersion: {1}; ReleaseVersion: {2}", Assembly.GetExecutingAssembly().GetName(),
                                                            AssemblyFileVersion, ReleaseVersion.ToString()));

                        //check for proxy
                        webClient.UseDefaultCredentials = true;
                        IWebProxy proxy = WebRequest.DefaultWebProxy;
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                        webClient.Proxy = proxy;

                        // For HSPTS the URL becomes the base plus "hspts.zip", saved as
                        // docsfilelocation\hspts.zip.
                        url = "http://fwdata.example/docs/";
                        url += folderarchivename + DistributionInfo.DownloadDocs.COMPRESSION_FORMAT_EXTENSION;

                        Trace.WriteLine("Downloading Framework DOcs at: " + url, typeof(DownloadFramework).Name);
                        webClient.DownloadFile(url, Path.Combine(docsfilelocation, folderarchivename) + DistributionInfo.DownloadDocs.COMPRESSION_FORMAT_EXTENSION);

                    }

                    if (unzip)
                    {
                        fz.ExtractZip(Path.Combine(docsfilelocation, folderarchivename) + DistributionInfo.DownloadDocs.COMPRESSION_FORMAT_EXTENSION, Path.Combine(docsfilelocation, folderarchivename), string.Empty);
                        System.IO.File.Delete(Path.Combine(docsfilelocation, folderarchivename) + DistributionInfo.DownloadDocs.COMPRESSION_FORMAT_EXTENSION);
                    }
                }
                catch (WebException exp)
                {
                    // This wrapper is itself wrapped by the outer catch, so callers see two layers
                    // before reaching the WebException.
                    throw new Exception("Exception during download of framework docs", exp);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Exception trying to download framework docs", ex);
            }
        }

        /// <summary>
        /// Only WebException is wrapped here; any other exception reaches the caller unchanged.
        /// </summary>
        public void Get(string url, string downloadPath)
        {
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.Headers.Add(HttpRequestHeader.UserAgent,
                                          string.Format("{0}; AssemblyFileVersion: {1}; ReleaseVersion: {2}", Assembly.GetExecutingAssembly().GetName(),
                                                        AssemblyFileVersion, ReleaseVersion.ToString()));

                    //check for proxy
                    webClient.UseDefaultCredentials = true;
                    IWebProxy proxy = WebRequest.DefaultWebProxy;
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                    webClient.Proxy = proxy;

                    Trace.WriteLine("Downloading Framework DOcs at: " + url, typeof(DownloadFramework).Name);
                    webClient.DownloadFile(url, downloadPath);
                }
            }
            catch (WebException exp)
            {
                throw new Exception("Exception during download of file: " + Path.GetFileName(downloadPath), exp);
            }
        }

        private string AssemblyFileVersion
        {
            get
            {
                // On failure the field stays null, so the lookup is tried again on the next read.
                if (_AssemblyFileVersion.IsNullOrEmpty())
                {
                    try
                    {
                        System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                        _AssemblyFileVersion = fvi.FileVersion;
                    }
                    catch (Exception exp)
                    {
                        Trace.WriteLine("Swallowed exception (" + exp.GetType().Name + ") Getting AssemblyFileVersion: " + exp.ToHumanReadableString(), typeof(DownloadFramework).Name);
                    }
                }
                return _AssemblyFileVersion;
            }
        }

        private Version ReleaseVersion
        {
            get
            {
                if (_ReleaseVersion == null)
                {
                    try
                    {
                        // A missing attribute is raised inside the try, so it is logged like any
                        // other lookup error, the property returns null, and the next read tries
                        // again.
                        var rva = CoreUtils.VELVATECRoadsoftMapAssembly.GetAttribute<ApplicationReleaseVersionAttribute>();
                        if (rva == null)
                        {
                            throw new Exception("No ReleaseVersionAttribute found!?");
                        }
                        _ReleaseVersion = rva.Version;
                    }
                    catch (Exception exp)
                    {
                        Trace.WriteLine("Swallowed exception (" + exp.GetType().Name + ") Getting AssemblyReleaseVersion: " + exp.ToHumanReadableString(), typeof(DownloadFramework).Name);
                    }
                }
                return _ReleaseVersion;
            }
        }
    }
}
