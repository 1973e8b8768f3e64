/*
 * Holds the sidewalk data-access layer: a static slot for the active SidewalkOMDAL, a query that
 * turns a user's map road selection into a contiguous run of framework segments, and the DAL types
 * behind them. GetFWSegsForRoadSelection runs its whole batch against OMDAL.ConnectionProvider, so
 * OMDAL must be assigned first. SidewalkOMDAL is the abstract base for a concrete data context; it
 * wires work orders to WorkOrderMobileDAL and forwards inspections to App.OM, while
 * WorkOrderMobileDAL reads work orders straight from App.OM.WorkOrderDBSet.
 */
using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using System.Data;
using DALRINOR.Entity.View.Core;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using System.Data.Common;
using DALRINOR.Entity;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public static class DAL
    {
        /// <summary>
        /// Starts null and must be assigned before GetFWSegsForRoadSelection, which dereferences
        /// it.
        /// </summary>
        private static SidewalkOMDAL _OMDAL;
        public static SidewalkOMDAL OMDAL
        {
            get { return DAL._OMDAL; }
            set { DAL._OMDAL = value; }
        }
        public static DataTable GetFWSegsForRoadSelection(string session)
        {
            #region SQL

            // The batch maps selected RptSeg features back to distinct framework segments, keeps
            // each PRNo's lowest BMP and highest EMP, reads back the point IDs and intersection
            // types at those milepoints, and moves any end whose type is not 1 or 9 to the nearest
            // type 1 or 9 point beyond it. Example: on PRNo 5 with segments 1.0 to 1.5 and 1.5 to
            // 2.2, the span is 1.0 to 2.2; if the point at 2.2 is type 3 and type 1 points sit at
            // 2.5 and 3.0, EMP becomes 2.5 and every segment from BMP 1.0 to EMP 2.5 is returned.
            string cmd =
            @"BEGIN TRANSACTION
               CREATE TABLE #tmpSelectedFWsegs ( 
	               [PRNo] [int] NOT NULL , [FWSegID] [int] NOT NULL ,  
	               [BPT] varchar(40) NULL,  
	               [EPT] varchar(40) NULL,  
	               [BMP] [decimal](6, 3) NULL, [EMP] [decimal](6, 3) NULL)

               CREATE TABLE #tmpSidewalkSegs ( 
	               [PRNo] [int] NOT NULL , [BPT] varchar(40) NULL,  
	               [EPT] varchar(40) NULL,  
	               [BMP] [decimal](6, 3) NULL, [EMP] [decimal](6, 3) NULL, [bptType] [int] NULL,  
	               [eptType] [int] NULL, [bptOffset] [decimal](6, 3) NULL)

               CREATE TABLE #tmpNewPoint (
	               [PRNo] [int] NOT NULL , [PtID] varchar(40) NULL,
	               [MP] [decimal](6, 3) NULL, [ptType] [int] NULL)

               DECLARE @layerID int;
               SET @layerID=dbo.MapLayerID('RptSeg');

               INSERT INTO #tmpSelectedFWsegs ( FWSegID, PRNo, BPT, EPT, BMP, EMP ) 
               SELECT Distinct fw.ID, fw.PRNo, fw.BPT, fw.EPT, fw.BMP, fw.EMP
               FROM dbo.FW_FWSegMst fw INNER JOIN dbo.ROAD_Segment seg ON fw.ID=seg.FWSegID
	               INNER JOIN RSUser.TTK_RptSeg_FEA shp ON seg.ID=shp.ID
	               INNER JOIN dbo.MapSelection sel ON shp.UID=sel.UID
               WHERE sel.UserSessionID=@SessionID AND sel.LayerID=@layerID

               -- Populate a table using the #tmpSelectedFWsegs table. Grab the lowest bmp and greatest emp for each prno.
               INSERT INTO #tmpSidewalkSegs ( PRNo, bmp, emp )
               SELECT #tmpSelectedFWsegs.PRNo, Min(#tmpSelectedFWsegs.bmp) AS MinOfbmp, Max(#tmpSelectedFWsegs.emp) AS MaxOfemp
               FROM #tmpSelectedFWsegs GROUP BY #tmpSelectedFWsegs.PRNo

               -- Join the bmp back to get the bpt for the lowest milepoint
               UPDATE gs SET gs.bpt=fw.bpt
               FROM #tmpSidewalkSegs gs INNER JOIN #tmpSelectedFWsegs fw ON gs.bmp=fw.bmp AND gs.PRNo=fw.PRNo

               -- Join the emp back to get the ept for the highest milepoint
               UPDATE gs SET gs.ept=fw.ept
               FROM #tmpSidewalkSegs gs INNER JOIN #tmpSelectedFWsegs fw ON gs.emp=fw.emp AND gs.PRNo=fw.PRNo

               -- Get the intersection types for these ptids (we only want valid transportation points (1 or 9)
               UPDATE gs SET gs.bptType=ints.ptType
               FROM #tmpSidewalkSegs gs INNER JOIN dbo.FW_Intersection ints ON gs.bpt=ints.PtID

               UPDATE gs SET gs.eptType=ints.ptType
               FROM #tmpSidewalkSegs gs INNER JOIN dbo.FW_Intersection ints ON gs.ept=ints.PtID

               /* First check to see if any of the endpoints are not valid transportation points,
                * and if there is, grab the closest ptid that has a milepoint greater than the invalid ept,
                * but is a valid transportation point */
               INSERT INTO #tmpNewPoint ( mp, PRNo )  
               SELECT Min(fw.MP) AS newemp, gs.PRNo  
               FROM #tmpSidewalkSegs gs INNER JOIN dbo.FW_INTERSECTION fw ON gs.PRNo=fw.PRNo  
               WHERE ((fw.ptType=1) Or (fw.ptType=9)) AND (fw.MP > gs.Emp) AND (gs.eptType <> 1) AND (gs.eptType <> 9)  
               GROUP BY gs.PRNo 

               IF EXISTS(SELECT 1 FROM #tmpNewPoint)
               BEGIN
	               UPDATE np SET np.ptid=fw.PtID, np.ptType=fw.ptType 
	               FROM #tmpNewPoint np INNER JOIN dbo.FW_INTERSECTION fw ON (np.mp=fw.MP) AND (np.PRNo=fw.PRNo);
	
	               -- Replace all invalid ept with new, valid ones
	               UPDATE gs SET gs.ept=np.ptid, gs.eptType=np.pttype, gs.emp=np.mp  
	               FROM #tmpSidewalkSegs gs INNER JOIN #tmpNewPoint np ON gs.PRNo=np.PRNo  
	               WHERE gs.eptType <> 1 AND gs.eptType <> 9;

	               TRUNCATE TABLE #tmpNewPoint;
               END

               /* Next check to see if any of the beginning points are not valid transportation points, and if there is, grab the closest
                * ptid that has a milepoint less than the invalid bpt, but is a valid transportation point */
               INSERT INTO #tmpNewPoint ( mp, PRNo )  
               SELECT Max(fw.MP) AS newbmp, gs.PRNo  
               FROM #tmpSidewalkSegs gs INNER JOIN dbo.FW_INTERSECTION fw ON gs.PRNo=fw.PRNo  
               WHERE ((fw.ptType=1) Or (fw.ptType=9)) AND (fw.MP < gs.Bmp) AND (gs.bptType <> 1) AND (gs.bptType <> 9)  
               GROUP BY gs.PRNo 

               IF EXISTS(SELECT 1 FROM #tmpNewPoint)
               BEGIN
	               UPDATE np SET np.ptid=fw.PtID, np.ptType=fw.ptType 
	               FROM #tmpNewPoint np INNER JOIN dbo.FW_INTERSECTION fw ON (np.mp=fw.MP) AND (np.PRNo=fw.PRNo);
	
	               -- Replace all invalid bpt with new, valid ones
	               UPDATE gs SET gs.bpt=np.ptid, gs.bptType=np.pttype, gs.bmp=np.mp  
	               FROM #tmpSidewalkSegs gs INNER JOIN #tmpNewPoint np ON gs.PRNo=np.PRNo  
	               WHERE gs.bptType <> 1 AND gs.bptType <> 9;
               END

               TRUNCATE TABLE #tmpSelectedFWsegs;

               /* Need to populate the tmpSelectedFWSegs to all FWSegs that are selected and any FWSegs that needed to be added
                * because the selected ones did not end at an Intersection or PR end. */
               INSERT INTO #tmpSelectedFWsegs ( FWSegID, PRNo, BPT, EPT, BMP, EMP )  
               SELECT fw.ID, fw.PRNo, fw.BPT, fw.EPT, fw.BMP, fw.EMP  
               FROM #tmpSidewalkSegs gs INNER JOIN dbo.FW_FWSegMst fw ON gs.PRNo=fw.PRNo  
               WHERE (fw.BMP >= gs.BMP) AND (fw.EMP <= gs.EMP) 

               SELECT FWSegID, BPT, EPT, BMP, EMP, PRNo FROM #tmpSelectedFWsegs ORDER BY PRNo, BMP

               DROP TABLE #tmpSelectedFWsegs
               DROP TABLE #tmpSidewalkSegs
               DROP TABLE #tmpNewPoint

               COMMIT";
            #endregion SQL
            
            // In the batch, the truncate between the end and begin steps matters: the begin-step
            // update joins #tmpNewPoint on PRNo alone, so leftover end rows for the same PRNo
            // could feed their milepoint into BMP. An end with no matching intersection row has a
            // NULL type, which fails the <> tests and stays unchanged, as does an end with no
            // valid point beyond it. All temp tables are dropped inside the transaction before
            // COMMIT.
            return DALUtils.Inline.GetDataTable(OMDAL.ConnectionProvider, true, cmd, "@SessionID", session);
        }
        public abstract class SidewalkOMDAL : DBContext, ISidewalkOMDAL
        {
            #region Implementation of SidewalkOMDAL

            /// <summary>
            /// Builds a WorkOrderMobileDAL regardless of isMobile, which only sets the IsMobile
            /// flag.
            /// </summary>
            protected SidewalkOMDAL(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, bool isMobile = false)
                : base(connectionProvider, languageService)
            {
                this.WorkOrder = new WorkOrderMobileDAL();
                this.IsMobile = isMobile;
            }

            public IAssetActivityDAL<WorkOrder> WorkOrder { get; }

            public abstract ISidewalkListItemDAL SidewalkListItem { get; }

            /// <summary>
            /// Not held by this object: every read forwards to App.OM, so it needs App.Application
            /// set.
            /// </summary>
            public IAssetActivityDAL<Inspection> InspectionDAL
            {
                get { return App.OM.InspectionDAL; }
            }

            public abstract Guid Session { get; }
            public bool IsMobile { get; }

            #endregion
        }
        public class WorkOrderMobileDAL : IAssetActivityDAL<WorkOrder>
        {
            /// <summary>
            /// Materializes the work orders that have at least one item whose SidewalkID equals
            /// assetID; a work order appears once no matter how many of its items refer to that
            /// sidewalk.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<WorkOrder> LoadActivities(int assetID)
            {
                return new System.Collections.ObjectModel.ObservableCollection<WorkOrder>(
                    new System.Collections.ObjectModel.ObservableCollection<WorkOrder>(App.OM.WorkOrderDBSet.Where(ins => ins.WoItems.Any(wo => wo.SidewalkID == assetID)).ToList()));
            }

            /// <summary>
            /// subAssetID is ignored; the result is the same as the single-argument overload.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<WorkOrder> LoadActivities(int assetID, int subAssetID)
            {
                return this.LoadActivities(assetID);
            }
        }

        public interface ISidewalkOMDAL : IDAL
        {
            ISidewalkListItemDAL SidewalkListItem { get; }
            IAssetActivityDAL<WorkOrder> WorkOrder { get; }
            Guid Session { get; }
            bool IsMobile { get; }
        }
    }
}
