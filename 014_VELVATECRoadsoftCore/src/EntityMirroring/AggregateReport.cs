/*
 * Builds an aggregate summary report over one shape table, or over a related table when a
 * relationship resolver is given. The user picks an aggregate function, a summary field and a
 * group-by field. The constructor seeds these pickers from the first entries of the option
 * dictionaries. It then either restores them from saved per-table settings or saves their defaults
 * as new settings. Picker change handlers swap the choices of the dependent picker, drop cached
 * results and keep the saved settings in step. One InitReport call produces the query, detail
 * fields and data set together, and they stay cached until a picker change or
 * GenerateReportDataSet clears them.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// With a relationship resolver, the target type and the settings key come from the related
    /// table, while ModuleName still uses the display name of T.
    /// </summary>
    internal class AggregateReport<T> : ReportAssembler where T : class, IMirrorableShapeEntity, new()
    {
        private readonly RoadsoftShapeDBSet<T> _DBSet;
        private readonly ObjectPropertyInstance _AggFunctionSelector;
        private readonly Dictionary<LookupValue, ObjectPropertyInstance> _AggregatePropertyOptions;
        private readonly ObjectPropertyInstance _GroupBySource;
        private readonly Dictionary<LookupValue, ObjectPropertyInstance> _GroupByPropertyOptions;
        private readonly IRelationshipResolver _Foreign;
        private readonly AggregateReportSettings _Settings;

        public AggregateReport(RoadsoftShapeDBSet<T> dbSet, ReportInfo reportInfo, EntityMirrorModuleSettings reportFormSettings,
            ObjectPropertyInstance aggFunctionSelector, Dictionary<LookupValue, ObjectPropertyInstance> aggregatePropertyOptions,
            ObjectPropertyInstance groupByPropertySourceSelector, Dictionary<LookupValue, ObjectPropertyInstance> groupByPropertyOptions, IRelationshipResolver foreign = null)
            : base(reportFormSettings, dbSet)
        {
            ReportFields = new List<ReportField>();
            // This key selects the stored AggregateReportSettings, so each table, shape or
            // related, keeps its own saved picker choices.
            string dbSetTableKey;
            if (foreign == null)
            {
                TargetType = typeof(T);
                FieldViewSettings = reportFormSettings.ModulePropertyGridAssetFieldViewSettings;
                dbSetTableKey = dbSet.EntityInitializer.TableKey;
            }
            else
            {
                dbSetTableKey = foreign.ForeignInitializer.TableKey;
                TargetType = foreign.ForeignInitializer.Type;
            }

            _DBSet = dbSet;
            _AggFunctionSelector = aggFunctionSelector;
            // A new function choice replaces the summary picker's choices and value with those of
            // the matching aggregatePropertyOptions entry; the group-by source below does the same
            // for the group-by picker.
            _AggFunctionSelector.PropertyChanged += _AggregationTypeNotifyPropertyChanged;
            _GroupBySource = groupByPropertySourceSelector;
            _GroupBySource.PropertyChanged += _GroupBySourceNotifyPropertyChanged;

            _AggregatePropertyOptions = aggregatePropertyOptions;
            _GroupByPropertyOptions = groupByPropertyOptions;
            // Both option dictionaries must be non-empty, because First() throws on an empty one;
            // the summary picker starts with the label, choices and value of the first aggregate
            // entry.
            _SummaryField = new ObjectPropertyInstance(_AggregatePropertyOptions.First().Value.Label, "", ViewType.Picker, 0, null, 3)
            {
                PickerOptions = "ValueOptions",
                ValueOptions = _AggregatePropertyOptions.First().Value.ValueOptions,
                Value = _AggregatePropertyOptions.First().Value.Value
            };
            _GroupByField = new ObjectPropertyInstance(_GroupByPropertyOptions.First().Value.Label, "", ViewType.Picker, 0, null, 3)
            {
                PickerOptions = "ValueOptions",
                ValueOptions = _GroupByPropertyOptions.First().Value.ValueOptions,
                Value = _GroupByPropertyOptions.First().Value.Value
            };

            _Foreign = foreign;

            ReportInfo = reportInfo;

            List<PropertyInstanceBase> reportProps = new List<PropertyInstanceBase>()
            {
                _AggFunctionSelector,
                _SummaryField
            };

            // The source selector appears only when there is more than one group-by source, so the
            // property list holds three or four pickers, e.g. three with a single source.
            if (_GroupByPropertyOptions.Count > 1)
            {
                reportProps.Add(_GroupBySource);
            }

            reportProps.Add(_GroupByField);

            var settings = (EntityMirrorReportFormSettings)reportFormSettings.ReportFormSettings;
            // With no saved settings for this table, the current picker defaults are captured into
            // a new settings object and stored; otherwise the saved strings are pushed back into
            // the pickers.
            if (!settings.GetAggregateReportSettings(dbSetTableKey, out AggregateReportSettings aggregateSetting))
            {
                aggregateSetting = new AggregateReportSettings();
                aggregateSetting.AggregateEntityKey = dbSetTableKey;
                UpdateSettings(aggregateSetting);
                settings.AddOrUpdateAggregateReportSettings(aggregateSetting);
            }
            else
            {
                RoadsoftShapeDBSetAggregateReportExtensions.ApplySettingStrings(_SummaryField, _GroupBySource, _GroupByField, aggregateSetting.SummaryField, aggregateSetting.GroupingFieldSource, aggregateSetting.GroupByField);
            }
            _Settings = aggregateSetting;

            // These handlers are attached after _Settings is assigned, so UpdateSettings always
            // has an object to write into; from here on each picker change is written to the
            // settings.
            PropertyChangedEventHandler handler = _AggregateSettingsPropertyChanged;
            _SummaryField.PropertyChanged += handler;
            _GroupBySource.PropertyChanged += handler;
            _GroupByField.PropertyChanged += handler;

            ReportProperties = reportProps;
        }
        
        /// <summary>
        /// Turns the three picker selections into strings and writes them into the given settings
        /// object, both for the first defaults and on each later change.
        /// </summary>
        private void UpdateSettings(AggregateReportSettings settings)
        {
            RoadsoftShapeDBSetAggregateReportExtensions.GetSettingStrings(_SummaryField, _GroupBySource, _GroupByField, out string summaryFields, out string groupBySource, out string groupByField);
            settings.GroupByField = groupByField;
            settings.SummaryField = summaryFields;
            settings.GroupingFieldSource = groupBySource;
        }

        private IEnumerable<ReportDetailField> _ReportDetailFields;

        public override IEnumerable<ReportDetailField> ReportDetailFields
        {
            get
            {
                // Query, detail fields and data set are filled by the same InitReport call, so
                // reading any of them builds all three.
                if (_ReportDetailFields == null) InitReport();
                return _ReportDetailFields;
            }
        }

        public override IEnumerable<ReportField> ReportFields { get; }

        /// <summary>
        /// The property getters call this with no connection and unfiltered; GenerateReportDataSet
        /// passes its own connection and filter flag through to the aggregate builder.
        /// </summary>
        private void InitReport(SqlConnection connection = null, bool isFiltered = false)
        {
            try
            {
                _ReportDetailFields =
                    _DBSet.AggregateReport(
                        _AggFunctionSelector,
                        _SummaryField,
                        _GroupBySource,
                        _GroupByField,
                        out string query, out DataSet data, out string userSubHeading, _Foreign,
                        connection, isFiltered);

                // The builder's subheading and the report title become the user headings, and
                // UseDefinedHeadings is switched on so these are the ones shown.
                ReportInfo.UserSubHeading = userSubHeading;
                ReportInfo.UserHeading = ReportInfo.Title;
                ReportInfo.UseDefinedHeadings = true;

                _Query = query;
                _DataSet = data;
            }
            catch (InvalidReportConfigurationException ex)
            {
                // A bad picker combination only shows a message; the cached members stay null, so
                // the next read runs the build again.
                MessageBox.Show(ex.Issue, "Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public override DataSet GenerateReportDataSet(SqlConnection connection, bool isFiltered)
        {
            // Clearing all three caches forces a fresh build with this connection and filter flag,
            // even when a property getter already built the report unfiltered.
            _ReportDetailFields = null;
            _Query = null;
            _DataSet = null;
            return GetDataSet(connection, isFiltered);
        }

        public override SubReportQueryKey SubReportQueryKey { get; }

        private DataSet _DataSet;
        private DataSet GetDataSet(SqlConnection connection, bool isFiltered)
        {
            if (_DataSet == null) InitReport(connection, isFiltered);
            return _DataSet;
        }

        private string _ModuleName;
        private readonly ObjectPropertyInstance _SummaryField;
        private readonly ObjectPropertyInstance _GroupByField;

        protected override string ModuleName => _ModuleName ?? (_ModuleName = typeof(T).DisplayName());

        private string _Query;
        public override string Query
        {
            get
            {
                if (_Query == null) InitReport();
                return _Query;
            }
        }

        private void _AggregationTypeNotifyPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "Value")
            {
                // The selector's value is a LookupValue key into aggregatePropertyOptions; the
                // matching entry gives the summary picker its new choices and default.
                var selectAggLookup = (LookupValue)_AggFunctionSelector.Value;
                _AggregatePropertyOptions.TryGetValue(selectAggLookup, out ObjectPropertyInstance aggObject);
                _SummaryField.ValueOptions = aggObject.ValueOptions;
                _SummaryField.Value = aggObject.Value;
                // The cached query and detail fields are cleared so the next read rebuilds them
                // for the new function.
                _Query = null;
                _ReportDetailFields = null;
            }
        }

        private void _AggregateSettingsPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only ValueAsObject notifications are written to the settings; the Value
            // notifications drive the dependent pickers instead.
            if (args.PropertyName == "ValueAsObject")
            {
                UpdateSettings(_Settings);
            }
        }

        private void _GroupBySourceNotifyPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "Value")
            {
                // Same as the function handler: the chosen source's groupByPropertyOptions entry
                // gives the group-by picker its choices and default, and the cached query and
                // detail fields are dropped.
                var selectGroupByLookup = (LookupValue)_GroupBySource.Value;
                _GroupByPropertyOptions.TryGetValue(selectGroupByLookup, out ObjectPropertyInstance aggObject);
                _GroupByField.ValueOptions = aggObject.ValueOptions;
                _GroupByField.Value = aggObject.Value;
                _Query = null;
                _ReportDetailFields = null;
            }
        }
    }
}
