using System;
using System.Linq;
using System.Text;
using System.IO;

using System.Xml.Xsl;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.XML
{
    /// <summary>
    /// XML document node.
    /// </summary>
    public abstract class IXMLNode
    {
        #region .ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal IXMLNode() { }

        #endregion

        #region Property

        #region Property_Attribute

        /// <summary>
        /// Attribute.
        /// </summary>
        /// <param name="_name">attribute name</param>
        /// <returns>attribute value</returns>
        [System.Runtime.CompilerServices.IndexerName("Attributes")]
        public object this[string _name]
        {
            // The public indexer adds no logic of its own. Every read goes straight to
            // fget_Attribute, so missing names, null values and type conversion are decided
            // entirely by the concrete engine.
            get { return fget_Attribute(_name); }
            // Writes go straight to fset_Attribute with the raw object. Whether the value is
            // stringified, whether null removes the attribute, and whether ReadOnly is honoured
            // are all up to the override.
            set { fset_Attribute(_name, value); }
        }
        /// <summary>
        /// The IndexerName attribute above publishes this indexer as "Attributes" rather than the
        /// default "Item". Languages that cannot use C# indexer syntax call it by that name, so
        /// renaming it changes the public surface.
        /// </summary>
        protected internal abstract object fget_Attribute( string _name );
        /// <summary>
        /// This is the setter counterpart of fget_Attribute. It is protected internal so subclasses
        /// in other assemblies can override it while ordinary callers must use the indexer.
        /// </summary>
        protected internal abstract void fset_Attribute( string _name, object _value );
        #endregion ////*** Attribute ***


        #region Property_AttributeNodes

        /// <summary>
        /// Node attributes as node list.
        /// </summary>
        public IXMLNodeList AttributeNodes
        {
            // There is no setter. Callers change attributes through the returned list or the
            // indexer, never by replacing the list itself.
            get { return fget_AttributeNodes(); }
        }
        /// <summary>
        /// The engine decides whether this returns a live view or a fresh list on each call.
        /// Callers should not cache it across edits unless the engine guarantees it.
        /// </summary>
        protected internal abstract IXMLNodeList fget_AttributeNodes();

        #endregion ////*** AttributeNodes ***

        #region Property_ChildNodes

        /// <summary>
        /// Child node list.
        /// </summary>
        public IXMLNodeList ChildNodes
        {
            // This forwards to fget_ChildNodes on every read, so nothing is cached in this base
            // class.
            get { return fget_ChildNodes(); }
        }
        protected internal abstract IXMLNodeList fget_ChildNodes();

        #endregion /*** ChildNodes ***/

        #region Property_ChildValues

        /// <summary>
        /// Child value.
        /// </summary>
        /// <param name="_iname">child index or name</param>
        /// <returns>child value</returns>
        public object get_ChildValues( object _iname )
        {
            // _iname is typed object so one entry point can take either a child index or a child
            // name, as the parameter comment says. How the two are told apart is left to
            // fget_ChildValue.
            return fget_ChildValue( _iname );
        }

        /// <summary>
        /// Child value.
        /// </summary>
        /// <param name="_iname">child index or name</param>
        /// <param name="value">child value</param>
        public void set_ChildValues( object _iname, object value )
        {
            // This is a method pair rather than a property, because C# properties cannot take a
            // parameter unless they are the indexer, and the indexer here is already used for
            // attributes.
            fset_ChildValue( _iname, value );
        }
        /// <summary>
        /// Overrides must accept both an index and a name in _iname. For example,
        /// fget_ChildValue(0) and fget_ChildValue("name") are both valid calls through
        /// get_ChildValues.
        /// </summary>
        protected internal abstract object fget_ChildValue( object _iname );
        /// <summary>
        /// This is the write side of get_ChildValues. Whether an unknown name creates a child or
        /// fails is decided by the override.
        /// </summary>
        protected internal abstract void fset_ChildValue( object _iname, object _value );
        #endregion /*** ChildValues ***/

        #region Property_Collection
        /// <summary>
        /// Global collection (normaly an XML document).
        /// </summary>
        public IXMLNodeCollection Collection
        {
            // Collection is distinct from OwnerDocument. It returns an IXMLNodeCollection, which
            // is itself an IXMLNode, while OwnerDocument returns an IXMLDocument, which is not a
            // node.
            get { return fget_Collection(); }
        }
        protected internal abstract IXMLNodeCollection fget_Collection();
        #endregion /*** Collection ***/

        #region Property_OwnerDocument

        /// <summary>
        /// Node collection's owner.
        /// </summary>
        public IXMLDocument OwnerDocument
        {
            // OwnerDocument is read-only here. Moving a node between documents cannot be done by
            // assigning this property.
            get { return fget_OwnerDocument(); }
        }
        protected internal abstract IXMLDocument fget_OwnerDocument();
        #endregion ////*** OwnerDocument ***

        #region Property_HasChildNodes


        /// <summary>
        /// Are child nodes?
        /// </summary>
        public bool HasChildNodes
        {
            // This is kept as its own accessor so engines can answer without building the
            // ChildNodes list.
            get { return fget_HasChildNodes(); }
        }
        protected internal abstract bool fget_HasChildNodes();
        #endregion /*** HasChildNodes ***/

        #region Property_IsTextElement


        /// <summary>
        /// Is text element?
        /// </summary>
        public bool IsTextElement
        {
            // Only the engine decides what counts as a text element. This base class draws no link
            // between this flag and NodeType.
            get { return fget_IsTextElement(); }
        }
        protected internal abstract bool fget_IsTextElement();
        #endregion /*** IsTextElement ***/

        #region Property_LocalName

        /// <summary>
        /// The local name (without prefix).
        /// </summary>
        public string LocalName
        {
            // LocalName excludes the prefix, while NodeName below may include it. Compare names
            // with LocalName plus NamespaceURI when the prefix may differ.
            get { return fget_LocalName(); }
        }
        protected internal abstract string fget_LocalName();
        #endregion ////*** LocalName ***

        #region Property_NamespaceURI

        /// <summary>
        /// The namespace URI of this node 
        /// </summary>
        public string NamespaceURI
        {
            get { return fget_NamespaceURI(); }
        }
        protected internal abstract string fget_NamespaceURI();
        #endregion ////*** NamespaceURI ***

        #region Property_NodeName

        /// <summary>
        /// Node name.
        /// </summary>
        public string NodeName
        {
            // NodeName may carry a namespace prefix, as opposed to LocalName.
            get { return fget_NodeName(); }
        }
        protected internal abstract string fget_NodeName();
        #endregion ////*** NodeName ***

        #region Property_NodeType

        /// <summary>
        /// Node type.
        /// </summary>
        public TNodeType NodeType
        {
            get { return fget_NodeType(); }
        }
        protected internal abstract TNodeType fget_NodeType();
        #endregion ////*** NodeType ***

        #region Property_NodeValue

        /// <summary>
        /// Node value.
        /// </summary>
        public object NodeValue
        {
            // NodeValue is typed object, unlike Text, which is string. The override chooses what
            // runtime type it returns.
            get { return fget_NodeValue(); }
            // This forwards the raw object to fset_NodeValue. No conversion or ReadOnly check
            // happens in this base class.
            set { fset_NodeValue( value ); }
        }
        protected internal abstract object fget_NodeValue();
        protected internal abstract void fset_NodeValue(object _value );
        #endregion ////*** NodeValue ***

        #region Property_ParentNode

        /// <summary>
        /// Parent node (null on top)
        /// </summary>
        public IXMLNode ParentNode
        {
            // The summary says this is null for the topmost node, so walking upward must stop on
            // null.
            get { return fget_ParentNode(); }
        }
        protected internal abstract IXMLNode fget_ParentNode();
        #endregion ////*** ParentNode ***

        #region Property_Prefix

        /// <summary>
        /// The namespace Prefix.
        /// </summary>
        public string Prefix
        {
            // The prefix is only the short alias. The namespace identity is NamespaceURI, and
            // FindNamespaceURI maps a prefix back to its URI.
            get { return fget_Prefix(); }
        }
        protected internal abstract string fget_Prefix();
        #endregion ////*** Prefix ***

        #region Property_ReadOnly
        /// <summary>
        /// Read-Only Node.
        /// </summary>
        public bool ReadOnly
        {
            // The ReadOnly flag is stored and enforced only by the engine. The setters in this
            // base class never consult it.
            get { return fget_ReadOnly(); }
            // ReadOnly is settable at run time, so a node's writability can change between calls.
            set { fset_ReadOnly( value ); }
        }
        protected internal abstract bool fget_ReadOnly();
        protected internal abstract void fset_ReadOnly(bool _value );
        #endregion ////*** ReadOnly ***

        #region Property_Text
        /// <summary>
        /// First node value as text.
        /// </summary>
        public string Text
        {
            // Text is described as the first node value rendered as a string, so it may not cover
            // every child.
            get { return fget_Text(); }
            // Assigning Text goes straight to fset_Text, and replacement semantics belong to the
            // override.
            set { fset_Text( value ); }
        }
        protected internal abstract string fget_Text();
        protected internal abstract void fset_Text(string _value );
        #endregion ////*** Text ***

        #region Property_XML
        /// <summary>
        /// Contains an XML document that represents a complete XML subtree starting at the current Node. It's a read-only property.
        /// </summary>
        public string XML
        {
            // This returns the serialized subtree from this node down. It has no setter; load
            // markup through IXMLDocument instead.
            get { return fget_XML(); }
        }
        /// <summary>
        /// This is distinct from IXMLDocument.XML, which is a TStrings and can be set.
        /// </summary>
        protected internal abstract string fget_XML();
        #endregion ////*** XML ***
        #endregion /*** Property ***/

        /// <summary>Add child node. </summary>
        /// <param name="_name">node name</param>
        /// <param name="_index">optional node index, -1 for last</param>
        /// <returns>created node</returns>
        public abstract IXMLNode AddChild( string _name, int _index = -1 );

        /// <summary>Add a node from a namespace</summary>
        /// <param name="_name">node name</param>
        /// <param name="_uri">namespace uri</param>
        /// <param name="_prfx">true if shows with prefix</param>
        /// <param name="_index">optional node index, -1 for last</param>
        /// <returns>created node</returns>
        public abstract IXMLNode AddChild( string _name, string _uri, bool _prfx = false, int _index = -1 );

        /// <summary>
        /// Duplicate an XML node.
        /// </summary>
        /// <param name="_deep">True if children are duplicated 
        /// </param>
        /// <returns>
        /// cloned node.  
        /// </returns>
        /// 
        public abstract IXMLNode CloneNode( bool _deep );

        /// <summary>
        /// Declare a namespace (to be used on a root element).
        /// </summary>
        /// <param name="_prfx">prefix</param>
        /// <param name="_uri">uri</param>
        /// 
        public abstract void DeclareNamespace( string _prfx, string _uri );

        /// <summary>
        /// Find namespace uri by its prefix.
        /// </summary>
        /// <param name="_prfx">prefix</param>
        /// <returns>
        /// namespace uri
        /// </returns>
        /// 
        public abstract string FindNamespaceURI( string _prfx );

        /// <summary>
        /// Find node declaring a namespace.
        /// </summary>
        /// <param name="_uri">namespace uri</param>
        /// <returns>
        /// declaring node
        /// </returns>
        /// 
        public abstract IXMLNode FindNamespaceDecl( string _uri );

        /// <summary>
        /// Find specific attribute inside namespace
        /// </summary>
        /// <param name="_name">attribute name</param>
        /// <param name="_uri">uri</param>
        /// <returns>
        /// attribute value
        /// </returns>
        /// 
        public abstract object GetAttributeNS( string _name, string _uri );
        /// <summary>
        /// HasAttribute proves if an item has an attribute or not.
        /// </summary>
        /// <param name="_name">name of the attribute</param>
        /// <returns>
        /// true if yes, false otherwise.  
        /// </returns>
        /// 
        public abstract bool HasAttribute( string _name );
        /// <summary>
        /// HasAttribute proves if an item has an attribute or not.
        /// </summary>
        /// <param name="_name">name of the attribute</param>
        /// <param name="_uri">attribute namespace</param>
        /// <returns>
        /// true if yes, false otherwise.  
        /// </returns>
        /// 
        public abstract bool HasAttribute( string _name, string _uri );
        /// <summary>
        /// Look for next node on the same level.
        /// </summary>
        /// <returns>
        /// node found
        /// </returns>
        /// 
        public abstract IXMLNode NextSibling();
        /// <summary>
        /// Normalize underlaying nodes (preformatt nodes).
        /// </summary>
        /// 
        public abstract void Normalize();
        /// <summary>
        /// Look for previous node on the same level.
        /// </summary>
        /// <returns>
        /// node found
        /// </returns>
        /// 
        public abstract IXMLNode PreviousSibling();

        /// <summary>
        /// Ensure node synchronization with source .XML.
        /// </summary>
        /// 
        public abstract void Resync();
        /// <summary>
        /// Set specific attribute inside namespace
        /// </summary>
        /// <param name="_name">attribute name</param>
        /// <param name="_uri">uri</param>
        /// <param name="_value">attribute value</param>
        /// 
        public abstract void SetAttributeNS( string _name, string _uri, object _value );

        /// <summary>
        /// TransformNode applies the given stylesheet to the current node and returns the result as a string.
        /// </summary>
        /// <param name="_node">stylesheet to be used to transform</param>
        /// <param name="_out">output of the transformation</param>
        public abstract void TransformNode( IXMLNode _node, ref string _out );

        /// <summary>
        /// TransformNode applies the given stylesheet to the current node and writes the result to a IXMLDocument.
        /// </summary>
        /// <param name="_node">stylesheet to be used to transform</param>
        /// <param name="_out">output document for the transformation</param>
        public abstract void TransformNode( IXMLNode _node, IXMLDocument _out );
    }

    /// <summary>
    /// Base node list.
    /// </summary>
    public abstract class IXMLNodeList
    {

        #region .ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal IXMLNodeList() { }
        #endregion

        #region Property

        #region Property_Count

        /// <summary>
        /// Node list count.
        /// </summary>
        public int Count
        {
            // Count is recomputed by the engine on each read unless the engine caches it.
            // BeginUpdate and EndUpdate exist to manage such cached values.
            get { return fget_Count(); }
        }
        protected internal abstract int fget_Count();
        #endregion /*** Count ***/

        #region Property_Node

        /// <summary>
        /// Get node by name.
        /// </summary>
        /// <param name="_iname">node name</param>
        /// <returns>
        /// node by name if more than 1 node exists with the same name then use this function instead of Nodes[0] to get the very first node with _name
        /// </returns>
        /// 
        [System.Runtime.CompilerServices.IndexerName("Nodes")]
        public IXMLNode this[object _iname] { get { return fget_Node( _iname ); } }
        /// <summary>
        /// The indexer takes object so either a name or an index can be passed. Per the summary, a
        /// name lookup yields the first node with that name when names repeat.
        /// </summary>
        protected internal abstract IXMLNode fget_Node( object _iname );
        #endregion /*** Node ***/

        #region Property_UpdateCount

        /// <summary>
        /// Update count.
        /// </summary>
        public int UpdateCount
        {
            // UpdateCount is exposed read-only. It is maintained by the engine through BeginUpdate
            // and EndUpdate, which callers should pair around batches of Add, Delete or Insert.
            get { return fget_UpdateCount(); }
        }
        /// <summary>
        /// Overrides are expected to reflect nesting of BeginUpdate and EndUpdate. This base class
        /// does no counting itself.
        /// </summary>
        protected internal abstract int fget_UpdateCount();
        #endregion ////*** UpdateCount ***

        #endregion /*** Property ***/

        /// <summary>
        /// Add node at the end of the collection.
        /// </summary>
        /// <param name="_node">node to be added</param>
        /// <returns>node's index</returns>
        public abstract int Add( IXMLNode _node );

        /// <summary>
        /// Begin adding/deleting node transaction (update node list cached values).
        /// </summary>
        /// 
        public abstract void BeginUpdate();
        /// <summary>
        /// Clear node list.
        /// </summary>
        /// <seealso cref="IXMLNodeList.Count"/>
        /// /// 
        public abstract void Clear();
        /// <summary>
        /// Delete node from the list.
        /// </summary>
        /// <param name="_index">node index</param>
        /// <returns>new node count</returns>
        /// 
        public abstract int Delete( int _index );
        /// <summary>
        /// Delete node from the list.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <returns>new node count</returns>
        /// 
        public abstract int Delete( string _name );
        /// <summary>
        /// Delete node from the list.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <param name="_uri">namespace name</param>
        /// <returns>new node count</returns>
        /// 
        public abstract int Delete( string _name, string _uri );
        /// <summary>
        /// End adding/deleting node transaction (update node list cached values).
        /// </summary>
        /// 
        public abstract void EndUpdate();
        /// <summary>
        /// First node on the list.
        /// </summary>
        /// <returns>node</returns>
        /// 
        public abstract IXMLNode First();

        /// <summary>
        /// Find node witn a specified node name.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <returns>
        /// node
        /// </returns>
        /// 
        public abstract IXMLNode FindNode( string _name );
        /// <summary>
        /// Find node witn a specified node name and namespace.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <param name="_uri">namespace uri</param>
        /// <returns>
        /// node
        /// </returns>
        /// 
        public abstract IXMLNode FindNode( string _name, string _uri );
        /// <summary>
        /// Find node by it's GUID.
        /// </summary>
        /// <param name="_guid">node GUID</param>
        /// <returns>
        /// node
        /// </returns>
        public abstract IXMLNode FindNode( System.Guid _guid );
        /// <summary>
        /// Find sibling node (previous or next).
        /// </summary>
        /// <param name="_node">reference node</param>
        /// <param name="_delta">sibling shift (+/-)</param>
        /// <returns>
        /// sibling node
        /// </returns>
        /// 
        public abstract IXMLNode FindSibling( IXMLNode _node, int _delta );
        /// <summary>
        /// Get node by index.
        /// </summary>
        /// <param name="_index">node index</param>
        /// <returns>
        /// indexed node
        /// </returns>
        /// 
        public abstract IXMLNode Get( int _index );
        /// <summary>
        /// Find node index by node.
        /// </summary>
        /// <param name="_node">node</param>
        /// <returns>
        /// node index or -1 if node doesn't found
        /// </returns>
        /// 
        public abstract int IndexOf( IXMLNode _node );
        /// <summary>
        /// Find node index by node.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <returns>
        /// node index or -1 if node doesn't found
        /// </returns>
        /// 
        public abstract int IndexOf( string _name );
        /// <summary>
        /// Find node index by node.
        /// </summary>
        /// <param name="_name">node name</param>
        /// <param name="_uri">node namespace uri</param>
        /// <returns>
        /// node index or -1 if node doesn't found
        /// </returns>
        /// 
        public abstract int IndexOf( string _name, string _uri );
        /// <summary>
        /// Insert node at the specified position.
        /// </summary>
        /// <param name="_index">node index at which node should be inserted</param>
        /// <param name="_node">node to be insert</param>
        /// 
        public abstract void Insert( int _index, IXMLNode _node );
        /// <summary>
        /// Last node on the list.
        /// </summary>
        /// <returns>node</returns>
        /// 
        public abstract IXMLNode Last();
        /// <summary>
        /// Remove node from the list.
        /// </summary>
        /// <param name="_node">node to be removed</param>
        /// <returns>new node count</returns>
        /// 
        public abstract int Remove( IXMLNode _node );
        /// <summary>
        /// Replace node with a new one.
        /// </summary>
        /// <param name="_onode">old node to be replaced</param>
        /// <param name="_nnode">new node to replace the old one</param>
        /// <returns>
        /// replaced node
        /// </returns>
        /// 
        public abstract IXMLNode ReplaceNode( IXMLNode _onode, IXMLNode _nnode );
    }

    /// <summary>
    /// Base node collection.
    /// </summary>
    public abstract class IXMLNodeCollection : IXMLNode
    {

        #region .ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal IXMLNodeCollection() : base() { }
        #endregion

        #region Property

        #region Property_Count

        /// <summary>
        /// Node list count.
        /// </summary>
        public int Count
        {
            // This Count belongs to the collection. It is separate from the ChildNodes.Count
            // inherited through IXMLNode, and the two need not be equal.
            get { return fget_Count(); }
        }
        protected internal abstract int fget_Count();
        #endregion /*** Count ***/

        #region Property_Node

        /// <summary>
        /// Get node.
        /// </summary>
        /// <param name="_index">node index</param>
        /// <returns>node selected by child node index</returns>
        /// 
        [System.Runtime.CompilerServices.IndexerName("Nodes")]
        public  IXMLNode this[int _index] {
            // This collection offers only an integer indexer. Lookup by name goes through the
            // inherited attribute indexer or ChildNodes, not through this indexer.
            get { return fget_Node(_index); }
        }
        /// <summary>
        /// The IndexerName "Nodes" matches the name used by IXMLNodeList, so both expose a Nodes
        /// indexer to other languages.
        /// </summary>
        protected internal abstract IXMLNode fget_Node( int _index );
        #endregion /*** Node ***/

        #endregion /*** Property ***/

        /// <summary>
        /// Clear node collection.
        /// </summary>
        /// <seealso cref="IXMLNodeCollection.Count"/>
        public abstract void Clear();
        /// <summary>
        /// Delete node from collection.
        /// </summary>
        /// <param name="_index">node index</param>
        public abstract void Delete( int _index );

        /// <summary>
        /// Remove node from collection.
        /// </summary>
        /// <param name="_node">node</param>
        /// <returns>
        /// new node count
        /// </returns>
        public abstract int Remove( IXMLNode _node );

    }

    /// <summary>
    /// Base document.
    /// </summary>
    public abstract class IXMLDocument
    {
        #region .ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal IXMLDocument() { }
        #endregion

        


        #region Property

        #region Property_Active

        /// <summary>
        /// Is document XML instance active?
        /// </summary>
        public bool Active
        {
            // Active reports whether the engine holds a live document instance. Reads of other
            // members may depend on it being true.
            get { return fget_Active(); }
            // Toggling Active is handed to the engine, which decides whether setting it false
            // discards the loaded content.
            set { fset_Active( value ); }
        }
        protected internal abstract bool fget_Active();
        protected internal abstract void fset_Active( bool _value );
        #endregion /*** Active ***/

        #region Property_ChildNodes

        /// <summary>
        /// Child node list.
        /// </summary>
        public IXMLNodeList ChildNodes
        {
            // These are the document-level children, which can include nodes beside
            // DocumentElement such as processing instructions, depending on the engine.
            get { return fget_ChildNodes(); }
        }
        protected internal abstract IXMLNodeList fget_ChildNodes();
        #endregion /*** ChildNodes ***/

        #region Property_DocumentElement

        /// <summary>
        /// Document element node.
        /// </summary>
        public IXMLNode DocumentElement
        {
            // DocumentElement is the root element. Node below returns the document node, which
            // sits above it.
            get { return fget_DocumentElement(); }
            // Replacing the root is allowed here. What happens to the old root and its namespace
            // declarations is up to fset_DocumentElement.
            set { fset_DocumentElement( value ); }
        }
        protected internal abstract IXMLNode fget_DocumentElement();
        protected internal abstract void fset_DocumentElement( IXMLNode _value );
        #endregion /*** DocumentElement ***/


        #region Property_Encoding

        /// <summary>
        /// Encoding.
        /// </summary>
        public string Encoding
        {
            // Encoding is a string name, not a System.Text.Encoding object. LoadFromStream takes a
            // TXMLEncodingType instead.
            get { return fget_Encoding(); }
            set { fset_Encoding( value ); }
        }
        protected internal abstract string fget_Encoding();
        protected internal abstract void fset_Encoding(string _value );
        #endregion /*** Encoding ***/

        #region Property_FileName

        /// <summary>
        /// Document file name.
        /// </summary>
        public string FileName
        {
            // FileName is independent of LoadFromFile and SaveToFile, which take their own path.
            // Whether they update this property is decided by the engine.
            get { return fget_FileName(); }
            set { fset_FileName( value ); }
        }
        protected internal abstract string fget_FileName();
        protected internal abstract void fset_FileName(string _value );
        #endregion /*** FileName ***/

        #region Property_Modified

        /// <summary>
        /// Document have been modified?
        /// use this flag for e.g. prompt save on app close
        /// </summary>
        public bool Modified
        {
            // Modified has no public setter, so only the engine clears or raises it, for example
            // after saving or loading.
            get { return fget_Modified(); }
        }
        protected internal abstract bool fget_Modified();
        #endregion /*** Modified ***/

        #region Property_Node

        /// <summary>
        /// XML node document.
        /// </summary>
        public IXMLNode Node
        {
            // Node maps to fget_DocumentNode, not to an accessor named after the property, so keep
            // the two names in step when overriding.
            get { return fget_DocumentNode(); }
        }
        protected internal abstract IXMLNode fget_DocumentNode();
        #endregion /*** Node ***/

        #region Property_NodeIndentStr

        /// <summary>
        /// Node intend. Usually tab character is used.
        /// </summary>
        public string NodeIndentStr
        {
            // Per the summary, a tab is usual, but any string is accepted and passed on unchanged.
            get { return fget_NodeIndentStr(); }
            set { fset_NodeIndentStr( value ); }
        }
        protected internal abstract string fget_NodeIndentStr();
        protected internal abstract void fset_NodeIndentStr(string _value );
        #endregion /*** NodeIndentStr ***/

        #region Property_Options

        /// <summary>
        /// Document options.
        /// </summary>
        public int Options
        {
            // Options and ParseOptions are raw ints, so the meaning of their bits lives in the
            // engine. Combine values as the engine defines them.
            get { return fget_Options(); }
            set { fset_Options( value ); }
        }
        protected internal abstract int fget_Options();
        protected internal abstract void fset_Options(int _value );
        #endregion /*** Options ***/

        #region Property_ParseOptions
        /// <summary>
        /// Parse options.
        /// </summary>
        public int ParseOptions
        {
            get { return fget_ParseOptions(); }
            set { fset_ParseOptions( value ); }
        }
        protected internal abstract int fget_ParseOptions();
        protected internal abstract void fset_ParseOptions(int _value );
        #endregion /*** ParseOptions ***/

        #region Property_SchemaRef
        /// <summary>
        /// Refrence to a schema intended for this document.
        /// </summary>
        public string SchemaRef
        {
            // SchemaRef is read-only and comes from the loaded document.
            get { return fget_SchemaRef(); }
        }
        protected internal abstract string fget_SchemaRef();
        #endregion /*** SchemaRef ***/

        #region Property_StandAlone

        /// <summary>
        /// Stand alone flag.
        /// </summary>
        public string StandAlone
        {
            // StandAlone is a string rather than a bool, so the engine keeps the declaration text
            // as given.
            get { return fget_StandAlone(); }
            set { fset_StandAlone( value ); }
        }
        protected internal abstract string fget_StandAlone(); 
        protected internal abstract void fset_StandAlone(string _value );
        #endregion /*** StandAlone ***/

        #region Property_Version
        /// <summary>
        /// Document version.
        /// </summary>
        public string Version
        {
            // Version is the declared markup version string, not a revision of the document
            // content.
            get { return fget_Version(); }
            set { fset_Version( value ); }
        }
        protected internal abstract string fget_Version();
        protected internal abstract void fset_Version(string _value );
        #endregion /*** Version ***/

        #region Property_XML
        /// <summary>
        /// Document XML.
        /// </summary>
        public LorlaRel.RTL.TStrings XML
        {
            // XML exposes the document as a TStrings from LorlaRel.RTL.
            get { return fget_XML(); }
            // Assigning XML hands the whole TStrings to fset_XML. Whether it reparses at once or
            // only on Active or Refresh is the engine's choice.
            set { fset_XML( value ); }
        }
        protected internal abstract LorlaRel.RTL.TStrings fget_XML();
        protected internal abstract void fset_XML(LorlaRel.RTL.TStrings _value );
        #endregion /*** XML ***/

        #endregion

        /// <summary>
        /// Create (attached) a new child node of specific name.
        /// If namespace declaration does exists (per document's element) it automatically adds prefix to node name.
        /// </summary>
        /// <param name="_name">child node name</param>
        /// <returns>created node</returns>
        /// 
        public abstract IXMLNode AddChild( string _name );
        /// <summary>
        /// Create a new child node of specific name with a given namespace uri.
        /// </summary>
        /// <param name="_name">child node name</param>
        /// <param name="_uri">namespace uri</param>
        /// <returns>created node</returns>
        /// 
        public abstract IXMLNode AddChild( string _name, string _uri );
        /// <summary>
        /// Create (detached) a new element of specific name with a given namespace uri.
        /// If the namespace declaration exists this function add prefix of namespace automatically to element.
        /// </summary>
        /// <param name="_name">element node name</param>
        /// <param name="_uri">namespace uri</param>
        /// <returns>created node</returns>
        /// 
        public abstract IXMLNode CreateElement( string _name, string _uri );
        /// <summary>
        /// Create (detached) a new node of specific name and type with a given data/child nodes.
        /// Namespace prefix is added based on namespace declaration on the root element.
        /// </summary>
        /// <param name="_name">child node name</param>
        /// <param name="_type">node type</param>
        /// <param name="_data">node value</param>
        /// <returns>
        /// created node
        /// </returns>
        /// 
        public abstract IXMLNode CreateNode( string _name, TNodeType _type = TNodeType.ntElement, string _data = "" );
        /// <summary>
        /// Generate prefix for specific node.
        /// </summary>
        /// <param name="_node">node</param>
        /// <returns>
        /// generated prefix
        /// </returns>
        /// 
        public abstract string GeneratePrefix( IXMLNode _node );
        /// <summary>
        /// Proves if the document is empty or not.
        /// </summary>
        /// <returns>
        /// true if the document is empty. false otherwise.  
        /// </returns>
        /// 
        public abstract bool IsEmptyDoc();
        /// <summary>
        /// Load XML document from file.
        /// </summary>
        /// <param name="_path">file path</param>
        /// 
        public abstract void LoadFromFile( string _path );
        /// <summary>
        /// Load XML document from stream.
        /// </summary>
        /// <param name="_strm">stream</param>
        /// <param name="_enct">encoding type</param>
        /// 
        public abstract void LoadFromStream( Stream _strm, TXMLEncodingType _enct = TXMLEncodingType.xetUnknown );
        /// <summary>
        /// Load XML document from string.
        /// </summary>
        /// <param name="_xml">XML document</param>
        /// 
        public abstract void LoadFromXML( string _xml );
        /// <summary>
        /// Refresh node document for external changes (XML provider, etc.).
        /// </summary>
        /// 
        public abstract void Refresh();
        /// <summary>
        /// Ensure node synchronization with source .XML.
        /// </summary>
        /// 
        public abstract void Resync();
        /// <summary>
        /// Write XML document to file.
        /// </summary>
        /// <param name="_path">file path</param>
        /// 
        public abstract void SaveToFile( string _path );

        /// <summary>
        /// Save XML document to stream.
        /// </summary>
        /// <param name="_strm">stream</param>
        /// 
        public abstract void SaveToStream( Stream _strm );
        /// <summary>
        /// Write XML document to string.
        /// </summary>
        /// <param name="_xml">XML document</param>
        /// 
        public abstract void SaveToXML( ref string _xml );
        
    }

    /// <summary>
    /// Exceptions raised by XML processing related routines.
    /// </summary>
    public class EXMLDocError : Exception
    {
        /// <summary>
        /// Create Exception.
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        public EXMLDocError( System.Runtime.Serialization.SerializationInfo info,
                             System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) { }
        /// <summary>
        /// Create Exception.
        /// </summary>
        /// <param name="message">info</param>
        /// <param name="innerException">'inner' exception</param>
        public EXMLDocError( string message,
                             Exception innerException
                           ) : base( message, innerException ) { }
        /// <summary>
        /// Create Exception.
        /// </summary>
        /// <param name="message">info</param>
        public EXMLDocError( string message
                           ) : base( message ) { }
        /// <summary>
        /// Create Exception.
        /// </summary>
        public EXMLDocError( ) : base( ) { }
    }
}
