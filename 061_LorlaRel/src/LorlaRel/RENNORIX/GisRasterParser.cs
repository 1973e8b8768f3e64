/*
 * Supplies the named functions a raster formula can call and a registry that looks them up by
 * symbol. Each function's Evaluate pops its arguments from the parser's stack, last argument
 * first, and returns one float. NaN marks a no-data cell: most functions return NaN when any
 * operand is NaN, MIN and MAX fall back to the other operand, NODATA turns NaN into 1 and anything
 * else into 0, and IF returns NaN only when its condition is NaN. Functions whose library call is
 * wrapped in try/catch turn any exception into NaN rather than letting it escape the evaluation.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using LorlaRel.RTL;
	/// <summary>
	///   Base class for functions used in raster formulas.
	/// </summary>
	internal abstract class T_raFunction : DRAROVEL_Object {
		/// <summary>
		/// Name a formula uses to call the function; each subclass constructor sets it, and
		/// T_raFunctions.Add and Find match against it.
		/// </summary>
		protected internal string FSymbol;
		/// <summary>
		/// Set to true only by T_raFunctionNoData among the classes here; read through the NoData
		/// property.
		/// </summary>
		protected internal bool FNoData;
		/// <summary>
		///   Performs the given operation.
		/// </summary>
		/// <param name="_parser">
		///   parser to be used during operation
		/// </param>
		/// <returns>
		///   result of the operation as floating point value
		/// </returns>
		public abstract float Evaluate( T_raParser _parser );
		/// <summary>
		/// Only clears FNoData; the subclass constructor body runs after this and assigns FSymbol.
		/// </summary>
		public T_raFunction(
		) {
			FNoData = false;
		}

		#region Destructor

		/// <inheritdoc/>
		protected internal override void doDestroy(
		) {
			base.doDestroy() ;
		}
		#endregion
		/// <summary>
		///   Return function symbol.
		/// </summary>
		public string Symbol {
			get {
				return FSymbol;
			}
		}
		/// <summary>
		///   Is NODATA function?
		/// </summary>
		public bool NoData {
			get {
				return FNoData;
			}
		}
	}

	/// <summary>
	/// Registry of functions keyed by symbol, searched linearly; index positions are those assigned
	/// by Add, in insertion order.
	/// </summary>
	internal class T_raFunctions : DRAROVEL_Object {
		/// <summary>
		/// Owned by this registry and released in doDestroy.
		/// </summary>
		internal LorlaRel.RTL.TList<T_raFunction> oList ;
		/// <summary>
		/// No bounds check here, so an out-of-range index is handled however TList handles it; the
		/// cast with as yields null only for a non-T_raFunction element.
		/// </summary>
		internal T_raFunction fget_Items(int _idx) {
			T_raFunction result = (oList[ _idx ] as T_raFunction);
			return result;
		}

		public T_raFunctions(
		) {
			oList = new LorlaRel.RTL.TList<T_raFunction>() ;
		}

		#region Destructor

		/// <inheritdoc/>
		protected internal override void doDestroy(
		) {
			// FreeObject takes a ref object, so the list goes through a temporary object variable
			// and whatever FreeObject leaves in it is cast back into oList.
			object obj;obj = oList ;LorlaRel.RTL.__Global.FreeObject(ref obj );oList = (LorlaRel.RTL.TList<T_raFunction>) obj;
			base.doDestroy() ;
		}
		#endregion

		/// <summary>
		/// Keeps at most one function per symbol: if CompareText reports a match with any stored
		/// symbol the call returns without storing the new instance, so the first registration
		/// wins; for example, adding a second ABS leaves Count unchanged.
		/// </summary>
		public void Add(
			T_raFunction _function
		)
		{
			int i = 0 ;
			int stop  = oList.Count - 1 ;
			// With an empty list stop is -1 and the loop is skipped; otherwise stop is raised to
			// Count so the do-while visits indexes 0 to Count-1 and exits when i equals Count.
			if ( i <= stop ) {
				stop++ ;
				do  {
					if( LorlaRel.RTL.__Global.CompareText ( _function.Symbol , ((oList[ i ] as T_raFunction)).Symbol ) == 0 )	return ;
					i ++ ;
				} while( i != stop ) ;
			}
			oList.Add( _function ) ;
		}

		/// <summary>
		/// Returns the index of the first stored function whose symbol CompareText reports equal to
		/// _symbol, or -1 when none matches or the list is empty.
		/// </summary>
		public int Find(
			string _symbol
		)
		{
			int result  ;
			// Stays -1 unless the loop finds a match and breaks out.
			result = -1 ;
			int i = 0 ;
			int stop  = oList.Count - 1 ;
			if ( i <= stop ) {
				stop++ ;
				do  {
					if( LorlaRel.RTL.__Global.CompareText ( _symbol , ((oList[ i ] as T_raFunction)).Symbol ) == 0 ) {
						result = i ;
						break;
					}
					i ++ ;
				} while( i != stop ) ;
			}
			return result;
		}

		/// <summary>
		///   Array of items.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Items")]
		public T_raFunction this[int _idx] {
			get {
				return fget_Items(_idx);
			}
		}
	}

	/// <summary>
	///   $NODATA function.
	/// </summary>
	internal class T_raFunctionNoData : T_raFunction {
		public T_raFunctionNoData(
		) {
			FSymbol = "NODATA";
			FNoData = true;
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			// Pops one operand and never returns NaN itself, so its 0 or 1 can feed IF; for
			// example a NaN cell gives 1.0 and 7.5 gives 0.0.
			if( LorlaRel.RTL.__Global.IsNan( _parser.Pop() ) )
				 result = (float)( 1.0 ) ;
			else result = (float)( 0.0 ) ;
			return result;
		}
	}

	/// <summary>
	///   ABS function.
	/// </summary>
	internal class T_raFunctionAbs : T_raFunction {
		public T_raFunctionAbs(
		) {
			FSymbol = "ABS";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			// One operand; NaN passes through unchanged instead of reaching Abs.
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) )
				 result = float.NaN ;
			else result = (float)( LorlaRel.RTL.__Global.Abs( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   MIN function.
	/// </summary>
	internal class T_raFunctionMin : T_raFunction {
		public T_raFunctionMin(
		) {
			FSymbol = "MIN";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			// The second argument is on top of the stack, so it is popped before the first.
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			// A NaN operand is ignored rather than propagated: MIN(NaN, 3) returns 3, MIN(2, NaN)
			// returns 2, and with both NaN the first branch returns the second operand, which is
			// NaN.
			if( LorlaRel.RTL.__Global.IsNan( first ) ) {
				result = second ;
			}
			else if (LorlaRel.RTL.__Global.IsNan( second ) ) {
				result = first ;
			}
			else result = (float)( LorlaRel.RTL.__Global.Min( first , second ) ) ;
			return result;
		}
	}

	/// <summary>
	///   MAX function.
	/// </summary>
	internal class T_raFunctionMax : T_raFunction {
		public T_raFunctionMax(
		) {
			FSymbol = "MAX";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			// Same no-data rule as MIN: MAX(NaN, 4) returns 4 and MAX(NaN, NaN) returns NaN.
			if( LorlaRel.RTL.__Global.IsNan( first ) ) {
				result = second ;
			}
			else if (LorlaRel.RTL.__Global.IsNan( second ) ) {
				result = first ;
			}
			else result = (float)( LorlaRel.RTL.__Global.Max( first , second ) ) ;
			return result;
		}
	}

	/// <summary>
	///   RAD2DEG function.
	/// </summary>
	internal class T_raFunctionRad2Deg : T_raFunction {
		public T_raFunctionRad2Deg(
		) {
			FSymbol = "RAD2DEG";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			// Single operand converted with RadToDeg; NaN is returned untouched.
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( LorlaRel.RTL.__Global.RadToDeg( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   DEG2RAD function.
	/// </summary>
	internal class T_raFunctionDeg2Rad : T_raFunction {
		public T_raFunctionDeg2Rad(
		) {
			FSymbol = "DEG2RAD";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			// Single operand converted with DegToRad; NaN is returned untouched.
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( LorlaRel.RTL.__Global.DegToRad( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   FLOOR function.
	/// </summary>
	internal class T_raFunctionFloor : T_raFunction {
		public T_raFunctionFloor(
		) {
			FSymbol = "FLOOR";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( 1.0 * LorlaRel.RTL.__Global.FloorS( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   CEIL function.
	/// </summary>
	internal class T_raFunctionCeil : T_raFunction {
		public T_raFunctionCeil(
		) {
			FSymbol = "CEIL";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( 1.0 * LorlaRel.RTL.__Global.Ceil( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   ROUND function.
	/// </summary>
	internal class T_raFunctionRound : T_raFunction {
		public T_raFunctionRound(
		) {
			FSymbol = "ROUND";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( 1.0 * LorlaRel.RTL.__Global.RoundS( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   IF function.
	/// </summary>
	internal class T_raFunctionIf : T_raFunction {
		public T_raFunctionIf(
		) {
			FSymbol = "IF";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			float third ;
			// Three arguments are popped in reverse, so third is the else value, second the then
			// value and first the condition.
			third = _parser.Pop() ;
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			// Both branch values were already computed before the call, so NaN only matters when
			// it is selected: IF(1, 5, NaN) gives 5, IF(0, 5, NaN) gives NaN, and IF(NaN, 5, 6)
			// gives NaN.
			if( LorlaRel.RTL.__Global.IsNan( first ) ) {
				result = float.NaN ;
			}
			else if (first != 0) {
				result = second ;
			}
			else result = third ;
			return result;
		}
	}

	/// <summary>
	///   SQR function.
	/// </summary>
	internal class T_raFunctionSqr : T_raFunction {
		public T_raFunctionSqr(
		) {
			FSymbol = "SQR";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( val*val ) ;
			return result;
		}
	}

	/// <summary>
	///   POW function.
	/// </summary>
	internal class T_raFunctionPower : T_raFunction {
		public T_raFunctionPower(
		) {
			FSymbol = "POW";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			// Either operand NaN gives NaN without calling Power; the first argument is the base
			// and the second the exponent.
			if( LorlaRel.RTL.__Global.IsNan( first ) || LorlaRel.RTL.__Global.IsNan( second ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Any exception from Power is caught below and reported as NaN, so one bad
					// cell does not stop the evaluation.
					result = (float)( LorlaRel.RTL.__Global.Power( first , second ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   SQRT function.
	/// </summary>
	internal class T_raFunctionSqrt : T_raFunction {
		public T_raFunctionSqrt(
		) {
			FSymbol = "SQRT";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Any exception from Sqrt becomes NaN; other non-NaN results are returned
					// unchanged.
					result = (float)( LorlaRel.RTL.__Global.Sqrt( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   ROOT function.
	/// </summary>
	internal class T_raFunctionRoot : T_raFunction {
		public T_raFunctionRoot(
		) {
			FSymbol = "ROOT";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( first ) || LorlaRel.RTL.__Global.IsNan( second ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Takes the second-argument root of the first by raising to 1/second in
					// double; for example ROOT(8, 3) calls Power(8, 0.333...) giving about 2, and
					// a second argument of 0 makes the exponent infinite.
					result = (float)( LorlaRel.RTL.__Global.Power( first , ( 1.0 ) / ( second ) ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   EXP function.
	/// </summary>
	internal class T_raFunctionExp : T_raFunction {
		public T_raFunctionExp(
		) {
			FSymbol = "EXP";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Exp become NaN; a result too large for float becomes
					// infinity on the cast.
					result = (float)( LorlaRel.RTL.__Global.Exp( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Ln function.
	/// </summary>
	internal class T_raFunctionLn : T_raFunction {
		public T_raFunctionLn(
		) {
			FSymbol = "LN";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Ln become NaN; other results, including any NaN Ln returns,
					// are passed on.
					result = (float)( LorlaRel.RTL.__Global.Ln( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Log2 function.
	/// </summary>
	internal class T_raFunctionLog2 : T_raFunction {
		public T_raFunctionLog2(
		) {
			FSymbol = "LOG2";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Log2 become NaN.
					result = (float)( LorlaRel.RTL.__Global.Log2( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Log10 function.
	/// </summary>
	internal class T_raFunctionLog10 : T_raFunction {
		public T_raFunctionLog10(
		) {
			// This symbol is mixed case while the others are upper case; lookups compare it
			// through CompareText.
			FSymbol = "Log10";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Log10 become NaN.
					result = (float)( LorlaRel.RTL.__Global.Log10( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Log function.
	/// </summary>
	internal class T_raFunctionLog : T_raFunction {
		public T_raFunctionLog(
		) {
			FSymbol = "LOG";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float first ;
			float second ;
			second = _parser.Pop() ;
			first = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( first ) || LorlaRel.RTL.__Global.IsNan( second ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Passes first and second to LogN in the order they were written in the
					// formula; any exception becomes NaN.
					result = (float)( LorlaRel.RTL.__Global.LogN( first , second ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Sin function.
	/// </summary>
	internal class T_raFunctionSin : T_raFunction {
		public T_raFunctionSin(
		) {
			FSymbol = "SIN";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( LorlaRel.RTL.__Global.Sin( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   Cos function.
	/// </summary>
	internal class T_raFunctionCos : T_raFunction {
		public T_raFunctionCos(
		) {
			FSymbol = "COS";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else result = (float)( LorlaRel.RTL.__Global.Cos( val ) ) ;
			return result;
		}
	}

	/// <summary>
	///   Tan function.
	/// </summary>
	internal class T_raFunctionTan : T_raFunction {
		public T_raFunctionTan(
		) {
			FSymbol = "TAN";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Tan are caught and turned into NaN.
					result = (float)( LorlaRel.RTL.__Global.Tan( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN;
				}
			}
			return result;
		}
	}

	/// <summary>
	///   Cot function.
	/// </summary>
	internal class T_raFunctionCot : T_raFunction {
		public T_raFunctionCot(
		) {
			FSymbol = "COT";
		}

		/// <inheritdoc/>
		public override float Evaluate(
			T_raParser _parser
		)
		{
			float result  ;
			float val;val = _parser.Pop() ;
			if( LorlaRel.RTL.__Global.IsNan( val ) ) {
				result = float.NaN ;
			}
			else {
				try {
					// Exceptions from Cot, for example at a zero argument if Cot throws there, are
					// caught and turned into NaN.
					result = (float)( LorlaRel.RTL.__Global.Cot( val ) ) ;
				}
				catch(Exception ) {
					result = float.NaN ;
				}
			}
			return result;
		}
	}
}
