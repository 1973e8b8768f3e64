/*
 * Holds the tree of render objects and the inline content of paragraphs. RenderObjectCollection
 * stores child render objects and keeps a name-to-object table in step through its insert, set,
 * remove and clear hooks, so names are unique within one collection. RenderParagraph owns a
 * ParagraphObjectCollection of ParagraphText and ParagraphImage items, and each item reaches its
 * paragraph and document through that collection's owner. Copying goes through CreateSame followed
 * by AssignFrom. Native serialization writes each field under a numeric id and reads it back by
 * switching on the current id, passing ids it does not handle to the base class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	#region RenderObjectCollection

	/// <summary>
	/// Name lookups cover only the direct items of this collection. Descendants are reached through
	/// each item's own children collection, as FindWithAnchor and CountAll do.
	/// </summary>
	internal class RenderObjectCollection : OwnedCollection, IRenderObjectCollection
	{
		/// <summary>
		/// Maps each non-empty item name to its item. It stays null until the first named item is
		/// registered, and a clear sets it back to null.
		/// </summary>
		private RenderObjectNameTable _impl;

		#region Ctors

		internal RenderObjectCollection()
		{
		}


		internal RenderObjectCollection(ICollectionOwner owner) : base(owner)
		{
		}
		#endregion

		#region overrides

		/// <summary>
		/// Dropping the table rather than emptying it puts the collection back in the state of a
		/// new one, where every name lookup returns null.
		/// </summary>
		protected override void OnClearComplete()
		{
			_impl = null;
		}

		/// <summary>
		/// Releases the removed item's name so that a later item may use it. When no name was ever
		/// registered there is no table and nothing to do.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			if (_impl != null)
				_impl.Remove(((RenderObject)value).Name);
		}

		/// <summary>
		/// The new item's name was registered in OnSet, before the replacement took effect; only
		/// the old name is released here, unless the new item now holds it.
		/// </summary>
		protected override void OnSetComplete(int index, object oldVal, object newVal)
		{
			base.OnSetComplete(index, oldVal, newVal);
			if (_impl != null && ((RenderObject)oldVal).Name != ((RenderObject)newVal).Name)
			{
				_impl.Remove(((RenderObject)oldVal).Name);
			}
		}

		/// <summary>
		/// Releases the old name first, so replacing an item with one of the same name does not
		/// trip the duplicate check. If another item already holds the new name, RegisterName
		/// throws; the old name is then registered again for the old item and the exception
		/// propagates, so the table is left as it was.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			base.OnSet(index, oldValue, newValue);
			string oldName = ((RenderObject)oldValue).Name;
			if (_impl != null && oldName != null)
				_impl.Remove(oldName);
			try
			{
				RegisterName((RenderObject)newValue, ((RenderObject)newValue).Name);
			}
			catch
			{
				RegisterName((RenderObject)oldValue, oldName);
				throw;
			}
		}

		/// <summary>
		/// Registers the name before the item is stored, so a duplicate name throws from this hook.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			base.OnInsert (index, value);
			RegisterName((RenderObject)value, ((RenderObject)value).Name);
		}

		protected internal override Type AllowedItemType()
		{
			return typeof(RenderObject);
		}

		#endregion
		#region Internal

		/// <summary>
		/// Counts items at every depth: each item adds itself plus its descendants. For two items
		/// where the first has three descendants and the second has none, the result is (1 + 3) +
		/// (1 + 0) = 5.
		/// </summary>
		internal int CountAll()
		{
			int count = 0;
			foreach (RenderObject r in this)
			{
				count += 1 + r.GetTotalRecursiveCount();
			}
			return count;
		}

		/// <summary>
		/// Null or empty names are not tracked, so any number of unnamed items may coexist. The
		/// table is created on the first named item. A second item with a registered name throws;
		/// inserting two items both named Header fails on the second.
		/// </summary>
		internal void RegisterName(RenderObject r, string name)
		{
			if (name == null || name.Length == 0) 
				return;
			if (_impl == null)
				_impl = new RenderObjectNameTable();
			if (_impl.ContainsKey(name))
				throw new Exception(string.Format("Item with name [{0}] already exists.", name));
			_impl.Add(name, r);
		}
		#endregion


		#region Public

		/// <summary>
		/// Appends the item through base.AddItem and returns whatever that call returns. The name
		/// is registered by the OnInsert hook.
		/// </summary>
		public int IndexOfItem(RenderObject r)
		{
			return base.AddItem(r);
		}

		public void RemoveItem(RenderObject r)
		{
			base.RemoveItem(r);
		}

		public void InsertItem(int index, RenderObject r)
		{
			base.InsertItem(index, r);
		}
		/// <summary>
		/// When no item has the name, FindByName yields null, and that null is what gets passed to
		/// IndexOf.
		/// </summary>
		public int IndexOfName(string name)
		{
			RenderObject r = FindByName(name);
			return base.IndexOf(r);
		}

		/// <summary>
		/// Returns null for an empty name, a missing or empty table, or an unknown name, because
		/// the Hashtable indexer yields null for a missing key.
		/// </summary>
		public RenderObject FindByName(string name)
		{
			if (name == null || name.Length == 0 || _impl == null || _impl.Count == 0)
				return null;
			return (RenderObject)_impl[name];
		}

        /// <summary>
        /// Searches depth-first in pre-order: an item's own anchors are checked before its
        /// children, and the first match in collection order wins. With items A then B, where A's
        /// child C and B both resolve the name, C is returned. When nothing matches, anchor is set
        /// to null.
        /// </summary>
        public RenderObject FindWithAnchor(string targetName, out C1Anchor anchor)
        {
            foreach (RenderObject r in this)
            {
                if (r.HasAnchors)
                {
                    anchor = r.Anchors.Resolve(targetName);
                    if (anchor != null)
                        return r;
                }
                if (r.HasChildren)
                {
                    RenderObject ret = r._Children.FindWithAnchor(targetName, out anchor);
                    if (ret != null)
                        return ret;
                }
            }
            anchor = null;
            return null;
        }

		/// <summary>
		/// Looks the name up in this collection's table only, so descendants are not found. Returns
		/// null when the name is empty or nothing has been registered.
		/// </summary>
		public RenderObject this[string index]
		{
			get
			{
				if (index == null || index.Length == 0 || _impl == null)
					return null;
				return (RenderObject)_impl[index];
			}
		}

		/// <summary>
		/// The setter replaces the item through UpdateItem. Name bookkeeping for replacements lives
		/// in OnSet and OnSetComplete.
		/// </summary>
		public RenderObject this[int index]
		{
			get 
			{
				return (RenderObject)GetItem(index);
			}
			set
			{
				UpdateItem(index, value);
			}
		}

		/// <summary>
		/// Null when the collection's owner is not a RenderObject.
		/// </summary>
		RenderObject IRenderObjectCollection.Owner2
		{
			get
			{
				return base.Owner as RenderObject;
			}
		}

		int IRenderObjectCollection.ItemCount
		{
			get
			{
				return this.Count;
			}
		}

		RenderObject IRenderObjectCollection.this[int index]
		{
			get
			{
				return this[index];
			}
		}

		int IRenderObjectCollection.IndexOf(RenderObject r)
		{
			return base.IndexOf(r);
		}

		void IRenderObjectCollection.RegisterName(RenderObject r, string name)
		{
			RegisterName(r, name);
		}
		#endregion

		#region RenderObjectNameTable

		private class RenderObjectNameTable : Hashtable
		{
			public RenderObjectNameTable()
			{
			}
		}

		#endregion
	}

	#endregion

	#region RenderParagraph
	/// <summary>
	/// Specifies a RenderObject containing a paragraph of inline text and images.
	/// </summary>
	internal class RenderParagraph : RenderTextBase
	{
		/// <summary>
		/// Created on first access through Objects. Null means the paragraph has no content, and it
		/// is the value PlainText and AssignFrom reset to.
		/// </summary>
		[XmlElement("Content")]
		[CollectionSerialization(false, true)]
		[TypeSerialization(C1TypeSerializationEnum.None)]
		private ParagraphObjectCollection _content;

		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int SerializedContentId = NS_CONTENT;

		/// <summary>
		/// NS_DeserializeProp checks for this id first and passes every other id to the base class.
		/// </summary>
		private const int NS_CONTENT = 0x7D1;

		#endregion

		#region Ctors
		/// <summary>
		/// The overloads without a document pass a null document, then apply the given settings to
		/// EffectiveStyle.
		/// </summary>
		public RenderParagraph() : this((C1PrintDocument)null)
		{
		}

		public RenderParagraph(Style style) : this((C1PrintDocument)null, style)
		{
		}

		public RenderParagraph(Font font) : this((C1PrintDocument)null, font)
		{
		}

		public RenderParagraph(Font font, Color textColor) : this((C1PrintDocument)null, font, textColor)
		{
		}
		
		public RenderParagraph(Font font, Color textColor, AlignHorzEnum textAlignHorz) : this((C1PrintDocument)null, font, textColor, textAlignHorz)
		{
		}

		public RenderParagraph(Font font, AlignHorzEnum textAlignHorz) : this((C1PrintDocument)null, font, textAlignHorz)
		{
		}

		public RenderParagraph(AlignHorzEnum textAlignHorz) : this((C1PrintDocument)null, textAlignHorz)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document) : base(document)
		{
		}
		/// <summary>
		/// Only non-inherited properties are copied from the given style. A null style leaves the
		/// defaults unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Style style) : this(document)
		{
			if (style != null)
                EffectiveStyle.AssignNonInheritedFrom(style);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font) : this(document)
		{
			if (font != null)
				EffectiveStyle.Font = font;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, Color textColor) : this(document, font)
		{
            EffectiveStyle.TextColor = textColor;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, Color textColor, AlignHorzEnum textAlignHorz)
			 : this(document, font, textColor)
		{
            EffectiveStyle.TextAlignHorz = textAlignHorz;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, AlignHorzEnum textAlignHorz)
			: this(document, font)
		{
            EffectiveStyle.TextAlignHorz = textAlignHorz;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, AlignHorzEnum textAlignHorz)
			: this(document)
		{
            EffectiveStyle.TextAlignHorz = textAlignHorz;
		}
		#endregion

		#region Native serialization
		internal override void NS_Serialize(ISerializationWriter serializer)
		{
			base.NS_Serialize(serializer);

			serializer.WriteC1NObject(NS_CONTENT, _content, OwnedCollectionSerializer.Instance, false);
		}

		/// <summary>
		/// Passes the current collection and the expected collection type to the reader, and stores
		/// whatever it returns.
		/// </summary>
		internal override void NS_DeserializeProp(ISerializationReader deserializer)
		{
			if (deserializer.CurrentNSId == NS_CONTENT)
				_content = (ParagraphObjectCollection)deserializer.ReadC1NObject(_content,
					OwnedCollectionSerializer.Instance, typeof(ParagraphObjectCollection));
			else
				base.NS_DeserializeProp(deserializer);
		}

		#endregion

		#region protected overrides

		/// <summary>
		/// Makes an empty paragraph in the same document. Content is filled in later by AssignFrom,
		/// not here.
		/// </summary>
		protected override RenderObject CreateSame()
		{
			return new RenderParagraph(this.Document);
		}

		/// <summary>
		/// Adds the fonts of each inline item's own style after the paragraph's fonts. A paragraph
		/// without content adds no item fonts.
		/// </summary>
		internal override void GetFonts(C1PrintDocument.FontCollector fontStore)
		{
			base.GetFonts(fontStore);
			if (HasContent)
				foreach (ParagraphObject po in Objects)
					po.GetFonts(fontStore);
		}
		#endregion

		/// <summary>
		/// Content is replaced only when the source is also a paragraph. A source with content is
		/// copied into this paragraph's collection, which is created if needed. An empty source
		/// leaves this paragraph with no collection. Any other source type leaves the content
		/// untouched.
		/// </summary>
		public override void AssignFrom(RenderObject r, bool includingPageTextStuff, bool includingContent, 
			bool includingChildren, bool includingName, bool breakLinks, bool resetPageNumbers)
		{
			base.AssignFrom(r, includingPageTextStuff, includingContent, includingChildren, includingName, breakLinks, resetPageNumbers);
			RenderParagraph rp = r as RenderParagraph;
			if (rp != null)
			{
				if (rp.HasContent)
					this.Objects.AssignFrom(rp._content);
				else
					this._content = null;
			}
		}

		#region Public

		/// <summary>
		/// Creates the collection on first use with this paragraph as owner. Reading Objects on an
		/// empty paragraph does not make HasContent true until an item is added.
		/// </summary>
		public ParagraphObjectCollection Objects
		{
			get
			{
				if (_content == null)
					_content = new ParagraphObjectCollection(this);
				return _content;
			}
		}

		/// <summary>
		/// False both when no collection exists and when the collection exists but is empty.
		/// </summary>
		public bool HasContent
		{
			get
			{
				return _content != null && _content.Count > 0;
			}
		}

		public override bool HasText
		{
			get
			{
				return HasContent;
			}
		}

		/// <summary>
		/// Sums each item's Length: a text item contributes its character count and an image counts
		/// as 1. Text "ab", an image and text "c" give 2 + 1 + 1 = 4.
		/// </summary>
		public override int TextLength
		{
			get
			{
				int textLength = 0;
				if (HasContent)
					foreach (ParagraphObject po in _content)
						textLength += po.Length;
				return textLength;
			}
		}

		/// <summary>
		/// The getter joins only text items and skips images, so the same three items give "abc",
		/// of length 3, while TextLength is 4. The setter drops the collection for null or empty
		/// input; otherwise it replaces all items with a single unstyled text item.
		/// </summary>
		public string PlainText
		{
			get
			{
				if (!HasContent)
					return string.Empty;
				StringBuilder sb = new StringBuilder();
				foreach (ParagraphObject po in _content)
				{
					ParagraphText pt = po as ParagraphText;
					if (pt != null)
						sb.Append(pt.Text);
				}
				return sb.ToString();
			}
			set
			{
				if (value == null ||value.Length == 0)
				{
					_content = null;
					return;
				}
				this.Objects.Clear();
				this.Objects.AddText(value);
			}
		}
		#endregion
	}


	#endregion

	#region ParagraphObject

	/// <summary>
	/// Base for the inline items of a paragraph. An item reaches its paragraph through the owning
	/// collection, and its document through that paragraph, so both are null while the item is
	/// outside a collection.
	/// </summary>
	[NativeSerializable(true)]
	internal abstract class ParagraphObject : IStyleOwner, ICloneable, IOwnedCollectionItem, IDocumentLocation, IC1NativeSerializable
	{
		/// <summary>
		/// Back reference to the owning collection. It is set through Owner, through
		/// IOwnedCollectionItem, or from the reader context during deserialization.
		/// </summary>
		[SerializationOwner]
		private ParagraphObjectCollection _collection;

		[XmlElement("Hyperlink")]
		private C1Hyperlink _hyperlink;

		/// <summary>
		/// Created lazily by LocalStyle. Null means the item has no inline style of its own, which
		/// IStyleOwner.HasStyle reports.
		/// </summary>
		[XmlElement("Style")]
		[StyleSerialization]
		[TypeSerialization(C1TypeSerializationEnum.None)]
		private Style _style;

		[XmlElement("UserData")]
		[TypeSerialization(C1TypeSerializationEnum.Default)]
		[ObjectSerialization]
		[PolymorphicSerialization]
		private object _userData;

		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int HyperlinkTag = NS_HYPERLINK;

		/// <summary>
		/// Ids for this base's fields. Subclass overrides handle their own ids and fall back to the
		/// NS_DeserializeProp here for these ones.
		/// </summary>
		private const int NS_HYPERLINK = 1;
		private const int NS_STYLE = 2;
		private const int NS_USER_DATA = 3;

		#endregion

		#region Abstract

		protected abstract int GetLength();

		protected abstract ParagraphObject CreateSame();

		#endregion

		#region Ctors
		public ParagraphObject()
		{
		}
		#endregion

		#region Native serialization
		/// <summary>
		/// Writes the hyperlink, then the style, then the untyped user data. Derived classes call
		/// this before writing their own fields.
		/// </summary>
		internal virtual void NS_Serialize(ISerializationWriter serializer)
		{
			serializer.WriteObject(NS_HYPERLINK, _hyperlink, false, false);
			serializer.WriteStyle(NS_STYLE, _style);
			serializer.WriteUntypedObject(NS_USER_DATA, _userData, false, false);
		}

		/// <summary>
		/// The owner collection is taken from the reader context before any property is read. The
		/// cast requires the reader to be a ReaderAdapter.
		/// </summary>
		internal virtual void NS_Deserialize(ISerializationReader deserializer)
		{
			_collection = (ParagraphObjectCollection)((ReaderAdapter)deserializer).Context.Current;
			while (deserializer.AtNSProp)
			{
				NS_DeserializeProp(deserializer);
			}
		}

		internal virtual void NS_DeserializeProp(ISerializationReader deserializer)
		{
			switch (deserializer.CurrentNSId)
			{
				case NS_HYPERLINK:
					// Passes the existing hyperlink to the reader along with the expected type.
					_hyperlink = (C1Hyperlink)deserializer.ReadC1NObject(_hyperlink, null, typeof(C1Hyperlink));
					break;
				case NS_STYLE:
					_style = deserializer.ReadStyle(_style);
					break;
				case NS_USER_DATA:
					// User data is read with no target and no type, so the object comes entirely
					// from the stream.
					_userData = deserializer.ReadC1NObject(null, null, null);
					break;
			}
		}
		#endregion

		#region protected/internal

		/// <summary>
		/// True only when a local style exists and that style reports it should be serialized.
		/// </summary>
		protected bool ShouldSerializeStyle()
		{
			return _style != null && _style.ShouldSerialize();
		}

		internal virtual void GetFonts(C1PrintDocument.FontCollector fontStore)
		{
			if (_style != null)
				fontStore.AddStyle(_style);
		}

		internal ParagraphObjectCollection Owner
		{
			get
			{
				return _collection;
			}
			set
			{
				_collection = value;
			}
		}
		#endregion

		#region Public

		/// <summary>
		/// Copies the hyperlink as a separate copy and copies the non-inherited local style
		/// properties. A null in the source clears the matching field here. Text or image content
		/// is copied by the overrides.
		/// </summary>
		public virtual void AssignFrom(ParagraphObject po)
		{
			if (po.Hyperlink != null)
				_hyperlink = po.Hyperlink.Copy();
			else
				_hyperlink = null;
			if (po._style != null)
				this.LocalStyle.AssignNonInheritedFrom(po.LocalStyle);
			else
				_style = null;
		}

		/// <summary>
		/// Builds an empty item of the same concrete type through CreateSame, then copies into it
		/// with AssignFrom. The result belongs to no collection.
		/// </summary>
		public ParagraphObject Duplicate()
		{
			ParagraphObject po = CreateSame();
			po.AssignFrom(this);
			return po;
		}

		public C1Hyperlink Hyperlink
		{
			get
			{
				return _hyperlink;
			}
			set
			{
				_hyperlink = value;
			}
		}

		/// <summary>
		/// Reading this property creates an inline style owned by this item, so it also makes
		/// HasStyle true.
		/// </summary>
		public Style LocalStyle
		{
			get
			{
				if (_style == null)
					_style = Style.CreateInlineStyle(this);
				return _style;
			}
		}

		public ParagraphObjectCollection Collection
		{
			get
			{
				return _collection;
			}
		}

		public RenderParagraph Paragraph
		{
			get
			{
				if (_collection != null)
					return _collection.Paragraph;
				return null;
			}
		}

		public C1PrintDocument Document
		{
			get
			{
				if (Paragraph != null)
					return Paragraph.Document;
				return null;
			}
		}

		/// <summary>
		/// Position in the owning collection, or -1 when the item has no collection.
		/// </summary>
		public int Index
		{
			get
			{
				if (_collection != null)
					return _collection.IndexOf(this);
				return -1;
			}
		}

		/// <summary>
		/// Offset of this item within the paragraph, found by summing the lengths of the items
		/// before it. With lengths 5, 1 and 3, the third item's offset is 6. An item not found in
		/// its collection gets the total length; an item with no collection gets -1.
		/// </summary>
		public int Offset
		{
			get
			{
				if (Collection == null)
					return -1;
				int offset = 0;
				foreach (ParagraphObject po in Collection)
				{
					if (po == this)
						break;
					offset += po.Length;
				}
				return offset;
			}
		}

		public int Length
		{
			get
			{
				return GetLength();
			}
		}

		public object UserData
		{
			get
			{
				return _userData;
			}
			set
			{
				_userData = value;
			}
		}
		#endregion

		#region IStyleOwner Members

		/// <summary>
		/// Inline items supply no property values of their own here. Ambient values come through
		/// AmbientParent, which is the owning paragraph.
		/// </summary>
		object IStyleOwner.GetProp(int id, StyleProperty prop)
		{
			return null;
		}

		object IStyleOwner.GetAmbientPropValue(int id, StyleProperty prop)
		{
			return null;
		}

		object IStyleOwner.GetNonAmbientPropValue(int id, StyleProperty prop)
		{
			return null;
		}

		IStyleOwner IStyleOwner.AmbientParent
		{
			get
			{
				return Paragraph;
			}
		}

		bool IStyleOwner.HasStyle
		{
			get
			{
				return _style != null;
			}
		}

		Style IStyleOwner.Style
		{
			get
			{
				return LocalStyle;
			}
		}

		/// <summary>
		/// Uses the paragraph's dictionary, so the item must be inside a paragraph.
		/// </summary>
		Dictionary IStyleOwner.Dictionary
		{
			get
			{
				return ((IStyleOwner)Paragraph).Dictionary;
			}
		}
		#endregion

		#region ICloneable Members

		object ICloneable.Clone()
		{
			return Duplicate();
		}
		#endregion

		#region IOwnedCollectionItem Members

		/// <summary>
		/// Used by the owning collection. The value must be a ParagraphObjectCollection or the cast
		/// throws.
		/// </summary>
		object IOwnedCollectionItem.OwnerCollection
		{
			get
			{
				return _collection;
			}
			set
			{
				_collection = (ParagraphObjectCollection)value;
			}
		}
		#endregion

		#region IC1NativeSerializable Members

		void IC1NativeSerializable.Serialize(ISerializationWriter serializer)
		{
			NS_Serialize(serializer);
		}

		void IC1NativeSerializable.Deserialize(ISerializationReader deserializer)
		{
			NS_Deserialize(deserializer);
		}
		#endregion
	}

	#endregion

	#region ParagraphText

	internal class ParagraphText : ParagraphObject
	{
		[XmlAttribute("Text")]
		private string _text;

		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int TextTag = NS_TEXT;

		/// <summary>
		/// Shares its value with ParagraphImage's image id. Each class checks it only in its own
		/// NS_DeserializeProp.
		/// </summary>
		private const int NS_TEXT = 0x3E9;

		#endregion

		#region Ctors
		public ParagraphText()
		{
		}

		/// <summary>
		/// The style overload copies only the non-inherited properties. The other overloads set
		/// Font, TextColor or TextPosition on the local style, which creates that style.
		/// </summary>
		public ParagraphText(string text, Style style) : this(text)
		{
			if (style != null)
				LocalStyle.AssignNonInheritedFrom(style);
		}

		public ParagraphText(string text) : this()
		{
			_text = text;
		}

		public ParagraphText(string text, Font font) : this(text)
		{
			LocalStyle.Font = font;
		}

		public ParagraphText(string text, Color textColor) : this(text)
		{
			LocalStyle.TextColor = textColor;
		}

		public ParagraphText(string text, TextPositionEnum textPosition) : this(text)
		{
			LocalStyle.TextPosition = textPosition;
		}

		public ParagraphText(string text, Font font, Color textColor) : this(text)
		{
			LocalStyle.Font = font;
			LocalStyle.TextColor = textColor;
		}

		public ParagraphText(string text, Font font, TextPositionEnum textPosition) : this(text)
		{
			LocalStyle.Font = font;
			LocalStyle.TextPosition = textPosition;
		}

		public ParagraphText(string text, Color textColor, TextPositionEnum textPosition) : this(text)
		{
			LocalStyle.TextColor = textColor;
			LocalStyle.TextPosition = textPosition;
		}

		public ParagraphText(string text, Font font, Color textColor, TextPositionEnum textPosition) : this(text)
		{
			LocalStyle.Font = font;
			LocalStyle.TextColor = textColor;
			LocalStyle.TextPosition = textPosition;
		}
		#endregion

		#region Native serialization
		internal override void NS_Serialize(ISerializationWriter serializer)
		{
			base.NS_Serialize(serializer);

			serializer.W(NS_TEXT, _text);
		}

		internal override void NS_DeserializeProp(ISerializationReader deserializer)
		{
			if (deserializer.CurrentNSId == NS_TEXT)
				_text = deserializer.R();
			else
				base.NS_DeserializeProp(deserializer);
		}
		#endregion

		#region protected overrides

		protected override ParagraphObject CreateSame()
		{
			return new ParagraphText();
		}

		/// <summary>
		/// A null text counts as length 0, matching Text returning an empty string.
		/// </summary>
		protected override int GetLength()
		{
			if (_text != null)
				return _text.Length;
			return 0;
		}
		#endregion

		/// <summary>
		/// The text is copied only when the source is also a text item.
		/// </summary>
		public override void AssignFrom(ParagraphObject po)
		{
			base.AssignFrom(po);
			ParagraphText pt = po as ParagraphText;
			if (pt != null)
				_text = pt._text;
		}

		#region Public

		public string Text
		{
			get
			{
				if (_text != null)
					return _text;
				return string.Empty;
			}
			set
			{
				_text = value;
			}
		}
		#endregion
	}

	#endregion

	#region ParagraphImage

	internal class ParagraphImage : ParagraphObject, IDictionaryItemLinkOwner
	{
		[TypeSerialization(C1TypeSerializationEnum.Content)]
		[XmlElement("Image")]
		private DictionaryImageLink _imageLink;

		#region Serialization members

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ImageTag = NS_IMAGE;

		private const int NS_IMAGE = 0x3E9;

		#endregion

		#region Ctors
		/// <summary>
		/// Every constructor chains to this one, so _imageLink is set for every instance and is
		/// owned by this item.
		/// </summary>
		public ParagraphImage()
		{
			_imageLink = new DictionaryImageLink(this);
		}

		public ParagraphImage(Image image, Style style) : this(image)
		{
			if (style != null)
				LocalStyle.AssignNonInheritedFrom(style);
		}

		public ParagraphImage(Image image) : this()
		{
			_imageLink.Image = image;
		}

		public ParagraphImage(string fileName) : this()
		{
			_imageLink.FileName = fileName;
		}
		#endregion

		#region Native serialization
		internal override void NS_Serialize(ISerializationWriter serializer)
		{
			base.NS_Serialize(serializer);

			serializer.WriteObject(NS_IMAGE, _imageLink, false, false);
		}

		/// <summary>
		/// Reads into the link created in the constructor and keeps it in place, without storing
		/// what the reader returns.
		/// </summary>
		internal override void NS_DeserializeProp(ISerializationReader deserializer)
		{
			if (deserializer.CurrentNSId == NS_IMAGE)
				deserializer.ReadC1NObject(_imageLink, null, null);
			else
				base.NS_DeserializeProp(deserializer);
		}
		#endregion

		#region protected overrides

		protected override ParagraphObject CreateSame()
		{
			return new ParagraphImage();
		}

		/// <summary>
		/// An image takes exactly one position when offsets and text lengths are summed.
		/// </summary>
		protected override int GetLength()
		{
			return 1;
		}
		#endregion

		public override void AssignFrom(ParagraphObject po)
		{
			base.AssignFrom(po);
			ParagraphImage pi = po as ParagraphImage;
			if (pi != null)
				_imageLink.AssignFrom(pi._imageLink);
		}

		#region Public

		public Image Picture
		{
			get
			{
				return _imageLink.Image;
			}
			set
			{
				_imageLink.Image = value;
			}
		}

		public string ImagePath
		{
			get
			{
				return _imageLink.FileName;
			}
			set
			{
				_imageLink.FileName = value;
			}
		}
		#endregion

		/// <summary>
		/// Null while the item is not in a paragraph attached to a document.
		/// </summary>
		Dictionary IDictionaryItemLinkOwner.Dictionary
		{
			get
			{
				if (Document != null)
					return Document.Dictionary;
				return null;
			}
		}
	}

	#endregion

	#region ParagraphObjectCollection

	/// <summary>
	/// Holds a paragraph's inline items. Paragraph casts the owner to RenderParagraph.
	/// </summary>
	internal class ParagraphObjectCollection : OwnedCollection
	{
		internal ParagraphObjectCollection()
		{
		}

		internal ParagraphObjectCollection(ICollectionOwner owner) : base(owner)
		{
		}

		protected internal override Type AllowedItemType()
		{
			return typeof(ParagraphObject);
		}

		/// <summary>
		/// Appends the item through base.AddItem and returns that call's result. Each Add method
		/// below calls it, then returns the new item instead.
		/// </summary>
		public int FindIndex(ParagraphObject y)
		{
			return base.AddItem(y);
		}

		public void RemoveItem(ParagraphObject y)
		{
			base.RemoveItem(y);
		}

		#region Convenience inserters for text

		/// <summary>
		/// Each inserter builds a new item, sets its style, position or hyperlink, appends it at
		/// the end, and returns the item so the caller can change it further.
		/// </summary>
		public ParagraphText AddText(string text)
		{
			ParagraphText pt = new ParagraphText(text);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddStyledText(string text, Style style)
		{
			ParagraphText pt = new ParagraphText(text);
            pt.LocalStyle.AssignNonInheritedFrom(style);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddFontText(string text, Font font)
		{
			ParagraphText pt = new ParagraphText(text, font);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddColorText(string text, Color textColor)
		{
			ParagraphText pt = new ParagraphText(text, textColor);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddPositionedText(string text, TextPositionEnum textPosition)
		{
			ParagraphText pt = new ParagraphText(text, textPosition);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddFontColorText(string text, Font font, Color textColor)
		{
			ParagraphText pt = new ParagraphText(text, font, textColor);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddFontPositionText(string text, Font font, TextPositionEnum textPosition)
		{
			ParagraphText pt = new ParagraphText(text, font, textPosition);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddColorPositionText(string text, Color textColor, TextPositionEnum textPosition)
		{
			ParagraphText pt = new ParagraphText(text, textColor, textPosition);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddFullText(string text, Font font, Color textColor, TextPositionEnum textPosition)
		{
			ParagraphText pt = new ParagraphText(text, font, textColor, textPosition);
			FindIndex(pt);
			return pt;
		}
		#endregion

		#region Conv.inserters for text with links

		public ParagraphText AddLinkText(string text, string targetName)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(targetName);
			FindIndex(pt);
			return pt;
		}

		/// <summary>
		/// A null style leaves the item without a local style.
		/// </summary>
		public ParagraphText AddLinkStyledText(string text, string targetName, Style style)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(targetName);
		    if (style != null)
                pt.LocalStyle.AssignNonInheritedFrom(style);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddTargetText(string text, C1LinkTarget linkTarget)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(linkTarget);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddTargetStyledText(string text, C1LinkTarget linkTarget, Style style)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(linkTarget);
            if (style != null)
                pt.LocalStyle.AssignNonInheritedFrom(style);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddObjectLinkText(string text, RenderObject target)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(target);
			FindIndex(pt);
			return pt;
		}

		public ParagraphText AddParagraphLinkText(string text, ParagraphObject target)
		{
			ParagraphText pt = new ParagraphText(text);
			pt.Hyperlink = new C1Hyperlink(target);
			FindIndex(pt);
			return pt;
		}
		#endregion

		#region Conv.inserters for image with links

		public ParagraphImage AddImageLink(Image image, string targetName)
		{
			ParagraphImage pi = new ParagraphImage(image);
			pi.Hyperlink = new C1Hyperlink(targetName);
			FindIndex(pi);
			return pi;
		}

		public ParagraphImage AddImageTarget(Image image, C1LinkTarget linkTarget)
		{
			ParagraphImage pi = new ParagraphImage(image);
			pi.Hyperlink = new C1Hyperlink(linkTarget);
			FindIndex(pi);
			return pi;
		}

		public ParagraphImage AddImageObjectLink(Image image, RenderObject target)
		{
			ParagraphImage pi = new ParagraphImage(image);
			pi.Hyperlink = new C1Hyperlink(target);
			FindIndex(pi);
			return pi;
		}

		public ParagraphImage AddImageParagraphLink(Image image, ParagraphObject target)
		{
			ParagraphImage pi = new ParagraphImage(image);
			pi.Hyperlink = new C1Hyperlink(target);
			FindIndex(pi);
			return pi;
		}
		#endregion

		#region Conv.inserters for images
		public ParagraphImage AddImage(Image image)
		{
			ParagraphImage pi = new ParagraphImage(image);
			FindIndex(pi);
			return pi;
		}

		public ParagraphImage AddImagePath(string fileName)
		{
			ParagraphImage pi = new ParagraphImage(fileName);
			FindIndex(pi);
			return pi;
		}

		public ParagraphImage AddStyledImage(Image image, Style style)
		{
			ParagraphImage pi = new ParagraphImage(image, style);
			FindIndex(pi);
			return pi;
		}
		#endregion


		#region Public
		/// <summary>
		/// The cast throws for an owner that is not a RenderParagraph.
		/// </summary>
		public RenderParagraph Paragraph
		{
			get
			{
				return (RenderParagraph)base.Owner;
			}
		}
		/// <summary>
		/// The setter writes the inner list directly, whereas RenderObjectCollection's indexer goes
		/// through UpdateItem.
		/// </summary>
		public ParagraphObject this[int index]
		{
			get
			{
				return (ParagraphObject)InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}
		#endregion
	}

	#endregion
}
