using System;
using System.Reflection;
using System.Windows.Forms;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Culvert;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using Xunit;

namespace Tests.ModulesThree
{
	public class CulvertRatingNotFoundTests
	{
		// Editing a rating that the database no longer holds opens the form on "Rating Not Found" with Save off.
		[Fact]
		public void MissingRatingOpensWithSaveOff()
		{
			DAL.OMDAL = (ICulvertOMDataAccessLayer)Activator.CreateInstance(typeof(CulvertSQLServerDataAccessLayer),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new ScriptedProvider() }, null);
			using (var form = new ActivityForm(ActivityFormLoad.RatingEdit, new Culvert(), 3))
				Assert.False(((Button)form.Controls.Find("_SaveButton", true)[0]).Enabled);
		}
	}
}
