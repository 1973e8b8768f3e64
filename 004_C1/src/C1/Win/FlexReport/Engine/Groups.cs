using System;
using System.Collections.ObjectModel;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Breaks the rows into runs of the same <see cref="GroupBy"/> column value, with a header
	/// before and a footer after each run. The rows are taken in their order.
	/// </summary>
	public partial class Group
	{
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the name of the data column whose value makes the groups.
		/// </summary>
		public string GroupBy { get; set; }

		public Section SectionHeader { get; internal set; }

		public Section SectionFooter { get; internal set; }

		public C1FlexReport ParentReport { get; internal set; }

		/// <summary>
		/// Gets the label of the group's entries in the document outline.
		/// </summary>
		public ScriptStringValue OutlineLabel { get; } = new ScriptStringValue();

		/// <summary>
		/// Reads the group of a report definition in the legacy format.
		/// </summary>
		internal void Init(XmlNodeWrapperBase node)
		{
			Name = Legacy.Utils.ReadString(node, "Name", Name);
			GroupBy = Legacy.Utils.ReadString(node, "GroupBy", GroupBy);
		}
	}

	/// <summary>
	/// A text of a report, given as it is or as a script expression.
	/// </summary>
	public partial class ScriptStringValue
	{
		public string Value { get; set; }
	}

	/// <summary>
	/// A run of rows of a group: its value and its first and last row.
	/// </summary>
	public class GroupNode
	{
		internal GroupNode(Group group, object value, int firstRecord)
		{
			Group = group;
			Value = value;
			FirstRecord = firstRecord;
			LastRecord = firstRecord;
		}

		public Group Group { get; private set; }
		public object Value { get; private set; }
		public int FirstRecord { get; private set; }
		public int LastRecord { get; internal set; }
	}

	/// <summary>
	/// The groups of a report, outermost first; each added group gets its header and footer
	/// sections (at most four groups, as the section types allow).
	/// </summary>
	public partial class GroupCollection : Collection<Group>
	{
		readonly C1FlexReport _report;

		internal GroupCollection(C1FlexReport report)
		{
			_report = report;
		}

		/// <summary>
		/// Adds a group read from a definition; its sections are handed to it afterwards.
		/// </summary>
		internal void AddInternal(Group group)
		{
			group.ParentReport = _report;
			Items.Add(group);
		}

		protected override void InsertItem(int index, Group item)
		{
			if (Count >= 4)
				throw new InvalidOperationException();
			item.ParentReport = _report;
			item.SectionHeader = new Section(_report, SectionTypeEnum.Undefined);
			item.SectionFooter = new Section(_report, SectionTypeEnum.Undefined);
			base.InsertItem(index, item);
			for (int i = 0; i < Count; i++)
			{
				this[i].SectionHeader.Type = SectionTypeEnum.GroupHeader1 + 2 * i;
				this[i].SectionFooter.Type = SectionTypeEnum.GroupFooter1 + 2 * i;
			}
		}
	}
}
