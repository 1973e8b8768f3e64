using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// The step of a Roadsoft data import that fills each layer's lookup (zlk) tables before the layer's
	/// staged rows (the tables named with the given prefix, such as "#IMP_") are merged: each lookup table of
	/// the layer whose rows were staged (prefix + table name, with the schema where one is given, as the import
	/// stages a table of that name) gets the staged codes that it lacks, so that the staged rows keep their
	/// codes; the import then resets a code that no lookup holds. With overlayGeneric (the export came from the
	/// same jurisdiction with the same generic labels) the generic lookups (zlk..._Generic...) also take the
	/// staged values of the codes they hold. A layer's lookup tables are the Roadsoft tables named with its
	/// lookup prefix (the prefixes that the layer's code names: zlkCULV_, zlkGRAIL_ ...). What the last flag
	/// of some steps chose is not known: it changes nothing here.
	/// </summary>
	public static class ImportZLK
	{
		public static void PopulateCulvertZLK(SqlTransaction trans, string prefix, bool option) =>
			Populate(trans, prefix, "", false, "zlkCULV_");

		public static void PopulateDrivewayZLK(SqlTransaction trans, string prefix, string schema) =>
			Populate(trans, prefix, schema, false, "zlkDW_");

		public static void PopulateGuardrailZLK(SqlTransaction trans, string prefix, bool overlayGeneric) =>
			Populate(trans, prefix, "", overlayGeneric, "zlkGRAIL_");

		public static void PopulateIntersectionZLK(SqlTransaction trans, string prefix) =>
			Populate(trans, prefix, "", false, "zlkIntersection_");

		public static void PopulatePavementMarkingLinearZLK(SqlTransaction trans, string prefix, string schema, bool option) =>
			Populate(trans, prefix, schema, false, "zlkPMARK_");

		public static void PopulatePavementMarkingPointZLK(SqlTransaction trans, string prefix, string schema, bool option) =>
			Populate(trans, prefix, schema, false, "zlkPMARK_");

		/// <summary>The road lookups and those of the road projects that go with them (lookup prefix chosen: zlkPROJ_).</summary>
		public static void PopulateRoadZLK(SqlTransaction trans, string prefix, bool overlayGeneric, string schema, bool option) =>
			Populate(trans, prefix, schema, overlayGeneric, "zlkROAD_", "zlkPROJ_");

		public static void PopulateSidewalkZLK(SqlTransaction trans, string prefix, string schema, bool option) =>
			Populate(trans, prefix, schema, false, "zlkSidewalk_");

		public static void PopulateSignZLK(SqlTransaction trans, string prefix, string schema, bool option) =>
			Populate(trans, prefix, schema, false, "zlkSIGN_");

		public static void PopulateTrafficCountZLK(SqlTransaction trans, string prefix, string schema, bool option) =>
			Populate(trans, prefix, schema, false, "zlkTCOUNT_");

		public static void PopulateTrafficSignalZLK(SqlTransaction trans, string prefix) =>
			Populate(trans, prefix, "", false, "zlkSIGNAL_");

		/// <summary>
		/// The lookup tables of an entity-mirror layer: the zlk tables that its entity's relationships lead to,
		/// staged by their schema and name as the import stages an entity's tables ([#IMP_schema.name]).
		/// </summary>
		public static void PopulateEntityMirrorZLK(IDBSet dbSet, SqlTransaction trans, string prefix, bool option)
		{
			var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (var resolver in dbSet.EntityInitializer.RelationshipResolvers)
			{
				resolver.EnsureInitialized();
				var table = resolver.ForeignInitializer?.Table;
				if (table == null || !table.Name.StartsWith("zlk", StringComparison.OrdinalIgnoreCase) || !seen.Add(table.Schema + "." + table.Name))
					continue;
				Merge(trans, "[" + prefix + table.Schema + "." + table.Name + "]", table.Schema, table.Name, false);
			}
		}

		private static void Populate(SqlTransaction trans, string prefix, string schema, bool overlayGeneric, params string[] lookupPrefixes)
		{
			foreach (var lookupPrefix in lookupPrefixes)
			{
				var tables = DALUtils.Inline.GetDataTable(trans,
					"SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_NAME LIKE @Pattern",
					"@Pattern", lookupPrefix.Replace("_", "[_]") + "%");
				foreach (DataRow row in tables.Rows)
				{
					string name = row["TABLE_NAME"].ToString();
					string staged = "[" + prefix + (string.IsNullOrEmpty(schema) ? "" : schema + ".") + name + "]";
					Merge(trans, staged, row["TABLE_SCHEMA"].ToString(), name, overlayGeneric && name.IndexOf("_Generic", StringComparison.OrdinalIgnoreCase) >= 0);
				}
			}
		}

		/// <summary>
		/// Adds the staged rows whose key (Code, else ID) the lookup table lacks, by the columns that both have
		/// (an identity key is inserted as staged); with overlay the rows it holds first take the staged values.
		/// </summary>
		private static void Merge(SqlTransaction trans, string staged, string schema, string name, bool overlay)
		{
			if (!SharedUtils.TempTableExists(trans, staged))
				return;
			string local = "[" + schema + "].[" + name + "]";
			var localColumns = DALUtils.Inline.GetDataTable(trans, "SELECT name, is_identity FROM sys.columns WHERE object_id = OBJECT_ID(@Table) AND is_computed = 0", "@Table", local)
				.Rows.Cast<DataRow>().ToDictionary(row => row["name"].ToString(), row => Convert.ToBoolean(row["is_identity"]), StringComparer.OrdinalIgnoreCase);
			var stagedColumns = new HashSet<string>(DALUtils.Inline.GetDataTable(trans, "SELECT name FROM tempdb.sys.columns WHERE object_id = OBJECT_ID(@Table)", "@Table", "tempdb.." + staged)
				.Rows.Cast<DataRow>().Select(row => row["name"].ToString()), StringComparer.OrdinalIgnoreCase);
			string key = new[] { "Code", "ID" }.FirstOrDefault(column => localColumns.ContainsKey(column) && stagedColumns.Contains(column));
			if (key == null)
				return;
			bool keyIsIdentity = localColumns[key];
			var columns = localColumns.Where(column => stagedColumns.Contains(column.Key) && (!column.Value || column.Key == key)).Select(column => "[" + column.Key + "]").ToList();

			var others = columns.Where(column => !column.Equals("[" + key + "]", StringComparison.OrdinalIgnoreCase)).ToList();
			if (overlay && others.Count > 0)
				DALUtils.Inline.ExecuteNonQuery(trans, "UPDATE l SET " + string.Join(", ", others.Select(column => "l." + column + " = s." + column)) +
					" FROM " + local + " l INNER JOIN " + staged + " s ON l.[" + key + "] = s.[" + key + "]");

			string list = string.Join(", ", columns);
			string insert = "INSERT INTO " + local + " (" + list + ") SELECT " + string.Join(", ", columns.Select(column => "s." + column)) + " FROM " + staged +
				" s WHERE NOT EXISTS (SELECT 1 FROM " + local + " l WHERE l.[" + key + "] = s.[" + key + "])";
			if (keyIsIdentity)
				insert = "SET IDENTITY_INSERT " + local + " ON; " + insert + "; SET IDENTITY_INSERT " + local + " OFF";
			DALUtils.Inline.ExecuteNonQuery(trans, insert);
		}
	}
}
