using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// The counts of a data-collector database (DBStatisticsModel), as the cloud upload sends them along with
	/// the file. Each module or layer that the database holds (LDCTable.ExportedModulesView) is present; its
	/// count is the rows of its first table (the module's main table; for signs the supports, with the signs
	/// counted in its SIGN table) and its added count the rows of that table that the collector marked IsNew.
	/// Map annotations, framework changes and layer defaults are the collector's reference data and are not
	/// counted.
	/// </summary>
	public class DBStatisticsViewModel
	{
		public DBStatisticsViewModel(IDBConnectionProvider connectionInfo)
		{
			Stats.DBPath = connectionInfo.Database;
			var info = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(connectionInfo, "SELECT [Key], [Value] FROM [" + LDCTable.DBInfoTableName + "]")
				.Rows.Cast<DataRow>().ToDictionary(row => row["Key"].ToString(), row => row["Value"] as string);
			info.TryGetValue("JurisdictionName", out var jurisdiction);
			info.TryGetValue("MapVersion", out var mapVersion);
			Stats.ExposedFWInfo = (jurisdiction + " " + mapVersion).Trim();

			var modules = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(connectionInfo,
				"SELECT m.[DataType], t.[TableName] FROM [" + LDCTable.ExportedModulesView + "] m INNER JOIN [" + LDCTable.ExportTablesName +
				"] t ON t.[DataType] = m.[DataType] AND t.[TableOrder] = m.[FirstTable]");
			foreach (DataRow module in modules.Rows)
			{
				string dataType = module["DataType"].ToString();
				string table = module["TableName"].ToString();
				int count = Count(connectionInfo, table, false);
				int added = Count(connectionInfo, table, true);
				switch (dataType)
				{
					case "Culvert": Stats.IsCulvertDataPresent = true; Stats.CulvertCount = count; Stats.CulvertsAdded = added; break;
					case "Driveway": Stats.IsDrivewayDataPresent = true; Stats.DrivewayCount = count; Stats.DrivewaysAdded = added; break;
					case "Guardrail": Stats.IsGuardrailDataPresent = true; Stats.GuardrailCount = count; Stats.GuardrailsAdded = added; break;
					case "PavementMarkingLinear": Stats.IsLinearPavementMarkDataPresent = true; Stats.LinearSegmentsCollectedOn = count; Stats.LinearMarksAdded = added; break;
					case "PavementMarkingPoint": Stats.IsPointPavementMarkDataPresent = true; Stats.PointMarkCount = count; Stats.PointMarksAdded = added; break;
					case "Road": Stats.IsRoadDataPresent = true; break;
					case "Sidewalk": Stats.IsSidewalkDataPresent = true; Stats.SidewalkCount = count; Stats.SidewalksAdded = added; break;
					case "TrafficCount": Stats.IsTrafficCountDataPresent = true; Stats.TrafficCountCount = count; Stats.TrafficCountsAdded = added; break;
					case "URCISample": Stats.IsURCIDataPresent = true; Stats.URCICount = count; Stats.URCIsAdded = added; break;
					case "Sign":
						Stats.IsSignDataPresent = true;
						Stats.SupportCount = count;
						Stats.SupportsAdded = added;
						var signTable = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(connectionInfo,
							"SELECT [TableName] FROM [" + LDCTable.ExportTablesName + "] WHERE [DataType] = @DataType", "@DataType", dataType)
							.Rows.Cast<DataRow>().Select(row => row[0].ToString())
							.FirstOrDefault(name => name.Split('.').Last().Equals("SIGN", StringComparison.OrdinalIgnoreCase));
						if (signTable != null)
						{
							Stats.SignCount = Count(connectionInfo, signTable, false);
							Stats.SignsAdded = Count(connectionInfo, signTable, true);
						}
						break;
					case "MapAnnotation":
					case "FWChange":
					case "LayerDefaults":
						break;
					default:
						(Stats.IsEMDataPresent = Stats.IsEMDataPresent ?? new Dictionary<string, bool>())[dataType] = true;
						(Stats.EMItemCount = Stats.EMItemCount ?? new Dictionary<string, int>())[dataType] = count;
						(Stats.EMItemsAdded = Stats.EMItemsAdded ?? new Dictionary<string, int>())[dataType] = added;
						break;
				}
			}
		}

		public DBStatisticsModel Stats { get; } = new DBStatisticsModel();

		/// <summary>The rows of the table, or (added) those marked IsNew = 1; a table without the IsNew column has none added.</summary>
		private static int Count(IDBConnectionProvider connectionInfo, string table, bool added)
		{
			string name = "[" + table.Replace("]", "]]") + "]";
			if (added)
			{
				using (var schema = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(connectionInfo, "SELECT * FROM " + name + " WHERE 1 = 0"))
				{
					if (!schema.Columns.Contains("IsNew"))
						return 0;
				}
			}
			return Convert.ToInt32(DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(connectionInfo, "SELECT COUNT(*) FROM " + name + (added ? " WHERE [IsNew] = 1" : "")));
		}
	}
}
