using System.Data;
using System.Linq;
using DALRINOR.Roadsoft.Shared.TSQL.PCL;
using Xunit;

namespace Tests.SharedModels
{
	public class TsqlDataAccessTests
	{
		[Fact]
		public void IntersectionIsReadByItsPointIdAsAParameter()
		{
			var db = new ScriptedProvider();
			db.Answer.Columns.Add("PRNo", typeof(int));
			db.Answer.Columns.Add("PtID", typeof(string));
			db.Answer.Columns.Add("PtType", typeof(byte));
			db.Answer.Columns.Add("GS", typeof(byte));
			db.Answer.Columns.Add("MP", typeof(decimal));
			db.Answer.Columns.Add("Name", typeof(string));
			// The point ID holds a quote and a statement so that any splicing of it into the
			// command text would show.
			db.Answer.Rows.Add(1234, "PT-9'; DROP", (byte)2, (byte)1, 1.25m, "Main & 5th");

			var intersection = new IntersectionDAL(db).Retrieve("PT-9'; DROP");

			var command = db.Commands.Single();
			Assert.EndsWith("FROM [dbo].[FW_Intersection] WHERE [PtID]=@ID", command.CommandText);
			// The ID must reach the query only as the @ID parameter value, never inside the
			// command text.
			Assert.DoesNotContain("PT-9", command.CommandText);
			Assert.Equal("PT-9'; DROP", command.Parameters["@ID"].Value);
			Assert.Equal(1234, intersection.PRNo);
			Assert.Equal(1.25m, intersection.MP);
			Assert.Equal("Main & 5th", intersection.Name);
		}
	}
}
