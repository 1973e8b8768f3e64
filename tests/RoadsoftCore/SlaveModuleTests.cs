using System;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class SlaveModuleTests
	{
		/// <summary>
		/// Every info shares the same GUID, user and dates, so only ID, name and layer tell them
		/// apart.
		/// </summary>
		private static SlaveModuleInfo Info(int id, string name, string layer) =>
			new SlaveModuleInfo(id, Guid.Empty, name, layer, "rsadmin", DateTime.Today, DateTime.Today);

		[Fact]
		public void SlaveModuleIsFoundByItsNamesInAnyCase()
		{
			// The master module keys its slave managers by their infos.
			var managers = new Dictionary<ISlaveModuleInfo, string> { { Info(4, "Signs", "SignLayer"), "manager" } };

			// Name and layer are matched in any case, but a different ID is a different key.
			Assert.True(managers.ContainsKey(Info(4, "SIGNS", "signlayer")));
			Assert.False(managers.ContainsKey(Info(5, "Signs", "SignLayer")));
		}
	}
}
