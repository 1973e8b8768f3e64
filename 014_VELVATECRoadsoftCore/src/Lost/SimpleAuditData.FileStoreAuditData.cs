using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The audit data of a stored file, as the file store's interfaces show it.
    /// </summary>
    public partial class SimpleAuditData : IFileStoreAuditData
    {
    }
}
