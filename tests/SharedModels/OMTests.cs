using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.TrafficCount.OM;
using Xunit;
using SharedTsqlDAL = DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL;

namespace Tests.SharedModels
{
	/// <summary>
	/// The object models on the shared data access: one class, so the static DAL hooks and the
	/// lists the models cache are set by one test at a time, all on one database.
	/// </summary>
	public class OMTests
	{
		/// <summary>
		/// xUnit runs the tests of one class one at a time and makes a new instance for each, so
		/// this constructor resets the shared database before every test.
		/// </summary>
		private static readonly ScriptedProvider Db = new ScriptedProvider();

		public OMTests()
		{
			Db.Commands.Clear();
			// A new table is needed because each test adds its own columns, and adding one twice
			// would throw.
			Db.Answer = new System.Data.DataTable();
			SharedDAL.OM = new SharedTsqlDAL(Db, null);
		}
		/// <summary>
		/// Only the connection provider is given; the sub-DALs are null.
		/// </summary>
		internal sealed class BridgeOM : IBridgeOMDataAccessLayer
		{
			public IDBConnectionProvider ConnectionProvider { get; set; }
			public IBridgeDAL Bridge => null;
			public IBridgeInspectionDAL BridgeInspection => null;
			public IBridgeMaintenanceDAL BridgeMaintenance => null;
		}

		[Fact]
		public void BridgeRatingListGivesTheStoredCodesAndDescriptions()
		{
			Db.Answer.Columns.Add("Code", typeof(int));
			Db.Answer.Columns.Add("description", typeof(string));
			Db.Answer.Rows.Add(7, "Good");
			Db.Answer.Rows.Add(3, "Serious");
			VELVATEC.Roadsoft.Bridge.OM.DAL.OMDAL = new BridgeOM { ConnectionProvider = Db };

			var ratings = new RatingLookup();

			// The order stays as read (7, then 3) and is not sorted by code.
			Assert.Equal(new[] { 7, 3 }, ratings.Select(v => v.ID));
			Assert.Equal(new[] { "Good", "Serious" }, ratings.Select(v => v.Description));
			Assert.Equal("Serious", ratings.GetByID(3).ToString());
		}

		[Fact]
		public void SummaryCountLeftOnUndefinedCountTypeGivesItsOwnMessage()
		{
			Db.Answer.Columns.Add("Code", typeof(int));
			Db.Answer.Columns.Add("Abbreviation", typeof(string));
			Db.Answer.Columns.Add("Description", typeof(string));
			Db.Answer.Rows.Add(0, "U", "Undefined");
			Db.Answer.Rows.Add(1, "C", "Classification");
			VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountTypeLookup.Refresh();
			// Code 0 is the "Undefined" count type.
			var count = new StationSummaryCount { CountType = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountTypeLookup.GetByID(0) };
			var results = new List<ValidationResult>();

			bool valid = Validator.TryValidateProperty(count.CountType, new ValidationContext(count) { MemberName = "CountType" }, results);

			Assert.False(valid);
			Assert.Equal("Please select a counter type for the summary count.", results.Single().ErrorMessage);
			count.CountType = VELVATEC.Roadsoft.TrafficCount.OM.Lookups.CountTypeLookup.GetByID(1);
			Assert.True(Validator.TryValidateProperty(count.CountType, new ValidationContext(count) { MemberName = "CountType" }, results));
		}

		[Fact]
		public void NewCountTypeIsInsertedWithItsTextAsParameters()
		{
			// The quotes and SQL text in the values check that they travel only as parameters.
			var type = new CountTypeLookupValue(0, "X'", "Axle'; DROP TABLE x");

			type.Create();

			// The insert, then the count type list read again so that it shows the new value.
			var insert = Db.Commands.First();
			Assert.StartsWith("SELECT Code, Abbreviation, Description FROM zlkTCount_CountTypes", Db.Commands.Last().CommandText);
			Assert.StartsWith("INSERT INTO zlkTCount_CountTypes", insert.CommandText);
			Assert.DoesNotContain("Axle", insert.CommandText);
			Assert.Equal("Axle'; DROP TABLE x", insert.Parameters["@Description"].Value);
			Assert.Equal("X'", insert.Parameters["@Abbreviation"].Value);
			// The new ID 1 is the default scalar answer, since ScalarFor is not set.
			Assert.Equal(1, type.ID);
		}

		[Fact]
		public void MapAnnotationIsReadWithItsTagsByItsIDAsAParameter()
		{
			foreach (var column in new[] { "UID", "PRNo", "FWSegID", "Code" })
				Db.Answer.Columns.Add(column, typeof(int));
			Db.Answer.Columns.Add("MP", typeof(decimal));
			foreach (var column in new[] { "CreatedBy", "CreatedDate", "Title", "RoadName", "Notes", "Latitude", "Longitude", "Description" })
				Db.Answer.Columns.Add(column, typeof(string));
			// Both the annotation read and the tag read get this table, so one row serves both:
			// Code 4 with "Urgent" is the tag.
			Db.Answer.Rows.Add(11, 1234, 8, 4, 1.5m, "me", "2026-01-02", "Pothole", "Main St", "deep", null, null, "Urgent");

			var note = new MapAnnotation(42);

			// Two reads, the annotation by @ID and its tags by @AnnoID, both given 42 as the first
			// parameter.
			Assert.Equal(new[] { "@ID", "@AnnoID" }, Db.Commands.Select(c => c.Parameters[0].ParameterName));
			Assert.All(Db.Commands, c => Assert.Equal(42, c.Parameters[0].Value));
			Assert.Equal("Pothole", note.Title);
			Assert.Equal("Urgent", note.Tags.Single().Description);
			Assert.Equal(4, note.Tags.Single().ID);
		}
	}
}
