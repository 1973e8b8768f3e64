namespace LorlaRel.RENNORIX
{
    using System.Threading.Tasks;

    public partial class DRAROVEL_WebUtils
    {
        /// <summary>
        /// HttpFetch run as a task. The result's Code is the response status and its Data holds
        /// the response as a DRAROVEL_HttpResponseEx (the caller frees its Stream).
        /// </summary>
        public static Task<IGIS_AsyncResult> HttpFetchAsync(
                                                    string _url,
                                                    System.IO.Stream _strm = null,
                                                    DRAROVEL_BusyEvent _onBusy = null,
                                                    bool _cache = true,
                                                    int _timeout = 0,
                                                    string _agent = "",
                                                    string _referer = "",
                                                    string _user = "",
                                                    string _pass = "",
                                                    bool _decompress = true,
                                                    string _headers = ""
                                                 )
        {
            // HttpFetch runs on a thread-pool thread. If it throws, the task faults and the
            // exception reaches the caller when the task is awaited. The caller must not use _strm
            // until the task has completed.
            return Task.Run<IGIS_AsyncResult>( () => {
                DRAROVEL_HttpResponse r = HttpFetch( _url, _strm, _onBusy, _cache, _timeout, _agent,
                                                     _referer, _user, _pass, _decompress, _headers ) ;
                // The response is copied field by field into the extended type. Any field of
                // DRAROVEL_HttpResponse not assigned here is not carried over.
                DRAROVEL_HttpResponseEx rex = new DRAROVEL_HttpResponseEx() ;
                rex.Status         = r.Status ;
                rex.ContentLength  = r.ContentLength ;
                rex.ContentType    = r.ContentType ;
                rex.ContentExpires = r.ContentExpires ;
                rex.Stream         = r.Stream ;
                rex.Headers        = r.Headers ;
                // The message is always empty. The result code is the status that HttpFetch
                // reported, passed on unchanged.
                return new DRAROVEL_AsyncResult( r.Status, "", rex, true ) ;
            } ) ;
        }
    }
}
