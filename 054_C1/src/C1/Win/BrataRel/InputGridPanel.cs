namespace C1.Win.BrataRel
{
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// A layout panel that places its items in the cells of a table: each item names its row and
	/// column (and how many of each it covers); columns and rows are absolute, automatic or a percent
	/// of the space left.
	/// </summary>
	public class InputGridPanel : InputLayoutPanelBase
	{
		private readonly Collection<InputGridColumn> _columns = new Collection<InputGridColumn>();
		private readonly Collection<InputGridRow> _rows = new Collection<InputGridRow>();

		/// <summary>
		/// Initializes a new instance of the <see cref="InputGridPanel"/> class.
		/// </summary>
		public InputGridPanel()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new GridPanelElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputGridPanel;
		}

		/// <summary>The columns of the table, left to right.</summary>
		[C1Category("Layout")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<InputGridColumn> ColumnDefinitions
		{
			get { return _columns; }
		}

		/// <summary>The rows of the table, top to bottom.</summary>
		[C1Category("Layout")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<InputGridRow> RowDefinitions
		{
			get { return _rows; }
		}

		/// <summary>Places the items in the cells again after the definitions or the items changed.</summary>
		public void RebuildGrid()
		{
			((GridPanelElement)this.XInputElement).Rebuild();
			ApplyPanelLayout();
		}

		/// <summary>
		/// The cell (column as X, row as Y) under a point given in the panel's coordinates; points
		/// outside the table give the nearest cell.
		/// </summary>
		internal Point GetLocation(Point location)
		{
			GridPanel grid = (GridPanel)this.XInputElement.Children[0];
			BrataRel panel = this.InputPanel;
			Point origin = panel != null ? panel.GetBounds(grid).Location : Point.Empty;
			int x = location.X - origin.X, y = location.Y - origin.Y;
			int column = 0, row = 0;
			for (int i = 0; i < grid.Columns.Count; i++)
				if (x >= grid.Columns[i].Left - grid.Left)
					column = i;
			for (int i = 0; i < grid.Rows.Count; i++)
				if (y >= grid.Rows[i].Top)
					row = i;
			return new Point(column, row);
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("gridPanel");
			SaveAttributes(writer, SerialParts.None);
			XmlUtil.Write(writer, "columns", FormatStyles(_columns), string.Empty);
			XmlUtil.Write(writer, "rows", FormatStyles(_rows), string.Empty);
			foreach (InputComponent component in this.Items)
				component.Save(writer);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.None);
			_columns.Clear();
			foreach (string part in Split(XmlUtil.Read(node, "columns", string.Empty)))
			{
				SizeType type;
				int size;
				ParseStyle(part, out type, out size);
				_columns.Add(new InputGridColumn { SizeType = type, Width = size });
			}
			_rows.Clear();
			foreach (string part in Split(XmlUtil.Read(node, "rows", string.Empty)))
			{
				SizeType type;
				int size;
				ParseStyle(part, out type, out size);
				_rows.Add(new InputGridRow { SizeType = type, Height = size });
			}
			LoadItems(node);
		}

		/// <summary>Each definition as "SizeType:size", separated by ';'.</summary>
		private static string FormatStyles(Collection<InputGridColumn> styles)
		{
			string[] parts = new string[styles.Count];
			for (int i = 0; i < parts.Length; i++)
				parts[i] = styles[i].SizeType + ":" + styles[i].Width.ToString(CultureInfo.InvariantCulture);
			return string.Join(";", parts);
		}

		private static string FormatStyles(Collection<InputGridRow> styles)
		{
			string[] parts = new string[styles.Count];
			for (int i = 0; i < parts.Length; i++)
				parts[i] = styles[i].SizeType + ":" + styles[i].Height.ToString(CultureInfo.InvariantCulture);
			return string.Join(";", parts);
		}

		private static string[] Split(string text)
		{
			return text.Length == 0 ? new string[0] : text.Split(';');
		}

		private static void ParseStyle(string text, out SizeType type, out int size)
		{
			int colon = text.IndexOf(':');
			type = (SizeType)Enum.Parse(typeof(SizeType), text.Substring(0, colon));
			size = int.Parse(text.Substring(colon + 1), CultureInfo.InvariantCulture);
		}
	}

	/// <summary>A column of an <see cref="InputGridPanel"/>: absolute pixels, its content's width, or a percent of the width left.</summary>
	public class InputGridColumn
	{
		/// <summary>How <see cref="Width"/> is read.</summary>
		[DefaultValue(SizeType.Percent)]
		public SizeType SizeType { get; set; } = SizeType.Percent;

		/// <summary>Pixels (at 100% zoom) or percent, as <see cref="SizeType"/> says.</summary>
		public int Width { get; set; } = 100;
	}

	/// <summary>A row of an <see cref="InputGridPanel"/>: absolute pixels, its content's height, or a percent of the height left.</summary>
	public class InputGridRow
	{
		/// <summary>How <see cref="Height"/> is read.</summary>
		[DefaultValue(SizeType.AutoSize)]
		public SizeType SizeType { get; set; } = SizeType.AutoSize;

		/// <summary>Pixels (at 100% zoom) or percent, as <see cref="SizeType"/> says.</summary>
		public int Height { get; set; }
	}
}
