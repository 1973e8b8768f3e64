using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace DALRINOR.AzureStorage
{
    public partial class AzureStorageHelper
    {
        /// <summary>Whether the container exists at the endpoint from the setting.</summary>
        public bool ContainerKeyIsValid(string container)
        {
            // A HEAD request with restype=container only asks whether the container exists, so
            // there is no body to read.
            var request = new HttpRequestMessage(HttpMethod.Head, BlobUri(container, null, "restype=container"));
            request.Headers.Add("x-ms-version", "2019-12-12");
            using (HttpResponseMessage response = _Client.SendAsync(request).GetAwaiter().GetResult())
            {
                // Only 404 counts as "no container". Any other failure status throws from
                // EnsureSuccessStatusCode instead of returning false.
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                response.EnsureSuccessStatusCode();
                return true;
            }
        }

        /// <summary>Creates the container.</summary>
        public void CreateContainer(string container)
        {
            Send(new HttpRequestMessage(HttpMethod.Put, BlobUri(container, null, "restype=container"))).GetAwaiter().GetResult().Dispose();
        }

        /// <summary>Uploads a local file as a block blob under its file name, with the given metadata on the blob.</summary>
        public void UploadFileToContainer(string container, string filePath, Dictionary<string, string> metadata)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, BlobUri(container, Path.GetFileName(filePath), null))
            {
                // The whole file is read into memory and sent as one request body.
                Content = new ByteArrayContent(File.ReadAllBytes(filePath))
            };
            request.Headers.Add("x-ms-blob-type", "BlockBlob");
            foreach (KeyValuePair<string, string> item in metadata)
            {
                // Each entry becomes an x-ms-meta- header. A null value is sent as empty text, and
                // a null dictionary throws here.
                request.Headers.Add("x-ms-meta-" + item.Key, item.Value ?? string.Empty);
            }
            Send(request).GetAwaiter().GetResult().Dispose();
        }
    }
}
