using System.Runtime.Serialization;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class ViewManagerTests
	{
		// The map runs the startup tasks once it is shown; with no module having added one, there is nothing to run.
		[Fact]
		public void StartupRunsNoTasksWhenNoneWereAdded()
		{
			var viewManager = (ViewManager)FormatterServices.GetUninitializedObject(typeof(ViewManager));

			viewManager.RunStartupTasks();

			Assert.Empty(viewManager.StartupTaskList);
		}
	}
}
