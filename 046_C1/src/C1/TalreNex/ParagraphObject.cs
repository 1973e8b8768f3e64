/*
 * Defines the inline items of a paragraph (text runs and images) and the collection that holds
 * them for a RenderParagraph. Each item can carry a hyperlink, an inline style created on first
 * use, and user data. It reaches its paragraph, document and position only through the parent
 * collection. Native serialization is a tagged loop: NS_Deserialize reads flags and passes each
 * field to NS_DeserializeProp. NS_DeserializeProp switches on stream.Position, and subclasses
 * handle tag 1001 before deferring to the base. Copying is CreateSame followed by AssignFrom.
 * Positions are counted in characters for text and as 1 for each image. Every Add method on the
 * collection builds a new item, configures it, appends it and returns it.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using C1.TalreNex.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    //----------------------------------------
    // ParagraphObject
    //----------------------------------------
    [ClassSerialization(true)]
    internal abstract class ParagraphObject
        : IStyleOwner
        , ICloneable
        , IOwnedCollectionItem
        , IDocumentLocation
        , IC1NativeSerializable
    {
        /// <summary>
        /// The collection that holds this item. Paragraph, Document, Index, Offset and the style's
        /// ambient parent are all reached through it, so they give null or -1 while it is unset.
        /// </summary>
        [MemberMarker]
        private ParagraphObjectCollection _parent;

        [XmlElement("Hyperlink")]
        private C1Hyperlink _hyperlink;

        /// <summary>
        /// Null means the item has no inline style. HasStyle, ShouldSerializeStyle and GetFonts
        /// test the field directly, so they never trigger the lazy creation in the Style getter.
        /// </summary>
        [XmlElement("Style")]
        [ValueMarker]
        [SerializationType(C1TypeSerializationEnum.None)]
        private Style _style;

        [XmlElement("UserData")]
        [SerializationType(C1TypeSerializationEnum.Default)]
        [IgnoreMarker]
        [FlagMarker]
        private object _userData;

        /// <summary>
        /// Tags 1 to 3 belong to this base class, and the subclasses here use 1001 for their own
        /// field, so one Position switch can tell the fields apart.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] internal const int HyperlinkTagId = 1;
        private const int _NS_Hyperlink = 1;
        private const int _NS_Style = 2;
        private const int _NS_UserData = 3;

        /// <summary>
        /// The number of positions the item takes in the paragraph's text. ParagraphText returns
        /// its character count and ParagraphImage returns 1.
        /// </summary>
        protected abstract int ComputeLength();
        /// <summary>
        /// Returns a fresh, empty instance of the concrete type. Duplicate then fills it through
        /// AssignFrom.
        /// </summary>
        protected abstract ParagraphObject CreateSame();

        public ParagraphObject()
        {
        }

        #region Native serialization

        internal virtual void NS_Serialize(NativeWriter stream)
        {
            // Hyperlink and user data are written only when they are non-null. The tag values
            // match the cases in NS_DeserializeProp.
            stream.WriteNestedFieldIfNotNull(_NS_Hyperlink, _hyperlink, false, false);
            stream.WriteStyleField(_NS_Style, _style);
            stream.WriteNestedObjectFieldIfNotNull(_NS_UserData, _userData, false, false);
        }
        internal virtual void NS_Deserialize(NativeReader stream)
        {
            // The parent is taken from the reader context before any field is read. The context's
            // ParentObject must be a ParagraphObjectCollection or null, or the cast throws.
            _parent = (ParagraphObjectCollection)((NativeReaderContext)stream).Context.ParentObject;
            // Each true flag hands one field to NS_DeserializeProp. A false flag ends this item's
            // field list.
            while (stream.ReadFlag())
            {
                NS_DeserializeProp(stream);
            }
        }
        internal virtual void NS_DeserializeProp(NativeReader stream)
        {
            switch (stream.Position)
            {
                case _NS_Hyperlink: { _hyperlink = (C1Hyperlink)stream.ReadObject(_hyperlink, null, typeof(C1Hyperlink)); break; }
                case _NS_Style: { _style = stream.ReadStyle(_style); break; }
                case _NS_UserData: { _userData = stream.ReadObject(null, null, null); break; }
                // A tag that no override and none of these cases claims leaves every field
                // unchanged.
                default: { break; }
            }
        }

        #endregion

        /// <summary>
        /// Reports whether a style exists and has something to save. It reads _style so that asking
        /// does not create a style.
        /// </summary>
        protected bool ShouldSerializeStyle()
        {
            return _style != null && _style.ShouldSerialize();
        }

        /// <summary>
        /// Only an item that already has an inline style adds fonts. An item without one
        /// contributes nothing.
        /// </summary>
        internal virtual void GetFonts(C1PrintDocument.FontCollector coll)
        {
            if (_style != null)
                coll.AddStyleFonts(_style);
        }

        internal ParagraphObjectCollection ParentCollection
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// The hyperlink is copied with CreateCopy, not shared. The source style is copied into
        /// this item's own style, which the Style getter creates if it is missing. A source without
        /// a style clears ours. Neither UserData nor the parent is copied here.
        /// </summary>
        public virtual void AssignFrom(ParagraphObject po)
        {
            if (po.Hyperlink != null)
                _hyperlink = po.Hyperlink.CreateCopy();
            else
                _hyperlink = null;

            if (po._style != null)
                Style.AssignNonInheritedFrom(po.Style);
            else
                _style = null;
        }

        /// <summary>
        /// Two-step copy: CreateSame gives the right concrete type, and the virtual AssignFrom runs
        /// the most-derived override, which calls the base first. The copy has no parent until it
        /// is added to a collection.
        /// </summary>
        public ParagraphObject Duplicate()
        {
            ParagraphObject po = CreateSame();
            po.AssignFrom(this);
            return po;
        }

        #region Public interface

        public C1Hyperlink Hyperlink
        {
            get { return _hyperlink; }
            set { _hyperlink = value; }
        }

        /// <summary>
        /// Never returns null. The first read creates an inline style bound to this item, so even a
        /// read-only access makes HasStyle true afterwards.
        /// </summary>
        public Style Style
        {
            get
            {
                if (_style == null)
                    _style = Style.CreateInlineStyle(this);
                return _style;
            }
        }

        public ParagraphObjectCollection Siblings
        {
            get { return _parent; }
        }

        public RenderParagraph Paragraph
        {
            // The paragraph is the parent collection's owner, or null when the item is detached.
            get { return (_parent == null) ? null : _parent.Paragraph; }
        }

        public C1PrintDocument Document
        {
            get { return (Paragraph == null) ? null : Paragraph.Document; }
        }

        public int Index
        {
            // A linear search in the parent collection, or -1 when the item is detached.
            get { return (_parent == null) ? -1 : _parent.IndexOf(this); }
        }

        /// <summary>
        /// The start position of this item in the paragraph's text: the sum of the Length of every
        /// earlier sibling. Example: siblings "Hi" (2), then an image (1), then this item gives
        /// offset 3. A detached item gives -1.
        /// </summary>
        public int Offset
        {
            get
            {
                if (Siblings == null)
                    return -1;
                int offset = 0;
                foreach (ParagraphObject po in Siblings)
                {
                    if (po == this)
                        break;
                    offset += po.Length;
                }
                return offset;
            }
        }

        /// <summary>
        /// Recomputed on each read; nothing is cached, so a change to the text shows up at once.
        /// </summary>
        public int Length
        {
            get { return ComputeLength(); }
        }

        public object UserData
        {
            get { return _userData; }
            set { _userData = value; }
        }

        #endregion

        #region IStyleOwner

        /// <summary>
        /// The three property lookups return null for every propId.
        /// </summary>
        object IStyleOwner.GetProp(int propId, PropertyContext context)
        {
            return null;
        }
        object IStyleOwner.GetAmbientPropValue(int propId, PropertyContext context)
        {
            return null;
        }
        object IStyleOwner.GetNonAmbientPropValue(int propId, PropertyContext context)
        {
            return null;
        }
        /// <summary>
        /// The ambient parent is the owning paragraph, or null when the item is detached.
        /// </summary>
        IStyleOwner IStyleOwner.AmbientParent
        {
            get { return (Paragraph == null) ? null : Paragraph; }
        }
        bool IStyleOwner.HasStyle
        {
            get { return _style != null; }
        }
        Style IStyleOwner.Style
        {
            get { return Style; }
        }
        /// <summary>
        /// Goes through the paragraph, so the item must belong to one; with no paragraph, the
        /// member access on null throws.
        /// </summary>
        Dictionary IStyleOwner.Dictionary
        {
            get { return ((IStyleOwner)Paragraph).Dictionary; }
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Cloning is Duplicate: hyperlink and style are copied, and the clone has no parent.
        /// </summary>
        object ICloneable.Clone()
        {
            return Duplicate();
        }

        #endregion

        #region IOwnedCollectionItem

        object IOwnedCollectionItem.Owner
        {
            get { return _parent; }
            // Any non-null value that is not a ParagraphObjectCollection makes the cast throw.
            set { _parent = (ParagraphObjectCollection)value; }
        }

        #endregion

        #region IC1NativeSerializable
        void IC1NativeSerializable.Serialize(NativeWriter stream)
        { NS_Serialize(stream); }
        void IC1NativeSerializable.Deserialize(NativeReader stream)
        { NS_Deserialize(stream); }
        #endregion
    }

    //----------------------------------------
    // ParagraphText
    //----------------------------------------
    internal class ParagraphText
        : ParagraphObject
    {
        /// <summary>
        /// May be null. Text and ComputeLength both treat null as empty.
        /// </summary>
        [XmlAttribute("Text")]
        private string _text;

        [EditorBrowsable(EditorBrowsableState.Never)] internal const int TextTagId = 1001;

        public ParagraphText() { }

        /// <summary>
        /// The style's own (non-inherited) values are copied only when a style is given. Null
        /// leaves the item without an inline style.
        /// </summary>
        public ParagraphText(string text, Style style)
            : this(text)
        {
            if (style != null)
                Style.AssignNonInheritedFrom(style);
        }
        public ParagraphText(string text)
            : this()
        {
            _text = text;
        }
        /// <summary>
        /// This and the following constructors set values through Style, so each one creates the
        /// inline style.
        /// </summary>
        public ParagraphText(string text, Font font)
            : this(text)
        {
            Style.Font = font;
        }
        public ParagraphText(string text, Color foreColor)
            : this(text)
        {
            Style.TextColor = foreColor;
        }
        public ParagraphText(string text, TextPositionEnum textPosition)
            : this(text)
        {
            Style.TextPosition = textPosition;
        }

        public ParagraphText(string text, Font font, Color foreColor)
            : this(text)
        {
            Style.Font = font;
            Style.TextColor = foreColor;
        }
        public ParagraphText(string text, Font font, TextPositionEnum textPosition)
            : this(text)
        {
            Style.Font = font;
            Style.TextPosition = textPosition;
        }
        public ParagraphText(string text, Color foreColor, TextPositionEnum textPosition)
            : this(text)
        {
            Style.TextColor = foreColor;
            Style.TextPosition = textPosition;
        }
        public ParagraphText(string text, Font font, Color foreColor, TextPositionEnum textPosition)
            : this(text)
        {
            Style.Font = font;
            Style.TextColor = foreColor;
            Style.TextPosition = textPosition;
        }

        #region Native serialization

        internal override void NS_Serialize(NativeWriter stream)
        {
            base.NS_Serialize(stream);
            // The literal 1001 equals TextTagId. When the field is absent from a stream, _text
            // stays null and Text reports it as an empty string.
            stream.WriteStringFieldIfNotEmpty(1001, _text);
        }
        internal override void NS_DeserializeProp(NativeReader stream)
        {
            switch (stream.Position)
            {
                case 1001: { _text = stream.ReadString(); break; }
                default: { base.NS_DeserializeProp(stream); break; }
            }
        }

        #endregion

        #region ParagraphObject

        protected override ParagraphObject CreateSame()
        {
            return new ParagraphText();
        }

        protected override int ComputeLength()
        {
            // Example: "Hello" gives 5, and null gives 0.
            return (_text == null) ? 0 : _text.Length;
        }

        public override void AssignFrom(ParagraphObject po)
        {
            // The base copy (hyperlink and style) runs first, then the text, but only when po is
            // also a ParagraphText.
            base.AssignFrom(po);

            ParagraphText other = po as ParagraphText;
            if (other != null)
            {
                _text = other._text;
            }
        }
        #endregion

        #region Public interface

        public string Text 
        { 
            get { return (_text == null) ? string.Empty : _text; }
            set { _text = value; }
        }
        #endregion
    }

    //----------------------------------------
    // ParagraphImage
    //----------------------------------------
    internal class ParagraphImage
        : ParagraphObject
        , IDictionaryItemLinkOwner
    {
        /// <summary>
        /// Every constructor here chains to the parameterless one, which creates this link. The
        /// other members use it without null checks.
        /// </summary>
        [SerializationType(C1TypeSerializationEnum.Content)]
        [XmlElement("Image")]
        private DictionaryImageLink _imageLink;

        [EditorBrowsable(EditorBrowsableState.Never)] internal const int ImageTagId = 1001;

        public ParagraphImage()
        {
            // Passing this gives the link its IDictionaryItemLinkOwner, through which it reaches
            // the document dictionary.
            _imageLink = new DictionaryImageLink(this);
        }

        public ParagraphImage(Image image, Style style)
          : this(image)
        {
            if (style != null)
                Style.AssignNonInheritedFrom(style);
        }

        public ParagraphImage(Image image)
            : this()
        {
            _imageLink.LinkedImage = image;
        }
        public ParagraphImage(string imageName)
            : this()
        {
            _imageLink.ItemName = imageName;
        }

        #region Native serialization

        internal override void NS_Serialize(NativeWriter stream)
        {
            base.NS_Serialize(stream);
            stream.WriteNestedFieldIfNotNull(1001, _imageLink, false, false);
        }
        internal override void NS_DeserializeProp(NativeReader stream)
        {
            switch (stream.Position)
            {
                // The return value is not stored, so _imageLink keeps the instance created in the
                // constructor.
                case 1001: { stream.ReadObject(_imageLink, null, null); break; }
                default: { base.NS_DeserializeProp(stream); break; }
            }
        }

        #endregion

        #region ParagraphObject

        protected override ParagraphObject CreateSame()
        {
            return new ParagraphImage();
        }

        protected override int ComputeLength()
        {
            // An image counts as one position in offsets and TextLength, whatever its size.
            return 1;
        }

        public override void AssignFrom(ParagraphObject po)
        {
            base.AssignFrom(po);

            ParagraphImage other = po as ParagraphImage;
            if (other != null)
            {
                // Copies into the existing link object rather than replacing the reference, so the
                // link made in the constructor stays in place.
                _imageLink.AssignFrom(other._imageLink);
            }
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Picture and ImagePath are two views of the same link: a directly linked image, or an
        /// item name.
        /// </summary>
        public Image Picture
        {
            get { return _imageLink.LinkedImage; }
            set { _imageLink.LinkedImage = value; }
        }

        public string ImagePath
        {
            get { return _imageLink.ItemName; }
            set { _imageLink.ItemName = value; }
        }

        #endregion

        #region IDictionaryItemLinkOwner

        Dictionary IDictionaryItemLinkOwner.Dictionary
        {
            // The dictionary comes from the document. It is null while the item is not in a
            // paragraph that belongs to a document.
            get { return (Document == null) ? null : Document.Dictionary; }
        }

        #endregion
    }

    //----------------------------------------
    // ParagraphObject collection
    //----------------------------------------
    internal class ParagraphObjectCollection
        : OwnedCollection
    {
        internal ParagraphObjectCollection()
        {
        }

        internal ParagraphObjectCollection(ICollectionOwner owner)
            : base(owner)
        {
        }

        protected internal override Type CloneableAttribute()
        {
            return typeof(ParagraphObject);
        }

        /// <summary>
        /// Adds po through AddItem and returns AddItem's result. Every Add method below uses it.
        /// </summary>
        public int IndexOfParagraph(ParagraphObject po)
        {
            return AddItem(po);
        }

        public void Remove(ParagraphObject po)
        {
            RemoveItem(po);
        }

        /// <summary>
        /// Each Add method builds the item with the matching constructor, sets any hyperlink or
        /// style, and only then appends it.
        /// </summary>
        public ParagraphText AddText(string text)
        {
            ParagraphText po = new ParagraphText(text);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddStyledText(string text, Style style)
        {
            ParagraphText po = new ParagraphText(text);
            po.Style.AssignNonInheritedFrom(style);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddFontText(string text, Font font)
        {
            ParagraphText po = new ParagraphText(text, font);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddColorText(string text, Color foreColor)
        {
            ParagraphText po = new ParagraphText(text, foreColor);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddPositionedText(string text, TextPositionEnum textPosition)
        {
            ParagraphText po = new ParagraphText(text, textPosition);
            IndexOfParagraph(po);
            return po;
        }

        public ParagraphText AddFontColorText(string text, Font font, Color foreColor)
        {
            ParagraphText po = new ParagraphText(text, font, foreColor);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddFontPositionedText(string text, Font font, TextPositionEnum textPosition)
        {
            ParagraphText po = new ParagraphText(text, font, textPosition);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddColorPositionedText(string text, Color foreColor, TextPositionEnum textPosition)
        {
            ParagraphText po = new ParagraphText(text, foreColor, textPosition);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddFullyStyledText(string text, Font font, Color foreColor, TextPositionEnum textPosition)
        {
            ParagraphText po = new ParagraphText(text, font, foreColor, textPosition);
            IndexOfParagraph(po);
            return po;
        }

        public ParagraphText AddLinkText(string text, string href)
        {
            ParagraphText po = new ParagraphText(text);
            po.Hyperlink = new C1Hyperlink(href);
            IndexOfParagraph(po);
            return po;
        }
        /// <summary>
        /// A null style is skipped, so the item gets no inline style.
        /// </summary>
        public ParagraphText AddStyledLinkText(string text, string href, Style style)
        {
            ParagraphText po = new ParagraphText(text);
            po.Hyperlink = new C1Hyperlink(href);
            if (style != null)
                po.Style.AssignNonInheritedFrom(style);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddTargetLinkText(string text, C1LinkTarget target)
        {
            ParagraphText po = new ParagraphText(text);
            po.Hyperlink = new C1Hyperlink(target);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddStyledTargetLinkText(string text, C1LinkTarget target, Style style)
        {
            ParagraphText po = new ParagraphText(text);
            po.Hyperlink = new C1Hyperlink(target);
            if (style != null)
                po.Style.AssignNonInheritedFrom(style);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphText AddObjectLinkText(string text, RenderObject anchorOwner)
        {
            ParagraphText po = new ParagraphText(text);
            po.Hyperlink = new C1Hyperlink(anchorOwner);
            IndexOfParagraph(po);
            return po;
        }
        /// <summary>
        /// The hyperlink targets the existing item po; the item that is added and returned is the
        /// new poToAdd.
        /// </summary>
        public ParagraphText AddParagraphLinkText(string text, ParagraphObject po)
        {
            ParagraphText poToAdd = new ParagraphText(text);
            poToAdd.Hyperlink = new C1Hyperlink(po);
            IndexOfParagraph(poToAdd);
            return poToAdd;
        }
        public ParagraphImage AddImageLink(Image image, string href)
        {
            ParagraphImage po = new ParagraphImage(image);
            po.Hyperlink = new C1Hyperlink(href);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphImage AddImageTargetLink(Image image, C1LinkTarget target)
        {
            ParagraphImage po = new ParagraphImage(image);
            po.Hyperlink = new C1Hyperlink(target);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphImage AddImageObjectLink(Image image, RenderObject anchorOwner)
        {
            ParagraphImage po = new ParagraphImage(image);
            po.Hyperlink = new C1Hyperlink(anchorOwner);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphImage AddImageParagraphLink(Image image, ParagraphObject po)
        {
            ParagraphImage poToAdd = new ParagraphImage(image);
            poToAdd.Hyperlink = new C1Hyperlink(po);
            IndexOfParagraph(poToAdd);
            return poToAdd;
        }

        public ParagraphImage AddImage(Image image)
        {
            ParagraphImage po = new ParagraphImage(image);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphImage AddImageFile(string imageKey)
        {
            ParagraphImage po = new ParagraphImage(imageKey);
            IndexOfParagraph(po);
            return po;
        }
        public ParagraphImage AddStyledImage(Image image, Style style)
        {
            ParagraphImage po = new ParagraphImage(image, style);
            IndexOfParagraph(po);
            return po;
        }

        /// <summary>
        /// The owner is cast to RenderParagraph. A non-null owner of another type throws.
        /// </summary>
        public RenderParagraph Paragraph
        {
            get { return (RenderParagraph)Owner2; }
        }
        /// <summary>
        /// The setter writes straight to InnerList, which skips the owned-collection hooks, so the
        /// owner of the new item is set here.
        /// </summary>
        public new ParagraphObject this[int index]
        {
            get { return (ParagraphObject)InnerList[index]; }
            set
            {
                // The old item's parent is cleared after the slot is replaced, and the new item
                // points back here. A null value leaves the slot empty and only detaches the old
                // item.
                ParagraphObject old = (ParagraphObject)InnerList[index];
                InnerList[index] = value;
                if (old != null)
                    old.ParentCollection = null;
                if (value != null)
                    value.ParentCollection = this;
            }
        }
    }
}
