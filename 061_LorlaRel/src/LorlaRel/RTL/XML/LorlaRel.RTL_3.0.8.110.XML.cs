/*
 * Declares the abstract surface of an XML document object model: a document, its nodes, ordered
 * lists of nodes, node collections that are themselves nodes, and an exception type for document
 * errors. The node, list and document classes pair protected internal abstract accessor methods,
 * named fget_ and fset_, with public properties and indexers. Those properties and indexers only
 * call the accessors, so all node, list and document behavior lives in subclasses. Callers reach
 * nodes from a document through DocumentElement, Node and ChildNodes. From a node they reach its
 * relatives through ChildNodes, AttributeNodes, ParentNode, OwnerDocument and the sibling methods.
 * No field or shared state is declared here; anything cached or counted belongs to the
 * implementations.
 */
namespace LorlaRel.RTL.XML
{
	using System ;
	using System.IO ;
	using System.Text ;
	using System.Runtime.Serialization;
	#region IXMLNode
	/// <summary>
	/// Abstract node type. A subclass supplies every accessor and operation, and the public
	/// properties below only forward to them, so overriding an fget_ or fset_ method changes what
	/// the matching property returns or stores.
	/// </summary>
	public abstract class IXMLNode
	{
		#region private

			/// <summary>
			/// Backs the Attributes indexer. The value is typed object, so the types a subclass
			/// accepts or returns on reads and writes are left to it.
			/// </summary>
			protected internal abstract object fget_Attribute  (
				string _name
			) ;

			protected internal abstract void fset_Attribute	(
				string _name,
				object _value
			) ;

			/// <summary>
			/// Return the list objects behind AttributeNodes, ChildNodes and Collection. The list
			/// types are separate abstract classes, so a node implementation must also supply
			/// matching list implementations.
			/// </summary>
			protected internal abstract IXMLNodeList fget_AttributeNodes() ;
			protected internal abstract IXMLNodeList fget_ChildNodes() ;
			protected internal abstract IXMLNodeCollection fget_Collection() ;

			/// <summary>
			/// The child key is typed object, so the key kinds accepted and the outcome for a
			/// missing key are decided by the subclass; reached through get_ChildValues and
			/// set_ChildValues.
			/// </summary>
			protected internal abstract object fget_ChildValue (
				object _iname
			) ;

			protected internal abstract void fset_ChildValue (	
				object _iname,
				object _value
			) ;

			protected internal abstract bool fget_HasChildNodes() ;
			protected internal abstract bool fget_IsTextElement() ;
			protected internal abstract string fget_LocalName() ;
			protected internal abstract string fget_NamespaceURI() ;
			protected internal abstract string fget_NodeName() ;
			protected internal abstract TNodeType fget_NodeType() ;
			protected internal abstract object fget_NodeValue() ;
			protected internal abstract IXMLDocument fget_OwnerDocument() ;
			protected internal abstract IXMLNode fget_ParentNode() ;
			protected internal abstract string fget_Prefix() ;
			protected internal abstract bool fget_ReadOnly() ;
			protected internal abstract string fget_Text() ;
			protected internal abstract string fget_XML() ;
	
			/// <summary>
			/// Among the node's scalar properties, only NodeValue, ReadOnly and Text have setters;
			/// the name, type, prefix and namespace accessors above have no fset_ counterpart.
			/// </summary>
			protected internal abstract void fset_NodeValue (
				object _value
			) ;
			
			protected internal abstract void fset_ReadOnly (
				bool _value
			) ;
			
			protected internal abstract void fset_Text    (
				string _value
			) ;

			#endregion

		#region public

			/// <summary>
			/// Adds a child by name. _index defaults to -1 and is passed through unchanged, so how
			/// that value positions the new child is fixed by the implementation.
			/// </summary>
			public abstract IXMLNode AddChild (
				string _name,
				int	   _index = -1
			) ;

			/// <summary>
			/// Namespace-aware overload with _prfx defaulting to false and _index to -1.
			/// AddChild("a", 3) binds to the overload above, while AddChild("a", "b") binds here
			/// because the second argument is a string.
			/// </summary>
			public abstract IXMLNode AddChild (
				string _name, 
				string _uri, 
				bool   _prfx = false, 
				int	   _index = -1
			) ;

			public abstract IXMLNode    CloneNode        (bool _deep ) ;
			public abstract void        DeclareNamespace (string _prfx, string _uri) ;
			public abstract string      FindNamespaceURI (string _prfx) ;
			public abstract IXMLNode    FindNamespaceDecl (string _uri) ;
			/// <summary>
			/// GetAttributeNS returns object like the Attributes indexer, and HasAttribute comes in
			/// a name-plus-URI overload and a name-only overload for the same check.
			/// </summary>
			public abstract object      GetAttributeNS    (string _name,
													 	   string _uri
														  ) ;
			public abstract bool        HasAttribute      (
																string _name,
																string _uri
														    ) ;
			public abstract bool	    HasAttribute      (string _name) ;
			public abstract IXMLNode    NextSibling       (
			                                              ) ;
            public abstract void        Normalize         (
			                                              ) ;
			public abstract IXMLNode    PreviousSibling   (
			                                              ) ;
			public abstract void        Resync            (
			                                              ) ;
			public abstract void        SetAttributeNS    (
																string _name,
																string _uri,
																object _value
															  ) ;
			/// <summary>
			/// The two TransformNode overloads differ only in their output target: one writes the
			/// result into a string passed by ref, the other into an IXMLDocument supplied by the
			/// caller.
			/// </summary>
			public abstract void        TransformNode     ( 
																IXMLNode   _node, 
																ref string _out 
															  ) ;
			public abstract void        TransformNode     (
																IXMLNode  _node, 
																IXMLDocument _out
															  ) ;
		#endregion

		#region public properties
			
			/// <summary>
			/// IndexerName changes the compiled name of this indexer from the default Item to
			/// Attributes, so languages without indexer syntax see get_Attributes and
			/// set_Attributes. A read such as node["id"] goes through fget_Attribute and a write
			/// through fset_Attribute.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("Attributes")]
			public object this[string _name]
			{
				get
				{
					return fget_Attribute   ( _name ) ;
				}
				set
				{
					fset_Attribute ( _name, value ) ;
				}
			}

			public IXMLNodeList AttributeNodes
			{
				get
				{
					return fget_AttributeNodes( ) ;
				}
			}
		
			public IXMLNodeList ChildNodes
			{
				get
				{
					return fget_ChildNodes( ) ;
				}
			}

			/// <summary>
			/// C# has no named indexed properties, so child values are exposed as this get/set
			/// method pair. For example, node.set_ChildValues(key, v) forwards straight to
			/// fset_ChildValue(key, v) with no checks here.
			/// </summary>
			public object get_ChildValues (
				object _iname
			)
			{
				return fget_ChildValue ( _iname );
			}

			public void set_ChildValues (
				object _iname,
				object value
			)
			{
				fset_ChildValue( _iname, value );
			}
		
			/// <summary>
			/// Collection is read-only. The returned IXMLNodeCollection derives from IXMLNode, so
			/// it also carries every node member.
			/// </summary>
			public IXMLNodeCollection Collection
			{
				get
				{
					return fget_Collection ( ) ;
				}
			}

			public IXMLDocument OwnerDocument
			{
				get
				{
					return fget_OwnerDocument ( ) ;
				}
			}
		
			public bool HasChildNodes
			{
				get
				{
					return fget_HasChildNodes( ) ;
				}
			}
		
			public bool IsTextElement
			{
				get
				{
					return fget_IsTextElement( ) ;
				}
			}
			
			public string LocalName
			{
				get
				{
					return fget_LocalName( ) ;
				}
			}
		
			public string NamespaceURI
			{
				get
				{
					return fget_NamespaceURI( ) ;
				}
			}
		
			public string NodeName
			{
				get
				{
					return fget_NodeName( ) ;
				}
			}
		
			public TNodeType NodeType
			{
				get
				{
					return fget_NodeType( ) ;
				}
			}
		
			/// <summary>
			/// NodeValue is typed object for both get and set, unlike Text, which is a string.
			/// </summary>
			public object NodeValue
			{
				get
				{
					return fget_NodeValue( ) ;
				}
				set
				{
					fset_NodeValue (value) ;
				}
			}
		
			public IXMLNode ParentNode
			{
				get
				{
					return fget_ParentNode( ) ;
				}
			}
		
			public string Prefix
			{
				get
				{
					return fget_Prefix( ) ;
				}
			}
		
			/// <summary>
			/// ReadOnly is one of the few node properties with a setter; whether the other setters
			/// honor the flag is up to the implementation.
			/// </summary>
			public bool ReadOnly
			{
				get
				{
					return fget_ReadOnly( ) ;
				}
				set
				{
					fset_ReadOnly  ( value ) ;
				}
			}
		
			public string Text
			{
				get
				{
					return fget_Text( ) ;
				}
				set
				{
					fset_Text      ( value ) ;
				}
			}
		
			/// <summary>
			/// XML on a node is a read-only string, unlike IXMLDocument.XML, which is a settable
			/// TStrings.
			/// </summary>
			public string XML
			{
				get
				{
					return fget_XML( ) ;
				}
			}
		#endregion

		/// <summary>
		/// The class is abstract, so this constructor only runs as the base call of a subclass
		/// constructor.
		/// </summary>
		protected internal IXMLNode(){}
	}
	#endregion

	#region IXMLNodeList
	/// <summary>
	/// Ordered, indexable list of nodes, returned both for child nodes and for attribute nodes.
	/// Unlike IXMLNodeCollection, it does not derive from IXMLNode.
	/// </summary>
	public abstract class IXMLNodeList
	{
		#region private

			protected internal abstract int       fget_Count      (
				                                                  ) ;
			/// <summary>
			/// Backs the Nodes indexer with an object key, so one indexer serves whatever key kinds
			/// the subclass recognizes; Get offers a separate int-only lookup.
			/// </summary>
			protected internal abstract IXMLNode  fget_Node      (
			                                                      object _iname
				                                                  ) ;
			protected internal abstract int       fget_UpdateCount(
				                                                  ) ;

		#endregion

		#region public

			/// <summary>
			/// Add, the three Delete overloads and Remove all return int, and what that number
			/// holds is defined by the implementation.
			/// </summary>
			public abstract int    Add          (
				                                 IXMLNode _node
			                                     ) ;

			/// <summary>
			/// BeginUpdate and EndUpdate are declared as a pair, and UpdateCount exposes a count
			/// from the subclass; any deferral or nesting they involve lives in the implementation.
			/// </summary>
			public abstract void   BeginUpdate  (
			                                    ) ;
			
			public abstract void   Clear        (
			                                    ) ;

			/// <summary>
			/// Delete can target a position, a name, or a name within a namespace URI; IndexOf and
			/// FindNode below offer matching name and name-plus-URI forms.
			/// </summary>
			public abstract int    Delete       (
				                                 int _index
			                                     ) ;
			
			public abstract int    Delete       (
				                                 string _name
			                                     ) ;

			public abstract int    Delete       (
				                                 string _name,
				                                 string _uri
			                                     );

			public abstract void   EndUpdate    (
		                                        ) ;
			
			public abstract IXMLNode First      (
				                                 ) ;
			
			public abstract IXMLNode FindNode  (
			                                    string _name
				                                ) ;

			public abstract IXMLNode FindNode  (
			                                    string _name,
				                                string _uri
				                                ) ;

			/// <summary>
			/// This FindNode overload takes a Guid, a key that no node property declared here
			/// exposes, so how nodes match it is up to the subclass.
			/// </summary>
			public abstract IXMLNode FindNode  (
			                                     Guid  _guid
				                                 ) ;
			
			/// <summary>
			/// Takes a reference node and an int offset, _delta. The lookup, and the result when
			/// the offset runs past either end, belong to the subclass.
			/// </summary>
			public abstract IXMLNode FindSibling (
			                                     IXMLNode _node,
			                                     int      _delta
				                                 ) ;
			
			public abstract IXMLNode    Get        (
				                            int _index
			                                ) ;

			public abstract int     IndexOf (
				                             IXMLNode _node
			                                 ) ;

			public abstract int     IndexOf (
				                             string _name
			                                 ) ;
			public abstract int     IndexOf (
				                             string _name,
				                             string _uri
											) ;
			public abstract void    Insert  (
				                             int      _index,
											 IXMLNode _node
			                                 ) ;

			public abstract IXMLNode Last   (
				                             ) ;

			public abstract int      Remove (
				                            IXMLNode _node
				                            ) ;

			/// <summary>
			/// Takes the node being replaced first and its replacement second, and returns an
			/// IXMLNode.
			/// </summary>
			public abstract IXMLNode ReplaceNode(
				                                 IXMLNode _onode,
				                                 IXMLNode _nnode
				                                 ) ;

		#endregion

		#region public properties

			public int Count
			{
				get
				{
					return 	fget_Count ( ) ;
				}
			}		

			/// <summary>
			/// IndexerName gives this indexer the compiled name Nodes, the same name used on
			/// IXMLNodeCollection. The indexer is get-only, so writes go through Add, Insert or
			/// ReplaceNode.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("Nodes")]
			public IXMLNode this[object _iname]
			{
				get
				{
					return fget_Node  ( _iname ) ;
				}
			}
		
			public int	UpdateCount
			{
				get
				{
					return fget_UpdateCount() ;
				}
			}
		
		#endregion
		
		protected internal IXMLNodeList( ){}
	}
	#endregion

	#region IXMLNodeCollection
	/// <summary>
	/// A collection is itself an IXMLNode, so it inherits the node's Attributes indexer and
	/// members. It adds a count, an int-keyed Nodes indexer and removal methods.
	/// </summary>
	public abstract class IXMLNodeCollection : IXMLNode
	{
		#region private methods

			protected internal abstract int       fget_Count         (
				                                                       ) ;
			protected internal abstract IXMLNode  fget_Node          (
				                                                       int _index
				                                                       ) ;

		#endregion

		#region public methods

			public abstract void   Clear       (
				                               ) ;

			/// <summary>
			/// Unlike IXMLNodeList.Delete, this Delete returns nothing, while Remove still returns
			/// int.
			/// </summary>
			public abstract void   Delete      (
				                               int _index
				                               ) ;

			public abstract int    Remove      (
			                                     IXMLNode _node
				                                 ) ;

		#endregion

		#region public properties
			
			public int Count
			{
				get
				{
					return fget_Count() ;
				}
			}

			/// <summary>
			/// Only an int index is accepted here, in contrast with the object key of IXMLNodeList.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("Nodes")]
			public IXMLNode this[int _index]
			{
				get
				{
					return fget_Node ( _index ) ;
				}
			}
		#endregion

		/// <summary>
		/// Runs only as the base call of a subclass constructor, since the class is abstract.
		/// </summary>
		protected internal IXMLNodeCollection(){}
	}
	#endregion

	#region IXMLDocument
	/// <summary>
	/// Abstract document. Loading, saving, node creation and document settings are all declared
	/// abstract, and the properties below forward to the fget_/fset_ pairs.
	/// </summary>
	public abstract class IXMLDocument
	{
		#region private
			protected internal abstract bool      fget_Active        (
				                                                        ) ;
			protected internal abstract IXMLNodeList fget_ChildNodes  (
				                                                        ) ;
			/// <summary>
			/// DocumentElement and DocumentNode are separate accessors, and the Node property
			/// exposes the second, so the two can return different nodes.
			/// </summary>
			protected internal abstract IXMLNode    fget_DocumentElement();
			protected internal abstract IXMLNode	fget_DocumentNode (
				                                                        ) ;
			protected internal abstract string    fget_Encoding       (
				                                                        ) ;
			protected internal abstract string    fget_FileName       (
				                                                        ) ;
			protected internal abstract bool      fget_Modified       (
				                                                        ) ;
			protected internal abstract string    fget_NodeIndentStr  (
				                                                        ) ;
			protected internal abstract int       fget_Options        (
				                                                        ) ;
			protected internal abstract int       fget_ParseOptions   (
				                                                        ) ;
			protected internal abstract string      fget_SchemaRef    (
				                                                        ) ;
			protected internal abstract string    fget_StandAlone     (
				                                                        ) ;
			protected internal abstract string    fget_Version        (
				                                                        ) ;
			/// <summary>
			/// Document XML is typed TStrings for both reading and writing, whereas the node XML
			/// property is a plain read-only string.
			/// </summary>
			protected internal abstract TStrings	fget_XML          (
				                                                        ) ;
			protected internal abstract void      fset_Active         (
				                                                       bool _value
				                                                       ) ;
			protected internal abstract void      fset_DocumentElement(
				                                                       IXMLNode _value
				                                                       ) ;

			protected internal abstract void      fset_Encoding       (
				                                                       string _value
				                                                       ) ;
			protected internal abstract void      fset_FileName       (
				                                                       string _value
				                                                       ) ;
			protected internal abstract void      fset_NodeIndentStr  (
				                                                       string _value
				                                                       ) ;
			protected internal abstract void      fset_Options        (
				                                                       int _value
				                                                       ) ;
			protected internal abstract void      fset_ParseOptions   (
				                                                       int _value
				                                                       ) ;

			protected internal abstract void      fset_StandAlone     (
				                                                       string _value
				                                                       ) ;
			protected internal abstract void      fset_Version        (
				                                                       string _value
				                                                       ) ;
			protected internal abstract void      fset_XML            (
				                                                       TStrings _value
				                                                       ) ;
			#endregion
		#region public

			public abstract IXMLNode    AddChild       (
				                                        string _name
				                                        ) ;

			public abstract IXMLNode    AddChild       (
				                                        string _name,
				                                        string _uri
				                                        ) ;

			public abstract IXMLNode    CreateElement  (
				                                        string _name,
				                                        string _uri
				                                        ) ;


			/// <summary>
			/// _type defaults to TNodeType.ntElement and _data to an empty string, so
			/// CreateNode(name) requests an element with no data.
			/// </summary>
			public abstract IXMLNode    CreateNode     (
				                                        string _name,
				                                        TNodeType _type = TNodeType.ntElement,
				                                        string _data = ""
				                                        ) ;

			public abstract string      GeneratePrefix (
				                                        IXMLNode _node
				                                        ) ;

			public abstract bool        IsEmptyDoc     (
				                                        ) ;

			public abstract void        LoadFromFile   (
				                                        string _path
				                                        ) ;

			/// <summary>
			/// _enct defaults to TXMLEncodingType.xetUnknown, and the implementation decides what
			/// encoding handling that value gets.
			/// </summary>
			public abstract void        LoadFromStream (
				                                        Stream _strm,
				                                        TXMLEncodingType _enct = TXMLEncodingType.xetUnknown
				                                        ) ;

			public abstract void        LoadFromXML    (
				                                        string _xml
				                                        ) ;

			public abstract void        Refresh        (
				                                        ) ;

			public abstract void        Resync         (
				                                        ) ;

			public abstract void        SaveToFile     (
				                                        string _path
				                                        ) ;

			public abstract void        SaveToStream   (
				                                        Stream _strm
				                                        ) ;

			/// <summary>
			/// SaveToXML writes into a string passed by ref, like the ref-string TransformNode
			/// overload, whereas LoadFromXML takes its input by value.
			/// </summary>
			public abstract void        SaveToXML      (
				                                        ref string _xml
				                                        ) ;
			#endregion
		#region public properties

			/// <summary>
			/// Active is read-write. Any loading or teardown that follows a change happens inside
			/// fset_Active in the subclass.
			/// </summary>
			public bool Active
			{
				get
				{
					return fget_Active( ) ;
				}
				set
				{
					fset_Active( value ) ;
				}
			}

			public IXMLNodeList ChildNodes
			{
				get
				{
					return fget_ChildNodes() ;
				}
			}

			/// <summary>
			/// DocumentElement is settable, unlike Node, so a different element can be assigned
			/// through fset_DocumentElement.
			/// </summary>
			public IXMLNode DocumentElement
			{
				get
				{
					return fget_DocumentElement( ) ;
				}
				set
				{
					fset_DocumentElement( value ) ;
				}
			}

			public string Encoding
			{
				get
				{
					return fget_Encoding( ) ;
				}
				set
				{
					fset_Encoding( value ) ;
				}
			}

			public string FileName
			{
				get
				{
					return fget_FileName( ) ;
				}
				set
				{
					fset_FileName( value ) ;
				}
			}

			/// <summary>
			/// Modified has no setter, so only the implementation changes it.
			/// </summary>
			public bool Modified
			{
				get
				{
					return fget_Modified( ) ;
				}
			}

			public IXMLNode Node
			{
				get
				{
					return fget_DocumentNode() ;
				}
			}

			public string NodeIndentStr
			{
				get
				{
					return fget_NodeIndentStr( ) ;
				}
				set
				{
					fset_NodeIndentStr( value ) ;
				}
			}

			/// <summary>
			/// Options and ParseOptions are plain ints; which values or bits they carry is set by
			/// the implementation.
			/// </summary>
			public int Options
			{
				get
				{
					return fget_Options( ) ;
				}
				set
				{
					fset_Options( value ) ;
				}
			}

			public int ParseOptions
			{
				get
				{
					return fget_ParseOptions( ) ;
				}
				set
				{
					fset_ParseOptions( value ) ;
				}
			}

			/// <summary>
			/// SchemaRef is read-only, with no fset_ counterpart declared.
			/// </summary>
			public string SchemaRef
			{
				get
				{
					return fget_SchemaRef( ) ;
				}
			}

			public string StandAlone
			{
				get
				{
					return fget_StandAlone( ) ;
				}
				set
				{
					fset_StandAlone( value ) ;
				}
			}

			public string Version
			{
				get
				{
					return fget_Version( ) ;
				}
				set
				{
					fset_Version( value ) ;
				}
			}

			public TStrings XML
			{
				get
				{
					return fget_XML( ) ;
				}
				set
				{
					fset_XML( value ) ;
				}
			}
		#endregion

		/// <summary>
		/// Runs only as the base call of a subclass constructor, like the other abstract classes
		/// here.
		/// </summary>
		protected internal IXMLDocument(){}
	}
	#endregion

	#region EXMLDocError
	/// <summary>
	/// Concrete exception for document errors. It has the four standard Exception constructors, and
	/// each passes its arguments to the base class.
	/// </summary>
	public class EXMLDocError : System.Exception 
	{
		/// <summary>
		/// Serialization constructor: the runtime calls it with SerializationInfo and
		/// StreamingContext to rebuild the exception, and both are passed to Exception.
		/// </summary>
		public EXMLDocError(
			SerializationInfo info, 
			StreamingContext  context
		) : base( info, context ) {}

		/// <summary>
		/// Keeps innerException so the underlying failure stays reachable through InnerException.
		/// </summary>
		public EXMLDocError( string message,
							 Exception innerException
		                   ) : base( message, innerException ){}
		
		public EXMLDocError(string message) : base(message){}

		/// <summary>
		/// The parameterless form leaves Message at the Exception default.
		/// </summary>
		public EXMLDocError() {}
	}
	#endregion

}
