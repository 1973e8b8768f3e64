using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using Xunit;

namespace Tests.EntityStorage
{
	/// <summary>Storage keeps its initializers in static caches, so these tests run one at a time.</summary>
	[Collection("EntityStorage")]
	public class EntityStorageTests
	{
		[Fact]
		public void ModelAttributesGiveItsTableAndColumns()
		{
			EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestOrder), TsqlLanguageService.Current);
			// The table key, columns and script are read only after EnsureInitialized.
			init.EnsureInitialized();

			Assert.Equal("[dbo].[TestOrder]", init.TableKey);
			// Guid and ID are not declared on TestOrder. The names are sorted so the dictionary's
			// order does not matter.
			Assert.Equal(new[] { "Guid", "ID", "Name", "Quantity" }, init.ColumnAttributes.Values.Select(c => c.ColumnName).OrderBy(n => n));
			Assert.Equal("ID", init.KeyPair.Value.ColumnName);
			Assert.True(init.KeyIsIdentity);
			Assert.Contains("CREATE TABLE [dbo].[TestOrder]", init.CreateSqlScript);
		}

		[Fact]
		public void OneToManyRelationshipResolvesTheForeignKeyColumn()
		{
			EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestOrder), TsqlLanguageService.Current);
			init.EnsureInitialized();

			// Lines is the only relationship on TestOrder, so Single is expected to succeed.
			IRelationshipResolver lines = init.RelationshipResolvers.Single();

			Assert.Equal(typeof(TestOrderLine), lines.ForeignInitializer.Type);
			Assert.True(lines.RelData.HasHostColumnsInForeignTable);
			Assert.Equal("TestOrderID", lines.RelData.RelationshipColumns.First().ColumnName);
			// The two spaces after JOIN are part of the expected text.
			Assert.StartsWith("INNER JOIN  [dbo].[TestOrderLine]", lines.BuildInnerJoin());
			Assert.Contains(".[TestOrderID]=[dbo].[TestOrder].[ID]", lines.BuildInnerJoin());
		}
	
		[Fact]
		public void FilterIsSentAsParameterizedSelect()
		{
			var provider = new RecordingProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(provider, TsqlLanguageService.Current));
			var orders = new DBSet<TestOrder>(provider, TsqlLanguageService.Current);
			provider.Commands.Clear();

			// The recording provider returns no rows, so found is empty. Only the SQL it produced
			// is under test.
			List<TestOrder> found = orders.Where(o => o.Name == "Widget");

			var select = provider.Commands.Single(c => c.CommandText.StartsWith("SELECT [dbo].[TestOrder].*"));
			Assert.Contains("WHERE ([dbo].[TestOrder].[Name] = @w0)", select.CommandText);
			// The literal must travel only as the @w0 parameter, never inside the SQL text.
			Assert.DoesNotContain("Widget", select.CommandText);
			Assert.Equal("Widget", select.Parameters["@w0"].Value);
			Assert.Empty(found);
		}
}
}
