/*
 * Turns each filter value, a road number plus start and end mileposts joined by '~', into a SQL
 * condition on the field's table, then ORs the conditions together inside one outer pair of
 * parentheses.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.PavementMarking.Linear
{
    public class LinearMarkFilterCriteria : FilterCriteria
    {
        public LinearMarkFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
            : base(field, op, values, displayValues, criteriaGroup)
        { }

        protected override string SqlWhereString_PrMpRange
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                foreach (var range in Values)
                {
                    // Fewer than three parts throw IndexOutOfRangeException, and a part that is
                    // not a number makes Parse throw FormatException.
                    var splitRange = range.Split('~');
                    var road = Int32.Parse(splitRange[0]);
                    var startMP = Decimal.Parse(splitRange[1]);
                    var endMP = Decimal.Parse(splitRange[2]);

                    // Invariant culture keeps the decimal point a dot. For table T and the value
                    // "12~1.5~3", this gives T.PRNo=12 AND T.BMP >= 1.5 AND T.BMP < 3, so the end
                    // milepost is excluded.
                    var sqlString = string.Format(CultureInfo.InvariantCulture, "{0}.PRNo={1} AND {0}.BMP >= {2} AND {0}.BMP < {3}", Field.Table, road, startMP, endMP);
                    
                    // Each condition after the first gets its own parentheses; with no values the
                    // result is "()".
                    if (builder.Length > 0)
                    {
                        builder.Append(" OR ");
                        builder.Append(string.Format("({0})", sqlString));
                    }
                    else
                    {
                        builder.Append(sqlString);
                    }
                }

                return string.Format("({0})", builder.ToString());
            }
        }
    }
}
