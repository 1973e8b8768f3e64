/*
 * Defines hyperlinks for rendered documents and the kinds of place a link can point to. Each type
 * can write and read itself through the native serializer. A C1Hyperlink holds status text, a
 * C1LinkTarget, optional user data and a state. The target is one of several subclasses: an
 * anchor, an anchor in another file, a file to launch, a page, or a document location. Writing
 * emits numbered fields, and reading loops over flagged fields, handing each number to
 * NS_DeserializeProp. There a subclass handles its own numbers and passes the rest to its base, so
 * subclass numbers (1001 and up, 2001 for the external anchor) stay apart from inherited ones.
 */
namespace C1.TalreNex
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Permissions;
    using C1.TalreNex.NativeSerialization;
    using C1.TalreNex.Serialization;

    /// <summary>
    /// A link attached to document content. Copies are shallow: the target and user data objects
    /// are shared with the source.
    /// </summary>
    [ClassSerialization(true)]
    internal class C1Hyperlink : ICloneable, IC1NativeSerializable
    {
        internal const C1HyperlinkStateEnum DefaultState = C1HyperlinkStateEnum.Normal;

        [XmlAttribute("StatusText")]
        private string _statusText;

        [XmlElement("LinkTarget")]
        private C1LinkTarget _linkTarget;

        /// <summary>
        /// Arbitrary caller data, written as a nested object field and read back with ReadObject,
        /// so a stored value round-trips only as far as the native reader can rebuild its type.
        /// </summary>
        [XmlElement("UserData")]
        [SerializationType(C1TypeSerializationEnum.Default)]
        [IgnoreMarker]
        [FlagMarker]
        private object _userData;

        [XmlAttribute("State")]
        [DefaultValue(C1HyperlinkStateEnum.Normal)]
        private C1HyperlinkStateEnum _state;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int ReservedId = 1;

        /// <summary>
        /// Field numbers for native serialization. NS_Serialize and NS_DeserializeProp use the same
        /// numbers as literals, so a change to these constants must be repeated there.
        /// </summary>
        private const int StatusTextNSTypeID = 2;

        private const int LinkTargetNSTypeID = 3;

        private const int UserDataNSTypeID = 4;

        private const int StateNSTypeID = 5;

        public C1Hyperlink()
        {
        }

        /// <summary>
        /// Wraps the render object as a document-location target. This compiles only because
        /// RenderObject, like ParagraphObject below, converts to IDocumentLocation, the sole
        /// parameter type of that target's constructor.
        /// </summary>
        public C1Hyperlink(RenderObject renderObj)
        {
            this._linkTarget = new C1LinkTargetDocumentLocation(renderObj);
        }

        public C1Hyperlink(ParagraphObject paragraph)
        {
            this._linkTarget = new C1LinkTargetDocumentLocation(paragraph);
        }

        public C1Hyperlink(C1LinkTarget linkTarget)
        {
            this._linkTarget = linkTarget;
        }

        public C1Hyperlink(C1LinkTarget linkTarget, string statusText)
        {
            this._linkTarget = linkTarget;
            this._statusText = statusText;
        }

        public C1Hyperlink(C1LinkTarget linkTarget, string statusText, object userData)
        {
            this._linkTarget = linkTarget;
            this._statusText = statusText;
            this._userData = userData;
        }

        /// <summary>
        /// A bare string is taken as an anchor name, not as a file name or address; use the
        /// C1LinkTarget overloads for other kinds of target.
        /// </summary>
        public C1Hyperlink(string anchorName)
        {
            this._linkTarget = new C1LinkTargetAnchor(anchorName);
        }

        /// <summary>
        /// The target is written as a nested object, so its own NS_Serialize adds its subclass
        /// fields. The state is written as an integer and compared with 0, the same value the field
        /// holds before anything sets it.
        /// </summary>
        internal virtual void NS_Serialize(NativeWriter writer)
        {
            writer.WriteStringFieldIfNotEmpty(2, this._statusText);
            writer.WriteNestedFieldIfNotNull(3, this._linkTarget, false, true);
            writer.WriteNestedObjectFieldIfNotNull(4, this._userData, false, false);
            writer.WriteVarInt64FieldIfChanged(5, (int)this._state, 0L);
        }

        /// <summary>
        /// Reads fields until ReadFlag reports no more. Each field is dispatched on its number, so
        /// reading does not rely on their order. Fields absent from the stream keep the values the
        /// object already had.
        /// </summary>
        internal virtual void NS_Deserialize(NativeReader reader)
        {
            while (reader.ReadFlag())
            {
                this.NS_DeserializeProp(reader);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
            // Numbers other than 2 to 5 are left unhandled here; this class has no base reader to
            // pass them to.
            switch (reader.Position)
            {
                case 2:
                    this._statusText = reader.ReadString();
                    return;
                case 3:
                    // The cast throws InvalidCastException if the stored object is not a
                    // C1LinkTarget.
                    this._linkTarget = (C1LinkTarget)reader.ReadObject(null, null, null);
                    return;
                case 4:
                    this._userData = reader.ReadObject(null, null, null);
                    return;
                case 5:
                    // Read as 64-bit, narrowed to int and cast to the enum with no range check, so
                    // any stored number becomes a state value.
                    this._state = (C1HyperlinkStateEnum)(int)reader.ReadVarInt64();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Copies references as they are: strings and the enum behave as values, but the same
        /// target and user-data objects end up in both hyperlinks. A change made through one
        /// object's target is therefore seen by the other. A null src throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(C1Hyperlink src)
        {
            this._statusText = src._statusText;
            this._linkTarget = src._linkTarget;
            this._userData = src._userData;
            this._state = src._state;
        }

        public C1Hyperlink CreateCopy()
        {
            C1Hyperlink result = new C1Hyperlink();
            result.CopyFrom(this);
            return result;
        }

        /// <summary>
        /// Never returns null: an unset status text reads as the empty string, though the setter
        /// stores null as given.
        /// </summary>
        public string StatusText
        {
            get
            {
                if (this._statusText != null)
                {
                    return this._statusText;
                }
                return string.Empty;
            }
            set
            {
                this._statusText = value;
            }
        }

        public C1LinkTarget LinkTarget
        {
            get
            {
                return this._linkTarget;
            }
            set
            {
                this._linkTarget = value;
            }
        }

        public object UserData
        {
            get
            {
                return this._userData;
            }
            set
            {
                this._userData = value;
            }
        }

        public C1HyperlinkStateEnum State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        /// <summary>
        /// The same shallow copy as CreateCopy, so the clone shares its target and user data with
        /// this instance.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.CreateCopy();
        }

        void IC1NativeSerializable.Serialize(NativeWriter writer)
        {
            this.NS_Serialize(writer);
        }

        void IC1NativeSerializable.Deserialize(NativeReader reader)
        {
            this.NS_Deserialize(reader);
        }
    }

    /// <summary>
    /// Base of all link targets. It writes no fields of its own and ignores every field number.
    /// Subclasses override NS_Serialize and NS_DeserializeProp and call the base version, which
    /// keeps the chain intact.
    /// </summary>
    [ClassSerialization(true)]
    internal abstract class C1LinkTarget : IC1NativeSerializable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int BaseSerializationId = 1;

        public C1LinkTarget()
        {
        }

        internal virtual void NS_Serialize(NativeWriter writer)
        {
        }

        /// <summary>
        /// The one reading loop for all targets. Each field number goes to the virtual
        /// NS_DeserializeProp of the actual subclass, which falls back to its base for numbers it
        /// does not own.
        /// </summary>
        internal virtual void NS_Deserialize(NativeReader reader)
        {
            while (reader.ReadFlag())
            {
                this.NS_DeserializeProp(reader);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
        }

        void IC1NativeSerializable.Serialize(NativeWriter writer)
        {
            this.NS_Serialize(writer);
        }

        void IC1NativeSerializable.Deserialize(NativeReader reader)
        {
            this.NS_Deserialize(reader);
        }
    }

    /// <summary>
    /// Adds no fields, so it writes and reads an empty field list through the base class.
    /// </summary>
    internal class C1LinkTargetUser : C1LinkTarget
    {
        public C1LinkTargetUser()
        {
        }
    }

    internal class C1LinkTargetAnchor : C1LinkTarget
    {
        [XmlAttribute("AnchorName")]
        private string _anchorName;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int AnchorNameId = 1001;

        private const int AnchorNameNSTypeID = 1001;

        public C1LinkTargetAnchor()
        {
        }

        public C1LinkTargetAnchor(string anchorName)
        {
            this._anchorName = anchorName;
        }

        /// <summary>
        /// The anchor name is field 1001, written with the IfNotEmpty call. A target read back
        /// without that field keeps a null name, which AnchorNameText turns into the empty string.
        /// </summary>
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteStringFieldIfNotEmpty(1001, this._anchorName);
        }

        internal override void NS_DeserializeProp(NativeReader reader)
        {
            if (reader.Position == 1001)
            {
                this._anchorName = reader.ReadString();
                return;
            }
            base.NS_DeserializeProp(reader);
        }

        internal string AnchorName
        {
            get
            {
                return this._anchorName;
            }
            set
            {
                this._anchorName = value;
            }
        }

        /// <summary>
        /// Null-safe read of the name: null becomes the empty string, while AnchorName returns null
        /// as stored.
        /// </summary>
        public string AnchorNameText
        {
            get
            {
                if (this._anchorName != null)
                {
                    return this._anchorName;
                }
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// An anchor in another file. It keeps the anchor's field 1001 for the name and adds 2001 for
    /// the file name, so the two levels write and read without sharing a number.
    /// </summary>
    internal class C1LinkTargetExternalAnchor : C1LinkTargetAnchor
    {
        [XmlAttribute("DocumentFileName")]
        private string _documentFileName;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int DocumentFileNameId = 2001;

        private const int DocumentFileNameNSTypeID = 2001;

        public C1LinkTargetExternalAnchor()
        {
        }

        public C1LinkTargetExternalAnchor(string documentFileName, string anchorName) : base(anchorName)
        {
            this._documentFileName = documentFileName;
        }

        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteStringFieldIfNotEmpty(2001, this._documentFileName);
        }

        /// <summary>
        /// Checks its own number first, then lets C1LinkTargetAnchor handle 1001 and anything else.
        /// </summary>
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            if (reader.Position == 2001)
            {
                this._documentFileName = reader.ReadString();
                return;
            }
            base.NS_DeserializeProp(reader);
        }

        public string DocumentFileName
        {
            get
            {
                if (this._documentFileName != null)
                {
                    return this._documentFileName;
                }
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A target naming a file to act on, with an optional command, parameters and directory. Every
    /// getter maps null to a fallback so callers never see null.
    /// </summary>
    internal class C1LinkTargetFile : C1LinkTarget
    {
        [XmlAttribute("FileName")]
        private string _fileName;

        [XmlAttribute("Command")]
        private string _command;

        [XmlAttribute("Parameters")]
        private string _parameters;

        [XmlAttribute("Directory")]
        private string _directory;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int FileNameId = 1001;

        private const int FileNameNSTypeID = 1001;

        private const int CommandNSTypeID = 1002;

        private const int ParametersNSTypeID = 1003;

        private const int DirectoryNSTypeID = 1004;

        public C1LinkTargetFile()
        {
        }

        public C1LinkTargetFile(string fileName)
        {
            this._fileName = fileName;
        }

        public C1LinkTargetFile(string fileName, string command)
        {
            this._fileName = fileName;
            this._command = command;
        }

        public C1LinkTargetFile(string fileName, string command, string parameters, string directory)
        {
            this._fileName = fileName;
            this._command = command;
            this._parameters = parameters;
            this._directory = directory;
        }

        /// <summary>
        /// Writes fields in the order 1001, 1002, 1004, 1003. Because the reader dispatches on
        /// number, this order makes no difference when reading.
        /// </summary>
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteStringFieldIfNotEmpty(1001, this._fileName);
            writer.WriteStringFieldIfNotEmpty(1002, this._command);
            writer.WriteStringFieldIfNotEmpty(1004, this._directory);
            writer.WriteStringFieldIfNotEmpty(1003, this._parameters);
        }

        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch (reader.Position)
            {
                case 1001:
                    this._fileName = reader.ReadString();
                    return;
                case 1002:
                    this._command = reader.ReadString();
                    return;
                case 1003:
                    this._parameters = reader.ReadString();
                    return;
                case 1004:
                    this._directory = reader.ReadString();
                    return;
                default:
                    base.NS_DeserializeProp(reader);
                    return;
            }
        }

        public string FileName
        {
            get
            {
                if (this._fileName != null)
                {
                    return this._fileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to the verb "open" when no command was given, so a target built from a file
        /// name alone still has a command.
        /// </summary>
        public string Command
        {
            get
            {
                if (this._command != null)
                {
                    return this._command;
                }
                return "open";
            }
        }

        public string Parameters
        {
            get
            {
                if (this._parameters != null)
                {
                    return this._parameters;
                }
                return string.Empty;
            }
        }

        public string Directory
        {
            get
            {
                if (this._directory != null)
                {
                    return this._directory;
                }
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A target that jumps to a page, either by kind of jump or by an explicit number.
    /// </summary>
    internal class C1LinkTargetPage : C1LinkTarget
    {
        [DefaultValue(PageJumpTypeEnum.First)]
        [XmlAttribute("PageJumpType")]
        private PageJumpTypeEnum _pageJumpType;

        private const PageJumpTypeEnum DefaultPageJumpTypeEnum = PageJumpTypeEnum.First;

        [XmlAttribute("PageNo")]
        [DefaultValue(1)]
        private int _pageNo = 1;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int PageJumpTypeId = 1001;

        private const int PageJumpTypeNSTypeID = 1001;

        private const int PageNoNSTypeID = 1002;

        private const int DefaultPageNo = 1;

        public C1LinkTargetPage()
        {
        }

        /// <summary>
        /// A bare page number means an absolute jump: new C1LinkTargetPage(5) gives PageJumpType
        /// Absolute and PageNo 5.
        /// </summary>
        public C1LinkTargetPage(int pageNo) : this(PageJumpTypeEnum.Absolute, pageNo)
        {
        }

        /// <summary>
        /// Sets only the jump type; PageNo keeps its initial 1.
        /// </summary>
        public C1LinkTargetPage(PageJumpTypeEnum pageJumpType)
        {
            this._pageJumpType = pageJumpType;
        }

        public C1LinkTargetPage(PageJumpTypeEnum pageJumpType, int pageNo)
        {
            this._pageJumpType = pageJumpType;
            this._pageNo = pageNo;
        }

        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteVarInt64FieldIfChanged(1001, (int)this._pageJumpType, 0L);
            writer.WriteInt32FieldIfChanged(1002, this._pageNo, 1);
        }

        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch (reader.Position)
            {
                case 1001:
                    this._pageJumpType = (PageJumpTypeEnum)(int)reader.ReadVarInt64();
                    return;
                case 1002:
                    this._pageNo = reader.ReadInt32();
                    return;
                default:
                    base.NS_DeserializeProp(reader);
                    return;
            }
        }

        public PageJumpTypeEnum PageJumpType
        {
            get
            {
                return this._pageJumpType;
            }
        }

        public int PageNo
        {
            get
            {
                return this._pageNo;
            }
        }
    }

    /// <summary>
    /// A target pointing at a place inside the document, such as a render object or paragraph, held
    /// as IDocumentLocation.
    /// </summary>
    internal class C1LinkTargetDocumentLocation : C1LinkTarget
    {
        private IDocumentLocation _documentLocation;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int DocumentLocationTypeId = 1001;

        private const int DocumentLocationNSTypeID = 1001;

        private const int DocumentLocationNewNSTypeID = 1002;

        public C1LinkTargetDocumentLocation()
        {
        }

        public C1LinkTargetDocumentLocation(IDocumentLocation documentLocation)
        {
            this._documentLocation = documentLocation;
        }

        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            // The location is written under number 1002 through SerializedObject, and 1002 is also
            // the only number NS_DeserializeProp reads.
            writer.SerializedObject(1002, this._documentLocation);
        }

        internal override void NS_DeserializeProp(NativeReader reader)
        {
            // ReadIntoObject hands the rebuilt object to the callback, and the callback stores it.
            // The field is set when the reader invokes the handler, not from a return value.
            if (reader.Position == 1002)
            {
                reader.ReadIntoObject(new ObjectHandler((object newData) => {
                    this._documentLocation = (IDocumentLocation)newData;
                }));
                return;
            }
            base.NS_DeserializeProp(reader);
        }

        /// <summary>
        /// Private property that exposes the location to XML attribute serialization;
        /// ShouldSerializeDocumentLocation reports false when no location is set.
        /// </summary>
        [XmlAttribute("DocumentLocation")]
        [FieldMarker]
        private IDocumentLocation SerializeDocumentLocation
        {
            get
            {
                return this._documentLocation;
            }
            set
            {
                this._documentLocation = value;
            }
        }

        private bool ShouldSerializeDocumentLocation()
        {
            return this._documentLocation != null;
        }

        public IDocumentLocation DocumentLocation
        {
            get
            {
                return this._documentLocation;
            }
            set
            {
                this._documentLocation = value;
            }
        }
    }
}
