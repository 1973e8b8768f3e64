using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using Xunit;
using SharedDAL = DALRINOR.Roadsoft.Shared.PCL.SharedDAL;

namespace Tests.ModulesThree
{
	public class CulvertPhotoAndSettingsTests
	{
		// A culvert photo added from a file keeps that file's name as its original name, not the location's.
		[Fact]
		public void AddedCulvertPhotoKeepsItsFileName()
		{
			// The module types are read once per process; with no rows the culvert module is the built-in one.
			if (SharedDAL.OM == null)
				SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			var db = new ScriptedProvider();
			var login = new ScriptedLogin(db);
			var user = new RSUserInfo(1, "tester", "", false, "", "", login);
			var manager = (CulvertPhotoStoreManager)Activator.CreateInstance(typeof(CulvertPhotoStoreManager),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { login, user }, null);
			string file = Path.Combine(Path.GetTempPath(), "DSC_0042.jpg");
			using (var bitmap = new Bitmap(8, 8))
				bitmap.Save(file, ImageFormat.Jpeg);
			try
			{
				// The scripted database answers with no row, so reading the new photo back fails after the call.
				Record.Exception(() => manager.AddCulvertPhoto(5, PhotoLocationLookupValue.Outlet, 9, file));
			}
			finally
			{
				File.Delete(file);
			}

			var add = db.Commands.Single(c => c.CommandText == "CulvertPhoto_Add");
			Assert.Equal("DSC_0042.jpg", add.Parameters["@OriginalFilename"].Value);
		}

		// Switching the install date off counts as a change of the culvert field layout.
		[Fact]
		public void InstallDateSwitchMarksTheSettingsChanged()
		{
			var settings = new CulvertModuleSettings();
			settings.ShowInstallDate = false;
			Assert.True(settings.CulvertSettingsChanged);
		}
	}
}
