/*
 * Builds the SQL query that filters sign supports, by overriding the query-building hooks of the
 * base filter builder. The select, from, join and where pieces each come from a separate override.
 * The join clause is assembled from the names of the tables the current criteria use. Before the
 * query runs, each criteria temp table (a name starting with #) is created and filled by a private
 * helper. That table lives on the same SqlConnection, and the join clause links it by SupportID,
 * and by SignID where the data is per sign. The caption then reports either the matching support
 * count or, with no criteria, the total count of non-archived supports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core.Layer;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Linking;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
	/// <summary>
	/// Sign-layer filter builder. Every join it writes hangs off dbo.SIGN_Support, so a result row
	/// is always a support, never a single sign.
	/// </summary>
	public class SignFilterBuilder : FilterBuilder
	{
		#region constructors

		/// <summary>
		/// Hands the base this builder's layer type and table name. The overrides below shape the
		/// query.
		/// </summary>
		public SignFilterBuilder(): base(RoadsoftLayerType.Sign, "zlkFILTERFields_Sign")
		{
		}
		#endregion

		#region properties

		/// <summary>
		/// Caption used when no criteria are set. It runs a fresh COUNT query each time it is read,
		/// so the number reflects the database at that moment.
		/// </summary>
		public override string RetrievedRecordsCaptionForNoCriteria
		{
			get
			{
				int result = 0;
				// If the scalar text does not parse, TryParse sets result to 0, so the caption
				// shows "0 Support(s)" rather than throwing.
				int.TryParse(DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, @"SELECT COUNT(ID) FROM dbo.SIGN_Support WHERE ArchiveInd = 0").ToSafeString(), out result);
				return string.Format("{0} Support(s)", result);
			}
		}
		#endregion

		#region methods

		/// <summary>
		/// Adds the archive filter to the base condition. Archived supports are excluded from every
		/// filtered query, whatever the criteria.
		/// </summary>
		protected override string RetrieveRecords_BuildWhereClause()
		{
			string sql = base.RetrieveRecords_BuildWhereClause();

			// The leading "and" means this text is always appended after the base condition, never
			// used on its own.
			string restrictedArchiveIndClause = " and (SIGN_Support.ArchiveInd = 0) ";

			return sql + restrictedArchiveIndClause;
		}

		/// <summary>
		/// Builds #SIGN_Maint_Last, with one row per support holding the date of its newest
		/// maintenance record. If the table already exists on this connection, it is reused as
		/// first filled.
		/// </summary>
		private void PopulateTempTable_SIGN_Maint_Last(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SIGN_Maint_Last"))
			{
				String sql = @"CREATE TABLE #SIGN_Maint_Last (SupportID INTEGER NOT NULL PRIMARY KEY, Date varchar(10) NULL)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				// The inner joins to the work type and work reason lookups drop maintenance rows
				// whose codes have no match, before the ranking picks each support's newest row.
				// Only SupportID and the date are kept. The date is trimmed to yyyy-mm-dd by style
				// 126 into varchar(10), and NULL becomes '1900-01-01'.
				sql = @"WITH t AS 
                (
                SELECT ROW_NUMBER() OVER(PARTITION BY SupportID ORDER BY WorkDate DESC) AS rownum, 
		                mt.SupportID,
		                mt.SignID, 
		                mt.WorkDate AS SignWorkDate,
                        mt.sCrew AS SignCrew,
		                dbo.zlkSIGN_WorkType.Description AS SignWorkType,
		                dbo.zlkSIGN_WorkReason.Description AS SignWorkReason,
		                mt.WorkAuthorization AS SignWorkAuth
                FROM dbo.SIGN_Maint mt
		                INNER JOIN dbo.zlkSIGN_WorkType ON mt.WorkType=dbo.zlkSIGN_WorkType.Code
		                INNER JOIN dbo.zlkSIGN_WorkReason ON mt.WorkReason=dbo.zlkSIGN_WorkReason.Code
                )
                INSERT INTO #SIGN_Maint_Last (SupportID, Date)
                SELECT SupportID, COALESCE(CONVERT(varchar(10), SignWorkDate, 126), '1900-01-01')
                FROM t WHERE rownum=1";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Builds #SIGN_RetroMeasurement, with one row per support and sign pair holding the values
		/// of its newest retroreflectivity measurement.
		/// </summary>
		private void PopulateTempTable_SIGN_RetroMeasurement(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SIGN_RetroMeasurement"))
			{
				String sql = @"CREATE TABLE #SIGN_RetroMeasurement (SignID INTEGER NOT NULL, SupportID INTEGER NOT NULL, Date varchar(10) NULL, BackgroundReading SMALLINT NOT NULL, 
                           LegendReading SMALLINT NOT NULL, IsFailed bit NOT NULL);
                        ALTER TABLE #SIGN_RetroMeasurement WITH NOCHECK ADD PRIMARY KEY (SupportID, SignID) ";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				// The LEFT JOIN keeps retro rows that have no measurement. Such a row gets date
				// '1900-01-01', readings 0 and IsFailed 0, so it still joins and can be filtered
				// as never measured. SQL Server sorts NULL dates last under DESC, so a real
				// measurement ranks ahead of an empty one.
				sql = @"WITH t AS 
	               (
	                  SELECT r.SignID, r.SupportID,
		                  COALESCE(CONVERT(varchar(10), v.Date, 126), '1900-01-01') as VisualDate, 
						      COALESCE(v.BackgroundReading, 0) as BackgroundReading,
						      COALESCE(v.LegendReading, 0) as LegendReading,
						      COALESCE(v.IsFailed, 0) as IsFailed,
		                  ROW_NUMBER() OVER(PARTITION BY r.SupportID, r.SignID ORDER BY v.Date DESC) AS rownum 
	                  FROM dbo.SIGN_Retro r
		                  LEFT JOIN dbo.SIGN_RetroMeasurement v ON v.RetroID=r.ID
	                )
                INSERT INTO #SIGN_RetroMeasurement (SignID, SupportID, Date, BackgroundReading, LegendReading, IsFailed)
                SELECT SignID, SupportID, VisualDate, BackgroundReading, LegendReading, IsFailed
                FROM t WHERE rownum=1";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Builds #SIGN_RetroVisual, with the newest visual condition per support and sign pair.
		/// Pairs with no visual record get date '1900-01-01' and condition 0.
		/// </summary>
		private void PopulateTempTable_SIGN_RetroVisual(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SIGN_RetroVisual"))
			{
				String sql = @"CREATE TABLE #SIGN_RetroVisual (SignID INTEGER NOT NULL, SupportID INTEGER NOT NULL, Date varchar(10) NULL, Condition TINYINT NOT NULL);
                        ALTER TABLE #SIGN_RetroVisual WITH NOCHECK ADD PRIMARY KEY (SupportID, SignID) ";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				// r.ID is computed in the CTE but not inserted. Partitioning by the same pair as
				// the primary key keeps rownum=1 to one row per key.
				sql = @"WITH t AS 
	               (
	                  SELECT r.SignID, r.SupportID,
		                  COALESCE(CONVERT(varchar(10), v.Date, 126), '1900-01-01') as VisualDate, COALESCE(v.Condition, 0) as VisualCondition, r.ID,
		                  ROW_NUMBER() OVER(PARTITION BY r.SupportID, r.SignID ORDER BY v.Date DESC) AS rownum 
	                  FROM dbo.SIGN_Retro r
		                  LEFT JOIN dbo.SIGN_RetroVisual v ON v.RetroID=r.ID
	                )
                INSERT INTO #SIGN_RetroVisual (SignID, SupportID, Date, Condition)
                SELECT SignID, SupportID, VisualDate, VisualCondition
                FROM t WHERE rownum=1";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Copies all of SIGN_RetroProduct into #SIGN_RetroProduct_ plus the given suffix. The
		/// callers pass "Backgrd" and "Legend", giving two separate tables. The join clause then
		/// links one to SIGN.BackgrdProduct and the other to SIGN.LegendProduct, so background and
		/// legend criteria can be matched independently.
		/// </summary>
		private void PopulateTempTable_SIGN_RetroProduct(string tableName, SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SIGN_RetroProduct_" + tableName))
			{
				String sql = @"CREATE TABLE #SIGN_RetroProduct_" + tableName +
					@" (ID SMALLINT NOT NULL PRIMARY KEY, Manufacturer VARCHAR(25), BrandName VARCHAR(50),   SeriesNumber VARCHAR(50), Warranty SMALLINT) ";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #SIGN_RetroProduct_" + tableName +
					@" (ID, Manufacturer, BrandName, SeriesNumber, Warranty) SELECT SIGN_RetroProduct.ID, Manufacturer, BrandName, SeriesNumber, Warranty FROM SIGN_RetroProduct";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Builds #SignCond from the latest-inspection view, per support and sign. The view must
		/// yield one row per pair, or the insert fails on the primary key.
		/// </summary>
		private void PopulateTempTable_SignCond(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SignCond"))
			{
				// The ALTER adds the composite key after the CREATE in the same batch. Both
				// statements are sent in one ExecuteNonQuery call.
				String sql = @"CREATE TABLE #SignCond (SupportID INTEGER NOT NULL, SignID INTEGER NOT NULL, InspecDate varchar(10) NULL, SignCond TINYINT, SignPriority SMALLINT)
	                     ALTER TABLE #SignCond WITH NOCHECK ADD PRIMARY KEY  (SupportID, SignID)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #SignCond (SupportID, SignID, InspecDate, SignCond, SignPriority)
	             SELECT SignFilterInspectionLatest_VIEW.SupportID, SignFilterInspectionLatest_VIEW.SignID, 
	             ISNULL(CONVERT(varchar(10), SignFilterInspectionLatest_VIEW.InspecDate, 126), '1900-01-01'), SignFilterInspectionLatest_VIEW.SignConditionCode, 
	             SignFilterInspectionLatest_VIEW.SignPriorityCode
	             FROM SignFilterInspectionLatest_VIEW";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Builds #SuppCond from the support latest-inspection view, keyed by SupportID alone. A
		/// duplicate support in the view makes the insert fail. NULL inspection dates become
		/// '1900-01-01'.
		/// </summary>
		private void PopulateTempTable_SuppCond(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SuppCond"))
			{
				String sql = @"CREATE TABLE #SuppCond (SupportID INTEGER NOT NULL PRIMARY KEY, SuppCond TINYINT, Obstruct TINYINT, SuppPriority SMALLINT, ObstrPriority INT, InspecDate varchar(10) NULL)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #SuppCond (SupportID, SuppCond, Obstruct, SuppPriority, ObstrPriority, InspecDate)
	            SELECT 
		            SupportFilterInspectionLatest_VIEW.SupportID,
		            SupportFilterInspectionLatest_VIEW.SupportConditionCode, 
		            SupportFilterInspectionlatest_VIEW.SupportObstructionCode, 
		            SupportFilterInspectionLatest_VIEW.SupportPriority, 
                     SupportFilterInspectionLatest_VIEW.ObstrPriority,
		            ISNULL(CONVERT(varchar(10), SupportFilterInspectionLatest_VIEW.InspecDate, 126), '1900-01-01')
	            FROM SupportFilterInspectionLatest_VIEW";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Marks supports having at least one sign with a height or width but a SizeUnit of 0.
		/// DISTINCT collapses several such signs to one row, for example three bad signs on support
		/// 7 give a single row (7, 1). The flag is always 1, so the inner join in the join clause
		/// keeps only flagged supports. Archived signs are not excluded here.
		/// </summary>
		private void PopulateTempTable_UndefSignSizeUnits(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#UndefSignSizeUnits"))
			{
				String sql = @"CREATE TABLE #UndefSignSizeUnits (SupportID INTEGER NOT NULL PRIMARY KEY, HasUndefinedSignSizeUnits bit)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #UndefSignSizeUnits 
SELECT DISTINCT SupportID, 1 AS HasUndefinedSignSizeUnits 
FROM dbo.SIGN WHERE (Height>0 OR Width>0) AND SizeUnit=0";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Marks supports whose iLength is above 0 while LengthUnit is 0. The same
		/// one-row-per-support, inner-join-to-keep pattern as #UndefSignSizeUnits applies.
		/// </summary>
		private void PopulateTempTable_UndefSupLengthUnits(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#UndefSupLengthUnits"))
			{
				String sql = @"CREATE TABLE #UndefSupLengthUnits (SupportID INTEGER NOT NULL PRIMARY KEY, HasUndefinedSupLengthUnits bit)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #UndefSupLengthUnits
SELECT DISTINCT ID, 1 AS HasUndefinedSupLengthUnits 
FROM dbo.SIGN_Support WHERE iLength>0 AND LengthUnit=0";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Satisfies the base saved-filter hook by handing it a fresh SignFilterBuilder, disposed
		/// by the using block once the base call returns, and the "dbo.SIGN" table name.
		/// </summary>
		protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
		{
			using (SignFilterBuilder filter = new SignFilterBuilder())
			{
				base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, filter, "dbo.SIGN");
			}
		}

		/// <summary>
		/// Builds #SignGenerics with one row per sign, keyed by support and sign.
		/// </summary>
		private void PopulateTempTable_SignGenerics(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SignGenerics"))
			{
				String sql = @"CREATE TABLE #SignGenerics (SupportID INTEGER NOT NULL, SignID INTEGER NOT NULL, Generic1 smallint, Generic2 smallint, Generic3 smallint, Generic4 smallint, PRIMARY KEY (SupportID, SignID))";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				// The RIGHT OUTER JOIN starts from SIGN, so every sign gets a row even without
				// generic fields, and missing values become 0. Archived signs are included here;
				// the join clause filters them out.
				sql = @"INSERT INTO #SignGenerics
SELECT DISTINCT s.SupportID, s.ID, isnull(Generic1,0) as Generic1, isnull(Generic2,0) as Generic2, isnull(Generic3,0) as Generic3, isnull(Generic4,0) as Generic4 
FROM dbo.SIGN_GenericFields g
RIGHT OUTER JOIN SIGN s ON s.SupportID=g.SupportID and s.ID=g.SignID";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// Builds #SuppGenerics with one row per support. Supports without generic fields still
		/// appear, with all four values set to 0 by the RIGHT OUTER JOIN.
		/// </summary>
		private void PopulateTempTable_SupGenerics(SqlConnection connection)
		{
			if (!CommonDBUtils.TempTableExists(connection, @"#SuppGenerics"))
			{
				String sql = @"CREATE TABLE #SuppGenerics (SupportID INTEGER NOT NULL PRIMARY KEY, SupGeneric1 smallint, SupGeneric2 smallint, SupGeneric3 smallint, SupGeneric4 smallint)";
				DAL.Inline.ExecuteNonQuery(connection, sql);

				sql = @"INSERT INTO #SuppGenerics
SELECT DISTINCT sup.ID, isnull(Generic1,0) as Generic1, isnull(Generic2,0) as Generic2, isnull(Generic3,0) as Generic3, isnull(Generic4,0) as Generic4 
FROM dbo.SIGN_SuppGenericFields g
RIGHT OUTER JOIN SIGN_Support sup ON sup.ID=g.SupportID";
				DAL.Inline.ExecuteNonQuery(connection, sql);
			}
		}

		/// <summary>
		/// The inner join to RSUser.TTK_Sign_FEA means a support with no matching row there can
		/// never be retrieved. shp is the alias the select statement reads ID and UID from.
		/// </summary>
		protected override string RetrieveRecords_BuildFromStatement()
		{
			return @"FROM dbo.SIGN_Support WITH (NOLOCK) INNER JOIN RSUser.TTK_Sign_FEA shp WITH (NOLOCK) ON dbo.SIGN_Support.ID=shp.ID ";
		}

		/// <summary>
		/// Builds the join text by walking the criteria tables. Most cases first check whether the
		/// text already holds a join, so a table needed by several criteria, dbo.SIGN for example,
		/// is joined once. The trailing space in " INNER JOIN dbo.SIGN " keeps that check from
		/// matching SIGN_Support, SIGN_Retro or other longer names. The base joins are appended
		/// last.
		/// </summary>
		protected override string RetrieveRecords_BuildJoinClause()
		{
			string sql = string.Empty;
			foreach (var table in ListCriteriaTables())
			{
				// Matching is case-insensitive because the name is lowered. A name with no case
				// here adds nothing in the switch, though it may still match the custom-field
				// checks below.
				switch (table.ToLower())
				{
					case "sign_latestinspection_view":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN_LatestInspection_VIEW "))
						{
							sql += @" INNER JOIN dbo.SIGN_LatestInspection_VIEW WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN_LatestInspection_VIEW.SupportID ";
						}
						break;
					case "sign_supportcustomfields":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN_SupportCustomFields "))
						{
							sql += @" INNER JOIN dbo.SIGN_SupportCustomFields ON dbo.SIGN_Support.ID=dbo.SIGN_SupportCustomFields.ID ";
						}
						break;
					case "sign":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							// ArchiveInd = 0 in the join condition hides archived signs from every
							// sign-level criterion. A support then matches only through its active
							// signs.
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						break;
					case "signcustomfields":
						// The custom-field table links by sign ID, so dbo.SIGN is ensured first.
						// This ordering repeats in the retro, product, condition and generics
						// cases.
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						if (!sql.Contains(" INNER JOIN dbo.SIGNCustomFields ON "))
						{
							sql += @" INNER JOIN dbo.SIGNCustomFields ON dbo.SIGN.ID=dbo.SIGNCustomFields.ID ";
						}
						break;
					case "sign_workorder":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN_WOSuppSign "))
						{
							sql += @" INNER JOIN dbo.SIGN_WOSuppSign WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN_WOSuppSign.SupportID ";
						}
						// No duplicate check here. The work-order join always follows the
						// SIGN_WOSuppSign join, which is ensured just above.
						sql += @" INNER JOIN dbo.SIGN_WorkOrder WITH (NOLOCK) ON dbo.SIGN_WOSuppSign.WOItemID=dbo.SIGN_WorkOrder.ID ";
						break;
					case "sign_wosuppsign":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN_WOSuppSign "))
						{
							sql += @" INNER JOIN dbo.SIGN_WOSuppSign WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN_WOSuppSign.SupportID ";
						}
						break;
					case "sign_mutcd":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0";
						}
						// The MUTCD join goes through SIGN.MMUTCD, so dbo.SIGN must already be
						// joined. The check above ensures it.
						sql += @" INNER JOIN dbo.SIGN_MUTCD WITH (NOLOCK) ON dbo.SIGN.MMUTCD=dbo.SIGN_MUTCD.Code AND dbo.SIGN.ArchiveInd = 0";
						break;
					case "sign_retro":
						if (!sql.Contains(" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						// This check has no leading space, so it matches the retro join whichever
						// case added it. Blanket and control group criteria therefore share a
						// single SIGN_Retro join.
						if (!sql.Contains(@"INNER JOIN dbo.SIGN_Retro "))
						{
							sql += @" INNER JOIN dbo.SIGN_Retro WITH (NOLOCK) ON dbo.SIGN.ID=dbo.SIGN_Retro.SignID AND dbo.SIGN.SupportID=dbo.SIGN_Retro.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						break;
					case "sign_retroblanketgroup":
						if (!sql.Contains(" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0";
						}
						if (!sql.Contains(@"INNER JOIN dbo.SIGN_Retro "))
						{
							sql += @" INNER JOIN dbo.SIGN_Retro WITH (NOLOCK) ON dbo.SIGN.ID=dbo.SIGN_Retro.SignID AND dbo.SIGN.SupportID=dbo.SIGN_Retro.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN dbo.SIGN_RetroBlanketGroup WITH (NOLOCK) ON dbo.SIGN_Retro.BlanketGroupID=dbo.SIGN_RetroBlanketGroup.ID ";
						break;
					case "sign_retrocontrolgroup":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0";
						}
						if (!sql.Contains(@"INNER JOIN dbo.SIGN_Retro "))
						{
							sql += @" INNER JOIN dbo.SIGN_Retro WITH (NOLOCK) ON dbo.SIGN.ID=dbo.SIGN_Retro.SignID AND dbo.SIGN.SupportID=dbo.SIGN_Retro.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN dbo.SIGN_RetroControlGroup WITH (NOLOCK) ON dbo.SIGN_Retro.ControlGroupID=dbo.SIGN_RetroControlGroup.ID ";
						break;
					case "sign_inspection":
						// Unlike the latest-inspection view, this joins every inspection row. A
						// support with many inspections yields many rows, which the DISTINCT
						// select collapses.
						sql += @" INNER JOIN dbo.SIGN_Inspection WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN_Inspection.SupportID ";
						break;
					case "sign_maint":
						sql += @" INNER JOIN dbo.SIGN_Maint WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN_Maint.SupportID ";
						break;
					case "#sign_maint_last":
						sql += @" INNER JOIN #SIGN_Maint_Last ON dbo.SIGN_Support.ID=#SIGN_Maint_Last.SupportID ";
						break;
					case "#signcond":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						// #SignCond is keyed per sign, so it joins through dbo.SIGN on both SignID
						// and SupportID.
						sql += @" INNER JOIN #SignCond ON dbo.SIGN.ID=#SignCond.SignID AND dbo.SIGN.SupportID=#SignCond.SupportID AND dbo.SIGN.ArchiveInd = 0";
						break;
					case "#suppcond":
						sql += @" INNER JOIN #SuppCond ON dbo.SIGN_Support.ID=#SuppCond.SupportID ";
						break;
					case "#sign_retroproduct_backgrd":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN #SIGN_RetroProduct_Backgrd ON dbo.SIGN.BackgrdProduct=#SIGN_RetroProduct_Backgrd.ID AND dbo.SIGN.ArchiveInd = 0 ";
						break;
					case "#sign_retroproduct_legend":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN #SIGN_RetroProduct_Legend ON dbo.SIGN.LegendProduct=#SIGN_RetroProduct_Legend.ID AND dbo.SIGN.ArchiveInd = 0 ";
						break;
					case "#sign_retromeasurement":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN #SIGN_RetroMeasurement ON dbo.SIGN.ID=#SIGN_RetroMeasurement.SignID AND dbo.SIGN.SupportID=#SIGN_RetroMeasurement.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						break;
					case "#sign_retrovisual":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						sql += @" INNER JOIN #SIGN_RetroVisual ON dbo.SIGN.ID=#SIGN_RetroVisual.SignID AND dbo.SIGN.SupportID=#SIGN_RetroVisual.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						break;
					case "#undefsignsizeunits":
						sql += @" INNER JOIN #UndefSignSizeUnits ON dbo.SIGN_Support.ID=#UndefSignSizeUnits.SupportID ";
						break;
					case "#undefsuplengthunits":
						sql += @" INNER JOIN #UndefSupLengthUnits ON dbo.SIGN_Support.ID=#UndefSupLengthUnits.SupportID ";
						break;
					case "fw_fwsegmst":
						if (!sql.Contains(" INNER JOIN dbo.FW_FWSegMst "))
						{
							sql += @" INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.SIGN_Support.FWSegID=dbo.FW_FWSegMst.ID ";
						}
						break;
					case "fw_fwsegirrdata":
						sql += @" INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.SIGN_Support.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
						break;
					case "road_traffic":
						if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
						{
							// Links a support to the road segment whose BMP to EMP range,
							// inclusive at both ends, holds its milepoint on the same FWSegID. The
							// default case uses BETWEEN, which is also inclusive, so both forms
							// match the same segment.
							sql += @" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.SIGN_Support.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.SIGN_Support.MP>=dbo.ROAD_Segment.BMP AND dbo.SIGN_Support.MP<=dbo.ROAD_Segment.EMP ";
						}
						// LEFT JOIN keeps supports on segments with no traffic rows; only the
						// segment join must match.
						sql += @" LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
						break;
					case "zlkfw_fips":
						if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
						{
							sql += @" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.SIGN_Support.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.SIGN_Support.MP>=dbo.ROAD_Segment.BMP AND dbo.SIGN_Support.MP<=dbo.ROAD_Segment.EMP ";
						}
						sql += @" INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
						break;
					case "#savedfilter":
						// LEFT JOIN, so supports absent from #SavedFilter stay in the rows with
						// NULL #SavedFilter columns, for the criteria conditions to test.
						sql += @" LEFT JOIN #SavedFilter ON dbo.SIGN_Support.ID=#SavedFilter.ID ";
						break;
					case "signmaintenancelatest_view":
						sql += @" INNER JOIN SignMaintenanceLatest_VIEW ON dbo.SIGN_Support.ID=SignMaintenanceLatest_VIEW.SupportID ";
						break;
					case "#suppgenerics":
						sql += @" INNER JOIN #SuppGenerics ON dbo.SIGN_Support.ID=#SuppGenerics.SupportID ";
						break;
					case "#signgenerics":
						if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
						{
							sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						if (!sql.Contains(@"INNER JOIN #SignGenerics "))
						{
							sql += @" INNER JOIN #SignGenerics ON dbo.SIGN.ID=#SignGenerics.SignID AND dbo.SIGN.SupportID=#SignGenerics.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
						}
						break;
					case "sign_hasdocattachments_view":
						if (!sql.Contains(@" INNER JOIN dbo.Sign_HasDocAttachments_VIEW "))
						{
							sql += @" INNER JOIN dbo.Sign_HasDocAttachments_VIEW WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.Sign_HasDocAttachments_VIEW.SupportID ";
						}
						break;
					case "sign_support":
						// SIGN_Support is already the FROM table, so it needs no join.
						break;
					default:
						// Road segment criteria, and any name in RoadFilterTempTables, need only
						// the milepoint join to ROAD_Segment. Other unknown names add nothing
						// here.
						if (table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(table.ToLower()))
						{
							if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
							{
								sql += @" INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.SIGN_Support.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.SIGN_Support.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
							}
						}
						break;
				}

				//any custom fields used in listing criteria?
				if (table.ToLower().Contains("sign_supportcustomfields_lk"))
				{
					if (!sql.Contains(@" INNER JOIN dbo.SIGN_SupportCustomFields ON "))
					{
						sql += @" INNER JOIN dbo.SIGN_SupportCustomFields ON dbo.SIGN_Support.ID=dbo.SIGN_SupportCustomFields.ID ";
					}

					var supportCustomFieldsDBContext = VELVATEC.Roadsoft.Sign.PCL.OM.SupportCustomFieldsApp.DBContext;
					CustomFieldsDBSet fedCF = (CustomFieldsDBSet)((DBSetInternal<SupportCustomFieldsAddOn>)supportCustomFieldsDBContext.SupportCustomFields).CustomFieldHelper.CustomFieldsDBSet;

					// Picks the first lookup column whose name occurs within the table name. If
					// none occurs, First throws InvalidOperationException. If one column name is
					// contained in another, the one enumerated first wins.
					var fedCCFound = fedCF.CustomLookupFields.Keys.First(
						delegate(ICustomColumn cc)
						{
							return table.ToLower().Contains(cc.Name.ToLower());
						});

					TableAttribute fedTableAtt = fedCF.LookupInitializer(fedCCFound).Table;

					// Joins the lookup table by its ID to the custom field column, for example
					// Schema.Name.ID = dbo.SIGN_SupportCustomFields.<column>.
					sql += " INNER JOIN " + fedTableAtt.Schema + "." + fedTableAtt.Name + " ON " +
						fedTableAtt.Schema + "." + fedTableAtt.Name + ".ID=dbo.SIGN_SupportCustomFields." + fedCCFound.Name + " ";
				}

				//any custom fields used in listing criteria?
				if (table.ToLower().Contains("signcustomfields_lk"))
				{
					if (!sql.Contains(@" INNER JOIN dbo.SIGN "))
					{
						sql += @" INNER JOIN dbo.SIGN WITH (NOLOCK) ON dbo.SIGN_Support.ID=dbo.SIGN.SupportID AND dbo.SIGN.ArchiveInd = 0 ";
					}
					if (!sql.Contains(@" INNER JOIN dbo.SIGNCustomFields ON "))
					{
						sql += @" INNER JOIN dbo.SIGNCustomFields ON dbo.SIGN.ID=dbo.SIGNCustomFields.ID ";
					}

					var signCustomFieldsDBContext = VELVATEC.Roadsoft.Sign.PCL.OM.SignCustomFieldsApp.DBContext;
					CustomFieldsDBSet sigCF = (CustomFieldsDBSet)((DBSetInternal<SignCustomFieldsAddOn>)signCustomFieldsDBContext.SignCustomFields).CustomFieldHelper.CustomFieldsDBSet;

					// Same lookup resolution as the support block, but against sign custom fields,
					// joined through dbo.SIGNCustomFields.
					var sigCCFound = sigCF.CustomLookupFields.Keys.First(
						delegate(ICustomColumn cc)
						{
							return table.ToLower().Contains(cc.Name.ToLower());
						});

					TableAttribute sigTableAtt = sigCF.LookupInitializer(sigCCFound).Table;

					sql += " INNER JOIN " + sigTableAtt.Schema + "." + sigTableAtt.Name + " ON " +
						sigTableAtt.Schema + "." + sigTableAtt.Name + ".ID=dbo.SIGNCustomFields." + sigCCFound.Name + " ";
				}
			}
			return sql = sql + base.RetrieveRecords_BuildJoinClause();
		}

		protected override string RetrieveRecords_BuildSelectStatement()
		{
			// DISTINCT is needed because the one-to-many joins to signs, inspections or
			// maintenance repeat a support once per matching child row.
			return @"SELECT DISTINCT shp.ID, shp.UID ";
		}
		/// <summary>
		/// Runs the base temp-table setup first. It then builds each sign-specific temp table the
		/// criteria name, so the # joins in the join clause find their tables on this connection.
		/// Names with no case here are left to the base.
		/// </summary>
		protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
		{
			base.RetrieveRecords_PopulateTempTables(connection);

			foreach (var tableName in ListCriteriaTempTables())
			{
				switch (tableName.ToLower())
				{
					case "#signcond":
						PopulateTempTable_SignCond(connection);
						break;
					case "#suppcond":
						PopulateTempTable_SuppCond(connection);
						break;

					case "#sign_retroproduct_backgrd":
						// The suffix passed here must match the case in the join clause: "Backgrd"
						// produces #SIGN_RetroProduct_Backgrd.
						PopulateTempTable_SIGN_RetroProduct("Backgrd", connection);
						break;

					case "#sign_retroproduct_legend":
						PopulateTempTable_SIGN_RetroProduct("Legend", connection);
						break;
					case "#sign_retromeasurement":
						PopulateTempTable_SIGN_RetroMeasurement(connection);
						break;

					case "#sign_retrovisual":
						PopulateTempTable_SIGN_RetroVisual(connection);
						break;

					case "#sign_maint_last":
						PopulateTempTable_SIGN_Maint_Last(connection);
						break;

					case "#undefsignsizeunits":
						PopulateTempTable_UndefSignSizeUnits(connection);
						break;
					case "#undefsuplengthunits":
						PopulateTempTable_UndefSupLengthUnits(connection);
						break;

					case "#signgenerics":
						PopulateTempTable_SignGenerics(connection);
						break;

					case "#suppgenerics":
						PopulateTempTable_SupGenerics(connection);
						break;
				}

			}
		}
		/// <summary>
		/// With criteria set, the caption counts the retrieved rows. For example, 12 rows give "12
		/// Support(s) found" and 0 rows give the no-records text. Without criteria it uses
		/// RetrievedRecordsCaptionForNoCriteria, which queries the total.
		/// </summary>
		protected override void UpdateRetrievedRecordsCaption()
		{
			if (HasCriteria)
			{
				// Each row is one distinct ID and UID pair from the select, so the count reflects
				// supports, not signs.
				int count = this.RetrievedRecords.Rows.Count;
				if (count > 0)
				{
					RetrievedRecordsCaption = string.Format("{0} Support(s) found", count);
				}
				else
				{
					RetrievedRecordsCaption = "No Records for criteria found.";
				}
			}
			else
			{
				RetrievedRecordsCaption = this.RetrievedRecordsCaptionForNoCriteria;
			}
		}
		#endregion


	}
}
