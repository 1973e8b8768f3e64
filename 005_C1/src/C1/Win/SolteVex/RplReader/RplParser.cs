using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using C1.Win.SolteVex.RplReader.Recs;

namespace C1.Win.SolteVex.RplReader
{
    /// <summary>
    /// Represents an error in rpl stream.
    /// </summary>
    public class RplParsingException : ReaderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RplParsingException"/> class.
        /// </summary>
        public RplParsingException()
            : base("Invalid RPL stream")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RplParsingException"/> class with the specified message.
        /// </summary>
        public RplParsingException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RplParsingException"/> class with the specified format string and arguments.
        /// </summary>
        public RplParsingException(string message, params object[] args) : base(string.Format(message, args)) { }
    }

    /// <summary>
    /// Represents a reader for the RPL format.
    /// </summary>
    public class RplReader : ReaderBase
    {
        const string RplPrefix = "RPLIF";
        const byte ReportRecord = 0;
        const byte ReportPropertiesRecord = 2;
        const byte PageContentRecord = 19;
        private static readonly System.Version Version10_3 = new System.Version("10.3.0");
        private static readonly System.Version Version10_6 = new System.Version("10.6.0");
        const byte EndOfStreamRecord = 18;

        private System.Version _version;
        private Dictionary<long, ImageDataProperties> _sharedImages = new Dictionary<long, ImageDataProperties>();
        private Dictionary<long, ElementProperties> _sharedProperties = new Dictionary<long, ElementProperties>();
        private string _description;
        private string _location;
        private string _language;
        private DateTime _executionTime;
        private string _author;
        private int _autoRefresh;
        private string _reportName;
        private bool _consumeContainerWhiteSpace;
        private List<long> _pageOffsets;
        private bool _endOfStream;
        private ReportItemCollection _reportItems = new ReportItemCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="RplReader"/> class.
        /// </summary>
        public RplReader(Stream stream, IReaderLog log)
            : base(stream, log)
        {
        }

        /// <summary>
        /// Reads the RPL stream header and the report properties.
        /// </summary>
        protected override void Init()
        {
            _pageOffsets = new List<long>();

            // RPLIF string
            var prefix = ReadPrefixedString();
            // The prefix is checked before anything else so that a non-RPL stream fails at once.
            if (prefix != RplPrefix)
            {
                throw new RplParsingException(Strings.RplReaderInvalidStreamPrefix, RplPrefix);
            }

            // The first byte in an RPL stream always contains or references the report version,
            var versionRec = new Recs.Version();
            versionRec.ReadRec(this);
            _version = versionRec.ToVersion();

            // The next byte in an RPL stream always contains a value of 0x00
            if (ReadByteValue() != ReportRecord)
            {
                throw new RplParsingException(Strings.RplReaderReportRecNotFound);
            }

            // report properties record follows
            if (ReadByteValue() != ReportPropertiesRecord)
            {
                throw new RplParsingException(Strings.RplReaderReportPropertiesRecNotFound);
            }

            var parserRec = new ReportProperties();
            parserRec.ReadRec(this);
            // Every property in ReportProperties has a table default, so an absent property yields
            // that default instead of throwing.
            _description = parserRec.GetValue<string>((byte)ReportProperties.c_Description);
            _location = parserRec.GetValue<string>((byte)ReportProperties.c_Location);
            _language = parserRec.GetValue<string>((byte)ReportProperties.c_Language);
            _executionTime = parserRec.GetValue<DateTime>((byte)ReportProperties.c_ExecutionTime);
            _author = parserRec.GetValue<string>((byte)ReportProperties.c_Author);
            _autoRefresh = parserRec.GetValue<int>((byte)ReportProperties.c_AutoRefresh);
            _reportName = parserRec.GetValue<string>((byte)ReportProperties.c_ReportName);
            // Any non-zero byte counts as true.
            _consumeContainerWhiteSpace = parserRec.GetValue<byte>((byte)ReportProperties.c_ConsumeContainerWhiteSpace) != 0;
        }

        internal static RplParsingException CreateUnexpectedRecordException(byte r, params byte[] exp)
        {
            // exp must contain at least one code. For example, (0x05, 19, 18) lists "0x13, 0x12".
            var sb = new StringBuilder(string.Format("0x{0:X2}", exp[0]));
            for (var i = 1; i < exp.Length; i++)
            {
                sb.Append(", ");
                sb.Append(string.Format("0x{0:X2}", exp[i]));
            }

            return new RplParsingException(Strings.RplReaderUnexpectedRecord, r, sb.ToString());
        }

        internal void AddElementProperties(long offset, ElementProperties ep)
        {
            // The first registration for an offset wins; later ones are ignored.
            if (!SharedProperties.ContainsKey(offset)) SharedProperties.Add(offset, ep);
        }

        internal ElementProperties GetOrReadElementProperties(long offset, ElementProperties ep)
        {
            ElementProperties ret;
            // On a cache hit, ep is not used. On a miss, ep is filled from the stream at offset.
            if (SharedProperties.TryGetValue(offset, out ret)) return ret;
            var oldOffset = Stream.Position;
            try
            {
                Stream.Position = offset;
                ep.ReadRec(this);
                // The entry is cached only after a complete read, so a failed read leaves no
                // entry.
                SharedProperties.Add(offset, ep);
                return ep;
            }
            finally
            {
                // The original position is restored even when reading throws, so the caller's
                // sequential read is not disturbed.
                Stream.Position = oldOffset;
            }
        }

        internal ImageDataProperties GetOrReadImageData(long offset)
        {
            ImageDataProperties img;
            if (SharedImages.TryGetValue(offset, out img)) return img;
            var oldOffset = Stream.Position;
            try
            {
                Stream.Position = offset;
                img = new ImageDataProperties();
                img.ReadRec(this);
                SharedImages.Add(offset, img);
                return img;
            }
            finally
            {
                Stream.Position = oldOffset;
            }
        }

        internal void EnsureAvailable(int count)
        {
            // Stream.Length and Position are used here, so the stream must support seeking.
            if (Stream.Length - Stream.Position < count)
            {
                throw new RplParsingException();
            }
        }

        internal new DateTime ReadSingleValue()
        {
            var value = Reader.ReadInt64();
            // Zero or negative ticks mean no value. Ticks beyond DateTime.MaxValue make the
            // DateTime constructor throw.
            if (value <= 0) return DateTime.MinValue;
            return new DateTime(value);
        }

        /// <summary>
        /// Gets the shared element properties indexed by their stream offsets.
        /// </summary>
        public Dictionary<long, ElementProperties> SharedProperties
        {
            get { return _sharedProperties; }
        }

        /// <summary>
        /// Gets the shared image data indexed by their stream offsets.
        /// </summary>
        public Dictionary<long, ImageDataProperties> SharedImages
        {
            get { return _sharedImages; }
        }

        /// <summary>
        /// Reads the page content stream portion until the next page content stream is found or
        /// <see cref="ReaderBase.Stream"/> is exhausted.
        /// </summary>
        public PageContentBase ReadPage()
        {
            // Once the end record has been seen, later calls return null without touching the
            // stream.
            if (_endOfStream)
            {
                return null;
            }

            var b = ReadByteValue();

            if (b == PageContentRecord)
            {
                // Taken after the record type byte has been consumed.
                var offset = Offset;
                PageContentBase rec;
                // Only versions 10.3.0 and 10.6.0 are matched. Version equality includes the
                // build, so a build other than 0 is unsupported.
                if (_version == RplReader.Version10_3)
                {
                    rec = new PageContent_10_3();
                }
                else if (_version == RplReader.Version10_6)
                {
                    rec = new PageContent_10_6();
                }
                else
                {
                    throw new RplParsingException(Strings.RplReaderUnsupportedRPLVersion, _version);
                }
                rec.ReadRec(this);
                _pageOffsets.Add(offset);
                // All known items are rescanned after each page, so items from earlier pages can
                // be marked as well. Only RichTextBox targets get IsToggle.
                foreach (ReportItem rItem in ReportItems)
                {
                    if (rItem.Properties != null && !string.IsNullOrEmpty(rItem.Properties.ToggleItem))
                    {
                        ReportItem ri;
                        if (ReportItems.TryGetValue(rItem.Properties.ToggleItem, out ri))
                        {
                            var ri2 = ri as RichTextBox;
                            if (ri2 != null) ri2.IsToggle = true;
                        }
                    }
                }
                return rec;
            }
            else if (b == EndOfStreamRecord)
            {
                _endOfStream = true;
                return null;
            }
            else
            {
                throw CreateUnexpectedRecordException(b, PageContentRecord, EndOfStreamRecord);
            }
        }

        /// <summary>
        /// Gets a dictionary with report items.
        /// </summary>
        public ReportItemCollection ReportItems
        {
            get { return _reportItems; }
        }
    }
}
