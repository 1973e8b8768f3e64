using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Base class of the objects placed on a report section, at a position in twips (1/1440 inch)
	/// from the section's top left corner.
	/// </summary>
	public abstract class FieldBase
	{
		public string Name { get; set; }
		public double Left { get; set; }
		public double Top { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public bool Visible { get; set; } = true;

		/// <summary>
		/// Gets the report that owns the field.
		/// </summary>
		public C1FlexReport ParentReport { get; internal set; }
	}

	/// <summary>
	/// A field showing text: its <see cref="Text"/>, or when <see cref="Calculated"/> is set, the
	/// value of the data column that <see cref="Text"/> names (brackets allowed) in the current row.
	/// </summary>
	public class Field : FieldBase
	{
		public string Text { get; set; }
		public bool Calculated { get; set; }
		public FontHolder Font { get; set; } = new FontHolder();
		public Color ForeColor { get; set; } = Color.Black;

		internal string GetText(string[] columns, object[] row)
		{
			if (!Calculated)
				return Text;
			string column = Text.Trim().TrimStart('[').TrimEnd(']');
			int i = Array.IndexOf(columns, column);
			if (i < 0)
				throw new ArgumentException(string.Format("{0}: {1}", Name, Text));
			return row == null ? null : Convert.ToString(row[i]);
		}
	}

	/// <summary>
	/// The fields of a section, or (read-only) of the whole report.
	/// </summary>
	public class FieldCollection : Collection<FieldBase>
	{
		readonly Section _section;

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
			item.ParentReport = _section.ParentReport;
			base.InsertItem(index, item);
		}
	}
}
