using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// A band of a report: its fields are printed once for each time the band occurs (each row for
	/// the detail, each group for group headers and footers, each page for page headers and footers).
	/// </summary>
	public class Section
	{
		readonly FieldCollection _fields;

		public Section(C1FlexReport report, SectionTypeEnum type)
		{
			ParentReport = report;
			Type = type;
			_fields = new FieldCollection(this);
		}

		public C1FlexReport ParentReport { get; private set; }

		public SectionTypeEnum Type { get; internal set; }

		/// <summary>
		/// Gets or sets the height of the band in twips (1/1440 inch).
		/// </summary>
		public double Height { get; set; }

		public bool Visible { get; set; } = true;

		public FieldCollection Fields { get { return _fields; } }
	}

	/// <summary>
	/// The report's own sections: detail, report header and footer, page header and footer.
	/// </summary>
	public class SectionCollection : ReadOnlyCollection<Section>
	{
		internal SectionCollection(C1FlexReport report)
			: base(new List<Section>())
		{
			for (var t = SectionTypeEnum.Detail; t <= SectionTypeEnum.PageFooter; t++)
				Items.Add(new Section(report, t));
		}

		public Section this[SectionTypeEnum type] { get { return this[(int)type]; } }

		public Section Detail { get { return this[SectionTypeEnum.Detail]; } }
		public Section Header { get { return this[SectionTypeEnum.Header]; } }
		public Section Footer { get { return this[SectionTypeEnum.Footer]; } }
		public Section PageHeader { get { return this[SectionTypeEnum.PageHeader]; } }
		public Section PageFooter { get { return this[SectionTypeEnum.PageFooter]; } }
	}
}
