using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.FlexReport
{
	public partial class Section
	{
		/// <summary>
		/// Gets or sets the script run when the section is printed; the engine runs no scripts, so
		/// the text is kept with the report only.
		/// </summary>
		public string OnPrint { get; set; }

		/// <summary>
		/// Gets or sets the script run when the section is laid out; kept like <see cref="OnPrint"/>.
		/// </summary>
		public string OnFormat { get; set; }

		/// <summary>
		/// Gets or sets the colour behind the band (transparent for none).
		/// </summary>
		public Color BackColor { get; set; } = Color.Transparent;

		public ForcePageBreakEnum ForcePageBreak { get; set; }

		public AutoSizeBehavior AutoHeight { get; set; }
	}

	public partial class Group
	{
		public KeepTogetherEnum KeepTogether { get; set; }

		/// <summary>
		/// Gets or sets the order of the groups; the engine takes the rows in their order.
		/// </summary>
		public SortEnum Sort { get; set; }
	}

	public partial class GroupCollection
	{
		/// <summary>
		/// Adds a group on the data column <paramref name="groupBy"/> and returns it.
		/// </summary>
		public Group Add(string name, string groupBy, SortEnum sort)
		{
			var group = new Group { Name = name, GroupBy = groupBy, Sort = sort };
			Add(group);
			return group;
		}
	}

	public partial class DataSource
	{
		/// <summary>
		/// Gets or sets the name of the table or query the rows come from; the rows themselves are
		/// handed in through <see cref="Recordset"/>.
		/// </summary>
		public string RecordSource { get; set; }
	}
}
