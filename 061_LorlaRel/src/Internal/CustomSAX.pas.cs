/*
 * Two SAX helpers for the LorlaRel.XML parser. SaxLocator answers position queries by reading the
 * MXuZ and SXuA fields of whatever DRAROVEL_SAXContentHandler is stored in its Handler field, and
 * it reports empty public and system identifiers. XmlEncodingDetector is a content handler that
 * starts with CodePage 65001. It replaces that value with a code page number chosen from the
 * encoding name in the XML declaration. Each callback it overrides sets bBreak, so the
 * declaration, the first start tag and any error all leave that flag set.
 */
namespace Internal {
    /// <summary>
    /// The property getters and the out-parameter Get methods return the same values, so both call
    /// styles agree.
    /// </summary>
    internal class SaxLocator : LorlaRel.XML.ISAXLocator_
    {
        protected internal override int fget_ColumnNumber()
        {
            int result ;
            // Handler has no initializer in this class, so until something assigns it, both column
            // and line report -1.
            if( Handler != null )
              result = Handler.MXuZ ;
            else
              result = -1 ;
            
            return result ;
        }
        
        protected internal override int fget_LineNumber()
        {
            int result ;
            if( Handler != null )
              result = Handler.SXuA ;
            else
              result = -1 ;
            
            return result ;
        }
        
        protected internal override string fget_PublicId()
        {
            // Public and system identifiers are always empty strings here, whether read as a
            // property or through GetPublicId and GetSystemId.
            string result = "" ;
            return result ;
        }
        
        protected internal override string fget_SystemId()
        {
            string result = "" ;
            return result ;
        }
        
        internal LorlaRel.XML.DRAROVEL_SAXContentHandler Handler ;
        
        public override void GetColumnNumber( out int column )
        {
            if( Handler != null )
              column = Handler.MXuZ ;
            else
              column = -1 ;
        }
        
        public override void GetLineNumber( out int line )
        {
            if( Handler != null )
              line = Handler.SXuA ;
            else
              line = -1 ;
        }
        
        public override void GetPublicId( out string publicId )
        {
            publicId = "" ;
        }
        
        public override void GetSystemId( out string systemId )
        {
            systemId = "" ;
        }
    }

    internal class XmlEncodingDetector : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
        public XmlEncodingDetector()
        {
          this.bEncoding = false ;
          this.bReadLineOnly = true ;
          // 65001 is also what _XMLDecl assigns for "UTF-8". If _XMLDecl is never called, or gets
          // a name that is not in its list, CodePage keeps this value.
          this.CodePage = 65001 ;
        }
        
        public int CodePage ;
        
        public override void StartElement( string uri, string lName, string qName, LorlaRel.XML.IVBSAXAttributes attributes )
        {
          // A start tag sets bBreak even when no declaration was seen, and CodePage is left at
          // whatever value it already has.
          this.bBreak = true ;
        }
        
        public override void _XMLDecl( string version, string encoding, string standAlone )
        {
          // Each name is compared with the encoding argument through CompareText in turn, and the
          // first comparison returning 0 picks the code page. "UTF-16" and "ISO-10646-UCS-2" both
          // give 1200. Example: encoding "ISO-8859-5" fails the first nine tests and sets 28595.
          if( LorlaRel.RTL.__Global.CompareText( encoding, "UTF-8" ) == 0 )
            this.CodePage = 65001 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "UTF-16" ) == 0 )
                 this.CodePage = 1200 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-10646-UCS-2" ) == 0 )
                 this.CodePage = 1200 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-10646-UCS-4" ) == 0 )
                 this.CodePage = 12000 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-1" ) == 0 )
                 this.CodePage = 28591 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "Windows-1252" ) == 0 )
                 this.CodePage = 1252 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-2" ) == 0 )
                 this.CodePage = 28592 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-3" ) == 0 )
                 this.CodePage = 28593 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-4" ) == 0 )
                 this.CodePage = 28594 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-5" ) == 0 )
                 this.CodePage = 28595 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-6" ) == 0 )
                 this.CodePage = 28596 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-7" ) == 0 )
                 this.CodePage = 28597 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-8" ) == 0 )
                 this.CodePage = 28598 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-8859-9" ) == 0 )
                 this.CodePage = 28599 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "ISO-2022-JP" ) == 0 )
                 this.CodePage = 50220 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "SHIFT_JIS" ) == 0 )
                 this.CodePage = 932 ;
          else if( LorlaRel.RTL.__Global.CompareText( encoding, "EUC-JP" ) == 0 )
                 this.CodePage = 20932 ;
          
          // bBreak is set after the lookup whether or not a name matched.
          this.bBreak = true ;
        }
        
        /// <summary>
        /// Errors and fatal errors set bBreak as well and leave CodePage untouched.
        /// </summary>
        public override void Error( LorlaRel.XML.ISAXLocator_ locator, string message, int code )
        {
          this.bBreak = true ;
        }
        
        public override void FatalError( LorlaRel.XML.ISAXLocator_ locator, string message, int code )
        {
          this.bBreak = true ;
        }
    }
}
