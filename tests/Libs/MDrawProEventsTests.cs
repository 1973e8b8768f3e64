using System;
using System.Reflection;
using Xunit;

namespace Tests.Libs
{
	public class MDrawProEventsTests
	{
		// A handler removed from the drawing control's events before any was added (or after the last one
		// left) is simply not there: the removal does nothing.
		[Fact]
		public void RemovingAHandlerThatIsNotThereDoesNothing()
		{
			var type = typeof(MDrawProLib._DMDrawProEvents_ClickEventHandler).Assembly.GetType("MDrawProLib._DMDrawProEvents_EventProvider", true);
			var provider = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { null }, null);
			MDrawProLib._DMDrawProEvents_ClickEventHandler click = () => { };
			MDrawProLib._DMDrawProEvents_MouseWheelEventHandler wheel = (button, shift, delta, x, y) => { };

			type.GetMethod("remove_Click").Invoke(provider, new object[] { click });
			type.GetMethod("remove_MouseWheel").Invoke(provider, new object[] { wheel });
		}
	}
}
