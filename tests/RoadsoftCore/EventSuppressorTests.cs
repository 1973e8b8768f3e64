using VELVATEC.Roadsoft.Core.EntityMirroring;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class EventSuppressorTests
	{
		[Fact]
		public void ReplaysOnlyTheLatestDeferredActionAndOnlyOnce()
		{
			var runs = "";
			var suppressor = new EnsureShapeVisibleEventSuppressor((id, layer) => { }) { IsSuppressed = true };
			suppressor.Action = () => runs += "a";
			// While suppressed, a new action replaces the pending one.
			suppressor.Action = () => runs += "b";
			suppressor.ExecuteMostRecentEventState();
			// The first call consumes the action, so this second call runs nothing.
			suppressor.ExecuteMostRecentEventState();
			Assert.Equal("b", runs);
		}
	}
}
