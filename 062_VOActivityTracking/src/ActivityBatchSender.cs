using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Outcome of a single POST attempt. A non-success status or a network/timeout error
    /// is Failed (retry later); a missing token or base URL is NotReady (hold off, no
    /// reason to penalize the breaker).
    /// </summary>
    internal enum SendOutcome { Sent, Failed, NotReady }

    /// <summary>
    /// Server dialog for the add-in: POST /VOActivity/batch and GET /VOActivity/config,
    /// authenticated with the acting user's own VO Bearer token. Both are resolved from
    /// the current context on every call, because the token can rotate.
    /// </summary>
    internal sealed class ActivityBatchSender
    {
        // Shared so connections are reused; the VO base URL rides per-request since
        // it can vary by key file.
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly IActivityContext _context;

        public ActivityBatchSender(IActivityContext context)
        {
            _context = context;
        }

        /// <summary>Whether there is anything to authenticate a request with yet.</summary>
        public bool IsReady
        {
            get
            {
                try { return !string.IsNullOrWhiteSpace(_context.BearerToken) && !string.IsNullOrWhiteSpace(_context.BaseUrl); }
                catch { return false; }
            }
        }

        public async Task<SendOutcome> SendAsync(IReadOnlyList<ActivityEvent> batch, CancellationToken ct)
        {
            // An empty or null batch counts as Sent, so the caller records a breaker success and
            // nothing is written to the outbox.
            if (batch == null || batch.Count == 0) return SendOutcome.Sent;

            try
            {
                // Resolve per call — never cache across batches.
                var token = _context.BearerToken;
                var baseUrl = _context.BaseUrl;
                // NotReady instead of Failed, so a missing token or URL never pushes the breaker
                // toward open.
                if (string.IsNullOrWhiteSpace(token) || string.IsNullOrWhiteSpace(baseUrl)) return SendOutcome.NotReady;

                var url = CombineUrl(baseUrl, "VOActivity/batch");
                // Limit the connection lease so changes in the server's DNS records
                // are picked up during a long host session.
                RefreshDnsLease(url);

                // Serialized with the same settings the outbox uses, so the wire keys are
                // camelCase and null fields are left out.
                var json = JsonConvert.SerializeObject(batch, ActivityJson.Settings);

                using (var req = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    req.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    req.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                    // Bounded by the shared client's 10-second timeout, which the catch below
                    // turns into Failed.
                    using (var resp = await _http.SendAsync(req, ct).ConfigureAwait(false))
                    {
                        // Only the status code is looked at; the response body is never read.
                        return resp.IsSuccessStatusCode ? SendOutcome.Sent : SendOutcome.Failed;
                    }
                }
            }
            catch
            {
                // Network/timeout/cancellation — caller counts it against the breaker
                // and keeps the batch durable for a retry.
                return SendOutcome.Failed;
            }
        }

        public async Task<ActivityRemoteConfig> GetConfigAsync(CancellationToken ct)
        {
            try
            {
                var token = _context.BearerToken;
                var baseUrl = _context.BaseUrl;
                // Null here means "keep the current allow-list and enabled flag", because the
                // caller returns early on null.
                if (string.IsNullOrWhiteSpace(token) || string.IsNullOrWhiteSpace(baseUrl)) return null;

                var url = CombineUrl(baseUrl, "VOActivity/config");
                RefreshDnsLease(url);

                using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    req.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);

                    using (var resp = await _http.SendAsync(req, ct).ConfigureAwait(false))
                    {
                        // A non-success status is treated like a network error: no config update.
                        if (!resp.IsSuccessStatusCode) return null;

                        var content = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // Missing fields keep their defaults (Enabled true, ContractVersion 1); a
                        // literal "null" body gives null.
                        return JsonConvert.DeserializeObject<ActivityRemoteConfig>(content, ActivityJson.Settings);
                    }
                }
            }
            catch
            {
                // Every failure, parse errors included, comes out as null, so the refresh loop
                // simply tries again later.
                return null;
            }
        }

        // Joins base and relative path with a single "/" whether or not the base ends with one.
        private static string CombineUrl(string baseUrl, string relative)
        {
            return baseUrl.EndsWith("/") ? baseUrl + relative : baseUrl + "/" + relative;
        }

        private static void RefreshDnsLease(string url)
        {
            try
            {
                // Applies to every request through this service point; one minute is 60000 ms. A
                // malformed URL throws, and the catch ignores that.
                ServicePointManager.FindServicePoint(new Uri(url)).ConnectionLeaseTimeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            }
            catch { }
        }
    }
}
