/*
 * Builds a multipart/form-data POST body from named values and files, sends it over HTTP and
 * returns the response body as text. POSTMultipartFormData makes a random boundary,
 * GetMultipartFormData encodes one part per dictionary entry in enumeration order, and PostForm
 * sends the bytes. FileParameter values are written as raw bytes with a filename and content type.
 * Other values are written as formatted text. An HTTP error that comes with a body returns that
 * body rather than throwing, so callers get server text in both cases.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public static class FormUpload
    {
        /// <summary>
        /// Used for every header and text value; byte lengths come from GetByteCount, so non-ASCII
        /// names are measured in bytes, not characters.
        /// </summary>
        static readonly Encoding encoding = Encoding.UTF8;
        public static string POSTMultipartFormData(string postUrl, string userAgent,
            Dictionary<string, object> postParameters)
        {
            // Format N gives 32 hex digits without hyphens, so the boundary is ten dashes plus 32
            // hex characters.
            string formDataBoundary = string.Format("----------{0:N}",
                Guid.NewGuid());
            string contentType = "multipart/form-data; boundary=" +
                formDataBoundary;

            byte[] formData =
                GetMultipartFormData(postParameters, formDataBoundary);

            return PostForm(postUrl, userAgent, contentType, formData);
        }

        private static string PostForm(string postUrl, string userAgent,
            string contentType, byte[] formData)
        {
            HttpWebRequest request =
                WebRequest.Create(postUrl) as HttpWebRequest;

            // The cast yields null when the URL's scheme does not create an HttpWebRequest.
            if (request == null)
            {
                throw new NullReferenceException("request is not a http request");
            }

            request.Method = "POST";
            request.ContentType = contentType;
            request.UserAgent = userAgent;
            request.KeepAlive = true;
            // Set to the exact body size before GetRequestStream, since the request declares the
            // length before the body is written.
            request.ContentLength = formData.Length;
            Console.WriteLine(request.Headers);
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(formData, 0, formData.Length);
                requestStream.Close();
            }

            try
            {
                // GetResponse throws WebException for error statuses as well as connection
                // failures.
                WebResponse response = request.GetResponse();
                string readBackData = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                Console.WriteLine(readBackData);
                return readBackData;
            }
            catch (WebException ex)
            {
                // Without a response, as with a failed connection, the exception is rethrown;
                // otherwise the server's error body is returned.
                if (ex.Response == null)
                    throw;
                string errorData = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd().ToString();
                Console.WriteLine(errorData);
                return errorData;
            }
        }

        /// <summary>
        /// A null filename makes the part use the dictionary key, and a null content type becomes
        /// application/octet-stream.
        /// </summary>
        public class FileParameter
        {
            public byte[] File { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }
            public FileParameter(byte[] file) : this(file, null) { }
            public FileParameter(byte[] file, string filename) : this(file, filename, null) { }
            public FileParameter(byte[] file, string filename, string contenttype)
            {
                File = file;
                FileName = filename;
                ContentType = contenttype;
            }
        }

        private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {   
            Stream formDataStream = new MemoryStream();
            // The CRLF ending each part is written before the next one rather than after its own
            // data, and the footer supplies it for the last part. For example, {"a":"1"} with
            // boundary B gives "--B\r\nContent-Disposition: form-data;
            // name=\"a\"\r\n\r\n1\r\n--B--\r\n".
            bool needsCLRF = false;         
            foreach (var param in postParameters)
            {
                if (needsCLRF)
                            formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                needsCLRF = true;

                if (param.Value is FileParameter)
                {
                    FileParameter fileToUpload = (FileParameter)param.Value;
                    
                    string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                        boundary,
                        param.Key,
                        fileToUpload.FileName ?? param.Key,
                        fileToUpload.ContentType ?? "application/octet-stream");
                    Console.WriteLine(header);
                    formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));
                    // Write the file data directly to the Stream, rather than serializing it to a string.
                    formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                }
                else
                {
                    // The value goes through string.Format, so a null value becomes an empty part
                    // body.
                    string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
                        boundary,
                        param.Key,
                        param.Value);
                    Console.WriteLine(postData);
                    formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                }
            }

            // Add the end of the request.  Start with a newline
            string footer = "\r\n--" + boundary + "--\r\n";
            Console.WriteLine(footer);
            formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

            // Dump the Stream into a byte[]
            formDataStream.Position = 0;
            // Position was reset to 0 so that Read copies the whole stream from its start.
            byte[] formData = new byte[formDataStream.Length];
            formDataStream.Read(formData, 0, formData.Length);
            formDataStream.Close();

            return formData;
        }
    }
}
