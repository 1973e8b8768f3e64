namespace Internal {
    using System;
    using System.IO;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    /// <summary>
    ///   Thread Util for download from DRAROVEL_FileWFS.
    /// </summary>
    internal class WfsDownloadThread : LorlaRel.RTL.TThread {
        /// <summary>
        ///   Association to the current DRAROVEL_FileWFS.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_FileWFS FileWfs ;
    
        /// <summary>
        ///   Feature linked with this thread.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_WFSFeature Feature ;

        /// <summary>
        ///   Url to be processed.
        /// </summary>
        internal string Url ;
    
        /// <inheritdoc/>
        protected internal override void Execute(
        ) {
          // A request is made only when the URL differs from the one last fetched for this
          // feature; otherwise the stream already held is reused.
          if ( Feature.LastUrl != Url ) {
            LorlaRel.RENNORIX.DRAROVEL_HttpResponse httpresponse;
    
            // The previous stream is released before the new request, and whatever FreeObject
            // leaves in the reference is cast back, so a failed request does not keep the old
            // URL's data.
            object data = Feature.Data ;
            LorlaRel.RTL.__Global.FreeObject( ref data ) ;
            Feature.Data = data as Stream ;
            try {
              httpresponse = FileWfs.sR0i(
                              Url,
                              FileWfs.zRKt,
                              FileWfs.zRKr
                              );
              if ( httpresponse.Status == 200 ) {
                Feature.Data = httpresponse.Stream ;
                // Rewound so readers start at the beginning of the downloaded data.
                Feature.Data.Position = 0 ;
                Feature.LastUrl = Url ;
                Feature.DR0C = LorlaRel.RENNORIX.DRAROVEL_WFSState.GOTIMAGE ;
              }
              else {
                // The response stream is kept for a non-200 status, so its error text can be read,
                // but the URL is not recorded as fetched, so a later run with the same URL tries
                // the request again.
                Feature.Data = httpresponse.Stream ;
                Feature.DR0C = LorlaRel.RENNORIX.DRAROVEL_WFSState.ERROR ;
              }
            }
            catch ( Exception ) {
              // LastUrl is left unchanged here, so a later run with the same URL tries the request
              // again.
              Feature.DR0C = LorlaRel.RENNORIX.DRAROVEL_WFSState.ERROR ;
            }
          }
          else {
            // Data can be null here, so it is only rewound when present.
            if ( Feature.Data != null ) {
              Feature.Data.Position = 0 ;
            }
            Feature.DR0C = LorlaRel.RENNORIX.DRAROVEL_WFSState.GOTIMAGE ;
          }
        }
    
        /// <inheritdoc/>
        public WfsDownloadThread( bool _manual_reset ) :
            base ( _manual_reset
                ) {
        }
    }
    /// <summary>
    ///   Memory tile element.
    /// </summary>
    internal class MemoryTile {
        /// <summary>
        ///   Tile extent.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent ;

        /// <summary>
        ///   Tile parameter.
        /// </summary>
        public string Parameter ;

        /// <inheritdoc/>
        public MemoryTile(
        ) {
        }
    }
    /// <summary>
    ///   Capabilities element.
    /// </summary>
    internal class CapabilitiesElement {
        /// <summary>
        ///   Feature name.
        /// </summary>
        public string Name ;

        /// <summary>
        ///   Feature name in xml file.
        /// </summary>
        public string XmlName ;

        /// <inheritdoc/>
        public CapabilitiesElement(
        ) {
        }
    }
}
