using System;
using System.Collections;
using System.ComponentModel;

using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	#region ChartGroupsCollection
	/// <summary>
	/// A collection containing all ChartGroup objects.  The first element of the collection is for the top-level chart group, and the second element (Group1) is for the ChartGroup that is drawn behind the foreground one.
	/// </summary>
	[Editor(typeof(ChartGroupsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class ChartGroupsCollection:System.Collections.ReadOnlyCollectionBase
	{
		internal ChartGroups owner;

		void Initialize(ChartGroups parent)
		{
			owner = parent;
			this.InnerList.AddRange( new ChartGroup []{ 
															new ChartGroup(owner, "Group1"),
															new ChartGroup(owner, "Group2"),
														});

			// The list never grows after this point, so the spare capacity is released.
			this.InnerList.TrimToSize();
		}

		public ChartGroupsCollection(ChartGroups parent)
		{
			this.Initialize(parent);
		}

		internal ChartGroupSnapshot CreateSnapshot()
		{
			return new ChartGroupSnapshot(this);
		}

		/// <summary>
		/// Gets the specified ChartGroup by numeric index
		/// </summary>
		[LocalizedDescription("Gets the specified ChartGroup by numeric index")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ChartGroup this[int index]
		{
			get
			{ 
				return (ChartGroup)InnerList[index];
			}
		}

		internal int IndexOfGroup(object item)
		{
			return InnerList.IndexOf(item);
		}

		/// <summary>
		/// Clamps the target into 0..Count-1. For example, with two groups, newIndex 5 becomes 1
		/// and -3 becomes 0. Removal happens before insertion, so the clamped index refers to the
		/// list without the item.
		/// </summary>
		internal void MoveGroup(object item, int newIndex)
		{
			if(newIndex < 0)
				newIndex = 0;
			else if (newIndex >= this.Count)
				newIndex = this.Count - 1;
			object o = item;
			InnerList.Remove(item);
			InnerList.Insert(newIndex, o);
			o = null;

			owner.NotifyChanges();
		}
	}
	#endregion

}
