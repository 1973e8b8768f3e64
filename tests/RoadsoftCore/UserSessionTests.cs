using System;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class UserSessionTests
	{
		class User : IUserInfo
		{
			public int ID => 3;
			public Guid SessionID { get; } = Guid.NewGuid();
		}

		[Fact]
		public void SessionOfASignInIsNotRecordedWhenTheServerCantBeReached()
		{
			// Nothing listens on port 1 of this machine.
			var db = new SqlDBConnectionInfo("localhost,1", "Roadsoft", "rsuser", "x");

			// Assert.Throws wants exactly Exception, not a subclass. The database error must be
			// its inner exception.
			var ex = Assert.Throws<Exception>(() => new UserSessionInfo(new User(), db));
			Assert.Contains("UserSessions", ex.Message);
			Assert.IsAssignableFrom<DbException>(ex.InnerException);
		}
	}
}
