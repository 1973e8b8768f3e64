/*
 * Builds a plain inventory listing of one shape table's records. The constructor derives the data
 * source name, titles, report ID and report fields from the layer as it appears in the current map
 * view. Query and detail fields come from one builder call made on the first read of either
 * property, and are then reused. GenerateReportDataSet runs that query with the filter flag and
 * adjusts the result before returning it.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared.Forms;
using System.Data;
using VELVATEC.Roadsoft.Core.Reports;
using System.Data.SqlClient;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal class InventoryReport<T> : ReportAssembler where T : class, IMirrorableShapeEntity, new()
    {
        private readonly RoadsoftShapeDBSet<T> _DBSet;
        private readonly EntityMirrorReportFormSettings _ReportFormSettings;

        public InventoryReport(RoadsoftShapeDBSet<T> dbSet, EntityMirrorModuleSettings reportFormSettings)
            : base(reportFormSettings, dbSet)
        {
            ReportFields = new List<ReportField>();
            TargetType = typeof(T);
            FieldViewSettings = reportFormSettings.ModulePropertyGridAssetFieldViewSettings;
            _DBSet = dbSet;
            _ReportFormSettings = (EntityMirrorReportFormSettings)reportFormSettings.ReportFormSettings;

            // The ID comes from the inventory family alone, with both extra arguments null.
            var id = RoadsoftShapeDBSetReportExtensions.BuildReportID(ReportFamily.InventoryReport, null, null);

            string dataSourceName;
            // The current view's display name for the layer is used when the view holds that
            // layer, otherwise the layer type's own name; e.g. a layer shown as Culverts gives the
            // title "Inventory listing for Culverts" and subtitle "Culverts Inventory Report".
            if (reportFormSettings.ModuleManager.ViewManager.CurrentView.MapLayers.Contains(dbSet.RoadsoftLayerType))
            {
                dataSourceName = reportFormSettings.ModuleManager.ViewManager.CurrentView.MapLayers[dbSet.RoadsoftLayerType].DisplayName;
            }
            else
            {
                dataSourceName = dbSet.RoadsoftLayerType.Name;
            }


            var photoLogTitle = "Inventory Report";
            var photoLogSubTitle = dataSourceName + " Inventory Report";
            var title = "Inventory listing for " + dataSourceName;
            var dateRangeTitle = "";
            var section = "";
            var extraSettingsName = "";
            var dynamicCommandName = dataSourceName;
            var showFilters = true;
            var showColumns = true;
            SubTitle = photoLogSubTitle;
            // Asset fields built with the data source name replace the empty list set at the start
            // of the constructor.
            ReportFields = dbSet.BuildReportAssetFields(dataSourceName);

            ReportInfo = new ReportInfo(
                id,
                photoLogTitle,
                photoLogSubTitle,
                title,
                dynamicCommandName,
                showColumns,
                showFilters,
                dateRangeTitle,
                section,
                extraSettingsName,
                dbSet.RoadsoftLayerType);
        }
        public override IEnumerable<ReportField> ReportFields { get; }

        public override DataSet GenerateReportDataSet(SqlConnection connection, bool isFiltered)
        {
            // Reading Query here builds the query and detail fields if neither property has yet;
            // isFiltered is passed as the @IsFiltered parameter, and the caches are not cleared,
            // so repeated calls rerun the same query text.
            var ds = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataSet(connection, Query, CommandType.Text, new object[] { "@IsFiltered", isFiltered });

            CorrectPRNameForNonPRs(ds);

            return ds;
        }

        public override SubReportQueryKey SubReportQueryKey { get; }

        private string _Query;
        public override string Query
        {
            get
            {
                // BuildReportAssetDetailFields returns fields and query in one call, so this
                // getter and ReportDetailFields both fill both caches, whichever is read first.
                if (_Query == null)
                {
                    _ReportDetailFields = _DBSet.BuildReportAssetDetailFields(out string query);
                    _Query = query;
                }

                return _Query;
            }
        }

        private IEnumerable<ReportDetailField> _ReportDetailFields;
        public override IEnumerable<ReportDetailField> ReportDetailFields
        {
            get
            {
                if (_ReportDetailFields == null)
                {
                    _ReportDetailFields = _DBSet.BuildReportAssetDetailFields(out string query);
                    _Query = query;
                }

                return _ReportDetailFields;
            }
        }

        private string _ModuleName;
        protected override string ModuleName => _ModuleName ?? (_ModuleName = typeof(T).DisplayName());
    }
}
