using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Plugins;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class UserListFormTests
	{
		/// <summary>The user's login on a scripted database whose connections begin transactions.</summary>
		private class TransactionLogin : SqlDBConnectionInfo, IDBConnectionProvider
		{
			public ScriptedProvider Db { get; } = new ScriptedProvider();
			DbConnection IDBConnectionProvider.CreateConnection() => new Connection(Db);

			private class Connection : ScriptedConnection
			{
				public Connection(ScriptedProvider db) : base(db) { }
				protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new Transaction(this);
			}

			private class Transaction : DbTransaction
			{
				private readonly DbConnection _Connection;
				public Transaction(DbConnection connection) => _Connection = connection;
				protected override DbConnection DbConnection => _Connection;
				public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
				public override void Commit() { }
				public override void Rollback() { }
			}
		}

		// The user's row goes in the transaction of the audit record, so a failed audit record keeps the user.
		[Fact]
		public void DeletedUserIsRemovedInTheTransactionOfItsAuditRecord()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var login = new TransactionLogin();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", login);
			var users = new DataTable();
			users.Columns.Add("ID", typeof(int));
			foreach (string column in new[] { "UserName", "Password", "FirstName", "LastName" })
				users.Columns.Add(column);
			users.Columns.Add("isPowerUser", typeof(bool));
			users.Rows.Add(5, "jdoe", "", "Jane", "Doe", false);
			login.Db.Answer = users;

			using (var form = new UserListForm(null))
			using (var answer = new Timer { Interval = 50 })
			{
				// answers Yes to the question whether to delete the user
				answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is LongProcessRunnerForm))
					.ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
				form.Show();
				Application.DoEvents();
				answer.Start();
				((Button)form.Controls.Find("_DeleteButton", true).Single()).PerformClick();
				answer.Stop();
				form.Close();
			}

			var delete = login.Db.Commands.Single(c => c.CommandText.StartsWith("DELETE FROM dbo.UserInfo"));
			Assert.Equal(5, delete.Parameters["@ID"].Value);
			var audit = login.Db.Commands.Single(c => c.CommandText == "dbo.AccessChangeLog_AddDeleteUserRecord");
			Assert.NotNull(audit.Transaction);
			Assert.Same(audit.Transaction, delete.Transaction);
		}
	}
}
