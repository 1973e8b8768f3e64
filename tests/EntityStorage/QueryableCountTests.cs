using System.Collections.Generic;
using System.Linq;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using Xunit;

namespace Tests.EntityStorage
{
	[Collection("EntityStorage")]
	public class QueryableCountTests
	{
		// Counting a subset of a filtered queryable, twice, leaves the queryable's own filter as it was.
		[Fact]
		public void CountOfASubsetLeavesTheQueryableAsItWas()
		{
			var provider = new RecordingProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(provider, TsqlLanguageService.Current));
			var wide = new DBSet<TestRamp>(provider, TsqlLanguageService.Current).Where(r => r.Lanes > 2);
			var closed = wide.Count(r => r.Closed);
			provider.Commands.Clear();

			int count = closed;
			count = closed;
			List<TestRamp> all = wide;

			var selects = provider.Commands.Where(c => c.CommandText.StartsWith("SELECT [dbo].[TestRamp].*")).Select(c => c.CommandText).ToList();
			Assert.Contains("[Closed] = @w1", selects[0]);
			Assert.Equal(selects[0], selects[1]);
			Assert.DoesNotContain("[Closed]", selects[2]);
		}
	}
}
