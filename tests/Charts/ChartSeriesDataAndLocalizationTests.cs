using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	// The series data store and the localizer are internal to the chart assembly, so they are reached by reflection.
	public class ChartSeriesDataAndLocalizationTests
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		private static Type ChartType(string name)
		{
			return typeof(C1Chart).Assembly.GetType(name, true);
		}

		private static object Call(Type type, object target, string method, params object[] args)
		{
			try
			{
				return type.GetMethod(method, Any).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		private static void SetByIndexer(object data, string indexer, int index, params double[] values)
		{
			data.GetType().GetProperty(indexer, Any).SetValue(data, values, new object[] { index });
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void PointIsWrittenIntoACoordinateSetThatHasOnlyXValues(bool byIndexer)
		{
			var holder = new ChartCoordHolder();
			holder.X.CopyDataIn(new double[] { 1, 2, 3 });

			if (byIndexer)
				SetByIndexer(holder.CoordData, "Item", 1, 5, 6);
			else
				holder.PointData[1] = new PointF(5, 6);

			Assert.Equal(new PointF(5, 6), holder.PointData[1]);
			Assert.Equal(3, holder.Length);
		}

		[Fact]
		public void PointIsWrittenIntoASeriesThatHasOnlyXValues()
		{
			var series = new ChartDataSeries(new ChartGroup(null, "group").ChartData);
			series.X.CopyDataIn(new double[] { 1, 2, 3 });

			series.PointData[1] = new PointF(5, 6);

			Assert.Equal(new PointF(5, 6), series.PointData[1]);
			Assert.Equal(3, series.Length);
		}

		[Fact]
		public void HiLoValuesAreWrittenIntoASeriesThatHasOnlyXValues()
		{
			var group = new ChartGroup(null, "group") { ChartType = Chart2DTypeEnum.HiLo };
			var series = new ChartDataSeries(group.ChartData);
			series.X.CopyDataIn(new double[] { 1, 2, 3 });

			SetByIndexer(typeof(ChartDataSeries).GetField("DataArrays", Any).GetValue(series), "o", 1, 5, 6, 7);

			Assert.Equal(6.0, series.Y[1]);
			Assert.Equal(7.0, series.Y1[1]);
		}

		[Fact]
		public void CountOfAnAutoEnumeratedSeriesShrinksAndGrows()
		{
			var series = new ChartDataSeries(new ChartGroup(null, "group").ChartData);
			series.AutoEnumerate = true;
			series.Y.CopyDataIn(new double[] { 1, 2, 3, 4, 5 });
			object data = typeof(ChartDataSeries).GetField("DataArrays", Any).GetValue(series);
			PropertyInfo count = data.GetType().GetProperty("Count", Any);

			count.SetValue(data, 2);
			Assert.Equal(2, series.Length);

			count.SetValue(data, 4);
			Assert.Equal(4, series.Length);
			Assert.Equal(new PointF(1, 2), series.PointData[1]);
		}

		[Fact]
		public void LocalizationsAreSavedAndLoadedBack()
		{
			Type localizer = ChartType("Localizer");
			try
			{
				var stream = new MemoryStream();
				Assert.True((bool)Call(localizer, null, "SaveToStream", stream));
				Assert.True(stream.Length > 0);

				stream.Position = 0;
				Assert.True((bool)Call(localizer, null, "LoadFromStream", stream));
			}
			finally
			{
				Call(localizer, null, "ClearCache");
			}
		}
	}
}
