/*
 * Holds the two chart groups of one chart and answers questions that span both of them. The parent
 * chart is set at construction or through ParentChart, and NotifyChanges only repaints when it is
 * set. The collection it builds always starts with two groups, so Group0, Group1, AnyIs3DActive
 * and AnyIsPie can index 0 and 1 directly. Series data moves in and out as one array slot per
 * group.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class ChartGroups
	{
		C1Chart _chart;
		internal ChartGroupsCollection groupsCollection;
		bool _reverseDraw;
		/// <summary>
		/// Last number handed out by GenerateUniqueSeriesName; -1 means the next search restarts
		/// from 0.
		/// </summary>
		int _idx = -1;

		public ChartGroups()
		{
			groupsCollection = new ChartGroupsCollection(this);
		}

		public ChartGroups(C1.Win.C1Chart.C1Chart chart)
		{
			_chart = chart;

			groupsCollection = new ChartGroupsCollection(this);
		}

		internal C1.Win.C1Chart.C1Chart ParentChart
		{
			get
			{ 
				return _chart;
			}
			set
			{
				_chart = value;
			}
		}

		internal void NotifyChanges()
		{
			if(_chart != null)
				_chart.Invalidate();
		}

		internal void RefreshForeground()
		{
			// Only the foreground group reloads sample data and reapplies the default look.
			this[0].RefreshData();
		}

		internal void ResetSeriesNameIndex()
		{
			_idx = -1;
		}

		internal object GetAllSeriesData()
		{
			object[] ret = new object[groupsCollection.Count];
			for(int i = 0; i< groupsCollection.Count; i++)
				ret[i] = groupsCollection[i].ChartData.GetSeriesData();
			return ret;
		}

		internal void SetAllSeriesData(object chartdata)
		{
			// Expects the array shape returned by GetAllSeriesData, one entry per group in
			// collection order.
			object[] obj = chartdata as object[];
			for(int i = 0; i< obj.Length; i++)
				groupsCollection[i].ChartData.SetSeriesData(obj[i]);
		}

		internal string GenerateUniqueSeriesName()
		{
			// With no collection, this name is returned and _idx is left unchanged.
			string newlabel = "series 0";
			if(groupsCollection != null)
			{
                System.Collections.ArrayList used = new System.Collections.ArrayList();
				foreach(ChartGroup grp in groupsCollection)
				{
					if (grp.ChartData != null && grp.ChartData.SeriesList != null)
					{
						foreach(ChartDataSeries ds in grp.ChartData.SeriesList)
						{
							if(ds.Label != null)
								used.Add(ds.Label.GetHashCode());
						}
					}
				}
				// hash code approach to avoid O(N^2) search algorithm for existing names
				if(_idx == -1)
				{
					// First search after a reset takes the lowest free number: with "series 0" and
					// "series 1" in use, it returns "series 2" and stores 2.
					int i = 0;
					while (true)
					{
						newlabel = "series " + i.ToString();
						if(!used.Contains(newlabel.GetHashCode()))
						{
							_idx=i;
							break;
						}
						i++;
					}
				}
				else
				{
					// Later calls continue upward from the stored number, so after "series 2" the
					// next call tries "series 3" first, even if a lower name was freed.
					do
					{
						_idx++;
						newlabel = "series " + _idx.ToString();
					}
					while(used.Contains(newlabel.GetHashCode()));
				}
			}
			return newlabel;
		}

		internal int CountAllSeries()
		{
			int count = 0;
			if(groupsCollection != null)
			foreach(ChartGroup grp in groupsCollection)
			{
				// Groups with no data or series list add nothing to the total.
				if (grp.ChartData != null && grp.ChartData.SeriesList != null)
				{
					count += grp.ChartData.SeriesList.Count;
				}
			}
			return count;			
		}

		/// <summary>
		/// Gets the ChartGroupsCollection object
		/// </summary>
		[LocalizedDescription("Gets the ChartGroupsCollection object")]
		[RefreshProperties(RefreshProperties.All)]
		public ChartGroupsCollection ChartGroupsCollection
		{
			get
			{ 
				return groupsCollection; 
			}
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
				return groupsCollection[index];
			}
		}

		/// <summary>
		/// Gets the number of ChartGroups
		/// </summary>
		[LocalizedDescription("Gets the number of ChartGroups")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Count
		{
			get
			{ 
				return groupsCollection.Count;
			}
		}

		/// <summary>
		/// Gets the foreground ChartGroup
		/// </summary>
		[LocalizedDescription("Gets the foreground ChartGroup")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ChartGroup Group0
		{
			get
			{ 
				return this[0];
			}			
		}

		/// <summary>
		/// Gets the background ChartGroup
		/// </summary>
		[LocalizedDescription("Gets the background ChartGroup")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ChartGroup Group1
		{
			get
			{ 
				return this[1];
			}			
		}

		/// <summary>
		/// Gets or sets whether the order in which the ChartGroups are normally drawn is reversed.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the order in which the ChartGroups are normally drawn is reversed.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		public bool ReversedDraw
		{
			get{ return _reverseDraw; }
			set
			{
				_reverseDraw = value;
				this.NotifyChanges();
			}
 		}

        internal bool HasChartType(Chart2DTypeEnum type)
        {
            bool found = false;

            foreach(ChartGroup grp in groupsCollection)
            {
                if (grp.ChartType == type)
                {
                    found = true;
                    // Stops at the first group of the requested type.
                    break;
                }
            }
            return found;
        }

		internal void ClearAllPlots()
		{
			foreach(ChartGroup grp in groupsCollection)
			{
				// Without a renderer, each group's coordinate and hit-test methods return false
				// until a new Plot is assigned.
				grp.Plot = null;
			}
		}

		internal bool AnyIs3DActive
		{
			get
			{
				return groupsCollection[0].Is3DActive || groupsCollection[1].Is3DActive;
			}
		}

		internal bool AnyIsPie
		{
			get
			{
				return groupsCollection[0].ChartType == Chart2DTypeEnum.Pie || groupsCollection[1].ChartType == Chart2DTypeEnum.Pie;
			}
		}

	}// end of ChartGroups
}
