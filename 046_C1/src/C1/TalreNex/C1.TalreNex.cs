/*
 * Holds named image and icon entries in a dictionary collection and lets other objects refer to
 * them through link objects, either by entry name or by holding a value directly. A link's
 * ResolvedValue returns its direct object when one is set; otherwise the subclass's ResolveValue
 * looks the name up in the owner's Dictionary on every call. The file also holds a document body
 * that owns a lazily created render-object list, document metadata with copy and keyword helpers,
 * and a CollectionBase subclass that passes insert, remove, set and clear events to an owner
 * implementing ICollectionOwner. Every serializable type writes tagged fields through
 * NativeWriter. Reading loops while ReadFlag returns true and dispatches each field on
 * nds.Position; subclasses handle their own tags first and pass any other tag to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.Zip;

namespace C1.TalreNex
{
  #region DictionaryItem
  /// <summary>
  /// Abstract base for dictionary entries. The name is checked for null or empty on the named
  /// constructor and on every later SetName; the parameterless constructor skips the check and
  /// leaves the name unset.
  /// </summary>
  [ClassSerialization(true)]
  internal abstract class DictionaryItem : NamedCollectionItem
  {
    #region Constructors

    /// <summary>
    /// Performs no name check, so an item built this way has no name until SetName or
    /// deserialization supplies one.
    /// </summary>
    internal DictionaryItem()
    {
    }

    /// <summary>
    /// Create new DictionaryItem
    /// </summary>
    /// <param name="name">Name of dictionary item to create</param>
    public DictionaryItem(String name) : base()
    {
      // Null and "" are both rejected with a plain Exception before anything is stored, so a
      // failed construction never leaves a half-named item.
      if (string.IsNullOrEmpty(name))
      {
        throw new Exception("Name of DictionaryItem can't be null or empty.");
      }
      // Stores the already validated name through SetNameDirect rather than going back through the
      // SetName override below.
      SetNameDirect(name);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Applies the same non-empty rule to renames. The throw happens before base.SetName runs, so a
    /// rejected rename keeps the old name.
    /// </summary>
    protected override void SetName(string name)
    {
      if (string.IsNullOrEmpty(name))
      {
        throw new Exception("Name of DictionaryItem can't be null or empty.");
      }
      base.SetName(name);
    }
    #endregion

    #region Overrides

    #endregion

    #region Interface Implementations

    #endregion

    #region Properties

    public Dictionary ParentDictionary
    {
      get
      {
        // Casting a null Collection gives null, so an item not yet added returns null. A
        // collection of any other type throws InvalidCastException.
        return ((Dictionary)Collection);
      }
    }
    #endregion
  }
  #endregion

    #region Dictionary
  /// <summary>
  /// Named collection of DictionaryItem entries. The string indexer returns null for a missing name
  /// instead of throwing.
  /// </summary>
  internal class Dictionary : NamedCollection
  {
    #region Constructors

    internal Dictionary() 
    {}
    internal Dictionary(ICollectionOwner owner) : base(owner)
    {}
    #endregion

    #region Methods

    /// <summary>
    /// Reports DictionaryItem as the item type for this collection to the base class.
    /// </summary>
    protected internal override System.Type CloneableAttribute()
    {
      return typeof(DictionaryItem);
    }
    
    /// <summary>
    /// Appends the item through AddItem, raising insert notifications, and returns its index.
    /// </summary>
    public int Add(DictionaryItem dictionaryItem)
    {
      // The cast to object picks the untyped AddItem, which calls the owner hooks around the list
      // append.
      return AddItem((object)dictionaryItem);
    }

    public void Remove(DictionaryItem dictionaryItem)
    {
      // RemoveItem returns without raising any notification when the item is not in the list.
      RemoveItem(dictionaryItem);
    }

    #endregion

    #region Overrides
    #endregion

    #region Interface Implementations
    #endregion

    #region Properties

    public C1PrintDocument Document
    {
      get
      {
        // Reads the owner through OwnedCollection.Owner2. The `as` cast gives null when there is
        // no owner or the owner is not a C1PrintDocument.
        return ((OwnedCollection)this).Owner2 as C1PrintDocument;
      }
    }

    public new DictionaryItem this[string index]
    {
      get
      {
        // Null and empty keys return null without a search, so callers can pass a link's unset
        // ItemName directly.
        if (index == null || index.Length == 0)
        {
          return null;
        }
        // Example: with "logo" stored at index 0, this["logo"] returns that entry; this["other"]
        // gets -1 from IndexOfName and returns null.
        int i = IndexOfName(index);
        if (i >= 0)
        {
          return (DictionaryItem)GetItem(i);
        }
        else
        {
          return null;
        }
      }
    }
    public new DictionaryItem this[int index]
    {
      get
      {
        // No range check of its own: GetItem reads InnerList, so an out-of-range index throws
        // ArgumentOutOfRangeException.
        return (DictionaryItem)GetItem(index);
      }
      set
      {
        // Goes through SetItem, so the owner's OnSet and OnSetComplete hooks run around the
        // replacement.
        SetItem(index, value);
      }
    }
    #endregion
  }
  #endregion

  #region DictionaryImage
  /// <summary>
  /// Dictionary entry holding one Image. Natively it is written under ImageTypeTag only when an
  /// image is present; for XML the Image element goes through _imageData.
  /// </summary>
  [ClassSerialization(true)]
  internal class DictionaryImage : DictionaryItem
  {
    /// <summary>
    /// Field tag for the image in the native stream, read back by NS_DeserializeProp below.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ImageTypeTag = 1001;
		private const int SignatureVersion = 1001;
		#region Constructors

    public DictionaryImage() : base()
    {}

		/// <summary>
		/// Create new DictionaryImage with specified name
		/// </summary>
		/// <param name="name">Name of image</param>
		public DictionaryImage(String name) : base(name)
		{}

    /// <summary>
    /// Create new DictionaryImage with specified name and image
    /// </summary>
    /// <param name="name">Name of image</param>
    /// <param name="image">Image for DictionaryImage</param>
    public DictionaryImage(String name, Image image)
      : base(name)
    {
      // Keeps a reference to the caller's Image without copying it.
      _image = image;
    }
    #endregion

    #region Classes
    #endregion
    
    #region Methods
    #endregion
    #region Overrides
    #endregion

    #region Interface Implementations

    internal override void NS_Serialize(NativeWriter nss)
    {
      // Base fields are written before the image field. The reader finds fields by tag, so it does
      // not rely on this order.
      base.NS_Serialize(nss);
      // When _image is null nothing is written, and a later read leaves the field at its null
      // default.
      nss.WriteImageFieldIfNotNull(ImageTypeTag, _image);
    }
    internal override void NS_DeserializeProp(NativeReader nds)
    {
      // Called once per field. Only the image tag is handled here; any other tag goes to the base
      // class.
      if (nds.Position == ImageTypeTag)
      {
        _image = nds.ReadImage();
        return;
      }
      base.NS_DeserializeProp(nds);
    }

    /// <summary>
    /// XML view of the image: the getter wraps the current image in a new C1DImageData on each
    /// call, and the setter keeps only the wrapper's Image.
    /// </summary>
    [XmlElement("Image")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DImageData _imageData
    {
      get
      {
        return new C1DImageData(_image);
      }
      set
      {
        _image = value.Image;
      }
    }
    /// <summary>
    /// Both ShouldSerialize methods test only for a non-null image, so an entry without a picture
    /// writes no image element.
    /// </summary>
    protected bool ShouldSerializeImage()
    {
      return _image != null;
    }
    protected bool ShouldSerializeOpenXmlImage()
    {
      return _image != null;
    }

    public override void AssignFrom(NamedCollectionItem item)
    {
      // An item of any other type makes this method do nothing. The name is not copied here.
      var other = item as DictionaryImage;
      if (other != null)
      {
        if (other._image == null) {
          _image = null;
        }
        else
        {
          // Clones the source image so the two entries never share one Image object; disposing one
          // does not affect the other.
          _image = (Image)other._image.Clone();
        }
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Plain get and set of the reference. The setter neither copies the new image nor disposes the
    /// old one.
    /// </summary>
    public Image Picture
    {
      get
      {
        return _image;
      }
      set
      {
        _image = value;
      }
    }
		#endregion
		#region Fields
		private Image _image = null;
		#endregion
	}
  #endregion

  #region DictionaryIcon
	/// <summary>
	/// Dictionary entry holding one Icon, built like DictionaryImage: a native field under
	/// IconTypeTag and an XML Icon element through _iconData.
	/// </summary>
	[ClassSerialization(true)]
	internal class DictionaryIcon : DictionaryItem
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int IconTypeTag = 1001;
		private const int SignatureVersion = 1001;
		#region Constructors

    public DictionaryIcon() : base()
    {}

		/// <summary>
		/// Create new DictionaryIcon with specified name
		/// </summary>
		/// <param name="name">Name of icon</param>
		public DictionaryIcon(String name) : base(name)
		{}

    /// <summary>
    /// Create new DictionaryIcon with specified name and icon
    /// </summary>
    /// <param name="name">Name of icon</param>
    /// <param name="icon">Icon for DictionaryIcon</param>
    public DictionaryIcon(String name, Icon icon)
      : base(name)
    {
      // Keeps the caller's Icon by reference.
      _icon = icon;
    }
    #endregion

		#region Methods
		#endregion
    #region Overrides
    #endregion

    #region Interface Implementations

    internal override void NS_Serialize(NativeWriter nss)
    {
      base.NS_Serialize(nss);
      // Writes nothing when _icon is null, so a null icon round-trips as null.
      nss.WriteIconFieldIfNotNull(IconTypeTag, _icon);
    }
    internal override void NS_DeserializeProp(NativeReader nds)
    {
      // Handles the icon tag and passes every other tag to the base class.
      if (nds.Position == IconTypeTag)
      {
        _icon = nds.ReadIcon();
        return;
      }
      base.NS_DeserializeProp(nds);
    }

    /// <summary>
    /// XML view of the icon. A new C1DIconData wraps the current icon on each get, and the setter
    /// keeps only its Icon.
    /// </summary>
    [XmlElement("Icon")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DIconData _iconData
    {
      get
      {
        return new C1DIconData(_icon);
      }
      set
      {
        _icon = value.Icon;
      }
    }
    /// <summary>
    /// Both checks gate the icon element on a non-null icon.
    /// </summary>
    protected bool ShouldSerializeIcon()
    {
      return _icon != null;
    }
    protected bool ShouldSerializeOpenXmlIcon()
    {
      return _icon != null;
    }

    public override void AssignFrom(NamedCollectionItem item)
    {
      // Does nothing unless the source is a DictionaryIcon.
      var other = item as DictionaryIcon;
      if (other != null)
      {
        if (other._icon == null) {
          _icon = null;
        }
        else
        {
          // The icon is cloned, so each entry owns its own Icon instance.
          _icon = (Icon)other._icon.Clone();
        }
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Hides the base ParentDictionary and returns the stored Icon rather than the owning
    /// collection; DictionaryIconLink reads the icon through it. To reach the owning Dictionary,
    /// use a reference typed as DictionaryItem.
    /// </summary>
    public new Icon ParentDictionary
    {
      get
      {
        return _icon;
      }
      set
      {
        _icon = value;
      }
    }
		#endregion
		#region Fields
		private Icon _icon;
		#endregion
	}
  #endregion

  #region DictionaryItemLink
  /// <summary>
  /// Base for objects that point at a dictionary value. The link holds either an entry name
  /// (_itemName) or a direct object (_object); the ResolvedValue setter clears the name, the
  /// ItemName setter clears the object, and a direct object always takes precedence.
  /// </summary>
  [ClassSerialization(true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal abstract class DictionaryItemLink : IC1NativeSerializable
  {
    /// <summary>
    /// Native field tag for the entry name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ItemNameTag = 1;
		private const int SignatureVersion = 1;

    #region Constructors
    internal DictionaryItemLink()
		{}

    public DictionaryItemLink(IDictionaryItemLinkOwner owner)
		{
      _owner = owner;
		}
    #endregion

    #region Methods
    /// <summary>
    /// An empty link (no name and no direct object) reports nothing to write.
    /// </summary>
    internal virtual bool ShouldSerialize()
    {
      return 
        !string.IsNullOrEmpty(_itemName) ||
        _object != null;
    }

    internal virtual void NS_Serialize(NativeWriter nss)
    {
      // Writes only the name. Subclasses add the direct value under their own tags.
      nss.WriteStringFieldIfNotEmpty(ItemNameTag, _itemName);
    }
    internal virtual void NS_Deserialize(NativeReader nds)
    {
      // Re-binds the owner from the reader context's ParentObject before any field is read. The
      // `as` cast leaves _owner null if the parent does not implement IDictionaryItemLinkOwner.
      _owner = ((NativeReaderContext)nds).Context.ParentObject as IDictionaryItemLinkOwner;
      // Reads fields until ReadFlag returns false, dispatching each through the virtual
      // NS_DeserializeProp so subclass tags are handled.
      while (nds.ReadFlag())
      {
        NS_DeserializeProp(nds);
      }
    }
    internal virtual void NS_DeserializeProp(NativeReader nds)
    {
      if (nds.Position == ItemNameTag)
      {
        // Only the name tag is handled at this level.
        _itemName = nds.ReadString();
      }
    }

    /// <summary>
    /// Keeps the one-or-other rule. Example: a source holding an Image and the name "logo" gives a
    /// target holding that same Image and a null name; a source with no object copies only its
    /// name.
    /// </summary>
    public virtual void AssignFrom(DictionaryItemLink link)
    {
      // The direct object is shared by reference, not cloned.
      _object = link._object;
      if (_object == null)
      {
        _itemName = link._itemName;
      }
      else
      {
        _itemName = null;
      }
    }
    #endregion

    #region Overrides
    #endregion
    
    #region Interface Implementations
    #endregion
    
    #region Properties

    protected object DirectValue
    {
      get
      {
        return _object;
      }
      set
      {
        _object = value;
      }
    }

    public virtual object ResolvedValue
    {
      get
      {
        // Without a direct object the lookup runs on every read; no result is cached.
        if (_object == null)
        {
          return ResolveValue();
        }
        else
        {
          return _object;
        }
      }
      set
      {
        // Setting null clears both fields. The getter then calls ResolveValue with a null name,
        // and the Dictionary indexer returns null for it.
        _object = value;
        _itemName = null;
      }
    }
    
    public string ItemName
    {
      get
      {
        return _itemName;
      }
      set
      {
        // Switching to a name drops any direct object, so the next read performs a dictionary
        // lookup.
        _itemName = value;
        _object = null;
      }
    }
    
    public IDictionaryItemLinkOwner Owner
    {
      get
      {
        return _owner;
      }
      internal set
      {
        _owner = value;
      }
    }
    
    public C1PrintDocument Document
    {
      get
      {
        // Returns null when there is no owner or the owner has no dictionary, instead of throwing.
        if (_owner == null || _owner.Dictionary == null)
        {
          return null;
        }
        return _owner.Dictionary.Document;
      }
    }

    public bool HasValue
    {
      get
      {
        // Evaluates ResolvedValue, so this may perform a dictionary lookup and, for image links,
        // calls any overridden getter.
        return ResolvedValue != null;
      }
    }
    #endregion

    #region Fields

    /// <summary>
    /// Supplies the Dictionary used for name lookups. It is restored from the reader context on
    /// deserialization, not written to the stream.
    /// </summary>
    [MemberMarker]
    private IDictionaryItemLinkOwner _owner;
    [XmlAttribute("Name")]
    private string _itemName;
    /// <summary>
    /// Direct value. Image links accept an Image or encoded bytes in byte[]; icon links expect an
    /// Icon.
    /// </summary>
    private object _object;
    /// <summary>
    /// Performs the by-name lookup. It is called only when no direct object is set.
    /// </summary>
    protected abstract object ResolveValue();

    /// <summary>
    /// The explicit interface members forward to the virtual NS_ methods so that subclass overrides
    /// take effect.
    /// </summary>
    void IC1NativeSerializable.Serialize(NativeWriter nss)
    {
      NS_Serialize(nss);
    }
    void IC1NativeSerializable.Deserialize(NativeReader nds)
    {
      NS_Deserialize(nds);
    }
    #endregion
  }
  #endregion

  #region DictionaryImageLink
  /// <summary>
  /// Link to an image, either by dictionary name or by holding an Image or encoded byte[] directly,
  /// with an optional compression setting for the byte data.
  /// </summary>
  [ClassSerialization(true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class DictionaryImageLink : DictionaryItemLink
  {
    #region Constructors
    internal DictionaryImageLink()
		{}

    public DictionaryImageLink(IDictionaryItemLinkOwner owner)
      : base(owner)
		{}
    #endregion
    
    #region Methods
    #endregion
    #region Properties
    #endregion

    #region Tools

    /// <summary>
    /// Outputs the image and whether the caller must dispose it. An Image already held or found by
    /// name is returned with disposeImage false, because the link or the dictionary still owns it.
    /// </summary>
    internal void GetImage(out Image image, out bool disposeImage)
    {
      image = null;
      disposeImage = false;

      object value = ResolvedValue;
      image = value as Image;
      if(image != null)
        return;

      // A byte[] is decoded into a new Image that only the caller holds, hence disposeImage is
      // true. A failed decode or any other value type leaves null and false.
      byte[] data = value as byte[];
      if (data != null)
      {
        image = AsImage(data);
        if (image != null)
        {
          disposeImage = true;
          return;
        }
      }
    }
    internal DisposableImage GetImage()
    {
      Image image;
      bool disposeImage;
      GetImage(out image, out disposeImage);
      // Wraps the result so callers can put it in a using block and have it disposed only when it
      // was created here.
      return new DisposableImage(image, disposeImage);
    }
    #endregion

    #region Classes
    /// <summary>
    /// Pairs an Image with an ownership flag. Dispose releases the image only when OwnsImage is
    /// true.
    /// </summary>
    internal class DisposableImage : IDisposable
    {
      public DisposableImage(Image image, bool ownsImage)
      {
        Image = image;
        OwnsImage = ownsImage;
      }
      public void Dispose()
      {
        if (OwnsImage && Image != null)
        {
          Image.Dispose();
          // Clearing the field makes a second Dispose call do nothing.
          Image = null;
        }
      }
      public Image Image;
      public bool OwnsImage;
      /// <summary>
      /// Shared instance with no image and no ownership, so disposing it does nothing.
      /// </summary>
      public static readonly DisposableImage Empty = new DisposableImage(null, false);
    }
    #endregion

    #region Overrides

    protected override object ResolveValue()
    {
      // Without an owner there is no dictionary to search.
      if (this.Owner == null) {
        return null;
      }
      // An entry of another type under the same name, such as a DictionaryIcon, fails the `as`
      // cast and yields null.
      var image = this.Owner.Dictionary[this.ItemName] as DictionaryImage;
      if (image != null) {
        return image.Picture;
      }
      return null;
    }

    #endregion
    
    #region Interface Implementations
    /// <summary>
    /// Used only to turn the compression value into and out of the XML attribute text. Values are
    /// cast numerically from CompressionLevelEnum, so a name is produced only where the numbers
    /// match.
    /// </summary>
    private enum CompressionLevel
    {
      NoCompression = 0,
      BestSpeed = 1,
      BestCompression = 9,
      DefaultCompression = -1,
    }
    #endregion
    #region Properties

    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ImageLinkTag = 1001;
		/// <summary>
		/// Native tag for the direct value.
		/// </summary>
		private const int SignatureVersion = 1001;
		/// <summary>
		/// Native tag for the compression level.
		/// </summary>
		private const int NewSignatureVersion = 1002;
		/// <summary>
		/// Compression applied to byte data. It is set from the document default in ImageByte and
		/// from the stream or XML on read, and AsImage decides whether to decompress from it.
		/// </summary>
		private CompressionLevelEnum _compressLevel;
		/// <summary>
		/// Encodes the image in its own RawFormat, then compresses the bytes unless the level is
		/// NoCompression. Returns null when ImageTools produces no stream.
		/// </summary>
		private byte[] ImageByte(Image value)
		{
			// With no document reachable through the owner, falls back to NoCompression.
			_compressLevel = Document != null ? Document.DefaultCompressionLevel : CompressionLevelEnum.NoCompression;
		  var ms = ImageTools.SaveImageToStream(value, value.RawFormat, true);
      if (ms == null)
        return null;
		  byte[] byteImage;
			if (_compressLevel == CompressionLevelEnum.NoCompression)
		  {
        // ToArray copies the buffer, so the stream can be disposed afterwards.
        byteImage = ms.ToArray();
			}
			else
			{
				using (var msCompress = ConversionHelpers.CompressToNewStream(ms, _compressLevel))
				{
					byteImage = msCompress.ToArray();
				}
			}

      // Disposed only after the compressed path has read from it.
      ms.Dispose();
		  return byteImage;
    }
    /// <summary>
    /// Decodes bytes according to the current _compressLevel, so bytes must be read with the same
    /// setting they were written with.
    /// </summary>
    private Image AsImage(byte[] imageData)
    {
			if (_compressLevel == CompressionLevelEnum.NoCompression)
			{
				// Uncompressed bytes go straight to ImageTools.
				return ImageTools.ImageFromBytes(imageData);
			}
			using (var ms = new MemoryStream(imageData))
			{
				// Compressed bytes are inflated first, then decoded with Image.FromStream.
				var msDecompress = ConversionHelpers.DecompressZStream(ms);
				try 
				{
					return Image.FromStream(msDecompress);
				}
				catch
				{
					// Any decoding failure on the compressed path returns null rather than
					// throwing, so GetImage then reports no image.
					return null;
				}
			}
    }

		public Image LinkedImage
		{
			get
			{
			  Image image;
			  bool disposeImage;
        // The dispose flag is dropped here. Code that needs to know whether to dispose the result
        // should call GetImage instead.
        GetImage(out image, out disposeImage);
        return image;
			}
			set
			{
				// Both branches store through ResolvedValue, which also clears ItemName.
				if (value == null) {
					ResolvedValue = value;
				}
				else {
          ResolvedValue = value;
				}
			}
		}

    internal override void NS_Serialize(NativeWriter nss)
    {
      base.NS_Serialize(nss);
      // The compression level is written on every call, including NoCompression; the XML
      // attribute, by contrast, is skipped for NoCompression.
      nss.WriteVarInt64Field(NewSignatureVersion, (int)_compressLevel);
      // Only a direct value is written. A link that holds just a name relies on the base class
      // writing the name.
      nss.WriteNestedObjectFieldIfNotNull(SignatureVersion, DirectValue, false, true);
    }
    internal override void NS_DeserializeProp(NativeReader nds)
    {
      int tag = nds.Position;
      if (tag == SignatureVersion)
      {
        // Whatever object was written under this tag replaces DirectValue.
        DirectValue = nds.ReadObject(null, null, null);
        return;
      }
      if (tag == NewSignatureVersion)
      {
        // Stored as a 64-bit varint; narrowed back to int before the enum cast.
        _compressLevel = (CompressionLevelEnum)(int)nds.ReadVarInt64();
        return;
      }
      // Any other tag, such as the name, goes to the base class.
      base.NS_DeserializeProp(nds);
    }

    /// <summary>
    /// Leaves out the XML Compression attribute when no compression is set.
    /// </summary>
    private bool ShouldSerializeCompression()
    {
      return _compressLevel != CompressionLevelEnum.NoCompression;
    }

    [XmlAttribute("Compression")]
    private string SerializeCompression
    {
      get
      {
        // Example: a value of 9 prints as "BestCompression"; a value with no name in
        // CompressionLevel prints as its number.
        CompressionLevel dl = (CompressionLevel)_compressLevel;
        return dl.ToString();
      }
      set
      {
        try
        {
          // Enum.Parse accepts the names above and numeric strings.
          _compressLevel = (CompressionLevelEnum)Enum.Parse(typeof(CompressionLevel), value);
        }
        catch
        {
          // Null or unparseable text falls back to -1, the numeric value of DefaultCompression in
          // CompressionLevel.
          _compressLevel = (CompressionLevelEnum)(-1);
        }
      }
    }
    /// <summary>
    /// Only one of the Image and ImageData elements applies, depending on whether DirectValue holds
    /// an Image or a byte[].
    /// </summary>
    protected bool ShouldSerializeImage()
    {
      return DirectValue is Image;
    }
    [XmlElement("Image")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DImageData _image
    {
      get
      {
        // The cast throws InvalidCastException when DirectValue holds a byte[], so this getter is
        // valid only when ShouldSerializeImage returns true.
        return new C1DImageData((Image)DirectValue);
      }
      set
      {
        DirectValue = value.Image;
      }
    }
    /// <summary>
    /// Raw bytes go to the ImageData element instead of Image.
    /// </summary>
    private bool ShouldSerializeImageData()
    {
      return (DirectValue is byte[]);
    }
    [XmlElement("ImageData")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DData _imageData
    {
      get
      {
        // The cast is valid only when DirectValue is a byte[] or null.
        return new C1DData((byte[])DirectValue);
      }
      set
      {
        DirectValue = value.Data;
      }
    }

    /// <summary>
    /// Returns false in every case, so the Metafile element is only read: its setter stores the
    /// bytes in DirectValue, which AsImage then decodes.
    /// </summary>
    protected bool ShouldSerializeMetafile()
    {
      return false;
    }

    [XmlElement("Metafile")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DData _metafile
    {
      get
      {
        return new C1DData((byte[])DirectValue);
      }
      set
      {
        DirectValue = value.Data;
      }
    }
    #endregion
	}
  #endregion

  #region DictionaryIconLink
  /// <summary>
  /// Link to an icon, either by dictionary name or by holding an Icon directly. It has no
  /// compression handling.
  /// </summary>
  [ClassSerialization(true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class DictionaryIconLink : DictionaryItemLink
  {
    #region Constructors
    internal DictionaryIconLink() 
		{}

    public DictionaryIconLink(IDictionaryItemLinkOwner owner)
      : base(owner)
		{}
    #endregion

    #region Methods
    #endregion

    #region Overrides

    protected override object ResolveValue()
    {
      // Without an owner there is no dictionary to search.
      if (this.Owner == null) {
        return null;
      }
      var icon = this.Owner.Dictionary[this.ItemName] as DictionaryIcon;
      if (icon != null) {
        // DictionaryIcon.ParentDictionary returns the stored Icon.
        return icon.ParentDictionary;
      }
      return null;
    }
    #endregion
    
    #region Interface Implementations
    #endregion

    #region Properties

    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int IconLinkTag = 1001;
		/// <summary>
		/// Native tag for the direct value.
		/// </summary>
		private const int SignatureVersion = 1001;
    internal override void NS_Serialize(NativeWriter nss)
    {
      base.NS_Serialize(nss);
      // Writes the direct object only when one is set; name-only links depend on the base class.
      nss.WriteNestedObjectFieldIfNotNull(SignatureVersion, DirectValue, false, true);
    }
    internal override void NS_DeserializeProp(NativeReader nds)
    {
      // Restores the direct value and passes every other tag to the base class.
      if (nds.Position == SignatureVersion)
      {
        DirectValue = nds.ReadObject(null, null, null);
        return;
      }
      base.NS_DeserializeProp(nds);
    }

    /// <summary>
    /// Any non-null direct value counts, and the _icon getter then casts it to Icon.
    /// </summary>
    protected bool ShouldSerializeIcon()
    {
      return DirectValue != null;
    }
    [XmlElement("Icon")]
    [TagMarker]
    [SerializationType(C1TypeSerializationEnum.None)]
    private C1DIconData _icon
    {
      get
      {
        // Throws InvalidCastException when DirectValue holds a value that is not an Icon.
        return new C1DIconData((Icon)DirectValue);
      }
      set
      {
        DirectValue = value.Icon;
      }
    }

    protected bool ShouldSerializeOpenXmlIcon()
    {
      return DirectValue != null;
    }
		/// <summary>Icon to render</summary>
		public Icon LinkedIcon
		{
			get
			{
			  // Returns the direct object or the dictionary lookup. A non-Icon value makes the
			  // cast throw.
			  return (Icon)ResolvedValue;
			}
			set
			{
			  // Stores a direct Icon and clears ItemName.
			  ResolvedValue = value;
			}
		}
		#endregion
	}
  #endregion

  #region DocumentBody
  /// <summary>
  /// Holds the top-level render objects of a C1PrintDocument. It owns the list as its
  /// ICollectionOwner, so each object inserted through a notifying path receives the document via
  /// SetDocument.
  /// </summary>
  [ClassSerialization(true)]
  internal class DocumentBody : ICollectionOwner, IC1NativeSerializable
  {
    [MemberMarker]
    private C1PrintDocument _document;
    /// <summary>
    /// Native key for the children list.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ChildrenKey = 1;
		private const int SignatureVersion = 1;
  
    /// <summary>
    /// Leaves the document unset; NS_Deserialize supplies it from the reader context.
    /// </summary>
    private DocumentBody()
		{
    }
    internal DocumentBody(C1PrintDocument cpd)
		{
      _document = cpd;
		}

    internal virtual void NS_Serialize(NativeWriter nss)
    {
      // Written through OwnedCollectionSerializer.
      nss.WriteListField(ChildrenKey, _children, OwnedCollectionSerializer.Instance, false);
    }
    internal virtual void NS_Deserialize(NativeReader nds)
    {
      // Hard cast: a parent object that is not a C1PrintDocument throws InvalidCastException,
      // while a null parent leaves _document null.
      _document = (C1PrintDocument)((NativeReaderContext)nds).Context.ParentObject;
      while (nds.ReadFlag())
      {
        NS_DeserializeProp(nds);
      }
    }
    internal virtual void NS_DeserializeProp(NativeReader nds)
    {
      if (nds.Position == ChildrenKey)
      {
        // Passes the current list to ReadObject, which returns the list to keep.
        _children = (RenderObjectCollection)nds.ReadObject(_children, OwnedCollectionSerializer.Instance, typeof(RenderObjectCollection));
      }

    }
    /// <summary>
    /// Detaches the current list so it no longer refers back to this body. The next Children access
    /// creates a new, empty list.
    /// </summary>
    internal void DetachChildren()
    {
      if (_children != null)
      {
        ((OwnedCollection)_children).Owner2 = null;
        _children = null;
      }
    }

    /// <summary>C1PrintDocument document associated with DocumentBody</summary>
    public C1PrintDocument Document
    {
      get
      {
        return _document;
      }
    }
    public StackingRulesEnum Stacking
    {
      get
      {
        return _document.Stacking;
      }
    }
    
    [XmlElement("Children")]
    [SerializationOptions(false, true)]
    [SerializationType(C1TypeSerializationEnum.None)]
    private RenderObjectCollection _children;

    /// <summary>
    /// Does not create the list, unlike Children, so it can be checked without side effects.
    /// </summary>
    public bool HasChildren
    {
      get
      {
        return _children != null && _children.Count > 0;
      }
    }

    /// <summary>List of render objects on the document body</summary>
    public RenderObjectCollection Children
    {
      get
      {
        if (_children == null)
        {
          // Created with this body as owner, so insertions reach OnInsert below.
          _children = new RenderObjectCollection((ICollectionOwner)this);
        }
        return _children;
      }
    }


    void ICollectionOwner.OnClear(object collection)
    { }
    void ICollectionOwner.OnClearComplete(object collection)
    {}
    void ICollectionOwner.OnInsert(object collection, int index, object item)
    {
      // Reacts only to its own list. The document is set before the item enters the inner list,
      // and a non-RenderObject item makes the cast throw.
      if (collection == (object)_children)
      {
        ((RenderObject)item).SetDocument(_document);
      }
    }
    void ICollectionOwner.OnInsertComplete(object collection, int index, object item)
    {}
    void ICollectionOwner.OnRemove(object collection, int index, object item)
    {}
    void ICollectionOwner.OnRemoveComplete(object collection, int index, object item)
    {}
    void ICollectionOwner.OnSet(object collection, int index, object oldItem, object newItem)
    {}
    void ICollectionOwner.OnSetComplete(object collection, int index, object oldItem, object newItem)
    {}

    void IC1NativeSerializable.Serialize(NativeWriter nss)
    {
      NS_Serialize(nss);
    }
    void IC1NativeSerializable.Deserialize(NativeReader nds)
    {
      NS_Deserialize(nds);
    }
  }
  #endregion

  #region DocumentInfo
  /// <summary>
  /// Document metadata: text fields, creation and revision times, keywords and a string dictionary
  /// of user data. Each field starts at an empty or MinValue default, and the native and XML
  /// writers skip fields still at their defaults.
  /// </summary>
  internal class DocumentInfo : ICloneable, IC1NativeSerializable
  {
    /// <summary>
    /// Format used for the default Creator text; {0} is filled with
    /// C1PrintDocument.AssemblyVersion.
    /// </summary>
    private const string DefaultCreator = "PrintDocument Engine version {0}";

    [EditorBrowsable(EditorBrowsableState.Never)]
		internal const int TitleKey = 1;
		/// <summary>
		/// Native field tags, one per property. The same numbers are matched in NS_DeserializeProp.
		/// </summary>
		private const int TitleTag = 1;
		private const int AuthorTag = 2;
		private const int OperatorTag = 3;
		private const int ManagerTag = 4;
		private const int CompanyTag = 5;
		private const int SubjectTag = 6;
		private const int CommentTag = 7;
		private const int CreationTimeTag = 8;
		private const int RevisionTimeTag = 9;
		private const int CreatorTag = 10;
		private const int ProducerTag = 11;
		private const int KeywordsTag = 12;
		private const int UserDataTag = 13;

    private string _title = string.Empty;
    private string _author = string.Empty;
    private string _operator = string.Empty;
    private string _creationCompany = string.Empty;
    private string _creationManager = string.Empty;
    private string _creationSubject = string.Empty;
    private string _creationComment = string.Empty;
    private DateTime _creationTime = DateTime.MinValue;
    private DateTime _revisionTime = DateTime.MinValue;
    /// <summary>
    /// Starts at the default creator text, which ShouldSerializeCreator treats as nothing to write.
    /// </summary>
    private string _creationCreator = String.Format(DefaultCreator, C1PrintDocument.AssemblyVersion);
    private string _creationProducer = string.Empty;
    private string[] _creationKeywords = new string[0];
    private Dictionary<string, string> _dynamicProperties = new Dictionary<string, string>();

    /// <summary>Initializes a new instance of the DocumentInfo class.</summary>
    public DocumentInfo()
    {
    }

    #region Cloning
    /// <summary>Create a deep copy of this DocumentInfo</summary>
    /// <param name="info">DocumentInfo to copy</param>
    public void CopyFrom(DocumentInfo info)
    {
      // Strings and DateTimes are plain assignments.
      _title = info._title;
      _author = info._author;
      _operator = info._operator;
      _creationTime = info._creationTime;
      _revisionTime = info._revisionTime;
      _creationSubject = info._creationSubject;
      _creationCreator = info._creationCreator;
      _creationProducer = info._creationProducer;
      _creationCompany = info._creationCompany;
      _creationManager = info._creationManager;
      _creationComment = info._creationComment;
      // A null source keyword array leaves this instance's array unchanged; otherwise the array is
      // cloned so edits to one copy do not touch the other.
      if (info._creationKeywords != null)
      {
        _creationKeywords = (string[])info._creationKeywords.Clone();
      }
      if (info._dynamicProperties == null)
      {
        // A null source dictionary also sets this one to null.
        _dynamicProperties = null;
      }
      else {
        // Refills the existing dictionary rather than replacing it, so a reference taken earlier
        // from UserData shows the copied entries.
        _dynamicProperties.Clear();
        foreach (KeyValuePair<string, string> pair in info._dynamicProperties)
        {
          _dynamicProperties.Add(pair.Key, pair.Value);
        }
      }
    }


    /// <summary>Create a deep copy of this DocumentInfo</summary>
    /// <returns>A deep copy of this DocumentInfo</returns>
    public DocumentInfo Duplicate()
    {
      // Starts from fresh defaults, so a source with null keywords gives the clone an empty array.
      DocumentInfo clone = new DocumentInfo();
      clone.CopyFrom(this);
      return clone;
    }
    #endregion

    #region Implementation of IC1NativeSerializable
    internal virtual void NS_Serialize(NativeWriter nss)
    {
      nss.WriteStringFieldIfNotEmpty(TitleTag, _title);
      nss.WriteStringFieldIfNotEmpty(AuthorTag, _author);
      nss.WriteStringFieldIfNotEmpty(OperatorTag, _operator);
      nss.WriteStringFieldIfNotEmpty(ManagerTag, _creationManager);
      nss.WriteStringFieldIfNotEmpty(CompanyTag, _creationCompany);
      nss.WriteStringFieldIfNotEmpty(SubjectTag, _creationSubject);
      nss.WriteStringFieldIfNotEmpty(CommentTag, _creationComment);
      // DateTime.MinValue means unset; only other times are written.
      nss.WriteDateTimeFieldIfChanged(CreationTimeTag, _creationTime, DateTime.MinValue);
      nss.WriteDateTimeFieldIfChanged(RevisionTimeTag, _revisionTime, DateTime.MinValue);
      // The creator is written only when it differs from the default text for this assembly
      // version.
      if(ShouldSerializeCreator())
        nss.WriteStringFieldIfNotEmpty(CreatorTag, _creationCreator);
      nss.WriteStringFieldIfNotEmpty(ProducerTag, _creationProducer);
      // Keywords and user data are passed to the writer on every call.
      nss.WriteStringArrayField(KeywordsTag, _creationKeywords);
      nss.WriteStringDictionaryField(UserDataTag, _dynamicProperties);
    }
    internal virtual void NS_Deserialize(NativeReader nds)
    {
      while (nds.ReadFlag())
      {
        NS_DeserializeProp(nds);
      }
    }
    /// <summary>
    /// Each tag fills one field.
    /// </summary>
    internal virtual void NS_DeserializeProp(NativeReader nds)
    {
      switch (nds.Position)
      {
        case TitleTag:
          _title = nds.ReadString();
          break;
        case AuthorTag:
          _author = nds.ReadString();
          break;
        case OperatorTag:
          _operator = nds.ReadString();
          break;
        case ManagerTag:
          _creationManager = nds.ReadString();
          break;
        case CompanyTag:
          _creationCompany = nds.ReadString();
          break;
        case SubjectTag:
          _creationSubject = nds.ReadString();
          break;
        case CommentTag:
          _creationComment = nds.ReadString();
          break;
        case CreationTimeTag:
          _creationTime = nds.ReadDateTime();
          break;
        case RevisionTimeTag:
          _revisionTime = nds.ReadDateTime();
          break;
        case CreatorTag:
          _creationCreator = nds.ReadString();
          break;
        case ProducerTag:
          _creationProducer = nds.ReadString();
          break;
        case KeywordsTag:
          _creationKeywords = nds.ReadStringArray();
          break;
        case UserDataTag:
          // Replaces the dictionary instance, so a reference taken earlier from UserData no longer
          // tracks this object.
          _dynamicProperties = nds.ReadStringDictionary();
          break;
      }
    }

    #endregion

    #region Serialization
    /// <summary>
    /// True when at least one field differs from its default.
    /// </summary>
    protected internal bool ShouldSerialize()
    {
      return
        ShouldSerializeTitle() ||
        ShouldSerializeAuthor() ||
        ShouldSerializeOperator() ||
        ShouldSerializeSubject() ||
        ShouldSerializeCreator() ||
        ShouldSerializeProducer() ||
        ShouldSerializeCompany() ||
        ShouldSerializeCreationTime() ||
        ShouldSerializeRevisionTime() ||
        ShouldSerializeManager() ||
        ShouldSerializeComment() ||
        ShouldSerializeKeywords() ||
        ShouldSerializeUserData();
    }

    protected bool ShouldSerializeTitle()
    {
      return _title != null && _title.Length > 0;
    }

    protected bool ShouldSerializeAuthor()
    {
      return _author != null && _author.Length > 0;
    }

    protected bool ShouldSerializeOperator()
    {
      return _operator != null && _operator.Length > 0;
    }

    protected bool ShouldSerializeSubject()
    {
      return _creationSubject != null && _creationSubject.Length > 0;
    }

    protected bool ShouldSerializeCreator()
    {
      // Example: the default text returns false. An empty string returns true, but
      // WriteStringFieldIfNotEmpty still skips it.
      return _creationCreator != null &&
             _creationCreator != String.Format(DefaultCreator, C1PrintDocument.AssemblyVersion);
    }
    protected bool ShouldSerializeProducer()
    {
      return _creationProducer != null && _creationProducer.Length > 0;
    }
    protected bool ShouldSerializeCompany()
    {
      return _creationCompany != null && _creationCompany.Length > 0;
    }
    protected bool ShouldSerializeCreationTime()
    {
      return _creationTime != DateTime.MinValue;
    }
    protected bool ShouldSerializeRevisionTime()
    {
      return _revisionTime != DateTime.MinValue;
    }
    protected bool ShouldSerializeManager()
    {
      return _creationManager != null && _creationManager.Length > 0;
    }
    protected bool ShouldSerializeComment()
    {
      return _creationComment != null && _creationComment.Length > 0;
    }
    protected bool ShouldSerializeKeywords()
    {
      return _creationKeywords != null && _creationKeywords.Length > 0;
    }
    private bool ShouldSerializeUserData()
    {
      // Reads Count directly, so it expects a non-null dictionary.
      return _dynamicProperties.Count > 0;
    }

    [XmlElement("UserData")]
    [SerializationType(C1TypeSerializationEnum.None)]
    private StringDictionarySerializer SerializeUserData
    {
      get
      {
        // The wrapper refers to the live dictionary.
        return new StringDictionarySerializer(_dynamicProperties);
      }
      set
      {
        // Refills the existing dictionary; a null value leaves it empty.
        _dynamicProperties.Clear();
        if (value != null)
        {
          value.CopyToDictionary(_dynamicProperties);
        }
      }
    }
    #endregion

    #region Overrides
    #endregion
    #region Interface Implementations

    object ICloneable.Clone()
    {
      // Returns a copy made through Duplicate.
      return this.Duplicate();
    }

    void IC1NativeSerializable.Serialize(NativeWriter nss)
    {
      NS_Serialize(nss);
    }
    void IC1NativeSerializable.Deserialize(NativeReader nds)
    {
      NS_Deserialize(nds);
    }
    #endregion
    
    #region Properties

		/// <summary>Title of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        _title = value;
      }
    }

    /// <summary>Author of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Author
    {
      get
      {
        return _author;
      }
      set
      {
        _author = value;
      }
    }

    /// <summary>Person, who edit the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Operator
    {
      get
      {
        return _operator;
      }
      set
      {
        _operator = value;
      }
    }

    /// <summary>Creation Time of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public DateTime CreationTime
    {
      get
      {
        return _creationTime;
      }
      set
      {
        _creationTime = value;
      }
    }

    /// <summary>Revision Time of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public DateTime RevisionTime
    {
      get
      {
        return _revisionTime;
      }
      set
      {
        _revisionTime = value;
      }
    }

    /// <summary>Subject of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Subject
    {
      get
      {
        return _creationSubject;
      }
      set
      {
        _creationSubject = value;
      }
    }

		/// <summary>Producer of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Producer
    {
      get
      {
        return _creationProducer;
      }
      set
      {
        _creationProducer = value;
      }
    }

		/// <summary>Creator of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Creator
    {
      get
      {
        return _creationCreator;
      }
      set
      {
        _creationCreator = value;
      }
    }

		/// <summary>Keywords of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string[] Keywords
    {
      get
      {
        return _creationKeywords;
      }
      set
      {
        _creationKeywords = value;
      }
    }

		/// <summary>User Data</summary>
    [XmlIgnore]
    public Dictionary<string, string> UserData
    {
      get
      {
        return _dynamicProperties;
      }
    }

		/// <summary>Name of the Organization</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Company
    {
      get
      {
        return _creationCompany;
      }
      set
      {
        _creationCompany = value;
      }
    }

		/// <summary>Name of the Managers of the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Manager
    {
      get
      {
        return _creationManager;
      }
      set
      {
        _creationManager = value;
      }
    }

		/// <summary>Other information about the Document</summary>
		[SerializationType(C1TypeSerializationEnum.None)]
    public string Comment
    {
      get
      {
        return _creationComment;
      }
      set
      {
        _creationComment = value;
      }
    }


    public string GetKeywordsText() 
    {
      if (_creationKeywords == null)
        return string.Empty;
		  // Example: {"a","b"} gives "a b"; null gives "".
		  return String.Join(" ", _creationKeywords);
    }
		public void SetKeywordsText(string keywordsString)
		{
			if (keywordsString != null && keywordsString.Length > 0)
			{
				// Splits on single spaces only: "a  b" gives {"a","","b"}.
				_creationKeywords = keywordsString.Split(' ');
				// Trims each element, which removes whitespace other than spaces, such as tabs,
				// left around a word.
				for(int i=0; i<_creationKeywords.Length; i++)
					_creationKeywords[i] = _creationKeywords[i].Trim();
			}
			else
			{
				// Null or empty input gives an empty array, never null.
				_creationKeywords = new string[0];
			}
		}
    #endregion
	}
  #endregion

  #region OwnedCollectionBase
  /// <summary>
  /// CollectionBase whose hooks pass each change to the owner when the owner implements
  /// ICollectionOwner; an owner of any other type receives nothing.
  /// </summary>
  internal class OwnedCollectionBase : CollectionBase
  {
    /// <summary>
    /// Owner object; it is checked for ICollectionOwner on each notification.
    /// </summary>
    [MemberMarker]
    private object _owner;

    /// <summary>
    /// The constructor should only be used by internal classes and subclasses.
    /// </summary>
    protected OwnedCollectionBase()
    {}
    /// <summary>
    /// This constructor is used by all classes that construct an owned collection
    /// </summary>
    public OwnedCollectionBase(object owner)
    {
      _owner = owner;
    }

    protected override void OnClear()
    {
      // The owner is told first, before the base hook runs and before the items are removed.
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnClear(this);
      }

      base.OnClear();
    }
    protected override void OnClearComplete()
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnClearComplete(this);
      }
      base.OnClearComplete();
    }
    protected override void OnInsert(int index, Object value)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnInsert(this, index, value);
      }
      base.OnInsert(index, value);
    }
    protected override void OnInsertComplete(int index, Object value)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnInsertComplete(this, index, value);
      }
      base.OnInsertComplete(index, value);
    }
    protected override void OnRemove(int index, Object value)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnRemove(this, index, value);
      }
      base.OnRemove(index, value);
    }
    protected override void OnRemoveComplete(int index, Object value)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnRemoveComplete(this, index, value);
      }
      base.OnRemoveComplete(index, value);
    }
    protected override void OnSet(int index, Object oldValue, Object newValue)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnSet(this, index, oldValue, newValue);
      }
      base.OnSet(index, oldValue, newValue);
    }
    protected override void OnSetComplete(int index, Object oldValue, Object newValue)
    {
      if (_ICollectionOwner != null)
      {
        _ICollectionOwner.OnSetComplete(this, index, oldValue, newValue);
      }
      base.OnSetComplete(index, oldValue, newValue);
    }

    /// <summary>
    /// Evaluated on every call, so a change to Owner3 takes effect at once.
    /// </summary>
    private ICollectionOwner _ICollectionOwner
    {
      get
      {
        return _owner as ICollectionOwner;
      }
    }

    /// <summary>
    /// Adds without going through List, calling the insert hooks directly around InnerList.Add, and
    /// returns the index Add reports.
    /// </summary>
    protected int AddItem(object value)
    {
      OnInsert(Count - 1, value);
      int index = InnerList.Add(value);
      OnInsertComplete(index, value);

      return index;
    }
    internal virtual int AddRaw(object value)
    {
      // Appends with no notifications, so owner reactions such as DocumentBody setting the
      // document do not run.
      return InnerList.Add(value);
    }
    protected void InsertItem(int index, object value)
    {
      // Goes through List, so CollectionBase raises its own validate and insert hooks.
      List.Insert(index, value);
    }
    protected void RemoveItem(Object item)
    {
      int index = this.IndexOf(item);
      // An item not in the list is ignored without any notification.
      if (index == -1)
        return;

      OnRemove(index, item);

      // Hooks run before and after the removal at the index found above.
      InnerList.RemoveAt(index);

      OnRemoveComplete(index, item);
    }
    protected object GetItem(int index)
    {
      // Plain read with no hooks.
      return InnerList[index];
    }
    protected void SetItem(int index, object value)
    {
      // Reads the old value first so both hooks receive the old and new items.
      object oldValue = InnerList[index];
      OnSet(index, oldValue, value);

      InnerList[index] = value;

      OnSetComplete(index, oldValue, value);
    }
    /// <summary>
    /// Replaces the items of this collection
    /// with clones of the items of another collection.
    /// </summary>
    public virtual void CloneItemsFrom(OwnedCollectionBase collection)
    {
      // Clear raises the clear hooks. If the source is this same collection, Clear empties it
      // first and nothing is copied.
      Clear();
      foreach (object item in collection.InnerList)
      {
        ICloneable icl = item as ICloneable;
        if (icl != null)
        {
          // Each clone is added through AddItem, so owner hooks run for it.
          this.AddItem(icl.Clone());
        }
        else
        {
          // Stops at the first item without ICloneable, leaving the clones added so far in place.
          throw new Exception("Item of OwnedCollection does not support ICloneable interface.");
        }
      }
    }
    /// <summary>
    /// Gets the zero-based index of the specified item in the list.
    /// </summary>
    /// <param name="item"> The item of the collection to locate in the list. </param>
    /// <returns> The zero-based index of item in the list if item is found in the list; 
    ///           otherwise, -1.
    /// </returns>
    public int IndexOf(object item)
    {
      // Uses Equals comparison and returns the first match, or -1.
      return InnerList.IndexOf(item);
    }
    /// <summary>
    /// Exchanges two items by their indexes.
    /// </summary>
    /// <param name="index_1">One index.</param>
    /// <param name="index_2">Another index.</param>
    public void SwapItems(int index_1, int index_2)
    {
      // Swaps without notifications. Out-of-range indexes throw from InnerList, and equal indexes
      // leave the list unchanged.
      object temp = InnerList[index_1];
      InnerList[index_1] = InnerList[index_2];
      InnerList[index_2] = temp;
    }
    /// <summary>Owner of the collection</summary>
    [Browsable(false)]
    public object Owner3
    {
      get
      {
        return _owner;
      }
      internal set
      {
        // Setting null stops all further owner notifications.
        _owner = value;
      }
    }

  }
  #endregion
}
