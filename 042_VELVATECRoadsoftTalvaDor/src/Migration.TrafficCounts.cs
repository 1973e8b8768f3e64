using DALRINOR.Common.WinForms;
using System;
using System.Data.SqlClient;
using System.Linq;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.TalvaDor
{
	partial class Migration
	{
		#region Traffic Counts Setup

		private void MigrateTrafficCounts_ManuallyReferenced()
		{
			string message = "Manually Referenced Traffic Counts";
			_StatusForm.SetSubStatus(message);

			try
			{
				DropTempTable($"#OldFW_TCOUNT_Station");

				String sSql = "CREATE TABLE #OldFW_TCOUNT_Station (ID Int, PRNo Int, PtID varchar(40), RefMiles Numeric(6,3), MP Numeric(6,3), RoadEmp Numeric(6,3), RoadBmp Numeric(6,3), bChanged bit, nPR Int, nPtID varchar(40), bRev bit, oldMP decimal(6,3))";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);


				//we need to preprocess the migration mapping prior to running queries to accommodate for reversed routes which then could reside on a different route instead of just 
				//flipping the mile point like we typically do
				sSql = "INSERT INTO #OldFW_TCOUNT_Station (ID, PRNo, PtID, RefMiles, MP, bRev) SELECT ID, PRNo, PtID, RefMiles, MP, 0 FROM dbo.TCOUNT_Station WHERE GPSLocation=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				// Stations on a route that moved to a different route get the new route number and
				// point. A RefMiles of 0 or more is measured from the beginning point, so it maps
				// through oBPT to nBPT; a negative RefMiles is measured from the end point and
				// maps through oEPT to nEPT.
				sSql = "UPDATE oldTC SET oldTC.nPR=migr.nPR, oldTC.PtID=migr.nBPT FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.oPR AND oldTC.PtID=migr.oBPT WHERE oldTC.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				sSql = "UPDATE oldTC SET oldTC.nPR=migr.nPR, oldTC.PtID=migr.nEPT FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.oPR AND oldTC.PtID=migr.oEPT WHERE oldTC.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				sSql = "UPDATE oldTC SET oldTC.nPR=migr.nPR, oldTC.PtID=migr.nBPT FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.oPR AND oldTC.PtID=migr.oBPT WHERE oldTC.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				sSql = "UPDATE oldTC SET oldTC.nPR=migr.nPR, oldTC.PtID=migr.nEPT FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.oPR AND oldTC.PtID=migr.oEPT WHERE oldTC.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				// PRNo is only overwritten after all four remap passes, because those passes join
				// on the old route number.
				sSql = "UPDATE #OldFW_TCOUNT_Station SET PRNo=[nPR] WHERE [nPR] IS NOT NULL";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//update positive refmiles and multiply by -1 where the route was reversed
				sSql = "UPDATE oldTC SET oldTC.RefMiles=0-oldTC.RefMiles, bRev=1 FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.nPR AND oldTC.PtID=migr.oEPT WHERE oldTC.RefMiles>0 AND migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//update negative refmiles and multiply by -1 where the route was reversed
				sSql = "UPDATE oldTC SET oldTC.RefMiles=ABS(oldTC.RefMiles) FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr on oldTC.PRNo=migr.nPR AND oldTC.PtID=migr.oBPT WHERE oldTC.RefMiles<0 AND migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//Recalculate oldTC.MPs for oldTC.refmiles>=0 to represent the same distance from the Beginning offset on the new Route
				sSql = "UPDATE oldTC SET oldTC.MP = NBMP + [refmiles] FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr ON (oldTC.PtID = migr.nBPT) AND (oldTC.PRNo = migr.nPR) WHERE oldTC.RefMiles >= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//Recalculate oldTC.MPs for oldTC.refmiles<=0 to represent the same distance from the End offset on the new Route
				sSql = "UPDATE oldTC SET oldTC.MP=NEMP + [refmiles] FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_Migr migr ON (oldTC.PtID=migr.nEPT) AND (oldTC.PRNo=migr.nPR) AND (migr.nPR <> 0)WHERE oldTC.RefMiles <= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//fix any mileposts that are greater than the MaxMP or less than MinMP
				sSql = "UPDATE oldTC SET oldTC.oldMP=oldTC.MP, oldTC.refmiles=mm.MaxMP - Int.MP, oldTC.MP=mm.MaxMP, bChanged=1 FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_FWMinMaxMP mm ON (oldTC.PRno=mm.PRNo) INNER JOIN #NewFW_FW_Intersection Int ON oldTC.PtID=Int.PtID AND oldTC.PRNo=Int.PRNo WHERE oldTC.MP > mm.MaxMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				sSql = "UPDATE oldTC SET oldTC.oldMP=oldTC.MP, oldTC.refmiles=mm.MinMP - Int.MP, oldTC.MP=mm.MinMP, bChanged=1 FROM #OldFW_TCOUNT_Station oldTC INNER JOIN #NewFW_FWMinMaxMP mm ON (oldTC.PRNo=mm.PRNo) INNER JOIN #NewFW_FW_Intersection Int ON oldTC.PtID=Int.PtID AND oldTC.PRNo=Int.PRNo WHERE oldTC.MP < mm.MinMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//update main table with temp table new values
				sSql = "UPDATE tc SET tc.PRNo=oldTC.PRNo, tc.MP=oldTC.MP, tc.RefMiles=oldTC.RefMiles FROM dbo.TCOUNT_Station tc INNER JOIN #OldFW_TCOUNT_Station oldTC ON tc.ID=oldTC.ID";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				// bChanged is NULL, not 0, for rows that were never clamped, so this delete does
				// not remove them. The count below filters on bChanged = 1 for that reason.
				sSql = "DELETE FROM #OldFW_TCOUNT_Station WHERE bChanged=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				sSql = "SELECT count(ID) FROM #OldFW_TCOUNT_Station WHERE bChanged = 1";

				object oCount = DAL.Inline.GetScalar(_Transaction, sSql);

				// A null scalar is treated as zero changed stations.
				if(Convert.ToInt32((oCount == null) ? 0 : oCount) > 0)
				{
					// The log table is created only once per run. It is recorded in
					// _UnmigratedTableList so a later call does not try to create it again.
					if(!_UnmigratedTableList.Contains("dbo.MIGR_ChangedTrafficCounts"))
					{
						_UnmigratedTableList.Add("dbo.MIGR_ChangedTrafficCounts");
						// WHERE ID=-1 copies the column shape with no rows, which gives an empty
						// table typed like ID and oldMP.
						sSql = "SELECT ID, oldMP INTO dbo.MIGR_ChangedTrafficCounts FROM #OldFW_TCOUNT_Station WHERE ID=-1";
						DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
					}
					sSql = "INSERT INTO dbo.MIGR_ChangedTrafficCounts SELECT ID, oldMP FROM #OldFW_TCOUNT_Station WHERE bChanged = 1";
					DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				}
			}
			catch(Exception eException)
			{
				throw new Core.CoreException($"An exception was thrown {message}.", eException);
			}
		}

		private void MigrateTrafficCounts_GPSLocated()
		{
			string message = "GPS Located Traffic Counts";
			_StatusForm.SetSubStatus(message);

			try
			{
				// This reuses the temp table created by the manually referenced pass, so that pass
				// must run first.
				String sSql = "TRUNCATE TABLE #OldFW_TCOUNT_Station;\r\n"
							+ "INSERT INTO #OldFW_TCOUNT_Station (ID, PRNo, PtID, RefMiles, MP) \r\n"
							+ "SELECT ID, PRNo, PtID, RefMiles, MP \r\n"
							+ "FROM dbo.TCOUNT_Station WHERE GPSLocation=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				// GPS stations inside an old route segment keep their distance from the old segment's
				// beginning milepost on the new segment. Reversed segments measure it back from the new end milepost.
				sSql = "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NBMP + (c.MP - migr.oBMP) \r\n"
					 + "FROM #OldFW_TCOUNT_Station c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR \r\n"
					 + "WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				sSql = "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NEMP - (c.MP - migr.oBMP) \r\n"
					 + "FROM #OldFW_TCOUNT_Station c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR \r\n"
					 + "WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				// Stations already on a new-framework route inside its mileposts keep that route.
				// This runs only where no remap was found.
				sSql = "UPDATE s SET s.nPR=migr.nPR\r\n"
					 + "FROM #OldFW_TCOUNT_Station s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR \r\n"
					 + "WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND (s.nPR Is Null OR s.nPR=0)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//now copy the manual nPRs in to the generic nPR as these are the final main table nPR that will be updated below
				sSql = "UPDATE #OldFW_TCOUNT_Station SET PRNo = nPR WHERE nPR>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
				// Stations matched by no segment are set to route 0.
				sSql = "UPDATE #OldFW_TCOUNT_Station SET PRNo = 0 WHERE (nPR Is Null OR nPR=0)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

				//update main table with temp table new values
				sSql = "UPDATE c SET c.PRNo = oldC.PRNo, c.PtID = oldC.PtID, c.MP = oldC.MP, c.RefMiles = oldC.RefMiles \r\n"
					 + "FROM dbo.TCOUNT_Station c INNER JOIN #OldFW_TCOUNT_Station oldC ON c.ID = oldC.ID";
				DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
			}
			catch(Exception eException)
			{
				throw new Core.CoreException($"An exception was thrown {message}.", eException);
			}
		}

		#endregion
	}
}
