using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using Xunit;

namespace Tests.RoadsoftCore
{
	/// <summary>The core's dialogs on the photo store albums, the import history and the work-order close, on a scripted database.</summary>
	public class CoreFormsTests
	{
		private static ScriptedProvider Login()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			return db;
		}

		private static DataTable Table(string[] columns, params object[][] rows)
		{
			var table = new DataTable();
			foreach (string column in columns)
				table.Columns.Add(column, column == "Code" || column == "ID" ? typeof(int) : typeof(string));
			foreach (object[] row in rows)
				table.Rows.Add(row);
			return table;
		}

		// The chooser lists the albums of PS_PhotoStoreAlbums after its "new album" entry; naming a new album
		// inserts it (the name as a parameter) and chooses it with the key the insert hands back.
		[Fact]
		public void AlbumChooserListsTheAlbumsAndCreatesANamedOne()
		{
			var db = Login();
			db.Answer = Table(new[] { "ID", "Name" }, new object[] { 4, "Culverts 2024" });
			using (var form = new Form())
			{
				var chooser = new PhotoStoreAlbumChooserCreator { PSManager = new PhotoStoreManager(db, CoreUtils.GlobalUserInfo) };
				form.Controls.Add(chooser);
				form.Show();
				var combo = (ComboBox)chooser.Controls[0].Controls[0];
				Assert.Equal(new[] { "New Album...", "Culverts 2024" }, combo.Items.Cast<object>().Select(o => o.ToString()));
				Assert.Same(PhotoStoreAlbumInfo.CreateNewInfo, chooser.SelectedAlbumInfo);
				Assert.Contains("FROM dbo.PS_PhotoStoreAlbums", db.Commands.Last().CommandText);

				chooser.Controls[0].Controls[1].Text = " Outlets ";
				Assert.True(chooser.IsValidNewAlbum());
				chooser.CreateAlbum();

				var insert = db.Commands.Last();
				Assert.StartsWith("INSERT INTO dbo.PS_PhotoStoreAlbums (Name) VALUES (@Name)", insert.CommandText);
				Assert.Equal("Outlets", insert.Parameters["@Name"].Value);
				Assert.Equal(1, chooser.SelectedAlbumInfo.ID);
				Assert.Equal("Outlets", chooser.SelectedAlbumInfo.Name);
				form.Close();
			}
		}

		[Fact]
		public void ImportHistoryListsTheImportsMade()
		{
			var db = Login();
			db.Answer = Table(new[] { "ImportName", "DataType" }, new object[] { "county.rsx", "Road,Sign" });
			using (var form = new ImportHistoryForm())
			{
				form.Show();
				Assert.Equal("SELECT * FROM dbo.DBImportHistory", db.Commands.Single().CommandText);
				Assert.Equal("Road,Sign", form.History.Rows[0]["DataType"]);
				form.Close();
			}
		}

		// Signs close with an authorization typed or taken from those given before and a work reason code;
		// culverts with the codes of a work authorization and an activity type; other assets with the date alone.
		[Fact]
		public void CloseFormTakesTheMaintenanceAuthorizationAndReasonOfSignsAndCulverts()
		{
			var db = Login();
			// The layer types are read from the database once per process: the rows of the three as their table holds them.
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			foreach (var type in new[] { new RoadsoftLayerType { ID = 20, Name = "Sign" }, new RoadsoftLayerType { ID = 5, Name = "Culvert" }, new RoadsoftLayerType { ID = 7, Name = "Guardrail" } })
			{
				if (RoadsoftLayerType.Modules.GetByID(type.ID) == null)
					RoadsoftLayerType.Modules.Add(type);
			}
			db.AnswerFor = sql =>
				sql == "SIGN_Maint_Get_WorkAuthorizationByMaxDate" ? Table(new[] { "WorkAuthorization" }, new object[] { "Road Commission" })
				: sql.Contains("zlkSIGN_WorkReason") ? Table(new[] { "Code", "Description" }, new object[] { 3, "Knocked Down" })
				: sql.Contains("zlkCULV_WorkAuthorization") ? Table(new[] { "Code", "Description" }, new object[] { 2, "Drain Commission" })
				: sql.Contains("zlkCULV_ActivityType") ? Table(new[] { "Code", "Description" }, new object[] { 7, "Cleaning" })
				: null;

			using (var sign = new WorkOrderControlCloseForm(null, RoadsoftLayerType.Sign.ToString()))
			{
				var authorization = (ComboBox)sign.Controls.Find("_AuthorizationComboBox", false)[0];
				Assert.Equal(ComboBoxStyle.DropDown, authorization.DropDownStyle);
				Assert.Equal(new object[] { "Road Commission" }, authorization.Items.Cast<object>());
				authorization.Text = "Township";
				Assert.Equal("Township", sign.MaintenanceAuthorization);
				Assert.Equal("3", sign.MaintenanceReason);
			}
			using (var culvert = new WorkOrderControlCloseForm(null, RoadsoftLayerType.Culvert.ToString()))
			{
				Assert.Equal("2", culvert.MaintenanceAuthorization);
				Assert.Equal("7", culvert.MaintenanceReason);
			}
			db.Commands.Clear();
			using (var guardrail = new WorkOrderControlCloseForm(null, RoadsoftLayerType.Guardrail.ToString()))
			{
				Assert.Empty(db.Commands);
				Assert.False(guardrail.Controls.Find("_ReasonComboBox", false)[0].Visible);
				Assert.Equal("", guardrail.MaintenanceReason);
			}
		}
	}
}
