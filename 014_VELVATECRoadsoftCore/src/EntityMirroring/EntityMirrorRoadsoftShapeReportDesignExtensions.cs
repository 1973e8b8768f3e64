/*
 * Builds the report assemblers offered for one shape layer. An inventory report comes first. Then,
 * for each relationship resolver found through the entity initializer's ForInheritanceChain, it
 * adds either activity reports (history, most recent, sub-table history and an aggregate summary)
 * or sub-asset reports (history and an aggregate summary). Each builder writes its titles from the
 * layer description and the related type's display name, wraps them in a ReportInfo, and hands the
 * report a delegate that works out its detail fields and query key later. The caller's
 * printScreenSubReports list is shared state that several builders append to as a side effect.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using VELVATEC.Roadsoft.Core.Reports;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Entity.Storage;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using DALRINOR.Roadsoft.Shared.PCL.Reports;
    using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
    using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01;
    using DALRINOR.Common.Extensions.PCL;

    /// <summary>
    /// Static extension methods on RoadsoftShapeDBSet&lt;T&gt;; all report construction for a layer
    /// flows from AssembleReports down through the private builders.
    /// </summary>
    internal static class EntityMirrorRoadsoftShapeReportDesignExtensions
    {
        /// <summary>
        /// Returns every report for the layer keyed by its ReportInfo; because Dictionary.Add is
        /// used, two reports with equal ReportInfo keys make the call throw ArgumentException.
        /// </summary>
        public static Dictionary<ReportInfo, ReportAssembler> AssembleReports<T>(this RoadsoftShapeDBSet<T> dbSet, EntityMirrorModuleSettings reportFormSettings,
            List<ISubEntityReport> printScreenSubReports)
            where T : class, IMirrorableShapeEntity, new()
        {
            // The inventory report's AssetName is the current view's display name for this layer
            // when the view contains the layer type, otherwise the layer type's Name.
            var reports = new Dictionary<ReportInfo, ReportAssembler>();

            //Inventory
            var inventory = new InventoryReport<T>(dbSet, reportFormSettings)
            {
                AssetName = reportFormSettings.ModuleManager.ViewManager.CurrentView.MapLayers.Contains(
                dbSet.RoadsoftLayerType) ? reportFormSettings.ModuleManager.ViewManager.CurrentView.MapLayers[dbSet.RoadsoftLayerType].DisplayName : dbSet.RoadsoftLayerType.Name
            };
            reports.Add(inventory.ReportInfo, inventory);

            // Each initializer passed to this callback contributes its own relationship resolvers,
            // and reports from all of them land in the same dictionary.
            dbSet.EntityInitializer.ForInheritanceChain(ei =>
            {
                foreach (var fore in ei.RelationshipResolvers)
                {
                    // Activity types, or collections of them, are tested first, and the continue
                    // means a type that would also pass the sub-asset test only gets activity
                    // reports.
                    if (fore.ForeignInitializer.Type.IsRoadsoftActivityTypeOrCollection())
                    {
                        foreach (var foreignReport in AssembleActivityReports(dbSet, fore, reportFormSettings, printScreenSubReports))
                        {
                            reports.Add(foreignReport.ReportInfo, foreignReport);
                        }
                        continue;
                    }

                    // Relationships that are neither activity nor sub-asset types produce no
                    // reports at all.
                    if (fore.ForeignInitializer.Type.IsRoadsoftSubAssetType())
                    {
                        foreach (var foreignReport in AssembleSubAssetReports(dbSet, fore, reportFormSettings, printScreenSubReports))
                        {
                            reports.Add(foreignReport.ReportInfo, foreignReport);
                        }
                    }

                }
            });

            return reports;
        }

        /// <summary>
        /// Returns the sub-asset history report followed by its aggregate summary; the history
        /// report is also appended to the caller's print-screen list.
        /// </summary>
        public static IEnumerable<ReportAssembler> AssembleSubAssetReports<TShape>(this RoadsoftShapeDBSet<TShape> dbSet,
            IRelationshipResolver foreign, EntityMirrorModuleSettings reportFormSettings, List<ISubEntityReport> printScreenSubReports)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            List<ReportAssembler> reports = new List<ReportAssembler>();
            var history = BuildSubAssetReport(dbSet, foreign, reportFormSettings);

            reports.Add(history);
            printScreenSubReports.Add(history);

            // The aggregate summary is built in the SubInventoryReport family so its ID is
            // distinct from activity aggregates for the same table.
            var aggregates = BuildAggregateTypeReports(dbSet,
                reportFormSettings, ReportFamily.SubInventoryReport, foreign);

            foreach (var aggregate in aggregates)
            {
                reports.Add(aggregate);
            }

            return reports;
        }

        /// <summary>
        /// Builds a sub-inventory report listing the related records of the filtered assets; unlike
        /// the activity reports it has no work order handling.
        /// </summary>
        private static SubEntityReport<TShape> BuildSubAssetReport<TShape>(RoadsoftShapeDBSet<TShape> dbSet, IRelationshipResolver foreign,
            EntityMirrorModuleSettings reportFormSettings)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            // The ID comes from the SubInventoryReport family and the related table name, with
            // null for the third BuildReportID argument.
            var reportID = RoadsoftShapeDBSetReportExtensions.BuildReportID(ReportFamily.SubInventoryReport, foreign.ForeignInitializer.Table.Name, null);

            var hostAssetName = dbSet.RoadsoftLayerType.Description;
            var foreignTypeDescriptor = foreign.ForeignInitializer.Type.DisplayName();
            var foreignTableDescriptor = foreignTypeDescriptor ?? "";
            // For a layer described as "Sign" and a related type shown as "Supports", this yields
            // "Report of all supports for filtered sign(s)".
            var title = $"Report of all {foreignTypeDescriptor.ToLower()} for filtered {hostAssetName.ToLower()}(s)";
            var reportTitle = $"{hostAssetName} {foreignTableDescriptor} Report";
            var reportInstructions = $"Provides location information and {foreignTypeDescriptor.ToLower()} for all {hostAssetName.ToLower()}(s) in the filter.";
            var reportTypeText = foreignTypeDescriptor;
            var singleRecReportTitle = "";
            var singleRecReportIntructions = "";
            var detailsTitle = "";
            // The asset ID column is shown and sub reports may be opened from this report.
            bool reportAssetIDColumnTitle = true;
            bool allowSubReportsFromReport = true;

            var reportInfo = new ReportInfo(reportID, foreignTableDescriptor, reportTitle, reportInstructions,
                reportTypeText, reportAssetIDColumnTitle, allowSubReportsFromReport, singleRecReportTitle, singleRecReportIntructions,
                detailsTitle, dbSet.RoadsoftLayerType);

            // Build detail fields function for history report
            Func<IRelationshipResolver, ReportAssembler, SubEntityReport<TShape>.DetailFieldsAndQuery> getDetailFieldsAndQuery = (fore, assembler) =>
            {
                string tableKey;
                SubReportQueryKey queryKey;
                // The delegate runs later with whatever resolver and assembler the report
                // supplies, and calls BuildReportSubEntityDetailFields without the extra boolean
                // that the most recent report passes as true.
                var fields = RoadsoftShapeDBSetReportExtensions.BuildReportSubEntityDetailFields<TShape>(dbSet, fore, out tableKey, out queryKey);
                return new SubEntityReport<TShape>.DetailFieldsAndQuery(tableKey, fields, queryKey);
            };
            
            return new SubEntityReport<TShape>(dbSet, reportInfo, foreign, reportFormSettings, getDetailFieldsAndQuery)
            {
                AssetName = hostAssetName, SubTitle = title
            };
        }

        /// <summary>
        /// Produces only a history report for a sub table of an activity; nothing is added to the
        /// print-screen list here.
        /// </summary>
        public static IEnumerable<ReportAssembler> AssembleColumnReverseReports<TShape>(this RoadsoftShapeDBSet<TShape> dbSet, IRelationshipResolver foreign,
            EntityMirrorModuleSettings reportFormSettings)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            List<ReportAssembler> reports = new List<ReportAssembler>();
            var history = BuildActivityHistoryReport(dbSet, foreign, reportFormSettings);
            reports.Add(history);

            return reports;
        }

        /// <summary>
        /// Assembles the reports for an activity table related to the asset: a history report, a most recent report,
        /// history reports for the activity's own sub tables, and an aggregate summary report.
        /// The most recent report is also added to the print screen sub reports.
        /// </summary>
        public static IEnumerable<ReportAssembler> AssembleActivityReports<TShape>(this RoadsoftShapeDBSet<TShape> dbSet, IRelationshipResolver foreign,
            EntityMirrorModuleSettings reportFormSettings, List<ISubEntityReport> printScreenSubReports)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            List<ReportAssembler> reports = new List<ReportAssembler>();
            // build history with no additional data requirements
            var history = BuildActivityHistoryReport(dbSet, foreign, reportFormSettings);
            // Only work orders hosted on DrainageStructure get a "Work Order Status" combo
            // property, bound to the history report's WorkOrderStatus; the detail-field delegate
            // in BuildActivityHistoryReport reads that value to filter rows.
            if (foreign.ForeignInitializer.Type.IsRoadsoftWorkOrderType() &&
                foreign.InputData.HostInitializer.Type == typeof(DrainageStructure))
            {
                var prop = new ObjectPropertyInstance("Work Order Status", "WorkOrderStatus", "", ViewType.RichTextComboBox)
                {
                    Value = history.WorkOrderStatus,
                    CustomViewBuilder = new LocalEnumViewBuilder(history, "WorkOrderStatus")
                };
                history.ReportProperties.Add(prop);
            }
            reports.Add(history);
            
            // BuildMostRecentActivityReport always constructs a SubEntityReport<TShape>, so this
            // cast holds.
            var mostRecent = BuildMostRecentActivityReport(dbSet, foreign, reportFormSettings);
            printScreenSubReports.Add((SubEntityReport<TShape>)mostRecent);
            reports.Add(mostRecent);

            //find sub tables of foreign initializer
            foreach (var fore in foreign.ForeignInitializer.RelationshipResolvers.Where(frdb => frdb.RelData.HasHostColumnsInForeignTable))
            {
                // Each sub-table report is added to the result and also attached, under the same
                // resolver, to both the most recent and the history report.
                foreach (var f in AssembleColumnReverseReports(dbSet, fore, reportFormSettings))
                {
                    reports.Add(f);

                    mostRecent.AddSubReport(fore, f);
                    history.AddSubReport(fore, f);
                }
            }

            // The activity aggregate uses the ActivityReport family, while sub-asset aggregates
            // use SubInventoryReport.
            var aggregates = BuildAggregateTypeReports(dbSet,
                 reportFormSettings, ReportFamily.ActivityReport, foreign);

            foreach (var aggregate in aggregates)
            {
                reports.Add(aggregate);
            }
            
            return reports;
        }

        /// <summary>
        /// Builds one aggregate summary report, returned as a single-element list; with no resolver
        /// it summarizes the layer's own table instead of a related table.
        /// </summary>
        internal static IEnumerable<ReportAssembler> BuildAggregateTypeReports<TShape>(RoadsoftShapeDBSet<TShape> dbSet,
            EntityMirrorModuleSettings reportFormSettings, ReportFamily reportFamily, IRelationshipResolver foreign = null)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            string reportID;
            string hostAssetName;
            string foreignTypeDescriptor;
            string reportTitle;
            string bigReportHeader;

            // The ID is "Aggregate" plus the related table name, and the header offers grouping on
            // either the related type or the host asset.
            if (foreign != null)
            {
                reportID = RoadsoftShapeDBSetReportExtensions.BuildReportID(reportFamily, $"Aggregate{foreign.ForeignInitializer.Table.Name}");
                hostAssetName = dbSet.RoadsoftLayerType.Description;
                foreignTypeDescriptor = foreign.ForeignInitializer.Type.DisplayName();
                bigReportHeader = $"Summarizes by an aggregate function on a field. Optionally allows grouping by " +
                    $"a field on the {foreignTypeDescriptor.ToLower()} or {hostAssetName.ToLower()}";
            }
            else
            {
                // Without a resolver the layer's own table name is used and the descriptor equals
                // the host asset name, so grouping is offered only on the asset.
                reportID = RoadsoftShapeDBSetReportExtensions.BuildReportID(reportFamily, $"Aggregate{dbSet.EntityInitializer.Table.Name}");
                hostAssetName = dbSet.RoadsoftLayerType.Description;
                foreignTypeDescriptor = hostAssetName;
                bigReportHeader = $"Summarizes by an aggregate function on a field. Optionally allows grouping by " +
                 $"a field on the {foreignTypeDescriptor.ToLower()}";
            }

            // With a descriptor of "Inspection" and a host of "Culvert", the short title is
            // "Inspection Summary" and the full title becomes "Culvert Inspection Summary Report".
            reportTitle = $"{foreignTypeDescriptor} Summary";

            var title = reportTitle;
            var reportTypeText = foreignTypeDescriptor;
            var singleRecReportTitle = "";
            var singleRecReportIntructions = "";
            var detailsTitle = "";
            // Aggregate reports have no asset ID column and allow no sub reports.
            bool reportAssetIDColumnTitle = false;
            bool allowSubReportsFromReport = false;

            var reportInfo = new ReportInfo(reportID, reportTitle, $"{hostAssetName} {reportTitle} Report", bigReportHeader,
                reportTypeText, reportAssetIDColumnTitle, allowSubReportsFromReport, singleRecReportTitle, singleRecReportIntructions, detailsTitle,
                dbSet.RoadsoftLayerType);

            ObjectPropertyInstance ageratesPGroup;
            Dictionary<LookupValue, ObjectPropertyInstance> ageratestPList;
            ObjectPropertyInstance ageratesParameterList;
            Dictionary<LookupValue, ObjectPropertyInstance> aggregatesOrderbyList;

            // BuildTypeAggregateOptionsForReport fills four option objects from the layer and the
            // optional resolver; they are passed unchanged to the AggregateReport constructor.
            dbSet.BuildTypeAggregateOptionsForReport(out ageratesPGroup, out ageratestPList,
                out ageratesParameterList, out aggregatesOrderbyList, foreign);

            ReportAssembler report = new AggregateReport<TShape>(dbSet, reportInfo, reportFormSettings, 
                ageratesPGroup, ageratestPList, ageratesParameterList, aggregatesOrderbyList, foreign)
            {
                AssetName = hostAssetName,
                SubTitle = title
            };
            return new List<ReportAssembler>() { report };
        }
        /// <summary>
        /// Builds the report showing the latest related activity per filtered asset, returned as
        /// ReportAssembler though its concrete type is SubEntityReport&lt;TShape&gt;.
        /// </summary>
        private static ReportAssembler BuildMostRecentActivityReport<TShape>(RoadsoftShapeDBSet<TShape> dbSet, 
            IRelationshipResolver foreign, EntityMirrorModuleSettings reportFormSettings)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            // The ID is "MostRecent" plus the related table name, which keeps it apart from the
            // history report's "<table>History" ID in the same family.
            var reportID = RoadsoftShapeDBSetReportExtensions.BuildReportID(ReportFamily.ActivityReport, $"MostRecent{foreign.ForeignInitializer.Table.Name}");
            var hostAssetName = dbSet.RoadsoftLayerType.Description;
            var foreignTypeDescriptor = foreign.ForeignInitializer.Type.DisplayName();
            var reportTitle = $"Latest {foreignTypeDescriptor}";
            var title = $"Most recent {foreignTypeDescriptor.ToLower()} performed for filtered {hostAssetName.ToLower()}(s)";
            var bigReportHeader = $"{hostAssetName} {reportTitle} Report";
            var reportInstructions = $"Provides available location information and most recent {foreignTypeDescriptor.ToLower()} for all {hostAssetName.ToLower()}(s) in the filter.";
            var reportTypeText = foreignTypeDescriptor;
            var singleRecReportTitle = "";
            var singleRecReportIntructions = "";
            var detailsTitle = "";
            bool reportAssetIDColumnTitle = true;
            // This report is flagged as not allowing sub reports from it, even though
            // AssembleActivityReports still attaches sub-table reports to it.
            bool allowSubReportsFromReport = false;

            var reportInfo = new ReportInfo(reportID, reportTitle, bigReportHeader, reportInstructions,
                reportTypeText, reportAssetIDColumnTitle, allowSubReportsFromReport, singleRecReportTitle, singleRecReportIntructions,
                detailsTitle, dbSet.RoadsoftLayerType);

            // Build detail fields function for most recent report
            Func<IRelationshipResolver, ReportAssembler, SubEntityReport<TShape>.DetailFieldsAndQuery> getDetailFieldsAndQuery = (fore, assembler) =>
            {
                string tableKey;
                SubReportQueryKey queryKey;
                // The only difference from the sub-asset delegate is the true passed as the fifth
                // argument.
                var fields = RoadsoftShapeDBSetReportExtensions.BuildReportSubEntityDetailFields<TShape>(dbSet, fore, out tableKey, out queryKey, true);
                return new SubEntityReport<TShape>.DetailFieldsAndQuery(tableKey, fields, queryKey);
            };
            
            return new SubEntityReport<TShape>(dbSet, reportInfo, foreign, reportFormSettings, getDetailFieldsAndQuery)
            {
                AssetName = hostAssetName,
                SubTitle = title
            };
        }

        /// <summary>
        /// Builds the full activity history report; it is used both for the main activity
        /// relationship and for each of the activity's sub tables.
        /// </summary>
        private static SubEntityReport<TShape> BuildActivityHistoryReport<TShape>(RoadsoftShapeDBSet<TShape> dbSet,
            IRelationshipResolver foreign, EntityMirrorModuleSettings reportFormSettings)
            where TShape : class, IMirrorableShapeEntity, new()
        {
            // The ID is the related table name followed by "History" in the ActivityReport family.
            var reportID = RoadsoftShapeDBSetReportExtensions.BuildReportID(ReportFamily.ActivityReport, $"{foreign.ForeignInitializer.Table.Name}History");
            var hostAssetName = dbSet.RoadsoftLayerType.Description;
            var foreignTypeDescriptor = foreign.ForeignInitializer.Type.DisplayName();
            var reportTitle = $"{foreignTypeDescriptor} History";
            var title = $"History of all {foreignTypeDescriptor.ToLower()} activity performed for filtered {hostAssetName.ToLower()}(s)";
            var bigReportHeader = $"{hostAssetName} {reportTitle} Report";
            var reportInstructions = $"Provides location information and {foreignTypeDescriptor.ToLower()} history for all {hostAssetName.ToLower()}(s) in the filter.";
            var reportTypeText = foreignTypeDescriptor;
            var singleRecReportTitle = "";
            var singleRecReportIntructions = "";
            var detailsTitle = "";
            bool reportAssetIDColumnTitle = true;
            bool allowSubReportsFromReport = true;

            var reportInfo = new ReportInfo(reportID, reportTitle, bigReportHeader, reportInstructions,
                reportTypeText, reportAssetIDColumnTitle, allowSubReportsFromReport, singleRecReportTitle,
                singleRecReportIntructions, detailsTitle, dbSet.RoadsoftLayerType);
            
            // Build detail fields function for history report
            Func<IRelationshipResolver, ReportAssembler, SubEntityReport<TShape>.DetailFieldsAndQuery> getDetailFieldsAndQuery = (fore, assembler) =>
            {
                // The resolver given to the delegate may differ from the one the report was built
                // with, so the DrainageStructure and work order checks are repeated here against
                // it.
                var hostInitializerType = fore.InputData.HostInitializer.Type;

                // Reflection returns null when the host type has no public ExternalUniqueID
                // property, which disables the extra column below.
                var externalUniqueID = hostInitializerType.GetProperty("ExternalUniqueID");
                string externalUniqueIDValuesQuery = null;

                // For a host table key "DS" the fragment is "DS.ExternalUniqueID, ", passed
                // through as additional select text.
                if (externalUniqueID != null && fore.InputData.HostInitializer.Type == typeof(DrainageStructure) && fore.ForeignInitializer.Type.IsRoadsoftWorkOrderType())
                {
                    externalUniqueIDValuesQuery =
                        $"{fore.InputData.HostInitializer.TableKey}.ExternalUniqueID, ";
                }

                string whereClause = null;
                // Any SubEntityReport<TShape> matches here, not only the most recent report, so
                // the history report's selected status also drives the filter.
                if (assembler is SubEntityReport<TShape> mostRecent)
                {
                    // A status other than All becomes an equality filter on the enum value minus
                    // one; a status whose integer value is 3 gives "WorkOrderStatus0.ID = 2", and
                    // All gives no filter.
                    whereClause = (mostRecent.WorkOrderStatus != WorkOrderStatuses.All
                        ? $"WorkOrderStatus0.ID = {(int)mostRecent.WorkOrderStatus - 1}"
                        : null);
                }

                string tableKey;
                SubReportQueryKey queryKey;
                // False is passed for the flag that the most recent report sets, followed by the
                // optional select fragment and where clause, either of which may be null.
                var fields = RoadsoftShapeDBSetReportExtensions.BuildReportSubEntityDetailFields<TShape>(dbSet, fore,
                    out tableKey, out queryKey, false, externalUniqueIDValuesQuery, whereClause);

                // Picks the first field whose display name contains "id" in any letter case; the
                // new column is appended to it.
                var idField = fields.Where((ReportDetailField detail) => detail.FieldName.ToLower().Contains("id"))?.FirstOrDefault();

                // The extra column is added only when the property exists, the host is
                // DrainageStructure, the related type is a work order and an ID field was found.
                if (externalUniqueID != null && fore.InputData.HostInitializer.Type == typeof(DrainageStructure) && fore.ForeignInitializer.Type.IsRoadsoftWorkOrderType() && idField != null)
                {
                    // Groups the host table by ExternalUniqueID and orders by length descending,
                    // so the single returned row holds the longest value; no row leaves
                    // LongestValue empty.
                    DataRow row = DALUtils.Inline.GetDataRow(dbSet.ConnectionProvider, $@"SELECT top 1 ExternalUniqueID, 
                                                                                             max(len(ExternalUniqueID)) AS high 
                                                                                          FROM {fore.InputData.HostInitializer.TableKey} 
                                                                                          Group By ExternalUniqueID 
                                                                                          ORDER BY high DESC");
                    string longestValue = "";
                    if (row != null)
                    {
                        longestValue = row["ExternalUniqueID"].ToSafeString();
                    }

                    // The new column goes just before the first LookupComboBox field, and First
                    // throws InvalidOperationException when the list has none; its Index is one
                    // past the current highest, and its names come from the property's Column,
                    // DisplayName and Abbreviation attributes.
                    fields.Insert(fields.IndexOf(fields.Where((ReportDetailField field) => field.ViewType == ViewType.LookupComboBox)
                        .First()), new ReportDetailField()
                    {
                        AllowWrap = false,
                        AppendTo = idField,
                        DataType = externalUniqueID.PropertyType,
                        FieldColumnName = externalUniqueID.GetCustomAttribute<ColumnAttribute>().Name,
                        FieldName = externalUniqueID.GetCustomAttribute<DisplayNameAttribute>().DisplayName,
                        FieldNameAbbreviation = externalUniqueID.GetCustomAttribute<AbbreviationAttribute>().Abbreviation,
                        GroupNumber = 0,
                        HasGroup = false,
                        Index = fields.Max((ReportDetailField detail) => detail.Index) + 1,
                        LongestValue = longestValue,
                        ViewType = ViewType.String
                    });
                }

                // The table key and query key come from BuildReportSubEntityDetailFields, while
                // the field list may now hold the inserted column.
                return new SubEntityReport<TShape>.DetailFieldsAndQuery(tableKey, fields, queryKey);
            };
            
            // The resolver passed here is the one later handed to the delegate when the report
            // builds its main details.
            return new SubEntityReport<TShape>(dbSet, reportInfo, foreign, reportFormSettings, getDetailFieldsAndQuery)
            {
                AssetName = hostAssetName,
                SubTitle = title
            };
        }
    }
}
