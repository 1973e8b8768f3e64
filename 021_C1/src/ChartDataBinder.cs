/*
 * Binds a data source to the series of one chart group by mapping named fields of the source to
 * series value fields. The three short methods all call BindData with default flags and no colors.
 * They differ only in the X member they pass, so BindSeriesFields always gets auto-enumerated X.
 */
using C1.Win.C1Chart;
using DataBinding = C1.Win.C1Chart.DataBinding;

internal class ChartDataBinder
{
	C1Chart ch;
	public ChartDataBinder(C1Chart c)
	{
		ch = c;
	}

	public void BindSeriesField(object dataSource, string dataMember, string dataField)
	{
		BindData(dataSource, dataMember, new string[]{dataField}, DataBinding.DataBindingFlags.Default, null);
	}

	public void BindSeriesFields(object dataSource, string[] dataFields)
	{
		BindData(dataSource, null, dataFields, DataBinding.DataBindingFlags.Default, null);
	}


	public void BindSeriesFieldsWithX(object dataSource, string dataMember, string[] dataFields)
	{
		BindData(dataSource, dataMember, dataFields, DataBinding.DataBindingFlags.Default, null);
	}

	/// <summary>
	/// Series are added to group 0, or to group 1 with UseSecongGroup. Without KeepData that
	/// group's existing series are removed first. An empty or null dataMember makes the series
	/// auto-enumerate X.
	/// </summary>
	public void BindData(object dataSource, string dataMember, string[] dataFields, DataBinding.DataBindingFlags flags, System.Drawing.Color[] colors)
	{
		C1Chart m_ch = this.ch;

		ChartGroup cg = m_ch.ChartGroups[0];
		if((flags & DataBinding.DataBindingFlags.UseSecongGroup) > 0)
			cg = m_ch.ChartGroups[1];
		ChartDataSeriesCollection sl = cg.ChartData.SeriesList;
		if((flags & DataBinding.DataBindingFlags.KeepData) == 0)
			cg.ChartData.SeriesList.Clear();

		m_ch.DataSource = dataSource;

		bool noX = (dataMember == null || dataMember.Length == 0);
		// With null dataFields the count stays 0, so no series is added, but the group is still
		// cleared unless KeepData is set.
		int count = 0;
		if(dataFields != null)
			count = dataFields.Length;
		// The fields fill Y, Y1, Y2 and Y3 of a single series in order. For example {"High","Low"}
		// binds Y and Y1 and leaves Y2 and Y3 unbound; a fifth or later field is ignored. This
		// branch sets no label and uses no colors.
		if((flags & DataBinding.DataBindingFlags.SingleSeries) > 0)
		{
			ChartDataSeries sr = sl.AddNewSeries();

			if(noX)
				sr.AutoEnumerate = true;
			else sr.X.DataField = dataMember;
			if(count >= 1)
				sr.Y.DataField = dataFields[0];
			if(count >= 2)
				sr.Y1.DataField = dataFields[1];
			if(count >= 3)
				sr.Y2.DataField = dataFields[2];
			if(count >= 4)
				sr.Y3.DataField = dataFields[3];
		}
		else
		{
			// Each field becomes its own series, labelled with the field name and sharing the same
			// X member.
			for(int i=0; i<count; ++i)
			{
				ChartDataSeries sr = sl.AddNewSeries();
				sr.Label = dataFields[i];

				if(noX)
					sr.AutoEnumerate = true;
				else
					sr.X.DataField = dataMember;
				sr.Y.DataField = dataFields[i];
				// Colors are matched by index, so with three fields and two colors the third
				// series keeps its fill color unchanged.
				if(colors != null && i < colors.Length)
					sr.FillStyle.Color1 = colors[i];
			}
		}
	}
}
