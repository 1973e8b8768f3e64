using System;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{    
    /// <summary>
    /// Statistical functions to be calculated.
    /// </summary>
    public struct DRAROVEL_StatisticalFunctions
    {
        /// <summary>
        /// Arthimetic mean (average) of values. <br />
        /// Valid only for Int, Float and strings containing a number. 
        /// Corresponds to 'avg' function from SQL.
        /// </summary>
        public bool Average;
        /// <summary>
        /// Number of not NAN values.
        /// Corresponds to 'count function from SQL.       
        /// </summary>
        public bool Count;
        /// <summary>
        /// Number of NAN values.
        /// </summary>
        public bool CountMissings;
        /// <summary>
        /// Largest value.
        /// Corresponds to 'max' function from SQL.
        /// </summary>
        public bool Max;
        /// <summary>
        /// Value that appears most often / most frequent value.
        /// </summary>
        public bool Majority;
        /// <summary>
        /// Median value. <br />
        /// Median (when there is an odd number of values)
        /// The value in the median position after the values have been ranked in ascending order.
        /// For example, for the values 1, 2, 45, 87, 98, the median is 45. <br />
        /// Median (when there is an even number of values) <br />
        /// The average of the values in the two median positions after the values have been ranked in ascending order.
        /// For example, for the values 4, 7, 19, 33, the median is (7 + 19)/2 = 13.         
        /// </summary>
        public bool Median;
        /// <summary>
        /// Smallest value.
        /// Corresponds to 'min' function from SQL.
        /// </summary>
        public bool Min;
        /// <summary>
        /// Valur that appears most rarely / most infrequent values.
        /// </summary>
        public bool Minority;
        /// <summary>
        /// Separate data values. <br />
        /// ISO - P10 - P90 Interqurtile Range. <br />
        /// </summary>
        public bool Percentile;
        /// <summary>
        /// Largest value minus smallest values.
        /// </summary>
        public bool Range;
        /// <summary>
        /// Select one sample using the Reseviour Sampling Algorithm.
        /// <see cref="DRAROVEL_StatisticsItemInteger"/> with sample record index (given as 
        /// an [0..RecordNoLimit-1 if equal/flatter than input data RecordNoLimit- 
        /// input shape number, [1..RecordNoLimit] if defrred to random number, or -1 
        /// if RecordNoLimit is greater then input shape count] random number) 
        /// followed by a <see cref="DRAROVEL_StatisticsItemVariant"/> with sample shape.         
        /// </summary>
        public bool Sample;
        /// <summary>
        /// Standard deviation. <br />
        /// A measure of variation. More mathematically speaking, the spread away from the mean 
        /// as measured by the square root of variance.         
        /// </summary>
        public bool StandardDeviation;
        /// <summary>
        /// Sum of values.
        /// </summary>
        public bool Sum;
        /// <summary>
        /// Variance is the square of the standard deviation. <br />
        /// Variance is a measure of variation. More mathematically speaking, it is a measure of the spread away from the mean, 
        /// calculated by dividing the sum of the squares of the difference between each data value and the mean value by the number of 
        /// data values minus one.         
        /// </summary>
        public bool Variance;
        /// <summary>
        /// Number of distinct (diferrent) values.
        /// </summary>
        public bool Variety;
        /// <summary>
        /// List of distinct (diferrent) values.
        /// <see cref="DRAROVEL_StatisticsItemVariantList"/> with a list of all unique objects. If there are more 
        /// than 65 535 - result is limited and NAN value is adden as last element.
        /// </summary>
        public bool Unique;

        /// <summary>
        /// Calculate textbook statistics. <br />
        /// This method sets the values of the average, sum, count, minimum and maximum functions to true.
        /// </summary>
        /// <returns>DRAROVEL_StatisticalFunctions with basic statistics set to true.</returns>
        public static DRAROVEL_StatisticalFunctions BasicStatistics()
        {
            DRAROVEL_StatisticalFunctions result = EmptyStatistics();
            result.Average = true;
            result.Count = true;
            result.Max = true;
            result.Min = true;
            result.Sum = true;
            return result;
        }

        /// <summary>
        /// Calculate more advanced statistics. <br />
        /// This method returns an instant of DRAROVEL_StatisticalFunctions with all
        /// members of DRAROVEL_StatisticalFunctions evaluated to TRUE except:
        /// Majority, Minority, Percentile, Sample, Unique  and Variety.
        /// </summary>
        /// <returns>DRAROVEL_StatisticalFunctions with a standard statistics set to true.</returns>
        public static DRAROVEL_StatisticalFunctions StandardStatistics()
        {
            DRAROVEL_StatisticalFunctions result = BasicStatistics();
            result.CountMissings = true;
            result.Median = true;
            result.Range = true;
            result.StandardDeviation = true;
            result.Variance = true;
            return result;
        }

        /// <summary>
        /// Calculate all statistics <br />
        /// This method returns an instant of DRAROVEL_StatisticalFunctions with all members of DRAROVEL_StatisticalFunctions
        /// evaluated to TRUE.
        /// </summary>
        /// <returns>DRAROVEL_StatisticalFunctions with all functions set to true.</returns>
        public static DRAROVEL_StatisticalFunctions AllStatistics()
        {
            DRAROVEL_StatisticalFunctions result = new DRAROVEL_StatisticalFunctions(true);
            return result;
        }

        /// <summary>
        /// Set all statistics to false. <br />
        /// This method returns an instant of DRAROVEL_StatisticalFunctions with all members of DRAROVEL_StatisticalFunctions 
        /// evaluated to false.
        /// </summary>
        /// <returns>DRAROVEL_StatisticalFunctions with all functions set to false.</returns>
        public static DRAROVEL_StatisticalFunctions EmptyStatistics()
        {
            DRAROVEL_StatisticalFunctions result = new DRAROVEL_StatisticalFunctions(false);
            return result;
        }

        /// <summary>
        /// Requests the given function only.
        /// </summary>
        public DRAROVEL_StatisticalFunctions(DRAROVEL_StatisticalFunction _function) : this(false)
        {
            switch (_function)
            {
                case DRAROVEL_StatisticalFunction.Average : Average = true; break;
                case DRAROVEL_StatisticalFunction.Count : Count = true; break;
                case DRAROVEL_StatisticalFunction.CountMissings : CountMissings = true; break;
                case DRAROVEL_StatisticalFunction.Max : Max = true; break;
                case DRAROVEL_StatisticalFunction.Majority : Majority = true; break;
                case DRAROVEL_StatisticalFunction.Median : Median = true; break;
                case DRAROVEL_StatisticalFunction.Min : Min = true; break;
                case DRAROVEL_StatisticalFunction.Minority : Minority = true; break;
                case DRAROVEL_StatisticalFunction.Percentile : Percentile = true; break;
                case DRAROVEL_StatisticalFunction.Range : Range = true; break;
                case DRAROVEL_StatisticalFunction.StandardDeviation : StandardDeviation = true; break;
                case DRAROVEL_StatisticalFunction.Sum : Sum = true; break;
                case DRAROVEL_StatisticalFunction.Variance : Variance = true; break;
                case DRAROVEL_StatisticalFunction.Variety : Variety = true; break;
                case DRAROVEL_StatisticalFunction.Unique : Unique = true; break;
                case DRAROVEL_StatisticalFunction.Sample : Sample = true; break;
            }
        }

        /// <summary>
        /// DRAROVEL_StatisticalFunctions constructor.
        /// </summary>
        /// <param name="_calculate">evaluated value</param>
        public DRAROVEL_StatisticalFunctions(bool _calculate)
        {
            Average = _calculate;
            Count = _calculate;
            CountMissings = _calculate;
            Max = _calculate;
            Majority = _calculate;
            Median = _calculate;
            Min = _calculate;
            Minority = _calculate;
            Percentile = _calculate;
            Range = _calculate;
            Sample = _calculate;
            StandardDeviation = _calculate;
            Sum = _calculate;
            Variance = _calculate;
            Variety = _calculate;
            Unique = _calculate;
        }

    }

    //##############################################################################
    /// <summary>
    /// Abstract class used to define a single LorlaRel.RENNORIX defined statistical function and
    /// its result.
    /// </summary>
    public abstract class DRAROVEL_StatisticsItem : DRAROVEL_Object
    {
        internal const int PERCENTILE_LOWER = 25;
        internal const int PERCENTILE_MEDIAN = 50;
        internal const int PERCENTILE_HIGHER = 75;
        internal const bool SAMPLE_MAP_INDEX = false;
        internal const int SAMPLE_COUNT = 256;

        #region Private

        internal string uniqueName;

        internal object[] prm;

        internal bool requested;

        internal bool calculated;

        internal DRAROVEL_StatisticalFunction function;

        #endregion //Private
        #region Abstract

        internal abstract Object getValue();

        #endregion //Abstract
        #region EventHandlers

        /// <summary>
        /// Returns a string representation of this statistics.
        /// </summary>
        /// <returns>A string that represents this statistics.</returns>
        public abstract override String ToString();


        #endregion //EventHandlers
        #region Internal

        internal void compareParams(
            Object[] _params
        )
        {
            // Starts false so that any early return, including a length mismatch, leaves the
            // finally block resetting the item and copying the new parameters.
            bool same = false;
            try
            {
                // A null array counts as length zero, so null and an empty array compare as equal,
                // and neither changes anything when prm is also null or empty.
                int newLength = _params != null ? _params.Length : 0;
                int oldLength = prm != null ? prm.Length : 0;
                same = newLength == oldLength;
                if (!same)
                    return;

                if (_params != null)
                {
                    for (int i = 0; i < _params.Length; i++)
                    {
                        // Reset on each element so that leaving the loop early through the
                        // compatibility check below still counts as a difference in the finally
                        // block.
                        same = false;
                        DRAROVEL_VariantType newType = __Global.GetVariantType(_params[i]);
                        DRAROVEL_VariantType oldType = __Global.GetVariantType(prm[i]);

                        // Signed and unsigned integers of one width, ANSI and wide strings, and
                        // Float and Fixed are treated as one kind. A 5 stored as UInt and a 5
                        // passed as Int therefore match, but Int against Int64 never does.
                        bool compatible =
                            ((newType == DRAROVEL_VariantType.Int || newType == DRAROVEL_VariantType.UInt) &&
                             (oldType == DRAROVEL_VariantType.Int || oldType == DRAROVEL_VariantType.UInt)) ||
                            ((newType == DRAROVEL_VariantType.Int64 || newType == DRAROVEL_VariantType.UInt64) &&
                             (oldType == DRAROVEL_VariantType.Int64 || oldType == DRAROVEL_VariantType.UInt64)) ||
                            ((newType == DRAROVEL_VariantType.AnsiString || newType == DRAROVEL_VariantType.WideString) &&
                             (oldType == DRAROVEL_VariantType.AnsiString || oldType == DRAROVEL_VariantType.WideString)) ||
                            ((newType == DRAROVEL_VariantType.Float || newType == DRAROVEL_VariantType.Fixed) &&
                             (oldType == DRAROVEL_VariantType.Float || oldType == DRAROVEL_VariantType.Fixed)) ||
                            newType == oldType;
                        if (!compatible)
                            return;

                        // Each kind is compared after conversion to a common type. Any kind not
                        // listed, such as null or an object, always counts as different, so
                        // passing it always triggers a recalculation.
                        switch (newType)
                        {
                            case DRAROVEL_VariantType.Boolean:
                                same = LorlaRel.RTL.__Global.VarToBoolean(prm[i]) == LorlaRel.RTL.__Global.VarToBoolean(_params[i]);
                                break;

                            case DRAROVEL_VariantType.DateTime:
                                same = LorlaRel.RTL.__Global.VarToDateTime(prm[i]) == LorlaRel.RTL.__Global.VarToDateTime(_params[i]);
                                break;

                            case DRAROVEL_VariantType.Int:
                            case DRAROVEL_VariantType.UInt:
                                same = LorlaRel.RTL.__Global.VarToInt32(prm[i]) == LorlaRel.RTL.__Global.VarToInt32(_params[i]);
                                break;

                            case DRAROVEL_VariantType.Int64:
                            case DRAROVEL_VariantType.UInt64:
                                same = LorlaRel.RTL.__Global.VarToInt64(prm[i]) == LorlaRel.RTL.__Global.VarToInt64(_params[i]);
                                break;

                            case DRAROVEL_VariantType.Float:
                            case DRAROVEL_VariantType.Fixed:
                                same = LorlaRel.RTL.__Global.VarToDouble(prm[i]) == LorlaRel.RTL.__Global.VarToDouble(_params[i]);
                                break;

                            case DRAROVEL_VariantType.AnsiString:
                            case DRAROVEL_VariantType.WideString:
                                same = LorlaRel.RTL.__Global.VarToString(prm[i]) == LorlaRel.RTL.__Global.VarToString(_params[i]);
                                break;

                            default:
                                same = false;
                                break;
                        }

                        if (!same)
                            return;
                    }
                }
            }
            finally
            {
                // A change in parameters clears the calculated flag so the result is computed
                // again. Unchanged parameters keep both the old array and the current result.
                if (!same)
                {
                    calculated = false;
                    int length = _params != null ? _params.Length : 0;
                    // Passing no parameters restores the defaults for the function rather than
                    // leaving the item with no parameters at all.
                    if (length == 0)
                        prm = getDefaultParams(function);
                    else
                    {
                        // The existing array is resized and then filled element by element. The
                        // array object held in prm stays the same when the length matches and is
                        // replaced when the length differs.
                        Array.Resize(ref prm, length);
                        for (int i = 0; i < _params.Length; i++)
                        {
                            prm[i] = _params[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Produces the text shown by Name. A function value not listed gives an empty string.
        /// </summary>
        internal string classNameFromFunction(
            DRAROVEL_StatisticalFunction _function
        )
        {
            switch (_function)
            {
                case DRAROVEL_StatisticalFunction.Average:
                    return "Average";

                case DRAROVEL_StatisticalFunction.Count:
                    return "Count";

                case DRAROVEL_StatisticalFunction.CountMissings:
                    return "CountMissings";

                case DRAROVEL_StatisticalFunction.Max:
                    return "Max";

                case DRAROVEL_StatisticalFunction.Majority:
                    return "Majority";

                case DRAROVEL_StatisticalFunction.Median:
                    return "Median";

                case DRAROVEL_StatisticalFunction.Min:
                    return "Min";

                case DRAROVEL_StatisticalFunction.Minority:
                    return "Minority";

                case DRAROVEL_StatisticalFunction.Percentile:
                    return "Percentile";

                case DRAROVEL_StatisticalFunction.Range:
                    return "Range";

                case DRAROVEL_StatisticalFunction.Sample:
                    return "Sample";

                case DRAROVEL_StatisticalFunction.StandardDeviation:
                    return "StandardDeviation";

                case DRAROVEL_StatisticalFunction.Sum:
                    return "Sum";

                case DRAROVEL_StatisticalFunction.Variance:
                    return "Variance";

                case DRAROVEL_StatisticalFunction.Variety:
                    return "Variety";

                case DRAROVEL_StatisticalFunction.Unique:
                    return "Unique";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Functions other than Percentile, Sample and Unique get null, which compareParams treats
        /// as zero parameters.
        /// </summary>
        internal object[] getDefaultParams(
            DRAROVEL_StatisticalFunction _function
        )
        {
            Object[] result = default(Object[]);
            switch (_function)
            {
                case DRAROVEL_StatisticalFunction.Percentile:
                    Array.Resize(ref result, 3);
                    // With these defaults Percentile reports the 25th, 50th and 75th percentiles.
                    result[0] = PERCENTILE_LOWER;
                    result[1] = PERCENTILE_MEDIAN;
                    result[2] = PERCENTILE_HIGHER;
                    break;

                case DRAROVEL_StatisticalFunction.Sample:
                    Array.Resize(ref result, 2);
                    // The default sample count is 256, and the index flag starts as false.
                    result[0] = SAMPLE_COUNT;
                    result[1] = SAMPLE_MAP_INDEX;
                    break;

                case DRAROVEL_StatisticalFunction.Unique:
                    Array.Resize(ref result, 1);
                    // Limit on the number of distinct values collected for Unique.
                    result[0] = 65536;
                    break;

                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Goes through the Params setter, so the defaults are applied, and the calculated flag is
        /// cleared, only when they differ from the parameters already held.
        /// </summary>
        internal void updateParams()
        {
            Params = getDefaultParams(function);
        }

        /// <summary>
        /// Produces the text form of one result value. Null and NaN both become "NAN", dates use
        /// the "ddddd" format, and any kind not listed gives an empty string.
        /// </summary>
        internal String getValueAsString(
            Object value
        )
        {
            double res;

            if (LorlaRel.RTL.__Global.VarIsNull(value))
                return "NAN";

            switch (__Global.GetVariantType(value))
            {
                case DRAROVEL_VariantType.Float:
                    res = LorlaRel.RTL.__Global.VarToDouble(value);
                    // Floats pass through DotFloatToStr. Judging by its name this likely gives a
                    // dot as the decimal separator, but its exact output is not shown here.
                    if (!LorlaRel.RTL.__Global.IsNan(res))
                        return LorlaRel.RTL.__Global.DotFloatToStr(res);
                    else
                        return "NAN";

                case DRAROVEL_VariantType.AnsiString:
                case DRAROVEL_VariantType.WideString:
                    return LorlaRel.RTL.__Global.VarToString(value);

                case DRAROVEL_VariantType.Int:
                    return LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.VarToInt32(value));

                case DRAROVEL_VariantType.DateTime:
                    String result;
                    result = LorlaRel.RTL.__Global.DateTimeToString("ddddd", LorlaRel.RTL.__Global.VarToDateTime(value));
                    return result;

                default:
                    return "";
            }
        }


        #endregion //Internal

        //==============================================================================
        // constructors
        //==============================================================================
        /// <summary>
        /// Create a new object.
        /// </summary>
        /// <param name="_function">
        /// function associated with the statistic</param>
        /// <param name="_requested">
        /// true if request the function to be calculated</param>
        public DRAROVEL_StatisticsItem(
            DRAROVEL_StatisticalFunction _function,
            bool _requested
        )
        {
            calculated = false;
            requested = _requested;
            uniqueName = classNameFromFunction(_function);
            // The default parameters are chosen from the argument before the function field is
            // set. Any later reset to defaults reads the field instead.
            prm = getDefaultParams(_function);
            function = _function;
        }

        //==============================================================================
        // properties
        //==============================================================================
        /// <summary>
        /// Function validation.
        /// True if the function is calculated.
        /// </summary>
        public bool Calculated
        {
            get
            {
                return calculated;
            }
        }


        /// <summary>
        /// Class name.
        /// </summary>
        public String Name
        {
            get
            {
                return uniqueName;
            }
        }

        /// <summary>
        /// List of parameters.
        /// </summary>
        public Object[] Params
        {
            get
            {
                return prm;
            }
            set
            {
                // The setter does not always store the array. It stores it only when compareParams
                // finds a difference, and that also clears the calculated flag.
                compareParams(value);
            }
        }

        /// <summary>
        /// Function validation.
        /// True if the function was requested to be calculated.
        /// </summary>
        public bool Requested
        {
            get
            {
                return requested;
            }
        }

        #region MetaClass

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass
        /// </summary>
        public class MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass(){}
            public virtual System.Type ActualType() { return typeof(DRAROVEL_StatisticsItem); }
            public static implicit operator System.Type( MetaClass aInst ) { return aInst.ActualType(); }
            
            /// <summary>
            /// The base meta class cannot create an instance because the item type is abstract.
            /// Each concrete subclass overrides this method to construct its own type.
            /// </summary>
            public virtual Object @new( DRAROVEL_StatisticalFunction _function , bool _requested )
            {
                throw new System.Exception("abstract method");
            }
        }

        #endregion MetaClass

    }


    //##############################################################################
    /// <summary>
    /// Object with single numeric result.
    /// </summary>
    public class DRAROVEL_StatisticsItemInteger : DRAROVEL_StatisticsItem
    {

        #region Private

        internal int value;

        #endregion //Private
        #region Virtual

        internal override Object getValue()
        {
            Object result = value;
            return result;
        }

        #endregion //Virtual
        #region EventHandlers

        /// <summary>
        /// Numeric value of the statistic.
        /// </summary>
        public int Value
        {
            get
            {
                return value;
            }
        }


        #endregion //EventHandlers
        #region Public

        public DRAROVEL_StatisticsItemInteger(
            DRAROVEL_StatisticalFunction _function,
            bool _requested
        )
        : base(_function, _requested)
        {
            // Integer results start at 0 before any calculation, unlike double and variant
            // results, which start as NaN or null.
            value = 0;
        }

        /// <summary>
        /// Returns a string representation of this statistics.
        /// </summary>
        /// <returns>A string that represents this statistics.</returns>
        public override String ToString()
        {
            String result = LorlaRel.RTL.__Global.IntToStr(value);
            return result;
        }

        #endregion //Public

        public override DRAROVEL_StatisticsItem.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_StatisticsItem.MetaClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass(){}
            public override System.Type ActualType() { return typeof(DRAROVEL_StatisticsItemInteger); }
            
            public override Object @new( DRAROVEL_StatisticalFunction _function , bool _requested )
            {
                return new LorlaRel.RENNORIX.DRAROVEL_StatisticsItemInteger( _function, _requested );
            }
        }
   }


    //##############################################################################
    /// <summary>
    /// Object with single float result.
    /// </summary>
    public class DRAROVEL_StatisticsItemDouble : DRAROVEL_StatisticsItem
    {
        #region Private

        internal double value;

        #endregion //Private
        #region Virtual

        internal override Object getValue()
        {
            Object result = value;
            return result;
        }

        #endregion //Virtual
        #region EventHandlers

        /// <summary>
        /// Double value of the statistic.
        /// </summary>
        public double Value
        {
            get
            {
                return value;
            }
        }

        #endregion //EventHandlers
        #region Public

        public DRAROVEL_StatisticsItemDouble(
            DRAROVEL_StatisticalFunction _function,
            bool _requested
        )
        : base(_function, _requested)
        {
            // Before calculation the value is NaN, so ToString reports an undefined result rather
            // than a zero.
            value = double.NaN;
        }

        /// <summary>
        /// Returns a string representation of this statistics.
        /// </summary>
        /// <returns>A string that represents this statistics.</returns>
        public override String ToString()
        {
            String result = LorlaRel.RTL.__Global.DotFloatToStr(value);
            return result;
        }

        #endregion //Public

        public override DRAROVEL_StatisticsItem.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_StatisticsItem.MetaClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass(){}
            public override System.Type ActualType() { return typeof(DRAROVEL_StatisticsItemDouble); }
            
            public override Object @new( DRAROVEL_StatisticalFunction _function , bool _requested )
            {
                return new LorlaRel.RENNORIX.DRAROVEL_StatisticsItemDouble( _function, _requested );
            }
        }
   }


    //##############################################################################
    /// <summary>
    /// Object with single variant result.
    /// </summary>
    public class DRAROVEL_StatisticsItemVariant : DRAROVEL_StatisticsItem
    {
        #region Private

        internal object value;

        #endregion //Private
        #region Virtual

        internal override Object getValue()
        {
            Object result = value;
            return result;
        }

        #endregion //Virtual
        #region EventHandlers

        /// <summary>
        /// Variant value of the statistic.
        /// </summary>
        public object Value
        {
            get
            {
                return value;
            }
        }

        #endregion //EventHandlers
        #region Public

        public DRAROVEL_StatisticsItemVariant(
            DRAROVEL_StatisticalFunction _function,
            bool _requested
        )
        : base(_function, _requested)
        {
            // Before calculation the value is null, so ToString returns "NAN".
            value = LorlaRel.RTL.__Global.NullVar();
        }

        /// <summary>
        /// Returns a string representation of this statistics.
        /// </summary>
        /// <returns>A string that represents this statistics.</returns>
        public override String ToString()
        {
            String result = getValueAsString(value);
            return result;
        }

        #endregion //Public

        public override DRAROVEL_StatisticsItem.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_StatisticsItem.MetaClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass(){}
            public override System.Type ActualType() { return typeof(DRAROVEL_StatisticsItemVariant); }
            
            public override Object @new( DRAROVEL_StatisticalFunction _function , bool _requested )
            {
                return new LorlaRel.RENNORIX.DRAROVEL_StatisticsItemVariant( _function, _requested );
            }
        }
   }


    //##############################################################################
    /// <summary>
    /// Object with list of variant results.
    /// </summary>
    public class DRAROVEL_StatisticsItemVariantList : DRAROVEL_StatisticsItem
    {

        #region Private

        internal LorlaRel.RTL.TList<object> lst;

        #endregion //Private
        #region Virtual

        internal override Object getValue()
        {
            // The generic value of a list result is its joined string, not the list object itself.
            Object result = ToString();
            return result;
        }

        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the list goes through a local variable and the
            // result is written back to the field before the base class is destroyed.
            object lst_ = lst;
            LorlaRel.RTL.__Global.FreeObject(ref lst_);
            lst = (LorlaRel.RTL.TList<object>)lst_;

            base.doDestroy();
        }


        #endregion //Virtual'

        public DRAROVEL_StatisticsItemVariantList(
            DRAROVEL_StatisticalFunction _function,
            bool _requested
        )
        : base(_function, _requested)
        {
            lst = new LorlaRel.RTL.TList<object>();
        }

        #region Public

        /// <summary>
        /// Returns a string representation of this statistics.
        /// </summary>
        /// <returns>A string that represents this statistics.</returns>
        public override String ToString()
        {
            // An empty list returns "NAN", the same marker a single missing value produces.
            if (lst.Count == 0)
            {
                return "NAN";
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                if (lst != null)
                    foreach (object a in lst)
                        sb.Append(getValueAsString(a).ToString() + "|");

                // Removes the separator left after the last value.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }
            finally
            {
                object sb_ = sb;
                LorlaRel.RTL.__Global.FreeObject(ref sb_);
                sb = (System.Text.StringBuilder)sb_;
            }
        }

        /// <summary>
        /// Unique values.
        /// </summary>
        public LorlaRel.RTL.TList<object> Values
        {
            get
            {
                return lst;
            }
        }

        #endregion //Public

        public override DRAROVEL_StatisticsItem.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_StatisticsItem.MetaClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass(){}
            public override System.Type ActualType() { return typeof(DRAROVEL_StatisticsItemVariantList); }
            
            public override Object @new( DRAROVEL_StatisticalFunction _function , bool _requested )
            {
                return new LorlaRel.RENNORIX.DRAROVEL_StatisticsItemVariantList( _function, _requested );
            }
        }
    }
}
