using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class ModuleSettingsTests
	{
		[Fact]
		public void CustomFieldSettingsKeepTheirCustomValuesAcrossSaveAndLoad()
		{
			var settings = new CustomFieldSettings();
			settings.SetCustomSetting("GridWidth", 240);
			var serializer = new DataContractSerializer(typeof(CustomFieldSettings));

			CustomFieldSettings loaded;
			using (var stream = new MemoryStream())
			{
				serializer.WriteObject(stream, settings);
				// The stream is rewound after writing; reading from its end would find no object
				// to load.
				stream.Position = 0;
				loaded = (CustomFieldSettings)serializer.ReadObject(stream);
			}

			// The default of 0 differs from 240, so a pass can only come from the reloaded value.
			Assert.Equal(240, loaded.GetCustomSetting("GridWidth", 0));
		}

		[Fact]
		public void ReportFormSettingsReadABooleanBackAfterReload()
		{
			var settings = new EntityMirrorReportFormSettings();
			settings.SetCustomSetting("ShowTotals", true);

			EntityMirrorReportFormSettings loaded;
			using (var stream = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, settings);
				stream.Position = 0;
				loaded = (EntityMirrorReportFormSettings)formatter.Deserialize(stream);
			}

			// The default is false, so true can only come from the stored setting.
			Assert.True(loaded.GetCustomSetting("ShowTotals", false));
		}

		[Fact]
		public void ExportNameIsBuiltForAGroupWithAHyphen()
		{
			var field = new FilterField("PostHeight", "dbo.GRAIL", "Height", FilterFieldType.ClassType, FilterFieldFormat.Int, 1, false, true, "=,<>", "Guardrail - Post", "", false);

			// The group "Guardrail - Post" gives the prefix "GP", with the hyphen and spaces left
			// out.
			Assert.Equal("GP_Height", ModifyFields.GetAbbreviatedName(field, new List<string>()));
		}
	}
}
