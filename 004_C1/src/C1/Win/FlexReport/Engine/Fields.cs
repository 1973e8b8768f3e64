using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Xml;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Base class of the objects placed on a report section, at a position in twips (1/1440 inch)
	/// from the section's top left corner.
	/// </summary>
	public abstract partial class FieldBase
	{
		public string Name { get; set; }
		public double Left { get; set; }
		public double Top { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public bool Visible { get; set; } = true;

		/// <summary>
		/// Gets or sets the section that the field is printed in.
		/// </summary>
		public SectionTypeEnum Section { get; set; }

		/// <summary>
		/// Gets or sets the fill behind the field, or null for none.
		/// </summary>
		public C1Brush Background { get; set; }

		/// <summary>
		/// Gets the report that owns the field.
		/// </summary>
		public C1FlexReport ParentReport { get; internal set; }

		/// <summary>
		/// Reads the field of a report definition in the legacy format.
		/// </summary>
		internal virtual void Init(XmlNodeWrapperBase node)
		{
			Name = Legacy.Utils.ReadString(node, "Name", Name);
			Section = (SectionTypeEnum)Legacy.Utils.ReadInt(node, "Section", (int)Section);
			Left = Legacy.Utils.ReadDouble(node, "Left", Left);
			Top = Legacy.Utils.ReadDouble(node, "Top", Top);
			Width = Legacy.Utils.ReadDouble(node, "Width", Width);
			Height = Legacy.Utils.ReadDouble(node, "Height", Height);
			Visible = Legacy.Utils.ReadBool(node, "Visible", Visible);
			if (node.SelectSingleNode("BackColor") != null && Legacy.Utils.ReadInt(node, "BackStyle", 1) != 0)
				Background = new C1SolidBrush(Legacy.Utils.ReadColor(node, "BackColor", Color.Transparent));
		}

		/// <summary>
		/// Reads what a custom field keeps of its own in its definition.
		/// </summary>
		internal virtual void Load(XmlNodeList nodes)
		{
		}
	}

	/// <summary>
	/// A field showing text: its <see cref="Text"/>, or when <see cref="Calculated"/> is set, the
	/// value of the data column that <see cref="Text"/> names (brackets allowed) in the current row.
	/// </summary>
	public partial class Field : FieldBase
	{
		public string Text { get; set; }
		public bool Calculated { get; set; }
		public FontHolder Font { get; set; } = new FontHolder();
		public Color ForeColor { get; set; } = Color.Black;

		internal override void Init(XmlNodeWrapperBase node)
		{
			base.Init(node);
			Text = Legacy.Utils.ReadString(node, "Text", Text);
			Calculated = Legacy.Utils.ReadBool(node, "Calculated", Calculated);
			ForeColor = Legacy.Utils.ReadColor(node, "ForeColor", ForeColor);
			Legacy.Utils.ReadFont(Font, node, "Font");
		}

		internal string GetText(string[] columns, object[] row)
		{
			if (!Calculated)
				return Text;
			string column = Text.Trim().TrimStart('[').TrimEnd(']');
			int i = Array.IndexOf(columns, column);
			if (i < 0)
				throw new ArgumentException(string.Format("{0}: {1}", Name, Text));
			return row == null ? null : FormatValue(row[i]);
		}
	}

	/// <summary>
	/// The fields of a section, or (read-only) of the whole report.
	/// </summary>
	public partial class FieldCollection : Collection<FieldBase>
	{
		readonly Section _section;
		readonly C1FlexReport _report;

		/// <summary>
		/// Makes the list of the fields read from a definition; each goes into its section too.
		/// </summary>
		internal FieldCollection(C1FlexReport report)
		{
			_report = report;
		}

		internal void AddInternal(FieldBase field)
		{
			Add(field);
		}

		internal FieldCollection(Section section)
		{
			_section = section;
		}

		internal FieldCollection(IList<FieldBase> fields)
			: base(fields)
		{
		}

		/// <summary>
		/// Gets the first field with the name (case-insensitive), or null.
		/// </summary>
		public FieldBase this[string name]
		{
			get
			{
				foreach (FieldBase f in this)
					if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
						return f;
				return null;
			}
		}

		public bool Contains(string name)
		{
			return this[name] != null;
		}

		protected override void InsertItem(int index, FieldBase item)
		{
			if (_report != null)
			{
				item.ParentReport = _report;
				_report.Sections.Find(item.Section).Fields.Add(item);
			}
			else
			{
				item.ParentReport = _section.ParentReport;
				item.Section = _section.Type;
			}
			base.InsertItem(index, item);
		}
	}
}
