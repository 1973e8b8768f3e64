using System.Collections.Generic;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    /// <summary>
    /// What the document information window shows of a stored file and the save of its edits.
    /// </summary>
    public partial class FileStoreFile
    {
        /// <summary>
        /// Gets or sets who last changed the file and when; the file store rows read here carry no
        /// audit columns, so it stays null unless set.
        /// </summary>
        public SimpleAuditData AuditData { get; set; }

        /// <summary>
        /// The modules whose features refer to the file.
        /// </summary>
        public IEnumerable<RoadsoftModuleType> GetAllReferencedModules()
        {
            return Manager.GetAllReferencedModules(FSID);
        }

        /// <summary>
        /// How many features refer to the file.
        /// </summary>
        public int FileStoreReferenceCount()
        {
            return Manager.FileStoreReferenceCount(FSID);
        }

        /// <summary>
        /// Writes the content to the file <paramref name="fileName"/> (a full path), replacing it; where
        /// <paramref name="fileName"/> is a folder, to OriginalFilename in it. Returns the file written.
        /// </summary>
        public string WriteFile(string fileName)
        {
            if (System.IO.Directory.Exists(fileName))
                fileName = System.IO.Path.Combine(fileName, OriginalFilename);
            System.IO.File.WriteAllBytes(fileName, File);
            return fileName;
        }

        /// <summary>
        /// Writes the file's name, comment and content back through its manager.
        /// </summary>
        public void Save()
        {
            Manager.Save(this);
        }
    }

    public partial class FileStoreManager
    {
        internal IEnumerable<RoadsoftModuleType> GetAllReferencedModules(int fsid)
        {
            return _DAL.GetAllReferencedModules(fsid);
        }

        internal int FileStoreReferenceCount(int fsid)
        {
            return _DAL.FileStoreReferenceCount(fsid);
        }

        /// <summary>
        /// Whether the feature of the module refers to the stored file; <paramref name="file"/> is
        /// that reference, or null.
        /// </summary>
        public bool ContainsFile(int fsid, int featureID, RoadsoftModuleType module, out FileStoreFile file)
        {
            file = GetFiles(module, featureID).OfType<FileStoreFile>().FirstOrDefault(f => f.FSID == fsid);
            return file != null;
        }
    }
}
