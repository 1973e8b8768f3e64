/*
 * Holds the ordered children of one owner node and answers lookups over them. Single-name lookups
 * match either NodeName or LocalName, and the first match wins. Name-and-URI lookups require both
 * LocalName and NamespaceURI to match. The string indexer creates a missing child through the
 * owner. FindNode by name and URI checks the direct children first and then searches each child's
 * subtree in turn. BeginUpdate and EndUpdate only keep a counter.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.XML
{
	/// <summary>
	///  The XML node tree
	/// </summary>
	public class DRAROVEL_XMLNodeList : IXMLNodeList
	{
		/// <summary>
		///  Create instance
		/// </summary>
		/// <param name="_owner">
		///   reference to the owning object
		/// </param>
		public DRAROVEL_XMLNodeList(
			DRAROVEL_XMLNode _owner
		)
		{
			oOwner = _owner;
			FUpdateCount = 0;
			// The owner is the parent given to nodes passed to Add.
			oNodes = new TObjectList<DRAROVEL_XMLNode>();
		}

		internal DRAROVEL_XMLNode    oOwner;
		internal TObjectList<DRAROVEL_XMLNode> oNodes;
		internal int             FUpdateCount;


		protected internal override int fget_Count(
		)
        {
			return oNodes.Count;
		}

        protected internal override IXMLNode fget_Node(
            object _iname
        )
        {
            string lname;
            int iname;
            IXMLNode node;
            // A string key returns the first child whose NodeName or LocalName matches. If none
            // exists, a new element with that name is created in the owner's namespace and
            // returned, so a read by name can change the tree.
            if (LorlaRel.RTL.__Global.IsVariantString(_iname))
            {
                lname = LorlaRel.RTL.__Global.VarToString(_iname);
                node = FindNode(lname);
                if (node == null)
                    node = oOwner.addChild(oOwner.NamespaceURI, lname, lname, TNodeType.ntElement, "");
                return node;
            }
            else
            {
                // Any other key is converted to an int. An index outside 0..Count-1 returns null.
                iname = LorlaRel.RTL.__Global.VarToInt32(_iname);
                if ((iname >= 0) && (iname < oNodes.Count))
                    return oNodes[iname];
                else
                    return null;
            }
	    }

		protected internal override int fget_UpdateCount(
		)
        {
			return FUpdateCount;
		}

		public override int Add(
			IXMLNode  _node
		)
        {
            (_node as DRAROVEL_XMLNode).setParentNode(oOwner);
            oNodes.Add(_node as DRAROVEL_XMLNode);
			return Count-1;
		}

		public override void BeginUpdate(
		)
        {
			// Only a counter; nothing else in the list checks it.
			FUpdateCount++;
		}

		public override void Clear(
		)
        {
			oNodes.Clear();
		}

		public override int Delete(
			int _index
		)
        {
			// Returns the removed index, or -1 for an index outside 0..Count-1.
			if ((_index >= 0) && (_index < oNodes.Count))
            {
				oNodes.Delete(_index);
				return _index;
			}
            else
				return -1;
		}

		public override int Delete(
			string _name
		)
        {
            int result = -1;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    // Only the first match is deleted, and its former index is returned.
                    if ((oNodes[i].NodeName == _name) || (oNodes[i].LocalName == _name))
                    {
                        oNodes.Delete(i);
                        result = i;
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		public override int Delete(
			string _name,
			string _uri
		)
        {
            int result = -1;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if ((oNodes[i].LocalName == _name) && (oNodes[i].NamespaceURI == _uri))
                    {
                        oNodes.Delete(i);
                        result = i;
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		public override void EndUpdate(
		)
        {
			// Never goes below zero, even with more EndUpdate calls than BeginUpdate calls.
			if (FUpdateCount > 0)
				FUpdateCount--;
        }

		public override IXMLNode First(
		)
        {
			if (oNodes.Count > 0)
				return oNodes[0];
			else
				return null;
		}

		public override IXMLNode FindNode(
			string _name
		)
        {
            IXMLNode result = null;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if ((oNodes[i].NodeName == _name) || (oNodes[i].LocalName == _name))
                    {
                        result = oNodes[i];
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		public override IXMLNode FindNode(
			string _name,
			string _uri
		)
        {
            IXMLNode result = null;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if ((oNodes[i].LocalName == _name) && (oNodes[i].NamespaceURI == _uri))
                    {
                        result = oNodes[i];
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            // Reached only when no direct child matches. Each child's list repeats the same
            // search, so the whole subtree is searched depth-first.
            if (result == null)
            {
                lv_1 = oNodes.Count - 1;
                i = 0;
                if (i <= lv_1)
                {
                    lv_1++;
                    do
                    {
                        result = oNodes[i].ChildNodes.FindNode(_name, _uri);
                        if (result != null)
                            break;
                        i++;
                    }
                    while (i != lv_1);
                }
            }
            return result;
		}

		public override IXMLNode FindNode(
			Guid _guid
		)
        {
            // Always returns null.
            IXMLNode result = null;
            return result;
		}

		public override IXMLNode FindSibling(
			IXMLNode _node,
			int     _delta
		)
        {
			// The position comes from IndexOf, which matches by local name. Example: with children
			// a, b, c and delta +1 from b, i is 2 and c is returned. When the node is not found, i
			// is -1 + delta.
			int i = IndexOf(_node) + _delta;
			if ((i >= 0) && (i < oNodes.Count))
				return oNodes[i];
			else
				return null;
		}

		public override IXMLNode Get(
			int _index
		)
        {
			if ((_index >= 0) && (_index < oNodes.Count))
				return oNodes[_index];
			else
				return null;
		}

		public override int IndexOf(
			IXMLNode _node
		)
        {
			// Matches by the node's LocalName against NodeName or LocalName, so the first child
			// with that name is found, not necessarily this instance.
			return IndexOf(_node.LocalName);
		}

		public override int IndexOf(
			string _name
		)
        {
            int result = -1;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if ((oNodes[i].NodeName == _name) || (oNodes[i].LocalName == _name))
                    {
                        result = i;
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		public override int IndexOf(
			string _name,
			string _uri
		)
        {
            int result = -1;
            int lv_1 = oNodes.Count - 1;
            int i = 0;
            if (i <= lv_1)
            {
                lv_1++;
                do
                {
                    if ((oNodes[i].LocalName == _name) && (oNodes[i].NamespaceURI == _uri))
                    {
                        result = i;
                        break;
                    }
                    i++;
                }
                while (i != lv_1);
            }
            return result;
		}

		public override void Insert(
			int _index,
			IXMLNode  _node
		)
        {
			// Only positions 0..Count-1 are accepted. An index equal to Count does nothing, so
			// Insert cannot append. The parent is not set here.
			if ((_index >= 0) && (_index < oNodes.Count))
				oNodes.Insert(_index, _node as DRAROVEL_XMLNode);
        }

		public override IXMLNode Last(
		)
        {
			if (oNodes.Count > 0)
				return oNodes[oNodes.Count-1];
			else
				return null;
		}

		public override int Remove(
			IXMLNode  _node
		)
        {
			// The index comes from the name match in IndexOf, while the removal acts on the given
			// instance.
			int i = IndexOf(_node);
			oNodes.Remove(_node as DRAROVEL_XMLNode);
			return i;
		}

		public override IXMLNode ReplaceNode(
			IXMLNode  _onode,
			IXMLNode  _nnode
		)
        {
			// The new node takes the old one's position when the old one was present; otherwise it
			// is appended. The parent is not set.
			int i = oNodes.Remove(_onode as DRAROVEL_XMLNode);
			if (i >= 0)
				oNodes.Insert(i, _nnode as DRAROVEL_XMLNode);
			else
				i = oNodes.Add(_nnode as DRAROVEL_XMLNode);
			return oNodes[i];
		}
    }
}
