using System.Collections;
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    /// <summary>
    /// Report items read so far, in stream order and by unique name.
    /// </summary>
    public class ReportItemCollection : IEnumerable<ReportItem>
    {
        private readonly List<ReportItem> _items = new List<ReportItem>();
        private readonly Dictionary<string, ReportItem> _byName = new Dictionary<string, ReportItem>();

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// A later item with the same unique name replaces the earlier one in the name lookup.
        /// </summary>
        public void Add(ReportItem item)
        {
            _items.Add(item);
            var name = item.Properties != null ? item.Properties.UniqueName : null;
            if (!string.IsNullOrEmpty(name))
                _byName[name] = item;
        }

        public bool TryGetValue(string uniqueName, out ReportItem item)
        {
            return _byName.TryGetValue(uniqueName, out item);
        }

        public IEnumerator<ReportItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Properties common to all report items.
    /// </summary>
    public class ReportItemProperties : ElementProperties
    {
        public const byte c_UniqueName = 0x00;
        public const byte c_ID = 0x01;
        public const byte c_Name = 0x02;
        public const byte c_Label = 0x03;
        public const byte c_Bookmark = 0x04;
        public const byte c_ToolTip = 0x05;
        public const byte c_Style = 0x06;
        public const byte c_ToggleItem = 0x08;
        public const byte c_Action = 0x0B;
        public static readonly RecTable CommonTable;

        static ReportItemProperties()
        {
            CommonTable = new RecTable();
            CommonTable.Add(c_UniqueName, () => new StringRec(), null);
            CommonTable.Add(c_ID, () => new StringRec(), null);
            CommonTable.Add(c_Name, () => new StringRec(), null);
            CommonTable.Add(c_Label, () => new StringRec(), null);
            CommonTable.Add(c_Bookmark, () => new StringRec(), null);
            CommonTable.Add(c_ToolTip, () => new StringRec(), null);
            CommonTable.Add(c_Style, () => new ElementStyle(), null);
            CommonTable.Add(c_ToggleItem, () => new StringRec(), null);
            CommonTable.Add(c_Action, () => new Action(), null);
        }

        protected override RecTable SharedTable
        {
            get { return CommonTable; }
        }

        protected override ElementProperties CreateSame()
        {
            return new ReportItemProperties();
        }

        public string UniqueName
        {
            get { return GetValue<string>(c_UniqueName, null); }
        }

        public string Name
        {
            get { return GetValue<string>(c_Name, null); }
        }

        public string ToggleItem
        {
            get { return GetValue<string>(c_ToggleItem, null); }
        }
    }

    /// <summary>
    /// A report item: its properties record (0x0F), nested items for containers, the measurements of
    /// those (0x10), closed by 0xFE and the element end. Each item read is added to the reader's
    /// ReportItems.
    /// </summary>
    public abstract class ReportItem : ReportElementBase
    {
        public const byte c_ElementProperties = 0x0F;

        protected static RecTable CreateTable(CreateRplRec properties)
        {
            var table = new RecTable();
            table.Add(c_ElementProperties, properties, null);
            table.Add(c_Measurements, () => new Measurements(), null);
            return table;
        }

        public ReportItemProperties Properties
        {
            get { return Children.FindByRecType(c_ElementProperties) as ReportItemProperties; }
        }

        protected override void Read(RplReader rr)
        {
            base.Read(rr);
            rr.ReportItems.Add(this);
        }
    }

    public class LineProperties : ReportItemProperties
    {
        public const byte c_Slant = 0x18;
        public static readonly RecTable ChildTable;

        static LineProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(CommonTable);
            ChildTable.Add(c_Slant, () => new EnumRec<SlantType>(), default(SlantType));
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        }

        protected override ElementProperties CreateSame()
        {
            return new LineProperties();
        }
    }

    public class Line : ReportItem
    {
        private static readonly RecTable ChildTable = CreateTable(() => new LineProperties());

        protected override RecTable Table
        {
            get { return ChildTable; }
        }
    }

    public class ImageProperties : ReportItemProperties
    {
        public const byte c_Sizing = 0x29;
        public const byte c_ImageData = 0x2A;
        public static readonly RecTable ChildTable;

        static ImageProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(CommonTable);
            ChildTable.Add(c_Sizing, () => new EnumRec<SizingType>(), default(SizingType));
            ChildTable.Add(c_ImageData, () => new ImageDataProperties(), null);
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        }

        protected override ElementProperties CreateSame()
        {
            return new ImageProperties();
        }
    }

    public class Image : ReportItem
    {
        private static readonly RecTable ChildTable = CreateTable(() => new ImageProperties());

        protected override RecTable Table
        {
            get { return ChildTable; }
        }
    }

    /// <summary>
    /// A container: besides its properties it holds nested report items and their measurements.
    /// </summary>
    public class Rectangle : ReportItem
    {
        private static readonly RecTable ChildTable;

        static Rectangle()
        {
            ChildTable = CreateTable(() => new ReportItemProperties());
            AddItems(ChildTable);
        }

        internal static void AddItems(RecTable table)
        {
            table.Add(c_Line, () => new Line(), null);
            table.Add(c_Image, () => new Image(), null);
            table.Add(c_Rectangle, () => new Rectangle(), null);
            table.Add(c_RichTextBox, () => new RichTextBox(), null);
            table.Add(c_Chart, () => new NotSupportedRec(), null);
            table.Add(c_Map, () => new NotSupportedRec(), null);
            table.Add(c_GaugePanel, () => new NotSupportedRec(), null);
            table.Add(c_SubReport, () => new NotSupportedRec(), null);
            table.Add(c_Tablix, () => new NotSupportedRec(), null);
        }

        protected override RecTable Table
        {
            get { return ChildTable; }
        }
    }

    public class RichTextBoxProperties : ReportItemProperties
    {
        public const byte c_Value = 0x1B;
        public static readonly RecTable ChildTable;

        static RichTextBoxProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(CommonTable);
            ChildTable.Add(c_Value, () => new StringRec(), null);
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        }

        protected override ElementProperties CreateSame()
        {
            return new RichTextBoxProperties();
        }

        public string Value
        {
            get { return GetValue<string>(c_Value, null); }
        }
    }

    /// <summary>
    /// A text box: its properties and its paragraphs (0x13).
    /// </summary>
    public class RichTextBox : ReportItem
    {
        public const byte c_Paragraph = 0x13;
        private static readonly RecTable ChildTable;

        static RichTextBox()
        {
            ChildTable = CreateTable(() => new RichTextBoxProperties());
            ChildTable.Add(c_Paragraph, () => new Paragraph(), null);
        }

        /// <summary>
        /// Set by the reader when another item names this one as its toggle item.
        /// </summary>
        public bool IsToggle;

        protected override RecTable Table
        {
            get { return ChildTable; }
        }

        public string Value
        {
            get
            {
                var props = Properties as RichTextBoxProperties;
                return props != null ? props.Value : null;
            }
        }
    }

    /// <summary>
    /// An item whose content the reader does not interpret (chart, map, gauge, subreport, tablix): its
    /// properties and nested items are read so that parsing can go on.
    /// </summary>
    public class NotSupportedRec : ReportItem
    {
        private static readonly RecTable ChildTable;

        static NotSupportedRec()
        {
            ChildTable = CreateTable(() => new ReportItemProperties());
            Rectangle.AddItems(ChildTable);
        }

        protected override RecTable Table
        {
            get { return ChildTable; }
        }
    }

    public class ParagraphProperties : ElementProperties
    {
        public const byte c_UniqueName = 0x00;
        public const byte c_ID = 0x01;
        public const byte c_Style = 0x06;
        public const byte c_ListStyle = 0x07;
        public const byte c_ListLevel = 0x08;
        public static readonly RecTable ChildTable;

        static ParagraphProperties()
        {
            ChildTable = new RecTable();
            ChildTable.Add(c_UniqueName, () => new StringRec(), null);
            ChildTable.Add(c_ID, () => new StringRec(), null);
            ChildTable.Add(c_Style, () => new ElementStyle(), null);
            ChildTable.Add(c_ListStyle, () => new EnumRec<ListType>(), default(ListType));
            ChildTable.Add(c_ListLevel, () => new Int32Rec(), 0);
        }

        protected override RecTable SharedTable
        {
            get { return ChildTable; }
        }

        protected override ElementProperties CreateSame()
        {
            return new ParagraphProperties();
        }
    }

    /// <summary>
    /// Position, size, z-order and state of one item, relative to its parent.
    /// </summary>
    public class Measurement : RplRec
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;
        public int ZIndex;
        public ItemState State;
        public long EndOffset;

        protected override void Read(RplReader rr)
        {
            Left = ((ReaderBase)rr).ReadSingleValue();
            Top = ((ReaderBase)rr).ReadSingleValue();
            Width = ((ReaderBase)rr).ReadSingleValue();
            Height = ((ReaderBase)rr).ReadSingleValue();
            ZIndex = rr.ReadInt32Value();
            State = (ItemState)rr.ReadByteValue();
            EndOffset = rr.ReadInt64Value();
        }
    }

    /// <summary>
    /// The measurements of an element's items: the element's offset, a count, then that many
    /// measurement records, each tagged 0x11, in the order of the items.
    /// </summary>
    public class Measurements : RplRec
    {
        public const byte c_Measurement = 0x11;
        public long Offset;
        public Measurement[] Items;

        protected override void Read(RplReader rr)
        {
            Offset = rr.ReadInt64Value();
            int n = rr.ReadInt32Value();
            if (n < 0)
                throw new RplParsingException();
            var items = new List<Measurement>();
            for (int i = 0; i < n; i++)
            {
                if (rr.ReadByteValue() != c_Measurement)
                    throw new RplParsingException(Strings.RplReaderInvalidRplRecord, GetType().Name);
                var item = new Measurement { RecType = c_Measurement };
                item.ReadRec(rr);
                items.Add(item);
            }
            Items = items.ToArray();
        }
    }

    public class ColumnInfo
    {
        public float Width;
        public ByteBool Fixed;
    }

    public class RowInfo
    {
        public float Height;
        public RowFlags Flags;
    }

    public enum TextDecoration : byte { None = 0, Underline = 1, Overline = 2, LineThrough = 3 }

    public enum VerticalAlign : byte { Top = 0, Middle = 1, Bottom = 2 }

    public enum WritingMode : byte { Horizontal = 0, Vertical = 1, Rotate270 = 2 }

    public enum UnicodeBiDi : byte { Normal = 0, Embed = 1, BiDiOverride = 2 }
}
