using System;
using System.Collections.Generic;

namespace LorlaRel.XML
{
	/// <summary>
	///   The XML node tree
	/// </summary>
	public abstract class IXMLNodeList
	{
        protected internal abstract int fget_Count();

		/// <summary>
		///  Number of nodes.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public int Count
		{
			// Direct children only.
			get { return fget_Count(); }
		}

        protected internal abstract IXMLNode fget_Node(object _iname);

		/// <summary>
		///  List of child nodes
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public IXMLNode this[object _iname]
		{
			// A string key finds a child by name and creates it when it is absent; an integer key
			// reads by position.
			get { return fget_Node(_iname); }
		}

        protected internal abstract int fget_UpdateCount();

		/// <summary>
		///  Updating counter.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		public int UpdateCount
		{
			// The depth of nested BeginUpdate calls.
			get { return fget_UpdateCount(); }
		}

		/// <summary>
		///  Add a new child node.
		/// </summary>
		/// <param name="_node">
		///   child node
		/// </param>
		/// <returns>
		///  index of a new node in NodeList
		/// </returns>
		public abstract int Add(
			 IXMLNode  _node
		); 

		/// <summary>
		///  Begin updating child nodes
		/// </summary>
		public abstract void BeginUpdate(
		);

		/// <summary>
		///  Remove all child nodes from the collection.
		/// </summary>
		public abstract void Clear(
		);

		/// <summary>
		///  Remove a child from the collection.
		/// </summary>
		/// <param name="_index">
		///   index of node to be deleted.
		/// </param>
		/// <returns>
		///  zero-based index of the deleted node or -1 id node nit found
		/// </returns>
		public abstract int Delete(
			 int      _index
		);

		/// <summary>
		///  Remove a child from the collection.
		/// </summary>
		/// <param name="_name">
		///   name of node to be deleted.
		/// </param>
		/// <returns>
		///  zero-based index of the deleted node or -1 id node nit found
		/// </returns>
		public abstract int Delete(
			 string    _name
		);

		/// <summary>
		///  Remove a child from the collection.
		/// </summary>
		/// <param name="_name">
		///   name of node to be deleted.
		/// </param>
		/// <param name="_uri">
		///   namespace URI
		/// </param>
		/// <returns>
		///  zero-based index of the deleted node or -1 id node nit found
		/// </returns>
		public abstract int Delete(
			 string    _name,
			 string    _uri
		);

		/// <summary>
		///  Finish updating child nodes
		/// </summary>
		public abstract void EndUpdate(
		);

		/// <summary>
		///  Returns first node from the collection.
		/// </summary>
		public abstract IXMLNode First(
		);

		/// <summary>
		///  Find node by a local name or node name
		/// </summary>
		public abstract IXMLNode FindNode(
			 string    _name
		); 

		/// <summary>
		///  Find node by a local name and namespace URI
		/// </summary>
		public abstract IXMLNode FindNode(
			 string    _name,
			 string    _uri
		);

		/// <summary>
		///  Find node by GUID (for TREE_ENV_MARKER nodes)
		/// </summary>
		public abstract IXMLNode FindNode(
			 Guid      _guid
		);

		/// <summary>
		///  Find a sibling node (-1 to get previous, +1 for next)
		/// </summary>
		/// <param name="_node">
		///   reference object
		/// </param>
		/// <param name="_delta">
		///   index delta
		/// </param>
		public abstract IXMLNode FindSibling(
			 IXMLNode  _node,
			 int       _delta
		);

		/// <summary>
		///  Returns node from the collection at the specified index .
		/// </summary>
		public abstract IXMLNode Get(
			 int      _index
		);

		/// <summary>
		///  Returns node index within the list by comparison of pointers.
		/// </summary>
		public abstract int IndexOf(
			 IXMLNode  _node
		);

		/// <summary>
		///  Return node index within the list by node name
		/// </summary>
		public abstract int IndexOf(
			 string    _name
		);

		/// <summary>
		///  Return node index within the list by node local name and namespace URI
		/// </summary>
		public abstract int IndexOf(
			 string    _name,
			 string    _uri
		);

		/// <summary>
		///  Insert a new child node at a given index
		/// </summary>
		/// <param name="_index">
		///   position at which a new node is to be inserted
		/// </param>
		/// <param name="_node">
		///   child node
		/// </param>
		public abstract void Insert(
			 int       _index,
			 IXMLNode  _node
		);

		/// <summary>
		///  Returns last node from the collection.
		/// </summary>
		/// <returns>
		///  last node from the collection
		/// </returns>
		public abstract IXMLNode Last(
		);

		/// <summary>
		///  Remove a child node from child nodes list.
		/// </summary>
		/// <param name="_node">
		///   child node
		/// </param>
		/// <returns>
		///  index of previous occurence of a given node
		/// </returns>
		public abstract int Remove(
			 IXMLNode  _node
		);


		/// <summary>
		///  Replace a child node in child nodes list.
		/// </summary>
		/// <param name="_onode">
		///   child node to be replaced
		/// </param>
		/// <param name="_nnode">
		///   child node to replace with
		/// </param>
		/// <returns>
		///  reference to replacing node
		/// </returns>
		public abstract IXMLNode ReplaceNode(
			 IXMLNode  _onode,
			 IXMLNode  _nnode
		);
    }
}
