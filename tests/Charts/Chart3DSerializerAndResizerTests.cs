using System;
using System.Reflection;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
	/// <summary>
	/// Cases for the 3D chart's object serializer and control resizer; the classes are internal, so they
	/// are reached by reflection.
	/// </summary>
	public class Chart3DSerializerAndResizerTests
	{
		private static readonly Assembly ChartAssembly = typeof(C1Chart3D).Assembly;
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, AnyInstance).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public class SerializedSample
		{
			public int First { get; set; }
			public int[] Values { get; set; }
			public int Last { get; set; }
		}

		private static SerializedSample RoundTrip(SerializedSample sample)
		{
			object serializer = Activator.CreateInstance(ChartAssembly.GetType("ObjectXmlSerializer", true), true);
			string xml = (string)Call(serializer, "SerializeToString", sample, null, null);
			return (SerializedSample)Call(serializer, "DeserializeFromString", xml, typeof(SerializedSample));
		}

		[Fact]
		public void SerializedMembersReadBack()
		{
			SerializedSample sample = RoundTrip(new SerializedSample { First = 1, Last = 2 });

			Assert.NotNull(sample);
			Assert.Equal(1, sample.First);
			Assert.Equal(2, sample.Last);
		}

		[Fact]
		public void SerializedArrayReadsBackWithTheMemberAfterIt()
		{
			SerializedSample sample = RoundTrip(new SerializedSample { First = 1, Values = new[] { 3, 4 }, Last = 2 });

			Assert.Equal(new[] { 3, 4 }, sample.Values);
			Assert.Equal(2, sample.Last);
		}

		[Fact]
		public void RecursionCanBeTurnedOnBeforeATargetIsSet()
		{
			object resizer = Activator.CreateInstance(ChartAssembly.GetType("ControlResizer", true), true);
			PropertyInfo recursive = resizer.GetType().GetProperty("Recursive", AnyInstance);

			recursive.SetValue(resizer, true, null);

			Assert.True((bool)recursive.GetValue(resizer, null));
		}
	}
}
