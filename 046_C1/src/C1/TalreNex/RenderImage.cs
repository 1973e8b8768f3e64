using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	#region RenderImage class

	/// <summary>
	/// Encapsulates an image object used for usual images drawing.
	/// </summary>
	class RenderImage : RenderObject, IDictionaryItemLinkOwner
	{
		#region Internal constants and fields

		/// <summary>
		/// Flag bit values are checked through HasFlag and SetFlag on the base object.
		/// </summary>
		internal const int ScaleFlag = 16; // <= 0000 0000 0001 0000
		internal const int StretchFlag = 32; // <= 0000 0000 0010 0000
		#endregion Internal constants

		#region Private fields and constructors

		/// <summary>
		/// The link holds either an image or a file name and is serialized as nested content.
		/// </summary>
		[XmlElement("Image"), SerializationType(C1TypeSerializationEnum.Content)]
		private DictionaryImageLink _imageLink = null;
		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with
		/// no image object specified.
		/// </summary>
		public RenderImage()
			: this((C1PrintDocument)null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the specified image.
		/// </summary>
		/// <param name="image">The image object to use.</param>
		public RenderImage(Image image)
			: this(null, image)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class.
		/// </summary>
		/// <param name="fileName">The full path to the file to use.</param>
		public RenderImage(string fileName)
			: this(null, fileName)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class
		/// with the specified image and style.
		/// </summary>
		/// <param name="image">The image object to use.</param>
		/// <param name="style">Style object to use.</param>
		public RenderImage(Image image, Style style)
			: this(null, image, style)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class
		/// with the specified file name and specified style.
		/// </summary>
		/// <param name="fileName">The full path to the file to use.</param>
		/// <param name="style">Style object to use.</param>
		public RenderImage(string fileName, Style style)
			: this(null, fileName, style)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class
		/// with the specified image and specified alignment.
		/// </summary>
		/// <param name="image">The image object to use.</param>
		/// <param name="align">Image align object to use.</param>
		public RenderImage(Image image, ImageAlign align)
			: this(null, image, align)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class
		/// with the specified file name and the given alignment.
		/// </summary>
		/// <param name="fileName">The full path to the file to use.</param>
		/// <param name="align">Image align object to use.</param>
		public RenderImage(string fileName, ImageAlign align)
			: this(null, fileName, align)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the passed owner.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner)
			: base(owner)
		{
			// Every constructor chains here, so the link always exists before Picture, ImagePath
			// or serialization use it.
			this._imageLink = new DictionaryImageLink(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the specified image and owner.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="image">The image object to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, Image image)
			: this(owner)
		{
			// A null image leaves the link empty rather than assigning null.
			if (image != null)
				this.Picture = image;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the specified owner and file name.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="fileName">The full path to the file to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, string fileName)
			: this(owner)
		{
			// A null file name leaves the link empty.
			if (fileName != null)
				this.ImagePath = fileName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the specified image, owner and style.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="image">The image object to use.</param>
		/// <param name="style">Style object to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, Image image, Style style)
			: this(owner, image)
		{
			// Only the non-inherited values of style are copied; the object keeps its own Style
			// instance.
			if (style != null)
				this.Style.AssignNonInheritedFrom(style);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/>
		/// class with the specified owner, fileName and style.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="fileName">The full path to the file to use.</param>
		/// <param name="style">Style object to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, string fileName, Style style)
			: this(owner, fileName)
		{
			// Only the non-inherited values are copied, as in the image overload.
			if (style != null)
				this.Style.AssignNonInheritedFrom(style);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/> class with the specified image, owner and alignment.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="image">The image object to use.</param>
		/// <param name="align">Image align object to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, Image image, ImageAlign align)
			: this(owner, image)
		{
			// Alignment is set after the image is assigned, on this object's own style.
			this.Style.ImageAlign = align;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderImage"/>
		/// class with the specified owner, filename and alignment.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		/// <param name="fileName">The full path to the file to use.</param>
		/// <param name="align">Image align object to use.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderImage(C1PrintDocument owner, string fileName, ImageAlign align)
			: this(owner, fileName)
		{
			// Alignment is set after the path is assigned.
			this.Style.ImageAlign = align;
		}
		#endregion Private fields and constructors

		#region Serialization
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int ImageLinkTag = 0x3e9;
		private const int idXml_Image = 0x3e9;

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);

			// The link is written only when it reports content to serialize, so an empty image
			// adds no field.
			if (this._imageLink.ShouldSerialize())
				writer.WriteNestedField(idXml_Image, this._imageLink, false, false);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// Data is read into the existing link rather than a new one, so the link stays tied to
			// this owner.
			if (reader.Position == idXml_Image)
				reader.ReadObject(this._imageLink, null, null);
			else
				base.NS_DeserializeProp(reader);
		}
		#endregion (private fields and serialization)

		#region RenderObject overrides

		protected override RenderObject CreateSame()
		{
			return new RenderImage(Document);
		}

		public override void AssignFrom(RenderObject obj, bool newRefs, bool assignContent, bool assignStyle, bool assignName, bool assignAnchors, bool setContent)
		{
			base.AssignFrom(obj, newRefs, assignContent, assignStyle, assignName, assignAnchors, setContent);

			RenderImage source = obj as RenderImage;
			if (source != null)
			{
				// Link content is copied; each object keeps its own link instance.
				this._imageLink.AssignFrom(source._imageLink);
			}
		}
		#endregion (Private methods)

		#region Public properties

		public bool UseImageFlag
		{
			// This property reads and writes ScaleFlag.
			get { return this.HasFlag(ScaleFlag); }
			set { this.SetFlag(ScaleFlag, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating the <see cref="System.Drawing.Image"/> object which will be drawn.
		/// </summary>
		public Image Picture
		{
			get
			{
				return _imageLink.LinkedImage;
			}
			set
			{
				_imageLink.LinkedImage = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the full path to the file to use.
		/// </summary>
		public string ImagePath
		{
			get
			{
				return this._imageLink.ItemName;
			}
			set
			{
				this._imageLink.ItemName = value;
			}
		}
		#endregion (Public properties)

		#region IDictionaryItemLinkOwner Members

		C1.TalreNex.Dictionary IDictionaryItemLinkOwner.Dictionary
		{
			get
			{
				// Without a document there is no dictionary to resolve the link against.
				if (Document != null)
					return Document.Dictionary;
				else
					return null;
			}
		}
		#endregion
	}
	#endregion (RenderImage class)
}
