/*
 * Produces the data behind the driveway reports. A report ID string is parsed, ignoring case, into
 * DrivewayReportID and routed to a stored procedure whose result becomes ReportDataSet. The
 * print-screen report is fed instead by SetPrintScreenData. ReportFieldVisibility then reads that
 * data's IS_STATE flag to show or hide four report fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.Misc;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Driveway
{
    public class DrivewayReportEngine : ReportEngine
    {
        #region Fields

        public override string ReportFilenameWithoutExtension => "Driveway";

        #region Enumerations

        /// <summary>
        /// Member names must match report ID strings, compared ignoring case. An ID that fails to
        /// parse leaves the out value at its default, the first member Inv.
        /// </summary>
        private enum DrivewayReportID
        {
            Inv,
            Migration,
            CSV_DrivewayInv_VIEW,
            PrintDriveway,
        }

        #endregion

        #endregion

        #region Constructors

        public DrivewayReportEngine( ReportEngineSettings reportFormSettings )
            : base( RoadsoftLayerType.Driveway, reportFormSettings )
        {
        }

        #endregion Constructors

        #region Methods

        #region Public Methods

        public override void SetupReportOptions( ReportInfo reportInfo, PropertyGrid propertyGrid,
            PropertyEnumerator rootEnum )
        {
            DrivewayReportID reportType;
            Enum.TryParse( reportInfo.ID, true, out reportType );
        }

        #endregion Public Methods

        #region Protected Methods

        protected override bool GenerateReportDataSet( string reportID, SqlConnection connection, bool isFiltered )
        {
            DrivewayReportID reportType;
            // A report ID that does not parse ends up as Inv and runs the inventory procedure.
            // PrintDriveway has no case, so its ReportDataSet is whatever SetPrintScreenData
            // stored.
            Enum.TryParse( reportID, true, out reportType );

            switch ( reportType )
            {
                case DrivewayReportID.Inv:
                    GenerateReportDataSet_Inv( connection, isFiltered );
                    break;

                case DrivewayReportID.Migration:
                    GenerateReportDataSet_NotMigr( connection );
                    break;

                case DrivewayReportID.CSV_DrivewayInv_VIEW:
                    GenerateReportDataSet_DrivewayInvVIEW( connection, isFiltered );
                    break;
            }
            
            // Reports success only when the first table has at least one row, so an empty result
            // counts as no report.
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        private void GenerateReportDataSet_Inv( SqlConnection connection, bool isFiltered )
        {
            // The isFiltered flag is passed to the procedure as the @IsFiltered parameter.
            ReportDataSet = Procs.GetDataSet( connection, "dbo.DRIVEWAYRPT_Inventory", 1, "@IsFiltered", isFiltered );
        }
        private void GenerateReportDataSet_NotMigr(SqlConnection connection)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.DRIVEWAYRPT_NotMigr", 1);
            return;
        }
        private void GenerateReportDataSet_DrivewayInvVIEW(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.DRIVEWAYRPT_InventoryVIEW", 1);
            return;
        }
        

        /// <summary>
        /// Wraps table as the only table of a new DataSet so ReportFieldVisibility finds it at
        /// Tables[0]. DataSet.Tables.Add throws if the table already belongs to another DataSet.
        /// </summary>
        internal void SetPrintScreenData( DataTable table )
        {
            using ( var ds = new DataSet() )
            {
                ds.Tables.Add( table );

                ReportDataSet = ds;
            }
        }

        #endregion Protected Methods

        public override Dictionary<string, bool> ReportFieldVisibility
        {
            get
            {
                var result = new Dictionary<string, bool>();
                DrivewayReportID reportType;
                Enum.TryParse( Options.ReportID, true, out reportType );
                if ( reportType == DrivewayReportID.PrintDriveway )
                {
                    // Reads IS_STATE from the first row. First throws on an empty table and
                    // Field<bool> throws on a database null, so row 0 must exist and hold a
                    // non-null IS_STATE.
                    var isState = ReportDataSet.Tables[0].AsEnumerable().Select( is_state => is_state.Field<bool>( "IS_STATE" ) ).AsEnumerable().First();
                    // The four named fields are visible only when IS_STATE is true; any other
                    // report ID gets an empty dictionary.
                    result.Add( "Label29", isState );
                    result.Add( "Text24", isState );
                    result.Add( "Label27", isState );
                    result.Add( "Text22", isState );
                }

                return result;
            }
        }

        #endregion Methods
    }
}
