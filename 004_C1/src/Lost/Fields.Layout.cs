using System;
using System.Drawing;
using C1.Win.BeldaTor;

namespace C1.Win.FlexReport
{
	public abstract partial class FieldBase
	{
		/// <summary>
		/// Gets the bottom edge of the field in twips: <see cref="FieldBase.Top"/> plus its height.
		/// </summary>
		public double Bottom { get { return Top + Height; } }

		/// <summary>
		/// Gets or sets whether a page break comes before or after the field.
		/// </summary>
		public ForcePageBreakEnum ForcePageBreak { get; set; }

		/// <summary>
		/// Gets or sets how the field's height follows its content.
		/// </summary>
		public AutoSizeBehavior AutoHeight { get; set; }

		/// <summary>
		/// Gets or sets the colour behind the field: a solid <see cref="FieldBase.Background"/>,
		/// none for a transparent colour.
		/// </summary>
		public Color BackColor
		{
			get
			{
				var brush = Background as C1SolidBrush;
				return brush != null ? brush.Color : Color.Transparent;
			}
			set { Background = value.A == 0 ? null : new C1SolidBrush(value); }
		}

		/// <summary>
		/// Gets or sets the line around the field, or null for none.
		/// </summary>
		public C1.Win.BeldaTor.Util.Border Border { get; set; }

		/// <summary>
		/// Gets or sets the space in twips between the field's edges and its text.
		/// </summary>
		public double MarginLeft { get; set; }
		public double MarginRight { get; set; }
		public double MarginTop { get; set; }
		public double MarginBottom { get; set; }
	}

	/// <summary>
	/// The text placement of a field, and the report it can hold in place of text.
	/// </summary>
	public partial class Field
	{
		/// <summary>
		/// Gets or sets where the text sits in the field.
		/// </summary>
		public FieldAlignEnum Align { get; set; } = FieldAlignEnum.General;

		public bool WordWrap { get; set; } = true;

		/// <summary>
		/// Gets or sets the format of a calculated value: a .NET format string applied to values
		/// that take one (numbers, dates).
		/// </summary>
		public string Format { get; set; }

		/// <summary>
		/// Gets or sets the field's value; for a field that is not calculated this is its text.
		/// </summary>
		public object Value
		{
			get { return Text; }
			set { Text = value == null ? null : Convert.ToString(value); }
		}

		/// <summary>
		/// Gets or sets the report printed in the field, or null for a text field. The subreport's
		/// rows are printed after the band that holds the field.
		/// </summary>
		public C1FlexReport Subreport { get; set; }

		/// <summary>
		/// Formats a value read from the data by <see cref="Format"/>.
		/// </summary>
		internal string FormatValue(object value)
		{
			var formattable = value as IFormattable;
			if (string.IsNullOrEmpty(Format) || formattable == null)
				return Convert.ToString(value);
			return formattable.ToString(Format, null);
		}
	}

	public partial class FieldCollection
	{
		/// <summary>
		/// Adds a field and returns it.
		/// </summary>
		public new FieldBase Add(FieldBase field)
		{
			base.Add(field);
			return field;
		}

		/// <summary>
		/// Gets the first field with the name (case-insensitive), or null.
		/// </summary>
		public FieldBase FindByName(string name)
		{
			return this[name];
		}
	}
}
