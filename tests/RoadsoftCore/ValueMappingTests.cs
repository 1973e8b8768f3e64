using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class ValueMappingTests
	{
		public class Road
		{
			/// <summary>
			/// 7 lies outside the 1 to 4 range and is the value an unconverted external value falls
			/// back to.
			/// </summary>
			public int Lanes { get; set; } = 7;
		}

		[Fact]
		public void ExternalValuesMapOntoThePropertyAndAnEditIsValidatedAndNoticed()
		{
			// Made the way the field pairing makes it (the mapper is internal to the core).
			Type type = typeof(SlaveModuleInfo).Assembly.GetType("VELVATEC.Roadsoft.Core.EntityMirroring.PrimitiveValueMapper", true);
			var lanes = new PropertyDefinitionWrapper(typeof(Road).GetProperty(nameof(Road.Lanes)));
			// Arguments are the field name, the external values, the property, its validators and
			// the instance.
			object mapper = Activator.CreateInstance(type, new object[] { "LANES", new[] { "1", "2", "x" }, lanes, new ValidationAttribute[] { new RangeAttribute(1, 4) }, new Road() });
			Func<string, object> get = name => type.GetProperty(name).GetValue(mapper);
			var noticed = new List<string>();
			((INotifyPropertyChanged)mapper).PropertyChanged += (s, e) => noticed.Add(e.PropertyName);

			// Map is read only after this call fills it.
			type.GetMethod("BuildCurrentSelectionMap").Invoke(mapper, null);
			// A value that doesn't convert takes the instance's own value.
			Assert.Equal(new Dictionary<string, string> { { "1", "1" }, { "2", "2" }, { "x", "7" } }, (Dictionary<string, string>)get("Map"));

			// Each option row is labelled with its external value.
			var rows = ((List<PropertyInstanceBase>)get("MapOptions")).Where(row => row.Label == "x" || row.Label == "1").ToList();
			// 3 lies within the range, and the change is raised as PropertyMapValue.
			rows.Single(row => row.Label == "x").ValueAsObject = "3";
			Assert.Contains("PropertyMapValue", noticed);
			// 9 falls outside RangeAttribute(1, 4), so the mapper becomes invalid.
			rows.Single(row => row.Label == "1").ValueAsObject = "9";
			Assert.False((bool)get("IsValid"));
		}

		public class Culvert
		{
			public int? Spans { get; set; }
		}

		[Fact]
		public void ANullableValueWithoutAValueStillBuildsTheMapper()
		{
			Type type = typeof(SlaveModuleInfo).Assembly.GetType("VELVATEC.Roadsoft.Core.EntityMirroring.PrimitiveValueMapper", true);
			var spans = new PropertyDefinitionWrapper(typeof(Culvert).GetProperty(nameof(Culvert.Spans)));
			// Text never converts to int?, so every value falls back to the instance's null.
			object mapper = Activator.CreateInstance(type, new object[] { "SPANS", new[] { "1", "2" }, spans, new ValidationAttribute[0], new Culvert() });

			type.GetMethod("BuildCurrentSelectionMap").Invoke(mapper, null);
			// The fallback null appears in the map as an empty string.
			Assert.Equal(new Dictionary<string, string> { { "1", "" }, { "2", "" } }, (Dictionary<string, string>)type.GetProperty("Map").GetValue(mapper));
		}
	}
}
