using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Roadsoft.Sidewalk.TSQL.PCL;
using Xunit;
using SharedDAL = DALRINOR.Roadsoft.Shared.PCL.SharedDAL;
using SharedTsqlDAL = DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL;

namespace Tests.SharedModels
{
	/// <summary>
	/// Work order validation against an activity lookup read from scripted rows.
	/// </summary>
	public class SidewalkTests
	{
		internal sealed class SidewalkTestApp : ISidewalkApp
		{
			public SidewalkDBContext OM { get; set; }
			public ISidewalkAppSettings Settings => null;
			public void Dispose() { }
		}

		[Fact]
		public void WorkOrderWithoutAnActivityGivesItsOwnMessage()
		{
			var db = new ScriptedProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new SharedTsqlDAL(db, null);
			App.Application = new SidewalkTestApp { OM = new SidewalkTSQLDAL(db) };
			// These scripted rows become the activity lookup; code 0 is the no-activity entry and
			// code 3 a real one.
			db.Answer.Columns.Add("Code", typeof(int));
			db.Answer.Columns.Add("Description", typeof(string));
			db.Answer.Columns.Add("Abbreviation", typeof(string));
			db.Answer.Rows.Add(0, "No Activity Needed", "None");
			db.Answer.Rows.Add(3, "Repair", "Rep");
			// Reset so the lookup reads these rows rather than any left by an earlier test.
			Lookups.ResetLookups();
			var order = new WorkOrder();
			var results = new List<ValidationResult>();

			Assert.Equal(new[] { "No Activity Needed", "Repair" }, Lookups.ActivityLookup.Select(a => a.Description));
			// The no-activity value must fail with the work order's own message, while code 3
			// passes; results is shared, so Single relies on the passing call adding nothing.
			Assert.False(Validator.TryValidateProperty(Activity.NoActivityNeeded, new ValidationContext(order) { MemberName = nameof(WorkOrder.Activity) }, results));
			Assert.Equal("Work orders must have an activity. Select another option.", results.Single().ErrorMessage);
			Assert.True(Validator.TryValidateProperty(Lookups.ActivityLookup.GetByID(3), new ValidationContext(order) { MemberName = nameof(WorkOrder.Activity) }, results));
		}
	}
}
