/*
 * Rewrites linear referencing in the database when a framework segment is moved onto a new PR
 * number, when a whole PR is joined onto the start of another, when one PR is merged onto another
 * at an offset, and when a segment is deleted. Each method opens its own connection and
 * transaction and runs parameterized SQL batches. The batches shift MP, BMP and EMP columns and
 * reassign PR numbers across the same set of asset tables. Any exception rolls the transaction
 * back and is rethrown as RSSharedException. The split and delete paths read PRNo, BMP, EMP and ID
 * from _FWSegment, while the other two take PR numbers and distances as arguments. Only the delete
 * path then updates the map layers and ends the edit.
 */
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;
using DALRINOR.Common.Extensions;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Core
{
	public partial class MapFWEdit : RSLDCBaseForm
	{
		/// <summary>
		/// Updates the PR so that it has a new PR number with no existing PR attached.
		/// Assets located on this PR will each have their PRNo set to the new number and thier MP set to
		/// (old MP - this._Segment.BMP). Both the BMP and EMP of the segment will be set to 0.0 while the lookup alias will remain the same.
		/// </summary>
		void UpdatePRtoNewPR(int newPRNo)
		{
			// The cast requires the global connection info to be a SqlServerConnectionInfo. The
			// cast and the Open call sit outside the try block, so their failures escape without
			// being wrapped in RSSharedException.
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
			{
				conn.Open();

				// Both SQL batches below share this transaction, so the asset move and the alias
				// copy either both commit or neither does.
				using (var trans = conn.BeginTransaction())
				{
					try
					{
						// The shift equals the segment's BMP, which is also the threshold used
						// below. A row exactly at BMP therefore lands at 0. For example, with BMP
						// 2.5, a sign at 3.1 becomes 0.6 on the new PR, while a sign at 1.0 keeps
						// both its old PR and its old MP.
						decimal distance = this._FWSegment.BMP;

						// Rows before the segment's BMP match none of these filters, so they stay
						// on the old PR. GRAIL rows have two ends, each with its own PR and MP
						// columns, and each end is tested and moved on its own. A rail can
						// therefore end up with one end on the new PR and the other on the old
						// one. In PointReference, CorridorID plays the role of the PR number and
						// MeasurePoint the role of the MP.
						string sql =
							@"UPDATE dbo.FW_Intersection SET MP=MP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND MP>=@BMP;

	                     UPDATE dbo.FW_FWSegMst SET EMP=EMP-@Distance, BMP=BMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE RSUser.TTK_FWSeg_FEA SET EMP=EMP-@Distance, BMP=BMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE dbo.ROAD_Segment SET EMP=EMP-@Distance, BMP=BMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND BMP>=@BMP;
	
	                     UPDATE dbo.FILTER_ManualRoadSegments SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
                        UPDATE dbo.TCOUNT_StationROADSegs SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND Bmp>=@BMP;
	                     
                        UPDATE dbo.PROJ_Segment SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
	                     UPDATE dbo.RoutineMaintenance_Segment SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        

                        UPDATE dbo.SIGN_Support SET MP=MP-@Distance, PRNo=@NewPRNo                             WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.LMARK_LinearSegment SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.CULVERT SET MP=MP-@Distance, PRNo=@NewPRNo                                  WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.CRASH SET MP=MP-@Distance, PRNo=@NewPRNo                                    WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Bridge SET MP=MP-@Distance, PRNo=@NewPRNo                                   WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.TCOUNT_Station SET MP=MP-@Distance, PRNo=@NewPRNo                           WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.DRIVEWAY SET MP=MP-@Distance, PRNo=@NewPRNo                                 WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.PMARK_Point SET MP=MP-@Distance, PRNo=@NewPRNo                              WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Sidewalk SET Bmp=BMP-@Distance, EMP=EMP-@Distance, PRNo=@NewPRNo            WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.GRAIL SET RefEndMP = RefEndMP-@Distance, RefPRNo = @NewPRNo                 WHERE RefPRNo=@PRNo AND RefEndMP>=@BMP; 
                        UPDATE dbo.GRAIL SET DepEndMP = DepEndMP-@Distance, DepPRNo = @NewPRNo                 WHERE DepPRNo=@PRNo AND DepEndMP>=@BMP;
                        UPDATE dbo.SIGNAL_Location SET MP=MP-@Distance, PRNo=@NewPRNo                          WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]-@Distance, [CorridorID]=@NewPRNo WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@BMP;
                        ";

						// Runs the whole multi-statement batch in one call. A failure in any
						// statement rolls back the statements that ran before it.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", this._FWSegment.PRNo, "@BMP", this._FWSegment.BMP, "@Distance", distance, "@NewPRNo", newPRNo);

						// Clears any aliases already held by the new number before copying, so
						// repeated runs do not stack copies. DISTINCT collapses duplicate alias
						// rows of the old PR. The old PR's own aliases are left in place.
						sql = @"DELETE FROM dbo.ROAD_AliasPR WHERE PRNo=@NewPRNo;
                           INSERT INTO dbo.ROAD_AliasPR (PRNo, PDir, Name, Type, SDir, FullName, UserDefined)
	                        SELECT DISTINCT @NewPRNo, Pdir, Name, Type, SDir, FullName, UserDefined
	                        FROM dbo.ROAD_AliasPR alias 
	                        WHERE alias.PRNo=@PRNo; ";

						// Only @PRNo and @NewPRNo are passed because the alias batch uses no
						// measures.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", this._FWSegment.PRNo, "@NewPRNo", newPRNo);

						trans.Commit();
					}
					catch (Exception e)
					{
						trans.Rollback();
						// The original exception is kept as the inner exception, so callers can
						// still see the SQL error.
						throw new RSSharedException("An exception occurred while updating PR.", e);
					}
					finally
					{
						// Closes the connection whether the work committed or rolled back. The
						// using blocks still dispose the transaction and connection afterwards.
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Moves all assets located on the PR forwards by lengthDifference, then moves
		/// the assets of the previous PR onto this PR, removing the previous PR's
		/// intersection at lengthDifference and its lookup aliases.
		/// </summary>
		void InsertExistingSegmentToBeginningOfPR(int prno, decimal lengthDifference, int previousPR)
		{
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
			{
				conn.Open();

				using (var trans = conn.BeginTransaction())
				{
					try
					{
						// First batch: every row on prno with a measure of at least 0 is pushed
						// forward by @Distance, which opens room at the start of the PR. This must
						// run before the second batch. If it ran afterwards, the rows just moved
						// over from the previous PR would be shifted as well.
						string sql =
							@"UPDATE dbo.FW_Intersection SET MP=MP+@Distance  WHERE PRNo=@PRNo AND MP>=@BMP;

	                     UPDATE dbo.FW_FWSegMst SET EMP=EMP+@Distance, BMP=BMP+@Distance   WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE RSUser.TTK_FWSeg_FEA SET EMP=EMP+@Distance, BMP=BMP+@Distance WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE dbo.ROAD_Segment SET EMP=EMP+@Distance, BMP=BMP+@Distance  WHERE PRNo=@PRNo AND BMP>=@BMP;
	
	                     UPDATE dbo.FILTER_ManualRoadSegments SET Bmp=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
                        UPDATE dbo.TCOUNT_StationROADSegs SET Bmp=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND Bmp>=@BMP;
	                     
                        UPDATE dbo.PROJ_Segment SET Bmp=BMP+@Distance, EMP=EMP+@Distance  WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
	                     UPDATE dbo.RoutineMaintenance_Segment SET Bmp=BMP+@Distance, EMP=EMP+@Distance   WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        

                        UPDATE dbo.SIGN_Support SET MP=MP+@Distance                                            WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.LMARK_LinearSegment SET Bmp=BMP+@Distance, EMP=EMP+@Distance                WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.CULVERT SET MP=MP+@Distance                                                 WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.CRASH SET MP=MP+@Distance                                                   WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Bridge SET MP=MP+@Distance                                                  WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.TCOUNT_Station SET MP=MP+@Distance                                          WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.DRIVEWAY SET MP=MP+@Distance                                                WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.PMARK_Point SET MP=MP+@Distance                                             WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Sidewalk SET Bmp=BMP+@Distance, EMP=EMP+@Distance                           WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.GRAIL SET RefEndMP = RefEndMP+@Distance                                     WHERE RefPRNo=@PRNo AND RefEndMP>=@BMP; 
                        UPDATE dbo.GRAIL SET DepEndMP = DepEndMP+@Distance                                     WHERE DepPRNo=@PRNo AND DepEndMP>=@BMP;
                        UPDATE dbo.SIGNAL_Location SET MP=MP+@Distance                                         WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]+@Distance          WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@BMP;
                        ";

						// Passing 0 as @BMP selects every non-negative measure on prno. For
						// example, with lengthDifference 1.5, rows at 0 to 4 move to 1.5 to 5.5.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", prno, "@Distance", lengthDifference, "@BMP", 0);

						// Second batch, run with the previous PR as @PRNo. It deletes that PR's
						// intersection at @EMP, which is where prno's former MP 0 rows now sit
						// after the shift. It then relabels the previous PR's remaining rows to
						// prno without changing their measures, so they fill the gap from 0 up to
						// lengthDifference. Finally it drops the previous PR's aliases.
						sql =
							@"DELETE FROM dbo.FW_Intersection WHERE PRNo=@PRNo AND MP=@EMP;
                          
                        UPDATE dbo.FW_Intersection SET PRNo=@NewPRNo           WHERE PRNo=@PRNo AND MP>=@BMP;

	                     UPDATE dbo.FW_FWSegMst SET PRNo=@NewPRNo                 WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE RSUser.TTK_FWSeg_FEA SET PRNo=@NewPRNo            WHERE PRNo=@PRNo AND BMP>=@BMP;

	                     UPDATE dbo.ROAD_Segment SET PRNo=@NewPRNo                WHERE PRNo=@PRNo AND BMP>=@BMP;
	
	                     UPDATE dbo.FILTER_ManualRoadSegments SET PRNo=@NewPRNo   WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
                        UPDATE dbo.TCOUNT_StationROADSegs SET PRNo=@NewPRNo      WHERE PRNo=@PRNo AND Bmp>=@BMP;
	                     
                        UPDATE dbo.PROJ_Segment SET PRNo=@NewPRNo                WHERE PRNo=@PRNo AND Bmp>=@BMP;
	
	                     UPDATE dbo.RoutineMaintenance_Segment SET PRNo=@NewPRNo  WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        

                        UPDATE dbo.SIGN_Support SET PRNo=@NewPRNo                               WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.LMARK_LinearSegment SET PRNo=@NewPRNo                        WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.CULVERT SET PRNo=@NewPRNo                                    WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.CRASH SET PRNo=@NewPRNo                                      WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Bridge SET PRNo=@NewPRNo                                     WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.TCOUNT_Station SET PRNo=@NewPRNo                             WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.DRIVEWAY SET PRNo=@NewPRNo                                   WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.PMARK_Point SET PRNo=@NewPRNo                                WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE dbo.Sidewalk SET PRNo=@NewPRNo                                   WHERE PRNo=@PRNo AND Bmp>=@BMP;
                        UPDATE dbo.GRAIL SET RefPRNo = @NewPRNo                                 WHERE RefPRNo=@PRNo AND RefEndMP>=@BMP; 
                        UPDATE dbo.GRAIL SET DepPRNo = @NewPRNo                                 WHERE DepPRNo=@PRNo AND DepEndMP>=@BMP;
                        UPDATE dbo.SIGNAL_Location SET PRNo=@NewPRNo                            WHERE PRNo=@PRNo AND MP>=@BMP;
                        UPDATE [Network].[PointReference] SET [CorridorID]=@NewPRNo             WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@BMP;

                        DELETE from [ROAD_AliasPR] where prno = @PRNo
                        ";

						// lengthDifference is passed as @EMP, the end measure of the previous PR.
						// It therefore has to match the distance used to shift prno in the first
						// batch.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", previousPR, "@BMP", 0, "@NewPRNo", prno, "@EMP", lengthDifference);

						trans.Commit();
					}
					catch (Exception e)
					{
						trans.Rollback();
						throw new RSSharedException("An exception occurred while updating PR.", e);
					}
					finally
					{
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Updates one existing PR to a different existing PR.
		/// All assets located on the old PR will have thier PR No and MP set to that
		/// of the new PR and their old MPs moved forwards by fromMP.
		/// The old PR's intersection at MP 0 and its lookup aliases are removed.
		/// </summary>
		void UpdateExistingPRtoExistingPR(int oldPRNo, int newPRNo, decimal fromMP)
		{
			// Uses the same connection and transaction pattern as the other methods. All
			// statements go out as a single batch, so a failure leaves both PRs unchanged.
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
			{
				conn.Open();

				using (var trans = conn.BeginTransaction())
				{
					try
					{
						// fromMP is where the old PR's MP 0 lands on the new PR. For example, with
						// fromMP 3.2, a culvert at 1.0 on the old PR becomes 4.2 on the new PR.
						decimal distance = fromMP;

						// The intersection at MP 0 has to be deleted before the updates. Once
						// moved it would sit at fromMP on the new PR and no longer match
						// PRNo=@PRNo. Unlike the split path, these updates have no measure filter,
						// so every row of the old PR moves. The new PR's existing rows and aliases
						// are not touched.
						string sql = @"DELETE FROM dbo.FW_Intersection WHERE PRNo=@PRNo AND MP=0; 
                        UPDATE dbo.FW_Intersection SET MP=MP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;

	                     UPDATE dbo.FW_FWSegMst SET EMP=EMP+@Distance, BMP=BMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;

	                     UPDATE RSUser.TTK_FWSeg_FEA SET EMP=EMP+@Distance, BMP=BMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;

	                     UPDATE dbo.ROAD_Segment SET EMP=EMP+@Distance, BMP=BMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
	
	                     UPDATE dbo.FILTER_ManualRoadSegments SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
	
                        UPDATE dbo.TCOUNT_StationROADSegs SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
	                     
                        UPDATE dbo.PROJ_Segment SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
	
	                     UPDATE dbo.RoutineMaintenance_Segment SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
                        

                        UPDATE dbo.SIGN_Support SET MP=MP+@Distance, PRNo=@NewPRNo                             WHERE PRNo=@PRNo;
                        UPDATE dbo.LMARK_LinearSegment SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo WHERE PRNo=@PRNo;
                        UPDATE dbo.CULVERT SET MP=MP+@Distance, PRNo=@NewPRNo                                  WHERE PRNo=@PRNo;
                        UPDATE dbo.CRASH SET MP=MP+@Distance, PRNo=@NewPRNo                                    WHERE PRNo=@PRNo;
                        UPDATE dbo.Bridge SET MP=MP+@Distance, PRNo=@NewPRNo                                   WHERE PRNo=@PRNo;
                        UPDATE dbo.TCOUNT_Station SET MP=MP+@Distance, PRNo=@NewPRNo                           WHERE PRNo=@PRNo;
                        UPDATE dbo.DRIVEWAY SET MP=MP+@Distance, PRNo=@NewPRNo                                 WHERE PRNo=@PRNo;
                        UPDATE dbo.PMARK_Point SET MP=MP+@Distance, PRNo=@NewPRNo                              WHERE PRNo=@PRNo;
                        UPDATE dbo.Sidewalk SET Bmp=BMP+@Distance, EMP=EMP+@Distance, PRNo=@NewPRNo            WHERE PRNo=@PRNo;
                        UPDATE dbo.GRAIL SET RefEndMP = RefEndMP+@Distance, RefPRNo = @NewPRNo                 WHERE RefPRNo=@PRNo;
                        UPDATE dbo.GRAIL SET DepEndMP = DepEndMP+@Distance, DepPRNo = @NewPRNo                 WHERE DepPRNo=@PRNo;
                        UPDATE dbo.SIGNAL_Location SET MP=MP+@Distance, PRNo=@NewPRNo                          WHERE PRNo=@PRNo;
                        UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]+@Distance, [CorridorID]=@NewPRNo WHERE [CorridorID]=@PRNo;

                        DELETE from [ROAD_AliasPR] where prno = @PRNo
                        ";

						// @PRNo is the old PR, and @NewPRNo is the PR that receives its rows.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", oldPRNo, "@Distance", distance, "@NewPRNo", newPRNo);

						trans.Commit();
					}
					catch (Exception e)
					{
						trans.Rollback();
						throw new RSSharedException("An exception occurred while updating PR.", e);
					}
					finally
					{
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Deletes the current framework segment, closes the gap it leaves in the asset measures,
		/// and removes its feature from the map. Database work happens in one transaction, and map
		/// changes happen only after that commits.
		/// </summary>
		private void DeleteFrameworkSegment()
		{
			// Stays false unless Commit returns. It gates the layer updates further down.
			bool success = false;

			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
			{
				conn.Open();

				using (var trans = conn.BeginTransaction())
				{
					try
					{
						// The stored procedure runs inside the same transaction, so a later
						// failure also rolls back the segment deletion.
						DALUtils.Procs.ExecuteNonQuery(trans, "FW_Delete_FW_Segment", "@FWSegID", this._FWSegment.ID);

						// The gap closed is the segment's length. For example, with BMP 1.0 and
						// EMP 1.8, the distance is 0.8, so a sign at 2.5 moves to 1.7, while a
						// sign at 1.4 is untouched by this batch.
						decimal distance = this._FWSegment.EMP - this._FWSegment.BMP;

						// Only rows at or beyond the segment's EMP on the same PR are pulled back.
						// This batch covers only the tables listed here. FW_Intersection,
						// FW_FWSegMst, TTK_FWSeg_FEA, ROAD_Segment, FILTER_ManualRoadSegments,
						// PROJ_Segment and RoutineMaintenance_Segment, which the other methods
						// shift, are not shifted here.
						string sql =
							@"UPDATE dbo.SIGN_Support SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP; 
                                 UPDATE dbo.TCOUNT_Station SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.TCOUNT_StationROADSegs SET Bmp=BMP-@Distance, EMP=EMP-@Distance WHERE PRNo=@PRNo AND Bmp>=@MP;
                                 UPDATE dbo.LMARK_LinearSegment SET Bmp=BMP-@Distance, EMP=EMP-@Distance WHERE PRNo=@PRNo AND Bmp>=@MP;
                                 UPDATE dbo.CULVERT SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP; 
                                 UPDATE dbo.CRASH SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.Bridge SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.DRIVEWAY SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.PMARK_Point SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.Sidewalk SET Bmp=BMP-@Distance, EMP=EMP-@Distance WHERE PRNo=@PRNo AND Bmp>=@MP;
                                 UPDATE dbo.GRAIL SET RefEndMP=RefEndMP-@Distance WHERE RefPRNo=@PRNo AND RefEndMP>=@MP; 
                                 UPDATE dbo.GRAIL SET DepEndMP=DepEndMP-@Distance WHERE DepPRNo=@PRNo AND DepEndMP>=@MP;
                                 UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]-@Distance WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@MP;
                                 UPDATE dbo.SIGNAL_Location SET MP=MP-@Distance WHERE PRNo=@PRNo AND MP>=@MP;";

						// @MP is the segment's EMP, so the threshold is the end of the deleted
						// span rather than its start.
						DALUtils.Inline.ExecuteNonQuery(trans, sql, "@PRNo", this._FWSegment.PRNo, "@MP", this._FWSegment.EMP, "@Distance", distance);

						// Receives the same transaction as the steps above, and runs after the
						// measure shift and before the commit.
						DeleteAssets(trans);

						trans.Commit();
						// Set only after a successful commit. Because the catch rethrows, nothing
						// after the using blocks runs on failure.
						success = true;
					}
					catch (Exception e)
					{
						success = false;
						trans.Rollback();
						throw new RSSharedException("An exception occurred while deleting segment.", e);
					}
					finally
					{
						conn.Close();
					}
				}
			}

			// The map layers are changed only when the database commit succeeded, so the map never
			// drops a feature whose rows were rolled back.
			if (success)
			{
				// remove the feature from the layer in LorlaRel
				((DRAROVEL_LayerVector)this._FWSegLayer.DRAROVELLayer).Delete(this._FWSegment.UID);
				this._FWSegLayer.DRAROVELLayer.SaveAll();

				// The road layer is looked up by name in the current view's layer collection. Its
				// pending changes are then saved alongside the segment layer's.
				var roadLayer = this._ViewManager.CurrentView.MapLayers[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road)];

				roadLayer.DRAROVELLayer.SaveAll();

				// set edits occured
				this._EditsOccured = true;
			}

			// Redraws the visible area so the removed feature disappears. This is reached only
			// when no exception was thrown.
			this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);

			// Closes the edit session as the last step, after the database and map changes are
			// complete.
			EndEdit();
		}
	}
}
