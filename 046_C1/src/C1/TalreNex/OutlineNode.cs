/*
 * A node of the document outline tree, with a caption, a link target, an icon kept through a
 * dictionary link, a generated flag and a child collection created on first use. The tree is held
 * together by the collections: a node's Parent is the owner of the collection that contains it,
 * and a top-level node's collection is owned by the document. Depth, RootNode and Document all
 * walk up this chain. Native serialization writes ids 1 to 5, and on reading the containing
 * collection is taken from the reader context.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Runtime;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	[ClassSerialization(true)]
	internal class OutlineNode : ICollectionOwner, IOwnedCollectionItem, IDictionaryItemLinkOwner, ICloneable, IC1NativeSerializable
	{
		[MemberMarker]
		private OutlineNodeCollection _owner;

		[XmlElement("Children"), SerializationType(C1TypeSerializationEnum.None), SerializationOptions(false, true)]
		private OutlineNodeCollection _children;

		[XmlElement("LinkTarget")]
		private C1LinkTarget _linkTarget;

		[XmlAttribute("Caption")]
		private string _caption;

		[XmlElement("Icon"), SerializationType(C1TypeSerializationEnum.Content)]
		private DictionaryIconLink _iconLink;

		[XmlAttribute("Generated"), DefaultValue(false)]
		private bool _generated;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ChildrenTag = 1;

		private const int c_pidChildren = 1;

		private const int c_pidLinkTarget = 2;

		private const int c_pidCaption = 3;

		private const int c_pidIconLink = 4;

		private const int c_pidGenerated = 5;

		[XmlAttribute("Location"), FieldMarker]
		private IDocumentLocation SerializeLocation
		{
			get
			{
				if (_linkTarget is C1LinkTargetDocumentLocation c1LinkTargetDocumentLocation)
				{
					return c1LinkTargetDocumentLocation.DocumentLocation;
				}
				return null;
			}
			set
			{
				_linkTarget = new C1LinkTargetDocumentLocation(value);
			}
		}

		private bool ShouldSerializeLocation()
		{
			// Always false, so this view is never written to XML.
			return false;
		}

		internal bool Generated
		{
			get
			{
				return _generated;
			}
			set
			{
				_generated = value;
			}
		}

		public OutlineNode()
		{
			// The node passes itself as the link owner, so icon names resolve through the
			// dictionary of the document the node belongs to.
			_iconLink = new DictionaryIconLink((IDictionaryItemLinkOwner)this);
		}

		public OutlineNode(string caption)
			: this()
		{
			_caption = caption;
			_linkTarget = null;
		}

		public OutlineNode(string caption, IDocumentLocation location)
			: this()
		{
			_caption = caption;
			_linkTarget = new C1LinkTargetDocumentLocation(location);
		}

		public OutlineNode(string caption, C1LinkTarget linkTarget)
			: this()
		{
			_caption = caption;
			_linkTarget = linkTarget;
		}

		public OutlineNode(string caption, IDocumentLocation location, Icon icon)
			: this(caption, location)
		{
			// The icon is applied after the chained constructor has set the caption and the
			// location.
			_iconLink.LinkedIcon = icon;
		}

		public OutlineNode CreateCopy()
		{
			// The copy starts with no owner and no children; only the link target, caption, icon
			// link and flag are carried over.
			OutlineNode outlineNode = new OutlineNode();
			outlineNode._linkTarget = _linkTarget;
			outlineNode._caption = _caption;
			outlineNode._iconLink.AssignFrom(_iconLink);
			outlineNode._generated = _generated;
			return outlineNode;
		}

		internal virtual void NS_Serialize(NativeWriter writer)
		{
			writer.WriteListField(1, _children, OwnedCollectionSerializer.Instance, false);
			writer.WriteNestedFieldIfNotNull(2, _linkTarget, false, true);
			writer.WriteStringFieldIfNotEmpty(3, _caption);
			writer.WriteNestedFieldIfNotNull(4, _iconLink, false, false);
			// Written only when it differs from false.
			writer.WriteBooleanFieldIfChanged(5, _generated, false);
		}

		internal virtual void NS_Deserialize(NativeReader reader)
		{
			// The parent collection must come from the context, because nothing in the stream sets
			// _owner.
			_owner = (OutlineNodeCollection)((NativeReaderContext)reader).Context.ParentObject;
			while (reader.ReadFlag())
			{
				NS_DeserializeProp(reader);
			}
		}

		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			// Ids outside 1 to 5 match no case and are not handled here.
			switch (reader.Position)
			{
			case 1:
				// The existing child collection is passed in as the read target.
				_children = (OutlineNodeCollection)reader.ReadObject(_children, OwnedCollectionSerializer.Instance, typeof(OutlineNodeCollection));
				break;
			case 2:
				_linkTarget = (C1LinkTarget)reader.ReadObject(_linkTarget, null, null);
				break;
			case 3:
				Caption = reader.ReadString();
				break;
			case 4:
				// The icon is read into the existing link object, and the returned value is not
				// used.
				reader.ReadObject(_iconLink, null, null);
				break;
			case 5:
				Generated = reader.ReadBoolean();
				break;
			}
		}

		public C1LinkTarget LinkTarget
		{
			get
			{
				return _linkTarget;
			}
			set
			{
				_linkTarget = value;
			}
		}

		public OutlineNodeCollection ContainingCollection
		{
			get
			{
				return _owner;
			}
		}

		public OutlineNode Parent
		{
			get
			{
				if (_owner != null)
				{
					// The collection's owner is a node only for nested nodes; a top-level node's
					// collection is owned by the document, so it has no Parent.
					return ((OwnedCollection)_owner).Owner2 as OutlineNode;
				}
				return null;
			}
		}

		public int Depth
		{
			// Counts the steps up to the top. Example: a top-level node has depth 0 and a child of
			// it has depth 1.
			get
			{
				int num = 0;
				OutlineNode outlineNode = this;
				while (outlineNode.Parent != null)
				{
					outlineNode = outlineNode.Parent;
					num++;
				}
				return num;
			}
		}

		[Obsolete("Use LinkTarget instead.")]
		public IDocumentLocation DocumentLocation
		{
			get
			{
				if (_linkTarget is C1LinkTargetDocumentLocation c1LinkTargetDocumentLocation)
				{
					return c1LinkTargetDocumentLocation.DocumentLocation;
				}
				return null;
			}
			set
			{
				_linkTarget = new C1LinkTargetDocumentLocation(value);
			}
		}

		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}
		}

		public Icon Icon
		{
			get
			{
				return _iconLink.LinkedIcon;
			}
			set
			{
				_iconLink.LinkedIcon = value;
			}
		}

		public string IconKey
		{
			get
			{
				return _iconLink.ItemName;
			}
			set
			{
				_iconLink.ItemName = value;
			}
		}

		public OutlineNodeCollection Children
		{
			get
			{
				if (_children == null)
				{
					_children = new OutlineNodeCollection(this);
				}
				return _children;
			}
		}

		public bool HasChildren
		{
			get
			{
				if (_children != null)
				{
					return _children.Count > 0;
				}
				return false;
			}
		}

		public OutlineNode RootNode
		{
			// Returns the topmost ancestor, not this node. Example: for a grandchild C under B
			// under top-level A, it walks from B to A and returns A. For A itself it returns null.
			get
			{
				OutlineNode outlineNode = Parent;
				if (outlineNode != null)
				{
					while (outlineNode.Parent != null)
					{
						outlineNode = outlineNode.Parent;
					}
				}
				return outlineNode;
			}
		}

		public C1PrintDocument Document
		{
			// A top-level node reads the document from its own collection's owner, and any deeper
			// node reads it from the root's collection. A node with no owner gets null.
			get
			{
				OutlineNode rootNode = RootNode;
				if (rootNode == null)
				{
					if (_owner == null)
					{
						return null;
					}
					return ((OwnedCollection)_owner).Owner2 as C1PrintDocument;
				}
				return ((OwnedCollection)rootNode.ContainingCollection).Owner2 as C1PrintDocument;
			}
		}

		object IOwnedCollectionItem.Owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = (OutlineNodeCollection)value;
			}
		}

		/// <summary>
		/// The node owns its child collection but takes no action on any of its change
		/// notifications.
		/// </summary>
		void ICollectionOwner.OnClearComplete(object sender)
		{
		}

		void ICollectionOwner.OnClear(object sender)
		{
		}

		void ICollectionOwner.OnInsertComplete(object sender, int index, object item)
		{
		}

		void ICollectionOwner.OnInsert(object sender, int index, object item)
		{
		}

		void ICollectionOwner.OnRemove(object sender, int index, object item)
		{
		}

		void ICollectionOwner.OnRemoveComplete(object sender, int index, object item)
		{
		}

		void ICollectionOwner.OnSetComplete(object sender, int index, object oldValue, object newValue)
		{
		}

		void ICollectionOwner.OnSet(object sender, int index, object oldValue, object newValue)
		{
		}

		Dictionary IDictionaryItemLinkOwner.Dictionary
		{
			// Null while the node is outside a document, so the icon link then has no dictionary
			// to search.
			get
			{
				if (Document == null)
				{
					return null;
				}
				return Document.Dictionary;
			}
		}

		object ICloneable.Clone()
		{
			return CreateCopy();
		}

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}
	}
}
