using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The linking table of a relationship: its initializer, the column that points at the host
	/// (PrimaryColumn) and the column that points at the foreign entity (ForeignColumn).
	/// </summary>
	public class JunctionTableDefinition
	{
		public JunctionTableDefinition(IEntityDBInitializer initializer, ColumnAttribute primaryColumn, ColumnAttribute foreignColumn,
			bool isSymmetric, ISQLLanguageService languageService, bool isDefaultJunctionTable)
		{
			Initializer = initializer;
			PrimaryColumn = primaryColumn;
			ForeignColumn = foreignColumn;
			IsSymmetric = isSymmetric;
			LanguageService = languageService;
			IsDefaultJunctionTable = isDefaultJunctionTable;
		}

		public IEntityDBInitializer Initializer { get; }
		public TableAttribute Table => Initializer.Table;
		public ColumnAttribute PrimaryColumn { get; }
		public ColumnAttribute ForeignColumn { get; }
		public bool IsSymmetric { get; }
		public ISQLLanguageService LanguageService { get; }
		/// <summary>True when the table was generated for the relationship rather than declared by a model.</summary>
		public bool IsDefaultJunctionTable { get; }

		/// <summary>The junction table's own initializer.</summary>
		public IEntityDBInitializer EntityDescriptor => Initializer;

		public string TableKey() => LanguageService.TableKey(Table);

		/// <summary>Deletes the junction row that links host to foreign.</summary>
		public void RemoveLink(IEntityModel host, IEntityModel foreign, IDBConnectionProvider connectionProvider)
		{
			DALUtils.Inline.ExecuteNonQuery(connectionProvider, "DELETE FROM " + TableKey() + " WHERE [" + PrimaryColumn.ColumnName + "]=@HostID AND ["
				+ ForeignColumn.ColumnName + "]=@ForeignID", "@HostID", host.ID, "@ForeignID", foreign.ID);
		}

		/// <summary>
		/// The statement that replaces the junction rows of the host item by one row per record in
		/// the relationship's collection: a delete of the host's rows followed by one insert per
		/// record. sql is empty when the relationship holds no collection.
		/// </summary>
		public void BuildClearAndInsertForOneToMany(object item, IEntityDBInitializer hostInitializer, IRelationshipResolver relationship,
			out string sql, out object[] parameters)
		{
			var args = new List<object>();
			var entity = (IEntityModel)item;
			if (!(relationship.GetRelationshipValue(entity) is IEnumerable foreignItems))
			{
				sql = string.Empty;
				parameters = new object[0];
				return;
			}

			var text = new StringBuilder();
			args.Add("@HostID");
			args.Add(entity.ID);
			text.Append("DELETE FROM " + TableKey() + " WHERE [" + PrimaryColumn.ColumnName + "]=@HostID;");
			foreach (object foreignItem in foreignItems)
			{
				string parm = "@Foreign" + (args.Count / 2);
				args.Add(parm);
				args.Add(((IEntityModel)foreignItem).ID);
				text.Append(" INSERT INTO " + TableKey() + " ([" + PrimaryColumn.ColumnName + "], [" + ForeignColumn.ColumnName + "]) VALUES (@HostID, " + parm + ");");
			}

			sql = text.ToString();
			parameters = args.ToArray();
		}

		/// <summary>
		/// The statement that removes the junction rows of the host item; a symmetric table is
		/// cleared on both of its columns.
		/// </summary>
		public void CreateDeleteForEntity(object item, IEntityDBInitializer hostInitializer, IRelationshipResolver relationship,
			ref string query, ref object[] parameters)
		{
			query = "DELETE FROM " + TableKey() + " WHERE [" + PrimaryColumn.ColumnName + "]=@HostID"
				+ (IsSymmetric ? " OR [" + ForeignColumn.ColumnName + "]=@HostID" : string.Empty) + ";";
			parameters = new object[] { "@HostID", ((IEntityModel)item).ID };
		}
	}
}
