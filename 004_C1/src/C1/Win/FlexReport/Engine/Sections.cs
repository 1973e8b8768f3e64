using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// A band of a report: its fields are printed once for each time the band occurs (each row for
	/// the detail, each group for group headers and footers, each page for page headers and footers).
	/// </summary>
	public partial class Section
	{
		readonly FieldCollection _fields;

		public Section(C1FlexReport report, SectionTypeEnum type)
			: this(report, type, null, true)
		{
		}

		internal Section(C1FlexReport report, SectionTypeEnum type, string name, bool visible)
		{
			Name = name;
			Visible = visible;
			ParentReport = report;
			Type = type;
			_fields = new FieldCollection(this);
		}

		public C1FlexReport ParentReport { get; private set; }

		public string Name { get; set; }

		public SectionTypeEnum Type { get; internal set; }

		/// <summary>
		/// Gets or sets the height of the band in twips (1/1440 inch).
		/// </summary>
		public double Height { get; set; }

		public bool Visible { get; set; } = true;

		public FieldCollection Fields { get { return _fields; } }

		/// <summary>
		/// Reads the section of a report definition in the legacy format.
		/// </summary>
		internal void Init(XmlNodeWrapperBase node)
		{
			Name = Legacy.Utils.ReadString(node, "Name", Name);
			Height = Legacy.Utils.ReadDouble(node, "Height", Height);
			Visible = Legacy.Utils.ReadBool(node, "Visible", Visible);
		}

		/// <summary>
		/// Numbers the lines of a section printed in columns; the engine prints one column, so the
		/// lines keep their order.
		/// </summary>
		internal void SetColumnNumbering(int width, bool down)
		{
		}
	}

	/// <summary>
	/// The report's own sections: detail, report header and footer, page header and footer.
	/// </summary>
	public partial class SectionCollection : ReadOnlyCollection<Section>
	{
		internal SectionCollection(C1FlexReport report)
			: base(new List<Section>())
		{
			for (var t = SectionTypeEnum.Detail; t <= SectionTypeEnum.PageFooter; t++)
				Items.Add(new Section(report, t));
		}

		public Section this[SectionTypeEnum type] { get { return this[(int)type]; } }

		internal void AddInternal(Section section)
		{
			Items.Add(section);
		}

		/// <summary>
		/// Gets the section of the type: the report's own, a group's, or one read from a definition
		/// and not yet handed to its group.
		/// </summary>
		internal Section Find(SectionTypeEnum type)
		{
			foreach (Section s in Items)
				if (s.Type == type)
					return s;
			foreach (Group g in ParentReport.Groups)
			{
				if (g.SectionHeader.Type == type)
					return g.SectionHeader;
				if (g.SectionFooter.Type == type)
					return g.SectionFooter;
			}
			throw new ArgumentOutOfRangeException("type");
		}

		C1FlexReport ParentReport { get { return Items[0].ParentReport; } }

		/// <summary>
		/// Hands the group header and footer sections read from a definition to the first
		/// <paramref name="groupCount"/> groups (a group whose sections were not read gets empty ones).
		/// </summary>
		internal void AddChildSections(int groupCount)
		{
			C1FlexReport report = ParentReport;
			for (int i = 0; i < groupCount; i++)
			{
				Group g = report.Groups[i];
				g.SectionHeader = TakeSection(report, SectionTypeEnum.GroupHeader1 + 2 * i);
				g.SectionFooter = TakeSection(report, SectionTypeEnum.GroupFooter1 + 2 * i);
			}
		}

		Section TakeSection(C1FlexReport report, SectionTypeEnum type)
		{
			for (int i = 0; i < Items.Count; i++)
				if (Items[i].Type == type)
				{
					Section s = Items[i];
					Items.RemoveAt(i);
					return s;
				}
			return new Section(report, type);
		}

		public Section Detail { get { return this[SectionTypeEnum.Detail]; } }
		public Section Header { get { return this[SectionTypeEnum.Header]; } }
		public Section Footer { get { return this[SectionTypeEnum.Footer]; } }
		public Section PageHeader { get { return this[SectionTypeEnum.PageHeader]; } }
		public Section PageFooter { get { return this[SectionTypeEnum.PageFooter]; } }
	}
}
