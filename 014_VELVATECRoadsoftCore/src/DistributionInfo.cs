/*
 * Describes a framework data distribution, made of a version file, FWData.zip and the list of data
 * files that zip must hold, and loads it either from a folder or from the database. The folder
 * constructors call LoadFromFolder. It reads the version info, stops on a distribution version
 * other than CURRENT_DISTRO_VERSION, extracts _DataFiles.txt from FWData.zip to a temp folder and
 * parses it into _FrameworkDataFiles. It sets _IsValid only when every non-optional file is in the
 * zip. The parameterless constructor fills the same list from a stored procedure instead. The
 * version and filtered-list properties return null until _IsValid is set, so
 * ImportJurisdictionShapes needs a valid instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.WinForms;
using LorlaRel.RENNORIX;
using DALRINOR.Common.PCL;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Contains info about all the data files needed to set up Framework info.
    /// </summary>
    public class DistributionInfo : IEquatable<DistributionInfo>
    {
        #region Nested Types

        /// <summary>
        /// From where was the initialization data loaded?
        /// </summary>
        public enum InitSource
        {
            /// <summary>
            /// Each constructor sets one of the last three values, so Unknown is only the field's
            /// default.
            /// </summary>
            Unknown, LocalDataFolder, OtherFolder, Database
        }

        /// <summary>
        /// Raised with the bare file name just before that file is copied.
        /// </summary>
        public delegate void DistributionFileCopiedEventHandler(string fileName);

        #endregion Nested Types

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionInfo" /> class.
        /// </summary>
        /// <param name="fromLocalProgramDataFolder">if set to <c>true</c> setup an instance from the local C:prog.data. folder.</param>
        /// <exception cref="System.IO.DirectoryNotFoundException"></exception>
        public DistributionInfo(bool fromLocalProgramDataFolder)
        {
            // Checked here so a missing folder raises an exception; LoadFromFolder on its own
            // would return quietly and leave the instance invalid.
            if (!Directory.Exists(SharedUtils.FrameworkDataLocalFolder))
            {
                throw new DirectoryNotFoundException("Path not found: " + SharedUtils.FrameworkDataLocalFolder);
            }

            _InitializationSource = InitSource.LocalDataFolder;
            LoadFromFolder(SharedUtils.FrameworkDataLocalFolder);
        }

        /// <summary>
        /// Same loading path as the local-folder constructor, but for any folder the caller names.
        /// </summary>
        public DistributionInfo(string folder)
        {
            if (!Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("Path not found: " + folder);
            }

            _InitializationSource = InitSource.OtherFolder;
            LoadFromFolder(folder);
        }

        public DistributionInfo()
        {
            _InitializationSource = InitSource.Database;
            // Version info comes from the current user's connection rather than from a version
            // file.
            _FrameworkVersionInfo = new FWVersionInfo(CoreUtils.GlobalUserInfo.ConnectionInfo);
            PopulateFrameworkDataFilesList();

            // With no rows the instance stays invalid and _FrameworkDataFiles is empty, not null.
            if (_FrameworkDataFiles.Count == 0)
            {
                return;
            }

            // Unlike the folder path, no file-presence check is made: any non-empty list from the
            // database counts as valid.
            _IsValid = true;
            _FromDatabase = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Built on RequiredFrameworkDataFilesList, which is null on an invalid instance, so this
        /// is only usable when IsValid is true.
        /// </summary>
        protected List<DistributionFileInfo> BaseFrameworkDataFilesList
        { get { return RequiredFrameworkDataFilesList.Where(dfi => dfi.IsBaseFrameworkFile).ToList(); } }

        public List<string> MissingRequiredFiles { get { return _MissingRequiredFiles; } }

        /// <summary>
        /// framework data folder
        /// </summary>
        public string Folder { [DebuggerStepThrough]
        get { return _Folder; } }

        /// <summary>
        /// Unlike the other list properties this one does not check _IsValid; results are ordered
        /// by Index.
        /// </summary>
        public List<DistributionFileInfo> FrameworkShapeFilesList
        { get { return _FrameworkDataFiles.Where(dfi => dfi.IsShapeFile).OrderBy(dfi => dfi.Index).ToList(); } }

        /// <summary>
        ///     The framework version information, or <c>null</c> when the distribution is not valid.
        /// </summary>
        /// <value>
        ///     The framework version information.
        /// </value>
        public FWVersionInfo FrameworkVersionInfo
        {
            [DebuggerStepThrough]
            get
            {
                // The version info may have been read even when invalid (for example an old
                // distribution version), but it is hidden behind null here.
                return _IsValid ? _FrameworkVersionInfo : null;
            }
        }

        public InitSource InitializationSource { [DebuggerStepThrough] get { return _InitializationSource; } }

        /// <value>
        ///     <c>true</c> if this instance is loaded from database; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoadedFromDB
        {
            get
            {
                return InitializationSource == InitSource.Database;
            }
        }

        public bool IsLoadedFromFile
        {
            get
            {
                return (InitializationSource == InitSource.LocalDataFolder) || (InitializationSource == InitSource.OtherFolder);
            }
        }

        /// <summary>
        /// Data files configuration status: all required files are present
        /// </summary>
        public bool IsValid { [DebuggerStepThrough] get { return _IsValid; } }

        /// <summary>
        /// True whenever the version file's DistributionVersion is not equal to
        /// CURRENT_DISTRO_VERSION, whether older or newer.
        /// </summary>
        public bool OldDistributionVersion { [DebuggerStepThrough] get { return _OldDistVer; } }

        protected List<DistributionFileInfo> OptionalFrameworkDataFilesList
        {
            get
            {
                if (_IsValid)
                {
                    // A new list is built on every read, so callers may change it without touching
                    // _FrameworkDataFiles.
                    return _FrameworkDataFiles.Where(dfi => dfi.Optional).OrderBy(dfi => dfi.Index).ToList();
                }
                return null;
            }
        }

        protected List<DistributionFileInfo> OptionalFrameworkShapeFilesList
        { get { return OptionalFrameworkDataFilesList.Where(dfi => dfi.IsShapeFile).ToList(); } }

        protected IEnumerable<DistributionFileInfo> OptionalJurisdictionShapeFilesList
        {
            get
            {
                // Chains through OptionalFrameworkShapeFilesList, so it inherits the requirement
                // that the instance is valid.
                return OptionalFrameworkShapeFilesList.Where(dfi => dfi.IsJurisdictionShapeFile);
            }
        }

        /// <summary>
        /// Data files configuration: non-optional data files
        /// </summary>
        private List<DistributionFileInfo> RequiredFrameworkDataFilesList
        {
            get
            {
                if (_IsValid)
                {
                    return _FrameworkDataFiles.Where(dfi => !dfi.Optional).OrderBy(dfi => dfi.Index).ToList();
                }
                return null;
            }
        }

        protected List<DistributionFileInfo> RequiredFrameworkShapeFilesList
        { get { return RequiredFrameworkDataFilesList.Where(dfi => dfi.IsShapeFile).ToList(); } }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Compared with Version equality, which checks every component: a version file holding
        /// "7.0.0" has Build 0 while this has Build -1, so it counts as a different version.
        /// </summary>
        public static readonly Version CURRENT_DISTRO_VERSION = new Version("7.0");

        /// <summary>
        /// Looked up both in the folder being loaded and in the shared local framework data folder.
        /// </summary>
        public static readonly string FWDATA_ZIPFILENAME = "FWData.zip";
        public static readonly string BASEMAP_FILENAME = "Basemap.zip";
        public static readonly string BRIDGE_ZIPFILEPREFIX = "Bridge_FW";
        public static readonly string CRASH_ZIPFILEPREFIX = "CRASH_FW";
        public static readonly string COMPRESSION_FORMAT_EXTENSION = ".zip";

        private string _Folder;
        private FWVersionInfo _FrameworkVersionInfo;
        private bool _IsValid;
        private bool _OldDistVer;
        /// <summary>
        /// Set only by the database constructor and compared in Equals.
        /// </summary>
        protected bool _FromDatabase;
        protected List<DistributionFileInfo> _FrameworkDataFiles;
        /// <summary>
        /// Entry inside FWData.zip listing the data files, one DistributionFileInfo per line.
        /// </summary>
        public static readonly string FWDATAFILES_FILE_NAME = "_DataFiles.txt";
        /// <summary>
        /// Initialized here so MissingRequiredFiles is not null on instances whose loading stops
        /// early or never reaches a file check.
        /// </summary>
        private List<string> _MissingRequiredFiles = new List<string>();
        private InitSource _InitializationSource;
        /// <summary>
        /// Archive names for downloadable documents; DownloadFramework.Get appends
        /// COMPRESSION_FORMAT_EXTENSION to build both the URL and the local file name.
        /// </summary>
        public struct DownloadDocs
        {
            public static readonly string SIGNS = "SignImages_2023";
            public static readonly string HSPTS = "hspts";
            public static readonly string INSTALLATION = "installation";
            public static readonly string NCHRP = "nchrp";
            public static readonly string RALLANEX = "rallanex";

            public static readonly string COMPRESSION_FORMAT_EXTENSION = ".zip";
        }

        #endregion Fields

        #region Events

        public event VELVATEC.Roadsoft.Core.DistributionInfo.DistributionFileCopiedEventHandler DistributionFileCopied;
        #endregion Events

        #region Methods

        private void OnDistributionFileCopied(string fileName)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            DistributionFileCopiedEventHandler handler = DistributionFileCopied;
            if (handler != null)
            {
                handler(fileName);
            }
        }

        /// <summary>
        /// The event fires before each File.Copy, so a subscriber sees a name even when that copy
        /// then throws, for example because File.Copy without overwrite finds the target already
        /// present.
        /// </summary>
        public void CopyFilesToSharedFWDataFolder()
        {
            OnDistributionFileCopied(FWVersionInfo.FWVER_FILE_NAME);
            File.Copy(Path.Combine(Folder, FWVersionInfo.FWVER_FILE_NAME),
                      Path.Combine(SharedUtils.FrameworkDataLocalFolder, FWVersionInfo.FWVER_FILE_NAME));

            // Every zip in the folder is copied, not just those named in _DataFiles.txt.
            foreach (var fileInfo in Directory.GetFiles(Folder, "*.zip"))
            {
                var fileName = Path.GetFileName(fileInfo);
                OnDistributionFileCopied(fileName);
                File.Copy(fileInfo, Path.Combine(SharedUtils.FrameworkDataLocalFolder, fileName));
            }
        }

        public DistributionFileInfo GetDistributionFileInfoForLayer(int layerID)
        {
            // First match by RelatedLayerID wins; null when no file is tied to the layer.
            foreach (var dfi in _FrameworkDataFiles)
            {
                if (dfi.RelatedLayerID == layerID)
                {
                    return dfi;
                }
            }
            return null;
        }

        public DistributionFileInfo GetDistributionFileInfoForLayer(RoadsoftLayerType layer)
        {
            // Rejected before the cast, because Unknown has no associated file.
            if (layer == RoadsoftLayerType.Unknown)
            {
                throw new ArgumentException("Layers.Unknown is invalid for this operation");
            }

            return GetDistributionFileInfoForLayer((int)layer);
        }

        public void ImportJurisdictionShapes(LongProcessStatusForm statusForm)
        {
            using (var importScratchMap = new ScratchMap())
            {
                int epsgCode;
                // A projection string that parses as an integer, such as "1234", is used as an
                // EPSG code; anything else is passed on as WKT.
                if (int.TryParse(FrameworkVersionInfo.Projection, out epsgCode))
                {
                    importScratchMap.Viewer.SetCSByEPSG(epsgCode);
                }
                else
                {
                    importScratchMap.Viewer.SetCSByWKT(FrameworkVersionInfo.Projection);
                }
                foreach (var dfi in OptionalJurisdictionShapeFilesList)
                {
                    // Reads the shared local FWData.zip, not Folder, so files must already be
                    // there (for example after CopyFilesToSharedFWDataFolder); listed files absent
                    // from that zip are skipped without notice.
                    if (SharedUtils.ZipArchiveContainsFile(Path.Combine(SharedUtils.FrameworkDataLocalFolder, FWDATA_ZIPFILENAME), dfi.FileName))
                    {
                        statusForm.SetSubStatus(dfi.FileName);
                        dfi.ImportShapeFileToDatabase(importScratchMap.Viewer);
                    }
                }
            }
        }

        private void LoadFromFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentException("Folder cannot be empty.");
            }

            // Reset first so every early return below leaves the instance invalid and not an old
            // distribution unless stated.
            _Folder = folder;
            _IsValid = false;
            _OldDistVer = false;

            if (!Directory.Exists(folder))
            {
                return;
            }

            //first get the framework version
            _FrameworkVersionInfo = new FWVersionInfo(Path.Combine(folder, FWVersionInfo.FWVER_FILE_NAME));

            // Stops before the file checks, so on an old distribution MissingRequiredFiles stays
            // empty and OldDistributionVersion is the only signal.
            if (_FrameworkVersionInfo.DistributionVersion != CURRENT_DISTRO_VERSION)
            {
                _OldDistVer = true;
                return;
            }
            _MissingRequiredFiles = new List<string>();

            if (!File.Exists(Path.Combine(folder, FWVersionInfo.FWVER_FILE_NAME)))
            {
                _MissingRequiredFiles.Add(FWVersionInfo.FWVER_FILE_NAME);
                return;
            }

            if (!File.Exists(Path.Combine(folder, FWDATA_ZIPFILENAME)))
            {
                _MissingRequiredFiles.Add(FWDATA_ZIPFILENAME);
                return;
            }

            var path = Path.Combine(folder, FWDATA_ZIPFILENAME);

            // A zip without the list file leaves the instance invalid with nothing recorded in
            // MissingRequiredFiles.
            if (!SharedUtils.ZipArchiveContainsFile(path, FWDATAFILES_FILE_NAME))
            {
                return;
            }
            // Fixed temp folder shared by all loads; its files are deleted first so a list left by
            // an earlier load cannot be read instead.
            var dataFilesFileExtractionPath = Path.Combine(Path.GetTempPath(), "RSFWData");

            if (Directory.Exists(dataFilesFileExtractionPath))
            {
                //delete any existing FWData files
                foreach (var existingFile in Directory.GetFiles(dataFilesFileExtractionPath))
                {
                    File.Delete(existingFile);
                }
            }

            SharedUtils.UnzipFileFromArchive(path, FWDATAFILES_FILE_NAME, dataFilesFileExtractionPath);

            // Replaces _FrameworkDataFiles with the entries parsed from the extracted list.
            PopulateFrameworkDataFilesList(Path.Combine(dataFilesFileExtractionPath, FWDATAFILES_FILE_NAME));

            if (_FrameworkDataFiles.Count == 0)
            {
                return;
            }

            // The list only says which files are required; this confirms each required file is
            // actually inside the zip.
            _IsValid = RequiredFrameworkFilesPresent(path);

            // Removed recursively once the list has been parsed; the next load recreates it when
            // unzipping.
            Directory.Delete(dataFilesFileExtractionPath, true);
        }

        private void PopulateFrameworkDataFilesList(string dataFilesFile)
        {
            _FrameworkDataFiles = new List<DistributionFileInfo>();
            // Each line is parsed by the DistributionFileInfo string constructor; an empty file
            // leaves the list empty, which the caller treats as invalid.
            string[] lines = File.ReadAllLines(dataFilesFile);

            if (lines.Length == 0)
            {
                return;
            }

            foreach (var line in lines)
            {
                var dfi = new DistributionFileInfo(line);

                // A single entry whose name starts with this prefix, in any letter case, aborts
                // the whole load with a CoreException.
                if (dfi.FileName.StartsWith("PRSegMst", StringComparison.OrdinalIgnoreCase))
                {
                    throw new CoreException(
                        "You can't use this distribution for build new...it contains references to old files/tables (invseg, surfseg, rtgseg).");
                }

                _FrameworkDataFiles.Add(dfi);
            }
        }

        private void PopulateFrameworkDataFilesList()
        {
            _FrameworkDataFiles = new List<DistributionFileInfo>();

            using (var table = new DataTable())
            {
                // The stored procedure runs inside a DALBase transaction on the user's connection,
                // and an adapter fills the table from its result.
                DALBase.ExecuteDbTransaction((transaction) =>
                                             {
                                                 using (DbCommand cmd = transaction.CreateCommand())
                                                 {
                                                     cmd.CommandText = "FW_DistributionFileInfoList";
                                                     cmd.CommandType = CommandType.StoredProcedure;

                                                     using (
                                                         var da = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateDataAdapter(cmd))
                                                     {
                                                         da.Fill(table);
                                                     }
                                                 }
                                             }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                if (table.Rows.Count == 0)
                {
                    return;
                }

                foreach (DataRow row in table.Rows)
                {
                    // The unboxing casts need exact column types: Index as tinyint (byte),
                    // RSLayerID as smallint (short, then widened to int), Optional and Migration
                    // as bit; any other type throws InvalidCastException.
                    var index = (byte)row["Index"];
                    var fileName = row["FileName"].ToString();
                    var roadsoftTableName = row["RoadsoftTableName"].ToString();
                    var optional = (bool)row["Optional"];
                    var migration = (bool)row["Migration"];
                    int rsLayerId = (short)row["RSLayerID"];
                    var zipFile = String.Empty;
                    // A SQL NULL arrives as DBNull.Value, which passes this check and converts to
                    // an empty string, giving the same result as the default.
                    if (row["ZipFile"] != null)
                    {
                        zipFile = row["ZipFile"].ToString();
                    }
                    var dfi = new DistributionFileInfo(index, fileName, roadsoftTableName, optional, migration, rsLayerId, zipFile);
                    _FrameworkDataFiles.Add(dfi);
                }
            }
        }

        /// <summary>
        ///     Checks that all non-optional data files are contained in the zip file.
        /// </summary>
        /// <param name="zipFile"></param>
        /// <returns></returns>
        private bool RequiredFrameworkFilesPresent(string zipFile)
        {
            // Reset on each call so the list reflects only the zip just checked.
            _MissingRequiredFiles = new List<string>();
            foreach (DistributionFileInfo dfi in _FrameworkDataFiles.Where(dfi => !dfi.Optional))
            {
                if (!SharedUtils.ZipArchiveContainsFile(zipFile, dfi.FileName))
                {
                    _MissingRequiredFiles.Add(dfi.FileName);
                }
            }

            return _MissingRequiredFiles.Count == 0;
        }

        #endregion Methods

        #region Object Override

        public override bool Equals(object obj)
        {
            return Equals(obj as DistributionInfo);
        }

        public virtual bool Equals(DistributionInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // For two invalid instances FrameworkVersionInfo is null on both sides, so they
            // compare equal when Folder, IsValid and _FromDatabase match; Folder is compared
            // ignoring case.
            return string.Equals(Folder, other.Folder, StringComparison.OrdinalIgnoreCase) &&
                   FrameworkVersionInfo == other.FrameworkVersionInfo &&
                   IsValid == other.IsValid &&
                   _FromDatabase == other._FromDatabase;
        }

        [DebuggerStepThrough]
        public static bool operator ==(DistributionInfo lhs, DistributionInfo rhs)
        {
            if (ReferenceEquals(lhs, null))
            {
                // Two null references are equal; a null and a non-null are not.
                return ReferenceEquals(rhs, null);
            }

            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(DistributionInfo lhs, DistributionInfo rhs)
        {
            return !(lhs == rhs);
        }

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Folder: {0}, Valid: {1})", _Folder, _IsValid);
        }

        #endregion Object Override
    }
    
}
