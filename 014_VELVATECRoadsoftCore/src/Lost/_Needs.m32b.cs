// PRIVATE, TEMPORARY (helper m32b): minimal copy of what helper mfs writes (the GUID-keyed file store);
// deleted before m32b's final commit.
using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    public partial class FileStoreManager
    {
        public IFileStoreFile GetFile(Guid guid) { throw new NotSupportedException("_Needs.m32b"); }
        public IFileStoreFile AddFile(RoadsoftModuleType module, string fileName) { throw new NotSupportedException("_Needs.m32b"); }
    }

    public partial class FileStoreFile
    {
        public Guid GUID { get { throw new NotSupportedException("_Needs.m32b"); } }
    }
}
