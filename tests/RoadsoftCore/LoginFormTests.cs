using System.Reflection;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map;
using DALRINOR.Entity.Storage.TSQL;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class LoginFormTests
	{
		// StartupContext.ShowLoginForm makes the form from the Map's saved connection and user (Utils, internal to
		// the program); its caption and labels are read from the Map's string table, whose texts are their keys.
		[Fact]
		public void LoginFormShowsItsCaptionFromTheMapsStringTable()
		{
			var utils = typeof(LoginForm).Assembly.GetType("VELVATEC.Roadsoft.Map.Utils", true);
			const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
			var connection = (SqlDBConnectionInfo)utils.GetProperty("ConnectionInfo", Static).GetValue(null);
			var user = (RSUserInfo)utils.GetProperty("UserInfo", Static).GetValue(null);

			using (var form = new LoginForm(connection, user))
			{
				Assert.Equal("LoginFormCaption", form.Text);
				Assert.Equal(-1, user.ID);
			}
		}
	}
}
