/*
 * Builds query URLs for a remote feature service and fetches their JSON responses. Each public
 * method starts from a service or layer path and adds parameters through AppendQuery. AppendQuery
 * calls mergeQuery, so a parameter added later replaces an existing one of the same name. The
 * finished URL goes to fetchJson, which downloads the body over HTTP and parses it with the one
 * DRAROVEL_JSONTokenizer this instance creates in its constructor and frees in doDestroy.
 */
using System;
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using Internal;
    internal class FeatureServiceClient : DRAROVEL_ObjectDisposable
    {
        internal LorlaRel.RENNORIX.DRAROVEL_JSONTokenizer jsonTokenizer ;
        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FeatureServiceClient(  )
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  );
            jsonTokenizer = new DRAROVEL_JSONTokenizer();
        }

        /// <inheritdoc/>
        /// 
        protected internal override void doDestroy(  )
        {
            object toFree = jsonTokenizer;
            LorlaRel.RTL.__Global.FreeObject( ref toFree );
            jsonTokenizer = (LorlaRel.RENNORIX.DRAROVEL_JSONTokenizer)toFree;
            base.doDestroy(  );
        }

        /// <summary>
        /// Merges f=json into the path, and GetLayerInfo below builds the same URL. An empty path
        /// makes AppendQuery return null, and that null is then passed on to fetchJson.
        /// </summary>
        public DRAROVEL_JSONObject GetServiceInfo( string path )
        {
            string loc = AppendQuery ( path, "f=json" ) ;            
            DRAROVEL_JSONObject result = fetchJson ( loc ) ;            
            return result;
        }

        public DRAROVEL_JSONObject GetLayerInfo( string path )
        {
            string loc = AppendQuery ( path, "f=json" ) ;            
            DRAROVEL_JSONObject result = fetchJson ( loc ) ;            
            return result;
        }

        public DRAROVEL_JSONObject GetObjectIds( string path )
        {
            // Targets the /query sub-path. The where clause compares objectid with itself and is
            // written with %3D, so its own equals sign stays encoded inside the parameter value.
            string loc = AppendQuery ( path + "/query", "f=json" ) ;            
            loc = AppendQuery ( loc, "where=objectid%3Dobjectid" ) ;            
            loc = AppendQuery ( loc, "returnIdsOnly=true" ) ;            
            DRAROVEL_JSONObject result = fetchJson ( loc ) ;            
            return result;
        }

        /// <summary>
        /// Each AppendQuery call merges one parameter, so every name appears once and the last
        /// value set wins. filter fills objectIds and output fills outFields as given, even when
        /// empty. wkt is used for both inSR and outSR, and each of the three flags always yields an
        /// explicit true or false.
        /// </summary>
        public string BuildQueryUrl( string path, string filter, string wkt, bool geom, string output, bool z, bool m, DRAROVEL_Extent ext )
        {
            string loc = AppendQuery ( path + "/query", "f=json" ) ;            
            loc = AppendQuery ( loc, "objectIds=" + filter ) ;            
            loc = AppendQuery ( loc, "inSR=" + wkt ) ;            
            loc = AppendQuery ( loc, "outSR=" + wkt ) ;            
            loc = AppendQuery ( loc, "outFields=" + output ) ;            
            if ( geom ) loc = AppendQuery ( loc, "returnGeometry=true" ) ;
            else loc = AppendQuery ( loc, "returnGeometry=false" ) ;
            if ( z ) loc = AppendQuery ( loc, "returnZ=true" ) ;
            else loc = AppendQuery ( loc, "returnZ=false" ) ;
            if ( m ) loc = AppendQuery ( loc, "returnM=true" ) ;
            else loc = AppendQuery ( loc, "returnM=false" ) ;
            // An envelope filter is added only when GisIsNoWorld and GisIsWholeWorld are both
            // false for ext. Its corners are written with DotFloatToStr in the order XMin, YMin,
            // XMax, YMax.
            if ( !LorlaRel.RENNORIX.__Global.GisIsNoWorld ( ext )&& !LorlaRel.RENNORIX.__Global.GisIsWholeWorld ( ext ))
            {
                loc = AppendQuery ( loc, LorlaRel.RTL.__Global.Format (  "geometry=%s,%s,%s,%s", new object[] {LorlaRel.RTL.__Global.DotFloatToStr (  ext.XMin ),LorlaRel.RTL.__Global.DotFloatToStr (  ext.YMin ),LorlaRel.RTL.__Global.DotFloatToStr (  ext.XMax ),LorlaRel.RTL.__Global.DotFloatToStr (  ext.YMax ) } ) ) ;                
                loc = AppendQuery ( loc, "geometryType=esriGeometryEnvelope" ) ;                
                loc = AppendQuery ( loc, "spatialRel=esriSpatialRelEnvelopeIntersects" ) ;                
            }

            string result = default(string);
            result = loc ;            
            return result;
        }

        public DRAROVEL_JSONObject QueryFeatures( string path, string filter, string wkt, bool geom, string output, bool z, bool m, DRAROVEL_Extent ext )
        {
            string loc = BuildQueryUrl ( path, filter, wkt, geom, output, z, m, ext ) ;            
            DRAROVEL_JSONObject result = fetchJson ( loc ) ;            
            return result;
        }

        /// <summary>
        /// Any status other than 200 leaves buf null, and that null is still passed to Parse.
        /// Stream is set to null before the try, so the finally block has a defined value to free
        /// even when HttpFetch throws.
        /// </summary>
        internal DRAROVEL_JSONObject fetchJson( string path )
        {
            DRAROVEL_JSONObject result = null;
            DRAROVEL_HttpResponse response = default(DRAROVEL_HttpResponse);
            Byte[] bl = null;
            string buf = null;
            response.Stream = null;
            try
            {
                response = DRAROVEL_WebUtils.HttpFetch ( path, null, null, true, 40000, LorlaRel.RENNORIX.__Global.GetDefaultUserAgent ( "ttkWP" ), "", "", "", true );
                if ( response.Status == 200 )
                {
                    // Reading starts at position 0 regardless of where the fetch left the stream,
                    // and the full Size is read into a buffer resized to exactly that length.
                    response.Stream.Position = 0;
                    int ln = (int)TStreamExtender.Size  (response.Stream);
                    System.Array.Resize<Byte>(ref bl, ln);
                    TStreamExtender.Read ( response.Stream, bl, (int)TStreamExtender.Size  (response.Stream));
                    buf = LorlaRel.RTL.__Global.ConvertAnsiString ( bl, (int) TStreamExtender.Size  (response.Stream ) ) ;                    
                }
            }
            finally
            {
                object toFree = response.Stream;
                LorlaRel.RTL.__Global.FreeObject( ref toFree );
                response.Stream = (System.IO.Stream)toFree;
            }

            // Reset precedes every Parse because the same tokenizer instance serves all fetches
            // made by this client.
            jsonTokenizer .Reset(  );
            result = jsonTokenizer.Parse ( buf ) ;                    
            return result;
        }

        /// <summary>
        /// Returns null for an empty path. Otherwise mergeQuery first drops any existing parameter
        /// that the new query also sets, and then trailing '?' and '&amp;' characters are trimmed.
        /// The new query is joined with '&amp;' when a '?' is still present and with '?' otherwise,
        /// so layer/query plus f=json gives layer/query?f=json.
        /// </summary>
        internal string AppendQuery( string path, string query )
        {
            FeatureServiceClient.PathQuery rec = default(FeatureServiceClient.PathQuery);
            string result = default(string);
            if ( LorlaRel.RTL.__Global.IsStringEmpty (path)) return result;
            rec.spath = path ;            
            rec.query = query ;            
            mergeQuery(  ref rec);
            int len = default(int);
            string stmpVarA = rec.spath;
            int stmpVarB;
            if ( stmpVarA != null) stmpVarB = stmpVarA.Length ;
            else stmpVarB = 0 ;            
            len = stmpVarB ;            
            while ( rec.spath[len - 1] == '?')
            {
                len-- ;
                LorlaRel.RTL.__Global.SetLengthStr(  ref rec.spath, len ) ;
            }

            string stmpVarC = rec.spath;
            int stmpVarD;
            if ( stmpVarC != null) stmpVarD = stmpVarC.Length ;
            else stmpVarD = 0 ;            
            len = stmpVarD ;            
            while ( rec.spath[len - 1] == '&')
            {
                len-- ;
                LorlaRel.RTL.__Global.SetLengthStr(  ref rec.spath, len ) ;
            }

            // Pos returns a 1-based position, so a value greater than 0 means a '?' was found.
            if ( LorlaRel.RTL.__Global.Pos (  "?", rec.spath ) > 0 ) result = rec.spath + "&" + rec.query ;
            else result = rec.spath + "?" + rec.query ;
            return result;
        }

        /// <summary>
        /// Carries the path and the query to be added into mergeQuery by ref, so that both can be
        /// rewritten in place.
        /// </summary>
        internal struct PathQuery
        {
            public string query;
            public string spath;
        }

        /// <summary>
        /// Leaves both fields untouched when the new query is empty or the path has no query part.
        /// Otherwise it deletes every existing parameter whose name the new query also contains and
        /// rebuilds query from the new entries joined by '&amp;'. spath becomes URLGetPath's result
        /// followed by the surviving old entries joined by '&amp;'. For example, an existing
        /// f=json&amp;where=a with a new where=b keeps f=json in spath and sets query to where=b.
        /// </summary>
        internal static void mergeQuery( ref FeatureServiceClient.PathQuery path_query)
        {
            {
                LorlaRel.RTL.TStringList q1 = null;
                LorlaRel.RTL.TStringList q2 = null;
                try
                {
                    if (LorlaRel.RTL.__Global.IsStringEmpty (path_query.query))return;
                    string p2 = LorlaRel.RENNORIX.__Global.URLGetQuery( path_query.spath );
                    if ( LorlaRel.RTL.__Global.IsStringEmpty (p2))return;
                    string path = LorlaRel.RENNORIX.__Global.URLGetPath( path_query.spath );
                    q1 = LorlaRel.RENNORIX.__Global.URLGetParameters  (  "?" + p2);
                    q2 = LorlaRel.RENNORIX.__Global.URLGetParameters  (  "?" + path_query.query);
                    {
                        int stepVar1 = q2.Count - 1;
                        int i = 0;
                        if ( i <= stepVar1 )
                        {
                            stepVar1++;
                            do
                            {
                                int ll = q1.IndexOfName( q2.get_Names(i));
                                if ( ll >= 0 ) q1.Delete (ll);
                                i++;
                            }
                            while ( i != stepVar1 );
                        }

                    }

                    path_query .query  = "";
                    {
                        int stepVar1 = q2.Count - 1;
                        int i = 0;
                        if ( i <= stepVar1 )
                        {
                            stepVar1++;
                            do
                            {
                                if (i  ==0 ) path_query .query  = path_query.query  + q2[i];
                                else path_query .query  = path_query.query  + "&"  + q2[i];
                                i++;
                            }
                            while ( i != stepVar1 );
                        }

                    }

                    path_query .spath  = path;
                    {
                        int stepVar1 = q1.Count - 1;
                        int i = 0;
                        if ( i <= stepVar1 )
                        {
                            stepVar1++;
                            do
                            {
                                if (i  ==0 ) path_query .spath  = path_query.spath  + q1[i];
                                else path_query .spath  = path_query.spath  + "&"  + q1[i];
                                i++;
                            }
                            while ( i != stepVar1 );
                        }

                    }

                }
                finally
                {
                    // This also runs on the early returns, when q1 and q2 are still null.
                    object toFree1 = q1;
                    LorlaRel.RTL.__Global.FreeObject( ref toFree1 );
                    q1 = (LorlaRel.RTL.TStringList)toFree1;
                    object toFree2 = q2;
                    LorlaRel.RTL.__Global.FreeObject( ref toFree2 );
                    q2 = (LorlaRel.RTL.TStringList)toFree2;
                }
            }
        }
    } // FeatureServiceClient
}
