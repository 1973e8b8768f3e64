/*
 * Builds the SQL batches and display labels a Find form uses to locate features of a shape layer
 * by road name, PR number, Roadsoft ID or a flagged entity property. Each search method returns a
 * SearchConfig holding the query text, a readable label and its parameters, or null when the input
 * is empty or zero. The road name, ID and property searches create a #segs temp table of segment
 * ranges, fill it, append a geometry query chosen by the layer's LinearReferenceType, then drop
 * the table. The PR number search returns its builder's query alone. All of them read the
 * reference tables through the shared Network context.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Logging;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using static DALRINOR.Roadsoft.Shared.PCL.SharedDAL;
using DALRINOR.WinForms.Controls;
using System.ComponentModel;


namespace VELVATEC.Roadsoft.Core
{
    /*
     * 
     * This is used to generate search queries for linear reference Find forms.
     * 
     */
    public static class FindFormShapeDBSetExtensions
    {
        /// <summary>
        /// Expression-bodied, so it reads OM.Network on every access instead of caching it. The
        /// PolygonReference, PointReference and LineSingleLinkReference sets used by the searches
        /// come from here.
        /// </summary>
        private static RoadsoftDBContext Network => OM.Network;

        /// <summary>
        /// One choice in the search list. SearchHint, when present, holds three sentences in the
        /// order contains, exact match, starts with, the same order as the string-mode cases in the
        /// search methods.
        /// </summary>
        public class SearchOption
        {
            /// <summary>
            /// Used for the fixed Road Name, PRNo and Roadsoft ID options, so PropertyInfo stays
            /// null.
            /// </summary>
            public SearchOption(string description, SearchBy searchBy, List<string> searchHints = null)
            {
                Description = description;
                SearchBy = searchBy;
                SearchHint = searchHints;
            }

            /// <summary>
            /// Used for Property options; SearchByEntityProperty reads PropertyInfo to find the
            /// column and build the label.
            /// </summary>
            public SearchOption(string description, SearchBy searchBy, PropertyInfo propertyInfo, List<string> searchHints = null)
            {
                Description = description;
                SearchBy = searchBy;
                PropertyInfo = propertyInfo;
                SearchHint = searchHints;
            }    

            public SearchBy SearchBy { get; private set; }
            public PropertyInfo PropertyInfo { get; }
            public string Description { get; set; }
            public List<string> SearchHint { get; private set; }
        }

        public class SearchConfig
        {
            public SearchConfig(string query, string searchLabel, List<object> parameters)
            {
                Query = query;
                SearchLabel = searchLabel;
                Parameters = parameters;
            }
            public string Query { get; private set; }
            public string SearchLabel { get; private set; }
            public List<object> Parameters { get; private set; }
        }

        /// <summary>
        /// Values count up from RoadName = 0, so PRNumber is 1, Property is 5 and RoadsoftID is 7.
        /// </summary>
        public enum SearchBy
        {
            RoadName = 0,
            PRNumber,
            PRMilepoint,
            ControlSection,
            CSMilepoint,
            Property,
            ForeignProperty,
            RoadsoftID
        }

        /// <summary>
        /// Returns the three fixed options first, then one Property option for each mapped column
        /// whose property carries FindFieldAttribute. The entity type's display name is written
        /// into every hint sentence. PRNo and Roadsoft ID get no hints, so their SearchHint is
        /// null.
        /// </summary>
        public static List<SearchOption> LoadSearchOptions<T>(this RoadsoftShapeDBSet<T> dbSet)
            where T : class, IMirrorableShapeEntity, new()
        {

            List<string> roadNameSearchHint = new List<string>() {
                            $"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose road name (or alias) contains the entered search name",
                            $"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose road name (or alias) matches the entered search name exactly",
                            $"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose road name (or alias) starts with the entered search name" };

            // The fixed options come first, so their positions do not depend on the entity's
            // columns.
            List<SearchOption> searchOptions = new List<SearchOption>()
            {
                new SearchOption("Road Name", SearchBy.RoadName, roadNameSearchHint),
                new SearchOption("PRNo", SearchBy.PRNumber),
                new SearchOption("Roadsoft ID", SearchBy.RoadsoftID)
            };

            // Only properties present in ColumnAttributes are considered, so a FindFieldAttribute
            // on an unmapped property adds no option.
            foreach (KeyValuePair<PropertyInfo, ColumnAttribute> property in ((DBSetInternal<T>)dbSet).EntityInitializer.ColumnAttributes)
            {
                

                var displayAttr = property.Key.GetCustomAttribute<FindFieldAttribute>();

                if (displayAttr != null)
                {
                    string displayName = property.Key.DisplayName();
                    List<string> tempSearchHint = new List<string>();
                    tempSearchHint.Add($"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose " + displayName + " contains the entered search value ");
                    tempSearchHint.Add($"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose " + displayName + " matches the entered search value exactly");
                    tempSearchHint.Add($"Find all {((DBSetInternal<T>)dbSet).EntityInitializer.Type.DisplayName()} whose " + displayName + " starts with the entered search value");

                    // Each option gets a newly built list. Reassigning this variable does not
                    // change the Road Name option, which already holds its own list.
                    roadNameSearchHint = tempSearchHint;
                    searchOptions.Add(new SearchOption(displayName, SearchBy.Property,property.Key, roadNameSearchHint));
                }
            }

            return searchOptions;
        }

        /// <summary>
        /// Finds features on segments that have any alias matching the road name. Returns null for
        /// an empty name. Throws ArgumentOutOfRangeException for None, ControlSectionAndMeasure or
        /// any other unhandled LinearReferenceType.
        /// </summary>
        public static SearchConfig SearchByRoadName<T>(this RoadsoftShapeDBSet<T> dbSet, bool includeArchived, string roadName, string userFeatureTableName, FindFeatureControl.SearchOption stringSearchType)
            where T : class, IMirrorableShapeEntity, new()
        {
            string roadNameSearch = roadName;

            // #segs holds one row per segment range. decimal(6,3) fits values up to 999.999, and
            // the key allows one row per FWSegID and Bmp pair.
            string query =
                "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            // Returning here discards the CREATE text already built, so nothing is sent for an
            // empty name.
            if (roadNameSearch.IsNullOrEmpty())
            {
                return null;
            }

            string searchLabel = $"Road Name ";
            // The subquery picks segments with any matching alias. The join then yields one row
            // per alias of those segments, and DISTINCT collapses them back to one row per range.
            // The WHERE text is left open here and closed by the switch below.
            query +=
                $"INSERT INTO #segs \r\n" +
                $"SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                $"FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID\r\n" +
                $"WHERE a.SegmentID IN (SELECT DISTINCT SegmentID FROM dbo.ROAD_Alias WHERE SearchName ";
            // Each case finishes the SQL predicate and the label together. The value stays in
            // @RoadName with the wildcards added in SQL, so the name itself never enters the query
            // text.
            switch (stringSearchType)
            {
                case FindFeatureControl.SearchOption.Contains:
                    searchLabel += $"contains {roadNameSearch}";
                    query += $"LIKE '%' + @RoadName +'%')";
                    break;
                case FindFeatureControl.SearchOption.ExactMatch:
                    searchLabel += $" = {roadNameSearch}";
                    query += $"= @RoadName)";
                    break;
                case FindFeatureControl.SearchOption.StartsWith:
                    searchLabel += $"starts with {roadNameSearch}";
                    query += $"LIKE @RoadName +'%')";
                    break;
            }

            // The geometry source depends on how the layer is referenced. Timepoint layers read
            // PolygonReference, measure layers read PointReference, and LineSingleLink layers read
            // LineSingleLinkReference with its CorridorID, BMP and EMP columns. The last argument
            // is null here, while the ID and property searches pass a WHERE fragment in that
            // place.
            string geoQuery;
            // I hate this, if EntityInitializer type could just be ILinearMappable
            switch (dbSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Timepoint:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PolygonReference>)Network.PolygonReference).EntityInitializer, userFeatureTableName, includeArchived, null);
                    break;
                case LinearReferenceType.LinearReferenceAndMeasure:
                case LinearReferenceType.LinearReferenceAndProjectedMeasure:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PointReference>)Network.PointReference).EntityInitializer, userFeatureTableName, includeArchived, null);
                    break;
                case LinearReferenceType.LineSingleLink:
                    {
                        // These column attributes are looked up by property name through
                        // reflection on each call. Renaming those properties therefore breaks the
                        // lookup at run time, not at compile time.
                        var corridorIdAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var bmpAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("BMP").GetCustomAttribute<ColumnAttribute>();
                        var empAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("EMP").GetCustomAttribute<ColumnAttribute>();
                        geoQuery = dbSet.BuildFeatureLineSingleLinkLinearReferenceQuery(((DBSetInternal<LineSingleLinkReference>)Network.LineSingleLinkReference).EntityInitializer,
                            corridorIdAttribute, bmpAttribute, empAttribute, userFeatureTableName, includeArchived, null);
                        break;
                    }
                case LinearReferenceType.None:
                case LinearReferenceType.ControlSectionAndMeasure:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The blank lines only separate the parts. DROP comes last so that a later search on
            // the same connection can create #segs again.
            query +=
                Environment.NewLine +
                Environment.NewLine +
                geoQuery +
                Environment.NewLine;
            query +=
                $"DROP TABLE #segs";

            // Spaces and " - " separators are removed before the value is bound, so "M 21 - Main"
            // becomes "M 21Main" and then "M21Main". The label keeps the name as it was typed.
            string parameter = roadName.Replace(" - ", string.Empty).Replace(" ", string.Empty);


            // includeArchived reaches the query twice: through the builder call above and as the
            // @Archive value.
            return new SearchConfig(query, searchLabel, new List<object>() { "@RoadName", parameter, "@Archive", includeArchived });
        }
        /// <summary>
        /// Returns null when prNo is 0. This search builds no #segs table; the whole batch comes
        /// from the PR number builder for the layer's reference table, which also receives the
        /// layer type as an int.
        /// </summary>
        public static SearchConfig SearchByPRNo<T>(this RoadsoftShapeDBSet<T> dbSet, bool includeArchived, int prNo, string userFeatureTableName)
            where T : class, IMirrorableShapeEntity, new()
        {
            if (prNo == 0)
            {
                return null;
            }

            string query;
            switch (dbSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Timepoint:
                    {
                        // PolygonReference and PointReference both expose CorridorID and
                        // MeasurePoint, so Timepoint and measure layers share one builder and
                        // differ only in the table.
                        var corridorIdColumn = typeof(PolygonReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var prNoColumn = typeof(PolygonReference).GetRuntimeProperty("MeasurePoint").GetCustomAttribute<ColumnAttribute>();
                        query = dbSet.BuildFeaturePointPRNoQuery(((DBSetInternal<PolygonReference>)Network.PolygonReference).EntityInitializer, corridorIdColumn, prNoColumn, userFeatureTableName, includeArchived, (int)dbSet.RoadsoftLayerType);
                        break;
                    }

                case LinearReferenceType.LinearReferenceAndProjectedMeasure:
                case LinearReferenceType.LinearReferenceAndMeasure:
                    {
                        var corridorIdColumn = typeof(PointReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var prNoColumn = typeof(PointReference).GetRuntimeProperty("MeasurePoint").GetCustomAttribute<ColumnAttribute>();
                        query = dbSet.BuildFeaturePointPRNoQuery(((DBSetInternal<PointReference>)Network.PointReference).EntityInitializer, corridorIdColumn, prNoColumn, userFeatureTableName, includeArchived, (int)dbSet.RoadsoftLayerType);
                        break;
                    }

                case LinearReferenceType.LineSingleLink:
                    {
                        var corridorIdAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var bmpAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("BMP").GetCustomAttribute<ColumnAttribute>();
                        var empAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("EMP").GetCustomAttribute<ColumnAttribute>();
                        query = dbSet.BuildFeatureLineSingleLinkPRNoQuery(((DBSetInternal<LineSingleLinkReference>)Network.LineSingleLinkReference).EntityInitializer, corridorIdAttribute, bmpAttribute, empAttribute, userFeatureTableName, includeArchived);
                        break;
                    }

                case LinearReferenceType.None:
                case LinearReferenceType.ControlSectionAndMeasure:
                    // None and ControlSectionAndMeasure throw the same exception as the default
                    // case.
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The label is built from the number, so prNo 12 gives "PRNo = 12".
            return new SearchConfig(query, "PRNo = " + prNo.ToString(), new List<object>() { "@PRNo", prNo, "@Archive", includeArchived });
        }

        /// <summary>
        /// Searches by the feature's own ID and returns null for id 0. The layer dispatch and
        /// exceptions match the road name search.
        /// </summary>
        public static SearchConfig SearchByRoadsoftID<T>(this RoadsoftShapeDBSet<T> dbSet, bool includeArchived, int id, string userFeatureTableName)
            where T : class, IMirrorableShapeEntity, new()
        {
            if (id == 0)
            {
                return null;
            }

            // The trailing space is stripped again before binding, so 42 becomes "42 " here and is
            // bound as "42".
            string parameter = id.ToString() + " ";
            string query =
                "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            if (parameter.IsNullOrEmpty())
            {
                return null;
            }
            string searchLabel = $"Roadsoft ID ";
            // This INSERT has no WHERE text, so every aliased segment range goes into #segs. The
            // ID condition is handed to the geometry builder as idSearch instead.
            query +=
                $"INSERT INTO #segs \r\n" +
                $"SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                $"FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID ";

            // Qualified with the entity's table name, so a table named Tbl gives "Tbl.ID =
            // @SearchString".
            string idSearch = ((DBSetInternal<T>)dbSet).EntityInitializer.Table.Name + ".ID = @SearchString";
            string geoQuery;
            // I hate this, if EntityInitializer type could just be ILinearMappable
            switch (dbSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Timepoint:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PolygonReference>)Network.PolygonReference).EntityInitializer, userFeatureTableName, includeArchived, idSearch);
                    break;
                case LinearReferenceType.LinearReferenceAndMeasure:
                case LinearReferenceType.LinearReferenceAndProjectedMeasure:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PointReference>)Network.PointReference).EntityInitializer, userFeatureTableName, includeArchived, idSearch);
                    break;
                case LinearReferenceType.LineSingleLink:
                    {
                        var corridorIdAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var bmpAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("BMP").GetCustomAttribute<ColumnAttribute>();
                        var empAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("EMP").GetCustomAttribute<ColumnAttribute>();
                        geoQuery = dbSet.BuildFeatureLineSingleLinkLinearReferenceQuery(((DBSetInternal<LineSingleLinkReference>)Network.LineSingleLinkReference).EntityInitializer, corridorIdAttribute, bmpAttribute, empAttribute, userFeatureTableName, includeArchived, idSearch);
                        break;
                    }
                case LinearReferenceType.None:
                case LinearReferenceType.ControlSectionAndMeasure:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            query +=
                Environment.NewLine +
                Environment.NewLine +
                geoQuery +
                Environment.NewLine;
            query +=
                $"DROP TABLE #segs";

            string parameterString = parameter.Replace(" - ", String.Empty).Replace(" ", String.Empty);


            // @SearchString carries the ID as text, not as an int.
            return new SearchConfig(query, searchLabel, new List<object>() { "@SearchString", parameterString, "@Archive", includeArchived });
        }

        /// <summary>
        /// Applies the chosen string mode to one mapped column of the entity, picked through a
        /// Property SearchOption, instead of to road aliases.
        /// </summary>
        public static SearchConfig SearchByEntityProperty<T>(this RoadsoftShapeDBSet<T> dbSet, bool includeArchived, FindFormShapeDBSetExtensions.SearchOption searchOption, string searchString, string userFeatureTableName, FindFeatureControl.SearchOption stringSearchType)
            where T : class, IMirrorableShapeEntity, new()
        {
            // The trailing space makes the label read "contains abc ". The SQL value below is the
            // search string as entered, without that trailing space. For example, "Main St" is
            // searched as "Main St".
            string parameter = searchString + " ";
            string query =
                "CREATE TABLE #segs (FWSegID int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, PRIMARY KEY (FWSegID, Bmp));";

            if (parameter.IsNullOrEmpty())
            {
                return null;
            }

                // Starts the label with the property's display name, such as "Name ", which the
                // mode text then extends.
                string searchLabel = searchOption.PropertyInfo.DisplayName() + " ";

            query +=
                $"INSERT INTO #segs \r\n" +
                $"SELECT DISTINCT s.FWSegID, s.Bmp, s.Emp\r\n" +
                $"FROM dbo.ROAD_Segment s INNER JOIN dbo.ROAD_Alias a ON s.ID=a.SegmentID ";
            // searchOption.PropertyInfo must be a key of ColumnAttributes, as it is for options
            // from LoadSearchOptions, because columnAttribute.Name is read in every mode case.
            ColumnAttribute columnAttribute = null;
            ((DBSetInternal<T>)dbSet).EntityInitializer.ColumnAttributes.TryGetValue(searchOption.PropertyInfo, out columnAttribute);
            var searchPhrase = "";

            // For example, Contains with input abc on column Col of table Tbl gives the phrase
            // "Tbl.Col LIKE '%' + @SearchString +'%'" and a label ending in "contains abc ".
            switch (stringSearchType)
            {
                case FindFeatureControl.SearchOption.Contains:
                    searchLabel += $"contains {parameter}";
                    searchPhrase += ((DBSetInternal<T>)dbSet).EntityInitializer.Table.Name + "." + columnAttribute.Name + " LIKE '%' + @SearchString +'%'";
                    break;
                case FindFeatureControl.SearchOption.ExactMatch:
                    searchLabel += $" = {parameter}";
                    searchPhrase += ((DBSetInternal<T>)dbSet).EntityInitializer.Table.Name + "." + columnAttribute.Name + " = @SearchString";

                    break;
                case FindFeatureControl.SearchOption.StartsWith:
                    searchLabel += $"starts with {parameter}";
                    searchPhrase += ((DBSetInternal<T>)dbSet).EntityInitializer.Table.Name + "." + columnAttribute.Name + " LIKE @SearchString +'%'";

                    break;
            }

            // Uses the same layer dispatch as the road name search, but passes searchPhrase as the
            // extra filter.
            string geoQuery;
            // I hate this, if EntityInitializer type could just be ILinearMappable
            switch (dbSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Timepoint:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PolygonReference>)Network.PolygonReference).EntityInitializer, userFeatureTableName, includeArchived, searchPhrase);
                    break;
                case LinearReferenceType.LinearReferenceAndMeasure:
                case LinearReferenceType.LinearReferenceAndProjectedMeasure:
                    geoQuery = dbSet.BuildFeaturePointLinearReferenceQuery(((DBSetInternal<PointReference>)Network.PointReference).EntityInitializer, userFeatureTableName, includeArchived, searchPhrase);
                    break;
                case LinearReferenceType.LineSingleLink:
                    {
                        var corridorIdAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>();
                        var bmpAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("BMP").GetCustomAttribute<ColumnAttribute>();
                        var empAttribute = typeof(LineSingleLinkReference).GetRuntimeProperty("EMP").GetCustomAttribute<ColumnAttribute>();
                        geoQuery = dbSet.BuildFeatureLineSingleLinkLinearReferenceQuery(((DBSetInternal<LineSingleLinkReference>)Network.LineSingleLinkReference).EntityInitializer, corridorIdAttribute, bmpAttribute, empAttribute, userFeatureTableName, includeArchived, searchPhrase);
                        break;
                    }
                case LinearReferenceType.None:
                case LinearReferenceType.ControlSectionAndMeasure:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            query +=
                Environment.NewLine +
                Environment.NewLine +
                geoQuery +
                Environment.NewLine;
            query +=
                $"DROP TABLE #segs";

            string parameterString = searchString;


            // The value keeps its spaces, so stored text containing spaces can match in every
            // mode.
            return new SearchConfig(query, searchLabel, new List<object>() { "@SearchString", parameterString, "@Archive", includeArchived });
        }
    }
}
