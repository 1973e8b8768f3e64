/*
 * Supplies report data for the traffic-count layer's single print-screen report.
 * GeneratePrintScreenData must run first: it fills the base ReportDataSet from
 * dbo.ROADRPT_TCPrintscreen for one station. GenerateReportDataSet only checks that this data is
 * present and does not query. SubreportDataSourceIndexes then points the two subreports at tables
 * 1 and 2 of that same dataset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.TrafficCount;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class TrafficCountReportEngine : ReportEngine
    {
        private enum TrafficCountReportID
        {
            TCPrintscreen
        }

        public override string ReportFilenameWithoutExtension
        {
            get { return "Road"; }
        }

        public TrafficCountReportEngine( ReportEngineSettings reportFormSettings )
            : base( RoadsoftLayerType.TrafficCount, reportFormSettings )
        {
        }

        public bool GeneratePrintScreenData( int stationID )
        {
            // Get the data table for the layer's reports
            base.ReportDataSet = DAL.GetDataSet( CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROADRPT_TCPrintscreen", DAL.StoredProcedureReturnType.DataSet, "@StationID", stationID );

            // True only when the first table exists and has at least one row; later tables may be
            // empty.
            return ( base.ReportDataSet != null && base.ReportDataSet.Tables.Count > 0 && base.ReportDataSet.Tables[ 0 ].Rows.Count > 0 );
        }

        protected override bool GenerateReportDataSet( string reportID, SqlConnection connection, bool isFiltered )
        {
            TrafficCountReportID reportEnumID;
            Enum.TryParse( reportID, true, out reportEnumID );
            // Reports on whatever dataset GeneratePrintScreenData left, so without that earlier
            // call the result is false.
            return  ( base.ReportDataSet != null && base.ReportDataSet.Tables.Count > 0 && base.ReportDataSet.Tables[ 0 ].Rows.Count > 0 );
        }

        public override void SetupReportOptions( ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum )
        {
            TrafficCountReportID reportEnumID;
            Enum.TryParse( reportInfo.ID, true, out reportEnumID );
        }

        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                Dictionary<string, byte> subreportNameDataSetIndexDictionary = new Dictionary<string, byte>();

                TrafficCountReportID reportEnumID;
                // TryParse leaves the enum at its default on failure, and TCPrintscreen is the
                // first and only member, so any ID, even an unknown one, gets the print-screen
                // mapping.
                Enum.TryParse( base.Options.ReportID, true, out reportEnumID );

                switch ( reportEnumID )
                {
                    case TrafficCountReportID.TCPrintscreen:
                        // Index 0 is left to the main report; these indexes must match the table
                        // order of the print-screen dataset.
                        subreportNameDataSetIndexDictionary.Add( "SubVolumeHistory", 1 );
                        subreportNameDataSetIndexDictionary.Add( "SubSegments", 2 );
                        break;
                }

                return subreportNameDataSetIndexDictionary;
            }
        }
    }
}
