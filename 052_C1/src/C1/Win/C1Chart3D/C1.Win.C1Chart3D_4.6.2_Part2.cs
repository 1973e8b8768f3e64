/*
 * Links the chart control to its group list, chart styles, contour styles and row and column
 * labels, and turns every change that reaches it into a dirty flag plus a repaint.
 * Chart3DGroupsCollection is a read-only list of groups that creates a default "Group1" on first
 * indexed access when empty and passes its owner down to each group.
 * Chart3DGroupsCollectionSerializer offers the same lazy default behind internal members, but
 * setting its Owner does not reach existing groups.
 */
using System;
using System.ComponentModel;

/// <summary>
/// Carries no data; it only marks the event.
/// </summary>
internal class ChartGroupEventArgs : EventArgs
{
	public ChartGroupEventArgs()
	{
	}
}

/// <summary>
/// Handles a change of the chart groups.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ChartGroupEventArgs e);

namespace C1.Win.C1Chart3D {
	[TypeConverter(typeof(ExpandableObjectConverter))] 
	public class Chart3DGroups : INotifyChanges {
		internal C1Chart3D chart;

		internal event ValueChangedHandler GroupsChanged;

		/// <summary>
		/// Raises GroupsChanged, then sends the notification through the first group's contour when
		/// contours or zones are on; otherwise it marks the chart dirty. The Count check keeps this
		/// from creating a default group.
		/// </summary>
		internal void OnGroupsChanged(ChartGroupEventArgs e)
		{
			if (GroupsChanged != null)
				GroupsChanged(this, e);
			if (groupsCollection.Count > 0)
				if (groupsCollection[0].Contour.IsContoured || groupsCollection[0].Contour.IsZoned) 
				{
					groupsCollection[0].Contour.NotifyChanges();
					return;
				}
			NotifyChanges();
		}

		internal Chart3DGroupsCollection groupsCollection = new Chart3DGroupsCollection();
		internal Chart3DContourStyles contourStyles = new Chart3DContourStyles();
		internal Chart3DDataLabelsCollection rowLabels = new Chart3DDataLabelsCollection();
		internal Chart3DDataLabelsCollection columnLabels = new Chart3DDataLabelsCollection();
		internal Chart3DStylesCollection chartStyles = new Chart3DStylesCollection();
		/// <summary>
		/// Wires owners into the member collections; styles take the list through Owner2, and the
		/// contour styles get no owner here.
		/// </summary>
		internal Chart3DGroups(C1Chart3D chart)
		{
			this.chart = chart;
			groupsCollection.Owner = this;
			rowLabels.Owner = this;
			columnLabels.Owner = this;
			chartStyles.Owner2 = this;
		}

		internal C1Chart3D Chart
		{
			get {return chart;}
			set {chart = value;}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			// Marks the chart dirty and then invalidates it so the next paint redraws.
			if (this.chart != null) 
			{
				this.chart.IsDirty = true;
                this.chart.Invalidate();
			}
		}

		internal void RefreshChartData()
		{
			// Uses the first group, which the indexer creates on demand if the list is empty.
			groupsCollection[0].ChartData.ApplyPendingContourData();
		}

		/// <summary>
		/// Gets chart groups collection.
		/// </summary>
		[LocalizedDescription("Gets chart groups collection")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Chart3DGroupsCollection ChartGroupsCollection
		{
			get {return groupsCollection;}
		}

		public Chart3DGroup this[int index]
		{
			get {return groupsCollection[index];}
			set {groupsCollection[index] = value;}
		}

		/// <summary>
		/// Gets chart styles collection.
		/// </summary>
		[LocalizedDescription("Gets contour styles collection")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DStylesCollection ChartStyles
		{
			get {return chartStyles;}
		}

		/// <summary>
		/// Gets contour styles collection.
		/// </summary>
		[LocalizedDescription("Gets contour styles collection")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DContourStyles ContourStyles
		{
			get {return contourStyles;}
		}

		/// <summary>
		/// Gets row labels collection.
		/// </summary>
		[LocalizedDescription("Gets row labels collection")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DDataLabelsCollection RowLabels
		{
			get {return rowLabels;}
		}
	 
		/// <summary>
		/// Gets column labels collection.
		/// </summary>
		[LocalizedDescription("Gets column labels collection")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DDataLabelsCollection ColumnLabels
		{
			get {return columnLabels;}
		}

		/// <summary>
		/// Gets chart group.
		/// </summary>
		[LocalizedDescription("Gets chart group")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DGroup Group0
		{
			// Reading this on an empty list creates the default group.
			get {return this[0];}
		}
	}
	#region Chart3DGroupsCollection

	/// <summary>
	/// ChartGroupsCollection specifies a collection of chart groups for Chart3D.
	/// </summary>
	[Editor(typeof(Chart3DGroupsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class Chart3DGroupsCollection : System.Collections.ReadOnlyCollectionBase
	{
		private Chart3DGroups _Owner;
		internal Chart3DGroupsCollection()
		{

		}

		internal Chart3DGroups Owner
		{
			get {return _Owner;}
			// Each group's Owner setter reruns its Initialize, so reassigning the owner rebinds
			// every group to the new chart.
			set 
			{
				_Owner = value;
				foreach(object item in this) 
				{
					((Chart3DGroup)item).Owner = _Owner;
				}
			}
		}

		/// <summary>
		/// Adds exactly one group named "Group1" when the list is empty; TrimToSize keeps capacity
		/// equal to the count.
		/// </summary>
		internal void EnsureDefaultGroup()
		{
			if (this.Count == 0)
			{
				this.InnerList.AddRange(new Chart3DGroup[] {new Chart3DGroup(_Owner, "Group1")});
				this.InnerList.TrimToSize();
			}
		}

		public Chart3DGroup this[int index]
		{
			// On an empty list, index 0 becomes valid because a default group is created; other
			// indexes still throw. The setter does not assign an owner to the new group.
			get 
			{
				if (this.Count == 0) 
				{
					EnsureDefaultGroup();
				}
				return (Chart3DGroup)this.InnerList[index];
			}
			set 
			{
				this.InnerList[index] = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Add(Chart3DGroup group)
		{
			int index = this.InnerList.Add(group);
			this.InnerList.TrimToSize();
			// Setting the group's owner after insertion runs its Initialize against the owning
			// chart.
			group.Owner = Owner;
			return index;
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void ClearGroups()
		{
			// Empties the list; the next indexed read recreates the default group.
			this.InnerList.Clear();
		}

		public bool Contains(Chart3DGroup grp) 
		{
			return this.InnerList.Contains(grp);
		}

		public void CopyTo(Chart3DGroup[] array, int index) 
		{
			this.InnerList.CopyTo(array, index);
		}

		public int IndexOf(Chart3DGroup grp) 
		{
			return this.InnerList.IndexOf(grp);
		}
	}

	/// <summary>
	/// Chart3DGroupsCollectionSerializer.
	/// </summary>
	public class Chart3DGroupsCollectionSerializer : System.Collections.CollectionBase
	{
        private Chart3DGroups _Owner;

		internal Chart3DGroupsCollectionSerializer()
		{

		}

		internal Chart3DGroups Owner
		{
			get {return _Owner;}
			// Unlike Chart3DGroupsCollection, this setter does not pass the owner to groups that
			// are already stored.
			set {_Owner = value;}
		}

		internal void EnsureDefaultGroup()
		{
			if (this.Count == 0)
			{
				this.InnerList.AddRange(new Chart3DGroup[] {new Chart3DGroup(_Owner, "Group1")});
				this.InnerList.TrimToSize();
			}
		}

		internal Chart3DGroup this[int index]
		{
			get 
			{
				if (this.Count == 0) 
				{					
					EnsureDefaultGroup();
				}
				return (Chart3DGroup)this.InnerList[index];
			}
			set 
			{
				this.InnerList[index] = value;
			}
		}

		internal int AddGroup(Chart3DGroup group)
		{
			int index = this.InnerList.Add(group);
			this.InnerList.TrimToSize();
			// The group is attached to the owner only after it is stored, which triggers its
			// Initialize.
			group.Owner = Owner;
			return index;
		}

		internal void ClearGroups()
		{
			this.InnerList.Clear();
		}
	}

	#endregion
}
