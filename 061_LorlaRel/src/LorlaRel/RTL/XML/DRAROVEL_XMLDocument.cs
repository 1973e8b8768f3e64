/*
 * Holds an XML document in memory as a tree of DRAROVEL_XMLNode objects under a "#document" root
 * kept in currentNode, and moves it in and out through SAX. Loading creates a
 * DRAROVEL_SAXReaderXML, a content handler that resets the document on StartDocument and then
 * builds the tree by moving its own parent pointer down on each StartElement and back up on each
 * EndElement. Saving walks the tree recursively in InternalSaveToStream and feeds each node to a
 * DRAROVEL_SAXWriter; SaveToXML reads that output back into a string. The fActive, filename and
 * fXML fields record whether the tree is current or a file path or string list is waiting to be
 * loaded when Active becomes true. TStringHashtable is a plain list of name/address pairs searched
 * front to back.
 */
using System;




using System.IO;

using LorlaRel.RTL;
using LorlaRel.RTL.XML;
using Internal;
namespace LorlaRel.RTL.XML
{
	///<summary>
	///   W3C compatible XML document, which includes the structure of XML.
	///</summary>	
	public class DRAROVEL_XMLDocument : IXMLDocument
	{	internal Int32 prefixCounter = 1;
		/// <summary>
		/// Root of the tree; it does not move while loading, because the SAX reader tracks its own
		/// parent. CheckRoot nulls it, so a new root must be assigned straight after.
		/// </summary>
		internal DRAROVEL_XMLNode currentNode;
		/// <summary>
		/// False after FileName or XML is assigned, meaning that source is pending and is loaded
		/// when Active is set to true.
		/// </summary>
		internal Boolean fActive = true;
		internal Boolean fModified = false;
		internal String fVersion = "1.0" ;
		internal String fEncoding = "UTF-8" ;
		internal String fStandAlone = "yes" ;
		internal String filename = "" ;
		internal String NodeIndentStr_ = "  " ;
		internal TStrings fXML;
		internal Int32 ParseOptions_ = 0;
		public DRAROVEL_XMLDocument()
		{
			 // Every document starts with an empty root, marked active and unmodified.
			 currentNode = new DRAROVEL_XMLNode( this, null, "",
											   "#document", "#document",
											  TNodeType.ntDocument, "") ;
			XMLisSaved();
		}
		
		///<summary>
		///   Enables SaveCompact for this document
		///</summary>
		public Boolean SaveCompact { get; set; } = false;
		
		internal void XMLChanged()
		{
			// In this class only AddChild and the DocumentElement setter mark the document
			// modified; CreateElement and CreateNode do not.
			fModified = true;
		}
		
		internal void CheckRoot()
		{
			// Drops the root reference only; callers must assign a new root at once or later
			// member access fails on null.
			currentNode = null;
		}
		
		///<summary>
		///   Try unload XML file, clear memory, timestamp etc. if possible.
		///</summary>
		public void Reset()
		{
			// Whether or not this branch runs, the root is replaced next, so the whole previous
			// tree is discarded.
			if ( !IsEmptyDoc() )
				CheckRoot() ;
			currentNode = new DRAROVEL_XMLNode( this, null, "",
											   "#document", "#document",
											  TNodeType.ntDocument, "") ;
			XMLisSaved();
		}
		
		internal void XMLisSaved()
		{
			fActive = true ;
			fModified = false ;
		}
		
		internal void LoadString()
		{
			// Writes the pending string list into memory and parses it as if it were a file.
			MemoryStream input = new MemoryStream();
			try {
				fXML.SaveToStream(input);
				// Rewind to the start; after SaveToStream the position is at the end and the
				// reader would find no input.
				input.Seek( 0, SeekOrigin.Begin);
				LoadFromStream(input, TXMLEncodingType.xetUnknown);
			}
			finally
			{
			}
			// Cleared so Refresh does nothing for a document that came from a string list.
			filename = "" ;
		}
		
		///<inheritdoc/>
		protected internal override Boolean fget_Active()
		{
			return fActive;
		}
		
		///<inheritdoc/>
		protected internal override void fset_Active(Boolean _value)
		{
			// Activating loads from the first available source: the file name, else the pending
			// string list, else a fresh empty document. Deactivating only clears the flag and
			// keeps the tree.
			if( _value )
			{
				if ( !String.IsNullOrEmpty( filename ) )
				 LoadFromFile(filename)  ;
			else
				if ( fXML != null )
				 LoadString()  ;
			   else
				 Reset()  ;
			}
			fActive = _value;
		}
		
		///<inheritdoc/>
		protected internal override IXMLNodeList fget_ChildNodes()
		{
			return  currentNode.ChildNodes ;
		}
		
		///<inheritdoc/>
		protected internal override IXMLNode fget_DocumentElement()
		{	IXMLNode result = null;
			// Returns the first child of the root whose type is ntElement; a root with only
			// comments or processing instructions gives null.
			for( int ij = 0, ijLen = currentNode.ChildNodes.Count-1 ; ij <= ijLen; ij ++)
			if ( currentNode.ChildNodes[ij].NodeType == TNodeType.ntElement )
			{
				  result = currentNode.ChildNodes[ij] ;
				  break ;
			}
			return result;
		}
		
		///<inheritdoc/>
		protected internal override void fset_DocumentElement( IXMLNode _node)
		{
			currentNode.ChildNodes.ReplaceNode( DocumentElement, _node ) ;
			XMLChanged();
		}
		
		///<inheritdoc/>
		protected internal override IXMLNode fget_DocumentNode()
		{
			return currentNode;
		}
		
		///<inheritdoc/>
		protected internal override String fget_Encoding()
		{
			return fEncoding;
		}
		
		///<inheritdoc/>
		protected internal override void fset_Encoding(String _value)
		{
			fEncoding = _value;
		}
		
		///<inheritdoc/>
		protected internal override String fget_FileName()
		{
			return filename;
		}
		
		///<inheritdoc/>
		protected internal override void fset_FileName(String _path)
		{
			filename = _path;
			// Does not load; it only marks the document inactive so the next Active = true reads
			// this path.
			fActive = false ;
		}
		
		///<inheritdoc/>
		protected internal override Boolean fget_Modified()
		{
			return fModified;
		}
		
		///<inheritdoc/>
		protected internal override String fget_NodeIndentStr()
		{
			return NodeIndentStr_;
		}
		
		///<inheritdoc/>
		protected internal override void fset_NodeIndentStr(String _value)
		{
			NodeIndentStr_ = _value;
		}
		
		///<inheritdoc/>
		protected internal override Int32 fget_Options()
		{	
			// Options are not stored: the getter returns 0 and the setter below ignores its value.
			return 0 ;
		}
		
		///<inheritdoc/>
		protected internal override void fset_Options(Int32 _value)
		{
		}
		
		///<inheritdoc/>
		protected internal override Int32 fget_ParseOptions()
		{
			return ParseOptions_;
		}
		
		///<inheritdoc/>
		protected internal override void fset_ParseOptions(Int32 _value)
		{
			ParseOptions_ = _value;
		}
		
		///<inheritdoc/>
		protected internal override String fget_SchemaRef()
		{
			return "";
		}
		
		///<inheritdoc/>
		protected internal override String fget_StandAlone()
		{
			return fStandAlone;
		}
		
		///<inheritdoc/>
		protected internal override void fset_StandAlone(String _value)
		{
			fStandAlone = _value;
		}
		
		///<inheritdoc/>
		protected internal override String fget_Version()
		{
			return fVersion;
		}
		
		///<inheritdoc/>
		protected internal override void fset_Version(String _value)
		{
			fVersion = _value;
		}
		
		///<inheritdoc/>
		protected internal override TStrings fget_XML()
		{	
			// While active, the list is rebuilt from the root's XML on every call and replaces
			// fXML; while inactive the pending list is returned as assigned, or null if none.
			if ( fActive )
			{
				fXML = new TStringList() ;
				fXML.Text = currentNode.XML ;
				return fXML;
			}
			else if ( fXML != null )
				return fXML;
			else
				return null ;
		}
		
		///<inheritdoc/>
		protected internal override void fset_XML(TStrings _xml)
		{
			fXML = _xml;
			// Clearing filename makes this list win over an older path when Active is next set to
			// true.
			filename = "" ;
			fActive = false;
		}
		
		///<inheritdoc/>
		public override IXMLNode AddChild( String _name)
		{
			// The new element has no namespace and uses _name as both local and node name; it is
			// appended under the root and fetched back by the index Add returns.
			DRAROVEL_XMLNode node = new DRAROVEL_XMLNode( this,currentNode, "", _name,  _name,
													TNodeType.ntElement,"" );
			int i = currentNode.ChildNodes.Add( node ) ;
			IXMLNode result = currentNode.ChildNodes[i] ;
			XMLChanged();
			return result;
		}
		
		///<inheritdoc/>
		public override IXMLNode AddChild( String _name,  String _uri)
		{
			String _prefix ;
			String _name_ ;
			// Splits _name into two parts; the prefix part is discarded, the second part becomes
			// the local name and the full _name stays as the node name.
			__Global.xml_colon_separate( _name,
										 out _prefix,
										 out _name_);
			DRAROVEL_XMLNode node = new DRAROVEL_XMLNode( this, currentNode, _uri, _name_,
															   _name, TNodeType.ntElement,"");
			int i = currentNode.ChildNodes.Add( node);
			IXMLNode result = currentNode.ChildNodes[ i];
			XMLChanged();
			return result;
		}
		
		///<inheritdoc/>
		public override IXMLNode CreateElement( String _name, String _uri)
		{	
			String _prefix ;
			String _name_ ;
			__Global.xml_colon_separate( _name,
										 out _prefix,
										 out _name_);
			// The element gets no parent and is not added anywhere; the caller must insert it.
			DRAROVEL_XMLNode node = new DRAROVEL_XMLNode( this, null, _uri, _name_,
															   _name, TNodeType.ntElement,"");
			IXMLNode result = node;
			return result;
		}
		
		///<inheritdoc/>
		public override IXMLNode CreateNode( String _name, TNodeType _type = TNodeType.ntElement, String _data = "" )
		{	
			DRAROVEL_XMLNode node = null ;
			
			// For elements and attributes _data is the namespace URI; for text, CDATA and comments
			// _name is the content; for processing instructions _name is the target and _data the
			// content. Any other type leaves node null, so null is returned.
			switch ( _type )
			{
				case TNodeType.ntElement :
				case TNodeType.ntAttribute :
				{
					String _prefix ;
					String _name_ ;
					__Global.xml_colon_separate( _name,
												 out _prefix,
												 out _name_);
					node = new DRAROVEL_XMLNode( this,null, _data, _name_,
												_name, _type,"");
					break ;
				}
				
		 		case TNodeType.ntText :
				{
					node = new DRAROVEL_XMLNode(this,null,
												   "", "#text","#text",
												   _type, _name) ;
					break ;
				}
				
				case TNodeType.ntCData :
				{
					node = new DRAROVEL_XMLNode(this,null,
												"", "#cdata-section","#cdata-section",  
													_type,_name) ;
					break;
				}
					
				case TNodeType.ntComment :
				{
					node = new DRAROVEL_XMLNode(this,null,
												"", "#comment","#comment",
												  _type, _name) ;
					break ;
				}
				
				case TNodeType.ntProcessingInstr :
				{
					node = new DRAROVEL_XMLNode(this,null, "",
												_name, _name,
												  _type,_data) ;
					break ;
				}
			}
		IXMLNode result = node;
		return result;
		}
		
		///<inheritdoc/>
		public override String GeneratePrefix( IXMLNode _node)
		{	String result ;
			// Tries ns1, ns2, ... until the root finds no namespace URI for the candidate. For
			// example, with the counter at 1 and ns1 already bound, ns1 is skipped, "ns2" is
			// returned and the counter ends at 3. _node is not used.
			do {
				result = "ns" + LorlaRel.RTL.__Global.IntToStr(prefixCounter) ;
				prefixCounter ++ ;
			}while ( !String.IsNullOrEmpty( currentNode.FindNamespaceURI( result) ) );
			return result;
		}
		
		///<inheritdoc/>
		public override Boolean IsEmptyDoc()
		{
			// True only when a document element exists and has no children; a document with no
			// element at all gives false.
			return (   DocumentElement != null &&   
					   ( DocumentElement.ChildNodes.Count <= 0 )
				  ) ;
		}
		
		///<inheritdoc/>
		public override void LoadFromFile( String _path)
		{	
			// The reader's StartDocument resets this document. On a fatal error it resets and
			// throws, so the lines after the load are skipped and filename keeps its old value.
			DRAROVEL_SAXReaderXML saxreader = new DRAROVEL_SAXReaderXML( this)  ;
			try {
				saxreader.LoadFromFile( _path);
				XMLisSaved();
				// sets also FileName
				filename = _path;
			}
			finally
			{
			}
		}
		
		///<inheritdoc/>
		public override void LoadFromStream( Stream _strm, TXMLEncodingType _enct = TXMLEncodingType.xetUnknown)
		{	DRAROVEL_SAXReaderXML saxreader = new DRAROVEL_SAXReaderXML( this)  ;
			try {
				// Parsing starts from the stream's current position, not from its beginning.
				saxreader.LoadFromStream( _strm);
				XMLisSaved();
			}
			finally
			{
			}
				
			filename = "" ;
		}
		
		///<inheritdoc/>
		public override void LoadFromXML( String _xml)
		{	
			MemoryStream input = new MemoryStream();
			try {
				StreamWriter temp =  new StreamWriter( input);
				try {
					// StreamWriter buffers its output; the Flush in finally pushes the text into
					// the memory stream before it is rewound and read.
					temp.Write( _xml);
				}
				finally
				{
				 temp.Flush();
				}
				input.Seek( 0, SeekOrigin.Begin);
				DRAROVEL_SAXReaderXML saxreader = new DRAROVEL_SAXReaderXML( this)  ;
				try {
					saxreader.LoadFromStream( input);
					XMLisSaved();
				}
				finally
				{
				}
			}
			finally
			{
			}
			filename = "" ;
		}
		
		///<inheritdoc/>
		public override void Refresh()
		{
			// Only file-backed documents reload; loads from a string or stream leave filename
			// empty, so this returns without change.
			if ( String.IsNullOrEmpty( filename ) )
			return  ;
		LoadFromFile( filename) ;
		}
		
		///<inheritdoc/>
		public override void Resync()
		{
		}
		
		///<inheritdoc/>
		public override void SaveToFile( String _path)
		{
			// FileMode.Create truncates an existing file before writing.
			using ( FileStream dest = new FileStream( _path, FileMode.Create, FileAccess.Write))
			{ SaveToStream( dest) ; }
		}
		
		///<inheritdoc/>
		public override void SaveToStream( Stream _strm)
		{
			// Writer and document travel together in one saxDocRec passed by ref through the
			// recursion; compact mode and indent are set before the walk starts at the root.
			saxDocRec loc;
			loc.ld = this;
			loc.sax = new DRAROVEL_SAXWriter( _strm);
			try 
			{
				loc.sax.SaveCompact = this.SaveCompact;
				loc.sax.IndentString = NodeIndentStr;
				InternalSaveToStream( ref loc, DocumentNode);
				loc.sax.EndDocument();
			}
			finally
			{
			}
		}

		/// <summary>
		/// Depth-first, pre-order walk. An element emits StartElement with its attributes, then its
		/// children, then EndElement. The document node emits the XML declaration from the
		/// document's Version, Encoding and StandAlone, then its children. Types with no case here,
		/// such as ntAttribute, write nothing.
		/// </summary>
		internal static void InternalSaveToStream(
			 ref saxDocRec loc,
			 IXMLNode nodeRec
			 )
		{	DRAROVEL_SAXAttributes attrs;
			IXMLNode attrNode;
			String attrStr;
			String dataStr;
			switch ( nodeRec.NodeType )
			{
				case TNodeType.ntElement :
				{
				attrs = new DRAROVEL_SAXAttributes() ;
				try
				{
				for (int ij = 0, ijLen = nodeRec.AttributeNodes.Count-1 ; ij <= ijLen; ij ++)
				{
				attrNode = nodeRec.AttributeNodes[ij];
				attrs.AddAttribute( attrNode.NamespaceURI,
									 attrNode.LocalName,
									 attrNode.NodeName,
									"CDATA",
									attrNode.NodeValue as String
				);
				}
				loc.sax. StartElement( nodeRec.NamespaceURI,
							  nodeRec.LocalName,
							  nodeRec.NodeName,
							  attrs);
				}
				finally
				{
					// The attribute set is freed right after StartElement and before the children
					// are written, so the writer must have used it by then.
					Object __obj = attrs; LorlaRel.RTL.__Global.FreeObject( ref __obj ); attrs = (DRAROVEL_SAXAttributes)__obj;
				}							  
				for (int ij = 0, ijLen = nodeRec.ChildNodes.Count-1 ; ij <= ijLen; ij ++)
				InternalSaveToStream( ref loc, nodeRec.ChildNodes[ij]);
				loc.sax.EndElement( nodeRec.NamespaceURI, nodeRec.LocalName, nodeRec.NodeName);
				break ;
				}
				
				case TNodeType.ntText :
				{	
				// Text nodes are written from Text; the other leaf types convert NodeValue with
				// VarToString.
				dataStr = nodeRec.Text;
				loc.sax._Content( dataStr);
				break ;
				}
				
				case TNodeType.ntCData :
				{
				dataStr = LorlaRel.RTL.__Global.VarToString(nodeRec.NodeValue);
				loc.sax._CDATA( dataStr);
				break ;
				}
				
				case TNodeType.ntProcessingInstr :
				{
				attrStr = nodeRec.NodeName;
				dataStr = LorlaRel.RTL.__Global.VarToString(nodeRec.NodeValue);
				loc.sax.ProcessingInstruction( attrStr, dataStr);
				break ;
				}
				
				case TNodeType.ntComment :
				{
				dataStr = LorlaRel.RTL.__Global.VarToString(nodeRec.NodeValue);
				loc.sax._Comment( dataStr);
				break ;
				}
				
				case TNodeType.ntDocument :
				{
				loc.sax._XMLDecl( loc.ld.Version,
					  loc.ld.Encoding,
					  loc.ld.StandAlone
				);
				for (int ij = 0, ijLen = nodeRec.ChildNodes.Count-1 ; ij <= ijLen; ij ++)
				InternalSaveToStream( ref loc, nodeRec.ChildNodes[ij]);
				break ;
				}
				
				case TNodeType.ntDocType :
				{
				dataStr = LorlaRel.RTL.__Global.VarToString(nodeRec.NodeValue);
				loc.sax._DocType( dataStr);
				break ;
				}
			}
		}
		
		///<inheritdoc/>
		public override void SaveToXML( ref String _xml)
		{	
			// Serializes into memory, rewinds, reads the bytes back as a string list and takes its
			// Text; both buffers are freed in finally blocks.
			MemoryStream dest = new MemoryStream();
			try {
				SaveToStream( dest);
				dest.Position = 0 ;
				TStringList src = new TStringList();
				try {
					src.LoadFromStream( dest);
					_xml = src.Text ;
				}
				finally
				{
					Object __obj = src; LorlaRel.RTL.__Global.FreeObject( ref __obj ); src = (TStringList)__obj;
				}
			}
			finally
			{
				Object __obj = dest; LorlaRel.RTL.__Global.FreeObject( ref __obj ); dest = (MemoryStream)__obj;
			}
		}
		
		///<summary>
		///   Private project's structure.
		///</summary>
		internal  struct  saxDocRec
		{	///<summary>
			///   SAX writer.
			///</summary>
			public DRAROVEL_SAXWriter sax;
			///<summary>
			///   Reference to XML document.
			///</summary>
			public DRAROVEL_XMLDocument ld;
		}
	}
}
namespace Internal
{
	internal class TStringHashtable
	{
		/// <summary>
		/// Unordered and unindexed: Add accepts duplicates and lookups scan from the front, so the
		/// first pair added wins.
		/// </summary>
		private TList<xml_pair> list_ = new TList<xml_pair>() ;
	
	public void Add( String name, String addr)
	{ 
		xml_pair p;
		p.A = name ;  
		p.B = addr ;
		list_.Add( p) ;
	}
	
	public String Find( String name)
	{	
		String result = "" ; 
		for (int ij = 0, ijLen = list_.Count-1 ; ij <= ijLen; ij ++) 
		if ( name == list_[ij].A )
		 		{
					result = list_[ij].B;
					break;
				}
		// Returns "" when the name is absent, which cannot be told apart from a name mapped to "".
		return result;
	}
	
	///<summary>
	///   Check if address already exists.
	///</summary>
	///<param name="_addr">
	///   addres addr
	///</param>
	///<returns>
	///   True if exists
	///</returns>
	public Boolean CheckIfAddress( String _addr)
	{	
		Boolean result = false ;
		for (int ij = 0, ijLen = list_.Count-1 ; ij <= ijLen; ij ++) 
		if ( _addr == list_[ij].B )
		 		{
					result = true;
					break;
				}
		return result;
	}
}
	internal class DRAROVEL_SAXReaderXML : DRAROVEL_SAXContentHandler
	{
		private DRAROVEL_XMLDocument doc ;
		private DRAROVEL_XMLNode parent ;
		
		public DRAROVEL_SAXReaderXML( DRAROVEL_XMLDocument _doc)
		{
			doc = _doc;
			// Bit 0x4 of ParseOptions turns on whitespace preservation; it is read only here, so
			// changing ParseOptions during a load has no effect on that load.
			if ( (doc.ParseOptions & 0x4) != 0 )
			 bPreserveWhiteSpace = true ;
			else
			 bPreserveWhiteSpace = false ;
		}
		
		public override void StartDocument()
		{
			doc.Reset();
			// Insertion starts at the fresh root that Reset just created.
			parent = doc.currentNode;
		}
		
		public override void EndDocument()
		{
		}
		
		public override void StartElement(
								 String nsURI,
								 String localname,
								 String nameQName,
								 IVBSAXAttributes atts)
		{
			// The new element becomes the insertion point, so its attributes and all content up to
			// its EndElement nest inside it.
			parent = parent.AddElement( nsURI, localname, nameQName,
									    TNodeType.ntElement, "");
			for (int iA = 0, iB = atts.Length-1 ; iA <= iB; iA ++)
			{
				parent.AddAttribute( atts.GetURI(iA), 
									 atts.GetLocalName(iA),
									 atts.GetQName( iA),
									 atts.GetType(iA),
									 atts.GetValue(iA));
			}
		}
		
		public override void EndElement(
								   String nsURI,
								   String localname,
								   String nameQName)
		{
			// Steps back up one level; this relies on start and end events being balanced.
			parent = parent.ParentNode as DRAROVEL_XMLNode;
		}
		
		/// <summary>
		/// Ignored; text reaches the tree through _Content instead.
		/// </summary>
		public override void Characters(String chars)
		{
		}
		
		public override void StartPrefixMapping(
									   String prefix,
									   String nsURI)
		{
			// The namespace is declared on whatever node parent points to when the mapping event
			// arrives.
			parent.DeclareNamespace( prefix, nsURI);
		}
		
		public override void EndPrefixMapping(String prefix)
		{
		}
		
		public override void ProcessingInstruction(
									      String target,
									      String data)
		{
			// Added as a child without descending, since processing instructions hold no content
			// of their own.
			parent.AddElement( "", target, target, 
							   TNodeType.ntProcessingInstr, data);
		}
		
		public override void FatalError(
								   ISAXLocator_ locator,
								   String desc,
								   Int32 hr)
		{
			doc.Reset() ;
			// The partial tree is cleared before throwing EXMLDocError, so a failed load leaves an
			// empty document.
			throw new EXMLDocError(desc);
		}

		public override void _XMLDecl(
			String Version,
			String Encoding,
			String StandAlone)
		{
			// Copied into the document so a later save writes the same declaration values back.
			doc.Version = Version  ;    
			doc.Encoding = Encoding  ;    
			doc.StandAlone = StandAlone  ;    
		}

		public override void _DocType(String name)
		{
			parent.AddElement( "", "#doctype", "#doctype", 
								TNodeType.ntDocType, name);
		}

		public override void _Content(String Text)
		{
			// Text, comments, CDATA and the doctype become leaf children of the current parent,
			// with their content stored as the node value.
			parent.AddElement( "", "#text", "#text", 
								TNodeType.ntText, Text);
		}

		public override void _Comment(String Text)
		{
			parent.AddElement( "", "#comment", "#comment", 
								 TNodeType.ntComment, Text);
		}

		public override void _CDATA(String Text)
		{
			parent.AddElement( "", "#cdata-section", "#cdata-section", 
								TNodeType.ntCData, Text);
		}
	}
}
