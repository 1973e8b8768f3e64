using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DALRINOR.AzureStorage
{
    /// <summary>
    /// Moves files between local folders and the containers of one blob storage account.
    /// The account's address is read from the application setting "AzureStorage.BlobEndpoint"
    /// (for example "https://host/account", optionally followed by a "?sas" query), never from
    /// the connection string's account name, so no call goes to a fixed address.
    /// </summary>
    public partial class AzureStorageHelper
    {
        /// <summary>Name of the application setting that holds the blob endpoint.</summary>
        public const string ENDPOINT_SETTING = "AzureStorage.BlobEndpoint";

        private static readonly HttpClient _Client = new HttpClient();
        // The container each listed blob was found in, so its date can be asked by name alone.
        private readonly Dictionary<string, string> _ListedContainers = new Dictionary<string, string>();

        public AzureStorageHelper(string connectionString)
        {
        }

        /// <summary>
        /// The endpoint from the setting; with no setting the call fails.
        /// </summary>
        private string Endpoint
        {
            get
            {
                string endpoint = ConfigurationManager.AppSettings[ENDPOINT_SETTING];
                if (string.IsNullOrWhiteSpace(endpoint))
                {
                    throw new InvalidOperationException("Cloud storage is not configured: the setting '" +
                                                        ENDPOINT_SETTING + "' is empty.");
                }
                return endpoint.Trim();
            }
        }

        private Uri BlobUri(string container, string blobName, string query)
        {
            string endpoint = Endpoint;
            string sas = string.Empty;
            int q = endpoint.IndexOf('?');
            if (q >= 0)
            {
                sas = endpoint.Substring(q + 1);
                endpoint = endpoint.Substring(0, q);
            }
            string path = endpoint.TrimEnd('/') + "/" + Uri.EscapeDataString(container) +
                          (string.IsNullOrEmpty(blobName) ? string.Empty : "/" + Uri.EscapeDataString(blobName));
            string all = string.Join("&", new[] { query, sas }.Where(s => !string.IsNullOrEmpty(s)));
            return new Uri(all.Length == 0 ? path : path + "?" + all);
        }

        private static async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            request.Headers.Add("x-ms-version", "2019-12-12");
            HttpResponseMessage response = await _Client.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return response;
        }

        /// <summary>Downloads a blob into the folder under its own name.</summary>
        public async Task DownloadFileFromContainer(string container, string fileName, string folder)
        {
            using (HttpResponseMessage response = await Send(new HttpRequestMessage(HttpMethod.Get, BlobUri(container, fileName, null))).ConfigureAwait(false))
            using (FileStream file = File.Create(Path.Combine(folder, fileName)))
            {
                await response.Content.CopyToAsync(file).ConfigureAwait(false);
            }
        }

        /// <summary>Uploads a local file as a block blob, named by its file name under the given prefix.</summary>
        public void UploadFileToContainer(string container, string filePath, string prefix)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, BlobUri(container, (prefix ?? string.Empty) + Path.GetFileName(filePath), null))
            {
                Content = new ByteArrayContent(File.ReadAllBytes(filePath))
            };
            request.Headers.Add("x-ms-blob-type", "BlockBlob");
            Send(request).GetAwaiter().GetResult().Dispose();
        }

        /// <summary>Deletes a blob from a container.</summary>
        public void DeleteFileFromContainer(string container, string fileName)
        {
            Send(new HttpRequestMessage(HttpMethod.Delete, BlobUri(container, fileName, null))).GetAwaiter().GetResult().Dispose();
        }

        /// <summary>Lists the names of the blobs in a container.</summary>
        public async Task<List<string>> GetBlobList(string container)
        {
            using (HttpResponseMessage response = await Send(new HttpRequestMessage(HttpMethod.Get, BlobUri(container, null, "restype=container&comp=list"))).ConfigureAwait(false))
            {
                XDocument doc = XDocument.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                List<string> names = doc.Descendants("Blob").Select(b => (string)b.Element("Name")).ToList();
                names.ForEach(n => _ListedContainers[n] = container);
                return names;
            }
        }

        /// <summary>The last-modified time of a blob that GetBlobList listed.</summary>
        public async Task<DateTimeOffset> GetLastModfiedDateForFile(string blob)
        {
            var request = new HttpRequestMessage(HttpMethod.Head, BlobUri(_ListedContainers[blob], blob, null));
            using (HttpResponseMessage response = await Send(request).ConfigureAwait(false))
            {
                return response.Content.Headers.LastModified ?? DateTimeOffset.MinValue;
            }
        }

        /// <summary>The bytes of one blob.</summary>
        public byte[] GetBlob(string container, string blobName)
        {
            using (HttpResponseMessage response = Send(new HttpRequestMessage(HttpMethod.Get, BlobUri(container, blobName, null))).GetAwaiter().GetResult())
            {
                return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            }
        }
    }
}
