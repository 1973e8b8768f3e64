using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	// The classes tested here are internal to the chart assembly, so they are reached by reflection.
	public class ChartCurvesAndClippingTests
	{
		/// <summary>
		/// Covers public and non-public, static and instance members, so one flag set reaches every
		/// internal member.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		private static Type ChartType(string name)
		{
			return typeof(C1Chart).Assembly.GetType(name, true);
		}

		private static object CallStatic(string type, string method, params object[] args)
		{
			try
			{
				return ChartType(type).GetMethod(method, Any).Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				// Unwraps the reflection wrapper so a test sees the exception the chart method
				// itself threw.
				throw e.InnerException;
			}
		}

		private static PointF[] Clip(float x1, float y1, float x2, float y2)
		{
			// Clip edges sit at 0 and 10 on both axes.
			var rect = new RectangleF(0, 0, 10, 10);
			return (PointF[])CallStatic("PolygonClipper", "ClipPointsF",
				new[] { new PointF(x1, y1), new PointF(x2, y2) }, rect);
		}

		[Fact]
		public void QuadraticFitRecoversAnExactParabola()
		{
			// Samples y = 1 + 2x + 3x² at x = 0..4, e.g. x = 2 gives 17; the fit must return 1, 2,
			// 3 in ascending order.
			var points = new PointF[5];
			for (int i = 0; i < points.Length; i++)
				points[i] = new PointF(i, 1 + 2 * i + 3 * i * i);

			var a = (double[])CallStatic("CurveFitSolver", "FitQuadratic", double.NaN, points);

			Assert.Equal(1.0, a[0], 6);
			Assert.Equal(2.0, a[1], 6);
			Assert.Equal(3.0, a[2], 6);
		}

		public class Item
		{
			public double Value { get; set; }
			public string Name { get; set; }
		}

		[Fact]
		public void DataFieldsOfASingleObjectAreListed()
		{
			using (var form = new Form())
			using (var list = new ListBox())
			{
				form.Controls.Add(list);
				var fields = (string[])CallStatic("DataSourceHelper", "GetDataFields", list, new Item());
				Assert.Contains("Value", fields);
				Assert.Contains("Name", fields);
			}
		}

		[Fact]
		public void SegmentCrossingOneEdgeStaysATwoPointSegment()
		{
			// Horizontal segment entering through the left edge.
			var horizontal = Clip(-5, 5, 5, 5);
			// Entry point (0,5) on the left edge comes first, so the input's direction is kept.
			Assert.Equal(new[] { new PointF(0, 5), new PointF(5, 5) }, horizontal);

			// Vertical segment leaving through the bottom edge.
			var vertical = Clip(5, 5, 5, 20);
			// The exit point (5,10) comes before the inside start (5,5), so this case pins the
			// reversed order.
			Assert.Equal(new[] { new PointF(5, 10), new PointF(5, 5) }, vertical);
		}

		[Fact]
		public void LinearCurveIsZeroPastItsLastPointWithoutExtendedEnds()
		{
			Type pointType = ChartType("DataPoint");
			Array points = Array.CreateInstance(pointType, 3);
			for (int i = 0; i < 3; i++)
				points.SetValue(Activator.CreateInstance(pointType, (double)i, (double)(2 * i)), i);
			object curve = Activator.CreateInstance(ChartType("SplineCurve"), Any, null, new object[] { points, false }, null);
			MethodInfo evaluate = curve.GetType().GetMethod("Evaluate", Any);

			Assert.Equal(2.0, (double)evaluate.Invoke(curve, new object[] { 1.0 }));
			Assert.Equal(0.0, (double)evaluate.Invoke(curve, new object[] { 3.0 }));
		}

		[Fact]
		public void ImageSectionSearchEndsOnAnUnterminatedXmlDeclaration()
		{
			// Runs on a task so a search that never ends fails after 5 s instead of hanging the
			// run; "<?xml" here has no closing "?>".
			var search = Task.Run(() => CallStatic("ImageXmlSerializer", "FindImageSection", @"{\rtf1 <?xml version", "images"));
			Assert.True(search.Wait(5000), "the search did not end");
			Assert.Null(search.Result);
		}
	}
}
