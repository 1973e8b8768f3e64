using DALRINOR.Common.PCL.Security;

namespace VELVATEC.Roadsoft.Shared.FileStore
{
    public partial class FileStoreFile
    {
        /// <summary>
        /// Puts new content in place of the file's (with its hash); FileStoreManager.Save stores it.
        /// </summary>
        public void ReplaceFile(byte[] data)
        {
            _File = data;
            Hash = Security.CreateHashString(data);
        }
    }
}
