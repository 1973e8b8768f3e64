using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.XML
{
	/// <summary>
	///  Abstract class representing an XML document.
	///  
	/// </summary>
	/// <remarks>
	///  This class provides a tree representation of an XML document.
	///  For data-aware applications the class also provides a data-behavior
	///  compatibility methods so allow visual data-aware controls to access the tree as
	///  if it was a table.
	/// </remarks>
	public abstract class IXMLDocument
	{
        protected internal abstract bool fget_Active();

		protected internal abstract void fset_Active(
			  bool      _value
		); 

		/// <summary>
		///   True if the XML file or stream was loaded.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public bool Active
		{
			// Setting this to true reloads from FileName or XML, or resets the tree.
			get { return fget_Active(); }
            set { fset_Active(value); }
		}

        protected internal abstract IXMLNodeList fget_ChildNodes();

		/// <summary>
		///  Reference to the document child nodes.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public IXMLNodeList ChildNodes
		{
			get { return fget_ChildNodes(); }
		}

        protected internal abstract IXMLNode fget_DocumentElement();

        protected internal abstract void fset_DocumentElement(
            IXMLNode _value
        );

		/// <summary>
		///  Get or set the top level node of the document.
		/// </summary>
		/// <remarks>
		///  If top level node is set it replaces existing if any.
		///  If top mode is get and nod top level node exists the result i snil.
		/// </remarks>
		[global::System.Xml.Serialization.XmlIgnore]
		public IXMLNode DocumentElement
		{
			// Null when the document has no element child.
			get { return fget_DocumentElement(); }
            set { fset_DocumentElement(value); }
		}

        protected internal abstract IXMLNode fget_DocumentNode();

		/// <summary>
		///  DOM object of the top level document node.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public IXMLNode DocumentNode
		{
			get { return fget_DocumentNode(); }
		}

        protected internal abstract string fget_Encoding();

        protected internal abstract void fset_Encoding(
            string _value
        );

		/// <summary>
		///  Document encoding.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public string Encoding
		{
			get { return fget_Encoding(); }
            set { fset_Encoding(value); }
		}

        protected internal abstract string fget_FileName();

        protected internal abstract void fset_FileName(
            string _value
        );

		/// <summary>
        /// Get/set document file name.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public string FileName
		{
			get { return fget_FileName(); }
            // Setting it deactivates the document without loading the file.
            set { fset_FileName(value); }
		}

        protected internal abstract bool fget_Modified();

		/// <summary>
		///  True if the node tree has been modified
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public bool Modified
		{
			// Loading clears it; document-level changes such as AddChild set it.
			get { return fget_Modified(); }
		}

        protected internal abstract string fget_NodeIndentStr();

        protected internal abstract void fset_NodeIndentStr(
            string _value
        );

		/// <summary>
		///  Node indent string.
		/// </summary>
		/// <remarks>
		///  Used when saving the document with indents.
		/// </remarks>
		[global::System.Xml.Serialization.XmlIgnore]
		public string NodeIndentStr
		{
			get { return fget_NodeIndentStr(); }
            set { fset_NodeIndentStr(value); }
		}

        protected internal abstract int fget_Options();

        protected internal abstract void fset_Options(
            int _value
        );

		/// <summary>
		///  Read/write options
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public int Options
		{
            // Options always reads 0, and assigning it has no effect.
            get { return fget_Options(); }
            set { fset_Options(value); }
		}

        protected internal abstract int fget_ParseOptions();

        protected internal abstract void fset_ParseOptions(
            int _value
        );

		[global::System.Xml.Serialization.XmlIgnore]
		public int ParseOptions
		{
            // Bit 4 enables whitespace preservation during parsing.
            get { return fget_ParseOptions(); }
            set { fset_ParseOptions(value); }
		}

        protected internal abstract string fget_SchemaRef();

		/// <summary>
		///  Document schema reference.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public string SchemaRef
		{
			// Always an empty string.
			get { return fget_SchemaRef(); }
		}

        protected internal abstract string fget_StandAlone();

        protected internal abstract void fset_StandAlone(
            string _value
        );

		/// <summary>
		///  Document stand-alone flag.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public string StandAlone
		{
			get { return fget_StandAlone(); }
            set { fset_StandAlone(value); }
		}

        protected internal abstract string fget_Version();

        protected internal abstract void fset_Version(
            string _value
        );

		/// <summary>
		///  Document version.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public string Version
		{
            get { return fget_Version(); }
            set { fset_Version(value); }
		}

        protected internal abstract TStrings fget_XML();

        protected internal abstract void fset_XML(
            TStrings _value
        );

		/// <summary>
		///   content of the document
		/// </summary>
		/// <remarks>
		///   If set to XML content and Active is True loading XML
		///   document content as node tree is performed. If value is assigned
		///   XML content is removed and Active is set to False.
		/// </remarks>
		[global::System.Xml.Serialization.XmlIgnore]
		public TStrings XML
		{
			// When active, each read rebuilds the list from the tree. Assigning stores the list
			// and deactivates the document until Active is set again.
			get { return fget_XML(); }
            set { fset_XML(value); }
		}

		/// <summary>
		///  Create a new child node and add it to the child nodes collection.
		/// </summary>
		/// <param name="_name">
		///   node name.
		/// </param>
		/// <returns>
		///  new node.
		/// </returns>
		/// <remarks>
		///   Node is always of type ntElement. Local name and name are the same
		///   and namespace URI is empty string.
		/// </remarks>
		public abstract IXMLNode AddChild(
			  string    _name
		);


		/// <summary>
		///  Create a new child node and add it to the child nodes collection.
		/// </summary>
		/// <param name="_name">
		///   node name.
		/// </param>
		/// <param name="_uri">
		///   namespace URI.
		/// </param>
		/// <returns>
		///  new node.
		/// </returns>
		/// <remarks>
		///   Node is always of type ntElement.
		/// </remarks>
		public abstract IXMLNode AddChild(
			  string    _name,
			  string    _uri
		);

		/// <summary>
		///  Create a child element as a descendant of this document.
		/// </summary>
		/// <param name="_name">
		///   Node name.
		/// </param>
		/// <param name="_uri">
		///   Namespace URI
		/// </param>
		/// <returns>
		///  Unattached node.
		/// </returns>
		public abstract IXMLNode CreateElement(
			  string    _name,
			  string    _uri
		);

		/// <summary>
		///  Create a new node as a descendant of this document
		/// </summary>
		/// <param name="_name">
		///   node name
		/// </param>
		/// <param name="_type">
		///   node type
		/// </param>
		/// <param name="_data">
		///   when type is ntElement it is a namespace URI for other it is a node value
		/// </param>
		/// <remarks>
		///   Remember that names are case sensitive.
		///   ntAttribute type nodes should be attachet to the owner ntElement node
		///   at Proerties level. They will not be returned by AttributeNodes. Attribute node
		///   values must always be of string type.
		/// </remarks>
		public abstract IXMLNode CreateNode(
			  string    _name,
			  TNodeType _type = TNodeType.ntElement,
			  string    _data = "" );

		/// <summary>
		///   Provide a prefix for a namespace
		/// </summary>
		/// <param name="_node">
		///   context node
		/// </param>
		/// <returns>
		///   namespace prefix
		/// </returns>
		public abstract string GeneratePrefix(
			  IXMLNode  _node
		);

		/// <summary>
		///  True if the node tree contains any nodes.
		/// </summary>
		public abstract bool IsEmptyDoc(
		);

		/// <summary>
		///  Load node tree from an external XML file.
		/// </summary>
        /// <param name="_path">
        ///  path to XML file
        /// </param>
		public abstract void LoadFromFile(
			  string    _path
		);

		/// <summary>
		///  Load node tree from an input stream.
		/// </summary>
        /// <param name="_strm">
        ///  input stream
        /// </param>
        /// <param name="_enct">
        ///  encoding
        /// </param>
		public abstract void LoadFromStream(
			  System.IO.Stream _strm,
			  TXMLEncodingType _enct
		);

		/// <summary>
        /// Load node tree from an XML.
		/// </summary>
        /// <param name="_xml">
        ///  XML content
        /// </param>
		public abstract void LoadFromXML(
			  string    _xml
		);

		/// <summary>
		///  Reload XML tree from a last updated external file.
		/// </summary>
		public abstract void Refresh(
		);

		/// <summary>
		///  Update FXML.
		/// </summary>
		public abstract void Resync(
		);

		/// <summary>
		///  Save XML tree to an XML file.
		/// </summary>
        /// <param name="_path">
        ///  path to XML file
        /// </param>
		public abstract void SaveToFile(
			  string    _path
		);

		/// <summary>
		///  Save tree to an output stream.
		/// </summary>
        /// <param name="_strm">
        ///  output stream
        /// </param>
		public abstract void SaveToStream(
			System.IO.Stream _strm
		);

		/// <summary>
        /// Save node tree to XML.
		/// </summary>
        /// <param name="_xml">
        ///  XML content
        /// </param>
		public abstract void SaveToXML(
			  ref string _xml
		);
    }
}
