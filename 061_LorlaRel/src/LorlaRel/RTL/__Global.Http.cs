namespace LorlaRel.RTL
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// HTTP access of the run-time (written from HttpFetch's use in DK11.cs).
    /// </summary>
    public static partial class __Global
    {
        /// <summary>
        /// Fetches the URL with a plain HTTP GET into _stream and gives the reply's status code,
        /// length, type, expiry and headers. An HTTP error reply still gives its status and body.
        /// </summary>
        public static void HttpFetchStream(string _url, DRAROVEL_HttpSettings _settings,
            ref int _status, ref long _contentLength, ref string _contentType,
            ref DateTime _contentExpires, ref string _headers, ref Stream _stream)
        {
            HttpFetchStream(_url, _settings, null, ref _status, ref _contentLength, ref _contentType,
                ref _contentExpires, ref _headers, ref _stream);
        }

        /// <summary>
        /// Like HttpFetchStream, and sends the extra request headers of _headers with the request
        /// ("Name: value" lines separated by CR LF, the form of the kernel's Headers settings).
        /// </summary>
        public static void HttpFetchStream(string _url, DRAROVEL_HttpSettings _settings, string _headers,
            ref int _status, ref long _contentLength, ref string _contentType,
            ref DateTime _contentExpires, ref string _headersOut, ref Stream _stream)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_url);
            req.Method = "GET";
            if (_settings.Timeout > 0)
                req.Timeout = _settings.Timeout;
            if (!string.IsNullOrEmpty(_settings.Agent))
                req.UserAgent = _settings.Agent;
            if (!string.IsNullOrEmpty(_settings.Referer))
                req.Referer = _settings.Referer;
            if (!string.IsNullOrEmpty(_settings.User))
                req.Credentials = new NetworkCredential(_settings.User, _settings.Pass);
            if (!_settings.UseCache)
                req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            if (!string.IsNullOrEmpty(_settings.ProxyServer))
            {
                WebProxy proxy = _settings.ProxyPort > 0
                    ? new WebProxy(_settings.ProxyServer, _settings.ProxyPort)
                    : new WebProxy(_settings.ProxyServer);
                if (!string.IsNullOrEmpty(_settings.ProxyUser))
                    proxy.Credentials = new NetworkCredential(_settings.ProxyUser, _settings.ProxyPass, _settings.ProxyDomain);
                req.Proxy = proxy;
            }
            foreach (string line in (_headers ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int sep = line.IndexOf(':');
                if (sep > 0)
                    req.Headers[line.Substring(0, sep).Trim()] = line.Substring(sep + 1).Trim();
            }

            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                resp = (HttpWebResponse)e.Response;
            }
            using (resp)
            {
                _status = (int)resp.StatusCode;
                _contentType = resp.ContentType ?? "";
                _headersOut = resp.Headers.ToString();
                DateTime expires;
                if (DateTime.TryParse(resp.Headers[HttpResponseHeader.Expires], out expires))
                    _contentExpires = expires;
                if (_stream == null)
                    _stream = new MemoryStream();
                long start = _stream.Position;
                using (Stream body = resp.GetResponseStream())
                    body.CopyTo(_stream);
                _contentLength = resp.ContentLength >= 0 ? resp.ContentLength : _stream.Position - start;
            }
        }
    }
}
