using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
namespace Internal {
	internal class WfsFetchThread : TThread {
	  internal DRAROVEL_FileWFS wfsFile ;
      internal DRAROVEL_WFSFeature feature ;
      internal string url ;
      protected internal override void Execute(  ) {
			DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
            {
				// A repeat of the last successful URL reuses the held data, only rewinding it, so
				// the same request is not sent twice.
				if( feature.LastUrl != url ) {
					// Old data is freed before the new request, so a failed request leaves Data
					// cleared, not stale.
					object o = feature.Data ;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					feature.Data = (System.IO.Stream)o;
					try {
						response = wfsFile.fWRE( url, wfsFile.hWns, wfsFile.tWnH ) ;
						feature.HTTPStatus = response.Status ;
						if( response.Status == 200 ) {// ok
							feature.Data = response.Stream ;
							feature.Data.Position = 0 ;
							feature.LastUrl = url ;
							feature.gWRM = DRAROVEL_WFSFetchState.Ready ;
						}
						else {// failure with Http error
							// On an HTTP error the body is still kept and LastUrl set, so a caller
							// can read the server's error text; the state marks it as a server
							// error.
							feature.Data = response.Stream ;
							feature.LastUrl = url ;
							feature.gWRM = DRAROVEL_WFSFetchState.ErrorFromServer ;
						}
					}
					catch( System.Exception ) {
						feature.gWRM = DRAROVEL_WFSFetchState.ErrorFromServer ;
						return;
					}
				}
				else {
					if( feature.Data != null )
						feature.Data.Position = 0 ;
					feature.gWRM = DRAROVEL_WFSFetchState.Ready ;
				}
			}
		}
	    public WfsFetchThread( bool addToQueue):base( addToQueue) {}
	}
	internal class StringPair{
	  internal string first ;
      internal string second ;
	}
	internal class TiffStripState{
	  internal int position ;
      internal int count ;
      internal DRAROVEL_FileTIFFDecoder decoder ;
      internal DRAROVEL_FileTIFF_StripInfo64[] strips ;
      internal int size ;
      internal byte mode ;
      internal bool done ;
      public Lig owner ;
      public  TiffStripState() {
			System.Array.Resize<DRAROVEL_FileTIFF_StripInfo64>(ref strips, 1) ;
		}
	}
}
