using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Sidewalk;
using Xunit;

namespace Tests.ModulesTwo
{
	public class SidewalkFilterTests
	{
		// Under a comma-decimal culture the range picker writes "12~0,5~1,2"; the sidewalk's and the core filter read it so
		// and still give SQL decimals with a point.
		[Fact]
		public void PrMpRangeUnderACommaCultureGivesSqlDecimals()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				var field = new FilterField("PRMP", "Sidewalk", "PR/MP", FilterFieldType.Range, FilterFieldFormat.Decimal, 1, false, true, "=", "", "", false);
				var criteria = new SidewalkFilterCriteria(field, "=", new List<string> { string.Format("{0}~{1}~{2}", 12, 0.5m, 1.2m) }, new List<string> { "" }, 0);
				Assert.Equal("(Sidewalk.PRNo=12 AND Sidewalk.BMP >= 0.5 AND Sidewalk.BMP < 1.2)", criteria.SqlWhereString);
				// The core criteria every other module's filter builds on.
				Assert.Equal("(Sidewalk.PRNo=12 AND Sidewalk.MP BETWEEN 0.5 AND 1.2)", new FilterCriteria(field, "=", criteria.Values, new List<string> { "" }, 0).SqlWhereString);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// A saved filter followed by a sidewalk child table: the two joins stay apart.
		[Fact]
		public void SavedFilterJoinIsSeparatedFromTheNextJoin()
		{
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			// The layer types are read from the database once per process: the sidewalk's row as its table holds it.
			if (RoadsoftLayerType.Modules.GetByID(19) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 19, Name = "Sidewalk", LegacyName = "Sidewalk" });
			var type = typeof(SidewalkFilterCriteria).Assembly.GetType("VELVATEC.Roadsoft.Sidewalk.SidewalkFilterBuilder");
			using (var builder = (FilterBuilder)System.Activator.CreateInstance(type, true))
			{
				builder.CriteriaAdd(new FilterField(1, "ID", "#SavedFilter", "Saved filter", FilterFieldType.FilterLookupWithDialog, FilterFieldFormat.Integer, 1, true, false, "=", "", "", false),
					"=", new List<string> { "3" }, new List<string> { "Mine" }, 1);
				builder.CriteriaAdd(new FilterField(2, "Width", "Sidewalk_Ramp", "Ramp width", FilterFieldType.EnteredVal, FilterFieldFormat.Integer, 1, false, false, "=", "", "", false),
					"=", new List<string> { "4" }, new List<string> { "4" }, 1);
				var join = (string)type.GetMethod("RetrieveRecords_BuildJoinClause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(builder, null);
				Assert.Equal(" LEFT JOIN #SavedFilter ON dbo.Sidewalk.ID=#SavedFilter.ID INNER JOIN Sidewalk_Ramp WITH (NOLOCK) ON dbo.Sidewalk.ID = Sidewalk_Ramp.SidewalkID ", join);
			}
		}
	}
}
