/*
 * Builds and runs count reports over a shape entity set, optionally through one related foreign
 * entity set, and turns the SQL results into a pivoted DataSet plus one column description per
 * pivot column. BuildTypeAggregateOptionsForReport fills picker objects whose selectable values
 * carry either an AggregateReportOption or an IDBSet in their Context. AggregateReport later reads
 * those same selections back, rejects an identical aggregate and group-by choice, and dispatches
 * by three things: whether a foreign resolver is used, which set the grouping comes from, and
 * whether each property is a lookup. Each builder composes a T-SQL string, runs it with an
 * @IsFiltered parameter on the given connection or on the set's connection provider, and passes
 * the rows to one of two pivot routines. GetSettingStrings and ApplySettingStrings save and
 * restore the picker selections by their Description text.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Exceptions;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
   public static partial class RoadsoftShapeDBSetAggregateReportExtensions
   {
      /// <summary>
      /// Produces four pickers for a summary report: the function picker, a map from the function
      /// value to its field picker, the grouping-source picker, and a map from each grouping source
      /// to its field picker. The lookup values inside them carry the contexts that AggregateReport
      /// casts back, so that method must be fed pickers built here. When foreign is given, the
      /// aggregate fields and the first grouping source come from the foreign set, and a second
      /// grouping source lists the shape's own fields.
      /// </summary>
      public static void BuildTypeAggregateOptionsForReport<T>(this RoadsoftShapeDBSet<T> shapeDBSet,
                                                               out ObjectPropertyInstance aggFunctionSelector, 
                                                               out Dictionary<LookupValue, ObjectPropertyInstance> aggregatePropertyOptions,
                                                               out ObjectPropertyInstance groupByPropertySource,
                                                               out Dictionary<LookupValue, ObjectPropertyInstance> groupByPropertyOptions,
                                                               IRelationshipResolver foreign = null) where T : class, IMirrorableShapeEntity, new()
      {

         // Each ContextLookupValue is given the list it is about to join, so its Lookup and Values
         // views can enumerate its siblings. Of the four function values, only countFunc is ever
         // added to aggFuncValues further down, and only when at least one count option exists.
         var aggFuncValues = new List<ContextLookupValue>();
         var sumFunc = new ContextLookupValue(aggFuncValues) { ID = 0, Description = "Sum", Context = SupportedAggregateFunction.Sum };
         var countFunc = new ContextLookupValue(aggFuncValues) { ID = 1, Description = "Count", Context = SupportedAggregateFunction.Count };
         var averageFunc = new ContextLookupValue(aggFuncValues) { ID = 2, Description = "Average", Context = SupportedAggregateFunction.Avg };
         var maxFunc = new ContextLookupValue(aggFuncValues) { ID = 3, Description = "Max", Context = SupportedAggregateFunction.Max };

         var groupByOptions = new List<ContextLookupValue>();
         // The "None" value has no Context, so when it is selected AggregateReport casts a null
         // group-by option and takes the ungrouped path.
         groupByOptions.Add(new ContextLookupValue(groupByOptions) { ID = 0, Description = "None" });

         var avgOptions = new List<ContextLookupValue>();
         var sumOptions = new List<ContextLookupValue>();
         var maxOptions = new List<ContextLookupValue>();
         var countOptions = new List<ContextLookupValue>();

         // Starts as the shape set itself. It is replaced by the foreign set when a resolver is
         // passed, and it then drives both the main option lists and the first grouping-source
         // entry.
         IDBSet groupByDBSet = shapeDBSet;

         List<ContextLookupValue> secondGroupByOptions = null;
         bool hasChildGroups = false;
         // build the options based possibly on one or none foreign types as well as the main grouping type
         // it's critical the the "None" option in the drop down is built 
         // as the 0th element.  Otherwise the user gets a strange summary report.
         if (foreign != null)
         {
            // Signals that a second grouping-source entry, pointing at the shape set, must be
            // added to the source picker.
            hasChildGroups = true;
            // Resolves the DBSet registered for the resolver's foreign initializer in the same
            // DBContext. A missing registration stops option building with
            // InvalidOperationException.
            groupByDBSet = shapeDBSet.DBContext.GetDBSet(foreign.ForeignInitializer);
            if (groupByDBSet == null)
            {
               throw new InvalidOperationException("Cannot build aggregate reorting on a type that does not have a DBSet entry in the shapeDBSet DBContext.");
            }

            // The shape-side group-by list. It gets its own "None" at ID 0 so the child picker
            // defaults to no grouping, just as the main list does.
            secondGroupByOptions = new List<ContextLookupValue>();
            secondGroupByOptions.Add(new ContextLookupValue(secondGroupByOptions) { ID = 0, Description = "None" });

            // The callback runs once per initializer that ForInheritanceChain supplies for the
            // shape entity. Every browsable column other than the key becomes a group-by option.
            // Unlike the main loop below, this loop has no ViewType filter. Each ID is the list
            // count taken before the add, so options after "None" are numbered 1, 2, 3 and so on,
            // matching their list position.
            shapeDBSet.EntityInitializer.ForInheritanceChain(initializer =>
            {
               var curTable = initializer.Table;


               foreach (var kvp in initializer.ColumnAttributes)
               {
                  var prop = kvp.Key;
                  var colAttr = kvp.Value;

                  if (!Object.Equals(prop, initializer.KeyPair.Key) && prop.IsBrowsable())
                  {
                     AggregateReportOption aggOpt = new AggregateReportOption(new PropertyDefinitionWrapper(prop));


                     secondGroupByOptions.Add(new ContextLookupValue(secondGroupByOptions) { ID = secondGroupByOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                  }

               }

               // A relationship only becomes an option when its foreign columns sit in the host
               // table, so it can be grouped on through a single column. The option wraps the
               // resolver, so its Name is the relationship name that the builders later match
               // against InputData.RelationshipName.
               foreach (var relRes in initializer.RelationshipResolvers)
               {
                  if (relRes.RelData.HasForeignColumnsInHostTable)
                  {
                     var relCol = relRes.RelData.RelationshipColumns.First();

                     AggregateReportOption aggOpt = new AggregateReportOption(relRes);
                     secondGroupByOptions.Add(new ContextLookupValue(secondGroupByOptions) { ID = secondGroupByOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });

                  }
               }
            });

            // When the foreign relationship uses a non-default junction table, the relationships
            // of the junction entity with host-table columns become count and group-by options.
            // The builders look up the same JunctionTable.EntityDescriptor.RelationshipResolvers
            // when a selected name is not found among the foreign type's own resolvers.
            if (foreign.RelData.HasJunctionTable)
               if (!foreign.RelData.JunctionTable.IsDefaultJunctionTable)
                  foreach (var rel in foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                  {
                     var aggOpt = new AggregateReportOption(rel);
                     if (rel.RelData.HasForeignColumnsInHostTable)
                     {
                        countOptions.Add(new ContextLookupValue(countOptions) { ID = countOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                        groupByOptions.Add(new ContextLookupValue(groupByOptions) { ID = groupByOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                     }

                  }
         }

         // Walks the grouping set's inheritance chain. These options belong to the foreign type
         // when a resolver was passed, and to the shape type otherwise. Only browsable, non-key
         // columns whose ViewType is not None take part.
         groupByDBSet.EntityInitializer.ForInheritanceChain(initializer =>
         {
            var curTable = initializer.Table;


            foreach (var kvp in initializer.ColumnAttributes)
            {
               var prop = kvp.Key;
               var colAttr = kvp.Value;

               if (!Object.Equals(prop, initializer.KeyPair.Key) && prop.IsBrowsable() && prop.ViewType() != ViewType.None)
               {
                  // A single option instance goes into each list that the column qualifies for.
                  // Picking that same field as both summary field and group-by field therefore
                  // yields the same reference, which AggregateReport's equality check catches.
                  AggregateReportOption aggOpt = new AggregateReportOption(new PropertyDefinitionWrapper(prop));

                  // The column type decides which function lists receive it. A DateTime column
                  // joins Max, a numeric column such as an int joins Max, Avg and Sum, and a
                  // string column joins Count. Every qualifying column joins the group-by list
                  // whatever its type.
                  if (prop.PropertyType == typeof(DateTime))
                  {
                     maxOptions.Add(new ContextLookupValue(maxOptions) { ID = maxOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                  }
                  else if (prop.PropertyType.IsNumeric())
                  {
                     maxOptions.Add(new ContextLookupValue(maxOptions) { ID = maxOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                     avgOptions.Add(new ContextLookupValue(avgOptions) { ID = avgOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                     sumOptions.Add(new ContextLookupValue(sumOptions) { ID = sumOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                  }
                  else if (prop.PropertyType == typeof(string))
                  {
                     countOptions.Add(new ContextLookupValue(countOptions) { ID = countOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                  }

                  groupByOptions.Add(new ContextLookupValue(groupByOptions) { ID = groupByOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
               }
            }

            // Relationship properties with their foreign columns in the host table can be both
            // counted and grouped on. In the SQL builders they become lookup joins whenever the
            // foreign type implements ILookupValue.
            foreach (var relRes in initializer.RelationshipResolvers)
            {
               if (relRes.RelData.HasForeignColumnsInHostTable)
               {
                  AggregateReportOption aggOpt = new AggregateReportOption(relRes);
                  countOptions.Add(new ContextLookupValue(countOptions) { ID = countOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
                  groupByOptions.Add(new ContextLookupValue(groupByOptions) { ID = groupByOptions.Count, Description = aggOpt.DisplayName, Context = aggOpt });
               }
            }
         });

         // Keyed by the countFunc lookup value, which is also the value shown in the function
         // picker. The only entry is the count field picker, and it is added only when at least
         // one count option exists.
         aggregatePropertyOptions = new Dictionary<LookupValue, ObjectPropertyInstance>();
         if (countOptions.Any())
         {
            // The "Summary Field" picker lists the count options in discovery order and defaults
            // to the first one found.
            var countAggFieldOptInst = new ObjectPropertyInstance("Summary Field", "", ViewType.Enumerable, 0, null, 3)
            {

               PickerOptions = "ValueOptions",
               ValueOptions = countOptions,
               Value = countOptions.First()
            };
            aggregatePropertyOptions.Add(countFunc, countAggFieldOptInst);
            // countFunc is added to the function list only here. If no count option was found,
            // aggFuncValues stays empty.
            aggFuncValues.Add(countFunc);
         }


         // With aggFuncValues empty, First() throws InvalidOperationException, so option building
         // fails for a type that has no string columns and no qualifying relationships. Otherwise
         // Count is the default and only choice.
         aggFunctionSelector = new ObjectPropertyInstance("Summary Action", "", ViewType.Enumerable, 0, null, 3)
         {
            PickerOptions = "ValueOptions",
            ValueOptions = aggFuncValues,
            Value = aggFuncValues.First(),
            ReadonlyDefault = true

         };

         groupByPropertyOptions = new Dictionary<LookupValue, ObjectPropertyInstance>();

         // The grouping-source values carry the IDBSet itself as Context. AggregateReport compares
         // that set's initializer with the shape's to decide on which table the group-by field
         // lives. ID 0 is always the grouping set: the foreign set when a resolver was passed,
         // otherwise the shape set.
         var parentGroupFuncValues = new List<ContextLookupValue>();
         var contextLookupValue = new ContextLookupValue(parentGroupFuncValues) { ID = 0, Description = groupByDBSet.EntityInitializer.Type.GetTypeInfo().DisplayName(), Context = groupByDBSet };
         var parentGroupFunc = contextLookupValue;
         parentGroupFuncValues.Add(parentGroupFunc);
         // ValueOptions is a deferred OrderBy, so the display list is re-sorted by Description
         // each time it is enumerated. Value is taken from the unsorted list, whose first item is
         // "None", so the default stays "None" even when it does not sort first.
         var groupByOpt = new ObjectPropertyInstance("Group by Field", "", ViewType.Enumerable, 0, null, 3)
         {
            PickerOptions = "ValueOptions",
            ValueOptions = groupByOptions.OrderBy(clv => clv.Description),
            Value = groupByOptions.First()
         };
         groupByPropertyOptions.Add(parentGroupFunc, groupByOpt);

         // With a foreign resolver there are two sources. ID 0 is the foreign set with the
         // foreign-side field list, and ID 1 is the shape set with the shape-side list built
         // earlier.
         if (hasChildGroups)
         {
            var childLookupValue = new ContextLookupValue(parentGroupFuncValues) { ID = 1, Description = shapeDBSet.EntityInitializer.Type.GetTypeInfo().DisplayName(), Context = shapeDBSet };
            var childGroupFunc = childLookupValue;
            parentGroupFuncValues.Add(childGroupFunc);
            var childGroupByOpt = new ObjectPropertyInstance("Group by Field", "", ViewType.Enumerable, 0, null, 3)
            {
               PickerOptions = "ValueOptions",
               ValueOptions = secondGroupByOptions.OrderBy(clv => clv.Description),
               Value = secondGroupByOptions.First()
            };
            groupByPropertyOptions.Add(childGroupFunc, childGroupByOpt);
         }
         // The source picker defaults to the first source, which is the foreign set whenever a
         // resolver was given.
         var groupBySourceSelector = new ObjectPropertyInstance("Grouping Field Source", "", ViewType.Enumerable, 0, null, 3)
         {
            PickerOptions = "ValueOptions",
            ValueOptions = parentGroupFuncValues,
            Value = parentGroupFuncValues.First()
         };

         groupByPropertySource = groupBySourceSelector;

      }

      /// <summary>
      /// Runs the report described by the four picker selections and returns one ReportDetailField
      /// per pivot column. The outputs are the executed SQL, the DataSet holding the pivot, and a
      /// subheader that names the function and fields. Each picker's Value must be a
      /// ContextLookupValue of the kind BuildTypeAggregateOptionsForReport creates, or the casts
      /// throw InvalidCastException.
      /// </summary>
      public static IEnumerable<ReportDetailField> AggregateReport<T>(this RoadsoftShapeDBSet<T> shapeDBSet, ObjectPropertyInstance aggFunction, ObjectPropertyInstance aggregateProperty, ObjectPropertyInstance groupByPropertySource, ObjectPropertyInstance currentGroupByPropertyOption, out string query, out DataSet dataSet, out string reportSubHeader, IRelationshipResolver foreign = null, DbConnection connection = null, bool isFiltered = false) where T : class, IMirrorableShapeEntity, new()
      {
         // The enum name is later written into the subheader through String.Format, which gives
         // "Count" for the only function that is implemented.
         var aggregateFunction = (SupportedAggregateFunction)((ContextLookupValue)aggFunction.Value).Context;

         var aggregatePropertyInfo = (AggregateReportOption)((ContextLookupValue)aggregateProperty.Value).Context;
         var contextGroupByDBSet = (IDBSet)((ContextLookupValue)groupByPropertySource.Value).Context;
         // Selecting "None" gives a null here because that value has no Context. Null selects the
         // ungrouped builders below.
         var groupByPropertyInfo = (AggregateReportOption)((ContextLookupValue)currentGroupByPropertyOption.Value).Context;

         // AggregateReportOption does not overload ==, so this is a reference comparison. It fires
         // when the same option instance, shared by the count and group-by lists, is chosen in
         // both pickers.
         if (aggregatePropertyInfo == groupByPropertyInfo)
         {
            throw new InvalidReportConfigurationException("The aggregate property and group by property must not be the same value.");
         }

         // The foreign path is chosen when a resolver was passed and its foreign type is set.
         bool usingForeignGroup = foreign != null && foreign.ForeignInitializer.Type != null;

         // Without a foreign set, both properties belong to the shape table. "None" yields a
         // one-row count, and a selected group yields a shape-only two-way count.
         if (usingForeignGroup == false)
         {
            if (groupByPropertyInfo == null)
            {
               // For example, a count on a field displayed as "Status" gives "Summarized by Count
               // & Status".
               reportSubHeader = String.Format("Summarized by {0} & {1}", aggregateFunction, aggregatePropertyInfo.DisplayName);
               return BuildAssetAggregateReport(shapeDBSet, aggregateFunction, aggregatePropertyInfo, out query, out dataSet, connection, isFiltered);
            }
            else
            {
               reportSubHeader = String.Format("Summarized by {0} & {1} and Grouped by {2} on {3}",
                                             aggregateFunction,
                                             aggregatePropertyInfo.DisplayName,
                                             groupByPropertyInfo.DisplayName,
                                             contextGroupByDBSet.EntityInitializer.Type.DisplayName());
               return BuildAssetAggregateGroupByReport(shapeDBSet, aggregateFunction,
                                                      aggregatePropertyInfo,
                                                      groupByPropertyInfo,
                                                      out query, out dataSet, connection, isFiltered);
            }
         }
         else
         {
            // True when the chosen grouping source is the foreign set entry, whose initializer
            // differs from the shape's. Then the group-by field is read from the foreign type.
            // False means the shape set entry was chosen, so the field comes from the shape-side
            // list.
            var isGroupByType = shapeDBSet.EntityInitializer != contextGroupByDBSet.EntityInitializer;
            // The foreign DBSet is fetched again from the resolver here, rather than taken from
            // the grouping-source selection, because the aggregate field always belongs to the
            // foreign type in this path.
            var foreignDBSet = shapeDBSet.DBContext.GetDBSet(foreign.ForeignInitializer);

            if (groupByPropertyInfo != null)
            {
               if (isGroupByType)
               {
                  reportSubHeader = String.Format("Summarized by {0} & {1} and Grouped by {2} on {3}",
                                                aggregateFunction,
                                                aggregatePropertyInfo.DisplayName,
                                                groupByPropertyInfo.DisplayName,
                                                contextGroupByDBSet.EntityInitializer.Type.DisplayName());

                  // Both the counted field and the group field belong to the foreign type or its
                  // junction entity.
                  return BuildForeignAggregateGroupByForeign(shapeDBSet, foreignDBSet, aggregateFunction, aggregatePropertyInfo, groupByPropertyInfo, foreign,
                                                            out query, out dataSet, connection, isFiltered);

               }
               else
               {
                  reportSubHeader = String.Format("Summarized by {0} & {1} and Grouped by {2} on {3}",
                                                aggregateFunction,
                                                aggregatePropertyInfo.DisplayName,
                                                groupByPropertyInfo.DisplayName,
                                                contextGroupByDBSet.EntityInitializer.Type.DisplayName());
                  // The counted field belongs to the foreign side and the group field belongs to
                  // the shape table. The shape's association table links the two.
                  return BuildForeignAggregateGroupByShapeTable(shapeDBSet, foreignDBSet, aggregateFunction, aggregatePropertyInfo, groupByPropertyInfo, foreign,
                                                               out query, out dataSet, connection, isFiltered);
               }
            }
            else
            {
               reportSubHeader = String.Format("Summarized by {0} & {1}", aggregateFunction, aggregatePropertyInfo.DisplayName);
               return BuildForeignAggregateReport(shapeDBSet, foreignDBSet, aggregateFunction, aggregatePropertyInfo, foreign,
                                                 out query, out dataSet, connection, isFiltered);
            }
         }
      }

      /// <summary>
      /// The asset's own counterpart of BuildForeignAggregateReport: the shapes counted by the
      /// value of one of their own fields. Only Count is implemented.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildAssetAggregateReport<T>(RoadsoftShapeDBSet<T> shapeDBSet, SupportedAggregateFunction aggregateFunction,
                                                                                 AggregateReportOption aggregatePropertyInfo, out string query,
                                                                                 out DataSet dataSet, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         // Only Count is dispatched. Every other enum value throws ArgumentOutOfRangeException,
         // and each builder switch in this class follows the same rule.
         switch (aggregateFunction)
         {
            case SupportedAggregateFunction.Count:
               var aggCountAlias = "Count";
               // The value column's alias is also the key that the pivot reads each row's
               // description from. Its name is "agg" followed by the option name.
               var thisCountCol = "agg" + aggregatePropertyInfo.Name;
               var shapeTable = shapeDBSet.EntityInitializer.Table;
               var aggValue = AssetValueColumn(shapeDBSet, aggregatePropertyInfo, "aggLookup", out var aggJoin);
               // The expression is repeated in GROUP BY because SQL Server does not accept a
               // select-list alias there. The result is one row per distinct value with its
               // COUNT(*) under [Count]. Shapes whose lookup row is missing still appear, because
               // the join is a LEFT JOIN, and they are counted under a NULL value.
               query = "SELECT " + aggValue + " AS " + thisCountCol + ", COUNT(*) [" + aggCountAlias + "]\r\n" +
                       "   FROM " + shapeTable.Schema + "." + shapeTable.Name + aggJoin + "\r\n" +
                       "   GROUP BY " + aggValue;
               var table = ReadAggregate(shapeDBSet, query, connection, isFiltered);
               // The single-row pivot puts every value into one "Total" row, with one count column
               // per distinct value text.
               return BuildCountDataSetAndReports(table, thisCountCol, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType, aggCountAlias, out dataSet);
            default:
               throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, null);
         }
      }

      /// <summary>
      /// The asset's own counterpart of BuildForeignAggregateGroupByShapeTable: the shapes counted
      /// by the values of two of their own fields. Only Count is implemented.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildAssetAggregateGroupByReport<T>(RoadsoftShapeDBSet<T> shapeDBSet, SupportedAggregateFunction aggregateFunction,
                                                                                        AggregateReportOption aggregatePropertyInfo, AggregateReportOption groupByPropertyInfo,
                                                                                        out string query, out DataSet dataSet, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         switch (aggregateFunction)
         {
            case SupportedAggregateFunction.Count:
               var aggCountAlias = "Count";
               var thisAggCol = "agg" + aggregatePropertyInfo.Name;
               // The two-field variant groups on both expressions, so each row is one (summary
               // value, group value) pair with its count. Pairs that never occur are absent, not
               // zero.
               var thisGroupCol = "groupBy" + groupByPropertyInfo.Name;
               var shapeTable = shapeDBSet.EntityInitializer.Table;
               var aggValue = AssetValueColumn(shapeDBSet, aggregatePropertyInfo, "aggLookup", out var aggJoin);
               // Each lookup gets its own alias, so that the same lookup table can be joined
               // twice, once for each field, without a name clash.
               var groupValue = AssetValueColumn(shapeDBSet, groupByPropertyInfo, "groupByLookup", out var groupJoin);
               query = "SELECT " + aggValue + " AS " + thisAggCol + ", " + groupValue + " AS " + thisGroupCol + ", COUNT(*) [" + aggCountAlias + "]\r\n" +
                       "   FROM " + shapeTable.Schema + "." + shapeTable.Name + aggJoin + groupJoin + "\r\n" +
                       "   GROUP BY " + aggValue + ", " + groupValue;
               var table = ReadAggregate(shapeDBSet, query, connection, isFiltered);
               // In the pivot, the summary values become the columns and the group values become
               // the rows.
               return BuildCountWithGroupByDataSetAndReports(table, thisAggCol, thisGroupCol, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType,
                                                             groupByPropertyInfo.DisplayName, groupByPropertyInfo.PropertyType, aggCountAlias, out dataSet);
            default:
               throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, null);
         }
      }

      /// <summary>
      /// The expression of a shape field's value: the Description of its lookup row (joined under
      /// lookupAlias by the shape's relationship column), or the shape's own column.
      /// </summary>
      private static string AssetValueColumn<T>(RoadsoftShapeDBSet<T> shapeDBSet, AggregateReportOption option, string lookupAlias, out string join) where T : class, IMirrorableShapeEntity, new()
      {
         // Returns a column expression and fills join with the SQL needed to reach it. Callers
         // append join to their FROM clause and reuse the expression in SELECT and GROUP BY.
         var shapeTable = shapeDBSet.EntityInitializer.Table;
         var shapeTableName = shapeTable.Schema + "." + shapeTable.Name;
         if (option.IsLookupValue)
         {
            // A lookup option is resolved through the shape's relationship whose name matches the
            // option name. First() throws if there is no such relationship, or if the lookup type
            // has no column named "Description".
            var lookup = shapeDBSet.EntityInitializer.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, option.Name));
            var lookupTable = lookup.ForeignInitializer.Table;
            var lookupDescCol = lookup.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");
            // The lookup's key column is matched to the first relationship column on the shape
            // table. The result has the form " LEFT JOIN schema.table alias ON
            // alias.key=schema.shape.relcol", placed on its own line.
            join = "\r\n   LEFT JOIN " + lookupTable.Schema + "." + lookupTable.Name + " " + lookupAlias +
                   " ON " + lookupAlias + "." + lookup.ForeignInitializer.KeyPair.Value.Name + "=" + shapeTableName + "." + lookup.RelData.RelationshipColumns.First().Name;
            return lookupAlias + "." + lookupDescCol.Name;
         }

         join = "";
         // A plain option is matched by property name within the shape initializer's own
         // ColumnAttributes. The database column name from the attribute is what gets emitted, so
         // it may differ from the property name.
         var column = shapeDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == option.Name).Value;
         return shapeTableName + "." + column.Name;
      }

      /// <summary>
      /// Runs an aggregate query on the given connection, else on the set's connection provider;
      /// @IsFiltered is passed as to the other aggregate queries.
      /// </summary>
      private static DataTable ReadAggregate<T>(RoadsoftShapeDBSet<T> shapeDBSet, string query, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         // An explicit connection takes precedence over the set's connection provider. In both
         // cases the isFiltered flag is bound as the @IsFiltered parameter.
         return connection != null
            ? DAL.Inline.GetDataTable(connection, query, "@IsFiltered", isFiltered)
            : DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query, "@IsFiltered", isFiltered);
      }

      /// <summary>
      /// Ungrouped count over a field of the foreign type. Any function other than Count throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildForeignAggregateReport<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet, 
                                                                                   SupportedAggregateFunction aggregateFunction, 
                                                                                   AggregateReportOption aggregatePropertyInfo,
                                                                                   IRelationshipResolver foreign, out string query,
                                                                                   out DataSet dataSet, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         switch (aggregateFunction)
         {
            case SupportedAggregateFunction.Count:
               return BuildCountForeignProperty(shapeDBSet, foreignDBSet, aggregatePropertyInfo, foreign, out query, out dataSet, connection, isFiltered);
            default:
               throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, null);
         }
      }

      private static IEnumerable<ReportDetailField> BuildCountForeignProperty<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet, AggregateReportOption aggregatePropertyInfo, IRelationshipResolver foreign,
                                                                                 out string query, out DataSet dataSet, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         // "Count" is both the output column name and the name that the CASE in the outer query
         // tests for NULL. "COUNT(*)" is the literal aggregate text placed into the inner query.
         var aggCountAlias = "Count";
         string innerAggCountAlias = "COUNT(*)";

         string baseReportQuery;
         string thisCountCol;
         DataTable average;
         // A lookup field produces a zero-filled list of all lookup values, while a plain column
         // produces a bare GROUP BY. The two branches set query and thisCountCol differently, but
         // both feed the same pivot.
         if (aggregatePropertyInfo.IsLookupValue)
         {
            // The relationship is looked up first on the foreign type. If it is not there and the
            // foreign relationship has a non-default junction table, it is looked up on the
            // junction entity instead, and the counting join then targets the junction entity's
            // table.
            var foreignJoinGroup = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
            bool isUsingAssociationGroup = false;
            if (foreignJoinGroup == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinGroup = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
                  isUsingAssociationGroup = true;
               }
            }
            // The shape's relationship to the foreign type. First() throws if the shape has no
            // relationship whose foreign type is the foreign set's type.
            var sderef = shapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignDBSet.EntityInitializer.Type);


            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            var foreignTableRelCol = foreignJoinGroup.RelData.RelationshipColumns.First();
            var foreignTableDescCol = foreignJoinGroup.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");

            var lookTableKeyCol = foreignJoinGroup.ForeignInitializer.KeyPair.Value;
            var lookTable = foreignJoinGroup.ForeignInitializer.Table;


            // The key alias is used to join counts back to the value list. The description alias,
            // thisCountCol, is what the pivot reads as the column text, so it must be the one
            // passed to BuildCountDataSetAndReports.
            var thisAggCol = "agg" + lookTableKeyCol.Name;
            thisCountCol = "agg" + foreignTableDescCol.Name;
            var shapeTable = shapeDBSet.EntityInitializer.Table;
            var shapeAssocSchematic = sderef.RelData.JunctionTable.Table;
            var shapeAssocPk = sderef.RelData.JunctionTable.PrimaryColumn;
            var shapeAssocFk = sderef.RelData.JunctionTable.ForeignColumn;
            var curTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;

            var lookTableName = lookTable.Schema + "." + lookTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, lookTableName, null, null, null);
            var joinTableName = foreignTable.Schema + "." + foreignTable.Name;

            // With the association fallback, the relationship column lives on the junction
            // entity's table, so that table is counted instead of the foreign table.
            if (isUsingAssociationGroup)
            {
               joinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }

            // Every distinct key and description pair of the lookup table, whether or not any row
            // references it. This set is used twice: once as the source for counting and once as
            // the outer frame that supplies the zero rows.
            var allValuesInRelTableEither = "SELECT \r\n" +
                                                "                        DISTINCT \r\n" +
                                                "                              \r\n" +
                                                "                              " + lookTable.Schema + "." + lookTable.Name + "." + lookTableKeyCol.Name + " as " + thisAggCol +
                                                ", \r\n" +
                                                "                              " + lookTable.Schema + "." + lookTable.Name + "." + foreignTableDescCol.Name + " as " + thisCountCol +
                                                "\r\n" +
                                             "                     FROM " + lookTable.Schema + "." + lookTable.Name +
                                             "\r\n" +
                                             "                     " + limitaggjoin;

            var allValueCombosAlias = "allValueCombinations";
            // The INNER JOIN keeps only lookup values that some row of the join table references,
            // and counts those rows per lookup value. Values never referenced are dropped here and
            // restored by the outer query.
            baseReportQuery = "\r\n" +
                             "                  SELECT " + allValueCombosAlias + "." + thisCountCol + ", " + allValueCombosAlias + "." + thisAggCol +
                             ", " +
                             innerAggCountAlias + " [" + aggCountAlias + "]" +
                             "\r\n" +
                             "                     FROM (" + allValuesInRelTableEither + ") " + allValueCombosAlias +
                             "\r\n" +
                            "                        INNER JOIN " +
                            joinTableName + " ON " + joinTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." +
                            thisAggCol +
                            "\r\n" +
                             "                     GROUP BY " +
                            allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                            "                              " + allValueCombosAlias + "." + thisCountCol;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            // Each lookup value is LEFT JOINed to its count, and a NULL count becomes 0, so every
            // value appears and rows are ordered by description. For example, lookup values A, B
            // and C, with A referenced twice and C once, give A=2, B=0 and C=1.
            query = "\r\n" +
                   "            SELECT DISTINCT " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisCountCol + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + allValuesInRelTableEither + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + baseReportQuery + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisCountCol;
         }
         else
         {
            // A plain column on the foreign table is counted per distinct value with no
            // zero-filling and no ORDER BY. First() throws if the foreign initializer has no
            // property with the option's name.
            var propDesc = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == aggregatePropertyInfo.Name).Value;

            var keyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            var countTable = foreignDBSet.EntityInitializer.Table;

            thisCountCol = "agg" + propDesc.Name;

            query = "SELECT " + countTable.Schema + "." + countTable.Name + "." + propDesc.Name + " AS " + thisCountCol +
                    ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                    "                           FROM " + countTable.Schema + "." + countTable.Name + "\r\n" +
                    "                           GROUP BY " + countTable.Schema + "." + countTable.Name + "." + propDesc.Name + " ";
         }

         // Same connection rule as ReadAggregate: the given connection if any, else the set's
         // provider, with isFiltered bound as @IsFiltered.
         if (connection != null)
         {
            average = DAL.Inline.GetDataTable(connection, query,
               "@IsFiltered", isFiltered);
         }
         else
         {
            average = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query,
               "@IsFiltered", isFiltered);
         }

         return BuildCountDataSetAndReports(average, thisCountCol, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType, aggCountAlias, out dataSet);
      }

      /// <summary>
      /// Pivots a two-column result of (description, count) into a single-row table. Column 0 is
      /// "label", and each distinct description gets its own int column. It also returns a
      /// ReportDetailField for each column in column order, so that report fields can be bound by
      /// the generated column names.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildCountDataSetAndReports(DataTable table, 
         string aggDescAlias,
         string aggPropertyDisplayString, Type aggPropertyType,
         string aggCol,
         out DataSet dataSet)
      {

         // The DataTable is created first and added to the new DataSet. The caller receives the
         // DataSet through the out parameter, and its only table is this pivot.
         var ds = new DataTable();
         dataSet = new DataSet();
         dataSet.Tables.Add(ds);
         ds.Columns.Add("label");
         // NOTE: These values are passed around as references to columns in the report.  Don't wantonly
         // modify them after now unless you're going to change them throughout the process.
         var aggDescColumnsByCell = new Dictionary<string, string>();
         var LABELSmap = new Dictionary<string, string>();
         // Hack to clean up the dataset header names so they can be reach by the rdlc
         foreach (DataRow aRow in table.Rows)
         {
            string ddesc = aRow[aggDescAlias].ToString();
            string columnString;
            if (!aggDescColumnsByCell.TryGetValue(ddesc, out columnString))
            {
               columnString = "field" + ds.Columns.Count;
               aggDescColumnsByCell.Add(ddesc, columnString);
               LABELSmap.Add(columnString, ddesc);
               ds.Columns.Add(columnString, typeof(int));
            }
         }

         var dataPointsDictionary = new Dictionary<string, DataRow>();
         // Second pass: every row targets the single data row labelled "Total", so
         // dataPointsDictionary never holds more than that one key.
         foreach (DataRow aRow in table.Rows)
         {
            string origDesc = aRow[aggDescAlias].ToString();
            string columnString;
            aggDescColumnsByCell.TryGetValue(origDesc, out columnString);
            var origGroupBy = "Total";
            // The direct int cast needs the Count column to come back as int. COUNT(*) on SQL
            // Server returns int, and the CASE ... THEN 0 ELSE Count wrapper keeps that type.
            var value = (int)aRow[aggCol];

            DataRow dataPointInSet;
            if (!dataPointsDictionary.TryGetValue(origGroupBy, out dataPointInSet))
            {
               dataPointInSet = ds.NewRow();
               dataPointInSet["label"] = origGroupBy;
               ds.Rows.Add(dataPointInSet);
               dataPointsDictionary.Add(origGroupBy, dataPointInSet);
            }
            dataPointInSet[columnString] = value;
         }
         int fieldNum = 0;

         List<ReportDetailField> fieldsReturn = new List<ReportDetailField>();
         foreach (DataColumn column in ds.Columns)
         {
            // Column 0 is the label column and is described with the summary field's display name.
            // Its LongestValue is the longest row label, which here is "Total" once any row
            // exists. On equal lengths the Aggregate keeps the later key.
            if (fieldNum == 0)
            {
               string description = aggPropertyDisplayString;
               ReportDetailField colDetailInfo = new ReportDetailField()
               {
                  FieldName = description,
                  FieldNameAbbreviation = description,
                  FieldColumnName = column.ColumnName,
                  Index = (int)fieldNum,
                  LongestValue = dataPointsDictionary.Keys.Aggregate("", (max, cur) => max.Length > cur.Length ? max : cur)
               };

               fieldsReturn.Add(colDetailInfo);
            }
            else
            {

               string description;
               // Each value column takes its header back from LABELSmap, so the header shows the
               // original value text rather than the generated "fieldN" name.
               LABELSmap.TryGetValue(column.ColumnName, out description);
               ReportDetailField colDetailInfo = new ReportDetailField()
               {
                  FieldName = description,
                  FieldNameAbbreviation = description,
                  FieldColumnName = column.ColumnName,
                  Index = fieldNum,
                  LongestValue = "0000"
               };

               // For DateTime fields the header text is parsed again and shown as MM/dd/yyyy.
               // DateTime.Parse throws FormatException if the text cannot be read under the
               // current culture.
               if (typeof(DateTime) == aggPropertyType)
               {
                  colDetailInfo.FieldName = DateTime.Parse(colDetailInfo.FieldName).ToString("MM/dd/yyyy");
                  colDetailInfo.FieldNameAbbreviation = colDetailInfo.FieldName;
               }

               fieldsReturn.Add(colDetailInfo);
            }
            fieldNum++;
         }

         return fieldsReturn;
      }

      /// <summary>
      /// Count of a foreign-side field grouped by a shape-side field. Only Count is supported, and
      /// any other function throws ArgumentOutOfRangeException.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildForeignAggregateGroupByShapeTable<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet, SupportedAggregateFunction aggregateFunction, AggregateReportOption aggregatePropertyInfo, AggregateReportOption groupByPropertyInfo, IRelationshipResolver foreign, out string query, out DataSet dataSet, DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         switch (aggregateFunction)
         {
            case SupportedAggregateFunction.Count:
               return BuildCountForeignPropertyGroupByShapeProperty(shapeDBSet, foreignDBSet, aggregatePropertyInfo, groupByPropertyInfo, foreign, out query, out dataSet, connection, isFiltered);
            default:
               throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, null);
         }
      }

      /// <summary>
      /// Handles four cases, depending on which of the two fields is a lookup. Each case has the
      /// same three layers. First, a DISTINCT grid of every (group value, summary value) pair.
      /// Second, a count of the pairs actually linked through the shape's association table. Third,
      /// an outer LEFT JOIN from the grid to those counts, turning missing counts into 0. The pivot
      /// then reads the two description aliases.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildCountForeignPropertyGroupByShapeProperty<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet,
                                                                                                    AggregateReportOption aggregatePropertyInfo, AggregateReportOption groupByPropertyInfo,
                                                                                                    IRelationshipResolver foreign, out string query, out DataSet dataSet,
                                                                                                    DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         var aggCountAlias = "Count";
         string innerAggCountAlias = "COUNT(*)";
         String baseQuery;
         string thisAggLookup;
         string thisGroupLookup;
         DataTable resultsTable;

         if (aggregatePropertyInfo.IsLookupValue && groupByPropertyInfo.IsLookupValue)
         {
            // Both fields are lookups. The summary lookup is found on the foreign type, with a
            // fallback to the non-default junction entity. The group lookup must be a relationship
            // on the shape type itself, or First() throws.
            var foreignJoinAgg = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
            bool isUsingAssociationAgg = false;
            if (foreignJoinAgg == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinAgg = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
                  isUsingAssociationAgg = true;
               }
            }

            var groupByJoin = shapeDBSet.EntityInitializer.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));

            // The shape's relationship to the foreign type. Its JunctionTable supplies the
            // association table, and that table's primary and foreign columns tie shape rows to
            // foreign rows in every join below.
            var sderef = shapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignDBSet.EntityInitializer.Type);


            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            var foreignTableRelCol = foreignJoinAgg.RelData.RelationshipColumns.First();
            var groupJoinCol = groupByJoin.RelData.RelationshipColumns.First();
            var foreignTableDescCol = foreignJoinAgg.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");

            var lookTableKeyCol = foreignJoinAgg.ForeignInitializer.KeyPair.Value;
            var lookTable = foreignJoinAgg.ForeignInitializer.Table;

            var groupDescCol = groupByJoin.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Description").Value;
            var groupRelKeyCol = groupByJoin.ForeignInitializer.KeyPair.Value;
            var groupByLookTable = groupByJoin.ForeignInitializer.Table;


            // The key aliases join the grid to the counts. The description aliases are what the
            // pivot turns into column headers and row labels, so both layers have to use the same
            // four alias names.
            var thisAggCol = "agg" + lookTableKeyCol.Name;
            var thisGroupCol = "groupBy" + groupRelKeyCol.Name;
            thisAggLookup = "agg" + foreignTableDescCol.Name;
            thisGroupLookup = "groupBy" + groupDescCol.Name;

            var groupByTableAlias = "groupByTableAlias";
            var shapeTable = shapeDBSet.EntityInitializer.Table;
            var shapeAssocSchematic = sderef.RelData.JunctionTable.Table;
            var shapeAssocPk = sderef.RelData.JunctionTable.PrimaryColumn;
            var shapeAssocFk = sderef.RelData.JunctionTable.ForeignColumn;
            var curTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;

            var lookTableName = lookTable.Schema + "." + lookTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, lookTableName, shapeDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);

            // The comma in FROM is a cross join, so the grid holds every group lookup row paired
            // with every summary lookup row. For example, 3 group values and 4 summary values give
            // 12 grid rows.
            var shapeTableQual = "SELECT \r\n" +
                    "                        DISTINCT " + groupByTableAlias + "." + groupRelKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                              " + groupByTableAlias + "." + groupDescCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + lookTableKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + foreignTableDescCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                     FROM " + groupByLookTable.Schema + "." + groupByLookTable.Name + " " + groupByTableAlias + ", " + lookTableName + "\r\n" +
                    "                     " + limitaggjoin;


            var allValueCombosAlias = "allValueCombinations";
            var aggJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationAgg)
            {
               aggJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;
            var shapeTableName = shapeTable.Schema + "." + shapeTable.Name;
            var shapeAssocName = shapeAssocSchematic.Schema + "." + shapeAssocSchematic.Name;

            string valueOffsetJoin;
            // When the summary relationship came from the junction entity, the foreign table is
            // skipped. The summary key is matched directly against that relationship column on the
            // shape's association table, alongside the link from the association row to the
            // shape's ID column.
            if (isUsingAssociationAgg)
            {
               valueOffsetJoin = "\r\n" +
                  "                  LEFT JOIN " + shapeTableName + " \r\n" +
                  "                     ON " + shapeTableName + "." + groupJoinCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol + "\r\n" +
                  "                  INNER JOIN " + shapeAssocName + " \r\n" +
                  "                     ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
                  "                        AND  " + shapeAssocName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggCol;
            }
            else
            {
               // Otherwise the chain runs from summary key to foreign rows, then from group key to
               // shapes, and finally an INNER JOIN to the association table that requires a shape
               // and a foreign row to be linked. Grid pairs with no such link drop out of the
               // counts.
               valueOffsetJoin = "\r\n" +
                  "                  LEFT JOIN " + foreignTableName + " \r\n" +
                  "                     ON " + foreignTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggCol + "\r\n" +
                  "                  LEFT JOIN " + shapeTableName + " \r\n" +
                  "                     ON " + shapeTableName + "." + groupJoinCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol + "\r\n" +
                  "                  INNER JOIN " + shapeAssocName + " \r\n" +
                  "                     ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
                  "                        AND  " + shapeAssocName + "." + shapeAssocFk.Name + "=" + foreignTableName + "." + foreignKeyCol.Name;
            }
            // Counts the linked rows per grid pair. Grouping on the key and description aliases
            // together keeps the descriptions available for the outer select.
            baseQuery = "\r\n" +
                        "                  SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                         " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                     FROM (" + shapeTableQual + ") " + allValueCombosAlias +
                        "\r\n" +
                        "                     " + valueOffsetJoin +
                        "\r\n" +
                        "\r\n" +
                        "                     GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                              " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            // Every grid pair is kept, and a count of 0 fills in where no link exists. Rows are
            // ordered by summary description and then by group description, which sets the order
            // of the pivot's columns and rows.
            query = "\r\n" +
                   "            SELECT " + allValueAlias + "." + thisGroupCol +
                                          ", " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + shapeTableQual + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + baseQuery + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                  AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
         }
         else if (aggregatePropertyInfo.IsLookupValue) // This is an aggregate on a foreign object property
         {
            // This is the join that connects "this" shape type (call it A) armed with the 'aggregate property' foreign object
            // that will be summoned to do it's dirty work (eg:  AcceptancieCriteria.LtJur)
            var foreignJoinAgg = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
            bool isUsingAssociationAgg = false;
            if (foreignJoinAgg == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinAgg = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
                  isUsingAssociationAgg = true;
               }
            }

            // The summary field is a foreign-side lookup and the group field is a plain column of
            // the shape table.
            var sderef = shapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignDBSet.EntityInitializer.Type);

            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            var foreignTableRelCol = foreignJoinAgg.RelData.RelationshipColumns.First();
            // The group column is looked up among the shape initializer's own columns. The grid
            // keys each row on the shape's key, and the group value text serves as the row label.
            var groupByThisKeyCol = shapeDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == groupByPropertyInfo.Name).Value;
            var foreignTableDescCol = foreignJoinAgg.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");
            var lookTableKeyCol = foreignJoinAgg.ForeignInitializer.KeyPair.Value;
            var lookTable = foreignJoinAgg.ForeignInitializer.Table;

            var shapeTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;
            var shapeTable = shapeDBSet.EntityInitializer.Table;

            var thisAggCol = "agg" + lookTableKeyCol.Name;
            var thisGroupCol = "groupBy" + shapeTableKeyCol.Name;
            thisAggLookup = "agg" + foreignTableDescCol.Name;
            thisGroupLookup = "groupBy" + groupByThisKeyCol.Name;

            var groupByTableAlias = "groupByTableAlias";

            var shapeAssocSchematic = sderef.RelData.JunctionTable.Table;
            var shapeAssocPk = sderef.RelData.JunctionTable.PrimaryColumn;
            var shapeAssocFk = sderef.RelData.JunctionTable.ForeignColumn;


            var curTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;

            var lookTableName = lookTable.Schema + "." + lookTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, lookTableName, shapeDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);
            var aggJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationAgg)
            {
               aggJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }


            // The grid pairs every shape row with every summary lookup row. The shape key is part
            // of the DISTINCT, so each shape contributes one row per lookup value.
            var shapeTableQual = "SELECT \r\n" +
                    "                        DISTINCT " + groupByTableAlias + "." + shapeTableKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                              " + groupByTableAlias + "." + groupByThisKeyCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + lookTableKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + foreignTableDescCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                     FROM " + shapeTable.Schema + "." + shapeTable.Name + " " + groupByTableAlias + ", " + lookTableName + "\r\n" +
                    "                     " + limitaggjoin;


            var allValueCombosAlias = "allValueCombinations";

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;
            var shapeTableName = shapeTable.Schema + "." + shapeTable.Name;
            var shapeAssocName = shapeAssocSchematic.Schema + "." + shapeAssocSchematic.Name;

            string valueOffsetJoin;
            // The shape table is joined on its group column being equal to the grid's group value,
            // not on the shape key, so every shape that shares that value matches each grid row.
            if (isUsingAssociationAgg)
            {
               valueOffsetJoin = "\r\n" +
                  "                     INNER JOIN " + shapeTableName + " \r\n" +
                  "                        ON " + shapeTableName + "." + groupByThisKeyCol.Name + "=" + allValueCombosAlias + "." + thisGroupLookup + "\r\n" +
                  "                     INNER JOIN " + shapeAssocName + " \r\n" +
                  "                        ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
                  "                           AND  " + shapeAssocName + "." + foreignTableRelCol.Name + "\r\n" +
                  "                              =" + allValueCombosAlias + "." + thisAggCol;
            }
            else
            {
               valueOffsetJoin = "\r\n" +
                  "                     LEFT JOIN " + foreignTableName + " \r\n" +
                  "                        ON " + foreignTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggCol + "\r\n" +
                  "                     INNER JOIN " + shapeTableName + " \r\n" +
                  "                        ON " + shapeTableName + "." + groupByThisKeyCol.Name + "=" + allValueCombosAlias + "." + thisGroupLookup + "\r\n" +
                  "                     INNER JOIN " + shapeAssocName + " \r\n" +
                  "                        ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
                  "                           AND  " + shapeAssocName + "." + shapeAssocFk.Name + "=" + foreignTableName + "." + foreignKeyCol.Name;
            }
            baseQuery = "\r\n" +
                        "                  SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                         " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                     FROM (" + shapeTableQual + ") " + allValueCombosAlias +
                        "\r\n" +
                        "                     " + valueOffsetJoin +
                        "\r\n" +
                        "\r\n" +
                        "                     GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                              " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            // The shape key is left out of the outer select, so DISTINCT collapses rows that agree
            // on summary value, group value and count. The pivot then sums whatever rows remain
            // for each group text.
            query = "\r\n" +
                   "            SELECT DISTINCT " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + shapeTableQual + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + baseQuery + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                  AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
         }
         else if (groupByPropertyInfo.IsLookupValue)
         {
            // This is the nagivational join that says "this" shape object is attached to the group by entity directly
            // as opposed a navigation (eg:  AcceptanceCriteria.RdWyType.MapView.View.Theme)
            var groupByJoin = shapeDBSet.EntityInitializer.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));
            var sderef = shapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignDBSet.EntityInitializer.Type);
            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            // The group field is a lookup on the shape and the summary field is a plain foreign
            // column. First() throws if either the group relationship or the foreign column is
            // missing.
            var aggPropCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == aggregatePropertyInfo.Name).Value;
            var groupJoinCol = groupByJoin.RelData.RelationshipColumns.First();
            var groupDescCol = groupByJoin.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Description").Value;
            var groupRelKeyCol = groupByJoin.ForeignInitializer.KeyPair.Value;
            var groupByLookTable = groupByJoin.ForeignInitializer.Table;

            var thisAggCol = "agg" + foreignKeyCol.Name;
            var thisGroupCol = "groupBy" + groupRelKeyCol.Name;
            thisAggLookup = "agg" + aggPropCol.Name;
            thisGroupLookup = "groupBy" + groupDescCol.Name;

            var groupByTableAlias = "groupByTableAlias";
            var shapeTable = shapeDBSet.EntityInitializer.Table;
            var shapeAssocSchematic = sderef.RelData.JunctionTable.Table;
            var shapeAssocPk = sderef.RelData.JunctionTable.PrimaryColumn;
            var shapeAssocFk = sderef.RelData.JunctionTable.ForeignColumn;
            var curTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, foreignTableName, shapeDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);
            // The grid pairs every group lookup row with every foreign row's key and summary
            // value. DISTINCT only removes rows that are identical in all four columns.
            var tableTableQual = "SELECT \r\n" +
                    "                        DISTINCT " + groupByTableAlias + "." + groupRelKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                              " + groupByTableAlias + "." + groupDescCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                              " + foreignTable.Schema + "." + foreignTable.Name + "." + foreignKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                              " + foreignTable.Schema + "." + foreignTable.Name + "." + aggPropCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                     FROM " + groupByLookTable.Schema + "." + groupByLookTable.Name + " " + groupByTableAlias + ", " + foreignTableName + "\r\n" +
                    "                     " + limitaggjoin;

            var allValueCombosAlias = "allValueCombinations";

            var shapeTableName = shapeTable.Schema + "." + shapeTable.Name;
            var shapeAssocName = shapeAssocSchematic.Schema + "." + shapeAssocSchematic.Name;

            // The foreign table is reached through the summary value, the shape through its group
            // relationship column, and the association INNER JOIN keeps only linked shape and
            // foreign pairs.
            var valueOffsetJoin = "\r\n" +
               "                     INNER JOIN " + foreignTableName + " ON " + foreignTableName + "." + aggPropCol.Name + "=" + allValueCombosAlias + "." + thisAggLookup + "\r\n" +
               "                     LEFT JOIN " + shapeTableName + " ON " + shapeTableName + "." + groupJoinCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol + "\r\n" +
               "                     INNER JOIN " + shapeAssocName + " ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
               "                           AND  " + shapeAssocName + "." + shapeAssocFk.Name + "=" + foreignTableName + "." + foreignKeyCol.Name;

            baseQuery = "\r\n" +
                        "                  SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                         " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                     FROM (" + tableTableQual + ") " + allValueCombosAlias +
                        valueOffsetJoin +
                        "\r\n" +
                        "\r\n" +
                        "                     GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                              " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            query = "\r\n" +
                   "            SELECT DISTINCT " + allValueAlias + "." + thisGroupCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + tableTableQual + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + baseQuery + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                  AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
         }
         else
         {
            // Neither field is a lookup. The summary field is a column of the foreign table and
            // the group field is a column of the shape table.
            var sderef = shapeDBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignDBSet.EntityInitializer.Type);

            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;
            var foreignTableRelCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == aggregatePropertyInfo.Name).Value;

            var groupByThisKeyCol = shapeDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == groupByPropertyInfo.Name).Value;
            var shapeTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;
            var shapeTable = shapeDBSet.EntityInitializer.Table;

            var thisAggCol = "agg" + foreignKeyCol.Name;
            var thisGroupCol = "groupBy" + shapeTableKeyCol.Name;
            thisAggLookup = "agg" + foreignTableRelCol.Name;
            thisGroupLookup = "groupBy" + groupByThisKeyCol.Name;

            var groupByTableAlias = "groupByTableAlias";

            var shapeAssocSchematic = sderef.RelData.JunctionTable.Table;
            var shapeAssocPk = sderef.RelData.JunctionTable.PrimaryColumn;
            var shapeAssocFk = sderef.RelData.JunctionTable.ForeignColumn;


            var curTableKeyCol = shapeDBSet.EntityInitializer.KeyPair.Value;

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;
            var shapeTableName = shapeTable.Schema + "." + shapeTable.Name;
            var shapeAssocName = shapeAssocSchematic.Schema + "." + shapeAssocSchematic.Name;

            // With no filtering clause, the grid is the full cross product of shape rows and
            // foreign rows. For example, 50 shapes and 20 foreign rows give up to 1,000 grid rows
            // before the counting joins run.
            var allTablePairsForAggRegardlessOfGroup = "SELECT \r\n" +
                    "                        DISTINCT " + groupByTableAlias + "." + shapeTableKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                              " + groupByTableAlias + "." + groupByThisKeyCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                              " + foreignTableName + "." + foreignKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                              " + foreignTableName + "." + foreignTableRelCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                     FROM " + shapeTableName + " " + groupByTableAlias + ", " + foreignTableName;

            var allValueCombosAlias = "allValueCombinations";


            // Both tables are rejoined by value: the foreign table by the summary column, the
            // shape table by the group column. The association table then keeps only the pairs
            // where the shape and the foreign row are actually linked.
            var valueOffsetJoin = "\r\n" +
                                    "                     LEFT JOIN " + foreignTableName + " ON " + foreignTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggLookup + "\r\n" +
                                    "                     LEFT JOIN " + shapeTableName + " ON " + shapeTableName + "." + groupByThisKeyCol.Name + "=" + allValueCombosAlias + "." + thisGroupLookup + "\r\n" +
                                    "                     INNER JOIN " + shapeAssocName + " ON " + shapeTableName + ".ID=" + shapeAssocName + "." + shapeAssocPk.Name + "\r\n" +
                                    "                           AND  " + shapeAssocName + "." + shapeAssocFk.Name + "=" + foreignTableName + "." + foreignKeyCol.Name;

            baseQuery = "\r\n" +
                        "                  SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                         " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                     FROM (" + allTablePairsForAggRegardlessOfGroup + ") " + allValueCombosAlias +
                        valueOffsetJoin +
                        "\r\n" +
                        "\r\n" +
                        "                     GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                              " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            query = "\r\n" +
                   "            SELECT " + allValueAlias + "." + thisGroupCol + ", " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + allTablePairsForAggRegardlessOfGroup + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + baseQuery + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                  AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
         }

         // Every case above has set query, thisAggLookup and thisGroupLookup by this point, so a
         // single execution and pivot serves all four.
         if (connection != null)
         {
            resultsTable = DAL.Inline.GetDataTable(connection, query,
               "@IsFiltered", isFiltered);
         }
         else
         {
            resultsTable = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query,
               "@IsFiltered", isFiltered);
         }

         return BuildCountWithGroupByDataSetAndReports(resultsTable, thisAggLookup, thisGroupLookup, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType, groupByPropertyInfo.DisplayName, groupByPropertyInfo.PropertyType, aggCountAlias, out dataSet);
      }

      private static IEnumerable<ReportDetailField> BuildForeignAggregateGroupByForeign<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet, SupportedAggregateFunction aggregateFunction, AggregateReportOption aggregatePropertyInfo, AggregateReportOption groupByPropertyInfo, IRelationshipResolver foreign, out string query, out DataSet dataSet, DbConnection connection = null, bool isFiltered = false) where T : class, IMirrorableShapeEntity, new()
      {
         switch (aggregateFunction)
         {
            case SupportedAggregateFunction.Count:
               return BuildCountForeignPropertyGroupByForeignProperty(shapeDBSet, foreignDBSet, aggregatePropertyInfo, groupByPropertyInfo, foreign, out query, out dataSet, connection, isFiltered);
            default:
               throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, null);
         }
      }

      /// <summary>
      /// Both fields are taken from the foreign type or, as a fallback, from its non-default
      /// junction entity. Unlike the shape-table variant, a field found in neither place throws an
      /// Exception naming the property. Each of the four cases builds a value grid, counts the
      /// foreign rows per pair, and zero-fills through an outer LEFT JOIN.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildCountForeignPropertyGroupByForeignProperty<T>(RoadsoftShapeDBSet<T> shapeDBSet, IDBSet foreignDBSet,
                                                                                                      AggregateReportOption aggregatePropertyInfo, AggregateReportOption groupByPropertyInfo,
                                                                                                      IRelationshipResolver foreign, out string query, out DataSet dataSet,
                                                                                                      DbConnection connection, bool isFiltered) where T : class, IMirrorableShapeEntity, new()
      {
         var aggCountAlias = "Count";
         string innerAggCountAlias = "COUNT(*)";
         String finalResult;
         DataTable resultsTable;
         // Both fields are lookups, and each is resolved separately. Each one's flag records
         // whether its relationship came from the junction entity, and that decides which table
         // its relationship column is read from.
         if (aggregatePropertyInfo.IsLookupValue && groupByPropertyInfo.IsLookupValue)
         {
            var foreignJoinAgg = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
            bool isUsingAssociationAgg = false;
            if (foreignJoinAgg == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinAgg = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
                  isUsingAssociationAgg = true;
               }
               else
               {
                  throw new Exception("Property not found building summary report: " + aggregatePropertyInfo.Name);
               }
            }

            var foreignJoinGroup = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));
            bool isUsingAssociationGroup = false;
            if (foreignJoinGroup == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinGroup = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));
                  isUsingAssociationGroup = true;
               }
               else
               {
                  throw new Exception("Property not found building summary report: " + groupByPropertyInfo.Name);
               }
            }


            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignTableRelCol = foreignJoinAgg.RelData.RelationshipColumns.First();
            var groupJoinCol = foreignJoinGroup.RelData.RelationshipColumns.First();
            var foreignTableDescCol = foreignJoinAgg.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");
            var lookTableKeyCol = foreignJoinAgg.ForeignInitializer.KeyPair.Value;
            var lookTable = foreignJoinAgg.ForeignInitializer.Table;

            var groupDescCol = foreignJoinGroup.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Description").Value;
            var groupRelKeyCol = foreignJoinGroup.ForeignInitializer.KeyPair.Value;
            var groupByLookTable = foreignJoinGroup.ForeignInitializer.Table;


            var thisAggCol = "agg" + lookTableKeyCol.Name;
            var thisGroupCol = "groupBy" + groupRelKeyCol.Name;
            var thisAggLookup = "agg" + foreignTableDescCol.Name;
            var thisGroupLookup = "groupBy" + groupDescCol.Name;


            var groupByTableAlias = "groupByTableAlias";
            var lookTableName = lookTable.Schema + "." + lookTable.Name;
            // The foreign type is passed as both the summary type and the group type, since both
            // fields belong to it.
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, lookTableName, foreignDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);


            var aggJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationAgg)
            {
               aggJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }

            var groupJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationGroup)
            {
               groupJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }

            // The cross join of the group lookup table with the summary lookup table lists every
            // possible (group, summary) pair, which is what makes the zero cells possible.
            var shapeTableQual = "SELECT \r\n" +
                    "                        DISTINCT " + groupByTableAlias + "." + groupRelKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                              " + groupByTableAlias + "." + groupDescCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + lookTableKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                              " + lookTable.Schema + "." + lookTable.Name + "." + foreignTableDescCol.Name + " as " + thisAggLookup + "\r\n" +
                     "                     FROM " + groupByLookTable.Schema + "." + groupByLookTable.Name + " " + groupByTableAlias + ", " + lookTableName + "\r\n" +
                     "                     " + limitaggjoin;

            // The alias under which the grid is joined when counting. The join text below refers
            // to it to reach the grid's key columns.
            var innerAssocSchema = "allValueCombinations";
            if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
            {
               var foreignAssocSchematic = foreign.RelData.JunctionTable.EntityDescriptor.Table;
            }
            else
            {
               var foreignAssocSchematic = foreign.RelData.JunctionTable.Table;
            }

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;

            string valueOffsetJoin;
            // If the summary relationship is on the junction entity, foreign rows are matched by
            // the group key and junction rows by the summary key, tied to the foreign row through
            // the junction's ForeignColumn and the foreign ID column. The group-on-junction case
            // mirrors this. If both came from the junction entity, the summary arrangement is the
            // one used.
            if (isUsingAssociationAgg)
            {
               valueOffsetJoin = "\r\n" +
               "               INNER JOIN " + foreignTableName + " \r\n" +
                  "                  ON " + foreignTableName + "." + groupJoinCol.Name + "=" + innerAssocSchema + "." + thisGroupCol +
                  " \r\n" +
                  "               INNER JOIN " + aggJoinTableName + " \r\n" +
               "                  ON " + aggJoinTableName + "." + foreign.RelData.JunctionTable.ForeignColumn.Name + "=" + foreignTableName + ".ID" +
               "\r\n                     AND " + aggJoinTableName + "." + foreignTableRelCol.Name + "=" + innerAssocSchema + "." + thisAggCol;
            }
            else if (isUsingAssociationGroup)
            {
               valueOffsetJoin = "\r\n" +
               "               INNER JOIN " + foreignTableName + " \r\n" +
                  "                  ON " + foreignTableName + "." + foreignTableRelCol.Name + "=" + innerAssocSchema + "." + thisAggCol +
                  " \r\n" +
                  "               INNER JOIN " + groupJoinTableName + " \r\n" +
               "                  ON " + groupJoinTableName + "." + foreign.RelData.JunctionTable.ForeignColumn.Name + "=" + foreignTableName + ".ID" +
               "\r\n                     AND " + groupJoinTableName + "." + groupJoinCol.Name + "=" + innerAssocSchema + "." + thisGroupCol;
            }
            else
            {
               // Both relationships live on the foreign table, so a single foreign row must match
               // both grid keys at once.
               valueOffsetJoin = "\r\n" +
               "               INNER JOIN " + foreignTableName + " \r\n" +
                  "                  ON " + foreignTableName + "." + groupJoinCol.Name + "=" + innerAssocSchema + "." + thisGroupCol +
                  " \r\n" +
               "                  AND " + foreignTableName + "." + foreignTableRelCol.Name + "=" + innerAssocSchema + "." + thisAggCol;
            }
            // Here finalResult is the inner per-pair count, and query2 below is the outer
            // zero-filled query that is actually executed and returned.
            finalResult = "\r\n" +
                        "                  SELECT " + innerAssocSchema + "." + thisAggLookup + ", " + innerAssocSchema + "." + thisGroupLookup + ", \r\n" +
                        "                         " + innerAssocSchema + "." + thisGroupCol + ", " + innerAssocSchema + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                     FROM (" + shapeTableQual + ") " + innerAssocSchema +
                        "\r\n" +
                        "                     " + valueOffsetJoin +
                        "\r\n" +
                        "                     GROUP BY " + innerAssocSchema + "." + thisGroupCol + ", " + innerAssocSchema + "." + thisAggCol + ", \r\n" +
                        "                              " + innerAssocSchema + "." + thisGroupLookup + ", " + innerAssocSchema + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            string query2 = "\r\n" +
                   "            SELECT " + allValueAlias + "." + thisGroupCol + ", " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                   " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                   CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "            FROM (" + shapeTableQual + ") " + allValueAlias + "\r\n" +
                   "            LEFT JOIN (" + finalResult + ") " + nonNullSlate + "\r\n" +
                   "               ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                  AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "            ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
            query = query2;
            if (connection != null)
            {
               resultsTable = DAL.Inline.GetDataTable(connection, query2,
                  "@IsFiltered", isFiltered);
            }
            else
            {
               resultsTable = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query2,
                  "@IsFiltered", isFiltered);
            }

            // Headers and label names come from the resolvers' own display names. The group
            // field's type comes from ForeignRelationshipPropertyType, and the pivot checks that
            // type for date formatting.
            return BuildCountWithGroupByDataSetAndReports(resultsTable, thisAggLookup, thisGroupLookup, foreignJoinAgg.PropertyDisplayName, aggregatePropertyInfo.PropertyType, foreignJoinGroup.PropertyDisplayName, foreignJoinGroup.ForeignRelationshipPropertyType, aggCountAlias, out dataSet);
         }
         else if (aggregatePropertyInfo.IsLookupValue) // This is an aggregate on a foreign object property
         {
            // This is the join that connects "this" shape type (call it A) armed with the 'aggregate property' foreign object
            // that will be summoned to do it's dirty work (eg:  AcceptancieCriteria.LtJur)
            var foreignJoinAgg = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
            bool isUsingAssociationAgg = false;
            if (foreignJoinAgg == null)
            {
               // The fallback to the junction entity is tested here as a junction table that is
               // present and not default.
               if ((foreign.RelData.JunctionTable != null) && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinAgg = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, aggregatePropertyInfo.Name));
                  isUsingAssociationAgg = true;
               }
               else
               {
                  throw new Exception("Property not found building summary report: " + aggregatePropertyInfo.Name);
               }
            }

            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var foreignTableRelCol = foreignJoinAgg.RelData.RelationshipColumns.First();
            // The group field is a plain column on the foreign table and must exist there, or
            // First() throws.
            var groupByThisKeyCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == groupByPropertyInfo.Name).Value;
            var foreignTableDescCol = foreignJoinAgg.ForeignInitializer.ColumnAttributes.Values.First(ca => ca.Name == "Description");
            var lookTableKeyCol = foreignJoinAgg.ForeignInitializer.KeyPair.Value;
            var lookTable = foreignJoinAgg.ForeignInitializer.Table;

            var thisAggCol = "agg" + lookTableKeyCol.Name;
            var thisGroupCol = "groupBy" + groupByThisKeyCol.Name;
            var thisAggLookup = "agg" + foreignTableDescCol.Name;
            // The group key alias and this fixed label alias select the same column, so rows are
            // labelled with the raw column value.
            var thisGroupLookup = "groupByDisplayValue";



            var groupByTableAlias = "groupByTableAlias";
            var lookTableName = lookTable.Schema + "." + lookTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, lookTableName, foreignDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);
            var aggJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationAgg)
            {
               aggJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }
            // The grid pairs each distinct group value found in the foreign table with every row
            // of the summary lookup table.
            var shapeTableQual = "SELECT \r\n" +
                    "                           DISTINCT " + groupByTableAlias + "." + groupByThisKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                                 " + groupByTableAlias + "." + groupByThisKeyCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                                 " + lookTable.Schema + "." + lookTable.Name + "." + lookTableKeyCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                                 " + lookTable.Schema + "." + lookTable.Name + "." + foreignTableDescCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                        FROM " + foreignTable.Schema + "." + foreignTable.Name + " " + groupByTableAlias + ", " + lookTableName + "\r\n" +
                    "                        " + limitaggjoin;

            var allValueCombosAlias = "allValueCombinations";

            // The junction entity's table is used for a non-default junction table, otherwise the
            // junction table's own table. Only the association join below uses it.
            TableAttribute foreignAssocSchematic;
            if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
            {
               foreignAssocSchematic = foreign.RelData.JunctionTable.EntityDescriptor.Table;
            }
            else
            {
               foreignAssocSchematic = foreign.RelData.JunctionTable.Table;
            }

            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;

            string valueOffsetJoin;
            // isUsingAssociationAgg is only set when the junction table is non-default, so
            // formAssocTable and aggJoinTableName name the same junction entity table here. The
            // summary key is checked on that table, which is tied to the foreign row through the
            // junction's ForeignColumn.
            if (isUsingAssociationAgg)
            {
               var formAssocTable = foreignAssocSchematic.Schema + "." + foreignAssocSchematic.Name;
               valueOffsetJoin = "\r\n" +
               "                  INNER JOIN " + foreignTableName + " ON " + foreignTableName + "." + groupByThisKeyCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol +
                           " \r\n" +
                           "                  INNER JOIN " + formAssocTable + " \r\n" +
                     "                     ON " + formAssocTable + "." + foreign.RelData.JunctionTable.ForeignColumn.Name + "=" + foreignTableName + ".ID" +
                     "\r\n                        AND " + aggJoinTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggCol;
            }
            else
            {
               // Without the fallback, aggJoinTableName is the foreign table itself, so both ON
               // conditions test the same foreign row.
               valueOffsetJoin = "\r\n" +
               "                  INNER JOIN " + foreignTableName + " \r\n" +
                  "                     ON " + foreignTableName + "." + groupByThisKeyCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol +
                  " \r\n" + "                     AND " + aggJoinTableName + "." + foreignTableRelCol.Name + "=" + allValueCombosAlias + "." + thisAggCol;
            }
            string query2 = "\r\n" +
                        "                     SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                            " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                        FROM (" + shapeTableQual + ") " + allValueCombosAlias +
                        "\r\n" +
                        "                        " + valueOffsetJoin +
                        "\r\n" +
                        "                        GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                                 " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            // Here the roles of the names are swapped compared with the previous case: query2 is
            // the inner count and finalResult is the outer query that runs and is returned.
            finalResult = "\r\n" +
                   "               SELECT " + allValueAlias + "." + thisGroupCol + ", " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                      " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                      CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "               FROM (" + shapeTableQual + ") " + allValueAlias + "\r\n" +
                   "               LEFT JOIN (" + query2 + ") " + nonNullSlate + "\r\n" +
                   "                  ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                     AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "               ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
            query = finalResult;

            if (connection != null)
            {
               resultsTable = DAL.Inline.GetDataTable(connection, finalResult,
                  "@IsFiltered", isFiltered);
            }
            else
            {
               resultsTable = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, finalResult,
                  "@IsFiltered", isFiltered);
            }

            return BuildCountWithGroupByDataSetAndReports(
               resultsTable, thisAggLookup, thisGroupLookup, foreignJoinAgg.PropertyDisplayName, aggregatePropertyInfo.PropertyType, 
               groupByPropertyInfo.DisplayName, groupByPropertyInfo.PropertyType, aggCountAlias, out dataSet);
         }
         else if (groupByPropertyInfo.IsLookupValue)
         {
            // The group field is a lookup and the summary field is a plain foreign column. The
            // group relationship falls back to the junction entity, and if it is found in neither
            // place an Exception is thrown.
            var foreignJoinGroup = foreignDBSet.EntityInitializer.RelationshipResolvers.FirstOrDefault(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));
            bool isUsingAssociationGroup = false;
            if (foreignJoinGroup == null)
            {
               if (foreign.RelData.HasJunctionTable && !foreign.RelData.JunctionTable.IsDefaultJunctionTable)
               {
                  foreignJoinGroup = foreign.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers.First(fr => Object.Equals(fr.InputData.RelationshipName, groupByPropertyInfo.Name));
                  isUsingAssociationGroup = true;
               }
               else
               {
                  throw new Exception("Property not found building summary report: " + groupByPropertyInfo.Name);
               }
            }

            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var aggPropCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == aggregatePropertyInfo.Name).Value;
            var groupJoinCol = foreignJoinGroup.RelData.RelationshipColumns.First();
            var groupDescCol = foreignJoinGroup.ForeignInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == "Description").Value;
            var groupRelKeyCol = foreignJoinGroup.ForeignInitializer.KeyPair.Value;
            var groupByLookTable = foreignJoinGroup.ForeignInitializer.Table;

            // Both summary aliases carry the raw column value, one as the join key and one as the
            // column header text that the pivot reads.
            var thisAggCol = "agg" + aggPropCol.Name;
            var thisGroupCol = "groupBy" + groupRelKeyCol.Name;
            var thisAggLookup = "aggDisplayValue" + aggPropCol.Name;
            var thisGroupLookup = "groupBy" + groupDescCol.Name;

            var groupByTableAlias = "groupByTableAlias";
            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;
            var limitaggjoin = BuildEntityKeyedLookupValueWhereString(foreignDBSet.EntityInitializer.Type, aggregatePropertyInfo, foreignTableName, foreignDBSet.EntityInitializer.Type, groupByPropertyInfo, groupByTableAlias);
            // The grid pairs every group lookup row with each distinct summary value present in
            // the foreign table.
            var tableTableQual = "SELECT \r\n" +
                    "                           DISTINCT " + groupByTableAlias + "." + groupRelKeyCol.Name + " as " + thisGroupCol + ", \r\n" +
                    "                                 " + groupByTableAlias + "." + groupDescCol.Name + " as " + thisGroupLookup + ", \r\n" +
                    "                                 " + foreignTableName + "." + aggPropCol.Name + " as " + thisAggCol + ", \r\n" +
                    "                                 " + foreignTableName + "." + aggPropCol.Name + " as " + thisAggLookup + "\r\n" +
                    "                        FROM " + groupByLookTable.Schema + "." + groupByLookTable.Name + " " + groupByTableAlias + ", " + foreignTableName + "\r\n" +
                    "                        " + limitaggjoin;

            var allValueCombosAlias = "allValueCombinations";

            var groupJoinTableName = foreignTable.Schema + "." + foreignTable.Name;
            if (isUsingAssociationGroup)
            {
               groupJoinTableName = foreign.RelData.JunctionTable.EntityDescriptor.Table.Schema + "." + foreign.RelData.JunctionTable.EntityDescriptor.Table.Name;
            }

            string valueOffsetJoin;
            // With the group relationship on the junction entity, foreign rows are matched by
            // summary value and junction rows by group key, linked back through the junction's
            // ForeignColumn and the foreign ID column. Without it, one foreign row must match both
            // values.
            if (isUsingAssociationGroup)
            {
               valueOffsetJoin = "\r\n" +
                  "                     INNER JOIN " + foreignTableName + " \r\n" +
                  "                        ON " + foreignTableName + "." + aggPropCol.Name + "=" + allValueCombosAlias + "." + thisAggCol + " \r\n" +
                  "                     INNER JOIN " + groupJoinTableName + " \r\n" +
                  "                        ON " + groupJoinTableName + "." + foreign.RelData.JunctionTable.ForeignColumn.Name + "=" + foreignTableName + ".ID\r\n" +
                  "                           AND " + groupJoinTableName + "." + groupJoinCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol;
            }
            else
            {
               valueOffsetJoin = "\r\n" +
                  "                     INNER JOIN " + foreignTableName + " \r\n" +
                  "                        ON " + foreignTableName + "." + groupJoinCol.Name + "=" + allValueCombosAlias + "." + thisGroupCol + " \r\n" +
                  "                        AND " + foreignTableName + "." + aggPropCol.Name + "=" + allValueCombosAlias + "." + thisAggCol;
            }

            string query2 = "\r\n" +
                        "                     SELECT " + allValueCombosAlias + "." + thisAggLookup + ", " + allValueCombosAlias + "." + thisGroupLookup + ", \r\n" +
                        "                            " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", " + innerAggCountAlias + " [" + aggCountAlias + "]" + "\r\n" +
                        "                        FROM (" + tableTableQual + ") " + allValueCombosAlias +
                        "\r\n" +
                        "                        " + valueOffsetJoin +
                        "\r\n" +
                        "                        GROUP BY " + allValueCombosAlias + "." + thisGroupCol + ", " + allValueCombosAlias + "." + thisAggCol + ", \r\n" +
                        "                                 " + allValueCombosAlias + "." + thisGroupLookup + ", " + allValueCombosAlias + "." + thisAggLookup;


            var nonNullSlate = "nonZeroValueCounts";
            var allValueAlias = "allValueCombosAgain";

            query = "\r\n" +
                   "               SELECT " + allValueAlias + "." + thisGroupCol + ", " + allValueAlias + "." + thisAggCol + ", \r\n" +
                   "                      " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup + ", \r\n" +
                   "                      CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "]\r\n" +
                   "               FROM (" + tableTableQual + ") " + allValueAlias + "\r\n" +
                   "               LEFT JOIN (" + query2 + ") " + nonNullSlate + "\r\n" +
                   "                  ON " + nonNullSlate + "." + thisGroupCol + "=" + allValueAlias + "." + thisGroupCol + " \r\n" +
                   "                     AND " + nonNullSlate + "." + thisAggCol + "=" + allValueAlias + "." + thisAggCol + "\r\n" +
                   "               ORDER BY " + allValueAlias + "." + thisAggLookup + ", " + allValueAlias + "." + thisGroupLookup;
            if (connection != null)
            {
               resultsTable = DAL.Inline.GetDataTable(connection, query,
                  "@IsFiltered", isFiltered);
            }
            else
            {
               resultsTable = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query,
                  "@IsFiltered", isFiltered);
            }
            // Unlike the other cases, the group field's type is read from the resolver's
            // InputData.ForeignRelationshipPropertyType.
            return BuildCountWithGroupByDataSetAndReports(resultsTable, thisAggLookup, thisGroupLookup, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType, foreignJoinGroup.PropertyDisplayName, foreignJoinGroup.InputData.ForeignRelationshipPropertyType, aggCountAlias, out dataSet);
         }
         else
         {
            // Both fields are plain columns of the foreign table, so no lookup tables and no
            // association tables are involved.
            var foreignTable = foreignDBSet.EntityInitializer.Table;
            var aggPropCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == aggregatePropertyInfo.Name).Value;
            var groupByPropCol = foreignDBSet.EntityInitializer.ColumnAttributes.First(kvp => kvp.Key.Name == groupByPropertyInfo.Name).Value;
            var foreignKeyCol = foreignDBSet.EntityInitializer.KeyPair.Value;

            var firstAlias = "aliasOne";
            var secondAlias = "aliasTwo";
            var allMatchesAlias = "allMatches";
            var nonZeroAlias = "nonZeroVals";
            var foreignTableName = foreignTable.Schema + "." + foreignTable.Name;

            // A self cross join lists every summary value against every group value, the grouped
            // count per pair is LEFT JOINed to it, and NULL becomes 0. For example, with rows
            // (X,1), (X,1) and (Y,2) the result is X/1=2, X/2=0, Y/1=0 and Y/2=1. There is no
            // ORDER BY, so the pivot order follows the order of the returned rows.
            query = "\r\n" +
                   "                           SELECT DISTINCT " + allMatchesAlias + "." + aggPropCol.Name + ", " + allMatchesAlias + "." + groupByPropCol.Name + ", CASE WHEN " + aggCountAlias + " IS NULL THEN 0 ELSE " + aggCountAlias + " END [" + aggCountAlias + "] \r\n" +
                   "                              FROM (\r\n" +
                   "                                       SELECT DISTINCT " + firstAlias + "." + aggPropCol.Name + ", " + secondAlias + "." + groupByPropCol.Name + " FROM " + foreignTableName + " " + firstAlias + ", " + foreignTableName + " " + secondAlias + "\r\n" +
                   "                                    ) " + allMatchesAlias + "\r\n" +
                   "                              LEFT JOIN (\r\n" +
                   "                                          SELECT " + firstAlias + "." + aggPropCol.Name + ", " + firstAlias + "." + groupByPropCol.Name + ", " + innerAggCountAlias + " [" + aggCountAlias + "] FROM " + foreignTableName + " " + firstAlias + "\r\n" +
                   "                                           GROUP BY " + firstAlias + "." + aggPropCol.Name + ", " + firstAlias + "." + groupByPropCol.Name + "\r\n" +
                   "                                          ) " + nonZeroAlias + "\r\n" +
                   "                              ON " + nonZeroAlias + "." + aggPropCol.Name + "=" + allMatchesAlias + "." + aggPropCol.Name + " AND " + nonZeroAlias + "." + groupByPropCol.Name + "=" + allMatchesAlias + "." + groupByPropCol.Name;


            if (connection != null)
            {
               resultsTable = DAL.Inline.GetDataTable(connection, query,
                  "@IsFiltered", isFiltered);
            }
            else
            {
               resultsTable = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, query,
                  "@IsFiltered", isFiltered);
            }

            // No aliases are used in this case, so the pivot reads the raw column names for the
            // header and label columns.
            return BuildCountWithGroupByDataSetAndReports(resultsTable, aggPropCol.Name, groupByPropCol.Name, aggregatePropertyInfo.DisplayName, aggregatePropertyInfo.PropertyType, groupByPropertyInfo.DisplayName, groupByPropertyInfo.PropertyType, aggCountAlias, out dataSet);
         }
      }

      private static string BuildEntityKeyedLookupValueWhereString(
         Type aggType, AggregateReportOption aggregatePropertyInfo, string aggTable,
         Type groupByType = null, AggregateReportOption groupByPropertyInfo = null, 
         string groupByTableAlias = null)
      {
         return "";
      }

      /// <summary>
      /// Pivots (summary description, group description, count) rows into a grid with one row per
      /// group text and one int column per summary text, then appends a "Totals:" row. The returned
      /// ReportDetailFields follow the column order, so index 0 is the label column and each later
      /// index is one summary value.
      /// </summary>
      private static IEnumerable<ReportDetailField> BuildCountWithGroupByDataSetAndReports(DataTable table, 
                                                            string aggDescAlias, string groupByDescAlias, 
                                                            string aggPropertyDisplayString, Type aggPropertyType,
                                                            string groupByPropertyDisplayString, Type groupByPropertyType,
                                                            string aggCol, out DataSet dataSet)
      {

         var ds = new DataTable();
         dataSet = new DataSet();
         dataSet.Tables.Add(ds);
         // Column 0 holds each row's group label and is the only column not treated as a count in
         // the totals pass.
         ds.Columns.Add("groupByDesc");
         // NOTE: These values are passed around as references to columns in the report.  Don't wantonly
         // modify them after now unless you're going to change them throughout the process.
         var aggDescColumnsByCell = new Dictionary<string, string>();
         var LABELSmap = new Dictionary<string, string>();
         // Hack to clean up the dataset header names so they can be reach by the rdlc
         foreach (DataRow aRow in table.Rows)
         {
            // Summary texts become columns "field1", "field2" and so on, in order of first
            // appearance, the same way as in the one-row pivot. LABELSmap records each column's
            // original text for its header.
            string ddesc = aRow[aggDescAlias].ToString();
            string columnString;
            if (!aggDescColumnsByCell.TryGetValue(ddesc, out columnString))
            {
               columnString = "field" + ds.Columns.Count;
               aggDescColumnsByCell.Add(ddesc, columnString);
               LABELSmap.Add(columnString, ddesc);
               ds.Columns.Add(columnString, typeof(int));
            }
         }

         var dataPointsDictionary = new Dictionary<string, DataRow>();
         foreach (DataRow aRow in table.Rows)
         {
            string aggDesc = aRow[aggDescAlias].ToString();
            string columnString;
            aggDescColumnsByCell.TryGetValue(aggDesc, out columnString);
            // The group description text is the row key. Rows are created the first time a text is
            // seen, so row order follows the order of the query's results.
            var groupByDesc = aRow[groupByDescAlias].ToString();
            var value = (int)aRow[aggCol];

            DataRow dataPointInSet;
            if (!dataPointsDictionary.TryGetValue(groupByDesc, out dataPointInSet))
            {
               dataPointInSet = ds.NewRow();
               dataPointInSet["groupByDesc"] = groupByDesc;
               ds.Rows.Add(dataPointInSet);
               dataPointsDictionary.Add(groupByDesc, dataPointInSet);
            }
            // When a cell already holds a positive count, the new value is added to it; otherwise
            // it is simply set. For example, two result rows for the same group and summary text
            // with counts 2 and 3 leave 5 in that cell.
            if (dataPointInSet[columnString] != null && dataPointInSet[columnString] != DBNull.Value && (int)(dataPointInSet[columnString]) > 0)
            {
               dataPointInSet[columnString] = (int)dataPointInSet[columnString] + value;
            }
            else
            {
               dataPointInSet[columnString] = value;
            }
         }

         // The totals row is filled before it is added, so its sums cover only the data rows. For
         // example, rows G1 = 2, 0 and G2 = 1, 3 give Totals: 3, 3.
         var totalsRow = ds.NewRow();
         totalsRow["groupByDesc"] = "Totals:";
         foreach (DataColumn col in ds.Columns)
         {
            if (ds.Columns["groupByDesc"].ColumnName != col.ColumnName)
            {
               totalsRow[col] = ds.Rows.Cast<DataRow>().Select(dr => (int)dr[col]).Sum();
            }
         }
         ds.Rows.Add(totalsRow);

         int fieldNum = 0;

         List<ReportDetailField> fieldsReturn = new List<ReportDetailField>();
         foreach (DataColumn column in ds.Columns)
         {
            // The label column's LongestValue is the longest group text seen. For DateTime group
            // fields the column is also given the "Short Date" format.
            if (fieldNum == 0)
            {
               string description = aggPropertyDisplayString;
               ReportDetailField colDetailInfo = new ReportDetailField()
               {
                  FieldName = description,
                  FieldNameAbbreviation = description,
                  FieldColumnName = column.ColumnName,
                  Index = (int)fieldNum,
                  LongestValue = dataPointsDictionary.Keys.Aggregate("", (max, cur) => max.Length > cur.Length ? max : cur)
               };
               if (typeof(DateTime) == groupByPropertyType)
               {
                  colDetailInfo.FieldFormat = "Short Date";
               }

               fieldsReturn.Add(colDetailInfo);
               fieldNum++;
            }
            else
            {
               string description;
               // Each count column gets its header back from LABELSmap. For DateTime summary
               // fields that text is reparsed and shown as MM/dd/yyyy, and DateTime.Parse throws
               // FormatException on text it cannot read.
               LABELSmap.TryGetValue(column.ColumnName, out description);
               ReportDetailField colDetailInfo = new ReportDetailField()
               {
                  FieldName = description,
                  FieldNameAbbreviation = description,
                  FieldColumnName = column.ColumnName,
                  Index = fieldNum,
                  LongestValue = "0000"
               };
               if (typeof(DateTime) == aggPropertyType)
               {
                  colDetailInfo.FieldName = DateTime.Parse(colDetailInfo.FieldName).ToString("MM/dd/yyyy");
                  colDetailInfo.FieldNameAbbreviation = colDetailInfo.FieldName;
               }

               fieldsReturn.Add(colDetailInfo);
               fieldNum++;
            }

         }

         return fieldsReturn;
      }

      /// <summary>
      /// Reads the Description of the current selection in the summary-field, grouping-source and
      /// group-by-field pickers. These strings are the keys that ApplySettingStrings later matches
      /// to restore the same selections.
      /// </summary>
      public static void GetSettingStrings(ObjectPropertyInstance currentAggregatePropertyOption,
                                           ObjectPropertyInstance groupByPropertySourceSelector,
                                           ObjectPropertyInstance currentGroupByPropertyOption,
                                           out String aggField, out String groupBySource, out String groupByField)
      {
         var cv = (ContextLookupValue)currentAggregatePropertyOption.Value;
         aggField = cv.Description;

         var clv = (ContextLookupValue)groupByPropertySourceSelector.Value;
         groupBySource = clv.Description;

         var clv1 = (ContextLookupValue)currentGroupByPropertyOption.Value;
         groupByField = clv1.Description;
      }

      /// <summary>
      /// Restores each picker independently by matching saved Description text against its current
      /// options. The first match wins. A key with no match leaves that picker's current value as
      /// it is, so settings saved for another type fall back to its defaults.
      /// </summary>
      public static void ApplySettingStrings(ObjectPropertyInstance summaryField, ObjectPropertyInstance groupBySource, ObjectPropertyInstance groupByField,
                                             String summaryFieldKey, String groupBySourceKey, String groupByFieldKey)
      {
         var lastApplicableSelection = summaryField.ValueOptions.Cast<ContextLookupValue>().FirstOrDefault(cv => cv.Description == summaryFieldKey);
         if (lastApplicableSelection != null)
            summaryField.Value = lastApplicableSelection;
         lastApplicableSelection = groupBySource.ValueOptions.Cast<ContextLookupValue>().FirstOrDefault(cv => cv.Description == groupBySourceKey);
         if (lastApplicableSelection != null)
            groupBySource.Value = lastApplicableSelection;
         lastApplicableSelection = groupByField.ValueOptions.Cast<ContextLookupValue>().FirstOrDefault(cv => cv.Description == groupByFieldKey);
         if (lastApplicableSelection != null)
            groupByField.Value = lastApplicableSelection;
      }

      /// <summary>
      /// The enum names appear directly in report subheaders through String.Format. Only Count is
      /// dispatched by the builders, and the other values throw ArgumentOutOfRangeException there.
      /// </summary>
      private enum SupportedAggregateFunction
      {
         Sum, Max, Avg, Count
      }

      private partial class ContextLookup : EnhancedLookup<ContextLookupValue>
      {
         /// <summary>
         /// Wraps a set of ContextLookupValue items as an EnhancedLookup. ContextLookupValue builds
         /// one of these each time its Lookup or Values property is read.
         /// </summary>
         public ContextLookup(IEnumerable<ContextLookupValue> typeValues) : base(typeValues) { }

         public override string Table { get; }
      }

      /// <summary>
      /// A lookup value that carries an arbitrary Context object, which holds an
      /// AggregateReportOption, an IDBSet or a SupportedAggregateFunction depending on the picker.
      /// The getter-only overrides are never assigned, so Table is null and the three MaxLength
      /// values are 0.
      /// </summary>
      private class ContextLookupValue : EnhancedLookupValue
      {
         public override List<KeyValuePair<string, string>> Dependencies { get; } = new List<KeyValuePair<string, string>>();

         /// <summary>
         /// Keeps a reference to the list it is created for. Items added to that list afterwards
         /// are seen by any ContextLookup built later from it.
         /// </summary>
         public ContextLookupValue(IEnumerable<ContextLookupValue> values)
         {
            _Values = values;
         }

         public ContextLookupValue()
         {
         }

         private object _Context;
         /// <summary>
         /// The setter raises a property-changed notification for "Context" each time, even when
         /// the value is unchanged.
         /// </summary>
         public object Context
         {
            get
            {
               return _Context;
            }
            set
            {
               _Context = value;
               OnPropertyChanged("Context");
            }
         }

         public override int AbbreviationMaxLength { get; }
         public override int DescriptionMaxLength { get; }
         public override int NameMaxLength { get; }
         IEnumerable<ContextLookupValue> _Values;

         public override string Table { get; }
         /// <summary>
         /// Lookup and Values each return a new ContextLookup over the stored list on every read,
         /// so each read reflects the list's contents at that moment.
         /// </summary>
         public override IEnhancedLookup Lookup
         {
            get
            {
               return new ContextLookup(_Values);
            }
         }

         public override IEnhancedLookup<EnhancedLookupValue> Values
         {
            get
            {
               return new ContextLookup(_Values);
            }
         }
      }

      /// <summary>
      /// Describes one report field, either a mapped column (built from a
      /// PropertyDefinitionWrapper) or a relationship (built from a resolver). Only one of the two
      /// backing fields is set, and each property below branches on which one it is.
      /// </summary>
      private class AggregateReportOption
      {
         private readonly PropertyDefinitionWrapper _PropDef;
         private readonly IRelationshipResolver _Resolver;

         public AggregateReportOption(PropertyDefinitionWrapper propDef)
         {
            _PropDef = propDef;
         }

         private bool IsRelationship { get { return _PropDef == null; } }

         private bool IsColumn { get { return _PropDef != null; } }

         /// <summary>
         /// Plain columns are never lookups, and neither are collection relationships. A
         /// single-valued relationship is a lookup when its foreign type implements ILookupValue,
         /// and that is what sends the SQL builders down the join-to-"Description" paths.
         /// </summary>
         public bool IsLookupValue
         {
            get
            {
               if (IsColumn)
               {
                  return false;
               }
               if (_Resolver.IsCollection)
                  return false;

               return _Resolver.ForeignInitializer.Type.GetInterfaces().Contains(typeof(ILookupValue));
            }
         }

         /// <summary>
         /// For a relationship, this reports the resolver's foreign relationship property type,
         /// which the pivot compares with DateTime to decide on date formatting.
         /// </summary>
         public Type PropertyType
         {
            get
            {
               if (IsColumn)
               {
                  return _PropDef.PropertyType;
               }
               return _Resolver.ForeignRelationshipPropertyType;
            }
         }

         public string DisplayName
         {
            get
            {
               if (IsColumn)
               {
                  return _PropDef.DisplayName;
               }
               return _Resolver.PropertyDisplayName;
            }
         }

         /// <summary>
         /// For a relationship, this is the relationship name. The builders match it against
         /// InputData.RelationshipName to find the resolver again, while column options are matched
         /// by property name.
         /// </summary>
         public string Name
         {
            get
            {
               if (IsColumn)
               {
                  return _PropDef.Name;
               }
               return _Resolver.InputData.RelationshipName;
            }
         }

         public AggregateReportOption(IRelationshipResolver resolver)
         {
            _Resolver = resolver;
         }
      }
   }
}
