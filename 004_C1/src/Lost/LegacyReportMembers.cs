using System;

namespace C1.Win.FlexReport
{
	public partial class Layout
	{
		/// <summary>
		/// Gets or sets the height in twips of the pages the report is printed on, in place of the
		/// letter size; 0 keeps the page height of the orientation.
		/// </summary>
		public double CustomHeight { get; set; }
	}

	public partial class C1FlexReport
	{
		/// <summary>
		/// Gets or sets the most pages the report prints; the pages after them are dropped. 0 prints
		/// all pages.
		/// </summary>
		public int MaxPages { get; set; }
	}

	public partial class SectionCollection
	{
		/// <summary>
		/// Gets the section with the name (case-insensitive): the report's own or a group's; a name
		/// that no section bears finds the section of the type with that name (Detail, PageHeader...).
		/// </summary>
		public Section this[string name]
		{
			get
			{
				foreach (Section s in Items)
					if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
						return s;
				foreach (Group g in ParentReport.Groups)
				{
					if (string.Equals(g.SectionHeader.Name, name, StringComparison.OrdinalIgnoreCase))
						return g.SectionHeader;
					if (string.Equals(g.SectionFooter.Name, name, StringComparison.OrdinalIgnoreCase))
						return g.SectionFooter;
				}
				SectionTypeEnum type;
				if (Enum.TryParse(name, true, out type))
					return Find(type);
				throw new ArgumentOutOfRangeException("name");
			}
		}
	}
}
