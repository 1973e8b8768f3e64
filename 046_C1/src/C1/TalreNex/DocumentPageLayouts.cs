/*
 * Holds the page layouts of one C1PrintDocument: an optional layout each for the first page, even
 * pages, odd pages and last page, a default layout that is never null after construction or reset,
 * and five flags for headers, footers and an empty last page. Every layout setter first runs
 * ValidateLayout against the owning document and the other slots. It then detaches the outgoing
 * layout and attaches the incoming one to that document. The native serializer writes the five
 * layouts and the five flags under field ids 1 to 10, and deserialization reads them back through
 * the same setters. Enumeration walks the slots through the kind indexer and skips empty ones.
 */
using C1.TalreNex;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.TalreNex
{
    /// <summary>
    /// Implements IEnumerable so the non-null layouts can be iterated, and IC1NativeSerializable so
    /// the explicit interface methods at the end forward to the virtual NS_ methods.
    /// </summary>
    [ClassSerialization(true)]
    internal class DocumentPageLayouts : System.Collections.IEnumerable, C1.TalreNex.NativeSerialization.IC1NativeSerializable
    {
        internal const bool DefaultEnabledOne = true;

        /// <summary>
        /// The five flag defaults here are kept equal to the values restored by ResetToDefaults, to
        /// the DefaultValue attributes on the flag properties and to the defaults passed in
        /// NS_Serialize. A change to one of them has to be made in all four places.
        /// </summary>
        private bool printFooterOnFirstPage = true;

        private bool printHeaderOnFirstPage = true;

        private bool printFooterOnLastPage = true;

        private bool printHeaderOnLastPage = true;

        private bool suppressEmptyLastPage = false;

        internal const bool DefaultEnabledTwo = true;

        internal const bool DefaultEnabledThree = true;

        /// <summary>
        /// Owning document, fixed by the constructor; each layout put into a slot is attached to
        /// it, and ValidateLayout rejects parts that already belong to another document.
        /// </summary>
        private C1PrintDocument document;

        /// <summary>
        /// The four optional slots below may be null; only defaultPage is given an instance by the
        /// constructor and by ResetToDefaults.
        /// </summary>
        private PageLayout firstPage;

        private PageLayout evenPages;

        private PageLayout oddPages;

        private PageLayout lastPage;

        private PageLayout defaultPage;

        internal const bool DefaultEnabledFour = true;

        internal const bool DefaultDisabled = false;

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int FirstPageSerialKey = 1;

        /// <summary>
        /// These ids are the same numbers written literally in NS_Serialize and matched in
        /// NS_DeserializeProp, so renumbering one means changing all three places, and data saved
        /// under the old numbers would then be read into the wrong slots.
        /// </summary>
        private const int FirstPagePropId = 1;

        private const int EvenPagesPropId = 2;

        private const int OddPagesPropId = 3;

        private const int LastPagePropId = 4;

        private const int DefaultPagePropId = 5;

        private const int PrintFooterOnFirstPagePropId = 6;

        private const int PrintHeaderOnFirstPagePropId = 7;

        private const int PrintFooterOnLastPagePropId = 8;

        private const int PrintHeaderOnLastPagePropId = 9;

        private const int SuppressEmptyLastPagePropId = 10;

        public DocumentPageLayouts(C1PrintDocument doc)
        {
            // The document is stored before the layout setters run, because each setter calls
            // AttachDocument with this field.
            this.document = doc;
            this.FirstPage = null;
            this.EvenPages = null;
            this.OddPages = null;
            this.LastPage = null;
            // Assigned through the property so the new layout gets default page settings and is
            // attached to the document.
            this.DefaultPage = new PageLayout();
        }

        /// <summary>
        /// Writes each non-null layout as a nested field under ids 1 to 5, then the flags under ids
        /// 6 to 10 with their defaults.
        /// </summary>
        internal virtual void NS_Serialize(NativeWriter ser)
        {
            ser.WriteNestedFieldIfNotNull(1, this.FirstPage, false, false);
            ser.WriteNestedFieldIfNotNull(2, this.EvenPages, false, false);
            ser.WriteNestedFieldIfNotNull(3, this.OddPages, false, false);
            ser.WriteNestedFieldIfNotNull(4, this.LastPage, false, false);
            ser.WriteNestedFieldIfNotNull(5, this.DefaultPage, false, false);
            // The third argument is the flag's default, true for the four print flags and false
            // for SuppressEmptyLastPage, matching the field initializers.
            ser.WriteBooleanFieldIfChanged(6, this.printFooterOnFirstPage, true);
            ser.WriteBooleanFieldIfChanged(7, this.printHeaderOnFirstPage, true);
            ser.WriteBooleanFieldIfChanged(8, this.printFooterOnLastPage, true);
            ser.WriteBooleanFieldIfChanged(9, this.printHeaderOnLastPage, true);
            ser.WriteBooleanFieldIfChanged(10, this.suppressEmptyLastPage, false);
        }

        internal virtual void NS_Deserialize(NativeReader dser)
        {
            // Reads one property per flag until the reader reports no more, so fields may arrive
            // in any order or be absent, and an absent flag keeps its current value.
            while (dser.ReadFlag()) {
                this.NS_DeserializeProp(dser);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader dser)
        {
            // A position with no case here is ignored, so ids this class does not know are skipped
            // without error.
            switch (dser.Position) {
                case 1:
                    // The current instance is handed to ReadObject, and the result is stored
                    // through the setter so it is validated and attached to the document like any
                    // assigned layout.
                    this.FirstPage = (PageLayout)dser.ReadObject(this.firstPage, null, typeof(PageLayout));
                    break;
                case 2:
                    this.EvenPages = (PageLayout)dser.ReadObject(this.evenPages, null, typeof(PageLayout));
                    break;
                case 3:
                    this.OddPages = (PageLayout)dser.ReadObject(this.oddPages, null, typeof(PageLayout));
                    break;
                case 4:
                    this.LastPage = (PageLayout)dser.ReadObject(this.lastPage, null, typeof(PageLayout));
                    break;
                case 5:
                    this.DefaultPage = (PageLayout)dser.ReadObject(this.defaultPage, null, typeof(PageLayout));
                    break;
                case 6:
                    // Flags are stored straight into the fields because their setters do nothing
                    // beyond that.
                    this.printFooterOnFirstPage = dser.ReadBoolean();
                    break;
                case 7:
                    this.printHeaderOnFirstPage = dser.ReadBoolean();
                    break;
                case 8:
                    this.printFooterOnLastPage = dser.ReadBoolean();
                    break;
                case 9:
                    this.printHeaderOnLastPage = dser.ReadBoolean();
                    break;
                case 10:
                    this.suppressEmptyLastPage = dser.ReadBoolean();
                    break;
            }
        }

        /// <summary>
        /// Throws ArgumentException when the layout's Header, Footer, HeaderBackground or
        /// FooterBackground belongs to a different document, or is the same object as any of those
        /// four parts in a layout held by another slot. A null layout, or null parts, pass without
        /// checks.
        /// </summary>
        private void ValidateLayout(PageLayout val, PageLayoutKindEnum kind)
        {
            if (val == null) {
                return;
            }
            // A part whose Document is null, or already this document, is allowed; only a
            // different document is rejected.
            if (val.Header != null && val.Header.Document != null && !object.ReferenceEquals(val.Header.Document, this.document)) {
                throw new ArgumentException("Object already added to the document.");
            }
            if (val.Footer != null && val.Footer.Document != null && !object.ReferenceEquals(val.Footer.Document, this.document)) {
                throw new ArgumentException("Object already added to the document.");
            }
            if (val.FooterBackground != null && val.FooterBackground.Document != null && !object.ReferenceEquals(val.FooterBackground.Document, this.document)) {
                throw new ArgumentException("Object already added to the document.");
            }
            if (val.HeaderBackground != null && val.HeaderBackground.Document != null && !object.ReferenceEquals(val.HeaderBackground.Document, this.document)) {
                throw new ArgumentException("Object already added to the document.");
            }
            // Every value of PageLayoutKindEnum is visited, but kinds the indexer has no case for
            // give null and are skipped.
            foreach (PageLayoutKindEnum item in System.Enum.GetValues(typeof(PageLayoutKindEnum))) {
                // The slot being replaced is excluded, so assigning a layout back to its own slot,
                // or one that shares parts with the layout it replaces, passes.
                if (item != kind) {
                    PageLayout snippet = this[item];
                    if (snippet != null) {
                        if (val.Header != null) {
                            // Compared by reference across all four parts, so giving LastPage a
                            // layout whose Header is the same object as FirstPage.Footer throws
                            // here.
                            if (object.ReferenceEquals(val.Header, snippet.Header) || object.ReferenceEquals(val.Header, snippet.Footer) || object.ReferenceEquals(val.Header, snippet.FooterBackground) || object.ReferenceEquals(val.Header, snippet.HeaderBackground)) {
                                throw new ArgumentException("Object already added to the document.");
                            }
                        }
                        if (val.Footer != null) {
                            if (object.ReferenceEquals(val.Footer, snippet.Header) || object.ReferenceEquals(val.Footer, snippet.Footer) || object.ReferenceEquals(val.Footer, snippet.FooterBackground) || object.ReferenceEquals(val.Footer, snippet.HeaderBackground)) {
                                throw new ArgumentException("Object already added to the document.");
                            }
                        }
                        if (val.FooterBackground != null) {
                            if (object.ReferenceEquals(val.FooterBackground, snippet.Header) || object.ReferenceEquals(val.FooterBackground, snippet.Footer) || object.ReferenceEquals(val.FooterBackground, snippet.FooterBackground) || object.ReferenceEquals(val.FooterBackground, snippet.HeaderBackground)) {
                                throw new ArgumentException("Object already added to the document.");
                            }
                        }
                        if (val.HeaderBackground != null) {
                            if (object.ReferenceEquals(val.HeaderBackground, snippet.Header) || object.ReferenceEquals(val.HeaderBackground, snippet.Footer) || object.ReferenceEquals(val.HeaderBackground, snippet.FooterBackground) || object.ReferenceEquals(val.HeaderBackground, snippet.HeaderBackground)) {
                                throw new ArgumentException("Object already added to the document.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds GetObjectCount of every non-null slot; with only the default layout set, the total
        /// is that layout's count alone.
        /// </summary>
        internal int GetTotalLayoutCount()
        {
            int result = 0;
            if (this.firstPage != null) {
                result += this.firstPage.GetObjectCount();
            }
            if (this.evenPages != null) {
                result += this.evenPages.GetObjectCount();
            }
            if (this.oddPages != null) {
                result += this.oddPages.GetObjectCount();
            }
            if (this.defaultPage != null) {
                result += this.defaultPage.GetObjectCount();
            }
            if (this.lastPage != null) {
                result += this.lastPage.GetObjectCount();
            }
            return result;
        }

        /// <summary>
        /// Restores the flag defaults, empties the four optional slots and installs a fresh default
        /// layout.
        /// </summary>
        public void ResetToDefaults()
        {
            this.printFooterOnFirstPage = true;
            this.printHeaderOnFirstPage = true;
            this.printFooterOnLastPage = true;
            this.printHeaderOnLastPage = true;
            this.suppressEmptyLastPage = false;
            // The four optional slots are cleared through their fields, not their setters, so
            // AttachDocument(null) is not called on the layouts they held.
            this.firstPage = null;
            this.evenPages = null;
            this.oddPages = null;
            this.lastPage = null;
            // Goes through the setter, so the old default layout is detached and the new one gets
            // page settings and the document.
            this.DefaultPage = new PageLayout();
        }

        [Browsable(false)]
        public C1PrintDocument Document
        {
            get
            {
                return this.document;
            }
        }

        /// <summary>
        /// Maps each kind to its slot; any kind without a case, for example one not listed here,
        /// returns null, which ValidateLayout and the enumerator depend on.
        /// </summary>
        public PageLayout this[PageLayoutKindEnum kind]
        {
            get
            {
                switch (kind) {
                    case PageLayoutKindEnum.Default:
                        return this.defaultPage;
                    case PageLayoutKindEnum.EvenPages:
                        return this.evenPages;
                    case PageLayoutKindEnum.FirstPage:
                        return this.firstPage;
                    case PageLayoutKindEnum.LastPage:
                        return this.lastPage;
                    case PageLayoutKindEnum.OddPages:
                        return this.oddPages;
                }
                return null;
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SerializedName("documentpagelayouts/firstpage.xml")]
        public PageLayout FirstPage
        {
            get
            {
                return this.firstPage;
            }
            set
            {
                // Validation runs before anything changes, so when it throws, the old layout stays
                // in the slot and stays attached.
                this.ValidateLayout(value, PageLayoutKindEnum.FirstPage);
                // The outgoing layout is detached before the field is overwritten, so the same
                // layout reassigned here is detached and then attached again.
                if (this.firstPage != null) {
                    this.firstPage.AttachDocument(null);
                }
                this.firstPage = value;
                if (this.firstPage != null) {
                    this.firstPage.AttachDocument(this.document);
                }
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SerializedName("documentpagelayouts/lastpage.xml")]
        public PageLayout LastPage
        {
            get
            {
                return this.lastPage;
            }
            set
            {
                // Same validate, detach, store and attach order as the FirstPage setter, checked
                // against the LastPage slot.
                this.ValidateLayout(value, PageLayoutKindEnum.LastPage);
                if (this.lastPage != null) {
                    this.lastPage.AttachDocument(null);
                }
                this.lastPage = value;
                if (this.lastPage != null) {
                    this.lastPage.AttachDocument(this.document);
                }
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SerializedName("documentpagelayouts/evenpages.xml")]
        public PageLayout EvenPages
        {
            get
            {
                return this.evenPages;
            }
            set
            {
                // Same order as the other slot setters, checked against the EvenPages slot.
                this.ValidateLayout(value, PageLayoutKindEnum.EvenPages);
                if (this.evenPages != null) {
                    this.evenPages.AttachDocument(null);
                }
                this.evenPages = value;
                if (this.evenPages != null) {
                    this.evenPages.AttachDocument(this.document);
                }
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SerializedName("documentpagelayouts/oddpages.xml")]
        public PageLayout OddPages
        {
            get
            {
                return this.oddPages;
            }
            set
            {
                // Same order as the other slot setters, checked against the OddPages slot.
                this.ValidateLayout(value, PageLayoutKindEnum.OddPages);
                if (this.oddPages != null) {
                    this.oddPages.AttachDocument(null);
                }
                this.oddPages = value;
                if (this.oddPages != null) {
                    this.oddPages.AttachDocument(this.document);
                }
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SerializedName("documentpagelayouts/default.xml")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageLayout DefaultPage
        {
            get
            {
                return this.defaultPage;
            }
            set
            {
                // Setting null is allowed and leaves the default slot empty until it is set again.
                this.ValidateLayout(value, PageLayoutKindEnum.Default);
                if (this.defaultPage != null) {
                    this.defaultPage.AttachDocument(null);
                }
                this.defaultPage = value;
                if (this.defaultPage != null) {
                    // A default layout without page settings gets
                    // C1PageSettings.CreateDefaultPageSettings before it is attached, so a
                    // non-null default layout always leaves this setter with settings.
                    if (this.defaultPage.PageSettings == null) {
                        this.defaultPage.PageSettings = C1PageSettings.CreateDefaultPageSettings();
                    }
                    this.defaultPage.AttachDocument(this.document);
                }
            }
        }

        /// <summary>
        /// The flag properties only read and write their fields; nothing here re-validates layouts
        /// or notifies the document when they change.
        /// </summary>
        [XmlAttribute("PrintHeaderOnFirstPage")]
        [DefaultValue(true)]
        public bool PrintHeaderOnFirstPage
        {
            get
            {
                return this.printHeaderOnFirstPage;
            }
            set
            {
                this.printHeaderOnFirstPage = value;
            }
        }

        [XmlAttribute("PrintFooterOnFirstPage")]
        [DefaultValue(true)]
        public bool PrintFooterOnFirstPage
        {
            get
            {
                return this.printFooterOnFirstPage;
            }
            set
            {
                this.printFooterOnFirstPage = value;
            }
        }

        [XmlAttribute("PrintHeaderOnLastPage")]
        [DefaultValue(true)]
        public bool PrintHeaderOnLastPage
        {
            get
            {
                return this.printHeaderOnLastPage;
            }
            set
            {
                this.printHeaderOnLastPage = value;
            }
        }

        [XmlAttribute("PrintFooterOnLastPage")]
        [DefaultValue(true)]
        public bool PrintFooterOnLastPage
        {
            get
            {
                return this.printFooterOnLastPage;
            }
            set
            {
                this.printFooterOnLastPage = value;
            }
        }

        [XmlAttribute("SuppressEmptyLastPage")]
        [DefaultValue(false)]
        public bool SuppressEmptyLastPage
        {
            get
            {
                return this.suppressEmptyLastPage;
            }
            set
            {
                this.suppressEmptyLastPage = value;
            }
        }

        /// <summary>
        /// currentKind is the slot the enumerator stands on, and owner is the collection whose
        /// indexer is read. A new enumerator starts at the enum's zero value, and each MoveNext
        /// advances it to the next slot holding a layout.
        /// </summary>
        private class PageLayoutEnumerator : System.Collections.IEnumerator
        {
            public PageLayoutKindEnum currentKind;

            public DocumentPageLayouts owner;

            public PageLayoutEnumerator(DocumentPageLayouts layouts)
            {
                this.owner = layouts;
            }

            /// <summary>
            /// Steps value up by one numeric enum value at a time until the indexer returns a
            /// non-null layout or value reaches OddPages, and returns that layout or null. Kinds
            /// numerically above OddPages are never reached.
            /// </summary>
            private PageLayout NextLayout(ref PageLayoutKindEnum value)
            {
                // Already at OddPages means nothing further can be visited, so null ends the
                // enumeration without changing value.
                if (value == PageLayoutKindEnum.OddPages) {
                    return null;
                }
                PageLayout pageLayout;
                PageLayout result = pageLayout = null;
                // Each step reads the slot through the indexer, so numeric values without a case
                // give null and are passed over.
                while ((pageLayout == null) && (value != PageLayoutKindEnum.OddPages)) {
                    value = (PageLayoutKindEnum)((int)value + 1);
                    pageLayout = this.owner[value];
                    result = pageLayout;
                }
                return result;
            }

            public object Current
            {
                get
                {
                    // Read from the owner each time, so a slot changed during enumeration shows
                    // its new layout.
                    return this.owner[this.currentKind];
                }
            }

            public bool MoveNext()
            {
                // True while a further non-null slot exists; currentKind is left on that slot for
                // Current.
                return this.NextLayout(ref currentKind) != null;
            }

            /// <summary>
            /// Sets currentKind to None and then advances once, to the first slot after None that
            /// holds a layout.
            /// </summary>
            public void Reset()
            {
                this.currentKind = PageLayoutKindEnum.None;
                this.NextLayout(ref currentKind);
            }
        }

        /// <summary>
        /// Each call creates a new enumerator over this collection.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new DocumentPageLayouts.PageLayoutEnumerator(this);
        }

        /// <summary>
        /// The interface methods forward to the virtual NS_ methods, so subclasses extend
        /// serialization by overriding those.
        /// </summary>
        void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Serialize(NativeWriter ser)
        {
            NS_Serialize(ser);
        }

        void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Deserialize(NativeReader dser)
        {
            NS_Deserialize(dser);
        }
    }
}
