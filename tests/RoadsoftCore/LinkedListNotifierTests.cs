using System.Linq;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class LinkedListNotifierTests
	{
		[Fact]
		public void CopyingTheListOutRaisesNoChange()
		{
			var points = new LinkedListNotifier<int>(new[] { 1, 2, 3 });
			var changes = 0;
			points.LinkedListChanged += (s, e) => changes++;

			Assert.Equal(new[] { 1, 2, 3 }, points.ToArray());
			var copy = new object[3];
			points.CopyTo(copy, 0);

			Assert.Equal(0, changes);
			points.AddLast(4);
			Assert.Equal(1, changes);
		}
	}
}
