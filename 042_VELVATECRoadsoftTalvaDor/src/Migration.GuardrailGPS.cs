/*
 * Moves GPS-located guardrail rows in dbo.GRAIL from old route numbers and milepoints to new ones,
 * using the route mapping in #NewFW_Migr. The rows are copied into #NewFW_Grails, and the
 * reference end and then the departure end are mapped there. Each end first gets a pass over
 * old-route ranges, then a fallback pass. Only rows where both ends mapped are written back to
 * dbo.GRAIL.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Station = System.Double;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
//using VELVATEC.Roadsoft.Core.DBManagement;

using DALRINOR.Common.WinForms;
//using VELVATEC.Roadsoft.Utilities;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using ICSharpCode.SharpZipLib.Zip;


namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class Migration
    {
        /// <summary>
        /// Runs every statement on _Transaction, so #NewFW_Grails and #NewFW_Migr must already
        /// exist in that session, with #NewFW_Migr filled.
        /// </summary>
        private void MigrateGuardrails_GPSLocated()
        {
            string _str = "GPS Located Guardrails";
            _StatusForm.SetSubStatus(_str);
            try
            {
                // Clears staging rows left by an earlier run so the copy below doesn't duplicate
                // guardrail IDs.
                string _SQL = "DELETE FROM #NewFW_Grails ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);
                // Only bGPS=1 rows are copied. A null DepPtID becomes 0, and both new route
                // numbers start at 0 so the fallback passes and the final filter can spot unmapped
                // ends.
                _SQL = "INSERT INTO #NewFW_Grails ( ID, OldRefPRNo, OldRefPtID, OldRefEndMP, OldDepPRNo, OldDepEndMP, OldDepPtID, NewRefPRNo, NewDepPRNo) \r\n" +
                    "                     SELECT ID, RefPRNo, RefPtID, RefEndMP, DepPRNo, DepEndMP, ISNULL(DepPtID,0), 0, 0 FROM dbo.GRAIL WHERE bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);
                // The new end milepoint keeps its distance from the old range's begin, measured
                // from the new begin, or back from the new end on a reversed range.
                _SQL = "UPDATE c SET c.NewRefPRNo=migr.nPR, c.NewRefEndMp=CASE WHEN migr.revers=1 THEN migr.NEMP - (c.OldRefEndMP - migr.oBMP) ELSE migr.NBMP + (c.OldRefEndMP - migr.oBMP) END FROM #NewFW_Grails c INNER JOIN #NewFW_Migr migr ON c.OldRefPRNo=migr.oPR " +
                     "WHERE c.OldRefEndMP>=migr.oBMP AND c.OldRefEndMP<=migr.oEMP AND migr.oPR>0 AND migr.nPR>0";
                // Example: oBMP=2.0, NBMP=10.0, NEMP=13.0 and an old end at 2.5 give 10.5, or 12.5
                // when reversed.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);

                // This fallback must run after the old-route pass, since it only fills rows still
                // at 0 or null and only for non-reversed mappings. Such an end is already on the
                // new route, so it keeps its milepoint.
                _SQL = "UPDATE s SET s.NewRefPRNo=migr.nPR, s.NewRefEndMp=s.OldRefEndMP FROM #NewFW_Grails s INNER JOIN #NewFW_Migr migr ON s.OldRefPRNo=migr.nPR " +
                    "WHERE s.OldRefEndMP>=migr.nBMP AND s.OldRefEndMP<=migr.nEMP AND migr.revers=0 AND (s.NewRefPRNo Is Null OR s.NewRefPRNo=0) AND migr.nPR>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);


                // Maps the departure end with the same formula and ranges used for the reference
                // end.
                _SQL = "UPDATE c SET c.NewDepPRNo=migr.nPR, c.NewDepEndMp=CASE WHEN migr.revers=1 THEN migr.NEMP - (c.OldDepEndMP - migr.oBMP) ELSE migr.NBMP + (c.OldDepEndMP - migr.oBMP) END FROM #NewFW_Grails c INNER JOIN #NewFW_Migr migr ON c.OldDepPRNo=migr.oPR " +
                     "WHERE c.OldDepEndMP>=migr.oBMP AND c.OldDepEndMP<=migr.oEMP AND migr.oPR>0 AND migr.nPR>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);

                // Departure fallback, which must follow the departure old-route pass for the same
                // reason as the reference fallback.
                _SQL = "UPDATE s SET s.NewDepPRNo=migr.nPR, s.NewDepEndMp=s.OldDepEndMP FROM #NewFW_Grails s INNER JOIN #NewFW_Migr migr ON s.OldDepPRNo=migr.nPR " +
                    "WHERE s.OldDepEndMP>=migr.nBMP AND s.OldDepEndMP<=migr.nEMP AND migr.revers=0 AND (s.NewDepPRNo Is Null OR s.NewDepPRNo=0) AND migr.nPR>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);

                // Rows with either end still unmapped keep their old values. Updated rows get
                // FWSegID reset to 0.
                _SQL = @"UPDATE g SET g.RefPRNo=oldG.NewRefPRNo, g.RefEndMP=oldG.NewRefEndMp, g.FWSegID=0, g.DepPRNo=oldg.NewDepPRNo, g.DepEndMP=oldg.NewDepEndMp
                    FROM dbo.GRAIL g INNER JOIN #NewFW_Grails oldg ON g.ID=oldG.ID 
                    WHERE oldg.NewRefPRNo>0 AND oldg.NewDepPRNo>0 ";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, _SQL);
            }
            catch (Exception ex)
            {
                // Keeps the original error as the inner exception and names the failing step.
                throw new CoreException("An exception was thrown " + _str + ".", ex);
            }
        }
    }
}
