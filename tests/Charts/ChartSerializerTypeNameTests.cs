using System;
using System.Collections;
using System.Reflection;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	/// <summary>
	/// Cases for the type names that the chart serializer reads; the serializer is internal, so it is
	/// reached by reflection.
	/// </summary>
	public class ChartSerializerTypeNameTests
	{
		public class SampleWithItems
		{
			public ArrayList Items = new ArrayList();
		}

		public class Named
		{
			public string Name { get; set; }
		}

		[Fact]
		public void AnObjectListItemIsNotBuiltAsATypeNamedInTheFile()
		{
			object serializer = Activator.CreateInstance(typeof(C1Chart).Assembly.GetType("C1.Win.C1ChartBase.ChartSerializer", true), true);
			string xml = "<SampleWithItems><Items><Named type=\"" + typeof(Named).AssemblyQualifiedName + "\" Name=\"a\" /></Items></SampleWithItems>";

			var sample = (SampleWithItems)serializer.GetType().GetMethod("DeserializeFromString").Invoke(serializer, new object[] { xml, typeof(SampleWithItems) });

			Assert.IsNotType<Named>(Assert.Single(sample.Items));
		}
	}
}
