/*
 * Runs one WFS feature download on a background thread and reports the outcome through the shared
 * Feature object. Owner, Feature and Url must be set before the thread runs. Execute then fetches
 * the URL with the owner's credentials, stores the response stream in Feature.Data and sets
 * Feature.state: 2 means data is ready and 3 means the request failed. When Url matches
 * Feature.LastUrl, the cached stream is reused without any network call.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class WFSRequestThread : LorlaRel.RTL.TThread
    {
        internal DRAROVEL_FileWFS Owner;
        internal DRAROVEL_WFSFeature Feature;
        internal string Url;

        public WFSRequestThread(bool _createSuspended)
            : base(_createSuspended)
        {
        }

        protected internal override void Execute()
        {
            DRAROVEL_HttpResponse param;

            // A request is skipped only when the URL is identical to the last successful one, so
            // any change in query parameters forces a new download.
            if (Feature.LastUrl != Url)
            {
                { object tmpObj = Feature.Data; LorlaRel.RTL.__Global.FreeObject(ref tmpObj); Feature.Data = (System.IO.Stream)tmpObj; }
                try
                {
                    param = Owner.fetchUrl(Url, Owner.FUser, Owner.FPass);
                    Feature.HTTPStatus = param.Status;
                    // Only status 200 records LastUrl and rewinds the stream. Data is marked ready
                    // only after the stream is positioned at its start.
                    if (param.Status == 200)
                    {
                        Feature.Data = param.Stream;
                        Feature.Data.Position = 0;
                        Feature.LastUrl = Url;
                        Feature.state = 2;
                    }
                    else
                    {
                        // A non-200 body is still kept, so the error body stays readable, but
                        // LastUrl is not set, so the same URL is fetched again.
                        Feature.Data = param.Stream;
                        Feature.state = 3;
                    }
                }
                catch (System.Exception)
                {
                    // An exception from fetchUrl leaves Data as released above and HTTPStatus
                    // unchanged from before this call.
                    Feature.state = 3;
                }
            }
            else
            {
                // On a cache hit the stream is rewound, so a consumer that already read it can
                // read it again from the start.
                if (Feature.Data != null)
                    Feature.Data.Position = 0;

                Feature.state = 2;
            }
        }
    }
}
