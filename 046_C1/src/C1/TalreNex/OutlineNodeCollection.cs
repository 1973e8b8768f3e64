/*
 * A typed collection of OutlineNode. Each Add helper builds a node with the matching OutlineNode
 * constructor and returns the index from AddItem. The collection's owner is what
 * OutlineNode.Parent and OutlineNode.Document read, so building it with a parent node nests its
 * items under that node.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Runtime;
using System.Security;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	internal class OutlineNodeCollection : OwnedCollection
	{
		internal OutlineNodeCollection()
		{
		}

		internal OutlineNodeCollection(ICollectionOwner owner)
			: base(owner)
		{
		}

		protected internal override Type CloneableAttribute()
		{
			// Names the item type the base class works with.
			return typeof(OutlineNode);
		}

		public int Add(OutlineNode node)
		{
			// The return value is the index that AddItem reports for the new node.
			return base.AddItem(node);
		}

		public int AddByCaption(string caption)
		{
			return Add(new OutlineNode(caption));
		}

		public int AddWithLocation(string caption, IDocumentLocation location)
		{
			return Add(new OutlineNode(caption, location));
		}

		public int AddWithLinkTarget(string caption, C1LinkTarget linkTarget)
		{
			return Add(new OutlineNode(caption, linkTarget));
		}

		public int AddWithIcon(string caption, IDocumentLocation location, Icon icon)
		{
			return Add(new OutlineNode(caption, location, icon));
		}

		public void Remove(OutlineNode node)
		{
			RemoveItem(node);
		}

		public OutlineNode this[int index]
		{
			get
			{
				return (OutlineNode)GetItem(index);
			}
			set
			{
				SetItem(index, value);
			}
		}
	}
}
