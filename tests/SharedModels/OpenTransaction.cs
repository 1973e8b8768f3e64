using System.Data;
using System.Data.Common;

namespace Tests.SharedModels
{
	/// <summary>A transaction on a scripted or recording connection: its commands are recorded like the others.</summary>
	internal sealed class OpenTransaction : DbTransaction
	{
		private readonly DbConnection _Connection;
		public OpenTransaction(DbConnection connection) => _Connection = connection;
		protected override DbConnection DbConnection => _Connection;
		public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
		public override void Commit() { }
		public override void Rollback() { }
	}
}
