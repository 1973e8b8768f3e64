/*
 * Input parameters for picking a tag value from a list: a display type (combo box by default), a
 * visible item count, and a collection of items that each pair a name with an object value. The
 * parameters object owns its item collection through ICollectionOwner, but ignores every
 * notification from that collection. Items is created lazily on first access or by the params
 * constructor. In the native format it is written through ObjectOwnedCollectionSerializer,
 * alongside the type and count, which are written only when they differ from their defaults.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    /// <summary>
    /// Input parameters for list tags input
    /// </summary>
	internal class TagListInputParams : TagInputParams, ICollectionOwner
    {
        public TagListInputParams()
        {
        }
        public TagListInputParams(TagListInputParamsTypeEnum type, params TagListInputParamsItem[] items)
            : this()
        {
            _type = type;
            // Passing null leaves _items null. Calling with no items passes an empty array, which
            // creates an empty collection, so HasItems is still false.
            if (items != null)
            {
                _items = new TagListInputParamsItemCollection(this);
                foreach (TagListInputParamsItem item in items)
                    _items.AddItem(item);
            }
        }
        #region object model --------------------------------------------------
        [XmlAttribute("Type")]
        [DefaultValue(DefaultType)]
        private TagListInputParamsTypeEnum _type = DefaultType;

        [XmlAttribute("VisibleItemCount")]
        [DefaultValue(DefaultVisibleItemCount)] 
        private int _visibleItemCount = DefaultVisibleItemCount;
            
        [XmlElement("Items")]
        [SerializationType(C1TypeSerializationEnum.None)]
        private TagListInputParamsItemCollection _items;

        [EditorBrowsable (EditorBrowsableState.Never)]
        internal const int PidFirst = TagInputParams.SerializationStartId + 1000; 
        #region serialization
        private const int c_pidType = PidFirst + 0;
        private const int c_pidVisibleItemCount = PidFirst + 1;
        private const int c_pidItems = PidFirst + 2;
        #endregion
        #region NS serialization
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteVarInt64FieldIfChanged(c_pidType, (int)_type, (int)DefaultType);
            writer.WriteInt32FieldIfChanged(c_pidVisibleItemCount, _visibleItemCount, DefaultVisibleItemCount);
            // Items are written every time through WriteListField, with no default check here,
            // unlike the two fields above.
            writer.WriteListField(c_pidItems, _items, ObjectOwnedCollectionSerializer.Instance, false);
        }
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidType : _type = (TagListInputParamsTypeEnum)(int)reader.ReadVarInt64(); break;
                case c_pidVisibleItemCount : _visibleItemCount = reader.ReadInt32(); break;
                // The existing collection is passed to ReadObject along with its expected type,
                // and the result replaces _items.
                case c_pidItems : _items = (TagListInputParamsItemCollection)
                    reader.ReadObject(_items, ObjectOwnedCollectionSerializer.Instance, 
                    typeof(TagListInputParamsItemCollection)); break;
                default : base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion        
        #endregion

        #region Base class overrides -------------------------------------------
        public override void AssignFrom(TagInputParams from)
        {
            base.AssignFrom (from);

            TagListInputParams f = from as TagListInputParams;
            if (f != null)
            {
                _type = f._type;
                _visibleItemCount = f._visibleItemCount;
                // A null source collection makes this one null too. Otherwise the Items getter
                // creates the collection if needed, clears it, and refills it with each source
                // item's CreateCopy result.
                if (f._items == null) 
                    _items = null; 
                else
                {
                    Items.Clear();
                    foreach (TagListInputParamsItem i in f._items)
                        Items.AddItem((TagListInputParamsItem)i.CreateCopy());
                }
            }
        }
        #endregion

        #region property declarations ------------------------------------------
        public TagListInputParamsTypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// True only when a collection exists and holds at least one item. Unlike Items, this never
        /// creates the collection.
        /// </summary>
        public bool HasItems { get { return _items != null && _items.Count > 0; }}
        public TagListInputParamsItemCollection Items 
        {
            get 
            {
                // Because of lazy creation, reading Items on a fresh instance makes _items
                // non-null, and HasItems then sees it as empty.
                if (_items == null)
                    _items = new TagListInputParamsItemCollection(this);
                return _items;
            }
        }
		#endregion

        #region Default values -------------------------------------------------
        internal const TagListInputParamsTypeEnum DefaultType = TagListInputParamsTypeEnum.ComboBox;
        internal const int DefaultVisibleItemCount = 8;
        #endregion

        #region ICollectionOwner members
        /// <summary>
        /// This object is registered as the owner of its item collection. All collection change
        /// notifications are accepted and ignored.
        /// </summary>
        void ICollectionOwner.OnClear(object collection) { }
        void ICollectionOwner.OnClearComplete(object collection) { }
        void ICollectionOwner.OnInsert(object collection, int index, object item) { }
        void ICollectionOwner.OnInsertComplete(object collection, int index, object item) { }
        void ICollectionOwner.OnRemove(object collection, int index, object item) { }
        void ICollectionOwner.OnRemoveComplete(object collection, int index, object item) { }
        void ICollectionOwner.OnSet(object collection, int index, object oldItem, object newItem) { }
        void ICollectionOwner.OnSetComplete(object collection, int index, object oldItem, object newItem) { }
        #endregion
    }

    /// <summary>
    /// A list entry: a name inherited from NamedCollectionItem plus an arbitrary object value,
    /// serialized in the native format under id 1001.
    /// </summary>
    internal class TagListInputParamsItem : NamedCollectionItem
    {
        internal TagListInputParamsItem()
        {
        }
        public TagListInputParamsItem(string name, object value)
        {
            Name = name;
            _value = value;
        }
        #region attributes serialisation
        [XmlElement("Value")]
        [SerializationType(C1TypeSerializationEnum.Default)]
        [IgnoreMarker]
        [FlagMarker]
        private object _value;

        [EditorBrowsable (EditorBrowsableState.Never)]
        internal new const int c_pidFirst = 1001; 
        #region serialize
        private const int c_pidValue = c_pidFirst + 0;
        #endregion
        #region NS serialize
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteNestedObjectFieldIfNotNull(c_pidValue, _value, false, false);
        }
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidValue: _value = reader.ReadObject(null, null, null);break;
                default : base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion NS serialize
        #endregion attributes serialisation
        #region base class overrides
        public override void AssignFrom(NamedCollectionItem source)
        {
            // Only the value is copied. A source of another type is ignored, and the base
            // AssignFrom is not called here.
            TagListInputParamsItem item = source as TagListInputParamsItem;

            if (item != null)
            {
                _value       = item._value;
            }
        }
        #endregion
        #region public define -----
        public override String ToString()
        {
            // Display text falls back from Name to the value's text, then to an empty string. For
            // example, an unnamed item with value 5 shows "5".
            if (String.IsNullOrEmpty(Name))
            {
                if (_value != null)
                    return _value.ToString();
                return String.Empty;
            }
            return Name;
        }
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion
    }
    /// <summary>
    /// Typed named collection of TagListInputParamsItem objects. The string indexer returns null
    /// for a name that IndexOfName does not find.
    /// </summary>
    internal class TagListInputParamsItemCollection : NamedCollection
    {
        internal TagListInputParamsItemCollection()
        {
        }
        public TagListInputParamsItemCollection(ICollectionOwner owner) : base(owner)
        {
        }
        public int AddItem(TagListInputParamsItem item)
        {
            // The Object cast calls the base collection's untyped AddItem.
            return base.AddItem((Object)item);
        }
        public void Remove(TagListInputParamsItem item)
        {
            base.RemoveItem((Object)item);
        }
        public TagListInputParamsItem this[int index]
        {
            get { return (TagListInputParamsItem)InnerList[index]; }
            set { InnerList[index] = value; }
        }
        public TagListInputParamsItem this[string tagName]
        {
            get
            {
                int index = IndexOfName(tagName);
                if (index != -1)
                    return this[index];
                return null;
            }
        }
    }
}
