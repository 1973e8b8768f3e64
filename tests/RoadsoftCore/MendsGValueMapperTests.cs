using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class MendsGValueMapperTests
	{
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
			Assert.Equal(new Dictionary<string, string> { { "1", "" }, { "2", "" } }, (Dictionary<string, string>)type.GetProperty("Map").GetValue(mapper));
		}
	}
}
