/*
 * Implements the named functions of a formula evaluator as subclasses of FormulaFunction. Each
 * subclass sets its symbol name in its constructor and overrides Evaluate, which calls gT2 on its
 * argument once per operand and returns a float. NaN marks a missing value: most functions return
 * NaN as soon as any operand is NaN, NODATA maps NaN to 1 and anything else to 0, and MIN and MAX
 * fall back to the other operand. In every function with several operands, the first gT2 value
 * fills the last parameter of the underlying computation and later values fill earlier ones.
 * FormulaFunctionList holds the registered functions in insertion order, keeps them unique by name
 * and finds them by name or by position.
 */
using System;
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    /// <summary>
    /// Base of every formula function. A subclass supplies symbolName in its constructor and
    /// implements Evaluate. isNoData stays false unless a subclass sets it, and among these classes
    /// only FormulaFunctionNoData does.
    /// </summary>
    internal abstract class FormulaFunction : DRAROVEL_Object
    {
        /// <summary>
        /// The name under which FormulaFunctionList.Add and IndexOf compare functions. The base
        /// constructor does not assign it, so a subclass that leaves it unset reaches those lookups
        /// with a null Symbol.
        /// </summary>
        protected internal string symbolName;
        protected internal bool isNoData;
        /// <summary>
        /// Each override reads exactly as many values as it has operands, in a fixed order, and
        /// NaN-checks them before computing.
        /// </summary>
        public abstract float Evaluate( Li8 _safeFor );
        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunction(  )
        {
            // When this check returns true, construction stops with the thrown exception before
            // isNoData is set.
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            isNoData = false ;
        }

        /// <inheritdoc/>
        /// 
        protected internal override void doDestroy(  )
        {
            base.doDestroy(  );
        }

        /// <summary>
        /// Read-only view of symbolName, used for every name comparison in FormulaFunctionList.
        /// </summary>
        public string Symbol
        {
            get
            {
                return symbolName ;
            }
        }

        /// <summary>
        /// True only for instances whose constructor set isNoData, which among these classes means
        /// FormulaFunctionNoData.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]public bool IsNoDataFunction(  )
        {
            return isNoData;
        }
    } // FormulaFunction
    /// <summary>
    /// Registry of formula functions kept in insertion order, with at most one entry per name as
    /// judged by CompareText. It creates its TList in the constructor and frees it in doDestroy.
    /// </summary>
    internal class FormulaFunctionList : DRAROVEL_Object
    {
        internal LorlaRel.RTL.TList< FormulaFunction> items ;
        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionList(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            items = new LorlaRel.RTL.TList< FormulaFunction>(  ) ;
        }

        /// <inheritdoc/>
        /// 
        protected internal override void doDestroy(  )
        {
            // FreeObject takes the reference by ref, so whatever it leaves there is written back
            // into items before the base teardown runs.
            object toFree = items;
            LorlaRel.RTL.__Global.FreeObject( ref toFree );
            items = (LorlaRel.RTL.TList< FormulaFunction>)toFree;
            base.doDestroy(  );
        }

        /// <summary>
        /// Checks every existing entry first. If one compares equal to the new Symbol by
        /// CompareText, the method returns without adding, so the first function registered under a
        /// name keeps it and a later duplicate is dropped silently.
        /// </summary>
        public void Add( FormulaFunction symbol )
        {
            {
                // stepVar1 starts at Count - 1 so that the guard below skips an empty list. It is
                // then raised to Count, the exclusive end of the do-while, which gives Count
                // iterations; for example, 3 entries visit indexes 0, 1 and 2.
                int stepVar1 = items.Count - 1;
                int iter_1 = 0;
                if ( iter_1 <= stepVar1 )
                {
                    stepVar1++;
                    do
                    {
                        if ( LorlaRel.RTL.__Global.CompareText (symbol.Symbol, items[iter_1].Symbol) == 0 )
                        {
                            return  ;
                        }

                        iter_1++;
                    }
                    while ( iter_1 != stepVar1 );
                }

            }

            // Reached only when no existing Symbol matched.
            items.Add( symbol ) ;
        }

        /// <summary>
        /// Returns the index of the first entry whose Symbol compares equal to name by CompareText.
        /// It returns -1 when none matches or the list is empty; for example, with entries NODATA,
        /// MIN and MAX, a search for MAX yields 2.
        /// </summary>
        public int IndexOf( string name )
        {
            int result = 0;
            result = -1 ;
            {
                int stepVar1 = items.Count - 1;
                int iter_1 = 0;
                if ( iter_1 <= stepVar1 )
                {
                    stepVar1++;
                    do
                    {
                        if ( LorlaRel.RTL.__Global.CompareText (name, items[iter_1].Symbol) == 0 )
                        {
                            result = iter_1 ;
                            // Leaving here keeps the earliest matching index.
                            break;
                        }

                        iter_1++;
                    }
                    while ( iter_1 != stepVar1 );
                }

            }

            return result;
        }

        /// <summary>
        /// Performs no range check of its own, so an out-of-range index is left to the TList
        /// indexer.
        /// </summary>
        internal FormulaFunction getItem( int i )
        {
            FormulaFunction result = items[i];
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Retrieve a function symbol located under a given index.
        ///   </para>
        /// </summary>
        /// <param name="index">
        ///   symbol index
        /// </param>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public FormulaFunction this [int index]
        {
            get {
                // The indexer, exposed in metadata under the name Items by the IndexerName
                // attribute, delegates to getItem.
                FormulaFunctionList tmp = this;
                return tmp.getItem( index );
            }
        }
    } // FormulaFunctionList
    internal class FormulaFunctionNoData : FormulaFunction
    {
        /// <summary>
        /// Returns 1 when the operand is NaN and 0 for any other value, including infinities. This
        /// gives formulas a numeric test for missing data, and it is the one function here that
        /// never yields NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0;
            if ( Double.IsNaN ((double)_adjust.gT2		(  ))) result = 1 ;
            else result = 0 ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionNoData(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            // Besides the NODATA name, this class sets the flag that IsNoDataFunction reports.
            symbolName = "NODATA";
            isNoData = true;
        }
    } // FormulaFunctionNoData
    internal class FormulaFunctionMin : FormulaFunction
    {
        /// <summary>
        /// The first gT2 value goes to v2 and the second to result. A NaN on one side is ignored
        /// and the other value is returned, so NaN and 3 give 3, 2 and 5 give 2, and only two NaNs
        /// give NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v2 = 0;
            v2 = _adjust.gT2		(  );
            result = _adjust.gT2		(  );
            // When result is NaN, v2 is returned as it is, which is also NaN when both operands
            // are missing. The comparison is done in double and narrowed back to float.
            if ( Double.IsNaN ((double)result)) result = v2 ;
            else if ( Double.IsNaN ((double)v2)) result = result ;
            else result = (float)System.Math.Min ((double)result, (double)v2) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionMin(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "MIN";
        }
    } // FormulaFunctionMin
    internal class FormulaFunctionMax : FormulaFunction
    {
        /// <summary>
        /// Follows the same NaN rule as MIN, skipping a single NaN operand: NaN and 4 give 4, and 4
        /// and 9 give 9.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v2 = 0;
            v2 = _adjust.gT2		(  );
            result = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)result)) result = v2 ;
            else if ( Double.IsNaN ((double)v2)) result = result ;
            else result = (float)System.Math.Max ((double)result, (double)v2) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionMax(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "MAX";
        }
    } // FormulaFunctionMax
    internal class FormulaFunctionRad2Deg : FormulaFunction
    {
        /// <summary>
        /// NaN passes through unchanged. Any other value is converted by RadToDeg, and the result
        /// is narrowed to float.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else result = (float)LorlaRel.RTL.__Global.RadToDeg ( v1 ) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionRad2Deg(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "RAD2DEG";
        }
    } // FormulaFunctionRad2Deg
    internal class FormulaFunctionRound : FormulaFunction
    {
        /// <summary>
        /// NaN passes through. Otherwise the RoundS result is multiplied by 1, which leaves its
        /// value unchanged, and is converted to float.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else result = (float)( ( 1 ) * LorlaRel.RTL.__Global.RoundS ( v1 ) ) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionRound(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ROUND";
        }
    } // FormulaFunctionRound
    internal class FormulaFunctionIf : FormulaFunction
    {
        /// <summary>
        /// Takes three operands: the first gT2 value is the else value, the second the then value
        /// and the third the condition. A NaN condition gives NaN, any nonzero condition (negatives
        /// and infinities included) selects the then value, and 0 selects the else value. For
        /// example, values read as 5, 7, 1 give 7, and 5, 7, 0 give 5. The branch that is not
        /// selected may be NaN without affecting the result.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, res = 0, arg2 = 0;
            arg2 = _adjust.gT2		(  );
            res = _adjust.gT2		(  );
            result = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)result)) result = float.NaN ;
            else if ( result != 0 ) result = res ;
            else result = arg2 ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionIf(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "IF";
        }
    } // FormulaFunctionIf
    internal class FormulaFunctionSqr : FormulaFunction
    {
        /// <summary>
        /// Squares in float arithmetic, so -3 gives 9, and magnitudes above about 1.8e19 overflow
        /// to infinity.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else result =  v1 * v1 ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionSqr(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "SQR";
        }
    } // FormulaFunctionSqr
    internal class FormulaFunctionPow : FormulaFunction
    {
        /// <summary>
        /// The first gT2 value is the exponent e and the second is the base f, so e = 3 and f = 2
        /// give 8. Either one being NaN yields NaN, which makes NaN to the power 0 NaN here rather
        /// than the 1 that Math.Pow would return. A negative base with a non-integer exponent gets
        /// NaN from Math.Pow.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, f = 0, e = 0;
            e = _adjust.gT2		(  );
            f = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)f) || Double.IsNaN ((double)e)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)System.Math.Pow ((double)f, (double)e) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionPow(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "POW";
        }
    } // FormulaFunctionPow
    internal class FormulaFunctionRoot : FormulaFunction
    {
        /// <summary>
        /// The first value, v2, is the degree and the second, v1, is the radicand; the root is
        /// computed as v1 raised to 1/v2, so v1 = 27 and v2 = 3 give 3. A degree of 0 makes 1/v2
        /// infinite, so a radicand of 27 then gives infinity. A negative radicand gives NaN unless
        /// 1/v2 is an integer, so v1 = -8 and v2 = 3 give NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0, v2 = 0;
            v2 = _adjust.gT2		(  );
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1) || Double.IsNaN ((double)v2)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)System.Math.Pow ((double)v1, 1/(double)v2) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionRoot(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ROOT";
        }
    } // FormulaFunctionRoot
    internal class FormulaFunctionLn : FormulaFunction
    {
        /// <summary>
        /// Natural logarithm computed in double: 1 gives 0, 0 gives negative infinity, and negative
        /// inputs give NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)System.Math.Log ((double)v1) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionLn(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "LN";
        }
    } // FormulaFunctionLn
    internal class FormulaFunctionLog10 : FormulaFunction
    {
        /// <summary>
        /// Follows the same domain rules as LN in base 10: 100 gives 2, 0 gives negative infinity,
        /// and negatives give NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)System.Math.Log10 ((double)v1) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionLog10(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "Log10";
        }
    } // FormulaFunctionLog10
    internal class FormulaFunctionLog : FormulaFunction
    {
        /// <summary>
        /// Takes two operands: the first gT2 value, e, becomes the second argument of LogN and the
        /// second value, f, becomes its first argument. Either one being NaN short-circuits to NaN
        /// before LogN is called.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, f = 0, e = 0;
            e = _adjust.gT2		(  );
            f = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)f) || Double.IsNaN ((double)e)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)LorlaRel.RTL.__Global.LogN ( f, e ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionLog(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "LOG";
        }
    } // FormulaFunctionLog
    internal class FormulaFunctionCot : FormulaFunction
    {
        /// <summary>
        /// Computes the cotangent as the reciprocal of Math.Tan, which takes radians, so an input
        /// of π/4 gives about 1. At 0 the division produces positive infinity rather than an error.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( 1/System.Math.Tan ((double)( v1 )) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionCot(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "COT";
        }
    } // FormulaFunctionCot
    internal class FormulaFunctionSec : FormulaFunction
    {
        /// <summary>
        /// Computes the secant as 1/Math.Cos, so 0 gives 1. A float near π/2 gives a large finite
        /// value, because its cosine is not exactly 0.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( 1/System.Math.Cos ((double)( v1 )) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionSec(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "SEC";
        }
    } // FormulaFunctionSec
    internal class FormulaFunctionCsc : FormulaFunction
    {
        /// <summary>
        /// Computes the cosecant as 1/Math.Sin: π/2 gives 1, 0 gives positive infinity and -0 gives
        /// negative infinity.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( 1/System.Math.Sin ((double)( v1 )) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionCsc(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "CSC";
        }
    } // FormulaFunctionCsc
    internal class FormulaFunctionArcCos : FormulaFunction
    {
        /// <summary>
        /// Builds the arccosine as π/2 minus the arctangent of v1/sqrt(1 - v1²), with Atan(1)*2
        /// supplying π/2. For v1 = 0 the result is π/2 ≈ 1.5708. For v1 = 1 the divisor is 0, the
        /// quotient is infinite and Atan gives π/2, so the result is 0, while -1 gives π. For |v1|
        /// &gt; 1 the square root is NaN, and so is the result.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( System.Math.Atan ( (double)( 1 ) )*2-System.Math.Atan ((double)( v1/System.Math.Sqrt ((double)( 1-v1*v1 )) )) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcCos(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCCOS";
        }
    } // FormulaFunctionArcCos
    internal class FormulaFunctionArcTan : FormulaFunction
    {
        /// <summary>
        /// Arctangent in radians, with results from -π/2 to π/2; infinities map to the ends of that
        /// range.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else result = (float)System.Math.Atan ((double)( v1 )) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcTan(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCTAN";
        }
    } // FormulaFunctionArcTan
    internal class FormulaFunctionArcTan2 : FormulaFunction
    {
        /// <summary>
        /// The first value, v2, is the x argument and the second, v1, is the y argument of
        /// Math.Atan2. The result is the angle of the point (v2, v1) in the range -π to π, so v2 =
        /// -1 and v1 = 0 give π.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0, v2 = 0;
            v2 = _adjust.gT2		(  );
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1) || Double.IsNaN ((double)v2)) result = float.NaN ;
            else result = (float)System.Math.Atan2 ((double)v1, (double)v2) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcTan2(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCTAN2";
        }
    } // FormulaFunctionArcTan2
    internal class FormulaFunctionArcCot : FormulaFunction
    {
        /// <summary>
        /// Computes the arccotangent as Atan(1/v1), so 1 gives π/4 and results lie between -π/2 and
        /// π/2, with negative inputs giving negative angles. An input of 0 gives π/2, because 1/0
        /// is positive infinity.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else result = (float)System.Math.Atan ((double)( 1/v1 )) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcCot(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCCOT";
        }
    } // FormulaFunctionArcCot
    internal class FormulaFunctionArcSec : FormulaFunction
    {
        /// <summary>
        /// Computes the arcsecant as π/2 minus Atan((1/v1)/sqrt(1 - 1/v1²)), which is the arccosine
        /// of 1/v1. For v1 = 2 the quotient is about 0.577, Atan gives π/6 and the result is π/3 ≈
        /// 1.0472; for -2 the result is 2π/3. For |v1| &lt; 1 the square root is NaN, and so is the
        /// result.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( System.Math.Atan ( (double)( 1 ) )*2-System.Math.Atan ((double)( 1/v1/System.Math.Sqrt ((double)( 1-1/v1/v1 )) )) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcSec(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCSEC";
        }
    } // FormulaFunctionArcSec
    internal class FormulaFunctionArcCsc : FormulaFunction
    {
        /// <summary>
        /// After the NaN check the work is delegated to ArcCsc, and the catch turns any exception
        /// it throws into NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)LorlaRel.RTL.__Global.ArcCsc ( v1 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcCsc(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCCSC";
        }
    } // FormulaFunctionArcCsc
    internal class FormulaFunctionSinh : FormulaFunction
    {
        /// <summary>
        /// Computes the hyperbolic sine from (e^x - e^-x)/2 in double, so 0 gives 0 and 1 gives
        /// about 1.1752. For large magnitudes the value no longer fits a float, and the narrowed
        /// result becomes an infinity with the input's sign.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( (System.Math.Exp( (double)( v1 )) - System.Math.Exp( (double)(  - v1 ))) / 2 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionSinh(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "SINH";
        }
    } // FormulaFunctionSinh
    internal class FormulaFunctionTanh : FormulaFunction
    {
        /// <summary>
        /// NaN passes through; otherwise Tanh computes the value, and any exception it throws
        /// becomes NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)LorlaRel.RTL.__Global.Tanh ( v1 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionTanh(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "TANH";
        }
    } // FormulaFunctionTanh
    internal class FormulaFunctionCoth : FormulaFunction
    {
        /// <summary>
        /// NaN passes through; otherwise Coth computes the value, and any exception it throws
        /// becomes NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)LorlaRel.RTL.__Global.Coth ( v1 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionCoth(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "COTH";
        }
    } // FormulaFunctionCoth
    internal class FormulaFunctionSech : FormulaFunction
    {
        /// <summary>
        /// Computes the hyperbolic secant as 2 divided by the two exponentials plus the small
        /// literal constant, so 0 gives 1. For large |x| one exponential overflows to infinity and
        /// the result becomes 0.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( 2/(9.99999999999999935E-300 + System.Math.Exp( (double)( v1 )) + System.Math.Exp( (double)(  - v1 ))) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionSech(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "SECH";
        }
    } // FormulaFunctionSech
    internal class FormulaFunctionCsch : FormulaFunction
    {
        /// <summary>
        /// Computes the hyperbolic cosecant as 2/(e^x - e^-x), so 1 gives about 0.8509. At 0 the
        /// denominator is 0 and the result is positive infinity.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( 2/(System.Math.Exp( (double)( v1 )) - System.Math.Exp( (double)(  - v1 ))) ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionCsch(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "CSCH";
        }
    } // FormulaFunctionCsch
    internal class FormulaFunctionArcCosh : FormulaFunction
    {
        /// <summary>
        /// Computes the inverse hyperbolic cosine as ln(v1 + sqrt(v1² - 1)), so 1 gives 0 and 2
        /// gives ln(3.732) ≈ 1.317. For -1 &lt; v1 &lt; 1 the square root is NaN, and so is the
        /// result.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( System.Math.Log ((double)( v1 + System.Math.Sqrt ((double)( v1*v1-1 )) ))) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcCosh(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCCOSH";
        }
    } // FormulaFunctionArcCosh
    internal class FormulaFunctionArcTanh : FormulaFunction
    {
        /// <summary>
        /// Computes the inverse hyperbolic tangent as half of ln((1 + v1)/(1 - v1)), so 0.5 gives
        /// ln 3 / 2 ≈ 0.5493. For |v1| &gt; 1 the ratio is negative and Log returns NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( System.Math.Log ((double)( (1 + v1)/(9.99999999999999935E-300 + 1 - v1) ))/2 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcTanh(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCTANH";
        }
    } // FormulaFunctionArcTanh
    internal class FormulaFunctionArcCoth : FormulaFunction
    {
        /// <summary>
        /// Computes the inverse hyperbolic cotangent as half of ln((v1 + 1)/(v1 - 1)), so 2 gives
        /// ln 3 / 2 ≈ 0.5493. For |v1| &lt; 1 the ratio is negative and the result is NaN.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, v1 = 0;
            v1 = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)v1)) result = float.NaN ;
            else
            {
                try
                {
                result = (float)( System.Math.Log ((double)( (v1 + 1)/(9.99999999999999935E-300 + v1 - 1) ))/2 ) ;                
                }                
                catch ( Exception )
                {
                    result = float.NaN ;
                }

            }
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArcCoth(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARCCOTH";
        }
    } // FormulaFunctionArcCoth
    internal class FormulaFunctionArgb : FormulaFunction
    {
        /// <summary>
        /// Takes four operands, read as blue, green, red and then alpha, and returns NaN if any of
        /// them is NaN. Otherwise each one is rounded with RoundS, narrowed to a byte and packed by
        /// DRAROVEL_Color.FromARGB, and the ToARGB value, cast to int, is returned as a float.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, blue = 0, green = 0, red = 0, alpha = 0;
            blue = _adjust.gT2		(  );
            green = _adjust.gT2		(  );
            red = _adjust.gT2		(  );
            alpha = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)blue) || Double.IsNaN ((double)green) || Double.IsNaN ((double)red) || Double.IsNaN ((double)alpha))
            {
                result = float.NaN ;
                return result;
            }

            Byte bblue = default(Byte), bgreen = default(Byte), bred = default(Byte), balpha = default(Byte);
            balpha = (Byte)LorlaRel.RTL.__Global.RoundS ( alpha );
            bred = (Byte)LorlaRel.RTL.__Global.RoundS ( red );
            bgreen = (Byte)LorlaRel.RTL.__Global.RoundS ( green );
            bblue = (Byte)LorlaRel.RTL.__Global.RoundS ( blue );
            result = (float)( ( 1 ) * (int)DRAROVEL_Color.FromARGB ( balpha, bred, bgreen, bblue ).ToARGB (  ) ) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionArgb(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "ARGB";
        }
    } // FormulaFunctionArgb
    internal class FormulaFunctionRgb : FormulaFunction
    {
        /// <summary>
        /// Works like ARGB without an alpha operand: blue, green and red are read in that order,
        /// and the ToARGB value of the color built by FromRGB is returned as a float.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, blue = 0, green = 0, red = 0;
            blue = _adjust.gT2		(  );
            green = _adjust.gT2		(  );
            red = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)blue) || Double.IsNaN ((double)green) || Double.IsNaN ((double)red))
            {
                result = float.NaN ;
                return result;
            }

            Byte bblue = default(Byte), bgreen = default(Byte), bred = default(Byte);
            bred = (Byte)LorlaRel.RTL.__Global.RoundS ( red );
            bgreen = (Byte)LorlaRel.RTL.__Global.RoundS ( green );
            bblue = (Byte)LorlaRel.RTL.__Global.RoundS ( blue );
            result = (float)( ( 1 ) * (int)DRAROVEL_Color.FromRGB ( bred, bgreen, bblue ).ToARGB (  ) ) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionRgb(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "RGB";
        }
    } // FormulaFunctionRgb
    internal class FormulaFunctionAhsl : FormulaFunction
    {
        /// <summary>
        /// Reads light, saturation, hue and alpha in that order and returns NaN if any of them is
        /// NaN. Otherwise it passes them to FromAHSL without rounding, in the order alpha, hue,
        /// saturation, light.
        /// </summary>
        public override float Evaluate( Li8 _adjust )
        {
            float result = 0, light = 0, saturation = 0, hue = 0, alpha = 0;
            light = _adjust.gT2		(  );
            saturation = _adjust.gT2		(  );
            hue = _adjust.gT2		(  );
            alpha = _adjust.gT2		(  );
            if ( Double.IsNaN ((double)light) || Double.IsNaN ((double)saturation) || Double.IsNaN ((double)hue) || Double.IsNaN ((double)alpha))
            {
                result = float.NaN ;
                return result;
            }

            result = (float)( ( 1 ) * (int)DRAROVEL_Color.FromAHSL ( alpha, hue, saturation, light ).ToARGB (  ) ) ;            
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Default constructor.
        ///   </para>
        /// </summary>
        public FormulaFunctionAhsl(  )
        {
            if ( NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD(  ) ) throw Lnx.NKhY(  );
            symbolName = "AHSL";
        }
    } // FormulaFunctionAhsl
}
