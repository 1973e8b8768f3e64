/*
 * Builds a SQL WHERE fragment from range filter values for entity mirroring. Each value names a
 * corridor and a begin and end measure point. The range property parses each value and asks
 * BuildLinearReferenceClause for one clause in the form that suits the shape layer's linear
 * reference type. It then joins the clauses with OR inside one outer pair of parentheses.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class EntityMirrorFilterCriteria : FilterCriteria
    {
        /// <summary>
        /// Shape DB set given to the constructor; its layer's linear reference type picks the
        /// clause form, so it must be set before the range property is read.
        /// </summary>
        private IRoadsoftShapeDBSet _ShapeDBSet;

        public EntityMirrorFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup, IRoadsoftShapeDBSet dbSet) : base(field, op, values, displayValues, criteriaGroup)
        {
            _ShapeDBSet = dbSet;
        }

        protected override string SqlWhereString_PrMpRange
        {
            get
            {
                string _Where = string.Empty;

                // build the where clause using the range values
                var _SB = new StringBuilder();
                // With no values the loop adds nothing and the property returns "()".
                foreach (var _PrMpRange in Values)
                {
                    // Each value is "corridor~begin~end", e.g. "12~0.5~1.25" gives prNo 12, bmp
                    // 0.5, emp 1.25; a value with fewer than three parts or unparsable numbers
                    // throws here.
                    var _Parts = _PrMpRange.Split('~');
                    var prNo = int.Parse(_Parts[0]);
                    var bmp = decimal.Parse(_Parts[1]);
                    var emp = decimal.Parse(_Parts[2]);

                    var whereClause = BuildLinearReferenceClause(prNo, bmp, emp);

                    // Only clauses after the first are wrapped in their own parentheses, so two
                    // ranges yield "(A OR (B))".
                    if (_SB.Length > 0)
                    {
                        _SB.Append(" OR ");
                        _SB.Append(string.Format("({0})", whereClause));
                    }
                    else
                    {
                        _SB.Append(whereClause);
                    }
                }

                _Where = "(" + _SB.ToString() + ")";

                return _Where;
            }
        }
        /// <summary>
        /// Returns the condition for one corridor and measure range, with column names chosen by
        /// the layer's linear reference type.
        /// </summary>
        string BuildLinearReferenceClause(int prNo,  decimal bmp, decimal emp )
        {
            switch (_ShapeDBSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Alphanumeric:
                case LinearReferenceType.Numeric:
                    // Invariant culture makes decimals print with a dot, e.g.
                    // "PointReference.CorridorID=12 AND PointReference.MeasurePoint BETWEEN 0.5
                    // AND 1.25".
                    return string.Format(CultureInfo.InvariantCulture, "{0}.CorridorID={1} AND {0}.MeasurePoint BETWEEN {2} AND {3}", "PointReference", prNo, bmp, emp);

                case LinearReferenceType.LDC:

                    // Column and table names come from the LineSingleLinkReference entity mapping
                    // rather than fixed text.
                    var initializer = (EntityDBInitializer)((DBSetInternal<LineSingleLinkReference>)SharedDAL.OM.Network.LineSingleLinkReference).EntityInitializer;
                    var tableName = initializer.LDCImportTempTableName();
                    var schemaBoundTableWhereName = TsqlLanguageService.Current.TableKey(initializer.Table);
                    string layerIdPropertyInfoKey =   initializer.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
                    string layerTypeIDPropertyInfoKey =   initializer.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;

                    ColumnAttribute colAttrBMP;
                    initializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty("BMP"), out colAttrBMP);
                    string beginMP = colAttrBMP.Name;

                    initializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty("EMP"), out colAttrBMP);
                    string endMP = colAttrBMP.Name;

                    initializer.TryGetColumn(typeof(LineSingleLinkReference).GetProperty("CorridorID"), out colAttrBMP);
                    string corridorID = colAttrBMP.Name;

                    // The comparisons are inclusive, so a segment touching either bound matches;
                    // any segment overlapping the range is selected.
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}={2} AND {3}.{4} <= {6} AND {3}.{7} >= {5}", schemaBoundTableWhereName,
                        corridorID, prNo,
                        schemaBoundTableWhereName,
                        beginMP,
                        bmp, emp, endMP);

                case LinearReferenceType.Location:
                    return string.Format(CultureInfo.InvariantCulture, "{0}.CorridorID={1} AND {0}.MeasurePoint BETWEEN {2} AND {3}", "PointReference", prNo, bmp, emp);

                default:
                    // A linear reference type with no case here throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }


}
