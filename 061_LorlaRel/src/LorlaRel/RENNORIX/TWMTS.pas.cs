/*
 * Loads a WMTS capabilities document into xDoc, either fetched over HTTP or taken from a caller's
 * stream, and hands its root element to a TWMTS_Capabilities reader. Read clears sError, loads the
 * XML, then calls parseCapabilities. parseCapabilities chooses what to do by the root's name: a
 * Capabilities root is read into FCapabilities, and an exception report root puts the server's
 * message into sError. Connection settings are plain fields and must be set through their
 * properties before Read is called. ActiveLayer and ActiveMatrixSet are only stored for callers.
 */
using System;
using System.IO;

using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{

    /// <summary>
    /// Represent WMTS object.
    /// </summary>
    internal class TWMTS
    {
        /// <summary>
        /// Parsed XML shared by Read and parseCapabilities; it is created once and reused on every
        /// Read call.
        /// </summary>
        internal IXMLDocument xDoc;
        /// <summary>
        /// Created once in the constructor and never replaced, so a second Read appends its layers
        /// and matrix sets to the lists the first Read filled.
        /// </summary>
        internal TWMTS_Capabilities FCapabilities;

        internal String sUserAgent;
        internal String sReferer;
        internal String sUserName;
        internal String sUserPass;
        internal String sProxyUrl;
        internal int iTimeOut;
        /// <summary>
        /// Empty after a successful Read; otherwise holds either the HTTP headers and status or the
        /// server's exception text.
        /// </summary>
        internal String sError;

        /// <summary>
        /// Chosen by callers; nothing in this class sets or checks it.
        /// </summary>
        internal TWMTS_Layer FActiveLayer;
        internal TWMTS_TileMatrixSet FActiveMatrixSet;

        internal void parseCapabilities()
        {
            IXMLNode documentNode;
            documentNode = xDoc.DocumentElement;

            // A document with no root element leaves FCapabilities untouched and sError empty.
            if (documentNode == null) return;
            // Any other root name is ignored, so Error stays empty even though nothing was read.
            if (documentNode.NodeName == "Capabilities")
                // OK
                FCapabilities.Read(documentNode);
            else if (documentNode.NodeName == "ExceptionReport" ||
                documentNode.NodeName == "ServiceExceptionReport")
                // not OK
                sError = LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), new object[] { documentNode.ChildNodes["Exception"].ChildNodes["ExceptionText"].Text });

        }       

        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS()
        {
            xDoc = new DRAROVEL_XMLDocument();
            xDoc.ParseOptions = 4;
            FCapabilities = new TWMTS_Capabilities();
        }

        /// <summary>
        /// Read XML from path.
        /// </summary>
        /// <param name="_path">
        /// path to a GetCapabilities request
        /// </param>
        /// <param name="_xml">
        /// XML to parse
        /// </param>
        public void Read( String _path , Stream _xml = null )
        {

            // Reset first so Error reports only this call; a status failure returns before
            // parseCapabilities, so capabilities from earlier calls stay in place.
            sError = "";
            if ( _xml == null )
            {
                // This pre-made response has a null Stream, so the finally block still works when
                // HttpFetch throws before res is reassigned.
                DRAROVEL_HttpResponse res = new DRAROVEL_HttpResponse();
                res.Stream = null;
                try
                {
                    // The proxy prefix is joined to the path with no separator, so any slash or
                    // query part the proxy expects must already end ProxyUrl.
                    res = DRAROVEL_WebUtils.HttpFetch(sProxyUrl + _path, null, null, true, 40000, 
                        sUserAgent, sReferer, sUserName, sUserPass);
                    if ( res.Status == 200 )
                        xDoc.LoadFromStream(res.Stream, TXMLEncodingType.xetUnknown);
                    else
                    {
                        // For a non-200 reply the error text is the headers followed by the status
                        // in brackets, for example the headers then " (404)", and nothing is
                        // parsed.
                        sError = LorlaRel.RTL.__Global.Format("%s (%d)", new object[] { res.Headers, res.Status });
                        return;
                    }
                }
                finally
                {
                    // Disposes the response stream on every exit, including the early return and a
                    // failing LoadFromStream.
                    if ( res.Stream != null )
                        res.Stream.Dispose();
                }
            }
            else
            {
                // A caller-supplied stream is loaded as it is and is not disposed here; the caller
                // keeps ownership.
                xDoc.LoadFromStream(_xml, TXMLEncodingType.xetUnknown);
            }

            // Runs for both sources, but is never reached when the HTTP status was not 200.
            parseCapabilities();
        }
        /// <summary>
        /// User-Agent string.
        /// </summary>
        public String UserAgent
        {
            get
            {
                return sUserAgent;
            }
            set
            {
                sUserAgent = value;
            }
        }
        /// <summary>
        /// Referer string.
        /// </summary>
        public String Referer
        {
            get
            {
                return sReferer;
            }
            set
            {
                sReferer = value;
            }
        }
        /// <summary>
        /// Basic Authentication.
        /// </summary>
        public String UserName
        {
            get
            {
                return sUserName;
            }
            set
            {
                sUserName = value;
            }
        }
        /// <summary>
        /// Basic Authentication.
        /// </summary>
        public String UserPass
        {
            get
            {
                return sUserPass;
            }
            set
            {
                sUserPass = value;
            }
        }
        /// <summary>
        /// Proxy URL.
        /// </summary>
        public String ProxyUrl
        {
            get
            {
                return sProxyUrl;
            }
            set
            {
                sProxyUrl = value;
            }
        }
        /// <summary>
        /// Time-Out
        /// </summary>
        public int TimeOut
        {
            get
            {
                return iTimeOut;
            }
            set
            {
                iTimeOut = value;
            }
        }
        /// <summary>
        /// Server error
        /// </summary>
        public String Error
        {
            get
            {
                // Set only by Read and parseCapabilities; the property has no setter.
                return sError;
            }
        }
        /// <summary>
        /// Capabilities
        /// </summary>
        public TWMTS_Capabilities Capabilities
        {
            get
            {
                return FCapabilities;
            }
        }
        public TWMTS_Layer ActiveLayer
        {
            get
            {
                return FActiveLayer;
            }
            set
            {
                FActiveLayer = value;
            }
        }
        public TWMTS_TileMatrixSet ActiveMatrixSet
        {
            get
            {
                return FActiveMatrixSet;
            }
            set
            {
                FActiveMatrixSet = value;
            }
        }
    }
}
