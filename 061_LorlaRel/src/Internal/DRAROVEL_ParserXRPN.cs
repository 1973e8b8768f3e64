/*
 * Defines named numeric functions that an RPN-style evaluator can call by symbol, and a list that
 * keeps them unique by symbol and finds them again. Each concrete function sets its symbol in its
 * constructor. In Evaluate it reads its operands by calling rec on the supplied Q8g object, once
 * per operand, and returns one float. NaN serves as the no-data value: most functions return NaN
 * when any operand they read is NaN, and those with a try/catch also turn any exception from the
 * math call into NaN. NODATA, MIN, MAX and IF are the exceptions to plain NaN propagation, so each
 * handles missing data its own way.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal {
    /// <summary>
    /// Base for every function. Subclasses must assign FSymbol in their constructor, because
    /// TXRPNFunctionList both rejects duplicates and resolves lookups by comparing Symbol.
    /// </summary>
    internal abstract class TXRPNFunction : LorlaRel.RTL.DRAROVEL_Object
    {
        /// <summary>
        /// The name used for lookup. Add and IndexOf compare it with CompareText, so two functions
        /// whose symbols compare equal cannot share one list.
        /// </summary>
        protected internal string FSymbol ;

        /// <summary>
        /// Marks the function that tests for missing data rather than computing on it. Among the
        /// classes here, only TXRPNFunctionNoData sets it to true.
        /// </summary>
        protected internal bool FIsNoData ;

        /// <summary>
        /// The number of rec calls an implementation makes is its arity. It is one for most
        /// functions here, two for MIN, MAX, POW, ROOT, LOG and ARCTAN2, three for IF and RGB, and
        /// four for ARGB and AHSL.
        /// </summary>
        public abstract float Evaluate(
           Q8g stack
        ) ;

        public TXRPNFunction(
           
        )
        {
            // Defaults to false, so a function reports no-data handling only when its own
            // constructor opts in.
            FIsNoData = false ;
        }

        /// <summary>
        /// Holds no resources beyond the base object, so destruction simply defers to the base.
        /// </summary>
        protected internal override void doDestroy(  )
        {
            base.doDestroy();
        }

        #region Properties

            /// <summary>
            /// Read-only to callers; the value comes from FSymbol as set by the subclass
            /// constructor.
            /// </summary>
            public string Symbol
            {
                get {
                    return FSymbol ;
                }
            }

        #endregion Properties

        #region Properties internal

            /// <summary>
            /// Returns the flag fixed at construction; it is true for the NODATA function and false
            /// for the others shown.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            public bool GetIsNoData(
            ) {
                return FIsNoData ;
            }

        #endregion Properties internal
    }

    /// <summary>
    /// Holds functions in insertion order, refuses any function whose symbol matches one already
    /// held, and maps a symbol back to its index.
    /// </summary>
    internal class TXRPNFunctionList : LorlaRel.RTL.DRAROVEL_Object
    {
       /// <summary>
       /// Owned by this list: it is created in the constructor and released in doDestroy.
       /// </summary>
       private LorlaRel.RTL.TList<TXRPNFunction> FItems ;

       /// <summary>
       /// Performs no bounds check of its own, so an out-of-range index goes straight to the TList
       /// indexer.
       /// </summary>
       internal TXRPNFunction GetItem(
          int index
       )
       {
          TXRPNFunction item ;
          item = FItems[ index ] ;
          return item ;
       }

       public TXRPNFunctionList(
          
       )
       {
          // Created eagerly, so Add, IndexOf and GetItem can use FItems without a null check.
          FItems = new LorlaRel.RTL.TList<TXRPNFunction>() ;
       }

       protected internal override void doDestroy(  )
       {
          // FreeObject takes a ref object parameter, so the typed field is routed through an
          // object local first.
          object list ;
          list = FItems ;
          LorlaRel.RTL.__Global.FreeObject( ref list ) ;
          // Stores back whatever FreeObject left in the local, so FItems reflects the released
          // state instead of keeping the old reference.
          FItems = ( LorlaRel.RTL.TList<TXRPNFunction> )list ;
          // Base cleanup runs last, after the list this object owns has been released.
          base.doDestroy();
       }

       /// <summary>
       /// Linear scan for a symbol that compares equal. A match returns early, so the first
       /// function registered under a symbol wins and the later instance is neither stored nor
       /// freed here.
       /// </summary>
       public void Add(
          TXRPNFunction function
       )
       {
          int i ;

          // Inclusive 0..Count-1 scan written as a do-while. With 3 items, last goes from 2 to 3
          // and i visits 0, 1 and 2. With an empty list, 0 <= -1 fails and the loop is skipped.
          int last = FItems.Count-1 ;
          i = 0 ;
          if( i <= last ) {
             last ++ ;
             do {
                if( LorlaRel.RTL.__Global.CompareText( function.Symbol, FItems[ i ].Symbol ) == 0 )
                {
                   // A duplicate is dropped silently; the caller gets no signal that the function
                   // was not added.
                   return ;
                }
                i ++ ;
             } while( i != last ) ;
          }
          // Appends at the end, so the indices already handed out by IndexOf stay valid.
          FItems.Add( function ) ;
       }

       /// <summary>
       /// Returns the index of the first function whose symbol compares equal to the argument, or
       /// -1 if none does.
       /// </summary>
       public int IndexOf(
          string symbol
       )
       {
          int result ;
          int i ;

          // -1 remains the result for an empty list or when no symbol matches.
          result = -1 ;
          int last = FItems.Count-1 ;
          i = 0 ;
          if( i <= last ) {
             last ++ ;
             do {
                if( LorlaRel.RTL.__Global.CompareText( symbol, FItems[ i ].Symbol ) == 0 )
                {
                   result = i ;
                   // Stops at the first match. Because Add refuses matching symbols, that match is
                   // normally the only one.
                   break ;
                }
                i ++ ;
             } while( i != last ) ;
          }
          return result ;
       }

       #region Properties

          /// <summary>
          /// IndexerName gives the indexer the metadata name Items; reads go through GetItem with
          /// the same unchecked index.
          /// </summary>
          [System.Runtime.CompilerServices.IndexerName("Items")]
          public TXRPNFunction this[int index] {
              get {
                return GetItem( index ) ;
              }
          }

       #endregion Properties
    }

    /// <summary>
    /// Missing-data test. It turns a NaN operand into an ordinary number that other functions, such
    /// as IF, can branch on.
    /// </summary>
    internal class TXRPNFunctionNoData : TXRPNFunction
    {
        public TXRPNFunctionNoData(
          
        )
        {
            FSymbol = "NODATA";
            FIsNoData = true;
        }

        /// <summary>
        /// Reads one operand and never returns NaN itself. For example, NaN gives 1 and 5 gives 0,
        /// so IF with this as its condition picks its second-read value for missing data.
        /// </summary>
        public override float Evaluate(
            Q8g stack
          )
        {
            float result;
            if(LorlaRel.RTL.__Global.IsNan(stack.rec()))
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    /// <summary>
    /// Absolute value with NaN passed through.
    /// </summary>
    internal class TXRPNFunctionAbs : TXRPNFunction
    {
        public TXRPNFunctionAbs(
          
        )
        {
            FSymbol = "ABS";
        }

        /// <summary>
        /// NaN is tested before Abs is called, so a NaN operand returns NaN without reaching the
        /// RTL routine.
        /// </summary>
        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
                
            }
            else
            {
                // Multiplying by 1d makes the arithmetic double whatever Abs returns, and the
                // result is then narrowed to float; -2.5 gives 2.5.
                output = (float)(1d * LorlaRel.RTL.__Global.Abs(c));
            }

            return output;
        }
    }

    /// <summary>
    /// Minimum that skips a NaN operand instead of propagating it.
    /// </summary>
    internal class TXRPNFunctionMin : TXRPNFunction
    {
        public TXRPNFunctionMin(
          
        )
        {
            FSymbol = "MIN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // a1 is the first value rec returns and b2 the second; both are read before any test,
            // so both operands are always consumed.
            float a1 = stack.rec();
            float b2 = stack.rec();

            // When b2 is NaN, a1 is returned as it stands. So 3 and NaN give 3, and NaN and NaN
            // give NaN.
            if(LorlaRel.RTL.__Global.IsNan(b2))
            {
                output = a1;
            }
            else
            {
                // Only a1 is NaN here, so the valid b2 wins; a1 NaN with b2 7 gives 7.
                if(LorlaRel.RTL.__Global.IsNan(a1))
                {
                    output = b2;
                }
                else
                {
                    // Both are valid, so the smaller is returned; a1 3 and b2 7 give 3.
                    output = (float)LorlaRel.RTL.__Global.Min(b2, a1);
                }
            }
           
            return output;
        }

    }

    /// <summary>
    /// Maximum with the same NaN-skipping rules as MIN: a NaN operand is ignored, and NaN comes
    /// back only when both are NaN.
    /// </summary>
    internal class TXRPNFunctionMax : TXRPNFunction
    {
        public TXRPNFunctionMax(
          
        )
        {
            FSymbol = "MAX";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // Both operands are read up front so the stack advances by two whether or not either
            // is NaN.
            float a1 = stack.rec();
            float b2 = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(b2))
            {
                output = a1;
            }
            else
            {
                if(LorlaRel.RTL.__Global.IsNan(a1))
                {
                    output = b2;
                }
                else
                {
                    // Both operands are valid here; a1 3 and b2 7 give 7.
                    output = (float)LorlaRel.RTL.__Global.Max(b2, a1);
                }
            }

            return output;
        }


    }

    /// <summary>
    /// Angle conversion from radians, with NaN passed through before RadToDeg is called.
    /// </summary>
    internal class TXRPNFunctionRadToDeg : TXRPNFunction
    {
        public TXRPNFunctionRadToDeg(
          
        )
        {
            FSymbol = "RAD2DEG";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec() ;

            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                // The conversion runs in the RTL routine, and its result is narrowed to float.
                output = (float)LorlaRel.RTL.__Global.RadToDeg(c);
            }
            return output;
        }
    }

    /// <summary>
    /// Angle conversion from degrees, with NaN passed through before DegToRad is called.
    /// </summary>
    internal class TXRPNFunctionDegToRad : TXRPNFunction
    {
        public TXRPNFunctionDegToRad(
          
        )
        {
            FSymbol = "DEG2RAD";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec() ;

            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.DegToRad(c);
            }
            return output;
        }
    }

    /// <summary>
    /// Floor with NaN passed through; FloorS is reached only for a non-NaN operand.
    /// </summary>
    internal class TXRPNFunctionFloor : TXRPNFunction
    {
        public TXRPNFunctionFloor(
          
        )
        {
            FSymbol = "FLOOR";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                // The 1d product makes FloorS's result double before it is narrowed back to float,
                // as in ABS.
                output = (float)(1d * LorlaRel.RTL.__Global.FloorS(c));
            }

            return output;
        }
    }

    /// <summary>
    /// Ceiling with NaN passed through; CeilS is reached only for a non-NaN operand.
    /// </summary>
    internal class TXRPNFunctionCeil : TXRPNFunction
    {
        public TXRPNFunctionCeil(
          
        )
        {
            FSymbol = "CEIL";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)(1d * LorlaRel.RTL.__Global.CeilS(c));
            }

            return output;
        }
    }

    /// <summary>
    /// Rounding with NaN passed through; RoundS is reached only for a non-NaN operand.
    /// </summary>
    internal class TXRPNFunctionRound : TXRPNFunction
    {
        public TXRPNFunctionRound(
          
        )
        {
            FSymbol = "ROUND";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)(1d * LorlaRel.RTL.__Global.RoundS(c));
            }

            return output;
        }
    }

    /// <summary>
    /// Three-operand conditional: the third value read chooses between the first two.
    /// </summary>
    internal class TXRPNFunctionIf : TXRPNFunction
    {
        public TXRPNFunctionIf(
          
        )
        {
            FSymbol = "IF";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // The first read is the result for a zero condition, the second for a nonzero one, and
            // the third is the condition itself.
            float valueFalse = stack.rec();
            float valueTrue = stack.rec();
            float b = stack.rec();

            // Only the condition is tested for NaN. A NaN in the chosen value passes through
            // unchanged, and a NaN in the unchosen one is ignored.
            if(LorlaRel.RTL.__Global.IsNan(b))
            {
                output = Single.NaN;
            }
            else
            {
                // Any nonzero value counts as true, negatives included: a condition of -1 picks
                // valueTrue and 0 picks valueFalse.
                if(b != 0)
                {
                    output = valueTrue;
                }
                else
                {
                    output = valueFalse;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Square computed directly in float, with no RTL call.
    /// </summary>
    internal class TXRPNFunctionSqr : TXRPNFunction
    {
        public TXRPNFunctionSqr(
          
        )
        {
            FSymbol = "SQR";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                // Plain float multiply: -3 gives 9, and a magnitude above about 1.8e19 exceeds
                // float's range, giving positive infinity.
                output = c * c;
            }

            return output;
        }
    }

    /// <summary>
    /// Power with both operands checked for NaN and any exception mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionPow : TXRPNFunction
    {
        public TXRPNFunctionPow(
          
        )
        {
            FSymbol = "POW";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // The exponent is read first and the base second. With 3 read first and 2 read second,
            // the call is Power(2, 3).
            float exponent = stack.rec();
            float value = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(value) ||
                LorlaRel.RTL.__Global.IsNan(exponent))
            {
                output = Single.NaN;
            }
            else
            {
                // Any exception thrown by Power becomes NaN, so an error surfaces as no-data
                // instead of escaping Evaluate.
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Power(value, exponent);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Square root with NaN passed through and any exception from Sqrt mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionSqrt : TXRPNFunction
    {
        public TXRPNFunctionSqrt(
          
        )
        {
            FSymbol = "SQRT";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Sqrt(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Nth root computed as a power with a reciprocal exponent.
    /// </summary>
    internal class TXRPNFunctionRoot : TXRPNFunction
    {
        public TXRPNFunctionRoot(
          
        )
        {
            FSymbol = "ROOT";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // The degree is read first and the radicand second.
            float degree = stack.rec();
            float value = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(value) ||
                LorlaRel.RTL.__Global.IsNan(degree))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    // 1d / degree is done in double. Value 27 with degree 3 becomes Power(27,
                    // 0.333…), and a degree of 0 yields positive infinity as the exponent handed
                    // to Power.
                    output = (float)LorlaRel.RTL.__Global.Power((double)value, 1d / degree);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Exponential with NaN passed through and any exception from Exp mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionExp : TXRPNFunction
    {
        public TXRPNFunctionExp(
          
        )
        {
            FSymbol = "EXP";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Exp(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Natural logarithm with NaN passed through; exceptions from Ln become NaN.
    /// </summary>
    internal class TXRPNFunctionLn : TXRPNFunction
    {
        public TXRPNFunctionLn(
          
        )
        {
            FSymbol = "LN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Ln(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Base-2 logarithm with NaN passed through; exceptions from Log2 become NaN.
    /// </summary>
    internal class TXRPNFunctionLog2 : TXRPNFunction
    {
        public TXRPNFunctionLog2(
          
        )
        {
            FSymbol = "LOG2";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Log2(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Base-10 logarithm with NaN passed through; exceptions from Log10 become NaN.
    /// </summary>
    internal class TXRPNFunctionLog10 : TXRPNFunction
    {
        public TXRPNFunctionLog10(
          
        )
        {
            // The symbol is stored as written here, and lookups reach it only through CompareText
            // in Add and IndexOf.
            FSymbol = "Log10";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Log10(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Logarithm with an explicit base taken from the stack.
    /// </summary>
    internal class TXRPNFunctionLog : TXRPNFunction
    {
        public TXRPNFunctionLog(
          
        )
        {
            FSymbol = "LOG";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // The value is read first and the base second, but LogN receives the base first.
            // Reading 8 then 2 calls LogN(2, 8).
            float value = stack.rec();
            float logBase = stack.rec();

            // Either operand being NaN short-circuits to NaN before LogN is reached.
            if(LorlaRel.RTL.__Global.IsNan(logBase) ||
               LorlaRel.RTL.__Global.IsNan(value))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.LogN(logBase, value);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Sine with NaN passed through. There is no try/catch, so any exception from Sin reaches the
    /// caller of Evaluate.
    /// </summary>
    internal class TXRPNFunctionSin : TXRPNFunction
    {
        public TXRPNFunctionSin(
          
        )
        {
            FSymbol = "SIN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.Sin(c);
            }

            return output;
        }
    }

    /// <summary>
    /// Cosine with NaN passed through; like SIN, it has no try/catch around the RTL call.
    /// </summary>
    internal class TXRPNFunctionCos : TXRPNFunction
     {
        public TXRPNFunctionCos(
          
        )
        {
            FSymbol = "COS";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.Cos(c);
            }

            return output;
        }
    }

    /// <summary>
    /// Tangent. Unlike SIN and COS, exceptions from Tan are caught and returned as NaN.
    /// </summary>
    internal class TXRPNFunctionTan : TXRPNFunction
    {
        public TXRPNFunctionTan(
          
        )
        {
            FSymbol = "TAN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Tan(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Cotangent with NaN passed through and any exception from Cot mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionCot : TXRPNFunction
    {
        public TXRPNFunctionCot(
          
        )
        {
            FSymbol = "COT";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Cot(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Secant with NaN passed through and any exception from Sec mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionSec : TXRPNFunction
    {
        public TXRPNFunctionSec(
          
        )
        {
            FSymbol = "SEC";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Sec(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Cosecant with NaN passed through and any exception from Csc mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionCsc : TXRPNFunction
    {
        public TXRPNFunctionCsc(
          
        )
        {
            FSymbol = "CSC";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Csc(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse sine with NaN passed through and any exception from ArcSin mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionArcSin : TXRPNFunction
    {
        public TXRPNFunctionArcSin(
          
        )
        {
            FSymbol = "ARCSIN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcSin(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse cosine with NaN passed through and any exception from ArcCos mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionArcCos : TXRPNFunction
    {
        public TXRPNFunctionArcCos(
          
        )
        {
            FSymbol = "ARCCOS";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcCos(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse tangent with NaN passed through; there is no try/catch, so exceptions from ArcTan
    /// propagate.
    /// </summary>
    internal class TXRPNFunctionArcTan : TXRPNFunction
    {
        public TXRPNFunctionArcTan(
          
        )
        {
            FSymbol = "ARCTAN";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.ArcTan(c);
            }

            return output;
        }
    }

    /// <summary>
    /// Two-argument inverse tangent; there is no try/catch around ArcTan2.
    /// </summary>
    internal class TXRPNFunctionArcTan2 : TXRPNFunction
    {
        public TXRPNFunctionArcTan2(
          
        )
        {
            FSymbol = "ARCTAN2";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // value2 is read first and value1 second, and ArcTan2 receives value1 first, so the
            // later-read operand leads the call.
            float value2 = stack.rec();
            float value1 = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(value1) ||
                LorlaRel.RTL.__Global.IsNan(value2))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.ArcTan2(value1, value2);
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse cotangent with NaN passed through; exceptions from ArcCot are not caught.
    /// </summary>
    internal class TXRPNFunctionArcCot : TXRPNFunction
    {
        public TXRPNFunctionArcCot(
          
        )
        {
            FSymbol = "ARCCOT";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                output = (float)LorlaRel.RTL.__Global.ArcCot(c);
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse secant with NaN passed through and any exception from ArcSec mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionArcSec : TXRPNFunction
    {
        public TXRPNFunctionArcSec(
          
        )
        {
            FSymbol = "ARCSEC";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcSec(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse cosecant with NaN passed through and any exception from ArcCsc mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionArcCsc : TXRPNFunction
    {
        public TXRPNFunctionArcCsc(
          
        )
        {
            FSymbol = "ARCCSC";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcCsc(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic sine with NaN passed through and any exception from Sinh mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionSinh : TXRPNFunction
    {
        public TXRPNFunctionSinh(
          
        )
        {
            FSymbol = "SINH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Sinh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic cosine with NaN passed through and any exception from Cosh mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionCosh : TXRPNFunction
    {
        public TXRPNFunctionCosh(
          
        )
        {
            FSymbol = "COSH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Cosh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic tangent with NaN passed through and any exception from Tanh mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionTanh : TXRPNFunction
    {
        public TXRPNFunctionTanh(
          
        )
        {
            FSymbol = "TANH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Tanh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic cotangent with NaN passed through and any exception from Coth mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionCoth : TXRPNFunction
    {
        public TXRPNFunctionCoth(
          
        )
        {
            FSymbol = "COTH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Coth(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic secant with NaN passed through and any exception from Sech mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionSech : TXRPNFunction
    {
        public TXRPNFunctionSech(
          
        )
        {
            FSymbol = "SECH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Sech(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Hyperbolic cosecant with NaN passed through and any exception from Csch mapped to NaN.
    /// </summary>
    internal class TXRPNFunctionCsch : TXRPNFunction
    {
        public TXRPNFunctionCsch(
          
        )
        {
            FSymbol = "CSCH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.Csch(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic sine with NaN passed through and any exception from ArcSinh mapped to
    /// NaN.
    /// </summary>
    internal class TXRPNFunctionArcSinh : TXRPNFunction
    {
        public TXRPNFunctionArcSinh(
          
        )
        {
            FSymbol = "ARCSINH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcSinh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic cosine with NaN passed through and any exception from ArcCosh mapped to
    /// NaN.
    /// </summary>
    internal class TXRPNFunctionArcCosh : TXRPNFunction
    {
        public TXRPNFunctionArcCosh(
          
        )
        {
            FSymbol = "ARCCOSH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcCosh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic tangent with NaN passed through and any exception from ArcTanh mapped to
    /// NaN.
    /// </summary>
    internal class TXRPNFunctionArcTanh : TXRPNFunction
    {
        public TXRPNFunctionArcTanh(
          
        )
        {
            FSymbol = "ARCTANH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcTanh(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic cotangent with NaN passed through and any exception from ArcCoth mapped
    /// to NaN.
    /// </summary>
    internal class TXRPNFunctionArcCoth : TXRPNFunction
    {
        public TXRPNFunctionArcCoth(
          
        )
        {
            FSymbol = "ARCCOTH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcCoth(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic secant with NaN passed through and any exception from ArcSech mapped to
    /// NaN.
    /// </summary>
    internal class TXRPNFunctionArcSech : TXRPNFunction
    {
        public TXRPNFunctionArcSech(
          
        )
        {
            FSymbol = "ARCSECH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcSech(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Inverse hyperbolic cosecant with NaN passed through and any exception from ArcCsch mapped to
    /// NaN.
    /// </summary>
    internal class TXRPNFunctionArcCsch : TXRPNFunction
    {
        public TXRPNFunctionArcCsch(
          
        )
        {
            FSymbol = "ARCCSCH";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            float c = stack.rec();
            
            if(LorlaRel.RTL.__Global.IsNan(c))
            {
                output = Single.NaN;
            }
            else
            {
                try
                {
                    output = (float)LorlaRel.RTL.__Global.ArcCsch(c);
                }
                catch (Exception)
                {
                    output = Single.NaN;
                }
            }

            return output;
        }
    }

    /// <summary>
    /// Builds a packed color from four channel values and returns that packed value as a float.
    /// </summary>
    internal class TXRPNFunctionARGB : TXRPNFunction
    {
        public TXRPNFunctionARGB(
          
        )
        {
            FSymbol = "ARGB";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            byte alpha;
            byte red;
            byte green;
            byte blue;
            // Channels are read in the order blue, green, red, alpha, the reverse of the order
            // passed to FromARGB.
            float valueBlue = stack.rec();
            float valueGreen = stack.rec();
            float valueRed = stack.rec();
            float valueAlpha = stack.rec();

            // A NaN in any of the four channels makes the whole color NaN; no channel defaults.
            if(LorlaRel.RTL.__Global.IsNan(valueAlpha) ||
               LorlaRel.RTL.__Global.IsNan(valueRed) ||
               LorlaRel.RTL.__Global.IsNan(valueGreen) ||
               LorlaRel.RTL.__Global.IsNan(valueBlue))
            {
                output = Single.NaN;
            }
            else
            {
                // Each channel is rounded with RoundS before the byte cast, so 254.6 rounds before
                // being narrowed rather than being truncated by the cast.
                alpha = (byte)LorlaRel.RTL.__Global.RoundS(valueAlpha);
                red = (byte)LorlaRel.RTL.__Global.RoundS(valueRed);
                green = (byte)LorlaRel.RTL.__Global.RoundS(valueGreen);
                blue = (byte)LorlaRel.RTL.__Global.RoundS(valueBlue);
                // ToARGB's packed value is cast to int, widened to double and then narrowed to
                // float, so the function's single result is the packed color number.
                output = (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(alpha, red, green, blue).ToARGB());
            }

            return output;
        }
    }

    /// <summary>
    /// Same as ARGB without an alpha operand; the color comes from FromRGB.
    /// </summary>
    internal class TXRPNFunctionRGB : TXRPNFunction
    {
        public TXRPNFunctionRGB(
          
        )
        {
            FSymbol = "RGB";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            byte red;
            byte green;
            byte blue;
            // Three reads in the order blue, green, red, so red is the deepest of the three
            // operands consumed.
            float valueBlue = stack.rec();
            float valueGreen = stack.rec();
            float valueRed = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(valueRed) ||
               LorlaRel.RTL.__Global.IsNan(valueGreen) ||
               LorlaRel.RTL.__Global.IsNan(valueBlue))
            {
                output = Single.NaN;
            }
            else
            {
                red = (byte)LorlaRel.RTL.__Global.RoundS(valueRed);
                green = (byte)LorlaRel.RTL.__Global.RoundS(valueGreen);
                blue = (byte)LorlaRel.RTL.__Global.RoundS(valueBlue);
                // The packed value from ToARGB goes through the same int, double and float
                // conversions as in ARGB.
                output = (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red, green, blue).ToARGB());
            }

            return output;
        }
    }

    /// <summary>
    /// Builds a packed color from alpha, hue, saturation and lightness values.
    /// </summary>
    internal class TXRPNFunctionAHSL : TXRPNFunction
    {
        public TXRPNFunctionAHSL(
          
        )
        {
            FSymbol = "AHSL";
        }

        public override float Evaluate(
            Q8g stack
          )
        {
            float output;
            // Reads lightness, saturation, hue and then alpha, the reverse of the argument order
            // given to FromAHSL.
            float valueLightness = stack.rec();
            float valueSaturation = stack.rec();
            float valueHue = stack.rec();
            float valueAlpha = stack.rec();

            if(LorlaRel.RTL.__Global.IsNan(valueAlpha) ||
               LorlaRel.RTL.__Global.IsNan(valueHue) ||
               LorlaRel.RTL.__Global.IsNan(valueSaturation) ||
               LorlaRel.RTL.__Global.IsNan(valueLightness))
            {
                output = Single.NaN;
            }
            else
            {
                // Unlike ARGB and RGB, the components reach FromAHSL as unrounded floats; only the
                // packed result is converted, through int and double to float.
                output = (float)(1d * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromAHSL(valueAlpha, valueHue, valueSaturation, valueLightness).ToARGB());
            }
            
            return output;
        }
    }
}
