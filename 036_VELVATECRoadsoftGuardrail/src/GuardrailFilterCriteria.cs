/*
 * Turns route-and-milepoint range filter values into one SQL WHERE fragment for guardrail queries.
 * Each value encodes a route number, a start milepoint and an end milepoint, and the resulting
 * tests are joined with OR inside one outer pair of parentheses.
 */
using System.Collections.Generic;
using System.Text;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using System;
using System.Globalization;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// This class makes sure the data is ready for the SQL String.
    /// </summary>
    public class GuardrailFilterCriteria : FilterCriteria
    {
        public GuardrailFilterCriteria(FilterField field, String op, List<String> values, List<String> displayValues, byte criteriaGroup)
            : base(field, op, values, displayValues, criteriaGroup) { }

        protected override String SqlWhereString_PrMpRange
        {
            get
            {
                var returnValue = new StringBuilder();
                foreach (var value in Values)
                {
                    // A value must hold at least three '~'-separated parts; missing parts or
                    // non-numeric text make the parse calls throw. For example, "12~1.5~3" yields
                    // "T.RefPRNo=12 AND T.RefEndMP >= 1.5 AND T.RefEndMP < 3", where T is the
                    // field's table.
                    var arr = value.Split('~');
                    var prNo = Int32.Parse(arr[0]);
                    var startMp = Decimal.Parse(arr[1]);
                    var endMp = Decimal.Parse(arr[2]);
                    // Only the segment's end milepoint is tested, against a range that includes
                    // the start value and excludes the end value.
                    var filter0 = String.Format(CultureInfo.InvariantCulture, "{0}.RefPRNo={1} AND {0}.RefEndMP >= {2} AND {0}.RefEndMP < {3}", Field.Table, prNo, startMp, endMp);
                    
                    // Add OR if values is more than the first value
                    if (returnValue.Length > 0)
                    {
                        returnValue.Append(" OR ");
                        returnValue.Append(String.Format("({0})",filter0));
                    }
                    else
                        returnValue.Append(filter0);
                }
              
                // With an empty Values list the result is "()".
                return String.Format("({0})", returnValue.ToString());
            }
        }
    }
}
