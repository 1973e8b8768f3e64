namespace DALRINOR.AzureStorage
{
    /// <summary>
    /// The shared blob helper for stored documents: set up once at start with the container key
    /// and the jurisdiction, then used to fetch file contents that the database does not hold.
    /// </summary>
    public static class AzureStorageDocsHelper
    {
        /// <summary>The helper documents are fetched through; null until Initialize.</summary>
        public static AzureStorageHelper CloudHelper { get; private set; }

        /// <summary>The container that holds the documents: the database's cloud key.</summary>
        public static string DocCloudKey { get; private set; }

        /// <summary>The jurisdiction whose documents are held.</summary>
        public static int JurisdictionCode { get; private set; }

        public static void Initialize(string containerKey, int jurisdictionCode)
        {
            CloudHelper = new AzureStorageHelper(string.Empty);
            DocCloudKey = containerKey;
            JurisdictionCode = jurisdictionCode;
        }
    }
}
