using System;
using System.Drawing;
using System.Reflection;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using Xunit;

namespace Tests.Charts
{
	/// <summary>
	/// Cases for the chart library's value labels, polyline clipping, regression, serializer,
	/// annotations, markers and labels; the classes are internal, so they are reached by reflection.
	/// </summary>
	public class ChartLabelsAndSerializerTests
	{
		private static readonly Assembly ChartAssembly = typeof(C1Chart).Assembly;
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static Type ChartType(string name)
		{
			return ChartAssembly.GetType(name, true);
		}

		private static object Call(object target, string method, params object[] args)
		{
			// Type.GetTypeArray throws on a null element, so with any null argument the method is
			// found by name alone, which throws if the name is overloaded.
			MethodInfo info = Array.IndexOf(args, null) < 0
				? target.GetType().GetMethod(method, AnyInstance, null, Type.GetTypeArray(args), null)
				: target.GetType().GetMethod(method, AnyInstance);
			// Unlike CallStatic in the curves tests, failures arrive wrapped in
			// TargetInvocationException.
			return info.Invoke(target, args);
		}

		private static object Get(object target, string property)
		{
			return target.GetType().GetProperty(property, AnyInstance).GetValue(target, null);
		}

		private static void Set(object target, string property, object value)
		{
			target.GetType().GetProperty(property, AnyInstance).SetValue(target, value, null);
		}

		[Fact]
		public void ValueLabelsOfOneValueAroundAnEmptyTextGiveOneEntry()
		{
			var labels = new ValueLabelsCollection();
			labels.Add(1.0, "a");
			// The three entries at 1.0 must give one value whose text is the first one, "a"; the
			// empty text between them must not split the run.
			labels.Add(1.0, "");
			labels.Add(1.0, "b");
			labels.Add(2.0, "c");

			var values = (double[])Call(labels, "GetVisibleValues", 0.0, 10.0);
			var texts = (string[])Call(labels, "GetLabelTexts");

			Assert.Equal(new[] { 1.0, 2.0 }, values);
			Assert.Equal(new[] { "a", "c" }, texts);
		}

		[Fact]
		public void ClippedPolylineKeepsTheJoinedRunInOrder()
		{
			var points = new[] { new PointF(1, 1), new PointF(2, 2), new PointF(3, 3) };
			var runs = (PointF[][])ChartType("ChartGeometry").GetMethod("ClipPolyline")
				.Invoke(null, new object[] { new RectangleF(0, 0, 10, 10), points });

			Assert.Single(runs);
			// Each segment gives both its ends, so the shared point (2,2) appears twice and three
			// points make four.
			Assert.Equal(new[] { points[0], points[1], points[1], points[2] }, runs[0]);
		}

		[Fact]
		public void PolynomialFitWithAFixedInterceptLeavesTheDataAlone()
		{
			Type modelType = ChartType("RegressionModel");
			object model = Activator.CreateInstance(modelType);
			Set(model, "RegressionType", Enum.Parse(modelType.GetNestedType("RegressionKind"), "Polynomial"));
			// y = 2x + 1 exactly, so with the intercept fixed at 1 the slope must be 2.
			Set(model, "TermCount", 2);
			Set(model, "ForceIntercept", true);
			Set(model, "FixedIntercept", 1.0);
			double[] x = { 1, 2, 3, 4 };
			double[] y = { 3, 5, 7, 9 };

			Call(model, "Fit", x, y, null);
			// Cloned so the comparison still holds if the second fit writes into the same array.
			double[] first = (double[])((double[])Get(model, "Coefficients")).Clone();
			// A second fit on the same arrays must give the same slope, and y must still hold its
			// input values.
			Call(model, "Fit", x, y, null);
			double[] second = (double[])Get(model, "Coefficients");

			Assert.Equal(new double[] { 3, 5, 7, 9 }, y);
			Assert.Equal(2.0, first[1], 6);
			Assert.Equal(first[1], second[1], 6);
		}

		public class SerializedSample
		{
			public int First { get; set; }
			public int Second { get; set; }
			public string[] Names { get; set; }
		}

		private static object NewSerializer()
		{
			// true allows the non-public constructor.
			return Activator.CreateInstance(ChartType("C1.Win.C1ChartBase.ChartSerializer"), true);
		}

		[Fact]
		public void AnEmptyUnknownElementDoesNotSwallowTheMembersAfterIt()
		{
			// Both the empty <Unknown /> and <Other> with its child must be skipped without
			// consuming <First> or <Second>.
			string xml = "<SerializedSample><Unknown /><First>1</First><Other><Inner /></Other><Second>2</Second></SerializedSample>";

			var sample = (SerializedSample)Call(NewSerializer(), "DeserializeFromString", xml, typeof(SerializedSample));

			Assert.Equal(1, sample.First);
			Assert.Equal(2, sample.Second);
		}

		[Fact]
		public void AnEmptyStringInAListReadsBack()
		{
			object serializer = NewSerializer();
			string xml = (string)Call(serializer, "SerializeToString",
				new SerializedSample { First = 1, Names = new[] { "a", "", "b" } }, null, null);

			var sample = (SerializedSample)Call(serializer, "DeserializeFromString", xml, typeof(SerializedSample));

			// The empty string must come back as empty, not null or dropped, with order kept.
			Assert.Equal(new[] { "a", "", "b" }, sample.Names);
		}

		[Fact]
		public void ExtentsOfAnEndAnchoredLabelAtANegativeAngleHoldTheRotatedText()
		{
			var annotation = new baseChartAnnotation();
			annotation.AnnotationRotation = -30;
			var pivot = new PointF(100, 100);
			// The pivot (100,100) is the middle of the text's right edge, which makes the label
			// end-anchored.
			var text = new RectangleF(60, 95, 40, 10);
			var data = new baseChartAnnotation.baseAnnoTextRectData(false, pivot, text);
			// Applies the same rotation as the annotation, so the rotated corners give the
			// expected top left.
			data.Transform.RotateAt(-30, pivot);
			var corners = new[] { new PointF(60, 95), new PointF(100, 95), new PointF(100, 105), new PointF(60, 105) };
			data.Transform.TransformPoints(corners);

			RectangleF extents = annotation.getAnnoExtents(data);
			// Disposed only after getAnnoExtents, which reads its Transform.
			data.Dispose();

			float top = float.MaxValue, left = float.MaxValue;
			foreach (PointF p in corners)
			{
				top = Math.Min(top, p.Y);
				left = Math.Min(left, p.X);
			}
			Assert.Equal(left, extents.X, 2);
			Assert.Equal(top, extents.Y, 2);
		}

		[Fact]
		public void AnInvertedTriangleMarkerReportsTheSameSizeAsAnUprightOne()
		{
			Type marker = ChartType("Marker");
			Type shape = ChartType("SymbolShape");
			object upright = Activator.CreateInstance(marker, Enum.Parse(shape, "Triangle"), Color.Red, 9);
			object inverted = Activator.CreateInstance(marker, Enum.Parse(shape, "InvertedTriangle"), Color.Red, 9);
			using (var bitmap = new Bitmap(40, 40))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				Call(upright, "Draw", g, new PointF(20, 20));
				Call(inverted, "Draw", g, new PointF(20, 20));
			}

			// Without this, two zero sizes would pass the equality below.
			Assert.True((int)Get(upright, "TotalSize") > 0);
			Assert.Equal(Get(upright, "TotalSize"), Get(inverted, "TotalSize"));
		}

		[Fact]
		public void ACopiedLabelHasItsOwnAnchorPoints()
		{
			Type labelType = ChartType("ChartLabel2");
			object original = Activator.CreateInstance(labelType);
			object copy = Activator.CreateInstance(labelType);
			Call(copy, "CopyFrom", original);

			FieldInfo anchors = labelType.GetField("anchorPoints", AnyInstance);
			((Point[])anchors.GetValue(copy))[0] = new Point(5, 5);

			Assert.NotEqual(new Point(5, 5), ((Point[])anchors.GetValue(original))[0]);
		}
	}
}
