/*
 * Builds a report on records of a table related to a shape table. A caller-given delegate supplies
 * its fields and query, and receives the relationship and this assembler. The delegate's result
 * fills the cached detail fields, query and sub-report key on the first read of one of them.
 * GenerateReportDataSet runs the main query, then asks each sub-report assembler for its data set
 * and merges those tables into the returned one. A work-order status property raises change
 * notifications for listeners.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using DALRINOR.Entity.Storage;
using System;
using System.Data;
using System.Collections.Generic;
using VELVATEC.Common.DB.DALUtils;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.WinForms;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Core.Reports;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal class SubEntityReport<TShape> : ReportAssembler, ISubEntityReport, INotifyPropertyChanged
        where TShape : class, IMirrorableShapeEntity, new()
    {
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        private readonly RoadsoftShapeDBSet<TShape> _DBSet;
        private readonly Type _SubEntityType;
        private readonly EntityMirrorReportFormSettings _ReportFormSettings;
        /// <summary>
        /// Called with the relationship and this assembler; it returns the query, detail fields and
        /// sub-report key as one DetailFieldsAndQuery.
        /// </summary>
        private readonly Func<IRelationshipResolver, ReportAssembler, DetailFieldsAndQuery> _ReportSpecificData;        
        public override DataSet GenerateReportDataSet(SqlConnection connection, bool isFiltered)
        {
            // Dropping the cached query and fields makes the Query read below call the delegate
            // again before the query runs.
            _ReportDetailFields = null;
            _Query = null;
            // isFiltered is passed as the @IsFiltered parameter of the main query.
            var ds = DAL.Inline.GetDataSet(connection, Query, CommandType.Text, new object[] { "@IsFiltered", isFiltered });

            CorrectPRNameForNonPRs(ds);

            // Each SubReports entry pairs a relationship with its own assembler; its first table
            // is renamed to the related table's key so it can be found by that name in the merged
            // set.
            foreach (var kvp in SubReports)
            {
                var foreign = kvp.Key;
                var reportAssembler = kvp.Value;

                var dataSet = reportAssembler.GenerateReportDataSet(connection, isFiltered);
                dataSet.Tables[0].TableName = foreign.ForeignInitializer.TableKey;
                // Copy is needed because a DataTable can belong to only one DataSet; the later
                // tables keep their own names, and DataSet rejects a name already present in ds.
                ds.Tables.Add(dataSet.Tables[0].Copy());

                for (var i = 1; i < dataSet.Tables.Count; i++)
                {
                    ds.Tables.Add(dataSet.Tables[i].Copy());
                }

            }

            return ds;
        }

        public SubEntityReport(
            RoadsoftShapeDBSet<TShape> dbSet,
            ReportInfo reportInfo, 
            IRelationshipResolver foreign,
            EntityMirrorModuleSettings reportFormSettings,
            Func<IRelationshipResolver, ReportAssembler, DetailFieldsAndQuery> reportSpecificData)
            : base(reportFormSettings, dbSet)
        {
            ReportFields = new List<ReportField>();

            // The target type, the sub-entity type and the grid settings key all come from the
            // related table, while ModuleName still uses the display name of TShape.
            TargetType = foreign.ForeignInitializer.Type;
            FieldViewSettings = ModelListContentBase.BuildGridSettingsKey(foreign.ForeignInitializer.Type, typeof(ModelListContentBase));
            _DBSet = dbSet;
            _SubEntityType = foreign.ForeignInitializer.Type;
            _ReportFormSettings = (EntityMirrorReportFormSettings)reportFormSettings.ReportFormSettings;
            _ReportSpecificData = reportSpecificData;
            ReportInfo = reportInfo;
            Relationship = foreign;
        }

        private string _Query;
        private IEnumerable<ReportDetailField> _ReportDetailFields;
        public override IEnumerable<ReportDetailField> ReportDetailFields
        {
            get
            {
                if (_ReportDetailFields == null)
                {
                    // The delegate runs here, in SubReportQueryKey and in Query whenever that
                    // getter's cache is empty, and each run overwrites the cached fields and
                    // query.
                    var result = _ReportSpecificData(Relationship, this);
                    _ReportDetailFields = result.Fields;
                    _Query = result.Query;
                    _SubReportQueryKey = result.SubReportQueryKey;
                }
                
                return _ReportDetailFields;
            }
        }

        public override IEnumerable<ReportField> ReportFields { get; }

        private string _ModuleName;
        protected override string ModuleName => _ModuleName ?? (_ModuleName = typeof(TShape).DisplayName());

        private SubReportQueryKey _SubReportQueryKey;

        public override SubReportQueryKey SubReportQueryKey
        {
            get
            {
                if (_SubReportQueryKey == null)
                {
                    var result = _ReportSpecificData(Relationship, this);
                    _ReportDetailFields = result.Fields;
                    _Query = result.Query;
                    _SubReportQueryKey = result.SubReportQueryKey;
                }
                return _SubReportQueryKey;
            }
        }

        public override string Query
        {
            get
            {
                if (_Query == null)
                {
                    var result = _ReportSpecificData(Relationship, this);
                    _ReportDetailFields = result.Fields;
                    _Query = result.Query;                 
                }

                return _Query;
            }
        }

        private WorkOrderStatuses _WorkOrderStatus;
        public WorkOrderStatuses WorkOrderStatus
        {
            get { return _WorkOrderStatus; }
            set
            {
                // Notifies only on a real change: setting the same status twice in a row raises
                // PropertyChanged once.
                var changed = !(_WorkOrderStatus == value);
                _WorkOrderStatus = value;
                if (changed) OnPropertyChanged(nameof(WorkOrderStatus));
            }
        }

        /// <summary>
        /// Immutable carrier for one delegate result, so the query, fields and key are taken from a
        /// single call.
        /// </summary>
        public class DetailFieldsAndQuery
        {
            public DetailFieldsAndQuery(string query, IEnumerable<ReportDetailField> fields, SubReportQueryKey subReportQueryKey)
            {
                Query = query;
                Fields = fields;
                SubReportQueryKey = subReportQueryKey;
            }
            public string Query { get; }
            public IEnumerable<ReportDetailField> Fields { get; }
            public SubReportQueryKey SubReportQueryKey { get; }
        }

        public IRelationshipResolver Relationship { get; }
        /// <summary>
        /// Read through from ReportInfo each time, so it follows whatever ID that info object
        /// holds.
        /// </summary>
        public string ReportID => ReportInfo.ID;
    }
}
