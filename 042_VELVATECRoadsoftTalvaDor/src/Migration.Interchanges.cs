/*
 * Maps each old interchange element row onto segments of the new road network, entirely through
 * SQL temp tables on the shared _Transaction, so every statement must run on that same connection
 * and in the order written. A first pass handles elements whose Bmp falls in a non-reversed
 * #NewFW_Migr range: ends are carried over by matching old point IDs (Bpt/Ept) or by linear
 * interpolation between OBMP–OEMP and NBMP–NEMP, then snapped, split or dropped. A second pass
 * reloads the remaining elements and repeats the work for reversed ranges, where interpolation
 * runs from the far end. Results accumulate in #NewFW_Elements as (OldFWSegID, NewFWSegID, ICN)
 * rows, and _LayerHasData records whether there was any interchange data at all.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Data.Common;
using static DALRINOR.Common.Extensions.PCL.ObjectExtensions;
//using DALRINOR.Common.DB.DBExceptions;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
//using LorlaRel.Schema.ESRI;
using VELVATEC.Common.DB;
using DALRINOR.Common;
//using DALRINOR.Entity.Storage.TSQL.TSQLEntityStorage;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.ExceptionHandling.WinForms;
//using DALRINOR.Common.DB.DBExceptions.CHGUIDHelper;
//using DALRINOR.Common.Utilities.Syringe;
//using DALRINOR.Common.Utilities;
//using DALRINOR.Common.Utilities.Syringe.AttributeSyringes;
using DALRINOR.WinForms.Controls;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Common.DB.CommonDBControls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.WinForms.ToolBar;
//using VELVATEC.Roadsoft.BLL.Connection;
//using VELVATEC.Roadsoft.BLL.Events;
//using VELVATEC.Roadsoft.BLL.GPSDevice;
//using VELVATEC.Roadsoft.BLL.GPSMapImporting;
//using VELVATEC.Roadsoft.BLL.GPSMapLoading;
//using VELVATEC.Roadsoft.BLL.GPSMapMarkupLoading;
//using VELVATEC.Roadsoft.BLL.GPSMapSearchLoading;
//using VELVATEC.Roadsoft.BLL.LocatorSearching;
//using VELVATEC.Roadsoft.BLL.Miscellaneous;
//using VELVATEC.Roadsoft.BLL.RoadIntegrityCheck;
//using VELVATEC.Roadsoft.BLL.RoadParts;
//using VELVATEC.Roadsoft.BLL.RoadSegments;
//using VELVATEC.Roadsoft.BLL.RoadUpload;
//using VELVATEC.Roadsoft.BLL.ShapeFileExporting;
//using VELVATEC.Roadsoft.BLL.Statistics.AadtPavementCondition;
//using VELVATEC.Roadsoft.BLL.Statistics.ControlSection;
//using VELVATEC.Roadsoft.BLL.StructureInspectorPathFinding;
//using VELVATEC.Roadsoft.BLL.TelnetServer;
//using VELVATEC.Roadsoft.BLL.ZoomTo;
//using VELVATEC.Roadsoft.Core.Constants;
using VELVATEC.Roadsoft.Core;
//using VELVATEC.Roadsoft.Core.ConnectionProperties;
//using VELVATEC.Roadsoft.Core.Database;
//using VELVATEC.Roadsoft.Core.EntityClasses;
//using VELVATEC.Roadsoft.Core.FormProperties;
//using VELVATEC.Roadsoft.Core.GIS;
//using VELVATEC.Roadsoft.Core.LayerComposite;
//using VELVATEC.Roadsoft.Core.LocatorSearch;
//using VELVATEC.Roadsoft.Road.OM.Core;
//using VELVATEC.Roadsoft.Road.OM.Core.DataObject;
//using VELVATEC.Roadsoft.Road.OM.Core.DataObject.Parts;
//using VELVATEC.Roadsoft.Road.OM.Core.Domain;
//using VELVATEC.Roadsoft.Road.OM.Core.Domain.List;
//using VELVATEC.Roadsoft.Road.OM.Core.Domain.Repository;
//using VELVATEC.Roadsoft.Road.OM.Core.RelationshipAttributes;
//using LorlaRel.Renderer;
//using VELVATEC.Roadsoft.Shared.Forms.AbrForm;
using LorlaRel.RENNORIX;
//using VELVATEC.Roadsoft.Shared.Forms.CreateQueryForm;
//using VELVATEC.Roadsoft.Shared.Forms.ErrorLogDataForm;
//using VELVATEC.Roadsoft.Shared.Forms.FieldSelectorForm;
//using VELVATEC.Roadsoft.Shared.Forms.FromToForm;
//using VELVATEC.Roadsoft.Shared.Forms.GPSMapLoadingForm;
//using VELVATEC.Roadsoft.Shared.Forms.IntersectionProject;
//using VELVATEC.Roadsoft.Shared.Forms.LocatorSearchForm;
//using VELVATEC.Roadsoft.Shared.Forms.Miscellaneous;
//using VELVATEC.Roadsoft.Shared.Forms.RoadIntegrityForm;
//using VELVATEC.Roadsoft.Shared.Forms.RoadsEntity;
//using VELVATEC.Roadsoft.Shared.Forms.RoadsEntity.FilterGridView;
//using VELVATEC.Roadsoft.Shared.Forms.RoadsProjects;
//using VELVATEC.Roadsoft.Shared.Forms.RoadUploadForm;
//using VELVATEC.Roadsoft.Shared.Forms.RoadViewer;
//using VELVATEC.Roadsoft.Shared.Forms.Selectors.ControlSectionSelector;
//using VELVATEC.Roadsoft.Shared.Forms.Selectors.RoadSelector;
//using VELVATEC.Roadsoft.Shared.Forms.SequenceFromToForm;
//using VELVATEC.Roadsoft.Shared.Forms.ShapeFileExportingForm;
//using VELVATEC.Roadsoft.Shared.Forms.Statistics.AadtPavmentForm;
//using VELVATEC.Roadsoft.Shared.Forms.Statistics.ControlSectionReport;
//using VELVATEC.Roadsoft.Shared.Forms.TelnetServerForm;
//using VELVATEC.Roadsoft.Shared.Forms.ZoomToForm;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        /// <summary>
        /// Resolved rows are written to #NewFW_Elements, and each resolved row is deleted from both
        /// #OldFW_Elements and #NewFW_MappedElements, so later statements see only the rows still
        /// unresolved.
        /// </summary>
        private void MigrateInterchanges()
        {
            // Goes into the status form and into the wrapped exception message, so a failure names
            // the migration step.
            string step = "Migrating Interchanges";
            // Only set around temp table creation and cleared afterwards, so any later SQL failure
            // reports an empty detail.
            string stepPart = string.Empty; //for more detail in error messages, fragment of step, perhaps text of sql;
            //if changes here check order
            //if no interchanges there are no modified ones, use PRNo and BMP/EMP from interchanges
            try
            {
                // The flag is reset to false before any early return, so a missing or empty
                // Interchanges table leaves the layer marked as having no data, and a leftover
                // true from an earlier run is overwritten.
                if (!_LayerHasData.ContainsKey(RoadsoftModuleType.Interchange))
                {
                    _LayerHasData.Add(RoadsoftModuleType.Interchange, false);
                }
                else
                {
                    _LayerHasData[RoadsoftModuleType.Interchange] = false;
                }
                //first check to see if the Interchanges table exists, if it doesn't there is no need to migrate.
                if (!VELVATEC.Common.DB.CommonDBUtils.TableExists(_Transaction, "Interchanges"))
                    return;
                //check to see if the Interchanges table has rows, if it doesn't there is no need to migrate.
                if (!CommonDBUtils.TableHasRows("dbo.Interchanges", _Transaction))
                    return;
                // Set only after both the table existence and row checks pass.
                _LayerHasData[RoadsoftModuleType.Interchange] = true;
                _StatusForm.SetStatus(step);
                //
                // Just to be specific here, what we want to do is this:
                //
                // 1. If an interchange becomes reversed as part of this migration, we go
                //   with the set of road elements following that.
                // 2. If an interchange is entirely within a gap or ma ncipality, we 
                //   snap its position to the endpoints of the set of road elements on
                //   that county road that are contiguous.
                // 3. If an interchange cannot be located on the road elements above, skip it.
                //
                stepPart = "Creating temp tables";
                // The SQL below reads and writes #OldFW_Elements, #NewFW_Migr,
                // #NewFW_MappedElements, #NewFW_Elements and #NewFW_FW_FWSegMst, so they must
                // exist on this transaction's connection before any statement runs.
                MigrateInterchanges_CreateTempTables();
                stepPart = string.Empty;
                string strSql;
                // Pass one starts with elements whose start (Bmp) lies in the half-open range
                // [OBMP, OEMP) of a non-reversed migration row; NewPRBpt takes that row's NPR.
                // Elements matching no such row stay only in #OldFW_Elements for pass two.
                strSql = "INSERT INTO #NewFW_MappedElements (ID, ICN, OldFWSegID, OldPRNo, "
                    + "NewPRBpt, OldFWSegBmp, OldFWSegEmp) "
                    + "SELECT oldE.ID, oldE.ICN, oldE.FWSegID, oldE.PRNo, migr.NPR, "
                    + "oldE.Bmp AS OldFWSegBmp, oldE.Emp AS OldFWSegEmp  "
                    + "FROM #OldFW_Elements oldE INNER JOIN #NewFW_Migr migr ON oldE.PRNo=migr.OPR "
                    + "WHERE migr.Revers=0 AND (oldE.Bmp >= migr.OBMP AND oldE.Bmp < migr.OEMP) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // The end uses the range (OBMP, OEMP], so an Emp equal to OEMP still belongs to
                // the row that ends there. Where no row matches, NewPREpt keeps whatever value the
                // row was inserted with.
                strSql = "UPDATE newE SET newE.NewPREpt = migr.NPR "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_Migr migr ON newE.OldPRNo = migr.OPR "
                    + "WHERE migr.Revers = 0 AND (newE.OldFWSegEmp <= migr.OEMP "
                    + "AND newE.OldFWSegEmp > migr.OBMP) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Old point IDs at exact segment boundaries let the ends be carried over by point
                // identity instead of by arithmetic; OldBpt is found only when Bmp equals a
                // segment's bmp on the same PR.
                strSql = "UPDATE newE SET newE.OldBpt = fw.Bpt "
                    + "FROM #NewFW_MappedElements newE INNER JOIN dbo.FW_FWSegMst fw ON newE.OldPRNo = fw.PRNo "
                    + "AND newE.OldFWSegBmp = fw.bmp ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Same match for the end: OldEpt is filled only when Emp equals an old segment's
                // emp.
                strSql = "UPDATE newE SET newE.OldEpt = fw.Ept "
                    + "FROM #NewFW_MappedElements newE INNER JOIN dbo.FW_FWSegMst fw ON newE.OldPRNo = fw.PRNo "
                    + "AND newE.OldFWSegEmp = fw.emp ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // A new segment beginning at the same point as the old one supplies the new start
                // position directly. If it doesn't match, NewFWSegBmp is left for interpolation
                // below.
                strSql = "UPDATE newE SET newE.NewFWSegBmp = fw.Bmp "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewPRBpt = fw.PRNo "
                    + "AND newE.OldBpt = fw.bpt ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Mirror of the start lookup: a new segment ending at the old end point supplies
                // NewFWSegEmp.
                strSql = "UPDATE newE SET newE.NewFWSegEmp = fw.Emp "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewPREpt = fw.PRNo "
                    + "AND newE.OldEpt = fw.ept ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // The start is placed with [bmp, emp) and the end (next statement) with (bmp,
                // emp], so a shared boundary belongs to the following segment for a start and the
                // preceding one for an end. With segments 0–1 and 1–2, an element 1–2 maps both
                // ends to segment 1–2 rather than splitting.
                strSql = "UPDATE newE SET newE.NewFWSegIDBpt = fw.ID "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewPRBpt = fw.PRNo "
                    + "WHERE (newE.NewFWSegBmp >= fw.bmp AND newE.NewFWSegBmp < fw.emp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "UPDATE newE SET newE.NewFWSegIDEpt = fw.ID "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewPREpt = fw.PRNo "
                    + "WHERE (newE.NewFWSegEmp <= fw.emp AND newE.NewFWSegEmp > fw.bmp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Clears all mapping fields for an element that extends past both ends of a
                // migration row while both its ends land on the same new PR, and that PR differs
                // from the row's NPR. Zeroed rows can't satisfy the "> 0" test below and are
                // removed by the zero-PR deletes later.
                strSql = "UPDATE newE SET newE.NewPREpt = 0, newE.NewPRBpt = 0, "
                        + "newE.NewFWSegIDBpt = 0, newE.NewFWSegIDEpt = 0 "
                        + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_Migr ON newE.OldPRNo = #NewFW_Migr.OPR "
                        + "AND newE.OldFWSegBmp < #NewFW_Migr.OBMP AND newE.OldFWSegEmp > #NewFW_Migr.OEMP "
                        + "WHERE (newE.NewPRBpt = newE.NewPREpt) And (newE.NewPRBpt <> #NewFW_Migr.NPR) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Both ends inside one new segment means the element maps whole to that segment.
                // The NewFWSegIDBpt > 0 test keeps zeroed or unresolved rows out.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) "
                       + "SELECT OldFWSegID, NewFWSegIDBpt, ICN FROM #NewFW_MappedElements "
                       + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Deleting by ID from #OldFW_Elements before clearing the mapped row matters,
                // because the join needs the mapped row to still exist.
                strSql = "DELETE oldE FROM #OldFW_Elements oldE INNER JOIN #NewFW_MappedElements newE ON oldE.ID = newE.ID "
                       + "WHERE newE.NewFWSegIDBpt = newE.NewFWSegIDEpt AND newE.NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements "
                        + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Interpolates a start still holding -1 linearly across the migration row.
                // Example: OBMP 0, OEMP 2, NBMP 10, NEMP 14, OldFWSegBmp 0.5 gives (0.5/2)*4+10 =
                // 11. Rows whose NPR is not above zero are left untouched.
                strSql = "UPDATE newE SET newE.NewFWSegBmp = ((newE.OldFWSegBmp - #NewFW_Migr.OBMP) "
                    + "/ (#NewFW_Migr.OEMP - #NewFW_Migr.OBMP)) * (#NewFW_Migr.NEMP - #NewFW_Migr.NBMP) "
                    + "+ #NewFW_Migr.NBMP "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_Migr ON newE.OldPRNo = #NewFW_Migr.OPR "
                    + "WHERE (newE.OldFWSegBmp >= #NewFW_Migr.OBMP AND newE.OldFWSegBmp < #NewFW_Migr.OEMP) "
                    + "AND (newE.NewFWSegBmp = -1) AND #NewFW_Migr.Revers = 0 AND #NewFW_Migr.NPR > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Same interpolation for the end, using the (OBMP, OEMP] range. With the numbers
                // above, OldFWSegEmp 1.5 gives (1.5/2)*4+10 = 13.
                strSql = "UPDATE newE SET newE.NewFWSegEmp = ((newE.OldFWSegEmp - migr.OBMP) / (migr.OEMP - migr.OBMP)) "
                        + "* (migr.NEMP - migr.NBMP) + migr.NBMP "
                        + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_Migr migr ON newE.OldPRNo = migr.OPR "
                        + "WHERE (newE.OldFWSegEmp > migr.OBMP AND newE.OldFWSegEmp <= migr.OEMP) "
                        + "AND (newE.NewFWSegEmp = -1) AND migr.Revers = 0 AND migr.NPR > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Segment IDs are looked up again because interpolation has just filled positions
                // that the earlier lookup could not place.
                strSql = "UPDATE newE SET newE.NewFWSegIDBpt = fw.ID "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewPRBpt = fw.PRNo "
                    + "WHERE (newE.NewFWSegBmp >= fw.bmp AND newE.NewFWSegBmp < fw.emp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "UPDATE newE SET newE.NewFWSegIDEpt = fw.ID "
                        + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw "
                        + "ON newE.NewPREpt = fw.PRNo "
                        + "WHERE (newE.NewFWSegEmp <= fw.emp AND newE.NewFWSegEmp > fw.bmp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // An element with no end PR is snapped to the end of the segment holding its
                // start, taking that segment's ID, Emp and PRNo. This turns a dangling end into a
                // single-segment match for the insert below.
                strSql = "UPDATE newE SET newE.NewFWSegIDEpt = fw.ID, newE.NewFWSegEmp = fw.Emp, "
                    + "newE.NewPREpt = fw.PRNo "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw "
                    + "ON newE.NewFWSegIDBpt = fw.ID WHERE (newE.NewPREpt = 0) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Mirror snap: an element with no start PR takes the start of the segment holding
                // its end.
                strSql = "UPDATE newE SET newE.NewFWSegIDBpt = fw.ID, newE.NewFWSegBmp = fw.Bmp, "
                    + "newE.NewPRBpt = fw.PRNo "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_FW_FWSegMst fw "
                    + "ON newE.NewFWSegIDEpt = fw.ID WHERE (newE.NewPRBpt = 0) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Repeats the earlier reset, because the snaps may have produced new same-PR pairs
                // that fall under the same rule.
                strSql = "UPDATE newE SET newE.NewPREpt = 0, newE.NewPRBpt = 0, "
                    + "newE.NewFWSegIDBpt = 0, newE.NewFWSegIDEpt = 0 "
                    + "FROM #NewFW_MappedElements newE INNER JOIN #NewFW_Migr migr ON newE.OldPRNo = migr.OPR "
                    + "AND newE.OldFWSegBmp < migr.OBMP AND newE.OldFWSegEmp > migr.OEMP "
                    + "WHERE (newE.NewPRBpt = newE.NewPREpt) And (newE.NewPRBpt <> migr.NPR) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Second harvest of single-segment matches, now including interpolated and snapped
                // rows.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) "
                    + "SELECT OldFWSegID, NewFWSegIDBpt, ICN FROM #NewFW_MappedElements newE "
                    + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #OldFW_Elements FROM #OldFW_Elements "
                    + "INNER JOIN #NewFW_MappedElements newE ON #OldFW_Elements.ID = newE.ID "
                    + "WHERE newE.NewFWSegIDBpt = newE.NewFWSegIDEpt AND newE.NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements newE "
                    + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Elements whose start and end PR are both zero cannot be placed and are
                // discarded. Deleting them from #OldFW_Elements also stops pass two from retrying
                // them.
                strSql = "DELETE oldE FROM #OldFW_Elements oldE INNER JOIN #NewFW_MappedElements newE ON oldE.ID = newE.ID "
                    + "WHERE newE.NewPRBpt = 0 AND newE.NewPREpt = 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements "
                    + "WHERE NewPRBpt = 0 AND NewPREpt = 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // SELECT INTO below creates the table, so any earlier copy must be gone first.
                DropTempTable("#NewFW_SplitElements");
                // Elements whose ends land in different segments are split. This adds a row for
                // the segment containing the start, but only when an end segment was also found
                // (NewFWSegIDEpt > 0).
                strSql = "SELECT newE.ID, newE.OldFWSegID, newE.NewFWSegIDBpt as NewFWSegID, newE.ICN "
                       + "INTO #NewFW_SplitElements FROM #NewFW_MappedElements newE "
                       + "INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewFWSegIDBpt = fw.ID "
                       + "AND newE.NewFWSegBmp >= fw.bmp AND newE.NewFWSegBmp < fw.emp "
                       + "WHERE (newE.NewFWSegIDEpt > 0)";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Adds the matching row for the segment containing the end, again only when a
                // start segment exists. Both rows carry the same ID and ICN.
                strSql = "INSERT INTO #NewFW_SplitElements (ID, OldFWSegID, NewFWSegID, ICN) "
                       + "SELECT newE.ID, newE.OldFWSegID, newE.NewFWSegIDEpt, newE.ICN FROM #NewFW_MappedElements newE "
                       + "INNER JOIN #NewFW_FW_FWSegMst fw ON newE.NewFWSegIDEpt = fw.ID "
                       + "AND newE.NewFWSegEmp <= fw.emp AND newE.NewFWSegEmp > fw.bmp "
                       + "WHERE (newE.NewFWSegIDBpt > 0) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Split rows go into the result as they are, one per end segment found.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) "
                       + "SELECT OldFWSegID, NewFWSegID, ICN FROM #NewFW_SplitElements ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Split elements are handled, so they are removed by ID from both working tables.
                strSql = "DELETE oldE FROM #OldFW_Elements oldE INNER JOIN #NewFW_SplitElements newE "
                       + "ON oldE.ID = newE.ID ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements INNER JOIN #NewFW_SplitElements "
                       + "ON #NewFW_MappedElements.ID = #NewFW_SplitElements.ID ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Whatever pass one inserted but could not resolve is dropped from #OldFW_Elements
                // here. Only elements never picked up by pass one remain for pass two.
                strSql = "DELETE #OldFW_Elements FROM #OldFW_Elements "
                       + "INNER JOIN #NewFW_MappedElements ON #OldFW_Elements.ID = #NewFW_MappedElements.ID";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Emptying the table lets pass two reuse it without old values from pass one
                // leaking in.
                strSql = "TRUNCATE TABLE #NewFW_MappedElements";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Pass two starts here; the new-side columns are filled only by the statements
                // that follow.
                strSql = "INSERT INTO #NewFW_MappedElements (ID, ICN, OldFWSegID, OldPRNo, OldFWSegBmp, OldFWSegEmp) "
                    + "SELECT ID, ICN, FWSegID, PRNo, Bmp, Emp FROM #OldFW_Elements";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Unlike pass one, any migration row qualifies, and its Revers value is stored per
                // end. This lets the start and end of one element be handled independently when
                // they lie in ranges with different directions.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewPRBpt = #NewFW_Migr.NPR, "
                    + "#NewFW_MappedElements.bBptReversed = #NewFW_Migr.Revers "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_Migr ON #NewFW_MappedElements.OldPRNo = #NewFW_Migr.OPR "
                    + "WHERE (#NewFW_MappedElements.OldFWSegBmp >= #NewFW_Migr.OBMP "
                    + "AND #NewFW_MappedElements.OldFWSegBmp < #NewFW_Migr.OEMP) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // The end uses the (OBMP, OEMP] range and records its own reversal flag.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewPREpt = #NewFW_Migr.NPR, "
                    + "#NewFW_MappedElements.bEptReversed = #NewFW_Migr.Revers "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_Migr ON #NewFW_MappedElements.OldPRNo = #NewFW_Migr.OPR "
                    + "WHERE (#NewFW_MappedElements.OldFWSegEmp <= #NewFW_Migr.OEMP "
                    + "AND #NewFW_MappedElements.OldFWSegEmp > #NewFW_Migr.OBMP) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Same old point lookup as in pass one, here read from FW_FWSegMst.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.OldBpt = FW_FWSegMst.Bpt "
                    + "FROM #NewFW_MappedElements INNER JOIN FW_FWSegMst ON #NewFW_MappedElements.OldPRNo = FW_FWSegMst.PRNo "
                    + "AND #NewFW_MappedElements.OldFWSegBmp = FW_FWSegMst.bmp ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.OldEpt = FW_FWSegMst.Ept "
                    + "FROM #NewFW_MappedElements INNER JOIN FW_FWSegMst ON #NewFW_MappedElements.OldPRNo = FW_FWSegMst.PRNo "
                    + "AND #NewFW_MappedElements.OldFWSegEmp = FW_FWSegMst.emp ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // On a reversed start, the old start point becomes the new end: the new segment
                // whose ept equals the old Bpt supplies NewFWSegEmp, not NewFWSegBmp.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegEmp = #NewFW_FW_FWSegMst.Emp "
                        + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                        + "ON #NewFW_MappedElements.NewPRBpt = #NewFW_FW_FWSegMst.PRNo "
                        + "AND #NewFW_MappedElements.OldBpt = #NewFW_FW_FWSegMst.ept "
                        + "WHERE bBptReversed = 1 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Likewise, on a reversed end, the old end point becomes the new start, taken from
                // the segment whose bpt equals the old Ept.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegBmp = #NewFW_FW_FWSegMst.Bmp "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                    + "ON #NewFW_MappedElements.NewPREpt = #NewFW_FW_FWSegMst.PRNo "
                    + "AND #NewFW_MappedElements.OldEpt = #NewFW_FW_FWSegMst.bpt "
                    + "WHERE bEptReversed = 1 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Same half-open placement rules as pass one, applied to the swapped positions.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegIDBpt = #NewFW_FW_FWSegMst.ID "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                    + "ON #NewFW_MappedElements.NewPRBpt = #NewFW_FW_FWSegMst.PRNo "
                    + "WHERE (#NewFW_MappedElements.NewFWSegBmp >= #NewFW_FW_FWSegMst.bmp "
                    + "AND #NewFW_MappedElements.NewFWSegBmp < #NewFW_FW_FWSegMst.emp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegIDEpt = #NewFW_FW_FWSegMst.ID "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                    + "ON #NewFW_MappedElements.NewPREpt = #NewFW_FW_FWSegMst.PRNo "
                    + "WHERE (#NewFW_MappedElements.NewFWSegEmp <= #NewFW_FW_FWSegMst.emp "
                    + "AND #NewFW_MappedElements.NewFWSegEmp > #NewFW_FW_FWSegMst.bmp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Only reversed-start rows are harvested at this point; the others wait until
                // interpolation has run.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) "
                    + "SELECT OldFWSegID, NewFWSegIDBpt, ICN FROM #NewFW_MappedElements "
                    + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 "
                    + "AND bBptReversed = 1 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // The reversal filter here must match the insert above, so only the rows just
                // written are removed.
                strSql = "DELETE #OldFW_Elements FROM #OldFW_Elements "
                    + "INNER JOIN #NewFW_MappedElements ON #OldFW_Elements.ID = #NewFW_MappedElements.ID "
                    + "WHERE #NewFW_MappedElements.NewFWSegIDBpt = #NewFW_MappedElements.NewFWSegIDEpt "
                    + "AND #NewFW_MappedElements.NewFWSegIDBpt > 0 "
                    + "AND #NewFW_MappedElements.bBptReversed = 1 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements "
                        + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 AND bBptReversed = 1 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Reversed interpolation measures from the far end and writes the new end.
                // Example: OBMP 0, OEMP 2, NBMP 10, NEMP 14, OldFWSegBmp 0.5 gives (1-0.25)*4+10 =
                // 13. It also sets NewPREpt to NPR, since the old start now sits at the new end.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegEmp = "
                    + "(1-((#NewFW_MappedElements.OldFWSegBmp - #NewFW_Migr.OBMP) "
                    + "/ (#NewFW_Migr.OEMP - #NewFW_Migr.OBMP))) * (#NewFW_Migr.NEMP - #NewFW_Migr.NBMP) "
                    + "+ #NewFW_Migr.NBMP, #NewFW_MappedElements.NewPREpt = #NewFW_Migr.NPR "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_Migr ON #NewFW_MappedElements.OldPRNo = #NewFW_Migr.OPR "
                    + "WHERE (#NewFW_MappedElements.OldFWSegBmp >= #NewFW_Migr.OBMP "
                    + "AND #NewFW_MappedElements.OldFWSegBmp < #NewFW_Migr.OEMP) "
                    + "AND (#NewFW_MappedElements.NewFWSegEmp = -1) AND #NewFW_Migr.Revers = 1 "
                    + "AND #NewFW_Migr.NPR > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Companion step: OldFWSegEmp 1.5 gives (1-0.75)*4+10 = 11 as the new start. The
                // old element 0.5–1.5 therefore becomes 11–13, with its direction flipped.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegBmp = "
                    + "(1-((#NewFW_MappedElements.OldFWSegEmp - #NewFW_Migr.OBMP) "
                    + "/ (#NewFW_Migr.OEMP - #NewFW_Migr.OBMP))) * (#NewFW_Migr.NEMP - #NewFW_Migr.NBMP) "
                    + "+ #NewFW_Migr.NBMP, #NewFW_MappedElements.NewPRBpt = #NewFW_Migr.NPR "
                    + "FROM #NewFW_MappedElements INNER JOIN #NewFW_Migr ON #NewFW_MappedElements.OldPRNo = #NewFW_Migr.OPR "
                    + "WHERE (#NewFW_MappedElements.OldFWSegEmp > #NewFW_Migr.OBMP "
                    + "AND #NewFW_MappedElements.OldFWSegEmp <= #NewFW_Migr.OEMP) "
                    + "AND (#NewFW_MappedElements.NewFWSegBmp = -1) AND #NewFW_Migr.Revers = 1 "
                    + "AND #NewFW_Migr.NPR > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Segment IDs are found again for positions produced by reversed interpolation.
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegIDBpt = #NewFW_FW_FWSegMst.ID "
                        + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                        + "ON #NewFW_MappedElements.NewPRBpt = #NewFW_FW_FWSegMst.PRNo "
                        + "WHERE (#NewFW_MappedElements.NewFWSegBmp >= #NewFW_FW_FWSegMst.bmp "
                        + "AND #NewFW_MappedElements.NewFWSegBmp < #NewFW_FW_FWSegMst.emp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "UPDATE #NewFW_MappedElements SET #NewFW_MappedElements.NewFWSegIDEpt = #NewFW_FW_FWSegMst.ID "
                       + "FROM #NewFW_MappedElements INNER JOIN #NewFW_FW_FWSegMst "
                       + "ON #NewFW_MappedElements.NewPREpt = #NewFW_FW_FWSegMst.PRNo "
                       + "WHERE (#NewFW_MappedElements.NewFWSegEmp <= #NewFW_FW_FWSegMst.emp "
                       + "AND #NewFW_MappedElements.NewFWSegEmp > #NewFW_FW_FWSegMst.bmp) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // This harvest has no reversal filter, so any remaining pass-two row with both
                // ends in one segment is taken.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) SELECT OldFWSegID, "
                       + "NewFWSegIDBpt, ICN FROM #NewFW_MappedElements WHERE NewFWSegIDBpt = NewFWSegIDEpt "
                       + "AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #OldFW_Elements FROM #OldFW_Elements "
                       + "INNER JOIN #NewFW_MappedElements ON #OldFW_Elements.ID = #NewFW_MappedElements.ID "
                       + "WHERE #NewFW_MappedElements.NewFWSegIDBpt = #NewFW_MappedElements.NewFWSegIDEpt "
                       + "AND #NewFW_MappedElements.NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                strSql = "DELETE #NewFW_MappedElements FROM #NewFW_MappedElements "
                       + "WHERE NewFWSegIDBpt = NewFWSegIDEpt AND NewFWSegIDBpt > 0 ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // A plain DROP is used because the table was created earlier in pass one.
                DAL.Inline.ExecuteNonQuery(_Transaction, "DROP TABLE #NewFW_SplitElements");
                // The pass-two split table is built without the ID column; no delete by ID follows
                // it.
                strSql = "SELECT #NewFW_MappedElements.OldFWSegID, #NewFW_MappedElements.NewFWSegIDBpt as NewFWSegID, "
                       + "#NewFW_MappedElements.ICN INTO #NewFW_SplitElements FROM #NewFW_MappedElements "
                       + "INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedElements.NewFWSegIDBpt = #NewFW_FW_FWSegMst.ID "
                       + "AND #NewFW_MappedElements.NewFWSegBmp >= #NewFW_FW_FWSegMst.bmp "
                       + "AND #NewFW_MappedElements.NewFWSegBmp < #NewFW_FW_FWSegMst.emp "
                       + "WHERE (#NewFW_MappedElements.NewFWSegIDEpt > 0) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Adds the end-segment row for each pass-two split element that has a start
                // segment.
                strSql = "INSERT INTO #NewFW_SplitElements (OldFWSegID, NewFWSegID, ICN) "
                       + "SELECT #NewFW_MappedElements.OldFWSegID, #NewFW_MappedElements.NewFWSegIDEpt, "
                       + "#NewFW_MappedElements.ICN FROM #NewFW_MappedElements "
                       + "INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedElements.NewFWSegIDEpt = #NewFW_FW_FWSegMst.ID "
                       + "AND #NewFW_MappedElements.NewFWSegEmp <= #NewFW_FW_FWSegMst.emp "
                       + "AND #NewFW_MappedElements.NewFWSegEmp > #NewFW_FW_FWSegMst.bmp "
                       + "WHERE (#NewFW_MappedElements.NewFWSegIDBpt > 0) ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);
                // Rows still left in #NewFW_MappedElements after this insert are not written to
                // #NewFW_Elements by this method.
                strSql = "INSERT INTO #NewFW_Elements (OldFWSegID, NewFWSegID, ICN ) "
                    + "SELECT OldFWSegID, NewFWSegID, ICN FROM #NewFW_SplitElements ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSql);

                // Reached only when every statement succeeded; the early returns above skip both
                // this and the SetStatus call.
                _StatusForm.SetStatusComplete(step);
            }
            catch (Exception exc)
            {
                // Every failure, including SQL errors from any statement, is rethrown as a
                // CoreException that keeps the original exception as its inner exception.
                throw new Core.CoreException("An exception was thrown " + step + ": " + stepPart + ".", exc);
            }
        }
    }
}
