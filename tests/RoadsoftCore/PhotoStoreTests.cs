using System;
using System.Linq;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.FileStore;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class PhotoStoreTests
	{
		// A photo named by its photo store row is the file of that row's FSID; a row that is not there names no
		// photo, and no file is asked for.
		[Fact]
		public void PhotoByPhotoStoreIDIsTheFileOfItsRow()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			var manager = new PhotoStoreManager(db, CoreUtils.GlobalUserInfo);
			db.ScalarFor = c => 12;

			Assert.Null(manager.GetPhoto(PhotoStoreIDQueryType.PhotoStore, 7));
			Assert.Equal("SELECT FSID FROM dbo.PS_PhotoStore WHERE ID=@ID", db.Commands[0].CommandText);
			Assert.Equal(7, db.Commands[0].Parameters["@ID"].Value);
			Assert.Equal("FS_GetFile", db.Commands[1].CommandText);
			Assert.Equal(12, db.Commands[1].Parameters["@FSID"].Value);

			db.Commands.Clear();
			db.ScalarFor = c => DBNull.Value;
			Assert.Null(manager.GetPhoto(PhotoStoreIDQueryType.PhotoStore, 8));
			Assert.DoesNotContain(db.Commands, c => c.CommandText == "FS_GetFile");
		}
	}
}
