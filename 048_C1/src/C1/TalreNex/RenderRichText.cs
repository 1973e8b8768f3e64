using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.IO;
using System.Xml.Serialization;

using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	/// <summary>
	/// Specifies a RenderObject containing RTF text.
	/// </summary>
	internal class RenderRichText : RenderObject
	{
		#region Ctors
		/// <summary>
		/// Block of RTF or plain text, loaded from a string, a file or a stream.
		/// </summary>
		public RenderRichText() : this((C1PrintDocument)null)
		{
		}


		public RenderRichText(string text, Style style) : this((C1PrintDocument)null, text, style)
		{
		}

		public RenderRichText(string text) : this((C1PrintDocument)null, text)
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRichText(C1PrintDocument document) : base(document)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRichText(C1PrintDocument document, string text, Style style) : this(document)
		{
            // Goes through the RichText setter, so a null text is stored as empty.
            RichText = text;
            if (style != null)
                EffectiveStyle.AssignNonInheritedFrom(style);
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        public RenderRichText(C1PrintDocument document, string text)
            : this(document, text, null)
		{
		}


		#endregion


        #region Serialization members
        private const int NS_TEXT = 0x3E9;
        private const int NS_DETECT_URLS = 0x3EA;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int RichTextTag = NS_TEXT;

        #endregion

        #region Native serialization
        internal override void NS_Serialize(ISerializationWriter serializer)
        {
            base.NS_Serialize(serializer);

            serializer.W(NS_TEXT, _text);
            // The trailing false is handed to the writer together with the flag.
            serializer.W(NS_DETECT_URLS, _detectUrls, false);
        }

        internal override void NS_DeserializeProp(ISerializationReader deserializer)
        {
            int id = deserializer.CurrentNSId;
            switch (id)
            {
                case NS_TEXT:        //string _text;
                    {
                        string text = deserializer.R();
                        _text = text;
                    }
                    break;
                case NS_DETECT_URLS: //bool _detectUrls;
                    _detectUrls = deserializer.Rb();
                    break;
                default:
                    base.NS_DeserializeProp(deserializer);
                    break;
            }
        }
        #endregion

        #region XmlSerialization
        [XmlElement("Rtf")]
        [TypeSerialization(C1TypeSerializationEnum.None)]
        private string SerializeRtf
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
        #endregion

        #region Public members

        /// <summary>
        /// Returns whether the RichText property has been set to a non-empty string.
        /// </summary>
        /// <remarks>
        /// RichText is initially empty by default.
        /// </remarks>
        public bool HasContent
        {
            get
            {
                return _text != null && _text.Length > 0;
            }
        }

        /// <summary>
        /// Gets RTF or plain Text string to be rendered in the RenderRichText.
        /// </summary>
        public string RichText
        {
            get
            {
                if (_text != null)
                    return _text;
                return string.Empty;
            }
            set
            {
                if (value == null)
                    value = string.Empty;
                _text = value;
            }
        }

        public bool DetectUrls
        {
            get
            {
                return _detectUrls;
            }
            set
            {
                _detectUrls = value;
            }
        }
        #endregion


        #region Private Fields
        private string _text;
        [XmlAttribute("DetectUrls")]
        [DefaultValue(false)]
        private bool _detectUrls;
        #endregion

        #region protected/internal

        protected override RenderObject CreateSame()
        {
            return new RenderRichText(this.Document);
        }

        /// <summary>
        /// Adds bit 1 to the default flags of the base class.
        /// </summary>
        protected override int GetDefaultFlags()
        {
            return base.GetDefaultFlags() | 1;
        }

        protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
        {
            return SplitBehaviorEnum.SplitIfNeeded;
        }

        protected override Unit GetDefaultWidth()
        {
            return new Unit(LengthRef.Predefined.ParentWidth);
        }
        /// <summary>
        /// Auto width is rejected with an exception because the rich edit control cannot measure
        /// natural width.
        /// </summary>
        protected override void InternalSetWidth(Unit value)
        {
            if (value.IsAuto)
                throw new Exception("MS RichEdit control doesn't give an ability to support AutoWidth.");
            base.InternalSetWidth(value);
        }

        #endregion

        /// <summary>
        /// Text and the URL flag are always copied, whatever includingContent says.
        /// </summary>
        public override void AssignFrom(RenderObject r, bool includingPageTextStuff, bool includingContent, bool includingChildren, bool includingName, bool breakLinks, bool resetPageNumbers)
        {
            base.AssignFrom(r, includingPageTextStuff, includingContent, includingChildren, includingName, breakLinks, resetPageNumbers);
            RenderRichText rrt = r as RenderRichText;
            if (rrt != null)
            {
                _text = rrt._text;
                _detectUrls = rrt._detectUrls;
            }
        }

        #region Load
        /// <summary>
        /// Loads the contents of the RichText property from a file.
        /// </summary>
        /// <param name="fileName">File name containing the text to load.</param>
        public void Load(string fileName)
        {
            Load(fileName, RichTextBoxStreamType.RichText);
        }

        /// <summary>
        /// Loads the contents of the RichText property from a file.
        /// </summary>
        /// <param name="fileName">File name containing the text to load.</param>
        /// <param name="streamType">One of the <see cref="RichTextBoxStreamType"/> values.</param>
        public void Load(string fileName, RichTextBoxStreamType streamType)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    string s = sr.ReadToEnd();
                    _text = s;
                }
            }
        }

        /// <summary>
        /// Loads the contents of the RichText property from a stream.
        /// </summary>
        /// <param name="stream">The stream to load.</param>
        public void Load(Stream stream)
        {
            Load(stream, RichTextBoxStreamType.RichText);
        }

        /// <summary>
        /// Loads the contents of the RichText property from a stream.
        /// </summary>
        /// <param name="stream">The stream to load.</param>
        /// <param name="streamType">One of the <see cref="RichTextBoxStreamType"/> values.</param>
        public void Load(Stream stream, RichTextBoxStreamType streamType)
        {
            // Disposing the reader also closes the caller's stream.
            using (StreamReader sr = new StreamReader(stream))
            {
                string s = sr.ReadToEnd();
                _text = s;
            }
        }
        #endregion
    }
}
